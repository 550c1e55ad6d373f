/*
 * Clickable menu button drawn from three stretched textures with centred text. Update converts the
 * mouse position into game coordinates with the game's screen offset and scale, and sets hovered
 * when that point lies inside the button's box. It runs the action when the left button is let go
 * over the button after a pressed frame. Draw uses hovered together with the selected condition to
 * pick the inner tint. While visible is false, both methods do nothing and hovered keeps its last
 * value.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PelveVio.Classes.Menu
{
    class Button : MenuElement
    {
        private int pos_x;
        private int pos_y;
        private int size;
        FontNum font = FontNum.BLOCKS;
        private Color color;
        private string text;
        private ShootGame game;
        private bool hovered;
        private Action action;
        /// <summary>
        /// Starts as a lambda that returns false; WithSelectedCondition swaps in the caller's
        /// check.
        /// </summary>
        private Func<bool> IsSelected;
        /// <summary>
        /// Left-button state recorded at the end of the previous Update.
        /// </summary>
        private bool was_pressed;

        static readonly Color hovered_color = new Color(0.55f, 0.55f, 0.55f);
        public bool visible = true;


        public Button(int pos_x, int pos_y, int size, Color color, string text, ShootGame game, Action action)
        {
            this.pos_x = pos_x;
            this.pos_y = pos_y;
            this.size = size;
            this.color = color;
            this.text = text;
            this.game = game;
            this.action = action;
            this.IsSelected = () => { return false; };
        }

        /// <summary>
        /// Returns the same button so the call can be chained onto the constructor.
        /// </summary>
        public Button WithSelectedCondition(Func<bool> IsSelected)
        {
            this.IsSelected = IsSelected;
            return this;
        }

        /// <summary>
        /// The inner fill is grey when exactly one of hovered and selected holds, so a selected
        /// button shows grey at rest and white under the mouse.
        /// </summary>
        public override void Draw()
        {
            if (!visible)
                return;
            //Center_MIDDLE
            game.DrawTexture(TexNum.MENU_BTN_INNER, new Vector2(pos_x + 4, pos_y + 4), (hovered != IsSelected()) ? hovered_color : Color.White, 0, new Vector2(0, 0), new Vector2(size - 8, 2), SpriteEffects.None);

            //Center_EDGE
            game.DrawTexture(TexNum.MENU_BTN_EDGE, new Vector2(pos_x, pos_y), color, 0, new Vector2(0, 0), new Vector2(2), SpriteEffects.None);
            // Mirrored copy of the left edge placed 12 units before the right end; for example,
            // size 200 at x 100 puts it at 288.
            game.DrawTexture(TexNum.MENU_BTN_EDGE, new Vector2(pos_x + size - 12, pos_y), color, 0, new Vector2(0, 0), new Vector2(2), SpriteEffects.FlipHorizontally);

            //Top_BORDER | Bottom_BORDER
            game.DrawTexture(TexNum.MENU_BTN_BORDER, new Vector2(pos_x + 10, pos_y), color, 0, new Vector2(0, 0), new Vector2(size - 20, 2), SpriteEffects.None);

            //TEXT
            game.DrawString(font, text, new Vector2(pos_x + size / 2, pos_y + 37), Color.Black, 0f, Fonts.MeasureString(font, text) / 2f, 0.9f, SpriteEffects.None);
        }

        public override void Update()
        {
            if (!visible)
                return;
            // Converts window pixels to game units: with offset 40 and scale 2, a mouse x of 440
            // gives (440 - 40) / 2 = 200.
            int mouse_x = (int)((Mouse.GetState().Position.X - game.screenOffset.X) / game.screen_scale);
            int mouse_y = (int)((Mouse.GetState().Position.Y - game.screenOffset.Y) / game.screen_scale);
            // Strict comparisons leave the border pixels outside; the box is size wide and 78
            // high.
            hovered = (mouse_x > pos_x && mouse_x < pos_x + size && mouse_y > pos_y && mouse_y < pos_y + 78);
            // Fires on the frame the button is released while hovered. was_pressed ignores
            // position, so a press that began outside the box still fires if it is released
            // inside, and releasing outside does nothing.
            if(hovered && was_pressed)
                if(Mouse.GetState().LeftButton == ButtonState.Released)
                    action();
            // Set after the click check so the next frame compares against this one.
            was_pressed = Mouse.GetState().LeftButton == ButtonState.Pressed;
        }
    }
}
