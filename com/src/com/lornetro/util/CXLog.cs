/*
 * A lazily opened file logger: any write goes through canLog, which calls logOpen, so the file is
 * created on the first write rather than at construction. When rotation is on, logOpen first
 * deletes the oldest matching files, then picks a file name that does not exist yet and writes a
 * header block. Each written line starts with the milliseconds elapsed since construction and an
 * indent that logBeginStep and logEndStep grow and shrink through a shared stack. Write and close
 * errors are swallowed, and a failed open clears pDir so that later writes stop retrying.
 */
using java.lang;
using java.util;
using org.w3c.dom;

namespace com.lornetro.util
{
	public class CXLog : Object, IXLog, IXLogBase
	{
		// Preferences tags
		protected internal const string TAG_ENABLED = "enabled";

		protected internal const string TAG_LOG = "log";
		protected internal const string TAG_NBMAXFILES = "nbmaxfiles";
		protected internal const string TAG_PATH = "filepath";

		// Constants
		protected internal const string ATTR_ID = "id";

		protected internal const char CHAR_TITLE = '*';
		protected internal const int HEADER_LINE = 6;
		protected internal const string LOG_EXT = "log";
		protected internal const string LOG_FILEEXT = ".log";
		private const string LOG_INDENT = "  ";
		private const int NO_SUFFIX = -1;
		internal static string sTitleLine;
		protected internal const char SEP_PREF = '_';

		// File
		private CXFileDir pDir = null;

		/// <summary>
		/// Indent written after the time column; the initial single space separates the time from
		/// the text, and each open step adds two more spaces.
		/// </summary>
		private bool pEnabled = true;
		private CXFileText pFile = null;
		private string pFilePrefix = null;
		private StringBuilder pIndentStr = new StringBuilder(" ");
		private int pNbMaxFiles = 0;
		private Stack pStackIndent = new Stack();
		/// <summary>
		/// Baseline for the elapsed-milliseconds column, taken when the object is built.
		/// </summary>
		private long pStartTime = java.lang.System.currentTimeMillis();

		protected internal static string STR_TITLE
		{
			get
			{
				return sTitleLine;
			}
		}

		/// <summary>
		/// A count of -1 means one fixed-name file with no '_' separator, for example prefix "app"
		/// gives "app.log"; any other count appends '_' and switches to dated or "debug" names. An
		/// empty or null prefix falls back to the text after the last '.' of the runtime class
		/// name.
		/// </summary>
		public CXLog(CXFileDir aDir, string aFilePrefix, int aNbMaxFiles)
		{
			pNbMaxFiles = aNbMaxFiles;
			pDir = aDir;
			if (pDir != null && !pDir.exists())
			{
				pDir = null;
			}

			pFilePrefix = aFilePrefix;
			if (pFilePrefix == null || pFilePrefix.Length == 0)
			{
				pFilePrefix = CXStringUtils.strRightBack(Object.instancehelper_getClass(this).getName(), '.');
			}

			if (pNbMaxFiles != -1)
			{
				pFilePrefix = pFilePrefix + '_';
			}
		}

		public static StringBuilder addDescrInSB(StringBuilder aSB, string aId, string aValue)
		{
			aSB.append(aId);
			aSB.append('=');
			aSB.append('[');
			aSB.append(aValue);
			aSB.append(']');
			return aSB;
		}

		/// <summary>
		/// Reports 1 for the fixed-name mode, so callers see a single file.
		/// </summary>
		public virtual int getNbMaxFiles()
		{
			return (pNbMaxFiles != -1) ? pNbMaxFiles : 1;
		}

		public virtual bool logOpen()
		{
			// Opening happens at most once per pFile; once pDir is cleared by a failure, the
			// condition stays false for good.
			if (pEnabled && pFile == null && pDir != null && pDir.exists())
			{
				try
				{
					if (getNbMaxFiles() > 1)
					{
						cleanFileList();
					}

					pFile = calculateFile();
					pFile.openWrite();
					pFile.writeLine(buildFirstLogLine());
				}
				catch (System.Exception)
				{
					pDir = null;
					pFile = null;
				}
			}
			return isOpen();
		}

