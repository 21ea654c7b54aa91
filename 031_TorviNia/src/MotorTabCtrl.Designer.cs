namespace TorviNia
{
    partial class MotorTabCtrl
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
            this.labelX = new System.Windows.Forms.Label();
            this.textXPosition = new System.Windows.Forms.TextBox();
            this.comboXPositions = new System.Windows.Forms.ComboBox();
            this.buttonMoveX = new System.Windows.Forms.Button();
            this.buttonHomeX = new System.Windows.Forms.Button();
            this.labelZ = new System.Windows.Forms.Label();
            this.textZPosition = new System.Windows.Forms.TextBox();
            this.comboZPositions = new System.Windows.Forms.ComboBox();
            this.buttonMoveZ = new System.Windows.Forms.Button();
            this.buttonHomeZ = new System.Windows.Forms.Button();
            this.checkReadBarcode = new System.Windows.Forms.CheckBox();
            this.buttonLoadCartridge = new System.Windows.Forms.Button();
            this.buttonStripCartridge = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelX
            // 
            this.labelX.AutoSize = true;
            this.labelX.Location = new System.Drawing.Point(10, 18);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(90, 17);
            this.labelX.TabIndex = 0;
            this.labelX.Text = "Tray (X):";
            // 
            // textXPosition
            // 
            this.textXPosition.Location = new System.Drawing.Point(100, 15);
            this.textXPosition.Name = "textXPosition";
            this.textXPosition.ReadOnly = true;
            this.textXPosition.Size = new System.Drawing.Size(120, 22);
            this.textXPosition.TabIndex = 1;
            // 
            // comboXPositions
            // 
            this.comboXPositions.Location = new System.Drawing.Point(230, 15);
            this.comboXPositions.Name = "comboXPositions";
            this.comboXPositions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboXPositions.FormattingEnabled = true;
            this.comboXPositions.Size = new System.Drawing.Size(110, 24);
            this.comboXPositions.TabIndex = 2;
            // 
            // buttonMoveX
            // 
            this.buttonMoveX.Location = new System.Drawing.Point(350, 12);
            this.buttonMoveX.Name = "buttonMoveX";
            this.buttonMoveX.Size = new System.Drawing.Size(55, 30);
            this.buttonMoveX.TabIndex = 3;
            this.buttonMoveX.Text = "Move";
            this.buttonMoveX.UseVisualStyleBackColor = true;
            this.buttonMoveX.Click += new System.EventHandler(this.buttonMoveX_Click);
            // 
            // buttonHomeX
            // 
            this.buttonHomeX.Location = new System.Drawing.Point(410, 12);
            this.buttonHomeX.Name = "buttonHomeX";
            this.buttonHomeX.Size = new System.Drawing.Size(55, 30);
            this.buttonHomeX.TabIndex = 4;
            this.buttonHomeX.Text = "Home";
            this.buttonHomeX.UseVisualStyleBackColor = true;
            this.buttonHomeX.Click += new System.EventHandler(this.buttonHomeX_Click);
            // 
            // labelZ
            // 
            this.labelZ.AutoSize = true;
            this.labelZ.Location = new System.Drawing.Point(10, 58);
            this.labelZ.Name = "labelZ";
            this.labelZ.Size = new System.Drawing.Size(90, 17);
            this.labelZ.TabIndex = 5;
            this.labelZ.Text = "Probes (Z):";
            // 
            // textZPosition
            // 
            this.textZPosition.Location = new System.Drawing.Point(100, 55);
            this.textZPosition.Name = "textZPosition";
            this.textZPosition.ReadOnly = true;
            this.textZPosition.Size = new System.Drawing.Size(120, 22);
            this.textZPosition.TabIndex = 6;
            // 
            // comboZPositions
            // 
            this.comboZPositions.Location = new System.Drawing.Point(230, 55);
            this.comboZPositions.Name = "comboZPositions";
            this.comboZPositions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboZPositions.FormattingEnabled = true;
            this.comboZPositions.Size = new System.Drawing.Size(110, 24);
            this.comboZPositions.TabIndex = 7;
            // 
            // buttonMoveZ
            // 
            this.buttonMoveZ.Location = new System.Drawing.Point(350, 52);
            this.buttonMoveZ.Name = "buttonMoveZ";
            this.buttonMoveZ.Size = new System.Drawing.Size(55, 30);
            this.buttonMoveZ.TabIndex = 8;
            this.buttonMoveZ.Text = "Move";
            this.buttonMoveZ.UseVisualStyleBackColor = true;
            this.buttonMoveZ.Click += new System.EventHandler(this.buttonMoveZ_Click);
            // 
            // buttonHomeZ
            // 
            this.buttonHomeZ.Location = new System.Drawing.Point(410, 52);
            this.buttonHomeZ.Name = "buttonHomeZ";
            this.buttonHomeZ.Size = new System.Drawing.Size(55, 30);
            this.buttonHomeZ.TabIndex = 9;
            this.buttonHomeZ.Text = "Home";
            this.buttonHomeZ.UseVisualStyleBackColor = true;
            this.buttonHomeZ.Click += new System.EventHandler(this.buttonHomeZ_Click);
            // 
            // checkReadBarcode
            // 
            this.checkReadBarcode.AutoSize = true;
            this.checkReadBarcode.Location = new System.Drawing.Point(265, 105);
            this.checkReadBarcode.Name = "checkReadBarcode";
            this.checkReadBarcode.Size = new System.Drawing.Size(200, 21);
            this.checkReadBarcode.TabIndex = 10;
            this.checkReadBarcode.Text = "Read the cartridge barcode";
            // 
            // buttonLoadCartridge
            // 
            this.buttonLoadCartridge.Location = new System.Drawing.Point(10, 100);
            this.buttonLoadCartridge.Name = "buttonLoadCartridge";
            this.buttonLoadCartridge.Size = new System.Drawing.Size(120, 30);
            this.buttonLoadCartridge.TabIndex = 11;
            this.buttonLoadCartridge.Text = "Load Cartridge";
            this.buttonLoadCartridge.UseVisualStyleBackColor = true;
            this.buttonLoadCartridge.Click += new System.EventHandler(this.buttonLoadCartridge_Click);
            // 
            // buttonStripCartridge
            // 
            this.buttonStripCartridge.Location = new System.Drawing.Point(135, 100);
            this.buttonStripCartridge.Name = "buttonStripCartridge";
            this.buttonStripCartridge.Size = new System.Drawing.Size(120, 30);
            this.buttonStripCartridge.TabIndex = 12;
            this.buttonStripCartridge.Text = "Strip Cartridge";
            this.buttonStripCartridge.UseVisualStyleBackColor = true;
            this.buttonStripCartridge.Click += new System.EventHandler(this.buttonStripCartridge_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(10, 150);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(150, 40);
            this.buttonStop.TabIndex = 13;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // MotorTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelX);
            this.Controls.Add(this.textXPosition);
            this.Controls.Add(this.comboXPositions);
            this.Controls.Add(this.buttonMoveX);
            this.Controls.Add(this.buttonHomeX);
            this.Controls.Add(this.labelZ);
            this.Controls.Add(this.textZPosition);
            this.Controls.Add(this.comboZPositions);
            this.Controls.Add(this.buttonMoveZ);
            this.Controls.Add(this.buttonHomeZ);
            this.Controls.Add(this.checkReadBarcode);
            this.Controls.Add(this.buttonLoadCartridge);
            this.Controls.Add(this.buttonStripCartridge);
            this.Controls.Add(this.buttonStop);
            this.Name = "MotorTabCtrl";
            this.Size = new System.Drawing.Size(814, 537);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.TextBox textXPosition;
        private System.Windows.Forms.ComboBox comboXPositions;
        private System.Windows.Forms.Button buttonMoveX;
        private System.Windows.Forms.Button buttonHomeX;
        private System.Windows.Forms.Label labelZ;
        private System.Windows.Forms.TextBox textZPosition;
        private System.Windows.Forms.ComboBox comboZPositions;
        private System.Windows.Forms.Button buttonMoveZ;
        private System.Windows.Forms.Button buttonHomeZ;
        private System.Windows.Forms.CheckBox checkReadBarcode;
        private System.Windows.Forms.Button buttonLoadCartridge;
        private System.Windows.Forms.Button buttonStripCartridge;
        private System.Windows.Forms.Button buttonStop;
    }
}
