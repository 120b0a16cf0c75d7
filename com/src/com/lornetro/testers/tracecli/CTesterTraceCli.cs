/*
 * Implements a console tester for the trace client: monitorCommand matches each typed command word
 * exactly and hands its StringTokenizer to one display method, which reads optional tokens in a
 * fixed order and prints its result or the caught exception. "open" and "def" are the only
 * commands that create a client. "def" destroys its client before returning, so close, trace,
 * trexp and local work only after "open". "exception" and "time" need no client. disposeTester
 * closes whatever client is still open.
 */
using com.lornetro.util;
using com.lornetro.util.tester;
using com.lornetro.util.xml;
using com.lornetro.tracecli;
using java.lang;
using java.util;
using java.text;

namespace com.lornetro.testers.tracecli
{
public class CTesterTraceCli : CConsoleTester
   {
   //{Properties
   
   private CTraceCliChanel   pTraceChanel          = null;
   
   /// <summary>
   /// Client shared by the commands; it is null until "open" succeeds and again after "close" or
   /// "def".
   /// </summary>
   private CTraceCli        pTraceCli              = null;
   
   /// <summary>
   /// Formats the durations that displayTrace reports; the constructor fixes it to exactly three
   /// decimals.
   /// </summary>
   private readonly DecimalFormat   pformat                = new DecimalFormat();
   
   /// <summary>
   /// Returned by getCorrections.
   /// </summary>
   private     static readonly string[] CORRECTIONS      = {"2002/11/14: Création"};
   private     const string CMDE_OPENDEF        = "def";
   private     const string CMDE_OPEN           = "open";
   /// <summary>
   /// Used both as the client name and as the chanel name that displayOpen fetches.
   /// </summary>
   private     const string TRACE_CLIENT_NAME   = "TRCLI1";
   /// <summary>
   /// Returned by getVersion.
   /// </summary>
   private     const string VERSION             = "20021114";
   //}Properties
   
   private     const string CMDE_CLOSE       = "close";
   private     const string CMDE_TRACE       = "trace";
   private     const string CMDE_TREXP       = "trexp";
   private     const string CMDE_EXCEP       = "exception";
   private     const string CMDE_TIME        = "time";
   private     const string CMDE_LOCAL       = "local";
   
   private     const string    ON      = "on";
   
   public CTesterTraceCli(string[] aArgs) : base(aArgs)     //{
      {
      // Setting minimum and maximum both to 3 means 1.5 prints as "1.500" and 0.12345 as "0.123".
      pformat.setMinimumFractionDigits(3);
      pformat.setMaximumFractionDigits(3);
      }
   //}
   
   public override void initTester()
      {
      }
   
   /// <summary>
   /// Parses a decimal integer token. Any parse failure is caught and yields 1515, so a bad level,
   /// port or count never aborts a command.
   /// </summary>
   private int tokenToInt(string aToken)
      {
      try
         {
         return Integer.parseInt(aToken);
         }
      catch (System.Exception)
         {
         return 1515;
         }
      }

   /// <summary>
   /// Builds a CException with code 999 and aNbMess added complements numbered from 0. A count of
   /// zero or less adds none.
   /// </summary>
   private Exception buildException(int aNbMess)
      {
      CException we = new CException(999, "message initial");
      
      for(int i=0; i<aNbMess; i++)
         {
         we.addComplement("message complémentaire n°" + i);
         }
      
      return we;
      }

   /// <summary>
   /// Case-insensitive match against "on"; every other word means off. A null token throws inside
   /// the try and also yields false.
   /// </summary>
   private bool tokenToBoolean(string aToken)
      {
      try
         {
         return aToken.Equals(ON, System.StringComparison.OrdinalIgnoreCase);
         }
      catch (System.Exception)
         {
         return false;
         }
      }

