/*
 * Formats trace messages and sends them to standard output, to a file, or to both, with each
 * output switched on separately. Every trace overload ends in trace(object, int, string), which
 * builds "level|tag<TAB>text". It prints that line to the console if console output is on. If file
 * output is on, it adds a timestamp and appends the line to the path fixed at construction. The
 * file helpers catch their own failures and report them through the delegate tracer, or print them
 * to standard output when there is none. A single start/stop timer and helpers that read, clear
 * and split the file path complete the type.
 */
using IKVM.Runtime;
using com.lornetro.trace;
using com.lornetro.tracecli;
using java.io;
using java.lang;
using java.util;

namespace com.lornetro.trace
{
    /// <summary>
    /// Implements ITracer with no level or module filtering: both filters accept everything, and
    /// the trace-buffer and CLI hooks do nothing.
    /// </summary>
    public class CTraceLocal : Object, ITracer
    {
        /// <summary>
        /// Kind values for the constructor's aKind. 1 takes aFileDef as the full path, 2 as a bare
        /// file name in the temp folder, and any other value as an id inside a generated,
        /// time-stamped name. The constructor and buildFullPath compare against the literals, not
        /// these constants.
        /// </summary>
        public const int FILEDEF_FULL_PATH = 1;
        public const int FILEDEF_FILE_NAME = 2;
        public const int FILEDEF_FILE_ID = 3;
        private const string FILE_NAME = "TraceLocal";
        /// <summary>
        /// Filled in by the constructor from CTraceUtil. Used both to build paths and to split
        /// pFilePath in getFolderPath and getFileName.
        /// </summary>
        private char pSeparator = char.MinValue;
        private string pTempPath = null;
        /// <summary>
        /// Target of every file write. It is set once in the constructor and never changed, so
        /// switching file output on later still writes to this same file.
        /// </summary>
        private string pFilePath = null;
        /// <summary>
        /// Both output switches are read through their getters on every trace call, so a toggle
        /// takes effect on the next call.
        /// </summary>
        private bool pTraceSysOutOn = false;
        public const bool SYSOUT_ON = true;
        public const bool SYSOUT_OFF = false;
        private bool pTraceFileOn = false;
        public const bool FILE_ON = true;
        public const bool FILE_OFF = false;
        /// <summary>
        /// Delegate that receives the file helpers' error reports at level 0; when it is null,
        /// those reports go to standard output. It is also the source of getLevel.
        /// </summary>
        private ITracer pTracer = null;
        /// <summary>
        /// While pTimerOn is true, pTimer holds the start time in milliseconds; after stopTimer it
        /// holds the elapsed milliseconds.
        /// </summary>
        private bool pTimerOn = false;
        private double pTimer = 0;
        private const byte OA = 10;
        private const byte OD = 13;

        /// <summary>
        /// Joins the temp path, the separator and an underscore, then adds either the raw aFileDef
        /// (kind 2) or a generated name. Example: kind 2 with "log.txt" gives tempPath + separator
        /// + "_log.txt"; a kind-3 id "A" gives tempPath + separator +
        /// "_TraceLocal_A_&lt;millis&gt;.txt".
        /// </summary>
        private string buildFullPath(int aKind, string aFileDef)
        {
            StringBuilder sb = new StringBuilder(64);
            sb.append(this.pTempPath);
            sb.append(this.pSeparator);
            sb.append('_');
            if (aKind == 2)
            {
                sb.append(aFileDef);
            }
            else
            {
                sb.append(this.buildFileName(aFileDef));
            }

            return sb.toString();
        }

        /// <summary>
        /// The separator and temp path are read before the path is built, because buildFullPath
        /// depends on both. The timer starts stopped, with a duration of zero.
        /// </summary>
        public CTraceLocal(bool aTraceSysOutOn, bool aTraceFileOn, int aKind, string aFileDef, ITracer aTracer)
        {
            this.pTimerOn = false;
            this.pTimer = 0.0;
            this.pTraceSysOutOn = aTraceSysOutOn;
            this.pTraceFileOn = aTraceFileOn;
            this.pTracer = aTracer;
            this.pSeparator = CTraceUtil.getSeparator();
            this.pTempPath = CTraceUtil.getTempPath();
            if (aKind == 1)
            {
                this.pFilePath = aFileDef;
            }
            else
            {
                this.pFilePath = this.buildFullPath(aKind, aFileDef);
            }
        }

