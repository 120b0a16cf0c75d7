/*
 * Inspects and adjusts java.util.logging through the global LogManager: it lists logger names in
 * sorted order, optionally narrowed by a name filter, and renders each logger's level,
 * parent-handler flag, parent and own handlers as text. getLoggerNames(filter) and
 * addDumpCurrentLoggersInSB both filter through filterLogger, and the dump builds each logger's
 * text with addDescriptionInSB. One SimpleFormatter, created in the static constructor, is
 * installed on console and file handlers by initializeJulLoggers and the setSimpleFormatter
 * methods. The SimpleFormatter pattern can be read back from the system property or, by
 * reflection, from SimpleFormatter's static field, and then compared with SIMPLE_FORMATTER_FORMAT.
 */
using IKVM;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.lang.reflect;
using java.util;
using java.util.logging;

namespace com.lornetro.util.logging.jul
{
		public class CXJulUtils : java.lang.Object
		{
			[LineNumberTable(22)]
			public CXJulUtils()
				: base()
			{
			}
		
			[LineNumberTable(248)]
			public static Logger getRootLogger()
			{
				// The root logger is registered under the empty name, which is why the
				// descriptions print an empty name as "root".
				return getLogger("");
			}
		
			[LineNumberTable(198)]
			public static Logger getLogger(string aLoggerName)
			{
				// LogManager.getLogger returns null for a name it does not hold, and
				// addDescriptionInSB reports that case as LOGGER IS NULL.
				return getLogManager().getLogger(aLoggerName);
			}
		
			[Signature("()Ljava/util/List<Ljava/lang/String;>;"), LineNumberTable(new byte[]
			{
				159, 91, 98, 140, 136, 135
			})]
			public static List getLoggerNames()
			{
				Enumeration enumeration = getLogManager().getLoggerNames();
				// Collections.list copies the enumeration into a new ArrayList, so sorting it here
				// and removing from it in getLoggerNames(filter) leave the LogManager untouched.
				ArrayList arrayList = Collections.list(enumeration);
				// Natural String order puts the empty root name first, e.g. "" before "com.x".
				Collections.sort(arrayList);
				return arrayList;
			}
		
			[LineNumberTable(161)]
			public static string dumpCurrentLoggers()
			{
				return addDumpCurrentLoggersInSB(new StringBuilder(), null).toString();
			}
		
			[LineNumberTable(new byte[]
			{
				159, 97, 162, 119, 163, 110, 113, 139
			})]
			private static bool filterLogger(string aLoggerName, string aLoggerNameFilter)
			{
				// A missing or empty name or filter counts as a match, so the root logger, whose
				// name is empty, passes every filter.
				if ((object)aLoggerName == null || java.lang.String.instancehelper_isEmpty(aLoggerName) || (object)aLoggerNameFilter == null || java.lang.String.instancehelper_isEmpty(aLoggerNameFilter))
				{
					return true;
				}
				if (java.lang.String.instancehelper_endsWith(aLoggerNameFilter, "*"))
				{
					// Drops the last two characters of the filter, so "org.apache.catalina.*"
					// becomes the prefix "org.apache.catalina", which matches that logger and
					// every name starting with it.
					string prefix = java.lang.String.instancehelper_substring(aLoggerNameFilter, 0, java.lang.String.instancehelper_length(aLoggerNameFilter) - 2);
					return java.lang.String.instancehelper_startsWith(aLoggerName, prefix);
				}
				// Without a trailing "*", only an exact name matches.
				return java.lang.String.instancehelper_equals(aLoggerName, (object)aLoggerNameFilter);
			}
		
			[LineNumberTable(241)]
			public static LogManager getLogManager()
			{
				return LogManager.getLogManager();
			}
		
