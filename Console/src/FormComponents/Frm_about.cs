namespace BeldeLix.Console.FormComponents
{
  using System.Drawing;
  using System.Windows.Forms;
  using BeldeLix.Console.Resources;
  using BeldeLix.Console.Resources.Configuration;
  using BeldeLix.Console.Resources.Texts;

  /// <summary>
  /// About box: the console's name, version and copyright lines.
  /// </summary>
  public class Frm_about : Form
  {
    public Frm_about(Config pConfig)
    {
      IText txtHelper = ResourceHelper.GetText(pConfig);

      SuspendLayout();
      Text = txtHelper.GetText("mnuAbout");
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(420, 170);

      Label lblInfos = new Label
      {
        Dock = DockStyle.Fill,
        TextAlign = ContentAlignment.MiddleCenter,
        Text = txtHelper.GetText("frmConsole") + Config.LocalPlatformBr
             + txtHelper.GetText("lblVersion") + " - " + pConfig.GetConsoleVersion() + Config.LocalPlatformBr
             + Config.LocalPlatformBr
             + txtHelper.GetText("lblCopyright") + Config.LocalPlatformBr
             + txtHelper.GetText("lblCopyright2")
      };

      Button btOk = new Button
      {
        Text = txtHelper.GetText("btnOk"),
        DialogResult = DialogResult.OK,
        Dock = DockStyle.Bottom
      };

      // The button, added last, docks to the bottom first, and the label fills the space above it.
      Controls.Add(lblInfos);
      Controls.Add(btOk);
      // OK is both accept and cancel button, so Enter and Escape both close the box with
      // DialogResult.OK.
      AcceptButton = btOk;
      CancelButton = btOk;
      ResumeLayout(false);
    }
  }
}
