/*
 * Shows a fixed-size dialog with a banner, a large editable multi-line text box and OK/Cancel
 * buttons, exposing the text box contents through AdxVolumeText. The parameterless constructor
 * only builds the controls, while the configured constructor chains to it and then fills in icons,
 * background and localized texts from the Config. A caller sets AdxVolumeText, shows the dialog
 * and reads the property back on OK, since Enter and Escape map to the OK and Cancel buttons. The
 * help link opens a help file topic.
 */
#region using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;

#endregion

namespace BeldeLix.Console.Solution.Forms {
	/// <summary>
	/// formulaire pour la liste des volumes
	/// </summary>
	public class Frm_AdxVol : Form {
		#region declarations

		private readonly Config _cfgConfig;
		private readonly ITrace _traceHelper;
		private readonly IText _txtHelper;

		private readonly IAdxSolution _adxSol;
		private readonly SolutionCtrl _solutionCtrl;
		private IContainer components;

		private TextBox textBox1;
		private Button btOk;
		private Button btCancel;
		private LinkLabel linkLabel1;
		private PictureBox pictHelp;
		private GroupBox groupBox1;
		private Label description;
		private Label titre;
		private PictureBox icone;
		private Panel panelfond;

		#endregion
		#region constructeurs

		/// <summary>
		/// constructeur
		/// </summary>
		public Frm_AdxVol() {
			// Must run first, because the configured constructor chains here and then writes to
			// the controls created inside.
			InitializeComponent();
		}

		/// <summary>
		/// constructeur
		/// </summary>
		public Frm_AdxVol(IAdxSolution pAdxSol, SolutionCtrl pSolutionCtrl, Config pConfig) : this() {
			_adxSol = pAdxSol;
			_solutionCtrl = pSolutionCtrl;
			_cfgConfig = pConfig;
			// pConfig is dereferenced immediately, so a null config throws here.
			_traceHelper = _cfgConfig.MODULETRACE;
			_txtHelper = ResourceHelper.GetText(_cfgConfig);
			Icon = (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "sageenterprise.ico", _cfgConfig);

			panelfond.BackgroundImage = (Image) ResourceHelper.GetResource(ResourceTypes.IMAGE, "dialog_background.png", _cfgConfig);
			// The icons are converted with ToBitmap because PictureBox.Image takes an Image, not
			// an Icon.
			icone.Image = ((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "importfld32.ico", _cfgConfig)).ToBitmap();
			pictHelp.Image = ((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig)).ToBitmap();
			// Transparent colours let the panel's background image show through the icon, title
			// and description, which sit inside panelfond.
			icone.BackColor = Color.Transparent;

			Text = _txtHelper.GetText("titDlgAdxvolumes");
			titre.Text = _txtHelper.GetText("titDlgAdxvolumes");
			titre.BackColor = Color.Transparent;

			description.Text = _txtHelper.GetText("lblDlgAdxvolumes");
			description.BackColor = Color.Transparent;

			linkLabel1.Text = _txtHelper.GetText("mnuInfAide");
			// The handler is attached only in this constructor, so the link does nothing on a form
			// built with the parameterless constructor.
			linkLabel1.LinkClicked += LinkLabel1_LinkClicked;
			btOk.Text = _txtHelper.GetText("btnOk");
			btCancel.Text = _txtHelper.GetText("btnCancel");
		}

