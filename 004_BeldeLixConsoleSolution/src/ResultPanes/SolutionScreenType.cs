using System;
using System.Windows.Forms;
using BeldeLix.Console.Comm;
using BeldeLix.Console.Solution;
using BeldeLix.Console.Modules.ReloadAPI;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Dictionary;
using BeldeLix.Console.Modules;
using BeldeLix.Console.Comm.ModuleProtocol;
using System.Windows.Forms.VisualStyles;
using BeldeLix.Console.Modules.x3;
using BeldeLix.Console.Resources.Options;
using BeldeLix.Console.Resources.Services;
using BeldeLix.Console.Resources.Upgrade;
using BeldeLix.Console.Resources.I18n;
using BeldeLix.Console.Resources.Language;
using BeldeLix.Console.Modules.Health;
using BeldeLix.Console.Modules.Encryption;
using BeldeLix.Console.Controls;
using System.Security.AccessControl;
using System.Security.Principal;
using BeldeLix.Console.Solution.Dlg;
using System.IO.Pipes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using evtarix.x3.entity;
using BeldeLix.Console.Solution.Helpers;
using BeldeLix.Console.Solution.Wizards.Wizard;
using BeldeLix.Console.Modules.IO;
using log4net;
using System.Runtime.CompilerServices;
using BeldeLix.Legacy;

namespace BeldeLix.Console.Solution.ResultPanes
{
    /// <summary>
    /// Kinds of screen that the solution result pane can show.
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
