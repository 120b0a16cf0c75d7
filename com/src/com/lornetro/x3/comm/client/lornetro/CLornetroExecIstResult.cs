using System;

using java.lang;
using java.util;

using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using com.lornetro.x3.comm.client.lornetro;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.protocol.defs;
using com.lornetro.x3.comm.protocol.defs2;
using com.lornetro.x3.comm.util;

using org.w3c.dom;

using StringBuilder = java.lang.StringBuilder;
using Exception = System.Exception;
using IDescriber = com.lornetro.util.IDescriber;
using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
using Iterator = java.util.Iterator;
using Integer = java.lang.Integer;
namespace com.lornetro.x3.comm.client.lornetro
{
	
	
	/// <summary> Class CLornetroExecIstResult</summary>
	public class CLornetroExecIstResult:System.Object, IDescriber, ITraceDescriber
	{
		
		internal const System.String NULL_LABEL = "null";
		
		internal const System.String LIB_METHOD_AOP = "addOneParam";
		
		internal const System.String LIB_IST = "Ist";
		
		internal const System.String LIB_METHOD_INITERR = "initErr";
		
		internal const System.String LIB_METHOD_INITDEBUG = "initDebugInfo";
		
		internal const System.String LIB_METHOD_INITPARAMS = "initParams";
		
		internal const System.String LIB_METHOD_INITRESU = "initResu";
		
		internal const System.String LIB_ERRM = "Errm";
		
		internal const System.String LIB_NBPARAMS = "NbParams";
		
		internal const System.String LIB_HASRESU = "hasResu";
		
		private ITracer pTracer;
		
		private CStructIst pIst;
		
		private ArrayList pSpgmParams;
		
		private CResources pLornetroResources;
		
		private int pRemoteProtocolNum;
		
		private Integer pErrl;
		
		private System.String pErrm;
		
		private Integer pErrn;
		
		private System.String pErrp;
		
		private Integer pErrt;
		
		private CStructResu pResult;
		
		private ArrayList pDebugInfo;
		
		private CDefAction pDefAction;
		
		/// <summary>  Constructeur CLornetroExecIstResult.</summary>
		/// <param name="aTracer">
		/// </param>
		/// <param name="aResources">
		/// </param>
		/// <param name="aAdxId">
		/// </param>
		/// <param name="aExeciElmt">
		/// </param>
		/// <param name="aRemoteProtocolNum">
		/// </param>
		/// <param name="actionId">
		/// </param>
		internal CLornetroExecIstResult(ITracer aTracer, CResources aResources, System.String aAdxId, Element aExeciElmt, int aRemoteProtocolNum, int actionId)
		{
			pSpgmParams = new ArrayList();
			pErrl = null;
			pErrm = null;
			pErrn = null;
			pErrp = null;
			pErrt = null;
			pDebugInfo = null;
			
			// The action definition is looked up before anything else because its argument and
			// extension counts decide which parts of the reply are read below; an unknown protocol
			// or action id fails here.
			pDefAction = CProtocolDefs.getProtocoleDefs().getProtocolDef(aRemoteProtocolNum).findAction(actionId);
			
			pTracer = aTracer;
			
			if (pTracer.isTraceCallsOn())
			{
				traceConstructor(aAdxId);
			}
			// pDebugInfo is an empty list from here on, so getAckResiDatas never hands out a null
			// debug list even when initDebugInfo is skipped.
			pDebugInfo = new ArrayList();
			
			
			pLornetroResources = aResources;
			pRemoteProtocolNum = aRemoteProtocolNum;
			
			pIst = new CStructIst(pTracer, aAdxId);
			// Starts as a null result so callers get a value when the reply has no resu element or
			// the action has no extensions.
			pResult = CStructResu.newResuNull(aTracer);
			
			// nbArgs and nbInputs gate the reads in a fixed order: errors when there is at least
			// one argument, then result at 1 extension, output params at 2, debug info at 3. An
			// action with 2 extensions never fills pDebugInfo, which stays an empty list.
			int nbArgs = pDefAction.getDefinitionArgs().size();
			int nbInputs = pDefAction.getDefinitionExtends().size();
			
			// errl errm etc
			if (nbArgs > 0)
			{
				initErr(aExeciElmt);
			}
			
			if (nbInputs > 0)
			{
				// resu
				initResu(aExeciElmt);
			}
			
			if (nbInputs > 1)
			{
				// params
				initParams(aExeciElmt);
			}
			
			if (nbInputs > 2)
			{
				// debuginfo
				initDebugInfo(aExeciElmt);
			}
		}
		
