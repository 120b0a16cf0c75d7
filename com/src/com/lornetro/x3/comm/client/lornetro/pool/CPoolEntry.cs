/*
 * Manages one pooled server connection and the context it runs under. CPoolEntries builds each
 * slot with an index; open connects with a private copy of the pool context and, on success,
 * records its user, password and language and marks the slot available. A slot takes work only
 * while free, available and not on error, which getScore turns into a preference score for the
 * distributor. launchRequest hands the request to an executor thread, whose calls come back
 * through sendActionCallRemote and validReply; any CCommException other than a logical error puts
 * the slot on error. close and dispose end the server link.
 */
namespace com.lornetro.x3.comm.client.lornetro.pool {


using CCrypton = com.lornetro.util.encoder.CCrypton;
using CCommException = com.lornetro.x3.comm.util.CCommException;
using ICommClient = com.lornetro.x3.comm.util.ICommClient;
using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
using CLDomElement = com.lornetro.util.xml.CLDomElement;
using StringBuilder = java.lang.StringBuilder;
using ArrayList = java.util.ArrayList;
using ILornetroClient = evtarix.x3.comm.protocol.client.ILornetroClient;

using CStringFacilities = com.lornetro.util.CStringFacilities;
using IDescriber = com.lornetro.util.IDescriber;
using CObject = com.lornetro.util.CObject;

using System.Runtime.CompilerServices;

using IKVM.Attributes;

using IKVM.Runtime;


/// <summary>
/// One slot of a pool: a pooled client connected to the server, with the user, password,
/// language and e-mail context that the server session currently runs under. The distributor
/// scores the free slots against a request's context, and the slot runs the request's remote
/// calls on a thread taken from the executor pool.
/// </summary>
[Implements(new string[] {"com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber"})]
public class CPoolEntry : CPoolObjectBase, IDescriber, ITraceDescriber {

	internal const string LABEL_CONNECTED = "connected";
	internal const string LABEL_FREE = "free";
	internal const string LABEL_LANG = "lang";
	internal const string LABEL_NBREQUEST = "nbRequest";
	internal const string LABEL_ONERROR = "onError";
	internal const string LABEL_PID = "pid";
	internal const string LABEL_USER = "userId";
	internal const string LIB_METHOD_CLOSE = "close";
	internal const string LIB_METHOD_DISPOSEME = "disposeMe";
	internal const string LIB_METHOD_LAUNCH = "launchRequest";
	internal const string LIB_METHOD_OPEN = "open";
	internal const string LIB_CONNECT_OK = " CONNECTION OK";
	internal const string LIB_METHOD_SET_FREE = "setFree";
	internal const string LIB_METHOD_SET_USED = "setUsed";
	internal const string LIB_METHOD_SETCURRENTUSER = "changeCurrentUserAndPass";
	internal const string LIB_METHOD_SETONERROR = "setOnError";
	internal const string LLABEL_AVAILABLE = "available";

	internal const string TAG_POOLENTRY = "poolentry";

	// The user whose connections are the only ones where the password state may be traced.
	internal const string SUPERV_USER = "SUPERV";

	// The "?" values are what the getCurrent methods return while there is no server link or no
	// known value, so a dropped slot never matches a request's real context.
	internal const string UNKNOWN_EMAIL = "?";
	internal const string UNKNOWN_LANG = "?";
	internal const string UNKNOWN_PASS = "?";
	internal const string UNKNOWN_USER = "?";

	// Built for this slot in the constructor; set to null by dispose, after which isConnected is
	// false and getServerPid gives -1.
	private CPoolClient pPoolClient;

	private CPoolEntryUse pEntryUse;

	private CPoolThreadExecutorPool pExecutorPool;

	// Set true by a successful open; a failed open, close, setOnError and disposeMe clear it.
	private bool pAvailable;

	// Free means no request holds the slot; isFree also needs pAvailable, so a free slot that is
	// not connected is still refused.
	private bool pFree;

	private string pEmail;

	private string pLanguage;

