/*
 * Declares two matching enums, each with Module and Action members, one for menus and one for
 * toolbars.
 */
namespace BeldeLix.Console
{
	#region Modules menu/toolbar definitions
	public enum ConsoleMenuType
	{
		Module,
		Action
	}

	public enum ConsoleToolBarType
	{
		Module,
		Action
	}

	#endregion
}
