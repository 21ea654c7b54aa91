namespace TorviNia
{
    partial class TestTabCtrl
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
            this.labelLoops = new System.Windows.Forms.Label();
            this.textLoops = new System.Windows.Forms.TextBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonRun = new System.Windows.Forms.Button();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listTests
            // 
            this.listTests.Location = new System.Drawing.Point(10, 10);
            this.listTests.Name = "listTests";
            this.listTests.CheckOnClick = true;
            this.listTests.FormattingEnabled = true;
            this.listTests.Size = new System.Drawing.Size(440, 400);
            this.listTests.TabIndex = 0;
            // 
            // labelLoops
            // 
            this.labelLoops.AutoSize = true;
            this.labelLoops.Location = new System.Drawing.Point(10, 423);
            this.labelLoops.Name = "labelLoops";
            this.labelLoops.Size = new System.Drawing.Size(60, 17);
            this.labelLoops.TabIndex = 1;
            this.labelLoops.Text = "Loops:";
            // 
            // textLoops
            // 
            this.textLoops.Location = new System.Drawing.Point(75, 420);
            this.textLoops.Name = "textLoops";
            this.textLoops.Size = new System.Drawing.Size(60, 22);
            this.textLoops.TabIndex = 2;
            this.textLoops.TextChanged += new System.EventHandler(this.textLoops_TextChanged);
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(10, 500);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(450, 64);
            this.labelStatus.TabIndex = 3;
            this.labelStatus.Text = "";
            // 
            // buttonRun
            // 
            this.buttonRun.Location = new System.Drawing.Point(10, 460);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(120, 30);
            this.buttonRun.TabIndex = 4;
            this.buttonRun.Text = "Run Tests";
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // buttonAbort
            // 
            this.buttonAbort.Location = new System.Drawing.Point(140, 460);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(120, 30);
            this.buttonAbort.TabIndex = 5;
            this.buttonAbort.Text = "Abort";
            this.buttonAbort.UseVisualStyleBackColor = true;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // TestTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listTests);
            this.Controls.Add(this.labelLoops);
            this.Controls.Add(this.textLoops);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.buttonAbort);
            this.Name = "TestTabCtrl";
            this.Size = new System.Drawing.Size(470, 568);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckedListBox listTests;
        private System.Windows.Forms.Label labelLoops;
        private System.Windows.Forms.TextBox textLoops;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.Button buttonAbort;
    }
}
