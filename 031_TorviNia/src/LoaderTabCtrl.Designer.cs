namespace TorviNia
{
    partial class LoaderTabCtrl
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
            this.textFirmware = new System.Windows.Forms.TextBox();
            this.labelBoard = new System.Windows.Forms.Label();
            this.comboBoard = new System.Windows.Forms.ComboBox();
            this.labelFile = new System.Windows.Forms.Label();
            this.textFile = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.labelProgress = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textFirmware
            // 
            this.textFirmware.Location = new System.Drawing.Point(10, 10);
            this.textFirmware.Name = "textFirmware";
            this.textFirmware.Multiline = true;
            this.textFirmware.ReadOnly = true;
            this.textFirmware.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textFirmware.Size = new System.Drawing.Size(450, 120);
            this.textFirmware.TabIndex = 0;
            // 
            // labelBoard
            // 
            this.labelBoard.AutoSize = true;
            this.labelBoard.Location = new System.Drawing.Point(10, 148);
            this.labelBoard.Name = "labelBoard";
            this.labelBoard.Size = new System.Drawing.Size(60, 17);
            this.labelBoard.TabIndex = 1;
            this.labelBoard.Text = "Board:";
            // 
            // comboBoard
            // 
            this.comboBoard.Location = new System.Drawing.Point(75, 145);
            this.comboBoard.Name = "comboBoard";
            this.comboBoard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoard.FormattingEnabled = true;
            this.comboBoard.Size = new System.Drawing.Size(160, 24);
            this.comboBoard.TabIndex = 2;
            // 
            // labelFile
            // 
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new System.Drawing.Point(10, 183);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(60, 17);
            this.labelFile.TabIndex = 3;
            this.labelFile.Text = "File:";
            // 
            // textFile
            // 
            this.textFile.Location = new System.Drawing.Point(75, 180);
            this.textFile.Name = "textFile";
            this.textFile.Size = new System.Drawing.Size(275, 22);
            this.textFile.TabIndex = 4;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(360, 177);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(100, 30);
            this.buttonBrowse.TabIndex = 5;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Location = new System.Drawing.Point(75, 215);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(150, 30);
            this.buttonLoad.TabIndex = 6;
            this.buttonLoad.Text = "Load Firmware";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // labelProgress
            // 
            this.labelProgress.Location = new System.Drawing.Point(10, 255);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(450, 34);
            this.labelProgress.TabIndex = 7;
            this.labelProgress.Text = "";
            // 
            // LoaderTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textFirmware);
            this.Controls.Add(this.labelBoard);
            this.Controls.Add(this.comboBoard);
            this.Controls.Add(this.labelFile);
            this.Controls.Add(this.textFile);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.labelProgress);
            this.Name = "LoaderTabCtrl";
            this.Size = new System.Drawing.Size(622, 440);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textFirmware;
        private System.Windows.Forms.Label labelBoard;
        private System.Windows.Forms.ComboBox comboBoard;
        private System.Windows.Forms.Label labelFile;
        private System.Windows.Forms.TextBox textFile;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.Label labelProgress;
    }
}
