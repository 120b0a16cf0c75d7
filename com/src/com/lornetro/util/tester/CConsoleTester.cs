/*
 * Runs an interactive console loop for a test program. main calls initTester, which may open a
 * trace channel from the command-line arguments, then monitor reads lines from an input reader and
 * hands each cleaned line to execLine until a quit command, end of input or a read error. execLine
 * dispatches the built-in commands (args, config, jvm, help, infos, quit, vers, and r to replay
 * the previous line) and passes any other first word to the subclass's monitorCommand. Output goes
 * to standard output through addLine and addText, which subclasses may override. The trace fields
 * are shared state: the constructor and initTracer set them, and disposeTracer resets them.
 */
using java.io;
using java.lang;
using java.nio.charset;
using java.util;
using com.lornetro.tracecli;

namespace com.lornetro.util.tester
{

	/// <summary>
	/// Subclasses must supply monitorCommand. They may also add help text, startup lines and
	/// another input source through the virtual hooks.
	/// </summary>
	public abstract class CConsoleTester : CBaseTester, IConsoleLogger
	{
		/// <summary>
		/// Command keywords, matched without regard to case by isCommand. execLine and displayHelp
		/// use the same words as literals, so a change here must be repeated there.
		/// </summary>
		private const string CMDE_ARGS = "args";
		private const string CMDE_CONFIG = "config";
		private const string CMDE_CONTEXT = "jvm";
		private const string CMDE_HELP = "help";
		private const string CMDE_HELP2 = "?";
		private const string CMDE_INFOS = "infos";
		private const string CMDE_QUIT = "quit";
		private const string CMDE_QUIT2 = "close";
		private const string CMDE_REDO = "r";
		protected const string CMDE_TEST = "test";
		private const string CMDE_VERS = "vers";
		private const string HELP_LINE_PREFIX = "  -";
		private const string HELP_SUBLINE_PREFIX = "    .";
		private const string HELP_TITLE_PREFIX = "---";
		private const string PROMPT = "=>";
		private const string SYS_PROPERTY_FILEENCODING = "file.encoding";
		private const string SYS_PROPERTY_OSNAME = "os.name";
		private const string TESTER_NAME = "TEST";

		/// <summary>
		/// The last line run other than a replay. It is read by the "r" command and stays null
		/// until the first non-empty line.
		/// </summary>
		private string pLastLine;
		private CTraceCliChanel pTraceChanel;
		private CTraceCli pTraceCli;
		/// <summary>
		/// Holds the trace channel when tracing is on, and the CTracerNull instance otherwise.
		/// </summary>
		protected ITracer pTracer;

		/// <summary>
		/// Called for any first word that is not a built-in command, with the whole line and a
		/// tokenizer already past that word. Returning false makes execLine answer "Unknown command
		/// [word]".
		/// </summary>
		public abstract bool monitorCommand(string aCommand, string aLine, StringTokenizer aST);

		/// <summary>
		/// Appends "id=[value]", so ("n", "3") gives n=[3]. It returns the same builder so calls
		/// can be chained.
		/// </summary>
		public static StringBuilder addDescrInSB(StringBuilder aSB, string aId, string aValue)
		{
			aSB.append(aId);
			aSB.append('=');
			aSB.append('[');
			aSB.append(aValue);
			aSB.append(']');
			return aSB;
		}

		public static Iterator getSupportedEncodings()
		{
			return Charset.availableCharsets().keySet().iterator();
		}

		/// <summary>
		/// Called by main before monitor. Tracing must be set up before the loop starts.
		/// </summary>
		public override void initTester()
		{
			initTracer();
		}

