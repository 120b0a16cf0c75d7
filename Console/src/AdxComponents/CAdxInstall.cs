using System;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.AdxComponents
{
	/// <summary>
	/// This class manage an Lornetro installation on a system.  It's a list of all avaible Adx components.
	/// </summary>
	public class CAdxInstall
	{
        private readonly Config _cfgConfig;

		/// <summary>
		/// Create an Adx installation instance from an XmlDocument.
		/// </summary>
		/// <param name="pxmlDoc">XmlDocument describing Lornetro installation.</param>
		public CAdxInstall(XmlDocument pxmlDoc, Config pConfig):this(pConfig)
		{
			// this(pConfig) runs first, so the component list exists before FromXml adds to it.
			this.FromXml(pxmlDoc) ;
		} // End of overload CAdxInstall()

		/// <summary>
		/// Create an Adx installation instance.
		/// </summary>
		public CAdxInstall(Config pConfig)
		{
            this._cfgConfig = pConfig;
			this._adxComponents=new CAdxComponentList(_cfgConfig) ;
			this._adxComponents.AdxInstall = this;
		}

        /// <summary>
        /// CAdxComponentList contained in the BeldeLix installation.
        /// </summary>
		public CAdxComponentList Components 
		{
			get
			{
				// Every read re-points each component's AdxInstall to this install, including
				// components added straight to the list.
				foreach(object _component in _adxComponents)
				{
					((IAdxComponent)_component).AdxInstall=this;
				}
				return _adxComponents;
			}
		}

		/// <summary>
		/// Build CAdxInstall object from certain XmlNodes,
		/// </summary>
		/// <param name="pxmlDoc">Xml data document.</param>
		/// <returns>CAdxInstall instance.</returns>
		public CAdxInstall FromXml(XmlDocument pxmlDoc)
		{
            // Matches module elements under any install element anywhere in the document.
            XmlNodeList _xmlModulesNL = pxmlDoc.SelectNodes("//install/module");

            foreach (XmlNode _xmlModuleNode in _xmlModulesNL)
            {
                XmlDocument _xmlDoc = new XmlDocument();
                // Each module is copied into its own document, because component FromXml requires
                // <module> as the root.
                _xmlDoc.LoadXml(_xmlModuleNode.OuterXml);

                // The family attribute selects the registered type, falling back to CAdxComponent.
                // Every module must carry family, name and type attributes, otherwise this line or
                // the next throws on null.
                IAdxComponent _adx = CAdxComponentFactory.GetAdxComponentFromType(_xmlModuleNode.Attributes["family"].InnerText, true, _cfgConfig).FromXml(_xmlDoc);
                _adx.AdxInstall=this;
                Components.Add(_adx);
            }

            return this;
		}

		/// <summary>
		/// Convert CAdxInstall object to XmlNodes
		/// </summary>
		/// <returns></returns>
		public XmlDocument ToXml()
		{
			XmlDocument _xmlReturn=new XmlDocument() ;
			_xmlReturn.LoadXml("<install/>");
			//create the module node
			_xmlReturn.DocumentElement.InnerXml=this.Components.ToXml().DocumentElement.InnerXml;
			return _xmlReturn ;
		}

		///<summary>
		///List of Adx components.
		///</summary>
		private readonly CAdxComponentList _adxComponents ;
	}
}
