/*
 * A horizontal slider built from two edge caps, a stretched line and a knob. While the left button
 * is held inside its area, Update sets slider_percentage in 0 to 1 from the mouse x and calls
 * OnChange only when the value actually changes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes.Menu
{
    class Slider : MenuElement
    {
		private int pos_x;
		private int pos_y;
		private int size;
		private ShootGame game;
		/// <summary>
		/// This is public so the owner can set the starting value without triggering OnChange.
		/// </summary>
		public float slider_percentage;
		private Action OnChange;

		public Slider(int pos_x, int pos_y, int size, ShootGame game, Action OnChange)
		{
			this.pos_x = pos_x;
			this.pos_y = pos_y;
			this.size = size;
			this.game = game;
			this.OnChange = OnChange;
		}

		public override void Draw()
		{
			game.DrawTexture(TexNum.MENU_SLIDER_EDGE, new Vector2(pos_x, pos_y), Color.White, 0, new Vector2(0, 0), new Vector2(2, 2), SpriteEffects.None);
			game.DrawTexture(TexNum.MENU_SLIDER_EDGE, new Vector2(pos_x + size - 12, pos_y), Color.White, 0, new Vector2(0, 0), new Vector2(2, 2), SpriteEffects.None);
			game.DrawTexture(TexNum.MENU_SLIDER_LINE, new Vector2(pos_x + 10, pos_y), Color.White, 0, new Vector2(0,0), new Vector2(size - 20, 2), SpriteEffects.None);
			// The knob centre travels from pos_x + 6 to pos_x + size - 6. For example, with size
			// 200 and 0.5 it sits at pos_x + 100.
			game.DrawTexture(TexNum.MENU_SLIDER_POS, new Vector2(pos_x + 6 + (size - 12) * slider_percentage, pos_y), Color.White, 0, new Vector2(Textures.GetTexture(TexNum.MENU_SLIDER_POS).Width / 2f, 0), new Vector2(2, 2), SpriteEffects.None);
		}

		public override void Update()
		{
			int x = (int)((Mouse.GetState().Position.X - game.screenOffset.X) / game.screen_scale);
			int y = (int)((Mouse.GetState().Position.Y - game.screenOffset.Y) / game.screen_scale);
			// The hit area is strictly inside the slider's width and 78 units tall below pos_y.
			// Dragging outside it stops any update.
			if (x > pos_x && x < pos_x + size && y > pos_y && y < pos_y + 26 * 3)
			{
				if (Mouse.GetState().LeftButton == ButtonState.Pressed)
				{
					float old_percentage = slider_percentage;
					// This roughly inverts the knob placement. With size 200 and x = pos_x + 100,
					// the value is 97 / 194 = 0.5. It is then clamped to 0..1 near the ends.
					slider_percentage = (x - 3 - pos_x) / (float) (size - 6);
					slider_percentage = Math.Min(1, Math.Max(0, slider_percentage));
					if (old_percentage != slider_percentage)
					{
						OnChange();
					}
				}
			}
		}
	}
}
