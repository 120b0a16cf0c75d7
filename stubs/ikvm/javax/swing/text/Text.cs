// Stand-in for javax.swing.text of the Java class library: styles and attribute sets, a styled
// document holding text runs with their attributes (paragraph and content elements), the element
// iterator and AbstractWriter that a document-to-text writer builds on, and the text components
// (which draw nothing).
using System;
using System.Collections.Generic;
using System.Text;

namespace javax.swing.text
{
    public class BadLocationException : java.lang.Exception
    {
        private readonly int pOffs;

        public BadLocationException(string s, int offs) : base(s)
        {
            this.pOffs = offs;
        }

        public virtual int offsetRequested()
        {
            return pOffs;
        }
    }

    public interface AttributeSet
    {
        int getAttributeCount();
        bool isDefined(object attrName);
        bool isEqual(AttributeSet attr);
        AttributeSet copyAttributes();
        object getAttribute(object key);
        java.util.Enumeration getAttributeNames();
        bool containsAttribute(object name, object value);
        bool containsAttributes(AttributeSet attributes);
        AttributeSet getResolveParent();
    }

    public interface MutableAttributeSet : AttributeSet
    {
        void addAttribute(object name, object value);
        void addAttributes(AttributeSet attributes);
        void removeAttribute(object name);
        void setResolveParent(AttributeSet parent);
    }

    public interface Style : MutableAttributeSet
    {
        string getName();
    }

    /// <summary>
    /// Equals and GetHashCode are not overridden, so two sets with the same attributes are unequal
    /// here, unlike Swing, whose equals compares contents.
    /// </summary>
    public class SimpleAttributeSet : MutableAttributeSet
    {
        private readonly List<object> pKeys = new List<object>();
        private readonly Dictionary<object, object> pValues = new Dictionary<object, object>();

        public SimpleAttributeSet()
        {
        }

        public SimpleAttributeSet(AttributeSet source)
        {
            addAttributes(source);
        }

        public virtual int getAttributeCount() { return pKeys.Count; }
        public virtual bool isDefined(object attrName) { return pValues.ContainsKey(attrName); }

        public virtual bool isEqual(AttributeSet attr)
        {
            return attr != null && attr.getAttributeCount() == getAttributeCount() && containsAttributes(attr);
        }

        public virtual AttributeSet copyAttributes() { return new SimpleAttributeSet(this); }

        public virtual object getAttribute(object key)
        {
            if (pValues.TryGetValue(key, out object value)) return value;
            AttributeSet parent = getResolveParent();
            return parent?.getAttribute(key);
        }

        public virtual java.util.Enumeration getAttributeNames()
        {
            var list = new java.util.ArrayList();
            foreach (object key in pKeys) list.add(key);
            return java.util.Collections.enumeration(list);
        }

        public virtual bool containsAttribute(object name, object value)
        {
            return Equals(getAttribute(name), value);
        }

        public virtual bool containsAttributes(AttributeSet attributes)
        {
            java.util.Enumeration names = attributes.getAttributeNames();
            while (names.hasMoreElements())
            {
                object name = names.nextElement();
                if (!containsAttribute(name, attributes.getAttribute(name))) return false;
            }
            return true;
        }

        public virtual AttributeSet getResolveParent()
        {
            pValues.TryGetValue(StyleConstants.ResolveAttribute, out object parent);
            return parent as AttributeSet;
        }

        public virtual void addAttribute(object name, object value)
        {
            if (!pValues.ContainsKey(name)) pKeys.Add(name);
            pValues[name] = value;
        }

        public virtual void addAttributes(AttributeSet attributes)
        {
            java.util.Enumeration names = attributes.getAttributeNames();
            while (names.hasMoreElements())
            {
                object name = names.nextElement();
                addAttribute(name, attributes.getAttribute(name));
            }
        }

        public virtual void removeAttribute(object name)
        {
            if (pValues.Remove(name)) pKeys.Remove(name);
        }

        public virtual void setResolveParent(AttributeSet parent)
        {
            if (parent == null) removeAttribute(StyleConstants.ResolveAttribute);
            else addAttribute(StyleConstants.ResolveAttribute, parent);
        }
    }

