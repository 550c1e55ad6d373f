/*
 * Checks particles, items and the HUD in a game started paused, so only the updates a test calls
 * will run. Each test passes a delegate to On and uses what it returns. Particles come from
 * calling Update or Destroy on single objects and are then aged by hand until none remain. Items
 * are placed on the player and updated once. The HUD is drawn offscreen, and its pixels are
 * counted in boxes of the scene.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PelveVio.Classes;
using PelveVio.Classes.Items;
using PelveVio.Classes.Particles;
using Xunit;
using static PelveVio.Tests.Host;

namespace PelveVio.Tests
{
    public class PartsTests
    {
        [Fact]
        public void ParticlesShowOnHitsExplosionsPowerUpsAndDashesThenLeave()
        {
            Reset();
            StartPausedGame();
            On(() =>
            {
                // A foe with 1 hp hit by a player shot dies at once, leaving one hit particle, one
                // explosion and one score particle.
                Foe foe = NextWave()[0];
                foe.hp = 1;
                game.projectiles.Add(new Projectile(foe.pos_x, foe.pos_y, 1, 1, 0, ShooterEnum.PLAYER1, game, ColorEnum.BLUE));
                game.projectiles[0].Update();
                Assert.Single(game.particles.OfType<ProjectileHitParticle>());
                Assert.Single(game.particles.OfType<ExplosionParticle>());
                Assert.Single(game.particles.OfType<ScoreParticle>());

                Meteor meteor = new Meteor(500, 500, 0, 0, MeteorEnum.BIG, game);
                game.meteors.Add(meteor);
                // Destroying a big meteor adds a second explosion and five tiny meteor fragments.
                meteor.Destroy();
                Assert.Equal(2, game.particles.OfType<ExplosionParticle>().Count());
                Assert.Equal(5, game.particles.OfType<TinyMeteorParticle>().Count());

                game.player.star_item_active = true;
                game.player.Update();
                Assert.Single(game.particles.OfType<ItemStarParticle>());

                Foe charging = NextWave().Single(f => Field<AIEnum>(f, "ai") == AIEnum.CHARGING);
                // A charging foe is updated until its first trail particle appears, at most 2000
                // times, and that trail must already have drawn_before set.
                for (int i = 0; i < 2000 && !game.particles.OfType<FastFoeParticle>().Any(); i++)
                    charging.Update();
                Assert.True(game.particles.OfType<FastFoeParticle>().Single().drawn_before);
            });
            // Updated as ShootGame updates them, one a tick, while the game draws them.
            for (int i = 0; i < 70; i++)
                On(() => { for (int j = game.particles.Count - 1; j >= 0; --j) game.particles[j].Update(); });
            // Seventy rounds must leave the list empty. The loop above runs from the end, so a
            // particle that leaves the list mid-round does not shift one still waiting.
            Assert.Empty(On(() => game.particles.ToList()));
        }

        [Fact]
        public void ItemsTakeEffectWhenThePlayerTouchesThem()
        {
            Reset();
            StartPausedGame();
            On(() =>
            {
                Player player = game.player;
                // Adds the item, updates it once and expects it to be gone from game.items, which
                // is how a pickup is detected here.
                void PickUp(Item item)
                {
                    game.items.Add(item);
                    item.Update();
                    Assert.DoesNotContain(item, game.items);
                }
                player.hp = 10;
                PickUp(new PillItem(player.pos_x, player.pos_y, game));
                // A pill heals a fifth of max_hp. When the player is one point below full, the
                // next pill stops at max_hp.
                Assert.Equal(10 + Player.max_hp * 0.2f, player.hp);
                player.hp = Player.max_hp - 1;
                PickUp(new PillItem(player.pos_x, player.pos_y, game));
                Assert.Equal(Player.max_hp, player.hp);

                PickUp(new StarItem(player.pos_x, player.pos_y, game));
                PickUp(new BoltItem(player.pos_x, player.pos_y, game));
                Assert.True(player.star_item_active && player.bolt_item_active);
                PickUp(new ShieldItem(player.pos_x, player.pos_y, game));
                // With the shield active, a 50-point hit leaves hp at max_hp.
                player.Damage(50);
                Assert.Equal(Player.max_hp, player.hp);

                PickUp(new BrownItem(player.pos_x, player.pos_y, game));
                // A silver item offset by 45 on both axes is still collected, while the pill
                // placed 50 to the right below is not.
                PickUp(new SilverItem(player.pos_x + 45, player.pos_y - 45, game));
                Assert.Equal((1, 1), (SaveGame.g.brown_material, SaveGame.g.silver_material));

                Item far = new PillItem(player.pos_x + 50, player.pos_y, game);
                game.items.Add(far);
                far.Update();
                Assert.Contains(far, game.items);
            });
        }

        /// <summary>
        /// Draws the HUD alone into a target of the window's size, as ShootGame draws it.
        /// </summary>
        static Color[] DrawHud()
        {
            return On(() =>
            {
                Rectangle window = game.Window.ClientBounds;
                // The HUD is drawn into its own target so the pixels hold the HUD alone. The
                // target is disposed only after its pixels are copied out.
                using (var target = new RenderTarget2D(game.GraphicsDevice, window.Width, window.Height))
                {
                    game.GraphicsDevice.SetRenderTarget(target);
                    game.GraphicsDevice.Clear(Color.Transparent);
                    game.spriteBatch.Begin();
                    Field<HUD>(game, "hud").Draw();
                    game.spriteBatch.End();
                    game.GraphicsDevice.SetRenderTarget(null);
                    var pixels = new Color[window.Width * window.Height];
                    target.GetData(pixels);
                    return pixels;
                }
            });
        }

        /// <summary>
        /// Counts the pixels in a box of the scene, placed as ShootGame places the scene.
        /// </summary>
        static int Count(Color[] pixels, Rectangle box, System.Func<Color, bool> wanted)
        {
            (float scale, Vector2 offset, int width) = On(() => (game.screen_scale, game.screenOffset, game.Window.ClientBounds.Width));
            int count = 0;
            // Scene coordinates become window pixels as coordinate × scale + offset. With scale
            // 0.5 and offset (0, 60), a box at left 80 and top 44 starts at x 40, y 82. Pixels are
            // read row by row at index y × width + x.
            for (int x = (int)(box.Left * scale + offset.X); x < box.Right * scale + offset.X; x++)
                for (int y = (int)(box.Top * scale + offset.Y); y < box.Bottom * scale + offset.Y; y++)
                    if (wanted(pixels[y * width + x]))
                        count++;
            return count;
        }

        [Fact]
        public void HudDrawsScoreHealthAndActivePowerUps()
        {
            Reset();
            StartPausedGame();
            On(() => game.paused = false);
            System.Func<Color, bool> green = c => c.G > c.R + 50;
            System.Func<Color, bool> bright = c => c.R > 150;
            var bar = new Rectangle(80, 44, 400, 2);
            var score = new Rectangle(1000, 0, 920, 80);
            var icons = new[] { new Rectangle(55, 95, 10, 10), new Rectangle(105, 95, 10, 10), new Rectangle(155, 95, 10, 10) };

            On(() => { game.player.hp = Player.max_hp; game.waves.score = 1; });
            Color[] full = DrawHud();
            On(() => { game.player.hp = Player.max_hp / 2; game.player.shield_item_active = true; game.waves.score = 11111; });
            Color[] half = DrawHud();
            On(() => game.paused = true);

            // Half health must light about half of the bar's green pixels, between 0.45 and 0.55
            // of the full bar's count.
            Assert.InRange(Count(half, bar, green) / (float)Count(full, bar, green), 0.45f, 0.55f);
            // A score of 11111 must draw more than twice the bright pixels of a score of 1.
            Assert.True(Count(half, score, bright) > 2 * Count(full, score, bright));
            Assert.All(icons, icon => Assert.Equal(0, Count(full, icon, bright)));
            // At full health no icon box has bright pixels. With the shield on, only the third box
            // does.
            Assert.Equal(new[] { false, false, true }, icons.Select(icon => Count(half, icon, bright) > 0));
        }
    }
}
