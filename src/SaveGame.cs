/*
 * Single static save state, g, that the game reads and writes directly, plus helpers that load it
 * from and save it to an XML file in a folder under the user's application data. XmlSerializer
 * writes the public fields and needs the public parameterless constructor. Loading replaces g
 * wholesale; a failure is logged to the console and leaves the current state. Each save runs on a
 * new thread and writes whatever g holds at that moment. SaveScore keeps the three highscore
 * fields in descending order.
 */
using PelveVio.Classes.Menu;
using Microsoft.Xna.Framework;
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace PelveVio.Classes
{
    public class SaveGame
    {
        //Upgrades
        public bool[] unlocked_cockpits = new bool[] { true, false, false, false, false, false, false, false };
        public bool[] unlocked_wings = new bool[] { true, false, false, false, false, false, false, false };

        public int player_wing_x = 26;
        public int player_wing_y = 1;
        public float player_wing_rotation = 0.415f;

        public int player_cockpit = 0;
        public int player_wings = 0;
        public ColorEnum player_color = 0;

        //Ressources
        public int brown_material = 0;
        public int silver_material = 0;

        //Settings
        public DifficultyEnum difficulty = 0;
        public WindowModeEnum window_mode = 0;
        public float music_volume = 0.5f;
        public float sound_volume = 0.5f;
        public int res_x = 1280;
        public int res_y = 720;

        //Highscore
        public int highscore_one = 0;
        public int highscore_two = 0;
        public int highscore_three = 0;

        /// <summary>
        /// The shared instance every static method works on. LoadSaveGame can replace it, so a
        /// reference taken before loading keeps pointing at the old object.
        /// </summary>
        public static SaveGame g = new SaveGame();

        public SaveGame()
        {
        }

        public static void SaveScore(int score)
        {
            // A score equal to any entry already in the table is ignored, so the table never holds
            // the same value twice. For example, with 500, 300 and 100, a score of 400 moves 300
            // to third and gives 500, 400 and 300.
            if(score != g.highscore_one && score != g.highscore_two && score != g.highscore_three)
            {
                if (score > g.highscore_one)
                {
                    g.highscore_three = g.highscore_two;
                    g.highscore_two = g.highscore_one;
                    g.highscore_one = score;
                }
                else if (score > g.highscore_two)
                {
                    g.highscore_three = g.highscore_two;
                    g.highscore_two = score;
                }
                else if(score > g.highscore_three)
                {
                    g.highscore_three = score;
                }
            }
        }

        public static void LoadSaveGame()
        {
            XmlSerializer reader = new XmlSerializer(typeof(SaveGame));
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZalneVex", "ThoseSpacecrafts", "saves.xml");
            // With no file, g keeps its defaults.
            if (File.Exists(path))
            {
                try
                {
                    // A file that cannot be parsed throws here and is caught below, leaving g as
                    // it was.
                    using (StreamReader file = new StreamReader(path))
                        g = (SaveGame)reader.Deserialize(file);
                }
                catch(Exception ex)
                {
                    Console.WriteLine("Couldn't load the save game: " + ex.Message);
                }
            }
        }

        static readonly object save_lock = new object();

        public static void SaveTheGame()
        {
            // Each call starts its own thread and returns at once; failures only reach the
            // console.
            new Thread(delegate ()
            {
                try
                {
                    XmlSerializer writer = new XmlSerializer(typeof(SaveGame));
                    string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZalneVex", "ThoseSpacecrafts");
                    // Creates the whole folder chain if it is missing and does nothing if it
                    // already exists.
                    Directory.CreateDirectory(path);
                    path = Path.Combine(path, "saves.xml");
                    // One save thread at a time writes the file, so two saves never mix in it.
                    lock (save_lock)
                    {
                        // File.Create makes or empties the file, and its handle is closed at once
                        // so the StreamWriter can open the same path.
                        File.Create(path).Close();
                        using (StreamWriter file = new StreamWriter(path))
                            writer.Serialize(file, g);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Couldn't save the game: " + ex.Message);
                }
            }).Start();
        }
    }
}
