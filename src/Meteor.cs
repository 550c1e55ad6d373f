/*
 * Models one drifting, spinning meteor held in game.meteors. The constructor picks hit-box size,
 * hit points, texture and spin from a Random seeded by the spawn position. Update moves the meteor
 * and culls it once it is far outside the 1920x1080 field, and Draw renders it at scale 2. A
 * projectile hit calls Damage, which calls Destroy once hit points go below zero. Destroy adds
 * particles and score, splits larger meteors into smaller ones appended to game.meteors, may drop
 * an item and removes this meteor.
 */
using PelveVio.Classes.Particles;
using PelveVio.Classes.Items;
using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;

namespace PelveVio.Classes
{
    public class Meteor
    {
        private ShootGame game;

        private TexNum texture;
        private float hp = 0;
        public int pos_x = 0, pos_y = 0;
        public int speed_x = 0, speed_y = 0;
        public int size = 0;
        private MeteorEnum type_enum;
        private float rotation, rotation_speed;
        private int ticks_alive = 0;
        private Random r;

        private TexNum[] big_textures = new TexNum[]{TexNum.METEOR_BIG0, TexNum.METEOR_BIG1, TexNum.METEOR_BIG2};
        private TexNum[] medium_textures = new TexNum[]{TexNum.METEOR_MEDIUM0, TexNum.METEOR_MEDIUM1};
        private TexNum[] small_textures = new TexNum[]{TexNum.METEOR_SMALL0, TexNum.METEOR_SMALL1};

        SoundEffect destroy_sound = Sounds.GetSound(SndNum.DESTROY);
        SoundEffect damage_sound = Sounds.GetSound(SndNum.METEOR_HIT);

        public Meteor(int pos_x, int pos_y, int speed_x, int speed_y, MeteorEnum size, ShootGame game)
        {
            this.game = game;
            this.pos_x = pos_x;
            this.pos_y = pos_y;
            this.speed_x = speed_x;
            this.speed_y = speed_y;
            // Example: a spawn at (10, 20) seeds 10*20 + 10 + 20 = 230, so meteors spawned at the
            // same point share spin and texture; Destroy and SpawnRandomItem keep drawing from
            // this same generator.
            r = new Random(pos_x*pos_y + pos_x + pos_y);

            // NextDouble is in [0, 1), so the spin magnitude runs from 0.015 to just under 0.075
            // radians per tick; the sign is then flipped half the time.
            rotation_speed = (float)(r.NextDouble()*0.8+0.2)*0.075f;
            if(r.Next(2) == 0)
                rotation_speed *= -1;
            rotation = (float)(r.NextDouble()*2*Math.PI);

            type_enum = size;
            // BIG gets half-width 65 and 5 hp, MEDIUM 35 and 2, SMALL 25 and 1, each with a random
            // texture variant from its array.
            switch(size)
            {
                case MeteorEnum.BIG:
                {
                    this.size = 65;
                    texture = big_textures[r.Next(big_textures.Length)];
                    hp = 5;
                    break;
                }
                case MeteorEnum.MEDIUM:
                {
                    this.size = 35;
                    texture = medium_textures[r.Next(medium_textures.Length)];
                    hp = 2;
                    break;
                }
                case MeteorEnum.SMALL:
                {
                    this.size = 25;
                    texture = small_textures[r.Next(small_textures.Length)];
                    hp = 1;
                    break;
                }
            }  
        }
        
        public void Update()
        {
            rotation += rotation_speed;

            pos_x += speed_x;
            pos_y += speed_y;

            ticks_alive++;

            // Bounds are checked only every 30 ticks, with a margin of five sizes, so a BIG meteor
            // is kept until it is 325 pixels past an edge.
            if(ticks_alive % 30 == 0)
            {
                if(pos_x < 0-size*5 || pos_x > 1920+size*5 || pos_y < 0-size*5 || pos_y > 1080+size*5)
                {
                    game.meteors.Remove(this);
                }
            }
        }

