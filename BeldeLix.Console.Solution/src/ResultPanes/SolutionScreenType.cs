/*
 * Declares an enumeration of eight named screen kinds, numbered 0 to 7 in declaration order.
 */
using System;
using System.Windows.Forms;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Solution;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Modules;
using System.Windows.Forms.VisualStyles;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO.Pipes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using log4net;
using System.Runtime.CompilerServices;

namespace BeldeLix.Console.Solution.ResultPanes
{
    /// <summary>
    /// No explicit values are given, so inserting or reordering members changes the numbers behind
    /// them.
    /// </summary>
    public enum SolutionScreenType
    {
        SOLUTION,
        RUNTIMES,
        SYRACUSES,
        LINKED,
        SCRIPTS,
        FOLDERS,
        PROPERTIES,
        MAINTENANCE
    }
}
