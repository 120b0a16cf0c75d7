using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console.AdxScreens
{
	/// <summary>
	/// Home pane shown in the result area when no module pane is open: the console's name and
	/// version, with no actions.
	/// </summary>
	public class ConsoleHomePane : UserControl, IModuleResultPane
	{
		private readonly Config _cfgConfig;

		public ConsoleHomePane(Config pConfig)
		{
			_cfgConfig = pConfig;
		}

		bool IModuleResultPane.Load()
		{
			IText txtHelper = ResourceHelper.GetText(_cfgConfig);

			SuspendLayout();
			BackColor = SystemColors.Window;
			Controls.Add(new Label
			{
				Dock = DockStyle.Fill,
				TextAlign = ContentAlignment.MiddleCenter,
				Font = new Font(Font.FontFamily, 14F, FontStyle.Bold),
				Text = txtHelper.GetText("frmConsole") + Config.LocalPlatformBr
					 + txtHelper.GetText("lblVersion") + " - " + _cfgConfig.GetConsoleVersion()
			});
			ResumeLayout(false);
			return true;
		}

		bool IModuleResultPane.Release()
		{
			return true;
		}

		void IModuleResultPane.Launch()
		{
		}

		IMenuEntry[] IModuleResultPane.ActionMenu
		{
			get { return null; }
		}

		IToolBarButton[] IModuleResultPane.ActionToolBar
		{
			get { return null; }
		}

		Control IModuleResultPane.ResultPane
		{
			get { return this; }
		}

		public bool HasBeenModified
		{
			get { return false; }
		}
	}
}
