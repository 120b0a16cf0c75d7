/*
 * Builds the command-line help text for the solution launcher and supplies console helpers that
 * list solutions, folders and components. GetHelpMessage extends the base class text by appending
 * option descriptions, defaults read from shared constants, and sample command lines, each ended
 * with the platform line break from Config. PromptHelperLauncher holds no state of its own. Its
 * folder methods ask a SolutionCtrl for the folder XML and read FOLDER nodes from it,
 * ShowSolutionFolders walks a solution list, and GetListComponents filters an install's components
 * by family and optional status. The Menu enum gives a numeric code to each interactive menu
 * entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using log4net;
using System.Linq;

using BeldeLix.Console.Comm;

namespace BeldeLix.Console.Solution
{
	public partial class Launcher : BeldeLix.Console.Launcher.CLauncherBase
	{
		#region Fields

		/// <summary>
		/// Logger named after the declaring type, found by reflection, so this static initializer
		/// resolves to Launcher without writing the type name.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Module identifier "solution"; static readonly, so it is set once when the class
		/// initializes and is shared by every Launcher instance.
		/// </summary>
		private static readonly string CST_MODULE_NAME = "solution";
		/// <summary>
		/// Static, so one value is shared by all Launcher instances for the life of the process; it
		/// starts at zero.
		/// </summary>
		private static int cancelPushed = 0;

		#endregion Fields

		#region Methods

		/// <summary>
		/// Display help
		/// </summary>
		/// <returns></returns>
		protected override string GetHelpMessage()
		{
			string helpCommandLine;
			// Starts from the base class help so the common options come first; every section
			// below is appended after that text.
			helpCommandLine = base.GetHelpMessage();
			// Each help line ends with Config.LocalPlatformBr, the platform line break. The help
			// presents -target and -solutioninfo as alternative ways to name the solution, with
			// -account listed among the mandatory parameters.
			helpCommandLine += "Mandatory parameters: " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-target:[xmlFile.xml] or -T:[xmlFile.xml] : \"model\" file path " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "OR in place of -target:xmlFile.xml " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-solutioninfo:'name=[solutionname];configpath=[folders path];servername=[hostname];label=[the solution label]' or -I:[...] " + Console.Resources.Configuration.Config.LocalPlatformBr;
			// The default port shown is read from CommCST.CST_DEFAULT_ADXD_PORT when the text is
			// built, so the help follows that constant.
			helpCommandLine += "-account:host=[AdxAdmin hostname];user=[AdxAdmin user];pass=[CRYPT:AdxAdmin encrypted password];port=[AdxAdmin port - default:" + CommCST.CST_DEFAULT_ADXD_PORT + "]  /a:host=[...] " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;

			helpCommandLine += "Options: " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-solution:[solutionname] or -S:[solutionanme] : name of the target solution " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-host:[host] or -H:[host] : target application server " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-dbhost:[host] or -B:[host] : database target server " + Console.Resources.Configuration.Config.LocalPlatformBr;
			// Documents database levels 1, 2 and 3; this method only describes the levels and does
			// not check any value.
			helpCommandLine += "-database:[level] or -D:[level] : configure IDLE database in solution (level : 1 = generate; 2 = execution; 3 = full)" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-application or -A : configure IDLE application in solution " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-main or -M : configure IDLE MAIN runtime " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-full : configure IDLE FULL runtime " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-importsolution : import an existing solution in the Console " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;

			// The generatescript parameters are a semicolon-separated key=value string, the same
			// form used by the folder, export, copy and remote import sections below.
			helpCommandLine += "-generatescript:[parameters] : generate the script to configure the Database, Application, Runtime, or other type of scripts from the command line. " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "parameters: " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "family=[APPLICATION/RUNTIME/DATABASE/SQLCERTIFICATE]; destination=[c:\\tmp]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;

			helpCommandLine += "-folder:[parameters] or -F:[parameters] : import folder " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "parameters: " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "folder=[folderNameToImport];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "histo=[name: name of the historical file, if necessary];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "svg=[svgName: directory name of the SVG or absolute full path]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			// string.Format puts CommCST.SizeData in {0} and the line break in {1}; the index
			// default on the next line follows the same pattern with CommCST.SizeIndex.
			helpCommandLine += string.Format("data=[data files size. Default: {0}]; {1}", CommCST.SizeData, Console.Resources.Configuration.Config.LocalPlatformBr);
			helpCommandLine += string.Format("index=[default: {0}];{1}", CommCST.SizeIndex, Console.Resources.Configuration.Config.LocalPlatformBr);
			helpCommandLine += "x3user=[default: ADMIN - for V6 only];x3pwd=[user password - for V6 only]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			// One statement appends two help lines; each half carries its own line break.
			helpCommandLine += "dosref=[reference folder. Default: X3];" + Console.Resources.Configuration.Config.LocalPlatformBr +
               "doscop=[folder copy];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "nodata=[0 or 1]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "usegrp=[0 or 1 : Create filegroups (default: 1) for SQLServer / Use Nologging option for Oracle ]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "nosuperv=[Do not initialize the Supervisor. 0 or 1. Default: 0]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "modetest=[0 or 1];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "delsvg=[0 or 1];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "histonly=[0 or 1]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "usedbimport=[Use database BulkCopy. 0 or 1. Default: 0]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "originalsize=[Size read from SRF config. 0 or 1. Default: 0]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "runtime=[runtime name in multi-main solution]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "runtimeservername=[runtime hostname in multi-main solution]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "multithreads=[0 or 1 : Activate parallelized import of tables. Default: 0];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			// The thread default comes from SolutionHelper.DefaultMaxMultiThreads; the export and
			// copyfolder sections read the same constant, so all three show one value.
			helpCommandLine += string.Format("maxthreads=[max. number of concurrent tables to import - default: {0}];{1}",SolutionHelper.DefaultMaxMultiThreads,Console.Resources.Configuration.Config.LocalPlatformBr);
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;

			// Each command section lists its keys in full, so a key such as nodata, usedbimport or
			// maxthreads appears again here with its own documented default.
			helpCommandLine += "-export:[parameters] or -E:[parameters] : export a folder " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "parameters: " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "folder=[folderNameToExport];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "svg=[svg foldername or absolute full path]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "nodata=[0 or 1. Default: 0]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "usedbimport=[Use database BulkCopy. 0 or 1. Default: 0]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "deletesvgfolder=[Delete SVG directory before export, if exists. 0 or 1. Default: 1]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "runtime=[runtime name in multi-main solution];runtimeservername=[runtime hostname in multi-main solution];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "multithreads=[0 or 1 : Activate parallelized import of tables. Default: 0];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += string.Format("maxthreads=[max. number of concurrent tables to export - default: {0}];{1}", SolutionHelper.DefaultMaxMultiThreads, Console.Resources.Configuration.Config.LocalPlatformBr);
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;
			
			// Keys repeat from the import section but defaults can differ by section. For example,
			// doscop is documented here with default X3, while under -folder it has no stated
			// default.
			helpCommandLine += "-copyfolder:[parameters] or -U:[parameters] : duplicate a folder  " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "parameters: " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "sourcefolder=[folder to copy];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "sourcehistofolder=[name of the historical file]" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "destfolder=[new foldername];svg=[svgName]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "svg=[svg foldername]" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "nodata=[0 or 1. Default: 0. 0 = export data. 1 = data won't be exported, will export structure only]" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "usedbexportimport=[use native database dump];usegrp=[flag 0/1. 1 = Create filegroups. Default: 1. Reserved to SQLServer]" + Console.Resources.Configuration.Config.LocalPlatformBr;
			// Three placeholders: {0} is CommCST.SizeData, {1} is CommCST.SizeIndex, {2} is the
			// line break.
			helpCommandLine += string.Format("data=[data files size. Default: {0}];index=[default: {1}]; {2}", CommCST.SizeData, CommCST.SizeIndex, Console.Resources.Configuration.Config.LocalPlatformBr);
			helpCommandLine += "x3user=[for V6 only];x3pwd=[user password - for V6 only]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "dosref=[reference folder. Default: X3];doscop=[folder copy. Default: X3]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "runtime=[runtime name in multi-main solution];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "runtimeservername=[runtime hostname in multi-main solution]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "multithreads=[0 or 1 : Activate parallelized import/export of tables. Default: 0];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += string.Format("maxthreads=[max. number of concurrent tables to import/export - default: {0}];{1}", SolutionHelper.DefaultMaxMultiThreads, Console.Resources.Configuration.Config.LocalPlatformBr);
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;
			
			// The remote import section documents source-side connection keys. sourceport shows
			// the same default port constant as -account.
			helpCommandLine += "-remoteimport:[parameters] : import an existing folder from a remote X3 server to an other X3 server " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "parameters: " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "sourcesolutionname=[source solution name]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "sourceservername=[source server host name]; " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "sourceuser=[source AdxAdmin user Id - for V6 only];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "sourcepassword=[for V6 only];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "sourceport=[source AdxAdmin port. default: " + CommCST.CST_DEFAULT_ADXD_PORT + "];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "sourceconfigpath=[];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "sourcefolder=[source foldername to copy];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "sourcesvg=[SVG foldername used to export data of the source folder];" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "usedbimport=[Use database BulkCopy. 0 or 1. Default: 0];  " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;
			
			// From here on the entries are standalone switches rather than key=value parameter
			// strings.
			helpCommandLine += "-create or -C : create solutions.xml file and Console solution " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-debug or -d : Debug mode, verbose logs " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-quiet: Quiet mode, warnings an errors only are logged" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-logfile:[log filename. ex : 'myImportSEED.tra'] : change the default log filename 'gtrace.tra' for specific needs. " + Console.Resources.Configuration.Config.LocalPlatformBr;
		    helpCommandLine += "-confighome:[HomeProfile directory] Default=C:\\Users\\[user]\\AppData\\Roaming\\Vendor\\Console. ex : 'C:\\Vendor\\consoleprofile' " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-restricted: Use restricted mode if Vendor AdxAdmin service has not Administrator rights, the Console will suggest to launch specific scripts manually. " + Console.Resources.Configuration.Config.LocalPlatformBr;			
			helpCommandLine += "-verifport:[Runtime Port Number]  Verify Runtime port available.  Example: -VerifPort:20100 " + Console.Resources.Configuration.Config.LocalPlatformBr;			
			helpCommandLine += "-ApacheDirList:[filename.txt] Directory list of installed Apache Servers. Example Apache 2.2.25 : C:\\Program Files (x86)\\Apache Software Foundation\\Apache2.2\\ " + Console.Resources.Configuration.Config.LocalPlatformBr;			
			helpCommandLine += "-SQLInstanceList:[filename.txt]  Save in [filename] list of SQL instances on the target database server " + Console.Resources.Configuration.Config.LocalPlatformBr;			
			helpCommandLine += "-SQLClientPathList:[filename.txt]  Save in [filename] list of SQL installations & Paths located on the database host " + Console.Resources.Configuration.Config.LocalPlatformBr;
            helpCommandLine += "-OraHomeList:[filename.txt]  Save in [filename] list of Oracle installations & Paths located on the database host " + Console.Resources.Configuration.Config.LocalPlatformBr;
            // The cryptpassphrase example shows the CRYPT: prefix used for the pass value in
            // -account.
            helpCommandLine += "-cryptpassphrase:[passphrase in clear text] Encrypt clear text to X3 encrypted password. Ex : -cryptpassphrase:Test returns 'CRYPT:taosvbQesdo' " + Console.Resources.Configuration.Config.LocalPlatformBr;
            helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;

			// The samples are ready-to-run command lines. A trailing ^ is the Windows cmd
			// line-continuation character, so the sample reads as one command across the printed
			// lines.
			helpCommandLine += "Samples: "+ Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "Import a folder under Linux + mono: " + Console.Resources.Configuration.Config.LocalPlatformBr;
			// No line break is added here. The -account and -folder arguments in the next append
			// continue the same mono command on one output line.
			helpCommandLine += "mono LauncherSolution.exe  -solutioninfo:'name=SQLLINUX01;configpath=/Vendor/SQLLINUX01/folders;servername=myhost.vendor.example;'";
			helpCommandLine += " -account:'host=myhost.vendor.example;user=vendor;pass=CRYPT:XXXX' -folder:'folder=MYSEED;svg=SVG' " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "Export a folder:" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "\"LauncherSolution.exe\"  -solutioninfo:'name=MYSOLUTION;configpath=c:\\Vendor\\MYSOLUTION\\folders;servername=test.myhost.com;'  ^ " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-export:'folder=SEED;svg=SVG;deletesvgfolder=1;nodata=0;usedbimport=0;' ^ " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-account:'host=test.myhost.com;user=vendor;pass=ENTER_THE_ACCOUNT_PASSWORD;port=1895;'  -logfile:'exportfolder.tra'" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "Create a solution: " + Console.Resources.Configuration.Config.LocalPlatformBr;
			// As with the mono sample, this append has no line break, so the -account and -create
			// arguments that follow print on the same line.
			helpCommandLine += "\"LauncherSolution.exe\" -solutioninfo:'name=X3V12;label=X3V12 label;servername=test.myhost.com;configpath=D:\\Vendor\\X3V12\\folders;' ^";
			helpCommandLine += " -account:'host=test.myhost.com;user=vendor;pass=CRYPT:encryptedPassword' -create " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "Configure database: " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "\"LauncherSolution.exe\" -target:'d:\\Vendor\\x3ConfigureDATABASE.xml' -database:3  ^" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-account:'host=test.myhost.com;user=vendor;pass=CRYPT:encryptedPassword;port=1895;' -logfile:'x3ConfigureDATABASE.tra'" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "Configure application: " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "\"LauncherSolution.exe\" -target:'d:\\Vendor\\x3ConfigureAPPLICATION.xml' -application ^" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-account:'host=test.myhost.com;user=vendor;pass=CRYPT:encryptedPassword;port=1895;' -logfile:'x3ConfigureAPPLICATION.tra'" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "Configure runtime: " + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "\"LauncherSolution.exe\" - target:'x3ConfigureRUNTIMEs.xml' -main ^" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += "-account:'host=test.myhost.com;user=vendor;pass=CRYPT:encryptedPassword;port=1895;' -logfile:'x3ConfigureRUNTIMEs.tra'" + Console.Resources.Configuration.Config.LocalPlatformBr;
			helpCommandLine += Console.Resources.Configuration.Config.LocalPlatformBr;
			
			// The last entry has no trailing line break, so the returned text ends right after the
			// -console description.
			helpCommandLine += "-console: Launch LauncherSolution program in Interactive mode";

			return helpCommandLine;
		}
		
		#endregion
		
		#region enum
		///
		/// List of menu in interactive mode
		///
		enum Menu {
			/// <summary>
			/// Members carry explicit values with gaps, so each keeps its code whatever its
			/// position in the list. DisplayAdvancedFeatures (35) is declared after DisplayPrompt
			/// (40), and Enum.GetValues returns members sorted by value, not by declaration order.
			/// Being nested without a modifier, the enum is private to Launcher.
			/// </summary>
			ListSolutions = 1,
			CreateSolution = 2,
			ImportExistingSolution = 3,
			RemoveExistingSolution = 4,
            ConnectToAdxSolution = 5,
			RuntimeEngines = 9,				
			ExportFolder = 10,
			ImportFolder = 11,
			CopyFolder = 13,
			ImportRemoteFolder = 14,
			ChangePassword = 15,
			EditParameters = 16,
			ConfigureDatabase = 18,
			ConfigureRuntime = 19,
			ConfigureApplication = 20,
			EncryptPassword = 23,
			DecryptPassword = 24,
			DecryptorPasswordWebserver = 25,
			ImportArchiveFromRemoteFolder = 26,
            DeleteFolder = 27,
            LaunchAINSTCONS = 28,
            LaunchAINSTALL = 29,
            BatchScript = 30,
            CheckUpdateScript = 31,
			DisplayPrompt = 40,
			DisplayAdvancedFeatures = 35,
			ExitProgram = 50
		}
		#endregion
	}

    /// <summary>
    /// Prompt helper. Duplicate of BeldeLix.Console.Comm.PromptHelper
    /// </summary>
    public class PromptHelperLauncher
    {
        /// <summary>
        /// Prints a header and one tab-separated row per solution (name, server, label, type). It
        /// returns the names in the order SolutionsValues yields them. With a null list, no rows
        /// are printed and an empty list is returned.
        /// </summary>
        internal static List<string> ShowSolutionFolders(BeldeLix.Console.AdxComponents.CAdxSolutionList solutions,Console.Resources.Configuration.Config cfgConfig)
        {
            List<string> solutionNames = new List<string>();
            
            // solutions?.Count is null for a null list, and String.Format renders null as empty
            // text, so the line then reads "List solutions: ".
            BeldeLix.Console.Comm.PromptHelper.ShowPromptInfo(String.Format("List solutions: {0}", solutions?.Count));
            BeldeLix.Console.Comm.PromptHelper.ShowPromptInfo("SolutionName\t Server\t \t \t \t Label");

            if (solutions != null)
            {
                foreach (AdxComponents.IAdxSolution s in solutions.SolutionsValues)
                {
                    // Names are collected in the same loop that prints the rows, so the returned
                    // list matches the printed order one to one.
                    solutionNames.Add(s.Name);
                    BeldeLix.Console.Comm.PromptHelper.ShowPromptInfo(s.Name + " \t " + s.Server + " \t " + s.Label + " \t " + s.Type);
                }
            }
            return solutionNames;
        }

        /// <summary>
        /// Returns the ID attribute of each FOLDER node in the XML that LoadFoldersListFromAdxAdmin
        /// returns. A null document, no matching nodes, or a node without a non-empty ID adds
        /// nothing, so the result is never null but may be empty. Example: FOLDER nodes with
        /// ID="SEED" and ID="" give a list holding only SEED.
        /// </summary>
        public static List<string> ListExistingFolders(AdxComponents.IAdxSolution openedSolution, SolutionCtrl solutionCTRL,Console.Resources.Configuration.Config cfgConfig)
        {
            XmlNodeList folders;
            // The XPath is absolute, so only FOLDER elements directly under ACTUAL under the
            // INFOFOLDERS root match. The null-conditional leaves folders null when no document
            // comes back.
            folders=solutionCTRL.LoadFoldersListFromAdxAdmin(openedSolution, cfgConfig)?.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER"); //Web and AI2 server node return node POINT

            List<string> existingFoldersList = new List<string>();

            if (folders!=null && folders.Count>0)
            {
                foreach (XmlNode folderNode in folders)
                {            
                    // Attributes["ID"] is null when the attribute is absent, and ?.InnerText then
                    // yields null, which the next check drops along with an empty ID.
                    string fName = folderNode.Attributes["ID"]?.InnerText;

                    if (!String.IsNullOrEmpty(fName))
                        existingFoldersList.Add(fName);
                }

             }
             return existingFoldersList;
        }

        /// <summary>
        /// Reads the same FOLDER nodes as ListExistingFolders but prints a header and one row per
        /// folder instead of returning names. A null document or no matches prints only the count
        /// line and the header.
        /// </summary>
        public static void ShowSolutionFolders(AdxComponents.IAdxSolution openedSolution, SolutionCtrl solutionCTRL,Console.Resources.Configuration.Config cfgConfig)
        {
            XmlNodeList folders;
            folders=solutionCTRL.LoadFoldersListFromAdxAdmin(openedSolution, cfgConfig)?.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER"); //Web and AI2 server node return node POINT

            // folders?.Count concatenates as empty text when no document was returned, giving
            // "List folders: ".
            BeldeLix.Console.Comm.PromptHelper.ShowPromptInfo("List folders: " + folders?.Count);
            BeldeLix.Console.Comm.PromptHelper.ShowPromptInfo("FolderName\t \t Version\t \t \t Update\t Language");

            if (folders!=null && folders.Count>0)
            {                
                foreach (XmlNode folderNode in folders)
                {            
                    string fName = folderNode.Attributes["ID"]?.InnerText;
                    // Origine starts as an empty string, while the other fields stay null when
                    // their child element is missing; either way the concatenated row shows
                    // nothing in that column.
                    string fOrigine = "";
                    // Each ./CHILD lookup is relative to the current FOLDER node, and ?.InnerText
                    // turns a missing child into null instead of throwing.
                    string fUpdateDate = folderNode.SelectSingleNode("./UPDATE")?.InnerText;
                    string fLangues = folderNode.SelectSingleNode("./LANGS")?.InnerText;
                    string fRelease=folderNode.SelectSingleNode("./RELEASE")?.InnerText;
                    string fVersion=null, fPatch=null;

                    if (folderNode.SelectSingleNode("./ORIGINE")!=null)
                    {
                        fOrigine = folderNode.SelectSingleNode("./ORIGINE")?.InnerText;
                    }
                    
                    // VERSION and PATCH are read only when the folder has no NEWVER child. With
                    // NEWVER present both stay null and their columns print empty.
                    if (folderNode.SelectSingleNode("./NEWVER")==null)
                    {
                        fVersion = folderNode.SelectSingleNode("./VERSION")?.InnerText;
                        fPatch = folderNode.SelectSingleNode("./PATCH")?.InnerText;
                    }
                    // Row order is name, origin, version, release, patch, update date, languages,
                    // separated by a tab and a space.
                    BeldeLix.Console.Comm.PromptHelper.ShowPromptInfo(fName + "\t " + fOrigine + "\t " + fVersion + "\t " + fRelease + "\t " + fPatch + "\t " + fUpdateDate + "\t " + fLangues);
                }

             }
        }

        /// <summary>
        /// Pads each non-empty value with spaces to at least 10 characters, joins the values with "
        /// \t " and writes the line to the console. Longer values are kept whole, and a null or
        /// empty value gets no padding, so only its separator is printed. Example: ("abc", "")
        /// gives "abc" plus 7 spaces, " \t ", then " \t ".
        /// </summary>
        public static void WriteTable(params string[] stringList)
        {
            string display = string.Empty;
            int countColumn = 10;

            foreach (string myString in stringList)
            {
                string paddedValue = myString;
                // IsNullOrEmpty is checked first, so a null entry never reaches Length; the loop
                // adds one space at a time until the length reaches countColumn.
                while (!string.IsNullOrEmpty(paddedValue) && paddedValue.Length < countColumn)
                    paddedValue += " ";

                // The separator follows every value including the last, so the printed line always
                // ends with " \t ".
                display += paddedValue + " \t ";
            }
            System.Console.WriteLine(display);

        }

        /// <summary>
        /// Passes null as status, which means no status filter: every component of the given family
        /// is returned.
        /// </summary>
        public static List<BeldeLix.Console.AdxComponents.IAdxComponent> GetListComponents(BeldeLix.Console.AdxComponents.CAdxInstall adxInst, string family)
        {
            return GetListComponents(adxInst, family, null);
        }

        /// <summary>
        /// Walks adxInst.Components in order and keeps those whose Family equals family by ordinal,
        /// case-sensitive string comparison. When status has a value, the component must also have
        /// that status. The result is a new list, empty when nothing matches.
        /// </summary>
        public static List<BeldeLix.Console.AdxComponents.IAdxComponent> GetListComponents(BeldeLix.Console.AdxComponents.CAdxInstall adxInst, string family, BeldeLix.Console.AdxComponents.CAdxComponentStatus? status)
        {

            List<BeldeLix.Console.AdxComponents.IAdxComponent> filteredList = new List<BeldeLix.Console.AdxComponents.IAdxComponent>();
            foreach (BeldeLix.Console.AdxComponents.IAdxComponent c in adxInst.Components)
            {
                if (c.Family == family)
                {
                    // && binds tighter than ||, so this reads as (status given and equal) or (no
                    // status given). Example: status null keeps every family match; status set
                    // keeps only components whose Status equals it.
                    if (status != null && c.Status == status || status == null)
                        filteredList.Add(c);
                }
            }
            return filteredList;
        }

    }
}
