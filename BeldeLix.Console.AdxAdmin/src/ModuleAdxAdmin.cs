/*
 * Registers the AdxAdmin module with the console and wires its scope pane and controller together.
 * The constructor sets fixed name, default text and position; ModuleLoad then reads the module's
 * config, localised text, trace helper and icon; ModuleInit uses those to build the scope pane and
 * controller. ModuleInit relies on fields filled by ModuleLoad, so the two must be called in that
 * order.
 */
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;
using System;
using System.Drawing;
using System.Reflection;
using static BeldeLix.Console.Comm.Client.AdxServer;

namespace BeldeLix.Console.AdxAdmin
{
    public class ModuleAdxAdmin : CModule
    {
        /// <summary>
        /// Instance field built from the config home, the local separator and the file name below.
        /// </summary>
        public readonly string CST_ADXADMIN_FILE = Config.CONFIGHOME + Config.LocalPlatformSep + CST_ADXADMIN_FILENAME;

        public const string CST_ADXADMIN_FILENAME = "adxaccounts.xml";

        public const string CST_HELP_FILE = "ADX_Help_Install.chm";

        public const string CST_MODULE_ICON_NAME = "adxadmin32.ico";

        private IText _consoleTextHelper;

        private ITrace _traceHelper;

        private AdxAdminScopePane _adxadminScopePane;
        private AdxAdminCtrl _adxadminCtrl;

        public ModuleAdxAdmin()
        {
            this.ModuleName = "AdxAdmin";
            this.ModuleText = "Servers AdxAdmin";
            this.Position = 70;
        }

        // ----------------------------------------------------------------------
        public override bool ModuleLoad()
        {
            // The config is looked up by ModuleName, which the constructor sets to AdxAdmin.
            _moduleConfig = Config.GetConfig(this.ModuleName);
            _consoleTextHelper = ResourceHelper.GetText(_moduleConfig);
            // The displayed text comes from the key lblModuleAdxAdmin, replacing the default text
            // set in the constructor.
            this.ModuleText = _consoleTextHelper.GetText("lblModule" + this.ModuleName);
            _traceHelper = _moduleConfig.MODULETRACE;

            Icon iscIcone = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, CST_MODULE_ICON_NAME, _moduleConfig);
            if (iscIcone != null)
            {
                this.ModuleIcon = iscIcone;
                _traceHelper.Info($"Module {this.ModuleName} icon loaded");
            }
            else
            {
                _traceHelper.Error($"Module {this.ModuleName} icon not found, using defaults");
                // The fallback icon is loaded when the module icon resource is missing.
                this.ModuleIcon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "unknow32.ico", _moduleConfig);
            }
            return true;
        }

        public override bool ModuleInit(IConsole pConsole)
        {
            bool boolEnable = true;

            _traceHelper.Info($"Begin module {this.ModuleName} initialization");

            if (!base.ModuleInit(pConsole))
            {
                _traceHelper.Fatal(string.Format("Module {0} initialization has failed !", this.ModuleName));
                return false;
            }

            // Assigning Module in the initializer runs InitMenu, so the pane's config and text
            // helper are already set by its constructor.
            _adxadminScopePane = new AdxAdminScopePane(_moduleConfig)
            {
                Module = this,
                Console = _console
            };
            ModuleScopePane = _adxadminScopePane;

            _adxadminCtrl = new AdxAdminCtrl(this, _adxadminScopePane, _moduleConfig)
            {
            };
            // The controller is attached before any element exists, so menu clicks always find it.
            _adxadminScopePane.AdxAdminCtrl = _adxadminCtrl;
            string lstrModuleEnabled = _moduleConfig.GetValue(_moduleConfig.GetModuleParameter(AdxAdminCST.CST_MODULE_ADXADMIN_ENABLED_KEY));
            // Only false or off, in any letter case, disables the module; any other value, null
            // included, keeps it enabled and builds the server elements.
            if (string.Compare(lstrModuleEnabled, "false", true) == 0 || string.Compare(lstrModuleEnabled, "off", true) == 0)
            {
                boolEnable = false;
            }
            else
            {
                _adxadminScopePane.CreateElements();
            }
            _traceHelper.Info($"Module {ModuleName} initialization ending with success");
            // Returns false for a disabled module, even though the trace above reports success.
            return boolEnable;
        }
    }
}
