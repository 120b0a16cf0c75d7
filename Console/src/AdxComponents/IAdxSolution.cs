/*
 * Defines the contract implemented by CAdxSolution, and by any type CAdxSolutionFactory accepts
 * for registration: definition and full XML conversion, header values, shortcut access to the
 * database, application, main runtime and Syracuse components, runtime lookups by name, server and
 * type, and in-place refresh of runtime and application components from XML.
 */
using System.Collections.Generic;
using System.Xml;

namespace BeldeLix.Console.AdxComponents
{
    public interface IAdxSolution
    {
        IAdxSolution FromXmlDef(XmlDocument pxmlDef);
        IAdxSolution FromXml(XmlDocument pxml);
        XmlDocument ToXml();
        XmlDocument ToXmlDef();
        string Name { get; set; }
        string Type { get; set; }
        string ConfigPath { get; set; }
        string Server { get; set; }
        string Comment { get; set; }
        string Label { get; set; }
        List<string> Hostnames { get; set; }
        IAdxComponent ComponentDatabase { get; set; }
        IAdxComponent ComponentApplication { get; set; }
        IAdxComponent ComponentRuntimeMain { get; set; }
        IAdxComponent ComponentSyracuse { get; set; }
        void UpdateRuntimeComponent(XmlDocument XmlComposantRuntime);
        void UpdateApplicationComponent(XmlDocument XmlComposantApplication);
        IAdxComponent DefaultMainRuntimeComponent { get; }
        List<IAdxComponent> ComponentRuntimeMains { get; }
        List<IAdxComponent> ComponentRuntimesFull { get; }
        IAdxComponent GetComponentRuntimeMain(string name);
        IAdxComponent GetComponentRuntimeMain(string name, string hostname);
        IAdxComponent GetComponentRuntime(string name, string hostname, string type);
        CAdxComponentList Components { get; }
    }
}
