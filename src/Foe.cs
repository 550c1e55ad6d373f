/*
 * Drives one enemy per instance: Update runs once per game tick, steering and moving the foe
 * according to its AI mode, adding projectiles and trail particles to the shared game lists, and
 * applying contact damage to the player. Damage subtracts hit points and calls Destroy at zero or
 * below, which awards score, may drop an item through SpawnRandomItem, and takes the foe off
 * game.foes. Angles are stored as the travel direction plus 3π/2, and every mode recovers its
 * heading by subtracting that offset again. CHARGING, FOLLOWING and BOSS run small state machines
 * through the shared charging_phase and charging_loads fields.
 */
using Microsoft.Xna.Framework;
using System;
using PelveVio.Classes;
using PelveVio.Classes.Particles;

namespace PelveVio.Classes {
    public class Foe {
        /// <summary>
        /// Each foe owns its own generator, and every random choice below (targets, spread, phase
        /// picks, drops) draws from it.
        /// </summary>
        System.Random foe_rand = new System.Random();
        /// <summary>
        /// Selects the branch of the switch in Update and the base score looked up in Destroy.
        /// </summary>
        AIEnum ai;
        ShootGame game;
        TexNum texture;
        float rotation;
        /// <summary>
        /// Position in whole pixels; movement steps are cast to int before being added, so
        /// fractional parts are dropped each tick.
        /// </summary>
        public int pos_x;
        public int pos_y;
        public float hp;
        public float rotation_speed;
        public float damage;
        public float projectile_speed;
        /// <summary>
        /// Pixels moved per tick in the travel modes; FOLLOWING and BOSS dash at three times this
        /// and CHARGING at 3.5 times.
        /// </summary>
        int speed;
        /// <summary>
        /// Ticks between shots and the length of several phases; it is used as a divisor and
        /// modulus, so it must not be zero.
        /// </summary>
        int shoot_delay;
        /// <summary>
        /// Divides the random spread: shots deviate by up to 0.5/accuracy radians either side, e.g.
        /// accuracy 10 gives ±0.05.
        /// </summary>
        int accuracy;
        /// <summary>
        /// Shared by all foes; 0.9 of it serves as the half-width of the contact box in Update.
        /// </summary>
        public static int size = 40;
        /// <summary>
        /// Passed to the player on every tick that a foe overlaps them.
        /// </summary>
        public static float touch_damage = 15f;
        /// <summary>
        /// Current step of the CHARGING, FOLLOWING and BOSS state machines; the BOSS also uses
        /// value 10 as its choose-next-attack step.
        /// </summary>
        byte charging_phase;
        /// <summary>
        /// Tick counter within the current phase, reset when a phase hands over.
        /// </summary>
        short charging_loads;
        /// <summary>
        /// BOSS ring angle kept between its two volleys so the second ring can be offset from the
        /// first.
        /// </summary>
        float save_rot;
        int ticks_alive;
        /// <summary>
        /// Set by Destroy and reported by IsGone.
        /// </summary>
        bool gone;
        /// <summary>
        /// Starts at the middle of the area later waypoints are drawn from (about 60 to 1860 by 50
        /// to 1030).
        /// </summary>
        int target_x = 960;
        int target_y = 540;

        /// <summary>
        /// Sound handles are fetched once per foe and played at the saved volume with no pitch or
        /// pan change.
        /// </summary>
        Microsoft.Xna.Framework.Audio.SoundEffect laser_sound = Sounds.GetSound(SndNum.LASER0);
        Microsoft.Xna.Framework.Audio.SoundEffect damage_sound = Sounds.GetSound(SndNum.ENEMY_HIT);
        Microsoft.Xna.Framework.Audio.SoundEffect destroy_sound = Sounds.GetSound(SndNum.DESTROY);

