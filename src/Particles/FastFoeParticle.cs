using Microsoft.Xna.Framework;

namespace PelveVio.Classes.Particles
{
    /// <summary>
    /// An afterimage of a dashing foe at its rotation. It is drawn behind everything else and
    /// fades out over 15 ticks.
    /// </summary>
    internal class FastFoeParticle : Particle
    {
        int pos_x;
        int pos_y;
        float rotation;
        TexNum texture;
        const int lifetime = 15;

        public FastFoeParticle(int pos_x, int pos_y, float rotation, ShootGame game, TexNum texture) : base(game)
        {
            this.pos_x = pos_x;
            this.pos_y = pos_y;
            this.rotation = rotation;
            this.texture = texture;
            drawn_before = true;
        }

        public override void Update()
        {
            base.Update();
            if (ticks_alive >= lifetime)
            {
                this.Remove();
            }
        }

        public override void Draw()
        {
            game.DrawTexture(texture, new Vector2(pos_x, pos_y), Color.White * (0.6f * (1f - ticks_alive / (float)lifetime)), rotation, 1f);
        }
    }
}
