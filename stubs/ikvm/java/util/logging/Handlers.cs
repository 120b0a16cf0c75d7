// Stand-in for java.util.logging.Handler, Formatter, SimpleFormatter, XMLFormatter, ConsoleHandler and
// FileHandler of the Java class library: formatted records written to the console or to rotating files
// (System.IO).
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace java.util.logging
{
	public abstract class Formatter : java.lang.Object
	{
		protected Formatter()
		{
		}

		public abstract string format(LogRecord record);

		public virtual string getHead(Handler h)
		{
			return "";
		}

		public virtual string getTail(Handler h)
		{
			return "";
		}

		// The record's message with {0}, {1}, ... replaced by its parameters.
		public virtual string formatMessage(LogRecord record)
		{
			// Unlike Java, the message is not looked up in the record's resource bundle. Each {n}
			// is replaced by the parameter's string directly, with no MessageFormat styles such as
			// {0,number} and no quote escaping.
			string msg = record.getMessage();
			object[] parameters = record.getParameters();
			if (msg == null || parameters == null || parameters.Length == 0 || msg.IndexOf('{') < 0)
				return msg;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < msg.Length; i++)
			{
				int close;
				int index;
				if (msg[i] == '{' && (close = msg.IndexOf('}', i)) > i && int.TryParse(msg.Substring(i + 1, close - i - 1), out index) && index >= 0 && index < parameters.Length)
				{
					sb.Append(java.util.CollectionHelper.str(parameters[index]));
					i = close;
				}
				else
					sb.Append(msg[i]);
			}
			return sb.ToString();
		}
	}

	// One record per line(s) in the layout of the java.util.logging.SimpleFormatter.format property.
	public class SimpleFormatter : Formatter
	{
		// Java's private static field "format"; C# cannot give a field the name of a method.
		private static readonly string formatPattern = java.lang.System.getProperty("java.util.logging.SimpleFormatter.format")
			?? "%1$tb %1$td, %1$tY %1$tl:%1$tM:%1$tS %1$Tp %2$s%n%4$s: %5$s%6$s%n";

		public SimpleFormatter()
		{
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override string format(LogRecord record)
		{
			string source = record.getSourceClassName() != null
				? record.getSourceClassName() + (record.getSourceMethodName() != null ? " " + record.getSourceMethodName() : "")
				: record.getLoggerName();
			string thrown = "";
			if (record.getThrown() != null)
				thrown = "\n" + record.getThrown().ToString();
			object[] args = { Calendar.toLocal(record.getMillis()), source, record.getLoggerName(), record.getLevel().getLocalizedName(), formatMessage(record), thrown };
			return apply(formatPattern, args);
		}

		// The subset of java.util.Formatter syntax the format property uses: %[n$]s, %[n$]t?/T?, %n, %%.
		private static string apply(string fmt, object[] args)
		{
			// Month and day names come from the invariant culture here, while Java's String.format
			// uses the default locale.
			System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
			StringBuilder sb = new StringBuilder();
			int next = 0;
			for (int i = 0; i < fmt.Length; i++)
			{
				char c = fmt[i];
				if (c != '%' || i + 1 >= fmt.Length)
				{
					sb.Append(c);
					continue;
				}
				int j = i + 1;
				int argIndex = -1;
				int digits = j;
				while (digits < fmt.Length && char.IsDigit(fmt[digits]))
					digits++;
				if (digits > j && digits < fmt.Length && fmt[digits] == '$')
				{
					argIndex = int.Parse(fmt.Substring(j, digits - j)) - 1;
					j = digits + 1;
				}
				int flagsStart = j;
				while (j < fmt.Length && (fmt[j] == '-' || char.IsDigit(fmt[j])))
					j++;
				string width = fmt.Substring(flagsStart, j - flagsStart);
				if (j >= fmt.Length)
					break;
				char conv = fmt[j];
				string text;
				if (conv == 'n')
					text = System.Environment.NewLine;
				else if (conv == '%')
					text = "%";
				else
				{
					object arg = argIndex >= 0 ? (argIndex < args.Length ? args[argIndex] : null) : (next < args.Length ? args[next++] : null);
					if ((conv == 't' || conv == 'T') && j + 1 < fmt.Length)
					{
						char tc = fmt[++j];
						System.DateTime d = (System.DateTime)arg;
						switch (tc)
						{
							case 'b': case 'h': text = d.ToString("MMM", inv); break;
							case 'B': text = d.ToString("MMMM", inv); break;
							case 'a': text = d.ToString("ddd", inv); break;
							case 'A': text = d.ToString("dddd", inv); break;
							case 'd': text = d.ToString("dd", inv); break;
							case 'e': text = d.Day.ToString(inv); break;
							case 'm': text = d.ToString("MM", inv); break;
							case 'Y': text = d.ToString("yyyy", inv); break;
							case 'y': text = d.ToString("yy", inv); break;
							case 'H': text = d.ToString("HH", inv); break;
							case 'k': text = d.Hour.ToString(inv); break;
							case 'I': text = d.ToString("hh", inv); break;
							case 'l': text = (d.Hour % 12 == 0 ? 12 : d.Hour % 12).ToString(inv); break;
							case 'M': text = d.ToString("mm", inv); break;
							case 'S': text = d.ToString("ss", inv); break;
							case 'L': text = d.ToString("fff", inv); break;
							case 'p': text = d.Hour < 12 ? "am" : "pm"; break;
							case 'F': text = d.ToString("yyyy-MM-dd", inv); break;
							case 'T': text = d.ToString("HH:mm:ss", inv); break;
							case 'R': text = d.ToString("HH:mm", inv); break;
							case 'D': text = d.ToString("MM/dd/yy", inv); break;
							default: text = d.ToString(inv); break;
						}
						if (conv == 'T')
							text = text.ToUpperInvariant();
					}
					else
					{
						// Any conversion other than t, T, n or % prints the argument's string
						// here, and an unknown date suffix gets DateTime's default text.
						// java.util.Formatter throws UnknownFormatConversionException in both
						// cases.
						text = java.util.CollectionHelper.str(arg);
						if (conv == 'S')
							text = text.ToUpperInvariant();
					}
				}
				int w;
				if (width.Length > 0 && int.TryParse(width.TrimStart('-'), out w) && text.Length < w)
					text = width[0] == '-' ? text.PadRight(w) : text.PadLeft(w);
				sb.Append(text);
				i = j;
			}
			return sb.ToString();
		}
	}

	// One <record> element per record, inside a <log> document of the logger.dtd layout.
	public class XMLFormatter : Formatter
	{
		public XMLFormatter()
		{
		}

		private static void element(StringBuilder sb, string name, string value)
		{
			sb.Append("  <").Append(name).Append('>').Append(System.Security.SecurityElement.Escape(value)).Append("</").Append(name).Append(">\n");
		}

		public override string format(LogRecord record)
		{
			StringBuilder sb = new StringBuilder("<record>\n");
			element(sb, "date", System.DateTimeOffset.FromUnixTimeMilliseconds(record.getMillis()).ToLocalTime().ToString("yyyy-MM-dd'T'HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
			element(sb, "millis", record.getMillis().ToString());
			element(sb, "sequence", record.getSequenceNumber().ToString());
			if (record.getLoggerName() != null)
				element(sb, "logger", record.getLoggerName());
			element(sb, "level", record.getLevel().getName());
			if (record.getSourceClassName() != null)
				element(sb, "class", record.getSourceClassName());
			if (record.getSourceMethodName() != null)
				element(sb, "method", record.getSourceMethodName());
			element(sb, "thread", record.getThreadID().ToString());
			// A record without a message gets no message element here, while Java writes an empty
			// <message/> because its DTD requires one.
			if (record.getMessage() != null)
				element(sb, "message", formatMessage(record));
			java.lang.Throwable thrown = record.getThrown();
			if (thrown != null)
			{
				sb.Append("  <exception>\n");
				element(sb, "message", thrown.ToString());
				foreach (java.lang.StackTraceElement frame in thrown.getStackTrace())
				{
					sb.Append("  <frame>\n");
					element(sb, "class", frame.getClassName());
					element(sb, "method", frame.getMethodName());
					if (frame.getLineNumber() >= 0)
						element(sb, "line", frame.getLineNumber().ToString());
					sb.Append("  </frame>\n");
				}
				sb.Append("  </exception>\n");
			}
			return sb.Append("</record>\n").ToString();
		}

		public override string getHead(Handler h)
		{
			string encoding = h == null ? "UTF-8" : h.getEncoding() ?? h.textEncoding().WebName;
			return "<?xml version=\"1.0\" encoding=\"" + encoding + "\" standalone=\"no\"?>\n<!DOCTYPE log SYSTEM \"logger.dtd\">\n<log>\n";
		}

		public override string getTail(Handler h)
		{
			return "</log>\n";
		}
	}

	public abstract class Handler : java.lang.Object
	{
		private Formatter formatter;
		private Level level = Level.ALL;
		private string encoding;

		protected Handler()
		{
		}

		public abstract void publish(LogRecord record);

		public abstract void flush();

		public abstract void close();

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void setFormatter(Formatter newFormatter)
		{
			if (newFormatter == null)
				throw new java.lang.NullPointerException();
			formatter = newFormatter;
		}

		public virtual Formatter getFormatter()
		{
			return formatter;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void setLevel(Level newLevel)
		{
			if (newLevel == null)
				throw new java.lang.NullPointerException();
			level = newLevel;
		}

		public virtual Level getLevel()
		{
			return level;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void setEncoding(string encoding)
		{
			// No check is made here. Java throws UnsupportedEncodingException for an unsupported
			// name, while this stub fails only when textEncoding passes the name to
			// Encoding.GetEncoding.
			this.encoding = encoding;
		}

		public virtual string getEncoding()
		{
			return encoding;
		}

		internal Encoding textEncoding()
		{
			return encoding == null ? Encoding.Default : Encoding.GetEncoding(encoding);
		}

		public virtual bool isLoggable(LogRecord record)
		{
			// No Filter is consulted here, unlike Java's Handler.
			return record != null && level.intValue() != Level.OFF.intValue() && record.getLevel().intValue() >= level.intValue();
		}
	}

	// Writes formatted records to a text writer, with the formatter's head before the first one.
	public class StreamHandler : Handler
	{
		private TextWriter writer;
		private bool doneHeader;

		public StreamHandler()
		{
			// Java's StreamHandler starts at level INFO and reads its level, formatter and
			// encoding from LogManager properties; this stub keeps the ALL level from Handler and
			// ignores those properties.
			setFormatter(new SimpleFormatter());
		}

		internal void setWriter(TextWriter w)
		{
			writer = w;
			doneHeader = false;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void publish(LogRecord record)
		{
			// Formatter and writer exceptions propagate from here; Java's StreamHandler reports
			// them to its ErrorManager and goes on.
			if (writer == null || !isLoggable(record))
				return;
			string msg = getFormatter().format(record);
			if (!doneHeader)
			{
				writer.Write(getFormatter().getHead(this));
				doneHeader = true;
			}
			writer.Write(msg);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void flush()
		{
			if (writer != null)
				writer.Flush();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal void flushAndClose(bool closeWriter)
		{
			if (writer == null)
				return;
			if (!doneHeader)
			{
				writer.Write(getFormatter().getHead(this));
				doneHeader = true;
			}
			writer.Write(getFormatter().getTail(this));
			writer.Flush();
			if (closeWriter)
				writer.Dispose();
			writer = null;
		}

		public override void close()
		{
			flushAndClose(true);
		}
	}

	// Writes to the standard error stream, INFO and above by default.
	public class ConsoleHandler : StreamHandler
	{
		public ConsoleHandler()
		{
			setLevel(Level.INFO);
			setWriter(System.Console.Error);
		}

		public override void publish(LogRecord record)
		{
			base.publish(record);
			flush();
		}

		public override void close()
		{
			flushAndClose(false);
		}
	}

	// Writes to files named by a pattern (%t temp dir, %h user home, %g generation, %u unique number,
	// %% percent); once a file passes the byte limit the generations shift up by one and a new file starts.
	public class FileHandler : StreamHandler
	{
		private readonly string pattern;
		private readonly int limit;
		private readonly int count;
		private readonly bool append;
		private string[] files;
		private CountingStream current;

		public FileHandler(string pattern) : this(pattern, 0, 1, false)
		{
		}

		public FileHandler(string pattern, bool append) : this(pattern, 0, 1, append)
		{
		}

		public FileHandler(string pattern, int limit, int count) : this(pattern, limit, count, false)
		{
		}

		public FileHandler(string pattern, int limit, int count, bool append)
		{
			if (limit < 0 || count < 1 || pattern.Length < 1)
				throw new java.lang.IllegalArgumentException();
			this.pattern = pattern;
			this.limit = limit;
			this.count = count;
			this.append = append;
			// Java's FileHandler uses XMLFormatter by default; this one keeps the SimpleFormatter
			// set by StreamHandler.
			setLevel(Level.ALL);
			openFiles();
		}

		private void openFiles()
		{
			for (int unique = 0; unique < 100; unique++)
			{
				files = new string[count];
				for (int g = 0; g < count; g++)
					files[g] = generate(pattern, g, unique, count);
				try
				{
					lockStream = new FileStream(files[0] + ".lck", FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose);
				}
				catch (IOException)
				{
					continue;
				}
				if (append)
					open(files[0], true);
				else
					rotate();
				return;
			}
			throw new java.io.IOException("Couldn't get lock for " + pattern);
		}

		private FileStream lockStream;

		private void open(string fileName, bool appendTo)
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
			if (!Directory.Exists(dir))
				throw new java.io.IOException("Couldn't open " + fileName);
			FileStream fs = new FileStream(fileName, appendTo ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
			current = new CountingStream(fs);
			setWriter(new StreamWriter(current, textEncoding()));
		}

		private static string generate(string pattern, int generation, int unique, int count)
		{
			StringBuilder sb = new StringBuilder();
			bool sawG = false, sawU = false;
			for (int i = 0; i < pattern.Length; i++)
			{
				char c = pattern[i];
				if (c == '%' && i + 1 < pattern.Length)
				{
					char n = pattern[++i];
					switch (n)
					{
						case 't': sb.Append(Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar)); continue;
						case 'h': sb.Append(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile)); continue;
						case 'g': sb.Append(generation); sawG = true; continue;
						case 'u': sb.Append(unique); sawU = true; continue;
						case '%': sb.Append('%'); continue;
						default: sb.Append('%'); i--; continue;
					}
				}
				sb.Append(c == '/' ? Path.DirectorySeparatorChar : c);
			}
			if (count > 1 && !sawG)
				sb.Append('.').Append(generation);
			if (unique > 0 && !sawU)
				sb.Append('.').Append(unique);
			return sb.ToString();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void publish(LogRecord record)
		{
			if (!isLoggable(record))
				return;
			base.publish(record);
			flush();
			if (limit > 0 && current != null && current.Written >= limit)
				rotate();
		}

		private void rotate()
		{
			flushAndClose(true);
			current = null;
			for (int g = count - 2; g >= 0; g--)
			{
				if (File.Exists(files[g]))
				{
					if (File.Exists(files[g + 1]))
						File.Delete(files[g + 1]);
					File.Move(files[g], files[g + 1]);
				}
			}
			open(files[0], false);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void close()
		{
			flushAndClose(true);
			if (lockStream != null)
			{
				lockStream.Dispose();
				lockStream = null;
			}
		}

		// Counts the bytes written, for the size limit.
		private sealed class CountingStream : Stream
		{
			private readonly Stream inner;
			internal long Written;

			internal CountingStream(FileStream inner)
			{
				this.inner = inner;
				Written = inner.Length;
			}

			public override bool CanRead => false;
			public override bool CanSeek => false;
			public override bool CanWrite => true;
			public override long Length => inner.Length;
			public override long Position { get => inner.Position; set => throw new System.NotSupportedException(); }
			public override void Flush() => inner.Flush();
			public override int Read(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();
			public override long Seek(long offset, SeekOrigin origin) => throw new System.NotSupportedException();
			public override void SetLength(long value) => throw new System.NotSupportedException();

			public override void Write(byte[] buffer, int offset, int count)
			{
				inner.Write(buffer, offset, count);
				Written += count;
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing)
					inner.Dispose();
				base.Dispose(disposing);
			}
		}
	}
}
