/*
 * Draws a ship preview from a cockpit and a mirrored pair of wings. WithParts and
 * WithWingPlacement return the element so they can be chained after the constructor. The textures
 * stay at their default until WithParts is called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes.Menu
{
	class PlayerElement : MenuElement
	{
		public int pos_x;
		public int pos_y;
		private ShootGame game;
		public float rotation;
		private TexNum wings;
		private TexNum cockpit;

		public int wing_x = 26;
		public int wing_y = 1;
		public float wing_rotation = 0.415f;

		public PlayerElement(int pos_x, int pos_y, ShootGame game)
		{
			this.pos_x = pos_x;
			this.pos_y = pos_y;
			this.game = game;
		}

		public override void Draw()
		{
			// The right wing sits at +wing_x and the left wing at -wing_x, flipped and with the
			// wing angle negated, both rotated about the texture centre. The offsets themselves
			// ignore rotation, so only the sprites turn.
			game.DrawTexture(wings, new Vector2(pos_x + wing_x, pos_y + wing_y), Color.White, wing_rotation + rotation, new Vector2((float)Textures.GetTexture(wings).Width / 2, (float)Textures.GetTexture(wings).Height / 2), 1f, SpriteEffects.None);
			game.DrawTexture(wings, new Vector2(pos_x - wing_x, pos_y + wing_y), Color.White, -wing_rotation + rotation, new Vector2((float)Textures.GetTexture(wings).Width / 2, (float)Textures.GetTexture(wings).Height / 2), 1f, SpriteEffects.FlipHorizontally) ;
			game.DrawTexture(cockpit, new Vector2(pos_x, pos_y), Color.White, rotation, 1f);
		}

		/// <summary>
		/// Takes part ids and a colour and resolves them to textures through PartStats.
		/// </summary>
		public PlayerElement WithParts(int cockpit, int wings, ColorEnum color)
		{
			this.cockpit = PartStats.GetCockpitTexture(cockpit, color);
			this.wings = PartStats.GetWingTexture(wings, color);
			return this;
		}

		public PlayerElement WithWingPlacement(int wing_x, int wing_y, float wing_rotation)
		{
			this.wing_x = wing_x;
			this.wing_y = wing_y;
			this.wing_rotation = wing_rotation;
			return this;
		}
	}
}
