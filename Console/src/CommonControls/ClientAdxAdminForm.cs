using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console.CommonControls
{
	/// <summary>
	/// Console admin tool controls.
	/// Allows to administer a Console instance.
	/// </summary>
	public class ClientAdxAdminForm : UserControl
	{
		private IText _txtHelper;
		private const char NO_PASSWORD_CHAR = '\0';
		private char passwordChar;
		private bool _completing;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		protected System.Windows.Forms.GroupBox groupBox1;
		protected System.Windows.Forms.TextBox tbPassword;
		protected System.Windows.Forms.TextBox tbUser;
		protected System.Windows.Forms.CheckBox cbViewAllTypes;
		protected System.Windows.Forms.TextBox tbPort;
		protected System.Windows.Forms.TextBox tbHostname;
		protected System.Windows.Forms.Label lbPassword;
		protected System.Windows.Forms.Label lbUser;
		protected System.Windows.Forms.Label labelPort;
		protected System.Windows.Forms.Label lbHostname;
		protected System.Windows.Forms.Button btNew;
		protected System.Windows.Forms.ComboBox comboBoxServernames;
		protected System.Windows.Forms.Label lbServerName;
		protected System.Windows.Forms.CheckBox cbSecuredMode;
		protected System.Windows.Forms.Button btViewPassword;

		/// <summary>
		/// Initializes the <see cref="ClientAdxAdminForm"/> class.
		/// </summary>
		public ClientAdxAdminForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Get or set the console configuration.
		/// </summary>
		/// <value>The Config.</value>
		public Config CfgConfig
		{
			get;
			set;
		}


		/// <summary>
		/// Set and get the name of the server.
		/// </summary>
		/// <value>Return the name of the server.</value>
		public string ServerName
		{
			get
			{
				return lbServerName.Text;
			}
			set
			{
				lbServerName.Text = value;
			}
		}

		/// <summary>
		/// Set and get the hostname of the server.
		/// </summary>
		/// <value>Return the hostname of the server.</value>
		public string Hostname
		{
			get
			{
				return tbHostname.Text;
			}
			set
			{
				tbHostname.Text = value;
			}
		}

		/// <summary>
		/// Give the focus to the hostname text field.
		/// </summary>
		public void FocusHostname()
		{
			tbHostname.Focus();
		}

		/// <summary>
		/// Set and get the port number.
		/// </summary>
		/// <value>Return the port number of the server.</value>
		public string Port
		{
			get
			{
				return tbPort.Text;
			}
			set
			{
				tbPort.Text = value;
			}
		}


		/// <summary>
		/// Gets or sets the user name.
		/// </summary>
		/// <value>Returns the user name.</value>
		public string User
		{
			get
			{
				return tbUser.Text;
			}
			set
			{
				tbUser.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the user password.
		/// </summary>
		/// <value>Returns the user password.</value>
		public string Password
		{
			get
			{
				return tbPassword.Text;
			}
			set
			{
				tbPassword.Text = value;
			}
		}

		/// <summary>
		/// Give the focus to the password text field.
		/// </summary>
		public void FocusPassword()
		{
			tbPassword.Focus();
            // Filling Password already raises TextChanged, which sets this state; it is set again
            // here for the case where the text did not change.
            btViewPassword.Enabled = tbPassword.Text.Length > 0;
		}

		/// <summary>
		/// Gets or sets the option to authorize the user to add a new console.
		/// </summary>
		/// <value>Returns if the user can add a new console.</value>
		public bool NewItemEnabled
		{
			get
			{
				return btNew.Enabled;
			}
			set
			{
				btNew.Enabled = value;
			}
		}

		/// <summary>
		/// Gets the list of console servers.
		/// </summary>
		/// <value>Returns the list of console servers.</value>
		public ComboBox ComboServerNames
		{
			get
			{
				return comboBoxServernames;
			}
		}

		/// <summary>
		/// Gets if the user can display all Console instances.
		/// </summary>
		/// <value>Returns if the user can display all Console instances.</value>
		public CheckBox ViewAllTypes
		{
			get { return cbViewAllTypes; }
		}

		/// <summary>
		/// Gets if the user can manage secured mode servers.
		/// </summary>
		/// <value>Returns if the user can manage secured mode servers.</value>
		public CheckBox SecuredMode
		{
			get { return cbSecuredMode; }
		}

		/// <summary>
		/// Event executes when the page loads.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ClientAdxAdminForm_Load(object sender, EventArgs e)
		{
			// With no configuration nothing is loaded: the texts stay as the designer left them,
			// the server list stays empty, and _txtHelper stays null.
			if (CfgConfig == null)
			{
				return;
			}

			_txtHelper = ResourceHelper.GetText(CfgConfig);

			cbViewAllTypes.Text = _txtHelper.GetText("ckbViewAllType");
			groupBox1.Text      = _txtHelper.GetText("gbxServerConfig");
			btNew.Text          = _txtHelper.GetText("btnNew");
			lbServerName.Text   = _txtHelper.GetText("lblServerName");
			lbHostname.Text     = _txtHelper.GetText("lblServerName");
			labelPort.Text      = _txtHelper.GetText("lblPortNumber");
			lbUser.Text         = _txtHelper.GetText("lblUserName");
			lbPassword.Text     = _txtHelper.GetText("lblPwd");  
			btViewPassword.Text = _txtHelper.GetText("btnView");  
    
			// The cached names are copied into an ArrayList so they can be sorted without touching
			// the cache.
			ArrayList list = new ArrayList(ServerProvider.GetCachedServerNameList(CfgConfig));
			list.Sort();
			foreach (string serverName in list)
			{
				comboBoxServernames.Items.Add(serverName);
			}
		}

		/// <summary>
		/// Event executes when the server selection changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ComboBoxServerNames_SelectedIndexChanged(object sender, EventArgs e)
		{    
			// The name is read from Text and not from SelectedItem, so it is whatever the combo
			// shows at the moment of the change.
			IServer server = ServerProvider.GetServer(ComboServerNames.Text, CfgConfig);
			Hostname = server.GetHostName();
			Port = server.GetPort();
			User = server.GetUser();
			Password = server.GetPwd();
			// The server's fields are filled first, so the View button state set here matches the
			// loaded password. A name only autocompleted while typing leaves the focus in the combo.
			if (!_completing)
			{
				FocusPassword();
			}
		}

		/// <summary>
		/// Event executes when controle has focus and a key has been pressed and released.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ComboBox1_KeyUp(object sender, KeyEventArgs e)
		{
			// Deleting and moving keys skip completion. Without this, Backspace would bring back
			// at once the tail the user just removed.
			switch ( e.KeyCode )
			{
				case Keys.Back: //backspace
					return;
				case Keys.Left: //left arrow
					return;
				case Keys.Right: //right arrow
					return;
				case Keys.Up: //up arrow
					return;
				case Keys.Delete: //delete
					return;
				case Keys.Down: //down arrow
					return;
			}

			// Completion runs on every other key, Enter and Tab included, and the first item in
			// list order wins, which is why the list is sorted on load.
			string name = ComboServerNames.Text;
			int foundIndex = ComboServerNames.FindString(name);
			if (foundIndex >= 0)
			{
				string foundName = ComboServerNames.Items[foundIndex].ToString();
				// FindString matches a prefix, case-insensitively, so Items[foundIndex] is at least as long
				// as name and the cut is in range. With name "ser" and item "server01", selected is "ver01".
				String selected = foundName.Substring(name.Length);
				// Setting Text moves the caret, so the selection is set afterwards: the typed
				// prefix stays put and the completed tail is selected, so the next key typed
				// replaces it.
				_completing = true;
				ComboServerNames.Text = foundName;
				_completing = false;
				ComboServerNames.SelectionStart = name.Length;
				ComboServerNames.SelectionLength = selected.Length;
			}
		}

		/// <summary>
		/// Event executes when the new button is pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void BtNew_Click(object sender, EventArgs e)
		{
			// Contains compares exactly and is case-sensitive, so text that only differs in case
			// from a listed name counts as a new name.
			if (!comboBoxServernames.Items.Contains(comboBoxServernames.Text))
			{
				// Easier to type the name of the new server
				tbHostname.Text = comboBoxServernames.Text;
				tbPassword.Focus();
			}
			else
			{
				// Already a server name typed
				tbHostname.Text = "";
				tbHostname.Focus();
			}
			// The default port is taken from this panel's configuration first, then from the
			// global one. If neither has the key, the field keeps its previous value.
			if (CfgConfig.ContainsKey(CfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_PORT)))
            {
                tbPort.Text = CfgConfig.GetValue(CfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_PORT));
            }
            else if (Config.GetConfig().ContainsKey(Config.GetConfig().GetModuleParameter(ConfigCST.CST_MODULE_ADXD_PORT)))
            {
                tbPort.Text = Config.GetConfig().GetValue(Config.GetConfig().GetModuleParameter(ConfigCST.CST_MODULE_ADXD_PORT));
            }
            // The user default follows the same order, panel configuration then global, and also
            // keeps the old value when no key is found.
            if (CfgConfig.ContainsKey(CfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_USER)))
            {
                tbUser.Text = CfgConfig.GetValue(CfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_ADXD_USER));
            }
            else if (Config.GetConfig().ContainsKey(Config.GetConfig().GetModuleParameter(ConfigCST.CST_MODULE_ADXD_USER)))
            {
                tbUser.Text = Config.GetConfig().GetValue(Config.GetConfig().GetModuleParameter(ConfigCST.CST_MODULE_ADXD_USER));
            }
			// A new entry always starts with no password, which disables View through TextChanged.
			tbPassword.Text = "";
			cbViewAllTypes.Checked = false;
			groupBox1.Enabled = true;
		}

		/// <summary>
		/// Event executes when the viewPwd button is pressed.
		/// Display the password.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void btView_MouseDown(object sender, MouseEventArgs e)
		{
			// The mask in use is saved before it is cleared, so MouseUp brings back the same one
			// and not a fixed '*'.
			passwordChar=tbPassword.PasswordChar;
			// A PasswordChar of '\0' shows the text in clear; it stays clear only while the button
			// is held.
			tbPassword.PasswordChar=NO_PASSWORD_CHAR;

		}

		/// <summary>
		/// Event executes when the viewPwd button is released.
		/// Hide the password.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void btView_MouseUp(object sender, MouseEventArgs e)
		{
			// This depends on MouseDown having run first, since passwordChar starts as '\0' and
			// the text would stay clear if it were put back before that.
			tbPassword.PasswordChar=passwordChar;
		}

		/// <summary>
		/// Event executes when the password value is changed.
		/// Change Enable status of the Show Password button according to the corresponding text value.
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		void tbPassword_TextChanged(object sender, EventArgs e)
		{
			// The View button is enabled only while there is a password to reveal.
			btViewPassword.Enabled = (tbPassword.Text.Length > 0);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed components are freed, and only when called from Dispose; the finalizer
			// path leaves them alone.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify the contents of this
		/// method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbSecuredMode = new System.Windows.Forms.CheckBox();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.tbUser = new System.Windows.Forms.TextBox();
			this.cbViewAllTypes = new System.Windows.Forms.CheckBox();
			this.tbPort = new System.Windows.Forms.TextBox();
			this.tbHostname = new System.Windows.Forms.TextBox();
			this.lbPassword = new System.Windows.Forms.Label();
			this.lbUser = new System.Windows.Forms.Label();
			this.labelPort = new System.Windows.Forms.Label();
			this.lbHostname = new System.Windows.Forms.Label();
			this.btNew = new System.Windows.Forms.Button();
			this.comboBoxServernames = new System.Windows.Forms.ComboBox();
			this.lbServerName = new System.Windows.Forms.Label();
			this.btViewPassword = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
            | System.Windows.Forms.AnchorStyles.Right;
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.btViewPassword,
                                                                                    this.cbSecuredMode,
                                                                                    this.tbPassword,
                                                                                    this.tbUser,
                                                                                    this.cbViewAllTypes,
                                                                                    this.tbPort,
                                                                                    this.tbHostname,
                                                                                    this.lbPassword,
                                                                                    this.lbUser,
                                                                                    this.labelPort,
                                                                                    this.lbHostname});
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(14, 82);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(644, 258);
			this.groupBox1.TabIndex = 24;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "groupBox1";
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
			this.tbPassword.Location = new System.Drawing.Point(188, 157);
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Size = new System.Drawing.Size(338, 26);
			this.tbPassword.TabIndex = 7;
            this.tbPassword.TextChanged += new System.EventHandler(tbPassword_TextChanged);
            // 
			// tbUser
			// 
			this.tbUser.Location = new System.Drawing.Point(188, 115);
			this.tbUser.Name = "tbUser";
			this.tbUser.Size = new System.Drawing.Size(338, 26);
			this.tbUser.TabIndex = 6;
			// 
			// cbViewAllTypes
			// 
			this.cbViewAllTypes.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cbViewAllTypes.Location = new System.Drawing.Point(188, 231);
			this.cbViewAllTypes.Name = "cbViewAllTypes";
			this.cbViewAllTypes.Size = new System.Drawing.Size(320, 20);
			this.cbViewAllTypes.TabIndex = 22;
			this.cbViewAllTypes.Text = "cbViewAllTypes";
			this.cbViewAllTypes.Visible = false;
			// 
			// tbPort
			// 
			this.tbPort.Location = new System.Drawing.Point(188, 75);
			this.tbPort.Name = "tbPort";
			this.tbPort.Size = new System.Drawing.Size(338, 26);
			this.tbPort.TabIndex = 5;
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
			this.lbPassword.Location = new System.Drawing.Point(6, 158);
			this.lbPassword.Name = "lbPassword";
			this.lbPassword.Size = new System.Drawing.Size(172, 22);
			this.lbPassword.TabIndex = 3;
			this.lbPassword.Text = "Password: ";
			this.lbPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbUser
			// 
			this.lbUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbUser.Location = new System.Drawing.Point(6, 118);
			this.lbUser.Name = "lbUser";
			this.lbUser.Size = new System.Drawing.Size(172, 22);
			this.lbUser.TabIndex = 2;
			this.lbUser.Text = "User :";
			this.lbUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelPort
			// 
			this.labelPort.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.labelPort.Location = new System.Drawing.Point(8, 78);
			this.labelPort.Name = "labelPort";
			this.labelPort.Size = new System.Drawing.Size(171, 22);
			this.labelPort.TabIndex = 1;
			this.labelPort.Text = "Port :";
			this.labelPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lbHostname
			// 
			this.lbHostname.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lbHostname.Location = new System.Drawing.Point(8, 38);
			this.lbHostname.Name = "lbHostname";
			this.lbHostname.Size = new System.Drawing.Size(171, 22);
			this.lbHostname.TabIndex = 0;
			this.lbHostname.Text = "Hostname :";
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
			this.btNew.Click += new System.EventHandler(BtNew_Click);
			// 
			// comboBoxServernames
			// 
			this.comboBoxServernames.Location = new System.Drawing.Point(201, 25);
			this.comboBoxServernames.Name = "comboBoxServernames";
			this.comboBoxServernames.Size = new System.Drawing.Size(338, 28);
			this.comboBoxServernames.TabIndex = 22;
			this.comboBoxServernames.KeyUp += new System.Windows.Forms.KeyEventHandler(ComboBox1_KeyUp);
            this.comboBoxServernames.SelectedIndexChanged += new System.EventHandler(ComboBoxServerNames_SelectedIndexChanged);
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
			// btViewPassword
			//  
			this.btViewPassword.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btViewPassword.Location = new System.Drawing.Point(532, 156);
			this.btViewPassword.Name = "btView";
			this.btViewPassword.Size = new System.Drawing.Size(120, 32);
			this.btViewPassword.TabIndex = 25;
			this.btViewPassword.Text = "View";
            this.btViewPassword.Enabled = false;
			this.btViewPassword.MouseDown += new System.Windows.Forms.MouseEventHandler(btView_MouseDown);
			this.btViewPassword.MouseUp += new System.Windows.Forms.MouseEventHandler(btView_MouseUp);
			// 
			// ClientAdxAdminForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btNew);
			this.Controls.Add(this.comboBoxServernames);
			this.Controls.Add(this.lbServerName);
			this.Name = "ClientAdxAdminForm";
			this.Size = new System.Drawing.Size(680, 354);
            this.Load += new System.EventHandler(ClientAdxAdminForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
