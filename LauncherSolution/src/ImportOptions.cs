/*
 * Holds the settings for an import data command as plain get/set properties with no validation, so
 * numbers start at zero, flags at false and strings at null until a caller sets them.
 */
using System;

namespace BeldeLix.Console.Solution {

    /// <summary>
    /// Internal class that manage all the informations needed for import data command execution.
    /// </summary>
    public class ImportOptions {
        public String FolderName { get; set; }
        public String FolderHistoName { get; set; }
        public String SvgName { get; set; }
        /// <summary>
        /// No range is enforced here, so zero or negative sizes pass through unchanged.
        /// </summary>
        public int SizeData { get; set; }
        public int SizeIdx { get; set; }
        public bool UseSqlFilegroups { get; set; }
        public String SafeX3Usr { get; set; }
        public String SafeX3Pwd { get; set; }
        public String ReferenceFolder { get; set; }
        public String CopyFolder { get; set; }
        public bool Nodata { get; set; }
        public bool UseDbImport { get; set; }
        public bool DelSvg { get; set; }
        public bool SizeFromSrf { get; set; }
        public bool NoSupervisorInit { get; set; }

        // Option ADI
        public bool TestMode { get; set; }
        public bool OnlyHisto { get; set; }

        // Option ADICLIENT
        public String Runtime { get; set; }
        public String RuntimeServername { get; set; }
        public bool MultiThreadsMode { get; set; }
        /// <summary>
        /// Nothing here ties this value to MultiThreadsMode; both are set independently.
        /// </summary>
        public int MaxNumberOfThreads { get; set; }
    }
}
