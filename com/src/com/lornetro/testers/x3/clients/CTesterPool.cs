/*
 * Builds a fixed number of CTesterPoolEntry objects that share one client context and one
 * configuration. The constructor parses the entry count and reads the context from the XML
 * document through CTesterConfigLornetroClient. It builds its own configuration from defaults plus
 * fixed timeouts and formatting parameters, and only then creates the entries. dispose later
 * disposes each entry in list order.
 */
using System;
using java.lang;

using ArrayList = java.util.ArrayList;
using CLornetroConfig = com.lornetro.x3.comm.client.lornetro.CLornetroConfig;
using CLornetroContext = com.lornetro.x3.comm.client.lornetro.CLornetroContext;
using CCommConfig = com.lornetro.x3.comm.util.CCommConfig;
using CLDomDocument = com.lornetro.util.xml.CLDomDocument;
using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
using CTraceCli = com.lornetro.tracecli.CTraceCli;
using Environment = System.Environment;
using IKVM.Attributes;
using IKVM.Runtime;
using ITracer = com.lornetro.tracecli.ITracer;
using Iterator = java.util.Iterator;
using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;


namespace com.lornetro.testers.x3.clients
{
	public class CTesterPool : java.lang.Object
	{
	  internal CLornetroConfig pLornetroConfig;

	  internal CLornetroContext pLornetroContext;

	  [Signature("Ljava/util/ArrayList<Lcom/lornetro/testers/x3/clients/CTesterPoolEntry;>;")]
	  internal ArrayList pConnexions = new ArrayList();

	  /// <summary>
	  /// Set from the constructor's count string, or to -1 when that string is not an integer.
	  /// </summary>
	  internal int pNbEntry = 0;

	  internal ITracer pTracer;

	  [LineNumberTable(new byte[]{159, 113, 98, 99, 138, 127, 7, 135}), MethodImpl]
	  private void initConnexions(CTraceCli aTraceCli)
	  {
		// A count of zero or -1 creates no entries, leaving the pool empty rather than failing.
		for (int i = 0; i < pNbEntry; i++)
		{
	// The same context and configuration objects are passed to every entry, so both must be fully
	// set up before this runs.
	pConnexions.add(new CTesterPoolEntry(pTracer, aTraceCli, i, pLornetroContext, pLornetroConfig));
		}
	  }

	  [LineNumberTable(new byte[]{159, 132, 98, 233, 53, 140, 232, 74, 168, 255, 5, 69, 227, 61, 130, 168, 143, 173, 143, 110, 105, 116, 116, 112, 206, 141, 119, 151, 145, 116, 119, 119, 119, 151, 119, 183, 143, 110, 105, 116, 112, 206, 104}), MethodImpl]
	  [Throws(new string[]{"java.lang.Exception"})]
	  internal CTesterPool(ITracer aTracer, string aNbEntry, CTraceCli aTraceCli, CLDomDocument aConfigDocument)
	  {
		pTracer = aTracer;
		try
		{
	// For example, "5" gives five entries, while "five" or null fails to parse.
	pNbEntry = java.lang.Integer.parseInt(aNbEntry);
		}
		catch (System.Exception e)
		{
	java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(e, ByteCodeHelper.MapFlags.None);
	// A null mapping result means the failure does not map to java.lang.Exception. It is then
	// rethrown instead of becoming -1.
	if (((object) exception) == null)
		throw;
	pNbEntry = -1;
		}
		// Only the context is kept from this reader; the configuration below is built separately.
		// Missing required settings make the pool constructor fail here.
		CTesterConfigLornetroClient lornetroConfig = new CTesterConfigLornetroClient(pTracer, aConfigDocument);
		pLornetroContext = lornetroConfig.getLornetroContext();
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer traceBuffer = pTracer.popTraceBuffer();
			traceBuffer.appendConstructorName();
			traceBuffer.appendDescr("NbEntry", pNbEntry);
			traceBuffer.append(pLornetroContext.toStringDescr());
			pTracer.trace(this, 1, traceBuffer);
			pTracer.pushTraceBuffer(traceBuffer);
		}
		// Starts from the default configuration and overwrites timeouts, protocol number and
		// formatting parameters with fixed values, independent of the XML document.
		pLornetroConfig = CLornetroConfig.getDefaultConfig(aTracer);
		pLornetroConfig.setProperty("x3server.timeout.sequence", "90000");
		pLornetroConfig.setProperty("x3server.timeout.reply", "60000");
		pLornetroConfig.setConfigProtocolNum(CCommConfig.ok);
		pLornetroConfig.setParam("date.format", 11);
		pLornetroConfig.setParam("date.pivot", 1950);
		pLornetroConfig.setParam("hour.symbol.minute", ":");
		pLornetroConfig.setParam("num.symbol.decimal", ",");
		pLornetroConfig.setParam("num.symbol.thousand", ".");
		pLornetroConfig.setParam("install.version", "Safe X3 Web server v1");
		pLornetroConfig.setParam("install.versnum", "16w");
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer traceBuffer1 = pTracer.popTraceBuffer();
			traceBuffer1.appendConstructorName();
			traceBuffer1.append(pLornetroConfig.toStringDescr());
			pTracer.trace(this, 1, traceBuffer1);
			pTracer.pushTraceBuffer(traceBuffer1);
		}
		// Called last because every entry receives pLornetroContext and pLornetroConfig, which are
		// complete only at this point.
		initConnexions(aTraceCli);
	  }

	  [LineNumberTable(new byte[]{159, 117, 130, 141, 99, 133, 115, 103, 135}), MethodImpl]
	  public virtual void dispose()
	  {
		// The size is read once, so every entry present when dispose starts is disposed in index
		// order.
		int n = pConnexions.size();
		for (int i = 0; i < n; i++)
		{
	CTesterPoolEntry testerPoolEntry = (CTesterPoolEntry) pConnexions.get(i);
	testerPoolEntry.dispose();
		}
	  }
	}
}
