using System;
using Microsoft.Xna.Framework;

namespace PelveVio.Classes.Particles
{
    /// <summary>
    /// A sparkle of an active power-up, tinted with its colour. It rises slowly and shrinks away
    /// over 20 ticks.
    /// </summary>
    internal class ItemStarParticle : Particle
    {
        static Random r = new Random();
        int pos_x;
        int pos_y;
        Color color;
        TexNum texture;
        const int lifetime = 20;

        public ItemStarParticle(int pos_x, int pos_y, Color color, ShootGame game) : base(game)
        {
            this.pos_x = pos_x;
            this.pos_y = pos_y;
            this.color = color;
            // The three sparkle frames have consecutive ids, starting at ITEM_PARTICLE_STAR0.
            texture = TexNum.GetTexNum(TexNum.ITEM_PARTICLE_STAR0.GetId() + r.Next(3));
        }

        public override void Update()
        {
            base.Update();
            pos_y--;
            if (ticks_alive >= lifetime)
            {
                this.Remove();
            }
        }

        public override void Draw()
        {
            game.DrawTexture(texture, new Vector2(pos_x, pos_y), color, 0f, 0.6f * (1f - ticks_alive / (float)lifetime));
        }
    }
}
