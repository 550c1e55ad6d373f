/*
 * Checks waves, meteors and foe patterns in a game started paused, calling game.waves.Update and
 * Foe.Update directly inside On. NextWave returns the foes of the next wave, so the tests follow
 * five waves in order. They then check spawn positions, score and damage against the shared game
 * lists. Outside marks any point beyond the 1920 × 1080 scene.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using PelveVio.Classes;
using PelveVio.Classes.Particles;
using Xunit;
using static PelveVio.Tests.Host;

namespace PelveVio.Tests
{
    public class WavesTests
    {
        /// <summary>
        /// Edges count as inside, so an x of exactly 1920 is not outside.
        /// </summary>
        static bool Outside(int x, int y)
        {
            return x < 0 || x > 1920 || y < 0 || y > 1080;
        }

        [Fact]
        public void WavesComeWhenClearedGrowAndBringEveryPatternAndABoss()
        {
            Reset();
            StartPausedGame();
            On(() =>
            {
                var patterns = new HashSet<AIEnum>();
                for (int wave = 1; wave <= 5; wave++)
                {
                    List<Foe> foes = NextWave();
                    // Wave n brings n + 1 foes, and wave 5 brings one more for the boss: 2, 3, 4,
                    // 5, then 7.
                    Assert.Equal(wave + 1 + (wave == 5 ? 1 : 0), foes.Count);
                    Assert.All(foes, foe => Assert.True(Outside(foe.pos_x, foe.pos_y)));
                    patterns.UnionWith(foes.Select(foe => Field<AIEnum>(foe, "ai")));
                    // Three hundred updates with live foes must add no new foes, so the next wave
                    // waits until these are cleared.
                    for (int i = 0; i < 300; i++)
                        game.waves.Update();
                    Assert.Equal(foes.Count, game.foes.Count);
                }
                // Six patterns appear over the five waves, and the boss appears once.
                Assert.Equal(6, patterns.Count);
                Assert.Single(game.foes, foe => Field<AIEnum>(foe, "ai") == AIEnum.BOSS);
            });
        }

        [Fact]
        public void MeteorsDriftInFromOutsideAndSplitWhenShot()
        {
            Reset();
            StartPausedGame();
            On(() =>
            {
                for (int i = 0; i < 4000; i++)
                    game.waves.Update();
                // After 4000 updates there must be more than three meteors. Each one is still
                // outside and moving toward the middle, which means the offset to (960, 540) and
                // the speed have a positive dot product.
                Assert.True(game.meteors.Count > 3);
                Assert.All(game.meteors, meteor =>
                {
                    Assert.True(Outside(meteor.pos_x, meteor.pos_y));
                    Vector2 to_middle = new Vector2(960 - meteor.pos_x, 540 - meteor.pos_y);
                    Assert.True(Vector2.Dot(to_middle, new Vector2(meteor.speed_x, meteor.speed_y)) > 0);
                });

                Meteor big = new Meteor(960, 540, 0, 0, MeteorEnum.BIG, game);
                game.meteors.Clear();
                game.meteors.Add(big);
                game.projectiles.Add(new Projectile(960, 540, 6, 1, 0, ShooterEnum.PLAYER1, game, ColorEnum.RED));
                game.projectiles.Last().Update();
                // The shot splits the big meteor into sizes 35 and 25 and adds 5 to the score.
                Assert.Equal(new[] { 35, 25 }, game.meteors.Select(meteor => meteor.size));
                Assert.Equal(5, game.waves.score);
            });
        }

        [Fact]
        public void EveryPatternComesInMovesAndShootsOrDashes()
        {
            Reset();
            StartPausedGame();
            On(() =>
            {
                var foes = new List<Foe>();
                for (int wave = 1; wave <= 5; wave++)
                    foes.AddRange(NextWave());
                // The shield stops foe shots from hurting the player while each foe runs alone for
                // 600 updates.
                game.player.shield_item_active = true;
                foreach (Foe foe in foes)
                {
                    game.foes.Clear();
                    game.foes.Add(foe);
                    int shots = 0, trails = 0;
                    bool came_in = false;
                    for (int i = 0; i < 600; i++)
                    {
                        int projectiles = game.projectiles.Count;
                        int particles = game.particles.Count;
                        foe.Update();
                        shots += game.projectiles.Count - projectiles;
                        // Skipping the earlier count means only particles appended during this
                        // update are counted.
                        trails += game.particles.Skip(particles).OfType<FastFoeParticle>().Count();
                        came_in |= !Outside(foe.pos_x, foe.pos_y);
                    }
                    AIEnum ai = Field<AIEnum>(foe, "ai");
                    Assert.True(came_in, ai + " stays outside");
                    // A charging foe proves itself by leaving trails, and every other pattern must
                    // fire at least once.
                    Assert.True(ai == AIEnum.CHARGING ? trails > 0 : shots > 0, ai + " neither shoots nor dashes");
                }
            });
        }

        [Fact]
        public void KilledFoeAddsItsScoreShiftedByDifficulty()
        {
            // Each difficulty shifts a kill's score by its value, so EASY gives the base score −
            // 5. Each case starts from a fresh Reset.
            var shift = new Dictionary<DifficultyEnum, int> { { DifficultyEnum.EASY, -5 }, { DifficultyEnum.NORMAL, 0 }, { DifficultyEnum.HARD, 5 } };
            foreach (var difficulty in shift)
            {
                Reset();
                On(() => game.ChangeDifficulty(difficulty.Key));
                StartPausedGame();
                On(() =>
                {
                    Foe foe = NextWave()[0];
                    // Damage equal to the remaining hp kills the foe and removes it from
                    // game.foes.
                    foe.Damage(foe.hp);
                    Assert.Equal(FoeBaseStats.GetStats(Field<AIEnum>(foe, "ai")).score + difficulty.Value, game.waves.score);
                    Assert.DoesNotContain(foe, game.foes);
                });
            }
        }

        [Fact]
        public void FoeShotHurtsThePlayerAndPlayerShotHurtsFoes()
        {
            Reset();
            StartPausedGame();
            On(() =>
            {
                Player player = game.player;
                game.projectiles.Add(new Projectile(player.pos_x, player.pos_y, 10, 1, 0, ShooterEnum.FOE, game, ColorEnum.VIOLET));
                game.projectiles[0].Update();
                // A foe shot built with 10 as its third argument costs the player 13 hp, checked
                // to three decimals, and the shot leaves the list.
                Assert.Equal(Player.max_hp - 13, player.hp, 3);
                Assert.Empty(game.projectiles);

                Foe foe = NextWave()[0];
                float hp = foe.hp;
                game.projectiles.Add(new Projectile(foe.pos_x, foe.pos_y, 1, 1, 0, ShooterEnum.PLAYER1, game, ColorEnum.RED));
                game.projectiles[0].Update();
                // A player shot built with 1 takes exactly 1 hp.
                Assert.Equal(hp - 1, foe.hp);
            });
        }
    }
}