		/// <summary>get the result</summary>
		/// <returns>
		/// </returns>
		internal virtual ArrayList getAckResiDatas()
		{
			// Callers read this list by position: 0 ist, 1 errn, 2 errl, 3 errp, 4 errt, 5 errm, 6
			// result, 7 params list, 8 debug list. Reordering these adds breaks every reader. The
			// error fields are null when initErr was not run.
			ArrayList results = new ArrayList();
			
			// Error errl, errm
			results.add(pIst);
			results.add(pErrn);
			results.add(pErrl);
			results.add(pErrp);
			results.add(pErrt);
			results.add(pErrm);
			
			// result
			results.add(pResult);
			
			// params
			results.add(pSpgmParams);
			
			// debug info
			results.add(pDebugInfo);
			
			return results;
		}
		
		//------------------------------------------------------------------
		//-------------------------- trace && test -------------------------
		//------------------------------------------------------------------
		
		/// <summary> Building the trace of the constructor</summary>
		/// <param name="aAdxId">
		/// </param>
		private void  traceConstructor(System.String aAdxId)
		{
			// Each trace helper pops a buffer, fills it and pushes it back so the tracer can reuse
			// it; keep the pop and push paired.
			CTraceBuffer tb = pTracer.popTraceBuffer();
			tb.appendConstructorName();
			tb.appendDescr(LIB_IST, new string[]{aAdxId});
			pTracer.trace(this, 1, tb);
			pTracer.pushTraceBuffer(tb);
		}
		
		/// <summary> Initializes errors on the the first argument of spgm_reply (errl errm).</summary>
		/// <param name="aExeciElmt">
		/// </param>
		private void  initErr(Element aExeciElmt)
		{
			System.String errm = aExeciElmt.getAttribute("errm");
			if (pTracer.isTraceParametersOn())
			{
				traceInitErr(errm);
			}
			
			// errn="0" errm="debuginfo" errp="" errl="54" errt="E"
			setErrn(aExeciElmt.getAttribute("errn"));
			setErrm(errm);
			setErrp(aExeciElmt.getAttribute("errp"));
			setErrl(aExeciElmt.getAttribute("errl"));
			setErrt(aExeciElmt.getAttribute("errt"));
		}
		
		/// <summary>initializes variable res ultat from telement &lt;resu&gt;</summary>
		/// <param name="aExeciElmt">
		/// </param>
		private void  initResu(Element aExeciElmt)
		{
			// Only the first direct resu child counts; nested resu elements inside param are not
			// picked up here.
			Element resuElmt = CDomFacilities.getFirstChildElmtByTag(aExeciElmt, "resu");
			bool hasResu = resuElmt != null;
			
			if (pTracer.isTraceParametersOn())
			{
				traceInitResu(hasResu);
			}
			
			if (hasResu)
			{
				System.String value = CDomFacilities.getFirstTextValue(resuElmt);
				System.String resuTyp = resuElmt.getAttribute("typ");
				setResult(resuTyp, value);
			}
		}
		
