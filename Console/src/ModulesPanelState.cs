namespace BeldeLix.Console
{
	/// <summary>
	/// Définition des différents types de positionnement que peut prendre le composant
	/// de module 
	/// </summary>
	public enum ModulesPanelState
	{
		/// <summary>
		/// Whether the module component is shown split or as a single pane.
		/// </summary>
		Splitted,
		Single
    }
}
