/*
 * Handles a properties-style text file stored as ISO-8859-1, escaping characters that encoding
 * cannot hold. On write, each char above 255 becomes a backslash escape carrying its decimal code.
 * On readAll and readLine, such escapes are turned back into chars. The count helpers let each
 * conversion return the input unchanged when there is nothing to convert. Every constructor calls
 * myInit after the base constructor, so the encoding is set before any read or write.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.lornetro.util
{
	[Serializable]
	public class CXFileProperties : CXFileText
	{
		private const long serialVersionUID = 3258688827626239288L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 130, 66, 99, 104, 99, 133, 143,
			133, 135
		})]
		private static int countUnicodeChar(string aText)
		{
			int count = 0;
			int length = java.lang.String.instancehelper_length(aText);
			for (int i = 0; i < length; i++)
			{
				// Tests UTF-16 code units, so a char from a surrogate pair counts once for each of
				// its two halves.
				if (java.lang.String.instancehelper_charAt(aText, i) > '\u00ff')
				{
					count++;
				}
			}
			return count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 126, 162, 99, 104, 99, 229, 69,
			159, 11, 101, 133, 135
		})]
		private static int countUnicodeEscapes(string aText)
		{
			int count = 0;
			int length = java.lang.String.instancehelper_length(aText);
			for (int i = 0; i < length; i++)
			{
				// An escape needs a backslash, a 'u' and four digits, so at least five characters
				// must follow the backslash. A 'U' escape has five digits.
				if (java.lang.String.instancehelper_charAt(aText, i) == '\\'
					&& i + 5 < length
					&& java.lang.String.instancehelper_charAt(aText, i + 1) == 'u'
					&& nextFourCharAreDigits(aText, i + 1))
				{
					count++;
					i += 5;
				}
				else if (java.lang.String.instancehelper_charAt(aText, i) == '\\'
					&& i + 6 < length
					&& java.lang.String.instancehelper_charAt(aText, i + 1) == 'U'
					&& nextFourCharAreDigits(aText, i + 1)
					&& java.lang.Character.isDigit(java.lang.String.instancehelper_charAt(aText, i + 6)))
				{
					count++;
					// This skips seven chars, the backslash, 'U' and five digits.
					i += 6;
				}
			}
			return count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 130, 101, 101, 143, 136, 112,
			135
		})]
		private static bool nextFourCharAreDigits(string aText, int aOffset)
		{
			int pos = aOffset + 1;
			int end = pos + 4;
			// If the text ends before four digits, this returns false without reading past the
			// end.
			int allDigits = ((end > java.lang.String.instancehelper_length(aText)) ? 0 : 1);
			while (pos < end && allDigits != 0)
			{
				// Once any char is not a digit, the flag drops to 0 and the loop ends.
				allDigits &= (java.lang.Character.isDigit(java.lang.String.instancehelper_charAt(aText, pos)) ? 1 : 0);
				pos++;
			}
			return allDigits != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 89, 66, 110 })]
		protected internal virtual void myInit()
		{
			// Properties content is read and written as ISO-8859-1, so only codes 0 to 255 are
			// stored directly.
			setDefaultEncoding(ENCODING_ISO_8859_1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(32)]
		private static bool containsUnicodeChar(string aText)
		{
			return countUnicodeChar(aText) > 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(40)]
		private static bool containsUnicodeEscapes(string aText)
		{
			return countUnicodeEscapes(aText) > 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 99, 130, 137, 163, 135, 104, 99,
			136, 201, 191, 5, 122, 199, 137, 170
		})]
		private string convertUnicodeEscapesToNonIso8859(string aText)
		{
			// If there are no escapes, the same string is returned and no builder is created.
			if (!containsUnicodeEscapes(aText))
			{
				return aText;
			}
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			int length = java.lang.String.instancehelper_length(aText);
			for (int i = 0; i < length; i++)
			{
				int ch = java.lang.String.instancehelper_charAt(aText, i);
				if (ch == 92 && i + 5 < length && java.lang.String.instancehelper_charAt(aText, i + 1) == 'u' && nextFourCharAreDigits(aText, i + 1))
				{
					stringBuilder.append((char)java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(aText, i + 2, i + 6)));
					i += 5;
				}
				else if (ch == 92 && i + 6 < length && java.lang.String.instancehelper_charAt(aText, i + 1) == 'U' && nextFourCharAreDigits(aText, i + 1)
					&& java.lang.Character.isDigit(java.lang.String.instancehelper_charAt(aText, i + 6)))
				{
					// "\U12345" parses "12345" as decimal and appends char 12345.
					stringBuilder.append((char)java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(aText, i + 2, i + 7)));
					i += 6;
				}
				else
				{
					// A backslash that does not start a complete escape, and every other char, is
					// copied unchanged.
					stringBuilder.append((char)ch);
				}
			}
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 107, 130, 137, 163, 135, 104, 99,
			133, 105, 137, 109, 210, 137, 167
		})]
		private string convertNonIso8859ToUnicodeEscapes(string aText)
		{
			if (!containsUnicodeChar(aText))
			{
				return aText;
			}
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			int length = java.lang.String.instancehelper_length(aText);
			for (int i = 0; i < length; i++)
			{
				int ch = java.lang.String.instancehelper_charAt(aText, i);
				// Chars 0 to 255 fit ISO-8859-1 and are copied as they are.
				if (ch > 255)
				{
					// The code is passed as a decimal number, so the reading side parses it back
					// as decimal. Four digits hold codes up to 9999; higher codes take five
					// digits after a 'U', so the four-digit escapes read as before.
					stringBuilder.append((ch > 9999) ? "\\U" : "\\u");
					stringBuilder.append(CXStringUtils.strAdjustRight(ch, (ch > 9999) ? 5 : 4));
				}
				else
				{
					stringBuilder.append((char)ch);
				}
			}
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 116, 162, 106, 103 })]
		public CXFileProperties(CXFile aFile)
			: base(aFile)
		{
			myInit();
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 113, 66, 107, 103 })]
		public CXFileProperties(CXFileDir aParentDir, string aFileName)
			: base(aParentDir, aFileName)
		{
			myInit();
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 111, 66, 106, 103 })]
		public CXFileProperties(string aFullPath)
			: base(aFullPath)
		{
			myInit();
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 109, 98, 107, 103 })]
		public CXFileProperties(string aParentDir, string aFileName)
			: base(aParentDir, aFileName)
		{
			myInit();
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(230)]
		public override string readAll()
		{
			// The whole text is decoded only after the base class has read it, so an escape
			// anywhere in the file is restored.
			return convertUnicodeEscapesToNonIso8859(base.readAll());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(248)]
		public override string readLine()
		{
			// Decoding applies to the returned line alone, so an escape is recognised only when it
			// lies whole within that line.
			return convertUnicodeEscapesToNonIso8859(base.readLine());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[] { 159, 74, 98, 112 })]
		public override void write(string aString)
		{
			// Encoding happens before the base write, so the file receives only chars up to 255,
			// with the other chars given as escapes.
			base.write(convertNonIso8859ToUnicodeEscapes(aString));
		}
	}
}
