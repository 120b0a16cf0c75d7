/*
 * Reads runtime settings from the runtime and application component XML documents and the solution
 * model into properties. It writes install status and component data back to the adxinstalls list
 * and the solution, and runs the ordered runtime configuration for Windows or Unix.
 * ConfigureRuntime first builds a platform-specific list of step labels, sets every step state to
 * "wait" and publishes a progress document. It then runs the steps in that same order, marking the
 * current step "run" and republishing before each action. The step index and the parallel label
 * and state arrays are shared by the builders, the runners and CreateProgressFile, so a step
 * added, removed or reordered in a builder needs the same change where the steps run.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.AdxComponents;
using System.Text;
using System.Diagnostics;
using BeldeLix.Console.ModulesCommons;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using BeldeLix.Console.Properties;

namespace BeldeLix.Console.Solution.Configurators
{
    /// <summary>
    /// Class to do some specific things for Runtime composant
    /// </summary>
    public partial class RuntimeHelper : ConfiguratorHelper
    {
        /// <summary>
        /// Value checks whether runtime blink should be used for database connection
        /// </summary>
        public const string CST_MODULE_RUNTIME_FORCEUSEDBLINK_ENABLED_KEY = "config.{0}.configuration.runtime.forceusedblink";
        /// <summary>
        /// Like the blink key above, both keys are composite-format patterns with one {0}
        /// placeholder, so a value must be substituted before they can be used as lookup keys.
        /// </summary>
        public const string CST_MODULE_RUNTIME_USEADXSDC_ENABLED_KEY = "config.{0}.configuration.runtime.adxsdc";
        public const string CST_MODULE_RUNTIME_ADXNOAR_ENABLED_KEY = "config.{0}.configuration.runtime.adxnoar";

        /// <summary>
        /// Event fired when progress file is changed
        /// </summary>
        public event EventHandler ProgressChanged;

        /// <summary>
        /// CreateProgressFile replaces this document as a whole on each call rather than editing it
        /// in place. It is null until the first call, so ProgressChanged handlers read it after the
        /// event fires.
        /// </summary>
        public XmlDocument Xmlprogress { get; private set; }

        /// <summary>
        /// Index into both step arrays of the step being run. It is reset to zero when a
        /// configuration run starts, and each step block writes its state at this index before
        /// acting.
        /// </summary>
        private int _nCurrStep = 0;
        /// <summary>
        /// Parallel to _lstStepText: entry i holds the status written into the i-th progress row.
        /// It starts as "wait" and becomes "run" when that step begins.
        /// </summary>
        private string[] _lstStepState;
        private string[] _lstStepText;


        /// <summary>
        /// Generate XML Document for stock the progress bar compoments
        /// </summary>
        public void CreateProgressFile()
        {
            // Builds the XML as a plain string with one step element per state entry, taking the
            // task text from _lstStepText at the same index. Both arrays must therefore exist, and
            // the label array must be at least as long as the state array. Example: labels
            // {"Service stop","Check folders"} with states {"run","wait"} give
            // <progress><header><title/><endtime/></header><step><task>Service
            // stop</task><status>run</status></step><step><task>Check
            // folders</task><status>wait</status></step></progress>.
            StringBuilder strBuff = new System.Text.StringBuilder("<progress><header><title/><endtime/></header>");
            for (int iCpt = 0; iCpt < _lstStepState.Length; iCpt++)
            {
                strBuff.Append("<step>");
                strBuff.Append("<task>" + _lstStepText[iCpt] + "</task>");
                strBuff.Append("<status>" + _lstStepState[iCpt] + "</status>");
                strBuff.Append("</step>");
            }
            strBuff.Append("</progress>");
            XmlDocument xmlResu = new XmlDocument();
            // Labels and states are inserted without escaping. A value containing characters such
            // as < or & makes LoadXml throw an XmlException, and no new document is published.
            xmlResu.LoadXml(strBuff.ToString());
            // The property is assigned only after a successful parse, so listeners never receive a
            // partly built document.
            Xmlprogress = xmlResu;
            // Send event that progressbar informations changed
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }

        public string AdxServer { get; set; }  //Server of adxd service
        public string AdxPlatform { get; set; }  //Plateform of adxd service : Win32 or Win64 or Unix
        public string AdxdLog { get; set; } //Path of log folders
        public string AdxdTra { get; set; } //Path of trace folders
        public string AdxTra { get; set; }       //Path of folder where runtime files are
        public string AdxLan { get; set; }  //Language dir

        //Изменения для поддержки Centrify: дополнительные переменные
        public string AdxServiceUsr { get; set; } // пользователь для запуска сервиса adxd
        public string AdxServicePwd { get; set; } // пароль для запуска сервиса adxd

        public string WebHome { get; set; } //Web home for http server

        //Database resources
        public int DatabaseMajorVersion { get; set; } //Version majeur du SGBD (Oracle, SQLserver, DB2, MySQL)
        public int DatabaseMinorVersion { get; set; } //Version mineure du SGBD (Oracle, SQLserver, DB2, MySQL)
        public string SqlOdbc { get; set; }           //SQL server ODBC name
        public string SqlInstance { get; set; }       //SQL server instance name
        public string FolderDir { get; set; }       //Directory of the solution folder (UNIX only)
        public string AdxSerialPath { get; set; }   //Path of serial number file
        public string OraDirDat { get; set; }       //Path of tablespace folder V4
        public string SqlInternalPwd { get; set; }    //Password of sql sa user
        public string OraDirIdx { get; set; }       //(ORACLE V5) Tablespaces IDX directory
        public string Product { get; set; }         //Product ENT or MFG
        public string FldServer { get; set; }        //Folders Server of X3 Lornetro solution
        public string DbServer { get; set; }         //Server of the database
        public string FLdPlatform { get; set; }        //Folders Server platform
        public string SqlDirDat { get; set; }         //Folder of SQLbase files (Linux)

        public IServer AdxReqSrv { get; set; }    // Requester
        public IServer FldReqSrv { get; set; }     // Requester

        public string OraDirSys { get; set; }          //System Tablespaces directory (ORACLE V7)
        public string OraDirLog1 { get; set; }         //REDO log directory (ORACLE V7)
        public string OraDirLog2 { get; set; }         //REDO log mirror directory (ORACLE V7)

        /// <summary>
        /// Progress file path
        /// </summary>
        public string ProgressFile { get; set; }

        /// <summary>
        /// Set by ReadSolutionXML to the runtime name for Oracle or to the resolved ODBC name for
        /// SQL Server and Azure pool. When the forced blink flag is on, the dblink element replaces
        /// it.
        /// </summary>
        public string DbLinkODBCName { get; set; }
        public bool BUpdate { get; set; }
        public ITrace Tra { get; private set; }

        /// <summary>
        /// The constructor stores only the trace, controller and configuration. The component XML
        /// documents, the solution and the platform properties must be assigned before any read,
        /// update or configure method is called.
        /// </summary>
        public RuntimeHelper(MonitoredMemoryTrace Tr, ModuleCtrl pCtrl, Config pCfg)
        {
            Tra = Tr;
            Cfg = pCfg;
            Ctrl = pCtrl;
        }

        private string GetHostNameInCert()
        {
            // Returns null when the node is absent, because the null-conditional operator stops
            // before InnerText is read.
            return XmlComposantRuntime.SelectSingleNode("/module/runtime.connection.hostnameincert")?.InnerText;
        }

        private string GetOdbcEncrypt()
        {
            // A missing node gives null. For AzurePool, compared case-insensitively, a null or
            // empty value becomes "Yes". Example: DbType "AzurePool" with no node returns "Yes";
            // DbType "SqlServer" with no node returns null.
            string odbcencrypt = XmlComposantRuntime.SelectSingleNode("/module/runtime.connection.odbcencrypt")?.InnerText;
            if(DbType?.ToUpper() == "AZUREPOOL" && string.IsNullOrEmpty(odbcencrypt))
            {
                odbcencrypt = "Yes";
            }
            return odbcencrypt;
        }

        private string GetTrustServerCertificate()
        {
            // Follows the same rule as GetOdbcEncrypt: a missing or empty value becomes "Yes" only
            // for AzurePool, and otherwise the raw value or null is returned.
            string trustcertificate = XmlComposantRuntime.SelectSingleNode("/module/runtime.connection.trustservercertificate")?.InnerText;
            if (DbType?.ToUpper() == "AZUREPOOL" && string.IsNullOrEmpty(trustcertificate))
            {
                trustcertificate = "Yes";
            }
            return trustcertificate;
        }

        private bool InstallLinuxServiceParam()
        {
            // Installation defaults to true and can be overridden by the installservice element.
            // Traces: Win64 with no element gives true, Unix with no element gives false, "True"
            // gives true, and "1" gives false.
            bool toinstall = true;
            string sinstallservice = XmlComposantRuntime.SelectSingleNode("/module/runtime.adxd.installservice")?.InnerText;
            if (!string.IsNullOrEmpty(sinstallservice))
            {
                // bool.TryParse accepts only "true" or "false" in any letter case. Any other text,
                // such as "yes" or "1", sets toinstall to false instead of keeping the default.
                bool.TryParse(sinstallservice, out toinstall);
            }
            // A Unix platform with no explicit value disables installation, while other platforms
            // keep the default of installing.
            if (Comm.Strings.UCase(AdxPlatform) == "UNIX" && string.IsNullOrEmpty(sinstallservice))
            {
                toinstall = false;
            }
            return toinstall;
        }

        //-----------------  CONFIGURATION DU RUNTIME ------------------------
        public string ReadAdxInstallsXML()
        {
            // Each node is dereferenced directly, so a missing element throws a
            // NullReferenceException rather than producing an error string. When all four elements
            // exist, the result is always "OK".
            Status = XmlComposantRuntime.SelectSingleNode("/module/component.runtime.installstatus").InnerText;
            RuntimeVersion = XmlComposantRuntime.SelectSingleNode("/module/component.runtime.version").InnerText;
            AdxLan = XmlComposantRuntime.SelectSingleNode("/module/runtime.adxd.adxlan").InnerText;
            AdxRuntimeDir = XmlComposantRuntime.SelectSingleNode("/module/component.runtime.path").InnerText;
            return "OK";
        }

        /// <summary>
        /// Pulls the current install list, refreshes the application and runtime entries from their
        /// XML documents, and sends the whole list back. It returns the server response on a
        /// transfer error, "KO" when no runtime entry matches, and CST_RESPONSE_OK otherwise.
        /// </summary>
        public string UpdateAdxInstallsXml(bool update = false)
        {
            //Generation du fichier adxinstall.xml
            string strResult;
            CAdxInstall adxInst;
            //GenAdxInstallXml
            strResult = AdxAdmAdxInstall.GetAdxInstall(out adxInst);
            // Any response from GetAdxInstall other than CST_RESPONSE_OK is logged and returned to
            // the caller unchanged, before anything is modified.
            if (strResult != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("Error when adding module : " + strResult + ". (LibAdm.UpdateAdxInstallsXML)");
                return strResult;
            }
            //do not update the adxinstalls.xml if solution not installed or deleted : in this case the status is absent or idle
            //if the solution is active then update the components informations
            IAdxComponent adxappli = GetAdxInstComponent(adxInst, XmlComposantApplication);
            // The application entry is refreshed only when it is already active. Status is
            // reassigned to ACTIVE after FromXml so the entry stays active whatever the XML holds.
            if (adxappli != null
                && adxappli.Status == CAdxComponentStatus.ACTIVE)
            {
                adxappli.FromXml(XmlComposantApplication);
                adxappli.Status = CAdxComponentStatus.ACTIVE;
            }
            // A missing runtime entry ends the method with "KO", whereas a missing application
            // entry is simply skipped.
            IAdxComponent adxruntime = GetAdxInstComponent(adxInst, XmlComposantRuntime);
            //GenAdxInst
            if (adxruntime == null)
            {
                Tra.Error("Error : Component not Found . (LibAdm.UpdateAdxInstallsXml)");
                return "KO";
            }
            // The install status is written into the runtime XML before FromXml copies it into the
            // component. A drop therefore stores "idle" and sets any forced blink flag to False;
            // every other call stores "active".
            if (DropSolution == true)
            {
                XmlComposantRuntime.SelectSingleNode("/module/component.runtime.installstatus").InnerText = "idle";
                if (XmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.forcedblink") != null){
                    XmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.forcedblink").InnerText = bool.FalseString;
                }
            }
            else
            {
                XmlComposantRuntime.SelectSingleNode("/module/component.runtime.installstatus").InnerText = "active";    //install file
            }
            adxruntime.FromXml(XmlComposantRuntime);
            // With update set, the component status is forced to IDLE after loading, overriding
            // the "active" just written.
            if (update)
                adxruntime.Status = CAdxComponentStatus.IDLE;

            // The whole modified install list is sent back. On failure its response is returned,
            // otherwise CST_RESPONSE_OK.
            strResult = AdxAdmAdxInstall.SetAdxInstall(adxInst);
            if (strResult != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("Error when sending file adxinstalls.xml : " + strResult + ". (LibAdm.UpdateAdxInstallsXML)");
                return strResult;
            }
            return Comm.Client.AdxServer.CST_RESPONSE_OK;
        }

        private IAdxComponent GetAdxInstComponent(CAdxInstall adxInst, XmlDocument xmlComposant)
        {
            // Matches on the root element's name, type and family attributes using case-sensitive
            // equality. It returns the first component where all three agree, or null when none
            // does; a missing attribute reads as an empty string.
            string name = xmlComposant.DocumentElement.GetAttribute("name");
            string xtype = xmlComposant.DocumentElement.GetAttribute("type");
            string family = xmlComposant.DocumentElement.GetAttribute("family");
            IAdxComponent adxruntime = null;
            foreach (IAdxComponent adxcomp in adxInst.Components)
            {
                if (adxcomp.Name == name && adxcomp.Type == xtype && adxcomp.Family == family)
                {
                    adxruntime = adxcomp;
                    break;
                }
            }
            return adxruntime;
        }

        /// <summary>
        /// Fills the application, connectivity and database properties from the solution model and
        /// the runtime XML. It returns "OK", or ERR_NO_DATABASE_CLIENT when a remote Oracle setup
        /// has no client home. The port element is read directly, so the runtime XML must contain
        /// it.
        /// </summary>
        public string ReadSolutionXML()
        {
            //Version 6.1.0 : AdxRuntimePort is no longer a property, it is read from xml solution
            AdxRuntimePort = XmlComposantRuntime.SelectSingleNode("/module/runtime.adxd.adxport").InnerText;

            //Application informations
            //6.0.0 : passage sur CAdxComponent
            FolderDir = AdxSolution.ComponentApplication.GetStringValue("component.application.path");
            string flddirmain = AdxSolution.ComponentApplication.GetStringValue("application.folders.flddirmain");
            // Takes the text after the last platform separator, uppercased. Example:
            // "/u01/fld/sol1" with separator "/" gives index 8 and length 13, so Right receives
            // 13-8-1 = 4 and ParentFldNameMain becomes "SOL1". With no separator the index is -1,
            // and the count equals the full length.
            int iIndex = flddirmain.LastIndexOf(((IServer)AdxAdmSolution.AdxSadfsqCli).PfSeparator);
            ParentFldNameMain = Comm.Strings.UCase(Comm.Strings.Right(flddirmain, Comm.Strings.Len(flddirmain) - iIndex - 1));
            Product = AdxSolution.ComponentApplication.Type;

            //Connectivity context (WAN / nTier) : if the database is located on another server than adxd
            BNTiers = false;
            // BNTiers marks a runtime that reaches its database remotely. It becomes true when
            // IsRemoteDb reports the database server apart from AdxServer, or when the forced
            // blink flag below is set.
            if (SolutionHelper.IsRemoteDb(AdxServer, AdxSolution.ComponentDatabase.ServerName, Cfg))
            {
                BNTiers = true;
                Tra.Info("Database is on " + AdxSolution.ComponentDatabase.ServerName + " and runtime is on " + AdxServer + " : distant database setup. (LibAdm.GenSolutionXml)");
            }

            //version 6.9.0 blink : the runtime must be set as nTier if the blink must be forced in any case
            if (XmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.forcedblink") != null)
            {
                string forcedblink = XmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.forcedblink").InnerText;
                // Accepts "ON" or "TRUE" in any letter case. Any other value, including "1" or
                // "yes", leaves BNTiers as it was.
                if (forcedblink?.ToUpper() == "ON" || forcedblink?.ToUpper() == "TRUE")
                {
                    BNTiers = true;
                }
            }

            //Database informations
            //version 6.0.0 : passage sur CAdxComponent
            DbType = AdxSolution.ComponentDatabase.Type; //Type of database (Oracle, SQLserver, DB2, MySQL)

            int majV;
            int minV;
            // Missing or unparsable version strings leave DatabaseMajorVersion and
            // DatabaseMinorVersion at their previous values rather than resetting them.
            if (int.TryParse(AdxSolution.ComponentDatabase.GetStringValue("database.software.dbver"), out majV))
            {
                DatabaseMajorVersion = majV;
            }
            if (int.TryParse(AdxSolution.ComponentDatabase.GetStringValue("database.software.dbsver"), out minV))
            {
                DatabaseMinorVersion = minV;
            }
            DbDir = AdxSolution.ComponentDatabase.GetStringValue("component.database.path");

            DbServer = AdxSolution.ComponentDatabase.ServerName;
            // The platform value is uppercased without a null check, so the database component
            // must carry a platform entry.
            DbPlatform = AdxSolution.ComponentDatabase.GetStringValue("component.database.platform").ToUpper();

            // Home lookup is skipped when dropping or when the database is disconnected. For a
            // local database the home comes from the solution. For a remote Oracle database with
            // an empty DbHome, the method stops before any Oracle fields below are read.
            SolutionHelper sh = new SolutionHelper(AdxSolution, XmlComposantRuntime, Cfg);
            //si le serveur n'est pas en nTiers ou que la BDD est en locale, on a besoin des variables home sur le serveur courant
            if (!DropSolution && !sh.IsDisconnectedDatabase())
            {
                if (BNTiers == false)
                {
                    DbHome = AdxSolution.ComponentDatabase.GetStringValue("database.software.dbhome");
                }
                else
                {
                    if (DbType?.ToUpper() == "ORACLE" && DbHome == String.Empty)
                    {
                        //Dans ce cas en principe l'adxd est sur un serveur différent du serveur de bdd, il faut absolument un ORACLE_HOME pour le serveur client,
                        //car les commandes externes seront des orahome/bin/sqlplus.exe, etc.
                        //On force l'utilisateur à mettre un home client pour ce cas là.
                        return "ERR_NO_DATABASE_CLIENT";
                    }
                }
            }

            //Oracle database informations
            switch (DbType?.ToUpper())
            {
                // Values are compared after uppercasing, so "SqlServer" and "SQLSERVER" take the
                // same branch. Types with no case here are logged and the method still goes on.
                case "ORACLE":
                    OraSid = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.orasid");
                    OraDirDat = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.oradirdat");
                    OraDirIdx = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.oradiridx");
                    OraDirSys = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.oradirsys");
                    OraDirLog1 = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.oradirlog1");
                    OraDirLog2 = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.oradirlog2");
                    OraPort = AdxSolution.ComponentDatabase.GetStringValue("database.software.oraport");
                    // For Oracle the link name defaults to the runtime name, and the forced blink
                    // override further down may replace it.
                    DbLinkODBCName = AdxRuntimeName;
                    break;
                case "AZUREPOOL":
                case "SQLSERVER":
                    SqlBase = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlbase");
                    // The default instance name applies only when the value is null; an empty
                    // string is kept as it is.
                    SqlInstance = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlinstance") ?? "MSSQLSERVER";
                    SqlInternalPwd = Comm.Client.AdxServer.DecryptPasswd(AdxSolution.ComponentDatabase.GetStringValue("database.software.sqlinternalpwd"));
                    // Unlike the instance name, the ODBC name falls back to AdxRuntimeName for
                    // both null and empty values.
                    if (string.IsNullOrEmpty(AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlodbc")))
                    {
                        //Le nom de la source ODBC est par défaut le code de la solution.
                        SqlOdbc = AdxRuntimeName;
                    }
                    else
                    {
                        SqlOdbc = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlodbc");
                    }
                    // For SQL Server and Azure pool, the link name follows the resolved ODBC name.
                    DbLinkODBCName = SqlOdbc;
                    SqlDirDat = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqldirdat");
                    break;
                case "POSTGRESQL":
                    SqlBase = AdxSolution.ComponentDatabase.GetStringValue("database.lornetro.sqlbase");
                    Tra.Error("TODO " + DbType + ". (LibAdm.ReadSolutionXML)");
                    break;
                default:
                    Tra.Error("Unknown database type  " + DbType + ". (LibAdm.ReadSolutionXML)");
                    break;
            }
            //version 6.9.0 : this option forces the dbLink to the blink for TP (unibox tp)
            if (XmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.forcedblink") != null)
            {
                // When the flag is ON or TRUE and a non-blank dblink element exists, its text
                // replaces the link name chosen in the switch. The blank test trims, but the
                // stored value is the untrimmed InnerText. Example: an Oracle runtime with dblink
                // "LNK" ends with DbLinkODBCName "LNK" instead of its runtime name.
                string forcedblink = XmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.forcedblink").InnerText?.ToUpper();
                if (forcedblink == "ON" || forcedblink == "TRUE")
                {
                    if (XmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.dblink") != null
                                    && XmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.dblink").InnerText.Trim() != string.Empty)
                    {
                        DbLinkODBCName = XmlComposantRuntime.SelectSingleNode("/module/runtime.odbc.dblink").InnerText;
                    }
                }
            }

            // For a FULL runtime, the port of the main runtime component replaces the value read
            // at the start. It is also written back into the runtime XML, so later users of that
            // document see the same port.
            if (Comm.Strings.UCase(AdxRuntimeType) == "FULL")
            {
                //V6.6.0: in this case, the full runtime uses the main runtime port
                AdxRuntimePort = AdxSolution.DefaultMainRuntimeComponent.GetStringValue("runtime.adxd.adxport");
                XmlComposantRuntime.SelectSingleNode("/module/runtime.adxd.adxport").InnerText = AdxRuntimePort;
            }

            return "OK";
        }


        public string UpdateSolutionXML()
        {
            string strResult = string.Empty;
            // In drop mode every matching runtime entry is removed from the solution. Otherwise
            // the runtime entry is refreshed, and the application entry only while it is active.
            if (DropSolution == true)
            {
                //6.0.0 : suppression composant
                CAdxComponentList clone = new CAdxComponentList(Cfg);
                // The components are copied first, so removals from AdxSolution.Components do not
                // change the sequence being enumerated.
                foreach (IAdxComponent component in AdxSolution.Components)
                {
                    clone.Add(component);
                }
                foreach (IAdxComponent comp in clone)
                {
                    // An entry is removed only when its name, type and family match the runtime
                    // root attributes and CompareServerNames accepts its server against the
                    // servername node. Every such match is removed, not just the first.
                    if (comp.Name == XmlComposantRuntime.DocumentElement.GetAttribute("name")
                        && comp.Type == XmlComposantRuntime.DocumentElement.GetAttribute("type")
                        && comp.Family == XmlComposantRuntime.DocumentElement.GetAttribute("family"))
                    {
                        if (CAdxSolution.CompareServerNames(comp.ServerName, XmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername")?.InnerText))
                        {
                            AdxSolution.Components.Remove(comp);
                        }
                    }
                }
                Tra.Info("Deletion of runtime component in solution.xml ok. (LibAdm.UpdateSolutionXML)");
            }
            else
            {
                //6.0.0 : mise à jour composant : en fait uniquement solution.xml version
                Tra.Debug("Updating runtime component " + XmlComposantRuntime.DocumentElement.GetAttribute("name") + " in solution.xml.");
                AdxSolution.UpdateRuntimeComponent(XmlComposantRuntime);
                if (AdxSolution.ComponentApplication.Status == CAdxComponentStatus.ACTIVE)
                {
                    AdxSolution.UpdateApplicationComponent(XmlComposantApplication);
                }

                Tra.Info("Update of runtime component " + XmlComposantRuntime.DocumentElement.GetAttribute("name") + " in solution.xml ok.");
            }
            // After either branch the solution is saved through the controller, and "OK" is
            // returned only when that save reports CST_RESPONSE_OK.
            if (Ctrl.SaveSolutionXmlAndJson(AdxSolution, Cfg) != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                Tra.Error("Error while sending solution.xml to " + AdxSolution.Server + " : " + strResult + ". (LibAdm.UpdateSolutionXML)");
                return strResult;  //Send FAILED
            }
            Tra.Info("File solution.xml sent on " + FldServer + ".");
            return "OK";
        }

        //Check runtime version, return true if strictly anterior, else false
        public bool RuntimePreviousToV8WithAdxFiles(string version)
        {
            // The prefix checks are case-sensitive, and version must not be null. Examples: "V170"
            // and "V16X" give true, while "V171", "V8" and "v6" give false.
            return version.StartsWith("16")
                || version.StartsWith("V16")
                || version.StartsWith("V6")
                || version.Equals("V170"); //6.9.0 : not 8.x nor 9.z
        }

        /// <summary>
        /// Uses the same prefixes as RuntimePreviousToV8WithAdxFiles but without the exact "V170"
        /// case, so "V170" is false here and true there.
        /// </summary>
        public bool RuntimeV6(string version)
        {
            return version.StartsWith("16")
                || version.StartsWith("V16")
                || version.StartsWith("V6");
        }

        //Configure runtime
        public string ConfigureRuntime()
        {
            // Builds the labels, initialises the states, publishes the first progress document and
            // then runs the steps synchronously on the calling thread. An unrecognised platform
            // yields empty lists, a progress document with no steps, and no actions.
            List<string> stepsList = new List<string>();
            string sPlateform = Comm.Strings.UCase(AdxPlatform);
            switch (sPlateform)
            {
                case "WIN32":
                case "WIN64":
                    BuildStepsConfigureRuntimeWIN64(stepsList);
                    break;
                case "UNIX":
                    BuildStepsConfigureRuntimeUNIX(stepsList);
                    break;
                default:
                    break;
            }

            // ToArray returns two separate arrays, so overwriting every state with "wait" leaves
            // the label array intact.
            _lstStepText = stepsList.ToArray();
            _lstStepState = stepsList.ToArray();
            for (int iCpt = stepsList.Count - 1; iCpt >= 0; iCpt--)
            {
                _lstStepState[iCpt] = "wait";
            }
            CreateProgressFile();
            ThreadConfigureRuntimeScripts();
            // "OK" is returned whatever the steps produce; their outcomes show only through the
            // progress states.
            return "OK";
        }

        private void BuildStepsConfigureRuntimeUNIX(List<string> stepsList)
        {
            // Drop mode stops the listener and deletes files. Otherwise SQL Server and Azure pool
            // add an ODBC step, and Oracle adds oracle_params, preceded by tnsnames.ora only in
            // nTier mode. The version chooses adxvolumes or configRuntime, and the serial step is
            // added only for pre-V8 MAIN or TEST runtimes.
            if (DropSolution)
            {
                stepsList.Add("Listener adxd stop");
                stepsList.Add("Files deletion");
            }
            else
            {
                stepsList.Add("Listener adxd stop");
                stepsList.Add("Check folders");
                stepsList.Add("Services file update");
                stepsList.Add("Generation of file .profile");

                switch (Comm.Strings.UCase(DbType))
                {
                    case "AZUREPOOL":
                    case "SQLSERVER":
                        stepsList.Add("Create ODBC datasource");
                        break;
                    case "ORACLE":
                        if (BNTiers)
                        {
                            stepsList.Add("Generation of file tnsnames.ora");
                        }
                        stepsList.Add("Generation of file oracle_params");
                        break;
                    case "POSTGRESQL":
                        Tra.Error("TODO : " + DbType + ". (LibAdm.BuildStepsConfigureRuntimeUNIX)");
                        break;
                    default:
                        Tra.Error("Unknown database type : " + DbType + ". (LibAdm.BuildStepsConfigureRuntimeUNIX)");
                        break;
                }

                //V8 : Ajout etape configruntime en remplacement de "Generation of file adxvolumes"
                if (RuntimePreviousToV8WithAdxFiles(RuntimeVersion))
                {
                    stepsList.Add("Generation of file adxvolumes");
                }
                else
                {
                    stepsList.Add("Generation of file configRuntime");
                }

                //V8 : on n'exécute plus adxconfigser sur le runtime : 17/05/15 : V8 : on réactive puisqu'on doit activer la V6 avec les fichiers adx sur certains clients
                if (RuntimePreviousToV8WithAdxFiles(RuntimeVersion))
                {
                    switch (Comm.Strings.UCase(AdxRuntimeType))
                    {
                        case "MAIN":
                        case "TEST":
                            stepsList.Add("Serial file configuration");
                            break;
                        default:
                            break;
                    }
                }

                stepsList.Add("Listener adxd start");
            }
        }

        /// <summary>
        /// The non-drop list follows the order in which StepsConfigureRuntimeWin runs its blocks,
        /// which matters because each block writes the state at the current index. For Oracle the
        /// sqlnet.ora row is always present, while the tnsnames.ora row appears only in nTier mode,
        /// matching the conditions used when running.
        /// </summary>
        private void BuildStepsConfigureRuntimeWIN64(List<string> lstSteps)
        {
            if (DropSolution)
            {
                lstSteps.Add("Service stop");
                lstSteps.Add("Service deletion");
                lstSteps.Add("Registry cleaning");
                lstSteps.Add("Files deletion");
            }
            else
            {
                lstSteps.Add("Service stop");
                lstSteps.Add("Check folders");
                lstSteps.Add("Service cleaning");
                lstSteps.Add("Services file update");
                lstSteps.Add("Generation of file env.bat");

                if (Comm.Strings.UCase(DbType) == "ORACLE")
                {
                    lstSteps.Add("Reading file sqlnet.ora");
                    if (BNTiers)
                    {
                        lstSteps.Add("Generation of file tnsnames.ora");
                    }
                }

                //V8 : Ajout etape configruntime en remplacement de "Generation of file adxvolumes"
                //Windows deals with this via gesrun variables.
                if (RuntimePreviousToV8WithAdxFiles(RuntimeVersion))
                {
                    lstSteps.Add("Generation of file adxvolumes");
                }
                else
                {
                    lstSteps.Add("Generation of file configRuntime");
                }

                //V8 : on n'exécute plus adxconfigser sur le runtime : 17/05/15 : V8 : on réactive puisqu'on doit activer la V6 avec les fichiers adx sur certains clients
                if (RuntimePreviousToV8WithAdxFiles(RuntimeVersion))
                {
                    switch (Comm.Strings.UCase(AdxRuntimeType))
                    {
                        case "MAIN":
                        case "TEST":
                            lstSteps.Add("Serial file configuration");
                            break;
                        default:
                            break;
                    }
                }
                
                lstSteps.Add("Registry update");

                switch (DbType?.ToUpper())
                {
                    case "AZUREPOOL":
                    case "SQLSERVER":
                        lstSteps.Add("Sql Server ODBC data source configuration");
                        break;
                    default:
                        break;
                }
                lstSteps.Add("Service creation");
                return;
            }
        }

        /// <summary>
        /// Call install script bat then sql if OK
        /// </summary>
        private void ThreadConfigureRuntimeScripts()
        {
            // Resets the step index to the first row and starts from an "OK" status. The platform
            // is uppercased as in ConfigureRuntime, so both methods pick the same branch.
            _nCurrStep = 0;
            string wResu = "OK";
            string strTmp = string.Empty;
            switch (AdxPlatform?.ToUpper())
            {
                case "WIN32":
                case "WIN64":
                    StepsConfigureRuntimeWin(ref wResu, ref strTmp);
                    break;
                case "UNIX":
                    StepsConfigureRuntimeUnix(ref wResu, ref strTmp);
                    break;
                default:
                    break;
            }
        }

        /// fonctions a appeler lancement de la solution, etc...
        private void StepsConfigureRuntimeWin(ref string wResu, ref string strTmp)
        {
            // A drop runs its own four-step sequence and returns without reaching any install
            // step.
            if (DropSolution == true)
            {
                wResu = DropSolutionStepsWin(wResu);
                return;
            }

            // Each block runs only while the previous result passes the status check. After the
            // first failure all later blocks are skipped, and their rows are never marked run.
            if (IsStatusOK(wResu))
            {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                wResu = StopAdxdNT(false);
                UpdateStep(wResu);
            }
            if (IsStatusOK(wResu))
            {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                wResu = CreateSharedFolder();
                UpdateStep(wResu);
            }
            if (IsStatusOK(wResu))
            {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                wResu = UninstallGesSrv();
                UpdateStep(wResu);
            }
            if (IsStatusOK(wResu))
            {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                wResu = UpdateServicesFile();
                UpdateStep(wResu);
            }
            if (IsStatusOK(wResu))
            {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                wResu = GenerateEnvNT();
                UpdateStep(wResu);
            }

            //Oracle Connectivity
            if (IsStatusOK(wResu))
            {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                // For non-Oracle databases no step is closed here. The row just marked run is
                // therefore the next real step, which the following block marks run again and
                // executes.
                if (Comm.Strings.UCase(DbType) == "ORACLE")
                {
                    if (BNTiers == false)
                    {
                        // Only an exact OK lets the sqlnet.ora result replace the status. After a
                        // warning the file is still read, but its result is discarded so the
                        // earlier warning carries on; any other status closes the step unchanged.
                        // In nTier mode no local sqlnet.ora is read, and the step closes with the
                        // current status.
                        if (Comm.Strings.UCase(wResu) == "OK") //Two status read
                        {
                            wResu = SqlNetOraAuthent(ref strTmp);
                            UpdateStep(wResu);
                        }
                        else if (IsStatusWarning(wResu))   //Warning status read
                        {
                            SqlNetOraAuthent(ref strTmp);
                            UpdateStep(wResu);
                        }
                        else
                        {
                            UpdateStep(wResu);
                        }
                    }
                    else
                    {
                        UpdateStep(wResu);
                    }
                }
            }

            //tnsnames.ora (oracle) for distant connections
            if (Comm.Strings.UCase(wResu) == "OK" || IsStatusWarning(wResu))
            {
                // This step exists only for Oracle in nTier mode, matching the tnsnames.ora row
                // the builder adds under the same condition.
                if (Comm.Strings.UCase(DbType) == "ORACLE" && BNTiers)
                {
                    _lstStepState[_nCurrStep] = "run";
                    CreateProgressFile();
                    wResu = GenTnsnamesOra();
                    UpdateStep(wResu);
                }
            }
            if (Comm.Strings.UCase(wResu) == "OK" || IsStatusWarning(wResu))
            {
                //V8 : Config.runtime => env file for unix and folders for local runtime
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                // One call serves both the adxvolumes and configRuntime labels: the builder picks
                // the label by version, while this single step always runs.
                wResu = GenerateAdxvolumesAndConfigRuntime();
                UpdateStep(wResu);
            }

            // Serial configuration runs under the same conditions the builder used to add its row:
            // a pre-V8 version and a MAIN or TEST runtime type, compared in upper case.
            if (RuntimePreviousToV8WithAdxFiles(RuntimeVersion))
            {
                if ((Comm.Strings.UCase(AdxRuntimeType) == "MAIN"
                    || Comm.Strings.UCase(AdxRuntimeType) == "TEST")
                    && (Comm.Strings.UCase(wResu) == "OK" || IsStatusWarning(wResu)))
                {
                    _lstStepState[_nCurrStep] = "run";
                    CreateProgressFile();
                    wResu = GenSerial();
                    UpdateStep(wResu);
                }
            }

            if (Comm.Strings.UCase(wResu) == "OK" || IsStatusWarning(wResu))
            {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                wResu = SetupRegistry();
                UpdateStep(wResu);
            }

            // For Oracle no row was added at this position, so nothing is marked. SQL Server and
            // Azure pool run the ODBC data source step the builder listed for them.
            if (Comm.Strings.UCase(wResu) == "OK" || IsStatusWarning(wResu))
            {
                switch (DbType?.ToUpper())
                {
                    case "ORACLE":
                        //moved to config.env file : in config.runtime, AdxconfigodbcNT.bat is no longer used
                        break;
                    case "AZUREPOOL":
                    case "SQLSERVER":
                        _lstStepState[_nCurrStep] = "run";
                        CreateProgressFile();
                        wResu = CreateSqlOdbcSQLWin64();
                        UpdateStep(wResu);
                        break;
                    default:
                        break;
                }
            }

            //Sir00A11854 Le service creation est fait à la fin pour bien créer les fichiers config pour les variables d'environnements puis le service par dessus.
            if (Comm.Strings.UCase(wResu) == "OK" || IsStatusWarning(wResu))
            {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                wResu = InstallGesService();
                UpdateStep(wResu);
            }
        }

        /// <summary>
        /// Runs the stop, service removal, registry cleaning and file deletion steps in the order
        /// listed by the drop branch of BuildStepsConfigureRuntimeWIN64. Each step runs only while
        /// the status is OK or a warning, and the last status is returned to the caller.
        /// </summary>
        private string DropSolutionStepsWin(string wResu)
        {
            if (Comm.Strings.UCase(wResu) == "OK" || IsStatusWarning(wResu))
            {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                wResu = StopAdxdNT(false);
                UpdateStep(wResu);
            }
            if (Comm.Strings.UCase(wResu) == "OK" || IsStatusWarning(wResu))
            {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                wResu = UninstallGesSrv();
                UpdateStep(wResu);
            }
            if (Comm.Strings.UCase(wResu) == "OK" || IsStatusWarning(wResu))
            {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                wResu = CleanRegistryNT();
                UpdateStep(wResu);
            }
            if (Comm.Strings.UCase(wResu) == "OK" || IsStatusWarning(wResu))
            {
                _lstStepState[_nCurrStep] = "run";
                CreateProgressFile();
                wResu = RemoveFilesNT();
                UpdateStep(wResu);
            }
            return wResu;
        }
    }
}
