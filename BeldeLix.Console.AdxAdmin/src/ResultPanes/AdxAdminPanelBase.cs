/*
 * Declares an empty panel class and the screen types that select which menu and toolbar entry is
 * highlighted.
 */
using System;

namespace BeldeLix.Console.AdxAdmin.ResultPanes
{
    class AdxAdminPanelBase
    {

    }
    public enum AdxAdminScreenType
    {
        EDITADXINSTALL = 0,
        EDITLISTSOL = 1,
        EDITTMPDIR=2,
        NONE = 3
    }
}