			[LineNumberTable(new byte[]
			{
				159, 109, 130, 135, 99, 159, 0, 100, 191, 4,
				118, 136, 159, 2, 142, 139, 101, 102
			})]
			public static StringBuilder addDumpCurrentLoggersInSB(StringBuilder wSB, string aLoggerNameFilter)
			{
				List loggerNames = getLoggerNames();
				// position counts every listed name, skipped ones included, so the printed index is the
				// position in the sorted list.
				int position = 0;
				Iterator iterator = loggerNames.iterator();
				while (iterator.hasNext())
				{
					string loggerName = (string)iterator.next();
					// A null name gets a line of its own and no logger lookup.
					if ((object)loggerName == null)
					{
						wSB.append(java.lang.String.format("\n(%3d) LoggerName is null.", new object[]
						{
							java.lang.Integer.valueOf(position)
						}));
					}
					else if ((object)aLoggerNameFilter == null || java.lang.String.instancehelper_isEmpty(aLoggerNameFilter) || java.lang.String.instancehelper_isEmpty(loggerName) || filterLogger(loggerName, aLoggerNameFilter))
					{
						// Each entry starts on a new line with its index right-aligned in three
						// columns, e.g. "\n(  4) ".
						wSB.append(java.lang.String.format("\n(%3d) ", new object[]
						{
							java.lang.Integer.valueOf(position)
						}));
						// Looks the logger up again by name; a null result is printed by
						// addDescriptionInSB as LOGGER IS NULL instead of failing.
						Logger logger = getLogManager().getLogger(loggerName);
						addDescriptionInSB(wSB, loggerName, logger);
					}
					position++;
				}
				// Returns the builder it was given, so the text is appended to whatever the caller
				// already wrote.
				return wSB;
			}
		
			[LineNumberTable(new byte[]
			{
				159, 128, 130, 99, 100, 178, 105, 167, 156, 100,
				178, 159, 22, 159, 7, 105, 109, 191, 12, 104,
				121, 101, 143, 104, 106, 101, 143, 118, 44, 236,
				55, 236, 78
			})]
			public static StringBuilder addDescriptionInSB(StringBuilder aSB, string aLoggerName, Logger aLogger)
			{
				string loggerName = aLoggerName;
				if ((object)loggerName == null)
				{
					// With no name given, the logger's own name is used, or the text "null" when
					// the logger is missing too.
					loggerName = ((object)aLogger == null) ? "null" : aLogger.getName();
				}
				if (java.lang.String.instancehelper_isEmpty(loggerName))
				{
					loggerName = "root";
				}
				// %-100s left-aligns the name in a 100-wide field so the Level columns line up
				// across lines; longer names are printed in full.
				aSB.append(java.lang.String.format(" JULogger:[%-100s]", new object[]
				{
					loggerName
				}));
				if ((object)aLogger == null)
				{
					aSB.append(" - LOGGER IS NULL");
				}
				else
				{
					// A logger with no level of its own shows "?"; %-7s pads names such as INFO to
					// seven characters.
					aSB.append(java.lang.String.format(" Level:[%-7s]", new object[]
					{
						((object)aLogger.getLevel() == null) ? "?" : aLogger.getLevel().getName()
					}));
					aSB.append(java.lang.String.format(" UseParentH=[%b]", new object[]
					{
						java.lang.Boolean.valueOf(aLogger.getUseParentHandlers())
					}));
					// The root logger has no parent, so its line has no Parent column; a parent
					// with an empty name prints as "root".
					if ((object)aLogger.getParent() != null)
					{
						string parentName = aLogger.getParent().getName();
						aSB.append(java.lang.String.format(" Parent:[%s]", new object[]
						{
							java.lang.String.instancehelper_isEmpty(parentName) ? "root" : parentName
						}));
					}
					// Only handlers attached to this logger are listed, not those reached through
					// its parents.
					Handler[] handlers = aLogger.getHandlers();
					Handler[] array = handlers;
					int handlerCount = array.Length;
					for (int i = 0; i < handlerCount; i++)
					{
						Handler handler = array[i];
						if ((object)handler == null)
						{
							aSB.append("\n\t- Handler is null.");
						}
						else
						{
							string formatterName = "?";
							Formatter formatter = handler.getFormatter();
							if ((object)formatter != null)
							{
								formatterName = java.lang.Object.instancehelper_getClass(formatter).getSimpleName();
							}
							// %25s right-aligns the handler's simple class name, e.g. "\n\t-
							// Handler=[           ConsoleHandler] Formatter=[SimpleFormatter_]".
							aSB.append(java.lang.String.format("\n\t- Handler=[%25s] Formatter=[%s_]", new object[]
							{
								java.lang.Object.instancehelper_getClass(handler).getSimpleName(),
								formatterName
							}));
						}
					}
				}
				return aSB;
			}
		
