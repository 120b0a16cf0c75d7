namespace com.lornetro.gui.dialog
{
	using IKVM.Attributes;

	/// <summary>
	/// Read-only text dialog about the author, opened from the about box. Its title falls back to
	/// the "dialog.author" resource.
	/// </summary>
	[global::System.Serializable]
	public class CDialogAuthor : CDialogText
	{
		public CDialogAuthor(java.util.Locale aLocale, string aTitle)
			: base(aLocale, (aTitle != null || aLocale == null) ? aTitle : new CResourcesDialog(aLocale).getTitle("dialog.author"))
		{
		}

		/// <summary>
		/// Makes sure the static part of the class is set up.
		/// </summary>
		public static void cv()
		{
		}

		[HideFromJava]
		protected CDialogAuthor(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
