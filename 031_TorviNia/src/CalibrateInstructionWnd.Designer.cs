namespace TorviNia
{
    partial class CalibrateInstructionWnd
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
            this.checkEquilibrate = new System.Windows.Forms.CheckBox();
            this.checkLoadPlate = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkEquilibrate
            // 
            this.checkEquilibrate.AutoSize = true;
            this.checkEquilibrate.Location = new System.Drawing.Point(15, 15);
            this.checkEquilibrate.Name = "checkEquilibrate";
            this.checkEquilibrate.Size = new System.Drawing.Size(260, 21);
            this.checkEquilibrate.TabIndex = 0;
            this.checkEquilibrate.Text = "Equilibrate after calibration";
            // 
            // checkLoadPlate
            // 
            this.checkLoadPlate.AutoSize = true;
            this.checkLoadPlate.Location = new System.Drawing.Point(15, 45);
            this.checkLoadPlate.Name = "checkLoadPlate";
            this.checkLoadPlate.Size = new System.Drawing.Size(260, 21);
            this.checkLoadPlate.TabIndex = 1;
            this.checkLoadPlate.Text = "Load the plate after calibration";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(90, 80);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 30);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(185, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 30);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // CalibrateInstructionWnd
            // 
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Calibrate";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkEquilibrate);
            this.Controls.Add(this.checkLoadPlate);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "CalibrateInstructionWnd";
            this.ClientSize = new System.Drawing.Size(290, 125);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkEquilibrate;
        private System.Windows.Forms.CheckBox checkLoadPlate;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
