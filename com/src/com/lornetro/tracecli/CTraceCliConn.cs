/*
 * Holds one TCP connection to a trace host and runs it as its own thread. The constructor resolves
 * the host, connects, wraps the socket streams, sets a read timeout and starts the thread.
 * writeMess builds a prefix (verb, channel, level, time, and for 'L' a fixed-width class column)
 * in the shared pPrefix buffer under the object lock, then writes prefix, line and newline to the
 * socket. run reads reply lines and hands them to the registered waiter until the peer closes or
 * end() clears pContinue, then closes the socket itself. Errors are written to the local tracer
 * with the local trace file switched on around the entry.
 */
using System;

namespace com.lornetro.tracecli
{
	using Class = java.lang.Class;
	using Exception = java.lang.Exception;
	using InterruptedException = java.lang.InterruptedException;

	public class CTraceCliConn : java.lang.Thread
	{
		internal const string LIB_METHOD_WM = "writeMess";
		public const int INFO_ADDRESS = 1;
		public const int INFO_OPEN = 2;
		private CTraceCli pTraceCli;
		private string pKey;
		private string pHost;
		/// <summary>
		/// Stays null when the host name cannot be resolved; open then creates no socket and never
		/// starts the thread.
		/// </summary>
		private java.net.InetAddress pHostInetaddress = null;
		private int pPort;
		/// <summary>
		/// A non-null socket is the only test isOpened uses; close resets it to null.
		/// </summary>
		private java.net.Socket pSocket = null;
		private java.io.BufferedReader pBufferedReader = null;
		private java.io.BufferedWriter pBufferedWriter = null;
		/// <summary>
		/// Shared by the run loop and end(), so it is only read and written under the object lock.
		/// </summary>
		private bool pContinue = true;
		private CTraceCliWaiter pTraceCliWaiter = null;
		/// <summary>
		/// Added to the clock in calcTraceTime; it starts at 0 and no method here assigns it.
		/// </summary>
		private long pAdjustTime = 0;
		private ITracer pLocalTracer;
		/// <summary>
		/// Reused by every writeMess call, which is why writeMess holds the lock for the whole
		/// build and write.
		/// </summary>
		private CTraceBuffer pPrefix;
		private const string NULL = "(null)";
		/// <summary>
		/// Width of the class-name column that addClassName pads or truncates to.
		/// </summary>
		private const int CLASS_LEN = 23;
		/// <summary>
		/// Connecting and starting the thread both happen here, so the reader thread may already be
		/// running when the constructor returns.
		/// </summary>
		internal CTraceCliConn(CTraceCli aTraceCli, string aKey, string aHost, int aPort)
		{
			pPrefix = new CTraceBuffer(128);
			pTraceCli = aTraceCli;
			pLocalTracer = aTraceCli.getLocalTracer();
			pKey = aKey;
			pHost = aHost;
			pPort = aPort;
			open();
		}
		internal virtual void open()
		{
			pHostInetaddress = verifyAddress(pHost);
			if (pHostInetaddress != null)
			{
				try
				{
					// If the connect throws, pSocket keeps its null value, so isOpened stays false
					// and the thread is not started.
					pSocket = new java.net.Socket(pHostInetaddress, pPort);
					initBuffers();
					initTimeOut();
					// Priority 4 is one below Java's normal priority of 5.
					base.setPriority(4);
					start();
				}
				catch (java.io.IOException ioe)
				{
					pTraceCli.setLocalTraceFileOn();
					pLocalTracer.trace(this, "open", ioe);
					pTraceCli.setLocalTraceFileOff();
				}
			}
		}
		/// <summary>
		/// Returns null on an unknown host after logging the failure.
		/// </summary>
		internal virtual java.net.InetAddress verifyAddress(string aHostName)
		{
			java.net.InetAddress retInetAddress = null;
			try
			{
				retInetAddress = java.net.InetAddress.getByName(aHostName);
			}
			catch (java.net.UnknownHostException uhe)
			{
				pTraceCli.setLocalTraceFileOn(true);
				pLocalTracer.trace(this, ".verifyAddress: getByName[" + aHostName + "] ", uhe);
				pTraceCli.setLocalTraceFileOff();
			}
			return retInetAddress;
		}
		internal virtual void initBuffers()
		{
			try
			{
				pBufferedReader = new java.io.BufferedReader(new java.io.InputStreamReader(pSocket.getInputStream()));
				pBufferedWriter = new java.io.BufferedWriter(new java.io.OutputStreamWriter(pSocket.getOutputStream()));
			}
			catch (java.io.IOException ioe)
			{
				pTraceCli.setLocalTraceFileOn();
				pLocalTracer.trace(this, "initBuffers", ioe);
				pTraceCli.setLocalTraceFileOff();
			}
		}
		private void initTimeOut()
		{
			try
			{
				// readLine then throws SocketTimeoutException, an IOException, every 500 ms, which
				// lets the run loop recheck pContinue.
				pSocket.setSoTimeout(500);
			}
			catch (java.net.SocketException se)
			{
				pTraceCli.setLocalTraceFileOn();
				pLocalTracer.trace(this, "setTimeOut", se);
				pTraceCli.setLocalTraceFileOff();
			}
		}
		private void addChars(char aChar, int aLen)
		{
			int c = (int)aChar;
			for (int i = 0; i < aLen; i++)
			{
				pPrefix.append((char)c);
			}
		}

