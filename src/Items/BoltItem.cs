/*
 * A pickup that runs the base pickup handling, then sets the player's bolt flag and a bolt
 * cooldown of 900.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes.Items
{
    public class BoltItem : Item
    {
		public BoltItem(int pos_x, int pos_y, ShootGame game) : base(pos_x, pos_y, game) 
		{
			texture = TexNum.BOLT;
			texture_size = 1.25f;
		}

		public override void OnPickedUp(Player player)
		{
			base.OnPickedUp(player);
			player.bolt_item_active = true;
			player.bolt_cooldown = 900;
		}
	}
}
