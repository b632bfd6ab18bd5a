/*
 * Builds a WinForms user control with two tabs over tables that BussinessLogicManager holds
 * statically. On the View tab, a folder tree built from the drive-letter paths of the grouped rows
 * selects the rows of one folder. On the Search tab, a grid shows grouped rows narrowed by a date
 * range, operation check boxes and free text. Selecting a row in either grid fills a timeline
 * control with the transactions that share that row's Created time and ID, in row-index order.
 * Rows reach the search grid only through AddRow, which copies them into m_dtblSrc, and
 * RemoveDuplicateRows then keeps one row per Created and ID pair. The check-box handlers detach
 * and re-attach each other so that a box set in code does not start a second reload.
 */
#region NameSpaces used in this Page
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Runtime.InteropServices;
using NTFSLogParser;
using System.Drawing;
using NTFSLogAnalyzer.Presenters;
using NTFSLogAnalyzer.Model;
#endregion

namespace NTFSLogAnalyzer.Views
{
    /// <summary>
    /// User control that owns the search table, the two lazily created timeline controls and the
    /// presenter that runs the CSV export.
    /// </summary>
    public class LogReport_View : UserControl
    {

        /// <summary>
        /// Shared by every instance. Each catch block in this class logs through it with CLS_NAME
        /// and the method name and none rethrows, so a failure shows only in the log and the screen
        /// keeps its last state.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");//Log File Object
        /// <summary>
        /// Class name written into every log entry by the catch blocks.
        /// </summary>
        private const string CLS_NAME = "LogReport_View";
        /// <summary>
        /// Created in the constructor; it runs the CSV export and raises the progress and
        /// completion events handled below.
        /// </summary>
        private LogReport_Presenter mPresenter;

        #region SHFILEINFO File Attribute Constants
        /// <summary>
        /// These values are bit flags that are ORed together into the uFlags argument of
        /// SHGetFileInfo; GetFileIcon combines ICON, SMALLICON, USEFILEATTRIBUTES and, for folders,
        /// OPENICON.
        /// </summary>
        public const uint SHGFI_ICON = 0x000000100;     // get icon
        public const uint SHGFI_DISPLAYNAME = 0x000000200;     // get display name
        public const uint SHGFI_TYPENAME = 0x000000400;     // get type name
        public const uint SHGFI_ATTRIBUTES = 0x000000800;     // get attributes
        public const uint SHGFI_ICONLOCATION = 0x000001000;     // get icon location
        public const uint SHGFI_EXETYPE = 0x000002000;     // return exe type
        public const uint SHGFI_SYSICONINDEX = 0x000004000;     // get system icon index
        public const uint SHGFI_LINKOVERLAY = 0x000008000;     // put a link overlay on icon
        public const uint SHGFI_SELECTED = 0x000010000;     // show icon in selected state
        public const uint SHGFI_ATTR_SPECIFIED = 0x000020000;     // get only specified attributes
        /// <summary>
        /// Zero, so it sets no bit; leaving SHGFI_SMALLICON out of the flags has the same effect.
        /// </summary>
        public const uint SHGFI_LARGEICON = 0x000000000;     // get large icon
        public const uint SHGFI_SMALLICON = 0x000000001;     // get small icon
        public const uint SHGFI_OPENICON = 0x000000002;     // get open icon
        public const uint SHGFI_SHELLICONSIZE = 0x000000004;     // get shell size icon
        public const uint SHGFI_PIDL = 0x000000008;     // pszPath is a pidl
        public const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;     // use passed dwFileAttribute
        public const uint SHGFI_ADDOVERLAYS = 0x000000020;     // apply the appropriate overlays
        public const uint SHGFI_OVERLAYINDEX = 0x000000040;     // Get the index of the overlay
        #endregion

        #region SHFILEINFO structure
        /// <summary>
        /// Shell call that fills the SHFILEINFO passed by ref; GetFileIcon reads the icon handle
        /// from shfi.hIcon rather than from the returned value.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        /// <summary>
        /// Frees an icon handle the shell handed out; GetFileIcon calls it after taking its own
        /// copy of the icon.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "DestroyIcon")]
        public static extern bool DestroyIcon(IntPtr hIcon);
        #endregion SHFILEINFO structure

        /// <summary>
        /// Collects the names of the columns AddColumns hides: bool columns, the segment ID,
        /// operation and short-name columns, and REDOOPCODE with every text column after it. The
        /// list is passed unchanged to the presenter with each export.
        /// </summary>
        ArrayList m_arrFilterColList = new ArrayList();
        ArrayList m_arrGroupByColIndexes = new ArrayList();
        /// <summary>
        /// Backing table of the search grid. It stays null until AddColumns finds the grouped
        /// table, and AddRow, ClearGrid and the export all work on this one instance.
        /// </summary>
        DataTable m_dtblSrc = null;
        /// <summary>
        /// Maps a Created time to the rows of its group, filled by GroupRowsOnColumns; it is keyed
        /// by time alone, so a second group with the same time but another ID is not stored.
        /// </summary>
        Dictionary<DateTime, DataRow[]> m_dictGroups = new Dictionary<DateTime, DataRow[]>();
        /// <summary>
        /// Becomes true after the first LoadAllRecords, so later calls add grid rows but no longer
        /// walk each row into the tree.
        /// </summary>
        bool TreeViewCreated = false;//To update the Tree View
        #region File Attributes Constants
        //For showing file icons
        uint FILE_ATTRIBUTE_NORMAL = 0x80;
        /// <summary>
        /// Holds 0x10, the same value as SHGFI_USEFILEATTRIBUTES; passed as dwFileAttributes it
        /// asks the shell for the directory icon.
        /// </summary>
        uint FILE_ATTRIBUTE_DIRECTORY = SHGFI_USEFILEATTRIBUTES;//0x10;
        /// <summary>
        /// Put at image index 0 of the tree's ImageList, which every tree node uses.
        /// </summary>
        Icon m_FolderIcon = null;
        #endregion
        /// <summary>
        /// Timeline on the View tab, created on the first selection that finds transactions, then
        /// reused through ClearActivities and AddActivities.
        /// </summary>
        TimeLineActivity m_TimelineViewTab = null;
        /// <summary>
        /// Timeline on the Search tab, with the same lazy creation and reuse as the View tab's
        /// timeline.
        /// </summary>
        TimeLineActivity m_TimeLineSearchTab = null;
        #region SHFILEINFO argument flags
        //SHGFI_ICON
        //Retrieve the file's icon. The icon is returned in the hIcon member of the structure pointed to by psfi. The caller is responsible for destroying the icon by using the Win32 DestroyIcon function.

        //SHGFI_DISPLAYNAME
        //Retrieve the name as it is displayed in the Windows Explorer or File Open dialog box. The name is returned in the szDisplayName member of the structure.

        //SHGFI_SYSICONINDEX
        //Retrieve the index of a system image list icon. If successful, the index is returned in the iIcon member of the structure.

        //SHGFI_TYPENAME
        //Retrieve the string that describes the file's type.

        //SHGFI_ATTRIBUTES
        //Retrieve the item attributes. The attributes are copied to the dwAttributes member of the structure. The attributes in dwAttributes are SFGAO_ values as described by the IShellFolder::GetAttributesOf member of the IShellFolder interface. Any of these attributes are returned as the attributes of file object for which information is being retrieved.

        //SHGFI_ICONLOCATION
        //Retrieve the name of the file that contains the icon representing the file specified by pszPath, as returned by the IExtractIcon::GetIconLocation member of the IExtractIcon interface. The name of the file containing the icon is returned in the szDisplayName member of the structure. The icon's index is returned in the iIcon member of the structure.

        //SHGFI_EXETYPE
        //Retrieve the file type of an executable file. The return value indicates the type of the executable file.

        //SHGFI_LARGEICON
        //Modify SHGFI_ICON, causing the function to retrieve the file's large icon. The SHGFI_ICON flag must also be set.

        //SHGFI_LINKOVERLAY
        //Modify SHGFI_ICON, causing the function to add the link overlay to the file's icon. The SHGFI_ICON flag must also be set.

        //SHGFI_OPENICON
        //Modify SHGFI_ICON, causing the function to retrieve the file's open icon. Also used to modify SHGFI_SYSICONINDEX, causing the function to return the handle to the system image list that contains the file's small open icon. A container object displays an open icon to indicate that the container is open. The SHGFI_ICON and/or SHGFI_SYSICONINDEX flag must also be set.

        //SHGFI_PIDL
        //Indicates that pszPath is the address of an ITEMIDLIST structure rather than a path name.

        //SHGFI_SELECTED
        //Modify SHGFI_ICON, causing the function to blend the file's icon with the system highlight color. The SHGFI_ICON flag must also be set.

        //SHGFI_SHELLICONSIZE
        //Modify SHGFI_ICON, causing the function to retrieve a Shell-sized icon. If this flag is not specified the function sizes the icon according to the system metric values.

        //SHGFI_SMALLICON
        //Modify SHGFI_ICON, causing the function to retrieve the file's small icon. Also used to modify SHGFI_SYSICONINDEX, causing the function to return the handle to the system image list that contains small icon images. The SHGFI_ICON and/or SHGFI_SYSICONINDEX flag must also be set.

        //SHGFI_USEFILEATTRIBUTES
        //Indicates that pszPath is not necessarily a valid path. The function retrieves information based solely on the file name extension and the value of the dwFileAttributes parameter. 
        #endregion

