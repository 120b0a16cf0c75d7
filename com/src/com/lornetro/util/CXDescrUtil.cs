/*
 * Builds plain-text descriptions in StringBuilders: labelled values written as lib=[value] and
 * joined by " - ", banner titles and subtitles, and indented copies of multi-line text. Most
 * static helpers accept a null buffer, create one through descrCheckBuffer and return the buffer,
 * so calls can be chained and the result must be taken from the return value. An instance
 * describes itself through toString, which calls descrToString, which calls descrToBuilder(null),
 * so a subclass that overrides descrToBuilder changes all three. The static constructor builds the
 * rule strings iq, ir and iu, which the title helpers reuse.
 */
namespace com.lornetro.util
{
	using global::java.lang;
	using global::java.lang.reflect;
	using global::java.util;
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;

	public class CXDescrUtil : Object, IXDescriber
	{
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void iv()
		{
		}

		protected internal const string DESCR_CHAR_TITLE = "*";

		/// <summary>
		/// Title rule, set once in the static constructor to CXStringUtils.strFromChar('*', 100)
		/// followed by "\n"; written before and after a title's text.
		/// </summary>
		internal static string iq;

		/// <summary>
		/// Built from CXStringUtils.strFromChar('-', 20) with no newline, so subtitle text can
		/// follow it on the same line.
		/// </summary>
		internal static string ir;

		/// <summary>
		/// The same dash run as ir plus "\n"; it closes a subtitle line.
		/// </summary>
		internal static string iu;

		public const string DESCR_STD_INDENT = "   ";

		public const char DESCR_VALUE_END = ']';

		public const string DESCR_VALUE_BEGIN = "=[";

		public const string DESCR_VALUE_SEP = " - ";

		public const char DESCR_NEWLINE = '\n';

		public const string DESCR_NEWLINE_STR = "\n";

		public const char DESCR_SPACE = ' ';

		public const string EMPTY_STR = "";

		public const string TOKEN_NEWLINE = "\r\n";

		public const string DESCR_NONE = "None";

		public const string DESCR_NULL = "Null";

		[Modifiers(Modifiers.Protected | Modifiers.Static | Modifiers.Final)]
		protected internal static string DESCR_STR_TITLE
		{
			[HideFromJava]
			get
			{
				return iq;
			}
		}

		[Modifiers(Modifiers.Protected | Modifiers.Static | Modifiers.Final)]
		protected internal static string DESCR_STR_SUBTITLE1
		{
			[HideFromJava]
			get
			{
				return ir;
			}
		}

		[Modifiers(Modifiers.Protected | Modifiers.Static | Modifiers.Final)]
		protected internal static string DESCR_STR_SUBTITLE2
		{
			[HideFromJava]
			get
			{
				return iu;
			}
		}

