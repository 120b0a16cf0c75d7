/*
 * Builds a fixed set of trace-server settings from one parameter string and serves them back as
 * typed values. The constructor parses the string with CParamsTable, then checks the port, sysout
 * and file parameters in turn and stores them as boxed Integer and Boolean values. Any missing or
 * non-numeric parameter throws CServerException and leaves no table behind. After construction the
 * getters read only the stored table and fall back to a default instead of throwing.
 */
using System;

using com.lornetro.trace;
using com.lornetro.traceserver;

namespace com.lornetro.traceserver{
public class CServerConfig : java.lang.Object{
    /// <summary>
    /// The parameter order matters only for which error is reported first; all three must be
    /// present or construction fails.
    /// </summary>
    public CServerConfig(string aParamsString) : base(){
        pParams = new java.util.Hashtable();
        var wParamsTable = new CParamsTable();
        wParamsTable.setParams(aParamsString);
        pParams = new java.util.Hashtable();
        try{
            pParams.put(PARAM_SERVER_PORT,verifyIntParam(wParamsTable,PARAM_SERVER_PORT));
            pParams.put(PARAM_SERVER_LOCAL_SYSOUT,verifyBoolParam(wParamsTable,PARAM_SERVER_LOCAL_SYSOUT));
            pParams.put(PARAM_SERVER_LOCAL_FILE,verifyBoolParam(wParamsTable,PARAM_SERVER_LOCAL_FILE));
        }
        catch(com.lornetro.traceserver.CServerException e){
            // The table is dropped so that a half-filled configuration is never kept before the
            // exception is passed on.
            pParams = null;
            throw e;
        }
    }
    public virtual int getTracePort(){
        return getIntValue(PARAM_SERVER_PORT);
    }
    /// <summary>
    /// Turns the text into an Integer: "8080" gives 8080, while "80a" fails with code 1, which
    /// equals CServerException.CONFIG_WRONG.
    /// </summary>
    private java.lang.Integer verifyIntParam(CParamsTable aParamsTable,string aKey){
        java.lang.Integer wValue = new java.lang.Integer(-1);
        var wStr = verifyStringParam(aParamsTable,aKey);
        try{
            wValue = new java.lang.Integer(wStr);
        }
        catch(java.lang.NumberFormatException e){
            throw new com.lornetro.traceserver.CServerException(1,"Param=[" + aKey + "]not numeric : value=[" + wStr + "]");
        }
        return wValue;
    }
    /// <summary>
    /// Matches "on" exactly and case-sensitively, so "on" gives true and "On", "yes" or "1" give
    /// false; only a missing key is an error.
    /// </summary>
    private java.lang.Boolean verifyBoolParam(CParamsTable aParamsTable,string aKey){
        var wStr = verifyStringParam(aParamsTable,aKey);
        return new java.lang.Boolean(wStr.Equals(PARAM_TRUE));
    }
    /// <summary>
    /// A missing key is the one case rejected here, so both typed checks report it the same way.
    /// </summary>
    private string verifyStringParam(CParamsTable aParamsTable,string aKey){
        var wStr = aParamsTable.getValue(aKey);
        if ((wStr)==null) throw new com.lornetro.traceserver.CServerException(1,"Unknown param=[" + aKey + "]"); 
        return wStr;
    }
    /// <summary>
    /// A missing key makes get return null, and the unboxing then throws; the empty catch turns
    /// that into -1.
    /// </summary>
    public virtual int getIntValue(string aKey){
        int wResult = -1;
        try{
            wResult = ((java.lang.Integer)pParams.get(aKey)).intValue();
        }
        catch(java.lang.Exception e){
        }
        return wResult;
    }
    /// <summary>
    /// Goes through 0 or 1 so that a missing or non-Boolean entry ends up as false.
    /// </summary>
    public virtual bool getBoolValue(string aKey){
        int wResult = 0;
        try{
            wResult = (((java.lang.Boolean)pParams.get(aKey)).booleanValue()) ? 1 : 0;
        }
        catch(java.lang.Exception e){
        }
        return !(wResult==0);
    }
    public virtual string getStringValue(string aKey){
        string wResult = PARAM_ERROR;
        try{
            wResult = (string)pParams.get(aKey);
        }
        catch(java.lang.Exception e){
        }
        return wResult;
    }
    public virtual bool getTraceSysOut(){
        return getBoolValue(PARAM_SERVER_LOCAL_SYSOUT);
    }
    public virtual bool getTraceFile(){
        return getBoolValue(PARAM_SERVER_LOCAL_FILE);
    }
    /// <summary>
    /// Walks keys() and elements() side by side, which relies on Hashtable listing both in the same
    /// order; the output looks like "key=(value)," with a trailing comma, in hash order rather than
    /// insertion order.
    /// </summary>
    public override string toString(){
        var wBuf = new java.lang.StringBuilder();
        var wKeys = pParams.keys();
        var wValues = pParams.elements();
        while ((wKeys.hasMoreElements())) {
            wBuf.append((string)(object)(wKeys.nextElement()));
            wBuf.append('=').append('(').append(wValues.nextElement()).append(')').append(',');
        }
        return wBuf.toString();
    }
    public static string PARAM_TRUE = "on";
    public static string PARAM_SERVER_PORT = "trace.server.port";
    public static string PARAM_SERVER_LOCAL_SYSOUT = "trace.server.sysout";
    public static string PARAM_SERVER_LOCAL_FILE = "trace.server.file";
    private static string PARAM_ERROR = "Undefined parameter";
    private java.util.Hashtable/*<java.lang.String,java.lang.Object>*/ pParams;
}
} // namespace com.lornetro.traceserver