        /// <summary>
        /// Both outputs start off, so nothing is written until traceFileOn or traceSysOutOn is
        /// called. Kind 3 gives a time-stamped file in the temp folder.
        /// </summary>
        public CTraceLocal(string aFileId, ITracer aTracer) : this(false, false, 3, aFileId, aTracer)
        {
        }

        public virtual string getFilePath()
        {
            return this.pFilePath;
        }

        /// <summary>
        /// Decodes the whole file with the platform default charset through String.newhelper.
        /// Returns null when getFileData yields null; getFileData reports its own failures, so this
        /// catch covers failures during decoding.
        /// </summary>
        public virtual string getFileDataString(string aFileName)
        {
            string content = null;
            try
            {
                byte[] buffer = this.getFileData(aFileName);
                if (buffer != null)
                {
                    content = String.newhelper(buffer);
                }

                return content;
            }
            catch (System.Exception ex)
            {
                // Exceptions that don't map to java.lang.Exception are rethrown; the rest are
                // reported and swallowed. Every file helper below follows the same pattern.
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                {
                    throw;
                }

                if (this.pTracer != null)
                {
                    this.pTracer.trace(this, 0, CException.eToString(e));
                }
                else
                {
                    java.lang.System.@out.println(CException.eToString(e));
                }
            }

            return content;
        }

        /// <summary>
        /// Produces "TraceLocal_&lt;id&gt;_&lt;millis&gt;.txt". The millisecond stamp is taken
        /// once, at construction, so instances with the same id built in different milliseconds get
        /// different files.
        /// </summary>
        private string buildFileName(string aFileDef)
        {
            StringBuilder sb = new StringBuilder(32);
            sb.append(FILE_NAME);
            sb.append('_');
            sb.append(aFileDef);
            sb.append('_');
            sb.append(java.lang.System.currentTimeMillis());
            sb.append(".txt");
            return sb.toString();
        }

        public virtual void traceFileOn(bool aTraceFileOn)
        {
            this.pTraceFileOn = aTraceFileOn;
        }

        public virtual void traceSysOutOn(bool aTraceSysOutOn)
        {
            this.pTraceSysOutOn = aTraceSysOutOn;
        }

        public virtual bool getTraceFileOn()
        {
            return this.pTraceFileOn;
        }

        public virtual bool getTraceSysOutOn()
        {
            return this.pTraceSysOutOn;
        }

        /// <summary>
        /// Central path for every trace overload. Only the file line gets the date prefix; the
        /// console line does not. The level is recorded in the text but never filtered.
        /// </summary>
        public virtual void trace(object aObj, int aLevel, string aS)
        {
            string s = this.buildText(aObj, aLevel, aS);
            if (this.getTraceSysOutOn())
            {
                java.lang.System.@out.println(s);
            }

            if (this.getTraceFileOn())
            {
                this.appendLineStringInFile(this.pFilePath, this.prefixTextByDate(s));
            }
        }

        /// <summary>
        /// Converts the builder once and forwards it; the builder itself is left unchanged.
        /// </summary>
        public virtual void trace(object aObj, int aLevel, StringBuilder aSB)
        {
            this.trace(aObj, aLevel, aSB.toString());
        }

        /// <summary>
        /// Output form is "&lt;level&gt;|&lt;tag&gt;\t&lt;text&gt;": level 1 from an object of
        /// class a.b.Foo gives "1|.Foo(&lt;hash&gt;)\t&lt;text&gt;". A null line is written as the
        /// word null. The capacity is only a starting size; the builder grows if the level needs
        /// more digits.
        /// </summary>
        private string buildText(object aObject, int aGravite, string aLine)
        {
            string objectTag = this.buildTextObj(aObject);
            if (aLine == null)
            {
                aLine = "null";
            }

            int capacity = 2 + String.instancehelper_length(objectTag) + 1 + String.instancehelper_length(aLine);
            StringBuilder sb = new StringBuilder(capacity);
            sb.append(aGravite);
            sb.append('|');
            sb.append(objectTag);
            sb.append('\t');
            sb.append(aLine);
            return sb.toString();
        }

