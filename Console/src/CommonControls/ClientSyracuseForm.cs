/*
 * Gathers a web server's address, user name and password, offering server names from a cached list
 * with autocompletion as the user types. Picking a name looks up its cached entry and copies the
 * address and credentials into the text boxes, while the New button readies the boxes for a fresh
 * entry. GetHostname and GetPort split the address text at its last colon. Texts and the name list
 * load only if CfgConfig is set when the control loads, so callers must assign it before the
 * control is shown.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console.CommonControls
{
	/// <summary>
	/// Panel for a web server's address, user and password. The server name combo is filled from
	/// the cached server list of the given Config.
	/// </summary>
	public class ClientSyracuseForm : System.Windows.Forms.UserControl
	{
		private IText _txtHelper;
		/// <summary>
		/// True only while KeyUp writes a completed name into the combo, so a SelectedIndexChanged
		/// raised by that write fills the fields but leaves focus where the user is typing.
		/// </summary>
		private bool _completing;

		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.GroupBox groupBox1;
		protected System.Windows.Forms.TextBox tbPassword;
		protected System.Windows.Forms.TextBox tbUser;
		protected System.Windows.Forms.TextBox tbHostname;
		protected System.Windows.Forms.Label lbPassword;
		protected System.Windows.Forms.Label lbUser;
		protected System.Windows.Forms.Label lbHostname;
		protected System.Windows.Forms.Button btNew;
		protected System.Windows.Forms.ComboBox comboBox1;
		protected System.Windows.Forms.Label lbServerName;
		protected System.Windows.Forms.CheckBox cbSecuredMode;
		internal System.Windows.Forms.Label labelSample;
		#region Constructors
		public ClientSyracuseForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Chains to the parameterless constructor so the controls exist first; CfgConfig is read
		/// later, by the Load handler.
		/// </summary>
		public ClientSyracuseForm(Config cfgConfig) : this()
		{
			this.CfgConfig = cfgConfig;
		}
		#endregion // Constructors

		public Config CfgConfig
		{ get; set; }

		/// <summary>
		/// Reads and writes the label beside the combo, not the combo's text. Load overwrites it
		/// with the "lblServerName" text when a Config is set.
		/// </summary>
		public string ServerName
		{
			get { return lbServerName.Text; }
			set { lbServerName.Text = value; }
		}

		public string GetHostname()
		{
			string _url = this.Hostname;

			if (!string.IsNullOrEmpty(this.Hostname))
			{
				if (this.Hostname.LastIndexOf(":") > this.Hostname.IndexOf("//"))
				{
					_url = this.Hostname.Substring(0, this.Hostname.LastIndexOf(":"));
				}
			}

			return _url;
		}

		public string GetPort()
		{
			string _url = this.Hostname;

			if (!string.IsNullOrEmpty(this.Hostname))
			{
				if (this.Hostname.LastIndexOf(":") > this.Hostname.IndexOf("//"))
				{
					_url = this.Hostname.Substring(this.Hostname.LastIndexOf(":") + 1);
				}
			}

			return _url;
		}

		public string Hostname
		{
			get { return tbHostname.Text; }
			set { tbHostname.Text = value; }
		}

		public void FocusHostname()
		{
			tbHostname.Focus();
		}

		public string User
		{
			get { return tbUser.Text; }
			set { tbUser.Text = value; }
		}

		public string Password
		{
			get { return tbPassword.Text; }
			set { tbPassword.Text = value; }
		}

		public void FocusPassword()
		{
			tbPassword.Focus();
		}

		public bool NewItemEnabled
		{
			get { return btNew.Enabled; }
			set { btNew.Enabled = value; }
		}

		/// <summary>
		/// Exposes the combo itself, so callers can read the typed name or change its items
		/// directly.
		/// </summary>
		public System.Windows.Forms.ComboBox Combo 
		{
			get 
			{
				return comboBox1; 
			}
		}

		/// <summary>
		/// The check box starts hidden in the designer, so it appears only if a caller makes it
		/// visible.
		/// </summary>
		public System.Windows.Forms.CheckBox SecuredMode 
		{
			get
			{
				return cbSecuredMode;
			}
		}

		#region Events
		private void ClientAdxAdminForm_Load(object sender, System.EventArgs e)
		{
			// Without a Config, the labels keep their designer texts and the combo stays empty.
			if (this.CfgConfig == null)
			{
				return;
			}

			_txtHelper = ResourceHelper.GetText(this.CfgConfig);

			// Control texts
			this.groupBox1.Text = _txtHelper.GetText("gbxServerConfig");
			this.btNew.Text = _txtHelper.GetText("btnNew");
			this.lbServerName.Text = _txtHelper.GetText("lblServerName");
			// The hostname label reuses the "lblServerName" text key.
			this.lbHostname.Text = _txtHelper.GetText("lblServerName");
			this.lbUser.Text = _txtHelper.GetText("lblUserName");
			this.lbPassword.Text = _txtHelper.GetText("lblPwd");

			// Copied into an ArrayList so the names can be sorted with the default culture-aware
			// string comparison before filling the combo.
			ArrayList serverNameList = new ArrayList(ServerProvider.GetCachedServerNameList(this.CfgConfig));
			serverNameList.Sort();

			foreach (string serverName in serverNameList)
			{
				comboBox1.Items.Add(serverName);
			}

			return;
		}

		private void ComboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fills address, user and password from the cached entry of the chosen name, then
			// focuses the password box, unless the name was only autocompleted while typing.
			IServer server = ServerProvider.GetServer(Combo.Text, CfgConfig);
			Hostname = server.GetHostName();
			User = server.GetUser();
			Password = server.GetPwd();

			if (!_completing)
			{
				FocusPassword();
			}
		}

		/// <summary>
		/// Autocompletes with the first item starting with the typed text. The completed tail is
		/// left selected, so typing on replaces it. Navigation and deletion keys are skipped so the
		/// user can erase the suggested part.
		/// </summary>
		private void ComboBox1_KeyUp(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Back:
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Delete:
				case Keys.Down:
					// nothing to do
					break;
				default:
					string name = Combo.Text;
					// FindString matches a prefix without regard to case. Typing "pr" with an item
					// "Prod01" sets the text to "Prod01", taking the item's casing, and selects
					// characters 2 to 5, "od01".
					int foundIndex = Combo.FindString(name);
					if (foundIndex >= 0)
					{
						string foundName = (string) Combo.Items[foundIndex];
						string selected = foundName.Substring(name.Length);
						// The flag covers only the Text write, since that is where a matching item
						// can raise SelectedIndexChanged.
						_completing = true;
						Combo.Text = foundName;
						_completing = false;
						Combo.SelectionStart = name.Length;
						Combo.SelectionLength = selected.Length;
					}
					break;
			}
		}

		private void BtNew_Click(object sender, System.EventArgs e)
		{
			// A name not yet in the list is taken as the new address. A known name clears the
			// address for fresh entry.
			if (!this.comboBox1.Items.Contains(this.comboBox1.Text))
			{
				tbHostname.Text = this.comboBox1.Text;
				tbPassword.Focus();
			}
			else
			{
				tbHostname.Text = "";
				tbHostname.Focus();
			}
			// The user name comes from this control's Config first, then from the global Config,
			// and otherwise stays as it was.
			if (this.CfgConfig != null && this.CfgConfig.ContainsKey(this.CfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_USER)))
			{
				tbUser.Text = this.CfgConfig.GetValue(this.CfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_USER));
			}
			else if (Config.GetConfig().ContainsKey(Config.GetConfig().GetModuleParameter(ConfigCST.CST_MODULE_ADXD_USER)))
			{
				tbUser.Text = Config.GetConfig().GetValue(Config.GetConfig().GetModuleParameter(ConfigCST.CST_MODULE_ADXD_USER));
			}
			// Whichever branch ran, the password is cleared and the group box is enabled for
			// input.
			tbPassword.Text = "";
			groupBox1.Enabled = true;
		}

		#endregion // Events
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Composant Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbSecuredMode = new System.Windows.Forms.CheckBox();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.tbUser = new System.Windows.Forms.TextBox();
			this.tbHostname = new System.Windows.Forms.TextBox();
			this.lbPassword = new System.Windows.Forms.Label();
			this.lbUser = new System.Windows.Forms.Label();
			this.lbHostname = new System.Windows.Forms.Label();
			this.btNew = new System.Windows.Forms.Button();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.lbServerName = new System.Windows.Forms.Label();
			this.labelSample = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.labelSample);
			this.groupBox1.Controls.Add(this.cbSecuredMode);
			this.groupBox1.Controls.Add(this.tbPassword);
			this.groupBox1.Controls.Add(this.tbUser);
			this.groupBox1.Controls.Add(this.tbHostname);
			this.groupBox1.Controls.Add(this.lbPassword);
			this.groupBox1.Controls.Add(this.lbUser);
			this.groupBox1.Controls.Add(this.lbHostname);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(14, 82);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(644, 258);
			this.groupBox1.TabIndex = 24;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Syracuse server";
			// 
			// cbSecuredMode
			// 
			this.cbSecuredMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbSecuredMode.Location = new System.Drawing.Point(188, 195);
			this.cbSecuredMode.Name = "cbSecuredMode";
			this.cbSecuredMode.Size = new System.Drawing.Size(320, 20);
			this.cbSecuredMode.TabIndex = 23;
			this.cbSecuredMode.Text = "SecuredMode";
			this.cbSecuredMode.Visible = false;
			// 
			// tbPassword
			// 
			this.tbPassword.Location = new System.Drawing.Point(188, 142);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(338, 26);
            this.tbPassword.TabIndex = 7;
			// 
			// tbUser
			// 
			this.tbUser.Location = new System.Drawing.Point(188, 100);
			this.tbUser.Name = "tbUser";
            this.tbUser.Size = new System.Drawing.Size(338, 26);
            this.tbUser.TabIndex = 6;
			// 
			// tbHostname
			// 
			this.tbHostname.Location = new System.Drawing.Point(188, 37);
			this.tbHostname.Name = "tbHostname";
            this.tbHostname.Size = new System.Drawing.Size(338, 26);
            this.tbHostname.TabIndex = 4;
			// 
			// lbPassword
			// 
			this.lbPassword.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbPassword.Location = new System.Drawing.Point(6, 143);
			this.lbPassword.Name = "lbPassword";
			this.lbPassword.Size = new System.Drawing.Size(172, 22);
			this.lbPassword.TabIndex = 3;
			this.lbPassword.Text = "Password: ";
			this.lbPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbUser
			// 
			this.lbUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbUser.Location = new System.Drawing.Point(6, 103);
			this.lbUser.Name = "lbUser";
			this.lbUser.Size = new System.Drawing.Size(172, 22);
			this.lbUser.TabIndex = 2;
			this.lbUser.Text = "User :";
			this.lbUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbHostname
			// 
			this.lbHostname.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbHostname.Location = new System.Drawing.Point(8, 38);
			this.lbHostname.Name = "lbHostname";
			this.lbHostname.Size = new System.Drawing.Size(171, 22);
			this.lbHostname.TabIndex = 0;
			this.lbHostname.Text = "Http address :";
			this.lbHostname.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btNew
			// 
			this.btNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btNew.Location = new System.Drawing.Point(546, 25);
			this.btNew.Name = "btNew";
			this.btNew.Size = new System.Drawing.Size(112, 32);
			this.btNew.TabIndex = 23;
			this.btNew.Text = "New";
			this.btNew.Click += new System.EventHandler(this.BtNew_Click);
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(201, 25);
			this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(338, 28);
            this.comboBox1.TabIndex = 22;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.ComboBox1_SelectedIndexChanged);
			this.comboBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComboBox1_KeyUp);
			// 
			// lbServerName
			// 
			this.lbServerName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbServerName.Location = new System.Drawing.Point(-4, 29);
			this.lbServerName.Name = "lbServerName";
			this.lbServerName.Size = new System.Drawing.Size(198, 25);
			this.lbServerName.TabIndex = 21;
			this.lbServerName.Text = "ServerName : ";
			this.lbServerName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelSample
			// 
			this.labelSample.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelSample.Location = new System.Drawing.Point(197, 71);
			this.labelSample.Name = "labelSample";
			this.labelSample.Size = new System.Drawing.Size(329, 22);
			this.labelSample.TabIndex = 24;
			this.labelSample.Text = "Ex: http://mySyracuse:8124";
			this.labelSample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ClientSyracuseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btNew);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.lbServerName);
			this.Name = "ClientSyracuseForm";
			this.Size = new System.Drawing.Size(680, 354);
			this.Load += new System.EventHandler(this.ClientAdxAdminForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}

}
