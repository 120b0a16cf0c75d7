/*
 * Runs an external command line through CXOSUtils.launch and records how it went: the exit value,
 * start and stop times, any exception thrown, and the text read from the process's standard output
 * and error. run resets this state in runDoBefore, hands the command line, the tracer and this
 * object to launch, then stamps the stop time in runDoAfter and returns isRunOk. runCallBack takes
 * process streams and appends whatever bytes are currently available to the output and error
 * buffers. The getters, getErrMess and toString only read this shared state, and most of them
 * report nothing until a run has finished.
 */
using java.io;
using java.lang;
using java.util;
using com.lornetro.tracecli;
using IKVM.Runtime;

namespace com.lornetro.util
{
public class CXOSCommand : java.lang.Object, IXOSCommand
{
  private const string LIB_LENGTH = "length";

  private const string LIB_METHOD_RPS = "readProcessStream";

  private const string LIB_NAME = "StreamName";

  private const string LIB_SIZE = "Size";

  /// <summary>
  /// Set when decoding with pRunBuffEncoding fails; runDoBefore does not clear it, so it stays set
  /// across later runs and toString keeps reporting it.
  /// </summary>
  private Exception pBuffReadingException;

  private string pCommandLine;

  private string pRunBuffEncoding;

  private StringBuilder pRunBuffErr;

  private StringBuilder pRunBuffOutput;

  public const int CMD_RUN_EXCEPTION = -4;

  private Exception pRunException;

  private int pRunExitValue;

  /// <summary>
  /// Exit value that isExitOk counts as success; the shorter constructors pass 0.
  /// </summary>
  private int pRunExitValueOk;

  private long pRunTimeOut;

  /// <summary>
  /// Start and stop times in milliseconds, where zero means unset; isLaunched and getRunElapsedTime
  /// depend on this.
  /// </summary>
  private long pRunTimeStart;

  private long pRunTimeStop;

  private ITracer pTracer;

  public CXOSCommand(ITracer aTracer, string aCommandLine, int aExitValueOk)
  {
    pBuffReadingException = null;
    pCommandLine = null;
    pRunBuffErr = null;
    pRunBuffOutput = null;
    pRunException = null;
    pRunExitValueOk = 0;
    pRunTimeOut = 0L;
    pRunTimeStart = 0L;
    pRunTimeStop = 0L;
    pTracer = null;
    pTracer = aTracer;
    pCommandLine = aCommandLine;
    pRunExitValueOk = aExitValueOk;
    // The encoding is read once here and reused for every chunk that readString decodes.
    pRunBuffEncoding = CXOSUtils.getStdOutEncoding();
  }

  public CXOSCommand(string aCommandLine, int aExitValueOk)
      : this(CTracerNull.getInstance(), aCommandLine, aExitValueOk)
  {
  }

  public CXOSCommand(ITracer aTracer, string aCommandLine)
      : this(aTracer, aCommandLine, 0)
  {
  }

  public CXOSCommand(string aCommand)
      : this(aCommand, 0)
  {
  }

  public virtual int getRunExitValue()
  {
    return pRunExitValue;
  }

  public virtual bool isLaunched()
  {
    // Stop time is only set by runDoAfter, so while launch is still running this is false and the
    // output getters return "".
    return (pRunTimeStop != 0L) && (pRunTimeStart != 0L);
  }

  public virtual bool hasRunStdOutput()
  {
    return (pRunBuffOutput != null) && (pRunBuffOutput.length() > 0);
  }

  public virtual bool hasRunStdOutputErr()
  {
    return (pRunBuffErr != null) && (pRunBuffErr.length() > 0);
  }

  public virtual string getRunStdOutputErr()
  {
    if (isLaunched() && hasRunStdOutputErr())
    {
      return CXStringUtils.strFullTrim(pRunBuffErr.toString());
    }
    return "";
  }

  public virtual bool isRunException()
  {
    return getRunException() != null;
  }

  public virtual Exception getRunException()
  {
    return pRunException;
  }

  public virtual bool isExitOk()
  {
    // Before any run pRunExitValue is 0, so with the default expected value this is already true;
    // isRunOk guards against that with isLaunched.
    return getRunExitValue() == pRunExitValueOk;
  }

  public virtual bool isRunTimeOut()
  {
    return pRunExitValue == -2;
  }

  private string readString(byte[] aReadBuffer)
  {
    string wStr;
    try
    {
      // A Java exception thrown while decoding, such as an unknown encoding name, is kept and the
      // bytes are decoded with the platform default charset instead.
      wStr = java.lang.String.newhelper(aReadBuffer, pRunBuffEncoding);
    }
    catch (System.Exception wSysEx)
    {
      Exception wMapped = ByteCodeHelper.MapException<Exception>(wSysEx,
                                                                 ByteCodeHelper.MapFlags.None);
      if (wMapped == null)
      {
        // Exceptions that do not map to a Java exception are rethrown unchanged.
        throw;
      }
      Exception wEx = wMapped;
      pBuffReadingException = wEx;
      return java.lang.String.newhelper(aReadBuffer);
    }
    return wStr;
  }