		/// <summary>
		/// Prints the class name and version and runs execInitLines before opening the reader. It
		/// then prompts once and loops, passing each line through cleanLine and execLine.
		/// </summary>
		private void monitor()
		{
			addLine(1, new StringBuilder().append(Object.instancehelper_getClass(this).toString()).append(".monitor()").ToString());
			addLine(1, buildVers());
			execInitLines();
			// Stays true as long as execLine asks to go on.
			bool locked = true;
			BufferedReader buf = new BufferedReader(getInputStreamReader());
			addLineAndPrompt(1, "ready...");
			while (locked)
			{
				string line;
				try
				{
					// readLine returns null at end of input, which is turned into a quit.
					line = buf.readLine();
					if (line == null)
					{
						line = "quit";
					}
				}
				catch (IOException e)
				{
					addLine(new StringBuilder().append(Object.instancehelper_getClass(this).toString()).append(".monitor() => readLine error.").ToString());
					addLine(e);
					line = "quit";
				}
				locked = execLine(cleanLine(line));
			}
			addLine(1, new StringBuilder().append(Object.instancehelper_getClass(this).toString()).append(".monitor() : end").ToString());
		}

		public virtual void disposeTester()
		{
			disposeTracer();
		}

		/// <summary>
		/// Called from main only after a failure. It lets the user read the error before the
		/// process exits, and any exception from the pause or the read is ignored.
		/// </summary>
		private static void waitForUser()
		{
			try
			{
				Object.instancehelper_wait(Thread.currentThread(), 1000L);
			}
			catch (Exception exc)
			{
			}
			java.lang.System.@out.println(" \"ENTER\" to continue...");
			BufferedReader buf = new BufferedReader(new InputStreamReader(java.lang.System.@in));
			try
			{
				buf.readLine();
			}
			catch (IOException e)
			{
			}
		}

		/// <summary>
		/// Prints each argument as a descriptor named Args[i], or "No Args" when hasArgs is false.
		/// </summary>
		private void dumpArgs()
		{
			if (hasArgs())
			{
				int len = getArgs().Length;
				for (int i = 0; i < len; i += 1)
				{
					addLineDescr(new StringBuilder().append("Args[").append(i).append(']').ToString(), getArgs()[i]);
				}
				return;
			}
			addLine("No Args");
		}

		/// <summary>
		/// Writes the prefix, then each part preceded by a space, then a newline. For example,
		/// prefix "  -" with parts quit, /, close gives "  - quit / close". A part starting with
		/// '\n' opens a new line that repeats the prefix, and its leading newline is dropped.
		/// </summary>
		private StringBuilder addInHelpSB(StringBuilder aHelp, string aPrefix, params string[] aLineParts)
		{
			aHelp.append(aPrefix);
			int len = ((aLineParts == null) ? 0 : aLineParts.Length);
			for (int i = 0; i < len; i += 1)
			{
				string part = aLineParts[i];
				if (part != null && part.Length > 0 && part[0] == '\n')
				{
					aHelp.append('\n').append(aPrefix);
					part = part.Substring(1);
				}
				aHelp.append(' ').append(part);
			}
			return aHelp.append('\n');
		}
		
		/// <summary>
		/// The severity is ignored here. Every console line ends up in this method or in addText,
		/// so overriding these two redirects all output.
		/// </summary>
		public virtual void addLine(int aGravite, string aString)
		{
			java.lang.System.@out.println(aString);
		}

		public virtual void addLine(string aString)
		{
			addLine(1, aString);
		}
		
		public virtual void addText(int aGravite, string aString)
		{
			java.lang.System.@out.print(aString);
		}

		/// <summary>
		/// An empty line is skipped. The "=&gt;" prompt is printed without a newline, so the user
		/// types after it.
		/// </summary>
		public virtual void addLineAndPrompt(int aGravite, string aLine)
		{
			if (aLine.Length > 0)
			{
				addLine(aGravite, aLine);
			}
			addText(0, PROMPT);
		}

		/// <summary>
		/// Hook for subclasses. What it writes comes before the built-in command list in
		/// displayHelp.
		/// </summary>
		protected internal virtual void buildHelp(StringBuilder aHelp)
		{
		}

		protected virtual StringBuilder addHelpTitle(StringBuilder aHelp, params string[] aLineParts)
		{
			return addInHelpSB(aHelp, "---", aLineParts);
		}

