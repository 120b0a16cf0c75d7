/*
 * Registers a console module that keeps a list of web server entries, stored in an XML file under
 * the configuration home. ModuleLoad sets up the config, the text and trace helpers and the icon.
 * ModuleInit then builds the scope pane and its controller, imports legacy per-server files when
 * the XML file does not exist yet, loads the list and builds the pane elements. LoadWebs keeps
 * each webserver element as its own XmlDocument in a SortedList keyed by name, which
 * GetWebServerList hands out directly and SaveWebs writes back through a temporary file.
 */
using System;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Traces;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Comm.Client;

namespace BeldeLix.Console.Webserver
{
	public class ModuleWebServer : CModule
	{
		public WebScopePane WebScopePane{ get;private set; }
		public WebCtrl WebCtrl{ get;private set; }
		public const string CST_HELP_FILE = "ADX_Help_Install.chm";
		
		public const string CST_MODULE_ICON_NAME       = "web32.ico";
		public const string CST_WEB_FILENAME="webs.xml";
		/// <summary>
		/// Computed once per instance at construction from Config.CONFIGHOME, so later changes to
		/// that value do not move the file.
		/// </summary>
		public readonly string CST_WEB_FILE = Config.CONFIGHOME + Config.LocalPlatformSep + CST_WEB_FILENAME;
		
		private readonly XmlDocument _xmlWebs = new XmlDocument();
		/// <summary>
		/// Maps each server's name attribute to a standalone XmlDocument; being sorted by key,
		/// SaveWebs writes entries in name order rather than in the file's original order.
		/// </summary>
		private readonly SortedList  _lstWebs = new SortedList();
		private IText                _consoleTextHelper;
		private ITrace               _consoleTraceHelper;
		
		public ModuleWebServer()
		{
			//on définit les propriétés du module
			ModuleName = "Web";
			ModuleText = "Web Servers";
			Position = 40;
		}
		
