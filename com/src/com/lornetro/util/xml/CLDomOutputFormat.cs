/*
 * Holds the settings for writing a DOM tree as XML text: whether the declaration is omitted, its
 * version and standalone values, the encoding and whether line breaks are added. Callers get an
 * instance from the two static factories or the public two-flag constructor, which chains to the
 * internal constructor to fill in the defaults first. Internal getters expose each setting to code
 * in the same assembly. Of the settings, only the encoding has a setter, so version and standalone
 * keep their defaults for the life of the object.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace com.lornetro.util.xml
{
    /// <summary>
    /// Both describer interfaces are met by the pair of describe methods below; toStringDescr
    /// builds its text through addDescrInSB.
    /// </summary>
    [Implements(new[] { "com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber" })]
    public class CLDomOutputFormat : java.lang.Object, IDescriber, com.lornetro.tracecli.ITraceDescriber
    {
        public const string DEFAULT_ENCODING = "UTF-8";
        // The LABEL_ constants hold the same texts that the describe methods pass as literals, so
        // a renamed label must be changed in both places.
        internal const string LABEL_OMIT_DECALATION = "OmitXMLDeclaration";
        internal const string LABEL_STANDALONE = "StandAlone";
        internal const string LABEL_VERSION = "Version";
        internal const string LABEL_WITH_VERSION = "WithVersion";
        // The declaration constants say whether to omit it, so WITH is false and WITHOUT is true.
        public const bool WITH_XML_DECLARATION = false;
        // Unlike the declaration pair, the newline constants match the stored flag directly: true
        // means line breaks are written.
        public const bool WITH_NEWLINE = true;
        public const bool WITHOUT_XML_DECLARATION = true;
        public const bool WITHOUT_NEWLINE = false;
        private const string XML_STANDALONE = "yes";
        private const string XML_VERSION = "1.0";
        // Starts as the same text as DEFAULT_ENCODING; setEncoding can replace it with any string,
        // null included.
        private string pEncoding;
        private bool pOmitXMLDeclaration;
        // The flag says whether the standalone attribute is written, and the string holds its
        // value; nothing shown changes either after construction.
        private bool pWithStandAlone;
        private string pStandAlone;
        // Paired the same way: the flag decides whether a version is written, and pXmlVersion
        // holds it.
        private bool pWithVersion;
        private string pXmlVersion;
        private bool pWithCr;

        [LineNumberTable(new byte[] { 159, 124, 98, 233, 40, 140, 104, 104, 108, 104, 108, 232, 82 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CLDomOutputFormat()
        {
            // Defaults give a full declaration with version 1.0, standalone yes, UTF-8 and line
            // breaks.
            pEncoding = "UTF-8";
            pOmitXMLDeclaration = false;
            pWithStandAlone = true;
            pStandAlone = "yes";
            pWithVersion = true;
            pXmlVersion = "1.0";
            pWithCr = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(62)]
        public static CLDomOutputFormat getOutputFormatForSubTree()
        {
            // A subtree is written without a declaration and without line breaks, so it can be
            // embedded in other output.
            return new CLDomOutputFormat(aOmitXMLDeclaration: true, aWithCr: false);
        }
        [LineNumberTable(145 )]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool getWithCr()
        {
            return pWithCr;
        }

        [LineNumberTable(131)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool getOmitXMLDeclaration()
        {
            return pOmitXMLDeclaration;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(166)]
        internal virtual bool getWithVersion()
        {
            return pWithVersion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(159)]
        internal virtual string getVersion()
        {
            return pXmlVersion;
        }

        [LineNumberTable(115)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getEncoding()
        {
            return pEncoding;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(138)]
        internal virtual bool getWithStandalone()
        {
            return pWithStandAlone;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(152)]
        internal virtual string getStandalone()
        {
            return pStandAlone;
        }

        [LineNumberTable(new byte[] {
        159, 122, 97, 69, 105, 104, 104
      })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CLDomOutputFormat(bool aOmitXMLDeclaration, bool aWithCr) : this()
        {
            // Only the declaration and line-break flags change; every other field keeps its
            // default from the chained constructor.
            pOmitXMLDeclaration = aOmitXMLDeclaration;
            pWithCr = aWithCr;
        }

        [LineNumberTable(124)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getLengthOfDescr()
        {
            // Used only as the starting capacity of the builder in toStringDescr; a longer
            // description just makes the builder grow.
            return 64;
        }

        [LineNumberTable(new byte[] {
        159, 119, 66, 114, 114, 114, 114
      })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB)
        {
            // Entries are appended in a fixed order: omit flag, with-version flag, version,
            // standalone value; the encoding and the with-standalone flag are not described.
            CStringFacilities.addInStringDescr(aSB, "OmitXMLDeclaration", pOmitXMLDeclaration);
            CStringFacilities.addInStringDescr(aSB, "WithVersion", pWithVersion);
            CStringFacilities.addInStringDescr(aSB, "Version", pXmlVersion);
            CStringFacilities.addInStringDescr(aSB, "StandAlone", pStandAlone);
            return aSB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(66)]
        public static CLDomOutputFormat getOutputFormatForHuman()
        {
            // Human-readable output keeps the declaration and adds line breaks.
            return new CLDomOutputFormat(aOmitXMLDeclaration: false, aWithCr: true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 116, 98, 115, 124, 115 })]
        public virtual com.lornetro.tracecli.CTraceBuffer addDescrInTB(com.lornetro.tracecli.CTraceBuffer aTB)
        {
            // The trace description leaves out the standalone value and encoding, unlike the
            // string description, which does include the standalone value.
            aTB.appendDescr("WithVersion", pWithVersion);
            aTB.appendDescr("Version", pXmlVersion);
            aTB.appendDescr("OmitXMLDeclaration", pOmitXMLDeclaration);
            return aTB;
        }

        [LineNumberTable(173)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual bool hasSpecificVersion()
        {
            // True only when the version differs from 1.0; a null version also counts as specific.
            return (java.lang.String.instancehelper_equals("1.0", pXmlVersion) ? 0 : 1) != 0;
        }

        [LineNumberTable(new byte[] {
        159, 97, 66, 104
      })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void setEncoding(string aEncoding)
        {
            // No check is made here, so an empty or null encoding is stored as given.
            pEncoding = aEncoding;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(187)]
        public virtual string toStringDescr()
        {
            // A new builder is made on each call, so repeated calls never accumulate earlier text.
            return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
        }
    }
}