		protected virtual StringBuilder addHelpLine(StringBuilder aHelp, params string[] aLineParts)
		{
			return addInHelpSB(aHelp, "  -", aLineParts);
		}

		public virtual void addLineAndPrompt(string aLine)
		{
			addLineAndPrompt(1, aLine);
		}

		/// <summary>
		/// The version descriptor, followed by one "(i)" line for each correction string when
		/// getCorrections is not null.
		/// </summary>
		private string buildVers()
		{
			StringBuilder strb = new StringBuilder(256);
			CStringFacilities.addInStringDescr(strb, "Version", getVersion());
			string[] corrs = getCorrections();
			if (corrs != null)
			{
				for (int i = 0; i < corrs.Length; i += 1)
				{
					strb.append('\n');
					CStringFacilities.addInStringDescr(strb, new StringBuilder().append("(").append(i).append(")").ToString(), corrs[i]);
				}
			}
			return strb.toString();
		}

		/// <summary>
		/// Acts only when a CTraceCli exists, so a second call does nothing. It closes every
		/// channel and puts the null tracer back in pTracer.
		/// </summary>
		private void disposeTracer()
		{
			if (pTraceCli != null)
			{
				pTraceCli.closeAllChanels();
				pTraceCli = null;
				pTraceChanel = null;
				pTracer = CTracerNull.getInstance();
			}
		}

		public virtual void addLineDescr(string aId, string aValue)
		{
			addLine(CStringFacilities.toStringDescr(aId, aValue));
		}

