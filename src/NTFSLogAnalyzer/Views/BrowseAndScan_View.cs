/*
 * Runs the volume and scan screen through one BrowseAndScan_Presenter. The view subscribes to the
 * presenter's events in its constructor, then on Load calls PopulatePartitions, and each DataRow
 * reported through eventPartitionFound adds its DriveLetter to the list. Selecting a letter asks
 * the presenter for that partition's row to fill the drive, type and size labels. The scan
 * button's text holds the scan state, and progress reported through updatePercent is moved onto
 * the UI thread for the bar and percent label.
 */
#region NameSpaces used in this Page
using System;
using System.Data;
using System.Windows.Forms;
using NTFSLogAnalyzer.Presenters;
using PrinoVex.Gadgets;
#endregion

namespace NTFSLogAnalyzer.Views
{
    /// <summary>
    /// The first screen: lists the NTFS volumes, shows the selected one's letter, type and size,
    /// and starts or stops the scan of its $LogFile.
    /// </summary>
    public class BrowseAndScan_View : UserControl
    {
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");//Log File Object
        private const string CLS_NAME = "BrowseAndScan_View";
        private BrowseAndScan_Presenter mPresenter;

        /// <summary>
        /// User Control Constructor
        /// </summary>
        public BrowseAndScan_View()
        {
            this.InitializeComponent();
            mPresenter = new BrowseAndScan_Presenter();
            // Subscribed before Load runs PopulatePartitions, so partitions reported during that
            // call reach the list.
            registerPresenterEvents();
            // sysButtonScan_Click compares the button text with START_SCAN to choose between
            // starting and stopping, so this initial text puts the screen in its idle state.
            sysButtonScan.Text = SysMessageClass.START_SCAN;
        }

        void registerPresenterEvents()
        {
            mPresenter.eventPartitionFound += new BrowseAndScan_Presenter.PartitionFound(mPresenter_eventPartitionFound);
            mPresenter.updatePercent += new BrowseAndScan_Presenter.updatePercentage(mPresenter_updatePercent);
        }

        private void BrowseAndScan_View_Load(object sender, EventArgs e)
        {
            try
            {
                mPresenter.PopulatePartitions();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "BrowseAndScan_View_Load", ex);
            }
        }

        /// <summary>
        /// The DriveLetter string is also the key later given to getSelPartitionInfo and StartScan;
        /// the list is updated directly, unlike in mPresenter_updatePercent, so this relies on
        /// being raised on the UI thread.
        /// </summary>
        void mPresenter_eventPartitionFound(DataRow p_DriveInfo)
        {
            listBoxVolumes.Items.Add((string)p_DriveInfo["DriveLetter"]);
        }

