namespace TorviNia
{
    partial class AuditLogTabCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        private void InitializeComponent()
        {
            this.listTests = new System.Windows.Forms.CheckedListBox();
            this.buttonRun = new System.Windows.Forms.Button();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.labelType = new System.Windows.Forms.Label();
            this.comboEntryType = new System.Windows.Forms.ComboBox();
            this.textDetails = new System.Windows.Forms.TextBox();
            this.buttonAddEntry = new System.Windows.Forms.Button();
            this.listLog = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listTests
            // 
            this.listTests.Location = new System.Drawing.Point(10, 10);
            this.listTests.Name = "listTests";
            this.listTests.CheckOnClick = true;
            this.listTests.FormattingEnabled = true;
            this.listTests.Size = new System.Drawing.Size(450, 180);
            this.listTests.TabIndex = 0;
            // 
            // buttonRun
            // 
            this.buttonRun.Location = new System.Drawing.Point(10, 200);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(150, 30);
            this.buttonRun.TabIndex = 1;
            this.buttonRun.Text = "Run Maintenance";
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // buttonAbort
            // 
            this.buttonAbort.Location = new System.Drawing.Point(170, 200);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(150, 30);
            this.buttonAbort.TabIndex = 2;
            this.buttonAbort.Text = "Abort";
            this.buttonAbort.UseVisualStyleBackColor = true;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(10, 248);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(60, 17);
            this.labelType.TabIndex = 3;
            this.labelType.Text = "Entry:";
            // 
            // comboEntryType
            // 
            this.comboEntryType.Location = new System.Drawing.Point(75, 245);
            this.comboEntryType.Name = "comboEntryType";
            this.comboEntryType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboEntryType.FormattingEnabled = true;
            this.comboEntryType.Size = new System.Drawing.Size(160, 24);
            this.comboEntryType.TabIndex = 4;
            // 
            // textDetails
            // 
            this.textDetails.Location = new System.Drawing.Point(245, 245);
            this.textDetails.Name = "textDetails";
            this.textDetails.Size = new System.Drawing.Size(215, 22);
            this.textDetails.TabIndex = 5;
            // 
            // buttonAddEntry
            // 
            this.buttonAddEntry.Location = new System.Drawing.Point(320, 277);
            this.buttonAddEntry.Name = "buttonAddEntry";
            this.buttonAddEntry.Size = new System.Drawing.Size(140, 30);
            this.buttonAddEntry.TabIndex = 6;
            this.buttonAddEntry.Text = "Add to Audit Log";
            this.buttonAddEntry.UseVisualStyleBackColor = true;
            this.buttonAddEntry.Click += new System.EventHandler(this.buttonAddEntry_Click);
            // 
            // listLog
            // 
            this.listLog.Location = new System.Drawing.Point(10, 315);
            this.listLog.Name = "listLog";
            this.listLog.FormattingEnabled = true;
            this.listLog.ItemHeight = 16;
            this.listLog.Size = new System.Drawing.Size(450, 240);
            this.listLog.TabIndex = 7;
            // 
            // AuditLogTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listTests);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.comboEntryType);
            this.Controls.Add(this.textDetails);
            this.Controls.Add(this.buttonAddEntry);
            this.Controls.Add(this.listLog);
            this.Name = "AuditLogTabCtrl";
            this.Size = new System.Drawing.Size(829, 566);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckedListBox listTests;
        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.ComboBox comboEntryType;
        private System.Windows.Forms.TextBox textDetails;
        private System.Windows.Forms.Button buttonAddEntry;
        private System.Windows.Forms.ListBox listLog;
    }
}
