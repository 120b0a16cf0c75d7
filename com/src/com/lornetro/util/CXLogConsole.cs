/*
 * Writes log messages to standard output, prefixing each line with the milliseconds elapsed since
 * construction and an indent that grows by two spaces for each open step. Every public write goes
 * through logOneLine or logMultiLines, which print with the overridable write and writeLine.
 * logBeginStep and logEndStep share a stack of step names and the indent buffer, so they must be
 * paired. logOpen and logClose only toggle a flag that the writes check.
 */
using System;
using ikvm.extensions;

namespace com.lornetro.util
{
	public class CXLogConsole : java.lang.Object, IXLog
	{
		protected internal const string ATTR_ID = "id";

		protected internal const char CHAR_TITLE = '*';

		private const string CRLF = "\r\n";

		private const string DELIMITERS = "\n\r\f";

		private const string EMPTY = "";

		protected internal const int HEADER_LINE = 6;

		private const string LF = "\n";

		private const string LFXXXLF = "\n]\n";

		protected internal const char CHAR_XXX = ']';

		private const string LFLF = "\n\n";

		protected internal const string LOG_EXT = "log";

		protected internal const string LOG_FILEEXT = ".log";

		private const string LOG_INDENT = "  ";

		protected internal const char SEP_PREF = '_';

		private const string SEPARATOR = "|";

		internal static string titleLine;

		protected internal const string TAG_ENABLED = "enabled";

		protected internal const string TAG_LOG = "log";

		protected internal const string TAG_NBMAXFILES = "nbmaxfiles";

		protected internal const string TAG_PATH = "filepath";

		internal const bool WITH_LINE_NUMBER = true;

		private bool pEnabled;

		/// <summary>
		/// Starts as a single space, and each open step adds two spaces, so after two logBeginStep
		/// calls it holds five spaces.
		/// </summary>
		private java.lang.StringBuilder pIndentStr;

		private java.util.Stack pStackIndent;

		/// <summary>
		/// Set once at construction, so every prefix shows milliseconds relative to the logger's
		/// creation.
		/// </summary>
		private long pStartTime;

		protected internal static string STR_TITLE
		{
			get { return titleLine; }
		}

		public CXLogConsole()
		{
			pEnabled = true;
			pIndentStr = new java.lang.StringBuilder(" ");
			pStackIndent = new java.util.Stack();
			pStartTime = java.lang.System.currentTimeMillis();
		}

		/// <summary>
		/// Appends id=[value] and returns the same builder for chaining; for example, id "count"
		/// with value "3" gives count=[3]. The bool, int and long overloads convert the value with
		/// String.valueOf first.
		/// </summary>
		public static java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB, string aId, string aValue)
		{
			aSB.append(aId);
			aSB.append('=');
			aSB.append('[');
			aSB.append(aValue);
			aSB.append(']');
			return aSB;
		}

		public virtual bool isOpen()
		{
			return pEnabled;
		}

		public virtual void logWrite(string aString)
		{
			// Null strings are ignored. Text containing CR or LF takes the multi-line path, so
			// each line gets its own prefix.
			if (isOpen() && aString != null)
			{
				if (isMultiLines(aString))
				{
					logMultiLines(aString, false);
				}
				else
				{
					logOneLine(aString);
				}
			}
		}

		public virtual void logWriteTitle(string aString)
		{
			if (isOpen())
			{
				// A null title still prints the blank lines and both 100-asterisk rows, only
				// without the "* " line.
				logWrite("");
				logWrite(titleLine);
				if (aString != null)
				{
					logWrite(new java.lang.StringBuilder().append("* ").append(aString).toString());
				}
				logWrite(titleLine);
				logWrite("");
			}
		}

		public virtual string logGetInfo(string aSeparator)
		{
			return "Log to console open";
		}

		private void logMultiLines(string aMultiLines, bool aWithLineNumber)
		{
			// StringTokenizer drops empty tokens, so CRLF is normalized first and each double LF
			// gets a ']' placeholder line, which the loop turns back into an empty line.
			aMultiLines = aMultiLines.Replace(CRLF, LF);
			aMultiLines = aMultiLines.Replace(LFLF, LFXXXLF);
			java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(aMultiLines, DELIMITERS);
			// Only the first line shows the elapsed time. Later lines get six dashes instead, plus
			// a '|' when no line numbers are printed.
			string prefix = new java.lang.StringBuilder().append(CXStringUtils.strAdjustRight(java.lang.System.currentTimeMillis() - pStartTime, 6)).append((object)pIndentStr).toString();
			string nextPrefix = new java.lang.StringBuilder().append(CXStringUtils.strFromChar('-', 6)).append((object)pIndentStr).toString();
			if (!aWithLineNumber)
			{
				nextPrefix = new java.lang.StringBuilder().append(nextPrefix).append(SEPARATOR).toString();
			}
			int lineIndex = 0;
			while (tokenizer.hasMoreTokens())
			{
				string line = tokenizer.nextToken();
				if (line.Length == 1 && line[0] == CHAR_XXX)
				{
					line = EMPTY;
				}
				write(prefix);
				// With line numbers, each line reads prefix|index|text, with the index counting
				// from 0.
				if (aWithLineNumber)
				{
					write(SEPARATOR);
					write(CXStringUtils.strAdjustRight((long)lineIndex, 6));
					write(SEPARATOR);
				}
				writeLine(line);
				lineIndex++;
				prefix = nextPrefix;
			}
		}

