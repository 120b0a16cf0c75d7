/*
 * Groups compile-time constants: single characters, the five XML markup characters, the entity
 * strings that escape them, an empty string and a non-breaking-space entity. C# copies const
 * values into callers, so changing one needs callers rebuilt.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

#pragma warning disable 109, 1591

namespace com.lornetro.util
{
	public abstract class CConstants : java.lang.Object
	{
		public const char CHAR_SLASH = '/';

		public const char CHAR_ZERO = '0';

		public const char CHAR_SPACE = ' ';

		/// <summary>
		/// CHAR_LT through CHAR_APOS pair in order with XML_LT through XML_APOS.
		/// </summary>
		public const char CHAR_LT = '<';

		public const char CHAR_GT = '>';

		public const char CHAR_AMP = '&';

		public const char CHAR_QUOT = '"';

		public const char CHAR_APOS = '\'';

		public const char CHAR_SEPARATOR = ';';

		public const string EMPTY = "";

		public const string XML_LT = "&lt;";

		public const string XML_GT = "&gt;";

		public const string XML_AMP = "&amp;";

		public const string XML_QUOT = "&quot;";

		public const string XML_APOS = "&apos;";

		public const string XML_NBSP = "&nbsp;";

		[LineNumberTable((ushort)11)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CConstants()
		{
		}
	}
}
