namespace TorviNia
{
    partial class VoltageTabCtrl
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
            this.gridVoltages = new System.Windows.Forms.DataGridView();
            this.SuspendLayout();
            // 
            // gridVoltages
            // 
            this.gridVoltages.Location = new System.Drawing.Point(10, 10);
            this.gridVoltages.Name = "gridVoltages";
            this.gridVoltages.AllowUserToAddRows = false;
            this.gridVoltages.AllowUserToDeleteRows = false;
            this.gridVoltages.ReadOnly = true;
            this.gridVoltages.RowHeadersVisible = false;
            this.gridVoltages.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridVoltages.Size = new System.Drawing.Size(450, 300);
            this.gridVoltages.TabIndex = 0;
            // 
            // VoltageTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridVoltages);
            this.Name = "VoltageTabCtrl";
            this.Size = new System.Drawing.Size(774, 566);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView gridVoltages;
    }
}
