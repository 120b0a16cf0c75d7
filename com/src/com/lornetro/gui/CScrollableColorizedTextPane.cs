/*
 * Shows lines of text in a Swing text pane over its own DefaultStyledDocument. Each insert adds
 * one line ending in a newline under a named style, moves the caret after it and scrolls it into
 * view. CScrollableTextPane builds its styles by calling the virtual initStyles from its
 * constructor, so the colorized override runs during base construction and adds color styles named
 * by decimal numbers. Int style arguments become those names through Integer.toString. The append,
 * insert and set methods all lead into insertText(int, string, string), while find selects a match
 * anywhere in the text.
 */
namespace com.lornetro.gui
{
	using System;

	[Serializable]
	public class CScrollableColorizedTextPane : com.lornetro.gui.CScrollableTextPane
	{
		private const long serialVersionUID = 3688505480750379057L;

		public const string STYLE_DEFAULT = "default";
		public const string STYLE_RED_D = "0";
		public const string STYLE_GREEN_D = "1";
		public const string STYLE_BLUE_D = "2";
		public const string STYLE_VIN = "3";
		public const string STYLE_BLUE_V = "4";
		public const string STYLE_BROWN = "5";
		public const string STYLE_GREY = "6";
		public const string STYLE_RED = "7";
		public const string STYLE_GREEN = "8";
		
		public const string STYLE_BLACK = "15";
		
		internal static readonly java.awt.Color DARKRED;
		
		internal static readonly java.awt.Color DARKGREEN;
		
		/// <summary>
		/// Builds the chain normal → "default" → "t" → each color style. A color style therefore
		/// keeps the Monospaced 12 font, takes the 0.2 line spacing of "t" and adds only a
		/// foreground. Returns the base's normal style, not any style added here.
		/// </summary>
		protected internal override javax.swing.text.Style initStyles()
		{
			javax.swing.text.Style normalStyle = base.initStyles();
			
			// Named "default", the same name the base reads from pDoc. The base does that lookup
			// first, so normalStyle's parent is the document's own default style, not this one.
			javax.swing.text.Style defaultStyle = addStyle(STYLE_DEFAULT, normalStyle);
			javax.swing.text.StyleConstants.setFontFamily(defaultStyle, "Monospaced");
			javax.swing.text.StyleConstants.setLineSpacing(defaultStyle, 1.0f);
			javax.swing.text.StyleConstants.setFontSize(defaultStyle, 12);
			
			
			javax.swing.text.Style traceStyle = addStyle("t", defaultStyle);
			javax.swing.text.StyleConstants.setLineSpacing(traceStyle, 0.2f);
			
			
			
			// Each color style's name is the decimal of the index passed to getTraceColor. So
			// insertText("x", 2) resolves to style "2" and the color from getTraceColor(2).
			javax.swing.text.Style redDStyle = addStyle(STYLE_RED_D, traceStyle);
			javax.swing.text.StyleConstants.setForeground(redDStyle, com.lornetro.gui.CGuiFacilities.getTraceColor(0));
			
			javax.swing.text.Style greenDStyle = addStyle(STYLE_GREEN_D, traceStyle);
			javax.swing.text.StyleConstants.setForeground(greenDStyle, com.lornetro.gui.CGuiFacilities.getTraceColor(1));
			
			javax.swing.text.Style blueDStyle = addStyle(STYLE_BLUE_D, traceStyle);
			javax.swing.text.StyleConstants.setForeground(blueDStyle, com.lornetro.gui.CGuiFacilities.getTraceColor(2));
			
			javax.swing.text.Style vinStyle = addStyle(STYLE_VIN, traceStyle);
			javax.swing.text.StyleConstants.setForeground(vinStyle, com.lornetro.gui.CGuiFacilities.getTraceColor(3));
			
			javax.swing.text.Style blueVStyle = addStyle(STYLE_BLUE_V, traceStyle);
			javax.swing.text.StyleConstants.setForeground(blueVStyle, com.lornetro.gui.CGuiFacilities.getTraceColor(4));
			
			javax.swing.text.Style brownStyle = addStyle(STYLE_BROWN, traceStyle);
			javax.swing.text.StyleConstants.setForeground(brownStyle, com.lornetro.gui.CGuiFacilities.getTraceColor(5));
			
			javax.swing.text.Style greyStyle = addStyle(STYLE_GREY, traceStyle);
			javax.swing.text.StyleConstants.setForeground(greyStyle, com.lornetro.gui.CGuiFacilities.getTraceColor(6));
			
			javax.swing.text.Style redStyle = addStyle(STYLE_RED, traceStyle);
			javax.swing.text.StyleConstants.setForeground(redStyle, com.lornetro.gui.CGuiFacilities.getTraceColor(7));
			
			javax.swing.text.Style greenStyle = addStyle(STYLE_GREEN, traceStyle);
			javax.swing.text.StyleConstants.setForeground(greenStyle, com.lornetro.gui.CGuiFacilities.getTraceColor(8));
			
			// Only indices 0 to 8 and 15 get a style here.
			javax.swing.text.Style blackStyle = addStyle(STYLE_BLACK, traceStyle);
			javax.swing.text.StyleConstants.setForeground(blackStyle, com.lornetro.gui.CGuiFacilities.getTraceColor(15));
			
			return normalStyle;
		}
		