   /// <summary>
   /// Without a token the host is "localhost". The port stays at 1515 and both chanels use level 9,
   /// whatever the host.
   /// </summary>
   private void displayOpenDef(string aCommandLine, StringTokenizer aST)
      {
      addLine("defstart");
      
      try
         {
         string wHost = "localhost";

         if (aST.hasMoreTokens())
            {
            wHost = aST.nextToken();
            }
         
         StringBuilder wSB = new StringBuilder(1024);
         wSB.append("<trace name=\"TRCLI02\" on=\"on\">");
            wSB.append("<server host=\"" + wHost + "\" port=\"1515\" />");
            
            wSB.append("<chanels>");
            wSB.append("<chanel name=\"CH01\" level=\"9\" on=\"on\" />");
            wSB.append("<chanel name=\"CH02\" level=\"9\" on=\"on\" >");
               wSB.append("<module name=\"protocol\" on=\"on\" />");
            wSB.append("</chanel>");
            wSB.append("</chanels>");
            
         wSB.append("</trace>");
         
         // The formatted text is only for display and tracing; the factory gets the unformatted
         // string.
         CXmlFormater wFormat = new CXmlFormater();
         string wFormatedXml = wFormat.format(wSB.toString());
         addLine(wFormatedXml);
         
         pTraceCli = CTraceCliFactory.buildTraceCli(wSB.toString());
         
         addLine(pTraceCli.toStringDescrFull());
         
         pTraceChanel = pTraceCli.getDefaultChanel();
         // Default chanel, then CH01 and CH02, are written to so that each configured chanel can
         // be checked in turn.
         pTraceChanel.trace(this, 1, "Définition:\n" + wFormatedXml);
         pTraceChanel.trace(this, 1, pTraceCli.toStringDescrWithModules());
         
         CTraceCliChanel wTCC01 = pTraceCli.getChanel("CH01");
         wTCC01.trace(this, 1, "Trace dans canal CH01");
         wTCC01.trace(this, 1, wTCC01.toStringDescr());
         
         CTraceCliChanel wTCC02 = pTraceCli.getChanel("CH02");
         wTCC02.trace(this, 1, "Trace dans canal CH02");
         wTCC02.trace(this, 1, wTCC02.toStringDescr());
         
         // Everything built here is released before returning, so this command leaves no client
         // open for later commands.
         pTraceCli.destroyAllChanels();
         
         pTraceCli     = null;
         pTraceChanel  = null;
         
         addLine("destroyAllChanels");
         addLineAndPrompt("def OK");
         }
      catch (System.Exception e)
         {
         addLine(e);
         addLineAndPrompt("def KO");
         }
      //}
      }
   
   /// <summary>
   /// Defaults come from the program arguments: level from argument 4, host from 2, port from 3,
   /// and local file on only if argument 1 is "traceon" in any case. Tokens override them in the
   /// order level, host, port, on/off. Giving a later one needs all earlier ones.
   /// </summary>
   private void displayOpen(string aCommandLine, StringTokenizer aST)
      {
      addLine("open start");
      
      try
         {
         int     wTraceLevel          = getArgInt(4);
         string  wHost                = getArg(2);
         int     wPort                = getArgInt(3);
         bool    wIsLocalTraceFileOn  = string.Equals("traceon", getArg(1), System.StringComparison.OrdinalIgnoreCase);
         
         if (aST.hasMoreTokens()) wTraceLevel          = tokenToInt(aST.nextToken());
         if (aST.hasMoreTokens()) wHost                = aST.nextToken();
         if (aST.hasMoreTokens()) wPort                = tokenToInt(aST.nextToken());
         if (aST.hasMoreTokens()) wIsLocalTraceFileOn  = tokenToBoolean(aST.nextToken());
         
         addLineDescr("Level", wTraceLevel);
         addLineDescr("Host", wHost);
         addLineDescr("Port", wPort);
         addLineDescr("TraceLocalOn", wIsLocalTraceFileOn);
         
         pTraceCli = new CTraceCli(TRACE_CLIENT_NAME, true, wHost, wPort, wTraceLevel);
         pTraceCli.setLocalTraceFileOn(wIsLocalTraceFileOn);
         pTraceChanel = pTraceCli.getChanel(TRACE_CLIENT_NAME);
         // Read back from the client rather than echoing the requested value, to show what the
         // client actually applied.
         addLineDescr("isLocalTraceFileOn", pTraceCli.isLocalTraceFileOn());
         
         addLineAndPrompt("open OK");
         }
      catch (System.Exception e)
         {
         addLine(e);
         addLineAndPrompt("open KO");
         }
      //}
      }
   
