using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util.xml;
using java.util;

namespace com.lornetro.x3.comm.client.printsrv
{
	/// <summary>
	/// Parameters of a report read from a report description document: every "param" element
	/// gives one parameter from its "id" attribute and its "value" attribute (or its text).
	/// </summary>
	public class CReportParams : java.lang.Object
	{
		internal const string TAG_PARAM = "param";

		internal const string ATTR_ID = "id";

		internal const string ATTR_VALUE = "value";

		private ITracer pTracer;

		private ArrayList pParams;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CReportParams(ITracer aTracer, CLDomDocument aReportDocument)
		{
			pTracer = aTracer;
			pParams = new ArrayList();
			CLDomNodeList paramNodes = aReportDocument.getElementsByTagName(TAG_PARAM);
			int nbParams = paramNodes.getLength();
			for (int i = 0; i < nbParams; i++)
			{
				CLDomElement paramElement = (CLDomElement)paramNodes.get(i);
				string value = paramElement.hasAttribute(ATTR_VALUE) ? paramElement.getAttribute(ATTR_VALUE) : paramElement.getTextValue();
				pParams.add(new CReportParam(paramElement.getAttribute(ATTR_ID), value));
			}
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				cTraceBuffer.appendDescr("NbParams", pParams.size());
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		/// <summary>
		/// The parameters in the "id=value" form the report request sends.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ArrayList toStringedList()
		{
			ArrayList list = new ArrayList(pParams.size());
			int nbParams = pParams.size();
			for (int i = 0; i < nbParams; i++)
			{
				list.add(((CReportParam)pParams.get(i)).toStringedElement());
			}
			return list;
		}
	}
}
