/*
 * Writes formatted log entries, compares map entries, and loads a version history. CFormatedLog
 * maps each logLine, logText, logDescr, logErr and logTitle call onto the inherited addLine,
 * addText, addThrowable and addErr calls, in argument order. CGenericMapEntryComparator orders map
 * entries by key. CHistory reads an XML resource found through the application object's class and
 * feeds it to CXmlParser with a CHistoryDocHandler. That handler builds two things at once: an
 * indented plain-text rendering, and a tree of CHistoryVersions, CHistoryVersion, CHistoryModif
 * and detail strings, which parse later replays to an IHistoryHandler at levels 0, 1 and 2.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.lornetro.util.xml;
using java.io;
using java.lang;
using java.util;

namespace com.lornetro.util
{
    /// <summary>
    /// Each entry is one addLine call for the caller and header line, followed by zero or more
    /// addText, addThrowable or addErr calls for the body, so body parts always follow their
    /// header.
    /// </summary>
    [Implements(new string[] { "com.lornetro.util.IFormatedLog" })]
    public class CFormatedLog : CTraceFacility, IFormatedLog
    {
        // All three constructors call traceFileOn right after the base constructor, so every new
        // instance starts with that setting switched on.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 131, 98, 107, 105 })]
        public CFormatedLog(string aFileId, string aRootPath)
            : base(aFileId, aRootPath)
        {

            this.traceFileOn();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 105, 66, 107 })]
        public virtual void logLine(object aWho, string aLine)
        {
            this.addLine(aWho, aLine);
        }

        // The header line is added before the text, so the text comes after the line it belongs
        // to.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 103, 130, 105, 106 })]
        public virtual void logLine(object aWho, string aLine, string aText)
        {
            this.addLine(aWho, aLine);
            this.addText(aText);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 95, 98, 106 })]
        public virtual void logText(string aText)
        {
            this.addText(aText);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 97, 98, 105, 106 })]
        public virtual void logLine(object aWho, string aLine, System.Exception e)
        {
            this.addLine(aWho, aLine);
            this.addThrowable(e);
        }

        // The text is built by CStringFacilities.toStringDescr; the int, bool and long overloads
        // differ only in the value type passed to it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 118, 130, 112 })]
        public virtual void logDescr(string aId, string aValue)
        {
            this.addText(CStringFacilities.toStringDescr(aId, aValue));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 122, 66, 112 })]
        public virtual void logDescr(string aId, int aValue)
        {
            this.addText(CStringFacilities.toStringDescr(aId, aValue));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 124, 97, 67, 112 })]
        public virtual void logDescr(
          string aId,
          bool aValue)
        {
            this.addText(CStringFacilities.toStringDescr(aId, aValue));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 108, 130, 106 })]
        public virtual void logErr(System.Exception e)
        {
            this.addThrowable(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 134, 98, 106, 105 })]
        public CFormatedLog(string aFileId)
            : base(aFileId)
        {

            this.traceFileOn();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 128, 130, 108, 105 })]
        public CFormatedLog(string aFileId, string aRootPath, int aLogKind)
            : base(aFileId, aRootPath, aLogKind)
        {

            this.traceFileOn();
        }

        protected internal const string DEFAULT_LOGNAME_PREFIX = "Log";
        public const int LOG_HTML = 1;
        public const int LOG_TEXT = 0;

        // Returns the literal "Log", which is the same text as DEFAULT_LOGNAME_PREFIX, as this
        // class's file-name prefix for the base class.
        [LineNumberTable(66)]
        protected internal override string getPrefixFileName()
        {
            return "Log";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 120, 98, 112 })]
        public virtual void logDescr(string aId, long aValue)
        {
            this.addText(CStringFacilities.toStringDescr(aId, aValue));
        }

        // Unlike the Exception overloads, the error here is a plain string, so it goes to addErr
        // rather than addThrowable.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 116, 162, 105, 106 })]
        public virtual void logErr(object aWho, string aLine, string e)
        {
            this.addLine(aWho, aLine);
            this.addErr(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 113, 98, 105, 106 })]
        public virtual void logErr(object aWho, string aLine, System.Exception e)
        {
            this.addLine(aWho, aLine);
            this.addThrowable(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 110, 66, 106 })]
        public virtual void logErr(string e)
        {
            this.addErr(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 101, 66, 105, 104, 107 })]
        public virtual void logLine(
          object aWho,
          string aLine,
          string aText,
          string aText1)
        {
            this.addLine(aWho, aLine);
            this.addText(aText);
            this.addText(aText1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 100, 162, 105, 104, 105, 107 })]
        public virtual void logLine(
          object aWho,
          string aLine,
          string aText,
          string aText1,
          string aText2)
        {
            this.addLine(aWho, aLine);
            this.addText(aText);
            this.addText(aText1);
            this.addText(aText2);
        }

        // Uses Java format syntax, so logText("%d items", 3) writes "3 items". The result then
        // goes through the single-string logText, so an override of that method also changes this
        // one.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 92, 66, 112 })]
        public virtual void logText(string aFormat, params object[] aArgs)
        {
            this.logText(java.lang.String.format(aFormat, aArgs));
        }

        // A null title becomes empty and '§' is appended, so "Start" is logged as "Start§" and
        // null as "§". The result goes through the two-argument virtual logLine.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 91, 162, 127, 15 })]
        public virtual void logTitle(object aWho, string aTitle)
        {
            this.logLine(aWho, new StringBuilder().append(aTitle != null ? aTitle : "").append('§').toString());
        }
    }

    /// <summary>
    /// When both keys are strings they are compared lexically, so "apple" sorts before "banana". In
    /// every other case, including one string key and one non-string key, the keys' hash codes are
    /// compared numerically, and keys with equal hash codes compare as 0.
    /// </summary>
    [Signature("Ljava/lang/Object;Ljava/util/Comparator<Ljava/util/Map$Entry<**>;>;")]
    public class CGenericMapEntryComparator : java.lang.Object, Comparator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 137, 130, 105 })]
        public CGenericMapEntryComparator()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 135, 130, 104, 136, 113, 104, 104, 203, 105, 105, 103, 
            99, 103, 131 })]
        [Signature(
            "(Ljava/util/Map$Entry<**>;Ljava/util/Map$Entry<**>;)I")]
        public virtual int compare(Map.Entry o1, Map.Entry o2)
        {
            var local1 = o1.getKey();
            var local2 = o2.getKey();
            if (local1 is string && local2 is string)
            {
                string s1 = (string)local1;
                string s2 = (string)local2;
                return java.lang.String.instancehelper_compareTo(s1, s2);
            }
            else
            {
                int h1 = java.lang.Object.instancehelper_hashCode(local1);
                int h2 = java.lang.Object.instancehelper_hashCode(local2);
                if (h1 > h2)
                {
                    return 1;
                }
                else if (h1 < h2)
                {
                    return -1;
                }
                return 0;
            }

        }

        /// <summary>
        /// Untyped entry point used through the raw Comparator interface. It casts both arguments
        /// to Map.Entry, so a non-entry argument throws InvalidCastException before any comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [LineNumberTable(14)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual int compare(object aFirst, object aSecond)
        {
            return this.compare((Map.Entry)aFirst, (Map.Entry)aSecond);
        }

    }

    public class CHistory : java.lang.Object, IDescriber
    {
        /// <summary>
        /// Replays the parsed tree in document order: each version at level 0, then each of its
        /// modifs at level 1, then each of that modif's details at level 2. Nothing is reported if
        /// loading failed or no version element was found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 106, 66, 111 })]
        public virtual void parse(IHistoryHandler aHistoryHandler)
        {
            this.pHistoryVersions.parse(aHistoryHandler);
        }

        /// <summary>
        /// Loads the history once, at construction. A Java exception thrown while opening, reading
        /// or parsing the resource is caught and turned into an error text in pHistoryXml. In that
        /// case the history text stays null and the version list stays empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 123, 162, 233, 14, 136, 136, 236, 111, 103, 139, 
            152, 140, 105, 104, 102, 144, 141, 113, 106, 255, 9, 69, 3, 99, 159, 
            18 })]
        public CHistory(object aApplication, string aHistoryName)
        {

            this.pHistoryXml = (string)null;
            this.pHistoryText = (string)null;
            this.pHistoryVersions = new CHistoryVersions();
            // With no application object the resource is looked up relative to CHistory's own
            // class.
            if (aApplication == null)
                aApplication = (object)this;
            if (aHistoryName == null)
                aHistoryName = "history.xml.properties";
            try
            {
                BufferedReader reader = new BufferedReader((Reader)new InputStreamReader(java.lang.Object.instancehelper_getClass(aApplication).getResourceAsStream(aHistoryName)));
                StringBuilder historyXml = new StringBuilder(16384);
                // Lines are joined with no separator once their trailing whitespace and control
                // characters are stripped, so content from one line runs straight into the next.
                while (reader.ready())
                {
                    string str = reader.readLine();
                    if (str != null)
                        historyXml.append(CStringFacilities.stripRightWhiteAndControl(str));
                    else
                        break;
                }
                this.pHistoryXml = historyXml.toString();
                // The handler's text buffer starts at twice the XML length; the handler raises
                // anything below 512 to 512.
                CHistoryDocHandler historyDocHandler = new CHistoryDocHandler(this, this.getHistoryXmlSize() * 2);
                new CXmlParser((CXmlSaxHandler)historyDocHandler).parse(this.pHistoryXml);
            }
            catch (System.Exception ex)
            {
                // MapException yields null for non-Java exceptions, and those are rethrown
                // unchanged; only Java exceptions reach the fallback.
                java.lang.Exception mappedEx = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (mappedEx == null)
                    throw;
                else
                {
                    java.lang.Exception exception = mappedEx;
                    // The fallback wraps the exception text in a history element but is never
                    // parsed, so hasHistorytext stays false.
                    this.pHistoryXml = new StringBuilder().append("<history>").append(CException.eInString((System.Exception)exception)).append("</history>").toString();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 115, 98, 105, 131 })]
        public virtual int getHistoryXmlSize()
        {
            // Returns -1 when no XML was stored; otherwise returns the stored length, which after
            // a failed load is the length of the wrapped error text.
            return !this.hasHistoryXml() ? -1 : this.pHistoryXml.Length;
        }

        [LineNumberTable(128)]
        public virtual bool hasHistoryXml()
        {
            return this.pHistoryXml != null;
        }

        [LineNumberTable(136)]
        public virtual bool hasHistorytext()
        {
            return this.pHistoryText != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(169)]
        public virtual string toStringDescr()
        {
            // The builder starts at getLengthOfDescr's 64 characters and is filled by
            // addDescrInSB.
            return this.addDescrInSB(new StringBuilder(this.getLengthOfDescr())).toString();
        }

        [LineNumberTable(161)]
        public virtual int getLengthOfDescr()
        {
            return 64;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 98, 66, 114, 137, 151 })]
        public virtual StringBuilder addDescrInSB(StringBuilder aSB)
        {
            // The size entry is appended only when XML is present, so an instance without XML
            // describes only the flag.
            CStringFacilities.addInStringDescr(aSB, "hasHistoryXml", this.hasHistoryXml());
            if (this.hasHistoryXml())
            {
                CStringFacilities.addInStringDescr(aSB, "HistoryXmlSize", this.pHistoryXml.Length);
            }
            return aSB;
        }

        [LineNumberTable(new byte[] { 159, 132, 66, 104 })]
        internal virtual void setHistoryText(string atext)
        {
            // Called by CHistoryDocHandler when the closing history element is reached.
            this.pHistoryText = atext;
        }

        [LineNumberTable(48)]
        internal virtual string getHistoryText()
        {
            return this.pHistoryText;
        }

        [LineNumberTable(56)]
        internal virtual CHistoryVersions getHistoryVersions()
        {
            return this.pHistoryVersions;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 127, 162, 107 })]
        public CHistory()
            : this((object)null, (string)null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 125, 162, 107 })]
        public CHistory(object aApplication)
            : this(aApplication, (string)null)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(120)]
        public virtual string getText()
        {
            // Returns "" rather than null when no text was produced, for example after a failed
            // load or when no closing history element was seen.
            return !this.hasHistorytext() ? "" : this.pHistoryText;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete]
        [LineNumberTable(153)]
        public override string toString()
        {
            return this.toStringDescr();
        }

        internal const string DEFAULT_HISTORYNAME = "history.xml.properties";
        internal const string TAG_HISTORY = "history";
        internal const string TAG_VERSION = "version";
        internal const string ATT_ID = "id";
        internal const string ATT_DATE = "date";
        internal const string ATT_LIB = "lib";
        internal const string TAG_MODIF = "modif";
        internal const string TAG_DETAIL = "detail";
        private string pHistoryXml;
        private string pHistoryText;
        private CHistoryVersions pHistoryVersions;
    }

    /// <summary>
    /// Only startElement and endElement do any work; the other SAX callbacks are empty, so element
    /// data, comments, warnings and errors are ignored.
    /// </summary>
    [SourceFile("CHistory.java")]
    internal class CHistoryDocHandler : java.lang.Object, CXmlSaxHandler
    {
        private CHistory pHistory;
        private StringBuilder pSB;
        private CHistoryVersion pCurrentVersion;
        private CHistoryModif pCurrentModif;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 76, 130, 105, 104, 112, 109 })]
        internal CHistoryDocHandler(CHistory aHistory, int aSize)
        {

            this.pHistory = aHistory;
            // Any requested capacity below 512, including the -1 from a missing XML, is raised to
            // 512.
            if (aSize < 512)
                aSize = 512;
            this.pSB = new StringBuilder(aSize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(274)]
        internal virtual string getResult()
        {
            return this.pSB.toString();
        }

        [LineNumberTable(285)]
        public virtual void startDocument()
        {
        }

        /// <summary>
        /// Content is stripped on the right first, so a blank-content check sees only
        /// whitespace-free text. For a version with lib="First" and empty content, "* First\n" is
        /// appended. For a modif with content "Fix", "\t- Fix\n" is appended, while the modif's own
        /// lib attribute goes only into the tree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 70, 162, 105, 145, 127, 19, 152, 114, 159, 9, 142, 
            124, 147, 155, 142, 142, 159, 1, 149 })]
        public virtual void startElement(
          string aName,
          CXmlAttributs attrs,
          string aContent)
        {
            aContent = CStringFacilities.stripRightWhiteAndControl(aContent);
            if (aName.Equals("version"))
            {
                this.pCurrentVersion = new CHistoryVersion(attrs.getProperty("id"), attrs.getProperty("date"), attrs.getProperty("lib"));
                this.pHistory.getHistoryVersions().add((object)this.pCurrentVersion);
                this.pSB.append("* ");
                if (aContent.Length == 0)
                    this.pSB.append(attrs.getProperty("lib"));
            }
            else if (aName.Equals("modif"))
            {
                this.pCurrentModif = new CHistoryModif(attrs.getProperty("lib"));
                // A modif is attached to the most recently started version, so document order
                // decides which version owns it.
                this.pCurrentVersion.add((object)this.pCurrentModif);
                this.pSB.append('\t').append("- ");
            }
            else if (aName.Equals("detail"))
            {
                // A detail is stored as its stripped content in the most recently started modif.
                this.pCurrentModif.add((object)aContent);
                this.pSB.append('\t').append('\t').append(". ");
            }
            // Content and a newline are appended for every element, including the history element
            // and any unrecognised tag.
            this.pSB.append(aContent).append('\n');
        }

        [LineNumberTable(325)]
        public virtual void elementData(string aContent)
        {
        }

        [LineNumberTable(335)]
        public virtual void elementComment(string aContent)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 57, 130, 127, 7 })]
        public virtual void endElement(string aName)
        {
            // The accumulated text is published only at the end of the history element; other end
            // tags change nothing.
            if (!aName.Equals("history"))
                return;
            this.pHistory.setHistoryText(this.pSB.toString());
        }

        [LineNumberTable(354)]
        public virtual void warning(CXmlException ex)
        {
        }

        [LineNumberTable(359)]
        public virtual void error(CXmlException ex)
        {
        }

        [Throws(new string[] {
    "com.lornetro.util.xml.CXmlException"})]
        [LineNumberTable(364)]
        public virtual void fatalError(CXmlException ex)
        {
        }

        [LineNumberTable(373)]
        public virtual void localAddLineObj(object aObject, int aLevel, string aLine)
        {
        }
    }

    /// <summary>
    /// One modification: pLib holds its label, and the list elements are its detail strings in
    /// document order.
    /// </summary>
    [Serializable]
    [SourceFile("CHistory.java")]
    [Signature("Ljava/util/ArrayList<Ljava/lang/String;>;")]
    internal class CHistoryModif : ArrayList
    {
        private const long serialVersionUID = 3617011936261387827;
        internal string pLib;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 82, 162, 105, 104 })]
        internal CHistoryModif(string aLib)
        {

            this.pLib = aLib;
        }

        /// <summary>
        /// Reports the label at level 1 and then each detail at level 2, so a caller receives the
        /// label before its details.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 80, 98, 110, 104, 105, 149 })]
        internal virtual void parse(IHistoryHandler aHistoryHandler)
        {
            aHistoryHandler.startElement(1, this.pLib);
            Iterator enumerator = this.iterator();
            while (enumerator.hasNext())
                aHistoryHandler.startElement(2, (string)enumerator.next());
        }
    }

    [SourceFile("CHistory.java")]
    [Serializable]
    [Signature("Ljava/util/ArrayList<Lcom/lornetro/util/CHistoryModif;>;")]
    internal class CHistoryVersion : ArrayList
    {
        private const long serialVersionUID = 3258128076645807922;
        internal string pLib;

        /// <summary>
        /// The label is "version" followed by the id and date descriptors from
        /// CStringFacilities.addInStringDescr, then a space and the lib text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 89, 98, 105, 108, 109, 109, 109, 112, 109 })]
        internal CHistoryVersion(string aId, string aDate, string aLib)
        {

            StringBuilder stringBuilder = new StringBuilder(128);
            stringBuilder.append("version");
            CStringFacilities.addInStringDescr(stringBuilder, "id", aId);
            CStringFacilities.addInStringDescr(stringBuilder, "date", aDate);
            stringBuilder.append(' ').append(aLib);
            this.pLib = stringBuilder.toString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 86, 66, 110, 104, 105, 148 })]
        internal virtual void parse(IHistoryHandler aHistoryHandler)
        {
            // The version label is reported at level 0 before any of its modifs are replayed.
            aHistoryHandler.startElement(0, this.pLib);
            Iterator enumerator = this.iterator();
            while (enumerator.hasNext())
                ((CHistoryModif)enumerator.next()).parse(aHistoryHandler);
        }
    }

    /// <summary>
    /// Top-level list of versions in the order the parser met them, which is the order parse
    /// replays them in.
    /// </summary>
    [SourceFile("CHistory.java")]
    [Signature("Ljava/util/ArrayList<Lcom/lornetro/util/CHistoryVersion;>;")]
    [Serializable]
    internal class CHistoryVersions : ArrayList
    {
        private const long serialVersionUID = 3834872464412062001;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(186)]
        internal CHistoryVersions()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 93, 66, 104, 105, 148 })]
        internal virtual void parse(IHistoryHandler aParser)
        {
            Iterator enumerator = this.iterator();
            while (enumerator.hasNext())
                ((CHistoryVersion)enumerator.next()).parse(aParser);
        }
    }

}
