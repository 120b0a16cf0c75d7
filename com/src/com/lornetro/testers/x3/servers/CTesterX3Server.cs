/*
 * Runs a console tester that starts, inspects and stops one CX3Runtime through typed commands.
 * monitorCommand matches each command word case-insensitively and hands it to a display method,
 * which writes an opening line, does its work, and then writes END OK or, when an exception is
 * caught, the exception followed by END NOTOK. The shared field pX3Runtime carries the state
 * between commands. Start creates it only when it is null, dump and end require it to be non-null,
 * and end or disposal ends its services and resets it to null so that start can run again.
 */
using com.lornetro.util.tester;
using com.lornetro.x3.comm.server;
using java.lang;
using java.util;

namespace com.lornetro.testers.x3.servers
{
    public class CTesterX3Server : CConsoleTester
    {
        private static string[] CORRECTIONS = new string[] { "2001/09/10: Creation"

         };

        private const string CMDE_END = "end";

        private const string CMDE_START = "start";

        private const string CMDE_DUMP = "dump";

        private const string VERSION = "2001/04/10,12:00:00,000";

        /// <summary>
        /// Null until start, then set to the launched runtime until end or disposal clears it.
        /// </summary>
        internal CX3Runtime pX3Runtime;


        public CTesterX3Server(System.String[

        ] aArgs)
            :
            base(aArgs)
        {
            pX3Runtime = null;
        }


        /// <summary>
        /// Does nothing when no runtime exists, so calling it twice, or from both end and
        /// disposeTester, is harmless.
        /// </summary>
        private void destroyServices()  {
            if (pX3Runtime != null)
            {
                pX3Runtime.endServices();
                // Clearing the field after endServices is what allows a later start command to
                // create a fresh runtime.
                pX3Runtime = null;
            }
        }


        /// <summary>
        /// Writes a start line and then END OK; the catch only writes END NOTOK if something in the
        /// try throws.
        /// </summary>
        private void displayTest(System.String aLine, StringTokenizer aST)  {
            addLine(1, "test START");
            try
            {
                addLineAndPrompt(1, "test END OK");
            }  catch (System.Exception e) {
                addLine(e);
                addLineAndPrompt(1, "test END NOTOK");
            }
        }


        private void displayStart(System.String aLine, StringTokenizer aST)  {
            addLine(1, "start BEGIN");
            try {
            // A second start while a runtime exists is refused by throwing, which leaves the
            // running instance untouched.
            if (pX3Runtime != null)
            {
                string msg = "pX3Runtime n'est pas null. Aucune creation possible";
                {
                    throw new Exception(msg);
                }
            }


            // The field is assigned before launchServices runs, so if launching throws, the field
            // stays set; a later start is then refused and end is what clears it.
            pX3Runtime = new CX3Runtime(pTracer);
            pX3Runtime.launchServices();

            // The session factory is set only after the services are launched, because it is
            // reached through the launched runtime's service.
            pX3Runtime.getLornetroService().setSessionFactory(new CLornetroSessionFactory(pTracer));
            addLine(pX3Runtime.toStringDescr());
            addLineAndPrompt(1, "start END OK");
            }
                catch (System.Exception e)
            {
                addLine(e);
                addLineAndPrompt(1, "start END NOTOK");
            }
        }


        private void displayEnd(System.String aLine, StringTokenizer aST)  {
            addLine(1, "end BEGIN");
             try
            {
                // End without a prior start is reported as NOTOK rather than silently ignored.
                if (pX3Runtime == null)
                {
                    string msg = "pX3Runtime est nul. Aucune fermeture possible";
                    {
                        throw new Exception(msg);
                    }
                }


                destroyServices();
                addLineAndPrompt(1, "end END OK");
            } 
                catch (System.Exception e)
            {
                addLine(e);
                addLineAndPrompt(1, "end END NOTOK");
            }
        }


        private void displayDump(System.String aLine, StringTokenizer aST)  {
            addLine(1, "dump START");
                try
            {
                // Dump is only possible while a runtime exists, between a start and an end.
                if (pX3Runtime == null)
                {
                    string msg = "la liste de services est nulle. Pas de dump possible";
                    {
                        throw new Exception(msg);
                    }
                }


                addLine(pX3Runtime.toStringDescr());
                addLineAndPrompt(1, "dump END OK");
            }
                catch (System.Exception e)
            {
                addLine(e);
                addLineAndPrompt(1, "dump END NOTOK");
            }
        }
        public static void main(System.String[] args)
        {

            try { 
            // Builds the tester from the command-line arguments and passes it to the base console
            // loop.
            com.lornetro.util.tester.CConsoleTester.main(new CTesterX3Server(args));
        } catch (System.Exception
            e) {
            java.lang.System.@out.println("main(): EXCEPTION\n");
            java.lang.System.@out.println(com.lornetro.util.CException.eInString(e));
            // Any exception escaping the console loop ends the process with exit status 1 after
            // printing it.
            java.lang.System.exit(1);
        }

    }
        protected internal override void buildHelp(StringBuilder aHelp)
        {
            base.buildHelp(aHelp);
            aHelp.append('\n');
        }


        /// <summary>
        /// Errors from ending the services are only logged, and the finally block makes the base
        /// disposal run in every case.
        /// </summary>
        public override void disposeTester()  {
            try {
                destroyServices();
            }
                catch (System.Exception ex) { 
                addLine(ex); }
            finally
            {
                base.disposeTester();
            }
        }


        public override System.String[] getCorrections()
        {
            return CORRECTIONS;
        }


        protected internal override System.String getTraceClientName()
        {
            return "UTIL";
        }

        public override System.String getVersion() 
        {
            return VERSION;
        }

        public override System.String[] initArgs(System.String[

        ] args)
        {
            // Arguments are passed through unchanged.
            return args;
        }


        public override void initTester()
        {
            base.initTester();
            return;
        }


        /// <summary>
        /// Returns false when no command matches. For example, "Start" runs displayStart and
        /// returns true, while "foo" returns false.
        /// </summary>
        public override bool monitorCommand(System.String aCommand, System.String aLine, StringTokenizer aST)
        {
            bool commandOK = true;
            if ("test".Equals(aCommand, System.StringComparison.OrdinalIgnoreCase))
            {
                displayTest(aLine, aST);
            }
            else
            {
                 if (CMDE_START.Equals(aCommand, System.StringComparison.OrdinalIgnoreCase))
                {
                    displayStart(aLine, aST);
                }
                else
                {
                     if (CMDE_END.Equals(aCommand, System.StringComparison.OrdinalIgnoreCase))
                    {
                        displayEnd(aLine, aST);
                    }
                    else
                    {
                         if (CMDE_DUMP.Equals(aCommand, System.StringComparison.OrdinalIgnoreCase))
                        {
                            displayDump(aLine, aST);
                        }
                        else
                        {
                            commandOK = false;
                        }
                    }
                }
            }
            return commandOK;
        }
    }
}
