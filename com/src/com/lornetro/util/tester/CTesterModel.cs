/*
 * Sample console tester with four commands (sample, auto, beforeauto, afterauto). initTester
 * connects a trace channel and disposeTester closes it. The auto command repeats a cycle a given
 * number of times, and each cycle runs beforeauto, a sample command and afterauto through
 * execLine. The shared pExecAuto counter tracks the current run. It decides which messages the
 * handlers print, and it silences ordinary output after the first automatic run.
 */
using System;
using com.lornetro.tracecli;
using java.util;
using System.Text;

namespace com.lornetro.util.tester {
    public class CTesterModel : CConsoleTester {
		#region CONSTANTES .......

        private const String CMDE_AUTO = "auto";

		private const String CMDE_AUTOAFTER = "afterauto";

		private const String CMDE_AUTOBEFORE = "beforeauto";

		private const String CMDE_AUTOEXEC = "autoexec";

		private const String CMDE_SAMPLE = "sample";

		private static String[] CORRECTIONS = { "2005-02-15: Création de la classe CTesterModel" };

        internal const String TESTER_TITLE = "MODEL";

		private const String VERSION = "2005-02-15";

		#endregion

		#region ATTRIBUTES .......

        /// <summary>
        /// Auto run counter. It is 0 when idle and 1 on the first automatic run, is incremented
        /// after each run, and is reset to 0 when the loop ends or fails.
        /// </summary>
        private int pExecAuto = 0;

        /// <summary>
        /// Kept so disposeTester can destroy this channel through pTraceCli.
        /// </summary>
        private CTraceCliChanel pTraceChanel = null;

        private CTraceCli pTraceCli = null;

        /// <summary>
        /// Set only when initTester succeeds; it refers to the same object as pTraceChanel, used
        /// through its tracing interface.
        /// </summary>
        private ITracer pTracer = null;

		#endregion

		#region USER METHODES .......

        /// <summary>
        /// True when idle (0) or on run 1. For example, "auto 3" sets pExecAuto to 1, 2 and 3: only
        /// run 1 prints its handler lines, while runs 2 and 3 print just their START header.
        /// </summary>
        internal virtual bool isFirstRunAuto() {
            return pExecAuto < 2;
        }

        /// <summary>
        /// One cycle's work: a sample command sent through the normal dispatcher, then a success
        /// line that only run 1 displays.
        /// </summary>
        internal virtual void displayAutoExec() {
            execLine("sample param1");
            addLine(1, CMDE_AUTOEXEC + " (automode) OK");
        }


		#endregion

		#region CONSTRUCTEURS .......

		/**
         * CTester: constructeur prenant args en parametre
         */
		public CTesterModel(String[] aArgs)
			:base(aArgs) {
        }

		#endregion

		#region OVERRIDE API TESTER ..... 

        //CTraceApi
		public override void addLine(int aGravite, String aString) {
			// Filters every line written through this tester, including the command handlers'
			// messages, by the auto run number.
			if (isFirstRunAuto()) {
				base.addLine(aGravite, aString);
			}
		}

		internal virtual bool isExecAuto() {
			return pExecAuto > 0;
		}

		/**
         * sample :  exemple de methode utilisateur.
         */
        internal virtual void displaySample(StringTokenizer aST) {
            // Interactive calls announce the start; during auto runs this is skipped to keep each
            // cycle's output short.
            if (!isExecAuto()) {
                addLine(1, "sample START");
            }

            //---trace
            if (pTracer != null && pTracer.traceLevelFilter(1)) {
                CTraceBuffer lBuffer = pTracer.popTraceBuffer();
                lBuffer.appendMethodName("displaySample");
                pTracer.trace(this, 1, lBuffer);
                pTracer.pushTraceBuffer(lBuffer);
            }

            
            try {
                // Interactive calls end with a prompt. Auto runs use plain addLine, because the
                // auto loop shows the prompt once at the end.
                if (!isExecAuto()) {
                    addLineAndPrompt(1, "sample OK");
                }
                else {
                    addLine(1, "sample (automode) OK");
                }
            }
            catch(Exception ex) {
                //---trace
                pTracer.trace(this, "displaySample", ex);
                // Reports the exception message as a Result entry and prompts again only for
                // interactive calls.
                addLine(1, CStringFacilities.toStringDescr("Result", java.lang.Throwable.instancehelper_getMessage(ex)));
                if (!isExecAuto()) {
                    addLineAndPrompt(1, "sample NOTOK" + "\n");
                }
            }
        }

