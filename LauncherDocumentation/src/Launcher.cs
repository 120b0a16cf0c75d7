/*
 * Command-line launcher that configures a documentation server component, publishes or unpublishes
 * a solution on it, and compresses or expands its files. Switch properties store the component
 * name, host, target file and solution name, while each action switch runs its action as soon as
 * it is set. Every action resolves a template XML for the target with LoadTargetDocumentation,
 * then builds the live component from the host's install descriptor with
 * LoadDocumentationFromHost, and finally hands the component to a DocConfigurator run through
 * MonitorConfigurator. Init switches tracing to batch mode and loads the solution and
 * documentation modules, which supply the console's solution list, the known documentation servers
 * and the controller. Main registers a resolver that loads missing assemblies from a modules
 * folder beside the executable.
 */
#region Imports

using log4net;
using System;
using System.IO;
using System.Security;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Launcher;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Solution;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Documentation.Configurators;

#endregion

namespace BeldeLix.Console.Documentation
{
    /// <summary>
    /// Launcher for the documentation module; its action switches need InitModule to have filled
    /// _moduleDoc, _docCtrl and _moduleSolution first.
    /// </summary>
    internal class Launcher : CLauncherBase
    {
        #region static members

        // Get the logger for this class
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // Module name
        private static readonly string CST_MODULE_NAME = "documentation";

        #endregion

        #region members

        /// <summary>
        /// Component name from the name switch, stored trimmed; when empty, LoadTargetDocumentation
        /// fills it from the template's name attribute.
        /// </summary>
        private string _strDocName = null;
        /// <summary>
        /// Host from the host switch; when empty, LoadTargetDocumentation fills it with the full
        /// host name taken from the template's servername.
        /// </summary>
        private string _strDocHost = null;
        /// <summary>
        /// Path of an XML file read by LoadTargetDocumentation; when set it takes priority over the
        /// name and host switches.
        /// </summary>
        private string _strTargetDoc = null;

        /// <summary>
        /// Documentation module created by InitModule; it supplies the list of known documentation
        /// servers and the controller.
        /// </summary>
        private ModuleDocumentation _moduleDoc = null;
        /// <summary>
        /// Controller from the documentation module, passed to every DocConfigurator and used to
        /// test the solution name.
        /// </summary>
        private DocumentationCtrl _docCtrl = null;
        /// <summary>
        /// Set only when InitModule succeeds, so the modules are loaded at most once per launcher.
        /// </summary>
        private bool _bmoduleInit = false;

        /// <summary>
        /// Solution name from the solution switch, stored trimmed; LoadSolutionFromHost stops
        /// without it.
        /// </summary>
        private string _strSolutionName = null;
        /// <summary>
        /// Solution module whose CAdxSolutionList is searched for the solution name.
        /// </summary>
        private ModuleSolution _moduleSolution = null;

        public override string ConfigName
        {
            // Returns the fixed module name, which also appears in the module load error log.
            get { return CST_MODULE_NAME; }
        }

        /// <summary>
        /// Template whose root element has name and type attributes and label, comment, configpath
        /// and servername children; host-side steps read and rewrite these values.
        /// </summary>
        public XmlDocument AdxXmlDefTargetDoc { get; set; }
        /// <summary>
        /// Component built from a target file; it is assigned only when the doc switch is set, and
        /// ConfigureDocumentation needs it.
        /// </summary>
        public IAdxComponent AdxTargetDoc { get; set; }

        #endregion members

        #region API members

        [CommandLineSwitch("name", "Set working Orbis ERP Documentation Server name"), CommandLineAlias("N")]
        public string DocName
        {
            // The value is trimmed on assignment, so it must not be null.
            set { _strDocName = value.Trim(); }
            get
            {
                return _strDocName;
            }
        }

        [CommandLineSwitch("doc", "Set working Orbis ERP Documentation Server"), CommandLineAlias("D")]
        public string TargetDoc
        {
            // Stored trimmed; LoadTargetDocumentation loads this path as an XML document.
            set { _strTargetDoc = value.Trim(); }
            get
            {
                return _strTargetDoc;
            }
        }

        [CommandLineSwitch("host", "Host of working Orbis ERP Documentation Server"), CommandLineAlias("H")]
        public string DocHost
        {
            // Stored trimmed; compared with the template's server name after both pass through
            // GetFullHostName.
            set { _strDocHost = value.Trim(); }
            get { return _strDocHost; }
        }

        [CommandLineSwitch("config", "Flag to config working Orbis ERP Documentation Server"), CommandLineAlias("C")]
        public bool ConfigFlag
        {
            set
            {
                // The assigned boolean is not read: setting the switch starts configuration at
                // once, so name, host and doc values must already be set by then.
                ConfigureDocumentation();
            }
        }

