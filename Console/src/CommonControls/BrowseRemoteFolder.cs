/*
 * Lets the user pick a folder on a remote server by browsing a listing fetched through
 * AdxBuildTreeviewHelper. The constructor stores the solution, config, helper, starting path and
 * runtime, and Load then fills the texts and draws the first listing when the platform allows it.
 * Each navigation, whether a double-click or text entered in the location box, calls
 * ReadAndDrawRemoteDrive, which fetches the listing again and rebuilds the tree. SelectedPath
 * follows the navigation, and the caller reads it after the dialog closes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console.CommonControls
{
	public class BrowseRemoteFolder : Form

	{
		private IAdxSolution _solution;
		private Config _cfgConfig;
		private IText _txtHelper;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TreeView treeViewFileSystem;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.ComboBox cbLocation;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TextBox tbExplanation;
		private System.Windows.Forms.TextBox lbRuntimeJson;
		public string SelectedPath { get; private set; }

		private string BrowsedPath { get; set; }

		private SolutionHelper SolHelper { get; set; }

		private IAdxComponent SelectedRuntime { get; set; }

		#region Constructors

		public BrowseRemoteFolder()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Chains to this() so the controls exist before the fields are set. Load dereferences
		/// SolHelper and _solution, so the dialog must be built through this constructor.
		/// </summary>
		public BrowseRemoteFolder(IAdxSolution solution, Config cfgConfig, SolutionHelper solutionHelper, string fullPath, string browsedPath, IAdxComponent selectedRuntime) : this()
		{
			_solution = solution;
			_cfgConfig = cfgConfig;
			SolHelper = solutionHelper;
			SelectedPath = fullPath;
			BrowsedPath = browsedPath;
			SelectedRuntime = selectedRuntime;
		}
		private void BrowseRemoteFolder_Load(object sender, System.EventArgs e)
		{
			// Separator used only for the configuration path shown in lbRuntimeJson. For example,
			// a runtime path "/opt/rt" on Linux gives "/opt/rt//cfg//configRuntime.json".
			String _slash = SolHelper.IsLinuxRuntimePlatform() ? "//" : "\\";

			// Uses the selected runtime's server for the title and falls back to the solution
			// application's server when no runtime is given.
			this.Text = SelectedRuntime != null ? SelectedRuntime.ServerName : _solution.ComponentApplication.ServerName;
			this.imageList1.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "folder32.ico", _cfgConfig));

			this.treeViewFileSystem.ImageList = this.imageList1;

			this.cbLocation.Text = SelectedPath;

			_txtHelper = ResourceHelper.GetText(_cfgConfig);
			this.labelLocation.Text = _txtHelper.GetText("lblLocation");

			this.tbExplanation.Text = _txtHelper.GetText("lblLocationExplanation");
			this.lbRuntimeJson.Text = _txtHelper.GetText("lblRuntimeJsonDesc",
						 															SelectedRuntime.GetStringValue("component.runtime.path") + _slash + "cfg" + _slash + "configRuntime.json",
																					SelectedRuntime.ServerName);

			// The tree is filled on Windows runtimes, or on Linux runtimes that pass
			// RuntimeSuperiorOrEqualsToR095. Otherwise it is hidden and the form is shrunk by 100
			// pixels, which leaves only the location box and the texts.
			if (SolHelper.IsWinRuntimePlatform() || (SolHelper.IsLinuxRuntimePlatform() && SolHelper.RuntimeSuperiorOrEqualsToR095()))
			{
				// Passes false so the location box keeps the SelectedPath set above instead of the
				// source returned by the helper.
				this.ReadAndDrawRemoteDrive(BrowsedPath, false, SelectedRuntime);
			}
			else
			{
				this.treeViewFileSystem.Visible = false;
				Size newSize = new Size(this.Size.Width, this.Size.Height - 100);
				this.Size = newSize;
			}
		}

		#endregion // Constructors

		#region standard methods
		/// <summary>
		/// Creates a new helper on every call, so each navigation step fetches the listing from the
		/// server again.
		/// </summary>
		private void ReadAndDrawRemoteDrive(String currentFolder, bool refreshLocation, IAdxComponent selectedRuntime)
		{
			AdxBuildTreeviewHelper _helper = new AdxBuildTreeviewHelper(_solution, selectedRuntime, _cfgConfig);

			JsonDrivesTreeview.Root _driveContent = _helper.ReadRemoteDrives(currentFolder);

			this.RedrawTreeView(_driveContent, refreshLocation);
		}

		private void RedrawTreeView(JsonDrivesTreeview.Root driveContent, bool refreshLocation)
		{
			// A null listing returns before Nodes.Clear, so the previous tree and location stay on
			// screen.
			if (driveContent == null)
			{
				return;
			}

			this.treeViewFileSystem.Nodes.Clear();

			if (refreshLocation == true)
			{
				 this.cbLocation.Text = driveContent.source;
			}

			foreach (JsonDrivesTreeview.Drive drive in driveContent.drives)
			{
				this.cbLocation.Items.Add(drive.root);

				// Matches drives on the first two characters of the source path. For example,
				// "C:\Temp" gives "C:". A shorter source, such as "/", is used whole.
				if (drive.root.StartsWith(driveContent.source.Substring(0, Math.Min(2, driveContent.source.Length))))
				{
					this.cbLocation.SelectedValue = drive.description;
				}
			}

			// The parent entry is tagged with a string, not a Content, so the double-click handler
			// sends it to its ".." branch.
			TreeNode node = new TreeNode
										{
											Text = "..",
											Tag = "..",
											SelectedImageIndex = 0,
										    ImageIndex = (int)SolutionImageType.Folder
										};
			this.treeViewFileSystem.Nodes.Add(node);

			foreach (JsonDrivesTreeview.Content content in driveContent.content)
			{
				// Each folder is tagged with its Content so that both the double-click and OK
				// handlers can read fullname from it.
				TreeNode nodeDir = new TreeNode
										{
											Text = content.name, 
											Tag = content,
											SelectedImageIndex = (int)SolutionImageType.Folder,
										    ImageIndex = (int)SolutionImageType.Folder
										};

				this.treeViewFileSystem.Nodes.Add(nodeDir);
			}
		}
		#endregion // standard methods

		private void TreeView1_DoubleClick(object sender, System.EventArgs e)
		{
			TreeNode node = this.treeViewFileSystem.SelectedNode;
			if (node == null)
			{
				return;
			}
			// Yields null for the ".." node because its tag is a string.
			JsonDrivesTreeview.Content content = node.Tag as JsonDrivesTreeview.Content;

			if (content != null)
			{
				SelectedPath = content.fullname;

				this.ReadAndDrawRemoteDrive(SelectedPath, true, SelectedRuntime);
			}
			else
			if (node.Text == "..")
			{
				// Linux paths drop their last "/" segment, so "/home/user" becomes "/home".
				// "/home" stays unchanged because its last slash is at index 0.
				if (SolHelper.IsLinuxRuntimePlatform())
				{
					if (SelectedPath.LastIndexOf("/") > 0)
					{
						SelectedPath = SelectedPath.Substring(0, SelectedPath.LastIndexOf("/"));
					}
				}
				else
				{
					// GetParent turns "C:\Temp" into "C:\". At a root it returns null, so the path
					// is kept.
					SelectedPath = System.IO.Directory.GetParent(SelectedPath)?.FullName ?? SelectedPath;
				}

				this.ReadAndDrawRemoteDrive(SelectedPath, true, SelectedRuntime);
			}
		}

		private void CbLocation_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void CbLocation_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Runs when focus leaves the location box and treats the typed text as the new folder.
		/// </summary>
		private void CbLocation_Validated(object sender, EventArgs e)
		{
			string _currentFolder = this.cbLocation.Text;

			// Removes a trailing backslash except on a drive root. "C:\Temp\" becomes "C:\Temp",
			// while "C:\" is kept.
			if (_currentFolder.EndsWith("\\") && _currentFolder.Length > 3)
			{
				_currentFolder = _currentFolder.Substring(0, _currentFolder.Length - 1);
			}
			SelectedPath = _currentFolder;

			this.ReadAndDrawRemoteDrive(_currentFolder, true, SelectedRuntime);
		}

		private void BtCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// A selected folder node overrides SelectedPath. Otherwise the last navigated or typed
		/// path is returned.
		/// </summary>
		private void BtOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			if (treeViewFileSystem.SelectedNode != null
				&& treeViewFileSystem.SelectedNode.Tag != null)
			{
				JsonDrivesTreeview.Content content = treeViewFileSystem.SelectedNode.Tag as JsonDrivesTreeview.Content;

				if (content != null )
				{
					SelectedPath = content.fullname;
				}
			}
			Close();
		}

		/// <summary>
		/// Disposing components also releases imageList1, which was created with that container.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Forms
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.treeViewFileSystem = new System.Windows.Forms.TreeView();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.labelLocation = new System.Windows.Forms.Label();
			this.cbLocation = new System.Windows.Forms.ComboBox();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tbExplanation = new System.Windows.Forms.TextBox();
			this.lbRuntimeJson = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// treeViewFileSystem
			// 
			this.treeViewFileSystem.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.treeViewFileSystem.Location = new System.Drawing.Point(12, 60);
			this.treeViewFileSystem.Name = "treeViewFileSystem";
			this.treeViewFileSystem.Size = new System.Drawing.Size(575, 300);
			this.treeViewFileSystem.TabIndex = 0;
			this.treeViewFileSystem.DoubleClick += new System.EventHandler(this.TreeView1_DoubleClick);
			// 
			// btOK
			// 
			this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btOK.Location = new System.Drawing.Point(343, 430);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(120, 37);
			this.btOK.TabIndex = 3;
			this.btOK.Text = "OK";
			this.btOK.UseVisualStyleBackColor = true;
			this.btOK.Click += new System.EventHandler(this.BtOK_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(469, 430);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(120, 37);
			this.btCancel.TabIndex = 4;
			this.btCancel.Text = "Cancel";
			this.btCancel.UseVisualStyleBackColor = true;
			this.btCancel.Click += new System.EventHandler(this.BtCancel_Click);
			// 
			// labelLocation
			// 
			this.labelLocation.Location = new System.Drawing.Point(16, 22);
			this.labelLocation.Name = "labelLocation";
			this.labelLocation.Size = new System.Drawing.Size(146, 25);
			this.labelLocation.TabIndex = 6;
			this.labelLocation.Text = "Location : ";
			this.labelLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbLocation
			// 
			this.cbLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbLocation.FormattingEnabled = true;
			this.cbLocation.Location = new System.Drawing.Point(168, 20);
			this.cbLocation.Name = "cbLocation";
			this.cbLocation.Size = new System.Drawing.Size(419, 28);
			this.cbLocation.TabIndex = 5;
			this.cbLocation.SelectedIndexChanged += new System.EventHandler(this.CbLocation_SelectedIndexChanged);
			this.cbLocation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CbLocation_KeyDown);
			this.cbLocation.Validated += new System.EventHandler(this.CbLocation_Validated);
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// tbExplanation
			// 
			this.tbExplanation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbExplanation.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbExplanation.Location = new System.Drawing.Point(12, 85);
			this.tbExplanation.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.tbExplanation.Multiline = true;
			this.tbExplanation.Name = "tbExplanation";
			this.tbExplanation.ReadOnly = true;
			this.tbExplanation.Size = new System.Drawing.Size(577, 63);
			this.tbExplanation.TabIndex = 7;
			// 
			// lbRuntimeJson
			// 
			this.lbRuntimeJson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbRuntimeJson.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lbRuntimeJson.Location = new System.Drawing.Point(16, 366);
			this.lbRuntimeJson.Multiline = true;
			this.lbRuntimeJson.Name = "lbRuntimeJson";
			this.lbRuntimeJson.ReadOnly = true;
			this.lbRuntimeJson.Size = new System.Drawing.Size(573, 61);
			this.lbRuntimeJson.TabIndex = 8;
			this.lbRuntimeJson.Text = "Please make sure that the file \'runtime\\cfg\\configRuntime.json\' contains the path" +
    " to the location file with writable rights.";
			// 
			// BrowseRemoteFolder
			// 
			this.AcceptButton = this.btOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(598, 478);
			this.Controls.Add(this.lbRuntimeJson);
			this.Controls.Add(this.treeViewFileSystem);
			this.Controls.Add(this.tbExplanation);
			this.Controls.Add(this.labelLocation);
			this.Controls.Add(this.cbLocation);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "BrowseRemoteFolder";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Server";
			this.Load += new System.EventHandler(this.BrowseRemoteFolder_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