  private string getStreamId(InputStream aStream)
  {
    StringBuilder wSB = new StringBuilder();
    wSB.append(java.lang.Object.instancehelper_getClass(aStream).getSimpleName());
    wSB.append('_');
    // Gives a label such as "FileInputStream_12345" that is only used in trace entries.
    wSB.append(java.lang.Object.instancehelper_hashCode(aStream));
    return wSB.toString();
  }

  private void traceReadProcessStream(string aStreamName, int wSize, int aLength)
  {
    if (pTracer.isTraceDebugOn())
    {
      // Nothing is built unless debug tracing is on; the buffer is popped, filled, traced at level
      // 9, then pushed back for reuse.
      CTraceBuffer wBuf = pTracer.popTraceBuffer();
      wBuf.appendMethodName(LIB_METHOD_RPS);
      wBuf.appendDescr(LIB_NAME, new string[] {aStreamName});
      wBuf.appendDescr(LIB_SIZE, wSize);
      wBuf.appendDescr(LIB_LENGTH, aLength);
      pTracer.trace(this, 9, wBuf);
      pTracer.pushTraceBuffer(wBuf);
    }
  }

  private void traceRun(long aTimeOut)
  {
    if (pTracer.isTraceDebugOn())
    {
      CTraceBuffer wBuf = pTracer.popTraceBuffer();
      wBuf.appendMethodName("run");
      wBuf.appendDescr("TimeOut", aTimeOut);
      pTracer.trace(this, 9, wBuf);
      pTracer.pushTraceBuffer(wBuf);
    }
  }

  protected internal virtual bool runDoBefore(long aTimeOut)
  {
    pRunTimeStart = java.lang.System.currentTimeMillis();
    // Clearing the stop time makes isLaunched false for the length of the run.
    pRunTimeStop = 0L;
    pRunTimeOut = aTimeOut;
    pRunBuffOutput = new StringBuilder();
    pRunBuffErr = new StringBuilder();
    // -1 stays in place if launch never returns a value.
    pRunExitValue = -1;
    pRunException = null;
    return true;
  }

  public virtual string getCommandLine()
  {
    return pCommandLine;
  }

  private void setRunException(Exception aExep)
  {
    pRunException = aExep;
    // Storing -4 makes getRunExitString print the exception label and makes isExitOk fail unless
    // -4 was the expected value.
    pRunExitValue = -4;
  }

  protected internal virtual bool runDoAfter()
  {
    pRunTimeStop = java.lang.System.currentTimeMillis();
    return isRunOk();
  }

  protected internal virtual void readProcessStream(StringBuilder aSB,
                                                    InputStream aStream)
  {
    // available() reports only the bytes that can be read now, so each call appends one chunk;
    // when it is 0 nothing is read or traced.
    int wSize = aStream.available();
    if (wSize > 0)
    {
      byte[] wReadBuffer = new byte[wSize];
      aStream.read(wReadBuffer);
      aSB.append(readString(wReadBuffer));
      traceReadProcessStream(getStreamId(aStream), wSize, aSB.length());
    }
  }

  public virtual bool isRunOk()
  {
    // Any text captured on standard error counts as failure, even when the exit value matched.
    return isLaunched() && isExitOk() && !isRunException() && !isRunTimeOut()
           && !hasRunStdOutputErr();
  }

  public virtual long getRunElapsedTime()
  {
    if ((pRunTimeStop != 0L) && (pRunTimeStart != 0L))
    {
      // For example, start 1000 and stop 1250 give 250 ms.
      return pRunTimeStop - pRunTimeStart;
    }
    return 0L;
  }

  public virtual string getRunExitString()
  {
    if (pRunExitValue == -4)
    {
      return "CMD_RUN_EXCEPTION";
    }
    return CXOSUtils.exitValueToStr(getRunExitValue());
  }

  private bool hasBuffReadingErr()
  {
    return pBuffReadingException != null;
  }

  private string buffReadingErrToString()
  {
    return CException.eMiniInString(pBuffReadingException);
  }

  private StringBuilder appenTextLinesInSB(StringBuilder aSB, string aText)
  {
    // StringTokenizer skips empty lines, so "a\n\nb" becomes "!a\n!b\n".
    StringTokenizer wToken = new StringTokenizer(aText, "\n");
    while (wToken.hasMoreTokens())
    {
      aSB.append('!');
      aSB.append(wToken.nextToken());
      aSB.append('\n');
    }
    return aSB;
  }

  public virtual string getRunStdOutput()
  {
    if (isLaunched() && hasRunStdOutput())
    {
      return CXStringUtils.strFullTrim(pRunBuffOutput.toString());
    }
    return "";
  }

