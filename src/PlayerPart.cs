/*
 * Static lookup tables for selectable ship parts. Ids 0..7 index wing stats (defense, speed,
 * rotation speed), cockpit stats (damage, shot delay, accuracy), per-color textures and brown and
 * silver costs, while the unlock flags are read from SaveGame.g. Player's constructor reads the
 * stats and textures for the saved part ids and copies the numbers into its own fields. Both stat
 * arrays have eight rows, matching the eight ids that every switch lookup covers.
 */
using Microsoft.Xna.Framework;

namespace PelveVio.Classes
{
    class PartStats
    {
        /// <summary>
        /// The row index is the wing id. Columns are defense (Player.Damage scales hits by
        /// 1/defense * 1.3), movement in pixels per tick, and the rotation easing factor. Example:
        /// row 1 takes about 1.44x damage but moves 13 per tick.
        /// </summary>
        private static readonly WingStats[] wing_stats = new WingStats[]
        {
            WS(1,   10, 0.15f),
            WS(0.9f,13, 0.2f),
            WS(0.85f,15, 0.15f),
            WS(1.1f,12, 0.1f),
            WS(1.1f,10, 0.175f),
            WS(1.2f,  8,  0.175f),
            WS(0.85f, 9,  0.25f),
            WS(1.2f,10,  0.11f),
        };

        /// <summary>
        /// The row index is the cockpit id. Columns are damage per shot, ticks between shots
        /// (Player enforces at least 3) and accuracy, which divides the aim spread. Row 3 hits for
        /// 1.6 every 18 ticks with plus or minus 0.042 radians of spread; row 1 hits for 1 every 6
        /// ticks with plus or minus 0.25.
        /// </summary>
        private static readonly CockpitStats[] cockpit_stats = new CockpitStats[]
        {
            CS(1f, 10, 6f),
            CS(1f, 6,  2),
            CS(1.2f, 12, 8),
            CS(1.6f, 18, 12),
            CS(1f, 9,  8),
            CS(1.2f, 10,  6),
            CS(0.9f, 8, 10),
            CS(1.2f, 8, 2),
        };

        /// <summary>
        /// A nested switch on color, then id; only RED, GREEN and BLUE with ids 0..7 have entries,
        /// and any other pair falls out to the final return.
        /// </summary>
        public static TexNum GetCockpitTexture(int id, ColorEnum color)
        {
            switch(color)
            {
                case ColorEnum.RED:
                {
                    switch(id)
                    {
                        case 0: return TexNum.RED_COCKPIT0;
                        case 1: return TexNum.RED_COCKPIT1;
                        case 2: return TexNum.RED_COCKPIT2;
                        case 3: return TexNum.RED_COCKPIT3;
                        case 4: return TexNum.RED_COCKPIT4;
                        case 5: return TexNum.RED_COCKPIT5;
                        case 6: return TexNum.RED_COCKPIT6;
                        case 7: return TexNum.RED_COCKPIT7;
                        
                    }
                    break;
                }
                case ColorEnum.GREEN:
                {
                    switch(id)
                    {
                        case 0: return TexNum.GREEN_COCKPIT0;
                        case 1: return TexNum.GREEN_COCKPIT1;
                        case 2: return TexNum.GREEN_COCKPIT2;
                        case 3: return TexNum.GREEN_COCKPIT3;
                        case 4: return TexNum.GREEN_COCKPIT4;
                        case 5: return TexNum.GREEN_COCKPIT5;
                        case 6: return TexNum.GREEN_COCKPIT6;
                        case 7: return TexNum.GREEN_COCKPIT7;
                        
                    }
                    break;
                }
                case ColorEnum.BLUE:
                {
                    switch(id)
                    {
                        case 0: return TexNum.BLUE_COCKPIT0;
                        case 1: return TexNum.BLUE_COCKPIT1;
                        case 2: return TexNum.BLUE_COCKPIT2;
                        case 3: return TexNum.BLUE_COCKPIT3;
                        case 4: return TexNum.BLUE_COCKPIT4;
                        case 5: return TexNum.BLUE_COCKPIT5;
                        case 6: return TexNum.BLUE_COCKPIT6;
                        case 7: return TexNum.BLUE_COCKPIT7;
                    }
                    break;
                }
            }
            return null;
        }