    public class StyleConstants
    {
        public static readonly object ComponentElementName = "component";
        public static readonly object IconElementName = "icon";
        public static readonly object NameAttribute = new StyleConstants("name");
        public static readonly object ResolveAttribute = new StyleConstants("resolver");
        public static readonly object ModelAttribute = new StyleConstants("model");
        public static readonly object BidiLevel = new CharacterConstants("bidiLevel");
        public static readonly object FontFamily = new FontConstants("family");
        public static readonly object Family = FontFamily;
        public static readonly object FontSize = new FontConstants("size");
        public static readonly object Size = FontSize;
        public static readonly object Bold = new FontConstants("bold");
        public static readonly object Italic = new FontConstants("italic");
        public static readonly object Underline = new CharacterConstants("underline");
        public static readonly object StrikeThrough = new CharacterConstants("strikethrough");
        public static readonly object Superscript = new CharacterConstants("superscript");
        public static readonly object Subscript = new CharacterConstants("subscript");
        public static readonly object Foreground = new ColorConstants("foreground");
        public static readonly object Background = new ColorConstants("background");
        public static readonly object FirstLineIndent = new ParagraphConstants("FirstLineIndent");
        public static readonly object LeftIndent = new ParagraphConstants("LeftIndent");
        public static readonly object RightIndent = new ParagraphConstants("RightIndent");
        public static readonly object LineSpacing = new ParagraphConstants("LineSpacing");
        public static readonly object SpaceAbove = new ParagraphConstants("SpaceAbove");
        public static readonly object SpaceBelow = new ParagraphConstants("SpaceBelow");
        public static readonly object Alignment = new ParagraphConstants("Alignment");

        public const int ALIGN_LEFT = 0;
        public const int ALIGN_CENTER = 1;
        public const int ALIGN_RIGHT = 2;
        public const int ALIGN_JUSTIFIED = 3;

        private readonly string pRepresentation;

        internal StyleConstants(string aRepresentation)
        {
            this.pRepresentation = aRepresentation;
        }

        public override string ToString()
        {
            return pRepresentation;
        }

        public class ParagraphConstants : StyleConstants
        {
            internal ParagraphConstants(string aRepresentation) : base(aRepresentation) { }
        }

        public class CharacterConstants : StyleConstants
        {
            internal CharacterConstants(string aRepresentation) : base(aRepresentation) { }
        }

        public class FontConstants : StyleConstants
        {
            internal FontConstants(string aRepresentation) : base(aRepresentation) { }
        }

        public class ColorConstants : StyleConstants
        {
            internal ColorConstants(string aRepresentation) : base(aRepresentation) { }
        }

        private static bool Flag(AttributeSet a, object key)
        {
            object v = a.getAttribute(key);
            return v is java.lang.Boolean b && b.booleanValue();
        }

        private static float Number(AttributeSet a, object key)
        {
            return a.getAttribute(key) is java.lang.Float f ? f.floatValue() : 0f;
        }

        public static bool isBold(AttributeSet a) { return Flag(a, Bold); }
        public static bool isItalic(AttributeSet a) { return Flag(a, Italic); }
        public static bool isUnderline(AttributeSet a) { return Flag(a, Underline); }
        public static void setBold(MutableAttributeSet a, bool b) { a.addAttribute(Bold, java.lang.Boolean.valueOf(b)); }
        public static void setItalic(MutableAttributeSet a, bool b) { a.addAttribute(Italic, java.lang.Boolean.valueOf(b)); }
        public static void setUnderline(MutableAttributeSet a, bool b) { a.addAttribute(Underline, java.lang.Boolean.valueOf(b)); }
        public static string getFontFamily(AttributeSet a) { return a.getAttribute(FontFamily) as string ?? "Monospaced"; }
        public static void setFontFamily(MutableAttributeSet a, string fam) { a.addAttribute(FontFamily, fam); }
        public static int getFontSize(AttributeSet a) { return a.getAttribute(FontSize) is java.lang.Integer i ? i.intValue() : 12; }
        public static void setFontSize(MutableAttributeSet a, int s) { a.addAttribute(FontSize, java.lang.Integer.valueOf(s)); }
        public static java.awt.Color getForeground(AttributeSet a) { return a.getAttribute(Foreground) as java.awt.Color ?? java.awt.Color.black; }
        public static void setForeground(MutableAttributeSet a, java.awt.Color fg) { a.addAttribute(Foreground, fg); }
        public static float getLineSpacing(AttributeSet a) { return Number(a, LineSpacing); }
        public static void setLineSpacing(MutableAttributeSet a, float i) { a.addAttribute(LineSpacing, java.lang.Float.valueOf(i)); }
        public static float getLeftIndent(AttributeSet a) { return Number(a, LeftIndent); }
        public static void setLeftIndent(MutableAttributeSet a, float i) { a.addAttribute(LeftIndent, java.lang.Float.valueOf(i)); }
        public static float getSpaceAbove(AttributeSet a) { return Number(a, SpaceAbove); }
        public static void setSpaceAbove(MutableAttributeSet a, float i) { a.addAttribute(SpaceAbove, java.lang.Float.valueOf(i)); }
    }

