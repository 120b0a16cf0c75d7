/*
 * Console tester that drives an echo daemon. initTester loads configs/echo/echo.properties under
 * the user directory, then monitorCommand matches start, end and settings without regard to case
 * and dispatches to the handlers. start creates the daemon and starts it on the configured port,
 * end stops it and clears the field, and settings dumps the loaded properties. Each handler frames
 * its output with a BEGIN line and an END OK or END NOTOK line.
 */
using System;
using java.util;
using com.lornetro.util;
using com.lornetro.util.tester;

namespace com.lornetro.testers.echo {
	public class CTesterEcho : CConsoleTester {

		private const String CMDE_END = "end";
		private const String CMDE_START = "start";
		private const String CMDE_SETTINGS = "settings";

		private const String FOLDER_CONFIG = "configs/echo";
		private const String FILE_CONFIG = "echo.properties";

		private CXFileDir pConfigDir;
		private CXFile pConfigFile;
		private CEchoConfig pEchoConfig;

		private CEchoDeamon pEchoDeamon;

		public CTesterEcho(String[] args)
			: base(args) {
			pConfigDir = null;
			pConfigFile = null;
			pEchoConfig = null;
			pEchoDeamon = null;
		}

		private void displayStart(String aLine, StringTokenizer aST) {
			addLine("start BEGIN");
			try {
				// Only one daemon runs at a time. The field is set before startDeamon runs, so if
				// starting throws, later starts are refused until end clears it.
				if (pEchoDeamon != null) throw new java.lang.Exception("pEchoServer n'est pas null. Aucune creation possible");
				pEchoDeamon = new CEchoDeamon(getTracer());
				pEchoDeamon.startDeamon(pEchoConfig.getPort());
				addLineAndPrompt("start END OK");
			}
			catch (System.Exception e) {
				addLine(e);
				addLineAndPrompt("start END NOTOK");
			}
		}

		private void displayEnd(String aLine, StringTokenizer aST) {
			addLine("end BEGIN");
			try {
				if (pEchoDeamon == null) throw new java.lang.Exception("pEchoServer est null. Aucune fermeture possible");
				pEchoDeamon.end();
				// Clearing the field after end lets a later start create a fresh daemon.
				pEchoDeamon = null;
				addLineAndPrompt("end END OK");
			}
			catch (System.Exception e) {
				addLine(e);
				addLineAndPrompt("end END NOTOK");
			}
		}

		private void displayEchoConfig(String aLine, StringTokenizer aST) {
			addLine("settings BEGIN");
			try {
				if (pEchoConfig == null) throw new java.lang.Exception("pEchoConfig est null.");
				addLine(pEchoConfig.dumpProperties(" - %s=[%s]", "\n"));
				addLineAndPrompt("settings END OK");
			}
			catch (System.Exception e) {
				addLine(e);
				addLineAndPrompt("settings END NOTOK");
			}
		}

		public static void main(String[] args) {
			try {
				CConsoleTester.main(new CTesterEcho(args));
			}
			catch (System.Exception e) {
				// Any exception escaping construction or the console loop is printed and ends the
				// process with status 1.
				java.lang.System.@out.println("main(): EXCEPTION\n");
				java.lang.System.@out.println(CException.eInString(e));
				java.lang.System.exit(1);
			}
		}

		public override void initTester() {
			base.initTester();
			pConfigDir = new CXFileDir(getUserDir(), FOLDER_CONFIG);
			pConfigFile = new CXFile(pConfigDir, FILE_CONFIG);
			// CEchoConfig throws CEchoException when the file is missing or unreadable, which
			// leaves pEchoConfig null.
			pEchoConfig = new CEchoConfig(pConfigFile);
		}

		protected internal override void buildHelp(java.lang.StringBuilder aHelp) {
			base.buildHelp(aHelp);

			aHelp.append(CMDE_START).append('\n');
			aHelp.append("\t Demarre le serveur Echo\n");
			aHelp.append(CMDE_END).append('\n');
			aHelp.append("\t Stoppe le serveur Echo\n");
			aHelp.append(CMDE_SETTINGS).append('\n');
			aHelp.append("\t Dump la config du serveur Echo\n");

			aHelp.append('\n');
		}

		public override String[] getCorrections() {
			return new String[0];
		}

		public override String getVersion() {
			return EMPTY;
		}

		public override bool monitorCommand(String aCommand, String aLine, StringTokenizer aST) {
			// Stays true when one of the three commands matches, case ignored so "START" counts;
			// any other command returns false.
			bool loc_status = true;

			if (CMDE_START.Equals(aCommand, StringComparison.OrdinalIgnoreCase))
				displayStart(aLine, aST);
			else if (CMDE_END.Equals(aCommand, StringComparison.OrdinalIgnoreCase))
				displayEnd(aLine, aST);
			else if (CMDE_SETTINGS.Equals(aCommand, StringComparison.OrdinalIgnoreCase))
				displayEchoConfig(aLine, aST);
			else
				loc_status = false;

			return loc_status;
		}
	}
}
