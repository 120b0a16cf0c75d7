namespace BeldeLix.Console.Components
{
	/// <summary>
	/// Entrées du menu principal de l'application
	/// </summary>
	public enum ConsoleMainMenuButtons
	{
		/// <summary>
		/// Identifiers of the entries in the application's main menu.
		/// </summary>
		CONSOLE,
		SETTINGS,
		QUIT,
		ACTION,
		VIEW,
		MODULE_VIEW,
		MODULE_SPLIT,
		MODULE_NOSPLIT,
		TOOLS,
		GLOBALTRACE,
		ACCOUNTS,
		HELP,
		CONSOLE_HELP,
		CONSOLE_HELPOFFLINE,
		CONSOLE_ABOUT
	}
}