    public class StyleContext
    {
        public const string DEFAULT_STYLE = "default";
        private readonly List<string> pNames = new List<string>();
        private readonly Dictionary<string, Style> pStyles = new Dictionary<string, Style>();

        public StyleContext()
        {
            addStyle(DEFAULT_STYLE, null);
        }

        public virtual Style addStyle(string nm, Style parent)
        {
            Style style = new NamedStyle(nm, parent);
            if (nm != null)
            {
                if (!pStyles.ContainsKey(nm)) pNames.Add(nm);
                pStyles[nm] = style;
            }
            return style;
        }

        public virtual void removeStyle(string nm)
        {
            if (pStyles.Remove(nm)) pNames.Remove(nm);
        }

        public virtual Style getStyle(string nm)
        {
            pStyles.TryGetValue(nm, out Style style);
            return style;
        }

        public virtual java.util.Enumeration getStyleNames()
        {
            var list = new java.util.ArrayList();
            foreach (string name in pNames) list.add(name);
            return java.util.Collections.enumeration(list);
        }

        public class NamedStyle : SimpleAttributeSet, Style
        {
            public NamedStyle(string name, Style parent)
            {
                if (name != null) addAttribute(StyleConstants.NameAttribute, name);
                if (parent != null) setResolveParent(parent);
            }

            public NamedStyle() : this(null, null)
            {
            }

            public virtual string getName()
            {
                return isDefined(StyleConstants.NameAttribute) ? getAttribute(StyleConstants.NameAttribute)?.ToString() : null;
            }

            public override string ToString()
            {
                return "NamedStyle:" + getName();
            }
        }
    }

    public interface Element
    {
        Document getDocument();
        Element getParentElement();
        string getName();
        AttributeSet getAttributes();
        int getStartOffset();
        int getEndOffset();
        int getElementIndex(int offset);
        int getElementCount();
        Element getElement(int index);
        bool isLeaf();
    }

    public interface Document
    {
        int getLength();
        string getText(int offset, int length);
        void insertString(int offset, string str, AttributeSet a);
        void remove(int offs, int len);
        Element getDefaultRootElement();
    }

    public interface StyledDocument : Document
    {
        Style addStyle(string nm, Style parent);
        void removeStyle(string nm);
        Style getStyle(string nm);
        void setCharacterAttributes(int offset, int length, AttributeSet s, bool replace);
        Element getCharacterElement(int pos);
    }

    /// <summary>
    /// A document keeping its text with the attributes of every character; the element tree (a
    /// section of paragraphs of content runs) is built from them when asked for.
    /// </summary>
    public abstract class AbstractDocument : Document
    {
        public const string ParagraphElementName = "paragraph";
        public const string ContentElementName = "content";
        public const string SectionElementName = "section";
        public const string ElementNameAttribute = "$ename";

        internal readonly StringBuilder pText = new StringBuilder("\n");
        internal readonly List<AttributeSet> pAttrs = new List<AttributeSet> { new SimpleAttributeSet() };
        private BranchElement pRoot;

        public virtual int getLength()
        {
            return pText.Length - 1;
        }

        public virtual string getText(int offset, int length)
        {
            if (offset < 0 || length < 0 || offset + length > pText.Length) throw new BadLocationException("Invalid location", offset);
            return pText.ToString(offset, length);
        }

        public virtual void insertString(int offset, string str, AttributeSet a)
        {
            if (string.IsNullOrEmpty(str)) return;
            if (offset < 0 || offset > getLength()) throw new BadLocationException("Invalid insert", offset);
            AttributeSet attrs = a == null ? new SimpleAttributeSet() : a.copyAttributes();
            pText.Insert(offset, str);
            for (int i = 0; i < str.Length; i++) pAttrs.Insert(offset, attrs);
            pRoot = null;
        }

