/*
 * Abstract base for pool objects. It builds an XML description as a child element carrying the
 * object's id, reads the pool's message resources, and raises configuration errors whose text
 * comes from those resources. Subclasses implement dispose and should call traceStartDispose
 * before endOfDispose, so that the trace timer runs across the disposal.
 */
namespace com.lornetro.x3.comm.client.sadfsq.pool;

using java.lang;
using java.util;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.xml;
using com.lornetro.x3.comm.util;

public abstract class CPoolObjectBase : CObjectBase
{
	internal abstract void dispose();

	/// <summary>
	/// Uses TAG_DEFAULT as the element name, so a subclass that overrides the two-argument form
	/// also changes what this one produces.
	/// </summary>
	public virtual CLDomElement addDescrInDOM(CLDomElement aDescrElement)
	{
		return addDescrInDOM(aDescrElement, TAG_DEFAULT);
	}

	/// <summary>
	/// The cast assumes the resources set on this object are a CPoolResources; any other type
	/// raises InvalidCastException here.
	/// </summary>
	internal virtual CPoolResources getPoolResources()
	{
		return (CPoolResources)getResources();
	}

	/// <summary>
	/// Creates the child in aDescrElement's owner document, appends it, then sets its id attribute.
	/// It returns the child rather than aDescrElement, so overrides can add more attributes or
	/// children to it.
	/// </summary>
	public virtual CLDomElement addDescrInDOM(CLDomElement aDescrElement, string aTagName)
	{
		CLDomElement ret = aDescrElement.getOwnerDocument().createElement(aTagName);
		aDescrElement.appendChild((CLDomNode) ret);
		ret.setAttribute(ATTR_ID, getId());
		return ret;
	}

	internal CPoolObjectBase(CPoolObjectBase aFather) : base((CObjectBase) aFather)
	{
	}

	internal CPoolObjectBase(CPoolObjectBase aFather, string aId) : base((CObjectBase) aFather, aId)
	{
	}

	internal CPoolObjectBase(ITracer aTracer, IFormatedLog aLogger, string aId) : base(aTracer, aLogger, aId)
	{
	}

	/// <summary>
	/// Always throws and never returns normally: aValue is passed as the single format argument of
	/// the message looked up for aMessKey.
	/// </summary>
	internal virtual void throwConfigException(string aMessKey, string aValue)
	{
		int code = 54;
		string message = getPoolResources().getMessage(aMessKey, new object[] { aValue });
		throw new com.lornetro.x3.comm.util.CCommException(code, message);
	}

	/// <summary>
	/// Runs only when trace level 9 passes the filter; endOfDispose makes the same check, so the
	/// timer starts and stops under the same condition.
	/// </summary>
	internal virtual void traceStartDispose()
	{
		if (pTracer.traceLevelFilter(9))
		{
			pTraceTimer.start();
			// The buffer is borrowed from the tracer and must be pushed back after tracing so it
			// can be reused.
			CTraceBuffer tb = pTracer.popTraceBuffer();
			tb.appendMethodName(LIB_METHOD_DISPOSE);
			tb.append(LIB_DISPOSE_START);
			tb.appendDescr("Id", new string[] { getId() });
			pTracer.trace(this, 9, tb);
			pTracer.pushTraceBuffer(tb);
		}
	}

	internal virtual void endOfDispose()
	{
		if (pTracer.traceLevelFilter(9))
		{
			pTraceTimer.stop();
			CTraceBuffer tb = pTracer.popTraceBuffer();
			tb.appendMethodName(LIB_METHOD_DISPOSE);
			tb.append(LIB_DISPOSE_END);
			tb.appendDescr("Id", new string[] { getId() });
			// The duration is added only on the end line, after pTraceTimer has been stopped.
			tb.appendDescr("duration", new string[] { getFormatedDuration() });
			pTracer.trace(this, 9, tb);
			pTracer.pushTraceBuffer(tb);
		}
	}

	/// <summary>
	/// Builds a fresh document with a "descr" root and lets addDescrInDOM append this object's
	/// element under it; it returns the root, not that element.
	/// </summary>
	public virtual CLDomElement toXmlDescr()
	{
		CLDomDocument doc = new com.lornetro.util.xml.CLDomDocument();
		CLDomElement descr = doc.createElement(TAG_DESCR);
		doc.appendChild((CLDomNode) descr);
		addDescrInDOM(descr);
		return descr;
	}

	/// <summary>
	/// Both labels are 13 characters long (" StartDispose" and " EndDispose" plus two spaces), so
	/// start and end trace lines line up.
	/// </summary>
	internal const string LIB_DISPOSE_START = " StartDispose";

	internal const string LIB_DISPOSE_END = " EndDispose  ";

	internal const string LIB_METHOD_DISPOSE = "dispose";

	public const string ATTR_ID = "id";

	internal const string ATTR_STATE = "state";

	internal const string ATTR_STATELIB = "statelib";

	internal const string ATTR_ALIAS = "alias";

	internal const string TAG_DESCR = "descr";

	internal const string TAG_DEFAULT = "poolobjectbase";

	internal const string TAG_ERROR = "error";

	internal const string TAG_MESSAGE = "message";
}
