/*
 * Shows one timeline entry: the constructor copies the date, operation, name, old name and
 * attributes of an ActivityParams into labels and sets the icon that getOperationImage picks for
 * the operation. Any exception while filling is logged and the control is still built, keeping
 * whatever was set before the failure.
 */
namespace NTFSLogAnalyzer.Views
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Logger;
    using NTFSLogAnalyzer.Model;

    /// <summary>
    /// One entry of the timeline: the date, operation, name, old name and attributes of one
    /// transaction of a file.
    /// </summary>
    public class Activity : UserControl
    {
        #region Class level members
        private const String CLS_NAME = "Activity";

        /// <summary>
        /// Log file to log all errors
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger(string.Empty);
        #endregion

        #region Constructors
        /// <summary>
        /// A null p_objParams throws on its first read inside the try, so every label stays blank.
        /// </summary>
        public Activity(ActivityParams p_objParams)
        {
            // Runs before the try so the labels exist when they are filled; a failure here is not
            // caught.
            InitializeComponent();
            try
            {
                labelDate.Text = p_objParams.m_Date;
                labelOperation.Text = p_objParams.m_Operation;
                pictureBoxOperation.Image = getOperationImage(p_objParams.m_Operation);
                labelName.Text = p_objParams.m_Name;
                // The old name is shown only after a rename.
                labelOldName.Visible = !String.IsNullOrEmpty(p_objParams.m_OldName);
                // With m_OldName "a.txt" the label reads "Old Name : a.txt"; with null or "" it is
                // hidden and empty.
                labelOldName.Text = labelOldName.Visible ? "Old Name : " + p_objParams.m_OldName : String.Empty;
                labelAttributes.Text = p_objParams.m_Attributes;
            }
            catch (Exception _exc)
            {
                m_objLogFile.LogError(CLS_NAME, "Activity", _exc);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Icon of an operation; none for an unknown one
        /// </summary>
        private Image getOperationImage(String p_strOperation)
        {
            // A string switch is an exact, case-sensitive match against BussinessLogicManager's
            // constants, so an operation spelled any other way gets no icon though its text still
            // shows.
            switch (p_strOperation)
            {
                case BussinessLogicManager.OPERATION_CREATED:
                    return Properties.Resources.create;
                case BussinessLogicManager.OPERATION_RENAMED:
                    return Properties.Resources.rename;
                case BussinessLogicManager.OPERATION_DELETED:
                    return Properties.Resources.delete;
            }
            return null;
        }
        #endregion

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
        /// Fixed 370 by 80 layout: bold date at top, icon, operation and name on the second row,
        /// old name under the name, and attributes in grey at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDate = new System.Windows.Forms.Label();
            this.pictureBoxOperation = new System.Windows.Forms.PictureBox();
            this.labelOperation = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.labelOldName = new System.Windows.Forms.Label();
            this.labelAttributes = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOperation)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDate.Location = new System.Drawing.Point(5, 5);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(100, 13);
            this.labelDate.TabIndex = 0;
            // 
            // pictureBoxOperation
            // 
            this.pictureBoxOperation.Location = new System.Drawing.Point(5, 24);
            this.pictureBoxOperation.Name = "pictureBoxOperation";
            this.pictureBoxOperation.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxOperation.TabIndex = 1;
            this.pictureBoxOperation.TabStop = false;
            // 
            // labelOperation
            // 
            this.labelOperation.AutoSize = true;
            this.labelOperation.Location = new System.Drawing.Point(26, 25);
            this.labelOperation.Name = "labelOperation";
            this.labelOperation.Size = new System.Drawing.Size(60, 13);
            this.labelOperation.TabIndex = 2;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(100, 25);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(60, 13);
            this.labelName.TabIndex = 3;
            // 
            // labelOldName
            // 
            this.labelOldName.AutoSize = true;
            this.labelOldName.Location = new System.Drawing.Point(100, 43);
            this.labelOldName.Name = "labelOldName";
            this.labelOldName.Size = new System.Drawing.Size(60, 13);
            this.labelOldName.TabIndex = 4;
            // 
            // labelAttributes
            // 
            this.labelAttributes.AutoSize = true;
            this.labelAttributes.ForeColor = System.Drawing.Color.DimGray;
            this.labelAttributes.Location = new System.Drawing.Point(26, 61);
            this.labelAttributes.Name = "labelAttributes";
            this.labelAttributes.Size = new System.Drawing.Size(60, 13);
            this.labelAttributes.TabIndex = 5;
            // 
            // Activity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.pictureBoxOperation);
            this.Controls.Add(this.labelOperation);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelOldName);
            this.Controls.Add(this.labelAttributes);
            this.Name = "Activity";
            this.Size = new System.Drawing.Size(370, 80);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOperation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.PictureBox pictureBoxOperation;
        private System.Windows.Forms.Label labelOperation;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelOldName;
        private System.Windows.Forms.Label labelAttributes;
    }
}
