/*
 * Runs a console trace server. main turns the command-line arguments into one '&'-joined parameter
 * string, the constructor parses it into a CServerConfig, init opens the trace service on the
 * configured port, and monitor then loops over console commands until quit. Each command is read
 * by a fresh CServerCommandWaiter thread that blocks on standard input. That thread hands the line
 * back through storeCommand, which sets the shared pCommand field and wakes the monitor thread
 * waiting on this object's monitor. stopService uses the same hand-off to inject quit from another
 * thread, and dispose ends the trace service once monitoring stops or startup fails.
 */
using System.Runtime.CompilerServices;

using java.io;
using java.lang;
using java.util;

using CTraceSrvMain_	= com.lornetro.trace.CTraceSrvMain;
using CTraceMergerFile_	= com.lornetro.trace.CTraceMergerFile;

namespace com.lornetro.traceserver
{

/// <summary>
/// An instance is handed to CTraceSrvMain as its host in init, alongside acting as the console
/// front end.
/// </summary>
public class CServer : java.lang.Object
				, com.lornetro.trace.ITraceSrvHost
{
	private const System.String VERSION = "Vendredi 8 Decembre 2000 16:53";
	/// <summary>
	/// Change-log lines that displayVers prints one per line after the version string.
	/// </summary>
	private static readonly System.String[] CORRECTIONS = new System.String[]{
		  "2000_03_15: Création"
		, "2000_03_29: mise en place de l'arrêt du service"
		};
	/// <summary>
	/// Printed without a newline after each command's output, so the next command is typed on the
	/// same line.
	/// </summary>
	private const System.String PROMPT = "=>";

	/// <summary>
	/// Name handed to CTraceSrvMain when init creates it.
	/// </summary>
	private const System.String SERVER_NAME = "ServBatch";

	//---
	private System.String pParamString;
	private CServerConfig pConfig;
	private System.String pPrompt;
	/// <summary>
	/// Hand-off slot between the standard-input reader thread and the monitor loop; null means no
	/// line has arrived yet, and it is only touched inside synchronized methods or lock(this).
	/// </summary>
	private System.String pCommand;
	//
	private CTraceSrvMain_ pTraceSrvMain;
	/// <summary>
	/// Result of opening the trace port: false until init runs, and returned by isOk.
	/// </summary>
	private bool pServerOk;
	//---

	private const System.String CMDE_HELP= "help"; 
	/// <summary>
	/// Command words are matched by exact, case-sensitive equality against the first token of the
	/// typed line; any other word shows help.
	/// </summary>
	private const System.String CMDE_ARGS= "args";
	private const System.String CMDE_STATE= "state";
	private const System.String CMDE_INFOS= "infos";
	private const System.String CMDE_QUIT= "quit";
	private const System.String CMDE_TEST= "test";
	private const System.String CMDE_VERS= "vers";

	private static void addOneParam(java.lang.StringBuilder aParamstring, System.String aParamId, System.String aValue)
	{
	  // Appends one id=value pair followed by '&', so a string built this way always ends with a
	  // trailing '&'.
	  aParamstring.append(aParamId).append('=').append(aValue).append('&');
	}

	/**
	 * Creation		*/
	public CServer(System.String[] args)
		: base()
	{
	    this.pParamString	= null;
	    this.pConfig	= null;
	    this.pPrompt	= PROMPT;
	    this.pCommand	= null;
	    //
	    this.pTraceSrvMain	= null;
		this.pServerOk= false;
	    //
	  this.addLine(1, "CTraceServer.constructor : begin");
	  //
	  if(args.Length==0)
	    {throw new CServerException(1, "No Args !");}
	  //
	  this.pParamString= args[0];
	  //
	  this.addLine(1, "CTraceServer.constructor : args=[" + this.pParamString + "]");
		// Config parse failures are logged and rethrown, so main's catch reports them and no
		// server object is kept.
		try
		{
		  this.pConfig= new CServerConfig(this.pParamString);
		  this.addLine(1, "CTraceServer.constructor : config=[" + this.pConfig.toString() + "]");
		  //
		}
		catch(System.Exception e)
		{java.lang.Exception err= IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
		  // A null mapping means the throwable is not a java.lang.Exception, so it is rethrown
		  // unchanged without logging.
		  if(err == null)
		    {throw;}
		  //
		  this.addLine(1, "CTraceServer.constructor : ERR=[" + err.getMessage() + "]");
		  //
		  throw err;
		}
	}

	//**************************************************************
	// Actions metier

	private void init()
	{
	    //----
	    // Init cache
	  this.addLine(1, "CTraceServer.init : begin");
	    // init must run before monitor, because the state command and dispose use pTraceSrvMain.
	    this.pTraceSrvMain= new CTraceSrvMain_(null, this, SERVER_NAME, null, null, null);
	  //
	    int vPort= this.pConfig.getTracePort();
	  this.addLine(1, "CTraceServer.init : open port=[" + vPort + "]");
	    // A false return from open is only recorded here, so the console still starts and isOk
	    // reports false.
	    this.pServerOk= this.pTraceSrvMain.open(vPort);
	  //
	  this.addLine(1, "CTraceServer.init : init cache=[" + this.pTraceSrvMain.toString() + "]");
	}

	private void displayVers()
	{
	  int i;
	    //
	    this.addLine(1, "- Version [" + VERSION + "]");
	  i=0;
	  for(; i<(((CServer.CORRECTIONS)).Length); i++)
		{
			this.addLine(1, "  - [" + CORRECTIONS[i] + "]");
		}
	// The same method serves the vers command, hence the trailing prompt.
	this.addLineAndPrompt(1, "Vers Ok");
	}
	
	private void monitor()
	{
	    bool vCondMonitor= true;
	  this.addLine(1, "CTraceServer.monitor: begin");
	    //
	    this.addLineAndPrompt(1, "ready...");
	    // Each pass reads one line, dispatches on its first token, and lets the handler print its
	    // output and the prompt; only the quit branch clears vCondMonitor.
	    while(vCondMonitor)
	    {System.String vCmde;
	        try
	        {
	            vCmde= this.waitCommand();
	        }
	        catch(System.Exception er)
	        {java.lang.Exception err= IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(er, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
	            if(err == null)
	            {throw;}
		        this.addLineObj(this, 1,".monitor: [" + err.toString() + "]");
	            // A failure while waiting is logged with the class-name prefix and treated as
	            // quit, ending the loop instead of retrying.
	            vCmde= CMDE_QUIT;
	        }
	        //
	        StringTokenizer vSt= new StringTokenizer(vCmde);
	        if(vSt.hasMoreTokens())
	        {System.String vTok;
	            vTok= (System.String)vSt.nextElement();
	            if(vTok.Equals(CMDE_ARGS))
	            {
		            this.displayArgs();
	            }
	            else
	            if(vTok.Equals(CMDE_STATE))
	            {
		            this.displayState();
	            }
	            else
	            if(vTok.Equals(CMDE_HELP))
	            {
		            this.displayHelp();
	            }
	            else
	            if(vTok.Equals(CMDE_INFOS))
	            {
		            this.displayInfos();
	            }
	            else
	            if(vTok.Equals(CMDE_QUIT))
	            {
		            vCondMonitor= false;
	            }
	            else
	            if(vTok.Equals(CMDE_TEST))
	            {
		            this.sendtracetest();
	            }
	            else
	            if(vTok.Equals(CMDE_VERS))
	            {
		            this.displayVers();
	            }
	            else
	            {
		            this.displayHelp();
	            }
	        }
	        else
	        {
		        this.displayHelp();
	        }
	        //
	    }/* End of while */
	    //
	    this.addLine(1, "CTraceServer.monitor : end");
	}

	/**	*/
	private void dispose()
	{
	  this.addLine(1, "CTraceServer.dispose : begin");
	    //
	    if((this.pTraceSrvMain != null))
	    {
		    // The trace service is ended only when init got far enough to create it.
		    this.pTraceSrvMain.end();
	    }
	}

	//***********************************************
	//
	
	/**
     * Affichage des lignes de log
     * @param aGravite	Gravite du message		*/
	public virtual void addLine(int aGravite, System.String aString)
	{
	    //
		java.lang.System.@out.println(aString);
	}

	/**	*/
	[MethodImpl(MethodImplOptions.Synchronized)]
	public virtual void storeCommand(System.String aCommand)
	{
	    this.pCommand= aCommand;
	    // This wakes the monitor thread blocked in waitForCommand; the method is synchronized, so
	    // it holds the monitor that notify requires.
	    java.lang.Object.instancehelper_notify(this);
	}
	/// <summary>
	/// Resetting under the lock makes the cleared slot visible to the reader thread started right
	/// after it.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	private void setCommand(System.String aCommand)
	{
	    this.pCommand= aCommand;
	}
    [MethodImpl(MethodImplOptions.Synchronized)]
    private bool hasCommand()
    {
	    return(this.pCommand != null);
    }
    /// <summary>
    /// Must be called while holding this object's monitor, as waitCommand does; wait releases it so
    /// storeCommand can get in.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private void waitForCommand()
    	/*throws System.Exception*/
    	//
    {		java.lang.Object.instancehelper_wait(this);
    }
    //
    [MethodImpl(MethodImplOptions.Synchronized)]
    private System.String getCommand()
    {
	    return(this.pCommand);
    }

	/**
     * Affichage des lignes de log
     * @param aGravite	Gravite du message		*/
	public virtual void addLineAndPrompt(int aGravite, System.String aString)
	{
	    //
		if (0 < aString.Length)
	    {
		    // Empty text is skipped, so only the prompt appears.
		    this.addLine(1, aString);
	    }
	    //
		java.lang.System.@out.print(this.pPrompt);
	}

	/**	*/
	private System.String waitCommand()
	 /*throws System.Exception*/
	{
	    //
	    setCommand(null);
	    //
	    CServerCommandWaiter vCsw= new CServerCommandWaiter(this);
	    //
	    lock(this)
	    {
	    // The slot was cleared before the reader started, and the loop rechecks it: a line stored
	    // before this lock is taken is returned without waiting, and a wake-up with pCommand still
	    // null goes back to waiting.
	    while(!(hasCommand()))
	    {
		this.waitForCommand();
	    }
	    }
	      //
	      return(getCommand());
	}
	//***********************************************
	//
	
	/**
     * Affichage des lignes de log
     * @param aGravite	Gravite du message		*/
	public virtual void addLineObj(System.Object aObj, int aGravite, System.String aString)
	{
	    // Prefixes the message with the object's runtime class name and a tab, via traceFormat.
	    this.addLine(aGravite, this.traceFormat(aObj, aString));
	}

	private void displayArgs()
	{
	    //
	    this.addLineAndPrompt(1, this.buildDisplayArgs());
	}

	/**	*/
	private void displayState()
	{
	    //
	  java.lang.StringBuilder vStr= new java.lang.StringBuilder();
	    vStr.append(this.pTraceSrvMain.toString());
	    this.addLineAndPrompt(1, vStr.toString());
	}

	private void displayHelp()
	{
	  // Produces "- Valid commands:" and, on the next line,
	  // "help,args,state,infos,quit,test,vers".
	  java.lang.StringBuilder vStr= new java.lang.StringBuilder("- Valid commands:\n");
	    //
	    vStr.append(CMDE_HELP).append(',');
		vStr.append(CMDE_ARGS).append(',');
	    vStr.append(CMDE_STATE).append(',');
		vStr.append(CMDE_INFOS).append(',');
	    vStr.append(CMDE_QUIT).append(',');
	    vStr.append(CMDE_TEST).append(',');
	    vStr.append(CMDE_VERS);
	    //
	    this.addLineAndPrompt(1, vStr.toString());
	}

	private void displayInfos()
	{
	  java.lang.StringBuilder vInfo= new java.lang.StringBuilder();
	  vInfo.append("- System properties:\n");
	  vInfo.append(this.displaySystemProperty("file.separator", "\tFile separator, for example='/'"));
	  vInfo.append(this.displaySystemProperty("java.class.path", "\tJava classpath"));
	  vInfo.append(this.displaySystemProperty("java.class.version", "\tJava class version number"));
	  vInfo.append(this.displaySystemProperty("java.home", "\tJava installation directory"));
	  vInfo.append(this.displaySystemProperty("java.vendor", "\tJava vendor-specific string"));
	  vInfo.append(this.displaySystemProperty("java.vendor.url", "\tJava vendor URL"));
	  vInfo.append(this.displaySystemProperty("java.version", "\tJava version number"));
	  vInfo.append(this.displaySystemProperty("line.separator", "\tLine separator"));
	  vInfo.append(this.displaySystemProperty("os.arch", "\tOperating system architecture"));
	  vInfo.append(this.displaySystemProperty("os.name", "\tOperating system name"));
	  vInfo.append(this.displaySystemProperty("os.version", "\tOperating system version"));
	  vInfo.append(this.displaySystemProperty("path.separator", "\tPath separator, for example=':'"));
	  vInfo.append(this.displaySystemProperty("user.dir", "\tUser's current working directory"));
	  vInfo.append(this.displaySystemProperty("user.home", "\tUser home directory"));
	  vInfo.append(this.displaySystemProperty("user.name", "\tUser account name"));
	  //
	  this.addLineAndPrompt(1, vInfo.toString());
	}

	/**	*/
	private void sendtracetest()
	{
	    //
	    this.addLineAndPrompt(1, "test ok!");
	}

	/**	*/
	private System.String buildDisplayArgs()
	{
	  java.lang.StringBuilder vStr= new java.lang.StringBuilder();
	    //
	    vStr.append("- Arguments:\n");
	    if((this.pConfig != null))
	    {
		    // Every comma in the config's text becomes a newline, so comma-separated entries print
		    // one per line.
		    vStr.append(java.lang.String.instancehelper_replace(this.pConfig.toString(), ',', '\n'));
	    }
	    //
	    return(vStr.toString());
	}

	private System.String displaySystemProperty(System.String aProperty, System.String aComment)
	{
	  // Builds one line such as "  - os.name=[value]" followed by the tab-indented description and
	  // a newline.
	  java.lang.StringBuilder vResult= new java.lang.StringBuilder();
	    vResult.append("  - ");
	    vResult.append(aProperty);
	    vResult.append("=[");
	    // getProperty returns null for an unset property, which the builder appends as the text
	    // "null".
	    vResult.append(java.lang.System.getProperty(aProperty));
	    vResult.append("]");
	    vResult.append(aComment);
	    vResult.append('\n');
	    //
	    return(vResult.toString());
	}

	private System.String traceFormat(System.Object aObject, System.String aString)
	{
		// getName gives the fully qualified class name, so the result reads like
		// "package.CServer<TAB>message".
		return(java.lang.Object.instancehelper_getClass(aObject).getName() + "\t" + aString);
	}
	/**
	 */
	public static void main(System.String[] args)
	{
	    //
	    if(args.Length > 1)
	    {
		// With several arguments they are joined with '&' into args[0], e.g. {"a=1","b=2"} becomes
		// "a=1&b=2"; the constructor reads only args[0], so this keeps all of them.
		java.lang.StringBuilder vParamstring= new java.lang.StringBuilder();
		for(int i= 0; i<args.Length; i++)
		{
			if(0 < i)
			{
				vParamstring.append('&');
			}
			vParamstring.append(args[i]);
		}
		args[0]= vParamstring.toString();
	    //
	}
	    if(args.Length == 0)
	    {
		java.lang.StringBuilder vParam=  new java.lang.StringBuilder();
		// With no arguments a default string is built: port 1815 and both local outputs "on", each
		// pair ending in '&'.
		addOneParam(vParam, CServerConfig.PARAM_SERVER_PORT, "1815");
		addOneParam(vParam, CServerConfig.PARAM_SERVER_LOCAL_SYSOUT, "on");
		addOneParam(vParam, CServerConfig.PARAM_SERVER_LOCAL_FILE, "on");
		args= new System.String[1];
		args[0]= vParam.toString();
	}
		//
		CServer vServer= null;
		// Startup order matters: the constructor parses the config, init opens the port, then the
		// version banner prints and the command loop runs.
		try
		{
		    java.lang.System.@out.println("CTraceServer.main : begin");
		    //
		    vServer= new CServer(args);
		    vServer.init();
		    //
		    vServer.displayVers();
		    //
		    vServer.monitor();
		}catch(System.Exception er)
		{
		    java.lang.Exception err= IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(er, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
		    if(err == null)
		    {
		    	throw;
		    }
		    java.lang.System.@out.println("CTraceServer.main : EXCEPTION:");
		    err.printStackTrace();
		}
		finally
		{
		    // vServer is still null only when the constructor threw, so dispose is skipped in that
		    // case.
		    if((vServer != null))
		    {
		    	vServer.dispose();
		    }
		    vServer= null;
		    java.lang.System.@out.println("CTraceServer.main : end");
		}
		//
		java.lang.System.exit(1);
	}
	
	//___________________________________________________
	// Listener sur ouverture/fermeture d'un sous canal de sortie (fichier)
	public virtual void listenOpenMergerFile(CTraceMergerFile_ aTraceMergerFile, bool aOpen)
	{
	}
	
	/** Arrêt du serveur
	**/
	public virtual void stopService()
	{
	    //
		this.addLine(1, "Receive \"stopService\" command !");
		//
		this.storeCommand(CMDE_QUIT);
	}

	//___________________________________________________
	public virtual bool isOk()
	{
		return(this.pServerOk);
	}
}

/// <summary>
/// Each instance reads one line from standard input and hands it to the server; waitCommand creates
/// a new one for every command.
/// </summary>
public class CServerCommandWaiter : java.lang.Thread
{
   private CServer pServer;
   /// <summary>
   /// Shared by all instances, so input already buffered by one read is still there for the next
   /// thread's read.
   /// </summary>
   private static readonly BufferedReader pReader = new BufferedReader(new InputStreamReader(java.lang.System.@in));

	/**
	 */
	public CServerCommandWaiter(CServer aServer)
		: base()
	{
		this.pServer = aServer;
		// The thread starts from inside the constructor, so creating the object is enough to begin
		// reading.
		this.startWaitCommand();
	}

	/**
	 */
	private void startWaitCommand()
	{
		try
		{
			// Priority 4 is one step below Java's normal thread priority of 5.
			this.setPriority(4);
			this.start();
		}
		catch (System.Exception ex)
		{
			java.lang.Exception err = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
			if (err == null)
			{
				throw;
			}
		}
	}

	/**	*/
	public override void run()
	{
		BufferedReader bufferedReader = pReader;
		try
		{
			// readLine blocks until a full line or end of input and returns the line without its
			// terminator.
			this.pServer.storeCommand(bufferedReader.readLine());
		}
		catch (System.Exception ex)
		{
			java.lang.Exception err = IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, IKVM.Runtime.ByteCodeHelper.MapFlags.None);
			if (err == null)
			{
				throw;
			}
			// On a read failure a null is stored, which wakes the monitor without setting a
			// command.
			this.pServer.storeCommand(null);
		}
		bufferedReader = null;
	}
}

}
