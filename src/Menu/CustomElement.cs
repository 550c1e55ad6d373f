/*
 * Menu element that forwards Update and Draw to two delegates given at construction, so a page can
 * add its own behaviour without a new subclass.
 */
using System;

namespace PelveVio.Classes.Menu
{
    class CustomElement : MenuElement
    {
        private Action UpdateAction;
        private Action DrawAction;

        public CustomElement(Action Update, Action Draw)
        {
            this.UpdateAction = Update;
            this.DrawAction = Draw;
        }

        public override void Update()
        {
            UpdateAction();
        }
        public override void Draw()
        {
            DrawAction();
        }
    }
}
