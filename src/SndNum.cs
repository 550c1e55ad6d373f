using System.Collections.Generic;
using System.Linq;

namespace PelveVio.Classes
{
    /// <summary>
    /// Catalogue of sound paths in the manner of TexNum: each Create call takes the next id in
    /// declaration order, and the id equals the entry's position in snd_nums.
    /// </summary>
    public class SndNum
    {
        /// <summary>
        /// Must stay above the first Create field, or Create would find snd_nums still null.
        /// </summary>
        private static List<SndNum> snd_nums = new List<SndNum>();

        public static readonly SndNum LASER0 = Create("Sounds/laser0");
        public static readonly SndNum ENEMY_HIT = Create("Sounds/enemyHit");
        public static readonly SndNum DESTROY = Create("Sounds/destroy");
        public static readonly SndNum PLAYER_HIT = Create("Sounds/playerHit");
        public static readonly SndNum METEOR_HIT = Create("Sounds/meteorHit");
        public static readonly SndNum ITEM_PICKED = Create("Sounds/itemPicked");
        public static readonly SndNum MATERIAL_PICKED = Create("Sounds/materialPicked");
        public static readonly SndNum MUSIC = Create("Sounds/music");
        public static readonly SndNum MENU_MUSIC = Create("Sounds/menuMusic");

        public static SndNum GetSndNum(int i)
        {
            return snd_nums.ElementAt(i);
        }

        public static int Amount()
        {
            return snd_nums.Count;
        }

        private int index;
        private string path;

        private static SndNum Create(string path)
        {
            SndNum ret = new SndNum(snd_nums.Count, path);
            snd_nums.Add(ret);
            return ret;
        }

        private SndNum(int index, string path)
        {
            this.index = index;
            this.path = path;
        }

        public int GetId()
        {
            return this.index;
        }

        /// <summary>
        /// Content path without a file extension, relative to the content root.
        /// </summary>
        public string GetPath()
        {
            return this.path;
        }
    }
}