		internal virtual bool isOpened()
		{
			return (pSocket != null);
		}
		private string calcTraceTime()
		{
			long timeMillis = java.lang.System.currentTimeMillis() + pAdjustTime;
			return java.lang.String.valueOf(timeMillis);
		}
		/// <summary>
		/// Writes '¨', a column of exactly CLASS_LEN characters, then "^^". For an object of class
		/// a.b.Foo with hash 12345 the column is "Foo_12345" plus 14 spaces (9 + 14 = 23). A Class
		/// is shown by its own name and a String is shown as itself.
		/// </summary>
		private void addClassName(object aObject)
		{
			int len = 0;
			pPrefix.append('¨');
			if (aObject == null)
			{
				pPrefix.append(NULL);
				len += java.lang.String.instancehelper_length(NULL);
			}
			else
			{
				string str = null;
				if (aObject is Class)
				{
					str = ((Class)aObject).getName();
				}
				else if (aObject is string)
				{
					str = (string)aObject;
				}
				else
				{
					str = java.lang.Object.instancehelper_getClass(aObject).getName();
				}
				int pos = java.lang.String.instancehelper_lastIndexOf(str, '.');
				if (pos > -1)
				{
					str = java.lang.String.instancehelper_substring(str, pos + 1);
				}
				int strLength = java.lang.String.instancehelper_length(str);
				if (strLength > CLASS_LEN)
				{
					// A name longer than 23 is cut to 22 characters; then 22 + 1 < 23 fails, so no
					// hash is added and one space pads the column to 23.
					str = java.lang.String.instancehelper_substring(str, 0, CLASS_LEN - 1);
				}
				pPrefix.append(str);
				len += java.lang.String.instancehelper_length(str);
				// The hash suffix is added only when '_' and at least one digit still fit. It is
				// cut to the remaining room, and a minus sign counts as a character.
				if (len + 1 < CLASS_LEN)
				{
					str = java.lang.String.valueOf(java.lang.Object.instancehelper_hashCode(aObject));
					strLength = java.lang.String.instancehelper_length(str);
					if (strLength + len + 1 > CLASS_LEN)
					{
						str = java.lang.String.instancehelper_substring(str, 0, CLASS_LEN - (len + 1));
					}
					pPrefix.append('_').append(str);
					len += 1 + java.lang.String.instancehelper_length(str);
				}
			}
			if (len < CLASS_LEN)
			{
				addChars(' ', CLASS_LEN - len);
			}
			pPrefix.append('^').append('^');
		}
		/// <summary>
		/// The message is dropped without any report when the connection is not open. Only verb 'L'
		/// gets the class column; other verbs have just the "verb|channel|level|time|" prefix.
		/// </summary>
		internal virtual void writeMess(int aCanalId, int aLevel, char aVerbe, object aObject, CTraceBuffer aLine)
		{
			lock (this)
			{
				int v = (int)aVerbe;
				if (isOpened())
				{
					pPrefix.delete();
					pPrefix.append((char)v);
					pPrefix.append('|').append(aCanalId);
					pPrefix.append('|').append(aLevel);
					pPrefix.append('|').append(calcTraceTime());
					pPrefix.append('|');
					if (v == 'L')
					{
						addClassName(aObject);
					}
					// Mirrors the outgoing text to the local tracer at level 9; the buffer taken
					// with popTraceBuffer must be handed back with pushTraceBuffer.
					if (pTraceCli.isLocalTraceFileOn())
					{
						CTraceBuffer localBuf = pLocalTracer.popTraceBuffer();
						localBuf.appendMethodName(LIB_METHOD_WM);
						localBuf.append(pPrefix).append(aLine);
						pLocalTracer.trace(this, 9, localBuf);
						pLocalTracer.pushTraceBuffer(localBuf);
					}
					try
					{
						pBufferedWriter.write(pPrefix.getChars(), 0, pPrefix.length());
						pBufferedWriter.write(aLine.getChars(), 0, aLine.length());
						pBufferedWriter.newLine();
						// Flushing after each message sends every line at once rather than when
						// the buffer fills.
						pBufferedWriter.flush();
					}
					catch (System.Exception ex)
					{
						pTraceCli.setLocalTraceFileOn();
						CTraceBuffer localBuf = pLocalTracer.popTraceBuffer();
						localBuf.appendMethodName(LIB_METHOD_WM);
						localBuf.append("WRITE_ERROR\n");
						localBuf.appendDescr("Message", new string[] { aLine.ToString() });
						localBuf.append('\n');
						localBuf.appendDescr("Socket", new string[] { ((pSocket == null) ? "null" : pSocket.toString()) });
						localBuf.append('\n');
						localBuf.appendThrowableDescr(ex);
						pLocalTracer.trace(this, 0, localBuf);
						pLocalTracer.pushTraceBuffer(localBuf);
						pTraceCli.setLocalTraceFileOff();
					}
				}
			}
		}

