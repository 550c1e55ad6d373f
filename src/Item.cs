/*
 * Base for pickups that stay at a fixed spot: each Update ages the item, removes it after 600
 * ticks and calls OnPickedUp when the player is close, which by default plays a sound and removes
 * it.
 */
using Microsoft.Xna.Framework;

namespace PelveVio.Classes {
    public abstract class Item {

        public ShootGame game;
        public TexNum texture;
        int pos_x;
        int pos_y;
        /// <summary>
        /// Starts at -1 so the first Update makes it 0.
        /// </summary>
        public int ticks_alive = -1;
        public float texture_size = 1;

        public Microsoft.Xna.Framework.Audio.SoundEffect pick_sound = Sounds.GetSound(SndNum.ITEM_PICKED);

        public Item(int pos_x, int pos_y, ShootGame game) {
            this.game = game;
            this.pos_x = pos_x;
            this.pos_y = pos_y;
        }

        public void Remove() {
            game.items.Remove(this);
        }

        public virtual void Update() {
            ticks_alive++;
            if (ticks_alive > 600) game.items.Remove(this);
            // Close means strictly within 1.2 × Player.size on both axes.
            if (this.pos_x > game.player.pos_x - Player.size * 1.2 && this.pos_x < game.player.pos_x + Player.size * 1.2 && this.pos_y > game.player.pos_y - Player.size * 1.2 && this.pos_y < game.player.pos_y + Player.size * 1.2) OnPickedUp(game.player);
        }

        public virtual void OnPickedUp(Player player) {
            pick_sound.Play(SaveGame.g.sound_volume, 0.0f, 0.0f);
            Remove();
        }

        public virtual void Draw() {
            // After 500 ticks the item blinks, hidden on ticks ending in 7, 8, 9 or 0.
            if (ticks_alive > 500 && (ticks_alive % 10 == 0 || (ticks_alive + 1) % 10 == 0 || (ticks_alive + 2) % 10 == 0 || (ticks_alive + 3) % 10 == 0)) return;
            game.DrawTexture(this.texture, new Vector2(pos_x, pos_y), 0, this.texture_size);
        }

    }
}
