using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Security;
using GalneVan.Library;
using NTFSLogParser;
using Logger;

namespace NTFSLogAnalyzer.Model
{
    /// <summary>
    /// Static facade over one shared PartitionHandler and one BackgroundWorker, so only one
    /// analysis can run at a time; all state here is process-wide and is reset by StartAnalysis.
    /// </summary>
    public static class BussinessLogicManager
    {
         /// <summary>
        /// All delegates
        /// </summary>
        #region DELEGATES

        public delegate void AnalysisCompleteDelegate();
        /// <summary>
        /// Raised only when a run ends without StopAnalysis having been called; a stopped run never
        /// raises it.
        /// </summary>
        public static event AnalysisCompleteDelegate analysisComplete;

        public delegate void updateExportPercentage(int Percentage);
        /// <summary>
        /// Forwards CSVReport progress unchanged; handlers run on whatever thread CreateCSVfile
        /// reports from.
        /// </summary>
        public static event updateExportPercentage updateExportPercent;

        public delegate void ExportCompleteEventHandler(bool Success);
        public static event ExportCompleteEventHandler exportComplete;

        public delegate void updatePercentage(int Percentage);
        /// <summary>
        /// Raised from the PartitionHandler callback, which runs inside DoWork, so UI handlers must
        /// marshal to the UI thread themselves.
        /// </summary>
        public static event updatePercentage updatePercent;

        

        #endregion

        /// <summary>
        /// Column names of the transaction tables and the operations they hold
        /// </summary>
        #region COLUMNS AND OPERATIONS

        internal const string SEGMENTIDCOL = "ID";
        internal const string OPERATIONCOL = "Operation";
        internal const string SHORTNAMECOL = "ShortName";
        internal const string REDOOPCODE = "RedoOpcode";
        internal const string OLDNAMECOL = "Old Name";
        internal const string FOLDERPATHCOL = "Folder Path";
        internal const string CREATEDCOL = "Created";
        internal const string ROWINDEXCOL = "RowIndex";
        internal const string SUBSQRENAMEOPER = ExtraCols.SUBSEQ_RENAME_OPER;
        internal const string SUBSQDELETEOPER = ExtraCols.SUBSEQ_DELETE_OPER;
        internal const string OPERATION_CREATED = "Created";
        internal const string OPERATION_RENAMED = "Renamed";
        internal const string OPERATION_DELETED = "Deleted";

        #endregion

         /// <summary>
         /// private members
         /// </summary>
        #region PRIVATE MEMBERS

        /// <summary>
        /// The API for Exception Logging.
        /// </summary>
        private const string CLS_NAME = "BussinessLogicManager";
        /// <summary>
        /// Shared logger; every method here logs and swallows its own exceptions instead of
        /// rethrowing.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        /// <summary>
        /// bool to keep track - whether the analysis is stopped or not
        /// </summary>
        internal static bool ANALYSIS_STOPPED = false;

        /// <summary>
        /// This variable store all transaction records and displayed to User in Grid
        /// </summary>
        internal static DataTable m_dtblTransactions = null;

        /// <summary>
        /// This variable store grouped transaction records and displayed to User in Grid
        /// </summary>
        internal static DataTable m_DtblGrouped = null;

        /// <summary>
        /// Variables to hold previous, current values of fields to be grouped
        /// </summary>
        private static DateTime m_prevCreated = DateTime.MinValue;
        /// <summary>
        /// Current and previous Created/ID pair let AddRowToGroupedTab skip a record that repeats
        /// the key of the one just handled. StartAnalysis resets the previous pair, so the first
        /// record of a new run is never compared with the last record of an earlier run.
        /// </summary>
        private static DateTime m_currCreated = DateTime.MinValue;
        private static string m_prevIdentifier = string.Empty;
        private static string m_currIdentifier = string.Empty;

        /// <summary>
        /// Background worker thread -to parse the file and get records
        /// </summary>
        private static System.ComponentModel.BackgroundWorker bGWorkerThread = new System.ComponentModel.BackgroundWorker();

        /// <summary>
        /// API to parse the file
        /// </summary>
        private static PartitionHandler m_objPartitionHandler = new PartitionHandler();
        
