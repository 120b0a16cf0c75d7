/*
 * Shows one module as a collapsible pane: a header button with a panel below it that holds a small
 * tool bar and a tree of the module's scope elements. The second constructor reads the module's
 * scope pane once and builds the context menu, the tool bar and the tree from it. When collapsed,
 * the pane keeps only the header height; SetModuleHeight gives any extra height to the panel. Most
 * tree and tool bar events call ActivateModule on the main form and pass the action to the
 * IModuleScopeElement or IToolBarButton kept in the Tag of the node or button. The boolean answers
 * of those elements can cancel expand, collapse and select, and the current selection is tracked
 * in _selectedNode and _selectedModuleScopeElement.
 */
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BeldeLix.Console.Components {
  public class ConsoleModuleComp : UserControl, IModuleScopePane {
    private readonly Config _cfgConfig;
    private Frm_principal _ConsoleForm;
    private readonly IModule _moduleComp;
    private readonly IModuleScopePane _moduleScopePane;
    /// <summary>
    /// Holds the elements last given to the pane; the Elements setter replaces them.
    /// </summary>
    private IModuleScopeElement[] _moduleScopePaneElements;
    /// <summary>
    /// Holds the element behind the selected node; ConstructTreeNode, SetElements, the header click
    /// and BeforeSelect set it, and GetSelectedElement reads it.
    /// </summary>
    private IModuleScopeElement _selectedModuleScopeElement;
    protected new IText _textHelper;
    private TreeNode _selectedNode;
    private readonly IToolBarButton[] _moduleToolBarButtons;
    private readonly IToolBarButton[] _moduleActionToolBar;
    private Button button1;
    private Panel panel1;
    private ToolBar toolBar1;
    private TreeView treeView1;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem copyToolStripMenuItem;
    private ToolStripMenuItem connectToolStripMenuItem;
    private IContainer components;

    /// <summary>
    /// Lets SetElements call itself again on the tree's thread.
    /// </summary>
    private delegate void SetElementsDelegate(IModuleScopeElement[] pElements);
    /// <summary>
    /// Starts as Close, which matches the collapsed height set in the constructor.
    /// </summary>
    public ConsoleModuleCompSate State { get; private set; } = ConsoleModuleCompSate.Close;

    public ConsoleModuleComp() {
      InitializeComponent();
    }

    /// <summary>
    /// The fields come from the module's scope pane before InitializeComponent runs, so _textHelper
    /// is already set when the menu item texts are read there; the parameterless constructor leaves
    /// it null, which is why those reads use ?.
    /// </summary>
    public ConsoleModuleComp(Frm_principal pConsoleForm, IModule pModule, Config pConfig) {
      _cfgConfig = pConfig;
      _textHelper = ResourceHelper.GetText(pConfig);

      _moduleComp = pModule;
      _ConsoleForm = pConsoleForm;
      _moduleScopePane = _moduleComp.ModuleScopePane;
      _moduleScopePaneElements = _moduleScopePane.Elements;
      _moduleToolBarButtons = _moduleScopePane.ScopeSmallToolBar;
      _moduleActionToolBar = _moduleScopePane.ActionToolBar;
      InitializeComponent();

      // Replaces the designer's image list with 16 by 16 icons for the small bar, which
      // SetToolBarButtons fills.
      toolBar1.ImageList = new ImageList {
        ColorDepth = ColorDepth.Depth32Bit,
        ImageSize = new Size(16, 16)
      };
      toolBar1.Size = new Size(150, 28);

      button1.Cursor = Cursors.Hand;
      button1.Dock = DockStyle.Top;
      button1.FlatStyle = FlatStyle.System;

      treeView1.ImageList = new ImageList {
        ColorDepth = ColorDepth.Depth32Bit
      };
      treeView1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      treeView1.HideSelection = false;
      treeView1.ShowNodeToolTips = true;

      // Starts collapsed: the control is only as tall as the header, and the panel has no height.
      SuspendLayout();
      Dock = DockStyle.Top;
      Height = button1.Height;
      panel1.Height = 0;

      button1.Text = _moduleComp.ModuleText;
      // The context menu, tool bar and tree are each rebuilt from empty, so the property setters
      // can repeat these calls later.
      SetActionToolBar(_moduleActionToolBar);
      SetToolBarButtons(_moduleToolBarButtons);
      SetElements(_moduleScopePaneElements);
      ResumeLayout(false);
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        components?.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      components = new Container();
      button1 = new Button();
      panel1 = new Panel();
      treeView1 = new TreeView();
      toolBar1 = new ToolBar();
      contextMenuStrip1 = new ContextMenuStrip(components);
      copyToolStripMenuItem = new ToolStripMenuItem();
      connectToolStripMenuItem = new ToolStripMenuItem();
      panel1.SuspendLayout();
      contextMenuStrip1.SuspendLayout();
      SuspendLayout();
      // 
      // button1
      // 
      button1.BackColor = Color.Transparent;
      button1.Dock = DockStyle.Top;
      button1.FlatStyle = FlatStyle.System;
      button1.Location = new System.Drawing.Point(0, 0);
      button1.Name = "button1";
      button1.Size = new Size(232, 24);
      button1.TabIndex = 0;
      button1.Text = "button1";
      button1.UseVisualStyleBackColor = false;
      button1.Click += new EventHandler(Button1_Click);
      // 
      // panel1
      // 
      panel1.Controls.Add(treeView1);
      panel1.Controls.Add(toolBar1);
      panel1.Dock = DockStyle.Fill;
      panel1.Location = new System.Drawing.Point(0, 24);
      panel1.Name = "panel1";
      panel1.Size = new Size(232, 409);
      panel1.TabIndex = 1;
      // 
      // treeView1
      // 
      treeView1.ContextMenuStrip = contextMenuStrip1;
      treeView1.Dock = DockStyle.Fill;
      treeView1.Location = new System.Drawing.Point(0, 42);
      treeView1.Name = "treeView1";
      treeView1.Size = new Size(232, 367);
      treeView1.TabIndex = 1;
      treeView1.BeforeCollapse += new TreeViewCancelEventHandler(TreeView1_BeforeCollapse);
      treeView1.BeforeExpand += new TreeViewCancelEventHandler(TreeView1_BeforeExpand);
      treeView1.BeforeSelect += new TreeViewCancelEventHandler(TreeView1_BeforeSelect);
      treeView1.Click += new EventHandler(TreeView1_Click);
      treeView1.DoubleClick += new EventHandler(TreeView1_DoubleClick);
      treeView1.KeyDown += new KeyEventHandler(TreeView1_KeyDown);
      // 
      // toolBar1
      // 
      toolBar1.Appearance = ToolBarAppearance.Flat;
      toolBar1.DropDownArrows = true;
      toolBar1.Location = new System.Drawing.Point(0, 0);
      toolBar1.Name = "toolBar1";
      toolBar1.ShowToolTips = true;
      toolBar1.Size = new Size(232, 42);
      toolBar1.TabIndex = 0;
      toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(ToolBar1_ButtonClick);
      // 
      // contextMenuStrip1
      // 
      contextMenuStrip1.Items.AddRange(new ToolStripItem[] { connectToolStripMenuItem, copyToolStripMenuItem });
      contextMenuStrip1.Name = "contextMenuStrip1";
      contextMenuStrip1.Size = new Size(120, 48);
      // 
      // copyToolStripMenuItem
      // 
      copyToolStripMenuItem.Name = "copyToolStripMenuItem";
      copyToolStripMenuItem.Size = new Size(180, 22);
      copyToolStripMenuItem.Text = _textHelper?.GetText("genericCopy");
      copyToolStripMenuItem.Click += new EventHandler(CopyToolStripMenuItem_Click);
      // 
      // connectToolStripMenuItem
      // 
      connectToolStripMenuItem.Name = "connectToolStripMenuItem";
      connectToolStripMenuItem.Size = new Size(180, 22);
      connectToolStripMenuItem.Text = _textHelper?.GetText("btnConnect");
      connectToolStripMenuItem.Click += new EventHandler(ConnectToolStripMenuItem_Click);
      // 
      // ConsoleModuleComp
      // 
      Controls.Add(panel1);
      Controls.Add(button1);
      Name = "ConsoleModuleComp";
      Size = new Size(232, 433);
      panel1.ResumeLayout(false);
      panel1.PerformLayout();
      contextMenuStrip1.ResumeLayout(false);
      ResumeLayout(false);
    }

    public string ModuleName => _moduleComp.ModuleName;

    /// <summary>
    /// Only Close changes sizes; Open just records the state and leaves the height to
    /// SetModuleHeight. Inactive first collapses through the Close case, then disables the header
    /// and overwrites the Close state that case set.
    /// </summary>
    public void SetState(ConsoleModuleCompSate pState) {
      switch (pState) {
        case ConsoleModuleCompSate.Close:
          panel1.Height = 0;
          Height = button1.Height;
          State = ConsoleModuleCompSate.Close;
          break;
        case ConsoleModuleCompSate.Open:
          State = ConsoleModuleCompSate.Open;
          break;
        case ConsoleModuleCompSate.Inactive:
          SetState(ConsoleModuleCompSate.Close);
          button1.Enabled = false;
          State = ConsoleModuleCompSate.Inactive;
          break;
      }
      Invalidate(true);
    }

    /// <summary>
    /// Clamps the height to at least the header height and gives the rest to the panel: with a 24
    /// pixel header, 200 gives a 176 pixel panel, while 10 is raised to 24 and leaves the panel at
    /// 0.
    /// </summary>
    public void SetModuleHeight(int value) {
      int newheight = value;
      if (newheight < button1.Height) {
        newheight = button1.Height;
      }
      panel1.Height = newheight - button1.Height;
      Height = newheight;
      Invalidate(true);
    }

    public void SetElements(IModuleScopeElement[] pElements) {
      // A call from another thread is marshalled to the tree's thread with the same array and runs
      // there synchronously.
      if (treeView1.InvokeRequired) {
        treeView1.Invoke(new SetElementsDelegate(SetElements), pElements);
        return;
      }

      treeView1.BeginUpdate();
      // Nodes and icons are cleared together because ConstructTreeNode appends each icon and
      // stores the returned index, so the indexes start again at 0.
      treeView1.Nodes.Clear();
      treeView1.ImageList.Images.Clear();
      // Reset so that only a node built in this pass can be picked as the one matching the scope
      // pane's SelectedElement.
      _selectedNode = null;
      if (pElements != null) {

        foreach (IModuleScopeElement element in pElements) {
          treeView1.Nodes.Add(ConstructTreeNode(element));
        }
        // A matching node is only selected; with no match, the first root node is selected and its
        // element is told through ModuleScopeElementSelect. With an empty or null array the tree
        // stays empty, and _selectedModuleScopeElement keeps its earlier value.
        if (_selectedNode != null) {
          treeView1.SelectedNode = _selectedNode;
        }
        else if (treeView1.Nodes.Count > 0) {
          _selectedNode = treeView1.Nodes[0];
          _selectedModuleScopeElement = (IModuleScopeElement)_selectedNode.Tag;
          treeView1.SelectedNode = _selectedNode;
          _selectedModuleScopeElement.ModuleScopeElementSelect();
        }
      }
      treeView1.EndUpdate();
      treeView1.Update();
    }

    /// <summary>
    /// Builds a node and its subtree recursively and stores the element in Tag for the event
    /// handlers.
    /// </summary>
    private TreeNode ConstructTreeNode(IModuleScopeElement pElement) {
      TreeNode tNode = new();

      Image img = pElement.ElementIcon?.ToBitmap();
      // An element without an icon gets index 0, which shows whichever icon was added first in
      // this rebuild.
      int imgIndexCurrentNode = 0;
      if (img != null) {
        imgIndexCurrentNode = treeView1.ImageList.Images.Add(img, Color.Transparent);
      }
      tNode.Text = pElement.ElementText;
      tNode.ImageIndex = imgIndexCurrentNode;
      tNode.SelectedImageIndex = imgIndexCurrentNode;
      tNode.Tag = pElement;
      tNode.ToolTipText = pElement.ToolTip;

      if (pElement.Childs != null) {
        foreach (IModuleScopeElement childs in pElement.Childs) {
          TreeNode tChild = ConstructTreeNode(childs);
          tNode.Nodes.Add(tChild);
        }
      }

      if (pElement.Expanded) {
        tNode.Expand();
      }

      // Matching compares ElementText rather than references. Children are built and checked
      // before their parent, so when texts repeat, the last node checked wins: a parent beats a
      // child of the same name, and a later sibling beats an earlier one.
      IModuleScopeElement selectedElement = _moduleScopePane.SelectedElement;
      string elementName = pElement.ElementText;
      string selectedElementName = selectedElement?.ElementText;
      if (selectedElement != null && elementName == selectedElementName) {
        _selectedModuleScopeElement = pElement;
        _selectedNode = tNode;
      }

      return tNode;
    }

    /// <summary>
    /// Rebuilds the tree's context menu: the connect and copy items come first, then a separator if
    /// any buttons are given, then one item or separator per button.
    /// </summary>
    public void SetActionToolBar(IToolBarButton[] pButtons) {
      contextMenuStrip1.Items.Clear();
      contextMenuStrip1.Items.AddRange(new ToolStripItem[] { connectToolStripMenuItem, copyToolStripMenuItem });
      if (pButtons != null && pButtons.Length != 0) {
        contextMenuStrip1.Items.Add(new ToolStripSeparator());
      }

      if (pButtons != null) {
        foreach (IToolBarButton but in pButtons) {
          if (but.IsSeparator()) {
            contextMenuStrip1.Items.Add(new ToolStripSeparator());
          }
          else {
            // Each item keeps its IToolBarButton in Tag for MenuStripClick and for the refresh
            // when the menu opens; child buttons appear only as text sub-items with no click
            // handler attached.
            ToolStripMenuItem item = new(but.Text) {
              Image = but.Icon.ToBitmap()
            };
            item.Click += new EventHandler(MenuStripClick);
            item.Tag = but;
            if (but.Childs?.Count > 0) {
              foreach (CToolBarButton childs in but.Childs) {
                item.DropDownItems.Add(childs.Text);
              }
            }
            contextMenuStrip1.Items.Add(item);
          }
        }
      }
      contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(ContextMenuStrip1_Opening);
    }

    /// <summary>
    /// Before the menu shows, each item backed by an IToolBarButton asks it to Redraw and then
    /// copies its Enabled flag; the connect and copy items have no such Tag and are left unchanged.
    /// </summary>
    private void ContextMenuStrip1_Opening(object sender, CancelEventArgs e) {
      if ((sender is not System.Windows.Forms.ContextMenuStrip) || ((ContextMenuStrip)sender).Items == null) {
        return;
      }

      foreach (object sc in ((ContextMenuStrip)sender).Items) {
        if (sc is ToolStripMenuItem item) {
          if (item.Tag is IToolBarButton btn) {
            btn.Redraw();
            item.Enabled = btn.Enabled;
          }
        }
      }
    }

    /// <summary>
    /// A disabled item does nothing even if it receives a click.
    /// </summary>
    private void MenuStripClick(object sender, EventArgs e) {
      if ((sender is not ToolStripMenuItem item) || !item.Enabled) {
        return;
      }

      ((IToolBarButton)item.Tag).Click();
    }

    /// <summary>
    /// A null array hides and empties the small tool bar.
    /// </summary>
    public void SetToolBarButtons(IToolBarButton[] pButtons) {
      if (pButtons == null) {
        toolBar1.Visible = false;
        toolBar1.Buttons.Clear();
        toolBar1.ImageList.Images.Clear();
        return;
      }

      toolBar1.SuspendLayout();
      toolBar1.Buttons.Clear();
      // Icons are cleared along with the buttons because each button appends its own icon and
      // takes the returned index.
      toolBar1.ImageList.Images.Clear();

      foreach (IToolBarButton button in pButtons) {
        ToolBarButton btn = new();
        if (button.IsSeparator()) {
          btn.Style = ToolBarButtonStyle.Separator;
        }
        else {
          int iIndex = 0;
          Image bmp = button.Icon.ToBitmap();
          iIndex = toolBar1.ImageList.Images.Add(bmp, Color.Transparent);
          btn.ImageIndex = iIndex;
          btn.Enabled = button.Enabled;
          btn.Pushed = button.Pushed;
          btn.Style = button.Style;
          btn.ToolTipText = button.ToolTipText;
          // Tag carries the IToolBarButton that ToolBar1_ButtonClick calls; separators get no Tag,
          // which is why that handler skips them.
          btn.Tag = button;
          // Child buttons become plain MenuItems in a drop-down menu, with no click handler
          // attached here.
          if (button.Childs?.Count > 0) {
            ContextMenu mhelp = new();
            btn.DropDownMenu = mhelp;
            foreach (CToolBarButton childs in button.Childs) {
              mhelp.MenuItems.Add(new MenuItem(childs.Text));
            }
          }
        }
        toolBar1.Buttons.Add(btn);
      }
      toolBar1.ResumeLayout(false);
      toolBar1.Invalidate(true);
      toolBar1.Update();
    }

    /// <summary>
    /// ScopePaneUnload, ScopePaneLoad, ScopePaneTerminate and ScopePaneInit here all return false
    /// and do nothing else.
    /// </summary>
    public bool ScopePaneUnload() {
      return false;
    }

    public IModuleScopeElement GetSelectedElement() {
      return _selectedModuleScopeElement;
    }

    public IModuleScopeElement SelectedElement {
      get => GetSelectedElement();
      // The setter stores the element without changing the tree's selected node.
      set => _selectedModuleScopeElement = value;
    }

    public IConsole Console {
      get => _ConsoleForm;
      // The setter casts to Frm_principal, so any other IConsole implementation throws
      // InvalidCastException.
      set => _ConsoleForm = (Frm_principal)value;
    }

    public bool ScopePaneLoad() {
      return false;
    }

    public bool ScopePaneTerminate() {
      return false;
    }

    public IToolBarButton[] ActionToolBar {
      get => _moduleActionToolBar;
      set => SetActionToolBar(value);
    }

    public IToolBarButton[] ScopeSmallToolBar {
      get => _moduleToolBarButtons;
      set => SetToolBarButtons(value);
    }

    public IModuleScopeElement[] Elements {
      get => _moduleScopePaneElements;
      // The setter stores the array and rebuilds the tree, including its selection.
      set {
        _moduleScopePaneElements = value;
        SetElements(_moduleScopePaneElements);
      }
    }

    public bool ScopePaneInit(IModuleScopePane pScopePaneContainer) {
      return false;
    }

    /// <summary>
    /// The header click re-announces the currently selected node, if any.
    /// </summary>
    private void Button1_Click(object sender, EventArgs e) {
      // The module is activated on the main form whether or not a node is selected.
      treeView1.Focus();
      if (treeView1.SelectedNode != null) {
        _selectedNode = treeView1.SelectedNode;
        _selectedModuleScopeElement = (IModuleScopeElement)_selectedNode.Tag;
        _selectedModuleScopeElement.ModuleScopeElementSelect();
      }
      _ConsoleForm.ActivateModule(_moduleComp);
    }

    private void ToolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e) {
      treeView1.Focus();
      _ConsoleForm.ActivateModule(_moduleComp);
      ToolBarButton btn = e.Button;
      if (btn.Style != ToolBarButtonStyle.Separator) {
        ((IToolBarButton)btn.Tag).Click();
      }
    }

    /// <summary>
    /// A plain click only focuses the tree and activates the module; selection is handled in
    /// BeforeSelect.
    /// </summary>
    private void TreeView1_Click(object sender, EventArgs e) {
      treeView1.Focus();
      _ConsoleForm.ActivateModule(_moduleComp);
    }
    private void TreeView1_BeforeCollapse(object sender, TreeViewCancelEventArgs e) {
      treeView1.Focus();
      _ConsoleForm.ActivateModule(_moduleComp);
      // The element decides: a false answer cancels the collapse, and the node stays open.
      if (!((IModuleScopeElement)e.Node.Tag).ModuleScopeElementCollapse()) {
        e.Cancel = true;
      }
    }

    private void TreeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e) {
      treeView1.Focus();
      _ConsoleForm.ActivateModule(_moduleComp);
      // A false answer from the element cancels the expansion, and the node stays closed.
      if (!((IModuleScopeElement)e.Node.Tag).ModuleScopeElementExpand()) {
        e.Cancel = true;
      }
    }

    private void TreeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e) {
      treeView1.Focus();
      // Keyboard and mouse selections are always handled; others, such as SelectedNode being set
      // in SetElements, are handled only when Config.LocalPlatform equals ConfigCST.CST_UNIX.
      if (e.Action == TreeViewAction.ByKeyboard ||
         e.Action == TreeViewAction.ByMouse ||
         Config.LocalPlatform == ConfigCST.CST_UNIX) {
        _ConsoleForm.ActivateModule(_moduleComp);
        TreeNode tNode = e.Node;
        IModuleScopeElement toModuleScopeElement;
        toModuleScopeElement = (IModuleScopeElement)tNode.Tag;
        // If the element refuses, the selection is cancelled, and both selection fields keep their
        // earlier values.
        if (!toModuleScopeElement.ModuleScopeElementSelect()) {
          e.Cancel = true;
          return;
        }
        _selectedModuleScopeElement = toModuleScopeElement;
        _selectedNode = tNode;
        toolBar1.Invalidate(true);
      }
    }
    private void TreeView1_DoubleClick(object sender, EventArgs e) {
      OpenConnection();
    }

    private void OpenConnection() {
      treeView1.Focus();
      _ConsoleForm.ActivateModule(_moduleComp);
      // Runs only while a selection is tracked, and acts on the element in the node's Tag.
      if (_selectedModuleScopeElement != null && _selectedNode != null) {
        ((IModuleScopeElement)_selectedNode.Tag).ModuleScopeElementDoubleClick();
      }
    }
    private void CopyToolStripMenuItem_Click(object sender, EventArgs e) {
      // Nothing is copied when no node is tracked or its text is empty.
      if (string.IsNullOrEmpty(_selectedNode?.Text)) {
        return;
      }

      Clipboard.SetDataObject(_selectedNode?.Text);
    }

    private void ConnectToolStripMenuItem_Click(object sender, EventArgs e) {
      OpenConnection();
    }

    private void TreeView1_KeyDown(object sender, KeyEventArgs e) {
      // A KeyValue of 13 triggers the same action as a double-click or the connect menu item.
      if (e.KeyValue == 13) {
        OpenConnection();
      }
    }  
  }
}