	// Once set by setOnError, getScore refuses the slot whatever its other flags.
	private bool pOnError;

	private CCommException pOnErrorException;

	// May hold the prefixed crypted form as received; decryptPass gives the plain text used in
	// comparisons.
	private string pPassword;

	private CPoolEntries pPoolEntries;

	private string pUserId;

	private string pAlias;

	// Counts launches, including one whose executor could not be obtained, since the count rises
	// before the executor is asked.
	private int pTotalNbRequest;

	// Every message of the latest failed open's reply; null until an open fails, and each failure
	// overwrites it.
	private string pMemoReplyMessages;


	// The base id is the entries' id, '_' and the index, the same text buildAlias gives: entries
	// id "P" and index 3 give "P_3".
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal CPoolEntry(CPoolEntries aPoolEntries, int aIdx, CPoolThreadExecutorPool aExecutorPool, ILornetroClient.ETypeClient aType) : base(aPoolEntries, ((CObject)aPoolEntries).getId() + '_' + aIdx)
	{
		// A new slot starts free but unavailable, so isFree stays false until open succeeds.
		pAvailable = false;
		pFree = true;
		pEmail = null;
		pLanguage = null;
		pOnError = false;
		pOnErrorException = null;
		pPassword = null;
		pUserId = null;
		pTotalNbRequest = 0;
		pMemoReplyMessages = null;
		pPoolEntries = aPoolEntries;
		pExecutorPool = aExecutorPool;
		pAlias = buildAlias(aIdx);
		// The use tracker gets this slot so that doSuicideifUnuse and setFree can drive it.
		pEntryUse = new CPoolEntryUse(pTracer, this);
		// Each slot owns its own client, built from the pool's client tracer and config, so no
		// two slots share a server link. Secured-key slots use the client that signs its
		// connection.
		if (aType == ILornetroClient.ETypeClient.SECURED_KEY)
		{
			pPoolClient = new CPoolClientSafeV2(aPoolEntries.getLornetroClientTracer(), aPoolEntries.getConfig(), this, aType);
		}
		else
		{
			pPoolClient = new CPoolClient(aPoolEntries.getLornetroClientTracer(), aPoolEntries.getConfig(), this, aType);
		}
		traceEndConstructor();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override CLDomElement addDescrInDOM(CLDomElement aDescrElement)
	{
		// Current user and language read "?" unless connected; the pid reads -1 once the client is
		// dropped.
		CLDomElement cLDomElement = addDescrInDOM(aDescrElement, TAG_POOLENTRY);
		cLDomElement.setAttribute(LABEL_FREE, isFree());
		cLDomElement.setAttribute(LLABEL_AVAILABLE, isAvailable());
		cLDomElement.setAttribute(LABEL_CONNECTED, isConnected());
		cLDomElement.setAttribute(LABEL_PID, getServerPid());
		cLDomElement.setAttribute(LABEL_USER, getCurrentUserId());
		cLDomElement.setAttribute(LABEL_LANG, getCurrentLanguage());
		cLDomElement.setAttribute(LABEL_NBREQUEST, getTotalNbRequest());
		return cLDomElement;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
	{
		base.addDescrInTB(aTB);
		aTB.appendDescr(LABEL_FREE, isFree());
		aTB.appendDescr(LLABEL_AVAILABLE, isAvailable());
		aTB.appendDescr(LABEL_CONNECTED, isConnected());
		aTB.appendDescr(LABEL_ONERROR, isOnError());
		return aTB;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override StringBuilder addDescrInSB(StringBuilder aSB)
	{
		base.addDescrInSB(aSB);
		CStringFacilities.addInStringDescr(aSB, LABEL_FREE, isFree());
		CStringFacilities.addInStringDescr(aSB, LLABEL_AVAILABLE, isAvailable());
		CStringFacilities.addInStringDescr(aSB, LABEL_ONERROR, isOnError());
		return aSB;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override int getLengthOfDescr()
	{
		return base.getLengthOfDescr() + 16;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	protected internal override void dispose()
	{
		// close runs first, while pPoolClient is still set, so the server link is ended before the
		// references are dropped.
		traceStartDispose();
		close();
		pPoolClient = null;
		pEntryUse = null;
		endOfDispose();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void disposeMe()
	{
		// Made unavailable before the entries dispose of it, so isFree turns false at once and
		// getScore stops offering it.
		setUnavailable();
		if (pTracer.traceLevelFilter(9))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(LIB_METHOD_DISPOSEME);
			addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 9, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
		pPoolEntries.disposeOneEntry(this);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual bool open()
	{
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(LIB_METHOD_OPEN);
			addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
		logConnect();
		// Created before the try so the catch can still mark it NOT OK and log it.
		CLornetroReply reply = new CLornetroPoolReply(pTracer);
		try
		{
			// Each connection gets its own copy of the pool's context, so the user and language
			// changes of one slot never reach the others.
			CPoolEntriesContext context = pPoolEntries.getOneCopyOfContext();
			reply = pPoolClient.connect(context, reply);
			// Both checks are needed: an OK reply with no live link is treated as a failure. The
			// context values are stored only on success, and the password as the context returns
			// it, which decryptPass later reads in either form.
			if (reply.isOk() && pPoolClient.isServerConnected())
			{
				pUserId = context.getX3UserId();
				pPassword = context.getX3Password();
				pLanguage = context.getX3Language();
				setAvailable();
				if (pTracer.traceLevelFilter(1))
				{
					CTraceBuffer e = pTracer.popTraceBuffer();
					e.appendMethodName(LIB_METHOD_OPEN);
					e.append(LIB_CONNECT_OK);
					pTracer.trace(this, 1, e);
					pTracer.pushTraceBuffer(e);
				}
				return true;
			}
			// Failure without exception: traced, logged, its messages kept, and the slot left
			// unavailable.
			traceConnectReply(reply);
			logCantConnect(reply);
			memoReplyMessages(reply);
			setUnavailable();
			return false;
		}
		catch (System.Exception t)
		{
			// Only exceptions that map to java.lang.Exception become a failed open; anything else
			// is rethrown unchanged.
			java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(t, ByteCodeHelper.MapFlags.None);
			if (e == null)
			{
				throw;
			}
			// A reply already NOT OK keeps its own status and messages; only an OK one takes this
			// exception as its cause.
			if (reply.isOk())
			{
				reply.setStatusNOTOK(e);
			}
			traceConnectReply(reply);
			logCantConnect(reply);
			// Kept so the supervisor can later report why this slot could not connect, through
			// getMemoReplyMessages.
			memoReplyMessages(reply);
			setUnavailable();
			return false;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual bool close()
	{
		// Nothing to end when there is no client or no link, so this counts as a successful close.
		if (pPoolClient == null || !pPoolClient.isServerConnected())
		{
			setUnavailable();
			return true;
		}
		logDeconnect();
		CLornetroReply reply = new CLornetroPoolReply(pTracer);
		try
		{
			reply = pPoolClient.deconnect(reply);
		}
		catch (CCommException e)
		{
			// A deconnect failure becomes a NOT OK reply instead of leaving the method, so the
			// slot below is still made unavailable.
			reply.setStatusNOTOK(e);
		}
		setUnavailable();
		if (!reply.isOk())
		{
			logCantDeconnect(reply);
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(LIB_METHOD_CLOSE);
				reply.addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
		// Returns whether the server confirmed the disconnection; the slot is unavailable either
		// way.
		return reply.isOk();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void launchRequest(int aNumLauching, CPoolRequest aPoolRequest)
	{
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(LIB_METHOD_LAUNCH);
			cTraceBuffer.appendDescr("NumLauching", aNumLauching);
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
		try
		{
			// An executor of the pool runs the request on its worker thread. If none can be had,
			// the reply is set to NOT OK and the waiting caller is released, so it is not left
			// blocked.
			pTotalNbRequest++;
			pExecutorPool.getThreadExecutor().runExecutor(this, aPoolRequest);
		}
		catch (System.Exception t)
		{
			System.Exception e = ByteCodeHelper.MapException<System.Exception>(t, ByteCodeHelper.MapFlags.None);
			if (e == null)
			{
				throw;
			}
			// The status is set before the waiting caller is released so that it reads NOT OK with
			// the exception's messages.
			aPoolRequest.getPoolReply().setStatusNOTOK(e);
			aPoolRequest.breakWaitingReply();
		}
	}

	/// <summary>
	/// Runs one remote call of the request on this slot's client, into the request's reply, and
	/// returns the server status the request reads from that reply.
	/// </summary>
	[Throws(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual int sendActionCallRemote(CPoolRequest aPoolRequest, ArrayList aSpgmArgs)
	{
		try
		{
			// The client writes into the request's own reply, which validReply then reads.
			pPoolClient.sendActionCallRemote(aPoolRequest.getPoolReply(), aSpgmArgs);
		}
		catch (CCommException e)
		{
			// A LOGICAL_ERROR came from the called code, not from the link, so the slot stays
			// usable; any other why puts it on error. The exception goes on to the caller either
			// way.
			if (e.getWhy() != CCommException.LOGICAL_ERROR)
			{
				setOnError(e);
			}
			throw;
		}
		return validReply(aPoolRequest);
	}

	[Throws(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual int validReply(CPoolRequest aPoolRequest)
	{
		try
		{
			// A link lost during the call ends the request with a REPLY_KO error built from this
			// slot's id and the reply's message, or a resource text when the reply has none, and
			// logged as a close by the server.
			if (!isConnected())
			{
				string message = aPoolRequest.getPoolReply().getMessage();
				if (message == null || message.Length == 0)
				{
					message = getPoolResources().getMessage("no.server.message");
				}
				string closeMessage = getPoolResources().getMessage("error.entry.server.close.connection", new object[]{getId(), message});
				logCloseByServer(aPoolRequest.getPoolReply(), closeMessage);
				throw new CCommException(CCommException.REPLY_KO, closeMessage);
			}
			// With the link still up, the request itself turns its reply into the server status.
			return aPoolRequest.validReply();
		}
		catch (CCommException ex)
		{
			// The same test as in sendActionCallRemote, here also covering the error thrown above.
			if (ex.getWhy() != CCommException.LOGICAL_ERROR)
			{
				setOnError(ex);
			}
			throw;
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
	internal virtual void setOnError()
	{
		// Traced before the flags change, so the trace shows the slot's state before it went on
		// error.
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(LIB_METHOD_SETONERROR);
			addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
		pOnError = true;
		// Also unavailable, so isFree and getScore refuse the slot from now on.
		setUnavailable();
	}

	[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
	internal virtual void setOnError(CCommException e)
	{
		// The cause is kept even when null, replacing any earlier one.
		pOnErrorException = e;
		if (e != null && pTracer.traceLevelFilter(9))
		{
			pTracer.trace(this, LIB_METHOD_SETONERROR, e);
		}
		setOnError();
	}

	/// <summary>
	/// Puts this slot on error when it has stayed free longer than the given time, so the
	/// supervisor purges it.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void doSuicideifUnuse(long aMaxUnUse)
	{
		// pEntryUse is null after dispose, when there is nothing left to watch.
		if (pEntryUse != null)
		{
			pEntryUse.updateState(aMaxUnUse);
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	internal virtual void setAvailable(bool aAvailable)
	{
		pAvailable = aAvailable;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void setUnavailable()
	{
		setAvailable(false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void setAvailable()
	{
		setAvailable(true);
	}

	[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
	internal virtual void setFree(bool aFree)
	{
		pFree = aFree;
		// The use tracker restarts its idle time on each change of state.
		if (pEntryUse != null)
		{
			pEntryUse.setFree(aFree);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void setFree()
	{
		// The flag changes before the trace, so the trace shows the new state.
		setFree(true);
		traceFree(LIB_METHOD_SET_FREE);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void setUsed()
	{
		setFree(false);
		traceFree(LIB_METHOD_SET_USED);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void traceFree(string aMethodeName)
	{
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(aMethodeName);
			addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
	}

	/// <summary>
	/// Scores this slot for a request: -1 when the slot cannot take it (used, unavailable or on
	/// error), otherwise 1 plus one point for each part of the request's context (user,
	/// password, language) that the slot already runs under, so the distributor prefers the slot
	/// that needs the fewest context changes.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual int getScore(string aUserId, string aPassword, string aLang)
	{
		if (!isFree() || isOnError())
		{
			return -1;
		}
		// Worked example: a free slot running user "U1" in language "ENG" scores, for "U1", a
		// different password and "eng", 1 + 1 + 0 + 1 = 3; the best possible is 4. A CTX_ALL_
		// value matches any slot.
		int score = 1;
		if (CPoolRequest.CTX_ALL_USER.Equals(aUserId) || (aUserId != null && aUserId.Equals(getCurrentUserId())))
		{
			score++;
		}
		// Both passwords are decrypted before comparing, so a crypted and a plain form of the same
		// password match.
		if (CPoolRequest.CTX_ALL_PASS.Equals(aPassword) || (aPassword != null && decryptPass(aPassword).Equals(getCurrentPassword())))
		{
			score++;
		}
		// The language is the only part compared without regard to case.
		if (CPoolRequest.CTX_ALL_LANG.Equals(aLang) || (aLang != null && java.lang.String.instancehelper_equalsIgnoreCase(aLang, getCurrentLanguage())))
		{
			score++;
		}
		return score;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void changeCurrentLanguage(string aLanguage)
	{
		pLanguage = aLanguage;
	}

	[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
	internal virtual void changeCurrentUserAndPass(string aUserId, string aPassword)
	{
		changeCurrentUserAndPass(aUserId, null, aPassword);
	}

	[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
	internal virtual void changeCurrentUserAndPass(string aUserId, string aEmail, string aPassword)
	{
		// The two-argument overload passes a null e-mail, so a user change without e-mail clears
		// the previous one.
		pUserId = aUserId;
		pEmail = aEmail;
		pPassword = aPassword;
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(LIB_METHOD_SETCURRENTUSER);
			// Only the user id is traced, never the password.
			cTraceBuffer.appendDescr("UserId", new string[]{pUserId});
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual string getCurrentLanguage()
	{
		// A language left from a dropped link is hidden as "?", so getScore cannot match it.
		if (isConnected() && pLanguage != null)
			return pLanguage;
		return UNKNOWN_LANG;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual string getCurrentUserId()
	{
		if (isConnected() && pUserId != null)
			return pUserId;
		return UNKNOWN_USER;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual string getCurrentEmail()
	{
		if (isConnected() && pEmail != null)
			return pEmail;
		return UNKNOWN_EMAIL;
	}

	internal virtual string getEmail()
	{
		// The raw value, read without the connection check of getCurrentEmail.
		return pEmail;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual string getCurrentPassword()
	{
		if (isConnected() && pPassword != null)
		{
			// Returns plain text, decrypting a stored crypted form.
			return decryptPass(pPassword);
		}
		return UNKNOWN_PASS;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual bool isCurrentPasswordCrypted()
	{
		return CCrypton.isCryptedPrefixedString(pPassword);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual bool isConnectToSUPERV()
	{
		// Case-insensitive, and false while disconnected since the user then reads "?".
		return java.lang.String.instancehelper_equalsIgnoreCase(SUPERV_USER, getCurrentUserId());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private string decryptPass(string aPassword)
	{
		try
		{
			// Only a string with the crypted prefix is decrypted; any other is returned as it is.
			if (CCrypton.isCryptedPrefixedString(aPassword))
				return CCrypton.X3DecryptPrefixedString(aPassword);
			return aPassword;
		}
		catch (System.Exception t)
		{
			java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(t, ByteCodeHelper.MapFlags.None);
			if (e != null)
			{
				return e.getMessage();
			}
			throw;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual int getRemoteProtocolNum()
	{
		// -1 while the slot has no server link, so the pool keeps looking at its other slots.
		if (!isConnected())
		{
			return -1;
		}
		return pPoolClient.getRemoteProtocolNum();
	}

	internal virtual int getTotalNbRequest()
	{
		return pTotalNbRequest;
	}

	internal virtual CPoolClient getPoolClient()
	{
		return pPoolClient;
	}

	internal virtual ICommClient getICommClient()
	{
		return pPoolClient;
	}

	internal virtual CPoolEntries getEntries()
	{
		return pPoolEntries;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual IPoolEntriesLogger getEntriesLogger()
	{
		return pPoolEntries.getEntriesLogger();
	}

	internal virtual string getEntryAlias()
	{
		return pAlias;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual bool isConnected()
	{
		return pPoolClient != null && pPoolClient.isServerConnected();
	}

	[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
	internal virtual bool isFree()
	{
		// Needs both flags, so setFree alone cannot offer a slot that open has not made available.
		return pFree && isAvailable();
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	internal virtual bool isOnError()
	{
		return pOnError;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	internal virtual bool isAvailable()
	{
		return pAvailable;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual int getServerPid()
	{
		// -1 once dispose has dropped the client.
		return pPoolClient == null ? -1 : pPoolClient.getServerPID();
	}

	internal virtual bool hasMemoReplyMessages()
	{
		return pMemoReplyMessages != null;
	}

	internal virtual string getMemoReplyMessages()
	{
		return pMemoReplyMessages;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void memoReplyMessages(CLornetroReply aReply)
	{
		// Joins every message of the reply, replacing what an earlier failure kept.
		pMemoReplyMessages = aReply.getMessages().getAllMess();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void traceConnectReply(CLornetroReply aReply)
	{
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			// Labelled with the open method name, as both callers are in open.
			cTraceBuffer.appendMethodName(LIB_METHOD_OPEN);
			aReply.addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logConnect()
	{
		logEntryAction(getPoolResources().getLabel("log.entry.connect"), null, null);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logCantConnect(CLornetroReply aReply)
	{
		logEntryAction(getPoolResources().getLabel("log.entry.cant.connect"), null, aReply);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logDeconnect()
	{
		logEntryAction(getPoolResources().getLabel("log.entry.deconnect"), null, null);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logCantDeconnect(CLornetroReply aReply)
	{
		logEntryAction(getPoolResources().getLabel("log.entry.cant.deconnect"), null, aReply);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logCloseByServer(CLornetroReply aReply, string wMess)
	{
		logEntryAction(getPoolResources().getLabel("log.entry.closed.by.server"), wMess, aReply);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logEntryAction(string aKeyLog, string aText, CLornetroReply aReply)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.append(aKeyLog);
		stringBuilder.append(' ');
		stringBuilder.append('"');
		stringBuilder.append(getEntryAlias());
		stringBuilder.append('"');
		// Header layout: label, a space, the alias in double quotes, then '§', e.g. K "P_3"§ for
		// label K and alias P_3; the optional text follows with a new line.
		stringBuilder.append('§');
		if (aText != null && aText.Length > 0)
		{
			stringBuilder.append(aText).append('\n');
		}
		// With no reply, or a successful one, a plain log line is written. Otherwise every reply
		// message, one per line, goes to the error log.
		if (aReply == null || aReply.isOk())
		{
			pLogger.logLine(this, stringBuilder.toString());
			return;
		}
		StringBuilder logLine = new StringBuilder();
		// Messages are joined with new lines, none after the last; an empty message list gives an
		// empty detail.
		int nbMessages = aReply.getMessages().getNbMessages();
		for (int i = 0; i < nbMessages; i++)
		{
			if (i > 0)
			{
				logLine.append('\n');
			}
			logLine.append(aReply.getMessages().getMess(i));
		}
		pLogger.logErr(this, stringBuilder.toString(), logLine.toString());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private string buildAlias(int aIdx)
	{
		// Same text as the id given to the base in the constructor.
		return ((CObject)pPoolEntries).getId() + '_' + aIdx;
	}
}
}
