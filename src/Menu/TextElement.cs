/*
 * A text label drawn at a fixed position, origin and scale. Text, colour and visibility are public
 * so the owner can change them between frames. Update does nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes.Menu
{
    class TextElement : MenuElement
    {
		private int pos_x;
		private int pos_y;
		private Vector2 origin;
		private float scale;
		public string text;
		public Color color;
		private FontNum font;
		private ShootGame game;

		/// <summary>
		/// Clearing this hides the label without removing the element.
		/// </summary>
		public bool visible = true;

		public TextElement(int pos_x, int pos_y, Vector2 origin, float scale, string text, Color color, FontNum font, ShootGame game)
		{
			this.pos_x = pos_x;
			this.pos_y = pos_y;
			this.origin = origin;
			this.scale = scale;
			this.text = text;
			this.color = color;
			this.font = font;
			this.game = game;
		}

		public override void Draw()
		{
			if (!visible) return;
			// The origin anchors the string at pos_x and pos_y, so it decides whether the text is
			// left-aligned or centred there.
			game.DrawString(font, text, new Vector2(pos_x, pos_y), color, 0, origin, scale, SpriteEffects.None);
		}

		public override void Update()
		{
		}
	}
}
