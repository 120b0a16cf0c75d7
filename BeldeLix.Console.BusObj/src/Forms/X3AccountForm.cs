/*
 * Shows a login dialog for a chosen folder on a given server and checks the typed account by
 * opening a real connection. The constructor reuses the base account form, hides its admin, server
 * and port controls and fills in localized texts, with "Admin" as the default user. Clicking OK
 * builds an AdxClient from the folder, language and server given to the constructor plus the typed
 * credentials, and turns the text returned by Connect into an error box or a success state. On
 * success the dialog closes with OK, and callers read the accepted credentials through UserX3 and
 * PassX3.
 */
#region Using directives
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Threading;
	
	using log4net;
	//
	using BeldeLix.Console.Resources;
	using BeldeLix.Console.Comm;
	using BeldeLix.Console.Comm.Client;
	using BeldeLix.Console.Resources.Configuration;
	using BeldeLix.Console.CommonControls;
#endregion
namespace BeldeLix.Console.BusObj.Forms
{
	/// <summary>
	/// This class contains login frm after choose x3 server in panel.
	/// </summary>
	public class X3AccountForm : AdxAccountForm
	{
		/// <summary>
		/// Folder and language passed on to AdxClient when OK is clicked; they are set once in the
		/// constructor.
		/// </summary>
		protected string _strFolder;
		protected string _strLang;

		/// <summary>
		/// The main constructor of the form.
		/// </summary>
		public X3AccountForm(IServer pServeur,string pstrFolder,string pstrLang, Config pConfig) : base(pServeur, pConfig)  {
			this._strFolder=pstrFolder;
			this._strLang=pstrLang;
			this.SuspendLayout();
			this.adminLabel.Visible=false;
			this.serverLabel.Visible=false;
			this.portTextBox.Visible=false;			
			this.Text=_txtHelper.GetText("titX3Login");
			this.titleLabel.Text=_txtHelper.GetText("lblX3Login");
			this.accountlabel.Text=_txtHelper.GetText("lblObdelixUser");
			this.pwdLabel.Text=_txtHelper.GetText("lblPwd");
			this.btOk.Text=_txtHelper.GetText("btnOk");
			this.btCancel.Text=_txtHelper.GetText("btnCancel");
			this.resultLabel.Text="";
			// Pre-fills the user name, so OK is enabled with only a password typed.
			this.userTextBox.Text="Admin";
			this.pwdTextBox.Text="";
			this.panel1.BackgroundImage=(Image)ResourceHelper.GetResource(ResourceTypes.IMAGE,"account.png", _cfgConfig);
			this.resultLabel.ImageAlign=ContentAlignment.TopLeft;
			this.resultLabel.TextAlign=ContentAlignment.TopCenter;
			this.serverLabel.BackColor=Color.Transparent;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Handler of the click on OK button.
		/// Try to connect to the X3 folder with the given account.
		/// </summary>
		protected override void BtOk_Click(object sender, System.EventArgs e) {
			// An empty user name never reaches the connection attempt and only shows the "user
			// required" message.
			if (userTextBox.Text!="") {
				string ret;
				Cursor.Current=Cursors.WaitCursor;
				try {
					// The client is disposed as soon as Connect returns, so this only tests the
					// credentials and keeps no session open.
					using (AdxClient cnx=new AdxClient(this._strFolder, userTextBox.Text, pwdTextBox.Text, this._strLang, base.AdxServer, this._cfgConfig)) {
						ret=cnx.Connect();
					}
				}
				catch (Exception exp) {
					this._cfgConfig.MODULETRACE.Error(exp);
					// A thrown exception is turned into a prefixed error string, so it goes
					// through the same error display as a failed Connect and ends in the default
					// case, which shows the message text.
					ret=CommCST.CST_ERR_MESSAGE_PREFIX + "UNKNOW" + " - " + exp.Message;
				}
				Cursor.Current=Cursors.Arrow;
				// Only a result starting with the error prefix counts as failure; any other
				// returned text is taken as a successful connection.
				if (ret.StartsWith(CommCST.CST_ERR_MESSAGE_PREFIX)) {
					this.resultLabel.Image=((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,@"error16.ico", this._cfgConfig)).ToBitmap();
					this.resultLabel.Text=_txtHelper.GetText("errConnectEchec");
					// The cases compare the whole returned string with each code; a code with
					// extra text after it falls to the default branch.
					switch(ret)
					{
						case "ERR_CANT_OPEN_SERVER":
						case "ERR_CANT_OPEN":
						{
							MessageBox.Show(_txtHelper.GetText("errCantOpenServer"), _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						}
						case "ERR_CANT_OPEN_SOCKET":
						{
							MessageBox.Show(_txtHelper.GetText("errCantOpenSocket"), _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						}
						case "ERR_CANT_LAUNCH":
						{
							MessageBox.Show(_txtHelper.GetText("errUserOrPwdIncorrect"), _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						}
						default:
						{
							MessageBox.Show(_txtHelper.GetText("errUnknow")+" : "+ret, _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							break;
						}
					}
				}
				else {
					this.resultLabel.Image=((Icon)ResourceHelper.GetResource(ResourceTypes.ICON,@"check16.ico", this._cfgConfig)).ToBitmap();
					this.resultLabel.Text=_txtHelper.GetText("msgTitConnectOk");
					// Leaves the success state shown for half a second before DialogResult OK
					// closes the modal dialog.
					Thread.Sleep(500);
					this.DialogResult=DialogResult.OK;
				}
			}
			else {
				MessageBox.Show(_txtHelper.GetText("errX3UserRequire"), _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Read after the dialog closes to get the account that was accepted.
		/// </summary>
		public virtual string UserX3{
			get{
				return this.userTextBox.Text;
			}
		}

		public virtual string PassX3{
			get{
				return this.pwdTextBox.Text;
			}
		}
	}
}
