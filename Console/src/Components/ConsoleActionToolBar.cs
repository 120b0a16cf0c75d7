/*
 * Hosts a flat, wrappable WinForms toolbar whose buttons are swapped as a whole set.
 * SetActionToolBar replaces every button with a given array and keeps it, ReleaseActionToolBar
 * hides the bar and drops the buttons, and GetActionToolBar returns the array last set. Clicks on
 * buttons other than separators are passed to the IToolBarButton stored in that button's Tag.
 */
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Modules;

namespace BeldeLix.Console.Components
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using BeldeLix.Console.Resources;
  using BeldeLix.Console.Traces;

  /// <summary>
  /// Barre d'action.
  /// </summary>
  public class ConsoleActionToolBar : ToolBar
  {
    private readonly Config _cfgConfig;
    private readonly ITrace _traceHelper;
    private readonly Frm_principal _formParent;

    private ToolBarButton[] _actionToolBar;

    public ConsoleActionToolBar()
    {
    }

    #region ConsoleActionToolBar

    public ConsoleActionToolBar(Frm_principal pformParent, Config pConfig)
            : this()
    {
      _cfgConfig = pConfig;
      _traceHelper = ResourceHelper.GetModuleTrace(_cfgConfig);

      _formParent = pformParent;

      TabIndex = 1;
      Location = new Point(0, 42);
      Appearance = ToolBarAppearance.Flat;
      ShowToolTips = true;
      DropDownArrows = true;
      ImageList = new ImageList()
      {
        ColorDepth = ColorDepth.Depth32Bit
      };
      TextAlign = ToolBarTextAlign.Right;
      Divider = true;
      Wrappable = true;
      ButtonClick += ToolBarClick;
    }

    #endregion

    /// <summary>
    /// Separators are skipped, and every other button must carry an IToolBarButton in its Tag,
    /// because the cast and the call run without any check.
    /// </summary>
    private void ToolBarClick(Object sender, ToolBarButtonClickEventArgs e)
    {
      ToolBarButton tbbButton = e.Button;
      if(tbbButton.Style != ToolBarButtonStyle.Separator)
      {
        ((IToolBarButton)tbbButton.Tag).Click();
      }
    }

    public ToolBarButton[] GetActionToolBar()
    {
      return _actionToolBar;
    }

    public void ReleaseActionToolBar()
    {
      Visible = false;
      Buttons.Clear();
      _actionToolBar = null;
      Invalidate(true);
      Update();
    }

    public void SetActionToolBar(ToolBarButton[] ptblToolBarItems)
    {
      // A null array hides and empties the bar, so callers can pass null instead of calling
      // ReleaseActionToolBar.
      if(ptblToolBarItems == null)
      {
        ReleaseActionToolBar();
        return;
      }

      Visible = true;
      // Layout is suspended while the old buttons are cleared and the new ones added, so the bar
      // is laid out once on ResumeLayout rather than once per button.
      SuspendLayout();
      Buttons.Clear();
      // Only the reference is stored, so GetActionToolBar hands back the caller's own array.
      _actionToolBar = ptblToolBarItems;
      Buttons.AddRange(ptblToolBarItems);
      ResumeLayout(true);
      Invalidate(true);
      Update();
    }

  }
}