		protected internal virtual void writeLine(string aString)
		{
			java.lang.System.@out.println(aString);
		}

		private bool isMultiLines(string aString)
		{
			return aString.IndexOf('\n') != -1 || aString.IndexOf('\r') != -1;
		}

		private void logOneLine(string aLine)
		{
			write(new java.lang.StringBuilder().append(CXStringUtils.strAdjustRight(java.lang.System.currentTimeMillis() - pStartTime, 6)).append((object)pIndentStr).toString());
			writeLine(aLine);
		}

		public static java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB, string aId, bool aValue)
		{
			return addDescrInSB(aSB, aId, java.lang.String.valueOf(aValue));
		}

		public static java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB, string aId, int aValue)
		{
			return addDescrInSB(aSB, aId, java.lang.String.valueOf(aValue));
		}

		public static java.lang.StringBuilder addDescrInSB(java.lang.StringBuilder aSB, string aId, long aValue)
		{
			return addDescrInSB(aSB, aId, java.lang.String.valueOf(aValue));
		}

		protected internal virtual void write(string aString)
		{
			java.lang.System.@out.print(aString);
		}

		public virtual org.w3c.dom.Element logAppendInfo(org.w3c.dom.Element aElmt)
		{
			org.w3c.dom.Element result = null;
			// Exceptions are swallowed, so the caller gets null if the log element could not be
			// created, or a partly filled element otherwise.
			try
			{
				result = CXDomUtils.appendChildElmt(aElmt, "log");
				result.setAttribute("id", "console");
				CXDomUtils.appendTextChildElmt(result, "filepath", "console");
				CXDomUtils.appendTextChildElmt(result, "enabled", CXStringUtils.boolToYesNo(isOpen()));
				CXDomUtils.appendTextChildElmt(result, "nbmaxfiles", "0");
			}
			catch (global::System.Exception)
			{
			}
			return result;
		}

		public virtual void logBeginStep(string aStep)
		{
			logWrite(new java.lang.StringBuilder().append("Begin ").append(aStep).toString());
			// The Begin line is written before the indent grows, so it lines up with the End line
			// that logEndStep writes after shrinking the indent.
			pStackIndent.push((object)aStep);
			pIndentStr.append("  ");
		}

		public virtual void logClose()
		{
			pEnabled = false;
		}

		public virtual string logEndStep()
		{
			string result;
			if (!pStackIndent.isEmpty())
			{
				result = (string)pStackIndent.pop();
			}
			else
			{
				result = "??";
			}
			// Removes at most two characters, so an unmatched end, which logs "End ??", cannot
			// delete past the buffer.
			pIndentStr.delete(0, java.lang.Math.min(pIndentStr.length(), 2));
			logWrite(new java.lang.StringBuilder().append("End ").append(result).toString());
			return result;
		}

		public virtual string logGetInfo()
		{
			return logGetInfo(" - ");
		}

		public virtual string logGetName()
		{
			return "console";
		}

		public virtual bool logOpen()
		{
			pEnabled = true;
			return isOpen();
		}

		public virtual void logWrite(CXFileText aFile)
		{
			try
			{
				if (isOpen() && aFile != null)
				{
					logWriteTitle(new java.lang.StringBuilder().append("Begin log file - Path=").append(aFile.getAbsolutePath()).toString());
					// File contents are printed with line numbers between the Begin and End
					// titles. A read failure is printed through writeLine without the time prefix.
					logMultiLines(aFile.readAll(), true);
					logWriteTitle(new java.lang.StringBuilder().append("End log file - Path=").append(aFile.getAbsolutePath()).toString());
				}
			}
			catch (global::System.Exception ex)
			{
				writeLine(CException.eInString(ex));
			}
		}

		public virtual void logWrite(string aFormat, params object[] aArgs)
		{
			logWrite(java.lang.String.format(aFormat, aArgs));
		}

		public virtual void logWrite(global::System.Exception e)
		{
			if (isOpen() && e != null)
			{
				// Logs the class name as a title, then the message, then the text from
				// getExceptionStack.
				logWriteTitle(new java.lang.StringBuilder().append("JAVA EXCEPTION - ").append(e.getClass().getName()).toString());
				logWrite(new java.lang.StringBuilder().append("Message:").append(e.getMessage()).toString());
				logWrite(CXStringUtils.getExceptionStack(e));
			}
		}

		public virtual void logWriteDescr(string aKey, bool aValue)
		{
			logWrite(addDescrInSB(new java.lang.StringBuilder(), aKey, aValue).toString());
		}

		public virtual void logWriteDescr(string aKey, int aValue)
		{
			logWrite(addDescrInSB(new java.lang.StringBuilder(), aKey, aValue).toString());
		}

		public virtual void logWriteDescr(string aKey, long aValue)
		{
			logWrite(addDescrInSB(new java.lang.StringBuilder(), aKey, aValue).toString());
		}

		public virtual void logWriteDescr(string aKey, string aValue)
		{
			logWrite(addDescrInSB(new java.lang.StringBuilder(), aKey, aValue).toString());
		}

		static CXLogConsole()
		{
			titleLine = CXStringUtils.strFromChar('*', 100);
		}
	}
}