   /// <summary>
   /// With no open client the dereference throws; the catch puts the exception text after "close:"
   /// instead of "OK".
   /// </summary>
   private void displayClose(string aCommandLine, StringTokenizer aST)
      {
      StringBuilder wSB = new StringBuilder(1024).append(CMDE_CLOSE).append(':');
      
      try
         {
         pTraceCli.destroyAllChanels();
         pTraceCli     = null;
         pTraceChanel  = null;
         wSB.append("OK");
         }
      catch (System.Exception e)
         {
         wSB.append(CException.eInString(e));
         }
      //}
      addLineAndPrompt(1, wSB.toString());
      }
   
   /// <summary>
   /// Tokens in order: trace count (default 100), "SB" in any case for kind 2 (any other word gives
   /// 1), then one token added to each trace. The timer covers only the loop, and the duration is
   /// shown with three decimals.
   /// </summary>
   private void displayTrace(string aCommandLine, StringTokenizer aST)
      {
      StringBuilder wSB = new StringBuilder(1024).append(CMDE_TRACE).append(':');
      
      try
         {
         int     wNbTraceMax   = 100;
         int     wKind         = 1;
         string  wText         = null;

         if (aST.hasMoreTokens()) wNbTraceMax   = tokenToInt(aST.nextToken());
         if (aST.hasMoreTokens()) wKind         = ((aST.nextToken().Equals("SB", System.StringComparison.OrdinalIgnoreCase)) ? 2 : 1);
         if (aST.hasMoreTokens()) wText         = aST.nextToken();
         
         CStringFacilities.addInStringDescr(wSB, "NbTraceMax", wNbTraceMax);
         CStringFacilities.addInStringDescr(wSB, "Kind", ((wKind == 1) ? "1, pop CTraceBuffer" : "2, new StringBuilder"));
         
         ITracer wTracer = pTraceCli.getDefaultTracer();
         // A missing default tracer is reported and skips the loop, but the command still ends
         // with "OK".
         if (wTracer == null)
            {
            wSB.append("no Default Tracer !");
            }
         else
            {
            wTracer.startTimer();
            if (wKind == 1)
               {
               for(int i=0; i<wNbTraceMax; i++)
                  {
                  // Each buffer comes from popTraceBuffer and goes back through pushTraceBuffer
                  // only after trace has used it.
                  CTraceBuffer wTB = wTracer.popTraceBuffer();
                  wTB.appendMethodName("displayTrace");
                  wTB.appendDescr("wI", i);
                  wTB.appendDescr("wKind", wKind);
                  if (wText != null)
                     {
                     wTB.appendDescr("wText", new string[] { wText });
                     }
                  wTracer.trace(this, 1, wTB);
                  wTracer.pushTraceBuffer(wTB);
                  wTB = null;
                  }
               }
            else
               {
               for(int i=0; i<wNbTraceMax; i++)
                  {
                  CTraceBuffer wTB = wTracer.popTraceBuffer();
                  wTB.appendMethodName("displayTrace");
                  wTB.appendDescr("wI", i);
                  wTB.appendDescr("wKind", wKind);
                  if (wText != null)
                     {
                     wTB.appendDescr("wText", new string[] { wText });
                     }
                  wTracer.trace(this, 1, wTB);
                  wTracer.pushTraceBuffer(wTB);
                  }
               }
            
            wTracer.stopTimer();
            CStringFacilities.addInStringDescr(wSB, "Duration", pformat.format(wTracer.getDuration()));
            }
         
         wSB.append('\n');
         wSB.append("OK");
         }
      catch (System.Exception e)
         {
         wSB.append(CException.eInString(e));
         }
      //}
      addLineAndPrompt(1, wSB.toString());
      }
   
