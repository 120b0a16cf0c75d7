using System.Windows.Forms;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console
{
    /// <summary>
    /// Base of the console's main window: a form that keeps the configuration it was built with.
    /// </summary>
    public class ConsoleForm : Form
    {
        protected readonly Config _cfgModuleConfig;

        public ConsoleForm()
        {
        }

        public ConsoleForm(Config pcfgConfig)
        {
            _cfgModuleConfig = pcfgConfig;
        }
    }
}
