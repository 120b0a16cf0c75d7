/*
 * Runs one BusObj command (publish, unpublish, config or unconfig) as an ordered list of steps,
 * and rewrites a progress file each time a step starts or ends. The constructors store the
 * component XML and the solution data, then build the key=value parameter text, the step list for
 * the command and the first progress file. Launch logs a banner, calls RunCommandsSteps, which
 * dispatches on StrCommand to Config, DocPub, PubSolInitSupBOToken and other step methods, and
 * then closes both adxadmin connections. Config and PubSolInitSupBOToken test a logon to the
 * reporting server's REST service. DocPub edits solution.xml on the solution server and the
 * PUBLISH file on the instance server, and puts solution.xml back if the second write fails. A
 * failed publish is undone by running DocPub again as an unpublish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.BusObj.ResultPanes;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.BusObj.Configurators
{
    /// <summary>
    /// Holds the per-step text and state arrays and the current step index that Launch,
    /// RunCommandsSteps and the catch block in Launch share; step indices set in CreateSteps must
    /// match the order RunCommandsSteps runs them in.
    /// </summary>
    internal class BusObjNewConfigurator : BusObjConfiguratorCommon
    {
        #region Constructors

        /// <summary>
        /// Constructeur de configurateur.
        /// </summary>
        /// <param name="pbusobjCtrl">Contrôleur provenant du plugin générant l'objet de génie.</param>
        /// <param name="pxmlCompDoc">Xml du composant BusObj.</param>
        public BusObjNewConfigurator(
          XmlDocument pxmlCompDoc,
          string pstrCommand,
          IAdxSolution padxSol,
          XmlNode padxSolBi,
          string[] plststrOptionAdxCli,
          BusObjCtrl pbusobjCtrl,
          Config pConfig)
          : this(pxmlCompDoc, pstrCommand, padxSol, pbusobjCtrl, pConfig)
        {
            // Only this overload sets the options; PubSolInitSupBOToken reads entries 0 to 7, so
            // the publish command needs this constructor with at least eight entries, otherwise
            // that step throws and reports "ko".
            _lststrOptionsAdxCliX3 = plststrOptionAdxCli;
            // DocPub imports this node under the new solutionbis element when publishing, so
            // publish needs one of the two overloads that take it.
            _solBipublished = padxSolBi;
        }
        
        /// <summary>
        /// Constructeur de configurateur.
        /// </summary>
        /// <param name="pbusobjCtrl">Contrôleur provenant du plugin générant l'objet de génie.</param>
        /// <param name="pxmlCompDoc">Xml du composant BusObj.</param>
        public BusObjNewConfigurator(
          XmlDocument pxmlCompDoc,
          string pstrCommand,
          IAdxSolution padxSol,
          XmlNode padxSolBi,
          BusObjCtrl pbusobjCtrl,
          Config pConfig)
          : this(pxmlCompDoc, pstrCommand, padxSol, pbusobjCtrl, pConfig)
        {
            _solBipublished = padxSolBi;
        }
        /// <summary>
        /// Constructeur de configurateur.
        /// </summary>
        /// <param name="pbusobjCtrl">Contrôleur provenant du plugin générant l'objet de génie.</param>
        /// <param name="pxmlCompDoc">Xml du composant BusObj.</param>
        public BusObjNewConfigurator(XmlDocument pxmlCompDoc, string pstrCommand, IAdxSolution padxSol, BusObjCtrl pbusobjCtrl, Config pConfig)
          : base(pConfig, pstrCommand, pbusobjCtrl)
        {

            // Both fields must be set before the calls below, because CreateParameters reads
            // _xmlBusObj; the chained overloads only set their extra fields after this body has
            // run.
            _xmlBusObj = pxmlCompDoc;
            _solpublished = padxSol;

            // These methods are virtual, so an override in a subclass runs here before that
            // subclass's own constructor body. CreateSteps fills _lstStepText and _lstStepState
            // before CreateProgressFile is first called.
            CreateParameters();
            CreateSteps();
            CreateProgressFile();
        }

        #endregion

        #region Var


        /// <summary>
        /// Les Options de la command AdxCli du X3.
        /// </summary>
        protected string[] _lststrOptionsAdxCliX3;

        /// <summary>
        /// Version du BusObj actuellement installée.
        /// </summary>
        protected string _busobjversion;
        /// <summary>
        /// Adxadmin du serveur de la solution sur lequel sera publié le BusObj.
        /// </summary>
        protected IAdxAdmin _adxAdmSolution = null;
        /// <summary>
        /// Paramètre du Configurateur.
        /// </summary>
        protected string _strParameter;
        /// <summary>
        /// Position courante dans la progression des étapes à dérouler.
        /// </summary>
        protected int _nCurrentStep = 0;
        #endregion

        #region Method

        /// <summary>
        /// Création des Parameters du configurator.
        /// </summary>
        public virtual void CreateParameters()
        {
            // Example: a root <module> with a child <busobj.rest.port>6405</busobj.rest.port> and
            // command X gives "software.lornetro.typeconfig=X\r\nbusobj.rest.port=6405\r\n". Only
            // direct element children of /module are written, not its attributes such as name.
            StringBuilder sbParameter = new StringBuilder();
            // ajoute le type de la configuration : pour identifier facilement le configurateur de l'article.
            sbParameter.Append("software.lornetro.typeconfig=" + StrCommand + "\r\n");
            foreach (XmlNode node in _xmlBusObj.SelectNodes("/module/*"))
            {
                sbParameter.Append(node.LocalName).Append("=").Append(node.InnerText).Append("\r\n");
            }
            // Built once, so changes made later to _xmlBusObj (Config rewrites
            // busobj.adxadmin.port) do not show up in ConfiguratorParameters.
            _strParameter = sbParameter.ToString();

        }
        /// <summary>
        /// Step counts are 3 for publish, 1 for unpublish, 3 for config and 2 for unconfig; an
        /// unknown command leaves both arrays empty. Every step starts as "wait" and
        /// RunCommandsSteps moves it to "run" and then to its result.
        /// </summary>
        public virtual void CreateSteps()
        {
            List<string> lststrSteps = new List<string>();
            switch (StrCommand)
            {
                case BusObjConfiguratorCommon.CST_COMMAND_PUBLISH:
                    lststrSteps.Add(_txtHelper.GetText("lblStepMajAddPub"));
                    lststrSteps.Add(_txtHelper.GetText("lblStepAddBiLink"));
                    // The second argument fills a placeholder in the localized text.
                    lststrSteps.Add(_txtHelper.GetText("lblStepInitializingSupervisor", "runtime"));
                    break;
                case BusObjConfiguratorCommon.CST_COMMAND_UNPUBLISH:
                    lststrSteps.Add(_txtHelper.GetText("lblStepMajDelPub"));
                    break;
                case BusObjConfiguratorCommon.CST_COMMAND_CONFIG:
                    lststrSteps.Add(_txtHelper.GetText("lblStepBusObjConf"));
                    lststrSteps.Add(_txtHelper.GetText("lblStepMajAdxIns"));
                    lststrSteps.Add(_txtHelper.GetText("lblStepMajPubs"));
                    break;
                case BusObjConfiguratorCommon.CST_COMMAND_UNCONFIG:
                    lststrSteps.Add(_txtHelper.GetText("lblStepBusObjUnConf"));
                    lststrSteps.Add(_txtHelper.GetText("lblStepMajAdxIns"));
                    break;
            }
            // The two arrays are index-aligned: _lstStepState[i] is the state of the step labelled
            // _lstStepText[i].
            _lstStepText = lststrSteps.ToArray();
            _lstStepState = new string[lststrSteps.Count];
            for (int i = 0; i < lststrSteps.Count; i++)
            {
                _lstStepState[i] = "wait";
            }
        }
        #endregion
        #region Overade
        /// <summary>
        /// On récupère les paramètres de l'objet configurateur.
        /// </summary>
        public override string ConfiguratorParameters
        {
            get
            {
                return _strParameter;
            }
        }

        /// <summary>
        /// Delegates straight to Launch so subclasses can override Launch alone.
        /// </summary>
        public override void LaunchConfigurator()
        {
            Launch();
        }

        /// <summary>
        /// Méthode lancée par le contrôleur dans le thread dédié.
        /// Cette méthode assure la configuration de la publication des BusObj.
        /// </summary>
        public virtual void Launch()
        {
            string strResult;
            try
            {
                ConfiguratorTrace.Info("---------------------------------------------------------------------");
                switch (StrCommand)
                {
                    case CST_COMMAND_PUBLISH:
                        ConfiguratorTrace.Info(_txtHelper.GetText("lblStartMajPubBusObj"));
                        break;
                    case CST_COMMAND_UNPUBLISH:
                        ConfiguratorTrace.Info(_txtHelper.GetText("lblStartMajPubBusObj"));
                        break;
                    case CST_COMMAND_CONFIG:
                        ConfiguratorTrace.Info(_txtHelper.GetText("lblStartProgressBusObj"));
                        break;
                    case CST_COMMAND_UNCONFIG:
                        ConfiguratorTrace.Info(_txtHelper.GetText("lblStartUnConfigBusObj"));
                        break;
                    default:
                        ConfiguratorTrace.Info(_txtHelper.GetText("lblStartProgressBusObj"));
                        break;

                }
                ConfiguratorTrace.Info("---------------------------------------------------------------------");
                ConfiguratorTrace.Info(_txtHelper.GetText("lblStartProgress") + " " + DateTime.Now.ToString());     // heure de début du traitement
                // The returned status is only used by the steps themselves; Launch records success
                // by setting the end time below.
                strResult = RunCommandsSteps();
                ConfiguratorTrace.Info(_txtHelper.GetText("lblEndProgress") + " " + DateTime.Now.ToString());     // heure de fin du traitement
                ConfiguratorTrace.Info("---------------------------------------------------------------------");
                switch (StrCommand)
                {
                    case CST_COMMAND_PUBLISH:
                        ConfiguratorTrace.Info(_txtHelper.GetText("lblEndMajPubBusObj"));
                        break;
                    case CST_COMMAND_UNPUBLISH:
                        ConfiguratorTrace.Info(_txtHelper.GetText("lblEndMajPubBusObj"));
                        break;
                    case CST_COMMAND_CONFIG:
                        ConfiguratorTrace.Info(_txtHelper.GetText("lblEndProgressBusObj"));
                        break;
                    case CST_COMMAND_UNCONFIG:
                        ConfiguratorTrace.Info(_txtHelper.GetText("lblEndUnConfigBusObj"));
                        break;
                    default:
                        ConfiguratorTrace.Info(_txtHelper.GetText("lblEndProgressBusObj"));
                        break;

                }
                ConfiguratorTrace.Info("---------------------------------------------------------------------");
                // The end time is written to XmlProgress after all steps, and OnProgressChanged
                // tells listeners the run is over.
                XmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                OnProgressChanged(EventArgs.Empty);
            }
            catch (Exception exception)
            {
                // _nCurrentStep still holds the index of the step that was running when the
                // exception escaped, so that step is the one marked "ko" before the progress file
                // is rewritten. An unknown command leaves the array empty, so this index assumes a
                // step was created.
                _lstStepState[_nCurrentStep] = "ko";
                CreateProgressFile();
                XmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                OnProgressChanged(EventArgs.Empty);
                ConfiguratorTrace.Fatal("configuration aborted");
                ConfiguratorTrace.Fatal(exception.Message);
                // The stack trace is logged only in debug mode; the message is always logged.
                if (BeldeLix.Console.Resources.Configuration.Config.GDEBUG) ConfiguratorTrace.Fatal(exception.StackTrace);
            }
            finally
            {
                // on ferme la connection à l'Adxadmin de l'instance d'accueil.
                AdxAdmAdxInstall?.Close();
                // on ferme la connection à l'Adxadmin du serveur de la solution.
                _adxAdmSolution?.Close();
            }
        }

        /// <summary>
        /// Déroule les étapes attendues pour la commande courante.
        /// </summary>
        private string RunCommandsSteps()
        {
            // Every step follows the same pattern: mark it "run", write the progress file, run it,
            // store its "ok", "warn" or "ko" result as the state, write the file again.
            string strRetVal = "ok";
            switch (StrCommand)
            {
                case BusObjConfiguratorCommon.CST_COMMAND_CONFIG:
                case BusObjConfiguratorCommon.CST_COMMAND_UNCONFIG:
                    _nCurrentStep = 0;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    strRetVal = Config();
                    _lstStepState[_nCurrentStep] = strRetVal;
                    CreateProgressFile();
                    // A "warn" from Config still lets UpdateAdxInstall run.
                    if (strRetVal == "ok" || strRetVal == "warn")
                    {
                        _nCurrentStep = _nCurrentStep + 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();
                        strRetVal = UpdateAdxInstall();
                        _lstStepState[_nCurrentStep] = strRetVal;
                        CreateProgressFile();
                    }
                    // The third step runs only for config and only on an exact "ok": a "warn" from
                    // UpdateAdxInstall stops here, leaving the third step at "wait" and returning
                    // "warn".
                    if (strRetVal == "ok" && StrCommand == BusObjConfiguratorCommon.CST_COMMAND_CONFIG)
                    {
                        _nCurrentStep = _nCurrentStep + 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();
                        strRetVal = UpdateSolutionpubs();
                        _lstStepState[_nCurrentStep] = strRetVal;
                        CreateProgressFile();
                    }
                    break;
                case BusObjConfiguratorCommon.CST_COMMAND_PUBLISH:
                    _nCurrentStep = 0;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    strRetVal = DocPub();
                    _lstStepState[_nCurrentStep] = strRetVal;
                    CreateProgressFile();
                    // Publish goes on through warnings and stops only on "ko"; for example DocPub
                    // "ok" then PubAddLink "warn" still runs PubSolInitSupBOToken.
                    if (strRetVal != "ko")
                    {
                        _nCurrentStep = _nCurrentStep + 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();
                        strRetVal = PubAddLink();
                        _lstStepState[_nCurrentStep] = strRetVal;
                        CreateProgressFile();
                    }
                    if (strRetVal != "ko")
                    {
                        _nCurrentStep = _nCurrentStep + 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();
                        strRetVal = PubSolInitSupBOToken();
                        _lstStepState[_nCurrentStep] = strRetVal;
                        CreateProgressFile();
                    }
                    // Rollback: StrCommand is switched to unpublish for the rest of this object's
                    // life so DocPub takes its remove branch, taking the component and the
                    // solution entry back out. The method then returns that rollback's result, so
                    // a rollback that succeeds returns "ok", and the step states are left as they
                    // were.
                    if (strRetVal == "ko")
                    {
                        StrCommand = BusObjConfiguratorCommon.CST_COMMAND_UNPUBLISH;
                        strRetVal = DocPub();
                    }
                    
                    
                    break;
                case BusObjConfiguratorCommon.CST_COMMAND_UNPUBLISH:
                    _nCurrentStep = 0;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();
                    strRetVal = DocPub();
                    _lstStepState[_nCurrentStep] = strRetVal;
                    CreateProgressFile();
                    break;
            }
            return strRetVal;
        }

        /// <summary>
        /// Checks that the BusObj component is declared in the instance, records the adxadmin port
        /// in the component XML, and tests a REST logon with the admin account; returns "ok" or
        /// "ko".
        /// </summary>
        public string Config()
        {
            string strRetVal = "ok";

            string strResponse;

            // Connexion à l'AdxAdmin;
            strResponse = AdxAdminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";

            }
            ConfiguratorTrace.Info(_txtHelper.GetText("msgBeginConfigBusObj"));
            CAdxInstall adxInstall;
            // The AdxInstall is read through the instance adxadmin that AdxAdminConnect just
            // opened.
            strResponse = AdxAdmAdxInstall.GetAdxInstall(out adxInstall);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                AdxAdmAdxInstall?.Close();
                ConfiguratorTrace.Error(_txtHelper.GetText("errCanGetAdxInstall"));
                ConfiguratorTrace.Error(strResponse);
                return "ko";
            }

            IAdxComponent adxComponent = null;
            // The component is matched on the name attribute of /module and on family "BUSOBJ";
            // the first match is used.
            string strName = _xmlBusObj.SelectSingleNode("/module").Attributes["name"].InnerText;
            // On recherche le composants dans la structure de l'AdxInstall.
            foreach (IAdxComponent component in adxInstall.Components)
            {
                if (component.Name == strName && component.Family == "BUSOBJ")
                {
                    adxComponent = component;
                    break;
                }
            }
            if (null == adxComponent)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errComponentNotFound"));
                return "ko";
            }
            // Overwrites the port node in the in-memory component XML with the instance adxadmin's
            // port; the node must exist or this throws out to Launch.
            _xmlBusObj.SelectSingleNode("/module/busobj.adxadmin.port").InnerText = AdxAdmAdxInstall.GetPort();
            //Nous recherchons l'utilisateur de connection à l'api Restful de SAP
            //Pour l'instant nous utilisons l'utilisateur d'administration.
            string adminusr = _xmlBusObj.SelectSingleNode("/module/busobj.login.adminusr")?.InnerText;
            // A missing or empty user node falls back to "administrator".
            if (string.IsNullOrEmpty(adminusr))
            {
                adminusr = "administrator";
            }
            // The password node must exist: if it is missing this throws before the try below, and
            // Launch handles the exception. The stored value goes through AdxServer.DecryptPasswd
            // before it is sent.
            string adminpwd = _xmlBusObj.SelectSingleNode("/module/busobj.login.adminpwd").InnerText.Trim();
            try
            {
                //Nous vérifions que nous pouvons accéder à l'api Restful de SAP.
                string res = ModuleCtrl.HttpPost("http://" + _xmlBusObj.SelectSingleNode("/module/component.busobj.servername").InnerText.Trim() +
                                                ":" + _xmlBusObj.SelectSingleNode("/module/busobj.rest.port").InnerText.Trim() + "/biprws/logon/long",
                                                null, null,
                                                new string[] { "userName", "password", "auth" },
                                                new string[] { adminusr, AdxServer.DecryptPasswd(adminpwd), "secEnterprise" });
                // The logon reply is Atom XML; the token is the bip:attr element named logonToken.
                // Any failure here, including a reply without that element, is caught below and
                // gives "ko".
                XmlDocument doc = new XmlDocument();
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("atom", "http://www.w3.org/2005/Atom");
                ns.AddNamespace("bip", "http://www.sap.com/rws/bip");
                doc.LoadXml(res);
                string token = doc.SelectSingleNode("//bip:attr[@name=\"logonToken\"]", ns).InnerText;
                //Nous supprimons cette connexion.
                ModuleCtrl.HttpPost("http://" + _xmlBusObj.SelectSingleNode("/module/component.busobj.servername").InnerText.Trim() +
                                                ":" + _xmlBusObj.SelectSingleNode("/module/busobj.rest.port").InnerText.Trim() + "/biprws/logoff",
                                                new string[] { "X-SAP-LogonToken" },
                                                new string[] { "\"" + token + "\"" });
            }
            catch (Exception ex)
            {
                // The exception message is appended on a new line to the localized error text.
                ConfiguratorTrace.Error(_txtHelper.GetText("errCheckUser") + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformBr + ex.Message);
                return "ko";
            }


            ConfiguratorTrace.Info(_txtHelper.GetText("msgEndConfigBusObj"));
            return strRetVal;
        }

        /// <summary>
        /// Publish step 3: connects to the server through AdxClient, checks the REST logon, and
        /// calls the remote PATCHABI:MAJBIARV3 routine, then maps its status to "ok", "warn" or
        /// "ko". It uses _adxAdmSolution for the trace link, which DocPub in step 1 creates.
        /// </summary>
        public string PubSolInitSupBOToken()
        {
            string strResponse;

            // Connexion à l'AdxAdmin;
            strResponse = AdxAdminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";

            }
            ConfiguratorTrace.Info(_txtHelper.GetText("msgBeginBoSupInit"));
            AdxClient adxClient = null;
            try
            {
                // On crée un client adxsrv sur le serveur d'accueil.
                adxClient = new AdxClient(_lststrOptionsAdxCliX3[0],
                                         _lststrOptionsAdxCliX3[1],
                                         _lststrOptionsAdxCliX3[2],
                                         _lststrOptionsAdxCliX3[3],
                                         _lststrOptionsAdxCliX3[4],
                                         _lststrOptionsAdxCliX3[5],
                                         _lststrOptionsAdxCliX3[6],
                                         _lststrOptionsAdxCliX3[7],
                                         CfgConfig);

                // On se connecte
                strResponse = adxClient.Connect();
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBoSupInit"));
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }
                // on passe en timeout long
                adxClient.SetLongTimeout();
                // On fait appel au Beldelix Studio pour qu'il effectue l'action.
                ArrayList stkInput = new ArrayList()
                {
                    "",       // DOSSIERX3ORI 
                    "",        //RESTE A INITIALISER A VIDE
                    "vide",         // TYPE NOM DOSSIER
                    "vide",         // JSON
                    "vide",         // TYPE NOM FICHIER
                };
                // Filled by SendCallRemote; five entries are expected.
                ArrayList stkReturn;

                //Nous recherchons l'utilisateur de connection à l'api Restful de SAP
                //Pour l'instant nous utilisons l'utilisateur d'administration.
                string adminusr = _xmlBusObj.SelectSingleNode("/module/busobj.login.adminusr")?.InnerText;
                if (string.IsNullOrEmpty(adminusr))
                {
                    adminusr = "administrator";
                }
                string adminpwd = _xmlBusObj.SelectSingleNode("/module/busobj.login.adminpwd").InnerText.Trim(); 

                try
                {
                    //Nous vérifions que nous pouvons accéder à l'api Restful de SAP.
                    string res = ModuleCtrl.HttpPost("http://" + _xmlBusObj.SelectSingleNode("/module/component.busobj.servername").InnerText.Trim() +
                                                    ":" + _xmlBusObj.SelectSingleNode("/module/busobj.rest.port").InnerText.Trim() + "/biprws/logon/long",
                                                    null, null,
                                                    new string[] { "userName", "password", "auth" },
                                                    new string[] { adminusr, AdxServer.DecryptPasswd(adminpwd), "secEnterprise" });
                    XmlDocument doc = new XmlDocument();
                    XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                    ns.AddNamespace("atom", "http://www.w3.org/2005/Atom");
                    ns.AddNamespace("bip", "http://www.sap.com/rws/bip");
                    doc.LoadXml(res);
                    // The token is only needed to log off again at the end of this block.
                    string token = doc.SelectSingleNode("//bip:attr[@name=\"logonToken\"]", ns).InnerText;

                    strResponse = adxClient.SendCallRemote("PATCHABI:MAJBIARV3", stkInput, out stkReturn);
                    // Status check: the call must succeed and return exactly five values,
                    // otherwise "ko". Entry 2 is the status code, entry 3 a trace path, entry 4 a
                    // message.
                    if (strResponse != AdxServer.CST_RESPONSE_OK || stkReturn == null || stkReturn.Count != 5)
                    {
                        ConfiguratorTrace.Error(_txtHelper.GetText("errBoSupInit"));
                        if (strResponse != AdxServer.CST_RESPONSE_OK)
                        {
                            ConfiguratorTrace.Error(strResponse);
                        }
                        else
                        {
                            ConfiguratorTrace.Error(_txtHelper.GetText("errBoSupInitTra"));
                        }
                        return "ko";
                    }

                    // Status "1" is success, "2" a warning and any other value failure. Only "1"
                    // falls through to the logoff below.
                    if ((string)stkReturn[2] == "1")
                    {
                        ConfiguratorTrace.Info(stkReturn[4]);
                        ConfiguratorTrace.Info(string.Format(_txtHelper.GetText("_GL_MSG_SeeTrace"), "file://" + _adxAdmSolution.GetHostName() + "/" + stkReturn[3]));
                    }
                    else if ((string)stkReturn[2] == "2")
                    {
                        ConfiguratorTrace.Warning(stkReturn[4]);
                        ConfiguratorTrace.Warning(string.Format(_txtHelper.GetText("_GL_MSG_SeeTrace"), "file://" + _adxAdmSolution.GetHostName() + "/" + stkReturn[3]));
                        return "warn";
                    }
                    else //On considérera toujours le reste en KO.
                    {
                        ConfiguratorTrace.Error(stkReturn[4]);
                        ConfiguratorTrace.Error(string.Format(_txtHelper.GetText("_GL_MSG_SeeTrace"), "file://" + _adxAdmSolution.GetHostName() + "/" + stkReturn[3]));
                        return "ko";

                    }
                    //Nous supprimons cette connexion.
                    ModuleCtrl.HttpPost("http://" + _xmlBusObj.SelectSingleNode("/module/component.busobj.servername").InnerText.Trim() +
                                                    ":" + _xmlBusObj.SelectSingleNode("/module/busobj.rest.port").InnerText.Trim() + "/biprws/logoff",
                                                    new string[] { "X-SAP-LogonToken" },
                                                    new string[] { "\"" + token + "\"" });
                }
                catch (Exception ex)
                {
                    // Errors during logon, parsing or the remote call land here; the finally below
                    // still closes adxClient on every return path.
                    ConfiguratorTrace.Error(_txtHelper.GetText("errCheckUser") + "\r\n" + ex.Message);
                    return "ko";
                }

            }
            catch (Exception exception)
            {
                // Reached when the client cannot be built or connecting throws.
                ConfiguratorTrace.Error(_txtHelper.GetText("errBoSupInitEx"));
                ConfiguratorTrace.Error(exception.Message);
                return "ko";
            }
            finally
            {
                // on ferme la connection au serveur adxsrv.
                adxClient?.Close();
            }
            ConfiguratorTrace.Info(_txtHelper.GetText("msgEndBoSupInit"));
            return "ok";
        }

        /// <summary>
        /// Vérifie la connexion du serveur de l'Adxadmin.
        /// </summary>
        /// <returns></returns>
        private string CheckeAdxAdminConnection()
        {
            // Opens the instance adxadmin first, then the solution server's adxadmin. The solution
            // client is created once and reused, but Connect is called on every call, so the
            // rollback DocPub reconnects the same object. Returns "ok" or "ko", the strings DocPub
            // compares against.
            string strRetVal;
            strRetVal = AdxAdminConnect();
            if (strRetVal != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }
            // Resolves the solution's server entry to get its host, port and credentials.
            IServer ServeurSols = ServerProvider.GetServer(_solpublished.Server, CfgConfig);
            if (null == _adxAdmSolution)
            {
                try
                {
                    // On crée un client adxadmin sur le serveur de la solution.
                    _adxAdmSolution = ClientBuilder.NewAdxAdmin(ServeurSols.GetHostName(),
                                                               ServeurSols.GetPort(),
                                                               ServeurSols.GetUser(),
                                                               ServeurSols.GetPwd(),
                                                               CfgConfig);
                }
                catch (Exception exception)
                {
                    // The host name is added to the log so a failure on the solution server can be
                    // told apart from one on the instance server.
                    ConfiguratorTrace.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + ServeurSols.GetHostName() + ")");
                    ConfiguratorTrace.Error(exception.Message);
                    return "ko";
                }
            }

            strRetVal = _adxAdmSolution.Connect();
            if (strRetVal != AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + ServeurSols.GetHostName() + ")");
                ConfiguratorTrace.Error(strRetVal);
                return "ko";
            }

            return "ok";
        }

        /// <summary>
        /// Adds (publish) or removes (any other command) the BusObj component in the solution's
        /// solution.xml and the matching solution entry in the PUBLISH file on the instance.
        /// solution.xml is saved first; if the PUBLISH write then fails, the original solution.xml
        /// is written back, so the two files do not stay out of step.
        /// </summary>
        public string DocPub()
        {
            XmlDocument XmlPubDoc;
            CAdxComponent component;
            string strResponse;

            // On vérifie la connexion à l'AdxAdmin solution;
            strResponse = CheckeAdxAdminConnection();
            if (strResponse != "ok")
            {
                // Returns "ko" when either adxadmin cannot be reached.
                return strResponse;
            }
            ConfiguratorTrace.Info(_txtHelper.GetText("msgBeginDocPub"));
            // On calcule le chemin du solution.xml
            string strSolutionFile = _solpublished.ConfigPath +
                                     _adxAdmSolution.PfSeparator +
                                     "solution.xml";

            // On calcule le chemin du PUBLISH.xml
            string strFileStatus = _xmlBusObj.SelectSingleNode("/module/component.busobj.path").InnerText +
                                   _adxAdmSolution.PfSeparator +
                                   BusObjCST.CST_PUBLISH_FILENAME;

            // on récupère le fichier solution.xml du repertoire de la solution privée.
            byte[] baContent;
            ConfiguratorTrace.Info(_txtHelper.GetText("msgLoadSolutionFile"));
            strResponse = _adxAdmSolution.AdxSadfsqCli.GetFile(strSolutionFile, out baContent);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errCanGetSolution"));
                ConfiguratorTrace.Error(strResponse);
                return "ko";
            }

            // On transforme le contenu du fichier Solution.xml en XmlDocument
            XmlDocument XmlSolution = new XmlDocument();
            try
            {
                XmlSolution.Load(new MemoryStream(baContent));
            }
            catch (Exception exception)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errInvalidXml"));
                ConfiguratorTrace.Error(exception.Message);
                return "ko";
            }
            //On crée deux copies de notre CAdxSolution et on conservera la version Originale.
            CAdxSolution oriAdxSol = new CAdxSolution(CfgConfig);
            oriAdxSol.FromXml(XmlSolution);
            CAdxSolution newAdxSol = new CAdxSolution(CfgConfig);
            newAdxSol.FromXml(XmlSolution);

            // on récupère le fichier PUBLISH.XML du repertoire de publication de l'instance.
            if (AdxAdmAdxInstall.AdxSadfsqCli.IsFileExist(strFileStatus) == AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Info(_txtHelper.GetText("msgLoadPubsFile"));
                strResponse = AdxAdmAdxInstall.AdxSadfsqCli.GetFile(strFileStatus, out baContent);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errLoadPubFile"));
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }
                XmlDocument XmlPubDocument = new XmlDocument();
                try
                {
                    XmlPubDocument.Load(new MemoryStream(baContent));
                }
                catch (Exception exception)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errInvalidXml"));
                    ConfiguratorTrace.Error(exception.Message);
                    return "ko";
                }
                XmlPubDoc = XmlPubDocument;
            }
            else
            {
                XmlPubDoc = new XmlDocument();
                // With no PUBLISH file yet, an empty skeleton is used so the solutions node below
                // always exists.
                XmlPubDoc.LoadXml("<boworld><data><solutions/></data></boworld>");
            }
            //On crée le CADxcomponent à partir de notre _xmlBusObj
            component = new CAdxComponent(_xmlBusObj, CfgConfig);

            if (StrCommand == BusObjConfiguratorCommon.CST_COMMAND_PUBLISH)
            {
                //On ajoute le nouveau composant du BusObj 
                newAdxSol.Components.Add(component);
                //On crée le bloc solution Xml
                XmlDocument XmlDocTemp = new XmlDocument();
                // Example: solution "SOL1" on server "srv1" with path "/conf" gives <solution
                // id='SOL1' host='srv1' path='/conf'> with an empty solutionbis child, into which
                // the BI node is imported.
                XmlDocTemp.LoadXml("<solution id='" + _solpublished.Name + "' host='" + _solpublished.Server + "' path='" +
                                   _solpublished.ConfigPath + "' ><solutionbis/></solution>");
                XmlDocTemp.SelectSingleNode("/solution/solutionbis").AppendChild(XmlDocTemp.ImportNode(_solBipublished, true));

                XmlPubDoc.SelectSingleNode("/boworld/data/solutions").AppendChild(XmlPubDoc.ImportNode(XmlDocTemp.DocumentElement, true));

            }
            else
            {
                //On recherche le composant du BusObj 
                IAdxComponent oriAdxCompo = null;
                foreach (IAdxComponent xmlcpn in newAdxSol.Components)
                {
                    // A component matches only on name, type, family and server, with server names
                    // compared after GetFullHostName so a short name and a fully qualified one can
                    // match.
                    if (xmlcpn.Name == component.Name &&
                        xmlcpn.Type == component.Type &&
                        xmlcpn.Family == component.Family &&
                        Server.GetFullHostName(xmlcpn.ServerName, CfgConfig) == Server.GetFullHostName(component.ServerName, CfgConfig))
                    {
                        oriAdxCompo = xmlcpn;
                        break;
                    }
                }
                if (null == oriAdxCompo)
                {
                    // A missing component is only a warning; the solution entry is still removed
                    // and both files are still saved.
                    ConfiguratorTrace.Warning(_txtHelper.GetText("errComponentNotFound"));
                }
                else
                {
                    newAdxSol.Components.Remove(oriAdxCompo);
                }
                //On retire la solution du fichier de publication
                foreach (XmlNode node in XmlPubDoc.SelectNodes("/boworld/data/solutions/solution[@id='" + _solpublished.Name + "']"))
                {
                    // Every entry with this solution id whose host resolves to the same full name
                    // as the solution's server is removed.
                    if (Server.GetFullHostName(node.Attributes["host"].InnerText, CfgConfig) == Server.GetFullHostName(_solpublished.Server, CfgConfig))
                    {
                        node.ParentNode.RemoveChild(node);
                    }

                }
            }
            // solution.xml (and its JSON form) is saved before the PUBLISH file, which is why the
            // restore below is needed.
            strResponse = BusobjCtrl.SaveSolutionXmlAndJson(newAdxSol, CfgConfig);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errSaveSolution") + "\n" + strResponse);
                return "ko";
            }
            ConfiguratorTrace.Info(_txtHelper.GetText("msgSaveSolution"));
            //On transforme le XmlPubDoc en flux et en srting que l'on va envoyé.
            MemoryStream ms = new MemoryStream();
            // The root element is copied into a fresh document so only that element is written
            // after a new XML declaration, indented, in UTF-8; the reader below turns the bytes
            // back into a string for PutFile.
            XmlTextWriter myXmlTextWriter = new XmlTextWriter(ms, System.Text.Encoding.UTF8);
            myXmlTextWriter.Formatting = Formatting.Indented;
            myXmlTextWriter.WriteStartDocument();
            XmlDocument XmlDoc = new XmlDocument();
            XmlDoc.AppendChild(XmlDoc.ImportNode(XmlPubDoc.DocumentElement, true));
            XmlDoc.WriteContentTo(myXmlTextWriter);
            myXmlTextWriter.Flush();
            StreamReader sr = new StreamReader(ms);
            // The stream must go back to the start before reading, otherwise ReadToEnd returns
            // nothing.
            ms.Seek(0, SeekOrigin.Begin);
            string strContent = sr.ReadToEnd();
            sr.Close();
            myXmlTextWriter.Close();
            //On envoie le PUBLISH.XML sur l'Adxadmin de l'instance.
            strResponse = AdxAdmAdxInstall.AdxSadfsqCli.PutFile(strFileStatus, strContent);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errSavePubs") + "\n" + strResponse);
                ConfiguratorTrace.Info(_txtHelper.GetText("msgSaveSolution") + "\n" + strResponse);

                //On enregistre l'Ancienne version du fichier solution.xml
                //On transforme le doc xml en string.
                MemoryStream stsol = new MemoryStream();
                XmlTextWriter xmlwrtsol = new XmlTextWriter(stsol, System.Text.Encoding.UTF8);
                xmlwrtsol.Formatting = Formatting.Indented;
                xmlwrtsol.WriteStartDocument();
                // Writes back the original solution read at the start, undoing the save above.
                oriAdxSol.ToXml().WriteContentTo(xmlwrtsol);
                xmlwrtsol.Flush();

                stsol.Seek(0, SeekOrigin.Begin);
                string strContentSol;
                using (var srSol = new StreamReader(stsol))
                {
                    strContentSol = srSol.ReadToEnd();
                }
                xmlwrtsol.Close();
                //On envoie le fichier solution sur l'Adxadmin de la solution.
                strResponse = _adxAdmSolution.AdxSadfsqCli.PutFile(strSolutionFile, strContentSol);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errSaveSolution"));
                    ConfiguratorTrace.Error(strResponse);
                }
                // The result is "ko" whether or not the restore succeeded; a failed restore is
                // only logged.
                return "ko";
            }
            ConfiguratorTrace.Info(_txtHelper.GetText("msgEndDocPub"));
            return "ok";
        }

        #endregion Overade
    }
}
