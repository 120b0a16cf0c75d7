/*
 * Pretty-prints an XML string by passing it to CXmlParser with this object as the callback
 * handler, then rebuilding the document one tag per line in a StringBuilder. startElement and
 * endElement raise and lower a nesting depth that sets the indentation. A flag records whether the
 * last start tag is still waiting on its line for its end tag. Output is either plain text with
 * tabs and newlines, or HTML, where markup is escaped and line breaks and indents become <br> and
 * fixed-width spans. The style and cleaning setters only take effect for format calls made after
 * them.
 */
using System;
using com.lornetro.tracecli;
using IKVM.Attributes;
using IKVM.Runtime;
using org.w3c.dom;

namespace com.lornetro.util.xml
{
	public class CXmlFormater : java.lang.Object, CXmlSaxHandler
	{
		private const string CR_HTML = "<br>";

		private const string CR_TEXT = "\n";

		private const string HEADER_TAG_SUFFIX = "?>";

		/// <summary>
		/// pStyle holds one of these codes; setTextStyle and setHtmlStyle change it together with
		/// pStyledCR and pStyledTAB.
		/// </summary>
		private const int STYLE_HTML = 2;

		private const int STYLE_TEXT = 1;

		private const string TAB_HTML = "<span style=\"width:3ex;\"> </span>";

		private const string TAB_TEXT = "\t";

		internal const string CDATA_END_STR = "]]>";

		internal const string CDATA_START_STR = "<![CDATA[";

		/// <summary>
		/// Depth of the element being written; indentation is one styled tab per level above 1, so
		/// the root is not indented.
		/// </summary>
		private int pCurrentLevel;

		private java.lang.StringBuilder pOutput;

		private int pStyle;

		private string pStyledCR;

		private string pStyledTAB;

		/// <summary>
		/// True while the last start tag was written with no text or single-line text, so its end
		/// tag follows on the same line; a child start tag first breaks that line.
		/// </summary>
		private bool pTagOpened;

		private ITracer pTracer;

		/// <summary>
		/// When true, trailing whitespace and control characters are stripped from element text
		/// before it is written.
		/// </summary>
		private bool pCleanNodeTexts;

