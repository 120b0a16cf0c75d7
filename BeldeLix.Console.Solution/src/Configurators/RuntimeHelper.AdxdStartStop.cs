/*
 * Starts and stops a runtime listener process (adxd) on a remote host, using the remote command
 * and file client AdxAdmAdxInstall.AdxSadfsqCli and, for some steps, a second client logged in
 * with the service account. On Unix the start either installs and starts a systemd unit or writes
 * a launcher script and runs it in the background. On Unix the stop either calls systemctl stop or
 * finds adxd process ids with ps and grep and kills them; on Windows it uses net start and net
 * stop. Most remote commands are tried first without privilege and then again with the sudoer
 * flag. The script-based start, StopAdxdNT and the kill-based Unix stop confirm the outcome by
 * probing the runtime port with IsRuntimeServerStarted. StopStartRuntimeServer loads
 * XmlComposantRuntime when it is null, and StopAdxdUnix reads it, so StopAdxdUnix needs it loaded
 * before it is called.
 */
using System;
using System.IO;

using log4net;

using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

using ClientAdxServer = BeldeLix.Console.Comm.Client.AdxServer;

namespace BeldeLix.Console.Solution.Configurators
{
	public partial class RuntimeHelper: ConfiguratorHelper
	{
		/// <summary>
		/// Action codes that StartRuntime and StopRuntime pass to StopStartRuntimeServer. On Unix
		/// any other value matches no case and leaves status at CST_RESPONSE_NOK. On Windows any
		/// other value falls into the net stop branch.
		/// </summary>
		private const int RuntimeActionStart = 1;
		private const int RuntimeActionStop = 2;

