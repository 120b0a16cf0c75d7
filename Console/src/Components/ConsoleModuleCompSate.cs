namespace BeldeLix.Console.Components
{
	/// <summary>
	/// États possibles du composant de module
	/// </summary>
	public enum ConsoleModuleCompSate
	{
		/// <summary>
		/// Possible states of the module component.
		/// </summary>
		Open,
		Close,
		Inactive
	}
}
