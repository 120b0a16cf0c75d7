/*
 * Keeps the live CSession objects in a Hashtable keyed by each session's id. newSession asks the
 * current factory to build a session for an accepted socket and daemon, then stores it under its
 * own id. destroy removes a session by id and then destroys it. A session factory supplied through
 * setSessionFactory replaces the built-in one; the constructor installs this registry as the
 * factory. addDescrInSB and addDescrInTB write the same description: the factory flag, the session
 * count, then one line per session.
 */
using System;
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.net;
using java.util;

namespace com.lornetro.x3.comm.server.lornetro;

/// <summary>
/// Session registry keyed by session id, which also serves as its own default session factory.
/// </summary>
[Serializable]
[Implements(new string[]
{
	"com.lornetro.util.IDescriber",
	"com.lornetro.tracecli.ITraceDescriber",
	"com.lornetro.x3.comm.server.lornetro.ILornetroSessionFactory"
})]
[Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/lornetro/x3/comm/server/lornetro/CSession;>;Lcom/lornetro/util/IDescriber;Lcom/lornetro/tracecli/ITraceDescriber;Lcom/lornetro/x3/comm/server/lornetro/ILornetroSessionFactory;")]
public class CLornetroSessions : Hashtable, IDescriber, ITraceDescriber, ILornetroSessionFactory
{
	private const string LIB_NBSESSIONS = "nbSessions";

	private const string LIB_HAS_SESSION_FACTORY = "hasSessionFactory";

	private const long serialVersionUID = -7945698494782020439L;

	private ITracer pTracer;

	// Set once by the constructor and only returned by getLornetroService.
	private CLornetroService pLornetroService;

	// Null means no outside factory, so getSessionFactoty uses this registry instead.
	private ILornetroSessionFactory pSessionFactory;

	[LineNumberTable(90)]
	internal virtual CLornetroService getLornetroService()
	{
		return pLornetroService;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 134, 66, 233, 58, 232, 71, 104,
		104, 136, 144, 109, 104, 105, 112, 143
	})]
	public CLornetroSessions(ITracer aTracer, CLornetroService aLornetroService)
	{
		pSessionFactory = null;
		pTracer = aTracer;
		pLornetroService = aLornetroService;
		// Registering itself as factory means hasSessionFactory is true right after construction.
		this.setSessionFactory(this);
		// At this point the table is empty, so the trace reports hasSessionFactory true and
		// nbSessions 0.
		if (pTracer.traceLevelFilter(9))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendConstructorName();
			this.addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 9, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 129, 98, 104, 114, 109, 109, 99,
		137, 106, 115, 135
	})]
	public virtual StringBuilder addDescrInSB(StringBuilder aSB)
	{
		// The count is read once, before any text is appended, so the reported number matches the
		// table at the start of the call.
		int nbSessions = this.size();
		CStringFacilities.addInStringDescr(aSB, "hasSessionFactory", this.hasSessionFactory());
		CStringFacilities.addInStringDescr(aSB, "nbSessions", nbSessions);
		Iterator iterator = this.values().iterator();
		while (iterator.hasNext())
		{
			// Each session starts on a new line after the header. The cast assumes every value is
			// a CSession, which holds for entries stored through newSession.
			aSB.append('\n');
			((CSession)iterator.next()).addDescrInSB(aSB);
		}
		return aSB;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 124, 130, 115, 104, 110, 109, 99,
		137, 106, 115, 135
	})]
	public virtual CTraceBuffer addDescrInTB(CTraceBuffer aTB)
	{
		// Same order as addDescrInSB (flag, count, sessions), so trace output and toStringDescr
		// read alike.
		aTB.appendDescr("hasSessionFactory", this.hasSessionFactory());
		int nbSessions = this.size();
		aTB.appendDescr("nbSessions", nbSessions);
		Iterator iterator = this.values().iterator();
		while (iterator.hasNext())
		{
			aTB.append('\n');
			((CSession)iterator.next()).addDescrInTB(aTB);
		}
		return aTB;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 100, 98, 110, 105
	})]
	[Throws(new string[]
	{
		"java.lang.Exception"
	})]
	internal virtual void destroy(string aId)
	{
		// A missing id makes remove return null, so destroy on an unknown session fails with a
		// null dereference.
		CSession session = (CSession)this.remove(aId);
		session.destroy();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 109, 98, 150, 137
	})]
	[Throws(new string[]
	{
		"java.lang.Exception"
	})]
	internal virtual CSession newSession(Socket aSocket, CConnDeamon aDeamon)
	{
		// This registry is passed to the factory so the new session is linked to the registry that
		// stores it.
		CSession cSession = this.getSessionFactoty().newSession(pTracer, this, aSocket, aDeamon);
		// A session with an id already present replaces the earlier entry, which is then no longer
		// listed or counted.
		put(cSession);
		return cSession;
	}

	[LineNumberTable(new byte[]
	{
		159, 114, 98, 104
	})]
	internal virtual void setSessionFactory(ILornetroSessionFactory aSessionFactory)
	{
		// Null is accepted and leaves the registry building sessions itself.
		pSessionFactory = aSessionFactory;
	}

	[LineNumberTable(105)]
	internal virtual bool hasSessionFactory()
	{
		return pSessionFactory != null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(145)]
	private ILornetroSessionFactory getSessionFactoty()
	{
		// Falls back to this registry when setSessionFactory was given null.
		return hasSessionFactory() ? getSessionFactory() : this;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(161)]
	private CSession put(CSession aLornetroSession)
	{
		// The session's own id is the key. Hashtable.put returns the entry it replaced, or null,
		// and newSession ignores that value.
		return (CSession)base.put(aLornetroSession.getId(), aLornetroSession);
	}

	[LineNumberTable(97)]
	internal virtual ILornetroSessionFactory getSessionFactory()
	{
		return pSessionFactory;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(121)]
	public virtual int getLengthOfDescr()
	{
		// Starting buffer size, 128 chars per session, e.g. 3 sessions give 384; the builder grows
		// if more is needed.
		return this.size() * 128;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(153)]
	[Throws(new string[]
	{
		"java.lang.Exception"
	})]
	public virtual CSession newSession(ITracer aTracer, CLornetroSessions aLornetroSessions, Socket aSocket, CConnDeamon aDeamon)
	{
		// Default factory: a plain CSession that is tied to this registry.
		return new CSession(aTracer, aLornetroSessions, aSocket, aDeamon);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(179)]
	public virtual string toStringDescr()
	{
		// With no sessions the starting capacity is 0, and the builder grows as the header is
		// appended.
		return this.addDescrInSB(new StringBuilder(this.getLengthOfDescr())).toString();
	}
}
