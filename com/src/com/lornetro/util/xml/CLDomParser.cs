/*
 * Turns character input into a tree of CLDomElement, CLDomText, CLDomCData and CLDomComment nodes
 * under a CLDomDocument, reading one tag at a time. The public parse overloads wrap a string or
 * Reader and map failures to CDomException. The private parse first skips prologs, then walks
 * tags: each open tag other than a comment becomes an element whose attributes are split out of
 * the tag text, and close tags return to the enclosing element kept on a stack. Lookahead comes
 * from peek, which marks and resets the reader, so any reader given must support mark and reset.
 * The current element, the stack and the character count are instance fields reset at each parse,
 * so one instance serves one parse at a time.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.tracecli;
using java.io;
using java.lang;

namespace com.lornetro.util.xml
{
    public class CLDomParser : global::java.lang.Object
    {
        /// <summary>
        /// Stores the tracer that parse(Reader) and parse(String) hand to each new document; the
        /// element stack is created once here and only cleared on later parses.
        /// </summary>
        [LineNumberTable(new byte[] {159, 124, 98, 233, 40, 200, 136, 204, 238, 79, 104, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CLDomParser(ITracer aTracer)
            : base()
        {
            this.pCurrentElement = null;
            this.pNbReadChar = 0;
            this.pStackOfElmts = new java.util.Stack();
            this.pXmlEntityId = new StringBuilder(10);
            this.pTracer = aTracer;
            this.pCurrentElement = null;
        }

        /// <summary>
        /// Uses the tracer given to the constructor, or the null tracer when the no-argument
        /// constructor was used.
        /// </summary>
        [LineNumberTable(133)]
        [Throws(new string[] {"com.lornetro.util.CException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CLDomDocument parse(Reader aReader)
        {
            return this.parse((ITracer) this.pTracer, aReader);
        }

        /// <summary>
        /// Returns the root element once its matching close tag arrives with the stack empty, or at
        /// once when the root is self-closing; every element read before then is already attached
        /// below it. Trace of "&lt;a&gt;&lt;b/&gt;&lt;/a&gt;": a becomes current without being
        /// pushed, b is self-closing and is appended to a, and "&lt;/a&gt;" finds the stack empty
        /// and returns a, leaving any later input unread.
        /// </summary>
        [LineNumberTable(new byte[] {159, 102, 66, 168, 231, 73, 109, 177, 177, 137, 223, 17, 148, 191, 43, 174, 232, 69, 252, 70, 106, 165, 174, 113, 236, 69, 113, 233, 70, 106, 107, 134, 100, 138, 235, 72, 142, 149, 111, 230, 69, 170, 100, 173, 136, 174, 100, 134, 174, 166, 106, 133, 223, 17, 107, 203, 100, 142, 141, 142, 205, 100, 106, 133, 106, 133, 234, 69, 133, 191, 17, 133, 205, 203, 140, 107, 166, 165, 234, 70, 137, 175, 133, 137, 179, 139, 169, 196})]
        [Throws(new string[] {"java.io.IOException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CLDomElement parse(Reader aReader, CLDomDocument aLDomDocument)
        {
            // Resetting here drops any element or stack left by an earlier parse that threw, so a
            // reused instance starts empty.
            this.setReader(aReader);
            this.pCurrentElement = null;
            this.pStackOfElmts.clear();
            // Prologs must come first; after this the next character is an opening '<' that is not
            // followed by a prolog marker.
            this.skipPrologs();
            while (true)
            {
                string text = this.readTag();
                text = java.lang.String.instancehelper_trim(text);
                if (java.lang.String.instancehelper_startsWith(text, "</"))
                {
                    // For "</a>" the two-character prefix and the last character are cut off,
                    // leaving "a".
                    string closeTagName = java.lang.String.instancehelper_substring(text, 2, java.lang.String.instancehelper_length(text) - 1);
                    if (this.pCurrentElement == null)
                    {
                        throw new IOException(new StringBuilder().append("Got close tag '").append(closeTagName).append("' without open tag.").toString());
                    }
                    // The name must equal the open element's name character for character;
                    // whitespace inside the close tag is not removed.
                    if (!java.lang.String.instancehelper_equals(closeTagName, (object) this.pCurrentElement.getNodeName()))
                    {
                        throw new IOException(new StringBuilder().append("Expected close tag for '").append(this.pCurrentElement.getNodeName()).append("' but got '").append(closeTagName).append("'.").toString());
                    }
                    // The root is never on the stack, so an empty stack means the element being
                    // closed is the root and parsing ends here.
                    if (this.pStackOfElmts.empty())
                    {
                        return this.pCurrentElement;
                    }
                    // Popping restores the enclosing element; the closed one was already attached
                    // to it when it was opened.
                    this.pCurrentElement = (CLDomElement) this.pStackOfElmts.pop();
                }
                else
                {
                    // The first space, tab or newline splits the tag name from its attributes; for
                    // "<a x='1'>" or "<a\nx='1'>" the name is "a" and the remainder is "x='1'>".
                    int pos = text.IndexOfAny(new char[] { ' ', '\t', '\r', '\n' });
                    // tag keeps the whole trimmed tag for the comment case below, because text is
                    // about to be cut down to the attribute part.
                    string tag = text;
                    string tagName;
                    // With no whitespace the tag is a bare name: "<a/>" gives name "a" with
                    // remainder "/>", and "<a>" gives "a" with an empty remainder.
                    if (pos < 0)
                    {
                        if (java.lang.String.instancehelper_endsWith(text, "/>"))
                        {
                            tagName = java.lang.String.instancehelper_substring(text, 1, java.lang.String.instancehelper_length(text) - 2);
                            text = "/>";
                        }
                        else
                        {
                            tagName = java.lang.String.instancehelper_substring(text, 1, java.lang.String.instancehelper_length(text) - 1);
                            text = "";
                        }
                    }
                    else
                    {
                        tagName = java.lang.String.instancehelper_substring(text, 1, pos);
                        text = java.lang.String.instancehelper_substring(text, pos + 1);
                    }
                    // A comment is recognised by its "!--" opener whether or not a space, tab or
                    // newline follows it; "<!--x-->" holds the comment "x".
                    if (java.lang.String.instancehelper_startsWith(tagName, "!--"))
                    {
                        // For "<!-- hi -->" the split at the space leaves name "!--" and remainder
                        // "hi -->", and extractComment returns "hi "; otherwise the comment is
                        // taken from the full tag past its first four characters.
                        CLDomComment cLDomComment = new CLDomComment(aLDomDocument, this.extractComment(java.lang.String.instancehelper_equals(tagName, (object) "!--") ? text : java.lang.String.instancehelper_substring(tag, 4)));
                        // Comments become children of the open element and, like self-closing
                        // tags, are never pushed.
                        this.pCurrentElement.appendChild(cLDomComment);
                    }
                    else
                    {
                        // selfClosing becomes 1 when the tag is self-closing; such an element gets no
                        // text and is never pushed.
                        CLDomElement cLDomElement = new CLDomElement(aLDomDocument, tagName);
                        int selfClosing = 0;
                        // Each pass removes one name=value pair from the front of text; the loop
                        // ends on a bare "/>" or ">" or when text is used up. For "x='1' y=2>" the
                        // first pass sets x to 1 and leaves " y=2>", and the second sets y to 2
                        // and leaves an empty string.
                        while (java.lang.String.instancehelper_length(text) > 0)
                        {
                            text = java.lang.String.instancehelper_trim(text);
                            if (java.lang.String.instancehelper_equals(text, (object) "/>"))
                            {
                                selfClosing = 1;
                                break;
                            }
                            if (java.lang.String.instancehelper_equals(text, (object) ">"))
                            {
                                break;
                            }
                            // An attribute needs '='; a word without one fails the whole parse.
                            pos = java.lang.String.instancehelper_indexOf(text, '=');
                            if (pos < 0)
                            {
                                throw new IOException(new StringBuilder().append("Invalid attribute for tag '").append(tagName).append("'.").toString());
                            }
                            // Everything before the first '=' becomes the attribute name as it
                            // stands.
                            string aName = java.lang.String.instancehelper_substring(text, 0, pos);
                            text = java.lang.String.instancehelper_substring(text, pos + 1);
                            bool quoted = false;
                            if (java.lang.String.instancehelper_startsWith(text, "\""))
                            {
                                // For a quoted value, pos points at the closing quote, and the
                                // value excludes both quotes.
                                pos = java.lang.String.instancehelper_indexOf(text, '"', 1);
                                quoted = true;
                            }
                            else if (java.lang.String.instancehelper_startsWith(text, "'"))
                            {
                                pos = java.lang.String.instancehelper_indexOf(text, '\'', 1);
                                quoted = true;
                            }
                            else
                            {
                                quoted = false;
                                // An unquoted value ends at the first code 32, else at the first
                                // '>', else at the first '/'; the character found is dropped
                                // together with the value.
                                pos = java.lang.String.instancehelper_indexOf(text, 32);
                                if (pos < 0)
                                {
                                    pos = java.lang.String.instancehelper_indexOf(text, '>');
                                    if (pos < 0)
                                    {
                                        pos = java.lang.String.instancehelper_indexOf(text, '/');
                                    }
                                }
                            }
                            // A quoted value with no closing quote, or an unquoted one with none
                            // of the three end characters, fails the whole parse.
                            if (pos < 0)
                            {
                                throw new IOException(new StringBuilder().append("Invalid attribute for tag '").append(tagName).append("'.").toString());
                            }
                            string aValue;
                            if (quoted)
                            {
                                aValue = java.lang.String.instancehelper_substring(text, 1, pos);
                            }
                            else
                            {
                                aValue = java.lang.String.instancehelper_substring(text, 0, pos);
                            }
                            cLDomElement.setAttribute(aName, aValue);
                            // Skipping pos + 1 drops the closing quote or the end character, so
                            // the next pass sees only what follows.
                            text = java.lang.String.instancehelper_substring(text, pos + 1);
                        }
                        if (selfClosing == 0)
                        {
                            // Only an open tag that is not self-closing reads the text that
                            // follows it, before any child tag; this attaches either a text node,
                            // possibly empty, or the character-data nodes found there.
                            this.readText(aLDomDocument, cLDomElement);
                        }
                        // With no current element this is the root and stays unattached here; the
                        // public parse appends it to the document.
                        if (this.pCurrentElement != null)
                        {
                            this.pCurrentElement.appendChild(cLDomElement);
                        }
                        if (selfClosing != 0)
                        {
                            // A self-closing root is the whole tree, so it is returned without
                            // reading further.
                            if (this.pCurrentElement == null)
                            {
                                // return the first one in the case of root element
                                return cLDomElement;
                            }
                        }
                        else
                        {
                            // The outer element is pushed only when one exists, which keeps the
                            // root off the stack and makes the empty-stack test on a close tag
                            // mean the root has closed.
                            if (this.pCurrentElement != null)
                            {
                                this.pStackOfElmts.push(this.pCurrentElement);
                            }
                            this.pCurrentElement = cLDomElement;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any java.lang.Exception from parsing, including the IOException thrown for malformed
        /// input, is rethrown as a CDomException with code 101 and its message prefixed by
        /// "CLDomParser:"; exceptions that do not map to java.lang.Exception are rethrown
        /// unchanged, and no document is returned in either case.
        /// </summary>
        [LineNumberTable(new byte[] {159, 115, 162, 168, 255, 8, 69, 227, 61, 130, 159, 15})]
        [Throws(new string[] {"com.lornetro.util.CException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CLDomDocument parse(ITracer aTracer, Reader aReader)
        {
            CLDomDocument cLDomDocument = new CLDomDocument(aTracer);
            try
            {
                CLDomNode aNewChild = this.parse(aReader, cLDomDocument);
                // The root returned by the private parse becomes the document's child only when
                // parsing succeeds.
                cLDomDocument.appendChild(aNewChild);
            }
            catch (System.Exception ex)
            {
                global::java.lang.Exception mappedEx = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
                if (mappedEx != null)
                {
                    global::java.lang.Exception exception = mappedEx;
                    int returnCode = 101;
                    throw new CDomException(returnCode, exception, new StringBuilder().append("CLDomParser:").append(global::java.lang.Throwable.instancehelper_getMessage(exception)).toString());
                }
                throw;
            }
            return cLDomDocument;
        }

        /// <summary>
        /// The character count restarts with each reader, so counts in error messages are relative
        /// to this input.
        /// </summary>
        [LineNumberTable(new byte[] {159, 33, 98, 104, 104})]
        private void setReader(Reader aReader)
        {
            this.pReader = aReader;
            this.pNbReadChar = 0;
        }

        /// <summary>
        /// Loops over leading declarations: after whitespace it peeks two characters; the first
        /// must be '&lt;', and only when the second is code 63 or 33 is a prolog skipped and the
        /// loop repeated. Any other second character ends the loop with nothing consumed, leaving
        /// the root tag for readTag. Because 33 is included, a comment before the root is skipped
        /// here rather than stored.
        /// </summary>
        [LineNumberTable(new byte[] {158, 245, 130, 135, 104, 136, 136, 191, 41, 143, 231, 70, 102})]
        [Throws(new string[] {"java.io.IOException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void skipPrologs()
        {
            while (true)
            {
                this.skipWhitespace();
                // Two characters are peeked, not read, so the root tag is still unread when the
                // loop ends.
                int[] array = new int[2];
                this.peek(array);
                if (array[0] != 60)
                {
                    throw new IOException(new StringBuilder().append("Expected [<] but got [").append((char) array[0]).append("]. nbReadChar [").append(this.getNbReadChar()).append("]").toString());
                }
                if (array[1] != 63 && array[1] != 33)
                {
                    break;
                }
                this.skipProlog();
            }
        }

        /// <summary>
        /// Consumes whitespace, then requires '&lt;' and reads through the first code 62 inclusive;
        /// any other character before the tag, such as text following a child's close tag, throws,
        /// as does end of input inside the tag.
        /// </summary>
        [LineNumberTable(new byte[] {159, 23, 130, 135, 135, 104, 134, 191, 8, 111, 139, 145, 143})]
        [Throws(new string[] {"java.io.IOException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string readTag()
        {
            this.skipWhitespace();
            StringBuilder stringBuilder = new StringBuilder();
            int ch = this.peek();
            if (ch != 60)
            {
                throw new IOException(new StringBuilder().append("Expected < but got ").append((char) ch).toString());
            }
            stringBuilder.append((char) this.readChar());
            while (true)
            {
                int next = this.peek();
                if (next == 62)
                {
                    break;
                }
                if (next < 0)
                {
                    throw new IOException("Unexpected end of input in tag.");
                }
                stringBuilder.append((char) this.readChar());
            }
            // The loop stops before the closing character, so it is read and appended here to
            // complete the tag.
            stringBuilder.append((char) this.readChar());
            return stringBuilder.toString();
        }

        /// <summary>
        /// Cuts at the first "--&gt;" and returns what precedes it; with no marker the input comes
        /// back whole.
        /// </summary>
        [LineNumberTable(new byte[] {159, 27, 98, 109, 133, 204})]
        [Throws(new string[] {"java.io.IOException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string extractComment(string aTag)
        {
            int endPos = java.lang.String.instancehelper_indexOf(aTag, "-->");
            if (endPos != -1)
            {
                return java.lang.String.instancehelper_substring(aTag, 0, endPos);
            }
            return aTag;
        }

        /// <summary>
        /// Character-data sections take priority: if at least one is found directly, plain text is
        /// not read here. Otherwise characters up to the next '&lt;' form one text node, an empty
        /// one when a tag follows at once, and end of input before that '&lt;' throws.
        /// </summary>
        [LineNumberTable(new byte[] {159, 16, 130, 138, 132, 103, 139, 145, 153})]
        [Throws(new string[] {"java.io.IOException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void readText(CLDomDocument aLDomDocument, CLDomNode aParent)
        {
            if (!this.readCDatas(aLDomDocument, aParent))
            {
                StringBuilder stringBuilder = new StringBuilder();
                while (true)
                {
                    int next = this.peek();
                    if (next == 60)
                    {
                        break;
                    }
                    if (next < 0)
                    {
                        throw new IOException("Unexpected end of input in text.");
                    }
                    // Entities are decoded as the text is read, so "&amp;" contributes one
                    // character to the text node.
                    stringBuilder.append((char) this.readTextChar());
                }
                aParent.appendChild(new CLDomText(aLDomDocument, stringBuilder.toString()));
            }
        }

        /// <summary>
        /// Every read goes through here, so pNbReadChar also counts characters read during peeks
        /// and then undone by reset, while skip calls on the reader bypass it. End of input returns
        /// -1 unchanged.
        /// </summary>
        [LineNumberTable(new byte[] {159, 47, 98, 109, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"java.io.IOException"})]
        private int readChar()
        {
            int result = this.pReader.read();
            this.pNbReadChar++;
            return result;
        }

        /// <summary>
        /// Called by readTextChar once code 38 has been read; it collects characters through code
        /// 59 into one entity string starting with '&amp;' and lets CXmlFacilities.entity2Char turn
        /// that whole string into one character. End of input before code 59 throws.
        /// </summary>
        [LineNumberTable(new byte[] {159, 40, 162, 110, 175, 104, 111, 134})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"java.io.IOException"})]
        private int readXmlEntity()
        {
            // A fresh builder per entity keeps the previous entity's characters out of this one.
            this.pXmlEntityId = new StringBuilder(10);
            this.pXmlEntityId.append('&');
            int num;
            do
            {
                num = this.readChar();
                if (num < 0)
                {
                    throw new IOException("Unexpected end of input in entity.");
                }
                this.pXmlEntityId.append((char) num);
            } while (num != 59);
            return CXmlFacilities.entity2Char(this.pXmlEntityId.toString());
        }

        /// <summary>
        /// At end of input peek returns -1, which cast to char is not whitespace, so the loop also
        /// stops there.
        /// </summary>
        [LineNumberTable(new byte[] {158, 238, 130, 143, 138})]
        [Throws(new string[] {"java.io.IOException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void skipWhitespace()
        {
            while (true)
            {
                if (!Character.isWhitespace((char) this.peek()))
                {
                    break;
                }
                this.readChar();
            }
        }

        /// <summary>
        /// mark(1) allows one read before reset, so the next read returns the same character; the
        /// count still grows by one.
        /// </summary>
        [LineNumberTable(new byte[] {159, 51, 162, 109, 104, 140})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"java.io.IOException"})]
        private int peek()
        {
            this.pReader.mark(1);
            int result = this.readChar();
            this.pReader.reset();
            return result;
        }

        /// <summary>
        /// Appends consecutive sections to aParent and reports whether any was found; whitespace
        /// between sections is not skipped, so only back-to-back sections are collected.
        /// </summary>
        [LineNumberTable(new byte[] {159, 10, 98, 195, 105, 100, 99, 105, 133})]
        [Throws(new string[] {"java.io.IOException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool readCDatas(CLDomDocument aLDomDocument, CLDomNode aParent)
        {
            int found = 0;
            while (true)
            {
                CLDomNode aChild = this.readCData(aLDomDocument);
                if (aChild == null)
                {
                    break;
                }
                aParent.appendChild(aChild);
                found = 1;
            }
            return found != 0;
        }

        [LineNumberTable(new byte[] {159, 44, 66, 104, 134, 202})]
        [Throws(new string[] {"java.io.IOException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int readTextChar()
        {
            int ch = this.readChar();
            if (ch == 38)
            {
                return this.readXmlEntity();
            }
            return ch;
        }

        /// <summary>
        /// Returns null without consuming anything unless the next CDATA_START_LENGTH characters
        /// equal CDATA_START. Otherwise it skips them, copies characters one at a time until the
        /// next three match CDATA_END, skips those, and returns the copy as a CLDomCData; entities
        /// are not decoded here.
        /// </summary>
        [LineNumberTable(new byte[] {159, 4, 66, 108, 104, 112, 131, 103, 144, 172, 136, 144, 112, 195, 177})]
        [Throws(new string[] {"java.io.IOException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CLDomNode readCData(CLDomDocument aLDomDocument)
        {
            bool flag = true;
            int[] startChars = new int[CDATA_START_LENGTH];
            this.peek(startChars);
            if (this.compareIntArrays(startChars, CLDomParser.CDATA_START) != flag)
            {
                return null;
            }
            StringBuilder stringBuilder = new StringBuilder();
            // skip consumes the opener without going through readChar, so pNbReadChar does not
            // count it.
            this.pReader.skip((long) startChars.Length);
            int[] endChars = new int[CDATA_END_LENGTH];
            while (true)
            {
                this.peek(endChars);
                if (this.compareIntArrays(endChars, CLDomParser.CDATA_END) == flag)
                {
                    this.pReader.skip((long) endChars.Length);
                    break;
                }
                // At end of input the first peeked slot holds -1, which never matches CDATA_END,
                // so this is the exit for an unterminated section.
                if (endChars[0] < 0)
                {
                    throw new IOException("Unexpected end of input in character data.");
                }
                stringBuilder.append((char) this.readChar());
            }
            return new CLDomCData(aLDomDocument, stringBuilder.toString());
        }

        /// <summary>
        /// Fills the buffer with the next buffer.Length reads and resets, so nothing is consumed;
        /// slots past the end of input hold -1, and the count still rises by the buffer length.
        /// </summary>
        [LineNumberTable(new byte[] {159, 31, 162, 110, 136, 10, 199, 110})]
        [Throws(new string[] {"java.io.IOException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void peek(int[] buffer)
        {
            this.pReader.mark(buffer.Length);
            int i = 0;
            while (true)
            {
                if (i >= buffer.Length)
                {
                    break;
                }
                buffer[i] = this.readChar();
                ++i;
            }
            this.pReader.reset();
            return;
        }

        /// <summary>
        /// Element-by-element equality; arrays of different lengths are never equal.
        /// </summary>
        [LineNumberTable(new byte[] {159, 121, 98, 135, 163, 136, 137, 227, 60, 231, 72})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool compareIntArrays(int[] a1, int[] a2)
        {
            if (a1.Length != a2.Length)
            {
                return false;
            }
            int i = 0;
            while (true)
            {
                if (i >= a1.Length)
                {
                    break;
                }
                if (a1[i] != a2[i])
                {
                    return false;
                }
                ++i;
            }
            return true;
        }

        /// <summary>
        /// Expects the reader at the two-character opener and skips it, uncounted, then consumes up
        /// to and including the matching code 62. A nested code 60 recurses, so each nested
        /// bracketed part must close before the outer one can; end of input at any depth throws.
        /// </summary>
        [LineNumberTable(new byte[] {158, 252, 66, 207, 136, 134, 104, 131, 166, 201, 136, 99})]
        [Throws(new string[] {"java.io.IOException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void skipProlog()
        {
            this.pReader.skip(2L);
            while (true)
            {
                int ch = this.peek();
                if (ch == 62)
                {
                    this.readChar();
                    break;
                }
                if (ch < 0)
                {
                    throw new IOException("Unexpected end of input in prolog.");
                }
                if (ch == 60)
                {
                    this.skipProlog();
                }
                else
                {
                    this.readChar();
                }
            }
        }

        /// <summary>
        /// Only skipPrologs puts this count into an error message.
        /// </summary>
        [LineNumberTable(429)]
        private int getNbReadChar()
        {
            return this.pNbReadChar;
        }

        /// <summary>
        /// Falls back to the shared instance from CTracerNull.getInstance as the tracer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CLDomParser()
            : this(CTracerNull.getInstance())
        {
        }

        /// <summary>
        /// Wraps the string in a StringReader, which supports the mark and reset that peek relies
        /// on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"com.lornetro.util.CException"})]
        [LineNumberTable(145)]
        public virtual CLDomDocument parse(string aXmlFlux)
        {
            return this.parse(this.pTracer, new StringReader(aXmlFlux));
        }

        /// <summary>
        /// The lengths are taken from the arrays so readCData sizes its peek buffers to match them.
        /// </summary>
        [LineNumberTable(new byte[] {159, 137, 98, 155, 236, 69, 159, 27})]
        static CLDomParser()
        {
            CLDomParser.CDATA_END = new int[3]
            {
                93,
                93,
                62
            };
            CLDomParser.CDATA_END_LENGTH = CLDomParser.CDATA_END.Length;
            CLDomParser.CDATA_START = new int[9]
            {
                60,
                33,
                91,
                67,
                68,
                65,
                84,
                65,
                91
            };
            CLDomParser.CDATA_START_LENGTH = CLDomParser.CDATA_START.Length;
        }

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] CDATA_END;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int CDATA_END_LENGTH;

        public const string CDATA_END_STR = "]]>";

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int[] CDATA_START;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static int CDATA_START_LENGTH;

        public const string CDATA_START_STR = "<![CDATA[";

        private const string COMMENT_END = "-->";

        private const string COMMENT_START = "!--";

        internal const string ENDTAG_LASTCHAR = ">";

        internal const string ENDTAG_PREFIX = "</";

        internal const string ENDTAG_SUFFIX = "/>";

        internal const string QUOTE_DOUBLE = "\"";

        internal const string QUOTE_SIMPLE = "'";

        /// <summary>
        /// Element whose children are being read; null before the root tag has been opened.
        /// </summary>
        private CLDomElement pCurrentElement;

        private Reader pReader;

        /// <summary>
        /// Number of characters passed through readChar since setReader, including peeked ones.
        /// </summary>
        private int pNbReadChar;

        /// <summary>
        /// Enclosing open elements of pCurrentElement, innermost on top; the root itself is never
        /// pushed.
        /// </summary>
        [Signature("Ljava/util/Stack<Lcom/lornetro/util/xml/CLDomElement;>;")]
        private java.util.Stack pStackOfElmts;

        private ITracer pTracer;

        /// <summary>
        /// Replaced by readXmlEntity for each entity, so it holds only the last one read.
        /// </summary>
        private StringBuilder pXmlEntityId;
    }

}
