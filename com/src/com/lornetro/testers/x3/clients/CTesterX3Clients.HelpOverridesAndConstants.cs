/*
 * Runs a console tester for several remote clients, mostly through text commands. monitorCommand
 * matches the first word of a line and hands the remaining tokens to a display handler.
 * displayLornetro then matches a second word for the pLornetroClient sub-commands. lornetroCreate
 * loads a configuration document into pLornetroConfigDocument, builds and connects
 * pLornetroClient, and funcext and callext then send subprogram calls through that client.
 * disposeTester closes whichever of the clients exist before the base tester is disposed.
 */
using System.Runtime.CompilerServices;
using java.io;
using java.lang;
using java.util;
using com.lornetro.util;
using com.lornetro.util.tester;
using com.lornetro.x3.comm.client.lornetro;
using com.lornetro.x3.comm.client.printsrv;
using com.lornetro.x3.comm.client.sadfsq;
using com.lornetro.x3.comm.client.sadfsq.pool;
using com.lornetro.x3.comm.protocol;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
namespace com.lornetro.testers.x3.clients
{
	public partial class CTesterX3Clients : CConsoleTester, ISegmentListner, IListner
	{
		/// <summary>
		/// Appends this tester's command reference after the base help, one block per command word
		/// and its sub-commands. For the print client, the sub-command words come from the
		/// CMDE_X3IMP constants, so the help always prints the same words those constants hold. The
		/// text only describes the commands; nothing here parses or checks them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 194, 98, 136, 116, 109, 173, 109, 109, 141,
			109, 109, 109, 109, 109, 109, 141, 116, 141, 109,
			141, 109, 109, 141, 109, 109, 141, 141, 141, 173,
			141, 141, 173, 127, 2, 127, 2, 123, 113, 123,
			113, 123, 113, 123, 113, 138, 116, 109, 141, 141,
			141, 141, 127, 2, 127, 2, 127, 2, 127, 2,
			127, 2, 159, 2, 159, 2, 127, 2, 127, 2,
			127, 2, 127, 2, 127, 2, 127, 2, 170, 119,
			123, 103, 127, 2, 159, 2, 123, 103, 127, 2,
			123, 103, 127, 2, 123, 135, 127, 2, 127, 2, 159, 2,
			138, 126, 116, 123, 104, 103, 123, 142, 126, 116,
			123, 142, 158, 116, 116, 123, 104, 135, 120, 103,
			116, 127, 3, 103, 127, 3, 103, 127, 3, 231,
			69, 113, 103, 119, 159, 3, 103, 159, 3, 135
		})]
		protected override internal void buildHelp(StringBuilder aHelp)
		{
			base.buildHelp(aHelp);
			aHelp.append("adxwhat").append('\n');
			aHelp.append("\t confs   : liste les fichiers XML decrivant les connexions.\n");
			aHelp.append("\t get [ InfoID [ fichier_config | numero_fichier_config ]] : demande d'une info.\n");
			aHelp.append("\t\t DBTYP      //ex: ORACLE\n");
			aHelp.append("\t\t ADXDIR     //ex: /home1/adox3\n");
			aHelp.append("\t\t PATH       //ex: ${ADXDIR}/bin:${ADXDIR}/ebin:${ORACLE_HOME}/bin:${PATH}\n");
			aHelp.append("\t\t TMPDIR     //ex: /home1/adox3/tmp\n");
			aHelp.append("\t\t ADXTERM    //ex:\n");
			aHelp.append("\t\t ADXORAOPT  //ex: 2\n");
			aHelp.append("\t\t ORACLE_HOME//ex: /orasoft/app/oracle/product/8.0.6\n");
			aHelp.append("\t\t ORACLE_SID //ex: X80\n");
			aHelp.append("\t\t NLS_SORT   //ex: BINARY\n");
			aHelp.append("\t\t NLS_LANG   //ex: AMERICAN_AMERICA.WE8ISO8859P1\n");
			aHelp.append("sadfsq").append('\n');
			aHelp.append("\t create [host [port [osuser [ospass]]]]:  cree le client SadFsq. (unsecure si pas d'osuser)\n");
			aHelp.append("\t destroy             :  supprime le client SadFsq.\n");
			aHelp.append("\t connect:    connecte le client a un serveur SadFsq (les commandes ne lance plus le serveur SadFsq a chaque fois).\n");
			aHelp.append("\t deconnect:  deconnecte le client d'un serveur SadFsq.\n");
			aHelp.append("\t run 'cmde': lance la commande 'cmde'.\n");
			aHelp.append("\t kill 'pid': tue le process 'pid'.\n");
			aHelp.append("\t delfile  'path' './toto.txt':    detruit un fichier '@./toto$txt'.\n");
			aHelp.append("\t getfile  'path' './toto.txt':    lit un fichier '@./toto$txt'.\n");
			aHelp.append("\t putfile  'path' './toto.txt':    cree un fichier '@./toto$txt'.\n");
			aHelp.append("\t delfile  'folder' 'path' 'name' 'ext':    detruit un fichier '@folder.path/name$ext'.\n");
			aHelp.append("\t getfile  'folder' 'path' 'name' 'ext':    lit un fichier '@folder.path/name$ext'.\n");
			aHelp.append("\t putfile  'folder' 'path' 'name' 'ext':    cree un fichier '@folder.path/name$ext'.\n");
			aHelp.append("\t getsize  'folder' 'path' 'name' 'ext':    retourne la taille du fichier '@folder.path/name$ext'.\n");
			aHelp.append("\t getpath  'folder' 'path' 'name' 'ext':    retourne le chemin complet du fichier '@folder.path/name$ext'.\n");
			aHelp.append("\t getstamp 'folder' 'path' 'name' 'ext':    retourne le chemin complet du fichier '@folder.path/name$ext'.\n");
			aHelp.append("\t ").append("poolcreate").append("\n");
			aHelp.append("\t ").append("pooldestroy").append("\n");
			aHelp.append("\t ").append("poolgetsize").append(" 'host' 'port' 'path' './toto.txt' ").append("\n");
			aHelp.append("\t ").append("poolgetsize").append(" 'host' 'port' 'folder' 'path' 'name' 'ext' ").append("\n");
			aHelp.append("\t ").append("poolgetstamp").append(" 'host' 'port' 'path' './toto.txt' ").append("\n");
			aHelp.append("\t ").append("poolgetstamp").append(" 'host' 'port' 'folder' 'path' 'name' 'ext' ").append("\n");
			aHelp.append('\n');
			aHelp.append("lornetro").append('\n');
			aHelp.append("\t confs   : liste les fichiers XML decrivant les connexions.\n");
			aHelp.append("\t create [fichier_config | numero_fichier_config] :  cree le client Lornetro.\n");
			aHelp.append("\t call   [type [fichier_call] u [numero fichier_call]] : appelle le sous programme decrit dans le fichier.\n");
			aHelp.append("\t calldefs : liste les fichiers XML decrivant les appels de sous programme.\n");
			aHelp.append("\t destroy  : supprime le client Lornetro.\n");
			aHelp.append("\t ").append("poolcreate").append("\n");
			aHelp.append("\t ").append("poolsetdef").append("\n");
			aHelp.append("\t ").append("pooldeldef").append("\n");
			aHelp.append("\t ").append("pooldestroy").append("\n");
			aHelp.append("\t ").append("poolgetdef").append("\n");
			aHelp.append("\t ").append("poolgetentry").append("ex: 1 DEMO none FRA\n");
			aHelp.append("\t ").append("poolcall").append("ex: 1 QLFWSADD DEMO none FRA\n");
			aHelp.append("\t ").append("poolgetinfos").append("\n");
			aHelp.append("\t ").append("poolgetstate").append("\n");
			aHelp.append("\t ").append("poolstop").append("\n");
			aHelp.append("\t ").append("poolstart").append("\n");
			aHelp.append("\t ").append("poollock").append("\n");
			aHelp.append("\t ").append("poolunlock").append("\n");
			aHelp.append('\n');
			aHelp.append("imp").append("\t ex: imp create printhost.example 1889 demo demo \n");
			aHelp.append("\t ").append("create").append(" host port osuser ospass  : cree le client X3Imp.\n");
			aHelp.append("\t ").append("destroy").append(" : supprime le client X3Imp.\n");
			aHelp.append("\t ").append("conf").append(" : configure le client X3Imp a partir du fichier 'config_xxxxxxxxx.xml'.\n");
			aHelp.append("\t ").append(CMDE_X3IMP_COMP).append(" : demande le computer name du serveur.\n");
			aHelp.append("\t ").append(CMDE_X3IMP_PING).append(" : ping le serveur.\n");
			aHelp.append("\t ").append(CMDE_X3IMP_VERIF).append(" : verifie l'existence d'une declaration DOSSIER/SERVEUR/SERVICE.\n");
			aHelp.append("\t ").append(CMDE_X3IMP_VERS).append(" : demande la version  du serveur.\n");
			aHelp.append("\t ").append(CMDE_X3IMP_FILEVERS).append(" : demande la numero de build  serveur.\n");
			aHelp.append("\t ").append("launch").append(" : lance un job\n");
			aHelp.append("\t ").append("state").append(" : demande l'etat d'un job\n");
			aHelp.append("\t ").append("result").append(" : demande le resultat d'un job\n");
			aHelp.append('\n');
			aHelp.append("splash").append(" : teste le chargement d'un buffer splash").append('\n');
			aHelp.append("\t\texemples: ").append('\n');
			aHelp.append("\t\t\t").append("splash").append(" [file] [serial_lornetro] (a partir du fichier \"serial_lornetro\")").append('\n');
			aHelp.append("\t\t\t").append("splash").append(" [buffer]               (a partir d'un buffer calcule)").append('\n');
			aHelp.append("loadresu").append(" : teste le chargement d'1 resu ").append('\n');
			aHelp.append("\t\texemples: ").append('\n');
			aHelp.append("\t\t\t").append("loadresu").append(" [.x2F.x07.xC1.x03.x0E.x0F.x5B.x41.x24] (ex: 3.1415)").append('\n');
			aHelp.append("loadresus").append(" : teste le chargement de n resus").append('\n');
			aHelp.append("newist").append('\n');
			aHelp.append("\t\texemples: ").append('\n');
			aHelp.append("\t\t\t").append("newist").append(" [B,A,A1,0]     (fenetre 2, ecran 1, bloc 1, champ 1, index 0)").append('\n');
			aHelp.append("newresu").append(" : teste la serialisation/deserialisation d'un resus").append('\n');
			aHelp.append("\t\texemples: ").append('\n');
			aHelp.append("\t\t\t").append("newresu").append(" [5] [3.14]     (decimal pi)").append('\n');
			aHelp.append("\t\t\t").append("newresu").append(" [8] [15990101] (date nulle)").append('\n');
			aHelp.append("\t\t\t").append("newresu").append(" [7] [toto]     (chaine \"toto\")").append('\n');
			aHelp.append("loadpdef").append(": teste le chargement d'une definition de protocole");
			aHelp.append("\t\texemple :").append("\n");
			aHelp.append("\t\t\t").append("loadpdef").append(" [150067] (numero de protocole) [list | compare | old ] [action | node | unmarshFunc] [number] (node number) ").append('\n');
			aHelp.append("\t\t\t").append("loadpdef").append(" [prot_def_1500067] (nom du fichier de properties definissant le protocole)").append('\n');
		}

		/// <summary>
		/// Forwards straight to funcext with the same method id and argument array, so it needs a
		/// connected pLornetroClient and lets funcext's exceptions through unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		[LineNumberTable(new byte[]
		{
			158, 132, 162, 106
		})]
		public virtual void callext(string aMethoId, params object[] aArgs)
		{
			funcext(aMethoId, aArgs);
		}

		/// <summary>
		/// Turns a Double that holds a whole number into an Integer and returns any other object as
		/// it was given. For example, 3.0 becomes the Integer 3, while 3.5, a String or null come
		/// back unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 126, 162, 105, 104, 106, 180
		})]
		public virtual object convertJavaScriptObjValue(object aObj)
		{
			// The test uses the type at run time, so a null aObj skips this branch and is returned
			// as null.
			if (aObj is Double)
			{
				Double value = (Double)aObj;
				if (isDoubleIsInteger(value))
				{
					return new Integer(value.intValue());
				}
			}
			return aObj;
		}

		/// <summary>
		/// Closes each client that exists, in a fixed order: pSadfsqClient is ended, then
		/// pX3ImpClient and pLornetroClient are disconnected. Only then is the base tester
		/// disposed. Each step is logged, so the trace shows how far disposal got if a call throws.
		/// The fields are left as they are after closing.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			155, 213, 98, 141, 105, 108, 173, 105, 109, 173,
			105, 109, 205, 105
		})]
		public override void disposeTester()
		{
			addLine(1, "CTester.dispose : begin");
			if (pSadfsqClient != null)
			{
				pSadfsqClient.end();
				addLine(1, "pSadfsqClient.end() => OK");
			}
			if (pX3ImpClient != null)
			{
				pX3ImpClient.deconnect();
				addLine(1, "pX3ImpClient.deconnect() => OK");
			}
			if (pLornetroClient != null)
			{
				pLornetroClient.deconnect();
				addLine(1, "pLornetroClient.deconnect() => OK");
			}
			base.disposeTester();
		}

		/// <summary>
		/// Reports the class of an object in the same way convertJavaScriptObjValue converts it. A
		/// whole-valued Double reports Integer, and every other object goes to the base
		/// getClassOfObj.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Signature("(Ljava/lang/Object;)Ljava/lang/Class<*>;")]
		[LineNumberTable(new byte[]
		{
			155, 159, 98, 105, 104, 106, 167
		})]
		public virtual Class getClassOfJavaScriptObj(object aObj)
		{
			if (aObj is Double)
			{
				Double value = (Double)aObj;
				if (isDoubleIsInteger(value))
				{
					return ClassLiteral<Integer>.Value;
				}
			}
			return base.getClassOfObj(aObj);
		}

		/// <summary>
		/// Builds a new three-element array on each call. Its first element is the same string that
		/// getVersion returns.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			155, 152, 130, 104, 105, 105, 105
		})]
		public override string[] getCorrections()
		{
			string[] result = new string[3]
			{
				"X3WebJuliet",
				"Monday, 2024 April 01 at 12:00:00",
				"Juliet-2024,04,01-12:00:00"
			};
			return result;
		}

		/// <summary>
		/// Builds the path in a fresh StringBuilder through addSubScriptPathInSB, so the caller
		/// gets a String and no buffer is shared between calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(4144)]
		public virtual string getSubScriptPath(string aSubFolder)
		{
			return addSubScriptPathInSB(new StringBuilder(), aSubFolder).toString();
		}

		/// <summary>
		/// This name is a fixed constant; it does not depend on the arguments or the configuration.
		/// </summary>
		[LineNumberTable(4154)]
		protected override internal string getTraceClientName()
		{
			return "X3CLIENTS";
		}

		[LineNumberTable(4165)]
		public override string getVersion()
		{
			return "X3WebJuliet";
		}

		/// <summary>
		/// Returns the very same array it was given, so no argument is removed or rewritten before
		/// the base tester uses it.
		/// </summary>
		[LineNumberTable(4196)]
		public override string[] initArgs(string[] args)
		{
			return args;
		}

		/// <summary>
		/// Does no setup beyond the base tester's. The clients are created later, by commands such
		/// as "lornetro create" or "sadfsq create".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[]
		{
			"com.lornetro.util.CException"
		})]
		[LineNumberTable(new byte[]
		{
			155, 115, 130, 137
		})]
		public override void initTester()
		{
			base.initTester();
		}

		/// <summary>
		/// Writes the segment's description to the output at level 1 and returns true for every
		/// segment.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			155, 104, 98, 110
		})]
		public virtual bool listenSegment(CSegment aSegment)
		{
			addLine(1, aSegment.toStringDescr());
			return true;
		}

		/// <summary>
		/// Matches the command word against a fixed set and calls one handler, passing the
		/// tokenizer positioned after that word. Every match is exact and case-sensitive except
		/// "protocol", which is compared ignoring case. When nothing matches, the method returns
		/// false, which marks the command as not handled here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			155, 81, 162, 131, 110, 205, 110, 205, 110, 205,
			110, 205, 110, 109, 110, 109, 110, 109, 110, 109,
			110, 205, 110, 173, 110, 109, 110, 109, 110, 109,
			110, 109, 110, 106, 110, 106, 110, 106, 110, 138,
			163
		})]
		public override bool monitorCommand(string aCommand, string aLine, StringTokenizer aST)
		{
			// Starts as true and is cleared only in the final else, so any matched word reports
			// the command as handled.
			bool handled = true;
			if (String.instancehelper_equals(aCommand, "auto"))
			{
				displayAuto(aST);
			}
			else if (String.instancehelper_equals(aCommand, "javacalls"))
			{
				displayAutoJavaCalls(aST);
			}
			else if (String.instancehelper_equals(aCommand, "javacalls2"))
			{
				displayAutoJavaCalls2(aST);
			}
			else if (String.instancehelper_equals(aCommand, "script"))
			{
				displayScript(aST);
			}
			else if (String.instancehelper_equals(aCommand, "scripts"))
			{
				displayScripts(aST);
			}
			else if (String.instancehelper_equals(aCommand, "adxwhat"))
			{
				displayAdxWhat(aST);
			}
			else if (String.instancehelper_equals(aCommand, "sadfsq"))
			{
				displaySadFsq(aST);
			}
			else if (String.instancehelper_equals(aCommand, "lornetro"))
			{
				displayLornetro(aST);
			}
			else if (String.instancehelper_equals(aCommand, "imp"))
			{
				displayX3Imp(aST);
			}
			else if (String.instancehelper_equals(aCommand, "loadpdef"))
			{
				displayProtocolDef(aST);
			}
			else if (String.instancehelper_equals(aCommand, "newist"))
			{
				displayNewIst(aST);
			}
			else if (String.instancehelper_equals(aCommand, "newresu"))
			{
				displayNewResu(aST);
			}
			else if (String.instancehelper_equals(aCommand, "lenresu"))
			{
				displayLenOfResus(aST);
			}
			else if (String.instancehelper_equals(aCommand, "loadresu"))
			{
				displayLoadResu(aST);
			}
			else if (String.instancehelper_equals(aCommand, "loadresus"))
			{
				displayLoadResus(aST);
			}
			else if (String.instancehelper_equals(aCommand, "splash"))
			{
				displaySplash(aST);
			}
			else if (String.instancehelper_equals(aCommand, "sleep"))
			{
				displaySleep(aST);
			}
			else if (String.instancehelper_equalsIgnoreCase("protocol", aCommand))
			{
				displayProtocolNum(aST);
			}
			else
			{
				handled = false;
			}
			return handled;
		}

		/// <summary>
		/// Reads the whole file into memory before wrapping it, so memory use grows with the file
		/// size. Any failure to read propagates as a Throwable.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[]
		{
			"java.lang.Throwable"
		})]
		[LineNumberTable(4520)]
		public virtual CBlob readFileInBlob(string aFilePath)
		{
			return new CBlob(readAllFileInBytes(aFilePath));
		}

		/// <summary>
		/// Uses the runtime class of this object rather than a fixed name, so a subclass reports
		/// its own class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(4635)]
		public virtual string whichListnerAmI()
		{
			return CStringFacilities.getClasseName(Object.instancehelper_getClass(this));
		}

		/// <summary>
		/// Sets the parameter key strings once, when the class is first used, before any instance
		/// can read them.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 58, 162, 139, 107, 139, 139, 107, 139
		})]
		static CTesterX3Clients()
		{
			PARAM_TESTER_CANAL_LEVEL = "tester.canal.level";
			PARAM_TESTER_CANAL_NAME = "tester.canal.name";
			PARAM_TESTER_CANAL_ON = "tester.canal.on";
			PARAM_TESTER_TRACE_CLIENT_ID = "tester.trace.client.id";
			PARAM_TESTER_TRACE_ON = "tester.trace.on";
			PARAM_TESTER_TRACE_SERVER_HOST = "tester.trace.server.host";
			PARAM_TESTER_TRACE_SERVER_PORT = "tester.trace.server.port";
		}

		/// <summary>
		/// Creates the CallerIdImpl on the first call and returns that same instance on every later
		/// call, through the static field aa.
		/// </summary>
		internal static CallerID ac()
		{
			if (aa == null)
			{
				aa = new CTesterX3Clients.CallerIdImpl();
			}
			return aa;
		}

		/// <summary>
		/// Listens for file-server activity and prints a progress line to the tester that is passed
		/// in. It keeps both the outer tester and that tester, but only pTester is used for output.
		/// </summary>
		internal class CActivityistner : Object, ISadfsqActivityListner
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 114, 162, 112, 104
			})]
			internal CActivityistner(CTesterX3Clients aOuter, CTesterX3Clients aTester)
			{
				this.outerTester = aOuter;
				pTester = aTester;
			}

			/// <summary>
			/// Formats the label followed by the percentage over 100. For example, "copy" and 42
			/// give "copy : [42/100]". It returns true on every call.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 111, 162, 103, 105, 127, 2, 114
			})]
			public virtual bool listenActivity(string aActivityLib, int aPercent)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.append(aActivityLib);
				stringBuilder.append(String.format(" : [%d/100]", new object[]
				{
					Integer.valueOf(aPercent)
				}));
				pTester.addLine(stringBuilder.toString());
				return true;
			}

			internal CTesterX3Clients pTester;

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal CTesterX3Clients outerTester;
		}

		/// <summary>
		/// Filters files by name only, for script listings.
		/// </summary>
		internal class FileJs : Object, FileFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(139)]
			internal FileJs(CTesterX3Clients aOuter)
			{
				this.outerTester = aOuter;
			}

			/// <summary>
			/// Accepts a file whose name ends in exactly ".js", with case taken into account. So
			/// "a.js" passes and "a.JS" does not; directories are judged by name in the same way.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(147)]
			public virtual bool accept(File pathname)
			{
				return String.instancehelper_endsWith(pathname.getName(), ".js");
			}

			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal CTesterX3Clients outerTester;
		}

		// Sub-folders of the configuration folder, folders of the install files, default names and
		// the command words and messages of the tester.
		internal const string DEFAULT_LORNETRO_CONFIG_FILENAME = "lornetro.xml";
		internal const string FOLDER_CONFIGS = "configs";
		internal const string FOLDER_CONF_ADO = "configsado";
		internal const string FOLDER_CONF_FSQPOOL = "configsfsqpool";
		internal const string FOLDER_CONF_CALLS = "sgmcalls";
		internal const string FOLDER_CONF_CALLS_2 = "sgmcalls2";
		internal const string FOLDER_CONF_CALLS_3 = "sgmcalls3";
		internal const string FOLDER_SCRIPTS = "scripts";
		internal const string FOLDER_DATA = "data";
		internal const string FOLDER_TOOL = "tool";
		internal const string FOLDER_SERIALS = "serials";
		// A script includes another one with a tag <include name="other.js">.
		internal const string INCLUDE_START = "<include name=\"";
		/// <summary>
		/// CMDE_ADXWHAT_GET is the sub-command word of "adxwhat". The CMDE_X3IMP values are the
		/// print-client sub-command words that buildHelp prints.
		/// </summary>
		internal const string CMDE_ADXWHAT_GET = "get";
		internal const string CMDE_X3IMP_COMP = "comp";
		internal const string CMDE_X3IMP_FILEVERS = "filevers";
		internal const string CMDE_X3IMP_PING = "ping";
		internal const string CMDE_X3IMP_VERIF = "verif";
		internal const string CMDE_X3IMP_VERS = "vers";
		/// <summary>
		/// Format templates: the %s slots take the parameter name, the poste and the value, in that
		/// order.
		/// </summary>
		internal const string MESS_NOT_TABLE = "The param [%s] is not a table: can't set its poste [%s] with [%s]";
		/// <summary>
		/// The %s slots take, in order, the parameter name, its number of postes, the poste asked
		/// for and the value.
		/// </summary>
		internal const string MESS_CANT_FIND_POST = "The param [%s] has [%s] postes: can't find its poste [%s] to set [%s]";

		/// <summary>
		/// The keys under which the tester's trace and channel settings are named; the static
		/// constructor assigns them.
		/// </summary>
		internal static string PARAM_TESTER_CANAL_LEVEL;
		internal static string PARAM_TESTER_CANAL_NAME;
		internal static string PARAM_TESTER_CANAL_ON;
		internal static string PARAM_TESTER_TRACE_CLIENT_ID;
		internal static string PARAM_TESTER_TRACE_ON;
		internal static string PARAM_TESTER_TRACE_SERVER_HOST;
		internal static string PARAM_TESTER_TRACE_SERVER_PORT;

		/// <summary>
		/// Holds the single CallerIdImpl created the first time ac() runs; it stays null until
		/// then.
		/// </summary>
		private static CallerID aa;

		// Folder of the call definitions used by "lornetro call" and "lornetro calldefs"; changed
		// by "lornetro switchdefs".
		private string pCallDefsFolder = FOLDER_CONF_CALLS;

		/// <summary>
		/// Passes the command-line arguments straight to the base tester. pCallDefsFolder starts as
		/// "sgmcalls".
		/// </summary>
		public CTesterX3Clients(string[] args) : base(args)
		{
		}

		private string getCallDefsFolder()
		{
			return pCallDefsFolder;
		}

		/// <summary>
		/// Always "scripts"; listJs uses it as the sub-folder to search.
		/// </summary>
		private string getScriptsFolderName()
		{
			return FOLDER_SCRIPTS;
		}

		/// <summary>
		/// Appends the absolute configs directory, the platform separator and the sub-folder, then
		/// returns the same builder so calls can be chained. For example, a configs directory
		/// /t/configs and "sgmcalls" give "/t/configs/sgmcalls" where the separator is '/'.
		/// </summary>
		public virtual StringBuilder addSubConfigPathInSB(StringBuilder aSB, string aSubFolder)
		{
			return aSB.append(getConfigsDir().getAbsolutePath()).append(File.separatorChar).append(aSubFolder);
		}

		/// <summary>
		/// Uses the "*.xml" pattern, so only XML files in that sub-folder of the configs directory
		/// are returned.
		/// </summary>
		private ArrayList getXmlFilesInConfigFolder(string aSubFolder)
		{
			return getXmlFilesInConfigFolder(aSubFolder, "*.xml");
		}

		/// <summary>
		/// Reuses the XML-listing helper with a "*.js" pattern to list the script files in the
		/// scripts folder.
		/// </summary>
		private List listJs()
		{
			return getXmlFilesInConfigFolder(getScriptsFolderName(), "*.js");
		}

		/// <summary>
		/// Returns true only when every character is a digit. For example, "12" gives true, "1a"
		/// gives false, and an empty name gives true because the loop never runs.
		/// </summary>
		private static bool isScriptNameNumeric(string aScriptName)
		{
			for (int i = 0; i < aScriptName.Length; i++)
			{
				if (!Character.isDigit(aScriptName[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A value counts as whole when it equals its own floor and is finite. For example, 3.0
		/// gives true and 3.5 gives false. Infinity equals its own floor, so the isInfinite check
		/// is what excludes it. NaN fails the equality test.
		/// </summary>
		private static bool isDoubleIsInteger(Double aValue)
		{
			double value = aValue.doubleValue();
			return value == java.lang.Math.floor(value) && !java.lang.Double.isInfinite(value);
		}

		/// <summary>
		/// Looks for the file in the "configsado" sub-folder of the configs directory.
		/// </summary>
		[IKVM.Attributes.Throws(new string[] { "java.lang.Exception" })]
		private com.lornetro.util.xml.CLDomDocument loadConfigLornetro(string aConfigFileName)
		{
			return loadConfig(FOLDER_CONF_ADO, aConfigFileName);
		}

		/// <summary>
		/// Logs the file name first, so it still appears when loading fails. If loadConfigLornetro
		/// throws, the assignment is never reached and the previous document is kept.
		/// </summary>
		[IKVM.Attributes.Throws(new string[] { "java.lang.Exception" })]
		private void changeConfig(string aConfigFileName)
		{
			addLine(1, CStringFacilities.toStringDescr("FileName", aConfigFileName));
			pLornetroConfigDocument = loadConfigLornetro(aConfigFileName);
		}

		/// <summary>
		/// Creates the Lornetro client described by the configuration file and connects it.
		/// </summary>
		[IKVM.Attributes.Throws(new string[] { "java.lang.Exception" })]
		public virtual void lornetroCreate(string aConfigFileName, evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient aType)
		{
			// Any existing client is destroyed first, so that a second "create" does not leave two
			// clients open.
			if (pLornetroClient != null)
			{
				lornetroDestroy();
			}
			// This must run before the configuration object is built, because that object reads
			// pLornetroConfigDocument as just loaded.
			changeConfig(aConfigFileName);
			CTesterConfigLornetroClient configLornetroClient = new CTesterConfigLornetroClient(pTracer, pLornetroConfigDocument);
			pLornetroClient = new CLornetroClient(pTracer, configLornetroClient.getLornetroConfig(), aType);
			// The connection result is only logged here, so a failed connect still leaves
			// pLornetroClient set.
			CLornetroReply reply = pLornetroClient.connect(configLornetroClient.getLornetroContext(), new CLornetroReply(pTracer, 1, 1));
			addLine(1, reply.toStringDescr());
		}

		/// <summary>
		/// Calls the subprogram aMethoId on the Lornetro client with the given values as its
		/// parameters, and writes the returned parameters back into the same values.
		/// </summary>
		[IKVM.Attributes.Throws(new string[] { "java.lang.Throwable" })]
		public virtual void funcext(string aMethoId, params object[] aArgs)
		{
			// Refuses to call at all until lornetroCreate has set pLornetroClient.
			if (pLornetroClient == null)
			{
				throw new java.lang.Exception("no connection opened");
			}
			// The argument block is tied to the client's resources and to the protocol number of
			// the remote side, and is filled from aArgs.
			CLornetroSpgmArgs spgmArgs = funextBuildSpgmArgs(new CLornetroSpgmArgs(pTracer, pLornetroClient.getLornetroResources(), aMethoId, pLornetroClient.getRemoteProtocolNum()), aArgs);
			CLornetroReply reply = pLornetroClient.sendActionCallRemote(spgmArgs);
			// A reply that reports success but carries no subprogram result is treated as a
			// failure too, so funextRecupParams only ever gets a result.
			if (!reply.isOk() || !reply.hasSpgmResult())
			{
				throw new java.lang.Exception(new StringBuilder().append("funcext ").append(aMethoId).append(" NOTOK\n").append(reply.toStringDescr()).toString());
			}
			funextRecupParams(reply.getLornetroSpgmResult(), aArgs);
		}

		/// <summary>
		/// Runs one Lornetro sub-command (see the help of the "lornetro" command).
		/// </summary>
		private void displayLornetro(StringTokenizer aST)
		{
			// With no sub-command token, "???" matches nothing and the unknown-command branch
			// reports it.
			string command = "???";
			if (aST.hasMoreTokens())
			{
				command = aST.nextToken();
			}
			try
			{
				if (String.instancehelper_equals(command, "confs"))
				{
					displayConfigs(aST);
				}
				else if (String.instancehelper_equals(command, "create"))
				{
					// With no further token, "lornetro.xml" is used; otherwise the token is turned
					// into a configuration file id by buildLornetroConfXmlId.
					string configFileName = DEFAULT_LORNETRO_CONFIG_FILENAME;
					if (aST.hasMoreTokens())
					{
						configFileName = buildLornetroConfXmlId(aST.nextToken());
					}
					lornetroCreate(configFileName, evtarix.x3.comm.protocol.client.ILornetroClient.ETypeClient.qh);
				}
				else if (String.instancehelper_equals(command, "destroy"))
				{
					// The field is cleared here after destroying, so a later funcext fails with
					// "no connection opened".
					lornetroDestroy();
					pLornetroClient = null;
				}
				else if (String.instancehelper_equals(command, "switchdefs"))
				{
					// With no further token, null is passed to buildCallDefsFolderId. The folder
					// that results is logged so the user sees which definitions "call" and
					// "calldefs" will use.
					setCallDefsFolder(buildCallDefsFolderId(aST.hasMoreTokens() ? aST.nextToken() : null));
					addLine(1, CStringFacilities.toStringDescr("CallDefsFolder", getCallDefsFolder()));
				}
				else if (String.instancehelper_equals(command, "calldefs"))
				{
					ArrayList callDefs = getXmlFilesInConfigFolder(getCallDefsFolder());
					// Each listing index, counted from 0, is printed next to the file name.
					for (int i = 0; i < callDefs.size(); i++)
					{
						addLine("Call " + i + " : " + ((File)callDefs.get(i)).getName());
					}
				}
				else if (String.instancehelper_equals(command, "call"))
				{
					// Any kind other than "array" or "test0", including a missing one, is handled
					// as an XML call definition.
					string kind = aST.hasMoreTokens() ? aST.nextToken() : "xml";
					CLornetroReply reply;
					if (String.instancehelper_equals(kind, "array"))
					{
						reply = displayLornetroCallArray(aST);
					}
					else if (String.instancehelper_equals(kind, "test0"))
					{
						reply = displayLornetroCalTest0(aST);
					}
					else
					{
						reply = displayLornetroCallXml(aST);
					}
					addLine(1, reply.toStringDescr());
				}
				else if (String.instancehelper_equals(command, "dumpnodes"))
				{
					displayLornetroDumpNodes(aST);
				}
				else if (String.instancehelper_equals(command, "poolcall"))
				{
					displayLornetroPoolCall(aST);
				}
				else if (String.instancehelper_equals(command, "poolgetinfos"))
				{
					displayLornetroPoolGetInfos(aST);
				}
				else if (String.instancehelper_equals(command, "poolgetstate"))
				{
					displayLornetroPoolGetState(aST);
				}
				else if (String.instancehelper_equals(command, "poolstop"))
				{
					displayLornetroPoolStop(aST);
				}
				else if (String.instancehelper_equals(command, "poolstart"))
				{
					displayLornetroPoolStart(aST);
				}
				else if (String.instancehelper_equals(command, "poollock"))
				{
					displayLornetroPoolLock(aST);
				}
				else if (String.instancehelper_equals(command, "poolunlock"))
				{
					displayLornetroPoolUnlock(aST);
				}
				else
				{
					// An unknown sub-command throws nothing, so after this message the OK prompt
					// below still follows unless pExecAuto is set.
					addLine(1, new StringBuilder().append("unknwon command[").append(command).append("]").toString());
				}
				// In automatic execution the success prompt is suppressed.
				if (!pExecAuto)
				{
					addLineAndPrompt(1, "lornetro OK");
				}
			}
			catch (System.Exception ex)
			{
				// Any exception from a sub-command is caught here and printed with its details, so
				// the tester keeps running after a failed command.
				addLineAndPrompt(1, new StringBuilder().append("lornetro NOTOK\n").append(CException.eInString(ex)).toString());
			}
		}

		/// <summary>
		/// Asks the administration server, through the what client of the default configuration,
		/// for its ADXDIR.
		/// </summary>
		public static void testAdxAdminConnection()
		{
			// Uses a tester created with an empty argument list, so only its default configuration
			// applies, and sends one command line as if it had been typed.
			CTesterX3Clients tester = new CTesterX3Clients(new string[0]);
			tester.execLine("adxwhat get ADXDIR");
		}

		/// <summary>
		/// Opens and closes a file server client on the administration server of the default
		/// configuration.
		/// </summary>
		public static void testAdxAdminConnection2()
		{
			// Creating and then destroying in that order checks that a file-server client can be
			// opened and closed with the default settings.
			CTesterX3Clients tester = new CTesterX3Clients(new string[0]);
			tester.execLine("sadfsq create");
			tester.execLine("sadfsq destroy");
		}

		/// <summary>
		/// The class adds nothing to CallerID; ac() creates it once and shares that single
		/// instance.
		/// </summary>
		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
