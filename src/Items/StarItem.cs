/*
 * A pickup that runs the base handling, then sets the player's star flag and a star cooldown of
 * 900.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes.Items
{
	public class StarItem : Item
	{
		public StarItem(int pos_x, int pos_y, ShootGame game) : base(pos_x, pos_y, game) 
		{
			texture = TexNum.STAR;
			texture_size = 1.25f;
		}

		public override void OnPickedUp(Player player)
		{
			base.OnPickedUp(player);
			player.star_item_active = true;
			player.star_cooldown = 900;
		}
	}
}