        public void Destroy()
        {
            destroy_sound.Play(SaveGame.g.sound_volume, 0, 0);
            int particle_amount = 1;
            // BIG leaves one MEDIUM and one SMALL, MEDIUM leaves one SMALL, SMALL leaves none.
            // Children start within half a size of the center (r.Next(65) - 32 gives -32..32 for
            // BIG) and take the parent velocity plus -3..3 per axis.
            switch(type_enum)
            {
                case MeteorEnum.BIG:
                {
                    game.particles.Add(new ExplosionParticle(pos_x, pos_y, 1.5f, game));
                    particle_amount = 5;
                    game.meteors.Add(new Meteor(
                        pos_x + r.Next(size) - size/2, 
                        pos_y + r.Next(size)-size/2, 
                        speed_x + r.Next(7)-3,
                        speed_y + r.Next(7)-3, 
                        MeteorEnum.MEDIUM, 
                        game));
                    game.meteors.Add(new Meteor(
                        pos_x + r.Next(size) - size/2, 
                        pos_y + r.Next(size)-size/2, 
                        speed_x + r.Next(7)-3,
                        speed_y + r.Next(7)-3, 
                        MeteorEnum.SMALL, 
                        game));
                    break;
                }
                case MeteorEnum.MEDIUM:
                {
                    game.particles.Add(new ExplosionParticle(pos_x, pos_y, 0.9f, game));
                    particle_amount = 3;
                    game.meteors.Add(new Meteor(
                        pos_x + r.Next(size) - size/2, 
                        pos_y + r.Next(size)-size/2, 
                        speed_x + r.Next(7)-3,
                        speed_y + r.Next(7)-3, 
                        MeteorEnum.SMALL, 
                        game));
                    break;
                }
                case MeteorEnum.SMALL:
                {
                    game.particles.Add(new ExplosionParticle(pos_x, pos_y, 0.5f, game));
                    particle_amount = 1;
                    break;
                }
            }

            // Values 0 and 1 out of 0..13 drop an item, so the chance is 2 in 14.
            if(r.Next(14) <= 1)
                SpawnRandomItem();

            for(int i = 0; i < particle_amount; i++)
            {
                // These locals shadow the fields, hence this.pos_x; the debris count is 5, 3 or 1
                // by size class.
                int pos_x = this.pos_x + r.Next(size) - size/2;
                int pos_y = this.pos_y + r.Next(size) - size/2;
                game.particles.Add(new TinyMeteorParticle(pos_x, pos_y, game));
            }

            int score = 5;
            game.waves.score += score;
            game.particles.Add(new ScoreParticle(pos_x+40, pos_y-40, score, game));

            // Removal comes last so the reads above still see this meteor; Projectile walks
            // game.meteors backwards and returns after a hit, so this removal and the appended
            // children do not upset its loop.
            game.meteors.Remove(this);
        }

        public void SpawnRandomItem()
        {
            // Values 0..3 pick one of four items at 1 in 10 each; values 4..9 fall through to the
            // check below and give a BrownItem 6 times in 10.
            int item = r.Next(10);
            switch(item)
            {
                case 0:
                {
                    game.items.Add(new PillItem(pos_x, pos_y, game));
                    break;
                }
                case 1:
                {
                    game.items.Add(new StarItem(pos_x, pos_y, game));
                    break;
                }
                case 2:
                {
                    game.items.Add(new BoltItem(pos_x, pos_y, game));
                    break;
                }
                case 3:
                {
                    game.items.Add(new ShieldItem(pos_x, pos_y, game));
                    break;
                }
            }

            if(item > 3)
                game.items.Add(new BrownItem(pos_x, pos_y, game));
        }

        public void Damage(float damage)
        {
            hp -= damage;
            damage_sound.Play(SaveGame.g.sound_volume, 0, 0);

            // Hit points must drop strictly below zero: a SMALL meteor (hp 1) hit for exactly 1 is
            // left at 0 and breaks on the next hit.
            if(hp < 0)
                Destroy();
        }

        public void Draw()
        {
            game.DrawTexture(texture, new Vector2(pos_x, pos_y), rotation, 2);
        }

    }
}
