/*
 * A resource holder for the splash tester that hands a fixed resource identifier and the caller's
 * language to the CResources base class, and names the lookup keys used for the main, history,
 * about and author titles.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.util;

#pragma warning disable CS0109, CS1720




namespace com.lornetro.testers.gui.splash
{
	public class CSplashResource : CResources
    {
        internal const string RES_ID = "com.lornetro.testers.gui.splash.CSplashTester";

        internal const string KEY_TITLE_MAIN = "mainframe";

        internal const string KEY_TITLE_HISTORY = "history";

        internal const string KEY_TITLE_ABOUT = "about";

        internal const string KEY_TITLE_AUTHOR = "author";

        [LineNumberTable(new byte[] { 159, 135, 98, 111 })]
        internal CSplashResource(string aLang) : base("com.lornetro.testers.gui.splash.CSplashTester", aLang)
        {
        }

        [HideFromJava]
		static CSplashResource()
		{
			CResources.ib();
		}

		[SpecialName]
		public static void em()
		{ }
	}
}
