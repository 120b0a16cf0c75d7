using BeldeLix.Console.Comm;
using BeldeLix.Console.Modules.XMLHelpers;
using System;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Services;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Modules.IO;
using BeldeLix.Console.Resources.Dictionary;
using log4net;
using System.Windows.Forms;
using BeldeLix.Console.Solution.ResultPanes;
using BeldeLix.Console.Solution.Configurators;
using BeldeLix.Console.Solution.Wizards.Wizard;
using BeldeLix.Console.Solution.Dlg;
using BeldeLix.Console.Modules.Encryption;

namespace BeldeLix.Console.Solution
{
    #region Delegate
    /// <summary>
    /// Callback with no arguments and no result, used to pass a unit of work around.
    /// </summary>
    public delegate void UserTask();
    /// <summary>
    /// Progress of a task; aborted and completed are both end states.
    /// </summary>
    enum TaskState
    {
        notStarted,
        processing,
        completed,
        aborted
    }
    #endregion
}