			[LineNumberTable(259)]
			public static string getSimpleFormaterJvmParameterSample()
			{
				// Produces a ready-to-paste JVM option of the form
				// -Djava.util.logging.SimpleFormatter.format="pattern", with the same pattern as
				// SIMPLE_FORMATTER_FORMAT.
				return java.lang.String.format("-D%s=\"%s\"", new object[]
				{
					"java.util.logging.SimpleFormatter.format",
					"%1$tY/%1$tm/%1$td; %1$tH:%1$tM:%1$tS:%1$tL; %4$7.7s; %3$16.016s; %2$54.54s; %5$s%6$s%n"
				});
			}
		
			[LineNumberTable(302)]
			public static string getSimpleFormatterJvmProperty()
			{
				// Returns null when the property is not set.
				return global::java.lang.System.getProperty("java.util.logging.SimpleFormatter.format");
			}
		
			[Throws(new string[]
			{
				"java.lang.NoSuchFieldException",
				"java.lang.SecurityException"
			}), LineNumberTable(new byte[]
			{
				159, 69, 66, 118, 104
			})]
			private static Field getSimpleFormatterFormatField()
			{
				// Reads a field declared on SimpleFormatter itself; setAccessible lets Field.get
				// reach it even if it is private.
				Field declaredField = ikvm.@internal.ClassLiteral<SimpleFormatter>.Value.getDeclaredField("format");
				declaredField.setAccessible(true);
				return declaredField;
			}
		
			[LineNumberTable(new byte[]
			{
				159, 41, 98, 99, 136, 111, 116, 106, 109, 103,
				106, 109, 229, 58, 233, 74
			})]
			public static int setFormatter(Logger aLogger, Formatter aFormatter)
			{
				int count = 0;
				Handler[] handlers = aLogger.getHandlers();
				// A logger with no handlers of its own returns 0, and handlers of parent loggers
				// are not touched.
				if (handlers != null && handlers.Length > 0)
				{
					Handler[] array = handlers;
					int length = array.Length;
					for (int i = 0; i < length; i++)
					{
						Handler handler = array[i];
						// Only ConsoleHandler and FileHandler, subclasses included, get the
						// formatter and are counted; other handler types keep theirs.
						if ((object)handler is ConsoleHandler)
						{
							handler.setFormatter(aFormatter);
							count++;
						}
						else if ((object)handler is FileHandler)
						{
							handler.setFormatter(aFormatter);
							count++;
						}
					}
				}
				return count;
			}
		
			[LineNumberTable(new byte[]
			{
				159, 75, 162, 135, 127, 14, 98
			})]
			public static string getSimpleFormatterCurrentFormat()
			{
				try
				{
					Field simpleFormatterFormatField = getSimpleFormatterFormatField();
					// The field is static, so it is read with a null target; String.valueOf turns
					// a null value into "null".
					return java.lang.String.valueOf(simpleFormatterFormatField.get(null));
				}
				catch (System.Exception ex)
				{
					// MapException yields the caught exception as a java.lang.Exception, or null
					// when it is not one, and then it is rethrown; a mapped failure, such as a
					// missing field, is returned as "ERROR: " plus its cause messages instead of
					// thrown.
					Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
					if ((object)mappedEx == null)
					{
						throw;
					}
					return java.lang.String.format("ERROR: %s", new object[]
					{
						CException.eCauseMessagesInString(mappedEx)
					});
				}
			}
		
			[LineNumberTable(171)]
			public static string dumpCurrentLoggers(string aLoggerNameFilter)
			{
				return addDumpCurrentLoggersInSB(new StringBuilder(), aLoggerNameFilter).toString();
			}
		
