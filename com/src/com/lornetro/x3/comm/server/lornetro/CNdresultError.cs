/*
 * Holds the five error fields of an error response, plus an optional exception that is kept
 * outside the protocol. addErrInfosInArray is the protocol path: it appends the fields to a list
 * in a fixed order, and the two strings are made non-null and cut to 250 characters. The describe
 * methods render the raw fields instead, without cutting them, and add the exception last when one
 * is attached.
 */
using com.lornetro.util;
using com.lornetro.tracecli;

namespace com.lornetro.x3.comm.server.lornetro {

  // ERROR PROTOCOL RESPONSE AFTER EXECUTE METHODE OR LOGIN.

  internal class CNdresultError : java.lang.Object, IDescriber, ITraceDescriber {

    // Constants
    private const string LABEL_ERRL = "errl";
    private const string LABEL_ERRM = "errm";
    private const string LABEL_ERRN = "errn";
    private const string LABEL_ERRP = "errp";
    private const string LABEL_ERRT = "errt";

    private const string LABEL_EXCEPTION = "Exception";

    internal int errl;
    private string errm;
    internal int errn;
    private string errp;
    internal int errt;
    internal System.Exception pThrowable; // Not part of the protocol.

    /// <summary>
    /// The order of the adds fixes each field's position in the list: errn, errl, errp, errt, errm.
    /// This differs from the declaration order. The strings go through the getters, so a null
    /// becomes an empty string and a long value is cut.
    /// </summary>
    internal virtual void addErrInfosInArray(java.util.ArrayList aArgsValues) {
      aArgsValues.add(java.lang.Integer.valueOf(this.errn));
      aArgsValues.add(java.lang.Integer.valueOf(this.errl));
      aArgsValues.add(getErrp());
      aArgsValues.add(java.lang.Integer.valueOf(this.errt));
      aArgsValues.add(getErrm());
    }

    /// <summary>
    /// Builds an empty error in which every number is zero, both strings are empty and no exception
    /// is attached.
    /// </summary>
    internal CNdresultError()
      : this(0, 0, "", 0, "") {
    }

    internal CNdresultError(System.Exception aThrowable)
      : this(999, CException.numLineOfFirstLornetroLineOfStack(aThrowable), CException.firstLornetroLineOfStackInString(aThrowable), 0, CException.eUserMessagesInString(aThrowable)) {
      this.pThrowable = aThrowable;
    }

    internal CNdresultError(int aErrn, int aErrl, string aErrp, int aErrt, string aErrm) {
      this.pThrowable = null;
      this.errn = aErrn;
      this.errl = aErrl;
      this.errp = aErrp;
      this.errt = aErrt;
      this.errm = aErrm;
    }

    internal virtual bool hasThrowable() {
      return this.pThrowable != null;
    }

    // Max length on those character strings is
    // increased just for display in the editor and the traces.
    private string getErrp() {
      // For example, a null errp yields "", a 300-character errp yields its first 250 characters,
      // and a value of up to 250 characters is returned unchanged.
      if (this.errp == null)
        return "";
      if (this.errp.Length > 250)
        return this.errp.Substring(0, 250);
      return this.errp;
    }

    // Max length on those character strings is
    // increased just for display in the editor and the traces.

    private string getErrm() {
      if (this.errm == null)
        return "";
      if (this.errm.Length > 250)
        return this.errm.Substring(0, 250);
      return this.errm;
    }

    /// <summary>
    /// Used only as the initial capacity of the builder in toStringDescr; the builder grows past it
    /// if the description is longer.
    /// </summary>
    public virtual int getLengthOfDescr() {
      return 512;
    }

    public virtual java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB) {
      CStringFacilities.addInStringDescr(aSB, CNdresultError.LABEL_ERRN, this.errn);
      CStringFacilities.addInStringDescr(aSB, CNdresultError.LABEL_ERRL, this.errl);
      // Unlike addErrInfosInArray, this passes the raw field, so a null or over-long errp appears
      // as it is.
      CStringFacilities.addInStringDescr(aSB, CNdresultError.LABEL_ERRP, this.errp);
      CStringFacilities.addInStringDescr(aSB, CNdresultError.LABEL_ERRT, this.errt);
      CStringFacilities.addInStringDescr(aSB, CNdresultError.LABEL_ERRM, this.errm);
      // The exception is appended last and only when present, so an error built from plain fields
      // describes just its five labelled values.
      if (hasThrowable()) {
        CStringFacilities.addInStringDescr(aSB, CNdresultError.LABEL_EXCEPTION, this.pThrowable);
      }
      return aSB;
    }

    public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB) {
      aTB.appendDescr(CNdresultError.LABEL_ERRN, this.errn);
      aTB.appendDescr(CNdresultError.LABEL_ERRL, this.errl);
      aTB.appendDescr(CNdresultError.LABEL_ERRP, new string[] { this.errp });
      aTB.appendDescr(CNdresultError.LABEL_ERRT, this.errt);
      aTB.appendDescr(CNdresultError.LABEL_ERRM, new string[] { this.errm });
      if (hasThrowable()) {
        aTB.appendDescr(this.pThrowable);
      }
      return aTB;
    }

    // ===========================================================
    // implements IDescriber
    public virtual string toStringDescr() {
      return addDescrInSB(new java.lang.StringBuilder(getLengthOfDescr())).toString();
    }
  }
}
