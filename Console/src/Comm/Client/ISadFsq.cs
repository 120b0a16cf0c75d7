/*
 * Declares the remote file and command operations of a file-system server: existence checks,
 * reading, writing, copying, moving and deleting files, and running DOS, Unix, PowerShell and
 * PowerShell Core commands or scripts. Most operations return a string and hand their data back
 * through out parameters, such as file content, bytes, size, or standard output and error. Timeout
 * and buffer-size methods sit beside these operations on the same client.
 */
using System;
using System.Collections.Generic;

namespace BeldeLix.Console.Comm.Client
{
    public interface ISadFsq : IFSServer
    {
        string PowerShellCorePath { get; set; }
        string PowerShellCoreVersion { get; set; }
        bool LogCommandDebug { get; set; }
        void SetBufferSizeShort();
        void SetBufferSizeLong();
        /// <summary>
        /// The existence checks come in three shell-specific forms (DOS, PowerShell, Unix), besides
        /// the general IsFileExist further down.
        /// </summary>
        string IsFileExistDos(string remoteFilePath);
        string IsFileExistPs1(string remoteFilePath);
        string IsFileExistUnix(string remoteFilePath);
        string ReadFile(string remoteFilePath, out string fileContent);
        /// <summary>
        /// The overload with an encoding argument lets the caller name the text encoding; PutFile
        /// has the same pair of overloads.
        /// </summary>
        string ReadFile(string remoteFilePath, out string fileContent, string encoding);
        string PutFile(string targetRemoteFile, string writeContent);
        string PutFile(string targetRemoteFile, string writeContent, string encoding);
        string RunDosCmd(string command, out string pstrStdOut, out string pstrStdErr);
        /// <summary>
        /// Among the plain command runners only the Unix one takes a sudo flag; CopyFile and one
        /// RunPsCoreScriptFile overload also have one.
        /// </summary>
        string RunUnixCmd(string command, bool sudo, out string pstrStdOut, out string pstrStdErr);
        long GetReplyTimeout();
        long GetSequenceTimeout();
        /// <summary>
        /// GetLongTimeout returns int, while the reply and sequence timeouts are returned as long.
        /// </summary>
        int GetLongTimeout();
        void SetLongTimeout();
        void SetLongTimeout(int time);
        void SetDefaultTimeout();
        string CopyFile(string sourceLocalFile, string remoteFile);
        string CopyFile(string sourceLocalFile, string remoteFile, bool sudo);
        string MoveFile(string sourceLocalFile, string remoteFilePath);
        string GetFile(string remoteFilePath, string localFilePath);
        /// <summary>
        /// This overload returns the remote file as a byte array instead of writing it to a local
        /// path.
        /// </summary>
        string GetFile(string remoteFilePath, out byte[] pbyteBuffer);
        string DelFile(string remoteFilePath);
        string DelFiles(List<string> remoteFilesPath);
        string IsFileExist(string remoteFilePath);        
        string GetFileSize(string remoteFile, out ulong filesizeInBytes);
        string RunCmd(string command, out string stdOut, out string stdErr);
        void CloseForce();       
        string RunScriptFile(string scriptFile, out String stdOut, out string stdErr);
        string RunScriptFile(string scriptFile, String arguments, out string stdOut, out string stdErr);
        string RunPsScriptFile(string powerShellScriptFile, out string stdOut, out string stdErr);
        string RunPsScriptFile(String powerShellScriptFile, String arguments, out string stdOut, out string stdErr);
        string RunPsScriptCommand(String powerShellCommand, out string stdOut, out string stdErr);
        string RunPsCoreCommand(string powerShell7Command, out string stdOut, out string stdErr);
        string RunPsCoreScriptFile(String powerShell7ScriptFile, string arguments, out string stdOut, out string stdErr);
        string RunPsCoreScriptFile(String powerShell7ScriptFile, bool sudo, string arguments, out string stdOut, out string stdErr);
        /// <summary>
        /// This overload also takes a bashScriptToExecuteBefore string, on top of the script path
        /// and arguments.
        /// </summary>
        string RunPsCoreScriptFile(String powerShell7ScriptFile, string arguments, string bashScriptToExecuteBefore, out string stdOut, out string stdErr);
    }
}
