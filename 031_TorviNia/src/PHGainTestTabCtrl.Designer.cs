namespace TorviNia
{
    partial class PHGainTestTabCtrl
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
            this.labelTarget = new System.Windows.Forms.Label();
            this.textTarget = new System.Windows.Forms.TextBox();
            this.buttonAdjust = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.gridGains = new System.Windows.Forms.DataGridView();
            this.SuspendLayout();
            // 
            // labelTarget
            // 
            this.labelTarget.AutoSize = true;
            this.labelTarget.Location = new System.Drawing.Point(10, 18);
            this.labelTarget.Name = "labelTarget";
            this.labelTarget.Size = new System.Drawing.Size(150, 17);
            this.labelTarget.TabIndex = 0;
            this.labelTarget.Text = "pH high gain target:";
            // 
            // textTarget
            // 
            this.textTarget.Location = new System.Drawing.Point(170, 15);
            this.textTarget.Name = "textTarget";
            this.textTarget.Size = new System.Drawing.Size(90, 22);
            this.textTarget.TabIndex = 1;
            this.textTarget.TextChanged += new System.EventHandler(this.textTarget_TextChanged);
            // 
            // buttonAdjust
            // 
            this.buttonAdjust.Location = new System.Drawing.Point(270, 12);
            this.buttonAdjust.Name = "buttonAdjust";
            this.buttonAdjust.Size = new System.Drawing.Size(130, 30);
            this.buttonAdjust.TabIndex = 2;
            this.buttonAdjust.Text = "Adjust Gains";
            this.buttonAdjust.UseVisualStyleBackColor = true;
            this.buttonAdjust.Click += new System.EventHandler(this.buttonAdjust_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(10, 50);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(450, 17);
            this.labelStatus.TabIndex = 3;
            this.labelStatus.Text = "";
            // 
            // gridGains
            // 
            this.gridGains.Location = new System.Drawing.Point(10, 75);
            this.gridGains.Name = "gridGains";
            this.gridGains.AllowUserToAddRows = false;
            this.gridGains.AllowUserToDeleteRows = false;
            this.gridGains.RowHeadersVisible = false;
            this.gridGains.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridGains.Size = new System.Drawing.Size(450, 460);
            this.gridGains.TabIndex = 4;
            // 
            // PHGainTestTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelTarget);
            this.Controls.Add(this.textTarget);
            this.Controls.Add(this.buttonAdjust);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.gridGains);
            this.Name = "PHGainTestTabCtrl";
            this.Size = new System.Drawing.Size(532, 532);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelTarget;
        private System.Windows.Forms.TextBox textTarget;
        private System.Windows.Forms.Button buttonAdjust;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.DataGridView gridGains;
    }
}
