using System;
namespace com.lornetro.x3.comm.client.lornetro
{
	using CResources = com.lornetro.util.CResources;
	using CStringFacilities = com.lornetro.util.CStringFacilities;
	using IDescriber = com.lornetro.util.IDescriber;
	using CLDomDocument = com.lornetro.util.xml.CLDomDocument;
	using CLDomElement = com.lornetro.util.xml.CLDomElement;
	using CLDomNode = com.lornetro.util.xml.CLDomNode;
	using CLDomOutputFormat = com.lornetro.util.xml.CLDomOutputFormat;
	using CStructIst = com.lornetro.x3.comm.protocol.CStructIst;
	using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
	using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
	using ITracer = com.lornetro.tracecli.ITracer;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using System.Runtime.CompilerServices;
	using java.lang;
	using org.w3c.dom;
	[Implements(new string[]{"com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber"})]
	public class CLornetroExecIstArgs : java.lang.Object, IDescriber, ITraceDescriber
	{
		// Method name written into the trace record for each addParam call.
		internal const string LIB_METHOD_AOP = "addOneParam";

		private readonly CResources pLornetroResources;

		private readonly CExecIstParams pArrayOfParam;

		// Bit set of debug options; -1 means no debug attributes are written to the XML, any other
		// value is read bit by bit through getFlag.
		private int pDebugFlag;

		private readonly string pMethodId;

		private readonly CStructIst pStructIst;

		private readonly ITracer pTracer;

