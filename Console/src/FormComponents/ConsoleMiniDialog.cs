/*
 * Implements IConsoleAlert with a single reusable window. The constructor builds an icon box and a
 * message label once. Alert swaps the icon and text, centres the window, and shows it if it is
 * hidden. CloseAlert clears the text and hides the window, so the same instance serves every
 * alert.
 */
namespace BeldeLix.Console.FormComponents
{
  using System.Drawing;
  using System.Windows.Forms;
  using BeldeLix.Console.Modules;
  using BeldeLix.Console.Resources;
  using BeldeLix.Console.Resources.Configuration;

  /// <summary>
  /// Small borderless window, centred on the console, that shows one alert message with the icon
  /// of its level until CloseAlert hides it.
  /// </summary>
  public class ConsoleMiniDialog : Form, IConsoleAlert
  {
    /// <summary>
    /// Used both to centre the window and as its owner when shown; it may be null, and then the
    /// primary screen is used.
    /// </summary>
    private readonly Form _owner;
    /// <summary>
    /// Passed to ResourceHelper to load the level icons.
    /// </summary>
    private readonly Config _cfgConfig;
    private readonly PictureBox _picIcon;
    private readonly Label _lblMessage;

    public ConsoleMiniDialog(Form pOwner, Config pConfig)
    {
      _owner = pOwner;
      _cfgConfig = pConfig;

      // The fixed 40 px column on the left holds the icon; CenterImage draws it at its own size
      // instead of stretching it.
      _picIcon = new PictureBox
      {
        Dock = DockStyle.Left,
        Width = 40,
        SizeMode = PictureBoxSizeMode.CenterImage
      };
      // Fills the rest of the client area; AutoEllipsis cuts a long message with "..." rather than
      // overflowing the 56 px height.
      _lblMessage = new Label
      {
        Dock = DockStyle.Fill,
        TextAlign = ContentAlignment.MiddleLeft,
        AutoEllipsis = true
      };

      SuspendLayout();
      FormBorderStyle = FormBorderStyle.FixedSingle;
      ControlBox = false;
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = false;
      // Manual, so the Location computed in Alert is kept.
      StartPosition = FormStartPosition.Manual;
      ClientSize = new Size(360, 56);
      BackColor = SystemColors.Info;
      // Docking runs in reverse order of adding, so the icon (added last) takes the left edge
      // first and the label fills what remains.
      Controls.Add(_lblMessage);
      Controls.Add(_picIcon);
      ResumeLayout(false);
    }

    /// <summary>
    /// Shows the message with the icon of its level, centred on the console window.
    /// </summary>
    public void Alert(IConsoleAlertIcon pIcon, string pstrMessage)
    {
      string strIcon;
      switch (pIcon)
      {
        case IConsoleAlertIcon.Error:
          strIcon = "error16.ico";
          break;
        case IConsoleAlertIcon.Warning:
          strIcon = "warning16.ico";
          break;
        case IConsoleAlertIcon.Wait:
          strIcon = "wait16.ico";
          break;
        default:
          strIcon = "info16.ico";
          break;
      }

      // The lookup may give null, and then the icon box is left empty.
      Icon icon = (Icon)ResourceHelper.GetResource(ResourceTypes.ICON, strIcon, _cfgConfig);
      _picIcon.Image = icon?.ToBitmap();
      _lblMessage.Text = pstrMessage;

      if (_owner != null && _owner.Visible)
      {
        // Example: an owner at Left 100 and Width 800 with this window 370 wide gives x = 100 +
        // 430 / 2 = 315.
        Location = new Point(_owner.Left + (_owner.Width - Width) / 2, _owner.Top + (_owner.Height - Height) / 2);
      }
      else
      {
        Rectangle area = Screen.PrimaryScreen.WorkingArea;
        Location = new Point(area.Left + (area.Width - Width) / 2, area.Top + (area.Height - Height) / 2);
      }

      // A second Alert while the window is visible only updates icon, text and position.
      if (!Visible)
      {
        Show(_owner != null && _owner.Visible ? _owner : null);
      }
      BringToFront();
      // Forces an immediate repaint so the new text shows at once.
      Refresh();
    }

    /// <summary>
    /// Hides the message window.
    /// </summary>
    public void CloseAlert()
    {
      _lblMessage.Text = "";
      if (Visible)
      {
        Hide();
      }
    }
  }
}
