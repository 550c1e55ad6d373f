/*
 * A menu tile for one cockpit or wing part. Draw puts a translucent backing square under the part,
 * dark gray when equipped and black otherwise, then the part, greyed out under a lock icon when
 * locked. Update maps the mouse into game coordinates, tests it against a 140-by-140 box centred
 * on the tile, and raises the hover, unhover and click callbacks.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes.Menu
{
   class PartElement : MenuElement 
   {
		public bool unlocked;
		public bool is_cockpit;
		public bool is_equipped;
		
		private TexNum texture;
		private ShootGame game;
		private int pos_x;
		private int pos_y;
		private int id;

		private Action HoveredAction;
		private Action UnHoveredAction;
		private Action OnClicked;

		private bool was_hovered;
		private bool was_pressed;

		public PartElement(bool is_cockpit, bool unlocked, int id, int pos_x, int pos_y, ColorEnum color, ShootGame game, Action HoveredAction, Action UnHoveredAction, Action OnClicked)
		{
			this.pos_x = pos_x;
			this.pos_y = pos_y;
			this.unlocked = unlocked;
			this.is_cockpit = is_cockpit;
			this.id = id;
			ApplyPartWithColor(color);
			this.game = game;
			this.HoveredAction = HoveredAction;
			this.UnHoveredAction = UnHoveredAction;
			this.OnClicked = OnClicked;
		}

		/// <summary>
		/// Chooses the cockpit or wing texture for id in the given colour. The constructor sets
		/// is_cockpit and id before calling this.
		/// </summary>
		public void ApplyPartWithColor(ColorEnum color)
		{
			if (is_cockpit) this.texture = PartStats.GetCockpitTexture(id, color);
			else this.texture = PartStats.GetWingTexture(id, color);
		}

		public override void Draw()
		{
			game.DrawTexture(TexNum.PIXEL, new Vector2(pos_x, pos_y), (is_equipped ? Color.DarkGray : Color.Black) * 0.3f, 0f, 140f);
			if (unlocked) game.DrawTexture(texture, new Vector2(pos_x, pos_y), Color.White, 0f, 1.2f);
			else
			{
				game.DrawTexture(texture, new Vector2(pos_x, pos_y), Color.DarkGray, 0f, 1.2f);
				game.DrawTexture(TexNum.MENU_LOCKED, new Vector2(pos_x, pos_y), 0f, 0.8f);
			}
		}

		public override void Update()
		{
			base.Update();
			// Maps window pixels to game coordinates: with X 500, offset 100 and scale 2, x is
			// 200.
			int x = (int)((Mouse.GetState().Position.X - game.screenOffset.X) / game.screen_scale);
			int y = (int)((Mouse.GetState().Position.Y - game.screenOffset.Y) / game.screen_scale);
			bool is_hovered = x > pos_x - 70 && x < pos_x + 70 && y > pos_y - 70 && y < pos_y + 70;
			if (is_hovered)
			{
				// This runs on every frame while the mouse is over the tile, not only on entry.
				// UnHoveredAction runs once, on the first frame after the mouse leaves.
				HoveredAction();
			} else if ( was_hovered && !is_hovered)
			{
				UnHoveredAction();
			}
			was_hovered = is_hovered;

			bool is_pressed = Mouse.GetState().LeftButton == ButtonState.Pressed;
			// Fires only on the press edge over this tile, so a held button clicks once. Locked
			// parts fire too, so that they can be equipped and crafted.
			if (is_pressed && !was_pressed && is_hovered)
			{
				OnClicked();
			}
			// This is updated even off the tile, so a press begun outside the tile and dragged
			// onto it does not click.
			was_pressed = is_pressed;
		}
   }
}
