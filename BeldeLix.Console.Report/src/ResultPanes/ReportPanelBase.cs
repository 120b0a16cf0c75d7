/*
 * Backs a WinForms result panel for one report server node. The constructor takes the scope pane
 * and report control from the module, titles the panel from the server XML and refreshes the
 * module menu for its screen type. Load asks the server for its version through a component built
 * from the module XML, then shows whether direct or legacy publication is used. The Generate
 * methods write a batch file and a matching XML request file into a folder for LauncherReport.exe.
 * Before writing, they ask before overwriting existing files, build a client for the server named
 * in the XML and parse its solution configuration.
 */
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.Report.ResultPanes
{
	/// <summary>
	/// Derived report panels share this panel's setup, version display and request-file generation;
	/// it is not tied to one screen.
	/// </summary>
	public class ReportPanelBase : ModulesCommons.ResultPanes.ResultPanelBase
	{   

		#region Variables
		//-----------------------------------------------------------------------------

		protected XmlDocument _xmlReportServer;
        /// <summary>
        /// Taken from the module's scope pane in the constructor; it is the source of _reportCtrl.
        /// </summary>
        protected ReportScopePane _reportScopePane;
		protected ReportCtrl _reportCtrl;

		//-----------------------------------------------------------------------------
		// Required designer variable.
		private System.ComponentModel.Container components;
		
		/// <summary>
		/// Stored from the constructor; the add and delete methods take their profile as a
		/// parameter instead of reading it.
		/// </summary>
		public string  ProfileId { get; private set; }
		
		
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		public ReportPanelBase()
		{
		
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ReportPanelBase(ModuleReportServer pmodReportServer, XmlDocument pxmlReportServer,string profileId,Config pConfig) : base(pmodReportServer, pConfig)
		{
		    _xmlReportServer = pxmlReportServer;
		    ModuleReportServer = pmodReportServer;
		    // ModuleReportServer must be assigned first because the scope pane is read through it;
		    // the cast throws if that pane is not a ReportScopePane.
		    _reportScopePane=(ReportScopePane)ModuleReportServer.ModuleScopePane;
			_reportCtrl=_reportScopePane.ReportCtrl;
		    ProfileId = profileId;
			InitializeComponent();
		
			SuspendLayout();
			// The icon resource is resolved through the configuration and converted to a bitmap
			// for the image box.
			icoSol.Image=((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,"report32.ico",_cfgConfig)).ToBitmap();
			// The server XML's root element must carry a name attribute, or this line throws.
			labelRightTitle.Text= _xmlReportServer.DocumentElement.Attributes["name"].InnerText;
			
		    // The version label stays empty until Load obtains a non-empty version.
		    labelServerVersion.Text = "";
			ResumeLayout();
			Invalidate(true);
		    // ScreenType is virtual, so a derived panel's override chooses which menu and toolbar
		    // set is shown.
		    _reportCtrl.UpdateModuleMenuAndToolBar(ScreenType);
		}

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not from a finalizer.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			
		}
		#endregion

		#endregion

		#region Properties

		//-----------------------------------------------------------------------------

		public string MainTitle
		{
			get { return labelMainTitle.Text; }
			set { labelMainTitle.Text= value; }
		}

	    public virtual ModuleReportServer ModuleReportServer { get; set; }

	    /// <summary>
	    /// REPORT is the default; derived panels override it to change the menu set requested in
	    /// the constructor.
	    /// </summary>
	    protected virtual ReportScreenType ScreenType => ReportScreenType.REPORT;

	    public override bool Release()
        {
            // Nothing is held that needs releasing, so release always succeeds.
            return true;
        }

	    /// <summary>
        /// Public accessor - Loads ressources into the control. 
        /// </summary>
        public override bool Load()
        {
            var xmlMod = new XmlDocument();
            // The module XML is copied into a new document through its OuterXml, so the component
            // gets its own document.
            xmlMod.LoadXml(ReportCtrl.GetModuleXml(_xmlReportServer).OuterXml);
		    var service = new CAdxComponent(xmlMod,_cfgConfig);
            _reportCtrl.GetReportVersion(service, out var version,_cfgConfig);
            // With a null or empty version both labels are left as they are and nothing is logged.
            if (!string.IsNullOrEmpty(version))
		    {
                
                // The mode comes from the server XML, not the version. For example, direct mode
                // gives the information label "(Direct mode)" and the log line ends "Using new
                // publication mode."
                var useNewPublication = _reportCtrl.IsPrintDirectMode(_xmlReportServer);
                labelServerVersion.Text = version;
                labelInformation.Text = $"({(useNewPublication ? "Direct mode" : "Legacy mode")})";
                _traceHelper.Info("PrintServer "+version+". Using "+(useNewPublication? "new publication mode." : "Java"));
		    }
            // The base result is returned whether or not a version was found.
            return base.Load();
        }

	    /// <summary>
	    /// Returns true when neither file exists or the user answers Yes. If only one of the two
	    /// exists, the user is still asked. The batch path is used as the dialog caption.
	    /// </summary>
	    internal static bool ConfirmOK(string batfilepath, string xmlfilepath)
	    {
            var bOk = true;
            if (File.Exists(batfilepath) || File.Exists(xmlfilepath))
            {
                if (MessageBox.Show("Files " + batfilepath + " or/and " + xmlfilepath + " already exist. Do you want to overwrite them ?", batfilepath, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    bOk = false;
                }
            }
	        return bOk;
	    }

	    /// <summary>
	    /// Shared by the config and reset requests. With requestIdXml "setconfig" the files are
	    /// x3setconfigPrint.bat and x3setconfigPrint.xml in destinationDir.
	    /// </summary>
	    private static void GenerateXmlFiles(string destinationDir, XmlDocument xmlReportServer, string batAction, string requestIdXml, string solutionName, ISadFsq sadfsq)
	    {
	        var prefix = "x3";
	        var fileBat = prefix + requestIdXml + "Print.bat";
	        var fileXmlConfig = prefix + requestIdXml+ "Print.xml";
	        var batfilePath = Path.Combine(destinationDir, fileBat);
	        var xmlfilePath = Path.Combine(destinationDir, fileXmlConfig);

	        // If the user declines, nothing is written and the caller is not told.
	        if (ConfirmOK(batfilePath,xmlfilePath))
	        {
	            //Collect config
	            var famNode = xmlReportServer.DocumentElement.SelectSingleNode("./getrepository");
	            var adxsols = xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols/x3webadmin/reply/data/solutions");
	            var webadminxml = new XmlDocument();
	            webadminxml.LoadXml(famNode.InnerXml);
	            // When the server XML also holds a solutions list, that list replaces any
	            // solutions in the repository reply.
	            if (adxsols != null)
	            {
	                var xmlData = webadminxml.SelectSingleNode("./x3webadmin/reply/data");
	                // The old solutions element is removed first so the reply keeps a single one.
	                if (xmlData.SelectSingleNode("solutions") != null) xmlData.RemoveChild(xmlData.SelectSingleNode("solutions"));
	                // ImportNode is needed because adxsols belongs to a different document than
	                // webadminxml.
	                xmlData.AppendChild(webadminxml.ImportNode(adxsols, true));
	            }
	            var x3WebadminXml = ConfigReadWriteHelper.ReadWebAdminXml(webadminxml);

	            // The batch file refers to the XML file by name, so both use the same request id.
	            ConfigReadWriteHelper.BuildAndSaveBat("LauncherReport.exe", destinationDir, fileBat, fileXmlConfig, batAction, solutionName, xmlReportServer, x3WebadminXml, sadfsq);
	            ConfigReadWriteHelper.BuildAndSaveXmlConfig(destinationDir, fileXmlConfig, requestIdXml, x3WebadminXml);
            }
	    }
        protected void GenerateConfigFiles(string destinationDir, XmlDocument xmlReportServer)
        {

            // The server name is read from the XML and resolved to a client before the files are
            // generated.
            var sadfsq = ClientBuilder.NewSadfsq(ServerProvider.GetServer(ConfigReadWriteHelper.GetServerName(xmlReportServer), _cfgConfig), _cfgConfig);
            GenerateXmlFiles(destinationDir, xmlReportServer, "config", "setconfig", null, sadfsq);
        }
		protected void GenerateResetFiles(string destinationDir, XmlDocument xmlReportServer)
		{

            var sadfsq = ClientBuilder.NewSadfsq(ServerProvider.GetServer(ConfigReadWriteHelper.GetServerName(xmlReportServer), _cfgConfig), _cfgConfig);
		    // Reset reuses the publishDel action, but with the resetcomponent request id.
		    GenerateXmlFiles(destinationDir, xmlReportServer, "publishDel", "resetcomponent", null, sadfsq);
		}
        /// <summary>
        /// Writes x3AddPrintSolution.bat and x3AddPrintSolution.xml with no extra prefix or Print
        /// suffix. Returns the request id, or null if the user declines to overwrite.
        /// </summary>
        protected string GenerateFilesAddSolution(string destinationDir, string solutionName, string profileId, XmlDocument xmlReportServer)
        {
            var requestIdXml = "x3AddPrintSolution";
            var fileBat = requestIdXml + ".bat";
            var fileXmlConfig = requestIdXml + ".xml";
            var batfilePath = Path.Combine(destinationDir, fileBat);
            var xmlfilePath = Path.Combine(destinationDir, fileXmlConfig);
            if (ConfirmOK(batfilePath, xmlfilePath))
            {
                var sadfsq = ClientBuilder.NewSadfsq(ServerProvider.GetServer(ConfigReadWriteHelper.GetServerName(xmlReportServer), _cfgConfig), _cfgConfig);

                //Collect config
                var adxsols = xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols");
                var webadminxml = new XmlDocument();
                // Unlike GenerateXmlFiles, the whole getadxsols content is parsed here; it must
                // exist.
                webadminxml.LoadXml(adxsols.InnerXml);
                var x3WebadminXml = ConfigReadWriteHelper.ReadWebAdminXml(webadminxml);

                // Find takes the first solution whose Id and Profile both match.
                var solution = x3WebadminXml.Reply.Data.Solutions.Find(item => item.Id == solutionName && item.Profile == profileId);
                // Only the matching solution is kept, so the add request carries just that one; if
                // none matches, no solution is written.
                x3WebadminXml.Reply.Data.Solutions.Clear();
                if (solution != null)
                {
                    // The match is turned back into XML and re-added through AddSolution.
                    var xmlSolution = solution.ToXml();
                    x3WebadminXml.Reply.Data.AddSolution(xmlSolution);
                }

                ConfigReadWriteHelper.BuildAndSaveBat("LauncherReport.exe", destinationDir, fileBat, fileXmlConfig, "publishAdd", solutionName, xmlReportServer, x3WebadminXml, sadfsq);
                ConfigReadWriteHelper.BuildAndSaveXmlPrintSolution("addadxsols", destinationDir, fileXmlConfig, x3WebadminXml);
                return requestIdXml;
            }
            return null;
        }
        /// <summary>
        /// Publishes every solution as read, with no filtering and no solution name. Returns the
        /// request id, or null if declined.
        /// </summary>
        protected string GenerateFilesSetSolutions(string destinationDir, XmlDocument xmlReportServer)
        {
            var requestIdXml = "x3PublishPrintSolutions";
            var fileBat = requestIdXml + ".bat";
            var fileXmlConfig = requestIdXml + ".xml";
            var batfilePath = Path.Combine(destinationDir, fileBat);
            var xmlfilePath = Path.Combine(destinationDir, fileXmlConfig);
            if (ConfirmOK(batfilePath, xmlfilePath))
            {
                var sadfsq = ClientBuilder.NewSadfsq(ServerProvider.GetServer(ConfigReadWriteHelper.GetServerName(xmlReportServer), _cfgConfig), _cfgConfig);

                //Collect config
                var adxsols = xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols");
                var webadminxml = new XmlDocument();
                webadminxml.LoadXml(adxsols.InnerXml);
                var x3WebadminXml = ConfigReadWriteHelper.ReadWebAdminXml(webadminxml);

                ConfigReadWriteHelper.BuildAndSaveBat("LauncherReport.exe", destinationDir, fileBat, fileXmlConfig, "publishSet", null, xmlReportServer, x3WebadminXml, sadfsq);
                ConfigReadWriteHelper.BuildAndSaveXmlPrintSolution("setadxsols", destinationDir, fileXmlConfig, x3WebadminXml);
                return requestIdXml ;
            }
            return null;
        }

        /// <summary>
        /// Same file scheme as the add method, with x3DelPrintSolution names. Returns null if the
        /// user declines.
        /// </summary>
        protected string GenerateFilesDelSolution(string destinationDir, string solutionName, string profileId, XmlDocument xmlReportServer)
        {
            var requestIdXml = "x3DelPrintSolution";
            var fileBat = requestIdXml + ".bat";
            var fileXmlConfig = requestIdXml + ".xml";
            var batfilePath = Path.Combine(destinationDir, fileBat);
            var xmlfilePath = Path.Combine(destinationDir, fileXmlConfig);
            if (ConfirmOK(batfilePath, xmlfilePath))
            {
                var sadfsq = ClientBuilder.NewSadfsq(ServerProvider.GetServer(ConfigReadWriteHelper.GetServerName(xmlReportServer), _cfgConfig), _cfgConfig);

                //Collect config
                var adxsols = xmlReportServer.DocumentElement.SelectSingleNode("./getadxsols");
                var webadminxml = new XmlDocument();
                webadminxml.LoadXml(adxsols.InnerXml);
                var x3WebadminXml = ConfigReadWriteHelper.ReadWebAdminXml(webadminxml);

                SolutionXml solToDel=null;
                // The loop runs to the end, so if several solutions match, the last one is kept.
                foreach (var solution in x3WebadminXml.Reply.Data.Solutions)
                {
                    if (solution.Id==solutionName && solution.Profile==profileId)
                    {
                        solToDel = solution;
                    }
                }
                // The list is cut to the matching solution, so only it is written to the delete
                // request; with no match the list is left empty and nothing is deleted.
                x3WebadminXml.Reply.Data.Solutions.Clear();
                if (solToDel != null)
                {
                    x3WebadminXml.Reply.Data.Solutions.Add(solToDel);
                }

                ConfigReadWriteHelper.BuildAndSaveBat("LauncherReport.exe", destinationDir, fileBat, fileXmlConfig, "publishDel", solutionName, xmlReportServer, x3WebadminXml, sadfsq);
                // The deladxsols request is written with at most the one selected solution.
                ConfigReadWriteHelper.BuildAndSaveXmlPrintSolution("deladxsols", destinationDir, fileXmlConfig, x3WebadminXml);
                return requestIdXml ;
            }
            return null;
        }
	    #endregion
	}
}