		public override bool ModuleLoad ()
		{
			_moduleConfig = Config.GetConfig(ModuleName);
			
			_consoleTextHelper = ResourceHelper.GetText(_moduleConfig);
			// Replaces the constructor's default text with the localized "lblModuleWeb" entry.
			ModuleText = _consoleTextHelper.GetText("lblModule" + ModuleName);
			// _consoleTraceHelper is only assigned here, and ModuleInit traces before anything
			// else, so ModuleLoad has to run first.
			_consoleTraceHelper = _moduleConfig.MODULETRACE;
			
			Icon myIco = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, CST_MODULE_ICON_NAME, _moduleConfig);
			if (myIco!=null)
			{
				ModuleIcon = myIco;
				_consoleTraceHelper.Info(String.Format("Module {0} icon loaded",ModuleName));
			}
			else
			{
				_consoleTraceHelper.Error(String.Format("Module {0} icon not found, using defaults",ModuleName));
				ModuleIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "unknow32.ico", _moduleConfig);
			}
			return true;
		}
		
		public override bool ModuleUnload ()
		{
			// WebScopePane is only created in ModuleInit, so unloading relies on initialization
			// having run.
			WebScopePane.ScopePaneUnload();
			return base.ModuleUnload();
		}

		/// <summary>
		/// On charge les librairies nécessaires au fonctionnement du module
		/// N'appelez pas cette méthode !! c'est la console qui le fera
		/// </summary>
		public override bool ModuleInit (IConsole pConsole)
		{
			bool result = true;
			_consoleTraceHelper.Info(String.Format("Begin module {0} initialization",ModuleName));
			//On charge la config
			if (!base.ModuleInit(pConsole))
			{
				_consoleTraceHelper.Fatal(String.Format("Module {0} initialization has failed !",ModuleName));
				return false;
			}

			WebScopePane = new WebScopePane(_moduleConfig);
			WebScopePane.Module=this;
			WebScopePane.Console=_console;
			ModuleScopePane = WebScopePane;

			// The controller receives the pane in its constructor, and the pane gets the
			// controller only afterwards, so the two are linked in this order.
			WebCtrl = new WebCtrl(this,WebScopePane, _moduleConfig);
			WebScopePane.WebCtrl = WebCtrl;
			// When the file is missing, ImportOldWebs writes it, so the LoadWebs call below then
			// reads the imported entries.
			if (!File.Exists(CST_WEB_FILE))
			{//la premiere fois, on regarde si il y a des ancienne web
				ImportOldWebs();
			}
			LoadWebs();
			
			// Runs after LoadWebs, so the server list is already filled when the pane builds its
			// elements.
			WebScopePane.CreateElements();

			var enabled = _moduleConfig.GetValue(_moduleConfig.GetModuleParameter(WebCST.CST_MODULE_WEB_ENABLED_KEY));
			// Only "false" or "off", compared case-insensitively, disable the module; any other
			// value, including null, leaves result true. The success trace is still written when
			// the module is disabled.
			if (string.Compare(enabled, "false", true) == 0 || string.Compare(enabled, "off", true) == 0)
			{
				result = false;
			}
			
			_consoleTraceHelper.Info(String.Format("Module {0} initialization ending with success",ModuleName));
			return result;
		}

		/// <summary>
		/// Charge les serveurs web depuis le fichier webs.xml
		/// </summary>
		public void LoadWebs()
		{			
			// With no file, the current list is left as it is.
			if (File.Exists(CST_WEB_FILE))
			{
				try
				{
					_xmlWebs.Load(CST_WEB_FILE);
					var xmlWebNodeList = _xmlWebs.SelectNodes("/webservers/webserver");
					
					// The list is cleared only after the file has parsed, so a malformed file
					// keeps the previous entries.
					_lstWebs.Clear();
					foreach (XmlNode node in xmlWebNodeList)
					{
						//on n'utilise pas le name node de module (par defaut : classic
						if (node.SelectSingleNode("./module") != null)
						{
							// This removal only affects the in-memory _xmlWebs, not the file on
							// disk.
							node.RemoveChild(node.SelectSingleNode("./module"));
						}
						
						//on ajoute les web au lstWebs (liste des serveurs web installé)
						XmlDocument myDoc = new XmlDocument();
						// Reparsing OuterXml gives each entry a document of its own, detached from
						// _xmlWebs.
						myDoc.LoadXml(node.OuterXml);
						
						// On a duplicate name the first entry is kept and each later one is
						// reported and skipped. A node without a name attribute throws here, which
						// ends the loop in the catch below while entries added so far remain.
						if (_lstWebs.ContainsKey(node.Attributes["name"].InnerText))
						{
							MessageBox.Show(_consoleTextHelper.GetText("errLoadFile")+" - "+CST_WEB_FILE+"\r\n"+_consoleTextHelper.GetText("errDuplicatKey")+" - "+node.Attributes["name"].InnerText,_consoleTextHelper.GetText("msgloadWebs"),MessageBoxButtons.OK,MessageBoxIcon.Error);//l'erreur
						}
						else 
						{
							_lstWebs.Add(node.Attributes["name"].InnerText,myDoc);
						}
					}
					
				}
				catch (Exception ex)
				{
					_consoleTraceHelper.Error(String.Format("Loading of web file {0} failed !",CST_WEB_FILE));
					_consoleTraceHelper.Error(ex);
					MessageBox.Show(_consoleTextHelper.GetText("errLoadFile")+" - "+CST_WEB_FILE+"\r\n"+ex.Message,_consoleTextHelper.GetText("msgloadWebs"),MessageBoxButtons.OK,MessageBoxIcon.Error);//l'erreur
				}
			}
		}

		public SortedList GetWebServerList()
		{
			// Returns the live list rather than a copy, so changes made by callers are what
			// SaveWebs writes.
			return _lstWebs;
		}

		/// <summary>
		/// Importe les anciens serveurs web dans le fichier webs.xml
		/// </summary>
		public void  ImportOldWebs()
		{
			String old_webs_path = null;
			foreach (var dir in System.IO.Directory.GetDirectories(Config.DEFAULTCONFIGHOME))
			{
				// The legacy folder is matched case-insensitively among the direct subdirectories
				// of DEFAULTCONFIGHOME, and the first match wins.
				if (String.Compare(new DirectoryInfo(dir).Name,"Web_Servers",true) == 0)
				{
					old_webs_path = dir;
					break;
				}
			}
			if (old_webs_path != null)
			{
				try
				{
					_console.FastDialog.Alert(IConsoleAlertIcon.Warning,_consoleTextHelper.GetText("msgOldWebsImport"));
					XmlDocument tempXmlDocument = new XmlDocument();
					tempXmlDocument.InnerXml = "<webservers/>";
					foreach (var web_path in System.IO.Directory.GetDirectories(old_webs_path))
					{
						// The settings file is expected to carry the folder's name, for example
						// folder "Prod" gives "Prod.webserver.xml", matched case-insensitively.
						var web_ini_filename = new DirectoryInfo(web_path).Name + ".webserver.xml";
						String web_ini_path = null;
						foreach (var webserver_file in System.IO.Directory.GetFiles(web_path))
						{
							var fileinfo = new FileInfo(webserver_file);
							if (String.Compare(fileinfo.Name,web_ini_filename,true) == 0)
							{
								web_ini_filename = fileinfo.Name;
								web_ini_path = webserver_file;
								break;
							}
						}
						if (web_ini_path != null)//fichier ini trouvé
						{
							try 
							{
								//on met a jour les propriétés
								XmlDocument awebDoc = new XmlDocument();
								awebDoc.Load(web_ini_path);
								XmlNode node = awebDoc.SelectSingleNode("/webserver");
								if (node != null)
								{
									// Converts the legacy format: name and family become the name
									// and type attributes, component.web.path becomes configpath,
									// the server name goes through Server.GetFullHostName, and
									// label and comment start empty.
									XmlNode newnode =    tempXmlDocument.CreateElement("webserver");
									XmlNode lablenode =  tempXmlDocument.CreateElement("label");
									XmlNode pathnode  =  tempXmlDocument.CreateElement("configpath");
									pathnode.InnerText = node.SelectSingleNode("./component.web.path").InnerText;
									XmlNode commentnode = tempXmlDocument.CreateElement("comment");
									XmlNode lockclntnode =  tempXmlDocument.CreateElement("servername");
									lockclntnode.InnerText = Server.GetFullHostName(node.SelectSingleNode("./component.web.servername").InnerText,_moduleConfig);
									XmlAttribute attname = tempXmlDocument.CreateAttribute("name");
									attname.InnerText= node.Attributes["name"].InnerText;
									XmlAttribute atttype = tempXmlDocument.CreateAttribute("type");
									atttype.InnerText= node.Attributes["family"].InnerText;
									newnode.Attributes.Append(attname);
									newnode.Attributes.Append(atttype);
									newnode.AppendChild(lablenode);								
									newnode.AppendChild(pathnode);								
									newnode.AppendChild(commentnode);								
									newnode.AppendChild(lockclntnode);
									tempXmlDocument.DocumentElement.AppendChild(newnode);								
								}
							}
							catch (Exception ex)
							{
								// A missing child node or attribute throws inside this inner try,
								// so only that server is skipped and the import goes on with the
								// next one.
								_consoleTraceHelper.Error(String.Format("Import of web file {0} failed !",web_ini_path));
								_consoleTraceHelper.Error(ex);
							}
						}
					}
					// The file is written even when no server was imported, producing an empty
					// webservers root; because the file then exists, later initializations do not
					// import again.
					XmlTextWriter myTextWriter = new XmlTextWriter(CST_WEB_FILE,Encoding.UTF8);
					myTextWriter.Formatting = Formatting.Indented;
					myTextWriter.WriteStartDocument(true);
					tempXmlDocument.WriteTo(myTextWriter);
					myTextWriter.Close();				
				}
				catch (Exception ex)
				{
					_consoleTraceHelper.Error("Error in old webs import");
					_consoleTraceHelper.Error(ex);
				}
				finally
				{
					// Closes the warning alert on both success and failure.
					_console.FastDialog.CloseAlert();
				}
			}
		}

		public bool SaveWebs()
		{
			bool result = true;
			try
			{
				XmlDocument tempXmlDocument = new XmlDocument();
				tempXmlDocument.LoadXml("<webservers/>");
				foreach (XmlDocument webtoSave in _lstWebs.Values)
				{
					// module and version children are stripped from the imported copy only, so the
					// documents held in _lstWebs keep them.
					XmlNode importedNode = tempXmlDocument.ImportNode(webtoSave.DocumentElement,true);
					tempXmlDocument.DocumentElement.AppendChild(importedNode);
					if  (importedNode.SelectSingleNode("./module")!=null)
        			{
        				importedNode.RemoveChild(importedNode.SelectSingleNode("./module"));
        			}
					if  (importedNode.SelectSingleNode("./version")!=null)
        			{
        				importedNode.RemoveChild(importedNode.SelectSingleNode("./version"));
        			}						
				}	
				XmlTextWriter myTextWriter = new XmlTextWriter(CST_WEB_FILE + ".tmp",Encoding.UTF8);
				myTextWriter.Formatting = Formatting.Indented;
				myTextWriter.WriteStartDocument(true);
				// WriteContentTo writes the document's children, here the webservers root with all
				// imported entries.
				tempXmlDocument.WriteContentTo(myTextWriter);		
				myTextWriter.Close();	
				// Writing goes to CST_WEB_FILE plus ".tmp", which ReplaceWithTempFile is then
				// given the final path to swap in.
				ReplaceWithTempFile(CST_WEB_FILE);
			}
			catch (Exception ex)
			{
				// The new content goes to a temporary file first, so a failure leaves the old
				// file in place; the error is traced and reported through the false return value.
				_consoleTraceHelper.Error(String.Format("Saving of web file {0} failed !",CST_WEB_FILE));
				_consoleTraceHelper.Error(ex);
				result = false;
			}
			return result;
		}
	}
    /// <summary>
    /// Holds the setting key names used by this module.
    /// </summary>
    public class WebCST
    {
		//Variables de nommage du .ini
		public const string CST_STR_IDSERVERPARAM	= "sol.srv.hostname";
		public const string CST_STR_IDPORTPARAM	= "sol.srv.port";
		public const string CST_STR_IDFOLDERPARAM	= "sol.folder";
		public const string CST_STR_IDSOLUTIONPARAM= "solution.id";
		public const string CST_STR_IDALIASPARAM	= "pool.alias";
		public const string CST_STR_IDLIBPARAM		= "pool.lib";
		public const string CST_STR_IDMAXSIZEPARAM	= "pool.maxsize";
		public const string CST_STR_IDINITSIZEPARAM= "pool.initsize";
		public const string CST_STR_IDLANGPARAM		="sol.folder.lang";
		public const string CST_STR_IDAPACHEPORT   = "all.apache.apacheport";
		public const string CST_STR_IDAPACHEHOST   = "all.apache.apachehost";
		public const string CST_STR_IDAPACHEPUBLICPORT   = "all.apache.apachepublicport";
		public const string CST_STR_IDAPACHEPUBLICHOST   = "all.apache.apachepublichost";
		public const string CST_STR_IDAPACHESSL    = "all.apache.apachessl";
		public const string CST_STR_IDAPACHEPORTSSL    = "all.apache.apacheportssl";
		public const string CST_STR_IDUSERPARAM    = "pool.username";
		public const string CST_STR_IDPASSWDPARAM  = "pool.password";
		/// <summary>
		/// A composite format with a {0} placeholder, passed to GetModuleParameter in ModuleInit to
		/// read the enabled flag.
		/// </summary>
		public static readonly string CST_MODULE_WEB_ENABLED_KEY= "config.{0}.module.enabled";
		public static readonly string CST_MODULE_WEB_FORCERESET_ENABLED_KEY= "config.{0}.configuration.resetenabled";
    }
}
