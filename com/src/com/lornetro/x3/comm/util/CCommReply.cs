/*
 * Extends a reply with a payload held as a string or as a byte buffer, a numeric "why" code taken
 * from CCommException failures, and a duration. setValue, addBinValue and initValueBin choose the
 * storage. Readers such as getStrValue, getValueKind and getValueLength check the string first and
 * fall back to the bytes. The description builders render this state into a StringBuilder, a
 * CTraceBuffer or XML. Their parameterless entry points catch mapped Java exceptions and return
 * the exception's class name and message instead of throwing.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.reply;
using com.lornetro.util.xml;
using IKVM.Runtime;
using java.lang;
using java.text;

namespace com.lornetro.x3.comm.util {
  public class CCommReply: CReply, IDescriber {
		// Static-initialiser trigger called by the generated code of other classes.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ou()
		{
		}

    /// <summary>
    /// Prints at most three fractional digits, drops trailing zeros and does not group thousands,
    /// e.g. 1.5 gives "1.5", 2.34567 gives "2.346" and 1234.0 gives "1234".
    /// </summary>
    private const string DURATION_FORMAT = "###0.###";
    
    public const string LABEL_BIN = "binary";
    
    public const string LABEL_STR = "string";
    
    public const string LABEL_UNKNOWN = "???";
    
    public const string LABEL_WHY = "why";
    
    internal const string LIB_DURATION = "Duration";
    
    internal const string LIB_HASTHROWABLE = "hasThrowable";
    
    internal const string LIB_THROWABLE = "Throwable";
    
    internal const string LIB_KIND_OF_VALUE = "KindOfValue";
    
    internal const string LIB_LENGHT_OF_BIN_STRING = "BinValue.length";
    
    internal const string LIB_WALUE_STRING = "StringValue";
    
    /// <summary>
    /// One static formatter is shared by every instance and is read only through getDurationSSSmmm.
    /// </summary>
    protected internal static DecimalFormat sDurationFormatter = new DecimalFormat(DURATION_FORMAT);
    
    private const string TAG_DATA = "DATA";
    
    /// <summary>
    /// These are the same numbers getValueKind returns for binary and string payloads, and the
    /// numbers kindValueToString maps back to labels.
    /// </summary>
    private const int TYP_BIN = 2;
    
    private const int TYP_STR = 1;
    
    /// <summary>
    /// Binary payload; null or a zero-length buffer both make hasValueBin false.
    /// </summary>
    internal IBytesBuffer pBytesBuffer = null;
    
    /// <summary>
    /// -1 stands for "no why code"; hasWhy leaves the validity test to CException.isValidWhy.
    /// </summary>
    private int pCommExceptionWhy = -1;
    
    /// <summary>
    /// Any value of 0.0 or below keeps the duration entry out of both description formats.
    /// </summary>
    private double pDuration = 0.0;
    
    /// <summary>
    /// String payload; when non-null it takes precedence over the byte buffer in every reader.
    /// </summary>
    private string pStrValue = null;
    
    public virtual string getStrValue() {
      try {
        return this.getStrValue("UTF-8");
      }
      catch (System.Exception ex) {
        // A caught exception that does not map to a java.lang.Exception is rethrown unchanged; a
        // mapped one becomes the returned text, so callers get a string rather than a
        // CCommException.
        java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
        if (e == null) {
          throw;
        }
        return new StringBuilder().append("Can\'t get the string value of the reply: ").append(Throwable.instancehelper_getMessage(e)).toString();
      }
    }
    
    /// <summary>
    /// The base class records the failure first; a why code is copied only when e is a
    /// CCommException, so other exception types leave the previous code in place.
    /// </summary>
    public override void setStatusNOTOK(System.Exception e) {
      base.setStatusNOTOK(e);
      this.storeCommExceptionWhy(e);
    }
    
    public override string toStringDescr() {
      try {
        return this.toStringDescr(false, "UTF-8");
      }
      catch (System.Exception ex) {
        java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
        if (e == null) {
          throw;
        }
        return new StringBuilder().append(java.lang.Object.instancehelper_getClass(e).getSimpleName()).append(' ').append(Throwable.instancehelper_getMessage(e)).toString();
      }
    }
    
    public virtual int getWhy() {
      return this.pCommExceptionWhy;
    }
    
    public virtual string getWhyString() {
      return CCommException.convertWhy(this.pCommExceptionWhy);
    }
    
    public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB) {
      try {
        return this.addDescrInTB(aTB, true, "UTF-8");
      }
      catch (System.Exception ex) {
        java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
        if (e == null) {
          throw;
        }
        return aTB.append(java.lang.Object.instancehelper_getClass(e).getSimpleName()).append(' ').append(Throwable.instancehelper_getMessage(e));
      }
    }
    
    public virtual bool hasValueBin() {
      // An allocated but empty buffer counts as no binary value, so getValueKind can still return
      // -1 after initValueBin.
      return this.pBytesBuffer != null && this.pBytesBuffer.getLength() > 0L;
    }
    
    // throws CCommException
    public virtual string getBinValueInStr(string aEncoding) {
      // Returns null, not an empty string, when there are no bytes.
      if (!this.hasValueBin()) {
        return null;
      }
      try {
        return this.pBytesBuffer.getString(aEncoding);
      }
      catch (System.Exception ex) {
        java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
        if (e == null) {
          throw;
        }
        // Decoding failures are wrapped with WHY_ERR_BYTES_BUFFER, and the message names the
        // encoding that failed.
        throw new CCommException(CCommException.WHY_ERR_BYTES_BUFFER, e, new StringBuilder().append("Can\'t convert bytes to string with the encoding : ").append(aEncoding).toString());
      }
    }
    
    // throws CCommException
    public virtual string toStringDescr(bool aWithContent) {
      return this.toStringDescr(aWithContent, "UTF-8");
    }
    
    public virtual bool hasValueStr() {
      return this.pStrValue != null;
    }
    
    public virtual void  setStatusNOTOK(int aCommExceptionWhy, string wMess) {
      base.setStatusNOTOK(wMess);
      this.setCommExceptionWhy(aCommExceptionWhy);
    }
    
    public virtual void  setDuration(double aDuration) {
      this.pDuration = aDuration;
    }
    
    private void  storeCommExceptionWhy(System.Exception e) {
      if (e is CCommException) {
        this.setCommExceptionWhy(((CCommException)e).getCauseWhy());
      }
    }
    
    // throws CCommException
    public virtual void  addBinValue(byte[] aAddedBuffer, int aAddedOffset, int aAddedLen) {
      try {
        // The buffer is allocated lazily on the first append, and the string is dropped so that
        // later reads return the bytes.
        if (this.pBytesBuffer == null) {
          this.pStrValue = null;
          this.initValueBin(0);
        }
        // Appends to what is already there, so repeated calls concatenate the chunks in call
        // order.
        this.pBytesBuffer.addBytes(aAddedBuffer, aAddedOffset, aAddedLen);
      }
      catch (System.Exception ex) {
        java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
        if (e == null) {
          throw;
        }
        throw new CCommException(CCommException.WHY_ERR_BYTES_BUFFER, e);
      }
    }
    
    // throws CCommException
    public virtual void  setValue(byte[] aValue) {
      // Replaces rather than appends: an existing buffer is emptied with delete and reused,
      // otherwise a new one is created.
      this.pStrValue = null;
      try {
        if (this.pBytesBuffer == null) {
          this.initValueBin(0);
        }
        else {
          this.pBytesBuffer.delete();
        }
        this.pBytesBuffer.addBytes(aValue);
      }
      catch (System.Exception ex) {
        java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
        if (e == null) {
          throw;
        }
        throw new CCommException(CCommException.WHY_ERR_BYTES_BUFFER, e);
      }
    }
    
    // throws CCommException
    public virtual StringBuilder addDescrInSB(StringBuilder aSB, bool aWithContent, string aEncoding) {
      int wWithContent = aWithContent ? 1 : 0;
      // With content, the full decoded value comes first and is followed by a newline, then the
      // summary fields.
      if (wWithContent != 0) {
        this.addStrValueInSB(aSB, aEncoding);
        aSB.append('\n');
      }
      aSB = this.addDescrMiniInSB(aSB);
      if (this.hasWhy()) {
        CStringFacilities.addInStringDescr(aSB, LABEL_WHY, this.getWhyString());
      }
      if (this.pDuration > 0.0) {
        CStringFacilities.addInStringDescr(aSB, LIB_DURATION, this.getDurationSSSmmm());
      }
      if (this.hasValue()) {
        aSB = this.addValueInfoInSB(aSB, wWithContent != 0, aEncoding);
      }
      // Messages get char 0 without content and char 10, the newline character, with content.
      int wLevel = (wWithContent == 0) ? 0 : 10;
      aSB = base.addMessagesInSB(aSB, (char)wLevel);
      return aSB;
    }
    
    // throws CCommException
    public virtual StringBuilder addStrValueInSB(StringBuilder aSB, string aEncoding) {
      aSB.append(this.getStrValue(aEncoding));
      return aSB;
    }
    
    public virtual bool hasWhy() {
      return CException.isValidWhy(this.pCommExceptionWhy);
    }
    
    private string getDurationSSSmmm() {
      return sDurationFormatter.format(this.getDuration());
    }
    
    public virtual bool hasValue() {
      return this.hasValueStr() || this.hasValueBin();
    }
    
    // throws CCommException
    protected internal virtual StringBuilder addValueInfoInSB(StringBuilder aSB, bool aWithContent, string aEncoding) {
      // The kind label always comes first; a binary payload contributes only its byte length here,
      // whatever aWithContent is.
      CStringFacilities.addInStringDescr(aSB, LIB_KIND_OF_VALUE, this.kindValueToString(this.getValueKind()));
      if (this.hasValueStr()) {
        CStringFacilities.addInStringDescr(aSB, LIB_WALUE_STRING, this.pStrValue);
      }
      if (this.hasValueBin()) {
        CStringFacilities.addInStringDescr(aSB, LIB_LENGHT_OF_BIN_STRING, this.pBytesBuffer.getLength());
      }
      return aSB;
    }
    
    // throws CCommException
    public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB, bool aWithContent, string aEncoding) {
      // Output order is summary, why, duration, throwable flag and details, messages, then the
      // value block framed by newlines.
      aTB = this.addDescrMiniInTB(aTB);
      if (this.hasWhy()) {
        aTB.appendDescr(LABEL_WHY, new string[]{this.getWhyString()});
      }
      if (this.pDuration > 0.0) {
        aTB.appendDescr(LIB_DURATION, new string[]{this.getDurationSSSmmm()});
      }
      if (this.hasThrowable()) {
        aTB.appendDescr(LIB_HASTHROWABLE, this.hasThrowable());
        aTB.append('\n');
        aTB.appendDescr(LIB_THROWABLE, this.getThrowable());
        aTB.append('\n');
      }
      aTB = base.addMessagesInTB(aTB, '\n');
      if (this.hasValue()) {
        aTB.append('\n');
        aTB = this.addValueInfoInTB(aTB, aWithContent, aEncoding);
        aTB.append('\n');
      }
      return aTB;
    }
    
    // throws CCommException
    public virtual CTraceBuffer addValueInfoInTB(CTraceBuffer aTB, bool aWithContent, string aEncoding) {
      // The trace form uses the labels "Value.kind" and "StrValue" rather than the LIB_ constants
      // used in the StringBuilder form.
      aTB.appendDescr("Value.kind", new string[]{this.kindValueToString(this.getValueKind())});
      if (this.hasValueStr()) {
        aTB.appendDescr("StrValue", new string[]{this.pStrValue});
      }
      if (this.hasValueBin()) {
        aTB.appendDescr(LIB_LENGHT_OF_BIN_STRING, this.pBytesBuffer.getLength());
        // The content dump happens only for binary payloads; a string payload has already been
        // written on the previous line.
        if (aWithContent) {
          aTB.append('\n');
          this.addStrValueInTB(aTB, aEncoding);
        }
      }
      return aTB;
    }
    
    // throws CCommException
    public virtual string getStrValue(string aEncoding) {
      // The string is preferred; otherwise the bytes are decoded with aEncoding, giving null when
      // there are none.
      if (this.hasValueStr()) {
        return this.pStrValue;
      }
      return this.getBinValueInStr(aEncoding);
    }
    
    /// <summary>
    /// Returns 1 for a string, 2 for non-empty bytes, and -1 for no value.
    /// </summary>
    public virtual int getValueKind() {
      if (this.hasValueStr()) {
        return 1;
      }
      if (this.hasValueBin()) {
        return 2;
      }
      return -1;
    }
    
    public virtual string kindValueToString(int aKind) {
      switch (aKind) {
        case 1: 
        {
          return LABEL_STR;
        }
        
        case 2: 
        {
          return LABEL_BIN;
        }
        
        default: 
        {
          return LABEL_UNKNOWN;
        }
        
      }
    }
    
    // throws CCommException
    public virtual CTraceBuffer addStrValueInTB(CTraceBuffer aTB, string aEncoding) {
      try {
        if (this.hasValue()) {
          // Decodes with UTF-8 whatever aEncoding holds; a conversion failure is written into the
          // trace as class name and message instead of propagating.
          aTB.append(this.getStrValue("UTF-8"));
        }
      }
      catch (System.Exception ex) {
        java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
        if (e == null) {
          throw;
        }
        aTB.append(new StringBuilder().append(java.lang.Object.instancehelper_getClass(e).getSimpleName()).append(' ').append(Throwable.instancehelper_getMessage(e)).toString());
      }
      return aTB;
    }
    
    // throws CCommException
    public virtual int getValueLength() {
      if (this.hasValueStr()) {
        // Strings are measured in chars and buffers in bytes; the long byte count is narrowed by
        // Long.intValue, which keeps only the low 32 bits.
        return this.pStrValue.Length;
      }
      if (this.hasValueBin()) {
        return new Long(this.pBytesBuffer.getLength()).intValue();
      }
      return -1;
    }
    
    /// <summary>
    /// The base XML comes first, followed by a DATA element holding the value decoded as UTF-8.
    /// </summary>
    protected internal override StringBuilder addXmlInSB(StringBuilder aSB) {
      base.addXmlInSB(aSB);
      aSB.append(CXmlFacilities.genXmlOneTagFlow(TAG_DATA, this.getStrValue()));
      return aSB;
    }
    
    public virtual double getDuration() {
      return this.pDuration;
    }
    
    public virtual int getLengthOfDescr(bool aWithContent) {
      // Capacity estimate: 512 plus the value length when content is wanted, e.g. a 100-byte
      // payload gives 612. With no value, hasValue is false, so the -1 from getValueLength is
      // never added.
      int wLength = 512;
      if (aWithContent && this.hasValue()) {
        wLength += this.getValueLength();
      }
      return wLength;
    }
    
    protected internal virtual void setCommExceptionWhy(int aCommExceptionWhy) {
      this.pCommExceptionWhy = aCommExceptionWhy;
    }
    
    // throws CCommException
    public virtual void  initValueBin(int aAllocSize) {
      try {
        // Replaces any current buffer with a fresh one; creation failures surface as
        // CCommException with WHY_ERR_BYTES_BUFFER.
        this.pBytesBuffer = CBytesBuffer.newBytesBuffer(-1L, 131072);
      }
      catch (System.Exception ex) {
        java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
        if (e == null) {
          throw;
        }
        throw new CCommException(CCommException.WHY_ERR_BYTES_BUFFER, e);
      }
    }
    
    // throws CCommException
    public virtual string toStringDescr(bool aWithContent, string aEncoding) {
      // The builder is presized by getLengthOfDescr so that large content dumps need fewer
      // reallocations.
      return this.addDescrInSB(new StringBuilder(this.getLengthOfDescr(aWithContent)), aWithContent, aEncoding).toString();
    }
    
    /// <summary>
    /// Each constructor resets the fields to the same defaults as their initialisers; the two
    /// exception constructors also pull a why code from e.
    /// </summary>
    public CCommReply(CReply aReply): base(aReply) {
      this.pBytesBuffer = null;
      this.pCommExceptionWhy = -1;
      this.pDuration = 0.0;
      this.pStrValue = null;
    }
    
    public CCommReply(CReply aReply, CReplyMessages aReplyMessages): base(aReply, aReplyMessages) {
      this.pBytesBuffer = null;
      this.pCommExceptionWhy = -1;
      this.pDuration = 0.0;
      this.pStrValue = null;
    }
    
    public CCommReply(int aStatus): base(aStatus) {
      this.pBytesBuffer = null;
      this.pCommExceptionWhy = -1;
      this.pDuration = 0.0;
      this.pStrValue = null;
    }
    
    public CCommReply(int aOrderId, int aStatus): base(aOrderId, aStatus) {
      this.pBytesBuffer = null;
      this.pCommExceptionWhy = -1;
      this.pDuration = 0.0;
      this.pStrValue = null;
    }
    
    public CCommReply(int aOrderId, int aSTAT, CReplyMessages aReplyMessages): base(aOrderId, aSTAT, aReplyMessages) {
      this.pBytesBuffer = null;
      this.pCommExceptionWhy = -1;
      this.pDuration = 0.0;
      this.pStrValue = null;
    }
    
    public CCommReply(int aOrderId, System.Exception e): base(aOrderId, e) {
      this.pBytesBuffer = null;
      this.pCommExceptionWhy = -1;
      this.pDuration = 0.0;
      this.pStrValue = null;
      // Must run after the base constructor so a CCommException's cause code overrides the -1
      // default.
      this.storeCommExceptionWhy(e);
    }
    
    public CCommReply(System.Exception e): base(e) {
      this.pBytesBuffer = null;
      this.pCommExceptionWhy = -1;
      this.pDuration = 0.0;
      this.pStrValue = null;
      this.storeCommExceptionWhy(e);
    }
    
    // throws CCommException
    public virtual void  addBinValue(byte[] aAddedBuffer) {
      // Forwards the whole array; a null array throws NullReferenceException here, before the
      // wrapping try block.
      this.addBinValue(aAddedBuffer, 0, aAddedBuffer.Length);
    }
    
    public override StringBuilder addDescrFullInSB(StringBuilder aSB) {
      try {
        return this.addDescrInSB(aSB, true, "UTF-8");
      }
      catch (System.Exception ex) {
        java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
        if (e == null) {
          throw;
        }
        return aSB.append(java.lang.Object.instancehelper_getClass(e).getSimpleName()).append(' ').append(Throwable.instancehelper_getMessage(e));
      }
    }
    
    public virtual StringBuilder addDescrInSB(StringBuilder aSB) {
      try {
        return this.addDescrInSB(aSB, false, "UTF-8");
      }
      catch (System.Exception ex) {
        java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
        if (e == null) {
          throw;
        }
        return aSB.append(java.lang.Object.instancehelper_getClass(e).getSimpleName()).append(' ').append(Throwable.instancehelper_getMessage(e));
      }
    }
    
    protected internal override string buildXml() {
      // Capacity is 256 plus the value length, e.g. a 40-char string gives 296 and no value gives
      // 255 because getValueLength returns -1.
      return this.addXmlInSB(new StringBuilder(256 + this.getValueLength())).toString();
    }
    
    // throws Exception
    public virtual byte[] getBinValue() {
      // Returns null for an absent or empty buffer; a string payload is not converted to bytes
      // here.
      if (this.hasValueBin()) {
        return this.pBytesBuffer.getBytes();
      }
      return null;
    }
    
    public virtual IBytesBuffer getBytesBuffer() {
      return this.pBytesBuffer;
    }
    
    public virtual int getLengthOfDescr() {
      return this.getLengthOfDescr(false);
    }
    
    public virtual void  initValueBin(IBytesBuffer aBytesBuffer) {
      // The caller's buffer is adopted as is and pStrValue is left untouched, so a string set
      // earlier still wins in every reader.
      this.pBytesBuffer = aBytesBuffer;
    }
    
    public virtual void  setValue(string aValue) {
      // Discards the byte buffer; setValue(null) therefore leaves no value at all, and hasValue
      // becomes false.
      this.pStrValue = aValue;
      this.pBytesBuffer = null;
    }
  }
}
