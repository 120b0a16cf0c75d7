/*
 * Writes trace entries either to a timestamped .txt file under a root folder or to an injected
 * ITraceOutput, and can also echo them to standard output. buildLine formats an entry as a
 * timestamp, an optional level, the caller's class name with its hash code, and then the text,
 * which is split at '§' into a heading and a body. buildText and buildErr format free text and
 * errors. All three produce either indented plain text or HTML spans, and store sends the result
 * to the outputs that are switched on. The file-id constructors settle the folder and file name,
 * fix pFilePath and write an "OPEN LOG" header. read, tail, size and clear use the injected output
 * when one is set, and the file otherwise. Several ITracer members return fixed answers.
 */
using System;
using IKVM.Runtime;

namespace com.lornetro.util
{
	/// <summary>
	/// Implements ITraceOutput as well as ITracer, so one instance can act as the raw output of
	/// another tracer through write.
	/// </summary>
	public class CTraceFacility : global::java.lang.Object, global::com.lornetro.tracecli.ITracer, global::com.lornetro.util.ITraceOutput
	{
		private const string DEFAULT_FILEID = "";

		protected internal const string DEFAULT_FILENAME_PREFIX = "Trace";

		private const string END_BOLD = "</b>";

		private const string END_FONT = "</font> ";

		public const string END_SPAN = "</span>";

		private const string EXT_TXT = ".txt";

		public const string HTML_CLASS_ERR = "traceErr";

		public const string HTML_CLASS_TEXT = "traceText";

		private const string START_BOLD = "<b>";

		private const string START_FONT_BLUE = "<font color=\"blue\">";

		private const string START_FONT_GREEN = "<font color=\"green\">";

		public const string START_SPAN_LINE = "<span class=\"traceLine\" onclick=\"showText(this);\">";

		/// <summary>
		/// The %s is filled with HTML_CLASS_TEXT or HTML_CLASS_ERR by buildStyledText.
		/// </summary>
		public const string START_SPAN_TEXT = "<span class=\"%s\">";

		/// <summary>
		/// Left-padding source for stripNumString and formatNum; both inline the same literal.
		/// </summary>
		private const string TEN_ZEROS = "0000000000";

		public const int TRACE_HTML = 1;

		public const int TRACE_TEXT = 0;

		/// <summary>
		/// Indentation put before every body line in plain-text mode; formatText inlines the same
		/// literal.
		/// </summary>
		private const string TWENTYFIVE_SPACES = "                         ";

		/// <summary>
		/// Prefix plus optional "_id", as built by controlFileId; an empty string when the
		/// ITraceOutput constructor is used.
		/// </summary>
		private string pFileId;

		private string pFilePath;

		private string pRootPath;

		/// <summary>
		/// Starts false, so the file-id constructors write only their header until traceFileOn is
		/// called.
		/// </summary>
		private bool pTraceFileOn;

		private bool pTraceHtml;

		/// <summary>
		/// When set, every write, read, tail, size and clear goes here instead of to pFilePath.
		/// </summary>
		private global::com.lornetro.util.ITraceOutput pTraceOutput;

		private bool pTraceSysOutOn;

		public virtual string getFilePath()
		{
			return pFilePath;
		}

		/// <summary>
		/// Pads with ten zeros, then keeps the last aLong characters, so (7, 2) gives "07" and
		/// (123, 2) gives "23". If aLong exceeds the digit count by more than ten, the result is
		/// shorter than aLong.
		/// </summary>
		internal static string stripNumString(int aValue, int aLong)
		{
			string digits = global::java.lang.String.valueOf(aValue);
			int length = global::java.lang.String.instancehelper_length(digits);
			if (length < aLong)
			{
				digits = global::java.lang.String.instancehelper_concat(new global::java.lang.StringBuilder().append("0000000000").toString(), digits);
				length = global::java.lang.String.instancehelper_length(digits);
			}
			if (length > aLong)
			{
				digits = digits.Substring(length - aLong);
			}
			return digits;
		}

