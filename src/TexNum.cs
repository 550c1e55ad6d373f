/*
 * Typed registry of texture asset paths. Each static field calls Create during static
 * initialisation, which gives it the next id from count_nums and appends it to tex_nums, so an
 * entry's id equals its list position and follows declaration order. tex_nums and count_nums must
 * stay above the first entry, because static initialisers run top to bottom and the list would
 * still be null when Create first runs. GetTexNum and Amount let callers walk every entry by id.
 * Inserting an entry anywhere but the end renumbers every entry after it.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveVio.Classes
{
    public class TexNum
    {
        /// <summary>
        /// Every entry in creation order; position i holds the entry whose id is i, which GetTexNum
        /// relies on.
        /// </summary>
        private static List<TexNum> tex_nums = new List<TexNum>();
        /// <summary>
        /// Next id to hand out; after each Create it equals tex_nums.Count.
        /// </summary>
        private static int count_nums = 0;
        /// <summary>
        /// CURSOR is created first, so its id is 0; each later entry's id is one more than the
        /// entry above it.
        /// </summary>
        public static readonly TexNum CURSOR = Create("Textures/UI/cursor");

        /// <summary>
        /// The eight red cockpit variants take ids 1 to 8, so RED_COCKPIT3 has id 1 + 3 = 4.
        /// </summary>
        public static readonly TexNum RED_COCKPIT0 = Create("Textures/Parts/cockpitRed_0");
        public static readonly TexNum RED_COCKPIT1 = Create("Textures/Parts/cockpitRed_1");
        public static readonly TexNum RED_COCKPIT2 = Create("Textures/Parts/cockpitRed_2");
        public static readonly TexNum RED_COCKPIT3 = Create("Textures/Parts/cockpitRed_3");
        public static readonly TexNum RED_COCKPIT4 = Create("Textures/Parts/cockpitRed_4");
        public static readonly TexNum RED_COCKPIT5 = Create("Textures/Parts/cockpitRed_5");
        public static readonly TexNum RED_COCKPIT6 = Create("Textures/Parts/cockpitRed_6");
        public static readonly TexNum RED_COCKPIT7 = Create("Textures/Parts/cockpitRed_7");

        /// <summary>
        /// Green cockpits continue straight on as ids 9 to 16.
        /// </summary>
        public static readonly TexNum GREEN_COCKPIT0 = Create("Textures/Parts/cockpitGreen_0");
        public static readonly TexNum GREEN_COCKPIT1 = Create("Textures/Parts/cockpitGreen_1");
        public static readonly TexNum GREEN_COCKPIT2 = Create("Textures/Parts/cockpitGreen_2");
        public static readonly TexNum GREEN_COCKPIT3 = Create("Textures/Parts/cockpitGreen_3");
        public static readonly TexNum GREEN_COCKPIT4 = Create("Textures/Parts/cockpitGreen_4");
        public static readonly TexNum GREEN_COCKPIT5 = Create("Textures/Parts/cockpitGreen_5");
        public static readonly TexNum GREEN_COCKPIT6 = Create("Textures/Parts/cockpitGreen_6");
        public static readonly TexNum GREEN_COCKPIT7 = Create("Textures/Parts/cockpitGreen_7");

        /// <summary>
        /// Blue cockpits take ids 17 to 24; the three cockpit colour blocks are eight ids each and
        /// sit back to back.
        /// </summary>
        public static readonly TexNum BLUE_COCKPIT0 = Create("Textures/Parts/cockpitBlue_0");
        public static readonly TexNum BLUE_COCKPIT1 = Create("Textures/Parts/cockpitBlue_1");
        public static readonly TexNum BLUE_COCKPIT2 = Create("Textures/Parts/cockpitBlue_2");
        public static readonly TexNum BLUE_COCKPIT3 = Create("Textures/Parts/cockpitBlue_3");
        public static readonly TexNum BLUE_COCKPIT4 = Create("Textures/Parts/cockpitBlue_4");
        public static readonly TexNum BLUE_COCKPIT5 = Create("Textures/Parts/cockpitBlue_5");
        public static readonly TexNum BLUE_COCKPIT6 = Create("Textures/Parts/cockpitBlue_6");
        public static readonly TexNum BLUE_COCKPIT7 = Create("Textures/Parts/cockpitBlue_7");

        /// <summary>
        /// Wing variants start at id 25 with red, again eight per colour.
        /// </summary>
        public static readonly TexNum RED_WING0 = Create("Textures/Parts/wingRed_0");
        public static readonly TexNum RED_WING1 = Create("Textures/Parts/wingRed_1");
        public static readonly TexNum RED_WING2 = Create("Textures/Parts/wingRed_2");
        public static readonly TexNum RED_WING3 = Create("Textures/Parts/wingRed_3");
        public static readonly TexNum RED_WING4 = Create("Textures/Parts/wingRed_4");
        public static readonly TexNum RED_WING5 = Create("Textures/Parts/wingRed_5");
        public static readonly TexNum RED_WING6 = Create("Textures/Parts/wingRed_6");
        public static readonly TexNum RED_WING7 = Create("Textures/Parts/wingRed_7");

        /// <summary>
        /// Green wings take ids 33 to 40.
        /// </summary>
        public static readonly TexNum GREEN_WING0 = Create("Textures/Parts/wingGreen_0");
        public static readonly TexNum GREEN_WING1 = Create("Textures/Parts/wingGreen_1");
        public static readonly TexNum GREEN_WING2 = Create("Textures/Parts/wingGreen_2");
        public static readonly TexNum GREEN_WING3 = Create("Textures/Parts/wingGreen_3");
        public static readonly TexNum GREEN_WING4 = Create("Textures/Parts/wingGreen_4");
        public static readonly TexNum GREEN_WING5 = Create("Textures/Parts/wingGreen_5");
        public static readonly TexNum GREEN_WING6 = Create("Textures/Parts/wingGreen_6");
        public static readonly TexNum GREEN_WING7 = Create("Textures/Parts/wingGreen_7");

        /// <summary>
        /// Blue wings take ids 41 to 48, which ends the part textures.
        /// </summary>
        public static readonly TexNum BLUE_WING0 = Create("Textures/Parts/wingBlue_0");
        public static readonly TexNum BLUE_WING1 = Create("Textures/Parts/wingBlue_1");
        public static readonly TexNum BLUE_WING2 = Create("Textures/Parts/wingBlue_2");
        public static readonly TexNum BLUE_WING3 = Create("Textures/Parts/wingBlue_3");
        public static readonly TexNum BLUE_WING4 = Create("Textures/Parts/wingBlue_4");
        public static readonly TexNum BLUE_WING5 = Create("Textures/Parts/wingBlue_5");
        public static readonly TexNum BLUE_WING6 = Create("Textures/Parts/wingBlue_6");
        public static readonly TexNum BLUE_WING7 = Create("Textures/Parts/wingBlue_7");

        /// <summary>
        /// The four backgrounds take ids 49 to 52.
        /// </summary>
        public static readonly TexNum BLACK_BACKGROUND = Create("Textures/Backgrounds/black");
        public static readonly TexNum BLUE_BACKGROUND = Create("Textures/Backgrounds/blue");
        public static readonly TexNum DARKPURPLE_BACKGROUND = Create("Textures/Backgrounds/darkPurple");
        public static readonly TexNum PURPLE_BACKGROUND = Create("Textures/Backgrounds/purple");

        /// <summary>
        /// Each laser colour has three entries, the shot followed by two effect frames; red takes
        /// ids 53 to 55.
        /// </summary>
        public static readonly TexNum RED_LASER0 = Create("Textures/Lasers/laserRed0");
        public static readonly TexNum RED_LASEREFFECT0 = Create("Textures/Lasers/laserRedEffect0");
        public static readonly TexNum RED_LASEREFFECT1 = Create("Textures/Lasers/laserRedEffect1");

        /// <summary>
        /// Green lasers take ids 56 to 58.
        /// </summary>
        public static readonly TexNum GREEN_LASER0 = Create("Textures/Lasers/laserGreen0");
        public static readonly TexNum GREEN_LASEREFFECT0 = Create("Textures/Lasers/laserGreenEffect0");
        public static readonly TexNum GREEN_LASEREFFECT1 = Create("Textures/Lasers/laserGreenEffect1");

        /// <summary>
        /// Blue lasers take ids 59 to 61.
        /// </summary>
        public static readonly TexNum BLUE_LASER0 = Create("Textures/Lasers/laserBlue0");
        public static readonly TexNum BLUE_LASEREFFECT0 = Create("Textures/Lasers/laserBlueEffect0");
        public static readonly TexNum BLUE_LASEREFFECT1 = Create("Textures/Lasers/laserBlueEffect1");

        /// <summary>
        /// Violet lasers take ids 62 to 64, so there are four laser colours against three for the
        /// ship parts.
        /// </summary>
        public static readonly TexNum VIOLET_LASER0 = Create("Textures/Lasers/laserViolet0");
        public static readonly TexNum VIOLET_LASEREFFECT0 = Create("Textures/Lasers/laserVioletEffect0");
        public static readonly TexNum VIOLET_LASEREFFECT1 = Create("Textures/Lasers/laserVioletEffect1");

        /// <summary>
        /// Enemy textures run from 65 to 73. Each _FAST entry sits right after its plain
        /// counterpart, so FOE3 is 68 and FOE3_FAST is 69.
        /// </summary>
        public static readonly TexNum FOE0 = Create("Textures/Enemies/enemyBlack0");
        public static readonly TexNum FOE1 = Create("Textures/Enemies/enemyBlack1");
        public static readonly TexNum FOE2 = Create("Textures/Enemies/enemyBlack2");
        public static readonly TexNum FOE3 = Create("Textures/Enemies/enemyBlack3");
        public static readonly TexNum FOE3_FAST = Create("Textures/Enemies/enemyBlack3Fast");
        public static readonly TexNum FOE4 = Create("Textures/Enemies/enemyBlack4");
        public static readonly TexNum FOE4_FAST = Create("Textures/Enemies/enemyBlack4Fast");
        public static readonly TexNum FOE_UFO = Create("Textures/Enemies/ufoBlack");
        public static readonly TexNum FOE_UFO_FAST = Create("Textures/Enemies/ufoBlackFast");
        /// <summary>
        /// HP_BAR is id 74.
        /// </summary>
        public static readonly TexNum HP_BAR = Create("Textures/UI/hpBar");
        /// <summary>
        /// The three player icons take ids 75 to 77, in the red, green, blue order used by the
        /// other colour groups.
        /// </summary>
        public static readonly TexNum PLAYER_ICON_RED = Create("Textures/UI/playerLifeRed");
        public static readonly TexNum PLAYER_ICON_GREEN = Create("Textures/UI/playerLifeGreen");
        public static readonly TexNum PLAYER_ICON_BLUE = Create("Textures/UI/playerLifeBlue");

        /// <summary>
        /// Eleven explosion frames run from EXPLOSION0 at id 78 to EXPLOSION10 at id 88, so the
        /// frame number plus 78 gives the id.
        /// </summary>
        public static readonly TexNum EXPLOSION0 = Create("Textures/Lasers/explosion0");
        public static readonly TexNum EXPLOSION1 = Create("Textures/Lasers/explosion1");
        public static readonly TexNum EXPLOSION2 = Create("Textures/Lasers/explosion2");
        public static readonly TexNum EXPLOSION3 = Create("Textures/Lasers/explosion3");
        public static readonly TexNum EXPLOSION4 = Create("Textures/Lasers/explosion4");
        public static readonly TexNum EXPLOSION5 = Create("Textures/Lasers/explosion5");
        public static readonly TexNum EXPLOSION6 = Create("Textures/Lasers/explosion6");
        public static readonly TexNum EXPLOSION7 = Create("Textures/Lasers/explosion7");
        public static readonly TexNum EXPLOSION8 = Create("Textures/Lasers/explosion8");
        public static readonly TexNum EXPLOSION9 = Create("Textures/Lasers/explosion9");
        public static readonly TexNum EXPLOSION10 = Create("Textures/Lasers/explosion10");

        /// <summary>
        /// Meteors in four sizes take ids 89 to 97: three big ones, then two each of medium, small
        /// and tiny.
        /// </summary>
        public static readonly TexNum METEOR_BIG0 = Create("Textures/Meteors/meteorBrown_big0");
        public static readonly TexNum METEOR_BIG1 = Create("Textures/Meteors/meteorBrown_big1");
        public static readonly TexNum METEOR_BIG2 = Create("Textures/Meteors/meteorBrown_big2");
        public static readonly TexNum METEOR_MEDIUM0 = Create("Textures/Meteors/meteorBrown_med0");
        public static readonly TexNum METEOR_MEDIUM1 = Create("Textures/Meteors/meteorBrown_med1");
        public static readonly TexNum METEOR_SMALL0 = Create("Textures/Meteors/meteorBrown_small0");
        public static readonly TexNum METEOR_SMALL1 = Create("Textures/Meteors/meteorBrown_small1");
        public static readonly TexNum METEOR_TINY0 = Create("Textures/Meteors/meteorBrown_tiny0");
        public static readonly TexNum METEOR_TINY1 = Create("Textures/Meteors/meteorBrown_tiny1");
        /// <summary>
        /// The star effect frames take ids 98 to 100.
        /// </summary>
        public static readonly TexNum ITEM_PARTICLE_STAR0 = Create("Textures/Effects/star0");
        public static readonly TexNum ITEM_PARTICLE_STAR1 = Create("Textures/Effects/star1");
        public static readonly TexNum ITEM_PARTICLE_STAR2 = Create("Textures/Effects/star2");
        /// <summary>
        /// The shield effect is id 101.
        /// </summary>
        public static readonly TexNum ITEM_PARTICLE_SHIELD = Create("Textures/Effects/shield");
        /// <summary>
        /// Pickup item textures take ids 102 to 107.
        /// </summary>
        public static readonly TexNum PILL = Create("Textures/Items/pill");
        public static readonly TexNum STAR = Create("Textures/Items/star");
        public static readonly TexNum BOLT = Create("Textures/Items/bolt");
        public static readonly TexNum SHIELD = Create("Textures/Items/shield");
        public static readonly TexNum BROWN_MATERIAL = Create("Textures/Items/things_bronze");
        public static readonly TexNum SILVER_MATERIAL = Create("Textures/Items/things_silver");

        /// <summary>
        /// Nine UI item icons take ids 108 to 116, grouped by colour with star, bolt and shield in
        /// each group.
        /// </summary>
        public static readonly TexNum UI_ITEM_STAR_RED = Create("Textures/UI/powerupRed_star");
        public static readonly TexNum UI_ITEM_BOLT_RED = Create("Textures/UI/powerupRed_bolt");
        public static readonly TexNum UI_ITEM_SHIELD_RED = Create("Textures/UI/powerupRed_shield");
        public static readonly TexNum UI_ITEM_STAR_GREEN = Create("Textures/UI/powerupGreen_star");
        public static readonly TexNum UI_ITEM_BOLT_GREEN = Create("Textures/UI/powerupGreen_bolt");
        public static readonly TexNum UI_ITEM_SHIELD_GREEN = Create("Textures/UI/powerupGreen_shield");
        public static readonly TexNum UI_ITEM_STAR_BLUE = Create("Textures/UI/powerupBlue_star");
        public static readonly TexNum UI_ITEM_BOLT_BLUE = Create("Textures/UI/powerupBlue_bolt");
        public static readonly TexNum UI_ITEM_SHIELD_BLUE = Create("Textures/UI/powerupBlue_shield");

        /// <summary>
        /// Menu textures take ids 117 to 124; Button draws its three pieces from the first three.
        /// </summary>
        public static readonly TexNum MENU_BTN_EDGE = Create("Textures/UI/button/button_edge");
        public static readonly TexNum MENU_BTN_INNER = Create("Textures/UI/button/button_inner");
        public static readonly TexNum MENU_BTN_BORDER = Create("Textures/UI/button/button_border");
        /// <summary>
        /// Slider pieces take ids 120 to 122.
        /// </summary>
        public static readonly TexNum MENU_SLIDER_POS = Create("Textures/UI/slider_pos");
        public static readonly TexNum MENU_SLIDER_EDGE = Create("Textures/UI/slider_edge");
        public static readonly TexNum MENU_SLIDER_LINE = Create("Textures/UI/slider_line");
        /// <summary>
        /// Ids 123 and 124 close the menu group.
        /// </summary>
        public static readonly TexNum MENU_LOCKED = Create("Textures/UI/locked");
        public static readonly TexNum MENU_WARNING = Create("Textures/UI/warning");

        /// <summary>
        /// PIXEL is the last entry with id 125, so Amount returns 126 once static initialisation
        /// has finished.
        /// </summary>
        public static readonly TexNum PIXEL = Create("Textures/pixel");
        /// <summary>
        /// Looks up by list position, which equals the id. List indexing throws
        /// ArgumentOutOfRangeException for i outside 0 to Amount() - 1.
        /// </summary>
        public static TexNum GetTexNum(int i)
        {
            return tex_nums.ElementAt(i);
        }

        /// <summary>
        /// Number of registered entries; valid ids run from 0 to Amount() - 1.
        /// </summary>
        public static int Amount()
        {
            return tex_nums.Count;
        }


        /// <summary>
        /// Id assigned by Create; it is also the entry's position in tex_nums.
        /// </summary>
        private int index;
        /// <summary>
        /// Asset path exactly as passed to Create; no shown entry includes a file extension.
        /// </summary>
        private string path;
        /// <summary>
        /// The only way to make an entry. It takes count_nums as the id, then increments it and
        /// appends the entry, so ids and list positions stay in step.
        /// </summary>
        private static TexNum Create(string path)
        {
            // The id is read before the increment, so the first call yields 0 and the second
            // yields 1.
            TexNum ret = new TexNum(count_nums, path);
            count_nums++;
            tex_nums.Add(ret);
            return ret;
        }

        /// <summary>
        /// Private, so every instance comes from Create and is registered in tex_nums.
        /// </summary>
        private TexNum(int index, string path)
        {
            this.index = index;
            this.path = path;
        }

        /// <summary>
        /// Depends only on declaration order, not on the path, so two entries with the same path
        /// would still get different ids.
        /// </summary>
        public int GetId()
        {
            return this.index;
        }

        /// <summary>
        /// Returns the path stored at creation; nothing here changes it afterwards.
        /// </summary>
        public string GetPath()
        {
            return this.path;
        }
    }
}