        [CommandLineSwitch("publish", "Flag to add solution publish information for Orbis ERP Documentation Server"), CommandLineAlias("P")]
        public bool PublishFlag
        {
            set
            {
                // Publishes using whatever name, host, doc and solution values are set at this
                // moment.
                PublishDocumentation("publish");
            }
        }

        [CommandLineSwitch("unpublish", "Flag to delete solution publish information for Orbis ERP Documentation Server"), CommandLineAlias("U")]
        public bool UnPublishFlag
        {
            set
            {
                // Same path as publishing; only the command string handed to DocConfigurator
                // differs.
                PublishDocumentation("unpublish");
            }
        }

        [CommandLineSwitch("compress", "Flag to compress files for Orbis ERP Documentation Server"), CommandLineAlias("G")]
        public bool Compress
        {
            set
            {
                // Runs the compression path with the "compress" command; no solution is involved.
                CompressDocumentation("compress");
            }
        }

        [CommandLineSwitch("expand", "Flag to expand files for Orbis ERP Documentation Server"), CommandLineAlias("E")]
        public bool UnCompress
        {
            set
            {
                // Same path as compression, with the "expand" command.
                CompressDocumentation("expand");
            }
        }

        [CommandLineSwitch("solution", "Set working solution"), CommandLineAlias("S")]
        public string SolutionName
        {
            // Stored trimmed; LoadSolutionFromHost looks this name up in the console's solution
            // list.
            set { _strSolutionName = value.Trim(); }
            get { return _strSolutionName; }
        }

        #endregion API members

        #region static API

        /// <summary>
        /// Init the launcher instance
        /// </summary>
        /// <param name="cmdLine"></param>
        /// <returns></returns>
        public override int Init(string[] cmdLine)
        {
            // Switches tracing to batch mode before any message is written by this launcher.
            Trace.RunMode = Trace.RunningMode.BatchMode;

            if (log.IsDebugEnabled)
                log.Debug(System.Reflection.MethodBase.GetCurrentMethod().Name + ": " +
                    "[" +
                    "cmdLine=\"" + cmdLine +
                    "\"" +
                    "]");

            // Writes a banner with the current time before the modules are loaded.
            WriteInfoMessage("---------------------------------------------------------------------");
            WriteInfoMessage("Orbis Documentation Server setup " + System.DateTime.Now.ToString());
            WriteInfoMessage("---------------------------------------------------------------------");

            // Check module
            InitModule();

            // Returns 0 whatever InitModule returned.
            return 0;
        }

