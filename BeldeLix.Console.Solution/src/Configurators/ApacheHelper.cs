/*
 * Reads and writes Apache HTTP server settings for an application server, with every remote
 * command and file access going through the admin client in AdxAdmSolution and all logging through
 * the trace given to the constructor. ApacheAdvancedParams reads prefork, worker and winnt MPM
 * tuning values from a component's configuration and appends them as one bracketed block to a
 * local httpd.conf. GetApacheVersionDesc runs "httpd -v" on the target host, searching with
 * whereis on Unix when that fails, and returns the command output through strOut. GetApacheVersion
 * takes text of that kind and turns the minor version into a service name. FetchHttpPort copies
 * the remote httpd.conf into a local folder and reads the first Listen port found outside If
 * blocks.
 */
using System;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Traces;
using System.IO;
using System.Diagnostics;


namespace BeldeLix.Console.Solution.Configurators
{
    /// <summary>
    /// The methods share only the trace and the admin client, and none of them writes to either
    /// field.
    /// </summary>
    class ApacheHelper
    {

        /// <summary>
        /// Every remote command, file check and host name lookup goes through AdxSadfsqCli on this
        /// object, so it must be set before any method except ApacheAdvancedParams is called.
        /// </summary>
        public IAdxAdmin AdxAdmSolution { get; set; }



        /// <summary>
        /// Receives Info, Warning and Debug messages from every method.
        /// </summary>
        private MonitoredMemoryTrace Tra;

        public ApacheHelper(MonitoredMemoryTrace trace, IAdxAdmin adxAdmSolution)
        {
            Tra = trace;

            AdxAdmSolution = adxAdmSolution;
        }