		/// <summary>
		/// Only aTraceKind == TRACE_HTML (1) selects HTML; any other value gives plain text.
		/// </summary>
		private CTraceFacility(int aTraceKind)
			: base()
		{
			pFileId = "";
			pFilePath = null;
			pRootPath = null;
			pTraceFileOn = false;
			pTraceHtml = false;
			pTraceOutput = null;
			pTraceSysOutOn = false;
			pTraceHtml = aTraceKind == 1;
		}

		/// <summary>
		/// The root comes without a trailing separator from controlFilePath, so one is added back.
		/// For example, root "/logs" and id "Trace_svc" give
		/// "/logs/Trace_svc_YYYY_MM_DD_hh-mm-ss.txt". Two calls in the same second with the same id
		/// produce the same path.
		/// </summary>
		private string buildFilePath()
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			stringBuilder.append(getRootPath());
			if (stringBuilder.charAt(stringBuilder.length() - 1) != global::java.io.File.separatorChar)
			{
				stringBuilder.append(global::java.io.File.separatorChar);
			}
			stringBuilder.append(buildFileName(pFileId));
			stringBuilder.append(".txt");
			return stringBuilder.toString();
		}

		public virtual void traceFileOn(bool aTraceFileOn)
		{
			pTraceFileOn = aTraceFileOn;
		}

		/// <summary>
		/// The order matters: buildFilePath needs pFileId and pRootPath, and initFile needs
		/// pFilePath. initFile writes the header through writeIntFile, so the header is written
		/// even though file tracing is still off.
		/// </summary>
		public CTraceFacility(string aFileId, string aRootPath, int aTraceKind)
			: this(aTraceKind)
		{
			pFileId = controlFileId(aFileId);
			pRootPath = controlFilePath(aRootPath);
			pFilePath = buildFilePath();
			initFile();
		}

		/// <summary>
		/// Uses the overridable getPrefixFileName, so "svc" becomes "Trace_svc", while null or ""
		/// gives just "Trace".
		/// </summary>
		private string controlFileId(string aFileId)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			stringBuilder.append(getPrefixFileName());
			if (aFileId != null && global::java.lang.String.instancehelper_length(aFileId) > 0)
			{
				stringBuilder.append('_').append(aFileId);
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// Falls back to the temp path for an empty path or when addFolder reports failure. It
		/// strips one trailing separator, and turns a bare name with no separator into a folder
		/// under the temp path. For example, "logs/" becomes "&lt;temp&gt;/logs".
		/// </summary>
		private string controlFilePath(string aPath)
		{
			if (aPath == null || global::java.lang.String.instancehelper_length(aPath) == 0)
			{
				return global::com.lornetro.util.COsFacilities.getTempPath();
			}
			aPath = controlPathSuffix(aPath, global::java.io.File.separatorChar);
			aPath = controlPathPrefix(aPath, global::java.io.File.separatorChar);
			if (!global::com.lornetro.util.CFileFacilities.addFolder(aPath))
			{
				return global::com.lornetro.util.COsFacilities.getTempPath();
			}
			return aPath;
		}

		/// <summary>
		/// The header uses '§', so "OPEN LOG" becomes the heading and the FilePath description the
		/// body. aFirstLine is true so that no closing span is emitted before the first HTML line.
		/// </summary>
		protected internal virtual void initFile()
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(256).append("OPEN LOG§");
			CStringFacilities.addInStringDescr(stringBuilder, "FilePath", pFilePath);
			writeIntFile(buildLine(this, -1, stringBuilder.toString(), true));
		}

		/// <summary>
		/// In HTML, newlines become &lt;br/&gt; before the text is wrapped in a traceErr span. In
		/// text mode every line is indented by formatText.
		/// </summary>
		private string buildErr(string aText)
		{
			if (!pTraceHtml)
			{
				return formatText(aText);
			}
			aText = CXStringUtils.strReplaceAll(aText, "\n", "<br/>");
			return buildStyledText(aText, "traceErr");
		}