        /// <summary>
        /// Init the module instance
        /// </summary>
        /// <returns></returns>
        public bool InitModule()
        {
            // Stays false when the modules were already initialized, so a second call returns
            // false without reloading anything.
            bool bModuleInitDone = false;
            if (!_bmoduleInit)
            {
                try
                {
                    // One virtual console instance is handed to both modules' ModuleInit.
                    IConsole virtualConsole = new CVirtualConsole();

                    // The solution module is loaded and initialized first; the documentation
                    // module is created only if both of those steps succeed.
                    _moduleSolution = new ModuleSolution();
                    bModuleInitDone = (_moduleSolution as CModule).ModuleLoad();
                    if (bModuleInitDone)
                    {
                        bModuleInitDone = (_moduleSolution as CModule).ModuleInit(virtualConsole);
                        if (bModuleInitDone)
                        {
                            _moduleDoc = new ModuleDocumentation();
                            bModuleInitDone = (_moduleDoc as CModule).ModuleLoad();
                            if (bModuleInitDone)
                            {
                                bModuleInitDone = (_moduleDoc as CModule).ModuleInit(virtualConsole);
                                // The controller is read once the documentation module has loaded,
                                // whatever its ModuleInit returned.
                                _docCtrl = _moduleDoc.DocumentationCtrl;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception from any step counts as failure, logged with the module name
                    // and the exception when error logging is on.
                    bModuleInitDone = false;
                    if (log.IsErrorEnabled)
                    {
                        log.Error(String.Format("Could not load module {0}", CST_MODULE_NAME));
                        log.Error(ex);
                    }
                }

                // Only a successful run sets the flag, so a later call after a failure tries the
                // whole chain again.
                _bmoduleInit = bModuleInitDone;
            }

            return bModuleInitDone;
        }

        /// <summary>
        /// Load solution from host, driven by console solution settings
        /// </summary>
        /// <returns></returns>
        public IAdxSolution LoadSolutionFromHost()
        {
            // The solution name is tested through the controller's NullOrValue; a null result ends
            // with MISSING_INFO.
            if (_docCtrl.NullOrValue(SolutionName) == null)
            {
                ExitWithMessage((int)CST_LAUNCHER_STATUS.MISSING_INFO, "Solution name not provided !");
                return null;
            }

            IAdxSolution solution = null;
            // The solution must already be registered in the console under this name; names
            // unknown to the console are not searched on the host.
            if (_moduleSolution.CAdxSolutionList.Contains(SolutionName))
            {
                WriteInfoMessage("Solution '" + SolutionName + "' already exists in Console. ");
                solution = (IAdxSolution)_moduleSolution.CAdxSolutionList[SolutionName];
            }
            else
            {
                ExitWithMessage((int)CST_LAUNCHER_STATUS.MISSING_INFO, "Solution does not exist in Console !");
                return null;
            }

            // Start with the solution server name informations
            WriteInfoMessage("Loading solution list on target host ! - " + solution?.Server);

            string strResponse;
            IAdxAdmin adxAdminHost;
            // CheckConnect fills the response and the admin client that every later host call in
            // this method uses.
            CheckConnect(out strResponse, solution, out adxAdminHost);

            // Get the list of solutions on the target server
            BeldeLix.Console.AdxComponents.CAdxSolutionList solutionListHost;
            // The host's own solution list replaces the earlier response; only this response is
            // checked next.
            strResponse = adxAdminHost.GetListSolutions(out solutionListHost);

            if (strResponse != Comm.Client.AdxServer.CST_RESPONSE_OK || solution == null)
            {
                ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Could not get solution list from host ! - " + solution?.Server);
                return null;
            }

            // check if the current solution exist on the target server
            if (solution != null)
            {
                // The console's solution must appear in the host's list under the same name,
                // otherwise NO_DATA is reported.
                if (!solutionListHost.Contains(solution?.Name))
                {
                    ExitWithMessage((int)CST_LAUNCHER_STATUS.NO_DATA, "Solution does not exist host ! - " + solution?.Server + " : " + solution?.Name);
                    return null;
                }
            }


            // Get the current solution from target server
            BeldeLix.Console.AdxComponents.CAdxSolution solutionHost = (BeldeLix.Console.AdxComponents.CAdxSolution)solutionListHost[solution?.Name];

            // Check the path of the target solution
            if (!(solution?.ConfigPath == solutionHost.ConfigPath))
            {
                // Console and host must agree on the configuration path; the connection is closed
                // before the mismatch is reported.
                adxAdminHost.Close();
                ExitWithMessage((int)CST_LAUNCHER_STATUS.CONTEXT_ERROR, "Solution path mismatch !");
                return null;
            }

            // Set the parameters of the console solution from the target solution
            solution.Comment = solutionHost.Comment;
            // Comment and label are copied from the host's entry onto the console solution.
            solution.Label = solutionHost.Label;

            // Set the solution type
            solution.Type = solutionHost.Type;
            // The host entry takes the console's server name, so the value put back after the
            // reload below is the console's own server.
            solutionHost.Server = solution.Server;

            // Get the current solution from target server
            WriteInfoMessage("Loading solution on target host ! - " + solution.Server);
            // Source path is the config path, the host's platform separator and "solution.xml",
            // for example "/data/sol" with "/" gives "/data/sol/solution.xml".
            string pathSource = solution.ConfigPath + adxAdminHost.PfSeparator + "solution.xml";
            // Local copy lands in the temp directory under a random number, for example Next()
            // returning 48213 gives the temp directory, the local separator and "48213.xml".
            string pathDestination = ResourceHelper.GetTempDirectory(_cfgConfig) + Config.LocalPlatformSep + System.Convert.ToString(Config.RANDOM_GENERATOR.Next()) + ".xml";

            strResponse = adxAdminHost.AdxSadfsqCli.GetFile(pathSource, pathDestination);
            if (strResponse != Comm.Client.AdxServer.CST_RESPONSE_OK)
            {
                adxAdminHost.Close();
                ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Could not get solution from host ! - " + solution.Server, strResponse);
                return null;
            }

            XmlDocument doc = new XmlDocument();
            try
            {
                // A file that does not parse closes the connection and ends with SERVER_ERROR,
                // carrying the parser's message.
                doc.Load(pathDestination);
            }
            catch (System.Exception ex)
            {
                adxAdminHost.Close();
                ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Could not load solution file !", ex.Message);
                return null;
            }

            // The temp copy is removed once parsed; a failed delete is only traced and the method
            // goes on.
            try
            { File.Delete(pathDestination); }
            catch (System.Exception ex) { _cfgConfig.MODULETRACE.Error(ex); }

            // FromXml's return value becomes the solution from here on, so comment, label and
            // server are applied again afterwards.
            solution = solution.FromXml(doc);

            solution.Comment = solutionHost.Comment;

            solution.Label = solutionHost.Label;

            // Puts back the console's server name, which the host entry received before the
            // reload.
            solution.Server = solutionHost.Server;

            return solution;
        }

        /// <summary>
        /// Load documentation component from target host
        /// </summary>
        protected virtual void LoadTargetDocumentation()
        {
            // Resolution order: doc file first, then a name looked up or paired with a host, then
            // a host alone.
            WriteInfoMessage("Loading target documentation server : " + TargetDoc);

            // A target file wins over the name and host switches, which are only checked against
            // it at the end.
            if (TargetDoc != null)  // -doc parameters priority
            {
                XmlDocument docSolution = new XmlDocument();
                try
                { docSolution.Load(TargetDoc); }
                catch (System.Exception ex)
                { ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Target documentation server loading failed !", ex); }

                // The root element's local name picks the file format: solution or install,
                // documentations, or anything else rejected.
                string strRootName = docSolution.DocumentElement.LocalName;

                XmlNodeList nlModules = null;
                int iCount = 0;
                XmlNode docNode = null;

                // Load from a solution or install file
                if (strRootName == "solution" || strRootName == "install")
                {
                    // In a solution or install file the candidates are module elements with family
                    // DOC directly under the root.
                    nlModules = docSolution.SelectNodes("/" + strRootName + "/module[@family='DOC']");
                    iCount = nlModules.Count;
                    docNode = null;
                    if (iCount == 0)
                    {
                        ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Target documentation loading failed ! no documentation found !");
                        return;
                    }

                    // With exactly one module it is used whatever name was given; a different name
                    // is caught by the name check at the end.
                    if (iCount == 1)
                    {
                        docNode = nlModules[0];
                        // Template takes name and type from the module's attributes, configpath
                        // from component.doc.path and servername from component.doc.servername
                        // expanded by GetFullHostName.
                        XmlDocument docTmpl = new XmlDocument();
                        // The values are concatenated into XML text, each escaped, so a quote or
                        // angle bracket in them stays valid XML.
                        docTmpl.LoadXml("<documentation name='" + System.Security.SecurityElement.Escape(docNode.Attributes["name"].InnerText)
                            + "' type='" + System.Security.SecurityElement.Escape(docNode.Attributes["type"].InnerText)
                            + "'>" +
                            "<label />" +
                            "<comment />" +
                            "<configpath>" + System.Security.SecurityElement.Escape(docNode.SelectSingleNode("./component.doc.path").InnerText) + "</configpath>" +
                            "<servername>" + System.Security.SecurityElement.Escape(Server.GetFullHostName(docNode.SelectSingleNode("./component.doc.servername").InnerText, _cfgConfig)) + "</servername>" +
                            "</documentation>"
                            );

                        XmlDocument docDef = new XmlDocument();
                        // The module node is copied into its own document so FromXml receives the
                        // module's values.
                        docDef.LoadXml(docNode.OuterXml);

                        AdxXmlDefTargetDoc = docTmpl;
                        this.AdxTargetDoc = new CAdxComponent(AdxXmlDefTargetDoc, _cfgConfig);
                        // AdxTargetDoc gets the template as definition and the module's values
                        // through FromXml.
                        this.AdxTargetDoc.FromXml(docDef);
                    }
                    else if (iCount > 1)
                    {
                        // With several modules a name is required to pick one; without it the
                        // result is MISSING_INFO.
                        if (!string.IsNullOrEmpty(DocName?.Trim()))
                        {
                            // Selects the DOC module whose name attribute equals the trimmed name;
                            // no match gives SERVER_ERROR.
                            docNode = docSolution.SelectSingleNode("/" + strRootName + "/module[@family='DOC' and @name='" + DocName.Trim() + "']");
                            if (docNode == null)
                            {
                                ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Target documentation loading failed ! documentation name " + DocName.Trim() + " not found !");
                                return;
                            }

                            XmlDocument docTmpl = new XmlDocument();
                            docTmpl.LoadXml("<documentation name='" + System.Security.SecurityElement.Escape(docNode?.Attributes["name"].InnerText)
                                + "' type='" + System.Security.SecurityElement.Escape(docNode.Attributes["type"].InnerText)
                                + "'>" +
                                "<label />" +
                                "<comment />" +
                                "<configpath>" + System.Security.SecurityElement.Escape(docNode.SelectSingleNode("./component.doc.path").InnerText) + "</configpath>" +
                                "<servername>" + System.Security.SecurityElement.Escape(Server.GetFullHostName(docNode.SelectSingleNode("./component.doc.servername").InnerText, _cfgConfig)) + "</servername>" +
                                "</documentation>"
                                );

                            XmlDocument docDef = new XmlDocument();
                            docDef.LoadXml(docNode.OuterXml);

                            AdxXmlDefTargetDoc = docTmpl;
                            this.AdxTargetDoc = new CAdxComponent(AdxXmlDefTargetDoc, _cfgConfig);
                            this.AdxTargetDoc.FromXml(docDef);
                        }
                        else
                        {
                            ExitWithMessage((int)CST_LAUNCHER_STATUS.MISSING_INFO, "Target documentation loading failed ! documentation name not provided !");
                            return;
                        }
                    }

                }
                // Load from a documentation list file
                else  if (strRootName == "documentations")
                {
                    // A documentations file holds documentation elements with configpath and
                    // servername children, unlike the component.doc.* children of install files.
                    nlModules = docSolution.SelectNodes("/documentations/documentation");
                    iCount = nlModules.Count;
                    if (iCount == 0)
                    {
                        ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Target documentation loading failed ! no documentation found !");
                    }

                    if (iCount == 1)
                    {
                        docNode = nlModules[0];
                        XmlDocument docTmpl = new XmlDocument();
                        // Template built from the entry's attributes and its configpath and
                        // servername children.
                        docTmpl.LoadXml("<documentation name='" + System.Security.SecurityElement.Escape(docNode.Attributes["name"].InnerText)
                            + "' type='" + System.Security.SecurityElement.Escape(docNode.Attributes["type"].InnerText)
                            + "'>" +
                            "<label />" +
                            "<comment />" +
                            "<configpath>" + System.Security.SecurityElement.Escape(docNode.SelectSingleNode("./configpath").InnerText) + "</configpath>" +
                            "<servername>" + System.Security.SecurityElement.Escape(Server.GetFullHostName(docNode.SelectSingleNode("./servername").InnerText, _cfgConfig)) + "</servername>" +
                            "</documentation>"
                            );

                        AdxXmlDefTargetDoc = docTmpl;
                        // No FromXml call follows here, so the component receives only the
                        // template.
                        this.AdxTargetDoc = new CAdxComponent(AdxXmlDefTargetDoc, _cfgConfig);
                    }
                    else if (iCount > 1)
                    {
                        if (!string.IsNullOrEmpty(DocName?.Trim()))
                        {
                            // Several entries need the trimmed name to match one documentation
                            // element's name attribute.
                            docNode = docSolution.SelectSingleNode("/documentations/documentation[@name='" + DocName.Trim() + "']");
                            if (docNode == null)
                            {
                                ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Target documentation loading failed ! documentation name " + DocName.Trim() + " not found !");
                                return;
                            }

                            XmlDocument docTmpl = new XmlDocument();
                            docTmpl.LoadXml("<documentation name='" + System.Security.SecurityElement.Escape(docNode.Attributes["name"].InnerText)
                                + "' type='" + System.Security.SecurityElement.Escape(docNode.Attributes["type"].InnerText)
                                + "'>" +
                                "<label />" +
                                "<comment />" +
                                "<configpath>" + System.Security.SecurityElement.Escape(docNode.SelectSingleNode("./configpath").InnerText) + "</configpath>" +
                                "<servername>" + System.Security.SecurityElement.Escape(Server.GetFullHostName(docNode.SelectSingleNode("./servername").InnerText, _cfgConfig)) + "</servername>" +
                                "</documentation>"
                                );

                            AdxXmlDefTargetDoc = docTmpl;

                            this.AdxTargetDoc = new CAdxComponent(AdxXmlDefTargetDoc, _cfgConfig);
                        }
                        else
                        {
                            ExitWithMessage((int)CST_LAUNCHER_STATUS.MISSING_INFO, "Target documentation loading failed ! documentation name not provided !");
                            return;
                        }
                    }

                }
                else
                {
                    // Any other root element name is rejected as an unknown format.
                    ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Target documentation loading failed ! unknow file format !");
                    return;
                }

                WriteInfoMessage("Target documentation found !");
            }
            else if (!string.IsNullOrEmpty(DocName?.Trim())) // -name parameters priority
            {
                WriteInfoMessage("Loading target documentationserver : " + DocName);

                // Without a target file, a name already in the known server list reuses its stored
                // template as is.
                if (_moduleDoc.GetDocumentationServerList().ContainsKey(DocName.Trim()))
                {
                    AdxXmlDefTargetDoc = (XmlDocument)_moduleDoc.GetDocumentationServerList()[DocName.Trim()];
                }
                else if (DocHost != null && DocHost.Trim() != "")
                {
                    // An unknown name with a host gets a new template with an empty configpath and
                    // a fixed type; its root element is documentationserver, and later steps read
                    // only the root's attributes and children.
                    XmlDocument docTmpl = new XmlDocument();
                    docTmpl.LoadXml("<documentationserver name='" + System.Security.SecurityElement.Escape(DocName.Trim())
                        + "' type='" + "X3"
                        + "'>" +
                        "<label />" +
                        "<comment />" +
                        "<configpath/>" +
                        "<servername>" + System.Security.SecurityElement.Escape(Server.GetFullHostName(DocHost, _cfgConfig)) + "</servername>" +
                        "</documentationserver>"
                        );

                    AdxXmlDefTargetDoc = docTmpl;
                }
                else
                {
                    ExitWithMessage((int)CST_LAUNCHER_STATUS.MISSING_INFO, "Target documentation loading failed ! host not provided !");
                }

            }
            else
            {
                // With a host alone, the template's name attribute is empty; DocName then becomes
                // empty and LoadDocumentationFromHost takes the name from the host's single DOC
                // module.
                if (DocHost != null && DocHost.Trim() != "")
                {
                    XmlDocument docTmpl = new XmlDocument();
                    docTmpl.LoadXml("<documentationserver name='" + ""
                        + "' type='" + "X3"
                        + "'>" +
                        "<label />" +
                        "<comment />" +
                        "<configpath/>" +
                        "<servername>" + System.Security.SecurityElement.Escape(Server.GetFullHostName(DocHost, _cfgConfig)) + "</servername>" +
                        "</documentationserver>"
                        );

                    AdxXmlDefTargetDoc = docTmpl;
                }
                else
                {
                    ExitWithMessage((int)CST_LAUNCHER_STATUS.MISSING_INFO, "Target documentation loading failed ! name and host not provided !");
                }
            }

            // A given name must equal the template's name, for example a file whose only module is
            // DOCA with name DOCB ends with CONTEXT_ERROR; with no name given, the template's name
            // is adopted.
            if (DocName != null && DocName.Trim() != "") // -name parameters priority
            {
                if (AdxXmlDefTargetDoc.DocumentElement.Attributes["name"].InnerText != DocName.Trim())
                {
                    ExitWithMessage((int)CST_LAUNCHER_STATUS.CONTEXT_ERROR, "Target documentation loading failed ! name mismatch !");
                    return;
                }
            }
            else 
                DocName = AdxXmlDefTargetDoc.DocumentElement.Attributes["name"].InnerText;

            // A given host must match the template's server after both pass through
            // GetFullHostName; with no host given, the template's server, so expanded, is adopted.
            if (DocHost != null && DocHost.Trim() != "")
            {
                if (Server.GetFullHostName(AdxXmlDefTargetDoc.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig) != Server.GetFullHostName(DocHost.Trim(), _cfgConfig))
                {
                    ExitWithMessage((int)CST_LAUNCHER_STATUS.CONTEXT_ERROR, "Target documentation loading failed ! host mismatch !");
                    return;
                }
            }
            else 
                DocHost = Server.GetFullHostName(AdxXmlDefTargetDoc.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
        }


        /// <summary>
        /// Load documentation component from host, driven by console solution settings
        /// </summary>
        /// <returns></returns>
        public IAdxComponent LoadDocumentationFromHost()
        {
            // The server to contact comes from the template's servername child.
            IServer srv = ServerProvider.GetServer(AdxXmlDefTargetDoc.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);

            // The using block disposes the admin connection on every return path, including each
            // error exit.
            using (IAdxAdmin iadxCnxn = ClientBuilder.NewAdxAdmin(srv, _cfgConfig))
            {
                string strResponse = iadxCnxn.Connect();
                if (strResponse != Comm.Client.AdxServer.CST_RESPONSE_OK)
                {
                    ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Could not connect to host ! - " + srv.GetHostName(), strResponse);
                    return null;
                }

                XmlDocument doc = null;
                // Reads the host's install descriptor, which lists the installed modules.
                strResponse = iadxCnxn.GetAdxInstall(out doc);
                if (strResponse != Comm.Client.AdxServer.CST_RESPONSE_OK)
                {
                    ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Could not get adxinstall from host ! - " + srv.GetHostName(), strResponse);
                    return null;
                }

                XmlNode docModule = null;
                // Without a name the host should hold one DOC module; several are reported, and
                // SelectSingleNode takes the first one.
                if (DocName == null || DocName.Trim() == "")
                {
                    if (doc.SelectNodes("/install/module[@family='DOC']").Count > 1)
                    {
                        ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Could not get component from adxinstall ! multiple documentation components available !");
                    }
                    docModule = doc.SelectSingleNode("/install/module[@family='DOC']");
                }
                else
                {
                    // With a name, the DOC module whose name attribute equals the trimmed name is
                    // selected.
                    docModule = doc.SelectSingleNode("/install/module[@family='DOC' and @name='" + DocName.Trim() + "']");
                }

                if (docModule == null)
                {
                    ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Doc Component not found on host ! - " + srv.GetHostName());
                }

                // The name is written into the template only when none was given, since a given
                // name was already checked against it.
                if (DocName == null || DocName.Trim() == "")
                {
                    AdxXmlDefTargetDoc.DocumentElement.Attributes["name"].InnerText = docModule?.Attributes["name"].InnerText;
                }

                // Type and configpath in the template are overwritten with the host module's type
                // and component.doc.path.
                AdxXmlDefTargetDoc.DocumentElement.Attributes["type"].InnerText = docModule?.Attributes["type"].InnerText;
                AdxXmlDefTargetDoc.DocumentElement.SelectSingleNode("./configpath").InnerText = docModule?.SelectSingleNode("./component.doc.path").InnerText;
                // The module's server name is replaced by the name the connection reports, so the
                // component built below points at the host actually reached.
                docModule.SelectSingleNode("./component.doc.servername").InnerText = iadxCnxn.GetHostName();

                // A name not yet known is added with its template and the list is saved, so a
                // later run with just the name finds it through the known server list.
                if (!_moduleDoc.GetDocumentationServerList().Contains(AdxXmlDefTargetDoc.DocumentElement.Attributes["name"].InnerText))
                {
                    _moduleDoc.GetDocumentationServerList().Add(AdxXmlDefTargetDoc.DocumentElement.Attributes["name"].InnerText, AdxXmlDefTargetDoc);
                    _moduleDoc.SaveDocumentations();
                }

                // A deep copy of the module node is appended under the template root, giving the
                // definition both the template fields and the whole module.
                AdxXmlDefTargetDoc.DocumentElement.AppendChild(AdxXmlDefTargetDoc.ImportNode(docModule, true));

                // Definition from the extended template, values from a separate copy of the module
                // node; FromXml's return value is the result.
                IAdxComponent docAxdSrv = new CAdxComponent(AdxXmlDefTargetDoc, _cfgConfig);
                XmlDocument docX3App = new XmlDocument();
                docX3App.LoadXml(docModule.OuterXml);

                return docAxdSrv.FromXml(docX3App);
            }
        }

        #endregion API

        #region configurator and actions

        /// <summary>
        /// Configuration of current documentation server
        /// </summary>
        public void ConfigureDocumentation()
        {
            WriteInfoMessage("Starting Documentation configuration process");
            LoadTargetDocumentation();
            // Only the doc switch sets AdxTargetDoc, so configuration needs a target file.
            if (AdxTargetDoc == null)
            {
                ExitWithMessage((int)CST_LAUNCHER_STATUS.MISSING_INFO, "Missing Documentation component, Target file is incomplete !");
            }
            IAdxComponent docCmp = LoadDocumentationFromHost();

            WriteInfoMessage("Creating Documentation configurator.");
            // Works on a copy made through ToXml and FromXml, so the target values below are
            // written into adxDoc.
            CAdxComponent adxDoc = new CAdxComponent(_cfgConfig);
            adxDoc = (CAdxComponent)adxDoc.FromXml(docCmp.ToXml());
            // Each key outside component.doc. is copied from the target file, for example a label
            // is overwritten while component.doc.path keeps the host's value.
            foreach (string strKey in AdxTargetDoc.Keys())
            {
                if (!strKey.StartsWith("component.doc."))
                {
                    adxDoc[strKey] = AdxTargetDoc.GetStringValue(strKey);
                }
            }
            // Runs the "config" command with no solution, on the merged component's XML.
            DocConfigurator configurator = new DocConfigurator(adxDoc.ToXml(), "config", null, _docCtrl, _cfgConfig);
            // Any MonitorConfigurator result other than 2 is treated as a failed configuration.
            if (MonitorConfigurator(configurator) != 2)
            {
                ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Error during component configuration !");
            }
            WriteInfoMessage("Documentation configuration succeeded !");
            WriteInfoMessage("---------------------------------------------------------------------");
        }

        /// <summary>
        /// Publish solution on current documentation server
        /// </summary>
        public void PublishDocumentation(string pstrCommand)
        {
            WriteInfoMessage("Starting Documentation publication process");
            LoadTargetDocumentation();
            // Unlike configuration this checks the template, so a name or host alone is enough to
            // publish.
            if (AdxXmlDefTargetDoc == null)
            {
                ExitWithMessage((int)CST_LAUNCHER_STATUS.MISSING_INFO, "Missing Documentation component, Target file is incomplete !");
                return;
            }
            IAdxComponent docCmp = LoadDocumentationFromHost();
            // Publishing needs the host component in the ACTIVE status; any other status gives
            // CONTEXT_ERROR.
            if (docCmp.Status != CAdxComponentStatus.ACTIVE)
            {
                ExitWithMessage((int)CST_LAUNCHER_STATUS.CONTEXT_ERROR, "Documentation component is not active !");
                return;
            }
            // The solution is loaded only after the component checks pass, and needs the solution
            // switch.
            IAdxSolution sol = LoadSolutionFromHost();

            WriteInfoMessage("Creating Documentation configurator.");
            // The command string is passed through unchanged, "publish" or "unpublish" from the
            // switch setters.
            DocConfigurator configurator = new DocConfigurator(docCmp.ToXml(), pstrCommand, sol, _docCtrl, _cfgConfig);
            if (MonitorConfigurator(configurator) != 2)
            {
                ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Error during component configuration !");
                return;
            }
            WriteInfoMessage("Documentation configuration succeeded !");
            WriteInfoMessage("---------------------------------------------------------------------");
        }

        /// <summary>
        /// Compress or expand files on current documentation server
        /// </summary>
        public void CompressDocumentation(string pstrCommand)
        {
            WriteInfoMessage("Starting Documentation compression process");
            LoadTargetDocumentation();
            // Like publishing, only the template is required, not AdxTargetDoc.
            if (AdxXmlDefTargetDoc == null)
            {
                ExitWithMessage((int)CST_LAUNCHER_STATUS.MISSING_INFO, "Missing Documentation component, Target file is incomplete !");
                return;
            }
            IAdxComponent docCmp = LoadDocumentationFromHost();

            WriteInfoMessage("Creating Documentation configurator.");
            // Runs "compress" or "expand" on the host component with no solution.
            DocConfigurator configurator = new DocConfigurator(docCmp.ToXml(), pstrCommand, null, _docCtrl, _cfgConfig);
            if (MonitorConfigurator(configurator) != 2)
            {
                ExitWithMessage((int)CST_LAUNCHER_STATUS.SERVER_ERROR, "Error during component configuration !");
                return;
            }
            WriteInfoMessage("Documentation configuration succeeded !");
            WriteInfoMessage("---------------------------------------------------------------------");
        }

        #endregion

        /// <summary>
        /// Application entry point
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
		public static int Main(string[] args)
        {
            // Debug log of the entry call before the resolver is registered.
            if (log.IsDebugEnabled)
                log.Debug(System.Reflection.MethodBase.GetCurrentMethod().Name + ": " +
                    "[" +
                    "args=\"" + args +
                    "\"" +
                    "]");

            try
            {
                AppDomain currentDomain = AppDomain.CurrentDomain;
                // Assemblies the runtime cannot find are handed to MyResolveEventHandler, which
                // looks in the modules folder.
                currentDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);

                System.Threading.Thread.GetDomain().AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);

                Launcher launcher = new Launcher();

                // The exit code is whatever the base class's LauncherMain returns.
                return launcher.LauncherMain(args);
            }
            catch (Exception e)
            {
                // An exception escaping the launcher prints its message and stack trace to
                // standard error and gives exit code 1.
                System.Console.Error.WriteLine(e.Message);
                System.Console.Error.WriteLine(e.StackTrace);

                return 1;
            }
        }

        #region static handlers

		/// <summary>
        /// Dll not found handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static System.Reflection.Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
        {
            if ( log.IsInfoEnabled )
                log.Info(System.Reflection.MethodBase.GetCurrentMethod().Name);

            // Lookups are relative to the application base directory, not the working directory.
            string strBaseDir = AppDomain.CurrentDomain.BaseDirectory;
            System.Reflection.Assembly targetDll = null;
            string[] strSplit = args.Name.Split(new char[] { ',' });
            string asmPath = Path.Combine(strBaseDir, "modules", strSplit[0] + ".dll");

            // A missing file leaves null, so the runtime goes on to report the assembly as not
            // found.
            if ( File.Exists( asmPath ) )
            {
                try
                {
                    targetDll = System.Reflection.Assembly.LoadFrom(asmPath);
                }
                catch (Exception ex)
                {
                    // A failed load is logged as fatal and null is returned as well.
                    log.Fatal(ex.Message, ex);
                }
            }
            
            return targetDll;
        }

		#endregion
    }
}
