using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using GalneVan.Library;
using Logger;



namespace GalneVan.Tools.SysDataGridView
{
    /// <summary>
    /// Grid meant for virtual mode: row count comes from m_dtCacheSource, and cells are read
    /// through CellValueNeeded, not by binding.
    /// </summary>
    public class SysDataGridView : DataGridView
    {
        #region PAGING VARIABLES
        /// <summary>
        /// Number of Complete pages
        /// </summary>
        private int m_TotalPage;

        /// <summary>
        /// Represents currently on which Page User is on
        /// </summary>
        private int m_CurrentPage;

        /// <summary>
        /// All record counts
        /// </summary>
        private int m_RecordCount;

        #endregion


        #region PRIVATE VARIABLES
        /// <summary>
        /// Contains Column Name and its direction - ex : 'RowIndex' 'Asc' where RowIndex - is colName 
        /// 'Asc' is sorted direction
        ///It needs to compare with current column to be sorted
        ///This variable will maintain in-memory-cache of the current column specified for sorting
        /// </summary>
        string m_prevColName = "";

        /// <summary>
        /// In-memory cache of Current sorted(ASC/DESC) string
        /// </summary>
        string m_prevDirection = "";

        /// <summary>
        /// To hold current Page records
        /// </summary>
        DataTable m_PageTable = null;

        /// <summary>
        /// Public so the owner can read or replace the table directly; grid methods assume it is
        /// non-null and swallow the errors otherwise.
        /// </summary>
        public DataTable m_dtCacheSource = null;

        #endregion
        /// <summary>
        /// REturns Page size - how many records to be displayed on the view - eg : 50
        /// </summary>
        private int m_PagingSize = 0;
        /// <summary>
        /// Used as the divisor in the page calculations, so the default of 0 makes those handlers
        /// throw and skip the page update.
        /// </summary>
        public int PagingSize
        {
            get { return m_PagingSize; }
            set { m_PagingSize = value; }
        }

        #region CONSTRUCTOR
        /// <summary>
        /// GalneVan Data Grid View Constructor
        /// </summary>
        public SysDataGridView()
        {
            m_TotalPage = 0;
            m_CurrentPage = 0;
            m_RecordCount = 0;
            m_prevColName = "";
            m_prevDirection = "";
            m_PageTable = null;
            m_dtCacheSource = null;
            m_PagingSize = 0;

            //Set Grid properties once during Construction
            SetGridProperties();
        }
        #endregion

        #region PUBLIC MEMBERS