        /// <summary>
        /// Only stores the values; nothing moves, shoots or draws until the first Update.
        /// </summary>
        public Foe(int pos_x, int pos_y, float damage, float hp, int shoot_delay, int speed, float rotation_speed, int accuracy, float projectile_speed, TexNum texture, AIEnum ai, ShootGame game) {
            this.pos_x = pos_x;
            this.pos_y = pos_y;
            this.damage = damage;
            this.hp = hp;
            this.shoot_delay = shoot_delay;
            this.speed = speed;
            this.rotation_speed = rotation_speed;
            this.accuracy = accuracy;
            this.texture = texture;
            this.ai = ai;
            this.game = game;
            this.projectile_speed = projectile_speed;
        }

        public void Update() {
            // Counts from 1 on the first call; shot timing in SNIPING, SURROUNDING and RANDOM uses
            // multiples of shoot_delay on this counter.
            ticks_alive++;

            // On the first tick every mode gets a target within 480 px horizontally and 270 px
            // vertically of (960, 540) and the foe is turned to face it; a foe spawned exactly on
            // that point faces along +X.
            if (ticks_alive == 1) {
                target_x = (int)((foe_rand.NextDouble() - 0.5) * 960) + 960;
                target_y = (int)((foe_rand.NextDouble() - 0.5) * 540) + 540;
                Vector2 direction = new Vector2(target_x - pos_x, target_y - pos_y);
                if (direction.X != 0 || direction.Y != 0) direction.Normalize();
                else direction = new Vector2(1, 0);
                // Adding 3π/2 turns the travel angle into the stored rotation; e.g. travelling
                // along +X (atan2 = 0) stores 3π/2.
                rotation = (float)(Math.Atan2(direction.Y, direction.X)) + (float)(3 * Math.PI / 2);
            }

            switch (ai) {
                case AIEnum.SNIPING:
                    // Turns gradually toward the player: the current unit heading is blended with
                    // the unit vector to the player by rotation_speed, so 0 never turns and 1
                    // snaps straight on; atan2 does not need the blend normalized.
                    Vector2 heading_sniper = new Vector2((float)Math.Cos(rotation - 3 * Math.PI / 2), (float)Math.Sin(rotation - 3 * Math.PI / 2));
                    Vector2 target_sniper = new Vector2(game.player.pos_x - pos_x, game.player.pos_y - pos_y);
                    if (target_sniper.X != 0 || target_sniper.Y != 0) target_sniper.Normalize();
                    else target_sniper = new Vector2(1, 1);
                    heading_sniper = Vector2.Lerp(heading_sniper, target_sniper, rotation_speed);
                    rotation = (float)(Math.Atan2(heading_sniper.Y, heading_sniper.X)) + (float)(3 * Math.PI / 2);

                    // Steps a full speed length toward the waypoint while at least one step away,
                    // otherwise snaps onto it; e.g. speed 3 on a 45° path advances 2 px per axis
                    // because of the int cast.
                    Vector2 current_target_sniper = new Vector2(target_x - pos_x, target_y - pos_y);
                    if (current_target_sniper.Length() >= speed) {
                        if (current_target_sniper.X != 0 || current_target_sniper.Y != 0) current_target_sniper.Normalize();
                        pos_x += (int)(current_target_sniper.X * speed);
                        pos_y += (int)(current_target_sniper.Y * speed);
                    }
                    else {
                        // The zero vector marks the foe as parked for the shooting check below.
                        current_target_sniper = new Vector2(0, 0);
                        pos_x = target_x;
                        pos_y = target_y;
                        // While parked, relocates with chance 0.75 per tick when the player is
                        // within 200 px and 0.0005 otherwise, so a sniper mostly stays put until
                        // approached.
                        if (foe_rand.NextDouble() >= (new Vector2(game.player.pos_x - pos_x, game.player.pos_y - pos_y).Length() < 200 ? 0.25d : 0.9995d)) {
                            // New spots lie on the edges: half the time a random x with y on the
                            // top (50) or bottom (1030) line, otherwise a random y with x on the
                            // left (60) or right (1860) line.
                            if (foe_rand.NextDouble() >= 0.5) {
                                target_x = 60 + foe_rand.Next(1800);
                                target_y = 50 + foe_rand.Next(0, 2) * 980;
                            }
                            else {
                                target_x = 60 + foe_rand.Next(0, 2) * 1800;
                                target_y = 50 + foe_rand.Next(980);
                            }
                        }
                    }

                    // Every shoot_delay ticks it fires almost always when parked and with chance
                    // 0.5 while moving.
                    if (ticks_alive % shoot_delay == 0) {
                        if (foe_rand.NextDouble() > (current_target_sniper.Equals(new Vector2(0, 0)) ? 0 : 0.5)) {
                            laser_sound.Play(SaveGame.g.sound_volume, 0.0f, 0.0f);
                            // Sniper shots are the fastest at 60 × projectile_speed; the angle
                            // passed is the stored, offset rotation plus random spread.
                            game.projectiles.Add(new Projectile(pos_x, pos_y, damage, 60f * projectile_speed, rotation + (float)(foe_rand.NextDouble() - 0.5) * (1f / accuracy), ShooterEnum.FOE, game, ColorEnum.VIOLET));
                        }
                    }
                    break;
                case AIEnum.SURROUNDING:
                    // Aims at the player with the same blended turn and then always advances one
                    // speed step along the new heading, so it curves in toward the player rather
                    // than stopping.
                    Vector2 heading_surround = new Vector2((float)Math.Cos(rotation - 3 * Math.PI / 2), (float)Math.Sin(rotation - 3 * Math.PI / 2));
                    Vector2 target_surround = new Vector2(game.player.pos_x - pos_x, game.player.pos_y - pos_y);
                    if (target_surround.X != 0 || target_surround.Y != 0) target_surround.Normalize();
                    else target_surround = new Vector2(1, 0);
                    heading_surround = Vector2.Lerp(heading_surround, target_surround, rotation_speed);
                    rotation = (float)(Math.Atan2(heading_surround.Y, heading_surround.X)) + (float)(3 * Math.PI / 2);

                    Vector2 movement_surround = new Vector2((float)Math.Cos(rotation - 3 * Math.PI / 2), (float)Math.Sin(rotation - 3 * Math.PI / 2));
                    pos_x += (int)(movement_surround.X * speed);
                    pos_y += (int)(movement_surround.Y * speed);

                    // Fires on every multiple of shoot_delay whether moving or not, at 20 ×
                    // projectile_speed.
                    if (ticks_alive % shoot_delay == 0) {
                        laser_sound.Play(SaveGame.g.sound_volume, 0.0f, 0.0f);
                        game.projectiles.Add(new Projectile(pos_x, pos_y, damage, 20f * projectile_speed, rotation + (float)(foe_rand.NextDouble() - 0.5) * (1f / accuracy), ShooterEnum.FOE, game, ColorEnum.VIOLET));
                    }
                    break;
                case AIEnum.RANDOM:
                    // Faces the player while wandering between random waypoints with the same
                    // stepping as SNIPING.
                    Vector2 heading_random = new Vector2((float)Math.Cos(rotation - 3 * Math.PI / 2), (float)Math.Sin(rotation - 3 * Math.PI / 2));
                    Vector2 target_random = new Vector2(game.player.pos_x - pos_x, game.player.pos_y - pos_y);
                    if (target_random.X != 0 || target_random.Y != 0) target_random.Normalize();
                    else target_random = new Vector2(1, 0);
                    heading_random = Vector2.Lerp(heading_random, target_random, rotation_speed);
                    rotation = (float)(Math.Atan2(heading_random.Y, heading_random.X)) + (float)(3 * Math.PI / 2);

                    Vector2 current_target = new Vector2(target_x - pos_x, target_y - pos_y);
                    if (current_target.Length() >= speed) {
                        if (current_target.X != 0 || current_target.Y != 0) current_target.Normalize();
                        pos_x += (int)(current_target.X * speed);
                        pos_y += (int)(current_target.Y * speed);
                    }
                    else {
                        pos_x = target_x;
                        pos_y = target_y;
                        // Parked foes relocate with chance 0.25 per tick within 200 px of the
                        // player and 0.005 otherwise, to any point in 60–1859 by 50–1029.
                        if (foe_rand.NextDouble() >= ((new Vector2(game.player.pos_x - pos_x, game.player.pos_y - pos_y).Length() < 200) ? 0.75d : 0.995d)) {//random near player
                            target_x = (int)(foe_rand.NextDouble() * 1800) + 60;
                            target_y = (int)(foe_rand.NextDouble() * 980) + 50;
                        }
                    }

                    // Shoots on every multiple of shoot_delay at 25 × projectile_speed, moving or
                    // not.
                    if (ticks_alive % shoot_delay == 0) {
                        laser_sound.Play(SaveGame.g.sound_volume, 0.0f, 0.0f);
                        game.projectiles.Add(new Projectile(pos_x, pos_y, damage, 25f * projectile_speed, rotation + (float)(foe_rand.NextDouble() - 0.5) * (1f / accuracy), ShooterEnum.FOE, game, ColorEnum.VIOLET));
                    }

                    // Independent of arrival, a 0.0005 chance per tick redirects the foe
                    // mid-route.
                    if (foe_rand.NextDouble() >= 0.9995d) {//random
                        target_x = (int)(foe_rand.NextDouble() * 1800) + 60;
                        target_y = (int)(foe_rand.NextDouble() * 980) + 50;
                    }
                    break;
                case AIEnum.CHARGING:

                    // Cycle: 0 picks a waypoint, 1 turns and travels to it, 2 aims at the player
                    // for shoot_delay ticks, 3 dashes straight ahead, then back to 0.
                    switch (charging_phase) {
                        case 0:
                            // Any point in 60–1859 by 50–1029; the phase advances on the same
                            // tick.
                            target_x = (int)(foe_rand.NextDouble() * 1800) + 60;
                            target_y = (int)(foe_rand.NextDouble() * 980) + 50;
                            charging_phase++;
                            break;
                        case 1:
                            // The turn here is toward the waypoint, but movement goes straight at
                            // it, so facing can lag the travel direction while rotation_speed is
                            // small.
                            Vector2 heading_charging = new Vector2((float)Math.Cos(rotation - 3 * Math.PI / 2), (float)Math.Sin(rotation - 3 * Math.PI / 2));
                            Vector2 target_charging = new Vector2(target_x - pos_x, target_y - pos_y);
                            if (target_charging.X != 0 || target_charging.Y != 0) target_charging.Normalize();
                            else target_charging = new Vector2(1, 0);
                            heading_charging = Vector2.Lerp(heading_charging, target_charging, rotation_speed);
                            rotation = (float)(Math.Atan2(heading_charging.Y, heading_charging.X)) + (float)(3 * Math.PI / 2);

                            Vector2 target_charging_2 = new Vector2(target_x - pos_x, target_y - pos_y);
                            if (target_charging_2.Length() >= speed) {
                                if (target_charging_2.X != 0 || target_charging_2.Y != 0) target_charging_2.Normalize();
                                pos_x += (int)(target_charging_2.X * speed);
                                pos_y += (int)(target_charging_2.Y * speed);
                            }
                            else {
                                pos_x = target_x;
                                pos_y = target_y;
                                // charging_loads is zeroed here so phase 2 counts its aiming ticks
                                // from 1.
                                charging_phase++;
                                charging_loads = 0;
                            }
                            break;
                        case 2:
                            Vector2 heading_charging_3 = new Vector2((float)Math.Cos(rotation - 3 * Math.PI / 2), (float)Math.Sin(rotation - 3 * Math.PI / 2));
                            Vector2 target_charging_3 = new Vector2(game.player.pos_x - pos_x, game.player.pos_y - pos_y);
                            if (target_charging_3.X != 0 || target_charging_3.Y != 0) target_charging_3.Normalize();
                            else target_charging_3 = new Vector2(1, 0);
                            heading_charging_3 = Vector2.Lerp(heading_charging_3, target_charging_3, rotation_speed);
                            rotation = (float)(Math.Atan2(heading_charging_3.Y, heading_charging_3.X)) + (float)(3 * Math.PI / 2);

                            // After shoot_delay ticks of aiming the phase moves on, and the
                            // heading then stays fixed through the dash because phase 3 never
                            // changes rotation.
                            charging_loads++;
                            if (charging_loads >= shoot_delay) {
                                charging_phase++;
                                charging_loads = 0;
                            }
                            break;
                        case 3:
                            // Dashes 60 ticks along the locked heading at 3.5 × speed, adding a
                            // trail particle on even counts (30 particles); no projectile is
                            // fired.
                            if (charging_loads < 60) {
                                Vector2 movement_charging = new Vector2((float)Math.Cos(rotation - 3 * Math.PI / 2), (float)Math.Sin(rotation - 3 * Math.PI / 2));
                                pos_x += (int)(movement_charging.X * speed * 3.5);
                                pos_y += (int)(movement_charging.Y * speed * 3.5);
                                if (charging_loads % 2 == 0) game.particles.Add(new FastFoeParticle(pos_x, pos_y, rotation, this.game, TexNum.FOE3_FAST));
                                charging_loads++;
                            }
                            else {
                                // charging_loads is left at 60 here; it is only reset on the next
                                // arrival in phase 1.
                                charging_phase = 0;
                            }
                            break;
                    }

                    break;
                case AIEnum.FOLLOWING:

                    // Alternates a dash to a remembered point (phase 0) with a volley phase (1)
                    // that tracks the player; the first dash goes to the tick-1 target.
                    switch (charging_phase) {
                        case 0:
                            Vector2 target_following = new Vector2(target_x - pos_x, target_y - pos_y);
                            // Moves at triple speed and only snaps once closer than one triple
                            // step; a trail particle is added every third tick.
                            if (target_following.Length() >= speed * 3) {
                                if (target_following.X != 0 || target_following.Y != 0) target_following.Normalize();
                                pos_x += (int)(target_following.X * speed * 3);
                                pos_y += (int)(target_following.Y * speed * 3);
                                if (ticks_alive % 3 == 0) game.particles.Add(new FastFoeParticle(pos_x, pos_y, rotation, this.game, TexNum.FOE4_FAST));
                            }
                            else {
                                pos_x = target_x;
                                pos_y = target_y;
                                charging_phase++;
                            }
                            break;
                        case 1:
                            // The target follows the player each tick, so the point kept when
                            // switching back to phase 0 is where the player stood at that moment.
                            target_x = game.player.pos_x;
                            target_y = game.player.pos_y;

                            charging_loads++;

                            Vector2 heading_following_2 = new Vector2((float)Math.Cos(rotation - 3 * Math.PI / 2), (float)Math.Sin(rotation - 3 * Math.PI / 2));
                            Vector2 target_following_2 = new Vector2(target_x - pos_x, target_y - pos_y);
                            if (target_following_2.X != 0 || target_following_2.Y != 0) target_following_2.Normalize();
                            else target_following_2 = new Vector2(1, 0);
                            heading_following_2 = Vector2.Lerp(heading_following_2, target_following_2, rotation_speed);
                            rotation = (float)(Math.Atan2(heading_following_2.Y, heading_following_2.X)) + (float)(3 * Math.PI / 2);

                            // With shoot_delay 30 it fires at counts 30, 60 and 90, then at 120
                            // switches to the dash and snaps to face the player directly, giving
                            // three shots per cycle.
                            if (charging_loads % shoot_delay == 0 && charging_loads / shoot_delay == 4) {
                                charging_phase--;
                                charging_loads = 0;
                                rotation = (float)(Math.Atan2(target_following_2.Y, target_following_2.X)) + (float)(3 * Math.PI / 2);
                            }
                            else if (charging_loads % shoot_delay == 0) {
                                laser_sound.Play(SaveGame.g.sound_volume, 0.0f, 0.0f);
                                game.projectiles.Add(new Projectile(pos_x, pos_y, damage, 30f * projectile_speed, rotation + (float)(foe_rand.NextDouble() - 0.5) * (1f / accuracy), ShooterEnum.FOE, game, ColorEnum.VIOLET));
                            }

                            break;
                    }

                    break;
                case AIEnum.BOSS:
                    // The boss spins by rotation_speed every tick regardless of phase, so its
                    // aimed attacks compute their own angle to the player instead of using
                    // rotation.
                    rotation += rotation_speed;
                    switch (charging_phase) {
                        case 0:
                            Vector2 target_following = new Vector2(target_x - pos_x, target_y - pos_y);
                            if (target_following.Length() >= speed * 3) {
                                if (target_following.X != 0 || target_following.Y != 0) target_following.Normalize();
                                pos_x += (int)(target_following.X * speed * 3);
                                pos_y += (int)(target_following.Y * speed * 3);
                                if (ticks_alive % 3 == 0) game.particles.Add(new FastFoeParticle(pos_x, pos_y, rotation, this.game, TexNum.FOE_UFO_FAST));
                            }
                            else {
                                pos_x = target_x;
                                pos_y = target_y;
                                // On arrival Next(2) picks phase 0 or 1; staying in 0 just
                                // re-snaps and rolls again, so each later tick has an even chance
                                // of moving on to the volley.
                                charging_phase = (byte)foe_rand.Next(2);
                            }
                            break;
                        case 1:
                            charging_loads++;
                            // Aim uses a fresh unit vector to the player each tick; if the foe
                            // sits exactly on the player the vector stays zero and atan2 gives 0.
                            Vector2 fol_target = new Vector2(game.player.pos_x - pos_x, game.player.pos_y - pos_y);
                            if (fol_target.X != 0 || fol_target.Y != 0) fol_target.Normalize();
                            float fol_rotation = (float)(Math.Atan2(fol_target.Y, fol_target.X)) + (float)(3 * Math.PI / 2);
                            // Fires at 1, 2, 3 and 4 times shoot_delay and hands over to phase 10
                            // at 5 times, so four aimed shots per visit.
                            if (charging_loads % shoot_delay == 0 && charging_loads / shoot_delay == 5) {
                                charging_phase = 10;
                                charging_loads = 0;
                            }
                            else if (charging_loads % shoot_delay == 0) {
                                laser_sound.Play(SaveGame.g.sound_volume, 0.0f, 0.0f);
                                game.projectiles.Add(new Projectile(pos_x, pos_y, damage, 30f * projectile_speed, fol_rotation + (float)(foe_rand.NextDouble() - 0.5) * (1f / accuracy), ShooterEnum.FOE, game, ColorEnum.VIOLET));
                            }
                            break;
                        case 2:
                            charging_loads++;
                            if (charging_loads == shoot_delay / 2) {
                                // Two rings: at half the delay, shots spaced π/3.5 (2π/7) apart
                                // from a random start in [0, π); at the full delay the ring turns
                                // by π, which is 3.5 spacings, so the second ring falls midway
                                // between the first ring's shots.
                                save_rot = (float)(foe_rand.NextDouble() * Math.PI);
                                laser_sound.Play(SaveGame.g.sound_volume, 0.0f, 0.0f);
                                // The bound 2 × 3.4 = 6.8 lets i take 0 through 6, giving 7
                                // projectiles at half of 30 × projectile_speed.
                                for (float i = 0; i < 2 * 3.4f; i++) {
                                    game.projectiles.Add(new Projectile(pos_x, pos_y, damage, 30f * projectile_speed * 0.5f, (float)(save_rot + Math.PI * i / 3.5), ShooterEnum.FOE, game, ColorEnum.VIOLET));
                                }
                            }
                            else if (charging_loads == shoot_delay) {
                                save_rot += (float)Math.PI;
                                laser_sound.Play(SaveGame.g.sound_volume, 0.0f, 0.0f);
                                for (float i = 0; i < 2 * 3.4f; i++) {
                                    game.projectiles.Add(new Projectile(pos_x, pos_y, damage, 30f * projectile_speed * 0.5f, (float)(save_rot + Math.PI * i / 3.5), ShooterEnum.FOE, game, ColorEnum.VIOLET));
                                }
                            }
                            else if (charging_loads >= shoot_delay * 1.5) {
                                charging_loads = 0;
                                charging_phase = 10;
                            }
                            break;
                        case 3:
                            charging_loads++;
                            // Waits 20 ticks, then over counts 21–39 fires every third tick (21,
                            // 24, …, 39: seven shots) at 0.6 speed with the spread widened
                            // fivefold by dividing by 0.2 × accuracy; the phase ends at count 51.
                            if (charging_loads > 20 && charging_loads < 40) {
                                Vector2 fol_target_3 = new Vector2(game.player.pos_x - pos_x, game.player.pos_y - pos_y);
                                if (fol_target_3.X != 0 || fol_target_3.Y != 0) fol_target_3.Normalize();
                                float fol_rotation_3 = (float)(Math.Atan2(fol_target_3.Y, fol_target_3.X)) + (float)(3 * Math.PI / 2);
                                if (charging_loads % 3 == 0) {
                                    laser_sound.Play(SaveGame.g.sound_volume, 0.0f, 0.0f);
                                    game.projectiles.Add(new Projectile(pos_x, pos_y, damage, 30f * projectile_speed * 0.6f, fol_rotation_3 + (float)(foe_rand.NextDouble() - 0.5) * (1f / (accuracy * 0.2f)), ShooterEnum.FOE, game, ColorEnum.VIOLET));
                                }
                            }
                            else if (charging_loads > 50) {
                                charging_phase = 10;
                                charging_loads = 0;
                            }
                            break;
                        case 4:
                            charging_loads++;
                            // Longer, slower stream: counts 21–179 fire on multiples of 10 (30 to
                            // 170, fifteen shots) at 0.4 speed, then idle until count 201 ends it.
                            if (charging_loads > 20 && charging_loads < 180) {
                                Vector2 fol_target_4 = new Vector2(game.player.pos_x - pos_x, game.player.pos_y - pos_y);
                                if (fol_target_4.X != 0 || fol_target_4.Y != 0) fol_target_4.Normalize();
                                float fol_rotation_4 = (float)(Math.Atan2(fol_target_4.Y, fol_target_4.X)) + (float)(3 * Math.PI / 2);
                                if (charging_loads % 10 == 0) {
                                    laser_sound.Play(SaveGame.g.sound_volume, 0.0f, 0.0f);
                                    game.projectiles.Add(new Projectile(pos_x, pos_y, damage, 30f * projectile_speed * 0.4f, fol_rotation_4 + (float)(foe_rand.NextDouble() - 0.5) * (1f / accuracy), ShooterEnum.FOE, game, ColorEnum.VIOLET));
                                }
                            }
                            else if (charging_loads > 200) {
                                charging_phase = 10;
                                charging_loads = 0;
                            }
                            break;
                        case 10:
                            // Weighted pick of the next attack from eight outcomes: dash to the
                            // player's current position 2/8, aimed volley 2/8, rings 1/8, fast
                            // burst 2/8, long stream 1/8; choosing takes one tick.
                            switch (foe_rand.Next(8)) {
                                case 0:
                                    target_x = game.player.pos_x;
                                    target_y = game.player.pos_y;
                                    charging_phase = 0;
                                    break;
                                case 1:
                                    charging_phase = 1;
                                    break;
                                case 2:
                                    charging_phase = 2;
                                    break;
                                case 3:
                                    charging_phase = 3;
                                    break;
                                case 4:
                                    charging_phase = 4;
                                    break;
                                case 5:
                                    charging_phase = 3;
                                    break;
                                case 6:
                                    charging_phase = 1;
                                    break;
                                case 7:
                                    target_x = game.player.pos_x;
                                    target_y = game.player.pos_y;
                                    charging_phase = 0;
                                    break;
                            }
                            break;
                    }

                    break;
            }

            // Axis-aligned overlap test where each box has a half-width of 0.9 of its own size (36
            // px for a foe); anything not strictly separated on X or Y counts as contact, and
            // game.player.Damage is called on every such tick.
            if (!(game.player.pos_x + (Player.size * 0.9) < pos_x - size * 0.9 || pos_x + size * 0.9 < game.player.pos_x - (Player.size * 0.9) || game.player.pos_y + (Player.size * 0.9) < pos_y - size * 0.9 || pos_y + size * 0.9 < game.player.pos_y - (Player.size * 0.9))) {
                game.player.Damage(Foe.touch_damage);
            }
        }

