/*
 * LoadSounds fills the array in SndNum id order, so GetSound can index it by a SndNum's id.
 * GetSound called before LoadSounds finds the array still null.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace PelveVio.Classes
{
    /// <summary>
    /// Holds one SoundEffect for each SndNum, indexed by its id.
    /// </summary>
    public static class Sounds
    {
        private static SoundEffect[] sounds;

        public static void LoadSounds(ContentManager content)
        {
            sounds = new SoundEffect[SndNum.Amount()];
            for (int i = 0; i < sounds.Length; i++)
                sounds[i] = content.Load<SoundEffect>(SndNum.GetSndNum(i).GetPath());
        }

        public static SoundEffect GetSound(SndNum sound)
        {
            return sounds[sound.GetId()];
        }
    }
}
