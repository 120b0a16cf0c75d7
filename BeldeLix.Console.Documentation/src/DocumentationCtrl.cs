/*
 * Loads a documentation component's settings from a server and prepares them for the module's
 * panels. LoadDocumentation resolves the server named in the request, finds the matching component
 * in that server's adxinstall configuration and appends the component's XML to the request
 * document as a "module" node. The panel loaders and GetXmlValueFromComponent read that node.
 * GetXmlValueFromComponent rebuilds the component from it, finds the dictionary file on disk and
 * writes current, initial and change flags under each dictionary parameter. Toolbar and menu state
 * is kept in step with the screen being shown.
 */
using log4net;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Documentation.ResultPanes;
using BeldeLix.Console.Modules;
using BeldeLix.Console.ModulesCommons;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace BeldeLix.Console.Documentation
{
	public class DocumentationCtrl : ModuleCtrl
	{
		/// <summary>
		/// Public file name constant; nothing in this class reads it.
		/// </summary>
		public static readonly string CST_PUBLISH_FILENAME = "solutions.xml";
		private readonly ModuleDocumentation _moduleDocumentation;
		private readonly DocumentationScopePane _moduleDocumentationScopePane;
		/// <summary>
		/// Class-wide log4net logger, separate from the per-module trace helper held in
		/// _traceHelper.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger((MethodBase.GetCurrentMethod()).DeclaringType);

		public DocumentationCtrl(ModuleDocumentation pmoduleDocumentation, DocumentationScopePane pmoduleDocumentationScopePane, Config pcfgConfig)
			: base(pmoduleDocumentation, pmoduleDocumentationScopePane, pcfgConfig)
		{
			_moduleDocumentation = pmoduleDocumentation;
			_moduleDocumentationScopePane = pmoduleDocumentationScopePane;

			// Console, configuration, trace helper and text helper are stored on inherited fields,
			// which every method below uses for status text, logging and messages.
			_console = pmoduleDocumentationScopePane.Console;
			_cfgConfig = pcfgConfig;
			_traceHelper = _cfgConfig.MODULETRACE;

			_textHelper = ResourceHelper.GetText(_cfgConfig);
		}

        /// <summary>
        /// Clears every toolbar button and menu entry first, so at most one stays marked; any
        /// screen type other than the two cases leaves them all cleared.
        /// </summary>
        public void UpdateModuleMenuAndToolBar(DocumentationScreenType pScreenType)
        {
            IToolBarButton[] aTbb = _moduleDocumentation.ModuleToolBar;
            foreach (IToolBarButton b in aTbb)
            {
                b.Pushed = false;
            }
            IMenuEntry[] aMe = _moduleDocumentation.ModuleMenu;
            foreach (IMenuEntry m in aMe)
            {
                m.Checked = false;
            }

            switch (pScreenType)
            {
                // Index 3 of the toolbar and child 3 of the first menu entry stand for the
                // documentation screen, and index 4 for publications, so these positions must
                // match the module's toolbar and menu order.
                case DocumentationScreenType.DOCUMENTATION: aTbb[3].Pushed = true; aMe[0].Childs[3].Checked = true; break;
                case DocumentationScreenType.PUBLICATIONS: aTbb[4].Pushed = true; aMe[0].Childs[4].Checked = true; break;
            }

            // The changed arrays are assigned back through the module properties rather than only
            // being edited in place.
            _moduleDocumentation.ModuleToolBar = aTbb;
            _moduleDocumentation.ModuleMenu = aMe;
        }

        /// <summary>
        /// Returns false, with an error in the status bar, if the server, its adxinstall
        /// configuration or the component cannot be loaded; on true the document holds a fresh
        /// "module" node.
        /// </summary>
        public bool LoadDocumentation(XmlDocument pxmlDocumentation)
		{
			_traceHelper.Debug((string)((MethodInfo.GetCurrentMethod()).Name + ": " + "[pxmlDocumentation=\"" + pxmlDocumentation + "\"]"));

			IAdxComponent dacComponent = null;

			// Recuperation du serveur de l'argument
            XmlNode xmlParam = pxmlDocumentation.DocumentElement.SelectSingleNode("./servername");
			// Assumes the request root has a "servername" child; without it xmlParam is null and
			// reading InnerText throws.
			IServer server = ServerProvider.GetServer(xmlParam.InnerText, _cfgConfig);
			if (!LoadServer(server, _cfgConfig))
			{
				_console.SetStatusText(_textHelper.GetText("errCanGetDocumentation"));
				return false;
			}

			// Chargement de la configuration adxinstall du serveur
			CAdxInstall adxInstall;
			if (!LoadAdxInstall(out adxInstall, server))
			{
				_console.SetStatusText(_textHelper.GetText("errCanGetDocumentation"));
				return false;
			}

			// Analyse des composants de type Documentation du serveur et recherche dans la configuration adxinstall
			foreach (IAdxComponent component in adxInstall.Components)
			{
				// A component matches only when its name and type equal the root's "name" and
				// "type" attributes and its family is "DOC"; the first match wins.
				if (component.Name == pxmlDocumentation.DocumentElement.Attributes["name"].InnerText &&
				    component.Type == pxmlDocumentation.DocumentElement.Attributes["type"].InnerText &&
				    component.Family == "DOC")
				{
					dacComponent = component;
					break;
				}
			}

			if (dacComponent == null)
			{
				MessageBox.Show(_textHelper.GetText("errComponentNotFound"), _textHelper.GetText("msgLoadDocumentation"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				_console.SetStatusText(_textHelper.GetText("errCanGetDocumentation"));
				return false;
			}
			else
			{
                // Drops an earlier "module" node so that reloading leaves one copy; only the first
                // such node is removed.
                if(pxmlDocumentation.DocumentElement.SelectSingleNode("./module") != null)
                {
                    pxmlDocumentation.DocumentElement.RemoveChild(pxmlDocumentation.DocumentElement.SelectSingleNode("./module"));
                }

				// Attribution du serveur du document au composant pour pouvoir charger la documentation depuis le serveur
				dacComponent.Set("component.doc.servername", server.GetHostName());
				// ImportNode is needed because the component XML belongs to another XmlDocument
				// and cannot be appended directly.
				XmlNode xmlComponent = pxmlDocumentation.ImportNode(dacComponent.ToXml().DocumentElement, true);
				pxmlDocumentation.DocumentElement.AppendChild(xmlComponent);

				_cfgConfig.MODULETRACE.Info(_textHelper.GetText("msgLoadServer") + " - " + dacComponent.Name);
				_cfgConfig.MODULETRACE.Info("[component=\"" + dacComponent.Name + "\",family=\"" + dacComponent.Family + "\",type=\"" + dacComponent.Type + "\",server=\"" +
				                            dacComponent.ServerName + "\",path=\"" + dacComponent.Path + "\"]");
				_cfgConfig.MODULETRACE.Info("[Component=\"" + dacComponent.Name + "\",Family=\"" + dacComponent.Family + "\",Type=\"" + dacComponent.Type + "\",Server=\"" +
				                            dacComponent.ServerName + "\",pstrVersion=\"" + dacComponent.Version + "\"]");

				return true;
			}
		}

		public void LoadDocumentationServerResultPane(XmlDocument pxmlDocumentation)
		{
			_traceHelper.Debug((string)((MethodInfo.GetCurrentMethod()).Name + ": " + "[pxmlDocumentation=\"" + pxmlDocumentation + "\"]"));
			// Nothing is loaded if the current module panel refuses to unload.
			if (_console.UnloadModulePanel())
			{
				if (_moduleDocumentationScopePane.LoadDocumentationServer(pxmlDocumentation))
				{
					_console.SetModulePanel(new DocumentationServerPanel(_moduleDocumentation, pxmlDocumentation, _cfgConfig));
				}
			}
		}

		public void LoadDocsPublicationsResultPane(XmlDocument pxmlDocumentation)
		{
			if (_console.UnloadModulePanel())
			{
				// A "module" child means the component XML is already attached, so the server is
				// not asked again before the publications panel is built.
				if ((pxmlDocumentation.DocumentElement.SelectSingleNode("./module") != null) || _moduleDocumentationScopePane.LoadDocumentationServer(pxmlDocumentation))
				{
					_console.SetModulePanel(new DocumentationPublicationsPanel(_moduleDocumentation, pxmlDocumentation, _cfgConfig));
				}
			}
		}

		/// <summary>
		/// Parameters missing from the dictionary make the lookup throw; the exception is swallowed
		/// and null is returned, so callers must accept a null datatype. The _cfgConfig parameter
		/// hides the field of the same name.
		/// </summary>
		public XmlNode GetDatatypeForParamDoc(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId, Config _cfgConfig)
		{
			XmlNode node = null;
			try
			{
				// Only "doc.files.apachedir" gets its own datatype lookup; every other id uses the
				// generic one.
				if (pstrNodeId == "doc.files.apachedir")
				{
					node = GetDatatypeForParamApachedir(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, _cfgConfig);
				}
				else
				{
					node = GetDatatypeForParam(pxmlDocDico, pstrPrefix, pxmlNodeParam, pstrNodeId, _cfgConfig);
				}
			}
			catch (Exception)
			{
				// Parametre inexistant dans le dictionnaire
				// Rien a faire notre composant prend en compte les parametres rajoutes dans le fichier de conf serveur mais dont nous ne connaissons pas le type.
			}
			return node;
		}

		public override XmlDocument GetXmlValueFromComponent(XmlDocument pxmlDocServer)
		{
			XmlDocument xmldocDataUpdateValue = new XmlDocument();
			// Requires the "module" node added by LoadDocumentation; without it SelectSingleNode
			// returns null and this line throws.
			xmldocDataUpdateValue.LoadXml(pxmlDocServer.DocumentElement.SelectSingleNode("./module").OuterXml);

			// Recuperation du composant
			IAdxComponent compDoc = CAdxComponentFactory.GetAdxComponentFromType("DOC", true, _cfgConfig);
			compDoc.FromXml(xmldocDataUpdateValue);

			// Recuperation du document dictionnaire
			XmlDocument xmldocDicoParam = null;
			// A missing configuration entry returns null here, which selects the default
			// dictionary name.
			string strDictionaryFilename = _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(DocumentationCST.CST_MODULE_DICTIONARY_DOCUMENTATION_KEY));
			if (strDictionaryFilename == null)
			{
				log.Warn("Using default dictionnary file name for component [" + compDoc.Family + "," + compDoc.Type + "]");
				strDictionaryFilename = DocumentationCST.CST_DEFAULT_DICTIONARY_DOCUMENTATION_FILE;
			}

			String strDictionaryDirectory = "";
			if (log.IsInfoEnabled)
			{
				log.Debug(
					"Determining dictionnary directory name for component [" + compDoc.Family + "," + compDoc.Type + "]");
			}
			if (_cfgConfig.ContainsKey(
				_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_DICTIONARY_DIRECTORY_KEY)))
			{
				strDictionaryDirectory =
					_cfgConfig.GetValue(
						_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_DICTIONARY_DIRECTORY_KEY));
			}
			else
			{
				strDictionaryDirectory = ResourceHelper.GetDefaultResourcesDirectory() + Config.LocalPlatformSep + ConfigCST.CST_DEFAULT_DICTIONARY_DIRECTORY;
			}

			// Looks in three places in turn: a folder named after the full version, then one named
			// after its first three characters plus "0" (version "7.12" gives "7.10"), then the
			// dictionary directory itself. The version must have at least three characters for the
			// second try.
			String strDictionaryFullFilename = strDictionaryDirectory + Config.LocalPlatformSep + compDoc.Version + Config.LocalPlatformSep + strDictionaryFilename;
			if (!System.IO.File.Exists(strDictionaryFullFilename))
			{
				strDictionaryFullFilename = strDictionaryDirectory + Config.LocalPlatformSep + compDoc.Version.Substring(0, 3) + "0" + Config.LocalPlatformSep + strDictionaryFilename;
				if (!System.IO.File.Exists(strDictionaryFullFilename))
				{
					strDictionaryFullFilename = strDictionaryDirectory + Config.LocalPlatformSep + strDictionaryFilename;
					if (!System.IO.File.Exists(strDictionaryFullFilename))
					{
						// The path is reset to the version-specific one so the error names the
						// first location searched.
						strDictionaryFullFilename = strDictionaryDirectory + Config.LocalPlatformSep + compDoc.Version + Config.LocalPlatformSep + strDictionaryFilename;
						log.Error($"Dictionary file \"{strDictionaryFullFilename}\" does not exist !");
						throw new ApplicationException(_textHelper.GetText("errLoadDict") + "[" + strDictionaryFullFilename + "]");
					}
				}
			}
			else
			{
				if (log.IsInfoEnabled)
				{
					log.Info(
						"Checking dictionnary file " + strDictionaryFullFilename + " existance for component success [" + compDoc.Family + "," + compDoc.Type + "]");
				}
			}

			// Any failure from here on, including a param without an "id" attribute, is logged and
			// rethrown as ApplicationException carrying the dictionary path.
			xmldocDicoParam = new XmlDocument();
			try
			{
				if (log.IsInfoEnabled)
				{
					log.Info(
						"Loading dictionnary file " + strDictionaryFullFilename + " for component [" + compDoc.Family + "," + compDoc.Type + "]");
				}
				xmldocDicoParam.Load(strDictionaryFullFilename);

				IAdxComponent compAdxInst = compDoc;

				XmlNodeList nodesParams =
					xmldocDicoParam.SelectNodes("/repository/params/param");
				// These child names are written by SetValueToNodeXml, so existing ones in the
				// dictionary file are removed first to avoid duplicates; only the first of each
				// name per param is removed.
				string[] strTabValues = { "value_current", "value_init", "changed", "updated" };
				foreach (XmlNode node in nodesParams)
				{
					string strKey = node.Attributes["id"].Value;

					_traceHelper.Debug("Checking unwanted value \"" + node.Name + "\" in dictionary file \"" + strDictionaryFullFilename + "\" !");
					foreach (string strValueName in strTabValues)
					{
						XmlNode AttachNode = node.SelectSingleNode("./" + strValueName);
						if (AttachNode != null)
						{
							if (log.IsErrorEnabled)
							{
								log.Error("Deleting unwanted value \"" + AttachNode.Name + "\" in dictionary file \"" + strDictionaryFullFilename + "\"");
							}
							_traceHelper.Error(String.Format(_textHelper.GetText("Noeud {0} non valide dans le fichier dictionnaire {1}"), AttachNode.Name, strDictionaryFullFilename));
							node.RemoveChild(AttachNode);
						}
					}
					if (log.IsInfoEnabled)
					{
						log.Debug(
							String.Format("Adding current value \"{1}\" in dictionary for component [" + compDoc.Family + "," + compDoc.Type + "]", strDictionaryFullFilename, node.Name));
					}
					SetValueToNodeXml(compDoc, xmldocDicoParam, compAdxInst, strTabValues, node, strKey);
				}
			}
			catch (Exception excepLoad)
			{
				log.Error($"Error loading dictionary file \"{strDictionaryFullFilename}\" !", excepLoad);
				throw new ApplicationException(_textHelper.GetText("errLoadDict") + "[" + strDictionaryFullFilename + "]", excepLoad);
			}
			return xmldocDicoParam;
		}

		/// <summary>
		/// Appends one element per name in strTabValues to the param node. The dictionary value is
		/// the "default" child's text, else "valueinit", else empty. Example: with install and
		/// component values both empty and a default of "80", the result is value_current "80",
		/// value_init "", changed True, updated False. With an install value of "443",
		/// value_current is "443" and changed is False.
		/// </summary>
		private static void SetValueToNodeXml(
			IAdxComponent compDoc, XmlDocument xmlComponent, IAdxComponent compAdxInst, string[] strTabValues, XmlNode node,
			string strKey)
		{
            foreach(string value in strTabValues)
			{
				XmlNode xmlnodeValue = xmlComponent.CreateElement(value);
				String strValueComponent = compDoc.GetStringValue(strKey);
				String strValueAdxInstall = compAdxInst.GetStringValue(strKey);
				String strValueDictionary = "";
				if (node.SelectSingleNode("./default") != null)
				{
					strValueDictionary = node.SelectSingleNode("./default").InnerText;
				}
				else if (node.SelectSingleNode("./valueinit") != null)
				{
					strValueDictionary = node.SelectSingleNode("./valueinit").InnerText;
				}
				switch (value)
				{
					case "value_current":
						if (strValueAdxInstall != "" && strValueAdxInstall != null)
						{
							xmlnodeValue.InnerText = strValueAdxInstall;
						}
						else if (strValueComponent == strValueAdxInstall && strValueDictionary != "")
                        {
							xmlnodeValue.InnerText = strValueDictionary;
                        }
                        else
						{
							xmlnodeValue.InnerText = strValueAdxInstall;
						}
						break;
					case "value_init":
						xmlnodeValue.InnerText = strValueComponent;
						break;
					case "changed":
						// "changed" is True only when the current value came from the dictionary,
						// which needs an empty or null install value and a dictionary value.
						if (string.IsNullOrEmpty(strValueAdxInstall) && strValueComponent == strValueAdxInstall && strValueDictionary != "")
						{
							xmlnodeValue.InnerText = bool.TrueString;
						}
						else
						{
							xmlnodeValue.InnerText = bool.FalseString;
						}
						break;
					case "updated":
						// True when the component value and the install value differ, compared as
						// strings with null distinct from empty.
						xmlnodeValue.InnerText = strValueComponent != strValueAdxInstall ? bool.TrueString : bool.FalseString;
						break;
				}

				node.AppendChild(xmlnodeValue);
			}
		}

		/// <summary>
		/// Returns null for any input; no component is built from the XML.
		/// </summary>
		public IAdxComponent GetComponentFromXmlValue(XmlDocument pxmldoc)
		{
			return null;
		}
	}
}
