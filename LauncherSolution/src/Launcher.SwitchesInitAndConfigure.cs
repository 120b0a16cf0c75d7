/*
 * Implements the launcher's command-line switches for copying and importing folders, importing a
 * solution and running environment checks, plus start-up initialisation and the batch or
 * interactive configuration of the application, database and runtime components. The folder
 * switches split a semicolon-separated "key=value" string, collect the options, load both the
 * target and the host solution, then hand everything to one copy or import call. Each Configure
 * method follows the same order: pick the solution to read (the loaded target in batch mode, the
 * openedSolution field otherwise), read the host solution, refuse to go on if the host component
 * is not in the expected state, build a component from the host's XML values overlaid with the
 * target's keys, then run a configurator through MonitorConfigurator. Init must run before
 * configuration because InitModule creates _moduleSolution and _solutionCTRL, which the import and
 * Configure methods use.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Reflection;
using System.Xml.Xsl;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using System.Diagnostics;
using log4net;
using BeldeLix.Console.Configuration;
using System.Transactions;
using BeldeLix.Console.Launcher;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Solution.Configurators;
using Trace = BeldeLix.Console.Traces.Trace;

namespace BeldeLix.Console.Solution
{
	public partial class Launcher : CLauncherBase
	{



		/// <summary>
		/// Setting this switch runs the whole copy; the value is an option string such as
		/// "sourcefolder=A;destfolder=B;nodata=0". Unknown keys are ignored.
		/// </summary>
		[CommandLineSwitch( "copyfolder", "Copy folder" ),CommandLineAlias("U")]
		public string DuplicateFolder
		{
			set
			{
				// FormatArguments normalises the raw switch value before the emptiness check, so a
				// value made only of blanks is refused with exit code 26.
				string folderDuplicateInfo = FormatArguments(value);

				if (string.IsNullOrEmpty(folderDuplicateInfo?.Trim()))
				{
					ExitWithMessage( 26, "Null value for copy folder is not allowed" );
					return;
				}

				// Each item is trimmed again below before its prefix is tested, so blanks around
				// ';' do no harm.
				string[] foldersInfos = folderDuplicateInfo?.Trim().Split(';');
				LoadTargetSolution();
				// The host copy of the solution is kept here because the runtime passed to
				// CopyFolder is resolved from it after parsing.
				IAdxSolution localOpenedSolution = LoadSolutionFromHost();

				string srcFolder = null, srcHistoFolder = null, dstFolder = null;
				// Defaults used when a key is absent: no data copied, SQL filegroups used, and the
				// user, password, reference folder and copy folder fall back to the literals
				// below.
				bool nodata = true;
				bool bUseDbExportImport = false;
				// Default backup folder name is "SVG" followed by a twelve-digit timestamp down to
				// the minute, so two runs in different minutes get different names.
				string svgfolder = "SVG" + DateTime.Now.ToString("yyyyMMddHHmm");
				// Sizes are kept as strings here and passed unparsed to CopyFolder; the
				// FolderImport switch parses them instead.
				string sizeData = BeldeLix.Console.Comm.CommCST.SizeData.ToString();
				string sizeIdx = BeldeLix.Console.Comm.CommCST.SizeIndex.ToString();
				bool bUseGrp = true;
				string x3user = "ADMIN";
				string x3pwd = "";
				string refFolder = "X3";
				string copFolder = "X3";
				string runtime = null;
				string runtimeServer = null;
				bool bMultithreadSave = false;
				int nbThreads = 0;

				if (foldersInfos != null)
				{
					foreach (string folderInfo in foldersInfos)
					{
						// The value starts after the 13-character prefix "sourcefolder="; for
						// "sourcefolder=DEMO" the result is "DEMO".
						if (folderInfo.Trim().StartsWith("sourcefolder=", true, null))
						{
							srcFolder = folderInfo.Trim().Substring(13);
						}
						// This test opens its own if/else chain, so an item that matched
						// "sourcefolder=" is still tested against the keys below without matching
						// any of them.
						if (folderInfo.Trim().StartsWith("sourcehistofolder=", true, null))
						{
							srcHistoFolder = folderInfo.Trim().Substring("sourcehistofolder=".Length);
						}
						else if (folderInfo.Trim().StartsWith("destfolder=", true, null))
						{
							// "destfolder=" is 11 characters long, so Substring(11) keeps only the
							// folder name.
							dstFolder = folderInfo.Trim().Substring(11);
						}
						else if (folderInfo.Trim().StartsWith("svg=", true, null))
						{
							svgfolder = folderInfo.Trim().Substring(4);
						}
						else if (folderInfo.Trim().StartsWith("nodata=", true, null))
						{
							// Any value other than exactly 1, compared without case, turns data
							// copying back on; "nodata=0" or "nodata=yes" both give false.
							nodata = (string.Compare(folderInfo.Trim(), "nodata=1", true) == 0);
						}
						else if (folderInfo.Trim().StartsWith("usegrp=",StringComparison.InvariantCultureIgnoreCase))
						{
							bUseGrp = (string.Compare(folderInfo.Trim(), "usegrp=1", true) == 0);
						}
						else if (folderInfo.Trim().StartsWith("usedbexportimport=", true, null))
						{
							// Items are applied in order, so "usedbexportimport=1;nodata=0" ends
							// with nodata false, while "nodata=0;usedbexportimport=1" ends with it
							// true.
							bUseDbExportImport = (string.Compare(folderInfo.Trim(), "usedbexportimport=1", true) == 0);
							if(bUseDbExportImport)
								// USEDBEXPORTIMPORT activate de fact the NODATA !  because Tables rows will be exported/imported during DB phase
								nodata = true;

						}
						else if (folderInfo.Trim().StartsWith("data=", true, null))
						{
							// Stored as text without validation; "data=500" gives "500".
							sizeData = folderInfo.Trim().Substring(5);
						}
						else if (folderInfo.Trim().StartsWith("index=", true, null))
						{
							sizeIdx = folderInfo.Trim().Substring(6);
						}
						else if (folderInfo.Trim().StartsWith("dosref=", true, null))
						{
							// "dosref=" and "doscop=" are both 7 characters, hence the same offset
							// for both keys.
							refFolder = folderInfo.Trim().Substring(7);
						}
						else if (folderInfo.Trim().StartsWith("doscop=", true, null))
						{
							copFolder = folderInfo.Trim().Substring(7);
						}
						else if (folderInfo.Trim().StartsWith("x3user=", true, null))
						{
							x3user = folderInfo.Trim().Substring(7);
						}
						else if (folderInfo.Trim().StartsWith("x3pwd=", true, null))
						{
							x3pwd = folderInfo.Trim().Substring(6);
						}
						else if (folderInfo.Trim().StartsWith("runtime=", true, null))
						{
							runtime = folderInfo.Trim().Substring("runtime=".Length);
						}
						else if (folderInfo.Trim().StartsWith("runtimeservername=", true, null))
						{
							runtimeServer = folderInfo.Trim().Substring("runtimeservername=".Length);
						}
						else if (folderInfo.Trim().StartsWith("multithreads=", true, null))
						{
							// Multithreading is only granted when it is requested and the solution
							// can both export and import multithreaded, since a copy does both.
							bool bRequestMultiThreads = string.Compare(folderInfo.Trim(), "multithreads=1", true) == 0;
							bool canImportMultiThread = true;
							bool canExportMultiThread = true;
							// The check uses the openedSolution field, not the host copy loaded
							// above; when that field is null both capabilities stay true and the
							// request alone decides.
							if (openedSolution != null)
							{
								var solHelper = new SolutionHelper(openedSolution, SolutionHelper.GetDefaultRuntime(openedSolution)?.ToXml(), _cfgConfig);
								canExportMultiThread = solHelper.CanExportMultiThreaded();
								canImportMultiThread = solHelper.CanImportMultiThreaded();

							}
							// Example: "multithreads=1" with export supported but import not gives
							// false.
							bMultithreadSave = bRequestMultiThreads && canImportMultiThread && canExportMultiThread;
						}
						else if (folderInfo.Trim().StartsWith("maxthreads=", true, null))
						{
							string nbThreadsStr = folderInfo.Trim().Substring("maxthreads=".Length);
							if (!string.IsNullOrEmpty(nbThreadsStr))
							{
								// TryParse writes 0 when it fails, so "maxthreads=abc" leaves
								// nbThreads at 0, the same as an absent key.
								int.TryParse(nbThreadsStr, out nbThreads);
							}
						}
					} // foreach
				}

				// Start from the host's default runtime; a named runtime only replaces it when the
				// host actually has one with that name and server.
				var compRuntime = SolutionHelper.GetDefaultRuntime(localOpenedSolution);
				if (!string.IsNullOrEmpty(runtime))
				{
					// First look if this runtime exists, if yes take it
					compRuntime = localOpenedSolution.GetComponentRuntimeMain(runtime, runtimeServer) ?? compRuntime;
				}
				// The runtime is passed by name and server name rather than as an object.
				CopyFolder(srcFolder,srcHistoFolder, dstFolder, nodata, bUseDbExportImport, svgfolder, sizeData, sizeIdx, bUseGrp, x3user, x3pwd,
					refFolder, copFolder, compRuntime.Name, compRuntime.ServerName, bMultithreadSave, nbThreads);
			}
		}

		/// <summary>
		/// Same "key=value;..." format as copyfolder, but the options go into an ImportOptions
		/// object whose defaults are set once below.
		/// </summary>
		[CommandLineSwitch( "folder", "Folder import" ),CommandLineAlias("F")]
		public string FolderImport
		{
			set
			{
				// An empty or blank value exits with code 26 before any solution is loaded.
				string folderDuplicateInfo = FormatArguments(value);

				if (string.IsNullOrEmpty(folderDuplicateInfo?.Trim()))
				{
					ExitWithMessage(26, "Null value for argment 'folder' is not allowed");
					return;
				}

				// Facilite le retour indice du dossier seed
				ImportOptions options = new ImportOptions() {
					FolderName = "SEED",
					FolderHistoName = "",
					SvgName = "SVG",
					SizeData = CommCST.SizeData,
					SizeIdx = CommCST.SizeIndex,
					UseSqlFilegroups = true,
					SafeX3Usr = "ADMIN",
					SafeX3Pwd = "",
					ReferenceFolder = "X3",
					CopyFolder = "X3",
					Nodata = false,
					UseDbImport = false,
					DelSvg = false,
					SizeFromSrf = false,
					NoSupervisorInit = false,
					TestMode = false,
					OnlyHisto = false,
					MultiThreadsMode = false
				};
				// Both solutions are loaded before parsing because the multithreads key reads the
				// openedSolution field.
				string[] foldersInfos = folderDuplicateInfo?.Trim().Split(';');
				LoadTargetSolution();
				LoadSolutionFromHost();

				if (foldersInfos != null)
				{
					foreach (string folderInfo in foldersInfos)
					{
						if (folderInfo.Trim().StartsWith("folder=", StringComparison.InvariantCultureIgnoreCase))
						{
							// "folder=" is 7 characters, so "folder=SEED2" gives "SEED2".
							options.FolderName = folderInfo.Trim().Substring(7);
						}
						else if (folderInfo.Trim().StartsWith("histo=", StringComparison.InvariantCultureIgnoreCase))
						{
							options.FolderHistoName = folderInfo.Trim().Substring(6);
						}
						else if (folderInfo.Trim().StartsWith("svg=", StringComparison.InvariantCultureIgnoreCase))
						{
							options.SvgName = folderInfo.Trim().Substring(4);
						}
						else if (folderInfo.Trim().StartsWith("data=", StringComparison.InvariantCultureIgnoreCase))
						{
							int parsedSize;
							// A size that is not a valid integer is ignored silently and the
							// CommCST default stays in place.
							if (Int32.TryParse(folderInfo.Trim().Substring(5), out parsedSize))
							{
								options.SizeData = parsedSize;
							}
						}
						else if (folderInfo.Trim().StartsWith("index=", StringComparison.InvariantCultureIgnoreCase))
						{
							int parsedSize;
							if (Int32.TryParse(folderInfo.Trim().Substring(6), out parsedSize))
							{
								options.SizeIdx = parsedSize;
							}
						}
						else if (folderInfo.Trim().StartsWith("x3user=", StringComparison.InvariantCultureIgnoreCase))
						{
							options.SafeX3Usr = folderInfo.Trim().Substring(7);
						}
						else if (folderInfo.Trim().StartsWith("x3pwd=", StringComparison.InvariantCultureIgnoreCase))
						{
							options.SafeX3Pwd = folderInfo.Trim().Substring(6);
						}
						else if (folderInfo.Trim().StartsWith("dosref=", StringComparison.InvariantCultureIgnoreCase))
						{
							options.ReferenceFolder = folderInfo.Trim().Substring(7);
						}
						else if (folderInfo.Trim().StartsWith("doscop=", StringComparison.InvariantCultureIgnoreCase))
						{
							options.CopyFolder = folderInfo.Trim().Substring(7);
						}
						else if (folderInfo.Trim().StartsWith("nodata=", StringComparison.InvariantCultureIgnoreCase))
						{
							// As with the copy switch, only the literal value 1 turns a flag on;
							// any other value turns it off, even when the default is already
							// false.
							options.Nodata = (string.Compare(folderInfo.Trim(), "nodata=1", true) == 0);
						}
						else if (folderInfo.Trim().StartsWith("usegrp=", StringComparison.InvariantCultureIgnoreCase))
						{
							options.UseSqlFilegroups = (string.Compare(folderInfo.Trim(), "usegrp=1", true) == 0);
						}
						else if (folderInfo.Trim().StartsWith("nosuperv=", StringComparison.InvariantCultureIgnoreCase))
						{
							options.NoSupervisorInit = (string.Compare(folderInfo.Trim(), "nosuperv=1", true) == 0);
						}
						else if (folderInfo.Trim().StartsWith("modetest=", true, null))
						{
							options.TestMode = (string.Compare(folderInfo.Trim(), "modetest=1", true) == 0);
						}
						else if (folderInfo.Trim().StartsWith("delsvg=", true, null))
						{
							options.DelSvg = (string.Compare(folderInfo.Trim(), "delsvg=1", true) == 0);
						}
						else if (folderInfo.Trim().StartsWith("histonly=", true, null))
						{
							options.OnlyHisto = (string.Compare(folderInfo.Trim(), "histonly=1", true) == 0);
						}
						else if (folderInfo.Trim().StartsWith("usedbimport=", true, null))
						{
							options.UseDbImport = (string.Compare(folderInfo.Trim(), "usedbimport=1", true) == 0);
						}
						else if (folderInfo.Trim().StartsWith("originalsize=", true, null))
						{
							options.SizeFromSrf = (string.Compare(folderInfo.Trim(), "originalsize=1", true) == 0);
						}
						else if (folderInfo.Trim().StartsWith("runtime=", true, null))
						{
							// Runtime and RuntimeServername are left unset when absent; they are
							// not given defaults in the initialiser.
							options.Runtime = folderInfo.Trim().Substring("runtime=".Length);
						}
						else if (folderInfo.Trim().StartsWith("runtimeservername=", true, null))
						{
							options.RuntimeServername = folderInfo.Trim().Substring("runtimeservername=".Length);
						}
						else if (folderInfo.Trim().StartsWith("multithreads=", true, null))
						{
							// Unlike the copy switch, only import capability is checked here,
							// because this path only imports.
							bool bRequestMultiThreads = (string.Compare(folderInfo.Trim(), "multithreads=1", true) == 0);
							bool canImportMultiThread = true;
							if (openedSolution!=null)
							{
								canImportMultiThread = new SolutionHelper(openedSolution, SolutionHelper.GetDefaultRuntime(openedSolution)?.ToXml(), _cfgConfig).CanImportMultiThreaded();

							}
							options.MultiThreadsMode = bRequestMultiThreads && canImportMultiThread;
						}
						else if (folderInfo.Trim().StartsWith("maxthreads=", true, null))
						{
							int nbThreads = 0;
							string nbThreadsStr = folderInfo.Trim().Substring("maxthreads=".Length);
							if (!string.IsNullOrEmpty(nbThreadsStr))
							{
								int.TryParse(nbThreadsStr, out nbThreads);
							}
							// Only a positive count is stored, so "maxthreads=0" or a parse
							// failure keeps whatever MaxNumberOfThreads the options object already
							// had.
							if (nbThreads > 0)
							{
								options.MaxNumberOfThreads = nbThreads;
							}
						}
					} // foreach
				}
				// All parsed options go to the import in a single call; nothing in this setter
				// checks that the named folders exist.
				ImportFolderFromBatch(options);
			}
		}

		/// <summary>
		/// The switch value is ignored; the host solution is registered under its own name in the
		/// module's solution list.
		/// </summary>
		[CommandLineSwitch( "importsolution", "Import Solution in the Console environment")]
		public string ImportSolution
		{
			set
			{
				LoadTargetSolution();
				var importedSolution = LoadSolutionFromHost();
				
				if(importedSolution != null)
				{
					// An existing entry with the same name is removed first, so importing twice
					// replaces it rather than adding a duplicate.
					if (_moduleSolution.GetSolutionList().Contains(importedSolution.Name))
						_moduleSolution.GetSolutionList().Remove(importedSolution.Name);
					_moduleSolution.GetSolutionList().Add(importedSolution.Name, importedSolution);
					// The list is persisted right away, so the import survives the end of this
					// run.
					_moduleSolution.SaveSolutions();
					WriteInfoMessage("Solution '"+ importedSolution.Name + "', server '"+importedSolution.Server+"' has been imported");
				}
			}
		}

		/// <summary>
		/// The four list switches that follow just pass their raw value to the matching Get method.
		/// </summary>
		[CommandLineSwitch( "ApacheDirList", "Directory list of installed Apache Servers" )]
		public string ApacheDirList
		{
			set
			{
				GetApacheDirList(value);
			}
		}

		[CommandLineSwitch( "SQLInstanceList", "Retrieve list of running SQLServer Instance" )]
		public string SQLInstanceList
		{
			set
			{
				GetSQLInstanceList(value);
			}
		}

		[CommandLineSwitch("SQLClientPathList", "Retrieve list of installed SQLServer client software")]
		public string SQLClientPathList
		{
			set
			{
				GetSQLClientPathList(value);
			}
		}

		[CommandLineSwitch("OraHomeList", "Retrieve list of installed Oracle client software")]
		public string OraHomeList
		{
			set
			{
				GetOraHomeList(value);
			}
		}

		/// <summary>
		/// For this and the other Verif boolean switches the value is ignored; setting the switch
		/// runs the check, and a distinct code selects which one DoVerifDB performs.
		/// </summary>
		[CommandLineSwitch("VerifSQLNet", "Verification of file SQLNET.ora")]
		public bool VerifSQLNet
		{
			set
			{
				DoVerifDB(3);
			}
		}

		[CommandLineSwitch( "VerifORADba", "Verification of DBA Rights" )]
		public bool VerifORADba
		{
			set
			{
				DoVerifDB(0);
			}
		}

		[CommandLineSwitch( "VerifOraDBS", "Verification of Dbs directory" )]
		public bool VerifOraDBS
		{
			set
			{
				DoVerifDB(1);
			}
		}

		/// <summary>
		/// The integer value is the port to test and is passed unchanged.
		/// </summary>
		[CommandLineSwitch("VerifPort", "Verify Runtime port available")]
		public int VerifPort
		{
			set
			{
				DoVerifPort(value);
			}
		}

		[CommandLineSwitch( "VerifSA", "Verification of sa user" )]
		public bool VerifSA
		{
			set
			{
				DoVerifDB(2);
			}
		}
		///////////////////////////////////////////////////////////////////////
		private void EscapePushed()
		{
			// Escape from any prompt ends the process at once with exit code -1, skipping the rest
			// of the run.
			PromptHelper.ShowPromptInfo( "Exit" );
			Environment.Exit( -1 );
		}
		///////////////////////////////////////////////////////////////////////
		private void BackPushed()
		{
			// The exception propagates out of the prompt call that raised the event, unwinding to
			// the code that handles the return to the main menu.
			throw new BackException( "Back to main menu" );
		}

		///////////////////////////////////////////////////////////////////////
		public override int Init(string[] cmdLine)
		{
			// Batch mode is set before anything is written, so the messages below already follow
			// batch rules.
			Trace.RunMode = Trace.RunningMode.BatchMode;

			// to be platform independant ForegroundColorDefault => to Green on linux
			Trace.ForegroundColorDefault = System.Console.ForegroundColor;

			// Set Colors 
            // MANTIS 55383 on n'utilise plus des couleurs calculées en fonction du thème mais deux couleurs fixes
            // On n'autorise pas la couleur Yellow sur fond blanc
            if (System.Console.BackgroundColor==ConsoleColor.White)
            {
                Trace.ForegroundColorInfo = System.ConsoleColor.Blue;
                Trace.ForegroundColorWarning = System.ConsoleColor.DarkYellow;
            }

			// subscribe to escape event
			PromptHelper.Instance.EscapeClicked += new PromptHelper.EscapeDelegate(EscapePushed);

			// subscribe to back event
			PromptHelper.Instance.BackClicked += new PromptHelper.BackDelegate(BackPushed);

			PromptHelper.Config = _cfgConfig;

            WriteInfoMessage( string.Format( "{0} {1} {2}  ", _textHelper?.GetText("frmConsole"), _cfgConfig.GetConsoleVersion(), DateTime.Now ) );

			// The guard avoids building the debug string when debug logging is off.
			if (log.IsDebugEnabled)
			{
				log.Debug($"{MethodInfo.GetCurrentMethod().Name}: {"[cmdLine=\"" + cmdLine + "\"]"}");
			}

			// The result of InitModule is not checked here; Init returns 0 whether or not the
			// module loaded.
			InitModule();

			return 0;
		}

		///////////////////////////////////////////////////////////////////////
		public bool InitModule()
		{
			// bRes starts false and is only set by the load and init calls below.
			bool bRes = false;
			// The flag is only set after a successful load and init, so a failed attempt is tried
			// again on the next call.
			if ( !_bmoduleInit )
			{
				try
				{
					CVirtualConsole virtual_console = new CVirtualConsole();

					_moduleSolution = new ModuleSolution();

					// ModuleInit runs only when ModuleLoad succeeded, and _solutionCTRL is taken
					// from the module only in that case.
					bRes = _moduleSolution.ModuleLoad();

					if ( bRes )
					{
						bRes = _moduleSolution.ModuleInit( virtual_console );

						_solutionCTRL = _moduleSolution.SolutionCtrl;
					}
				}
				catch( Exception load_ex )
				{
					// Any exception during load or init counts as failure; it is logged when error
					// logging is on and is not rethrown.
					bRes = false;
					if ( log.IsErrorEnabled )
					{
						log.Error( "Could not load module solution" );
						log.Error( load_ex );
					}
				}

				_bmoduleInit = bRes;
			}

			return bRes;
		}

		/// <summary>
		/// Configuration de l'Application
		/// </summary>
		public void ConfigureApplication(bool batchMode)
		{
			// 0 Message Start
			WriteInfoMessage("Starting Application configuration process");

			// 1. Chargement de la solution localement
			IAdxSolution openedSolution = null;	// la configuration à mettre à jour
			// Batch mode reads the parameters from the loaded target solution; interactive mode
			// uses the solution already held in the field.
			if (batchMode)
			{
				LoadTargetSolution();
				openedSolution = AdxSolTargetSolution;
			}
			else
			{
				// Utilisation name openedSolution comme variable globale (ancien nom adxSolution)
				openedSolution = this.openedSolution;
			}
			// Création si ce composant n'existe pas
			if (openedSolution.ComponentApplication == null)
			{
				// Creating a default Application component here lets the key copy below run even
				// when the parameters defined none.
				CreateDefaultTargetComponentApplication(openedSolution);
			}

			/* Recuperation de la configuration sauvegardee sur le chemin requis pour la chaine de caracteres XML
               Recuperation des informations sur la configuration de l'epplication a configurer*/
			IAdxSolution host_solution = LoadSolutionFromHost();
			// Configuration only goes ahead when the host's Application component is still IDLE;
			// anything else exits with an inconsistency code.
			if (host_solution.ComponentApplication.Status != CAdxComponentStatus.IDLE)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_INCONSISTENCY, "Application component is already configured. No action needed.");
				return;
			}

			IAdxComponent defaultRuntime = host_solution.DefaultMainRuntimeComponent;
			// The null-conditional makes a missing main runtime pass this check, because null
			// never equals IDLE; only a present but unconfigured runtime stops here.
			if(defaultRuntime?.Status == CAdxComponentStatus.IDLE )
			{
				ExitWithMessage(CExitCode.CST_RC_KO_INCONSISTENCY, "Runtime component NOT configured. Please configure the MAIN Runtime first.");
				return;
			}

			WriteInfoMessage( "Creating Application configurator." );

			//D-00889 : Get parameters from solution the file
			XmlDocument current_component_values = _solutionCTRL.GetXmlValueFromComponent(host_solution.ComponentApplication, host_solution);

			//D-00889 : Update with values contained in the XML
			CAdxComponent component_to_config = (CAdxComponent)_solutionCTRL.GetComponentFromXmlValue(current_component_values);

			// The type is copied from the host component, not from the parameters.
			component_to_config.Type = host_solution.ComponentApplication.Type;

			foreach(string key in  openedSolution.ComponentApplication.Keys())
			{
				// Keys under "component.application." are skipped, so those values keep what the
				// host holds and only the remaining settings come from the parameters.
				if ( !(key.StartsWith("component.application.")))
				{
					component_to_config[key] = openedSolution.ComponentApplication.GetStringValue(key);
				}
			}
			ApplicationConfigurator configurator = new ApplicationConfigurator(
				host_solution, 
				component_to_config.ToXml(), 
				host_solution.DefaultMainRuntimeComponent.ToXml(), // pass also a Runtime required for validation
				new string[] { "/valfil" }, _solutionCTRL, _cfgConfig);
			// Any result other than OK, including a success with warning, is treated as a failure
			// here.
			if (MonitorConfigurator(configurator) != CExitCode.OK)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "Error during component configuration !");
				return;
			}

			WriteInfoMessage( "Application configuration succeeded" );
			WriteInfoMessage( "---------------------------------------------------------------------");
		}

		private void ConfigureDatabasePrompt()
		{
			PromptHelper.ShowPromptInfo("1. " + DBConfigName(ConfigureDbType.GENERATION));
			PromptHelper.ShowPromptInfo("2. " + DBConfigName(ConfigureDbType.EXECUTION));
			PromptHelper.ShowPromptInfo("3. " + DBConfigName(ConfigureDbType.FULL));
			// FULL is proposed as the default, but TryParse writes 0 over it when the entry is not
			// a number, and ConfigureDatabase's range check then decides.
			int dbConfigureType = ConfigureDbType.FULL;
			int.TryParse(PromptHelper.EnterValue( $"Select the configuration mode : (Default: {dbConfigureType} - {DBConfigName(dbConfigureType)})",
				dbConfigureType.ToString() ), out dbConfigureType);

			ConfigureDatabase(dbConfigureType, false);

		}

		// Genere les scripts pour upgrade DB ainsi que l'upgrade en lui meme
		public void ConfigureDatabase(int configureType, bool batchMode)
		{
			// The name is computed before validation so the start message can show "Unknown" for a
			// bad type.
			string dbConfigureName = DBConfigName(configureType);
			WriteInfoMessage("Starting Database configuration process (type: " + configureType + " = " + dbConfigureName + ")");

			// Utilisation des define de la classe DatabaseConfigurator
			if (configureType < ConfigureDbType.GENERATION || configureType > ConfigureDbType.FULL)
			{
				ExitWithMessage(CExitCode.EXITCODE_FORMATERROR, "Wrong database configuration type ! - " + configureType);
				return;
			}

			IAdxSolution openedSolution = null;
			if (batchMode)
			{
				LoadTargetSolution();
				openedSolution = AdxSolTargetSolution;
			}
			else
			{
				// Utilisation name openedSolution comme variable globale (ancien nom adxSolution)
				openedSolution = this.openedSolution;
			}

			// Création si ce composant n'existe pas
			if (openedSolution.ComponentDatabase == null)
			{
				CreateDefaultTargetComponentDatabase(openedSolution);
			}

			IAdxSolution host_solution = LoadSolutionFromHost();
			// Only an IDLE host database component may be configured.
			if (host_solution.ComponentDatabase.Status != CAdxComponentStatus.IDLE)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_INCONSISTENCY, "Database component already configured !");
				return;
			}
			WriteInfoMessage("Creating database configurator.");

			XmlDocument current_component_values = _solutionCTRL.GetXmlValueFromComponent(host_solution.ComponentDatabase, host_solution);
			CAdxComponent component_to_config = (CAdxComponent)_solutionCTRL.GetComponentFromXmlValue(current_component_values);
			component_to_config.Type = host_solution.ComponentDatabase.Type;
			foreach (string key in openedSolution.ComponentDatabase.Keys())
			{
				// As for the application, keys under "component.database." keep the host values.
				if (!key.StartsWith("component.database."))
				{
					// Crypt sql server password - SOLNX3-2177
					if (key == "database.software.sqlinternalpwd" &&
					    openedSolution.ComponentDatabase.GetStringValue(key).StartsWith("CRYPT:") == false)
					{
						component_to_config[key] = Comm.Client.AdxServer.CryptPasswd(openedSolution.ComponentDatabase.GetStringValue(key));
					}
					else if (key == "database.software.sqlsystempwd" &&
					    openedSolution.ComponentDatabase.GetStringValue(key).StartsWith("CRYPT:") == false)
					{
						component_to_config[key] = Comm.Client.AdxServer.CryptPasswd(openedSolution.ComponentDatabase.GetStringValue(key));
					}
					else if (key == "database.software.orainternalpwd" &&
					    openedSolution.ComponentDatabase.GetStringValue(key).StartsWith("CRYPT:") == false)
					{
						component_to_config[key] = Comm.Client.AdxServer.CryptPasswd(openedSolution.ComponentDatabase.GetStringValue(key));
					}
					else
					{
						component_to_config[key] = openedSolution.ComponentDatabase.GetStringValue(key);
					}
				}
			}
			// A missing manualconf key defaults to "False", which keeps the manual branch below
			// off.
			if (component_to_config.ContainsKey("component.database.manualconf") == false)
			{
				component_to_config["component.database.manualconf"] = Boolean.FalseString;
			}
			string destFolder = null;
			// The comparison ignores case, so "True" and "TRUE" both mark a manual database.
			if (component_to_config["component.database.manualconf"].ToUpper() == "TRUE")
			{
				WriteInfoMessage("Manual database detected");
				// On ne peut pas ecrire les script dans mode manuel !
				if (configureType != ConfigureDbType.GENERATION)
				{
					ExitWithMessage(CExitCode.CST_RC_KO_INCONSISTENCY, "Operation not permitted on manually configured database.");
					return;
				}

				// specifier destFolder
				destFolder = openedSolution.ComponentDatabase.GetStringValue("component.database.localscriptpath");
				// With no local script path in the parameters, the user is prompted, and the
				// default offered depends on whether the console runs on Linux.
				if (string.IsNullOrEmpty(destFolder))
				{
					var uxPath = SolutionHelper.IsConsoleRunningOnLinux() ? "/Vendor/" : @"c:\temp\database";
					// Prompt for destFolder 
					destFolder = PromptHelper.EnterValue( "Enter local destination folder to generate scripts ("
						+ uxPath + ")", uxPath );
				}
				PromptHelper.ShowPromptInfo("Scripts will be generated in folder '" + destFolder + "'");
			}
			// destFolder stays null unless the database is manual.
			var configurator = new DatabaseConfigurator(host_solution, component_to_config.ToXml(), configureType, destFolder, _solutionCTRL, _cfgConfig);

			// 4. Configuration de l'ensemble des parametres de la source de donnees
			if (MonitorConfigurator(configurator) != CExitCode.OK)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "Error during component configuration !");
				return;
			}

			WriteInfoMessage( "Database configuration succeeded" );
			WriteInfoMessage( "---------------------------------------------------------------------" );
		}

		/// <summary>
		/// Used both for menu text and for messages; any value outside the three known types gives
		/// "Unknown" instead of failing.
		/// </summary>
		private static string DBConfigName(int configureType)
		{
			string result = null;
			switch (configureType)
			{
				case ConfigureDbType.GENERATION:
					result = "Generate scripts";
					break;
				case ConfigureDbType.EXECUTION:
					result = "Execute scripts";
					break;
				case ConfigureDbType.FULL:
					result = "Full configuration";
					break;
				default:
					result = "Unknown";
					break;
			}
			return result;
		}

		///////////////////////////////////////////////////////////////////////
		/// <summary> Full X3 runtime instance configuration </summary>
		public void ConfigureFull(bool batchMode)
		{
			WriteInfoMessage("Starting Full Runtime configuration process");
			LoadTargetSolution();
			// This method always loads the target solution, whatever batchMode says.
			IAdxSolution openedSolution = base.AdxSolTargetSolution;
			// Recuperation de la configuration sauvegardee sur le chemin requis pour la chaine de caracteres XML
			IAdxSolution host_solution = LoadSolutionFromHost();

			IAdxComponent newRuntime = null;
			// If several FULL runtimes are defined, the loop keeps the last one.
			foreach (IAdxComponent component in openedSolution.Components)
				if (component.Family == "RUNTIME" && component.Type == "FULL")
					newRuntime = component;

			if (newRuntime == null)
			{
				ExitWithMessage(26, "Error : FULL runtime component definition is missing from your parameters.");
				return;
			}

			IAdxComponent currentFullRuntime = null;
			// The host runtime is matched by family, type and name, ignoring case, so "Rt1" and
			// "RT1" count as the same runtime.
			foreach (IAdxComponent component in host_solution.Components)
				if (component.Family == "RUNTIME" && component.Type == "FULL" && component.Name.Equals(newRuntime.Name, StringComparison.InvariantCultureIgnoreCase))
					currentFullRuntime = component;

			// Ajout du composant si il n'existe pas 
			if (currentFullRuntime == null && host_solution.ComponentRuntimeMains.Count >= 1)
			{
				host_solution.Components.Add(newRuntime);
			}

			WriteInfoMessage("Creating " + (currentFullRuntime == null ? "NEW" : "") + " runtime configurator " + (newRuntime?.Name) + "  " + newRuntime?.Type + ".");

			// Comportement identique a environnement Main
			XmlDocument current_component_values = _solutionCTRL.GetXmlValueFromComponent(host_solution.DefaultMainRuntimeComponent, host_solution);
			CAdxComponent component_to_config = (CAdxComponent)_solutionCTRL.GetComponentFromXmlValue(current_component_values);
			component_to_config.Type = newRuntime.Type;
			// A blank name in the parameters falls back to the main runtime's name.
			component_to_config.Name = !string.IsNullOrEmpty(newRuntime.Name?.Trim()) ?  newRuntime.Name : host_solution.DefaultMainRuntimeComponent.Name ;

			// Unlike the application and database paths, every key is copied here, including the
			// component-level ones.
			foreach (string key in newRuntime.Keys())
			{
				string value = newRuntime.GetStringValue(key);
				if (key == "runtime.login.adxservicepwd")
				{
					// The service password is encrypted only when it is non-blank and not already
					// prefixed "CRYPT:"; otherwise it is copied as given.
					if (!string.IsNullOrEmpty(value?.Trim()) && !value.StartsWith("CRYPT:"))
					{
						component_to_config[key] = AdxServer.CryptPasswd(value);
						continue;
					}
				}
				component_to_config[key] = value;
			}
			RuntimeConfigurator configurator = new RuntimeConfigurator(
				host_solution,
				component_to_config.ToXml(),
				host_solution.ComponentApplication.ToXml(), new string[] { "/FULL" }, _solutionCTRL, _cfgConfig);

			int response = MonitorConfigurator(configurator);
			// A success with warning is accepted here, unlike the other Configure methods.
			if ( response != CExitCode.OK && response != CExitCode.ConfigureSucceededWithWarning)
			{
				ExitWithMessage(CExitCode.CST_RC_KO_EXECUTION, "Error during component configuration !");
				return;
			}

			WriteInfoMessage("Full runtime " + newRuntime.Name + " configuration succeeded");
			WriteInfoMessage("---------------------------------------------------------------------");
		}


		///////////////////////////////////////////////////////////////////////
		/// <summary> Configuration de l'Application et du MAIN Runtime  </summary>
		public void ConfigureMain(bool batchMode)
		{
			// 0 Message Start
			WriteInfoMessage("Starting Main Runtime configuration process");

			// 1. Chargement de la solution localement
			IAdxSolution openedSolution = null;	// la configuration à mettre à jour
			// Same choice of source solution as ConfigureApplication.
			if (batchMode)
			{
				LoadTargetSolution();
				openedSolution = AdxSolTargetSolution;
			}
			else
			{
				// Utilisation name openedSolution comme variable globale (ancien nom adxSolution)
				openedSolution = this.openedSolution;
			}

			// Création si ce composant n'existe pas
			IAdxComponent targetMainRuntime = openedSolution.DefaultMainRuntimeComponent;
			// The new default runtime is read again, so the single-runtime branch below configures it.
			if (targetMainRuntime == null)
			{
				CreateDefaultTargetComponentRuntime(openedSolution);
				targetMainRuntime = openedSolution.DefaultMainRuntimeComponent;
			}

			IAdxSolution host_solution = LoadSolutionFromHost();

			// If there is more than 1 main runtime, we have to perform the for each loop
			if (openedSolution.ComponentRuntimeMains?.Count > 1)
			{
				// Each main runtime is configured in turn against the same host solution object,
				// in list order.
				foreach (IAdxComponent runtimeComponent in openedSolution.ComponentRuntimeMains)
					ConfigureMainRuntime(runtimeComponent, host_solution);
			}
			else
				ConfigureMainRuntime(targetMainRuntime, host_solution);
		}

	}
}
