/*
 * Server side of one trace client socket, running on its own daemon thread. open wraps the socket
 * input in a line reader, sets a 500 ms read timeout and starts the thread. run then reads lines
 * until the client closes the link, sends the quit verb, an I/O error occurs, or end clears the
 * continue flag; each line goes to a verb handler. The handlers keep a map from channel id to
 * CTraceSrvCanal, and every access to it locks the map. When the loop ends, the thread closes all
 * channels and the socket, removes itself from the server main's list and refreshes its tree.
 */
using System.Runtime.CompilerServices;
using com.lornetro.tracecli;
using java.io;
using java.lang;
using java.net;
using java.util;

namespace com.lornetro.trace
{
	/// <summary>
	/// One client connection of the trace server. Its thread reads the lines written by
	/// CTraceCliConn ("verb|canal|level|millis|text") and hands them to the channels the client
	/// opened.
	/// </summary>
	public class CTraceSrvConn : Thread
	{
		private ITracer pTracer;

		private CTraceSrvMain pServerMain;

		private Socket pSocket;

		private BufferedReader pBufferedReader;

		/// <summary>
		/// Read and written only through the synchronized accessors, so a call to end from another
		/// thread is seen by run.
		/// </summary>
		private bool pContinue;

		/// <summary>
		/// Keys are boxed Integer channel ids.
		/// </summary>
		private Hashtable pCanals;