		public virtual bool isOpen()
		{
			return pFile != null;
		}

		/// <summary>
		/// Keeps only the ".log" text files whose names start with this logger's prefix, so other
		/// loggers sharing the directory are left alone.
		/// </summary>
		protected internal virtual CXSortListFiles getFileList()
		{
			CXSortListFiles cXListFilesSrc = pDir.scanAllTextFiles("log", false);
			CXSortListFiles cXListFilesRet = new CXSortListFiles();
			Iterator iterator = ((CXSortList)cXListFilesSrc).iterator();
			while (iterator.hasNext())
			{
				CXFileText tmpFileLog = (CXFileText)iterator.next();
				if (pFilePrefix.Length == 0 || tmpFileLog.getName().StartsWith(pFilePrefix, System.StringComparison.Ordinal))
				{
					((CXSortList)cXListFilesRet).add(tmpFileLog);
				}
			}
			return cXListFilesRet;
		}

		protected internal virtual void cleanFileList()
		{
			CXSortListFiles cXListFilesSel = getFileList();
			// Deletes oldest first until one slot is free for the file about to be created; with a
			// maximum of 5 and 7 files present, 3 are deleted and 4 remain.
			if (cXListFilesSel.size() >= getNbMaxFiles())
			{
				cXListFilesSel.sortByDateAsc();
				while (cXListFilesSel.size() >= getNbMaxFiles())
				{
					((CXFile)(CXFileText)cXListFilesSel.remove(0)).delete();
				}
			}
		}

		protected internal virtual CXFileText calculateFile()
		{
			CXFileText result = null;
			// Count 1 (either -1 or an explicit 1) reuses a fixed name; any other count uses
			// timestamped names.
			if (getNbMaxFiles() == 1)
			{
				result = new CXFileText(pDir.getAbsolutePath(), getFileName());
			}
			else
			{
				int sufCur = 0;
				// Tries suffixes 0, 1, 2 and so on until the name is unused, so two logs opened
				// within the same second still get distinct files.
				while (result == null)
				{
					result = new CXFileText(pDir.getAbsolutePath(), getFileName(sufCur++));
					if (result.exists())
					{
						result = null;
					}
				}
			}
			return result;
		}

		protected internal virtual string getFileName()
		{
			// With a count of exactly 1 the name becomes prefix + "debug.log", for example
			// "app_debug.log".
			if (noSuffixe())
			{
				return pFilePrefix + LOG_FILEEXT;
			}
			return pFilePrefix + "debug" + LOG_FILEEXT;
		}

		protected internal virtual string getFileName(int aSuffixe)
		{
			// Suffix 0 adds nothing; suffix 2 gives "app_" + date + "_" + time + "_2.log".
			string tIndex = ((aSuffixe != 0) ? ("_" + aSuffixe) : "");
			return pFilePrefix + CXDateTime.time2StrAAAAMMJJ() + '_' + CXDateTime.time2StrHHMMSS() + tIndex + LOG_FILEEXT;
		}

		private string buildFirstLogLine()
		{
			StringBuilder tSB = new StringBuilder(512);
			tSB.append("Open log -----------------------------------------------------------------------\n");
			addDescrInSB(tSB,
				CXStringUtils.strAdjustRight("File", 12, ' '),
				pFile.getAbsolutePath());
			tSB.append('\n');
			addDescrInSB(tSB,
				CXStringUtils.strAdjustRight("NbMaxFiles", 12, ' '),
				String.valueOf(getNbMaxFiles()));
			tSB.append('\n');
			addDescrInSB(tSB,
				CXStringUtils.strAdjustRight("DateTime", 12, ' '),
				CXDateTime.time2StrJJMMAAAA('/') + " - " + CXDateTime.time2StrHHMMSS(':')).append('\n');
			tSB.append('\n');
			tSB.append("Java context:\n");
			CXJvmUtils.appendJavaContextInSB(tSB);
			tSB.append('\n');
			tSB.append("--------------------------------------------------------------------------------");
			return tSB.ToString();
		}

