/*
 * Exports a database folder into SVG files on a source host, archives it, transfers or copies it,
 * and expands it on a destination; it can instead change a folder's database password.
 * Constructors store the solutions and options, resolve the admin password, then call
 * CreateParameters, CreateSteps and CreateProgressFile. LaunchConfigurator sends the password type
 * to LaunchFolderConfiguration and other types to Launch; both walk the steps in CreateSteps
 * order, advancing _nCurrentStep, rebuilding the progress XML and raising ProgressChanged. Remote
 * clients are opened on first use by SadfsqConnect, shared through two fields by every step, and
 * closed at the end. Step results are strings such as ok, ko or warn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Configuration;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.Solution.Configurators
{
	public class FolderConfigurator : IAdxConfigurator
	{
		/// <summary>
		/// Starts as true and changes only through the export/import constructor that takes
		/// deleteSvgFolder, including when the longer overload chains to it. Launch passes it to
		/// CreateSVG, where it decides whether an existing SVG folder is wiped and recreated or
		/// kept with its files.
		/// </summary>
		private readonly bool _deleteSvgFolder = true;

		// Config parameters

		private readonly Config _cfgConfig;

		// Trace helper
		private readonly MonitoredMemoryTrace _traceHelper;

		// Resource text helper
		private readonly IText _txtHelper;
		/// <summary>
		/// In the password-change constructor both fields hold the same reference.
		/// GetSrcRuntimePath, GetSrcRuntimeServerName and GetSrcRuntimeComponent compare them by
		/// reference to decide whether DestXmlRuntimeComponant also describes the source runtime.
		/// </summary>
		private readonly IAdxSolution _adxSolutionSrc;
		private readonly IAdxSolution _adxSolutionDest;
		/// <summary>
		/// Remote command clients. They start null, are created by SadfsqConnectSrc or
		/// SadfsqConnectDest on the first step that needs them, are reused by every later step, and
		/// are closed in the finally block of Launch or LaunchFolderConfiguration.
		/// </summary>
		private ISadFsq _sadfsqSolutionSrc;
		private ISadFsq _sadfsqSolutionDest;
		private readonly string _parameterFolderName;
		/// <summary>
		/// Set only when the SVG argument is an absolute path. Launch then uses it as the main SVG
		/// location instead of the path built under the folder, and several script calls add a
		/// -FolderRootDirectory argument because of it.
		/// </summary>
		private readonly string _SVGAbsPath;
		private readonly string _parameterPwdFolder;
		private readonly string _parameterSVGFolder;
		private readonly string _parameterFolderHisto;
		private readonly string _parameterSVGFolderHisto;
		private readonly string _parameterNewFolder;
		private readonly string _parameterNewFolderHisto;
		/// <summary>
		/// These flags are set only by the export/import constructors. In the password-change
		/// constructor they stay false, and CreateParameters then writes useimp as False.
		/// </summary>
		private readonly bool _UseDbImport;
		private readonly bool _SVGNoData;
		private readonly bool _originalSize;
		/// <summary>
		/// Holds the password in the form read from the database component. Commands built here
		/// pass it through AdxServer.DecryptPasswd before embedding it, and mask the decrypted text
		/// with &lt;hidden&gt; when logging. The password-change constructor leaves it null for
		/// database types other than Oracle, SQL Server and Azure pool.
		/// </summary>
		private readonly string _DBAdminPasswd;
		/// <summary>
		/// Holds one of the CST_ constants. It selects both the labels CreateSteps builds and the
		/// branches taken by LaunchConfigurator and Launch. Any other value produces an empty step
		/// list, and Launch then runs no step.
		/// </summary>
		private readonly int _typeConfig = -1;
		/// <summary>
		/// NumberOfThreads reaches the PowerShell script as -MaxThreads only when it is above zero.
		/// MultiThreadsMode selects the multi-script path in ExtractTablesPowerShell and routes
		/// R095+ Unix runtimes to that path in ExtractTables. It also makes ExportDatabaseDump skip
		/// its own SQL Server dump.
		/// </summary>
		private int NumberOfThreads;
		private bool MultiThreadsMode;

		// Xml Progress
		private string[] _lstStepState;
		/// <summary>
		/// _lstStepText and _lstStepState are parallel arrays indexed by step. The texts are fixed
		/// by CreateSteps. Each state starts as wait, becomes run while its step executes, then
		/// takes the step's result. _nCurrentStep starts at -1 and is incremented before each step,
		/// so a launch method must advance it exactly once per entry CreateSteps created.
		/// </summary>
		private string[] _lstStepText;
		private int _nCurrentStep;
		/// <summary>
		/// Runtime module XML supplied by the caller. It is queried by XPath for the runtime path,
		/// server name, Oracle home and forced-dblink flag. When a node is missing, the solution's
		/// default main runtime is used instead.
		/// </summary>
		private readonly XmlDocument DestXmlRuntimeComponant;

		/// <summary>
		/// Action types stored in _typeConfig. Type 1 runs only the export steps. Type 2 runs
		/// those, then archive, transfer or copy, and expand. Type 3 starts at the archive step.
		/// Type 5 runs the three password steps.
		/// </summary>
		public const int CST_EXPORT_FOLDER = 1;
		public const int CST_REMOTEIMPORT_OR_DUP_FOLDER = 2;
		public const int CST_IMPORT_FOLDER = 3;
		public const int CST_CHANGE_PASSWD_FOLDER = 5;

		/// <summary>
		/// Password-change setup: source and destination are the same solution object, so every
		/// runtime lookup goes through selectedCompRuntime. Only the folder name, new password and
		/// action type are stored. The SVG, history and import fields keep their defaults, so
		/// CreateParameters writes them empty or False.
		/// </summary>
		public FolderConfigurator(IAdxSolution padxSol, XmlDocument selectedCompRuntime,
			string folderName, string pstrNewPwd, int actionConfig, Config pConfig)
		{
			_cfgConfig = pConfig;
			_txtHelper = ResourceHelper.GetText(_cfgConfig);
			_traceHelper = new MonitoredMemoryTrace();
			DestXmlRuntimeComponant = selectedCompRuntime;
			_adxSolutionSrc = padxSol;
			_adxSolutionDest = padxSol;

			// The type is upper-cased before matching. Oracle reads the system password key; SQL
			// Server and Azure pool read the internal one. A null or unknown type falls to the
			// default arm, which assigns the field its own current value, still null at this
			// point.
			_DBAdminPasswd = padxSol.ComponentDatabase.Type?.ToUpper() switch
			{
				"ORACLE" => padxSol.ComponentDatabase.GetStringValue("database.software.sqlsystempwd"),
				"AZUREPOOL" or "SQLSERVER" => padxSol.ComponentDatabase.GetStringValue("database.software.sqlinternalpwd"),
				_ => _DBAdminPasswd
			};

			_parameterFolderName = folderName;
			_parameterPwdFolder = pstrNewPwd;

			_typeConfig = actionConfig;

			// The order is required: CreateSteps fills the two arrays that CreateProgressFile
			// iterates. Calling CreateProgressFile first would dereference null arrays.
			CreateParameters();
			CreateSteps();
			CreateProgressFile();
		}

		/// <summary>
		/// Adds the renamed target folder and its history counterpart, used by the copy and expand
		/// steps. The chained constructor runs first and completes CreateParameters, CreateSteps
		/// and CreateProgressFile before these two fields are assigned. compressData is forwarded
		/// in the originalSize position.
		/// </summary>
		public FolderConfigurator(IAdxSolution padxSolSrc, IAdxSolution padxSolDest,
			XmlDocument srcRuntime, int actionConfig, bool pbUseImp, bool pbSVGNoData,
			bool compressData, string pstrFolder, string pstrFolderHisto, string pstrNewFolder,
			string pstrNewFolderHisto, string pstrSVG, bool deleteSvgFolder,
			bool multiThreadMode, int maxThreads, Config pConfig) : this(padxSolSrc, padxSolDest,
			srcRuntime, actionConfig, pbUseImp, pbSVGNoData, compressData, pstrFolder, pstrFolderHisto,
			pstrSVG, deleteSvgFolder, multiThreadMode, maxThreads, pConfig)
		{
			_parameterNewFolder = pstrNewFolder;
			_parameterNewFolderHisto = pstrNewFolderHisto;
		}

		/// <summary>
		/// Export/import setup with separate source and destination solutions, which may still be
		/// the same object. The same pstrSVG names both the main and the history SVG folders.
		/// MultiThreadsMode and NumberOfThreads are copied as given.
		/// </summary>
		public FolderConfigurator(IAdxSolution padxSolSrc, IAdxSolution adxSolDest,
			XmlDocument selectedSrcRuntime, int actionConfig, bool useDbImp, bool SVGNoData,
			bool originalSize, string folderName, string folderHisto, string pstrSVG, bool deleteSvgFolder,
			bool multiThreadsMode, int maxThreads, Config pConfig)
		{
			_cfgConfig = pConfig;
			_txtHelper = ResourceHelper.GetText(_cfgConfig);
			_traceHelper = new MonitoredMemoryTrace();
			DestXmlRuntimeComponant = selectedSrcRuntime;
			_adxSolutionSrc = padxSolSrc;
			_adxSolutionDest = adxSolDest;

			_typeConfig = actionConfig;
			_UseDbImport = useDbImp;
			_SVGNoData = SVGNoData;
			_originalSize = originalSize;
			// This is an exact, case-sensitive comparison with ORACLE. Every other type, including
			// null, reads the internal password key.
			if (padxSolSrc.ComponentDatabase.Type == "ORACLE")
			{
				_DBAdminPasswd = padxSolSrc.ComponentDatabase.GetStringValue("database.software.sqlsystempwd");
			}
			else
			{
				_DBAdminPasswd = padxSolSrc.ComponentDatabase.GetStringValue("database.software.sqlinternalpwd");
			}

			_parameterFolderName = folderName;
			_parameterFolderHisto = folderHisto;
			_parameterSVGFolder = pstrSVG;
			_parameterSVGFolderHisto = pstrSVG;
			// Example: pstrSVG "/data/svg/EXP1" keeps the full path in _SVGAbsPath and uses "EXP1"
			// as the SVG folder name for both main and history. A plain name such as "SVG" is used
			// unchanged, and _SVGAbsPath stays null.
			if (ParseHelper.IsAbsolutePath(pstrSVG))
			{
				_SVGAbsPath = pstrSVG;
				_parameterSVGFolder = Path.GetFileName(pstrSVG);
				_parameterSVGFolderHisto = Path.GetFileName(pstrSVG);
			}

			_deleteSvgFolder = deleteSvgFolder;

			MultiThreadsMode = multiThreadsMode;
			NumberOfThreads = maxThreads;

			CreateParameters();
			CreateSteps();
			CreateProgressFile();
		}

		public bool LaunchPreAction(List<string> args)
		{
			return true;
		}

		/// <summary>
		/// Type 5 runs the password, ADX file and batch steps. Every other type goes to Launch,
		/// which has steps only for types 1, 2 and 3.
		/// </summary>
		public void LaunchConfigurator()
		{
			if (_typeConfig == CST_CHANGE_PASSWD_FOLDER)
			{
				LaunchFolderConfiguration();
			}
			else
			{
				Launch();
			}
		}

		#region Raise Event

		public event EventHandler ProgressChanged;
		protected void OnProgressChanged(EventArgs e)
		{
			ProgressChanged?.Invoke(this, e);
		}

		#endregion Raise Event

		public XmlDocument XmlProgress { get; private set; }

		public string ConfiguratorParameters { get; private set; }

		public IMonitoredTrace ConfiguratorTrace => _traceHelper;

		/// <summary>
		/// Builds the whole document from scratch on every call, with an empty title and endtime in
		/// the header and one step element per array entry. Texts and states are concatenated as
		/// raw markup, so a label containing &lt; or &amp; would make LoadXml throw. Listeners are
		/// notified only after XmlProgress has been replaced.
		/// </summary>
		public void CreateProgressFile()
		{
			var strBuilder = new StringBuilder("<progress><header><title/><endtime/></header>");
			for (int i = 0; i < _lstStepState.Length; i++)
			{
				strBuilder.Append("<step>");
				strBuilder.Append("<task>" + _lstStepText[i] + "</task>");
				strBuilder.Append("<status>" + _lstStepState[i] + "</status>");
				strBuilder.Append("</step>");
			}

			strBuilder.Append("</progress>");
			var xmldoc = new XmlDocument();
			xmldoc.LoadXml(strBuilder.ToString());
			XmlProgress = xmldoc;

			OnProgressChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Produces CRLF-separated key=value lines, for example software.lornetro.typeconfig=2.
		/// Null fields become empty values, and booleans print as True or False. The dbpass line
		/// carries _DBAdminPasswd in the form it was read, without decryption.
		/// </summary>
		public void CreateParameters()
		{
			var strBuilder = new StringBuilder();
			strBuilder.Append($"software.lornetro.typeconfig={_typeConfig}\r\n");
			strBuilder.Append("software.lornetro.solution.source.name=" + _adxSolutionSrc.Name + "\r\n");
			strBuilder.Append("software.lornetro.solution.source.server=" + _adxSolutionSrc.Server + "\r\n");
			strBuilder.Append("software.lornetro.solution.source.version=" + _adxSolutionSrc.ComponentApplication.Version + "\r\n");
			strBuilder.Append("software.lornetro.solution.dest.name=" + _adxSolutionDest.Name + "\r\n");
			strBuilder.Append("software.lornetro.solution.dest.server=" + _adxSolutionDest.Server + "\r\n");
			strBuilder.Append("software.lornetro.solution.dest.version=" + _adxSolutionDest.ComponentApplication.Version + "\r\n");
			strBuilder.Append("software.lornetro.parameter.folder=" + _parameterFolderName + "\r\n");
			strBuilder.Append("software.lornetro.parameter.histo=" + _parameterFolderName + "\r\n");
			strBuilder.Append("software.lornetro.parameter.svg=" + _parameterSVGFolder + "\r\n");
			strBuilder.Append($"software.lornetro.paramter.useimp={_UseDbImport}\r\n");
			strBuilder.Append("software.lornetro.parameter.dbpass=" + _DBAdminPasswd + "\r\n");

			ConfiguratorParameters = strBuilder.ToString();
		}

		/// <summary>
		/// Builds the step labels by type, with resource texts. Type 1 gives five export steps,
		/// plus a dump step when _UseDbImport is set. Type 2 adds archive, transfer and expand, for
		/// eight or nine steps. Type 3 has only those last three, and type 5 has password, ADX file
		/// and batch. The launch methods move through these by position, so adding or reordering an
		/// entry here must be mirrored there.
		/// </summary>
		public void CreateSteps()
		{
			var lstSteps = new List<string>();
			if (_typeConfig == CST_EXPORT_FOLDER || _typeConfig == CST_REMOTEIMPORT_OR_DUP_FOLDER)
			{
				string strMessPrefix = _txtHelper.GetText("titExportDossiers") + " " + _parameterFolderName + " : ";
				lstSteps.Add(strMessPrefix + _txtHelper.GetText("lblStepCreSVG"));
				lstSteps.Add(strMessPrefix + _txtHelper.GetText("lblStepGetTblLst"));
				lstSteps.Add(strMessPrefix + _txtHelper.GetText("lblStepExportTables"));
				lstSteps.Add(strMessPrefix + _txtHelper.GetText("lblStepExportSeq"));
				lstSteps.Add(strMessPrefix + _txtHelper.GetText("lblStepExportSrf"));
				if (_UseDbImport)
				{
					lstSteps.Add(strMessPrefix + _txtHelper.GetText("lblStepExportDB") + " (" + _adxSolutionSrc.ComponentDatabase?.Type + ")");
				}
			}

			if (_typeConfig == CST_REMOTEIMPORT_OR_DUP_FOLDER || _typeConfig == CST_IMPORT_FOLDER)
			{
				lstSteps.Add(_txtHelper.GetText("titExportDossiers") + " " + _parameterFolderName + " : " + _txtHelper.GetText("lblStepCreArch"));
				lstSteps.Add(_txtHelper.GetText("titExportDossiers") + " " + _parameterFolderName + " : " + _txtHelper.GetText("lblStepTranArch"));
				lstSteps.Add(_txtHelper.GetText("titImpDossiers") + " " + _parameterNewFolder + " : " + _txtHelper.GetText("lblStepExplArch"));
			}

			if (_typeConfig == CST_CHANGE_PASSWD_FOLDER)
			{
				lstSteps.Add(_txtHelper.GetText("lblStepDBPwd"));
				lstSteps.Add(_txtHelper.GetText("lblStepAdxFile"));
				lstSteps.Add(_txtHelper.GetText("lblStepAdxFileBatch"));
			}

			_lstStepText = lstSteps.ToArray();
			_lstStepState = new string[lstSteps.Count];
			for (int i = 0; i < lstSteps.Count; i++)
			{
				_lstStepState[i] = "wait";
			}
		}

		private bool SadfsqConnectSrc(ref ISadFsq psadfsqCli)
		{
			return SadfsqConnect(ref psadfsqCli, _adxSolutionSrc, false);
		}

		private bool SadfsqConnectDest(ref ISadFsq psadfsqCli)
		{
			return SadfsqConnect(ref psadfsqCli, _adxSolutionDest, true);
		}

		/// <summary>
		/// Returns true at once when the client already exists; that is how steps share one
		/// connection. The server name comes from the source runtime, or from the destination
		/// runtime when destination is true. A Connect reply other than OK clears the reference so
		/// a later call retries. An exception is logged with the server name and returns false, and
		/// a null solution or server returns false without trying.
		/// </summary>
		private bool SadfsqConnect(ref ISadFsq psadfsqCli, IAdxSolution padxSol, bool destination)
		{
			if (psadfsqCli != null)
			{
				return true;
			}

			string strServer = null;
			if (padxSol?.Server != null)
			{
				try
				{
					strServer = GetSrcRuntimeServerName();
					if (destination)
					{
						strServer = GetDestRuntimeServerName();
					}

					IServer cltServer = ServerProvider.GetServer(strServer, _cfgConfig);

					psadfsqCli = ClientBuilder.NewSadfsq(cltServer, _cfgConfig);

					if (psadfsqCli.Connect() != AdxServer.CST_RESPONSE_OK)
					{
						psadfsqCli = null;
						return false;
					}
				}
				catch (Exception ex)
				{
					_traceHelper.Error(_txtHelper.GetText("errCreateSadfq") + Config.LocalPlatformBr +
						strServer + Config.LocalPlatformBr + ex.Message);
					return false;
				}
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns OK when the file was already absent, or is absent after DelFile. Returns NOK
		/// when it still exists after a DelFile that reported OK, and DelFile's own code when the
		/// delete itself failed. The second existence check is what turns a reported but
		/// ineffective delete into NOK.
		/// </summary>
		public string SuperDeletefile(string pstrFile, ISadFsq psadfsqCli)
		{
			string strRet = psadfsqCli.IsFileExist(pstrFile);
			if (strRet == AdxServer.CST_RESPONSE_OK)
			{
				strRet = psadfsqCli.DelFile(pstrFile);
				if (strRet == AdxServer.CST_RESPONSE_OK)
				{
					strRet = psadfsqCli.IsFileExist(pstrFile);
					if (strRet == AdxServer.CST_RESPONSE_OK)
					{
						return AdxServer.CST_RESPONSE_NOK;
					}

					return AdxServer.CST_RESPONSE_OK;
				}

				return strRet;
			}

			return AdxServer.CST_RESPONSE_OK;
		}

		/// <summary>
		/// Lists the *.fde definitions and the *.viw definitions under &lt;folder&gt;/FIL on the
		/// source host. It does this by redirecting a directory listing into a temporary file and
		/// reading it back. A name present in both lists goes to plstTablesView; the rest go to
		/// tablesList. Both lists are appended to, not cleared, and names arrive upper-cased
		/// without extension.
		/// </summary>
		public string GetListTables(string folderPath, List<string> tablesList, List<string> plstTablesView)
		{
			var startTime = DateTime.Now;
			_traceHelper.Info(_txtHelper.GetText("msgBeginLstTbl"));

			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				string adxCmd;
				// The temporary name comes from a random int cut to at most eight digits. For
				// example, 1234567890 gives tablesList12345678.txt in the server's AdxDirTmp.
				string filepattern = Config.RANDOM_GENERATOR.Next().ToString();
				filepattern = "tablesList" + filepattern.Substring(0, Math.Min(filepattern.Length, 8)) + ".txt";
				string strRemoteFile = _sadfsqSolutionSrc.AdxDirTmp + _sadfsqSolutionSrc.PfSeparator + filepattern;
				// A leading slash marks a Unix path. The command changes into FIL so that ls
				// prints bare names; on Windows, dir /b prints bare names.
				if (folderPath.StartsWith("/"))
				{
					adxCmd = "cd \"" + folderPath + "/FIL\"" + "\n";
					adxCmd += "ls -1 *.fde > " + strRemoteFile;
				}
				else
				{
					adxCmd = "dir /b \"" + folderPath + "\"\\FIL\\*.fde > " + strRemoteFile;
				}
				_traceHelper.Info(_txtHelper.GetText("msgLaunchLstTbl") + " - " + folderPath);

				string strRet;
				string strResStdout, strResErr;
				strRet = _sadfsqSolutionSrc.RunCmd(adxCmd, out strResStdout, out strResErr);

				// Any text on stderr counts as a failure even when RunCmd reports OK.
				if (strRet != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(strResErr))
				{
					_traceHelper.Error(_txtHelper.GetText("errLaunchLstTbl") + " - " + folderPath
									   + _sadfsqSolutionSrc.PfSeparator + "FIL" + _sadfsqSolutionSrc.PfSeparator + "*.fde"
									   + Config.LocalPlatformBr + " " + strResErr
									   + Config.LocalPlatformBr + strRet);
					return "ko";
				}

				_traceHelper.Info(_txtHelper.GetText("msgGetLstTbl") + "");

				// filepattern is reused to receive the file content. The remote temporary file is
				// deleted before the read result is checked, so it is removed on both outcomes.
				strRet = _sadfsqSolutionSrc.ReadFile(strRemoteFile, out filepattern);
				_sadfsqSolutionSrc.DelFile(strRemoteFile);

				if (strRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Error(_txtHelper.GetText("errGetLstTbl") + " - " + strRemoteFile + Config.LocalPlatformBr + strRet);
					return "ko";
				}

				List<string> tablesContent = ExtractSqlTablesList(filepattern);

				if (folderPath.StartsWith("/"))
				{
					// This listing uses a full-path glob, so its lines carry directories.
					// ExtractFromList removes them before comparison.
					adxCmd = "ls -1 \"" + folderPath + "\"/FIL/*.viw > " + strRemoteFile;
				}
				else
				{
					adxCmd = "dir /b \"" + folderPath + "\"\\FIL\\*.viw > " + strRemoteFile;
				}

				_sadfsqSolutionSrc.DelFile(strRemoteFile);
				_traceHelper.Info(_txtHelper.GetText("msgLaunchLstViw") + " - " + folderPath);
				strRet = _sadfsqSolutionSrc.RunCmd(adxCmd, out strResStdout, out strResErr);

				_traceHelper.Info(_txtHelper.GetText("msgGetLstViw") + "");
				strRet = _sadfsqSolutionSrc.ReadFile(strRemoteFile, out filepattern);
				_sadfsqSolutionSrc.DelFile(strRemoteFile);

				if (strRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Error(_txtHelper.GetText("errGetLstViw") + " - " + strRemoteFile + Config.LocalPlatformBr + strRet);
					return "ko";
				}

				List<string> viewsContent = ExtractViewsTableList(filepattern);

				// Both lists were upper-cased by ExtractFromList, so ABC.fde and abc.viw still
				// match. ABC then goes to the view list and not to the table list.
				foreach (string item in tablesContent)
				{
					if (viewsContent.Contains(item))
					{
						plstTablesView.Add(item);
					}
					else
					{
						tablesList.Add(item);
					}
				}

				_traceHelper.Info(string.Format(_txtHelper.GetText("msgLstTblFound"), tablesContent.Count));
			}

			var duration = DateTime.Now.Subtract(startTime);
			_traceHelper.Info(_txtHelper.GetText("msgEndLstTbl") + "  (" + duration + ")");
			return "ok";
		}

		private List<string> ExtractSqlTablesList(string strFileLst)
		{
			return ExtractFromList(strFileLst, ".FDE");
		}

		private List<string> ExtractViewsTableList(string strFileLst)
		{
			return ExtractFromList(strFileLst, ".VIW");
		}

		/// <summary>
		/// Extract a name list from a list file
		/// </summary>
		/// <param name="strFileList"></param>
		/// <param name="filterExtention"></param>
		/// <returns></returns>
		private List<string> ExtractFromList(string strFileList, string filterExtention)
		{
			// Each line is trimmed and upper-cased, and kept only if it ends with filterExtention,
			// which callers pass in upper case. A kept line is cut after its last / or \ and
			// truncated at the extension. Example: "/u/DEMO/FIL/itmmaster.fde" with ".FDE" gives
			// ITMMASTER, and "readme.txt" is ignored. Reading ends when Peek returns -1 at the end
			// of the text.
			var arlContent = new List<string>();
			using (var reader = new StringReader(strFileList))
			{
				while (reader.Peek() > 1)
				{
					string line = reader.ReadLine().Trim().ToUpper();
					_traceHelper.Debug("Read line: " + line);
					if (line.EndsWith(filterExtention))
					{
						string content = null;
						if (line.IndexOf("/") > -1)
						{
							content = line.Substring(line.LastIndexOf("/") + 1);
						}
						else if (line.IndexOf("\\") > -1)
						{
							content = line.Substring(line.LastIndexOf("\\") + 1);
						}
						else
						{
							content = line;
						}

						content = content.Substring(0, content.IndexOf(filterExtention));
						arlContent.Add(content);
						_traceHelper.Debug("Add " + filterExtention + " " + content);
					}
					else
					{
						_traceHelper.Debug("Ignoring line " + line);
					}
				}
			}

			return arlContent;
		}

		/// <summary>
		/// Handles three cases on the source host. A missing folder gets mkdir. A present folder
		/// with deleteSvgFolder gets rm -rf or rmdir /S /Q followed by mkdir, sent as one command.
		/// A present folder without it gets nothing, and its files are kept. Example: existing
		/// /app/DEMO/SVG with deleteSvgFolder true runs "rm -rf /app/DEMO/SVG" then "mkdir
		/// /app/DEMO/SVG". A failed connection or any stderr output returns ko.
		/// </summary>
		public string CreateSVG(string svgFolderFullPath, bool deleteSvgFolder)
		{
			_traceHelper.Info(_txtHelper.GetText("msgBeginCreSVG"));
			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				string adxCmd = "", strRet;
				string strRetFind = _sadfsqSolutionSrc.IsFileExist(svgFolderFullPath);
				if (strRetFind == AdxServer.CST_RESPONSE_OK && deleteSvgFolder)
				{
					_traceHelper.Info($"Delete directory '{svgFolderFullPath}'");
					// Delete the content of the folder
					if (svgFolderFullPath.StartsWith("/"))
					{
						adxCmd = "rm -rf " + svgFolderFullPath + "\n";
					}
					else
					{
						adxCmd = "rmdir /S /Q " + svgFolderFullPath + "\r\n";
					}
				}
				else if (strRetFind == AdxServer.CST_RESPONSE_OK && !deleteSvgFolder)
				{
					_traceHelper.Info($"Directory '{svgFolderFullPath}' exists, NOT deleted.");
				}

				// adxCmd is still empty only in the keep-existing case, so this condition is false
				// exactly when the folder exists and is kept.
				if (strRetFind != AdxServer.CST_RESPONSE_OK || adxCmd != "")
				{
					adxCmd += "mkdir " + svgFolderFullPath;
					_traceHelper.Info(_txtHelper.GetText("msgCreFold") + " " + svgFolderFullPath + " - " + _sadfsqSolutionSrc.GetHostName());
					string resultStdOut, resultErr;
					strRet = _sadfsqSolutionSrc.RunCmd(adxCmd, out resultStdOut, out resultErr);

					if (strRet != AdxServer.CST_RESPONSE_OK || resultErr != "")
					{
						_traceHelper.Error(_txtHelper.GetText("errCreFold") + " - " + svgFolderFullPath + Config.LocalPlatformBr + resultErr + Config.LocalPlatformBr + strRet);
						return "ko";
					}
				}
			}
			else
			{
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgEndCreSVG"));
			return "ok";
		}

		/// <summary>
		/// Picks the extraction method from the source folder path. Unix folders use the PowerShell
		/// scripts only when the runtime is R095 or later and multi-threading is on; otherwise they
		/// use a generated shell script. Windows folders always use PowerShell. The chosen method's
		/// result is returned unchanged, and the elapsed time is logged.
		/// </summary>
		public string ExtractTables(string folderName, string folderPath, string folderPathSVG,
			List<string> plstTables, List<string> plstViews, bool pbSVGNoData, bool originalSize)
		{
			var startTime = DateTime.Now;
			_traceHelper.Info(_txtHelper.GetText("msgBeginExtractTables") + " - " + folderName
							  + " - " + _adxSolutionSrc?.ComponentDatabase.Type + " - "
							  + (_UseDbImport ? "Native dump mode" : "Standard SVG mode"));
			_traceHelper.Debug($"ExtractTables - FolderName: {folderName}  FolderPath: {folderPath}  SVG: {folderPathSVG}" +
							   $" Tables: {plstTables?.Count} Views: {plstViews?.Count}  Mode: {(_UseDbImport ? "Native dump mode" : "Standard SVG mode")}" +
							   $"   NoData: {pbSVGNoData}  OriginalSize: {originalSize}");

			string strRet;
			if (folderPath.StartsWith("/"))
			{
				if (new SolutionHelper(_adxSolutionSrc, GetSrcRuntimeComponent(), _cfgConfig).RuntimeSuperiorOrEqualsToR095() && MultiThreadsMode)
				{
					strRet = ExtractTablesPowerShell(folderName, folderPath, folderPathSVG, plstTables, plstViews, pbSVGNoData, originalSize);
				}
				else
				{
					strRet = ExtractTablesUnix(folderName, folderPath, folderPathSVG, plstTables, plstViews, pbSVGNoData, originalSize);
				}
			}
			else
			{
				strRet = ExtractTablesPowerShell(folderName, folderPath, folderPathSVG, plstTables, plstViews, pbSVGNoData, originalSize);
			}

			var duration = DateTime.Now.Subtract(startTime);
			_traceHelper.Info(_txtHelper.GetText("msgEndExtractTables") + "  (" + duration + ")");
			return strRet;
		}

		/// <summary>
		/// Builds one shell script that first sources the runtime .profile. For each table it
		/// deletes stale files of nine extensions from the SVG folder, copies the .cfg if present,
		/// and copies the .srf as .sr_ for CreateSrfLinuxAdxSrf to rewrite later. It then writes
		/// the data with valfil, or an empty .dat in no-data mode. Views get their .cfg, .fde, .srf
		/// and .viw copied as they are.
		/// </summary>
		private string ExtractTablesUnix(string folderName, string pstrFolderPath,
										 string pstrFolderPathSVG, List<string> plstTables, List<string> plstViews,
										 bool pbSVGNoData, bool originalSize)
		{
			_traceHelper.Info(_txtHelper.GetText("msgBeginExtractTables") + " - " + folderName + " - Unix - " + _adxSolutionSrc?.ComponentDatabase.Type);
			var strRet = "ok";
			var sb = new StringBuilder();
			string sep = ConfigCST.CST_UNIX_SEP;
			// valfil runs with -h when SolutionHelper.ValfilVerbose reports verbose output,
			// otherwise with -s.
			var isVerbose = SolutionHelper.ValfilVerbose();

			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				string strRuntimeDir = GetSrcRuntimePath();
				sb.Append(". " + strRuntimeDir + "/.profile\n");

				int nNbValfil = 0;
				foreach (string item in plstTables)
				{
					nNbValfil++;
					sb.Append("if [ -f " + pstrFolderPathSVG + sep + item + ".cfg ]\n then rm -f " + pstrFolderPathSVG + sep + item + ".cfg\n fi\n");
					sb.Append("if [ -f " + pstrFolderPathSVG + sep + item + ".dat ]\n then rm -f " + pstrFolderPathSVG + sep + item + ".dat\n fi\n");
					sb.Append("if [ -f " + pstrFolderPathSVG + sep + item + ".fde ]\n then rm -f " + pstrFolderPathSVG + sep + item + ".fde\n fi\n");
					sb.Append("if [ -f " + pstrFolderPathSVG + sep + item + ".ora ]\n then rm -f " + pstrFolderPathSVG + sep + item + ".ora\n fi\n");
					sb.Append("if [ -f " + pstrFolderPathSVG + sep + item + ".seq ]\n then rm -f " + pstrFolderPathSVG + sep + item + ".seq\n fi\n");
					sb.Append("if [ -f " + pstrFolderPathSVG + sep + item + ".srf ]\n then rm -f " + pstrFolderPathSVG + sep + item + ".srf\n fi\n");
					sb.Append("if [ -f " + pstrFolderPathSVG + sep + item + ".sr_ ]\n then rm -f " + pstrFolderPathSVG + sep + item + ".sr_\n fi\n");
					sb.Append("if [ -f " + pstrFolderPathSVG + sep + item + ".ss7 ]\n then rm -f " + pstrFolderPathSVG + sep + item + ".ss7\n fi\n");
					sb.Append("if [ -f " + pstrFolderPathSVG + sep + item + ".viw ]\n then rm -f " + pstrFolderPathSVG + sep + item + ".viw\n fi\n");

					// Copy cfg
					sb.Append("if [ -f " + pstrFolderPath + sep + "FIL" + sep + item + ".cfg ]\n then cp " + pstrFolderPath + sep + "FIL" + sep + item + ".cfg  " + pstrFolderPathSVG + sep + item + ".cfg " +
							  "\nfi\n");

					// Copy SRF
					sb.Append("cp " + pstrFolderPath + sep + "FIL" + sep + item + ".srf  " + pstrFolderPathSVG + sep + item + ".sr_\n");

					if (pbSVGNoData)
					{
						sb.Append("touch " + pstrFolderPathSVG + "/" + item + ".dat\n");
					}
					else
					{
						// Example for folder DEMO, table ABC and SVG /app/DEMO/SVG: "valfil -s -c
						// -t2 DEMO DEMO.ABC DEMO./app/DEMO/SVG/ABC".
						sb.Append("valfil " + (isVerbose ? "-h" : "-s") + " -c -t2 " + folderName + " "
							+ folderName + "." + item + " " + folderName + "." + pstrFolderPathSVG + "/" + item + "\n");
					}
				}

				foreach (string item in plstViews)
				{
					nNbValfil++;
					// Copy files cfg
					sb.Append("if [ -f " + pstrFolderPath + sep + "FIL" + sep + item + ".cfg ]\n then cp " + pstrFolderPath + sep + "FIL" + sep + item + ".cfg  " + pstrFolderPathSVG + sep + item + ".cfg\n fi\n");

					// Copy files fde
					sb.Append("cp " + pstrFolderPath + sep + "FIL" + sep + item + ".fde  " + pstrFolderPathSVG + sep + item + ".fde\n");

					// Copy files srf
					sb.Append("cp " + pstrFolderPath + sep + "FIL" + sep + item + ".srf  " + pstrFolderPathSVG + sep + item + ".srf\n");

					// Copy files viw
					sb.Append("cp " + pstrFolderPath + sep + "FIL" + sep + item + ".viw  " + pstrFolderPathSVG + sep + item + ".viw\n");
				}

				string valfilExecCmd = sb.ToString();
				_traceHelper.Info(
					$"Script generated, {plstTables.Count} table(s) - {plstViews.Count} view(s) - (LibAdm.ExtractTablesUnix)");

				_traceHelper.Info($"Executing script on " + _sadfsqSolutionSrc.GetHostName() + " to extract tables data");
				_sadfsqSolutionSrc.SetLongTimeout();
				string strExecRet = _sadfsqSolutionSrc.RunUnixCmd(valfilExecCmd, false, out string stdout, out string stderr);
				// The timeout is reset right after the run, so later calls on the shared client do
				// not inherit the long one.
				_sadfsqSolutionSrc.SetDefaultTimeout();
				// Non-empty stderr fails the step even when the return code is OK. A message about
				// sandbox management adds a hint to mark the SVG folder as writable in the
				// runtime's configRuntime.json.
				if (strExecRet != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(stderr))
				{
					_traceHelper.Error($"{_txtHelper.GetText("errExpTbl")}"
									   + $"{Config.LocalPlatformBr}{strExecRet}"
									   + $"{Config.LocalPlatformBr}{stderr}");

					// Output manual troubleshooting information
					if (!string.IsNullOrEmpty(stderr) && stderr.IndexOf("Sandbox management", StringComparison.InvariantCultureIgnoreCase) >= 0)
					{
						_traceHelper.Warning($"Please, make sure you set the folder '{pstrFolderPathSVG}' as 'Writable' in Json file "
											 + $"'{GetSrcRuntimePath()}\\cfg\\configRuntime.json', server {_sadfsqSolutionSrc.GetHostName()}");
					}

					return "ko";
				}
			}
			else
			{
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgEndExtractTablesUx"));
			return strRet;
		}

		/// <summary>
		/// Uploads script resources from the assembly into the SVG folder and runs them on the
		/// source host. In multi-thread mode it sends _common.ps1, _valfil.export.ps1 and the
		/// _valfilmanager.export.ps1 entry point; otherwise it sends only _valfilbat.export.ps1.
		/// Unix hosts run the script through RunPsCoreScriptFile after sourcing .profile, and
		/// Windows hosts through RunPsScriptFile. The table and view lists appear only as counts in
		/// the log.
		/// </summary>
		private string ExtractTablesPowerShell(string folderName, string folderPath, string folderPathSVG,
											   List<string> lstTables, List<string> plstViews, bool pbSVGNoData,
											   bool originalSize)
		{
			if (!SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				return "ko";
			}

			_traceHelper.Info(string.Format(_txtHelper.GetText("msgBeginExtractTablesWin"), folderName, folderPathSVG) + " - "
				+ _sadfsqSolutionSrc.Platform + " " + (MultiThreadsMode ? $"- multi-threading mode - {NumberOfThreads} thread(s)" : ""));

			string strSeparator = _sadfsqSolutionSrc.PfSeparator;
			string strResult, stdOut, stdErr, strScriptName;
			var solutionHelper = new SolutionHelper(_adxSolutionSrc, GetSrcRuntimeComponent(), _cfgConfig);

			if (MultiThreadsMode)
			{
				// Put file _common.ps1
				string strCommonPsFile = "_common.ps1";
				string valfilcommonscriptFile =
					folderPathSVG + strSeparator + strCommonPsFile;
				string valfilcommonscript = ParseHelper.ReadResource(
					typeof(ModuleSolution),
					"BeldeLix.Console.Solution.Configurators." + strCommonPsFile);
				var strPutfileRet = _sadfsqSolutionSrc.PutFile(valfilcommonscriptFile, valfilcommonscript);
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Error(_txtHelper.GetText("errPutFile") + " - " + valfilcommonscriptFile + Config.LocalPlatformBr + strPutfileRet);
					return "ko";
				}

				// Put file _valfil.export.ps1
				string strAdxValfilScriptUsageName = "_valfil.export.ps1";
				valfilcommonscriptFile =
					folderPathSVG + strSeparator + strAdxValfilScriptUsageName;
				valfilcommonscript = ParseHelper.ReadResource(
					typeof(ModuleSolution),
					"BeldeLix.Console.Solution.Configurators." + strAdxValfilScriptUsageName);
				strPutfileRet = _sadfsqSolutionSrc.PutFile(valfilcommonscriptFile, valfilcommonscript);
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Error(_txtHelper.GetText("errPutFile") + " - " + valfilcommonscriptFile + Config.LocalPlatformBr + strPutfileRet);
					return "ko";
				}

				// Put file _valfilmanager.export.ps1
				strScriptName = "_valfilmanager.export.ps1";
				string valfilscriptFile = folderPathSVG + strSeparator + strScriptName;

				string valfilscript = ParseHelper.ReadResource(
					typeof(ModuleSolution),
					"BeldeLix.Console.Solution.Configurators." + strScriptName);

				strPutfileRet = _sadfsqSolutionSrc.PutFile(valfilscriptFile, valfilscript);
				_traceHelper.Info("Script '" + valfilscriptFile + "', " + strAdxValfilScriptUsageName + ", " + strCommonPsFile + " generated.");
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Error(_txtHelper.GetText("errPutFile") + " - " + valfilscriptFile + Config.LocalPlatformBr + strPutfileRet);
					return "ko";
				}

				// Arguments are wrapped in single quotes for a Linux runtime and in double quotes
				// otherwise.
				string strCmdQuote = solutionHelper.IsLinuxRuntimePlatform() ? "'" : "\"";

				_traceHelper.Info($"Executing script '{valfilscriptFile}' on host "
								  + $"{_sadfsqSolutionSrc.GetHostName()}, {lstTables.Count} table(s) - {plstViews.Count} view(s)");
				string strRuntimeDir = GetSrcRuntimePath();
				_sadfsqSolutionSrc.SetLongTimeout();

				string strSourceDir = string.Empty;
				// -FolderRootDirectory is added only when the SVG path was given as absolute. With
				// a plain SVG name, the script gets no root-directory argument.
				if (!string.IsNullOrEmpty(_SVGAbsPath))
				{
					strSourceDir = " -FolderRootDirectory " + strCmdQuote + folderPath + strCmdQuote + " ";
				}

				// For SQL Server and Azure pool with native import, the bcp path, database, login,
				// password and instance string are appended here. In this multi-thread mode
				// ExportDatabaseDump then returns ok without a SQL Server dump of its own.
				if (_UseDbImport)
				{
					switch (_adxSolutionSrc.ComponentDatabase.Type?.ToUpper())
					{
						case "AZUREPOOL":
						case "SQLSERVER":
							string bcpPath = solutionHelper.GetBcpPath(_traceHelper);
							strSourceDir += " -BcpPath " + strCmdQuote + bcpPath + strCmdQuote + " ";
							strSourceDir += " -Database " + strCmdQuote + _adxSolutionSrc.ComponentDatabase.GetStringValue("database.lornetro.sqlbase") + strCmdQuote + " ";
							strSourceDir += " -DbLogin " + strCmdQuote + solutionHelper.GetSqlServerLogin() + strCmdQuote + " ";
							strSourceDir += " -DbPassword " + strCmdQuote + solutionHelper.GetSqlServerPassword() + strCmdQuote + " ";
							strSourceDir += " -DbConnectionStr " + strCmdQuote + solutionHelper.GetSqlInstanceString(false) + strCmdQuote + " ";
							break;
					}
				}

				if (NumberOfThreads > 0)
				{
					strSourceDir += string.Format(" -MaxThreads {0}", NumberOfThreads);
				}

				if (Config.GDEBUG)
				{
					strSourceDir += " -Debug ";
				}

				// UseDBImport is 1 only for native import on a non-Oracle database. Oracle with
				// _UseDbImport set still passes 0, and its dump is made later by
				// ExportDatabaseDump. -Async 1 is always passed.
				string strCommand = " -DbType " + strCmdQuote + _adxSolutionSrc.ComponentDatabase.Type + strCmdQuote +
							 "  -SVGDirectory " + strCmdQuote + folderPathSVG + strCmdQuote +
							 "  -FolderName " + strCmdQuote + folderName + strCmdQuote + " " +
							 $" -NoData {(pbSVGNoData ? 1 : 0)} " +
							 " -RuntimeDirectory " + strCmdQuote + strRuntimeDir + strCmdQuote + " " +
							 $" -UseDBImport {(_UseDbImport && _adxSolutionSrc.ComponentDatabase.Type?.ToUpper() != "ORACLE" ? 1 : 0)}" +
							 " -Async 1  " +
							 strSourceDir;

				if (_sadfsqSolutionSrc.Platform == "UNIX")
				{
					strResult = _sadfsqSolutionSrc.RunPsCoreScriptFile(valfilscriptFile ?? "", strCommand,
						". " + strRuntimeDir + "/.profile", out stdOut, out stdErr);
				}
				else
				{
					strResult = _sadfsqSolutionSrc.RunPsScriptFile(valfilscriptFile, strCommand, out stdOut, out stdErr);
				}
			}
			else
			{
				// Put file _valfilbat.export.ps1
				strScriptName = "_valfilbat.export.ps1";
				string valfilscriptFile = folderPathSVG + strSeparator + strScriptName;
				string valfilscript = ParseHelper.ReadResource(typeof(ModuleSolution), "BeldeLix.Console.Solution.Configurators." + strScriptName);
				strResult = _sadfsqSolutionSrc.PutFile(valfilscriptFile, valfilscript);
				_traceHelper.Info($"Script '{valfilscriptFile}' generated.");
				if (strResult != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Error(_txtHelper.GetText("errPutFile") + " - " + valfilscriptFile + Config.LocalPlatformBr + strResult);
					return "ko";
				}

				_traceHelper.Info($"Executing script '{valfilscriptFile}' on host "
								  + $"{_sadfsqSolutionSrc.GetHostName()}, {lstTables.Count} table(s) - {plstViews.Count} view(s)");
				string strRuntimeDir = GetSrcRuntimePath();
				_sadfsqSolutionSrc.SetLongTimeout();

				// The single-thread call passes the SVG directory, the no-data flag and the
				// runtime directory. For an absolute SVG path it also passes the root folder and
				// the folder name. None of the values is quoted.
				string strSourceDir = string.Empty;
				if (!string.IsNullOrEmpty(_SVGAbsPath))
				{
					strSourceDir = "-FolderRootDirectory " + folderPath + "  -FolderName " + folderName;
				}

				string strCmd = $" -SVGDirectory {folderPathSVG} -NoData {(pbSVGNoData ? 1 : 0)}" +
								$"  -RuntimeDirectory {strRuntimeDir}  {strSourceDir}";

				if (_sadfsqSolutionSrc.Platform == "UNIX")
				{
					strResult = _sadfsqSolutionSrc.RunPsCoreScriptFile(valfilscriptFile ?? "", strCmd,
						". " + strRuntimeDir + "/.profile", out stdOut, out stdErr);
				}
				else
				{
					strResult = _sadfsqSolutionSrc.RunPsScriptFile(valfilscriptFile, strCmd, out stdOut, out stdErr);
				}
			}

			// stderr is checked before the return code, so any error text fails the step even when
			// the result is OK.
			if (!string.IsNullOrEmpty(stdOut))
			{
				_traceHelper.Debug(stdOut + " (ExtractTablesPowerShell)");
			}

			if (!string.IsNullOrEmpty(stdErr))
			{
				_traceHelper.Error(stdErr + " (ExtractTablesPowerShell)");
				_traceHelper.Warning($"Command failed: {Config.LocalPlatformBr}{strScriptName} ");

				// Output manual troubleshooting information
				if (stdErr.IndexOf("Sandbox management", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					_traceHelper.Warning($"Please, make sure you set the folder '{folderPathSVG}' as 'Writable' in Json file "
										 + $"'{GetSrcRuntimePath()}\\cfg\\configRuntime.json', server {_sadfsqSolutionSrc.GetHostName()}");
				}

				return "ko";
			}

			if (strResult != AdxServer.CST_RESPONSE_OK)
			{
				_traceHelper.Error($"Error while executing {strScriptName}" + Config.LocalPlatformBr + strResult);
				return "ko";
			}

			_traceHelper.Info($"{strScriptName} execution done");

			return "ok";
		}

		/// <summary>
		/// Chooses a variant by SVG path prefix and database type: slash-prefixed paths use the
		/// Unix Oracle or Unix SQL Server variant, other paths the Windows ones. The type check is
		/// an exact match on ORACLE, so any other spelling takes the SQL Server variant.
		/// </summary>
		public string ExtractSequence(string folderName, string pstrDbAdminPass,
			string pstrFolderPathSVG, List<string> plstTables, List<string> plstViews, bool SVGNoData, bool useDbImp)
		{
			_traceHelper.Info(_txtHelper.GetText("msgBeginExtractSeq"));
			_traceHelper.Info($"{_txtHelper.GetText("msgExtractSeq")} - {folderName}");

			string strRet = null;
			if (pstrFolderPathSVG.StartsWith("/"))
			{
				if (_adxSolutionSrc.ComponentDatabase.Type == "ORACLE")
				{
					strRet = ExtractSequenceUnixOracle(folderName, pstrDbAdminPass, pstrFolderPathSVG, plstTables, plstViews, SVGNoData, useDbImp);
				}
				else
				{
					strRet = ExtractSequenceUnixSqlServer(folderName, pstrDbAdminPass, pstrFolderPathSVG, plstTables, plstViews, SVGNoData, useDbImp);
				}
			}
			else
			{
				if (_adxSolutionSrc.ComponentDatabase.Type == "ORACLE")
				{
					strRet = ExtractSequenceWin32Ora(folderName, pstrDbAdminPass, pstrFolderPathSVG, plstTables, plstViews, SVGNoData, useDbImp);
				}
				else
				{
					strRet = ExtractSequenceWin32Sql(folderName, pstrFolderPathSVG, plstTables, plstViews, SVGNoData, useDbImp);
				}
			}

			_traceHelper.Info(_txtHelper.GetText("msgEndExtractTables"));
			return strRet;
		}

		/// <summary>
		/// get the sequences of an Unix  Oracle database
		/// </summary>
		/// <param name="pstrFolder"></param>
		/// <param name="folderPathSVG"></param>
		/// <param name="plstTables"></param>
		/// <param name="plstViews"></param>
		public string ExtractSequenceUnixOracle(string pstrFolder, string dbAdminPass, string folderPathSVG, List<string> plstTables, List<string> plstViews, bool pbSVGNoData, bool pbUseDbImp)
		{
			// Generates a SQL*Plus script that handles each table that is not a view. For each
			// such table it spools one value into <svg>/<table>.seq: the next value of
			// <folder>.SEQ_<table>, or the constant 1 in no-data mode without native import. The
			// script is written locally in ASCII, copied into the remote AdxDirTmp, and run with
			// the Oracle system login after .profile is sourced. It is then deleted remotely.
			_traceHelper.Info(_txtHelper.GetText("msgBeginExtractSeq") + " - Unix / Oracle");
			var sep = "/";

			string strRet = "ok";
			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				var solutionHelper = new SolutionHelper(_adxSolutionSrc, GetSrcRuntimeComponent(), _cfgConfig);

				var sb = new StringBuilder();
				// These SQL*Plus settings leave only the selected value in each spool file. Echo,
				// page breaks, headings and feedback are off, and trailing spaces are trimmed.
				sb.Append("SET ECHO OFF NEWP 0 SPA 0 PAGES 0 FEED OFF HEAD OFF TRIMS ON").Append("\n");

				int nNbsql = 0;
				foreach (string file in plstTables)
				{
					nNbsql++;
					// if not a view we extract the sequence
					if (!plstViews.Contains(file))
					{
						sb.Append("\n");
						sb.Append("spool ").Append(folderPathSVG).Append("/").Append(file).Append(".seq").Append("\n");
						if (pbSVGNoData && !pbUseDbImp)
						{
							sb.Append("select to_char(1) from dual;").Append("\n");
						}
						else
						{
							// Example: folder DEMO, table ABC and SVG /app/SVG give "spool
							// /app/SVG/ABC.seq" followed by "select to_char(DEMO.SEQ_ABC.nextval)
							// from dual;".
							sb.Append("select to_char(" + pstrFolder + ".SEQ_").Append(file).Append(".nextval) from dual;").Append("\n");
						}

						sb.Append("spool off");
						sb.Append("\n");
					}
				}

				sb.Append("quit").Append("\n");

				string strScriptName = Config.RANDOM_GENERATOR.Next().ToString() + ".sql";
				string tempDir = ResourceHelper.GetTempDirectory(_cfgConfig);
				string strLocalScript = tempDir + Config.LocalPlatformSep + strScriptName;
				string strRemoteScript = _sadfsqSolutionSrc.AdxDirTmp + sep + strScriptName;

				File.AppendAllText(strLocalScript, sb.ToString(), Encoding.ASCII);

				_traceHelper.Info(string.Format("Sequence file {0} generated, {1} tables -  (LibAdm.ExtractSequenceUnixOracle)", strScriptName, nNbsql));

				string strRuntimeDir = GetSrcRuntimePath();

				var adxShellExecSqlPlus = new StringBuilder();
				adxShellExecSqlPlus.Append(". " + strRuntimeDir + "/.profile\n");
				adxShellExecSqlPlus.Append("sqlplus " + solutionHelper.GetOracleSystemLogin() + "/" + solutionHelper.GetOracleSystemPwd() + "  @" + strRemoteScript + "\n");
				string strExecSqlPlus = adxShellExecSqlPlus.ToString();

				// The copy is attempted only after the local file has been written. A failed copy
				// returns ko before sqlplus runs.
				string strPutfileRet = _sadfsqSolutionSrc.CopyFile(strLocalScript, strRemoteScript);

				if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Info(_txtHelper.GetText("errPutSqlSeqUx") + " - " + strPutfileRet);
					return "ko";
				}

				strPutfileRet = _sadfsqSolutionSrc.RunUnixCmd(strExecSqlPlus, false, out string resultStdOut, out string resultErr);
				_sadfsqSolutionSrc.DelFile(strRemoteScript);
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK || resultErr != "")
				{
					_traceHelper.Info(_txtHelper.GetText("errExecSqlSeqUx") + " - " + strPutfileRet + Config.LocalPlatformBr + resultErr);
					return "ko";
				}

				//check the execution
				var strFileSeq = folderPathSVG + sep + plstTables[0] + ".seq";
				strPutfileRet = _sadfsqSolutionSrc.IsFileExistUnix(strFileSeq);
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Info(_txtHelper.GetText("errExecSqlSeqUx") + " - "
							   + strPutfileRet + Config.LocalPlatformBr
							   + resultErr + Config.LocalPlatformBr + resultStdOut);
					return "ko";
				}
			}
			else
			{
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgEndExtractSeqUx"));
			return strRet;
		}

		/// <summary>
		/// get the sequences of an Unix database
		/// </summary>
		/// <param name="pstrFolder"></param>
		/// <param name="dbAdminPass"></param>
		/// <param name="folderPathSVG"></param>
		/// <param name="plstTables"></param>
		/// <param name="plstViews"></param>
		/// <returns></returns>
		public string ExtractSequenceUnixSqlServer(string pstrFolder, string dbAdminPass, string folderPathSVG, List<string> plstTables, List<string> plstViews, bool pbSVGNoData, bool useDbImp)
		{
			// Builds one shell command that runs sqlcmd once per table that is not a view. Each
			// call reads the next value of <folder>.SEQ_<table> and prints it without headers
			// (-h-1) into <svg>/<table>.seq. Afterwards the first .seq file must exist. An
			// "Error:" line in it produces a warning while the method still returns ok.
			_traceHelper.Info(_txtHelper.GetText("msgBeginExtractSeq") + " - Unix / SqlServer");
			var startTime = DateTime.Now;

			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				var solutionHelper = new SolutionHelper(_adxSolutionSrc, GetSrcRuntimeComponent(), _cfgConfig);

				string runtimePath = GetSrcRuntimePath();

				var shellCommand = new StringBuilder();
				shellCommand.Append(". " + runtimePath + "/.profile\n");
				int nNbValfil = 0;
				string strSqlCmd = solutionHelper.GetSqlCmdPath();
				string strDbInstanceName = solutionHelper.GetSqlInstanceString();
				string strDbBase = solutionHelper.GetDatabaseName();
				foreach (string item in plstTables)
				{
					//Launch for all the tables, not the views
					if (!plstViews.Contains(item))
					{
						shellCommand.Append("\"" + strSqlCmd + "\" ");
						shellCommand.Append(" -S " + strDbInstanceName + " ");
						// The admin password is decrypted straight into the command text. For that
						// reason LogCommandDebug is off only while the command runs, and the debug
						// copy below masks it.
						shellCommand.Append(" -d " + strDbBase + " -U " + solutionHelper.GetSqlServerLogin() + " -P \"" + AdxServer.DecryptPasswd(_DBAdminPasswd) + "\"");
						shellCommand.Append(" -h-1 -Q \"set nocount on; declare @myVar numeric(38,0); set @myVar=next value for " + pstrFolder + ".SEQ_" + item + "; PRINT RTRIM(CAST(@myVar AS varchar(20)));\"  -o ");
						shellCommand.Append(folderPathSVG + "/" + item + ".seq\n");
					}

					// The counter is incremented for views too, so the logged number equals the
					// size of plstTables.
					nNbValfil++;
				}

				_traceHelper.Info(string.Format("Sequence file stream generated, {0} tables -  (LibAdm.ExtractSequenceUnixSqlServer)", nNbValfil));

				string strValfilExecCmd = shellCommand.ToString();
				_sadfsqSolutionSrc.LogCommandDebug = false;
				string strPutfileRet = _sadfsqSolutionSrc.RunUnixCmd(strValfilExecCmd, false, out string resultStdOut, out string resultErr);
				_sadfsqSolutionSrc.LogCommandDebug = true;
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(resultErr))
				{
					_traceHelper.Debug("Error while executing command: \n" + strValfilExecCmd.Replace(AdxServer.DecryptPasswd(_DBAdminPasswd), "<hidden>"));
					_traceHelper.Info($"{_txtHelper.GetText("errExecSqlSeqWxs")} - {strPutfileRet}\r\n{resultErr}");
					return "ko";
				}

				//check the execution
				var strFileSeq = folderPathSVG + "/" + plstTables[0] + ".seq";
				strPutfileRet = _sadfsqSolutionSrc.IsFileExistUnix(strFileSeq);
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Info(_txtHelper.GetText("errExecSqlSeqUx") + " - " + strPutfileRet + " " + _sadfsqSolutionSrc.PfBreakRow
							   + " " + resultErr + _sadfsqSolutionSrc.PfBreakRow + resultStdOut);
					return "ko";
				}

				var adm = new AdxAdmFileHelper(_sadfsqSolutionSrc, _traceHelper);
				// AnalyzeLogsShowWarning scans only the first table's .seq file for the "Error:"
				// marker. A positive count adds a warning, but the step is still reported as ok.
				var alErrors = adm.AnalyzeLogsShowWarning(strFileSeq, new List<string>() { "Error:" }, 1);
				if (alErrors > 0)
				{
					_traceHelper.Warning("There are some errors in Sequences files. Please check the error(s) below ("
										 + strFileSeq + ")");
				}
			}
			else
			{
				return "ko";
			}

			var duration = DateTime.Now.Subtract(startTime);
			_traceHelper.Info(_txtHelper.GetText("msgEndExtractSeqUx") + "  (" + duration + ")");
			return "ok";
		}

		/// <summary>
		/// get the sequences of an Windows / Oracle Down
		/// </summary>
		/// <param name="folderName"></param>
		/// <param name="pstrDbAdminPass"></param>
		/// <param name="folderPathSVG"></param>
		/// <param name="plstTables"></param>
		/// <param name="plstViews"></param>
		/// <returns></returns>
		public string ExtractSequenceWin32Ora(string folderName,
			string pstrDbAdminPass, string folderPathSVG,
			List<string> plstTables, List<string> plstViews, bool pbSVGNoData, bool pbUseDbImp)
		{
			// Builds the same script as the Unix Oracle variant, with backslash paths. The
			// differences: the .sql file is copied into the SVG folder rather than AdxDirTmp,
			// env.bat is called first, and sqlplus runs with -L so a failed logon is not retried.
			// The first table's .seq file is then checked with IsFileExistDos.
			_traceHelper.Info(_txtHelper.GetText("msgBeginExtractSeq") + " - Windows / Oracle");
			var strRet = "ok";
			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				var solutionHelper = new SolutionHelper(_adxSolutionSrc, GetSrcRuntimeComponent(), _cfgConfig);

				var sb = new StringBuilder();
				sb.Append("SET ECHO OFF NEWP 0 SPA 0 PAGES 0 FEED OFF HEAD OFF TRIMS ON").Append("\n");

				foreach (string file in plstTables)
				{
					// if not a view we extract the sequence
					if (!plstViews.Contains(file))
					{
						sb.Append("\n");
						sb.Append("spool " + folderPathSVG + "\\" + file + ".seq").Append("\n");
						if (pbSVGNoData && !pbUseDbImp)
						{
							sb.Append("select to_char(1) from dual;").Append("\n");
						}
						else
						{
							sb.Append("select to_char(" + folderName + ".SEQ_" + file + ".nextval) from dual;").Append("\n");
						}

						sb.Append("spool off");
						sb.Append("\n");
					}
				}

				sb.Append("quit").Append("\n");

				string strScriptName = Config.RANDOM_GENERATOR.Next().ToString() + ".sql";
				string tempDir = ResourceHelper.GetTempDirectory(_cfgConfig);
				string strLocalScript = tempDir + Config.LocalPlatformSep + strScriptName;
				string strRemoteScript = folderPathSVG + _sadfsqSolutionSrc.PfSeparator + strScriptName;
				File.AppendAllText(strLocalScript, sb.ToString(), Encoding.ASCII);

				string strRuntimeDir = GetSrcRuntimePath();

				var adxShellExecSqlPlus = new StringBuilder();
				adxShellExecSqlPlus.Append("Call ").Append(strRuntimeDir).Append("\\bin\\env.bat").Append("\r\n");
				adxShellExecSqlPlus.Append("sqlplus -L " + solutionHelper.GetOracleSystemLogin() + "/" + solutionHelper.GetOracleSystemPwd() + " @" + strRemoteScript + "\r\n");
				string strExecSqlPlus = adxShellExecSqlPlus.ToString();

				string strPutfileRet = _sadfsqSolutionSrc.CopyFile(strLocalScript, strRemoteScript);
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Info(_txtHelper.GetText("errPutSqlSeqWxo") + " - " + strPutfileRet);
					return "ko";
				}

				strPutfileRet = _sadfsqSolutionSrc.RunDosCmd(strExecSqlPlus, out string resultStdOut, out string resultErr);
				_sadfsqSolutionSrc.DelFile(strRemoteScript);
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK || resultErr != "")
				{
					_traceHelper.Info(_txtHelper.GetText("errExecSqlSeqWxo") + " - " + strPutfileRet + Config.LocalPlatformBr + resultErr);
					return "ko";
				}

				//check the execution
				var strFileSeq = folderPathSVG + _sadfsqSolutionSrc.PfSeparator + plstTables[0] + ".seq";
				strPutfileRet = _sadfsqSolutionSrc.IsFileExistDos(strFileSeq);
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Info(_txtHelper.GetText("errExecSqlSeqWxo") + " - " + strPutfileRet + "\r\n" + resultErr + "\r\n" + resultStdOut);
					return "ko";
				}
			}
			else
			{
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgEndExtractSeqWxo"));
			return strRet;
		}

		/// <summary>
		/// get the sequences of an Windows / SqlServer Down
		/// </summary>
		/// <param name="folderName"></param>
		/// <param name="folderPathSVG"></param>
		/// <param name="plstTables"></param>
		/// <param name="plstViews"></param>
		/// <returns></returns>
		public string ExtractSequenceWin32Sql(string folderName, string folderPathSVG,
									 List<string> plstTables, List<string> plstViews, bool pbSVGNoData, bool pbUseDbImp)
		{
			// Writes a batch script. In no-data mode without native import, each .seq file simply
			// receives 1 through echo; otherwise sqlcmd or osql runs once per table that is not a
			// view. With sqlcmd available, the instance string is passed with -S; without it,
			// %DATASOURCE% and -n are used. The database name always comes from the %SQLS7_SID%
			// variable.
			var startTime = DateTime.Now;
			_traceHelper.Info(_txtHelper.GetText("msgBeginExtractSeq") + " - Windows / SqlServer  - " + GetSrcRuntimeServerName());
			string sep = "\\";

			string strRet = "ok";
			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				var solutionHelper = new SolutionHelper(_adxSolutionSrc, GetSrcRuntimeComponent(), _cfgConfig);

				string runtimeDir = GetSrcRuntimePath();

				var sb = new StringBuilder();
				sb.Append("Call " + runtimeDir + sep + "bin" + sep + "env.bat\r\n");

				int nNbValfil = 0;
				string strSqlCmd = solutionHelper.GetSqlCmdPath();
				string strDbInstanceName = solutionHelper.GetSqlInstanceString();
				bool hasSqlCmd = solutionHelper.HasSqlCmd();

				System.Version version = solutionHelper.GetDataBaseServerVersion();

				foreach (string file in plstTables)
				{
					//Launch for all the tables, not the views
					if (!plstViews.Contains(file))
					{
						sb.Append("\r\n");
						if (pbSVGNoData && !pbUseDbImp)
						{
							sb.Append("echo 1 > " + folderPathSVG + sep + file + ".seq\n");
						}
						else
						{
							int major = version.Major;
							// GetSqlCmdPath yields a path without extension, and .exe is appended
							// here.
							sb.Append("\"" + strSqlCmd + ".exe\" ");
							if (hasSqlCmd)
							{
								sb.Append(" -S " + strDbInstanceName + " ");
							}
							else
							{
								sb.Append(" -D %DATASOURCE% -n ");
							}
							sb.Append(" -d %SQLS7_SID% -U " + solutionHelper.GetSqlServerLogin() + " -P \"" + AdxServer.DecryptPasswd(_DBAdminPasswd) + "\"");
							sb.Append(" -h-1 -Q \"set nocount on; declare @myVar numeric(38,0); set @myVar=next value for " + folderName + ".SEQ_" + file + "; PRINT RTRIM(CAST(@myVar AS varchar(20)));\"  -o ");
							sb.Append(folderPathSVG + sep + file + ".seq\n");
						}

						sb.Append("\r\n");
					}

					nNbValfil++;
				}

				_traceHelper.Info(string.Format("Sequence file stream generated, {0} tables -  (LibAdm.ExtractSequenceWin32Sql)", nNbValfil));

				string strValfilExecCmd = sb.ToString();
				_sadfsqSolutionSrc.LogCommandDebug = false;
				string strPutfileRet = _sadfsqSolutionSrc.RunDosCmd(strValfilExecCmd, out string resultStdOut, out string resultErr);
				_sadfsqSolutionSrc.LogCommandDebug = true;
				if (Config.GDEBUG)
				{
					_traceHelper.Debug("Command:\n" + strValfilExecCmd.Replace(AdxServer.DecryptPasswd(_DBAdminPasswd), "<hidden>"));
				}

				var adm = new AdxAdmFileHelper(_sadfsqSolutionSrc, _traceHelper);
				// On failure the password-masked command is logged as a warning, shortened by
				// Excerpt. When GDEBUG is set, the full masked text also goes to debug output.
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK || resultErr != "")
				{
					string strWarning = "Error while executing command: " + strValfilExecCmd.Replace(AdxServer.DecryptPasswd(_DBAdminPasswd), "<hidden>");
					if (Config.GDEBUG)
					{
						_traceHelper.Debug(strWarning);
					}
					_traceHelper.Warning(adm.Excerpt(strWarning));
					_traceHelper.Info(_txtHelper.GetText("errExecSqlSeqWxs") + " - " + strPutfileRet + Config.LocalPlatformBr + resultErr);
					return "ko";
				}

				//check the execution
				var strFileSeq = folderPathSVG + sep + plstTables[0] + ".seq";
				strPutfileRet = _sadfsqSolutionSrc.IsFileExistDos(strFileSeq);
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Info(_txtHelper.GetText("errExecSqlSeqWxs") + " - " + strPutfileRet + Config.LocalPlatformBr + resultErr + Config.LocalPlatformBr + resultStdOut);
					return "ko";
				}

				// Search for errors in the sequence file
				var alErrors = adm.AnalyzeLogsShowWarning(strFileSeq, new List<string>() { "Error:" }, 1);
				if (alErrors > 0)
				{
					_traceHelper.Warning("There are some errors in Sequences files. Please check the error(s) below ("
										 + strFileSeq + ")");
				}
			}
			else
			{
				return "ko";
			}

			var duration = DateTime.Now.Subtract(startTime);
			_traceHelper.Info($"{_txtHelper.GetText("msgEndExtractSeqWxs")}  ({duration})");

			return strRet;
		}

		/// <summary>
		/// Unix hosts with an R095+ runtime and all Windows hosts use the PowerShell script; older
		/// Unix runtimes rewrite the .sr_ files with awk. Platform is read from _sadfsqSolutionSrc
		/// without connecting, so an earlier step, such as CreateSVG in Launch, must already have
		/// opened the source client. On failure the callee's code is returned unchanged and may be
		/// ko or a client response.
		/// </summary>
		public string CreateSrf(string folderName, string SVGFolderName, string pstrFolderPathSVG,
			List<string> plstTables, List<string> plstViews, bool SVGNoData)
		{
			string strRet = "ko";
			var startTime = DateTime.Now;
			_traceHelper.Info(_txtHelper.GetText("msgBeginCreateSrf"));
			_traceHelper.Info(_txtHelper.GetText("msgCreateSrf") + " - " + pstrFolderPathSVG);

			if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
			{
				if (new SolutionHelper(_adxSolutionSrc, GetSrcRuntimeComponent(), _cfgConfig).RuntimeSuperiorOrEqualsToR095())
				{
					strRet = CreateSrfPowerShell(folderName, pstrFolderPathSVG, SVGNoData);
				}
				else
				{
					strRet = CreateSrfLinuxAdxSrf(folderName, SVGFolderName, pstrFolderPathSVG, plstTables, plstViews, SVGNoData);
				}
			}
			else
			{
				strRet = CreateSrfPowerShell(folderName, pstrFolderPathSVG, SVGNoData);
			}

			if (strRet != AdxServer.CST_RESPONSE_OK)
			{
				return strRet;
			}

			var duration = DateTime.Now.Subtract(startTime);
			_traceHelper.Info($"{_txtHelper.GetText("msgEndCreateSrf")}  ({duration})");

			return "ok";
		}

		/// <summary>
		/// Uploads _adxcreatesrf.ps1, _common.ps1 and the _adxcreatesrfvalfil.export.ps1 entry
		/// point into the SVG folder. It then runs the entry point with the SVG directory, no-data
		/// flag and runtime directory. For an absolute SVG path, the folder root is rebuilt as
		/// ConfigPath followed by the folder name. Any stderr is logged but does not change the
		/// returned code.
		/// </summary>
		private string CreateSrfPowerShell(string folderName, string folderPathSVG, bool SVGNoData)
		{
			string strSeparator = _sadfsqSolutionSrc.PfSeparator;
			string strFileName = "_adxcreatesrf.ps1";
			string srfIcontent = folderPathSVG + strSeparator + strFileName;
			string srfconts = ParseHelper.ReadResource(
				typeof(ModuleSolution),
				"BeldeLix.Console.Solution.Configurators." + strFileName);

			var strRet = _sadfsqSolutionSrc.PutFile(srfIcontent, srfconts);
			if (strRet != AdxServer.CST_RESPONSE_OK)
			{
				_traceHelper.Error("Could Not put file " + srfIcontent + " (CreateSrfPowerShell)");
				return strRet;
			}

			string strCommonPsFile = "_common.ps1";
			var valfilcommonscriptFile = folderPathSVG + strSeparator + strCommonPsFile;
			var valfilcommonscript = ParseHelper.ReadResource(
				typeof(ModuleSolution),
				"BeldeLix.Console.Solution.Configurators." + strCommonPsFile);

			strRet = _sadfsqSolutionSrc.PutFile(valfilcommonscriptFile, valfilcommonscript);
			if (strRet != AdxServer.CST_RESPONSE_OK)
			{
				_traceHelper.Error("Could Not put file " + srfIcontent + " (CreateSrfPowerShell)");
				return strRet;
			}

			string strValfilScriptName = "_adxcreatesrfvalfil.export.ps1";
			string valfilscriptFile = folderPathSVG + strSeparator + strValfilScriptName;
			string valfilscript = ParseHelper.ReadResource(
				typeof(ModuleSolution),
				"BeldeLix.Console.Solution.Configurators." + strValfilScriptName);

			strRet = _sadfsqSolutionSrc.PutFile(valfilscriptFile, valfilscript);
			if (strRet != AdxServer.CST_RESPONSE_OK)
			{
				_traceHelper.Error("Could Not put file " + srfIcontent + " (CreateSrfPowerShell)");
				return strRet;
			}

			string strRuntimeDir = GetSrcRuntimePath();
			_sadfsqSolutionSrc.SetLongTimeout();

			string strSourceDir = string.Empty;
			if (!string.IsNullOrEmpty(_SVGAbsPath))
			{
				string additionalPath = _adxSolutionSrc.ConfigPath + _sadfsqSolutionSrc.PfSeparator + folderName;
				strSourceDir = "-FolderRootDirectory " + additionalPath + "  -FolderName " + folderName;
			}

			_traceHelper.Info("Executing script " + valfilscriptFile + " on host " + _sadfsqSolutionSrc.GetHostName());
			string strCommand = $" -SVGDirectory {folderPathSVG} -NoData {(SVGNoData ? 1 : 0)}" +
								$"  -RuntimeDirectory {strRuntimeDir}  {strSourceDir}";

			string stdOut, stdErr;
			if (_sadfsqSolutionSrc.Platform == "UNIX")
			{
				strRet = _sadfsqSolutionSrc.RunPsCoreScriptFile(valfilscriptFile, strCommand, ". " + strRuntimeDir + "/.profile",
					out stdOut, out stdErr);
			}
			else
			{
				strRet = _sadfsqSolutionSrc.RunPsScriptFile(valfilscriptFile, strCommand, out stdOut, out stdErr);
			}

			if (Config.GDEBUG && !string.IsNullOrEmpty(stdOut))
			{
				_traceHelper.Debug(stdOut + " (CreateSrfPowerShell)");
			}

			if (!string.IsNullOrEmpty(stdErr))
			{
				_traceHelper.Error(stdErr + " (CreateSrfPowerShell)");
			}

			return strRet;
		}

		private string CreateSrfLinuxAdxSrf(string pstrFolder, string folderSvg, string pstrFolderPathSVG,
											List<string> plstTables, List<string> plstViews, bool SVGNoData)
		{
			var sb = new StringBuilder();
			string sep = "/";
			string awkExecuteable = "awk";
			string strSep = "\n";
			if (!SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				return "ko";
			}

			string strRuntimeDir = GetSrcRuntimePath();
			char quote = '"';
			var valfilVerbose = SolutionHelper.ValfilVerbose();

			sb.Append(". ").Append(strRuntimeDir).Append("/.profile").Append(strSep);

			foreach (string file in plstTables)
			{
				if (plstViews != null && !plstViews.Contains(file))
				{
					string tmpFilename = pstrFolderPathSVG + sep + file + ".sr_";
					string strSrfFilename = pstrFolderPathSVG + sep + file + ".srf";

					// Looking for SVG size. Default: 1K
					ulong svgFileSize = 0;
					string fileSize = "1K";
					_sadfsqSolutionSrc.GetFileSize(pstrFolderPathSVG + sep + file + ".dat", out svgFileSize);
					if (svgFileSize > 0)
					{
						if (svgFileSize > 10485760)
						{
							if (svgFileSize >= 2147483648)
							{
								svgFileSize = 2047;
							}
							else
							{
								svgFileSize = (ulong)Math.Ceiling(svgFileSize / 1048576.0);
							}

							fileSize = svgFileSize + "M";
						}
						else
						{
							svgFileSize = (ulong)Math.Ceiling(svgFileSize / 1024.0);
							fileSize = svgFileSize + "K";
						}
					}

					sb.Append(strSep);

					// Updating SRF nb line and size
					var srfCommand = "";

					string nbLine = "2";
					srfCommand +=
						  awkExecuteable + " " + quote + "/AdxFJ/ {print FILENAME >> (FILENAME \\\".v130\\\");}{ if (NR == 4 ) { print \\\"" + nbLine + "\\t" + fileSize + "\\t\\t\\\" ;} else print \\$0 }" + quote + " " +
						  tmpFilename + " > " + strSrfFilename + strSep;
					sb.Append(srfCommand);
					sb.Append(strSep);

					// In no-data mode, valfil -n runs on the table after its .srf is written, with
					// the same -h or -s choice as in ExtractTablesUnix.
					if (SVGNoData)
					{
						sb.Append("valfil " + (valfilVerbose ? "-h" : "-s") + " -n " + pstrFolder + " " + pstrFolder + "." + pstrFolderPathSVG + sep + file + strSep);
					}

					sb.Append("rm -f " + tmpFilename + strSep);
					sb.Append(strSep);
				}
			}

			string strBuildingSRFs = sb.ToString();
			string resultStdOut, resultErr;
			// A single RunCmd processes every table. Any stderr output fails the whole step with
			// the errPutSrfAwk message.
			if (_sadfsqSolutionSrc.RunCmd(strBuildingSRFs, out resultStdOut, out resultErr) != AdxServer.CST_RESPONSE_OK
				|| resultErr != "")
			{
				_traceHelper.Error(_txtHelper.GetText("errPutSrfAwk"));
				return "ko";
			}
			return AdxServer.CST_RESPONSE_OK;
		}

		/// <summary>
		/// Dispatches on the upper-cased database type. Oracle tries exp first. If that fails,
		/// expdp is retried when either the source database shares its server with the source
		/// runtime or the destination database shares its server with the destination main runtime.
		/// SQL Server and Azure pool use bcp unless multi-thread mode already handed the dump to
		/// the PowerShell script. Unknown types return NOK.
		/// </summary>
		public string ExportDatabaseDump(string folderName, string dbAdminPass,
			string folderPathSVG, List<string> tablesList, List<string> viewsList, bool SVGNoData, bool useNativeDbImport)
		{
			_traceHelper.Info(_txtHelper.GetText("msgBeginExpDBase"));
			_traceHelper.Info(_txtHelper.GetText("msgExpDBase") + " - " + folderName + (useNativeDbImport ? "  (" + _adxSolutionSrc.ComponentDatabase.Type + " Native dump mode)" : " (Standard SVG mode)"));

			string strRet;
			switch (_adxSolutionSrc.ComponentDatabase.Type?.ToUpper())
			{
				case "ORACLE":
					strRet = ExpDBaseOracle(folderName, folderPathSVG, tablesList, viewsList, SVGNoData, true);

					if (strRet != "ok"
						&& (_adxSolutionSrc.ComponentDatabase.ServerName.Equals(GetSrcRuntimeServerName())
							|| _adxSolutionDest.ComponentDatabase.ServerName.Equals(_adxSolutionDest.DefaultMainRuntimeComponent.ServerName)))
					{
						_traceHelper.Info("Try to export data with 'expdp' tool from " + _sadfsqSolutionSrc.GetHostName() + " ... ");
						strRet = ExpDBaseOracle(folderName, folderPathSVG, tablesList, viewsList, SVGNoData, false);
					}

					break;
				case "AZUREPOOL":
				case "SQLSERVER":
					if (MultiThreadsMode)
					{
						return "ok";
					}

					strRet = ExportDatabaseSqlServerBcp(folderName, dbAdminPass, folderPathSVG, tablesList, viewsList, SVGNoData);
					break;
				default:
					_traceHelper.Error("Unknown database type  " + _adxSolutionSrc.ComponentDatabase.Type + ". (LibAdm.ExportDatabase)");
					return AdxServer.CST_RESPONSE_NOK;
			}

			return strRet;
		}

		/// <summary>
		/// Prepares the runtime environment: .profile on Unix, or env.bat with CRLF line ends and
		/// backslashes on Windows. It then builds the exp or expdp command through SetExpCommand or
		/// SetExpDpCommand and runs it under the long timeout. Success is confirmed by the dump
		/// file's existence. A true nTierRemoteRUntime selects exp.
		/// </summary>
		private string ExpDBaseOracle(string folderName, string folderPathSVG, List<string> tablesList,
									  List<string> viewsList, bool pbSVGNoData, bool nTierRemoteRUntime)
		{
			var startTime = DateTime.Now;
			_traceHelper.Info(_txtHelper.GetText("msgBeginExpDBaseOra"));

			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				string result, resultStdOut, resultErr;

				string adxCommand;
				string adxPlatformSeparator = "/";
				string platformBr = "\n";

				string strRuntimeDir = GetSrcRuntimePath();
				if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
				{
					adxCommand = ". " + strRuntimeDir + "/.profile" + platformBr;
				}
				else
				{
					platformBr = "\r\n";
					adxPlatformSeparator = "\\";
					adxCommand = "Call " + strRuntimeDir + "\\bin\\env.bat" + platformBr;
				}

				var solutionHelperSrc = new SolutionHelper(_adxSolutionSrc, GetSrcRuntimeComponent(), _cfgConfig);
				var solutionHelperDest = new SolutionHelper(_adxSolutionDest, DestXmlRuntimeComponant, _cfgConfig);

				System.Version dbVersionAdxSolutionSrc = solutionHelperSrc.GetDataBaseServerVersion();

				string dumpOuputFilename, utiliyCmd;
				if (nTierRemoteRUntime)
				{
					adxCommand = SetExpCommand(folderName, folderPathSVG,
											   adxCommand, adxPlatformSeparator, platformBr, solutionHelperSrc,
											   dbVersionAdxSolutionSrc,
											   out dumpOuputFilename, out utiliyCmd);
				}
				else
				{
					adxCommand = SetExpDpCommand(folderName, folderPathSVG,
											   adxCommand, adxPlatformSeparator, platformBr, solutionHelperSrc,
											   solutionHelperDest, dbVersionAdxSolutionSrc,
											   out dumpOuputFilename, out utiliyCmd);
				}

				_traceHelper.Info($"Launching tool '{utiliyCmd}' from " + _sadfsqSolutionSrc.GetHostName()
								  + " to export dump file "
								  + dumpOuputFilename + " ... ");
				_sadfsqSolutionSrc.SetLongTimeout();

				// Execute the command
				result = _sadfsqSolutionSrc.RunCmd(adxCommand, out resultStdOut, out resultErr);
				if (result != AdxServer.CST_RESPONSE_OK // Oracle export returns 77 even when succeded
				    && resultErr?.IndexOf("Export terminated successfully") >= 0)
				{
					result = AdxServer.CST_RESPONSE_OK;
				}

				_sadfsqSolutionSrc.SetDefaultTimeout();
				// A non-OK result returns ko only when stderr holds text. With an empty stderr,
				// execution continues, and the dump-file check below decides the outcome.
				if (result != AdxServer.CST_RESPONSE_OK)
				{
					if (!string.IsNullOrEmpty(resultErr?.Trim()))
					{
						_traceHelper.Error($"Error while running '{utiliyCmd}'. {Config.LocalPlatformBr}{resultStdOut} {Config.LocalPlatformBr} {resultErr}");
						if (resultErr?.IndexOf("is not recognized as an internal or external command") >= 0
						    || resultErr?.IndexOf("command not found") >= 0)    // Windows or Linux
						{
							_traceHelper.Warning($"Oracle tool '{utiliyCmd}' doesn't seem to be installed on "
												 + $"your host '{GetSrcRuntimeServerName()}'.{Config.LocalPlatformBr}"
												 + $"Please, prefer using the ‘exp/imp/expdp/impdp’ tools from Oracle fat and full Client than using tools provided by Oracle InstantClient. {Config.LocalPlatformBr}To check 'Oracle InstantClient', and PATH variable. {Config.LocalPlatformBr}please enter the command '{(_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX ? "whereis" : "where")} {utiliyCmd}'. {Config.LocalPlatformBr}");
						}

						return "ko";
					}
				}

				_traceHelper.Info($"{utiliyCmd} executed");
				// A .pdmp file comes from expdp. On Unix it is written into SVG/TEMP, the location
				// of the directory object created by SetExpDpCommand. It is copied up into the SVG
				// folder, given mode 664, and TEMP is removed.
				if (dumpOuputFilename.EndsWith(".pdmp"))
				{
					if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
					{
						_sadfsqSolutionSrc.RunCmd("cp " + folderPathSVG + "/TEMP/" + folderName + ".pdmp "
							+ folderPathSVG + "\n"
							+ "chmod 664 " + folderPathSVG + "/" + folderName + ".pdmp \n"
							+ "rm -rf " + folderPathSVG + "/TEMP", out resultStdOut, out resultErr);
					}
					else
					{
						adxCommand = folderPathSVG.Substring(0, 2) + "\r\n";
						adxCommand += "cd " + folderPathSVG + "\r\n";
						adxCommand += "ren " + folderName + ".pdmp " + folderName + ".pdmp";
						_sadfsqSolutionSrc.RunCmd(adxCommand, out resultStdOut, out resultErr);
					}
				}

				result = _sadfsqSolutionSrc.IsFileExist(dumpOuputFilename);
				if (result != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Warning(_txtHelper.GetText("errExpDBaseSql") + Config.LocalPlatformBr + result + Config.LocalPlatformBr + resultErr + Config.LocalPlatformBr + resultStdOut);
					// The logged command has the decrypted password replaced by <hidden>. It can
					// be run by hand on the named host to reproduce the failure.
					_traceHelper.Warning("Launch the command on host " + GetSrcRuntimeServerName() + " : " + Config.LocalPlatformBr + adxCommand.Replace(AdxServer.DecryptPasswd(_DBAdminPasswd), "<hidden>"));
					// ERR_NO_REPLY or a timeout message adds the current long timeout in
					// milliseconds and in minutes. For example, 3600000 ms is shown as 60 min.
					if (result == "ERR_NO_REPLY" || resultErr?.IndexOf("is equal or longer than the timeout value") >= 0)
					{
						_traceHelper.Warning($"The current value for long timeout is {_sadfsqSolutionSrc.GetLongTimeout()} ms" +
											 $" ({_sadfsqSolutionSrc.GetLongTimeout() / 1000 / 60} min)."
											 + $" You could increase the value to avoid this error.");
					}

					return "ko";
				}

				_traceHelper.Info($"Dump done with {utiliyCmd} : {dumpOuputFilename}");
				_traceHelper.Info(resultStdOut);
				_traceHelper.Info(resultErr);
				_traceHelper.Info($"Dump file : {dumpOuputFilename}");
			}
			else
			{
				return "ko";
			}

			var duration = DateTime.Now.Subtract(startTime);
			_traceHelper.Info(_txtHelper.GetText("msgEndExpDBaseOra") + "  (" + duration + ")");
			return "ok";
		}

		/// <summary>
		/// Creates an Oracle directory object named &lt;folder&gt;_&lt;SVG name&gt;, pointing at
		/// SVG/TEMP on Unix or at the SVG folder on Windows. On Unix, TEMP is created first with
		/// o+w and setgid. The directory object is made by running a temporary dirsql.sql through
		/// sqlplus, which is deleted afterwards. The expdp command for the folder's schema is then
		/// appended. When the runtime XML forces a dblink and both homes are known, ORACLE_HOME and
		/// PATH are overridden first.
		/// </summary>
		private string SetExpDpCommand(string folderName, string folderPathSVG, string strCommand, string adxPlatformSeparator,
						string platformBr, SolutionHelper solutionHelperSrc, SolutionHelper solutionHelperDest, Version dbVersionAdxSolutionSrc,
						 out string dumpFile, out string utilityName)
		{
			// Override Oracle Home of server if old runtime so that expdp == exp
			string OraHome2Use = _adxSolutionDest.ComponentDatabase.GetStringValue("database.software.dbhome");
			string runtimeDbHome = DestXmlRuntimeComponant?.SelectSingleNode("/module/runtime.odbc.dbhome")?.InnerText;
			string forceDblink = DestXmlRuntimeComponant?.SelectSingleNode("/module/runtime.odbc.forcedblink")?.InnerText;
			if (!string.IsNullOrEmpty(forceDblink) && forceDblink.Equals("true", StringComparison.InvariantCultureIgnoreCase)
				&& !string.IsNullOrEmpty(runtimeDbHome) && !string.IsNullOrEmpty(OraHome2Use))
			{
				_traceHelper.Debug("Override ORACLE_HOME=" + OraHome2Use + " to launch expdp in the same version.");

				if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
				{
					strCommand += "export ORACLE_HOME=" + OraHome2Use + platformBr;
					strCommand += "export PATH=" + OraHome2Use + "/bin:$PATH" + platformBr;
				}
				else
				{
					strCommand += "set ORACLE_HOME=" + OraHome2Use + platformBr;
					strCommand += "set PATH=" + OraHome2Use + "\\bin;%PATH%" + platformBr;
				}
			}

			utilityName = "expdp";
			_traceHelper.Info($"Use '{utilityName}' Oracle utility to build the dump "
							  + $"(Local Oracle database {dbVersionAdxSolutionSrc})");
			string filename = folderName + "_" + _parameterSVGFolder;
			string strDbExecResult, strDbExecError;
			if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
			{
				_sadfsqSolutionSrc.RunCmd(strCommand + "mkdir " + folderPathSVG + "/TEMP" + "\nchmod o+w " + folderPathSVG + "/TEMP" + "\nchmod g+s " + folderPathSVG + "/TEMP" + "\n", out _, out _);
				_sadfsqSolutionSrc.PutFile(_sadfsqSolutionSrc.AdxDirTmp + adxPlatformSeparator
						+ "dirsql.sql", "create directory " + filename + " as '" + folderPathSVG
										+ "/TEMP';\r\nexit;");
			}
			else
			{
				_sadfsqSolutionSrc.PutFile(_sadfsqSolutionSrc.AdxDirTmp + adxPlatformSeparator
						+ "dirsql.sql", "create directory " + filename + " as '" + folderPathSVG + "';"
						+ platformBr + "exit;");
			}

			// Firstly, run the sqlplus request to create the database directory
			_sadfsqSolutionSrc.RunCmd(strCommand + "sqlplus -L " + solutionHelperSrc.GetOracleSystemLogin() + "/"
					  + AdxServer.DecryptPasswd(_DBAdminPasswd) + "  @" + _sadfsqSolutionSrc.AdxDirTmp + adxPlatformSeparator
					  + "dirsql.sql", out strDbExecResult, out strDbExecError);
			_sadfsqSolutionSrc.DelFile(_sadfsqSolutionSrc.AdxDirTmp + adxPlatformSeparator + "dirsql.sql");

			// Compute the expdp command which varies in function of the Oracle version
			var versionDest = solutionHelperDest.GetDataBaseServerVersion();
			// REUSE_DUMPFILES and SILENT are added only when both the source and destination
			// servers are at version 11 or higher. For example, source 12 with destination 10 gets
			// the plain form.
			if (dbVersionAdxSolutionSrc.Major >= 11 && versionDest.Major >= 11)
			{
				strCommand += "expdp " + solutionHelperSrc.GetOracleSystemLogin() + "/" + AdxServer.DecryptPasswd(_DBAdminPasswd)
					  + " REUSE_DUMPFILES=yes directory=" + filename + " dumpfile=" + folderName + ".pdmp"
					  + " logfile=" + folderName + "_expdp.log" + " schemas="
					  + folderName + " SILENT=all" + platformBr;
			}
			else
			{
				strCommand += "expdp " + solutionHelperSrc.GetOracleSystemLogin() + "/" + AdxServer.DecryptPasswd(_DBAdminPasswd)
					  + " directory=" + filename + " dumpfile=" + folderName + ".pdmp"
					  + " logfile=" + folderName + "_expdp.log" + " schemas="
					  + folderName + platformBr;
			}

			// The path reported here is the final one in the SVG folder. On Unix, expdp first
			// writes into TEMP, and ExpDBaseOracle copies the file to this path.
			dumpFile = folderPathSVG + adxPlatformSeparator + folderName + ".pdmp";
			return strCommand;
		}

		/// <summary>
		/// Appends a direct-path exp of the folder's owner schema, written to
		/// &lt;svg&gt;/&lt;folder&gt;.dmp. The binary is taken from under ORACLE_HOME, with the
		/// host platform's variable syntax. The command is logged with the password masked.
		/// </summary>
		private string SetExpCommand(string folderName, string folderPathSVG, 
		                             string command, string adxPlatformSeparator,
									 string platformBr, SolutionHelper solutionHelperSrc, 
									 Version dbVersionAdxSolutionSrc,
									 out string dumpFile, out string utilityName)
		{
			utilityName = "exp";
			string strUtilityPath;
			if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
			{
				strUtilityPath = "$ORACLE_HOME/bin/" + utilityName;
			}
			else
			{
				strUtilityPath = "%ORACLE_HOME%\\bin\\" + utilityName;
			}

			dumpFile = folderPathSVG + adxPlatformSeparator + folderName + ".dmp";
			command += strUtilityPath + " " + solutionHelperSrc.GetOracleSystemLogin() + "/" + AdxServer.DecryptPasswd(_DBAdminPasswd)
					  + "  file=" + dumpFile + " STATISTICS=NONE "
					  + " DIRECT=Y BUFFER=32768 " // required to use direct path mode
					  + " RECORDLENGTH=32768 " // required to use direct path mode
					  + " OWNER="
					  + folderName + platformBr;

			_traceHelper.Info($"Use '{strUtilityPath}' Oracle utility to build the dump '{dumpFile}' "
							  + $"(Remote Oracle database {dbVersionAdxSolutionSrc})");

			_traceHelper.Info("Command: " + Config.LocalPlatformBr + command.Replace(AdxServer.DecryptPasswd(_DBAdminPasswd), "<hidden>"));
			return command;
		}

		/// <summary>
		/// For each table that is not a view, appends two bcp calls. The first exports the data in
		/// native format (-N) in batches of 2000 rows to &lt;svg&gt;/&lt;table&gt;.dmp. The second
		/// uses "format nul" to write &lt;table&gt;.fmt. All calls run as one Unix or DOS script.
		/// The step fails on a non-OK return, any stderr output, or "Error =" in stdout.
		/// </summary>
		private string ExportDatabaseSqlServerBcp(string folderName, string dbAdminPass, string folderPathSVG, List<string> plstTables, List<string> plstViews, bool pbSVGNoData)
		{
			var startTime = DateTime.Now;
			_traceHelper.Info(_txtHelper.GetText("msgBeginExpDBaseSql"));

			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				var solutionHelper = new SolutionHelper(_adxSolutionSrc, GetSrcRuntimeComponent(), _cfgConfig);

				string strDbInstanceName = solutionHelper.GetSqlInstanceString();
				string strDbBase = _adxSolutionSrc.ComponentDatabase.GetStringValue("database.lornetro.sqlbase");
				string pwd = AdxServer.DecryptPasswd(_DBAdminPasswd);
				string bcpPath = solutionHelper.GetBcpPath(_traceHelper);
				// A missing bcp binary only produces a warning. The run still proceeds, and its
				// errors surface through stderr or stdout.
				if (!string.IsNullOrEmpty(bcpPath) && !solutionHelper.CheckFileExists(bcpPath))
				{
					var compDb = GetSrcRuntimeComponent()?.SelectSingleNode("/module/component.runtime.servername")?.InnerText
						?? _adxSolutionSrc.DefaultMainRuntimeComponent.ServerName;
					_traceHelper.Warning("Warning: Remote filename '" + bcpPath + "' doesn't exist or not accessible on " + compDb + ".");
				}

				string runtimeDir = GetSrcRuntimePath();

				//Creéation de la liste des line de commande pour les fichier à exporter
				var cmdOut = new StringBuilder();
				//Launch script with the good environment
				if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)  // $PFBr,  $PFSep
				{
					cmdOut.Append(". " + runtimeDir + _sadfsqSolutionSrc.PfSeparator + ".profile\n");
				}
				else
				{
					// No line break follows env.bat here. The loop starts each table with
					// PfBreakRow, which ends this line.
					cmdOut.Append("Call " + runtimeDir + "\\bin\\env.bat");
				}

				foreach (string file in plstTables)
				{
					//Ne pas extraire la structure des views
					if (!plstViews.Contains(file))
					{
						// ligne vide
						cmdOut.Append(_sadfsqSolutionSrc.PfBreakRow); // Linux > '\n', Windows > '\r\n'
						cmdOut.Append(_sadfsqSolutionSrc.PfBreakRow);
						cmdOut.Append("echo \"Start dump SQL table " + strDbBase + "." + folderName + "." + file + "  Destination file: " + folderPathSVG + _sadfsqSolutionSrc.PfSeparator + file + ".dmp\" " + _sadfsqSolutionSrc.PfBreakRow);
						cmdOut.Append("\"" + bcpPath + "\" \"" + strDbBase + "." + folderName
									  + "." + file + "\" out \"" + folderPathSVG + _sadfsqSolutionSrc.PfSeparator
									  + file + ".dmp\" ");
						cmdOut.Append("-U \"" + solutionHelper.GetSqlServerLogin() + "\" -P \"" + pwd + "\" -S \"" + strDbInstanceName + "\" -N  -b 2000 ");
						cmdOut.Append(_sadfsqSolutionSrc.PfBreakRow);
						cmdOut.Append("\"" + bcpPath + "\" \"" + strDbBase + "." + folderName
									  + "." + file + "\" format nul -f \"" + folderPathSVG
									  + _sadfsqSolutionSrc.PfSeparator + file + ".fmt\" ");
						cmdOut.Append("-U \"" + solutionHelper.GetSqlServerLogin() + "\" -P \"" + pwd + "\" -S \"" + strDbInstanceName + "\" -N");
						cmdOut.Append(_sadfsqSolutionSrc.PfBreakRow);
					}
				}

				//Création du fichier de commande
				string strCreBat = cmdOut.ToString();

				//Exécution de la commande à distance
				string strExecBat = _sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX
									? _sadfsqSolutionSrc.RunUnixCmd(strCreBat, false, out string stdout, out string stderr)
									: _sadfsqSolutionSrc.RunDosCmd(strCreBat, out stdout, out stderr);
				if (strExecBat != AdxServer.CST_RESPONSE_OK
					|| stderr != string.Empty)
				{
					_traceHelper.Warning(_txtHelper.GetText("errExpDBaseSql") + Config.LocalPlatformBr + strExecBat + Config.LocalPlatformBr + stderr);
					_traceHelper.Debug("Error while ExpDBaseSqlServer.  Command launched: " + Config.LocalPlatformBr + strCreBat.Replace(pwd, "<hidden>")
										+ " " + Config.LocalPlatformBr + "Result: " + strExecBat + "  " + Config.LocalPlatformBr + "Error: " + stderr);
					return "ko";
				}

				// bcp could succeed even if it has errors! Check any "Error =" in stdout as it is the bcp standard error mark
				if (!string.IsNullOrEmpty(stdout) && stdout.IndexOf("Error =") >= 0)
				{
					_traceHelper.Debug("Command executed with failure(s) : " + strCreBat.Replace(solutionHelper.GetSqlServerPassword(), "<hidden>"));
					_traceHelper.Warning("Some error(s) have been detected while exporting data with bcp (" + bcpPath + "). ");
					_traceHelper.Warning("Please check your password for user " + solutionHelper.GetSqlServerLogin() + ". ");
					_traceHelper.Warning(stdout);
					return "ko";
				}
			}
			else
			{
				return "ko";
			}

			var duration = DateTime.Now.Subtract(startTime);
			_traceHelper.Info($"{_txtHelper.GetText("msgEndExpDBaseSql")}  ({duration})");

			return "ok";
		}

		/// <summary>
		/// Archives are needed only when the destination is another solution. For the same
		/// solution, CopyFolder copies the directories directly, so this returns ok. The Unix or
		/// Windows variant is chosen by whether the source ConfigPath starts with a slash.
		/// </summary>
		public string ArchiveCreate(string folderName, string SVGFolder)
		{
			_traceHelper.Info(_txtHelper.GetText("msgBeginCreArch"));
			if (_adxSolutionDest.Name != _adxSolutionSrc.Name)
			{
				_traceHelper.Info(_txtHelper.GetText("msgCreArch") + " - " + folderName);
				if (_adxSolutionSrc.ConfigPath.StartsWith("/"))
				{
					return ArchiveCreateUnix(folderName, SVGFolder);
				}

				return ArchiveCreateWin32(folderName, SVGFolder);
			}

			_traceHelper.Info(_txtHelper.GetText("msgEndCreArch"));
			return "ok";
		}

		/// <summary>
		/// Uploads 7za.exe into the source ConfigPath. It then streams a tar of &lt;folder&gt;/ and
		/// X3_PUB/&lt;folder&gt;/ into a gzip archive split into 500 MB volumes:
		/// &lt;folder&gt;.tar.gz.001, .002, and so on. After checking that .001 exists, it deletes
		/// 7za.exe and removes the SVG folder inside the folder. A failure to remove the SVG folder
		/// returns warn, which Launch accepts.
		/// </summary>
		private string ArchiveCreateWin32(string folderName, string SVGFolder)
		{
			_traceHelper.Info(_txtHelper.GetText("msgBeginCreArchWx"));

			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				string sevZipFile = _adxSolutionSrc.ConfigPath + _sadfsqSolutionSrc.PfSeparator + "7za.exe";
				string sevZipFileSrc = Config.DEFAULTCONFIGHOME + Config.LocalPlatformSep + "7za.exe";
				string remoteFolderArch = _adxSolutionSrc.ConfigPath + _sadfsqSolutionSrc.PfSeparator + folderName + ".tar.gz";
				string strCompressLevel = "-mx7";
				string noCompress = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_SOLUTION_NOCOMPRESSION_KEY));
				string compressLevel = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_SOLUTION_COMPRESSIONLEVEL_KEY));
				// Compression defaults to -mx7. A no-compression value of TRUE, trimmed and in any
				// case, gives -mx0. Otherwise a level of 1, 3, 5, 7 or 9 gives -mx<level>, and any
				// other value, such as 4, keeps -mx7.
				var levelParameters = new System.Collections.ArrayList() { "1", "3", "5", "7", "9" };
				if (noCompress != null && "TRUE".Equals(noCompress.Trim().ToUpper()))
				{
					strCompressLevel = "-mx0";
				}
				else if (compressLevel != null)
				{
					if (levelParameters.Contains(compressLevel.Trim()))
					{
						strCompressLevel = "-mx" + compressLevel.Trim();
					}
				}

				// PUT 7Za

				string strRet = _sadfsqSolutionSrc.CopyFile(sevZipFileSrc, sevZipFile);
				if (strRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Error(_txtHelper.GetText("errPutSrfTar"));
					return "ko";
				}

				// Executing BAT

				string strRuntimeDir = GetSrcRuntimePath();
				string arcCreationCmd = "Call " + strRuntimeDir + @"\bin\env.bat" + "\r\n";
				arcCreationCmd += _adxSolutionSrc.ConfigPath.Substring(0, 2) + "\r\n"; // declenche le changement de lecteur
				arcCreationCmd += "cd " + _adxSolutionSrc.ConfigPath + "\r\n";
				// Existing volumes are deleted first, because 7za rejects updating a multi-volume
				// archive, the message AddFriendlyMesgIfPossible looks for.
				arcCreationCmd += "if exist " + remoteFolderArch + ".001  ( \r\n";
				arcCreationCmd += "del /F /Q " + remoteFolderArch + ".* \r\n";
				arcCreationCmd += ")\r\n";

				arcCreationCmd += sevZipFile + " a dummy -ttar -bd -ssw -so " + folderName + "/";
				arcCreationCmd += " X3_PUB/" + folderName + "/";
				arcCreationCmd += " 2>tar2.log | " + sevZipFile + " a " + remoteFolderArch
					+ " -bd -si -tgzip " + strCompressLevel + " -v500m";
				arcCreationCmd += " > tar.log 2>&1 \r\n";
				// On a non-zero errorlevel, the batch echoes both logs to stderr, which is how the
				// caller sees a 7za failure. Without GDEBUG, the log files are deleted at the end.
				arcCreationCmd += "if not errorlevel 1 goto END \r\n";
				arcCreationCmd += "echo \"ERRORS in 7za !\" 1>&2  \r\n";
				arcCreationCmd += "type tar2.log 1>&2  \r\n";
				arcCreationCmd += "type tar.log 1>&2  \r\n";
				arcCreationCmd += ":END  \r\n";
				if (!Config.GDEBUG)
				{
					arcCreationCmd += "del /f tar2.log  \r\n";
					arcCreationCmd += "del /f tar.log  \r\n";
				}

				// resulting file is called $remoteFolderArch.001
				string checkFile = remoteFolderArch + ".001";

				_sadfsqSolutionSrc.SetLongTimeout();
				strRet = _sadfsqSolutionSrc.RunDosCmd(arcCreationCmd, out string stdOut, out string stdErr);
				_sadfsqSolutionSrc.SetDefaultTimeout();
				if (strRet != AdxServer.CST_RESPONSE_OK || stdErr != "")
				{
					_traceHelper.Error($"{_txtHelper.GetText("errCreArchWx")}{Config.LocalPlatformBr}{strRet}{Config.LocalPlatformBr}{stdErr}");
					if (Config.GDEBUG)
					{
						_traceHelper.Debug("Error while zip command: " + arcCreationCmd + "  Error: " + stdErr);
					}
					AddFriendlyMesgIfPossible(stdErr, checkFile, _adxSolutionSrc.Server);
					return "ko";
				}

				// 7z executes a fallback when encountering an error; if it failed, the file is deleted
				if (stdErr.Contains("WARNINGS") || stdErr.Contains("ERRORS") || stdErr.Contains("System error:"))
				{
					_traceHelper.Error($"{_txtHelper.GetText("errCreArchWx")}\r\n{strRet}");
					_traceHelper.Error(stdOut);
					_traceHelper.Error(stdErr);
					AddFriendlyMesgIfPossible(stdErr, checkFile, _adxSolutionSrc.Server);

					return "ko";
				}

				// clean , delete 7Za
				_sadfsqSolutionSrc.DelFile(sevZipFile);
				// Only the first volume is checked. A missing .001 fails the step even when the
				// batch itself reported no error.
				strRet = _sadfsqSolutionSrc.IsFileExist(checkFile);
				if (strRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Error($"{_txtHelper.GetText("errCreArchWx")}\r\n{strRet}");
					_traceHelper.Error(stdOut);
					_traceHelper.Error(stdErr);
					if (Config.GDEBUG)
					{
						_traceHelper.Debug("remoteFolderArch: " + checkFile
										   + " exists ? Result: " + strRet);
					}
					return "ko";
				}
				//Delete the SVG folder
				arcCreationCmd = "Call " + strRuntimeDir + @"\bin\env.bat" + "\r\n";
				arcCreationCmd += _adxSolutionSrc.ConfigPath.Substring(0, 2) + "\r\n"; // declenche le changement de lecteur
				arcCreationCmd += "cd " + _adxSolutionSrc.ConfigPath + "\r\n";
				arcCreationCmd += "cd " + folderName + "\r\n";
				// SVGFolder is a name relative to the folder directory, so this removes
				// <ConfigPath>\<folder>\<SVGFolder>.
				arcCreationCmd += "rmdir /S /Q " + SVGFolder + "\r\n";
				strRet = _sadfsqSolutionSrc.RunDosCmd(arcCreationCmd, out stdOut, out stdErr);
				if (strRet != AdxServer.CST_RESPONSE_OK || stdErr != "")
				{
					_traceHelper.Warning(_txtHelper.GetText("wngDelFile"));
					_traceHelper.Warning(strRet);
					_traceHelper.Warning(stdOut);
					_traceHelper.Warning(stdErr);
					return "warn";
				}
				_traceHelper.Info(_txtHelper.GetText("msgCreArchCompOk"));
			}
			else
			{
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgEndCreArchWx"));
			return "ok";
		}

		/// <summary>
		/// Sometimes error conditions could be hard to diagnose for the operators: add a hint when possible.
		/// </summary>
		/// <param name="strErr"></param>
		/// <param name="archive000Name"></param>
		/// <param name="hostName"></param>
		private void AddFriendlyMesgIfPossible(string strErr, string archive000Name, string hostName)
		{
			// 7z encountered an existing archive from the last fallback execution?
			if (strErr?.IndexOf("Updating for multivolume archives is not implemented", StringComparison.CurrentCultureIgnoreCase) >= 0)
			{
				_traceHelper.Warning($"Zip has detected existing archives {archive000Name}, ..." 
									 + $"\r\nPlease delete files {archive000Name}, (..) on filesystem (Server: {hostName}) and restart the process please.");
			}
		}
		/// <summary>
		/// Create an arhive in Unix /X3/folder directory
		/// </summary>
		/// <param name="folderName"></param>
		/// <param name="SVGFolder"></param>
		/// <returns></returns>
		public string ArchiveCreateUnix(string folderName, string SVGFolder)
		{
			// Pipes a tar of <folder>/ and X3_PUB/<folder>/ through gzip into split, producing 500
			// MB volumes with four-letter suffixes: <folder>.tar.gz.aaaa, .aaab, and so on.
			// Compression defaults to -c9, drops to -c1 when no-compression is TRUE, or takes an
			// allowed level of 1, 3, 5, 7 or 9. Success needs an empty stderr and an existing
			// .aaaa volume. Failure to remove <folder>/<SVG> afterwards returns warn.
			_traceHelper.Info(_txtHelper.GetText("msgBeginCreArchUx"));
			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				string strFileArch = folderName + "/";

				string remoteFolderArch = "X3_PUB/" + folderName + "/";

				string remoteFileArch = _adxSolutionSrc.ConfigPath + "/" + folderName + ".tar.gz";

				//remote commande

				string strCompressLevel = "-c9";
				string noCompress = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_SOLUTION_NOCOMPRESSION_KEY));
				string compressLevel = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_SOLUTION_COMPRESSIONLEVEL_KEY));
				var levelParameters = new System.Collections.ArrayList() { "1", "3", "5", "7", "9" };
				if (noCompress != null && "TRUE".Equals(noCompress.Trim().ToUpper()))
				{
					strCompressLevel = "-c1";
				}
				else if (compressLevel != null)
				{
					if (levelParameters.Contains(compressLevel.Trim()))
					{
						strCompressLevel = "-c" + compressLevel.Trim();
					}
				}

				string strRuntimeDir = GetSrcRuntimePath();
				string arcCreationCmd = ". " + strRuntimeDir + "/.profile\n";
				arcCreationCmd += "cd " + _adxSolutionSrc.ConfigPath + "\n";
				arcCreationCmd += "tar -cf - " + strFileArch + " " + remoteFolderArch;
				arcCreationCmd += " | gzip " + strCompressLevel + " | split -a4 -b500m - " + remoteFileArch + ".";
				arcCreationCmd += "\n";
				_sadfsqSolutionSrc.SetLongTimeout();
				string strRet = _sadfsqSolutionSrc.RunUnixCmd(arcCreationCmd, false, out string resultStdOut, out string resultStdErr);
				_sadfsqSolutionSrc.SetDefaultTimeout();
				if (strRet != AdxServer.CST_RESPONSE_OK || resultStdErr != "")
				{
					_traceHelper.Error(_txtHelper.GetText("errCreArchUx") + Config.LocalPlatformBr + strRet + Config.LocalPlatformBr + resultStdErr);
					return "ko";
				}

				strRet = _sadfsqSolutionSrc.IsFileExist(remoteFileArch + ".aaaa");
				if (strRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Error(_txtHelper.GetText("errCreArchUx") + "\r\n" + strRet + "\r\n" + resultStdErr + "\r\n" + resultStdOut);
					return "ko";
				}

				//delete SVG
				arcCreationCmd = ". " + strRuntimeDir + "/.profile\n";
				arcCreationCmd += "cd " + _adxSolutionSrc.ConfigPath + "\n";
				arcCreationCmd += "rm -rf " + strFileArch + SVGFolder + "\n";
				strRet = _sadfsqSolutionSrc.RunUnixCmd(arcCreationCmd, false, out resultStdOut, out resultStdErr);
				if (strRet != AdxServer.CST_RESPONSE_OK || resultStdErr != "")
				{
					_traceHelper.Warning(_txtHelper.GetText("wngDelFile"));
					_traceHelper.Warning(strRet);
					_traceHelper.Warning(resultStdOut);
					_traceHelper.Warning(resultStdErr);
					return "warn";
				}
				_traceHelper.Info(_txtHelper.GetText("msgCreArchCompOk"));
			}
			else
			{
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgEndCreArchUx"));
			return "ok";
		}

		/// <summary>
		/// When source and destination are different objects, the source's default main runtime
		/// path is used. When they are the same object, the path in DestXmlRuntimeComponant is
		/// preferred, with the default as fallback.
		/// </summary>
		private string GetSrcRuntimePath()
		{
			if (_adxSolutionSrc != _adxSolutionDest)
				return _adxSolutionSrc.DefaultMainRuntimeComponent.Path;
			else
				return DestXmlRuntimeComponant?.SelectSingleNode("/module/component.runtime.path")?.InnerText
					?? _adxSolutionSrc.DefaultMainRuntimeComponent.Path;
		}

		/// <summary>
		/// Follows the same rule as GetSrcRuntimePath, applied to the runtime server name.
		/// </summary>
		private string GetSrcRuntimeServerName()
		{
			if (_adxSolutionSrc != _adxSolutionDest)
				return _adxSolutionSrc.DefaultMainRuntimeComponent.ServerName;
			else
				return DestXmlRuntimeComponant?.SelectSingleNode("/module/component.runtime.servername")?.InnerText
					?? _adxSolutionSrc.DefaultMainRuntimeComponent.ServerName;
		}

		/// <summary>
		/// Destination lookups always prefer the selected runtime XML, then the destination
		/// solution's default main runtime.
		/// </summary>
		private string GetDestRuntimeServerName()
		{
			return DestXmlRuntimeComponant?.SelectSingleNode("/module/component.runtime.servername")?.InnerText
				?? _adxSolutionDest.DefaultMainRuntimeComponent.ServerName;
		}

		private string GetDestRuntimePath()
		{
			return DestXmlRuntimeComponant?.SelectSingleNode("/module/component.runtime.path")?.InnerText
				?? _adxSolutionDest.DefaultMainRuntimeComponent.Path;
		}
		/// <summary>
		/// Returns DestXmlRuntimeComponant whenever it is not null, whether or not source and
		/// destination differ. Otherwise it returns the source's default main runtime as XML.
		/// </summary>
		private XmlDocument GetSrcRuntimeComponent()
		{
			if (_adxSolutionSrc != _adxSolutionDest)
				_adxSolutionSrc.DefaultMainRuntimeComponent.ToXml();
			return DestXmlRuntimeComponant ?? _adxSolutionSrc.DefaultMainRuntimeComponent.ToXml();
		}

		/// <summary>
		/// Moves the archive volumes from the source to the destination ConfigPath through a local
		/// temporary file. It checks the first volume (.aaaa on Unix, .001 on Windows) and lists
		/// every &lt;folder&gt;.tar.gz.* name. Each volume is downloaded, deleted from the source
		/// unless GDEBUG is set, and moved to the destination with one reconnect-and-retry. Both
		/// clients use long buffers during the loop and are set back to short afterwards.
		/// </summary>
		private string TransferFolder(string pstrFolder)
		{
			var startTime = DateTime.Now;
			_traceHelper.Info(_txtHelper.GetText("msgBeginTransfertFolder") + " (LibAdm.TransferFolder)");
			_traceHelper.Info(_txtHelper.GetText("msgTransfertFolder") + " - " + pstrFolder);

			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				_sadfsqSolutionSrc.SetLongTimeout();
				string strPutfileRet = null;
				string adxCmd;
				string remoteFileArch = _adxSolutionSrc.ConfigPath + (_adxSolutionSrc.ConfigPath.StartsWith("/") ? "/" : "\\") + pstrFolder + ".tar.gz";
				if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
				{
					strPutfileRet = _sadfsqSolutionSrc.IsFileExist(remoteFileArch + ".aaaa");
				}
				else
				{
					strPutfileRet = _sadfsqSolutionSrc.IsFileExist(remoteFileArch + ".001");
				}

				if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Error(_txtHelper.GetText("errGetArch") + Config.LocalPlatformBr + strPutfileRet);
					return "ko";
				}

				if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
				{
					adxCmd = "cd " + _adxSolutionSrc.ConfigPath + "\n";
					adxCmd += "ls -1 " + pstrFolder + ".tar.gz.*";
				}
				else
				{
					// On Windows, the command starts with the drive letter of ConfigPath so that
					// cd lands on the right drive, for example "D:" for D:\app.
					char driveLetter = _adxSolutionSrc.ConfigPath[0];
					adxCmd = driveLetter + ":\r\n";
					adxCmd += "cd " + _adxSolutionSrc.ConfigPath + "\n";
					adxCmd += "dir /B " + pstrFolder + ".tar.gz.*";
				}

				strPutfileRet = _sadfsqSolutionSrc.RunCmd(adxCmd, out string resultStdOut, out string resultErr);
				if (strPutfileRet != AdxServer.CST_RESPONSE_OK || resultErr != "")
				{
					_traceHelper.Error(_txtHelper.GetText("errGetArch") + Config.LocalPlatformBr + strPutfileRet + Config.LocalPlatformBr + resultErr);
					return "ko";
				}

				//List archive files
				var arlFolderList = new List<string>();
				StringReader readerChampFolderList = new StringReader(resultStdOut);
				while (readerChampFolderList.Peek() != -1)
				{
					var strChampF = readerChampFolderList.ReadLine().Trim();

					// The bare <folder>.tar.gz name is skipped, so only split volumes are
					// transferred.
					if (string.Compare(strChampF, pstrFolder + ".tar.gz", true) != 0)// Exclude the file folderName.tar.gz
					{
						arlFolderList.Add(strChampF);
					}
				}

				// Transfer archive files
				if (SadfsqConnectDest(ref _sadfsqSolutionDest))
				{
					_sadfsqSolutionDest.SetLongTimeout();
					_sadfsqSolutionDest.SetBufferSizeLong();
					_sadfsqSolutionSrc.SetBufferSizeLong();
					foreach (string archiveFile in arlFolderList)
					{
						string fromRemoteFile = _adxSolutionSrc.ConfigPath + (_adxSolutionSrc.ConfigPath.StartsWith("/") ? "/" : "\\") + archiveFile;
						string toRemoteFile = _adxSolutionDest.ConfigPath + (_adxSolutionDest.ConfigPath.StartsWith("/") ? "/" : "\\") + archiveFile;
						string tempFile = ResourceHelper.GetTempDirectory(_cfgConfig) + Config.LocalPlatformSep + archiveFile;

						_traceHelper.Info(_txtHelper.GetText("msgGetArch"));
						_traceHelper.Info(fromRemoteFile + " (" + _adxSolutionSrc.Server + ")  ->  " + tempFile);
						strPutfileRet = _sadfsqSolutionSrc.GetFile(fromRemoteFile, tempFile);
						if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
						{
							_sadfsqSolutionSrc.SetBufferSizeShort();
							_traceHelper.Error(_txtHelper.GetText("errGetArch") + Config.LocalPlatformBr + strPutfileRet);
							return "ko";
						}

						if (!Config.GDEBUG)
						{
							_sadfsqSolutionSrc.DelFile(fromRemoteFile);
						}

						// From Unix to Windows, the split suffixes are renamed to 7za-style
						// numbers: the reversed letters are read as base 26 counted from a, plus
						// 1. Example: aaaa gives 1, so .001; aaab gives 1+1 = 2, so .002; aaba
						// gives 1+26 = 27, so .027.
						if (_sadfsqSolutionDest.Platform != ConfigCST.CST_UNIX && _sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
						{
							char[] charArch = archiveFile.Substring((pstrFolder + ".tar.gz" + ".").Length).ToCharArray();
							Array.Reverse(charArch);
							int i = 1;
							for (int j = 0; j < charArch.Length; j++)
							{
								i += (int)((charArch[j] - 97) * Math.Pow(26, j));
							}

							toRemoteFile = _adxSolutionDest.ConfigPath + (_adxSolutionDest.ConfigPath.StartsWith("/") ? "/" : "\\") + pstrFolder + ".tar.gz." + i.ToString("d3");
						}

						_traceHelper.Info(_txtHelper.GetText("msgPutArch"));
						_traceHelper.Info(tempFile + " -> " + toRemoteFile + "  (" + _adxSolutionDest.Server + ")");

						// The destination client is reconnected before each move. Its return value
						// is overwritten, so only MoveFile's result decides success or the retry.
						strPutfileRet = _sadfsqSolutionDest.Connect();
						_sadfsqSolutionDest.SetLongTimeout();
						strPutfileRet = _sadfsqSolutionDest.MoveFile(tempFile, toRemoteFile);
						if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
						{
							_traceHelper.Warning("Error while transferring the archive to " + toRemoteFile + ", " + _sadfsqSolutionDest.GetHostName() + Config.LocalPlatformBr + strPutfileRet);
							_traceHelper.Info("Retry " + tempFile + " -> " + toRemoteFile + "  (" + _adxSolutionDest.Server + ")");

							// On the retry, a failed reconnect is only logged; the second MoveFile
							// still runs, and its result alone decides whether the step fails.
							strPutfileRet = _sadfsqSolutionDest.Connect();
							if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
							{
								_traceHelper.Warning("Error while connecting to " + _sadfsqSolutionDest.GetHostName() + ":" + _sadfsqSolutionDest.GetPort() + " " + Config.LocalPlatformBr + strPutfileRet);
							}
							_sadfsqSolutionDest.SetLongTimeout();
							strPutfileRet = _sadfsqSolutionDest.MoveFile(tempFile, toRemoteFile);
							if (strPutfileRet != AdxServer.CST_RESPONSE_OK)
							{
								_sadfsqSolutionDest.SetBufferSizeShort();
								_traceHelper.Error(_txtHelper.GetText("errPutArch") + Config.LocalPlatformBr + strPutfileRet);
								return "ko";
							}
						}
					}

					_sadfsqSolutionDest.SetBufferSizeShort();
					_sadfsqSolutionSrc.SetBufferSizeShort();
				}
				else
				{
					return "ko";
				}
			}
			else
			{
				return "ko";
			}

			var duration = DateTime.Now.Subtract(startTime);
			_traceHelper.Info(_txtHelper.GetText("msgEndTransfertFolder") + $"  ({duration})");
			return "ok";
		}

		/// <summary>
		/// Used when source and destination are the same solution. It copies &lt;folder&gt; and
		/// X3_PUB/&lt;folder&gt; to the new names under the destination ConfigPath with cp -rf or
		/// xcopy /E /Q /H /Y, run on the source host. When the SVG folder sits inside the folder,
		/// that is without an absolute SVG path, the source SVG folder is then removed. A failure
		/// there returns warn.
		/// </summary>
		public string CopyFolder(string srcFolder, string newFolder, string folderPathSVG)
		{
			var startTime = DateTime.Now;
			_traceHelper.Info(_txtHelper.GetText("msgBeginTransfertFolder"));
			_traceHelper.Info(_txtHelper.GetText("msgTransfertFolder") + " - " + srcFolder);
			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				string srcPath = _adxSolutionSrc.ConfigPath + (_adxSolutionSrc.ConfigPath.StartsWith("/") ? "/" : "\\") + srcFolder;
				string destPath = _adxSolutionDest.ConfigPath + (_adxSolutionDest.ConfigPath.StartsWith("/") ? "/" : "\\") + newFolder + (_adxSolutionDest.ConfigPath.StartsWith("/") ? "/" : "\\");
				_sadfsqSolutionSrc.SetLongTimeout();
				string adxCmd;
				if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
				{
					adxCmd = "";
					adxCmd += "mkdir -p " + destPath + "\n";
					adxCmd += "cp -rf " + srcPath + "/* " + destPath + "\n";
				}
				else
				{
					adxCmd = "xcopy " + srcPath + " " + destPath + " /E /Q /H /Y";
				}

				_traceHelper.Info("Copying '" + srcPath + "'  to  '" + destPath + "'  from " + _sadfsqSolutionSrc.GetHostName());

				string strRet = _sadfsqSolutionSrc.RunCmd(adxCmd, out string resultStdOut, out string resultErr);
				if (strRet != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(resultErr))
				{
					_traceHelper.Error(_txtHelper.GetText("errGetArch") + Config.LocalPlatformBr + strRet + Config.LocalPlatformBr + resultErr);
					return "ko";
				}

				srcPath = _adxSolutionSrc.ConfigPath + (_adxSolutionSrc.ConfigPath.StartsWith("/") ? "/" : "\\") + "X3_PUB" + (_adxSolutionSrc.ConfigPath.StartsWith("/") ? "/" : "\\") + srcFolder;
				destPath = _adxSolutionDest.ConfigPath + (_adxSolutionDest.ConfigPath.StartsWith("/") ? "/" : "\\") + "X3_PUB" + (_adxSolutionSrc.ConfigPath.StartsWith("/") ? "/" : "\\") + newFolder + (_adxSolutionDest.ConfigPath.StartsWith("/") ? "/" : "\\");
				if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
				{
					adxCmd = "";
					adxCmd += "mkdir -p " + destPath + "\n";
					adxCmd += "cp -rf " + srcPath + "/* " + destPath + "\n";
				}
				else
				{
					adxCmd = "xcopy " + srcPath + " " + destPath + " /E /Q /H /Y";
				}

				_traceHelper.Info("Copying '" + srcPath + "'  to  '" + destPath + "'  from " + _sadfsqSolutionSrc.GetHostName());
				strRet = _sadfsqSolutionSrc.RunCmd(adxCmd, out resultStdOut, out resultErr);
				if (strRet != AdxServer.CST_RESPONSE_OK || resultErr != "")
				{
					_traceHelper.Error(_txtHelper.GetText("errGetArch") + Config.LocalPlatformBr + strRet + Config.LocalPlatformBr + resultErr);
					return "ko";
				}

				//Delete SVG folder
				if (string.IsNullOrEmpty(_SVGAbsPath))
				{
					//    SVG   existe encore dans  répertoire Src  pour liberer espace disque
					if (_sadfsqSolutionSrc.Platform != ConfigCST.CST_UNIX)
					{
						// The script moves into the SVG folder's parent before running rmdir, so
						// the directory being deleted is not the current one. The first line
						// switches to the drive given by the first two characters of the path.
						adxCmd = folderPathSVG.Substring(0, 2) + "\r\n";
						adxCmd += "cd " + folderPathSVG + "\r\n";
						adxCmd += "cd ..\r\n";
						adxCmd += "rmdir /S /Q " + folderPathSVG;
					}
					else
					{
						adxCmd = "cd " + folderPathSVG + "\n";
						adxCmd += "cd ..\n";
						adxCmd += "rm -rf " + folderPathSVG;
					}

					_traceHelper.Info("Deleting '" + folderPathSVG + "'  from " + _sadfsqSolutionSrc.GetHostName());
					strRet = _sadfsqSolutionSrc.RunCmd(adxCmd, out resultStdOut, out resultErr);
					if (strRet != AdxServer.CST_RESPONSE_OK || resultErr != "")
					{
						_traceHelper.Warning(_txtHelper.GetText("wngDelFile"));
						_traceHelper.Warning(strRet);
						_traceHelper.Warning(resultStdOut);
						_traceHelper.Warning(resultErr);
						return "warn";
					}
				}
			}
			else
			{
				return "ko";
			}

			var duration = DateTime.Now.Subtract(startTime);
			_traceHelper.Info($"{_txtHelper.GetText("msgEndTransfertFolder")}  ({duration})");
			return "ok";
		}

		/// <summary>
		/// Acts only for a destination solution with a different name; otherwise it logs and
		/// returns ok. The destination client's platform, read after connecting, selects the Unix
		/// or Windows variant.
		/// </summary>
		public string ArchiveExpand(string pstrFolder, string pstrNewFolder, string pstrFolderPathSVG, bool pbUseImp)
		{
			_traceHelper.Info(_txtHelper.GetText("msgBeginArchExp") + " (LibAdm.ArchiveExpand)");

			if (_adxSolutionDest.Name != _adxSolutionSrc.Name)
			{
				_traceHelper.Info(_txtHelper.GetText("msgArchExp") + " - " + pstrFolder);
				if (SadfsqConnectDest(ref _sadfsqSolutionDest))
				{
					if (_sadfsqSolutionDest.Platform == ConfigCST.CST_UNIX)
					{
						return ArchiveExpandUnix(pstrFolder, pstrNewFolder, pstrFolderPathSVG, pbUseImp);
					}
					return ArchiveExpandWin32(pstrFolder, pstrNewFolder, pstrFolderPathSVG, pbUseImp);
				}
				return "ko";
			}
			_traceHelper.Info(_txtHelper.GetText("msgEndArchExp"));
			return "ok";
		}

		/// <summary>
		/// Uploads 7za.exe to the destination and runs a batch that reads the first volume, .001,
		/// and pipes the tar stream into a second 7za that extracts it. For a rename, extraction
		/// goes into a random temporary directory; existing target directories are removed, and
		/// both trees are moved to the new name. Otherwise files are extracted in place, with -y to
		/// overwrite. Cleanup deletes 7za.exe and, unless GDEBUG is set, the .tar, the .tar.gz and
		/// all volumes.
		/// </summary>
		public string ArchiveExpandWin32(string pstrFolder, string pstrNewFolder, string pstrFolderPathSVG, bool pbUseImp)
		{
			_traceHelper.Info(_txtHelper.GetText("msgBeginExpArchWx"));

			if (SadfsqConnectDest(ref _sadfsqSolutionDest))
			{
				_sadfsqSolutionDest.SetLongTimeout();
				string sevZipFile = _adxSolutionDest.ConfigPath + _sadfsqSolutionDest.PfSeparator + "7za.exe";
				string sevZipFileSrc = Config.DEFAULTCONFIGHOME + Config.LocalPlatformSep + "7za.exe";

				string remoteFileArch = _adxSolutionDest.ConfigPath + _sadfsqSolutionDest.PfSeparator + pstrFolder + ".tar";
				string remoteFolderArch = _adxSolutionDest.ConfigPath + _sadfsqSolutionDest.PfSeparator + pstrFolder + ".tar.gz";
				string strRet = _sadfsqSolutionDest.CopyFile(sevZipFileSrc, sevZipFile);
				if (strRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Error(_txtHelper.GetText("errPutSrfTar"));
					return "ko";
				}

				string strRuntimeDir = GetDestRuntimePath();
				string arcCreationCmd = "Call " + strRuntimeDir + "\\bin\\env.bat\r\n";
				arcCreationCmd += _adxSolutionDest.ConfigPath.Substring(0, 2) + "\r\n"; // declenche le changement de lecteur
				arcCreationCmd += "cd " + _adxSolutionDest.ConfigPath + "\r\n";
				string random = Config.RANDOM_GENERATOR.Next().ToString();
				if (pstrFolder != pstrNewFolder)
				{
					arcCreationCmd += "mkdir " + random + "\r\n";
					arcCreationCmd += sevZipFile + " x -so " + remoteFolderArch + ".001 -bd 2>tar2.log | ";
					arcCreationCmd += sevZipFile + " x -si -ttar -o" + random + @"\" + " -bd ";
				}
				else
				{
					arcCreationCmd += sevZipFile + " x -so " + remoteFolderArch + ".001 -bd 2>tar2.log | ";
					arcCreationCmd += sevZipFile + " x -si -ttar -bd -y ";
				}

				// Both 7za calls write into tar2.log and tar.log. A non-zero errorlevel echoes
				// them to stderr, which makes the step fail below.
				arcCreationCmd += " > tar.log 2>&1 \r\n";
				arcCreationCmd += "if not errorlevel 1 goto END \r\n";
				arcCreationCmd += "echo \"ERRORS in 7za !\" 1>&2  \r\n";
				arcCreationCmd += "type tar2.log 1>&2  \r\n";
				arcCreationCmd += "type tar.log 1>&2  \r\n";
				arcCreationCmd += ":END  \r\n";
				if (Config.GDEBUG == false)
				{
					arcCreationCmd += "del /f tar2.log  \r\n";
					arcCreationCmd += "del /f tar.log  \r\n";
				}

				if (pstrFolder != pstrNewFolder) // Renommage du folder nouveau nom
				{
					arcCreationCmd += "if exist .\\" + pstrNewFolder + " ( \r\n";
					arcCreationCmd += " rmdir /Q /S  .\\" + pstrNewFolder + " \r\n";
					arcCreationCmd += ")\r\n";
					arcCreationCmd += "if exist  .\\X3_PUB\\" + pstrNewFolder + " (\r\n";
					arcCreationCmd += " rmdir /Q /S  .\\X3_PUB\\" + pstrNewFolder + " \r\n";
					arcCreationCmd += ")\r\n";
					arcCreationCmd += "move /Y " + random + _sadfsqSolutionDest.PfSeparator + pstrFolder + " " + pstrNewFolder + "\r\n";
					arcCreationCmd += "move /Y " + random + _sadfsqSolutionDest.PfSeparator + "X3_PUB" + _sadfsqSolutionDest.PfSeparator + pstrFolder + " X3_PUB" + _sadfsqSolutionDest.PfSeparator + pstrNewFolder + "\r\n";
					arcCreationCmd += "rmdir /Q /S " + random + "\r\n";
				}

				strRet = _sadfsqSolutionDest.RunDosCmd(arcCreationCmd, out string resultStdOut, out string resultErr);
				if (strRet != AdxServer.CST_RESPONSE_OK || resultErr != "")
				{
					// 7za.exe is removed on failure as well. The volumes are kept, so the expand
					// can be retried.
					_sadfsqSolutionDest.DelFile(sevZipFile);
					_traceHelper.Error($"{_txtHelper.GetText("errExpArchWnx")}{Config.LocalPlatformBr}{strRet}{Config.LocalPlatformBr}{resultErr}");
					return "ko";
				}

				// Remove 7za.exe
				_traceHelper.Info("Removing archives " + sevZipFile + " - " + _sadfsqSolutionDest.GetHostName());
				_sadfsqSolutionDest.DelFile(sevZipFile);
				if (!Config.GDEBUG)
				{
					// Remove tar file and archives .001
					_sadfsqSolutionDest.DelFile(remoteFolderArch);
					_sadfsqSolutionDest.DelFile(remoteFileArch);
					_sadfsqSolutionDest.RunDosCmd("del /F /Q " + remoteFolderArch + ".*", out resultStdOut, out resultErr);
				}
				_traceHelper.Info(_txtHelper.GetText("msgDeCompArchOk"));
			}
			else
			{
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgEndExpArchWx"));
			return "ok";
		}

		/// <summary>
		/// Expand an archive in a Unix /X3/folder directory
		/// </summary>
		/// <param name="pOrigFolderName"></param>
		/// <param name="pNewFolderName"></param>
		/// <param name="pstrFolderPathSVG"></param>
		/// <param name="pbUseImp"></param>
		/// <returns></returns>
		public string ArchiveExpandUnix(string pOrigFolderName, string pNewFolderName, string pstrFolderPathSVG, bool pbUseImp)
		{
			// Concatenates the volumes in shell glob order, which sorts both .aaaa-style and
			// .001-style suffixes correctly, and extracts them through gzip and tar. umask 002
			// makes the new files group-writable. A rename extracts into a random directory first,
			// removes any existing target and X3_PUB target, then moves both trees. A tar failure
			// prints the log to stderr and exits 1, which fails the step.
			_traceHelper.Info(_txtHelper.GetText("msgBeginExpArchUx"));
			if (SadfsqConnectDest(ref _sadfsqSolutionDest))
			{
				_sadfsqSolutionDest.SetLongTimeout();
				string strFileArch = _adxSolutionDest.ConfigPath + _sadfsqSolutionDest.PfSeparator + pOrigFolderName + ".tar.gz";
				string strRuntimeDir = GetDestRuntimePath();
				string strExpArchCmd = ". " + strRuntimeDir + "/.profile\n";
				strExpArchCmd += "umask 002 \n";
				strExpArchCmd += "cd " + _adxSolutionDest.ConfigPath + "\n";
				string strRet, resultStdOut, resultStdErr;
				if (pOrigFolderName != pNewFolderName)
				{
					string random = Config.RANDOM_GENERATOR.Next().ToString();
					strExpArchCmd += "mkdir " + random + "\n";
					strExpArchCmd += "cd " + random + "\n";
					strExpArchCmd += "cat ../" + pOrigFolderName + ".tar.gz.* | gzip -d | tar -xvf - > tar.log 2>&1 \n";
					strExpArchCmd += "if [ $? -ne 0 ]; then cat tar.log >&2; rm -f tar.log;cd ..; rm -rf " + random + ";exit 1; fi \n";
					strExpArchCmd += "cd ..\n";
					strExpArchCmd += "rm -rf \"" + _adxSolutionDest.ConfigPath + _sadfsqSolutionDest.PfSeparator + pNewFolderName + "\" \n";
					strExpArchCmd += "mv \"" + _adxSolutionDest.ConfigPath + _sadfsqSolutionDest.PfSeparator + random + _sadfsqSolutionDest.PfSeparator + pOrigFolderName + "\"   \"" + _adxSolutionDest.ConfigPath + _sadfsqSolutionDest.PfSeparator
												 + pNewFolderName + "\" \n";
					strExpArchCmd += "rm -rf \"" + _adxSolutionDest.ConfigPath + _sadfsqSolutionDest.PfSeparator + "X3_PUB" + _sadfsqSolutionDest.PfSeparator + pNewFolderName + "\" \n";
					strExpArchCmd += "mv \"" + _adxSolutionDest.ConfigPath + _sadfsqSolutionDest.PfSeparator + random + _sadfsqSolutionDest.PfSeparator + "X3_PUB" + _sadfsqSolutionDest.PfSeparator + pOrigFolderName + "\"   \"" + _adxSolutionDest.ConfigPath + _sadfsqSolutionDest.PfSeparator + "X3_PUB" + _sadfsqSolutionDest.PfSeparator
												 + pNewFolderName + "\" \n";
					strExpArchCmd += "rm -rf " + random + "\n";
				}
				else
				{
                    strExpArchCmd += "cat " + pOrigFolderName + ".tar.gz.* | gzip -d | tar -xvf - > tar.log 2>&1 \n";
                    strExpArchCmd += "if [ $? -ne 0 ]; then cat tar.log >&2; rm -f tar.log; exit 1; fi \n rm -f tar.log \n";
				}

				strRet = _sadfsqSolutionDest.RunUnixCmd(strExpArchCmd, false, out resultStdOut, out resultStdErr);

				if (strRet != AdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(resultStdErr))
				{
					_traceHelper.Error(_txtHelper.GetText("errExpArchUnx") + Config.LocalPlatformBr + strRet + Config.LocalPlatformBr + resultStdErr);
					return "ko";
				}

				_traceHelper.Info("Removing archives " + strFileArch + " - " + _sadfsqSolutionDest.GetHostName());
				// Afterwards the .tar file and every <folder>.tar.gz.* volume are removed; the
				// results of these cleanup commands are not checked.
				_sadfsqSolutionDest.DelFile(_adxSolutionDest.ConfigPath + (_sadfsqSolutionDest.PfSeparator) + pOrigFolderName + ".tar");
				_sadfsqSolutionDest.RunUnixCmd("rm -rf " + strFileArch + ".*", false, out resultStdOut, out resultStdErr);
				_traceHelper.Info(_txtHelper.GetText("msgExpArchCompOk"));
			}
			else
			{
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgEndExpArchUx"));
			return "ok";
		}

		/// <summary>
		/// Writes a one-statement SQL file to &lt;runtime&gt;/tmp/&lt;folder&gt;.sql, runs it with
		/// the admin login, and deletes it whatever the outcome. Oracle uses alter user, with
		/// double quotes stripped from the new password. SQL Server and Azure pool use sp_password,
		/// with single quotes doubled, so O'k becomes O''k. Unknown types return ko before anything
		/// is written.
		/// </summary>
		public string ChangeFolderPassword(string pstrFolder, string pstrPwd)
		{
			_traceHelper.Info(_txtHelper.GetText("msgBeginDbPwd"));
			var solutionHelperSrc = new SolutionHelper(_adxSolutionSrc, GetSrcRuntimeComponent(), _cfgConfig);

			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				string strRuntimeDir = GetSrcRuntimePath();
				string strSqlContent = null;
				string strSqlCommand = null;
				string separator = _sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX ? "/" : "\\";
				string dbAdminPwd = null;
				switch (_adxSolutionSrc.ComponentDatabase.Type?.ToUpper())
				{
					case "ORACLE":
						strSqlContent = "alter user " + pstrFolder + " identified by \"" + pstrPwd?.Replace("\"", "") + "\" ;\ncommit;\nexit";
						dbAdminPwd = solutionHelperSrc.GetOracleSystemPwd();
						if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
						{
							strSqlCommand = ". " + strRuntimeDir + "/.profile\n";
							strSqlCommand += "sqlplus " + solutionHelperSrc.GetOracleSystemLogin() + "/" + dbAdminPwd + " @" + strRuntimeDir + "/tmp/" + pstrFolder + ".sql\n";
						}
						else
						{
							strSqlCommand = "Call " + strRuntimeDir + "\\bin\\env.bat\r\n";
							strSqlCommand += "sqlplus " + solutionHelperSrc.GetOracleSystemLogin() + "/" + dbAdminPwd + " @" + strRuntimeDir + "\\tmp\\" + pstrFolder + ".sql\r\n";
						}

						break;
					case "SQLSERVER":
					case "AZUREPOOL":
						dbAdminPwd = solutionHelperSrc.GetSqlServerPassword();
						if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
						{
							strSqlContent = "exec sp_password @new = '" + pstrPwd?.Replace("'", "''") + "', @loginame = '" + pstrFolder?.Replace("'", "''") + "' \nGO\n";
							strSqlCommand = ". " + strRuntimeDir + "/.profile\n";
							strSqlCommand += "\"" + solutionHelperSrc.GetSqlCmdPath() + "\" -S " + solutionHelperSrc.GetSqlInstanceString() + "  -U "
								+ solutionHelperSrc.GetSqlServerLogin() + " -d " + _adxSolutionSrc.ComponentDatabase.GetStringValue("database.lornetro.sqlbase")
								+ " -i " + strRuntimeDir + "/tmp/" + pstrFolder + ".sql -P " + dbAdminPwd + "\n";
						}
						else
						{
							strSqlContent = "exec sp_password @new = '" + pstrPwd?.Replace("'", "''") + "', @loginame = '" + pstrFolder?.Replace("'", "''") + "' \r\nGO\r\n";
							strSqlCommand = "Call " + strRuntimeDir + "\\bin\\env.bat\r\n";
							strSqlCommand += "\"" + solutionHelperSrc.GetSqlCmdPath() + "\" -S " + solutionHelperSrc.GetSqlInstanceString()
								+ "  -U " + solutionHelperSrc.GetSqlServerLogin()
								+ " -d " + _adxSolutionSrc.ComponentDatabase.GetStringValue(@"database.lornetro.sqlbase")
								+ " -i " + strRuntimeDir + "\\tmp\\" + pstrFolder + ".sql -P " + dbAdminPwd + "\r\n";
						}

						break;
					default:
						_traceHelper.Error("Unknown database type  " + _adxSolutionSrc.ComponentDatabase.Type + ". (LibAdm.ReadAdxInstallsXml)");
						return "ko";
				}

				string strRet = _sadfsqSolutionSrc.PutFile(strRuntimeDir + separator + "tmp" + separator
						   + pstrFolder + ".sql", strSqlContent);
				if (strRet != AdxServer.CST_RESPONSE_OK)
				{
					_traceHelper.Error(_txtHelper.GetText("errPutSql") + Config.LocalPlatformBr + strRet + Config.LocalPlatformBr + strRuntimeDir + Config.LocalPlatformSep + "tmp" + Config.LocalPlatformSep + pstrFolder + ".sql");
					return "ko";
				}

				// Command logging on the client is off only while the command carrying the admin
				// password runs. The debug copy masks that password with <hidden>.
				_sadfsqSolutionSrc.LogCommandDebug = false;
				strRet = _sadfsqSolutionSrc.RunCmd(strSqlCommand, out string resultStdOut, out string resultStdErr);
				_sadfsqSolutionSrc.LogCommandDebug = true;
				if (Config.GDEBUG)
				{
					_traceHelper.Debug("Command: \n" + strSqlCommand.Replace(dbAdminPwd, "<hidden>"));
				}

				_sadfsqSolutionSrc.DelFile(strRuntimeDir + separator + "tmp" + separator + pstrFolder + ".sql");
				if (strRet != AdxServer.CST_RESPONSE_OK || resultStdErr != "")
				{
					_traceHelper.Error(_txtHelper.GetText("errExecSQL") + Config.LocalPlatformBr + strRet + Config.LocalPlatformBr + resultStdOut + Config.LocalPlatformBr + resultStdErr);
					_traceHelper.Debug($"Error in ChangeFolderPassword(pstrFolder:{pstrFolder}, newPassword:<hidden>) while launched command: " + (string.IsNullOrEmpty(dbAdminPwd) ? strSqlCommand : strSqlCommand?.Replace(dbAdminPwd, "<hidden>")) + "   Error: " + resultStdErr);
					return "ko";
				}
			}
			else
			{
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgEndDbPwd"));
			return "ok";
		}

		/// <summary>
		/// Delegates entirely to SolutionHelper.CreateAdxFile, which receives the source runtime
		/// XML and shares this trace.
		/// </summary>
		public string CreateAdxFile(string folderName, string pstrPwd)
		{
			return new SolutionHelper(_adxSolutionSrc, GetSrcRuntimeComponent(), _cfgConfig).CreateAdxFile(folderName, pstrPwd, _traceHelper);
		}

		/// <summary>
		/// Acts only on the solution's main folder, taken as the last path segment of
		/// application.folders.flddirmain; any other folder logs a message and returns ok. It logs
		/// in to the database as the folder, with its new password, and reads the first APPLI_0 row
		/// of ABATPAR. The line after the dashed header line is taken as the instance name. When
		/// &lt;runtime&gt;/&lt;instance&gt;/APL.ini exists, adxora or adxodbc is copied into that
		/// directory, and warn signals that a batch server restart is needed.
		/// </summary>
		public string AdxFileBatch(string pstrFolder, string pstrPwd)
		{
			_traceHelper.Info(_txtHelper.GetText("msgBeginAdxFileBatch"));

			if (SadfsqConnectSrc(ref _sadfsqSolutionSrc))
			{
				string adxCommand = null;
				string folderMainName = _adxSolutionSrc.ComponentApplication
					.GetStringValue("application.folders.flddirmain");
				string folderMainNameSrc =
					folderMainName.Substring(folderMainName.LastIndexOf(_sadfsqSolutionSrc.PfSeparator) + 1);
				var solutionHelper = new SolutionHelper(_adxSolutionSrc, GetSrcRuntimeComponent(), _cfgConfig);
				string strRuntimeDir = GetSrcRuntimePath();

				if (folderMainNameSrc == pstrFolder)
				{
					switch (_adxSolutionSrc.ComponentDatabase.Type?.ToUpper())
					{
						case "ORACLE":
							if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
							{
								adxCommand = ". " + strRuntimeDir + "/.profile\n";
								// The backslash before the semicolon keeps the Unix shell from
								// treating it as a command separator, so sqlplus receives it.
								adxCommand += "echo select APPLI_0 from ABATPAR where rownum=1 \\; | sqlplus -S -L " + pstrFolder + "/" + pstrPwd + "\n";
							}
							else
							{
								adxCommand = "Call " + strRuntimeDir + "\\bin\\env.bat\r\n";
								adxCommand += "echo select APPLI_0 from ABATPAR where rownum=1 ; | %EXE_SQL% -S -L " + pstrFolder + "/" + pstrPwd + "\r\n";
							}

							break;
						case "SQLSERVER":
						case "AZUREPOOL":
							if (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX)
							{
								adxCommand = ". " + strRuntimeDir + "/.profile\n";
							}
							else
							{
								adxCommand = "Call " + strRuntimeDir + "\\bin\\env.bat\r\n";
							}

							adxCommand += solutionHelper.GetSqlCmdOrOSqlVAR() + " -U " + solutionHelper.GetSqlServerLogin() + " -S %DB_NAM% -d %SQLS7_SID% -Q \"SET NOCOUNT ON select top 1 APPLI_0 from " + pstrFolder + ".ABATPAR\" -P \"" + solutionHelper.GetSqlServerPassword() + "\" \r\n";
							break;
						default:
							_traceHelper.Error("Unknown database type : " + _adxSolutionSrc.ComponentDatabase.Type?.ToUpper() + ". ( LibAdm.AdxFileBatch)");
							return "ERR_UNKNOWN_DATABASE_TYPE";
					}

					// adxshell
					string resultStdOut, resultStdErr;
					string strRet = _sadfsqSolutionSrc.RunCmd(adxCommand, out resultStdOut, out resultStdErr);
					if (strRet != AdxServer.CST_RESPONSE_OK || resultStdErr != "")
					{
						_traceHelper.Error($"{_txtHelper.GetText("errFindBatchSrv")}{Config.LocalPlatformBr}{strRet}{Config.LocalPlatformBr}{resultStdOut}{Config.LocalPlatformBr}{resultStdErr}");
						return "ko";
					}

					string instanceName = null;
					var readerBatchToUpdateList = new StringReader(resultStdOut);
					string strContStart;
					// Scans for the dashed line that the query tool prints under the column
					// header. Output without one leaves instanceName null and fails the step.
					while ((strContStart = readerBatchToUpdateList.ReadLine()) != null)
					{
						// Search for "------------"
						if (strContStart.Trim().StartsWith("------"))
						{
							// Next line is the instance ID
							instanceName = readerBatchToUpdateList.ReadLine();
							break;
						}
					}

					if (instanceName == null)
					{
						_traceHelper.Error($"{_txtHelper.GetText("errNoFindBatchSrv")}{Config.LocalPlatformBr}{resultStdOut}");
						return "ko";
					}
					instanceName = instanceName.Trim();
					string remoteTargetNameWithPath = strRuntimeDir + _sadfsqSolutionSrc.PfSeparator + instanceName;

					strRet = _sadfsqSolutionSrc.IsFileExist(remoteTargetNameWithPath
											+ _sadfsqSolutionSrc.PfSeparator + "APL.ini");
					if (strRet != AdxServer.CST_RESPONSE_OK)
					{
						// Without APL.ini, folders X3 or GX at versions 80 to 129 return ok, since
						// the log states they have no batch file to update. Every other case logs
						// a warning and falls through to return warn.
						var version = solutionHelper.ApplicationVersion(pstrFolder);
						if ((pstrFolder.Equals("X3")
							 || pstrFolder.Equals("GX"))
							&& version?.Major >= 80
							&& version?.Major < 130)
						{
							_traceHelper.Info($"'{pstrFolder}' application version '{version}': No Batch file (APL.ini) to update.");
							_traceHelper.Info(_txtHelper.GetText("msgEndAdxFileBatch"));
							return "ok";
						}
						else
						{
							_traceHelper.Warning($"{_txtHelper.GetText("errNoFindBatchSrv")}{Config.LocalPlatformBr}{instanceName}");	// May be a gateway with a valid instance name written in Database but without APL.ini
						}
					}
					else
					{
						var strSystem = (_adxSolutionSrc.ComponentDatabase.Type == "ORACLE") ? "adxora " : "adxodbc ";
						// The copy is done with cp -f or copy /Y, so an existing file in the
						// instance directory is overwritten.
						adxCommand = (_sadfsqSolutionSrc.Platform == ConfigCST.CST_UNIX ? "cp -f " : "copy /Y ")
									 + _adxSolutionSrc.ComponentApplication.Path + _sadfsqSolutionSrc.PfSeparator
									 + pstrFolder + _sadfsqSolutionSrc.PfSeparator + strSystem
									 + remoteTargetNameWithPath;

						strRet = _sadfsqSolutionSrc.RunCmd(adxCommand, out resultStdOut, out resultStdErr);
						if (strRet != AdxServer.CST_RESPONSE_OK || resultStdErr != "")
						{
							_traceHelper.Error($"{_txtHelper.GetText("errUpdBatchSrv")}{Config.LocalPlatformBr}{strRet}{Config.LocalPlatformBr}{resultStdOut}{Config.LocalPlatformBr}{resultStdErr}");
							return "ko";
						}
						_traceHelper.Warning($"{_txtHelper.GetText("msgBatchUpdOk")}{Config.LocalPlatformBr}{_txtHelper.GetText("msgRestartBatchSrv")}");
					}

					_traceHelper.Info(_txtHelper.GetText("msgEndAdxFileBatch"));
					return "warn";
				}
				_traceHelper.Info(_txtHelper.GetText("msgNotFldMain"));
			}
			else
			{
				return "ko";
			}

			_traceHelper.Info(_txtHelper.GetText("msgEndAdxFileBatch"));
			return "ok";
		}

		/// <summary>
		/// Runs the password, ADX file and batch steps in order. Each sets its state to run,
		/// republishes the progress, then stores the step's result; a result other than ok skips
		/// the remaining steps. An exception marks the current step ko. The finally block closes
		/// both clients, stamps the end time and notifies listeners once more.
		/// </summary>
		public void LaunchFolderConfiguration()
		{
			try
			{
				string configResult = "ok";

				_traceHelper.Info(@"---------------------------------------------------------------------");
				_traceHelper.Info(_txtHelper.GetText("lblStartPgFold"));
				_traceHelper.Info(@"---------------------------------------------------------------------");

				_traceHelper.Info(_txtHelper.GetText("lblStartProgress") + " " + DateTime.Now);
				_nCurrentStep = -1;

				// Change Folder Administrator Password

				if (configResult == "ok")
				{
					_nCurrentStep++;
					_lstStepState[_nCurrentStep] = "run";
					CreateProgressFile();
					configResult = ChangeFolderPassword(_parameterFolderName, _parameterPwdFolder);
					_lstStepState[_nCurrentStep] = configResult;
					CreateProgressFile();
				}

				// Create ADX File

				if (configResult == "ok")
				{
					_nCurrentStep++;
					_lstStepState[_nCurrentStep] = "run";
					CreateProgressFile();
					configResult = CreateAdxFile(_parameterFolderName, _parameterPwdFolder);
					_lstStepState[_nCurrentStep] = configResult;
					CreateProgressFile();
				}

				// Update Batch

				if (configResult == "ok")
				{
					_nCurrentStep++;
					_lstStepState[_nCurrentStep] = "run";
					CreateProgressFile();
					configResult = AdxFileBatch(_parameterFolderName, _parameterPwdFolder);
					_lstStepState[_nCurrentStep] = configResult;
					CreateProgressFile();
				}

				_traceHelper.Info(_txtHelper.GetText("lblEndProgress") + " " + DateTime.Now);
				_traceHelper.Info(@"---------------------------------------------------------------------");
				_traceHelper.Info(_txtHelper.GetText("lblEndProgressDB"));
				_traceHelper.Info(@"---------------------------------------------------------------------");
			}
			catch (Exception ex)
			{
				_lstStepState[_nCurrentStep] = "ko";
				CreateProgressFile();
				_traceHelper.Fatal("configuration aborted");
				_traceHelper.Fatal(ex.Message);
				if (Config.GDEBUG)
				{
					_traceHelper.Fatal(ex.StackTrace);
				}
			}
			finally
			{
				_sadfsqSolutionDest?.Close();
				_sadfsqSolutionSrc?.Close();
				XmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
				OnProgressChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Runs the steps CreateSteps listed, in the same order. Each step runs for the main
		/// folder, then again for the history folder when one was given and the main call
		/// succeeded. Export steps continue only on ok, while the archive, transfer and expand
		/// steps also accept warn. Paths are built under the source ConfigPath, so /app with DEMO
		/// and SVG gives /app/DEMO/SVG, unless an absolute SVG path replaces the main one.
		/// </summary>
		public void Launch()
		{
			try
			{
				string configResult = "ok";
				var startTime = DateTime.Now;
#pragma warning disable CA1416 // validate platform compatibility
				_traceHelper.Info(@"---------------------------------------------------------------------");
				_traceHelper.Info(_txtHelper.GetText("lblStartPgFold"));
				_traceHelper.Info(@"---------------------------------------------------------------------");

				var runtimeSrc = GetSrcRuntimeComponent();
				_traceHelper.Info($"Starting configuration from Runtime {runtimeSrc?.SelectSingleNode("/module").Attributes["name"]?.InnerText} '{runtimeSrc?.SelectSingleNode("/module/component.runtime.servername")?.InnerText}',  {runtimeSrc?.SelectSingleNode("/module/component.runtime.platform")?.InnerText}");

				string sep = _adxSolutionSrc.ConfigPath.StartsWith("/") ? "/" : "\\";
				string svgDestFolderFullPathHisto = null;
				string folderHistoSrc = null;
				bool useSvgHisto = false;
				var lstTables = new List<string>();
				List<string> lstTablesHisto = null;

				var plstViews = new List<string>();
				List<string> plstViewsHisto = null;
				string folderSrc = _adxSolutionSrc.ConfigPath + sep + _parameterFolderName;
				string svgDestFolderFullPath = _adxSolutionSrc.ConfigPath + sep + _parameterFolderName + sep + _parameterSVGFolder;
				
				if (!string.IsNullOrEmpty(_SVGAbsPath))
				{
					svgDestFolderFullPath = _SVGAbsPath;
				}

				// The history SVG path is always built under the history folder, even when the
				// main SVG path is absolute.
				if (!String.IsNullOrEmpty(_parameterFolderHisto))
				{
					useSvgHisto = true;
					folderHistoSrc = _adxSolutionSrc.ConfigPath + sep + _parameterFolderHisto;
					svgDestFolderFullPathHisto = _adxSolutionSrc.ConfigPath + sep + _parameterFolderHisto + sep + _parameterSVGFolderHisto;
					lstTablesHisto = new List<string>();
					plstViewsHisto = new List<string>();
				}

				_nCurrentStep = -1;

				// Create SVG files

				if (_typeConfig == CST_EXPORT_FOLDER || _typeConfig == CST_REMOTEIMPORT_OR_DUP_FOLDER)
				{
					if (configResult == "ok")
					{
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();
						configResult = CreateSVG(svgDestFolderFullPath, _deleteSvgFolder);
						if (configResult == "ok" && useSvgHisto)
						{
							configResult = CreateSVG(svgDestFolderFullPathHisto, _deleteSvgFolder);
						}

						_lstStepState[_nCurrentStep] = configResult;
						CreateProgressFile();
					}

					// get the list of tables
					if (configResult == "ok")
					{
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();
						configResult = GetListTables(folderSrc, lstTables, plstViews);
						if (configResult == "ok" && useSvgHisto)
						{
							configResult = GetListTables(folderHistoSrc, lstTablesHisto, plstViewsHisto);
						}

						_lstStepState[_nCurrentStep] = configResult;
						CreateProgressFile();
					}

					// create the svg files for the tables
					if (configResult == "ok")
					{
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();
						configResult = ExtractTables(_parameterFolderName, folderSrc, svgDestFolderFullPath, lstTables, plstViews, _SVGNoData, _originalSize);
						if (configResult == "ok" && useSvgHisto)
						{
							configResult = ExtractTables(_parameterFolderHisto, folderHistoSrc, svgDestFolderFullPathHisto, lstTablesHisto, plstViewsHisto, _SVGNoData, _originalSize);
						}
						_lstStepState[_nCurrentStep] = configResult;
						CreateProgressFile();
					}

					// extract the sequences from sql to dat
					if (configResult == "ok")
					{
						// This relies on the source client already opened by the earlier steps.
						// The long timeout is not reset here, so sequence extraction runs under
						// it.
						_sadfsqSolutionSrc.SetLongTimeout();
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();
						configResult = ExtractSequence(_parameterFolderName, _DBAdminPasswd, svgDestFolderFullPath, lstTables, plstViews, _SVGNoData, _UseDbImport);
						if (configResult == "ok" && useSvgHisto)
						{
							configResult = ExtractSequence(_parameterFolderHisto, _DBAdminPasswd, svgDestFolderFullPathHisto, lstTablesHisto, plstViewsHisto, _SVGNoData, _UseDbImport);
						}
						_lstStepState[_nCurrentStep] = configResult;
						CreateProgressFile();
					}

					// create the srf files with sql info
					if (configResult == "ok")
					{
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();
						configResult = CreateSrf(_parameterFolderName, _parameterSVGFolder, svgDestFolderFullPath, lstTables, plstViews, _SVGNoData);
						if (configResult == "ok" && useSvgHisto)
						{
							configResult = CreateSrf(_parameterFolderHisto, _parameterSVGFolderHisto, svgDestFolderFullPathHisto, lstTablesHisto, plstViewsHisto, _SVGNoData);
						}
						_lstStepState[_nCurrentStep] = configResult;
						CreateProgressFile();
					}

					// export the database dump
					if (configResult == "ok" && _UseDbImport)
					{
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();
						configResult = ExportDatabaseDump(_parameterFolderName, _DBAdminPasswd, svgDestFolderFullPath, lstTables,
										plstViews, _SVGNoData, _UseDbImport);
						if (configResult == "ok" && useSvgHisto)
						{
							configResult = ExportDatabaseDump(_parameterFolderHisto, _DBAdminPasswd, svgDestFolderFullPathHisto, lstTablesHisto,
											plstViewsHisto, _SVGNoData, _UseDbImport);
						}

						_lstStepState[_nCurrentStep] = configResult;
						CreateProgressFile();
					}
				}

				// create the archive folder

				if (_typeConfig == CST_REMOTEIMPORT_OR_DUP_FOLDER || _typeConfig == CST_IMPORT_FOLDER)
				{
					if (configResult == "ok")
					{
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();
						configResult = ArchiveCreate(_parameterFolderName, _parameterSVGFolder);
						if ((configResult == "ok" || configResult == "warn") && useSvgHisto)
						{
							configResult = ArchiveCreate(_parameterFolderHisto, _parameterSVGFolderHisto);
						}
						_lstStepState[_nCurrentStep] = configResult;
						CreateProgressFile();
					}

					// get archives and put archives or Copy Folder
					if (configResult == "ok" || configResult == "warn")
					{
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();

						// Different solutions move the archives with TransferFolder. The same
						// solution copies the directories with CopyFolder under
						// _parameterNewFolder, and ArchiveExpand then returns ok without work.
						if (_adxSolutionDest.Name != _adxSolutionSrc.Name)
						{
							configResult = TransferFolder(_parameterFolderName);
						}
						else
						{
							configResult = CopyFolder(_parameterFolderName, _parameterNewFolder, svgDestFolderFullPath);
						}

						if ((configResult == "ok" || configResult == "warn") && useSvgHisto)
						{
							if (_adxSolutionDest.Name != _adxSolutionSrc.Name)
							{
								configResult = TransferFolder(_parameterFolderHisto);
							}
							else
							{
								configResult = CopyFolder(_parameterFolderHisto, _parameterNewFolderHisto, svgDestFolderFullPathHisto);
							}
						}
						_lstStepState[_nCurrentStep] = configResult;
						CreateProgressFile();
					}

					// decompress archives and rename folder
					if (configResult == "ok" || configResult == "warn")
					{
						_nCurrentStep++;
						_lstStepState[_nCurrentStep] = "run";
						CreateProgressFile();
						configResult = ArchiveExpand(_parameterFolderName, _parameterNewFolder, _parameterSVGFolder, _UseDbImport);
						if ((configResult == "ok" || configResult == "warn") && useSvgHisto)
						{
							configResult = ArchiveExpand(_parameterFolderHisto, _parameterNewFolderHisto, _parameterSVGFolderHisto, _UseDbImport);
						}
						_lstStepState[_nCurrentStep] = configResult;
						CreateProgressFile();
					}
				}

				var duration = DateTime.Now.Subtract(startTime);
				_traceHelper.Info($"{_txtHelper.GetText("lblEndProgress")}  ({duration})");
				_traceHelper.Info(@"---------------------------------------------------------------------");
				_traceHelper.Info(_txtHelper.GetText("lblEndProgressDB"));
				_traceHelper.Info(@"---------------------------------------------------------------------");
			}
			catch (Exception ex)
			{
				// Only the current step is marked ko; the steps after it keep their wait state in
				// the progress document.
				_lstStepState[_nCurrentStep] = "ko";
				CreateProgressFile();
				_traceHelper.Fatal("configuration aborted");
				_traceHelper.Fatal(ex.Message);
				if (Config.GDEBUG)
				{
					_traceHelper.Fatal(ex.StackTrace);
				}
			}
			finally
			{
				_sadfsqSolutionDest?.Close();
				_sadfsqSolutionSrc?.Close();
				// endtime is written into the current XmlProgress. Any later CreateProgressFile
				// call would rebuild the document without it.
				XmlProgress.SelectSingleNode("/progress/header/endtime").InnerText = DateTime.Now.ToShortTimeString();
				OnProgressChanged(EventArgs.Empty);
			}
		}
	}
#pragma warning restore CA1416 // validate platform compatibility
}
