/*
 * Turns a Swing StyledDocument into HTML text by walking its element tree through AbstractWriter.
 * Either the full page (html, a head whose style block has one CSS rule per named style, then
 * body) or only the body content is written. Each paragraph element becomes a div, and each
 * content run becomes encoded text. The run's colour, size and family go in a span, and its bold,
 * italic and underline flags become b, i and u tags. A run of a middle dot and a tab in the Symbol
 * font starts a ul list that swallows the runs and paragraphs after it. The fields fontMask,
 * fontAttributes, mySize and paraGraphStartContent carry tag and output state from run to run, so
 * paragraphs must be opened and closed in document order.
 */
using IKVM.Attributes;
using javax.swing.text;
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Runtime;
using StringBuilder = java.lang.StringBuilder;

namespace com.lornetro.util.rtf
{
	public class CRtf2HtmlWriter : AbstractWriter
	{
		private const int BOLD = 1;

		private const int ITALIC = 2;

		private const int UNDERLINE = 4;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static CRtf2HtmCSS css;

		/// <summary>
		/// Bits of the b, i and u tags open at this point in the output: 1 bold, 2 italic, 4
		/// underline, matching the constants above. It is reset to 0 wherever those tags have just
		/// been closed.
		/// </summary>
		private int fontMask;

		/// <summary>
		/// Running count of characters sent through output(), used only to detect paragraphs that
		/// produced no output.
		/// </summary>
		private long mySize;

		private string lineBreak;

		/// <summary>
		/// Value of mySize just after the last div was opened; -1 until the first paragraph starts.
		/// </summary>
		private long paraGraphStartContent;

		/// <summary>
		/// Attributes of the currently open span; null means no span is open.
		/// </summary>
		private AttributeSet fontAttributes;

		[Signature("Ljava/util/Hashtable<Ljava/lang/String;Ljava/lang/String;>;")]
		private java.util.Hashtable styleNameMapping;

		[SpecialName]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ql()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 132, 98, 242, 55,
			104, 105, 104, 233, 71,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CRtf2HtmlWriter(java.io.Writer w, StyledDocument doc) : base(w, doc, 0, doc.getLength())
		{
			this.fontMask = 0;
			this.mySize = 0L;
			this.lineBreak = null;
			this.paraGraphStartContent = -1L;
			// By default empty paragraphs are padded with an 8px non-breaking space rather than a
			// br.
			this.setLineBreak(8);
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 66, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLineBreak(int height)
		{
			this.lineBreak = CRtf2HtmlWriter.getLineBreak(height);
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 161, 67, 100,
			137, 103
		})]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toHtml(bool contentOnly)
		{
			if (contentOnly)
			{
				this.writeContent();
			}
			else
			{
				this.write();
			}
			return this.getWriter().ToString();
		}

