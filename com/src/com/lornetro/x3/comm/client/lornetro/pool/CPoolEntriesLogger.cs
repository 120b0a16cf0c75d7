/*
 * Writes activity log lines for one pool entries object to a logger built from an optional
 * configuration. The constructor copies the given configuration and fills in a missing name or
 * file pattern, then opens the logger. With no configuration, a default logger is built from
 * derived values; a configuration that is switched off leaves no logger at all. Every logging and
 * level query checks isOpened first, so an absent logger makes them do nothing or return false.
 */
using System;
using System.Runtime.CompilerServices;
using java.io;
using IKVM.Attributes;
using java.lang;
using Exception = System.Exception;
using Object = java.lang.Object;
using StringBuilder = java.lang.StringBuilder;
using com.lornetro.util;
using com.lornetro.util.logging;
using com.lornetro.x3.comm.util;

namespace com.lornetro.x3.comm.client.lornetro.pool
{
	[Implements(new string[] { "com.lornetro.x3.comm.client.lornetro.pool.IPoolEntriesLogger" })]
	public class CPoolEntriesLogger : CPoolObjectBase, IPoolEntriesLogger
	{
		private const int FILECOUNT = 10;

		private const int FILELIMIT = 1000000;

		private const string FILENAME_EXT = ".txt";

		private const string FILENAME_NUM = ".%g";

		private const string FILENAME_PREFIX = "Entries.";

		internal const string LABEL_LOGGER_NAME = "LoggerName";

		internal const string LABEL_PATH = "PathPattern";

		// Null when no logger was opened or after dispose; isOpened tests exactly this field.
		private IActivityLogger pLogger;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private CPoolEntries pPoolEntries;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 109, 162, 103, 108, 136, 109, 121, 39, 38,
			168
		})]
		protected internal override void dispose()
		{
			traceStartDispose();
			if (isOpened())
			{
				pLogger.close();
			}
			pLogger = null;
			pPoolEntries.getFatherPool().logPoolAction(getPoolResources().getLabel("log.pool.alogger.close", pPoolEntries.getAlias()));
		}

		// The configuration is cloned before the missing name or pattern is filled in, so the
		// caller's object is not changed. A null configuration goes to open as null.
		[LineNumberTable(new byte[]
		{
			159, 130, 162, 138, 232, 69, 100, 137, 105, 109,
			105, 173, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.util.CException" })]
		protected internal CPoolEntriesLogger(CPoolEntries aPoolEntries, IActivityConfig actCfg)
			: base(aPoolEntries)
		{
			pPoolEntries = aPoolEntries;
			if (actCfg != null)
			{
				actCfg = actCfg.clone();
				if (actCfg.getFilePattern() == null)
				{
					actCfg.setFilePattern(buildFilePathPattern());
				}
				if (actCfg.getName() == null)
				{
					actCfg.setName(buildLoggerName());
				}
			}
			open(actCfg);
			GC.KeepAlive(this);
		}

		// Uses the "entries.log.absolutepath" parameter as the directory, or the server path when
		// that parameter is absent. It then joins the file name pattern and returns an absolute
		// path.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 115, 130, 215, 100, 146, 115
		})]
		private string buildFilePathPattern()
		{
			string path = pPoolEntries.getConfig().getParam("entries.log.absolutepath");
			if (path == null)
			{
				path = pPoolEntries.getConfig().getWSVCServerPath();
			}
			File file = new File(path, buildFileNamePattern());
			return file.getAbsolutePath();
		}

		// Concatenates the simple class name and the pool alias with no separator, for example
		// "CPoolEntriesLogger" plus "P1" gives "CPoolEntriesLoggerP1".
		[LineNumberTable(new byte[]
		{
			159, 112, 130, 103, 115, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string buildLoggerName()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append(Object.instancehelper_getClass(this).getSimpleName());
			stringBuilder.append(pPoolEntries.getAlias());
			return stringBuilder.toString();
		}

		// With a null configuration, the derived name and pattern are used with ALL level, a
		// 1000000 size limit and 10 files. An enabled configuration is used as given and its
		// opening is logged on the parent pool. A disabled one opens nothing. Any failure clears
		// the logger and throws CCommException CANT_OPEN, naming the logger and pattern.
		[LineNumberTable(new byte[]
		{
			159, 91, 130, 132, 159, 7, 108, 141, 109, 121,
			39, 103, 6, 248, 76, 227, 57, 98, 116, 117,
			19, 167, 136, 143
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "com.lornetro.util.CException" })]
		private void open(IActivityConfig actCfg)
		{
			try
			{
				if (actCfg == null)
				{
					pLogger = CActivityLoggerBasic.newLogger(buildLoggerName(), buildFilePathPattern(), IActivityLogger.ALL, FILELIMIT, FILECOUNT);
				}
				else if (actCfg != null && actCfg.isOn())
				{
					pLogger = CActivityLoggerBasic.newLogger(actCfg);
					pPoolEntries.getFatherPool().logPoolAction(getPoolResources().getLabel("log.pool.alogger.open", pPoolEntries.getAlias()), toStringDescr());
				}
			}
			catch (Exception ex)
			{
				string message = getPoolResources().getMessage("error.cant.open.logger", actCfg != null ? actCfg.getName() : buildLoggerName(), actCfg != null ? actCfg.getFilePattern() : buildFilePathPattern());
				pLogger = null;
				throw new CCommException(CCommException.CANT_OPEN, ex, message);
			}
		}

		// Gives "Entries.<alias>.%g.txt". The "%g" is kept as literal text inside the pattern.
		[LineNumberTable(new byte[]
		{
			159, 120, 98, 103, 109, 115, 109, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string buildFileNamePattern()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.append("Entries.");
			stringBuilder.append(pPoolEntries.getAlias());
			stringBuilder.append(".%g");
			stringBuilder.append(".txt");
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)149)]
		public virtual bool isErrorLoggable()
		{
			if (isOpened())
			{
				return pLogger.isErrorLoggable();
			}
			return false;
		}

		[LineNumberTable((ushort)158)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isInfoLoggable()
		{
			if (isOpened())
			{
				return pLogger.isInfoLoggable();
			}
			return false;
		}

		[LineNumberTable((ushort)165)]
		private bool isOpened()
		{
			return pLogger != null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable((ushort)172)]
		internal virtual bool isWarnLoggable()
		{
			if (isOpened())
			{
				return pLogger.isWarnLoggable();
			}
			return false;
		}

		// Describes the derived name and pattern, even when a configuration supplied other values.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 123, 162, 105, 114, 114
		})]
		public override StringBuilder addDescrInSB(StringBuilder aSB)
		{
			base.addDescrInSB(aSB);
			CStringFacilities.addInStringDescr(aSB, "LoggerName", buildLoggerName());
			CStringFacilities.addInStringDescr(aSB, "PathPattern", buildFilePathPattern());
			return aSB;
		}

		[LineNumberTable(new byte[]
		{
			159, 97, 162, 105, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void logRequestError(object aLogger, string aMethod, string aLine, Exception e)
		{
			if (isOpened())
			{
				pLogger.logError(aLogger, aMethod, aLine, e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 94, 130, 105, 113
		})]
		public virtual void logRequestInfo(object aLogger, string aMethod, string aLine)
		{
			if (isOpened())
			{
				pLogger.logInfo(aLogger, aMethod, aLine);
			}
		}

		[HideFromJava]
		static CPoolEntriesLogger()
		{
			dg();
		}
	}
}