		#endregion
		#region methodes

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// fonction indispensable 
		/// </summary>
		private void InitializeComponent() {
			icone = new PictureBox();
			titre = new Label();
			description = new Label();
			groupBox1 = new GroupBox();
			pictHelp = new PictureBox();
			linkLabel1 = new LinkLabel();
			btCancel = new Button();
			btOk = new Button();
			panelfond = new Panel();
			textBox1 = new TextBox();
			((ISupportInitialize) (icone)).BeginInit();
			((ISupportInitialize) (pictHelp)).BeginInit();
			panelfond.SuspendLayout();
			SuspendLayout();
			// 
			// icone
			// 
			icone.BackColor = Color.Transparent;
			icone.Location = new Point(16, 16);
			icone.Name = "icone";
			icone.Size = new Size(32, 32);
			icone.TabIndex = 1;
			icone.TabStop = false;
			// 
			// titre
			// 
			titre.BackColor = Color.Transparent;
			titre.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
			titre.ForeColor = Color.White;
			titre.Location = new Point(64, 14);
			titre.Name = "titre";
			titre.Size = new Size(330, 16);
			titre.TabIndex = 2;
			titre.Text = "label1";
			// 
			// description
			// 
			description.BackColor = Color.Transparent;
			description.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			description.ForeColor = Color.White;
			description.Location = new Point(62, 34);
			description.Name = "description";
			description.Size = new Size(330, 32);
			description.TabIndex = 3;
			description.Text = "label2";
			// 
			// groupBox1
			// 
			groupBox1.FlatStyle = FlatStyle.System;
			groupBox1.Location = new Point(0, 438);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(400, 3);
			groupBox1.TabIndex = 8;
			groupBox1.TabStop = false;
			// 
			// pictHelp
			// 
			pictHelp.Location = new Point(8, 457);
			pictHelp.Name = "pictHelp";
			pictHelp.Size = new Size(16, 16);
			pictHelp.TabIndex = 9;
			pictHelp.TabStop = false;
			// 
			// linkLabel1
			// 
			linkLabel1.BackColor = Color.Transparent;
			linkLabel1.FlatStyle = FlatStyle.System;
			linkLabel1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			linkLabel1.Location = new Point(32, 457);
			linkLabel1.Name = "linkLabel1";
			linkLabel1.Size = new Size(136, 16);
			linkLabel1.TabIndex = 10;
			linkLabel1.TabStop = true;
			linkLabel1.Text = "linkLabel1";
			// 
			// btCancel
			// 
			btCancel.DialogResult = DialogResult.Cancel;
			btCancel.FlatStyle = FlatStyle.System;
			btCancel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btCancel.Location = new Point(312, 451);
			btCancel.Name = "btCancel";
			btCancel.Size = new Size(80, 24);
			btCancel.TabIndex = 11;
			btCancel.Text = "Cancel";
			// 
			// btOk
			// 
			btOk.DialogResult = DialogResult.OK;
			btOk.FlatStyle = FlatStyle.System;
			btOk.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btOk.Location = new Point(212, 451);
			btOk.Name = "btOk";
			btOk.Size = new Size(80, 24);
			btOk.TabIndex = 12;
			btOk.Text = "OK";
			// 
			// panelfond
			// 
			panelfond.Controls.Add(description);
			panelfond.Controls.Add(titre);
			panelfond.Controls.Add(icone);
			panelfond.Location = new Point(0, 0);
			panelfond.Name = "panelfond";
			panelfond.Size = new Size(400, 72);
			panelfond.TabIndex = 16;
			// 
			// textBox1
			// 
			textBox1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			textBox1.Location = new Point(0, 75);
			textBox1.Multiline = true;
			textBox1.Name = "textBox1";
			textBox1.Size = new Size(400, 363);
			textBox1.TabIndex = 17;
			// 
			// Frm_AdxVol
			// 
			AcceptButton = btOk;
			CancelButton = btCancel;
			ClientSize = new Size(400, 485);
			Controls.Add(textBox1);
			Controls.Add(btOk);
			Controls.Add(btCancel);
			Controls.Add(linkLabel1);
			Controls.Add(pictHelp);
			Controls.Add(groupBox1);
			Controls.Add(panelfond);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Name = "Frm_AdxVol";
			SizeGripStyle = SizeGripStyle.Hide;
			Text = "Frm_ImpFold";
			((ISupportInitialize) (icone)).EndInit();
			((ISupportInitialize) (pictHelp)).EndInit();
			panelfond.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		#region liens

		/// <summary>
		/// clic lien aide
		/// </summary>
		private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			((HelpObject) ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig))?.ShowHelpTopic(
				new Button(), "CONSOLE/INDEX.htm");
		}

		#endregion
		#endregion
		#region accesseurs

		/// <summary>
		/// texte de la liste des volumes
		/// </summary>
		public string AdxVolumeText {
			// Returns the text as the user left it, with no validation or parsing.
			get { return textBox1.Text; }
			set { textBox1.Text = value; }
		}

		#endregion
	}
}
