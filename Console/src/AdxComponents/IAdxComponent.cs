/*
 * Defines what a solution component exposes: identity values (Name, Type, Family, ServerName) that
 * CAdxSolution uses to file and match components, a string key/value settings store, XML
 * conversion, and a back reference to the owning solution, which the solution sets and clears.
 */
using System.Collections;
using System.Xml;

namespace BeldeLix.Console.AdxComponents
{
    public interface IAdxComponent
    {
        string Name { get; set; }
        string Type { get; set; }
        string Family { get; set; }
        string Path { get; set; }
        string Version { get; set; }
        string ServerName { get; set; }
        CAdxComponentStatus Status { get; set; }
        IAdxSolution Solution { get; set; }
        CAdxInstall AdxInstall { get; set; }

        /// <summary>
        /// Requirements issue d'un chargement distant depuis un depot.
        /// </summary>
        CAdxRequirements Requirements { get; set; }
        void SetOrAdd(string pstrKey, string pstrValue);
        bool Add(string pstrKey, string pstrValue);
        bool Set(string pstrKey, string pstrValue);
        string GetStringValue(string pstrKey);
        bool GetBoolValue(string pstrKey);
        bool Clear();
        bool ContainsKey(string pstrKey);
        bool Remove(string pstrKey);
        ICollection Keys();
        XmlDocument ToXml();
        /// <summary>
        /// CAdxSolution.FromXml keeps the instance returned here and sets its Solution directly.
        /// </summary>
        IAdxComponent FromXml(XmlDocument pxmlNode);
    }
}