   /// <summary>
   /// The first token is the complement count and the second the repeat count. A repeat count below
   /// 1, or none at all, is raised to 1, so the same exception is always traced at least once.
   /// </summary>
   private void displayTraceException(string aCommandLine, StringTokenizer aST)
      {
      StringBuilder wSB = new StringBuilder(1024).append(CMDE_TREXP).append(':');
      
      try
         {
         int wNbMess = 0;
         if (aST.hasMoreTokens()) wNbMess = tokenToInt(aST.nextToken());
         
         Exception we = buildException(wNbMess);
         
         ITracer wTracer = pTraceCli.getDefaultTracer();
         
         int wNbTraceMax = 0;
         if (aST.hasMoreTokens()) wNbTraceMax = tokenToInt(aST.nextToken());
         if (wNbTraceMax < 1)  wNbTraceMax = 1;
         
         for(int i=0; i<wNbTraceMax; i++)
            {
            wTracer.trace(this, "CMDE_TREXP", we);
            }
         }
      catch (System.Exception e)
         {
         wSB.append(CException.eInString(e));
         }
      //}
      addLineAndPrompt(1, wSB.toString());
      }

   /// <summary>
   /// The timer measures only the construction of a CTraceClock and one reading of it.
   /// </summary>
   private void displayTime(string aCommandLine, StringTokenizer aST)
      {
      StringBuilder wSB = new StringBuilder(1024).append(CMDE_TIME).append(':');
      
      try
         {
         wSB.append('\n');
         CTraceTimer wTimer = new CTraceTimer();
         wTimer.start();
         CTraceClock wTraceClock = new CTraceClock();
         wSB.append("CTraceClock.getMMSSmmmxxx() : " + wTraceClock.getSSmmmxxx());
         wTimer.stop();
         wSB.append('\n');
         wSB.append("wTimer.getDuration() :        ").append(wTimer.getDuration());
         wSB.append('\n');
         wSB.append("OK");
         
         // Takes 50 samples about 10 ms apart. Each pairs the system time with a clock reading
         // taken just after it, so the two columns can be compared line by line.
         for(int i=0; i<50; i++)
            {
            long   wTime   = java.lang.System.currentTimeMillis();
            string wClockText  = wTraceClock.getSSmmmxxx();
            Thread.sleep(10L, 0);
            wSB.append('\n').append(CStringFacilities.time2StringMMSSmmm(wTime)).append(' ').append(wClockText);
            }
         }
      catch (System.Exception e)
         {
         wSB.append(CException.eInString(e));
         }
      //}
      addLineAndPrompt(1, wSB.toString());
      }

   /// <summary>
   /// A missing token turns local tracing off. The stored flag is then read back to show what the
   /// client accepted.
   /// </summary>
   private void displayLocal(string aCommandLine, StringTokenizer aST)
      {
      
      StringBuilder wSB = new StringBuilder(1024).append(CMDE_LOCAL).append(':');
      
      try
         {
         int wIntIsLocalTraceFileOn  = 0;
         if (aST.hasMoreTokens()) wIntIsLocalTraceFileOn = ((tokenToBoolean(aST.nextToken())) ? 1 : 0);
         CStringFacilities.addInStringDescr(wSB, "TraceLocalOn", (wIntIsLocalTraceFileOn != 0));
         pTraceCli.setLocalTraceFileOn(wIntIsLocalTraceFileOn != 0);
         CStringFacilities.addInStringDescr(wSB, "isLocalTraceFileOn", pTraceCli.isLocalTraceFileOn());
         
         wSB.append("OK");
         }
      catch (System.Exception e)
         {
         wSB.append(CException.eInString(e));
         }
      //}
      addLineAndPrompt(1, wSB.toString());
      }

