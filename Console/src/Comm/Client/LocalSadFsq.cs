/*
 * Performs file and command operations on the local machine under the ISadFsq contract. File
 * operations call System.IO directly and turn any exception into CST_RESPONSE_NOK plus a debug
 * trace. Every command runner ends in RunDosShellOrPsCmd. That method may write a temporary .cmd
 * or .sh wrapper into AdxDirTmp, starts cmd.exe or /bin/sh, sends one line on stdin, collects
 * stdout and stderr, and maps the exit code to OK or NOK. Several public methods choose Unix or
 * DOS behaviour from Platform, while the process and wrapper are built from Config.LocalPlatform.
 * The timeout and buffer methods mostly do nothing. _time is only stored and read back.
 */
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using static BeldeLix.Console.Comm.Client.AdxServer;

namespace BeldeLix.Console.Comm.Client
{
    public class LocalSadFsq : LocalAdxServer, ISadFsq
    {
        /// <summary>
        /// Set only by SetLongTimeout(int) and returned by GetReplyTimeout. Nothing in this class
        /// that runs commands reads it.
        /// </summary>
        private int _time;

        public string PowerShellCoreVersion { get; set; }
        /// <summary>
        /// Executable used in pwsh7ScriptName wrappers. The default "pwsh" is found through the
        /// shell's search path.
        /// </summary>
        public string PowerShellCorePath { get; set; } = "pwsh";
        /// <summary>
        /// Together with Config.GDEBUG, turns on debug logging of each command. DelFiles checks it
        /// alone.
        /// </summary>
        public bool LogCommandDebug { get; set; } = true;
        public LocalSadFsq(string hostname, string user, string pwd, Config config) : base(hostname, user, pwd, config)
        {
        }

        public void CloseForce()
        {

        }

        private static string ShellQuote(string value)
        {
            // Wraps the value in single quotes for /bin/sh and turns each embedded quote into
            // '"'"' (close, double-quoted quote, reopen). Example: it's becomes 'it'"'"'s'. Null
            // gives ''.
            return "'" + (value ?? string.Empty).Replace("'", "'\"'\"'") + "'";
        }

