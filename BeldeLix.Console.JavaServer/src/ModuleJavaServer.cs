/*
 * Registers the Java server console module, loads its localized text, trace helper and icon, then
 * builds the scope pane and controller during initialization. It keeps a name-sorted in-memory
 * list of server definitions read from an XML file under the config home. ModuleLoad must run
 * before ModuleInit, since initialization uses the module config and trace helper that loading
 * sets. Each javaserver element becomes its own XmlDocument in the list. GetJavaServerList hands
 * out that same list object, and SaveJavaServers rewrites the whole file from whatever it holds.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.JavaServer
{
	public class ModuleJavaServer : CModule
	{
		public const string CST_HELP_FILE = "OBDELIX_Help_Install.chm";

		public const string CST_MODULE_ICON_NAME = "serverjava32.ico";

		public const string CST_JAVASERVER_FILENAME = "serverjavas.xml";

		public readonly string CST_JAVASERVER_FILE;

		private IText _consoleTextHelper;

		private ITrace _consoleTraceHelper;

		private JavaServerScopePane _javaserverScopePane;

		private JavaBridgeServerCtrl _javaserverCtrl;

		private readonly XmlDocument _xmlJavaServers = new XmlDocument();

		private readonly SortedList _lstJavaServers = new SortedList();

		public ModuleJavaServer()
		{
			// Readonly, so the file path is fixed once, here in the constructor, from the config
			// home and the platform separator.
			CST_JAVASERVER_FILE = Config.CONFIGHOME + Config.LocalPlatformSep + "serverjavas.xml";
			ModuleName = "JavaServer";
			ModuleText = "Java Servers";
			base.Position = 60;
		}

		public override bool ModuleLoad()
		{
			_moduleConfig = Config.GetConfig(ModuleName);
			_consoleTextHelper = ResourceHelper.GetText(_moduleConfig);
			ModuleText = _consoleTextHelper.GetText("lblModule" + ModuleName);
			_consoleTraceHelper = _moduleConfig.MODULETRACE;
			Icon icon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, CST_MODULE_ICON_NAME, _moduleConfig);
			if (icon != null)
			{
				ModuleIcon = icon;
				_consoleTraceHelper.Info("Module " + ModuleName + " icon loaded");
			}
			else
			{
				_consoleTraceHelper.Error("Module " + ModuleName + " icon not found, using defaults");
				// Fallback icon when the module icon resource is not found.
				ModuleIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "unknow32.ico", _moduleConfig);
			}
			return true;
		}

		public override bool ModuleInit(IConsole pConsole)
		{
			bool result = true;
			_consoleTraceHelper.Info("Begin module " + ModuleName + " initialization");
			// If base initialization fails, the method returns before the pane, the controller or
			// the server list are created.
			if (!base.ModuleInit(pConsole))
			{
				_consoleTraceHelper.Fatal("Module " + ModuleName + " initialization has failed !");
				return false;
			}
			_javaserverScopePane = new JavaServerScopePane(_moduleConfig);
			_javaserverScopePane.Module = this;
			_javaserverScopePane.Console = _console;
			ModuleScopePane = _javaserverScopePane;
			_javaserverCtrl = new JavaBridgeServerCtrl(this, _javaserverScopePane, _moduleConfig);
			_javaserverScopePane.JavaServerCtrl = _javaserverCtrl;
			LoadJavaServers();
			_javaserverScopePane.CreateElements();
			string value = _moduleConfig.GetValue(_moduleConfig.GetModuleParameter(JavaServerCST.CST_MODULE_JAVASERVER_ENABLED_KEY));
			// Only "false" or "off", in any letter case, disable the module; any other value,
			// including null or empty, leaves it enabled. Even when disabled, the pane and servers
			// are already built and success is still traced.
			if (string.Compare(value, "false", ignoreCase: true) == 0 || string.Compare(value, "off", ignoreCase: true) == 0)
			{
				result = false;
			}
			_consoleTraceHelper.Info("Module " + ModuleName + " initialization ending with success");
			return result;
		}

		public void LoadJavaServers()
		{
			// With no file the list is left exactly as it was and no error is shown.
			if (File.Exists(CST_JAVASERVER_FILE))
			{
				try
				{
					_xmlJavaServers.Load(CST_JAVASERVER_FILE);
					XmlNodeList xmlNodeList = _xmlJavaServers.SelectNodes("/javaservers/javaserver");
					// Cleared only after Load and SelectNodes succeed, so a malformed file keeps
					// the previous list.
					_lstJavaServers.Clear();
					{
						foreach (XmlNode item in xmlNodeList)
						{
							if (item.SelectSingleNode("./module") != null)
							{
								// The module child is dropped from the loaded node before copying,
								// so stored entries never carry it.
								item.RemoveChild(item.SelectSingleNode("./module"));
							}
							XmlDocument xmlDocument = new XmlDocument();
							// Copying OuterXml gives each server a standalone document whose root
							// is its javaserver element.
							xmlDocument.LoadXml(item.OuterXml);
							// On a duplicate name the first entry wins and an error box is shown
							// for each later one. An element without a name attribute throws here
							// and lands in the catch, leaving the entries added so far.
							if (_lstJavaServers.ContainsKey(item.Attributes["name"].InnerText))
							{
								MessageBox.Show(_consoleTextHelper.GetText("errLoadFile") + " - " + CST_JAVASERVER_FILE + Config.LocalPlatformBr + _consoleTextHelper.GetText("errDuplicatKey") + " - " + item.Attributes["name"].InnerText, _consoleTextHelper.GetText("msgloadJavaServers"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							}
							else
							{
								_lstJavaServers.Add(item.Attributes["name"].InnerText, xmlDocument);
							}
						}
						return;
					}
				}
				catch (Exception e)
				{
					_consoleTraceHelper.Error("Loading of javaserver file " + CST_JAVASERVER_FILE + " failed !");
					_consoleTraceHelper.Error(e);
					MessageBox.Show(_consoleTextHelper.GetText("errLoadFile") + " - " + CST_JAVASERVER_FILE + Config.LocalPlatformBr + e.Message, _consoleTextHelper.GetText("msgloadJavaServers"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
		}

		public SortedList GetJavaServerList()
		{
			return _lstJavaServers;
		}

		public bool SaveJavaServers()
		{
			bool result = true;
			try
			{
				if (File.Exists(CST_JAVASERVER_FILE))
				{
					File.Delete(CST_JAVASERVER_FILE);
				}
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml("<javaservers/>");
				// SortedList enumerates values in key order, so the file is written sorted by
				// server name.
				foreach (XmlDocument value in _lstJavaServers.Values)
				{
					// ImportNode copies the node, so stripping module and version below affects
					// only the written file, not the in-memory documents.
					XmlNode newChild = xmlDocument.ImportNode(value.DocumentElement, deep: true);
					xmlDocument.DocumentElement.AppendChild(newChild);
					if (newChild.SelectSingleNode("./module") != null)
					{
						newChild.RemoveChild(newChild.SelectSingleNode("./module"));
					}
					if (newChild.SelectSingleNode("./version") != null)
					{
						newChild.RemoveChild(newChild.SelectSingleNode("./version"));
					}
				}
				XmlTextWriter xmlTextWriter = new XmlTextWriter(CST_JAVASERVER_FILE, Encoding.UTF8);
				xmlTextWriter.Formatting = Formatting.Indented;
				xmlTextWriter.WriteStartDocument(standalone: true);
				xmlDocument.WriteContentTo(xmlTextWriter);
				xmlTextWriter.Close();
			}
			catch (Exception)
			{
				// Any failure is reported only as false; nothing is traced or shown.
				result = false;
			}
			return result;
		}

		public override bool ModuleUnload()
		{
			// The pane is unloaded before the base module unload runs.
			_javaserverScopePane.ScopePaneUnload();
			return base.ModuleUnload();
		}
	}
}
