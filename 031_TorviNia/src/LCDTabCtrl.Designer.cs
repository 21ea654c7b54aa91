namespace TorviNia
{
    partial class LCDTabCtrl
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
            this.labelRow1 = new System.Windows.Forms.Label();
            this.textRow1 = new System.Windows.Forms.TextBox();
            this.labelRow2 = new System.Windows.Forms.Label();
            this.textRow2 = new System.Windows.Forms.TextBox();
            this.checkTemperatureDisplay = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelRow1
            // 
            this.labelRow1.AutoSize = true;
            this.labelRow1.Location = new System.Drawing.Point(10, 18);
            this.labelRow1.Name = "labelRow1";
            this.labelRow1.Size = new System.Drawing.Size(60, 17);
            this.labelRow1.TabIndex = 0;
            this.labelRow1.Text = "Row 1:";
            // 
            // textRow1
            // 
            this.textRow1.Location = new System.Drawing.Point(80, 15);
            this.textRow1.Name = "textRow1";
            this.textRow1.Size = new System.Drawing.Size(300, 22);
            this.textRow1.TabIndex = 1;
            // 
            // labelRow2
            // 
            this.labelRow2.AutoSize = true;
            this.labelRow2.Location = new System.Drawing.Point(10, 53);
            this.labelRow2.Name = "labelRow2";
            this.labelRow2.Size = new System.Drawing.Size(60, 17);
            this.labelRow2.TabIndex = 2;
            this.labelRow2.Text = "Row 2:";
            // 
            // textRow2
            // 
            this.textRow2.Location = new System.Drawing.Point(80, 50);
            this.textRow2.Name = "textRow2";
            this.textRow2.Size = new System.Drawing.Size(300, 22);
            this.textRow2.TabIndex = 3;
            // 
            // checkTemperatureDisplay
            // 
            this.checkTemperatureDisplay.AutoSize = true;
            this.checkTemperatureDisplay.Location = new System.Drawing.Point(10, 90);
            this.checkTemperatureDisplay.Name = "checkTemperatureDisplay";
            this.checkTemperatureDisplay.Size = new System.Drawing.Size(300, 21);
            this.checkTemperatureDisplay.TabIndex = 4;
            this.checkTemperatureDisplay.Text = "Show the temperature on the display";
            // 
            // LCDTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelRow1);
            this.Controls.Add(this.textRow1);
            this.Controls.Add(this.labelRow2);
            this.Controls.Add(this.textRow2);
            this.Controls.Add(this.checkTemperatureDisplay);
            this.Name = "LCDTabCtrl";
            this.Size = new System.Drawing.Size(727, 401);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelRow1;
        private System.Windows.Forms.TextBox textRow1;
        private System.Windows.Forms.Label labelRow2;
        private System.Windows.Forms.TextBox textRow2;
        private System.Windows.Forms.CheckBox checkTemperatureDisplay;
    }
}
