/*
 * Drives the running game end to end through Host. Each test but the first resets to a fresh save
 * and the main menu, then acts through real pointer and key input. Tests read game state on the
 * game thread with On, and read private fields with Field. Together they follow a run from the
 * start screen through difficulty, movement, shooting, pause, saving and game over.
 */
using System.Linq;
using Microsoft.Xna.Framework.Audio;
using PelveVio.Classes;
using PelveVio.Classes.Menu;
using Xunit;
using static PelveVio.Tests.Host;

namespace PelveVio.Tests
{
    public class GameTests
    {
        [Fact]
        public void StartShowsTheMainMenu()
        {
            // first_menu is caught on the game's first tick, so these checks see the start screen
            // from the empty temporary save even if other tests ran before.
            Ticks(2);
            Assert.Contains("Highscore", first_menu.OfType<TextElement>().Select(t => t.text));
            Assert.Contains("#1: 0", first_menu.OfType<TextElement>().Select(t => t.text));
            Assert.Equal(new[] { "Start Game", "Edit", "Normal", "Easy", "Hard", "Options", "Exit Game" },
                first_menu.OfType<Button>().Select(b => Field<string>(b, "text")));
            Assert.Single(first_menu.OfType<PlayerElement>());
        }

        [Fact]
        public void StartGameMovesTheShipFiresAndSendsFoes()
        {
            Reset();
            Click("Start Game");
            Assert.False(On(() => Field<bool>(game, "in_menu")));
            Assert.Equal(SoundState.Playing, On(() => game.music.State));
            int start_x = On(() => game.player.pos_x);
            Press("d", 10);
            // Ten held ticks plus two after release must carry the ship at least 50 px.
            Assert.True(On(() => game.player.pos_x) >= start_x + 50);

            MoveTo(960, 100);
            Xdotool("mousedown 1");
            Ticks(5);
            Xdotool("mouseup 1");
            Assert.NotEmpty(On(() => game.projectiles.ToList()));

            // Waves holds the first wave back for 120 foe-free ticks.
            Ticks(120);
            Assert.NotEmpty(On(() => game.foes.ToList()));
            On(() => game.paused = true);
        }

        [Fact]
        public void DifficultyButtonsSetHealthAndBackground()
        {
            Reset();
            Click("Hard");
            Assert.Equal(DifficultyEnum.HARD, SaveGame.g.difficulty);
            Assert.Equal(TexNum.DARKPURPLE_BACKGROUND, On(() => Field<TexNum>(game, "background_tex")));
            // Player.max_hp is checked after a run starts: Hard gives 100 and Easy 120.
            StartPausedGame();
            Assert.Equal(100, Player.max_hp);

            Reset();
            Click("Easy");
            Assert.Equal(DifficultyEnum.EASY, SaveGame.g.difficulty);
            Assert.Equal(TexNum.PURPLE_BACKGROUND, On(() => Field<TexNum>(game, "background_tex")));
            StartPausedGame();
            Assert.Equal(120, Player.max_hp);
        }

        [Fact]
        public void EscapePausesAndSavesThenResumes()
        {
            Reset();
            SaveGame.g.brown_material = 7;
            Click("Start Game");
            Press("Escape", 3);
            Assert.True(On(() => game.paused));
            // The value set before starting must reach the save written on pause.
            AssertSaved("<brown_material>7</brown_material>");
            // A shot built on the game thread must keep pos_y 500 while paused and move once play
            // resumes.
            Projectile shot = On(() => { var p = new Projectile(100, 500, 1, 10, 0, ShooterEnum.PLAYER1, game, ColorEnum.RED); game.projectiles.Add(p); return p; });
            Ticks(5);
            Assert.Equal(500, On(() => Field<int>(shot, "pos_y")));

            Press("Escape", 3);
            Assert.False(On(() => game.paused));
            Assert.NotEqual(500, On(() => Field<int>(shot, "pos_y")));
        }

        [Fact]
        public void HudButtonLeadsFromPauseToTheMainMenu()
        {
            Reset();
            Click("Start Game");
            Press("Escape", 3);
            // The HUD button takes clicks only while the game is paused or after game over, so the
            // pause must come first.
            Click(On(() => Field<Button>(Field<HUD>(game, "hud"), "menu_button")));
            Assert.True(On(() => Field<bool>(game, "in_menu")));
            Assert.Equal(SoundState.Stopped, On(() => game.music.State));
            Assert.Contains(Elements().OfType<Button>(), b => Field<string>(b, "text") == "Start Game");
        }

        [Fact]
        public void GameOverSavesTheHighScoreAndLeadsToTheMainMenu()
        {
            Reset();
            SaveGame.g.highscore_one = 50;
            Click("Start Game");
            // The score and the destruction happen in one game-thread step, so game over sees the
            // score 120.
            On(() => { game.waves.score = 120; game.player.Destroy(); });
            Ticks(2);
            // 120 beats 50, which drops to second place, and third stays 0.
            Assert.Equal(new[] { 120, 50, 0 }, new[] { SaveGame.g.highscore_one, SaveGame.g.highscore_two, SaveGame.g.highscore_three });
            AssertSaved("<highscore_one>120</highscore_one>");

            Click(On(() => Field<Button>(Field<HUD>(game, "hud"), "menu_button")));
            Assert.Contains("#1: 120", Elements().OfType<TextElement>().Select(t => t.text));
            Assert.Contains("#2: 50", Elements().OfType<TextElement>().Select(t => t.text));
        }
    }
}