        public string CopyFile(string sourceLocalFile, string remoteFile)
        {
            return CopyFile(sourceLocalFile, remoteFile, false);
        }
        public string CopyFile(string sourceLocalFile, string remoteFile, bool sudo)
        {
            // A sudo copy on Unix cannot use File.Copy, so a quoted cp runs through the shell.
            // Everywhere else sudo is ignored.
            if (Platform == ConfigCST.CST_UNIX && sudo)
            {
                string action = "cp " + ShellQuote(sourceLocalFile) + " " + ShellQuote(remoteFile);
                return RunDosShellOrPsCmd(action, sudo, out string pStd, out string pErr, null, ScriptType.ShellCommand);
            }
            try
            {
                // Overwrite is true, so an existing target is replaced.
                File.Copy(sourceLocalFile, remoteFile, true);
            }
            catch (Exception ex)
            {
                ConfigContext.MODULETRACE.Debug("CopyFile(" + sourceLocalFile + ", " + remoteFile + ") \nError: \n" + ex.Message);
                return CST_RESPONSE_NOK;
            }
            return CST_RESPONSE_OK;
        }
        public string DelFile(string remoteFilePath)
        {
            try
            {
                File.Delete(remoteFilePath);
            }
            catch (Exception ex)
            {
                ConfigContext.MODULETRACE.Debug("DelFile(" + remoteFilePath + ") \nError: \n" + ex.Message);
                return CST_RESPONSE_NOK;
            }
            return CST_RESPONSE_OK;
        }
        public string GetFile(string remoteFilePath, string destLocalFile)
        {
            try
            {
                File.Copy(remoteFilePath, destLocalFile, true);
            }
            catch (Exception ex)
            {
                ConfigContext.MODULETRACE.Debug("GetFile(" + remoteFilePath + ", " + destLocalFile + ") \nError: \n" + ex.Message);
                return CST_RESPONSE_NOK;
            }
            return AdxServer.CST_RESPONSE_OK;
        }
        public string GetFile(string remoteFilePath, out byte[] pbyteBuffer)
        {
            try
            {
                pbyteBuffer = File.ReadAllBytes(remoteFilePath);
            }
            catch (Exception ex)
            {
                pbyteBuffer = null;
                ConfigContext.MODULETRACE.Debug("GetFile(" + remoteFilePath + ") \nError: \n" + ex.Message);
                return CST_RESPONSE_NOK;
            }
            return AdxServer.CST_RESPONSE_OK;
        }
        public string GetFileSize(string remoteFile, out UInt64 filesizeInBytes)
        {
            try
            {
                filesizeInBytes = (UInt64)new FileInfo(remoteFile).Length;
            }
            catch (Exception ex)
            {
                filesizeInBytes = 0;
                ConfigContext.MODULETRACE.Debug("GetFileSize(" + remoteFile + ") \nError: \n" + ex.Message);
                return CST_RESPONSE_NOK;
            }
            return AdxServer.CST_RESPONSE_OK;
        }
        public string IsFileExist(string remoteFilePath)
        {
            try
            {
                // GetAttributes throws when the path does not exist, so a missing path reaches the
                // catch block and returns NOK.
                if (File.GetAttributes(remoteFilePath).HasFlag(FileAttributes.Directory))
                {
                    return Directory.Exists(remoteFilePath) ? AdxServer.CST_RESPONSE_OK : AdxServer.CST_RESPONSE_NOK;
                }
                else
                {
                    return File.Exists(remoteFilePath) ? AdxServer.CST_RESPONSE_OK : AdxServer.CST_RESPONSE_NOK;
                }
            }
            catch (Exception ex)
            {
                ConfigContext.MODULETRACE.Debug("IsFileExist(" + remoteFilePath + ") \nError: \n" + ex.Message);
                return CST_RESPONSE_NOK;
            }
        }
        public string IsFileExistDos(string remoteFilePath)
        {
            return IsFileExist(remoteFilePath);
        }

        public string IsFileExistPs1(string remoteFilePath)
        {
            // The path is put inside double quotes in the PowerShell text. The result comes from
            // RunPsScriptCommand's exit-code mapping, not from the OK or NOOK text.
            string command = "if (Test-Path \"" + remoteFilePath + "\") { Write-Host \"OK\" } else { Write-Error \"NOOK: " + remoteFilePath + " does not exist.\" }";
            return RunPsScriptCommand(command, out string StdOut, out string StdErr);
        }
        public string IsFileExistUnix(string remoteFilePath)
        {
            return IsFileExist(remoteFilePath);
        }
        public string MoveFile(string sourceLocalFile, string remoteFilePath)
        {
            try
            {
                // File.Move throws if the target already exists, which this method reports as NOK.
                File.Move(sourceLocalFile, remoteFilePath);
            }
            catch (Exception ex)
            {
                ConfigContext.MODULETRACE.Debug("MoveFile(" + sourceLocalFile + ", " + remoteFilePath + ") \nError: \n" + ex.Message);
                return CST_RESPONSE_NOK;
            }
            return CST_RESPONSE_OK;
        }
        public string PutFile(string targetRemoteFile, string writeContent, string encoding)
        {
            Encoding enc = GetEncoding(encoding);

            try
            {
                File.WriteAllText(targetRemoteFile, writeContent, enc);

            }
            catch (Exception ex)
            {
                // The whole content is written to the debug log on failure.
                ConfigContext.MODULETRACE.Debug("PutFile(" + targetRemoteFile + ") Content: " + writeContent + " \nError: \n" + ex.Message);
                return CST_RESPONSE_NOK;
            }
            return CST_RESPONSE_OK;
        }

