/*
 * Abstract base for pool objects that registers each instance with the JMX MBean server when it is
 * built, and removes it in endOfDispose or finalize. It builds XML descriptions: toXmlDescr makes
 * a new document with a "descr" root and passes that root to addDescrInDOM, a virtual method that
 * adds a child element carrying the object's id. traceStartDispose and endOfDispose bracket the
 * dispose work. The first starts the trace timer and writes a start record. The second unregisters
 * the MBean and writes an end record with the id and the formatted duration. Both trace only when
 * level 9 passes the tracer's filter. throwConfigException turns a message key and a value into a
 * configuration CCommException.
 */
using System.Runtime.CompilerServices;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;
namespace com.lornetro.x3.comm.client.lornetro.pool
{
	public abstract class CPoolObjectBase : com.lornetro.util.CObjectBase
	{
		/// <summary>
		/// Attribute, tag and label names used for XML descriptions and trace text.
		/// </summary>
		internal const string ATTR_ALIAS = "alias";

		internal const string ATTR_ID = "id";

		internal const string ATTR_STARTPENDING = "startpending";

		internal const string ATTR_STARTPENDING_DELAY = "startpendingdelay";

		internal const string ATTR_STATE = "state";

		internal const string ATTR_STATELIB = "statelib";

		internal const string ATTR_VERSION = "impCli";

		internal const string LIB_DISPOSE_END = " EndDispose  ";

		internal const string LIB_DISPOSE_START = " StartDispose";

		internal const string LIB_METHOD_DISPOSE = "dispose";

		internal const string TAG_DEFAULT = "poolobjectbase";

		internal const string TAG_DESCR = "descr";

		internal const string TAG_ERROR = "error";

		internal const string TAG_MESSAGE = "message";


		/// <summary>
		/// Subclasses release their resources here; traceStartDispose and endOfDispose can trace
		/// the start and end of that work.
		/// </summary>
		protected internal abstract void dispose();


		static CPoolObjectBase()
		{
		com.lornetro.util.CObjectBase.__n3f1040d18b54b1c2cd1e4b5e();
		}

		[HideFromJava]
		protected internal static void dg()
		{
		}

		[LineNumberTable(new byte[] {159, 111, 130, 110, 105, 114})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.lornetro.util.xml.CLDomElement addDescrInDOM(com.lornetro.util.xml.CLDomElement aDescrElement, string aTagName)
		{
			// The child is created by the document that owns aDescrElement so that it can be
			// appended there. It gets the object's id and is returned so that overrides can add
			// more to it.
			com.lornetro.util.xml.CLDomElement cLDomElement = aDescrElement.getOwnerDocument().createElement(aTagName);
			aDescrElement.appendChild(cLDomElement);
			cLDomElement.setAttribute("id", getId());
			return cLDomElement;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)175)]
		protected internal virtual CPoolResources getPoolResources()
		{
			// The cast fails if the resources held by the base class are of another type.
			return (CPoolResources)getResources();
		}

		[LineNumberTable((ushort)114)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.lornetro.util.xml.CLDomElement addDescrInDOM(com.lornetro.util.xml.CLDomElement aDescrElement)
		{
			// Uses the default tag when the caller gives none; toXmlDescr goes through this
			// overload.
			return addDescrInDOM(aDescrElement, "poolobjectbase");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 124, 130, 106, 140})]
		protected internal CPoolObjectBase(CPoolObjectBase aFather) : base(aFather)
		{
			// Each constructor registers the new object, so it stays visible on the MBean server
			// until endOfDispose or finalize removes it.
			com.lornetro.util.jmx.CMBeanLoader.getMBeanServer().addMBean(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 121, 162, 107, 140})]
		protected internal CPoolObjectBase(CPoolObjectBase aFather, string aId) : base(aFather, aId)
		{
			com.lornetro.util.jmx.CMBeanLoader.getMBeanServer().addMBean(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 117, 98, 108, 140})]
		protected internal CPoolObjectBase(com.lornetro.tracecli.ITracer aTracer, com.lornetro.util.IFormatedLog aLogger, string aId) : base(aTracer, aLogger, aId)
		{
			com.lornetro.util.jmx.CMBeanLoader.getMBeanServer().addMBean(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 106, 66, 172, 147, 140, 109, 109, 109, 124, 124, 112, 175})]
		internal virtual void endOfDispose()
		{
			// Unregistering comes first and happens at any trace level; only the tracing below
			// depends on the filter.
			com.lornetro.util.jmx.CMBeanLoader.getMBeanServer().removeMBean(this);
			// The timer is stopped under the same level-9 filter under which traceStartDispose
			// started it, so the duration spans the time between the two calls.
			if (pTracer.traceLevelFilter(9))
			{
				pTraceTimer.stop();
				// The buffer is taken from the tracer and pushed back after the trace call.
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("dispose");
				cTraceBuffer.append(" EndDispose  ");
				string[] idDescr = new string[]
				{
					getId()
				};
				
				cTraceBuffer.appendDescr("Id", idDescr);
				string[] durationDescr = new string[]
				{
					getFormatedDuration()
				};
				
				cTraceBuffer.appendDescr("duration", durationDescr);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[Throws(new string[] {"java.lang.Throwable"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 101, 66, 142})]
		public override void finalize()
		{
			// Runs when the object is finalized, so an object that was never disposed is still
			// removed from the MBean server.
			com.lornetro.util.jmx.CMBeanLoader.getMBeanServer().removeMBean(this);
		}

		[Throws(new string[] {"com.lornetro.util.CException"})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)187)]
		internal virtual void throwConfigException(string aMessKey, string aValue)
		{
			// aValue is the only argument for the message. This method always throws and never
			// returns normally.
			throw new com.lornetro.x3.comm.util.CCommException(com.lornetro.x3.comm.util.CCommException.ERR_CONFIG, getPoolResources().getMessage(aMessKey, new object[] {aValue}));
		}

		[LineNumberTable(new byte[] {159, 93, 130, 103, 109, 105, 105})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual com.lornetro.util.xml.CLDomElement toXmlDescr()
		{
			// A new document is made on each call, so roots returned by separate calls are not
			// shared.
			com.lornetro.util.xml.CLDomDocument cLDomDocument = new com.lornetro.util.xml.CLDomDocument();
			com.lornetro.util.xml.CLDomElement cLDomElement = cLDomDocument.createElement("descr");
			cLDomDocument.appendChild(cLDomElement);
			addDescrInDOM(cLDomElement);
			return cLDomElement;
		}

		[LineNumberTable(new byte[] {159, 89, 66, 147, 140, 109, 109, 109, 124, 112, 175})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void traceStartDispose()
		{
			if (pTracer.traceLevelFilter(9))
			{
				// The timer is started here only when tracing is on; endOfDispose reads its
				// duration.
				pTraceTimer.start();
				com.lornetro.tracecli.CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("dispose");
				cTraceBuffer.append(" StartDispose");
				string[] idDescr = new string[]
				{
					getId()
				};
				
				cTraceBuffer.appendDescr("Id", idDescr);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
	}
}
