/*
 * Builds and checks the solution definition for the launcher, then reconciles it with the main
 * host. The program entry point and assembly loading live here too. LoadTargetSolution reads the
 * definition from an XML file or a semicolon list on the command line, settles SolutionName and
 * SolutionMainHost, and rejects definitions whose component hosts disagree. It stores the result
 * in AdxSolTargetSolution. LoadSolutionFromHost reads that field and the two settled values, and
 * checks them against the solutions already registered locally. It then connects to the main host
 * with retries, takes the host's solution.xml, stores the result in the local solution list and
 * returns it. Main installs a Ctrl-C handler and an assembly resolver before running LauncherMain,
 * and turns its result or any exception into the process exit code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Xml;
using log4net;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Launcher;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.Solution;

public partial class Launcher : CLauncherBase
{
    /// <summary>
    /// Path of an XML solution definition; LoadTargetSolution reads it before SolutionInfo, so
    /// SolutionInfo is ignored when both are given.
    /// </summary>
    [CommandLineSwitch("target", "Set target solution with Xml File")]
    [CommandLineAlias("T")]
    public string TargetSolution { get; set; }

    /// <summary>
    /// Semicolon list of name=, configpath=, servername= and label= pairs; it is read only when
    /// TargetSolution is empty.
    /// </summary>
    [CommandLineSwitch("solutioninfo", "Set target solution")]
    [CommandLineAlias("I")]
    public string SolutionInfo { get; set; }

        
    /// <summary>
    /// Returns the solution to use, or null after reporting through ExitWithMessage. It needs
    /// SolutionName and, for a solution not yet known locally, SolutionMainHost and
    /// AdxSolTargetSolution, as LoadTargetSolution leaves them.
    /// </summary>
    public IAdxSolution LoadSolutionFromHost()
    {
        if (_solutionCTRL.NullOrValue(SolutionName) == null)
        {
            ExitWithMessage(CExitCode.EXITCODE_CMDLINE, "Solution name not provided !");
            return null;
        }

        IAdxSolution solution = null;

        if (_moduleSolution.CAdxSolutionList.Contains(SolutionName))
        {
            WriteInfoMessage("Solution '" + SolutionName + "' already exists in Console. ");
            solution = (IAdxSolution) _moduleSolution.CAdxSolutionList[SolutionName];
            // Both hosts are compared as full names so that a short and a full spelling of the
            // same machine match.
            var fullHost = SolutionMainHost == null ? null : Server.GetFullHostName(SolutionMainHost, _cfgConfig);
            var host = Server.GetFullHostName(solution.Server, _cfgConfig);
            // With several runtime mains, the last one whose server matches the requested host, in
            // either full or raw form, takes the place of the stored server. A solution spread
            // over hosts then isn't reported as a mismatch.
            if (AdxSolTargetSolution?.ComponentRuntimeMains?.Count > 1)
            {
                var found = AdxSolTargetSolution.ComponentRuntimeMains.FindLast(p => p.ServerName == fullHost || p.ServerName == SolutionMainHost);
                if (found != null)
                {
                    host = Server.GetFullHostName(found.ServerName, _cfgConfig);
                }
            }
            // Example: requested host hostA, stored server hostB. Without the force-import
            // parameter this only warns and keeps the stored solution. With it, a fresh solution
            // bound to hostA replaces the stored one.
            if (SolutionMainHost != null && fullHost != host)
            {
                var forceVariable = _cfgConfig.GetModuleParameter(SolutionCST.CST_MODULE_SOLUTION_FORCEIMPORT_ENABLED_KEY);
                // ToUpper makes the YES/ON/TRUE test case-insensitive; a missing value yields null
                // and counts as not forced.
                var forceValue = _cfgConfig.GetValue(forceVariable)?.ToUpper();
                if (forceValue != "YES" && forceValue != "ON" && forceValue != "TRUE")
                {
                    PromptHelper.ShowPromptWarning("Warning: Solution hosts mismatch: " + fullHost + " <> " + host);
                }
                else
                {
                    WriteInfoMessage("Solution " + SolutionName + " already exists in Console !");
                    WriteInfoMessage("Replacing existing one");
                    solution = new CAdxSolution(SolutionName, _cfgConfig) {Server = SolutionMainHost };
                }
            }
        }
        else if (SolutionMainHost != null)
        {
            // A new solution starts from the target definition's XML, with the name and main host
            // taken from the settled values.
            solution = new CAdxSolution(AdxSolTargetSolution.ToXmlDef(), _cfgConfig) {Name = SolutionName, Server = SolutionMainHost};
            WriteInfoMessage("AdxSolution Name: " + solution.Name + "  Server: " + solution.Server + "  ConfigPath: " + solution.ConfigPath + "  Label: " + solution.Label);
        }
        else
        {
            ExitWithMessage(CExitCode.EXITCODE_CMDLINE, "Solution main host not provided !");
            return null;
        }

        // Paths match once trailing slashes or backslashes are trimmed and case is ignored, so
        // "/sol/x/" equals "/SOL/X".
        if(!string.IsNullOrEmpty(solution?.ConfigPath))
        {
            if (!string.IsNullOrEmpty(AdxSolTargetSolution?.ConfigPath) &&
                    !solution.ConfigPath.TrimEnd('/', '\\').Equals(AdxSolTargetSolution.ConfigPath.TrimEnd('/', '\\'),StringComparison.CurrentCultureIgnoreCase))
            {
                ExitWithMessage(CExitCode.EXITCODE_FORMATERROR, "Target Solution path mismatch: '" +
                    solution.ConfigPath + "' <> '" + AdxSolTargetSolution.ConfigPath+"'");
                return null;
            }
        }

        WriteInfoMessage("Loading Solutions list from target host: " + SolutionMainHost + " ");
        var server = ServerProvider.GetServer(SolutionMainHost,  _cfgConfig);
        using (IAdxAdmin aAdxAdmin = ClientBuilder.NewAdxAdmin(server, _cfgConfig))
        {
         
            // Any value other than the OK response makes the retry loop run at least once.
            var response = "Nok";
            tryCount = 3;//retry 3 times
            // The loop makes at most 3 connection attempts. The 60-second wait runs only before
            // the second and third attempts, so a host that never answers costs about two minutes
            // before the exit below.
            while (response != AdxServer.CST_RESPONSE_OK && tryCount>0)
            {
                if (tryCount != 3)
                {
                    Thread.Sleep(60 * 1000);
                    WriteInfoMessage("Waiting for connection on target host: " + SolutionMainHost);
                }
                response = aAdxAdmin.Connect();
                tryCount -= 1;
            }
            if (response != AdxServer.CST_RESPONSE_OK)
            {
                ExitWithMessage(CExitCode.EXITCODE_USAGE, "Could not connect to host " + server.GetHostName() + ". ", response);
                return null;
            }

            // The host's list is the authority for whether this solution exists on the main host.
            response = aAdxAdmin.GetListSolutions(out var solList);
            if (response != AdxServer.CST_RESPONSE_OK)
            {
                ExitWithMessage(CExitCode.EXITCODE_USAGE, "Could not get solution list from host " + SolutionMainHost + "! ", response);
                return null;
            }

           
            if (!solList.Contains(solution.Name))
            {
                ExitWithMessage(CExitCode.EXITCODE_PARAMETER, "Solution '" + solution.Name + "' not found. Server: " + SolutionMainHost);
                return null;
            }

            // Only a path mismatch with the host's copy is fatal; the name and host checks were
            // done above.
            var hostSolution = (CAdxSolution)solList[solution.Name];
            WriteInfoMessage("Solutions loaded from " + SolutionMainHost + ". Solution " + solution.Name + " " + (hostSolution == null? " NOT FOUND" : " found")+" ");

            // hostSolution is read here without a null check, so this line relies on the Contains
            // test above to guarantee the host list holds an entry under solution.Name.
            if (!solution.ConfigPath.TrimEnd('/', '\\').Equals(hostSolution.ConfigPath.TrimEnd('/', '\\'), StringComparison.CurrentCultureIgnoreCase))
            {
                ExitWithMessage(CExitCode.EXITCODE_FORMATERROR, "Solution path mismatch: " +
                    solution.ConfigPath + " <> " + hostSolution.ConfigPath);
                return null;
            }

            //Hosts are for info only. Does not really impact solution definition
            solution.Comment = hostSolution.Comment;
            solution.Label = hostSolution.Label;
            solution.Type = hostSolution.Type;
            // Setting hostSolution.Server keeps the locally chosen server, which is restored after
            // FromXml replaces the solution below.
            solution.Hostnames = hostSolution.Hostnames;
            //RuntimeMainList will be done locally at this step
            hostSolution.Server = solution.Server;

            // Removing any existing entry first lets Add store the new one under the same name
            // instead of meeting a duplicate key; SaveSolutions then persists the list.
            if (_moduleSolution.GetSolutionList().Contains(solution.Name) )
            {
                _moduleSolution.GetSolutionList().Remove(solution.Name);
            }
            _moduleSolution.GetSolutionList().Add(solution.Name, solution);
            _moduleSolution.SaveSolutions();

            //Get solution file from host
            WriteInfoMessage("Loading solution on target host " + solution.Server);

            // The remote path uses the host's own separator, because the host's platform may
            // differ from the local one.
            var defFile = solution.ConfigPath + aAdxAdmin.PfSeparator + "solution.xml";

            // A random number in the temp file name keeps concurrent runs from overwriting each
            // other's download.
            var tmpPath = ResourceHelper.GetTempDirectory(_cfgConfig) +
                Config.LocalPlatformSep +
                Convert.ToString(Config.RANDOM_GENERATOR.Next()) +
                ".xml";

            response = aAdxAdmin.AdxSadfsqCli.GetFile(defFile, tmpPath);
            if (response != AdxServer.CST_RESPONSE_OK)
            {
                ExitWithMessage(CExitCode.EXITCODE_USAGE, "Could not get solution from host " + solution.Server, response);
                return null;
            }

            //XmlDocument
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(tmpPath);
            }
            catch (Exception e)
            {
                ExitWithMessage(CExitCode.EXITCODE_USAGE, "Could not load solution file !", e);
                return null;
            }

            // Failing to remove the temp file is only traced, because the document is already in
            // memory.
            try
            {
                File.Delete(tmpPath);
            }
            catch (Exception e)
            {
                _cfgConfig.MODULETRACE.Error(e);
            }
            // FromXml rebuilds the solution from the host's definition, which drops the
            // descriptive fields set above; hence the restore that follows.
            solution = (CAdxSolution) solution.FromXml(doc);

            //restore local settings
            solution.Comment = hostSolution.Comment;
            solution.Label = hostSolution.Label;
            solution.Server = hostSolution.Server;
        }

        return solution;
    }

    //load Top solution from file.xml
    protected virtual void LoadTargetSolution()
    {
        // Starts empty, so SolutionInfo fills only the fields it names and leaves the rest at
        // their defaults.
        CAdxSolution target = new CAdxSolution(_cfgConfig);
        //from given xml file path
        if (!string.IsNullOrEmpty(TargetSolution))
        {
            WriteInfoMessage("Loading target Solution : " + FormatArguments(TargetSolution));
            var file = new XmlDocument();
            try
            {
                // FormatArguments is applied to the path before loading, and the same formatted
                // path is used in the log messages.
                file.Load(FormatArguments(TargetSolution));
                target = (CAdxSolution)target.FromXml(file);
                if (log.IsDebugEnabled) log.Debug(FormatArguments(TargetSolution) + " contents: " + file.OuterXml);
            }
            catch (Exception e)
            {
                ExitWithMessage(CExitCode.EXITCODE_FORMATERROR, "Target solution loading failed !", e);
                return;
            }
        }
        else if (!string.IsNullOrEmpty(SolutionInfo))
        {
            //from given name and hosts
            //solutioninfo name=demo;configpath=/path/solution;servername=host1,host2
            var info = FormatArguments(SolutionInfo);
            WriteInfoMessage("Loading SolutionInfo : " + info);
            // Keys match case-insensitively and unknown keys are skipped; a repeated key
            // overwrites the earlier one. Example: "name=demo;configpath=/p;servername=h1,h2"
            // gives Name demo, ConfigPath /p and Server "h1,h2" unsplit.
            var tokens = info?.Trim().Split(';');
            if (tokens != null)
            {
                foreach (var arg in tokens)
                {
                    if (arg.Trim().StartsWith("name=", true, null))
                    {
                        // Each Substring length equals its prefix length, for example 5 for
                        // "name=" and 11 for "configpath=".
                        target.Name = arg.Trim().Substring(5);
                    }
                    else if (arg.Trim().StartsWith("configpath=", true, null))
                    {
                        target.ConfigPath = arg.Trim().Substring(11);
                    }
                    else if (arg.Trim().StartsWith("servername=", true, null))
                    {
                        target.Server = arg.Trim().Substring(11);
                    }
                    else if (arg.Trim().StartsWith("label=", true, null))
                    {
                        target.Label = arg.Trim().Substring(6);
                    }
                }
            }
            WriteInfoMessage("SolutionInfo loaded: Name=" + target.Name +
                             "  ConfigPath=" + target.ConfigPath +
                             "  Server=" + target.Server +
                             "  Label=" + target.Label);
        }

        if (string.IsNullOrEmpty(TargetSolution) && string.IsNullOrEmpty(SolutionInfo))
        {
            ExitWithMessage(CExitCode.EXITCODE_CMDLINE, "You need to specify a parameter /solutioninfo:[name=solutionname;configpath=/path/solution/folders;servername=hosts] OR /target:[Xml file]");
            return;
        }

        if (target == null)
        {
            ExitWithMessage(CExitCode.EXITCODE_CMDLINE, "Target solution loading failed !");
            return;
        }

        AdxSolTargetSolution = target;

        // A name given on the command line wins; the definition's name is used only when none was
        // given.
        if (_solutionCTRL.NullOrValue(SolutionName) == null)
        {
            if (_solutionCTRL.NullOrValue(AdxSolTargetSolution.Name) != null)
            {
                SolutionName = AdxSolTargetSolution.Name;
            }
            else
            {
                ExitWithMessage(CExitCode.EXITCODE_CMDLINE, "Solution name not provided !");
                return;
            }
        }

        AdxSolTargetSolution.Name = SolutionName;
        if (SolutionName.Trim() != AdxSolTargetSolution.Name.Trim())
        {
            ExitWithMessage(CExitCode.EXITCODE_FORMATERROR, "Solution name mismatch: " + SolutionName.Trim() + " <> " + AdxSolTargetSolution.Name.Trim());
            return;
        }

        WriteInfoMessage("Checking solution name format");
        if (!_solutionCTRL.CheckSolutionName(SolutionName, _cfgConfig))
        {
            ExitWithMessage(CExitCode.EXITCODE_FORMATERROR, "Solution name check failed !");
            return;
        }

        // Passes when any one of the four sources names a host: the explicit switch, the
        // application component, the runtime main component or the solution server.
        if (SolutionMainHost == null)
        {
            if (AdxSolTargetSolution.ComponentApplication == null || _solutionCTRL.NullOrValue(AdxSolTargetSolution.ComponentApplication.ServerName) == null)
            {
                if (AdxSolTargetSolution.ComponentRuntimeMain == null || _solutionCTRL.NullOrValue(AdxSolTargetSolution.ComponentRuntimeMain.ServerName) == null)
                {
                    if (_solutionCTRL.NullOrValue(AdxSolTargetSolution.Server) == null)
                    {
                        ExitWithMessage(CExitCode.EXITCODE_CMDLINE, "Solution main host not provided !");
                        return;
                    }
                }
            }
        }

        // The three ifs run in order, so a later source overrides an earlier one. Example: Server
        // s1, application a1, runtime main r1 gives main host r1.
        if (SolutionMainHost == null)
        {
            if(_solutionCTRL.NullOrValue(AdxSolTargetSolution.Server) != null)
            {
                SolutionMainHost = AdxSolTargetSolution.Server;
            }
            if (AdxSolTargetSolution.ComponentApplication != null &&
                _solutionCTRL.NullOrValue(AdxSolTargetSolution.ComponentApplication.ServerName) != null)
            {
                SolutionMainHost = AdxSolTargetSolution.ComponentApplication.ServerName;
            }
            if (AdxSolTargetSolution.ComponentRuntimeMain != null &&
                _solutionCTRL.NullOrValue(AdxSolTargetSolution.ComponentRuntimeMain.ServerName) != null)
            {
                SolutionMainHost = AdxSolTargetSolution.ComponentRuntimeMain.ServerName;
            }
        }
        else
        {
            // An explicit main host overrides every host named in the definition.
            AdxSolTargetSolution.Server = SolutionMainHost;
            if (AdxSolTargetSolution.ComponentApplication != null)
            {
                AdxSolTargetSolution.ComponentApplication.ServerName = SolutionMainHost;
            }
            if (AdxSolTargetSolution.ComponentRuntimeMain != null)
            {
                AdxSolTargetSolution.ComponentRuntimeMain.ServerName = SolutionMainHost;
            }
        }
        // Fills the hosts still missing with the main host, so the comparisons below never see a
        // null where a component exists.
        if (AdxSolTargetSolution.Server == null)
        {
            AdxSolTargetSolution.Server = SolutionMainHost;
        }

        if (AdxSolTargetSolution.ComponentApplication != null &&
            AdxSolTargetSolution.ComponentApplication.ServerName == null)
        {
            AdxSolTargetSolution.ComponentApplication.ServerName = SolutionMainHost;
        }

        if (AdxSolTargetSolution.ComponentRuntimeMain != null &&
            AdxSolTargetSolution.ComponentRuntimeMain.ServerName == null)
        {
            AdxSolTargetSolution.ComponentRuntimeMain.ServerName = SolutionMainHost;
        }

        // Host names are compared as full names; with several runtime mains, one of them must
        // resolve to the main host.
        var host = Server.GetFullHostName(SolutionMainHost, _cfgConfig);
        var solhost = Server.GetFullHostName(AdxSolTargetSolution.Server, _cfgConfig);
        if (AdxSolTargetSolution?.ComponentRuntimeMains?.Count > 1)
        {
            if (AdxSolTargetSolution.ComponentRuntimeMains.Find(p => Server.GetFullHostName(p.ServerName, _cfgConfig).Equals(host)) == null)
            {
                ExitWithMessage(CExitCode.EXITCODE_FORMATERROR, "Solution hosts mismatch: Solution doesn't contain hostname " + host);
                return;
            }
        }
        else if (!solhost.Equals(host, StringComparison.CurrentCultureIgnoreCase))
        {
            ExitWithMessage(CExitCode.EXITCODE_FORMATERROR, "Solution hosts mismatch: " + solhost + " <> " + host);
            return;
        }
            

        if(AdxSolTargetSolution.ComponentApplication != null &&
           Server.GetFullHostName(AdxSolTargetSolution.ComponentApplication.ServerName, _cfgConfig)
            != host)
        {
            ExitWithMessage(CExitCode.EXITCODE_FORMATERROR, "Solution hosts mismatch " + AdxSolTargetSolution.ComponentApplication.ServerName + " !");
            return;
        }
        if (AdxSolTargetSolution.ComponentRuntimeMain != null && !string.IsNullOrEmpty(AdxSolTargetSolution.ComponentRuntimeMain.ServerName) &&
           Server.GetFullHostName(AdxSolTargetSolution.ComponentRuntimeMain.ServerName, _cfgConfig) != host)
        {
            ExitWithMessage(CExitCode.EXITCODE_FORMATERROR, "Solution hosts mismatch: " + AdxSolTargetSolution.ComponentRuntimeMain?.ServerName  + " !");
            return;
        }

        // A database host given on the command line replaces the one in the definition.
        if (SolutionDatabaseHost != null && AdxSolTargetSolution.ComponentDatabase != null)
        {
            AdxSolTargetSolution.ComponentDatabase.ServerName = SolutionDatabaseHost;
            
        }
        // A database component needs a server, whether it came from the switch or from the
        // definition.
        if (AdxSolTargetSolution.ComponentDatabase != null)
        {
            if (AdxSolTargetSolution.ComponentDatabase?.ServerName == null)
            {
                ExitWithMessage(CExitCode.EXITCODE_CMDLINE, "Database host not provided !");
                return;
            }
        }
    }

    /// <summary>
    /// Each Ctrl-C asks whether to quit; the default answer N resumes. The static counter makes the
    /// third press exit even without a yes.
    /// </summary>
    static protected void CancelHandler(object sender, ConsoleCancelEventArgs args)
    {
        //Implement Ctrl-Break/Ctrl-C handler
        PromptHelper.ShowPromptInfo("\nThe process has been interrupted.");
        var response = PromptHelper.EnterValue("Do you want to exit (Y/N) ?", "N", PromptHelper.EnterValueOption.Uppercase);
        cancelPushed++;
        if (cancelPushed > 2 || 
            (!string.IsNullOrEmpty(response) && response.Equals("y", StringComparison.InvariantCultureIgnoreCase)))
        {
            // Cancel = true keeps the process running after the handler returns; on exit,
            // Environment.Exit(-1) ends it at once.
            args.Cancel = false;
            PromptHelper.ShowPromptInfo("Exit");
            Environment.Exit(-1);
        }
        else
        {
            args.Cancel = true;
            PromptHelper.ShowPromptInfo("The process will resume... (" + response + ") \n");
        }
    }

    // Main entry point for the assembly
    public static void Main(string[] args)
    {
        if (log.IsDebugEnabled)
            log.Debug(MethodBase.GetCurrentMethod()?.Name + ": " + "[args=\"" + args + "\"]");

        // The handler is attached before the try, so Ctrl-C is handled during the whole run,
        // including LauncherMain.
        System.Console.CancelKeyPress += CancelHandler;

        string message = "Program finished. ";
        try
        {
            //need to attach handler in Main() method - otherwise won't work !!
            AppDomain.CurrentDomain.AssemblyResolve += MyResolveEventHandler;
            Thread.GetDomain().AssemblyResolve += MyResolveEventHandler;

            //Create launcher instance to avoid static methods
            Environment.ExitCode = new Launcher().LauncherMain(args);
        }
        catch (Exception globalException)
        {
            System.Console.ForegroundColor = Trace.ForegroundColorError;
            System.Console.Error.WriteLine(globalException.Message);
            System.Console.Error.WriteLine(globalException.StackTrace);
            message = globalException.Message;
            System.Console.ForegroundColor = Trace.ForegroundColorDefault;
            Environment.ExitCode = 1;
        }
        finally
        {
            //Only necessary for windows executable, so write an Enter to exit by yourself
            // even if the loop doesn't wait for any key
            if (!Config.QUIET)
            {
                // The final line labels exit code 0 SUCCESS and any other code ERROR; nothing is
                // shown when Config.QUIET is set.
                Config.Exit(Environment.ExitCode, message + Config.LocalPlatformBr +
                                                      $" Exit code = {Environment.ExitCode} - {(Environment.ExitCode==0? "SUCCESS":"ERROR")}");
            }
        }
    }

    /// <summary>
    /// Looks only for modules/&lt;simple name&gt;.dll under the base directory; returning null
    /// tells the runtime the assembly could not be found.
    /// </summary>
    public static Assembly MyResolveEventHandler(object sender, ResolveEventArgs args)
    {
        if (log.IsInfoEnabled)
            log.Info(MethodBase.GetCurrentMethod()?.Name );

        string root = AppDomain.CurrentDomain.BaseDirectory;
        Assembly assembly = null;

        // The part before the first comma is the simple assembly name; version, culture and key
        // token are ignored.
        string[] assemblyFullName = args.Name.Split(',');

        // first try the dll <AssemblyName>.dll in modules folder
        var assemblyDir = Path.Combine(root, "modules", assemblyFullName[0] + ".dll");
        if (File.Exists(assemblyDir))
        {
            try
            {
                // A load failure is logged and the null result is returned, so the runtime reports
                // the original resolution failure.
                assembly = Assembly.LoadFrom(assemblyDir);
            }
            catch (Exception e)
            {
                log.Fatal(e.Message, e);
                if (Config.GDEBUG) log.Error(e.StackTrace);
            }
        }

        return assembly;
    }
}
