/*
 * Collects the application's fixed text in one static class: title and button captions, prompts,
 * status messages, view identifiers and storage names. Every member is a compile-time constant
 * except SEL_LOG_PATH. Const values are copied into the code that uses them when that code is
 * compiled.
 */
namespace NTFSLogAnalyzer
{
    internal static class SysMessageClass
    {
        #region Class level members

        /// <summary>
        /// Company name display on title bar.
        /// </summary>
        internal const string COMPANY_NAME = "PrinoVex";

        /// <summary>
        /// button string.
        /// </summary>
        internal const string START_SCAN = "Start Scan";

        /// <summary>
        /// button string.
        /// </summary>
        internal const string STOP_SCAN = "Stop Scan";
        #endregion

        #region Public members
        /// <summary>
        /// The two view identifiers are plain strings, so any comparison against them must match
        /// this exact text.
        /// </summary>
        public const string FIRST_SCREEN = "BROWSE_AND_SCAN_VIEW";
        public const string SECOND_SCREEN = "REPORT_AND_EXPORT_VIEW";
        public const string COMPANY_WEBSITE = "http://www.prinovexgroup.example/";
        public const string KB_WEBSITE = "http://www.prinovexkb.example/";
        public const string SUPPORT_EMAIL_ID = "support@prinovexgroup.example";
        public const string APP_NAME = "PrinoVex NTFS Log Analyzer";
        public const string SCAN_COMPLETE = "Log file scanning completed successfully.";
        public const string LOAD_LOGS = "Do you want to load previously scanned data ?";
        public const string STOP_SCAN_CONFIRM = "Are you sure, you want to Stop Scan ?";
        public const string SELECT_DRIVE = "Please select the drive first.";
        public const string SCAN_STOPPED = "Scanning stopped successfully.";
        public const string EXPORT_COMPLETE = "Export to csv completed successfully.";
        public const string CLOSE_MSG = "Are you sure, you want to exit the application ?";
        /// <summary>
        /// Unlike the rest, this is a static field, not a const, so it starts empty and can be
        /// reassigned at run time. Readers see whatever value was last stored.
        /// </summary>
        public static string SEL_LOG_PATH = string.Empty;
        public const string SER_DIR_PATH = "App Logs";
        /// <summary>
        /// The extension includes its leading dot, so it can be appended straight to a file name.
        /// </summary>
        public const string SER_EXT = ".dat";
        public const string INSTANCE_RUNNING = "Another instance of the application is already running.";

        #endregion
    }
}
