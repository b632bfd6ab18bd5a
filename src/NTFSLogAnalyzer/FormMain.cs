/*
 * Hosts the application's views inside one main window. The constructor builds the layout,
 * registers the form with ViewManager and loads the browse-and-scan view into the central panel.
 * LoadScreen asks CreateViewInstance for a control by view name, docks it to fill and replaces
 * whatever the panel held, logging rather than rethrowing any failure. Footer labels open external
 * targets through the shell, and closing the window asks the user to confirm. A pair of private
 * routines writes and reads a file holding a drive letter, a presence flag and the shared
 * transaction table as XML with schema, in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Logger;
using NTFSLogAnalyzer.Model;
using NTFSLogAnalyzer.Views;
using PrinoVex.Gadgets;
using System.Diagnostics;
using NTFSLogAnalyzer.Model.DataAccessLayer;

namespace NTFSLogAnalyzer
{
    /// <summary>
    /// Represents Main Form, container form for all the views
    /// </summary>
    public class FormMain : Form, IViewContainer
    {
        #region Private Variables
        /// <summary>
        /// Verbose "FormMain" for Logging
        /// </summary>
        private const string CLS_NAME = "FormMain";

        // Screens for the Navigation Panel
        /// <summary>
        /// Represents First Screen
        /// </summary>
        private const string FirstScreen = "BROWSE_AND_SCAN_VIEW";

        /// <summary>
        /// An exception logger object for our application
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        // Dictionary to store all the views based on a unique name
        /// <summary>
        /// Views already created for the application, looked up by their unique name
        /// </summary>
        private Dictionary<string, UserControl> AllViews = null;

        /// <summary>
        /// View Of BrowseAndScan
        /// </summary>
        private NTFSLogAnalyzer.Views.BrowseAndScan_View f_objBrowse_view;
        #endregion

        #region CTOR

        /// <summary>
        /// Public constructor for the Parent Form
        /// </summary>
        public FormMain()
        {
            Settings.GetSettingValue("AppName");
            InitializeComponent();
            // The dictionary must exist before LoadScreen runs, since CreateViewInstance calls
            // TryGetValue on it and a null dictionary would throw there.
            AllViews = new Dictionary<string, UserControl>();
            ViewManager.SetContainerForm(this);
            // InitializeComponent has to run before this call, because LoadScreen adds the view to
            // sysPanelContainer, which is created there.
            LoadScreen(FirstScreen);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Method to load a new screen
        /// </summary>
        /// <param name="pViewName">Name of View To Load.</param>
        public void LoadScreen(string pViewName)
        {
            
                // Local Variable Declaration
                UserControl f_View = null;

                // An unknown view name leaves f_View null, so setting Dock throws and the
                // exception is logged below; because Clear comes after that line, the panel keeps
                // the view it already showed.
                try
                {
                    // Instantiate a View through CreateViewInstance
                    CreateViewInstance(pViewName, ref f_View);
                    // Set dock property of view to fill
                    f_View.Dock = DockStyle.Fill;
                    // Clear panel container and add newly created view to panel container control
                    sysPanelContainer.Controls.Clear();
                    sysPanelContainer.Controls.Add(f_View);
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLS_NAME, "LoadScreen", ex);
                }
            
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Method to create an instance for the View
        /// </summary>
        /// <param name="pViewName">View Name</param>
        /// <param name="f_View">Pointer to the View</param>
        private void CreateViewInstance(string pViewName, ref UserControl f_View)
        {
            try
            {
                // If Already view is not exist in user control list , it'll create.
                if (AllViews.TryGetValue(pViewName, out f_View) == false)
                {
                    // Only the two names below are recognized; any other name falls through with
                    // f_View still null, since TryGetValue sets its out argument to null on a
                    // miss.
                    switch (pViewName)
                    {
                        case FirstScreen:
                            f_View = new NTFSLogAnalyzer.Views.BrowseAndScan_View();
                            break;
                        case "REPORT_AND_EXPORT_VIEW":
                            // Set Container From
                            f_View = new NTFSLogAnalyzer.Views.LogReport_View();
                            // Registers this form with ViewManager again when the report view is
                            // created, the same call the constructor makes.
                            ViewManager.SetContainerForm(this);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "CreateViewInstance", ex);
            }
        }
        #endregion

        #region Control Events

        #region Company , KB and Email Label Click
        private void toolStripLabelCompanyLink_Click(object sender, EventArgs e)
        {
            // Process.Start with a URL relies on shell execution to open it in the default
            // browser.
            System.Diagnostics.Process.Start("http://www.vendor.example/");
        }

        private void toolStripLabelKBLink_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.kb-vendor.example/");
        }

        private void toolStripLabelSupportEML_Click(object sender, EventArgs e)
        {
            // A mailto target opens the default mail client through the shell.
            System.Diagnostics.Process.Start("mailto:support@vendor.example");
        }
        #endregion

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close request shows this prompt; only a No answer sets Cancel, so any other
            // result returned by ShowAlert lets the form close.
            DialogResult eFormClosingResult = Util.ShowAlert("PrinoVex", "PrinoVex NTFS Log Analyzer", "Are you sure, you want to exit the application ?", Choice.YESNO, IconType.INFORMATION);

            if (eFormClosingResult ==  System.Windows.Forms.DialogResult.No)
            {
                e.Cancel = true;
            }
        }
        #endregion

        #region Serialize & Deserialize
        /// <summary>
        /// Reads a file in the layout SerializeLogs writes: the drive-letter string, a boolean
        /// presence flag, then, when the flag is true, the table XML taking up the rest of the
        /// stream.
        /// </summary>
        private void Deserialize(string SerPath)
        {
            FileStream tmpFileStrm = null;
            try
            {
                tmpFileStrm = new System.IO.FileStream(SerPath, FileMode.Open, FileAccess.Read);
                BinaryReader objReader = new BinaryReader(tmpFileStrm);

                // The drive letter is read only to move the stream past it; its value is not kept.
                objReader.ReadString();
                DataTable dtblTransactions = null;
                if (objReader.ReadBoolean())
                {
                    XmlReaderSettings objSettings = new XmlReaderSettings();
                    // DTD processing is prohibited and the resolver cleared, so reading the XML
                    // cannot pull in external entities or documents.
                    objSettings.DtdProcessing = DtdProcessing.Prohibit;
                    objSettings.XmlResolver = null;
                    dtblTransactions = new DataTable();
                    using (XmlReader objXmlReader = XmlReader.Create(tmpFileStrm, objSettings))
                    {
                        // ReadXml uses the inline schema written by SerializeLogs to rebuild the
                        // columns before it loads the rows.
                        dtblTransactions.ReadXml(objXmlReader);
                    }
                }
                // A false flag stores null here and replaces any table already held; an exception
                // before this line leaves the existing table untouched.
                BussinessLogicManager.m_dtblTransactions = dtblTransactions;

                tmpFileStrm.Close();
                tmpFileStrm = null;
                objReader = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "Deserialize", ex);
            }
            finally
            {
                // The stream is still open here only when the try block failed before its own
                // Close set the variable to null.
                if (null != tmpFileStrm)
                    tmpFileStrm.Close();
            }
        }

        /// <summary>
        /// Writes a length-prefixed string for the drive letter (empty when null), a boolean saying
        /// whether a table follows, then the table as XML with its schema, which is the order
        /// Deserialize reads back.
        /// </summary>
        private void SerializeLogs(string SelDriveLetter, string SerPath)
        {
            FileStream tmpFileStrm = null;
            try
            {
                tmpFileStrm = new System.IO.FileStream(SerPath, System.IO.FileMode.Create,
                                             System.IO.FileAccess.Write);

                BinaryWriter objWriter = new BinaryWriter(tmpFileStrm);

                // add a new driveletter.
                objWriter.Write(SelDriveLetter ?? string.Empty);
                DataTable dtblTransactions = BussinessLogicManager.m_dtblTransactions;
                objWriter.Write(dtblTransactions != null);
                // Flush pushes the buffered header to the file before WriteXml writes directly to
                // the same FileStream, keeping the binary prefix ahead of the XML.
                objWriter.Flush();
                if (dtblTransactions != null)
                {
                    // The table is copied so that filling in a missing name does not rename the
                    // shared table, because DataTable.WriteXml refuses a table whose TableName is
                    // empty.
                    DataTable dtblCopy = dtblTransactions.Copy();
                    if (string.IsNullOrEmpty(dtblCopy.TableName))
                    {
                        dtblCopy.TableName = "Transactions";
                    }
                    dtblCopy.WriteXml(tmpFileStrm, XmlWriteMode.WriteSchema);
                }
                tmpFileStrm.Close();
                objWriter = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLS_NAME, "SerializeLogs", ex);
            }
            finally
            {
                if (null != tmpFileStrm)
                    tmpFileStrm.Close();
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are disposed only on an explicit Dispose call, not from
            // the finalizer path where disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.prinoVextripBottom = new GalneVan.Tools.PrinoVextrip.PrinoVextrip();
            this.toolStripLabelLogo = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelCompanyLink = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelKBLink = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelSupportEML = new System.Windows.Forms.ToolStripLabel();
            this.sysPanelContainer = new GalneVan.Tools.SysPanel.SysPanel();
            this.pictureBoxHeader = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanelMain.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.prinoVextripBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeader)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.BackColor = System.Drawing.Color.Gainsboro;
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.panelBottom, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.sysPanelContainer, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.pictureBoxHeader, 0, 0);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(1194, 672);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.prinoVextripBottom);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(3, 635);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(1188, 34);
            this.panelBottom.TabIndex = 1;
            // 
            // prinoVextripBottom
            // 
            this.prinoVextripBottom.BackColor = System.Drawing.Color.White;
            this.prinoVextripBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prinoVextripBottom.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.prinoVextripBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelLogo,
            this.toolStripLabelCompanyLink,
            this.toolStripSeparator1,
            this.toolStripLabelKBLink,
            this.toolStripSeparator2,
            this.toolStripLabelSupportEML});
            this.prinoVextripBottom.Location = new System.Drawing.Point(0, 0);
            this.prinoVextripBottom.Name = "prinoVextripBottom";
            this.prinoVextripBottom.Size = new System.Drawing.Size(1188, 34);
            this.prinoVextripBottom.TabIndex = 1;
            // 
            // toolStripLabelLogo
            // 
            this.toolStripLabelLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolStripLabelLogo.BackgroundImage")));
            this.toolStripLabelLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStripLabelLogo.Name = "toolStripLabelLogo";
            this.toolStripLabelLogo.Size = new System.Drawing.Size(112, 31);
            this.toolStripLabelLogo.Text = "                                   ";
            // 
            // toolStripLabelCompanyLink
            // 
            this.toolStripLabelCompanyLink.BackColor = System.Drawing.Color.Transparent;
            this.toolStripLabelCompanyLink.IsLink = true;
            this.toolStripLabelCompanyLink.Name = "toolStripLabelCompanyLink";
            this.toolStripLabelCompanyLink.Size = new System.Drawing.Size(138, 31);
            this.toolStripLabelCompanyLink.Text = "www.vendor.example";
            this.toolStripLabelCompanyLink.Click += new System.EventHandler(this.toolStripLabelCompanyLink_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 34);
            // 
            // toolStripLabelKBLink
            // 
            this.toolStripLabelKBLink.IsLink = true;
            this.toolStripLabelKBLink.Name = "toolStripLabelKBLink";
            this.toolStripLabelKBLink.Size = new System.Drawing.Size(119, 31);
            this.toolStripLabelKBLink.Text = "www.kb-vendor.example";
            this.toolStripLabelKBLink.Click += new System.EventHandler(this.toolStripLabelKBLink_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 34);
            // 
            // toolStripLabelSupportEML
            // 
            this.toolStripLabelSupportEML.IsLink = true;
            this.toolStripLabelSupportEML.Name = "toolStripLabelSupportEML";
            this.toolStripLabelSupportEML.Size = new System.Drawing.Size(160, 31);
            this.toolStripLabelSupportEML.Text = "support@vendor.example";
            this.toolStripLabelSupportEML.Click += new System.EventHandler(this.toolStripLabelSupportEML_Click);
            // 
            // sysPanelContainer
            // 
            this.sysPanelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sysPanelContainer.BackColor = System.Drawing.Color.White;
            this.sysPanelContainer.DoubleBuffer = false;
            this.sysPanelContainer.IsCurledEdge = false;
            this.sysPanelContainer.Location = new System.Drawing.Point(10, 58);
            this.sysPanelContainer.Margin = new System.Windows.Forms.Padding(10);
            this.sysPanelContainer.Name = "sysPanelContainer";
            this.sysPanelContainer.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanelContainer.Size = new System.Drawing.Size(1174, 564);
            this.sysPanelContainer.TabIndex = 2;
            // 
            // pictureBoxHeader
            // 
            this.pictureBoxHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxHeader.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxHeader.Image")));
            this.pictureBoxHeader.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxHeader.Name = "pictureBoxHeader";
            this.pictureBoxHeader.Size = new System.Drawing.Size(1194, 48);
            this.pictureBoxHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxHeader.TabIndex = 3;
            this.pictureBoxHeader.TabStop = false;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(1194, 672);
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1000, 700);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrinoVex NTFS Log Analyzer v1.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.prinoVextripBottom.ResumeLayout(false);
            this.prinoVextripBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHeader)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Designer-created controls: the three-row table holds the 48-pixel header picture, the
        /// view host panel that stretches, and the 40-pixel footer strip with its link labels.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.Panel panelBottom;
        private GalneVan.Tools.SysPanel.SysPanel sysPanelContainer;
        private GalneVan.Tools.PrinoVextrip.PrinoVextrip prinoVextripBottom;
        private System.Windows.Forms.ToolStripLabel toolStripLabelLogo;
        private System.Windows.Forms.ToolStripLabel toolStripLabelCompanyLink;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelKBLink;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabelSupportEML;
        private System.Windows.Forms.PictureBox pictureBoxHeader;
        #endregion
    }
}
