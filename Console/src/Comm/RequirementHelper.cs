/*
 * Static helpers that check database client versions and choose a SQL Server ODBC driver. The
 * Oracle check parses a version from command output and accepts it only if it reaches the minimum
 * for its own major release. SQL Server versions are translated between release year and internal
 * major version through one table. Driver detection runs reg query commands through an ISadFsq
 * client and parses their text output: GetInstalledODBCDrivers lists the driver keys under
 * ODBCINST.INI, and GetBestSQLOdbcDriver takes the first preferred driver found and reads its
 * Driver value, falling back to Native Client 11.0 under System32.
 */
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Traces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BeldeLix.Console.Comm
{
    public class RequirementHelper
    {

        /// <summary>
        /// Pairs a driver's registered name with the path of its DLL; GetBestSQLOdbcDriver fills it
        /// in.
        /// </summary>
        public class DriverVersion
        {
           public string DriverName { get; set; }

           public string Filename { get; set; }
        }

        /// <summary>
        /// Check requirements for version minimum Oracle versions
        /// </summary>
        /// <param name="strOut"></param>
        /// <param name="traceHelper"></param>
        /// <returns></returns>
        public static bool HasMinOracleVersion(string strOut, ITrace traceHelper)
        {
            List<Version> reqMinOracleVersions = GetRequiredMinOracleVersions();

            // A null result, meaning no version was parsed, falls through to false.
            Version oracleVersionFound = ParseHelper.GetVersionFromString(strOut, traceHelper);
            // Only a minimum with the same major number counts: 12.2 passes against 12.1, 12.0
            // fails because 12.0 < 12.1, and 13.1 fails because no minimum has major 13.
            if (oracleVersionFound != null && reqMinOracleVersions.Exists(
                (Version minVersion) => { return minVersion.Major == oracleVersionFound.Major && oracleVersionFound >= minVersion; })
                )
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Get allowed Oracle versions
        /// </summary>
        /// <returns></returns>
        public static List<Version> GetRequiredMinOracleVersions()
        {
            // A new list is built on each call, so callers may change it freely.
            return new List<Version>
            {
                new Version(11, 1),
                new Version(12, 1),
                new Version(18, 0),
                new Version(19, 0)
            };
        }

        /// <summary>
        /// Get all SQL versions
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, Version> GetSQLVersions()
        {
            // Keys are release years and values are internal versions of which only Major is used
            // elsewhere; a new dictionary is built on each call.
            Dictionary<int, Version> sqlVersions = new Dictionary<int, Version>
            {
                { 2012, new Version(11,0) },
                { 2014, new Version(12,0) },
                { 2016, new Version(13,0) },
                { 2017, new Version(14,0) },
                { 2019, new Version(15,0) },
                { 2022, new Version(16,0) },
            };
            return sqlVersions;
        }

        /// <summary>
        /// Get internal SQL version
        /// </summary>
        /// <param name="yearVersion"></param>
        /// <returns></returns>
        public static Version GetInternalSQLVersion(int yearVersion)
        {
            Dictionary<int, Version> sqlVersions = GetSQLVersions();
            // Years missing from the table, such as 2008, return null instead of throwing.
            if (!sqlVersions.ContainsKey(yearVersion))
            {
                return null;
            }
            return sqlVersions[yearVersion];
        }

        /// <summary>
        /// Get public SQL version
        /// </summary>
        /// <param name="sqlServerInternalVersion"></param>
        /// <returns></returns>
        public static int GetPublicSQLVersion(Version sqlServerInternalVersion)
        {
            // Stays -1 when no table entry shares the major number, for example for an internal
            // version 10.50; the argument must not be null.
            int publicSQLVerion = -1;

            Dictionary<int, Version> sqlVersions = GetSQLVersions();
            foreach (KeyValuePair<int, Version> pair in sqlVersions)
            {
                // Only Major is compared, so an internal version 15.0.4123.1 gives 2019.
                if (pair.Value.Major == sqlServerInternalVersion.Major)
                {
                    publicSQLVerion = pair.Key;
                    break;
                }
            }
            return publicSQLVerion;
        }

       /// <summary>
       /// Each member maps to a registered driver name through GetDriverName.
       /// </summary>
       public enum OdbcDriverType
        {
            OdbcDriver18,
            OdbcDriver17,
            OdbcDriver13,
            SqlServerNativeClient
        }

        /// <summary>
        ///  Get driver name of type of ODBC
        /// </summary>
        /// <param name="odbcDriver"></param>
        /// <returns></returns>
        private static string GetDriverName(OdbcDriverType odbcDriver)
        {
            // These names must equal the registry key names exactly, because installed drivers are
            // matched with ordinal string equality.
            switch (odbcDriver)
            {
                case OdbcDriverType.OdbcDriver18:
                    return "ODBC Driver 18 for SQL Server";
                case OdbcDriverType.OdbcDriver17:
                    return "ODBC Driver 17 for SQL Server";
                case OdbcDriverType.OdbcDriver13:
                    return "ODBC Driver 13 for SQL Server";
                case OdbcDriverType.SqlServerNativeClient:
                    return "SQL Server Native Client 11.0";
                // Reached only by an integer cast to OdbcDriverType that names no member.
                default: throw new ArgumentException("Invalid ODBC driver type.");
            }
        }

        /// <summary>
        /// Get preferred SQL ODBC driver for windows system
        /// </summary>
        /// <returns></returns>
        public static List<string> GetPreferredSQLOdbcDriverWin()
        {
           // The order is the preference: driver 18 first, Native Client 11.0 last;
           // GetBestSQLOdbcDriver takes the first of these that is installed.
           return new List<OdbcDriverType>()
            {
                OdbcDriverType.OdbcDriver18,
                OdbcDriverType.OdbcDriver17,
                OdbcDriverType.OdbcDriver13,
                OdbcDriverType.SqlServerNativeClient
            }.Select(driverType => GetDriverName(driverType)).ToList();
        }

        /// <summary>
        /// Get legacy SQL ODBC driver
        /// </summary>
        /// <param name="winDrive"></param>
        /// <returns></returns>
        public static DriverVersion GetLegacySQLOdbcDriver(string winDrive)
        {
            // Fallback result; winDrive is prefixed as given, so C:\Windows yields
            // C:\Windows\System32\SQLNCLI11.dll.
            DriverVersion driverName = new DriverVersion()
            {
                DriverName = "SQL Server Native Client 11.0",
                Filename = winDrive + "\\System32\\SQLNCLI11.dll"
            };            
            return driverName;
        }

        /// <summary>
        /// Check if SQL ODBC driver is installed
        /// </summary>
        /// <param name="sadClient"></param>
        /// <param name="odbcDriver"></param>
        /// <returns></returns>
        public static bool IsOdbcDriverInstalled(ISadFsq sadClient, OdbcDriverType odbcDriver)
        {
            // Only the 32-bit WOW6432NODE view is queried here, and the result code of the query
            // is discarded.
            List<string> clientValuesResult = new List<string>();
            GetInstalledODBCDriversX86(sadClient, clientValuesResult);
            string driverName = GetDriverName(odbcDriver);

            // Case-sensitive exact match against the listed key names.
            return clientValuesResult.Any(x => x == driverName);
        }

        /// <summary>
        /// Get ODBC driver installed for 32 bits
        /// </summary>
        /// <param name="sadClient"></param>
        /// <param name="clientValuesResult"></param>
        /// <returns>Result code</returns>
        public static string GetInstalledODBCDriversX86(ISadFsq sadClient, List<string> clientValuesResult)
        {
            return GetInstalledODBCDrivers(sadClient, clientValuesResult, false);
        }

        /// <summary>
        /// Get ODBC driver installed for 64 bits
        /// </summary>
        /// <param name="sadClient"></param>
        /// <param name="clientValuesResult"></param>
        /// <returns></returns>
        public static string GetInstalledODBCDrivers64(ISadFsq sadClient, List<string> clientValuesResult)
        {
            return GetInstalledODBCDrivers(sadClient, clientValuesResult, true);
        }

        /// <summary>
        /// Get ODBC driver installed for 32 or 64 bits
        /// </summary>
        /// <param name="sadClient"></param>
        /// <param name="clientValuesResult"></param>
        /// <param name="x64Bits"></param>
        /// <returns></returns>
        public static string GetInstalledODBCDrivers(ISadFsq sadClient, List<string> clientValuesResult, bool x64Bits)
        {
            // The 32-bit view under WOW6432NODE is the default; x64Bits switches to the native
            // key.
            string basePath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\WOW6432NODE\\ODBC\\ODBCINST.INI";
            if (x64Bits)
            {
                basePath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBCINST.INI";
            }

            // Without /s, reg query lists the key's own values and one full path line per direct
            // subkey; /z adds the numeric value type to the output.
            string cmd = "reg query \"" + basePath + "\" /z";
            string strOut, strErr;

            string result = sadClient.RunDosCmd(cmd, out strOut, out strErr);

            // StringReader throws on null, so RunDosCmd must leave strOut non-null.
            StringReader readerOut = new StringReader(strOut);
            string line;
            while ((line = readerOut.ReadLine()) != null)
            {
                int index = line.IndexOf(basePath);

                // A subkey line such as basePath\ODBC Driver 17 for SQL Server yields ODBC Driver
                // 17 for SQL Server; the bare header line yields an empty string; any other line
                // is kept whole, which is harmless because callers only test for exact driver
                // names.
                string value = (index >= 0) ? (line.Length > index + basePath.Length ? line.Substring(index + basePath.Length + 1) : string.Empty) : line;

                if (!string.IsNullOrEmpty(value))
                {
                    // Names are appended to the caller's list without clearing it, so reusing a
                    // list keeps earlier entries and can add duplicates.
                    clientValuesResult.Add(value);
                }
            }
            // The RunDosCmd result code is returned unchanged; GetBestSQLOdbcDriver compares it
            // with AdxServer.CST_RESPONSE_OK.
            return result;
        }

        /// <summary>
        /// Get best ODBC SQL driver
        /// </summary>
        /// <param name="winDir"></param>
        /// <param name="x64Bits"></param>
        /// <param name="sadfsqCli"></param>
        /// <param name="traceHelper"></param>
        /// <returns></returns>
        public static DriverVersion GetBestSQLOdbcDriver(string winDir, bool x64Bits, ISadFsq sadfsqCli, ITrace traceHelper)
        {
            // Starts as the Native Client fallback and is overwritten only when a preferred
            // driver's file path is read.
            DriverVersion legacyDriverVersion = GetLegacySQLOdbcDriver(winDir);

            List<string> installedDrivers = new List<string>();
            // A failure is only traced; installedDrivers may then be empty or partial, and the search
            // continues.
            if (GetInstalledODBCDrivers(sadfsqCli, installedDrivers, x64Bits) != AdxServer.CST_RESPONSE_OK)
            {
                traceHelper.Warning("Cannot get installed ODBC drivers");
            }

            string driverPresent = null;

            // The first preferred name found wins, so with drivers 17 and 13 both present, 17 is
            // chosen; driverPresent stays null if none is present.
            foreach (string driverName in GetPreferredSQLOdbcDriverWin())
            {
                driverPresent = installedDrivers.Find(item => item.Equals(driverName));
                if (!string.IsNullOrEmpty(driverPresent)) break;
            }

            if (!string.IsNullOrEmpty(driverPresent))
            {
                string sqlOut = "Driver";

                // The chosen driver's own key, in the same registry view that was listed.
                string basePath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\WOW6432NODE\\ODBC\\ODBCINST.INI\\" + driverPresent;
                if (x64Bits)
                {
                    basePath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\ODBC\\ODBCINST.INI\\" + driverPresent;
                }

                // Configure which record to display in Registry
                string cmd = "reg query \"" + basePath + "\" /v \"" + sqlOut + "\"";

                // Running ODBC driver detection from Registry
                string strOut;
                string strErr;
                // The result code is not checked here; only the parsed output decides the outcome.
                sadfsqCli.RunDosCmd(cmd, out strOut, out strErr);

                StringReader reader = new StringReader(strOut);
                string line;
                // Each line is trimmed before testing, and ?. keeps the null that ends the loop.
                while ((line = reader.ReadLine()?.Trim()) != null)
                {
                    // An expected line looks like Driver    REG_SZ    C:\path\driver.dll; the text
                    // after REG_SZ, trimmed, is the DLL path.
                    if (line.StartsWith(sqlOut) && line.IndexOf("REG_SZ") >= 0)
                    {
                        string filename = line.Substring(line.IndexOf("REG_SZ") + "REG_SZ".Length)?.Trim();
                        if (!string.IsNullOrEmpty(filename))
                        {
                            // Name and path change together only when a path was read, so a key
                            // without a Driver value leaves the full fallback in place.
                            legacyDriverVersion.DriverName = driverPresent;
                            legacyDriverVersion.Filename = filename;
                        }
                    }
                }
            }
            // Never null: either the fallback or the detected driver with its path.
            return legacyDriverVersion;
        }
    }
}
