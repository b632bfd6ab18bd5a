/*
 * Runs a drive scan for the view. It lists NTFS partitions, then either reloads an earlier scan
 * saved in an "App Logs" folder beside the executable or starts a fresh analysis in
 * BussinessLogicManager. StartScan subscribes to the manager's static progress and completion
 * events, and progress is relayed through updatePercent. On completion the presenter unsubscribes,
 * saves a fresh scan as an XML file and navigates to the report view. m_loadLogs and
 * m_SelDriveLetter are static, so all instances share them, and m_loadLogs decides at completion
 * whether anything is saved.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using NTFSLogAnalyzer.Model;
using System.Reflection;
using System.Xml;
using PrinoVex.Gadgets;
using NTFSLogAnalyzer.Views;

namespace NTFSLogAnalyzer.Presenters
{
    class BrowseAndScan_Presenter
    {
        /// <summary>
        /// PopulatePartitions raises this once for each partition row that is NTFS and has a
        /// nonzero size.
        /// </summary>
        public delegate void PartitionFound(DataRow p_DriveInfo);
        public event PartitionFound eventPartitionFound;

        public delegate void updatePercentage(int Percentage);
        public event updatePercentage updatePercent;

        /// <summary>
        /// PopulatePartitions fills this; until then getSelPartitionInfo returns null.
        /// </summary>
        private DataTable m_dtblPartitionsInfo;
        /// <summary>
        /// Set only when a fresh analysis starts, then used in the name of the file SerializeLogs
        /// writes.
        /// </summary>
        private static string m_SelDriveLetter;
        /// <summary>
        /// True while a reloaded scan is shown, so the completion handler neither saves it again
        /// nor shows the completion alert.
        /// </summary>
        private static bool m_loadLogs = false;

        /// <summary>
        /// Handlers are added on every call and removed when the scan completes or after a
        /// successful StopScan.
        /// </summary>
        public void StartScan(string SelDriveLetter)
        {
            // The handlers are registered before either path is chosen. The reload path removes
            // them through the direct call to the completion handler below, and a fresh analysis
            // removes them when the manager signals completion.
            registerEvents();

            FileInfo[] files = null;
            // Reset on every call so that a reload chosen earlier cannot suppress the save of this
            // scan.
            m_loadLogs = false;

            if (logExists(SelDriveLetter, out files))
            {
                DialogResult result = Util.ShowAlert("PrinoVex", "PrinoVex NTFS Log Analyzer", "Do you want to load previously scanned data ?", Choice.YESNO, IconType.INFORMATION);
                if (DialogResult.Yes == result)
                {
                    m_loadLogs = true;

                    DataTable dtblRecentLogs = new DataTable();
                    dtblRecentLogs.Columns.Add("File Name", typeof(string));
                    dtblRecentLogs.Columns.Add("FullPath", typeof(string));
                    dtblRecentLogs.Columns.Add("Created", typeof(DateTime));

                    foreach (FileInfo file in files)
                    {
                        DataRow row = dtblRecentLogs.NewRow();
                        row["File Name"] = file.Name;
                        row["FullPath"] = file.FullName;
                        row["Created"] = file.CreationTime;

                        dtblRecentLogs.Rows.Add(row);
                    }

                    // Newest first. ToTable copies the rows in view order, so the dialog receives
                    // them already sorted.
                    dtblRecentLogs.DefaultView.Sort = "Created DESC ";
                    dtblRecentLogs = dtblRecentLogs.DefaultView.ToTable();

                    // The dialog is modal. DeserializeLogs afterwards reads the path held in
                    // SysMessageClass.SEL_LOG_PATH rather than anything passed here.
                    MailExaminer.Forms.RecentCases frm = new MailExaminer.Forms.RecentCases(dtblRecentLogs);
                    frm.ShowDialog();

                    //load logs from previous scan; one that cannot be read is scanned afresh
                    if (!frm.CancelClicked && DeserializeLogs())
                    {
                        // Called directly as if the manager had finished: it unregisters the
                        // handlers, skips saving because m_loadLogs is true, and opens the report
                        // view.
                        BussinessLogicManager_analysisComplete();
                    }
                    else
                    {
                        // A cancel or an unreadable file falls through to the fresh analysis
                        // below.
                        m_loadLogs = false;
                    }
                }
            }

            if (!m_loadLogs)
            {
                m_SelDriveLetter = SelDriveLetter;
                BussinessLogicManager.StartAnalysis(SelDriveLetter);
            }
        }

        /// <summary>
        /// Writes copies of the manager's transaction and grouped tables into one DataSet with its
        /// schema, so DeserializeLogs can restore the column types. The name is the long date, an
        /// underscore and the drive letter, as "&lt;long date&gt;_C.dat" for drive C. A second scan
        /// of the same drive on the same day therefore overwrites the first through
        /// FileMode.Create. A null table is left out, and any failure, including an empty folder
        /// path, saves nothing.
        /// </summary>
        private void SerializeLogs()
        {
            FileStream fileStream = null;
            try
            {
                string LogDirPath = getLogDirPath();

                if (!Directory.Exists(LogDirPath))
                    Directory.CreateDirectory(LogDirPath);

                string LogFilePath = DateTime.Now.ToLongDateString() + "_" + m_SelDriveLetter + ".dat";
                LogFilePath = Path.Combine(LogDirPath, LogFilePath);

                DataSet dsLogs = new DataSet("NTFSLogs");
                if (BussinessLogicManager.m_dtblTransactions != null)
                {
                    // Copied because a DataTable can belong to only one DataSet; renaming the copy
                    // also leaves the manager's table untouched.
                    DataTable dtblTransactions = BussinessLogicManager.m_dtblTransactions.Copy();
                    dtblTransactions.TableName = "Transactions";
                    dsLogs.Tables.Add(dtblTransactions);
                }
                if (BussinessLogicManager.m_DtblGrouped != null)
                {
                    DataTable dtblGrouped = BussinessLogicManager.m_DtblGrouped.Copy();
                    dtblGrouped.TableName = "Grouped";
                    dsLogs.Tables.Add(dtblGrouped);
                }

                fileStream = new FileStream(LogFilePath, FileMode.Create, FileAccess.Write);

                dsLogs.WriteXml(fileStream, XmlWriteMode.WriteSchema);

                fileStream.Close();

                dsLogs = null;
            }
            catch (Exception ex)
            { }
            finally
            {
                if (null != fileStream)
                    fileStream.Close();
            }
        }

        /// <summary>
        /// Builds the "App Logs" path from the executing assembly's CodeBase, which is a URI and so
        /// is turned into a local path first. Returns an empty string if that fails.
        /// </summary>
        private string getLogDirPath()
        {
            string LogDirPath = string.Empty;
            try
            {
                string executingAssemblyPath = Assembly.GetExecutingAssembly().CodeBase;
                Uri uri = new Uri(executingAssemblyPath);

                executingAssemblyPath = uri.LocalPath;
                string currentDir = Path.GetDirectoryName(executingAssemblyPath);
                LogDirPath = Path.Combine(currentDir, "App Logs");
            }
            catch (Exception ex)
            { }
            return LogDirPath;
        }

        /// <summary>
        /// Replaces the manager's tables with those in the file at SysMessageClass.SEL_LOG_PATH. A
        /// table missing from the file becomes null; on any error the old tables stay and false is
        /// returned.
        /// </summary>
        private bool DeserializeLogs()
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(SysMessageClass.SEL_LOG_PATH, FileMode.Open, FileAccess.Read);
                DataSet dsLogs = new DataSet();

                // ReadSchema uses the inline schema that SerializeLogs wrote, so the columns come
                // back with their saved types.
                XmlReader xmlReader = XmlReader.Create(fileStream);
                dsLogs.ReadXml(xmlReader, XmlReadMode.ReadSchema);
                xmlReader.Close();

                DataTable dtblTransactions = dsLogs.Tables["Transactions"];
                DataTable dtblGrouped = dsLogs.Tables["Grouped"];
                // Clearing detaches both tables from the DataSet before they are handed to the
                // manager.
                dsLogs.Tables.Clear();

                BussinessLogicManager.m_dtblTransactions = dtblTransactions;
                BussinessLogicManager.m_DtblGrouped = dtblGrouped;

                fileStream.Close();
                fileStream = null;
                dsLogs = null;
                return true;
            }
            catch (Exception ex)
            { }
            finally
            {
                if (null != fileStream)
                    fileStream.Close();
            }
            return false;
        }

        /// <summary>
        /// Looks for files matching "*" plus the drive letter plus ".dat", as "*C.dat" for drive C,
        /// which matches the names SerializeLogs produces. When the folder path is empty or missing
        /// it returns false with logFiles null. When nothing matches it returns false with an empty
        /// array.
        /// </summary>
        private bool logExists(string SelDriveLetter, out FileInfo[] logFiles)
        {
            bool blnLogExists = false;
            logFiles = null;
            try
            {
                string LogDirPath = getLogDirPath();
                if (Directory.Exists(LogDirPath))
                {
                    DirectoryInfo dir = new DirectoryInfo(LogDirPath);
                    string LogFileName = "*" + SelDriveLetter + ".dat";

                    logFiles = dir.GetFiles(LogFileName);
                    if (logFiles != null && logFiles.Length > 0)
                    {
                        blnLogExists = true;
                    }
                }
            }
            catch (Exception ex)
            { }

            return blnLogExists;
        }

        private void registerEvents()
        {
            try
            {
                BussinessLogicManager.updatePercent += new BussinessLogicManager.updatePercentage(BussinessLogicManager_updatePercent);
                BussinessLogicManager.analysisComplete += new BussinessLogicManager.AnalysisCompleteDelegate(BussinessLogicManager_analysisComplete);
            }
            catch (Exception ex)
            { }
        }

        private void UnregisterEvents()
        {
            try
            {
                BussinessLogicManager.updatePercent -= new BussinessLogicManager.updatePercentage(BussinessLogicManager_updatePercent);
                BussinessLogicManager.analysisComplete -= new BussinessLogicManager.AnalysisCompleteDelegate(BussinessLogicManager_analysisComplete);
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Unregisters first so that later manager events no longer reach this presenter. Only a
        /// fresh scan is saved and announced, but both paths end on the report view.
        /// </summary>
        private void BussinessLogicManager_analysisComplete()
        {
            try
            {
                UnregisterEvents();
                if (!m_loadLogs)
                {
                    SerializeLogs();
                    Util.ShowAlert("PrinoVex", "PrinoVex NTFS Log Analyzer", "Log file scanning completed successfully.", Choice.OK, IconType.INFORMATION);
                }
                ViewManager.Navigate("REPORT_AND_EXPORT_VIEW");
            }
            catch (Exception ex)
            { }
        }

        private void BussinessLogicManager_updatePercent(int Percentage)
        {
            try
            {
                if (null != updatePercent)
                    updatePercent(Percentage);
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// The drive letter is quoted for the filter expression: any single quote is doubled and
        /// null is treated as empty, so the match compares literally. Returns null before
        /// PopulatePartitions or on error, and an empty array when no row matches.
        /// </summary>
        internal DataRow[] getSelPartitionInfo(string SelDriveLetter)
        {
            DataRow[] rows = null;

            try
            {
                if (m_dtblPartitionsInfo != null)
                {
                    rows = m_dtblPartitionsInfo.Select("DriveLetter ='" + (SelDriveLetter ?? string.Empty).Replace("'", "''") + "'");
                }
            }
            catch (Exception ex)
            { }

            return rows;
        }

        public void PopulatePartitions()
        {
            try
            {
                m_dtblPartitionsInfo = BussinessLogicManager.GetAllPartitions();

                if (m_dtblPartitionsInfo != null)
                {
                    foreach (DataRow dr in m_dtblPartitionsInfo.Rows)
                    {
                        // The casts need a string type column and an unsigned 64-bit size column.
                        // A row that fails them throws, which ends the loop and leaves the later
                        // partitions unreported.
                        if (eventPartitionFound != null && (string)dr["PartitionType"] == "NTFS" && 0 != (ulong)dr["PartitionSize(GB)"])
                            eventPartitionFound(dr);
                    }
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Returns the manager's result. The handlers are removed only when stopping succeeded, so
        /// after a failed stop, progress and completion still arrive here.
        /// </summary>
        internal bool StopScan()
        {
            bool blnSuccess = false;

            try
            {
                blnSuccess = BussinessLogicManager.StopAnalysis();
                if (blnSuccess)
                    UnregisterEvents();
            }
            catch (Exception ex)
            { }

            return blnSuccess;
        }
    }
}