        /// <summary>
        /// User Control Constructor
        /// </summary>
        public LogReport_View()
        {
            // Must run first: it creates every control and attaches the designer handlers,
            // including the All box's CheckedChanged handler that the last line of this
            // constructor relies on.
            this.InitializeComponent();

            // A fresh ImageList is set before any node exists, so the folder icon is at index 0
            // when nodes start using ImageIndex 0.
            treeViewVolume.ImageList = new ImageList();
            try
            {
                // The name need not exist on disk, because the flags tell the shell to answer from
                // the attributes alone. GetFileIcon catches its own failures and returns null, so
                // this catch only guards the call itself.
                m_FolderIcon = GetFileIcon("test", true);
            }
            catch (Exception)
            {

            }
            treeViewVolume.ImageList.Images.Add(m_FolderIcon);
            // Presenter and its event handlers are set up before the user can press Export.
            mPresenter = new LogReport_Presenter();
            registerPresenterEvents();

            // Must come before the All box is checked: that handler loads rows through AddRow,
            // which needs m_dtblSrc and its columns.
            AddColumns();
            // Going from false to true raises CheckedChanged. The handler builds the tree through
            // LoadAllRecords, then runs the search with empty text, so the grid opens showing
            // grouped rows within the pickers' date range.
            sysCheckBoxShowAll.Checked = true;
        }
        /// <summary>
        /// Subscribes once per view, with no matching unsubscribe, so the presenter's events reach
        /// this view for as long as both exist.
        /// </summary>
        void registerPresenterEvents()
        {
            mPresenter.updateExportPercent += new LogReport_Presenter.updateExportPercentage(mPresenter_updateExportPercent);
            mPresenter.exportComplete += new LogReport_Presenter.ExportCompleteEventHandler(mPresenter_exportComplete);
        }
        /// <summary>
        /// The progress bar is hidden on any outcome; only a successful export shows an alert, and
        /// a failed one ends silently here.
        /// </summary>
        void mPresenter_exportComplete(bool Success)
        {
            sysProgressBarExportProgress.Visible = false;
            if (Success)
            {
                PrinoVex.Gadgets.Util.ShowAlert("PrinoVex", "PrinoVex NTFS Log Analyzer", "Export to csv completed successfully.", 
                                                PrinoVex.Gadgets.Choice.OK, PrinoVex.Gadgets.IconType.INFORMATION);
            }
        }
        /// <summary>
        /// Mirrors the presenter's progress into the bar and the label; a value of 42 shows as "42
        /// %".
        /// </summary>
        void mPresenter_updateExportPercent(int Percentage)
        {
            sysProgressBarExportProgress.Value = Percentage;
            sysLabelPercent.Text = Percentage.ToString() + " %";
        }
        /// <summary>
        /// Builds the search table schema and the matching grid columns from the grouped table,
        /// choosing which columns are visible and which go to the export's hidden-column list.
        /// </summary>
        private void AddColumns()
        {
            try
            {
                // With no grouped table loaded, nothing is built and m_dtblSrc stays null, so
                // later AddRow calls fail and are logged.
                if (null != BussinessLogicManager.m_DtblGrouped)
                {
                    m_dtblSrc = new DataTable();
                    // The grid gets the table while it still has no columns; columns and rows are
                    // later added to this same instance, so the binding never has to be replaced.
                    sysDataGridViewData.SetVirtualDataSource(m_dtblSrc);
                    bool HideRedoOp = false;
                    foreach (DataColumn column in BussinessLogicManager.m_DtblGrouped.Columns)
                    {
                        // Only string, bool, DateTime and Int16 columns are copied, which is the
                        // same type rule AddRow uses when it copies values; columns of any other
                        // type appear in neither the table nor the grid.
                        if (column.DataType == typeof(string) || column.DataType == typeof(bool) || column.DataType == typeof(DateTime) || column.DataType == typeof(Int16))
                        {
                            m_dtblSrc.Columns.Add(column.ColumnName, column.DataType);

                            // Bool columns become hidden check-box columns and are listed for the
                            // export.
                            if (column.DataType == typeof(bool))
                            {
                                DataGridViewColumn ViewTabColumn = new DataGridViewCheckBoxColumn();
                                ViewTabColumn.Name = column.ColumnName;
                                ViewTabColumn.HeaderText = column.ColumnName;
                                ViewTabColumn.Visible = false;
                                ViewTabColumn.DataPropertyName = column.ColumnName;
                                m_arrFilterColList.Add(column.ColumnName);
                                this.sysDataGridViewData.Columns.Add(ViewTabColumn);
                            }
                            if (column.DataType == typeof(string) || column.DataType == typeof(DateTime) || column.DataType == typeof(Int16))
                            {
                                DataGridViewColumn ViewTabColumn = new DataGridViewTextBoxColumn();
                                ViewTabColumn.Name = column.ColumnName;
                                ViewTabColumn.HeaderText = column.ColumnName;
                                ViewTabColumn.Visible = this.Visible;
                                ViewTabColumn.DataPropertyName = column.ColumnName;

                                // Segment ID, operation and short name stay in the table, which
                                // the timeline lookups read from the selected row's cells, but
                                // they are hidden in the grid.
                                if (column.ColumnName == BussinessLogicManager.SEGMENTIDCOL 
                                    || column.ColumnName == BussinessLogicManager.OPERATIONCOL
                                    || column.ColumnName == BussinessLogicManager.SHORTNAMECOL)
                                {
                                    ViewTabColumn.Visible = false;
                                    m_arrFilterColList.Add(column.ColumnName);
                                }
                                //This chunk of code is to remove RedoOpcode Column From UI + Removing it from filter columns for db expression
                                if(column.ColumnName == BussinessLogicManager.REDOOPCODE)
                                    HideRedoOp = true;
                                // HideRedoOp is never reset. From REDOOPCODE onward, every text
                                // column is hidden and listed: with text columns A, REDOOPCODE, B,
                                // C in that order, only A stays visible.
                                if (HideRedoOp)
                                {
                                    ViewTabColumn.Visible = false;
                                    m_arrFilterColList.Add(column.ColumnName);
                                }
                                this.sysDataGridViewData.Columns.Add(ViewTabColumn);
                            }
                        }
                    }

                    // If the grouped table did not supply these columns, the grid still gets a
                    // hidden column of that name. AddRow writes both names into m_dtblSrc, so the
                    // grouped table must carry them with one of the four accepted types.
                    if (!this.sysDataGridViewData.Columns.Contains(BussinessLogicManager.SUBSQRENAMEOPER))
                    {
                        DataGridViewColumn ViewTabColumn = new DataGridViewTextBoxColumn();
                        ViewTabColumn.Name = BussinessLogicManager.SUBSQRENAMEOPER;
                        ViewTabColumn.HeaderText = BussinessLogicManager.SUBSQRENAMEOPER;
                        ViewTabColumn.Visible = false;
                        ViewTabColumn.DataPropertyName = BussinessLogicManager.SUBSQRENAMEOPER;
                        this.sysDataGridViewData.Columns.Add(ViewTabColumn);
                    }
                    if (!this.sysDataGridViewData.Columns.Contains(BussinessLogicManager.SUBSQDELETEOPER))
                    {
                        DataGridViewColumn ViewTabColumn = new DataGridViewTextBoxColumn();
                        ViewTabColumn.Name = BussinessLogicManager.SUBSQDELETEOPER;
                        ViewTabColumn.HeaderText = BussinessLogicManager.SUBSQDELETEOPER;
                        ViewTabColumn.Visible = false;
                        ViewTabColumn.DataPropertyName = BussinessLogicManager.SUBSQDELETEOPER;
                        this.sysDataGridViewData.Columns.Add(ViewTabColumn);
                    }

                    // Repaints the grid now that its columns are in place.
                    this.sysDataGridViewData.Update();
                }
            }
            catch (Exception ex)
            {
                // A failure here can leave m_dtblSrc with only part of its columns.
                m_objLogFile.LogError(CLS_NAME, "AddColumns", ex);
            }
        }
        /// <summary>
        /// Asks for a target file and starts the export of whatever the search grid currently
        /// holds.
        /// </summary>
        private void sysButtonExport_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog SaveFileDialog = new SaveFileDialog();
                SaveFileDialog.Title = "Export to CSV";
                SaveFileDialog.Filter = "Comma Seperated Values(*.csv)|*.csv";
                SaveFileDialog.FilterIndex = 1;
                SaveFileDialog.DefaultExt = "csv";
                // With OverwritePrompt the dialog itself asks before an existing file is replaced,
                // and RestoreDirectory puts the process's current directory back afterwards.
                SaveFileDialog.OverwritePrompt = true;
                SaveFileDialog.RestoreDirectory = true;
                SaveFileDialog.ValidateNames = true;
                if (DialogResult.OK == SaveFileDialog.ShowDialog())
                {
                    // The bar is shown before the export starts and is hidden again in
                    // mPresenter_exportComplete.
                    sysProgressBarExportProgress.Visible = true;
                    // Passes the live m_dtblSrc, so the export sees the current search result;
                    // m_arrFilterColList names the columns the grid hides.
                    mPresenter.ExportToCSV(SaveFileDialog.FileName,m_dtblSrc,m_arrFilterColList);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "sysButtonExport_Click", ex);
            }
        }
        /// <summary>
        /// Function to Load All Records
        /// </summary>
        internal void LoadAllRecords()
        {
            try
            {
                // Appends every grouped row without clearing first; callers clear the grid before
                // calling this.
                if (null != BussinessLogicManager.m_DtblGrouped)
                {
                    foreach (DataRow row in BussinessLogicManager.m_DtblGrouped.Rows)
                    {
                        //This row will be added to data grid view and also the treeview will be prepared.
                        AddRow(row);
                        // The tree is built only on the first call; TreeViewCreated is set after
                        // the loop.
                        if (!TreeViewCreated)
                            UpdateTreeView(row);
                    }
                    treeViewVolume.ExpandAll();
                    TreeViewCreated = true;
                    // The grid is refreshed once after all rows are in, not once per row.
                    this.sysDataGridViewData.UpdateSysGridView();

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "LoadAllRecords", ex.Message);
            }
        }

        /// <summary>
        /// Function used to Create and Update TreeView from Data Rows
        /// </summary>
        /// <param name="row">Data Table Row</param>
        private void UpdateTreeView(DataRow row)
        {
            #region Update Tree View

            try
            {
                // Rows with no Name, Folder Path or Operation add nothing to the tree.
                if (DBNull.Value != row["Name"] && DBNull.Value != row["Folder Path"] && DBNull.Value != row["Operation"])
                {
                    string Operation = (string)row["Operation"];
                    string FullPath = (string)row["Folder Path"];
                    // A directory adds its own name so that it becomes a node itself. A directory
                    // "Old" under "C:\Logs" gives "C:\Logs\Old", while a file in "C:\Logs" adds
                    // only "C:\Logs".
                    if ((DBNull.Value != row["IsDir"]) && (bool)row["IsDir"])
                    {
                        string Name = (string)row["Name"];
                        FullPath = System.IO.Path.Combine(FullPath, Name);
                    }

                    // Only drive-letter paths, whose second character is ':', are added; UNC or
                    // relative paths and rows with an empty operation are skipped.
                    if (string.IsNullOrEmpty(Operation) || string.IsNullOrEmpty(FullPath) || FullPath[1] != ':')
                        return;

                    //Seprate the Path using \\
                    string[] components = FullPath.Split(new char[] { '\\' });
                    // "C:\Logs\Old" splits into "C:", "Logs" and "Old", which AddPathComponents
                    // walks from the root down.
                    AddPathComponents(components);
                }
            }

            #endregion
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "UpdateTreeView", ex.Message);
            }
        }
        /// <summary>
        /// Function to Create the tree View node
        /// </summary>
        /// <param name="PathComponents">Array containing the drive and Folder name</param>
        private void AddPathComponents(string[] PathComponents)
        {
            // Every path hangs under the first root node. PathComponents[0] names that root only
            // when the tree is still empty, and later paths are added under it whatever drive they
            // start with.
            TreeNode Root = null;
            try
            {
                if (treeViewVolume.Nodes != null && (treeViewVolume.Nodes.Count > 0))
                    Root = treeViewVolume.Nodes[0];
                else
                {
                    Root = new TreeNode(PathComponents[0]);
                    Root.ImageIndex = 0;
                    if (!treeViewVolume.Nodes.Contains(Root))
                    {
                        treeViewVolume.Nodes.Add(Root);
                    }
                }

                TreeNode currentNode = null;
                //Now start from the second element
                for (int i = 1; i < PathComponents.Length; i++)
                {
                    string currentDir = PathComponents[i];
                    // Empty components come from a trailing or doubled backslash, as in "C:\",
                    // which splits into "C:" and ""; skipping them leaves the current node
                    // unchanged.
                    if (String.Empty == currentDir)
                    {
                        //Must be the last path component
                    }
                    else
                    {
                        //Check if this component is not contained in the root node, 
                        //Then it must be a directory, add it
                        if (!Root.Nodes.ContainsKey(currentDir))
                        {
                            currentNode = new TreeNode(currentDir);
                            currentNode.ImageIndex = 0;
                            currentNode.Name = currentDir;
                            Root.Nodes.Add(currentNode);
                            Root = currentNode;
                        }
                        else
                            Root = Root.Nodes[currentDir];
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLS_NAME, "AddPathComponents", e);
            }
        }
        /// <summary>
        /// Function to Add Row to the Memory Table
        /// </summary>
        /// <param name="row">Memory Table Row</param>      
        private void AddRow(DataRow row)
        {
            try
            {
                //This function will be used to add rows to the main data grid view in which all the log records will be pouplated
                DataRow newRow = m_dtblSrc.NewRow();
                // The parser's transaction-table column map decides which values are copied; each
                // of its names must also exist in m_dtblSrc, or the assignment throws.
                foreach (KeyValuePair<string, Type> Column in LogParser.m_dictTransTblCols)
                {
                    if (Column.Value == typeof(string) || Column.Value == typeof(bool) 
                        || Column.Value == typeof(DateTime) 
                        || (Column.Value == typeof(Int16) && DBNull.Value!=row[Column.Key]))
                    {
                        newRow[Column.Key] = row[Column.Key];
                    }
                }
                // These two names are written outside the column map, so both tables must have
                // them.
                newRow[BussinessLogicManager.SUBSQRENAMEOPER] = row[BussinessLogicManager.SUBSQRENAMEOPER];
                newRow[BussinessLogicManager.SUBSQDELETEOPER] = row[BussinessLogicManager.SUBSQDELETEOPER];
                // On any exception above, the catch skips this line and the row is not added.
                m_dtblSrc.Rows.Add(newRow);

            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLS_NAME, "AddRow", e.Message);
            }
        }
        /// <summary>
        /// Function to to Load the Search Result in the data grid after Search
        /// </summary>
        /// <param name="dtblAllTrans">All Transactions Table</param>
        /// <param name="searchText">Text to be matched</param>
        /// <param name="LogFrom">From Date</param>
        /// <param name="LogUpto">To Date</param>
        /// <param name="p_Operation">Type Of Operation - All/Created/Deleted/Renamed</param>
        private void LoadSearchResult(DataTable dtblAllTrans, string searchText, DateTime LogFrom, DateTime LogUpto, string p_Operation)
        {
            try
            {
                // Each load empties the description value label at the bottom of the Search tab.
                sysLblDesValue.Text = string.Empty;
                if (null != dtblAllTrans)
                {
                    DataRow[] SearchTransResult = null;
                    string SearchOr = " OR ";
                    string SearchAnd = " AND ";
                    string GreaterThanOrEq = " >= ";
                    string singleQuote = "'";
                    string LessThanOrEq = " <= ";

                    string searchCriteria = string.Empty;
                    string beginBracket = "[";
                    string endBracket = "]";
                    //Call function to construct Search string
                    if (p_Operation != "All")
                    {
                        searchCriteria = " ( Operation='" + p_Operation + "' )";
                        // The AND is added only when search text follows.
                        if (!string.IsNullOrEmpty(searchText))
                            searchCriteria += SearchAnd;
                    }

                    if (!string.IsNullOrEmpty(searchText))
                    {
                        // The user text is placed inside '...' in a LIKE expression, so embedded
                        // quotes must be doubled first, and wildcards and brackets are bracketed
                        // so that they match themselves.
                        searchText = System.Text.RegularExpressions.Regex.Replace(resolveSingleQuoteError(searchText), @"[\[\]*%]", "[$0]");
                        // Matches the text anywhere in the name, short name, old name or folder
                        // path. The bracketed names let a column name with spaces, such as Folder
                        // Path, stand in the expression.
                        string curSearchCriteria = " ( Name like '%" + searchText + "%'" + SearchOr + "ShortName like '%" + searchText + "%'"
                                            + SearchOr + beginBracket + BussinessLogicManager.OLDNAMECOL + endBracket + " like '%" + searchText + "%'" + SearchOr
                                            + beginBracket + BussinessLogicManager.FOLDERPATHCOL + endBracket + " like '%" + searchText + "%' ) ";
                        // With operation X and text t, the result so far is "( Operation='X' ) AND
                        // ( Name like '%t%' OR ... )".
                        if (string.Empty == searchCriteria)
                            searchCriteria = curSearchCriteria;
                        else searchCriteria += curSearchCriteria;
                    }

                    // The AND that joins the date clause is added only when something already
                    // precedes it. With "All" and no text, the filter is the date clause alone.
                    if ((!string.IsNullOrEmpty(searchText)) || (!string.IsNullOrEmpty(searchCriteria)))
                        searchCriteria += SearchAnd;

                    // The caller passes dates without time, so picking day D as the upper bound
                    // gives D+1 at 00:00 with <=, which covers the whole of day D.
                    LogUpto = LogUpto.AddDays(1);

                    // Both dates are concatenated in their default string form, inside single
                    // quotes, for the expression engine to parse back.
                    searchCriteria += " ( " + BussinessLogicManager.CREATEDCOL +
                                            GreaterThanOrEq +
                                            singleQuote + LogFrom + singleQuote + SearchAnd +
                                            BussinessLogicManager.CREATEDCOL + LessThanOrEq +
                                            singleQuote + LogUpto + singleQuote + " ) ";


                    //Filter the Records which match the search condition
                    SearchTransResult = dtblAllTrans.Select(searchCriteria);

                    foreach (DataRow row in SearchTransResult)
                    {
                        AddRow(row);
                    }
                    // Runs over the whole of m_dtblSrc, so copies added by earlier calls in the
                    // same search are collapsed as well.
                    RemoveDuplicateRows(m_dtblSrc);
                    this.sysDataGridViewData.UpdateSysGridView();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "LoadSearchResult", ex.Message);
            }
        }
        /// <summary>
        /// Function used to CLear the Grid
        /// </summary>
        private void ClearGrid()
        {
            // Clears the search table in place, keeping its columns and binding, and refreshes the
            // grid only if there was something to clear.
            if (null != m_dtblSrc)
                if (m_dtblSrc.Rows.Count > 0)
                {
                    m_dtblSrc.Rows.Clear();
                    this.sysDataGridViewData.UpdateSysGridView();
                }
        }
        private void sysButtonSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs a search from the text box, the date pickers and the check boxes, replacing
                // the grid's contents.
                string searchString = this.sysTxtBxSearch.Text;
                DataTable tmpData = m_dtblSrc.Copy();
                string Operation = getSelectedOperation();
                // Clears before loading, because each LoadSearchResult call appends.
                ClearGrid();
                // Having all three kinds checked is treated as All and searches the grouped table.
                // Otherwise the transactions table is searched for each checked kind in turn, and
                // the results add up in the grid.
                if (sysCheckBoxShowAll.Checked
                    || (sysCheckBoxCreated.Checked && sysCheckBoxRenamed.Checked && sysCheckBoxDeleted.Checked))
                {
                    // Value.Date strips the time of day, so the range runs from the start of the
                    // From day through the end of the To day.
                    LoadSearchResult(BussinessLogicManager.m_DtblGrouped, searchString, this.sysDateTimePickerFrom.Value.Date, this.sysDateTimePickerTo.Value.Date, "All");
                }
                else
                {
                    //This will be executed if one or two Checkboxes are checked..
                    LoadSearchResult(BussinessLogicManager.m_dtblTransactions, searchString, this.sysDateTimePickerFrom.Value.Date, this.sysDateTimePickerTo.Value.Date, Operation);
                    if (sysCheckBoxRenamed.Checked && BussinessLogicManager.OPERATION_RENAMED != Operation)
                        LoadSearchResult(BussinessLogicManager.m_dtblTransactions, searchString, this.sysDateTimePickerFrom.Value.Date, this.sysDateTimePickerTo.Value.Date, BussinessLogicManager.OPERATION_RENAMED);
                    if (sysCheckBoxDeleted.Checked && BussinessLogicManager.OPERATION_DELETED != Operation)
                        LoadSearchResult(BussinessLogicManager.m_dtblTransactions, searchString, this.sysDateTimePickerFrom.Value.Date, this.sysDateTimePickerTo.Value.Date, BussinessLogicManager.OPERATION_DELETED);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "sysButtonSearch_Click", ex);
            }
        }

        /// <summary>
        /// Function to return the Checked Operation
        /// </summary>
        /// <returns>Operation String</returns>
        private string getSelectedOperation()
        {
            // The first checked box in the order Created, Renamed, Deleted wins; with none
            // checked, the empty string is returned.
            string Operation = string.Empty;
            try
            {
                if (sysCheckBoxCreated.Checked)
                    Operation = BussinessLogicManager.OPERATION_CREATED;
                else if (sysCheckBoxRenamed.Checked)
                    Operation = BussinessLogicManager.OPERATION_RENAMED;
                else if (sysCheckBoxDeleted.Checked)
                    Operation = BussinessLogicManager.OPERATION_DELETED;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "getSelectedOperation", ex);
            }

            return Operation;
        }
        /// <summary>
        /// Shows in the Search tab's timeline the transactions behind the selected row.
        /// </summary>
        private void sysDataGridViewData_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // The timeline is emptied first, so a selection without matches leaves it blank.
                if (null != m_TimeLineSearchTab)
                    m_TimeLineSearchTab.ClearActivities();
                if (sysDataGridViewData.SelectedRows != null && sysDataGridViewData.SelectedRows.Count > 0)
                {
                    DataGridViewRow SelRow = sysDataGridViewData.SelectedRows[0];
                    string FolderPath = string.Empty;
                    // The hidden columns still carry values, so the cells can be read by column
                    // name.
                    object ObjFolderPath = SelRow.Cells[BussinessLogicManager.FOLDERPATHCOL].Value;
                    if(null != ObjFolderPath && DBNull.Value != ObjFolderPath)
                    {
                        FolderPath = (string)ObjFolderPath;
                    }
                    object tempObjValue = SelRow.Cells[BussinessLogicManager.SEGMENTIDCOL].Value;
                    string curID = string.Empty;
                    if (null != tempObjValue && DBNull.Value != tempObjValue)
                    {
                        curID = (string)tempObjValue;
                    }

                    tempObjValue = SelRow.Cells[BussinessLogicManager.CREATEDCOL].Value;
                    // Missing values fall back to an empty ID and DateTime.MinValue, which then
                    // match only transactions with those values.
                    DateTime curCreated = new DateTime();
                    if (null != tempObjValue && DBNull.Value != tempObjValue)
                    {
                        curCreated = (DateTime)tempObjValue;
                    }
                    
                    string searchCriteria, finalFilter;
                    DataRow[] rows;
                    // Formatted with the "o" round-trip pattern and the transaction table's
                    // Locale, the same way every Created lookup in this class is built.
                    searchCriteria = string.Format(
                            BussinessLogicManager.m_dtblTransactions.Locale,
                            "Created = '{0:o}'", curCreated);
                    FolderPath = resolveSingleQuoteError(FolderPath);
                    finalFilter = searchCriteria + " AND ID= '" + curID + "'";
                    string SortBy = BussinessLogicManager.ROWINDEXCOL + " ASC";

                    // Sorted by row index so the timeline lists the transactions in their table
                    // order.
                    rows = BussinessLogicManager.m_dtblTransactions.Select(finalFilter, SortBy);

                    if (rows.Length > 0)//Create only if there are records
                    {
                        // The timeline control is created once, on the first selection that finds
                        // rows, and is reused afterwards.
                        if (null == m_TimeLineSearchTab)
                        {
                            m_TimeLineSearchTab = new TimeLineActivity(rows);
                            this.panelSearchTabFileInfo.Controls.Add(m_TimeLineSearchTab);
                        }
                        else
                        {
                            m_TimeLineSearchTab.AddActivities(rows);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "sysDataGridViewData_SelectionChanged", ex);
            }
        }
        /// <summary>
        /// Function to load records
        /// </summary>
        /// <param name="dtblAllTrans">All Trans Table</param>
        /// <param name="p_Oper">Type of Operation</param>
        /// <param name="clearExistingRecords">whether to clear the existing records</param>
        private void LoadRecords(DataTable dtblAllTrans, string p_Oper, bool clearExistingRecords)
        {
            try
            {
                sysLblDesValue.Text = string.Empty;
                DataRow[] SearchTransResult = null;
                string SearchAnd = " AND ";
                string GreaterThanOrEq = " >= ";
                string singleQuote = "'";
                string LessThanOrEq = " <= ";

                //Filter on the Date range for volume records
                string filterOnDateRange = " ( ";

                // Unlike the search button's path, this uses the pickers' full values, time of day
                // included, and only the upper bound is moved one day later.
                DateTime dttmp = sysDateTimePickerTo.Value;
                dttmp = dttmp.AddDays(1);

                filterOnDateRange += " ( " + BussinessLogicManager.CREATEDCOL 
                                        + GreaterThanOrEq +
                                        singleQuote + sysDateTimePickerFrom.Value + singleQuote + SearchAnd +
                                        BussinessLogicManager.CREATEDCOL + LessThanOrEq +
                                        singleQuote + dttmp + singleQuote + " ) ";
                     
                filterOnDateRange += " ) ";
                //Filter the Records which match the search condition
                SearchTransResult = dtblAllTrans.Select(filterOnDateRange);

                if(clearExistingRecords)
                    ClearGrid();
                
                string searchCriteria;
                foreach (DataRow tmpRow in SearchTransResult)
                {
                    // Rows without a Created time or a non-empty segment ID cannot be matched to
                    // transactions and are skipped.
                    if ((DBNull.Value != tmpRow[BussinessLogicManager.CREATEDCOL]) && (DBNull.Value != tmpRow[BussinessLogicManager.SEGMENTIDCOL])
                        && !string.IsNullOrEmpty((string)tmpRow[BussinessLogicManager.SEGMENTIDCOL]))
                    {
                        DateTime curCreated = (DateTime)tmpRow[BussinessLogicManager.CREATEDCOL];
                        string curID = (string)tmpRow[BussinessLogicManager.SEGMENTIDCOL];
                        
                        searchCriteria = string.Format(
                            BussinessLogicManager.m_dtblTransactions.Locale,
                            "Created = '{0:o}'", curCreated)
                                                    + " AND ID ='" + curID + "'";

                        // Finds every transaction sharing this row's Created time and ID.
                        DataRow[] TransResult = BussinessLogicManager.m_dtblTransactions.Select(searchCriteria);
                        if (TransResult != null && TransResult.Length > 0)
                        {
                            foreach (DataRow tmp in TransResult)
                            {
                                if ((DBNull.Value != tmp[BussinessLogicManager.OPERATIONCOL]) &&
                                    !string.IsNullOrEmpty((string)tmp[BussinessLogicManager.OPERATIONCOL]))
                                {
                                    string curOperation = (string)tmp[BussinessLogicManager.OPERATIONCOL];
                                    if (curOperation == p_Oper)
                                    {
                                        // The grouped row is added once per matching transaction.
                                        // A segment with two transactions of this operation adds
                                        // the row twice, and the RemoveDuplicateRows call just
                                        // after the loop removes the copy.
                                        AddRow(tmpRow);
                                    }
                                }
                            }
                            RemoveDuplicateRows(m_dtblSrc);
                        }
                    }
                }

                this.sysDataGridViewData.UpdateSysGridView();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "LoadRecords", ex.Message);
            }
        }
        /// <summary>
        /// Appends every row whose Operation equals p_Operation, with no date filter; clearing the
        /// grid, removing duplicates and refreshing it are left to the caller.
        /// </summary>
        private void SearchRecordsOnOperation(DataTable dtblAllTrans, string p_Operation)
        {
            try
            {
                sysLblDesValue.Text = string.Empty;
                DataRow[] SearchTransResult = null;
                string searchCriteria = string.Empty;

                searchCriteria = "Operation='" + p_Operation + "'";
                SearchTransResult = dtblAllTrans.Select(searchCriteria);

                foreach (DataRow tmpRow in SearchTransResult)
                {
                    AddRow(tmpRow);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "SearchRecordsOnOperation", ex.Message);
            }
        }
        /// <summary>
        /// Shows the grouped rows whose folder path equals the selected node's path in the View tab
        /// grid.
        /// </summary>
        private void treeViewVolume_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                string beginBracket = "[";
                string endBracket = "]";

                // Joins the node texts with the tree's path separator, so node "Logs" under root
                // "C:" gives "C:\Logs".
                string FullPath = e.Node.FullPath;
                // The root alone yields "C:", so a backslash is added to match the folder path of
                // items at the top of the drive.
                if((treeViewVolume.Nodes.Count > 0) && (treeViewVolume.Nodes[0] == e.Node))
                    FullPath += @"\";
                DataRow[] rows = null;

                FullPath = resolveSingleQuoteError(FullPath);
                // An exact match, so only the folder's direct contents are listed and not those of
                // its subfolders.
                rows = BussinessLogicManager.m_DtblGrouped.Select(beginBracket + BussinessLogicManager.FOLDERPATHCOL + endBracket + "='" + FullPath + "'");
                if(rows.Length > 0)
                {
                    // Each selection builds a fresh table, and the old one is emptied before the
                    // grid is switched to the new one.
                    DataTable tempDataTable = new DataTable();
                    copyResultToDataTable(rows, tempDataTable);
                    if (null == sysDataGrid_ViewTab.DataSource)
                        sysDataGrid_ViewTab.DataSource = tempDataTable;
                    else
                    {
                        DataTable dtblCurView = (DataTable)sysDataGrid_ViewTab.DataSource;
                        if (dtblCurView.Rows.Count > 0)
                            dtblCurView.Rows.Clear();
                        sysDataGrid_ViewTab.DataSource = tempDataTable;
                    }

                    sysDataGrid_ViewTab.Refresh();
                    //Resolving Multi Select issue
                    //This is very important..else even if you are not clicking on Row
                    //Selection Changed will be fired because Fiils are being loaded in Grid.

                    if (sysDataGrid_ViewTab.Rows.Count > 0)
                    {
                        sysDataGrid_ViewTab.MultiSelect = false;
                        sysDataGrid_ViewTab.MultiSelect = true;
                        sysDataGrid_ViewTab.Rows[0].Selected = true;
                    }
                }
                else
                {
                    //Clear Records
                    if (null != m_TimelineViewTab)
                        m_TimelineViewTab.ClearActivities();
                    DataTable dtblView = null;
                    if (null != sysDataGrid_ViewTab.DataSource)
                    {
                        dtblView = (DataTable)sysDataGrid_ViewTab.DataSource;
                        if (dtblView.Rows.Count > 0)
                        {
                            dtblView.Rows.Clear();
                            m_dictGroups.Clear();
                        }
                    }

                }
            }
            catch (Exception ex)
            { 
                m_objLogFile.LogError(CLS_NAME, "treeViewVolume_AfterSelect", ex.Message); 
            }
        }
        /// <summary>
        /// Doubles each single quote so the text can sit inside '...' in a DataTable expression, so
        /// "it's" becomes "it''s"; a null argument throws.
        /// </summary>
        private string resolveSingleQuoteError(string FullPath)
        {
            if (-1 != FullPath.IndexOf("'"))
                FullPath = FullPath.Replace("'", "''");

            return FullPath;
        }
        
        /// <summary>
        /// Function which Copies the searched result's row into Data table to be displayed..
        /// </summary>
        /// <param name="result">Resultant Row</param>
        /// <param name="dtblSrc">Table in which searched results to be pouplated</param>
        private void copyResultToDataTable(DataRow[] result, DataTable dtblSrc)
        {
            // Copies each row into dtblSrc, adding any column it does not have yet with the source
            // type, then removes duplicates by Created and ID.
            if (null == result)
                return;

            try
            {
                foreach (DataRow row in result)
                {
                    DataRow newRow = dtblSrc.NewRow();
                    // The schema grows from the source rows, so an empty target table takes its
                    // columns from the first row copied.
                    foreach (DataColumn column in row.Table.Columns)
                    {
                        if (!dtblSrc.Columns.Contains(column.ColumnName))
                            dtblSrc.Columns.Add(column.ColumnName, column.DataType);
                        newRow[column.ColumnName] = row[column.ColumnName];
                    }
                    dtblSrc.Rows.Add(newRow);
                }
                RemoveDuplicateRows(dtblSrc);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "copyResultToDataTable", ex.Message); 
            }
        }
        
        /// <summary>
        /// Function used to Remove Duplicate Rows from the source Table..
        /// </summary>
        /// <param name="p_dtblSrc">Source table</param>
        private void RemoveDuplicateRows(DataTable p_dtblSrc)
        {
            try
            {
                // Keeps one row for each Created and ID pair and deletes the rest.
                if ((null != p_dtblSrc) && (p_dtblSrc.Rows.Count > 0))
                {
                    // Rows added with Rows.Add and never accepted are in the Added state, and
                    // Delete removes such rows from the collection at once, so Rows.Count is read
                    // again on each pass.
                    for (int i = 0; i < p_dtblSrc.Rows.Count; i++)
                    {
                        DataRow currentRow = p_dtblSrc.Rows[i];
                        object tempObjValue = currentRow[BussinessLogicManager.CREATEDCOL];
                        object tempObjFilter = currentRow[BussinessLogicManager.SEGMENTIDCOL];
                        if ((DBNull.Value != tempObjValue) && (DBNull.Value != tempObjFilter))
                        {
                            DateTime CurrentValue = (DateTime)tempObjValue;
                            string currenttFilter = (string)tempObjFilter;
                            // Rows with an empty ID or a Created of DateTime.MinValue are never
                            // treated as duplicates.
                            if (!string.IsNullOrEmpty(currenttFilter) && DateTime.MinValue != CurrentValue)
                            {
                                string searchCriteria, finalFilter;
                                DataRow[] Rows;
                                searchCriteria = string.Format(p_dtblSrc.Locale, "Created = '{0:o}'", CurrentValue);
                                finalFilter = searchCriteria + " AND ID= '" + currenttFilter + "'";
                                Rows = p_dtblSrc.Select(finalFilter);
                                // Three rows with the same Created and ID give three matches;
                                // indexes 1 and 2 are deleted and one row remains.
                                if (Rows.Length > 1)
                                {
                                    //Start with 1st since 0th record should be kept..
                                    //The new records in DataRow are created and attched towards the end of the table so it's safe to use the 0th index.
                                    for (int j = 1; j < Rows.Length; j++)
                                    {
                                        Rows[j].Delete();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "RemoveDuplicateRows", ex);
            }
        }
        
        /// <summary>
        /// Function Used to Copy the First Row Of Multiple Rows already grouped..
        /// <remarks>
        /// Note : The Rows passed to this function must be grouped rows having same Created time but multiple IDs.
        /// From them we will keep the 1st one as first row..Then when performance speed is improved we will start processing atfer index 0.
        /// </remarks>
        /// </summary>
        /// <param name="p_Rows">Row array</param>
        /// <param name="p_dTblSrc">Table which will be populated..</param>
        private void copyFirstRow(DataRow p_Rows, ref DataTable p_dTblSrc)
        {
            // Copies one row into the target, adding any missing column first, which is the same
            // schema rule copyResultToDataTable uses.
            if ((null == p_Rows)||(null == p_dTblSrc))
                return;

            try
            {
                DataRow newRow = p_dTblSrc.NewRow();
                {
                    foreach (DataColumn column in p_Rows.Table.Columns)
                    {
                        if (!p_dTblSrc.Columns.Contains(column.ColumnName))
                            p_dTblSrc.Columns.Add(column.ColumnName, column.DataType);
                        newRow[column.ColumnName] = p_Rows[column.ColumnName];
                    }
                    p_dTblSrc.Rows.Add(newRow);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "copyFirstRow", ex.Message); 
            }
        }
        /// <summary>
        /// Unchecks the three operation boxes and either reloads everything or clears the grid.
        /// Besides the event, it is called directly from LoadDateTimeRecords.
        /// </summary>
        private void sysCheckBoxShowAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                //If ShowAll is checked then Others must be unchecked..
                UnregisterRemaining();

                if (this.sysCheckBoxCreated.Checked)
                    this.sysCheckBoxCreated.Checked = false;
                if (this.sysCheckBoxRenamed.Checked)
                    this.sysCheckBoxRenamed.Checked = false;
                if (this.sysCheckBoxDeleted.Checked)
                    this.sysCheckBoxDeleted.Checked = false;
                RegisterRemaining();

                // When All was just unchecked, all four boxes are now off, so CheckIfAllUnchecked
                // clears the grid and nothing is loaded.
                if (!CheckIfAllUnchecked())
                {
                    if (sysCheckBoxShowAll.Checked)
                    {
                        //Clear the Grid..
                        ClearGrid();
                        sysTxtBxSearch.Text = string.Empty;
                        // LoadAllRecords builds the tree on its first call. The search call then
                        // clears the grid again and loads the grouped rows within the picker dates
                        // with empty text, which is what the grid ends up showing.
                        LoadAllRecords();
                        sysButtonSearch_Click(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "sysCheckBoxShowAll_CheckedChanged", ex.Message);
            }
        }
        #region Events Registering and Unregistering
        /// <summary>
        /// Must be paired with UnregisterRemaining: attaching while a handler is still attached
        /// would make it run twice for a single change.
        /// </summary>
        private void RegisterRemaining()
        {
            try
            {
                this.sysCheckBoxCreated.CheckedChanged += new EventHandler(sysCheckBoxCreated_CheckedChanged);
                this.sysCheckBoxRenamed.CheckedChanged += new EventHandler(sysCheckBoxRenamed_CheckedChanged);
                this.sysCheckBoxDeleted.CheckedChanged += new EventHandler(sysCheckBoxDeleted_CheckedChanged);
            }
            catch (Exception ex)
            { 
                m_objLogFile.LogError(CLS_NAME, "RegisterRemaining", ex); 
            }
        }
        /// <summary>
        /// Removing with a new delegate works because delegates for the same target and method
        /// compare equal; a handler that is not attached is simply left alone.
        /// </summary>
        private void UnregisterRemaining()
        {
            try
            {
                this.sysCheckBoxCreated.CheckedChanged -= new EventHandler(sysCheckBoxCreated_CheckedChanged);
                this.sysCheckBoxRenamed.CheckedChanged -= new EventHandler(sysCheckBoxRenamed_CheckedChanged);
                this.sysCheckBoxDeleted.CheckedChanged -= new EventHandler(sysCheckBoxDeleted_CheckedChanged);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "UnregisterRemaining", ex);
            }
        }
        #endregion
        /// <summary>
        /// Loads rows of an operation without clearing, so they add to the rows already shown.
        /// </summary>
        private void AppendRecords(string p_Operation)
        {
            try
            {
                LoadRecords(BussinessLogicManager.m_DtblGrouped, p_Operation,false);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "AppendRecords", ex.Message);
            }
        }
    
        /// <summary>
        /// Reloads the grid when the Created box changes; the Renamed and Deleted handlers follow
        /// the same pattern with their own operation first.
        /// </summary>
        private void sysCheckBoxCreated_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Repaints the box so its new state shows before the reload starts.
                this.sysCheckBoxCreated.Refresh();
                // If this change left every box off, the call has already cleared the grid and
                // nothing more happens.
                if (!CheckIfAllUnchecked())
                {
                    // With all three boxes on, the call checks the All box instead, and the All
                    // handler, if attached, unchecks the three and loads everything.
                    if (!CheckIfAllChecked())
                    {
                        if (sysCheckBoxCreated.Checked)
                        {
                            //Need to do this since a bug was coming wherein triggering of sysCheckBoxShowAll_CheckedChanged 
                            //was making sysCheckBoxDeleted.Checked = true
                            //To Avoid this deregister it..
                            UnregisterShowAll();
                            sysCheckBoxShowAll.Checked = false;

                            ClearGrid();
                            sysTxtBxSearch.Text = string.Empty;

                            // Reaching here means this box is on and not all three are, so at most
                            // one other box is on, and a single else-if is enough to append it.
                            LoadRecords(BussinessLogicManager.m_DtblGrouped, BussinessLogicManager.OPERATION_CREATED, true);

                            if (sysCheckBoxRenamed.Checked)
                                AppendRecords(BussinessLogicManager.OPERATION_RENAMED);
                            else if (sysCheckBoxDeleted.Checked)
                                AppendRecords(BussinessLogicManager.OPERATION_DELETED);

                            sysCheckBoxCreated.Checked = true;
                        }
                        else
                        {
                            // When Created is unchecked, the remaining box's handler runs with
                            // that box as the first operation. With Created and Renamed on,
                            // unchecking Created leaves only Renamed rows.
                            if (sysCheckBoxRenamed.Checked)
                                sysCheckBoxRenamed_CheckedChanged(sender, e);
                            else if (sysCheckBoxDeleted.Checked)
                                sysCheckBoxDeleted_CheckedChanged(sender, e);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "sysCheckBoxCreated_CheckedChanged", ex.Message);
            }
            finally
            {
                //Re- Register to Show All Events..
                RegisterShowAll();
            }
        }
        private void UnregisterShowAll()
        {
            try
            {
                this.sysCheckBoxShowAll.CheckedChanged -= new EventHandler(sysCheckBoxShowAll_CheckedChanged);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "UnregisterShowAll", ex);
            }
        }
        private void RegisterShowAll()
        {
            try
            {
                // Detaching first keeps a single handler, also after nested handler calls that
                // re-attach more often than they detach.
                this.sysCheckBoxShowAll.CheckedChanged -= new EventHandler(sysCheckBoxShowAll_CheckedChanged);
                this.sysCheckBoxShowAll.CheckedChanged += new EventHandler(sysCheckBoxShowAll_CheckedChanged);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "RegisterShowAll", ex);
            }
        }
        /// <summary>
        /// Besides answering, this clears the grid when all four boxes are off.
        /// </summary>
        private bool CheckIfAllUnchecked()
        {
            try
            {
                if (!sysCheckBoxCreated.Checked && !sysCheckBoxRenamed.Checked
                        && !sysCheckBoxDeleted.Checked && !sysCheckBoxShowAll.Checked)
                {
                    ClearGrid();
                    return true;
                }
            }
            catch (Exception ex)
            { 
                m_objLogFile.LogError(CLS_NAME, "CheckIfAllUnchecked", ex); 
            }
            return false;
        }
        /// <summary>
        /// Besides answering, this checks the All box when all three are on, which raises its
        /// CheckedChanged if the handler is attached.
        /// </summary>
        private bool CheckIfAllChecked()
        {
            try
            {
                if (sysCheckBoxCreated.Checked && sysCheckBoxRenamed.Checked && sysCheckBoxDeleted.Checked)
                {
                    sysCheckBoxShowAll.Checked = true;
                    return true;
                }
            }
            catch (Exception ex)
            { 
                m_objLogFile.LogError(CLS_NAME, "CheckIfAllChecked", ex); 
            }
            return false;
        }
        private void sysCheckBoxRenamed_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Same steps as the Created handler, with Renamed loaded first and Created
                // preferred over Deleted for the appended set.
                if (!CheckIfAllUnchecked())
                {
                    if (!CheckIfAllChecked())
                    {
                        if (sysCheckBoxRenamed.Checked)
                        {
                            //Need to do this since a bug was coming wherein triggering of sysCheckBoxShowAll_CheckedChanged 
                            //was making sysCheckBoxDeleted.Checked = true
                            //To Avoid this deregister it..
                            UnregisterShowAll();
                            sysCheckBoxShowAll.Checked = false;

                            ClearGrid();
                            sysTxtBxSearch.Text = string.Empty;

                            LoadRecords(BussinessLogicManager.m_DtblGrouped, BussinessLogicManager.OPERATION_RENAMED, true);

                            if (sysCheckBoxCreated.Checked)
                                AppendRecords(BussinessLogicManager.OPERATION_CREATED);
                            else if (sysCheckBoxDeleted.Checked)
                                AppendRecords(BussinessLogicManager.OPERATION_DELETED);

                            sysCheckBoxRenamed.Checked = true;
                        }
                        else
                        {
                            if (sysCheckBoxCreated.Checked)
                                sysCheckBoxCreated_CheckedChanged(sender, e);
                            else if (sysCheckBoxDeleted.Checked)
                                sysCheckBoxDeleted_CheckedChanged(sender, e);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "sysCheckBoxRenamed_CheckedChanged", ex.Message);
            }
            finally
            {
                //Re- Register to Show All Events..
                RegisterShowAll();
            }
        }
        
        private void sysCheckBoxDeleted_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Same steps again, with Deleted loaded first and Created preferred over Renamed
                // for the appended set.
                if (!CheckIfAllUnchecked())
                {
                    if (!CheckIfAllChecked())
                    {
                        if (sysCheckBoxDeleted.Checked)
                        {
                            //Need to do this since a bug was coming wherein triggering of sysCheckBoxShowAll_CheckedChanged 
                            //was making sysCheckBoxDeleted.Checked = true
                            //To Avoid this deregister it..
                            UnregisterShowAll();
                            sysCheckBoxShowAll.Checked = false;

                            ClearGrid();
                            sysTxtBxSearch.Text = string.Empty;
                            LoadRecords(BussinessLogicManager.m_DtblGrouped, BussinessLogicManager.OPERATION_DELETED, true);

                            if (sysCheckBoxCreated.Checked)
                                AppendRecords(BussinessLogicManager.OPERATION_CREATED);
                            else if (sysCheckBoxRenamed.Checked)
                                AppendRecords(BussinessLogicManager.OPERATION_RENAMED);

                            sysCheckBoxDeleted.Checked = true;
                        }
                        else
                        {
                            if (sysCheckBoxCreated.Checked)
                                sysCheckBoxCreated_CheckedChanged(sender, e);

                            else if (sysCheckBoxRenamed.Checked)
                                sysCheckBoxRenamed_CheckedChanged(sender, e);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "sysCheckBoxDeleted_CheckedChanged", ex.Message);
            }
            finally
            {
                //Re- Register to Show All Events..
                RegisterShowAll();
            }
        }
        /// <summary>
        /// Having a handler at all, even an empty one, stops the grid from showing its default
        /// error dialog, so cell errors pass silently.
        /// </summary>
        private void sysDataGridViewData_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
        #region File & Folder Icon Code
        /// <summary>
        /// Asks the shell for a small icon from the name and attributes alone, so the path need not
        /// exist; returns null on failure.
        /// </summary>
        public Icon GetFileIcon(string name, bool isFolder)
        {
            Icon Icon = null;
            try
            {
                SHFILEINFO shfi = new SHFILEINFO();

                // The flags come to 0x100 | 0x1 | 0x10 = 0x111; adding SHGFI_OPENICON (0x2) for a
                // folder gives 0x113.
                uint flags = SHGFI_ICON | SHGFI_SMALLICON | SHGFI_USEFILEATTRIBUTES;
                if (isFolder)
                {
                    //If Folder pass FILE_ATTRIBUTE_DIRECTORY 
                    flags += SHGFI_OPENICON;
                    // For a file, the icon follows the name's extension, so "report.txt" gets the
                    // icon registered for .txt files.
                    SHGetFileInfo(name, FILE_ATTRIBUTE_DIRECTORY, ref shfi, (uint)Marshal.SizeOf(shfi), flags);
                }
                //If File pass FILE_ATTRIBUTE_NORMAL
                else
                    SHGetFileInfo(name, FILE_ATTRIBUTE_NORMAL, ref shfi, (uint)Marshal.SizeOf(shfi), flags);

                Icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone(); //Get a copy that doesn't use the original handle

                DestroyIcon(shfi.hIcon); //Cleanup the original handle
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "GetFileIcon", ex); 
            }

            return Icon;
        }
        #endregion
        /// <summary>
        /// Fills the View grid with the first row of each group that shares the same Created time
        /// and ID. GroupByColNames[0] is matched against a time and GroupByColNames[1] against an
        /// ID.
        /// </summary>
        private void GroupRowsOnColumns(string[] GroupByColNames, DataTable p_dtblFolder)
        {
            DataRow[] resultRow = null;
            DateTime priv_Time = DateTime.MinValue;
            DateTime curTime = DateTime.MinValue;
            string priv_ID = string.Empty;
            string curID = string.Empty;
            
            try
            {
                // The table currently bound to the grid is reused and emptied, so copied rows show
                // in place.
                DataTable dtblView = new DataTable();
                if (null != sysDataGrid_ViewTab.DataSource)
                    dtblView = (DataTable)sysDataGrid_ViewTab.DataSource;
                if (dtblView.Rows.Count > 0)
                {
                    dtblView.Rows.Clear();
                    m_dictGroups.Clear();
                }
                foreach (DataRow row in p_dtblFolder.Rows)
                {
                    object tempCreated = row[BussinessLogicManager.CREATEDCOL];
                    object tempID = row[BussinessLogicManager.SEGMENTIDCOL];

                    if ((DBNull.Value == tempCreated) || (DBNull.Value == tempID))
                        continue;

                    curTime = (DateTime)tempCreated;
                    curID = (string)tempID;

                    // A lookup starts for the first usable row, or when the time differs from the
                    // previous row's and the ID test holds; rows in a run with the same time reuse
                    // the previous result.
                    if ((DateTime.Compare(DateTime.MinValue, priv_Time) == 0)
                        || ((0 != DateTime.Compare(curTime, priv_Time))
                        && ((string.Empty != priv_ID) || priv_ID != curID)))
                    {
                        string resultSearchString = string.Format(p_dtblFolder.Locale, GroupByColNames[0] + " = '{0:o}'", curTime)
                                                    + " AND " + GroupByColNames[1] + " ='" + curID + "'";

                        string SortBy = BussinessLogicManager.ROWINDEXCOL + " ASC";
                        // A group already copied into the view returns matches there and is
                        // skipped by swapping in an empty array.
                        if ((null != dtblView) && dtblView.Rows.Count > 0)
                        {
                            resultRow = dtblView.Select(resultSearchString, SortBy);
                            if(resultRow.Length == 0)
                                resultRow = p_dtblFolder.Select(resultSearchString, SortBy);
                            else
                                resultRow = new DataRow[0];
                        }
                        else
                            resultRow = p_dtblFolder.Select(resultSearchString, SortBy);

                        if ((null != resultRow) && resultRow.Length > 0)
                        {
                            // Only the first row, in row-index order, is shown; the whole group
                            // goes into m_dictGroups under its time.
                            copyFirstRow(resultRow[0], ref dtblView);
                            if(!m_dictGroups.ContainsKey(curTime))
                                m_dictGroups.Add(curTime, resultRow);
                        }
                    }
                    priv_Time = curTime;
                    priv_ID = curID;
                }

                // A table is bound only the first time; after that the bound table was filled in
                // place.
                if (null == sysDataGrid_ViewTab.DataSource)
                    sysDataGrid_ViewTab.DataSource = dtblView;
                sysDataGrid_ViewTab.Refresh();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "GroupRowsOnColumn", ex.Message);
            }
        }
  
        
        /// <summary>
        /// Shows in the View tab's timeline the transactions behind the selected row.
        /// </summary>
        private void sysDataGrid_ViewTab_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (null != m_TimelineViewTab)
                    m_TimelineViewTab.ClearActivities();
                if (sysDataGrid_ViewTab.SelectedRows.Count > 0)
                {
                    
                    DataGridViewRow SelRow = sysDataGrid_ViewTab.SelectedRows[0];
                    // Unlike the Search grid handler, these cells are cast directly, so a missing
                    // value throws and the catch logs it.
                    DateTime curCreated = (DateTime)SelRow.Cells[BussinessLogicManager.CREATEDCOL].Value;
                    string curID = (string)SelRow.Cells[BussinessLogicManager.SEGMENTIDCOL].Value;
                    DataRow[] rows = null;

                    string tempCriteria, tempFilter, tempOrderBy;
                    tempCriteria = string.Format(BussinessLogicManager.m_dtblTransactions.Locale,
                        "Created = '{0:o}'", curCreated);
                    tempFilter = tempCriteria + " AND ID ='" + curID + "'";
                    tempOrderBy = BussinessLogicManager.ROWINDEXCOL + " ASC";
                    rows = BussinessLogicManager.m_dtblTransactions.Select(tempFilter, tempOrderBy);

                    if ((null != rows) && rows.Length > 0)
                    {
                        if (null == m_TimelineViewTab)
                        {
                            m_TimelineViewTab = new TimeLineActivity(rows);
                            this.sysPanelFileInfo.Controls.Add(m_TimelineViewTab);
                        }
                        else
                        {
                            m_TimelineViewTab.AddActivities(rows);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "sysDataGrid_ViewTab_SelectionChanged", ex);
            }
        }
        private void sysDataGrid_ViewTab_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
        /// <summary>
        /// Each new table bound to the grid brings all of its columns, so visibility is reapplied
        /// after every binding.
        /// </summary>
        private void sysDataGrid_ViewTab_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            SetColumnVisiblity(sysDataGrid_ViewTab);
        }
        /// <summary>
        /// Hides columns by fixed name, and every column from REDOOPCODE onward in column order,
        /// just as AddColumns does.
        /// </summary>
        private void SetColumnVisiblity(GalneVan.Tools.SysDataGridView.SysDataGridView p_dataGridView)
        {
            try
            {
                if (null != p_dataGridView.Columns && p_dataGridView.Columns.Count > 0)
                {
                    bool HideRedoOp = false;
                    foreach (DataGridViewColumn column in p_dataGridView.Columns)
                    {
                        if(column.Name=="IsDir" || column.Name=="IsFile" || column.Name == "ID"
                            || column.Name == "Folder Path" || column.Name == "Operation" || column.Name == "ShortName")
                            column.Visible = false;

                        //This chunk of code is to remove RedoOpcode Column From UI + Removing it from filter columns for db expression
                        if(column.Name == BussinessLogicManager.REDOOPCODE)
                            HideRedoOp = true;
                        if (HideRedoOp)
                        {
                            column.Visible = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "SetColumnVisiblity", ex);
            }
        }
        private void sysDataGridViewData_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            SetColumnVisiblity(sysDataGridViewData);
        }
        /// <summary>
        /// Need to Make Sure whether the From are To selections are valid if they are then Load the Records..
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void sysDateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                LoadDateTimeRecords(sender, e);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "sysDateTimePickerFrom_ValueChanged", ex);
            }
        }
        /// <summary>
        /// With All checked, the All handler runs directly. Otherwise the first operation is chosen
        /// in the order Created, Deleted, Renamed and one other checked box is appended: with
        /// Deleted and Renamed on, Deleted is loaded with a clear and Renamed is added.
        /// </summary>
        private void LoadDateTimeRecords(object sender, EventArgs e)
        {
            try
            {
                if (sysCheckBoxShowAll.Checked)
                {
                    //If show all button is pressed then simpply call the showall events..
                    sysCheckBoxShowAll_CheckedChanged(sender, e);
                }
                else
                {
                    //If not trigger Showall events..
                    if (sysCheckBoxCreated.Checked)
                    {
                        LoadRecords(BussinessLogicManager.m_DtblGrouped, BussinessLogicManager.OPERATION_CREATED,true);

                        if (sysCheckBoxDeleted.Checked)
                            AppendRecords(BussinessLogicManager.OPERATION_DELETED);
                        else if (sysCheckBoxRenamed.Checked)
                            AppendRecords(BussinessLogicManager.OPERATION_RENAMED);
                    }
                    else if (sysCheckBoxDeleted.Checked)
                    {
                        LoadRecords(BussinessLogicManager.m_DtblGrouped, BussinessLogicManager.OPERATION_DELETED,true);

                        if(sysCheckBoxCreated.Checked)
                            AppendRecords(BussinessLogicManager.OPERATION_CREATED);
                        else if (sysCheckBoxRenamed.Checked)
                            AppendRecords(BussinessLogicManager.OPERATION_RENAMED);
                    }
                    else if (sysCheckBoxRenamed.Checked)
                    {
                        LoadRecords(BussinessLogicManager.m_DtblGrouped, BussinessLogicManager.OPERATION_RENAMED,true);

                        if (sysCheckBoxCreated.Checked)
                            AppendRecords(BussinessLogicManager.OPERATION_CREATED);
                        else if (sysCheckBoxDeleted.Checked)
                            AppendRecords(BussinessLogicManager.OPERATION_DELETED);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "LoadDateTimeRecords", ex);
            }
        }
        /// <summary>
        /// Any change to the To date reloads the grid at once.
        /// </summary>
        private void sysDateTimePickerTo_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                LoadDateTimeRecords(sender, e);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "sysDateTimePickerTo_ValueChanged", ex);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// InitializeComponent never assigns it, so Dispose only reaches base.Dispose, which
        /// disposes the child controls.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the View tab (tree, grid, info panel at 20/60/20 percent) and the Search tab,
        /// and attaches each handler once. Each picker's Value is set before its ValueChanged
        /// handler is attached, so building the control starts no load.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogReport_View));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageView = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelViewTab = new System.Windows.Forms.TableLayoutPanel();
            this.tabPageSearch = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelSearchTab = new System.Windows.Forms.TableLayoutPanel();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.panelSearchTabFileInfo = new System.Windows.Forms.Panel();
            this.sysDataGrid_ViewTab = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            this.sysPanelFileInfo = new GalneVan.Tools.SysPanel.SysPanel();
            this.treeViewVolume = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.sysLabelSearchFilter = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabelExportStatus = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPanel2 = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysPanelBottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLblDesValue = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLblDescription = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabelPercent = new GalneVan.Tools.SysButton.SysLabel();
            this.sysProgressBarExportProgress = new GalneVan.Tools.SysProgressBar.SysProgressBar();
            this.sysButtonExport = new GalneVan.Tools.SysButton.SysButton();
            this.sysPanelTop = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysCheckBoxModified = new System.Windows.Forms.CheckBox();
            this.sysCheckBoxDeleted = new System.Windows.Forms.CheckBox();
            this.sysCheckBoxRenamed = new System.Windows.Forms.CheckBox();
            this.sysCheckBoxCreated = new System.Windows.Forms.CheckBox();
            this.sysCheckBoxShowAll = new System.Windows.Forms.CheckBox();
            this.sysButtonSearch = new GalneVan.Tools.SysButton.SysButton();
            this.sysTxtBxSearch = new GalneVan.Tools.SysTableLayout.SysTextBox();
            this.sysLabelSearchText = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLblOperation = new GalneVan.Tools.SysButton.SysLabel();
            this.sysDateTimePickerTo = new GalneVan.Tools.DateTimePicker.SysDateTimePicker();
            this.sysLabelTo = new GalneVan.Tools.SysButton.SysLabel();
            this.sysDateTimePickerFrom = new GalneVan.Tools.DateTimePicker.SysDateTimePicker();
            this.sysLabelFrom = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPanelSeperator = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabelDriveLogs = new GalneVan.Tools.SysButton.SysLabel();
            this.sysDataGridViewData = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            this.tabControlMain.SuspendLayout();
            this.tabPageView.SuspendLayout();
            this.tableLayoutPanelViewTab.SuspendLayout();
            this.tabPageSearch.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanelSearchTab.SuspendLayout();
            this.panelMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGrid_ViewTab)).BeginInit();
            this.sysPanelBottom.SuspendLayout();
            this.sysPanelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewData)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageView);
            this.tabControlMain.Controls.Add(this.tabPageSearch);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Location = new System.Drawing.Point(0, 0);
            this.tabControlMain.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(1062, 561);
            this.tabControlMain.TabIndex = 1;
            // 
            // tabPageView
            // 
            this.tabPageView.Controls.Add(this.tableLayoutPanelViewTab);
            this.tabPageView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageView.Location = new System.Drawing.Point(4, 22);
            this.tabPageView.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageView.Name = "tabPageView";
            this.tabPageView.Size = new System.Drawing.Size(1054, 535);
            this.tabPageView.TabIndex = 1;
            this.tabPageView.Text = "View";
            this.tabPageView.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelViewTab
            // 
            this.tableLayoutPanelViewTab.ColumnCount = 3;
            this.tableLayoutPanelViewTab.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelViewTab.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanelViewTab.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelViewTab.Controls.Add(this.sysDataGrid_ViewTab, 0, 0);
            this.tableLayoutPanelViewTab.Controls.Add(this.sysPanelFileInfo, 2, 0);
            this.tableLayoutPanelViewTab.Controls.Add(this.treeViewVolume, 0, 0);
            this.tableLayoutPanelViewTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelViewTab.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelViewTab.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelViewTab.Name = "tableLayoutPanelViewTab";
            this.tableLayoutPanelViewTab.RowCount = 1;
            this.tableLayoutPanelViewTab.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelViewTab.Size = new System.Drawing.Size(1054, 535);
            this.tableLayoutPanelViewTab.TabIndex = 0;
            // 
            // tabPageSearch
            // 
            this.tabPageSearch.Controls.Add(this.tableLayoutPanelMain);
            this.tabPageSearch.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPageSearch.Location = new System.Drawing.Point(4, 22);
            this.tabPageSearch.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageSearch.Name = "tabPageSearch";
            this.tabPageSearch.Size = new System.Drawing.Size(1054, 535);
            this.tabPageSearch.TabIndex = 2;
            this.tabPageSearch.Text = "Search";
            this.tabPageSearch.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 2;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelSearchTab, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.panelSearchTabFileInfo, 1, 0);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 1;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(1054, 535);
            this.tableLayoutPanelMain.TabIndex = 2;
            // 
            // tableLayoutPanelSearchTab
            // 
            this.tableLayoutPanelSearchTab.ColumnCount = 1;
            this.tableLayoutPanelSearchTab.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSearchTab.Controls.Add(this.sysLabelSearchFilter, 0, 0);
            this.tableLayoutPanelSearchTab.Controls.Add(this.sysLabelExportStatus, 0, 6);
            this.tableLayoutPanelSearchTab.Controls.Add(this.sysPanel2, 0, 5);
            this.tableLayoutPanelSearchTab.Controls.Add(this.sysPanelBottom, 0, 7);
            this.tableLayoutPanelSearchTab.Controls.Add(this.sysPanelTop, 0, 1);
            this.tableLayoutPanelSearchTab.Controls.Add(this.sysPanelSeperator, 0, 2);
            this.tableLayoutPanelSearchTab.Controls.Add(this.sysLabelDriveLogs, 0, 3);
            this.tableLayoutPanelSearchTab.Controls.Add(this.panelMiddle, 0, 4);
            this.tableLayoutPanelSearchTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSearchTab.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelSearchTab.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelSearchTab.Name = "tableLayoutPanelSearchTab";
            this.tableLayoutPanelSearchTab.RowCount = 8;
            this.tableLayoutPanelSearchTab.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanelSearchTab.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23.70917F));
            this.tableLayoutPanelSearchTab.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelSearchTab.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanelSearchTab.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 59.22023F));
            this.tableLayoutPanelSearchTab.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.tableLayoutPanelSearchTab.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelSearchTab.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.0706F));
            this.tableLayoutPanelSearchTab.Size = new System.Drawing.Size(843, 535);
            this.tableLayoutPanelSearchTab.TabIndex = 1;
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.sysDataGridViewData);
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMiddle.Location = new System.Drawing.Point(0, 162);
            this.panelMiddle.Margin = new System.Windows.Forms.Padding(0);
            this.panelMiddle.Name = "panelMiddle";
            this.panelMiddle.Size = new System.Drawing.Size(843, 264);
            this.panelMiddle.TabIndex = 8;
            // 
            // panelSearchTabFileInfo
            // 
            this.panelSearchTabFileInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelSearchTabFileInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSearchTabFileInfo.Location = new System.Drawing.Point(843, 0);
            this.panelSearchTabFileInfo.Margin = new System.Windows.Forms.Padding(0);
            this.panelSearchTabFileInfo.Name = "panelSearchTabFileInfo";
            this.panelSearchTabFileInfo.Size = new System.Drawing.Size(211, 535);
            this.panelSearchTabFileInfo.TabIndex = 2;
            // 
            // sysDataGrid_ViewTab
            // 
            this.sysDataGrid_ViewTab.AllowUserToAddRows = false;
            this.sysDataGrid_ViewTab.AllowUserToDeleteRows = false;
            this.sysDataGrid_ViewTab.AllowUserToResizeRows = false;
            this.sysDataGrid_ViewTab.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGrid_ViewTab.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGrid_ViewTab.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGrid_ViewTab.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGrid_ViewTab.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGrid_ViewTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGrid_ViewTab.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.sysDataGrid_ViewTab.EnableHeadersVisualStyles = false;
            this.sysDataGrid_ViewTab.GridColor = System.Drawing.Color.LightSteelBlue;
            this.sysDataGrid_ViewTab.Location = new System.Drawing.Point(210, 0);
            this.sysDataGrid_ViewTab.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGrid_ViewTab.Name = "sysDataGrid_ViewTab";
            this.sysDataGrid_ViewTab.PagingSize = 0;
            this.sysDataGrid_ViewTab.ReadOnly = true;
            this.sysDataGrid_ViewTab.RowHeadersVisible = false;
            this.sysDataGrid_ViewTab.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGrid_ViewTab.ShowCellErrors = false;
            this.sysDataGrid_ViewTab.Size = new System.Drawing.Size(632, 535);
            this.sysDataGrid_ViewTab.TabIndex = 4;
            this.sysDataGrid_ViewTab.VirtualMode = true;
            this.sysDataGrid_ViewTab.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.sysDataGrid_ViewTab_DataError);
            this.sysDataGrid_ViewTab.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.sysDataGrid_ViewTab_DataBindingComplete);
            this.sysDataGrid_ViewTab.SelectionChanged += new System.EventHandler(this.sysDataGrid_ViewTab_SelectionChanged);
            // 
            // sysPanelFileInfo
            // 
            this.sysPanelFileInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelFileInfo.DoubleBuffer = false;
            this.sysPanelFileInfo.IsCurledEdge = false;
            this.sysPanelFileInfo.Location = new System.Drawing.Point(842, 0);
            this.sysPanelFileInfo.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelFileInfo.Name = "sysPanelFileInfo";
            this.sysPanelFileInfo.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanelFileInfo.Size = new System.Drawing.Size(212, 535);
            this.sysPanelFileInfo.TabIndex = 3;
            // 
            // treeViewVolume
            // 
            this.treeViewVolume.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewVolume.Location = new System.Drawing.Point(0, 0);
            this.treeViewVolume.Margin = new System.Windows.Forms.Padding(0);
            this.treeViewVolume.Name = "treeViewVolume";
            this.treeViewVolume.Size = new System.Drawing.Size(210, 535);
            this.treeViewVolume.TabIndex = 2;
            this.treeViewVolume.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewVolume_AfterSelect);
            // 
            // sysLabelSearchFilter
            // 
            this.sysLabelSearchFilter.AutoSize = true;
            this.sysLabelSearchFilter.BackColor = System.Drawing.Color.Black;
            this.sysLabelSearchFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelSearchFilter.ForeColor = System.Drawing.Color.White;
            this.sysLabelSearchFilter.Location = new System.Drawing.Point(0, 0);
            this.sysLabelSearchFilter.Margin = new System.Windows.Forms.Padding(0);
            this.sysLabelSearchFilter.Name = "sysLabelSearchFilter";
            this.sysLabelSearchFilter.Size = new System.Drawing.Size(150, 20);
            this.sysLabelSearchFilter.TabIndex = 15;
            this.sysLabelSearchFilter.Text = "SEARCH FILTER";
            // 
            // sysLabelExportStatus
            // 
            this.sysLabelExportStatus.AutoSize = true;
            this.sysLabelExportStatus.BackColor = System.Drawing.Color.Black;
            this.sysLabelExportStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelExportStatus.ForeColor = System.Drawing.Color.White;
            this.sysLabelExportStatus.Location = new System.Drawing.Point(0, 438);
            this.sysLabelExportStatus.Margin = new System.Windows.Forms.Padding(0);
            this.sysLabelExportStatus.Name = "sysLabelExportStatus";
            this.sysLabelExportStatus.Size = new System.Drawing.Size(154, 20);
            this.sysLabelExportStatus.TabIndex = 14;
            this.sysLabelExportStatus.Text = "EXPORT STATUS";
            // 
            // sysPanel2
            // 
            this.sysPanel2.BackColor = System.Drawing.Color.Gainsboro;
            this.sysPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel2.DoubleBuffer = false;
            this.sysPanel2.IsCurledEdge = false;
            this.sysPanel2.Location = new System.Drawing.Point(0, 426);
            this.sysPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel2.Name = "sysPanel2";
            this.sysPanel2.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel2.Size = new System.Drawing.Size(843, 12);
            this.sysPanel2.TabIndex = 11;
            // 
            // sysPanelBottom
            // 
            this.sysPanelBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sysPanelBottom.Controls.Add(this.sysLblDesValue);
            this.sysPanelBottom.Controls.Add(this.sysLblDescription);
            this.sysPanelBottom.Controls.Add(this.sysLabelPercent);
            this.sysPanelBottom.Controls.Add(this.sysProgressBarExportProgress);
            this.sysPanelBottom.Controls.Add(this.sysButtonExport);
            this.sysPanelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelBottom.DoubleBuffer = false;
            this.sysPanelBottom.IsCurledEdge = false;
            this.sysPanelBottom.Location = new System.Drawing.Point(0, 458);
            this.sysPanelBottom.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelBottom.Name = "sysPanelBottom";
            this.sysPanelBottom.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.sysPanelBottom.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanelBottom.Size = new System.Drawing.Size(843, 77);
            this.sysPanelBottom.TabIndex = 0;
            // 
            // sysLblDesValue
            // 
            this.sysLblDesValue.AutoSize = true;
            this.sysLblDesValue.Location = new System.Drawing.Point(74, 16);
            this.sysLblDesValue.Name = "sysLblDesValue";
            this.sysLblDesValue.Size = new System.Drawing.Size(0, 13);
            this.sysLblDesValue.TabIndex = 7;
            // 
            // sysLblDescription
            // 
            this.sysLblDescription.AutoSize = true;
            this.sysLblDescription.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLblDescription.Location = new System.Drawing.Point(6, 16);
            this.sysLblDescription.Name = "sysLblDescription";
            this.sysLblDescription.Size = new System.Drawing.Size(391, 16);
            this.sysLblDescription.TabIndex = 6;
            this.sysLblDescription.Text = "Drive Logs can be exported to CSV file by clicking on Export Button.";
            // 
            // sysLabelPercent
            // 
            this.sysLabelPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sysLabelPercent.AutoSize = true;
            this.sysLabelPercent.Location = new System.Drawing.Point(707, 43);
            this.sysLabelPercent.Name = "sysLabelPercent";
            this.sysLabelPercent.Size = new System.Drawing.Size(27, 13);
            this.sysLabelPercent.TabIndex = 3;
            this.sysLabelPercent.Text = "0 %";
            this.sysLabelPercent.Visible = false;
            // 
            // sysProgressBarExportProgress
            // 
            this.sysProgressBarExportProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sysProgressBarExportProgress.Location = new System.Drawing.Point(9, 39);
            this.sysProgressBarExportProgress.Name = "sysProgressBarExportProgress";
            this.sysProgressBarExportProgress.Size = new System.Drawing.Size(493, 23);
            this.sysProgressBarExportProgress.TabIndex = 2;
            this.sysProgressBarExportProgress.Visible = false;
            // 
            // sysButtonExport
            // 
            this.sysButtonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButtonExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButtonExport.Image = ((System.Drawing.Image)(resources.GetObject("sysButtonExport.Image")));
            this.sysButtonExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sysButtonExport.Location = new System.Drawing.Point(741, 40);
            this.sysButtonExport.Name = "sysButtonExport";
            this.sysButtonExport.Size = new System.Drawing.Size(89, 23);
            this.sysButtonExport.TabIndex = 1;
            this.sysButtonExport.Text = "Export";
            this.sysButtonExport.UseVisualStyleBackColor = true;
            this.sysButtonExport.Click += new System.EventHandler(this.sysButtonExport_Click);
            // 
            // sysPanelTop
            // 
            this.sysPanelTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sysPanelTop.Controls.Add(this.sysCheckBoxModified);
            this.sysPanelTop.Controls.Add(this.sysCheckBoxDeleted);
            this.sysPanelTop.Controls.Add(this.sysCheckBoxRenamed);
            this.sysPanelTop.Controls.Add(this.sysCheckBoxCreated);
            this.sysPanelTop.Controls.Add(this.sysCheckBoxShowAll);
            this.sysPanelTop.Controls.Add(this.sysButtonSearch);
            this.sysPanelTop.Controls.Add(this.sysTxtBxSearch);
            this.sysPanelTop.Controls.Add(this.sysLabelSearchText);
            this.sysPanelTop.Controls.Add(this.sysLblOperation);
            this.sysPanelTop.Controls.Add(this.sysDateTimePickerTo);
            this.sysPanelTop.Controls.Add(this.sysLabelTo);
            this.sysPanelTop.Controls.Add(this.sysDateTimePickerFrom);
            this.sysPanelTop.Controls.Add(this.sysLabelFrom);
            this.sysPanelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelTop.DoubleBuffer = false;
            this.sysPanelTop.IsCurledEdge = false;
            this.sysPanelTop.Location = new System.Drawing.Point(0, 25);
            this.sysPanelTop.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.sysPanelTop.Name = "sysPanelTop";
            this.sysPanelTop.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanelTop.Size = new System.Drawing.Size(843, 99);
            this.sysPanelTop.TabIndex = 2;
            // 
            // sysCheckBoxModified
            // 
            this.sysCheckBoxModified.AutoSize = true;
            this.sysCheckBoxModified.Location = new System.Drawing.Point(338, 11);
            this.sysCheckBoxModified.Name = "sysCheckBoxModified";
            this.sysCheckBoxModified.Size = new System.Drawing.Size(66, 17);
            this.sysCheckBoxModified.TabIndex = 22;
            this.sysCheckBoxModified.Text = "Modified";
            this.sysCheckBoxModified.UseVisualStyleBackColor = true;
            this.sysCheckBoxModified.Visible = false;
            // 
            // sysCheckBoxDeleted
            // 
            this.sysCheckBoxDeleted.AutoSize = true;
            this.sysCheckBoxDeleted.Location = new System.Drawing.Point(269, 12);
            this.sysCheckBoxDeleted.Name = "sysCheckBoxDeleted";
            this.sysCheckBoxDeleted.Size = new System.Drawing.Size(63, 17);
            this.sysCheckBoxDeleted.TabIndex = 20;
            this.sysCheckBoxDeleted.Text = "Deleted";
            this.sysCheckBoxDeleted.UseVisualStyleBackColor = true;
            this.sysCheckBoxDeleted.CheckedChanged += new System.EventHandler(this.sysCheckBoxDeleted_CheckedChanged);
            // 
            // sysCheckBoxRenamed
            // 
            this.sysCheckBoxRenamed.AutoSize = true;
            this.sysCheckBoxRenamed.Location = new System.Drawing.Point(191, 12);
            this.sysCheckBoxRenamed.Name = "sysCheckBoxRenamed";
            this.sysCheckBoxRenamed.Size = new System.Drawing.Size(71, 17);
            this.sysCheckBoxRenamed.TabIndex = 19;
            this.sysCheckBoxRenamed.Text = "Renamed";
            this.sysCheckBoxRenamed.UseVisualStyleBackColor = true;
            this.sysCheckBoxRenamed.CheckedChanged += new System.EventHandler(this.sysCheckBoxRenamed_CheckedChanged);
            // 
            // sysCheckBoxCreated
            // 
            this.sysCheckBoxCreated.AutoSize = true;
            this.sysCheckBoxCreated.Location = new System.Drawing.Point(121, 12);
            this.sysCheckBoxCreated.Name = "sysCheckBoxCreated";
            this.sysCheckBoxCreated.Size = new System.Drawing.Size(65, 17);
            this.sysCheckBoxCreated.TabIndex = 18;
            this.sysCheckBoxCreated.Text = "Created";
            this.sysCheckBoxCreated.UseVisualStyleBackColor = true;
            this.sysCheckBoxCreated.CheckedChanged += new System.EventHandler(this.sysCheckBoxCreated_CheckedChanged);
            // 
            // sysCheckBoxShowAll
            // 
            this.sysCheckBoxShowAll.AutoSize = true;
            this.sysCheckBoxShowAll.Location = new System.Drawing.Point(77, 12);
            this.sysCheckBoxShowAll.Name = "sysCheckBoxShowAll";
            this.sysCheckBoxShowAll.Size = new System.Drawing.Size(37, 17);
            this.sysCheckBoxShowAll.TabIndex = 17;
            this.sysCheckBoxShowAll.Text = "All";
            this.sysCheckBoxShowAll.UseVisualStyleBackColor = true;
            this.sysCheckBoxShowAll.CheckedChanged += new System.EventHandler(this.sysCheckBoxShowAll_CheckedChanged);
            // 
            // sysButtonSearch
            // 
            this.sysButtonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButtonSearch.Image = ((System.Drawing.Image)(resources.GetObject("sysButtonSearch.Image")));
            this.sysButtonSearch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sysButtonSearch.Location = new System.Drawing.Point(323, 68);
            this.sysButtonSearch.Margin = new System.Windows.Forms.Padding(0);
            this.sysButtonSearch.Name = "sysButtonSearch";
            this.sysButtonSearch.Size = new System.Drawing.Size(89, 23);
            this.sysButtonSearch.TabIndex = 7;
            this.sysButtonSearch.Text = "Search";
            this.sysButtonSearch.UseVisualStyleBackColor = true;
            this.sysButtonSearch.Click += new System.EventHandler(this.sysButtonSearch_Click);
            // 
            // sysTxtBxSearch
            // 
            this.sysTxtBxSearch.Location = new System.Drawing.Point(75, 69);
            this.sysTxtBxSearch.Margin = new System.Windows.Forms.Padding(0);
            this.sysTxtBxSearch.Name = "sysTxtBxSearch";
            this.sysTxtBxSearch.Size = new System.Drawing.Size(229, 21);
            this.sysTxtBxSearch.TabIndex = 6;
            // 
            // sysLabelSearchText
            // 
            this.sysLabelSearchText.AutoSize = true;
            this.sysLabelSearchText.Location = new System.Drawing.Point(8, 69);
            this.sysLabelSearchText.Name = "sysLabelSearchText";
            this.sysLabelSearchText.Size = new System.Drawing.Size(61, 13);
            this.sysLabelSearchText.TabIndex = 5;
            this.sysLabelSearchText.Text = "Search On:";
            // 
            // sysLblOperation
            // 
            this.sysLblOperation.AutoSize = true;
            this.sysLblOperation.Location = new System.Drawing.Point(13, 12);
            this.sysLblOperation.Name = "sysLblOperation";
            this.sysLblOperation.Size = new System.Drawing.Size(59, 13);
            this.sysLblOperation.TabIndex = 10;
            this.sysLblOperation.Text = "Operation:";
            // 
            // sysDateTimePickerTo
            // 
            this.sysDateTimePickerTo.Location = new System.Drawing.Point(367, 37);
            this.sysDateTimePickerTo.Margin = new System.Windows.Forms.Padding(0);
            this.sysDateTimePickerTo.Name = "sysDateTimePickerTo";
            this.sysDateTimePickerTo.Size = new System.Drawing.Size(200, 21);
            this.sysDateTimePickerTo.TabIndex = 3;
            this.sysDateTimePickerTo.Value = new System.DateTime(2013, 10, 31, 0, 0, 0, 0);
            this.sysDateTimePickerTo.ValueChanged += new System.EventHandler(this.sysDateTimePickerTo_ValueChanged);
            // 
            // sysLabelTo
            // 
            this.sysLabelTo.AutoSize = true;
            this.sysLabelTo.Location = new System.Drawing.Point(331, 41);
            this.sysLabelTo.Name = "sysLabelTo";
            this.sysLabelTo.Size = new System.Drawing.Size(26, 13);
            this.sysLabelTo.TabIndex = 2;
            this.sysLabelTo.Text = "To :";
            // 
            // sysDateTimePickerFrom
            // 
            this.sysDateTimePickerFrom.Location = new System.Drawing.Point(75, 37);
            this.sysDateTimePickerFrom.Margin = new System.Windows.Forms.Padding(0);
            this.sysDateTimePickerFrom.Name = "sysDateTimePickerFrom";
            this.sysDateTimePickerFrom.Size = new System.Drawing.Size(226, 21);
            this.sysDateTimePickerFrom.TabIndex = 1;
            this.sysDateTimePickerFrom.Value = new System.DateTime(2013, 10, 31, 0, 0, 0, 0);
            this.sysDateTimePickerFrom.ValueChanged += new System.EventHandler(this.sysDateTimePickerFrom_ValueChanged);
            // 
            // sysLabelFrom
            // 
            this.sysLabelFrom.AutoSize = true;
            this.sysLabelFrom.Location = new System.Drawing.Point(24, 41);
            this.sysLabelFrom.Name = "sysLabelFrom";
            this.sysLabelFrom.Size = new System.Drawing.Size(35, 13);
            this.sysLabelFrom.TabIndex = 0;
            this.sysLabelFrom.Text = "From:";
            // 
            // sysPanelSeperator
            // 
            this.sysPanelSeperator.BackColor = System.Drawing.Color.Gainsboro;
            this.sysPanelSeperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelSeperator.DoubleBuffer = false;
            this.sysPanelSeperator.IsCurledEdge = false;
            this.sysPanelSeperator.Location = new System.Drawing.Point(0, 127);
            this.sysPanelSeperator.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelSeperator.Name = "sysPanelSeperator";
            this.sysPanelSeperator.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanelSeperator.Size = new System.Drawing.Size(843, 8);
            this.sysPanelSeperator.TabIndex = 9;
            // 
            // sysLabelDriveLogs
            // 
            this.sysLabelDriveLogs.AutoSize = true;
            this.sysLabelDriveLogs.BackColor = System.Drawing.Color.Black;
            this.sysLabelDriveLogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelDriveLogs.ForeColor = System.Drawing.Color.White;
            this.sysLabelDriveLogs.Location = new System.Drawing.Point(0, 135);
            this.sysLabelDriveLogs.Margin = new System.Windows.Forms.Padding(0);
            this.sysLabelDriveLogs.Name = "sysLabelDriveLogs";
            this.sysLabelDriveLogs.Size = new System.Drawing.Size(125, 20);
            this.sysLabelDriveLogs.TabIndex = 12;
            this.sysLabelDriveLogs.Text = "SEARCH LOG";
            // 
            // sysDataGridViewData
            // 
            this.sysDataGridViewData.AllowUserToAddRows = false;
            this.sysDataGridViewData.AllowUserToDeleteRows = false;
            this.sysDataGridViewData.AllowUserToResizeRows = false;
            this.sysDataGridViewData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewData.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewData.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.sysDataGridViewData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridViewData.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.sysDataGridViewData.EnableHeadersVisualStyles = false;
            this.sysDataGridViewData.GridColor = System.Drawing.Color.LightSteelBlue;
            this.sysDataGridViewData.Location = new System.Drawing.Point(0, 0);
            this.sysDataGridViewData.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGridViewData.Name = "sysDataGridViewData";
            this.sysDataGridViewData.PagingSize = 0;
            this.sysDataGridViewData.ReadOnly = true;
            this.sysDataGridViewData.RowHeadersVisible = false;
            this.sysDataGridViewData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewData.ShowCellErrors = false;
            this.sysDataGridViewData.Size = new System.Drawing.Size(843, 264);
            this.sysDataGridViewData.TabIndex = 5;
            this.sysDataGridViewData.VirtualMode = true;
            this.sysDataGridViewData.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.sysDataGridViewData_DataError);
            this.sysDataGridViewData.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.sysDataGridViewData_DataBindingComplete);
            this.sysDataGridViewData.SelectionChanged += new System.EventHandler(this.sysDataGridViewData_SelectionChanged);
            // 
            // LogReport_View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabControlMain);
            this.Name = "LogReport_View";
            this.Size = new System.Drawing.Size(1062, 561);
            this.tabControlMain.ResumeLayout(false);
            this.tabPageView.ResumeLayout(false);
            this.tableLayoutPanelViewTab.ResumeLayout(false);
            this.tabPageSearch.ResumeLayout(false);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelSearchTab.ResumeLayout(false);
            this.tableLayoutPanelSearchTab.PerformLayout();
            this.panelMiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGrid_ViewTab)).EndInit();
            this.sysPanelBottom.ResumeLayout(false);
            this.sysPanelBottom.PerformLayout();
            this.sysPanelTop.ResumeLayout(false);
            this.sysPanelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewData)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelViewTab;
        /// <summary>
        /// Folder tree on the View tab; all nodes share image index 0.
        /// </summary>
        private GalneVan.Tools.SysTreeView.SysTreeView treeViewVolume;
        private System.Windows.Forms.TabPage tabPageSearch;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSearchTab;
        private GalneVan.Tools.SysButton.SysLabel sysLabelSearchFilter;
        private GalneVan.Tools.SysButton.SysLabel sysLabelExportStatus;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel2;
        private GalneVan.Tools.SysPanel.SysPanel sysPanelBottom;
        /// <summary>
        /// Emptied by each load method.
        /// </summary>
        private GalneVan.Tools.SysButton.SysLabel sysLblDesValue;
        private GalneVan.Tools.SysButton.SysLabel sysLblDescription;
        private GalneVan.Tools.SysButton.SysLabel sysLabelPercent;
        /// <summary>
        /// Shown by the Export click and hidden again when the presenter reports completion.
        /// </summary>
        private GalneVan.Tools.SysProgressBar.SysProgressBar sysProgressBarExportProgress;
        private GalneVan.Tools.SysButton.SysButton sysButtonExport;
        private GalneVan.Tools.SysPanel.SysPanel sysPanelTop;
        private GalneVan.Tools.SysButton.SysLabel sysLblOperation;
        private GalneVan.Tools.SysButton.SysButton sysButtonSearch;
        private GalneVan.Tools.SysTableLayout.SysTextBox sysTxtBxSearch;
        private GalneVan.Tools.SysButton.SysLabel sysLabelSearchText;
        /// <summary>
        /// Upper bound of the date range; every load extends it by one day.
        /// </summary>
        private GalneVan.Tools.DateTimePicker.SysDateTimePicker sysDateTimePickerTo;
        private GalneVan.Tools.SysButton.SysLabel sysLabelTo;
        private GalneVan.Tools.DateTimePicker.SysDateTimePicker sysDateTimePickerFrom;
        private GalneVan.Tools.SysButton.SysLabel sysLabelFrom;
        private GalneVan.Tools.SysPanel.SysPanel sysPanelSeperator;
        private GalneVan.Tools.SysButton.SysLabel sysLabelDriveLogs;
        private System.Windows.Forms.Panel panelMiddle;
        private GalneVan.Tools.SysPanel.SysPanel sysPanelFileInfo;
        /// <summary>
        /// View tab grid, rebound to a new table on each tree selection.
        /// </summary>
        private GalneVan.Tools.SysDataGridView.SysDataGridView sysDataGrid_ViewTab;
        /// <summary>
        /// All box; its handler unchecks the other three boxes and reloads every row in the date
        /// range.
        /// </summary>
        private System.Windows.Forms.CheckBox sysCheckBoxShowAll;
        private System.Windows.Forms.CheckBox sysCheckBoxCreated;
        private System.Windows.Forms.CheckBox sysCheckBoxRenamed;
        private System.Windows.Forms.CheckBox sysCheckBoxDeleted;
        /// <summary>
        /// Hidden box with no handler, so it never affects a load.
        /// </summary>
        private System.Windows.Forms.CheckBox sysCheckBoxModified;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        /// <summary>
        /// Host of the Search tab's timeline control.
        /// </summary>
        private System.Windows.Forms.Panel panelSearchTabFileInfo;
        /// <summary>
        /// Search tab grid, bound once to m_dtblSrc in AddColumns.
        /// </summary>
        private GalneVan.Tools.SysDataGridView.SysDataGridView sysDataGridViewData;

        #endregion
    }
}
