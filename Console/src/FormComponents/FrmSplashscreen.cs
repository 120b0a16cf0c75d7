namespace BeldeLix.Console.FormComponents
{
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Threading;
  using System.Windows.Forms;
  using BeldeLix.Console.Resources;
  using BeldeLix.Console.Resources.Configuration;

  internal sealed class FrmSplashscreen : Form
  {
    internal static FrmSplashscreen ms_frmSplash;
    internal static readonly Thread splashThread;
    private PictureBox pictureBox1;
    private ListView listView1;
    private readonly IContainer components;
    private Label label4;
    private Label label3;
    private Label labelConsoleVersion;
    private Label label1;

    public FrmSplashscreen()
    {
      InitializeComponent();
      SuspendLayout();
      // The image path is relative to the current working directory, with its parts joined by
      // Config's platform separator.
      pictureBox1.Image = new Bitmap("resources" + Config.LocalPlatformSep + "images" + Config.LocalPlatformSep + "splashscreen.png");

      BeldeLix.Console.Resources.Texts.IText txtHelper = Config.GLOBALTEXTHELPER;
      label1.Text = txtHelper.GetText("frmConsole");
      labelConsoleVersion.Text = txtHelper.GetText("lblVersion") + " - " + Config.GetConfig().GetConsoleVersion();
      label3.Text = txtHelper.GetText("lblCopyright");
      label4.Text = txtHelper.GetText("lblCopyright2");
      StartPosition = FormStartPosition.CenterScreen;
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      ControlBox = false;
      MaximizeBox = false;
      MinimizeBox = false;
      SizeGripStyle = SizeGripStyle.Hide;
      TopMost = false;
      ShowInTaskbar = false;
      if (components == null)
      {
        components = new System.ComponentModel.Container();
      }

      ResumeLayout(false);

      pictureBox1.BackColor = ConfigCST.ThemeBGColorVariant2;
      label1.BackColor = ConfigCST.ThemeBGColorVariant2;
      labelConsoleVersion.BackColor = ConfigCST.ThemeBGColorVariant2;
      label3.BackColor = ConfigCST.ThemeBGColorVariant2;
      label4.BackColor = ConfigCST.ThemeBGColorVariant2;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        components?.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      listView1 = new ListView();
      pictureBox1 = new PictureBox();
      label1 = new Label();
      labelConsoleVersion = new Label();
      label3 = new Label();
      label4 = new Label();
      ((ISupportInitialize)pictureBox1).BeginInit();
      SuspendLayout();
      listView1.BorderStyle = BorderStyle.FixedSingle;
      listView1.Font = new Font("Arial", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, 0);
      listView1.ForeColor = Color.FromArgb(7, 72, 55);
      listView1.HideSelection = false;
      listView1.Location = new System.Drawing.Point(22, 156);
      listView1.Name = "listView1";
      listView1.Size = new System.Drawing.Size(466, 104);
      listView1.TabIndex = 7;
      listView1.TabStop = false;
      listView1.UseCompatibleStateImageBehavior = false;
      pictureBox1.BackColor = Color.Black;
      pictureBox1.Location = new Point(0, 0);
      pictureBox1.Name = "pictureBox1";
      pictureBox1.Size = new Size(500, 273);
      pictureBox1.TabIndex = 8;
      pictureBox1.TabStop = false;
      label1.BackColor = Color.Transparent;
      label1.Font = new Font("Arial", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, 0);
      label1.ForeColor = Color.White;
      label1.Location = new System.Drawing.Point(19, 58);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(250, 18);
      label1.TabIndex = 9;
      label1.Text = "Product Title";
      label1.TextAlign = ContentAlignment.TopRight;
      labelConsoleVersion.BackColor = Color.Transparent;
      labelConsoleVersion.Font = new Font("Arial", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, 0);
      labelConsoleVersion.ForeColor = Color.White;
      labelConsoleVersion.Location = new System.Drawing.Point(19, 77);
      labelConsoleVersion.Name = "labelConsoleVersion";
      labelConsoleVersion.Size = new System.Drawing.Size(250, 18);
      labelConsoleVersion.TabIndex = 10;
      labelConsoleVersion.Text = "label2";
      labelConsoleVersion.TextAlign = ContentAlignment.TopRight;
      label3.BackColor = Color.Transparent;
      label3.Font = new Font("Arial", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, 0);
      label3.ForeColor = Color.White;
      label3.Location = new System.Drawing.Point(19, 96);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(250, 18);
      label3.TabIndex = 11;
      label3.Text = "label3";
      label3.TextAlign = ContentAlignment.TopRight;
      label4.BackColor = Color.Transparent;
      label4.Font = new Font("Arial", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, 0);
      label4.ForeColor = SystemColors.HighlightText;
      label4.Location = new System.Drawing.Point(19, 115);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(250, 18);
      label4.TabIndex = 11;
      label4.Text = "label4";
      label4.TextAlign = ContentAlignment.TopRight;
      BackColor = Color.White;
      ClientSize = new System.Drawing.Size(500, 272);
      Controls.Add(label4);
      Controls.Add(label3);
      Controls.Add(labelConsoleVersion);
      Controls.Add(label1);
      Controls.Add(listView1);
      Controls.Add(pictureBox1);
      Name = "FrmSplashscreen";
      StartPosition = FormStartPosition.CenterScreen;
      ((ISupportInitialize)pictureBox1).EndInit();
      ResumeLayout(false);
    }

    public static void ShowSplash()
    {
      if (ms_frmSplash == null)
      {
        ms_frmSplash = new FrmSplashscreen();
        // The form is shown fully transparent, and messages are pumped once, so its handle and
        // controls are created and drawn before it is made fully opaque.
        ms_frmSplash.Opacity = 0.0;
        ms_frmSplash.Show();
        Application.DoEvents();
        ms_frmSplash.Opacity = 1.0;
      }
    }

    /// <summary>
    /// Permet de vérification si la fenêtre est affichée ou non.
    /// </summary>
    /// <returns>True : fenêtre affichée -- false, fenêtre non affiché</returns>
    public static bool IsShowed()
    {
      return ms_frmSplash != null && ms_frmSplash.Visible;
    }

    public static void Fadeout()
    {
      if (ms_frmSplash != null)
      {
        try
        {
          // BeginInvoke queues Close on the thread that owns the window, so Fadeout can be called
          // from another thread. Any exception raised while queuing, such as when no handle
          // exists, is ignored.
          ms_frmSplash.BeginInvoke(new MethodInvoker(ms_frmSplash.Close));
        }
        catch (Exception)
        {
        }
        Application.DoEvents();
      }
    }

    protected override void OnClick(EventArgs e)
    {
      Close();
    }

    protected override void OnClosing(CancelEventArgs e)
    {
      base.OnClosing(e);
      // Opacity drops by 0.1 every 100 ms, so a fully opaque window takes about ten steps, roughly
      // one second, and the UI thread is blocked for that time.
      while (Opacity > 0)
      {
        Thread.Sleep(100);
        Opacity -= 0.1;
      }
      // The close always goes ahead, even if a Closing handler asked to cancel it.
      e.Cancel = false;
    }

    public static FrmSplashscreen SplashForm => ms_frmSplash;

    public delegate void addModuleIconMethod(Icon pIco, string pstrMod);

    public static void AddIcon(Icon pIco, string pstrMod)
    {
      // This may be called from any thread, because the icon is added on the window's own thread,
      // but ms_frmSplash must already exist.
      ms_frmSplash.BeginInvoke(new addModuleIconMethod(ms_frmSplash.AddModuleIcon), new object[] { pIco, pstrMod });
    }

    public void AddModuleIcon(Icon pIco, string pstrMod)
    {
      if (listView1.LargeImageList == null)
      {
        listView1.LargeImageList = new ImageList();
      }
      listView1.LargeImageList.Images.Add(pIco);
      // The new image is always the last one in the list, so with three icons already loaded the
      // fourth gets index 3 and the new item points to it.
      int nNb = listView1.LargeImageList.Images.Count - 1;
      ListViewItem lviItem = new ListViewItem(pstrMod, nNb);
      listView1.BeginUpdate();
      listView1.Items.Add(lviItem);
      listView1.EndUpdate();
      lviItem.EnsureVisible();
      Thread.Sleep(100);
      listView1.Refresh();
      Application.DoEvents();
    }
  }
}