		[LineNumberTable(new byte[] { 159, 127, 162, 110 })]
		public CXmlFormater()
			: this(CTracerNull.getInstance())
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 75, 98, 110, 132, 135, 152, 141, 109, 144,
			101, 117, 115, 170, 115, 137
		})]
		public virtual string format(string aXmlFlow)
		{
			// Null and empty input both give "".
			int length = (object.ReferenceEquals(aXmlFlow, null) ? 0 : aXmlFlow.Length);
			string result;
			if (length == 0)
			{
				result = "";
			}
			else
			{
				// Leaves room for the added indentation and line breaks; 100 input characters
				// reserve 150.
				int capacity = (int)((double)length * 1.5);
				pOutput = new java.lang.StringBuilder(capacity);
				// Text up to and including the first "?>" is copied as is, without escaping even
				// in HTML style, and followed by a line break; only the rest is parsed. Once "?>"
				// is found, the second test always holds.
				int headerEnd = aXmlFlow.IndexOf("?>", StringComparison.Ordinal);
				if (headerEnd > -1 && headerEnd + 2 <= aXmlFlow.Length)
				{
					headerEnd += 2;
					pOutput.append(aXmlFlow.Substring(0, headerEnd));
					pOutput.append(pStyledCR);
					aXmlFlow = aXmlFlow.Substring(headerEnd);
				}
				CXmlParser.sm();
				// parse drives the callbacks below, which append to pOutput; the result is read
				// only after it returns.
				new CXmlParser(pTracer, this).parse(aXmlFlow);
				result = pOutput.ToString();
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 125, 98, 233, 23, 200, 200, 200, 204, 204,
			232, 71, 232, 79, 104
		})]
		public CXmlFormater(ITracer aTracer)
		{
			pCurrentLevel = 0;
			pOutput = null;
			pStyle = STYLE_TEXT;
			pStyledCR = CR_TEXT;
			pStyledTAB = TAB_TEXT;
			pTagOpened = false;
			pCleanNodeTexts = false;
			pTracer = aTracer;
		}

		[LineNumberTable(new byte[]
		{
			159, 57, 66, 104, 108, 108
		})]
		public virtual void setHtmlStyle()
		{
			pStyle = STYLE_HTML;
			pStyledCR = CR_HTML;
			pStyledTAB = TAB_HTML;
		}

		[LineNumberTable(297)]
		public virtual bool isHtmlStyle()
		{
			return pStyle == STYLE_HTML;
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 130, 110
		})]
		private void addTextInOutput(string aFormater)
		{
			pOutput.append(aFormater);
		}

		[LineNumberTable(new byte[]
		{
			159, 117, 130, 106, 133, 149
		})]
		private void addStyledTABInOutput()
		{
			// Level 3 gives two tabs; levels 0 and 1 give none.
			int tabLevel = pCurrentLevel - 1;
			if (tabLevel > 0)
			{
				addTextInOutput(CStringFacilities.buildStringFromString(pStyledTAB, tabLevel));
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 89, 130, 233, 71, 135, 109, 111
		})]
		private void endElementBuildOutput(string aName)
		{
			// An end tag whose start tag is still open on its line closes it there; otherwise it
			// starts an indented line at the element's own level.
			if (!pTagOpened)
			{
				addStyledTABInOutput();
			}
			addXmlInOutput(CXmlFacilities.buildTagEnd(aName));
			addTextInOutput(pStyledCR);
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 130, 137, 207, 138
		})]
		private void addXmlInOutput(string aXml)
		{
			// In HTML style markup is passed through stringToXmlValue so a browser shows the tags
			// as text; in text style it is written unchanged.
			if (isHtmlStyle())
			{
				addTextInOutput(CXmlFacilities.stringToXmlValue(aXml));
			}
			else
			{
				addTextInOutput(aXml);
			}
		}

		[LineNumberTable(259)]
		public virtual string format(Element aXmlFlow)
		{
			// Serialises the element with CDomFacilities.toXml, so both overloads share the string
			// path.
			return format(CDomFacilities.toXml(aXmlFlow));
		}

		[LineNumberTable(new byte[]
		{
			159, 61, 97, 67, 104
		})]
		public virtual void setCleanNodeTexts(bool aCleanNodeTexts)
		{
			pCleanNodeTexts = aCleanNodeTexts;
		}

		[LineNumberTable(new byte[]
		{
			159, 44, 162, 137, 141, 135, 131, 132, 213, 141,
			132, 137
		})]
		private bool startElementBuildOutput(string aName, CXmlAttributs attrs, string aContent)
		{
			// An open start tag means this element is its child, so the parent's line is ended
			// before indenting.
			if (pTagOpened)
			{
				addTextInOutput(pStyledCR);
			}
			addLevelPrefixInOutput();
			int num = 1;
			if (!object.ReferenceEquals(attrs, null))
			{
				addXmlInOutput(CXmlFacilities.buildTagStart(aName, attrs.toXml()));
			}
			else
			{
				addXmlInOutput(CXmlFacilities.buildTagStart(aName));
			}
			if (!object.ReferenceEquals(aContent, null))
			{
				// The result becomes pTagOpened; it stays true when there is no text, so the end
				// tag follows the start tag directly.
				num = (addContentInOutput(aContent) ? 1 : 0);
			}
			return num != 0;
		}

		[LineNumberTable(new byte[] { 159, 36, 162, 105 })]
		private void addLevelPrefixInOutput()
		{
			addStyledTABInOutput();
		}

		[LineNumberTable(new byte[]
		{
			159, 33, 66, 195, 106, 105, 105, 141, 140, 202,
			111, 109, 137, 109, 103, 143, 109, 111, 163
		})]
		private bool addContentInOutput(string aContent)
		{
			int num = 1;
			aContent = CXmlFacilities.stringToXmlValue(aContent, false);
			if (pCleanNodeTexts)
			{
				aContent = CStringFacilities.stripRightWhiteAndControl(aContent);
			}
			// Text left empty by cleaning writes nothing and returns true.
			if (aContent.Length > 0)
			{
				// Single-line text stays on the start tag's line, as in <a>x</a>.
				if (aContent.IndexOf("\n", StringComparison.Ordinal) == -1)
				{
					addTextInOutput(aContent);
				}
				else
				{
					// Each line of the text goes on its own line one level deeper than the
					// element; StringTokenizer skips empty tokens, so blank lines are dropped. For
					// "x\ny" at level 2 in text style this writes "\n\t\tx\n\t\ty\n", and
					// returning false puts the end tag on its own line with one tab.
					pCurrentLevel++;
					java.util.StringTokenizer stringTokenizer = new java.util.StringTokenizer(aContent, "\n");
					while (stringTokenizer.hasMoreTokens())
					{
						addTextInOutput(pStyledCR);
						addLevelPrefixInOutput();
						addTextInOutput(stringTokenizer.nextToken());
					}
					addTextInOutput(pStyledCR);
					pCurrentLevel--;
					num = 0;
				}
			}
			return num != 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 113, 66, 175, 158, 109, 109, 123, 115, 115,
			245, 73, 103, 104, 141, 136, 111
		})]
		public virtual void elementComment(string aContent)
		{
			// The comment is indented as a child of the current element and the depth is restored
			// afterwards; clearing pTagOpened puts the parent's end tag on its own indented line.
			pCurrentLevel++;
			// Trace output is built only when the tracer accepts level 9; the other callbacks
			// follow the same pattern.
			if (pTracer != null && pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("elementComment");
				cTraceBuffer.appendDescr("tag", new string[] { "<!-- ... -->" });
				cTraceBuffer.appendDescr("level", pCurrentLevel);
				cTraceBuffer.appendDescr("alreadyOpened", pTagOpened);
				pTracer.trace(this, 9, cTraceBuffer.ToString());
			}
			addStyledTABInOutput();
			addTextInOutput(aContent);
			addTextInOutput(pStyledCR);
			pTagOpened = false;
			pCurrentLevel--;
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 98, 158, 109, 109, 123, 115, 115, 245,
			70, 108, 116, 110
		})]
		public virtual void elementData(string aContent)
		{
			if (pTracer != null && pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("elementData");
				cTraceBuffer.appendDescr("tag", new string[] { "<![CDATA[...]]>" });
				cTraceBuffer.appendDescr("level", pCurrentLevel);
				cTraceBuffer.appendDescr("alreadyOpened", pTagOpened);
				pTracer.trace(this, 9, cTraceBuffer.ToString());
			}
			// The CDATA section is written at the current position with no line break or indent,
			// each newline inside replaced by '§' so it stays on one line; pTagOpened is left
			// unchanged.
			addXmlInOutput("<![CDATA[");
			addXmlInOutput(aContent.Replace('\n', '§'));
			addXmlInOutput("]]>");
		}

		[LineNumberTable(new byte[]
		{
			159, 98, 162, 158, 109, 109, 119, 115, 115, 245,
			71, 147, 239, 69, 168, 111, 104
		})]
		public virtual void endElement(string aName)
		{
			if (pTracer != null && pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("endElement");
				cTraceBuffer.appendDescr("tag", new string[] { aName });
				cTraceBuffer.appendDescr("level", pCurrentLevel);
				cTraceBuffer.appendDescr("alreadyOpened", pTagOpened);
				pTracer.trace(this, 9, cTraceBuffer.ToString());
			}
			// A name ending in '/' marks a self-closing element: no end tag is written, only the
			// line break.
			if (aName[aName.Length - 1] == '/')
			{
				addTextInOutput(pStyledCR);
			}
			else
			{
				endElementBuildOutput(aName);
			}
			// Balances the increment in startElement.
			pCurrentLevel--;
			pTagOpened = false;
		}

		/// <summary>
		/// Parser errors and warnings write nothing and are not reported.
		/// </summary>
		[LineNumberTable(233)]
		public virtual void error(CXmlException ex)
		{
		}

		[LineNumberTable(241)]
		[Throws(new string[] { "com.lornetro.util.xml.CXmlException" })]
		public virtual void fatalError(CXmlException ex)
		{
		}

		[LineNumberTable(250)]
		[Obsolete]
		public virtual string format(Element aXmlFlow, string aRootNodeName)
		{
			// aRootNodeName is ignored.
			return format(aXmlFlow);
		}

		[LineNumberTable(304)]
		public virtual bool isTextStyle()
		{
			return pStyle == STYLE_TEXT;
		}

		[LineNumberTable(new byte[] { 159, 64, 98, 137, 145 })]
		public virtual void localAddLineObj(object aObject, int aLevel, string aLine)
		{
			// Forwards to the tracer when one is set.
			if (pTracer != null)
			{
				pTracer.trace(aObject, aLevel, aLine);
			}
		}

		[LineNumberTable(new byte[] { 159, 59, 66, 106 })]
		public virtual void setCleanNodeTexts()
		{
			setCleanNodeTexts(true);
		}

		[LineNumberTable(new byte[]
		{
			159, 55, 98, 104, 108, 108
		})]
		public virtual void setTextStyle()
		{
			pStyle = STYLE_TEXT;
			pStyledCR = CR_TEXT;
			pStyledTAB = TAB_TEXT;
		}

		[LineNumberTable(362)]
		public virtual void startDocument()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 50, 162, 175, 158, 109, 109, 119, 115, 115,
			245, 69, 112
		})]
		public virtual void startElement(string aName, CXmlAttributs attrs, string aContent)
		{
			// The depth is raised before writing, so the tag is indented for its own level.
			pCurrentLevel++;
			if (pTracer != null && pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("startElement");
				cTraceBuffer.appendDescr("tag", new string[] { aName });
				cTraceBuffer.appendDescr("level", pCurrentLevel);
				cTraceBuffer.appendDescr("alreadyOpened", pTagOpened);
				pTracer.trace(this, 9, cTraceBuffer.ToString());
			}
			pTagOpened = startElementBuildOutput(aName, attrs, aContent);
		}

		[LineNumberTable(473)]
		public virtual void warning(CXmlException ex)
		{
		}
	}
}