        public virtual void remove(int offs, int len)
        {
            if (len == 0) return;
            if (offs < 0 || len < 0 || offs + len > getLength()) throw new BadLocationException("Invalid remove", offs);
            pText.Remove(offs, len);
            pAttrs.RemoveRange(offs, len);
            pRoot = null;
        }

        public virtual void setCharacterAttributes(int offset, int length, AttributeSet s, bool replace)
        {
            for (int i = offset; i < offset + length && i < pAttrs.Count; i++)
            {
                // Each character gets its own new set, and runs are cut by reference, so styling
                // offsets 2 and 3 of "abcdef" inserted in one call gives leaves ab, c, d and ef.
                // Swing's DefaultStyledDocument splits the run only at the range ends.
                var attrs = replace ? new SimpleAttributeSet() : new SimpleAttributeSet(pAttrs[i]);
                attrs.addAttributes(s);
                pAttrs[i] = attrs;
            }
            pRoot = null;
        }

        public virtual Element getDefaultRootElement()
        {
            if (pRoot == null)
            {
                var root = new BranchElement(this, null, new SimpleAttributeSet(), SectionElementName);
                int start = 0;
                for (int i = 0; i < pText.Length; i++)
                {
                    if (pText[i] != '\n') continue;
                    // Paragraphs get empty attributes with no resolve parent, whereas Swing's
                    // DefaultStyledDocument gives each paragraph the default style as its logical
                    // style.
                    var para = new BranchElement(this, root, new SimpleAttributeSet(), ParagraphElementName);
                    int runStart = start;
                    for (int j = start + 1; j <= i + 1; j++)
                    {
                        // A run ends wherever the attribute object changes, even if its contents
                        // match, so text inserted by two calls with null attributes forms two
                        // leaves. Swing joins adjacent content with equal attributes.
                        if (j == i + 1 || !ReferenceEquals(pAttrs[j], pAttrs[runStart]))
                        {
                            para.pChildren.Add(new LeafElement(this, para, pAttrs[runStart], runStart, j));
                            runStart = j;
                        }
                    }
                    root.pChildren.Add(para);
                    start = i + 1;
                }
                pRoot = root;
            }
            return pRoot;
        }

        public virtual Element getParagraphElement(int pos)
        {
            Element root = getDefaultRootElement();
            return root.getElement(root.getElementIndex(pos));
        }

        public virtual Element getCharacterElement(int pos)
        {
            Element para = getParagraphElement(pos);
            return para.getElement(para.getElementIndex(pos));
        }

        public abstract class AbstractElement : Element
        {
            internal readonly AbstractDocument pDoc;
            internal readonly Element pParent;
            internal readonly AttributeSet pAttributes;

            internal AbstractElement(AbstractDocument aDoc, Element aParent, AttributeSet aAttributes)
            {
                this.pDoc = aDoc;
                this.pParent = aParent;
                this.pAttributes = aAttributes;
            }

            public virtual Document getDocument() { return pDoc; }
            public virtual Element getParentElement() { return pParent; }
            /// <summary>
            /// The held set is returned here; in Swing an element is itself a mutable attribute
            /// set, and getAttributes returns the element.
            /// </summary>
            public virtual AttributeSet getAttributes() { return pAttributes; }
            public abstract string getName();
            public abstract int getStartOffset();
            public abstract int getEndOffset();
            public abstract int getElementIndex(int offset);
            public abstract int getElementCount();
            public abstract Element getElement(int index);
            public abstract bool isLeaf();
        }

        public class BranchElement : AbstractElement
        {
            internal readonly List<Element> pChildren = new List<Element>();
            private readonly string pName;

            internal BranchElement(AbstractDocument aDoc, Element aParent, AttributeSet aAttributes, string aName) : base(aDoc, aParent, aAttributes)
            {
                this.pName = aName;
            }

            public override string getName() { return pName; }
            public override int getStartOffset() { return pChildren.Count == 0 ? 0 : pChildren[0].getStartOffset(); }
            public override int getEndOffset() { return pChildren.Count == 0 ? 0 : pChildren[pChildren.Count - 1].getEndOffset(); }
            public override int getElementCount() { return pChildren.Count; }
            public override Element getElement(int index) { return index >= 0 && index < pChildren.Count ? pChildren[index] : null; }
            public override bool isLeaf() { return false; }

