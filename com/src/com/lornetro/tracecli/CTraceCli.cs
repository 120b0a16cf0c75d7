namespace com.lornetro.tracecli {
using System;
using System.Runtime;
using StringBuilder = global::java.lang.StringBuilder;
public class CTraceCli : global::java.lang.Object, com.lornetro.tracecli.ITracer
{
    public const String TRACE_VERSION = "20021113";

    public const String TRACE_ON = "on";
    public const String TRACE_OFF = "off";
    public const String DEFAULT_SERVER = "localhost";

    public const int DEFAULT_PORT = 1515;

    /// [UP]<summary>
    /// identifiant de demande d'information, retourne l'Id du client </summary>
    /// <seealso cref= CTraceCli#getClientName()  </seealso>
    public const int INFO_ID = 1;
    /// [UP]<summary>
    /// identifiant de demande d'information, retourne si il y a des fichiers de trace ouverts </summary>
    /// <seealso cref= CTraceCli#hasConnOpened() </seealso>
    public const int INFO_OPEN = 2;
    /// [UP]<summary>
    /// identifiant de demande d'information, retourne le nom de la machine de la connexion par defaut </summary>
    /// <seealso cref= CTraceCli#getDefaultHost() </seealso>
    public const int INFO_DEFAULT_HOST = 3;
    /// [UP]<summary>
    /// identifiant de demande d'information, retourne le nom du port de la connexion par defaut </summary>
    /// <seealso cref= CTraceCli#getDefaultPort() </seealso>
    public const int INFO_DEFAULT_PORT = 4;
    /// [UP]<summary>
    /// identifiant de demande d'information, retourne le nombre de connexions </summary>
    /// <seealso cref= CTraceCli#getNbConns() </seealso>
    public const int INFO_NB_CONNS = 5;
    /// [UP]<summary>
    /// identifiant de demande d'information, retourne le nombre de canaux </summary>
    /// <seealso cref= CTraceCli#getNbChanels() </seealso>
    public const int INFO_NB_CHANELS = 6;

    public const String MERGER_VIEW = "VIEW";
    public const String MERGER_FILE = "FILE";
    public const int CANAL_UNKNOWN = 0;

    public const char CANAL_PREFIX_SEPARATOR = '_';

    /// [UP]<summary>
    /// nombre de requete de synchronisation du temps </summary>
    public const int NB_ASK_TIME_REF = 10;

    public const int TIMEOUT_SOCKET = 500;

    public const char TRACE_PROTOCOLE_DELIM = '|';

    public const char TRACE_LINE_DELIM = '\u00a7';
    public const char TRACE_CR_DELIM = '\u00a3';
    public const char TRACE_TEXT_DELIM = '>';
    public const char TRACE_TIME_DELIM = ':';
    public const char TRACE_MILL_DELIM = '~';
    public const char TRACE_OBJ_FLAG = '\u00a8';
    public const String TRACE_OBJ_DELIM = "^^";
    public const String TRACE_EXCEPTION_LIB = "ERROR\n";

    public const char TRACE_INSTANCE_DELIM = ':';

    public const char TRACE_QUIT = 'Q';
    public const char TRACE_OPEN = 'O';
    public const char TRACE_ADDTEXT = 'T';
    public const char TRACE_ADDLINE = 'L';
    public const char TRACE_ADDTRAME = 'B';
    public const char TRACE_NEWLINE = 'N';
    public const char TRACE_CLOSE = 'C';
    public const char TRACE_TIME = 'I';
    public const char TRACE_TIMEINFOS = 'F';
    public const char TRACE_TEST = 'Z';
    public const char TRACE_FROM = 'R';
    /// [UP]<summary>
    /// avertissement passage de parametres </summary>
    public const char TRACE_PARAMETERS = 'P';

    public const int TRACE_RED_D = 0;
    public const int TRACE_GREEN_D = 1;
    public const int TRACE_BLUE_D = 2;
    public const int TRACE_VIN = 3;
    public const int TRACE_BLUE_V = 4;
    public const int TRACE_BROWN = 5;
    public const int TRACE_GREY = 6;
    public const int TRACE_RED = 7;
    public const int TRACE_GREEN = 8;
    public const int TRACE_BLUE = 9;
    public const int TRACE_ROSE = 10;
    public const int TRACE_BLUE_L = 11;
    public const int TRACE_YELLO = 12;
    public const int TRACE_GREY_L = 13;
    public const int TRACE_WHITE = 14;
    public const int TRACE_BLACK = 15;
    public const int TRACE_MAX_COLOR = 16;

    internal const int INFOS_TEXT = 1;
    internal const int INFOS_HTML = 2;

    private String pClientName;

    private String pInstanceId;

    private CTraceCliConns pConns;
    private CTraceCliChanels pChanels;

    private bool pTraceOn;

    private bool pHasDefaultConn;
    private String pDefaultHost;
    private int pDefaultPort;

    private CTraceCliChanel pDefaultCanal;
    /// [UP]<summary>
    /// Tracer local écrivant directement dans sun fichier
    /// si le fichier est ouvert </summary>
    private CTracerLocal pLocalTracer;

    private CTraceBuffers pTraceBuffers;
    /// [UP]<summary>
    /// timer pour mesurer le temps net de traitement de TraceCli </summary>
    private ITraceTimer pTimer;

    private global::java.util.Hashtable pModuleFilters;
    private int pDefaultLevel;
    internal const int INFO_CNXS = 1;
    internal const int INFO_CHANELS = 2;
    internal const int INFO_MODULES = 4;

    private bool pTimerOn;

    /// [UP]<summary>
    /// ferme tous les canaux, voir<seealso cref= #destroyChanel(String) </seealso>
    /// voir<seealso cref= #destroyChanel(CTraceCliChanel) </seealso>
    /// voir<seealso cref= #destroyAllChanels() </seealso>
    /// </summary>
    public virtual void  closeAllChanels()
    {
        global::java.util.Enumeration lElements = pChanels.elements();
        for (; lElements.hasMoreElements(); )
        {
            CTraceCliChanel lC = (CTraceCliChanel) lElements.nextElement();
            lC.closeCanal();
        }
    }

    /// [UP]<summary>
    /// </summary>
    /// <param name="aClientName"> </param>
    /// <param name="aTraceOn"> </param>
    /// <param name="aDefaultHost"> </param>
    /// <param name="aDefaultPort"> </param>
    public CTraceCli(String aClientName, bool aTraceOn, String aDefaultHost, int aDefaultPort) : base()
    {
        // Fields get neutral values first; the calls below then set them in order.
        pInstanceId = null;
        pTraceOn = false;
        pHasDefaultConn = false;
        pDefaultHost = null;
        pDefaultPort = 0;
        pDefaultCanal = null;
        pTimer = null;
        pModuleFilters = new global::java.util.Hashtable();
        pDefaultLevel = 0;
        pTimerOn = false;
        pClientName = aClientName;
        setTraceOn(aTraceOn);
        // The local tracer must exist before the buffer pool, which is built on it.
        pLocalTracer = new CTracerLocal(aClientName);
        pTraceBuffers = new CTraceBuffers(pLocalTracer);
        pTimer = new CTraceTimer();
        // Connections and channels are created before setDefaultConn, which calls hasConnOpened
        // and so reads pConns.
        pConns = new CTraceCliConns(this);
        pChanels = new CTraceCliChanels(this);
        // No connection is opened here; the default one is opened by the first newChanel call made
        // while tracing is on.
        setDefaultConn(aDefaultHost, aDefaultPort);
    }

    /// <summary>
    /// Same, with aDefaultLevel as the level of the channels.
    /// </summary>
    public CTraceCli(String aClientName, bool aTraceOn, String aDefaultHost, int aDefaultPort, int aDefaultLevel) : this(aClientName, aTraceOn, aDefaultHost, aDefaultPort)
    {
        setDefaultLevel(aDefaultLevel);
    }

    /// [UP]<summary>
    /// Donne des infos sur le TraceCli en tout petit ! </summary>
    /// <returns> String </returns>
    public virtual String toStringDescr()
    {
        // Presentation 1 is INFOS_TEXT and content 1 is INFO_CNXS, so this short form lists the
        // base fields plus connections only.
        return toInfos(1, 1);
    }

    /// [UP]<summary>
    /// cr?e un nouveau canal, voir<seealso cref= #newChanel(String)  </seealso>
    /// voir<seealso cref= #newChanel(String,int)  </seealso>
    /// voir<seealso cref= CTraceCli#newChanel(String) </seealso>
    /// </summary>
    /// <param name="aCanalOpen"> </param>
    /// <param name="aCanalName"> </param>
    /// <param name="aLevel">
    /// @return </param>
    public virtual CTraceCliChanel newChanel(bool aCanalOpen, String aCanalName, int aLevel)
    {
        int lCanalOpen = aCanalOpen ? 1 : 0;
        if (isLocalTraceFileOn() == true)
        {
            CTraceBuffer lTraceBuffer = popTraceBuffer();
            lTraceBuffer.appendMethodName("newChanel");
            lTraceBuffer.appendDescr("CanalOpen", lCanalOpen != 0);
            lTraceBuffer.appendDescr("CanalName", aCanalName);
            lTraceBuffer.appendDescr("Level", aLevel);
            lTraceBuffer.appendDescr("ClientName", getClientId());
            if (hasInstanceId() == true)
            {
                lTraceBuffer.appendDescr("InstanceId", pInstanceId);
            }
            lTraceBuffer.appendDescr("ClientOn", isTraceOn());
            getLocalTracer().trace(this, 9, lTraceBuffer);
            pushTraceBuffer(lTraceBuffer);
        }
        // From here on the channel itself is created or updated; the block above only logs the
        // call to the local file at level 9 and leaves state unchanged.
        CTraceCliChanel lC = null;
        // With tracing off the channel is still created and registered but never opened, so no
        // open message is sent to any server.
        if (isTraceOn() == false)
            lCanalOpen = 0;
        // A name already registered only gets its level replaced; the channel is not reopened,
        // does not become default and sends no open message.
        lC = (CTraceCliChanel) pChanels.get(aCanalName);
        if (lC != null)
        {
            lC.setLevel(aLevel);
        }
        else
        {
            // The default connection is opened before the channel is built so that the open
            // message below has a server to go to. With tracing off no connection is attempted.
            if (isTraceOn() == true)
            {
                openDefaultConn();
            }
            lC = new CTraceCliChanel(this, aCanalName, aLevel);
            pChanels.put(aCanalName, lC);
            // The first channel ever created becomes the default channel that every trace overload
            // of this class forwards to; later channels never replace it here.
            if (pDefaultCanal == null)
            {
                pDefaultCanal = lC;
            }
            // on emet le message d'ouverture seuleument si l'on a pas relu
            // un fichier de configuration
            if (lCanalOpen == 1)
            {
                // The channel is opened before the open message is traced on it, so the message is
                // sent through an open channel at level 0.
                lC.openCanal();
                CTraceBuffer cICB = popTraceBuffer();
                cICB.appendMethodName("newChanel");
                cICB.appendDescr("CanalOpen", lCanalOpen != 0);
                cICB.appendDescr("CanalName", aCanalName);
                cICB.appendDescr("Level", aLevel);
                cICB.appendDescr("ClientName", getClientId());
                if (hasInstanceId() == true)
                {
                    cICB.appendDescr("InstanceId", pInstanceId);
                }
                lC.trace(this, 0, cICB);
                // Every buffer taken by popTraceBuffer is given back with pushTraceBuffer once
                // used, in both branches of this method.
                pushTraceBuffer(cICB);
            }
        }

        return lC;
    }

    /// [UP]<summary>
    /// detruit tous les canaux, voir<seealso cref= #destroyChanel(String) </seealso>
    /// voir<seealso cref= #destroyChanel(CTraceCliChanel) </seealso>
    /// voir<seealso cref= #closeAllChanels() </seealso>
    /// </summary>
    public virtual void  destroyAllChanels()
    {
        global::java.util.Enumeration lElements = pChanels.elements();
        for (; lElements.hasMoreElements(); )
        {
            CTraceCliChanel lC = (CTraceCliChanel) lElements.nextElement();
            destroyChanel(lC);
        }
    }

    /// [UP]<summary>
    /// cf infos dans CTraceCliChanel.setLocalTraceFileOn </summary>
    /// <param name="aTraceFileOn"> </param>
    public virtual void  setLocalTraceFileOn(bool aTraceFileOn)
    {
        int lTraceFileOn = aTraceFileOn ? 1 : 0;
        // This only switches the local tracer; connections and channels are not touched.
        pLocalTracer.setTraceFileOn(lTraceFileOn != 0);
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> si le fichier de trace est ouvert </returns>
    public virtual bool isLocalTraceFileOn()
    {
        return pLocalTracer.isTraceFileOn();
    }

    /// [UP]<summary>
    /// retourne le canal, voir<seealso cref= #newChanel(String) </seealso>
    /// </summary>
    /// <param name="aCanalName">
    /// @return </param>
    public virtual CTraceCliChanel getChanel(String aCanalName)
    {
        return (CTraceCliChanel) pChanels.get(aCanalName);
    }

    /// [UP]<summary>
    /// Donne des infos sur le TraceCli en grand ! </summary>
    /// <returns> String </returns>
    public virtual String toStringDescrFull()
    {
        // Content 7 sets all three bits and is also the one value that adds the local trace file
        // path.
        return toInfos(1, 7);
    }

    /// [UP]<summary>
    /// returns the default trace channel
    /// the canal must no be null!
    /// </summary>
    /// <returns> canal utilis? par defaut, null si aucune connexion ou aucun canal </returns>
    public virtual CTraceCliChanel getDefaultChanel()
    {
        // A default channel counts only while at least one connection is open; a registered
        // channel with no connection still yields null.
        if (hasDefaultChanel() == true)
            return pDefaultCanal;
        else
        {
            // The message goes to the local tracer only when no channel was ever made default, not
            // when connections are missing.
            if (pDefaultCanal == null)
            {
                pLocalTracer.trace(this, 9, ".addTextInChanel: no default canal !");
            }
            return null;
        }
    }

    /// [UP]<summary>
    /// Donne des infos sur le TraceCli et les modules en long ! </summary>
    /// <returns> String </returns>
    public virtual String toStringDescrWithModules()
    {
        // Content 5 is INFO_CNXS plus INFO_MODULES; channels are left out.
        return toInfos(1, 5);
    }

    /// [UP]<summary>
    /// retourne le canal par defaut, necessaire pour l'implementation
    /// de l'interface ITracer
    /// </summary>
    /// <returns> le canal de trace par default </returns>
    /// <seealso cref= com.lornetro.tracecli.ITracer </seealso>
    public virtual ITracer getDefaultTracer()
    {
        return getDefaultChanel();
    }

    /// [UP]<summary>
    /// cf MFApplication infos
    /// </summary>
    /// <param name="aTraceOn"> </param>
    /// <seealso cref= #isTraceOn() </seealso>
    public virtual void  setTraceOn(bool aTraceOn)
    {
        int lTraceOn = aTraceOn ? 1 : 0;
        pTraceOn = (lTraceOn != 0);
    }

    /// [UP]<summary>
    /// initialise la connexion par defaut, voir<seealso cref= #isTheDefaultConn(String, int) </seealso>
    /// </summary>
    /// <param name="aDefaultHost"> </param>
    /// <param name="aDefaultPort"> </param>
    public virtual void  setDefaultConn(String aDefaultHost, int aDefaultPort)
    {
        // The default server can only be changed while no connection exists; once one is open the
        // call is ignored.
        if (hasConnOpened() == false)
        {
            // A null host or a port of 0 or less means no default connection. The previous host
            // and port are kept in that case, but openDefaultConn and closeDefaultConn no longer
            // use them.
            pHasDefaultConn = ((aDefaultHost != null) && (aDefaultPort > 0)) ? true : false;
            if (pHasDefaultConn)
            {
                pDefaultHost = aDefaultHost;
                pDefaultPort = aDefaultPort;
            }
        }
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> si il existe au moins une connexion </returns>
    public virtual bool hasConnOpened()
    {
        return (pConns.isEmpty() == false);
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> si il existe une connexion ET un canal par defaut </returns>
    public virtual bool hasDefaultChanel()
    {
        return (hasConnOpened() == true && pDefaultCanal != null);
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> le nom client </returns>
    public virtual String getClientName()
    {
        // With an instance id the name is client name, ':' and instance id, for example client
        // "app" with instance "2" gives "app:2".
        if (hasInstanceId() == false)
            return pClientName;
        else
        {
            StringBuilder lSB = new StringBuilder();
            lSB.append(pClientName).append(TRACE_INSTANCE_DELIM).append(pInstanceId);
            return lSB.toString();
        }
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> le Host de la connexion par defaut </returns>
    public virtual String getDefaultHost()
    {
        return pDefaultHost;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> le port de la connexion par défault </returns>
    public virtual int getDefaultPort()
    {
        return pDefaultPort;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> le nombre de connexions </returns>
    public virtual int getNbConns()
    {
        return pConns.size();
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> le nombre de canaux </returns>
    public virtual int getNbChanels()
    {
        return pChanels.size();
    }

    /// [UP]<summary>
    /// Retourne des informations concernant le traceCli.
    /// Les informations sont enumérées dans le constantes suivantes :<br>
    /// </summary>
    /// <seealso cref= #INFO_ID </seealso>
    /// <seealso cref= #INFO_OPEN </seealso>
    /// <seealso cref= #INFO_DEFAULT_HOST </seealso>
    /// <seealso cref= #INFO_DEFAULT_PORT </seealso>
    /// <seealso cref= #INFO_NB_CONNS </seealso>
    /// <seealso cref= #INFO_NB_CHANELS </seealso>
    /// <param name="aInfoId">
    /// @return </param>
    public virtual String getInfo(int aInfoId)
    {
        // An id outside INFO_ID to INFO_NB_CHANELS returns null.
        switch (aInfoId)
        {
            case INFO_ID:
                return getClientName();
            case INFO_OPEN:
                return global::java.lang.String.valueOf(hasConnOpened());
            case INFO_DEFAULT_HOST:
                return getDefaultHost();
            case INFO_DEFAULT_PORT:
                return Convert.ToString(getDefaultPort());
            case INFO_NB_CONNS:
                return Convert.ToString(getNbConns());
            case INFO_NB_CHANELS:
                return Convert.ToString(getNbChanels());
        }
        return null;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> si il y a un instanceId </returns>
    public virtual bool hasInstanceId()
    {
        return ((pInstanceId == null) ? false : true);
    }

    /// [UP]<summary>
    /// cr?e une connexion sur le serveur sp?cifi?s, voir<seealso cref= #addOneConn(CTraceCliConn) </seealso>
    /// </summary>
    /// <param name="aHost"> </param>
    /// <param name="aPort"> </param>
    public virtual void  addOneConn(String aHost, int aPort)
    {
        pConns.addOneConn(aHost, aPort);
    }

    /// [UP]<summary>
    /// cf infos dans setLocalTraceFileOn(boolean)
    /// </summary>
    public virtual void  setLocalTraceFileOff()
    {
        setLocalTraceFileOn(false);
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> une CTraceBuffer </returns>
    public virtual CTraceBuffer popTraceBuffer()
    {
        return pTraceBuffers.popTraceBuffer();
    }

    /// [UP]<summary>
    /// <b>Methode appell?e automatiquement lors du trace !
    /// </summary>
    /// <returns> l'id client </returns>
    public virtual String getClientId()
    {
        // Unlike getClientName, this always returns the bare client name without the instance id.
        return pClientName;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> si le client est en trace </returns>
    /// <seealso cref= #setTraceOn(boolean) </seealso>
    public virtual bool isTraceOn()
    {
        return pTraceOn;
    }

    internal virtual ITracer getLocalTracer()
    {
        return pLocalTracer;
    }

    /// [UP]<summary>
    /// recupere le CTraceBuffer, voir<seealso cref= #popTraceBuffer() </seealso>
    /// <b>A tous moment de votre programme, <u>Pensez a recuperer<br>
    /// * votre TraceBuffer{@link com.lornetro.tracecli.CTraceBuffer}
    /// </summary>
    /// <param name="aTraceBuffer"> </param>
    public virtual void  pushTraceBuffer(CTraceBuffer aTraceBuffer)
    {
        pTraceBuffers.pushTraceBuffer(aTraceBuffer);
    }

    /// [UP]<summary>
    /// cree la connexion par defaut
    /// </summary>
    /// <seealso cref= #closeDefaultConn() </seealso>
    /// <seealso cref= #isTheDefaultConn(String, int) </seealso>
    /// <seealso cref= #addOneConn(CTraceCliConn) </seealso>
    public virtual void  openDefaultConn()
    {
        // Without a valid default host and port this does nothing and no connection is made.
        if (pHasDefaultConn == true)
        {
            addOneConn(pDefaultHost, pDefaultPort);
        }
    }

    /// [UP]<summary>
    /// detruit le canal, voir<seealso cref= #destroyChanel(String) </seealso>
    /// </summary>
    /// <param name="aCanal"> </param>
    public virtual void  destroyChanel(CTraceCliChanel aCanal)
    {
        if (aCanal != null)
        {
            aCanal.closeCanal();
            // The channel is closed before it leaves the table, so it is never left open and
            // unreachable by name.
            pChanels.remove(aCanal.getCanalName());
            // si il n'y a plus de canal par defaut occu® par pDefaultCanal
            // on prend le prochain canal !
            if (pDefaultCanal == null || pChanels.contains(pDefaultCanal) == false)
            {
                pDefaultCanal = null;
                if (pChanels.size() > 0)
                    pDefaultCanal = (CTraceCliChanel) pChanels.elements().nextElement();
            }
            // Removing the last channel closes every connection, which in turn switches the local
            // trace file off.
            if (pChanels.size() == 0)
            {
                closeAllConns();
            }
        }
    }

    /// [UP]<summary>
    /// stop toutes les connexions, voir<seealso cref= #setLocalTraceFileOff() </seealso>
    /// voir<seealso cref= #closeDefaultConn() </seealso>
    /// </summary>
    internal virtual void  closeAllConns()
    {
        // Nothing happens when no connection exists, so the local trace file stays as it is in
        // that case.
        if (hasConnOpened() == true)
        {
            pConns.closeAllConns();
            // Closing the connections also switches off the local trace file.
            setLocalTraceFileOff();
        }
    }

    /// [UP]<summary>
    /// </summary>
    /// <param name="aLine">
    /// @return </param>
    internal static StringBuilder addInfoInHtmlLine(StringBuilder aLine, String aLib, String aValue)
    {
        aLine.append("<li>").append(infoToString(aLib, aValue)).append("</li>");
        return aLine;
    }

    /// [UP]<summary>
    /// </summary>
    /// <param name="aLine">
    /// @return </param>
    internal static StringBuilder addInfoInTextLine(StringBuilder aLine, String aLib, String aValue)
    {
        // Text entries are separated by a leading space and a trailing comma, for example "
        // TraceOn=[true],".
        aLine.append(' ').append(infoToString(aLib, aValue)).append(',');
        return aLine;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> le resultat du toString </returns>
    internal static String infoToString(String aLib, String aValue)
    {
        StringBuilder lSB = new StringBuilder();
        // Produces label=[value], for example "TraceOn=[true]"; a null value is appended as
        // "null".
        lSB.append(aLib).append("=[").append(aValue).append(']');
        return lSB.toString();
    }

    /// [UP]<summary>
    /// Retourne les informations a afficher sur le traceCli.
    /// Les informations sont enumérées dans le constantes suivantes :<br>
    /// </summary>
    private String toInfos(int aPresentation, int aContent)
    {
        StringBuilder lSB = new StringBuilder(512);
        // Content is a bit mask: INFO_CNXS (1) adds connections, INFO_CHANELS (2) channels and
        // INFO_MODULES (4) module filters. Only the exact value 7 also adds the local trace file
        // path, so 3 or 5 never show it.
        int lWithDebug = (aContent == 7) ? 1 : 0;
        if (aPresentation == INFOS_HTML)
        {
            lSB.append("<ul>");
        }
        addInfoInLine(lSB, aPresentation, "TraceOn", global::java.lang.String.valueOf(isTraceOn()));
        addInfoInLine(lSB, aPresentation, "ClientName", getClientName());
        addInfoInLine(lSB, aPresentation, "DefaultHost", pDefaultHost);
        addInfoInLine(lSB, aPresentation, "DefaultPort", Convert.ToString(pDefaultPort));
        addInfoInLine(lSB, aPresentation, "HasConnOpened", global::java.lang.String.valueOf(hasConnOpened()));
        if (lWithDebug != 0)
        {
            addInfoInLine(lSB, aPresentation, "LocalTraceFilePath", pLocalTracer.getTraceFilePath());
        }
        if ((aContent & INFO_CNXS) != 0)
        {
            pConns.addInfos(lSB, aPresentation);
        }
        if ((aContent & INFO_CHANELS) != 0)
        {
            pChanels.addInfos(lSB, aPresentation);
        }
        if ((aContent & INFO_MODULES) != 0)
        {
            addModulesInInfos(lSB, aPresentation);
        }
        if (aPresentation == INFOS_HTML)
        {
            lSB.append("</ul>");
        }
        return lSB.toString();
    }

    /// [UP]<summary>
    /// </summary>
    internal static StringBuilder addInfoInLine(StringBuilder aLine, int aKind, String aLib, String aValue)
    {
        // Any kind other than INFOS_HTML, including INFOS_TEXT, produces the text form.
        return (aKind == INFOS_HTML) ? addInfoInHtmlLine(aLine, aLib, aValue) : addInfoInTextLine(aLine, aLib, aValue);
    }

    /// [UP]<summary>
    /// </summary>
    private StringBuilder addModulesInInfos(StringBuilder aText, int aPresentation)
    {
        addInfoInLine(aText, aPresentation, "NbModules", Convert.ToString(pModuleFilters.size()));
        global::java.util.Enumeration lEModuleNames = pModuleFilters.keys();
        int lIndice = 0;
        for (; lEModuleNames.hasMoreElements(); )
        {
            lIndice++;
            String lModeName = (String) lEModuleNames.nextElement();
            global::java.lang.Boolean lB = (global::java.lang.Boolean) pModuleFilters.get(lModeName);
            if (aPresentation == INFOS_HTML)
            {
                aText.append("<li>");
            }
            // The module index counts from 1 in enumeration order, for example "Module
            // (1)[net]:[false]".
            aText.append("Module (").append(lIndice).append(")[").append(lModeName).append(']').append(":[").append((object) lB).append(']');
            if (aPresentation == INFOS_HTML)
            {
                aText.append("</li>");
            }
        }
        return aText;
    }

    /// [UP]<summary>
    /// merge<seealso cref= ITracer#trace(Object, String, Exception)  </seealso>
    /// au canal par defaut
    /// <em>Cette m?thode est une sp?cificit? des <u>canaux</em></u> </summary>
    public virtual void  trace(Object aObj, String aS, Exception e)
    {
        CTraceCliChanel lC = getDefaultChanel();
        if (lC != null)
        {
            lC.trace(aObj, aS, e);
        }
    }

    /// [UP]<summary>
    /// <b>C'est elle qui onr permet de changer l'instanciation obtenu merge avec le trace
    /// merger (fichier ou console).<br>
    /// <em>Cette m?thode est utilis? lors de l'acc?s au merger (pour le client,
    /// et le server
    /// </summary>
    /// <param name="aInstanceId"> </param>
    public virtual void  setInstanceId(String aInstanceId)
    {
        pInstanceId = aInstanceId;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> l'id de l'instance s'il existe </returns>
    public virtual String getInstanceId()
    {
        return pInstanceId;
    }

    /// [UP]<summary>
    /// cf infos dans CTraceCliChanel.setLocalTraceFileOn </summary>
    public virtual void  setLocalTraceFileOn()
    {
        setLocalTraceFileOn(true);
    }

    /// [UP]<summary>
    /// ajoute un filtre sur un module.
    /// </summary>
    /// <param name="aModuleName"> nom du module </param>
    /// <param name="aFilter"> valeur du filtre pour ce module </param>
    public virtual void  setModuleFilter(String aModuleName, bool aFilter)
    {
        int lFilter = aFilter ? 1 : 0;
        // A second call for the same module name replaces the earlier value.
        pModuleFilters.put(aModuleName, new global::java.lang.Boolean(lFilter != 0));
    }

    /// [UP]<summary>
    /// cf MFApplication infos
    /// </summary>
    /// <seealso cref= #isTraceOn() </seealso>
    public virtual void  setTraceOn()
    {
        setTraceOn(true);
    }

    /// [UP]<summary>
    /// cf MFApplication infos
    /// </summary>
    /// <seealso cref= #isTraceOn() </seealso>
    public virtual void  setTraceOff()
    {
        setTraceOn(false);
    }

    /// [UP]<summary>
    /// active un timer pour blanacer le temps rendu ? chasue trace client
    /// </summary>
    /// <param name="aTimer"> </param>
    public virtual void  setTraceTimer(ITraceTimer aTimer)
    {
        // Replacing the timer while pTimerOn is true leaves pTimerOn set, so the new timer is
        // stopped by the next stopTimer without having been started.
        pTimer = aTimer;
    }

    /// [UP]<summary>
    /// Retourne un tableau destring repr?sentant chaque info
    /// </summary>
    /// <param name="aInfoIds">
    /// @return </param>
    public virtual String[] getInfos(int[] aInfoIds)
    {
        // A null array gives an empty result rather than an error; each unknown id yields a null
        // entry.
        int lNb = 0;
        if (aInfoIds != null)
            lNb = aInfoIds.Length;

        String[] lRes = new String[lNb];
        for (int lIdInfo = 0; lIdInfo < lNb; lIdInfo++)
        {
            int lInfoId = aInfoIds[lIdInfo];
            lRes[lIdInfo] = getInfo(lInfoId);
        }
        return lRes;
    }

    /// [UP]<summary>
    /// thru DefaultCanal </summary>
    /// <seealso cref= com.lornetro.tracecli.CTraceCliChanel#getLevel() </seealso>
    /// <seealso cref= com.lornetro.tracecli.ITracer#getLevel() </seealso>
    /// <returns> le level du canal principal ou pDefaultLevel si pas de canal </returns>
    public virtual int getLevel()
    {
        // Without an open connection the level comes from pDefaultLevel even if a default channel
        // exists.
        if (hasConnOpened() && pDefaultCanal != null)
        {
            return pDefaultCanal.getLevel();
        }
        return pDefaultLevel;
    }

    /// [UP]<summary>
    /// memorise le level par defaut et l'applique a tous les canaux
    /// </summary>
    /// <param name="aDefaultLevel"> </param>
    public virtual void  setDefaultLevel(int aDefaultLevel)
    {
        // The level is kept for the no channel case and also copied onto every existing channel.
        pDefaultLevel = aDefaultLevel;
        global::java.util.Enumeration lES = pChanels.elements();
        for (; lES.hasMoreElements(); )
        {
            CTraceCliChanel lCanal = (CTraceCliChanel) lES.nextElement();
            lCanal.setLevel(aDefaultLevel);
        }
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> the local trace file path (getTraceFilePath of pLocalTracer) </returns>
    public virtual String getLocalTraceFilePath()
    {
        // Returns an empty string rather than the path while the local trace file is off.
        return (isLocalTraceFileOn() == false) ? "" : pLocalTracer.getTraceFilePath();
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> true si la connexion passée en paramètre est la connexion par défaut </returns>
    public virtual bool isTheDefaultConn(String aHost, int aPort)
    {
        // The host comparison ignores case and the port must match exactly, so "LOCALHOST" and
        // "localhost" on 1515 count as the default.
        return (global::java.lang.String.instancehelper_equalsIgnoreCase(pDefaultHost, aHost) && pDefaultPort == aPort) ? true : false;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> les connexions </returns>
    public virtual CTraceCliConns getConns()
    {
        return pConns;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> la liste des connexions </returns>
    public virtual global::java.util.ArrayList getConnsList()
    {
        global::java.util.ArrayList lArrayList = new global::java.util.ArrayList();
        global::java.util.Enumeration lElements = pConns.elements();
        for (; lElements.hasMoreElements(); )
        {
            lArrayList.add((CTraceCliConn) lElements.nextElement());
        }
        return lArrayList;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> la connexion par defaut est occupée </returns>
    public virtual bool hasDefaultConnOpened()
    {
        // Requires a valid default host and port in addition to the open connection.
        return (pHasDefaultConn && pConns.hasDefaultConnOpened(pDefaultHost, pDefaultPort)) ? true : false;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> les channels </returns>
    public virtual global::java.util.Hashtable getChanels()
    {
        return pChanels;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> la liste des channels </returns>
    public virtual global::java.util.ArrayList getChanelsList()
    {
        global::java.util.ArrayList lArrayList = new global::java.util.ArrayList();
        global::java.util.Enumeration lElements = pChanels.elements();
        for (; lElements.hasMoreElements(); )
        {
            lArrayList.add((CTraceCliChanel) lElements.nextElement());
        }
        return lArrayList;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> true </returns>
    public virtual bool hasTraceCli()
    {
        return true;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> this </returns>
    public virtual CTraceCli getTraceCli()
    {
        return this;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> true if a channel canalName has been defined </returns>
    public virtual bool hasChanel(String aCanalName)
    {
        return pChanels.containsKey(aCanalName);
    }

    /// [UP]<summary>
    /// </summary>
    /// <param name="aPrefix">
    /// @return </param>
    public virtual int countChanels(String aPrefix)
    {
        int lRes = 0;
        global::java.util.Enumeration lCanals = pChanels.elements();
        for (; lCanals.hasMoreElements(); )
        {
            String lCanalPrefix = ((CTraceCliChanel) lCanals.nextElement()).getCanalPrefixName();
            // The prefix comparison ignores case.
            if (global::java.lang.String.instancehelper_equalsIgnoreCase(aPrefix, lCanalPrefix))
            {
                lRes++;
            }
        }
        return lRes;
    }

    /// [UP]<summary>
    /// ouvre tous les canaux, voir<seealso cref= #closeAllChanels() </seealso>
    /// </summary>
    public virtual void  openAllChanels()
    {
        global::java.util.Enumeration lElements = pChanels.elements();
        for (; lElements.hasMoreElements(); )
        {
            CTraceCliChanel lC = (CTraceCliChanel) lElements.nextElement();
            lC.openCanal();
        }
    }

    /// [UP]<summary>
    /// ferme la connexion par defaut, if(hasDefaultConn == true)
    /// </summary>
    /// <seealso cref= #openDefaultConn() </seealso>
    /// <seealso cref= #isTheDefaultConn(String, int) </seealso>
    /// <seealso cref= #closeOneConn(CTraceCliConn) </seealso>
    public virtual void  closeDefaultConn()
    {
        if (pHasDefaultConn == true)
        {
            pConns.closeOneConn(pDefaultHost, pDefaultPort);
            // The local trace file is switched off even if other, non default connections stay
            // open.
            setLocalTraceFileOff();
        }
    }

    /// [UP]<summary>
    /// stop tous les serveurs actifs,
    /// <em> Fortement <u>decourag?</u>
    /// </em> </summary>
    public virtual void  stopAllServers()
    {
        pLocalTracer.trace(this, 1, ".stopAllServers: begin");
        // TRACE_QUIT is sent to every connected server with a new empty buffer.
        pConns.writeMess(0, 0, TRACE_QUIT, null, new CTraceBuffer());
    }

    /// [UP]<summary>
    /// = newChanel(true, aCanalName, NB_ASK_TIME_REF);
    /// @see
    /// com.lornetro.tracecli.CTraceCli#newChanel(String, int)  
    /// </summary>
    /// <param name="aCanalName"> </param>
    /// <returns> le nouveau channel </returns>
    public virtual CTraceCliChanel newChanel(String aCanalName)
    {
        // The level passed is NB_ASK_TIME_REF, that is 10, and the channel is opened.
        return newChanel(true, aCanalName, NB_ASK_TIME_REF);
    }

    /// [UP]<summary>
    /// = newChanel(true, aCanalName, aLevel);
    /// @see
    /// com.lornetro.tracecli.CTraceCli#newChanel(boolean, String, int) 
    /// </summary>
    /// <param name="aCanalName"> </param>
    /// <param name="aLevel"> </param>
    /// <returns> le nouveau channel </returns>
    public virtual CTraceCliChanel newChanel(String aCanalName, int aLevel)
    {
        return newChanel(true, aCanalName, aLevel);
    }

    /// [UP]<summary>
    /// detruit le canal par son nom, voir<seealso cref= #destroyChanel(CTraceCliChanel) </seealso>
    /// </summary>
    /// <param name="aCanalName"> </param>
    public virtual void  destroyChanel(String aCanalName)
    {
        // An unknown name yields null, which destroyChanel ignores.
        CTraceCliChanel lC = (CTraceCliChanel) pChanels.get(aCanalName);
        destroyChanel(lC);
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> la version du TraceCli </returns>
    public static String getVersion()
    {
        return TRACE_VERSION;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> Des infos avec du code html </returns>
    /// @deprecated
    [Obsolete]
    public virtual String toHtml()
    {
        // Content 3 is connections plus channels, wrapped in a ul list because presentation is
        // INFOS_HTML.
        return toInfos(INFOS_HTML, 3);
    }

    /// [UP]<summary>
    /// = toStringDescr()
    /// </summary>
    public override String toString()
    {
        return toStringDescr();
    }

    /// [UP]<summary>
    /// merge<seealso cref= ITracer#trace(Object, String, Exception)  </seealso>
    /// au canal par defaut avec ""
    /// <em>Cette m?thode est une sp?cificit? des <u>canaux</em></u>
    /// </summary>
    public virtual void  trace(Object aObj, Exception e)
    {
        // An empty string is passed as the message, so only the object and exception are traced.
        this.trace(aObj, "", e);
    }

    /// [UP]<summary>
    /// = getDefaultChanel().trace(aObj, aSB.toString(), e);
    /// <b>Attention bien penser a verifier que le canal est valide!
    /// merge <seealso cref="#getDefaultChanel()"/> et <seealso cref="CTraceCliChanel#trace(Object, String, Exception)"/>
    /// </summary>
    public virtual void  trace(Object aObj, StringBuilder aSB, Exception e)
    {
        CTraceCliChanel lC = getDefaultChanel();
        if (lC != null)
        {
            lC.trace(aObj, aSB.toString(), e);
        }
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> si le buffer est actif </returns>
    public virtual bool isTraceBufferOn()
    {
        CTraceCliChanel lC = getDefaultChanel();
        // False when there is no default channel or no open connection.
        return (lC != null && lC.isTraceBufferOn() == true) ? true : false;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> si le buffer call stack est utilise </returns>
    public virtual bool isTraceCallsOn()
    {
        CTraceCliChanel lC = getDefaultChanel();
        return (lC != null && lC.isTraceCallsOn() == true) ? true : false;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> si le buffer de debug est utilise </returns>
    public virtual bool isTraceDebugOn()
    {
        CTraceCliChanel lC = getDefaultChanel();
        return (lC != null && lC.isTraceDebugOn() == true) ? true : false;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> si le buffer de parametres est utilise </returns>
    public virtual bool isTraceParametersOn()
    {
        CTraceCliChanel lC = getDefaultChanel();
        return (lC != null && lC.isTraceParametersOn() == true) ? true : false;
    }

    /// [UP]<summary>
    ///= getDefaultChanel().trace(aObj, aTB.toString(), e);
    /// <b>Attention bien penser a verifier que le canal est valide!
    /// merge <seealso cref="#getDefaultChanel()"/> et <seealso cref="CTraceCliChanel#trace(Object, String, Exception)"/>
    /// </summary>
    public virtual void  trace(Object aObj, CTraceBuffer aTB, Exception e)
    {
        CTraceCliChanel lC = getDefaultChanel();
        if (lC != null)
        {
            lC.trace(aObj, aTB.toString(), e);
        }
    }

    /// [UP]<summary>
    /// = getDefaultChanel().trace(aS);
    /// <b>Attention bien penser a verifier que le canal est valide!
    /// merge <seealso cref="#getDefaultChanel()"/> et <seealso cref="CTraceCliChanel#trace(String)"/>
    /// </summary>
    public virtual void  trace(String aS)
    {
        CTraceCliChanel lC = getDefaultChanel();
        if (lC != null)
        {
            lC.trace(aS);
        }
    }

    /// [UP]<summary>
    /// = getDefaultChanel().trace(aSB);
    /// <b>Attention bien penser a verifier que le canal est valide!
    /// merge <seealso cref="#getDefaultChanel()"/> et <seealso cref="CTraceCliChanel#trace(StringBuilder)"/>
    /// </summary>
    public virtual void  trace(StringBuilder aSB)
    {
        CTraceCliChanel lC = getDefaultChanel();
        if (lC != null)
        {
            lC.trace(aSB);
        }
    }

    /// <summary>
    /// = getDefaultChanel().trace(aObj, aS)
    /// </summary>
    public virtual void  trace(Object aObj, String aS)
    {
        CTraceCliChanel lC = getDefaultChanel();
        if (lC != null)
        {
            lC.trace(aObj, aS);
        }
    }

    /// <summary>
    /// = getDefaultChanel().trace(aObj, aSB)
    /// </summary>
    public virtual void  trace(Object aObj, StringBuilder aSB)
    {
        CTraceCliChanel lC = getDefaultChanel();
        if (lC != null)
        {
            lC.trace(aObj, aSB.toString());
        }
    }

    /// <summary>
    /// merge
    /// <seealso cref="#getDefaultChanel()"/>
    /// et
    /// <seealso cref="CTraceCliChanel#trace(Object, int, String)"/>
    /// </summary>
    public virtual void  trace(Object aObj, int aLevel, String aS)
    {
        CTraceCliChanel lC = getDefaultChanel();
        if (lC != null)
        {
            // pDefaultCanal is the same object just returned as lC, since getDefaultChanel returns
            // that field whenever it is not null.
            pDefaultCanal.trace(aObj, aLevel, aS);
        }
    }

    /// <summary>
    /// merge
    /// <seealso cref="#getDefaultChanel()"/>
    /// et
    /// <seealso cref="CTraceCliChanel#trace(Object, int, StringBuilder)"/>
    /// </summary>
    public virtual void  trace(Object aObj, int aLevel, StringBuilder aSB)
    {
        CTraceCliChanel lC = getDefaultChanel();
        if (lC != null)
        {
            pDefaultCanal.trace(aObj, aLevel, aSB);
        }
    }

    /// <summary>
    /// merge
    /// <seealso cref="#getDefaultChanel()"/>
    /// et
    /// <seealso cref="CTraceCliChanel#trace(Object, int, CTraceBuffer)"/>
    /// </summary>
    public virtual void  trace(Object aObj, int aLevel, CTraceBuffer aST)
    {
        CTraceCliChanel lC = getDefaultChanel();
        if (lC != null)
        {
            pDefaultCanal.trace(aObj, aLevel, aST);
        }
    }

    /// <summary>
    /// @param aLevel </summary>
    /// <seealso cref= com.lornetro.tracecli.CTraceCliChanel#traceLevelFilter(int) </seealso>
    /// <seealso cref= com.lornetro.tracecli.ITracer#traceLevelFilter(int) </seealso>
    /// <returns> trace si le canal est suffisament activé pour ce niveau </returns>
    public virtual bool traceLevelFilter(int aLevel)
    {
        // Without an open connection or a default channel every level is refused.
        if (hasConnOpened() && pDefaultCanal != null)
        {
            return pDefaultCanal.levelFilter(aLevel);
        }
        return false;
    }

    /// <summary>
    /// @param aModuleName </summary>
    /// <seealso cref= com.lornetro.tracecli.ITracer#traceModuleFilter(java.lang.String) </seealso>
    /// <returns> true si le module n'a pas de filtre ou si son filtre vaut true </returns>
    public virtual bool traceModuleFilter(String aModuleName)
    {
        global::java.lang.Boolean lB = (global::java.lang.Boolean) pModuleFilters.get(aModuleName);
        // A module with no entry passes the filter; only a module set explicitly to false is
        // refused.
        return (lB == null || lB.booleanValue() == true) ? true : false;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> pTimer!=null && ok </returns>
    public virtual double startTimer()
    {
        // A second start while running is ignored and returns 0, so the running measure is not
        // reset.
        if (pTimer != null
            && pTimerOn == false)
        {
            pTimer.reset();
            pTimer.start();
            pTimerOn = true;
            // The start time is returned in milliseconds since the epoch, converted to double.
            return (long) global::java.lang.System.currentTimeMillis();
        }
        return 0;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> la dur?e si le timer tournait, 0 sinon </returns>
    public virtual double stopTimer()
    {
        if (pTimer != null
            && pTimerOn == true)
        {
            pTimer.stop();
            pTimerOn = false;
            // The duration is returned only for a timer that was running; otherwise the result is
            // 0.
            return (double) pTimer.getDuration();
        }
        return 0;
    }

    /// [UP]<summary>
    /// </summary>
    /// <returns> la dur?e si c'est possible, 0 sinon </returns>
    public virtual double getDuration()
    {
        // The duration is read only while the timer is stopped; during a measure this returns 0.
        if (pTimer != null
            && pTimerOn == false)
        {
            return (double) pTimer.getDuration();
        }
        return 0;
    }
}
}
