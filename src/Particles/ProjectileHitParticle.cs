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
        TexNum first_frame;
        const int ticks_per_frame = 3;

        public ProjectileHitParticle(int pos_x, int pos_y, ShootGame game, ColorEnum color) : base(game)
        {
            this.pos_x = pos_x;
            this.pos_y = pos_y;
            switch (color)
            {
                case ColorEnum.RED:
                    first_frame = TexNum.RED_LASEREFFECT0;
                    break;
                case ColorEnum.GREEN:
                    first_frame = TexNum.GREEN_LASEREFFECT0;
                    break;
                case ColorEnum.BLUE:
                    first_frame = TexNum.BLUE_LASEREFFECT0;
                    break;
                case ColorEnum.VIOLET:
                    first_frame = TexNum.VIOLET_LASEREFFECT0;
                    break;
            }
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
            // Each colour's second effect frame directly follows its first.
            TexNum frame = TexNum.GetTexNum(first_frame.GetId() + ticks_alive / ticks_per_frame);
            game.DrawTexture(frame, new Vector2(pos_x, pos_y), 0f, 1f);
        }
    }
}