		static CScrollableColorizedTextPane()
		{
			DARKRED = new java.awt.Color(139, 0, 0);
			DARKGREEN = new java.awt.Color(0, 100, 0);
		}
		
		public CScrollableColorizedTextPane()
		{
		}
		
		/// <summary>
		/// Turns the int into a style name (7 → "7") and inserts at the selection end through the
		/// base string overload.
		/// </summary>
		public override void insertText(string aString, int aColor)
		{
			base.insertText(aString, java.lang.Integer.toString(aColor));
		}

		protected CScrollableColorizedTextPane(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}

	[Serializable]
	public partial class CScrollableTextPane : javax.swing.JTextPane
	{
		private const long serialVersionUID = 3977580303374234680L;
		
		public const bool HORIZ_SCROLLABLE = true;
		
		public const bool NOT_HORIZ_SCROLLABLE = false;
		
		public const string STYLE_NORMAL = "normal";
		
		/// <summary>
		/// The document shown by this pane; every insert, removal and lookup of a style by name
		/// goes through it.
		/// </summary>
		protected internal javax.swing.text.DefaultStyledDocument pDoc;
		
		/// <summary>
		/// Fixed at construction and read only by getScrollableTracksViewportWidth.
		/// </summary>
		private bool pHorizScrollable;
		
		/// <summary>
		/// Derives the "normal" style from the document's default style and returns it. Subclass
		/// overrides call this first and hang their styles under the result.
		/// </summary>
		protected internal virtual javax.swing.text.Style initStyles()
		{
			javax.swing.text.Style defaultStyle = pDoc.getStyle("default");
			
			
			
			
			javax.swing.text.Style normalStyle = pDoc.addStyle(STYLE_NORMAL, defaultStyle);
			javax.swing.text.StyleConstants.setFontFamily(normalStyle, "Monospaced");
			javax.swing.text.StyleConstants.setLineSpacing(normalStyle, 1.0f);
			javax.swing.text.StyleConstants.setFontSize(normalStyle, 12);
			
			return normalStyle;
		}
		
		public virtual void appendText(string aText, string aStyle)
		{
			// Inserting at pDoc.getLength() puts the new line after everything already present.
			insertText(pDoc.getLength(), aText, aStyle);
		}
		
		public virtual void insertText(int aPos, string aText, string aStyle)
		{
            // Any exception from inserting or scrolling is swallowed. A position outside the
            // document makes insertString fail before anything is added, and the caller gets no
            // sign of it.
            try
            {
                // A newline is always appended, so each call produces one line; an empty aText
                // adds an empty line.
                pDoc.insertString(aPos, aText + '\n', getStyle(aStyle));

                // The position just after the inserted newline. For example, aPos 10 with "abc"
                // inserts "abc\n" at 10 and leaves caret and empty selection at 14.
                int pos = aPos + aText.Length + 1;
                setSelectionStart(pos);
                setSelectionEnd(pos);
                setCaretPosition(pos);

                scrollRectToVisible(modelToView(pos));
            }
            catch (System.Exception)
            {
            }
        }
		
		/// <summary>
		/// Inserting at position 0 puts the line above existing text; the caret then moves to just
		/// after that line.
		/// </summary>
		public virtual void insertTextFisrt(string aText, string aStyle)
		{
			insertText(0, aText, aStyle);
		}
		
		public virtual void insertText(string aText, string aStyle)
		{
			// Each insert leaves the selection end right after its own newline. Repeated calls
			// therefore write lines in order, unless the user moves the selection in between.
			insertText(getSelectionEnd(), aText, aStyle);
		}
		
