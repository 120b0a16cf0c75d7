/*
 * Wraps the file client of an admin connection to check, delete, read and scan remote files,
 * writing what it finds to a trace. Each read method first asks IsFileExist, then fetches the
 * whole file into memory with GetFile and splits it into trimmed lines. An answer other than the
 * OK constant from either call ends the method early. The integer-returning methods use negative
 * values for failure and non-negative values otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;

using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.Comm
{
    public class AdxAdmFileHelper
    {
        private readonly ISadFsq _adxSadfsq;
        private readonly ITrace  _traceHelper;

        /// <summary>
        /// Reads AdxSadfsqCli once here, so if that property on the admin object later changes,
        /// this helper does not see it.
        /// </summary>
        public AdxAdmFileHelper(IAdxAdmin adxAdmAdxInstall, ITrace traceHelper)
        {
            _adxSadfsq   = adxAdmAdxInstall.AdxSadfsqCli;
            _traceHelper = traceHelper;
        }
        public AdxAdmFileHelper(ISadFsq adxSadfsq, MonitoredMemoryTrace traceHelper)
        {
            _adxSadfsq = adxSadfsq;
            _traceHelper = traceHelper;
        }

        /// <summary>
        /// Returns 0 when the file is absent, with nothing traced. Returns 1 when the file was
        /// deleted, and -1 when DelFile answered anything but OK; in that case the answer is traced
        /// as an error.
        /// </summary>
        public int DeleteFile (string fileToDelete)
        {
            int iOKCount = 0;
            string result = _adxSadfsq.IsFileExist(fileToDelete);
            if (result == AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Info("Deleting file " + fileToDelete);
                result = _adxSadfsq.DelFile(fileToDelete);
                iOKCount = 1;
                if (result != AdxServer.CST_RESPONSE_OK)
                {
                    iOKCount = -1;
                    _traceHelper.Error("Error while deleting file " + fileToDelete);
                    _traceHelper.Error(result);
                }
            }
            return iOKCount;
        }

        /// <summary>
        /// Text longer than 450 characters is cut to its first 450 and " (...) " is appended, so a
        /// 500-character message comes back as 457 characters. Null and shorter text come back
        /// unchanged, because the null-conditional comparison is then false.
        /// </summary>
        public string Excerpt (string friendlyMesg)
        {
            int maxLength = 450;
            if (friendlyMesg?.Length > maxLength) 
                friendlyMesg = friendlyMesg.Substring(0, maxLength) + " (...) ";
            return friendlyMesg;
        }
        /// <summary>
        /// Writes each trimmed line of the remote file as a warning. Returns -1 if the file is
        /// absent, -2 if it cannot be fetched, and otherwise 1, even for an empty file, since the
        /// counter is raised once after the loop and not per line.
        /// </summary>
        public int ShowFileContains (string remoteAdxFilename)
        {
            string result = _adxSadfsq.IsFileExist(remoteAdxFilename);
            if (result != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Debug("Log file " + remoteAdxFilename + " doesn't exit. (ShowFileContains Result:" + result + ")");
                return -1;
            }
            result = _adxSadfsq.GetFile(remoteAdxFilename, out byte[] bytesOfFile);
            if (result != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Debug("Log file " + remoteAdxFilename + " cannot be opened. (ShowFileContains Result:" + result + ")");
                return -2;
            }
            int iOKCount = 0;
            using (var stream = new MemoryStream(bytesOfFile))
            using (var reader = new StreamReader(stream))
            {
                while (reader.Peek() >= 0)
                {
                    string sLine = reader.ReadLine().Trim();
                    _traceHelper.Warning(sLine);
                }
                iOKCount++;
            }
            return iOKCount;
        }

        /// <summary>
        /// Makes the same checks as ShowFileContains but returns null on either failure. Otherwise
        /// it returns the trimmed lines, each followed by the client's PfBreakRow; an empty file
        /// yields an empty string.
        /// </summary>
        public string GetFileContains(string remoteAdxFilename)
        {
            string result = _adxSadfsq.IsFileExist(remoteAdxFilename);
            if (result != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Debug("Log file " + remoteAdxFilename + " doesn't exist. (ShowFileContains Result:" + result + ")");
                return null;
            }
            result = _adxSadfsq.GetFile(remoteAdxFilename, out byte[] bytesOfFile);
            if (result != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Debug("Log file " + remoteAdxFilename + " cannot be opened. (ShowFileContains Result:" + result + ")");
                return null;
            }
            string sLog = String.Empty;
            using (var stream = new MemoryStream(bytesOfFile))
            using (var reader = new StreamReader(stream))
            {
                while (reader.Peek() >= 0)
                {
                    string sLine = reader.ReadLine().Trim();
                    sLog += sLine + _adxSadfsq.PfBreakRow;
                }
            }
            return sLog;
        }

        /// <summary>
        /// Runs the scan with no skip keywords.
        /// </summary>
        public int AnalyzeLogsShowWarning(string adxFilename, List<string> keywordsErrors, int showNextLineAfterError)
        {
            return AnalyzeLogsShowWarning(adxFilename, keywordsErrors, null, showNextLineAfterError);
        }
        /// <summary>
        /// Scans a remote log for lines containing any entry of keywordsErrors (case-insensitive,
        /// current culture) and writes them as warnings. A line containing a skipErrorsKeywords
        /// entry is not reported for its own match. Returns the number of keyword hits counted, or
        /// -1/-2 when the file is absent or cannot be fetched.
        /// </summary>
        public int AnalyzeLogsShowWarning(string adxFilename, List<string> keywordsErrors, List<string> skipErrorsKeywords, int showNextLineAfterError)
        {
            string result = _adxSadfsq.IsFileExist(adxFilename);
            if (result != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Debug("Log file " + adxFilename + " doesn't exist. (AnalyzeLogsAndShowWarning Result:" + result + ")");
                return -1;
            }
            result = _adxSadfsq.GetFile(adxFilename, out byte[] bytesOfFile);
            if (result != AdxServer.CST_RESPONSE_OK)
            {
                _traceHelper.Debug("Log file " + adxFilename + " cannot be opened. (AnalyzeLogsAndShowWarning Result:" + result + ")");
                return -2;
            }
            int iOKCount = 0;
            using (var stream = new MemoryStream(bytesOfFile))
            using (var reader = new StreamReader(stream))
            {
                // Counts the lines still to be echoed after hits: each hit adds one, and each
                // echoed non-matching line takes one off; showNextLineAfterError is only tested
                // for being positive. Example with the single keyword "error" and
                // showNextLineAfterError 1: "Error X" is written and counted (pending 1), the next
                // line "done" is written without counting (pending 0), and the line after is
                // ignored.
                int iNextLineAfterError = 0;
                while (reader.Peek() >= 0)
                {
                    string sLine = reader.ReadLine().Trim();
                    bool bSkip = false;
                    if (skipErrorsKeywords != null)
                    {
                        foreach (string keyword in skipErrorsKeywords)
                        {
                            if (sLine.IndexOf(keyword, StringComparison.CurrentCultureIgnoreCase) >= 0)
                                bSkip = true;
                        }
                    }
                    // The test runs once per keyword, so with several keywords a single line can
                    // be written, counted or taken off the pending count more than once.
                    foreach (string keyword in keywordsErrors)
                    {
                        if ((sLine.IndexOf(keyword, StringComparison.CurrentCultureIgnoreCase) >= 0 && !bSkip) 
                                || (showNextLineAfterError > 0 && iNextLineAfterError > 0))
                        {
                            if (sLine.IndexOf(keyword, StringComparison.CurrentCultureIgnoreCase) >= 0)
                            {
                                iNextLineAfterError++;
                                iOKCount++;
                            }
                            else
                            {
                                iNextLineAfterError--;
                            }
                            _traceHelper.Warning(sLine);
                        }
                    }
                }
            }
            // The summary is a warning only when something was counted; otherwise a debug line
            // records the clean result.
            if (iOKCount > 0)
                _traceHelper.Warning(string.Format("Warning: {0} error(s) or warning(s) found in file {1}", iOKCount, adxFilename));

            else
                _traceHelper.Debug("No error found in " + adxFilename + " (AnalyzeLogsAndShowWarning)");

            return iOKCount;
        }

    }
}