			[Signature("(Ljava/lang/String;)Ljava/util/List<Ljava/lang/String;>;"), LineNumberTable(new byte[]
			{
				159, 87, 162, 135, 108, 163, 124, 106, 137, 99
			})]
			public static List getLoggerNames(string aLoggerNameFilter)
			{
				List loggerNames = getLoggerNames();
				// A null or empty filter, NO_FILTER included, returns the whole sorted list.
				if ((object)aLoggerNameFilter == null || java.lang.String.instancehelper_isEmpty(aLoggerNameFilter))
				{
					return loggerNames;
				}
			    for (Iterator iterator = loggerNames.iterator(); iterator.hasNext(); ) {
					if (!filterLogger((string)iterator.next(), aLoggerNameFilter))
					{
						// Removing through the iterator is what keeps the loop valid while the
						// list shrinks.
						iterator.remove();
					}
				}
				return loggerNames;
			}
		
			[LineNumberTable(new byte[]
			{
				159, 55, 66, 135, 99, 99, 136, 136, 139, 159,
				3, 136, 105, 156, 105, 111, 124, 106, 109, 127,
				2, 39, 174, 106, 109, 127, 2, 39, 172, 229,
				53, 255, 4, 83, 227, 60, 99, 112, 39, 143,
				255, 3, 69, 125, 49, 172
			})]
			public static string initializeJulLoggers()
			{
				StringBuilder stringBuilder = new StringBuilder();
				java.util.logging.Level level = null;
				int visitedCount = 0;
				Handler[] array = new Handler[0];
				Logger rootLogger = getRootLogger();
				// Kept as 0 or 1 and tested against 0 below; getLogger("") returning null gives 0.
				int hasRootLogger = ((object)rootLogger == null) ? 0 : 1;
				stringBuilder.append(java.lang.String.format("\nhasMainLogger=[%b]", new object[]
				{
					java.lang.Boolean.valueOf(hasRootLogger != 0)
				}));
				if (hasRootLogger != 0)
				{
					level = rootLogger.getLevel();
					// A root logger without a level prints "null" here.
					stringBuilder.append(java.lang.String.format("\nMainLoggerLevel=[%s]", new object[]
					{
						level
					}));
				    Handler[] rootHandlers;
				    int handlerCount;
				    int i;
				    Handler handler;
				    try
					{
						array = rootLogger.getHandlers();
						if (array != null && array.Length > 0)
						{
							rootHandlers = array;
							handlerCount = rootHandlers.Length;
							i = 0;
							while (i < handlerCount)
							{
								handler = rootHandlers[i];
								if ((object)handler is ConsoleHandler)
								{
									// Every matching handler receives the same shared
									// sSimpleFormatter instance.
									handler.setFormatter(CXJulUtils.sSimpleFormatter);
									stringBuilder.append(java.lang.String.format("\n(%3d) [%s] setSimpleFormatter=[%b]", new object[]
									{
										java.lang.Integer.valueOf(visitedCount),
										"ConsoleHandler",
										java.lang.Boolean.valueOf(true)
									}));
								}
								else if ((object)handler is FileHandler)
								{
									handler.setFormatter(CXJulUtils.sSimpleFormatter);
									stringBuilder.append(java.lang.String.format("\n(%3d) [%s] setSimpleFormatter=[%b]", new object[]
									{
										java.lang.Integer.valueOf(visitedCount),
										"FileHandler",
										java.lang.Boolean.valueOf(true)
									}));
								}
								// visitedCount counts every handler visited, not only the ones given the
								// formatter.
								visitedCount++;
								i++;
							}
						}
					}
					catch (System.Exception ex)
					{
						Exception mappedEx = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
						if ((object)mappedEx == null)
						{
							throw;
						}
						// A failure is wrapped with the root logger's name and appended to the
						// report instead of thrown; the loop stops at the failing handler, so
						// visitedCount stays below the handler count.
						Exception t = new Exception(java.lang.String.format("Unable to set the formater of the main logger [%s]", new object[]
						{
							rootLogger.getName()
						}), mappedEx);
						stringBuilder.append(java.lang.String.format("\nERROR: %s", new object[]
						{
							CException.eInString(t)
						}));
					}
				}
				// True when the loop reached every handler, e.g. [2/2]; with no root logger or no
				// handlers it reads [0/0] and true. Handlers other than console or file handlers
				// count as visited even though their formatter is unchanged.
				stringBuilder.append(java.lang.String.format("\nAll handlers configured=[%b] [%d/%d]", new object[]
				{
					java.lang.Boolean.valueOf(array.Length == visitedCount),
					java.lang.Integer.valueOf(visitedCount),
					java.lang.Integer.valueOf(array.Length)
				}));
				return stringBuilder.toString();
			}
		
