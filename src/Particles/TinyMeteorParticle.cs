/*
 * Each chip gets a random heading, speed, spin and one of two textures when it is made. Each
 * Update then moves and turns it by those fixed amounts until ticks_alive reaches lifetime, and
 * Draw fades it out linearly.
 */
using System;
using Microsoft.Xna.Framework;

namespace PelveVio.Classes.Particles
{
    /// <summary>
    /// A tiny meteor chip that drifts away from a destroyed meteor, spinning, and fades out over
    /// its 40 ticks.
    /// </summary>
    internal class TinyMeteorParticle : Particle
    {
        static Random r = new Random();
        float pos_x;
        float pos_y;
        Vector2 speed;
        float rotation;
        float rotation_speed;
        TexNum texture;
        const int lifetime = 40;

        public TinyMeteorParticle(int pos_x, int pos_y, ShootGame game) : base(game)
        {
            this.pos_x = pos_x;
            this.pos_y = pos_y;
            double angle = r.NextDouble() * 2 * Math.PI;
            // Random heading at 1 to 3 px per tick: a NextDouble of 0.5 gives 2.
            speed = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * (float)(1 + r.NextDouble() * 2);
            // Spin lies between -0.15 and 0.15 per tick.
            rotation_speed = (float)(r.NextDouble() - 0.5) * 0.3f;
            texture = r.Next(2) == 0 ? TexNum.METEOR_TINY0 : TexNum.METEOR_TINY1;
        }

        public override void Update()
        {
            base.Update();
            pos_x += speed.X;
            pos_y += speed.Y;
            rotation += rotation_speed;
            if (ticks_alive >= lifetime)
            {
                this.Remove();
            }
        }

        public override void Draw()
        {
            // Alpha falls from 1 to 0.5 at tick 20, and scale 2 doubles the sprite.
            game.DrawTexture(texture, new Vector2(pos_x, pos_y), Color.White * (1f - ticks_alive / (float)lifetime), rotation, 2f);
        }
    }
}
