/*
 * A pickup with the brown material texture and the material pickup sound. Each pickup adds one to
 * brown_material in the shared SaveGame.g record.
 */
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes.Items
{
	public class BrownItem : Item
	{
		public BrownItem(int pos_x, int pos_y, ShootGame game) : base(pos_x, pos_y, game) 
		{
			texture = TexNum.BROWN_MATERIAL;
			texture_size = 1.25f;
			pick_sound = Sounds.GetSound(SndNum.MATERIAL_PICKED);
		}

		public override void OnPickedUp(Player player)
		{
			base.OnPickedUp(player);
			SaveGame.g.brown_material += 1;
		}
	}
}
