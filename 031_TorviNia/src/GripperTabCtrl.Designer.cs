namespace TorviNia
{
    partial class GripperTabCtrl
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
            this.labelSensor1 = new System.Windows.Forms.Label();
            this.lightSensor1 = new System.Windows.Forms.Button();
            this.labelSensor2 = new System.Windows.Forms.Label();
            this.lightSensor2 = new System.Windows.Forms.Button();
            this.labelStripper = new System.Windows.Forms.Label();
            this.lightStripper = new System.Windows.Forms.Button();
            this.checkGrippersClosed = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelSensor1
            // 
            this.labelSensor1.AutoSize = true;
            this.labelSensor1.Location = new System.Drawing.Point(10, 18);
            this.labelSensor1.Name = "labelSensor1";
            this.labelSensor1.Size = new System.Drawing.Size(150, 17);
            this.labelSensor1.TabIndex = 0;
            this.labelSensor1.Text = "Gripper sensor 1:";
            // 
            // lightSensor1
            // 
            this.lightSensor1.Location = new System.Drawing.Point(170, 15);
            this.lightSensor1.Name = "lightSensor1";
            this.lightSensor1.BackColor = System.Drawing.Color.DarkGray;
            this.lightSensor1.Enabled = false;
            this.lightSensor1.Size = new System.Drawing.Size(28, 22);
            this.lightSensor1.TabIndex = 1;
            this.lightSensor1.Text = "";
            this.lightSensor1.UseVisualStyleBackColor = true;
            // 
            // labelSensor2
            // 
            this.labelSensor2.AutoSize = true;
            this.labelSensor2.Location = new System.Drawing.Point(10, 48);
            this.labelSensor2.Name = "labelSensor2";
            this.labelSensor2.Size = new System.Drawing.Size(150, 17);
            this.labelSensor2.TabIndex = 2;
            this.labelSensor2.Text = "Gripper sensor 2:";
            // 
            // lightSensor2
            // 
            this.lightSensor2.Location = new System.Drawing.Point(170, 45);
            this.lightSensor2.Name = "lightSensor2";
            this.lightSensor2.BackColor = System.Drawing.Color.DarkGray;
            this.lightSensor2.Enabled = false;
            this.lightSensor2.Size = new System.Drawing.Size(28, 22);
            this.lightSensor2.TabIndex = 3;
            this.lightSensor2.Text = "";
            this.lightSensor2.UseVisualStyleBackColor = true;
            // 
            // labelStripper
            // 
            this.labelStripper.AutoSize = true;
            this.labelStripper.Location = new System.Drawing.Point(10, 78);
            this.labelStripper.Name = "labelStripper";
            this.labelStripper.Size = new System.Drawing.Size(150, 17);
            this.labelStripper.TabIndex = 4;
            this.labelStripper.Text = "Stripper:";
            // 
            // lightStripper
            // 
            this.lightStripper.Location = new System.Drawing.Point(170, 75);
            this.lightStripper.Name = "lightStripper";
            this.lightStripper.BackColor = System.Drawing.Color.DarkGray;
            this.lightStripper.Enabled = false;
            this.lightStripper.Size = new System.Drawing.Size(28, 22);
            this.lightStripper.TabIndex = 5;
            this.lightStripper.Text = "";
            this.lightStripper.UseVisualStyleBackColor = true;
            // 
            // checkGrippersClosed
            // 
            this.checkGrippersClosed.AutoSize = true;
            this.checkGrippersClosed.Location = new System.Drawing.Point(260, 17);
            this.checkGrippersClosed.Name = "checkGrippersClosed";
            this.checkGrippersClosed.Size = new System.Drawing.Size(200, 21);
            this.checkGrippersClosed.TabIndex = 6;
            this.checkGrippersClosed.Text = "Grippers closed";
            // 
            // GripperTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelSensor1);
            this.Controls.Add(this.lightSensor1);
            this.Controls.Add(this.labelSensor2);
            this.Controls.Add(this.lightSensor2);
            this.Controls.Add(this.labelStripper);
            this.Controls.Add(this.lightStripper);
            this.Controls.Add(this.checkGrippersClosed);
            this.Name = "GripperTabCtrl";
            this.Size = new System.Drawing.Size(583, 188);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelSensor1;
        private System.Windows.Forms.Button lightSensor1;
        private System.Windows.Forms.Label labelSensor2;
        private System.Windows.Forms.Button lightSensor2;
        private System.Windows.Forms.Label labelStripper;
        private System.Windows.Forms.Button lightStripper;
        private System.Windows.Forms.CheckBox checkGrippersClosed;
    }
}