        private static Encoding GetEncoding(string pstrEncoding)
        {
            Encoding enc = null;

            // Only "ISO-8859-1" is recognised. Any other name, including "" and null, falls back
            // to UTF-8.
            switch (pstrEncoding)
            {
                case "ISO-8859-1":
                    enc = Encoding.GetEncoding("ISO-8859-1");
                    break;
                case "UTF-8":
                default:
                    enc = Encoding.UTF8;
                    break;
            }

            return enc;
        }

        public string PutFile(string targetRemoteFile, string writeContent)
        {
            // Without an encoding, writes as ISO-8859-1. ReadFile without one reads as UTF-8
            // because it passes "".
            return PutFile(targetRemoteFile, writeContent, "ISO-8859-1");
        }
        public string ReadFile(string remoteFilePath, out string fileContent, string encoding)
        {
            Encoding enc = GetEncoding(encoding);
            try
            {
                fileContent = File.ReadAllText(remoteFilePath, enc);
            }
            catch (Exception ex)
            {
                ConfigContext.MODULETRACE.Debug("ReadFile(" + remoteFilePath + ") " + Config.LocalPlatformBr + "Error: " + Config.LocalPlatformBr + ex.Message);
                fileContent = null;
                return CST_RESPONSE_NOK;
            }
            return AdxServer.CST_RESPONSE_OK;
        }

        public string ReadFile(string remoteFilePath, out string fileContent)
        {
            return ReadFile(remoteFilePath, out fileContent, "");
        }
        public string RunCmd(string command, out string pstrStdOut, out string pstrStdErr)
        {
            // Chooses by Platform. Both branches still run through RunDosShellOrPsCmd, which picks
            // the shell from Config.LocalPlatform.
            return Platform == ConfigCST.CST_UNIX ? RunUnixCmd(command, out pstrStdOut, out pstrStdErr) : RunDosCmd(command, out pstrStdOut, out pstrStdErr);
        }


