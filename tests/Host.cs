using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PelveVio.Classes;
using PelveVio.Classes.Menu;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelveVio.Tests
{
    /// <summary>
    /// Runs one ShootGame for all tests on a thread of its own, started as Program.Main starts it,
    /// with the save folder in a temporary folder. Tests run code on the game thread between ticks,
    /// and click and press keys in its window with xdotool.
    /// </summary>
    static class Host
    {
        public static ShootGame game;
        public static readonly string config = Directory.CreateTempSubdirectory("pelvevio").FullName;
        /// <summary>
        /// The save file that the game wrote under the temporary config folder, or null before it
        /// wrote one.
        /// </summary>
        public static string SavePath => Directory.GetFiles(config, "saves.xml", SearchOption.AllDirectories).FirstOrDefault();
        /// <summary>
        /// The menu that the game shows once it has started.
        /// </summary>
        public static List<MenuElement> first_menu;
        static readonly ConcurrentQueue<Action> actions = new ConcurrentQueue<Action>();
        static readonly object start_lock = new object();
        static Thread thread;
        static int ticks;

        /// <summary>
        /// Starts the game on its first call. No static constructor does it, because the game
        /// thread reads these fields while the first call waits for it.
        /// </summary>
        static void Start()
        {
            lock (start_lock)
            {
                if (thread != null)
                    return;
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
                thread = new Thread(() =>
                {
                    SaveGame.LoadSaveGame();
                    game = new ShootGame();
                    game.Components.Add(new Hook(game));
                    game.Run();
                }) { IsBackground = true };
                thread.Start();
                while (Volatile.Read(ref ticks) == 0)
                {
                    Assert.True(thread.IsAlive, "the game did not start");
                    Thread.Sleep(10);
                }
            }
        }

        class Hook : GameComponent
        {
            public Hook(Game game) : base(game) { }

            /// <summary>
            /// Called by ShootGame.Update's base.Update, before the game's own update of the tick.
            /// </summary>
            public override void Update(GameTime gameTime)
            {
                if (first_menu == null)
                    first_menu = Field<PelveVio.Classes.Menu.Menu>(game, "menu").menu_elements.ToList();
                while (actions.TryDequeue(out Action action))
                    action();
                Interlocked.Increment(ref ticks);
            }
        }

        public static T On<T>(Func<T> f)
        {
            T result = default;
            ExceptionDispatchInfo error = null;
            var done = new ManualResetEventSlim();
            Start();
            actions.Enqueue(() =>
            {
                try { result = f(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                done.Set();
            });
            Assert.True(done.Wait(TimeSpan.FromSeconds(60)), "the game loop stopped");
            error?.Throw();
            return result;
        }

        public static void On(Action action) => On(() => { action(); return 0; });

        public static void Ticks(int n)
        {
            Start();
            int until = Volatile.Read(ref ticks) + n;
            var watch = Stopwatch.StartNew();
            while (Volatile.Read(ref ticks) < until)
            {
                Assert.True(watch.Elapsed.TotalSeconds < 60 + n / 10, "the game loop stopped");
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// A fresh save and the main menu, with no button held.
        /// </summary>
        public static void Reset()
        {
            Xdotool("mouseup 1");
            On(() =>
            {
                SaveGame.g = new SaveGame();
                game.ChangeDifficulty(SaveGame.g.difficulty);
                game.OpenMainMenu();
            });
            Ticks(2);
        }

        /// <summary>
        /// A run with the game paused, so that only the test's own calls move it.
        /// </summary>
        public static void StartPausedGame()
        {
            On(() => { game.StartNewGame(); game.paused = true; });
        }

        /// <summary>
        /// Updates the waves until the next wave comes, with the field cleared first.
        /// </summary>
        public static List<Foe> NextWave()
        {
            game.foes.Clear();
            int waited = 0;
            while (game.foes.Count == 0)
            {
                game.waves.Update();
                waited++;
            }
            Assert.Equal(120, waited);
            return game.foes.ToList();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
        }

        public static List<MenuElement> Elements()
        {
            return On(() => Field<PelveVio.Classes.Menu.Menu>(game, "menu").menu_elements.ToList());
        }

        public static Button FindButton(string text)
        {
            return Elements().OfType<Button>().Single(b => Field<string>(b, "text") == text);
        }

        /// <summary>
        /// Moves the pointer onto a point of the 1920x1080 scene, as ShootGame places it in the
        /// window.
        /// </summary>
        public static void MoveTo(float x, float y)
        {
            Vector2 p = On(() => new Vector2(x, y) * game.screen_scale + game.screenOffset);
            Xdotool($"mousemove --window {window.Value} {(int)p.X} {(int)p.Y}");
            Ticks(2);
        }

        public static void Click(float x, float y)
        {
            MoveTo(x, y);
            Xdotool("mousedown 1");
            Ticks(3);
            Xdotool("mouseup 1");
            Ticks(3);
        }

        /// <summary>
        /// Puts the pointer on a point of the scene and presses in the same tick, as a quick hand
        /// does.
        /// </summary>
        public static void QuickClick(float x, float y)
        {
            On(() =>
            {
                Vector2 p = new Vector2(x, y) * game.screen_scale + game.screenOffset;
                Mouse.SetPosition((int)p.X, (int)p.Y);
                Xdotool("mousedown 1");
            });
            Ticks(3);
            Xdotool("mouseup 1");
            Ticks(3);
        }

        public static void Click(Button button)
        {
            Click(Field<int>(button, "pos_x") + Field<int>(button, "size") / 2, Field<int>(button, "pos_y") + 39);
        }

        public static void Click(string button)
        {
            Click(FindButton(button));
        }

        public static void Press(string key, int held_ticks)
        {
            Xdotool("keydown " + key);
            Ticks(held_ticks);
            Xdotool("keyup " + key);
            Ticks(2);
        }

        public static string Xdotool(string args, string display = null)
        {
            var start = new ProcessStartInfo("xdotool", args) { RedirectStandardOutput = true };
            if (display != null)
                start.Environment["DISPLAY"] = display;
            using (Process p = Process.Start(start))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output.Trim();
            }
        }

        static readonly Lazy<string> window = new Lazy<string>(() => Xdotool($"search --sync --pid {Environment.ProcessId}").Split('\n')[0]);

        /// <summary>
        /// SaveTheGame writes on a thread of its own: waits until the save file holds the text.
        /// </summary>
        public static void AssertSaved(string text)
        {
            var watch = Stopwatch.StartNew();
            while (!(File.Exists(SavePath) && ReadSave().Contains(text)))
            {
                Assert.True(watch.Elapsed.TotalSeconds < 5, "the save file does not hold " + text);
                Thread.Sleep(20);
            }
        }

        static string ReadSave()
        {
            try { return File.ReadAllText(SavePath); }
            catch (IOException) { return ""; }
        }
    }
}
