/*
 * Base for menu items; both hooks do nothing unless overridden.
 */
namespace PelveVio.Classes.Menu
{
    abstract class MenuElement
    {
        public virtual void Update()
        {}

        public virtual void Draw()
        {}
    }
}
