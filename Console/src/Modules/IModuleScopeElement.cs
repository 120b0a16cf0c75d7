/*
 * Declares a node of a scope tree. Each element links to its parent and children, supplies an
 * icon, text and tooltip, and receives expand, collapse, select, unselect and double-click calls.
 */
using System;

namespace BeldeLix.Console.Modules
{
    public interface IModuleScopeElement
    {
        IModuleScopeElement Parent { get; }
        IModuleScopeElement[] Childs { get; }
        System.Drawing.Icon ElementIcon { get; }
        string ElementText { get; }
        string ToolTip { get; }
        bool Expanded { get; }
        /// <summary>
        /// Tag is the only settable member, so callers can attach any object to an element.
        /// </summary>
        object Tag { get;set; }
        bool ModuleScopeElementCollapse();
        bool ModuleScopeElementExpand();
        bool ModuleScopeElementSelect();
        void ModuleScopeElementUnSelected();
        void ModuleScopeElementDoubleClick();
    }
}
