/*
 * Holds the current page's elements and updates and draws them in list order each frame. LoadPage
 * empties the list and has the Pager fill it for the requested page.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveVio.Classes.Menu
{
    class Menu
    {
        public List<MenuElement> menu_elements = new List<MenuElement>();
        Pager pager;
        ShootGame game;

        public Menu(ShootGame game)
        {
            this.game = game;
            this.pager = new Pager(game, this);
        }

        public void Update()
        {
            // Count is read again on every pass, so an element added during this loop is also
            // updated in this frame.
            for (int i = 0; i < menu_elements.Count; i++)
            {
                menu_elements.ElementAt(i).Update();
            }
        }

        public void Draw()
        {
            for (int i = 0; i < menu_elements.Count; i++)
            {
                menu_elements.ElementAt(i).Draw();
            }
        }

        public void LoadPage(PageEnum page)
        {
            // Cleared first so the new page does not keep elements from the old one.
            this.menu_elements.Clear();
            this.pager.ApplyPage(page, this.menu_elements);
        }
    }
}
