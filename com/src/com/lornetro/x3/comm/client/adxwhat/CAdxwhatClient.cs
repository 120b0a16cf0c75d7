/*
 * Runs one information query per call against a remote server. askAdxWhat opens a binary
 * connection to the configured host and port, hands it to a new sequence object together with the
 * configured timeouts and OS credentials, and closes the connection again before returning the
 * reply. Traces go to one of three places: a private channel created from a trace client, a tracer
 * supplied by the caller, or the null tracer. end() releases any connection still held and
 * destroys the private channel if this instance created one. pClientConn is the only connection
 * state and is reset to null by closeClient at the end of each query. Most of the other interface
 * members return null or false, or do nothing.
 */
using com.lornetro.tracecli;
using com.lornetro.util.encoder;
using com.lornetro.x3.comm.util;
using evtarix.x3.comm.protocol;
using evtarix.x3.comm.protocol.client;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

namespace com.lornetro.x3.comm.client.adxwhat
{
	/// <summary>
	/// Client that runs a single information query per call, opening a fresh binary connection for
	/// each query and closing it afterwards; most ICommClient members here are inert.
	/// </summary>
	public class CAdxwhatClient : Object, ICommClient
	{
		/// <summary>
		/// Usage label given to the connection that openClient creates.
		/// </summary>
		internal const string USAGE_CLI_ADXWHAT = "CliAdxWhat";

		/// <summary>
		/// Connection for the query in progress. openClient sets it, and closeClient and end()
		/// clear it.
		/// </summary>
		private com.lornetro.x3.comm.protocol.CConnClientBinary pClientConn;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CAdxwhatConfig pConfig;

		/// <summary>
		/// True only when the trace-client constructor created a channel. end() destroys the
		/// channel only in that case.
		/// </summary>
		private bool pPrivateTracer;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int pRemoteProtocoleNum;

		/// <summary>
		/// Trace client that owns the private channel. The other constructors leave it null.
		/// </summary>
		private CTraceCli pTraceCli;

