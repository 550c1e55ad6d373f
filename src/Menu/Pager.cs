/*
 * Builds the elements of each menu screen. ApplyPage picks a builder by page value, and that
 * builder appends text, buttons, sliders and custom draw or update elements to the list it is
 * given. The class holds only the game and menu references. Per-page state lives in locals that
 * the element callbacks capture, so it lasts exactly as long as those elements do. Settings are
 * read from and written to the shared SaveGame.g object, and buttons move between pages through
 * menu.LoadPage. The builder page keeps a previewed part and an equipped part apart, and one
 * ApplyParts routine refreshes the preview, the stat bars and the save in one pass.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;

namespace PelveVio.Classes.Menu
{
    /// <summary>
    /// Fills a caller-supplied list with the elements of one menu page. It does not clear or
    /// replace the list, so the caller must pass an empty list if the page should show only its own
    /// elements.
    /// </summary>
    class Pager
    {
        /// <summary>
        /// Used for drawing, text measuring, difficulty, window and screen-scale data, and starting
        /// or exiting the game.
        /// </summary>
        ShootGame game;
        /// <summary>
        /// Owner of the page lists; every navigation button calls its LoadPage, which in turn is
        /// expected to call back into ApplyPage.
        /// </summary>
        Menu menu;
        public Pager(ShootGame game, Menu menu) { this.game = game; this.menu = menu; }

        /// <summary>
        /// Dispatches to one builder per page; a page value with no case leaves the list untouched,
        /// so that page would show nothing.
        /// </summary>
        public void ApplyPage(PageEnum page, List<MenuElement> list)
        {
            switch (page)
            {
                case PageEnum.MAIN:
                    MainMenu(list);
                    break;
                case PageEnum.BUILDER:
                    BuilderMenu(list);
                    break;
                case PageEnum.OPTIONS:
                    OptionsMenu(list);
                    break;
                case PageEnum.RESET_DATA:
                    ResetDataMenu(list);
                    break;
                case PageEnum.CREDITS:
                    CreditsMenu(list);
                    break;
            }
        }

        /// <summary>
        /// Ship editor: the player picks a color, a wing rotation and placement, and one of eight
        /// wings and eight cockpits, and can craft locked parts with materials. The page starts
        /// with the saved values, and ApplyParts writes changes back to SaveGame.g as they happen.
        /// </summary>
        public void BuilderMenu(List<MenuElement> list)
        {
            //Player
            PlayerElement player_elem = new PlayerElement(960, 440, game);
            // Shown ids (cockpit_id, wings_id) may follow a part the player is only previewing,
            // while the real_ ids hold the part actually equipped; only the real ids are saved.
            ColorEnum color = SaveGame.g.player_color;
            int cockpit_id = SaveGame.g.player_cockpit;
            int real_cockpit_id = cockpit_id;
            int wings_id = SaveGame.g.player_wings;
            int real_wings_id = wings_id;
            int wing_x = SaveGame.g.player_wing_x;
            int wing_y = SaveGame.g.player_wing_y;
            float wing_rotation = SaveGame.g.player_wing_rotation;
            //Parts
            PartElement[] cockpit_elements = new PartElement[8];
            PartElement[] wing_elements = new PartElement[8];
            //Stats
            string stats_title = "Stats";
            list.Add(new TextElement(960, 630, Fonts.MeasureString(FontNum.BLOCKS, stats_title) / 2, 0.9f, stats_title, Color.White, FontNum.BLOCKS, game));
            //If not everything unlocked
            string locked_warning = "Not every Part is unlocked!";
            // Starts hidden; ApplyParts shows it whenever an equipped part is still locked.
            TextElement everything_unlocked_text = new TextElement(960, 920, Fonts.MeasureString(FontNum.BLOCKS, locked_warning) / 2, 0.7f, locked_warning, Color.Red, FontNum.BLOCKS, game);
            everything_unlocked_text.visible = false;
            list.Add(everything_unlocked_text);
            //Attack
            TextElement atk_text = new TextElement(1120, 730, Fonts.MeasureString(FontNum.BLOCKS, "Atk: ||..") / 2, 0.9f, "Atk: ||..", Color.White, FontNum.BLOCKS, game);
            list.Add(atk_text);
            //Defense
            TextElement def_text = new TextElement(800, 730, Fonts.MeasureString(FontNum.BLOCKS, "Def: ||..") / 2, 0.9f, "Def: ||..", Color.White, FontNum.BLOCKS, game);
            list.Add(def_text);
            //Shot Delay
            TextElement sht_text = new TextElement(1120, 790, Fonts.MeasureString(FontNum.BLOCKS, "Sht: ||..") / 2, 0.9f, "Sht: ||..", Color.White, FontNum.BLOCKS, game);
            list.Add(sht_text);
            //Speed
            TextElement spd_text = new TextElement(800, 790, Fonts.MeasureString(FontNum.BLOCKS, "Spd: ||..") / 2, 0.9f, "Spd: ||..", Color.White, FontNum.BLOCKS, game);
            list.Add(spd_text);
            //Acc
            TextElement acc_text = new TextElement(1120, 850, Fonts.MeasureString(FontNum.BLOCKS, "Acc: ||..") / 2, 0.9f, "Acc: ||..", Color.White, FontNum.BLOCKS, game);
            list.Add(acc_text);
            //Rot Speed
            TextElement rot_text = new TextElement(800, 850, Fonts.MeasureString(FontNum.BLOCKS, "Rot: ||..") / 2, 0.9f, "Rot: ||..", Color.White, FontNum.BLOCKS, game);
            list.Add(rot_text);
            //Build and update functions
            Action UpdateCraftElements = delegate ()
            {

            };
            // Central refresh, called after every change on this page. It rebuilds the preview
            // from the shown ids, recomputes the warning and the six stat bars, and then saves
            // only the parts that are unlocked.
            Action ApplyParts = delegate () {
                //Update player
                player_elem.WithParts(cockpit_id, wings_id, color);
                player_elem.wing_x = wing_x;
                player_elem.wing_y = wing_y;
                player_elem.wing_rotation = wing_rotation;
                //Not every part unlocked?
                everything_unlocked_text.visible = (!PartStats.IsCockpitUnlocked(real_cockpit_id) || !PartStats.IsWingUnlocked(real_wings_id));
                //Update stats info
                WingStats wings_stats = PartStats.GetWingStats(wings_id);
                // Each stat maps to four levels around a baseline. For defense, 1.05 gives "|||.",
                // exactly 1 gives "||..", 0.9 gives "|...", and anything above 1.1 gives the full
                // bar. Only a value exactly equal to the baseline falls through to two bars.
                if (wings_stats.defense > 1.1f) { def_text.text = "Def: ||||"; }
                else if (wings_stats.defense > 1f) { def_text.text = "Def: |||."; }
                else if (wings_stats.defense < 1f) { def_text.text = "Def: |..."; }
                else { def_text.text = "Def: ||.."; }
                // Speed uses 10 as the baseline: 12 gives three bars, 14 gives four, 8 gives one.
                if (wings_stats.speed > 13) { spd_text.text = "Spd: ||||"; }
                else if (wings_stats.speed > 10) { spd_text.text = "Spd: |||."; }
                else if (wings_stats.speed < 10) { spd_text.text = "Spd: |..."; }
                else { spd_text.text = "Spd: ||.."; }
                // Rotation speed uses a baseline of 0.15: 0.18 gives three bars and 0.25 gives
                // four.
                if (wings_stats.rotation_speed > 0.2f) { rot_text.text = "Rot: ||||"; }
                else if (wings_stats.rotation_speed > 0.15f) { rot_text.text = "Rot: |||."; }
                else if (wings_stats.rotation_speed < 0.15f) { rot_text.text = "Rot: |..."; }
                else { rot_text.text = "Rot: ||.."; }
                // The cockpit stats come from the shown cockpit, so the bars update while a part
                // is previewed.
                CockpitStats cockpit_stats = PartStats.GetCockpitStats(cockpit_id);
                // Damage uses a baseline of 1 with a top tier above 1.2: 1.1 gives three bars.
                if (cockpit_stats.damage > 1.2f) { atk_text.text = "Atk: ||||"; }
                else if (cockpit_stats.damage > 1f) { atk_text.text = "Atk: |||."; }
                else if (cockpit_stats.damage < 1f) { atk_text.text = "Atk: |..."; }
                else { atk_text.text = "Atk: ||.."; }
                // For shoot delay a lower value is better, so the comparisons are reversed. For
                // example, 7 gives four bars, 9 three, exactly 10 two and 11 one.
                if (cockpit_stats.shoot_delay < 8) { sht_text.text = "Sht: ||||"; }
                else if (cockpit_stats.shoot_delay < 10) { sht_text.text = "Sht: |||."; }
                else if (cockpit_stats.shoot_delay > 10) { sht_text.text = "Sht: |..."; }
                else { sht_text.text = "Sht: ||.."; }
                // Accuracy uses a baseline of 6 with a top tier above 8: 7 gives three bars.
                if (cockpit_stats.accuracy > 8f) { acc_text.text = "Acc: ||||"; }
                else if (cockpit_stats.accuracy > 6f) { acc_text.text = "Acc: |||."; }
                else if (cockpit_stats.accuracy < 6f) { acc_text.text = "Acc: |..."; }
                else { acc_text.text = "Acc: ||.."; }
                //Apply to save game
                if (PartStats.IsCockpitUnlocked(real_cockpit_id))
                {
                    // A locked cockpit can be equipped for viewing but is never written to the
                    // save, so the saved ship always keeps the last unlocked cockpit.
                    SaveGame.g.player_cockpit = real_cockpit_id;
                }
                if (PartStats.IsWingUnlocked(real_wings_id))
                {
                    // Wing placement and rotation are saved together with the wing, so they are
                    // dropped as well while the equipped wing is locked.
                    SaveGame.g.player_wings = real_wings_id;
                    SaveGame.g.player_wing_x = wing_x;
                    SaveGame.g.player_wing_y = wing_y;
                    SaveGame.g.player_wing_rotation = wing_rotation;
                }
                // Color has no unlock rule and is always saved.
                SaveGame.g.player_color = color;
            };
            // Dark translucent backdrop behind the ship preview, centered on the ship at 960,440
            // with a 480 by 300 size. Its half-extents of 240 and 150 match the clamp limits used
            // for wing placement below.
            list.Add(new CustomElement(delegate () { }, delegate () { game.DrawTexture(TexNum.PIXEL, new Vector2(960, 440), Color.Black * 0.6f, 0f, new Vector2(0.5f, 0.5f), new Vector2(480, 300)); }));
            list.Add(player_elem);
            // Runs once at build time so the preview and stat bars match the saved ship before the
            // first frame.
            ApplyParts();
            // Checked every update while the button is held, so dragging moves the wings
            // continuously.
            list.Add(new UpdateElement(delegate () {
                if (Microsoft.Xna.Framework.Input.Mouse.GetState().LeftButton == Microsoft.Xna.Framework.Input.ButtonState.Pressed) { 
                    int mouse_x = Microsoft.Xna.Framework.Input.Mouse.GetState().Position.X;
                    int mouse_y = Microsoft.Xna.Framework.Input.Mouse.GetState().Position.Y;
                    // Converts window pixels into the fixed layout coordinates used by the page.
                    // For example, with an offset of 0 and a scale of 0.5, a window x of 480 maps
                    // to a layout x of 960.
                    mouse_x = (int)((mouse_x - game.screenOffset.X)/game.screen_scale);
                    mouse_y = (int)((mouse_y - game.screenOffset.Y)/game.screen_scale);
                    // The x difference is negated, so clicking to the left of the ship gives a
                    // positive wing_x. For example, a click at x 900 with the ship at 960 gives
                    // 60.
                    int new_wing_x = -(mouse_x - player_elem.pos_x);
                    int new_wing_y = (mouse_y - player_elem.pos_y);
                    int clamped_x = Math.Min(240, Math.Max(new_wing_x, -240));
                    int clamped_y = Math.Min(150, Math.Max(new_wing_y, -150));
                    // Clicks outside the ±240 by ±150 area leave the placement unchanged instead
                    // of snapping it to the edge, so clicks on other controls do not move the
                    // wings.
                    if (clamped_x == new_wing_x && clamped_y == new_wing_y) {
                        wing_x = clamped_x;
                        wing_y = clamped_y;
                        ApplyParts();
                    }
                }
            }));
            //Player Color
            string color_title = "Color";
            list.Add(new TextElement(960, 70, Fonts.MeasureString(FontNum.BLOCKS, color_title) / 2, 0.9f, color_title, Color.White, FontNum.BLOCKS, game));
            // Each color button stores the color, recolors every wing and cockpit part icon, then
            // refreshes. The part arrays are fully filled by the time any button can be clicked.
            list.Add(new Button(810, 130, 300, Color.Green, "Green", game, delegate () {
                color = ColorEnum.GREEN;
                foreach (PartElement partelem in wing_elements) { partelem.ApplyPartWithColor(color); }
                foreach (PartElement partelem in cockpit_elements) { partelem.ApplyPartWithColor(color); }
                ApplyParts();
            }).WithSelectedCondition(delegate () { return color == ColorEnum.GREEN; }));
            list.Add(new Button(500, 160, 300, Color.Red, "Red", game, delegate () {
                color = ColorEnum.RED;
                foreach (PartElement partelem in wing_elements) { partelem.ApplyPartWithColor(color); }
                foreach (PartElement partelem in cockpit_elements) { partelem.ApplyPartWithColor(color); }
                ApplyParts();
            }).WithSelectedCondition(delegate () { return color == ColorEnum.RED; }));
            list.Add(new Button(1120, 160, 300, Color.Blue, "Blue", game, delegate () {
                color = ColorEnum.BLUE;
                foreach (PartElement partelem in wing_elements) { partelem.ApplyPartWithColor(color); }
                foreach (PartElement partelem in cockpit_elements) { partelem.ApplyPartWithColor(color); }
                ApplyParts();
            }).WithSelectedCondition(delegate () { return color == ColorEnum.BLUE; }));
            //Wings
            string wing_title = "Wing";
            list.Add(new TextElement(250, 160, Fonts.MeasureString(FontNum.BLOCKS, wing_title) / 2, 0.9f, wing_title, Color.White, FontNum.BLOCKS, game));
            string rotation_title = "Rotation";
            list.Add(new TextElement(250, 220, Fonts.MeasureString(FontNum.BLOCKS, rotation_title) / 2, 0.9f, rotation_title, Color.White, FontNum.BLOCKS, game));
            //Wing Slider
            Slider slider = null;
            slider = new Slider(100, 280, 300, game, delegate ()
            {
                // Maps the slider's 0 to 1 range to a full turn in radians. For example, 0.25
                // gives π/2.
                wing_rotation = MathHelper.Pi * slider.slider_percentage * 2;
                ApplyParts();
            });
            // The inverse of the mapping above, so the slider opens at the saved rotation.
            slider.slider_percentage = wing_rotation / (2f*MathHelper.Pi);
            list.Add(slider);
            //Wings Parts
            for (int x = 0; x < 3; x++)
            {
                // Lays the parts out in a 3 by 3 grid with id = x + 3y, columns 150 apart starting
                // at x 100.
                for (int y = 0; y < 3; y++)
                {
                    int id = x + y * 3;
                    // The ninth cell (x 2, y 2) would be id 8, past the eight parts; breaking
                    // there ends the last column, leaving ids 0 to 7.
                    if (id > 7) { break; }
                    // The first callback previews this wing, the second reverts the preview to the
                    // equipped wing, and the third equips the previewed wing and moves the
                    // equipped mark.
                    PartElement part = new PartElement(false, PartStats.IsWingUnlocked(id), id, 100 + 150*x, 450 + 150 * y, color, game, delegate () { 
                        wings_id = id;
                        ApplyParts();
                    }, delegate () {
                        wings_id = real_wings_id;
                        ApplyParts();
                    }, delegate () {
                        // Clears the mark on the old wing before real_wings_id changes, so exactly
                        // one wing element stays marked as equipped.
                        wing_elements[real_wings_id].is_equipped = false;
                        real_wings_id = wings_id;
                        wing_elements[real_wings_id].is_equipped = true;
                        // Equipping can switch to a locked part, so the craft button and the
                        // material counts are refreshed here.
                        UpdateCraftElements();
                    });
                    // Marks the saved wing as equipped at build time.
                    if (id == wings_id) { part.is_equipped = true; }
                    list.Add(part);
                    // Stored by id so the callbacks and color buttons can index it; every id from
                    // 0 to 7 is filled.
                    wing_elements[id] = part;
                }
            }
            //Cockpit Parts
            for (int x = 0; x < 3; x++)
            {
                for (int y = 0; y < 3; y++)
                {
                    int id = x + y * 3;
                    if (id > 7) { break; }
                    // The cockpit grid mirrors the wing grid from the right edge, with columns at
                    // 1820, 1670 and 1520. Its three callbacks follow the same preview, revert and
                    // equip pattern.
                    PartElement part = new PartElement(true, PartStats.IsCockpitUnlocked(id), id, 1820 - 150 * x, 450 + 150 * y, color, game, delegate () {
                        cockpit_id = id;
                        ApplyParts();
                    }, delegate () {
                        cockpit_id = real_cockpit_id;
                        ApplyParts();
                    }, delegate () {
                        // Same order as for wings: unmark the old cockpit, switch the id, then
                        // mark the new one.
                        cockpit_elements[real_cockpit_id].is_equipped = false;
                        real_cockpit_id = cockpit_id;
                        cockpit_elements[real_cockpit_id].is_equipped = true;
                        UpdateCraftElements();
                    });
                    if (id == cockpit_id) { part.is_equipped = true; }
                    list.Add(part);
                    cockpit_elements[id] = part;
                }
            }
            //Craft Buttons
            Button craft_wings_button = new Button(100, 900, 300, Color.Brown, "Craft", game, delegate () {
                if (!SaveGame.g.unlocked_wings[real_wings_id])
                {
                    if (SaveGame.g.brown_material >= PartStats.GetWingBrownCost(real_wings_id) && SaveGame.g.silver_material >= PartStats.GetWingSilverCost(real_wings_id))
                    {
                        // Updates the save and the matching element together, so the grid shows
                        // the part as unlocked without rebuilding the page.
                        SaveGame.g.unlocked_wings[real_wings_id] = true;
                        wing_elements[real_wings_id].unlocked = true;
                        SaveGame.g.brown_material -= PartStats.GetWingBrownCost(real_wings_id);
                        SaveGame.g.silver_material -= PartStats.GetWingSilverCost(real_wings_id);
                        // Saved straight away, so the spent materials and the new unlock are kept
                        // even if the page is left some other way.
                        SaveGame.SaveTheGame();
                        // ApplyParts now writes the newly unlocked wing into the save and clears
                        // the locked warning. UpdateCraftElements then hides this button and
                        // updates the material counts.
                        ApplyParts();
                        UpdateCraftElements();
                    }
                }
            });
            // Hidden until UpdateCraftElements finds that the equipped wing is locked.
            craft_wings_button.visible = false;
            list.Add(craft_wings_button);
            // Cockpit counterpart of the wing craft button: same checks, same cost deduction and
            // same refresh order.
            Button craft_cockpit_button = new Button(1520, 900, 300, Color.Brown, "Craft", game, delegate () {
                if (!SaveGame.g.unlocked_cockpits[real_cockpit_id]) {
                    if (SaveGame.g.brown_material >= PartStats.GetCockpitBrownCost(real_cockpit_id) && SaveGame.g.silver_material >= PartStats.GetCockpitSilverCost(real_cockpit_id))
                    {
                        SaveGame.g.unlocked_cockpits[real_cockpit_id] = true;
                        cockpit_elements[real_cockpit_id].unlocked = true;
                        SaveGame.g.brown_material -= PartStats.GetCockpitBrownCost(real_cockpit_id);
                        SaveGame.g.silver_material -= PartStats.GetCockpitSilverCost(real_cockpit_id);
                        SaveGame.SaveTheGame();
                        ApplyParts();
                        UpdateCraftElements();
                    }
                }                
            });
            craft_cockpit_button.visible = false;
            list.Add(craft_cockpit_button);
            //Material text
            TextElement brown_material_text = new TextElement(40, 10, new Vector2(0,0), 0.55f, "   : " + SaveGame.g.brown_material.ToString(), Color.White, FontNum.BLOCKS, game);
            list.Add(brown_material_text);
            TextElement silver_material_text = new TextElement(40, 50, new Vector2(0, 0), 0.55f, "   : " + SaveGame.g.silver_material.ToString(), Color.White, FontNum.BLOCKS, game);
            list.Add(silver_material_text);
            list.Add(new CustomElement(delegate () { }, delegate () {
                game.DrawTexture(TexNum.BROWN_MATERIAL, new Vector2(32, 37), 0, 1.15f);
                game.DrawTexture(TexNum.SILVER_MATERIAL, new Vector2(32, 77), 0, 1.15f);
            }));
            // Cost display, drawn only while the matching craft button is visible. Each cost is
            // green when the player has enough of that material and red when not.
            list.Add(new CustomElement(delegate () { }, delegate () {
                //Brown
                if (craft_wings_button.visible)
                {
                    game.DrawTexture(TexNum.BROWN_MATERIAL, new Vector2(120, 870), 0, 1.15f);
                    game.DrawTexture(TexNum.SILVER_MATERIAL, new Vector2(270, 870), 0, 1.15f);
                    game.DrawString(FontNum.BLOCKS, "   : " + PartStats.GetWingBrownCost(real_wings_id).ToString(), new Vector2(128, 843), SaveGame.g.brown_material >= PartStats.GetWingBrownCost(real_wings_id) ? Color.DarkGreen : Color.DarkRed, 0, new Vector2(0, 0), 0.55f);
                    game.DrawString(FontNum.BLOCKS, "   : " + PartStats.GetWingSilverCost(real_wings_id).ToString(), new Vector2(278, 843), SaveGame.g.silver_material >= PartStats.GetWingSilverCost(real_wings_id) ? Color.DarkGreen : Color.DarkRed, 0, new Vector2(0, 0), 0.55f);
                }
                if (craft_cockpit_button.visible)
                {
                    game.DrawTexture(TexNum.BROWN_MATERIAL, new Vector2(1690, 870), 0, 1.15f);
                    // On the cockpit side the silver icon sits to the left of the brown one,
                    // mirroring the wing side.
                    game.DrawTexture(TexNum.SILVER_MATERIAL, new Vector2(1540, 870), 0, 1.15f);
                    game.DrawString(FontNum.BLOCKS, "   : " + PartStats.GetCockpitBrownCost(real_cockpit_id).ToString(), new Vector2(1698, 843), SaveGame.g.brown_material >= PartStats.GetCockpitBrownCost(real_cockpit_id) ? Color.DarkGreen : Color.DarkRed, 0, new Vector2(0, 0), 0.55f);
                    game.DrawString(FontNum.BLOCKS, "   : " + PartStats.GetCockpitSilverCost(real_cockpit_id).ToString(), new Vector2(1548, 843), SaveGame.g.silver_material >= PartStats.GetCockpitSilverCost(real_cockpit_id) ? Color.DarkGreen : Color.DarkRed, 0, new Vector2(0, 0), 0.55f);
                }
            }));
            // Visibility follows the equipped parts only: a craft button appears exactly when its
            // equipped part is locked. The material texts are refreshed here because crafting
            // changes them.
            UpdateCraftElements = delegate () {
                if (SaveGame.g.unlocked_wings[real_wings_id]) craft_wings_button.visible = false;
                else craft_wings_button.visible = true;
                if (SaveGame.g.unlocked_cockpits[real_cockpit_id]) craft_cockpit_button.visible = false;
                else craft_cockpit_button.visible = true;
                brown_material_text.text = "   : " + SaveGame.g.brown_material.ToString();
                silver_material_text.text = "   : " + SaveGame.g.silver_material.ToString();
            };
            //Back
            list.Add(new Button(610, 970, 700, Color.Gold, "Back to Main Menu", game, delegate () {
                // Saved before leaving because the color and wing changes were only written into
                // SaveGame.g in memory.
                SaveGame.SaveTheGame();
                menu.LoadPage(PageEnum.MAIN);
            }));
        }

        /// <summary>
        /// Title, start button, a preview of the saved ship with an edit button, difficulty choice,
        /// the top three highscores, options and exit.
        /// </summary>
        public void MainMenu(List<MenuElement> list)
        {
            string title_top = "Those";
            list.Add(new TextElement(960, 120, Fonts.MeasureString(FontNum.BLOCKS, title_top) / 2, 1.2f, title_top, Color.White, FontNum.BLOCKS, game));
            string title_bottom = "Spacecrafts";
            list.Add(new TextElement(960, 200, Fonts.MeasureString(FontNum.BLOCKS, title_bottom) / 2, 1.4f, title_bottom, Color.White, FontNum.BLOCKS, game));
            list.Add(new Button(710, 400, 500, Color.Green, "Start Game", game, delegate (){
                //New Game
                game.StartNewGame();
            }));
            string ship_title = "Your Ship";
            list.Add(new TextElement(1700, 440, Fonts.MeasureString(FontNum.BLOCKS, ship_title) / 2, 0.85f, ship_title, Color.White, FontNum.BLOCKS, game));
            PlayerElement preview = new PlayerElement(1700, 540, game);
            // Takes the WithParts and WithWingPlacement results, which build the preview from the
            // saved ship.
            preview = preview.WithParts(SaveGame.g.player_cockpit, SaveGame.g.player_wings, SaveGame.g.player_color);
            preview = preview.WithWingPlacement(SaveGame.g.player_wing_x, SaveGame.g.player_wing_y, SaveGame.g.player_wing_rotation);
            list.Add(preview);
            list.Add(new Button(1575, 610, 250, Color.Gold, "Edit", game, delegate () {
                menu.LoadPage(PageEnum.BUILDER);
            }));
            string difficulty_title = "Difficulty";
            list.Add(new TextElement(960, 660, Fonts.MeasureString(FontNum.BLOCKS, difficulty_title) / 2, 0.9f, difficulty_title, Color.White, FontNum.BLOCKS, game));
            // Each difficulty button changes the game's setting first and then copies the game's
            // value into the save, so the two stay equal. The selected look follows the game's
            // value.
            list.Add(new Button(810, 720, 300, Color.DarkBlue, "Normal", game, delegate () { 
                game.ChangeDifficulty(DifficultyEnum.NORMAL);
                SaveGame.g.difficulty = game.difficulty;
            }).WithSelectedCondition(delegate () {
                return (game.difficulty == DifficultyEnum.NORMAL);
            }));
            list.Add(new Button(500, 750, 300, Color.Purple, "Easy", game, delegate () { 
                game.ChangeDifficulty(DifficultyEnum.EASY);
                SaveGame.g.difficulty = game.difficulty;
            }).WithSelectedCondition(delegate () {
                return (game.difficulty == DifficultyEnum.EASY);
            }));
            list.Add(new Button(1120, 750, 300, Color.Crimson, "Hard", game, delegate () { 
                game.ChangeDifficulty(DifficultyEnum.HARD);
                SaveGame.g.difficulty = game.difficulty;
            }).WithSelectedCondition(delegate () {
                return (game.difficulty == DifficultyEnum.HARD);
            }));
            string highscore_title = "Highscore";
            // Highscore lines use an origin of x 0 and half the text height, so they are
            // left-aligned at x 100 and vertically centered, while most other texts are centered
            // on both axes.
            list.Add(new TextElement(100, 340, new Vector2(0, Fonts.MeasureString(FontNum.BLOCKS, highscore_title).Y / 2), 1f, highscore_title, Color.White, FontNum.BLOCKS, game));
            string highscore_one_text = "#1: "+SaveGame.g.highscore_one;
            list.Add(new TextElement(100, 420, new Vector2(0, Fonts.MeasureString(FontNum.BLOCKS, highscore_one_text).Y / 2), 0.75f, highscore_one_text, Color.White, FontNum.BLOCKS, game));
            string highscore_two_text = "#2: "+SaveGame.g.highscore_two;
            list.Add(new TextElement(100, 490, new Vector2(0, Fonts.MeasureString(FontNum.BLOCKS, highscore_two_text).Y / 2), 0.75f, highscore_two_text, Color.White, FontNum.BLOCKS, game));
            string highscore_three_text = "#3: "+SaveGame.g.highscore_three;
            list.Add(new TextElement(100, 560, new Vector2(0, Fonts.MeasureString(FontNum.BLOCKS, highscore_three_text).Y / 2), 0.75f, highscore_three_text, Color.White, FontNum.BLOCKS, game));
            list.Add(new Button(60, 900, 400, Color.Brown, "Options", game, delegate () {
                menu.LoadPage(PageEnum.OPTIONS);
            }));
            //Exit Game
            list.Add(new Button(760, 900, 400, Color.Black, "Exit Game", game, delegate () {
                // Saves first, then pauses 200 ms on the calling thread before asking the game to
                // exit.
                SaveGame.SaveTheGame();
                System.Threading.Thread.Sleep(200);
                game.Exit();
            }));
        }

        /// <summary>
        /// Volume sliders, window mode choice, and links to the reset and credits pages.
        /// </summary>
        public void OptionsMenu(List<MenuElement> list)
        {
            string options_title = "Options";
            list.Add(new TextElement(960, 70, Fonts.MeasureString(FontNum.BLOCKS, options_title) / 2, 1f, options_title, Color.White, FontNum.BLOCKS, game));
            list.Add(new Button(610, 900, 700, Color.Black, "Back to Main Menu", game, delegate () {
                menu.LoadPage(PageEnum.MAIN);
            }));
            string music_title = "Music Volume";
            list.Add(new TextElement(400, 150, Fonts.MeasureString(FontNum.BLOCKS, music_title) / 2, 1f, music_title, Color.White, FontNum.BLOCKS, game));
            // Declared as null first so the callback can read the slider's own value.
            Slider music_slider = null;
            music_slider = new Slider(100, 190, 600, game, delegate ()
            {
                SaveGame.g.music_volume = music_slider.slider_percentage;
                // Music volume is applied live to the menu music as well as stored. Sound volume
                // below is only stored.
                game.menu_music.Volume = music_slider.slider_percentage;
            });
            music_slider.slider_percentage = SaveGame.g.music_volume;
            list.Add(music_slider);
            //sound volume
            string sound_title = "Sound Volume";
            list.Add(new TextElement(1520, 150, Fonts.MeasureString(FontNum.BLOCKS, sound_title) / 2, 1f, sound_title, Color.White, FontNum.BLOCKS, game));
            Slider sound_slider = null;
            sound_slider = new Slider(1220, 190, 600, game, delegate ()
            {
                SaveGame.g.sound_volume = sound_slider.slider_percentage;
            });
            sound_slider.slider_percentage = SaveGame.g.sound_volume;
            list.Add(sound_slider);
            //Screen mode
            string window_mode_title = "Window Mode";
            list.Add(new TextElement(960, 360, Fonts.MeasureString(FontNum.BLOCKS, window_mode_title) / 2, 0.9f, window_mode_title, Color.White, FontNum.BLOCKS, game));
            // Applies SaveGame.g.window_mode to the graphics device and window. Each button sets
            // the mode first and then calls this.
            Action ApplyScreenMode = delegate ()
            {
                switch (SaveGame.g.window_mode)
                {
                    case WindowModeEnum.FULLSCREEN:
                        int width,height;
                        width = Microsoft.Xna.Framework.Graphics.GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
                        height = Microsoft.Xna.Framework.Graphics.GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
                        // Resizes to the display resolution before switching to fullscreen, and
                        // toggles only when the device is not already fullscreen.
                        game.ResizeScreen(width, height, true);
                        if (!game.graphics.IsFullScreen)
                        {
                            game.graphics.ToggleFullScreen();
                        }
                        break;
                    case WindowModeEnum.WINDOWED:
                        if (game.graphics.IsFullScreen)
                        {
                            game.graphics.ToggleFullScreen();
                        }
                        int w,h;
                        // Windowed mode takes the display size minus 400 in each direction, then
                        // shrinks one side to 16:9. For example, 1920 by 1080 gives 1520 by 680.
                        // Since 680 × 16/9 ≈ 1208.9 is below 1519, w becomes 1208. The ±1 margin
                        // keeps rounding noise from changing a size that is already 16:9.
                        w = Microsoft.Xna.Framework.Graphics.GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width-400;
                        h = Microsoft.Xna.Framework.Graphics.GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height - 400;
                        if (h*(16/9f) < w-1) { w = (int)(h * (16 / 9f)); }
                        else if (h * (16 / 9f) > w + 1) { h = (int)(w * (9 / 16f)); }
                        game.Window.IsBorderless = false;

                        // Borders are turned back on and applied before the window is placed at
                        // 100,100 and resized.
                        game.graphics.ApplyChanges();
                        game.Window.Position = new Point(100,100);
                        game.ResizeScreen(w, h, true);
                        break;
                    case WindowModeEnum.BORDERLESS_FULLSCREEN:
                        if (game.graphics.IsFullScreen)
                        {
                            game.graphics.ToggleFullScreen();
                        }
                        int border_width, border_height;
                        border_width = Microsoft.Xna.Framework.Graphics.GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
                        border_height = Microsoft.Xna.Framework.Graphics.GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
                        game.ResizeScreen(border_width, border_height, true);
                        game.Window.IsBorderless = true;
                        game.Window.Position = Point.Zero;
                        game.graphics.ApplyChanges();
                        break;
                }
            };
            // Shared by all three mode buttons: after a switch, further switches are ignored for
            // about one second, until a background thread sets the flag back.
            bool can_change_again = true;
            list.Add(new Button(970, 450, 470, Color.DarkBlue, "Fullscreen", game, delegate () {
                if (!can_change_again) return;
                // Clicking the mode that is already active does nothing, which also avoids
                // starting the one-second lock.
                if (SaveGame.g.window_mode == WindowModeEnum.FULLSCREEN) return;
                can_change_again = false;
                new System.Threading.Thread(() => { System.Threading.Thread.Sleep(1000); can_change_again = true; }).Start();
                SaveGame.g.window_mode = WindowModeEnum.FULLSCREEN;
                ApplyScreenMode();
                // The chosen mode is saved at once, so it is kept without leaving the page.
                SaveGame.SaveTheGame();
            }).WithSelectedCondition(delegate () { return SaveGame.g.window_mode == WindowModeEnum.FULLSCREEN; }));
            list.Add(new Button(480, 450, 470, Color.Purple, "Windowed", game, delegate () {
                if (!can_change_again) return;
                if (SaveGame.g.window_mode == WindowModeEnum.WINDOWED) return;
                can_change_again = false;
                new System.Threading.Thread(() => { System.Threading.Thread.Sleep(1000); can_change_again = true; }).Start();
                SaveGame.g.window_mode = WindowModeEnum.WINDOWED;
                ApplyScreenMode();
                SaveGame.SaveTheGame();
            }).WithSelectedCondition(delegate () { return SaveGame.g.window_mode == WindowModeEnum.WINDOWED; }));
            list.Add(new Button(505, 540, 910, Color.Crimson, "Borderless Fullscreen", game, delegate () {
                if (!can_change_again) return;
                if (SaveGame.g.window_mode == WindowModeEnum.BORDERLESS_FULLSCREEN) return;
                can_change_again = false;
                new System.Threading.Thread(() => { System.Threading.Thread.Sleep(1000); can_change_again = true; }).Start();
                SaveGame.g.window_mode = WindowModeEnum.BORDERLESS_FULLSCREEN;
                ApplyScreenMode();
                SaveGame.SaveTheGame();
            }).WithSelectedCondition(delegate () { return SaveGame.g.window_mode == WindowModeEnum.BORDERLESS_FULLSCREEN; }));
            //Reset Data
            list.Add(new Button(20, 750, 600, Color.Red, "Reset all Data", game, delegate () { menu.LoadPage(PageEnum.RESET_DATA); }));
            //Credits
            list.Add(new Button(1570, 750, 330, Color.Green, "Credits", game, delegate () { menu.LoadPage(PageEnum.CREDITS); }));
        }
        /// <summary>
        /// Confirmation page for wiping the save.
        /// </summary>
        public void ResetDataMenu(List<MenuElement> list)
        {
            string question = "Are you sure you want to reset your data?";
            list.Add(new TextElement(960, 300, Fonts.MeasureString(FontNum.BLOCKS, question) / 2, 0.9f, question, Color.White, FontNum.BLOCKS, game));
            list.Add(new CustomElement(delegate () { }, delegate () { 
                game.DrawTexture(TexNum.MENU_WARNING, new Vector2(575, 789), 0, 1f);
                game.DrawTexture(TexNum.MENU_WARNING, new Vector2(1345, 789), 0, 1f);
            }));
            list.Add(new Button(625, 750, 670, Color.Red, "Yes, Reset Data", game, delegate () {
                // Replaces the whole save with a fresh SaveGame but carries over the window mode,
                // so the display setting survives the reset.
                WindowModeEnum window_mode = SaveGame.g.window_mode;
                SaveGame.g = new SaveGame();
                SaveGame.g.window_mode = window_mode;
                SaveGame.SaveTheGame();
                // Returns to the main menu so it is rebuilt from the fresh save.
                menu.LoadPage(PageEnum.MAIN);
            }));
            // Cancel returns to the options page this page was opened from.
            list.Add(new Button(610, 550, 700, Color.Black, "No, Please Cancel", game, delegate () {
                menu.LoadPage(PageEnum.OPTIONS);
            }));
        }

        //////// Credits
        public void CreditsMenu(List<MenuElement> list)
        {
            // Credits page: a title, two credit columns centered at x 480 and 1440, and a centered
            // programming credit. Every text is centered on its position by half its measured
            // size.
            string credits_title = "Credits";
            list.Add(new TextElement(960, 120, Fonts.MeasureString(FontNum.BLOCKS, credits_title) / 2, 1.2f, credits_title, Color.White, FontNum.BLOCKS, game));
            string music_credit = "Music by Ivo Marten";
            list.Add(new TextElement(480, 300, Fonts.MeasureString(FontNum.BLOCKS, music_credit) / 2, 0.8f, music_credit, Color.White, FontNum.BLOCKS, game));
            string music_link = "www.music-credit.example";
            list.Add(new TextElement(480, 360, Fonts.MeasureString(FontNum.BLOCKS, music_link) / 2, 0.65f, music_link, Color.White, FontNum.BLOCKS, game));
            string assets_credit = "Other Assets by Jorin";
            list.Add(new TextElement(1440, 300, Fonts.MeasureString(FontNum.BLOCKS, assets_credit) / 2, 0.8f, assets_credit, Color.White, FontNum.BLOCKS, game));
            string assets_link = "www.asset-credit.example";
            list.Add(new TextElement(1440, 360, Fonts.MeasureString(FontNum.BLOCKS, assets_link) / 2, 0.65f, assets_link, Color.White, FontNum.BLOCKS, game));
            string programming_credit = "Programming by";
            list.Add(new TextElement(960, 500, Fonts.MeasureString(FontNum.BLOCKS, programming_credit) / 2, 0.8f, programming_credit, Color.White, FontNum.BLOCKS, game));
            string programmer = "ZalneVex";
            list.Add(new TextElement(960, 590, Fonts.MeasureString(FontNum.BLOCKS, programmer) / 2, 1.2f, programmer, Color.White, FontNum.BLOCKS, game));
            // Goes back to options, the page that links here.
            list.Add(new Button(810, 900, 300, Color.Black, "Back", game, delegate () { menu.LoadPage(PageEnum.OPTIONS); }));
        }

    }
}
