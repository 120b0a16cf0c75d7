/*
 * Keeps per-user window sizes, a split position, an upgrade flag and a default folder path through
 * ApplicationSettingsBase. The shared Default instance, wrapped by
 * ApplicationSettingsBase.Synchronized, is how these are reached. Each property reads and writes
 * the base class's string-keyed indexer, so the key text must match the setting name. The
 * attributes mark every setting as user scoped and give the value used while nothing is stored.
 */
namespace BeldeLix.Console.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.9.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// User scoped, so each user has a separate stored value, and ApplicationSettingsBase
        /// writes changes only when Save is called; until then a fresh user reads the default 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AdxFrmProgressWidth {
            get {
                // The indexer returns object, so the stored value is unboxed to int; the key must
                // equal the property name or the base class finds no such setting.
                return ((int)(this["AdxFrmProgressWidth"]));
            }
            set {
                this["AdxFrmProgressWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int AdxFrmProgressHeight {
            get {
                return ((int)(this["AdxFrmProgressHeight"]));
            }
            set {
                this["AdxFrmProgressHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SolutionMainPanelWidth {
            get {
                return ((int)(this["SolutionMainPanelWidth"]));
            }
            set {
                this["SolutionMainPanelWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SolutionMainPanelHeight {
            get {
                return ((int)(this["SolutionMainPanelHeight"]));
            }
            set {
                this["SolutionMainPanelHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int SolutionMainSplitPosition {
            get {
                return ((int)(this["SolutionMainSplitPosition"]));
            }
            set {
                this["SolutionMainSplitPosition"] = value;
            }
        }
        
        /// <summary>
        /// Reads true for any user with no stored settings, because of the "True" default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpgradeRequired {
            get {
                return ((bool)(this["UpgradeRequired"]));
            }
            set {
                this["UpgradeRequired"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultFolderLocation {
            // Read through the same keyed indexer and cast to string; the default attribute
            // supplies an empty value, not null.
            get {
                return ((string)(this["DefaultFolderLocation"]));
            }
            set {
                this["DefaultFolderLocation"] = value;
            }
        }
    }
}
