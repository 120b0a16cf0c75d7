/*
 * Wraps the stored application settings in one shared instance whose properties substitute
 * built-in defaults when a stored value is empty or zero. The static constructor runs the settings
 * upgrade before the instance is created, and the setters change values only in memory until
 * SaveSettings writes them out.
 */
using System;
using System.Drawing;
using BeldeLix.Console.Properties;

namespace BeldeLix.Console.Resources
{
    public class SettingsHelper
    {
        #region Public Fields

        /// <summary>
        /// Assigned only by InitSettings from the static constructor, so it is already set when any
        /// caller first reads it.
        /// </summary>
        public static SettingsHelper Instance { get; private set; }

        #endregion Public Fields

        #region Static Constructor

        static SettingsHelper()
        {
            InitSettings();
        }

        #endregion Static Constructor

        #region Public Properties

        public string DefaultFolderLocation
        {
            get
            {
                // A null or empty stored folder falls back to the current user's desktop
                // directory.
                if (!String.IsNullOrEmpty(Settings.Default.DefaultFolderLocation))
                {
                    return Settings.Default.DefaultFolderLocation;
                }
                else
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                }
            }
            set
            {
                Settings.Default.DefaultFolderLocation = value;
            }
        }

        public int SolutionMainSplitPosition
        {
            get
            {
                // A stored 0 counts as unset, so a splitter actually saved at position 0 reads
                // back as 240.
                if (Settings.Default.SolutionMainSplitPosition != 0)
                {
                    return Settings.Default.SolutionMainSplitPosition;
                }
                else
                {
                    return 240; //default position of splitter
                }
            }
            set
            {
                Settings.Default.SolutionMainSplitPosition = value;
            }
        }

        public Size SolutionMainPanelSize
        {
            get
            {
                // Each dimension falls back on its own: a stored width of 0 with a height of 700
                // gives 1024 x 700.
                return new Size(Settings.Default.SolutionMainPanelWidth == 0 ? 1024 : Settings.Default.SolutionMainPanelWidth,
                    Settings.Default.SolutionMainPanelHeight == 0 ? 900 : Settings.Default.SolutionMainPanelHeight);
            }
            set
            {
                Settings.Default.SolutionMainPanelWidth = value.Width;
                Settings.Default.SolutionMainPanelHeight = value.Height;
            }
        }

        public Size AdxFrmProgressSize
        {
            get
            {
                // Same per-dimension fallback as the panel size, using 500 and 600.
                return new Size(Settings.Default.AdxFrmProgressWidth == 0 ? 500 : Settings.Default.AdxFrmProgressWidth,
                    Settings.Default.AdxFrmProgressHeight == 0 ? 600 : Settings.Default.AdxFrmProgressHeight);
            }
            set
            {
                Settings.Default.AdxFrmProgressWidth = value.Width;
                Settings.Default.AdxFrmProgressHeight = value.Height;
            }
        }

        #endregion Public Properties

        #region Public Methods
        public void SaveSettings()
        {
            // Writes the values changed through the setters to the settings store; without this
            // call they stay only in memory.
            Settings.Default.Save();
        }

        #endregion Public Methods

        #region Private Methods

        private static void InitSettings()
        {
            if (Instance == null)
            {
                // Once Upgrade has copied the previous version's values, the flag is cleared and
                // saved so the upgrade is not repeated.
                if (Settings.Default.UpgradeRequired) //update settings if first run is after upgrade
                {
                    Settings.Default.Upgrade();
                    Settings.Default.UpgradeRequired = false;
                    Settings.Default.Save();
                }

                Instance = new SettingsHelper();
            }
        }

        #endregion Private Methods
    }
}
