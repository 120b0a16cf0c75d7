/*
 * Declares a pane that holds root scope elements, two toolbar button sets, the selected element
 * and a console, with init, load, unload and terminate calls.
 */
using System;
using BeldeLix.Console.Modules;

namespace BeldeLix.Console.Modules
{
    public interface IModuleScopePane
    {
        IModuleScopeElement[] Elements { get; set; }
        IToolBarButton[] ScopeSmallToolBar { get; set; }
        IToolBarButton[] ActionToolBar { get; set; }

        /// <summary>
        /// Init receives another pane of this same interface as its container.
        /// </summary>
        bool ScopePaneInit(IModuleScopePane pScopePaneContainer);
        bool ScopePaneLoad();
        bool ScopePaneUnload();
        bool ScopePaneTerminate();

        IModuleScopeElement SelectedElement { get; set; }
        IConsole Console { get; set; }

    }
}