        /**
         * auto
         */
        internal virtual void displayAuto(StringTokenizer aST) {
            // Setting the counter before parsing puts the nested handlers into automode for the
            // whole loop.
            pExecAuto = 1;

            // The run count defaults to 1 when no argument is given.
            String lFirst = "1";
            if (aST.hasMoreTokens()) {
                lFirst = aST.nextToken();
            }


            try {
                //force to Integer.
                int lNbrFirst = java.lang.Integer.parseInt(lFirst) + 1;

                // The bound is count plus one because the counter starts at 1. For example, "auto
                // 3" gives a bound of 4, runs with pExecAuto 1, 2 and 3, and reports nbrun=[3]. A
                // non-numeric count makes parseInt throw, which lands in the catch.
                while (pExecAuto < lNbrFirst) {
                    java.lang.StringBuilder lInfo = new java.lang.StringBuilder();
                    // The header carries the run number and the runtime's free memory. It uses
                    // base.addLine, so it still prints when later runs are silenced.
                    CStringFacilities.addInStringDescr(lInfo, "run", pExecAuto);
                    CStringFacilities.addInStringDescr(lInfo, "freeMemory", java.lang.Runtime.getRuntime().freeMemory());
                    base.addLine(1, "auto START" + lInfo.ToString());


                    // Each run follows a fixed order: beforeauto, then the sample cycle, then
                    // afterauto, each dispatched by execLine as if typed.
                    execLine(CMDE_AUTOBEFORE);
                    displayAutoExec();
                    execLine(CMDE_AUTOAFTER);

                    pExecAuto++;
                }
                //---ok
                pExecAuto = 0;
                // The counter is reset first, so this final report and later commands are back in
                // interactive mode and not filtered.
                addLineAndPrompt(1, "auto OK nbrun=[" + (lNbrFirst - 1) + "]");
            }
            catch(Exception ex) {
                // Also reset on failure; otherwise later output would stay in automode or stay
                // suppressed.
                pExecAuto = 0;
                //---trace
                if (pTracer != null) {
                    pTracer.trace(this, "displayAuto", ex);
                }
                addLine(1, CStringFacilities.toStringDescr("Result", java.lang.Throwable.instancehelper_getMessage(ex)));
                addLineAndPrompt(1, "auto NOTOK" + "\n");
            }
        }

        /**
         * afterauto :  exemple de methode utilisateur.
         */
        internal virtual void displayAutoAfter(StringTokenizer aST) {
            // Same flow as displaySample (announce, optional trace, then report with or without a
            // prompt), with afterauto messages.
            if (!isExecAuto()) {
				addLine(1, "afterauto START");
            }

            //---trace
            if (pTracer != null && pTracer.traceLevelFilter(1)) {
                CTraceBuffer lBuffer = pTracer.popTraceBuffer();
                lBuffer.appendMethodName("displayAutoAfter");
                pTracer.trace(this, 1, lBuffer);
                pTracer.pushTraceBuffer(lBuffer);
            }

            try {
                if (!isExecAuto()) {
                    addLineAndPrompt(1, "afterauto OK");
                }
                else {
                    addLine(1, "afterauto (automode) OK");
                }
            }
            catch (Exception ex) {
                //---trace
                pTracer.trace(this, "displayAutoAfter", ex);
                addLine(1, CStringFacilities.toStringDescr("Result", java.lang.Throwable.instancehelper_getMessage(ex)));
                if (!isExecAuto()) {
                    addLineAndPrompt(1, "afterautoKO" + "\n");
                }
            }
        }

        /**
         * beforeAuto :  exemple de methode utilisateur.
         */
        internal virtual void displayAutoBefore(StringTokenizer aST) {
            // Runs before each auto cycle and mirrors displaySample with its own messages.
            if (!isExecAuto()) {
                addLine(1, "beforeauto START");
            }

            //---trace
            if (pTracer != null && pTracer.traceLevelFilter(1)) {
                CTraceBuffer lBuffer = pTracer.popTraceBuffer();
                lBuffer.appendMethodName("displayAutoBefore");
                pTracer.trace(this, 1, lBuffer);
                pTracer.pushTraceBuffer(lBuffer);
            }

            try {
                if (!isExecAuto()) {
                    addLineAndPrompt(1, "beforeauto OK");
                }
                else {
                    addLine(1, "beforeauto (automode) OK");
                }
            }
            catch (Exception ex) {
                //---trace
                pTracer.trace(this, "displayAutoBefore", ex);
                addLine(1, CStringFacilities.toStringDescr("Result", java.lang.Throwable.instancehelper_getMessage(ex)));
                if (!isExecAuto()) {
                    addLineAndPrompt(1, "beforeauto KO" + "\n");
                }
            }
        }


