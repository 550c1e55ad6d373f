using System;
using System.Xml.Serialization;

using System.Threading;

namespace PelveVio
{
	public static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Thread autosave = new Thread(() =>
			{
				while (true)
				{
					Thread.Sleep(60000); // save game every minute
					Classes.SaveGame.SaveTheGame();
				}
			});
			// A background thread, so it does not keep the process alive once the window closes.
			autosave.IsBackground = true;
			autosave.Start();
			// LOAD SAVED GAME
			Classes.SaveGame.LoadSaveGame();

			// Saved data is loaded before the game is constructed, because Initialize reads
			// SaveGame.g for difficulty and window mode.
			using (var game = new ShootGame())
				game.Run();
		}
	}
}
