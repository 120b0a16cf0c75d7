/*
 * Binds CResources to one fixed resource identifier, with the language supplied by the caller, and
 * holds key strings for lookups.
 */
namespace com.lornetro.x3.comm.client.printsrv{public class CX3ImpResources:com.lornetro.util.CResources{
internal const string RES_ID="com.lornetro.x3.comm.client.printsrv.CX3Imp";internal const string LABEL_CLIENT_INFOS="client.infos";internal const string KEYMESS_ERROR_NOTCONNECTED="error.not.connected";
internal CX3ImpResources(string aLang):base(RES_ID,aLang){return;}}}