        /// <summary>
        /// Builds the tester and passes it to the main overload that takes a tester. Any exception
        /// that escapes is printed with its details, and the process exits with code 1.
        /// </summary>
        public static void main(String[] args) {

            try {
                main(new CTesterModel(args));
            }
            catch (Exception e) {
                Console.Out.WriteLine("main(): EXCEPTION\n");
                Console.Out.WriteLine(CException.eInString(e));
                Environment.Exit(1);
            }

        }

        //CTraceApi
        public override void addText(int aGravite, String aString) {
            if (isFirstRunAuto()) {
				base.addText(aGravite, aString);
            }
        }

		//CConsoleTester
		protected internal override void buildHelp(java.lang.StringBuilder aHelp) {
			// Appends this tester's commands after the inherited help text.
			base.buildHelp(aHelp);
			aHelp.append(CMDE_SAMPLE).append("\t exemple de commande." + "\n");
			aHelp.append(CMDE_AUTO).append('\n');
			aHelp.append("\t 2 paramètres: " + "\n");
			aHelp.append("\t - nombre de cycles. (1 par défaut) " + "\n");
			aHelp.append("\t - nombre de formateur en parallèle. (1 par défaut) " + "\n");
		}

		public override void disposeTester() {
			addLine(1, "CTester.dispose : begin");
			// Only a channel created by initTester is destroyed. A failed init leaves it null, so
			// nothing is closed.
			if (pTraceChanel != null) {
				addLine(1, "CTester.dispose : close canal=[" + pTraceChanel.toString() + "]");
				pTraceCli.destroyChanel(pTraceChanel);
			}
		}

		//CAbstractTester
		public override String[] getCorrections() {
            return CORRECTIONS;
        }

		//CAbstractTester
		public override String getVersion() {
            return VERSION;
        }

        //CAbstractTester
        public override String[] initArgs(String[] args) {
            // Arguments are passed through unchanged.
            return args;
        }

		//CAbstractTester
		public override void initTester() {
			addLine(1, "CTester.init : begin");
			// If the client connects but newChanel fails, pTraceCli is set while pTraceChanel and
			// pTracer stay null, so disposeTester skips closing a channel.
			try {
				// Connects a trace client to localhost port 1515; on failure pTracer stays null,
				// and the sample and auto commands then run without tracing.
				pTraceCli = new CTraceCli(TESTER_TITLE, true, "localhost", 1515);
				addLine(1, "CTester.init : new tracecli=[" + pTraceCli.toStringDescr() + "]");
				pTraceChanel = pTraceCli.newChanel(true, TESTER_TITLE, 9);
				// The channel doubles as the tracer that the command handlers use.
				pTracer = pTraceChanel;
				addLine(1, "CTester.init : new canal=[" + pTraceChanel.toString() + "]");
				pTracer.trace(this, 1, ".init\tOK");
			}
			catch (Exception ex) {
				addLine(1, "CTester.init :\n" + CException.eInString(ex));
			}
		}

		//CConsoleTester
		public override bool monitorCommand(String aCommand, String aLine, StringTokenizer aST) {
			// Returns true when one of this tester's four commands handled the line, and false for
			// any other command.
			int lRet = 1;

			if (java.lang.String.instancehelper_equals(aCommand, CMDE_SAMPLE)) {
				displaySample(aST);
			}
			else if (java.lang.String.instancehelper_equals(aCommand, CMDE_AUTO)) {
				displayAuto(aST);
			}

			//commande afterauto.
			else if (java.lang.String.instancehelper_equals(aCommand, CMDE_AUTOAFTER)) {
				displayAutoAfter(aST);
			}

			//commande beforauto.
			else if (java.lang.String.instancehelper_equals(aCommand, CMDE_AUTOBEFORE)) {
				displayAutoBefore(aST);
			}
			else {
				lRet = 0;
			}

			return lRet != 0;
		}

		#endregion
	}
}
