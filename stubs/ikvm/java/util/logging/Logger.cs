// Stand-in for java.util.logging.Logger and java.util.logging.LogManager of the Java class library:
// named loggers in a dot-separated hierarchy under a root logger ("") that has a ConsoleHandler at INFO;
// records go to a logger's handlers and, unless turned off, to its parents' handlers.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace java.util.logging
{
	public class Logger : java.lang.Object
	{
		private readonly string name;
		private readonly List<Handler> handlers = new List<Handler>();
		private Level level;
		private Logger parent;
		private bool useParentHandlers = true;

		protected Logger(string name, string resourceBundleName)
		{
			// resourceBundleName is ignored here, whereas Java loads it as this logger's resource
			// bundle.
			this.name = name;
		}

		public static Logger getLogger(string name, ikvm.@internal.CallerID callerID)
		{
			return getLogger(name);
		}

		public static Logger getLogger(string name)
		{
			if (name == null)
				throw new java.lang.NullPointerException();
			return LogManager.getLogManager().demandLogger(name);
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual Level getLevel()
		{
			return level;
		}

		public virtual void setLevel(Level newLevel)
		{
			level = newLevel;
		}

		public virtual Logger getParent()
		{
			return parent;
		}

		public virtual void setParent(Logger parent)
		{
			if (parent == null)
				throw new java.lang.NullPointerException();
			this.parent = parent;
		}

		public virtual bool getUseParentHandlers()
		{
			return useParentHandlers;
		}

		public virtual void setUseParentHandlers(bool useParentHandlers)
		{
			this.useParentHandlers = useParentHandlers;
		}

		public virtual void addHandler(Handler handler)
		{
			if (handler == null)
				throw new java.lang.NullPointerException();
			lock (handlers)
				handlers.Add(handler);
		}

		public virtual void removeHandler(Handler handler)
		{
			if (handler == null)
				return;
			lock (handlers)
				handlers.Remove(handler);
		}

		public virtual Handler[] getHandlers()
		{
			lock (handlers)
				return handlers.ToArray();
		}

		private int effectiveLevel()
		{
			for (Logger l = this; l != null; l = l.parent)
				if (l.level != null)
					return l.level.intValue();
			return Level.INFO.intValue();
		}

		public virtual bool isLoggable(Level level)
		{
			int eff = effectiveLevel();
			return level.intValue() >= eff && eff != Level.OFF.intValue();
		}

		/// <summary>
		/// No Filter is consulted here; Java also drops records that the logger's filter rejects.
		/// </summary>
		public virtual void log(LogRecord record)
		{
			if (!isLoggable(record.getLevel()))
				return;
			for (Logger l = this; l != null; l = l.parent)
			{
				foreach (Handler h in l.getHandlers())
					h.publish(record);
				if (!l.useParentHandlers)
					break;
			}
		}

		public virtual void log(Level level, string msg)
		{
			if (!isLoggable(level))
				return;
			LogRecord r = new LogRecord(level, msg);
			r.setLoggerName(name);
			log(r);
		}

		public virtual void logp(Level level, string sourceClass, string sourceMethod, string msg)
		{
			if (!isLoggable(level))
				return;
			LogRecord r = new LogRecord(level, msg);
			r.setLoggerName(name);
			r.setSourceClassName(sourceClass);
			r.setSourceMethodName(sourceMethod);
			log(r);
		}

	}

	public class LogManager : java.lang.Object
	{
		private static LogManager manager;

		/// <summary>
		/// Loggers are held by strong references, so none is ever collected; Java's LogManager
		/// keeps them through weak references.
		/// </summary>
		private readonly Dictionary<string, Logger> loggers = new Dictionary<string, Logger>();
		private readonly Logger root;

		protected LogManager()
		{
			// The root setup is fixed here; Java's LogManager reads it from the logging
			// configuration, where the default is likewise INFO with a ConsoleHandler.
			root = new RootLogger();
			root.setLevel(Level.INFO);
			root.addHandler(new ConsoleHandler());
			loggers[""] = root;
		}

		public static LogManager getLogManager()
		{
			lock (typeof(LogManager))
				return manager ?? (manager = new LogManager());
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual Logger getLogger(string name)
		{
			Logger l;
			return loggers.TryGetValue(name, out l) ? l : null;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual Enumeration getLoggerNames()
		{
			ArrayList names = new ArrayList();
			foreach (string n in loggers.Keys)
				names.add(n);
			return Collections.enumeration(names);
		}

		// Adds a logger under its name, linking it below its nearest existing ancestor and above the
		// existing loggers below it.
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool addLogger(Logger logger)
		{
			string name = logger.getName();
			if (name == null)
				throw new java.lang.NullPointerException();
			if (loggers.ContainsKey(name))
				return false;
			loggers[name] = logger;
			logger.setParent(nearestAncestor(name));
			foreach (Logger other in loggers.Values)
			{
				if (other != logger && other != root && other.getName().StartsWith(name + ".") && isAbove(other.getParent(), name))
					other.setParent(logger);
			}
			return true;
		}

		private static bool isAbove(Logger p, string name)
		{
			return p == null || p.getName().Length < name.Length;
		}

		private Logger nearestAncestor(string name)
		{
			for (int dot = name.LastIndexOf('.'); dot > 0; dot = name.LastIndexOf('.', dot - 1))
			{
				Logger l;
				if (loggers.TryGetValue(name.Substring(0, dot), out l))
					return l;
			}
			return root;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal Logger demandLogger(string name)
		{
			Logger l = getLogger(name);
			if (l == null)
			{
				l = new NamedLogger(name);
				addLogger(l);
			}
			return l;
		}

		private sealed class NamedLogger : Logger
		{
			internal NamedLogger(string name) : base(name, null)
			{
			}
		}

		private sealed class RootLogger : Logger
		{
			internal RootLogger() : base("", null)
			{
			}
		}
	}
}
