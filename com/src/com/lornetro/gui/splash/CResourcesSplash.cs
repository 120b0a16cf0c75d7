/*
 * Binds CResources to the splash resource bundle for a given language string and names the keys
 * for the splash's author, email, web and version labels.
 */
using com.lornetro.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.gui.splash
{
	[SourceFile("CSplash.java")]
	internal class CResourcesSplash : global::com.lornetro.util.CResources
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 132, 98, 111})]
		internal CResourcesSplash(string aLang)
			: base("com.lornetro.gui.splash.CSplash", aLang)
		{
		}

		
		/// <summary>
		/// Bundle identifier passed to the base class.
		/// </summary>
		internal const string RES_ID = "com.lornetro.gui.splash.CSplash";
		
		internal const string KEY_LABEL_SPLASH_AUTHOR = "splash.author";
		
		internal const string KEY_LABEL_SPLASH_EMAIL = "splash.email";
		
		internal const string KEY_LABEL_SPLASH_URL = "splash.url";
		
		internal const string KEY_LABEL_SPLASH_VERSION = "splash.version";
	}
}
