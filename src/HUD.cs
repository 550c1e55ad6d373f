using Microsoft.Xna.Framework;
using PelveVio.Classes.Menu;

namespace PelveVio.Classes
{
    /// <summary>
    /// Shows the score, the player's health and active power-ups during a run, and the pause and
    /// game over screens, whose button leads back to the main menu.
    /// </summary>
    class HUD
    {
        private ShootGame game;
        private Button menu_button;
        private FontNum font = FontNum.BLOCKS;

        public HUD(ShootGame game)
        {
            this.game = game;
            menu_button = new Button(610, 700, 700, Color.Gold, "Back to Main Menu", game, delegate () {
                game.OpenMainMenu();
            });
        }

        /// <summary>
        /// Runs on every tick, paused or not. The button only takes clicks while it is shown.
        /// </summary>
        public void Update()
        {
            if (game.paused || game.player.IsGone())
                menu_button.Update();
        }

        public void Draw()
        {
            Player player = game.player;
            // The colour ids follow RED, GREEN, BLUE: the player icons one apart, and the
            // power-up icons (star, bolt, shield) three apart.
            int color = (int)player.color;
            string score = game.waves.score.ToString();
            game.DrawString(font, score, new Vector2(1890, 20), Color.White, 0f, new Vector2(Fonts.MeasureString(font, score).X, 0), 1f);

            game.DrawTexture(TexNum.GetTexNum(TexNum.PLAYER_ICON_RED.GetId() + color), new Vector2(50, 45), 0f, 1.5f);
            Vector2 bar_origin = new Vector2(0, Textures.GetTexture(TexNum.HP_BAR).Height / 2f);
            game.DrawTexture(TexNum.HP_BAR, new Vector2(90, 45), Color.White, 0f, bar_origin, new Vector2(System.Math.Max(player.hp, 0) / Player.max_hp, 1));
            bool[] active = { player.star_item_active, player.bolt_item_active, player.shield_item_active };
            for (int i = 0; i < active.Length; i++)
            {
                if (active[i])
                    game.DrawTexture(TexNum.GetTexNum(TexNum.UI_ITEM_STAR_RED.GetId() + color * 3 + i), new Vector2(60 + 50 * i, 100), 0f, 1f);
            }

            if (player.IsGone())
            {
                DrawScreen("Game Over");
                string final_score = "Score: " + score;
                game.DrawString(font, final_score, new Vector2(960, 540), Color.White, 0f, Fonts.MeasureString(font, final_score) / 2, 1f);
            }
            else if (game.paused)
                DrawScreen("Paused");
        }

        /// <summary>
        /// Darkens the scene and draws the title and the menu button above it.
        /// </summary>
        private void DrawScreen(string title)
        {
            game.DrawTexture(TexNum.PIXEL, new Vector2(0, 0), Color.Black * 0.5f, 0f, Vector2.Zero, new Vector2(1920, 1080));
            game.DrawString(font, title, new Vector2(960, 380), Color.White, 0f, Fonts.MeasureString(font, title) / 2, 1.4f);
            menu_button.Draw();
        }
    }
}
