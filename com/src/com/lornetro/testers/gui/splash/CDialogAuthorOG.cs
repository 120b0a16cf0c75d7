/*
 * Opens the author dialog. The constructor reads the current locale and the title stored under
 * KEY_TITLE_AUTHOR from the given CSplashResource and passes both to the CDialogAuthor
 * constructor. The class adds no fields and no behavior of its own.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.gui.dialog;

#pragma warning disable CS0109, CS1720





namespace com.lornetro.testers.gui.splash
{
	/// <summary>
	/// Adds nothing to CDialogAuthor; the serialization constructor hands all state to the base
	/// class.
	/// </summary>
	[Serializable]
	public class CDialogAuthorOG : CDialogAuthor
    {
        private const long serialVersionUID = 4051050778360035123L;

        public CDialogAuthorOG(CSplashResource aResources)
			: base(aResources.getCurrentLocale(), aResources.getTitle(CSplashResource.KEY_TITLE_AUTHOR))
		{
		}

        [HideFromJava]
		static CDialogAuthorOG()
		{
			CDialogAuthor.cv();
		}

		[HideFromJava]
		protected CDialogAuthorOG(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		[SpecialName]
		public static void el()
		{
		}
	}
}
