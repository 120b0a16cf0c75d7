/*
 * Walks a string of XML-like markup node by node and reports each node to a CXmlSaxHandler as
 * start-document, start-element, end-element, character-data and comment events, without building
 * a tree. parse cuts the text with getNextNode: each node runs from one '<' up to the next '<'
 * that lies outside a CDATA section or comment, so an element's node also carries the text that
 * follows its '>'. The node's second character picks its handler. Opening tags are split into a
 * name, attributes and content by parseOneTag, parseAttributs, tokenizeAttributs and
 * cleanAttribut. Trace output goes to the ITracer when one is set, else to the handler, and a
 * failure stops parsing and is kept for getHandlingException.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using com.lornetro.tracecli;

namespace com.lornetro.util.xml
{
	public class CXmlParser : java.lang.Object
	{
		private const string CDATA_PREFIX = "<![CDATA[";

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int CDATA_LENGTH_PREFIX;

		private const string CDATA_SUFFIX = "]]>";

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int CDATA_LENGTH_SUFFIX;

		/// <summary>
		/// Length of an empty CDATA section, 9 + 3 = 12, set in the static constructor; doTagData
		/// compares the trimmed node length against it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static int CDATA_LENGTH_MINI;

		// The characters that end a tag name.
		private static readonly char[] TAG_NAME_ENDS = { ' ', '\t', '\r', '\n' };

		private const string COMMENT_PREFIX = "<!--";

		private const string COMMENT_SUFFIX = "-->";

		private const string EMPTY = "";

		private const string MESS_NOT_END_WITH_QUOTE = "attribut value not ended with quote. data";

		private const string MESS_NOT_START_WITH_QUOTE = "attribut value not start with quote. data";

		/// <summary>
		/// Character that tokenizeAttributs writes over whitespace outside double quotes, and the
		/// delimiter it then splits on.
		/// </summary>
		private const char ATTRIBUT_SEPARATOR = '¨';

		private const string ATTRIBUT_TOKENIZER = "¨";

		private bool pTraceOn;

		private ITracer pTracer;

		/// <summary>
		/// Set by parse when a node fails; no shown method clears it, so it stays set across later
		/// calls to parse.
		/// </summary>
		private Exception pException;

		internal CXmlSaxHandler pXmlSaxHandler;

		private const string TAG_END_PREFIX = "</";

		public static void sm()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 111, 162, 233, 39, 232,
			72, 232, 85, 200, 104
		})]
		public CXmlParser(ITracer aTracer, CXmlSaxHandler aXmlSaxHandler)
		{
			// Tracing starts on, and with traceLevelFilter as written every trace block runs until
			// setTraceOff is called.
			pTraceOn = true;
			pException = null;
			// May be null, as the single-argument constructor passes; trace output then goes
			// through the handler.
			pTracer = aTracer;
			pXmlSaxHandler = aXmlSaxHandler;
		}

		[LineNumberTable(new byte[]
		{
			159, 39, 98, 140, 110, 108,
			109, 109, 106, 230, 69, 108,
			106, 101, 234, 69, 99, 104,
			104, 108, 139, 107, 109, 110,
			121, 171, 108, 123, 109, 110,
			109, 107, 109, 123, 107, 139,
			143, 101, 137, 253, 71, 227,
			58, 131, 137, 105, 163
		})]
		public virtual bool parse(string aBuffer)
		{
			// A null or empty buffer is not an error: it is traced at level 9 and reported as
			// success with no handler call.
			if (aBuffer == null || aBuffer.Length == 0)
			{
				if (traceLevelFilter(9))
				{
					CTraceBuffer traceBuffer = new CTraceBuffer(128);
					traceBuffer.appendMethodName("parse");
					traceBuffer.append("NO BUFFER or BUFFER SIZE = 0");
					trace(9, traceBuffer);
				}
				return true;
			}
			try
			{
				// Text before the first '<' is dropped, so "xy<a/>" is parsed as "<a/>"; a buffer
				// with no '<' at all is kept whole.
				if (aBuffer[0] != '<')
				{
					int firstTag = aBuffer.IndexOf('<');
					if (firstTag > -1)
					{
						aBuffer = aBuffer.Substring(firstTag);
					}
				}
				int offset = 0;
				int length = aBuffer.Length;
				while (offset < length)
				{
					// The node stops just before the next '<' outside CDATA or a comment, so
					// advancing by its length lands exactly on the next node.
					string nextNode = getNextNode(aBuffer, offset, length);
					offset += nextNode.Length;
					if (traceLevelFilter(10))
					{
						CTraceBuffer traceBuffer = new CTraceBuffer(128);
						traceBuffer.appendMethodName("parse");
						traceBuffer.appendDescr("TagText", nextNode);
						trace(10, traceBuffer);
					}
					// The last '>' separates the tag from the text after it; a '/' just before it
					// marks a self-closing tag such as "<a/>", which gets a start event here and
					// an end event below.
					int posLastSup = nextNode.LastIndexOf('>');
					bool tagEmpty = posLastSup > 0 && nextNode[posLastSup - 1] == '/';
					// "</" closes, "<?" is a declaration, "<!" is CDATA when the full marker
					// follows and otherwise treated as a comment, and anything else is an opening
					// tag.
					if (nextNode[1] == '/')
					{
						doTagEnd(nextNode);
					}
					else if (nextNode[1] == '?')
					{
						doDocStart(nextNode);
					}
					else if (nextNode[1] == '!')
					{
						if (nextNode[2] == '[' && nextNode.StartsWith("<![CDATA[", System.StringComparison.Ordinal))
						{
							doTagData(nextNode);
						}
						else
						{
							doTagComment(nextNode);
						}
					}
					else
					{
						parseOneTag(aBuffer, nextNode, posLastSup, tagEmpty, offset);
					}
					// The end event follows the start event at once, so the handler sees the same
					// pairing as for "<a></a>".
					if (tagEmpty)
					{
						doTagEndEmpty(nextNode);
					}
				}
			}
			catch (System.Exception t)
			{
				// Only exceptions that map to java.lang.Exception are handled; others are
				// rethrown. A handled one is traced, kept in pException and turns the call into
				// false, leaving later nodes unparsed.
				Exception ex = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				trace(ex);
				pException = ex;
				return false;
			}
			return true;
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 66, 107
		})]
		public CXmlParser(CXmlSaxHandler aXmlSaxHandler)
			: this((ITracer)null, aXmlSaxHandler)
		{
		}

		[LineNumberTable(617)]
		private bool traceLevelFilter(int aLevel)
		{
			// The trailing "|| pTraceOn" makes the result equal pTraceOn alone, so the tracer's
			// own level never suppresses a trace block; only setTraceOff does.
			return (pTracer != null && pTraceOn && pTracer.traceLevelFilter(aLevel)) || pTraceOn;
		}

		[LineNumberTable(new byte[]
		{
			158, 254, 130, 105, 145, 150
		})]
		private void trace(int aLevel, CTraceBuffer aTraceBuffer)
		{
			if (pTracer != null)
			{
				pTracer.trace(this, aLevel, aTraceBuffer);
			}
			else
			{
				pXmlSaxHandler.localAddLineObj(this, aLevel, aTraceBuffer.ToString());
			}
		}

		[LineNumberTable(397)]
		private bool isStartOfData(string aBuffer, int aOffset)
		{
			return isStartOf(aBuffer, aOffset, "<![CDATA[");
		}

		[LineNumberTable(406)]
		private bool isStartOfComment(string aBuffer, int aOffset)
		{
			return isStartOf(aBuffer, aOffset, "<!--");
		}

		[LineNumberTable(373)]
		private bool isEndOfData(string aBuffer, int aOffset)
		{
			return isEndOf(aBuffer, aOffset, "]]>");
		}

		[LineNumberTable(364)]
		private bool isEndOfComment(string aBuffer, int aOffset)
		{
			return isEndOf(aBuffer, aOffset, "-->");
		}

		[LineNumberTable(new byte[]
		{
			159, 54, 66, 127, 12, 98
		})]
		private bool isEndOf(string aBuffer, int aOffset, string aSuffix)
		{
			try
			{
				// True only when the first occurrence at or after aOffset is exactly at aOffset,
				// so the suffix must start at the current character, as the first ']' of "]]>".
				return aBuffer.IndexOf(aSuffix, aOffset, System.StringComparison.Ordinal) == aOffset;
			}
			catch (System.Exception t)
			{
				// An out-of-range offset makes IndexOf throw; if that maps to java.lang.Exception
				// the answer is false, otherwise it is rethrown.
				Exception ex = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159, 46, 66, 101, 127, 12,
			98
		})]
		private bool isStartOf(string aBuffer, int aOffset, string aPrefix)
		{
			try
			{
				// getNextNode calls this on the '!', so the prefix must start one character
				// earlier, at the '<': for "<!--" seen at offset 5 the search starts at 4.
				int fromIndex = aOffset - 1;
				return aBuffer.IndexOf(aPrefix, fromIndex, System.StringComparison.Ordinal) == fromIndex;
			}
			catch (System.Exception t)
			{
				Exception ex = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159, 75, 162, 101, 99, 99,
			131, 104, 106, 159, 27, 110,
			232, 70, 116, 232, 73, 107,
			229, 72, 107, 229, 73, 103,
			235, 73, 103, 236, 69, 138
		})]
		private string getNextNode(string aBuffer, int aStartOffset, int aMax)
		{
			// The search starts after the node's own '<', which would otherwise end the node at
			// once.
			int i = aStartOffset + 1;
			bool inData = false;
			bool inComment = false;
			while (i < aMax)
			{
				switch (aBuffer[i])
				{
				// Neither a CDATA section nor a comment opens while inside the other, so "<!--"
				// within CDATA stays data.
				case '!':
					if (isStartOfData(aBuffer, i) && !inComment)
					{
						inData = true;
					}
					else if (isStartOfComment(aBuffer, i) && !inData)
					{
						inComment = true;
					}
					break;
				case '-':
					if (isEndOfComment(aBuffer, i))
					{
						inComment = false;
					}
					break;
				case ']':
					if (isEndOfData(aBuffer, i))
					{
						inData = false;
					}
					break;
				// Example: "<a><![CDATA[x<y]]></a>" yields "<a>", "<![CDATA[x<y]]>" and "</a>",
				// since the '<' of "x<y" lies inside the section.
				case '<':
					if (!inData && !inComment)
					{
						return aBuffer.Substring(aStartOffset, i - aStartOffset);
					}
					break;
				}
				i++;
			}
			return aBuffer.Substring(aStartOffset, i - aStartOffset);
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
		{
			159, 92, 162, 106, 138, 107,
			108, 109, 119, 170, 111
		})]
		private void doTagEnd(string aTagText)
		{
			// The name is the text between "</" and the first '>': "</item>" gives "item". A
			// closing node with no '>' makes Substring throw, which parse turns into a false
			// return.
			int posSup = aTagText.IndexOf('>');
			string tagName = aTagText.Substring(2, posSup - 2);
			if (traceLevelFilter(10))
			{
				CTraceBuffer traceBuffer = new CTraceBuffer(128);
				traceBuffer.appendMethodName("doTagEnd");
				traceBuffer.appendDescr("TagName", tagName);
				trace(10, traceBuffer);
			}
			pXmlSaxHandler.endElement(tagName);
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
		{
			159, 107, 162, 107, 108, 109,
			119, 170, 110
		})]
		private void doDocStart(string aTagText)
		{
			if (traceLevelFilter(10))
			{
				CTraceBuffer traceBuffer = new CTraceBuffer(128);
				traceBuffer.appendMethodName("doDocStart");
				traceBuffer.appendDescr("TagText", aTagText);
				trace(10, traceBuffer);
			}
			// Only the event is raised; the declaration's text reaches the trace and nothing else.
			pXmlSaxHandler.startDocument();
		}

		[LineNumberTable(new byte[]
		{
			159, 98, 98, 104, 105, 124,
			105, 168, 107, 108, 109, 119,
			170, 191, 5, 3, 98, 147
		})]
		private void doTagData(string aData)
		{
			try
			{
				// The node may carry whitespace after "]]>" up to the next tag; trimming it lets
				// the suffix be cut by length.
				aData = aData.TrimEnd();
				int length = aData.Length;
				// Example: "<![CDATA[ab]]>" has length 14 > 12, so Substring(9, 14 - 3 - 9) gives
				// "ab"; length 12 is the empty section and yields ""; shorter text passes
				// unchanged.
				if (length > CDATA_LENGTH_MINI)
				{
					aData = aData.Substring(CDATA_LENGTH_PREFIX, aData.Length - CDATA_LENGTH_SUFFIX - CDATA_LENGTH_PREFIX);
				}
				else if (length == CDATA_LENGTH_MINI)
				{
					aData = "";
				}
				if (traceLevelFilter(10))
				{
					CTraceBuffer traceBuffer = new CTraceBuffer(128);
					traceBuffer.appendMethodName("doTagData");
					traceBuffer.appendDescr("Content", aData);
					trace(10, traceBuffer);
				}
				pXmlSaxHandler.elementData(aData);
			}
			catch (System.Exception t)
			{
				Exception ex = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				// A failure here, including one from the handler, is traced through pTracer and
				// swallowed, so parse carries on with the next node.
				pTracer.trace(this, "doTagData", ex);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 162, 107, 108, 109,
			119, 170, 191, 5, 3, 98,
			147
		})]
		private void doTagComment(string aTagText)
		{
			try
			{
				if (traceLevelFilter(10))
				{
					CTraceBuffer traceBuffer = new CTraceBuffer(128);
					traceBuffer.appendMethodName("doTagComment");
					traceBuffer.appendDescr("Content", aTagText);
					trace(10, traceBuffer);
				}
				// The handler gets the whole node, markers and any text after "-->" included.
				pXmlSaxHandler.elementComment(aTagText);
			}
			catch (System.Exception t)
			{
				Exception ex = ByteCodeHelper.MapException<Exception>(t, ByteCodeHelper.MapFlags.None);
				if (ex == null)
				{
					throw;
				}
				pTracer.trace(this, "doTagComment", ex);
			}
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
		{
			159, 9, 161, 68, 106, 103,
			99, 107, 102, 107, 108, 139,
			99, 110, 177, 104, 100, 142,
			100, 145, 109
		})]
		private void parseOneTag(string aBuffer, string aTagText, int aPosLastSup, bool aTagEmpty, int aOffsetNetTag)
		{
			bool tagEmpty = aTagEmpty;
			// Text between '<' and the last '>': for "<b k="v"/>" this is "b k="v"/".
			string tagPart = aTagText.Substring(1, aPosLastSup - 1);
			string name = "";
			CXmlAttributs aAttributs = null;
			int posSpace;
			// The name ends at the first space, tab or newline.
			if ((posSpace = tagPart.IndexOfAny(TAG_NAME_ENDS)) > -1)
			{
				name = tagPart.Substring(0, posSpace);
				tagPart = tagPart.Substring(posSpace + 1);
				// Continuing the example, the rest "k="v"/" becomes attribute k with value v; with
				// nothing after the name the result is null.
				aAttributs = parseAttributs(tagPart);
			}
			else
			{
				name = tagPart;
				// A bare "b/" from "<b/>" loses its '/' so the name is "b".
				if (name.EndsWith("/", System.StringComparison.Ordinal))
				{
					name = name.Substring(0, name.Length - 1);
				}
			}
			string aContent = "";
			if (!tagEmpty)
			{
				// This local answer only decides whether content is read; the end event for a
				// self-closing tag still comes from parse's own flag.
				tagEmpty = isTagEmpty(aBuffer, name, aTagText, aPosLastSup, aOffsetNetTag);
			}
			if (!tagEmpty)
			{
				// Content is the text after '>' in this node, passed through xmlValueToString.
				aContent = CXmlFacilities.xmlValueToString(aTagText.Substring(aPosLastSup + 1));
			}
			doTagSart(name, aAttributs, aContent);
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
		{
			159, 87, 130, 106, 101, 138,
			138, 107, 108, 109, 119, 170,
			111
		})]
		private void doTagEndEmpty(string aTagText)
		{
			// The name ends at the first whitespace before the last '>' or, failing that, at the
			// last '/': "<a/>" gives "a".
			int posEnd = aTagText.IndexOfAny(TAG_NAME_ENDS, 0, aTagText.LastIndexOf('>'));
			if (posEnd == -1)
			{
				posEnd = aTagText.LastIndexOf('/');
			}
			// Example: "<b k="v"/>" has a space at index 2, so the name is Substring(1, 1) = "b".
			string tagName = aTagText.Substring(1, posEnd - 1);
			if (traceLevelFilter(10))
			{
				CTraceBuffer traceBuffer = new CTraceBuffer(128);
				traceBuffer.appendMethodName("doTagEndEmpty");
				traceBuffer.appendDescr("TagName", tagName);
				trace(10, traceBuffer);
			}
			pXmlSaxHandler.endElement(tagName);
		}

		[LineNumberTable(new byte[]
		{
			158, 251, 98, 105, 144, 150
		})]
		private void trace(System.Exception e)
		{
			if (pTracer != null)
			{
				pTracer.trace(this, e);
			}
			else
			{
				pXmlSaxHandler.localAddLineObj(this, 0, CException.eInString(e));
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 98, 121, 104, 104,
			131, 106, 102, 103, 107, 103,
			110, 115, 236, 57, 234, 75
		})]
		private static StringTokenizer tokenizeAttributs(string aText)
		{
			// Null or empty text gives a tokenizer with no tokens, which parseAttributs turns into
			// a null result.
			if (aText == null || aText.Length == 0)
			{
				return new StringTokenizer("");
			}
			int length = aText.Length;
			char[] chars = aText.ToCharArray();
			bool inQuotes = false;
			for (int i = 0; i < length; i++)
			{
				char current = chars[i];
				if (current == '"')
				{
					// Double quotes toggle the state, so whitespace inside a value survives: a="x
					// y" b="z" splits into two tokens, not three.
					inQuotes = !inQuotes;
				}
				else if (current == ' ' || current == '\t' || current == '\r' || current == '\n')
				{
					if (!inQuotes)
					{
						chars[i] = '¨';
					}
				}
			}
			// StringTokenizer skips runs of delimiters, so several blanks between attributes give
			// no empty tokens.
			return new StringTokenizer(new string(chars), "¨");
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
		{
			159, 134, 130, 140, 215, 138,
			205, 140, 215, 106, 140, 165,
			144, 215, 235, 69
		})]
		private static string cleanAttribut(string aText)
		{
			// A null or empty value, as from "k=", is rejected with the not-started message, which
			// parse reports as a failure.
			if (aText == null || aText.Length == 0)
			{
				Exception notStarted = new Exception(CStringFacilities.toStringDescr("attribut value not start with quote. data", aText));
				
				throw notStarted;
			}
			// Any two-character value, such as two quotes, becomes empty without its characters
			// being checked.
			if (aText.Length == 2)
			{
				aText = "";
			}
			else
			{
				if (aText[0] != '"')
				{
					Exception notStarted = new Exception(CStringFacilities.toStringDescr("attribut value not start with quote. data", aText));
					
					throw notStarted;
				}
				int posEnd = aText.Length - 1;
				// A trailing '/' left by a self-closing tag is dropped: for "v" in quotes followed
				// by '/', the quote at index 2 is checked and "v" returned.
				if (aText[posEnd] == '/')
				{
					posEnd--;
				}
				if (posEnd < 1 || aText[posEnd] != '"')
				{
					Exception notEnded = new Exception(CStringFacilities.toStringDescr("attribut value not ended with quote. data", aText));
					
					throw notEnded;
				}
				aText = aText.Substring(1, posEnd - 1);
			}
			return aText;
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
		{
			159, 16, 162, 99, 104, 109,
			231, 69, 105, 104, 106, 101,
			107, 108, 211
		})]
		private CXmlAttributs parseAttributs(string aTagPart)
		{
			CXmlAttributs result = null;
			StringTokenizer stringTokenizer = tokenizeAttributs(aTagPart);
			if (stringTokenizer.countTokens() > 0)
			{
				result = new CXmlAttributs();
				while (stringTokenizer.hasMoreTokens())
				{
					string token = stringTokenizer.nextToken();
					int posEqual;
					// Tokens without '=' are skipped; the key keeps all text before '=', and a bad
					// value throws out of this method.
					if ((posEqual = token.IndexOf('=')) > -1)
					{
						string key = token.Substring(0, posEqual);
						string value = token.Substring(posEqual + 1);
						result.put(key, cleanAttribut(value));
					}
				}
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 21, 162, 111, 195, 107,
			220, 146
		})]
		private bool isTagEmpty(string aBuffer, string aTagName, string aTagText, int aPosLastSup, int aOffsetNextTag)
		{
			bool empty = true;
			// When '>' ends the node there is no text after the tag, so it counts as empty.
			if (aPosLastSup != aTagText.Length - 1)
			{
				empty = false;
				if (aBuffer.Length > aOffsetNextTag)
				{
					string str = "</" + aTagName;
					// Text after '>' counts as content only when the very next node starts with
					// "</" plus this name, as in "<a>hi</a>"; in "<a>hi<b/></a>" it does not. A
					// node at the end of the buffer keeps its text.
					empty = (aBuffer.IndexOf(str, aOffsetNextTag, System.StringComparison.Ordinal) != aOffsetNextTag);
				}
			}
			return empty;
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[]
		{
			159, 81, 98, 110, 108, 109,
			119, 127, 7, 119, 170, 113
		})]
		private void doTagSart(string aTagName, CXmlAttributs aAttributs, string aContent)
		{
			if (traceLevelFilter(10))
			{
				CTraceBuffer traceBuffer = new CTraceBuffer(128);
				traceBuffer.appendMethodName("doTagSart");
				traceBuffer.appendDescr("TagName", aTagName);
				traceBuffer.appendDescr("Attributs", (aAttributs == null) ? "no attributes" : aAttributs.toString());
				traceBuffer.appendDescr("Content", aContent);
				trace(10, traceBuffer);
			}
			// Attributes may be null and content empty; the matching end event comes later from
			// doTagEnd or doTagEndEmpty.
			pXmlSaxHandler.startElement(aTagName, aAttributs, aContent);
		}

		[LineNumberTable(261)]
		public virtual Exception getHandlingException()
		{
			return pException;
		}

		[LineNumberTable(341)]
		public virtual bool hasHandlingException()
		{
			return pException != null;
		}

		[LineNumberTable(new byte[]
		{
			159, 2, 162, 104
		})]
		public virtual void setTraceOff()
		{
			pTraceOn = false;
		}

		[LineNumberTable(new byte[]
		{
			159, 0, 130, 104
		})]
		public virtual void setTraceOn()
		{
			pTraceOn = true;
		}

		[LineNumberTable(new byte[]
		{
			159, 138, 98, 144, 112
		})]
		static CXmlParser()
		{
			// The marker lengths, 9 and 3, let doTagData cut a section's body out by position.
			CXmlParser.CDATA_LENGTH_PREFIX = "<![CDATA[".Length;
			CXmlParser.CDATA_LENGTH_SUFFIX = "]]>".Length;
			CXmlParser.CDATA_LENGTH_MINI = CXmlParser.CDATA_LENGTH_PREFIX + CXmlParser.CDATA_LENGTH_SUFFIX;
		}
	}
}
