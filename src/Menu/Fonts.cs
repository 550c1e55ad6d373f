using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes.Menu
{
    /// <summary>
    /// Holds one SpriteFont for each FontNum, indexed by its id.
    /// </summary>
    public static class Fonts
    {
        private static SpriteFont[] fonts;

        public static void LoadFonts(ContentManager content)
        {
            fonts = new SpriteFont[FontNum.Amount()];
            for (int i = 0; i < fonts.Length; i++)
                fonts[i] = content.Load<SpriteFont>(FontNum.GetFontNum(i).GetPath());
        }

        public static SpriteFont GetFont(FontNum font)
        {
            return fonts[font.GetId()];
        }

        /// <summary>
        /// Size of the text in font pixels, before any draw scale.
        /// </summary>
        public static Vector2 MeasureString(FontNum font, string text)
        {
            return GetFont(font).MeasureString(text);
        }
    }
}
