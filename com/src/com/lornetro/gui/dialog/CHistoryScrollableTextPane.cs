/*
 * Text pane variant that registers three extra indentation styles on top of the base pane's style
 * set. initStyles extends the inherited styles rather than replacing them. The three name
 * constants hold the names under which those styles are registered.
 */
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
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 118, 66, 106})]
		internal CHistoryScrollableTextPane()
			: base(true)
		{
		}
		
		/// <summary>
		/// Each new style takes the base style as its parent, so it inherits anything not set here.
		/// level_0 is black, bold, indented 3 points, with 10 points of space above; level_1 is
		/// blue and level_2 dark gray, with negative left indents of 2 and 4. The base style is
		/// returned unchanged, so the default stays the base class's.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 117, 130, 136, 115, 108, 108, 104, 140, 115, 108, 140, 115, 108, 140})]
		protected internal override Style initStyles()
		{
			Style baseStyle = base.initStyles();
			// pDoc is the document inherited from the base class; addStyle registers each style
			// there under its name.
			Style level0Style = this.pDoc.addStyle("level_0", baseStyle);
			StyleConstants.setForeground(level0Style, java.awt.Color.black);
			StyleConstants.setLeftIndent(level0Style, 3f);
			StyleConstants.setBold(level0Style, true);
			StyleConstants.setSpaceAbove(level0Style, 10f);
			Style level1Style = this.pDoc.addStyle("level_1", baseStyle);
			StyleConstants.setForeground(level1Style, java.awt.Color.blue);
			StyleConstants.setLeftIndent(level1Style, -2f);
			Style level2Style = this.pDoc.addStyle("level_2", baseStyle);
			StyleConstants.setForeground(level2Style, java.awt.Color.darkGray);
			StyleConstants.setLeftIndent(level2Style, -4f);
			return baseStyle;
		}

		[HideFromJava]
		protected CHistoryScrollableTextPane(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		private const long serialVersionUID = 3906925677566768944L;

		/// <summary>
		/// These values must match the names passed to addStyle in initStyles.
		/// </summary>
		internal const string STYLE_RETRAIT_0 = "level_0";

		internal const string STYLE_RETRAIT_1 = "level_1";

		internal const string STYLE_RETRAIT_2 = "level_2";
	}
}
