/*
 * Represents one pooled connection slot. Each entry owns a sadfsq client built from the owning
 * entries' config, and tracks three flags: available (the last open succeeded), free (not handed
 * out) and on error. It also holds the user, password and language last set on it. open connects
 * and sets availability, close disconnects, and dispose closes and then drops the client.
 * launchRequest hands a request to a thread executor; askSadfsq runs the stamp or size query and
 * validReply checks the outcome, flagging the entry on error for non-logical failures. Connection
 * events go to the pool logger under the entry alias, and state changes are traced when the tracer
 * level allows.
 */
namespace com.lornetro.x3.comm.client.sadfsq.pool {


using CCrypton = com.lornetro.util.encoder.CCrypton;
using CCommException = com.lornetro.x3.comm.util.CCommException;
using CCommReply = com.lornetro.x3.comm.util.CCommReply;
using ICommClient = com.lornetro.x3.comm.util.ICommClient;
using CTraceBuffer = com.lornetro.tracecli.CTraceBuffer;
using ITraceDescriber = com.lornetro.tracecli.ITraceDescriber;
using CLDomElement = com.lornetro.util.xml.CLDomElement;
using StringBuilder = java.lang.StringBuilder;

using CStringFacilities = com.lornetro.util.CStringFacilities;
using IDescriber = com.lornetro.util.IDescriber;
using CObject = com.lornetro.util.CObject;
using CLocker = com.lornetro.util.CLocker;

using System.Runtime.CompilerServices;

using IKVM.Attributes;

using IKVM.Runtime;



[Implements(new string[] {"com.lornetro.util.IDescriber", "com.lornetro.tracecli.ITraceDescriber"})]
public class CPoolEntry : CPoolObjectBase, IDescriber, ITraceDescriber {
		// Static-initialiser trigger called by the generated code of other classes.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void hl()
		{
		}

	internal const string EVRY_LANG = "*";

	internal const string EVRY_USER = "*";

	internal const string LABEL_CONNECTED = "connected";
	internal const string LABEL_FREE = "free";
	internal const string LABEL_ONERROR = "onError";
	internal const string LABEL_PID = "pid";
	internal const string LIB_CONTEXT_AVAILABLE = "PoolEntriesContext available";
	internal const string LIB_METHOD_CLOSE = "close";
	internal const string LIB_METHOD_DISPOSEME = "disposeMe";
	internal const string LIB_METHOD_LAUNCH = "launchRequest";
	internal const string LIB_METHOD_OPEN = "open";
	internal const string LIB_CONNECT_OK = " CONNECTION OK"; // hidden space in first position
	internal const string LIB_METHOD_SET_FREE = "setFree";
	internal const string LIB_METHOD_SET_USED = "setUsed";
	internal const string LIB_METHOD_SETCURRENTUSER = "setCurrentUserAndPass";
	internal const string LIB_METHOD_SETONERROR = "setOnError";
	internal const string LLABEL_AVAILABLE = "available";

	internal const string TAG_POOLENTRY = "poolentry";

	// These placeholders are returned by the getCurrent accessors when the client is not connected
	// or the value was never set.
	internal const string UNKNOWN_LANG = "?";
	internal const string UNKNOWN_PASS = "?";
	internal const string UNKNOWN_USER = "?";
	[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)] public const string ATTR_ID = "id";

	// Created in the constructor and set to null by dispose, so no method that reaches the client
	// may run on a disposed entry.
	private CSadfsqClient pSadfsqClient;

	// Set from the connect result in open, and cleared by setOnError and disposeMe; isFree depends
	// on it.
	private bool pAvailable;

	// Starts true. It is only half of freeness, because isFree also requires availability.
	private bool pFree;

	private string pLanguage;

	// Set by setOnError and never cleared anywhere in this class.
	private bool pOnError;

	// Stored exactly as given, possibly with a crypted prefix; getCurrentPassword decrypts it on
	// read.
	private string pPassword;

	private CPoolEntries pPoolEntries;

	private string pUserId;

	// Pool entries id plus '_' plus index, for example entries "P1" and index 3 give "P1_3". This
	// matches the id passed to the base constructor.
	private string pAlias;


	// Null until an open attempt throws, after which it holds all messages of that connect reply.
	private string pMemoReplyMessages;




