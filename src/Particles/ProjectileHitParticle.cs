using Microsoft.Xna.Framework;

namespace PelveVio.Classes.Particles
{
    /// <summary>
    /// The hit flash of a shot: the two laser effect frames of its colour, three ticks each.
    /// </summary>
    internal class ProjectileHitParticle : Particle
    {
        int pos_x;
        int pos_y;
        ColorEnum color;
        const int ticks_per_frame = 3;

        public ProjectileHitParticle(int pos_x, int pos_y, ShootGame game, ColorEnum color) : base(game)
        {
            this.pos_x = pos_x;
            this.pos_y = pos_y;
            this.color = color;
        }

        public override void Update()
        {
            base.Update();
            if (ticks_alive >= 2 * ticks_per_frame)
            {
                this.Remove();
            }
        }

        public override void Draw()
        {
            // Each colour, in ColorEnum order, has a laser and two effect frames with consecutive
            // ids, from RED_LASEREFFECT0 on.
            TexNum frame = TexNum.GetTexNum(TexNum.RED_LASEREFFECT0.GetId() + 3 * (int)color + ticks_alive / ticks_per_frame);
            game.DrawTexture(frame, new Vector2(pos_x, pos_y), 0f, 1f);
        }
    }
}
