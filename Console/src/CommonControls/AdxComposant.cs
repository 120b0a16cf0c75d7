/*
 * Displays the parameters of one component, held in a caller's XmlDocument under an XPath prefix,
 * as a list with an optional category tree, a status button and a help panel, and writes edits
 * back into that document. Init must run first to load the configuration, texts and icons.
 * LoadComponentFromXml then stores the document, parses the requirements, sets the status from the
 * .installstatus parameter, rebuilds the tree and calls RefreshDisplay. RefreshDisplay rebuilds
 * every row from the XML, filtering by the hidden, expert, locked and initialisation flags, by the
 * chosen category, and by the lock and expert modes that the toolbar toggles. Editing and copying
 * both go through GetSelectedItem, which checks the lock image, raises BeforeValueChanged, adds
 * context elements with PrepareParams and asks the datatype delegate; an accepted edit writes
 * value_current and changed, then raises ValueChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using log4net;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console.CommonControls
{
    /// <summary>
    /// Settings panel for one component description document. Parameters are read from and written
    /// back into the XmlDocument passed to LoadComponentFromXml, under the given XPath prefix.
    /// </summary>
    public class AdxComposant : UserControl
    {
        #region "Member variables"

        /// <summary>
        /// Assigned only by Init; the constructors that take a Config ignore it, so language
        /// lookups, icons and status texts need Init to have run first.
        /// </summary>
        private Config _cfgConfig;
        /// <summary>
        /// Created from the configuration in Init. SetStatusCombo, the column headers and
        /// AddInitialValueColumn read their localised texts from it, so it stays null until Init.
        /// </summary>
        private IText _txtHelper;
        /// <summary>
        /// The document passed to LoadComponentFromXml. Edits, SetValue and PrepareParams write
        /// straight into it, and every refresh reads it again, so the caller's document holds the
        /// edited values.
        /// </summary>
        private XmlDocument _xmlComponent;
        /// <summary>
        /// True shows the category tree and lists rows by category; false hides the tree and lists
        /// only parameters without expert=true. Set by Init and toggled by ShowCats.
        /// </summary>
        private bool _bexpertmode;
        /// <summary>
        /// True keeps locked or uninitialised rows in the list, greyed and carrying the lock image;
        /// false leaves them out. Set by Init and toggled by ShowLocks.
        /// </summary>
        private bool _blockedmode = true;
        /// <summary>
        /// Id of the tree category whose parameters are listed in expert mode; a row matches when
        /// its id begins with this value followed by a dot.
        /// </summary>
        private string _strCurrentCategory = "";
        /// <summary>
        /// Placed before every XPath query, so a prefix of /setup makes parameters come from
        /// /setup/params/param and categories from /setup/categories.
        /// </summary>
        private string _strXmlPrefix = "";
        /// <summary>
        /// Supplied through Init and called in GetSelectedItem; while it is null no row can be
        /// edited or copied.
        /// </summary>
        private GetDatatypeDelegate _getDatatypeDelegateMethod;
        /// <summary>
        /// Written only by SetStatusCombo. IDLE switches RefreshDisplay to the initbyconsole and
        /// initbyinstall rules instead of the locked flag.
        /// </summary>
        private CAdxComponentStatus _componentstatus = CAdxComponentStatus.UNKNOW;
        /// <summary>
        /// Side in pixels of the bitmap that the Icon setter draws into.
        /// </summary>
        private const int BITMAP_SIZE = 16;
        /// <summary>
        /// When true, selecting a row forces the help panel open. The info button and the close
        /// icon both set it back to false.
        /// </summary>
        private bool _helpAutoMode;
        /// <summary>
        /// Set by the first Init, so the toolbar is moved and widened only once per control.
        /// </summary>
        private bool toolbarInitialized;

        #endregion

        #region "Public properties"

        private ContextMenuStrip contextMenuStrip1;
        private IContainer components;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem showInfoToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private Panel panel1;
        private Panel panTitle;
        private Panel panInfo;
        private Label lblParamTitle;
        private TextBox lblParamText;
        private TextBox lblParamId;
        private PictureBox icoClose8;
        private PictureBox icoInfo32;
        private Panel panel2;
        /// <summary>
        /// Each row carries the parameter id in Tag, the translated label as text and the value,
        /// masked or not, as its first subitem.
        /// </summary>
        private ListView lvParams;
        private PictureBox pictComp;
        private ToolBar toolBar;
        private ToolBarButton btStatus;
        private ToolBarButton btSeparator;
        private ToolBarButton btCats;
        private ToolBarButton btLocks;
        /// <summary>
        /// Its Pushed state mirrors whether panInfo is visible; ShowInfo flips both together.
        /// </summary>
        private ToolBarButton btInfos;
        private Label lbTitle;
        /// <summary>
        /// Each tree node's Tag holds a category id, read back by TvParamsAfterSelect.
        /// </summary>
        private TreeView tvParams;
        private Splitter splitParams;
        private Splitter splitPans;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private AdxToolTip adxToolTip;

        /// <summary>
        /// What editing or copying needs: the id, the parameter node with its context elements, and
        /// the datatype node from the delegate.
        /// </summary>
        internal class SelectedItemGrid
        {
            internal SelectedItemGrid(string id, XmlNode nodeParam, XmlNode nodeDataType)
            {
                this.Id = id;
                this.NodeParam = nodeParam;
                this.NodeDataType = nodeDataType;
            }
            internal string Id { get; }
            internal XmlNode NodeParam { get; }
            internal XmlNode NodeDataType { get; }
        }

        /// <summary>
        /// Set by edits, by SetValue, or by any parameter found with changed=true during a refresh;
        /// only LoadComponentFromXml sets it back to false.
        /// </summary>
        public bool Changed { get; private set; }

        /// <summary>
        /// Handed to EditValueForm, and used by PrepareParams to override the server name and
        /// supply the runtime version.
        /// </summary>
        public IAdxSolution AdxSolution { get; private set; }

        /// <summary>
        /// Rebuilt from the requirement elements on each LoadComponentFromXml; a document without
        /// them yields an empty collection.
        /// </summary>
        public CAdxRequirements AdxRequirements { get; private set; }

        #endregion

        /// <summary>
        /// Builds the designer controls and the list's image list but reads no localised text; Init
        /// must follow before a document is loaded.
        /// </summary>
        public AdxComposant()
        {
            InitializeComponent();

            // The control's own configuration is not known yet, so the lock image comes from the
            // global Config.GetConfig().
            var gImage = ResourceHelper.GetImage(@"icn_lock.gif", Config.GetConfig());
            // The single lock image sits at index 0. Rows that leave ImageIndex at its default
            // show no image.
            lvParams.SmallImageList = new ImageList {ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(13, 9)};
            lvParams.SmallImageList.Images.Add(gImage);

            lvParams.Activation = ItemActivation.Standard;
            // Standard activation means double-click or Enter opens the editor, the same as F2
            // from the menu.
            lvParams.ItemActivate += this.listview1_itemactivate;
            // Leaving the list closes the help panel and releases the info button; see
            // listview1_leave.
            lvParams.Leave += this.listview1_leave;
        }

        /// <summary>
        /// The Config argument is discarded; the configuration only takes effect through Init.
        /// </summary>
        public AdxComposant(Config config):this()
        {
        }

        /// <summary>
        /// The solution set here can later be replaced by the Init overload that takes one.
        /// </summary>
        public AdxComposant(Config config, IAdxSolution padxSol):this(config)
        {
            this.AdxSolution = padxSol;
        }

        #region "Public methods"

        /// <summary>
        /// Modes must be set before the shared Init, which applies them to the tree, splitter and
        /// buttons.
        /// </summary>
        public void Init(GetDatatypeDelegate pDelegateMethod, bool lockMode, bool showExpertMode,
            Config pConfig)
        {
            _blockedmode = lockMode;
            _bexpertmode = showExpertMode;
            // The shared overload then reads both fields when it sets up the tree, the splitter
            // and the buttons.
            Init(pDelegateMethod, pConfig);
        }

        /// <summary>
        /// Stores the solution first so that EditValueForm and PrepareParams see it; the lock and
        /// expert modes keep their current values.
        /// </summary>
        public void Init(GetDatatypeDelegate pDelegateMethod, Config pConfig, IAdxSolution adxSolution)
        {
            this.AdxSolution = adxSolution;
            Init(pDelegateMethod, pConfig);
        }

        /// <summary>
        /// Can run more than once: every call reloads texts and icons and resets the buttons from
        /// the mode fields, while the toolbar geometry changes only on the first call.
        /// </summary>
        public void Init(GetDatatypeDelegate pDelegateMethod, Config pConfig)
        {
            _getDatatypeDelegateMethod = pDelegateMethod;
            _cfgConfig = pConfig;
            _txtHelper = ResourceHelper.GetText(_cfgConfig);
            SuspendLayout();
            // Stays hidden until LoadComponentFromXml finds a parameter whose id ends with
            // .installstatus.
            btStatus.Visible = false;
            // Hidden here while btInfos.Pushed is set to false below, so the panel and the info
            // button start in agreement.
            panInfo.Visible = false;
            tvParams.Visible = _bexpertmode;
            splitParams.Visible = _bexpertmode;

            this.BackColor = SystemColors.Control;
            adxToolTip.Init(_cfgConfig);
            adxToolTip.NoMessages();
            // The tip strip spans the list's width at the top of the parameter area; lvPar_Resize
            // keeps the width in step.
            adxToolTip.Width = lvParams.Width;
            adxToolTip.Top = 20;
            adxToolTip.Left = 0;
            adxToolTip.BringToFront();

            // These replace the designer's placeholder texts with localised ones from the text
            // helper.
            this.columnHeader1.Text = _txtHelper.GetText(@"hdrParam");
            this.columnHeader2.Text = _txtHelper.GetText(@"hdrValue");
            editToolStripMenuItem.Text = _txtHelper.GetText(@"genericEdit");
            copyToolStripMenuItem.Text = _txtHelper.GetText(@"genericCopy");
            showInfoToolStripMenuItem.Text = _txtHelper.GetText(@"genericShowHelp");

            // The icon resources are converted to bitmaps because the picture boxes take images.
            icoInfo32.Image = ((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "info32.ico", _cfgConfig)).ToBitmap();
            icoClose8.Image = ((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "close12.ico", _cfgConfig)).ToBitmap();

            // A new image list on every call, so repeated Init calls do not append the icons again
            // and the fixed indexes used below stay valid.
            toolBar.ImageList = new ImageList {ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit};
            toolBar.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "showtip16.ico", _cfgConfig));
            toolBar.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "info16.ico", _cfgConfig));
            toolBar.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "verrou16.ico", _cfgConfig));
            toolBar.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "categories16.ico", _cfgConfig));
            toolBar.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "unknow32.ico", _cfgConfig));
            toolBar.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "active16.ico", _cfgConfig));
            toolBar.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "update16.ico", _cfgConfig));
            toolBar.ImageList.Images.Add((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "idle16.ico", _cfgConfig));

            // Only debug builds get the status drop-down. Otherwise the button is a plain push
            // button without arrows.
            if (Config.GDEBUG)
            {
                btStatus.DropDownMenu = new ContextMenu();
                btStatus.DropDownMenu.MenuItems.Add(new MenuItem(_txtHelper.GetText(@"lblActive")));
                btStatus.DropDownMenu.MenuItems.Add(new RichMenuItem(_txtHelper.GetText(@"lblIdle")));
                btStatus.DropDownMenu.MenuItems.Add(new RichMenuItem(_txtHelper.GetText(@"lblUpdate")));
                btStatus.DropDownMenu.MenuItems.Add(new RichMenuItem(_txtHelper.GetText(@"lblUnknow")));
                // Image indexes follow the order of the Add calls above: 0 showtip, 1 info, 2
                // lock, 3 categories, 4 unknown, 5 active, 6 update, 7 idle.
                btStatus.ImageIndex = 4;
                btStatus.Text = _txtHelper.GetText(@"lblUnknow");
            }
            else
            {
                btStatus.ImageIndex = 4;
                btStatus.Text = _txtHelper.GetText(@"lblUnknow");
                // This turns off drop-down arrows for the whole toolbar, not only for the status
                // button.
                toolBar.DropDownArrows = false;
                btStatus.Style = ToolBarButtonStyle.PushButton;
            }

            // Width of the widest of the four status texts. If, say, the update text measures 41
            // pixels and the others less, the toolbar moves 41 pixels left and grows 41 wider.
            int nMaxWidth = 0;
            nMaxWidth = Math.Max(nMaxWidth, Calculate_text(_txtHelper.GetText(@"lblIdle")));
            nMaxWidth = Math.Max(nMaxWidth, Calculate_text(_txtHelper.GetText(@"lblUpdate")));
            nMaxWidth = Math.Max(nMaxWidth, Calculate_text(_txtHelper.GetText(@"lblActive")));
            nMaxWidth = Math.Max(nMaxWidth, Calculate_text(_txtHelper.GetText(@"lblUnknow")));

            // The toolbar is anchored to the right, so it grows leftwards by the widest status
            // label. The flag keeps repeated Init calls from widening it again.
            if (!toolbarInitialized)
            {
                toolbarInitialized = true;
                toolBar.Location = new Point(toolBar.Location.X - nMaxWidth, toolBar.Location.Y);
                toolBar.Size = new Size(toolBar.Size.Width + nMaxWidth, toolBar.Size.Height);
                toolBar.Visible = true;
            }

            btInfos.ImageIndex = 1;
            btLocks.ImageIndex = 2;
            // Button states are copied from the mode fields, so the toolbar shows the modes that
            // RefreshDisplay will apply.
            btLocks.Pushed = _blockedmode;
            btCats.ImageIndex = 3;
            btCats.Pushed = _bexpertmode;
            btCats.Text = _txtHelper.GetText(@"lblExpertTabWSSPool");
            btInfos.Pushed = false;
            toolBar.TextAlign = ToolBarTextAlign.Right;

            // These override the designer settings; HideSelection becomes true here.
            this.lvParams.MultiSelect = false;
            this.lvParams.FullRowSelect = true;
            this.lvParams.HideSelection = true;

            // Clears the designer placeholders so the help panel starts empty.
            lblParamTitle.Text = "";
            lblParamText.Text = "";
            lblParamId.Text = "";

            // Layout has been suspended since the start of Init; the repaint and Update show the
            // new texts at once.
            ResumeLayout(false);
            Invalidate(true);
            Update();
        }

        /// <summary>
        /// Only SetStatusCombo runs here, so colours set by an earlier status stay unless the new
        /// status sets its own, as update and unknown do.
        /// </summary>
        public void SetStatus(string status)
        {
            SetStatusCombo(status);
        }

        /// <summary>
        /// Init must have run first, because the status texts, language lookups and text helper all
        /// come from it. The document, requirements, status, tree and list are replaced in that
        /// order.
        /// </summary>
        public void LoadComponentFromXml(XmlDocument pxmlComponent, string pstrXmlPrefix)
        {
            _xmlComponent = pxmlComponent;
            // This Tag is the property declared by this class, not Control.Tag.
            this.Tag = _xmlComponent;
            _strXmlPrefix = pstrXmlPrefix;
            // Reset before loading, but RefreshDisplay sets it again if any parameter already has
            // changed=true.
            this.Changed = false;

            // Requirements are parsed first; a malformed version there throws before any status or
            // row is shown.
            LoadRequirements();

            // Every parameter is scanned. If several ids end with .installstatus, the last one in
            // document order sets the final status.
            foreach (XmlNode oNode in _xmlComponent.SelectNodes(_strXmlPrefix + @"/params/param"))
            {
                // Only the parameter whose id ends with ".installstatus" drives the status button.
                // Its current value decides the colours through SetStatusCombo.
                if (oNode.Attributes == null || !oNode.Attributes[@"id"].InnerText.ToLower().EndsWith(@".installstatus")) continue;
                // The status button appears only when such a parameter exists.
                btStatus.Visible = true;
                // The matching parameter must have a value_current child; without one, reading
                // InnerText throws a NullReferenceException.
                string strValueCur = oNode.SelectSingleNode(@"./value_current").InnerText;
                // Colours go back to system defaults before each status is applied, so the red
                // from an earlier unknown status does not carry over.
                lbTitle.ForeColor = SystemColors.ControlText;
                toolBar.ForeColor = SystemColors.ControlText;
                this.BackColor = SystemColors.Control; 
                SetStatusCombo(strValueCur);
            }

            // The tree is rebuilt from scratch. AddChildrenCats reselects the previously current
            // category, which raises AfterSelect and causes an extra refresh.
            tvParams.Nodes.Clear();
            AddChildrenCats(_xmlComponent.SelectSingleNode(_strXmlPrefix + @"/categories"), tvParams.Nodes);
            // All categories are expanded so that nested ones are visible at once.
            tvParams.ExpandAll();

            // A final refresh builds the rows with the new status and modes in place.
            RefreshDisplay();
        }

        /// <summary>
        /// Each requirement element becomes one CAdxRequirement. Version fields must be text that
        /// Version.Parse accepts; a malformed value throws and stops the load.
        /// </summary>
        private void LoadRequirements()
        {
            XmlNodeList reqNodeList = _xmlComponent.SelectNodes(_strXmlPrefix + @"/requirements/requirement");

            if (reqNodeList != null)
            {
                List<CAdxRequirement> reqList = new List<CAdxRequirement>();
                foreach (XmlNode req in reqNodeList)
                {
                    // Each version child is optional: <runtimeVersion>2.3.1</runtimeVersion> gives
                    // Version 2.3.1, while a missing or empty element gives null.
                    // PowershellModules stays as text, and Label and Info are copied even when
                    // empty.
                    CAdxRequirement newReq = new CAdxRequirement
                    {
                        RuntimeVersion = !string.IsNullOrEmpty(req[@"runtimeVersion"]?.InnerText) ? Version.Parse(req[@"runtimeVersion"]?.InnerText) : null,
                        UntilRuntimeVersion =
                            !string.IsNullOrEmpty(req[@"untilRuntimeVersion"]?.InnerText) ? Version.Parse(req[@"untilRuntimeVersion"]?.InnerText) : null,
                        OracleMinVersion = !string.IsNullOrEmpty(req["oracleMinVersion"]?.InnerText) ? Version.Parse(req[@"oracleMinVersion"]?.InnerText) : null,
                        OracleVersion = !string.IsNullOrEmpty(req[@"oracleVersion"]?.InnerText) ? Version.Parse(req[@"oracleVersion"]?.InnerText) : null,
                        SqlServerMinVersion = !string.IsNullOrEmpty(req[@"sqlServerMinVersion"]?.InnerText) ? Version.Parse(req[@"sqlServerMinVersion"]?.InnerText) : null,
                        SqlServerVersion = !string.IsNullOrEmpty(req[@"sqlServerVersion"]?.InnerText) ? Version.Parse(req[@"sqlServerVersion"]?.InnerText) : null,
                        PowershellMinVersion = !string.IsNullOrEmpty(req[@"powershellMinVersion"]?.InnerText) ? Version.Parse(req[@"powershellMinVersion"]?.InnerText) : null,
                        PowershellModules = !string.IsNullOrEmpty(req[@"powershellModules"]?.InnerText) ? req[@"powershellModules"]?.InnerText : null,
                        PowershellModulesMinVersion =
                            !string.IsNullOrEmpty(req[@"powershellModulesMinVersion"]?.InnerText) ? Version.Parse(req[@"powershellModulesMinVersion"]?.InnerText) : null,
                        Label = req[@"label"]?.InnerText,
                        Info = req[@"info"]?.InnerText
                    };
                    reqList.Add(newReq);
                }
                // The new collection replaces any requirements from an earlier load.
                this.AdxRequirements = new CAdxRequirements(reqList);
            }
        }

        

        #endregion

        #region "Private methods"

        /// <summary>
        /// Maps a status text to the component status and to the status button's image and text;
        /// update and unknown also change the panel colours.
        /// </summary>
        private void SetStatusCombo(string strStatus)
        {
            // Matching ignores case. Any value other than idle, update or active shows the unknown
            // state and paints the panel red with white text.
            switch (strStatus.ToUpper())

            {
                // Idle changes which rows RefreshDisplay greys or hides and leaves the colours as
                // they are.
                case "IDLE":
                    _componentstatus = CAdxComponentStatus.IDLE;
                    btStatus.ImageIndex = 7;
                    btStatus.Text = _txtHelper.GetText(@"lblIdle");
                    break;
                case "UPDATE":
                    _componentstatus = CAdxComponentStatus.UPDATE;
                    btStatus.ImageIndex = 6;
                    btStatus.Text = _txtHelper.GetText(@"lblUpdate");
                    // This is the same update colour that AddInitialValueColumn gives to updated
                    // rows.
                    this.BackColor = ConfigCST.UpdateColor;
                    // The help panel texts are replaced by the update notice and the id box is
                    // cleared, so any parameter help shown before is lost.
                    this.lblParamText.Text = _txtHelper.GetText(@"msgUpdateDetect");
                    this.lblParamTitle.Text = _txtHelper.GetText(@"lblUpdateDetect");
                    this.lblParamId.Text = "";
                    // ShowInfo toggles, so it is called only when the panel is closed; calling it
                    // when open would hide the update message.
                    if (!btInfos.Pushed)
                    {
                        ShowInfo();
                    }
                    break;
                case "ACTIVE":
                    btStatus.ImageIndex = 5;
                    _componentstatus = CAdxComponentStatus.ACTIVE;
                    btStatus.Text = _txtHelper.GetText(@"lblActive");
                    break;
                default:
                    btStatus.ImageIndex = 4;
                    _componentstatus = CAdxComponentStatus.UNKNOW;
                    this.BackColor = Color.Red;
                    lbTitle.ForeColor = Color.White;
                    btStatus.Text = _txtHelper.GetText(@"lblUnknow");

                    toolBar.ForeColor = Color.White;

                    break;
            }
        }
       #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer layout. Init later overrides some of these values, such as the column header
        /// texts and HideSelection.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.splitPans = new System.Windows.Forms.Splitter();
            this.lvParams = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitParams = new System.Windows.Forms.Splitter();
            this.tvParams = new System.Windows.Forms.TreeView();
            this.panInfo = new System.Windows.Forms.Panel();
            this.lblParamTitle = new System.Windows.Forms.Label();
            this.lblParamText = new System.Windows.Forms.TextBox();
            this.lblParamId = new System.Windows.Forms.TextBox();
            this.icoClose8 = new System.Windows.Forms.PictureBox();
            this.icoInfo32 = new System.Windows.Forms.PictureBox();
            this.panTitle = new System.Windows.Forms.Panel();
            this.toolBar = new System.Windows.Forms.ToolBar();
            this.btStatus = new System.Windows.Forms.ToolBarButton();
            this.btSeparator = new System.Windows.Forms.ToolBarButton();
            this.btCats = new System.Windows.Forms.ToolBarButton();
            this.btLocks = new System.Windows.Forms.ToolBarButton();
            this.btInfos = new System.Windows.Forms.ToolBarButton();
            this.lbTitle = new System.Windows.Forms.Label();
            this.pictComp = new System.Windows.Forms.PictureBox();
            this.adxToolTip = new AdxToolTip();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icoClose8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.icoInfo32)).BeginInit();
            this.panTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictComp)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panInfo);
            this.panel1.Controls.Add(this.panTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 276);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitPans);
            this.panel2.Controls.Add(this.adxToolTip);
            this.panel2.Controls.Add(this.lvParams);
            this.panel2.Controls.Add(this.splitParams);
            this.panel2.Controls.Add(this.tvParams);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel2.Location = new System.Drawing.Point(0, 32);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(796, 184);
            this.panel2.TabIndex = 8;
            // 
            // splitPans
            // 
            this.splitPans.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitPans.Location = new System.Drawing.Point(185, 181);
            this.splitPans.Name = "splitPans";
            this.splitPans.Size = new System.Drawing.Size(611, 3);
            this.splitPans.TabIndex = 1;
            this.splitPans.TabStop = false;
            // 
            // lvParams
            // 
            this.lvParams.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvParams.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvParams.ContextMenuStrip = this.contextMenuStrip1;
            this.lvParams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvParams.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvParams.FullRowSelect = true;
            this.lvParams.GridLines = true;
            this.lvParams.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvParams.HideSelection = false;
            this.lvParams.Location = new System.Drawing.Point(185, 0);
            this.lvParams.MultiSelect = false;
            this.lvParams.Name = "lvParams";
            this.lvParams.Size = new System.Drawing.Size(611, 184);
            this.lvParams.TabIndex = 2;
            this.lvParams.UseCompatibleStateImageBehavior = false;
            this.lvParams.View = System.Windows.Forms.View.Details;
            this.lvParams.SelectedIndexChanged += new System.EventHandler(this.LvParamsSelectedIndexChanged);
            this.lvParams.Resize += new System.EventHandler(this.lvPar_Resize);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Parameters";
            this.columnHeader1.Width = 250;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "values";
            this.columnHeader2.Width = 400;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.showInfoToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(199, 100);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.editToolStripMenuItem.Size = new System.Drawing.Size(198, 32);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.EditToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(198, 32);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // showInfoToolStripMenuItem
            // 
            this.showInfoToolStripMenuItem.Name = "showInfoToolStripMenuItem";
            this.showInfoToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.showInfoToolStripMenuItem.Size = new System.Drawing.Size(198, 32);
            this.showInfoToolStripMenuItem.Text = "Show help";
            this.showInfoToolStripMenuItem.Click += new System.EventHandler(this.ShowInfoToolStripMenuItem_Click);
            // 
            // splitParams
            // 
            this.splitParams.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitParams.Location = new System.Drawing.Point(182, 0);
            this.splitParams.Name = "splitParams";
            this.splitParams.Size = new System.Drawing.Size(3, 184);
            this.splitParams.TabIndex = 1;
            this.splitParams.TabStop = false;
            // 
            // tvParams
            // 
            this.tvParams.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvParams.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvParams.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvParams.Location = new System.Drawing.Point(0, 0);
            this.tvParams.Name = "tvParams";
            this.tvParams.Size = new System.Drawing.Size(182, 184);
            this.tvParams.TabIndex = 0;
            this.tvParams.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TvParamsAfterSelect);
            // 
            // panInfo
            // 
            this.panInfo.BackColor = System.Drawing.SystemColors.Info;
            this.panInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panInfo.Controls.Add(this.lblParamTitle);
            this.panInfo.Controls.Add(this.lblParamText);
            this.panInfo.Controls.Add(this.lblParamId);
            this.panInfo.Controls.Add(this.icoClose8);
            this.panInfo.Controls.Add(this.icoInfo32);
            this.panInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panInfo.Location = new System.Drawing.Point(0, 216);
            this.panInfo.Name = "panInfo";
            this.panInfo.Size = new System.Drawing.Size(796, 56);
            this.panInfo.TabIndex = 7;
            // 
            // lblParamTitle
            // 
            this.lblParamTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblParamTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblParamTitle.Location = new System.Drawing.Point(48, 8);
            this.lblParamTitle.Name = "lblParamTitle";
            this.lblParamTitle.Size = new System.Drawing.Size(272, 16);
            this.lblParamTitle.TabIndex = 4;
            this.lblParamTitle.Text = "lblParamTitle";
            // 
            // lblParamText
            // 
            this.lblParamText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblParamText.BackColor = System.Drawing.SystemColors.Info;
            this.lblParamText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblParamText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblParamText.Location = new System.Drawing.Point(48, 24);
            this.lblParamText.Multiline = true;
            this.lblParamText.Name = "lblParamText";
            this.lblParamText.ReadOnly = true;
            this.lblParamText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.lblParamText.Size = new System.Drawing.Size(743, 28);
            this.lblParamText.TabIndex = 3;
            this.lblParamText.Text = "lblparamText";
            // 
            // lblParamId
            // 
            this.lblParamId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblParamId.BackColor = System.Drawing.SystemColors.Info;
            this.lblParamId.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblParamId.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblParamId.Location = new System.Drawing.Point(543, 0);
            this.lblParamId.Name = "lblParamId";
            this.lblParamId.ReadOnly = true;
            this.lblParamId.Size = new System.Drawing.Size(216, 19);
            this.lblParamId.TabIndex = 2;
            this.lblParamId.Text = "lblParamId";
            this.lblParamId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // icoClose8
            // 
            this.icoClose8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.icoClose8.Location = new System.Drawing.Point(776, 4);
            this.icoClose8.Name = "icoClose8";
            this.icoClose8.Size = new System.Drawing.Size(12, 12);
            this.icoClose8.TabIndex = 1;
            this.icoClose8.TabStop = false;
            this.icoClose8.Click += new System.EventHandler(this.IcoClose_Click);
            // 
            // icoInfo32
            // 
            this.icoInfo32.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.icoInfo32.Location = new System.Drawing.Point(8, 12);
            this.icoInfo32.Name = "icoInfo32";
            this.icoInfo32.Size = new System.Drawing.Size(32, 28);
            this.icoInfo32.TabIndex = 0;
            this.icoInfo32.TabStop = false;
            // 
            // panTitle
            // 
            this.panTitle.Controls.Add(this.toolBar);
            this.panTitle.Controls.Add(this.lbTitle);
            this.panTitle.Controls.Add(this.pictComp);
            this.panTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panTitle.Location = new System.Drawing.Point(0, 0);
            this.panTitle.Name = "panTitle";
            this.panTitle.Size = new System.Drawing.Size(796, 32);
            this.panTitle.TabIndex = 0;
            // 
            // toolBar
            // 
            this.toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar.AutoSize = false;
            this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.btStatus,
            this.btSeparator,
            this.btCats,
            this.btLocks,
            this.btInfos});
            this.toolBar.Divider = false;
            this.toolBar.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBar.DropDownArrows = true;
            this.toolBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolBar.Location = new System.Drawing.Point(562, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.ShowToolTips = true;
            this.toolBar.Size = new System.Drawing.Size(229, 26);
            this.toolBar.TabIndex = 1;
            this.toolBar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
            this.toolBar.Wrappable = false;
            this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar_ButtonClick);
            // 
            // btStatus
            // 
            this.btStatus.Name = "btStatus";
            this.btStatus.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            // 
            // btSeparator
            // 
            this.btSeparator.Name = "btSeparator";
            this.btSeparator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // btCats
            // 
            this.btCats.Name = "btCats";
            this.btCats.Text = "Categories";
            // 
            // btLocks
            // 
            this.btLocks.Name = "btLocks";
            // 
            // btInfos
            // 
            this.btInfos.Name = "btInfos";
            // 
            // lbTitle
            // 
            this.lbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lbTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTitle.Location = new System.Drawing.Point(24, 8);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(575, 16);
            this.lbTitle.TabIndex = 2;
            this.lbTitle.Text = "label1";
            // 
            // pictComp
            // 
            this.pictComp.Location = new System.Drawing.Point(8, 8);
            this.pictComp.Name = "pictComp";
            this.pictComp.Size = new System.Drawing.Size(16, 16);
            this.pictComp.TabIndex = 0;
            this.pictComp.TabStop = false;
            // 
            // adxToolTip
            // 
            this.adxToolTip.BackColor = System.Drawing.SystemColors.Info;
            this.adxToolTip.Location = new System.Drawing.Point(168, 208);
            this.adxToolTip.Name = "adxToolTip";
            this.adxToolTip.Size = new System.Drawing.Size(464, 28);
            this.adxToolTip.TabIndex = 6;
            this.adxToolTip.Visible = false;
            // 
            // AdxComposant
            // 
            this.Controls.Add(this.panel1);
            this.Name = "AdxComposant";
            this.Size = new System.Drawing.Size(800, 276);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panInfo.ResumeLayout(false);
            this.panInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icoClose8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icoInfo32)).EndInit();
            this.panTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictComp)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region "Composant interface"

        /// <summary>
        /// Declared without override, this hides the inherited Control.Tag. Code that holds the
        /// control as a Control reads the other property, not the document stored on load.
        /// </summary>
        public object Tag { get; set; }

        public Icon Icon
        {
            get => null;
            set
            {
                if (value == null)
                {
                    // Needs _cfgConfig, so the unknown icon can only be loaded after Init.
                    pictComp.Image = ((Icon) ResourceHelper.GetResource(ResourceTypes.ICON, "unknow16.ico", _cfgConfig)).ToBitmap();
                }
                else
                {
                    // Any icon is redrawn at 16x16. A null icon shows the unknown icon instead,
                    // and reading the property always gives null.
                    pictComp.Image = new Bitmap(BITMAP_SIZE, BITMAP_SIZE);
                    // The Graphics object is disposed after drawing, while the bitmap stays with
                    // the picture box.
                    Graphics g = Graphics.FromImage(pictComp.Image);
                    g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                    g.DrawImage(value.ToBitmap(), 0, 0, BITMAP_SIZE, BITMAP_SIZE);
                    g.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads and writes the header label next to the component icon.
        /// </summary>
        public string Title
        {
            get => lbTitle.Text;
            set => lbTitle.Text = value;
        }

        #endregion

        #region "Event handler"

        private void ToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Button indexes follow the designer order: 0 status, 1 separator, 2 categories, 3
            // locks, 4 infos.
            int index = toolBar.Buttons.IndexOf(e.Button);
            switch (index)
            {
                case 2:
                    ShowCats();
                    break;
                case 3:
                    ShowLocks();
                    break;
                case 4:

                    if (_helpAutoMode)
                    {
                        // supress auto help if the user click on info icon
                        _helpAutoMode = false;
                    }

                    // ShowInfo toggles, so each click either opens or closes the help panel.
                    ShowInfo();
                    break;
                case 5:

                    if (adxToolTip.Visible)
                    {
                        adxToolTip.Hide();
                    }
                    else
                    {
                        adxToolTip.BringToFront();
                        adxToolTip.Top = 20;
                        adxToolTip.Show();
                    }
                    break;
            }
        }

        /// <summary>
        /// The close icon sits inside the open panel, so ShowInfo here closes it and releases the
        /// info button. Auto help is switched off, as with the info button.
        /// </summary>
        private void IcoClose_Click(object sender, EventArgs e)
        {
            _helpAutoMode = false;
            ShowInfo();
        }

        /// <summary>
        /// Id of the selected row, or null when none is selected; MultiSelect is false, so at most
        /// one row is selected.
        /// </summary>
        public string SelectedParam
        {
            get
            {
                string strVal = null; 
                if (lvParams.SelectedItems.Count > 0)              
                {
                    // get the param related to selected listview item
                    strVal = (string) lvParams.SelectedItems[0].Tag;
                }
                return strVal;
            }
        }

        /// <summary>
        /// Fills the help panel for the selected row. Label and info each come from the configured
        /// language, then from the default language; when neither exists, the previous text stays.
        /// </summary>
        private void LvParamsSelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvParams.SelectedItems.Count > 0)
            {
                // get the param related to selected listview item
                string strId = (string) lvParams.SelectedItems[0].Tag;

                // show the item information
                var currentnode = _xmlComponent.SelectSingleNode(_strXmlPrefix + @"/params/param[@id='" + strId + "']");
                // The id box is updated even when no parameter with that id is found.
                lblParamId.Text = strId;
                if (currentnode != null)
                {
                    // The language code from the configuration is lowercased, so a setting of EN
                    // looks for ./label/en.
                    if (currentnode.SelectSingleNode(@"./label/" + _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower()) != null)
                    {
                        lblParamTitle.Text = currentnode.SelectSingleNode(@"./label/" + _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower()).InnerText;
                    }
                    else if (currentnode.SelectSingleNode(@"./label/" + ConfigCST.CST_DICT_DEFAULT_LANG) != null)
                    {
                        lblParamTitle.Text = currentnode.SelectSingleNode(@"./label/" + ConfigCST.CST_DICT_DEFAULT_LANG).InnerText;
                    }

                    if (currentnode.SelectSingleNode(@"./info/" + _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower()) != null)
                    {
                        lblParamText.Text = currentnode.SelectSingleNode(@"./info/" + _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower()).InnerText;
                    }
                    else if (currentnode.SelectSingleNode(@"./info/" + ConfigCST.CST_DICT_DEFAULT_LANG) != null)
                    {
                        lblParamText.Text = currentnode.SelectSingleNode(@"./info/" + ConfigCST.CST_DICT_DEFAULT_LANG).InnerText;
                    }
                }
                // Forcing Pushed to false makes the following ShowInfo toggle it back to true, so
                // the help panel always ends up open for the new selection.
                if (_helpAutoMode)
                {
                   btInfos.Pushed = false; 
                   // listview1_enter copies the now false Pushed state to the panel, then toggles
                   // both to shown.
                   listview1_enter(sender, e); 
                }
               
            }
            else
            {
                // With no selection, all three help fields are cleared.
                lblParamTitle.Text = "";
                lblParamText.Text = "";
                lblParamId.Text = "";
            }
            Invalidate(true);
        }

        /// <summary>
        /// The category id in the node's Tag becomes the filter for expert mode, and the list is
        /// rebuilt for it.
        /// </summary>
        private void TvParamsAfterSelect(object sender, TreeViewEventArgs e)
        {
            _strCurrentCategory = (string) e.Node.Tag;
            RefreshDisplay();
        }

        private void lvPar_Resize(object sender, EventArgs e)
        {
            // The value column fills the remaining width minus 18 pixels. For example, 611 wide
            // with a 250 first column gives 343.
            lvParams.Columns[1].Width = lvParams.Width - lvParams.Columns[0].Width - 18;
            // Keeps the tip strip as wide as the list.
            adxToolTip.Width = lvParams.Width;
        }

        
        /// <summary>
        /// Sets the panel to the button state, then toggles both: with Pushed false the panel ends
        /// open, and with Pushed true it ends closed.
        /// </summary>
        private void listview1_enter(object sender, EventArgs e)
        {
            panInfo.Visible = btInfos.Pushed;
            ShowInfo();
        }

        /// <summary>
        /// Whatever the state before, the panel ends hidden and the info button released. If the
        /// button was pushed, the panel is shown and ShowInfo then closes it; if not, the panel is
        /// simply hidden.
        /// </summary>
        private void listview1_leave(object sender, EventArgs e)
        {
            panInfo.Visible = btInfos.Pushed;
            if (btInfos.Pushed)
            {
                ShowInfo();
            }
        }

        private void listview1_itemactivate(object sender, EventArgs e)
        {
            Itemactivate();
        }

        private bool SelectedItemEditable()
        {
            // An item is editable only when one is selected and it does not carry the lock image.
            return (lvParams.SelectedItems?.Count > 0
                && lvParams.SelectedItems[0] != null
                && lvParams.SelectedItems[0].ImageIndex != 0);
        }

        /// <summary>
        /// Gathers what an edit or copy needs. It returns null when the row is locked, the action
        /// is vetoed, no datatype is available or an exception occurs.
        /// </summary>
        private SelectedItemGrid GetSelectedItem()
        {
            try
            {
                if (SelectedItemEditable())
                {
                    // The row's Tag is the parameter id that RefreshDisplay stored.
                    var id = (string) lvParams.SelectedItems[0].Tag;

                    // Launch an event to  check if this case is allowed
                    var eArg = new System.ComponentModel.CancelEventArgs(false);
                    // Subscribers to BeforeValueChanged can veto editing or copying by setting
                    // Cancel. Nothing is prepared then.
                    OnBeforeValueChanged(eArg);
                    if (eArg.Cancel)
                        return null;

                    // Creation of the contextual xmlNode
                    XmlNode pxmlNodeParam = PrepareParams(id);

                    // Without a datatype delegate, or when it returns null, no item counts as
                    // selected and nothing can be edited or copied.
                    if (_getDatatypeDelegateMethod != null)
                    {
                        // The delegate gets the whole document, the prefix and the prepared
                        // parameter node to find the datatype description.
                        XmlNode pxmlNodeDataType = _getDatatypeDelegateMethod(_xmlComponent, _strXmlPrefix, pxmlNodeParam,
                            id,  _cfgConfig);
                        if (pxmlNodeDataType != null)
                        {
                            return new SelectedItemGrid(id, pxmlNodeParam, pxmlNodeDataType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Config.GDEBUG)
                {
                    MessageBox.Show(ex.Message + Config.LocalPlatformBr + ex.StackTrace, @"Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }

                // Failures are logged and yield null, so callers just do nothing. The message box
                // appears only in debug mode.
                _cfgConfig.MODULETRACE.Error(ex);
            }

            return null;
        }

        /// <summary>
        /// Shared by item activation and by the Edit menu with its F2 shortcut; nothing happens
        /// when no editable item is available.
        /// </summary>
        private void Itemactivate()
        {
            var item = GetSelectedItem();
            if (item != null)
            {
                EnterInputText(item.Id, item.NodeParam, item.NodeDataType);
            }
        }

        /// <summary>
        /// Shows the modal editor. Only an OK result stores anything; cancelling leaves the
        /// document, the list and Changed untouched, and the form is disposed either way.
        /// </summary>
        private void EnterInputText(string strId, XmlNode nodeParam, XmlNode nodeDataType)
        {
            var form = new EditValueForm(nodeParam, nodeDataType, strId, _cfgConfig) {AdxSolution = AdxSolution};
            try
            {
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // An empty result skips the format check and is stored as an empty value.
                    string strValue = form.StrValue;
                    if (!string.IsNullOrEmpty(strValue))
                    {
                        // The format comes from the datatype node's format child; with none, the
                        // value is stored as typed.
                        string strFormat = nodeDataType.SelectSingleNode(@"format")?.InnerText;
                        if (!string.IsNullOrEmpty(strFormat))
                        {
                            // When the part of the format before the first ':' is longer than one
                            // character, the value is encrypted with AdxServer.CryptPasswd before
                            // storage. An empty value is never encrypted.
                            var format = strFormat.Split(':');
                            // Example: a format of pw:12 splits into pw and 12, and pw minus its
                            // first character is w, so the value is encrypted. A format of s:12
                            // leaves an empty remainder, so nothing is encrypted.
                            if (format?.Length > 0)
                            {
                                if (!string.IsNullOrEmpty(format[0].Substring(1)))
                                {
                                    strValue = AdxServer.CryptPasswd(strValue);
                                }
                            }
                        }
                    }

                    // The stored text, possibly encrypted, is also what the row shows until the
                    // next refresh masks it.
                    nodeParam.SelectSingleNode(@"./value_current").InnerText = strValue;
                    // Boolean.TrueString writes True, which GetNodeValue parses back to true on
                    // the next refresh.
                    nodeParam.SelectSingleNode(@"./changed").InnerText = Boolean.TrueString;
                    // Blue matches the colour RefreshDisplay gives to rows with changed=true.
                    lvParams.SelectedItems[0].ForeColor = Color.Blue;
                    // Subitem 1 is the value column.
                    lvParams.SelectedItems[0].SubItems[1].Text = strValue;
                    // Changed is set before ValueChanged fires, so handlers already see the
                    // control as changed.
                    Changed = true;
                    // The parameter id is passed as the property name.
                    var ePropertyChanged = new PropertyChangedEventArgs(strId);
                    OnValueChanged(ePropertyChanged);
                }
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// Returns the document's own parameter node after adding context elements to it. Later
        /// calls find those elements already present and overwrite them.
        /// </summary>
        private XmlNode PrepareParams(string strId)
        {
            // Creation of the contextual xmlNode
            XmlNode pxmlNodeCurrent = _xmlComponent.SelectSingleNode(_strXmlPrefix + @"/params/param[@id='" + strId + "']");
            XmlNodeList pxmlNodeList = _xmlComponent.SelectNodes(_strXmlPrefix + @"/params/param");
            // Values of parameters whose last id segment is one of these names are copied as child
            // elements into the edited parameter's node. For example, "database.software.dbver"
            // becomes <dbver>. The document itself is modified.
            ArrayList lstParamsFiltred = new ArrayList(new[] {@"servername", @"dbver", @"version", @"dbhome"});
            // Holds the names already copied, so each name is taken from its first parameter only.
            ArrayList lstParamsDone = new ArrayList();
            if (pxmlNodeList != null)
                foreach (XmlNode xmlNodeParam in pxmlNodeList)
                {
                    // Every parameter must carry an id attribute.
                    string xmlParamKey = xmlNodeParam.Attributes[@"id"].InnerText;
                    // get the param name to filter item key
                    string xmlParam = xmlParamKey.LastIndexOf('.') > 0 ? xmlParamKey.Substring(xmlParamKey.LastIndexOf('.') + 1) : string.Empty;
                    if (!string.IsNullOrEmpty(xmlParam) && lstParamsFiltred.Contains(xmlParam) && !lstParamsDone.Contains(xmlParam))
                    {
                        // The first parameter in document order with this name gives the value.
                        lstParamsDone.Add(xmlParam);
                        // An existing child is reused and overwritten. Appending a node that is
                        // already a child moves it to the end instead of duplicating it.
                        XmlNode pxmlrunTime = pxmlNodeCurrent.SelectSingleNode(@"./" + xmlParam) ?? _xmlComponent.CreateElement(xmlParam);
                        pxmlrunTime.InnerText = xmlNodeParam.SelectSingleNode(@"./value_current").InnerText;
                        pxmlNodeCurrent.AppendChild(pxmlrunTime);
                    }
                }

            // Force the servername with the AdxSolution value for 'Existing MDB' Installation
            var sServername = pxmlNodeCurrent.SelectSingleNode(@"./servername")?.InnerText;
            // A servername with a comma after its first character, together with a disconnected
            // database, is replaced by the solution's server.
            if (!string.IsNullOrEmpty(sServername) && sServername.IndexOf(',') > 0)
            {
                // The solution helper is consulted only for server names that contain a comma
                // after their first character.
                SolutionHelper sHelper = new SolutionHelper(AdxSolution, null, _cfgConfig);
                if (sHelper.IsDisconnectedDatabase())
                {
                    pxmlNodeCurrent.SelectSingleNode(@"./servername").InnerText = AdxSolution.Server;
                }
            }

            
            // For the version, the solution's default main runtime takes priority. The
            // component.runtime.version parameter is used only when there is no solution.
            if (string.IsNullOrEmpty(pxmlNodeCurrent.SelectSingleNode(@"./version")?.InnerText))
            {
                XmlNode pxmlrunTime = pxmlNodeCurrent.SelectSingleNode(@"./version") ?? _xmlComponent.CreateElement(@"version");
                if (AdxSolution != null)
                {
                    // With a solution, the element is appended even when the solution has no
                    // default main runtime.
                    pxmlrunTime.InnerText = AdxSolution.DefaultMainRuntimeComponent?.Version;
                    pxmlNodeCurrent.AppendChild(pxmlrunTime);
                }
                else if (!string.IsNullOrEmpty(GetValue(@"component.runtime.version")))
                {
                    pxmlrunTime.InnerText = GetValue(@"component.runtime.version");
                    pxmlNodeCurrent.AppendChild(pxmlrunTime);
                }
            }

            // databse version
            if (string.IsNullOrEmpty(pxmlNodeCurrent.SelectSingleNode(@"./dbver")?.InnerText))
            {
                // The filter above copies the first parameter ending in .dbver, whichever it is;
                // this step fills the element from database.software.dbver when that copy left it
                // empty.
                string strDbVer = GetValue(@"database.software.dbver");
                if (!string.IsNullOrEmpty(strDbVer))
                {
                    XmlNode pxmlrunTime = pxmlNodeCurrent.SelectSingleNode(@"./dbver") ?? _xmlComponent.CreateElement(@"dbver");
                    pxmlrunTime.InnerText = strDbVer;
                    pxmlNodeCurrent.AppendChild(pxmlrunTime);
                }
            }

            // databse path
            if (string.IsNullOrEmpty(pxmlNodeCurrent.SelectSingleNode(@"./dbhome")?.InnerText))
            {
                // The ODBC dbhome takes priority over the database software dbhome. When both are
                // empty, no element is added.
                string strDbPath = GetValue(@"runtime.odbc.dbhome");
                if (string.IsNullOrEmpty(strDbPath))
                {
                    strDbPath = GetValue(@"database.software.dbhome");
                }
                if (!string.IsNullOrEmpty(strDbPath))
                {
                    XmlNode pxmlrunTime = pxmlNodeCurrent.SelectSingleNode(@"./dbhome") ?? _xmlComponent.CreateElement(@"dbhome");
                    pxmlrunTime.InnerText = strDbPath;
                    pxmlNodeCurrent.AppendChild(pxmlrunTime);
                }
            }

            return pxmlNodeCurrent;
        }

        private void ShowInfo()
        {
            SuspendLayout();
            // Visibility is set to the inverse of Pushed before Pushed is flipped. After every
            // call, panInfo.Visible equals btInfos.Pushed, so each call is a toggle.
            panInfo.Visible = !btInfos.Pushed;
            btInfos.Pushed = !btInfos.Pushed;
            ResumeLayout();
            Invalidate(true);
        }

        private void ShowLocks()
        {
            // Same toggle pattern as ShowInfo: after the call, _blockedmode equals btLocks.Pushed.
            // When true, locked rows are shown greyed; when false, they are left out.
            _blockedmode = !btLocks.Pushed;
            btLocks.Pushed = !btLocks.Pushed;
            // The list is rebuilt so that the new lock mode applies at once.
            RefreshDisplay();
        }

        /// <summary>
        /// Toggles expert mode together with the tree and the splitter. Leaving expert mode keeps
        /// the last category, and the list then falls back to non-expert rows.
        /// </summary>
        private void ShowCats()
        {
            if (btCats.Pushed)
            {
                tvParams.Visible = false;
                splitParams.Visible = false;
                btCats.Pushed = false;
                _bexpertmode = false;
            }
            else
            {
                tvParams.Visible = true;
                splitParams.Visible = true;
                btCats.Pushed = true;
                _bexpertmode = true;
                // Entering expert mode resets the category, so no rows are listed until a tree
                // node is selected.
                _strCurrentCategory = "";
            }
            RefreshDisplay();
        }

        /// <summary>
        /// Width in pixels of the text in the toolbar font, truncated, so 37.8 becomes 37. The 1x1
        /// bitmap only supplies a Graphics object to measure with.
        /// </summary>
        private int Calculate_text(string pText)
        {
            Bitmap objBitmap = null;
            Font objFont = null;
            Graphics objGraphics = null;

            int nWidth = 0;

            try
            {
                objBitmap = new Bitmap(1, 1);

                objFont = new Font(@"Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
                objGraphics = Graphics.FromImage(objBitmap);

                // Measured with the same font as the toolbar so the added width fits the status
                // text.
                nWidth = (int)objGraphics.MeasureString(pText, objFont).Width;
            }
            finally
            {
                // The graphics, bitmap and font are disposed even when measuring throws.
                objGraphics?.Dispose();
                objBitmap?.Dispose();
                objFont?.Dispose();
            }

            return nWidth;
        }

        public void RefreshDisplay()
        {
            // BeginUpdate stops the list from repainting after each added row until EndUpdate.
            lvParams.BeginUpdate();
            // The list is rebuilt from the XML every time, so the document is the only source of
            // truth. Row colours set elsewhere last only until the next refresh.
            lvParams.Items.Clear();

            XmlNodeList pxmlNodeList = _xmlComponent.SelectNodes(_strXmlPrefix + @"/params/param");
            if (pxmlNodeList != null)
            {
                // Counts the shown rows from 1 for the alternating shading.
                int nbitem = 1;
                
                foreach (XmlNode currentnode in pxmlNodeList)
                {
                    // Each parameter must have an id attribute and value_current and value_init
                    // children; a missing one throws here.
                    string strId = currentnode.Attributes[@"id"].InnerText;
                    string strValueCur = currentnode.SelectSingleNode(@"./value_current").InnerText;

                    string strValueInit = currentnode.SelectSingleNode(@"./value_init").InnerText;

                    bool bHidden = false;
                    bool bExpert = false;
                    bool bLocked = false;
                    bool bChanged = false;
                    bool bUpdated = false;
                    bool bIsInit = false;

                    // This also raises the Changed property whenever any parameter carries
                    // changed=true. Refreshing can therefore set Changed, but refreshing never
                    // clears it.
                    GetNodeValue(currentnode, ref bHidden, ref bExpert, ref bLocked, ref bChanged, ref bUpdated);

                    // initbyconsole takes precedence. initbyinstall is read only when
                    // initbyconsole is absent, and with neither present the row counts as not
                    // initialised.
                    if (currentnode.SelectSingleNode(@"./initbyconsole") != null)
                    {
                        // Convert.ToBoolean accepts only True or False, in any case; other text
                        // throws a FormatException, unlike the flags read with TryParse.
                        bIsInit = Convert.ToBoolean(currentnode.SelectSingleNode(@"./initbyconsole").InnerText);
                    }
                    else if (currentnode.SelectSingleNode(@"./initbyinstall") != null)
                    {
                        bIsInit = Convert.ToBoolean(currentnode.SelectSingleNode(@"./initbyinstall").InnerText);
                    }
                    
                    // Hidden parameters never appear, whatever the mode.
                    if (!bHidden)
                    {
                        // Outside expert mode, only non-expert parameters are listed. In expert
                        // mode, expert flags are ignored and only ids under the selected category
                        // are listed, e.g. category "db" shows "db.port" but not "dbx.port".
                        if ((!bExpert && !_bexpertmode) || (_bexpertmode && strId.StartsWith(_strCurrentCategory + @".")))
                        {
                            string strLabel = "";

                            // The label comes from the configured language, then from the default
                            // language, then from the id.
                            if (currentnode.SelectSingleNode(@"./label/" + _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower()) != null)
                            {
                                strLabel = currentnode.SelectSingleNode(@"./label/" + _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower()).InnerText;
                            }
                            else if (currentnode.SelectSingleNode(@"./label/" + ConfigCST.CST_DICT_DEFAULT_LANG) != null)
                            {
                                strLabel = currentnode.SelectSingleNode(@"./label/" + ConfigCST.CST_DICT_DEFAULT_LANG).InnerText;
                            }
                            else
                            {
                                strLabel = strId;
                            }

                            // The tag holds the id as written in the document, and SelectedParam
                            // and editing use this form.
                            var item = new ListViewItem(strLabel) {Tag = strId};
                            string paramType = currentnode.SelectSingleNode(@"./type")?.InnerText;
                            // Masking changes only the displayed text. A label containing
                            // "password", a value carrying "CRYPT:" or a type of "password" is
                            // shown as 50 asterisks, and the XML value is never altered here.
                            if (item.Text.ToLower().Contains(@"password") || strValueCur.Contains(@"CRYPT:") ||
                                (paramType != null && paramType.Equals(@"password", StringComparison.InvariantCultureIgnoreCase)))
                            {
                                strValueCur = new string('*', 50);
                            }

                            // The subitem gets the masked text when masking applied.
                            item.SubItems.Add(strValueCur);
                            
                            // Le filtrage ci-dessous permet de rajouter ou pas un paramètre dans la fenêtre Post Install
                            if (_componentstatus == CAdxComponentStatus.IDLE)
                            {
                                // In idle status the locked flag is not consulted. Instead, rows
                                // that are not initialised are either greyed and given the lock
                                // image or left out.
                                if (!bIsInit)
                                {
                                    // Skipping with continue also skips nbitem++, so the
                                    // alternating row shading stays regular over the rows that are
                                    // actually shown.
                                    if (!_blockedmode)
                                        continue;
                                    item.ForeColor = Color.DimGray; item.ImageIndex = 0;
                                }
                                else if (bChanged)
                                {
                                    item.ForeColor = Color.Blue;
                                }
                            }
                            else if (bLocked)
                            {
                                if (!_blockedmode)
                                    continue;
                                // ImageIndex 0 is the lock image added in the constructor.
                                // SelectedItemEditable relies on it, so any row with index 0
                                // cannot be edited, copied or opened.
                                item.ForeColor = Color.DimGray; item.ImageIndex = 0;
                            }
                            else if (bChanged)
                            {
                                item.ForeColor = Color.Blue;
                            }
                            
                            // nbitem starts at 1, so the first, third, fifth shown rows get the
                            // GhostWhite background.
                            if ((nbitem % 2) == 1)
                            {
                                item.BackColor = Color.GhostWhite;
                            }

                            // This runs after the shading, so an updated row always ends up with
                            // the update colour instead of GhostWhite.
                            if (bUpdated)
                            {
                                // Adds the initial value as a third cell and gives the row the
                                // update colour.
                                AddInitialValueColumn(strValueInit, item);
                            }

                            lvParams.Items.Add(item);
                            nbitem++;
                        }
                    }
                }
            }

            // EndUpdate lets the list paint all rows at once; Invalidate and Update then repaint
            // the whole control.
            lvParams.EndUpdate();
            Invalidate(true);
            Update();
        }

        /// <summary>
        /// Reads the five flags from child elements. A flag whose element is missing or empty keeps
        /// the false value the caller passed in.
        /// </summary>
        private void GetNodeValue(XmlNode currentnode, ref bool bHidden, ref bool bExpert, ref bool bLocked, ref bool bChanged, ref bool bUpdated)
        {
            string strValue = currentnode.SelectSingleNode(@"./hidden")?.InnerText;
            if (!string.IsNullOrEmpty(strValue))
            {
                // An unparsable flag leaves the value false, since TryParse writes false on
                // failure.
                bool.TryParse(strValue, out bHidden);
            }

            strValue = currentnode.SelectSingleNode(@"./expert")?.InnerText;
            if (!string.IsNullOrEmpty(strValue))
            {
                bool.TryParse(strValue, out bExpert);
            }
            strValue = currentnode.SelectSingleNode(@"./locked")?.InnerText;
            if (!string.IsNullOrEmpty(strValue))
            {
                bool.TryParse(strValue, out bLocked);
            }
            strValue = currentnode.SelectSingleNode(@"./changed")?.InnerText;
            if (!string.IsNullOrEmpty(strValue))
            {
                bool.TryParse(strValue, out bChanged);
            }
            if (bChanged)
            {
                Changed = true;
            }
            strValue = currentnode.SelectSingleNode(@"./updated")?.InnerText;
            if (!string.IsNullOrEmpty(strValue))
            {
                bool.TryParse(strValue, out bUpdated);
            }
        }

        /// <summary>
        /// Gives an updated row the update colour and puts its initial value in a third column.
        /// </summary>
        private void AddInitialValueColumn(string strValueInit, ListViewItem item)
        {
            item.BackColor = ConfigCST.UpdateColor;

            // The initial-value column is added only once, on the first updated row. Adding it
            // shrinks the value column to 200 so the three columns fit.
            if (lvParams.Columns.Count < 3)
            {
                var colinit = new ColumnHeader();
                try
                {
                    colinit.Text = _txtHelper.GetText(@"hdrValueInit");
                    colinit.Width = 200;
                    lvParams.Columns.Add(colinit);
                    lvParams.Columns[1].Width = 200;
                }
                catch
                {
                    // If adding the column fails, the header is disposed and the row still gets
                    // its third subitem.
                    colinit.Dispose();
                }
            }

            // Rows added before the column existed, and rows without an update, have no third
            // cell, so it shows blank.
            item.SubItems.Add(strValueInit);
        }

        /// <summary>
        /// Adds one tree node for each category child of pNode and recurses into each, so nested
        /// category elements become nested tree nodes.
        /// </summary>
        private void AddChildrenCats(XmlNode pNode, TreeNodeCollection pcolNodes)
        {
            // Only direct category children are taken here; deeper levels come from the recursive
            // call.
            XmlNodeList pxmlNodeList = pNode.SelectNodes(@"./category");
            if (pxmlNodeList != null)
            {
                foreach (XmlNode currentnode in pxmlNodeList)
                {
                    // info by current lang
                    XmlNode pxmlInfoNode = currentnode.SelectSingleNode(@"./info/" + _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());

                    // label by current lang
                    if (pxmlInfoNode == null)
                    {
                        pxmlInfoNode = currentnode.SelectSingleNode(@"./label/" + _cfgConfig.GetValue(_cfgConfig.GetModuleParameter(ConfigCST.CST_MODULE_RESOURCES_LANG_KEY)).ToLower());
                    }

                    // info by default lang
                    if (pxmlInfoNode == null)
                    {
                        pxmlInfoNode = currentnode.SelectSingleNode(@"./info/" + ConfigCST.CST_DICT_DEFAULT_LANG);
                    }

                    // label by default lang
                    if (pxmlInfoNode == null)
                    {
                        pxmlInfoNode = currentnode.SelectSingleNode(@"./label/" + ConfigCST.CST_DICT_DEFAULT_LANG);
                    }

                    // fallback
                    if (pxmlInfoNode == null)
                    {
                        // With no label or info in either language, the category id itself becomes
                        // the tree text.
                        var xmlDictPrefix = new XmlDocument();
                        // The id is wrapped in an info element in a throwaway document, so the
                        // same InnerText read below serves every case.
                        xmlDictPrefix.LoadXml(@"<info>" + currentnode.Attributes[@"id"].InnerText + @"</info>");
                        pxmlInfoNode = xmlDictPrefix.DocumentElement;
                    }

                    if (pxmlInfoNode != null)
                    {
                        string strDescription = pxmlInfoNode.InnerText;
                        string strId = currentnode.Attributes[@"id"].InnerText;
                        // The Tag carries the category id that TvParamsAfterSelect uses as the
                        // filter.
                        var newnode = new TreeNode(strDescription) {Tag = strId};
                        pcolNodes.Add(newnode);
                        // Reselects the category that was current before the tree was rebuilt, so
                        // a reload keeps the expert view position.
                        if (strId == _strCurrentCategory)
                        {
                            newnode.EnsureVisible();
                            // Setting SelectedNode raises AfterSelect, which refreshes the list
                            // for this category.
                            tvParams.SelectedNode = newnode;
                        }

                        AddChildrenCats(currentnode, newnode.Nodes);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a message with the given icone value to the tip strip, shows the strip and brings
        /// it to the front.
        /// </summary>
        public void AddTipMsg(int icone, string message)
        {
            adxToolTip.AddMessage(icone, message);
            adxToolTip.Show();
            adxToolTip.BringToFront();
        }

        #endregion

        #region Handling ValueChanged

        /// <summary>
        /// Raised after an edit is stored, with the parameter id as property name. SetValue does
        /// not raise it.
        /// </summary>
        public event PropertyChangedEventHandler ValueChanged;

        /// <summary>
        /// Raised by EnterInputText after the value, the changed flag and the row have been
        /// updated.
        /// </summary>
        protected virtual void OnValueChanged(PropertyChangedEventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Raised from GetSelectedItem before every edit or copy; setting Cancel makes that action
        /// do nothing.
        /// </summary>
        public event CancelEventHandler BeforeValueChanged;

        protected virtual void OnBeforeValueChanged(CancelEventArgs e)
        {
            BeforeValueChanged?.Invoke(this, e);
        }

        #endregion

        /// <summary>
        /// Returns null when no parameter has this id.
        /// </summary>
        public string GetValue(string pstrId)
        {
            // Example: GetValue("runtime.odbc.dbhome") returns that parameter's value_current
            // text. Ids are matched exactly, case included.
            string strval = null;
            XmlNode currentnode = _xmlComponent.SelectSingleNode(_strXmlPrefix + @"/params/param[@id='" + pstrId + "']");
            if (currentnode != null)
            {
                strval = currentnode.SelectSingleNode(@"./value_current").InnerText;
            }
            return strval;
        }

        /// <summary>
        /// Examples: True gives true, YES gives true, 1 gives false, and a missing id gives false.
        /// </summary>
        public bool GetBoolValue(string pstrKey)
        {
            bool boolval = false;
            string strvalue = GetValue(pstrKey);

            // "true"/"false" are parsed in any case. Any other text is true only when it equals
            // "yes", ignoring case. Missing or empty gives false.
            if(!string.IsNullOrEmpty(strvalue) && !bool.TryParse(strvalue, out boolval))
            {
                boolval = strvalue.Equals(@"yes", StringComparison.CurrentCultureIgnoreCase);
            }

            return boolval;
        }

        /// <summary>
        /// Marks the parameter changed and rebuilds the list. Returns false, changing nothing, when
        /// the id is unknown.
        /// </summary>
        public bool SetValue(string pstrId, string pstrValue)
        {
            // Exemple SetValue("component.runtime.updatetotal", "false")
            XmlNode pxmlNodeCurrent = _xmlComponent.SelectSingleNode(_strXmlPrefix + @"/params/param[@id='" + pstrId + "']");
            if (pxmlNodeCurrent != null)
            {
                // The parameter must have value_current and changed children. The text is stored
                // as given, without the encryption that EnterInputText applies.
                pxmlNodeCurrent.SelectSingleNode(@"./value_current").InnerText = pstrValue;
                pxmlNodeCurrent.SelectSingleNode(@"./changed").InnerText = Boolean.TrueString;
                Changed = true;
                // Rebuilding the list drops the current selection and repaints every row.
                RefreshDisplay();
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Lists the id of every parameter, including hidden, expert and locked ones.
        /// </summary>
        public string[] GetParamsName()
        {
            var colKey = new ArrayList();

            XmlNodeList xmlNodeList = _xmlComponent.SelectNodes(_strXmlPrefix + @"/params/param");
            if (xmlNodeList != null)
                foreach (XmlNode currentnode in xmlNodeList)
                {
                    colKey.Add(currentnode.Attributes[@"id"].InnerText);
                }

            // Ids come back in document order with their original case, as used for row tags.
            return (string[]) colKey.ToArray(typeof (string));
        }

        private void ContextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Locked rows disable Edit in the menu. The shortcut goes through the same check in
            // GetSelectedItem.
            editToolStripMenuItem.Enabled = SelectedItemEditable();
        }

        private void ShowInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles only the panel, leaving btInfos.Pushed as it is, unlike ShowInfo.
            panInfo.Visible = !panInfo.Visible;
        }

        /// <summary>
        /// Takes the same path as activation, so locked rows and vetoes stop it here too.
        /// </summary>
        private void EditToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Itemactivate();
        }

        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copy goes through GetSelectedItem, so locked rows cannot be copied,
            // BeforeValueChanged can refuse, and the parameter node gets its context elements.
            var item = GetSelectedItem();
            if (item != null)
            {
                // The stored value is copied, encrypted or not, rather than the asterisks shown in
                // the list.
                var strValueCur = item.NodeParam?.SelectSingleNode(@"./value_current")?.InnerText;
                // The clipboard text is the id, a colon and the value, for example db.port: 1433.
                Clipboard.SetDataObject(item.Id + @": " + strValueCur);
            }
        }

        /// <summary>
        /// Supplies the datatype node for a parameter. Returning null makes that parameter
        /// uneditable here.
        /// </summary>
        public delegate XmlNode GetDatatypeDelegate(XmlDocument pxmlDocDico, string pstrPrefix, XmlNode pxmlNodeParam, string pstrNodeId,
             Config config);
    }
}