        /// <summary>
        /// Progress comes on the analysis' worker thread, so it is shown through the UI thread.
        /// </summary>
        void mPresenter_updatePercent(int Percentage)
        {
            try
            {
                // BeginInvoke queues the update without waiting; it throws when the control has no
                // window handle, which is logged here, while an error inside the queued delegate
                // happens on the UI thread, outside this try.
                this.BeginInvoke(new MethodInvoker(delegate
                {
                    // Percentage must lie within the bar's Minimum and Maximum for Value to accept
                    // it.
                    sysProgressBarScan.Value = Percentage;
                    sysLabelPercent.Text = Percentage.ToString() + " %";
                }));
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "mPresenter_updatePercent", ex);
            }
        }

        private void listBoxVolumes_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A cleared selection skips the lookup, and no matching row leaves the labels
                // showing the previous volume.
                DataRow[] rows = (null == listBoxVolumes.SelectedItem) ? null : mPresenter.getSelPartitionInfo((string)listBoxVolumes.SelectedItem);
                if (null != rows && rows.Length > 0)
                {
                    // E.g. DriveLetter "C", type "NTFS" and size 465.5 show as "C:", "NTFS" and
                    // "465.5 GB"; the size uses ToString, so its column need not hold a string.
                    sysLabelDriveValue.Text = (string)rows[0]["DriveLetter"] + ":";
                    sysLabelTypeValue.Text = (string)rows[0]["PartitionType"];
                    sysLabelSizeValue.Text = rows[0]["PartitionSize(GB)"].ToString() + " GB";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "listBoxVolumes_SelectedIndexChanged", ex);
            }
        }

        /// <summary>
        /// Starts the scan of the selected volume, or, while one runs, stops it once confirmed.
        /// </summary>
        private void sysButtonScan_Click(object sender, EventArgs e)
        {
            try
            {
                if (SysMessageClass.START_SCAN == sysButtonScan.Text)
                {
                    if (null == listBoxVolumes.SelectedItem)
                    {
                        Util.ShowAlert(SysMessageClass.COMPANY_NAME, SysMessageClass.APP_NAME, SysMessageClass.SELECT_DRIVE, Choice.OK, IconType.INFORMATION);
                        return;
                    }
                    // Stop mode and a zeroed bar are set before StartScan, so the new scan's
                    // progress does not start from the last scan's final value.
                    sysButtonScan.Text = SysMessageClass.STOP_SCAN;
                    sysProgressBarScan.Value = 0;
                    sysLabelPercent.Text = "0 %";
                    mPresenter.StartScan((string)listBoxVolumes.SelectedItem);
                }
                else if (DialogResult.Yes == Util.ShowAlert(SysMessageClass.COMPANY_NAME, SysMessageClass.APP_NAME, SysMessageClass.STOP_SCAN_CONFIRM, Choice.YESNO, IconType.INFORMATION))
                {
                    // Only a true StopScan returns the button to START_SCAN; on false the text
                    // stays as it is, so the next click again offers to stop.
                    if (mPresenter.StopScan())
                    {
                        Util.ShowAlert(SysMessageClass.COMPANY_NAME, SysMessageClass.APP_NAME, SysMessageClass.SCAN_STOPPED, Choice.OK, IconType.INFORMATION);
                        sysButtonScan.Text = SysMessageClass.START_SCAN;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "sysButtonScan_Click", ex);
            }
        }

        #region Component Designer generated code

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
        /// Load is wired to BrowseAndScan_View_Load here; the list fills its group box, and the
        /// bottom panel's bar stretches with the width while the percent label and scan button stay
        /// at the right.
        /// </summary>
        private void InitializeComponent()
        {
            this.sysLabelTitle = new GalneVan.Tools.SysButton.SysLabel();
            this.sysGroupBoxVolumes = new GalneVan.Tools.SysGroupBox.SysGroupBox();
            this.listBoxVolumes = new System.Windows.Forms.ListBox();
            this.sysGroupBoxInfo = new GalneVan.Tools.SysGroupBox.SysGroupBox();
            this.sysLabelDrive = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabelDriveValue = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabelType = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabelTypeValue = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabelSize = new GalneVan.Tools.SysButton.SysLabel();
            this.sysLabelSizeValue = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPanelBottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysProgressBarScan = new GalneVan.Tools.SysProgressBar.SysProgressBar();
            this.sysLabelPercent = new GalneVan.Tools.SysButton.SysLabel();
            this.sysButtonScan = new GalneVan.Tools.SysButton.SysButton();
            this.sysGroupBoxVolumes.SuspendLayout();
            this.sysGroupBoxInfo.SuspendLayout();
            this.sysPanelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysLabelTitle
            // 
            this.sysLabelTitle.AutoSize = true;
            this.sysLabelTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelTitle.Location = new System.Drawing.Point(12, 12);
            this.sysLabelTitle.Name = "sysLabelTitle";
            this.sysLabelTitle.Size = new System.Drawing.Size(300, 19);
            this.sysLabelTitle.TabIndex = 0;
            this.sysLabelTitle.Text = "Select an NTFS volume and scan its log file";
            // 
            // sysGroupBoxVolumes
            // 
            this.sysGroupBoxVolumes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.sysGroupBoxVolumes.GroupBoxBorderColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.sysGroupBoxVolumes.Controls.Add(this.listBoxVolumes);
            this.sysGroupBoxVolumes.Location = new System.Drawing.Point(12, 45);
            this.sysGroupBoxVolumes.Name = "sysGroupBoxVolumes";
            this.sysGroupBoxVolumes.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.sysGroupBoxVolumes.Size = new System.Drawing.Size(400, 430);
            this.sysGroupBoxVolumes.TabIndex = 1;
            this.sysGroupBoxVolumes.TabStop = false;
            this.sysGroupBoxVolumes.Text = "NTFS Volumes";
            // 
            // listBoxVolumes
            // 
            this.listBoxVolumes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxVolumes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxVolumes.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBoxVolumes.Name = "listBoxVolumes";
            this.listBoxVolumes.TabIndex = 0;
            this.listBoxVolumes.SelectedIndexChanged += new System.EventHandler(this.listBoxVolumes_SelectedIndexChanged);
            // 
            // sysGroupBoxInfo
            // 
            this.sysGroupBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sysGroupBoxInfo.GroupBoxBorderColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.sysGroupBoxInfo.Controls.Add(this.sysLabelDrive);
            this.sysGroupBoxInfo.Controls.Add(this.sysLabelDriveValue);
            this.sysGroupBoxInfo.Controls.Add(this.sysLabelType);
            this.sysGroupBoxInfo.Controls.Add(this.sysLabelTypeValue);
            this.sysGroupBoxInfo.Controls.Add(this.sysLabelSize);
            this.sysGroupBoxInfo.Controls.Add(this.sysLabelSizeValue);
            this.sysGroupBoxInfo.Location = new System.Drawing.Point(430, 45);
            this.sysGroupBoxInfo.Name = "sysGroupBoxInfo";
            this.sysGroupBoxInfo.Size = new System.Drawing.Size(730, 120);
            this.sysGroupBoxInfo.TabIndex = 2;
            this.sysGroupBoxInfo.TabStop = false;
            this.sysGroupBoxInfo.Text = "Volume Information";
            // 
            // sysLabelDrive
            // 
            this.sysLabelDrive.AutoSize = true;
            this.sysLabelDrive.Location = new System.Drawing.Point(15, 30);
            this.sysLabelDrive.Name = "sysLabelDrive";
            this.sysLabelDrive.Text = "Drive :";
            // 
            // sysLabelDriveValue
            // 
            this.sysLabelDriveValue.AutoSize = true;
            this.sysLabelDriveValue.Location = new System.Drawing.Point(120, 30);
            this.sysLabelDriveValue.Name = "sysLabelDriveValue";
            // 
            // sysLabelType
            // 
            this.sysLabelType.AutoSize = true;
            this.sysLabelType.Location = new System.Drawing.Point(15, 55);
            this.sysLabelType.Name = "sysLabelType";
            this.sysLabelType.Text = "Type :";
            // 
            // sysLabelTypeValue
            // 
            this.sysLabelTypeValue.AutoSize = true;
            this.sysLabelTypeValue.Location = new System.Drawing.Point(120, 55);
            this.sysLabelTypeValue.Name = "sysLabelTypeValue";
            // 
            // sysLabelSize
            // 
            this.sysLabelSize.AutoSize = true;
            this.sysLabelSize.Location = new System.Drawing.Point(15, 80);
            this.sysLabelSize.Name = "sysLabelSize";
            this.sysLabelSize.Text = "Size :";
            // 
            // sysLabelSizeValue
            // 
            this.sysLabelSizeValue.AutoSize = true;
            this.sysLabelSizeValue.Location = new System.Drawing.Point(120, 80);
            this.sysLabelSizeValue.Name = "sysLabelSizeValue";
            // 
            // sysPanelBottom
            // 
            this.sysPanelBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sysPanelBottom.Controls.Add(this.sysProgressBarScan);
            this.sysPanelBottom.Controls.Add(this.sysLabelPercent);
            this.sysPanelBottom.Controls.Add(this.sysButtonScan);
            this.sysPanelBottom.Location = new System.Drawing.Point(12, 490);
            this.sysPanelBottom.Name = "sysPanelBottom";
            this.sysPanelBottom.Size = new System.Drawing.Size(1148, 60);
            this.sysPanelBottom.TabIndex = 3;
            // 
            // sysProgressBarScan
            // 
            this.sysProgressBarScan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sysProgressBarScan.Location = new System.Drawing.Point(0, 20);
            this.sysProgressBarScan.Name = "sysProgressBarScan";
            this.sysProgressBarScan.Size = new System.Drawing.Size(900, 23);
            this.sysProgressBarScan.TabIndex = 0;
            // 
            // sysLabelPercent
            // 
            this.sysLabelPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sysLabelPercent.AutoSize = true;
            this.sysLabelPercent.Location = new System.Drawing.Point(910, 25);
            this.sysLabelPercent.Name = "sysLabelPercent";
            this.sysLabelPercent.Text = "0 %";
            // 
            // sysButtonScan
            // 
            this.sysButtonScan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButtonScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButtonScan.Location = new System.Drawing.Point(1048, 20);
            this.sysButtonScan.Name = "sysButtonScan";
            this.sysButtonScan.Size = new System.Drawing.Size(100, 23);
            this.sysButtonScan.TabIndex = 1;
            this.sysButtonScan.UseVisualStyleBackColor = true;
            this.sysButtonScan.Click += new System.EventHandler(this.sysButtonScan_Click);
            // 
            // BrowseAndScan_View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sysLabelTitle);
            this.Controls.Add(this.sysGroupBoxVolumes);
            this.Controls.Add(this.sysGroupBoxInfo);
            this.Controls.Add(this.sysPanelBottom);
            this.Name = "BrowseAndScan_View";
            this.Size = new System.Drawing.Size(1174, 564);
            this.Load += new System.EventHandler(this.BrowseAndScan_View_Load);
            this.sysGroupBoxVolumes.ResumeLayout(false);
            this.sysGroupBoxInfo.ResumeLayout(false);
            this.sysGroupBoxInfo.PerformLayout();
            this.sysPanelBottom.ResumeLayout(false);
            this.sysPanelBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private GalneVan.Tools.SysButton.SysLabel sysLabelTitle;
        private GalneVan.Tools.SysGroupBox.SysGroupBox sysGroupBoxVolumes;
        private System.Windows.Forms.ListBox listBoxVolumes;
        private GalneVan.Tools.SysGroupBox.SysGroupBox sysGroupBoxInfo;
        private GalneVan.Tools.SysButton.SysLabel sysLabelDrive;
        private GalneVan.Tools.SysButton.SysLabel sysLabelDriveValue;
        private GalneVan.Tools.SysButton.SysLabel sysLabelType;
        private GalneVan.Tools.SysButton.SysLabel sysLabelTypeValue;
        private GalneVan.Tools.SysButton.SysLabel sysLabelSize;
        private GalneVan.Tools.SysButton.SysLabel sysLabelSizeValue;
        private GalneVan.Tools.SysPanel.SysPanel sysPanelBottom;
        private GalneVan.Tools.SysProgressBar.SysProgressBar sysProgressBarScan;
        private GalneVan.Tools.SysButton.SysLabel sysLabelPercent;
        private GalneVan.Tools.SysButton.SysButton sysButtonScan;
    }
}
