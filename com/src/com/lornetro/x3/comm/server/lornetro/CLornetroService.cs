/*
 * Runs the session service of kind lo on top of CService. It owns a CLornetroSessions registry and
 * uses it to create sessions for incoming sockets and destroy them by id. It also reports the
 * service's state into string and trace descriptions. The registry is built in the constructor,
 * rebuilt by startService and set to null by endService, so session calls made between endService
 * and the next startService find no registry. launchSession counts the session, has the registry
 * create it, fills in the user parameters and starts it.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.lang.reflect;
using java.net;

namespace com.lornetro.x3.comm.server.lornetro;

[Implements(new string[]
{
	"com.lornetro.util.IDescriber",
	"com.lornetro.tracecli.ITraceDescriber"
})]
public class CLornetroService : CService, IDescriber, ITraceDescriber
{
	internal const string LIB_METHOD_DESTROY = "destroySession";

	internal const string LIB_NBSESSIONS_BEFORE = "nbSessionsBefore";

	// Registry of live sessions. Every session count, creation and destruction in this class goes
	// through it, and the lifecycle methods replace or clear it.
	private CLornetroSessions pLornetroSessions;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 114, 98, 111
	})]
	public virtual void setSessionFactory(ILornetroSessionFactory aSessionFactory)
	{
		// Only the current registry gets the factory, so a registry that startService builds later
		// does not receive it from this method.
		pLornetroSessions.setSessionFactory(aSessionFactory);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 134, 130, 112, 110
	})]
	[Throws(new string[]
	{
		"java.lang.Exception"
	})]
	public CLornetroService(com.lornetro.tracecli.ITracer aTracer, CX3Runtime aServices)
		: base(aTracer, aServices, EServiceKind.lo)
	{
		pLornetroSessions = new CLornetroSessions(aTracer, this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(87)]
	public virtual int getNbSessions()
	{
		return pLornetroSessions.size();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 110, 162, 109, 109, 119, 112, 111
	})]
	public virtual void traceDestroySession(string aId)
	{
		CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
		cTraceBuffer.appendMethodName("destroySession");
		cTraceBuffer.appendDescr("aId", new string[]
		{
			aId
		});
		// The buffer taken with popTraceBuffer is handed back with pushTraceBuffer once traced,
		// the same pattern every tracing method here follows.
		pTracer.trace(this, 9, cTraceBuffer);
		pTracer.pushTraceBuffer(cTraceBuffer);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 131, 66, 105, 114, 110
	})]
	public override StringBuilder addDescrInSB(StringBuilder aSB)
	{
		base.addDescrInSB(aSB);
		// The count is read when the description is written, under the nbSessionsBefore label,
		// before the registry appends its own details.
		CStringFacilities.addInStringDescr(aSB, "nbSessionsBefore", getNbSessions());
		pLornetroSessions.addDescrInSB(aSB);
		return aSB;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 128, 66, 105, 115, 110
	})]
	public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
	{
		base.addDescrInTB(aTB);
		aTB.appendDescr("nbSessionsBefore", getNbSessions());
		pLornetroSessions.addDescrInTB(aTB);
		return aTB;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 125, 66, 104, 111
	})]
	[Throws(new string[]
	{
		"java.lang.Exception"
	})]
	public override void destroySession(string aId)
	{
		traceDestroySession(aId);
		pLornetroSessions.destroy(aId);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 123, 130, 103, 104
	})]
	[Throws(new string[]
	{
		"java.lang.Exception"
	})]
	public override void endService()
	{
		traceEndService();
		pLornetroSessions = null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 118, 130, 141, 143, 114, 114, 114,
		105
	})]
	[Throws(new string[]
	{
		"java.lang.Exception"
	})]
	public override void launchSession(Socket aSocket, CConnDeamon aDeamon, CSegmentLaunch aSegmentLaunch)
	{
		tracelaunchSession(addOneSession());
		CSession cSession = pLornetroSessions.newSession(aSocket, aDeamon);
		// The three user values from the launch segment are set before startSession, so the
		// session has them when it begins.
		cSession.setParameter(EParameterId.mm, aSegmentLaunch.getUserLocalId());
		cSession.setParameter(EParameterId.mn, aSegmentLaunch.getUserLocalPass());
		cSession.setParameter(EParameterId.mo, aSegmentLaunch.getUserRemoteId());
		cSession.startSession();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 112, 130, 103, 115
	})]
	[Throws(new string[]
	{
		"java.lang.Exception"
	})]
	public override void startService()
	{
		traceStartService();
		// A fresh registry replaces the previous one, so sessions it tracked are no longer counted
		// or reachable by id.
		pLornetroSessions = new CLornetroSessions(getTracer(), this);
	}
}
