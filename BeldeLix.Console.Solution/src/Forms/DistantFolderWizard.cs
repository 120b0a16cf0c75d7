/*
 * A wizard dialog for moving a folder from a chosen remote solution into the solution passed to
 * the constructor. The user picks a solution, one of its folders, an optional history folder and
 * an export or import method, then sets the target folder and credentials. Steps run in the order
 * 6, 3, 4, 5, 7. _stepIndex records the frame on screen and drives the title keys and the Back and
 * Next switches. Next handlers check the current frame, store the choices in fields, and advance.
 * Reinit methods clear later choices when an earlier one changes, and the caller reads the results
 * through read-only properties once DialogResult is OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using BeldeLix.Console.Solution.Forms.Components;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.CommonControls;

namespace BeldeLix.Console.Solution.Forms
{
	/// <summary>
	/// Description résumée de DistantFolderWizard.
	/// </summary>
	public class DistantFolderWizard : AdxFrmInstallation
	{
		protected BeldeLix.Console.Solution.SolutionCtrl _solCtrl;
		/// <summary>
		/// Folder list given to the constructor: scanned there to find the parent folder, and
		/// checked at the last step for a target ID that already exists.
		/// </summary>
		protected XmlDocument _xmlCurrentFolders;
		/// <summary>
		/// Solution given to the constructor; its runtimes are used for the final credential test
		/// and SolAdxDest returns it.
		/// </summary>
		protected IAdxSolution _solAdxSolSrc;
		/// <summary>
		/// Solution picked at step 6; null until Next succeeds there, and reset to null by Back on
		/// step 6.
		/// </summary>
		protected IAdxSolution _solSelected;
		protected string _hostname;
		protected string _strHostport;
		protected string _strHostuser;
		protected string _strHostpwd;
		/// <summary>
		/// Overwritten by Case5 before step 7 is shown, and cleared by Reinit5.
		/// </summary>
		protected bool _bUseDBImp=true;
		protected string _folderName;
		protected string _strFolderHisto;
		protected string _strFolderSVG;
		protected bool _bOnlySchema;
		protected string _strSGBDUser;
		protected string _strSGBDPwd;
		/// <summary>
		/// Set in the constructor to a folder having neither a MOTH1 nor a HIST attribute; if
		/// several match, the last one in document order wins.
		/// </summary>
		protected string _strParentFolder;
		protected string _strParentFolderLang;
		/// <summary>
		/// Starts at 1 but the constructor ends by calling SetStep6, so the wizard opens on step 6;
		/// values 3 to 7 are the ones the switches handle.
		/// </summary>
		protected int _stepIndex = 1;
		/// <summary>
		/// The frames are created once and reused, so their contents survive Back and Next unless a
		/// Reinit method clears them; wizardFrame2 is the one shown at step 6.
		/// </summary>
		protected WizardFrameSolList wizardFrame2;
		protected WizardFrameFoldList wizardFrame3;
		protected WizardFrameHisto wizardFrame4;
		protected WizardFrameTypExp wizardFrame5;
		protected WizardFrameTypImp wizardFrame7;
		private System.ComponentModel.IContainer components;
		

		#region méthodes publics :
		/// <summary>
		/// Builds every frame up front, locates the parent folder and its language for the later
		/// login test, then shows the solution list.
		/// </summary>
		public DistantFolderWizard(IAdxSolution psolAdxSol, XmlDocument pxmlFolders, SolutionCtrl pSolCtrl, Config pConfig) : base(pConfig) 
		{
			_bUseDBImp = true;
			_stepIndex = 1;
			_solAdxSolSrc = psolAdxSol;
			_cfgConfig = pConfig;
			_traceHelper = _cfgConfig.MODULETRACE; 
			_txtHelper = ResourceHelper.GetText(_cfgConfig);
			_solCtrl = pSolCtrl;
			_xmlCurrentFolders = pxmlFolders;
			wizardFrame2 = new WizardFrameSolList(_solCtrl, _cfgConfig);
			wizardFrame3 = new WizardFrameFoldList(_solCtrl, _cfgConfig);
			// The history frame gets no solution or folder here; SetStep4 supplies them each time
			// it is shown.
			wizardFrame4 = new WizardFrameHisto(null, null, _solCtrl, _cfgConfig);
			wizardFrame5 = new WizardFrameTypExp(psolAdxSol, _solCtrl, _cfgConfig);
			wizardFrame7 = new WizardFrameTypImp(psolAdxSol, _solCtrl, _cfgConfig, true);

			this.Text = _txtHelper.GetText("titDistantFolder");
			this.icon.Image = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "netflds32.ico", _cfgConfig)).ToBitmap();
			_alltype = false;
			_active = false;
			_compDelegate = new GetItemComponentDelegate(_solCtrl.GetItemComponentDelegate);
			_instType = InstallationType.Component;
			
			foreach (XmlNode eltFold in _xmlCurrentFolders.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER"))
			{
				string strFolder = eltFold.Attributes["ID"].InnerText;
				
				if (eltFold.Attributes["MOTH1"] == null && eltFold.Attributes["HIST"] == null)
				{
					_strParentFolder = strFolder;
					// Takes the first entry of the semicolon-separated LANGS text, e.g. "FRA;ENG"
					// gives "FRA".
					_strParentFolderLang = eltFold.SelectSingleNode("./LANGS").InnerText.Split(';')[0];
				}
			}
			SetStep6();
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Constructeur <b>à but parfaitement interne</b>.<br/>
		/// </summary>
		public DistantFolderWizard() : base()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panelContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.icon)).BeginInit();
			this.panelBackground.SuspendLayout();
			this.SuspendLayout();
			// 
			// DistantFolderWizard
			// 
			this.ClientSize = new System.Drawing.Size(584, 402);
			this.Name = "DistantFolderWizard";
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panelContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.icon)).EndInit();
			this.panelBackground.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		
		#region Crétation des Frames :
		/// <summary>
		/// Création de la frame de transfert de dossiers.
		/// </summary>
		private void SetStep3()
		{	
			// Each SetStep method follows the same pattern: set the index first, because GetTitles
			// reads it, then swap one docked frame into panelContainer while layout is suspended.
			_stepIndex = 3;
			this.SuspendLayout();
			this.panelContainer.SuspendLayout();
			this.panelContainer.Controls.Clear();
			this.GetTitles();

			wizardFrame3.Dock = System.Windows.Forms.DockStyle.Fill;
			wizardFrame3.Size = this.panelContainer.Size;
			wizardFrame3.Invalidate(true);
			this.panelContainer.Controls.Add(wizardFrame3);
			this.panelContainer.ResumeLayout(false);
			this.btnBack.Visible = true;
			this.ResumeLayout(false);

			// The list is fetched only when no folder is selected yet, so returning to this step
			// keeps the earlier list and selection; Reinit3 resets it to the waiting state.
			if (wizardFrame3.GetSelectedFolder(true)==null) 
			{
				XmlDocument xmlFolders = _solCtrl.LoadFoldersListFromAdxAdmin(_solSelected, _cfgConfig);

				// If the admin service returns nothing, the frame keeps whatever list it already
				// shows.
				if (xmlFolders!= null) {
				
				// History folders (HIST='1') are removed so that only regular folders can be
				// picked as the source.
				foreach(XmlNode iNode in xmlFolders.SelectNodes("/INFOFOLDERS/ACTUAL/FOLDER[@HIST='1']")) 
				{
					iNode.ParentNode.RemoveChild(iNode); 
				}
				// Each folder whose ID is in this fixed set is removed so it cannot be chosen;
				// PARAM and APL are also refused as target names at step 7.
				XmlNode eltNode = xmlFolders.SelectSingleNode("//FOLDER[@ID='PAIE']");
				if (eltNode != null) 
				{ 
					eltNode.ParentNode.RemoveChild(eltNode); 
				}
				eltNode = xmlFolders.SelectSingleNode("//FOLDER[@ID='PAYE']");
				if (eltNode != null) 
				{ 
					eltNode.ParentNode.RemoveChild(eltNode); 
				}
				eltNode = xmlFolders.SelectSingleNode("//FOLDER[@ID='X3']");
				if (eltNode != null) 
				{ 
					eltNode.ParentNode.RemoveChild(eltNode); 
				}
				eltNode = xmlFolders.SelectSingleNode("//FOLDER[@ID='ABELX3']");
				if (eltNode != null) 
				{ 
					eltNode.ParentNode.RemoveChild(eltNode); 
				}
				eltNode = xmlFolders.SelectSingleNode("//FOLDER[@ID='GX']");
				if (eltNode != null) 
				{ 
					eltNode.ParentNode.RemoveChild(eltNode); 
				}
				eltNode = xmlFolders.SelectSingleNode("//FOLDER[@ID='PARAM']");
				if (eltNode != null) 
				{ 
					eltNode.ParentNode.RemoveChild(eltNode); 
				}
				eltNode = xmlFolders.SelectSingleNode("//FOLDER[@ID='APL']");
				if (eltNode != null) 
				{ 
					eltNode.ParentNode.RemoveChild(eltNode); 
				}
				wizardFrame3.LoadFolderList(xmlFolders);
			   } 
			}
			this.Update();
		}
		/// <summary>
		/// Création de la frame des paramètres de l'historique.
		/// </summary>
		private void SetStep4()
		{
			_stepIndex = 4;
			this.SuspendLayout();
			this.panelContainer.SuspendLayout();
			this.panelContainer.Controls.Clear();
			this.GetTitles();

			wizardFrame4.Dock = System.Windows.Forms.DockStyle.Fill;
			wizardFrame4.Size = this.panelContainer.Size;
			wizardFrame4.Invalidate(true);
			this.panelContainer.Controls.Add(wizardFrame4);
			this.panelContainer.ResumeLayout(false);
			this.btnBack.Visible = true;
			this.ResumeLayout(false);
			// Gives the history frame the source solution and folder chosen in the two earlier
			// steps.
			wizardFrame4.SolutionSrc = _solSelected;
			wizardFrame4.FolderSrc = wizardFrame3.GetSelectedFolder(true);
			wizardFrame4.TbLogin.Enabled=false;
			wizardFrame4.TbPassword.Enabled=false;
			
			// The folder list is fetched again from the admin service rather than reused from step
			// 3, where history folders were removed.
			XmlDocument xmlFolders = _solCtrl.LoadFoldersListFromAdxAdmin(_solSelected, _cfgConfig);
			if (xmlFolders != null)
			{
				// ORIGINE is matched as a child element, not an attribute: it finds the history
				// folder whose origin is the selected folder, pre-fills its ID and shows a
				// confirmation message.
				XmlNode eltLang = xmlFolders.SelectSingleNode("/INFOFOLDERS/ACTUAL/FOLDER[@HIST='1' and ORIGINE='"+wizardFrame3.GetSelectedFolder(true)+"']");
				if (eltLang != null)
				{ 
					wizardFrame4.TbHisto.Text = eltLang.Attributes["ID"].InnerText;
					wizardFrame4.LabelMesg.Text = _txtHelper.GetText("msgHistoFolderOk");
				}
			}
			this.Update();
		}
		/// <summary>
		/// Création de la frame des types d'import/export.
		/// </summary>
		private void SetStep5()
		{
			_stepIndex = 5;
			btnNext.Text = _txtHelper.GetText("btnNext");
			// The export frame gets the solution chosen at step 6 before it is displayed.
			wizardFrame5.AdxSolSrc = _solSelected;
			this.SuspendLayout();
			this.panelContainer.SuspendLayout();
			this.panelContainer.Controls.Clear();
			this.GetTitles();

			wizardFrame5.Dock = System.Windows.Forms.DockStyle.Fill;
			wizardFrame5.Size = this.panelContainer.Size;
			wizardFrame5.Invalidate(true);
			this.panelContainer.Controls.Add(wizardFrame5);
			this.panelContainer.ResumeLayout(false);
			this.btnBack.Visible = true;
			this.ResumeLayout(false);
			this.Update();
			
		}
		/// <summary>
		///Création de la frame de choix de la solution cible.
		/// </summary>
		private void SetStep6()
		{	
			_stepIndex = 6;
			btnNext.Text = _txtHelper.GetText("btnNext");
			this.SuspendLayout();
			this.panelContainer.SuspendLayout();
			this.panelContainer.Controls.Clear();
			this.GetTitles();
			wizardFrame2.Dock = System.Windows.Forms.DockStyle.Fill;
			wizardFrame2.Size = this.panelContainer.Size;
			wizardFrame2.Invalidate(true);
			this.panelContainer.Controls.Add(wizardFrame2);
			this.panelContainer.ResumeLayout(false);
			this.btnBack.Visible = true;
			this.ResumeLayout(false);
			this.Update();
		}
		/// <summary>
		/// Création de la frame finale.
		/// </summary>
		private void SetStep7() 
		{ 
			_stepIndex = 7;
			// The final frame is filled from the stored choices; the folder name defaults to the
			// source folder and is limited to 10 characters.
			wizardFrame7.AdxSolSrc = _solSelected;
			wizardFrame7.TbFolderName.Text = _folderName;
			wizardFrame7.TbFolderName.MaxLength=10;
			
			// With an Oracle database and database import, the rename box can only be ticked when
			// the database server and the main runtime share a server name. In every other case
			// the box starts unticked but can be ticked.
			if (_solSelected.ComponentDatabase.Type == "ORACLE" && this._bUseDBImp) 
			{
				wizardFrame7.TbFolderName.Enabled=false; 
				wizardFrame7.CbFolderNewName.Checked=false;

				if (!_solSelected.ComponentDatabase.ServerName.Equals(_solSelected.ComponentRuntimeMain.ServerName)) 
				{
					wizardFrame7.CbFolderNewName.Enabled=false;
				} 
				else 
					wizardFrame7.CbFolderNewName.Enabled=true;
			}  
			else 
			{
				wizardFrame7.TbFolderName.Enabled=false; 
				wizardFrame7.CbFolderNewName.Checked=false;
				wizardFrame7.CbFolderNewName.Enabled=true;
			} 

			this.SuspendLayout();
			this.panelContainer.SuspendLayout();
			this.panelContainer.Controls.Clear();
			this.GetTitles();
			wizardFrame7.Dock = System.Windows.Forms.DockStyle.Fill;
			wizardFrame7.Size = this.panelContainer.Size;
			wizardFrame7.Invalidate(true);
			this.panelContainer.Controls.Add(wizardFrame7);
			this.panelContainer.ResumeLayout(false);
			// Set after GetTitles, which resets the button to the Next caption; in the reverse
			// order the last step would not show OK.
			btnNext.Text = _txtHelper.GetText("btnOk");
			this.btnBack.Visible = true;
			this.ResumeLayout(false);
			this.Update();
		}
		#endregion
		#region Titres et programme des boutons:
		protected override void GetTitles()
		{
			// Resource keys are built from the step number, e.g. step 4 reads "titWFoldStep4" and
			// "msgWFoldStep4".
			this.title.Text = _txtHelper.GetText("titWFoldStep" + _stepIndex.ToString());
			this.titleDescription.Text = _txtHelper.GetText("msgWFoldStep" + _stepIndex.ToString());
			btnNext.Text = _txtHelper.GetText("btnNext");
		}
		/// <summary>
		/// Annulation à partir de l'étape du choix du dossier.
		/// </summary>
		protected void Reinit3() 
		{ 
			// Clears the stored folder and puts the folder frame back in its waiting state, so
			// SetStep3 will fetch the list again.
			_folderName = null; 
			wizardFrame3.LoadWaitFolderList();
		}
		/// <summary>
		/// Annulation à partir de l'étape du choix de l'historique.
		/// </summary>
		protected void Reinit4() 
		{ 
			_strFolderHisto = null;
			wizardFrame4.Reinitialize();
		}
		/// <summary>
		/// Annulation à partir du choix du type d'import/export
		/// </summary>
		protected void Reinit5() 
		{ 
			// Case5 always sets this flag again before step 7, so the false set here is only seen
			// through UseDBImport before that.
			_bUseDBImp=false;
			_strFolderSVG = null; 
			_bOnlySchema = false; 
			_strSGBDUser = null; 
			_strSGBDPwd = null; 
			wizardFrame5.Reinitialize();
		}
		/// <summary>
		/// Programme de retour
		/// </summary>
		protected override void ButtonBackClick(object sender, EventArgs e)
		{
			// Each case shows the frame that comes before the one currently displayed. The
			// solution list (step 6) comes first: Back there clears the chosen solution and the
			// steps after it, and stays on the list.
			switch (_stepIndex) 
			{
				case 3 : SetStep6();
					break;
				case 4 : SetStep3();
					break;
				case 5 : SetStep4();
					break;
				case 6 : _solSelected = null;
					Reinit3();
					Reinit4();
					Reinit5();
					SetStep6();
					break;
				// Back from the last step returns to step 5 with its frame and fields unchanged.
				case 7 : SetStep5();
					break;
			}
		}
		/// <summary>
		/// Programme d'avancee
		/// </summary>
		protected override void ButtonNextClick(object sender, EventArgs e)
		{
			// Each handler checks the current frame and moves to the next step only when the
			// checks pass; otherwise it shows a message and stays.
			switch (_stepIndex) 
			{
				case 6 : SelectSourceSolution();
					break;
				case 3 : SelectSourceFolderSolution();
					break;
				case 4 : SelectSVGExportName();
					break;
				case 5 : 
					Case5();
					break;
				case 7 : SelectFinalTargetFolder();
					break;
			}
		}
		/// <summary>
		/// Sélection du nom de fichier d'export SVG1000.
		/// </summary>
		private void SelectSVGExportName() {
			
			// When no history transfer is wanted, any earlier history choice is cleared before
			// moving on.
			if (!wizardFrame4.TransferHistoryFolder)
			{
				_strFolderHisto = null;
				SetStep5();
				return;
			}
			else 
			{
				// A history transfer needs a non-blank folder name; whitespace alone is refused.
				if (wizardFrame4.FolderHistory.Trim() == "") 
				{
					MessageBox.Show(_txtHelper.GetText("msgFolderChoice"),_txtHelper.GetText("titFoldChoice"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				} 
				else 
				{
					_strFolderHisto = wizardFrame4.FolderHistory;
					SetStep5();
				}
			}
		}
		/// <summary>
		/// Sélection du nom de fichier d'export SVG1000.
		/// </summary>
		private void Case5() 
		{
			if (wizardFrame5.RadioSvgFormat.Checked && wizardFrame5.FolderSVG.Trim() == "") {
				MessageBox.Show(_txtHelper.GetText("msgNeedFolder"),_txtHelper.GetText("titFoldCheck"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}		
			// The class matches any character that is not an uppercase letter, a digit, an
			// underscore or a comma, so "ABC_1" passes and "abc" is refused.
			if (wizardFrame5.RadioSvgFormat.Checked && Regex.IsMatch(wizardFrame5.FolderSVG,"[^A-Z,0-9,_]"))
			{
				MessageBox.Show(_txtHelper.GetText("titIncorrectSaisie") + " : " + wizardFrame5.FolderSVG,_txtHelper.GetText("titFoldCheck"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
            // Database import needs a non-blank login.
            if (wizardFrame5.UseDBImp && wizardFrame5.TbLogin.Trim() == "")
			{
				MessageBox.Show(_txtHelper.GetText("errIncorrectUser"),_txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			if (wizardFrame5.RadioSvgFormat.Checked)
			{
				// Both server-side checks must pass before step 7. The export check gets the
				// stored folder and history names, and the user check gets the values currently in
				// the frames.
				if (wizardFrame5.CheckSVG(_solSelected, this._folderName, this._strFolderHisto) && this.wizardFrame5.CheckSGBDUser(this._solSelected, wizardFrame3.GetSelectedFolder(true), wizardFrame4.FolderHistory)) 
				{
					_strFolderSVG = wizardFrame5.FolderSVG;
					// The export path records the SVG name and the frame's no-data flag, and turns
					// database import off.
					_bOnlySchema  = wizardFrame5.SVGNoData;
					_bUseDBImp=false;
					SetStep7();
				}
			} 
			else 
			{
				if (this.wizardFrame5.CheckSGBDUser(this._solSelected,wizardFrame3.GetSelectedFolder(true), wizardFrame4.FolderHistory)) 
				{
					_strFolderSVG = null;
					// The import path always reports schema-only and clears any SVG name.
					_bOnlySchema=true;
					_bUseDBImp=true;
					SetStep7();        
				}
			}
		}
		/// <summary>
		/// Sélection du nom de dossier cible
		/// </summary>
		private void SelectFinalTargetFolder() 
		{
			// The frame's own validation runs first; on failure the method leaves without a
			// message of its own.
			if (!wizardFrame7.IsValid())
				return;
			
			// Without a rename the target name is the source folder name.
			string strFoldNewName = _folderName;

			if (wizardFrame7.CbFolderNewName.Checked) 
			{
				strFoldNewName = wizardFrame7.TbFolderName.Text.Trim();

				string strDirHistoric = "H" + strFoldNewName;
				
				if (strDirHistoric.Length>10) 
					strDirHistoric = strDirHistoric.Substring(0,10);

				// Renaming needs a non-blank name, and the reserved IDs PARAM and APL are refused.
				if (strFoldNewName.Trim() == "") 
				{
					MessageBox.Show(_txtHelper.GetText("errFolderNameRequire"),_txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}

				if (strFoldNewName == "PARAM" || strFoldNewName == "APL") 
				{ 
					MessageBox.Show(strFoldNewName + " : " + _txtHelper.GetText("errFolderNameValid"),_txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
			}
			// Because of short-circuit evaluation the question is asked only when the target ID
			// already exists; answering No aborts and Yes continues.
			if (_xmlCurrentFolders.SelectSingleNode("/INFOFOLDERS/ACTUAL/FOLDER[@ID='"+strFoldNewName+"']") != null &&
				MessageBox.Show(_txtHelper.GetText("askFold"), _txtHelper.GetText("msgVerifParams"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			string login = wizardFrame7.TbUser;
			string password = wizardFrame7.TbPassword;
			IAdxComponent iAdxInstRuntime = GetSelectedRuntime();
			IServer currentServer = ServerProvider.GetServer(iAdxInstRuntime.ServerName, _cfgConfig);
			
			// If the server cannot be loaded, the method ends with no message and the dialog stays
			// open.
			if (_solCtrl.LoadServer(currentServer, _cfgConfig)) 
			{
				// The port comes from the chosen runtime's adxport value, so a runtime picked in
				// the last frame changes which port is tried.
				currentServer.SetPort(iAdxInstRuntime.GetStringValue("runtime.adxd.adxport"));
				// Logs into the parent folder, in its first language, with the credentials typed
				// at step 7. The connection is closed at once and serves only as a credential
				// check.
				AdxClient adxclt = new AdxClient(_strParentFolder, login, password, _strParentFolderLang, currentServer, _cfgConfig);
				
				string strConnect = adxclt.Connect();
				adxclt.Close();

				if (strConnect != AdxServer.CST_RESPONSE_OK) 
				{
					MessageBox.Show(_txtHelper.GetText("errUserOrPwdIncorrect") + Config.LocalPlatformBr + strConnect, _txtHelper.GetText("errIncorrectParam"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				} 
				else 
				{
					// Setting DialogResult closes a dialog shown modally and lets the caller read
					// the properties.
					this.DialogResult = DialogResult.OK;
				}
			}
		}

		/// <summary>
		/// Serveur est-il te tape client multi-thread ou non.
		/// </summary>
		public bool MultiThreadsMode 
		{ 
			// Always reports single-thread mode, and MaxThreads below always reports 0.
			get { return false; }
		}
		public int MaxThreads 
		{ 
			get { return 0; }
		}
		/// <summary>
		/// Renvoie le runtime sélectionné sur la cible du déplacement
		/// </summary>
		/// <returns></returns>
		public IAdxComponent GetSelectedRuntime() 
		{ 
			// Falls back to the constructor solution's main runtime. The frame's choice is used
			// only when that solution has a non-empty runtime list and the frame returns a
			// runtime.
			IAdxComponent iAdxRuntime = _solAdxSolSrc.ComponentRuntimeMain;
			if (_solAdxSolSrc.ComponentRuntimeMains != null && _solAdxSolSrc.ComponentRuntimeMains.Count > 0 && wizardFrame7.GetDestSelectedRuntime() != null)
			{
				iAdxRuntime = wizardFrame7.GetDestSelectedRuntime(); 
			}
			return iAdxRuntime;
		}
		/// <summary>
		/// Choix du dossier source à transférer.
		/// </summary>
		private void SelectSourceFolderSolution() { 

			// A null result means nothing is selected in the folder frame.
			string strFolderName = wizardFrame3.GetSelectedFolder(true);
			
			if (strFolderName != null) 
			{
				// Picking a different folder clears the history and export choices made for the
				// previous one; picking the same folder keeps them.
				if (wizardFrame3.GetSelectedFolder(true) != _folderName) 
				{		
					Reinit4();
					Reinit5();
				}

				_folderName = wizardFrame3.GetSelectedFolder(true);
				SetStep4();
			} else {
				MessageBox.Show(_txtHelper.GetText("msgFolderChoice"),_txtHelper.GetText("titFoldChoice"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		/// <summary>
		/// Choix de la solution source à partir de laquelle on va effectuer le dépacement
		/// </summary>
		private void SelectSourceSolution() {
			//choix solution source
			if (wizardFrame2.SelectedSol!=null)
			{
				// Solutions are compared by Name, and picking the same solution as the one given
				// to the constructor is refused.
				if (wizardFrame2.SelectedSol.Name != _solAdxSolSrc.Name){
					// Verification selection 2 fois la même solution 
					if (_solSelected != null 
						&& (_solSelected.Name != wizardFrame2.SelectedSol.Name)) {
						Reinit3();
						Reinit4();
						Reinit5();
					}
					_solSelected = wizardFrame2.SelectedSol;

					// _solSelected is already stored, so if loading fails the wizard stays on step
					// 6 holding the new choice.
					if (_solCtrl.LoadSolution(_solSelected)) 
					{
						SetStep3();
					}
				}
				else
				{
					MessageBox.Show(_txtHelper.GetText("errSolChoice1"),_txtHelper.GetText("titSolChoice"));
					return;
				}
			}
			else 
			{
				MessageBox.Show(_txtHelper.GetText("errSolChoice2"),_txtHelper.GetText("titSolChoice"));
				return;
			}
		}
		#endregion
		
		#region propriétés :
		/// <summary>
		/// Returns the solution picked at step 6, while SolAdxDest returns the one given to the
		/// constructor.
		/// </summary>
		public IAdxSolution SolAdxSrc 
		{ 
			get { return _solSelected; }
		}
		public IAdxSolution SolAdxDest 
		{ 
			get { return _solAdxSolSrc; }
		}
		public string FolderSrc 
		{ 
			get { return _folderName; }
		}
		public string FolderDest
		{
			get 
			{ 
				// With the rename box ticked it returns the text box content as it stands;
				// otherwise it returns the source folder name.
				if (!wizardFrame7.CbFolderNewName.Checked) {
				return this.FolderSrc; } else 
					return wizardFrame7.TbFolderName.Text;
			}
		}
		public string FolderHistoSrc 
		{ 
			get { return _strFolderHisto; }
		}
		public string FolderSVG 
		{ 
			get { return _strFolderSVG; }
		}
		/// <summary>
		/// True for every database import, and for an SVG export only when the frame's no-data
		/// option was set.
		/// </summary>
		public bool SVGNodata 
		{ 
			get { return _bOnlySchema; }
		}
		public bool UseDBImport 
		{ 
			get { return _bUseDBImp; }
		}
		public string SizeData 
		{ 
			get { return wizardFrame7.TbSizeData; }
		}
		public string SizeIndex 
		{ 
			get { return wizardFrame7.TbSizeIndex; }
		}
		public string UseSqlFileGroup 
		{ 
			get 
			{ 
				// Gives "2" when the file-group box is ticked and "1" otherwise.
				return wizardFrame7.CbUseGroup ? "2" : "1"; 
			}
		}

		/// <summary>
		/// Same credentials as the ones tested by SelectFinalTargetFolder.
		/// </summary>
		public string AdxUser 
		{ 
			get { return wizardFrame7.TbUser; }
		}
		public string AdxPwd 
		{ 
			get { return wizardFrame7.TbPassword; }
		}
		public string ReferenceFolder 
		{ 
			get { return wizardFrame7.CbDosRef; }
		}
		public string StrDosCop 
		{ 
			get { return wizardFrame7.CbCopyFolder; }
		}
		#endregion

		#region méthodes protected :
		protected override bool CheckAdxAdmin() 
		{
			// Host, port and user are required, but an empty password is accepted.
			if (string.IsNullOrEmpty(clientAdxAdmin.Hostname) || string.IsNullOrEmpty(clientAdxAdmin.Port) || string.IsNullOrEmpty(clientAdxAdmin.User)) {
				MessageBox.Show(_txtHelper.GetText("msgLoginrequired"), _txtHelper.GetText("errConnectEchec"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}

			// Connects to the admin service to test the entered settings, records the reported
			// platform, and closes the connection whether or not the connection succeeded.
			ISadFsq babServer = ClientBuilder.NewSadfsq(clientAdxAdmin.Hostname, clientAdxAdmin.Port, clientAdxAdmin.User, clientAdxAdmin.Password, _cfgConfig);
			string strConnect = ((IFSServer)babServer).Connect();
			_currentPlatform = ((IServer)babServer).Platform;

			((IAdxServer)babServer).Close();

			if (strConnect != AdxServer.CST_RESPONSE_OK) 
			{
				ShowConnectionError(strConnect);
				return false;
			}

			// The hostname is replaced only after a successful connection, using the name the
			// server reports.
			clientAdxAdmin.Hostname = ((IServer)babServer).GetHostName();

			return true;
		}
		#endregion
	}
}
