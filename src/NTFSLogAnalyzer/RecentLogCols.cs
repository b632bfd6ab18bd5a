/*
 * Column names of the recent-scans table that StartScan builds.
 */
namespace NTFSLogAnalyzer
{
    class RecentLogCols
    {
        public const string FILE_NAME = "File Name";
        public const string FULL_PATH = "FullPath";
        public const string CREATED = "Created";
    }
}