		#region LibAdm 
		/// <summary>/// Fonction StartAdxdUnix./// Démarrage d'un processus ADXD Unix / Démarrage command adxd -s AdxName./// </summary>
		private string InstallServiceStartAdxdUnix()
		{
			// lOut and lErr receive the outputs of every remote command here. In the systemd
			// branch lOut is also assigned the returned status, which is written after the out
			// value and so replaces it.
			string lOut, lErr;
			string sSlash = "/";

			// Two start strategies: a systemd unit that runs adxd under the name AdxRuntimeName,
			// or a launcher script that runs adxd in the background with AdxRuntimePort as its -s
			// argument.
			if (UseLinuxRuntimeService)
			{
				string sLinuxService, sLinuxServicePath, sLinuxServiceContent;
				
				//creation du fichier service pour linux
				sLinuxServiceContent = "# Acme X3 Runtime for " + SolutionName+ " Solution\n";
				// StartLimitIntervalSec=0 turns off systemd's restart rate limit. Together with
				// Restart=always and RestartSec=60, systemd relaunches adxd 60 seconds after every
				// exit, with no upper limit on retries.
				sLinuxServiceContent += "[Unit]\n";
				sLinuxServiceContent += "StartLimitIntervalSec=0\n";
				sLinuxServiceContent += "Description=Acme X3 Runtime " + AdxRuntimeName + " Listener - Port " + AdxRuntimePort +" \n";
				sLinuxServiceContent += "After=network-online.target\n";

				sLinuxServiceContent += "\n";
				sLinuxServiceContent += "[Service]\n";
				sLinuxServiceContent += "Restart=always\n";
				sLinuxServiceContent += "RestartSec=60\n";
				// The shell sources the runtime's .profile, then uses exec so that adxd replaces
				// the shell and systemd tracks adxd itself.
				sLinuxServiceContent += "ExecStart=/bin/sh -c 'source \"" + AdxRuntimeDir + "/.profile\"" + " && exec " + "\"" + AdxRuntimeDir + "/bin/adxd\"" + " -s " + AdxRuntimeName + "'\n";
				sLinuxServiceContent += "WorkingDirectory=" + AdxRuntimeDir + "\n";
				sLinuxServiceContent += "User=" + AdxServiceUsr + "\n";
				// These exit codes count as a clean stop for systemd rather than a failure.
				sLinuxServiceContent += "SuccessExitStatus=1 2 8 15\n";

				sLinuxServiceContent += "\n";
				sLinuxServiceContent += "[Install]\n";
				sLinuxServiceContent += "WantedBy=multi-user.target graphical.target\n";

				sLinuxService = LinuxServiceName + ".service";
				sLinuxServicePath = "/etc/systemd/system/" + sLinuxService;

				string sStatus;
				// Records whether the unit file existed before this call. The same status is
				// checked again at the enable step, so the service is enabled only when this call
				// created the file. An existing unit file is never rewritten, even if its content
				// differs.
				sStatus = AdxAdmAdxInstall.AdxSadfsqCli.IsFileExist(sLinuxServicePath);
				// Create the service if not exists
				if (sStatus != ClientAdxServer.CST_RESPONSE_OK)
				{
					Tra.Info("Creating service '" + sLinuxService + "' (" + sLinuxServicePath + ")");
					string sFileStatus;
					string sFilePath;
					// The first attempt writes the unit directly as the connection user. If that
					// fails, the content is written under AdxRuntimeDir/tmp and copied into
					// /etc/systemd/system by a cp run with the sudoer flag.
					sFileStatus = AdxAdmAdxInstall.AdxSadfsqCli.PutFile(sLinuxServicePath, sLinuxServiceContent, ClientAdxServer.ENCODING_ISO_8859_1);
					sFilePath = AdxRuntimeDir + "/tmp/" + sLinuxService; // we keep the non-sudoer version of the file for debugging purpose
					if (sFileStatus != ClientAdxServer.CST_RESPONSE_OK)
					{
						Tra.Warning("Retrying as sudoer (" + AdxAdmAdxInstall.AdxSadfsqCli.GetExecutionUser() + ")...");
						// Only the status of the cp below reaches the check that follows; the file
						// written here stays in tmp and is named in the warnings.
						sFileStatus = AdxAdmAdxInstall.AdxSadfsqCli.PutFile(sFilePath, sLinuxServiceContent, ClientAdxServer.ENCODING_ISO_8859_1);
						
						// move the file to the directory /etc/systemd/system as sudoer
						sFileStatus = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd("cp " + sFilePath + " " + sLinuxServicePath, true, out lOut, out lErr);
					}
						
					// If the unit cannot be placed, the method logs the full unit text and the
					// manual systemctl start and enable commands. It then returns
					// WNG_CANT_CREATE_SERVICE without trying to start anything.
					if (sFileStatus != ClientAdxServer.CST_RESPONSE_OK)
					{
						Tra.Warning("Error when creating file '" + sLinuxServicePath + "': " + sFileStatus + ". (LibAdm.StartAdxdUnix)");

						Tra.Warning("Temporary file created: " + sFilePath + "'");
						Tra.Warning("You can create the service '" + sLinuxService + "' manually with the creation of file '" + sLinuxServicePath + "' on server "+AdxAdmAdxInstall.AdxSadfsqCli.GetHostName()+" : ");
						Tra.Warning(Config.LocalPlatformBr + sLinuxServiceContent);
						Tra.Warning(Config.LocalPlatformBr + "Launch the command 'sudo systemctl start " + sLinuxService + "' after creation of " + sLinuxServicePath + " on " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName());
						Tra.Warning(Config.LocalPlatformBr + "Launch the command 'sudo systemctl enable " + sLinuxService + "' to ensure that the service starts whenever the system boots");

						return "WNG_CANT_CREATE_SERVICE";
					}
					else
						Tra.Info("Service '" + sLinuxService + "' created on " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName());

				}

				//Demarrage du service linux
				Tra.Info("Starting service '" + LinuxServiceName + "' ");
				// The start is tried without privilege first and then with the sudoer flag. Only
				// the last attempt's status and stderr decide the outcome.
				lOut = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd("systemctl start " + LinuxServiceName, false, out lOut, out lErr);
				if (lOut != ClientAdxServer.CST_RESPONSE_OK)
				{
					if (!string.IsNullOrEmpty (lErr))
					Tra.Debug (lErr);
					Tra.Warning ("Retrying as sudoer (" + AdxAdmAdxInstall.AdxSadfsqCli.GetExecutionUser () + ")...");
				    // if error, we test the systemctl command line as sudoer
				    lOut = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd ("systemctl start " + LinuxServiceName, true, out lOut, out lErr);
				}
				// Any stderr text counts as a failure here, even when the status is OK.
				if (lOut != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(lErr))
				{
					Tra.Error(lErr);

					Tra.Warning(Config.LocalPlatformBr + "Launch the command 'sudo systemctl start " + LinuxServiceName + "' to launch the service");
					Tra.Warning(Config.LocalPlatformBr + "Launch the command 'sudo systemctl enable " + LinuxServiceName + "' to ensure that the service starts whenever the system boots");
					return "WNG_CANT_START_SERVICE";
				}
				else
					Tra.Info("Service '" + LinuxServiceName + "' started on " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName());

				// Enabling Linux service only on creation.
				if (sStatus != ClientAdxServer.CST_RESPONSE_OK)
				{
					// Enabling runs only for a newly created unit, so an existing unit's enable
					// state is left as it is.
					Tra.Info("Enable service '" + LinuxServiceName + "' to ensure that the service starts whenever the system boots");
					lOut = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd("systemctl enable " + LinuxServiceName, false, out lOut, out lErr);
					if (lOut != ClientAdxServer.CST_RESPONSE_OK)
					{
						if (!string.IsNullOrEmpty(lErr))
							Tra.Debug(lErr);
						Tra.Warning("Retrying as sudoer (" + AdxAdmAdxInstall.AdxSadfsqCli.GetExecutionUser() + ")...");
						// if error, we test the systemctl command line as sudoer
						lOut = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd("systemctl enable " + LinuxServiceName, true, out lOut, out lErr);
					}
					// isAlreadyEnabled is true when stderr contains "Error" or "Failed", compared
					// without regard to case. The error path needs both that and a non-OK status.
					// In every other combination, for example a non-OK status with empty stderr,
					// "enabled" is logged. The method still returns "OK" either way.
					bool isAlreadyEnabled = !(string.IsNullOrEmpty(lErr)) && (lErr.IndexOf("Error", StringComparison.CurrentCultureIgnoreCase) >= 0 || (lErr.IndexOf("Failed", StringComparison.CurrentCultureIgnoreCase) >= 0));
					if (lOut != ClientAdxServer.CST_RESPONSE_OK && isAlreadyEnabled)
					{
						Tra.Error(lErr);
						Tra.Warning(Config.LocalPlatformBr + "Launch the command 'sudo systemctl enable " + LinuxServiceName + "' to ensure that the service starts whenever the system boots");
					}
					else
						Tra.Info("Service '" + LinuxServiceName + "' enabled on " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName());
				}
			}
			else
			{
				//Linux than can be started with overwritting LIBPATH and LD_LIBRARY_PATH variables.
				string sCmd;
				// Builds the launcher script. DbHome/lib is placed before AdxRuntimeDir/lib in
				// both library path variables. BASH_ENV is unset so that non-interactive shells
				// started by the script do not source an extra file. adxd is started with & so
				// that the script returns at once.
				sCmd = "LIBPATH=" + DbHome + "/lib:" + AdxRuntimeDir + "/lib" + "\n";
				sCmd = sCmd + "LD_LIBRARY_PATH=" + DbHome + "/lib:" + AdxRuntimeDir + "/lib" + "\n";
				sCmd = sCmd + "export LD_LIBRARY_PATH LIBPATH" +"\n";
				sCmd = sCmd + "unset BASH_ENV" +"\n";
				sCmd = sCmd + AdxRuntimeDir + "/bin/adxd -s " + AdxRuntimePort + " &" +"\n";

				Tra.Info("AdxName " + AdxRuntimeName + ". (LibAdm.StartAdxdUnix)");
				// Création d'un fichier temporaire de lancement du runtime. Nécessité de créer ce fichier
				// pour pouvoir lancer le process en background, sinon il est associé à la session appelante.
				string sTmpStartFilePath, sStatus, sExistStatus;
				sTmpStartFilePath = AdxRuntimeDir + sSlash + "tmp" + sSlash + "startadxd";

				// File existence is checked before the write, so the chmod below runs only when
				// the script is new. An existing script keeps its earlier file mode.
				sExistStatus = AdxAdmAdxInstall.AdxSadfsqCli.IsFileExist(sTmpStartFilePath);

				sStatus = AdxAdmAdxInstall.AdxSadfsqCli.PutFile(sTmpStartFilePath, sCmd, ClientAdxServer.ENCODING_ISO_8859_1);
				if (sStatus != ClientAdxServer.CST_RESPONSE_OK)
				{
					Tra.Warning("Error when sending file startadxd : " + sStatus + ". (LibAdm.StartAdxdUnix)");
					// Host server is inaccessible, do not change
					Tra.Warning("Error service did not start properly. Try starting service manually on server : " + AdxRuntimeName + ". (LibAdm.StartAdxdUnix)");
					// If the script cannot be written, the method returns the same code it uses
					// for a failed start.
					return "WNG_CANT_START_SERVICE";
				}

				if (sExistStatus != ClientAdxServer.CST_RESPONSE_OK)
				{
					// Mode 775 gives the owner and group execute rights on the script.
					sCmd = "chmod 775 " + AdxRuntimeDir + "/tmp/startadxd"; // chmod 775
					sStatus = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd(sCmd, false, out lOut, out lErr);
					// Any stderr output also triggers the sudoer retry. A second failure returns
					// WNG_CANT_START_SERVICE.
					if (sStatus != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(lErr))
					{
						if (!string.IsNullOrEmpty(lErr)) Tra.Warning(lErr);
						Tra.Warning("Retrying as sudoer (" + AdxAdmAdxInstall.AdxSadfsqCli.GetExecutionUser() + ")...");
						sStatus = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd(sCmd, true, out lOut, out lErr);
						if (sStatus != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(lErr))
						{
							Tra.Warning("Error while granting rights on file startadxd : " + sStatus + " (" + lErr + ")");
							// Host server is inaccessible, do not change
							Tra.Warning("Error service did not start properly. Try starting service manually on server : " + AdxRuntimeName + ". (LibAdm.StartAdxdUnix)");
							return "WNG_CANT_START_SERVICE";
						}
					}
				}

				// Lancement de la commande
				IServer AdxRuntimeServerCli;
			    // The launch runs through a separate client that carries the service account's
			    // user and password, not the credentials of the installation connection.
			    AdxRuntimeServerCli = ServerProvider.GetServer(AdxServer, Cfg);

				AdxRuntimeServerCli.SetUser(AdxServiceUsr);
				AdxRuntimeServerCli.SetPwd(AdxServicePwd);

				using (ISadFsq AdxRuntimeServerSadfsqCli = ClientBuilder.NewSadfsq (AdxRuntimeServerCli, Cfg))
				{
					// The random suffix gives a one-off wrapper name in /tmp, so separate launches
					// do not write the same file. For example, suffix 12345 yields
					// /tmp/startadxd12345, which contains "<AdxRuntimeDir>/tmp/startadxd &". The
					// C# "\\&" reaches the shell as \&, so echo writes a literal &. The wrapper is
					// made executable and then run under nohup from AdxRuntimeDir/tmp after
					// .profile is sourced.
					string sSuffix = Config.RANDOM_GENERATOR.Next().ToString();
					sCmd = "echo " + AdxRuntimeDir + "/tmp/startadxd \\& > /tmp/startadxd" + sSuffix + " ; chmod u+x /tmp/startadxd" + sSuffix+"; ";
					sCmd = sCmd + "cd " + AdxRuntimeDir + ";. " + AdxRuntimeDir + "/.profile;cd tmp;";
					sCmd = sCmd + "nohup /tmp/startadxd" + sSuffix;
					sStatus = AdxRuntimeServerSadfsqCli.RunUnixCmd(sCmd, false, out lOut, out lErr);
					// A non-OK status or any stderr text leads to one retry with the sudoer flag.
					// A second failure logs the diagnostic hints below and returns
					// WNG_CANT_START_SERVICE.
					if (sStatus != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(lErr))
					{
						if (!String.IsNullOrEmpty(lErr))
						    Tra.Warning(lErr);
						Tra.Warning("Retrying as sudoer (" + AdxRuntimeServerSadfsqCli.GetExecutionUser() + ") ...");
						sStatus = AdxRuntimeServerSadfsqCli.RunUnixCmd(sCmd, true, out lOut, out lErr);
						if (sStatus != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(lErr))
						{
							Tra.Warning("Error while starting 'adxd' service on Linux server " + AdxRuntimeServerSadfsqCli.GetHostName() + ": " + sStatus + ". (LibAdm.StartAdxdUnix)" + Config.LocalPlatformBr + lErr);
							Tra.Warning("- Socket is still in use. Kill every potential processes still running (lornetro or sad* processes) and wait a minute to re-execute the operation");
							Tra.Warning("  Check opened sockets with command 'netstat -an | grep " + AdxRuntimePort + "',  ."); 
							Tra.Warning("- Check 'adxd' running processes. '"+AdxRuntimeName+ "' and '" + AdxRuntimePort + "' arguments not found in processes: ");
			    			Tra.Warning("- Check if the user '"+AdxRuntimeServerCli.GetUser()+"' has suffisant privileges to stop the service if 'adxd "+AdxRuntimeName+"' runs as a different user than '"+AdxRuntimeServerCli.GetUser()+"'.") ;
							Tra.Warning("You can launch this command manually to start the Runtime " + AdxRuntimeName + " : ");
							string sLinuxService = LinuxServiceName + ".service";
							string sLinuxServicePath = "/etc/systemd/system/" + sLinuxService;
							if (UseLinuxRuntimeService)
							{
								Tra.Warning(Config.LocalPlatformBr + "Launch the command 'sudo systemctl start "+sLinuxService+"'" + Config.LocalPlatformBr);
								Tra.Warning("Check the file "+sLinuxServicePath);
							}
							else
							{
								Tra.Warning("/bin/sh -c 'source " + AdxRuntimeDir + "/.profile && exec " + AdxRuntimeDir + "/bin/adxd -s " + AdxRuntimeName + "' &");
								Tra.Warning("");
								Tra.Warning("It may require being connected with the account that was setup for running the runtime engine. '" + AdxRuntimeServerCli.GetUser() + "' is currently specified.");
								Tra.Warning("If you're using a service to launch the " + AdxRuntimeName + " runtime, launch the command :");
								Tra.Warning("'sudo systemctl start " + sLinuxService + "'" + Config.LocalPlatformBr);
							}
							return "WNG_CANT_START_SERVICE";
						}
					}
					else
						Tra.Info("Order to start adxd listener process executed. (LibAdm.StartAdxdUnix)");
					// Attente pour démarrage processus
					System.Threading.Thread.Sleep(2 * 1000);
					// Vérification du bon démarrage du serveur
					AdxRuntimeServerCli.SetPort(AdxRuntimePort);
					// After a fixed two-second wait, the client is pointed at AdxRuntimePort. If
					// the listener is still not answering, the method returns
					// ERR_CANT_START_SERVICE rather than a WNG code.
					if (!IsRuntimeServerStarted(AdxRuntimeServerCli, Cfg))
					{
						// Host server is inaccessible, do not change
						Tra.Warning("Error service did not start properly. Try starting service " + AdxRuntimeName + " manually on server "+AdxRuntimeServerSadfsqCli.GetHostName()+". (LibAdm.StartAdxdUnix)");
						return "ERR_CANT_START_SERVICE";
					}
					Tra.Info("Start service " + Strings.UCase(AdxRuntimeName) + " on "+AdxRuntimeServerSadfsqCli.GetHostName()+" ok.");
				}
			}

			// Both strategies reach this line on success. The systemd branch returns "OK" without
			// probing the runtime port.
			return "OK";
		}

