/*
 * Server-side exception that adds one reason code, CONFIG_WRONG, on top of the reason codes
 * CException already handles.
 */
using System;

using com.lornetro.trace;
using com.lornetro.traceserver;

namespace com.lornetro.traceserver{
[Serializable]
public class CServerException : com.lornetro.trace.CException{
    private const long serialVersionUID = 3546083553482780727L;
    public const int CONFIG_WRONG = 1;
    public CServerException(int aWhy,string s) : base(aWhy,s){
    }
    public CServerException(int aWhy) : base(aWhy){
    }
    /// <summary>
    /// Maps code 1 to its name and passes every other code to the base class, so codes shared with
    /// CException keep their base names.
    /// </summary>
    public override string whyToString(int aWhy){
        switch(aWhy){
            case CONFIG_WRONG:
                return "CONFIG_WRONG";
            default:
                return base.whyToString(aWhy);
        }
    }
}} // namespace com.lornetro.traceserver
