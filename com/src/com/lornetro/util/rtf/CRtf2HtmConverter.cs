/*
 * Converts text to an HTML fragment. Input that does not start with an RTF header is HTML-encoded,
 * with its newlines turned into <br>. RTF input has its \line words rewritten as \par, is parsed
 * by Swing's RTFEditorKit into a styled document, and is written out by CRtf2HtmlWriter in
 * content-only mode.
 */
using System;

namespace com.lornetro.util.rtf
{
	public class CRtf2HtmConverter : java.lang.Object
	{
		private const string PREFIX_RTF = "{\\rtf";
		private const string sSlash = "\\x5c";
		/// <summary>
		/// Matches \line at the start, or after any character except a backslash, and captures that
		/// character as group 2 so the replacement keeps it.
		/// </summary>
		private static java.util.regex.Pattern sRegExp = java.util.regex.Pattern.compile("(([^\\x5c])\\x5cline)|(^\\x5cline)");
		private const string sReplacement = "$2\\\\par";
		private const string sShiftLine = "\\line";
		private const string EOL = "\n";
		private const string HTML_NEWLINE = "<br>";
		[Serializable]
		public class CRtf2HtmEditorKit : javax.swing.text.html.HTMLEditorKit
		{
			private const long serialVersionUID = 1L;

			public virtual string toHtml(javax.swing.text.StyledDocument doc, bool contentOnly, int lineBreakHeight)
			{
				int z = ((contentOnly) ? 1 : 0);
				CRtf2HtmlWriter writer = new CRtf2HtmlWriter(new java.io.StringWriter(), doc);
				// A height of zero or less leaves the writer's own line-break setting unchanged.
				if (lineBreakHeight > 0)
				{
					writer.setLineBreak(lineBreakHeight);
				}
				return writer.toHtml(z != 0);
			}
		}

		public static string convert(string rtf, int lineBreakHeight)
		{
			if (rtf == null)
			{
				string result = "";
				return result;
			}
			rtf = CXStringUtils.strFullTrim(rtf);
			// Input is checked after trimming. For example, "a\nb" has no RTF header, so it is
			// encoded and becomes "a<br>b".
			if (rtf.IndexOf("{\\rtf", StringComparison.Ordinal) != 0)
			{
				string encoded = com.lornetro.util.encoder.CXtdHTMLEncoder.encode(rtf);
				return encoded.Replace("\n", "<br>");
			}
			if (rtf.IndexOf("\\line", StringComparison.Ordinal) >= 0)
			{
				object input = rtf;
				// "x\line y" becomes "x\par y". A leading \line has no group 2, so it becomes just
				// "\par".
				rtf = CRtf2HtmConverter.sRegExp.matcher(java.lang.CharSequence.Cast(input)).replaceAll("$2\\\\par");
			}
			javax.swing.text.StyleContext cont = new javax.swing.text.StyleContext();
			javax.swing.text.DefaultStyledDocument doc = new javax.swing.text.DefaultStyledDocument(cont);
			javax.swing.text.rtf.RTFEditorKit kit = new javax.swing.text.rtf.RTFEditorKit();
			java.io.StringReader strReader = new java.io.StringReader(rtf);
			// The RTF is parsed into the new, empty document starting at offset 0.
			kit.read(strReader, doc, 0);
			CRtf2HtmConverter.CRtf2HtmEditorKit htmKit = new CRtf2HtmConverter.CRtf2HtmEditorKit();
			return htmKit.toHtml(doc, true, lineBreakHeight);
		}

		public CRtf2HtmConverter()
		{
		}
	}
}
