/*
 * Configures the database component of a solution. It renders XSL templates against the
 * component's XML settings into database scripts, places them on the database host through a
 * remote administration client, runs them there, checks that the database answers, and writes the
 * updated component back to the remote install registry and to the solution file. Launch drives
 * these steps in a fixed order; each step returns "ok", "warn" or "ko", and the chain stops once a
 * step fails. A string array of step states runs parallel to the step labels built at
 * construction; it is rebuilt into an XML progress document after each state change and announced
 * through ProgressChanged. All calls to the database host share one lazily opened connection,
 * which Launch closes when it ends.
 */
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace BeldeLix.Console.Solution.Configurators
{

	/// <summary>
	/// Keeps one working copy of the component settings. LoadParameters decrypts its passwords in
	/// place so the templates see them in clear, the checks read connection values from it, and
	/// UpdateDatabaseComponent encrypts them again before the copy is stored.
	/// </summary>
	public class DatabaseConfigurator : IAdxConfigurator
	{
		protected Config _cfgConfig;
        protected MonitoredMemoryTrace _traceHelper;

		protected IText _txtHelper;
		protected SolutionCtrl _solutionCtrl;
		/// <summary>
		/// Component settings as an XML document with a /module root; it is read by XPath
		/// throughout and edited in place, so later steps see what earlier ones changed.
		/// </summary>
		protected XmlDocument _xmlComposantdatabase;
		protected IAdxSolution _adxSolution;
        /// <summary>
        /// Install type given at construction: 2 skips the generate and transfer steps, and values
        /// above 1 add the check, script execution and registration steps.
        /// </summary>
        protected int _installType;
		/// <summary>
		/// Full paths of the .xsl templates in name sort order, set by CreateFilesLists and
		/// rendered by GenerateFiles.
		/// </summary>
		protected string[] _lstStrXslFiles;
		/// <summary>
		/// Names, without .xsl, of the templates that are shell scripts for the database platform;
		/// ExecuteFiles runs them in this order and CreateSteps gives each one a progress step.
		/// </summary>
		protected string[] _lstStrShellFilesToExecute;
		protected string _strParameter;
		/// <summary>
		/// Status text per step, as written by Launch and ExecuteFiles ("wait", "run", "ok", "warn"
		/// or "ko"); same length and order as _lstStepText.
		/// </summary>
		protected string[] _lstStepState;
		protected string[] _lstStepText;
		/// <summary>
		/// Index into the two step arrays of the step now running; -1 before the first step starts.
		/// </summary>
		protected int _nCurrentStep;
		protected BeldeLix.Console.Comm.Client.AdxAdmin _adxAdmSolution;
		/// <summary>
		/// Connection to the administration service on the database server, opened on first use by
		/// ConnectDbAdxAdmin, reused by every later check and closed in Launch's finally block.
		/// </summary>
		protected IAdxAdmin _adxAdmDbAdxInstall;
		/// <summary>
		/// Generated script text keyed by output file name (the template file name without .xsl);
		/// GenerateFiles fills it and TransferFiles uploads it.
		/// </summary>
		protected SortedDictionary<string, string> _tblFileCache = new SortedDictionary<string, string>();
		/// <summary>
		/// Local folder that also receives the generated scripts; null or empty keeps them in
		/// memory only.
		/// </summary>
		protected string _localScriptDir = null;
		/// <summary>
		/// Sets only the shared dependencies. Unlike the other constructor it builds no file lists,
		/// steps, parameter text or progress document, so those fields stay null.
		/// </summary>
		public DatabaseConfigurator(IAdxSolution padxSol, XmlDocument pxmlCompDatabase, SolutionCtrl psolCtrl, Config pConfig)
		{
			_adxSolution = padxSol;
			_cfgConfig = pConfig;
			_txtHelper = ResourceHelper.GetText(_cfgConfig);
            _traceHelper = new MonitoredMemoryTrace();
			_xmlComposantdatabase = pxmlCompDatabase;
			_solutionCtrl = psolCtrl;
		}

		/// <summary>
		/// Builds everything Launch needs. The template and script lists come first, because
		/// CreateSteps adds one step per script and CreateProgressFile needs the steps; then it
		/// builds the parameter text and an initial progress document with every step in wait.
		/// Throws if no template folder or template file is found.
		/// </summary>
		public DatabaseConfigurator(IAdxSolution padxSol, XmlDocument pxmlCompDatabase, int configurationType, string pstrLocalScriptDir, SolutionCtrl psolCtrl, Config pConfig)
		{

			_solutionCtrl = psolCtrl;
			_cfgConfig = pConfig;
			_txtHelper = ResourceHelper.GetText(_cfgConfig);
            _traceHelper = new MonitoredMemoryTrace();
			_xmlComposantdatabase = pxmlCompDatabase;
			_adxSolution = padxSol;
			_installType = configurationType;
			_localScriptDir = pstrLocalScriptDir;
			CreateFilesLists();
			CreateParameters();
			CreateSteps();
			CreateProgressFile();
		}

		/// <summary>
		/// Nothing to prepare here: returns true whatever args holds.
		/// </summary>
		public bool LaunchPreAction(List<string> args) { return true; }

		/// <summary>
		/// Runs the step chain and records each step's result. An exception marks the current step
		/// ko. Both the normal and the failure path stamp the end time and raise ProgressChanged,
		/// and the finally block then closes any open connection.
		/// </summary>
		public void Launch()
		{
			try
			{
				string strRetText = "ok";

                _traceHelper.Info("---------------------------------------------------------------------");
                _traceHelper.Info(_txtHelper.GetText("lblStartProgressDB"));
                _traceHelper.Info("---------------------------------------------------------------------");
                _traceHelper.Info(_txtHelper.GetText("lblStartProgress") + " " + DateTime.Now.ToString());

				// Starts at -1 so the first increment lands on index 0, whichever block runs
				// first; for install type 2 that first step is RequirementVerification.
				_nCurrentStep = -1;

				// Generation runs for every install type except 2. With manualconf true the
				// scripts are left for the user and the solution is updated at once; otherwise
				// they are copied to the database host.
				if (_installType != 2)
				{
					if (strRetText == "ok")
					{
						_nCurrentStep = 0;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();
						strRetText = LoadParameters();
						_lstStepState[_nCurrentStep] = strRetText;
						CreateProgressFile();
					}
					if (strRetText == "ok")
					{
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();
						strRetText = GenerateFiles();
						_lstStepState[_nCurrentStep] = strRetText;
						CreateProgressFile();

						// bool.Parse throws if the manualconf node is missing or holds text other
						// than true or false, and the catch then marks the current step ko. This
						// step only logs a message and marks itself ok.
						if (bool.Parse(_xmlComposantdatabase.SelectSingleNode("/module/component.database.manualconf").InnerText) && strRetText == "ok")
						{

							_nCurrentStep++;
							_lstStepState[_nCurrentStep] = "run";
							CreateProgressFile();
                            _traceHelper.Info("Please execute these files to create the database before continuing the configuration in the Configuration Console.");
                            strRetText = "ok";
							_lstStepState[_nCurrentStep] = strRetText;
							CreateProgressFile();
						}

						// The same test again, so UpdateSolution runs only after the message step;
						// in the manual case these two steps fill the third and fourth slots that
						// CreateSteps allots.
						if (bool.Parse(_xmlComposantdatabase.SelectSingleNode("/module/component.database.manualconf").InnerText) && strRetText == "ok")
						{
							_nCurrentStep++;
							_lstStepState[_nCurrentStep] = "run";
							CreateProgressFile();
							strRetText = UpdateSolution();
							_lstStepState[_nCurrentStep] = strRetText;
							CreateProgressFile();
						}
					}
					// Transfer runs only for automatic configuration and takes the third slot, the
					// one labelled lblStepDBFilesPut.
					if (!bool.Parse(_xmlComposantdatabase.SelectSingleNode("/module/component.database.manualconf").InnerText) && strRetText == "ok")
					{
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();
						strRetText = TransferFiles();
						_lstStepState[_nCurrentStep] = strRetText;
						CreateProgressFile();
					}
				}
				// From here on the steps need an install type above 1. RequirementVerification may
				// return warn, and the next block still accepts it.
				if ((_installType > 1) && strRetText == "ok")
				{
					_nCurrentStep++;
					_lstStepState[_nCurrentStep] = "run";
					CreateProgressFile();
					strRetText = RequirementVerification();
					_lstStepState[_nCurrentStep] = strRetText;
					CreateProgressFile();
				}
				if (_installType > 1)
				{
					// A warn from the checks still lets the scripts run, but the steps after
					// ExecuteFiles require ok. ExecuteFiles moves _nCurrentStep forward one slot
					// per script and leaves it one past the last script, so its own result is
					// stored in that slot.
					if ((strRetText == "ok") || (strRetText == "warn"))
					{
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();
						strRetText = ExecuteFiles();
						_lstStepState[_nCurrentStep] = strRetText;
						CreateProgressFile();
					}
				}
				// VerifDatabase runs one slot further on. For type 3, automatic, with two scripts:
				// 0 load, 1 generate, 2 transfer, 3 checks, 4 and 5 scripts, 6 ExecuteFiles
				// result, 7 VerifDatabase, 8 UpdateSolution, which is the last of 9 slots.
				if ((_installType > 1) && strRetText == "ok")
				{
					_nCurrentStep++;
					_lstStepState[_nCurrentStep] = "run";
					CreateProgressFile();
					strRetText = VerifDatabase();
					_lstStepState[_nCurrentStep] = strRetText;
					CreateProgressFile();
				}
				// No increment here, so UpdateAdxInstalls writes its status into the same slot as
				// VerifDatabase; this keeps the count equal to the slots CreateSteps built.
				if ((_installType > 1) && strRetText == "ok")
				{
					_lstStepState[_nCurrentStep] = "run";
					CreateProgressFile();
					strRetText = UpdateAdxInstalls();
					_lstStepState[_nCurrentStep] = strRetText;
					CreateProgressFile();
				}
				if ((_installType > 1) && strRetText == "ok")
				{
					_nCurrentStep++;
					_lstStepState[_nCurrentStep] = "run";
					CreateProgressFile();
					strRetText = UpdateSolution();
					_lstStepState[_nCurrentStep] = strRetText;
					CreateProgressFile();
				}

				// update the progress, so we know that everything went well
                _traceHelper.Info(_txtHelper.GetText("lblEndProgress") + " " + DateTime.Now.ToString());

                _traceHelper.Info("---------------------------------------------------------------------");
                _traceHelper.Info(_txtHelper.GetText("lblEndProgressDB"));
                _traceHelper.Info("---------------------------------------------------------------------");

				// Sets the end time directly on the document CreateProgressFile built last; a
				// later CreateProgressFile call would build a new document without it.
				XmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
				OnProgressChanged(EventArgs.Empty);
				return;
			}
			catch (Exception e)
			{
				// _nCurrentStep still names the step that was running when the exception was
				// raised.
				_lstStepState[_nCurrentStep] = "ko";
				CreateProgressFile();
				XmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
				OnProgressChanged(EventArgs.Empty);

                _traceHelper.Fatal("configuration aborted");
                _traceHelper.Fatal(e.Message);

				if (Config.GDEBUG)
				{
                    _traceHelper.Fatal(e.StackTrace);
				}
				return;
			}
			finally
			{
				// Closes whichever connections were opened; the null checks cover runs that ended
				// before a connection was made.
				_adxAdmDbAdxInstall?.Close();
				_adxAdmSolution?.Close();
			}
		}
		/// <summary>
		/// Decrypts the stored passwords in place in the component document so the templates render
		/// them in clear. For ORACLE both password nodes must exist; for SQLSERVER and AZUREPOOL a
		/// missing sqlinternalpwd node is skipped. An unknown type is only logged, and the method
		/// returns ok unless an exception is raised.
		/// </summary>
		public string LoadParameters()
		{

			string strPassDecryptor, strOraInternal, strSqlSys;
			XmlNode xmlNode;
            _traceHelper.Info(_txtHelper.GetText("msgBeginLoadParams"));

			// The ?. operator turns a null type into a null switch value, which falls to the
			// default branch instead of throwing.
			switch ((_adxSolution.ComponentDatabase.Type)?.ToUpper())
			{
				case "ORACLE":
					strOraInternal = _xmlComposantdatabase.SelectSingleNode("/module/database.software.orainternalpwd").InnerText;
					strSqlSys = _xmlComposantdatabase.SelectSingleNode("/module/database.software.sqlsystempwd").InnerText;

					_xmlComposantdatabase.SelectSingleNode("/module/database.software.orainternalpwd").InnerText = AdxServer.DecryptPasswd(strOraInternal);

					_xmlComposantdatabase.SelectSingleNode("/module/database.software.sqlsystempwd").InnerText = AdxServer.DecryptPasswd(strSqlSys);
					break;

				case "AZUREPOOL":
				case "SQLSERVER":
					xmlNode = _xmlComposantdatabase.SelectSingleNode("/module/database.software.sqlinternalpwd");

					if (xmlNode != null)
					{
						strPassDecryptor = xmlNode.InnerText;
						xmlNode.InnerText = AdxServer.DecryptPasswd(strPassDecryptor);
					}

					break;
				case "POSTGRESQL":
					break;


				default:
                    _traceHelper.Error("Unknown database type  " + _adxSolution.ComponentDatabase.Type + ". ( LibAdm.LoadParameters)");
					break;
			}

            _traceHelper.Info(_txtHelper.GetText("msgEndLoadParams"));


			return "ok";
		}

		/// <summary>
		/// Renders each template against the component document into _tblFileCache, and also to the
		/// local script folder when one is set. For ORACLE with a runtime that SolutionHelper
		/// reports as compliant, it then replaces the cached rolesora.sql with the copy held on the
		/// runtime host, prefixed by a REM header. Returns ok, or ko when the runtime host cannot
		/// be reached.
		/// </summary>
		public string GenerateFiles()
		{

            StringBuilder sb;
			XslTransform xsl;

            _traceHelper.Info(_txtHelper.GetText("msgBeginDBFileGen"));


			foreach (string scriptDb in _lstStrXslFiles)
			{
                // Drops the last four characters, the .xsl extension; e.g. a.sh.xsl gives the
                // cache key and output name a.sh.
                string fileNameOnly = new FileInfo(scriptDb).Name;
                string strFileName = fileNameOnly.Substring(0, fileNameOnly.Length - 4);
                _traceHelper.Info(_txtHelper.GetText("msgDBFileGen") + " - " + (string.IsNullOrEmpty( _localScriptDir)
					? strFileName
					: _localScriptDir + Config.LocalPlatformSep + strFileName));

				// transform the document and put the result in a string
				sb = new StringBuilder();
				// A new transformer for each template, since each one loads a different
				// stylesheet.
				xsl = new XslTransform();
				using (StringWriter swXsl = new StringWriter(sb))
				{

					xsl.Load(scriptDb);
					// Renders into memory first; this copy is the one TransferFiles uploads.
					xsl.Transform(_xmlComposantdatabase, null, swXsl, null);

					// Add throws if the name is already present, so a second GenerateFiles call on
					// the same instance fails on its first template.
					_tblFileCache.Add(strFileName, sb.ToString());

					if (!string.IsNullOrEmpty(_localScriptDir)) {
                        string fullFilename = _localScriptDir + Config.LocalPlatformSep + strFileName;
						using (var streamWriter = new StreamWriter(fullFilename))
                        {
							// The same transformation runs a second time, straight into the local
							// file, so the disk copy and the cached copy come from separate runs.
							xsl.Transform(_xmlComposantdatabase, null, streamWriter);
							_traceHelper.Debug($"GenerateFiles {fullFilename} from {streamWriter}");

                        }
					} else {
						_traceHelper.Debug("GenerateFiles not saved on filesystem: _strLocalScriptDir not initialized");
					}

				}

			}

			// Overwrite file rolesora.sql with the file get from Runtime side: %AdxToolDir%\ebin\rolesora.sql
            // when runtime and database are on the same host
            var compliant = new SolutionHelper(_adxSolution, null, _cfgConfig).RuntimeSuperiorOrEqualsToR092();
			// Only ORACLE with a compliant runtime fetches rolesora.sql from the runtime host. The
			// type comparison is exact here, so the type must already be upper case.
			if (compliant && _adxSolution.ComponentDatabase.Type == "ORACLE"){

				IAdxAdmin adxAdmRuntime = null;
				// The runtime-host connection is held in a local variable, separate from the
				// database-host field that Launch closes.
				string strErr = ConnectRuntimeAdxAdmin(ref adxAdmRuntime);

				if (strErr != "ok")
				{
					_traceHelper.Warning($"Cannot contact AdxAdmin, Runtime server {this._adxSolution.DefaultMainRuntimeComponent.GetStringValue("component.runtime.servername")}, to get rolesOra.sql");
					// Returns the ko from the connection attempt, which stops Launch before the
					// transfer step.
					return strErr;
				}
				
                // Built with the runtime host's own separator, e.g. <runtime
                // path>/ebin/rolesora.sql on a host that uses /.
                var runtimeRolesOraFilePath = this._adxSolution.DefaultMainRuntimeComponent.Path + adxAdmRuntime.AdxSadfsqCli.PfSeparator + "ebin" + adxAdmRuntime.AdxSadfsqCli.PfSeparator + "rolesora.sql";
				strErr = adxAdmRuntime.AdxSadfsqCli.IsFileExist(runtimeRolesOraFilePath);

				// A missing file on the runtime host is not an error: the rendered template stays
				// in the cache.
				if (strErr == AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Info($"Get file 'rolesora.sql' from runtime '{runtimeRolesOraFilePath}'");
                    // Get file from remote file system
					byte[] byFile;
					strErr = adxAdmRuntime.AdxSadfsqCli.GetFile(runtimeRolesOraFilePath, out byFile);

                    // Write file from remote file system into local directory
					if (strErr == AdxServer.CST_RESPONSE_OK) {

						// The fetched bytes go to disk unchanged, without the header that is added
						// to the cached copy below.
						if (!string.IsNullOrEmpty(_localScriptDir)) {

                            string strNewFicDbUnix = _localScriptDir + Config.LocalPlatformSep + "rolesora.sql";
                            _traceHelper.Debug($"Overwrite file '{strNewFicDbUnix}' with content from '{runtimeRolesOraFilePath}'");
                            // create the file
                            System.IO.File.WriteAllBytes(strNewFicDbUnix, byFile);
                        }
					}
                    // Replace default script rolesora.sql with content from runtime file	 
					if (strErr == AdxServer.CST_RESPONSE_OK) {

						_traceHelper.Debug($"Replace content 'rolesora.sql' with content from '{runtimeRolesOraFilePath}'");

                        // Puts a header of REM lines in front of the fetched text, naming the
                        // source host, path, solution and runtime version; lines end in LF when
                        // the platform node reads UNIX and in CRLF otherwise.
                        string content = SolutionHelper.BytesToStringConverted(byFile);
                        string commentChar = "REM";
                        string LineEnding = "\r\n";
                        if (_xmlComposantdatabase.SelectSingleNode("/module/component.database.platform")?.InnerText == "UNIX") {
                            LineEnding = "\n";
                        }
                        string licenseTxt = string.Format("{0} File copied from host {1} - {2}", commentChar, _adxSolution.DefaultMainRuntimeComponent.ServerName, DateTime.Now) + LineEnding;
                        licenseTxt += $"{commentChar} Source: {runtimeRolesOraFilePath}" + LineEnding;
                        licenseTxt += $"{commentChar} Solution {this._adxSolution.DefaultMainRuntimeComponent.Name} " + LineEnding;
                        licenseTxt += $"{commentChar} Runtime version {this._adxSolution.DefaultMainRuntimeComponent.GetStringValue("component.runtime.version")}" + LineEnding;
                        licenseTxt += LineEnding;
                        content = licenseTxt + content;
						// The indexer replaces the rendered rolesora.sql, or adds the key if no
						// template produced that name.
						_tblFileCache["rolesora.sql"] = content;
					}

				} else {
                    _traceHelper.Debug($"'rolesora.sql' : {runtimeRolesOraFilePath} doesn't exist. Keep the default content.");

				}
			}

            _traceHelper.Info(_txtHelper.GetText("msgEndDBFileGen"));

			return "ok";

		}

		/// <summary>
		/// Removes two fixed character sequences from the text before it is sent as a Unix command;
		/// null or empty input comes back unchanged.
		/// </summary>
		private string ConvertToAscii(string input)
		{
            if (string.IsNullOrEmpty(input)) {
				return input;
			}

			input = input.Replace("ÔÇÿ", string.Empty);
			input = input.Replace("ÔÇÖ", string.Empty);

			return input;
		}

		/// <summary>
		/// Creates the working, data and script folders on the database host with one shell
		/// command, then uploads each cached script into the script folder. Returns ko when folder
		/// creation is refused for lack of permission or when any upload fails.
		/// </summary>
		public string TransferFiles()
		{
            string strErr;
            string strRep;
            string platFormSep, lineEnd, err;
            StringBuilder strCmd = new StringBuilder();

            _traceHelper.Info(_txtHelper.GetText("msgBeginDBFilePut"));

			if ((strErr = ConnectDbAdxAdmin()) != "ok")
			{
				return strErr;
			}

			// The separator and line end follow the component's platform setting, not the platform
			// the console runs on.
			if ( _adxSolution.ComponentDatabase.GetStringValue("component.database.platform") == ConfigCST.CST_UNIX) {
				lineEnd = "\n";
				platFormSep = "/";
			} else {
				lineEnd = "\r\n";
				platFormSep = "\\";
			}

			// One mkdir line per configured folder. AZUREPOOL, POSTGRESQL and any other type add
			// none, so an empty command text is sent.
			switch ((_adxSolution.ComponentDatabase.Type)?.ToUpper())
			{
				case "ORACLE":
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.dbdirtra").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.oradiridx").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.oradirdat").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.oradirlog1").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.oradirlog2").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.oradirscr").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.oradirsys").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.oradirtmp").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.oradirundo").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.oradirdmp").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.oradirdmp").InnerText + platFormSep + "audit" + lineEnd);
					break;

				case "SQLSERVER":
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.dbdirtra").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.sqldirdat").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.sqldirlog").InnerText + lineEnd);
					strCmd.Append("mkdir " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.sqldirscr").InnerText + lineEnd);
					break;

				case "POSTGRESQL":
					break;
				default:
                    break;
			}

			if (_adxSolution.ComponentDatabase.GetStringValue("component.database.platform") == ConfigCST.CST_UNIX) {
				// Unix commands pass through ConvertToAscii first; Windows commands are sent
				// unchanged.
				_adxAdmDbAdxInstall.AdxSadfsqCli.RunUnixCmd(ConvertToAscii(strCmd.ToString()), false, out strRep, out strErr);
			} else {
				_adxAdmDbAdxInstall.AdxSadfsqCli.RunCmd(strCmd.ToString(), out strRep, out strErr);
			}

			// Only stderr that mentions both a refused directory creation and Permission denied
			// stops the method here; any other stderr text is ignored and the uploads go ahead.
			if (!string.IsNullOrEmpty(strErr) && strErr.IndexOf("cannot create directory", StringComparison.CurrentCultureIgnoreCase) >= 0 && strErr.IndexOf("Permission denied", StringComparison.CurrentCultureIgnoreCase) >= 0)
			{
				err = "Please check read/write permissions granted to user " + _adxSolution.DefaultMainRuntimeComponent.GetStringValue("runtime.login.adxserviceusr") + " on parent folder " + _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.dbdirtra").InnerText + ", ..";
				// Closes the shared connection early; Launch's finally block calls Close on it
				// again.
				_adxAdmDbAdxInstall?.Close();
                _traceHelper.Error("Error while creating scripts directories. " + err + " : " + strErr);

				return "ko";
			}

			// Target folder for each type. POSTGRESQL and other types get an empty folder, so each
			// path becomes the separator plus the file name, e.g. /a.sh on UNIX.
			switch ((_adxSolution.ComponentDatabase.Type)?.ToUpper())
			{
				case "ORACLE":
					strRep = _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.oradirscr").InnerText;
					break;

				case "AZUREPOOL":
				case "SQLSERVER":
					strRep = _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.sqldirscr").InnerText;
					break;

				case "POSTGRESQL":
				default:
					strRep = "";
					break;
			}

			strRep += platFormSep;

			// Uploads in the dictionary's key order; the first failed upload closes the connection
			// and ends the method with ko.
			foreach (string strFileName in _tblFileCache.Keys)
			{
				string fullPath = strRep + strFileName;

                _traceHelper.Info(_txtHelper.GetText("msgDBFilePut") + " - " + fullPath);

				strErr = _adxAdmDbAdxInstall.AdxSadfsqCli.PutFile(fullPath, _tblFileCache[strFileName]);

				if (strErr != AdxServer.CST_RESPONSE_OK)
				{
					_adxAdmDbAdxInstall?.Close();
					_traceHelper.Error(_txtHelper.GetText("errDBFilePut") + " - " + fullPath);
					_traceHelper.Error(strErr);
					return "ko";
				}
			}

            _traceHelper.Info( _txtHelper.GetText("msgEndDBFilePut"));

			return "ok";
		}

		/// <summary>
		/// Opens the database-host connection and runs the status query for the type. POSTGRESQL
		/// and other types skip the query and count as ok.
		/// </summary>
		public string VerifDatabase()
		{
            string strErr, strRetText;

            // Verif
            if ((strErr = ConnectDbAdxAdmin()) != "ok")
			{
				return strErr;
			}

            _traceHelper.Info(_txtHelper.GetText("msgBeginVerifDB"));

			string dbhome = _xmlComposantdatabase.SelectSingleNode("/module/database.software.dbhome").InnerText;
			string platformSep = _adxSolution.ComponentDatabase.GetStringValue("component.database.platform") == ConfigCST.CST_UNIX ? ConfigCST.CST_UNIX_SEP : ConfigCST.CST_WIN32_SEP;


			// This switch compares the type as stored, without upper-casing it as the other
			// switches do.
			switch (_adxSolution.ComponentDatabase.Type)
			{
				case "ORACLE":
					strRetText = VerifDatabaseOracle(platformSep, dbhome);
					if (strRetText != "ok") {
						return strRetText;
					}
					break;

				case "AZUREPOOL":
				case "SQLSERVER":
					strRetText = VerifyDatabaseSQLServer(platformSep);
					if (strRetText != "ok") {
						return strRetText;
					}
					break;

				case "POSTGRESQL":
				default:
                    break;
            }


            _traceHelper.Info(_txtHelper.GetText("msgEndVerifDB"));

			return "ok";
		}

		/// <summary>
		/// Runs sqlplus on the database host with a one-shot script that selects the instance
		/// status. It passes only if an output line starting with the SID reports both OPEN and
		/// ACTIVE.
		/// </summary>
		private string VerifDatabaseOracle(string platFormSep, string dbhome)
		{

			var orasid = _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.orasid").InnerText;

			string strOraFile = _adxAdmDbAdxInstall.AdxSadfsqCli.AdxDirTmp
				 + platFormSep + "exit.sql";
			string strOraExe = dbhome
				 + platFormSep + "bin"
				 + platFormSep + "sqlplus";

			var sqlsystemlogin = _xmlComposantdatabase.SelectSingleNode("/module/database.software.sqlsystemlogin")?.InnerText;
			// An empty or missing login falls back to system.
			sqlsystemlogin = string.IsNullOrEmpty(sqlsystemlogin) ? "system" : sqlsystemlogin;
			string outputString;
			string strSqlSystem, strCmd;
			string sqlSystemPassword = AdxServer.DecryptPasswd(_xmlComposantdatabase.SelectSingleNode("/module/database.software.sqlsystempwd").InnerText);
			// Windows form: set statements, sqlplus.exe and CRLF line ends. The other branch uses
			// export, the plain binary name and LF.
			if (platFormSep == ConfigCST.CST_WIN32_SEP)
			{

				strOraExe += ".exe";
				strCmd = "set ORACLE_SID=" + orasid + "\r\n";
				strCmd += "set ORACLE_HOME=" + dbhome + "\r\n";
				strCmd += strOraExe + " -L " + sqlsystemlogin + "/" + sqlSystemPassword + " @" + strOraFile + "\r\n";
			}
			else
			{
				strCmd = "export ORACLE_SID=" + orasid + ";\n";
				strCmd += "export ORACLE_HOME=" + dbhome + ";\n";
				strCmd += strOraExe + " -L " + sqlsystemlogin + "/" + sqlSystemPassword + " @" + strOraFile + "\n";

			}

			// Checks the executable path itself, which on Windows already carries .exe.
			strSqlSystem = _adxAdmDbAdxInstall.AdxSadfsqCli.IsFileExist(strOraExe);
			if (strSqlSystem != AdxServer.CST_RESPONSE_OK)
			{
                _traceHelper.Error(_txtHelper.GetText("errSqlPlusVerif"));
                _traceHelper.Error(strOraExe);
                _traceHelper.Error(strSqlSystem);
				return "ko";
			}
			// The temporary script goes into the host's temp directory and is deleted only after a
			// successful run.
			strSqlSystem = _adxAdmDbAdxInstall.AdxSadfsqCli.PutFile(strOraFile, "set linesize 360\r\nselect instance_name, status, database_status from v$instance;\r\nexit");
			if (strSqlSystem != AdxServer.CST_RESPONSE_OK)
			{
                _traceHelper.Error(_txtHelper.GetText("errDBVerifFilePut"));
                _traceHelper.Error(strSqlSystem);

				return "ko";

			}


			// Command debug logging is switched off during the run because the command line holds
			// the password in clear; the debug trace below masks it with <hidden>.
			_adxAdmDbAdxInstall.AdxSadfsqCli.LogCommandDebug = false;
			strSqlSystem = _adxAdmDbAdxInstall.AdxSadfsqCli.RunCmd(strCmd, out outputString, out string strError);
			_adxAdmDbAdxInstall.AdxSadfsqCli.LogCommandDebug = true;

			if (Config.GDEBUG) {
                _traceHelper.Debug("Command:\n" + strCmd.Replace(sqlSystemPassword, "<hidden>"));
			}

			// Any stderr text counts as failure, even when the response is OK.
			if (strSqlSystem != AdxServer.CST_RESPONSE_OK || strError != "")
			{
                _traceHelper.Error(_txtHelper.GetText("errDBVerifFile"));
                _traceHelper.Error(strSqlSystem);
                _traceHelper.Error(strError);

				return "ko";
			}

			_adxAdmDbAdxInstall.AdxSadfsqCli.DelFile(strOraFile);

			bool blnOraInsOk = false;
			using (StringReader sr = new StringReader(outputString))
			{
				string strLine;
				for (; (strLine = sr.ReadLine()) != null; ) {
					// Case-insensitive prefix match on the SID. With SID ABC, the line "ABC OPEN
					// ACTIVE" passes, while "ABC MOUNTED ACTIVE" returns ko at once.
					if (strLine.Trim().ToUpper().StartsWith(orasid.ToUpper())) {
						blnOraInsOk = true;
						if (strLine.IndexOf("OPEN") < 0 || strLine.IndexOf("ACTIVE") < 0)
						{

                            _traceHelper.Error(_txtHelper.GetText("errDBVerif"));
                            _traceHelper.Error(strLine);
							return "ko";
						}

                        _traceHelper.Info(_txtHelper.GetText("msgDBVerifOk"));
                        _traceHelper.Info(strLine);

					}
				}
			}
			// No line started with the SID, e.g. because sqlplus printed only an error, so the
			// whole output is logged.
			if (!blnOraInsOk)
			{
                _traceHelper.Error(_txtHelper.GetText("errDBVerif"));
                _traceHelper.Error(outputString);

				return "ko";
			}

			return "ok";
		}

		/// <summary>
		/// Runs the sqlcmd client path that SolutionHelper gives against the configured server and
		/// asks for the status of the configured database. It passes only when the line starting
		/// with the database name contains ONLINE.
		/// </summary>
		private string VerifyDatabaseSQLServer(string platFormSep)
		{

			var servername = _xmlComposantdatabase.SelectSingleNode("/module/component.database.servername").InnerText;
			var SQLInstanceFullname = servername;
			// A missing instance node means MSSQLSERVER, which is addressed by server name alone;
			// any other instance name becomes server\instance, e.g. HOST\INST.
			var instance = _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.sqlinstance")?.InnerText ?? "MSSQLSERVER";
			var basename = _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.sqlbase").InnerText;
			// Single quotes are doubled because the name goes inside SQL string literals, e.g.
			// O'Base becomes O''Base; output lines are still matched against the unescaped name.
			var sqlBasename = basename.Replace("'", "''");

			if (instance != null && !instance.Equals("MSSQLSERVER")) {
				SQLInstanceFullname = servername + "\\" + instance;
			}

			SolutionHelper sh = new SolutionHelper(_adxSolution, null, _cfgConfig);

			string command = string.Empty;

            // On Windows the batch echo is turned off and the console code page is set to UTF-8
            // before sqlcmd runs.
            if (platFormSep == ConfigCST.CST_WIN32_SEP){
                command = "@echo off\r\n";
                command += "chcp 65001>nul\r\n";
            }

			command += "\"" + sh.GetSqlCmdPath(_xmlComposantdatabase) + "\" -S " + SQLInstanceFullname + " -U " +
				SolutionHelper.GetSqlServerLogin(_xmlComposantdatabase) + " -Q ";

			command += "\"select '" + sqlBasename + "' , rtrim (ltrim (cast (databasepropertyex ('" + sqlBasename + "', 'status') as varchar)))\"";
			// The password is passed with -P, so command logging is switched off around the run
			// and the debug copy replaces the password with <hidden>.
			command += " -P \"" + SolutionHelper.GetSqlServerPassword(_xmlComposantdatabase) + "\"";


			_adxAdmDbAdxInstall.AdxSadfsqCli.LogCommandDebug = false;
			string strSqlCmd = _adxAdmDbAdxInstall.AdxSadfsqCli.RunCmd(command, out var outputString, out var errString);
			_adxAdmDbAdxInstall.AdxSadfsqCli.LogCommandDebug = true;

			if (Config.GDEBUG)
			{
                _traceHelper.Debug("Command:\n" + command.Replace(SolutionHelper.GetSqlServerPassword(_xmlComposantdatabase), "<hidden>"));
			}

			if (strSqlCmd != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(errString))
			{
                _traceHelper.Error(_txtHelper.GetText("errDBVerifFile"));
                _traceHelper.Error(strSqlCmd);
                _traceHelper.Error(errString);

				// Adds hints for known sqlcmd errors before returning ko.
				GetVerifSAFriendlyMessage(SQLInstanceFullname, instance, errString, command, sh.GetSqlCmdPath(_xmlComposantdatabase));

				return "ko";
			}

			bool blnInstanceSqlInsOk = false;

			using (StringReader sr = new StringReader(outputString))
			{
				// Lines are trimmed before matching, so column padding in the output does not
				// matter.
				while(sr.Peek() >= 0) {
					var line = sr.ReadLine()?.Trim();
					if (line != null && line.StartsWith(basename)) {
						blnInstanceSqlInsOk = true;
						if (line.IndexOf("ONLINE", StringComparison.CurrentCultureIgnoreCase) < 0)
						{
                            _traceHelper.Error(_txtHelper.GetText("errDBVerif"));
                            _traceHelper.Error( "Database '" + basename + "' doesn't seem online or doesn't exist on " + SQLInstanceFullname + " : " + line);

							return "ko";
						}

                        _traceHelper.Info(_txtHelper.GetText("msgDBVerifOk"));
                        _traceHelper.Info(line);
					}

				}
			}

			if (!blnInstanceSqlInsOk)
			{
                _traceHelper.Error(_txtHelper.GetText("errDBVerif"));
                _traceHelper.Error(outputString);
				return "ko";
			}

			return "ok";
		}

		/// <summary>
		/// Reads sqlnet.ora under &lt;dbhome&gt;/network/admin when the file exists. Returns ok
		/// when the file is absent, warn when it cannot be read, and ko when it sets
		/// SQLNET.AUTHENTICATION_SERVICES without NONE or reports a shutdown in progress.
		/// </summary>
		public virtual string VerifOracleNTS()
		{

            _traceHelper.Info(_txtHelper.GetText("msgBeginNTSVerif"));

			string strErr;

			string strCheckStatus = "ok";
			// Verif
			if ((strErr = ConnectDbAdxAdmin()) != "ok")
			{
				return strErr;
			}

			string strOraHome = _xmlComposantdatabase.SelectSingleNode("/module/database.software.dbhome").InnerText;

			// Built with the separator reported by the connection.
			string strOraFile = strOraHome + _adxAdmDbAdxInstall.PfSeparator + "network" + _adxAdmDbAdxInstall.PfSeparator
				 + "admin" + _adxAdmDbAdxInstall.PfSeparator + "sqlnet.ora";


			if (_adxAdmDbAdxInstall.AdxSadfsqCli.IsFileExist(strOraFile) == AdxServer.CST_RESPONSE_OK)
			{
                _traceHelper.Info(_txtHelper.GetText("msgSqlNetOraFound") + " - " + strOraFile);

				strErr = _adxAdmDbAdxInstall.AdxSadfsqCli.GetFile(strOraFile, out var file);
				if (strErr != AdxServer.CST_RESPONSE_OK)
				{
                    _traceHelper.Warning(_txtHelper.GetText("wngSqlNetOraVerif"));
                    _traceHelper.Warning(strErr);

					strCheckStatus = "warn";
				}
				else
				{

					using (var sr = new StreamReader(new MemoryStream(file)))
					{
						// Peek ends the loop at the end of the data; each line is trimmed before
						// it is tested, and lines starting with # are skipped.
						while (sr.Peek() >= 0) // EOF
                        {
							var line = sr.ReadLine().Trim();

							// it's a comment
                            if (line.StartsWith("#")) {
                                continue;
                            }
							
							// NONE
                            if (line.IndexOf("SQLNET.AUTHENTICATION_SERVICES") != -1 && line.IndexOf("NONE") == -1)
							{

                                // Reached for a line that names SQLNET.AUTHENTICATION_SERVICES
                                // without NONE. E.g. "SQLNET.AUTHENTICATION_SERVICES = (NTS)"
                                // fails and adds the advice below, while "= (NONE)" passes; both
                                // tests are case-sensitive.
                                _traceHelper.Error(_txtHelper.GetText("errSqlNetOraVerif"));
								_traceHelper.Error(line);

								if (line.IndexOf("NTS") >= 0)
								{
									string strMsg = "This error is due to parameters to be modified and added in the ‘SQLNET.ORA’ file.";
									strMsg += Config.LocalPlatformBr + "The following parameters should read in this file as follows:";
									strMsg += Config.LocalPlatformBr + "SQLNET.AUTHENTICATION_SERVICES = (NONE)";
									strMsg += Config.LocalPlatformBr;
									_traceHelper.Warning(strMsg);
								}
								return "ko";
                            } else if (line.IndexOf("shutdown in progress - connection is not permitted", StringComparison.CurrentCultureIgnoreCase) != -1) {
								_traceHelper.Error("There something wrong on your Oracle Server");
								_traceHelper.Error(line);
								return "ko";
							} else if (line.IndexOf("shared memory realm does not exist", StringComparison.CurrentCultureIgnoreCase) != -1) {
								// This case is only logged: reading goes on and the result stays
								// as it was.
								_traceHelper.Error("Please, increase 'memory_target' in initORASID.ora");
								_traceHelper.Error(line);
							}
						}
					}
                    _traceHelper.Info(_txtHelper.GetText("msgEndSqlNetOraVerif"));
				}
			}
			

            _traceHelper.Info(_txtHelper.GetText("msgEndNTSVerif"));

			// Returns ok or warn; every ko path has already returned.
			return strCheckStatus;
		}

		/// <summary>
		/// Chooses the Unix or the Windows check from the platform reported by the connection to
		/// the database host.
		/// </summary>
		public string VerifyOracleDBA()
		{
			string strErr;

            // Verif
            _traceHelper.Info(_txtHelper.GetText("msgBeginDBAVerif"));

			if ((strErr = ConnectDbAdxAdmin()) != "ok")
			{
				return strErr;
			}

			strErr = _adxAdmDbAdxInstall.AdxSadfsqCli.Platform == ConfigCST.CST_UNIX ? VerifyOracleDBAUnix() : VerifyOracleDBAWindows();

            _traceHelper.Info(_txtHelper.GetText("msgEndDBAVerif"));

			return strErr;
		}
		/// <summary>
		/// Runs sqlplus as SYSDBA through operating-system authentication with an exit-only script.
		/// Any output line containing ORA- makes the result ko, and scanning goes on so that every
		/// such line is logged.
		/// </summary>
		private string VerifyOracleDBAUnix()
		{
			string strOraFile;
			string strSqlSystem;

			string orahome = _xmlComposantdatabase.SelectSingleNode("/module/database.software.dbhome").InnerText;

			var orasid = _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.orasid").InnerText;

			strOraFile = _adxAdmDbAdxInstall.AdxSadfsqCli.AdxDirTmp + "/" + "exit.sql";

			string strOraExe = orahome + "/" + "bin" + "/" + "sqlplus";
			string strCmd;
			// The commands are joined with ; on one line.
			strCmd = "export ORACLE_SID=" + orasid + ";";
			strCmd += "export ORACLE_HOME=" + orahome + ";";
			strCmd += strOraExe + " -L \"/ AS SYSDBA\"  @" + strOraFile;

			strSqlSystem = _adxAdmDbAdxInstall.AdxSadfsqCli.IsFileExist(strOraExe);
			if (strSqlSystem != AdxServer.CST_RESPONSE_OK)
			{
                _traceHelper.Error(_txtHelper.GetText("errSqlPlusVerif"));
                _traceHelper.Error(strOraExe);
                _traceHelper.Error(strSqlSystem);

				return "ko";
			}

			strSqlSystem = _adxAdmDbAdxInstall.AdxSadfsqCli.PutFile(strOraFile, "exit");
			if (strSqlSystem != AdxServer.CST_RESPONSE_OK)
			{
                _traceHelper.Error(_txtHelper.GetText("errDBAVerif"));
                _traceHelper.Error(strSqlSystem);

				return "ko";

			}

			strSqlSystem = _adxAdmDbAdxInstall.AdxSadfsqCli.RunCmd(strCmd, out var stringOutpout, out string strError);

			if (strSqlSystem != AdxServer.CST_RESPONSE_OK || strError != "")
			{
				_traceHelper.Error(_txtHelper.GetText("errDBAVerif"));
                _traceHelper.Error(strSqlSystem);
                _traceHelper.Error(strError);

				return "ko";
			}

			// remove temp file
			_adxAdmDbAdxInstall.AdxSadfsqCli.DelFile(strOraFile);

			strSqlSystem = "ok";
			using (StringReader sr = new StringReader(stringOutpout))
			{
				string strLine;

				for(;(strLine = sr.ReadLine())!= null;) {
					if (strLine.IndexOf("ORA-") != -1)
					{
                        _traceHelper.Error(_txtHelper.GetText("errDBAVerif"));
                        _traceHelper.Error(strLine);

						if (strLine.IndexOf("logon denied") >= 0)
						{

                            _traceHelper.Warning("It seems that AdxAdmin user is not in DBA group. Command failed: " + strCmd);
							
                        }

						strSqlSystem = "ko";
					}
				}
			}

			return strSqlSystem;

		}
		/// <summary>
		/// Lists the members of the local group ORA_DBA and passes only if a trimmed line equals
		/// the connected user name, ignoring case.
		/// </summary>
		private string VerifyOracleDBAWindows()
		{
			string strCmd = "NET LOCALGROUP ORA_DBA";

			var strErr = _adxAdmDbAdxInstall.AdxSadfsqCli.RunCmd(strCmd, out var stringOutpout, out string strError);

			if (strErr != AdxServer.CST_RESPONSE_OK || strError != "")
			{
                _traceHelper.Error(_txtHelper.GetText("errDBAVerif"));
                _traceHelper.Error(strErr);
                _traceHelper.Error(strError);

				return "ko";
			}

            _traceHelper.Info(_txtHelper.GetText("msgDBAGrpList"));

			bool blnOraInsOk = false;

			using (StringReader sr = new StringReader(stringOutpout))
			{
				string strLine;

				while((strLine = sr.ReadLine()) != null) {
					if (string.Compare(strLine.Trim(), _adxAdmDbAdxInstall.GetUser().Trim(), true) == 0)
					{
                        _traceHelper.Info(_txtHelper.GetText("msgDBAFound"));
                        _traceHelper.Info(strLine);
						blnOraInsOk = true;
					}
				}
			}

			if (!blnOraInsOk)
			{
                _traceHelper.Error(_txtHelper.GetText("errDBANotFound"));

				return "ko";
			}

			return "ok";
		}
		/// <summary>
		/// Tests write access to &lt;dbhome&gt;/dbs by writing and deleting a small file. A failed
		/// write is only a warning, so the method returns ok whenever the connection opens.
		/// </summary>
		public string VerifOracleDBS()
		{
			string strErr;

			// Check
			if ((strErr = ConnectDbAdxAdmin()) != "ok")
			{
				return strErr;
			}

			string orahome = _xmlComposantdatabase.SelectSingleNode("/module/database.software.dbhome").InnerText;

			string fullName = orahome + _adxAdmDbAdxInstall.PfSeparator + "dbs" + _adxAdmDbAdxInstall.PfSeparator + "dbstest.txt";

            _traceHelper.Info(_txtHelper.GetText("msgBeginDBSVerif") + " - " + orahome + _adxAdmDbAdxInstall.PfSeparator + "dbs");
			strErr = _adxAdmDbAdxInstall.AdxSadfsqCli.PutFile(fullName, "dbstest");
			if (strErr != AdxServer.CST_RESPONSE_OK)
			{
                _traceHelper.Warning(_txtHelper.GetText("wngDBSVerif"));
                _traceHelper.Warning(strErr);
			}

			// Deletion is attempted even when the write failed.
			_adxAdmDbAdxInstall.AdxSadfsqCli.DelFile(fullName);

            _traceHelper.Info(_txtHelper.GetText("msgEndDBSVerif"));

			return "ok";
		}
		/// <summary>
		/// Uses the same sqlcmd approach as VerifyDatabaseSQLServer, but queries the master
		/// database, which checks the admin login and that the server can be reached before any
		/// script runs.
		/// </summary>
		public string VerifSqlServerSuperAdmin()
		{
			var sh = new SolutionHelper(_adxSolution, null, _cfgConfig);

            _traceHelper.Info(_txtHelper.GetText("msgBeginSAVerif") + " " + sh.GetSqlServerLogin());

			sh.DiagnoseErrorCompliancy(_traceHelper);


			string strErr;
			// Verif
			if ((strErr = ConnectDbAdxAdmin()) != "ok")
			{
				return strErr;
			}

			var servername = _xmlComposantdatabase.SelectSingleNode("/module/component.database.servername").InnerText;
			var SQLInstanceFullname = servername;
			// The instance name is trimmed; a missing node gives MSSQLSERVER.
			string instanceName = _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.sqlinstance")?.InnerText.Trim() ?? "MSSQLSERVER";
			string basename = "master";

			if (instanceName != null && !instanceName.Equals("MSSQLSERVER")) {
				SQLInstanceFullname = servername + "\\" + instanceName;
			}

			string strCmd = string.Empty;
			string strPassDecryptor = SolutionHelper.GetSqlServerPassword(_xmlComposantdatabase);

			// Here the platform comes from the connection, not from the component settings.
			if (_adxAdmDbAdxInstall.AdxSadfsqCli.Platform != ConfigCST.CST_UNIX) {
				strCmd = "@echo off\r\n";
				strCmd += "chcp 65001>nul\r\n";

			}

			strCmd += "\"" + sh.GetSqlCmdPath(_xmlComposantdatabase) + "\" -S " + SQLInstanceFullname + " -U " +
				SolutionHelper.GetSqlServerLogin(_xmlComposantdatabase) + " -Q ";

			strCmd += "\"select '" + basename + "' , rtrim (ltrim (cast (databasepropertyex ('" + basename + "','status') as varchar)))\"";
			strCmd += " -P \"" + strPassDecryptor + "\"";


			_adxAdmDbAdxInstall.AdxSadfsqCli.LogCommandDebug = false;
			string strSqlCmd = _adxAdmDbAdxInstall.AdxSadfsqCli.RunCmd(strCmd, out var outputString, out var strError);
			_adxAdmDbAdxInstall.AdxSadfsqCli.LogCommandDebug = true;

			if (Config.GDEBUG)
			{
                _traceHelper.Debug("Command:\n" + strCmd.Replace(strPassDecryptor, "<hidden>"));
			}

			if (strSqlCmd != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(strError))
			{
                _traceHelper.Error(_txtHelper.GetText("errDBVerifFile"));
                _traceHelper.Error(strSqlCmd);
                _traceHelper.Error(strError);

				GetVerifSAFriendlyMessage(SQLInstanceFullname, instanceName, strError, strCmd, sh.GetSqlCmdPath(_xmlComposantdatabase));
				
				return "ko";
			}

			bool blnInstanceSqlInsOk = false;
			using (StringReader sr = new StringReader(outputString))
			{
				while(sr.Peek() >= 0) {
					var line = sr.ReadLine().Trim();
                    // An "Error Locating" message on stdout adds a hint about the browser service
                    // but does not fail the check by itself.
                    if (line?.ToUpper().IndexOf("SQL Server Network Interfaces: Error Locating".ToUpper()) >= 0)
                    {
                        _traceHelper.Error("Please, check if Service \"SQL Service Browser\" is Started on the host \"" + servername + "\"");
                    }

                    // master must be reported ONLINE, tested case-sensitively; otherwise the check
                    // returns ko.
                    if (line != null && line.StartsWith(basename)) {
						blnInstanceSqlInsOk = true;
						if (line.IndexOf("ONLINE") < 0)
						{
                            _traceHelper.Error(_txtHelper.GetText("errDBMasterVerif"));
                            _traceHelper.Error( line);

							return "ko";
						}
                    }
				}
			}

			if (!blnInstanceSqlInsOk)
			{
                _traceHelper.Error(_txtHelper.GetText("errDBMasterVerif"));
                _traceHelper.Error(outputString);

				return "ko";
			}

            _traceHelper.Info(_txtHelper.GetText("msgEndSAVerif"));

			return "ok";
		}

		/// <summary>
		/// Turns known fragments of sqlcmd stderr into hints. The network and login hints exclude
		/// each other, and the path hint can come with either. In debug mode it also logs the
		/// command with the password masked.
		/// </summary>
		private void GetVerifSAFriendlyMessage(string SQLInstanceFullname, string instanceName, string strErr, string command, string sqlCmdPath)
		{

			if (strErr?.IndexOf("system cannot find the path") >= 0)
			{

				string msg = "Please, check the path '" + sqlCmdPath + "'";

                _traceHelper.Warning(msg);

            }

            if (strErr?.IndexOf("SQL Server Network Interfaces") >= 0)
            {

                string msg = "Please check in 'SqlServer Configuration Manager' if TCP/IP is enabled";
                // The browser-service part is added whenever the instance name is not empty, which
                // includes MSSQLSERVER.
                if (!string.IsNullOrEmpty(instanceName))
                {
                    msg += " and Service 'SQL Server Browser' is started";
                }

                _traceHelper.Error(msg);

            } else if (strErr?.IndexOf("Login failed for user") >= 0)
			{

                string msg = "Please check in the user '" + SolutionHelper.GetSqlServerLogin(_xmlComposantdatabase) + "' and password (<hidden>) you entered on database " + SQLInstanceFullname;

                _traceHelper.Error(msg);

            }

			if (Config.GDEBUG) {
				string password = SolutionHelper.GetSqlServerPassword(_xmlComposantdatabase);
				if (!string.IsNullOrEmpty(password) && command != null) {
					command = command.Replace(password, "<hidden>");
				}
                _traceHelper.Debug("VerifSA() An error occured while launched command: " + command);

			}
		}
		/// <summary>
		/// Runs the pre-script checks for the type. ORACLE runs the NTS, DBA and DBS checks in that
		/// order: a ko from any of them returns at once, and a warn from the NTS check is kept as
		/// the result. SQLSERVER and AZUREPOOL run the admin login check. Any other type,
		/// POSTGRESQL included, keeps the initial ko, which stops Launch before the scripts run.
		/// </summary>
		public string RequirementVerification()
		{

            _traceHelper.Info(_txtHelper.GetText("msgBeginVerif"));

			string strErr;


			// check
			if ((strErr = ConnectDbAdxAdmin()) != "ok")
			{
				return strErr;
			}
			
			string strRetText = "ko";

			switch ((_adxSolution.ComponentDatabase.Type)?.ToUpper())
			{
				case "ORACLE":
					strRetText = VerifOracleNTS();
					if (strRetText == "ko") {
						return strRetText;
					}


					strErr = VerifyOracleDBA();
					if (strErr == "ko") {
						return strErr;
					}

					if ((strErr == "warn")) {
						strRetText = strErr;
					}
					
					strErr = VerifOracleDBS();
					if (strErr == "ko") {
						return strErr;
					}

					if ((strErr == "warn")) {
						strRetText = strErr;
					}

					break;

				case "AZUREPOOL":
				case "SQLSERVER":
					strRetText = VerifSqlServerSuperAdmin();
					break;

				default:
                    break;
            }

            _traceHelper.Info(_txtHelper.GetText("msgEndVerif"));

			return strRetText;
		}

		/// <summary>
		/// Runs each generated shell script on the database host from the script folder, in list
		/// order and with a long timeout, and stops at the first failure. After each script it
		/// scans that script's log for problems and advances the progress by one slot.
		/// </summary>
		public virtual string ExecuteFiles()
		{
            _traceHelper.Info(_txtHelper.GetText("msgBeginScrExec"));

			string strPlatFormSep = _adxSolution.ComponentDatabase.GetStringValue("component.database.platform") == ConfigCST.CST_UNIX ? ConfigCST.CST_UNIX_SEP : ConfigCST.CST_WIN32_SEP;

			string strRep = null;
			switch ((_adxSolution.ComponentDatabase.Type)?.ToUpper())
			{
				
				case "ORACLE":
					strRep = _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.oradirscr")?.InnerText;
					break;

				case "AZUREPOOL":
				case "SQLSERVER":
					strRep = _xmlComposantdatabase.SelectSingleNode("/module/database.lornetro.sqldirscr")?.InnerText;
					break;

				default:
					break;
			}

			string strErr;
			if ((strErr = ConnectDbAdxAdmin()) != "ok")
			{
				return strErr;
			}

			_adxAdmDbAdxInstall.AdxSadfsqCli.SetLongTimeout();

			AdxAdmFileHelper helper = new AdxAdmFileHelper(_adxAdmDbAdxInstall, _traceHelper);

			foreach (string scriptDb in _lstStrShellFilesToExecute)
			{
				// With no folder for the type, strRep is null and the path is just the separator
				// plus the script name.
				string strFichier = strRep + strPlatFormSep + scriptDb;
				string strFic = strFichier;

                _traceHelper.Info(_txtHelper.GetText("msgScrExec") + " - " + strFichier);


				string strOutput, strStdErr;
				if (strPlatFormSep == ConfigCST.CST_UNIX_SEP)
				{
					// On UNIX the script is made executable first, e.g. "chmod 755 /scr/a.sh;
					// /scr/a.sh".
					strFic = "chmod 755 " + strFic + "; " + strFic;
					strErr = _adxAdmDbAdxInstall.AdxSadfsqCli.RunUnixCmd(strFic, false, out strOutput, out strStdErr);
				}
				else
				{
					strErr = _adxAdmDbAdxInstall.AdxSadfsqCli.RunCmd(strFic, out strOutput, out strStdErr);
				}

				// Any stderr output counts as failure, even when the response is OK.
				if (strErr != AdxServer.CST_RESPONSE_OK || strStdErr != string.Empty)
				{
                    _traceHelper.Error(_txtHelper.GetText("errDBFileExec") + " - " + strFichier);
                    _traceHelper.Error(strErr);
                    
					if (!string.IsNullOrEmpty(strOutput)) { 
                        _traceHelper.Warning(strOutput);
					}
                        _traceHelper.Error(strStdErr);
                    
					return "ko";
				}

				//' Get the name of the log file
				var logFileName = _adxSolution.ComponentDatabase.GetStringValue("database.lornetro.dbdirtra") + strPlatFormSep + Path.GetFileNameWithoutExtension(strFichier) + ".log";

				// Check the log file and prints it only in case of warnings and errors
				// Switch Case is used for specific analysis depending on the database type
				switch (_adxSolution.ComponentDatabase.Type)
				{
					case "ORACLE":
						helper.AnalyzeLogsShowWarning(logFileName, 
							new List<string> { "ORA-0", "O/S-Error"	},
							// Bug #43556: prevent to show this list expected warning messages
							new List<string> { "ORA-00942", "ORA-04043", "ORA-01432", "ORA-01434", "ORA-01921", "ORA-02289", "ORA-04043", "ORA-29807", "ORA-29833"	}, 
							1);
						break;
					case "AZUREPOOL":
					case "SQLSERVER":
						// ShowFileContains returns a count; any count above zero adds a pointer to
						// the log shown above.
						var nb = helper.ShowFileContains(logFileName);
						if (nb > 0) {
                            _traceHelper.Warning("Please see traces, file " + logFileName + " above");
                        }
						break;

                    default:
                        break;
                }
                // The finished script's slot becomes ok and the next slot run; after the last
                // script, this next slot is the one where Launch stores the result of
                // ExecuteFiles.
                _lstStepState[_nCurrentStep] = "ok";
				_nCurrentStep++;
				_lstStepState[_nCurrentStep] = "run";
				CreateProgressFile();
			}

			_adxAdmDbAdxInstall.AdxSadfsqCli.SetDefaultTimeout();

            _traceHelper.Info(_txtHelper.GetText("msgEndScrExec"));

			return "ok";
		}

		/// <summary>
		/// Reads the install registry from the database host and finds the component whose name,
		/// taken from the root element's name attribute, and whose type both match. It replaces
		/// that component's settings with the component document and writes the registry back. If
		/// several components match, the last one wins; if none does, the method returns ko.
		/// </summary>
		public virtual string UpdateAdxInstalls()
		{
			string strErr;

            _traceHelper.Info(_txtHelper.GetText("msgBeginAdxInsUpdate"));

           
            // Get component
            if ((strErr = ConnectDbAdxAdmin()) != "ok")
			{
				return strErr;
			}
			strErr = _adxAdmDbAdxInstall.GetAdxInstall(out CAdxInstall adxInstalls);
			if (strErr != AdxServer.CST_RESPONSE_OK)
			{
                _traceHelper.Error(_txtHelper.GetText("errDBGetAdxInstall"));
                _traceHelper.Error(strErr);

				return "ko";
			}
			//' Modify the component
			IAdxComponent adxComp = null;
			foreach (IAdxComponent elem in adxInstalls.Components)
			{
				if (elem.Name == _xmlComposantdatabase.DocumentElement.Attributes["name"].InnerText && elem.Type == _adxSolution.ComponentDatabase.Type)
				{
					adxComp = elem;
				}
			}

			if (adxComp is null)
			{
                _traceHelper.Error(_txtHelper.GetText("errDBCompNotFound"));
				return "ko";
			}
            
            // Passwords are encrypted and the status set to active before the document is copied
            // into the component.
            UpdateDatabaseComponent();

            _xmlComposantdatabase.SelectSingleNode("/module/component.database.installstatus").InnerText = "active";



			// Release configuration and set it on remote server
			adxComp.FromXml(_xmlComposantdatabase);
			strErr = _adxAdmDbAdxInstall.SetAdxInstall(adxInstalls);
			if (strErr != AdxServer.CST_RESPONSE_OK)
			{
                _traceHelper.Error(_txtHelper.GetText("errDBPutAdxInstall"));
                _traceHelper.Error(strErr);

				return "ko";
			}

            _traceHelper.Info(_txtHelper.GetText("msgEndAdxInsUpdate"));

			return "ok";
		}

        /// <summary>
        /// Encrypts in place the same password nodes that LoadParameters decrypts, for the same
        /// types; POSTGRESQL and other types are left as they are.
        /// </summary>
        private void UpdateDatabaseComponent()
        {
			string strOraInternal, strSqlSys, strSqlInternal;
			XmlNode xmlNode;

			switch ((_adxSolution.ComponentDatabase.Type)?.ToUpper())
			{
				case "ORACLE":
					strOraInternal = _xmlComposantdatabase.SelectSingleNode("/module/database.software.orainternalpwd").InnerText;
					strSqlSys = _xmlComposantdatabase.SelectSingleNode("/module/database.software.sqlsystempwd").InnerText;

					_xmlComposantdatabase.SelectSingleNode("/module/database.software.orainternalpwd").InnerText = AdxServer.CryptPasswd(strOraInternal);

					_xmlComposantdatabase.SelectSingleNode("/module/database.software.sqlsystempwd").InnerText = AdxServer.CryptPasswd(strSqlSys);
					break;

				case "AZUREPOOL":
				case "SQLSERVER":
					xmlNode = _xmlComposantdatabase.SelectSingleNode("/module/database.software.sqlinternalpwd");
					if (xmlNode != null)
					{
						strSqlInternal = xmlNode.InnerText;
						xmlNode.InnerText = AdxServer.CryptPasswd(strSqlInternal);
					}
					break;
				default:
				   break;
            }
        }

        /// <summary>
        /// Encrypts the passwords, marks the component active, loads the document into the
        /// solution's database component and saves the solution as XML and JSON; a save error
        /// returns ko.
        /// </summary>
        public virtual string UpdateSolution()
		{

            _traceHelper.Info(_txtHelper.GetText("msgBeginSolUpdate"));


			string strErr;

            UpdateDatabaseComponent();

			_xmlComposantdatabase.SelectSingleNode("/module/component.database.installstatus").InnerText = "active";

			// Modify the component

			// Release sol file
			_adxSolution.ComponentDatabase.FromXml(_xmlComposantdatabase);
			if ((strErr = _solutionCtrl.SaveSolutionXmlAndJson(_adxSolution, _cfgConfig)) != AdxServer.CST_RESPONSE_OK)
			{
                _traceHelper.Error(_txtHelper.GetText("errDBPutSolution"));
                _traceHelper.Error(strErr);

				return "ko";
			}

            _traceHelper.Info(_txtHelper.GetText("msgEndSolUpdate"));

			return "ok";
		}

		/// <summary>
		/// Opens a client to the administration service on server and stores it in the ref
		/// variable. A non-null ref counts as already connected and returns ok without a check.
		/// Otherwise it returns ok or ko and logs the cause; a failed Connect closes the client.
		/// </summary>
		public string ConnectAdxAdmin(string server, ref IAdxAdmin adxAdmDbAdxInstall)
		{

			if (adxAdmDbAdxInstall != null)
			{
				return "ok";
			}
			string strErr;

            IServer adxServer = ServerProvider.GetServer(server, _cfgConfig);
			
			try
			{
				adxAdmDbAdxInstall = ClientBuilder.NewAdxAdmin(adxServer, _cfgConfig);
			}
			catch (Exception e)
			{
                _traceHelper.Error(_txtHelper.GetText("errCantOpenServer"));
                _traceHelper.Error(e);
				return "ko";
			}

            strErr = adxAdmDbAdxInstall.Connect();
			if (strErr != AdxServer.CST_RESPONSE_OK)
			{
				adxAdmDbAdxInstall.Close();
                _traceHelper.Error(_txtHelper.GetText("errCantOpenServer"));
                _traceHelper.Error(strErr);
				return "ko";
			}

			return "ok";


		}

		public string ConnectDbAdxAdmin()
		{
			// Passes the shared field, so all database-host checks in one run use the same
			// connection.
			return ConnectAdxAdmin(_xmlComposantdatabase.SelectSingleNode("/module/component.database.servername").InnerText, ref _adxAdmDbAdxInstall);
		}
		
		/**
		 * Runtime server
		 */
		public string ConnectRuntimeAdxAdmin(ref IAdxAdmin adxAdmDbAdxInstall)
		{
			// The client goes back through the caller's variable and is not stored in a field.
			return ConnectAdxAdmin(_adxSolution.DefaultMainRuntimeComponent.GetStringValue("component.runtime.servername"), ref adxAdmDbAdxInstall);
		}

		/// <summary>
		/// Builds the parameter text as name=value lines ended by CRLF: install type, local script
		/// folder, solution name and server, then each child element of /module by local name with
		/// its text. It runs in the constructor, before LoadParameters changes any password text;
		/// e.g. install type 3 gives the first line software.lornetro.typeconfig=3, and a null
		/// script folder gives an empty value.
		/// </summary>
		public virtual void CreateParameters()
		{


			//=> option de config : create/update/add
			string strParam = "software.lornetro.typeconfig=" + _installType + "\r\n";


			strParam = strParam + "software.lornetro.localscrdir=" + _localScriptDir + "\r\n";

			strParam = strParam + "software.lornetro.solutionname" + "=" + this._adxSolution.Name + "\r\n";
			strParam = strParam + "software.lornetro.solutionsrv" + "=" + this._adxSolution.Server + "\r\n";

			XmlNodeList compParam = _xmlComposantdatabase.SelectNodes("/module/*");

			foreach (XmlNode elem in compParam)
			{
				strParam = strParam + elem.LocalName + "=" + elem.InnerText + "\r\n";
			}

			_strParameter = strParam;
		}
		
		/// <summary>
		/// Lists the step labels in the order Launch fills the slots and sets each state to wait.
		/// Install types other than 2 get load, generate and transfer, plus a solution step when
		/// manualconf is true; types above 1 add the checks, one step per script, then verify,
		/// registry and solution. E.g. type 3, automatic, with two scripts: 3 + 1 + 2 + 3 = 9
		/// steps.
		/// </summary>
		public virtual void CreateSteps()
		{

			List<string> lstStepText = new List<string>();

			if (_installType != 2)
			{
				lstStepText.Add(_txtHelper.GetText("lblStepDBParLoad"));
				lstStepText.Add(_txtHelper.GetText("lblStepDBFilesGen"));
				lstStepText.Add(_txtHelper.GetText("lblStepDBFilesPut"));

				if (bool.Parse(_xmlComposantdatabase.SelectSingleNode("/module/component.database.manualconf").InnerText))
				{
					lstStepText.Add(_txtHelper.GetText("lblStepDBSolution"));
				}
			}

			if (_installType > 1)
			{
				lstStepText.Add(_txtHelper.GetText("lblStepDBVerifs"));

				foreach (string script in _lstStrShellFilesToExecute)
				{
					lstStepText.Add(script);
				}
				lstStepText.Add(_txtHelper.GetText("lblStepDBVerif"));
				lstStepText.Add(_txtHelper.GetText("lblStepDBAdxinstall"));
				lstStepText.Add(_txtHelper.GetText("lblStepDBSolution"));
			}

			_lstStepText = lstStepText.ToArray();

			// setup the progress status
			_lstStepState = new string[lstStepText.Count];
			for (int i = 0; i < lstStepText.Count; i++)
			{
				_lstStepState[i] = "wait";
			}
		}
		/// <summary>
		/// Finds the template folder &lt;resources&gt;/scripts/&lt;major
		/// version&gt;/&lt;type&gt;/&lt;dbver&gt;/&lt;platform&gt; and derives the template and
		/// script lists from it. Throws when no folder or no .xsl file is found, which ends
		/// construction.
		/// </summary>
		public void CreateFilesLists()
		{
			string dbPlatform = _adxSolution.ComponentDatabase.GetStringValue("component.database.platform");
			string dbLocales = _xmlComposantdatabase.SelectSingleNode("/module/database.software.dbver")?.InnerText?.Trim();

			var sh = new SolutionHelper(_adxSolution, null, _cfgConfig);

			var strBestDictionariesRootDir = ResourceHelper.GetDefaultResourcesDirectory() + Config.LocalPlatformSep + "scripts" + Config.LocalPlatformSep;
            var strDictionariesRootDir = strBestDictionariesRootDir;

            var platformVersion = ParseHelper.GetMajorX3Version(_adxSolution.ComponentDatabase.Version); // "X.Y.ZZZ"

			// The version comes from the runtime component instead of the database component when
			// sh.HasSqlCmd() is true.
			if (sh.HasSqlCmd()) {
				platformVersion = ParseHelper.GetMajorX3Version(_adxSolution.DefaultMainRuntimeComponent.Version);
			}

			strDictionariesRootDir += platformVersion + Config.LocalPlatformSep + _adxSolution.ComponentDatabase.Type;
			 
			if (!System.IO.Directory.Exists(strDictionariesRootDir))
			{
				// When the exact version folder is missing, BestDictionaryDir chooses another
				// version folder; if that one has no folder for the type, an ApplicationException
				// is thrown.
				var bestDictionaryDir = SolutionCtrl.BestDictionaryDir(strBestDictionariesRootDir, platformVersion);
				strDictionariesRootDir = strBestDictionariesRootDir  + bestDictionaryDir.Name + Config.LocalPlatformSep + _adxSolution.ComponentDatabase.Type;
                _traceHelper.Debug("Best Dictionary file found for version " + platformVersion + ": " + bestDictionaryDir.Name
					+ " (3/3) : " + strDictionariesRootDir );

				if (!System.IO.Directory.Exists(strDictionariesRootDir))
                {
                    _traceHelper.Error(string.Format(_txtHelper.GetText("Dictionary \"{0}\" does not exist !"), strDictionariesRootDir));
					throw new System.ApplicationException(_txtHelper.GetText("errLoadDict") + "[" + strDictionariesRootDir + "]");
				}
                _traceHelper.Debug("Dictionary used [" + strDictionariesRootDir + "]. Component [" + this._adxSolution.ComponentDatabase.Family + ", " + this._adxSolution.ComponentDatabase.Type + "]");
			}

            var strRep = strDictionariesRootDir
				 + Config.LocalPlatformSep
				 + dbLocales
				 + Config.LocalPlatformSep
				 + dbPlatform;

			System.IO.DirectoryInfo dbInfo = new System.IO.DirectoryInfo(strRep);
			// GetFiles throws DirectoryNotFoundException if the dbver or platform folder is
			// missing; an existing folder without .xsl files raises FileNotFoundException below.
			System.IO.FileInfo[] dbFiles = dbInfo.GetFiles("*.xsl");
			if (dbFiles.Length == 0)
			{
				string dbFilesName = strRep + Config.LocalPlatformSep + "*.xsl";
				throw new System.IO.FileNotFoundException(_txtHelper.GetText("lblNoFiles") + " " + dbFilesName, dbFilesName);
			}

			// SortedList orders the templates by name without .xsl, so generation and script
			// execution follow name order, e.g. 01_a.sh before 02_b.sh.
			SortedList lstXslFiles = new SortedList();
			foreach (System.IO.FileInfo fiXsl in dbFiles)
			{
				// remove the extension ".xsl"
				lstXslFiles.Add(fiXsl.Name.Substring(0, fiXsl.Name.Length - 4), fiXsl.FullName);
			}

			var alShellForExecution = new List<string>();

			foreach (string strKeyXsl in lstXslFiles.Keys)
			{
				// On UNIX, names ending in .sh are kept; on any other platform, names ending in
				// .cmd or .bat. Other templates are generated and uploaded but not run.
				if (dbPlatform == ConfigCST.CST_UNIX)
				{
					if (strKeyXsl.EndsWith(".sh"))
					{
						alShellForExecution.Add(strKeyXsl);
					}
				}
				else if ((strKeyXsl.EndsWith(".cmd") || strKeyXsl.EndsWith(".bat")))
				{
					alShellForExecution.Add(strKeyXsl);
				}
			}
			_lstStrShellFilesToExecute = alShellForExecution.ToArray();
			ArrayList arrayXslForExecution = new ArrayList(lstXslFiles.Values);

			_lstStrXslFiles = (string[])arrayXslForExecution.ToArray(typeof(string));

		}
		/// <summary>
		/// Rebuilds the progress document from scratch: a header with an empty title and end time,
		/// then one step per state with its label and status. Each call replaces XmlProgress and
		/// raises ProgressChanged.
		/// </summary>
		public void CreateProgressFile()
		{

			StringBuilder _progressXmlBuilder = new StringBuilder("<progress><header><title/><endtime/></header>");

			// Loops over the states and reads the labels at the same index; CreateSteps gives both
			// arrays the same length.
			for (int i = 0; i < this._lstStepState.Length; i++)
			{
				_progressXmlBuilder.Append("<step>");
				_progressXmlBuilder.Append("<task>" + _lstStepText[i] + "</task>");
				_progressXmlBuilder.Append("<status>" + _lstStepState[i] + "</status>");
				_progressXmlBuilder.Append("</step>");

			}

			_progressXmlBuilder.Append("</progress>");

			XmlDocument _progressXmlDoc = new XmlDocument();

			_progressXmlDoc.LoadXml(_progressXmlBuilder.ToString());

			XmlProgress = _progressXmlDoc;

			OnProgressChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Raised on every progress rebuild and at the end of Launch; handlers run synchronously on
		/// the thread that runs Launch.
		/// </summary>
		public event EventHandler ProgressChanged;

		protected virtual void OnProgressChanged(EventArgs e)
		{
			ProgressChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Latest progress document; null until CreateProgressFile first runs, which only the
		/// second constructor does before Launch.
		/// </summary>
		public XmlDocument XmlProgress { get; private set; }

		/// <summary>
		/// Parameter text from CreateParameters; null when the first constructor was used.
		/// </summary>
		public string ConfiguratorParameters {
			get { return _strParameter; }
		}

		public IMonitoredTrace ConfiguratorTrace {
			get { return _traceHelper; }
		}

		/// <summary>
		/// Runs Launch synchronously on the calling thread.
		/// </summary>
		public void LaunchConfigurator() { Launch(); }


	}
}
