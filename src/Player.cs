/*
 * Drives the player ship each tick. Update merges keyboard, mouse and first-gamepad input into
 * movement clamped to the 1920x1080 field, eases the rotation toward the aim, fires Projectile
 * objects into game.projectiles, emits item sparkles and counts down invulnerability and item
 * timers. The constructor takes stats and textures from PartStats for the part ids saved in
 * SaveGame.g. max_hp is static, so each construction resets it for all instances. Damage respects
 * the shield and invulnerability frames, and a hit that brings hp to zero or below calls Destroy,
 * which sets gone so that Update and Draw do nothing afterwards.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using System;

namespace PelveVio.Classes
{
    public class Player
    {
        private ShootGame game;
        public int pos_x = 960, pos_y = 540;
        /// <summary>
        /// wing_x is the sideways offset and wing_y the forward offset of a wing from the center,
        /// measured in the facing frame; Draw mirrors wing_x for the second wing.
        /// </summary>
        public int wing_x = 26, wing_y = 1;
        public float wing_rotation = 0.415f;
        private float rotation = 0;
        private TexNum wings = TexNum.RED_WING0;
        private TexNum cockpit = TexNum.RED_COCKPIT0;
        public static int size = 40;
        public static float max_hp = 100;
        private float damage = 1;
        private int speed = 10;
        public byte i_frames = 0;
        public static byte i_frames_to_receive = 25;
        private float rotation_speed = 0.15f; 
        public bool star_item_active = false;
        public int star_cooldown = 0;
        public bool bolt_item_active = false;
        public int bolt_cooldown = 0;
        private int shoot_delay = 10;
        private float accuracy = 8;
        public bool shield_item_active = false;
        public int shield_cooldown = 0;
        public float lerp_x, lerp_y; 
        private bool gone = false;
        /// <summary>
        /// True while the gamepad was the last input used; keyboard movement, mouse or Space fire,
        /// or a disconnected pad set it false, and while it is true the aim comes from the right
        /// stick.
        /// </summary>
        public bool controllerInput = false;
        public Vector2 controllerAxis = Vector2.Zero;
        private int shot_ticks = 0;

        private float defense = 1;
        /// <summary>
        /// The initializer reads whatever static max_hp holds before the constructor runs, so the
        /// constructor assigns hp again after it picks max_hp.
        /// </summary>
        public float hp = max_hp;

        public ColorEnum color;

        private Random accuracy_rand = new Random();


        SoundEffect laser_sound = Sounds.GetSound(SndNum.LASER0);
        SoundEffect damage_sound = Sounds.GetSound(SndNum.PLAYER_HIT);
        SoundEffect destroy_sound = Sounds.GetSound(SndNum.DESTROY);

        public Player(ShootGame game)
        {
            this.game = game;
            // NORMAL and EASY both give 120 and HARD gives 100; any other value leaves the static
            // max_hp as it was.
            switch(game.difficulty)
            {
                case DifficultyEnum.NORMAL:
                max_hp = 120;
                break;
                case DifficultyEnum.HARD:
                max_hp = 100;
                break;
                case DifficultyEnum.EASY:
                max_hp= 120;
                break;
            }
            hp = max_hp;

            color = SaveGame.g.player_color;
            
            WingStats wings = PartStats.GetWingStats(SaveGame.g.player_wings);
            defense = wings.defense;
            speed = wings.speed;
            rotation_speed = wings.rotation_speed;

            CockpitStats cockpit = PartStats.GetCockpitStats(SaveGame.g.player_cockpit);
            damage = cockpit.damage;
            shoot_delay = cockpit.shoot_delay;
            accuracy = cockpit.accuracy;

            this.wings = PartStats.GetWingTexture(SaveGame.g.player_wings, color);
            this.cockpit = PartStats.GetCockpitTexture(SaveGame.g.player_cockpit, color);
            wing_x = SaveGame.g.player_wing_x;
            wing_y = SaveGame.g.player_wing_y;
            wing_rotation = SaveGame.g.player_wing_rotation;
        }
        
        public void Update()
        {
            if(gone)
                return;

            shot_ticks++;

            // Keys add unit steps, so opposite keys cancel. The stick adds its deflection only
            // past the 0.15 dead zone, and Y is negated because stick up is positive while screen
            // y grows downward.
            Vector2 axis = new Vector2(0, 0);
            if(Keyboard.GetState().IsKeyDown(Keys.W))
            {
                 axis.Y-=1;
                 controllerInput = false;
            }
            if(Keyboard.GetState().IsKeyDown(Keys.S))
            {
                axis.Y+=1;
                controllerInput = false;
            }
            if(Keyboard.GetState().IsKeyDown(Keys.A))
            {
                axis.X-=1;
                controllerInput = false;
            }
            if(Keyboard.GetState().IsKeyDown(Keys.D))
            {
                axis.X+=1;
                controllerInput = false;
            }

            GamePadCapabilities capabilities = GamePad.GetCapabilities(PlayerIndex.One);
            if(capabilities.IsConnected)
            {
                if(capabilities.HasLeftXThumbStick)
                {
                    if(Math.Abs(GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X) > 0.15f)
                    {
                        controllerInput = true;
                        axis.X += GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.X;
                    }
                }
                if(capabilities.HasLeftYThumbStick)
                {
                   
                    if(Math.Abs(GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y) > 0.15f)
                    {
                        controllerInput = true;
                        axis.Y -= GamePad.GetState(PlayerIndex.One).ThumbSticks.Left.Y;
                    }
                }
            }
            else controllerInput  = false;
            
            
            if(axis.X != 0 || axis.Y != 0)
            {
                // Only lengths above 1 are scaled down, so diagonals are not faster while partial
                // stick input stays slow: W+D gives (1, -1), length 1.41, normalized to about
                // (0.71, -0.71).
                if(axis.Length() > 1)
                    axis.Normalize();
            }
            // The int cast truncates toward zero: with speed 10 a diagonal step of 7.07 moves 7
            // per axis, and with bolt active 10.6 moves 10.
            pos_x += (int)(axis.X * speed * (bolt_item_active?1.5:1));
            pos_y += (int)(axis.Y * speed * (bolt_item_active?1.5:1));

            pos_x = Math.Max(Math.Min(pos_x, 1920), 0);
            pos_y = Math.Max(Math.Min(pos_y, 1080), 0);

            // Unit vector of the current facing: cos(r - 3pi/2) equals cos(r + pi/2), so rotation
            // 0 points along +y, the same convention as lerp_x and lerp_y below.
            Vector2 normal_vector = new Vector2(
                (float)Math.Cos(rotation - 3*Math.PI/2), 
                (float)Math.Sin(rotation - 3*Math.PI/2));
            
            // Turns the window mouse position into game coordinates by removing screenOffset and
            // dividing by screen_scale, then makes it relative to the ship.
            Vector2 to_mouse_vector = new Vector2(
                (Mouse.GetState().Position.X-game.screenOffset.X) / game.screen_scale - pos_x, 
                (Mouse.GetState().Position.Y-game.screenOffset.Y) / game.screen_scale - pos_y);

            if(capabilities.IsConnected)
            {
                controllerAxis = Vector2.Zero;
                if(capabilities.HasRightXThumbStick)
                {
                    
                    // There are two thresholds: past 0.15 the stick switches to controller mode,
                    // while anything past 0.02 already feeds controllerAxis for aiming and firing.
                    if(Math.Abs(GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.X) > 0.15f)
                        controllerInput = true;
                    if(Math.Abs(GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.X) > 0.02f)
                        controllerAxis += new Vector2(GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.X, 0);
                }
                if(capabilities.HasRightYThumbStick)
                {
                    if(Math.Abs(GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.Y) > 0.15f)
                        controllerInput  = true;
                    if(Math.Abs(GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.Y) > 0.02f)
                        controllerAxis -= new Vector2(0, GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.Y);
                }
                // In controller mode, a stick deflection above 0.15 becomes the aim; otherwise the
                // current facing is used, so the ship keeps its heading when the stick is
                // released.
                if(controllerInput)
                {
                    if(controllerAxis.Length() > 0.15f)
                        to_mouse_vector = controllerAxis;
                    else
                        to_mouse_vector = normal_vector;
                }
            }else controllerInput = false;

            // Normalizing a zero vector would give NaN components, so a cursor exactly on the ship
            // falls back to the (1, 1) direction.
            if(to_mouse_vector.X != 0 || to_mouse_vector.Y != 0)
            {
                to_mouse_vector.Normalize();
            }else to_mouse_vector = new Vector2(1, 1);

            // Subtracting pi/2 maps the aim into the rotation convention: aim (0, 1) has atan2 of
            // pi/2 and so yields 0.
            float this_rotation = (float)Math.Atan2(to_mouse_vector.Y, to_mouse_vector.X) - (float)Math.PI/2;
            
            // Picks the copy of the target, shifted by whole turns, that lies nearest the current
            // rotation, so the lerp turns the short way. Example: with rotation 6.1 and target
            // 0.1, the copy 0.1 + 2pi = 6.38 is 0.28 away instead of 6.0, so i = 1.
            int wanted_rotation_nth = 0;
            float absolute_rotation = Math.Abs(this_rotation - rotation);
            for(int i = -4; i <= 4; i++)
            {
                double this_rot_abs = Math.Abs(this_rotation + 2*i*Math.PI - rotation);
                if(this_rot_abs < absolute_rotation) 
                {
                    absolute_rotation = (float)this_rot_abs;
                    wanted_rotation_nth = i;
                }
            }
            // Each tick covers a fixed fraction of the remaining turn: rotation_speed 0.15 gives
            // 0.0975 of the gap, an eased approach with no overshoot while the factor stays below
            // 1.
            rotation = Lerp(rotation, 
                    this_rotation + 2*wanted_rotation_nth*(float)Math.PI, 
                    rotation_speed * 0.65f);


            // Wrapping into 0..2pi keeps the target copies within the -4..4 turns searched above.
            while(rotation > 2*Math.PI)
                rotation -= (float)(2*Math.PI);
            while(rotation < 0)
                rotation += (float)(2*Math.PI);

            lerp_x = (float)Math.Cos(rotation + Math.PI/2);
            lerp_y = (float)Math.Sin(rotation + Math.PI/2);
            
            bool shoot = Keyboard.GetState().IsKeyDown(Keys.Space) || Mouse.GetState().LeftButton == ButtonState.Pressed;
            if(shoot)
                controllerInput = false;

            bool controllerShoot = false;
            if(capabilities.IsConnected)
            {
                // Pushing the right stick past 0.5 fires, so aiming and shooting share one stick;
                // controllerAxis is refreshed only while a pad is connected.
                controllerShoot = controllerAxis.Length() > 0.5f;
            }

            // Fire rate is shoot_delay ticks, but never fewer than 3. A shot starts size/3 (about
            // 13 pixels) ahead along the facing, flies at 30, deals 1.5x damage with the star item
            // and is spread by up to plus or minus 0.5/accuracy radians, e.g. 0.0625 for accuracy
            // 8.
            if((shoot || controllerShoot) && shot_ticks >= Math.Max(shoot_delay, 3))
            {
                laser_sound.Play(SaveGame.g.sound_volume*0.75f, 0, 0);
                shot_ticks = 0;
                game.projectiles.Add(new Projectile(
                    pos_x + (int)(lerp_x*size/3f),
                    pos_y + (int)(lerp_y*size/3f),
                    damage * (star_item_active?1.5f:1),
                    30,
                    rotation + (float)(accuracy_rand.NextDouble()-0.5)* 1f/accuracy,
                    ShooterEnum.PLAYER1,
                    game,
                    color));
            }
            if(i_frames > 0)
                i_frames--;

            if(star_cooldown > 0)
            {
                star_cooldown--;
                if(star_cooldown == 0)
                    star_item_active = false;
            }

            // Adds one sparkle per tick within a 2*size square around the ship: yellow for star,
            // cyan for bolt, and a coin flip between the two when both are active.
            if(star_item_active && !bolt_item_active)
            {
                int part_pos_x = pos_x + accuracy_rand.Next(size*2) - size;
                int part_pos_y = pos_y + accuracy_rand.Next(size*2) - size;

                game.particles.Add(new Particles.ItemStarParticle(part_pos_x, part_pos_y, Color.Yellow, game));
            }
            else if(!star_item_active && bolt_item_active)
            {
                int part_pos_x = pos_x + accuracy_rand.Next(size*2) - size;
                int part_pos_y = pos_y + accuracy_rand.Next(size*2) - size;

                game.particles.Add(new Particles.ItemStarParticle(part_pos_x, part_pos_y, Color.Cyan, game));
            }
            else if(star_item_active && bolt_item_active)
            {
                bool is_yellow = accuracy_rand.Next(2) == 0;

                int part_pos_x = pos_x + accuracy_rand.Next(size*2) - size;
                int part_pos_y = pos_y + accuracy_rand.Next(size*2) - size;

                game.particles.Add(new Particles.ItemStarParticle(part_pos_x, part_pos_y, is_yellow ? Color.Yellow : Color.Cyan, game));
            }
            if(bolt_cooldown > 0)
            {
                bolt_cooldown--;
                if(bolt_cooldown == 0)
                    bolt_item_active = false;
            }
            if(shield_cooldown > 0)
            {
                shield_cooldown--;
                if(shield_cooldown == 0)
                {
                    shield_item_active = false;
                }
            }
        }

        private float Lerp(float a, float b, float f)
        {
            return a + f * (b - a);
        }

        /// <summary>
        /// The shield blocks everything; otherwise a hit counts only when no invulnerability frames
        /// are left, and it then starts i_frames_to_receive (25) new ones.
        /// </summary>
        public void Damage(float amount)
        {
            if(shield_item_active)
                return;
            if(i_frames == 0)
            {
                // This is amount * (1/defense) * 1.3: defense 1 takes 1.3x and defense 1.2 about
                // 1.08x, so 10 damage becomes 13 or 10.8.
                hp -= amount*(1f/defense*1.3f);
                damage_sound.Play(SaveGame.g.sound_volume, 0, 0);
                if(hp <= 0)
                {
                    Destroy();
                }
                i_frames = i_frames_to_receive;
            }
        }

        public void Destroy()
        {
            gone = true;
            destroy_sound.Play(SaveGame.g.sound_volume, 0, 0);
            game.particles.Add(new Particles.ExplosionParticle(pos_x, pos_y, game));
        }

        public bool IsGone()
        {
            return gone;
        }

        public void Draw()
        {
            if(gone)
                return;
            
            // Flicker: while invulnerable, the ship is hidden on ticks where i_frames is a
            // multiple of 5 or equals 1.
            if(i_frames > 0)
            {
                if(i_frames % 5 == 0 || i_frames+1 == 0 || i_frames-1 == 0)
                    return;
            }

            // Places the wing in the facing frame: wing_x * (lerp_y, -lerp_x) sideways plus wing_y
            // * (lerp_x, lerp_y) forward. Facing (0, 1) with wing_x 26 and wing_y 1 puts it at
            // (+26, +1) from the center.
            game.DrawTexture(wings, 
                new Vector2(pos_x + wing_x * lerp_y + wing_y*lerp_x,
                pos_y - wing_x * lerp_x + wing_y*lerp_y),
                Color.White,
                wing_rotation + rotation,
                new Vector2(Textures.GetTexture(wings).Width/2f, Textures.GetTexture(wings).Height/2f),
                1.0f,
                Microsoft.Xna.Framework.Graphics.SpriteEffects.None);
            
            // For the mirror wing the sideways term flips sign and the forward term stays, the
            // tilt is negated and the texture is flipped, which gives (-26, +1) in the same
            // example.
            game.DrawTexture(wings, 
                new Vector2(pos_x + wing_x * -lerp_y + -wing_y*-lerp_x,
                pos_y - wing_x * -lerp_x + -wing_y*-lerp_y),
                Color.White,
                -wing_rotation + rotation,
                new Vector2(Textures.GetTexture(wings).Width/2f, Textures.GetTexture(wings).Height/2f),
                1.0f,
                Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally);

            game.DrawTexture(cockpit, new Vector2(pos_x, pos_y), Color.White, rotation, 1);

            if(shield_item_active)
            {
                game.DrawTexture(TexNum.ITEM_PARTICLE_SHIELD, new Vector2(pos_x, pos_y), rotation, 1.1f);
            }
        }
    }
}