		[LineNumberTable(269)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool traceCallsOn()
		{
			// Calls are traced only when the tracer accepts level 1, the same level
			// traceAddOneParam uses.
			return pTracer.traceLevelFilter(1);
		}

		[LineNumberTable(new byte[] {159, 79, 130, 109, 109, 110, 110, 110, 151, 111, 111})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void traceAddOneParam(int aDim, int aNbVal, int aSize, int aType)
		{
			// The buffer is borrowed from the tracer and returned after tracing, so it is filled
			// and written within this one call.
			com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(LIB_METHOD_AOP);
			cTraceBuffer.appendDescr("dim", aDim);
			cTraceBuffer.appendDescr("nb", aNbVal);
			cTraceBuffer.appendDescr("size", aSize);
			// Type is logged both raw and with 256 removed, matching the value addParam actually
			// stores.
			cTraceBuffer.appendDescr("typ", aType, aType - 256);
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}

		[LineNumberTable(new byte[] {
			159, 90, 66, 141, 114, 183, 109, 109, 43, 134, 
			109, 43, 134, 109, 43, 134, 109, 43, 198, 136, 
			99, 101, 115, 111, 167
		})]
		[Throws(new string[] { "java.lang.Exception" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Element toDomElement(Document aDocument)
		{
			// Attribute values come straight from the id and the IST's alphanumeric encoding;
			// nested child elements follow in parameter order.
			Element element = aDocument.createElement("execi");
			element.setAttribute("id", pMethodId);
			element.setAttribute("ist", pStructIst.getAlphanumCodage());
			// With -1 all four debug attributes are omitted; otherwise each is always written, as
			// 1 or 0.
			if (pDebugFlag != -1)
			{
				element.setAttribute("exceptiondetail", Integer.toString(getFlag("exceptiondetail")));
				element.setAttribute("totalduration", Integer.toString(getFlag("totalduration")));
				element.setAttribute("execduration", Integer.toString(getFlag("execduration")));
				element.setAttribute("trace", Integer.toString(getFlag("trace")));
			}
			// Children are appended in the order addParam added them, so the XML keeps the call's
			// parameter order.
			int num = getNbParams();
			for (int i = 0; i < num; i++)
			{
				CExecIstParamDef cExecIstParamDef = (CExecIstParamDef)pArrayOfParam.get(i);
				element.appendChild(cExecIstParamDef.toDomElement(aDocument));
			}
			return element;
		}

		[LineNumberTable(195)]
		[Throws(new string[] { "java.lang.Exception" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getXml(CLDomOutputFormat aOutputFormat)
		{
			return getDom().serialize(aOutputFormat);
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(new byte[] { 159, 110, 98, 114, 142, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CLDomDocument getDom()
		{
			CLDomDocument cLDomDocument = new CLDomDocument(pTracer);
			// The cast relies on the CLDomDocument producing CLDomElement instances from
			// createElement.
			CLDomElement cLDomElement = (CLDomElement)this.toDomElement(cLDomDocument);
			cLDomDocument.appendChild(cLDomElement);
			return cLDomDocument;
		}

		[LineNumberTable(new byte[] {
			159, 106, 98, 110, 119, 131, 110, 116, 131, 110, 
			116, 131, 110, 116, 163
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getFlag(string flagName)
		{
			// Each test requires every bit of the named constant to be set, not just one; an
			// unknown flag name falls through to 0.
			if (java.lang.String.instancehelper_equals("exceptiondetail", flagName) && (pDebugFlag & CLornetroSpgmArgs.DEBUG_EXCEP_HEX) == CLornetroSpgmArgs.DEBUG_EXCEP_HEX)
			{
				return 1;
			}
			if (java.lang.String.instancehelper_equals("totalduration", flagName) && (pDebugFlag & CLornetroSpgmArgs.DEBUG_TIME_HEX) == CLornetroSpgmArgs.DEBUG_TIME_HEX)
			{
				return 1;
			}
			if (java.lang.String.instancehelper_equals("execduration", flagName) && (pDebugFlag & CLornetroSpgmArgs.DEBUG_TIMEXEC_HEX) == CLornetroSpgmArgs.DEBUG_TIMEXEC_HEX)
			{
				return 1;
			}
			if (java.lang.String.instancehelper_equals("trace", flagName) && (pDebugFlag & CLornetroSpgmArgs.DEBUG_TRACE_HEX) == CLornetroSpgmArgs.DEBUG_TRACE_HEX)
			{
				return 1;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(179)]
		internal virtual int getNbParams()
		{
			return pArrayOfParam.size();
		}

		[LineNumberTable(172)]
		public virtual int getLengthOfDescr()
		{
			// Initial capacity for the StringBuilder used by toStringDescr; the text can still
			// grow past it.
			return 512;
		}

		[LineNumberTable(new byte[]
		{
			159, 121, 98, 124, 159, 2, 142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			// Same id and ist fields as addDescrInSB, followed by the parameter list's own
			// description.
			aTB.appendDescr("id", new string[] { pMethodId });
			aTB.appendDescr("ist", new string[] { pStructIst.getAlphanumCodage() });
			pArrayOfParam.addDescrInTB(aTB);
			return aTB;
		}

		[LineNumberTable(new byte[] { 159, 117, 130, 105, 204, 139, 152, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual CExecIstParamDef addParam(int aDim, int aNbValue, int aSize, int aTyp)
		{
			if (traceCallsOn())
			{
				traceAddOneParam(aDim, aNbValue, aSize, aTyp);
			}
			// The stored type is the incoming value minus 256, e.g. 260 becomes 4; tracing above
			// runs first and so sees the raw value too.
			aTyp -= 256;
			CExecIstParamDef cExecIstParamDef = new CExecIstParamDef(pTracer, pLornetroResources, aDim, aNbValue, aSize, aTyp);
			pArrayOfParam.add(cExecIstParamDef);
			return cExecIstParamDef;
		}

		[LineNumberTable(119)]
		internal virtual CResources getLornetroResources()
		{
			return pLornetroResources;
		}

		[Throws(new string[] { "java.lang.Exception" })]
		[LineNumberTable(186)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getXml()
		{
			// Default serialization; the overload accepts any other output format.
			return getXml(new CLDomOutputFormat(true, true));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(244)]
		public virtual string toStringDescr()
		{
			// Builds the description text into a fresh buffer sized by getLengthOfDescr.
			return addDescrInSB(new StringBuilder(getLengthOfDescr())).toString();
		}

		[LineNumberTable(new byte[] { 159, 125, 66, 114, 109, 38, 134, 142 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "id", pMethodId);
			CStringFacilities.addInStringDescr(aSB, "ist", pStructIst.getAlphanumCodage());
			pArrayOfParam.addDescrInSB(aSB);
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159, 129, 66, 233, 50, 232, 79, 104, 104, 105, 
			119, 105, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CLornetroExecIstArgs(ITracer aTracer, CResources aResources, CStructIst aStructIst, string aMethodId, int aDebugFlag)
		{
			pDebugFlag = 0;
			pTracer = aTracer;
			pStructIst = aStructIst;
			pMethodId = aMethodId;
			// The parameter list starts empty and shares this object's tracer; addParam is the
			// only method here that fills it.
			pArrayOfParam = new CExecIstParams(pTracer);
			pDebugFlag = aDebugFlag;
			pLornetroResources = aResources;
		}
	}
}