        /// <summary>
        /// Clear rows of everything
        /// </summary>
        public void ClearSysGridView()
        {

            try
            {
                // Throws if no source was set; the exception is swallowed, so the row count is
                // then left as it was.
                m_dtCacheSource.Rows.Clear();
                UpdateSysGridView();

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Create memory from cache based on User selected Control
        /// </summary>
        /// <param name="p_objDataTable">Remains to be 
        /// empty on Construction - since 
        /// virtual mode is enabled - it takes grid configured 
        /// columns as is while loading as records</param>
        public void SetVirtualDataSource(DataTable p_objDataTable)
        {
            try
            {

                m_dtCacheSource = p_objDataTable;

                //Update Grid view data
                UpdateSysGridView();

            }
            catch
            {

            }
        }

        /// <summary>
        /// Updates the row count from the cached records
        /// </summary>
        public void UpdateSysGridView()
        {
            try
            {
                // Setting RowCount is what makes a virtual grid ask for cells again; it has to be
                // called again after rows are added to the source.
                if (null != m_dtCacheSource && null != m_dtCacheSource.Rows)
                    RowCount = m_dtCacheSource.Rows.Count;
                else
                    RowCount = 0;
            }
            catch (Exception)
            {
                RowCount = 0;

            }
        }

        /// <summary>
        /// This method is called internally whenever user navigates via paging
        /// or updates paging information
        /// </summary>
        /// <param name="p_objRecordTable">Entire record object as Data Table</param>
        /// <param name="p_intPagingSize">How many records per page</param>
        /// <param name="p_strFolderName">To support docx Image lookups</param>
        public void SetPageControlData(ref DataTable p_objRecordTable, int p_intPagingSize, string p_strFolderName)
        {
            try
            {
                initGrid();
                // Paging counters are only changed by the scroll and wheel handlers; this resets
                // the page only when more than one page is known.
                if (m_TotalPage <= 1)
                {

                    return;
                }
                m_CurrentPage = 0;
            }
            catch (Exception)
            {

            }
        }

        #endregion


        #region PRIVATE MEMBS

        /// <summary>
        /// Sets custom properties for Grid - once during Constructor
        /// </summary>
        private void SetGridProperties()
        {
            try
            {
                this.GridColor = Color.FromArgb(190, 218, 255);
                this.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
                this.ReadOnly = true;
                this.RowHeadersVisible = false;
                this.Dock = DockStyle.Fill;
                this.BackgroundColor = Color.White;
                this.EnableHeadersVisualStyles = false;
                this.AllowUserToResizeRows = false;
                this.AllowUserToAddRows = false;
                this.AllowUserToDeleteRows = false;
                this.RowHeadersVisible = false;
                this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                this.ColumnHeadersDefaultCellStyle.BackColor = Color.AliceBlue;


                //Register events
                this.CellPainting += new DataGridViewCellPaintingEventHandler(SysDataGridView_CellPainting);
                // Mouse wheel and scroll handlers are never subscribed here, so the paging code
                // below only runs if they are attached elsewhere.
                this.CellClick += new DataGridViewCellEventHandler(SysDataGridView_CellClick);
                this.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(SysDataGridView_ColumnHeaderMouseClick);
                this.CellValueNeeded += new DataGridViewCellValueEventHandler(SysDataGridView_CellValueNeeded);

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Handler for cell header click
        /// </summary>
        /// <param name="sender">sender </param>
        /// <param name="e">Passed Event Parameters</param>
        private void SysDataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                string ColName = this.Columns[e.ColumnIndex].HeaderText;
                if (String.IsNullOrEmpty(ColName))
                    ColName = this.Columns[e.ColumnIndex].Name;

                sortGridViewTable(ColName);
            }
            catch
            {

            }
        }




        /// <summary>
        /// Check-whether user clicked on CheckBox / Button control - only processed in if case
        /// Whereas the event is fired for every kind of clicks , so specifically handled with if
        /// control
        /// </summary>
        /// <param name="sender">Current Sender</param>
        /// <param name="e">Current Event - CellEvent</param>
        private void SysDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {

                // Only checkbox columns toggle; the value is written straight to the source table
                // by row and column index, so grid and table column order must match.
                if (typeof(DataGridViewCheckBoxColumn) == this.Columns[e.ColumnIndex].GetType())
                {
                    // A null value counts as unchecked.
                    bool bCurrVal = DBNull.Value != m_dtCacheSource.Rows[e.RowIndex][e.ColumnIndex] && Convert.ToBoolean(m_dtCacheSource.Rows[e.RowIndex][e.ColumnIndex]);

                    m_dtCacheSource.Rows[e.RowIndex][e.ColumnIndex] = !bCurrVal;

                    //This is to automatically invalidate chkbox


                    this.Refresh();

                }
            }
            catch
            {

            }

        }


        /// <summary>
        /// Event handler CellValueNeeded method that allows you to format cell values as they are displayed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Grid eventargs</param>
        public void SysDataGridView_CellValueNeeded(object sender,
                DataGridViewCellValueEventArgs e)
        {
            try
            {

                // Row and column indexes map one to one to the cache table; with a sorted
                // DefaultView this still reads the underlying Rows order, which ResortTable
                // physically reorders.
                object objCont = m_dtCacheSource.Rows[e.RowIndex][e.ColumnIndex];
                if (typeof(System.Drawing.Image) == objCont.GetType() || typeof(System.Drawing.Bitmap) == objCont.GetType())
                    e.Value = (Bitmap)objCont;
                else
                    e.Value = objCont;

            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Event Handler for Mouse wheel 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void SysDataGridView_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                int iDelta = e.Delta;
                if (null != this.DataSource)
                {
                    DataTable p_objRecordTable = (DataTable)this.DataSource;

                    if (iDelta < 0)
                    {
                        m_RecordCount = p_objRecordTable.Rows.Count;
                        // Ceiling division, e.g. 120 rows at 50 per page gives 2 + 1 = 3 pages.
                        if (m_RecordCount % m_PagingSize == 0)
                            m_TotalPage = p_objRecordTable.Rows.Count / m_PagingSize;
                        else
                            m_TotalPage = p_objRecordTable.Rows.Count / m_PagingSize + 1;
                        // The page counter grows on every wheel-down, even past the last page;
                        // only the initGrid call is gated.
                        m_CurrentPage++;
                        if (m_CurrentPage <= m_TotalPage)
                        {
                            initGrid();
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Method to handle scroll
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void SysDataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {

                if (e.Type == ScrollEventType.SmallIncrement)
                {
                    if (null != this.DataSource)
                    {
                        DataTable p_objRecordTable = (DataTable)this.DataSource;
                        m_CurrentPage++;
                        m_RecordCount = p_objRecordTable.Rows.Count;
                        if (m_RecordCount % m_PagingSize == 0)
                            m_TotalPage = p_objRecordTable.Rows.Count / m_PagingSize;
                        else
                            m_TotalPage = p_objRecordTable.Rows.Count / m_PagingSize + 1;
                        if (m_CurrentPage <= m_TotalPage)
                        {
                            initGrid();
                        }
                    }
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// init grid to clear off current page , make it ready 
        /// to accomodate new records as per user pagination request
        /// </summary>
        public void initGrid()
        {
        }

        /// <summary>
        /// Cell Painting Event 
        /// Helps to paint user defined background and header formatted styles
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Current Event Params</param>
        private void SysDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // Header cells only (row index -1): fills a vertical gradient, then lets the grid
                // draw border and text over it.
                if (e.RowIndex < 0)
                {
                    Brush backBrush = new LinearGradientBrush(e.CellBounds, Color.White,
                                    Color.FromArgb(190, 218, 255),
                                    LinearGradientMode.Vertical);

                    e.Graphics.FillRectangle(backBrush, e.CellBounds);
                    backBrush.Dispose();

                    e.Paint(e.CellBounds, DataGridViewPaintParts.Border |
                                          DataGridViewPaintParts.ContentForeground);

                    // Without Handled the default painting would draw over the gradient.
                    e.Handled = true;

                }
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// //Sort datagridview table by column header
        /// Determines the Sort Direction and updates it
        /// this will be used while re loading the data to the Grid
        /// from memory cache
        /// </summary>
        /// <param name="p_strColName"></param>
        public void sortGridViewTable(String p_strColName)
        {
            string sortDir = null;
            string sortColNameAndDir = null;
            try
            {
                //if already sorted by that column, then flip the sort direction
                if (m_prevColName.Equals(p_strColName))
                {
                    // Direction flips on every click of the same column; a new column always
                    // starts ascending.
                    if (m_prevDirection.Equals("ASC"))
                    {
                        sortDir = "DESC";
                        m_prevDirection = sortDir;
                    }
                    else
                        if (m_prevDirection.Equals("DESC"))
                        {
                            sortDir = "ASC";
                            m_prevDirection = sortDir;
                        }

                }
                else //New (another) column is going to get sorted for the first time, always as ASC
                {
                    m_prevColName = p_strColName;
                    sortDir = "ASC";
                    m_prevDirection = sortDir;
                }

                sortColNameAndDir = p_strColName + " " + sortDir;

                ResortTable(sortColNameAndDir);
            }
            catch
            {

            }
        }


        /// <summary>
        /// Method to reload the data to memory from cache based on 
        /// User selected records per page
        /// executed on Every change to grid pages - Next Prev Last First or on starting
        /// of Analysis
        /// </summary>
        /// <param name="sortColNameAndDir"> New Sort Direction</param>
        private void ResortTable(string sortColNameAndDir)
        {
            // The table's rows are physically reordered: the sorted view is copied out, the rows
            // cleared, then merged back. Rows without a primary key are appended in the sorted
            // order.
            m_dtCacheSource.DefaultView.Sort = sortColNameAndDir;
            DataTable dNew = m_dtCacheSource.DefaultView.ToTable();
            // Clear discards row states, so the merged rows come back as Added.
            m_dtCacheSource.Clear();
            m_dtCacheSource.Merge(dNew);
            this.Refresh();
        }
        #endregion

    }
}