        /// <summary>
        /// Result form is "YYYY/MM/DD_hh:mm:ss~mmm|&lt;text&gt;". Each date field is fixed-width
        /// through stripNumString, so the date part is always 23 characters.
        /// </summary>
        private string prefixTextByDate(string aText)
        {
            string date = getDate();
            int capacity = String.instancehelper_length(date) + 1 + String.instancehelper_length(aText);
            StringBuilder sb = new StringBuilder(capacity);
            // getDate is called again here rather than reusing date, so the capacity estimate may
            // come from a different reading. Both have the same fixed length, so the estimate
            // still holds.
            sb.append(getDate()).append('|').append(aText);
            return sb.toString();
        }

        /// <summary>
        /// Converts with the platform default charset. Null or empty text becomes a null buffer,
        /// and appendLineInFile still turns that into an empty line.
        /// </summary>
        private void appendLineStringInFile(string aFileName, string aBuffer)
        {
            try
            {
                byte[] buffer = null;
                if (aBuffer != null && String.instancehelper_length(aBuffer) > 0)
                {
                    buffer = String.instancehelper_getBytes(aBuffer);
                }

                this.appendLineInFile(aFileName, buffer);
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                {
                    throw;
                }

                if (this.pTracer != null)
                {
                    this.pTracer.trace(this, 0, CException.eToString(e));
                }
                else
                {
                    java.lang.System.@out.println(CException.eToString(e));
                }
            }
        }

        /// <summary>
        /// Accepts every level, so each isTrace*On check below returns true.
        /// </summary>
        public virtual bool traceLevelFilter(int aLevel)
        {
            return true;
        }

        /// <summary>
        /// Like appendLineStringInFile but without a line terminator. Null or empty text writes
        /// nothing at all, because appendDataInFile skips empty buffers.
        /// </summary>
        private void appendDataStringInFile(string aFileName, string aBuffer)
        {
            try
            {
                byte[] buffer = null;
                if (aBuffer != null && String.instancehelper_length(aBuffer) > 0)
                {
                    buffer = String.instancehelper_getBytes(aBuffer);
                }

                this.appendDataInFile(aFileName, buffer);
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                {
                    throw;
                }

                if (this.pTracer != null)
                {
                    this.pTracer.trace(this, 0, CException.eToString(e));
                }
                else
                {
                    java.lang.System.@out.println(CException.eToString(e));
                }
            }
        }

        /// <summary>
        /// Replaces the file contents. Null or empty text leaves the file in place but empty, which
        /// is how clear works.
        /// </summary>
        private void putFileDataString(string aFileName, string aBuffer)
        {
            try
            {
                byte[] buffer = null;
                if (aBuffer != null && String.instancehelper_length(aBuffer) > 0)
                {
                    buffer = String.instancehelper_getBytes(aBuffer);
                }

                this.putFileData(aFileName, buffer);
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                {
                    throw;
                }

                if (this.pTracer != null)
                {
                    this.pTracer.trace(this, 0, CException.eToString(e));
                }
                else
                {
                    java.lang.System.@out.println(CException.eToString(e));
                }
            }
        }

        /// <summary>
        /// The tag is the class name from its last dot onward, dot included, followed by the hash
        /// code in parentheses: a.b.Foo gives ".Foo(&lt;hash&gt;)". A name without dots is kept
        /// whole, and null gives "(null)".
        /// </summary>
        private string buildTextObj(object aObject)
        {
            if (aObject == null)
            {
                return "(null)";
            }

            string cs = Object.instancehelper_getClass(aObject).getName();
            int dotPos = String.instancehelper_lastIndexOf(cs, ".");
            if (dotPos > -1)
            {
                cs = String.instancehelper_substring(cs, dotPos);
            }

            StringBuilder sb = new StringBuilder(String.instancehelper_length(cs) + 8);
            sb.append(cs);
            sb.append('(').append(Object.instancehelper_hashCode(aObject)).append(')');
            return sb.toString();
        }

