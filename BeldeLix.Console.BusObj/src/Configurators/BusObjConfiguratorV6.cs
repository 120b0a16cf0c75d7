/*
 * Runs the publish, unpublish, config and unconfig workflows for a BusObj module described by an
 * XML document, and reports each step's state ("wait", "run", then "ok", "warn" or "ko") through
 * the progress file. The constructors store the module XML and the solution, build the parameter
 * text, load license keys sorted by stage, and build the step labels for the current command.
 * Launch calls the step methods in order and either stops or rolls back when one fails. For
 * publish, a failure switches StrCommand to unpublish and reruns DocPub to undo its changes.
 * DocPub stores old and new license totals, which the license steps then consume.
 */
namespace BeldeLix.Console.BusObj.Configurators
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;

    using BeldeLix.Console.AdxComponents;
    using BeldeLix.Console.BusObj;
    using BeldeLix.Console.Solution.Configurators;
    using BeldeLix.Console.Comm;
    using BeldeLix.Console.Comm.Client;
    using BeldeLix.Console.ModulesCommons;
    using BeldeLix.Console.Resources;
    using BeldeLix.Console.Resources.Configuration;
    using BeldeLix.Console.Traces;

    /// <summary>
    /// Gère la publication des documents pour v6
    /// Gère la configuration des apache.
    /// </summary>
    public class BusObjConfiguratorV6 : BusObjConfiguratorCommon
    {

        #region Parameters

        /// <summary>Old nb of licences</summary>
        protected int _nOldNbLic;

        /// <summary>New nb of licences</summary>
        protected int _nNewNbLic;

        /// <summary>Options for launch ADXCLI with DocConnec</summary>
        protected string[] _lststrOptionsAdxCliX3;

        /// <summary>Version de BusObj (R2 ou R3)</summary>
        protected string _busobjversion;

        /// <summary>Paramètre à passer au clcul</summary>
        protected string _strParameter;

        /// <summary>
        /// Index of the step Launch is running. The catch block in Launch marks this index "ko", so
        /// it must be set before each step method is called.
        /// </summary>
        protected int _nCurrentStep;

        #endregion Parameters

        /// <summary>
        /// Constructor V5
        /// </summary>
        /// <param name="pxmlCompDoc">Composant XML document</param>
        /// <param name="pstrCommand">Command to launch</param>
        /// <param name="padxSol">Solution to update</param>
        /// <param name="padxSolBi">Solution Bi to update</param>
        /// <param name="plststrOptionAdxCli">Options for launch ADXCLI</param>
        /// <param name="pbusobjCtrl">BusObjCtrl</param>
        /// <param name="pConfig">Config object</param>
        public BusObjConfiguratorV6(System.Xml.XmlDocument pxmlCompDoc, string pstrCommand, IAdxSolution padxSol,
            XmlNode padxSolBi, string[] plststrOptionAdxCli, BusObjCtrl pbusobjCtrl, Config pConfig)
            : this(pxmlCompDoc, pstrCommand, padxSol, pbusobjCtrl, pConfig)
        {
            // This constructor is the one that sets the command-line options. The
            // supervisor-initialization step of a publish reads entries 0 to 7 of this array, so
            // the array needs at least eight entries.
            this._lststrOptionsAdxCliX3 = plststrOptionAdxCli;
            // On publish, DocPub deep-imports this node under the solutionbis element of the new
            // entry it adds to the publications file.
            this._solBipublished = padxSolBi;
        }

        /// <summary>
        /// Constructor V6
        /// </summary>
        /// <param name="pxmlCompDoc">Composant XML document</param>
        /// <param name="pstrCommand">Command to launch</param>
        /// <param name="padxSol">Solution to update</param>
        /// <param name="padxSolBi">Solution Bi to update</param>
        /// <param name="pbusobjCtrl">BusObjCtrl</param>
        /// <param name="pConfig">Config object</param>
        public BusObjConfiguratorV6(System.Xml.XmlDocument pxmlCompDoc, string pstrCommand, IAdxSolution padxSol,
            XmlNode padxSolBi, BusObjCtrl pbusobjCtrl, Config pConfig)
            : this(pxmlCompDoc, pstrCommand, padxSol, pbusobjCtrl, pConfig)
        {
            // Same as the overload above, except that the options array is left unset.
            this._solBipublished = padxSolBi;
        }

        /// <summary>
        /// Liste des clés de licences triée par stage de licences
        /// </summary>
        protected SortedList _tblLicenceKeys = new SortedList();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pxmlCompDoc">Composant XML document</param>
        /// <param name="pstrCommand">Command to launch</param>
        /// <param name="padxSol">Solution to update</param>
        /// <param name="pbusobjCtrl">BusObjCtrl</param>
        /// <param name="pConfig">Config object</param>
        public BusObjConfiguratorV6(System.Xml.XmlDocument pxmlCompDoc, string pstrCommand, IAdxSolution padxSol,
            BusObjCtrl pbusobjCtrl, Config pConfig)
            : base(pConfig, pstrCommand, pbusobjCtrl)
        {
            // The text helper must exist before CreateParameters and CreateSteps run, because both
            // look up their messages and step labels through it.
            this._txtHelper = ResourceHelper.GetText((Config)this.CfgConfig);
            // CreateParameters reads this module document right after, so the assignment has to
            // come first.
            this._xmlBusObj = pxmlCompDoc;
            this._solpublished = padxSol;
            // Order matters here. The parameters and license keys come first, then the step text
            // and state arrays that Launch indexes by step number. The progress file is created
            // last, once the step arrays are filled.
            this.CreateParameters();
            this.CreateSteps();

            this.CreateProgressFile();
        }

        /// <summary>
        /// Crée le paramétrage
        /// </summary>
        public virtual void CreateParameters()
        {
            // Builds one "key=value" line per entry, each ending in CRLF. The first line carries
            // the command; the rest come from each child element of /module, by local name and
            // inner text. For example, a child <busobj.cms.version>R3</busobj.cms.version> adds
            // the line "busobj.cms.version=R3".
            StringBuilder stb = new StringBuilder();
            stb.Append("software.lornetro.typeconfig" + "=" + StrCommand + "\r\n");
            foreach (XmlNode xmlnod in this._xmlBusObj.SelectNodes("/module/*"))
            {
                stb.Append(xmlnod.LocalName + "=" + xmlnod.InnerText + "\r\n");
            }

            // The finished text is what the ConfiguratorParameters property returns.
            this._strParameter = stb.ToString();
            // Load license keys
            string strScriptDir2 = ResourceHelper.GetDefaultResourcesDirectory();
            // The directory path ends with a separator, so file names are appended directly.
            // Config, PubAddLicence and PubDelLicence build the same path to find their scripts.
            strScriptDir2 = strScriptDir2 + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformSep + "scripts" + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformSep + "BUSOBJ" + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformSep;
            string strLicKeyFile2 = strScriptDir2 + "licensekeys.xml";
            // When the key file is missing, a warning is traced and the table stays empty, unless
            // the debug flag loads the built-in defaults.
            if (File.Exists(strLicKeyFile2))
            {
                // Read Key file
                try
                {
                    System.Xml.XmlDocument xmlLicKeys = new System.Xml.XmlDocument();
                    xmlLicKeys.Load(strLicKeyFile2);

                    // A missing node gives null through "?.", and null is not "R3", so it becomes
                    // "R2". Any value other than exactly "R3" (for example "r3") is treated as
                    // "R2". This field is set only on this path, when the key file exists;
                    // otherwise it stays null and Launch's step 4 takes the non-R2 branch.
                    this._busobjversion = this._xmlBusObj.SelectSingleNode("/module/busobj.cms.version")?.InnerText;
                    if (this._busobjversion != "R3")
                    {
                        this._busobjversion = "R2";
                    }

                    // Only keys under the element named after the version are read. Each stage
                    // value is decrypted and parsed as an int, and becomes the sort key. A
                    // duplicate stage makes SortedList.Add throw, and a non-numeric stage makes
                    // Int32.Parse throw. Either one lands in the catch below.
                    foreach (XmlNode xmlLicKey in xmlLicKeys.SelectNodes("/LicenseKeys/" + this._busobjversion + "/LicenseKey"))
                    {
                        string strNbLics = AdxServer.DecryptPasswd(xmlLicKey.SelectSingleNode("./stage").InnerText);
                        string strKEy = xmlLicKey.SelectSingleNode("./key").InnerText;
                        this._tblLicenceKeys.Add(Int32.Parse(strNbLics), strKEy);
                    }
                }
                catch (Exception exc)
                {
                    // Clearing here keeps a partly loaded table from surviving. After any load
                    // failure the table is empty, unless the debug defaults are loaded.
                    _tblLicenceKeys.Clear();
                    ConfiguratorTrace.Error(_txtHelper.GetText("errLicKeysFileLoad") + " - " + strLicKeyFile2);
                    ConfiguratorTrace.Error(exc);
                    // Default value for debug
                    if (BeldeLix.Console.Resources.Configuration.Config.GDEBUG)
                    {
                        LoadDefaultLicense();
                    }
                }
            }
            else
            {
                ConfiguratorTrace.Warning(_txtHelper.GetText("wngLicKeysFileNotExists") + " - " + strLicKeyFile2);
                if (BeldeLix.Console.Resources.Configuration.Config.GDEBUG)
                {
                    LoadDefaultLicense();
                }
            }
        }

        /// <summary>
        /// Charge les clés de licences par défaut
        /// </summary>
        protected void LoadDefaultLicense()
        {
            _tblLicenceKeys.Clear();
            // Fixed stages 5, 20, 50, 200 and 500, each mapped to its own key string.
            // FindLicenseKey picks among them by ascending stage.
            this._tblLicenceKeys.Add(5, "CRYPT:<LICENSE_KEY_5>");
            this._tblLicenceKeys.Add(20, "CRYPT:<LICENSE_KEY_20>");
            this._tblLicenceKeys.Add(50, "CRYPT:<LICENSE_KEY_50>");
            this._tblLicenceKeys.Add(200, "CRYPT:<LICENSE_KEY_200>");
            this._tblLicenceKeys.Add(500, "CRYPT:<LICENSE_KEY_500>");
        }

        /// <summary>
        /// Crée les étapes
        /// </summary>
        public virtual void CreateSteps()
        {
            // Each command gets its own label list, and Launch uses step indexes that must stay
            // within it. Publish has five steps (0–4), unpublish three (0–2), config three (0–2)
            // and unconfig two (0–1). An unknown command leaves both arrays empty.
            List<string> lstSteps = new List<string>();

            switch (StrCommand)
            {
                case CST_COMMAND_PUBLISH:
                    lstSteps.Add(_txtHelper.GetText("lblStepMajAddPub"));
                    lstSteps.Add(_txtHelper.GetText("lblStepMajHttpd"));
                    lstSteps.Add(_txtHelper.GetText("lblStepAddBiLink"));
                    lstSteps.Add(_txtHelper.GetText("lblStepAddBoLic"));
                    lstSteps.Add(_txtHelper.GetText("lblStepInitializingSupervisor", "runtime"));
                    break;

                case CST_COMMAND_UNPUBLISH:
                    lstSteps.Add(_txtHelper.GetText("lblStepMajDelPub"));
                    lstSteps.Add(_txtHelper.GetText("lblStepMajHttpd"));
                    lstSteps.Add(_txtHelper.GetText("lblStepDelBoLic"));
                    break;
                        
                case CST_COMMAND_CONFIG:
                    lstSteps.Add(_txtHelper.GetText("lblStepBusObjConf"));
                    lstSteps.Add(_txtHelper.GetText("lblStepMajAdxIns"));
                    lstSteps.Add(_txtHelper.GetText("lblStepMajPubs"));

                    break;

                case CST_COMMAND_UNCONFIG:
                    lstSteps.Add(_txtHelper.GetText("lblStepBusObjUnConf"));
                    lstSteps.Add(_txtHelper.GetText("lblStepMajAdxIns"));
                    break;
            }
            // The text array and the state array have the same length, so they can be indexed
            // together.
            _lstStepText = lstSteps.ToArray();

            // Every step starts in "wait". Launch then moves the step at _nCurrentStep to "run"
            // and then to the result of its method.
            _lstStepState = new string[lstSteps.Count];
            for (int i = 0; i < lstSteps.Count; i++)
            {
                _lstStepState[i] = "wait";
            }
        }

        /// <summary>
        /// Configuration parameter
        /// </summary>
        public override string ConfiguratorParameters
        {
            get 
            {
                // Returns the "key=value" text built in CreateParameters.
                return this._strParameter;
            }
        }

        /// <summary>
        /// Launch configurator
        /// </summary>
        public override void LaunchConfigurator()
        {
            // Delegates to the virtual Launch, so a subclass can replace the whole workflow.
            Launch();
        }

        public virtual void Launch()
        {

            // The whole run is guarded. An exception marks the step at _nCurrentStep as "ko" and
            // still stamps the end time. The finally block closes both admin connections whether
            // the run succeeded or not.
            try
            {
                ConfiguratorTrace.Info("---------------------------------------------------------------------");
                // Start banner. Publish and unpublish share the same label, and an unknown command
                // gets the config label.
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
                // The start time uses the current culture's DateTime format.
                ConfiguratorTrace.Info(_txtHelper.GetText("lblStartProgress") + " " + DateTime.Now.ToString());

                string strReturn = "";

                // Config and unconfig path. Step 1 runs after step 0 returns "ok" or "warn". Step
                // 2 runs only for config, and only when step 1 returned exactly "ok"; a "warn"
                // from step 1 ends the sequence.
                if (StrCommand == CST_COMMAND_CONFIG || StrCommand == CST_COMMAND_UNCONFIG)
                {
                    // Config => étape 0
                    _nCurrentStep = 0;
                    // Each step follows the same pattern: mark it "run", rewrite the progress
                    // file, call the method, store its result, and rewrite the file again. This
                    // keeps the file showing which step was in flight if an exception escapes.
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();

                    // Config returns either "ok" or "ko".
                    strReturn = Config();

                    _lstStepState[_nCurrentStep] = strReturn;
                    CreateProgressFile();

                    // Adxinstall update => étape 1
                    if (strReturn == "ok" || strReturn == "warn")
                    {
                        // UpdateAdxInstall runs only when Config did not fail.
                        _nCurrentStep = 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();
                        strReturn = UpdateAdxInstall();

                        _lstStepState[_nCurrentStep] = strReturn;
                        CreateProgressFile();
                    }
                    
                    // Solution Update => étape 2
                    if (strReturn == "ok" && StrCommand == CST_COMMAND_CONFIG)
                    {
                        // Only the config command reaches this step. Unconfig has no third label,
                        // so index 2 would not exist for it.
                        _nCurrentStep = 2;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();

                        strReturn = UpdateSolutionpubs();
                        _lstStepState[_nCurrentStep] = strReturn;
                        CreateProgressFile();
                    }
                }
                else if (StrCommand == CST_COMMAND_PUBLISH)
                {
                    // Pour pouvoir continuer même si il y a un warning
                    bool blnContinue = true;

                    // Doc Update => étape 0
                    _nCurrentStep = 0;
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();

                    // DocPub writes the license totals straight into the fields. Step 3 removes
                    // the key for the old total and adds the key for the new total.
                    strReturn = DocPub(out this._nOldNbLic, out this._nNewNbLic);

                    _lstStepState[_nCurrentStep] = strReturn;
                    CreateProgressFile();

                    // Apache Update  => étape 1
                    if (strReturn != "ko")
                    {
                        // A "warn" from DocPub still lets the UpdateApache step run; only "ko"
                        // stops the sequence here.
                        _nCurrentStep = 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();

                        strReturn = UpdateApache();
                        _lstStepState[_nCurrentStep] = strReturn;
                        CreateProgressFile();
                    }
                    else
                    {
                        blnContinue = false;
                    }

                    // Link Add => étape 2
                    // Pour les warnings, on fait le update
                    if (strReturn != "ko" & blnContinue)
                    {
                        // Step 2 runs only if neither the documentation step nor UpdateApache
                        // returned "ko".
                        _nCurrentStep = 2;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();

                        strReturn = PubAddLink();

                        _lstStepState[_nCurrentStep] = strReturn;
                        CreateProgressFile();
                    }
                    else
                    {
                        // Rollback. Switching StrCommand to unpublish makes DocPub remove the
                        // component from the solution and this solution's entry from the
                        // publications file. Its return value is discarded, and the license fields
                        // are overwritten. This branch is also reached when step 0 itself failed,
                        // since blnContinue is then false.
                        StrCommand = CST_COMMAND_UNPUBLISH;
                        // On annule les modifications effectuées dans la doc
                        DocPub(out this._nOldNbLic, out this._nNewNbLic);
                        blnContinue = false;
                    }

                    if (strReturn != "ko" & blnContinue)
                    {
                        // Add licences numbers
                        _nCurrentStep = 3;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();

                        // Remove old nb lic
                        strReturn = PubDelLicence(this._nOldNbLic);
                        // The add runs only if the removal did not fail. A "ko" from the removal
                        // skips the add and stops the sequence.
                        if (strReturn == "ok" || strReturn == "warn")
                        {
                            string strTmp = strReturn;
                            // Add new nb lic
                            strReturn = PubAddLicence(this._nNewNbLic);
                            // When the add succeeds, the step keeps the removal's result, so a
                            // "warn" from the removal is still shown. A "warn" from the add is
                            // kept as it is. A "ko" from the add stops the sequence.
                            if (strReturn == "ok")
                            {
                                strReturn = strTmp;
                            }
                            else if (strReturn == "ko")
                            {
                                blnContinue = false;
                            }
                        }
                        else
                        {
                            blnContinue = false;
                        }
                        // Stores the combined result of step 3. A "ko" here leads into the
                        // rollback branch below.
                        _lstStepState[_nCurrentStep] = strReturn;
                        CreateProgressFile();
                    }
                    else
                    {
                        StrCommand = CST_COMMAND_UNPUBLISH;
                        // On annule les modifications effectuées dans la doc
                        DocPub(out this._nOldNbLic, out this._nNewNbLic);
                        blnContinue = false;
                    }
                    if (strReturn != "ko" & blnContinue)
                    {
                        // The supervisor step uses the command-line options array and the version
                        // read from the key file.
                        _nCurrentStep = 4;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();

                        // Only the exact value "R2" takes the V2 call. "R3", or a version left
                        // null when the key file was missing, takes the v3/v4 call.
                        if (this._busobjversion == "R2")
                        {
                            strReturn = this.PubSolInitSupBOV2();
                        }
                        else
                        {
                            strReturn = this.PubSolInitSupBOv3v4();
                        }

                        _lstStepState[_nCurrentStep] = strReturn;
                        CreateProgressFile();
                    }
                    else
                    {
                        // Rollback for a failure in step 3, or for an earlier failure carried in
                        // blnContinue.
                        StrCommand = CST_COMMAND_UNPUBLISH;
                        // On annule les modifications effectuées dans la doc
                        DocPub(out this._nOldNbLic, out this._nNewNbLic);
                        blnContinue = false;
                    }

                    if (strReturn == "ko" & blnContinue)
                    {
                        // Reached when only the supervisor step failed. The rollback result
                        // replaces strReturn but is not written into any step state.
                        StrCommand = CST_COMMAND_UNPUBLISH;
                        // On annule les modifications effectuées dans la doc
                        strReturn = DocPub(out this._nOldNbLic, out this._nNewNbLic);
                    }
                }
                else if (StrCommand == CST_COMMAND_UNPUBLISH)
                {
                    // Doc Update => étape 0
                    _nCurrentStep = 0;
                    // Unpublish path. DocPub runs with StrCommand still set to unpublish, so it
                    // removes the solution entry and computes the reduced license total.
                    _lstStepState[_nCurrentStep] = "run";
                    CreateProgressFile();

                    strReturn = DocPub(out this._nOldNbLic, out this._nNewNbLic);

                    _lstStepState[_nCurrentStep] = strReturn;
                    CreateProgressFile();

                    // Apache Update  => étape 1
                    if (strReturn == "ok" || strReturn == "warn") 
                    {
                        // UpdateApache runs only if DocPub did not fail. Otherwise strReturn stays
                        // "ko" and the license step below is skipped too.
                        _nCurrentStep = 1;
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();

                        strReturn = UpdateApache();
                        _lstStepState[_nCurrentStep] = strReturn;
                        CreateProgressFile();
                    }
                    if (strReturn != "ko")
                    {
                        // Add licences numbers
                        _nCurrentStep = 2;
                        // For example, if the entries totalled 70 and this solution's entry held
                        // 20, the key found for 70 (stage 200 with the defaults) is removed and
                        // the key found for 50 is added.
                        _lstStepState[_nCurrentStep] = "run";
                        CreateProgressFile();

                        // Remove old nb lic
                        strReturn = PubDelLicence(this._nOldNbLic);
                        if (strReturn == "ok" || strReturn == "warn")
                        {
                            string strTmp = strReturn;
                            // Add new nb lic
                            strReturn = PubAddLicence(this._nNewNbLic);
                            // A "warn" from the removal is kept only when the add returned "ok".
                            // Any other result from the add becomes the step state as it is.
                            if (strTmp == "warn" && strReturn == "ok")
                            {
                                strReturn = strTmp;
                            }
                        }
                        // If the removal returned "ko", the add is skipped and "ko" is stored.
                        _lstStepState[_nCurrentStep] = strReturn;
                        CreateProgressFile();
                    }
                }

                // End banner. If a publish was rolled back, StrCommand is now unpublish and that
                // label is traced; the text is the same as for publish.
                ConfiguratorTrace.Info(_txtHelper.GetText("lblEndProgress") + " " + DateTime.Now.ToString());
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
                // The end time is written as a short time string into the progress header, and
                // listeners are then notified through OnProgressChanged.
                this.XmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                OnProgressChanged(new System.EventArgs());
            }
            catch (Exception exc)
            {
                // Marks as failed whichever step was last assigned to _nCurrentStep, then rewrites
                // the progress file and the end time so observers see that the run has ended.
                _lstStepState[_nCurrentStep] = "ko";
                CreateProgressFile();
                this.XmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
                OnProgressChanged(new System.EventArgs());
                ConfiguratorTrace.Fatal("configuration aborted");
                ConfiguratorTrace.Fatal(exc.Message);
                if (BeldeLix.Console.Resources.Configuration.Config.GDEBUG)
                {
                    // The stack trace is traced only in debug mode; otherwise only the message is.
                    ConfiguratorTrace.Fatal(exc.StackTrace);
                }
            }
            finally
            {
                // Null-conditional closes are needed because AdxAdmSolution is created lazily by
                // the step methods and may never have been built, for instance in config or
                // unconfig.
                this.AdxAdmAdxInstall?.Close();
                this.AdxAdmSolution?.Close();
            }
        }

        /// <summary>
        /// Method de configuration SM
        /// </summary>
        /// <returns></returns>
        public string Config()
        {
            // Returns either "ok" or "ko". The password change runs only for the config command,
            // and only when the module's password text differs from the one stored on the
            // installed component.
            string strReturn = "ok";
            // Any response other than CST_RESPONSE_OK from AdxAdminConnect fails the step at once.
            string strResponse = AdxAdminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            ConfiguratorTrace.Info(_txtHelper.GetText("msgBeginConfigBusObj"));
            CAdxInstall adxInstall = null;
            // Loads the install descriptor from the admin server. Its component list is searched
            // next.
            strResponse = AdxAdmAdxInstall.GetAdxInstall(out adxInstall);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                AdxAdmAdxInstall.Close();
                ConfiguratorTrace.Error(_txtHelper.GetText("errCanGetAdxInstall"));
                ConfiguratorTrace.Error(strResponse);
                return "ko";
            }
            
            IAdxComponent adxCompBusObj = null;
            // Matches on the module's "name" attribute and the family "BUSOBJ". The first match
            // wins. With no match, the step returns "ko".
            string strCompName = this._xmlBusObj.SelectSingleNode("/module").Attributes["name"].InnerText;
            foreach (IAdxComponent adxComponent in adxInstall.Components)
            {
                if (adxComponent.Name == strCompName && adxComponent.Family == "BUSOBJ")
                {
                    adxCompBusObj = adxComponent;
                    break;
                }
            }

            if (adxCompBusObj == null)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errComponentNotFound"));
                return "ko";
            }

            // Recherche du port BusObj
            this._xmlBusObj.SelectSingleNode("/module/busobj.adxadmin.port").InnerText = AdxAdmAdxInstall.GetPort();

            // Si le password est différent que celui de l'adxinstall chargé (et qu'il ne s'agit pas d'un update), alors on doit changer le mot de
            // passe dans BusObj
            if (this._xmlBusObj.SelectSingleNode("/module/busobj.login.adminpwd").InnerText.Trim() != adxCompBusObj.GetStringValue("busobj.login.adminpwd") && StrCommand == CST_COMMAND_CONFIG)
            {
                // On recrypte le pwd puis on récupère la version décryptée
                string strPwdDec = AdxServer.DecryptPasswd(this._xmlBusObj.SelectSingleNode("/module/busobj.login.adminpwd").InnerText.Trim());
                // The comparison above is made on the stored text directly, before any decryption.
                // This holds the password decrypted and then encrypted again. It is written back
                // into the module XML only after the remote change succeeds.
                string strOldPwdCry = AdxServer.CryptPasswd(strPwdDec);

                // Récupération du script changepasswd.js sur le serveur local et envoi sur le serveur SM
                string strScriptDir = ResourceHelper.GetDefaultResourcesDirectory();
                // Same scripts directory as the one used when loading license keys.
                strScriptDir = strScriptDir + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformSep + "scripts" + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformSep + "BUSOBJ" + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformSep;

                string strSrcChgPwd = strScriptDir + "passwdchange.js";
                // The script is copied into the install server's temporary directory, with a path
                // built from that server's separator.
                string strDestChgPwd = AdxAdmAdxInstall.AdxSadfsqCli.AdxDirTmp + AdxAdmAdxInstall.PfSeparator + "passwdchange.js";
                strResponse = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(strSrcChgPwd, strDestChgPwd);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    AdxAdmAdxInstall?.Close();
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBusObjPwdScrPut") + " - " + strDestChgPwd);
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }

                // Exécution du script sur le serveur SM
                string strExec;
                // On a 64-bit host that is not WOW6432, the command uses the cscript under
                // %Windir%\SysWOW64; otherwise it uses plain cscript. The new password and the
                // component's current password are both passed decrypted and wrapped in double
                // quotes.
                if (AdxAdmAdxInstall.Is64Bits && !AdxAdmAdxInstall.IsWOW6432)
                {
                    strExec = "%Windir%\\SysWOW64\\cscript " + strDestChgPwd + " /NewPassword \"" + strPwdDec + "\" /Password \"" + AdxServer.DecryptPasswd(adxCompBusObj.GetStringValue("busobj.login.adminpwd")) + "\"";
                }
                else
                {
                    strExec = "cscript " + strDestChgPwd + " /NewPassword \"" + strPwdDec + "\" /Password \"" + AdxServer.DecryptPasswd(adxCompBusObj.GetStringValue("busobj.login.adminpwd")) + "\"";
                }

                string strOutPut = "";
                string strMsgErr = "";

                ConfiguratorTrace.Info(_txtHelper.GetText("msgBusObjPwdScrExec") + " - " + strDestChgPwd);
                // On a UNIX platform, the command is prefixed with a chmod 755 of the script,
                // joined with ";".
                if (AdxAdmAdxInstall.Platform == ConfigCST.CST_UNIX)
                {
                    strExec = "chmod 755 " + strDestChgPwd + ";" + strExec;
                }

                // Fails if the response is not OK or if anything was written to the error stream,
                // even when the command itself reported success.
                strResponse = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(strExec, out strOutPut, out strMsgErr);
                if (strResponse != AdxServer.CST_RESPONSE_OK || strMsgErr != "")
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBusObjPwdScrExec") + " - " + strDestChgPwd);
                    ConfiguratorTrace.Error(strResponse);
                    ConfiguratorTrace.Error(strMsgErr);
                    return "ko";
                }
                // Recherche du résultat

                string strContent = "";
                // The script's log is read from the path of the copied script with ".js" replaced
                // by ".log". For example, …/passwdchange.js is read as …/passwdchange.log.
                strResponse = AdxAdmAdxInstall.AdxSadfsqCli.ReadFile(strDestChgPwd.Replace(".js", ".log"), out strContent, AdxServer.ENCODING_ISO_8859_1);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    AdxAdmAdxInstall?.Close();
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBusObjScrGetLog") + " - " + strDestChgPwd.Replace(".js", ".log"));
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }
                // Only the literal text "Successfully changed password" counts as success. A log
                // without it fails the step.
                if (strContent.IndexOf("Successfully changed password") == -1)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("wngBusObjScrLog") + " - " + strDestChgPwd.Replace(".js", ".log"));
                    return "ko";
                }

                // Writes the new password back into the module XML, so the license scripts that
                // run afterwards in the same object decrypt the new password.
                this._xmlBusObj.SelectSingleNode("/module/busobj.login.adminpwd").InnerText = strOldPwdCry; 
                ConfiguratorTrace.Info(_txtHelper.GetText("msgBusObjScrPwdOk"));
            }

            ConfiguratorTrace.Info(_txtHelper.GetText("msgEndConfigBusObj"));
            return strReturn;
        }

        /// <summary>
        /// Permet l'ajout 
        /// </summary>
        /// <param name="pnNbLic">Nb Licences to add</param>
        /// <returns></returns>
        public string PubAddLicence(int pnNbLic)
        {
            // Returns "ok", "warn" or "ko". A license count of 5 or less does no remote work and
            // returns "ok"; for example, 5 adds nothing.
            int nbLics = pnNbLic;
            string strResponse = AdxAdminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            ConfiguratorTrace.Info(_txtHelper.GetText("msgBeginBoAddLic"));
            if (nbLics > 5)
            {
                // FindLicenseKey returns "" only when the key table is empty. That case is a
                // warning, not a failure, so the publish can go on.
                string strKEy = FindLicenseKey(nbLics);
                if (strKEy == "")
                {
                    ConfiguratorTrace.Warning(_txtHelper.GetText("wngLicKeyNotFound"));
                    return "warn";
                }
                // Récupération du script scriptlicensekey.js sur le serveur local et envoi sur le serveur SM
                string strScriptDir = ResourceHelper.GetDefaultResourcesDirectory();
                strScriptDir = strScriptDir + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformSep + "scripts" + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformSep + "BUSOBJ" + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformSep;

                string strSrcLicKey = strScriptDir + "scriptlicensekey.js";
                // The temporary directory is joined with the install's PfSeparator. The log file
                // name found below is appended to this same directory.
                string strDestTmpDir = AdxAdmAdxInstall.AdxSadfsqCli.AdxDirTmp + AdxAdmAdxInstall.PfSeparator; 
                string strDestLicKey = strDestTmpDir + "scriptlicensekey.js";
                strResponse = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(strSrcLicKey, strDestLicKey);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    AdxAdmAdxInstall?.Close();
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBusObjLicScrPut"));
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }

                // Exécution du script sur le serveur SM
                string strExec;
                // Runs the key script with the "add" command, the decrypted key and the decrypted
                // admin password taken from the module XML. The cscript choice follows the same
                // 64-bit rule as in Config.
                if (AdxAdmAdxInstall.Is64Bits && !AdxAdmAdxInstall.IsWOW6432)
                {
                    strExec = "%Windir%\\SysWOW64\\cscript " + strDestLicKey + " /Command add /License " + AdxServer.DecryptPasswd(strKEy) + " /Password " + AdxServer.DecryptPasswd(this._xmlBusObj.SelectSingleNode("/module/busobj.login.adminpwd").InnerText.Trim());
                }
                else
                {
                    strExec = "cscript " + strDestLicKey + " /Command add /License " + AdxServer.DecryptPasswd(strKEy) + " /Password " + AdxServer.DecryptPasswd(this._xmlBusObj.SelectSingleNode("/module/busobj.login.adminpwd").InnerText.Trim());
                }

                string strOutPut = "";
                string strMsgErr = "";

                ConfiguratorTrace.Info(_txtHelper.GetText("msgBusObjLicScrExec"));
                strResponse = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(strExec, out strOutPut, out strMsgErr);
                // As in Config, any text on the error stream is treated as a failure.
                if (strResponse != AdxServer.CST_RESPONSE_OK || strMsgErr != "")
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBusObjLicScrExec"));
                    ConfiguratorTrace.Error(strResponse);
                    ConfiguratorTrace.Error(strMsgErr);
                    return "ko";
                }
                // Recherche du résultat

                StringReader strRead = new StringReader(strOutPut);
                string strLine = null;
                string strFile = null;
                while ((strLine = strRead.ReadLine()) != null)
                {
                    if (strLine.IndexOf(".log") > -1)
                    {
                        strFile = strLine;
                        break;
                    }
                }
                // No such line means the log cannot be located, and the step returns "ko".
                if (strFile == null)
                {
                    AdxAdmAdxInstall.Close();
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBusObjScrGetLog"));
                    return "ko";
                }

                string strContent = "";
                string strFileSR = strDestTmpDir + strFile;
                strResponse = AdxAdmAdxInstall.AdxSadfsqCli.ReadFile(strFileSR, out strContent, AdxServer.ENCODING_ISO_8859_1);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    AdxAdmAdxInstall?.Close();
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBusObjScrGetLog") + " - file://" + AdxAdmAdxInstall.GetHostName() + "/" + strFileSR);
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }
                // A missing "Added License Key" marker gives "warn", not "ko". Launch then still
                // runs the supervisor step.
                if (strContent.IndexOf("Added License Key") == -1)
                {
                    AdxAdmAdxInstall?.Close();
                    ConfiguratorTrace.Warning(_txtHelper.GetText("errBusObjScrLog") + " - file://" + AdxAdmAdxInstall.GetHostName() + "/" + strFileSR);
                    return "warn";
                }
                ConfiguratorTrace.Info(_txtHelper.GetText("msgBusObjScrLicOk"));


            }
            ConfiguratorTrace.Info(_txtHelper.GetText("msgEndBoAddLic"));
            return "ok";
        }

        /// <summary>
        /// Permet la suppressin
        /// </summary>
        /// <param name="pnNbLic">Nb Licences to del</param>
        /// <returns></returns>
        public string PubDelLicence(int pnNbLic)
        {
            // Mirror of PubAddLicence with the "remove" command. It returns "ok", "warn" or "ko",
            // and does nothing for a license count of 5 or less.
            int nbLics = pnNbLic;
            string strResponse = AdxAdminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            ConfiguratorTrace.Info(_txtHelper.GetText("msgBeginBoDelLic"));
            if (nbLics > 5)
            {
                // The key is found the same way as for the add, so the old total maps to the same
                // stage key that was added when that total was reached.
                string strKEy = FindLicenseKey(nbLics);
                if (strKEy == "")
                {
                    ConfiguratorTrace.Warning(_txtHelper.GetText("wngLicKeyNotFound"));
                    return "warn";
                }
                // Récupération du script scriptlicensekey.js sur le serveur local et envoi sur le serveur SM
                string strScriptDir = ResourceHelper.GetDefaultResourcesDirectory();
                strScriptDir = strScriptDir + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformSep + "scripts" + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformSep + "BUSOBJ" + BeldeLix.Console.Resources.Configuration.Config.LocalPlatformSep;

                string strSrcLicKey = strScriptDir + "scriptlicensekey.js";
                // Here the separator is chosen from the platform: "/" on UNIX and "\" otherwise.
                // PubAddLicence uses PfSeparator instead.
                string strSep = "\\";
                if (AdxAdmAdxInstall.Platform == ConfigCST.CST_UNIX)
                {
                    strSep = "/";
                }
                string strDestTmpDir = AdxAdmAdxInstall.AdxSadfsqCli.AdxDirTmp + strSep;
                string strDestLicKey = strDestTmpDir + "scriptlicensekey.js";
                strResponse = AdxAdmAdxInstall.AdxSadfsqCli.CopyFile(strSrcLicKey, strDestLicKey);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    AdxAdmAdxInstall?.Close();
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBusObjLicScrPut"));
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }

                // Exécution du script sur le serveur SM
                string strExec = "";
                // Same cscript choice as in PubAddLicence, with "remove" as the command.
                if (AdxAdmAdxInstall.Is64Bits && !AdxAdmAdxInstall.IsWOW6432)
                {
                    strExec = "%Windir%\\SysWOW64\\cscript " + strDestLicKey + " /Command remove /License " + AdxServer.DecryptPasswd(strKEy) + " /Password " + AdxServer.DecryptPasswd(this._xmlBusObj.SelectSingleNode("/module/busobj.login.adminpwd").InnerText.Trim());
                }
                else
                {
                    strExec = "cscript " + strDestLicKey + " /Command remove /License " + AdxServer.DecryptPasswd(strKEy) + " /Password " + AdxServer.DecryptPasswd(this._xmlBusObj.SelectSingleNode("/module/busobj.login.adminpwd").InnerText.Trim());
                }

                string strOutPut = "";
                string strMsgErr = "";

                ConfiguratorTrace.Info(_txtHelper.GetText("msgBusObjLicScrExec"));
                // On a UNIX platform, the script is made executable first, in the same shell
                // command.
                if (AdxAdmAdxInstall.Platform == ConfigCST.CST_UNIX)
                {
                    strExec = "chmod 755 " + strDestLicKey + ";" + strExec;
                }

                strResponse = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(strExec, out strOutPut, out strMsgErr);
                if (strResponse != AdxServer.CST_RESPONSE_OK || strMsgErr != "")
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBusObjLicScrExec"));
                    ConfiguratorTrace.Error(strResponse);
                    ConfiguratorTrace.Error(strMsgErr);
                    return "ko";
                }
                // Recherche du résultat
                StringReader strRead = new StringReader(strOutPut);
                string strLine = null;
                string strFile = null;
                while ((strLine = strRead.ReadLine()) != null)
                {
                    if (strLine.IndexOf(".log") > -1)
                    {
                        strFile = strLine;
                        break;
                    }
                }
                if (strFile == null)
                {
                    AdxAdmAdxInstall?.Close();
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBusObjScrGetLog"));
                    return "ko";
                }

                string strContent = "";
                string strFileSR = strDestTmpDir + strFile;
                strResponse = AdxAdmAdxInstall.AdxSadfsqCli.ReadFile(strFileSR, out strContent, AdxServer.ENCODING_ISO_8859_1);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    AdxAdmAdxInstall?.Close();
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBusObjScrGetLog") + " - file://" + AdxAdmAdxInstall.GetHostName() + "/" + strFileSR);
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }
                // A missing "Removed License Key" marker gives "warn". Launch treats that as
                // non-blocking and still performs the add.
                if (strContent.IndexOf("Removed License Key") == -1)
                {
                    AdxAdmAdxInstall?.Close();
                    ConfiguratorTrace.Warning(_txtHelper.GetText("errBusObjScrLog") + " - file://" + AdxAdmAdxInstall.GetHostName() + "/" + strFileSR);
                    return "warn";
                }
                ConfiguratorTrace.Info(_txtHelper.GetText("msgBusObjScrLicOk"));


            }
            ConfiguratorTrace.Info(_txtHelper.GetText("msgEndBoDelLic"));
            return "ok";
        }

        /// <summary>
        /// ADX barbare method pour le moment V2
        /// </summary>
        /// <returns>Result</returns>
        public string PubSolInitSupBOV2()
        {
            // Returns "ok" or "ko". It calls the remote BIAR-import routine, then reads the
            // supervisor trace file that the routine names and looks for a success line.
            string strResponse = AdxAdminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            ConfiguratorTrace.Info(_txtHelper.GetText("msgBeginBoSupInit"));
            AdxClient adxCli = null;
            try
            {
                // Options 0 to 7 go to the client in order, so the array must hold at least eight
                // entries. Indexing a shorter or null array throws, and the catch below returns
                // "ko".
                adxCli = new AdxClient(_lststrOptionsAdxCliX3[0],
                                       _lststrOptionsAdxCliX3[1],
                                       _lststrOptionsAdxCliX3[2],
                                       _lststrOptionsAdxCliX3[3],
                                       _lststrOptionsAdxCliX3[4],
                                       _lststrOptionsAdxCliX3[5],
                                       _lststrOptionsAdxCliX3[6],
                                       _lststrOptionsAdxCliX3[7],
                                       CfgConfig);
                
                strResponse = adxCli.Connect();
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBoSupInit"));
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }
                // A long timeout is set before the remote call, which waits for the import routine
                // to finish.
                adxCli.SetLongTimeout();

                // Three empty string arguments are passed. A reply is accepted only with exactly
                // three entries; entry 2 holds the trace file path.
                ArrayList alInstruction = new ArrayList();
                alInstruction.Add("");
                alInstruction.Add("");
                alInstruction.Add("");

                ArrayList alReturn = null;
                strResponse = adxCli.SendCallRemote("PATCHABI:MAJBIAR", alInstruction, out alReturn);
                if (strResponse != AdxServer.CST_RESPONSE_OK || alReturn == null || alReturn.Count != 3)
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
                // Recherche du fichier de trace
                IServer srvAdxAdmX3 = ServerProvider.GetServer(this._solpublished.Server, this.CfgConfig);
                if (this.AdxAdmSolution == null)
                {
                    try
                    {
                        // The solution's admin client is created here if no earlier step created
                        // it. It connects to the server that hosts the solution, not to the
                        // install server.
                        AdxAdmSolution = ClientBuilder.NewAdxAdmin(srvAdxAdmX3.GetHostName(), srvAdxAdmX3.GetPort(), srvAdxAdmX3.GetUser(), srvAdxAdmX3.GetPwd(), this.CfgConfig);
                    }
                    catch (Exception exc)
                    {
                        ConfiguratorTrace.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvAdxAdmX3.GetHostName() + ")");
                        ConfiguratorTrace.Error(exc.Message);
                        return "ko";
                    }
                }

                // Connect if server is not connected
                if (!this.AdxAdmSolution.IsServerConnected())
                {
                    strResponse = this.AdxAdmSolution.Connect();
                    if (strResponse != AdxServer.CST_RESPONSE_OK)
                    {
                        ConfiguratorTrace.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvAdxAdmX3.GetHostName() + ")");
                        ConfiguratorTrace.Error(strResponse);
                        return "ko";
                    }
                }

                // If the returned path contains "@", only the text after the first "@" is kept.
                // For example, "x@/tmp/sup.tra" becomes "/tmp/sup.tra". The messages below still
                // show the raw value.
                string strPathSupLog = (string)alReturn[2];
                if (strPathSupLog.IndexOf("@") != -1)
                {
                    strPathSupLog = strPathSupLog.Split('@')[1];
                }
                
                strResponse = AdxAdmSolution.AdxSadfsqCli.IsFileExist(strPathSupLog);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errSupTrace") + " - (" + alReturn[2] + ")");
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }

                // Lecture du fichier de trace
                string strContent = null;
                bool blnFound = false;
                strResponse = AdxAdmSolution.AdxSadfsqCli.ReadFile(strPathSupLog, out strContent);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errReadSupTrace") + " - (" + alReturn[2] + ")");
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }
            
                // On parcours le fichier de trace

                StringReader lstStringReaderContent = new StringReader(strContent);
                // Stops at the first line that contains "BIAR File Imported successfully". If no
                // line has it, the step fails.
                while (lstStringReaderContent.Peek() != -1)
                {
                    if (lstStringReaderContent.ReadLine().IndexOf("BIAR File Imported successfully") != -1)
                    {
                        blnFound = true;
                        break;
                    }
                }

                // En fonction du résultat, affichage du trace
                if (blnFound)
                {
                    ConfiguratorTrace.Info(_txtHelper.GetText("msgSupervisorInitializationOk"));
                    ConfiguratorTrace.Info(string.Format(_txtHelper.GetText("_SB_MSG_TraceFile"), "file://" + AdxAdmSolution.GetHostName() + "/" + (string)alReturn[2]));
                }
                else
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBoSupInit"));
                    ConfiguratorTrace.Error(string.Format(_txtHelper.GetText("_SB_MSG_TraceFile"), "file://" + AdxAdmSolution.GetHostName() + "/" + (string)alReturn[2]));
                    return "ko";
                }
            }
            catch (Exception exc)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errBoSupInitEx"));
                ConfiguratorTrace.Error(exc.Message);
                return "ko";
            }
            finally
            {
                // The finally block closes the client on every exit, including the early returns
                // inside the try.
                if(adxCli != null)
                {
                    adxCli.Close();
                }
            }

            ConfiguratorTrace.Info(_txtHelper.GetText("msgEndBoSupInit"));
            return "ok";
        }

        /// <summary>
        /// ADX barbare method pour la version v3 et v4
        /// </summary>
        /// <returns></returns>
        public string PubSolInitSupBOv3v4()
        {
            // Returns "ok", "warn" or "ko" according to the status code in the reply of the v3/v4
            // import routine.
            string strResponse = AdxAdminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            ConfiguratorTrace.Info(_txtHelper.GetText("msgBeginBoSupInit"));
            AdxClient adxCli = null;
            try
            {
                // Uses the same eight options as the V2 method, so the array must hold at least
                // eight entries.
                adxCli = new AdxClient(_lststrOptionsAdxCliX3[0],
                                       _lststrOptionsAdxCliX3[1],
                                       _lststrOptionsAdxCliX3[2],
                                       _lststrOptionsAdxCliX3[3],
                                       _lststrOptionsAdxCliX3[4],
                                       _lststrOptionsAdxCliX3[5],
                                       _lststrOptionsAdxCliX3[6],
                                       _lststrOptionsAdxCliX3[7],
                                       CfgConfig);

                strResponse = adxCli.Connect();
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBoSupInit"));
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }
                adxCli.SetLongTimeout();

                // Sends five arguments: two empty strings and three "vide" fillers. A reply is
                // accepted only with exactly five entries.
                ArrayList alInstruction = new ArrayList();
                alInstruction.Add("");
                alInstruction.Add("");
                alInstruction.Add("vide"); 
                alInstruction.Add("vide");
                alInstruction.Add("vide");
                
                ArrayList alReturn = null;
                strResponse = adxCli.SendCallRemote("PATCHABI:MAJBIARV3", alInstruction, out alReturn);
                if (strResponse != AdxServer.CST_RESPONSE_OK || alReturn == null || alReturn.Count != 5)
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

                // Entry 2 is the status: "1" means success, "2" a warning, and anything else a
                // failure. Entry 4 holds the message to trace and entry 3 the trace file path.
                if ((string)alReturn[2] == "1")
                {
                    ConfiguratorTrace.Info((string)alReturn[4]);
                    // This relies on AdxAdmSolution having been created by the earlier publish
                    // steps. If it were null, the exception would land in the catch and the step
                    // would return "ko".
                    ConfiguratorTrace.Info(string.Format(_txtHelper.GetText("_GL_MSG_SeeTrace"), "file://" + AdxAdmSolution.GetHostName() + "/" + (string)alReturn[3]));
                }
                else if((string)alReturn[2] == "2")
                {
                    ConfiguratorTrace.Warning((string)alReturn[4]);
                    ConfiguratorTrace.Warning(string.Format(_txtHelper.GetText("_GL_MSG_SeeTrace"), "file://" + AdxAdmSolution.GetHostName() + "/" + (string)alReturn[3]));
                    return "warn";
                }
                else
                {
                    ConfiguratorTrace.Error((string)alReturn[4]);
                    ConfiguratorTrace.Error(string.Format(_txtHelper.GetText("_GL_MSG_SeeTrace"), "file://" + AdxAdmSolution.GetHostName() + "/" + (string)alReturn[3]));
                    return "ko";
                }
            }
            catch (Exception exc)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errBoSupInitEx"));
                ConfiguratorTrace.Error(exc.Message);
                return "ko";
            }
            finally
            {
                if (adxCli != null)
                {
                    adxCli.Close();
                }
            }

            ConfiguratorTrace.Info(_txtHelper.GetText("msgEndBoSupInit"));
            return "ok";
        }

            

        #region Method update solution

        /// <summary>
        /// Gère la mise à jour d'Apache et des paramètres httpd.
        /// </summary>
        /// <returns></returns>
        public string UpdateApache()
        {
            // Returns "ok", "warn" or "ko". It reloads the solution descriptor and reruns the
            // application configurator with the "/HTTP" option. The result is the worst step
            // status that configurator reports.
            string strResponse = AdxAdminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            IServer srvAdxAdmX3 = ServerProvider.GetServer(this._solpublished.Server, this.CfgConfig);
            // Same lazy creation of the solution admin client as in DocPub, except that Connect is
            // then called unconditionally.
            if (this.AdxAdmSolution == null)
            {
                try
                {
                    AdxAdmSolution = ClientBuilder.NewAdxAdmin(srvAdxAdmX3.GetHostName(), srvAdxAdmX3.GetPort(), srvAdxAdmX3.GetUser(), srvAdxAdmX3.GetPwd(), this.CfgConfig);
                }
                catch (Exception exc)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvAdxAdmX3.GetHostName() + ")");
                    ConfiguratorTrace.Error(exc.Message);
                    return "ko";
                }
            }
            strResponse = this.AdxAdmSolution.Connect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvAdxAdmX3.GetHostName() + ")");
                ConfiguratorTrace.Error(strResponse);
                return "ko";
            }

            ConfiguratorTrace.Info(_txtHelper.GetText("msgBeginBoHttpMaj"));

            // solution.xml is read from the solution's configuration path, using the solution
            // server's separator.
            string strSolFile = this._solpublished.ConfigPath + this.AdxAdmSolution.PfSeparator + "solution.xml";

            byte[] bytContent = null;
            ConfiguratorTrace.Info(_txtHelper.GetText("msgLoadSolutionFile"));
            strResponse = this.AdxAdmSolution.AdxSadfsqCli.GetFile(strSolFile, out bytContent);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errCanGetSolution"));
                ConfiguratorTrace.Error(strResponse);
                return "ko";
            }

            XmlDocument xmlFile = new XmlDocument();
            try
            {
                // Loading from the raw bytes through a stream lets XmlDocument pick the encoding
                // from the file's own declaration or byte order mark.
                xmlFile.Load(new MemoryStream(bytContent));
            }
            catch (Exception exc)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errInvalidXml"));
                ConfiguratorTrace.Error(exc.Message);
                return "ko";
            }

            CAdxSolution adxSolBack = new CAdxSolution(this.CfgConfig);
            adxSolBack.FromXml(xmlFile);
            CAdxSolution adxSol = new CAdxSolution(this.CfgConfig);
            adxSol.FromXml(xmlFile);

            // An empty application.http.apachedir value stops the step with "ko" before any
            // configuration is run.
            if (adxSol.ComponentApplication.GetStringValue("application.http.apachedir") == "")
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errApachSrvRequire"));
                return "ko";
            }
            
            try
            {
                IAdxComponent adxComp = adxSol.ComponentApplication;
                IAdxComponent rtMain = adxSol.ComponentRuntimeMain;
                string[] strOptionAdxCli = new string[1] { "/HTTP" };
                // The nested configurator gets the solution, the application and main runtime
                // component XML, and "/HTTP" as its only option.
                ApplicationConfigurator appCfg = new ApplicationConfigurator(adxSol, adxComp.ToXml(), rtMain.ToXml(), strOptionAdxCli, this.BusobjCtrl, this.CfgConfig);
                // Messages from the nested configurator are forwarded into this configurator's
                // trace.
                appCfg.ConfiguratorTrace.TraceWrited += new EventTraceWriteHandler(MonitorConfigurationTrace);
                appCfg.LaunchConfigurator();
                XmlNodeList lstSteps = appCfg.XmlProgress.SelectNodes("/progress/step");
                bool blnIsKo = false;
                bool blnIsWarn = false;
                // Merges the nested steps' statuses: any "ko" gives "ko", otherwise any "warn"
                // gives "warn", otherwise the step is "ok". For example, ok, warn, ok gives
                // "warn".
                foreach (XmlNode xmlStep in lstSteps)
                {
                    string strTagValue = xmlStep.SelectSingleNode("./status").InnerText;
                    if (strTagValue == "ko")
                    {
                        blnIsKo = true;
                    }
                    else if (strTagValue == "warn")
                    {
                        blnIsWarn = true;
                    }
                }
                if (blnIsKo)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errBoHttpMaj"));
                    return "ko";
                }
                else if (blnIsWarn)
                {
                    ConfiguratorTrace.Warning(_txtHelper.GetText("warnBoHttpMaj"));
                    return "warn";
                }
                else
                {
                    ConfiguratorTrace.Info(_txtHelper.GetText("msgOkBoHttpMaj"));
                }
            }
            catch (Exception exc)
            {
                // Any exception thrown by the nested configurator becomes "ko", with the exception
                // message appended to the error text.
                ConfiguratorTrace.Error(_txtHelper.GetText("errBoHttpMaj") + "\r\n" + _txtHelper.GetText("errProgressEchec") + "\r\n" + exc.Message);
                return "ko";
            }
            ConfiguratorTrace.Info(_txtHelper.GetText("msgEndBoHttpMaj"));
            return "ok";
        }

        /// <summary>
        /// Event Handler on web component update
        /// </summary>
        /// <param name="sender">Source</param>
        /// <param name="arg">TraceWriteEvent</param>
        private void MonitorConfigurationTrace(object sender, TraceWriteEventArgs arg)
        {
            // Every forwarded message is traced at info level, whatever level it had in the nested
            // configurator.
            ConfiguratorTrace.Info(arg.StrMessage);
        }

        /// <summary>
        /// Update documentation
        /// </summary>
        /// <param name="pnNbOldLic">Number of licences to remove</param>
        /// <param name="pnNbNewLic">Number of licences to add</param>
        /// <returns></returns>
        public string DocPub(out int pnNbOldLic, out int pnNbNewLic)
        {
            // Both totals are zeroed first, so every early return leaves 0 and 0 in Launch's
            // fields.
            pnNbOldLic = 0;
            pnNbNewLic = 0;

            // Can become "warn" when the secondary count is unreadable or a WEB module is found on
            // publish. It is then passed through SaveSolution.
            string strReturn = "ok";

            string strResponse = AdxAdminConnect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                return "ko";
            }

            IServer srvAdxAdmX3 = ServerProvider.GetServer(this._solpublished.Server, this.CfgConfig);
            if (this.AdxAdmSolution == null)
            {
                try
                {
                    AdxAdmSolution = ClientBuilder.NewAdxAdmin(srvAdxAdmX3.GetHostName(), srvAdxAdmX3.GetPort(), srvAdxAdmX3.GetUser(), srvAdxAdmX3.GetPwd(), this.CfgConfig);
                }
                catch (Exception exc)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvAdxAdmX3.GetHostName() + ")");
                    ConfiguratorTrace.Error(exc.Message);
                    return "ko";
                }
            }
            strResponse = this.AdxAdmSolution.Connect();
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + srvAdxAdmX3.GetHostName() + ")");
                ConfiguratorTrace.Error(strResponse);
                return "ko";
            }
            ConfiguratorTrace.Info(_txtHelper.GetText("msgBeginDocPub"));

            // Three files are involved. solution.xml and FOLDERS.xml are on the solution server.
            // The publications file is in the component's path on the install server, joined with
            // that server's separator.
            string strSolFile = this._solpublished.ConfigPath + this.AdxAdmSolution.PfSeparator + "solution.xml";
            string strListLicenceFile = this._solpublished.ConfigPath + this.AdxAdmSolution.PfSeparator + "FOLDERS.xml";
            string strPubsFile = this._xmlBusObj.SelectSingleNode("/module/component.busobj.path").InnerText + this.AdxAdmAdxInstall.PfSeparator + BusObjCST.CST_PUBLISH_FILENAME;
        
            // Solution file
            byte[] bytContent = null;
            ConfiguratorTrace.Info(_txtHelper.GetText("msgLoadSolutionFile"));
            strResponse = this.AdxAdmSolution.AdxSadfsqCli.GetFile(strSolFile, out bytContent);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errCanGetSolution"));
                ConfiguratorTrace.Error(strResponse);
                return "ko";
            }

            System.Xml.XmlDocument xmlFile = new System.Xml.XmlDocument();
            try
            {
                xmlFile.Load(new MemoryStream(bytContent));
            }
            catch (Exception exc)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errInvalidXml"));
                ConfiguratorTrace.Error(exc.Message);
                return "ko";
            }

            CAdxSolution adxSol = new CAdxSolution(this.CfgConfig);
            adxSol.FromXml(xmlFile);
            CAdxSolution adxSolBack = new CAdxSolution(this.CfgConfig);
            adxSolBack.FromXml(xmlFile);

            // List Licences file
            byte[] bytContentLic = null;
            ConfiguratorTrace.Info(_txtHelper.GetText("msgLoadFolders"));
            strResponse = this.AdxAdmSolution.AdxSadfsqCli.GetFile(strListLicenceFile, out bytContentLic);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errCanGetFolders"));
                ConfiguratorTrace.Error(strResponse);
                return "ko";
            }

            XmlDocument xmlFileLic = new XmlDocument();
            try
            {
                xmlFileLic.Load(new MemoryStream(bytContentLic));
            }
            catch (Exception exc)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errInvalidXml"));
                ConfiguratorTrace.Error(exc.Message);
                return "ko";
            }

            // Set licences numbers
            int nbLicsPrimary = 0;
            try
            {
                // The primary session count is required: if the node is missing or holds a
                // non-integer, the step returns "ko". The secondary count below is optional and
                // only lowers the result to "warn".
                nbLicsPrimary = Int32.Parse(xmlFileLic.SelectSingleNode("INFOFOLDERS/DEFLIC/SESPRI").InnerText.Trim());
            }
            catch (Exception exc)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errLoadLicsPrimary"));
                ConfiguratorTrace.Error(exc.Message);
                return "ko";
            }
            int nbLicsSecondary = 0;
            try
            {
                nbLicsSecondary = Int32.Parse(xmlFileLic.SelectSingleNode("INFOFOLDERS/DEFLIC/SESSEC").InnerText.Trim());
            }
            catch (Exception exc)
            {
                ConfiguratorTrace.Warning(_txtHelper.GetText("warnLoadLicsSecondary"));
                ConfiguratorTrace.Warning(exc.Message);
                strReturn = "warn";
            }

            
            // Publications file
            System.Xml.XmlDocument xmlLstPubs = null;
            // An existing publications file is loaded. Otherwise the step starts from an empty
            // boworld skeleton, which is written out at save time.
            if (this.AdxAdmAdxInstall.AdxSadfsqCli.IsFileExist(strPubsFile) == AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Info(_txtHelper.GetText("msgLoadPubsFile"));
                byte[] bytContenBoworldt = null;
                strResponse = this.AdxAdmAdxInstall.AdxSadfsqCli.GetFile(strPubsFile, out bytContenBoworldt);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errLoadPubFile"));
                    ConfiguratorTrace.Error(strResponse);
                    return "ko";
                }

                XmlDocument xmlFileBoworld = new XmlDocument();
                try
                {
                    xmlFileBoworld.Load(new MemoryStream(bytContenBoworldt));
                }
                catch (Exception exc)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errInvalidXml"));
                    ConfiguratorTrace.Error(exc.Message);
                    return "ko";
                }
                xmlLstPubs = xmlFileBoworld;
            }
            else
            {
                System.Xml.XmlDocument xmlBoworldCur = new XmlDocument();
                xmlBoworldCur.LoadXml("<boworld><data><solutions/></data></boworld>");
                xmlLstPubs = xmlBoworldCur;
            }
            
            // Add BO component infomrations to solution
            CAdxComponent adxCompBusObj = new CAdxComponent(this._xmlBusObj, this.CfgConfig);
            if (StrCommand == CST_COMMAND_PUBLISH)
            {
                // Add BO in solution
                adxSol.Components.Add(adxCompBusObj);

                // Calcul licences numbers
                System.Xml.XmlDocument xmlSol = new System.Xml.XmlDocument();
                // The license count for this solution is its primary count plus its secondary
                // count. For example, 15 plus 5 gives 20.
                int nbLicsSolution = nbLicsPrimary + nbLicsSecondary;
                // Read infos soluution and calcul licence number
                foreach (XmlNode xmlInfosol in xmlLstPubs.SelectNodes("/boworld/data/solutions/solution"))
                {
                    try
                    {
                        // Sums the "nb" attribute over every entry already published. An entry
                        // whose value does not parse is skipped with a warning. For example,
                        // entries of 10 and 20 give an old total of 30, and with 20 for this
                        // solution the new total is 50.
                        pnNbOldLic += Int32.Parse(xmlInfosol.Attributes["nb"].InnerText);
                    }
                    catch (Exception)
                    {
                        ConfiguratorTrace.Warning(_txtHelper.GetText("wngBoworldReadLic") + " - " + xmlInfosol.Attributes["id"].InnerText);
                    }
                }
                // Add Number licences
                pnNbNewLic = pnNbOldLic + nbLicsSolution;
                // Add Solution
                xmlSol.LoadXml("<solution id='" + this._solpublished.Name + 
                               "' host='" + this._solpublished.Server +
                               "' path='" + this._solpublished.ConfigPath + 
                               "' nb='" + nbLicsSolution + "'><proxypass>/businessobjects/</proxypass><solutionbis/></solution>");
                // Bi config 
                xmlSol.SelectSingleNode("/solution/solutionbis").AppendChild(xmlSol.ImportNode(this._solBipublished, true));
                // The new entry, including the deep copy of the BI node under solutionbis, is
                // imported into the publications document and appended after the existing entries.
                xmlLstPubs.SelectSingleNode("/boworld/data/solutions").AppendChild(xmlLstPubs.ImportNode(xmlSol.DocumentElement, true));
                
                // A module of family WEB in the loaded solution file lowers the result to "warn"
                // but does not stop the publish.
                if(xmlFile.SelectSingleNode("/solution/module[@family='WEB']") != null)
                {
                    ConfiguratorTrace.Warning(_txtHelper.GetText("wngBoSolWebPublished"));
                    strReturn = "warn";
                }
            }
            else
            {
                // Erase BO in solution
                IAdxComponent componentTmp = null;
                // The matching component must agree on name, type and family, and on the server
                // name after resolving both names to full host names. A missing match only traces
                // a warning.
                foreach (IAdxComponent adxMyComp in adxSol.Components)
                {
                    if (adxMyComp.Name == adxCompBusObj.Name &&
                        adxMyComp.Type == adxCompBusObj.Type &&
                        adxMyComp.Family == adxCompBusObj.Family &&
                        Server.GetFullHostName(adxMyComp.ServerName, this.CfgConfig) == Server.GetFullHostName(adxCompBusObj.ServerName, this.CfgConfig))
                    {
                        componentTmp = adxMyComp;
                        break;
                    }
                }
                if (componentTmp == null)
                {

                    ConfiguratorTrace.Warning(_txtHelper.GetText("errComponentNotFound"));
                }
                else
                {
                    adxSol.Components.Remove(componentTmp);
                }
                // Calcul licences numbers
                int nbLicsSol = 0;
                // Read infos soluution and calcul licence number
                foreach (XmlNode xmlInfosol in xmlLstPubs.SelectNodes("/boworld/data/solutions/solution"))
                {
                    try
                    {
                        // This old total still includes this solution's own entry, which is
                        // subtracted below.
                        pnNbOldLic += Int32.Parse(xmlInfosol.Attributes["nb"].InnerText);
                    }
                    catch (Exception)
                    {
                        ConfiguratorTrace.Warning(_txtHelper.GetText("wngBoworldReadLic") + " - " + xmlInfosol.Attributes["id"].InnerText);
                    }
                }
                // Read infos soluution and calcul licence number
                foreach (XmlNode xmlInfosol in xmlLstPubs.SelectNodes("/boworld/data/solutions/solution[@id='" + this._solpublished.Name + "']"))
                {
                    // Only entries with this solution's name are considered. The entry's host,
                    // resolved to a full host name, is compared with the solution's Server value
                    // as it is. Each match is removed, and the count of the last one parsed is
                    // kept.
                    if (Server.GetFullHostName(xmlInfosol.Attributes["host"].InnerText, this.CfgConfig) == this._solpublished.Server)
                    {
                        try
                        {
                            nbLicsSol = Int32.Parse(xmlInfosol.Attributes["nb"].InnerText);
                        }
                        catch (Exception) { }
                        // Remove
                        xmlInfosol.ParentNode.RemoveChild(xmlInfosol);
                    }
                }
                // For example, entries totalling 70 with 20 for this solution give a new total of
                // 50. If no entry matched, the new total equals the old one.
                pnNbNewLic = pnNbOldLic - nbLicsSol;
            }
            // Save solution
            
            strResponse = this.BusobjCtrl.SaveSolutionXmlAndJson(adxSol, this.CfgConfig);
            // The solution is saved first. If that fails, the publications file is left untouched
            // and the step returns "ko".
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errSaveSolution") + "\n" + strResponse);
                return "ko";
            }

            // The backup taken before the changes lets SaveSolution restore solution.xml if
            // writing the publications file fails.
            return SaveSolution(strReturn, strSolFile, strPubsFile, adxSolBack, xmlLstPubs);
        }

        /// <summary>
        /// Writes the publications document as indented UTF-8 text. If that write fails, it puts
        /// back the solution file from the pre-change snapshot and returns "ko", whether or not the
        /// restore succeeded. On success it returns the status passed in.
        /// </summary>
        private string SaveSolution(string strReturn, string solutionFilename, string strPubsFilename, CAdxSolution adxSolBack, XmlDocument xmlLstPubs)
        {
            // Save Pubs file
            ConfiguratorTrace.Info(_txtHelper.GetText("msgSaveSolution"));
            MemoryStream memStream = new MemoryStream();
            XmlTextWriter xmlWrite = new XmlTextWriter(
            memStream, System.Text.Encoding.UTF8);
            xmlWrite.Formatting = System.Xml.Formatting.Indented;
            xmlWrite.WriteStartDocument();
            System.Xml.XmlDocument xmlPubsSave = new System.Xml.XmlDocument();
            // Copying the document element into a fresh document means only that element is
            // written after the declaration produced by WriteStartDocument.
            xmlPubsSave.AppendChild(xmlPubsSave.ImportNode(xmlLstPubs.DocumentElement, true));
            xmlPubsSave.WriteContentTo(xmlWrite);
            xmlWrite.Flush();
            StreamReader stream = new StreamReader(memStream);
            // The writer leaves the stream at its end, so it is rewound before the text is read
            // back.
            memStream.Seek(0, SeekOrigin.Begin);
            string strContenu = stream.ReadToEnd();
            stream.Close();
            xmlWrite.Close();
            string strResponse = this.AdxAdmAdxInstall.AdxSadfsqCli.PutFile(strPubsFilename, strContenu);
            if (strResponse != AdxServer.CST_RESPONSE_OK)
            {
                ConfiguratorTrace.Error(_txtHelper.GetText("errSavePubs") + "\n" + strResponse);
                ConfiguratorTrace.Info(_txtHelper.GetText("msgSaveSolution") + "\n" + strResponse);
                // Restore Solution file
                string strContentSol;
                MemoryStream memStreamSol = new MemoryStream();
                using (System.Xml.XmlTextWriter xmlWriteSolution = new XmlTextWriter(
                       memStreamSol, System.Text.Encoding.UTF8))
                {
                    xmlWriteSolution.Formatting = System.Xml.Formatting.Indented;
                    xmlWriteSolution.WriteStartDocument();
                    // The solution is rebuilt from the snapshot parsed before the component was
                    // added or removed, so the restore undoes this call's change to the solution.
                    adxSolBack.ToXml().WriteContentTo(xmlWriteSolution);
                    xmlWriteSolution.Flush();
                    memStreamSol.Seek(0, SeekOrigin.Begin);
                    StreamReader streamSol = new StreamReader(memStreamSol);
                    strContentSol = streamSol.ReadToEnd();
                }

                // The restore goes to the solution server through AdxAdmSolution, while the
                // publications file went to the install server.
                strResponse = this.AdxAdmSolution.AdxSadfsqCli.PutFile(solutionFilename, strContentSol);
                if (strResponse != AdxServer.CST_RESPONSE_OK)
                {
                    ConfiguratorTrace.Error(_txtHelper.GetText("errSaveSolution"));
                    ConfiguratorTrace.Error(strResponse);
                }
                return "ko";
            }

            ConfiguratorTrace.Info(_txtHelper.GetText("msgEndDocPub"));

            return strReturn;
        }
        #endregion Method update solution


        /// <summary>
        /// Méthode permettant de retourner la bonne clé en fonction du nombre de licences à ajouter
        /// </summary>
        /// <param name="pNb">Le nombre de licences à ajouter</param>
        /// <returns></returns>
        protected string FindLicenseKey(int pNb)
        {
            // An empty table returns "". Both license methods treat that as a "warn" with no
            // remote work.
            if (this._tblLicenceKeys.Count == 0)
            {
                return "";
            }
            // SortedList keys enumerate in ascending order, so the first stage at or above the
            // request wins. With the default stages, 45 gives stage 50, 50 gives 50, and 201 gives
            // 500.
            foreach (int nbLic in this._tblLicenceKeys.Keys)
            {
                if (pNb <= nbLic)
                {
                    return (string)this._tblLicenceKeys[nbLic];
                }
            }

            // A request above the largest stage gets the largest stage's key. With the defaults,
            // 900 gives stage 500.
            return (string)this._tblLicenceKeys.GetByIndex(this._tblLicenceKeys.Count - 1);
        }
    }
}
