/*
 * Declares a parameterless void delegate type for a unit of work, and a four-value task state
 * enumeration.
 */
using BeldeLix.Console.Comm;
using System;
using BeldeLix.Console.Comm.Client;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Modules;
using log4net;
using System.Windows.Forms;
using BeldeLix.Console.Solution.ResultPanes;
using BeldeLix.Console.Solution.Configurators;

namespace BeldeLix.Console.Solution
{
    #region Delegate
    public delegate void UserTask();
    /// <summary>
    /// Without an access modifier, this namespace-level enum is internal to its assembly.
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
