/*
 * Reads the //x3imp section of an XML configuration document into a CX3ImpContext at construction
 * time and hands that context out through getX3ImpContext. Each lookup path is traced at level 1
 * when that level is enabled.
 */
using System;

using CLDomDocument = com.lornetro.util.xml.CLDomDocument;
using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
using CTraceCli = com.lornetro.tracecli.CTraceCli;
using Environment = System.Environment;
using IKVM.Attributes;
using IKVM.Runtime;
using ITracer = com.lornetro.tracecli.ITracer;
using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;

using CX3ImpContext = com.lornetro.x3.comm.client.printsrv.CX3ImpContext;

namespace com.lornetro.testers.x3.clients
{
	internal class CTesterConfigX3ImpClient : java.lang.Object
	{
	  internal ITracer pTracer;

	  internal com.lornetro.x3.comm.client.printsrv.CX3ImpContext pX3ImpContext;

	  internal CLDomDocument pXmlDocument;

	  [LineNumberTable(new byte[]{159, 127, 130, 143, 109, 109, 119, 111, 173}), MethodImpl]
	  [Throws(new string[]{"java.lang.Exception"})]
	  private string getConfigParam(string aPath)
	  {
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
			traceBuffer.appendMethodName("getConfigParam");
			traceBuffer.appendDescr("aPath", aPath);
			pTracer.trace(this, 1, traceBuffer);
			pTracer.pushTraceBuffer(traceBuffer);
		}
		// No fallback: any exception raised by the lookup propagates, so every setting the
		// constructor reads is required.
		return pXmlDocument.selectSingleNode(aPath).getTextValue();
	  }

	  [LineNumberTable(new byte[]{159, 132, 98, 105, 104, 104, 140, 119, 119, 119, 119, 119, 119, 121}), MethodImpl]
	  [Throws(new string[]{"java.lang.Exception"})]
	  public CTesterConfigX3ImpClient(ITracer aTracer, CLDomDocument aXmlDocument)
	  {
		// The tracer and document must be set before the first getConfigParam call, which uses
		// both.
		pTracer = aTracer;
		pXmlDocument = aXmlDocument;
		pX3ImpContext = new CX3ImpContext();
		pX3ImpContext.setServerHostname(getConfigParam("//x3imp/adxd/host"));
		pX3ImpContext.setServerPort(getConfigParam("//x3imp/adxd/port"));
		pX3ImpContext.setOSUserId(getConfigParam("//x3imp/os/user"));
		pX3ImpContext.setOSPassword(getConfigParam("//x3imp/os/password"));
		pX3ImpContext.setUserId(getConfigParam("//x3imp/clientsettings/user"));
		pX3ImpContext.setPassword(getConfigParam("//x3imp/clientsettings/password"));
		// All seven values are read once here. Later changes to the document are not read back
		// into the stored context.
		pX3ImpContext.setLanguage(getConfigParam("//x3imp/clientsettings/lang"));
	  }

	  [LineNumberTable(79)]
	  internal virtual CX3ImpContext getX3ImpContext()
	  {
		return pX3ImpContext;
	  }
	}
}