            public override int getElementIndex(int offset)
            {
                for (int i = 0; i < pChildren.Count; i++)
                {
                    if (offset < pChildren[i].getEndOffset()) return i;
                }
                return Math.Max(0, pChildren.Count - 1);
            }
        }

        public class LeafElement : AbstractElement
        {
            private readonly int pStart;
            private readonly int pEnd;

            internal LeafElement(AbstractDocument aDoc, Element aParent, AttributeSet aAttributes, int aStart, int aEnd) : base(aDoc, aParent, aAttributes)
            {
                this.pStart = aStart;
                this.pEnd = aEnd;
            }

            public override string getName() { return ContentElementName; }
            public override int getStartOffset() { return pStart; }
            public override int getEndOffset() { return pEnd; }
            public override int getElementIndex(int offset) { return -1; }
            public override int getElementCount() { return 0; }
            public override Element getElement(int index) { return null; }
            public override bool isLeaf() { return true; }
        }
    }

    public class DefaultStyledDocument : AbstractDocument, StyledDocument
    {
        private readonly StyleContext pStyles;

        public DefaultStyledDocument() : this(new StyleContext())
        {
        }

        public DefaultStyledDocument(StyleContext styles)
        {
            this.pStyles = styles;
        }

        public virtual Style addStyle(string nm, Style parent) { return pStyles.addStyle(nm, parent); }
        public virtual void removeStyle(string nm) { pStyles.removeStyle(nm); }
        public virtual Style getStyle(string nm) { return pStyles.getStyle(nm); }
        public virtual java.util.Enumeration getStyleNames() { return pStyles.getStyleNames(); }
    }

    /// <summary>Walks the elements of a document depth first, parents before children.</summary>
    public class ElementIterator
    {
        private readonly Element pRoot;
        private readonly List<Element> pOrder = new List<Element>();
        private int pIndex = -1;

        public ElementIterator(Document document) : this(document.getDefaultRootElement())
        {
        }

        public ElementIterator(Element root)
        {
            this.pRoot = root;
            // All elements are gathered now, so the walk covers a snapshot taken at construction,
            // whereas Swing's ElementIterator descends from the root as it goes.
            Collect(root);
        }

        private void Collect(Element e)
        {
            if (e == null) return;
            pOrder.Add(e);
            for (int i = 0; i < e.getElementCount(); i++) Collect(e.getElement(i));
        }

        public virtual Element first()
        {
            pIndex = pOrder.Count == 0 ? -1 : 0;
            return pIndex < 0 ? null : pOrder[0];
        }

        public virtual int depth()
        {
            int depth = 0;
            for (Element e = current(); e != null && e != pRoot; e = e.getParentElement()) depth++;
            return depth;
        }

        public virtual Element current()
        {
            if (pIndex < 0) return first();
            return pIndex < pOrder.Count ? pOrder[pIndex] : null;
        }

        public virtual Element next()
        {
            // Called before first, this moves to the root and then past it, so that call gives the
            // root's first child. Swing's ElementIterator returns the root itself from it.
            if (pIndex < 0) first();
            if (pIndex >= pOrder.Count) return null;
            pIndex++;
            return pIndex < pOrder.Count ? pOrder[pIndex] : null;
        }

        public virtual Element previous()
        {
            return pIndex <= 0 || pIndex > pOrder.Count ? null : pOrder[pIndex - 1];
        }
    }

    /// <summary>Writes the elements of a document range to a writer, with indentation.</summary>
    public abstract class AbstractWriter
    {
        protected static readonly char NEWLINE = '\n';
        private readonly java.io.Writer pOut;
        private readonly Document pDoc;
        private readonly ElementIterator pIt;
        private readonly int pStart;
        private readonly int pEnd;
        private int pIndentLevel;
        private int pIndentSpace = 2;
        private int pLineLength = 100;
        private int pCurrLength;
        /// <summary>
        /// The default is a bare newline, whereas Swing takes the document's end-of-line property
        /// or else the system line.separator.
        /// </summary>
        private string pLineSeparator = "\n";

        protected AbstractWriter(java.io.Writer w, Document doc) : this(w, doc, 0, doc.getLength())
        {
        }

