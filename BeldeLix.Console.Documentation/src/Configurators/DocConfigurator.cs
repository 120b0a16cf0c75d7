using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.Documentation.Configurators {
	/// <summary>
	/// Class assembling the requisite parameters to invoke the Advanced Documentation Configuration.
	/// </summary>
	public class DocConfigurator : IAdxConfigurator {
		#region Constants
		/// <summary>
		/// Constant defining the command for the configuration of documentation.
		/// </summary>
		public const string CST_COMMAND_CONFIG = "config";
		/// <summary>
		/// Constant defining the command for the un-config of documentation.
		/// </summary>
		public const string CST_COMMAND_UNCONFIG = "unconfig";
		/// <summary>
		/// Constant defining the command for the compress of documentation.
		/// </summary>
		public const string CST_COMMAND_COMPRESS = "compress";
		/// <summary>
		/// Constant defining the command for the expand of documentation.
		/// </summary>
		public const string CST_COMMAND_EXPAND = "expand";
		/// <summary>
		/// Constant defining the command for the publish of documentation.
		/// </summary>
		public const string CST_COMMAND_PUBLISH = "publish";
		/// <summary>
		/// Constant defining the command for the un-publish of documentation.
		/// </summary>
		public const string CST_COMMAND_UNPUBLISH = "unpublish";
		#endregion
		#region Private
		/// <summary>
		/// Not-assignable solution header separator.
		/// </summary>
		public readonly string strTopHeader;
		/// <summary>
		/// Not-assignable solution bottom separator.
		/// </summary>
		public readonly string strBottomHeader;
		/// <summary>
		/// Local reference of documentation controller.
		/// </summary>
		protected DocumentationCtrl _documentationCtrl;
		/// <summary>
		/// Local reference to the configuration.
		/// </summary>
		protected Config _cfgConfig;
		/// <summary>
		/// Safe memory trace.
		/// </summary>
		protected MonitoredMemoryTrace _traceHelper;
		/// <summary>
		/// Text value extractor.
		/// </summary>
		protected IText _txtHelper;
		/// <summary>
		/// User documentation descriptor.
		/// </summary>
		protected XmlDocument _xmlDocumentation;
		/// <summary>
		/// User command.
		/// </summary>
		protected string _strCommand;
		/// <summary>
		/// Solution where publish or unpublish.
		/// </summary>
		protected IAdxSolution _solpublished;
		/// <summary>
		/// Adxadmin client connection to the solution server.
		/// </summary>
		protected IAdxAdmin _adxAdmSolution;
		/// <summary>
		/// Adxadmin client connection to the adxinstall server.
		/// </summary>
		protected IAdxAdmin _adxAdmAdxInstall;
		/// <summary>
		/// Local reference to progress XML.
		/// </summary>
		protected XmlDocument _xmlProgress;
		/// <summary>
		/// Execution parameters.
		/// </summary>
		protected string _strParameter;
		/// <summary>
		/// List of steps states.
		/// </summary>
		protected string[] _lstStepState;
		/// <summary>
		/// List of steps labels.
		/// </summary>
		protected string[] _lstStepText;
		/// <summary>
		/// Index of current step.
		/// </summary>
		protected int _nCurrentStep;
		#endregion
		#region Constructors
		/// <summary>
		/// Builds a documentation configurator.
		/// </summary>
		/// <param name="pxmlCompDoc">documentation descriptor</param>
		/// <param name="pstrCommand">pstrCommand</param>
		/// <param name="padxSol">padxSol</param>
		/// <param name="pdocCtrl">pdocCtrl</param>
		/// <param name="pConfig">configuration instance</param>
		public DocConfigurator(XmlDocument pxmlCompDoc, string pstrCommand, IAdxSolution padxSol, DocumentationCtrl pdocCtrl, Config pConfig) {
			_documentationCtrl = pdocCtrl;
			_cfgConfig = pConfig;
			_txtHelper = ResourceHelper.GetText(_cfgConfig);
			_traceHelper = new MonitoredMemoryTrace();

			_xmlDocumentation = pxmlCompDoc;
			_strCommand = pstrCommand;
			_solpublished = padxSol;
			// The header and bottom markers are built before parameters, steps and progress
			// because DelApache matches trimmed lines of httpd.conf against them exactly; both
			// embed the module name attribute, so each documentation owns its own delimited
			// section and a module without a name attribute fails construction.
			strTopHeader = GetSectionHeader();
			strBottomHeader = GetSectionBottom();

			CreateParameters();

			// Steps must exist before the first progress file is built: CreateProgressFile
			// iterates _lstStepState, and Launch indexes the same arrays by _nCurrentStep, so the
			// step count created here sets the upper bound for every index used later.
			CreateSteps();
			CreateProgressFile();
		}
		/// <summary>
		/// Launch a pre action for the configurator.
		/// <param name="args">pre action arguments</param>
		/// </summary>
		public bool LaunchPreAction(List<string> args) {
			return true;
		}
		#endregion

		#region IConfigurator Membres
		#region Events
		/// <summary>
		/// Event raised when progress or trace is changed.
		/// </summary>
		public event EventHandler ProgressChanged;
		/// <summary>
		/// Event raiser of Changed
		/// </summary>
		/// <param name="e">optional event data</param>
		protected virtual void OnProgressChanged(EventArgs e) {
			//check consumers
			if (ProgressChanged != null) {
				//raise event
				ProgressChanged(this, e);
			}
		}
		#endregion
		#region Properties
		/// <summary>
		/// Information about the progress status of the configurator.
		/// </summary>
		public XmlDocument XmlProgress {
			get {
				return _xmlProgress;
			}
		}
		/// <summary>
		/// Returns expected parameters much like the ??.exe --help. To understand what the expected parameters: -config [config] needs for example.
		/// </summary>
		public string ConfiguratorParameters {
			get {
				return _strParameter;
			}
		}
		/// <summary>
		/// Trace status of the configurator.
		/// </summary>
		public IMonitoredTrace ConfiguratorTrace {
			get {
				return _traceHelper;
			}
		}
		#endregion

		#region Operations
		/// <summary>
		/// Interface method to launch the configurator.
		/// </summary>
		public void LaunchConfigurator() {
			Launch();
		}
		/// <summary>
		/// Launch the documentation configurator.
		/// </summary>
		public virtual void Launch() {
			try {
				LauchBeginInformation();
				_traceHelper.Info("---------------------------------------------------------------------");
				_traceHelper.Info(_txtHelper.GetText("lblStartProgress") + " " + DateTime.Now);

				if( _strCommand == CST_COMMAND_CONFIG || _strCommand == CST_COMMAND_UNCONFIG) {
					//change status of step
					_nCurrentStep = 0;
					_lstStepState[_nCurrentStep] = "run";
					CreateProgressFile();

					//config or unconfig apache
					string strStatus = UpdateApache();

					//change status of step
					_lstStepState[_nCurrentStep] = strStatus;
					CreateProgressFile();

					//if all is ok (or only warn) and we config or unconfig the documentation files then we update the repository
					if(strStatus == "ok" || strStatus == "warn") {
						//change status of step
						_nCurrentStep = 1;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();

						//update of adxinstall.xml files
						strStatus = UpdateAdxinstall();

						//change status of step
						_lstStepState[_nCurrentStep] = strStatus;
						CreateProgressFile();
					}

					//if all is ok and we config then we update solutions
					if(strStatus == "ok" && _strCommand == CST_COMMAND_CONFIG) {
						//change status of step
						_nCurrentStep = 2;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();

						//update of solutions
						strStatus = UpdateSolutionPubs();

						//change status of step
						_lstStepState[_nCurrentStep] = strStatus;
						CreateProgressFile();
					}
				} else if(_strCommand == CST_COMMAND_COMPRESS || _strCommand == CST_COMMAND_EXPAND) {
					//change status of step
					_nCurrentStep = 0;
					_lstStepState[_nCurrentStep] = "run";
					CreateProgressFile();

					//config or unconfig apache
					string strStatus = UpdateApache();

					//change status of step
					_lstStepState[_nCurrentStep] = strStatus;
					CreateProgressFile();

					// This split must produce exactly the same language list as CreateSteps,
					// because each language advances _nCurrentStep by one into arrays sized from
					// that list; for example " FRA;ENG; " trims to "FRA;ENG" and yields two
					// compress or expand steps between the Apache step and the repository step.
					string[] lstLanguages = _xmlDocumentation.SelectSingleNode("/module/doc.files.language").InnerText.Trim().Trim(';').Split(';');
					// Once a language returns "ko", the remaining languages are skipped and their
					// steps stay "wait"; a "warn" lets the loop continue, so a partly failed
					// compression still reaches the repository update.
					foreach( string strLang in lstLanguages) {
						//if all is ok (or only warn) and we compress documentations files then we update the repository
						if(strStatus == "ok" || strStatus == "warn") {
							//change status of step
							_nCurrentStep++;
							_lstStepState[_nCurrentStep] = "run";
							CreateProgressFile();

							//compress or expand of documentation
							if(_strCommand == CST_COMMAND_COMPRESS) {
								strStatus = Compress(strLang);
							} else if(_strCommand == CST_COMMAND_EXPAND) {
								strStatus = Expand(strLang);
							}

							//change status of step
							_lstStepState[_nCurrentStep] = strStatus;
							CreateProgressFile();
						}
					}

					//if all is ok (or only warn) and we compress or expand documentations files then we update the repository
					if(strStatus == "ok" || strStatus == "warn") {
						//change status of step
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();

						//update of adxinstall.xml files
						strStatus = UpdateAdxinstall();

						//change status of step
						_lstStepState[_nCurrentStep] = strStatus;
						CreateProgressFile();
					}

					//if all is ok and we expand then we update solutions
					if(strStatus == "ok" && _strCommand == CST_COMMAND_EXPAND) {
						//change status of step
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();

						//update of solutions
						strStatus = UpdateSolutionPubs();

						//change status of step
						_lstStepState[_nCurrentStep] = strStatus;
						CreateProgressFile();
					}
				} else if(_strCommand == CST_COMMAND_PUBLISH || _strCommand == CST_COMMAND_UNPUBLISH) {
					//change status of step
					_nCurrentStep = 0;
					_lstStepState[_nCurrentStep] = "run";
					CreateProgressFile();

					//publish or unpublish the documentation
					string strStatus = DocPub();

					//change status of step
					_lstStepState[_nCurrentStep] = strStatus;
					CreateProgressFile();
				}

				//close servers
				_adxAdmAdxInstall?.Close();
				_adxAdmSolution?.Close();

				_traceHelper.Info(_txtHelper.GetText("lblEndProgress") + " " + DateTime.Now);
				LaunchEndInformation();
				_traceHelper.Info("---------------------------------------------------------------------");

				//end date
				_xmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
				OnProgressChanged(EventArgs.Empty);
			} catch(Exception e) {
				//close servers
				_adxAdmAdxInstall?.Close();
				_adxAdmSolution?.Close();

				//change progress status
				_lstStepState[_nCurrentStep] = "ko";
				CreateProgressFile();

				//end date
				_xmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
				OnProgressChanged(EventArgs.Empty);

				//error management
				_traceHelper.Fatal("configuration aborted");
				_traceHelper.Fatal(e.Message);
				// The stack trace is logged only in debug mode; otherwise only the message goes to
				// the trace.
				if( Config.GDEBUG)
					_traceHelper.Fatal(e.StackTrace);
			}
		}
		#endregion
		#region Convenience
		private void LauchBeginInformation() {
			_traceHelper.Info("---------------------------------------------------------------------");
			switch( _strCommand) {
				case CST_COMMAND_PUBLISH:
					_traceHelper.Info(_txtHelper.GetText("lblStartMajPubDoc"));
					break;
				case CST_COMMAND_UNPUBLISH:
					_traceHelper.Info(_txtHelper.GetText("lblStartMajPubDoc"));
					break;
				case CST_COMMAND_CONFIG:
					_traceHelper.Info(_txtHelper.GetText("lblStartProgressDoc"));
					break;
				case CST_COMMAND_UNCONFIG:
					_traceHelper.Info(_txtHelper.GetText("lblStartUnConfigDoc"));
					break;
				case CST_COMMAND_EXPAND:
					_traceHelper.Info(_txtHelper.GetText("lblStartExpandDoc"));
					break;
				case CST_COMMAND_COMPRESS:
					_traceHelper.Info(_txtHelper.GetText("lblStartCompressDoc"));
					break;
				default:
					_traceHelper.Info(_txtHelper.GetText("lblStartProgressDoc"));
					break;
			}
		}
		private void LaunchEndInformation() {
			_traceHelper.Info("---------------------------------------------------------------------");
			switch( _strCommand) {
				case CST_COMMAND_PUBLISH:
					_traceHelper.Info(_txtHelper.GetText("lblEndMajPubDoc"));
					break;
				case CST_COMMAND_UNPUBLISH:
					_traceHelper.Info(_txtHelper.GetText("lblEndMajPubDoc"));
					break;
				case CST_COMMAND_CONFIG:
					_traceHelper.Info(_txtHelper.GetText("lblEndProgressDoc"));
					break;
				case CST_COMMAND_UNCONFIG:
					_traceHelper.Info(_txtHelper.GetText("lblEndUnConfigDoc"));
					break;
				case CST_COMMAND_EXPAND:
					_traceHelper.Info(_txtHelper.GetText("lblEndExpandDoc"));
					break;
				case CST_COMMAND_COMPRESS:
					_traceHelper.Info(_txtHelper.GetText("lblEndCompressDoc"));
					break;
				default:
					_traceHelper.Info(_txtHelper.GetText("lblEndProgressDoc"));
					break;
			}
		}
		#endregion

		#region Progress
		/// <summary>
		/// Method that create a default progress xml file.
		/// </summary>
		public void CreateProgressFile() {
			//create in memory Xml Document
			string strXmlData = "<progress><header><title/><endtime/></header>";
			// Step labels and states are concatenated into the XML text without escaping, so a
			// label containing '<' or '&' would make LoadXml throw; the document is rebuilt from
			// scratch on every call and the endtime node is empty again until Launch sets it.
			for( int i = 0; i < _lstStepState.Length; i++) {
				strXmlData += "<step>";
				strXmlData += "<task>" + _lstStepText[i] + "</task>";
				strXmlData += "<status>" + _lstStepState[i] + "</status>";
				strXmlData += "</step>";
			}
			strXmlData += "</progress>";
			XmlDocument xmlDocProg = new XmlDocument();
			xmlDocProg.LoadXml(strXmlData);
			_xmlProgress = xmlDocProg;
			// Listeners receive a new XmlDocument on each call, so any reference kept from an
			// earlier XmlProgress stops reflecting later step changes.
			OnProgressChanged(EventArgs.Empty);
		}
		#endregion

		/// <summary>
		/// Method to build parameters.
		/// </summary>
		public virtual void CreateParameters() {
			StringBuilder sbParameters = new StringBuilder();
			// Each line has the form name=value, separated by CRLF; the first line carries the
			// command, then one line per direct child of /module in document order, e.g.
			// "doc.files.language=FRA;ENG".
			sbParameters.Append("software.lornetro.typeconfig").Append("=").Append(_strCommand).Append("\r\n");
			foreach(XmlNode xndData in _xmlDocumentation.SelectNodes("/module/*")) {
				sbParameters.Append(xndData.LocalName).Append("=").Append(xndData.InnerText).Append("\r\n");
			}
			_strParameter = sbParameters.ToString();
		}

		/// <summary>
		/// Method to build all step
		/// </summary>
		public virtual void CreateSteps() {
			List<string> lstStepText = new List<string>();
			switch( _strCommand) {
				case CST_COMMAND_PUBLISH:
					lstStepText.Add(_txtHelper.GetText("lblStepMajAddPub"));
					break;
				case CST_COMMAND_UNPUBLISH:
					lstStepText.Add(_txtHelper.GetText("lblStepMajDelPub"));
					break;
				case CST_COMMAND_CONFIG:
					lstStepText.Add(_txtHelper.GetText("lblStepDocApache"));
					lstStepText.Add(_txtHelper.GetText("lblStepMajAdxIns"));
					lstStepText.Add(_txtHelper.GetText("lblStepMajPubs"));
					break;
				case CST_COMMAND_UNCONFIG:
					lstStepText.Add(_txtHelper.GetText("lblStepDocApache"));
					lstStepText.Add(_txtHelper.GetText("lblStepMajAdxIns"));
					break;
				case CST_COMMAND_EXPAND:
					lstStepText.Add(_txtHelper.GetText("lblStepDocApache"));

					//pour chaque documentation
					string[] lstLanguages = _xmlDocumentation.SelectSingleNode("/module/doc.files.language").InnerText.Trim().Trim(';').Split(';');
					foreach( string strLang in lstLanguages) {
						lstStepText.Add(_txtHelper.GetText("lblStepExpDoc") + " - " + strLang);
					}
					lstStepText.Add(_txtHelper.GetText("lblStepMajAdxIns"));
					lstStepText.Add(_txtHelper.GetText("lblStepMajPubs"));
					break;
				case CST_COMMAND_COMPRESS:
					lstStepText.Add(_txtHelper.GetText("lblStepDocApache"));

					//pour chaque documentation
					lstLanguages = _xmlDocumentation.SelectSingleNode("/module/doc.files.language").InnerText.Trim().Trim(';').Split(';');
					foreach( string strLang in lstLanguages) {
						lstStepText.Add(_txtHelper.GetText("lblStepCompDoc") + " - " + strLang);
					}
					lstStepText.Add(_txtHelper.GetText("lblStepMajAdxIns"));
					break;
			}
			_lstStepText = lstStepText.ToArray();

			//create a default list of state
			_lstStepState = new string[lstStepText.Count];
			for( int i = 0; i < lstStepText.Count; i++) {
				_lstStepState[i] = "wait";
			}
		}
		#endregion

		#region Apache functions
		private static string QuoteWin32Argument(string pstrValue) {
			// Quotes, CR and LF are rejected instead of escaped, because the value goes inside
			// double quotes in a cmd line where CRLF already separates the commands sent to
			// RunCmd.
			if( pstrValue.IndexOfAny(new char[] { '"', '\r', '\n' }) > -1) {
				throw new ArgumentException("Invalid character in command argument: " + pstrValue);
			}
			return "\"" + pstrValue + "\"";
		}
		private string AdxadminConnect() {
			// The install server connection is opened once and reused by every later step; after
			// the first success later calls return OK without checking the connection again.
			if( _adxAdmAdxInstall == null) {
				//connection to hostname:port (it is the adxadmin over the server adxinstall runs)
				IServer svrXmlSessionAdmin = ServerProvider.GetServer(_xmlDocumentation.SelectSingleNode("/module/component.doc.servername").InnerText, _cfgConfig);
				try {
					_adxAdmAdxInstall = ClientBuilder.NewAdxAdmin(svrXmlSessionAdmin.GetHostName(), svrXmlSessionAdmin.GetPort(), svrXmlSessionAdmin.GetUser(), svrXmlSessionAdmin.GetPwd(), _cfgConfig);
				} catch(Exception ex) {
					_traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin"));
					_traceHelper.Error(ex.Message);
					// When the client cannot be built the field stays null, so the next call tries
					// again from the start.
					return AdxServer.CST_RESPONSE_NOK;
				}

				string strAnswer = _adxAdmAdxInstall.Connect();
				if( strAnswer != AdxServer.CST_RESPONSE_OK) {
					_traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin"));
					_traceHelper.Error(strAnswer);
				}

				return strAnswer;
			}
			return AdxServer.CST_RESPONSE_OK;
		}
		/// <summary>
		/// Delete documentation configuration on apache server.
		/// </summary>
		public string DelApache() {
			string strAnswer = AdxadminConnect();
			if( strAnswer != AdxServer.CST_RESPONSE_OK)
				return "ko";

			//update configuration file
			_traceHelper.Info(_txtHelper.GetText("msgBeginDelApachePub"));
			if( _xmlDocumentation.SelectSingleNode("/module/doc.files.apachedir").InnerText != "") {
				//data
				string strApacheConfPath = _xmlDocumentation.SelectSingleNode("/module/doc.files.apachedir").InnerText;
				string strBakLocalFile = ResourceHelper.GetTempDirectory(_cfgConfig) + Config.LocalPlatformSep + Convert.ToString( Config.RANDOM_GENERATOR.Next()) + ".dat";

				//set separator and new line
				string strSeparator = null;
				string strNewLine = null;

				if( _adxAdmAdxInstall.Platform == ConfigCST.CST_UNIX) {
					strSeparator = ConfigCST.CST_UNIX_SEP;
					strNewLine = "\n";

					strApacheConfPath = strApacheConfPath + ConfigCST.CST_UNIX_SEP + "conf" + ConfigCST.CST_UNIX_SEP + "httpd.conf";
				} else {
					strSeparator = ConfigCST.CST_WIN32_SEP;
					strNewLine = "\r\n";

					strApacheConfPath = strApacheConfPath + ConfigCST.CST_WIN32_SEP + "conf" + ConfigCST.CST_WIN32_SEP + "httpd.conf";
				}

				//backup the conf file
				string strCmd;
				string strCmdOut;
				string strCmdError;
				_traceHelper.Info(_txtHelper.GetText("msgApacheConfBackup"));
				if( _adxAdmAdxInstall.Platform == ConfigCST.CST_UNIX) {
					// Each single quote becomes '\'' so the path stays one shell word inside
					// single quotes.
					strCmd = "cp '" + strApacheConfPath.Replace("'", "'\\''") + "' '" + strApacheConfPath.Replace("'", "'\\''") + ".sav'";
				} else {
					strCmd = "copy " + QuoteWin32Argument(strApacheConfPath) + " " + QuoteWin32Argument(strApacheConfPath + ".sav");
				}
				strAnswer = _adxAdmAdxInstall.AdxSadfsqCli.RunCmd(strCmd, out strCmdOut, out strCmdError);
				// A failed backup is only logged; the edit of httpd.conf goes on without the .sav
				// copy.
				if( strAnswer != AdxServer.CST_RESPONSE_OK || strCmdError != "") {
					_traceHelper.Error(_txtHelper.GetText("errApacheConfBackup"));
					_traceHelper.Error(strAnswer);
					_traceHelper.Error(strCmdError);
				}

				//load apache conf file
				strAnswer = _adxAdmAdxInstall.AdxSadfsqCli.GetFile(strApacheConfPath, strBakLocalFile);
				if( strAnswer != AdxServer.CST_RESPONSE_OK) {
					_traceHelper.Error(_txtHelper.GetText("errApacheGetConf"));
					_traceHelper.Error(strAnswer);
					return "ko";
				}
				StringBuilder sbConf = new StringBuilder();
				try {
					bool bSave = true;
					using( StreamReader srApacheConf = new StreamReader(strBakLocalFile, true)) {
						while( srApacheConf.Peek() >= 0) {
							// Lines are trimmed before comparison and written back trimmed, so
							// removing a section also strips the indentation of every line that is
							// kept in httpd.conf.
							string strData = srApacheConf.ReadLine().Trim();
							// Everything from the top marker to the bottom marker is dropped,
							// markers included; without a bottom marker every line after the top
							// marker is lost.
							if( strData == strTopHeader)
								bSave = false;
							else if( strData == strBottomHeader)
								bSave = true;
							else if( bSave)
								sbConf.Append(strData).Append(strNewLine);
						}
					}
				} catch(Exception ex) {
					_traceHelper.Error(_txtHelper.GetText("errApacheReadConf"));
					_traceHelper.Error(ex);
					return "ko";
				}

				//update conf file
				strAnswer = _adxAdmAdxInstall.AdxSadfsqCli.PutFile(strApacheConfPath, sbConf.ToString(), AdxServer.ENCODING_ISO_8859_1);
				if( strAnswer != AdxServer.CST_RESPONSE_OK) {
					_traceHelper.Error(_txtHelper.GetText("errApachePutConf"));
					_traceHelper.Error(strAnswer);
					return "ko";
				}
			}
			_traceHelper.Info(_txtHelper.GetText("msgEndDelApachePub"));
			return "ok";
		}
		/// <summary>
		/// Return the string that begins the documentation alias on apache conf file.
		/// </summary>
		public string GetSectionHeader() {
			return "#A_D_O_N_I_X_" + "Documentation" + "_Alias_START : " + _xmlDocumentation.SelectSingleNode("/module").Attributes["name"].InnerText + " #";
		}
		/// <summary>
		/// Return the string that ends the documentation alias on apache conf file.
		/// </summary>
		public string GetSectionBottom() {
			return "#A_D_O_N_I_X_" + "Documentation" + "_Alias_END : " + _xmlDocumentation.SelectSingleNode("/module").Attributes["name"].InnerText + " #";
		}
		/// <summary>
		/// Add documentation configuration on apache server.
		/// </summary>
		public string AddApache() {
			string strAnswer = AdxadminConnect();
			if( strAnswer != AdxServer.CST_RESPONSE_OK)
				return "ko";

			//update configuration file
			_traceHelper.Info(_txtHelper.GetText("msgBeginAddApachePub"));
			if( _xmlDocumentation.SelectSingleNode("/module/doc.files.apachedir").InnerText != "") {
				//data
				string strApacheConfPath = _xmlDocumentation.SelectSingleNode("/module/doc.files.apachedir").InnerText;
				string strBakLocalFile = ResourceHelper.GetTempDirectory(_cfgConfig) + Config.LocalPlatformSep + Convert.ToString( Config.RANDOM_GENERATOR.Next()) + ".dat";

				//set separator and new line
				string strSeparator = null;
				string strNewLine = null;
				if( _adxAdmAdxInstall.Platform == ConfigCST.CST_UNIX) {
					strSeparator = ConfigCST.CST_UNIX_SEP;
					strNewLine = "\n";

					strApacheConfPath = strApacheConfPath + ConfigCST.CST_UNIX_SEP + "conf" + ConfigCST.CST_UNIX_SEP + "httpd.conf";
				} else {
					strSeparator = ConfigCST.CST_WIN32_SEP;
					strNewLine = "\r\n";

					strApacheConfPath = strApacheConfPath + ConfigCST.CST_WIN32_SEP + "conf" + ConfigCST.CST_WIN32_SEP + "httpd.conf";
				}

				//backup the conf file
				string strCmd;
				string strCmdOut;
				string strCmdError;
				_traceHelper.Info(_txtHelper.GetText("msgApacheConfBackup"));
				if( _adxAdmAdxInstall.Platform == ConfigCST.CST_UNIX) {
					strCmd = "cp '" + strApacheConfPath.Replace("'", "'\\''") + "' '" + strApacheConfPath.Replace("'", "'\\''") + ".sav'";
				} else {
					strCmd = "copy " + QuoteWin32Argument(strApacheConfPath) + " " + QuoteWin32Argument(strApacheConfPath + ".sav");
				}
				strAnswer = _adxAdmAdxInstall.AdxSadfsqCli.RunCmd(strCmd, out strCmdOut, out strCmdError);
				if( strAnswer != AdxServer.CST_RESPONSE_OK || strCmdError != "") {
					_traceHelper.Error(_txtHelper.GetText("errApacheConfBackup"));
					_traceHelper.Error(strAnswer);
					_traceHelper.Error(strCmdError);
				}

				//load apache conf file
				strAnswer = _adxAdmAdxInstall.AdxSadfsqCli.GetFile(strApacheConfPath, strBakLocalFile);
				if( strAnswer != AdxServer.CST_RESPONSE_OK) {
					_traceHelper.Error(_txtHelper.GetText("errApacheGetConf"));
					_traceHelper.Error(strAnswer);
					return "ko";
				}
				StringBuilder sbConf = new StringBuilder();
				try {
					using( StreamReader srApacheConf = new StreamReader( strBakLocalFile, true)) {
						sbConf.Append(srApacheConf.ReadToEnd());
					}
				} catch(Exception ex) {
					_traceHelper.Error(_txtHelper.GetText("errApacheReadConf"));
					_traceHelper.Error(ex);
					return "ko";
				}

				//create section to add
				sbConf.Append(strNewLine).Append(strNewLine);
				sbConf.Append(strTopHeader).Append(strNewLine);

				sbConf.Append("#").Append(strNewLine);
				sbConf.Append("Alias /AdxDoc_").Append(_xmlDocumentation.SelectSingleNode("/module").Attributes["name"].InnerText).Append(" ").Append("\"").
					Append(_xmlDocumentation.SelectSingleNode("/module/component.doc.path").InnerText).
					Append("\"").Append(strNewLine);
				sbConf.Append("#").Append(strNewLine);

				sbConf.Append("   <Directory \"").Append(_xmlDocumentation.SelectSingleNode("/module/component.doc.path").InnerText).Append("\">").Append(strNewLine);
				sbConf.Append("      AddDefaultCharset Off").Append(strNewLine);
				sbConf.Append("      Options Indexes FollowSymlinks MultiViews").Append(strNewLine);
				sbConf.Append("      AllowOverride None").Append(strNewLine);
				sbConf.Append("      Order allow,deny").Append(strNewLine);
				sbConf.Append("      Allow from all").Append(strNewLine);
				sbConf.Append("   </Directory>").Append(strNewLine);

				sbConf.Append("#").Append(strNewLine);

				// The second Directory block targets every L4G subfolder one level below the doc
				// path, e.g. "D:\doc" gives "D:\doc\*\L4G" on Windows, with spell checking on,
				// loading mod_speling only when it is not already loaded.
				string strPath = _xmlDocumentation.SelectSingleNode("/module/component.doc.path").InnerText;
				if( !strPath.EndsWith(strSeparator)) {
					strPath = strPath + strSeparator;
				}
				strPath = strPath + "*" + strSeparator + "L4G";
				sbConf.Append("   <IfModule !mod_speling.c>").Append(strNewLine);
				sbConf.Append("       LoadModule speling_module modules/mod_speling.so").Append(strNewLine);
				sbConf.Append("   </IfModule>").Append(strNewLine);
				sbConf.Append("   <Directory \"").Append(strPath).Append("\">").Append(strNewLine);
				sbConf.Append("      CheckSpelling On").Append(strNewLine);
				sbConf.Append("      AddDefaultCharset Off").Append(strNewLine);
				sbConf.Append("      Options Indexes FollowSymlinks MultiViews").Append(strNewLine);
				sbConf.Append("      AllowOverride None").Append(strNewLine);
				sbConf.Append("      Order allow,deny").Append(strNewLine);
				sbConf.Append("      Allow from all").Append(strNewLine);
				sbConf.Append("   </Directory>").Append(strNewLine);

				sbConf.Append("#").Append(strNewLine);

				sbConf.Append(strBottomHeader).Append(strNewLine);
				sbConf.Append(strNewLine).Append(strNewLine);

				//update conf file
				strAnswer = _adxAdmAdxInstall.AdxSadfsqCli.PutFile(strApacheConfPath, sbConf.ToString(), AdxServer.ENCODING_ISO_8859_1);
				if( strAnswer != AdxServer.CST_RESPONSE_OK) {
					_traceHelper.Error(_txtHelper.GetText("errApachePutConf"));
					_traceHelper.Error(strAnswer);
					return "ko";
				}

				//update documentation path value inside the loaded xml description
				string strUrlSuffix = "/AdxDoc_" + _xmlDocumentation.SelectSingleNode("/module").Attributes["name"].InnerText;
				string strPort = "";
				using( StringReader srDocApache = new StringReader(sbConf.ToString())) {
					while( srDocApache.Peek() > -1) {
						string strLine = srDocApache.ReadLine().Trim();
						if( strLine.StartsWith("Listen ")) {
							strLine = strLine.Substring(7).Trim();
							strPort = strLine.Split()[0];
							if(strPort.IndexOf(':') > -1) {
								strPort = strPort.Split(':')[1];
							}
							strPort = ":" + strPort;
						}
					}
				}
				// The host comes from the install server connection, so the URL is built from that
				// host name, not from the section just written.
				strUrlSuffix = "http://" + ((IServer) _adxAdmAdxInstall).GetHostName() + strPort + strUrlSuffix;
				_xmlDocumentation.SelectSingleNode("/module/doc.files.clientwebaccessurl").InnerText = strUrlSuffix;
				// accesspath is filled only when it is blank, so a value set earlier is kept while
				// clientwebaccessurl is always replaced.
				if(
						_xmlDocumentation.SelectSingleNode("/module/doc.files.accesspath").InnerText == null ||
						(_xmlDocumentation.SelectSingleNode("/module/doc.files.accesspath").InnerText.Trim() == "") ) {
					_xmlDocumentation.SelectSingleNode("/module/doc.files.accesspath").InnerText = strUrlSuffix;
				}
			}
			_traceHelper.Info(_txtHelper.GetText("msgEndAddApachePub"));
			return "ok";
		}
		/// <summary>
		/// This method restarts the apache service of the documentation server.
		/// </summary>
		public string RestartApache() {
			string strAnswer = AdxadminConnect();
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {
				return "ko";
			}

			//reloading of apache 
			_traceHelper.Info(_txtHelper.GetText("msgBeginReloadApache"));
			// No restart is attempted on Unix; the step returns "warn" so that config, compress
			// and expand can still update the repository.
			if( _adxAdmAdxInstall.Platform == ConfigCST.CST_UNIX) {
				_traceHelper.Warning(_txtHelper.GetText("warnApacheUnixReload"));
				return "warn";
			} else {
				string strCmd;
				string strCmdOut;
				string strCmdError;
				string strApacheConfPath = _xmlDocumentation.SelectSingleNode("/module/doc.files.apachedir").InnerText;
				// The presence of bin\httpd.exe under the Apache directory selects the Apache2.2
				// service name; otherwise Apache2 is stopped and started.
				if( _adxAdmAdxInstall.AdxSadfsqCli.IsFileExistDos(strApacheConfPath + @"\" + "bin" + @"\" + "httpd.exe") == AdxServer.CST_RESPONSE_OK) {
					strCmd = "net stop " + "Apache2.2" + "\r\n" +
							 "net start " + "Apache2.2";
				} else {
					strCmd = "net stop " + "Apache2" + "\r\n" +
							 "net start " + "Apache2";
				}
				strAnswer = _adxAdmAdxInstall.AdxSadfsqCli.RunCmd(strCmd, out strCmdOut, out strCmdError);
				if( strAnswer != AdxServer.CST_RESPONSE_OK || strCmdError != "") {
					_traceHelper.Warning(_txtHelper.GetText("warnApacheWin32Reload"));
					_traceHelper.Warning(strAnswer);
					_traceHelper.Warning(strCmdError);
					return "warn";
				}
			}
			_traceHelper.Info(_txtHelper.GetText("msgEndReloadApache"));
			return "ok";
		}
		/// <summary>
		/// This method add or delete lines about documentation on the apache httpd.conf configuration file and reload the webserver service if it is on windows platform. On Unix platform you need to have a right to restart the webserver service.
		/// </summary>
		/// <returns>return "ok" if ok, "warn" on a warning, else return "ko".</returns>
		public string UpdateApache() {
			string strAnswer = AdxadminConnect();
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {
				return "ko";
			}

			// With an empty Apache directory nothing is touched and the step succeeds, so a
			// documentation without a web server still goes through the other steps.
			if( _xmlDocumentation.SelectSingleNode("/module/doc.files.apachedir").InnerText != "") {
				//remove all data
				_traceHelper.Info(_txtHelper.GetText("msgBeginMajApachePub"));

				//delete old doc line
				strAnswer = DelApache();

				//if delete ok then add
				if( _strCommand != CST_COMMAND_UNCONFIG && strAnswer == "ok") {
					strAnswer = AddApache();
				}

				//reboot webserver 
				if( strAnswer == "ok") {
					strAnswer = RestartApache();
				}

				//end of configuration
				_traceHelper.Info(_txtHelper.GetText("msgEndMajApachePub"));
			} else {
				//end of configuration
				_traceHelper.Info(_txtHelper.GetText("msgNoDocApache"));
				strAnswer = "ok";
			}
			return strAnswer;
		}
		#endregion

		#region Solutions
		/// <summary>
		/// Update all solutions ref is where this documentation is installed.
		/// </summary>
		public string UpdateSolutionPubs() {
			string strReturn = "ok";

			//connect
			string strAnswer = AdxadminConnect();
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgBeginMajSolsPub"));

			//load list of solution
			string strPubFilePath = _xmlDocumentation.SelectSingleNode("/module/component.doc.path").InnerText + _adxAdmAdxInstall.PfSeparator + DocumentationCtrl.CST_PUBLISH_FILENAME;
			// A missing publication file means no solution uses this documentation, which counts
			// as success.
			if( _adxAdmAdxInstall.AdxSadfsqCli.IsFileExist(strPubFilePath) != AdxServer.CST_RESPONSE_OK) {
				_traceHelper.Info(_txtHelper.GetText("msgPubsFileNotExist"));
				return "ok";
			}
			_traceHelper.Info(_txtHelper.GetText("msgLoadPubsFile"));
			byte[] tbRawData=null;
			strAnswer = _adxAdmAdxInstall.AdxSadfsqCli.GetFile(strPubFilePath, out tbRawData);
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {
				_traceHelper.Error(_txtHelper.GetText("errLoadPubFile"));
				_traceHelper.Error(strAnswer);
				return "ko";
			}
			XmlDocument xdocPubs = new XmlDocument();
			try {
				xdocPubs.Load(new MemoryStream(tbRawData));
			} catch(Exception ex) {
				_traceHelper.Error(_txtHelper.GetText("errInvalidXml"));
				_traceHelper.Error(ex.Message);
				return "ko";
			}

			//for each solution connect and add the doc
			foreach(IAdxSolution solTarget in new CAdxSolutionList(xdocPubs, _cfgConfig).Values) {
				IServer svrXmlSessionAdmin = ServerProvider.GetServer(solTarget.Server, _cfgConfig);
				try {
					_adxAdmSolution = ClientBuilder.NewAdxAdmin(svrXmlSessionAdmin.GetHostName(), svrXmlSessionAdmin.GetPort(), svrXmlSessionAdmin.GetUser(), svrXmlSessionAdmin.GetPwd(), _cfgConfig);
				} catch(Exception ex) {
					_traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + svrXmlSessionAdmin.GetHostName() + ")");
					_traceHelper.Error(ex.Message);
					strReturn = "warn";
					continue;
				}

				strAnswer = _adxAdmSolution.Connect();
				if( strAnswer != AdxServer.CST_RESPONSE_OK) {
					_traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + svrXmlSessionAdmin.GetHostName() + ")");
					_traceHelper.Error(strAnswer);
					strReturn = "warn";
					continue;
				}

				//data
				string strSolutionPath = solTarget.ConfigPath;
				strSolutionPath = strSolutionPath + _adxAdmSolution.PfSeparator + "solution.xml";

				//load solution
				_traceHelper.Info(_txtHelper.GetText("msgLoadSolutionFile") + " (" + solTarget.Name + ")");
				byte[] tbRawDataSol=null;
				strAnswer = _adxAdmSolution.AdxSadfsqCli.GetFile(strSolutionPath, out tbRawDataSol);
				if( strAnswer != AdxServer.CST_RESPONSE_OK) {
					_traceHelper.Error(_txtHelper.GetText("errCanGetSolution"));
					_traceHelper.Error(strAnswer);
					_adxAdmSolution.Close();
					strReturn = "warn";
					continue;
				}
				XmlDocument xdocSol = new XmlDocument();
				try {
					xdocSol.Load(new MemoryStream(tbRawDataSol));
				} catch(Exception ex) {
					_traceHelper.Error(_txtHelper.GetText("errInvalidXml"));
					_traceHelper.Error(ex.Message);
					_adxAdmSolution.Close();
					strReturn = "warn";
					continue;
				}

				IAdxSolution solToUpdate = new CAdxSolution(_cfgConfig);
				solToUpdate.FromXml(xdocSol);

				//clone the solution object
				IAdxSolution solCurrent = new CAdxSolution(_cfgConfig);
				solCurrent.FromXml(xdocSol);

				//get component
				IAdxComponent compRef = new CAdxComponent(_xmlDocumentation, _cfgConfig);

				//get real doc component
				IAdxComponent compDoc = null;

				foreach (IAdxComponent compInSol in solToUpdate.Components) {
					// A component matches only when name, type, family and the fully qualified
					// server host all agree, so short and full host names of the same server still
					// match.
					if(compInSol.Name == compRef.Name && compInSol.Type == compRef.Type && compInSol.Family == compRef.Family && Server.GetFullHostName(compInSol.ServerName, _cfgConfig) == Server.GetFullHostName(compRef.ServerName, _cfgConfig) ) {
						compDoc = compInSol;
						break;
					}
				}
				if( compDoc == null) {
					_traceHelper.Error(_txtHelper.GetText("errComponentNotFound"));
					_adxAdmSolution.Close();
					strReturn = "warn";
					continue;
				}
				// The solution's component is overwritten from the descriptor, which by now
				// carries the URL and status written by the earlier steps.
				compDoc.FromXml(_xmlDocumentation);

				//save the solution
				strAnswer = _documentationCtrl.SaveSolutionXmlAndJson(solToUpdate, _cfgConfig);
				if( strAnswer != AdxServer.CST_RESPONSE_OK) {
					_traceHelper.Error(_txtHelper.GetText("errSaveSolution") + "\n" + strAnswer);
					_adxAdmSolution.Close();
					strReturn = "warn";
					continue;
				}
				_adxAdmSolution.Close();
			}
			_traceHelper.Info(_txtHelper.GetText("msgEndMajSolsPub"));
			return strReturn;
		}
		/// <summary>
		/// Update documentation informations on the adxinstall.xml
		/// </summary>
		public string UpdateAdxinstall() {
			string strAnswer = AdxadminConnect();
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {
				return "ko";
			}

			//update repository
			_traceHelper.Info(_txtHelper.GetText("msgBeginAdxInsUpdate"));

			//getting the remote repository
			CAdxInstall adxinstall = null;
			strAnswer = _adxAdmAdxInstall.GetAdxInstall(out adxinstall);
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {
				_traceHelper.Error(_txtHelper.GetText("errCanGetAdxInstall"));
				_traceHelper.Error(strAnswer);
				return "ko";
			}

			IAdxComponent compDoc = null;
			string strDocName = _xmlDocumentation.SelectSingleNode("/module").Attributes["name"].InnerText;
			//get real doc component
			foreach (IAdxComponent compInSol in adxinstall.Components) {
				// There is no break here, so when several DOC components share the name, the last
				// one is the one updated.
				if(compInSol.Name == strDocName && compInSol.Family == "DOC") {
					compDoc = compInSol;
				}
			}
			if( compDoc == null) {
				_traceHelper.Error(_txtHelper.GetText("errCompNotFoundAdxInstall"));
				_traceHelper.Error(strAnswer);
				return "ko";
			}

			//convert xml descriptor in a formated xml strings
			XmlDocument xmlCompDoc = new XmlDocument();
			// Only the /module element is copied into a new document, so FromXml gets that element
			// as the root, without anything outside it in the descriptor.
			xmlCompDoc.LoadXml(_xmlDocumentation.SelectSingleNode("/module").OuterXml);

			compDoc.FromXml(xmlCompDoc);

			//with specific status management
			if( _strCommand == CST_COMMAND_CONFIG) {
				//update informatin
				compDoc.Set("component.doc.installstatus", "active");
			} else if( _strCommand == CST_COMMAND_UNCONFIG) {
				//update informatin
				compDoc.Set("component.doc.installstatus", "idle");
			}else if( _strCommand == CST_COMMAND_EXPAND) {
				//update informatin
				compDoc.Set("doc.files.bexpanded", Boolean.TrueString);
			}

			// The descriptor is replaced by the component's XML, so later steps such as the
			// solution update read the new status values.
			_xmlDocumentation = compDoc.ToXml();

			//save file on repository
			strAnswer = _adxAdmAdxInstall.SetAdxInstall(adxinstall);
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {
				_traceHelper.Error(_txtHelper.GetText("errPutAdxInstall"));
				_traceHelper.Error(strAnswer);
				return "ko";
			}
			_traceHelper.Info(_txtHelper.GetText("msgEndAdxInsUpdate"));
			return "ok";
		}
		#endregion

		#region Document compress and expand
		/// <summary>
		/// Method used to compress documentation.
		/// </summary>
		public string Compress(string pstrLang) {
			string strAnswer = AdxadminConnect();
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgBeginCompress"));
			
			//data
			string strDocPath = _xmlDocumentation.SelectSingleNode("/module/component.doc.path").InnerText + ConfigCST.CST_WIN32_SEP + pstrLang;

			//run compress command
			string strOut;
			string strError;
			// The command first switches to the drive letter of the doc path and then changes
			// folder, because cd alone does not change drive in cmd; this assumes a path such as
			// "D:\doc".
			string strCmd = strDocPath.Substring(0,1) + ":" + "\r\n"+
				"cd " + QuoteWin32Argument(strDocPath) + " " + "\r\n"+
				QuoteWin32Argument(strDocPath + ConfigCST.CST_WIN32_SEP + "hhc.exe") + " " + QuoteWin32Argument(_xmlDocumentation.SelectSingleNode("./module/doc.files.chm").InnerText.Replace(".chm", ".hhp"));

			#region Timeout Fix (recompresse)
			// The long timeout must be set back to default right after RunCmd; if RunCmd throws,
			// it is not reset, because no finally block is used.
			_adxAdmAdxInstall.AdxSadfsqCli.SetLongTimeout();
			#endregion

			strAnswer = _adxAdmAdxInstall.AdxSadfsqCli.RunCmd(strCmd, out strOut, out strError);

			_adxAdmAdxInstall.AdxSadfsqCli.SetDefaultTimeout();

			// hhc can report error HHC5010 on standard output while leaving the error stream
			// empty, so the output is searched for that code as well.
			if( strAnswer != AdxServer.CST_RESPONSE_OK || strError != "" || strOut.IndexOf("HHC5010")>-1) {
				_traceHelper.Warning(_txtHelper.GetText("warnDocExpan"));
				_traceHelper.Warning(strAnswer);
				_traceHelper.Warning(strError);
				if( strOut.IndexOf("HHC5010")>-1) {
					_traceHelper.Warning(strOut);
				}
				return "warn";
			}
			_traceHelper.Info(_txtHelper.GetText("msgEndCompress"));
			return "ok";
		}
		/// <summary>
		/// Method used to expand documentation.
		/// </summary>
		public string Expand(string pstrLang) {
			string strAnswer = AdxadminConnect();
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgBeginExpand"));

			//data
			string strDocPath = _xmlDocumentation.SelectSingleNode("/module/component.doc.path").InnerText + ConfigCST.CST_WIN32_SEP + pstrLang;

			string strOut;
			string strError;
			string strCmd;

			//run expand command without display help
			if(_adxAdmAdxInstall.AdxSadfsqCli.IsFileExist(strDocPath + ConfigCST.CST_WIN32_SEP + "istorage.exe") == AdxServer.CST_RESPONSE_OK) {
				strCmd = strDocPath.Substring(0,1) + ":" + "\r\n"
					+ "cd " + QuoteWin32Argument(strDocPath) + " " + "\r\n"
					+ QuoteWin32Argument(strDocPath + ConfigCST.CST_WIN32_SEP + "istorage.exe") + " " + QuoteWin32Argument(_xmlDocumentation.SelectSingleNode("./module/doc.files.chm").InnerText);
			} else {
				strCmd = strDocPath.Substring(0,1) + ":" + "\r\n"
					+ "cd " + QuoteWin32Argument(strDocPath) + " " + "\r\n"
					+ QuoteWin32Argument(strDocPath + ConfigCST.CST_WIN32_SEP + "hh.exe") + " -decompile " + QuoteWin32Argument(strDocPath) + " " + QuoteWin32Argument(_xmlDocumentation.SelectSingleNode("./module/doc.files.chm").InnerText);
			}

			#region Timeout Fix (Expand)
			_adxAdmAdxInstall.AdxSadfsqCli.SetLongTimeout();
			#endregion

			strAnswer = _adxAdmAdxInstall.AdxSadfsqCli.RunCmd(strCmd, out strOut, out strError);

			_adxAdmAdxInstall.AdxSadfsqCli.SetDefaultTimeout();

			if( strAnswer != AdxServer.CST_RESPONSE_OK || strError != "") {
				_traceHelper.Warning(_txtHelper.GetText("warnDocExpan"));
				_traceHelper.Warning(strAnswer);
				_traceHelper.Warning(strError);
				return "warn";
			}
			_traceHelper.Info(_txtHelper.GetText("msgEndExpand"));
			return "ok";
		}
		#endregion

		#region Documentation Publish
		/// <summary>
		/// Documentation publication
		/// </summary>
		public string DocPub() {
			//connect
			string strAnswer = AdxadminConnect();
			if( strAnswer != AdxServer.CST_RESPONSE_OK)
				return "ko";

			//connect to the server of the target solution to have access to solution and pub.xml
			IServer svrXmlSessionAdmin = ServerProvider.GetServer(_solpublished.Server, _cfgConfig);
			try {
				_adxAdmSolution = ClientBuilder.NewAdxAdmin(svrXmlSessionAdmin.GetHostName(), svrXmlSessionAdmin.GetPort(), svrXmlSessionAdmin.GetUser(), svrXmlSessionAdmin.GetPwd(), _cfgConfig);
			} catch(Exception ex) {
				_traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + svrXmlSessionAdmin.GetHostName() + ")");
				_traceHelper.Error(ex.Message);
				return "ko";
			}
			strAnswer = _adxAdmSolution.Connect();
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {
				_traceHelper.Error(_txtHelper.GetText("errConnectAdxAdmin") + " - (" + svrXmlSessionAdmin.GetHostName() + ")");
				_traceHelper.Error(strAnswer);
				return "ko";
			}

			//update configuration file
			_traceHelper.Info(_txtHelper.GetText("msgBeginDocPub"));

			//data
			string strSolutionPath = _solpublished.ConfigPath;
			strSolutionPath = strSolutionPath + _adxAdmSolution.PfSeparator + "solution.xml";
			string strPubFilePath = _xmlDocumentation.SelectSingleNode("/module/component.doc.path").InnerText + _adxAdmAdxInstall.PfSeparator + DocumentationCtrl.CST_PUBLISH_FILENAME;

			//load solution
			_traceHelper.Info(_txtHelper.GetText("msgLoadSolutionFile"));
			byte[] tbRawDataSol=null;
			strAnswer = _adxAdmSolution.AdxSadfsqCli.GetFile(strSolutionPath, out tbRawDataSol);
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {
				_traceHelper.Error(_txtHelper.GetText("errCanGetSolution"));
				_traceHelper.Error(strAnswer);
				return "ko";
			}
			XmlDocument xdocSol = new XmlDocument();
			try {
				xdocSol.Load(new MemoryStream(tbRawDataSol));
			} catch(Exception ex) {
				_traceHelper.Error(_txtHelper.GetText("errInvalidXml"));
				_traceHelper.Error(ex.Message);
				return "ko";
			}

			IAdxSolution solToUpdate = new CAdxSolution(_cfgConfig);
			solToUpdate.FromXml(xdocSol);

			//clone the solution object
			IAdxSolution solCurrent = new CAdxSolution(_cfgConfig);
			solCurrent.FromXml(xdocSol);

			//load pub list
			CAdxSolutionList listPubs = null;
			// The publication file is read from the install server and the path uses that
			// server's separator.
			if( _adxAdmAdxInstall.AdxSadfsqCli.IsFileExist(strPubFilePath) == AdxServer.CST_RESPONSE_OK) {
				_traceHelper.Info(_txtHelper.GetText("msgLoadPubsFile"));
				byte[] tbRawDataPubs=null;
				strAnswer = _adxAdmAdxInstall.AdxSadfsqCli.GetFile(strPubFilePath, out tbRawDataPubs);
				if( strAnswer != AdxServer.CST_RESPONSE_OK) {
					_traceHelper.Error(_txtHelper.GetText("errLoadPubFile"));
					_traceHelper.Error(strAnswer);
					return "ko";

				}

				XmlDocument xdocPub = new XmlDocument();
				try {
					xdocPub.Load(new MemoryStream(tbRawDataPubs));
				} catch(Exception ex) {
					_traceHelper.Error(_txtHelper.GetText("errInvalidXml"));
					_traceHelper.Error(ex.Message);
					return "ko";
				}

				listPubs = new CAdxSolutionList(xdocPub, _cfgConfig);
			} else {
				XmlDocument xdocPub = new XmlDocument();
				// Without a publication file an empty list is started, so the first publish
				// creates the file.
				xdocPub.LoadXml("<solutions/>");
				listPubs = new CAdxSolutionList(xdocPub, _cfgConfig);
			}

			//update solution
			IAdxComponent compRef = new CAdxComponent(_xmlDocumentation, _cfgConfig);
			if( _strCommand == CST_COMMAND_PUBLISH) {
				// Publish adds the component without checking whether it is already there, while
				// the publication list is keyed by solution name.
				solToUpdate.Components.Add(compRef);
				listPubs.Add(solToUpdate.Name, solToUpdate);
			} else {
				//get real doc component
				IAdxComponent compDoc = null;
				foreach (IAdxComponent compInSol in solToUpdate.Components) {
					if(compInSol.Name == compRef.Name && compInSol.Type == compRef.Type && compInSol.Family == compRef.Family && Server.GetFullHostName(compInSol.ServerName, _cfgConfig) == Server.GetFullHostName(compRef.ServerName, _cfgConfig) ) {
						compDoc = compInSol;
						break;
					}
				}
				if( compDoc == null) {
					_traceHelper.Warning(_txtHelper.GetText("errComponentNotFound"));
				} else {
					solToUpdate.Components.Remove(compDoc);
				}
				// The solution is removed from the publication list even when its component was
				// not found.
				listPubs.Remove(solToUpdate.Name);
			}

			//save the solution
			strAnswer = _documentationCtrl.SaveSolutionXmlAndJson(solToUpdate, _cfgConfig);
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {
				_traceHelper.Error(_txtHelper.GetText("errSaveSolution") + "\n" + strAnswer);
				return "ko";
			}
			_traceHelper.Info(_txtHelper.GetText("msgSaveSolution"));

			//convert pubs xml object in string
			MemoryStream pubsStream = new MemoryStream();
			XmlTextWriter pubsWriter = new XmlTextWriter(pubsStream, System.Text.Encoding.UTF8);
			pubsWriter.Formatting=Formatting.Indented;
			pubsWriter.WriteStartDocument();
			listPubs.ToXml().WriteContentTo(pubsWriter);
			pubsWriter.Flush();
			StreamReader pubsReader = new StreamReader(pubsStream);
			// The stream is rewound before reading, otherwise the reader starts at the end and
			// returns an empty string.
			pubsStream.Seek(0, SeekOrigin.Begin);
			string strPub = pubsReader.ReadToEnd();
			pubsReader.Close();
			pubsWriter.Close();

			//save the pubs.xml
			strAnswer = _adxAdmAdxInstall.AdxSadfsqCli.PutFile(strPubFilePath, strPub);
			if( strAnswer != AdxServer.CST_RESPONSE_OK) {

				//backup solution
				_traceHelper.Error(_txtHelper.GetText("errSavePubs") + "\n" + strAnswer);
				_traceHelper.Info(_txtHelper.GetText("msgSaveSolution") + "\n" + strAnswer);

				//convert solution xml object in string
				MemoryStream solStream = new MemoryStream();
				XmlTextWriter solWriter = new XmlTextWriter(solStream, System.Text.Encoding.UTF8);
				solWriter.Formatting=Formatting.Indented;
				solWriter.WriteStartDocument();
				solCurrent.ToXml().WriteContentTo(solWriter);
				solWriter.Flush();
				solStream.Seek(0, SeekOrigin.Begin);
				StreamReader solReader = new StreamReader(solStream);
				String strSol = solReader.ReadToEnd();
				solReader.Close();
				solWriter.Close();

				//restore the solution
				strAnswer = _adxAdmSolution.AdxSadfsqCli.PutFile(strSolutionPath, strSol);
				if( strAnswer != AdxServer.CST_RESPONSE_OK) {
					_traceHelper.Error(_txtHelper.GetText("errSaveSolution"));
					_traceHelper.Error(strAnswer);
				}

				return "ko";
			}
			_traceHelper.Info(_txtHelper.GetText("msgEndDocPub"));

			return "ok";
		}
		#endregion
	}
}