		/// <summary> initializes variable params from element tag &lt;param&gt;</summary>
		/// <param name="aExeciElmt">
		/// </param>
		private void  initParams(Element aExeciElmt)
		{
			// <param num="1" poste="0">
			// <resu typ="s">option00</resu>
			// </param>
			// <param num="1" poste="1">
			// <resu typ="l">1</resu>
			// </param>
			// <param num="1" poste="2">
			// <resu typ="l">0</resu>
			// </param>
			// <param num="1" poste="3">
			// <resu typ="l">10</resu>
			// </param>
			NodeList paramss = aExeciElmt.getElementsByTagName("param");
			int length = paramss.getLength();
			
			if (pTracer.isTraceParametersOn())
			{
				traceInitParams(length);
			}
			
			// each param
			for (int i = 0; i < length; i++)
			{
				Element param = (Element) paramss.item(i);
				
				// num = "1" poste = 1
				System.String num = param.getAttribute("num");
				System.String poste = param.getAttribute("poste");
				
				// resu typ = l
				Element resu = CDomFacilities.getFirstChildElmtByTag(param, "resu");
				System.String resuTyp = resu.getAttribute("typ");
				
				// 1
				System.String value = CDomFacilities.getFirstTextValue(resu);
				
				// num and poste must be integer strings; in the sample above num 1 with postes 0
				// to 3 gives four entries for the same parameter, added in reading order with no
				// check for duplicates.
				setOneParam(AttToInt(num), AttToInt(poste), resuTyp, value);
			}
		}
		
		/// <summary> initializes variable debugInfo from element tag &lt;debuginfo&gt;</summary>
		/// <param name="aExeciElmt">
		/// </param>
		private void  initDebugInfo(Element aExeciElmt)
		{
			NodeList debuginfos = aExeciElmt.getElementsByTagName("debuginfo");
			
			Element totalDurationElmt = null;
			Element execDurationElmt = null;
			Element traceElmt = null;
			
			// Four null slots are created whatever the reply holds, so the list always has size 4
			// once this method runs; slots 1 to 3 are written below.
			pDebugInfo.add(CStructResu.newResuNull(pTracer));
			pDebugInfo.add(CStructResu.newResuNull(pTracer));
			pDebugInfo.add(CStructResu.newResuNull(pTracer));
			pDebugInfo.add(CStructResu.newResuNull(pTracer));
			
			if (debuginfos != null)
			{
				// chaque <debuginfo/>
				for (int i = 0; i < debuginfos.getLength(); i++)
				{
					Element debuginfo = (Element) debuginfos.item(i);
					
					// l'elmt totalDurationElmnt
					totalDurationElmt = CDomFacilities.getFirstChildElmtByTag(debuginfo, "totalduration");
					if (totalDurationElmt != null)
					{
						((CStructResu) pDebugInfo.get(1)).setValue(47, totalDurationElmt.getTextContent());
					}
					
					// l'elmt executionDurationElmt
					execDurationElmt = CDomFacilities.getFirstChildElmtByTag(debuginfo, "execduration");
					if (execDurationElmt != null)
					{
						((CStructResu) pDebugInfo.get(2)).setValue(47, execDurationElmt.getTextContent());
					}
					
					// l'elmt traceElmt
					traceElmt = CDomFacilities.getFirstChildElmtByTag(debuginfo, "trace");
					if (traceElmt != null)
					{
						((CStructResu) pDebugInfo.get(3)).setValue(125, traceElmt.getTextContent());
					}
				}
			}
			
			// Every slot is traced here without checking isTraceParametersOn, unlike the other
			// init methods.
			Iterator iterator = pDebugInfo.iterator();
			while (iterator.hasNext())
			{
				CStructResu debugInfoStr = (CStructResu) iterator.next();
				traceInitDebug(debugInfoStr.getValue());
			}
		}
		
		/// <summary> Gets the label of ist</summary>
		/// <returns> the label.
		/// </returns>
		private System.String  getIstLabel()
		{
			// Guards the label for tracing, since pIst is only set partway through the
			// constructor.
			return pIst == null?NULL_LABEL:pIst.toStringDescr();
		}
		
		/// <summary> returns the resources of the associated client</summary>
		/// <returns>
		/// </returns>
		internal virtual CResources getLornetroResources()
		{
			return pLornetroResources;
		}
		
		/// <summary> returns the error message formated builded with argument aType</summary>
		/// <param name="aType">
		/// </param>
		/// <returns>
		/// </returns>
		internal virtual System.String  buildErrTypMessage(System.String aType)
		{
			// Passes the literal "null" so the message shows a readable placeholder rather than an
			// empty value.
			return getLornetroResources().getMessage("not.a.typ.of.resu", new System.Object[]{aType == null?"null":aType});
		}
		