		[LineNumberTable(7)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXDescrUtil()
		{
		}

		[LineNumberTable(32)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string descrToString()
		{
			// Passing null makes descrToBuilder supply a fresh buffer; the base version appends
			// nothing, so the base descrToString returns "".
			return descrToBuilder(null).toString();
		}

		[LineNumberTable(37)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder descrToBuilder(StringBuilder aSB)
		{
			// A new buffer starts with capacity 1024; a caller's buffer is returned as is, so
			// overrides should append into aSB and return it.
			return (aSB != null) ? aSB : new StringBuilder(1024);
		}

		[LineNumberTable(42)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return descrToString();
		}

		[LineNumberTable(47)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string descrClassName()
		{
			// Uses the runtime class, so a subclass reports its own simple name without overriding
			// this.
			return Object.instancehelper_getClass(this).getSimpleName();
		}

		[LineNumberTable(54)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrCheckBuffer(StringBuilder aSB)
		{
			// Null guard shared by the static helpers: a null argument gets a new default-capacity
			// buffer that the caller sees only through the return value, because the caller's
			// variable still holds null.
			return (aSB != null) ? aSB : new StringBuilder();
		}

		[LineNumberTable(59)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddText(StringBuilder aBuff, StringBuilder atext)
		{
			return descrCheckBuffer(aBuff).append(atext);
		}

		[LineNumberTable(64)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddText(StringBuilder aBuff, string atext)
		{
			return descrCheckBuffer(aBuff).append(atext);
		}

		[LineNumberTable(69)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddLineIndent(StringBuilder aBuff, string aLine, string aIndent)
		{
			// aBuff is used directly before any null check, so this overload needs a non-null
			// buffer, unlike descrAddLine.
			return descrAddLine(aBuff.append(aIndent), aLine);
		}

		[LineNumberTable(74)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddLine(StringBuilder aBuff)
		{
			return descrCheckBuffer(aBuff).append('\n');
		}

		[LineNumberTable(79)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddLine(StringBuilder aBuff, StringBuilder aLine)
		{
			return descrCheckBuffer(aBuff).append(aLine).append('\n');
		}

		[LineNumberTable(84)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddLine(StringBuilder aBuff, string aLine)
		{
			return descrCheckBuffer(aBuff).append(aLine).append('\n');
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(89)]
		public static StringBuilder descrAddLine(StringBuilder aBuff, string aLib, string aValue)
		{
			// Separator and brackets come from descrAddProp; the trailing '\n' means the next
			// property written to this buffer starts without " - ".
			return descrAddProp(aBuff, aLib, aValue).append('\n');
		}

		[LineNumberTable(94)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddLineIndent(StringBuilder aBuff, string aLib, string aValue, string aIndent)
		{
			// As with the other indent overload, aBuff must be non-null because the indent is
			// appended before the null check.
			return descrAddLine(aBuff.append(aIndent), aLib, aValue);
		}

		[LineNumberTable(new byte[]
		{
			159,
			118,
			161,
			67
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddLine(StringBuilder aBuff, string aLib, bool aValue)
		{
			// The typed overloads convert through String.valueOf, e.g. true becomes "true" and 42
			// becomes "42", and then share the string path.
			return descrAddLine(aBuff, aLib, global::java.lang.String.valueOf(aValue));
		}

		[LineNumberTable(104)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddLine(StringBuilder aBuff, string aLib, int aValue)
		{
			return descrAddLine(aBuff, aLib, global::java.lang.String.valueOf(aValue));
		}

		[LineNumberTable(109)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddLine(StringBuilder aBuff, string aLib, long aValue)
		{
			return descrAddLine(aBuff, aLib, global::java.lang.String.valueOf(aValue));
		}

		[LineNumberTable(114)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddLine(StringBuilder aBuff, string aLib, double aValue)
		{
			return descrAddLine(aBuff, aLib, global::java.lang.String.valueOf(aValue));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			113,
			162,
			104,
			110,
			100,
			151,
			112,
			108,
			127,
			4,
			127,
			11
		})]
		public static StringBuilder descrAddProp(StringBuilder aBuff, string aLib, string aValue)
		{
			StringBuilder stringBuilder = descrCheckBuffer(aBuff);
			// A separator is needed only when the buffer already holds text that does not end a
			// line. Example: with "a=[1]" in the buffer, adding ("b","2") gives "a=[1] - b=[2]";
			// with "a=[1]\n" it gives "a=[1]\nb=[2]".
			int needSeparator = !(stringBuilder.length() == 0) ? 1 : 0;
			if (needSeparator != 0)
			{
				needSeparator = ((stringBuilder.charAt(stringBuilder.length() - 1) != '\n') ? 1 : 0);
			}
			if (needSeparator != 0)
			{
				stringBuilder.append(" - ");
			}
			// A null or empty label gives a bare "[value]"; a null value renders as empty brackets
			// in both branches, e.g. ("x", null) gives "x=[]".
			if (aLib == null || global::java.lang.String.instancehelper_isEmpty(aLib))
			{
				stringBuilder.append('[').append(aValue ?? "").append(']');
			}
			else
			{
				stringBuilder.append(aLib).append("=[").append(aValue ?? "")
					.append(']');
			}
			return stringBuilder;
		}

		[LineNumberTable(new byte[]
		{
			159,
			139,
			98,
			121,
			111
		})]
		static CXDescrUtil()
		{
			// Runs once before first use, so the title helpers can rely on iq, ir and iu being
			// set.
			iq = global::java.lang.String.instancehelper_concat(CXStringUtils.strFromChar('*', 100), "\n");
			ir = CXStringUtils.strFromChar('-', 20);
			iu = global::java.lang.String.instancehelper_concat(CXStringUtils.strFromChar('-', 20), "\n");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			109,
			97,
			67
		})]
		public static StringBuilder descrAddProp(StringBuilder aBuff, string aLib, char aValue)
		{
			// A char becomes a one-character string, e.g. ('c', 'Y') gives "c=[Y]".
			return descrAddProp(aBuff, aLib, global::java.lang.String.valueOf(aValue));
		}

		[LineNumberTable(new byte[]
		{
			159,
			108,
			129,
			67
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddProp(StringBuilder aBuff, string aLib, bool aValue)
		{
			return descrAddProp(aBuff, aLib, global::java.lang.String.valueOf(aValue));
		}

		[LineNumberTable(143)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddProp(StringBuilder aBuff, string aLib, long aValue)
		{
			return descrAddProp(aBuff, aLib, global::java.lang.String.valueOf(aValue));
		}

		[LineNumberTable(148)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddProp(StringBuilder aBuff, string aLib, double aValue)
		{
			return descrAddProp(aBuff, aLib, global::java.lang.String.valueOf(aValue));
		}

		[LineNumberTable(153)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddTitle(string aTitle)
		{
			return descrAddTitle(null, aTitle);
		}

		[LineNumberTable(new byte[]
		{
			159,
			103,
			162,
			114,
			127,
			28
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddTitle(StringBuilder aBuff, string aTitle)
		{
			// The rule is always written first, so a null or empty title yields one rule line
			// (this is how descrAddTitleLine works). For "main" the result is the rule, "*
			// MAIN\n", then the rule again; the upper-casing uses the default locale.
			StringBuilder stringBuilder = descrCheckBuffer(aBuff).append(iq);
			if (aTitle != null && global::java.lang.String.instancehelper_length(aTitle) != 0)
			{
				stringBuilder.append("*").append(' ').append(global::java.lang.String.instancehelper_toUpperCase(aTitle))
					.append('\n')
					.append(iq);
			}
			return stringBuilder;
		}

		[LineNumberTable(166)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddTitleLine(StringBuilder aBuff)
		{
			return descrAddTitle(aBuff, (string)null);
		}

		[LineNumberTable(new byte[]
		{
			159,
			100,
			162,
			114,
			108,
			127,
			4,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddSubTitle(StringBuilder aBuff, string aSubTitle)
		{
			// For "Cfg" this writes ir, " Cfg ", then iu, giving one line with dashes on both
			// sides of the text. For null or empty it writes ir then iu, a single dash line with
			// no gap.
			StringBuilder stringBuilder = descrCheckBuffer(aBuff).append(ir);
			if (aSubTitle != null && global::java.lang.String.instancehelper_length(aSubTitle) != 0)
			{
				stringBuilder.append(' ').append(aSubTitle).append(' ')
					.append(iu);
			}
			else
			{
				stringBuilder.append(iu);
			}
			return stringBuilder;
		}

		[LineNumberTable(180)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddSubTitleLine(StringBuilder aBuff)
		{
			return descrAddSubTitle(aBuff, null);
		}

		[LineNumberTable(new byte[]
		{
			159,
			96,
			98,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddIndent(string aToIndent)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// A null text yields an empty new buffer rather than a null result.
			return (aToIndent != null) ? descrAddIndent(stringBuilder, aToIndent, (string)null) : stringBuilder;
		}

		[LineNumberTable(191)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddIndent(StringBuilder aToBuff, string aToIndent)
		{
			// For null text aToBuff is returned untouched, and may itself be null.
			return (aToIndent != null) ? descrAddIndent(aToBuff, aToIndent, null) : aToBuff;
		}

		[LineNumberTable(196)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddIndent(StringBuilder aToBuff, StringBuilder aToIndentBuff)
		{
			// The indent text comes from calling ToString on aToIndentBuff, so that argument must
			// be non-null.
			return descrAddIndent(aToBuff, ((object)aToIndentBuff).ToString(), null);
		}

		[LineNumberTable(201)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddIndent(StringBuilder aToBuff, StringBuilder aToIndentBuff, string aIndent)
		{
			return descrAddIndent(aToBuff, ((object)aToIndentBuff).ToString(), aIndent);
		}

		[LineNumberTable(new byte[]
		{
			159,
			91,
			130,
			109,
			109,
			108,
			110,
			105,
			157
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StringBuilder descrAddIndent(StringBuilder aToBuff, string aToIndentBuff, string aIndent)
		{
			// A null indent falls back to the three-space standard indent; an empty-string indent
			// is kept and gives no indentation.
			string indent = aIndent ?? "   ";
			StringBuilder stringBuilder = aToBuff ?? new StringBuilder();
			if (aToIndentBuff != null && global::java.lang.String.instancehelper_length(aToIndentBuff) != 0)
			{
				// StringTokenizer treats '\r' and '\n' as separate delimiters and skips empty
				// tokens, so CRLF pairs and blank lines disappear. Example: "a\r\n\r\nb" becomes "
				// a\n   b\n"; every output line ends in '\n', even when the input had no final
				// newline.
				StringTokenizer stringTokenizer = new StringTokenizer(aToIndentBuff, "\r\n");
				while (true)
				{
					if (!stringTokenizer.hasMoreTokens())
					{
						break;
					}
					stringBuilder.append(indent).append(stringTokenizer.nextToken())
						.append('\n');
				}
			}
			return stringBuilder;
		}
	}
}
