using System;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.swing.text;

namespace com.lornetro.gui.dialog
{
	[Serializable]
	[SourceFile("CDialogHistory.java")]
	internal class CHistoryScrollableTextPane : global::com.lornetro.gui.CScrollableTextPane
	{
		/// <summary>
		/// Passes true to the base pane; its meaning lies in that class.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 118, 66, 106})]
		internal CHistoryScrollableTextPane()
			: base(true)
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 117, 130, 136, 115, 108, 108, 104, 140, 115, 108, 140, 115, 108, 140})]
		protected internal override Style initStyles()
		{
			// The three levels derive from the base style, not from each other, so each inherits
			// only base settings.
			Style style = base.initStyles();
			Style style2 = this.pDoc.addStyle("level_0", style);
			StyleConstants.setForeground(style2, java.awt.Color.black);
			// Level 0 is bold, indented 3 and spaced 10 above, marking the start of a history
			// entry.
			StyleConstants.setLeftIndent(style2, 3f);
			StyleConstants.setBold(style2, true);
			StyleConstants.setSpaceAbove(style2, 10f);
			Style style3 = this.pDoc.addStyle("level_1", style);
			StyleConstants.setForeground(style3, java.awt.Color.blue);
			// Levels 1 and 2 use negative indents, -2 and -4, relative to the base style.
			StyleConstants.setLeftIndent(style3, -2f);
			Style style4 = this.pDoc.addStyle("level_2", style);
			StyleConstants.setForeground(style4, java.awt.Color.darkGray);
			StyleConstants.setLeftIndent(style4, -4f);
			return style;
		}

		[HideFromJava]
		protected CHistoryScrollableTextPane(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		private const long serialVersionUID = 3906925677566768944L;

		/// <summary>
		/// These names must match the strings given to addStyle in initStyles.
		/// </summary>
		internal const string STYLE_RETRAIT_0 = "level_0";

		internal const string STYLE_RETRAIT_1 = "level_1";

		internal const string STYLE_RETRAIT_2 = "level_2";
	}
}
