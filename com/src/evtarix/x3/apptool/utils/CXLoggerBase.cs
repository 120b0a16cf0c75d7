/*
 * Provides one process-wide logger, built in the static constructor and reached through getLogger.
 * It filters lines by level, formats them and writes them to an optional log file and to the
 * console. Formatted log calls pass through logLevelFilter; the private println then builds a
 * timestamped line and hands it to a synchronized println that writes it. The level can be set
 * directly, raised with setLogLevelIfHigher, or set by name only while no change has yet been
 * made. A separate static table keeps a stack of CXLoggerStep entries for each numeric id.
 */
namespace evtarix.x3.apptool.utils
{
	using global::java.lang;
	using global::java.text;
	using global::java.util;
	using global::IKVM.Attributes;
	using global::System.Runtime.CompilerServices;

	public class CXLoggerBase : Object
	{
		private const string FORMAT_TSTAMP = "HH:mm:ss:SSS";

		internal const string NULL = "null";

		private const char SEPARATOR = ',';

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static CXLoggerBase sLogger;

		/// <summary>
		/// SimpleDateFormat is not thread-safe, so each use in println locks on this shared
		/// instance.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static SimpleDateFormat sTStampFormat;

		private EXLogLevel pCurrentLevel;

		private bool pLogConsoleFlag;

		private CXLoggerFile pLoggerFile;

		/// <summary>
		/// Counts calls to setLogLevel(EXLogLevel). Any value above zero makes setLogLevel(string)
		/// refuse the change.
		/// </summary>
		private int pNbChange;

		[Signature("Ljava/util/Map<Ljava/lang/Long;Lcom/sage/x3/apptool/utils/CXLoggerStepStack;>;")]
		private static Map sSteps;

		private const string NO_STEP = "no step available in Thread [%d]";

		[LineNumberTable(32)]
		public static CXLoggerBase getLogger()
		{
			return sLogger;
		}

