namespace NTFSLogAnalyzer.Views
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Security.Permissions;
    using Logger;
    using GalneVan.Tools.SysGroupBox;

    public partial class TimeLineActivity
	{
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.panelTimeEvents = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.pictureBoxSort = new System.Windows.Forms.PictureBox();
            this.pictureBoxtimeline = new System.Windows.Forms.PictureBox();
            this.labelTimeLine = new System.Windows.Forms.Label();
            this.tableLayoutPanelMain.SuspendLayout();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxtimeline)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.panelTimeEvents, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.panelTop, 0, 0);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 2;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 93F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(370, 547);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // panelTimeEvents
            // 
            this.panelTimeEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTimeEvents.Location = new System.Drawing.Point(0, 38);
            this.panelTimeEvents.Margin = new System.Windows.Forms.Padding(0);
            this.panelTimeEvents.Name = "panelTimeEvents";
            this.panelTimeEvents.Size = new System.Drawing.Size(370, 509);
            this.panelTimeEvents.TabIndex = 1;
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.White;
            this.panelTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTop.Controls.Add(this.pictureBoxSort);
            this.panelTop.Controls.Add(this.pictureBoxtimeline);
            this.panelTop.Controls.Add(this.labelTimeLine);
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Margin = new System.Windows.Forms.Padding(0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(370, 38);
            this.panelTop.TabIndex = 2;
            // 
            // pictureBoxSort
            // 
            this.pictureBoxSort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxSort.Location = new System.Drawing.Point(345, 12);
            this.pictureBoxSort.Name = "pictureBoxSort";
            this.pictureBoxSort.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxSort.TabIndex = 6;
            this.pictureBoxSort.TabStop = false;
            this.pictureBoxSort.Click += new System.EventHandler(this.pictureBoxSort_Click);
            // 
            // pictureBoxtimeline
            // 
            this.pictureBoxtimeline.Location = new System.Drawing.Point(5, 12);
            this.pictureBoxtimeline.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxtimeline.Name = "pictureBoxtimeline";
            this.pictureBoxtimeline.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxtimeline.TabIndex = 5;
            this.pictureBoxtimeline.TabStop = false;
            // 
            // labelTimeLine
            // 
            this.labelTimeLine.AutoSize = true;
            this.labelTimeLine.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTimeLine.Location = new System.Drawing.Point(24, 10);
            this.labelTimeLine.Name = "labelTimeLine";
            this.labelTimeLine.Size = new System.Drawing.Size(80, 19);
            this.labelTimeLine.TabIndex = 0;
            this.labelTimeLine.Text = "TIMELINE";
            // 
            // TimeLineActivity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = TimeLineActivity.CLS_NAME;
            this.Size = new System.Drawing.Size(370, 547);
            this.Resize += new System.EventHandler(this.TimeLineActivity_Resize);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxtimeline)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