		/// <summary> Building the trace of methods initErr</summary>
		/// <param name="aErrm">
		/// </param>
		private void  traceInitErr(System.String aErrm)
		{
			CTraceBuffer tb = pTracer.popTraceBuffer();
			tb.appendMethodName(LIB_METHOD_INITERR);
			tb.appendDescr(LIB_ERRM, new string[]{aErrm});
			pTracer.trace(this, 5, tb);
			pTracer.pushTraceBuffer(tb);
		}
		
		/// <summary> sets the error number</summary>
		/// <param name="aErrn">
		/// </param>
		internal virtual void  setErrn(System.String aErrn)
		{
			// Integer(String) throws NumberFormatException for non-numeric text, including the
			// empty string.
			pErrn = new Integer(aErrn);
		}
		
		/// <summary> sets the error message</summary>
		/// <param name="aErrm">
		/// </param>
		internal virtual void  setErrm(System.String aErrm)
		{
			pErrm = aErrm;
		}
		
		/// <summary> sets the error position</summary>
		/// <param name="aErrp">
		/// </param>
		internal virtual void  setErrp(System.String aErrp)
		{
			pErrp = aErrp;
		}
		
		/// <summary> sets the error line</summary>
		/// <param name="aErrl">
		/// </param>
		internal virtual void  setErrl(System.String aErrl)
		{
			pErrl = new Integer(aErrl);
		}
		
		/// <summary> sets the error type</summary>
		/// <param name="aErrt">
		/// </param>
		internal virtual void  setErrt(System.String aErrt)
		{
			// The type is one character, a letter such as "E" in the sample reply of initErr, and
			// is kept as its character code; a number is read as before.
			pErrt = aErrt.Length == 1 && !System.Char.IsDigit(aErrt[0]) ? Integer.valueOf(aErrt[0]) : new Integer(aErrt);
		}
		
		/// <summary> build the trace of method initDebugInfo</summary>
		/// <param name="debugInfoStr">
		/// </param>
		private void  traceInitDebug(System.String debugInfoStr)
		{
			CTraceBuffer tb = pTracer.popTraceBuffer();
			tb.appendMethodName(LIB_METHOD_INITDEBUG);
			tb.appendDescr("DebugInfo", new string[]{debugInfoStr});
			pTracer.trace(this, 5, tb);
			pTracer.pushTraceBuffer(tb);
		}
		
		/// <summary> build the trace of method initParams</summary>
		/// <param name="aNbParams">
		/// </param>
		private void  traceInitParams(int aNbParams)
		{
			CTraceBuffer tb = pTracer.popTraceBuffer();
			tb.appendMethodName(LIB_METHOD_INITPARAMS);
			tb.appendDescr(LIB_NBPARAMS, aNbParams);
			pTracer.trace(this, 5, tb);
			pTracer.pushTraceBuffer(tb);
		}
		
		/// <summary> return a converted String in an int</summary>
		/// <param name="aValue">
		/// </param>
		/// <returns>
		/// </returns>
		private int  AttToInt(System.String aValue)
		{
			return Integer.parseInt(aValue);
		}
		
		/// <summary> sets on parameter in array of params</summary>
		/// <param name="aNum">
		/// </param>
		/// <param name="aPoste">
		/// </param>
		/// <param name="aResuTyp">
		/// </param>
		/// <param name="aValue">
		/// </param>
		internal virtual void  setOneParam(int aNum, int aPoste, System.String aResuTyp, System.String aValue)
		{
			setOneParam(aNum, aPoste, convertResuTyp(aResuTyp), aValue);
		}
		
		/// <summary> build the trace of method initResu</summary>
		/// <param name="aHasResu">
		/// </param>
		private void  traceInitResu(bool aHasResu)
		{
			// The boolean is turned into 1 or 0 and back before being appended to the trace
			// buffer.
			int hasResu = aHasResu?1:0;
			CTraceBuffer tb = pTracer.popTraceBuffer();
			tb.appendMethodName(LIB_METHOD_INITRESU);
			tb.appendDescr(LIB_HASRESU, hasResu == 1);
			pTracer.trace(this, 5, tb);
			pTracer.pushTraceBuffer(tb);
		}
		
