namespace TorviNia
{
    partial class CalibrationSettings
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
            this.textTolerance = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textMaxLED = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textO2Target = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textPHTarget = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textDarkOffset = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Tolerance (%):";
            // 
            // textTolerance
            // 
            this.textTolerance.Location = new System.Drawing.Point(170, 15);
            this.textTolerance.Name = "textTolerance";
            this.textTolerance.Size = new System.Drawing.Size(100, 22);
            this.textTolerance.TabIndex = 1;
            this.textTolerance.TextChanged += new System.EventHandler(this.textTolerance_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 17);
            this.label2.TabIndex = 2;
            this.label2.Text = "Max LED:";
            // 
            // textMaxLED
            // 
            this.textMaxLED.Location = new System.Drawing.Point(170, 45);
            this.textMaxLED.Name = "textMaxLED";
            this.textMaxLED.Size = new System.Drawing.Size(100, 22);
            this.textMaxLED.TabIndex = 3;
            this.textMaxLED.TextChanged += new System.EventHandler(this.textMaxLED_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 17);
            this.label3.TabIndex = 4;
            this.label3.Text = "O2 LED target:";
            // 
            // textO2Target
            // 
            this.textO2Target.Location = new System.Drawing.Point(170, 75);
            this.textO2Target.Name = "textO2Target";
            this.textO2Target.Size = new System.Drawing.Size(100, 22);
            this.textO2Target.TabIndex = 5;
            this.textO2Target.TextChanged += new System.EventHandler(this.textO2Target_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 17);
            this.label4.TabIndex = 6;
            this.label4.Text = "pH LED target:";
            // 
            // textPHTarget
            // 
            this.textPHTarget.Location = new System.Drawing.Point(170, 105);
            this.textPHTarget.Name = "textPHTarget";
            this.textPHTarget.Size = new System.Drawing.Size(100, 22);
            this.textPHTarget.TabIndex = 7;
            this.textPHTarget.TextChanged += new System.EventHandler(this.textPHTarget_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 138);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(130, 17);
            this.label5.TabIndex = 8;
            this.label5.Text = "Dark offset target:";
            // 
            // textDarkOffset
            // 
            this.textDarkOffset.Location = new System.Drawing.Point(170, 135);
            this.textDarkOffset.Name = "textDarkOffset";
            this.textDarkOffset.Size = new System.Drawing.Size(100, 22);
            this.textDarkOffset.TabIndex = 9;
            this.textDarkOffset.TextChanged += new System.EventHandler(this.textDarkOffset_TextChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(85, 175);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 30);
            this.buttonOK.TabIndex = 10;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(180, 175);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 30);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // CalibrationSettings
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Calibration Parameters";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textTolerance);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textMaxLED);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textO2Target);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textPHTarget);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textDarkOffset);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "CalibrationSettings";
            this.ClientSize = new System.Drawing.Size(290, 220);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textTolerance;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textMaxLED;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textO2Target;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textPHTarget;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textDarkOffset;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
