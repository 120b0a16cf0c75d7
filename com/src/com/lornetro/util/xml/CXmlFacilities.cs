/*
 * Builds and reads XML as plain strings, using a real parser only in indentXml. Builders produce
 * tags with buildTagStart and buildTagEnd, escape text with stringToXmlValue, and wrap content
 * either escaped (genXmlOneTagFlow) or as ready-made markup (genXmlOneTag). buildXmlDocument then
 * adds a declaration and an optional root element. Readers find tags by text search:
 * extractXmlTagData returns the raw content between a start tag and the next end tag of that name,
 * and the typed extract methods unescape or parse it. An exception is written as an exc-prefixed
 * element by genXmlExceptionFlow and flattened back into labelled lines by
 * xmlExceptionFlowToString, and no mutable state is shared between calls.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using javax.xml;
using javax.xml.transform;
using javax.xml.transform.stream;

#pragma warning disable 1591

namespace com.lornetro.util.xml
{
	/// <summary>
	/// Holds only constants and static helpers, so the public constructor creates an object with no
	/// state.
	/// </summary>
	public class CXmlFacilities : Object
	{
		public const bool STANDALONE = true;

		/// <summary>
		/// Attribute text that genXmlExceptionFlow puts in the exc:exception start tag, binding the
		/// exc prefix used by the tag names below.
		/// </summary>
		public const string NAME_SPACE_EX = "xmlns:exc=\"http://com.lornetro.util.CXmlFacilities\"";

		/// <summary>
		/// Element names written by genXmlExceptionFlow and read back by xmlExceptionFlowToString.
		/// </summary>
		public const string TAG_EXCEPTION = "exc:exception";

		public const string TAG_CLASS = "exc:class";

		public const string TAG_WHY = "exc:why";

		public const string TAG_MESSAGE = "exc:mess";

		public const string TAG_STACK = "exc:stack";

		/// <summary>
		/// Attribute on the exc:stack element that holds the number of exc:level lines inside it.
		/// </summary>
		public const string TAG_STACK_NBLEVEL = "nblevel";

		/// <summary>
		/// Wraps one stack line, and its length also sizes the builder in genXmlStackFlow.
		/// </summary>
		public const string TAG_LEVEL = "exc:level";

		public const bool EMPTY_NODE = true;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(264)]
		public static string genXmlOneTagFlow(string aTagName, string aValue)
		{
			return CXmlFacilities.genXmlOneTagFlow(aTagName, null, aValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(94)]
		public static string genXmlStandAloneDocument(string aTagRacineName, string aContent)
		{
			// Writes a standalone declaration with no namespace attribute, and a null root name
			// leaves the content with no wrapping element.
			return CXmlFacilities.buildXmlDocument(true, aTagRacineName, null, aContent);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(321)]
		public static string genXmlOneAttribFlow(string aAttribName, string aValue)
		{
			// The value is escaped before quoting, so ("id", "a\"b") gives ` id="a&quot;b"` with a
			// leading space, and a null value gives ` id=""`.
			return CXmlFacilities.genXmlOneAttrib(aAttribName, CXmlFacilities.stringToXmlValue(aValue));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			73,
			162,
			109,
			103,
			111,
			110,
			110,
			138
		})]
		public static string genXmlOneTagFlow(string aTagName, string aListAttributs, string aValue)
		{
			string result;
			// A null or empty value yields a self-closing tag, so ("a", null, "") gives "<a/>"
			// while ("a", null, "x<y") gives "<a>x&lt;y</a>".
			if (aValue != null && java.lang.String.instancehelper_length(aValue) > 0)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.append(CXmlFacilities.buildTagStart(aTagName, aListAttributs));
				// Escaping here lets arbitrary text be placed in the element, unlike genXmlOneTag,
				// which copies its value unchanged.
				stringBuilder.append(CXmlFacilities.stringToXmlValue(aValue));
				stringBuilder.append(CXmlFacilities.buildTagEnd(aTagName));
				result = stringBuilder.toString();
			}
			else
			{
				result = CXmlFacilities.buildTagStart(aTagName, aListAttributs, true);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			55,
			66,
			109,
			103,
			111,
			105,
			110,
			138
		})]
		public static string genXmlOneTag(string aTagName, string aListAttributs, string aValue)
		{
			string result;
			// Same shape as genXmlOneTagFlow, but the value is copied without escaping, so
			// already-built child markup nests as real elements.
			if (aValue != null && java.lang.String.instancehelper_length(aValue) > 0)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.append(CXmlFacilities.buildTagStart(aTagName, aListAttributs));
				stringBuilder.append(aValue);
				stringBuilder.append(CXmlFacilities.buildTagEnd(aTagName));
				result = stringBuilder.toString();
			}
			else
			{
				result = CXmlFacilities.buildTagStart(aTagName, aListAttributs, true);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			11,
			162,
			140,
			100,
			40,
			159,
			8,
			98,
			132,
			110,
			100,
			110,
			100,
			110,
			100,
			110,
			100,
			110,
			132
		})]
		internal static char entity2Char(string aEntity)
		{
			// Maps one complete entity, including '&' and ';', to its character. Only decimal
			// numeric references are parsed, so "&#65;" gives 'A'. Anything unrecognised, such as
			// "&#x41;" or "&nbsp;", becomes '@'. The argument must have at least two characters.
			char result;
			if (java.lang.String.instancehelper_charAt(aEntity, 1) == '#')
			{
				try
				{
					// The substring drops the leading "&#" and the trailing ';', so "&#65;" parses
					// "65".
					result = (char)Integer.parseInt(java.lang.String.instancehelper_substring(aEntity, 2, java.lang.String.instancehelper_length(aEntity) - 1));
					return result;
				}
				catch (global::System.Exception ex)
				{
					// Only failures that map to a java.lang.Exception, such as a non-numeric
					// reference, fall through to '@'; anything else is rethrown.
					Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mappedEx == null)
					{
						throw;
					}
				}
				result = '@';
			}
			else
			{
				if (java.lang.String.instancehelper_equals(aEntity, "&lt;"))
				{
					result = '<';
				}
				else
				{
					if (java.lang.String.instancehelper_equals(aEntity, "&gt;"))
					{
						result = '>';
					}
					else
					{
						if (java.lang.String.instancehelper_equals(aEntity, "&amp;"))
						{
							result = '&';
						}
						else
						{
							if (java.lang.String.instancehelper_equals(aEntity, "&apos;"))
							{
								result = '\'';
							}
							else
							{
								if (java.lang.String.instancehelper_equals(aEntity, "&quot;"))
								{
									result = '"';
								}
								else
								{
									result = '@';
								}
							}
						}
					}
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(413)]
		public static string stringToXmlValue(string aValue)
		{
			return CXmlFacilities.stringToXmlValue(aValue, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			22,
			130,
			100,
			167,
			108,
			131,
			109,
			99,
			99,
			136,
			104,
			106,
			170,
			101,
			105,
			138,
			101,
			106,
			103,
			140,
			170,
			115,
			131,
			199,
			106,
			138
		})]
		public static string xmlValueToString(string aValue)
		{
			// Turns entity references back into characters, the reverse of stringToXmlValue. A
			// null input gives "". Input with no '&' is returned as the same instance, without
			// copying. For example, "a&lt;b&#233;" becomes "a<bé".
			string result;
			if (aValue == null)
			{
				result = "";
			}
			else
			{
				// Character code 38 is '&', and its absence means no entity is present.
				if (java.lang.String.instancehelper_indexOf(aValue, 38) == -1)
				{
					result = aValue;
				}
				else
				{
					int aCapacity = java.lang.String.instancehelper_length(aValue);
					StringBuilder stringBuilder = new StringBuilder(aCapacity);
					StringBuilder entityRef = null;
					int i = 0;
					int length = java.lang.String.instancehelper_length(aValue);
					while (i < length)
					{
						int ch = java.lang.String.instancehelper_charAt(aValue, i);
						if (ch == 38)
						{
							i++;
							// Collects one entity from '&' up to ';' so that entity2Char receives
							// the whole reference.
							entityRef = new StringBuilder(10);
							entityRef.append('&');
							while (i < length)
							{
								ch = java.lang.String.instancehelper_charAt(aValue, i);
								if (ch != 59)
								{
									entityRef.append((char)ch);
								}
								else
								{
									entityRef.append(';');
									// The break leaves i on the ';', and the outer increment then
									// steps past it, so scanning resumes after the entity.
									stringBuilder.append(CXmlFacilities.entity2Char(entityRef.toString()));
									break;
								}
								i++;
							}
						}
						else
						{
							stringBuilder.append((char)ch);
						}
						i++;
					}
					result = stringBuilder.toString();
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			114,
			129,
			67,
			104,
			105,
			104,
			119,
			100,
			108,
			106,
			106,
			106,
			100,
			106,
			106
		})]
		private static string buildXmlDocument(bool aStandAlone, string aTagRacineName, string aNameSpace, string aContent)
		{
			// The parts are built first so that their lengths can size the builder exactly.
			string declaration = CXmlFacilities.genXmlDeclaration(aStandAlone);
			// The namespace travels as the attribute list of the root start tag, and a null root
			// name makes both tags empty strings.
			string tagStart = CXmlFacilities.buildTagStart(aTagRacineName, aNameSpace);
			string tagEnd = CXmlFacilities.buildTagEnd(aTagRacineName);
			int aCapacity = java.lang.String.instancehelper_length(declaration) + java.lang.String.instancehelper_length(tagStart) + java.lang.String.instancehelper_length(tagEnd);
			// Example: declaration, "<r>" and "</r>" plus content "<a/>" give the exact final
			// length, so the builder never grows.
			if (aContent != null)
			{
				aCapacity += java.lang.String.instancehelper_length(aContent);
			}
			StringBuilder stringBuilder = new StringBuilder(aCapacity);
			stringBuilder.append(declaration);
			stringBuilder.append(tagStart);
			if (aContent != null)
			{
				stringBuilder.append(aContent);
			}
			stringBuilder.append(tagEnd);
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			110,
			129,
			67,
			108,
			109,
			109,
			120,
			110,
			100,
			121,
			110,
			120
		})]
		public static string genXmlDeclaration(bool aStandAlone)
		{
			StringBuilder stringBuilder = new StringBuilder(128);
			stringBuilder.append("<?xml ");
			stringBuilder.append("version=\"1.0\" ");
			// Example without standalone: `<?xml version="1.0" encoding="UTF-8"  ?>`, with two
			// spaces before "?>" because a trailing space is always followed by another.
			stringBuilder.append("encoding=\"").append("UTF-8").append('"').append(' ');
			if (aStandAlone)
			{
				// Only reached when aStandAlone is true, so the declaration either carries
				// standalone="yes" or omits the attribute.
				stringBuilder.append("standalone=\"").append(CXmlFacilities.genXmlStandAlone(aStandAlone)).append('"').append(' ');
			}
			stringBuilder.append(' ').append('?').append('>');
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(735)]
		public static string buildTagStart(string aTagName, string aListAttributs)
		{
			return CXmlFacilities.buildTagStart(aTagName, aListAttributs, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			206,
			162,
			100,
			103,
			111,
			125,
			40
		})]
		public static string buildTagEnd(string aTagName)
		{
			string result;
			if (aTagName == null)
			{
				result = "";
			}
			else
			{
				// The extra 3 covers '<', '/' and '>'.
				StringBuilder stringBuilder = new StringBuilder(java.lang.String.instancehelper_length(aTagName) + 3);
				stringBuilder.append('<').append('/').append(aTagName).append('>');
				result = stringBuilder.toString();
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159,
			106,
			65,
			67,
			100,
			135
		})]
		public static string genXmlStandAlone(bool aStandAlone)
		{
			string result;
			if (aStandAlone)
			{
				result = "yes";
			}
			else
			{
				result = "no";
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			89,
			66,
			141,
			104,
			144,
			177,
			105,
			105,
			140,
			45,
			38,
			136,
			201,
			104,
			127,
			0,
			135,
			110,
			38
		})]
		private static string genXmlStackFlow(string aStack)
		{
			// StringTokenizer skips empty tokens, so blank lines add neither a level element nor a
			// count.
			StringTokenizer stringTokenizer = new StringTokenizer(aStack, "\n");
			int lineCount = stringTokenizer.countTokens();
			// Example: TAG_LEVEL has 9 characters, giving 9*2+5 = 23, which is exactly
			// "<exc:level>" plus "</exc:level>" per line; escaping may still grow the builder.
			int lineOverhead = java.lang.String.instancehelper_length(CXmlFacilities.TAG_LEVEL) * 2 + 5;
			StringBuilder stringBuilder = new StringBuilder(java.lang.String.instancehelper_length(aStack) + lineCount * lineOverhead);
			while (stringTokenizer.hasMoreTokens())
			{
				string line = stringTokenizer.nextToken();
				// Each line loses its last character before being escaped, so a one-character line
				// becomes the self-closing "<exc:level/>".
				stringBuilder.append(CXmlFacilities.genXmlOneTagFlow(CXmlFacilities.TAG_LEVEL, java.lang.String.instancehelper_substring(line, 0, java.lang.String.instancehelper_length(line) - 1))).append('\n');
			}
			StringBuilder attributes = new StringBuilder();
			// nblevel comes from countTokens before the loop, so it equals the number of exc:level
			// elements written.
			attributes.append(CXmlFacilities.TAG_STACK_NBLEVEL).append("=\"").append(lineCount).append('"');
			// genXmlOneTag is used because the level elements are already markup and must not be
			// escaped again.
			return CXmlFacilities.genXmlOneTag(CXmlFacilities.TAG_STACK, attributes.toString(), stringBuilder.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(550)]
		public static string extractXmlTagValue(string aXmlFlow, string aTagName)
		{
			// A missing tag makes extractXmlTagData return null, which xmlValueToString turns into
			// "", so callers cannot tell missing from empty.
			return CXmlFacilities.xmlValueToString(CXmlFacilities.extractXmlTagData(aXmlFlow, aTagName));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			213,
			65,
			67,
			101,
			142,
			100,
			135,
			106,
			100,
			108,
			136,
			110,
			100,
			144,
			100,
			138,
			106
		})]
		public static string buildTagStart(string aTagName, string aListAttributs, bool aEmpty)
		{
			// Null and empty attribute lists are treated alike, so neither adds a space.
			bool hasAttributs = aListAttributs != null && java.lang.String.instancehelper_length(aListAttributs) > 0;
			string result;
			// A null tag name yields "" even when attributes are given, which is how callers
			// produce content with no wrapping element.
			if (aTagName == null)
			{
				result = "";
			}
			else
			{
				// The 2 covers '<' and '>', and the +1 below covers the separating space; the
				// optional '/' is not counted.
				int aCapacity = java.lang.String.instancehelper_length(aTagName) + 2;
				if (hasAttributs)
				{
					aCapacity += java.lang.String.instancehelper_length(aListAttributs) + 1;
				}
				StringBuilder stringBuilder = new StringBuilder(aCapacity);
				stringBuilder.append(CXmlFacilities.buildTagStartBegin(aTagName));
				if (hasAttributs)
				{
					stringBuilder.append(' ').append(aListAttributs);
				}
				if (aEmpty)
				{
					// Example: ("a", "x=\"1\"", true) gives `<a x="1"/>`, and with aEmpty false it
					// gives `<a x="1">`.
					stringBuilder.append('/');
				}
				stringBuilder.append('>');
				result = stringBuilder.toString();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			68,
			162,
			99,
			100,
			104,
			100,
			106,
			104,
			126,
			100,
			105,
			106
		})]
		public static string genXmlOneAttrib(string aAttribName, string aValue)
		{
			int capacity = 4;
			if (aAttribName != null)
			{
				// A non-null name replaces the starting value of 4 rather than adding to it, so
				// the builder may grow for the surrounding characters.
				capacity = java.lang.String.instancehelper_length(aAttribName);
			}
			if (aValue != null)
			{
				capacity += java.lang.String.instancehelper_length(aValue);
			}
			StringBuilder stringBuilder = new StringBuilder(capacity);
			// The result starts with a space so it can follow a tag name directly, and the value
			// is copied as given, unescaped.
			stringBuilder.append(' ').append(aAttribName).append('=').append('"');
			if (aValue != null)
			{
				stringBuilder.append(aValue);
			}
			stringBuilder.append('"');
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			36,
			65,
			67,
			100,
			135,
			200,
			109,
			131,
			104,
			106,
			109,
			100,
			121,
			140,
			143,
			159,
			18,
			109,
			131,
			109,
			131,
			109,
			131,
			109,
			131,
			109,
			131,
			202,
			138
		})]
		public static string stringToXmlValue(string aValue, bool aSevenBits)
		{
			// Escapes a value for use in text or attributes. A null value gives "". When
			// aSevenBits is set, every character outside 32..126 becomes a decimal reference, so
			// 'é' becomes "&#233;" and a newline becomes "&#10;". That keeps the output plain
			// ASCII. Otherwise those characters pass through unchanged. The five markup characters
			// are always replaced by named entities.
			string result;
			if (aValue == null)
			{
				result = "";
			}
			else
			{
				int length = java.lang.String.instancehelper_length(aValue);
				// Reserves about five percent extra for entities, so "a&b" (3 characters) starts
				// with capacity 3 and grows.
				StringBuilder stringBuilder = new StringBuilder(length + length / 20);
				for (int i = 0; i < length; i++)
				{
					int ch = java.lang.String.instancehelper_charAt(aValue, i);
					// Control characters below 32 and everything above '~' (126) are handled here,
					// before the markup check.
					if (ch < 32 || ch > 126)
					{
						if (aSevenBits)
						{
							// ch is an int, so append writes its decimal digits, giving "&#233;"
							// rather than the character itself.
							stringBuilder.append('&').append('#').append(ch).append(';');
						}
						else
						{
							stringBuilder.append((char)ch);
						}
					}
					else
					{
						// The codes are 34 '"', 38 '&', 39 '\'', 60 '<' and 62 '>', and every
						// other printable ASCII character is copied unchanged.
						switch (ch)
						{
						case 34:
							stringBuilder.append("&quot;");
							break;
						default:
							if (ch == 38)
							{
								stringBuilder.append("&amp;");
							}
							else if (ch != 39)
							{
								if (ch == 60)
								{
									stringBuilder.append("&lt;");
								}
								else if (ch != 62)
								{
									stringBuilder.append((char)ch);
								}
								else
								{
									stringBuilder.append("&gt;");
								}
							}
							else
							{
								stringBuilder.append("&apos;");
							}
							break;
						}
					}
				}
				result = stringBuilder.toString();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(589)]
		public static string extractXmlTagData(string aXmlFlow, string aTagName)
		{
			return CXmlFacilities.extractXmlTagData(aXmlFlow, aTagName, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			250,
			162,
			99,
			141,
			99,
			99,
			196,
			100,
			143,
			101,
			99,
			108,
			105,
			146,
			168,
			166,
			174,
			101,
			197,
			144,
			102,
			255,
			5,
			69,
			3,
			99,
			201
		})]
		public static string extractXmlTagData(string aXmlFlow, string aTagName, string aListAttrib)
		{
			string tagData = null;
			if (aXmlFlow != null && aTagName != null)
			{
				// The loop repeats the search until "<name" is followed by a space or '>', so
				// looking for "a" skips "<ab>" and also skips a self-closing "<a/>".
				bool nameEnded = false;
				int pos = 0;
				int charAfterName = 32;
				while (!nameEnded)
				{
					pos = java.lang.String.instancehelper_indexOf(aXmlFlow, CXmlFacilities.buildTagStartBegin(aTagName), pos);
					if (pos == -1)
					{
						break;
					}
					// Moves pos past '<' and the name. Example: in `<r><a x="1">v</a></r>` the
					// match at 3 gives pos 5, a space.
					pos += java.lang.String.instancehelper_length(aTagName) + 1;
					charAfterName = java.lang.String.instancehelper_charAt(aXmlFlow, pos);
					nameEnded = (charAfterName == 32 || charAfterName == 62);
				}
				if (pos > -1)
				{
					try
					{
						// When the name was followed by a space, the start tag ends at the next
						// '>', after its attributes.
						if (charAfterName != 62)
						{
							pos = java.lang.String.instancehelper_indexOf(aXmlFlow, ">", pos);
						}
						if (pos > -1)
						{
							pos++;
							// Content runs to the first end tag of that name, so nested elements
							// with the same name are not balanced. In the example this gives
							// substring(12, 13) = "v".
							int endTagPos = java.lang.String.instancehelper_indexOf(aXmlFlow, CXmlFacilities.buildTagEnd(aTagName), pos);
							if (endTagPos > -1)
							{
								tagData = java.lang.String.instancehelper_substring(aXmlFlow, pos, endTagPos);
							}
						}
					}
					catch (global::System.Exception ex)
					{
						Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
						if (mappedEx == null)
						{
							throw;
						}
						return Throwable.instancehelper_toString(mappedEx);
					}
				}
			}
			return tagData;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			208,
			162,
			100,
			103,
			111,
			112
		})]
		public static string buildTagStartBegin(string aTagName)
		{
			string result;
			if (aTagName == null)
			{
				result = "";
			}
			else
			{
				// The name is left open, with no '>', so matching can also accept tags that carry
				// attributes.
				StringBuilder stringBuilder = new StringBuilder(java.lang.String.instancehelper_length(aTagName) + 1);
				stringBuilder.append('<').append(aTagName);
				result = stringBuilder.toString();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			234,
			162,
			99,
			141,
			143,
			104,
			106,
			99,
			228,
			69,
			101,
			101,
			106,
			99,
			106,
			103,
			107,
			100,
			139,
			101,
			202
		})]
		public static string extractXmlTag(string aXmlFlow, string aTagName, int aPosStart)
		{
			string tag = null;
			if (aXmlFlow != null && aTagName != null)
			{
				// Unlike extractXmlTagData, nothing checks the character after the name, so "<ab"
				// also matches the name "a".
				int tagStart = java.lang.String.instancehelper_indexOf(aXmlFlow, CXmlFacilities.buildTagStartBegin(aTagName), aPosStart);
				if (tagStart > -1)
				{
					int pos = tagStart + java.lang.String.instancehelper_length(aTagName);
					// Double-quoted attribute values are tracked so that a '>' inside them does
					// not end the tag; single quotes are not tracked.
					bool inQuotes = false;
					bool closed = false;
					while (!closed)
					{
						pos++;
						// Reaching the end of the text without an unquoted '>' leaves closed false
						// and the result null.
						if (pos == java.lang.String.instancehelper_length(aXmlFlow))
						{
							break;
						}
						int ch = java.lang.String.instancehelper_charAt(aXmlFlow, pos);
						if (ch == 34)
						{
							if (!inQuotes)
							{
								inQuotes = true;
							}
							else
							{
								inQuotes = false;
							}
						}
						else
						{
							if (!inQuotes)
							{
								closed = (ch == 62);
							}
						}
					}
					if (closed)
					{
						// The substring stops before the '>', so `<a x="1>2">` yields `<a x="1>2"`
						// with the quoted '>' kept.
						tag = java.lang.String.instancehelper_substring(aXmlFlow, tagStart, pos);
					}
				}
			}
			return tag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(25)]
		public CXmlFacilities()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(47)]
		public static string genXmlDocument(string aContent)
		{
			// With no root name, the result is just the declaration followed by the content.
			string aTagRacineName = null;
			bool aStandAlone = false;
			string aNameSpace = null;
			return CXmlFacilities.buildXmlDocument(aStandAlone, aTagRacineName, aNameSpace, aContent);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(58)]
		public static string genXmlDocument(string aTagRacineName, string aContent)
		{
			bool aStandAlone = false;
			string aNameSpace = null;
			return CXmlFacilities.buildXmlDocument(aStandAlone, aTagRacineName, aNameSpace, aContent);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(71)]
		public static string genXmlDocument(string aTagRacineName, string aNameSpace, string aContent)
		{
			bool aStandAlone = false;
			return CXmlFacilities.buildXmlDocument(aStandAlone, aTagRacineName, aNameSpace, aContent);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(82)]
		public static string genXmlStandAloneDocument(string aContent)
		{
			// Standalone declaration followed directly by the content, with no root element.
			string aTagRacineName = null;
			string aNameSpace = null;
			return CXmlFacilities.buildXmlDocument(true, aTagRacineName, aNameSpace, aContent);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(107)]
		public static string genXmlStandAloneDocument(string aTagRacineName, string aNameSpace, string aContent)
		{
			return CXmlFacilities.buildXmlDocument(true, aTagRacineName, aNameSpace, aContent);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			104,
			162,
			99,
			111,
			101,
			112,
			101,
			111,
			114,
			167
		})]
		public static string insertXmlFirstInDoc(string aXmlDoc, string aXmlFlow)
		{
			string result = aXmlDoc;
			// Skips to just past the declaration's "?>", and the next '>' is taken as the end of
			// the root start tag.
			int insertPos = java.lang.String.instancehelper_indexOf(aXmlDoc, "?>") + 2;
			if (insertPos > -1)
			{
				insertPos = java.lang.String.instancehelper_indexOf(aXmlDoc, ">", insertPos) + 1;
				if (insertPos > -1)
				{
					// Example: `<?xml ... ?><r><a/></r>` with "<b/>" gives `<?xml ...
					// ?><r><b/><a/></r>`.
					result = new StringBuilder(java.lang.String.instancehelper_substring(aXmlDoc, 0, insertPos)).append(aXmlFlow).append(java.lang.String.instancehelper_substring(aXmlDoc, insertPos)).toString();
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			99,
			98,
			99,
			109,
			101,
			111,
			114,
			135
		})]
		public static string insertXmlLastInDoc(string aXmlDoc, string aXmlFlow)
		{
			string result = aXmlDoc;
			// The last "</" is taken as the root end tag, so the flow becomes the root's last
			// child; with no "</" the document is returned unchanged.
			int closeTagPos = java.lang.String.instancehelper_lastIndexOf(aXmlDoc, "</");
			if (closeTagPos > -1)
			{
				result = new StringBuilder(java.lang.String.instancehelper_substring(aXmlDoc, 0, closeTagPos)).append(aXmlFlow).append(java.lang.String.instancehelper_substring(aXmlDoc, closeTagPos)).toString();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			95,
			66,
			140,
			157,
			103,
			105,
			173,
			152,
			104,
			43,
			172,
			147
		})]
		public static string genXmlExceptionFlow(global::System.Exception e)
		{
			StringBuilder stringBuilder = new StringBuilder(500);
			// Each part goes through genXmlOneTagFlow, so its text is escaped and a null or empty
			// message becomes a self-closing tag.
			stringBuilder.append(CXmlFacilities.genXmlOneTagFlow(CXmlFacilities.TAG_CLASS, Object.instancehelper_getClass(e).getName()));
			string why = "Unknown 'Why'";
			// Only CException supplies a reason, and every other exception gets the fixed
			// placeholder text.
			if (e is CException)
			{
				why = ((CException)e).getWhyString();
			}
			stringBuilder.append(CXmlFacilities.genXmlOneTagFlow(CXmlFacilities.TAG_WHY, why));
			stringBuilder.append(CXmlFacilities.genXmlOneTagFlow(CXmlFacilities.TAG_MESSAGE, Throwable.instancehelper_getMessage(e)));
			stringBuilder.append(CXmlFacilities.genXmlStackFlow(CException.eStackInString(e)));
			// The children are already markup, so genXmlOneTag wraps them unescaped inside the
			// namespace-declaring exc:exception element. The result has no declaration and can be
			// placed with insertXmlFirstInDoc or insertXmlLastInDoc.
			return CXmlFacilities.genXmlOneTag(CXmlFacilities.TAG_EXCEPTION, CXmlFacilities.NAME_SPACE_EX, stringBuilder.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			83,
			130,
			140,
			116,
			154,
			116,
			154,
			116,
			154,
			116,
			154
		})]
		public static string xmlExceptionFlowToString(string aXmlFlow)
		{
			StringBuilder stringBuilder = new StringBuilder(500);
			stringBuilder.append(CXmlFacilities.TAG_CLASS).append(':');
			// Each line is "label:value", with the value unescaped, and a missing tag leaves the
			// value empty.
			stringBuilder.append(CXmlFacilities.extractXmlTagValue(aXmlFlow, CXmlFacilities.TAG_CLASS)).append('\n');
			stringBuilder.append(CXmlFacilities.TAG_WHY).append(':');
			stringBuilder.append(CXmlFacilities.extractXmlTagValue(aXmlFlow, CXmlFacilities.TAG_WHY)).append('\n');
			stringBuilder.append(CXmlFacilities.TAG_MESSAGE).append(':');
			stringBuilder.append(CXmlFacilities.extractXmlTagValue(aXmlFlow, CXmlFacilities.TAG_MESSAGE)).append('\n');
			stringBuilder.append(CXmlFacilities.TAG_STACK).append(':');
			// The stack content keeps its inner exc:level markup, because only entities are
			// decoded here, not tags.
			stringBuilder.append(CXmlFacilities.extractXmlTagValue(aXmlFlow, CXmlFacilities.TAG_STACK)).append('\n');
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(333)]
		public static string genXmlOneTag(string aTagName, string aValue)
		{
			return CXmlFacilities.genXmlOneTag(aTagName, null, aValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			51,
			130,
			103,
			109,
			113
		})]
		public static string genXmlCallStyleSheet(string aHref)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// The href is copied unescaped, and the trailing newline separates this processing
			// instruction from what follows.
			stringBuilder.append("<?xml-stylesheet type=\"text/xsl\" href=\"").append(aHref).append("\"?>\n");
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			49,
			162,
			103,
			125,
			115
		})]
		public static string genInternalDtdDeclaration(string aDtdName, string aDtdContent)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Builds an internal subset as `<!DOCTYPE name [` plus a newline, the given
			// declarations, and `]>` plus a newline.
			stringBuilder.append("<!DOCTYPE ").append(aDtdName).append(" [\n");
			stringBuilder.append(aDtdContent).append("]>\n");
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			46,
			66,
			103,
			125,
			113
		})]
		public static string genDtdElement(string aElementName, string aElementContent)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Example: ("a", "#PCDATA") gives "<!ELEMENT a (#PCDATA)>" plus a newline.
			stringBuilder.append("<!ELEMENT ").append(aElementName).append(" (").append(aElementContent).append(")>\n");
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			44,
			98,
			103,
			125,
			113
		})]
		public static string genDtdAttlist(string aElementName, string aElementAttribut)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// The attribute definitions are copied as given after a single space.
			stringBuilder.append("<!ATTLIST ").append(aElementName).append(" ").append(aElementAttribut).append(">\n");
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			3,
			130,
			110,
			109,
			139
		})]
		public static char extractXmlTagCharValue(string aXmlFlow, string aTagName)
		{
			// Unescapes before taking the first character, so content "&lt;" yields '<'.
			string value = CXmlFacilities.xmlValueToString(CXmlFacilities.extractXmlTagData(aXmlFlow, aTagName));
			if (value != null && java.lang.String.instancehelper_length(value) > 0)
			{
				return java.lang.String.instancehelper_charAt(value, 0);
			}
			// A missing tag or empty content both give '\0'.
			return '\0';
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			0,
			130,
			127,
			9,
			98
		})]
		public static int extractXmlTagIntValue(string aXmlFlow, string aTagName)
		{
			int result;
			try
			{
				// The raw content is parsed without unescaping or trimming, so surrounding spaces,
				// a missing tag (null) or an out-of-range number all end in the -1 below.
				result = Integer.parseInt(CXmlFacilities.extractXmlTagData(aXmlFlow, aTagName));
			}
			catch (global::System.Exception ex)
			{
				Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				// -1 is also a valid parsed value, so it cannot by itself signal failure.
				result = -1;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			253,
			98,
			127,
			9,
			98
		})]
		public static long extractXmlTagLongValue(string aXmlFlow, string aTagName)
		{
			long result;
			try
			{
				// Follows the same rules as extractXmlTagIntValue, with long range and -1L on any
				// parse failure.
				result = Long.parseLong(CXmlFacilities.extractXmlTagData(aXmlFlow, aTagName));
			}
			catch (global::System.Exception ex)
			{
				Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (mappedEx == null)
				{
					throw;
				}
				result = -1L;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(647)]
		public static string extractXmlTag(string aXmlFlow, string aTagName)
		{
			return CXmlFacilities.extractXmlTag(aXmlFlow, aTagName, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158,
			224,
			98,
			99,
			141,
			105,
			104,
			106,
			99,
			228,
			69,
			101,
			101,
			106,
			99,
			106,
			103,
			100,
			134,
			101,
			165,
			105,
			202
		})]
		public static string extractXmlAttribute(string aXmlTagFlow, string aAttributeName)
		{
			string attributeValue = null;
			if (aXmlTagFlow != null && aAttributeName != null)
			{
				// The first plain-text occurrence of the name is used, with no check that it
				// stands alone as a whole word.
				int start = java.lang.String.instancehelper_indexOf(aXmlTagFlow, aAttributeName);
				if (start > -1)
				{
					int pos = start + java.lang.String.instancehelper_length(aAttributeName);
					bool inQuotes = false;
					bool closed = false;
					while (!closed)
					{
						pos++;
						if (pos == java.lang.String.instancehelper_length(aXmlTagFlow))
						{
							break;
						}
						int ch = java.lang.String.instancehelper_charAt(aXmlTagFlow, pos);
						// The first quote after the name opens the value and the next one closes
						// it, so the value is the text between them, unescaped.
						if (ch == 34)
						{
							if (inQuotes)
							{
								closed = true;
							}
							else
							{
								start = pos + 1;
								inQuotes = true;
							}
						}
					}
					// Example: in `<a x="1" y="22">`, "y" is found at 9, the quotes are at 11 and
					// 14, and the result is "22"; an empty value `y=""` gives null because pos
					// equals start.
					if (closed && pos > start)
					{
						attributeValue = java.lang.String.instancehelper_substring(aXmlTagFlow, start, pos);
					}
				}
			}
			return attributeValue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(731)]
		public static string buildTagStart(string aTagName)
		{
			string aListAttributs = null;
			// Gives a plain start tag such as "<name>", with no attributes and not self-closing.
			return CXmlFacilities.buildTagStart(aTagName, aListAttributs);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"javax.xml.transform.TransformerException",
			"java.io.IOException"
		})]
		[LineNumberTable(new byte[]
		{
			158,
			199,
			66,
			103,
			200,
			113,
			136,
			6,
			230,
			72,
			109,
			105,
			114,
			178,
			141,
			104,
			138,
			138
		})]
		public static ByteArrayOutputStream indentXml(ByteArrayOutputStream @out, Boolean hasComment, Integer indentAmount)
		{
			TransformerFactory transformerFactory = TransformerFactory.newInstance();
			// Secure processing is enabled before the identity transformer is created, so it
			// applies to the parse below.
			transformerFactory.setFeature(XMLConstants.FEATURE_SECURE_PROCESSING, true);
			Transformer transformer = transformerFactory.newTransformer();
			transformer.setOutputProperty("indent", "yes");
			// Sets the number of spaces per nesting level through the JDK transformer's own
			// property key, alongside the standard indent flag.
			transformer.setOutputProperty("{http://xml.apache.org/xslt}indent-amount", indentAmount.toString());
			// The bytes are decoded as UTF-8 whatever encoding the document declares, and the
			// input stream is left unchanged.
			string xml = @out.toString("UTF-8");
			bool unescape = hasComment.booleanValue();
			// When hasComment is set, every "&lt;" and "&gt;" in the text is turned back into '<'
			// and '>' before parsing. Escaped markup therefore becomes real nodes, and a literal
			// "<" in text data will no longer parse.
			if (unescape)
			{
				xml = java.lang.String.instancehelper_replaceAll(xml, "&lt;", "<");
				xml = java.lang.String.instancehelper_replaceAll(xml, "&gt;", ">");
			}
			StreamSource streamSource = new StreamSource(new StringReader(xml));
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
			StreamResult streamResult = new StreamResult(byteArrayOutputStream);
			transformer.transform(streamSource, streamResult);
			// Returns the new stream created above, holding the indented document as written by
			// the transformer.
			return (ByteArrayOutputStream)streamResult.getOutputStream();
		}
	}
}
