using com.lornetro.tracecli;
using java.lang;
using java.util;
using java.util.logging;
using IKVM.Attributes;

namespace com.lornetro.util.logging;

/// <summary>
/// Reads an application's rotating activity log files from the newest entry backwards. It keeps the
/// records that pass a CActivityRequestFilter and reports changed files or read errors through the
/// reply status.
/// </summary>
[Implements(new string[] {
    "com.lornetro.util.logging.IActivityRequester"})]
public class CActivityRequesterStd : CObject, IActivityRequester, IDescriber, com.lornetro.tracecli.ITraceDescriber
{
	[global::System.Runtime.CompilerServices.SpecialName]
	public static void nl()
	{
	}

    /// <summary> Log file handler.
    /// </summary>
    private CActivityFileHandler pFileHandler;

    /// <summary> Error message when the log file has changed since it was found.
    /// </summary>
    private static readonly string MESS_FILE_CHANGED = "Log reading stopped. The file [%s] has changed since it was found.";

    /// <summary> Informative message when enought log records are found.
    /// </summary>
    private static readonly string MESS_ENOUGHT_REC = "Log reading stopped. [%s] records are found.";

    /// <summary> Booleen that indicates if the used handler can be closed by the requester.
    /// </summary>
    private bool pFileHandlerClosable;

    /// <summary> Access to private datas.
    /// </summary>
    /// <param name="aRequesterName">Name of this requester (not the file name).
    /// </param>
    /// <param name="aFileHandler">Handler of the log files.
    /// </param>
    internal CActivityRequesterStd(ITracer aTracer, string aId, CActivityFileHandler aFileHandler) : base(aTracer, aId)
    {
        // A requester built directly does not own its handler, so close() leaves the handler open
        // until setFileHandlerClosable(true) is called.
        sbyte local = (sbyte)0;
        this.pFileHandlerClosable = local != 0;
        this.pFileHandler = aFileHandler;
    }

    /// <summary> Access to private datas.
    /// </summary>
    /// <param name="aClose">Boolean that indicates if the the used handler must be closed.
    /// </param>
    [LineNumberTable(new byte[] { 159, 68, 97, 67, 104 })]
    internal virtual void setFileHandlerClosable(bool aClosable)
    {
        sbyte local = aClosable ? (sbyte)1 : (sbyte)0;
        pFileHandlerClosable = local != 0;
    }

    /// <summary> This static method is able to create a standard requester.
    /// </summary>
    /// <param name="aRequesterName">Name of the requester (not the file name).
    /// </param>
    /// <param name="aFilePath">Path of the log files (CLib log files).
    /// </param>
    /// <returns> the requester or null.
    /// </returns>
    [LineNumberTable(new byte[]
    { 159, 133, 98, 105, 108,
        106, 104 })]
    public static IActivityRequester newRequester(ITracer aTracer, string aRequesterName, string aFilePathPattern, int aFileCount)
    {
        // The handler gets the standard formatter, so the files it knows about are in the column
        // layout that parseOneRecord expects.
        CActivityFileHandler handler = new CActivityFileHandler(aFilePathPattern, aFileCount);
        handler.setFormatter(new CActivityFormaterStd());
        CActivityRequesterStd requester = new CActivityRequesterStd(aTracer, aRequesterName, handler);
        // The handler was created here and no one else holds it, so this requester owns it and
        // close() will close it.
        requester.setFileHandlerClosable(true);
        return requester;
    }

