/*
 * Picks one saved scan: the grid shows the given table, Open copies the current row's full path
 * into the shared SysMessageClass.SEL_LOG_PATH and clears the cancel flag before closing, and any
 * other close leaves the flag set. After closing, CancelClicked false means SEL_LOG_PATH holds the
 * choice.
 */
#region NameSpaces used in this Page
using System;
using System.Data;
using System.Windows.Forms;
using NTFSLogAnalyzer;
#endregion

namespace MailExaminer.Forms
{
    /// <summary>
    /// Lists the saved scans it is given (RecentLogCols columns) by file name and date; Open
    /// chooses one for loading, Cancel chooses none.
    /// </summary>
    public class RecentCases : Form
    {
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");//Log File Object
        private const string CLS_NAME = "RecentCases";

        /// <summary>
        /// True unless a saved scan was opened, so closing the dialog any other way chooses none.
        /// </summary>
        private bool m_CancelClicked = true;
        public bool CancelClicked
        {
            get { return m_CancelClicked; }
        }

        /// <summary>
        /// The table must hold the FILE_NAME and CREATED columns the grid binds and the FULL_PATH
        /// column Open reads.
        /// </summary>
        public RecentCases(DataTable p_dtblRecentLogs)
        {
            this.InitializeComponent();
            this.Text = SysMessageClass.APP_NAME;
            dataGridViewRecentLogs.DataSource = p_dtblRecentLogs;
        }

        private void sysButtonOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // With no current row, as for an empty table, Open does nothing and the dialog
                // stays open.
                if (null != dataGridViewRecentLogs.CurrentRow)
                {
                    // FULL_PATH has no grid column, so it is read from the bound DataRowView; a
                    // DBNull or non-string value makes the cast throw, which is logged and leaves
                    // the dialog open with nothing chosen.
                    SysMessageClass.SEL_LOG_PATH = (string)((DataRowView)dataGridViewRecentLogs.CurrentRow.DataBoundItem)[RecentLogCols.FULL_PATH];
                    m_CancelClicked = false;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "sysButtonOpen_Click", ex);
            }
        }

        private void sysButtonCancel_Click(object sender, EventArgs e)
        {
            m_CancelClicked = true;
            this.Close();
        }

        #region Windows Form Designer generated code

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
        /// AutoGenerateColumns is off so only file name and date show, single full-row selection
        /// keeps CurrentRow to one scan, and Enter and Escape run Open and Cancel through
        /// AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.sysLabelRecent = new GalneVan.Tools.SysButton.SysLabel();
            this.dataGridViewRecentLogs = new System.Windows.Forms.DataGridView();
            this.columnFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCreated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sysButtonOpen = new GalneVan.Tools.SysButton.SysButton();
            this.sysButtonCancel = new GalneVan.Tools.SysButton.SysButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRecentLogs)).BeginInit();
            this.SuspendLayout();
            // 
            // sysLabelRecent
            // 
            this.sysLabelRecent.AutoSize = true;
            this.sysLabelRecent.Location = new System.Drawing.Point(12, 12);
            this.sysLabelRecent.Name = "sysLabelRecent";
            this.sysLabelRecent.Text = "Previously scanned data:";
            // 
            // dataGridViewRecentLogs
            // 
            this.dataGridViewRecentLogs.AllowUserToAddRows = false;
            this.dataGridViewRecentLogs.AllowUserToDeleteRows = false;
            this.dataGridViewRecentLogs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewRecentLogs.AutoGenerateColumns = false;
            this.dataGridViewRecentLogs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnFileName,
            this.columnCreated});
            this.dataGridViewRecentLogs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewRecentLogs.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewRecentLogs.Location = new System.Drawing.Point(12, 32);
            this.dataGridViewRecentLogs.MultiSelect = false;
            this.dataGridViewRecentLogs.Name = "dataGridViewRecentLogs";
            this.dataGridViewRecentLogs.ReadOnly = true;
            this.dataGridViewRecentLogs.RowHeadersVisible = false;
            this.dataGridViewRecentLogs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewRecentLogs.Size = new System.Drawing.Size(460, 200);
            this.dataGridViewRecentLogs.TabIndex = 0;
            // 
            // columnFileName
            // 
            this.columnFileName.DataPropertyName = NTFSLogAnalyzer.RecentLogCols.FILE_NAME;
            this.columnFileName.HeaderText = NTFSLogAnalyzer.RecentLogCols.FILE_NAME;
            this.columnFileName.Name = "columnFileName";
            // 
            // columnCreated
            // 
            this.columnCreated.DataPropertyName = NTFSLogAnalyzer.RecentLogCols.CREATED;
            this.columnCreated.HeaderText = NTFSLogAnalyzer.RecentLogCols.CREATED;
            this.columnCreated.Name = "columnCreated";
            // 
            // sysButtonOpen
            // 
            this.sysButtonOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButtonOpen.Location = new System.Drawing.Point(316, 242);
            this.sysButtonOpen.Name = "sysButtonOpen";
            this.sysButtonOpen.Size = new System.Drawing.Size(75, 23);
            this.sysButtonOpen.TabIndex = 1;
            this.sysButtonOpen.Text = "Open";
            this.sysButtonOpen.UseVisualStyleBackColor = true;
            this.sysButtonOpen.Click += new System.EventHandler(this.sysButtonOpen_Click);
            // 
            // sysButtonCancel
            // 
            this.sysButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButtonCancel.Location = new System.Drawing.Point(397, 242);
            this.sysButtonCancel.Name = "sysButtonCancel";
            this.sysButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.sysButtonCancel.TabIndex = 2;
            this.sysButtonCancel.Text = "Cancel";
            this.sysButtonCancel.UseVisualStyleBackColor = true;
            this.sysButtonCancel.Click += new System.EventHandler(this.sysButtonCancel_Click);
            // 
            // RecentCases
            // 
            this.AcceptButton = this.sysButtonOpen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.sysButtonCancel;
            this.ClientSize = new System.Drawing.Size(484, 277);
            this.Controls.Add(this.sysLabelRecent);
            this.Controls.Add(this.dataGridViewRecentLogs);
            this.Controls.Add(this.sysButtonOpen);
            this.Controls.Add(this.sysButtonCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecentCases";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRecentLogs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GalneVan.Tools.SysButton.SysLabel sysLabelRecent;
        private System.Windows.Forms.DataGridView dataGridViewRecentLogs;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCreated;
        private GalneVan.Tools.SysButton.SysButton sysButtonOpen;
        private GalneVan.Tools.SysButton.SysButton sysButtonCancel;
    }
}
