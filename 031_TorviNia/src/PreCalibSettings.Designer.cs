namespace TorviNia
{
    partial class PreCalibSettings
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
            this.textNumCycles = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textMixTime = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textWaitTime = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textWaitAfterLoading = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Cycles:";
            // 
            // textNumCycles
            // 
            this.textNumCycles.Location = new System.Drawing.Point(200, 15);
            this.textNumCycles.Name = "textNumCycles";
            this.textNumCycles.Size = new System.Drawing.Size(90, 22);
            this.textNumCycles.TabIndex = 1;
            this.textNumCycles.TextChanged += new System.EventHandler(this.textNumCycles_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 17);
            this.label2.TabIndex = 2;
            this.label2.Text = "Mix time (s):";
            // 
            // textMixTime
            // 
            this.textMixTime.Location = new System.Drawing.Point(200, 45);
            this.textMixTime.Name = "textMixTime";
            this.textMixTime.Size = new System.Drawing.Size(90, 22);
            this.textMixTime.TabIndex = 3;
            this.textMixTime.TextChanged += new System.EventHandler(this.textMixTime_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(160, 17);
            this.label3.TabIndex = 4;
            this.label3.Text = "Wait time (s):";
            // 
            // textWaitTime
            // 
            this.textWaitTime.Location = new System.Drawing.Point(200, 75);
            this.textWaitTime.Name = "textWaitTime";
            this.textWaitTime.Size = new System.Drawing.Size(90, 22);
            this.textWaitTime.TabIndex = 5;
            this.textWaitTime.TextChanged += new System.EventHandler(this.textWaitTime_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(160, 17);
            this.label4.TabIndex = 6;
            this.label4.Text = "Wait after loading (s):";
            // 
            // textWaitAfterLoading
            // 
            this.textWaitAfterLoading.Location = new System.Drawing.Point(200, 105);
            this.textWaitAfterLoading.Name = "textWaitAfterLoading";
            this.textWaitAfterLoading.Size = new System.Drawing.Size(90, 22);
            this.textWaitAfterLoading.TabIndex = 7;
            this.textWaitAfterLoading.TextChanged += new System.EventHandler(this.textWaitAfterLoading_TextChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(105, 145);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 30);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(200, 145);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 30);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // PreCalibSettings
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pre-Calibration Settings";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textNumCycles);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textMixTime);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textWaitTime);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textWaitAfterLoading);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "PreCalibSettings";
            this.ClientSize = new System.Drawing.Size(310, 190);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textNumCycles;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textMixTime;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textWaitTime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textWaitAfterLoading;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
