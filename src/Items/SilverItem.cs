/*
 * A pickup with the silver material texture and the material pickup sound. Each pickup adds one to
 * silver_material in the shared SaveGame.g record.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes.Items
{
	public class SilverItem : Item
	{
		public SilverItem(int pos_x, int pos_y, ShootGame game) : base(pos_x, pos_y, game) 
		{
			texture = TexNum.SILVER_MATERIAL;
			texture_size = 1.25f;
			pick_sound = Sounds.GetSound(SndNum.MATERIAL_PICKED);
		}

		public override void OnPickedUp(Player player)
		{
			base.OnPickedUp(player);
			SaveGame.g.silver_material += 1;
		}
	}
}