        /// <summary>
        /// Same layout as GetCockpitTexture; any color or id without a case, such as VIOLET, yields
        /// TexNum.PIXEL.
        /// </summary>
        public static TexNum GetWingTexture(int id, ColorEnum color)
        {
            switch(color)
            {
                case ColorEnum.RED:
                {
                    switch(id)
                    {
                        case 0: return TexNum.RED_WING0;
                        case 1: return TexNum.RED_WING1;
                        case 2: return TexNum.RED_WING2;
                        case 3: return TexNum.RED_WING3;
                        case 4: return TexNum.RED_WING4;
                        case 5: return TexNum.RED_WING5;
                        case 6: return TexNum.RED_WING6;
                        case 7: return TexNum.RED_WING7;
                        
                    }
                    break;
                }
                case ColorEnum.GREEN:
                {
                    switch(id)
                    {
                        case 0: return TexNum.GREEN_WING0;
                        case 1: return TexNum.GREEN_WING1;
                        case 2: return TexNum.GREEN_WING2;
                        case 3: return TexNum.GREEN_WING3;
                        case 4: return TexNum.GREEN_WING4;
                        case 5: return TexNum.GREEN_WING5;
                        case 6: return TexNum.GREEN_WING6;
                        case 7: return TexNum.GREEN_WING7;
                        
                    }
                    break;
                }
                case ColorEnum.BLUE:
                {
                    switch(id)
                    {
                        case 0: return TexNum.BLUE_WING0;
                        case 1: return TexNum.BLUE_WING1;
                        case 2: return TexNum.BLUE_WING2;
                        case 3: return TexNum.BLUE_WING3;
                        case 4: return TexNum.BLUE_WING4;
                        case 5: return TexNum.BLUE_WING5;
                        case 6: return TexNum.BLUE_WING6;
                        case 7: return TexNum.BLUE_WING7;
                    }
                    break;
                }
            }
           
           return TexNum.PIXEL; 
        }

        public static bool IsWingUnlocked(int id)
        {
            return SaveGame.g.unlocked_wings[id];
        }

        public static bool IsCockpitUnlocked(int id)
        {
            return SaveGame.g.unlocked_cockpits[id];
        }

        /// <summary>
        /// Returns the shared table instance, not a copy, so writing its fields would change the
        /// stats for every later lookup; an id outside 0..7 throws IndexOutOfRangeException.
        /// </summary>
        public static WingStats GetWingStats(int id)
        {
            return wing_stats[id];
        }

        public static CockpitStats GetCockpitStats(int id)
        {
            return cockpit_stats[id];
        }

        /// <summary>
        /// All four cost lookups share one pattern: a switch over ids 0..7 and -1 for any other id.
        /// Cockpit 3, the highest-damage row in cockpit_stats, has the highest brown and silver
        /// costs.
        /// </summary>
        public static int GetCockpitBrownCost(int id)
        {
            switch(id)
            {
                case 0: return 5;
                case 1: return 5;
                case 2: return 5;
                case 3: return 8;
                case 4: return 7;
                case 5: return 5;
                case 6: return 7;
                case 7: return 5;
            }
            return -1;
        }

        public static int GetWingSilverCost(int id)
        {
            switch(id)
            {
                case 0: return 5;
                case 1: return 5;
                case 2: return 5;
                case 3: return 5;
                case 4: return 7;
                case 5: return 7;
                case 6: return 5;
                case 7: return 5;
            }
            return -1;
        }

         public static int GetCockpitSilverCost(int id)
        {
            switch(id)
            {
                case 0: return 9;
                case 1: return 12;
                case 2: return 12;
                case 3: return 19;
                case 4: return 15;
                case 5: return 9;
                case 6: return 15;
                case 7: return 12;
            }
            return -1;
        }


        public static int GetWingBrownCost(int id)
        {
            switch(id)
            {
                case 0: return 9;
                case 1: return 12;
                case 2: return 12;
                case 3: return 12;
                case 4: return 15;
                case 5: return 15;
                case 6: return 9;
                case 7: return 12;
            }
            return -1;
        }

        /// <summary>
        /// WS and CS keep the table rows short; their argument order matches the WingStats and
        /// CockpitStats constructors.
        /// </summary>
        private static WingStats WS(float defense, int speed, float rotation_speed)
        {
            return new WingStats(defense, speed, rotation_speed);
        }

        private static CockpitStats CS(float damage, int shoot_delay, float accuracy)
        {
            return new CockpitStats(damage, shoot_delay, accuracy);
        }
    }

    /// <summary>
    /// A plain mutable holder; Player copies its three fields into private fields of its own when
    /// it is constructed.
    /// </summary>
    class WingStats
    {
        public WingStats(float defense, int speed, float rotation_speed)
        {
            this.defense = defense;
            this.speed = speed;
            this.rotation_speed = rotation_speed;
        }

        public float defense;
        public int speed;
        public float rotation_speed;
    }
    
    class CockpitStats
    {
        public CockpitStats(float damage, int shoot_delay, float accuracy)
        {
            this.damage = damage;
            this.shoot_delay = shoot_delay;
            this.accuracy = accuracy;
        }
        /// <summary>
        /// Player divides by accuracy when spreading shots, so larger values give tighter fire;
        /// shoot_delay is counted in Update ticks.
        /// </summary>
        public float damage;
        public int shoot_delay;
        public float accuracy;
    }
}
