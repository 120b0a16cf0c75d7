using System;

namespace BeldeLix.Console.Report.ResultPanes
{
    /// <summary>
    /// Different screens that can actualize the report
    /// </summary>
    public enum ReportScreenType
    {
        /// <summary>
        /// Implicit values are 0, 1 and 2, so reordering renumbers members.
        /// </summary>
        REPORT,
        SERVICES,
        FOLDERS
    }
}
