/*
 * Holds one requirement entry: a runtime version range (RuntimeVersion up to UntilRuntimeVersion),
 * Oracle, SQL Server, PowerShell and PowerShell module versions, and label and info text.
 * CAdxRequirements fills it from XML and leaves absent values null.
 */
using System;

namespace BeldeLix.Console.AdxComponents
{
    public class CAdxRequirement
    {
        public Version RuntimeVersion { get; set; }
        public Version UntilRuntimeVersion { get; set; }
        public string Label { get; set; }
        public string Info { get; set; }
        public Version OracleVersion { get; set; }
        public Version OracleMinVersion { get; set; }
        public Version SqlServerVersion { get; set; }
        public Version SqlServerMinVersion { get; set; }
        public Version PowershellMinVersion { get; set; }
        public string PowershellModules { get; set; }
        public Version PowershellModulesMinVersion { get; set; }
    }
}
