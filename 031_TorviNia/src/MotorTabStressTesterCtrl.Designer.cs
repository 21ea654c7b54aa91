namespace TorviNia
{
    partial class MotorTabStressTesterCtrl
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
            this.labelGrippers = new System.Windows.Forms.Label();
            this.lightGrippers = new System.Windows.Forms.Button();
            this.checkCloseGrippers = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelGrippers
            // 
            this.labelGrippers.AutoSize = true;
            this.labelGrippers.Location = new System.Drawing.Point(10, 213);
            this.labelGrippers.Name = "labelGrippers";
            this.labelGrippers.Size = new System.Drawing.Size(90, 17);
            this.labelGrippers.TabIndex = 0;
            this.labelGrippers.Text = "Grippers:";
            // 
            // lightGrippers
            // 
            this.lightGrippers.Location = new System.Drawing.Point(110, 210);
            this.lightGrippers.Name = "lightGrippers";
            this.lightGrippers.BackColor = System.Drawing.Color.DarkGray;
            this.lightGrippers.Enabled = false;
            this.lightGrippers.Size = new System.Drawing.Size(28, 22);
            this.lightGrippers.TabIndex = 1;
            this.lightGrippers.Text = "";
            this.lightGrippers.UseVisualStyleBackColor = true;
            // 
            // checkCloseGrippers
            // 
            this.checkCloseGrippers.AutoSize = true;
            this.checkCloseGrippers.Location = new System.Drawing.Point(150, 212);
            this.checkCloseGrippers.Name = "checkCloseGrippers";
            this.checkCloseGrippers.Size = new System.Drawing.Size(100, 21);
            this.checkCloseGrippers.TabIndex = 2;
            this.checkCloseGrippers.Text = "Closed";
            this.checkCloseGrippers.Click += new System.EventHandler(this.checkCloseGrippers_Click);
            // 
            // MotorTabStressTesterCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelGrippers);
            this.Controls.Add(this.lightGrippers);
            this.Controls.Add(this.checkCloseGrippers);
            this.Name = "MotorTabStressTesterCtrl";
            this.Size = new System.Drawing.Size(502, 569);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelGrippers;
        private System.Windows.Forms.Button lightGrippers;
        private System.Windows.Forms.CheckBox checkCloseGrippers;
    }
}