		/// <summary>
		/// Writes a blank line, a row of '*', the optional "* text" line, the row again and a blank
		/// line; calling it may open the file through canLog.
		/// </summary>
		public virtual void logWriteTitle(string aString)
		{
			try
			{
				if (canLog())
				{
					pFile.writeLine("");
					pFile.writeLine(sTitleLine);
					if (aString != null)
					{
						pFile.writeLine("* " + aString);
					}

					pFile.writeLine(sTitleLine);
					pFile.writeLine("");
				}
			}
			catch (System.Exception)
			{
			}
		}

		public static StringBuilder addDescrInSB(StringBuilder aSB, string aId, bool aValue)
		{
			return addDescrInSB(aSB, aId, String.valueOf(aValue));
		}

		public static StringBuilder addDescrInSB(StringBuilder aSB, string aId, int aValue)
		{
			return addDescrInSB(aSB, aId, String.valueOf(aValue));
		}

		public static StringBuilder addDescrInSB(StringBuilder aSB, string aId, long aValue)
		{
			return addDescrInSB(aSB, aId, String.valueOf(aValue));
		}

		public CXLog(CXFileDir aDir, string aFileName)
			: this(aDir, aFileName, -1)
		{
		}

		/// <summary>
		/// Adds a "log" element with filepath, enabled and nbmaxfiles children; the id attribute
		/// comes from the prefix cut at its last '_'. It returns null if building the element
		/// throws.
		/// </summary>
		public virtual Element logAppendInfo(Element aElmt)
		{
			Element result = null;
			try
			{
				 result = CXDomUtils.appendChildElmt(aElmt, "log");
				 result.setAttribute("id", CXStringUtils.strLeftBack(pFilePrefix, '_'));
				 CXDomUtils.appendTextChildElmt(result, "filepath", (pFile != null) ? pFile.getAbsolutePath() : "");
				 // canLog here can open the log file as a side effect.
				 CXDomUtils.appendTextChildElmt(result, "enabled", CXStringUtils.boolToYesNo(canLog()));
				 CXDomUtils.appendTextChildElmt(result, "nbmaxfiles", Integer.toString(getNbMaxFiles()));
			}
			catch (System.Exception)
			{
			}
			return result;
		}

		public virtual void logBeginStep(string aStep)
		{
			// The Begin line is written before the indent grows, so it stays at the outer level.
			logWrite("Begin " + aStep);
			pStackIndent.push(aStep);
			pIndentStr.append(LOG_INDENT);
		}

		public virtual void logClose()
		{
			try
			{
				if (isOpen())
				{
					logWrite("CLOSE LOG");
					pFile.close();
				}
			}
			catch (System.Exception)
			{
			}
			// Cleared even if close threw; a later write will reopen through canLog, creating a
			// new file when names are timestamped.
			pFile = null;
		}

		public virtual string logEndStep()
		{
			// An unbalanced end writes "End ??" instead of failing.
			string result = (!pStackIndent.isEmpty()) ? ((string)pStackIndent.pop()) : "??";
			// Min keeps the delete in range; unbalanced ends can also remove the leading separator
			// space.
			pIndentStr.delete(0, Math.min(pIndentStr.length(), 2));
			logWrite("End " + result);
			return result;
		}

		public virtual string logGetInfo()
		{
			return logGetInfo(" - ");
		}

