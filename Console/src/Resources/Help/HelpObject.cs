using log4net;
using BeldeLix.Console.Resources.Configuration;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace BeldeLix.Console.Resources.Help
{
    /// <summary>
    /// Classe permettant de gérer l'aide
    /// </summary>
    public class HelpObject
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// L'URL de base pour accèder à l'aide
        /// </summary>
        private readonly string _strBaseUrl;

        /// <summary>
        /// L'url du fichier d'aide
        /// </summary>
        private readonly string _strHelpFile;

        /// <summary>
        /// L'objet config
        /// </summary>
        private readonly Config _cfgConfig;

        public const string CST_HELP_DEFAULT_FILE = "ADX_Help_Install.chm";

        public const string CST_HELP_DEFAULT_PDFFILE = "console.pdf";

        /// <summary>
        /// Constructeur 
        /// </summary>
        /// <param name="pstrUrl">L'URL de base pour accèder à l'aide (ATTENTION: format URI)</param>
        /// <param name="pConfig">L'objet contexte</param>
        public HelpObject(string pstrUrl, Config pConfig)
        {
            if (pstrUrl == null)
            {
                throw new ArgumentNullException("url");
            }
            this._cfgConfig = pConfig ?? throw new ArgumentNullException("config");

            // The argument is split as a file path: 'C:\help\fra\console.chm' gives base
            // 'C:\help\fra' and file 'console.chm'.
            FileInfo info = new FileInfo(pstrUrl);
            this._strBaseUrl = info.DirectoryName;
            this._strHelpFile = info.Name;
        }

        /// <summary>
        /// Affiche l'aide sur l'index en général
        /// -> Version pour application de type <b>Windows Form</b>
        /// </summary>
        /// <param name="pcontrol">Le control</param>
        public void ShowHelpIndex(Control pcontrol)
        {
            string strHelpFilename = this._strBaseUrl + Config.LocalPlatformSep + this._strHelpFile;
            System.Windows.Forms.Help.ShowHelp(pcontrol, strHelpFilename);
        }

        /// <summary>
        /// COnsult help offline
        /// </summary>
        /// <param name="pcontrol"></param>
        /// <param name="pstrTopic"></param>
        public void ShowHelpTopicOffline(Control pcontrol, string pstrTopic)
        {
            string strHelpFilename = this._strBaseUrl + Config.LocalPlatformSep + CST_HELP_DEFAULT_PDFFILE;
            if (!File.Exists(strHelpFilename)){
                // The fallback takes the parent of the base folder plus 'eng', so 'C:\help\fra'
                // gives 'C:\help\eng\console.pdf'. This path is not checked for existence, and a
                // failure to open it shows in the message box below.
                strHelpFilename = new FileInfo(this._strBaseUrl).DirectoryName + Config.LocalPlatformSep + "eng" + Config.LocalPlatformSep + CST_HELP_DEFAULT_PDFFILE;
            }
            try
            {
                log.Debug("Open Help file: " + strHelpFilename);
                // On .NET Framework, Process.Start with a file path goes through the shell and
                // opens the PDF in its associated viewer.
                Process.Start(strHelpFilename);
            }
            catch (Exception e)
            {
                var strMessage = "Error while opening file " + strHelpFilename + ": " + e.Message;
                MessageBox.Show(strMessage, "Error in help",MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Affiche l'aide pour un topic en particulier
        /// </summary>
        /// <param name="pcontrol">Le control</param>
        /// <param name="pstrTopic">Le topic en particulier</param>
        public void ShowHelpTopic(Control pcontrol, string pstrTopic)
        {
            // The topic becomes the page anchor as given, without encoding: 'users' gives
            // '...console.html#users'.
            string strHelpFilename = string.Concat("http://online-help.example/erp/12/public/configuration-console_console.html", "#" + pstrTopic);
            log.Debug("Open Help url: " + strHelpFilename);
            // Unlike the offline variant, an error opening the browser is not caught here and
            // reaches the caller.
            Process.Start(strHelpFilename);
        }
    }
}