   /// <summary>
   /// Renders the built exception through a standalone CTraceBuffer, so this works with no client
   /// open.
   /// </summary>
   private void displayException(string aCommandLine, StringTokenizer aST)
      {
      StringBuilder    wSB = new StringBuilder(1024).append(CMDE_EXCEP).append(':');
      
      try
         {
         int wNbMess = 0;
         if (aST.hasMoreTokens()) wNbMess = tokenToInt(aST.nextToken());
         Exception we = buildException(wNbMess);
         
         CTraceBuffer wTB = new CTraceBuffer();
         wTB.appendThrowableDescr(we);
         wSB.append('\n');
         wSB.append(wTB.toString());
         wSB.append('\n');
         }
      catch (System.Exception e)
         {
         wSB.append(CException.eInString(e));
         }
      //}
      addLineAndPrompt(1, wSB.toString());
      }

   /// <summary>
   /// Any exception escaping the console loop is printed and ends the process with exit code 1.
   /// </summary>
   public static void main(string[] args)
      {
      try
         {
         CConsoleTester.main(new CTesterTraceCli(args));
         }
      catch (System.Exception e)
         {
         java.lang.System.@out.println("main(): EXCEPTION\n");
         java.lang.System.@out.println(CException.eInString(e));
         java.lang.System.exit(1);
         }
      }
   
   /// <summary>
   /// Runs closeAllChanels only when a client is still open, since "def" and "close" already
   /// release theirs.
   /// </summary>
   public override void disposeTester()     //{
      {
      if (pTraceCli != null)
         {
         pTraceCli.closeAllChanels();
         pTraceCli     = null;
         pTraceChanel  = null;
         }
      }
   
   protected internal override void buildHelp(StringBuilder aHelp)
      {
      // Base help comes first; this tester's commands are appended below it with their optional
      // arguments.
      base.buildHelp(aHelp);
      
      aHelp.append(CMDE_OPENDEF).append(" [host]\n");
      aHelp.append(CMDE_OPEN).append(" [level][host][port][on/off]\n");
      aHelp.append(CMDE_CLOSE).append('\n');
      aHelp.append(CMDE_LOCAL).append(" [on/off]\n");
      aHelp.append(CMDE_TRACE).append(" [n]\n");
      aHelp.append(CMDE_TREXP).append(" [n]\n");
      aHelp.append(CMDE_EXCEP).append(" [n]\n");
      aHelp.append(CMDE_TIME).append("\n");
      }
   
   public override string[] getCorrections()   {return CORRECTIONS;}
   public override string getVersion()      {return VERSION;}

   /// <summary>
   /// Matching is exact and case-sensitive. An unmatched word returns false and runs nothing; aLine
   /// is not used.
   /// </summary>
   public override bool monitorCommand(string aCommand, string aLine, StringTokenizer aST)     //{
      {
      bool wIsKnown = true;
      if (aCommand.Equals(CMDE_OPENDEF))     //{
         {
         displayOpenDef(aCommand, aST);
         }
      else if (aCommand.Equals(CMDE_OPEN))     //{
         {
         displayOpen(aCommand, aST);
         }
      else if (aCommand.Equals(CMDE_CLOSE))     //{
         {
         displayClose(aCommand, aST);
         }
      else if (aCommand.Equals(CMDE_TRACE))     //{
         {
         displayTrace(aCommand, aST);
         }
      else if (aCommand.Equals(CMDE_TREXP))     //{
         {
         displayTraceException(aCommand, aST);
         }
      else if (aCommand.Equals(CMDE_TIME))     //{
         {
         displayTime(aCommand, aST);
         }
      else if (aCommand.Equals(CMDE_LOCAL))     //{
         {
         displayLocal(aCommand, aST);
         }
      else if (aCommand.Equals(CMDE_EXCEP))     //{
         {
         displayException(aCommand, aST);
         }
      else
         {
         wIsKnown = false;
         }
      //}
      
      return wIsKnown;
      }
   }
}