        #endregion
        /// <summary>
        /// Method to export all records to CSV
        /// </summary>
        /// <param name="pPath">CSV File path to save records</param>
        /// <param name="pRecords">Records as data table</param>
        /// <param name="arrFilterCols">Colls to be filtered - ex : {"RowIndex", "CreatedOn", "CreatedOnUTC", "CreatedOnUTCRaw", "TransactionTime"}</param>
        public static void ExportDataToCSV(string pPath, DataTable pRecords, ArrayList arrFilterCols)
        {
            try
            {
                // The exporter is created per call and unsubscribed afterwards, so no handler from
                // an earlier export stays attached to this class.
                GalneVan.Library.CSVReport CSVExporter = new CSVReport();
                CSVExporter.updateExportPercent += new CSVReport.updateExportPercentage(f_CSVExporter_updateExportPercent);
                // Runs synchronously on the calling thread; exportComplete fires only after the
                // whole file is written or has failed.
                bool bSuccess = CSVExporter.CreateCSVfile(pRecords, pPath, true, arrFilterCols);
                if (null != exportComplete)
                    exportComplete(bSuccess);
                if (null != CSVExporter)
                {
                    // Unsubscribing with a new delegate instance works because delegate removal
                    // compares target and method, not reference.
                    CSVExporter.updateExportPercent -= new CSVReport.updateExportPercentage(f_CSVExporter_updateExportPercent);
                    CSVExporter = null;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "ExportDataToCSV", exp);
            }
        }

        private static void f_CSVExporter_updateExportPercent(int Percentage)
        {
            if (null != updateExportPercent)
                updateExportPercent(Percentage);
        }

        /// <summary>
        /// Method to start analysis
        /// </summary>
        /// <param name="SelDriveLetter">Seleced drive Letter/Name</param>

        public static void StartAnalysis(string SelDriveLetter)
        {
            try
            {
                //recreate if released after a completed analysis
                if (null == m_objPartitionHandler)
                    m_objPartitionHandler = new PartitionHandler();

                // Handlers are added on every start, and stop or completion release the handler or
                // worker; if neither happened, a second start would subscribe twice and every
                // record would be processed twice.
                registedEvents();

                //Initialize both the table
                InitTable(ref m_dtblTransactions);
                // Clearing instead of replacing keeps the same DataTable instances, so a grid
                // already bound to them sees the new run.
                InitTable(ref m_DtblGrouped);
                m_prevCreated = DateTime.MinValue;
                m_prevIdentifier = string.Empty;

                if (null == bGWorkerThread)
                    bGWorkerThread = new BackgroundWorker();

                // Completion sets the worker to null, so it is recreated above and its handlers
                // must be attached again before RunWorkerAsync.
                registerWorkerThreadEvents();

                //Handle stop analysis 
                //recreate if analysis stopped
                if (ANALYSIS_STOPPED)
                {
                    // After a stop, the old handler is replaced rather than reused. Events were
                    // already subscribed above on the old instance; those stay attached to the
                    // discarded handler.
                    m_objPartitionHandler = new PartitionHandler();
                    registedEvents();
                    ANALYSIS_STOPPED = false;
                }
                // Throws if the worker is still busy; the exception is logged and the call returns
                // with no new run started.
                bGWorkerThread.RunWorkerAsync(SelDriveLetter);

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "StartAnalysis", exp);
            }
        }

