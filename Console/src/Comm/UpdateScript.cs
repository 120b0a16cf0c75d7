/*
 * Describes a script with a name, a description and arguments, and looks arguments up by name. The
 * constants are the argument names used for those lookups. GetLogFullPath reads log_location and
 * makes a relative value absolute.
 */
using System.Collections.Generic;
using System.Linq;

namespace BeldeLix.Console.Comm
{
    public class UpdateScript
    {
        public const string InstanceName = "instance_name";
        public const string DatabaseName = "database_name";
        public const string SysLogin = "sys_login";
        public const string SysPassword = "sys_password";
        public const string RootFolderName = "root_folder";
        public const string LogLocation = "log_location";
        public const string Encrypt = "encrypt";
        public const string HostNameInCert = "host_name_in_cert";
        public const string TrustServerCertificate = "trust_server_certificate";

        public UpdateScript()
        {
            script_arguments = new List<ScriptArgument>();
        }
        public string script_name { get; set; }
        public string script_description { get; set; }
        public List<ScriptArgument> script_arguments { get; set; }

        /// <summary>
        /// LINQ orderby is stable, so arguments sharing a position keep their list order. The
        /// result is a new list.
        /// </summary>
        public List<ScriptArgument> GetSortedArgs()
        {
            return (from item in script_arguments
                orderby item.argument_position
                select item).ToList();
        }

        /// <summary>
        /// Returns the value of the first argument whose name matches exactly, or null when none
        /// does.
        /// </summary>
        public string GetParameterValue(string paramName)
        {
            ScriptArgument param = script_arguments.Find(item => item.argument_name == paramName);
            return param?.argument_value;
        }

        public ScriptArgument GetParameter(string paramName)
        {
            return script_arguments.Find(item => item.argument_name == paramName);
        }

        /// <summary>
        /// Joins runtimeTmp, platSep and a relative location; for example, "/tmp", "/" and
        /// "logs/run.log" give "/tmp/logs/run.log". A rooted, empty or missing location comes back
        /// unchanged.
        /// </summary>
        public string GetLogFullPath(string runtimeTmp, string platSep)
        {
            string logLocation = GetParameterValue(LogLocation);
            if (!string.IsNullOrEmpty(logLocation) && ! System.IO.Path.IsPathRooted(logLocation))
            {
                logLocation = runtimeTmp + platSep + logLocation;
            }
            return logLocation;
        }

    }
}
