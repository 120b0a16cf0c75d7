/*
 * Declares an activity logger that is also an IDescriber. Each call passes the calling object and
 * a method name with the line, at info, warning or error severity, or at a java.util.logging Level
 * through log. The isLoggable checks report whether a level would be written, so a caller can test
 * before building a line. getRequester returns the related IActivityRequester. The nine string
 * constants are named after the java.util.logging levels.
 */
using com.lornetro.util;
using IKVM.Attributes;
using java.util.logging;

namespace com.lornetro.util.logging
{
	[Implements(new string[] { "com.lornetro.util.IDescriber" })]
	public interface IActivityLogger : IDescriber
	{
		// Repeats the nine level-name constants, copied from the interface in the static
		// constructor.
		[HideFromJava]
		public static class __Fields
		{
			public static readonly string ALL;

			public static readonly string CONFIG;

			public static readonly string FINE;

			public static readonly string FINER;

			public static readonly string FINEST;

			public static readonly string INFO;

			public static readonly string OFF;

			public static readonly string SEVERE;

			public static readonly string WARNING;

			static __Fields()
			{
				ALL = IActivityLogger.ALL;
				CONFIG = IActivityLogger.CONFIG;
				FINE = IActivityLogger.FINE;
				FINER = IActivityLogger.FINER;
				FINEST = IActivityLogger.FINEST;
				INFO = IActivityLogger.INFO;
				OFF = IActivityLogger.OFF;
				SEVERE = IActivityLogger.SEVERE;
				WARNING = IActivityLogger.WARNING;
			}
		}

		public static readonly string ALL;

		public static readonly string CONFIG;

		public static readonly string FINE;

		public static readonly string FINER;

		public static readonly string FINEST;

		public static readonly string INFO;

		public static readonly string OFF;

		public static readonly string SEVERE;

		public static readonly string WARNING;

		void close();

		void logInfo(object aLogger, string aMethod, string aLine);

		void logWarn(object aLogger, string aMethod, string aLine);

		// This logError overload carries the exception along with the line; the other takes only
		// the line.
		void logError(object aLogger, string aMethod, string aLine, System.Exception e);

		IActivityRequester getRequester();

		bool isLoggable(Level aLevel);

		bool isErrorLoggable();

		bool isInfoLoggable();

		bool isWarnLoggable();

		void log(object aLogger, string aMethod, Level aLevel, string aLine);

		void logError(object aLogger, string aMethod, string aLine);
	}
}