        protected AbstractWriter(java.io.Writer w, Document doc, int pos, int len)
        {
            this.pOut = w;
            this.pDoc = doc;
            this.pIt = new ElementIterator(doc.getDefaultRootElement());
            this.pStart = pos;
            this.pEnd = pos + len;
        }

        protected AbstractWriter(java.io.Writer w, Element root) : this(w, root, 0, root.getEndOffset())
        {
        }

        protected AbstractWriter(java.io.Writer w, Element root, int pos, int len)
        {
            this.pOut = w;
            this.pDoc = root.getDocument();
            this.pIt = new ElementIterator(root);
            this.pStart = pos;
            this.pEnd = pos + len;
        }

        public virtual int getStartOffset() { return pStart; }
        public virtual int getEndOffset() { return pEnd; }
        protected internal virtual ElementIterator getElementIterator() { return pIt; }
        protected internal virtual java.io.Writer getWriter() { return pOut; }
        protected internal virtual Document getDocument() { return pDoc; }

        protected internal virtual bool inRange(Element next)
        {
            int start = getStartOffset(), end = getEndOffset();
            return (next.getStartOffset() >= start && next.getStartOffset() < end) || (start >= next.getStartOffset() && start < next.getEndOffset());
        }

        public abstract void write();

        protected internal virtual string getText(Element elem)
        {
            return pDoc.getText(elem.getStartOffset(), elem.getEndOffset() - elem.getStartOffset());
        }

        protected internal virtual void text(Element elem)
        {
            int start = Math.Max(getStartOffset(), elem.getStartOffset());
            int end = Math.Min(getEndOffset(), elem.getEndOffset());
            if (start < end)
            {
                string content = pDoc.getText(start, end - start);
                write(content.ToCharArray(), 0, content.Length);
            }
        }

        protected internal virtual void setLineLength(int l) { pLineLength = l; }
        protected internal virtual int getLineLength() { return pLineLength; }
        protected internal virtual void setCurrentLineLength(int length) { pCurrLength = length; }
        protected internal virtual int getCurrentLineLength() { return pCurrLength; }
        protected internal virtual bool isLineEmpty() { return pCurrLength == 0; }
        protected internal virtual void setIndentSpace(int space) { pIndentSpace = space; }
        protected internal virtual int getIndentSpace() { return pIndentSpace; }
        public virtual void setLineSeparator(string value) { pLineSeparator = value; }
        public virtual string getLineSeparator() { return pLineSeparator; }
        protected internal virtual void incrIndent() { pIndentLevel++; }
        protected internal virtual void decrIndent() { if (pIndentLevel > 0) pIndentLevel--; }
        protected internal virtual int getIndentLevel() { return pIndentLevel; }

        protected internal virtual void indent()
        {
            int count = pIndentLevel * pIndentSpace;
            if (count > 0)
            {
                char[] spaces = new string(' ', count).ToCharArray();
                output(spaces, 0, count);
                pCurrLength += count;
            }
        }

        protected internal virtual void write(char ch)
        {
            write(new[] { ch }, 0, 1);
        }

        protected internal virtual void write(string content)
        {
            if (content != null) write(content.ToCharArray(), 0, content.Length);
        }

        protected internal virtual void writeLineSeparator()
        {
            write(pLineSeparator);
        }

        /// <summary>
        /// Newlines become the line separator and the line length is tracked, but lines are never
        /// wrapped at getLineLength, unlike Swing's AbstractWriter when wrapping is enabled.
        /// </summary>
        protected internal virtual void write(char[] chars, int startIndex, int length)
        {
            int last = startIndex;
            for (int i = startIndex; i < startIndex + length; i++)
            {
                if (chars[i] == '\n')
                {
                    output(chars, last, i - last);
                    char[] sep = pLineSeparator.ToCharArray();
                    output(sep, 0, sep.Length);
                    pCurrLength = 0;
                    last = i + 1;
                }
            }
            output(chars, last, startIndex + length - last);
            pCurrLength += startIndex + length - last;
        }

        protected internal virtual void writeAttributes(AttributeSet attr)
        {
            java.util.Enumeration names = attr.getAttributeNames();
            while (names.hasMoreElements())
            {
                object name = names.nextElement();
                write(" " + name + "=" + attr.getAttribute(name));
            }
        }

