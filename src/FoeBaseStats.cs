namespace PelveVio.Classes
{
    /// <summary>
    /// Static lookup table for foes, one row for each AI pattern that Waves sends. The row order
    /// is the AIEnum order; NONE has no row.
    /// </summary>
    class FoeBaseStats
    {
        /// <summary>
        /// Each row holds the score, then what Foe's constructor takes: damage, hp, shoot delay in
        /// ticks, speed in pixels per tick, turn rate as a lerp factor (the boss's spin per tick),
        /// accuracy and the projectile speed factor. Shoot delay and accuracy are never 0, because
        /// Foe divides by both.
        /// </summary>
        private static readonly FoeStats[] foe_stats = new FoeStats[]
        {
            FS(10,  5, 3,  90, 4, 0.1f,  6, 0.3f, TexNum.FOE0),    // SNIPING
            FS(15,  4, 4,  80, 5, 0.04f, 4, 0.6f, TexNum.FOE1),    // SURROUNDING
            FS(20,  5, 5,  60, 6, 0.08f, 4, 0.5f, TexNum.FOE3),    // CHARGING
            FS(10,  4, 3,  70, 5, 0.1f,  4, 0.5f, TexNum.FOE2),    // RANDOM
            FS(20,  4, 5,  45, 5, 0.1f,  5, 0.5f, TexNum.FOE4),    // FOLLOWING
            FS(100, 5, 60, 40, 4, 0.05f, 4, 0.5f, TexNum.FOE_UFO), // BOSS
        };

        public static FoeStats GetStats(AIEnum ai)
        {
            return foe_stats[(int)ai];
        }

        /// <summary>
        /// FS is a short factory that keeps the table compact.
        /// </summary>
        private static FoeStats FS(int score, float damage, float hp, int shoot_delay, int speed, float rotation_speed, int accuracy, float projectile_speed, TexNum texture)
        {
            return new FoeStats(score, damage, hp, shoot_delay, speed, rotation_speed, accuracy, projectile_speed, texture);
        }
    }

    class FoeStats
    {
        public FoeStats(int score, float damage, float hp, int shoot_delay, int speed, float rotation_speed, int accuracy, float projectile_speed, TexNum texture)
        {
            this.score = score;
            this.damage = damage;
            this.hp = hp;
            this.shoot_delay = shoot_delay;
            this.speed = speed;
            this.rotation_speed = rotation_speed;
            this.accuracy = accuracy;
            this.projectile_speed = projectile_speed;
            this.texture = texture;
        }

        public int score;
        public float damage;
        public float hp;
        public int shoot_delay;
        public int speed;
        public float rotation_speed;
        public int accuracy;
        public float projectile_speed;
        public TexNum texture;
    }
}
