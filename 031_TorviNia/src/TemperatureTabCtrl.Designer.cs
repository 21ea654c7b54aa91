namespace TorviNia
{
    partial class TemperatureTabCtrl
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
            this.labelTray = new System.Windows.Forms.Label();
            this.textTrayTemp = new System.Windows.Forms.TextBox();
            this.labelSetPoint = new System.Windows.Forms.Label();
            this.textSetPoint = new System.Windows.Forms.TextBox();
            this.checkTrayHeater = new System.Windows.Forms.CheckBox();
            this.labelEnv = new System.Windows.Forms.Label();
            this.textEnvTemp = new System.Windows.Forms.TextBox();
            this.checkEnvHeater = new System.Windows.Forms.CheckBox();
            this.buttonSet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelTray
            // 
            this.labelTray.AutoSize = true;
            this.labelTray.Location = new System.Drawing.Point(10, 18);
            this.labelTray.Name = "labelTray";
            this.labelTray.Size = new System.Drawing.Size(170, 17);
            this.labelTray.TabIndex = 0;
            this.labelTray.Text = "Tray temperature (C):";
            // 
            // textTrayTemp
            // 
            this.textTrayTemp.Location = new System.Drawing.Point(190, 15);
            this.textTrayTemp.Name = "textTrayTemp";
            this.textTrayTemp.ReadOnly = true;
            this.textTrayTemp.Size = new System.Drawing.Size(80, 22);
            this.textTrayTemp.TabIndex = 1;
            // 
            // labelSetPoint
            // 
            this.labelSetPoint.AutoSize = true;
            this.labelSetPoint.Location = new System.Drawing.Point(10, 53);
            this.labelSetPoint.Name = "labelSetPoint";
            this.labelSetPoint.Size = new System.Drawing.Size(170, 17);
            this.labelSetPoint.TabIndex = 2;
            this.labelSetPoint.Text = "Tray set point (C):";
            // 
            // textSetPoint
            // 
            this.textSetPoint.Location = new System.Drawing.Point(190, 50);
            this.textSetPoint.Name = "textSetPoint";
            this.textSetPoint.Size = new System.Drawing.Size(80, 22);
            this.textSetPoint.TabIndex = 3;
            this.textSetPoint.TextChanged += new System.EventHandler(this.textSetPoint_TextChanged);
            // 
            // checkTrayHeater
            // 
            this.checkTrayHeater.AutoSize = true;
            this.checkTrayHeater.Location = new System.Drawing.Point(290, 52);
            this.checkTrayHeater.Name = "checkTrayHeater";
            this.checkTrayHeater.Size = new System.Drawing.Size(140, 21);
            this.checkTrayHeater.TabIndex = 4;
            this.checkTrayHeater.Text = "Tray heater on";
            // 
            // labelEnv
            // 
            this.labelEnv.AutoSize = true;
            this.labelEnv.Location = new System.Drawing.Point(10, 88);
            this.labelEnv.Name = "labelEnv";
            this.labelEnv.Size = new System.Drawing.Size(170, 17);
            this.labelEnv.TabIndex = 5;
            this.labelEnv.Text = "Environment (C):";
            // 
            // textEnvTemp
            // 
            this.textEnvTemp.Location = new System.Drawing.Point(190, 85);
            this.textEnvTemp.Name = "textEnvTemp";
            this.textEnvTemp.ReadOnly = true;
            this.textEnvTemp.Size = new System.Drawing.Size(80, 22);
            this.textEnvTemp.TabIndex = 6;
            // 
            // checkEnvHeater
            // 
            this.checkEnvHeater.AutoSize = true;
            this.checkEnvHeater.Location = new System.Drawing.Point(290, 87);
            this.checkEnvHeater.Name = "checkEnvHeater";
            this.checkEnvHeater.Size = new System.Drawing.Size(200, 21);
            this.checkEnvHeater.TabIndex = 7;
            this.checkEnvHeater.Text = "Environment heater on";
            // 
            // buttonSet
            // 
            this.buttonSet.Location = new System.Drawing.Point(10, 125);
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.Size = new System.Drawing.Size(100, 30);
            this.buttonSet.TabIndex = 8;
            this.buttonSet.Text = "Set";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
            // 
            // TemperatureTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelTray);
            this.Controls.Add(this.textTrayTemp);
            this.Controls.Add(this.labelSetPoint);
            this.Controls.Add(this.textSetPoint);
            this.Controls.Add(this.checkTrayHeater);
            this.Controls.Add(this.labelEnv);
            this.Controls.Add(this.textEnvTemp);
            this.Controls.Add(this.checkEnvHeater);
            this.Controls.Add(this.buttonSet);
            this.Name = "TemperatureTabCtrl";
            this.Size = new System.Drawing.Size(793, 464);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelTray;
        private System.Windows.Forms.TextBox textTrayTemp;
        private System.Windows.Forms.Label labelSetPoint;
        private System.Windows.Forms.TextBox textSetPoint;
        private System.Windows.Forms.CheckBox checkTrayHeater;
        private System.Windows.Forms.Label labelEnv;
        private System.Windows.Forms.TextBox textEnvTemp;
        private System.Windows.Forms.CheckBox checkEnvHeater;
        private System.Windows.Forms.Button buttonSet;
    }
}
