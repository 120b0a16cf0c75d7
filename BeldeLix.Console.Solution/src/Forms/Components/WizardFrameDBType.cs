/*
 * Implements one page of a setup wizard, as a WinForms frame on WizardFrameBase, that collects the
 * target database server's settings: server name, database type, server platform, DBMS version,
 * DBMS install path, ODBC tools path, database file path and elastic pool name. The constructor
 * localizes the labels and fills the database-type list, adding the Azure elastic pool entry only
 * for recent runtimes. It then runs InitOSVersCbsFromDbType, which runs again on each change of
 * database type. That method refills the platform list, then hands off to one per-type method that
 * fills the version list and enables or shows the panels that type needs. Entering a field shows
 * its help text in the read-only message box. Read-only properties expose the entered values to
 * the wizard, with the platform and version given as each item's Const rather than its displayed
 * label.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Resources.Configuration;

#endregion

namespace BeldeLix.Console.Solution.Forms.Components
{
    // La classe WizardFrameDBType sert en fait à gérer tout ce qui concerne le "serveur SQL" visé par le site
    public class WizardFrameDBType : WizardFrameBase
    {
        private readonly string _strAppVers;
        private readonly IAdxComponent _applicationComponent;
        private readonly IAdxComponent _runtimeComponent;
        private TextBox tbODBCTools;
        private Label labelTools;
        private ToolTip toolTip;
        private LinkLabel llFindODBCToolsPath;
        private readonly string _strAppOS;
        private Panel panelODBCTools;
        private TextBox tbUserMessage;
        private Panel panelDbmsInstallPath;
        private Panel panelDatabaseFilePath;
        private Panel panelElasticPoolName;
        private TextBox tbElasticPoolName;
        private Label labelElasticPool;
        private TextBox tbErrorMessage;
        /// <summary>
        /// Runtime version parsed in the constructor; it stays null with the designer constructor,
        /// and every comparison on it uses ?. so a null reads as false.
        /// </summary>
        private Version runtimeVersion;
        private System.ComponentModel.IContainer components;
        private Label lbDatabaseSvrName;
        private TextBox tbServer;
        private Label lbDatabaseType;
        private Label lbPlatformType;
        private ComboBox cbTypeDB;
        private ComboBox cbTypeOS;
        private Label labelSQLInstallPath;
        private Label lblDatabaseFilesPath;
        private Label lblDatabaseVersion;
        private ComboBox cbDBVer;
        private TextBox tbSGBD;
        private TextBox tbDatabase;

        /// <summary>
        /// The runtime component decides whether the elastic pool type is offered and whether UNIX
        /// is preselected; the application component supplies the server name used by the ODBC
        /// tools search.
        /// </summary>
        public WizardFrameDBType(
            IAdxComponent applicationComponent,
            IAdxComponent compRuntimeMain,
            string pstrAppliOs,
            SolutionCtrl psolutionCtrl,
            Config pConfig)
            : base(psolutionCtrl, pConfig)
        {
            _applicationComponent = applicationComponent;
            _runtimeComponent = compRuntimeMain;
            _strAppVers = applicationComponent.Version;
            _strAppOS = pstrAppliOs;

            InitializeComponent();

            // The trace helper comes from the config module and receives the exceptions caught in
            // FindODBCToolsPath_LinkClicked.
            _traceHelper = pConfig.MODULETRACE;

            lbDatabaseSvrName.Text = this._txtHelper.GetText("lblDatabaseSvrName");
            lbDatabaseType.Text = this._txtHelper.GetText("lblDatabaseType");
            lbPlatformType.Text = this._txtHelper.GetText("lblPlatformType");
            labelSQLInstallPath.Text = this._txtHelper.GetText("lblDatabaseHomePath");
            lblDatabaseFilesPath.Text = this._txtHelper.GetText("lblDatabaseFilesPath");
            lblDatabaseVersion.Text = this._txtHelper.GetText("lblDatabaseVersion");
            labelTools.Text = this._txtHelper.GetText("lbODBCToolsPath");



            tbUserMessage.Text = string.Empty;
            tbErrorMessage.Text = string.Empty;

            cbTypeDB.Items.AddRange(new object[] { "ORACLE", "SQLServer" });

            runtimeVersion = ParseHelper.ExtractVersion(_runtimeComponent.Version);
            // Compares major versions only, so any runtime whose major is at least Runtime95's
            // major gets the third database type.
            if (runtimeVersion?.Major >= SolutionHelper.Runtime95.Major)
            {
                cbTypeDB.Items.Add("ElasticPools on Azure");
            }

            // Oracle is the first item, so the page opens on Oracle, which matches the type passed
            // to the next call.
            cbTypeDB.SelectedIndex = 0;

            InitOSVersCbsFromDbType("ORACLE");

            if (_runtimeComponent.GetStringValue("component.runtime.platform") == "UNIX")
            {
                PreselectCbTypeOS("UNIX");
            }
        }

        /// <summary>
        /// Used only by the designer; it builds the controls but leaves the lists empty and both
        /// components null.
        /// </summary>
        public WizardFrameDBType()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container owns the tooltip, so disposing it releases that too.
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Panel1 comes from WizardFrameBase. panelElasticPoolName and panelDbmsInstallPath sit at
        /// almost the same spot, so the per-type init methods swap them by toggling Visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbDatabaseSvrName = new Label();
            this.tbServer = new TextBox();
            this.lbDatabaseType = new Label();
            this.lbPlatformType = new Label();
            this.cbTypeDB = new ComboBox();
            this.cbTypeOS = new ComboBox();
            this.labelSQLInstallPath = new Label();
            this.lblDatabaseFilesPath = new Label();
            this.lblDatabaseVersion = new Label();
            this.cbDBVer = new ComboBox();
            this.tbSGBD = new TextBox();
            this.tbDatabase = new TextBox();
            this.tbODBCTools = new TextBox();
            this.labelTools = new Label();
            this.toolTip = new ToolTip(this.components);
            this.llFindODBCToolsPath = new LinkLabel();
            this.panelODBCTools = new Panel();
            this.panelElasticPoolName = new Panel();
            this.tbElasticPoolName = new TextBox();
            this.labelElasticPool = new Label();
            this.tbUserMessage = new TextBox();
            this.tbErrorMessage = new TextBox();
            this.panelDbmsInstallPath = new Panel();
            this.panelDatabaseFilePath = new Panel();
            this.panel1.SuspendLayout();
            this.panelODBCTools.SuspendLayout();
            this.panelElasticPoolName.SuspendLayout();
            this.panelDbmsInstallPath.SuspendLayout();
            this.panelDatabaseFilePath.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelElasticPoolName);
            this.panel1.Controls.Add(this.panelDatabaseFilePath);
            this.panel1.Controls.Add(this.panelDbmsInstallPath);
            this.panel1.Controls.Add(this.tbErrorMessage);
            this.panel1.Controls.Add(this.tbUserMessage);
            this.panel1.Controls.Add(this.panelODBCTools);
            this.panel1.Controls.Add(this.cbDBVer);
            this.panel1.Controls.Add(this.lblDatabaseVersion);
            this.panel1.Controls.Add(this.cbTypeOS);
            this.panel1.Controls.Add(this.cbTypeDB);
            this.panel1.Controls.Add(this.lbPlatformType);
            this.panel1.Controls.Add(this.lbDatabaseType);
            this.panel1.Controls.Add(this.tbServer);
            this.panel1.Controls.Add(this.lbDatabaseSvrName);
            this.panel1.Size = new Size(550, 315);
            // 
            // lbDatabaseSvrName
            // 
            this.lbDatabaseSvrName.FlatStyle = FlatStyle.System;
            this.lbDatabaseSvrName.Location = new Point(16, 16);
            this.lbDatabaseSvrName.Name = "lbDatabaseSvrName";
            this.lbDatabaseSvrName.Size = new Size(199, 18);
            this.lbDatabaseSvrName.TabIndex = 0;
            this.lbDatabaseSvrName.Text = "DatabaseSvrName :";
            // 
            // tbServer
            // 
            this.tbServer.Location = new Point(223, 16);
            this.tbServer.Name = "tbServer";
            this.tbServer.Size = new Size(283, 26);
            this.tbServer.TabIndex = 1;
            this.tbServer.Enter += new EventHandler(this.TbServer_Enter);
            // 
            // lbDatabaseType
            // 
            this.lbDatabaseType.FlatStyle = FlatStyle.System;
            this.lbDatabaseType.Location = new Point(16, 41);
            this.lbDatabaseType.Name = "lbDatabaseType";
            this.lbDatabaseType.Size = new Size(199, 18);
            this.lbDatabaseType.TabIndex = 2;
            this.lbDatabaseType.Text = "Type of database :";
            // 
            // lbPlatformType
            // 
            this.lbPlatformType.FlatStyle = FlatStyle.System;
            this.lbPlatformType.Location = new Point(16, 69);
            this.lbPlatformType.Name = "lbPlatformType";
            this.lbPlatformType.Size = new Size(199, 18);
            this.lbPlatformType.TabIndex = 4;
            this.lbPlatformType.Text = "Type de platforme :";
            // 
            // cbTypeDB
            // 
            this.cbTypeDB.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTypeDB.Location = new Point(223, 40);
            this.cbTypeDB.Name = "cbTypeDB";
            this.cbTypeDB.Size = new Size(283, 28);
            this.cbTypeDB.TabIndex = 3;
            this.cbTypeDB.SelectedIndexChanged += new EventHandler(this.CbTypeDBSelectedIndexChanged);
            // 
            // cbTypeOS
            // 
            this.cbTypeOS.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTypeOS.Enabled = false;
            this.cbTypeOS.Location = new Point(223, 64);
            this.cbTypeOS.Name = "cbTypeOS";
            this.cbTypeOS.Size = new Size(283, 28);
            this.cbTypeOS.TabIndex = 5;
            // 
            // labelSQLInstallPath
            // 
            this.labelSQLInstallPath.FlatStyle = FlatStyle.System;
            this.labelSQLInstallPath.Location = new Point(0, 6);
            this.labelSQLInstallPath.Name = "labelSQLInstallPath";
            this.labelSQLInstallPath.Size = new Size(199, 22);
            this.labelSQLInstallPath.TabIndex = 8;
            this.labelSQLInstallPath.Text = "SGBD Installation path :";
            // 
            // lblDatabaseFilesPath
            // 
            this.lblDatabaseFilesPath.FlatStyle = FlatStyle.System;
            this.lblDatabaseFilesPath.Location = new Point(1, 5);
            this.lblDatabaseFilesPath.Name = "lblDatabaseFilesPath";
            this.lblDatabaseFilesPath.Size = new Size(199, 18);
            this.lblDatabaseFilesPath.TabIndex = 11;
            this.lblDatabaseFilesPath.Text = "Database file path :";
            // 
            // lblDatabaseVersion
            // 
            this.lblDatabaseVersion.FlatStyle = FlatStyle.System;
            this.lblDatabaseVersion.Location = new Point(16, 91);
            this.lblDatabaseVersion.Name = "lblDatabaseVersion";
            this.lblDatabaseVersion.Size = new Size(199, 18);
            this.lblDatabaseVersion.TabIndex = 6;
            this.lblDatabaseVersion.Text = "Version du SGBD :";
            // 
            // cbDBVer
            // 
            this.cbDBVer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDBVer.Enabled = false;
            this.cbDBVer.Location = new Point(223, 90);
            this.cbDBVer.Name = "cbDBVer";
            this.cbDBVer.Size = new Size(283, 28);
            this.cbDBVer.TabIndex = 7;
            // 
            // tbSGBD
            // 
            this.tbSGBD.Location = new Point(207, 3);
            this.tbSGBD.Name = "tbSGBD";
            this.tbSGBD.Size = new Size(283, 26);
            this.tbSGBD.TabIndex = 9;
            this.tbSGBD.TextChanged += new EventHandler(this.TbSGBD_TextChanged);
            this.tbSGBD.Enter += new EventHandler(this.SGBD_Enter);
            // 
            // tbDatabase
            // 
            this.tbDatabase.Location = new Point(207, 1);
            this.tbDatabase.Name = "tbDatabase";
            this.tbDatabase.Size = new Size(283, 26);
            this.tbDatabase.TabIndex = 12;
            this.tbDatabase.Enter += new EventHandler(this.TbDatabase_Enter);
            // 
            // tbODBCTools
            // 
            this.tbODBCTools.Location = new Point(207, 2);
            this.tbODBCTools.Name = "tbODBCTools";
            this.tbODBCTools.Size = new Size(283, 26);
            this.tbODBCTools.TabIndex = 1;
            this.tbODBCTools.Enter += new EventHandler(this.TbODBCTools_Enter);
            // 
            // labelTools
            // 
            this.labelTools.FlatStyle = FlatStyle.System;
            this.labelTools.Location = new Point(0, 5);
            this.labelTools.Name = "labelTools";
            this.labelTools.Size = new Size(199, 18);
            this.labelTools.TabIndex = 0;
            this.labelTools.Text = "ODBC tools path (SqlServer) :";
            this.toolTip.SetToolTip(this.labelTools, "Directory containing tools SqlCmd.exe, Osql.exe, bcp.exe in recent SQL versions\r\nex: C:\\Program Files\\Microsoft SQL Server\\Client SDK\\ODBC\\130\\Tools\\bin\r\n");
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // llFindODBCToolsPath
            // 
            this.llFindODBCToolsPath.AutoSize = true;
            this.llFindODBCToolsPath.Location = new Point(497, 5);
            this.llFindODBCToolsPath.Name = "llFindODBCToolsPath";
            this.llFindODBCToolsPath.Size = new Size(40, 20);
            this.llFindODBCToolsPath.TabIndex = 2;
            this.llFindODBCToolsPath.TabStop = true;
            this.llFindODBCToolsPath.Text = "Find";
            this.llFindODBCToolsPath.LinkClicked += new LinkLabelLinkClickedEventHandler(this.FindODBCToolsPath_LinkClicked);
            // 
            // panelODBCTools
            // 
            this.panelODBCTools.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelODBCTools.Controls.Add(this.tbODBCTools);
            this.panelODBCTools.Controls.Add(this.labelTools);
            this.panelODBCTools.Controls.Add(this.llFindODBCToolsPath);
            this.panelODBCTools.Location = new Point(16, 141);
            this.panelODBCTools.Name = "panelODBCTools";
            this.panelODBCTools.Size = new Size(534, 29);
            this.panelODBCTools.TabIndex = 9;
            // 
            // panelElasticPoolName
            // 
            this.panelElasticPoolName.Controls.Add(this.tbElasticPoolName);
            this.panelElasticPoolName.Controls.Add(this.labelElasticPool);
            this.panelElasticPoolName.Location = new Point(16, 111);
            this.panelElasticPoolName.Name = "panelElasticPoolName";
            this.panelElasticPoolName.Size = new Size(531, 31);
            this.panelElasticPoolName.TabIndex = 8;
            this.panelElasticPoolName.Visible = false;
            // 
            // tbElasticPoolName
            // 
            this.tbElasticPoolName.Location = new Point(207, 3);
            this.tbElasticPoolName.Name = "tbElasticPoolName";
            this.tbElasticPoolName.Size = new Size(283, 26);
            this.tbElasticPoolName.TabIndex = 0;
            this.tbElasticPoolName.Enter += new EventHandler(this.TbElasticPoolName_Enter);
            // 
            // labelElasticPool
            // 
            this.labelElasticPool.FlatStyle = FlatStyle.System;
            this.labelElasticPool.Location = new Point(0, 6);
            this.labelElasticPool.Name = "labelElasticPool";
            this.labelElasticPool.Size = new Size(199, 18);
            this.labelElasticPool.TabIndex = 8;
            this.labelElasticPool.Text = "ElasticPool name :";
            // 
            // tbUserMessage
            // 
            this.tbUserMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbUserMessage.BorderStyle = BorderStyle.None;
            this.tbUserMessage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tbUserMessage.Location = new Point(16, 201);
            this.tbUserMessage.Multiline = true;
            this.tbUserMessage.Name = "tbUserMessage";
            this.tbUserMessage.ReadOnly = true;
            this.tbUserMessage.ScrollBars = ScrollBars.Vertical;
            this.tbUserMessage.Size = new Size(520, 88);
            this.tbUserMessage.TabIndex = 11;
            this.tbUserMessage.Text = "Explanations, ...";
            // 
            // tbErrorMessage
            // 
            this.tbErrorMessage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbErrorMessage.BorderStyle = BorderStyle.None;
            this.tbErrorMessage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.tbErrorMessage.ForeColor = Color.FromArgb(192, 0, 0);
            this.tbErrorMessage.Location = new Point(16, 291);
            this.tbErrorMessage.Multiline = true;
            this.tbErrorMessage.Name = "tbErrorMessage";
            this.tbErrorMessage.ReadOnly = true;
            this.tbErrorMessage.Size = new Size(513, 21);
            this.tbErrorMessage.TabIndex = 12;
            this.tbErrorMessage.Text = "Error message ...";
            // 
            // panelDbmsInstallPath
            // 
            this.panelDbmsInstallPath.Controls.Add(this.tbSGBD);
            this.panelDbmsInstallPath.Controls.Add(this.labelSQLInstallPath);
            this.panelDbmsInstallPath.Location = new Point(16, 112);
            this.panelDbmsInstallPath.Name = "panelDbmsInstallPath";
            this.panelDbmsInstallPath.Size = new Size(531, 31);
            this.panelDbmsInstallPath.TabIndex = 15;
            // 
            // panelDatabaseFilePath
            // 
            this.panelDatabaseFilePath.Controls.Add(this.tbDatabase);
            this.panelDatabaseFilePath.Controls.Add(this.lblDatabaseFilesPath);
            this.panelDatabaseFilePath.Location = new Point(16, 171);
            this.panelDatabaseFilePath.Name = "panelDatabaseFilePath";
            this.panelDatabaseFilePath.Size = new Size(492, 31);
            this.panelDatabaseFilePath.TabIndex = 10;
            // 
            // WizardFrameDBType
            // 
            this.Name = "WizardFrameDBType";
            this.Size = new Size(550, 315);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelODBCTools.ResumeLayout(false);
            this.panelODBCTools.PerformLayout();
            this.panelElasticPoolName.ResumeLayout(false);
            this.panelElasticPoolName.PerformLayout();
            this.panelDbmsInstallPath.ResumeLayout(false);
            this.panelDbmsInstallPath.PerformLayout();
            this.panelDatabaseFilePath.ResumeLayout(false);
            this.panelDatabaseFilePath.PerformLayout();
            this.ResumeLayout(false);
        }

        #region Accesseurs sur les données du formulaire

        //Fonctions publiques, utilisée pour accesseurs aux champs via du code externe
        //Attention ces fonctions sont assez dangeureuse, car il n'y a PAS de control de type

        /// <summary>
        /// Attention, methode simpliste (pas d'appel à Locator)
        /// </summary>
        public string TbServer
        {
            // Returns the typed server name, with every space removed for SQL Server and Azure
            // pool types, e.g. " srv 01 " becomes "srv01"; Oracle names are returned as typed.
            get
            {
                string server = tbServer.Text;

                // Upper-casing makes the list item "SQLServer" compare as "SQLSERVER".
                string dbtype = this.cbTypeDB.Text.ToUpper();
                if (dbtype == "ELASTICPOOLS ON AZURE" || dbtype == "ElasticPools on Azure" || dbtype == "AZUREPOOL" ||  dbtype == "SQLSERVER")
                {
                    // Some 'human error' risk is supported
                    server = server.Trim().Replace(" ", "");
                }

                return server;
            }
        }

        public string CbTypeDB
        {
            get { return this.cbTypeDB.Text; }
        }

        public string CbTypeOS
        {
            get
            {
                // Returns the Const of the selected platform item, not its displayed label; with
                // nothing selected SelectedItem is null and this throws.
                return ((ComboItemLabel)this.cbTypeOS.SelectedItem).Const;
            }
        }

        /// <summary>
        /// Selects the first platform item whose Const equals OSType exactly; if none matches the
        /// current selection is kept.
        /// </summary>
        private void PreselectCbTypeOS(string OSType)
        {
            // Preselect something if none is selected
            int i = 0;
            foreach (object obj in this.cbTypeOS.Items)
            {
                ComboItemLabel item = obj as ComboItemLabel;
                if (item?.Const == OSType)
                {
                    this.cbTypeOS.SelectedItem = item;
                    this.cbTypeOS.SelectedIndex = i;
                    this.cbTypeOS.Refresh();
                    return;
                }

                i++;
            }
        }

        public string TbSGBDHome
        {
            get { return tbSGBD.Text; }
        }

        /// <summary>
        /// ODBC Tools path (for SQL Server)
        /// </summary>
        public string ODBCToolsPath
        {
            get { return tbODBCTools.Text; }
        }

        public string TbDatabasePath
        {
            get { return tbDatabase.Text; }
        }



        /// <summary>
        /// Trims surrounding whitespace and every trailing slash or backslash, e.g. " C:\\Data\\ "
        /// gives "C:\\Data"; null stays null.
        /// </summary>
        public string TrimPath(string path)
        {
            return path?.Trim()?.TrimEnd('/', '\\');
        }


        public string ElasticPoolName
        {
            get { return tbElasticPoolName.Text; }
        }


        public string CbDBVer
        {
            get
            {
                // Same rule as CbTypeOS: the selected version's Const, such as "19c" or "2019",
                // and an exception when no version is selected.
                return ((ComboItemLabel)this.cbDBVer.SelectedItem).Const;
            }
        }

        #endregion
        /// <summary>
        /// Parses the selected version Const, keeps only its major number and lets
        /// RequirementHelper map that to the internal SQL version.
        /// </summary>
        public Version GetDbInternalVersion()
        {
            return RequirementHelper
                .GetInternalSQLVersion(ParseHelper.ExtractVersion(CbDBVer).Major);
        }

        // Initialise la liste des OS disponibles sur le serveur en fonction du type de bases de données
        public void InitOSVersCbsFromDbType(string pstrType)
        {
            // BeginUpdate and EndUpdate keep the list from redrawing while it is cleared and
            // refilled.
            this.cbTypeOS.BeginUpdate();
            this.cbTypeOS.Items.Clear();

            this.cbTypeOS.Items.AddRange(new object[] {
                new ComboItemLabel(ConfigCST.CST_WIN64, "Microsoft Windows x64"),
                new ComboItemLabel(ConfigCST.CST_UNIX, "Linux / Unix")
            });
            cbTypeOS.Enabled = true;
            // Windows is the default platform; the next check switches to UNIX when the runtime
            // component reports a UNIX platform.
            cbTypeOS.SelectedIndex = 0;

            if (_runtimeComponent.GetStringValue("component.runtime.platform") == "UNIX")
            {
                PreselectCbTypeOS("UNIX");
            }

            this.cbTypeOS.EndUpdate();

            // The database-type list only offers "ORACLE", "SQLServer" and the Azure pool label,
            // so "SQLServer" reaches the default branch; the PostgreSQL branch is reached only by
            // callers passing that name.
            switch (pstrType)
            {
                case "PostgreSQL":
                case "POSTGRESQL":
                    InitPostgreSQL();
                break;

                case "ELASTICPOOLS ON AZURE":
                case "ElasticPools on Azure":
                case "AZUREPOOL":
                    InitElasticPoolsOnAzure();
                break;

                case "ORACLE":
                    InitOracle();
                break;

                default:
                    InitSqlServer();
                break;
            }

            // Selects the newest version, i.e. the last item: index 3 ("19c") for Oracle, index 5
            // ("2022") for SQL Server, index 0 for the Azure pool. The PostgreSQL list is empty,
            // so nothing is selected there.
            if (cbDBVer.Items?.Count > 0)
                cbDBVer.SelectedIndex = cbDBVer.Items?.Count == 0 ? 0 : cbDBVer.Items.Count - 1;

            // Closes the BeginUpdate that the Oracle, Azure pool and SQL Server init methods open
            // on the version list.
            cbDBVer.EndUpdate();
        }


        /// <summary>
        /// Oracle needs both the DBMS install path and the database file path; the ODBC tools and
        /// pool name panels are disabled.
        /// </summary>
        private void InitOracle()
        {
            cbDBVer.BeginUpdate();
            cbDBVer.Items.Clear();
            cbDBVer.Items.AddRange(new object[] {
                    new ComboItemLabel("11g", "11gR2"),
                    new ComboItemLabel("12c", "12cR1"),
                    new ComboItemLabel("12cR2", "12cR2"),
                    new ComboItemLabel("19c", "19c")
                });
            cbDBVer.Enabled = true;
            panelDbmsInstallPath.Enabled = true;
            panelDbmsInstallPath.Visible = true;
            panelODBCTools.Enabled = false;
            panelDatabaseFilePath.Enabled = true;
            panelDatabaseFilePath.Refresh();
            panelElasticPoolName.Enabled = false;
            panelElasticPoolName.Visible = false;
            panelElasticPoolName.Refresh();
        }

        /// <summary>
        /// An Azure pool has one fixed version entry, so the list is disabled. The install path
        /// panel is hidden so the pool name panel shows in its place, and the ODBC tools path stays
        /// enabled.
        /// </summary>
        private void InitElasticPoolsOnAzure()
        {
            cbDBVer.BeginUpdate();
            cbDBVer.Items.Clear();
            cbDBVer.Items.AddRange(new object[] {
                    new ComboItemLabel("12", "AZUREPOOL")
                });
            cbDBVer.Enabled = false;
            panelDbmsInstallPath.Enabled = false;
            panelDbmsInstallPath.Visible = false;
            panelODBCTools.Enabled = true;
            panelDatabaseFilePath.Enabled = false;
            panelDatabaseFilePath.Refresh();
            panelElasticPoolName.Enabled = true;
            panelElasticPoolName.Visible = true;
            panelElasticPoolName.Refresh();
        }

        /// <summary>
        /// Refills the platform list and selects index 0, which overrides the UNIX preselection
        /// made just before in InitOSVersCbsFromDbType. The version list is left empty and
        /// disabled, and panel visibility is left unchanged.
        /// </summary>
        private void InitPostgreSQL()
        {
            cbTypeOS.BeginUpdate();
            cbTypeOS.Items.Clear();
            cbTypeOS.Items.AddRange(new object[] {
                    new ComboItemLabel(ConfigCST.CST_WIN64, "Microsoft Windows x64"),
                    new ComboItemLabel(ConfigCST.CST_UNIX, "Linux / Unix")
                });
            cbTypeOS.Enabled = true;
            cbTypeOS.SelectedIndex = 0;
            cbTypeOS.EndUpdate();
            cbDBVer.Items.Clear();
            cbDBVer.Enabled = false;
            panelODBCTools.Enabled = false;
        }

        private void InitSqlServer()
        {
            // Runtimes newer than Runtime91 only disable the install path panel and leave its
            // Visible state as it was; older runtimes, or an unknown runtime version, enable and
            // show it.
            if (runtimeVersion?.Major > SolutionHelper.Runtime91.Major)
            {
                panelDbmsInstallPath.Enabled = false;
            }
            else
            {
                panelDbmsInstallPath.Enabled = true;
                panelDbmsInstallPath.Visible = true;
            }
            cbDBVer.BeginUpdate();
            cbDBVer.Items.Clear();
            cbDBVer.Items.AddRange(new object[] {
                    new ComboItemLabel("2012", "MS SQL Server 2012"),
                    new ComboItemLabel("2014", "MS SQL Server 2014"),
                    new ComboItemLabel("2016", "MS SQL Server 2016"),
                    new ComboItemLabel("2017", "MS SQL Server 2017"),
                    new ComboItemLabel("2019", "MS SQL Server 2019"),
                    new ComboItemLabel("2022", "MS SQL Server 2022")
                });
            cbDBVer.Enabled = true;
            panelODBCTools.Enabled = true;
            panelDatabaseFilePath.Enabled = true;
            panelElasticPoolName.Enabled = false;
            panelElasticPoolName.Visible = false;

        }

        /// <summary>
        /// List item that shows Label through ToString while keeping Const as the value the page's
        /// properties return.
        /// </summary>
        internal class ComboItemLabel
        {
            public ComboItemLabel(string plateformConst, string plateformLabel)
            {
                Const = plateformConst;
                Label = plateformLabel;
            }

            /// <summary>
            /// For items whose stored value is also fit to display.
            /// </summary>
            public ComboItemLabel(string plateformConst)
            {
                Const = plateformConst;
                Label = plateformConst;
            }

            public string Label { get; }

            public string Const { get; }

            public override string ToString()
            {
                return Label;
            }
        }


        // Défenit ce qui se passe lorsque l'index de la combobox type base de données change
        private void CbTypeDBSelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes the displayed text, which InitOSVersCbsFromDbType matches against its case
            // labels.
            InitOSVersCbsFromDbType(cbTypeDB.Text);
        }

        // HYP : ODBC tool path is ussually preset and user defined.
        // THis event hook let user asks to find it instead of defining it by she/him self
        void FindODBCToolsPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Searches on the application component's server name, not on the name typed in
            // tbServer, and does nothing when that name or the selected version is empty.
            if (!string.IsNullOrEmpty(CbDBVer) && !string.IsNullOrEmpty(_applicationComponent.ServerName))
            {
                try
                {
                    var sqlCmdDir = TryFindODBCTools(_applicationComponent.ServerName);
                    if (!string.IsNullOrEmpty(sqlCmdDir))
                    {
                        tbODBCTools.Text = sqlCmdDir;
                        tbErrorMessage.Text = string.Empty;
                    }
                    else
                    {
                        tbErrorMessage.Text = "'sqlcmd' has not been found on server '" + _applicationComponent.ServerName + "'.";
                    }
                }
                catch (Exception ex)
                {
                    // A failed search is only traced; the path and error boxes are left as they
                    // were.
                    _traceHelper.Error(ex.Message);
                }
            }
        }

        private string TryFindODBCTools(string serverName)
        {
            // Resolves the server's client object first, then asks the solution controller for
            // candidate ODBC tool directories, keeping the first one or null when there are none.
            var cmdDirs = _solutionCtrl.GetODBCToolsDirectory(_solutionCtrl.GetClientSadFsq(serverName));
            return cmdDirs?.FirstOrDefault();
        }


        // Affiche les information sur le serveur SQL lors du click sur en entrée sur les champs du formulaire
        private void TbServer_Enter(object sender, EventArgs e)
        {
            // Compares the displayed text as is, so the list item "ElasticPools on Azure" selects
            // the pool-specific help.
            var dbType = cbTypeDB.Text;
            if (dbType == "ELASTICPOOLS ON AZURE" || dbType == "ElasticPools on Azure" || dbType == "AZUREPOOL")
            {
                ShowTooltip(_txtHelper.GetText("tbElasticPoolServerName_tooltip"));
            }
            else
            {
                ShowTooltip(_txtHelper.GetText("tbDatabaseServer_tooltip"));
            }
        }
        // Affiche les information sur le serveur SQL lors du click sur en entrée sur les champs du formulaire
        private void SGBD_Enter(object sender, EventArgs e)
        {
            ShowTooltip(_txtHelper.GetText("tbDbmsInstallationPath_tooltip"));
        }
        private void TbODBCTools_Enter(object sender, EventArgs e)
        {
            ShowTooltip(_txtHelper.GetText("tbDatabaseOdbcTools_tooltip"));
        }

        private void TbDatabase_Enter(object sender, EventArgs e)
        {
            ShowTooltip(_txtHelper.GetText("tbDatabase_tooltip"));
        }
        private void TbElasticPoolName_Enter(object sender, EventArgs e)
        {
            ShowTooltip(_txtHelper.GetText("tbElasticPoolName_tooltip"));
        }

        private void ShowTooltip(string message)
        {
            // The emptiness test uses the untrimmed message, so a whitespace-only message gives
            // empty text on the Info background.
            tbUserMessage.Text = message?.Trim();
            if (!string.IsNullOrEmpty(message))
            {
                tbUserMessage.BackColor = SystemColors.Info;
            }
            else
            {
                tbUserMessage.BackColor = SystemColors.Control;
            }
            tbUserMessage.Refresh();
        }

        private void TbSGBD_TextChanged(object sender, EventArgs e)
        {
            var text = tbSGBD.Text?.Trim();
            // Flags a Unix-style path beginning with "/" while a Windows platform is shown.
            // Nothing here clears the warning; it stays until other code overwrites the error box.
            if (!string.IsNullOrEmpty(text) && text.StartsWith("/")
                && cbTypeOS.Text.StartsWith("Microsoft", StringComparison.InvariantCultureIgnoreCase))
            {
                tbErrorMessage.Text = "Are you sure your platform is Microsoft Windows and not Linux ?";
            }
        }
    }
}
