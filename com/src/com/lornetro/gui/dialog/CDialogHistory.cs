namespace com.lornetro.gui.dialog
{
	/// <summary>
	/// Text dialog that shows a history: versions, their modifications and details, each level in
	/// its own style of CHistoryScrollableTextPane.
	/// </summary>
	[global::System.Serializable]
	public class CDialogHistory : CDialogText, global::com.lornetro.util.IHistoryHandler
	{
		public CDialogHistory(java.util.Locale aLocale, string aTitle)
			: base(aLocale, aTitle, null, new CHistoryScrollableTextPane())
		{
		}

		/// <summary>
		/// One entry of the history, at level LEVEL_VERSION, LEVEL_MODIF or LEVEL_DETAIL.
		/// </summary>
		public virtual void startElement(int aLevel, string aText)
		{
			this.pScrollableTextPane.appendText(aText, "level_" + aLevel);
		}

		public static void show(javax.swing.JFrame aFrame, java.util.Locale aLocale, string aTitle, global::com.lornetro.util.CHistory aHistory)
		{
			CDialogHistory cDialogHistory = new CDialogHistory(aLocale, aTitle);
			aHistory.parse(cDialogHistory);
			CDialogText.execModal(aFrame, cDialogHistory);
		}

		[IKVM.Attributes.HideFromJava]
		protected CDialogHistory(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