		[LineNumberTable(89)]
		public virtual EXLogLevel getCurrentLevel()
		{
			return pCurrentLevel;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 162, 119
		})]
		public virtual CXLoggerStep peekStep(long aId)
		{
			CXLoggerStepStack stepStack = (CXLoggerStepStack)sSteps.get(Long.valueOf(aId));
			CXLoggerStep result;
			if (stepStack != null && !stepStack.isEmpty())
			{
				result = (CXLoggerStep)stepStack.peek();
			}
			else
			{
				// With no stack or an empty one, returns a new placeholder step holding 0 and a
				// message naming the id, rather than null.
				result = new CXLoggerStep(0, String.format("no step available in Thread [%d]", new object[]
				{
					Long.valueOf(aId)
				}));
			}
			return result;
		}

		[Signature("(Ljava/lang/Class<*>;Lcom/sage/x3/apptool/utils/EXLogLevel;Ljava/lang/String;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 111, 130, 108
		})]
		public virtual void log(Class aClass, EXLogLevel aLevel, string aLine)
		{
			println(aClass, aLevel, aLine);
		}

		[Signature("(Ljava/lang/Class<*>;Lcom/sage/x3/apptool/utils/EXLogLevel;Ljava/lang/String;[Ljava/lang/Object;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 109, 162, 106, 115
		})]
		public virtual void log(Class aClass, EXLogLevel aLevel, string aFormat, params object[] aArgs)
		{
			// The filter runs before String.format, so discarded messages are never formatted;
			// println applies the filter again.
			if (logLevelFilter(aLevel))
			{
				println(aClass, aLevel, String.format(aFormat, aArgs));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 129, 66, 119, 100,
			103, 147
		})]
		public virtual CXLoggerStep pushStep(long aId, string aLine)
		{
			// The stack for an id is created on its first push and stays in the table after it
			// empties.
			CXLoggerStepStack stepStack = (CXLoggerStepStack)sSteps.get(Long.valueOf(aId));
			if (stepStack == null)
			{
				stepStack = new CXLoggerStepStack();
				sSteps.put(Long.valueOf(aId), stepStack);
			}
			return stepStack.push(aLine);
		}

		[LineNumberTable(144)]
		public virtual bool logLevelFilter(EXLogLevel aLevel)
		{
			return aLevel.isLowerOrEqualThan(pCurrentLevel);
		}

		[LineNumberTable(new byte[]
		{
			159, 126, 130, 119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual CXLoggerStep popStep(long aId)
		{
			CXLoggerStepStack stepStack = (CXLoggerStepStack)sSteps.get(Long.valueOf(aId));
			CXLoggerStep result;
			if (stepStack != null && !stepStack.isEmpty())
			{
				// Follows the same placeholder rule as peekStep when nothing is stacked.
				result = (CXLoggerStep)stepStack.pop();
			}
			else
			{
				result = new CXLoggerStep(0, String.format("no step available in Thread [%d]", new object[]
				{
					Long.valueOf(aId)
				}));
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			159, 93, 130, 104, 111
		})]
		public virtual void setLogLevel(EXLogLevel aLevel)
		{
			pCurrentLevel = aLevel;
			pNbChange++;
		}

		[LineNumberTable(new byte[]
		{
			159, 91, 162, 104, 100,
			120, 105, 191, 7, 104,
			191, 3
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLogLevel(string aLibLevel)
		{
			// The rules apply in order. An unknown name is reported and ignored. Any earlier
			// change, including one from setLogLevelIfHigher, blocks this call. Otherwise the
			// level is set, which counts as a change, so a second call by name is rejected.
			EXLogLevel level = EXLogLevel.findLevel(aLibLevel);
			if (level == null)
			{
				internalLog("Can't set log level to [%s]: unknown level.", new object[]
				{
					aLibLevel
				});
			}
			else if (hasLevelModified())
			{
				internalLog("Setting log level to [%s] is rejected. CurrentLevel modified [%d] time", new object[]
				{
					aLibLevel,
					Integer.valueOf(getNbLevelModifications())
				});
			}
			else
			{
				setLogLevel(level);
				internalLog("Set log level to [%s].", new object[]
				{
					getCurrentLevel().name()
				});
			}
		}

		[LineNumberTable(96)]
		private int getNbLevelModifications()
		{
			return pNbChange;
		}

		[Signature("(Ljava/lang/Class<*>;Lcom/sage/x3/apptool/utils/EXLogLevel;Ljava/lang/String;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 104, 66, 109, 100,
			104, 112, 119, 117, 123,
			156, 112, 143
		})]
		private void println(Class aClass, EXLogLevel aLevel, string aLine)
		{
			if (logLevelFilter(aLevel))
			{
				if (aLine == null)
				{
					aLine = "null";
				}
				// Capacity starts at the message length plus 32, and StringBuilder grows past that
				// when needed.
				StringBuilder stringBuilder = new StringBuilder(String.instancehelper_length(aLine) + 32);
				lock (sTStampFormat)
				{
					stringBuilder.append(((DateFormat)sTStampFormat).format(new Date()));
				}
				stringBuilder.append(',').append(aLevel.getLetter());
				// The class name, padded to 20 by alignStringToLeft, appears when the message
				// level is DEBUG or higher by EXLogLevel's ordering, or when the current level is
				// debug. The result is time,letter,class,line or time,letter,line.
				if (aLevel.isHigherOrEqualThan(EXLogLevel.DEBUG) || pCurrentLevel.isDebug())
				{
					stringBuilder.append(',').append(global::com.lornetro.util.CStringFacilities.alignStringToLeft(aClass.getSimpleName(), 20));
				}
				stringBuilder.append(',').append(aLine);
				println(stringBuilder.toString());
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 100, 130, 105, 109,
			105, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private void println(string aLine)
		{
			// Because the method is synchronized, lines from several threads are written whole and
			// in the same order to file and console. With no file and the console off, the line is
			// dropped.
			if (hasLoggerFile())
			{
				pLoggerFile.println(aLine);
			}
			if (consoleOn())
			{
				global::java.lang.System.@out.println(aLine);
			}
		}

		[LineNumberTable(110)]
		public virtual bool hasLoggerFile()
		{
			return pLoggerFile != null;
		}

		[LineNumberTable(82)]
		internal virtual bool consoleOn()
		{
			return pLogConsoleFlag;
		}

		[LineNumberTable(new byte[]
		{
			159, 95, 162, 104
		})]
		public virtual void setLoggerFile(CXLoggerFile aLoggerFile)
		{
			pLoggerFile = aLoggerFile;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 113, 130, 124
		})]
		private void internalLog(string aFormat, params object[] aArgs)
		{
			// The three-argument log is used, so the already formatted text goes to println
			// unchanged, tagged with the current level and this class.
			log(Object.instancehelper_getClass(this), getCurrentLevel(), String.format(aFormat, aArgs));
		}

		[LineNumberTable(103)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool hasLevelModified()
		{
			return getNbLevelModifications() > 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 130, 233, 21,
			140, 200, 232, 102
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CXLoggerBase()
		{
			// The defaults are INFO level, console on, no log file and no level changes yet.
			pCurrentLevel = EXLogLevel.INFO;
			pLogConsoleFlag = true;
			pNbChange = 0;
		}

		[LineNumberTable(new byte[]
		{
			159, 97, 66, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void razLoggerFile()
		{
			// After this call only the console, if it is on, receives lines.
			setLoggerFile(null);
		}

		[LineNumberTable(new byte[]
		{
			159, 96, 65, 67, 104
		})]
		public virtual void setLoggerConsole(bool aLogConsoleFlag)
		{
			pLogConsoleFlag = aLogConsoleFlag;
		}

		[LineNumberTable(new byte[]
		{
			159, 86, 66, 111, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLogLevelIfHigher(EXLogLevel aLevel)
		{
			// Only a strictly higher level is applied; otherwise nothing changes and the change
			// count stays the same.
			if (aLevel.isHigherThan(pCurrentLevel))
			{
				setLogLevel(aLevel);
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 136, 66, 139, 240,
			81
		})]
		static CXLoggerBase()
		{
			sLogger = new CXLoggerBase();
			sTStampFormat = new SimpleDateFormat("HH:mm:ss:SSS");
			sSteps = new Hashtable();
		}
	}
}
