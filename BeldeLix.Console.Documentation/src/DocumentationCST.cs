namespace BeldeLix.Console.Documentation
{
	/// <summary>
	/// Constante du module Documentation
	/// </summary>
	public static class DocumentationCST
	{
		/// <summary>
		/// Clé d'activation du module Documentation
		/// </summary>
		public static readonly string CST_MODULE_DOC_ENABLED_KEY = "config.{0}.module.enabled";
		/// <summary>
		/// Clé du fichier de dictionnaire de documentation
		/// </summary>
		public static readonly string CST_MODULE_DICTIONARY_DOCUMENTATION_KEY = "config.{0}.resources.dictionary.documentation";
		/// <summary>
		/// Valeur par défaut du fichier de dictionnaire de documentation
		/// </summary>
		public static readonly string CST_DEFAULT_DICTIONARY_DOCUMENTATION_FILE = "doc_dict.xml";
		/// <summary>
		/// Clé de désactivation du bouton de réinitialisation du module de documentation
		/// </summary>
		public static readonly string CST_MODULE_DOC_FORCERESET_ENABLED_KEY = "config.{0}.configuration.resetenabled";
	}
}