        /// <summary>
        /// Reads the current local time from the Calendar fields YEAR, MONTH, DAY_OF_MONTH,
        /// HOUR_OF_DAY, MINUTE, SECOND and MILLISECOND. Calendar's MONTH is zero-based, hence the
        /// +1.
        /// </summary>
        internal static string getDate()
        {
            Calendar calendar = Calendar.getInstance();
            StringBuilder sb = new StringBuilder();
            sb.append(stripNumString(calendar.@get(1), 4));
            sb.append('/');
            sb.append(stripNumString(calendar.@get(2) + 1, 2));
            sb.append('/');
            sb.append(stripNumString(calendar.@get(5), 2));
            sb.append('_');
            sb.append(stripNumString(calendar.@get(11), 2));
            sb.append(':');
            sb.append(stripNumString(calendar.@get(12), 2));
            sb.append(':');
            sb.append(stripNumString(calendar.@get(13), 2));
            sb.append('~');
            sb.append(stripNumString(calendar.@get(14), 3));
            return sb.toString();
        }

        /// <summary>
        /// The buffer is sized by available() and filled by a single read call. On failure the
        /// error is reported and the method returns whatever data holds, which is null if the file
        /// couldn't be opened.
        /// </summary>
        public virtual byte[] getFileData(string aFileName)
        {
            byte[] data = null;
            File @file = new File(aFileName);
            try
            {
                FileInputStream fileInputStream = new FileInputStream(@file);
                data = new byte[fileInputStream.available()];
                fileInputStream.read(data);
                fileInputStream.close();
                return data;
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                {
                    throw;
                }

                if (this.pTracer != null)
                {
                    this.pTracer.trace(this, 0, CException.eToString(e));
                }
                else
                {
                    java.lang.System.@out.println(CException.eToString(e));
                }
            }

            return data;
        }

        /// <summary>
        /// Deletes any existing file first, then creates it anew; the new file stays empty unless
        /// aBuffer has bytes.
        /// </summary>
        private void putFileData(string aFileName, byte[] aBuffer)
        {
            try
            {
                File file = new File(aFileName);
                if (file.exists())
                {
                    file.delete();
                }

                FileOutputStream fileOutputStream = new FileOutputStream(file);
                if (aBuffer != null && aBuffer.Length != 0)
                {
                    fileOutputStream.write(aBuffer);
                }

                fileOutputStream.close();
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                {
                    throw;
                }

                if (this.pTracer != null)
                {
                    this.pTracer.trace(this, 0, CException.eToString(e));
                }
                else
                {
                    java.lang.System.@out.println(CException.eToString(e));
                }
            }
        }

        /// <summary>
        /// Opens the file in "rw" mode, which creates it if missing, and seeks to its end so
        /// existing lines are kept. Each call writes the bytes followed by byte 10, then byte 13,
        /// so a null or empty buffer still adds a line break.
        /// </summary>
        public virtual void appendLineInFile(string aFileName, byte[] aBuffer)
        {
            try
            {
                File fileName = new File(aFileName);
                RandomAccessFile randomAccessFile = new RandomAccessFile(fileName, "rw");
                randomAccessFile.seek(randomAccessFile.length());
                if (aBuffer != null && aBuffer.Length != 0)
                {
                    randomAccessFile.write(aBuffer);
                }

                randomAccessFile.write(10);
                randomAccessFile.write(13);
                randomAccessFile.close();
            }
            catch (System.Exception ex)
            {
                Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                if (e == null)
                {
                    throw;
                }

                if (this.pTracer != null)
                {
                    this.pTracer.trace(this, 0, CException.eToString(e));
                }
                else
                {
                    java.lang.System.@out.println(CException.eToString(e));
                }
            }
        }

        /// <summary>
        /// Appends raw bytes with no terminator. A null or empty buffer returns without touching
        /// the file, so no empty file is created.
        /// </summary>
        public virtual void appendDataInFile(string aFileName, byte[] aBuffer)
        {
            if (aBuffer != null && aBuffer.Length != 0)
            {
                try
                {
                    File fileName = new File(aFileName);
                    RandomAccessFile randomAccessFile = new RandomAccessFile(fileName, "rw");
                    randomAccessFile.seek(randomAccessFile.length());
                    randomAccessFile.write(aBuffer);
                    randomAccessFile.close();
                }
                catch (System.Exception ex)
                {
                    Exception e = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
                    if (e == null)
                    {
                        throw;
                    }

                    if (this.pTracer != null)
                    {
                        this.pTracer.trace(this, 0, CException.eToString(e));
                    }
                    else
                    {
                        java.lang.System.@out.println(CException.eToString(e));
                    }
                }
            }
        }

