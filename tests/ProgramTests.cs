using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace PelveVio.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Starts the game as its own process, with a save folder of its own, and waits.
        /// </summary>
        [Fact]
        public void SavesEveryMinuteAndExitGameEndsTheProcess()
        {
            string config = Directory.CreateTempSubdirectory("pelvevio").FullName;
            string save = Path.Combine(config, "ZalneVex", "ThoseSpacecrafts", "saves.xml");
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "PelveVio.dll")) { RedirectStandardOutput = true };
            start.Environment["XDG_CONFIG_HOME"] = config;
            using (Process game = Process.Start(start))
            using (Process search = Process.Start(new ProcessStartInfo("xdotool", "search --sync --pid " + game.Id) { RedirectStandardOutput = true }))
            {
                string window = search.StandardOutput.ReadLine();
                Thread.Sleep(55000);
                Assert.False(File.Exists(save));
                Thread.Sleep(8000);
                Assert.True(File.Exists(save));

                // Exit Game, placed in the 1280x720 window at two thirds of the scene's scale.
                Host.Xdotool($"mousemove --window {window} 640 626");
                Thread.Sleep(300);
                Host.Xdotool("mousedown 1");
                Thread.Sleep(200);
                Host.Xdotool("mouseup 1");
                bool ended = game.WaitForExit(10000);
                if (!ended)
                    game.Kill();
                Assert.True(ended, "the game did not end");
            }
        }
    }
}
