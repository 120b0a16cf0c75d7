/*
 * Binds the shared lookup of CResources to the dialog resource bundle and names the keys the
 * dialogs use. The three constructors differ only in how the language is chosen: a Locale, a
 * language string, or the base class default. CDialogText reads its title key "dialog.text" and
 * its button key "btn.close" through this class.
 */
using com.lornetro.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.gui.dialog
{
	public class CResourcesDialog : global::com.lornetro.util.CResources
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 134, 66, 111})]
		internal CResourcesDialog(global::java.util.Locale aLocale)
			: base("com.lornetro.gui.dialog.CDialog", aLocale)
		{
		}
		
		/// <summary>
		/// No language is given, so the choice is left to the base class.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 133, 98, 110})]
		internal CResourcesDialog()
			: base("com.lornetro.gui.dialog.CDialog")
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 136, 162, 111})]
		internal CResourcesDialog(string aLang)
			: base("com.lornetro.gui.dialog.CDialog", aLang)
		{
		}

		
		/// <summary>
		/// Bundle identifier passed to every constructor.
		/// </summary>
		internal const string RES_ID = "com.lornetro.gui.dialog.CDialog";
		
		internal const string KEY_TITLE_DLOG_TEXT = "dialog.text";
		
		internal const string KEY_TITLE_DLOG_ABOUT = "dialog.about";
		
		internal const string KEY_TITLE_DLOG_AUTHOR = "dialog.author";
		
		internal const string KEY_LABEL_ABOUT_COPYRIGHT = "about.copyright";
		
		internal const string KEY_LABEL_ABOUT_VERSION = "about.version";
		
		internal const string KEY_LABEL_ABOUT_BUILDDATE = "about.builddate";
		
		internal const string KEY_LABEL_ABOUT_BUILDNUM = "about.buildnum";
		
		/// <summary>
		/// CDialogText also uses this value as the literal button text when no resource value is
		/// available.
		/// </summary>
		internal const string KEY_LABEL_BTN_CLOSE = "btn.close";
	}
}
