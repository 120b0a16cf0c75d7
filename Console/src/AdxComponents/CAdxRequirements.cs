/*
 * Loads runtime requirement entries from an XML repository document and picks the one that applies
 * to a given runtime version. LoadRequirements parses each requirement element into a
 * CAdxRequirement and swaps the whole held list in one step. GetRequirement searches that list
 * using the VersionExtensions.CompareTo helper, which compares only the leading parts of two
 * versions.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace BeldeLix.Console.AdxComponents
{
    public class CAdxRequirements
    {
        /// <summary>
        /// Table contenant les différentes requirements.
        /// </summary>
        private readonly List<CAdxRequirement> requirementList = new List<CAdxRequirement>();
        /// <summary>
        /// Constructeur vide.
        /// </summary>
        public CAdxRequirements()
        {
        }

        /// <summary>
        /// Constructeur prennant une liste de requirement en paramettre.
        /// </summary>
        public CAdxRequirements(List<CAdxRequirement> list)
        {
            // The caller's list is stored by reference, not copied, so a later LoadRequirements
            // clears and refills that same list object.
            requirementList = list;
        }

        /// <summary>
        /// Charge la liste des requirements depuis un document XML.
        /// </summary>
        public void LoadRequirements(XmlDocument dictionary)
        {
            // The path is relative to the document node, so the root element must be repository.
            XmlNodeList xmlRequirementList = dictionary.SelectNodes("repository" + "/" + "requirements" + "/" + "requirement");
            if (xmlRequirementList != null)
            {
                // Entries are collected in a temporary list first, so if Version.Parse throws
                // FormatException on a malformed value, the held list keeps its previous entries.
                List<CAdxRequirement> list = new List<CAdxRequirement>();
                foreach (XmlNode xmlRequirement in xmlRequirementList)
                {
                    // Empty or missing version elements become null rather than being parsed;
                    // label and info are taken as they are, and are null when the element is
                    // missing.
                    CAdxRequirement item = new CAdxRequirement()
                    {
                        RuntimeVersion = !string.IsNullOrEmpty(xmlRequirement["runtimeVersion"]?.InnerText) ? Version.Parse(xmlRequirement["runtimeVersion"]?.InnerText) : null,
                        UntilRuntimeVersion = !string.IsNullOrEmpty(xmlRequirement["untilRuntimeVersion"]?.InnerText) ? Version.Parse(xmlRequirement["untilRuntimeVersion"]?.InnerText) : null,
                        OracleMinVersion = !string.IsNullOrEmpty(xmlRequirement["oracleMinVersion"]?.InnerText) ? Version.Parse(xmlRequirement["oracleMinVersion"]?.InnerText) : null,
                        OracleVersion = !string.IsNullOrEmpty(xmlRequirement["oracleVersion"]?.InnerText) ? Version.Parse(xmlRequirement["oracleVersion"]?.InnerText) : null,
                        SqlServerMinVersion = !string.IsNullOrEmpty(xmlRequirement["sqlServerMinVersion"]?.InnerText) ? Version.Parse(xmlRequirement["sqlServerMinVersion"]?.InnerText) : null,
                        SqlServerVersion = !string.IsNullOrEmpty(xmlRequirement["sqlServerVersion"]?.InnerText) ? Version.Parse(xmlRequirement["sqlServerVersion"]?.InnerText) : null,
                        PowershellMinVersion = !string.IsNullOrEmpty(xmlRequirement["powershellMinVersion"]?.InnerText) ? Version.Parse(xmlRequirement["powershellMinVersion"]?.InnerText) : null,
                        PowershellModules = !string.IsNullOrEmpty(xmlRequirement["powershellModules"]?.InnerText) ? xmlRequirement["powershellModules"]?.InnerText : null,
                        PowershellModulesMinVersion = !string.IsNullOrEmpty(xmlRequirement["powershellModulesMinVersion"]?.InnerText) ? Version.Parse(xmlRequirement["powershellModulesMinVersion"]?.InnerText) : null,
                        Label = xmlRequirement["label"]?.InnerText,
                        Info = xmlRequirement["info"]?.InnerText
                    };
                    list.Add(item);
                }
                // A query that matches no requirement elements still clears the held list, leaving
                // it empty.
                this.requirementList.Clear();
                this.requirementList.AddRange(list);
            }
        }

        /// <summary>
        /// Retourne un requirement associé à une version de la runtime.
        /// </summary>
        public CAdxRequirement GetRequirement(Version runtime)
        {
            // Stays null when nothing matches; otherwise Find returns the first matching entry in
            // list order.
            CAdxRequirement adxRequirement = null;
            if (this.requirementList != null)
                adxRequirement = this.requirementList.Find(req =>
                {
                    if (req.UntilRuntimeVersion == null)
                    {
                        Version runtimeVersion = req.RuntimeVersion;
                        if (runtimeVersion != null && runtimeVersion.CompareTo(runtime, 2) == 0)
                            return runtimeVersion.CompareTo(runtime, 1) >= 0;
                        return false;
                    }
                    // With an until version, the entry covers runtimes whose major.minor is at or
                    // above RuntimeVersion and whose major is at most the until major. Example:
                    // 11.0 until 12.0 matches 11.5 and 12.3, but not 10.9 or 13.0. RuntimeVersion
                    // must be set on such an entry, because CompareTo throws ArgumentNullException
                    // on a null receiver.
                    if (req.RuntimeVersion.CompareTo(runtime, 2) <= 0)
                    {
                        Version untilRuntimeVersion = req.UntilRuntimeVersion;
                        return untilRuntimeVersion != null && untilRuntimeVersion.CompareTo(runtime, 1) >= 0;
                    }
                    return false;
                });
            return adxRequirement;
        }
    }

    /// <summary>
    /// Classe d'extension pour ajouter une méthode CompareTo avec un paramètre sur la classe version.
    /// </summary>
    public static class VersionExtensions
    {
        /// <summary>
        /// Compares major, minor, build and revision in that order, only as far as significantParts
        /// allows, and returns -1, 0 or 1 at the first difference. Parts past that count are
        /// ignored, so with 0 parts any two non-null versions compare equal.
        /// </summary>
        public static int CompareTo(this Version version, Version otherVersion, int significantParts)
        {
            if (version == null)
                throw new ArgumentNullException("version");
            // A null other version counts as smaller than this one.
            if (otherVersion == null)
                return 1;
            if (version.Major != otherVersion.Major && significantParts >= 1)
            {
                if (version.Major <= otherVersion.Major)
                    return -1;
                return 1;
            }
            if (version.Minor != otherVersion.Minor && significantParts >= 2)
            {
                if (version.Minor <= otherVersion.Minor)
                    return -1;
                return 1;
            }
            // System.Version reports an undefined build or revision as -1. So with 3 parts, 12.0
            // compares below 12.0.0.
            if (version.Build != otherVersion.Build && significantParts >= 3)
            {
                if (version.Build <= otherVersion.Build)
                    return -1;
                return 1;
            }
            if (version.Revision == otherVersion.Revision || significantParts < 4)
                return 0;
            if (version.Revision <= otherVersion.Revision)
                return -1;
            return 1;
        }
    }
}