		private ITracer pTracer;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 126, 66, 233, 43, 104, 236, 71, 232, 78,
			104, 108, 121, 170, 140, 136, 111, 109, 104, 115,
			111, 175
		})]
		public CAdxwhatClient(CTraceCli aTraceCli, CAdxwhatConfig aConfig)
		{
			this.pPrivateTracer = false;
			// Fixed protocol number announced by this client; isVersionGreaterOrEqualThan compares
			// against it.
			this.pRemoteProtocoleNum = 150068;
			this.pTraceCli = null;
			this.pTraceCli = aTraceCli;
			// A private trace channel is created only when both a trace client is given and
			// tracing is enabled in the config; end() later destroys that channel.
			if (aTraceCli != null && aConfig.getTraceOn())
			{
				this.pTracer = aTraceCli.newChanel(aConfig.getTraceName(), aConfig.getTraceLevel());
				this.pPrivateTracer = true;
			}
			else
			{
				this.pTracer = CTracerNull.getInstance();
			}

			this.pConfig = aConfig;
			// Each trace borrows a buffer with popTraceBuffer and returns it with pushTraceBuffer
			// after the trace call. Every traced method in this class uses the same pairing.
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendConstructorName();
				cTraceBuffer.appendDescr("ProtocolNum", this.getRemoteProtocolNum());
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 110, 162, 141, 146, 109, 109, 124, 127, 2,
			127, 8, 120, 119, 111, 237, 72, 103, 127, 16,
			255, 21, 71, 227, 59, 131, 142, 174, 167, 111,
			110, 110, 111, 112, 174
		})]
		public virtual CCommReply askAdxWhat(string aInfoId)
		{
			// The security mode is read once, so the trace and the sequence both see the same
			// value.
			CCommConfig.SECURITY_MODE securedConnectionMode = this.pConfig.getSecuredConnectionMode();
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askAdxWhat");
				cTraceBuffer.appendDescr("ConnectionMode", new string[] { securedConnectionMode.toString() });
				cTraceBuffer.appendDescr("User", new string[] { this.pConfig.getOsUser() });
				// The password is masked in traces and never written in clear.
				cTraceBuffer.appendDescr("Pass", new string[] { "****" });
				cTraceBuffer.appendDescr("Kerberos", this.pConfig.getKerberosMode());
				cTraceBuffer.appendDescr("InfoId", new string[] { aInfoId });
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}

			CCommReply cCommReply;
			// Any failure, whether opening the connection or running the sequence, is turned into
			// a NOT OK reply, so this method returns a reply instead of throwing.
			try
			{
				this.openClient();
				// A new sequence is built for each call because the connection it receives is new
				// each time. The two timeouts come straight from the config.
				CSequenceAdxwhat cSequenceAdxwhat = new CSequenceAdxwhat(this.pTracer, this, this.pClientConn, this.pConfig.getTimeOutSequence(), this.pConfig.getTimeOutReply());
				// The OS password is passed as the config returns it; only the trace masks it.
				cCommReply = cSequenceAdxwhat.runSequence(securedConnectionMode, this.pConfig.getOsUser(), this.pConfig.getOsPass(), aInfoId);
			}
			catch (System.Exception ex)
			{
				System.Exception e = ByteCodeHelper.MapException<System.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// On this path the sequence produced no reply, so the failure reply is built here
				// and carries the mapped exception.
				CAdxwhatReply cAdxwhatReply = new CAdxwhatReply(110, "ADXWHAT_ASK");
				cAdxwhatReply.setStatusNOTOK(e);
				cCommReply = cAdxwhatReply;
			}

			// Runs on both the success path and the failure path, so no connection outlives the
			// call.
			this.closeClient();
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("askAdxWhat");
				// Records the final reply, whether it came from the sequence or from the failure
				// branch.
				cTraceBuffer.append(cCommReply.toStringDescr());
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}

			return cCommReply;
		}

		/// <summary>
		/// Uses the given tracer as it is. pPrivateTracer stays false and pTraceCli stays null, so
		/// end() never destroys a channel for this instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 121, 130, 233, 21, 104, 236, 71, 232, 100,
			104, 136, 111, 109, 104, 115, 111, 175
		})]
		public CAdxwhatClient(ITracer aTracer, CAdxwhatConfig aConfig)
		{
			this.pPrivateTracer = false;
			this.pRemoteProtocoleNum = 150068;
			this.pTraceCli = null;
			this.pTracer = aTracer;
			this.pConfig = aConfig;
			// Skips the constructor trace when level 1 is filtered out.
			if (!this.pTracer.traceLevelFilter(1))
			{
				return;
			}

			CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
			cTraceBuffer.appendConstructorName();
			cTraceBuffer.appendDescr("ProtocolNum", this.getRemoteProtocolNum());
			this.pTracer.trace(this, 1, cTraceBuffer);
			this.pTracer.pushTraceBuffer(cTraceBuffer);
		}

		/// <summary>
		/// Unlike closeClient, which calls end() on the connection only when it has a socket, this
		/// method calls end() on any connection still held. It then destroys the private trace
		/// channel by its configured name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 90, 66, 114, 109, 109, 121, 115, 105, 159,
			2, 111, 237, 69, 105, 108, 168, 105, 153
		})]
		public virtual void end()
		{
			if (this.pTracer.traceLevelFilter(1))
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("end");
				// Logs whether a connection is about to be closed, before the close happens.
				cTraceBuffer.appendDescr("close conn", this.pClientConn != null);
				cTraceBuffer.appendDescr("close tracer", this.pPrivateTracer);
				if (this.pPrivateTracer)
				{
					cTraceBuffer.appendDescr("canal", new string[] { this.pConfig.getTraceName() });
				}

				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}

			if (this.pClientConn != null)
			{
				this.pClientConn.end();
				this.pClientConn = null;
			}

			if (this.pPrivateTracer)
			{
				this.pTraceCli.destroyChanel(this.pConfig.getTraceName());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(263)]
		public virtual int getRemoteProtocolNum()
		{
			return this.pRemoteProtocoleNum;
		}

		/// <summary>
		/// Encrypts with CCrypton.X3Crypt. askAdxWhat does not call this method; it passes
		/// getOsPass to the sequence instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 93, 130, 159, 3, 98 })]
		public virtual string cryptPassword(string aPassword)
		{
			try
			{
				return CCrypton.X3Crypt(aPassword);
			}
			catch (System.Exception ex)
			{
				// Failures that map to a Java exception come back as the exception message in
				// place of the encrypted text; other errors are rethrown.
				java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// An exception with no Java mapping comes back as null and is rethrown unchanged.
				if (e == null)
				{
					throw;
				}

				return e.getMessage();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[]
		{
			159, 56, 162, 113, 109, 109, 127, 2, 120, 111,
			141, 199, 159, 25, 223, 4, 3, 98, 147
		})]
		private void openClient()
		{
			// Uses isTraceCallsOn rather than the level filter, so this trace follows a different
			// switch from the other traces.
			if (this.pTracer.isTraceCallsOn())
			{
				CTraceBuffer cTraceBuffer = this.pTracer.popTraceBuffer();
				cTraceBuffer.appendMethodName("openClient");
				cTraceBuffer.appendDescr("Host", new string[] { this.pConfig.getHost() });
				cTraceBuffer.appendDescr("Port", this.pConfig.getPort());
				this.pTracer.trace(this, 1, cTraceBuffer);
				this.pTracer.pushTraceBuffer(cTraceBuffer);
			}

			// Drops any leftover connection first, so at most one connection is held at a time.
			this.closeClient();
			// The connection object exists here but is not open until open() succeeds. If open()
			// fails, pClientConn still holds the unopened object, and the closeClient call in
			// askAdxWhat clears it.
			this.pClientConn = new com.lornetro.x3.comm.protocol.CConnClientBinary(this.pTracer, this.pConfig, this.pConfig.getHost(), this.pConfig.getPort(), USAGE_CLI_ADXWHAT);
			try
			{
				this.pClientConn.open();
			}
			catch (System.Exception ex)
			{
				java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// As in cryptPassword, exceptions with no Java mapping are rethrown as they are.
				if (e == null)
				{
					throw;
				}

				// Open failures are reported as a CCommException with status 2 and the original
				// message.
				string message = e.getMessage();
				throw new CCommException(CCommException.CANT_OPEN, message);
			}
		}

		/// <summary>
		/// Returns at once when no connection is held, so it is harmless to call after a failed
		/// openClient or twice in a row.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 98, 130, 169, 110, 140, 136 })]
		private void closeClient()
		{
			if (this.pClientConn == null)
			{
				return;
			}

			// A connection that never got a socket is dropped without calling end().
			if (this.pClientConn.hasSocket())
			{
				this.pClientConn.end();
			}

			// Cleared in both branches, so the next openClient starts with no connection.
			this.pClientConn = null;
		}

		/// <summary>
		/// Returns an empty string, because the builder is converted with nothing appended.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 43, 130, 167 })]
		public virtual string toStringDescr()
		{
			StringBuilder stringBuilder = new StringBuilder();
			return stringBuilder.toString();
		}

		/// <summary>
		/// Uses the null tracer, so this instance produces no trace output and creates no private
		/// channel.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 127, 66, 111 })]
		public CAdxwhatClient(CAdxwhatConfig aConfig)
			: this(CTracerNull.getInstance(), aConfig)
		{
		}

		/// <summary>
		/// Builds the config from the properties with the same tracer. A CCommException from
		/// building the config is thrown before this client is constructed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[] { 159, 113, 162, 113 })]
		public CAdxwhatClient(ITracer aTracer, Properties aParams)
			: this(aTracer, new CAdxwhatConfig(aTracer, aParams))
		{
		}

		/// <summary>
		/// Same as the Properties constructor, but parses the config from a parameter string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(new byte[] { 159, 111, 98, 113 })]
		public CAdxwhatClient(ITracer aTracer, string aParamConfig)
			: this(aTracer, new CAdxwhatConfig(aTracer, aParamConfig))
		{
		}

		/// <summary>
		/// Empty body. Like the members below that return null or false, it plays no part in
		/// askAdxWhat.
		/// </summary>
		[LineNumberTable(191)]
		public virtual void closeHangUp()
		{
		}

		[LineNumberTable(235)]
		public virtual IAutomate getAutomate()
		{
			return null;
		}

		[LineNumberTable(241)]
		public virtual CCommConfig getCommConfig()
		{
			return null;
		}

		/// <summary>
		/// Returns the config object itself, so changes made through it affect later queries.
		/// </summary>
		[LineNumberTable(248)]
		internal virtual CAdxwhatConfig getConfig()
		{
			return this.pConfig;
		}

		[LineNumberTable(254)]
		public virtual IConnClient getConnClient()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(273)]
		public virtual string getRemoteProtocolNumSrv()
		{
			// Server-side form of the fixed protocol number.
			return CCommProtocolNum.convertToProtocolNumSrv(this.pTracer, this.getRemoteProtocolNum());
		}

		/// <summary>
		/// Returns null, not the tracer held in pTracer.
		/// </summary>
		[LineNumberTable(279)]
		public virtual ITracer getTracer()
		{
			return null;
		}

		[LineNumberTable(285)]
		public virtual ILornetroClient.ETypeClient getTypeClient()
		{
			return null;
		}

		[LineNumberTable(294)]
		public virtual bool isServerConnected()
		{
			return false;
		}

		/// <summary>
		/// Compares against the fixed number. For example, with 150068 a call with 150000 returns
		/// true and a call with 160000 returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(306)]
		public virtual bool isVersionGreaterOrEqualThan(int aVersion)
		{
			return this.pRemoteProtocoleNum >= aVersion;
		}

		[LineNumberTable(313)]
		public virtual bool isWantEnd()
		{
			return false;
		}

		[LineNumberTable(319)]
		public virtual bool listenException(System.Exception e)
		{
			return false;
		}

		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(325)]
		public virtual bool listenSegment(com.lornetro.x3.comm.protocol.CSegment aSegment)
		{
			return false;
		}

		[LineNumberTable(331)]
		public virtual bool mustTraceThisCommCli()
		{
			return false;
		}

		[LineNumberTable(338)]
		public virtual void noBlockEnd()
		{
		}

		[LineNumberTable(344)]
		public virtual void notifyReceiveReply()
		{
		}

		[LineNumberTable(372)]
		public virtual void setCurrentRequest(CCommRequestSeg currentRequest)
		{
		}

		[LineNumberTable(378)]
		public virtual void setServerNotConnected()
		{
		}

		[LineNumberTable(384)]
		public virtual void setWantEnd(bool aWantEnd)
		{
		}

		/// <summary>
		/// Forwards to toStringDescr, so it also returns an empty string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(393)]
		[System.Obsolete]
		[Deprecated]
		public override string toString()
		{
			return this.toStringDescr();
		}

		[LineNumberTable(408)]
		public virtual void waitForReply()
		{
		}

		/// <summary>
		/// Does nothing with the segment or the wait flag.
		/// </summary>
		[Throws(new string[] { "com.lornetro.x3.comm.util.CCommException" })]
		[LineNumberTable(414)]
		public virtual void writeSegment(com.lornetro.x3.comm.protocol.CSegment aSegment, bool askForWaitReply)
		{
		}
	}
}