    /// <summary> Return the activity records that verify the filter rules.
    /// </summary>
    /// <param name="aRequestFilter">Filter of the requested log records.
    /// </param>
    /// <returns> the log records that match the filter.
    /// </returns>
    [LineNumberTable(new byte[]
    { 159, 111, 130, 142, 168,
        135, 114, 99, 140, 183 })]
    public virtual CActivityRequestReply getLogRecords(CActivityRequestFilter aRequestFilter)
    {
        if (pTracer.isTraceDebugOn())
        {
            traceGetLogRecords(aRequestFilter);
        }
        CActivityRequestReply reply = new CActivityRequestReply();
        // Files are read in the order the handler returns them. A file only stops the whole
        // request when readOneFile returns false, which happens on a changed file or a read error.
        Iterator it = getFileHandler().getExistingFiles().iterator();
        int go = 1;
        {
            // An out-of-time record ends only the current file. The loop still moves on to the
            // next file because readOneFile then still returns true. Reaching the record limit ends the loop.
            while (it.hasNext() && go != 0 && !(aRequestFilter.hasNbMaxLogRecord() && reply.size() >= aRequestFilter.getNbMaxLogRecord()))
            {
                go = readOneFile((CActivityFileText)it.next(), reply, aRequestFilter) ? 1 : 0;
            }
        }
        return reply;
    }

    /// <summary> Trace method <b>getLogRecords</b>.
    /// </summary>
    /// <param name="aRequestFilter">Filter used for reading the log records.
    /// </param>
    [LineNumberTable(new byte[] { 159, 115, 98, 109, 109,
        105, 112, 111 })]
    private void traceGetLogRecords(CActivityRequestFilter aRequestFilter)
    {
        // Each pop of a trace buffer is paired with a push after tracing, so the tracer gets its
        // buffer back.
        CTraceBuffer tb = pTracer.popTraceBuffer();
        tb.appendMethodName("getLogRecords");
        aRequestFilter.addDescrInTB(tb);
        pTracer.trace(this, 9, tb);
        pTracer.pushTraceBuffer(tb);
    }

    /// <summary> Access to private datas.
    /// </summary>
    /// <returns>The used handler.
    /// </returns>
    [LineNumberTable(71)]
    internal virtual CActivityFileHandler getFileHandler()
    {
        return pFileHandler;
    }

