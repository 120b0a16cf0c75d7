namespace BeldeLix.Console.Components
{
	/// <summary>
	/// Boutons de la toolbar principale de l'application
	/// </summary>
	public enum ConsoleMainToolBarButtons
	{
		/// <summary>
		/// Values are toolbar positions; the gaps at 1, 4 and 8 leave room for separators.
		/// </summary>
		HOME = 0,
		MODULES = 2,
		MODULES_SPLIT = 3,
		SETTINGS = 5,
		GLOBALTRACE = 6,
		QUIT = 7,
		HELP = 9
	}
}
