/*
 * Holds a result value from the base class, together with an optional ist, an edited value with
 * its own result type and format kind, and a one-slot table of infos that carries an offset.
 * Values arrive from typed strings ("ist^A^val" or "A^val"), from an XML element through
 * buildEditedIstDatas, or from a byte stream. On the wire the base result comes first and the
 * infos table follows it, but only when the protocol number passes mustSerialiseInfos. serialize,
 * getSerializedLength, getStreamSize and the stream constructor all apply that same test, so
 * written and read layouts agree. The description methods emit the ist, the base result, the
 * infos, both format flags and the edited value, in that order.
 */
namespace com.lornetro.x3.comm.protocol
{
    using global::com.lornetro.tracecli;
    using global::com.lornetro.util;
    using global::com.lornetro.util.xml;
    using global::com.lornetro.x3.comm.protocol.defs;
    using global::com.lornetro.x3.comm.util;
    using global::ikvm.runtime;
    using global::java.lang;
    using global::org.w3c.dom;
    
    public partial class CStructIstDatas
    : CStructResu
    , IDescriber
    , ITraceDescriber
    {
        #region Fields
        
        /// <summary>
        /// Slot in the infos table where setOffsetX writes the offset.
        /// </summary>
        internal const int ISTDATAS_IDX_OFFSETX = 0;
        
        /// <summary>
        /// Number of slots initIstInfosValues gives the infos table; the offset is the only one.
        /// </summary>
        internal const int ISTDATAS_NB_INFOS = 1;
        
        /// <summary>
        /// Labels under which addDescrInTB and addDescrInSB write each part of the description.
        /// </summary>
        internal const string LIB_DATAS = "istDatas";
        
        internal const string LIB_EV = "editedValue";
        
        internal const string LIB_HEF = "hasEditFormat";
        
        internal const string LIB_HRF = "hasRoughFormat";
        
        internal const string LIB_IST = "ist";
        
        internal const string LIB_VALUE = "istValue";
        
        /// <summary>
        /// Taken from the text before the first '^' of an ist datas string, or from an "adxid"
        /// element; null means no ist, which is what hasIst tests.
        /// </summary>
        private CStructIst pIst;
        
        /// <summary>
        /// setEditedValue reads this, so it must be set before the edited value; when it is 125,
        /// newlines are rewritten.
        /// </summary>
        private int pEditedResuTyp;
        
        /// <summary>
        /// Starts as NONE in every constructor; hasEditFormat and hasRoughFormat read it.
        /// </summary>
        private EFormatKind pEditedFormatKind;
        
        private string pEditedValue;

        /// <summary>
        /// Written after the base result only for protocols that carry infos; the XML constructor
        /// may swap in the table built by buildEditedIstDatas.
        /// </summary>
        private readonly CNodeArgTblResuAct pIstInfos;
        
        /// <summary>
        /// serialize decides from this whether to write the infos; the stream constructor
        /// overwrites it with the peer's number.
        /// </summary>
        protected internal int pRemoteProtocolNum;
        #endregion
        #region Methods
        
        #region Constructors
        
        /// <summary>
        /// These short overloads turn tracing of this result on and hand the rest to the matching
        /// constructor below.
        /// </summary>
        public CStructIstDatas(ITracer aTracer, string aIstDatasString, int protocolVersion) : 
                this(aTracer, true, aIstDatasString, protocolVersion)
        {
        }
        
        public CStructIstDatas(ITracer aTracer, int aTypeX3, string aStrValue, int protocolVersion) : 
                this(aTracer, true, aTypeX3, aStrValue, protocolVersion)
        {
        }
        
        public CStructIstDatas(ITracer aTracer, int aTypeX3, int aIntValue, int protocolVersion) : 
                this(aTracer, true, aTypeX3, aIntValue, protocolVersion)
        {
        }
        
        public CStructIstDatas(ITracer aTracer, int protocolVersion) : 
                this(aTracer, true, protocolVersion)
        {
        }
        
        public CStructIstDatas(ITracer aTracer, int aTypeX3, byte[] aBytesValue, int protocolVersion) : 
                this(aTracer, true, aTypeX3, aBytesValue, protocolVersion)
        {
        }
        
        /// <exception cref="com.lornetro.x3.comm.util.CCommException"/>
        [global::System.Obsolete()]
        public CStructIstDatas(ITracer aTracer, Element aElement, int protocolVersion) : 
                this(aTracer, true, aElement, protocolVersion)
        {
        }
        

        // Each constructor below sets the protocol number, the empty table of infos and the "no
        // format" kind before any value is set.
        public CStructIstDatas(ITracer aTracer, bool aTraceThisResuOn, int protocolVersion) : 
                base(aTracer, aTraceThisResuOn)
        {
            pRemoteProtocolNum = protocolVersion;
            pEditedFormatKind = EFormatKind.NONE;
            pIstInfos = new CNodeArgTblResuAct(aTracer, aTraceThisResuOn, protocolVersion);
        }
        
        /// <summary>
        /// A typed string ("A^val") gives the value; a string with an ist in front ("ist^A^val")
        /// gives the ist as well.
        /// </summary>
        public CStructIstDatas(ITracer aTracer, bool aTraceThisResuOn, string aIstDatasString, int protocolVersion) : 
                base(aTracer, aTraceThisResuOn, isIstDatasString(aIstDatasString) ? extractResuTypedStringFromIstDatasString(aIstDatasString) : aIstDatasString)
        {
            pRemoteProtocolNum = protocolVersion;
            pEditedFormatKind = EFormatKind.NONE;
            pIstInfos = new CNodeArgTblResuAct(aTracer, aTraceThisResuOn, protocolVersion);
            // The test runs again because the base only received the text after the first '^'; for
            // "X1^A^v" the base gets "A^v" and the ist is built from "X1".
            if (isIstDatasString(aIstDatasString))
            {
                pIst = buildIstFromIstDatasString(aTracer, aIstDatasString);
            }
        }
        
        public CStructIstDatas(ITracer aTracer, bool aTraceThisResuOn, int aTypeX3, string aStrValue, int protocolVersion) : 
                base(aTracer, aTraceThisResuOn, aTypeX3, aStrValue)
        {
            pRemoteProtocolNum = protocolVersion;
            pEditedFormatKind = EFormatKind.NONE;
            pIstInfos = new CNodeArgTblResuAct(aTracer, aTraceThisResuOn, protocolVersion);
        }
        
        public CStructIstDatas(ITracer aTracer, bool aTraceThisResuOn, int aTypeX3, int aIntValue, int protocolVersion) : 
                base(aTracer, aTraceThisResuOn, aTypeX3, aIntValue)
        {
            pRemoteProtocolNum = protocolVersion;
            pEditedFormatKind = EFormatKind.NONE;
            pIstInfos = new CNodeArgTblResuAct(aTracer, aTraceThisResuOn, protocolVersion);
        }
        
        public CStructIstDatas(ITracer aTracer, bool aTraceThisResuOn, int aTypeX3, byte[] aBytesValue, int protocolVersion) : 
                base(aTracer, aTraceThisResuOn, aTypeX3, aBytesValue)
        {
            pRemoteProtocolNum = protocolVersion;
            pEditedFormatKind = EFormatKind.NONE;
            pIstInfos = new CNodeArgTblResuAct(aTracer, aTraceThisResuOn, protocolVersion);
        }
        
        /// <summary>
        /// Takes the ist, the edited value, its format and the offset described by the element,
        /// as buildEditedIstDatas reads them.
        /// </summary>
        /// <exception cref="com.lornetro.x3.comm.util.CCommException"/>
        [global::System.Obsolete()]
        public CStructIstDatas(ITracer aTracer, bool aTraceThisResuOn, Element aElement, int protocolVersion) : 
                base(aTracer, aTraceThisResuOn)
        {
            pRemoteProtocolNum = protocolVersion;
            pEditedFormatKind = EFormatKind.NONE;
            pIstInfos = new CNodeArgTblResuAct(aTracer, aTraceThisResuOn, protocolVersion);
            // The static builder returns a separate instance, so its value and fields are copied
            // into this one.
            CStructIstDatas wIstDatas = buildEditedIstDatas(aTracer, aElement, protocolVersion);
            setValueWithResu(wIstDatas);
            pIst = wIstDatas.pIst;
            pEditedResuTyp = wIstDatas.pEditedResuTyp;
            pEditedValue = wIstDatas.pEditedValue;
            pEditedFormatKind = wIstDatas.pEditedFormatKind;
            // Only an element with a positive offset fills the builder's infos; otherwise the
            // empty table created above is kept.
            if (wIstDatas.hasInfos())
            {
                pIstInfos = wIstDatas.pIstInfos;
            }
        }
        
        /// <summary>
        /// Reads the ist datas from a stream: the result first and then, for peers whose protocol
        /// carries them, the infos that follow it.
        /// </summary>
        /// <exception cref="com.lornetro.x3.comm.util.CCommException"/>
        public CStructIstDatas(ITracer aTracer, bool aTraceThisResuOn, int aRemoteProtocolNum, byte[] aStream, int aOffset, int aAvailable, int protocolVersion) : 
                base(aTracer, aTraceThisResuOn, aStream, aOffset, CStructResu.getStreamSize(aStream, aOffset, aAvailable))
        {
            pRemoteProtocolNum = protocolVersion;
            pEditedFormatKind = EFormatKind.NONE;
            pIstInfos = new CNodeArgTblResuAct(aTracer, aTraceThisResuOn, protocolVersion);
            // Replaces the value set from protocolVersion, so the infos decision below uses the
            // peer's protocol number.
            pRemoteProtocolNum = aRemoteProtocolNum;
            if (mustSerialiseInfos(aRemoteProtocolNum))
            {
                // The infos start right after the result bytes. For example, with offset 10, a
                // result of 8 bytes and 20 available, they are read at 18 with 12 bytes available.
                int wResuSize = CStructResu.getStreamSize(aStream, aOffset, aAvailable);
                pIstInfos.load(aStream, aOffset + wResuSize, aAvailable - wResuSize, protocolVersion);
            }
        }
        
        /// <summary>
        /// Sets the base result from an edited value; a value that does not read in the given
        /// type leaves the result null rather than failing the whole build.
        /// </summary>
        internal virtual void setValueProtected(int aTypeX3, string aValue)
        {
            try
            {
                setValue(aTypeX3, aValue);
            }
            catch (global::System.Exception)
            {
                // Clears the result to the null type instead of letting the parse error escape.
                setValue(X3TYP_NULL, (string)null);
            }
        }
        
        #endregion

        /// <summary>
        /// A fresh instance with no value, no ist and an empty infos table.
        /// </summary>
        public static CStructIstDatas getIstDatasNull(ITracer aTracer, int protocolVersion)
        {
            return new CStructIstDatas(aTracer, protocolVersion);
        }

        public static CStructIstDatas getIstDatasNull(int protocolVersion)
        {
            // Uses the null tracer instance for callers that have no tracer.
            return getIstDatasNull(CTracerNull.getInstance(), protocolVersion);
        }
        
        /// <summary>
        /// True only when a second '^' follows the first and the first is not the last character.
        /// "X^A^v" and "X^^" give true; "A^v" and "^" give false.
        /// </summary>
        private static bool isIstDatasString(string aIstDatasString)
        {
            int wFirstIdx = -1;
            int wSecondIdx = -1;
            if (aIstDatasString != null && aIstDatasString.Length > 0)
            {
                wFirstIdx = aIstDatasString.IndexOf('^');
                if (wFirstIdx > -1 && wFirstIdx < aIstDatasString.Length - 1)
                {
                    wSecondIdx = aIstDatasString.IndexOf('^', wFirstIdx + 1);
                }
            }
            return wFirstIdx > -1 && wSecondIdx > -1;
        }
        
        /// <summary>
        /// Returns the combined size of the result and the infos, or -1. It gives -1 when the
        /// result size is not positive, when infos are required but no bytes remain after the
        /// result, or when the infos size is not positive. For example, a result of 8 bytes
        /// followed by infos of 12 gives 20.
        /// </summary>
        internal static int getStreamSize(byte[] aStream, int aOffset, int aAvailable, int aProtocolNum)
        {
            int wSize = -1;
            int wResuSize = CStructResu.getStreamSize(aStream, aOffset, aAvailable);
            if (wResuSize > 0)
            {
                if (!mustSerialiseInfos(aProtocolNum))
                {
                    wSize = wResuSize;
                }
                else if (aAvailable > wResuSize)
                {
                    int wInfosSize = CNodeArgTblResuAct.getStreamSize(aStream, aOffset + wResuSize, aAvailable - wResuSize);
                    if (wInfosSize > 0)
                    {
                        wSize = wResuSize + wInfosSize;
                    }
                }
            }
            return wSize;
        }
        
        public override int serialize(byte[] aStream, int aOffset)
        {
            // The base writes first and returns the offset just past it, where the infos follow;
            // this matches the order the stream constructor reads in.
            aOffset = base.serialize(aStream, aOffset);
            if (mustSerialiseInfos(pRemoteProtocolNum))
            {
                aOffset = pIstInfos.serialize(aStream, aOffset);
            }
            return aOffset;
        }
        
        /// <summary>
        /// Takes the protocol number as an argument, whereas serialize uses the stored one; both
        /// must be the same for the length to match the bytes written.
        /// </summary>
        public virtual int getSerializedLength(int aRemoteProtocolNum)
        {
            int wLength = base.getSerializedLength();
            if (mustSerialiseInfos(aRemoteProtocolNum))
            {
                wLength += pIstInfos.getSerializedLength();
            }
            return wLength;
        }
        
        public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
        {
            aTB.appendDescr(LIB_IST, pIst);
            base.addDescrInTB(aTB);
            aTB.appendDescr(LIB_DATAS, pIstInfos);
            aTB.appendDescr(LIB_HEF, hasEditFormat());
            aTB.appendDescr(LIB_HRF, hasRoughFormat());
            // The edited value is passed as a one-element string array.
            aTB.appendDescr(LIB_EV, new string[] { getEditedValue() });
            return aTB;
        }
        
        public override StringBuilder addDescrInSB(StringBuilder aSB)
        {
            CStringFacilities.addInStringDescr(aSB, LIB_IST, pIst);
            base.addDescrInSB(aSB);
            CStringFacilities.addInStringDescr(aSB, LIB_DATAS, pIstInfos);
            CStringFacilities.addInStringDescr(aSB, LIB_HEF, hasEditFormat());
            CStringFacilities.addInStringDescr(aSB, LIB_HRF, hasRoughFormat());
            CStringFacilities.addInStringDescr(aSB, LIB_EV, getEditedValue());
            return aSB;
        }
        
        /// <exception cref="com.lornetro.x3.comm.util.CCommException"/>
        public static CStructIstDatas buildEditedIstDatas(ITracer aTracer, Element aElement, int protocolVersion)
        {
            CStructIstDatas wIstDatas = new CStructIstDatas(aTracer, protocolVersion);
            // At debug level the element's XML is traced, using a buffer borrowed from the tracer
            // and pushed back afterwards.
            if (aTracer.isTraceDebugOn())
            {
                CTraceBuffer wTB = aTracer.popTraceBuffer();
                wTB.appendConstructorName();
                wTB.append(CDomFacilities.toXml(aElement));
                aTracer.trace(Util.getClassFromTypeHandle(typeof(CStructIstDatas).TypeHandle), 9, wTB);
                aTracer.pushTraceBuffer(wTB);
            }
            Element wIstElmt = CDomFacilities.getFirstChildElmtByTag(aElement, "adxid");
            if (wIstElmt != null)
            {
                wIstDatas.setIst(new CStructIst(aTracer, wIstElmt.getTextContent()));
            }
            Element wResuElmt = CDomFacilities.getFirstChildElmtByTag(aElement, "resu");
            if (wResuElmt != null)
            {
                // The format is set first and the type before the value, because setEditedValue
                // checks the edited type.
                wIstDatas.setEditeFormatKind(wResuElmt.getAttribute("format"));
                wIstDatas.setEditedResuTyp(CDefXmlTags.xmlAttribTypToResuTyp(wResuElmt.getAttribute(LIB_TYPE)));
                wIstDatas.setEditedValue(wResuElmt.getTextContent());
                // With an ist present the base result stays empty; only an element without "adxid"
                // gets its value parsed into the base result.
                if (!wIstDatas.hasIst())
                {
                    wIstDatas.setValueProtected(wIstDatas.getEditedResuTyp(), wIstDatas.getEditedValue());
                }
            }
            Element wOffsetElmt = CDomFacilities.getFirstChildElmtByTag(aElement, "offset");
            if (wOffsetElmt != null)
            {
                string wOffset = wOffsetElmt.getTextContent();
                // Empty offset text is skipped; non-numeric text makes validOffset throw, which
                // aborts the build.
                if (wOffset != null && wOffset.Length > 0)
                {
                    wIstDatas.setOffsetX(validOffset(wOffset));
                }
            }
            return wIstDatas;
        }
        
        internal virtual void setOffsetX(int aOffsetX)
        {
            // Offsets of zero or below leave the infos untouched; the table is sized only on the
            // first positive offset.
            if (aOffsetX > 0)
            {
                if (!hasInfos())
                {
                    initIstInfosValues();
                }
                // Stores the offset as an int value with type code 46 in slot 0.
                pIstInfos.setResuValue(ISTDATAS_IDX_OFFSETX, 46, aOffsetX);
            }
        }
        
        internal virtual void setOffsetX(string aOffsetX)
        {
            // Calls initIstInfosValues on every call before storing the string in slot 0.
            initIstInfosValues();
            pIstInfos.setResuValue(ISTDATAS_IDX_OFFSETX, aOffsetX);
        }
        
        /// <exception cref="com.lornetro.x3.comm.util.CCommException"/>
        private static int validOffset(string aOffset)
        {
            try
            {
                // For example, "12" gives 12, while "1a" ends in a CCommException with CANT_SEND
                // that quotes the offset text.
                return Integer.parseInt(aOffset);
            }
            catch (Exception)
            {
                throw new CCommException(CCommException.CANT_SEND, string.Format("The given offset is not numeric : [{0}]", aOffset));
            }
        }
        
        public static bool isIstDatasElmt(object aParam)
        {
            return aParam != null && aParam is Element;
        }
        
        public static bool isIstDatas(object aParam)
        {
            return aParam != null && aParam is CStructIstDatas;
        }
        
        public virtual bool hasIst()
        {
            return pIst != null;
        }
        
        internal virtual bool hasInfos()
        {
            // True once the table holds an element, which happens after one of the setOffsetX
            // overloads has stored a value.
            return pIstInfos.hasElement();
        }
        
        public virtual void setIst(CStructIst aIst)
        {
            pIst = aIst;
        }
        
        public virtual CStructIst getIst()
        {
            return pIst;
        }
        
        public virtual void setEditedValue(string aEditedValue)
        {
            // For this type each "\n" becomes "\r\n", so "a\nb" is stored as "a\r\nb"; other types
            // keep the text as given.
            if (pEditedResuTyp == 125)
            {
                pEditedValue = aEditedValue.Replace("\n", "\r\n");
            }
            else
            {
                pEditedValue = aEditedValue;
            }
        }
        
        public virtual string getEditedValue()
        {
            return pEditedValue;
        }
        
        public virtual bool hasEditFormat()
        {
            return pEditedFormatKind.isEdit();
        }
        
        public virtual void setEditedResuTyp(int aEditedResuTyp)
        {
            pEditedResuTyp = aEditedResuTyp;
        }
        
        public virtual int getEditedResuTyp()
        {
            return pEditedResuTyp;
        }
        
        public virtual bool hasRoughFormat()
        {
            return pEditedFormatKind.isRough();
        }
        
        /// <summary>
        /// True when the format kind is either edit or rough.
        /// </summary>
        public virtual bool mustApplyFormat()
        {
            return hasEditFormat() || hasRoughFormat();
        }
        
        public virtual void setEditeFormatKind(string aFormatKind)
        {
            // Null or empty text leaves the kind unchanged; other text is upper-cased and looked
            // up by name, so "edit" is looked up as "EDIT".
            if (aFormatKind != null && aFormatKind.Length > 0)
            {
                setEditeFormatKind(EFormatKind.valueOf(aFormatKind.ToUpper()));
            }
        }
        
        public virtual void setEditeFormatKind(EFormatKind aEditedFormatKind)
        {
            pEditedFormatKind = aEditedFormatKind;
        }
        
        private void initIstInfosValues()
        {
            // Sizes the table to ISTDATAS_NB_INFOS slots.
            pIstInfos.initValues(ISTDATAS_NB_INFOS);
        }
        
        public override int getLengthOfDescr()
        {
            // Used as the starting capacity of the builder in toStringDescr.
            return base.getLengthOfDescr() + pIstInfos.getLengthOfDescr();
        }
        
        public static bool mustSerialiseInfos(int aRemoteProtocolNum)
        {
            // Peers at or above this protocol number exchange the infos table; below it only the
            // base result is sent and read.
            return aRemoteProtocolNum >= 150065;
        }
        
        /// <summary>
        /// Unlike the string constructor, this fills only the ist, the edited fields and the
        /// format, not the base result. A string that is neither an ist datas string nor a typed
        /// string, such as null or text without '^', returns the empty instance unchanged.
        /// </summary>
        public static CStructIstDatas buildEditedIstDatas(ITracer aTracer, string aIstDatasString, EFormatKind aFormatKind, int protocolVersion)
        {
            CStructIstDatas wIstDatas = new CStructIstDatas(aTracer, protocolVersion);
            if (isIstDatasString(aIstDatasString))
            {
                wIstDatas.setIst(buildIstFromIstDatasString(aTracer, aIstDatasString));
                wIstDatas.setEditedValueWithTypedString(extractResuTypedStringFromIstDatasString(aIstDatasString), aFormatKind);
            }
            else if (isResuTypedString(aIstDatasString))
            {
                wIstDatas.setEditedValueWithTypedString(aIstDatasString, aFormatKind);
            }
            return wIstDatas;
        }
        
        public virtual void setEditedValueWithTypedString(string aValue, EFormatKind aFormatKind)
        {
            // A type of -1 keeps the whole string as the value and stores -1 as the edited type.
            int wResuTyp = CStructResu.getResuTypFromTypedString(pTracer, aValue);
            if (wResuTyp != -1)
            {
                int wIdx = aValue.IndexOf('^');
                if (wIdx > -1)
                {
                    // The type is then read again from the first character. If that gives 0, or
                    // the '^' is the last character, the value is empty; "A^12" keeps "12", while
                    // "A^" keeps "".
                    wResuTyp = tdoCharToResuTyp(aValue[0]);
                    if (wResuTyp == 0 || wIdx + 1 == aValue.Length)
                    {
                        aValue = "";
                    }
                    else
                    {
                        aValue = aValue.Substring(wIdx + 1);
                    }
                }
            }
            // The type goes in before the value so that setEditedValue applies its newline rule
            // for the right type.
            setEditedResuTyp(wResuTyp);
            setEditedValue(aValue);
            setEditeFormatKind(aFormatKind);
        }
        
        private static bool isResuTypedString(string aResuTypedString)
        {
            // True when the string contains at least one '^'.
            int wIdx = -1;
            if (aResuTypedString != null && aResuTypedString.Length > 0)
            {
                wIdx = aResuTypedString.IndexOf('^');
            }
            return wIdx > -1;
        }
        
        private static CStructIst buildIstFromIstDatasString(ITracer aTracer, string aIstDatasString)
        {
            // Keeps the text before the first '^'; callers first check with isIstDatasString, so a
            // '^' is present.
            return new CStructIst(aTracer, aIstDatasString.Substring(0, aIstDatasString.IndexOf('^')));
        }
        
        private static string extractResuTypedStringFromIstDatasString(string aIstDatasString)
        {
            // Keeps everything after the first '^', so "X1^A^v" gives "A^v".
            return aIstDatasString.Substring(aIstDatasString.IndexOf('^') + 1);
        }
        
        public override string toStringDescr()
        {
            // The builder is pre-sized from getLengthOfDescr before the parts are appended.
            return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
        }
        #endregion
    }
}