        /// <summary>
        /// Particles, the drop and the score popup all use the current position, and the foe is
        /// only taken off game.foes at the end.
        /// </summary>
        public void Destroy() {
            gone = true;
            destroy_sound.Play(SaveGame.g.sound_volume, 0.0f, 0.0f);
            game.particles.Add(new ExplosionParticle(pos_x, pos_y, this.game));
            // Base score for the AI type, lowered by 5 on EASY and raised by 5 on HARD, other
            // difficulties keeping it; e.g. a base of 20 gives 15, 20 or 25.
            int score = FoeBaseStats.GetStats(ai).score;
            switch (game.difficulty) {
                case DifficultyEnum.EASY:
                    score -= 5;
                    break;
                case DifficultyEnum.HARD:
                    score += 5;
                    break;
            }
            // Next(16) ≤ 1 holds for 0 and 1, a 2-in-16 (12.5%) drop chance.
            if (foe_rand.Next(16) <= 1) SpawnRandomItem();
            game.waves.score += score;
            // The score popup appears 40 px right of and above the foe.
            game.particles.Add(new ScoreParticle(pos_x + 40, pos_y - 40, score, game));
            game.foes.Remove(this);
        }

        public void SpawnRandomItem() {
            // Six equal outcomes: 0–3 each give one of four items, while 4 and 5 both give a
            // SilverItem, so silver drops twice as often as any other.
            int item = foe_rand.Next(6);
            switch (item) {
                case 0:
                    game.items.Add(new Items.PillItem(pos_x, pos_y, game));
                    break;
                case 1:
                    game.items.Add(new Items.StarItem(pos_x, pos_y, game));
                    break;
                case 2:
                    game.items.Add(new Items.BoltItem(pos_x, pos_y, game));
                    break;
                case 3:
                    game.items.Add(new Items.ShieldItem(pos_x, pos_y, game));
                    break;
            }
            if (item > 3) game.items.Add(new Items.SilverItem(pos_x, pos_y, game));
        }

        /// <summary>
        /// Every hit plays the hit sound; reaching zero or below also triggers Destroy, so a
        /// killing hit plays both sounds.
        /// </summary>
        public void Damage(float amount) {
            hp -= amount;
            damage_sound.Play(SaveGame.g.sound_volume, 0.0f, 0.0f);
            if (hp <= 0) {
                Destroy();
            }
        }

        public bool IsGone() {
            return gone;
        }

        /// <summary>
        /// Passes the stored rotation, 3π/2 offset included, to the renderer at scale 1.
        /// </summary>
        public void Draw() {
            game.DrawTexture(this.texture, new Vector2(pos_x, pos_y), rotation, 1f);
        }

    }
}
