/*
 * Base for short-lived effects kept in game.particles: subclasses override Update and Draw, and
 * Remove drops the particle from that list.
 */
using Microsoft.Xna.Framework;

namespace PelveVio.Classes
{
    public abstract class Particle
    {
        public ShootGame game;
        public bool drawn_before = false;
        
        /// <summary>
        /// Starts at -1 so that the first Update yields 0.
        /// </summary>
        public int ticks_alive = -1;
        public Particle(ShootGame game)
        {
            this.game = game;
        }

        public void Remove()
        {
            game.particles.Remove(this);
        }
        
        public virtual void Update()
        {
            ticks_alive++;
        }

        public virtual void Draw()
        {
            
        }
    }
}