        /// <summary>
        /// Method to stop analysis
        /// </summary>
        /// <returns>True on successfully stopped; otherwise false</returns>
        public static bool StopAnalysis()
        {
            try
            {
                // The returned flag both reports success and suppresses the completion handling in
                // bGWorkerThread_RunWorkerCompleted.
                ANALYSIS_STOPPED = m_objPartitionHandler.StopAnalysis();

                // Only a stopped run lets go of its worker; one that could not be stopped keeps it,
                // so its completion still arrives.
                if (ANALYSIS_STOPPED)
                {
                    UnregisterWorkerThreadEvents();

                    // Dropping the reference makes StartAnalysis build a fresh worker; the running
                    // one keeps working until AnalyzeLogFile returns.
                    bGWorkerThread = null;
                }

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "StopAnalysis", exp);
            }
            return ANALYSIS_STOPPED;
        }

        /// <summary>
        /// Method to re-initialize datatable even before ANALYSIS STARTS
        /// </summary>
        /// <param name="p_dtbl">Table</param>
        private static void InitTable(ref DataTable p_dtbl)
        {
            // Columns are added only when the table is first created; later runs only clear rows
            // and keep columns added by copyFirstRow.
            if (null == p_dtbl)
            {
                p_dtbl = new DataTable();
                AddColumns(p_dtbl);
            }
            else
                p_dtbl.Rows.Clear();
        }

        /// <summary>
        /// Method to unregister the events
        /// </summary>
        private static void UnregisterWorkerThreadEvents()
        {
            bGWorkerThread.DoWork -= new System.ComponentModel.DoWorkEventHandler(bGWorkerThread_DoWork);
            bGWorkerThread.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(bGWorkerThread_RunWorkerCompleted);
          
        }
        /// <summary>
        /// Method to Register the events
        /// </summary>
        private static void registerWorkerThreadEvents()
        {
            bGWorkerThread.DoWork += new System.ComponentModel.DoWorkEventHandler(bGWorkerThread_DoWork);
            bGWorkerThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bGWorkerThread_RunWorkerCompleted);
          
        }



        /// <summary>
        /// Method to add columns to table
        /// </summary>
        /// <param name="p_TabToUpdate">Ref of table to which
        ///  new columns to be added</param>
        private static void AddColumns(DataTable p_TabToUpdate)
        {

            try
            {
                if (null == p_TabToUpdate)
                    p_TabToUpdate = new DataTable();

                // The column set comes from LogParser.m_dictTransTblCols, so both tables share the
                // parser's schema; existing names are skipped to avoid DuplicateNameException.
                foreach (KeyValuePair<string, Type> KVK in LogParser.m_dictTransTblCols)
                {
                    if (!p_TabToUpdate.Columns.Contains(KVK.Key))
                        p_TabToUpdate.Columns.Add(KVK.Key, KVK.Value);
                }
                // The report's search copies these from either table, so both carry them.
                p_TabToUpdate.Columns.Add(ExtraCols.SUBSEQ_RENAME_OPER, typeof(String));
                p_TabToUpdate.Columns.Add(ExtraCols.SUBSEQ_DELETE_OPER, typeof(String));

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "AddColumns", exp);
            }
        }

        #region EVENTS WITH PARTITION HANDLER

        private static void registedEvents()
        {
            m_objPartitionHandler.recordFound += new PartitionHandler.RecordFoundEvent(m_objPartitionHandler_recordFound);
            m_objPartitionHandler.updatePercent += new PartitionHandler.updatePercentage(m_objPartitionHandler_updatePercent);
        }

        private static void UnregistedEvents()
        {
            m_objPartitionHandler.recordFound -= new PartitionHandler.RecordFoundEvent(m_objPartitionHandler_recordFound);
            m_objPartitionHandler.updatePercent -= new PartitionHandler.updatePercentage(m_objPartitionHandler_updatePercent);
        }
        #endregion

       
        /// <summary>
        /// handles work completed event
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event</param>
        private static void bGWorkerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On a stopped run the handler and worker are left as they are; StopAnalysis and
            // StartAnalysis take care of replacing them.
            if (!ANALYSIS_STOPPED)
            {
                RemoveDupFrmGroupedTab();
                if (null != analysisComplete)
                    analysisComplete();

                // Releasing the handler here is why StartAnalysis recreates it when it is null.
                if (null != m_objPartitionHandler)
                {
                    UnregistedEvents();
                    m_objPartitionHandler = null;
                }
                if (null != bGWorkerThread)
                {
                    UnregisterWorkerThreadEvents();
                    bGWorkerThread = null;
                }
            }
        }

        /// <summary>
        /// Method to remove duplicates created by renameop in grouped table
        /// </summary>
        private static void RemoveDupFrmGroupedTab()
        {

            try
            {
                // Keeps only the first row for each Created/ID pair. A deleted row that was loaded
                // stays in Rows with state Deleted until AcceptChanges and is skipped; Select skips
                // such rows by default.
                if (m_DtblGrouped != null && m_DtblGrouped.Rows.Count > 0)
                {
                    for (int i = 0; i < m_DtblGrouped.Rows.Count; i++)
                    {

                        DataRow row = m_DtblGrouped.Rows[i];
                        if (DataRowState.Deleted != row.RowState && DBNull.Value != row["Created"] && DBNull.Value != row["ID"] &&
                            DBNull.Value != row["Operation"] &&
                            !String.IsNullOrEmpty((string)row["ID"]) && !String.IsNullOrEmpty((string)row["Operation"]))
                        {
                            DateTime created = (DateTime)row["Created"];
                            string strid = (string)row["ID"];
                            string op = (string)row["Operation"];

                            // Round-trip "o" format keeps ticks, so only rows with the exact same
                            // timestamp match. An ID containing a quote would break the filter
                            // expression and be caught below.
                            String sSelCondition = String.Format(m_dtblTransactions.Locale, "Created = '{0:o}'", created) + " AND ID ='" + strid + "'";
                            DataRow[] rowsGrouped = m_DtblGrouped.Select(sSelCondition);
                            if (rowsGrouped != null && rowsGrouped.Length > 1)
                            {
                                for (int j = 1; j < rowsGrouped.Length; j++)
                                {
                                    rowsGrouped[j].Delete();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "RemoveDupFrmGroupedTab", exp);
            }
        }
        /// <summary>
        /// Event - invoked on RunWorkerAsync - gets invoked on the background thread
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event</param>
        private static void bGWorkerThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string SelDriveLetter = (string)e.Argument;
                // Runs on the worker thread; recordFound and updatePercent callbacks fire from
                // inside this call and write to the shared DataTables, which are not thread-safe.
                m_objPartitionHandler.AnalyzeLogFile(SelDriveLetter);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "bGWorkerThread_DoWork", exp);

            }

        }

        /// <summary>
        /// Handler - receives the Percentage completion along with new row found == temp storage
        /// </summary>
        /// <param name="Percentage">Percent done</param>
        private static void m_objPartitionHandler_updatePercent(int Percentage)
        {
            try
            {
                if (null != updatePercent)
                    updatePercent(Percentage);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "m_objPartitionHandler_updatePercent", exp);
            }

        }

        /// <summary>
        /// Handler - Gets invoked if a new row found
        /// </summary>
        /// <param name="rowFound">ref row found</param>

        private static void m_objPartitionHandler_recordFound(DataRow rowFound)
        {
            try
            {
                // Renamed records always pass Exists, so renames are kept even when their
                // timestamp repeats.
                if (!Exists(rowFound))
                {
                    #region ADD DETAILS IN REAL TABLE
                    DataRow m = m_dtblTransactions.NewRow();

                    // Copies only the parser's columns, so extra columns on rowFound are dropped.
                    foreach (KeyValuePair<string, Type> kv in LogParser.m_dictTransTblCols)
                    {
                        m[kv.Key] = rowFound[kv.Key];
                    }

                    m_dtblTransactions.Rows.Add(m);
                    string[] cols = { "Created", "ID" }; //Columns to filter
                    // Grouping is by Created plus ID; the row must already be in
                    // m_dtblTransactions because the grouped lookup falls back to selecting from
                    // that table.
                    AddRowToGroupedTab(cols, m);
                    #endregion
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "m_objPartitionHandler_recordFound", exp);
            }
        }

        /// <summary>
        /// Method to add row to grouped table
        /// </summary>
        /// <param name="GroupByColNames"> Col Names to group</param>
        /// <param name="currRow">Curr Row added in main table</param>
        private static void AddRowToGroupedTab(string[] GroupByColNames, DataRow currRow)
        {
            DataRow[] drows = null;
            try
            {
                object oCreated = currRow["Created"];
                object oIdentifier = currRow["ID"];
                // Rows without a timestamp or ID are never grouped, and the previous key is left
                // unchanged.
                if (DBNull.Value == oCreated || DBNull.Value == oIdentifier)
                    return;


                m_currCreated = (DateTime)oCreated;
                m_currIdentifier = (string)oIdentifier;

                // First record, or the timestamp or the ID changed: only a record whose Created/ID
                // pair equals the previous one's is skipped.
                if (DateTime.Compare(DateTime.MinValue, m_prevCreated) == 0 ||
                        DateTime.Compare(m_currCreated, m_prevCreated) != 0 ||
                        m_prevIdentifier != m_currIdentifier)
                {
                    string strFilterGroupBy = String.Format(m_dtblTransactions.Locale, GroupByColNames[0] + " = '{0:o}'", m_currCreated) +
                              " AND " + GroupByColNames[1] +
                               " ='" + m_currIdentifier + "'";
                    string strOrderBy = "RowIndex ASC";

                    /*This code is to bypass the record if the record whose Operation = 'Renamed'when Renamed is grouped */
                    if (null != m_DtblGrouped && m_DtblGrouped.Rows.Count > 0)
                    {
                        // An existing group for this key is only annotated with later
                        // Renamed/Deleted operations; no new grouped row is added.
                        drows = m_DtblGrouped.Select(strFilterGroupBy, strOrderBy);
                        if (drows.Length == 0)
                        {
                            // Only when no group exists yet is the earliest matching transaction,
                            // by RowIndex, copied in as the group row.
                            drows = m_dtblTransactions.Select(strFilterGroupBy, strOrderBy);
                        }
                        else
                        {
                            if (DBNull.Value != drows[0]["Operation"])
                            {
                                string grpOpr = (string)drows[0]["Operation"];

                                if (DBNull.Value != currRow["Operation"] && !String.IsNullOrEmpty((string)currRow["Operation"]))
                                {
                                    string currOper = (string)currRow["Operation"];

                                    switch (grpOpr)
                                    {
                                        case "Created":
                                            if ("Renamed" == currOper)
                                            {
                                                drows[0]["SubsqRenameOper"] = "Renamed";
                                            }
                                            if ("Deleted" == currOper)
                                            {
                                                drows[0]["SubsqDeleteOper"] = "Deleted";
                                            }
                                            break;
                                        case "Renamed":
                                            if ("Deleted" == currOper)
                                            {
                                                drows[0]["SubsqDeleteOper"] = "Deleted";
                                            }
                                            break;
                                    }
                                }
                            } //End of  if (DBNull.Value !=drows[0]["Operation"])
                        }


                    }
                    else
                    {
                        drows = m_dtblTransactions.Select(strFilterGroupBy, strOrderBy);
                    }

                    // Only a transaction row starts a group; in the annotate branch drows is the
                    // existing group, which is not copied again.
                    if (drows != null && drows.Length > 0 && drows[0].Table == m_dtblTransactions)
                    {
                        copyFirstRow(drows[0]);
                    }
                }
                m_prevCreated = m_currCreated;
                m_prevIdentifier = m_currIdentifier;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "AddRowToGroupedTab", exp);
            }
        }

        /// <summary>
        /// Method to Copy row with all fields
        /// </summary>
        /// <param name="p_Row"></param>
        private static void copyFirstRow(DataRow p_Row)
        {
            if (p_Row == null)
            {
                return;
            }

            if (null == m_DtblGrouped)
                return;

            try
            {
                DataRow r = m_DtblGrouped.NewRow();
                // Marker columns are added lazily so the group rows can carry later rename/delete
                // flags that the parser schema lacks.
                if (!m_DtblGrouped.Columns.Contains("SubsqRenameOper"))
                    m_DtblGrouped.Columns.Add("SubsqRenameOper", typeof(String));

                if (!m_DtblGrouped.Columns.Contains("SubsqDeleteOper"))
                    m_DtblGrouped.Columns.Add("SubsqDeleteOper", typeof(String));

                // Any transaction column missing from the grouped table is added with the same
                // type before copying, so the two schemas stay compatible.
                foreach (DataColumn dc in p_Row.Table.Columns)
                {
                    if (!m_DtblGrouped.Columns.Contains(dc.ColumnName))
                        m_DtblGrouped.Columns.Add(dc.ColumnName, dc.DataType);

                    r[dc.ColumnName] = p_Row[dc.ColumnName];
                }

                m_DtblGrouped.Rows.Add(r);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "copyFirstRow", exp);
            }


        }

        /// <summary>
        /// Method to check whether a record exists or not in transaction tab
        /// </summary>
        /// <param name="rowFound">row found</param>
        /// <returns></returns>

        private static bool Exists(DataRow rowFound)
        {
            bool bRetVal = false;
            try
            {
                object oCreated = rowFound["Created"];
                object oOper = rowFound["Operation"];

                // Only records with both Created and Operation are checked; anything else counts
                // as new.
                if (DBNull.Value != oCreated && DBNull.Value != oOper)
                {
                    DateTime created = (DateTime)oCreated;

                    string oper = (string)oOper;

                    if (oper != "Renamed")
                    {

                        string strSearchCon1 = String.Format(m_dtblTransactions.Locale, "Created = '{0:o}'", created);
                        String strSearchCondition = strSearchCon1 + " AND Operation= '" + oper + "' AND ID = '" + rowFound["ID"] + "'";
                        // A record counts as duplicate when another one has the same exact
                        // timestamp, operation and ID.
                        DataRow[] drowSearch = m_dtblTransactions.Select(strSearchCondition);
                        if (drowSearch.Length > 0)
                            bRetVal = true;
                    }
                }

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "Exists", exp);
            }

            return bRetVal;
        }

        /// <summary>
        /// Method to get drives from system on 
        /// which analysis can be performed
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllPartitions()
        {
            DataTable dtRetVal = null;
            try
            {
                //recreate if released after a completed analysis
                if (null == m_objPartitionHandler)
                    m_objPartitionHandler = new PartitionHandler();
                dtRetVal = m_objPartitionHandler.getAllDrivesInfo();
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLS_NAME, "GetAllPartitions", exp);
            }
            return dtRetVal;
        }

    }
}
