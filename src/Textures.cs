/*
 * LoadTextures fills the array in TexNum id order, so both GetTexture overloads can index it by
 * id. It must run before any lookup, because the array stays null until then.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes
{
    /// <summary>
    /// Holds one Texture2D for each TexNum, indexed by its id.
    /// </summary>
    public static class Textures
    {
        private static Texture2D[] textures;

        public static void LoadTextures(ContentManager content)
        {
            textures = new Texture2D[TexNum.Amount()];
            for (int i = 0; i < textures.Length; i++)
                textures[i] = content.Load<Texture2D>(TexNum.GetTexNum(i).GetPath());
        }

        public static Texture2D GetTexture(TexNum texture)
        {
            // Delegates to the int overload, so both overloads share one id-to-slot mapping.
            return GetTexture(texture.GetId());
        }

        public static Texture2D GetTexture(int id)
        {
            return textures[id];
        }
    }
}
