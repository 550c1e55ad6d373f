using System;
using Microsoft.Xna.Framework;

namespace PelveVio.Classes
{
    /// <summary>
    /// Sends the foes of a run in numbered waves and lets meteors drift in now and then. It also
    /// keeps the run's score, which Foe and Meteor add to when destroyed.
    /// </summary>
    public class Waves
    {
        private ShootGame game;
        public int score = 0;
        private int wave = 0;
        private int ticks_until_wave = wave_pause;
        private Random r = new Random();

        /// <summary>
        /// Ticks between the last foe of a wave going and the next wave coming.
        /// </summary>
        private const int wave_pause = 120;
        private const int boss_every = 5;
        private static readonly AIEnum[] patterns = new AIEnum[] { AIEnum.SNIPING, AIEnum.SURROUNDING, AIEnum.RANDOM, AIEnum.CHARGING, AIEnum.FOLLOWING };

        public Waves(ShootGame game)
        {
            this.game = game;
        }

        public void Update()
        {
            // About one meteor every four seconds.
            if (r.Next(240) == 0)
                SpawnMeteor();

            if (game.foes.Count > 0)
                return;
            ticks_until_wave--;
            if (ticks_until_wave > 0)
                return;
            ticks_until_wave = wave_pause;
            wave++;
            // Wave n sends n + 1 foes, taking the patterns in turn, so from wave 4 on each wave
            // holds every pattern. Every fifth wave a boss comes with them.
            for (int i = 0; i < wave + 1; i++)
                SpawnFoe(patterns[(wave + i) % patterns.Length]);
            if (wave % boss_every == 0)
                SpawnFoe(AIEnum.BOSS);
        }

        private void SpawnFoe(AIEnum ai)
        {
            FoeStats stats = FoeBaseStats.GetStats(ai);
            Point start = EdgePoint(Foe.size);
            game.foes.Add(new Foe(start.X, start.Y, stats.damage, stats.hp, stats.shoot_delay, stats.speed, stats.rotation_speed, stats.accuracy, stats.projectile_speed, stats.texture, ai, game));
        }

        /// <summary>
        /// A meteor starts 100 px outside an edge, which is inside the margin that Meteor.Update
        /// drops it at, and moves at 2 to 4 px per tick towards the middle of the field.
        /// </summary>
        private void SpawnMeteor()
        {
            Point start = EdgePoint(100);
            Vector2 speed = new Vector2(480 + r.Next(960) - start.X, 270 + r.Next(540) - start.Y);
            speed.Normalize();
            speed *= 2 + r.Next(3);
            game.meteors.Add(new Meteor(start.X, start.Y, (int)Math.Round(speed.X), (int)Math.Round(speed.Y), (MeteorEnum)r.Next(3), game));
        }

        /// <summary>
        /// A random point the given distance outside one of the four edges of the 1920x1080 field.
        /// </summary>
        private Point EdgePoint(int distance)
        {
            switch (r.Next(4))
            {
                case 0:
                    return new Point(r.Next(1920), -distance);
                case 1:
                    return new Point(r.Next(1920), 1080 + distance);
                case 2:
                    return new Point(-distance, r.Next(1080));
                default:
                    return new Point(1920 + distance, r.Next(1080));
            }
        }
    }
}