		/// <summary>
		/// The two switches are independent; with both off the entry is dropped. The HTML or text
		/// choice has already been made by the caller's builder.
		/// </summary>
		public virtual void store(string aBuffer)
		{
			if (getTraceFileOn())
			{
				writeIntFile(aBuffer);
			}
			if (getTraceSysOutOn())
			{
				writeSysOut(aBuffer);
			}
		}

		public virtual void addErr(string atext)
		{
			store(buildErr(atext));
		}

		private string buildLine(object aObject, int aGravite, string aLine)
		{
			return buildLine(aObject, aGravite, aLine, aFirstLine: false);
		}

		/// <summary>
		/// Unlike buildLine, this adds no closing tag. In HTML the span therefore sits inside the
		/// traceLine span left open by the preceding line.
		/// </summary>
		private string buildText(string aText)
		{
			if (!pTraceHtml)
			{
				return formatText(aText);
			}
			return buildStyledText(aText, "traceText");
		}

		/// <summary>
		/// Indents every line by 25 spaces and rejoins the lines with '\n'. A single trailing
		/// newline adds no empty line: "a\nb" and "a\nb\n" give the same two lines.
		/// </summary>
		private string formatText(string aText)
		{
			int newLinePos = global::java.lang.String.instancehelper_indexOf(aText, '\n');
			if (newLinePos == -1)
			{
				return new global::java.lang.StringBuilder().append("                         ").append(aText)
					.toString();
			}
			int start = 0;
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(global::java.lang.String.instancehelper_length(aText) + 512);
			while (true)
			{
				if (newLinePos == -1)
				{
					break;
				}
				if (start > 0)
				{
					stringBuilder.append('\n');
				}
				stringBuilder.append("                         ").append(aText
				.Substring(start, newLinePos - start));
				start = newLinePos + 1;
				newLinePos = global::java.lang.String.instancehelper_indexOf(aText, '\n', start);
			}
			// Adds the text after the last newline, if any is left.
			if (start < global::java.lang.String.instancehelper_length(aText))
			{
				stringBuilder.append('\n');
				stringBuilder.append("                         ").append(aText
				.Substring(start));
			}
			return stringBuilder.toString();
		}

