/*
 * Moves one laser shot straight along its rotation each tick, removes it after roughly 2500 pixels
 * of travel and tests it against targets with point-in-square checks. Player shots hit foes, foe
 * shots hit the player, and both kinds hit meteors. The first hit applies damage, then Destroy
 * spawns a hit particle and removes the shot from game.projectiles.
 */
using System.Linq;
using System;

namespace PelveVio.Classes
{
    public class Projectile
    {
        private int pos_x = 0, pos_y = 0;
        private float speed = 0, rotation= 0;
        private float damage;
        private ShooterEnum shooter;
        private ShootGame game;
        private TexNum texture;
        private ColorEnum color;
        int ticks_existed = 0;
        public Projectile(int pos_x, int pos_y, float damage, float speed, float rotation, ShooterEnum shooter, ShootGame game, ColorEnum color)
        {
            this.pos_x = pos_x;
            this.pos_y = pos_y;
            this.damage = damage;
            this.speed = speed;
            this.rotation = rotation;
            this.shooter = shooter;
            this.game = game;
            this.color = color;

            switch(color)
            {
                case ColorEnum.RED: 
                {
                    texture = TexNum.RED_LASER0;
                    break;
                }
                case ColorEnum.GREEN:
                {
                    texture = TexNum.GREEN_LASER0;
                    break;
                }
                case ColorEnum.BLUE:
                {
                    texture = TexNum.BLUE_LASER0;
                    break;
                }
                case ColorEnum.VIOLET:
                {
                    texture = TexNum.VIOLET_LASER0;
                    break;
                }
            }
        }

        public void Update()
        {
            ticks_existed++;

            // Lifetime is 2500/speed ticks: at speed 30 the limit is 83.3, so the shot moves on
            // ticks 1..83 (2490 pixels) and is removed on tick 84. A speed of 0 gives infinity, so
            // such a shot never expires.
            if(ticks_existed >= 2500/speed)
            {
                Remove();
                return;
            }

            // Uses the same facing convention as Player, so rotation 0 moves along +y. The int
            // casts truncate each component toward zero: at rotation 0.01 the x step of -0.3 moves
            // 0.
            Microsoft.Xna.Framework.Vector2 normal_vector = new Microsoft.Xna.Framework.Vector2(
                (float)Math.Cos(rotation - 3*Math.PI/2), 
                (float)Math.Sin(rotation - 3*Math.PI/2));

            normal_vector.X *= speed;
            normal_vector.Y *= speed;

            pos_x += (int)normal_vector.X;
            pos_y += (int)normal_vector.Y;

            CheckCollisions();
        }

        private void CheckCollisions()
        {
            if(shooter == ShooterEnum.PLAYER1)
            {
                // Walks the list backwards and returns right after the first hit, so a Damage call
                // that changes the list does not disturb the loop; the hit box is a square of
                // half-width Foe.size with strict edges.
                for(int i = game.foes.Count-1; i >= 0; i--)
                {
                    Foe foe = game.foes.ElementAt(i);
                    if(pos_x > foe.pos_x - Foe.size &&
                       pos_x < foe.pos_x + Foe.size &&
                       pos_y > foe.pos_y - Foe.size &&
                       pos_y < foe.pos_y + Foe.size)
                       {
                            foe.Damage(damage);
                            Destroy();
                            return;    
                       }
                }
            }
            else if(shooter == ShooterEnum.FOE)
            {
                if( pos_x > game.player.pos_x - Player.size &&
                    pos_x < game.player.pos_x + Player.size &&
                    pos_y > game.player.pos_y - Player.size &&
                    pos_y < game.player.pos_y + Player.size)
                    {
                        game.player.Damage(damage);
                        Destroy();
                        return; 
                    }
            }
            
            // Meteors stop shots from either side, but foe shots deal only a thirteenth of their
            // damage, so a foe shot of 13 takes 1 hp. Meteor.Damage may remove the meteor and
            // append fragments, which the backward loop and early return tolerate.
            for(int i = game.meteors.Count-1; i >= 0; i--)
            {
                Meteor meteor = game.meteors.ElementAt(i);

                if(pos_x > meteor.pos_x - meteor.size &&
                   pos_x < meteor.pos_x + meteor.size &&
                   pos_y > meteor.pos_y - meteor.size &&
                   pos_y < meteor.pos_y + meteor.size)
                   {
                        if(shooter == ShooterEnum.FOE)
                        {
                            meteor.Damage(damage/13);
                        }
                        else
                        {
                            meteor.Damage(damage);
                        }
                        Destroy();
                        return;
                   }
            }

            
        }

        public void Draw()
        {
            game.DrawTexture(texture, new Microsoft.Xna.Framework.Vector2(pos_x, pos_y), rotation, 1);
        }

        /// <summary>
        /// Destroy marks a hit with a particle in the shot's color; Remove on its own is the silent
        /// path used when the shot expires.
        /// </summary>
        public void Destroy()
        {
            game.particles.Add(new Particles.ProjectileHitParticle(pos_x, pos_y, game, color));
            Remove();
        }
        public void Remove()
        {
            game.projectiles.Remove(this);
        }
    }
}
