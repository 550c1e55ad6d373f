/*
 * Names the menu pages. A default-initialised value is MAIN.
 */
namespace PelveVio.Classes.Menu
{
	enum PageEnum
	{
		MAIN, OPTIONS, BUILDER, CREDITS, RESET_DATA
	}
}
