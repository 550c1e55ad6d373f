/*
 * A pickup that restores a fifth of Player.max_hp, capped at the maximum. With max_hp 100 and hp
 * 90, hp becomes 100, not 110.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes.Items
{
	public class PillItem : Item
	{
		public PillItem(int pos_x, int pos_y, ShootGame game) : base(pos_x, pos_y, game) 
		{
			texture = TexNum.PILL;
			texture_size = 2;
		}

		public override void OnPickedUp(Player player)
		{
			base.OnPickedUp(player);
			player.hp += Player.max_hp * 0.2f;
			if (player.hp > Player.max_hp) player.hp = Player.max_hp;
		}
	}
}