		/// <summary>
		/// Gives "-" when there is no socket.
		/// </summary>
		internal virtual string getCliInetAddresssInString()
		{
			java.net.InetAddress inetaddress = getCliInetAddresss();
			if (inetaddress != null)
			{
				return inetaddress.ToString();
			}
			return "-";
		}
		/// <summary>
		/// Unknown ids give null.
		/// </summary>
		internal virtual string getInfo(int aInfoId)
		{
			switch (aInfoId)
			{
			case INFO_ADDRESS:
				return getCliInetAddresssInString();
			case INFO_OPEN:
				return java.lang.String.valueOf(isOpened());
			}
			return null;
		}
		/// <summary>
		/// Only one waiter is held; registering another replaces the first.
		/// </summary>
		internal virtual void registerWaiter(CTraceCliWaiter aTraceCliWaiter)
		{
			lock (this)
			{
				pTraceCliWaiter = aTraceCliWaiter;
			}
		}
		internal virtual void unregisterWaiter()
		{
			lock (this)
			{
				pTraceCliWaiter = null;
			}
		}
		internal virtual CTraceCliWaiter getWaiter()
		{
			lock (this)
			{
				return pTraceCliWaiter;
			}
		}
		private bool getContinue()
		{
			lock (this)
			{
				return pContinue;
			}
		}
		private void setContinue(bool aContinue)
		{
			lock (this)
			{
				pContinue = aContinue;
			}
		}
		/// <summary>
		/// Lines that arrive while no waiter is registered are discarded.
		/// </summary>
		private void doDispatch(string aReadString)
		{
			CTraceCliWaiter waiter = getWaiter();
			if (waiter != null)
			{
				waiter.storeWaitedReply(aReadString);
			}
		}
		/// <summary>
		/// A null from readLine means the peer closed the stream, so the loop stops. Any
		/// IOException, including the 500 ms timeouts, leads to a 100 ms sleep and another read, so
		/// after end() the loop notices the flag within about 600 ms.
		/// </summary>
		public override void run()
		{
			if (pTraceCli.isLocalTraceFileOn())
			{
				pLocalTracer.trace(this, 1, "CTraceCliConn.run: beginStep");
			}
			int compteur = 0;
			while (getContinue())
			{
				try
				{
					string readString = pBufferedReader.readLine();
					if (readString == null)
					{
						pTraceCli.setLocalTraceFileOn();
						pLocalTracer.trace(this, new java.lang.Exception("CTraceCliConn.run : REMOTE CLOSE"));
						pTraceCli.setLocalTraceFileOff();
						setContinue(false);
					}
					else
					{
						doDispatch(readString);
					}
				}
				catch (java.io.IOException)
				{
					compteur++;
					try
					{
						java.lang.Thread.sleep(100);
					}
					catch (java.lang.Exception)
					{
					}
				}
			}
			if (pTraceCli.isLocalTraceFileOn())
			{
				pLocalTracer.trace(this, 1, "CTraceCliConn.run: WANT STOP");
			}
			// The socket is closed on this thread once the loop has exited.
			close();
			if (pTraceCli.isLocalTraceFileOn())
			{
				pLocalTracer.trace(this, 1, "CTraceCliConn.run: endStep");
			}
		}
		/// <summary>
		/// After this isOpened is false, so later writeMess calls drop their messages.
		/// </summary>
		internal virtual void close()
		{
			if (pTraceCli.isLocalTraceFileOn())
			{
				pLocalTracer.trace(this, 1, "CTraceCliConn.close: beginStep");
				pLocalTracer.trace(this, new java.lang.Exception("DUMP STACK"));
			}
			try
			{
				pSocket.close();
			}
			catch (System.Exception e)
			{
				pTraceCli.setLocalTraceFileOn();
				pLocalTracer.trace(this, "close", e);
				pTraceCli.setLocalTraceFileOff();
			}
			pSocket = null;
			pBufferedReader = null;
			pBufferedWriter = null;
			if (pTraceCli.isLocalTraceFileOn())
			{
				pLocalTracer.trace(this, 1, "CTraceCliConn.close: endStep");
			}
		}
		/// <summary>
		/// Clears the loop flag and waits up to 3 seconds for run to close the socket. If the
		/// thread was never started, isAlive is false and nothing is waited for.
		/// </summary>
		internal virtual void end()
		{
			if (pTraceCli.isLocalTraceFileOn())
			{
				pLocalTracer.trace(this, 1, "CTraceCliConn.end: beginStep");
			}
			setContinue(false);
			try
			{
				if (base.isAlive())
				{
					join(3000);
				}
			}
			catch (InterruptedException e)
			{
				pTraceCli.setLocalTraceFileOn();
				pLocalTracer.trace(this, "end", e);
				pTraceCli.setLocalTraceFileOff();
			}
			if (pTraceCli.isLocalTraceFileOn())
			{
				pLocalTracer.trace(this, 1, "CTraceCliConn.end: endStep");
			}
		}
		internal virtual java.net.InetAddress getCliInetAddresss()
		{
			if (pSocket != null)
			{
				return pSocket.getLocalAddress();
			}
			return null;
		}
		internal virtual string getHostHostname()
		{
			java.net.InetAddress inetaddress = getHostInetAddresss();
			if (inetaddress != null)
			{
				return inetaddress.ToString();
			}
			return null;
		}
		internal virtual java.net.InetAddress getHostInetAddresss()
		{
			return pHostInetaddress;
		}
		internal virtual string getKey()
		{
			return pKey;
		}
		internal virtual void setKey(string aKey)
		{
			pKey = aKey;
		}
		/// <summary>
		/// toString passes kind 1 and toHtml passes kind 2; the text for each kind is produced by
		/// CTraceCli.addInfoInLine.
		/// </summary>
		internal virtual java.lang.StringBuilder addInfos(java.lang.StringBuilder aText, int aKind)
		{
			CTraceCli.addInfoInLine(aText, aKind, "isOpened", java.lang.String.valueOf(isOpened()));
			CTraceCli.addInfoInLine(aText, aKind, "Adr", getCliInetAddresssInString());
			return aText;
		}
		/// <summary>
		/// Returns true unless the host name is "localhost" or the resolved host address equals the
		/// socket's local address.
		/// </summary>
		internal virtual bool isConnectedWithOtherMachine()
		{
			return !(java.lang.String.instancehelper_equals(pHost, "localhost") || pHostInetaddress.equals(getCliInetAddresss()));
		}
		/// <summary>
		/// A null id array gives an empty result.
		/// </summary>
		public virtual string[] getInfos(int[] aInfoIds)
		{
			int maxLen = 0;
			if (aInfoIds != null)
			{
				maxLen = aInfoIds.Length;
			}
			string[] retInfos = new string[maxLen];
			for (int i = 0; i < maxLen; i++)
			{
				retInfos[i] = getInfo(aInfoIds[i]);
			}
			return retInfos;
		}
		public override string toString()
		{
			return addInfos(new java.lang.StringBuilder(256), 1).toString();
		}
		internal virtual string toHtml()
		{
			return addInfos(new java.lang.StringBuilder(256), 2).ToString();
		}
    }
}
