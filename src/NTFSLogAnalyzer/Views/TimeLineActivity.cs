/*
 * A scrollable timeline user control that turns file-system log rows into a stacked list of
 * Activity controls. Each row supplies Name, Operation, Created, Modified, Last Access, IsFile,
 * IsDir, Old Name and Attributes. AddActivities attaches the flow panel m_flp inside
 * panelTimeEvents, adds a header naming the first row, then lets AddControls build one Activity
 * per row. SortControls and the resize handler treat index 0 of m_flp as the header and touch only
 * Activity entries. ClearActivities empties everything and resets the sort state before the next
 * load. Each method catches its own errors and writes them to the static logger shared by all
 * instances.
 */
namespace NTFSLogAnalyzer.Views
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Data;
    using System.Security.Permissions;
    using Logger;

    public partial class TimeLineActivity : UserControl
    {
        #region Class level members

        /// <summary>
        /// Instance of container
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The lower table row that hosts m_flp. ClearActivities empties it, which also detaches
        /// m_flp until initFlowLayout runs again.
        /// </summary>
        private Panel panelTimeEvents;

        private TableLayoutPanel tableLayoutPanelMain;

        private Panel panelTop;

        private Label labelTimeLine;

        private PictureBox pictureBoxtimeline;

        /// <summary>
        /// Clicking it flips m_SortModeDesc, swaps the icon and reverses the order of the Activity
        /// entries.
        /// </summary>
        private PictureBox pictureBoxSort;

        /// <summary>
        /// Log file to log all errors
        /// </summary>
        public static ExceptionLogger m_objLogFile;

        /// <summary>
        /// Current class name
        /// </summary>
        private const String CLS_NAME = "TimeLineActivity";

        /// <summary>
        /// Various file attributes.
        /// </summary>
        private uint FILE_ATTRIBUTE_ARCHIVE = 32, FILE_ATTRIBUTE_COMPRESSED = 2048, FILE_ATTRIBUTE_DEVICE = 64, FILE_ATTRIBUTE_DIRECTORY = 16,
            FILE_ATTRIBUTE_ENCRYPTED = 16384, FILE_ATTRIBUTE_HIDDEN = 2, FILE_ATTRIBUTE_READONLY = 1, FILE_ATTRIBUTE_SYSTEM = 4,
            FILE_ATTRIBUTE_INTEGRITY_STREAM = 32768, FILE_ATTRIBUTE_NORMAL = 128, FILE_ATTRIBUTE_NOT_CONTENT_INDEXED = 8192,
            FILE_ATTRIBUTE_NO_SCRUB_DATA = 131072, FILE_ATTRIBUTE_OFFLINE = 4096, FILE_ATTRIBUTE_REPARSE_POINT = 1024,
            FILE_ATTRIBUTE_SPARSE_FILE = 512, FILE_ATTRIBUTE_TEMPORARY = 256, FILE_ATTRIBUTE_VIRTUAL = 65536;

        /// <summary>
        /// ArrayList of controls added to the FlowLayout panel
        /// </summary>
        ArrayList m_arrListActivityCntrls = new ArrayList();

        /// <summary>
        /// Determines whether sorting needs to be done in Descending mode or Ascending mode
        /// </summary>
        private bool m_SortModeDesc = true;

        #endregion

        #region Constructors

        /// <summary>
        /// The parameterless constructor attaches m_flp at once, so the control shows an empty
        /// scrolling area until AddActivities is called.
        /// </summary>
        public TimeLineActivity()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            // The icons are set after InitializeComponent because the picture boxes are created
            // there.
            SetDefaultImages();
            initFlowLayout();
            // Fill docking gives the control its parent's size, and this.Width is the width that
            // the header and the Activity entries copy.
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Loads default images
        /// </summary>
        private void SetDefaultImages()
        {
            if (null != pictureBoxtimeline)
            {
                // The descending icon matches m_SortModeDesc starting as true. ClearActivities
                // resets the flag and calls this method again, so the two stay in step.
                pictureBoxtimeline.Image = ResourceActivities.Timeline;
                pictureBoxSort.Image = ResourceActivities.Sort_Desc;
            }
        }

        /// <summary>
        /// Initialize the layout panel containing Activity controls
        /// </summary>
        private void initFlowLayout()
        {
            // m_flp already exists because its field initializer runs before any constructor body.
            // This method only configures the panel and places it inside panelTimeEvents.
            try
            {
                // Initialize  FlowLayoutPanel.
                this.m_flp.Location = this.panelTimeEvents.Location;
                this.m_flp.Name = "FlowLayoutPanel1";
                this.m_flp.Size = this.panelTimeEvents.Size;
                // Re-adding the panel here is what brings m_flp back after ClearActivities has
                // cleared panelTimeEvents.
                this.panelTimeEvents.Controls.Add(this.m_flp);
                this.m_flp.AutoScrollMinSize = new Size(0, 0);
                this.m_flp.Margin = new Padding(0);
                this.m_flp.AutoSize = false;
                this.m_flp.BorderStyle = BorderStyle.None;
                this.m_flp.CausesValidation = true;
                // Fill docking overrides the location and size copied above, so the panel follows
                // panelTimeEvents as it resizes.
                this.m_flp.Dock = DockStyle.Fill;
                this.m_flp.FlowDirection = FlowDirection.LeftToRight;
                this.m_flp.HorizontalScroll.Visible = false;
                // With wrapping on and each child as wide as the control, every child lands on its
                // own line, which gives a vertical list. AutoScroll adds a scroll bar once the
                // list outgrows the panel.
                this.m_flp.WrapContents = true;
                this.m_flp.AutoScroll = true;
            }
            catch (Exception _exc)
            {
                // The failure is logged and swallowed, so the constructor still completes.
                m_objLogFile.LogError(CLS_NAME, "initFlowLayout", _exc);
            }
        }

        /// <summary>
        /// The same instance is reused after ClearActivities instead of being recreated.
        /// </summary>
        private FlowLayoutPanel m_flp = new FlowLayoutPanel();



        /// <summary>
        /// Overloaded constructor to take an array of data rows
        /// </summary>
        /// <param name="p_arrRows"></param>
        public TimeLineActivity(DataRow[] p_arrRows)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            SetDefaultImages();
            // Unlike the parameterless constructor, this one relies on AddActivities to attach
            // m_flp before any rows are added.
            AddActivities(p_arrRows);
            this.Dock = DockStyle.Fill;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Add Activity Controls
        /// </summary>
        internal void AddActivities(DataRow[] p_arrRows)
        {
            try
            {
                // This runs on every load so that m_flp is back inside panelTimeEvents even after
                // ClearActivities removed it.
                initFlowLayout();
                if (null != p_arrRows && p_arrRows.Length > 0)
                {
                    // Only the first row's Name is used for the header. The later rows each still
                    // get their own Activity entry below it.
                    DataRow objRow = p_arrRows[0];
                    object objName = objRow["Name"];
                    if (DBNull.Value!=objName)
                    {
                        String strName = (String)objName;
                        Panel panel = new Panel();
                        panel.Width = this.Width;
                        // The header's height follows the top bar: the designer's 38-pixel
                        // panelTop gives a 28-pixel header.
                        panel.Height = this.panelTop.Height - 10;
                        panel.Padding = new Padding(0);
                        Label label1 = new Label();
                        label1.AutoSize = true;
                        label1.Font = new System.Drawing.Font("Tahoma", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                        label1.Location = new System.Drawing.Point(24, 10);
                        label1.Name = "NameLabel";
                        label1.TabIndex = 0;
                        label1.Text = strName;
                        // This later assignment replaces the (24, 10) location set above, so the
                        // label sits at (5, 5) inside the header.
                        label1.Location = new Point(5, 5);
                        panel.Controls.Add(label1);
                        // Because it is added before any Activity, the header takes index 0 in
                        // m_flp, and SortControls skips that index when it reverses.
                        m_flp.Controls.Add(panel);
                    }
                }
                // Every row, the first one included, goes through AddControls, which skips rows
                // that have no Created value.
                foreach (DataRow currRow in p_arrRows)
                {
                    AddControls(currRow);
                }
            }
            catch (Exception _exc)
            {
                m_objLogFile.LogError(CLS_NAME, "AddActivities", _exc);
            }
        }

        internal void ClearActivities()
        {
            try
            {
                // Resetting the flag and icons puts the next load back in descending mode, like a
                // freshly built control.
                m_SortModeDesc = true;
                SetDefaultImages();
                if (panelTimeEvents.Controls.Count > 0)
                {
                    // This also detaches m_flp itself. AddActivities reattaches it through
                    // initFlowLayout.
                    panelTimeEvents.Controls.Clear();
                }
                if (null != m_flp)
                {
                    // The removed entries are disposed, so their handles do not pile up.
                    Control[] arrEntries = new Control[m_flp.Controls.Count];
                    // The snapshot is taken before Clear empties the collection, so the removed
                    // entries can still be reached and disposed afterwards.
                    m_flp.Controls.CopyTo(arrEntries, 0);
                    m_flp.Controls.Clear();
                    foreach (Control entry in arrEntries)
                        entry.Dispose();
                }
                if (null != m_arrListActivityCntrls && m_arrListActivityCntrls.Count > 0)
                    m_arrListActivityCntrls.Clear();
            }
            catch (Exception _exc)
            {
                m_objLogFile.LogError(CLS_NAME, "ClearActivities", _exc);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds activity control based on the Attributes property of a datarow.
        /// </summary>
        /// <param name="currRow">Current datarow</param>
        private void AddControls(DataRow currRow)
        {
            try
            {
                // A row with no Created value produces no entry, even when Modified or Last Access
                // is set.
                if (DBNull.Value != currRow["Created"])
                {
                    String strOperation = String.Empty;
                    if (DBNull.Value != currRow["Operation"])
                        strOperation = (String)currRow["Operation"];
                    DateTime dtDate = new DateTime();
                    // Which date is shown depends on Operation. Exactly "Created" always uses
                    // Created. Any other value uses Modified, or Last Access when Modified is
                    // null, or Created when both are null. For example, an empty Operation with a
                    // null Modified and a set Last Access shows Last Access.
                    if (strOperation == "Created")
                        dtDate = (DateTime)currRow["Created"];
                    else if (DBNull.Value != currRow["Modified"])
                        dtDate = (DateTime)currRow["Modified"];
                    else if (DBNull.Value != currRow["Last Access"])
                        dtDate = (DateTime)currRow["Last Access"];
                    else
                        dtDate = (DateTime)currRow["Created"];
                    //Populate parameter object
                    ActivityParams objParams = new ActivityParams();
                    // Only the long date is kept: the time of day is dropped, and the format
                    // follows the current culture.
                    objParams.m_Date = dtDate.ToLongDateString();
                    objParams.m_Operation = strOperation;
                    // When a column is null, IsFile or IsDir keeps whatever default ActivityParams
                    // gives it.
                    if (DBNull.Value != currRow["IsFile"])
                        objParams.isFile = (bool)currRow["IsFile"];
                    if (DBNull.Value != currRow["IsDir"])
                        objParams.isDir = (bool)currRow["IsDir"];
                    // Name is cast without a null check, so a DBNull value throws here. The catch
                    // logs it, this row gets no entry, and the rows after it are still processed.
                    objParams.m_Name = (String)currRow["Name"];
                    // Old Name is copied only when it is present and non-empty; otherwise
                    // m_OldName keeps its default.
                    if (DBNull.Value != currRow["Old Name"] && !String.IsNullOrEmpty((String)currRow["Old Name"]))
                        objParams.m_OldName = (String)currRow["Old Name"];

                    object objAtts = currRow["Attributes"];
                    // The unboxing cast needs the value to be stored as a uint. A zero value adds
                    // no attribute text.
                    if (DBNull.Value != objAtts && 0 != (uint)objAtts)
                    {
                        uint uiAtts = (uint)objAtts;
                        // Only three flags are shown. For example 2049 (ReadOnly 1 + Compressed
                        // 2048) gives "ReadOnly,Compressed"; 3 gives "Hidden,ReadOnly".
                        if (CheckFor(uiAtts, FILE_ATTRIBUTE_HIDDEN))
                            objParams.m_Attributes += "Hidden,";
                        if (CheckFor(uiAtts, FILE_ATTRIBUTE_READONLY))
                            objParams.m_Attributes += "ReadOnly,";
                        if (CheckFor(uiAtts, FILE_ATTRIBUTE_COMPRESSED))
                            objParams.m_Attributes += "Compressed";
                        // Trimming drops the comma left when Compressed is absent: 2 (Hidden)
                        // builds "Hidden," and ends as "Hidden".
                        objParams.m_Attributes = objParams.m_Attributes.TrimEnd(',');
                    }

                    //Initialize the current Activity Control                        
                    Activity objActivity = new Activity(objParams);
                    objActivity.Margin = new Padding(0);
                    // Matching the control's width puts each entry on its own row of the wrapping
                    // flow. The Resize handler widens entries later but never narrows them.
                    objActivity.Width = this.Width;
                    m_flp.Controls.Add(objActivity);
                }
            }
            catch (Exception _exc)
            {
                m_objLogFile.LogError(CLS_NAME, "AddControls", _exc);
            }
        }


        /// <summary>
        /// Checks whether an attribute flag is set.
        /// </summary>
        /// <param name="uiVal">Attribute value to check</param>
        /// <param name="AttributeToCheck">Attribute flag to look for</param>
        /// <returns>True or False</returns>
        private bool CheckFor(uint uiVal, uint AttributeToCheck)
        {
            // This is true only when every bit of the mask is set. 2049 & 2048 is 2048, so
            // Compressed matches; 2049 & 2 is 0, so Hidden does not.
            if ((AttributeToCheck & uiVal) == AttributeToCheck)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds a short timeline label from a long date string
        /// </summary>
        /// <param name="yearString"></param>
        /// <returns></returns>
        private string getTimeLineLabelText(string yearString)
        {
            // Drops the text before the first comma, keeps the first three characters of the first
            // word after it, and passes later comma parts through unchanged. Tracing "x, abcdef
            // 12, 34": the parts are "x", " abcdef 12" and " 34", which give "abc", then ",", then
            // " 34", so the result is "abc, 34".
            try
            {
                string[] yearSplitBasic = yearString.Split(',');
                // The parameter is reused as the result. When the input has no comma, the loop
                // never runs and the empty string is returned.
                yearString = String.Empty;

                for (int yrCtr = 1; yrCtr < yearSplitBasic.Length; yrCtr++)
                {
                    string yearSplitVal = yearSplitBasic[yrCtr];
                    string[] spaceSplit = null;
                    if (1 == yrCtr)
                    {
                        char[] chSplits = { ' ' };
                        spaceSplit = yearSplitVal.Split(chSplits, StringSplitOptions.RemoveEmptyEntries);
                        // A first word shorter than three characters throws here. The catch logs
                        // it and the partly built string is returned.
                        yearString += spaceSplit[0].Substring(0, 3);
                    }
                    else
                        yearString += yearSplitVal;
                    // A comma goes between parts only, never after the last one.
                    if (yrCtr + 1 != yearSplitBasic.Length)
                        yearString += ",";
                }
            }
            catch (Exception _exc)
            {
                m_objLogFile.LogError(CLS_NAME, "getTimeLineLabelText", _exc);
            }
            return yearString;
        }


        /// <summary>
        /// Reverses the order of the Activity controls
        /// </summary>
        private void SortControls()
        {
            // Reverses only the Activity entries after index 0, so the header stays first.
            try
            {
                // More than two controls means the header plus at least two entries; with fewer
                // there is nothing to reverse.
                if (null != m_flp && m_flp.Controls.Count > 2)
                {
                    int i = 0;
                    ArrayList arrList = new ArrayList();
                    for (i = 1; i < m_flp.Controls.Count; i++)
                    {
                        Control cntr = m_flp.Controls[i];
                        // Inserting each entry at the front builds the list in reverse, so entries
                        // A, B, C become C, B, A.
                        if (cntr is Activity)
                            arrList.Insert(0, cntr);
                    }
                    for (i = 0; i < arrList.Count; i++)
                    {
                        Activity objActivity = (Activity)arrList[i];
                        // RemoveByKey goes by the control's Name and removes the first child whose
                        // Name matches.
                        m_flp.Controls.RemoveByKey(objActivity.Name);
                    }
                    for (i = 0; i < arrList.Count; i++)
                    {
                        Activity objActivity = (Activity)arrList[i];
                        // Add appends after the header, so the entries follow it in their new
                        // order. Any non-Activity control after index 0 ends up before them.
                        m_flp.Controls.Add(objActivity);
                    }
                    if (arrList.Count > 0)
                        arrList.Clear();
                    // Refresh repaints at once, so the new order shows without waiting for the
                    // next paint.
                    m_flp.Refresh();
                }
            }
            catch (Exception _exc)
            {
                m_objLogFile.LogError(CLS_NAME, "SortControls", _exc);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for sorting control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxSort_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag only chooses the icon. SortControls reverses whatever order is there,
                // so two clicks restore the original order.
                if (m_SortModeDesc)
                {
                    this.m_SortModeDesc = false;
                    pictureBoxSort.Image = ResourceActivities.Sort_Asc;
                }
                else
                {
                    this.m_SortModeDesc = true;
                    pictureBoxSort.Image = ResourceActivities.Sort_Desc;
                }
                SortControls();
            }
            catch (Exception _exc)
            {
                m_objLogFile.LogError(CLS_NAME, "pictureBoxSort_Click", _exc);
            }
        }

        /// <summary>
        /// Event handler for panel resize event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeLineActivity_Resize(object sender, EventArgs e)
        {
            try
            {
                if (null != m_flp && m_flp.Controls.Count > 0)
                {
                    for (int iCntrCnt = 0; iCntrCnt < m_flp.Controls.Count; iCntrCnt++)
                    {
                        Control cntr = m_flp.Controls[iCntrCnt];
                        if (cntr is Activity)
                        {
                            // Entries are widened to the control's width but never narrowed. The
                            // header panel is not an Activity, so it keeps the width it was given
                            // when it was created.
                            if (cntr.Width < this.Width)
                                cntr.Width = this.Width;
                        }
                    }
                }                
            }
            catch (Exception _exc)
            {
                m_objLogFile.LogError(CLS_NAME, "TimeLineActivity_Resize", _exc);
            }
        }

        #endregion

        #region Finalider and Initializations

        /// <summary>
        /// Static constructor
        /// </summary>
        static TimeLineActivity()
        {
            // The static constructor runs once before any instance exists, so the shared logger is
            // ready for the catch block in every TimeLineActivity method.
            m_objLogFile = new ExceptionLogger(string.Empty);

        }

        #endregion

    }
}