        protected internal virtual void output(char[] content, int start, int length)
        {
            if (length > 0) pOut.write(content, start, length);
        }
    }

    public abstract class EditorKit
    {
        public abstract string getContentType();

        public virtual Document createDefaultDocument()
        {
            return new DefaultStyledDocument();
        }

        public abstract void read(java.io.Reader @in, Document doc, int pos);

        public abstract void write(java.io.Writer @out, Document doc, int pos, int len);
    }

    public class DefaultEditorKit : EditorKit
    {
        public override string getContentType() { return "text/plain"; }

        public override void read(java.io.Reader @in, Document doc, int pos)
        {
            // Every carriage return is dropped, so text with lone \r line ends loses its breaks.
            // Swing's DefaultEditorKit turns \r\n and lone \r into \n and records the original
            // ending as a document property.
            var sb = new StringBuilder();
            int c;
            while ((c = @in.read()) >= 0) if (c != '\r') sb.Append((char)c);
            doc.insertString(pos, sb.ToString(), null);
        }

        public override void write(java.io.Writer @out, Document doc, int pos, int len)
        {
            // The text goes out as stored, with \n line ends, whereas Swing writes the document's
            // end-of-line string, or the system separator, in place of each \n.
            @out.write(doc.getText(pos, len));
        }
    }

    public class StyledEditorKit : DefaultEditorKit
    {
    }
}

namespace javax.swing.text
{
    /// <summary>A text component over a document; it keeps caret and selection and draws nothing.</summary>
    [System.Serializable]
    public abstract class JTextComponent : javax.swing.JComponent
    {
        private Document pDocument;
        private bool pEditable = true;
        private int pSelectionStart;
        private int pSelectionEnd;

        protected JTextComponent() { }

        protected JTextComponent(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public virtual Document getDocument() { return pDocument; }
        public virtual void setDocument(Document doc) { pDocument = doc; }
        public virtual bool isEditable() { return pEditable; }
        public virtual void setEditable(bool b) { pEditable = b; }
        public virtual int getCaretPosition() { return pSelectionEnd; }

        public virtual void setCaretPosition(int position)
        {
            if (position < 0 || position > pDocument.getLength()) throw new java.lang.IllegalArgumentException("bad position: " + position);
            pSelectionStart = pSelectionEnd = position;
        }

        public virtual int getSelectionStart() { return System.Math.Min(pSelectionStart, pSelectionEnd); }
        public virtual int getSelectionEnd() { return System.Math.Max(pSelectionStart, pSelectionEnd); }
        /// <summary>
        /// Each end is stored on its own and the getters order them, so setSelectionStart(10) with
        /// the end at 5 gives a selection from 5 to 10. Swing's setSelectionStart goes through
        /// select, which leaves an empty selection at 10.
        /// </summary>
        public virtual void setSelectionStart(int selectionStart) { pSelectionStart = Clamp(selectionStart); }
        public virtual void setSelectionEnd(int selectionEnd) { pSelectionEnd = Clamp(selectionEnd); }

        private int Clamp(int aPos)
        {
            return System.Math.Max(0, System.Math.Min(aPos, pDocument.getLength()));
        }

        public virtual void select(int selectionStart, int selectionEnd)
        {
            pSelectionStart = Clamp(selectionStart);
            pSelectionEnd = System.Math.Max(pSelectionStart, Clamp(selectionEnd));
        }

        public virtual string getSelectedText()
        {
            return getSelectionEnd() == getSelectionStart() ? null : pDocument.getText(getSelectionStart(), getSelectionEnd() - getSelectionStart());
        }

        public virtual string getText()
        {
            return pDocument.getText(0, pDocument.getLength());
        }

        public virtual void setText(string t)
        {
            pDocument.remove(0, pDocument.getLength());
            if (!string.IsNullOrEmpty(t)) pDocument.insertString(0, t, null);
            pSelectionStart = pSelectionEnd = pDocument.getLength();
        }

        /// <summary>No layout takes place, so a position maps to an empty rectangle at the origin.</summary>
        public virtual java.awt.Rectangle modelToView(int pos)
        {
            if (pos < 0 || pos > pDocument.getLength()) throw new BadLocationException("Position not represented by view", pos);
            return new java.awt.Rectangle(0, 0, 0, 0);
        }
    }
}
