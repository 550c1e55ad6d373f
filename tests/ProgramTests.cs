using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PelveVio.Classes;
using Xunit;

namespace PelveVio.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Starts the game as its own process, on a screen and with a save file of its own, and
        /// waits.
        /// </summary>
        [Fact]
        public void SavesEveryMinuteAndExitGameEndsTheProcess()
        {
            string config = Directory.CreateTempSubdirectory("pelvevio").FullName;
            // The save's place under the config folder, from a save that the game itself wrote.
            Host.On(SaveGame.SaveTheGame);
            Host.AssertSaved("</SaveGame>");
            string save = Path.Combine(config, Path.GetRelativePath(Host.config, Host.SavePath));
            Directory.CreateDirectory(Path.GetDirectoryName(save));
            File.WriteAllText(save, "<SaveGame><highscore_one>77</highscore_one></SaveGame>");
            DateTime written = DateTime.Now.AddHours(-1);
            File.SetLastWriteTime(save, written);
            using (Process screen = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -screen 0 1920x1080x24") { RedirectStandardOutput = true }))
            {
                string display = ":" + screen.StandardOutput.ReadLine();
                var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "PelveVio.dll")) { RedirectStandardOutput = true };
                start.Environment["XDG_CONFIG_HOME"] = config;
                start.Environment["DISPLAY"] = display;
                using (Process game = Process.Start(start))
                {
                    string window = Host.Xdotool("search --sync --pid " + game.Id, display).Split('\n')[0];
                    Thread.Sleep(55000);
                    Assert.Equal(written, File.GetLastWriteTime(save));
                    Thread.Sleep(8000);
                    Assert.NotEqual(written, File.GetLastWriteTime(save));
                    // Loaded at start, so the save written a minute later still holds it.
                    Assert.Contains("<highscore_one>77</highscore_one>", File.ReadAllText(save));

                    // Exit Game, placed in the 1280x720 window at two thirds of the scene's scale.
                    Host.Xdotool($"mousemove --window {window} 640 626", display);
                    Thread.Sleep(300);
                    Host.Xdotool("mousedown 1", display);
                    Thread.Sleep(200);
                    Host.Xdotool("mouseup 1", display);
                    bool ended = game.WaitForExit(10000);
                    if (!ended)
                        game.Kill();
                    screen.Kill();
                    Assert.True(ended, "the game did not end");
                }
            }
        }
    }
}
