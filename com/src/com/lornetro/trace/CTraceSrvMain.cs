/*
 * Runs a TCP trace server as a daemon thread and routes its own diagnostics. open binds a
 * ServerSocket with a 500 ms accept timeout, starts the thread and waits about one second for run
 * to raise the continue flag. run accepts sockets, opens a CTraceSrvConn for each and keeps it in
 * the connection list, rechecking the flag after every accept; end clears the flag, ends every
 * connection and joins the thread. Mergers are shared and counted by canal: openMergerFile reuses
 * one CTraceMergerFile per merger id, and closeMerger drops it once no canal remains. Diagnostic
 * lines go to the viewer's merger view while a viewer is open, otherwise to the tracer.
 */
using System.Runtime.CompilerServices;
using java.io;
using java.lang;
using java.net;
using java.util;
using IKVM.Attributes;

namespace com.lornetro.trace
{
	[Implements(new string[] {"com.lornetro.trace.ftp.event.StatusListener", "com.lornetro.trace.ftp.event.RemoteFileListListener"})]
	public class CTraceSrvMain : Thread, com.lornetro.trace.ftp.@event.StatusListener, com.lornetro.trace.ftp.@event.RemoteFileListListener
	{
		private ITraceSrvHost pProcessHost;

		// Set by the constructor to the instance most recently built; getMain returns it.
		private static CTraceSrvMain sTraceSrvMain;

		private CTraceConfig pTraceConfig;

		private ServerSocket pServerSocket;

		// Loop flag for run, read and written only through the synchronized getContinue and
		// setContinue; run sets it true and end sets it false.
		private bool pContinue;

		[Signature("Ljava/util/Vector<Lcom/lornetro/trace/CTraceSrvConn;>;")]
		private Vector pConnexions;

		private ITraceTree pTraceTree;

		private ITraceViewer pTraceViewer;

		private CTraceMergerView pTraceMergerView;

		[Signature("Ljava/util/Hashtable<Ljava/lang/String;Lcom/lornetro/trace/CTraceMergerFile;>;")]
		private Hashtable pMergerFiles;

		private com.lornetro.tracecli.ITracer pTracer;

		// True when the last FTP status message began with '2', the FTP positive-completion reply
		// class.
		private bool wpStatusFtp;

		private StringBuilder wpTraceFtp;

		private string wpRemoteFileName;

		private bool wpRemoteFileExist;

		// Time of the last line sent to the viewer, used by execPrint to give each line its
		// elapsed milliseconds.
		private long pLastTraceActionTime;