		/// <summary> sets variable "pResult" on objet CLornetroExecResu result
		/// the operation is deferred to the method CLornetroExecIstResult.setResult, which does the same settings
		/// 
		/// </summary>
		/// <param name="aResuTyp">
		/// </param>
		/// <param name="aValue">
		/// </param>
		internal virtual void  setResult(System.String aResuTyp, System.String aValue)
		{
			// Converts the typ attribute first so an unknown type raises error 55 before any
			// result is replaced; pResult keeps its previous value on failure.
			setResult(convertResuTyp(aResuTyp), aValue);
		}
		
		/// <summary> Build the trace of methode AddOneParam</summary>
		/// <param name="aParam">
		/// </param>
		private void  traceAddOneParam(CStructParam aParam)
		{
			CTraceBuffer tb = pTracer.popTraceBuffer();
			tb.appendMethodName(LIB_METHOD_AOP);
			aParam.addDescrInTB(tb);
			pTracer.trace(this, 5, tb);
			pTracer.pushTraceBuffer(tb);
		}
		
		/// <summary> has for argument a type string, the method returns the int
		/// corresponding to the value of CDefXmlTags.xmlAttribTypToResuTyp, if this value is not found throws
		/// an exception
		/// </summary>
		/// <param name="aType">
		/// </param>
		/// <returns>
		/// </returns>
		/// <seealso cref="CDefXmlTags">
		/// </seealso>
		private int  convertResuTyp(System.String aType)
		{
			int resuTyp;
			
			// Types shorter than two characters are rejected before lookup; a negative lookup
			// result also means unknown, both reported as ERR_RESU_TYP with the type text in the
			// message.
			if (aType == null || aType.Length < 2)
			{
				throw new CCommException(CCommException.ERR_RESU_TYP, buildErrTypMessage(aType));
			}
			
			resuTyp = CDefXmlTags.xmlAttribTypToResuTyp(aType);
			if (resuTyp < 0)
			{
				throw new CCommException(CCommException.ERR_RESU_TYP, buildErrTypMessage(aType));
			}
			return resuTyp;
		}
		
		/// <summary> sets one parameter in array of params
		/// 
		/// </summary>
		/// <param name="aNum">
		/// </param>
		/// <param name="aPoste">
		/// </param>
		/// <param name="aResuTyp">
		/// </param>
		/// <param name="aValue">
		/// </param>
		internal virtual void  setOneParam(int aNum, int aPoste, int aResuTyp, System.String aValue)
		{
			// The true flag and the protocol number are passed through unchanged to every
			// parameter built from this reply.
			CStructParam param = new CStructParam(pTracer, true, aNum, aPoste, aResuTyp, aValue, pRemoteProtocolNum);
			pSpgmParams.add(param);
			if (pTracer.isTraceParametersOn())
			{
				traceAddOneParam(param);
			}
		}
		
		/// <summary> sets variable "pResult" on objet CLornetroExecResu result</summary>
		/// <param name="aResuTyp">
		/// </param>
		/// <param name="aValue">
		/// </param>
		internal virtual void  setResult(int aResuTyp, System.String aValue)
		{
			pResult = new CStructResu(pTracer, aResuTyp, aValue);
		}
		
		public virtual int getLengthOfDescr()
		{
			// Initial builder capacity only; longer descriptions still grow the builder.
			return 64;
		}
		
		/// <param name="aSB">
		/// </param>
		/// <returns>
		/// </returns>
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "ist", getIstLabel());
			
			return aSB;
		}
		
		/// <summary> Gets the code of the client protocol
		/// 
		/// </summary>
		/// <returns> the protocol
		/// </returns>
		internal virtual int getRemoteProtocolNum()
		{
			return pRemoteProtocolNum;
		}
		
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr("ist", new string[]{getIstLabel()});
			
			return aTB;
		}
		
		public virtual System.String toStringDescr()
		{
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}
	}
}
