/*
 * Drives the console launcher's interactive and scripted solution work: building a new solution
 * from what AdxAdmin reports about a host, checking the database and runtime port of a target
 * solution, and writing lists of candidate paths to a file. The interactive path goes
 * ConnectNewSolution, then ManualDbConfiguration, then one of the two database component builders,
 * and ends by saving through _solutionCTRL. The verify and list methods first load or locate the
 * target solution's hosts, then connect through ConnectClient. ConnectClient retries through the
 * shared tryCount field. Failures end through ExitWithMessage or Config.Exit rather than
 * exceptions returned to callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.AdxComponents;
using System.Collections;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Launcher;
using BeldeLix.Console.Solution.Configurators;
using BeldeLix.Console.Resources.Configuration;
using log4net;
using System.Linq;
using System.Threading;

namespace BeldeLix.Console.Solution
{
	/// <summary>
	///  Provides public services to create a solution based on a Target definition,
	///  Requires install path and configuration path.
	/// </summary>
	public partial class Launcher : CLauncherBase
	{
		#region class_var
		#endregion //class_var
		#region properties
		#endregion //properties

		#region methods

		#region creation methods

		/// <summary>
		/// Asks the user for a host and AdxAdmin credentials, then the Application, MainRuntime and
		/// Database components, and saves the assembled solution. Returns null when AdxAdmin
		/// refuses three password attempts or the database host cannot be queried.
		/// </summary>
		private IAdxSolution ConnectNewSolution()
		{
			// Liste des serveurs
			var listeHostNames = new ArrayList(ServerProvider.GetCachedServerNameList(_cfgConfig));
			var servername = PromptHelper.EnterValue("Enter servername : ", "", PromptHelper.EnterValueOption.NotEmpty, listeHostNames.Cast<string>().ToList());


			// An unknown host falls back to the default AdxAdmin port, an empty user and no stored
			// password. Every value can still be overridden at the prompts below.
			string sPort = CommCST.CST_DEFAULT_ADXD_PORT;
			string sUser = "";
			string sAdxAdminPassword = null;

			// For a known host the stored port, user and non-empty password become the prompt
			// defaults.
			if (listeHostNames.Contains(servername))
			{
				var server = ServerProvider.GetServer(servername, _cfgConfig);
				sPort = server.GetPort();
				sUser = server.GetUser();
				if (!String.IsNullOrEmpty(server.GetPwd()))
					sAdxAdminPassword = server.GetPwd();
			}

			var adxAdminPort = PromptHelper.EnterValue("Enter AdxAdmin port (Default: " + sPort + ")", sPort, PromptHelper.EnterValueOption.NotEmpty);
			var adxAdminUser = PromptHelper.EnterValue("Enter AdxAdmin user  (Default: " + sUser + ")", sUser, PromptHelper.EnterValueOption.NotEmpty);

			IAdxAdmin adxAdmin = null;
			string adxAdminResponse = "";
			string defaultPassword = null;
			CAdxInstall adxInstall = null;
			int nbRetry = 0;

			// Up to three attempts: each one rebuilds the AdxAdmin client with the newly typed
			// password and asks it for the install description. On the third failure the method
			// returns null, so adxInstall is only used after a successful response.
			while (adxAdminResponse != AdxServer.CST_RESPONSE_OK && nbRetry < 3)
			{
				// The stored password itself is never printed; "<HIDDEN>" only signals that
				// pressing enter will reuse it.
				var passwordPrompt = "Enter AdxAdmin password : (Default: " + (!String.IsNullOrEmpty(sAdxAdminPassword) ? "<HIDDEN>" : "") + ")";
				
				// defaultPassword keeps the password that was last accepted, and it is offered
				// again as the default for the database host's AdxAdmin.
				defaultPassword = EnterPasswordValue(passwordPrompt, sAdxAdminPassword);
				adxAdmin = ClientBuilder.NewAdxAdmin(servername, adxAdminPort, adxAdminUser, defaultPassword, _cfgConfig);

				adxAdminResponse = adxAdmin.GetAdxInstall(out adxInstall);

				if (adxAdminResponse != AdxServer.CST_RESPONSE_OK)
				{
					log.Error(adxAdminResponse);
					nbRetry++;
					if (nbRetry >= 3) return null;
				}
			}


			PromptHelper.ShowPromptInfo("Choose the Application component to use : ");
			// 1ï¿½re Etape: selection du composant Application
			var listAppComponents = PromptHelperLauncher.GetListComponents(adxInstall, "APPLICATION", CAdxComponentStatus.ACTIVE);
			PromptHelperLauncher.WriteTable(new[] { "Name", "Family", "Type", "Version", "Path", "Status" });
			var listcomponentApplicationName = new List<string>();
			foreach (var appComponent in listAppComponents)
			{
				listcomponentApplicationName.Add(appComponent.Name);
				PromptHelperLauncher.WriteTable(new[] { appComponent.Name, appComponent.Family, appComponent.Type, appComponent.Version, appComponent.Path, appComponent.Status.ToString() });
			}
			// A default name is proposed only when exactly one component exists; with two or more,
			// the user must type one of the listed names.
			var defaultAppkname = listAppComponents.Count == 1 ? listAppComponents[0].Name : null;
			var componentApplicationName = PromptHelper.EnterValue("Enter the Application name to use " + (!String.IsNullOrEmpty(defaultAppkname) ? "(Default: " + defaultAppkname + ")" : string.Empty) + " : ", defaultAppkname, PromptHelper.EnterValueOption.NotEmpty | PromptHelper.EnterValueOption.Checked, listcomponentApplicationName);
			// Find matches the typed name exactly against the listed component names.
			var adxComponentApplication = listAppComponents.Find((p) => p.Name == componentApplicationName);
			var applicationPath = adxComponentApplication.Path;
			var applicationName = adxComponentApplication.Name;


			PromptHelper.ShowPromptInfo("Choose the MainRuntime component to use : ");
			// 2ï¿½me Etape: selection du composant Runtime
			var listRuntimeComponents = PromptHelperLauncher.GetListComponents(adxInstall, "RUNTIME", CAdxComponentStatus.ACTIVE);
			var listcomponentRuntimeName = new List<string>();
			foreach (var runtimeComponent in listRuntimeComponents)
			{
				listcomponentRuntimeName.Add(runtimeComponent.Name);
				PromptHelperLauncher.WriteTable(new[] { runtimeComponent.Name, runtimeComponent.Family, runtimeComponent.Type, runtimeComponent.Version, runtimeComponent.Path, runtimeComponent.Status.ToString() });
			}
			var defaultRuntimeName = listRuntimeComponents.Count == 1 ? listRuntimeComponents[0].Name : null;
			var componentRuntimeName = PromptHelper.EnterValue("Enter the MainRuntime name to use " + (!String.IsNullOrEmpty(defaultRuntimeName) ? "(Default: " + defaultRuntimeName + ")" : string.Empty) + ": ", defaultRuntimeName, PromptHelper.EnterValueOption.NotEmpty | PromptHelper.EnterValueOption.Checked, listcomponentRuntimeName);
			var adxComponentRuntimeMain = listRuntimeComponents.Find((p) => p.Name == componentRuntimeName);


			// 3ï¿½me etape: selection du composant Database
			int numOption = 2;

			PromptHelper.ShowPromptInfo("Database configuration : ");
			PromptHelper.ShowPromptInfo("1. Configuration by the Console and AdxAdmin");
			PromptHelper.ShowPromptInfo($"{numOption}. Manual configuration");
			PromptHelper.ShowPromptInfo(" ");
			var choixMethodConfig =
				PromptHelper.EnterValue($"Please choose the method to configure the solution database (Default: {numOption})", numOption.ToString(), PromptHelper.EnterValueOption.NotEmpty);
			IAdxComponent componentDatabase = null;
			if (choixMethodConfig == "2")
			{
				componentDatabase = ManualDbConfiguration(adxComponentApplication);
			}
			else
			{
				PromptHelper.ShowPromptInfo("Database component : ");
				// The database may sit on another host, so a second AdxAdmin client is built. Its
				// defaults come from the Application host's values entered above.
				var dbServerName = PromptHelper.EnterValue("Enter database servername : (Default: " + servername + ")", servername, PromptHelper.EnterValueOption.NotEmpty);
				var newadxport = PromptHelper.EnterValue("Enter AdxAdmin port (Default : " + adxAdminPort + ") : ", adxAdminPort, PromptHelper.EnterValueOption.NotEmpty);
				var newadxuser = PromptHelper.EnterValue("Enter AdxAdmin username (Default: " + adxAdminUser + ") : ", adxAdminUser, PromptHelper.EnterValueOption.NotEmpty);
				var newadxpassword = EnterPasswordValue("Enter AdxAdmin password (Default: *****): ", defaultPassword);
				IAdxAdmin dbAdxAdmin = ClientBuilder.NewAdxAdmin(dbServerName, newadxport, newadxuser, newadxpassword, _cfgConfig);
				CAdxInstall dbAdxInstall;
				var dbAdxAdminResponse = dbAdxAdmin.GetAdxInstall(out dbAdxInstall);
				
				// Unlike the first connection there is no retry here: one failed response ends the
				// creation with null.
				if (dbAdxAdminResponse != AdxServer.CST_RESPONSE_OK)
				{
					log.Error(dbAdxAdminResponse);
					return null;
				}

				PromptHelper.ShowPromptInfo("Choose the Database component to use : ");
				// Database components are listed without the ACTIVE filter used for the
				// Application and Runtime lists.
				var listDatabaseComponents = PromptHelperLauncher.GetListComponents(dbAdxInstall, "DATABASE");
				var listcomponentDatabaseName = new List<string>();
				foreach (var databaseComponent in listDatabaseComponents)
				{
					listcomponentDatabaseName.Add(databaseComponent.Name);
					PromptHelperLauncher.WriteTable(new[] { databaseComponent.Name, databaseComponent.Family, databaseComponent.Type, databaseComponent.Version, databaseComponent.Path, databaseComponent.Status.ToString() });
				}

				var defaultDbsname = listDatabaseComponents.Count == 1 ? listDatabaseComponents[0].Name : null;
				var componentDatabaseName = PromptHelper.EnterValue("Enter the Database name to use " + (!String.IsNullOrEmpty(defaultDbsname) ? "(Default: " + defaultDbsname + ")" : string.Empty) + ": ", defaultDbsname, PromptHelper.EnterValueOption.NotEmpty | PromptHelper.EnterValueOption.Checked, listcomponentDatabaseName);
				componentDatabase = listDatabaseComponents.Find((p) => p.Name == componentDatabaseName);
			}

			// The label defaults to the chosen runtime name.
			var solutionlabel = PromptHelper.EnterValue("Enter solution label name to use " + (!String.IsNullOrEmpty(componentRuntimeName) ? "(Default: " + componentRuntimeName + ")" : string.Empty) + ": ", componentRuntimeName, PromptHelper.EnterValueOption.NotEmpty);

			// The solution object is created for the Application component's type, and its name,
			// type, server and configuration path are all copied from that component.
			var solution = CAdxSolutionFactory.GetAdxSolutionFromType(adxComponentApplication.Type, true, _cfgConfig);
			solution.Name = adxComponentApplication.Name;
			solution.Label = solutionlabel;
			solution.Comment = "";
			solution.Type = adxComponentApplication.Type;
			solution.Server = adxComponentApplication.ServerName;
			solution.ConfigPath = adxComponentApplication.Path;


			solution.ComponentApplication = adxComponentApplication;
			solution.ComponentDatabase = componentDatabase;
			solution.ComponentRuntimeMain = adxComponentRuntimeMain;

			// Enregistrement de la solution e la solution
			_solutionCTRL.SaveSolution(solution, null, true, _cfgConfig);
			return solution;
		}

		/// <summary>
		/// Collects database settings by hand and builds a DATABASE component for the given
		/// Application. The SQLSERVER type goes to SQLDatabaseDictionary, AZUREPOOL to
		/// GetComponentSQLServerAzure, and the method falls through to null after the switch.
		/// </summary>
		IAdxComponent ManualDbConfiguration(IAdxComponent adxComponentApplication)
		{
			var dbServerName = PromptHelper.EnterValue("Name of server hosting database");

			// The type and platform answers are checked against the fixed lists given here; the
			// defaults are SQLSERVER and WIN64.
			var dbType = PromptHelper.EnterValue("Type of database (Default: SQLSERVER)", "SQLSERVER", PromptHelper.EnterValueOption.NotEmpty | PromptHelper.EnterValueOption.Checked, new List<string>() { "SQLSERVER", "ORACLE", "AZUREPOOL" });
			var dbPlatformType = PromptHelper.EnterValue("Type of platform (Default: WIN64)", "WIN64", PromptHelper.EnterValueOption.NotEmpty | PromptHelper.EnterValueOption.Checked, new List<string>() { "WIN64", "LINUX" });
			var listVersion = new List<string>();

			// Oracle offers the minimum required Oracle versions. Other types list the SQL
			// versions as "key:value" and keep only the values as valid answers.
			if (dbType == "ORACLE")
			{
				foreach (var version in RequirementHelper.GetRequiredMinOracleVersions())
				{
					PromptHelper.ShowPromptDefault($"{version}");
					listVersion.Add(version.ToString());
				}

			}
			else
			{
				foreach (var version in RequirementHelper.GetSQLVersions())
				{
					PromptHelper.ShowPromptDefault($"{version.Key}:{version.Value}");
					listVersion.Add(version.Value.ToString());
				}

			}

			// The last listed version is the default, so the lists are expected to be non-empty.
			var dbVersion = PromptHelper.EnterValue("DBMS version (Default: " + listVersion.Last() + ")", listVersion.Last(), PromptHelper.EnterValueOption.NotEmpty | PromptHelper.EnterValueOption.Checked, listVersion);

			var infoTxt = "DBMS installation path";
			PromptHelper.ShowPromptInfo(infoTxt);
			PromptHelper.ShowPromptDefault(_textHelper.GetText("tbDbmsInstallationPath_tooltip"));
			var dbmsInstallationPath = PromptHelper.EnterValue(infoTxt, null, PromptHelper.EnterValueOption.NotEmpty);

			String odbcToolPath = null;

			// An ODBC tools path is only asked for non-Oracle types. For Oracle it stays null.
			if (dbType != "ORACLE")
			{
				// The default is the first ODBC tools directory reported through the Application
				// server's client, or null when none is reported.
				var defaultOdbcPath = _solutionCTRL.GetODBCToolsDirectory(_solutionCTRL.GetClientSadFsq(adxComponentApplication.ServerName))?.FirstOrDefault();
				var odbcPathPrompt = "ODBC tool path (Default: " + defaultOdbcPath + ")";
				PromptHelper.ShowPromptInfo(odbcPathPrompt);
				PromptHelper.ShowPromptDefault(_textHelper.GetText("tbDatabaseOdbcTools_tooltip"));
				odbcToolPath = PromptHelper.EnterValue(odbcPathPrompt, defaultOdbcPath, PromptHelper.EnterValueOption.NotEmpty);
			}

			var infoDBPathValue = "Path of the database files";
			PromptHelper.ShowPromptInfo(infoDBPathValue);
			// The default sits beside the Application path: for an Application path
			// C:\Apps\Sol\folders, GetDirectoryName gives C:\Apps\Sol, and the default becomes
			// C:\Apps\Sol\database.
			var defaultDbFilesPath = Path.Combine(Path.GetDirectoryName(adxComponentApplication.Path), "database");
			PromptHelper.ShowPromptDefault(_textHelper.GetText("tbDatabase_tooltip"));
			var pathDatabaseFiles = PromptHelper.EnterValue(infoDBPathValue + " Default: " + defaultDbFilesPath, defaultDbFilesPath, PromptHelper.EnterValueOption.NotEmpty);

			switch (dbType)
			{
				case ("ORACLE"):
					{
						break;
					}
				case ("AZUREPOOL"):
					{
						// Only the Azure pool variant needs an elastic pool name, and it is passed
						// first to the builder.
						var elasticPoolName = PromptHelper.EnterValue("Elastic pool name", null, PromptHelper.EnterValueOption.NotEmpty);
						return GetComponentSQLServerAzure(elasticPoolName, dbServerName, dbPlatformType, dbVersion, dbmsInstallationPath, odbcToolPath, pathDatabaseFiles, adxComponentApplication);
					}
				default:
					{
						return SQLDatabaseDictionary(dbServerName, dbPlatformType, dbVersion, dbmsInstallationPath, odbcToolPath, pathDatabaseFiles, adxComponentApplication);
					}
			}

			return null;
		}

		/// <summary>
		/// Builds a SQLSERVER DATABASE component from the manual answers and fills its parameter
		/// table. This includes the trace, data, log and script directories derived from the
		/// database files path.
		/// </summary>
		private IAdxComponent SQLDatabaseDictionary(string dbServerName, string platformType, string dbVersion, string dbmsInstallationPath, string odbcToolPath, string pathDatabaseFiles, IAdxComponent compApplication)
		{
			var isLinux = SolutionHelper.IsLinux(platformType);
			// The separator follows the database platform, not the machine running the console,
			// because the derived paths are used on the database host.
			var sep = isLinux ? "/" : "\\";
			var component = CAdxComponentFactory.GetAdxComponentFromType("DATABASE", true, _cfgConfig);

			// The lower-cased Application name is written as the database base name only when the
			// fresh component has no name yet. Otherwise an empty string is written.
			var checkedName = component.Name?.ToLower();

			checkedName = string.IsNullOrEmpty(checkedName) ? compApplication.Name?.ToLower() : string.Empty;

			component.Add("database.lornetro.sqlbase", checkedName);

			// The component name is the Application name with "_DATABASE" appended, and its
			// version copies the Application's version, not the DBMS version.
			component.Name = compApplication.Name + "_DATABASE";
			component.Family = "DATABASE";
			component.Type = "SQLSERVER";
			component.ServerName = dbServerName;
			component.Version = compApplication.Version;
			component.Status = CAdxComponentStatus.ACTIVE;

			component.Add("component.database.path", pathDatabaseFiles);
			component.Add("component.database.platform", platformType);
			// The manualconf flag records that the component came from this manual path rather
			// than from AdxAdmin discovery.
			component.Add("component.database.manualconf", bool.TrueString);

			// System.Version needs at least a major and a minor part. A string such as "15.0"
			// parses, but a bare "15" throws.
			var dbVer = new Version(dbVersion);

			// A major number above 100 is treated as a product-year style version and mapped to
			// its internal major. For example, "2019.0" has Major 2019 and is mapped, while "15.0"
			// has Major 15 and is kept as 15.
			if (dbVer.Major > 100)
			{
				dbVer = RequirementHelper.GetInternalSQLVersion(dbVer.Major);
			}

			// Only the major number is stored as dbver, and the sub-version dbsver is always "0".
			component.Add("database.software.dbver", dbVer.Major.ToString());

			component.Add("database.software.dbsver", "0");

			component.Add("database.software.dbhome", dbmsInstallationPath);
			component.Add("database.software.sqlodbctools", odbcToolPath);

			// Example with Windows platform and files path D:\db: the entries become D:\db\traces,
			// D:\db\data, D:\db\logs and D:\db\scripts.
			component.Add("database.lornetro.dbdirtra", pathDatabaseFiles + sep + "traces");
			component.Add("database.lornetro.sqldirdat", pathDatabaseFiles + sep + "data");
			component.Add("database.lornetro.sqldirlog", pathDatabaseFiles + sep + "logs");
			component.Add("database.lornetro.sqldirscr", pathDatabaseFiles + sep + "scripts");
			return component;
		}

		/// <summary>
		/// Builds an AZUREPOOL DATABASE component the same way as the SQL Server builder, adding
		/// the elastic pool name. It lower-cases the server name and sets no trace, data, log or
		/// script directories.
		/// </summary>
		private IAdxComponent GetComponentSQLServerAzure(string elasticPoolName, string dbServerName, string platformType, string dbVersion, string dbmsInstallationPath, string odbcToolPath, string pathDatabaseFiles, IAdxComponent compApplication)
		{
			var component = CAdxComponentFactory.GetAdxComponentFromType("DATABASE", true, _cfgConfig);

			var checkedName = component.Name?.ToLower();

			checkedName = string.IsNullOrEmpty(checkedName) ? compApplication.Name?.ToLower() : string.Empty;

			component.Add("database.lornetro.sqlbase", checkedName);

			component.Name = compApplication.Name + "_DATABASE";
			component.Family = "DATABASE";
			component.Type = "AZUREPOOL";
			component.ServerName = dbServerName.ToLower();
			component.Version = compApplication.Version;
			component.Status = CAdxComponentStatus.ACTIVE;

			component.Add("component.database.elasticpoolname", elasticPoolName);
			
			component.Add("component.database.path", pathDatabaseFiles);
			component.Add("component.database.platform", platformType);
			component.Add("component.database.manualconf", bool.TrueString);
			// dbver is added only when the whole version string is an integer. A value like "15.0"
			// fails TryParse, and dbver is then left out.
			if (int.TryParse(dbVersion, out int version))
				component.Add("database.software.dbver", version.ToString());

			component.Add("database.software.dbsver", "0");

			component.Add("database.software.dbhome", dbmsInstallationPath);
			component.Add("database.software.sqlodbctools", odbcToolPath);

			return component;
		}

		/// <summary>
		/// Prompts, through EditParameter, for each database parameter key in the order listed,
		/// then saves the solution. The empty key is passed through to EditParameter like the
		/// others.
		/// </summary>
		private void ConfigureParameters(IAdxSolution solution)
		{

			PromptHelper.ShowPromptInfo("");
			PromptHelper.ShowPromptInfo("Please, enter the following parameters to configure the database component: ");
			var parameterKeys = new List<string>();
			parameterKeys.Add("component.database.servername");
			parameterKeys.Add("database.lornetro.sqlinstance");
			parameterKeys.Add("database.software.sqlinternallogin");
			parameterKeys.Add("database.software.sqlinternalpwd");
			parameterKeys.Add("database.software.sqlfolderpwd");
			parameterKeys.Add("");
			parameterKeys.Add("database.software.dbhome");
			parameterKeys.Add("database.software.sqlodbctools");
			foreach (var parameterKey in parameterKeys)
			{
				EditParameter(parameterKey, solution);
			}

			_solutionCTRL.SaveSolution(solution, null, true, _cfgConfig);

			var valueList = new List<string>();
			valueList.Add("");
			valueList.Add("");
			valueList.Add("");
			valueList.Add("");

			var listinfo = new List<string>();
			listinfo.Add("");
		}

		/// <summary>
		/// Creates on the target host the solution described by the target file. The three
		/// components must all be present, or the run ends with an inconsistency exit code.
		/// </summary>
		public void ConfigureSolution()
		{
			WriteInfoMessage("Starting Solution creation process");

			LoadTargetSolution();

			if (AdxSolTargetSolution.ComponentRuntimeMain == null ||
					AdxSolTargetSolution.ComponentApplication == null ||
					AdxSolTargetSolution.ComponentDatabase == null)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_INCONSISTENCY, "Missing component, Target solution file is incomplete !");
				return;
			}

			// Creation de la solution
			var result = _solutionCTRL.CreateSolutionFromTarget(AdxSolTargetSolution);
			// Any result other than CST_RC_OK becomes the exit code passed to ExitWithMessage.
			if (result == CSolCST.CST_RC_OK) {

				WriteInfoMessage("Solution " + AdxSolTargetSolution.Name + " created on host " + AdxSolTargetSolution.Server);
				WriteInfoMessage("---------------------------------------------------------------------");
			} else {

				ExitWithMessage(result, "Solution " + AdxSolTargetSolution.Name + " not created on host " + AdxSolTargetSolution.Server);
			}
		}

		/// <summary>
		/// Runs one database check selected by checkId. 1 checks Oracle DBS, 2 checks the SQL
		/// Server super admin, and 3 checks Oracle NTS. 0 and any other value check Oracle DBA.
		/// </summary>
		public void DoVerifDB(int checkId)
		{
			WriteInfoMessage("Check Database configuration");

			LoadTargetSolution();

			// The check stops the run through Config.Exit when the database component is missing,
			// before ToXml is called on it below.
			VerifyTargetComponentDatabase(AdxSolTargetSolution);
			// Pr?sence du composant
			var dbConfigurator = new DatabaseConfigurator(AdxSolTargetSolution, AdxSolTargetSolution.ComponentDatabase.ToXml(), _solutionCTRL, _cfgConfig);

			string result = null;

			switch (checkId) {
				case 1: {
						WriteInfoMessage("Check Oracle DBS");
						result = dbConfigurator.VerifOracleDBS();
						break;
					}
				case 2: {
						WriteInfoMessage("Verify SqlServer SuperAdmin.");
						result = dbConfigurator.VerifSqlServerSuperAdmin();
						break;
					}
				case 3: {
						WriteInfoMessage("Verify Oracle NTS.");
						result = dbConfigurator.VerifOracleNTS();
						break;
					}
				case 0:
				default: {
						WriteInfoMessage("Check Oracle DBA");
						result = dbConfigurator.VerifyOracleDBA();
						break;
					}
			}

			// Verif des mots de passe
			if (result != "ok") {
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "Internal error !");
				return;
			}

			WriteInfoMessage("Database configuration checked");
			WriteInfoMessage("---------------------------------------------------------------------");
		}

		// VERIFICATION DU COMPONENT DATABASE
		private void VerifyTargetComponentDatabase(IAdxSolution solution)
		{
			// Logs a fatal message and exits with the inconsistency code when the target has no
			// database component.
			if (solution.ComponentDatabase == null)
			{
				var msg = "Missing Database component, Target solution file is incomplete !";
				log.Fatal(msg);
				WriteInfoMessage("---------------------------------------------------------------------");
				Config.Exit(CExitCode.CST_RC_KO_INCONSISTENCY, msg);
				return;
			}
		}

		#endregion //creation methods

		/// <summary>
		/// Checks that the given port is free for the main runtime on that runtime's server, and
		/// exits with the returned message otherwise.
		/// </summary>
		public void DoVerifPort(int pnPort)
		{
			string result = null;

			WriteInfoMessage($"Starting Verify Runtime Port {pnPort} Available process");

			LoadTargetSolution();
			// A target without a runtime component gets a default one, so the port check always
			// has a runtime and server name to work with.
			if (AdxSolTargetSolution.ComponentRuntimeMain == null) {
				CreateDefaultTargetComponentRuntime(AdxSolTargetSolution);
			}

			if ((result = _solutionCTRL.VerifRuntimePortAvailable(pnPort.ToString(), AdxSolTargetSolution.ComponentRuntimeMain, ServerProvider.GetServer(AdxSolTargetSolution.ComponentRuntimeMain.ServerName, _cfgConfig))) != AdxServer.CST_RESPONSE_OK) {
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, result);
				return;
			}

			WriteInfoMessage($"Verify Runtime Port {pnPort} Available succeeded !");
			WriteInfoMessage("---------------------------------------------------------------------");
		}

		#region Get Path List methods

		/// <summary>
		/// Writes to pstrFileDest the Apache directory candidates found on the solution's main
		/// host, one "key;value" line each.
		/// </summary>
		public void GetApacheDirList(string pstrFileDest)
		{
			var list = new Hashtable();


			WriteInfoMessage("Starting Parameter Helper process for parameter application.http.apachedir");

			// This list comes from the main host, while the SQL and Oracle lists below use the
			// database host.
			if (SolutionMainHost == null)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_INCONSISTENCY, "Missing Main host of working solution, Target solution file is incomplete !");
				return;
			}
			var srvMain = ServerProvider.GetServer(SolutionMainHost, _cfgConfig);
			var client = ConnectClient(srvMain);
			if (client == null)
			{
				return;
			}

			var resp = _solutionCTRL.ApachedirList(client, list, _cfgConfig);
			if (resp != AdxServer.CST_RESPONSE_OK)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "An error occurred during the values retrieving ! - " + srvMain.GetHostName());
				return;
			}
			try
			{
				// On ï¿½crase l'existant
				File.Delete(pstrFileDest);

				foreach (string key in list.Keys)
				{
					var line = key + ";" + list[key] + "\r\n";
					File.AppendAllText(pstrFileDest, line);
				}
			}
			catch (Exception e)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "An error occurred during result file saving ! ", e);
				return;
			}

			WriteInfoMessage("Parameters retrieving ended with success");
			WriteInfoMessage("---------------------------------------------------------------------");
		}

		/// <summary>
		/// Writes the SQL Server instance names reported by the database host to pstrFileDest, one
		/// name per line.
		/// </summary>
		public void GetSQLInstanceList(string pstrFileDest)
		{
			var instanceList = new List<String>();

			WriteInfoMessage("Starting Parameter Helper process for parameter database.lornetro.sqlinstance");

			if (SolutionDatabaseHost == null)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_INCONSISTENCY, "Missing Database host of working solution, Target solution file is incomplete !");
				return;
			}
			var srvSol = ServerProvider.GetServer(SolutionDatabaseHost, _cfgConfig);
			var sadfsq = ConnectClient(srvSol);
			if (sadfsq == null)
			{
				return;
			}

			var response = _solutionCTRL.SQLInstanceList(sadfsq, instanceList, _cfgConfig);
			if (response != AdxServer.CST_RESPONSE_OK)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "An error occurred during the values retrieving ! - " + srvSol.GetHostName(), response);
				return;
			}
			try
			{
				// On ï¿½crase l'existant
				File.Delete(pstrFileDest);

				foreach (var strInstance in instanceList)
				{
					var line = strInstance + "\r\n";
					File.AppendAllText(pstrFileDest, line);
				}
			}
			catch (Exception e)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "An error occurred during result file saving ! ", e);
				return;
			}

			WriteInfoMessage("Parameters retrieving ended with success !");
			WriteInfoMessage("---------------------------------------------------------------------");
		}

		/// <summary>
		/// Connects a client to the server, trying up to three times with 60 seconds between
		/// attempts, so about two minutes of waiting before giving up. On failure it exits with an
		/// execution error and returns null, and callers simply return on null.
		/// </summary>
		private ISadFsq ConnectClient(IServer srvSol)
		{
			var sadfsq = ClientBuilder.NewSadfsq(srvSol, _cfgConfig);

			var response = "Nok";

			// tryCount is a class field reset here, so overlapping calls would share the same
			// counter.
			tryCount = 3;

			while (response != AdxServer.CST_RESPONSE_OK && tryCount > 0)
			{
				// The pause and the waiting message are skipped on the first attempt only, when
				// tryCount still equals 3.
				if (tryCount != 3)
				{
					Thread.Sleep(60 * 1000);
					WriteInfoMessage("Waiting for connection on target host " + srvSol.GetHostName());
				}

				response = sadfsq.Connect();

				tryCount -= 1;
			}

			if (response != AdxServer.CST_RESPONSE_OK)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "2-Could not connect to host " + srvSol.GetHostName() + " ! - ", response);
				return null;
			}
			return sadfsq;
		}

		/// <summary>
		/// Writes the SQL client installation paths reported by the database host as "key;value"
		/// lines. This is the candidate list for database.software.dbhome.
		/// </summary>
		public void GetSQLClientPathList(string pstrFileDest)
		{
			Hashtable list = new Hashtable();

			WriteInfoMessage("Starting Parameter Helper process for parameter database.software.dbhome");

			if (SolutionDatabaseHost == null)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_INCONSISTENCY, "Missing Database host of working solution, Target solution file is incomplete !");
				return;
			}

			var srvSol = ServerProvider.GetServer(SolutionDatabaseHost, _cfgConfig);

			var sadfsq = ConnectClient(srvSol);

			if (sadfsq == null)
			{
				return;
			}

			// The trailing null is passed as the fourth argument of SqlClientPath.
			var response = _solutionCTRL.SqlClientPath(sadfsq, list, _cfgConfig, null);

			if (response != AdxServer.CST_RESPONSE_OK)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "An error occurred during the values retrieving ! - " + srvSol.GetHostName(), response);
				return;
			}

			try
			{
				// On ï¿½crase l'existant
				File.Delete(pstrFileDest);

				foreach (string key in list.Keys)
				{
					var line = key + ";" + list[key] + "\r\n";
					File.AppendAllText(pstrFileDest, line);
				}
			}
			catch (Exception e)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "An error occurred during result file saving ! ", e);
				return;
			}

			WriteInfoMessage("Parameters retrieving ended with success");
			WriteInfoMessage("---------------------------------------------------------------------");
		}

		/// <summary>
		/// Writes the Oracle homes reported by the database host as "key;value" lines, also for
		/// database.software.dbhome. Dictionary keys here keep the reported values in a typed map
		/// instead of a Hashtable.
		/// </summary>
		public void GetOraHomeList(string pstrFileDest)
		{
			var databaseList = new Dictionary<string, string>();

			WriteInfoMessage("Starting Parameter Helper process for parameter 'database.software.dbhome'");

			if (SolutionDatabaseHost == null)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_INCONSISTENCY, "Missing Database host of working solution, Target solution file is incomplete !");
				return;
			}

			var srvSol = ServerProvider.GetServer(SolutionDatabaseHost, _cfgConfig);

			var sadfsq = ConnectClient(srvSol);

			if (sadfsq == null)
			{
				return;
			}

			var response = _solutionCTRL.OracleHomeList(sadfsq, databaseList, _cfgConfig);

			if (response != AdxServer.CST_RESPONSE_OK)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "An error occurred during the values retrieving " + srvSol.GetHostName(), response);
				return;
			}
			try
			{
				// On ï¿½crase l'existant
				File.Delete(pstrFileDest);

				// Each pair is written as the home key, a semicolon and its value, followed by a
				// CRLF line ending.
				foreach (var key in databaseList.Keys)
				{
					var line = key + ";" + databaseList[key] + "\r\n";
					File.AppendAllText(pstrFileDest, line);
				}
			}
			catch (Exception e)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "An error occurred during result file saving ! ", e);
				return;
			}

			WriteInfoMessage("Parameters retrieving ended with success");
			WriteInfoMessage("---------------------------------------------------------------------");
		}
		#endregion //Get Path List methods

		#endregion //methods
	}
}
