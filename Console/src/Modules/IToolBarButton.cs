/*
 * Declares a toolbar button built on Windows Forms types, with enabled and pushed state, text,
 * tooltip, icon, style and shortcut, plus redraw, click and separator checks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace BeldeLix.Console.Modules
{
    public interface IToolBarButton
    {
        /// <summary>
        /// Children are held as a list of the concrete CToolBarButton type, not of this interface.
        /// </summary>
        List<CToolBarButton> Childs { get; set; }

        bool Enabled { get; set; }
        bool Pushed { get; set; }
        string ToolTipText { get; set; }
        string Text { get; set; }
        Icon Icon { get; set; }

        ToolBarButtonStyle Style { get; set; }

        void Redraw();

        void Click();

        bool IsSeparator();

        Keys ShortCut { get; set; }


    }
}
