using System.Collections.Generic;
using System.Linq;

namespace PelveVio.Classes.Menu
{
    /// <summary>
    /// Catalogue of font paths in the manner of TexNum: each Create call takes the next id in
    /// declaration order, and the id equals the entry's position in font_nums.
    /// </summary>
    public class FontNum
    {
        /// <summary>
        /// Must stay above the first Create field, or Create would find font_nums still null.
        /// </summary>
        private static List<FontNum> font_nums = new List<FontNum>();

        public static readonly FontNum BLOCKS = Create("Fonts/blocks");

        public static FontNum GetFontNum(int i)
        {
            return font_nums.ElementAt(i);
        }

        public static int Amount()
        {
            return font_nums.Count;
        }

        private int index;
        private string path;

        private static FontNum Create(string path)
        {
            FontNum ret = new FontNum(font_nums.Count, path);
            font_nums.Add(ret);
            return ret;
        }

        private FontNum(int index, string path)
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