		/// <summary>
		/// Reports one of three states: file open, directory known but not opened, or no usable
		/// directory.
		/// </summary>
		public virtual string logGetInfo(string aSeparator)
		{
			if (pFile != null)
			{
				return "FilePath=" + pFile.getAbsolutePath() + aSeparator + "Enabled=" + String.valueOf(canLog()) + aSeparator + "NbMaxFiles=" + getNbMaxFiles();
			}
			if (pDir != null)
			{
				return "DirPath=" + pDir.getAbsolutePath() + aSeparator + "Log not opened";
			}
			return "No directory" + aSeparator + "Log not open";
		}

		public virtual string logGetName()
		{
			return (pFile != null) ? pFile.getName() : "";
		}

		public virtual bool noSuffixe()
		{
			return pNbMaxFiles == -1;
		}

		/// <summary>
		/// Every check attempts an open, so this is also the lazy open entry point.
		/// </summary>
		public virtual bool canLog()
		{
			return pEnabled && logOpen();
		}

		public virtual void logWrite(CXFileText aFile)
		{
			try
			{
				if (canLog() && aFile != null)
				{
					logWriteTitle("Begin log file - Path=" + aFile.getAbsolutePath());
					pFile.writeLine(aFile.readAll());
					logWriteTitle("End log file - Path=" + aFile.getAbsolutePath());
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Java-style String.format, so the placeholders follow java.util.Formatter rules.
		/// </summary>
		public virtual void logWrite(string aFormat, params object[] aArgs)
		{
			logWrite(String.format(aFormat, aArgs));
		}

		public virtual void logWrite(string aString)
		{
			try
			{
				if (canLog() && aString != null)
				{
					// Multi-line text is split on '\n' and '\r'; empty lines vanish because the
					// tokenizer merges adjacent delimiters, so "a\r\n\r\nb" gives two lines.
					if (aString.IndexOf('\n') != -1 || aString.IndexOf('\r') != -1)
					{
						StringTokenizer tStrTok = new StringTokenizer(aString, "\n\r");
						int tComptCar = 0;
						while (tStrTok.hasMoreTokens())
						{
							if (tComptCar == 0)
							{
								// Elapsed time is right-aligned to 6 characters on the first line
								// only.
								pFile.write(CXStringUtils.strAdjustRight(
									java.lang.System.currentTimeMillis() - pStartTime, 6) + pIndentStr);
							}
							else
							{
								// Continuation lines carry six dashes in the time column so the
								// text stays aligned.
								pFile.write(CXStringUtils.strFromChar('-', 6) + pIndentStr);
							}

							pFile.writeLine(tStrTok.nextToken());
							tComptCar++;
						}
					}
					else
					{
						pFile.write(CXStringUtils.strAdjustRight(
							java.lang.System.currentTimeMillis() - pStartTime, 6) + pIndentStr);
						pFile.writeLine(aString);
					}
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Writes a title with the exception class name, then the message and the stack trace as
		/// separate entries.
		/// </summary>
		public virtual void logWrite(System.Exception e)
		{
			logWriteTitle(
				"JAVA EXCEPTION - " + Object.instancehelper_getClass(e).getName());
			logWrite(
				"Message:" + Throwable.instancehelper_getMessage(e));
			logWrite(
				CXStringUtils.getExceptionStack(e));
		}

		public virtual void logWriteDescr(string aKey, bool aValue)
		{
			logWrite(addDescrInSB(new StringBuilder(), aKey, aValue).toString());
		}

		public virtual void logWriteDescr(string aKey, int aValue)
		{
			logWrite(addDescrInSB(new StringBuilder(), aKey, aValue).toString());
		}

		public virtual void logWriteDescr(string aKey, long aValue)
		{
			logWrite(addDescrInSB(new StringBuilder(), aKey, aValue).toString());
		}

		public virtual void logWriteDescr(string aKey, string aValue)
		{
			logWrite(addDescrInSB(new StringBuilder(), aKey, aValue).toString());
		}

		static CXLog()
		{
			// The title separator is 100 '*' characters, built once for all instances.
			sTitleLine = CXStringUtils.strFromChar('*', 100);
		}
	}
}
