/*
 * Floating score text. It rises one unit per tick early in its life, then holds still and removes
 * itself once ticks_alive passes 60, drawing the number centred on its position.
 */
using PelveVio.Classes.Particles;
using PelveVio.Classes.Menu;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PelveVio.Classes.Particles
{
    internal class ScoreParticle : Particle
    {
        int pos_x;
        int pos_y;
        string score;
        FontNum font = FontNum.BLOCKS;

        public ScoreParticle(int pos_x, int pos_y, int score, ShootGame game) : base(game)
        {
            this.pos_x = pos_x;
            this.pos_y = pos_y;
            this.score = score.ToString();
        }

        public override void Update()
        {
            base.Update();
            // Only the first ticks move it, while ticks_alive is under 14; after that it stays put
            // until removal.
            if(this.ticks_alive < 14)
            {
                pos_y--;
            }
            if(this.ticks_alive > 60)
            {
                this.Remove();
            }
        }

        public override void Draw()
        {
            // The origin is half the measured text size, so the string is centred on pos_x and
            // pos_y.
            game.DrawString(font, score, new Vector2(pos_x, pos_y), Color.White, 0f, Fonts.MeasureString(font, score) / 2, 0.6f, SpriteEffects.None);
        }
    }
}
