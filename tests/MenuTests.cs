/*
 * Drives the menus with simulated clicks and pointer moves, then checks the shared SaveGame.g
 * state, the visible elements and the written save. Each test begins with Reset. The tests cover
 * the ship builder's preview, placement and crafting, the options screen, and the confirmation
 * asked before a data reset.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using PelveVio.Classes;
using PelveVio.Classes.Menu;
using Xunit;
using static PelveVio.Tests.Host;

namespace PelveVio.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// True only for a visible TextElement with exactly this text, so hidden elements still in
        /// the list do not count.
        /// </summary>
        static bool Shows(string text)
        {
            return Elements().OfType<TextElement>().Any(t => t.text == text && t.visible);
        }

        [Fact]
        public void BuilderPreviewsEquipsPlacesAndSavesTheShip()
        {
            Reset();
            Click("Edit");
            Click("Green");
            Assert.Equal(ColorEnum.GREEN, SaveGame.g.player_color);
            PlayerElement preview = Elements().OfType<PlayerElement>().Single();
            MoveTo(400, 600);
            // Hovering without a click changes only the preview: one point shows wing 5 and the
            // next shows wing 0.
            Assert.Equal(TexNum.GREEN_WING5, On(() => Field<TexNum>(preview, "wings")));
            MoveTo(700, 1060);
            Assert.Equal(TexNum.GREEN_WING0, On(() => Field<TexNum>(preview, "wings")));

            // A click in the placement area stores a wing offset of about 60 by 30, within the
            // asserted ranges.
            Click(900, 470);
            Assert.InRange(SaveGame.g.player_wing_x, 58, 62);
            Assert.InRange(SaveGame.g.player_wing_y, 28, 32);
            Click(250, 300);
            Assert.InRange(SaveGame.g.player_wing_rotation, 3.0f, 3.3f);
            // The attack line shows two filled and two empty marks for this setup.
            Assert.Equal("Atk: ||..", Elements().OfType<TextElement>().Single(t => t.text.StartsWith("Atk")).text);
            Click("Back to Main Menu");
            AssertSaved("<player_color>GREEN</player_color>");
        }

        [Fact]
        public void LockedPartIsEquippedAndCraftedWithEnoughMaterials()
        {
            Reset();
            SaveGame.g.brown_material = 20;
            SaveGame.g.silver_material = 20;
            Click("Edit");
            Button craft_wings = Elements().OfType<Button>().First(b => Field<string>(b, "text") == "Craft");
            Assert.False(craft_wings.visible);

            // Selecting a locked wing shows the craft button and a notice, but player_wings stays
            // 0, so a locked part is not equipped until crafted.
            Click(250, 450);
            Assert.True(craft_wings.visible);
            Assert.True(Shows("Not every Part is unlocked!"));
            Assert.Equal(0, SaveGame.g.player_wings);
            Click(craft_wings);
            Assert.True(SaveGame.g.unlocked_wings[1]);
            // Crafting unlocks wing 1, equips it and spends 12 brown and 5 silver: 20 − 12 = 8 and
            // 20 − 5 = 15.
            Assert.Equal((8, 15, 1), (SaveGame.g.brown_material, SaveGame.g.silver_material, SaveGame.g.player_wings));
            Assert.False(craft_wings.visible);
            Assert.True(Shows("   : 8"));
            AssertSaved("<brown_material>8</brown_material>");

            // With only 8 brown left, the next locked wing can be selected, but crafting it
            // unlocks nothing and changes neither the materials nor the equipped wing.
            QuickClick(400, 450);
            Assert.True(craft_wings.visible);
            Click(craft_wings);
            Assert.False(SaveGame.g.unlocked_wings[2]);
            Assert.Equal((8, 15, 1), (SaveGame.g.brown_material, SaveGame.g.silver_material, SaveGame.g.player_wings));
        }

        [Fact]
        public void OptionsSetVolumesLiveWindowModeAndShowCredits()
        {
            Reset();
            Click("Options");
            // Clicks near the two ends of the track give about 0.25 and 0.75, and the music volume
            // reaches the playing menu music at once.
            Click(252, 210);
            Assert.InRange(SaveGame.g.music_volume, 0.23f, 0.27f);
            Assert.Equal(SaveGame.g.music_volume, On(() => game.menu_music.Volume));
            Click(1669, 210);
            Assert.InRange(SaveGame.g.sound_volume, 0.73f, 0.77f);

            Click("Fullscreen");
            Assert.True(On(() => game.graphics.IsFullScreen));
            AssertSaved("<window_mode>FULLSCREEN</window_mode>");
            Ticks(70);
            Click("Windowed");
            Assert.False(On(() => game.graphics.IsFullScreen));
            AssertSaved("<window_mode>WINDOWED</window_mode>");

            Click("Credits");
            Assert.True(Shows("Programming by"));
            Click("Back");
            Assert.True(Shows("Options"));
        }

        [Fact]
        public void ResetDataAsksFirstAndKeepsOnlyTheWindowMode()
        {
            Reset();
            SaveGame.g.highscore_one = 99;
            SaveGame.g.window_mode = WindowModeEnum.BORDERLESS_FULLSCREEN;
            Click("Options");
            Click("Reset all Data");
            Click("No, Please Cancel");
            Assert.True(Shows("Options"));
            Assert.Equal(99, SaveGame.g.highscore_one);

            Click("Reset all Data");
            // Confirming wipes the data but keeps the window mode, and the main menu then shows a
            // high score of 0.
            Click("Yes, Reset Data");
            Assert.Equal(0, SaveGame.g.highscore_one);
            Assert.Equal(WindowModeEnum.BORDERLESS_FULLSCREEN, SaveGame.g.window_mode);
            Assert.True(Shows("#1: 0"));
            AssertSaved("<highscore_one>0</highscore_one>");
        }
    }
}