        /// <summary>
        /// Fixes a number to aLong characters. A shorter value gets ten zeros prepended, then only
        /// the last aLong characters are kept: (7, 2) becomes "00000000007" and then "07", and
        /// (12345, 3) gives "345". Padding is at most ten zeros, so if aLong exceeds ten plus the
        /// digit count, the result comes out shorter.
        /// </summary>
        internal static string stripNumString(int aValue, int aLong)
        {
            string digits = String.valueOf(aValue);
            if (String.instancehelper_length(digits) < aLong)
            {
                digits = String.instancehelper_concat("0000000000", digits);
            }

            if (String.instancehelper_length(digits) > aLong)
            {
                digits = String.instancehelper_substring(digits, String.instancehelper_length(digits) - aLong);
            }

            return digits;
        }

        /// <summary>
        /// No delegate tracer: file-helper errors print to standard output and getLevel returns
        /// ITracer.LEVEL_MAX.
        /// </summary>
        public CTraceLocal(string aFileId) : this(aFileId, null)
        {
        }

        /// <summary>
        /// Reads back everything written to the trace file so far, or null if the file can't be
        /// read.
        /// </summary>
        public virtual string getContent()
        {
            return this.getFileDataString(this.getFilePath());
        }

        /// <summary>
        /// Returns the part of pFilePath before the last pSeparator, or null when the path has no
        /// separator. A kind-1 path written with a different separator therefore gives null.
        /// </summary>
        public virtual string getFolderPath()
        {
            string filePath = this.getFilePath();
            int separatorPos = String.instancehelper_lastIndexOf(filePath, this.pSeparator);
            if (separatorPos == -1)
            {
                return null;
            }

            return String.instancehelper_substring(filePath, 0, separatorPos);
        }

        /// <summary>
        /// Returns the part after the last separator; null when there is no separator or the path
        /// ends with one.
        /// </summary>
        public virtual string getFileName()
        {
            string filePath = this.getFilePath();
            int separatorPos = String.instancehelper_lastIndexOf(filePath, this.pSeparator);
            if (separatorPos == -1)
            {
                return null;
            }

            if (separatorPos + 1 >= String.instancehelper_length(filePath))
            {
                return null;
            }

            return String.instancehelper_substring(filePath, separatorPos + 1);
        }

        public virtual void traceFileOn()
        {
            this.traceFileOn(true);
        }

        public virtual void traceFileOff()
        {
            this.traceFileOn(false);
        }

        public virtual void traceSysOutOn()
        {
            this.traceSysOutOn(true);
        }

        public virtual void traceSysOutOff()
        {
            this.traceSysOutOn(false);
        }

        /// <summary>
        /// Example result: " FilePath:[&lt;path&gt;] FileOn:[true] SysOutOn:[false]".
        /// </summary>
        public virtual string toStringDescr()
        {
            StringBuilder sb = new StringBuilder(128);
            sb.append(" FilePath:[").append(this.getFilePath()).append(']');
            sb.append(" FileOn:[").append(this.getTraceFileOn()).append(']');
            sb.append(" SysOutOn:[").append(this.getTraceSysOutOn()).append(']');
            return sb.toString();
        }

        /// <summary>
        /// The exception overloads trace at level 1, with CException.eToString appended to the
        /// given text. The StringBuilder variant appends into the caller's own builder, so the
        /// caller sees it extended.
        /// </summary>
        public virtual void trace(object aObj, System.Exception e)
        {
            this.trace(aObj, 1, CException.eToString(e));
        }

        public virtual void trace(object aObj, string aS, System.Exception e)
        {
            this.trace(aObj, 1, new StringBuilder().append(aS).append(CException.eToString(e)).toString());
        }

        public virtual void trace(object aObj, StringBuilder aSB, System.Exception e)
        {
            this.trace(aObj, 1, aSB.append(CException.eToString(e)).toString());
        }

        public virtual void trace(object aObj, CTraceBuffer aTB, System.Exception e)
        {
            this.trace(aObj, 1, aTB.append(CException.eToString(e)).toString());
        }

