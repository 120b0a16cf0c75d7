using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using System.IO;

namespace BeldeLix.Console.Comm
{
    public class ScriptGenerationHelper
    {
        private Config _cfgConfig;
        private Resources.Texts.IText _txtHelper;
        public ScriptGenerationHelper(Config config)
        {
            _cfgConfig = config;
            _txtHelper = ResourceHelper.GetText(_cfgConfig);
        }

        /// <summary>
        /// Fills the dialog template with, in order, the file name, the save-button caption, the
        /// file path and the host name; the template text decides which of these appear. A null or
        /// empty host name is passed through as is, without host lookup.
        /// </summary>
        public string SqlCertificateDialogBoxContents(string filePath, string fileName, string sqlHostName)
        {
            return string.Format(_txtHelper.GetText("saveSqlCertScriptDescription"), fileName, _txtHelper.GetText("btnSaveSqlCertScript"),
                filePath, !string.IsNullOrEmpty(sqlHostName) ? Server.GetFullHostName(sqlHostName, _cfgConfig) : sqlHostName); 
        }

        /// <summary>
        /// Creates the parent folder when it is missing, then writes the file, replacing any
        /// existing one. A bare file name gives an empty folder here, so no folder is created
        /// and the file is written as given.
        /// </summary>
        public void SaveFileContents(string contents, string destination)
        {
            string folder = Path.GetDirectoryName(destination);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllText(destination, contents);
        }
    }
}
