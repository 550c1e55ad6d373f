/*
 * A pickup that runs the base pickup handling, then turns on the player's shield flag with a
 * shield cooldown of 400.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes.Items
{
	public class ShieldItem : Item
	{
		public ShieldItem(int pos_x, int pos_y, ShootGame game) : base(pos_x, pos_y, game) 
		{
			texture = TexNum.SHIELD;
			texture_size = 1.25f;
		}

		public override void OnPickedUp(Player player)
		{
			base.OnPickedUp(player);
			player.shield_item_active = true;
			player.shield_cooldown = 400;
		}
	}
}
