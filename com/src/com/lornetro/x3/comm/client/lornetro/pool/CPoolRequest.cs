/*
 * Represents one call submitted to a pool of entries and waits for its reply: it carries the
 * requested user, password, language and email context, the action argument list, and the reply
 * object that the worker fills. waitReplyFrom submits the request through a distributor or
 * straight to an entry, then blocks. It loops while the try controller asks for a retry, and on
 * each retry it installs a fresh reply and suffixes the request id. Once an entry is assigned
 * through setEntry, mustChangeContextOfEntry compares the request context with the entry's current
 * context and stores per-field flags, most of which getPoolReplyComplete copies into the returned
 * reply. changeSsoXtendEntity verifies a signature carried in the password field and, when it
 * verifies, clears that field.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.encoder;
using com.lornetro.util.reply;
using com.lornetro.x3.comm.util;
using evtarix.x3.crypto;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.security;
using java.util;
namespace com.lornetro.x3.comm.client.lornetro.pool
{
	[Implements(new string[]
	{
		"com.lornetro.util.IDescriber",
		"com.lornetro.tracecli.ITraceDescriber"
	})]
	public abstract partial class CPoolRequest : CWaiter, IDescriber, ITraceDescriber
	{
		// The "*" wildcard that the constructors use as a default and that the hasAll checks test
		// for; a context field equal to it produces no change request for that field.
		internal const string CTX_ALL_LANG = "*";
		internal const string CTX_ALL_PASS = "*";
		internal const string CTX_ALL_USER = "*";
		internal const string CTX_EMPTY_PASS = "";
		internal const string EMPTY = "";
		internal const bool FLUSH_ADX = true;
		internal const string LABEL_ID = "Id";
		internal const string LABEL_LANG = "lang";
		internal const string LABEL_LOCAL = "local";
		internal const string LABEL_NBAR = "nbArgs";
		internal const string LABEL_PASS = "hasPass";
		internal const string LABEL_SPGM = "spgmId";
		internal const string LABEL_USER = "userId";
		internal const string LIB_CURRENT = "current";
		internal const string LIB_KINDWAIT = "waitFrom";
		internal const string LIB_METHOD_BUILDACKCALLS = "buildAckCall";
		internal const string LIB_METHOD_CLEANARGS = "cleanLornetroArgs";
		internal const string LIB_METHOD_SETSTATUS = "setServerStatus";
		internal const string LIB_METHOD_TESTCONTEXT = "mustChangeContextOfEntry";
		internal const string LIB_METHOD_TESTLANGUAGE = "testLanguage";
		internal const string LIB_METHOD_TESTPASSWORD = "testPassword";
		internal const string LIB_METHOD_TESTUSERID = "testUserId";
		internal const string LIB_METHOD_WAITREPLYFROM = "waitReplyFrom";
		internal const string LIB_MUSTCHANGE = "MustChange";
		internal const string LIB_REQUEST = "request";
		internal const string LIB_RETRYERR = "retryErr";
		internal const string LIB_STATUS = "Status";
		internal const string LIB_TIACD = "isTypeInAckCalldefs";
		internal static string NO_ID = "-";
		internal const string SPGMID_CHANGECTX = "CHGUSR:CHGLOGINWS";
		internal const string SPGMID_CHANGEXTEND = "CHGUSR:CHGLOGINXTEND";
		public const string SPGMID_CHANGECTXSD = "CHGUSR:CHGLOGINSD";
		internal const string SPGMID_FLUSHADX = "AFLUSHADX:FLUSHADX";
		internal const string SPGMID_GETENTRY = "DUMMY:GETENTRY";
		internal const string SPGMID_RECUPHDAT = "AWEB:RECUPHDAT";
		// Separates the root id from the sub counter in getSubId; getRootId cuts the request id at
		// the first comma.
		private const char SUB_ID_SEPARATOR = ',';

		// Not null after construction, because a null argument becomes an empty list;
		// getLornetroActionArgs hands out copies of it.
		private readonly ArrayList pLornetroActionArgs;
		internal bool pAnonymousRequest;
		// Optional. While it is null, waitReplyFrom makes exactly one try, and setEntry does not
		// push an entry maximum.
		private CPoolRequestTryController pControlTry;
		// -1 unless the debug constructor supplies a value.
		internal int pDebugFlag;
		internal string pEmail;
		internal IPoolEntriesLogger pEntriesLogger;
		private CPoolEntry pEntry;
		internal CPoolObjectBase pFather;
		internal bool pFlushAdx;
		internal string pLanguage;
		// Records every try made by waitReplyFrom; its size drives the numeric suffix that
		// updateRequestIdTry puts on the request id.
		private CPoolRequestTries pListTry;
		internal bool pMustChangeEmail;
		internal bool pMustChangeLanguage;
		internal bool pMustChangePassword;
		internal bool pMustChangeUserId;
		// Incremented by addOneDistributionCycle, then reported in the log line and in the
		// completed reply.
		internal int pNbDistributionCycle;
		// -1 until setPoolEntryIdx is called, and reported as -1 in the log line and reply until
		// then.
		internal int pPoolEntryIdx;
		private string pRequestId;
		internal string pSpgmId;
		// Counter behind getSubId; it is incremented before use, so the first sub id ends in 1.
		private int pSubRequestId;
		internal CTraceTimer pTraceTimer;
		// Copied from the entry's client in setEntry; when set, buildOneParamDef appends a fourth
		// value for each parameter.
		internal bool pTypeInAckCalldefs;
		internal string pUserId;
		internal string pUserPass;
		// Becomes true only after changeSsoXtendEntity verifies the signature.
		private bool ssoXtend;

		// Every request starts with its own reply, a timer and an empty list of tries; the
		// context fields tell the distributor which entry context the request needs.
		private CPoolRequest(CPoolObjectBase aFather, bool aAnonymousRequest, string aRequestId, string aSpgmId, string aUserId, string aUserPass, string aLang, ArrayList aLornetroActionArgs)
			: base(aFather, aRequestId)
		{
			this.pFather = aFather;
			this.pAnonymousRequest = aAnonymousRequest;
			this.pRequestId = aRequestId;
			this.pSpgmId = aSpgmId;
			this.pUserId = aUserId;
			this.pUserPass = aUserPass;
			this.pLanguage = aLang;
			// Email starts as the wildcard, so testEmail asks for no change while it stays "*".
			this.pEmail = "*";
			this.pDebugFlag = -1;
			this.pPoolEntryIdx = -1;
			// Replacing null with an empty list makes getNbLornetroActionArgs return 0 rather than
			// -1 for a request built without arguments.
			this.pLornetroActionArgs = (aLornetroActionArgs == null) ? new ArrayList() : aLornetroActionArgs;
			this.pListTry = new CPoolRequestTries();
			this.pTraceTimer = new CTraceTimer();
			// The timer starts here, so getLifeDuration measures from construction.
			this.pTraceTimer.start();
			this.setReply(new CLornetroPoolReply(((CObject)aFather).getTracer()));
		}

		// Wildcard user, password and language let this request match any entry context. The
		// request is marked non-anonymous even though its user is "*".
		internal CPoolRequest(CPoolObjectBase aFather, string aRequestId, string aSpgmId, ArrayList aLornetroActionArgs)
			: this(aFather, false, aRequestId, aSpgmId, "*", "*", "*", aLornetroActionArgs)
		{
		}

		internal CPoolRequest(CPoolObjectBase aFather, string aRequestId, string aSpgmId, ArrayList aLornetroActionArgs, int aDebugFlag)
			: this(aFather, false, aRequestId, aSpgmId, "*", "*", "*", aLornetroActionArgs)
		{
			this.pDebugFlag = aDebugFlag;
		}

		// Anonymity is derived from the user id: "" and "*" count as anonymous, and null does not.
		internal CPoolRequest(CPoolObjectBase aFather, string aRequestId, string aSpgmId, string aUserId, string aUserPass, string aLang, ArrayList aLornetroActionArgs)
			: this(aFather, CPoolRequest.isUserAnonymous(aUserId), aRequestId, aSpgmId, aUserId, aUserPass, aLang, aLornetroActionArgs)
		{
		}

		// Returns a new list holding the same elements, so adding to or removing from the result
		// leaves the request's own list unchanged.
		internal virtual ArrayList getLornetroActionArgs()
		{
			ArrayList arrayList = new ArrayList();
			arrayList.addAll(this.pLornetroActionArgs);
			return arrayList;
		}

		internal virtual void addOneDistributionCycle()
		{
			this.pNbDistributionCycle++;
		}

		protected internal virtual void breakWaitingReply(CLornetroPoolReply aReply)
		{
			base.breakWaitingReply(aReply);
		}

		internal virtual CCommException buildInvalidReturnCodeException(string aSpgmId, string aReturnCode)
		{
			// String.valueOf turns a null return code into the text "null" inside the message.
			string arg = this.getPoolResources().getMessage("error.pool.spgm.result.code", new object[]
			{
				aSpgmId,
				java.lang.String.valueOf((object)aReturnCode)
			});
			return new CCommException(CCommException.REPLY_KO, arg);
		}

		internal virtual CCommException buildNoResultException(string aSpgmId, int aReturnCode, int aNbParams)
		{
			string arg = this.getPoolResources().getMessage("error.pool.spgm.no.result", new object[]
			{
				aSpgmId,
				aReturnCode.ToString(),
				aNbParams.ToString()
			});
			return new CCommException(CCommException.REPLY_KO, arg);
		}

		// Appends dim, value count and size as three Shorts. When the type flag is set it appends
		// 256 + aType as a fourth value; for example, aType 3 gives 259. Because of the unchecked
		// cast, values of aType above 32511 wrap to negative shorts.
		internal virtual void buildOneParamDef(ArrayList aCallParamsDefs, short aDim, short aNbVal, short aSize, int aType)
		{
			aCallParamsDefs.add(new Short(aDim));
			aCallParamsDefs.add(new Short(aNbVal));
			aCallParamsDefs.add(new Short(aSize));
			if (this.isTypeInAckCalldefs())
			{
				aCallParamsDefs.add(new Short(unchecked((short)(256 + aType))));
			}
		}

		internal virtual CPoolAckCalls getAckCalls()
		{
			// Wraps this request's single ack call in a new collection, using addLILO.
			CPoolAckCalls cPoolAckCalls = new CPoolAckCalls(this.pFather);
			cPoolAckCalls.addLILO(this.buildAckCall());
			return cPoolAckCalls;
		}

		internal virtual double getLifeDuration()
		{
			// Stops the construction-time timer before reading it.
			this.pTraceTimer.stop();
			return this.pTraceTimer.getDuration();
		}

		internal virtual CPoolEntry getEntry()
		{
			return this.pEntry;
		}

		internal virtual CPoolObjectBase getFather()
		{
			return this.pFather;
		}

		internal virtual string getEmail()
		{
			return this.pEmail;
		}

		internal virtual string getId()
		{
			return this.pRequestId;
		}

		internal virtual string getLanguage()
		{
			return this.pLanguage;
		}

		internal virtual string getLogInfos(char aSep)
		{
			return this.addLogInfosInSB(new StringBuilder(), aSep).toString();
		}

		// Returns the list size, or -1 if no list exists.
		internal virtual int getNbLornetroActionArgs()
		{
			if (this.hasLornetroActionArgs())
			{
				return this.pLornetroActionArgs.size();
			}
			return -1;
		}

		internal virtual CPoolResources getPoolResources()
		{
			return this.pFather.getPoolResources();
		}

		public virtual CLornetroPoolReply getPoolReply()
		{
			return (CLornetroPoolReply)base.getReply();
		}

		internal virtual int getPoolEntryIdx()
		{
			return this.pPoolEntryIdx;
		}

		internal virtual string getSpgmId()
		{
			return this.pSpgmId;
		}

		// Builds root id, a comma, and the next counter value. For example, request id "17,4"
		// gives "17,1" on the first call and "17,2" on the next, so every call returns a different
		// id.
		internal virtual string getSubId()
		{
			StringBuffer stringBuffer = new StringBuffer();
			stringBuffer.append(this.getRootId());
			stringBuffer.append(',');
			stringBuffer.append(this.getNextSubRequestId());
			return stringBuffer.toString();
		}

		internal virtual ITracer getTracer()
		{
			return this.pTracer;
		}

		internal virtual string getUserId()
		{
			return this.pUserId;
		}

		internal virtual string getUserPass()
		{
			return this.pUserPass;
		}

		internal virtual bool hasLornetroActionArgs()
		{
			return this.pLornetroActionArgs != null;
		}

		internal virtual bool hasUserId()
		{
			return this.pUserId != null && this.pUserId.Length > 0;
		}

		internal virtual bool isAnonymousResquest()
		{
			return this.pAnonymousRequest;
		}

		internal virtual bool isLocalRequest()
		{
			return false;
		}

		public virtual bool isSsoXtend()
		{
			return this.ssoXtend;
		}

		[System.Obsolete]
		internal virtual bool mustChangeContext()
		{
			// Does not consider the password flag, unlike mustChangeContextOfEntry.
			return this.mustChangeUserId() || this.mustChangeLanguage() || this.mustChangeEmail();
		}

		internal virtual bool mustChangeContextOfEntry()
		{
			// The non-short-circuit | makes all four tests run and resets every flag, even after
			// one test returns true. With || the later flags could keep values left from an
			// earlier entry. All four tests read getEntry(), so setEntry must have run first.
			bool mustChange = this.setMustChangeUserId(this.testUserId()) | this.setMustChangePassword(this.testPassword()) | this.setMustChangeLanguage(this.testLanguage()) | this.setMustChangeEmail(this.testEmail());
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("mustChangeContextOfEntry");
				cTraceBuffer.appendDescr("MustChange", mustChange);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return mustChange;
		}

		internal virtual bool mustChangePassword()
		{
			return this.pMustChangePassword;
		}

		internal virtual bool mustChangeUserId()
		{
			return this.pMustChangeUserId;
		}

		internal virtual bool mustChangeLanguage()
		{
			return this.pMustChangeLanguage;
		}

		internal virtual bool mustChangeEmail()
		{
			return this.pMustChangeEmail;
		}

		internal virtual bool isFlushAdx()
		{
			return this.pFlushAdx;
		}

		internal virtual int getNbDistributionCycle()
		{
			return this.pNbDistributionCycle;
		}

		// aEntry must not be null, because it is dereferenced both in the trace and afterwards.
		// The type flag and the controller's maximum are both taken from this entry.
		internal virtual void setEntry(CPoolEntry aEntry)
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("setEntry");
				aEntry.addDescrInTB(cTraceBuffer);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			this.pEntry = aEntry;
			this.setTypeInAckCalldefs(aEntry.getPoolClient().isTypeInAckCallDefs());
			if (this.hasControlTry())
			{
				this.getControlTry().setMaxPoolEntry(this.pEntry.getEntries().getEntriesDef().getMaxNbEntries());
			}
		}

		// Returns the stored value so that the call can be used inside boolean expressions.
		internal virtual bool setFlushAdx(bool aFlushAdx)
		{
			this.pFlushAdx = aFlushAdx;
			return this.pFlushAdx;
		}

		internal virtual bool setFlushAdx()
		{
			return this.setFlushAdx(true);
		}

		internal virtual bool hasControlTry()
		{
			return this.pControlTry != null;
		}

		internal virtual CPoolRequestTryController getControlTry()
		{
			return this.pControlTry;
		}

		internal virtual void setLogger(IPoolEntriesLogger iPoolEntriesLogger)
		{
			this.pEntriesLogger = iPoolEntriesLogger;
		}

		internal virtual void setPoolEntryIdx(int aPoolEntryIdx)
		{
			this.pPoolEntryIdx = aPoolEntryIdx;
		}

		public virtual void setSpgmId(string aSpgmId)
		{
			this.pSpgmId = aSpgmId;
		}

		internal virtual bool setMustChangeEmail(bool aMustChange)
		{
			this.pMustChangeEmail = aMustChange;
			return this.pMustChangeEmail;
		}

		internal virtual bool setMustChangePassword(bool aMustChange)
		{
			this.pMustChangePassword = aMustChange;
			return this.pMustChangePassword;
		}

		internal virtual bool setMustChangeLanguage(bool aMustChange)
		{
			this.pMustChangeLanguage = aMustChange;
			return this.pMustChangeLanguage;
		}

		internal virtual bool setMustChangeUserId(bool aMustChange)
		{
			this.pMustChangeUserId = aMustChange;
			return this.pMustChangeUserId;
		}

		// Replaces the user id and password only; pAnonymousRequest keeps the value computed at
		// construction.
		internal virtual void setIdentity(string aUserId, string aUserWord)
		{
			this.pUserId = aUserId;
			this.pUserPass = aUserWord;
		}

		internal virtual void setTypeInAckCalldefs(bool aTypeInAckCalldefs)
		{
			this.pTypeInAckCalldefs = aTypeInAckCalldefs;
		}

		internal virtual bool isTypeInAckCalldefs()
		{
			return this.pTypeInAckCalldefs;
		}

		public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
		{
			aTB.appendDescr("Id", new string[]
			{
				this.pRequestId
			});
			aTB.appendDescr("spgmId", new string[]
			{
				this.pSpgmId
			});
			aTB.appendDescr("userId", new string[]
			{
				this.pUserId
			});
			// The trace records only whether a password is present, never its value.
			aTB.appendDescr("hasPass", this.pUserPass != null && this.pUserPass.Length > 0);
			aTB.appendDescr("lang", new string[]
			{
				this.pLanguage
			});
			aTB.appendDescr("local", this.isLocalRequest());
			aTB.appendDescr("nbArgs", this.getNbLornetroActionArgs());
			return aTB;
		}

		// Used by toStringDescr as the initial capacity of the StringBuilder.
		public override int getLengthOfDescr()
		{
			return 128;
		}

		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			CStringFacilities.addInStringDescr(aSB, "Id", this.pRequestId);
			CStringFacilities.addInStringDescr(aSB, "spgmId", this.pSpgmId);
			CStringFacilities.addInStringDescr(aSB, "userId", this.pUserId);
			CStringFacilities.addInStringDescr(aSB, "hasPass", this.pUserPass != null && this.pUserPass.Length > 0);
			CStringFacilities.addInStringDescr(aSB, "lang", this.pLanguage);
			CStringFacilities.addInStringDescr(aSB, "local", this.isLocalRequest());
			CStringFacilities.addInStringDescr(aSB, "nbArgs", this.getNbLornetroActionArgs());
			return aSB;
		}

		public override string toStringDescr()
		{
			return this.addDescrInSB(new StringBuilder(this.getLengthOfDescr())).toString();
		}

		private static bool isUserAnonymous(string aUserId)
		{
			// "".Equals(null) is false, so a null user id is not treated as anonymous.
			return "".Equals(aUserId) || "*".Equals(aUserId);
		}

		// The ack call receives a copy of the argument list, not the stored list.
		internal virtual CPoolAckCall buildAckCall()
		{
			CPoolAckCall cPoolAckCall = new CPoolAckCall(this.getFather(), this, this.getLornetroActionArgs());
			if (this.pTracer.traceLevelFilter(9))
			{
				this.traceBuildAckCall(cPoolAckCall);
			}
			return cPoolAckCall;
		}

		// Appends id, spgm id, user, language, entry index and distribution cycles, separated by
		// aSep. Colons in the spgm id become semicolons, so "A:B" is logged as "A;B".
		internal virtual StringBuilder addLogInfosInSB(StringBuilder aSB, char aSep)
		{
			aSB.append(this.pRequestId);
			aSB.append(aSep);
			aSB.append(java.lang.String.instancehelper_replace(this.pSpgmId, ':', ';'));
			aSB.append(aSep);
			aSB.append(this.pUserId);
			aSB.append(aSep);
			aSB.append(this.pLanguage);
			aSB.append(aSep);
			aSB.append(this.getPoolEntryIdx());
			aSB.append(aSep);
			aSB.append(this.pNbDistributionCycle);
			return aSB;
		}

		// Starts from the reply's isOk result, then scans the messages. The first message for
		// which isTyp(3) holds sets ok to 0, and the loop stops on the next pass. When ok is 0,
		// the method throws REPLY_KO carrying the reply's throwable and message; otherwise it
		// returns 1.
		internal virtual int validReply()
		{
			int ok = this.getPoolReply().isOk() ? 1 : 0;
			if (this.pTracer.isTraceDebugOn())
			{
				StringBuilder stringBuilder = new StringBuilder();
				CStringFacilities.addInStringDescr(stringBuilder, "PoolReplyIsOk", ok != 0);
				this.traceValidReply("validReply_Request", stringBuilder);
			}
			for (int idx = 0; idx < this.getPoolReply().getMessages().size(); idx++)
			{
				if (ok == 0)
				{
					break;
				}
				CReplyMessage cReplyMessage = (CReplyMessage)this.getPoolReply().getMessages().get(idx);
				ok = (cReplyMessage.isTyp(3) ? 0 : 1);
			}
			if (ok == 0)
			{
				throw new CCommException(CCommException.REPLY_KO, this.getPoolReply().getThrowable(), this.getPoolReply().getMessage());
			}
			return 1;
		}

		// Traces at level 9 without checking the filter itself, so the caller is expected to check
		// the trace level first.
		internal virtual void traceValidReply(string aMethod, StringBuilder aInfos)
		{
			CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
			cTraceBuffer.appendMethodName(aMethod);
			cTraceBuffer.append(aInfos.toString());
			this.pTracer.trace(this, 9, cTraceBuffer);
			this.pTracer.pushTraceBuffer(cTraceBuffer);
		}

		// Checks the trace filter again, so it can also be called without a prior check.
		internal virtual void traceBuildAckCall(CPoolAckCall aPoolAckCall)
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("buildAckCall");
				cTraceBuffer.appendDescr("isTypeInAckCalldefs", this.isTypeInAckCalldefs());
				aPoolAckCall.addDescrInTB(cTraceBuffer);
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		private string getRootId()
		{
			// 44 is the character code of ','. The method returns the text before the first comma,
			// or the whole id when there is no comma.
			int sepIdx = java.lang.String.instancehelper_indexOf(this.pRequestId, 44);
			if (sepIdx != -1)
			{
				return java.lang.String.instancehelper_substring(this.pRequestId, 0, sepIdx);
			}
			return this.pRequestId;
		}

		private int getNextSubRequestId()
		{
			this.pSubRequestId++;
			return this.pSubRequestId;
		}

		private bool hasLogger()
		{
			return this.pEntriesLogger != null;
		}

		private IPoolEntriesLogger getLogger()
		{
			return this.pEntriesLogger;
		}

		// A change is needed unless the entry's current id matches this request's user id or the
		// request's user id is the wildcard. The trace is written only when debug tracing is on.
		private bool testUserId()
		{
			bool mustChange = !(this.isUserIdCurrent() || this.hasAllUser());
			if (this.pTracer.isTraceDebugOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("testUserId");
				cTraceBuffer.appendDescr("MustChange", mustChange);
				cTraceBuffer.appendDescr("request", new string[]
				{
					this.pUserId
				});
				cTraceBuffer.appendDescr("current", new string[]
				{
					this.getEntry().getCurrentUserId()
				});
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return mustChange;
		}

		private bool testPassword()
		{
			// A prefixed encrypted password is decrypted before comparison. The comparison with
			// the entry's current password is exact and case-sensitive.
			string a = this.decryptPass(this.pUserPass);
			bool mustChange = !(java.lang.String.instancehelper_equals(a, this.getEntry().getCurrentPassword()) || this.hasAllPassword());
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("testPassword");
				cTraceBuffer.appendDescr("MustChange", mustChange);
				// Only the encrypted or not-encrypted state of each password is traced, and only
				// when the entry is connected to SUPERV.
				if (this.getEntry().isConnectToSUPERV())
				{
					cTraceBuffer.appendDescr("request", new string[]
					{
						CCrypton.isCryptedPrefixedString(this.pUserPass) ? "crypted" : "notcrypted"
					});
					cTraceBuffer.appendDescr("current", new string[]
					{
						this.getEntry().isCurrentPasswordCrypted() ? "crypted" : "notcrypted"
					});
					cTraceBuffer.append(" Trace only on SUPERV.");
				}
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return mustChange;
		}

		private bool testLanguage()
		{
			// The comparison ignores case, so "FR" matches "fr". A null current language does not
			// match unless the request uses the wildcard.
			bool mustChange = !(java.lang.String.instancehelper_equalsIgnoreCase(this.pLanguage, this.getEntry().getCurrentLanguage()) || this.hasAllLanguage());
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("testLanguage");
				cTraceBuffer.appendDescr("MustChange", mustChange);
				cTraceBuffer.appendDescr("request", new string[]
				{
					this.pLanguage
				});
				cTraceBuffer.appendDescr("current", new string[]
				{
					this.getEntry().getCurrentLanguage()
				});
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return mustChange;
		}

		private bool testEmail()
		{
			bool mustChange = !(java.lang.String.instancehelper_equalsIgnoreCase(this.pEmail, this.getEntry().getCurrentEmail()) || this.hasAllEmail());
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("testEmail");
				cTraceBuffer.appendDescr("MustChange", mustChange);
				cTraceBuffer.appendDescr("request", new string[]
				{
					this.pEmail
				});
				cTraceBuffer.appendDescr("current", new string[]
				{
					this.getEntry().getCurrentEmail()
				});
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return mustChange;
		}

		internal virtual bool hasAllEmail()
		{
			return "*".Equals(this.pEmail);
		}

		internal virtual bool hasAllLanguage()
		{
			return "*".Equals(this.pLanguage);
		}

		// If a Java exception occurs, the exception message is returned in place of the password
		// and nothing is thrown. Non-Java exceptions are rethrown.
		private string decryptPass(string aPassword)
		{
			try
			{
				string result;
				if (CCrypton.isCryptedPrefixedString(aPassword))
				{
					result = CCrypton.X3DecryptPrefixedString(aPassword);
				}
				else
				{
					result = aPassword;
				}
				return result;
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				return e.getMessage();
			}
		}

		internal virtual bool hasAllPassword()
		{
			return "*".Equals(this.pUserPass);
		}

		// When the entry has a non-empty email, the current id becomes "user;email". For example,
		// user U1 with email E1 gives "U1;E1", so the request's user id must carry the same
		// composite to match. A null current id never matches.
		private bool isUserIdCurrent()
		{
			string currentId;
			if (this.getEntry().getEmail() != null && java.lang.String.instancehelper_length(this.getEntry().getEmail()) != 0)
			{
				currentId = this.getEntry().getCurrentUserId() + ";" + this.getEntry().getEmail();
			}
			else
			{
				currentId = this.getEntry().getCurrentUserId();
			}
			return currentId != null && java.lang.String.instancehelper_equals(currentId, this.pUserId);
		}

		internal virtual bool hasAllUser()
		{
			return "*".Equals(this.pUserId);
		}

		// Passes a null entry, so this overload relies on the distributor path.
		internal virtual CLornetroPoolReply waitReplyFrom(CPoolThreadDistributor aDistributor)
		{
			return this.waitReplyFrom(aDistributor, null);
		}

		// Either aDistributor or aEntry must be non-null; if both are given, the distributor is
		// used.
		internal virtual CLornetroPoolReply waitReplyFrom(CPoolThreadDistributor aDistributor, CPoolEntry aEntry)
		{
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("waitReplyFrom");
				cTraceBuffer.appendDescr("waitFrom", new string[]
				{
					CPoolRequest.kindOfWaitToString(aDistributor, aEntry)
				});
				if (aDistributor != null)
				{
					aDistributor.addDescrInTB(cTraceBuffer);
				}
				if (aEntry != null)
				{
					aEntry.addDescrInTB(cTraceBuffer);
				}
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			int distributionRow = 0;
			CPoolRequestTry cPoolRequestTry = null;
			int retry;
			// Each pass re-arms the waiter and resubmits the request, either through the
			// distributor or straight to the entry. Only the distributor path updates distributionRow, the row
			// in the distribution stack, so a direct entry wait reports row 0. The row kept is the
			// one from the last try.
			do
			{
				this.prepareWaiting();
				if (aDistributor != null)
				{
					distributionRow = aDistributor.addRequest(this);
				}
				else
				{
					aEntry.launchRequest(0, this);
				}
				// A new try object is created on each pass, and its timer measures only the wait
				// for the reply.
				cPoolRequestTry = new CPoolRequestTry();
				try
				{
					cPoolRequestTry.getTraceTimer().start();
					this.waitReply();
				}
				catch (CException ex)
				{
					// An interrupted wait surfaces as an INTERRUPTED comm exception and leaves the
					// loop before the try is recorded.
					throw new CCommException(CCommException.INTERRUPTED, ex);
				}
				cPoolRequestTry.getTraceTimer().stop();
				cPoolRequestTry.setReply(this.getReply());
				if (this.hasControlTry())
				{
					// The controller sees the finished try before isRetry is consulted, so its
					// retry decision can depend on that try.
					this.getControlTry().updateState(cPoolRequestTry);
				}
				this.pListTry.addTry(cPoolRequestTry);
				retry = ((this.hasControlTry() && this.getControlTry().isRetry()) ? 1 : 0);
				if (retry != 0)
				{
					// A retry installs a fresh reply so that the next try starts empty, and
					// carries over the previous order id. The id is suffixed before logExecErr
					// runs, so the log line shows the new id.
					CLornetroPoolReply cLornetroPoolReply = new CLornetroPoolReply(((CObject)this.pFather).getTracer());
					this.setReply(cLornetroPoolReply);
					this.getReply().setOrderId(cPoolRequestTry.getReply().getOrderId());
					this.updateRequestIdTry();
					this.logExecErr(cPoolRequestTry, this.getControlTry());
				}
				if (this.pTracer.traceLevelFilter(9))
				{
					CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
					cTraceBuffer.appendMethodName("waitReplyFrom");
					cTraceBuffer.appendDescr("retryErr", new string[]
					{
						cPoolRequestTry.toString()
					});
					this.pTracer.trace(this, 9, cTraceBuffer);
					this.pTracer.pushTraceBuffer(cTraceBuffer);
				}
			}
			while (retry != 0);
			if (this.pTracer.traceLevelFilter(9))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("waitReplyFrom");
				cTraceBuffer.appendDescr("retryErr", new string[]
				{
					this.pListTry.toString()
				});
				this.pTracer.trace(this, 9, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return this.getPoolReplyComplete(distributionRow);
		}

		private static string kindOfWaitToString(CPoolThreadDistributor aDistributor, CPoolEntry aEntry)
		{
			if (aDistributor != null)
			{
				return CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(aDistributor));
			}
			if (aEntry != null)
			{
				return CStringFacilities.getClasseName(java.lang.Object.instancehelper_getClass(aEntry));
			}
			return "???";
		}

		private void updateRequestIdTry()
		{
			// After the first try the suffix "-1" is appended. Later tries replace the text after
			// the last '-' with the try count, so "R7" becomes "R7-1" and then "R7-2". Because the
			// cut is made at the last dash, an id such as "A-B" keeps its own dash: "A-B-1", then
			// "A-B-2".
			int nbTries = 0;
			if (this.pListTry != null)
			{
				nbTries = this.pListTry.getListTry().size();
			}
			if (nbTries == 1)
			{
				StringBuilder stringBuilder = new StringBuilder();
				this.pRequestId = stringBuilder.append(this.pRequestId).append("-1").toString();
			}
			else
			{
				if (nbTries > 1)
				{
					int dashIdx = java.lang.String.instancehelper_lastIndexOf(this.pRequestId, 45);
					if (dashIdx > -1)
					{
						this.pRequestId = java.lang.String.instancehelper_substring(this.pRequestId, 0, dashIdx) + '-' + nbTries;
					}
				}
			}
		}

		private void logExecErr(CPoolRequestTry aPoolRequestTry, CPoolRequestTryController aPoolController)
		{
			// Writes only when a logger is set and accepts info level. Newlines in the try text
			// become ';', so each entry stays on one line.
			if (this.hasLogger() && this.getLogger().isInfoLoggable())
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.append(this.getId());
				stringBuilder.append(';');
				stringBuilder.append(java.lang.String.instancehelper_replace(aPoolRequestTry.toString(), '\n', ';'));
				stringBuilder.append(';');
				stringBuilder.append(aPoolRequestTry.getWhy());
				stringBuilder.append(';');
				stringBuilder.append(aPoolController.getCurrentMaxRetry());
				stringBuilder.append(';');
				this.getLogger().logRequestInfo(this, "retry", stringBuilder.toString());
			}
		}

		// The row comes from the last distributor submission and is 0 for a direct entry wait. The
		// password flag is not copied into the reply.
		private CLornetroPoolReply getPoolReplyComplete(int aRowInDistribStack)
		{
			CLornetroPoolReply poolReply = this.getPoolReply();
			poolReply.setRowInDistribStack(aRowInDistribStack);
			poolReply.setPoolEntryIdx(this.getPoolEntryIdx());
			poolReply.setMustChangeUserId(this.mustChangeUserId());
			poolReply.setMustChangeLanguage(this.mustChangeLanguage());
			poolReply.setMustChangeEmail(this.mustChangeEmail());
			poolReply.setFlushAdx(this.isFlushAdx());
			poolReply.setNbDistributionCycle(this.getNbDistributionCycle());
			return poolReply;
		}

		// Expects pUserPass to hold a Base64 signature over the UTF-8 bytes of the user id, a NUL
		// character and a fixed literal, checked with SHA256withRSA. When the signature verifies,
		// the password is cleared and ssoXtend becomes true. A signature that fails to verify
		// leaves both unchanged, and any Java exception sets ssoXtend to false.
		internal virtual void changeSsoXtendEntity()
		{
			try
			{
				string localHost = ((CLornetroPool)this.pFather).getPoolConfig().getProperty("all.host.localhost");
				// Dots in the local host name become underscores in the key file name, so host
				// "h.x" gives "h_x".
				string keyHost = localHost.Replace(".", "_");
				PublicKey sYRASVR1PublicKey;
				// Uses the built-in key when the configuration flag is set. Otherwise the key is
				// read from a PEM file: key directory, separator, public key prefix, host key,
				// then ".pem".
				if (CConfig.use_SYRASVR1_key)
				{
					sYRASVR1PublicKey = CKeyPairSerializer.getSYRASVR1PublicKey();
				}
				else
				{
					string keyPath = ((CLornetroPool)this.pFather).getPoolConfig().getProperty("all.host.webserver.keypairpath") + File.separatorChar + ((CLornetroPool)this.pFather).getPoolConfig().getProperty("all.host.webserver.publickey") + keyHost + ".pem";
					PublicKey publicKey = CKeyPairSerializer.getPublicKey(keyPath);
					sYRASVR1PublicKey = publicKey;
				}
				java.security.Signature instance = java.security.Signature.getInstance("SHA256withRSA");
				instance.initVerify(sYRASVR1PublicKey);
				byte[] bytes = java.lang.String.instancehelper_getBytes(this.pUserId + '\0' + "XTENDSSO", "UTF-8");
				instance.update(bytes);
				CBase64Decoder cBase64Decoder = new CBase64Decoder(this.pUserPass);
				if (instance.verify(cBase64Decoder.getBytes()))
				{
					this.pUserPass = "";
					this.ssoXtend = true;
				}
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				this.ssoXtend = false;
			}
		}
	}
}