		/// <summary>
		/// Compares ordinally without case, so "QUIT" matches "quit". It returns true on the first
		/// match.
		/// </summary>
		public virtual bool isCommand(string command, params string[] aCommandDefs)
		{
			string[] cc = aCommandDefs;
			int cLen = cc.Length;
			for (int i = 0; i < cLen; i += 1)
			{
				if (string.Equals(cc[i], command, System.StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		private void memoCommand(string aLine)
		{
			pLastLine = aLine;
		}

		private void displayArgs()
		{
			StringBuilder strb = new StringBuilder();
			if (getArgs() != null)
			{
				int len = getArgs().Length;
				strb.append("- Arguments:")
						.append(CStringFacilities.toStringDescr("NbArg(s)", len))
						.append('\n');
				for (int i = 0; i < len; i += 1)
				{
					if (i > 0)
					{
						strb.append('\n');
					}
					strb.append(getArgs()[i]);
				}
			}
			else
			{
				strb.append("- no arguments");
			}
			addLineAndPrompt(1, strb.toString());
		}

		/// <summary>
		/// Prints the property count and then one key=[value] line per property name. Lines are
		/// joined by newlines, with no separator before the first.
		/// </summary>
		protected virtual void displayConfig()
		{
			StringBuilder strb = new StringBuilder();
			if (getConfig() != null)
			{
				int i = 0;
				strb.append("- Config:")
						.append(CStringFacilities.toStringDescr("NbProperty(ies)", getConfig().size()))
						.append('\n');
				Enumeration keys = getConfig().propertyNames();
				// Each value is looked up from its key, defaults included; the cast expects String keys.
				Enumeration val = getConfig().elements();
				while (keys.hasMoreElements())
				{
					if (i > 0)
					{
						strb.append('\n');
					}
					string key = (string)keys.nextElement();
					CStringFacilities.addInStringDescr(strb, key, getConfig().getProperty(key));
					i += 1;
				}
			}
			else
			{
				strb.append("- no config");
			}
			addLineAndPrompt(1, strb.toString());
		}

		private void displayJvmContext()
		{
			StringBuilder strb = new StringBuilder();
			strb.append("- The java context:\n")
					.append(displayJavaContext());
			addLineAndPrompt(1, strb.toString());
		}

		/// <summary>
		/// The subclass help comes first, then the built-in list. The result is printed with a
		/// prompt.
		/// </summary>
		private void displayHelp()
		{
			StringBuilder strb = new StringBuilder(256);
			buildHelp(strb);
			addHelpTitle(strb, "Les commandes de base:");
			addHelpLine(strb, "help", ": listes les commandes disponibles.");
			addHelpLine(strb, "r", ": 'redo'");
			addHelpLine(strb, "config", ": la configuration.");
			addHelpLine(strb, "jvm", ": the java context.");
			addHelpLine(strb, "args", ": les arguments du programme de test.");
			addHelpLine(strb, "infos", ": les propriétés de la JVM.");
			addHelpLine(strb, "quit", "/", "close");
			addHelpLine(strb, "vers", ": la version du programme de test.");
			addLineAndPrompt(strb.toString());
		}

		private void displayInfos()
		{
			StringBuilder strb = new StringBuilder();
			strb.append("- Les propriétés de la JVM :\n")
					.append(displaySystemInfos());
			addLineAndPrompt(1, strb.toString());
		}

		private void displayVers()
		{
			addLine(1, buildVers());
			addLineAndPrompt(1, "OK");
		}

		protected virtual bool hasTraceChanel()
		{
			return getTraceChanel() != null;
		}

		protected virtual CTraceCliChanel getTraceChanel()
		{
			return pTraceChanel;
		}

		protected internal virtual string getTraceClientName()
		{
			return "TEST";
		}

		/// <summary>
		/// Tracing starts only when argument 1 equals "traceon", ignoring case. Arguments 2 and 3
		/// go to the CTraceCli constructor and argument 4 to newChanel. Argument 0 is not used
		/// here.
		/// </summary>
		private void initTracer()
		{
			addLine("initTracer : begin");
			try
			{
				// Requires at least two arguments before argument 1 is read.
				bool traceable = getNbArgs() > 1 && string.Equals("traceon", getArg(1), System.StringComparison.OrdinalIgnoreCase);
				// The fields are reset first, so a run without tracing leaves the null tracer in
				// place.
				pTraceCli = null;
				pTraceChanel = null;
				pTracer = CTracerNull.getInstance();
				if (traceable)
				{
					pTraceCli = new CTraceCli(getTraceClientName(), traceable, getArg(2), getArgInt(3));
					addLine(new StringBuilder().append("initTracer : new tracecli=[")
													.append(pTraceCli.toStringDescr())
													.append("]")
													.ToString());
					pTraceChanel = pTraceCli.newChanel(true, getTraceChanelName(), getArgInt(4));
					pTracer = pTraceChanel;
					addLine(new StringBuilder().append("initTracer : new canal=[")
													.append(pTraceChanel.toString())
													.append("]")
													.ToString());
					pTracer.trace(this, 1, ".init\tOK");
				}
				else
				{
					// The message appears only when there are fewer than two arguments. A second
					// argument other than "traceon" turns tracing off silently.
					if (getNbArgs() < 2)
					{
						addLine("initTracer : no args to define Tracer.");
					}
				}
			}
			catch (System.Exception exc)
			{
				// Any failure during setup is printed, and disposeTracer undoes whatever part was
				// already built.
				addLine(exc);
				addLine("initTracer : KO");
				disposeTracer();
			}
		}

		protected virtual string getTraceChanelName()
		{
			return getTraceClientName();
		}

		public virtual void addLine(System.Exception e)
		{
			addLine(CException.eInString(e));
		}

		/// <summary>
		/// Hook run once, before the first prompt.
		/// </summary>
		protected virtual void execInitLines()
		{
		}

		/// <summary>
		/// Standard input by default. Overriding this changes where monitor reads its commands.
		/// </summary>
		protected virtual InputStreamReader getInputStreamReader()
		{
			return new InputStreamReader(java.lang.System.@in);
		}

		private string cleanLine(string aLine)
		{
			return CXStringUtils.strKeepCharGreaterThan(aLine, ' ');
		}
		
		/// <summary>
		/// Returns false only for quit or close, which ends monitor's loop. An empty or blank line
		/// shows the help.
		/// </summary>
		public virtual bool execLine(string aLine)
		{
			bool execSuite = true;
			StringTokenizer st = new StringTokenizer(aLine);
			if (st.hasMoreTokens())
			{
				string command = (string)st.nextElement();
				// A replay reruns the stored line and does not store it again. When nothing is
				// stored yet, "r" is stored itself and falls through to monitorCommand.
				if (isCommand(command, "r") && pLastLine != null)
				{
					aLine = pLastLine;
					st = new StringTokenizer(aLine);
					command = (string)st.nextElement();
				}
				else
				{
					// Every other non-empty line is stored, quit included, before it is
					// dispatched.
					memoCommand(aLine);
				}
				if (isCommand(command, "args"))
				{
					displayArgs();
				}
				else
				{
					if (isCommand(command, "config"))
					{
						displayConfig();
					}
					else
					{
						if (isCommand(command, "jvm"))
						{
							displayJvmContext();
						}
						else
						{
							if (isCommand(command, "help", "?"))
							{
								displayHelp();
							}
							else
							{
								if (isCommand(command, "infos"))
								{
									displayInfos();
								}
								else
								{
									if (isCommand(command, "quit", "close"))
									{
										execSuite = false;
									}
									else
									{
										if (isCommand(command, "vers"))
										{
											displayVers();
										}
										else
										{
											// The tokenizer passed here is the one from the line
											// actually run, so for a replay it belongs to the
											// stored line.
											if (!monitorCommand(command, aLine, st))
											{
												addLineAndPrompt(1, new StringBuilder().append("Unknown command [")
                                                                                        .append(command)
                                                                                        .append("]").ToString());
											}
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				displayHelp();
			}
			return execSuite;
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

		/// <summary>
		/// Charset names joined by commas, in the sorted order of Charset.availableCharsets.
		/// </summary>
		public static string dumpSupportedEncodings()
		{
			Iterator it = getSupportedEncodings();
			StringBuilder strb = new StringBuilder(256);
			while (it.hasNext())
			{
				if (strb.length() > 0)
				{
					strb.append(',');
				}
				strb.append((string)it.next());
			}
			return strb.toString();
		}

		public static string getOsFileEncoding()
		{
			return java.lang.System.getProperty(SYS_PROPERTY_FILEENCODING);
		}

		public static string getOsName()
		{
			return java.lang.System.getProperty(SYS_PROPERTY_OSNAME);
		}
		
		public static CXFileDir getUserDir()
		{
			return new CXFileDir(java.lang.System.getProperty("user.dir"));
		}

		/// <summary>
		/// Entry point for subclasses. disposeTester runs whether or not an exception occurred. On
		/// failure the exception is printed and the user is asked to press ENTER before exit with
		/// status 1; otherwise the status is 0.
		/// </summary>
		public static void main(CConsoleTester aConsoleTester)
		{
			int status = 0;
			try
			{
				aConsoleTester.initTester();
				aConsoleTester.monitor();
				status = 0;
			}
			catch (System.Exception e)
			{
				java.lang.System.@out.println("CConsoleTester.main : EXCEPTION:");
				java.lang.System.@out.println(CException.eInString(e));
				status = 1;
			}
			if (aConsoleTester != null)
			{
				aConsoleTester.disposeTester();
			}
			if (status > 0)
			{
				waitForUser();
			}
			java.lang.System.exit(status);
		}

		/// <summary>
		/// The trace fields are set to "off" before dumpArgs prints the arguments.
		/// </summary>
		public CConsoleTester(string[] args) : base(args)
		{
			pTraceChanel = null;
			pTraceCli = null;
			pTracer = CTracerNull.getInstance();
			dumpArgs();
		}

		protected virtual StringBuilder addHelpSubLine(StringBuilder aHelp, params string[] aLineParts)
		{
			return addInHelpSB(aHelp, "    .", aLineParts);
		}

		public virtual void addLine()
		{
			java.lang.System.@out.println();
		}

		public virtual void addLineDescr(string aId, bool aValue)
		{
			addLine(CStringFacilities.toStringDescr(aId, aValue));
		}

		public virtual void addLineDescr(string aId, int aValue)
		{
			addLine(CStringFacilities.toStringDescr(aId, aValue));
		}

		public virtual void addLineFormated(string aFormat, params object[] aArgs)
		{
			addLine(String.format(aFormat, aArgs));
		}

		/// <summary>
		/// Writes the class name and the line separated by a tab. The builder is sized to that
		/// exact length.
		/// </summary>
		public virtual void addLineObj(object aObj, int aGravite, string aLine)
		{
			string s = CStringFacilities.getClasseName(Object.instancehelper_getClass(aObj));
			int len = s.Length + 1 + aLine.Length;
			StringBuilder strb = new StringBuilder(len);
			strb.append(s)
					.append('\t')
					.append(aLine);
			addLine(aGravite, strb.toString());
		}

		/// <summary>
		/// A separator of 80 '=' characters. The overload below takes the length.
		/// </summary>
		public virtual void addLineSep()
		{
			addLine(1, CStringFacilities.buildStringFromChar('=', 80));
		}

		public virtual void addLineSep(int aLen)
		{
			addLine(1, CStringFacilities.buildStringFromChar('=', aLen));
		}

		/// <summary>
		/// Returns true after the pause, or false if sleep throws.
		/// </summary>
		protected virtual bool execTempo(int aNbMillisecs)
		{
			try
			{
				Thread.sleep(aNbMillisecs);
				return true;
			}
			catch (Exception ex)
			{
			}
			return false;
		}

		public virtual Class getClassForName(string aClassName)
		{
			return Class.forName(aClassName);
		}

		public virtual Class getClassOfObj(object aObj)
		{
			return Object.instancehelper_getClass(aObj);
		}

		public virtual IXLogBase getConsoleTesterLog()
		{
			return new CXLogConsole();
		}

		/// <summary>
		/// Reports 0 when no channel is open.
		/// </summary>
		protected virtual int getTraceChanelLevel()
		{
			return (!hasTraceChanel() ? 0 : getTraceChanel().getLevel());
		}

		protected virtual CTraceCli getTraceCli()
		{
			return pTraceCli;
		}

		protected virtual ITracer getTracer()
		{
			return pTracer;
		}

		public virtual bool isClassArray(object aObj)
		{
			return Object.instancehelper_getClass(aObj).isArray();
		}

		/// <summary>
		/// The first four characters are the year and the next two the month, minus one because
		/// Calendar months start at 0, so "03" becomes 2, which is March. The rest is the day. Only
		/// those fields are set, so the time of day comes from the current time.
		/// </summary>
		public virtual Date newDateFromAAAAMMJJ(string aAAAMMJJ)
		{
			int year = Integer.parseInt(aAAAMMJJ.Substring(0, 4));
			int month = Integer.parseInt(aAAAMMJJ.Substring(4, 2)) - 1;
			int dayOfMonth = Integer.parseInt(aAAAMMJJ.Substring(6));
			Calendar cal = Calendar.getInstance();
			cal.set(year, month, dayOfMonth);
			return cal.getTime();
		}

		/// <summary>
		/// Does nothing when no channel is open.
		/// </summary>
		protected virtual void setTraceChanelLevel(int aLevel)
		{
			if (hasTraceChanel())
			{
				getTraceChanel().setLevel(aLevel);
			}
		}

		/// <summary>
		/// A CXLogConsole whose output goes through the owner's addText and addLine with severity
		/// 0, so any output override on the tester also applies here.
		/// </summary>
		internal class CXLogtester : CXLogConsole
		{
			internal CConsoleTester pOwner;

			internal CXLogtester(CConsoleTester aOwner)
			{
			    this.pOwner = aOwner;
			}

			protected internal override void write(string aString)
			{
				pOwner.addText(0, aString);
			}

			protected internal override void writeLine(string aString)
			{
				pOwner.addLine(0, aString);
			}
		}
	}
}