		/// <summary>
		/// Uinstall gesrv service
		/// </summary>
		/// <returns></returns>
		private string UninstallGesSrv()
		{
			//suppression du service
			string lCommand = AdxRuntimeDir + "\\bin\\gessrv.exe -d \"" + Strings.UCase(AdxRuntimeName) + "\"";
			// status carries the raw result of the gessrv.exe call back to the caller. Failures
			// are only logged here, never thrown.
			string status;
			string lOut, lErr;

			// Runs gessrv.exe -d with the runtime name in upper case as a Windows command.
			status = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(lCommand, out lOut, out lErr);
			// stderr must equal String.Empty exactly, so a null stderr also takes the error
			// branch.
			if (status != ClientAdxServer.CST_RESPONSE_OK || lErr != String.Empty)
			{
				Tra.Error("Error while deleting " + Strings.UCase(AdxRuntimeName) + " service, " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + " : " + status + ". (LibAdm.UninstallGesSrv)" + Config.LocalPlatformBr + lErr);
			}
			else
				Tra.Info("Service deletion " + Strings.UCase(AdxRuntimeName) + ", " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + " ok. (LibAdm.UninstallGesSrv)");

			return status;
		}

		// Stop operations
		/// <summary>
		/// Stop Adxd on a Windows server.
		/// </summary>
		/// <param name="bRunTimeMustExist"></param>
		/// <returns></returns>
		private string StopAdxdNT(bool bRunTimeMustExist)
		{
			// Stays empty unless a matching solution component supplies a port, in which case the
			// fallback below is skipped.
			string mAdxPort = string.Empty;
			string lCmd;

			// Arrêt du serveur
			lCmd = "net stop " + AdxRuntimeName;
			
			string lOut, lErr;
			string mStatus;
			
			mStatus = AdxAdmAdxInstall.AdxSadfsqCli.RunCmd(lCmd, out lOut, out lErr); 
			// When bRunTimeMustExist is false, the net stop result is ignored and only the port
			// probe below decides the outcome. This lets callers stop a runtime whose service may
			// not exist.
			if (bRunTimeMustExist)
			{
				// Net stop returns 0 even if service does not exists.
				if (mStatus != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(lErr))
				{
					Tra.Error("Error while stopping service on " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + ": " + mStatus + ". (LibAdm.StopAdxdNT)" + Config.LocalPlatformBr + lErr);
					return mStatus;
				}
			}

			// Vérification que le server a bien été stoppé
			foreach (CAdxComponent lComponent in AdxSolution.Components)
			{
				// A component matches on name, the family "RUNTIME", the upper-cased runtime type
				// and the server name. The first match supplies runtime.adxd.adxport, and the loop
				// stops there.
				if (lComponent.Name == AdxRuntimeName
					&& lComponent.Family == "RUNTIME"
					&& lComponent.Type == Strings.UCase(AdxRuntimeType)
					&& lComponent.ServerName == AdxServer)
				{
					mAdxPort = lComponent.GetStringValue("runtime.adxd.adxport");

					break;
				}
			}
			if (string.IsNullOrEmpty(mAdxPort))
			{
				mAdxPort = AdxRuntimePort;
			}
			IServer AdxRuntimeServerCli = ServerProvider.GetServer(AdxServer, Cfg);
			AdxRuntimeServerCli.SetPort(mAdxPort);
			// If the listener still answers on the port, the method returns WNG_CANT_STOP_SERVICE.
			// If the probe itself throws, it returns ERROR_CANT_STOP_SERVICE.
			try
			{
				if (IsRuntimeServerStarted(AdxRuntimeServerCli, Cfg))
				{
					Tra.Error("Error service did not stop. Try stopping service manually on server " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + ": " + AdxRuntimeName + ": " + mAdxPort + ". (LibAdm.StopAdxdNT)");
					// Failed to stop runtime, do not go to next step (change sadparam)
					return "WNG_CANT_STOP_SERVICE";
				}
			}
			catch (Exception ex)
			{
				Tra.Error("Error in checking " + AdxRuntimeName + " service status : " + ex.Message + ". (LibAdm.StopAdxdNT)");
				return "ERROR_CANT_STOP_SERVICE";
			}
			Tra.Info("Stop service " + AdxRuntimeName + " ok on " + AdxAdmAdxInstall.AdxSadfsqCli.GetHostName() + ". (LibAdm.StopAdxdNT)");

			return ClientAdxServer.CST_RESPONSE_OK;
		}
		
