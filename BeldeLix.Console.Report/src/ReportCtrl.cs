/*
 * Holds the print-server module's constants and its controller. For each server, ReportCtrl
 * decides from a version read once through the module node whether configuration comes in direct
 * mode or through the base controller, and caches that choice by server name plus configpath. In
 * direct mode it connects, gets the repository and the config for the current ProfileId, and
 * stores both replies as children of the server document for later calls. It then merges the
 * config values into each repository param. Static helpers build, find and remove module and
 * cached nodes, and the remaining methods switch result panes, mark menus and build the adxadmin
 * command line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Report.ResultPanes;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Report.Controller;
using BeldeLix.Console.Comm.Client;
using System.Linq;
using System.Reflection;

using Newtonsoft.Json;

#pragma warning disable CS1591 // Pas de documentation XML

namespace BeldeLix.Console.Report
{
    public static class ReportCST
    {
        /// <summary>
        /// Format strings with one {0} placeholder; ModuleInit passes the enabled key through
        /// GetModuleParameter before reading its value.
        /// </summary>
        public static readonly string CST_MODULE_REPORT_ENABLED_KEY;
        public static readonly string CST_MODULE_REPORT_FORCERESET_ENABLED_KEY;
        public const string CST_TAG_MODULE = "module";
        public const string CST_TAG_GETADXSOLS = "getadxsols";
        public const string CST_TAG_GETCONFIG = "getconfig";
        public const string CST_TAG_X3WEBADMIN = "x3webadmin";
        public const string CST_TAG_REPLY = "reply";
        public const string CST_TAG_DATA = "data";
        public const string CST_TAG_SOLUTIONS = "solutions";
        public const string CST_TAG_SOLUTION = "solution";
        public const string CST_ATTRIBUTE_NAME = "name";
        
        static ReportCST()
        {
          CST_MODULE_REPORT_ENABLED_KEY = "config.{0}.module.enabled";
          CST_MODULE_REPORT_FORCERESET_ENABLED_KEY = "config.{0}.configuration.resetenabled";
        }
    }


    /// <summary>
    /// Server loading and the non-direct path come from ModuleCtrl. The constructor takes its
    /// console from the pane, so the pane's Console must already be set.
    /// </summary>
    public class ReportCtrl : ModuleCtrl
    {
        /// <summary>
        /// Static caches keyed by server name and configpath (a host can hold several print
        /// servers), shared by all controllers for the process lifetime; an entry is only added
        /// once a version string has been read.
        /// </summary>
        private static readonly Dictionary<string, bool> PrintServerDirectMode = new Dictionary<string, bool>();
        private static readonly Dictionary<string, bool> PrintServer64Bits = new Dictionary<string, bool>();
        private readonly ModuleReportServer _moduleReportServer;
        private readonly ReportScopePane _moduleReportScopePane;

        /// <summary>
        /// Selects the action tags used in direct mode. Empty or DEFAULT (any case) keeps the plain
        /// tags; any other id is appended to them.
        /// </summary>
        public string ProfileId { get; set; } = "DEFAULT";

        public ReportCtrl(ModuleReportServer pmoduleReportServer, ReportScopePane pmoduleReportScopePane, Config pcfgConfig) : base(pmoduleReportServer, pmoduleReportScopePane, pcfgConfig)
        {
            _moduleReportServer = pmoduleReportServer;
            _moduleReportScopePane = pmoduleReportScopePane;
            _console = pmoduleReportScopePane.Console;
            _cfgConfig = pcfgConfig;
            _traceHelper = _cfgConfig.MODULETRACE;
            _textHelper = ResourceHelper.GetText(_cfgConfig);
        }

        private static string PrintServerKey(XmlDocument xmlCompReport)
        {
            // A missing configpath adds nothing, so the key is then the server name alone. For
            // example, name srvA with configpath /cfg gives "srvA/cfg".
            return ConfigReadWriteHelper.GetServerName(xmlCompReport) + xmlCompReport.DocumentElement.SelectSingleNode("./configpath")?.InnerText;
        }

        public bool IsPrintDirectMode(XmlDocument xmlCompReport)
        {
            if (xmlCompReport == null)
            {
                return false;
            }
            var strServer = PrintServerKey(xmlCompReport);
            // The version is fetched when either cache lacks the key. Without a module node
            // nothing is read, and false is returned without tracing.
            if (!PrintServerDirectMode.ContainsKey(strServer) || !PrintServer64Bits.ContainsKey(strServer))
            {
                if (xmlCompReport.DocumentElement.SelectSingleNode("./module") == null)
                {
                    return false;
                }
                var doc = new XmlDocument();
                doc.LoadXml(xmlCompReport.DocumentElement.SelectSingleNode("./module").OuterXml);

                IAdxComponent cmpReport = new CAdxComponent(doc, _cfgConfig);
                // The version comes back through the out parameter. An empty string leaves both
                // caches unset, so the next call tries again and traces the error below.
                base.GetReportVersion(cmpReport, out var strVersion, _cfgConfig);
                if (!string.IsNullOrEmpty(strVersion))
                {
                    // Both flags come from the same version string: 2.31 or later counts as
                    // 64-bit, and 2.23 or later as direct mode.
                    PrintServer64Bits.Add(strServer, IsPrintServerVersion231OrSup(strVersion));
                    PrintServerDirectMode.Add(strServer, IsPrintServerVersion223OrSup(strVersion));
                }
            }

            if (PrintServerDirectMode.ContainsKey(strServer))
            {
                return PrintServerDirectMode[strServer];
            }
            _traceHelper.Error("Error in IsPrintDirectMode(xmlCompReport). Couldn't read PrintServer version. ");
            return false;
        }

        public bool IsPrintServer64x(XmlDocument xmlCompReport)
        {
            if (xmlCompReport == null)
            {
                return false;
            }
            string strServer = PrintServerKey(xmlCompReport);
            if (!PrintServer64Bits.ContainsKey(strServer))
            {
                // Triggers the version lookup that fills both caches; if no version can be read,
                // the result is false.
                IsPrintDirectMode(xmlCompReport);
            }
            return PrintServer64Bits.ContainsKey(strServer) && PrintServer64Bits[strServer];//Option activée sur les version print server 64bits
        }

        public static bool IsPrintServerVersion231OrSup(string strVersion) //Option activée sur les version print server 64bits
        {
            return PrintServerVersionSupTo(strVersion, new Version(2, 31));
        }

        public static bool IsPrintServerVersion223OrSup(string strVersion)
        {
            return PrintServerVersionSupTo(strVersion, new Version(2, 23));
        }

        private static bool PrintServerVersionSupTo(string strVersion, Version version)
        {
            if (string.IsNullOrEmpty(strVersion))
            {
                return false;
            }
            // An "EDT." prefix is stripped first, so "EDT.2.25" is parsed as "2.25".
            var versionFct = ParseHelper.ExtractVersion(strVersion.StartsWith("EDT.") ? strVersion.Substring("EDT.".Length) : strVersion);
            // && binds tighter than ||, so a version with major 9 and minor 9 is accepted whatever
            // the threshold; otherwise the comparison with the threshold decides.
            if (versionFct.Major == 9 && versionFct.Minor == 9 || versionFct.CompareTo(version, 2) >= 0)
            {
                return true;
            }
            return false;
        }

        #region RequestXml cache Cleaning 

        public static void CleanXmlCacheConfig(XmlDocument xmlCompReport, List<string> profilesId)
        {
            CleanXml(xmlCompReport, profilesId, "getconfig");
        }

        public static void CleanXmlCacheGetadxsols(XmlDocument xmlCompReport, List<string> profilesId)
        {
            CleanXml(xmlCompReport, profilesId, "getadxsols");
        }

        /// <summary>
        /// Each tag is the prefix plus the profile id, and only the first matching child per
        /// profile is removed. For example, getconfig with ["", "P1"] removes getconfig and
        /// getconfigP1; the empty id matches the plain tag that direct mode uses for DEFAULT.
        /// </summary>
        private static void CleanXml(XmlDocument xmlCompReport, List<string> profilesId, string tag)
        {
            foreach (string profileId in profilesId)
            {
                var nodeTag = xmlCompReport.DocumentElement.SelectSingleNode("./" + tag + profileId);
                if (nodeTag != null)
                {
                    xmlCompReport.DocumentElement.RemoveChild(nodeTag);
                }
            }
        }
        #endregion RequestXml cache Cleaning

        /// <summary>
        /// Builds a minimal module element for one profile, taking status and port from the
        /// report.profile.&lt;id&gt;.* keys with the id lowercased. Values are escaped as they are
        /// concatenated, so a value containing markup stays valid XML. The caller must ensure a module
        /// node exists.
        /// </summary>
        internal static XmlNode BuildModuleXml(XmlDocument xmlCompReport, string profileId)
        {
            var xmlNewReport = new XmlDocument();
            StringBuilder sb = new StringBuilder();

            var nameValue = xmlCompReport.DocumentElement.SelectSingleNode("./module").Attributes["name"]?.Value;
            var statusValue = xmlCompReport.DocumentElement.SelectSingleNode($"./module/report.profile.{profileId.ToLower()}.status")?.InnerText;
            var portValue = xmlCompReport.DocumentElement.SelectSingleNode($"./module/report.profile.{profileId.ToLower()}.port")?.InnerText;
            var pathValue = xmlCompReport.DocumentElement.SelectSingleNode("./module/component.report.path")?.InnerText;
            var serverNameValue = xmlCompReport.DocumentElement.SelectSingleNode("./module/component.report.servername")?.InnerText;
            // SecurityElement.Escape returns null for null, so a missing value yields an empty
            // attribute or element instead of an error.
            sb.Append("<module name=\"" + System.Security.SecurityElement.Escape(nameValue) + "\" family=\"REPORT\" type=\"\">");
            sb.Append("<component.report.installstatus>" + System.Security.SecurityElement.Escape(statusValue) + "</component.report.installstatus>");
            sb.Append("<component.report.path>" + System.Security.SecurityElement.Escape(pathValue) + "</component.report.path>");
            sb.Append("<component.report.servername>" + System.Security.SecurityElement.Escape(serverNameValue) + "</component.report.servername>");
            sb.Append("<report.service.printport>" + System.Security.SecurityElement.Escape(portValue) + "</report.service.printport>");
            sb.Append("<report.service.adxsolsprof>" + System.Security.SecurityElement.Escape(profileId) + "</report.service.adxsolsprof>");
            sb.Append("</module>");

            xmlNewReport.LoadXml(sb.ToString());

            // The whole new document is returned as the XmlNode, not its module element.
            return xmlNewReport;
        }

        internal static XmlNode GetModuleXml(XmlDocument xmlCompReport)
        {
            // Returns null when there is no module child. The services and folders pane loaders
            // use that null to decide whether the server must be reloaded.
            return xmlCompReport.DocumentElement.SelectSingleNode("./module");
        }

        internal static void CleanModule(XmlDocument xmlCompReport, string profileId)
        {
            // Only the first module child is removed. After that, LoadServicesResultPane and
            // LoadFoldersResultPane go back through LoadReportServer, since they skip it only
            // while a module node exists.
            var moduleXmlNode = GetModuleXml(xmlCompReport);
            if (moduleXmlNode != null)
            {
                xmlCompReport.DocumentElement.RemoveChild(moduleXmlNode);
            }
        }

        public void UpdateModuleMenuAndToolBar(ReportScreenType pScreenType)
        {
            // Toolbar
            IToolBarButton[] mtoolbuttons = _moduleReportServer.ModuleToolBar;
            // Every toolbar button and menu check is cleared first, and then only the entry for
            // the given screen is marked; any other screen type leaves everything cleared.
            foreach (IToolBarButton tbi in mtoolbuttons)
            {
                tbi.Pushed = false;
            }

            // Menu
            IMenuEntry[] mtoolmenus = _moduleReportServer.ModuleMenu;
            foreach (IMenuEntry m in mtoolmenus)
            {
                m.Checked = false;
            }

            int mintDec = 2; // 2 buttons and menus are common with properties

            switch (pScreenType)
            {
                case ReportScreenType.REPORT:
                    // A button index is the menu child index plus mintDec: REPORT pushes button 5
                    // and checks menu child 3, and FOLDERS pushes button 7 and checks child 5.
                    mtoolbuttons[3 + mintDec].Pushed = true;
                    mtoolmenus[0].Childs[3].Checked = true;
                    break;

                case ReportScreenType.SERVICES:
                    mtoolbuttons[4 + mintDec].Pushed = true;
                    mtoolmenus[0].Childs[4].Checked = true;
                    break;

                case ReportScreenType.FOLDERS:
                    mtoolbuttons[5 + mintDec].Pushed = true;
                    mtoolmenus[0].Childs[5].Checked = true;
                    break;
            }
            _moduleReportServer.ModuleToolBar = mtoolbuttons;
            _moduleReportServer.ModuleMenu = mtoolmenus;
        }

        public bool LoadReportServer(XmlDocument pxmlReportServer)
        {
            return LoadServer(pxmlReportServer);
        }

        public void LoadReportServerResultPane(XmlDocument pxmlReportServer, string profileId)
        {
            // Acts only if the current panel agrees to unload. This pane always reloads the
            // server, while the services and folders panes skip the reload when a module node is
            // already present.
            if (_console.UnloadModulePanel())
            {
                if (_moduleReportScopePane.LoadReportServer(pxmlReportServer))
                {
                    _console.SetModulePanel(new ReportServerPanel(_moduleReportServer, pxmlReportServer, profileId, _cfgConfig));
                }
            }
        }

        public void LoadServicesResultPane(XmlDocument pxmlReportServer, string profileId)
        {
            if (_console.UnloadModulePanel())
            {
                if (GetModuleXml(pxmlReportServer) != null || _moduleReportScopePane.LoadReportServer(pxmlReportServer))
                {
                    _console.SetModulePanel(new ReportServerServicesPanel(_moduleReportServer, pxmlReportServer, profileId, _cfgConfig));
                }
            }
        }

        public void LoadFoldersResultPane(XmlDocument pxmlReportServer, string profileId)
        {
            if (_console.UnloadModulePanel())
            {
                if (GetModuleXml(pxmlReportServer) != null || _moduleReportScopePane.LoadReportServer(pxmlReportServer))
                {
                    _console.SetModulePanel(new ReportServerFoldersPanel(_moduleReportServer, pxmlReportServer, profileId, _cfgConfig));
                }
            }
        }

        public override XmlDocument GetXmlValueFromComponent(XmlDocument pxmlServer)
        {
            // Direct mode always reads with useCache set to true; other servers go through the
            // base controller.
            if (IsPrintDirectMode(pxmlServer))
            {
                bool useCache = true;
                return GetDirectModeXmlValueFromComponent(pxmlServer, useCache);
            }
            return base.GetXmlValueFromComponent(pxmlServer);
        }

        /// <summary>
        /// Returns the repository document with config values merged in, or null when the server
        /// can't be loaded or connected. Failures after connecting are rethrown as
        /// ApplicationException.
        /// </summary>
        private XmlDocument GetDirectModeXmlValueFromComponent(XmlDocument pxmlServer, bool useCache)
        {
            XmlDocument xmlReturnDoc = null;
            var iServer = ServerProvider.GetServer(pxmlServer.DocumentElement.SelectSingleNode("./servername").InnerText, _cfgConfig);
            if (!LoadServer(iServer, _cfgConfig))
            {
                _console.SetStatusText(_textHelper.GetText("errCanGetReportServeur"));
                return null;
            }

            // The client is disposed on every exit, including the early null return and rethrown
            // exceptions.
            using (var adxFsq = ClientBuilder.NewSadfsq(iServer, _cfgConfig))
            {
                string strReturn = adxFsq.Connect();
                if (strReturn != AdxServer.CST_RESPONSE_OK)
                {
                    _console.SetStatusText(_textHelper.GetText("errConnectEchec") + Config.LocalPlatformBr + strReturn);
                    return null;
                }
                // Recuperation du catalogue
                XmlDocument xmlDictionnaire = null;
                XmlDocument xmlConfig = null;
                string actionGetRepository = "getrepository";
                string actionGetConfig = "getconfig";

                // ProfileId P2 gives getrepositoryP2 and getconfigP2, while DEFAULT or empty keeps
                // the plain tags. These match what CleanXml removes for the same ids.
                if (!string.IsNullOrEmpty(ProfileId) && !ProfileId.Equals("DEFAULT", StringComparison.InvariantCultureIgnoreCase))
                {
                    actionGetRepository = "getrepository" + ProfileId;
                    actionGetConfig = "getconfig" + ProfileId;
                }
                try
                {
                    #region getrepository

                    // A cached child under the server document answers without a request. Its
                    // x3webadmin element is copied into a new document, so later edits don't reach
                    // the cache.
                    if (pxmlServer.DocumentElement.SelectSingleNode("./" + actionGetRepository) != null)
                    {
                        xmlDictionnaire = new XmlDocument();
                        xmlDictionnaire.AppendChild(xmlDictionnaire.ImportNode(pxmlServer.DocumentElement.SelectSingleNode("./" + actionGetRepository + "/x3webadmin"), true));
                        strReturn = "OK";
                    }
                    else
                    {
                        var requestCommand = new PrintRequestDirectMode(pxmlServer, adxFsq, _cfgConfig, _traceHelper);
                        // Otherwise the request goes to the server: the parsed reply comes back
                        // through the out parameter, and the return value must be "OK".
                        strReturn = requestCommand.GetReply(PrintRequestDirectMode.ActionEnum.GetRepository, GetXmlRequest(pxmlServer, actionGetRepository), out xmlDictionnaire, ProfileId, useCache);
                    }

                    if (strReturn != "OK")
                    {
                        throw new ApplicationException(_textHelper.GetText("errCommandLaunch") + " (" + actionGetRepository + ")" + Config.LocalPlatformBr + " " + strReturn);
                    }

                    // The first successful reply is stored as a child named after the action. This
                    // changes pxmlServer itself, and later calls with the same profile read from
                    // it.
                    if (pxmlServer.DocumentElement.SelectSingleNode("./" + actionGetRepository) == null)
                    {
                        var xmlNode = pxmlServer.CreateElement(actionGetRepository);
                        xmlNode.AppendChild(pxmlServer.ImportNode(xmlDictionnaire.DocumentElement, true));

                        pxmlServer.DocumentElement.AppendChild(xmlNode);
                    }
                    #endregion

                    #region getconfig

                    if (pxmlServer.DocumentElement.SelectSingleNode("./" + actionGetConfig) != null)
                    {
                        xmlConfig = new XmlDocument();
                        xmlConfig.AppendChild(xmlConfig.ImportNode(pxmlServer.DocumentElement.SelectSingleNode("./" + actionGetConfig + "/x3webadmin"), true));
                        strReturn = "OK";
                    }
                    else
                    {
                        var requestCommand = new PrintRequestDirectMode(pxmlServer, adxFsq, _cfgConfig, _traceHelper);
                        strReturn = requestCommand.GetReply(PrintRequestDirectMode.ActionEnum.GetConfig, GetXmlRequest(pxmlServer, actionGetConfig), out xmlConfig, ProfileId, useCache);
                    }

                    if (strReturn != "OK")
                    {
                        throw new ApplicationException(_textHelper.GetText("errCommandLaunch") + "(" + actionGetConfig + ")" + Config.LocalPlatformBr + strReturn);
                    }

                    if (pxmlServer.DocumentElement.SelectSingleNode("./" + actionGetConfig) == null)
                    {
                        var xmlNode = pxmlServer.CreateElement(actionGetConfig);
                        xmlNode.AppendChild(pxmlServer.ImportNode(xmlConfig.DocumentElement, true));

                        pxmlServer.DocumentElement.AppendChild(xmlNode);
                    }
                    #endregion

                    #region ajout de component.report.installstatus

                    // This runs after caching and only on the working documents, so the cached
                    // replies stay unchanged and repeated calls don't stack extra params. Type
                    // REPORT gives the id component.report.installstatus.
                    var componentReportInstallStatus = "component." + pxmlServer.DocumentElement.Attributes["type"].InnerText.ToLower() + ".installstatus";
                    var xmlNodeParam = xmlDictionnaire.CreateElement("param");
                    var xmlAttr = xmlDictionnaire.CreateAttribute("id");
                    xmlAttr.InnerText = componentReportInstallStatus;
                    xmlNodeParam.Attributes.Append(xmlAttr);

                    xmlDictionnaire.SelectSingleNode("/x3webadmin/reply/data/params").AppendChild(xmlNodeParam);

                    var hiddenNode = xmlDictionnaire.CreateElement("hidden");
                    hiddenNode.InnerText = "true";
                    xmlNodeParam.AppendChild(hiddenNode);
                    var newXmlNodeParam = xmlConfig.CreateElement(componentReportInstallStatus);
                    // The value is copied from the module node into the config reply, with the
                    // param marked hidden in the repository, so SetXmlParameters gives it values
                    // like the others. Without that module child the lookup fails, and the catch
                    // below reports it.
                    var installstatusNode = pxmlServer.DocumentElement.SelectSingleNode("./module/" + componentReportInstallStatus);
                    var value = installstatusNode.InnerText;
                    newXmlNodeParam.InnerText = value;
                    xmlConfig.SelectSingleNode("/x3webadmin/reply/data").AppendChild(newXmlNodeParam);

                    #endregion
                    this.SetXmlParameters(xmlDictionnaire, xmlConfig);

                    xmlReturnDoc = xmlDictionnaire;
                }
                catch (Exception e)
                {
                    // Everything in the block, including the non-OK replies above, is traced and
                    // rethrown wrapped, with the original as the inner exception.
                    _traceHelper.Error(_textHelper.GetText("errLoadReportDict") + e.Message);
                    throw new ApplicationException(_textHelper.GetText("errLoadDict") + Config.LocalPlatformBr + e.Message, e);
                }
            }
            return xmlReturnDoc;
        }

        /// <summary>
        /// For every repository param, removes any existing value_current, value_init, changed and
        /// updated children (the first of each name). It then appends fresh ones computed from the
        /// param's default and from the config reply element named by the param's id.
        /// </summary>
        private void SetXmlParameters(XmlDocument xmlDictionnaire, XmlDocument xmlConfig)
        {
            XmlNodeList mxnlNodes = xmlDictionnaire.SelectNodes("/x3webadmin/reply/data/params/param");
            var lstUnwantedValues = new[]
                           {
                               "value_current",
                               "value_init",
                               "changed",
                               "updated"
                           };
            foreach (XmlNode mxn in mxnlNodes)
            {
                string strKey = mxn.Attributes["id"].Value;

                _traceHelper.Debug($"Checking unwanted value \"{mxn.Name}\" in report dictionary !");

                foreach (string unwantedValue in lstUnwantedValues)
                {
                    var unwantedNode = mxn.SelectSingleNode("./" + unwantedValue);

                    if (unwantedNode != null)
                    {
                        _traceHelper.Error("Deleting unwanted value \"" + unwantedNode.Name + "\" in dictionary ");
                        mxn.RemoveChild(unwantedNode);
                    }
                }

                _traceHelper.Debug($"Adding current value \"{mxn.Name}\" in dictionary");
                foreach (string newValue in lstUnwantedValues)
                {
                    XmlNode newValueNode = xmlDictionnaire.CreateElement(newValue);

                    string strXmlConfig = "";
                    // The id is used as an XPath step. An id that isn't a valid step throws, which
                    // leaves the config value as the empty string.
                    try
                    {
                        strXmlConfig = xmlConfig.SelectSingleNode("/x3webadmin/reply/data/" + strKey)?.InnerText;
                    }
                    catch(Exception)
                    {
                        // Environement report servers without this needed parameter
                    }

                    string strXmlConfigValue = strXmlConfig;

                    string strDefaultValue = "";
                    // default wins over valueinit; with neither, the default is empty and no
                    // fallback applies.
                    if (mxn.SelectSingleNode("./default") != null)
                    {
                        strDefaultValue = mxn.SelectSingleNode("./default").InnerText;
                    }
                    else if (mxn.SelectSingleNode("./valueinit") != null)
                    {
                        strDefaultValue = mxn.SelectSingleNode("./valueinit").InnerText;
                    }

                    switch (newValue)
                    {
                        case "value_current":
                            // Worked example: the config has an empty element for the param and
                            // its default is 10, so value_current becomes "10" and value_init
                            // stays "". With a non-empty config value, value_current and
                            // value_init both take that value. When the element is missing,
                            // value_current also takes the default.
                            if (string.IsNullOrEmpty(strXmlConfigValue)  // Solve some report server bugs missing values in config XML
                             && strXmlConfig == strXmlConfigValue
                             && strDefaultValue != ""
                           )
                            {
                                strXmlConfigValue = strDefaultValue;
                            }
                            newValueNode.InnerText = strXmlConfigValue;
                            break;

                        case "value_init":
                            newValueNode.InnerText = strXmlConfig;
                            break;

                        case "changed":
                            // True only when the config element exists but is empty and a
                            // non-empty default exists. A missing element (null) or a non-empty
                            // value gives False.
                            if (strXmlConfig == "" && strXmlConfig == strXmlConfigValue && strDefaultValue != "")
                            {
                                newValueNode.InnerText = Boolean.TrueString;
                            }
                            else
                            {
                                newValueNode.InnerText = Boolean.FalseString;
                            }
                            break;

                        case "updated":
                            newValueNode.InnerText = strXmlConfig == strXmlConfigValue ? Boolean.FalseString : Boolean.TrueString;
                            break;
                    }

                    // ajout dans l'attribut
                    mxn.AppendChild(newValueNode);
                }
            }
        }

        /// <summary>
        /// Builds the shell command line that runs adxadmin on the request file and writes the
        /// reply file, with its output and error redirected.
        /// </summary>
        public override string GetAdxAdminRequestCommandContent(XmlDocument pxmlServer, string pstrDistantRep, string pstrPlateform, string pstrReqFile, string pstrReplyFile, string pstrOutFile, string pstrErrFile, string pstrLogFile)
        {
            _traceHelper.Debug(MethodBase.GetCurrentMethod().Name + ": " +
                              "[pxmlServer=\"" + pxmlServer
                              + "\",pstrReqFile=\"" + pstrReqFile
                              + "\",pstrReplyFile=\"" + pstrReplyFile
                              + "\",pstrOutFile=\"" + pstrOutFile
                              + "\",pstrErrFile=\"" + pstrErrFile
                              + "\",pstrLogFile=\"" + pstrLogFile + "\"]");

            // The component path feeds both -t and -d, and the module node must carry
            // component.report.path.
            var strComponentRepertory = pxmlServer.DocumentElement.SelectSingleNode("./module/component.report.path").InnerText;
            var shortPath = strComponentRepertory;
            string strAdxAdminProgram;
            if (pxmlServer.DocumentElement.SelectSingleNode("./module/component.report.adxadminpath") != null)
            {
                //auto complete
                strAdxAdminProgram = pxmlServer.DocumentElement.SelectSingleNode("./module/component.report.adxadminpath").InnerText;
            }
            else
            {//Xml from old report servers (2.2 MAJ1 or most, 2.23 or some 2.22)
                // Any platform other than CST_UNIX gets the Windows form. Path /opt/rep gives
                // /opt/rep/TOOLS/ADXADMIN/adxadmin.sh on Unix, and C:\rep gives
                // C:\rep\TOOLS\ADXADMIN\adxadmin.cmd otherwise.
                if (pstrPlateform == ConfigCST.CST_UNIX)
                {
                    strAdxAdminProgram = (string.Concat(shortPath, "/", "TOOLS", "/" + "ADXADMIN") + "/adxadmin.sh");
                }
                else
                {
                    strAdxAdminProgram = (string.Concat(shortPath, "\\", "TOOLS", "\\" + "ADXADMIN") + "\\adxadmin.cmd");
                }
            }

            // Paths are passed in double quotes, so a path with spaces stays one argument.
            // Standard output and error go to the given files.
            return
            (
                "\"" + strAdxAdminProgram + "\""
                + " -l " + _textHelper.GetLang()
                + " -t \"" + shortPath + "\""
                + " -d \"" + strComponentRepertory + "\""
                + " -p \"" + pstrReqFile + "\""
                + " -r \"" + pstrReplyFile + "\""
                + " -n 100 "    // taille du cache à 100
                + " -dir_log \"" + pstrDistantRep + "\""
                + " 1> \"" + pstrOutFile + "\""
                + " 2> \"" + pstrErrFile + "\""
            );
        }
    }

}