		/// <summary>
		/// Null until the first open arrives; only toString reads it.
		/// </summary>
		private string pClientName;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CTraceSrvConn(ITracer aTracer, CTraceSrvMain aServerMain, Socket aSocket)
		{
			this.pTracer = aTracer;
			this.pServerMain = aServerMain;
			this.pSocket = aSocket;
			this.pContinue = true;
			this.pCanals = new Hashtable();
			this.pClientName = null;
			// As a daemon, an open connection does not keep the program alive when it exits.
			this.setDaemon(true);
			// The nanoTime suffix gives each connection thread a distinct name.
			this.setName("TraceServerConn_" + java.lang.System.nanoTime());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void open()
		{
			try
			{
				this.pBufferedReader = new BufferedReader(new InputStreamReader(this.pSocket.getInputStream()));
				// The read timeout lets run() recheck pContinue, so end() can stop the thread.
				this.pSocket.setSoTimeout(500);
				this.setPriority(4);
				this.start();
			}
			catch (IOException ex)
			{
				this.pTracer.trace(this, ".open", ex);
				// On failure the thread is never started, so the socket has to be closed here.
				this.closeSocket();
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private bool getContinue()
		{
			return this.pContinue;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void setContinue(bool aContinue)
		{
			this.pContinue = aContinue;
		}

		public override void run()
		{
			this.pServerMain.printLn(this, 1, ".run\tbegin");
			while (this.getContinue())
			{
				try
				{
					// Blocks for at most the 500 ms timeout, then throws InterruptedIOException,
					// which the loop treats as a tick.
					string line = this.pBufferedReader.readLine();
					if (line == null)
					{
						// The client closed the link.
						this.setContinue(false);
					}
					else
					{
						this.dispatch(line);
					}
				}
				catch (InterruptedIOException)
				{
					// Read timeout: the normal polling tick.
				}
				catch (IOException ex)
				{
					this.pTracer.trace(this, ".run", ex);
					this.setContinue(false);
				}
			}
			// Channels are closed before the socket, and the tree is refreshed after the list
			// removal so that it no longer shows this connection.
			this.closeCanals();
			this.closeSocket();
			this.pServerMain.removeConnInList(this);
			this.pServerMain.updateTree();
			this.pServerMain.printLn(this, 1, ".run\tend");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void dispatch(string aLine)
		{
			// verb|canal|level|millis|text: the text itself may hold '|'.
			string[] fields = aLine.Split(new char[] { '|' }, 5);
			// Short lines or lines with an empty verb are logged and dropped.
			if (fields.Length < 5 || fields[0].Length == 0)
			{
				this.pServerMain.printLn(this, 1, ".dispatch\tBad line=[" + aLine + "]");
				return;
			}
			char verb = fields[0][0];
			// An id that is not a number becomes 0.
			int canalId = this.parseInt(fields[1]);
			string level = fields[2];
			string time = fields[3];
			string message = fields[4];
			switch (verb)
			{
			case CTraceCli.TRACE_OPEN:
				// An open carries all its data in the text field; the channel field of the line is
				// not used.
				this.openCanal(message);
				break;
			case CTraceCli.TRACE_CLOSE:
				this.closeCanal(canalId);
				break;
			case CTraceCli.TRACE_ADDLINE:
			case CTraceCli.TRACE_ADDTRAME:
			{
				CTraceSrvCanal canal = this.getCanal(canalId);
				// Lines for an unknown or already closed channel are silently dropped.
				if (canal != null)
				{
					canal.addLine(level, time, this.restoreLines(message));
				}
				break;
			}
			case CTraceCli.TRACE_ADDTEXT:
			{
				CTraceSrvCanal canal = this.getCanal(canalId);
				if (canal != null)
				{
					canal.addText(level, time, this.restoreLines(message));
				}
				break;
			}
			case CTraceCli.TRACE_QUIT:
				// Only stops the loop; the cleanup after the loop in run still happens.
				this.setContinue(false);
				break;
			default:
				this.pServerMain.printLn(this, 1, ".dispatch\tVerb=[" + verb + "] Line=[" + aLine + "]");
				break;
			}
		}

		/// <summary>
		/// Open payload: client|name|id|viewer|channel count. The client name may carry the
		/// instance id after ':', which becomes the channel's name suffix.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void openCanal(string aText)
		{
			// Example: "app:2|main|7|v" gives client "app", suffix "2", name "main", id 7 and the
			// fourth field "v".
			string[] fields = aText.Split('|');
			if (fields.Length < 4)
			{
				this.pServerMain.printLn(this, 1, ".openCanal\tBad open=[" + aText + "]");
				return;
			}
			string clientName = fields[0];
			string suffix = null;
			int delimPos = clientName.IndexOf(CTraceCli.TRACE_INSTANCE_DELIM);
			if (delimPos > -1)
			{
				suffix = clientName.Substring(delimPos + 1);
				clientName = clientName.Substring(0, delimPos);
			}
			this.pClientName = clientName;
			int canalId = this.parseInt(fields[2]);
			CTraceSrvCanal canal = new CTraceSrvCanal(this.pServerMain, clientName, suffix, fields[1], canalId, fields[3]);
			CTraceSrvCanal old;
			lock (this.pCanals)
			{
				// Hashtable.put returns the channel that had the same id, which is then replaced.
				old = (CTraceSrvCanal)this.pCanals.put(Integer.valueOf(canalId), canal);
			}
			if (old != null)
			{
				// The replaced channel is closed after the lock is released.
				old.close();
			}
			this.pServerMain.updateTree();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void closeCanal(int aCanalId)
		{
			CTraceSrvCanal canal;
			lock (this.pCanals)
			{
				canal = (CTraceSrvCanal)this.pCanals.remove(Integer.valueOf(aCanalId));
			}
			if (canal != null)
			{
				canal.close();
				this.pServerMain.updateTree();
			}
		}

		private CTraceSrvCanal getCanal(int aCanalId)
		{
			lock (this.pCanals)
			{
				return (CTraceSrvCanal)this.pCanals.get(Integer.valueOf(aCanalId));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void closeCanals()
		{
			Vector vector;
			lock (this.pCanals)
			{
				// The channels are copied and the map is cleared under the lock, and they are
				// closed after it is released.
				vector = new Vector(this.pCanals.values());
				this.pCanals.clear();
			}
			Enumeration enumeration = vector.elements();
			while (enumeration.hasMoreElements())
			{
				((CTraceSrvCanal)enumeration.nextElement()).close();
			}
		}

		private void closeSocket()
		{
			try
			{
				if (this.pSocket != null)
				{
					this.pSocket.close();
				}
			}
			catch (IOException ex)
			{
				this.pTracer.trace(this, ".closeSocket", ex);
			}
			// With both fields null, toString reports the socket as "closed".
			this.pSocket = null;
			this.pBufferedReader = null;
		}

		// The client turns the line breaks of a message into TRACE_CR_DELIM to keep one message a line.
		private string restoreLines(string aText)
		{
			return aText.Replace(CTraceCli.TRACE_CR_DELIM, '\n');
		}

		private int parseInt(string aValue)
		{
			try
			{
				return Integer.parseInt(aValue);
			}
			catch (NumberFormatException)
			{
				return 0;
			}
		}

		/// <summary>
		/// Asks the thread to stop and waits for it at most 3 seconds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void end()
		{
			this.setContinue(false);
			try
			{
				if (this.isAlive())
				{
					// The wait is bounded, so it covers one 500 ms read timeout plus cleanup. If
					// open failed, the thread is not alive and end returns at once.
					this.join(3000L);
				}
			}
			catch (InterruptedException ex)
			{
				this.pTracer.trace(this, ".end", ex);
			}
		}

		private Vector getCanals()
		{
			lock (this.pCanals)
			{
				return new Vector(this.pCanals.values());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			StringBuilder stringBuilder = new StringBuilder(256);
			stringBuilder.append("Client=[").append(this.pClientName).append(']');
			// The field is read once so that the null test and toString use the same reference.
			Socket socket = this.pSocket;
			stringBuilder.append(" Socket=[").append((socket == null) ? "closed" : socket.toString()).append(']');
			Enumeration enumeration = this.getCanals().elements();
			while (enumeration.hasMoreElements())
			{
				stringBuilder.append("\n - ").append(((CTraceSrvCanal)enumeration.nextElement()).toStringDescr());
			}
			return stringBuilder.toString();
		}
	}
}