        public string RunUnixCmd(string command, bool sudo, out string pStdOut, out string pStdErr)
        {
            return RunDosShellOrPsCmd(command, sudo, out pStdOut, out pStdErr, null, ScriptType.ShellCommand);
        }
        /// <summary>
        /// Strips shell echo from the output. It removes every "&lt;assembly directory&gt;&gt;"
        /// prompt, then keeps only the text after the last occurrence of the command's last
        /// non-empty line, trimmed. Example: for command "cd x\r\ndir", output "C:\app&gt;dir\r\n
        /// a.txt" becomes "dir\r\n a.txt" and then "a.txt". If that line is not found, only the
        /// prompt removal and trim apply.
        /// </summary>
        private string CleanCommandOutput(string command, string output)
        {
            string cleanOutput = string.Empty;
            string cleanCommand;

            // Create prompt indicator to be cleaned from output
            string cleanPrompt = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + ">";

            // If commmand is just a call without any arguments (ie 'ver') output will be prepended
            // with current directory path, but if arguments are given only the specified directory
            // path is prepended to the output, which results in this sanitizing hassle below.
            string[] CommandLines = command.Split(new string[] { (Config.LocalPlatform == ConfigCST.CST_UNIX ? "\n" : "\r\n") },StringSplitOptions.RemoveEmptyEntries);
            string lastLine = null;
            if (CommandLines.Length != 0)
            {
                lastLine = CommandLines[CommandLines.Length - 1];
            }

            cleanCommand = lastLine;

            // clean all unecessary charactres and command strings
            cleanOutput = output.Replace(cleanPrompt, string.Empty);

            if (!string.IsNullOrEmpty(cleanCommand))
            {
                int indx = cleanOutput.LastIndexOf(cleanCommand);
                if (indx >= 0)
                {
                    
                    cleanOutput = cleanOutput.Substring(indx + cleanCommand.Length);
                }
            }
            return cleanOutput.Trim();
        }
        /// <summary>
        /// Central runner behind every command method. It builds an optional wrapper file by
        /// scriptType, sends one line to a fresh shell's stdin, and returns OK or NOK from the exit
        /// code. Output and errors are returned through pStdOut and pStdErr.
        /// </summary>
        public string RunDosShellOrPsCmd(string command, bool sudo, out string pStdOut, out string pStdErr, string arguments,  ScriptType scriptType)
        {
            pStdErr = "";
            pStdOut = "";
            int innerExitCode = 0;
            string innerstrCmd = string.Empty;
            string innerstrErr = string.Empty;
            string temporaryBatFile = null;
            bool failed = false;
            if (BeldeLix.Console.Resources.Configuration.Config.GDEBUG && LogCommandDebug)
            {
                ConfigContext.MODULETRACE.Debug("LocalSadfsq client runCmd asked - " + this.toString() + "\n");
                 ConfigContext.MODULETRACE.Debug("Command: \n" + command + " " +arguments);
           }

            try
            {
                switch (scriptType)
                {
                    case ScriptType.pwsh7ScriptName:
                        // pwsh wrapper: runs "PowerShellCorePath -Command "command args"". "@echo
                        // off" is only added on Windows, so cmd.exe does not echo the wrapper's
                        // lines.
                        temporaryBatFile = Path.Combine(this.AdxDirTmp, Path.GetRandomFileName() + (BeldeLix.Console.Resources.Configuration.Config.LocalPlatform == ConfigCST.CST_UNIX ? ".sh" : ".cmd"));
                        string BatContent = (BeldeLix.Console.Resources.Configuration.Config.LocalPlatform == ConfigCST.CST_UNIX ? "" : "@echo off\r\n");
                        BatContent += "\"" + PowerShellCorePath + "\" -Command \"" + command;
                        if (!string.IsNullOrEmpty(arguments))
                        {
                            BatContent += " " + arguments;
                        }
                        BatContent += "\"";
                        File.WriteAllText(temporaryBatFile, BatContent);
                        break;
                    case ScriptType.PowerShellScriptName:
                        temporaryBatFile = Path.Combine(this.AdxDirTmp, Path.GetRandomFileName() + (BeldeLix.Console.Resources.Configuration.Config.LocalPlatform == ConfigCST.CST_UNIX ? ".sh" : ".cmd"));
                        // The script path is quoted, and arguments go after the closing quote as
                        // separate parameters of Powershell.exe -File.
                        string BatContentPS1 = "@echo off\r\nPowershell.exe -executionpolicy remotesigned -File \"" + command + "\"";
                        if (!string.IsNullOrEmpty(arguments))
                        {
                            BatContentPS1 += " " + arguments;
                        }
                        File.WriteAllText(temporaryBatFile, BatContentPS1);
                        break;
                    case ScriptType.PowerShellCommand:
                        temporaryBatFile = Path.Combine(this.AdxDirTmp, Path.GetRandomFileName() + (Config.LocalPlatform == ConfigCST.CST_UNIX ? ".sh" : ".cmd"));
                        // Here the arguments are placed inside the quoted -Command text, together
                        // with the command.
                        string BatContentPScmd = "@echo off\r\nPowershell.exe -executionpolicy remotesigned -Command \"" + command;
                        if (!string.IsNullOrEmpty(arguments))
                        {
                            BatContentPScmd += " " + arguments;
                        }
                        BatContentPScmd += "\"";
                        File.WriteAllText(temporaryBatFile, BatContentPScmd);
                        break;

                    case ScriptType.pwsh7Command:
                        // Thrown inside the try, so the catch below sets failed. The method
                        // returns NOK with the exception message in pStdErr and no process
                        // started.
                        throw new NotSupportedException();
                    default:
                        if (!string.IsNullOrEmpty(arguments))
                        {
                            // Arguments are added to the local command, so the sudo wrapping and
                            // CleanCommandOutput below see the full command line.
                            command += " " + arguments;
                        }
                        // On Windows, a command containing a double quote goes into a .cmd wrapper
                        // instead of stdin. Commands without one, and all Unix commands, are
                        // written to stdin directly.
                        if ((Config.LocalPlatform != ConfigCST.CST_UNIX) && (command.IndexOf(@"""") >= 0))
                        {
                            temporaryBatFile = Path.Combine(this.AdxDirTmp, Path.GetRandomFileName() + (BeldeLix.Console.Resources.Configuration.Config.LocalPlatform == ConfigCST.CST_UNIX ? ".sh" : ".cmd"));
                            File.WriteAllText(temporaryBatFile, (BeldeLix.Console.Resources.Configuration.Config.LocalPlatform == ConfigCST.CST_UNIX ? command : "@echo off\r\n" + command));
                        }
                        break;
                }

                Process process = new Process()
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        FileName = Config.LocalPlatform == ConfigCST.CST_UNIX ? "/bin/sh" : "cmd.exe",
                        UseShellExecute = false,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        CreateNoWindow = true
                    }
                };
                process.Start();
                StreamWriter stin = process.StandardInput;
                StreamReader stout = process.StandardOutput;
                StreamReader sterr = process.StandardError;
                stin.AutoFlush = true;
                if (temporaryBatFile == null)
                {
                    if (!string.IsNullOrEmpty(command))
                    {
                        // Example: echo 'a' becomes sudo sh -c 'echo '"'"'a'"'"''. This uses the
                        // same quoting as ShellQuote, so the whole command runs under one sudo. On
                        // Windows sudo has no effect.
                        if (Config.LocalPlatform == ConfigCST.CST_UNIX && sudo)
                        {
                            if (command.IndexOf("'") >= 0)
                            {
                                command = command.Replace("'", "'\"'\"'");
                            }
                            command = "sudo sh -c '" + command + "'";
                        }
                        stin.WriteLine(command);
                    }
                }
                else
                {
                    if (Config.LocalPlatform == ConfigCST.CST_UNIX)
                    {
                        if (temporaryBatFile.IndexOf("'") >= 0)
                        {
                            temporaryBatFile = temporaryBatFile.Replace("'", "'\"'\"'");
                        }
                        // On Unix the wrapper is run as "sh '<path>'" or "sudo sh '<path>'". On
                        // Windows the wrapper path alone is sent to cmd.exe.
                        temporaryBatFile = (sudo ? "sudo sh '" : "sh '") + temporaryBatFile + "'";
                    }
                    stin.WriteLine(temporaryBatFile);
                }
                // Closing stdin gives the shell end of input, so it exits after the single line it
                // was given.
                stin.Close();
                // Stderr is read alongside stdout, so a child that fills the stderr pipe before it
                // ends stdout is not left blocked.
                var errTask = sterr.ReadToEndAsync();
                innerstrCmd = stout.ReadToEnd();
                innerstrErr = errTask.Result;
                // stdout has already reached end of stream here. The loop waits for the process to
                // exit, checking every 500 ms, before ExitCode is read.
                while (process.HasExited == false) { Thread.Sleep(500); }
                innerExitCode = process.ExitCode;
            }
            catch (Exception ex)
            {
                innerstrErr += ex.Message;
                failed = true;
            }
            finally
            {
                // With GDEBUG on, the wrapper file is not passed to File.Delete and remains in
                // AdxDirTmp.
                if (!string.IsNullOrEmpty(temporaryBatFile) && BeldeLix.Console.Resources.Configuration.Config.GDEBUG == false)
                {
                    File.Delete(temporaryBatFile);
                }
            }
            pStdOut = innerstrCmd;
            pStdErr = innerstrErr;
            // Cleaning uses the command as changed above, with arguments appended and sudo
            // wrapping, so the echo is found. The raw output set two lines earlier is replaced.
            pStdOut = CleanCommandOutput(command, innerstrCmd);
            string res = AdxServer.CST_RESPONSE_OK;
            if (innerExitCode != 0)
            {
                res = AdxServer.CST_RESPONSE_NOK;
            }
            // Exit code mapping: 0 is OK and any other code is NOK. On a local Unix platform, 2 is
            // turned back into OK but printed to the console error stream, and codes above 2 or
            // below 0 dump the wrapper, command and output there. Example: exit 1 on Unix gives
            // NOK with no dump, and exit 2 on Windows gives NOK.
            if (innerExitCode == 2 && Config.LocalPlatform == ConfigCST.CST_UNIX)
            {
                System.Console.Error.WriteLine("Run Exitcode: " + innerExitCode + " : " + innerstrErr);
                res = AdxServer.CST_RESPONSE_OK;
            }
            if (Config.LocalPlatform == ConfigCST.CST_UNIX)
            {

                if (innerExitCode > 2 || innerExitCode < 0)
                {
                    System.Console.Error.WriteLine("Run temporaryBatFile: " + temporaryBatFile);
                    System.Console.Error.WriteLine("Run Error: " + innerExitCode + " : " + innerstrErr);
                    System.Console.Error.WriteLine("Run Cmd: " + innerExitCode + " : " + command);
                    System.Console.Error.WriteLine("Run Output: " + innerExitCode + " : " + pStdOut);
                }
            }
            // An exception overrides any exit code, so the result is NOK even when ExitCode was 0.
            if (failed)
            {
                res = AdxServer.CST_RESPONSE_NOK;
            }

            return res;
        }
        public string RunUnixCmd(string command, out string pstrStdOut, out string pstrStdErr)
        {
            return RunUnixOrPsCmd(command, out pstrStdOut, out pstrStdErr, null, ScriptType.ShellCommand);
        }
        public string RunUnixOrPsCmd(string command, out string pStdOut, out string pStdErr, string arguments, ScriptType scriptType)
        {
            pStdOut = null; pStdErr = null;
            // Never uses sudo, whatever the script type.
            return this.RunDosShellOrPsCmd(command, false, out pStdOut, out pStdErr, arguments, scriptType);
        }

        public void SetDefaultTimeout()
        {

        }

        /// <summary>
        /// Always 0, whatever SetLongTimeout was given.
        /// </summary>
        public int GetLongTimeout()
        {
            return 0;
        }
        public void SetLongTimeout()
        {
        }
        public void SetLongTimeout(int time)
        {
            this._time = time;
        }


        public void SetBufferSizeShort()
        {

        }
        public void SetBufferSizeLong()
        {

        }
        public long GetReplyTimeout()
        {
            return this._time;
        }
        public long GetSequenceTimeout()
        {
            return 0;
        }

        public string RunPsScriptFile(string powerShellScriptFile, out string pstrStdOut, out string pstrStdErr)
        {
            return RunPsScriptFile(powerShellScriptFile, null, out pstrStdOut, out pstrStdErr);
        }

        public string RunPsScriptFile(string powerShellScriptFile, string arguments, out string pstrStdOut, out string pstrStdErr)
        {
            pstrStdOut = pstrStdErr = "";
            // The script runs through Powershell.exe -File with execution policy RemoteSigned.
            // Arguments go after the quoted path.
            return RunDosShellOrPsCmd(powerShellScriptFile, false, out pstrStdOut, out pstrStdErr, arguments, ScriptType.PowerShellScriptName);
        }

        public string RunPsScriptCommand(string powerShellCommand, out string stdOut, out string stdErr)
        {
            stdOut = stdErr = "";
            return RunDosShellOrPsCmd(powerShellCommand, false, out stdOut, out stdErr, null, ScriptType.PowerShellCommand);
        }

        public string RunPsCoreCommand(string powerShell7Command, out string stdOut, out string stdErr)
        {
            // This script type is not supported by RunDosShellOrPsCmd, so this always returns NOK.
            return RunDosShellOrPsCmd(powerShell7Command, false, out stdOut, out stdErr, null, ScriptType.pwsh7Command);
        }

        public string RunPsCoreScriptFile(string powerShell7ScriptFile, bool sudo, string arguments, out string stdOut, out string stdErr)
        {
            return RunDosShellOrPsCmd(powerShell7ScriptFile, sudo, out stdOut, out stdErr, arguments, ScriptType.pwsh7ScriptName);
        }
        public string RunPsCoreScriptFile(string powerShell7ScriptFile, string arguments, string bashScriptToExecuteBefore, out string stdOut, out string stdErr)
        {
            return RunDosShellOrPsCmd(powerShell7ScriptFile, false, out stdOut, out stdErr, arguments, ScriptType.pwsh7ScriptName);
        }

        public string RunPsCoreScriptFile(string powerShell7ScriptFile, string arguments, out string stdOut, out string stdErr)
        {
            return RunPsCoreScriptFile(powerShell7ScriptFile, false, arguments, out stdOut, out stdErr);
        }

        public string RunScriptFile(string scriptFile, out string stdOut, out string stdErr)
        {
            if (Platform == ConfigCST.CST_UNIX)
            {
                // ShellScriptName takes the default branch: the script path, plus any arguments,
                // is sent as a command line to /bin/sh, without sudo.
                return RunUnixOrPsCmd(scriptFile, out stdOut, out stdErr, null, ScriptType.ShellScriptName);
            }
            else
            {
                // On Windows with no arguments, this is the same as the overload below.
                return RunScriptFile(scriptFile, null, out stdOut, out stdErr);
            }
        }

        public string RunScriptFile(string scriptFile, string arguments, out string stdOut, out string stdErr)
        {
            if (Platform == ConfigCST.CST_UNIX)
            {
                return RunUnixOrPsCmd(scriptFile, out stdOut, out stdErr, arguments, ScriptType.ShellScriptName);
            }
            else
            {
                return RunDosShellOrPsCmd(scriptFile, false, out stdOut, out stdErr, arguments, ScriptType.ShellScriptName);
            }
        }

        /// <summary>
        /// Deletes all paths in one shell run instead of one process per file. The result is the
        /// shell's exit code for the whole batch. An empty list sends no command at all.
        /// </summary>
        public string DelFiles(List<string> remoteFilesPath)
        {
            if (LogCommandDebug)
            {
                ConfigContext.MODULETRACE.Debug("Sadfsq client del files asked - " + this.toString()+"\nRemote files: "+ string.Join(",", remoteFilesPath));
            }
            string res = "NOK";

            string allWriteCommands = string.Empty;
            if (Platform == ConfigCST.CST_UNIX)
            {
                foreach (string CurFilesPath in remoteFilesPath)
                {
                    // rm -f with each path quoted by ShellQuote. A path that does not exist does
                    // not make rm fail.
                    allWriteCommands += "rm -f  " + ShellQuote(CurFilesPath) + "\n";
                }

                res = RunUnixCmd(allWriteCommands, out string strCmd, out string strErr);
            }
            else
            {
                foreach (string CurFilesPath in remoteFilesPath)
                {
                    // Each path is in double quotes, so on Windows the batch always goes through a
                    // temporary .cmd wrapper, not stdin.
                    allWriteCommands += "del  \"" + CurFilesPath + "\"\r\n";
                }
                res = RunDosCmd(allWriteCommands, out string strCmd, out string strErr);
            }
            return res;
        }

        public string RunDosCmd(string command, out string stdOut, out string stdErr)
        {
            // sudo is off and no arguments are added. On Unix this sends the text to /bin/sh.
            return RunDosShellOrPsCmd(command, false, out stdOut, out stdErr, null, ScriptType.ShellCommand);
        }
    }
}