		[LineNumberTable(713)]
		public virtual com.lornetro.tracecli.ITracer getTracer()
		{
			return pTracer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void printLn(object aObject, int aLevel, string aText)
		{
			// Both printLn overloads route through execPrint as a single line.
			this.execPrint(aObject, aLevel, aText, 1);
		}

		[LineNumberTable(128)]
		internal virtual CTraceConfig getTraceConfig()
		{
			return this.pTraceConfig;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual CTraceMerger openMergerView(string aMergerId, CTraceConfig aTraceConfig)
		{
			StringBuilder stringBuilder = new StringBuilder(".openMergerView\t");
			stringBuilder.append(" MergerId=[").append(aMergerId).append(']');
			this.printLn(this, 1, stringBuilder.toString());
			// Every caller shares the one view merger; each open adds a canal that closeMerger
			// with id "VIEW" removes.
			this.pTraceMergerView.addOneCanal();
			return this.pTraceMergerView;
		}

		[LineNumberTable(new byte[]
		{
			159,
			76,
			66,
			108,
			109,
			119,
			119,
			202,
			111,
			164,
			239,
			73,
			115,
			135,
			107,
			148,
			108,
			109,
			109,
			124,
			120,
			170,
			135,
			142
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual CTraceMergerFile openMergerFile(string aFileId, string aNameSuffix, CTraceConfig aTraceConfig)
		{
			com.lornetro.tracecli.CTraceBuffer cTraceBuffer = new com.lornetro.tracecli.CTraceBuffer(128);
			cTraceBuffer.appendMethodName("openMergerFile");
			cTraceBuffer.appendDescr("FileId", new string[] { aFileId });
			cTraceBuffer.appendDescr("Suffix", new string[] { aNameSuffix });
			this.printLn(this, 1, cTraceBuffer);
			// When the file accepts no multiple instances the suffix is passed as null, so it
			// cannot set the merger id apart and callers share one merger.
			if (!aTraceConfig.getTraceConfigFile(aFileId).acceptMultiple())
			{
				aNameSuffix = null;
			}
			string mergerId = aTraceConfig.getTraceConfigServer().getMergerId(aFileId, aNameSuffix);
			CTraceMergerFile cTraceMergerFile = (CTraceMergerFile)this.pMergerFiles.get(mergerId);
			// The first open of an id creates and stores the merger; later opens reuse the stored
			// one.
			if (cTraceMergerFile == null)
			{
				cTraceMergerFile = new CTraceMergerFile(this, mergerId, aFileId, aTraceConfig);
				this.pMergerFiles.put(cTraceMergerFile.getId(), cTraceMergerFile);
				com.lornetro.tracecli.CTraceBuffer putTraceBuffer = new com.lornetro.tracecli.CTraceBuffer(128);
				putTraceBuffer.appendMethodName("openMergerFile");
				putTraceBuffer.append(" MergerFile put in table");
				putTraceBuffer.appendDescr("MergerId", new string[] { cTraceMergerFile.getId() });
				putTraceBuffer.appendDescr("nbMerger", this.pMergerFiles.size());
				this.printLn(this, 1, putTraceBuffer);
			}
			// Every open, new or reused, adds one canal, balanced by removeOneCanal in
			// closeMergerFile.
			cTraceMergerFile.addOneCanal();
			// The host is told with true on each open and with false in closeMerger.
			this.pProcessHost.listenOpenMergerFile(cTraceMergerFile, true);
			return cTraceMergerFile;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void printLn(object aObject, int aLevel, com.lornetro.tracecli.CTraceBuffer aTB)
		{
			this.execPrint(aObject, aLevel, aTB.toString(), 1);
		}

		[LineNumberTable(new byte[]
		{
			159,
			65,
			98,
			147,
			206,
			115,
			143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void closeMerger(CTraceMerger aMerger)
		{
			// "VIEW" names the shared view merger, which is never removed, only its canal count
			// lowered; any other id must belong to a CTraceMergerFile, since it is cast to one.
			if (aMerger.getId().Equals("VIEW"))
			{
				this.pTraceMergerView.removeOneCanal();
			}
			else
			{
				this.pProcessHost.listenOpenMergerFile((CTraceMergerFile)aMerger, false);
				this.closeMergerFile(aMerger.getId());
			}
		}

		[LineNumberTable(new byte[]
		{
			158,
			246,
			66,
			108,
			127,
			5,
			143,
			105,
			116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void updateTree()
		{
			StringBuilder stringBuilder = new StringBuilder(".updateTree\t");
			stringBuilder.append("NbConnexions=[").append(this.pConnexions.size()).append(']');
			this.printLn(this, 1, stringBuilder.toString());
			if (this.pTraceTree != null)
			{
				// The tree is null after end, so later updates do nothing.
				this.pTraceTree.updateTree(this.pConnexions);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			112,
			98,
			147,
			110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void stopService()
		{
			this.pTracer.trace(this, 1, ".stopService\t");
			this.pProcessHost.stopService();
		}

		[LineNumberTable(new byte[]
		{
			158,
			249,
			98,
			142,
			108,
			127,
			5,
			145
		})]
		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		public virtual void removeConnInList(CTraceSrvConn aConn)
		{
			this.pConnexions.removeElement(aConn);
			StringBuilder stringBuilder = new StringBuilder(".removeConnInList\t");
			stringBuilder.append("NbConnexions=[").append(this.pConnexions.size()).append(']');
			this.printLn(this, 1, stringBuilder.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void closeMergerFile(string aId)
		{
			StringBuilder stringBuilder = new StringBuilder(".closeMergerFile\tbegin");
			stringBuilder.append(" id=[").append(aId).append(']');
			this.printLn(this, 1, stringBuilder.toString());
			CTraceMerger cTraceMerger = (CTraceMerger)this.pMergerFiles.get(aId);
			// An unknown or already removed id is ignored.
			if (cTraceMerger != null)
			{
				cTraceMerger.removeOneCanal();
				// The merger leaves the table only when its last canal is gone, so a later open of
				// the same id builds a fresh one.
				if (!cTraceMerger.hasCanal())
				{
					this.pMergerFiles.remove(aId);
					StringBuilder removeMessage = new StringBuilder();
					removeMessage.append(".closeMergerFile\tremove MergerFile");
					removeMessage.append(" nbMerger=[").append(this.pMergerFiles.size()).append(']');
					this.printLn(this, 1, removeMessage.toString());
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setTimeOut(int aTimeOut)
		{
			this.printLn(this, 9, ".setTimeOut\tbegin");
			try
			{
				// With a timeout, accept in run returns now and then with an
				// InterruptedIOException, letting the loop see a cleared flag; a failure here is
				// only logged.
				this.pServerSocket.setSoTimeout(aTimeOut);
			}
			catch (SocketException ex)
			{
				this.printLn(this, 0, CTraceUtil.formatMess(ex, ".setTimeOut\tSOCKET EXCEPTION"));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void showServerInfos()
		{
			StringBuilder stringBuilder = new StringBuilder(".showServerInfos\tSocket_Server:[Opened]");
			try
			{
				InetAddress localHost = InetAddress.getLocalHost();
				stringBuilder.append('[').append(localHost.toString()).append(']');
				stringBuilder.append('[').append(localHost.getHostName()).append(']');
				stringBuilder.append('[').append(this.Address2string(localHost.getAddress())).append(']');
			}
			catch (UnknownHostException ex)
			{
				stringBuilder.append('[').append(Throwable.instancehelper_toString(ex)).append(']');
			}
			this.printLn(this, 1, stringBuilder.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.Exception"
		})]
		private void waitStarted()
		{
			// Polls the flag every 10 ms for up to 100 tries, about one second; the exception
			// thrown is caught by open, which then returns false.
			int attempts = 0;
			while (true)
			{
				if (this.getContinue())
				{
					return;
				}
				attempts++;
				if (attempts >= 100)
				{
					break;
				}
				this.tempo(10L);
			}
			string message = "The start of the trace server thread is longer than 1 second.";
			throw new Exception(message);
		}

		[LineNumberTable(464)]
		[MethodImpl(MethodImplOptions.Synchronized)]
		private bool getContinue()
		{
			return this.pContinue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void tempo(long aNbMillisecs)
		{
			try
			{
				// An interrupt is swallowed, so the pause may end early.
				Thread.sleep(aNbMillisecs);
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string Address2string(byte[] aAddress)
		{
			StringBuilder stringBuilder = new StringBuilder("[");
			for (int i = 0; i < aAddress.Length; i++)
			{
				// The sbyte cast makes values of 128 and up negative, and adding 256 restores
				// them: 0xC0 becomes -64, then 192. Each byte is followed by a dot, so a four-byte
				// address prints as "[127.0.0.1.]".
				int byteValue = (int)((sbyte)aAddress[i]);
				if (byteValue < 0)
				{
					byteValue = (int)((sbyte)aAddress[i] + 256);
				}
				stringBuilder.append(String.valueOf(byteValue)).append(".");
			}
			stringBuilder.append("]");
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
		{
			159,
			28,
			161,
			67,
			104
		})]
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void setContinue(bool aContinue)
		{
			this.pContinue = aContinue;
		}

		[LineNumberTable(new byte[]
		{
			158,
			251,
			66,
			108,
			127,
			5,
			143,
			111
		})]
		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		private void addConnInList(CTraceSrvConn aConn)
		{
			StringBuilder stringBuilder = new StringBuilder(".addConnInList\t");
			stringBuilder.append("NbConnexions=[").append(this.pConnexions.size()).append(']');
			this.printLn(this, 1, stringBuilder.toString());
			this.pConnexions.addElement(aConn);
		}

		[LineNumberTable(new byte[]
		{
			159,
			14,
			162,
			211,
			254,
			74,
			227,
			56,
			130,
			159,
			21,
			108,
			110,
			212,
			136,
			147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void close()
		{
			// Closing the socket makes a pending accept fail; the socket is set to null even when
			// close throws.
			this.pTracer.trace(this, 1, ".close\tbegin");
			try
			{
				this.pServerSocket.close();
			}
			catch (IOException ex)
			{
				java.lang.System.@out.println("CTraceSrvMain.close: ERR:[" + Throwable.instancehelper_toString(ex) + "]");
				StringBuilder stringBuilder = new StringBuilder(".close\t");
				stringBuilder.append(CException.eToString(ex));
				this.pTracer.trace(this, 1, stringBuilder.toString());
			}
			this.pServerSocket = null;
			this.pTracer.trace(this, 1, ".close\tend");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void execPrint(object aObject, int aLevel, string aText, int aNbLine)
		{
			// The viewer path ignores aLevel; a line from another object is shown only when the
			// viewer shows local trace, and a line it rejects is dropped, not sent to the tracer.
			if (this.pTraceViewer != null && this.pTraceViewer.isOpen())
			{
				if (this.pTraceViewer.getViewLocalTrace() || object.ReferenceEquals(aObject, this))
				{
					long now = java.lang.System.currentTimeMillis();
					// Milliseconds since the previous viewer line, e.g. lines at 1000 and 1250
					// give 250.
					long elapsed = now - this.pLastTraceActionTime;
					this.pLastTraceActionTime = now;
					if (aObject != null)
					{
						aText = CTraceSrvMain.traceFormat(aObject, aText);
					}
					this.pTraceMergerView.addLine("TSERV", 1, now, elapsed, aText, 15, aNbLine);
				}
			}
			else
			{
				// With no viewer, or a closed one, the line goes to the tracer with its level.
				this.pTracer.trace(aObject, aLevel, aText);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string traceFormat(object aObject, string aText)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append('¨');
			if (aObject != null)
			{
				string className = Object.instancehelper_getClass(aObject).getName();
				// Substring from the last dot keeps the dot, so "com.lornetro.trace.CTraceSrvMain"
				// with hash 42 and text "x" gives "¨.CTraceSrvMain_42^^x".
				int dotPos = className.LastIndexOf(".");
				if (dotPos > -1)
				{
					className = className.Substring(startIndex: dotPos);
				}
				stringBuilder.append(className);
				stringBuilder.append('_').append(aObject.GetHashCode());
			}
			else
			{
				stringBuilder.append("(null)");
			}
			stringBuilder.append("^^").append(aText);
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceSrvMain(com.lornetro.tracecli.ITracer aTracer, ITraceSrvHost aProcessHost, string aServerName, ITraceViewer aTraceViewer, ITraceTree aTraceTree, string aXmlConfig)
		{
			this.pServerSocket = null;
			this.pContinue = false;
			this.pConnexions = new Vector();
			this.pMergerFiles = new Hashtable();
			this.wpStatusFtp = false;
			this.wpTraceFtp = null;
			this.wpRemoteFileName = null;
			this.wpRemoteFileExist = false;
			this.pLastTraceActionTime = java.lang.System.currentTimeMillis();
			// A daemon thread does not keep the process alive; nanoTime gives each server thread
			// its own name.
			this.setDaemon(true);
			this.setName("TraceServer_" + java.lang.System.nanoTime());
			this.pTracer = aTracer;
			if (this.pTracer == null)
			{
				// Without a given tracer the server builds a local one named after the server,
				// with traceFileOn turned on.
				this.pTracer = new CTraceLocal(aServerName);
				((CTraceLocal)this.pTracer).traceFileOn();
			}
			this.pProcessHost = aProcessHost;
			this.pTraceTree = aTraceTree;
			this.pTraceViewer = aTraceViewer;
			this.pTraceMergerView = new CTraceMergerView(aTraceViewer);
			// Published before the config is built, so getMain already returns this instance while
			// the constructor runs.
			CTraceSrvMain.sTraceSrvMain = this;
			this.pTraceConfig = new CTraceConfig(this.pTracer, aXmlConfig);
			StringBuilder stringBuilder = new StringBuilder(64);
			stringBuilder.append("Version:[").append(CTraceUtil.getVersion()).append(']');
			this.printLn(this, 1, stringBuilder.toString());
			stringBuilder = new StringBuilder(512);
			stringBuilder.append("JavaContext: ").append(CTraceUtil.getListJavaInfos());
			this.printLn(this, 1, stringBuilder.toString());
			stringBuilder = new StringBuilder(128);
			stringBuilder.append("TraceLocal: ");
			stringBuilder.append(Object.instancehelper_getClass(this.pTracer).getName());
			this.printLn(this, 1, stringBuilder.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setServerStorageFilePath(string aStorageFilePath)
		{
			if (this.pTraceConfig != null)
			{
				this.pTraceConfig.setServerStorageFilePath(aStorageFilePath);
			}
		}

		[LineNumberTable(115)]
		public static CTraceSrvMain getMain()
		{
			return CTraceSrvMain.sTraceSrvMain;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void statusReceived(com.lornetro.trace.ftp.@event.StatusEvent @event)
		{
			string message = @event.getMessage();
			// The prefix follows the reply class: "Ftp: " for 2xx messages, "Evt: " for others;
			// the text goes into the wpTraceFtp builder with no line break added.
			this.wpStatusFtp = (message[0] == '2');
			StringBuilder stringBuilder = this.wpTraceFtp;
			string prefix;
			if (!this.wpStatusFtp)
			{
				prefix = "Evt: ";
			}
			else
			{
				prefix = "Ftp: ";
			}
			stringBuilder.append(prefix).append(message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void remoteFileListReceived(com.lornetro.trace.ftp.@event.RemoteFileListEvent @event)
		{
			Vector remoteFileInfo = @event.getRemoteFileInfo();
			// Reset for each list, then set by the first entry whose name equals wpRemoteFileName
			// exactly; later entries are not compared once a match is found.
			this.wpRemoteFileExist = false;
			int fileCount = remoteFileInfo.size();
			for (int i = 0; i < fileCount; i++)
			{
				string name = ((com.lornetro.trace.ftp.FileInfo)remoteFileInfo.elementAt(i)).getName();
				if (!this.wpRemoteFileExist)
				{
					this.wpRemoteFileExist = name.Equals(this.wpRemoteFileName);
					if (this.wpRemoteFileExist)
					{
						this.wpTraceFtp.append("=> Remote File [" + name + "] already exists").append('\n');
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool open(int aPort)
		{
			int opened = 0;
			StringBuilder stringBuilder = new StringBuilder(".open\tbegin");
			stringBuilder.append(" Port=[").append(aPort).append(']');
			this.printLn(this, 1, stringBuilder.toString());
			try
			{
				this.pServerSocket = new ServerSocket(aPort);
				// The 500 ms timeout sets how often run rechecks its flag and so how long end
				// waits at most for the loop to notice.
				this.setTimeOut(500);
				// A Java thread starts only once, so open can succeed at most once per instance.
				this.setPriority(4);
				this.showServerInfos();
				this.start();
				this.waitStarted();
				opened = 1;
			}
			catch (Exception)
			{
				this.pServerSocket = null;
			}
			return opened != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void run()
		{
			this.printLn(this, 1, ".run\tTrace server launched : ok.");
			// This is the flag waitStarted polls, so open returns only after the loop is about to
			// run.
			this.setContinue(true);
			while (this.getContinue())
			{
				try
				{
					Socket socket = this.pServerSocket.accept();
					// Rechecked after accept so a socket accepted while end is stopping the server
					// is not opened or listed.
					if (this.getContinue())
					{
						StringBuilder stringBuilder = new StringBuilder();
						stringBuilder.append(".run\t");
						stringBuilder.append("Accept Socket=[").append(socket.toString()).append(']');
						this.printLn(this, 1, stringBuilder.toString());
						CTraceSrvConn cTraceSrvConn = new CTraceSrvConn(this.pTracer, this, socket);
						cTraceSrvConn.open();
						this.addConnInList(cTraceSrvConn);
					}
				}
				catch (IOException ex)
				{
					// Timeouts from accept arrive as InterruptedIOException and are expected every
					// 500 ms, so only other I/O errors are traced.
					if (!(ex is InterruptedIOException))
					{
						this.pTracer.trace(this, ".run", ex);
					}
				}
			}
			// The server socket is closed on this thread once the loop ends.
			this.close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void end()
		{
			this.pTracer.trace(this, 1, ".end\tbegin");
			// Cleared first so later printLn calls go to the tracer and updateTree does nothing.
			this.pTraceViewer = null;
			this.pTraceTree = null;
			if (this.pConnexions.size() > 0)
			{
				this.printLn(this, 1, ".end\tclose connections");
				Enumeration enumeration = this.pConnexions.elements();
				while (enumeration.hasMoreElements())
				{
					CTraceSrvConn cTraceSrvConn = (CTraceSrvConn)enumeration.nextElement();
					cTraceSrvConn.end();
				}
			}
			this.printLn(this, 1, ".end\tclose deamon");
			this.setContinue(false);
			try
			{
				if (this.isAlive())
				{
					// Waits up to 5 seconds for run to leave its loop, which takes at most one
					// accept timeout after the flag is cleared.
					this.join(5000L);
				}
				this.printLn(this, 1, ".end\tOk, deamon killed.");
			}
			catch (InterruptedException ex)
			{
				this.printLn(this, 1, ".end\tError kill deamon");
				this.pTracer.trace(this, ".end\tError kill deamon", ex);
			}
			this.printLn(this, 1, ".end\tend");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(" Nb Connexion(s)=[").append(this.pConnexions.size()).append(']').append('\n');
			Enumeration enumeration = this.pConnexions.elements();
			while (enumeration.hasMoreElements())
			{
				CTraceSrvConn cTraceSrvConn = (CTraceSrvConn)enumeration.nextElement();
				stringBuilder.append(cTraceSrvConn.toString()).append('\n');
			}
			return stringBuilder.toString();
		}

		[LineNumberTable(635)]
		public virtual InetAddress getSrvInetAddresss()
		{
			// Needs an open socket; after close pServerSocket is null.
			return this.pServerSocket.getInetAddress();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getLocalHostName()
		{
			string hostName;
			try
			{
				hostName = InetAddress.getLocalHost().getHostName();
			}
			catch (UnknownHostException ex)
			{
				// On failure the exception text is returned in place of a host name.
				hostName = Throwable.instancehelper_toString(ex);
			}
			return hostName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addListModifs()
		{
			StringBuilder stringBuilder = new StringBuilder(128).append("MODIFICATIONS:");
			int count = CTraceUtil.MODIFICATIONS.Length;
			for (int i = 0; i < count; i++)
			{
				// Each entry goes on its own tab-indented line under the "MODIFICATIONS:" heading.
				stringBuilder.append('\n').append('\t').append(CTraceUtil.MODIFICATIONS[i]);
			}
			this.printLn(this, 1, stringBuilder.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void clear()
		{
			// Resets the view text for the "TSERV" source with the same 15 that execPrint passes,
			// starting the server's view output afresh.
			this.pTraceMergerView.setText("TSERV", 15);
		}
	}
}
