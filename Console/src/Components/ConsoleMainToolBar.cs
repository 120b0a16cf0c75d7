/*
 * Builds the console's main tool bar and switches its visible contents between a fixed home part
 * and a module part. The constructor loads seven icons into one image list and shows only the home
 * button and a separator. It records further buttons in a lookup table keyed by
 * ConsoleMainToolBarButtons, so other code can fetch them through GetToolBarButton.
 * SetModuleToolBar and ReleaseModuleToolBar replace the visible buttons and put home and its
 * separator back first, which ToolBarClick relies on. Position 0 resets the parent form's home
 * view, and any other non-separator button runs the IToolBarButton stored in its Tag.
 */
using BeldeLix.Console.CommonControls;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Texts;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BeldeLix.Console.Components {
  public class ConsoleMainToolBar : ToolBar {
    private readonly Config _cfgConfig;
    private readonly Traces.ITrace _traceHelper;
    /// <summary>
    /// Maps each ConsoleMainToolBarButtons key to its ToolBarButton and is filled once in the
    /// constructor; Hashtable.Add throws if a key is added twice.
    /// </summary>
    private readonly Hashtable _tblToolBarButtons = new();
    private readonly Frm_principal _formParent;
    /// <summary>
    /// Holds the last array passed to SetModuleToolBar; it stays null until then, and while it is
    /// null ReleaseModuleToolBar does nothing.
    /// </summary>
    private ToolBarButton[] _moduleToolBar;
    /// <summary>
    /// The home button and its separator are fields because both module-bar methods add them back
    /// at the start of Buttons after clearing it.
    /// </summary>
    private readonly ToolBarButton toolBarButton1;
    private readonly ToolBarButton toolBarButton2;

    public ConsoleMainToolBar() {
    }

    /// <summary>
    /// Chains to the empty constructor, then sets the configuration, trace and text helpers; the
    /// parent form is kept for the home action in ToolBarClick.
    /// </summary>
    public ConsoleMainToolBar(Frm_principal pformParent, Config pConfig) : this() {
      _cfgConfig = pConfig;
      _traceHelper = ResourceHelper.GetModuleTrace(_cfgConfig);
      _formParent = pformParent;
      IText texts = ResourceHelper.GetText(pConfig);

      toolBarButton1 = new ToolBarButton();
      toolBarButton2 = new ToolBarButton();
      ToolBarButton toolBarButton4 = new();

      ToolBarButton toolBarButton5 = new();
      ToolBarButton toolBarButton3 = new();
      ToolBarButton toolBarButton6 = new();
      ToolBarButton toolBarButton7 = new();
      ToolBarButton toolBarButton8 = new();
      ToolBarButton toolBarButton9 = new();
      ToolBarButton toolBarButton10 = new();

      ImageList imageList = new() {
        ColorDepth = ColorDepth.Depth32Bit
      };
      // The order of these Add calls fixes the indexes 0 to 6 used by the ImageIndex assignments
      // below, so adding or moving an icon means renumbering those indexes.
      imageList.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "home24.ico", _cfgConfig));
      imageList.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "gauche16.ico", _cfgConfig));
      imageList.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "gauchesplit16.ico", _cfgConfig));
      imageList.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "settings16.ico", _cfgConfig));
      imageList.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "trace16.ico", _cfgConfig));
      imageList.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "close16.ico", _cfgConfig));
      imageList.Images.Add((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "help16.ico", _cfgConfig));
      imageList.ImageSize = new Size(24, 24);

      TabIndex = 0;
      Location = new System.Drawing.Point(0, 0);
      Appearance = ToolBarAppearance.Flat;
      Divider = true;
      ShowToolTips = true;
      DropDownArrows = true;
      TextAlign = ToolBarTextAlign.Underneath;
      Wrappable = true;
      Height = 50;
      ImageList = imageList;      
      // Only home and its separator are shown; the buttons registered in the table below can be
      // reached through GetToolBarButton but are not added to Buttons here.
      Buttons.Add(toolBarButton1);
      Buttons.Add(toolBarButton2);
      _tblToolBarButtons.Add(ConsoleMainToolBarButtons.HOME, toolBarButton1);
      _tblToolBarButtons.Add(ConsoleMainToolBarButtons.MODULES, toolBarButton4);
      _tblToolBarButtons.Add(ConsoleMainToolBarButtons.MODULES_SPLIT, toolBarButton5);
      _tblToolBarButtons.Add(ConsoleMainToolBarButtons.SETTINGS, toolBarButton3);
      _tblToolBarButtons.Add(ConsoleMainToolBarButtons.GLOBALTRACE, toolBarButton6);
      _tblToolBarButtons.Add(ConsoleMainToolBarButtons.QUIT, toolBarButton7);
      _tblToolBarButtons.Add(ConsoleMainToolBarButtons.HELP, toolBarButton10);

      toolBarButton1.ImageIndex = 0;
      toolBarButton1.ToolTipText = texts.GetText("tipHome");
      toolBarButton1.Text = texts.GetText("btnHome");
      toolBarButton2.Style = ToolBarButtonStyle.Separator;
      toolBarButton4.ImageIndex = 1;
      toolBarButton4.Style = ToolBarButtonStyle.ToggleButton;
      toolBarButton4.Pushed = true;
      toolBarButton5.ImageIndex = 2;
      toolBarButton5.Style = ToolBarButtonStyle.ToggleButton;
      toolBarButton5.PartialPush = false;
      toolBarButton9.Style = ToolBarButtonStyle.Separator;
      toolBarButton3.ImageIndex = 3;
      toolBarButton3.ToolTipText = texts.GetText("mnuConPref");
      toolBarButton6.ImageIndex = 4;
      toolBarButton6.ToolTipText = texts.GetText("mnuOpenGTrace");
      toolBarButton7.ImageIndex = 5;
      toolBarButton7.ToolTipText = texts.GetText("mnuConQuit");
      toolBarButton8.Style = ToolBarButtonStyle.Separator;
      toolBarButton10.ImageIndex = 6;
      toolBarButton10.ToolTipText = texts.GetText("mnuHelp");
      // Two menu items carrying the module icons form the drop-down menu of the modules toggle
      // button; no click handler is attached to them here.
      ContextMenu _menu = new();
      RichMenuItem _mnuChangeTheme = new() {
        Icon = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "gauche16.ico", _cfgConfig)).ToBitmap()
      };
      RichMenuItem _mnuShowSplitPane = new() {
        Icon = ((Icon)ResourceHelper.GetResource(ResourceTypes.ICON, "gauchesplit16.ico", _cfgConfig)).ToBitmap()
      };
      _menu.MenuItems.Add(_mnuChangeTheme);
      _menu.MenuItems.Add(_mnuShowSplitPane);

      toolBarButton4.DropDownMenu = _menu;
      ButtonClick += new ToolBarButtonClickEventHandler(ToolBarClick);
    }

    private void ToolBarClick(object sender, ToolBarButtonClickEventArgs e) {
      // Position 0 is the home button, which has no Tag, so it is handled before any Tag is read.
      if (Buttons.IndexOf(e.Button) == 0) {
        _formParent.CallResetHome();
        return;
      }
      ToolBarButton btn = e.Button;
      // Separators are skipped because they carry no Tag; any other button without an
      // IToolBarButton in Tag makes this cast fail.
      if (btn.Style != ToolBarButtonStyle.Separator) {
        ((IToolBarButton)btn.Tag).Click();
      }
    }

    public ToolBarButton GetToolBarButton(ConsoleMainToolBarButtons pButton) {
      ToolBarButton tButton = null;
      // Returns null for a key that was never registered.
      if (_tblToolBarButtons.Contains(pButton)) {
        tButton = (ToolBarButton)_tblToolBarButtons[pButton];
      }

      return tButton;
    }

    public ToolBarButton[] getModuleToolBar() {
      return _moduleToolBar;
    }

    /// <summary>
    /// Restores home plus separator only after a module bar has been set; _moduleToolBar itself is
    /// kept, so getModuleToolBar still returns the last array.
    /// </summary>
    public void ReleaseModuleToolBar() {
      if (_moduleToolBar != null) {
        // Layout is suspended while the collection is swapped so the bar is laid out once, and
        // Update then repaints it at once.
        SuspendLayout();
        Buttons.Clear();
        Buttons.AddRange(new ToolBarButton[] { toolBarButton1, toolBarButton2 });
        ResumeLayout(false);
        Invalidate(true);
        Update();
      }
    }

    /// <summary>
    /// Set the ModuleScopePane tool bar buttons
    /// </summary>
    /// <param name="ptblToolBarItems">Array of ToolBarButton</param>
    public void SetModuleToolBar(ToolBarButton[] ptblToolBarItems) {
      // Layout of both this bar and its form is held during the swap; any exception inside the try
      // ends the method without rethrowing, and the buttons stay as far as the rebuild had got.
      try {
        SuspendLayout();
        FindForm().SuspendLayout();
        Buttons.Clear();
        Buttons.AddRange(new ToolBarButton[] { toolBarButton1, toolBarButton2 });
        // The resulting order is home, its separator, a second separator marking the module part,
        // and then the module buttons in array order.
        _moduleToolBar = ptblToolBarItems;
        ToolBarButton moduleSeparator = new() {
          Style = ToolBarButtonStyle.Separator
        };
        Buttons.Add(moduleSeparator);
        Buttons.AddRange(ptblToolBarItems);
        ResumeLayout(false);
        FindForm().ResumeLayout(false);
        FindForm().Invalidate(true);
        FindForm().Update();
      }
      catch (Exception) {
      }
    }
  }
}
