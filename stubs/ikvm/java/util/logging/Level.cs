// Stand-in for java.util.logging.Level and java.util.logging.LogRecord of the Java class library.
namespace java.util.logging
{
	public class Level : java.lang.Object
	{
		public static readonly Level OFF = new Level("OFF", int.MaxValue);
		public static readonly Level SEVERE = new Level("SEVERE", 1000);
		public static readonly Level WARNING = new Level("WARNING", 900);
		public static readonly Level INFO = new Level("INFO", 800);
		public static readonly Level CONFIG = new Level("CONFIG", 700);
		public static readonly Level FINE = new Level("FINE", 500);
		public static readonly Level FINER = new Level("FINER", 400);
		public static readonly Level FINEST = new Level("FINEST", 300);
		public static readonly Level ALL = new Level("ALL", int.MinValue);

		/// <summary>
		/// parse searches only these nine levels, so a level made through the protected constructor
		/// is never found by name or value; Java registers every level it constructs and finds
		/// those too.
		/// </summary>
		private static readonly Level[] known = { OFF, SEVERE, WARNING, INFO, CONFIG, FINE, FINER, FINEST, ALL };

		private readonly string name;
		private readonly int value;

		protected Level(string name, int value)
		{
			if (name == null)
				throw new java.lang.NullPointerException();
			this.name = name;
			this.value = value;
		}

		public virtual string getName()
		{
			return name;
		}

		/// <summary>
		/// Returns the plain name; Java looks the name up in the level's resource bundle.
		/// </summary>
		public virtual string getLocalizedName()
		{
			return name;
		}

		public int intValue()
		{
			return value;
		}

		// A level name (SEVERE, INFO, ...) or an integer value.
		public static Level parse(string name)
		{
			if (name == null)
				throw new java.lang.NullPointerException();
			foreach (Level l in known)
				if (l.name == name)
					return l;
			int v;
			if (int.TryParse(name, out v))
			{
				foreach (Level l in known)
					if (l.value == v)
						return l;
				return new Level(name, v);
			}
			throw new java.lang.IllegalArgumentException("Bad level \"" + name + "\"");
		}

		public sealed override string toString()
		{
			return name;
		}

		public override bool equals(object ox)
		{
			Level l = ox as Level;
			return l != null && l.value == value;
		}

		public override int hashCode()
		{
			return value;
		}
	}

	public class LogRecord : java.lang.Object
	{
		private static long globalSequenceNumber;

		private Level level;
		private string message;
		private long millis;
		private long sequenceNumber;
		private string sourceClassName;
		private string sourceMethodName;
		private string loggerName;
		private object[] parameters;
		private java.lang.Throwable thrown;
		private int threadID;

		public LogRecord(Level level, string msg)
		{
			if (level == null)
				throw new java.lang.NullPointerException();
			this.level = level;
			message = msg;
			millis = java.lang.System.currentTimeMillis();
			sequenceNumber = System.Threading.Interlocked.Increment(ref globalSequenceNumber) - 1;
			threadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
		}

		public virtual Level getLevel() { return level; }
		/// <summary>
		/// Accepts null here, whereas Java's LogRecord.setLevel throws NullPointerException.
		/// </summary>
		public virtual void setLevel(Level level) { this.level = level; }
		public virtual string getMessage() { return message; }
		public virtual void setMessage(string message) { this.message = message; }
		public virtual long getMillis() { return millis; }
		public virtual void setMillis(long millis) { this.millis = millis; }
		public virtual long getSequenceNumber() { return sequenceNumber; }
		public virtual string getSourceClassName() { return sourceClassName; }
		public virtual void setSourceClassName(string sourceClassName) { this.sourceClassName = sourceClassName; }
		public virtual string getSourceMethodName() { return sourceMethodName; }
		public virtual void setSourceMethodName(string sourceMethodName) { this.sourceMethodName = sourceMethodName; }
		public virtual string getLoggerName() { return loggerName; }
		public virtual void setLoggerName(string name) { loggerName = name; }
		public virtual object[] getParameters() { return parameters; }
		public virtual void setParameters(object[] parameters) { this.parameters = parameters; }
		public virtual java.lang.Throwable getThrown() { return thrown; }
		public virtual void setThrown(java.lang.Throwable thrown) { this.thrown = thrown; }
		public virtual int getThreadID() { return threadID; }
	}
}