  public virtual string getErrMess()
  {
    // Error text comes first, then the exception's class and message, joined by ", "; with no
    // error text and an IOException "x" the result is "java.io.IOException, x".
    StringBuffer wSB = new StringBuffer();
    if (hasRunStdOutputErr())
    {
      wSB.append(getRunStdOutputErr());
    }
    if (isRunException())
    {
      if (wSB.length() > 0)
      {
        wSB.append(", ");
      }
      wSB.append(java.lang.Object.instancehelper_getClass(getRunException()).getName());
      wSB.append(", ");
      wSB.append(Throwable.instancehelper_getMessage(getRunException()));
    }
    return wSB.toString();
  }

  public virtual void razRunStdOutputErr()
  {
    // Dropping the buffer makes hasRunStdOutputErr false, so isRunOk and getErrMess then ignore
    // the captured error text.
    pRunBuffErr = null;
  }

  public virtual bool run(long aTimeOut)
  {
    // Java exceptions from runDoBefore or launch are stored rather than thrown, and runDoAfter
    // still runs, so the stop time is set even when the run fails.
    traceRun(aTimeOut);
    try
    {
      if (runDoBefore(aTimeOut))
      {
        pRunExitValue = CXOSUtils.launch(pTracer,
                                         getCommandLine(),
                                         this,
                                         aTimeOut);
      }
    }
    catch (System.Exception wSysEx)
    {
      Exception wMapped = ByteCodeHelper.MapException<Exception>(wSysEx,
                                                                 ByteCodeHelper.MapFlags.None);
      if (wMapped == null)
      {
        // Exceptions that do not map to a Java exception leave run before runDoAfter, so the
        // command never counts as launched.
        throw;
      }
      Exception wException = wMapped;
      setRunException(wException);
    }
    return runDoAfter();
  }

  public virtual bool runCallBack(OutputStream aBufferInput,
                                  InputStream aBufferOutput,
                                  InputStream aBufferOutputErr,
                                  long aElaspedTime)
  {
    // Only the two process output streams are read; the input stream and elapsed time are not
    // used, and the result is always true.
    readProcessStream(pRunBuffOutput, aBufferOutput);
    readProcessStream(pRunBuffErr, aBufferOutputErr);
    return true;
  }

  public override string toString()
  {
    StringBuilder wSB = new StringBuilder(2048);
    wSB.append("CommandLine   : ").append(getCommandLine()).append('\n');
    wSB.append("OutputEncoding: ")
       .append(pRunBuffEncoding)
       .append(" (")
       .append(CXOSUtils.getOsName())
       .append(',')
       .append(CXOSUtils.getOsFileEncoding())
       .append(')')
       .append('\n');
    wSB.append("Launched      : ");
    if (isLaunched())
    {
      wSB.append(CXDateTime.time2StrAAAAMMJJ(pRunTimeStart, '/'))
         .append(" at ").append(CXDateTime.time2StrHHMMSS(pRunTimeStart, ':'))
         .append('\n');
    }
    else
    {
      wSB.append("Not launched.\n");
    }
    if (isLaunched())
    {
      wSB.append("--> LaunchResult=")
         .append(CXStringUtils.boolToOkKo(isRunOk()))
         .append('\n');
      wSB.append("--> ElapsedTime =").append(getRunElapsedTime()).append('\n');
      object wObject = "undefined";
      // A timeout of zero or less is shown as "undefined".
      if (pRunTimeOut > 0L)
      {
        wObject = Long.valueOf(pRunTimeOut);
      }
      wSB.append("--> Timeout     =").append(wObject).append('\n');
      wSB.append("--> isRunOk     =").append(isRunOk()).append('\n');
      wSB.append("--> isExitOk    =").append(isExitOk()).append('\n');
      wSB.append("--> ExitValue   =").append(getRunExitString()).append('\n');
      if (isRunException())
      {
        wSB.append("--> RunException=").append(isRunException()).append('\n');
        wSB.append("--> Name        =").append(java.lang.Object.instancehelper_getClass(getRunException()).getName()).append('\n');
        wSB.append("--> Message     =").append(Throwable.instancehelper_getMessage(getRunException())).append('\n');
        wSB.append(CXStringUtils.getExceptionStack(getRunException())).append('\n');
      }
      if (isRunTimeOut())
      {
        wSB.append("--> RunTimeOut  =").append(isRunTimeOut()).append('\n');
      }
      if (hasBuffReadingErr())
      {
        wSB.append("--> ERR READING BUFFERS\n");
        appenTextLinesInSB(wSB, buffReadingErrToString());
      }
      if (hasRunStdOutput())
      {
        wSB.append("--> BUFFER OUTPUT\n");
        appenTextLinesInSB(wSB, getRunStdOutput());
      }
      if (hasRunStdOutputErr())
      {
        wSB.append("--> BUFFER ERROR\n");
        appenTextLinesInSB(wSB, getRunStdOutputErr());
      }
    }
    return wSB.toString();
  }
}
}
