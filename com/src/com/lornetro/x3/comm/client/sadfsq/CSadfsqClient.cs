/*
 * Runs operations on a remote server over one binary connection per session: starting and killing
 * processes, deleting, reading and writing files, and querying a file's path, size or stamp. Each
 * full ask method follows the same path. It records whether a session is already connected and
 * opens a fresh connection if not. It then builds a sequence object from the configured timeouts,
 * runs it with the security mode, OS user and password, turns Java exceptions into a failed reply,
 * and closes only a connection it opened itself. connect and deconnect hold a longer session,
 * flagged in the base class, which later ask calls reuse through pConnClient. The client registers
 * as exception listener on every connection it opens, so a remote socket close tears that
 * connection down.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.util.encoder;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using evtarix.x3.comm.protocol.client;
using java.io;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.client.sadfsq
{
	/// <summary>
	/// The client implements ICommClient and IExceptionListner, and holds configuration, tracer,
	/// connection and connected flag through CCommClientBase. Most public ask overloads build a
	/// CSadFsqFile or a default reply and delegate to a full ask method, which returns a CCommReply
	/// instead of throwing for ordinary failures.
	/// </summary>
	[global::IKVM.Attributes.Implements(new string[] {"com.lornetro.x3.comm.util.ICommClient", "com.lornetro.x3.comm.protocol.IExceptionListner"})]
	public class CSadfsqClient : CCommClientBase, ICommClient, IExceptionListner
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			75,
			98,
			103,
			114,
			115
		})]
		public override string toStringDescr()
		{
			// The description starts with the connected flag, then appends the full configuration
			// description.
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			CStringFacilities.addInStringDescr(stringBuilder, CCommClientBase.LIB_CONNECTED, this.isServerConnected());
			stringBuilder.append(this.getSadfsqConfig().toStringDescrFull());
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			126,
			162,
			111,
			109,
			109,
			121,
			111,
			173,
			105,
			108,
			136
		})]
		public virtual void end()
		{
			// Traces at level 1 whether a connection exists before ending it.
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("end");
				cTraceBuffer.appendDescr("close conn", this.pConnClient != null);
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// Ends the connection and drops the reference, so a later ask call opens a new one.
			// Unlike closeClient, this path does not check hasSocket and leaves the base-class
			// connected flag as it is.
			if (this.pConnClient != null)
			{
				this.pConnClient.end();
				this.pConnClient = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1137)]
		public virtual CSadfsqConfig getSadfsqConfig()
		{
			// The cast holds because the main constructor passes a CSadfsqConfig to the base
			// constructor, and every other constructor chains to it.
			return (CSadfsqConfig) base.getConfig();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			89,
			66,
			136,
			114,
			109,
			109,
			127,
			2,
			127,
			8,
			119,
			110,
			120,
			120,
			111,
			237,
			70,
			100,
			231,
			70,
			109,
			141,
			110,
			190,
			111,
			55,
			byte.MaxValue,
			2,
			70,
			227,
			60,
			99,
			146,
			175,
			100,
			199,
			111,
			110,
			110,
			112,
			112,
			174
		})]
		public virtual CCommReply askForkProcess(string aCommandLine)
		{
			// The state is captured before any work, so the close at the end matches exactly what
			// this call opened. A session opened by connect stays open after the call.
			bool alreadyConnected = this.isServerConnected();
			CTraceBuffer cTraceBuffer;
			// Traces the request at level 5, with the password always masked and the two timeouts
			// shown.
			if (this.pTracer.traceLevelFilter(5))
			{
				cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askForkProcess");
				cTraceBuffer.appendDescr("User", this.getSadfsqConfig().getOsUser());
				cTraceBuffer.appendDescr("Pass", "******");
				cTraceBuffer.appendDescr("CommandLine", aCommandLine);
				cTraceBuffer.appendDescr("AlreadyConnected", alreadyConnected);
				cTraceBuffer.appendDescr("TimeOutSequence", this.getSadfsqConfig().getTimeOutSequence());
				cTraceBuffer.appendDescr("TimeOutReply", this.getSadfsqConfig().getTimeOutReply());
				this.pTracer.trace(this, 5, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			CCommReply result;
			try
			{
				if (!alreadyConnected)
				{
					this.openClient();
				}
				// Timeouts and buffer size are read from the configuration at each call, not
				// cached in the client.
				long timeOutSequence = this.getSadfsqConfig().getTimeOutSequence();
				long timeOutReply = this.getSadfsqConfig().getTimeOutReply();
				int bufferSize = this.getSadfsqConfig().getBufferSize();
				// The sequence gets this client and the current pConnClient, which openClient has
				// just replaced when no session was open.
				CSequenceSadfsqFork seq = new CSequenceSadfsqFork(this.pTracer, this, this.pConnClient, timeOutSequence, timeOutReply, bufferSize);
				result = seq.runSequenceSadfsq(this.getSadfsqConfig().getSecuredConnectionMode(),
					this.getSadfsqConfig().getOsUser(),
					this.getSadfsqConfig().getOsPass(), aCommandLine);
			}
			catch (System.Exception ex)
			{
				// IKVM maps the .NET exception to a java.lang.Exception. A null result means it
				// does not map, and it is rethrown unchanged. Any other exception becomes a failed
				// reply.
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				// A failure builds a new reply with code 300 and the label shown, rather than
				// returning a partial reply from the sequence.
				result = new CSadfsqReply(300, "SADFSQ_FORK");
				result.setStatusNOTOK(e);
			}
			// This also runs when openClient itself threw. closeClient copes with a null
			// connection and only clears the connected flag.
			if (!alreadyConnected)
			{
				this.closeClient();
			}
			// The reply is traced at level 5 whether it succeeded or not.
			if (this.pTracer.traceLevelFilter(5))
			{
				CTraceBuffer replyTraceBuffer = this.pTracer.popTraceBuffer();
				replyTraceBuffer.appendMethodName("askForkProcess");
				replyTraceBuffer.append(result.toStringDescr());
				this.pTracer.trace(this, 5, replyTraceBuffer);
				this.pTracer.pushTraceBuffer(replyTraceBuffer);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			236,
			130,
			136,
			114,
			109,
			109,
			127,
			2,
			127,
			8,
			110,
			110,
			111,
			237,
			70,
			100,
			167,
			116,
			156,
			115,
			50,
			byte.MaxValue,
			1,
			70,
			227,
			60,
			99,
			145,
			174,
			100,
			199,
			111,
			110,
			110,
			111,
			112,
			174
		})]
		public virtual CCommReply askKillProcess(int aPid)
		{
			// Follows the same open, run, close pattern as askForkProcess, but without a buffer
			// size. The request is traced at level 1 and the reply at level 5.
			bool alreadyConnected = this.isServerConnected();
			CTraceBuffer cTraceBuffer;
			if (this.pTracer.traceLevelFilter(1))
			{
				cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askKillProcess");
				cTraceBuffer.appendDescr("User", this.getSadfsqConfig().getOsUser());
				cTraceBuffer.appendDescr("Pass", "******");
				cTraceBuffer.appendDescr("Pid", aPid);
				cTraceBuffer.appendDescr("AlreadyConnected", alreadyConnected);
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			CCommReply result;
			try
			{
				if (!alreadyConnected)
				{
					this.openClient();
				}
				// The sequence uses the live connection and the configured sequence and reply
				// timeouts. The pid is passed through unchanged.
				CSequenceSadfsqKill cseq = new CSequenceSadfsqKill(this.pTracer, this, this.pConnClient, this.getSadfsqConfig().getTimeOutSequence(), this.getSadfsqConfig().getTimeOutReply());
				result = cseq.runSequence(this.getSadfsqConfig().getSecuredConnectionMode(),
					this.getSadfsqConfig().getOsUser(),
					this.getSadfsqConfig().getOsPass(), aPid);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				// On a mapped exception the caller gets code 301 with the exception recorded by
				// setStatusNOTOK.
				result = new CSadfsqReply(301, "SADFSQ_KILL");
				result.setStatusNOTOK(e);
			}
			if (!alreadyConnected)
			{
				this.closeClient();
			}
			if (this.pTracer.traceLevelFilter(5))
			{
				CTraceBuffer replyTraceBuffer = this.pTracer.popTraceBuffer();
				replyTraceBuffer.appendMethodName("askKillProcess");
				replyTraceBuffer.append(result.toStringDescr());
				this.pTracer.trace(this, 5, replyTraceBuffer);
				this.pTracer.pushTraceBuffer(replyTraceBuffer);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(949)]
		public virtual CCommReply connect()
		{
			// Seeds connect with a reply carrying code 100 and the label shown. connect fills in
			// that same object, or the one the sequence returns.
			return this.connect(new CSadfsqReply(100, "SADFSQ_LAUNCH_SERVER"));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1048)]
		public virtual CCommReply deconnect()
		{
			// Seeds deconnect with code 109. That reply is returned as given, or marked not OK
			// when no session is connected.
			return this.deconnect(new CSadfsqReply(109, "SADFSQ_STOP_SERVER"));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			104,
			98,
			136,
			114,
			109,
			109,
			127,
			2,
			127,
			8,
			124,
			110,
			111,
			237,
			70,
			100,
			167,
			116,
			124,
			115,
			50,
			byte.MaxValue,
			1,
			69,
			227,
			61,
			99,
			109,
			174,
			100,
			199,
			111,
			110,
			110,
			111,
			112,
			174
		})]
		public virtual CCommReply askDelFile(CSadFsqFile aSadFsqFile)
		{
			// Uses the same connection pattern as the other ask methods, and describes the target
			// file in the level-1 request trace.
			bool alreadyConnected = this.isServerConnected();
			CTraceBuffer cTraceBuffer;
			if (this.pTracer.traceLevelFilter(1))
			{
				cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askDelFile");
				cTraceBuffer.appendDescr("User", this.getSadfsqConfig().getOsUser());
				cTraceBuffer.appendDescr("Pass", "******");
				cTraceBuffer.appendDescr("File", aSadFsqFile.toStringDescr());
				cTraceBuffer.appendDescr("AlreadyConnected", alreadyConnected);
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			CCommReply result;
			try
			{
				if (!alreadyConnected)
				{
					this.openClient();
				}
				// Only the two timeouts are passed; deleting needs no buffer size or activity
				// listener here.
				CSequenceSadfsqFileDel cseqSadfsqFileDel = new CSequenceSadfsqFileDel(this.pTracer, this, this.pConnClient, 
					this.getSadfsqConfig().getTimeOutSequence(), 
					this.getSadfsqConfig().getTimeOutReply());
				result = cseqSadfsqFileDel.runSequence(this.getSadfsqConfig().getSecuredConnectionMode(),
					this.getSadfsqConfig().getOsUser(), 
					this.getSadfsqConfig().getOsPass(), aSadFsqFile);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				// Unlike most ask methods, a failure here is a plain CCommReply with code 320 and
				// second argument 0, with the exception appended to its messages.
				result = new CCommReply(320, 0);
				result.getMessages().addException(e);
			}
			if (!alreadyConnected)
			{
				this.closeClient();
			}
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer replyTraceBuffer = this.pTracer.popTraceBuffer();
				replyTraceBuffer.appendMethodName("askDelFile");
				replyTraceBuffer.append(result.toStringDescr());
				this.pTracer.trace(this, 1, replyTraceBuffer);
				this.pTracer.pushTraceBuffer(replyTraceBuffer);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			71,
			130,
			136,
			114,
			109,
			109,
			127,
			2,
			127,
			8,
			124,
			100,
			151,
			110,
			111,
			237,
			70,
			100,
			231,
			71,
			109,
			173,
			174,
			118,
			111,
			116,
			51,
			byte.MaxValue,
			2,
			71,
			227,
			60,
			99,
			146,
			175,
			100,
			199,
			111,
			110,
			110,
			112,
			112,
			174
		})]
		public virtual CCommReply askGetFile(CSadFsqFile aSadFsqFile, string aDestFilePath)
		{
			// aDestFilePath may be null, since the single-file overloads pass null. It is traced
			// only when set and is otherwise forwarded unchanged to the sequence.
			bool alreadyConnected = this.isServerConnected();
			CTraceBuffer cTraceBuffer;
			if (this.pTracer.traceLevelFilter(1))
			{
				cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askGetFile");
				cTraceBuffer.appendDescr("User", this.getSadfsqConfig().getOsUser());
				cTraceBuffer.appendDescr("Pass", "******");
				cTraceBuffer.appendDescr("File", aSadFsqFile.toStringDescr());
				if (aDestFilePath != null)
				{
					cTraceBuffer.appendDescr("aDestFilePath", aDestFilePath);
				}
				cTraceBuffer.appendDescr("AlreadyConnected", alreadyConnected);
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}

			CCommReply result;
			try
			{
				if (!alreadyConnected)
				{
					this.openClient();
				}
				long timeOutSequence = this.getSadfsqConfig().getTimeOutSequence();
				long timeOutReply = this.getSadfsqConfig().getTimeOutReply();
				int bufferSize = this.getSadfsqConfig().getBufferSize();
				// The activity listener given at construction, possibly null, goes to the get
				// sequence along with the buffer size used for transfer.
				CSequenceSadfsqFileGet cseqSadfsqFileGet = new CSequenceSadfsqFileGet(this.pTracer, this, this.pConnClient, timeOutSequence, timeOutReply, this.getActivityListner(), bufferSize);
				result = cseqSadfsqFileGet.runSequence(this.getSadfsqConfig().getSecuredConnectionMode(),
					this.getSadfsqConfig().getOsUser(),
					this.getSadfsqConfig().getOsPass(), aSadFsqFile, aDestFilePath);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				// A failure produces code 320 with the label shown, marked not OK with the
				// exception.
				result = new CSadfsqReply(320, "SADFSQ_SLBF");
				result.setStatusNOTOK(e);
			}
			if (!alreadyConnected)
			{
				this.closeClient();
			}
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer replyTraceBuffer = this.pTracer.popTraceBuffer();
				replyTraceBuffer.appendMethodName("askGetFile");
				replyTraceBuffer.append(result.toStringDescr());
				this.pTracer.trace(this, 1, replyTraceBuffer);
				this.pTracer.pushTraceBuffer(replyTraceBuffer);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(813)]
		public virtual CCommReply askPutFile(CSadFsqFile aSadFsqFile, string aFilePathToPut)
		{
			// Wraps the local path in a java.io.File and calls the private overload with a null
			// buffer, so the file variant is used.
			return this.askPutFile(aSadFsqFile, new File(aFilePathToPut), null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(559)]
		public virtual CCommReply askGetSize(string aX3Folder, string aFilePath, string aFileName, string aFileExt)
		{
			// Builds the remote file descriptor from four parts and then uses the default size
			// reply.
			return this.askGetSize(new CSadFsqFile(aX3Folder, aFilePath, aFileName, aFileExt));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(645)]
		public virtual CCommReply askGetStamp(string aX3Folder, string aFilePath, string aFileName, string aFileExt)
		{
			// Builds the remote file descriptor from four parts and then uses the default stamp
			// reply.
			return this.askGetStamp(new CSadFsqFile(aX3Folder, aFilePath, aFileName, aFileExt));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(470)]
		public virtual CCommReply askGetPath(string aX3Folder, string aFilePath, string aFileName, string aFileExt)
		{
			// Builds the remote file descriptor from four parts for the path query.
			return this.askGetPath(new CSadFsqFile(aX3Folder, aFilePath, aFileName, aFileExt));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			120,
			130,
			240,
			35,
			232,
			95,
			136,
			141,
			110,
			109,
			104,
			115,
			122,
			111,
			237,
			71,
			150,
			111,
			109,
			104,
			109,
			111,
			205,
			140
		})]
		public CSadfsqClient(ITracer aTracer, CSadfsqConfig aSadfsqConfig, ISadfsqActivityListner aActivityListner)
			: base(aTracer, aSadfsqConfig, ILornetroClient.ETypeClient.sadfsq)
		{
			// Setup runs in a fixed order: activity listener, resources in the session language,
			// then the constructor trace through the incoming tracer.
			this.pSadfsqResources = null;
			this.setActivityListner(aActivityListner);
			this.initSadfsqResources(aSadfsqConfig.getSessionLang());
			if (this.pTracer.isTraceCallsOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				// The trace records the remote protocol number and whether level 10 passes the
				// filter.
				cTraceBuffer.appendDescr(CCommClientBase.LIB_PROTOCOLNUM, this.getRemoteProtocolNum());
				cTraceBuffer.appendDescr("traceLevelBuffer", this.pTracer.traceLevelFilter(10));
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// When neither the tracer's debug mode nor the configuration's trace switch is on, a
			// final message goes out through the old tracer. pTracer is then replaced by the null
			// tracer, and nothing this client does afterwards is traced.
			if (!this.pTracer.isTraceDebugOn() && !aSadfsqConfig.getTraceOn())
			{
				if (this.pTracer.traceLevelFilter(1))
				{
					CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
					cTraceBuffer.appendConstructorName();
					cTraceBuffer.append("module trace disabled.");
					this.pTracer.trace(this, 1, cTraceBuffer);
					this.pTracer.pushTraceBuffer(cTraceBuffer);
				}
				this.pTracer = CTracerNull.getInstance();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(481)]
		public virtual CCommReply askGetSize(CSadFsqFile aSadFsqFile)
		{
			// The default size reply carries code 330 and the label shown, the same seed
			// askGetStamp uses.
			return this.askGetSize(aSadFsqFile, new CSadfsqReply(330, "SADFSQ_TPRM"));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(718)]
		public virtual CCommReply askPutFile(CSadFsqFile aSadFsqFile, File aFileToPut)
		{
			// Sends the given local file; the buffer argument stays null.
			return this.askPutFile(aSadFsqFile, aFileToPut, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1156)]
		public virtual string getServerInfos()
		{
			// Server information comes straight from the configuration, not from the remote side.
			return this.getSadfsqConfig().getServerInfos();
		}

		// Chains to the main constructor with no activity listener, so the transfer sequences
		// receive null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			123,
			130,
			108
		})]
		public CSadfsqClient(ITracer aTracer, CSadfsqConfig aSadfsqConfig)
			: this(aTracer, aSadfsqConfig, null)
		{
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			84,
			98,
			104
		})]
		internal virtual void setActivityListner(ISadfsqActivityListner aActivityListner)
		{
			// Called from the constructor; the listener is read at each transfer through
			// getActivityListner.
			this.pActivityListner = aActivityListner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			107,
			98,
			109
		})]
		private void initSadfsqResources(string aLang)
		{
			// Resources are loaded once per client, in the configuration's session language, and
			// later serve getClientInfos.
			this.pSadfsqResources = new CSadfsqResources(aLang);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			140,
			98,
			127,
			3,
			98
		})]
		public virtual string cryptPassword(string aPassword)
		{
			string result;
			try
			{
				// Errors are not thrown to the caller: on a mapped exception the method returns
				// the exception message instead of the encrypted text, so callers always get a
				// string.
				result = CCrypton.X3Crypt(aPassword);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				result = e.getMessage();
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			93,
			66,
			113,
			109,
			109,
			127,
			2,
			120,
			120,
			111,
			173,
			199,
			116,
			255,
			6,
			69,
			183,
			141,
			191,
			4,
			3,
			98,
			147
		})]
		private void openClient()
		{
			// Traces host, port and configured protocol number when call tracing is on.
			if (this.pTracer.isTraceCallsOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("openClient");
				cTraceBuffer.appendDescr("Host", this.getSadfsqConfig().getHost());
				cTraceBuffer.appendDescr("Port", this.getSadfsqConfig().getPort());
				cTraceBuffer.appendDescr("ConfigProtocolNum", this.getSadfsqConfig().getConfigProtocolNum());
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// Any earlier connection is ended first and the connected flag cleared, so the
			// connection built below is the only one this client holds.
			this.closeClient();
			// The usage tag passed here equals USAGE_CLI_SADFSQ.
			this.pConnClient = new CConnClientBinary(this.pTracer, this.getSadfsqConfig(), this.getSadfsqConfig().getHost(), this.getSadfsqConfig().getPort(), "CliSadfsq");
			this.pConnClient.setRemoteProtocolNum(this.getSadfsqConfig().getConfigProtocolNum());
			// The client is registered as listener before open, so exceptions raised by the
			// connection reach listenException.
			this.pConnClient.setExceptionListner(this);
			try
			{
				// An open failure is rethrown as a CCommException with CANT_OPEN and the original
				// message. Each ask method's catch then turns it into a failed reply.
				this.pConnClient.open();
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				string message = e.getMessage();
				throw new CCommException(CCommException.CANT_OPEN, message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			172,
			130,
			107
		})]
		private void closeClient()
		{
			// An ordinary close passes false and no exception, so memoCloseException receives
			// null.
			this.closeClient(false, null);
		}

		[global::IKVM.Attributes.LineNumberTable(1111)]
		internal virtual ISadfsqActivityListner getActivityListner()
		{
			// Returns the listener set at construction, which may be null.
			return this.pActivityListner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			50,
			66,
			127,
			10,
			98,
			141,
			109
		})]
		public virtual CCommReply askGetFile(string aRemoteFileDescriber, string aDestFilePath)
		{
			// The inner askGetFile already converts its own failures, so this catch covers what
			// escapes it, such as the CSadFsqFile constructor. The result is then code 320 with
			// the exception in its messages.
			CCommReply result;
			try
			{
				result = this.askGetFile(new CSadFsqFile(aRemoteFileDescriber), aDestFilePath);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				result = new CCommReply(320, 0);
				result.getMessages().addException(e);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(403)]
		public virtual CCommReply askGetFile(string aX3Folder, string aFilePath, string aFileName, string aFileExt, string aDestFilePath)
		{
			// Builds the descriptor from four parts and keeps the destination path, which may be
			// null.
			return this.askGetFile(new CSadFsqFile(aX3Folder, aFilePath, aFileName, aFileExt), aDestFilePath);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			40,
			98,
			136,
			114,
			109,
			109,
			127,
			2,
			127,
			8,
			124,
			110,
			111,
			237,
			69,
			100,
			167,
			116,
			156,
			115,
			50,
			byte.MaxValue,
			1,
			70,
			227,
			61,
			99,
			109,
			174,
			100,
			199,
			111,
			110,
			110,
			111,
			112,
			174
		})]
		public virtual CCommReply askGetPath(CSadFsqFile aSadFsqFile)
		{
			// Follows the same connection pattern as the other ask methods; no buffer size or
			// listener is needed for a path query.
			bool alreadyConnected = this.isServerConnected();
			CTraceBuffer cTraceBuffer;
			if (this.pTracer.traceLevelFilter(1))
			{
				cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askGetPath");
				cTraceBuffer.appendDescr("User", this.getSadfsqConfig().getOsUser());
				cTraceBuffer.appendDescr("Pass", "******");
				cTraceBuffer.appendDescr("File", aSadFsqFile.toStringDescr());
				cTraceBuffer.appendDescr("AlreadyConnected", alreadyConnected);
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			CCommReply result;
			try
			{
				if (!alreadyConnected)
				{
					this.openClient();
				}
				CSequenceSadfsqFilePath cseqSadfsqFilePath = new CSequenceSadfsqFilePath(this.pTracer, this, this.pConnClient, this.getSadfsqConfig().getTimeOutSequence(), 
					this.getSadfsqConfig().getTimeOutReply());

				result = cseqSadfsqFilePath.runSequence(this.getSadfsqConfig().getSecuredConnectionMode(),
					this.getSadfsqConfig().getOsUser(),
					this.getSadfsqConfig().getOsPass(), aSadFsqFile);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				// A failure becomes a plain CCommReply with code 312 and the exception in its
				// messages.
				result = new CCommReply(312, 0);
				result.getMessages().addException(e);
			}
			if (!alreadyConnected)
			{
				this.closeClient();
			}
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer replyTraceBuffer = this.pTracer.popTraceBuffer();
				replyTraceBuffer.appendMethodName("askGetPath");
				replyTraceBuffer.append(result.toStringDescr());
				this.pTracer.trace(this, 1, replyTraceBuffer);
				this.pTracer.pushTraceBuffer(replyTraceBuffer);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			19,
			162,
			136,
			114,
			109,
			109,
			127,
			2,
			127,
			8,
			124,
			110,
			111,
			237,
			70,
			100,
			167,
			116,
			113,
			108,
			115,
			52,
			byte.MaxValue,
			1,
			72,
			227,
			60,
			99,
			145,
			174,
			100,
			199,
			111,
			110,
			110,
			111,
			112,
			174
		})]
		public virtual CCommReply askGetSize(CSadFsqFile aSadFsqFile, CSadfsqReply aSadfsqReply)
		{
			// The caller's reply object is passed into the sequence to be filled, which lets
			// askGetSize and askGetStamp share one sequence class.
			bool alreadyConnected = this.isServerConnected();
			CTraceBuffer cTraceBuffer;
			if (this.pTracer.traceLevelFilter(1))
			{
				cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askGetSize");
				cTraceBuffer.appendDescr("User", this.getSadfsqConfig().getOsUser());
				cTraceBuffer.appendDescr("Pass", "******");
				cTraceBuffer.appendDescr("File", aSadFsqFile.toStringDescr());
				cTraceBuffer.appendDescr("AlreadyConnected", alreadyConnected);
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			CCommReply result;
			try
			{
				if (!alreadyConnected)
				{
					this.openClient();
				}
				// The same info sequence serves askGetStamp. The selector argument picks the
				// query: 8 here, 10 there.
				CSequenceSadfsqFileInfos sadfsqSeqPassive = new CSequenceSadfsqFileInfos(this.pTracer, this, this.pConnClient, this.getSadfsqConfig().getTimeOutSequence(), this.getSadfsqConfig().getTimeOutReply());
				result = sadfsqSeqPassive.runSequence(this.getSadfsqConfig().getSecuredConnectionMode(),
					this.getSadfsqConfig().getOsUser(), this.getSadfsqConfig().getOsPass(), aSadFsqFile, 8, aSadfsqReply);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				// On failure a fresh 330 reply is returned, and the caller's aSadfsqReply is not
				// the object handed back.
				result = new CSadfsqReply(330, "SADFSQ_TPRM");
				result.setStatusNOTOK(e);
			}
			if (!alreadyConnected)
			{
				this.closeClient();
			}
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer replyTraceBuffer = this.pTracer.popTraceBuffer();
				replyTraceBuffer.appendMethodName("askGetSize");
				replyTraceBuffer.append(result.toStringDescr());
				this.pTracer.trace(this, 1, replyTraceBuffer);
				this.pTracer.pushTraceBuffer(replyTraceBuffer);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			252,
			98,
			136,
			114,
			109,
			109,
			127,
			2,
			127,
			8,
			124,
			110,
			111,
			205,
			100,
			167,
			116,
			113,
			108,
			110,
			58,
			byte.MaxValue,
			5,
			70,
			3,
			99,
			169,
			100,
			199,
			111,
			110,
			110,
			106,
			112,
			174
		})]
		public virtual CCommReply askGetStamp(CSadFsqFile aSadFsqFile, CSadfsqReply wReply)
		{
			// Unlike askGetSize, wReply itself is reassigned to whatever the sequence returns. On
			// failure, whichever object wReply then holds is marked not OK and returned.
			bool alreadyConnected = this.isServerConnected();
			CTraceBuffer cTraceBuffer;
			if (this.pTracer.traceLevelFilter(1))
			{
				cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askGetStamp");
				cTraceBuffer.appendDescr("User", this.getSadfsqConfig().getOsUser());
				cTraceBuffer.appendDescr("Pass", "******");
				cTraceBuffer.appendDescr("File", aSadFsqFile.toStringDescr());
				cTraceBuffer.appendDescr("AlreadyConnected", alreadyConnected);
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}

			try
			{
				if (!alreadyConnected)
				{
					this.openClient();
				}
				CSequenceSadfsqFileInfos cseqSadfsqFileInfos = new CSequenceSadfsqFileInfos(this.pTracer, this, this.pConnClient, this.getSadfsqConfig().getTimeOutSequence(), this.getSadfsqConfig().getTimeOutReply());
				// The sequence result is cast to CSadfsqReply, so it must be a subtype of it for
				// this assignment to succeed.
				wReply = (CSadfsqReply)cseqSadfsqFileInfos.runSequence(this.getSadfsqConfig().getSecuredConnectionMode(),
					this.getSadfsqConfig().getOsUser(), 
					this.getSadfsqConfig().getOsPass(), aSadFsqFile, 10, wReply);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				((CCommReply)wReply).setStatusNOTOK(e);
			}

			if (!alreadyConnected)
			{
				this.closeClient();
			}
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer replyTraceBuffer = this.pTracer.popTraceBuffer();
				replyTraceBuffer.appendMethodName("askGetStamp");
				// The reply adds its own description to the trace buffer instead of going through
				// toStringDescr.
				wReply.addDescrInTB(replyTraceBuffer);
				this.pTracer.trace(this, 1, replyTraceBuffer);
				this.pTracer.pushTraceBuffer(replyTraceBuffer);
			}
			return wReply;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(570)]
		public virtual CCommReply askGetStamp(CSadFsqFile aSadFsqFile)
		{
			// Seeds the stamp query with the same default reply as the size query, code 330 and
			// the label shown.
			return this.askGetStamp(aSadFsqFile, new CSadfsqReply(330, "SADFSQ_TPRM"));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			214,
			162,
			136,
			113,
			109,
			109,
			127,
			2,
			127,
			8,
			124,
			100,
			124,
			149,
			110,
			34,
			167,
			110,
			111,
			237,
			70,
			108,
			111,
			39,
			135,
			141,
			100,
			199,
			173,
			116,
			119,
			110,
			116,
			52,
			byte.MaxValue,
			2,
			72,
			227,
			60,
			99,
			146,
			175,
			100,
			199,
			111,
			110,
			110,
			112,
			112,
			174
		})]
		private CCommReply askPutFile(CSadFsqFile aSadFsqFile, File aFileToPut, byte[] aBufferToPut)
		{
			// Exactly one of aFileToPut and aBufferToPut carries the data: public overloads pass a
			// File with a null buffer, or a null File with a buffer. The request trace logs the
			// file path and whether it exists, or else the buffer length, with -1 for a null
			// buffer.
			bool alreadyConnected = this.isServerConnected();
			CTraceBuffer cTraceBuffer;
			if (this.pTracer.isTraceCallsOn())
			{
				cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askPutFile");
				cTraceBuffer.appendDescr("User", this.getSadfsqConfig().getOsUser());
				cTraceBuffer.appendDescr("Pass", "******");
				cTraceBuffer.appendDescr("File", aSadFsqFile.toStringDescr());
				if (aFileToPut != null)
				{
					cTraceBuffer.appendDescr("FileToPut", aFileToPut.getAbsolutePath());
					cTraceBuffer.appendDescr("FileToPut", aFileToPut.exists());
				}
				else
				{
					cTraceBuffer.appendDescr("BufferToPut.length", (aBufferToPut != null) ? aBufferToPut.Length : (-1));
				}
				cTraceBuffer.appendDescr("AlreadyConnected", alreadyConnected);
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			CCommReply result;
			try
			{
				// A missing local file fails before any connection is opened. For example, a
				// missing /tmp/a.dat throws "The file [/tmp/a.dat] doesn't exist.", which the
				// catch below turns into a 310 reply.
				if (aFileToPut != null && !aFileToPut.exists())
				{
					string message = java.lang.String.format("The file [%s] doesn't exist.", new object[] { aFileToPut.getAbsolutePath() });
					throw new java.lang.Exception(message);
				}
				if (!alreadyConnected)
				{
					this.openClient();
				}
				// The buffer size and the activity listener let the put sequence send data and
				// report progress.
				int bufferSize = this.getSadfsqConfig().getBufferSize();
				CSequenceSadfsqFilePut cseqSadfsqFilePut = new CSequenceSadfsqFilePut(this.pTracer, this, this.pConnClient, 
					this.getSadfsqConfig().getTimeOutSequence(), this.getSadfsqConfig().getTimeOutReply(), this.getActivityListner(), bufferSize);

				result = cseqSadfsqFilePut.runSequence(this.getSadfsqConfig().getSecuredConnectionMode(),
					this.getSadfsqConfig().getOsUser(),
					this.getSadfsqConfig().getOsPass(), aSadFsqFile, aFileToPut, aBufferToPut);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				// Every mapped failure in this method, including the missing-file check, yields
				// code 310 with the label shown.
				result = new CSadfsqReply(310, "SADFSQ_TOUF");
				result.setStatusNOTOK(e);
			}
			// Runs even when the missing-file check threw before anything was opened; closeClient
			// then only clears the connected flag.
			if (!alreadyConnected)
			{
				this.closeClient();
			}
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer replyTraceBuffer = this.pTracer.popTraceBuffer();
				replyTraceBuffer.appendMethodName("askPutFile");
				replyTraceBuffer.append(result.toStringDescr());
				this.pTracer.trace(this, 1, replyTraceBuffer);
				this.pTracer.pushTraceBuffer(replyTraceBuffer);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(706)]
		public virtual CCommReply askPutFile(CSadFsqFile aSadFsqFile, byte[] aBuffertoPut)
		{
			// Sends an in-memory buffer; the File argument is null.
			return this.askPutFile(aSadFsqFile, null, aBuffertoPut);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			188,
			130,
			127,
			10,
			98,
			109,
			109
		})]
		public virtual CCommReply askPutFile(string aFilePath, File aFileToPut)
		{
			CCommReply result;
			try
			{
				// Failures escaping the inner call, for instance from building the CSadFsqFile,
				// become code 310 with the exception in messages.
				result = this.askPutFile(new CSadFsqFile(aFilePath), aFileToPut);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				result = new CCommReply(310, 0);
				result.getMessages().addException(e);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			192,
			98,
			127,
			10,
			98,
			109,
			109
		})]
		public virtual CCommReply askPutFile(string aFilePath, byte[] aBuffer)
		{
			CCommReply result;
			try
			{
				// Failures escaping the inner call, for instance from building the CSadFsqFile,
				// become code 310 with the exception in messages.
				result = this.askPutFile(new CSadFsqFile(aFilePath), aBuffer);
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				result = new CCommReply(310, 0);
				result.getMessages().addException(e);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			169,
			65,
			67,
			168,
			114,
			109,
			109,
			110,
			121,
			127,
			7,
			115,
			111,
			205,
			105,
			110,
			141,
			136,
			105
		})]
		protected internal override void closeClient(bool aFromSameThread, CCommException aCloseException)
		{
			// aFromSameThread is true only when called from listenCCommException. It is passed on
			// to the connection's end().
			// The close exception is recorded before anything is torn down, so hasCloseException()
			// already reflects it in the trace below.
			this.memoCloseException(aCloseException);
			if (this.pTracer.traceLevelFilter(5))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName(CCommClientBase.LIB_METHOD_CLOSE_CLI);
				cTraceBuffer.appendDescr(CCommClientBase.LIB_FROM_SAME_THREAD, aFromSameThread);
				cTraceBuffer.appendDescr("client exists", this.pConnClient != null);
				cTraceBuffer.appendDescr("client opened", this.pConnClient != null && this.pConnClient.hasSocket());
				cTraceBuffer.appendDescr(CCommClientBase.LIB_HAS_CLOSE_EXCEP, this.hasCloseException());
				this.pTracer.trace(this, 5, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			// end is called only when a socket exists, but the reference is dropped in every case,
			// so the next openClient builds a new connection.
			if (this.pConnClient != null)
			{
				if (this.pConnClient.hasSocket())
				{
					this.pConnClient.end(aFromSameThread);
				}
				this.pConnClient = null;
			}
			// The flag is cleared even when no connection existed, so repeated closes do no harm.
			this.setServerNotConnected();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			158,
			98,
			104,
			141,
			111,
			109,
			109,
			124,
			110,
			111,
			205,
			131,
			100,
			103,
			253,
			69,
			135,
			135,
			121,
			114,
			108,
			105,
			52,
			173,
			251,
			69,
			223,
			7,
			3,
			99,
			201,
			105,
			137,
			109,
			209,
			111,
			110,
			110,
			116,
			111,
			112,
			174
		})]
		public virtual CCommReply connect(CSadfsqReply wReply)
		{
			// Connecting twice is refused: an open session produces a not-OK reply with
			// SADFSQ_BAD_STATE and is left open.
			bool alreadyConnected = this.isServerConnected();
			CCommConfig.SECURITY_MODE secured = this.getSadfsqConfig().getSecuredConnectionMode();
			CTraceBuffer buf;
			if (this.pTracer.traceLevelFilter(1))
			{
				buf = this.pTracer.popTraceBuffer();
				buf.appendMethodName("connect");
				buf.appendDescr("SecureConnexion", secured.toString());
				buf.appendDescr("AlreadyConnected", alreadyConnected);
				this.pTracer.trace(this, 1, buf);
				this.pTracer.pushTraceBuffer(buf);
			}
			CSequenceSadfsqConnect cseq = null;
			if (alreadyConnected)
			{
				wReply.setStatusNOTOK();
				wReply.getMessages().addException(new CCommException(CCommException.SADFSQ_BAD_STATE, "The SadFsqClient is already opened."));
			}
			else
			{
				// Clears the close exception left by an earlier session before a new one starts,
				// so hasCloseException reflects only this session.
				this.razCloseException();
				try
				{
					this.openClient();
					cseq = new CSequenceSadfsqConnect(this.pTracer, this, this.pConnClient, this.getSadfsqConfig().getTimeOutSequence(), this.getSadfsqConfig().getTimeOutReply(), this.getActivityListner());
					// Runs the connect sequence with selector 9 and the OS credentials. The
					// returned reply replaces wReply.
					wReply = (CSadfsqReply)cseq.runSequence(secured, this.getSadfsqConfig().getOsUser(), this.getSadfsqConfig().getOsPass(), 9, wReply);
					// The session counts as connected only when the reply is OK and the sequence
					// reports the server launched. The server PID is stored either way.
					this.setServerConnected(wReply.isOk() && cseq.isServerLaunched());
					this.setServerPID(cseq.getPID());
				}
				catch (System.Exception ex)
				{
					java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (e == null)
					{
						throw;
					}
					((CCommReply)wReply).setStatusNOTOK(e);
				}
			}
			// Any failure closes the socket, except an "already connected" refusal, which leaves
			// the existing session open.
			if (!wReply.isOk())
			{
				if (!alreadyConnected)
				{
					this.closeClient();
				}
			}
			else
			{
				// cseq is never null here: an OK reply is only reachable after runSequence
				// returned in the else branch, because the refusal and the catch both mark the
				// reply not OK. The connected flag follows isServerLaunched, and a technical
				// message is added.
				this.setServerConnected(cseq.isServerLaunched());
				wReply.getMessages().addMessageTechnic("connected.");
			}
			// The final trace shows the resulting connected flag together with the reply.
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("connect");
				cTraceBuffer.appendDescr("isServerConnected", this.isServerConnected());
				cTraceBuffer.append(((CCommReply)wReply).toStringDescr());
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			return wReply;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			133,
			130,
			136,
			111,
			109,
			109,
			110,
			111,
			205,
			100,
			103,
			218,
			167
		})]
		public virtual CCommReply deconnect(CSadfsqReply aReply)
		{
			// Only an open session can be ended. Otherwise the given reply is marked not OK with
			// SADFSQ_BAD_STATE.
			bool connected = this.isServerConnected();
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("deconnect");
				cTraceBuffer.appendDescr("isConnected", connected);
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
			if (!connected)
			{
				aReply.setStatusNOTOK();
				aReply.getMessages().addException(new CCommException(CCommException.SADFSQ_BAD_STATE, "The SadFsqClient must be connected."));
			}
			else
			{
				// Closing does not change the reply, so the caller's object comes back in whatever
				// state it was passed in.
				this.closeClient();
			}
			return aReply;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			102,
			130,
			107,
			137
		})]
		private bool listenCCommException(CCommException e)
		{
			// Only a remote socket close tears the connection down. It passes true as
			// aFromSameThread and stores the exception for hasCloseException. The method returns
			// true for every CCommException, whether it acted or not.
			if (e.getWhy() == CCommException.WHY_ERR_REMOTE_SOCKET_CLOSE)
			{
				this.closeClient(true, e);
			}
			return true;
		}

		// Uses the null tracer, so nothing is traced, and no activity listener.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			126,
			162,
			143
		})]
		public CSadfsqClient(CSadfsqConfig aConfig)
			: this(CTracerNull.getInstance(), aConfig)
		{
		}

		// Building the configuration from properties can throw CCommException to the caller.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			109,
			66,
			113
		})]
		public CSadfsqClient(ITracer aTracer, Properties aParams)
			: this(aTracer, new CSadfsqConfig(aTracer, aParams))
		{
		}

		// Building the configuration from a parameter string can throw CCommException to the
		// caller.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			107,
			162,
			113
		})]
		public CSadfsqClient(ITracer aTracer, string aParamConfig)
			: this(aTracer, new CSadfsqConfig(aTracer, aParamConfig))
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			92,
			98,
			127,
			9,
			98,
			141,
			109
		})]
		public virtual CCommReply askDelFile(string aFilePath)
		{
			// Errors escaping the inner call, such as from building the CSadFsqFile, become code
			// 320 with the exception in messages.
			CCommReply result;
			try
			{
				result = this.askDelFile(new CSadFsqFile(aFilePath));
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				result = new CCommReply(320, 0);
				result.getMessages().addException(e);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(275)]
		public virtual CCommReply askGetFile(CSadFsqFile aSadFsqFile)
		{
			// A null destination path is forwarded to the full askGetFile.
			return this.askGetFile(aSadFsqFile, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(356)]
		[System.Obsolete]
		[Deprecated]
		public virtual CCommReply askGetFile(string aRemoteFileDescriber)
		{
			// Obsolete overload that still works, forwarding with a null destination through the
			// descriptor overload and its catch.
			return this.askGetFile(aRemoteFileDescriber, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(388)]
		public virtual CCommReply askGetFile(string aX3Folder, string aFilePath, string aFileName, string aFileExt)
		{
			// Forwards with a null destination path.
			return this.askGetFile(aX3Folder, aFilePath, aFileName, aFileExt, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			28,
			130,
			127,
			9,
			98,
			141,
			109
		})]
		public virtual CCommReply askGetPath(string aFilePath)
		{
			// Errors escaping the inner call become code 312 with the exception in messages.
			CCommReply result;
			try
			{
				result = this.askGetPath(new CSadFsqFile(aFilePath));
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				result = new CCommReply(312, 0);
				result.getMessages().addException(e);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			6,
			162,
			127,
			9,
			98,
			141,
			109
		})]
		public virtual CCommReply askGetSize(string aFilePath)
		{
			// Errors escaping the inner call become code 330 with the exception in messages.
			CCommReply result;
			try
			{
				result = this.askGetSize(new CSadFsqFile(aFilePath));
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				result = new CCommReply(330, 0);
				result.getMessages().addException(e);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			240,
			98,
			127,
			9,
			98,
			141,
			109
		})]
		public virtual CCommReply askGetStamp(string aFilePath)
		{
			// Errors escaping the inner call become code 330 with the exception in messages.
			CCommReply result;
			try
			{
				result = this.askGetStamp(new CSadFsqFile(aFilePath));
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (e == null)
				{
					throw;
				}
				result = new CCommReply(330, 0);
				result.getMessages().addException(e);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
			"java.io.UnsupportedEncodingException"
		})]
		[global::IKVM.Attributes.LineNumberTable(819)]
		public virtual CCommReply askPutFile(CSadFsqFile aSadFsqFile, string aBuffer, string aEncoding)
		{
			// The text is encoded with the named charset before sending. For example, "é" is one
			// byte in ISO-8859-1 and two bytes in UTF-8. An unknown charset throws
			// UnsupportedEncodingException to the caller, because it is raised outside any catch.
			return this.askPutFile(aSadFsqFile, java.lang.String.instancehelper_getBytes(aBuffer, aEncoding));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(851)]
		public virtual CCommReply askPutFile(string aFilePath, string aFilePathToPut)
		{
			// Wraps the local path in a File and goes through the overload that catches descriptor
			// errors.
			return this.askPutFile(aFilePath, new File(aFilePathToPut));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
			"java.io.UnsupportedEncodingException"
		})]
		[global::IKVM.Attributes.LineNumberTable(857)]
		public virtual CCommReply askPutFile(string aFilePath, string aBuffer, string aEncoding)
		{
			// Encoding happens before the inner call, so an unknown charset is thrown to the
			// caller, not returned as a reply.
			return this.askPutFile(aFilePath, java.lang.String.instancehelper_getBytes(aBuffer, aEncoding));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(863)]
		public virtual CCommReply askPutFile(string aX3Folder, string aFilePath, string aFileName, string aFileExt, byte[] aBuffer)
		{
			// Builds the remote descriptor from four parts and sends the buffer.
			return this.askPutFile(new CSadFsqFile(aX3Folder, aFilePath, aFileName, aFileExt), aBuffer);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(898)]
		public virtual CCommReply askPutFile(string aX3Folder, string aFilePath, string aFileName, string aFileExt, string aFilePathToPut)
		{
			// Builds the remote descriptor from four parts and sends the local file named by
			// aFilePathToPut.
			return this.askPutFile(new CSadFsqFile(aX3Folder, aFilePath, aFileName, aFileExt), aFilePathToPut);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1128)]
		public override string getClientInfos()
		{
			// pSadfsqResources is assigned in the constructor, so the label is available once
			// construction completes.
			return this.pSadfsqResources.getLabel("client.infos");
		}

		[global::IKVM.Attributes.LineNumberTable(1146)]
		internal virtual CSadfsqResources getSadfsqResources()
		{
			return this.pSadfsqResources;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(1176)]
		public override bool isVersionGreaterOrEqualThan(int aVersion)
		{
			// Compares against the remote protocol number: with remote 3, asking 2 gives true and
			// asking 4 gives false.
			return this.getRemoteProtocolNum() >= aVersion;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			98,
			66,
			99,
			105,
			142
		})]
		public override bool listenException(System.Exception e)
		{
			// Exceptions that are not a CCommException are reported as not handled (false). Any
			// CCommException goes to listenCCommException, which always answers true.
			bool result = false;
			if (e is CCommException)
			{
				result = this.listenCCommException((CCommException)e);
			}
			return result;
		}

		[global::IKVM.Attributes.Throws(new string[] {
			"com.lornetro.x3.comm.util.CCommException"
		})]
		[global::IKVM.Attributes.LineNumberTable(1210)]
		public override bool listenSegment(CSegment aSegment)
		{
			// Returns false for every segment.
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			158,
			82,
			66,
			106
		})]
		internal virtual void setServerConnected()
		{
			// Marks the session connected without running any sequence.
			this.setServerConnected(true);
		}

		// Charset names suitable for the aEncoding parameter of the string askPutFile overloads.
		public const string ENCODING_ISO_8859_1 = "ISO-8859-1";

		public const string ENCODING_UTF_8 = "UTF-8";

		// These labels match the literal strings used in the closeClient trace.
		internal const string LIB_CLI_EXISTS = "client exists";

		internal const string LIB_CLI_OPENED = "client opened";

		internal const string LIB_METHOD_LCCE = "listenCCommException";

		// Equals the usage tag given to each connection in openClient.
		internal const string USAGE_CLI_SADFSQ = "CliSadfsq";

		// May be null. It is passed to the connect, get and put sequences at each call.
		private ISadfsqActivityListner pActivityListner;

		// Set once in the constructor from the session language and read by getClientInfos and
		// getSadfsqResources.
		private CSadfsqResources pSadfsqResources;
	}
}
