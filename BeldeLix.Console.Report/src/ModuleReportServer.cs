/*
 * Runs the print-server module of the console. ModuleLoad reads the module config, texts, trace
 * and icon. ModuleInit then builds the scope pane and its ReportCtrl, wires them to each other,
 * loads the servers from reports.xml and reports whether the module is enabled. ModuleLoad has to
 * come first, because ModuleInit traces through the helper it sets. LoadReports turns every
 * reportserver element into its own XmlDocument in a name-sorted list, GetReportServerList hands
 * that list out, and SaveReports writes it back with module children stripped.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;

using BeldeLix.Console.Resources;

namespace BeldeLix.Console.Report
{

    public class ModuleReportServer : CModule
    {
        public ReportScopePane ReportScopePane { get; private set; }
        public ReportCtrl ReportCtrl { get; private set; }

        private IText _consoleTextHelper;
        private ITrace _consoleTraceHelper;

        public const string CST_MODULE_ICON_NAME = "report32.ico";

        public readonly string CST_REPORT_FILE = Config.CONFIGHOME + Config.LocalPlatformSep + "reports.xml";
        public const string CST_REPORT_FILENAME = "reports.xml";

        public const string CST_HELP_FILE = "ADX_Help_Install.chm";

        private readonly XmlDocument _xmlReports = new XmlDocument();
        /// <summary>
        /// Keyed by each server's name attribute. SortedList keeps keys ordered, so SaveReports
        /// writes servers in key order rather than in their order in the file.
        /// </summary>
        private readonly SortedList _lstReportServers = new SortedList();

        public ModuleReportServer()
        {
            ModuleName = "Report";
            ModuleText = "Print servers";
            Position = 30;
        }

        public override bool ModuleLoad()
        {
            _moduleConfig = Config.GetConfig(ModuleName);
            _consoleTextHelper = ResourceHelper.GetText(_moduleConfig);
            ModuleText = _consoleTextHelper.GetText("lblModule" + ModuleName);
            _consoleTraceHelper = _moduleConfig.MODULETRACE;
            Icon mi = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, CST_MODULE_ICON_NAME, _moduleConfig);

            if (mi != null)
            {
                ModuleIcon = mi;
                _consoleTraceHelper.Info("Module " + ModuleName + " icon loaded");
            }
            else
            {
                _consoleTraceHelper.Error("Module " + ModuleName + " icon not found, using defaults");
                // The fallback icon is assigned without a null check, and ModuleLoad returns true
                // either way.
                ModuleIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "unknow32.ico", _moduleConfig);
            }
            return true;
        }       
        
        public override bool ModuleUnload()
        {
            // ReportScopePane is only assigned in ModuleInit, so this requires initialization to
            // have run.
            ReportScopePane.ScopePaneUnload();
            return base.ModuleUnload();
        }

        public override bool ModuleInit(IConsole pConsole)
        {
            bool mbIsEnabled = true;
            _consoleTraceHelper.Info("Begin module " + ModuleName + " initialization");
            if (!base.ModuleInit(pConsole))
            {
                _consoleTraceHelper.Fatal("Module " + ModuleName + " initialization has failed !");
                return false;
            }

            // Module and Console are set on the pane before the controller is built, because the
            // ReportCtrl constructor reads its console from the pane.
            ReportScopePane = new ReportScopePane(_moduleConfig)
                                  {
                                      Module = this,
                                      Console = _console
                                  };

            ModuleScopePane = ReportScopePane;

            ReportCtrl = new ReportCtrl(this, ReportScopePane, _moduleConfig);
            ReportScopePane.ReportCtrl = ReportCtrl;
            // LoadReports runs before CreateElements, so the server list is already filled when
            // the pane builds its elements.
            LoadReports();

            ReportScopePane.CreateElements();

            string mstrConfigValue = _moduleConfig.GetValue(_moduleConfig.GetModuleParameter(ReportCST.CST_MODULE_REPORT_ENABLED_KEY));

            // Only "false" or "off", in any letter case, disables the module. A missing value
            // (null) or anything else keeps it enabled, and the pane and controller are built in
            // both cases.
            if (string.Compare(mstrConfigValue, "false", true) == 0 || string.Compare(mstrConfigValue, "off", true) == 0)
            {
                mbIsEnabled = false;
            }

            _consoleTraceHelper.Info("Module " + ModuleName + " initialization ending with success");
            return mbIsEnabled;
        }

        public void LoadReports()
        {
            // With no file nothing changes: the list is not cleared and keeps whatever it held.
            if (File.Exists(CST_REPORT_FILE))
            {
                try
                {
                    _xmlReports.Load(CST_REPORT_FILE);
                    XmlNodeList mxnl = _xmlReports.SelectNodes("/reportservers/reportserver");
                    // The list is cleared only after the file has parsed, so a malformed file
                    // leaves the previous entries in place.
                    _lstReportServers.Clear();

                    if (mxnl != null)
                        foreach (XmlNode mxn in mxnl)
                        {
                            if (mxn.SelectSingleNode("./module") != null)
                            {
                                // The module child is removed from the loaded node itself before
                                // the copy, so no stored entry starts with one.
                                mxn.RemoveChild(mxn.SelectSingleNode("./module"));
                            }
                            XmlDocument xdoc = new XmlDocument();
                            // Each server becomes a standalone document, so edits to it don't
                            // touch _xmlReports.
                            xdoc.LoadXml(mxn.OuterXml);

                            // On a duplicate name the first entry wins and a message is shown for
                            // each later one. An element without a name attribute throws; the
                            // catch below reports it, and the servers added so far are kept.
                            if (_lstReportServers.ContainsKey(mxn.Attributes["name"].InnerText))
                            {
                                MessageBox.Show(_consoleTextHelper.GetText("errLoadFile") + " - " + CST_REPORT_FILE + Config.LocalPlatformBr + _consoleTextHelper.GetText("errDuplicatKey") + " - " + mxn.Attributes["name"].InnerText, _consoleTextHelper.GetText("msgloadReports"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                            else
                            {
                                _lstReportServers.Add(mxn.Attributes["name"].InnerText, xdoc);
                            }
                        }
                }
                catch (Exception e)
                {
                    _consoleTraceHelper.Error("Loading of report file " + CST_REPORT_FILE + " failed !");
                    _consoleTraceHelper.Error(e);
                    MessageBox.Show(_consoleTextHelper.GetText("errLoadFile") + " - " + CST_REPORT_FILE + Config.LocalPlatformBr + e.Message, _consoleTextHelper.GetText("msgloadReports"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        public SortedList GetReportServerList()
        {
            // The same SortedList instance is returned each time, so entries changed through it
            // are what SaveReports writes.
            return _lstReportServers;
        }

        /// <summary>
        /// Rewrites the whole file from the in-memory list. Any failure is traced and returns false;
        /// the new content is written to a temporary file first, so a failure leaves the old file
        /// in place.
        /// </summary>
        public bool SaveReports()
        {
            bool mbOk = true;

            try
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml("<reportservers/>");

                foreach (XmlDocument reportServerDoc in _lstReportServers.Values)
                {
                    // ImportNode copies the stored document, so removing module below changes only
                    // what is written, and the stored entry keeps its module node.
                    XmlNode mxn = xdoc.ImportNode(reportServerDoc.DocumentElement, true);
                    xdoc.DocumentElement.AppendChild(mxn);

                    if (mxn.SelectSingleNode("./module") != null)
                    {
                        mxn.RemoveChild(mxn.SelectSingleNode("./module"));
                    }
                }
                XmlTextWriter xtw = new XmlTextWriter(CST_REPORT_FILE + ".tmp", Encoding.UTF8);
                xtw.Formatting = Formatting.Indented;
                // Passing true writes standalone="yes" in the XML declaration.
                xtw.WriteStartDocument(true);
                xdoc.WriteContentTo(xtw);
                // Closing flushes and releases the temporary file before it replaces the real one.
                xtw.Close();

                ReplaceWithTempFile(CST_REPORT_FILE);
            }
            catch (Exception e)
            {
                _consoleTraceHelper.Error("Saving of report file " + CST_REPORT_FILE + " failed !");
                _consoleTraceHelper.Error(e);
                mbOk = false;
            }
            return mbOk;
        }
    }
}