        /// <summary>
        /// The text-only overloads use level 1 and a null object, which buildTextObj tags as
        /// "(null)".
        /// </summary>
        public virtual void trace(string aS)
        {
            this.trace(null, 1, aS);
        }

        public virtual void trace(StringBuilder aSB)
        {
            this.trace(null, 1, aSB.toString());
        }

        public virtual void trace(object aObj, string aS)
        {
            this.trace(aObj, 1, aS);
        }

        /// <summary>
        /// Goes through the StringBuilder overload above, which converts the builder and forwards
        /// to the central trace.
        /// </summary>
        public virtual void trace(object aObj, StringBuilder aSB)
        {
            this.trace(aObj, 1, aSB);
        }

        public virtual void trace(object aObj, int aLevel, CTraceBuffer aST)
        {
            this.trace(aObj, aLevel, aST.toString());
        }

        public virtual bool traceModuleFilter(string aModuleName)
        {
            return true;
        }

        /// <summary>
        /// Returns the start time in milliseconds. If the timer is already running it returns -1
        /// and keeps the original start time.
        /// </summary>
        public virtual double startTimer()
        {
            if (this.pTimerOn)
            {
                return -1.0;
            }

            this.pTimer = java.lang.System.currentTimeMillis();
            this.pTimerOn = true;
            return this.pTimer;
        }

        /// <summary>
        /// Returns the elapsed milliseconds and stores them for getDuration, or returns -1 if the
        /// timer wasn't running. Example: a start at 1000 and a stop at 1250 give 250.
        /// </summary>
        public virtual double stopTimer()
        {
            if (!this.pTimerOn)
            {
                return -1.0;
            }

            this.pTimer = java.lang.System.currentTimeMillis() - this.pTimer;
            this.pTimerOn = false;
            return this.pTimer;
        }

        /// <summary>
        /// Returns -1 while the timer is running; otherwise the last measured duration, or 0 if the
        /// timer has never been stopped.
        /// </summary>
        public virtual double getDuration()
        {
            if (this.pTimerOn)
            {
                return -1.0;
            }

            return this.pTimer;
        }

        /// <summary>
        /// The delegate tracer's level. Without one (the single-argument constructor) the highest
        /// level, as traceLevelFilter lets every level through.
        /// </summary>
        public virtual int getLevel()
        {
            return this.pTracer != null ? this.pTracer.getLevel() : ITracer.LEVEL_MAX;
        }

        /// <summary>
        /// No trace CLI is attached: this reports false and getTraceCli returns null.
        /// </summary>
        public virtual bool hasTraceCli()
        {
            return false;
        }

        public virtual CTraceCli getTraceCli()
        {
            return null;
        }

        /// <summary>
        /// All four checks pass fixed levels to traceLevelFilter, which accepts everything, so each
        /// returns true unless a subclass overrides the filter.
        /// </summary>
        public virtual bool isTraceBufferOn()
        {
            return this.traceLevelFilter(10);
        }

        public virtual bool isTraceCallsOn()
        {
            return this.traceLevelFilter(1);
        }

        public virtual bool isTraceDebugOn()
        {
            return this.traceLevelFilter(9);
        }

        public virtual bool isTraceParametersOn()
        {
            return this.traceLevelFilter(5);
        }

        /// <summary>
        /// Trace buffers are not kept: pushTraceBuffer discards its argument and popTraceBuffer
        /// always returns null.
        /// </summary>
        public virtual CTraceBuffer popTraceBuffer()
        {
            return null;
        }

        public virtual void pushTraceBuffer(CTraceBuffer aTraceBuffer)
        {
        }

        /// <summary>
        /// Writes the text as-is, with no level, tag, date or line break, so several calls can
        /// build one line. Here file output comes before console output, the reverse of trace.
        /// </summary>
        public virtual void addText(int aGravite, string atext)
        {
            if (this.getTraceFileOn())
            {
                this.appendDataStringInFile(this.pFilePath, atext);
            }

            if (this.getTraceSysOutOn())
            {
                java.lang.System.@out.print(atext);
            }
        }

        /// <summary>
        /// Truncates the trace file to zero bytes by recreating it; later traces keep appending to
        /// the same path.
        /// </summary>
        public virtual void clear()
        {
            this.putFileDataString(this.pFilePath, null);
        }
    }
}
