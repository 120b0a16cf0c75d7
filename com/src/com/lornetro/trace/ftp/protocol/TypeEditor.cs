/*
 * Property editor that limits a value to the strings ASCII and BINARY. getTags offers both
 * choices, setAsText accepts only those exact spellings, and getAsText reports the stored value
 * back as one of them.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.lornetro.trace.ftp.protocol
{
	public class TypeEditor : java.beans.PropertyEditorSupport
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TypeEditor()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getAsText()
		{
			// Any stored value other than ASCII is displayed as BINARY.
			if (java.lang.String.instancehelper_equals((string)getValue(), "ASCII"))
			{
				return "ASCII";
			}
			return "BINARY";
		}

		public override string[] getTags()
		{
			string[] tags = new string[2];
			tags[0] = "ASCII";
			tags[1] = "BINARY";
			return tags;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setAsText(string text)
		{
			if (java.lang.String.instancehelper_equals(text, "ASCII"))
			{
				setValue("ASCII");
			}
			else if (java.lang.String.instancehelper_equals(text, "BINARY"))
			{
				setValue("BINARY");
			}
			else
			{
				// Matching is case-sensitive, so text such as "ascii" is rejected and the current
				// value stays unchanged.
				throw new java.lang.IllegalArgumentException(text);
			}
		}
	}
}
