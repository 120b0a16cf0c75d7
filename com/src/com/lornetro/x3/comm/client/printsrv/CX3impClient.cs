/*
 * Drives a print-server session over one client link: connect opens the link, runs a start
 * sequence with the context's OS credentials and marks the server connected only when that
 * sequence reports the server as launched. Each request method then builds a fresh sequence object
 * on the current link, using the configured sequence and reply timeouts. Most failures come back
 * as a not-OK reply carrying a code, a label and the mapped exception, rather than being thrown.
 * The exception is that calls made while not connected throw. deconnect and link-level
 * socket-close events both end in closeClient, which drops the link and clears the connected flag.
 */
using com.lornetro.tracecli;
using com.lornetro.util;
using com.lornetro.x3.comm.protocol;
using com.lornetro.x3.comm.util;
using evtarix.x3.comm.protocol.client;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.lornetro.x3.comm.client.printsrv
{
	public class CX3impClient : CCommClientNode, IExceptionListner
	{
		internal const string USAGE_CLI_X3IMP = "CliX3imp";

		/// <summary>
		/// Set only when connect sees the server launched; deconnect and closeClient leave it as it
		/// is.
		/// </summary>
		protected internal CCommContext pCommContext;

		private CX3ImpResources pX3ImpResources;

		public CX3impClient(ITracer aTracer)
			: this(aTracer, CX3ImpConfig.getDefaultConfig(aTracer))
		{
		}

		public CX3impClient(ITracer aTracer, CX3ImpConfig aX3ImpConfig)
			: base(aTracer, aX3ImpConfig, ILornetroClient.ETypeClient.X3IMP)
		{
			// Resources are loaded before anything else because buildNotConnectedException and
			// getClientInfos read them; the language comes from the session.language config
			// parameter.
			initX3ImpResources(aX3ImpConfig.getStrParam("session.language"));
			if (pTracer.traceLevelFilter(1))
			{
				CTraceBuffer trBuffer = pTracer.popTraceBuffer();
				trBuffer.appendMethodName("create ImpClient");
				trBuffer.appendDescr("host", aX3ImpConfig.getHost());
				trBuffer.appendDescr("port", aX3ImpConfig.getPort());
				pTracer.trace(this, 1, trBuffer);
				pTracer.pushTraceBuffer(trBuffer);
			}
		}

		public virtual CX3ImpReply connect(CCommContext aCommContext)
		{
			bool alreadyConnected = isServerConnected();
			if (pTracer.traceLevelFilter(1))
			{
				CTraceBuffer trBuffer = pTracer.popTraceBuffer();
				trBuffer.appendMethodName("connect");
				trBuffer.appendDescr("AlreadyConnected", alreadyConnected);
				pTracer.trace(this, 1, trBuffer);
				pTracer.pushTraceBuffer(trBuffer);
			}
			CX3ImpReply ret = null;
			CSequenceX3Imp sequenceX3Imp = null;
			// A second connect on a live session runs no sequence and returns a bad-state reply
			// with code 100; the link stays open because the close below is skipped for this case.
			if (alreadyConnected)
			{
				CCommException transError = new CCommException(CCommException.SADFSQ_BAD_STATE, "The SadFsq server must be already opened.");
				ret = new CX3ImpReply(pTracer, 100, "X3IMP_LAUNCH_SERVER", transError);
			}
			else
			{
				razCloseException();
				try
				{
					// openClient closes any earlier link first, so a retry after a failed connect
					// starts clean.
					openClient(aCommContext);
					sequenceX3Imp = new CSequenceX3Imp(pTracer, this, getConnClient(), pCommConfig.getTimeOutSequence(), pCommConfig.getTimeOutReply());
					ret = (CX3ImpReply)sequenceX3Imp.runSequenceStart(aCommContext.getOSUserId(), aCommContext.getOSPassword());
					// Both conditions must hold: an OK reply from a sequence that did not launch
					// the server leaves the flag false and the context unstored, yet the reply
					// itself stays OK.
					int serverLaunched = ((ret.isOk() && sequenceX3Imp.isServerLaunched()) ? 1 : 0);
					setServerConnected(serverLaunched != 0);
					if (serverLaunched != 0)
					{
						pCommContext = aCommContext;
					}
				}
				catch (System.Exception ex)
				{
					// Exceptions that map to a java.lang.Exception become a not-OK reply with code
					// 100; any that map to null are rethrown unchanged.
					Exception e = ByteCodeHelper.MapException<Exception>(ex, default(ByteCodeHelper.MapFlags));
					if (e == null)
					{
						throw;
					}
					ret = new CX3ImpReply(pTracer, 100, "X3IMP_LAUNCH_SERVER", e);
				}
			}
			// Any failed reply, except the already-connected case, closes the link so the next
			// connect starts from a fresh socket.
			if (!ret.isOk())
			{
				if (!alreadyConnected)
				{
					closeClient();
				}
			}
			else
			{
				// Reached only through the else branch, so sequenceX3Imp is set here; the flag is
				// written again from the same launch state.
				setServerConnected(sequenceX3Imp.isServerLaunched());
				ret.getMessages().addMessageTechnic("connect OK.");
			}
			if (pTracer.traceLevelFilter(1))
			{
				CTraceBuffer trBuffer = pTracer.popTraceBuffer();
				trBuffer.appendMethodName("connect");
				trBuffer.appendDescr("isServerConnected", isServerConnected());
				trBuffer.append(ret.toStringDescr());
				pTracer.trace(this, 1, trBuffer);
				pTracer.pushTraceBuffer(trBuffer);
			}
			return ret;
		}

		public virtual CX3ImpReply deconnect()
		{
			CX3ImpReply ret;
			// When not connected, no close sequence is sent and the reply is a plain code-109
			// reply without an exception.
			if (isServerConnected())
			{
				try
				{
					CSequenceX3ImpCLOSE sequenceX3ImpCLOSE = new CSequenceX3ImpCLOSE(pTracer, this, getConnClient(), pCommConfig.getTimeOutSequence(), pCommConfig.getTimeOutReply());
					ret = sequenceX3ImpCLOSE.runSequence();
				}
				catch (System.Exception ex)
				{
					Exception e = ByteCodeHelper.MapException<Exception>(ex, default(ByteCodeHelper.MapFlags));
					if (e == null)
					{
						throw;
					}
					ret = new CX3ImpReply(pTracer, 109, "X3IMP_STOP_SERVER", e);
				}
			}
			else
			{
				ret = new CX3ImpReply(pTracer, 109, "X3IMP_STOP_SERVER");
			}
			// The link is closed whether the close sequence succeeded, failed or was skipped.
			closeClient();
			return ret;
		}

		public virtual CX3ImpReply callGetReportResult(string aJobId, IBytesBuffer aBytesBuffer)
		{
			// Not being connected is thrown as a CANT_SEND exception with a localized message,
			// unlike sequence failures, which come back as replies.
			if (!isServerConnected())
			{
				throw buildNotConnectedException();
			}
			CX3ImpReply ret;
			try
			{
				CSequenceX3ImpGETRESULT sequenceX3ImpGETRESULT = new CSequenceX3ImpGETRESULT(pTracer, this, getConnClient(), pCommConfig.getTimeOutSequence(), pCommConfig.getTimeOutReply());
				ret = sequenceX3ImpGETRESULT.runSequence(aJobId, aBytesBuffer);
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, default(ByteCodeHelper.MapFlags));
				if (e == null)
				{
					throw;
				}
				ret = new CX3ImpReply(pTracer, 1013, "ORDER_X3IMP_GETRESULT ", e);
			}
			// The caller's buffer is closed whatever the sequence outcome, even after an exception
			// reply. A failure to close turns the reply to NOT OK with the close exception.
			try
			{
				aBytesBuffer.close();
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, default(ByteCodeHelper.MapFlags));
				if (e == null)
				{
					throw;
				}
				((CCommReply)ret).setStatusNOTOK(e);
			}
			return ret;
		}

		public virtual CX3ImpReply callGetReportState(string aJobId)
		{
			if (!isServerConnected())
			{
				throw buildNotConnectedException();
			}
			CX3ImpReply ret;
			try
			{
				CSequenceX3ImpGETSTATE sequenceX3ImpGETSTATE = new CSequenceX3ImpGETSTATE(pTracer, this, getConnClient(), pCommConfig.getTimeOutSequence(), pCommConfig.getTimeOutReply());
				ret = sequenceX3ImpGETSTATE.runSequence(aJobId);
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, default(ByteCodeHelper.MapFlags));
				if (e == null)
				{
					throw;
				}
				ret = new CX3ImpReply(pTracer, 1012, "ORDER_X3IMP_GETSTATE ", e);
			}
			return ret;
		}

		public virtual CX3ImpReply callGetUiComputerName()
		{
			if (!isServerConnected())
			{
				throw buildNotConnectedException();
			}
			CX3ImpReply ret;
			try
			{
				CSequenceX3ImpGetUi sequenceX3ImpGetUi = new CSequenceX3ImpGetUi(pTracer, this, getConnClient(), pCommConfig.getTimeOutSequence(), pCommConfig.getTimeOutReply());
				// All GetUi calls share one sequence class and differ only in the code and the
				// text argument; the same code is reused for the failure reply.
				ret = sequenceX3ImpGetUi.runSequence(1002, "ORDER_X3IMP_COMPUTERNAME");
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, default(ByteCodeHelper.MapFlags));
				if (e == null)
				{
					throw;
				}
				ret = new CX3ImpReply(pTracer, 1002, "ORDER_X3IMP_COMPUTERNAME", e);
			}
			return ret;
		}

		public virtual CX3ImpReply callGetUiPing()
		{
			if (!isServerConnected())
			{
				throw buildNotConnectedException();
			}
			CX3ImpReply ret;
			try
			{
				CSequenceX3ImpGetUi sequenceX3ImpGetUi = new CSequenceX3ImpGetUi(pTracer, this, getConnClient(), pCommConfig.getTimeOutSequence(), pCommConfig.getTimeOutReply());
				ret = sequenceX3ImpGetUi.runSequence(1000, "X3IMP_PING");
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, default(ByteCodeHelper.MapFlags));
				if (e == null)
				{
					throw;
				}
				ret = new CX3ImpReply(pTracer, 1000, "X3IMP_PING", e);
			}
			return ret;
		}

		public virtual CX3ImpReply callGetUiVerifyAppli(string aAppli)
		{
			if (!isServerConnected())
			{
				throw buildNotConnectedException();
			}
			CX3ImpReply ret;
			try
			{
				CSequenceX3ImpGetUi sequenceX3ImpGetUi = new CSequenceX3ImpGetUi(pTracer, this, getConnClient(), pCommConfig.getTimeOutSequence(), pCommConfig.getTimeOutReply());
				// Here the caller's application name replaces the fixed label that the other GetUi
				// calls pass, while the failure reply keeps a fixed label.
				ret = sequenceX3ImpGetUi.runSequence(1001, aAppli);
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, default(ByteCodeHelper.MapFlags));
				if (e == null)
				{
					throw;
				}
				ret = new CX3ImpReply(pTracer, 1001, "ORDER_X3IMP_VERIF", e);
			}
			return ret;
		}

		public virtual CX3ImpReply callGetUiVers()
		{
			if (!isServerConnected())
			{
				throw buildNotConnectedException();
			}
			CX3ImpReply ret;
			try
			{
				CSequenceX3ImpGetUi sequenceX3ImpGetUi = new CSequenceX3ImpGetUi(pTracer, this, getConnClient(), pCommConfig.getTimeOutSequence(), pCommConfig.getTimeOutReply());
				ret = sequenceX3ImpGetUi.runSequence(1003, "ORDER_X3IMP_VERS");
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, default(ByteCodeHelper.MapFlags));
				if (e == null)
				{
					throw;
				}
				ret = new CX3ImpReply(pTracer, 1003, "ORDER_X3IMP_VERS", e);
			}
			return ret;
		}

		public virtual CX3ImpReply callGetUiFileVers()
		{
			if (!isServerConnected())
			{
				throw buildNotConnectedException();
			}
			CX3ImpReply ret;
			try
			{
				CSequenceX3ImpGetUi sequenceX3ImpGetUi = new CSequenceX3ImpGetUi(pTracer, this, getConnClient(), pCommConfig.getTimeOutSequence(), pCommConfig.getTimeOutReply());
				ret = sequenceX3ImpGetUi.runSequence(1004, "ORDER_X3IMP_FILEVERS");
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, default(ByteCodeHelper.MapFlags));
				if (e == null)
				{
					throw;
				}
				ret = new CX3ImpReply(pTracer, 1004, "ORDER_X3IMP_FILEVERS", e);
			}
			return ret;
		}

		public virtual CX3ImpReply callNewReport(string aJobId, CReportParams aReportParams)
		{
			// Flattens the report parameters with toStringedList and delegates to the list
			// overload, so both paths share the connection check and error handling.
			return callNewReport(aJobId, aReportParams.toStringedList());
		}

		public virtual CX3ImpReply callNewReport(string aJobId, ArrayList aParams)
		{
			if (!isServerConnected())
			{
				throw buildNotConnectedException();
			}
			CX3ImpReply ret;
			try
			{
				CSequenceX3ImpNEWREPORT sequenceX3ImpNEWREPORT = new CSequenceX3ImpNEWREPORT(pTracer, this, getConnClient(), pCommConfig.getTimeOutSequence(), pCommConfig.getTimeOutReply());
				ret = sequenceX3ImpNEWREPORT.runSequence(aJobId, aParams);
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, default(ByteCodeHelper.MapFlags));
				if (e == null)
				{
					throw;
				}
				ret = new CX3ImpReply(pTracer, 1011, "ORDER_X3IMP_NEWREPORT ", e);
			}
			return ret;
		}

		internal virtual void initX3ImpResources(string aLanguage)
		{
			pX3ImpResources = new CX3ImpResources(aLanguage);
		}

		private CCommException buildNotConnectedException()
		{
			string msg = pX3ImpResources.getMessage("error.not.connected");
			return new CCommException(CCommException.CANT_SEND, msg);
		}

		protected internal override void closeClient(bool aFromSameThread, CCommException aCloseException)
		{
			// The close exception is stored before tracing, so the trace's close-exception flag
			// already reflects this call.
			memoCloseException(aCloseException);
			if (pTracer.traceLevelFilter(5))
			{
				CTraceBuffer trBuffer = pTracer.popTraceBuffer();
				trBuffer.appendMethodName(LIB_METHOD_CLOSE_CLI);
				trBuffer.appendDescr(LIB_FROM_SAME_THREAD, aFromSameThread);
				trBuffer.appendDescr("client exist", hasConnClient());
				trBuffer.appendDescr("client openef", hasConnClient() && getConnClient().hasSocket());
				trBuffer.appendDescr(LIB_HAS_CLOSE_EXCEP, hasCloseException());
				pTracer.trace(this, 5, trBuffer);
				pTracer.pushTraceBuffer(trBuffer);
			}
			// The socket is ended only if one exists; the link object is dropped either way, so
			// hasConnClient is false afterwards.
			if (hasConnClient())
			{
				if (getConnClient().hasSocket())
				{
					getConnClient().end();
				}
				setConnClient(null);
			}
			// Runs even when there was no link, so closing is harmless to repeat.
			setServerNotConnected();
		}

		private void openClient(CCommContext aCommContext)
		{
			if (pTracer.isTraceCallsOn())
			{
				CTraceBuffer trBuffer = pTracer.popTraceBuffer();
				trBuffer.appendMethodName("openClient");
				trBuffer.appendDescr("Host", aCommContext.getServerHostname());
				trBuffer.appendDescr("Port", aCommContext.getServerPort());
				pTracer.trace(this, 1, trBuffer);
				pTracer.pushTraceBuffer(trBuffer);
			}
			closeClient();
			// Each open builds a new link node for the context's host and port; this client
			// registers as its exception listener so socket errors reach listenException.
			setConnClient(new CConnClientNode(pTracer, getX3ImpConfig(), aCommContext.getServerHostname(), aCommContext.getServerPort(), false, "CliX3imp"));
			pConnClient.setExceptionListner(this);
			try
			{
				getConnClient().open();
			}
			catch (System.Exception ex)
			{
				Exception e = ByteCodeHelper.MapException<Exception>(ex, default(ByteCodeHelper.MapFlags));
				if (e == null)
				{
					throw;
				}
				// Any open failure is rethrown as a CANT_OPEN exception with only the original
				// message; connect catches it and turns it into a code-100 reply.
				throw new CCommException(CCommException.CANT_OPEN, e.getMessage());
			}
		}

		private void closeClient()
		{
			// The internal close passes no close exception and marks the call as coming from the
			// same thread.
			closeClient(aFromSameThread: true, null);
		}

		private bool listenCCommException(CCommException e)
		{
			// Only a remote socket close shuts the link down; other CCommException reasons leave
			// it open. Every CCommException is still reported as handled.
			if (e.getWhy() == CCommException.WHY_ERR_REMOTE_SOCKET_CLOSE)
			{
				closeClient(aFromSameThread: true, e);
			}
			return true;
		}

		public virtual CX3ImpConfig getX3ImpConfig()
		{
			// The cast assumes the config given to the base constructor is a CX3ImpConfig, which
			// holds for both constructors here.
			return (CX3ImpConfig)pCommConfig;
		}

		public static string getVersionInString()
		{
			return "version JULIET build 2009";
		}

		public static long getVersionNum()
		{
			return 160L;
		}

		public override string getClientInfos()
		{
			return pX3ImpResources.getLabel("client.infos");
		}

		public override bool listenException(System.Exception e)
		{
			// Exceptions that are not CCommException are reported as not handled.
			bool handled = false;
			if (e is CCommException)
			{
				handled = listenCCommException((CCommException)e);
			}
			return handled;
		}

		public override bool listenSegment(CSegment aSegment)
		{
			// This client handles no incoming segments, so every segment is reported as not
			// handled.
			return false;
		}
	}
}
