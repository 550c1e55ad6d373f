using Microsoft.Xna.Framework;

namespace PelveVio.Classes.Particles
{
    /// <summary>
    /// Plays the frames EXPLOSION0 to EXPLOSION10, each for three ticks, then removes itself.
    /// </summary>
    internal class ExplosionParticle : Particle
    {
        int pos_x;
        int pos_y;
        float scale;
        const int ticks_per_frame = 3;
        const int frames = 11;

        public ExplosionParticle(int pos_x, int pos_y, ShootGame game) : this(pos_x, pos_y, 1f, game)
        {
        }

        public ExplosionParticle(int pos_x, int pos_y, float scale, ShootGame game) : base(game)
        {
            this.pos_x = pos_x;
            this.pos_y = pos_y;
            this.scale = scale;
        }

        public override void Update()
        {
            base.Update();
            if (ticks_alive >= frames * ticks_per_frame)
            {
                this.Remove();
            }
        }

        public override void Draw()
        {
            // The eleven frames have consecutive ids, starting at EXPLOSION0.
            TexNum frame = TexNum.GetTexNum(TexNum.EXPLOSION0.GetId() + ticks_alive / ticks_per_frame);
            game.DrawTexture(frame, new Vector2(pos_x, pos_y), 0f, scale);
        }
    }
}
