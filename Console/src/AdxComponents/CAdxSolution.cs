/*
 * Models one solution as a list of components held in a CAdxComponentList, with shortcut fields
 * for the database, application, main runtime and Syracuse components. FromXmlDef reads only the
 * solution header. FromXml reads the header and rebuilds every module through
 * CAdxComponentFactory, and both methods drop the existing components first. Every component added
 * passes through UpdateComponents, which fills the shortcut matching its Family and may copy
 * values back into the solution. ToXml needs the database, application and main runtime shortcuts
 * to be set, so components must be loaded before it runs; ToXmlDef writes the header only.
 */
using BeldeLix.Console.Resources.Configuration;
using System;
using System.Security;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace BeldeLix.Console.AdxComponents
{
    public class CAdxSolution : IAdxSolution
    {
        // Les champs protected
        protected Config _cfgConfig;
        /// <summary>
        /// These shortcuts point at components inside _lstComponents. UpdateComponents sets them,
        /// and both load methods reset them to null.
        /// </summary>
        protected IAdxComponent _adxCompDatabase;
        protected IAdxComponent _adxCompApplication;
        protected IAdxComponent _adxCompRuntimeMain;
        protected IAdxComponent _adxCompSyracuse;
        /// <summary>
        /// Holds every component of the solution. Read it through Components, whose getter also
        /// points each component's Solution back at this solution.
        /// </summary>
        protected CAdxComponentList _lstComponents;

        /// <summary>
        /// The list gets a back reference to this solution. The other constructors chain here, so
        /// the list exists before any loading starts.
        /// </summary>
        public CAdxSolution(Config pConfig)
        {
            this._cfgConfig = pConfig;
            this._lstComponents = new CAdxComponentList(this._cfgConfig) { AdxSolution = this };
        }

        public CAdxSolution(XmlDocument pxmlDef, Config pConfig)
          : this(pConfig)
        {
            this.FromXmlDef(pxmlDef);
        }

        public CAdxSolution(string pstrName, Config pConfig)
          : this(pConfig)
        {
            this.Name = pstrName;
        }

        public IAdxSolution FromXmlDef(XmlDocument pxmlDef)
        {
            // A root element that is not solution, or that lacks a name or type attribute, returns
            // null and leaves the current state unchanged.
            if (!(pxmlDef.DocumentElement.Name == "solution") || pxmlDef.DocumentElement.Attributes["name"] == null || pxmlDef.DocumentElement.Attributes["type"] == null)
                return null;
            // Detaches current components before clearing so none still points at this solution,
            // and drops the shortcuts to them.
            foreach (IAdxComponent adxComponent in this.Components)
                adxComponent.Solution = null;
            this.Components.Clear();
            this._adxCompDatabase = this._adxCompApplication = this._adxCompRuntimeMain = this._adxCompSyracuse = null;
            this.Name = pxmlDef.DocumentElement.Attributes["name"].InnerText;
            this.Type = pxmlDef.DocumentElement.Attributes["type"].InnerText;
            // The label, comment, configpath and servername children must be present: nothing here
            // checks for them, so a missing one throws NullReferenceException.
            this.Label = ((XmlElement)pxmlDef.DocumentElement.SelectSingleNode("./label")).InnerText;
            this.Comment = ((XmlElement)pxmlDef.DocumentElement.SelectSingleNode("./comment")).InnerText;
            this.ConfigPath = ((XmlElement)pxmlDef.DocumentElement.SelectSingleNode("./configpath")).InnerText;
            this.Server = ((XmlElement)pxmlDef.DocumentElement.SelectSingleNode("./servername")).InnerText;
            // Hostnames is replaced by a fresh list, so names from earlier loads or from runtimes
            // are dropped.
            XmlNodeList xmlNodeList = pxmlDef.DocumentElement.SelectNodes("./hostnames/hostname");
            if (xmlNodeList != null)
            {
                this.Hostnames = new List<string>();
                foreach (XmlElement xmlElement in xmlNodeList)
                    this.Hostnames.Add(xmlElement.InnerText);
            }
            // No modules are read here, so the component list stays empty and ToXml returns null
            // until components are added.
            return this;
        }

        /// <summary>
        /// Met a jour les informations de cette solution à partir d'une requête XML.
        /// </summary>
        public IAdxSolution FromXml(XmlDocument pxml)
        {
            // A null document fails this test through the null-conditional operator, so it returns
            // null without touching the state.
            if (pxml?.DocumentElement.Name != "solution")
                return null;
            foreach (IAdxComponent adxComponent in this.Components)
                adxComponent.Solution = null;
            this.Components.Clear();
            this._adxCompDatabase = this._adxCompApplication = this._adxCompRuntimeMain = this._adxCompSyracuse = null;
            // The name attribute is required. The other header values below are overwritten only
            // when present, so absent ones keep their previous values.
            this.Name = pxml.DocumentElement.Attributes["name"].InnerText;
            if (pxml.DocumentElement.Attributes["type"] != null)
                this.Type = pxml.DocumentElement.Attributes["type"].InnerText;
            if (pxml.DocumentElement.SelectSingleNode("./label") != null)
                this.Label = ((XmlElement)pxml.DocumentElement.SelectSingleNode("./label")).InnerText;
            if (pxml.DocumentElement.SelectSingleNode("./comment") != null)
                this.Comment = ((XmlElement)pxml.DocumentElement.SelectSingleNode("./comment")).InnerText;
            if (pxml.DocumentElement.SelectSingleNode("./configpath") != null)
                this.ConfigPath = ((XmlElement)pxml.DocumentElement.SelectSingleNode("./configpath")).InnerText;
            if (pxml.DocumentElement.SelectSingleNode("./servername") != null)
                this.Server = ((XmlElement)pxml.DocumentElement.SelectSingleNode("./servername")).InnerText;
            // The XPath starts from the document root and matches module elements under any
            // solution element.
            foreach (XmlNode selectNode in pxml.SelectNodes("//solution/module"))
            {
                // Each module is copied into its own document, so root-based paths such as
                // /module/... resolve against that module alone.
                XmlDocument XmlComposant = new XmlDocument();
                XmlComposant.LoadXml(selectNode.OuterXml);
                // Each module needs a family attribute. The instance returned by FromXml is the
                // one that gets registered.
                IAdxComponent component = CAdxComponentFactory.GetAdxComponentFromType(selectNode.Attributes["family"].InnerText, true, this._cfgConfig).FromXml(XmlComposant);
                component.Solution = this;
                // Modules are read after the header, so an APPLICATION module's Type, ServerName
                // and Path overwrite the header values read above.
                this.UpdateComponents(component);
            }
            return this;
        }

        // Méthodes Publiques
        /// <summary>
        /// Transforme une solution en document XML.
        /// </summary>
        public XmlDocument ToXml()
        {

            // The XML is produced only when the database, application and main runtime shortcuts
            // are all set; the Syracuse shortcut is optional.
            if (this._adxCompApplication == null || this._adxCompDatabase == null || this._adxCompRuntimeMain == null)
                return null;
            XmlDocument xmlDocument = new XmlDocument();
            string adxPort;
            // With several MAIN runtimes, the port comes from the one whose name exactly equals
            // the solution name (the last such match). It falls back to the shortcut's port when
            // no runtime has that name or its port is empty. Example: solution X3 with mains A and
            // X3 uses X3's runtime.adxd.adxport.
            if (this.ComponentRuntimeMains?.Count > 1)
            {
                string mainPort = ((this.GetComponentRuntimeMain(this.Name))?.GetStringValue("runtime.adxd.adxport"));
                adxPort = !string.IsNullOrEmpty(mainPort) ? mainPort : this._adxCompRuntimeMain.GetStringValue("runtime.adxd.adxport");
            }
            else
                adxPort = this._adxCompRuntimeMain.GetStringValue("runtime.adxd.adxport");
            // Name and port are concatenated into the attributes as they are, so they must not
            // contain quotes or markup characters; otherwise LoadXml throws XmlException.
            xmlDocument.LoadXml("<solution name=\"" + this.Name + "\" mainport=\"" + adxPort + "\" />");
            XmlDocumentFragment documentFragment = xmlDocument.CreateDocumentFragment();
            // Only the children of the component list's root are copied under solution; the
            // fragment imports them into this document.
            documentFragment.InnerXml = this.Components.ToXml().DocumentElement.InnerXml;
            xmlDocument.DocumentElement.AppendChild(documentFragment);
            return xmlDocument;
        }

        /// <summary>
        /// Retourne une solution sous forme de fragment XML.
        /// </summary>
        public XmlDocument ToXmlDef()
        {
            // Builds exactly the header that FromXmlDef reads back; components are not included.
            StringBuilder objSB = new StringBuilder();
            // Markup characters are written as entities, so that labels, comments and paths read
            // back as they were.
            objSB.Append("<solution name=\"" + SecurityElement.Escape(this.Name) + "\" type=\"" + SecurityElement.Escape(this.Type) + "\" >");
            objSB.Append("<label>" + SecurityElement.Escape(this.Label) + "</label>");
            objSB.Append("<comment>" + SecurityElement.Escape(this.Comment) + "</comment>");
            objSB.Append("<servername>" + SecurityElement.Escape(this.Server) + "</servername>");
            objSB.Append("<configpath>" + SecurityElement.Escape(this.ConfigPath) + "</configpath>");
            // The hostnames element is always written, and is empty when Hostnames is null or has
            // no entries.
            objSB.Append("<hostnames>");
            if (Hostnames != null)
            {
                foreach (string item in this.Hostnames)
                    objSB.Append("<hostname>" + SecurityElement.Escape(item) + "</hostname>");
            }
            objSB.Append("</hostnames>");
            objSB.Append("</solution>");


            XmlDocument objXD = new XmlDocument();
            objXD.LoadXml(objSB.ToString());
            return objXD;
        }

        /// <summary>
        /// Nom de la solution
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Type de la solution
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Chemin vers la configuration
        /// </summary>
        public string ConfigPath { get; set; }
        /// <summary>
        /// Nom du serveur
        /// </summary>
        public string Server { get; set; }
        /// <summary>
        /// commentaire associé à la solution
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// Liste des noms des serveurs des différentes runtimes existantes.
        /// </summary>
        public List<string> Hostnames { get; set; }
        /// <summary>
        /// Titre de la solution
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Met à jour les informations d'un composant
        /// </summary>
        private void UpdateComponents(IAdxComponent pComponent)
        {
            // A null component is ignored: nothing is added and no shortcut changes.
            if (pComponent == null)
                return;
            pComponent.Solution = this;
            // Family and Type are compared case-sensitively. Other families, and RUNTIME
            // components whose type is not MAIN, are only appended to Components.
            switch (pComponent.Family)
            {
                case "DATABASE":
                    this._adxCompDatabase = pComponent;
                    break;
                case "APPLICATION":
                    this._adxCompApplication = pComponent;
                    // The application's type, server and path become the solution's Type, Server
                    // and ConfigPath.
                    this.Type = pComponent.Type;
                    this.Server = pComponent.ServerName;
                    this.ConfigPath = pComponent.Path;
                    break;
                case "RUNTIME":
                    if (pComponent.Type == "MAIN")
                    {
                        // Each MAIN runtime's server is added to Hostnames once, using an exact,
                        // case-sensitive check.
                        if (this.Hostnames == null)
                            this.Hostnames = new List<string>();
                        if (!this.Hostnames.Contains(pComponent.ServerName))
                            this.Hostnames.Add(pComponent.ServerName);
                        // The first MAIN runtime becomes the shortcut. A later one replaces it
                        // only when its name equals the solution name, ignoring case. Example:
                        // solution PROD loading mains TEST and then prod ends with prod; loading
                        // prod and then TEST keeps prod.
                        if (_adxCompRuntimeMain == null)
                            _adxCompRuntimeMain = pComponent;
                        else if (!string.IsNullOrEmpty(pComponent.Name) && !string.IsNullOrEmpty(Name) && pComponent.Name.Equals(Name, StringComparison.CurrentCultureIgnoreCase))
                            _adxCompRuntimeMain = pComponent;
                        break;
                    }
                    break;
                case "SYRACUSE":
                    this._adxCompSyracuse = pComponent;
                    break;
            }
            // Components are appended without a duplicate check, which is why the property setters
            // remove the old component before calling here.
            this.Components.Add(pComponent);
        }

        /// <summary>
        /// Met à jour les informations d'un composant
        /// </summary>
        public void UpdateRuntimeComponent(XmlDocument XmlComposantRuntime)
        {
            foreach (IAdxComponent component in this.Components)
            {
                // A component is reloaded when it matches the document's name, type and family
                // attributes exactly and its server matches /module/component.runtime.servername
                // through CompareServerNames. Every match is reloaded, and a missing servername
                // node matches nothing.
                if (component.Name == XmlComposantRuntime.DocumentElement.GetAttribute("name") && component.Type == XmlComposantRuntime.DocumentElement.GetAttribute("type") && component.Family == XmlComposantRuntime.DocumentElement.GetAttribute("family") && CAdxSolution.CompareServerNames(component.ServerName, XmlComposantRuntime.SelectSingleNode("/module/component.runtime.servername")?.InnerText))
                {
                    component.FromXml(XmlComposantRuntime);
                    // After the reload, a MAIN component whose name still equals the document's
                    // name, ignoring case, becomes the main runtime shortcut.
                    if ((string.Equals(component.Name, XmlComposantRuntime.DocumentElement.GetAttribute("name"), StringComparison.CurrentCultureIgnoreCase)) && component.Type.Equals("MAIN", StringComparison.CurrentCultureIgnoreCase))
                    {
                        this._adxCompRuntimeMain = component;
                    }
                }
            }
        }

        /// <summary>
        /// Met à jour les informations d'un composant application.
        /// </summary>
        public void UpdateApplicationComponent(XmlDocument XmlComposantApplication)
        {
            foreach (IAdxComponent component in this.Components)
            {
                // Matching works as in UpdateRuntimeComponent, with the server read from
                // component.application.servername. Unlike UpdateComponents, this does not refresh
                // the solution's Type, Server and ConfigPath.
                if (component.Name == XmlComposantApplication.DocumentElement.GetAttribute("name") && component.Type == XmlComposantApplication.DocumentElement.GetAttribute("type") && component.Family == XmlComposantApplication.DocumentElement.GetAttribute("family") && CAdxSolution.CompareServerNames(component.ServerName, XmlComposantApplication.SelectSingleNode("/module/component.application.servername")?.InnerText))
                {
                    component.FromXml(XmlComposantApplication);
                    if (component.Name.Equals(XmlComposantApplication.DocumentElement.GetAttribute("name"), StringComparison.CurrentCultureIgnoreCase))
                    {
                        this._adxCompApplication = component;
                    }
                }
            }
        }

        /// <summary>
        /// Retourne le nom court d'un serveur.
        /// </summary>
        public static string GetShortServername(string serverHostname)
        {
            // Keeps the text before the first dot: srv01.corp.local gives srv01. A name without a
            // dot comes back unchanged, and null comes back as null.
            if (serverHostname == null)
                return serverHostname;
            string shortName = serverHostname;
            if (serverHostname.Contains("."))
                shortName = serverHostname.Substring(0, serverHostname.IndexOf("."));
            return shortName;
        }

        /// <summary>
        /// Renvoit si deux hostnames sont egaux en prenant en compte le fait qu'on peut avoir le nom complet 
        /// ou le nom court;
        /// on peut comparer les deux.
        /// </summary>
        public static bool CompareServerNames(string hostname1, string hostname2)
        {
            // A null on either side never matches.
            if (hostname1 == null || hostname2 == null)
                return false;
            bool firstQualified = hostname1.Contains(".");
            bool secondQualified = hostname2.Contains(".");
            // Two fully qualified names must match in full, ignoring case, so srv01.a.com and
            // srv01.b.com are different servers.
            if (firstQualified && secondQualified)
                return hostname1.Equals(hostname2, StringComparison.InvariantCultureIgnoreCase);
            // Otherwise both names are cut to their short form: srv01.corp.local against SRV01
            // compares srv01 with SRV01, which matches.
            string strA = hostname1;
            if (hostname1.Contains("."))
                strA = hostname1.Substring(0, hostname1.IndexOf("."));
            string strB = hostname2;
            if (hostname2.Contains("."))
                strB = hostname2.Substring(0, hostname2.IndexOf("."));
            return strA.Equals(strB, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Component database
        /// </summary>
        public IAdxComponent ComponentDatabase
        {
            get
            {
                return this._adxCompDatabase;
            }
            set
            {
                // The current component is detached and removed before the new value is
                // registered. UpdateComponents chooses which shortcut receives the value from the
                // value's Family, not from this property.
                if (this._adxCompDatabase != null)
                {
                    this._adxCompDatabase.Solution = null;
                    this.Components.Remove(this._adxCompDatabase);
                }
                this.UpdateComponents(value);
            }
        }

        /// <summary>
        /// Component application
        /// </summary>
        public IAdxComponent ComponentApplication
        {
            get
            {
                return this._adxCompApplication;
            }
            set
            {
                // Same replace-then-register steps as the ComponentDatabase setter.
                if (this._adxCompApplication != null)
                {
                    this._adxCompApplication.Solution = null;
                    this.Components.Remove(this._adxCompApplication);
                }
                this.UpdateComponents(value);
            }
        }

        /// <summary>
        /// Retourne une runtime principale de la solution, peut être null.
        /// </summary>
        public IAdxComponent DefaultMainRuntimeComponent
        {
            get
            {
                // Reads the same field as ComponentRuntimeMain; it stays null until a MAIN runtime
                // has been registered.
                return this._adxCompRuntimeMain;
            }
        }

        /// <summary>
        /// Component runtimeMain
        /// </summary>
        public IAdxComponent ComponentRuntimeMain
        {
            get
            {
                return this._adxCompRuntimeMain;
            }
            set
            {
                if (this._adxCompRuntimeMain != null)
                {
                    this._adxCompRuntimeMain.Solution = null;
                    this.Components.Remove(this._adxCompRuntimeMain);
                }
                this.UpdateComponents(value);
            }
        }

        /// <summary>
        /// Component Syracuse
        /// </summary>
        public IAdxComponent ComponentSyracuse
        {
            get
            {
                return this._adxCompSyracuse;
            }
            set
            {
                if (this._adxCompSyracuse != null)
                {
                    this._adxCompSyracuse.Solution = null;
                    this.Components.Remove(this._adxCompSyracuse);
                }
                this.UpdateComponents(value);
            }
        }

        /// <summary>
        /// Retourne une runtime principale avec un nom.
        /// </summary>
        public IAdxComponent GetComponentRuntimeMain(string name)
        {
            // With no hostname, only the name is matched.
            return this.GetComponentRuntimeMain(name, null);
        }

        public IAdxComponent GetComponentRuntime(string name, string hostname, string type)
        {
            foreach (IAdxComponent component in this.Components)
            {
                // Returns the first match in list order. Name and type compare exactly and
                // case-sensitively, and a null hostname never matches because CompareServerNames
                // rejects null.
                if (component.Family == "RUNTIME" && component.Type == type && component.Name == name && CAdxSolution.CompareServerNames(component.ServerName, hostname))
                    return component;
            }
            return null;
        }

        /// <summary>
        /// Retourne une runtime principale avec un nom et un hostname (facultatif).
        /// </summary>
        public IAdxComponent GetComponentRuntimeMain(string name, string hostname)
        {
            // Works on a fresh snapshot of the MAIN runtimes.
            List<IAdxComponent> rtRuntimeMains = ComponentRuntimeMains;

            // A null or empty name gives null. FindLast returns the most recently added match, and
            // the name comparison is case-sensitive, unlike the shortcut choice in
            // UpdateComponents.
            if (!string.IsNullOrEmpty(name))
            {
                if (!string.IsNullOrEmpty(hostname))
                    return rtRuntimeMains.FindLast(p => p.Name == name && CAdxSolution.CompareServerNames(p.ServerName, hostname));
                else
                    return rtRuntimeMains.FindLast(p => p.Name == name);
            }
            else
                return null;
        }

        /// <summary>
        /// Retourne la liste des runtimes de type FULL.
        /// </summary>
        public List<IAdxComponent> ComponentRuntimesFull
        {
            get
            {
                // A new list is built on every read, so changing it does not change Components;
                // the null-conditional tests skip null entries.
                List<IAdxComponent> listRT = new List<IAdxComponent>();
                foreach (IAdxComponent cp in this.Components)
                {
                    if (cp?.Family == "RUNTIME")
                        if (cp?.Type == "FULL")
                            listRT.Add(cp);
                }
                return listRT;
            }
        }
        /// <summary>
        /// Renvoit une liste contenant les différentes runtime Master.
        /// </summary>
        public List<IAdxComponent> ComponentRuntimeMains
        {
            get
            {
                // Builds a snapshot in the same way as ComponentRuntimesFull, keeping type MAIN
                // instead.
                List<IAdxComponent> listRT = new List<IAdxComponent>();
                foreach (IAdxComponent cp in this.Components)
                {
                    if (cp?.Family == "RUNTIME")
                        if (cp?.Type == "MAIN")
                            listRT.Add(cp);
                }
                return listRT;
            }
        }

        /// <summary>
        /// Liste de tous les composants de la solution
        /// </summary>
        public CAdxComponentList Components
        {
            get
            {
                // Each read points every component's Solution back at this solution, so a
                // component that was detached but is still in the list is reattached on the next
                // access. The detach loops in the load methods read Components first and then set
                // Solution to null.
                foreach (IAdxComponent adxComponent in this._lstComponents)
                    adxComponent.Solution = this;
                return this._lstComponents;
            }
        }
    }
}
