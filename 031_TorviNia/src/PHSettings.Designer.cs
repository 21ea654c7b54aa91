namespace TorviNia
{
    partial class PHSettings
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkTemperatureGainCorrection = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textTemperatureGainCorrection = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkTemperatureGainCorrection
            // 
            this.checkTemperatureGainCorrection.AutoSize = true;
            this.checkTemperatureGainCorrection.Location = new System.Drawing.Point(15, 15);
            this.checkTemperatureGainCorrection.Name = "checkTemperatureGainCorrection";
            this.checkTemperatureGainCorrection.Size = new System.Drawing.Size(230, 21);
            this.checkTemperatureGainCorrection.TabIndex = 0;
            this.checkTemperatureGainCorrection.Text = "Temperature gain correction";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(150, 17);
            this.label2.TabIndex = 1;
            this.label2.Text = "Gain correction:";
            // 
            // textTemperatureGainCorrection
            // 
            this.textTemperatureGainCorrection.Location = new System.Drawing.Point(190, 50);
            this.textTemperatureGainCorrection.Name = "textTemperatureGainCorrection";
            this.textTemperatureGainCorrection.Size = new System.Drawing.Size(90, 22);
            this.textTemperatureGainCorrection.TabIndex = 2;
            this.textTemperatureGainCorrection.TextChanged += new System.EventHandler(this.textTemperatureGainCorrection_TextChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(100, 90);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 30);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(195, 90);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 30);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // PHSettings
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "pH Settings";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkTemperatureGainCorrection);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textTemperatureGainCorrection);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "PHSettings";
            this.ClientSize = new System.Drawing.Size(300, 135);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkTemperatureGainCorrection;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textTemperatureGainCorrection;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