		private string buildStyledText(string aText, string aClassStyle)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(global::java.lang.String.instancehelper_length(aText) + 64);
			stringBuilder.append(CStringFacilities.sprintf("<span class=\"%s\">", aClassStyle));
			stringBuilder.append(aText);
			stringBuilder.append("</span>");
			return stringBuilder.toString();
		}

		/// <summary>
		/// Same padding rule as stripNumString; used for file names.
		/// </summary>
		private string formatNum(int aValue, int aLong)
		{
			string digits = global::java.lang.String.valueOf(aValue);
			if (global::java.lang.String.instancehelper_length(digits) < aLong)
			{
				digits = new global::java.lang.StringBuilder(20).append("0000000000").append(digits).toString();
			}
			if (global::java.lang.String.instancehelper_length(digits) > aLong)
			{
				digits = digits.Substring(global::java.lang.String.instancehelper_length(digits) - aLong);
			}
			return digits;
		}

		/// <summary>
		/// Lazily falls back to the temp path; this is reached on the ITraceOutput path, where no
		/// root is given.
		/// </summary>
		private string getRootPath()
		{
			if (pRootPath == null)
			{
				pRootPath = global::com.lornetro.util.COsFacilities.getTempPath();
			}
			return pRootPath;
		}

		/// <summary>
		/// Uses local time to the second and pads with formatNum, giving
		/// aFileID_YYYY_MM_DD_hh-mm-ss. With an empty id, as from the ITraceOutput constructor, the
		/// name starts with '_'.
		/// </summary>
		private string buildFileName(string aFileID)
		{
			global::java.util.Calendar calendar = global::java.util.Calendar.getInstance();
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(64);
			stringBuilder.append(aFileID);
			stringBuilder.append('_');
			stringBuilder.append(formatNum(calendar.get(global::java.util.Calendar.YEAR), 4));
			stringBuilder.append('_');
			stringBuilder.append(formatNum(calendar.get(global::java.util.Calendar.MONTH) + 1, 2));
			stringBuilder.append('_');
			stringBuilder.append(formatNum(calendar.get(global::java.util.Calendar.DAY_OF_MONTH), 2));
			stringBuilder.append('_');
			stringBuilder.append(formatNum(calendar.get(global::java.util.Calendar.HOUR_OF_DAY), 2));
			stringBuilder.append('-');
			stringBuilder.append(formatNum(calendar.get(global::java.util.Calendar.MINUTE), 2));
			stringBuilder.append('-');
			stringBuilder.append(formatNum(calendar.get(global::java.util.Calendar.SECOND), 2));
			return stringBuilder.toString();
		}

		/// <summary>
		/// In plain text this gives "|date|level|.Class_hash\t" and then the text. The level
		/// appears only when aGravite &gt; -1, so -1 means no level.
		/// </summary>
		private string buildLine(object aObject, int aGravite, string aLine, bool aFirstLine)
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(256);
			if (pTraceHtml)
			{
				// Each HTML line opens a traceLine span and leaves it open. The next line closes
				// it first, so a page's last span stays open.
				if (!aFirstLine)
				{
					stringBuilder.append("</span>");
				}
				stringBuilder.append("<span class=\"traceLine\" onclick=\"showText(this);\">");
			}
			else
			{
				stringBuilder.append('|');
			}
			stringBuilder.append(getDate());
			if (pTraceHtml)
			{
				stringBuilder.append("<font color=\"green\">");
			}
			else
			{
				stringBuilder.append('|');
			}
			if (aGravite > -1)
			{
				stringBuilder.append(aGravite);
				if (pTraceHtml)
				{
					stringBuilder.append(' ');
				}
				else
				{
					stringBuilder.append('|');
				}
			}
			if (aObject != null)
			{
				// Substring(dotPos) keeps the dot, so "a.b.Foo" gives ".Foo", followed by "_" and
				// the hash code.
				string className = global::java.lang.Object.instancehelper_getClass(aObject).getName();
				int dotPos = global::java.lang.String.instancehelper_lastIndexOf(className, '.');
				if (dotPos > -1)
				{
					className = className.Substring(dotPos);
				}
				stringBuilder.append(className).append('_').append(global::java.lang.Object.instancehelper_hashCode(aObject));
			}
			if (!pTraceHtml)
			{
				stringBuilder.append('\t');
			}
			else
			{
				stringBuilder.append("</font> ");
			}
			// Text before the first '§' becomes a heading (bold in HTML). Text after it goes
			// through buildText, on a new indented line in text mode. A '§' at the end leaves just
			// the heading.
			int sectionPos = global::java.lang.String.instancehelper_indexOf(aLine, '§');
			if (sectionPos == -1)
			{
				stringBuilder.append(aLine);
			}
			else
			{
				if (pTraceHtml)
				{
					stringBuilder.append("<b>");
				}
				stringBuilder.append(global::java.lang.String.instancehelper_substring(aLine, 0, sectionPos));
				if (pTraceHtml)
				{
					stringBuilder.append("</b>");
				}
				sectionPos++;
				if (global::java.lang.String.instancehelper_length(aLine) > sectionPos)
				{
					if (!pTraceHtml)
					{
						stringBuilder.append('\n');
					}
					stringBuilder.append(buildText(aLine.Substring(sectionPos)));
				}
			}
			return stringBuilder.toString();
		}

		/// <summary>
		/// Produces YYYY/MM/DD_hh:mm:ss~mmm in local time, with milliseconds padded to three digits
		/// (45 gives "045").
		/// </summary>
		internal static string getDate()
		{
			global::java.util.Calendar calendar = global::java.util.Calendar.getInstance();
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(32);
			stringBuilder.append(stripNumString(calendar.get(global::java.util.Calendar.YEAR), 4));
			stringBuilder.append('/');
			stringBuilder.append(stripNumString(calendar.get(global::java.util.Calendar.MONTH) + 1, 2));
			stringBuilder.append('/');
			stringBuilder.append(stripNumString(calendar.get(global::java.util.Calendar.DAY_OF_MONTH), 2));
			stringBuilder.append('_');
			stringBuilder.append(stripNumString(calendar.get(global::java.util.Calendar.HOUR_OF_DAY), 2));
			stringBuilder.append(':');
			stringBuilder.append(stripNumString(calendar.get(global::java.util.Calendar.MINUTE), 2));
			stringBuilder.append(':');
			stringBuilder.append(stripNumString(calendar.get(global::java.util.Calendar.SECOND), 2));
			stringBuilder.append('~');
			stringBuilder.append(stripNumString(calendar.get(global::java.util.Calendar.MILLISECOND), 3));
			return stringBuilder.toString();
		}

		/// <summary>
		/// Overriding this changes the start of every file name built for the file-id constructors.
		/// </summary>
		protected internal virtual string getPrefixFileName()
		{
			return "Trace";
		}

		/// <summary>
		/// Removes only one trailing separator. Empty paths never arrive here, because
		/// controlFilePath handles them first.
		/// </summary>
		private string controlPathSuffix(string aPath, char aSeparator)
		{
			int lastIndex = global::java.lang.String.instancehelper_length(aPath) - 1;
			if (aPath[lastIndex] == aSeparator)
			{
				return aPath.Substring(0, lastIndex);
			}
			return aPath;
		}

		/// <summary>
		/// Any separator anywhere keeps the path unchanged, so "a/b" stays as given. Only a bare
		/// name is moved under the temp path.
		/// </summary>
		private string controlPathPrefix(string aPath, char aSeparator)
		{
			int index = global::java.lang.String.instancehelper_indexOf(aPath, aSeparator);
			if (index == -1)
			{
				return new global::java.lang.StringBuilder(global::com.lornetro.util.COsFacilities.getTempPath()).append(aSeparator).append(aPath).toString();
			}
			return aPath;
		}

		/// <summary>
		/// Shared by store, initFile and write. A failed append is reported by writeThrowableInFile
		/// into the same file.
		/// </summary>
		private void writeIntFile(string aBuffer)
		{
			if (pTraceOutput != null)
			{
				pTraceOutput.write(aBuffer);
			}
			else
			{
				try
				{
					global::com.lornetro.util.CFileFacilities.appendFileDataString(pFilePath, aBuffer);
				}
				catch (global::System.Exception ex)
				{
					writeThrowableInFile(ByteCodeHelper.MapException<global::System.Exception>(ex, ByteCodeHelper.MapFlags.None));
				}
			}
		}

		public virtual bool getTraceFileOn()
		{
			return pTraceFileOn;
		}

		public virtual bool getTraceSysOutOn()
		{
			return pTraceSysOutOn;
		}

		private void writeSysOut(string aBuffer)
		{
			global::java.lang.System.@out.println(aBuffer);
		}

		public virtual string toStringDescr()
		{
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(256);
			CStringFacilities.addInStringDescr(stringBuilder, "FilePath", pFilePath);
			CStringFacilities.addInStringDescr(stringBuilder, "Size", size());
			CStringFacilities.addInStringDescr(stringBuilder, "TraceSysOutOn", pTraceSysOutOn);
			CStringFacilities.addInStringDescr(stringBuilder, "TraceFileOn", pTraceFileOn);
			return stringBuilder.toString();
		}

		/// <summary>
		/// Returns -1 when the file size can't be read. Exceptions that don't map to
		/// java.lang.Exception are rethrown.
		/// </summary>
		public virtual long size()
		{
			if (pTraceOutput != null)
			{
				return pTraceOutput.size();
			}
			try
			{
				return global::com.lornetro.util.CFileFacilities.getFileSize(pFilePath);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (exception == null)
				{
					throw;
				}
				return -1L;
			}
		}

		public virtual void traceHtmlOn(bool aTraceHtml)
		{
			pTraceHtml = aTraceHtml;
		}

		public virtual void traceSysOutOn(bool aTraceSysOutOn)
		{
			pTraceSysOutOn = aTraceSysOutOn;
		}

		/// <summary>
		/// If writing the exception text to the file also fails, the text goes to standard output
		/// instead, so the failure is not lost.
		/// </summary>
		private void writeThrowableInFile(global::System.Exception aThrowable)
		{
			try
			{
				global::com.lornetro.util.CFileFacilities.appendFileData(pFilePath, global::java.lang.String.instancehelper_getBytes(CException.eInString(aThrowable)));
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (exception == null)
				{
					throw;
				}
				writeSysOut(CException.eInString(aThrowable));
			}
		}

		/// <summary>
		/// Uses text mode and turns file tracing on, but writes no header. pFilePath is computed
		/// under the temp path and is what toStringDescr reports.
		/// </summary>
		public CTraceFacility(global::com.lornetro.util.ITraceOutput aTraceOutput)
			: this(0)
		{
			pTraceOutput = aTraceOutput;
			pFilePath = buildFilePath();
			traceFileOn(aTraceFileOn: true);
		}

		public CTraceFacility(string aFileId)
			: this(aFileId, null, 0)
		{
		}

		public CTraceFacility(string aFileId, string aRootPath)
			: this(aFileId, aRootPath, 0)
		{
		}

		public virtual void addException(global::java.lang.Exception aException)
		{
			addErr(CException.eInString(aException));
		}

		public virtual void addLine(object aObject, string aLine)
		{
			store(buildLine(aObject, -1, aLine));
		}

		public virtual void addText(string atext)
		{
			store(buildText(atext));
		}

		public virtual void addThrowable(global::System.Exception aThrowable)
		{
			addErr(CException.eInString(aThrowable, '\n'));
		}

		/// <summary>
		/// For aSize &gt; 0, keeps only the tail returned for aSize and rewrites the file with it.
		/// Zero or a negative size empties the file. Failures are printed to standard output.
		/// </summary>
		public virtual void clear(int aSize)
		{
			if (pTraceOutput != null)
			{
				pTraceOutput.clear(aSize);
				return;
			}
			try
			{
				string aString = "";
				if (aSize > 0)
				{
					aString = global::com.lornetro.util.CFileFacilities.tailFileDataString(pFilePath, aSize);
				}
				global::com.lornetro.util.CFileFacilities.putFileData(pFilePath, aString);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (exception == null)
				{
					throw;
				}
				global::java.lang.System.@out.println(CException.eInString(exception));
			}
		}

		/// <summary>
		/// The timer, level, filter, flag and trace-client members below return fixed values. Only
		/// these values are returned, so callers get no filtering.
		/// </summary>
		public virtual double getDuration()
		{
			return 0.0;
		}

		public virtual bool hasTraceCli()
		{
			return false;
		}

		public virtual global::com.lornetro.tracecli.CTraceCli getTraceCli()
		{
			return null;
		}

		public virtual int getLevel()
		{
			return 10;
		}

		/// <summary>
		/// Starts a new timestamped file in the same folder with the same id and writes its header
		/// there.
		/// </summary>
		public virtual void newFile()
		{
			pFilePath = buildFilePath();
			initFile();
		}

		/// <summary>
		/// Each call returns a new buffer, and pushTraceBuffer keeps nothing.
		/// </summary>
		public virtual global::com.lornetro.tracecli.CTraceBuffer popTraceBuffer()
		{
			return new global::com.lornetro.tracecli.CTraceBuffer(256);
		}

		public virtual void pushTraceBuffer(global::com.lornetro.tracecli.CTraceBuffer aStringBuilder)
		{
		}

		/// <summary>
		/// Returns the exception text in place of the contents when the file can't be read.
		/// </summary>
		public virtual string read()
		{
			if (pTraceOutput != null)
			{
				return pTraceOutput.read();
			}
			try
			{
				return global::com.lornetro.util.CFileFacilities.getFileDataString(pFilePath);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (exception == null)
				{
					throw;
				}
				return CException.eInString(exception);
			}
		}

		[Obsolete]
		public virtual void setTraceOutput(global::com.lornetro.util.ITraceOutput aTraceOutput)
		{
			pTraceOutput = aTraceOutput;
		}

		public virtual double startTimer()
		{
			return 0.0;
		}

		public virtual double stopTimer()
		{
			return 0.0;
		}

		public virtual string tail(int aSize)
		{
			if (pTraceOutput != null)
			{
				return pTraceOutput.tail(aSize);
			}
			try
			{
				return global::com.lornetro.util.CFileFacilities.tailFileDataString(pFilePath, aSize);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (exception == null)
				{
					throw;
				}
				return CException.eInString(exception);
			}
		}

		public override string toString()
		{
			return toStringDescr();
		}

		/// <summary>
		/// Appends the exception text to the caller's buffer before storing it as an error entry.
		/// </summary>
		public virtual void trace(object aObj, global::com.lornetro.tracecli.CTraceBuffer aTB, global::System.Exception e)
		{
			store(buildErr(aTB.append(CException.eInString(e)).toString()));
		}

		public virtual void trace(object aObj, int aLevel, global::com.lornetro.tracecli.CTraceBuffer aST)
		{
		}

		public virtual void trace(object aObj, int aLevel, string aS)
		{
			store(buildLine(aObj, aLevel, aS));
		}

		public virtual void trace(object aObj, int aLevel, global::java.lang.StringBuilder aSB)
		{
			store(buildLine(aObj, aLevel, aSB.toString()));
		}

		public virtual void trace(object aObj, string aS)
		{
			store(buildLine(aObj, -1, aS));
		}

		public virtual void trace(object aObj, string aS, global::System.Exception e)
		{
			store(buildErr(CException.eInString(e)));
		}

		public virtual void trace(object aObj, global::java.lang.StringBuilder aSB)
		{
			store(buildLine(aObj, -1, aSB.toString()));
		}

		/// <summary>
		/// Appends the exception text to the caller's StringBuilder, so the caller sees it changed
		/// afterwards.
		/// </summary>
		public virtual void trace(object aObj, global::java.lang.StringBuilder aSB, global::System.Exception e)
		{
			store(buildErr(aSB.append(CException.eInString(e)).toString()));
		}

		public virtual void trace(object aObj, global::System.Exception e)
		{
			store(buildErr(CException.eInString(e)));
		}

		public virtual void trace(string aS)
		{
			store(buildLine(null, -1, aS));
		}

		public virtual void trace(global::java.lang.StringBuilder aSB)
		{
			store(buildLine(null, -1, aSB.toString()));
		}

		public virtual void traceFileOff()
		{
			traceFileOn(aTraceFileOn: false);
		}

		public virtual void traceFileOn()
		{
			traceFileOn(aTraceFileOn: true);
		}

		public virtual void traceHtmlOn()
		{
			traceHtmlOn(aTraceHtml: true);
		}

		public virtual bool isTraceBufferOn()
		{
			return true;
		}

		public virtual bool isTraceCallsOn()
		{
			return true;
		}

		public virtual bool isTraceDebugOn()
		{
			return true;
		}

		public virtual bool isTraceParametersOn()
		{
			return true;
		}

		public virtual bool traceLevelFilter(int aLevel)
		{
			return true;
		}

		public virtual bool traceModuleFilter(string aModuleName)
		{
			return true;
		}

		public virtual void traceSysOutOff()
		{
			traceSysOutOn(aTraceSysOutOn: false);
		}

		public virtual void traceSysOutOn()
		{
			traceSysOutOn(aTraceSysOutOn: true);
		}

		/// <summary>
		/// Writes aBuffer as is: no formatting, and the file and stdout switches are not checked.
		/// </summary>
		public virtual void write(string aBuffer)
		{
			writeIntFile(aBuffer);
		}
	}
}