		/// <summary>
		/// Searches the full text from aPos, treating a negative aPos as 0, with an ordinal,
		/// case-sensitive match. Returns the match index and selects the match, -1 when there is no
		/// match or aPos is past the end, and -2 on BadLocationException. For example, with text
		/// "ab\ncd", find("cd", 1) returns 3 and selects 3 to 5.
		/// </summary>
		public virtual int find(string aText, int aPos)
		{
			string documentText = null;

            requestFocus();

            try
            {
                documentText = getDocument().getText(0, getDocument().getLength());
                
                int from = Math.Max(aPos, 0);
                // The bound check keeps IndexOf from throwing when aPos exceeds the length; aPos
                // equal to the length is still searched.
                int i = from > documentText.Length ? -1 : documentText.IndexOf(aText, from, StringComparison.Ordinal);
                if (i >= 0)
                {
                    setCaretPosition(i);
                    select(i, i + aText.Length);
                    scrollRectToVisible(modelToView(i));
				return i;
                }

                return -1;
            }

            catch (javax.swing.text.BadLocationException) 
            {
                return - 2;
            }
        }
		
		/// <summary>
		/// Replaces all content with aText plus a newline in aStyle. Unlike the inserts, it then
		/// puts the caret back at the top and scrolls there. Exceptions are swallowed.
		/// </summary>
		internal virtual void setText(string aText, string aStyle)
		{
            try
            {
                pDoc.remove(0, pDoc.getLength());
                insertTextFisrt(aText, aStyle);

                setCaretPosition(0);

                scrollRectToVisible(modelToView(0));

            }
            catch (System.Exception)
            {
            }
        }
		
		/// <summary>
		/// Horizontally scrollable by default.
		/// </summary>
		public CScrollableTextPane() : this(true)
		{
		}
		/// <summary>
		/// A pane over its own styled document, with the styles of initStyles. When
		/// aHorizScrollable is false, long lines wrap at the viewport width.
		/// </summary>
		public CScrollableTextPane(bool aHorizScrollable)
		{
			pHorizScrollable = aHorizScrollable;
			// initStyles reads pDoc and adds styles to the pane's document, so the document must
			// be created and installed before that call.
			pDoc = new javax.swing.text.DefaultStyledDocument();
			setStyledDocument(pDoc);
			initStyles();
		}
		
		public virtual void appendText(string aText)
		{
			appendText(aText, "normal");
		}
		
		public virtual void appendText(string aText, int aStyle)
		{
			appendText(aText, java.lang.Integer.toString(aStyle));
		}
		
		public virtual void insertText(int aPos, string aText, int aStyle)
		{
			insertText(aPos, aText, java.lang.Integer.toString(aStyle));
		}
		
		public virtual void insertTextFisrt(string aText)
		{
			insertText(0, aText, "normal");
		}
		
		public virtual void insertTextFisrt(string aText, int aStyle)
		{
			insertTextFisrt(aText, java.lang.Integer.toString(aStyle));
		}
		
		public virtual void insertText(string aText, int aStyle)
		{
			insertText(aText, java.lang.Integer.toString(aStyle));
		}
		
		public virtual int find(string aText)
		{
			return find(aText, 0);
		}
		
		/// <summary>
		/// Returning true makes the pane's width follow the viewport. When not horizontally
		/// scrollable it is always true, so lines wrap. Otherwise it is true only while the pane is
		/// narrower than its parent, so the pane stretches to fill; once wider, it is false and the
		/// enclosing scroller can scroll sideways.
		/// </summary>
		public override bool getScrollableTracksViewportWidth()
		{
			if (!pHorizScrollable)
				return true;
            // Needs a non-null parent at this point.
            if (getSize().width < getParent().getSize().width)
            {
                return true;
            }
            return false;
		}
		
		/// <summary>
		/// Widens d to at least the parent's width before passing it on. The caller's Dimension is
		/// modified, and a parent must be present.
		/// </summary>
		public override void setSize(java.awt.Dimension d)
		{
            if (d.width < getParent().getSize().width)
            {
                d.width = getParent().getSize().width;
            }
            base.setSize(d);
		}
		
		public override void setText(string aText)
		{
			// Uses the "normal" style.
			setText(aText, "normal");
		}
		
		protected CScrollableTextPane(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
