/*
 * Abstract base that holds the configuration state shared by configurators: runtime, database,
 * HTTP, solution and admin-handle settings, plus XML component documents, all as settable
 * properties. Static helpers sort result strings into OK, warning or error by their prefix,
 * without regard to case.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.Comm;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Solution.Configurators;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.AdxComponents;

namespace BeldeLix.Console.Solution.Configurators
{
    public abstract class ConfiguratorHelper
    {
        /// <summary>
        /// Returns true when the upper-cased text begins with "WNG_", so "wng_disk" counts as a
        /// warning; null gives false.
        /// </summary>
        protected static bool IsStatusWarning(String wResu) {
            return wResu != null && Strings.Left(Strings.UCase(wResu), 4) == "WNG_";
        }
        /// <summary>
        /// Error check by case-insensitive "ERR_" prefix, so "err_x" gives true; null gives false.
        /// </summary>
        protected static bool IsStatusNOTOK(String wResu) {
            return wResu != null && wResu.ToUpper().StartsWith("ERR_");
        }
        /// <summary>
        /// A warning also counts as success: "ok", "OK" and "Wng_x" give true, "ok " with a
        /// trailing space gives false, and null gives false.
        /// </summary>
        protected static bool IsStatusOK(String wResu) {
            return wResu != null && (wResu.ToUpper() == "OK" || wResu.ToUpper().StartsWith("WNG_"));
        }
        public string AdxRuntimePort { get; set; }
        public string AdxRuntimeName { get; set; }
        public string AdxRuntimeHostname { get; set; }
        public string AdxRuntimeType { get; set; }
        public string AdxRuntimeDir { get; set; }
        public IAdxAdmin AdxAdmSolution { get; set; }
        public IAdxAdmin AdxAdmAdxInstall { get; set; }
        public IAdxAdmin AdxAdmAdxDatabase { get; set; }
        public string OraPort { get; set; }
        public string OraSid { get; set; }
        public string DbPlatform { get; set; }
        public string DbDir { get; set; }
        public string HttpHostPublic { get; set; }
        public string HttpPortPublic { get; set; }
        public string Status { get; set; }
        public string SolutionName { get; set; }
        public string SqlBase { get; set; }
        public ModuleCtrl Ctrl { get; set; }
        public IAdxSolution AdxSolution { get; set; }
        public string ParentFldNameMain { get; set; }
        public string RuntimeVersion { get; set; }
        public string DbHome { get; set; }
        public string DbType { get; set; }
        public bool DropSolution { get; set; }
        public bool BNTiers { get; set; }
        public XmlDocument XmlComposantRuntime { get; set; }
        public XmlDocument XmlComposantApplication { get; set; }

        /// <summary>
        /// Shared Latin-1 encoding, which maps each character to one byte.
        /// </summary>
        public readonly static Encoding Codage_8859_1 = System.Text.Encoding.GetEncoding("iso-8859-1");

        /// <summary>
        /// Only this class and its subclasses can replace the config.
        /// </summary>
        public Config Cfg { get; protected set; }
    }
}