        /// <summary>
        /// Returns the incoming isWarning flag, or true if any configured value failed to parse.
        /// breakrow is written after every line, so it decides the line endings in the file. The
        /// file is opened in append mode, so each call adds another MPM block after the existing
        /// content.
        /// </summary>
        public bool ApacheAdvancedParams(String localHttpdConfFile, bool isWarning, IAdxComponent adxAppliComp, string breakrow)
        {
            // Default values
            int StartServers = 5;
            int MinSpareServers = 5;
            int MaxSpareServers = 10;
            int ServerLimit = 256;
            int MaxClients = 256;
            int MaxRequestsPerChild = 10000;

            //Default entry value for parameter MaxClients must comply with following formula: 
            //MaxClients = MaxSpareThreads + (MaxKeepAliveRequests * ThreadsPerProcess)
            // Set according to performance received from customer set with config.xml
            string entry = "application.http.useapache";
            // Each key is read only when the component contains it. Int32.TryParse assigns its out
            // variable even when parsing fails, so a present but non-numeric value, such as "abc",
            // sets StartServers to 0 rather than leaving the default of 5, and "StartServers 0" is
            // then written along with the warning.
            entry = "application.http.mpm_prefork.startservers";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out StartServers) == false))
            {
                // After a failed parse the method logs the raw value and keeps going, so every bad
                // key gets its own warning before the block is written.
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }
            entry = "application.http.mpm_prefork.minspareservers";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out MinSpareServers) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }
            entry = "application.http.mpm_prefork.maxspareservers";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out MaxSpareServers) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }
            entry = "application.http.mpm_prefork.serverlimit";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out ServerLimit) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }
            entry = "application.http.mpm_prefork.maxclients";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out MaxClients) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;

            }
            entry = "application.http.mpm_prefork.maxrequestsperchild";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out MaxRequestsPerChild) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }

            // Default values:   see documentation \http\docs\output\manual\mpm.html#choosing
            //Default entry value for parameter ThreadsPerChild and MaxClients must comply with following formula: 
            //MaxClients = MaxSpareThreads + (MaxKeepAliveRequests * ThreadsPerProcess)
            //Default entry value for parameter ThreadsPerChild x ServerLimit must comply with following formula:  ThreadsPerProcess x ProcessesPerProcess

            int MW_StartServers = 3;
            // These worker MPM defaults are kept only for keys that are absent under the
            // mpm_worker prefix, and they follow the same parse rule as the prefork values above.
            int MW_MinSpareThreads = 75;
            int MW_MaxSpareThreads = 250;
            int MW_MaxClients = 400;
            int MW_ServerLimit = 16;
            int MW_ThreadsPerChild = 25;
            int MW_MaxRequestsPerChild = 10000;
            // Worker keys use the mpm_worker prefix. Some directive names repeat the prefork ones,
            // but they are stored in separate MW_ variables, so the two sections never share
            // values.
            entry = "application.http.mpm_worker.startservers";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out MW_StartServers) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }
            entry = "application.http.mpm_worker.minsparethreads";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out MW_MinSpareThreads) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }
            entry = "application.http.mpm_worker.maxsparethreads";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out MW_MaxSpareThreads) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }
            entry = "application.http.mpm_worker.maxclients";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out MW_MaxClients) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }
            entry = "application.http.mpm_worker.serverlimit";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out MW_ServerLimit) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }
            entry = "application.http.mpm_worker.threadsperchild";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out MW_ThreadsPerChild) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }
            entry = "application.http.mpm_worker.maxrequestsperchild";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out MW_MaxRequestsPerChild) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }

            // Default values:   see documentation  \http\docs\output\manual\mpm.html#choosing
            //Default entry value for parameter ThreadLimit and  ThreadsPerChild and MaxClients must comply with following formula: 
            //MaxClients = ThreadLimit + (MaxKeepAliveRequests * ThreadsPerProcess)
            //Default entry value for parameter ThreadsPerChild must comply with following formula:  ThreadsPerProcess x ProcessesPerProcess (=1)

            int NT_ThreadLimit = 1920;
            int NT_ThreadsPerChild = 64;
            // In Apache, a MaxRequestsPerChild of 0 means child processes never expire. The value
            // is written as it stands unless the configuration overrides it.
            int NT_MaxRequestsPerChild = 0;
            // Only three winnt settings are read, and the winnt section of the block writes these
            // three and no others.
            entry = "application.http.mpm_winnt.threadlimit";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out NT_ThreadLimit) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }
            entry = "application.http.mpm_winnt.threadsperchild";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out NT_ThreadsPerChild) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }
            entry = "application.http.mpm_winnt.maxrequestsperchild";
            if ((adxAppliComp.ContainsKey(entry) == true) && (Int32.TryParse(adxAppliComp.GetStringValue(entry), out NT_MaxRequestsPerChild) == false))
            {
                Tra.Warning("Error parsing " + entry + " value " + adxAppliComp.GetStringValue(entry) + "  (LibAdm.ConfigureHttpServer)" + Config.LocalPlatformBr);
                isWarning = true;
            }

            // Opening the writer creates the file if it does not exist. The text is written in the
            // ISO-8859-1 encoding that ConfiguratorHelper also uses when FetchHttpPort reads
            // httpd.conf. The whole block sits between fixed start and end marker comment lines.
            using (StreamWriter sw = new StreamWriter(localHttpdConfFile, true, ConfiguratorHelper.Codage_8859_1))
            {
                sw.Write(breakrow);
                sw.Write("#A_D_O_N_I_X_MPM_START " + breakrow);
                sw.Write("#" + breakrow);
                // All three IfModule sections are written whatever the platform, and Apache
                // applies only the one matching the MPM module it has loaded.
                sw.Write("<IfModule prefork.c> " + breakrow);
                sw.Write("\tStartServers " + StartServers.ToString() + breakrow);
                sw.Write("\tMinSpareServers " + MinSpareServers.ToString() + breakrow);
                sw.Write("\tMaxSpareServers " + MaxSpareServers.ToString() + breakrow);
                sw.Write("\tServerLimit " + ServerLimit.ToString() + breakrow);
                sw.Write("\tMaxClients " + MaxClients.ToString() + breakrow);
                sw.Write("\tMaxRequestsPerChild " + MaxRequestsPerChild.ToString() + breakrow);
                sw.Write("</IfModule> " + breakrow);

                sw.Write("<IfModule worker.c> " + breakrow);
                sw.Write("\tStartServers " + MW_StartServers.ToString() + breakrow);
                sw.Write("\tMinSpareThreads " + MW_MinSpareThreads.ToString() + breakrow);
                sw.Write("\tMaxSpareThreads " + MW_MaxSpareThreads.ToString() + breakrow);
                sw.Write("\tMaxClients " + MW_MaxClients.ToString() + breakrow);
                sw.Write("\tServerLimit " + MW_ServerLimit.ToString() + breakrow);
                sw.Write("\tThreadsPerChild " + MW_ThreadsPerChild.ToString() + breakrow);
                sw.Write("\tMaxRequestsPerChild " + MW_MaxRequestsPerChild.ToString() + breakrow);
                sw.Write("</IfModule> " + breakrow);

                sw.Write("<IfModule mpm_winnt.c> " + breakrow);
                sw.Write("\tThreadLimit " + NT_ThreadLimit.ToString() + breakrow);
                sw.Write("\tThreadsPerChild " + NT_ThreadsPerChild.ToString() + breakrow);
                sw.Write("\tMaxRequestsPerChild " + NT_MaxRequestsPerChild.ToString() + breakrow);
                sw.Write("</IfModule> " + breakrow);

                sw.Write("#" + breakrow);
                sw.Write("#A_D_O_N_I_X_MPM_END " + breakrow);
            }
            // This line runs only after the writer has been disposed. An exception while opening
            // or writing the file propagates, so nothing is logged in that case.
            Tra.Info("MPM Configuration added to file httpd.conf. ");
            return isWarning;
        }


        /// <summary>
        /// The incoming wServiceName is never read, and the result is always "Apache2." followed by
        /// the minor version. apacheMinorVersion keeps the caller's value when no version can be
        /// parsed, so the caller's initial value acts as the fallback. For example, if
        /// ExtractVersion yields 2.4.x, the minor version becomes 4 and the method returns
        /// "Apache2.4".
        /// </summary>
        public string GetApacheVersion(string wServiceName, ref int apacheMinorVersion, string strOut)
        {
            //for example on Windows
            if ((strOut.IndexOf("Server Version:", System.StringComparison.InvariantCultureIgnoreCase) >= 0))
            {
                //Discard useless entries
                strOut = strOut.Substring(strOut.IndexOf("Server Version:", System.StringComparison.InvariantCultureIgnoreCase));
                // The cut at CRLF happens only for output containing "Server Version:" (matched
                // case-insensitively). Output that ends lines with "\n" alone is not cut here and
                // is handled by the retry below.
                if (strOut.IndexOf("\r\n") > 0)
                {
                    strOut = strOut.Substring(0, strOut.IndexOf("\r\n"));
                }
            }

            // A null result means no version was recognized in the text, which is what triggers
            // the retry on the first line only.
            var apacheVersion = ParseHelper.ExtractVersion(strOut);
            if (apacheVersion == null)
            {
                //Case of trailing text after version number
                int posn = strOut.IndexOf("\n");
                // The check is > 0 rather than >= 0, so text that starts with a newline skips the
                // retry and the version stays null.
                if (posn > 0)
                {
                    apacheVersion = ParseHelper.ExtractVersion(strOut.Substring(0, posn));
                }
            }

            if (apacheVersion != null)
            {
                // Only the minor part is stored; the major part appears in the log message and
                // nowhere else.
                apacheMinorVersion = apacheVersion.Minor;
            }
            //Modify service name to take into account the version of applications server
            wServiceName = "Apache2." + apacheMinorVersion;
            // apacheVersion?.Major keeps this line from throwing when no version was found.
            // string.Format then prints the version and major fields as empty, while the minor
            // field shows the caller's original value.
            Tra.Info(string.Format("Apache version {0} retrieved (Major: {1}  Minor: {2}) on {3}. (LibAdm.ConfigureHttpServer)", apacheVersion, apacheVersion?.Major, apacheMinorVersion, AdxAdmSolution.AdxSadfsqCli.GetHostName()));
            return wServiceName;

        }


        /// <summary>
        /// Returns the status string of the last command run. strOut and strErr always hold the
        /// output of that same last command, whether it was httpd -v, whereis or a candidate path.
        /// </summary>
        public string GetApacheVersionDesc(out string strOut, out string strErr, string apacheDir, string adxPlatformSeparator)
        {
            //Compute the http server services name , necessary to know the version to be compatible with the Tomcat version
            string cmdV;
            // The Unix path is used unquoted, while other platforms get the path wrapped in double
            // quotes, which keeps a directory containing spaces together as one command.
            if (AdxAdmSolution.AdxSadfsqCli.Platform == ConfigCST.CST_UNIX)
            {
                cmdV = apacheDir + adxPlatformSeparator + "bin" + adxPlatformSeparator + "httpd -v";
            }
            else
            {
                cmdV = '"' + apacheDir + adxPlatformSeparator + "bin" + adxPlatformSeparator + "httpd" + '"' + " -v";
            }
            string retour = AdxAdmSolution.AdxSadfsqCli.RunCmd(cmdV, out strOut, out strErr);

            // Any text on stderr counts as failure even when the status is OK. On platforms other
            // than Unix there is no fallback, so the failing status is returned as it came back.
            if (retour != AdxServer.CST_RESPONSE_OK || strErr != string.Empty)
            {
                if (AdxAdmSolution.AdxSadfsqCli.Platform == ConfigCST.CST_UNIX)
                {
                    //Search http program
                    string cmdW = "whereis httpd";
                    // This overwrites strOut and strErr, so the output of the first httpd -v
                    // attempt is lost from here on.
                    retour = AdxAdmSolution.AdxSadfsqCli.RunCmd(cmdW, out strOut, out strErr);
                    //Optimize search because of whereis command
                    if (retour == AdxServer.CST_RESPONSE_OK)
                    {
                        // Targeted file not found with whereis cmd....
                        if (strOut.Trim().Equals("httpd:", StringComparison.CurrentCultureIgnoreCase))
                        {
                            Tra.Debug("Cannot find httpd program. Command '" + cmdW + "' returned '" + strOut + "'  (LibAdm.ConfigureHttpServer)");
                            retour = AdxServer.CST_RESPONSE_NOK;
                        }
                        else
                        {
                            //Potential interest files
                            //httpd: /usr/sbin/httpd /usr/sbin/httpd.worker /usr/sbin/httpd.event /usr/sbin/httpd.perchild /usr/sbin/httpd.prefork /etc/httpd /usr/include/httpd /usr/lib64/httpd /usr/libexec/httpd /usr/share/httpd /usr/share/man/man8/httpd.8.gz

                            foreach (string fic in strOut.Split(' '))
                            {
                                if (!fic.StartsWith("httpd:", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    string candidateCmdV = fic + " -v";
                                    //Try to find specific httpd
                                    retour = AdxAdmSolution.AdxSadfsqCli.RunCmd(candidateCmdV, out strOut, out strErr);
                                    // The first candidate that returns OK wins. If none does, the
                                    // loop ends with retour and the out values from the last
                                    // failed attempt.
                                    if (retour == AdxServer.CST_RESPONSE_OK)
                                    {
                                        Tra.Debug("Command: " + candidateCmdV + "  returned: " + strOut + "  (LibAdm.ConfigureHttpServer)");
                                        break;
                                    }
                                    else
                                    {
                                        Tra.Debug("Command failed: " + candidateCmdV + "  Error: " + strErr + "  (LibAdm.ConfigureHttpServer)");
                                    }
                                }
                            }
                        }
                    } //else "whereis httpd" error or returnscode not null, like under AIX, "whereis" cmd generates message  : whereis: Can't open /etc/mnttab.
                }
            }

            // A first httpd -v that returned OK with an empty stderr returns here directly with
            // its own output.
            return retour;
        }

        /// <summary>
        /// Returns the port text or the sentinel "WNG_CANT_FIND_HTTP_PORT" and never throws on a
        /// missing file. The local copy is named with the local separator, while the remote path
        /// uses the remote platform's separator from PfSeparator.
        /// </summary>
        public string FetchHttpPort(string httpDirectory, string tempScriptPath)
        {
            //-------------------------------------
            // Create Path for httpd.conf
            //-------------------------------------
            string wFileName = tempScriptPath + Config.LocalPlatformSep + "httpd.conf";
            string wHttpPort = string.Empty;

            // conf/httpd.conf under the server directory is tried first, and httpd.conf directly
            // in the directory is tried next.
            string NomFic = httpDirectory + AdxAdmSolution.AdxSadfsqCli.PfSeparator + "conf" + AdxAdmSolution.AdxSadfsqCli.PfSeparator + "httpd.conf";
            string retour = AdxAdmSolution.AdxSadfsqCli.IsFileExist(NomFic);

            if (retour != AdxServer.CST_RESPONSE_OK)
            {
                //Since apache 2.4.x, subdir "conf" has disappeared
                NomFic = httpDirectory + AdxAdmSolution.AdxSadfsqCli.PfSeparator + "httpd.conf";
                retour = AdxAdmSolution.AdxSadfsqCli.IsFileExist(NomFic);

                if (retour != AdxServer.CST_RESPONSE_OK)
                {
                    Tra.Warning("Could not find file httpd.conf : " + retour + ". (VerifPrerequis.FetchHttpPort)");
                    return "WNG_CANT_FIND_HTTP_PORT";
                }
            }

            // The remote file is copied to wFileName in the local temp folder, and only that local
            // copy is read afterwards.
            retour = AdxAdmSolution.AdxSadfsqCli.GetFile(NomFic, wFileName);

            if (retour != AdxServer.CST_RESPONSE_OK)
            {
                Tra.Warning("Could not retrieve file httpd.conf : " + retour + ". (VerifPrerequis.FetchHttpPort)");
                return "WNG_CANT_FIND_HTTP_PORT";
            }
            Tra.Info("File httpd.conf retrieved. (VerifPrerequis.FetchHttpPort)");
            // The backup is taken before reading and replaces any earlier .bak file from a
            // previous run.
            File.Copy(wFileName, wFileName + ".bak", true);
            StreamReader sr = new StreamReader(wFileName, ConfiguratorHelper.Codage_8859_1);
            while (sr.Peek() >= 0)
            {   // sur plusieurs versions d'apache, nous avons des enregistrements <IfModule ...> dans le fichier conf            Listen et Listen ip:xxxx
                string line = sr.ReadLine();
                // A line starting with "<If" opens any If section, such as IfModule or IfDefine.
                // The inner loop reads until the first line starting with "</If", so with nested
                // sections the skip ends at the innermost closing tag. That closing line then
                // reaches the Listen test below and does not match it.
                if (Strings.LTrim(line).IndexOf("<If") == 0)
                {
                    while (Strings.LTrim(line).IndexOf("</If") != 0)
                    {
                        line = sr.ReadLine();
                    }
                }
                // sur certaines versions d'apache, nous avons des enregistrements : Listen et Listen ip:xxxx (specified in our case)
                if (Strings.LTrim(line).IndexOf("Listen ") == 0)
                {
                    wHttpPort = Strings.Right(Strings.LTrim(line), Strings.LTrim(line).Length - 7);
                    wHttpPort = wHttpPort.Trim();
                    // Both branches break, so only the first Listen line outside an If section is
                    // used, and any later Listen lines are ignored.
                    if (wHttpPort.IndexOf(":") == -1)
                    {
                        break;
                    }
                    else
                    {
                        wHttpPort = wHttpPort.Substring(wHttpPort.IndexOf(":") + 1);
                        break;
                    }
                }
            }
            sr.Close();

            // An empty result means no Listen line was found outside If sections, which is
            // reported with the same sentinel used for a missing file.
            if (wHttpPort == string.Empty)
            {
                Tra.Warning("Could not retrieve http port number in httpd.conf. (VerifPrerequis.FetchHttpPort)");
                return "WNG_CANT_FIND_HTTP_PORT";
            }
            Tra.Info("Http port number retrieved : " + wHttpPort + ". (VerifPrerequis.FetchHttpPort)");

            return wHttpPort;
        }

    }
}