		[LineNumberTable(47)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getLineBreak(int height)
		{
			return (height < 0) ? "<br>" : new StringBuilder().append("<span style='font-size:").append(height).append("px'>&nbsp;</span>").toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 162, 108, 108,
			103, 108, 103, 108, 110
		})]
		[Throws(new string[]
		{
			"java.io.IOException",
			"javax.swing.text.BadLocationException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void writeFullDoc()
		{
			// A fresh mapping for each document keeps class names unique within one page only.
			this.styleNameMapping = new java.util.Hashtable();
			this.writeStartTag("<html>");
			this.writeHeader();
			this.writeStartTag("<body>");
			this.writeContent();
			this.writeEndTag("</body>");
			this.writeEndTag("</html>");
		}

		[LineNumberTable(new byte[]
		{
			159, 109, 66, 103, 104,
			105, 105
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void writeStartTag(string tag)
		{
			this.indent();
			this.write(tag);
			this.write('\n');
			this.incrIndent();
		}

		[LineNumberTable(new byte[]
		{
			159, 105, 66, 108, 108,
			108, 103, 108, 108, 110
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void writeHeader()
		{
			this.writeStartTag("<head>");
			this.writeStartTag("<style>");
			this.writeStartTag("<!--");
			this.writeStyles();
			this.writeEndTag("-->");
			this.writeEndTag("</style>");
			this.writeEndTag("</head>");
		}

		[LineNumberTable(new byte[]
		{
			159, 98, 162, 104, 104,
			99, 99, 99, 110, 106,
			131, 105, 100, 103, 99,
			136, 106, 106, 100, 107,
			101, 102, 102, 100, 163,
			111, 136, 104, 168, 100,
			169
		})]
		[Throws(new string[]
		{
			"java.io.IOException",
			"javax.swing.text.BadLocationException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void writeContent()
		{
			// Calling current() first puts the root on the iterator's stack, so the loop's next()
			// calls start with the root's children and the root itself gets no div.
			ElementIterator iterator = this.getElementIterator();
			iterator.current();
			// Set to 1 once something has been written into the current div, so the next paragraph
			// element knows a div must be closed first.
			int hasContent = 0;
			// Never changed here, so every first text run is checked for a bullet.
			int checkBullets = 1;
			Element element;
			while ((element = iterator.next()) != null)
			{
				if (this.inRange(element))
				{
					if (element is AbstractDocument.BranchElement)
					{
						// Closing resets fontMask because writeEndParagraph closed the b, i and u
						// tags.
						if (hasContent != 0)
						{
							this.writeEndParagraph();
							hasContent = 0;
							this.fontMask = 0;
						}
						this.writeStartParagraph(element);
					}
					else
					{
						if (this.isText(element))
						{
							// _checkBullets returns the run itself when it is no bullet. It
							// returns null when the list ran to the end of the document. Otherwise
							// it returns the first run after the list, and that run may already
							// sit in a newly opened div.
							if (checkBullets != 0)
							{
								Element next = this._checkBullets(iterator, element);
								if (next == null)
								{
									hasContent = 1;
									continue;
								}
								if (next != element)
								{
									element = next;
									// The returned run starts a new line after the closed list, so
									// it is indented like a paragraph's first run.
									hasContent = 0;
								}
							}
							// Only the first run of a paragraph is indented; later runs continue
							// on the same line.
							this.writeContent(element, hasContent == 0);
							hasContent = 1;
						}
						else
						{
							this.writeLeaf(element);
							hasContent = 1;
						}
					}
				}
			}
			// Closes the last div, including one left open when a list ran to the end.
			if (hasContent != 0)
			{
				this.writeEndParagraph();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 107, 66, 103, 103,
			104, 107
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void writeEndTag(string endTag)
		{
			this.decrIndent();
			this.indent();
			this.write(endTag);
			this.write('\n');
		}

		[LineNumberTable(new byte[]
		{
			159, 117, 162, 105, 124,
			145, 200
		})]
		[Throws(new string[]
		{
			"java.io.IOException",
			"javax.swing.text.BadLocationException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string _getText(Element elem)
		{
			string text = this.getText(elem);
			if (text.Length > 0 && text[text.Length - 1] == '\n')
			{
				text = text.Substring(0, text.Length - 1);
			}
			text = com.lornetro.util.encoder.CXtdHTMLEncoder.encode(text);
			return (text.Length <= 0) ? null : text;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 130, 105
		})]
		[Throws(new string[]
		{
			"java.io.IOException",
			"javax.swing.text.BadLocationException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void write()
		{
			this.writeFullDoc();
		}

		[LineNumberTable(new byte[]
		{
			159, 103, 162, 109, 104,
			108, 115, 119, 131, 103,
			127, 13, 108, 103, 104,
			103, 103, 108, 102
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void writeStyles()
		{
			DefaultStyledDocument defaultStyledDocument = (DefaultStyledDocument)this.getDocument();
			java.util.Enumeration styleNames = defaultStyledDocument.getStyleNames();
			while (styleNames.hasMoreElements())
			{
				Style style = defaultStyledDocument.getStyle((string)styleNames.nextElement());
				if (style.getAttributeCount() != 1 || !style.isDefined(StyleConstants.NameAttribute))
				{
					this.indent();
					this.write(new StringBuilder().append("p.").append(this.addStyleName(style.getName())).toString());
					this.write(" {\n");
					this.incrIndent();
					this.writeAttributes(style);
					this.decrIndent();
					this.indent();
					this.write("}\n");
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 7, 66, 105, 131,
			99, 110, 112, 100, 136,
			234, 59, 231, 72, 110,
			111, 155, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string addStyleName(string style)
		{
			if (this.styleNameMapping == null)
			{
				return style;
			}
			java.lang.StringBuffer stringBuffer = null;
			for (int i = style.Length - 1; i >= 0; i--)
			{
				if (!this.isValidCharacter(style[i]))
				{
					if (stringBuffer == null)
					{
						stringBuffer = new java.lang.StringBuffer(style);
					}
					stringBuffer.setCharAt(i, 'a');
				}
			}
			string text = (stringBuffer == null) ? style : stringBuffer.ToString();
			while (this.styleNameMapping.containsValue(text))
			{
				text = new StringBuilder().append(text).append('x').toString();
			}
			this.styleNameMapping.put(style, text);
			return text;
		}

		[LineNumberTable(new byte[]
		{
			159, 124, 162, 104, 108,
			104, 223, 2, 103, 109,
			105, 111, 38, 102, 38,
			134, 105, 137, 102
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void writeAttributes(AttributeSet attr)
		{
			java.util.Enumeration attributeNames = attr.getAttributeNames();
			while (attributeNames.hasMoreElements())
			{
				object obj = attributeNames.nextElement();
				if (obj is StyleConstants.ParagraphConstants || obj is StyleConstants.CharacterConstants || obj is StyleConstants.FontConstants || obj is StyleConstants.ColorConstants)
				{
					this.indent();
					this.write(java.lang.Object.instancehelper_toString(obj));
					this.write(':');
					this.write(java.lang.Object.instancehelper_toString(CRtf2HtmlWriter.css.my_styleConstantsValueToCSSValue((StyleConstants)obj, attr.getAttribute(obj))));
					this.write(';');
					this.write('\n');
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 67, 98, 126, 100,
			109, 109, 105, 137, 137,
			110
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void writeEndParagraph()
		{
			bool emptyParagraph = this.paraGraphStartContent >= 0L && this.paraGraphStartContent == this.mySize;
			if (emptyParagraph)
			{
				this.write(this.lineBreak);
			}
			// fontMask is not reset here; callers do that after the div is closed.
			this.writeEndMask(this.fontMask);
			if (this.inFontTag())
			{
				this.endSpanTag();
			}
			else
			{
				this.write('\n');
			}
			this.writeEndTag("</div>");
		}

		[LineNumberTable(new byte[]
		{
			159, 62, 162, 140, 109
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void writeStartParagraph(Element elem)
		{
			this.writeStartTag("<div>");
			this.paraGraphStartContent = this.mySize;
		}

		[LineNumberTable(348)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual bool isText(Element elem)
		{
			return elem.getName() == "content";
		}

		[LineNumberTable(new byte[]
		{
			159, 87, 98, 99, 99,
			131, 99, 100, 105, 100,
			99, 101, 105, 99, 104,
			100, 102, 105, 100, 134,
			165, 137, 100, 100, 105,
			135, 142, 140, 108, 133,
			137, 104, 135, 100, 105,
			135, 140, 108, 100, 99,
			100, 103, 104, 136
		})]
		[Throws(new string[]
		{
			"java.io.IOException",
			"javax.swing.text.BadLocationException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual Element _checkBullets(ElementIterator it, Element elem)
		{
			bool listOpen = false;
			Element element = null;
			Element pendingParagraph = null;
			do
			{
				int isLi;
				if (element == null)
				{
					isLi = (this._isLi(elem) ? 1 : 0);
					if (isLi == 0)
					{
						return elem;
					}
					element = elem;
				}
				else
				{
					if (element is AbstractDocument.BranchElement)
					{
						// A paragraph boundary inside a list gets no div of its own. It is
						// remembered in case the list ends here, and forgotten if the next
						// paragraph also starts with a bullet.
						pendingParagraph = element;
						element = it.next();
						if (element == null)
						{
							break;
						}
						isLi = (this._isLi(element) ? 1 : 0);
						if (isLi == 0)
						{
							break;
						}
						pendingParagraph = null;
					}
					else
					{
						isLi = (this._isLi(element) ? 1 : 0);
					}
				}
				if (isLi != 0)
				{
					// Any open span is closed before the li so the tags nest properly.
					if (listOpen)
					{
						if (this.inFontTag())
						{
							this.endSpanTag();
						}
						this.writeEndTag("</li>");
					}
					else
					{
						this.writeStartTag("<ul>");
					}
					this.writeStartTag("<li>");
					listOpen = true;
				}
				else
				{
					this.writeContent(element, true);
				}
				element = it.next();
			}
			while (element != null);
			if (listOpen)
			{
				if (this.inFontTag())
				{
					this.endSpanTag();
				}
				this.writeEndTag("</li>");
			}
			this.writeEndTag("</ul>");
			// The iterator is exhausted, so the caller gets null and closes the still open div
			// itself.
			if (element == null)
			{
				return null;
			}
			// The list ended at a paragraph boundary: the div holding the list is closed and the
			// remembered paragraph opens a new one for the returned run.
			if (pendingParagraph != null)
			{
				this.writeEndParagraph();
				this.fontMask = 0;
				this.writeStartParagraph(pendingParagraph);
			}
			return element;
		}

		[LineNumberTable(new byte[]
		{
			159, 54, 161, 67, 105,
			100, 104, 104, 100, 135,
			104, 104, 107, 137
		})]
		[Throws(new string[]
		{
			"java.io.IOException",
			"javax.swing.text.BadLocationException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void writeContent(Element elem, bool needsIndenting)
		{
			string text = this._getText(elem);
			if (text != null)
			{
				AttributeSet attributes = elem.getAttributes();
				this.writeNonHTMLAttributes(attributes);
				if (needsIndenting)
				{
					this.indent();
				}
				this.writeHTMLTags(attributes);
				this.write(text);
				return;
			}
			if (this.inFontTag())
			{
				this.writeEndMask(this.fontMask);
				this.fontMask = 0;
				this.endSpanTag();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 60, 130, 103, 110,
			106, 110, 138
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void writeLeaf(Element elem)
		{
			this.indent();
			if (elem.getName() == "icon")
			{
				this.writeImage(elem);
				return;
			}
			if (elem.getName() == "component")
			{
				this.writeComponent(elem);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 72, 98, 105, 110,
			104, 114, 110, 163
		})]
		[Throws(new string[]
		{
			"java.io.IOException",
			"javax.swing.text.BadLocationException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool _isLi(Element elem)
		{
			string text = this.getText(elem);
			if (java.lang.String.instancehelper_equals(text, "·\t"))
			{
				AttributeSet attributes = elem.getAttributes();
				// A run with no font family is not a bullet.
				if ("Symbol".Equals((string)attributes.getAttribute(StyleConstants.FontFamily)))
				{
					return true;
				}
			}
			return false;
		}

		[LineNumberTable(495)]
		protected internal virtual bool inFontTag()
		{
			return this.fontAttributes != null;
		}

		[LineNumberTable(new byte[]
		{
			159, 9, 98, 105, 108,
			104
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void endSpanTag()
		{
			this.write('\n');
			this.writeEndTag("</span>");
			this.fontAttributes = null;
		}

		[LineNumberTable(new byte[]
		{
			159, 34, 130, 100, 102,
			140, 102, 140, 102, 174
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void writeEndMask(int mask)
		{
			if (mask != 0)
			{
				if ((mask & 1) != 0)
				{
					this.write("</b>");
				}
				if ((mask & 2) != 0)
				{
					this.write("</i>");
				}
				if ((mask & 4) != 0)
				{
					this.write("</u>");
				}
			}
		}

		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[LineNumberTable(340)]
		protected internal virtual void writeImage(Element elem)
		{
		}

		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[LineNumberTable(344)]
		protected internal virtual void writeComponent(Element elem)
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 30, 130, 103, 103,
			119, 130, 99, 114, 100,
			127, 7, 145, 131, 115,
			101, 100, 152, 127, 19,
			131, 115, 101, 100, 152,
			127, 4, 131, 106, 105,
			109, 136, 104, 106, 105,
			109, 104, 137
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void writeNonHTMLAttributes(AttributeSet attr)
		{
			string style = "";
			string separator = "; ";
			if (this.inFontTag() && this.fontAttributes.isEqual(attr))
			{
				return;
			}
			bool first = true;
			java.awt.Color color = (java.awt.Color)attr.getAttribute(StyleConstants.Foreground);
			if (color != null)
			{
				style = new StringBuilder().append(style).append("color: ").append(CRtf2HtmlWriter.css.my_styleConstantsValueToCSSValue((StyleConstants)StyleConstants.Foreground, color)).toString();
				first = false;
			}
			java.lang.Integer integer = (java.lang.Integer)attr.getAttribute(StyleConstants.FontSize);
			if (integer != null)
			{
				if (!first)
				{
					style = new StringBuilder().append(style).append(separator).toString();
				}
				style = new StringBuilder().append(style).append("font-size: ").append(integer.intValue()).append("pt").toString();
				first = false;
			}
			string fontFamily = (string)attr.getAttribute(StyleConstants.FontFamily);
			if (fontFamily != null)
			{
				if (!first)
				{
					style = new StringBuilder().append(style).append(separator).toString();
				}
				style = new StringBuilder().append(style).append("font-family: ").append(CRtf2HtmlWriter.encodeAttributeValue(fontFamily)).toString();
				first = false;
			}
			if (style.Length > 0)
			{
				// The b, i and u tags are closed before a span is replaced so they don't cross its
				// boundary; writeHTMLTags then reopens the needed ones inside the new span.
				if (this.fontMask != 0)
				{
					this.writeEndMask(this.fontMask);
					this.fontMask = 0;
				}
				this.startSpanTag(style);
				this.fontAttributes = attr;
				return;
			}
			// A run with none of the three attributes ends any open span.
			if (this.fontAttributes != null)
			{
				this.writeEndMask(this.fontMask);
				this.fontMask = 0;
				this.endSpanTag();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 49, 66, 104, 136,
			99, 99, 102, 107, 135,
			107, 165, 102, 107, 135,
			107, 165, 102, 107, 135,
			107, 133, 104, 106
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void writeHTMLTags(AttributeSet attr)
		{
			int previousMask = this.fontMask;
			// setFontMask sets fontMask to this run's bits, so a bit the run lacks is closed
			// below. The callers clear fontMask at each paragraph and span boundary, where the
			// tags are closed.
			this.setFontMask(attr);
			int closeMask = 0;
			int openMask = 0;
			if ((previousMask & 1) != 0)
			{
				if ((this.fontMask & 1) == 0)
				{
					closeMask |= 1;
				}
			}
			else
			{
				if ((this.fontMask & 1) != 0)
				{
					openMask |= 1;
				}
			}
			if ((previousMask & 2) != 0)
			{
				if ((this.fontMask & 2) == 0)
				{
					closeMask |= 2;
				}
			}
			else
			{
				if ((this.fontMask & 2) != 0)
				{
					openMask |= 2;
				}
			}
			if ((previousMask & 4) != 0)
			{
				if ((this.fontMask & 4) == 0)
				{
					closeMask |= 4;
				}
			}
			else
			{
				if ((this.fontMask & 4) != 0)
				{
					openMask |= 4;
				}
			}
			this.writeEndMask(closeMask);
			this.writeStartMask(openMask);
		}

		[LineNumberTable(new byte[]
		{
			159, 41, 130, 105, 143,
			105, 143, 105, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setFontMask(AttributeSet attr)
		{
			this.fontMask = 0;
			if (StyleConstants.isBold(attr))
			{
				this.fontMask |= 1;
			}
			if (StyleConstants.isItalic(attr))
			{
				this.fontMask |= 2;
			}
			if (StyleConstants.isUnderline(attr))
			{
				this.fontMask |= 4;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 38, 162, 100, 102,
			140, 102, 140, 102, 174
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void writeStartMask(int mask)
		{
			if (mask != 0)
			{
				if ((mask & 4) != 0)
				{
					this.write("<u>");
				}
				if ((mask & 2) != 0)
				{
					this.write("<i>");
				}
				if ((mask & 1) != 0)
				{
					this.write("<b>");
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 12, 66, 99, 105,
			103, 131, 127, 12, 100,
			137
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void startSpanTag(string style)
		{
			bool reopened = false;
			if (this.inFontTag())
			{
				this.endSpanTag();
				reopened = true;
			}
			this.writeStartTag(new StringBuilder().append("<span style=\"").append(style).append("\">").toString());
			if (reopened)
			{
				this.indent();
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 17, 66, 105, 108,
			104
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void endFontTag()
		{
			this.write('\n');
			this.writeEndTag("</font>");
			this.fontAttributes = null;
		}

		[LineNumberTable(new byte[]
		{
			158, 254, 65, 67
		})]
		private bool isValidCharacter(char character)
		{
			int code = (int)character;
			return (code >= 97 && code <= 122) || (code >= 65 && code <= 90);
		}

		private static string encodeAttributeValue(string value)
		{
			// Escapes the five characters that could end or break a quoted attribute value, e.g.
			// "A&B" becomes "A&amp;B".
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				switch (c)
				{
					case '&':
						sb.append("&amp;");
						break;
					case '<':
						sb.append("&lt;");
						break;
					case '>':
						sb.append("&gt;");
						break;
					case '"':
						sb.append("&quot;");
						break;
					case '\'':
						sb.append("&#39;");
						break;
					default:
						sb.append(c);
						break;
				}
			}
			return sb.toString();
		}

		[LineNumberTable(new byte[]
		{
			159, 118, 66, 105, 100,
			106
		})]
		[Throws(new string[]
		{
			"java.io.IOException",
			"javax.swing.text.BadLocationException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void text(Element elem)
		{
			string text = this._getText(elem);
			if (text != null)
			{
				this.write(text);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 113, 98, 106, 112
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void output(char[] content, int start, int length)
		{
			// Every write, indent and newline passes through here, so mySize counts all emitted
			// characters.
			base.output(content, start, length);
			this.mySize += (long)length;
		}

		[LineNumberTable(new byte[]
		{
			159, 16, 162, 99, 105,
			103, 131, 127, 12, 100,
			137
		})]
		[Throws(new string[]
		{
			"java.io.IOException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void startFontTag(string style)
		{
			bool reopened = false;
			if (this.inFontTag())
			{
				this.endFontTag();
				reopened = true;
			}
			this.writeStartTag(new StringBuilder().append("<font style=\"").append(style).append("\">").toString());
			if (reopened)
			{
				this.indent();
			}
		}

		[LineNumberTable(31)]
		static CRtf2HtmlWriter()
		{
			CRtf2HtmlWriter.css = new CRtf2HtmCSS();
		}
	}
}
