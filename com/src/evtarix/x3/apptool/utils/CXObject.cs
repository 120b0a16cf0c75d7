/*
 * Base object that gives subclasses logging helpers, instance descriptions and time formatting.
 * Each instance takes a logger from CXLoggerBase when it is built and forwards its log calls to
 * it, tagged with the runtime class. Info, debug and warning lines pass through logAtStepLevel,
 * which looks up the current thread's top step and indents the line by that step's prefix.
 * logBeginStep and logEndStep push and pop that thread's step, but only while info logging is on,
 * so each begin needs a matching end on the same thread under the same info setting. The date and
 * number formatters are static and shared by all instances.
 */
using java.lang;
using java.util;


using CException = com.lornetro.util.CException;
using CStringFacilities = com.lornetro.util.CStringFacilities;
using CXStringUtils = com.lornetro.util.CXStringUtils;
using IDescriber = com.lornetro.util.IDescriber;
using java.text;
using MethodImpl = System.Runtime.CompilerServices.MethodImplAttribute;
using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;

namespace evtarix.x3.apptool.utils
{
    public class CXObject : java.lang.Object, IDescriber, IXLogger
    {
        [global::System.Runtime.CompilerServices.SpecialName]
        public static void tb()
        {
        }

		/// <summary>
		/// The shared formatters are built once here. SimpleDateFormat keeps internal state while
		/// formatting, which is why getFormatedFullDate locks on it.
		/// </summary>
		static CXObject()
		{
			EMPTY = "";
			LIB_NULL = "null";
			FORMAT_NANO = "######0.000";
			sNanoFormat = new DecimalFormat(FORMAT_NANO);
			sFullDateFormat = new SimpleDateFormat(FORMAT_FULLDATE);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getFormatedFullDate(Date aDate)
		{
			lock (sFullDateFormat)
			{
				return sFullDateFormat.format(aDate);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual double getNanoDuration(long aStartNano)
		{
			// Elapsed time since a System.nanoTime reading; a start of 1,000,000 and a now of
			// 3,500,000 give 2,500,000.
			long now = global::java.lang.System.nanoTime();
			return now - aStartNano;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getFormatNanoDuration(double aNanoDuration)
		{
			// Divides nanoseconds by one million to get milliseconds with three decimals, so
			// 2,500,000 prints as 2.500 using the default locale's separator.
			return sNanoFormat.format(aNanoDuration / 1e+06);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getName()
		{
			// The name is the object's hash code as decimal text.
			int hashCode = java.lang.Object.instancehelper_hashCode(this);
			return java.lang.String.valueOf(hashCode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool logLevelFilter(EXLogLevel aLevel)
		{
			return this.pLogger.logLevelFilter(aLevel);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLogInfoOn()
		{
			return this.logLevelFilter(EXLogLevel.INFO);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logDebug(string aLine)
		{
			this.logAtStepLevel(EXLogLevel.DEBUG, aLine);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void logAtStepLevel(EXLogLevel aLogLevel, string aLine)
		{

			// The thread id selects this thread's own step nesting. A level-zero step means no
			// indentation, so the line is logged unchanged.
			CXLoggerStep stepInfo = this.pLogger.peekStep(Thread.currentThread().getId());
			if (stepInfo.isLevelZero())
			{
				this.pLogger.log(java.lang.Object.instancehelper_getClass(this), aLogLevel, aLine);
			}
			else
			{
				// Otherwise the step prefix goes in front of the line; at level 2 the line gets
				// four leading spaces.
				this.pLogger.log(java.lang.Object.instancehelper_getClass(this), aLogLevel, "%s%s", new object[]
				{
					stepInfo.getPrefixLevel(),
					aLine
				});
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLogDebugOn()
		{
			return this.logLevelFilter(EXLogLevel.DEBUG);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logError(string aLine)
		{
			this.pLogger.log(java.lang.Object.instancehelper_getClass(this), EXLogLevel.ERROR, aLine);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLogErrorOn()
		{
			return this.logLevelFilter(EXLogLevel.ERROR);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logError(string aFormat, params object[] aArgs)
		{
			// The level is checked before formatting, so no string is built for a message that
			// would be dropped; the other format overloads follow the same pattern.
			if (this.pLogger.logLevelFilter(EXLogLevel.ERROR))
			{
				this.logError(java.lang.String.format(aFormat, aArgs));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EXLogLevel getLogLevel()
		{
			return this.pLogger.getCurrentLevel();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logError(System.Exception e, string aLine)
		{
			if (this.isLogErrorOn())
			{
				// Chooses the separator between the message and the exception text: char 10
				// (newline) when getLogLevel().isHigherOrEqualThan(DEBUG) holds, otherwise char
				// 167. Newlines inside the exception text are always replaced by '§', so outside
				// that case the whole entry stays on one line.
				int value = (!this.getLogLevel().isHigherOrEqualThan(EXLogLevel.DEBUG)) ? 167 : 10;
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.append(aLine);
				stringBuilder.append((char)value);
				stringBuilder.append(java.lang.String.instancehelper_replace(CException.eInString(e), '\n', '§'));
				this.logError(stringBuilder.toString());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logInfo(string aLine)
		{
			this.logAtStepLevel(EXLogLevel.INFO, aLine);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLogWarningOn()
		{
			return this.logLevelFilter(EXLogLevel.WARNING);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logWarning(string aLine)
		{
			this.logAtStepLevel(EXLogLevel.WARNING, aLine);
		}

		public virtual int getLengthOfDescr()
		{
			return 64;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string toStringDescr()
		{
			// The length only sets the builder's initial capacity; the description may grow past
			// it.
			int lengthOfDescr = this.getLengthOfDescr();
			StringBuilder sb = new StringBuilder(lengthOfDescr);
			return this.addDescrInSB(sb).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual StringBuilder addDescrInSB(StringBuilder aSB)
		{
			// Appends text such as " instance=[CXObject_12345]", made from the simple class name
			// and the hash code.
			CXStringUtils.appendInSB(aSB, " instance=[%s_%d]", new object[]
			{
				java.lang.Object.instancehelper_getClass(this).getSimpleName(),
				Integer.valueOf(java.lang.Object.instancehelper_hashCode(this))
			});
			return aSB;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CXObject()
		{
			// The logger is fetched once here and used by every log, filter and level method of
			// this instance.
			this.pLogger = CXLoggerBase.getLogger();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getFormatedFullDate(long aNbMillisecs)
		{
			global::java.util.Date aDate = new global::java.util.Date(aNbMillisecs);
			return getFormatedFullDate(aDate);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getFormatedFullDate()
		{
			return getFormatedFullDate(new global::java.util.Date());
		}

		public virtual CXLoggerBase getLogger()
		{
			return this.pLogger;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual string getNanoDurationInStr(long aStartNano)
		{
			double nanoDuration = this.getNanoDuration(aStartNano);
			return getFormatNanoDuration(nanoDuration);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getSizedName(int aSize)
		{
			string name = this.getName();
			// The hash-code name is aligned to the left within aSize characters.
			return CStringFacilities.alignStringToLeft(name, aSize);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isLogBufferOn()
		{
			return this.logLevelFilter(EXLogLevel.BUFFER);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logBeginStep(string aFormat, params object[] aArgs)
		{
			if (this.isLogInfoOn())
			{
				// Formatting happens only when arguments are given, so a plain text that contains
				// '%' is used verbatim.
				string line = (aArgs != null && aArgs.Length > 0) ? java.lang.String.format(aFormat, aArgs) : aFormat;
				// Pushes before logging, so the begin line uses the new step's shallower prefix. A
				// first step at level 1 prints with no indent, while lines inside it get two
				// spaces.
				CXLoggerStep stepInfo = this.pLogger.pushStep(Thread.currentThread().getId(), line);
				this.pLogger.log(java.lang.Object.instancehelper_getClass(this), EXLogLevel.INFO, "%sStepBegin: %s", new object[]
				{
					stepInfo.getPrefixBeginEnd(),
					stepInfo.getLine()
				});
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logBuffer(string aLine)
		{
			this.pLogger.log(java.lang.Object.instancehelper_getClass(this), EXLogLevel.BUFFER, aLine);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logBuffer(string aFormat, params object[] aArgs)
		{
			if (this.pLogger.logLevelFilter(EXLogLevel.BUFFER))
			{
				this.logBuffer(java.lang.String.format(aFormat, aArgs));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logDebug(string aFormat, params object[] aArgs)
		{
			if (this.isLogDebugOn())
			{
				this.logDebug(java.lang.String.format(aFormat, aArgs));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logEndStep()
		{
			if (this.isLogInfoOn())
			{
				// Pops before logging, so the end line shows the closed step's text at the same
				// indent as its begin line.
				CXLoggerStep stepInfo = this.pLogger.popStep(Thread.currentThread().getId());
				this.pLogger.log(java.lang.Object.instancehelper_getClass(this), EXLogLevel.INFO, "%sStepEnd..: %s", new object[]
				{
					stepInfo.getPrefixBeginEnd(),
					stepInfo.getLine()
				});
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logError(System.Exception e)
		{
			if (this.isLogErrorOn())
			{
				// Goes through the format-based logError, which checks the error level a second
				// time.
				this.logError("Throwable:%s", new object[]
				{
					CException.eInString(e)
				});
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logError(System.Exception e, string aFormat, params object[] aArgs)
		{
			if (this.isLogErrorOn())
			{
				this.logError(e, java.lang.String.format(aFormat, aArgs));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logInfo(string aFormat, params object[] aArgs)
		{
			if (this.pLogger.logLevelFilter(EXLogLevel.INFO))
			{
				this.logInfo(java.lang.String.format(aFormat, aArgs));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logWarning(string aFormat, params object[] aArgs)
		{
			if (this.isLogWarningOn())
			{
				this.logWarning(java.lang.String.format(aFormat, aArgs));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLogLevel(EXLogLevel aLevel)
		{
			this.pLogger.setLogLevel(aLevel);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLogLevel(string aLibLevel)
		{
			this.pLogger.setLogLevel(aLibLevel);
		}

		public static string EMPTY; // = ""

		public static string LIB_NULL; // = "null"

		private static string FORMAT_NANO; // = "######0.000"

		private static DecimalFormat sNanoFormat;

		private static SimpleDateFormat sFullDateFormat;

		private CXLoggerBase pLogger;

		/// <summary>
		/// 24-hour pattern precise to the second, used by the shared date formatter.
		/// </summary>
		private const string FORMAT_FULLDATE = "yyyy-MM-dd HH:mm:ss";
	}


}
