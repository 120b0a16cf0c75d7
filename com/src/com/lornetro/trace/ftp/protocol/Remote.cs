/*
 * Runs FTP commands for the parent FTPProtocol on one background thread. start queues a command
 * name with its arguments under a lock and wakes the worker. run takes the commands in order,
 * marks the parent busy, dispatches each through execute and turns any exception into an error
 * message. All commands go through send and readReply over the control connection that connect
 * opens. File data moves through transfer, which opens a new passive data connection for each
 * call, directly or through a SOCKS proxy via open. Replies reach the parent through sendMessage,
 * filtered by the echo switches, and listings through sendRemoteList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace com.lornetro.trace.ftp.protocol
{
	/// <summary>
	/// The FTP worker of FTPProtocol: a thread that runs the queued commands ("connect", "login",
	/// "list", "getFile"..., a "&amp;list" suffix lists the current folder afterwards) one after the
	/// other over the control connection, and reports the replies through the parent's status
	/// messages and the listings through its remote file lists.
	/// </summary>
	public class Remote : java.lang.Thread
	{
		/// <summary>
		/// Indexes into echo. ECHO_ALL matches every index in setEcho, but message only takes 0 to
		/// 2 because it indexes echo directly.
		/// </summary>
		private const int ECHO_CMD = 0;
		private const int ECHO_ERR = 1;
		private const int ECHO_INFO = 2;
		private const int ECHO_ALL = 99;

		private readonly FTPProtocol parent;
		/// <summary>
		/// Shared by the threads calling start and the worker in run. It is only touched under its
		/// own lock, which is also the monitor for Wait and Pulse.
		/// </summary>
		private readonly Queue<KeyValuePair<string, java.util.Vector>> commands = new Queue<KeyValuePair<string, java.util.Vector>>();
		/// <summary>
		/// One switch per message kind, in ECHO_CMD, ECHO_ERR, ECHO_INFO order, all on at first.
		/// </summary>
		private readonly bool[] echo = new bool[] { true, true, true };

		private TcpClient control;
		private StreamReader reader;
		private Stream writer;
		/// <summary>
		/// Non-null only while transfer runs, so that abort on another thread has a socket to
		/// close.
		/// </summary>
		private Socket dataSocket;
		private bool passive = true;
		private string socksHost;
		private int socksPort;
		/// <summary>
		/// Set by printWorkingDir and stays "" until a PWD reply containing quotes is seen.
		/// </summary>
		private string remoteCurrentDir = "";
		private string system = "";
		private string type = FTPProtocol.ASCII;
		/// <summary>
		/// A connect with a blank port reuses this value, so the last port given sticks for later
		/// connects.
		/// </summary>
		private string portString = "21";
		private java.util.Vector remoteFileList = new java.util.Vector();

		protected internal Remote(FTPProtocol parent)
		{
			this.parent = parent;
			// As a daemon, this never-ending loop does not keep the process alive.
			this.setDaemon(true);
		}

		/// <summary>
		/// Queues a command with its arguments; the worker thread runs it after those before it.
		/// </summary>
		public virtual void start(string command, java.util.Vector args)
		{
			lock (commands)
			{
				// A null argument list is replaced by an empty one so that execute can call size()
				// on it.
				commands.Enqueue(new KeyValuePair<string, java.util.Vector>(command, args ?? new java.util.Vector()));
				Monitor.Pulse(commands);
			}
		}

		public override void run()
		{
			while (true)
			{
				KeyValuePair<string, java.util.Vector> next;
				lock (commands)
				{
					// The count is checked again after every wake-up before the queue is dequeued.
					while (commands.Count == 0)
					{
						Monitor.Wait(commands);
					}
					// The command is dequeued inside the lock but executed outside it, so callers
					// of start are not blocked during network calls.
					next = commands.Dequeue();
				}
				parent.setBusy(true);
				try
				{
					execute(next.Key, next.Value);
				}
				catch (Exception e)
				{
					// A failing command does not stop the thread. Later commands still run, and
					// once the connection is gone, send throws "Not connected" for each of them.
					message(ECHO_ERR, "ERR " + next.Key + ": " + e.Message);
				}
				finally
				{
					// Busy is cleared even when the command threw.
					parent.setBusy(false);
				}
			}
		}

		/// <summary>
		/// Stops the transfer in progress by closing its data connection.
		/// </summary>
		public virtual void abort()
		{
			// Takes a local copy because transfer may set the field to null at any time. Closing
			// the socket makes transfer's blocked Read or Write throw, and run reports it.
			Socket socket = dataSocket;
			if (socket != null)
			{
				socket.Close();
			}
		}

		/// <summary>
		/// Connections are then opened through this SOCKS 4 proxy; a blank host means none.
		/// </summary>
		public virtual void configureSocks(string hostName, string port)
		{
			// A null host turns the proxy off. The port is parsed even then, so a non-numeric port
			// throws in either case.
			socksHost = string.IsNullOrWhiteSpace(hostName) ? null : hostName.Trim();
			socksPort = int.Parse(port);
		}

		public virtual void echoOn(int kind)
		{
			setEcho(kind, true);
		}

		public virtual void echoOff(int kind)
		{
			setEcho(kind, false);
		}

		private void setEcho(int kind, bool on)
		{
			for (int i = 0; i < echo.Length; i++)
			{
				// echoOff(ECHO_ALL) clears all three switches, while echoOn(1) turns on only the
				// error messages.
				if (kind == ECHO_ALL || kind == i)
				{
					echo[i] = on;
				}
			}
		}

		/// <summary>
		/// The server port, used by a connect that gives none.
		/// </summary>
		public virtual string getPortString()
		{
			return portString;
		}

		public virtual void setPortString(string port)
		{
			portString = port;
		}

		public virtual string getRemoteCurrentDir()
		{
			return remoteCurrentDir;
		}

		public virtual java.util.Vector getRemoteFileList()
		{
			return remoteFileList;
		}

		public virtual string getSystem()
		{
			return system;
		}

		public virtual string getType()
		{
			return type;
		}

		private void execute(string command, java.util.Vector args)
		{
			bool thenList = command.EndsWith("&list", StringComparison.Ordinal);
			// The suffix "&list" has 5 characters: "changeDir&list" runs "changeDir" and then
			// lists the new folder.
			string name = thenList ? command.Substring(0, command.Length - 5) : command;
			switch (name)
			{
			case "connect":
				connect((string)args.elementAt(0), (string)args.elementAt(1));
				break;
			// Arguments are host, port, user, password, in that order.
			case "connect&login":
				connect((string)args.elementAt(0), (string)args.elementAt(1));
				login((string)args.elementAt(2), (string)args.elementAt(3));
				break;
			case "login":
				login((string)args.elementAt(0), (string)args.elementAt(1));
				break;
			case "changeDir":
				send("CWD " + args.elementAt(0));
				// The folder is read back even when CWD was refused, so remoteCurrentDir reflects
				// the server's actual state.
				printWorkingDir();
				break;
			case "deleteFile":
				for (int i = 0; i < args.size(); i++)
				{
					send("DELE " + args.elementAt(i));
				}
				break;
			case "disconnect":
				disconnect();
				break;
			case "list":
				break;
			case "getFile":
				for (int i = 0; i < args.size(); i++)
				{
					string file = (string)args.elementAt(i);
					getFile(file, Path.Combine(parent.getLocalDir(), file));
				}
				break;
			case "lGetFile":
				// A null second argument stores the file under its remote name in the parent's
				// local folder.
				getFile((string)args.elementAt(0), (string)args.elementAt(1) ?? Path.Combine(parent.getLocalDir(), (string)args.elementAt(0)));
				break;
			case "putFile":
				for (int i = 0; i < args.size(); i++)
				{
					string file = (string)args.elementAt(i);
					putFile(Path.Combine(parent.getLocalDir(), file), file);
				}
				break;
			case "rPutFile":
				// A null second argument uploads under the file name part of the local path.
				putFile((string)args.elementAt(0), (string)args.elementAt(1) ?? Path.GetFileName((string)args.elementAt(0)));
				break;
			case "getStatus":
				send("STAT");
				break;
			case "makeDir":
				send("MKD " + args.elementAt(0));
				break;
			case "removeDir":
			case "remove":
				for (int i = 0; i < args.size(); i++)
				{
					send("RMD " + args.elementAt(i));
				}
				break;
			case "rename":
				// A 3xx reply to RNFR means the server waits for the new name. Any other reply
				// sends no RNTO.
				if (send("RNFR " + args.elementAt(0)).StartsWith("3", StringComparison.Ordinal))
				{
					send("RNTO " + args.elementAt(1));
				}
				break;
			case "setType":
				type = (string)args.elementAt(0);
				// BINARY in any case sends TYPE I, and every other value sends TYPE A. The field
				// is updated even if the server refuses.
				send(FTPProtocol.BINARY.Equals(type, StringComparison.OrdinalIgnoreCase) ? "TYPE I" : "TYPE A");
				break;
			case "passive":
				passive = true;
				break;
			case "quote":
				send((string)args.elementAt(0));
				break;
			case "site":
				send("SITE " + args.elementAt(0));
				break;
			case "system":
				// Holds the whole reply, including its code.
				system = send("SYST");
				break;
			default:
				message(ECHO_ERR, "Unknown command [" + command + "]");
				// Returning here means an unknown command ending in "&list" does not trigger a
				// listing.
				return;
			}
			if (thenList || name == "list")
			{
				list();
			}
		}

		private void connect(string host, string port)
		{
			// Any earlier session is quit before the new one opens.
			disconnect();
			if (!string.IsNullOrWhiteSpace(port))
			{
				portString = port.Trim();
			}
			control = open(host, int.Parse(portString));
			control.ReceiveTimeout = parent.getTimeout();
			writer = control.GetStream();
			// ISO-8859-1 maps each byte to one char, so text passes through byte for byte. The
			// reader and writer share the same control stream.
			reader = new StreamReader(writer, Encoding.GetEncoding("ISO-8859-1"));
			// The greeting is consumed here so that the first send reads its own reply and not the
			// greeting.
			message(ECHO_INFO, readReply());
		}

		private void login(string user, string password)
		{
			// A 3xx reply to USER asks for a password. Any other reply sends no PASS.
			if (send("USER " + user).StartsWith("3", StringComparison.Ordinal))
			{
				send("PASS " + password);
			}
			// Runs whether or not the login succeeded.
			printWorkingDir();
		}

		private void disconnect()
		{
			if (control != null)
			{
				try
				{
					// QUIT throws if the server is gone or the timeout expires. The finally block
					// still closes the connection and clears the fields, and the exception then
					// reaches run.
					send("QUIT");
				}
				finally
				{
					control.Close();
					control = null;
					// With writer null, send throws "Not connected" until the next connect.
					reader = null;
					writer = null;
				}
			}
		}

		private void printWorkingDir()
		{
			string reply = send("PWD");
			// For the reply 257 "/pub/data" is current, the text between the first and last quote
			// gives /pub/data. Without two quotes the old value is kept.
			int begin = reply.IndexOf('"');
			int end = reply.LastIndexOf('"');
			if (begin >= 0 && end > begin)
			{
				remoteCurrentDir = reply.Substring(begin + 1, end - begin - 1);
			}
		}

		private void list()
		{
			java.util.Vector files = new java.util.Vector();
			byte[] data = transfer("NLST", null);
			if (data != null)
			{
				// Splitting on both CR and LF and dropping empty entries keeps CRLF line ends from
				// producing blank names.
				foreach (string line in Encoding.GetEncoding("ISO-8859-1").GetString(data).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
				{
					FileInfo fileInfo = new FileInfo();
					fileInfo.setLocalDescription(line, remoteCurrentDir);
					files.addElement(fileInfo);
				}
			}
			// The list is replaced, not extended. A refused listing yields an empty list, which is
			// still sent to the parent.
			remoteFileList = files;
			parent.sendRemoteList(files, remoteCurrentDir);
		}

		private void getFile(string remoteName, string localName)
		{
			byte[] data = transfer("RETR " + remoteName, null);
			if (data != null)
			{
				// A refused transfer returns null, so nothing is written and no bytes are counted.
				File.WriteAllBytes(localName, data);
				parent.setBytesRead(data.Length);
			}
		}

		private void putFile(string localName, string remoteName)
		{
			// The whole file is read into memory before STOR is sent.
			byte[] data = File.ReadAllBytes(localName);
			if (transfer("STOR " + remoteName, data) != null)
			{
				parent.setBytesWrite(data.Length);
			}
		}

		/// <summary>
		/// Runs a command over a passive data connection, sending aUpload or reading what the
		/// server sends; null when the server refuses the command.
		/// </summary>
		private byte[] transfer(string command, byte[] upload)
		{
			string reply = send("PASV");
			int begin = reply.IndexOf('(');
			int end = reply.IndexOf(')', begin + 1);
			if (!reply.StartsWith("227", StringComparison.Ordinal) || begin < 0 || end < 0)
			{
				return null;
			}
			string[] parts = reply.Substring(begin + 1, end - begin - 1).Split(',');
			string host = string.Join(".", parts, 0, 4);
			int port = int.Parse(parts[4]) * 256 + int.Parse(parts[5]);
			using (TcpClient data = open(host, port))
			{
				// Published so that abort can close the data socket while Read or Write blocks.
				dataSocket = data.Client;
				try
				{
					string start = send(command);
					// Only a 1xx reply means the server has started using the data connection.
					// Otherwise null is returned and the using block closes the connection.
					if (!start.StartsWith("1", StringComparison.Ordinal))
					{
						return null;
					}
					NetworkStream stream = data.GetStream();
					MemoryStream memory = new MemoryStream();
					if (upload != null)
					{
						stream.Write(upload, 0, upload.Length);
					}
					else
					{
						// Uses the parent's buffer size, but never less than 512 bytes.
						byte[] buffer = new byte[Math.Max(parent.getBufferSize(), 512)];
						int read;
						// Reads until the server closes the data connection, which marks the end
						// of the file.
						while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
						{
							memory.Write(buffer, 0, read);
						}
					}
					// Closed before the final reply is read: for an upload, the close tells the
					// server the file has ended so that it sends its completion reply.
					data.Close();
					message(ECHO_INFO, readReply());
					// An upload returns an empty array, not null, so putFile still counts its
					// bytes.
					return memory.ToArray();
				}
				finally
				{
					dataSocket = null;
				}
			}
		}

		private TcpClient open(string host, int port)
		{
			if (socksHost == null)
			{
				return new TcpClient(host, port);
			}
			// SOCKS 4a: the proxy resolves the host name.
			TcpClient client = new TcpClient(socksHost, socksPort);
			NetworkStream stream = client.GetStream();
			MemoryStream request = new MemoryStream();
			// The port is written as high byte then low byte (5001 gives 19, 137). The host name
			// follows in ASCII, ended by a zero byte.
			request.Write(new byte[] { 4, 1, (byte)(port >> 8), (byte)port, 0, 0, 0, 1, 0 }, 0, 9);
			byte[] hostBytes = Encoding.ASCII.GetBytes(host);
			request.Write(hostBytes, 0, hostBytes.Length);
			request.WriteByte(0);
			stream.Write(request.ToArray(), 0, (int)request.Length);
			byte[] answer = new byte[8];
			int got = 0;
			// The 8-byte answer may arrive in several pieces. A closed stream stops the loop
			// early.
			while (got < 8)
			{
				int read = stream.Read(answer, got, 8 - got);
				if (read <= 0)
				{
					break;
				}
				got += read;
			}
			// The proxy's second answer byte must be 90; anything else, or a short answer, closes
			// the client and throws.
			if (got < 8 || answer[1] != 90)
			{
				client.Close();
				throw new IOException("SOCKS proxy refused the connection to " + host + ":" + port);
			}
			return client;
		}

		/// <summary>
		/// Sends one command line and gives the server's reply.
		/// </summary>
		private string send(string command)
		{
			if (writer == null)
			{
				throw new IOException("Not connected");
			}
			// Only the echoed text hides the password; the server receives it as given.
			message(ECHO_CMD, command.StartsWith("PASS ", StringComparison.Ordinal) ? "PASS ****" : command);
			byte[] bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(command + "\r\n");
			writer.Write(bytes, 0, bytes.Length);
			string reply = readReply();
			// Replies starting with 4 or 5 are echoed as errors, but send never throws on them, so
			// each caller checks the reply code itself.
			message(reply.StartsWith("4", StringComparison.Ordinal) || reply.StartsWith("5", StringComparison.Ordinal) ? ECHO_ERR : ECHO_INFO, reply);
			return reply;
		}

		// A reply is "ddd text", or lines from "ddd-text" to "ddd text" for a multi-line one.
		private string readReply()
		{
			string line = reader.ReadLine();
			if (line == null)
			{
				throw new IOException("Connection closed by the server");
			}
			// For "220-Hello", lines are collected up to and including the one starting "220 ". If
			// the stream ends first, the text gathered so far is returned.
			if (line.Length > 3 && line[3] == '-')
			{
				string end = line.Substring(0, 3) + " ";
				StringBuilder text = new StringBuilder(line);
				string next;
				do
				{
					next = reader.ReadLine();
					if (next == null)
					{
						break;
					}
					text.Append('\n').Append(next);
				}
				while (!next.StartsWith(end, StringComparison.Ordinal));
				return text.ToString();
			}
			return line;
		}

		private void message(int kind, string text)
		{
			// A kind whose switch is off is dropped silently.
			if (echo[kind])
			{
				parent.sendMessage(text);
			}
		}
	}
}
