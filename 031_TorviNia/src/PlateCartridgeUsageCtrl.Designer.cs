namespace TorviNia
{
    partial class PlateCartridgeUsageCtrl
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
            this.textUsage = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textUsage
            // 
            this.textUsage.Location = new System.Drawing.Point(10, 10);
            this.textUsage.Name = "textUsage";
            this.textUsage.Multiline = true;
            this.textUsage.ReadOnly = true;
            this.textUsage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textUsage.Size = new System.Drawing.Size(450, 540);
            this.textUsage.TabIndex = 0;
            // 
            // PlateCartridgeUsageCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textUsage);
            this.Name = "PlateCartridgeUsageCtrl";
            this.Size = new System.Drawing.Size(829, 570);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textUsage;
    }
}
