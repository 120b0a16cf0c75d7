/*
 * Shows a dialog that asks the user to pick one entry from a list of strings and returns the
 * choice as a 1-based number. The two-argument constructor builds the controls, loads the icons,
 * background and localized texts through ResourceHelper with the given config, fills a drop-down
 * list and preselects its last entry. The help link loads a help resource and opens a topic in it.
 * OK and Cancel set the dialog result, and the caller reads the chosen position with GetValue.
 */
#region using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;
using BeldeLix.Console.Traces;

#endregion

namespace BeldeLix.Console.Solution.Forms {
	/// <summary>
	/// affichage d'un choix de base de données
	/// </summary>
	public class Frm_AskDatabase : Form {
		#region declarations

		/// <summary>
		/// Used for text lookup, for every image and icon load, and later by the help link handler
		/// to find the help resource.
		/// </summary>
		private readonly Config _cfgConfig;
		private readonly ITrace _traceHelper;
		private readonly IText _txtHelper;

		/// <summary>
		/// Never assigned by InitializeComponent, so Dispose always sees null here.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Uses the DropDownList style, so the user can only pick one of the given strings and
		/// cannot type free text.
		/// </summary>
		private ComboBox comboBox1;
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
		public Frm_AskDatabase() {
			// When this constructor is used alone, no config or texts are set, the placeholder
			// texts stay, and the help link has no handler.
			InitializeComponent();
		}

		/// <summary>
		/// constructeur
		/// </summary>
		public Frm_AskDatabase(string[] pstrlstLang, Config pConfig) : this() {
			// The this() call has already created the controls used below.
			_cfgConfig = pConfig;
			// A null config throws here.
			_traceHelper = _cfgConfig.MODULETRACE;
			_txtHelper = ResourceHelper.GetText(_cfgConfig);
			Icon = (Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "sageenterprise.ico", _cfgConfig);

			panelfond.BackgroundImage = (Image) ResourceHelper.GetResource(ResourceTypes.IMAGE, "dialog_background.png", _cfgConfig);
			// The resource must be an Icon: another type fails the cast, and null fails on
			// ToBitmap.
			icone.Image = ((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "dbconfig32.ico", _cfgConfig)).ToBitmap();
			pictHelp.Image = ((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig)).ToBitmap();
			icone.BackColor = Color.Transparent;

			// The same text key fills both the window caption and the banner title.
			Text = _txtHelper.GetText("titDatabaseAsk");
			titre.Text = _txtHelper.GetText("titDatabaseAsk");
			titre.BackColor = Color.Transparent;

			description.Text = _txtHelper.GetText("lblDatabaseAsk");
			description.BackColor = Color.Transparent;

			linkLabel1.Text = _txtHelper.GetText("mnuInfAide");
			// Only this constructor attaches the help handler.
			linkLabel1.LinkClicked += LinkHelp_LinkClicked;
			// InitializeComponent sets the DialogResult of both buttons, so either one closes a
			// dialog opened with ShowDialog and reports OK or Cancel.
			btOk.Text = _txtHelper.GetText("btnOk");
			btCancel.Text = _txtHelper.GetText("btnCancel");

			// A null array throws here. An empty one leaves the list empty.
			comboBox1.Items.AddRange(pstrlstLang);
			// Selects the last item by default. With no items the index is -1, meaning no
			// selection.
			comboBox1.SelectedIndex = comboBox1.Items.Count - 1;
		}

		#endregion
		#region methodes

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// components is never assigned, so it stays null. Child controls are disposed by
			// base.Dispose.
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
			comboBox1 = new ComboBox();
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
			groupBox1.Location = new Point(0, 150);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(400, 3);
			groupBox1.TabIndex = 8;
			groupBox1.TabStop = false;
			// 
			// pictHelp
			// 
			pictHelp.Location = new Point(8, 175);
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
			linkLabel1.Location = new Point(32, 175);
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
			btCancel.Location = new Point(303, 175);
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
			btOk.Location = new Point(212, 175);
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
			// comboBox1
			// 
			comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBox1.Location = new Point(16, 95);
			comboBox1.Name = "comboBox1";
			comboBox1.Size = new Size(360, 21);
			comboBox1.TabIndex = 17;
			// 
			// Frm_AskDatabase
			// 
			AcceptButton = btOk;
			CancelButton = btCancel;
			ClientSize = new Size(400, 217);
			Controls.Add(comboBox1);
			Controls.Add(btOk);
			Controls.Add(btCancel);
			Controls.Add(linkLabel1);
			Controls.Add(pictHelp);
			Controls.Add(groupBox1);
			Controls.Add(panelfond);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Name = "Frm_AskDatabase";
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Frm_ImpFold";
			((ISupportInitialize) (icone)).EndInit();
			((ISupportInitialize) (pictHelp)).EndInit();
			panelfond.ResumeLayout(false);
			ResumeLayout(false);
		}

		#region liens

		/// <summary>
		/// clic lien aide
		/// </summary>
		private void LinkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			((HelpObject) ResourceHelper.GetResource(ResourceTypes.HELP, "ADX_Help_Install.chm", _cfgConfig))?.ShowHelpTopic(
				new Button(), "CONSOLE/INDEX.htm");
		}

		#endregion
		#endregion
		#region accesseurs

		/// <summary>
		/// valeur sélectionnée dans la combo (index + 1)
		/// </summary>
		public int GetValue() {
			// Gives a 1-based position. With 3 items and the last one selected, index 2 gives 3.
			// With no selection it gives 0.
			return comboBox1.SelectedIndex + 1;
		}

		#endregion
	}
}