    /// <summary> Read a log file and add the requested records.
    /// </summary>
    /// <param name="aLogFile">The log file.
    /// </param>
    /// <param name="aRequestReply">Reply of the request.
    /// </param>
    /// <param name="aRequestFilter">Filter of the request.
    /// </param>
    /// <returns> true if we can go on reading the log files.
    /// </returns>
    [LineNumberTable(new byte[]
    { 159, 101, 98, 142, 136,
        137, 123, 104, 227, 69,
        136, 105, 111, 164, 170,
        140, 164, 111, 255, 0,
        73, 227, 60, 131, 105,
        163 })]
    private bool readOneFile(CActivityFileText aLogFile, CActivityRequestReply aRequestReply, CActivityRequestFilter aRequestFilter)
    {
        if (pTracer.isTraceDebugOn())
        {
            traceReadOneFile(aLogFile);
        }
        // A file that changed since it was found is not read at all. The reply is marked NOTOK and
        // no further files are read.
        if (!aLogFile.isSameWhenFound())
        {
            string mess = String.format(MESS_FILE_CHANGED, new object[] { aLogFile.getAbsolutePath() });
            aRequestReply.setStatusNOTOK(mess);
            return false;
        }
        try
        {
            // The whole file is read into memory, and then records are walked from its end towards
            // its start.
            string logText = aLogFile.readAll();
            CActivityLine line = readLastLine(logText);
            // A negative start index means no line was found, for example in an empty file, so the
            // loop body never runs.
            sbyte go = line.getStartIndex() > -1 ? (sbyte)1 : (sbyte)0;
            {
                while (go != 0)
                {
                    CActivityRequestRecord logRecord = parseOneRecord(line);
                    // This is false when the filter says to stop, either because enough records
                    // were found or because the record is out of time.
                    go = filterRecord(logRecord, aRequestReply, aRequestFilter) ? (sbyte)1 : (sbyte)0;
                    if (go != 0)
                    {
                        // The next search ends before the current line's start, so each step moves
                        // strictly backwards through the text.
                        line = readPreviousLine(logText, line.getStartIndex());
                        go = line.getStartIndex() > -1 ? (sbyte)1 : (sbyte)0;
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            aRequestReply.setStatusNOTOK(e);
            return false;
        }
        return true;
    }

    /// <summary> Trace method <b>readOneFile</b>.
    /// </summary>
    /// <param name="aLogFile">File corresponding to this activity requester and the found rule.
    /// </param>
    [LineNumberTable(new byte[] { 159, 104, 66, 109, 109,
        105, 112, 111 })]
    private void traceReadOneFile(CActivityFileText aLogFile)
    {
        CTraceBuffer tb = pTracer.popTraceBuffer();
        tb.appendMethodName("readOneFile");
        aLogFile.addDescrInTB(tb);
        pTracer.trace(this, 9, tb);
        pTracer.pushTraceBuffer(tb);
    }

    /// <summary> Read the last log line (usually at least 1 line).
    /// </summary>
    /// <param name="aLogText">Log text.
    /// </param>
    /// <returns> the last log line.
    /// </returns>
    [LineNumberTable(new byte[] { 159, 62, 130, 110, 136 })]
    internal virtual CActivityLine readLastLine(string aLogText)
    {
        if (pTracer.isTraceDebugOn())
        {
            traceReadLastLine(aLogText);
        }
        // The search starts at the text length. For an empty text that is 0, and
        // readPreviousLine then returns a line with no start.
        return readPreviousLine(aLogText, String.instancehelper_length(aLogText));
    }

    /// <summary> Parse the requested log reocrd.
    /// </summary>
    /// <param name="aActivityLine">the corresponding activity line.
    /// </param>
    /// <returns> the activity log record.
    /// </returns>
    [LineNumberTable(new byte[]
    { 159, 27, 66, 136, 106,
        111, 111, 112, 113, 113,
        147, 145, 144, 143, 140,
        115, 111, 143 })]
    protected internal virtual CActivityRequestRecord parseOneRecord(CActivityLine aActivityLine)
    {
        string activityText = aActivityLine.getText();
        // The columns are separated by spaces in this order: thread, time in milliseconds, three
        // columns that are skipped, class, then the method up to the end of its line. The next
        // line holds the level followed by the message.
        CActivityRecordPart threadPart = getNextRecordPartStd(activityText, 0);
        CActivityRecordPart timePart = getNextRecordPartStd(activityText, threadPart.getPosNextColumn());
        CActivityRecordPart thirdPart = getNextRecordPartStd(activityText, timePart.getPosNextColumn());
        CActivityRecordPart fourthPart = getNextRecordPartStd(activityText, thirdPart.getPosNextColumn());
        CActivityRecordPart fifthPart = getNextRecordPartStd(activityText, fourthPart.getPosNextColumn());
        CActivityRecordPart classPart = getNextRecordPartStd(activityText, fifthPart.getPosNextColumn());
        // The method column ends at a newline rather than a space, so the level starts on the next
        // line of the record.
        CActivityRecordPart methodPart = getNextRecordPart(activityText, classPart.getPosNextColumn(), '\n');
        CActivityRecordPart levelPart = getNextRecordPartStd(activityText, methodPart.getPosNextColumn());
        // The message is everything after the level column and may contain spaces and newlines.
        string message = String.instancehelper_substring(activityText, levelPart.getPosNextColumn());
        // A level name that is not recognised maps to OFF rather than failing the parse.
        java.util.logging.Level level = CActivityUtils.levelToLevel(levelPart.getValue());
        LogRecord record = new LogRecord(level, message);
        // The time column must be a decimal long. Otherwise parseLong throws, and readOneFile
        // turns that into a NOTOK status.
        record.setMillis(Long.parseLong(timePart.getValue()));
        record.setSourceClassName(classPart.getValue());
        record.setSourceMethodName(methodPart.getValue());
        return new CActivityRequestRecord(record);
    }

    /// <summary> Test if a log record satisfies the requester's filters.
    /// </summary>
    /// <param name="aRequestRecord">The requested log record.
    /// </param>
    /// <param name="aRequestReply">The filtered log reordcs.
    /// </param>
    /// <param name="aRequestFilter">Filter of this requester.
    /// </param>
    /// <returns> true if the filters of this requester is completed.
    /// </returns>
    [LineNumberTable(new byte[] { 159, 83, 162, 131, 115,
        115, 115, 132, 138, 138,
        148, 100, 163, 151, 127, 2,
        110, 163, 110, 147 })]
    protected internal virtual bool filterRecord(CActivityRequestRecord aRequestRecord, CActivityRequestReply aRequestReply, CActivityRequestFilter aRequestFilter)
    {
        sbyte go = (sbyte)1;
        // All three tests run for every record, so the debug trace can show each result.
        int timeOk = aRequestFilter.isTimeOK(aRequestRecord.getLogRecord().getMillis()) ? 1 : 0;
        int methodOk = aRequestFilter.isMethodOK(aRequestRecord.getLogRecord().getSourceMethodName()) ? 1 : 0;
        int levelOk = aRequestFilter.isLevelOK(aRequestRecord.getLogRecord().getLevel()) ? 1 : 0;
        bool outOfTime = false;
        if (timeOk != 0 && methodOk != 0 && levelOk != 0)
        {
            aRequestReply.addLogRecord(aRequestRecord);
        }
        else
        {
            // A record that fails a filter but is out of time ends the walk through this file. A
            // record that merely fails the method or level test is skipped, and the walk goes on.
            if (aRequestFilter.isOutOfTime(aRequestRecord.getLogRecord().getMillis()))
            {
                go = (sbyte)0;
                outOfTime = true;
            }
        }
        // The limit is checked after the add, so the reply holds exactly the maximum when this
        // fires. The info message is added once, when the limit is reached.
        if (aRequestFilter.hasNbMaxLogRecord() && aRequestReply.size() >= aRequestFilter.getNbMaxLogRecord())
        {
            string mess = String.format(MESS_ENOUGHT_REC, new object[] { Integer.valueOf(aRequestReply.size()) });
            aRequestReply.getMessages().addMessageInfo(mess);
            go = (sbyte)0;
        }
        if (pTracer.isTraceDebugOn())
        {
            traceFilterRecord(timeOk != 0, methodOk != 0, levelOk != 0, outOfTime, aRequestReply.size(), go != 0);
        }
        return go != 0;
    }

    /// <summary> Return the next log line (usually at least 1 line).
    /// </summary>
    /// <param name="aLogText">Log text.
    /// </param>
    /// <param name="aFromIndex">Begin index ofr reading. Must be in the log text.
    /// </param>
    /// <returns> the next log line or IActivityLine.Null.
    /// </returns>
    /// <throws>  Exception Exception raised in the problem matches programming errors.
    /// </throws>
    [LineNumberTable(347)]
    protected internal virtual CActivityLine readPreviousLine(string aLogText, int aFromIndex)
    {
        // '@' is the record separator, so a "line" here is a whole record, which can span several
        // text lines.
        return readPreviousLine(aLogText, aFromIndex, '@');
    }

    /// <summary> Trace method <code>filterRecord</code>.
    /// </summary>
    [LineNumberTable(new byte[]
    { 159, 73, 129, 78, 110,
        110, 111, 111, 111, 111,
        112, 112, 113, 112 })]
    protected internal virtual void traceFilterRecord(bool aTimeOk, bool aMethodOk, bool aLevelOk, bool aOutOfTime, int aNbRec, bool aContinue)
    {
        CTraceBuffer tb = pTracer.popTraceBuffer();
        tb.appendMethodName("traceFilterRecord");
        tb.appendDescr("TimeOk", aTimeOk);
        tb.appendDescr("MethodOk", aMethodOk);
        tb.appendDescr("LevelOk", aLevelOk);
        tb.appendDescr("OutOfTime", aOutOfTime);
        tb.appendDescr("NbRec", aNbRec);
        tb.appendDescr("Continue", aContinue);
        pTracer.trace(this, 9, tb);
        pTracer.pushTraceBuffer(tb);
    }

    /// <summary> Read the activity handler open close information.
    /// </summary>
    /// <returns> true if the requester can set the used handler as closable.
    /// </returns>
    [LineNumberTable(302)]
    internal virtual bool isFileHandlerClosable()
    {
        // This is only true when this requester owns the handler, as set by newRequester.
        return pFileHandlerClosable;
    }

    /// <summary> Trace method <code>readLastLine</code>.
    /// </summary>
    /// <param name="aLogText">Log text.
    /// </param>
    [LineNumberTable(new byte[] { 159, 59, 98, 109, 109,
        121, 112, 111 })]
    protected internal virtual void traceReadLastLine(string aLogText)
    {
        CTraceBuffer tb = pTracer.popTraceBuffer();
        tb.appendMethodName("readLastLine");
        tb.appendDescr("LogText.length", aLogText == null ? -1 : String.instancehelper_length(aLogText));
        pTracer.trace(this, 9, tb);
        pTracer.pushTraceBuffer(tb);
    }

    /// <summary> Return the next log line (usually at least 1 line).
    /// </summary>
    /// <param name="aLogText">Log text.
    /// </param>
    /// <param name="aFromIndex">Begin index ofr reading. Must be in the log text.
    /// </param>
    /// <param name="aSepLine">Line separator.
    /// </param>
    /// <returns> the next log line or IActivityLine.Null.
    /// </returns>
    /// <throws>  Exception Exception raised in the problem matches programming errors.
    /// </throws>
    [LineNumberTable(new byte[]
    { 159, 53, 161, 67, 110,
        170, 101, 169, 102, 108,
        101, 99, 182, 110, 136 })]
    protected internal virtual CActivityLine readPreviousLine(string aLogText, int aFromIndex, char aSepLine)
    {
        char sepLine = aSepLine;
        if (pTracer.isTraceDebugOn())
        {
            traceReadPreviousLine(aLogText, aFromIndex, sepLine);
        }
        CActivityLine line;
        // An index of 0 or less means the start of the text was reached. An empty line is
        // returned, and it ends the backward walk.
        if (aFromIndex <= 0)
        {
            line = new CActivityLine();
        }
        else
        {
            // The line ends before the character at the decremented index. The previous separator
            // is searched for starting one character before that end.
            aFromIndex--;
            int pos = String.instancehelper_lastIndexOf(aLogText, sepLine, aFromIndex - 1);
            // If there is no separator before this point, the first record begins at offset 0.
            if (pos == -1)
            {
                pos = 0;
            }
            // The line starts at the separator, so the text includes the leading '@'. Its start
            // index is that separator's position, which bounds the next backward search.
            line = new CActivityLine(String.instancehelper_substring(aLogText, pos, aFromIndex), pos, aFromIndex);
        }
        if (pTracer.isTraceDebugOn())
        {
            traceReadPreviousLine(line);
        }
        return line;
    }

    /// <summary> Trace method <code>readPreviousLine</code>.
    /// </summary>
    /// <param name="aFromIndex">Index where we must start reading.
    /// </param>
    [LineNumberTable(new byte[] { 159, 46, 97, 67, 109,
        109, 121, 110, 127, 30,
        112, 111 })]
    protected internal virtual void traceReadPreviousLine(string aLogText, int aFromIndex, char aSepLine)
    {
        int sepLine = aSepLine;
        CTraceBuffer tb = pTracer.popTraceBuffer();
        tb.appendMethodName("readPreviousLine");
        tb.appendDescr("LogText.length", aLogText == null ? -1 : String.instancehelper_length(aLogText));
        tb.appendDescr("FromIndex", aFromIndex);
        // Control characters are not printed raw. A '0x' prefix followed by their numeric value is
        // written instead.
        tb.appendDescr("SepLine", new string[] { sepLine >= 32 ? String.valueOf((char)sepLine) : new StringBuilder().append("0x").append(sepLine).toString() });
        pTracer.trace(this, 9, tb);
        pTracer.pushTraceBuffer(tb);
    }

    /// <summary> Trace method <code>readPreviousLine(CActivityLine)</code>.
    /// </summary>
    /// <param name="aActivityLine">The activity line that is found.
    /// </param>
    [LineNumberTable(new byte[] { 159, 43, 162, 109, 109,
        105, 112, 111 })]
    protected internal virtual void traceReadPreviousLine(CActivityLine aActivityLine)
    {
        CTraceBuffer tb = pTracer.popTraceBuffer();
        tb.appendMethodName("readPreviousLine");
        aActivityLine.addDescrInTB(tb);
        pTracer.trace(this, 9, tb);
        pTracer.pushTraceBuffer(tb);
    }

    /// <summary> Trace method <code>getNextRecordPart</code>.
    /// </summary>
    /// <param name="aRecordPart">Found part of log record.
    /// </param>
    [LineNumberTable(new byte[] { 159, 33, 162, 109, 109,
        100, 139, 109, 112, 111 })]
    private void traceGetNextRecordPart(CActivityRecordPart aRecordPart)
    {
        CTraceBuffer tb = pTracer.popTraceBuffer();
        tb.appendMethodName("getNextRecordPart");
        // Null is a valid result of getNextRecordPart when no column is left.
        if ((object)aRecordPart != null)
        {
            aRecordPart.addDescrInTB(tb);
        }
        else
        {
            tb.append("No RecordPart available.");
        }
        pTracer.trace(this, 9, tb);
        pTracer.pushTraceBuffer(tb);
    }

    /// <summary> Access to private methods.
    /// </summary>
    /// <param name="aLineText">Line text to parse.
    /// </param>
    /// <param name="aOffset">Offset in the line text.
    /// </param>
    /// <returns> the next record part std.
    /// </returns>
    [LineNumberTable(491)]
    private CActivityRecordPart getNextRecordPartStd(string aLineText, int aOffset)
    {
        return getNextRecordPart(aLineText, aOffset, ' ');
    }

    /// <summary> Return the next record part.
    /// </summary>
    /// <param name="aLineText">Line text to parse.
    /// </param>
    /// <param name="aOffset">Offset in the line text.
    /// </param>
    /// <returns> the part of log record if there is one, else null.
    /// </returns>
    [LineNumberTable(new byte[]
    { 159, 39, 65, 67, 99,
        106, 133, 108, 247, 69,
        111, 118, 139, 142, 168 })]
    protected internal virtual CActivityRecordPart getNextRecordPart(string aLogLine, int aPosStartColumn, char aColumnSep)
    {
        char columnSep = aColumnSep;
        CActivityRecordPart part = null;
        
        
        // The search for the separator starts at the column start, so a separator found at that
        // very position gives an empty value.
        int nextPos = String.instancehelper_indexOf(aLogLine, columnSep, aPosStartColumn);
        if (nextPos < 0)
        {
            // If there is no further separator, the rest of the line is a single last column. It
            // is only kept when it starts before the final character, otherwise the result is
            // null.
            if (aPosStartColumn < String.instancehelper_length(aLogLine) - 1)
            {
                part = new CActivityRecordPart(aPosStartColumn, String.instancehelper_substring(aLogLine, aPosStartColumn), -1);
            }
        }
        else
        {
            // The value is trimmed, and the part records the separator position together with the
            // start of the next column.
            string value_Renamed = CXStringUtils.strFullTrim(String.instancehelper_substring(aLogLine, aPosStartColumn, nextPos));
            // When the separator is the last or the second-to-last character, no next column is
            // reported, and -1 is stored.
            int nextPosOrNone = nextPos + 1 >= String.instancehelper_length(aLogLine) - 1 ? -1 : nextPos + 1;
            part = new CActivityRecordPart(nextPos, value_Renamed, nextPosOrNone);
        }
        if (pTracer.isTraceDebugOn())
        {
            traceGetNextRecordPart(part);
        }
        return part;
    }

    /// <summary> This static method is able to create a standard requester.
    /// </summary>
    /// <param name="aRequesterName">Name of the requester (not the file name).
    /// </param>
    /// <param name="aFilePath">Path of the log files (CLib log files).
    /// </param>
    /// <returns> the requester or null.
    /// </returns>
    [LineNumberTable(53)]
    public static IActivityRequester newRequester(string aRequesterName, string aFilePathPattern, int aFileCount)
    {
        // Without a tracer, the null tracer is used, so the tracing calls have somewhere to go.
        return CActivityRequesterStd.newRequester(CTracerNull.getInstance(), aRequesterName, aFilePathPattern, aFileCount);
    }

    /// <summary> Return the first aMax activity records that verify the filter based the requester's parameters.
    /// </summary>
    /// <param name="aMax">Maximimum log records wanted.
    /// </param>
    /// <returns> the log records that match the filter.
    /// </returns>
    [LineNumberTable(81)]
    public virtual CActivityRequestReply getLogRecords(int aMax)
    {
        return getLogRecords(CActivityRequestFilter.newFilter(aMax));
    }

    /// <summary> Return the first aMax activity records that verify the filter based the requester's parameters
    /// and the method specified.
    /// </summary>
    /// <param name="aMethodName">Method name.
    /// </param>
    /// <param name="aMax">Maximimum log records wanted.
    /// </param>
    /// <returns> the log records that match the filter.
    /// </returns>
    [LineNumberTable(91)]
    public virtual CActivityRequestReply getLogMethodRecords(string aMethodName, int aMax)
    {
        return getLogRecords(CActivityRequestFilter.newMethodFilter(aMethodName, aMax));
    }

    /// <summary> Return the first aMax activity records that verify the filter based the requester's parameters.
    /// </summary>
    /// <param name="aLevel">Level name (WARNING, FINER).
    /// </param>
    /// <param name="aMax">Maximimum log records wanted.
    /// </param>
    /// <returns> the log records that match the filter.
    /// </returns>
    [LineNumberTable(101)]
    public virtual CActivityRequestReply getLogLevelRecords(string aLevelName, int aMax)
    {
        return getLogRecords(CActivityRequestFilter.newLevelFilter(aLevelName, aMax));
    }

    /// <summary> Add the description in the specific StringBuilder.
    /// </summary>
    /// <param name="aSB">StringBuilder in which we put the description.
    /// </param>
    /// <returns> The used StringBuilder (aSB).
    /// </returns>
    [LineNumberTable(new byte[]
    { 159, 89, 130, 105, 110 })]
    public override StringBuilder addDescrInSB(StringBuilder aSB)
    {
        base.addDescrInSB(aSB);
        pFileHandler.addDescrInSB(aSB);
        return aSB;
    }

    /// <summary> Add the description in the specific String.
    /// </summary>
    /// <param name="aSB">CTraceBuffer in which we put the description.
    /// </param>
    /// <returns> The used StringBuilder (aSB).
    /// </returns>
    [LineNumberTable(new byte[]
    { 159, 86, 98, 105, 110 })]
    public override CTraceBuffer addDescrInTB(CTraceBuffer aTB)
    {
        base.addDescrInTB(aTB);
        pFileHandler.addDescrInTB(aTB);
        return aTB;
    }

    /// <summary> Try to close the used handler if possible.
    /// </summary>
    [LineNumberTable(new byte[]
    { 159, 65, 130, 137, 142 })]
    public virtual void close()
    {
        // The handler is only closed when this requester owns it. A shared handler passed to the
        // constructor stays open.
        if (isFileHandlerClosable())
        {
            getFileHandler().close();
        }
    }
}