		/// <summary>
		/// Stop Adxd on Unix
		/// </summary>
		/// <returns></returns>
		private string StopAdxdUnix()
		{
			// The configured port is found by matching components against the name, type and
			// family attributes of XmlComposantRuntime and its servername node. The loop does not
			// break, so the last matching component wins.
			string mAdxPort = null;
			// Search for configured port	
			foreach (IAdxComponent component in AdxSolution.Components)
			{
				if (component.Name == XmlComposantRuntime.DocumentElement.GetAttribute("name")
					&& component.Type == XmlComposantRuntime.DocumentElement.GetAttribute("type")
					&& component.Family == XmlComposantRuntime.DocumentElement.GetAttribute("family")
					&& component.ServerName == XmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername").InnerText)
				{
					mAdxPort = component.GetStringValue("runtime.adxd.adxport");
				}
			}
			// With no match, or an empty adxport value, the method falls back to AdxRuntimePort.
			if (string.IsNullOrEmpty(mAdxPort))
			{
				mAdxPort = AdxRuntimePort;
			}
			IServer AdxRuntimeServerCli = ServerProvider.GetServer(AdxServer, Cfg);

			string mAdxRegPort;
			// save current socket since SADSOCKET will be used to killall adxd on server. The killall may kill adx listener used to start adx or SADFSQ.
			mAdxRegPort = AdxRuntimeServerCli.GetPort();
			AdxRuntimeServerCli.SetPort(mAdxPort);

			// Test for already started service on socket
			if (!IsRuntimeServerStarted(AdxRuntimeServerCli, Cfg))
			{
				// Server not started
			    return "OK";
			}
			else
			{
				if (UseLinuxRuntimeService)
				{
					string lStatus, lOut, lErr;

					// systemctl stop runs through the installation client. Any stderr after the
					// retry makes the method return WNG_CANT_START_SERVICE.
					lStatus = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd("systemctl stop " + LinuxServiceName, true, out lOut, out lErr);
					if (lStatus != ClientAdxServer.CST_RESPONSE_OK)
					{
						if (!string.IsNullOrEmpty (lErr))
							Tra.Debug (lErr);
						Tra.Warning ("Retrying as sudoer (" + AdxAdmAdxInstall.AdxSadfsqCli.GetExecutionUser () + ")...");
						// if error, we test the systemctl command line as sudoer
						lStatus = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd ("sudo systemctl stop " + LinuxServiceName, true, out lOut, out lErr);
					}
					if (lStatus != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(lErr))
					{
						Tra.Error(lErr);

						Tra.Warning(Config.LocalPlatformBr + "Launch the command 'sudo systemctl stop " + LinuxServiceName + "' to launch the service");
						return "WNG_CANT_START_SERVICE";
					}
				}
				else
				{
					string lContent = string.Empty;
					string lErr;
					string lMessage = string.Empty;
					// The kill path goes back to the saved port and uses the service account's
					// credentials to open a new client for the process commands.
					AdxRuntimeServerCli.SetPort(mAdxRegPort);
					AdxRuntimeServerCli.SetUser(AdxServiceUsr);
					AdxRuntimeServerCli.SetPwd(AdxServicePwd);
					using (ISadFsq AdxRuntimeServerSadfsqCli = ClientBuilder.NewSadfsq (AdxRuntimeServerCli.GetHostName (), AdxRuntimeServerCli.GetPort (), AdxRuntimeServerCli.GetUser (), AdxRuntimeServerCli.GetPwd (), Cfg)) 
					{
						// Searches adxd processes first by runtime name and then by port as the -s
						// argument. awk prints the second ps column, the pid. For example, the
						// line "usr 4321 1 … adxd -s 1801" yields 4321.
						foreach (string lAdxNameRuntimeSearch in new string[] 	{ AdxRuntimeName, mAdxPort})
						{
							// Search for 'adxd' process related to the runtime 'AdxrunName'

							// The find returns is the pid of adx runnning.
							string lCmd = "ps -ef | grep \"adxd\"";
							// Search for arg -s infront of xmlnameSearch
							lCmd = lCmd + "| grep \"\\\\-s " + lAdxNameRuntimeSearch + "\"";
							// Remove grep process
							lCmd = lCmd + " | grep -v \"grep\" | awk '{print $2}'";
							lMessage = AdxRuntimeServerSadfsqCli.RunUnixCmd(lCmd, false, out lContent, out lErr);
							// If the search fails, it is retried once with the sudoer flag and the
							// loop stops. The status of that retry is the lMessage tested after
							// the using block.
							if (lMessage != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(lErr))
							{
								Tra.Warning(lErr);
								Tra.Warning("Retrying as sudoer (" + AdxRuntimeServerSadfsqCli.GetExecutionUser() + ") ...");
								if (lMessage != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(lErr))
									lMessage = AdxRuntimeServerSadfsqCli.RunUnixCmd(lCmd, true, out lContent, out lErr);
								break;
							}
							// Command is OK and does not get back an err message
							// We can kill the processes spotted.
							else
							{
								// Found pids are sent SIGKILL, first without privilege and then
								// with the sudoer flag if the status or stderr shows a failure. A
								// kill that still fails ends the loop. Empty search output moves
								// on to the next search value.
								if (lMessage == ClientAdxServer.CST_RESPONSE_OK && string.IsNullOrEmpty(lErr) && !string.IsNullOrWhiteSpace(lContent))
								{
									// Kill process
									string lPids = lContent.Trim();
									lMessage = AdxRuntimeServerSadfsqCli.RunUnixCmd("kill -9 " + lPids, false, out lContent, out lErr);
									if (!string.IsNullOrEmpty(lErr))
									{
										Tra.Warning(lErr);
									}
									Tra.Warning("Retrying as sudoer (" + AdxRuntimeServerSadfsqCli.GetExecutionUser() + ") ...");
									// if failed we try to kill the process as sudoer
									// if the command is not OK or if there remaining msg to be read (which is not errors) kill as sudoer.
									if (lMessage != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(lErr))
									{
										lMessage = AdxRuntimeServerSadfsqCli.RunUnixCmd("kill -9 " + lPids, true, out lContent, out lErr);
									}
									if (lMessage != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty (lErr))
										break;
								}
								else
									continue; // try with next port
							}
						}
						// The check after killing probes AdxRuntimePort, which may differ from the
						// configured port mAdxPort.
						AdxRuntimeServerCli.SetPort(AdxRuntimePort);
						try
						{
							// check service
							if (IsRuntimeServerStarted(AdxRuntimeServerCli, Cfg))
							{
								Tra.Error("Error service did not stop. Try stopping service manually on server : " + AdxRuntimeName + ". (LibAdm.StopAdxdUnix)");
								//Server still started... Something wrong happened

							    //info about why the service did not stop
							    Tra.Warning("Check if the user '"+AdxRuntimeServerCli.GetUser()+"' has suffisant privileges to stop the service if 'adxd "+AdxRuntimeName+"' runs as a different user than '"+AdxRuntimeServerCli.GetUser()+"'.") ;
							    Tra.Warning("Please check 'adxd' running processes. '" + AdxRuntimeName + "' and '" + mAdxPort + "' arguments not found in processes: ");
							    // Lists every adxd process with the sudoer flag, to help find out
							    // why the stop failed.
							    lMessage = AdxRuntimeServerSadfsqCli.RunUnixCmd ("ps -ef | grep \"adxd\"", true, out lContent, out lErr);
							    if (lMessage == ClientAdxServer.CST_RESPONSE_OK && string.IsNullOrEmpty (lErr))
								    Tra.Warning(lContent);
								return "ERROR_CANT_STOP_SERVICE";
							}
						}
						catch (Exception ex)
						{
							Tra.Error("Error in checking service status : " + ex.Message + ". (LibAdm.StopAdxdNT)");
							return "ERROR_CANT_STOP_SERVICE";
						}

					}
					// lMessage holds the status of the last search or kill command run in the
					// loop. A non-OK value turns the stop into ERROR_CANT_STOP_SERVICE.
					if (lMessage != ClientAdxServer.CST_RESPONSE_OK)
					{
						Tra.Warning("Error while killing adxd listener process : " + lMessage + ". (LibAdm.StopAdxdUnix)");
						return "ERROR_CANT_STOP_SERVICE";
					}
					Tra.Info("Order to kill adxd listener process executed. (LibAdm.StopAdxdUnix)");
				}
			}
			return ClientAdxServer.CST_RESPONSE_OK;
		}
		
		/// <summary>
		/// Starts AdxRuntime server
		/// </summary>
		/// <param name="server"></param>
		/// <param name="runtime"></param>
		/// <returns></returns>
		public string StartRuntime(IAdxComponent server, IServer runtime, out string strOut, out string strErr)
		{
			// Public entry point that maps to the start action of StopStartRuntimeServer.
			return StopStartRuntimeServer(server, RuntimeActionStart, runtime, out strOut, out strErr);
		}

		/// <summary>
		/// Stops AdxRuntime server
		/// </summary>
		/// <param name="runtime"></param>
		/// <returns></returns>
		public string StopRuntime(IAdxComponent server, IServer runtime, out string strOut, out string strErr)
		{
			// Public entry point that maps to the stop action of StopStartRuntimeServer.
			return StopStartRuntimeServer(server, RuntimeActionStop, runtime, out strOut, out strErr);
		}

		/// <summary>
		/// Chooses Unix or Windows handling from the platform reported by a client built for the
		/// runtime's host. status starts as CST_RESPONSE_NOK, so a Unix action code outside the
		/// switch returns NOK. No path here probes the port afterwards.
		/// </summary>
		private string StopStartRuntimeServer(IAdxComponent runtimeServer, int action, IServer runtime, out string strOut, out string strErr)
		{
			string status = ClientAdxServer.CST_RESPONSE_NOK;
			strOut = null;
			strErr = null;
			if (XmlComposantRuntime == null)
			{
				// Loads the component XML from runtimeServer only when it is not already set;
				// StopAdxdUnix reads this field.
				XmlComposantRuntime = runtimeServer.ToXml();
			}
			using (ISadFsq lRuntimeHostSadfsqCli = ClientBuilder.NewSadfsq (ServerProvider.GetServer(runtime.GetHostName(), Cfg), Cfg)) 
			{
				if (lRuntimeHostSadfsqCli.Platform == ConfigCST.CST_UNIX) {
					switch (action) {
					case RuntimeActionStart:
						if (UseLinuxRuntimeService)
						{
							// systemctl commands go through the installation client, not through
							// the client built for the runtime host.
							status = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd("systemctl start " + LinuxServiceName, true, out strOut, out strErr);
							if (status != ClientAdxServer.CST_RESPONSE_OK)
							{
								if (!string.IsNullOrEmpty(strErr))
								    Tra.Debug(strErr);
								Tra.Warning("Retrying as sudoer (" + AdxAdmAdxInstall.AdxSadfsqCli.GetExecutionUser() + ")...");
								status = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd("sudo systemctl start " + LinuxServiceName, true, out strOut, out strErr);
							}
							if (status != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(strErr))
							{
								Tra.Error(strErr);

								Tra.Warning(Config.LocalPlatformBr + "Launch the command 'sudo systemctl start " + LinuxServiceName + "' to launch the service");
								return "WNG_CANT_START_SERVICE";
							}
						}
						else
						{
							// Uses the same /tmp wrapper technique as InstallServiceStartAdxdUnix,
							// with runtimeServer.Path as the runtime directory. It also appends
							// the working directory to /tmp/pwdpath and runs with the sudoer flag
							// from the start.
							string sSuffix = Convert.ToString(Config.RANDOM_GENERATOR.Next());
							string cmd = "echo " + runtimeServer.Path + "/tmp/startadxd \\& > /tmp/startadxd" + sSuffix + " ; chmod u+x /tmp/startadxd" + sSuffix + "; ";
							cmd = cmd + "cd " + runtimeServer.Path + ";. " + runtimeServer.Path + "/.profile; echo $PWD >> /tmp/pwdpath; ";
							cmd = cmd + "cd tmp;";
							cmd = cmd + "nohup /tmp/startadxd" + sSuffix + "";
							status = lRuntimeHostSadfsqCli.RunUnixCmd(cmd, true, out strOut, out strErr);
						}
						break;
					case RuntimeActionStop:
						if (UseLinuxRuntimeService)
						{
							status = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd("systemctl stop " + LinuxServiceName, true, out strOut, out strErr);
							if (status != ClientAdxServer.CST_RESPONSE_OK)
							{
								if (!string.IsNullOrEmpty(strErr))
								    Tra.Debug(strErr);
								Tra.Warning("Retrying as sudoer (" + AdxAdmAdxInstall.AdxSadfsqCli.GetExecutionUser() + ")...");
								status = AdxAdmAdxInstall.AdxSadfsqCli.RunUnixCmd("sudo systemctl stop " + LinuxServiceName, true, out strOut, out strErr);
							}
							if (status != ClientAdxServer.CST_RESPONSE_OK || !string.IsNullOrEmpty(strErr))
							{
								Tra.Error(strErr);

								Tra.Warning(Config.LocalPlatformBr + "Launch the command 'sudo systemctl stop " + LinuxServiceName + "' to launch the service");
								return "WNG_CANT_START_SERVICE";
							}
						}
						else
						{
							// Looks up adxd pids by the component name as the -s argument. The
							// port search below runs only when this output is empty.
							string cmd = "ps -ef | grep \"adxd\" | grep \"\\-s " + runtimeServer.Name + "\" | awk '{print $2}'";
							status = lRuntimeHostSadfsqCli.RunUnixCmd(cmd, true, out strOut, out strErr);
							// A failure in either search sets status to NOK and leaves the switch
							// without sending any signal.
							if (status != ClientAdxServer.CST_RESPONSE_OK || strErr.Trim() != "")
							{
								status = ClientAdxServer.CST_RESPONSE_NOK;
								break;
							}
							if (string.IsNullOrEmpty(strOut))
							{
								cmd = "ps -ef | grep \"adxd\" | grep \"\\-s " + runtimeServer.GetStringValue("runtime.adxd.adxport") + "\" | awk '{print $2}'";
								status = lRuntimeHostSadfsqCli.RunUnixCmd(cmd, true, out strOut, out strErr);

								if (status != ClientAdxServer.CST_RESPONSE_OK || strErr.Trim() != "")
								{
									status = ClientAdxServer.CST_RESPONSE_NOK;
									break;
								}
							}

							// Sends USR1 only when a search found pids; the ?. operator keeps a
							// null strOut from reaching Trim. If no pids are found, status keeps
							// the search's OK.
							if (!string.IsNullOrEmpty(strOut?.Trim()))
							{
								cmd = "echo $PWD >> /tmp/pwdpath ; kill -USR1 " + strOut.Trim();
								status = lRuntimeHostSadfsqCli.RunUnixCmd(cmd, true, out strOut, out strErr);
								if (status != ClientAdxServer.CST_RESPONSE_OK || strErr.Trim() != "")
								{
									status = ClientAdxServer.CST_RESPONSE_NOK;
								}
							}
						}
						break;
					}
				} else {
					// On Windows the component name is used as the service name for net start and
					// net stop.
					if (action == RuntimeActionStart) {
						status = lRuntimeHostSadfsqCli.RunDosCmd("net start " + runtimeServer.Name, out strOut, out strErr);
					} else {
						status = lRuntimeHostSadfsqCli.RunDosCmd("net stop " + runtimeServer.Name, out strOut, out strErr);
					}
				}
			}
			return status;
		}
		#endregion

	}
}
