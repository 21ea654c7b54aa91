namespace TorviNia
{
    partial class O2Settings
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
            this.label1 = new System.Windows.Forms.Label();
            this.textKsv = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textPlateVolume = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textKVolume = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboMethod = new System.Windows.Forms.ComboBox();
            this.checkKsvTempCorrection = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Ksv:";
            // 
            // textKsv
            // 
            this.textKsv.Location = new System.Drawing.Point(190, 15);
            this.textKsv.Name = "textKsv";
            this.textKsv.Size = new System.Drawing.Size(90, 22);
            this.textKsv.TabIndex = 1;
            this.textKsv.TextChanged += new System.EventHandler(this.textKsv_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(150, 17);
            this.label2.TabIndex = 2;
            this.label2.Text = "Plate volume:";
            // 
            // textPlateVolume
            // 
            this.textPlateVolume.Location = new System.Drawing.Point(190, 45);
            this.textPlateVolume.Name = "textPlateVolume";
            this.textPlateVolume.Size = new System.Drawing.Size(90, 22);
            this.textPlateVolume.TabIndex = 3;
            this.textPlateVolume.TextChanged += new System.EventHandler(this.textPlateVolume_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(150, 17);
            this.label3.TabIndex = 4;
            this.label3.Text = "K volume:";
            // 
            // textKVolume
            // 
            this.textKVolume.Location = new System.Drawing.Point(190, 75);
            this.textKVolume.Name = "textKVolume";
            this.textKVolume.Size = new System.Drawing.Size(90, 22);
            this.textKVolume.TabIndex = 5;
            this.textKVolume.TextChanged += new System.EventHandler(this.textKVolume_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(150, 17);
            this.label4.TabIndex = 6;
            this.label4.Text = "O2 calculation:";
            // 
            // comboMethod
            // 
            this.comboMethod.Location = new System.Drawing.Point(190, 105);
            this.comboMethod.Name = "comboMethod";
            this.comboMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMethod.FormattingEnabled = true;
            this.comboMethod.Size = new System.Drawing.Size(90, 24);
            this.comboMethod.TabIndex = 7;
            // 
            // checkKsvTempCorrection
            // 
            this.checkKsvTempCorrection.AutoSize = true;
            this.checkKsvTempCorrection.Location = new System.Drawing.Point(15, 140);
            this.checkKsvTempCorrection.Name = "checkKsvTempCorrection";
            this.checkKsvTempCorrection.Size = new System.Drawing.Size(220, 21);
            this.checkKsvTempCorrection.TabIndex = 8;
            this.checkKsvTempCorrection.Text = "Ksv temperature correction";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(100, 175);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 30);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(195, 175);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 30);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // O2Settings
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "O2 Settings";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textKsv);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textPlateVolume);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textKVolume);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboMethod);
            this.Controls.Add(this.checkKsvTempCorrection);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "O2Settings";
            this.ClientSize = new System.Drawing.Size(300, 220);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textKsv;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textPlateVolume;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textKVolume;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboMethod;
        private System.Windows.Forms.CheckBox checkKsvTempCorrection;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