	[LineNumberTable(new byte[]
	{
		159, 99, 98, 110, 114, 114,
		114, 114
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override CLDomElement addDescrInDOM(CLDomElement aDescrElement)
	{
		// The base overload creates the "poolentry" element; the state flags and the server pid
		// are then added as attributes.
		CLDomElement cLDomElement = addDescrInDOM(aDescrElement, "poolentry");
		cLDomElement.setAttribute("free", isFree());
		cLDomElement.setAttribute("available", isAvailable());
		cLDomElement.setAttribute("connected", isConnected());
		cLDomElement.setAttribute("pid", getServerPid());
		return cLDomElement;
	}

	[LineNumberTable(new byte[]
	{
		159, 80, 66, 135, 136, 136,
		105
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal override void dispose()
	{
		// close runs before the client reference is cleared, because close needs the client to
		// disconnect.
		traceStartDispose();
		close();
		pSadfsqClient = null;
		endOfDispose();
	}

	[LineNumberTable(new byte[]
	{
		158, 193, 130, 143, 109, 109,
		105, 111, 173, 104, 105
	})]
	[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
	internal virtual void setOnError()
	{
		// The trace buffer is borrowed from the tracer and pushed back after use. This pattern
		// repeats in every tracing block here.
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("setOnError");
			addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
		// An entry in error is also made unavailable, so isFree returns false and getScore gives
		// -1 for it.
		pOnError = true;
		setUnavailable();
	}

	[LineNumberTable(new byte[]
	{
		158, 209, 97, 67, 104
	})]
	[MethodImpl(MethodImplOptions.Synchronized)]
	internal virtual void setAvailable(bool aAvailable)
	{
		// Synchronized like isAvailable, so reads and writes of the flag lock the same instance.
		pAvailable = aAvailable;
	}

	[LineNumberTable(new byte[]
	{
		158, 195, 97, 67, 104
	})]
	[MethodImpl(MethodImplOptions.Synchronized)]
	internal virtual void setFree(bool aFree)
	{
		pFree = aFree;
	}

	[LineNumberTable(new byte[]
	{
		159, 70, 98, 145, 200
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual string getCurrentLanguage()
	{
		// The stored language is only reported while the server is connected; otherwise "?" is
		// returned even if a value was set.
		if (isConnected() && pLanguage != null)
			return pLanguage;
		return CPoolEntry.UNKNOWN_LANG;
	}

	[LineNumberTable(new byte[]
	{
		159, 66, 130, 145, 200
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual string getCurrentUserId()
	{
		if (isConnected() && pUserId != null)
			return pUserId;
		return CPoolEntry.UNKNOWN_USER;
	}

	[LineNumberTable(new byte[]
	{
		159, 62, 130, 145, 208
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual string getCurrentPassword()
	{
		if (isConnected() && pPassword != null)
		{
			// Only the read path decrypts; the field keeps whatever form setCurrentUserAndPass
			// received.
			return decryptPass(pPassword);
		}
		return CPoolEntry.UNKNOWN_PASS;
	}

	[LineNumberTable(new byte[]
	{
		159, 55, 130, 105, 138, 159,
		0, 130
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	private string decryptPass(string aPassword)
	{
		try
		{
			// Plain passwords without the crypted prefix pass through unchanged.
			if (CCrypton.isCryptedPrefixedString(aPassword))
				return CCrypton.X3DecryptPrefixedString(aPassword);
			return aPassword;
		}
		catch (System.Exception t)
		{
			// If decryption fails with a Java exception, its message is returned in place of the
			// password, so the caller gets a string rather than an exception. Other failures are
			// rethrown.
			java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(t, ByteCodeHelper.MapFlags.None);
			if (e != null)
			{
				return e.getMessage();
			}
			throw;
		}
	}

	[LineNumberTable(new byte[]
	{
		158, 207, 162, 104
	})]
	internal virtual void setCurrentLanguage(string aLanguage)
	{
		// Unlike the user and password setter, this one is not synchronized.
		pLanguage = aLanguage;
	}

	[LineNumberTable(new byte[]
	{
		158, 203, 66, 104, 168, 143,
		109, 109, 124, 111, 175
	})]
	[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
	internal virtual void setCurrentUserAndPass(string aUserId, string aPassword)
	{
		// Only the user id is written to the trace; the password never appears there.
		pUserId = aUserId;
		pPassword = aPassword;
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("setCurrentUserAndPass");
			cTraceBuffer.appendDescr("UserId", new string[]{pUserId});
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
	}

	[LineNumberTable(new byte[]
	{
		159, 7, 66, 122
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logDeconnect()
	{
		// A null reply makes logEntryAction write an information line rather than an error.
		logEntryAction(getPoolResources().getLabel("log.entry.deconnect"), (CSadfsqPoolReply)null);
	}

	[LineNumberTable(new byte[]
	{
		159, 15, 162, 122
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logCantDeconnect(CSadfsqPoolReply aReply)
	{
		logEntryAction(getPoolResources().getLabel("log.entry.cant.deconnect"), aReply);
	}

	[LineNumberTable(new byte[]
	{
		159, 88, 162, 135, 157, 169,
		168, 144, 109, 109, 105, 112,
		237, 69
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual bool close()
	{
		// The disconnect attempt is logged before it runs. A failed reply is logged as an error
		// and traced at level 9, and the result tells the caller whether disconnection succeeded.
		logDeconnect();
		CSadfsqPoolReply cSadfsqPoolReply = (CSadfsqPoolReply)pSadfsqClient.deconnect(CSadfsqPoolReply.newDeconnectReply(pTracer));
		if (!cSadfsqPoolReply.isOk())
		{
			logCantDeconnect(cSadfsqPoolReply);
			if (pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("close");
				cSadfsqPoolReply.addDescrInTB(cTraceBuffer);
				pTracer.trace(this, 9, cTraceBuffer);
				pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}
		return cSadfsqPoolReply.isOk();
	}

	[LineNumberTable(new byte[]
	{
		159, 17, 162, 122
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logCantConnect(CSadfsqPoolReply aReply)
	{
		logEntryAction(getPoolResources().getLabel("log.entry.cant.connect"), aReply);
	}

	[LineNumberTable(new byte[]
	{
		159, 10, 130, 122
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logConnect()
	{
		logEntryAction(getPoolResources().getLabel("log.entry.connect"), (CSadfsqPoolReply)null);
	}

	[LineNumberTable(new byte[]
	{
		159, 107, 098, 255, 13, 19,
		232, 69, 232, 69, 232, 69,
		232, 69, 232, 74, 232, 161,
		225, 232, 158, 48, 136, 142,
		157, 105
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal CPoolEntry(CPoolEntries aPoolEntries, int aIdx) : base(aPoolEntries, ((CObject)aPoolEntries).getId() + '_' + aIdx)
	{
		// A new entry starts free but not available, so isFree stays false until open succeeds;
		// the constructor does not connect.
		pAvailable = false;
		pFree = true;
		pLanguage = null;
		pOnError = false;
		pPassword = null;
		pUserId = null;
		pMemoReplyMessages = null;
		pPoolEntries = aPoolEntries;
		pAlias = buildAlias(aIdx);
		// The client gets the entries' dedicated sadfsq tracer, and the entries' config is cast to
		// CSadfsqConfig.
		pSadfsqClient = new CSadfsqClient(aPoolEntries.getSadfsqClientTracer(), (CSadfsqConfig)aPoolEntries.getConfig());
		traceEndConstructor();
	}

	[LineNumberTable(new byte[]
	{
		158, 183, 066, 143, 109, 109,
		105, 111, 175
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void traceConnectReply(CSadfsqPoolReply aReply)
	{
		// Used only on failed connect paths, to trace the reply that explains the failure.
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("open");
			aReply.addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
	}

	[LineNumberTable(new byte[]
	{
		158, 179, 130, 143, 109, 105,
		105, 111, 175
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void traceFree(string aMethodeName)
	{
		// Shared by setFree and setUsed, which pass their own name so the trace shows which
		// transition happened.
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(aMethodeName);
			addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
	}

	[LineNumberTable(new byte[]
	{
		158, 188, 130, 106
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void setUnavailable()
	{
		setAvailable(false);
	}

	[LineNumberTable(new byte[]
	{
		158, 212, 162, 106
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void setAvailable()
	{
		setAvailable(true);
	}

	[LineNumberTable(new byte[]
	{
		158, 198, 130, 104, 110
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void setFree()
	{
		// Marks the slot as returned. isFree still reports false if the entry is unavailable.
		setFree(true);
		traceFree("setFree");
	}

	[LineNumberTable(new byte[]
	{
		158, 186, 130, 104, 110
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void setUsed()
	{
		setFree(false);
		traceFree("setUsed");
	}

	[LineNumberTable(new byte[]
	{
		159, 92, 130, 105, 115, 115,
		115, 115
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
	{
		base.addDescrInTB(aTB);
		aTB.appendDescr("free", isFree());
		aTB.appendDescr("available", isAvailable());
		aTB.appendDescr("connected", isConnected());
		aTB.appendDescr("onError", isOnError());
		return aTB;
	}

	[LineNumberTable(new byte[]
	{
		158, 216, 162, 137, 222
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual CSadfsqReply askSadfsq(CPoolRequest aPoolRequest)
	{
		// The request chooses the query: a stamp order asks for the file's stamp, anything else
		// asks for its size. Either way the request's own pool reply is filled in.
		if (aPoolRequest.isOrderGetStamp())
		{
			return (CSadfsqReply)pSadfsqClient.askGetStamp(aPoolRequest.getSadFsqFile(), aPoolRequest.getSadfsqPoolReply());
		}
		return (CSadfsqReply)pSadfsqClient.askGetSize(aPoolRequest.getSadFsqFile(), aPoolRequest.getSadfsqPoolReply());
	}

	[Throws(new string[] {"com.lornetro.x3.comm.util.CCommException"})]
	[LineNumberTable(new byte[]
	{
		158, 172, 66, 145, 109, 140,
		146, 159, 6, 142, 239, 69,
		157, 227, 71, 140, 167
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual int validReply(CPoolRequest aPoolRequest)
	{
		int result;
		try
		{
			// A lost server connection is checked first. The reply's message, or a default
			// resource text if it is empty, is formatted with the entry id, logged, and thrown as
			// REPLY_KO.
			if (!pSadfsqClient.isServerConnected())
			{
				string message = aPoolRequest.getSadfsqPoolReply().getMessage();
				if (message == null || message.Length == 0)
				{
					message = getPoolResources().getMessage("no.server.message");
				}
				object[] data = new object[]{getId(), message};
				string closeMessage = getPoolResources().getMessage("error.entry.server.close.connection", data);
				logCloseByServer(aPoolRequest.getSadfsqPoolReply(), closeMessage);
				throw new CCommException(CCommException.REPLY_KO, closeMessage);
			}
			result = aPoolRequest.validReply();
		}
		catch (CCommException t)
		{
			CCommException e = ByteCodeHelper.MapException<CCommException>(t, ByteCodeHelper.MapFlags.NoRemapping);
			if (e == null)
			{
				throw;
			}
			// Logical errors leave the entry usable. Any other CCommException, including the
			// closed-connection case thrown above, flags the entry on error and unavailable, and
			// the exception is always rethrown.
			if (e.getWhy() != CCommException.LOGICAL_ERROR)
			{
				setOnError();
			}
			throw;
		}
		return result;
	}

	[LineNumberTable(new byte[]
	{
		158, 233, 130, 143, 109, 109,
		105, 111, 205, 135, 237, 69,
		147, 137, 199, 143, 109, 109,
		109, 111, 109, 227, 71, 136,
		136, 167, 159, 5, 131, 136,
		136, 136, 141
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual bool open()
	{
		if (pTracer.traceLevelFilter(1))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("open");
			addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
		// The attempt is logged before connecting so that the log shows it even if connect throws.
		logConnect();
		CSadfsqPoolReply reply = CSadfsqPoolReply.newConnectReply(pTracer);

		try
		{
			// The client returns the reply to use from here on. An ok reply makes the entry
			// available; a failed one is traced, logged and makes it unavailable.
			reply = (CSadfsqPoolReply)pSadfsqClient.connect(reply);
			if (reply.isOk())
			{
				setAvailable();
				if (pTracer.traceLevelFilter(1))
				{
					CTraceBuffer e = pTracer.popTraceBuffer();
					e.appendMethodName("open");
					e.append(" CONNECTION OK");	
					pTracer.trace(this, 1, e);
					pTracer.pushTraceBuffer(e);
				}
			}
			else
			{
				traceConnectReply(reply);
				logCantConnect(reply);
				setUnavailable();
			}
			return reply.isOk() ;
		}
		catch (System.Exception t)
		{
			// On an exception the reply is logged and its messages are kept for
			// getMemoReplyMessages. The client is then disconnected and false is returned, while
			// availability is left as it was.
			java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(t, ByteCodeHelper.MapFlags.None);
			if (e == null)
			{
				throw;
			}
			traceConnectReply(reply);
			logCantConnect(reply);
			memoReplyMessages(reply);
			pSadfsqClient.deconnect();
			return false;
		}
		
	}

	[LineNumberTable(new byte[]
	{
		158, 245, 162, 114
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void memoReplyMessages(CSadfsqPoolReply aReply)
	{
		// Once stored, hasMemoReplyMessages reports true and getNbMemoReplyMessages can count the
		// lines.
		pMemoReplyMessages = aReply.getMessages().getAllMess();
	}

	[LineNumberTable(625)]
	internal virtual bool hasMemoReplyMessages()
	{
		return pMemoReplyMessages != null;
	}

	[LineNumberTable(634)]
	internal virtual string getMemoReplyMessages()
	{
		return pMemoReplyMessages;
	}

	[LineNumberTable(new byte[]
	{
		158, 237, 066, 099, 137, 099,
		146, 167
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual int getNbMemoReplyMessages()
	{
		// Counts newline characters. "a\nb\n" gives 2, "a\nb" gives 1 because a last message
		// without a newline is not counted, and null gives 0.
		int nbMessages = 0;
		if (hasMemoReplyMessages())
		{
			int fromIdx = 0;
			int idx;
			while ((idx = pMemoReplyMessages.IndexOf('\n', fromIdx)) > -1)
			{
				 nbMessages++;
				 fromIdx = idx + 1;
			}
		}
		return nbMessages;
	}

	[LineNumberTable(new byte[]
	{
		159, 12, 130, 123
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logCloseByServer(CSadfsqPoolReply aReply, string wMess)
	{
		// Unlike the other log helpers, this passes the formatted close message as extra text.
		logEntryAction(getPoolResources().getLabel("log.entry.closed.by.server"), wMess, aReply);
	}

	[LineNumberTable(163)]
	internal virtual string getEntryAlias()
	{
		return pAlias;
	}

	[LineNumberTable(new byte[]
	{
		159, 5, 162, 108
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logEntryAction(string aKeyLog, CSadfsqPoolReply aReply)
	{
		// Delegates with no extra text, so only the label and alias are written.
		logEntryAction(aKeyLog, null, aReply);
	}

	[LineNumberTable(new byte[]
	{
		159, 2, 162, 103, 105, 106,
		202, 110, 106, 109, 141, 240,
		69, 140, 216, 103, 104, 99,
		133, 133, 138, 111, 167, 187
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void logEntryAction(string aKeyLog, string aText, CSadfsqPoolReply aReply)
	{
		// The line is the label, a space, the quoted alias, '§', and optional text plus a newline.
		// For label L and alias "P1_3" it starts as L "P1_3"§.
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.append(aKeyLog);
		stringBuilder.append(' ');
		stringBuilder.append('"');
		stringBuilder.append(getEntryAlias());
		stringBuilder.append('"');
		stringBuilder.append('§');
		if (aText != null && aText.Length > 0)
		{
			stringBuilder.append(aText).append('\n');
		}
		// A null or ok reply is logged as a plain line. Otherwise the reply's clean messages are
		// joined by newlines and sent with the line through logErr.
		if (aReply == null || aReply.isOk())
		{
			pLogger.logLine(this, stringBuilder.ToString());
			return;
		}
		StringBuilder stringBuilder2 = new StringBuilder();
		int nbMessages = aReply.getNbMessages();
		for (int i = 0; i < nbMessages; i ++)
		{
			if (i > 0)
			{
				stringBuilder2.append('\n');
			}
			stringBuilder2.append(aReply.getCleanMess(i));
		}
		pLogger.logErr(this, stringBuilder.ToString(), stringBuilder2.ToString());
	}

	[LineNumberTable(new byte[]
	{
		159, 95, 066, 105, 114, 114,
		114
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override StringBuilder addDescrInSB(StringBuilder aSB)
	{
		// Matches addDescrInTB except that the connected state is not included.
		base.addDescrInSB(aSB);
		CStringFacilities.addInStringDescr(aSB, "free", isFree());
		CStringFacilities.addInStringDescr(aSB, "available", isAvailable());
		CStringFacilities.addInStringDescr(aSB, "onError", isOnError());
		return aSB;
	}

	[LineNumberTable(new byte[]
	{
		159, 77, 130, 167, 144, 109,
		109, 105, 112, 205, 111
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void disposeMe()
	{
		// Made unavailable before the entries collection disposes it, so isFree is already false
		// while disposal runs.
		setUnavailable();
		if (pTracer.traceLevelFilter(9))
		{
			CTraceBuffer cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("disposeMe");
			addDescrInTB(cTraceBuffer);
			pTracer.trace(this, 9, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
		// The owning collection carries out the disposal; this entry only requests it.
		pPoolEntries.disposeOneEntry(this);
	}

	[LineNumberTable(new byte[]
	{
		159, 23, 130, 143, 109, 109,
		111, 237, 69, 252, 71, 227,
		59, 130, 141, 135
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual void launchRequest(int aNumLauching, CPoolRequest aPoolRequest)
	{
		CTraceBuffer cTraceBuffer;
		if (pTracer.traceLevelFilter(1))
		{
			cTraceBuffer = pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName("launchRequest");
			pTracer.trace(this, 1, cTraceBuffer);
			pTracer.pushTraceBuffer(cTraceBuffer);
		}
		try
		{
			// Constructing the executor is the whole hand-off; the instance is not kept.
			new CPoolThreadExecutor(this, aNumLauching, aPoolRequest);
		}
		catch (System.Exception t)
		{
			// If the executor cannot be created, the request's reply is set NOT OK with the
			// exception and breakWaitingReply is called on the request.
			System.Exception e = ByteCodeHelper.MapException<System.Exception>(t, ByteCodeHelper.MapFlags.None);
			if (e != null)
			{
				((CCommReply)aPoolRequest.getSadfsqPoolReply()).setStatusNOTOK(e);
				aPoolRequest.breakWaitingReply();
			}
			else
			{
				throw;
			}
		}
	}

	[LineNumberTable(448)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual bool isConnected()
	{
		return pSadfsqClient.isServerConnected();
	}

	[LineNumberTable(new byte[]
	{
		159, 40, 162, 99, 137, 163
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual int getScore()
	{
		// Returns 1 for a free entry and -1 otherwise, for example -1 when the entry is on error
		// or was never opened.
		int score = -1;
		if (isFree())
		{
			 score = 1;
		}
		return score;
	}

	[LineNumberTable(402), MethodImpl(MethodImplOptions.NoInlining)]
	public override int getLengthOfDescr()
	{
		return base.getLengthOfDescr() + 16;
	}

	[LineNumberTable(392), MethodImpl(MethodImplOptions.NoInlining), System.Obsolete]
	internal virtual string getLang()
	{
		return getCurrentLanguage();
	}

	[LineNumberTable(383)]
	internal virtual ICommClient getICommClient()
	{
		return pSadfsqClient;
	}

	[LineNumberTable(375), MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual string getEntriesId()
	{
		return ((CObject)pPoolEntries).getId();
	}

	[LineNumberTable(367)]
	internal virtual CPoolEntries getEntries()
	{
		return pPoolEntries;
	}

	[LineNumberTable(338), MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual bool isCurrentPasswordCrypted()
	{
		// Checks the stored form, not a decrypted value.
		return CCrypton.isCryptedPrefixedString(pPassword);
	}

	[LineNumberTable(458), MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
	internal virtual bool isFree()
	{
		// Both conditions are needed: pFree true after an open that failed still gives false.
		return pFree && isAvailable() != false;
	}

	[LineNumberTable(468), MethodImpl(MethodImplOptions.Synchronized)]
	internal virtual bool isOnError()
	{
		return pOnError;
	}

	[LineNumberTable(438), MethodImpl(MethodImplOptions.Synchronized)]
	internal virtual bool isAvailable()
	{
		return pAvailable;
	}

	[LineNumberTable(425), MethodImpl(MethodImplOptions.NoInlining)]
	internal virtual int getServerPid()
	{
		// The pid comes from the client, so it reflects the current server connection.
		return pSadfsqClient.getServerPID();
	}

	[LineNumberTable(156), MethodImpl(MethodImplOptions.NoInlining)]
	private string buildAlias(int aIdx)
	{
		// Same formula as the id given to the base constructor, so the alias equals the entry id.
		return ((CObject)pPoolEntries).getId() + '_' + aIdx;
	}
}
}