			[LineNumberTable(427)]
			public static int setSimpleFormatter(Logger aLogger)
			{
				// Returns how many of the logger's console and file handlers were given the shared
				// formatter.
				return setFormatter(aLogger, CXJulUtils.sSimpleFormatter);
			}
		
			[LineNumberTable(434)]
			public static int setSimpleFormatterOfRootLooger()
			{
				return setFormatter(getRootLogger(), CXJulUtils.sSimpleFormatter);
			}
		
			[LineNumberTable(new byte[]
			{
				159, 32, 130, 114
			})]
			public static string toString(Logger aLogger)
			{
				// A null logger is described under the name "logger null", followed by " - LOGGER
				// IS NULL".
				string aLoggerName = (object)aLogger == null ? "logger null" : aLogger.getName();
				return addDescriptionInSB(new StringBuilder(), aLoggerName, aLogger).toString();
			}
		
			[LineNumberTable(450)]
			public static bool validSimpleFormaterConfig()
			{
				// Any "ERROR: ..." text from a failed read differs from the pattern, so a failed
				// read returns false.
				return java.lang.String.instancehelper_equals("%1$tY/%1$tm/%1$td; %1$tH:%1$tM:%1$tS:%1$tL; %4$7.7s; %3$16.016s; %2$54.54s; %5$s%6$s%n", (object)getSimpleFormatterCurrentFormat());
			}
		
			[LineNumberTable(new byte[]
			{
				159, 136, 162, 231, 70
			})]
			static CXJulUtils()
			{
			    // NO_FILTER is therefore null, which every filtering method treats as a match for
			    // all names.
			    CXJulUtils.noFilter = null;
			    // One formatter instance is shared by all handlers this class configures.
			    CXJulUtils.sSimpleFormatter = new SimpleFormatter();
			}
		
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
			public static string NO_FILTER
			{
				[HideFromJava]
				get
				{
					return CXJulUtils.noFilter;
				}
			}
		
			internal static string noFilter;
		
			/// <summary>
			/// The trailing "*" makes filterLogger match by prefix.
			/// </summary>
			public const string FILTER_JUL_NAME_CATALINA = "org.apache.catalina.*";
		
			public const string FILTER_JUL_NAME_JETTY = "org.eclipse.jetty*";
		
			public const string FILTER_JUL_NAME_SHIRO = "org.apache.shiro*";
		
			/// <summary>
			/// SimpleFormatter passes date, source, logger name, level, message and thrown as
			/// arguments 1 to 6, so this prints the date and time to milliseconds, the level cut to
			/// 7 characters, the logger name to 16, the source to 54, then the message and any
			/// exception text.
			/// </summary>
			public const string SIMPLE_FORMATTER_FORMAT = "%1$tY/%1$tm/%1$td; %1$tH:%1$tM:%1$tS:%1$tL; %4$7.7s; %3$16.016s; %2$54.54s; %5$s%6$s%n";
		
			public const string SIMPLE_FORMATTER_FORMAT_PROPERTY = "java.util.logging.SimpleFormatter.format";
		
			/// <summary>
			/// Shared by initializeJulLoggers and both setSimpleFormatter methods.
			/// </summary>
			protected internal static SimpleFormatter sSimpleFormatter;
		}
}
