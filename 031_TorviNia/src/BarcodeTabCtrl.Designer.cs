namespace TorviNia
{
    partial class BarcodeTabCtrl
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
            this.labelReader = new System.Windows.Forms.Label();
            this.textReader = new System.Windows.Forms.TextBox();
            this.labelCartridge = new System.Windows.Forms.Label();
            this.textCartridge = new System.Windows.Forms.TextBox();
            this.buttonReadCartridge = new System.Windows.Forms.Button();
            this.textCartridgeInfo = new System.Windows.Forms.TextBox();
            this.labelPlate = new System.Windows.Forms.Label();
            this.textPlate = new System.Windows.Forms.TextBox();
            this.buttonReadPlate = new System.Windows.Forms.Button();
            this.textPlateInfo = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelReader
            // 
            this.labelReader.AutoSize = true;
            this.labelReader.Location = new System.Drawing.Point(10, 18);
            this.labelReader.Name = "labelReader";
            this.labelReader.Size = new System.Drawing.Size(90, 17);
            this.labelReader.TabIndex = 0;
            this.labelReader.Text = "Reader:";
            // 
            // textReader
            // 
            this.textReader.Location = new System.Drawing.Point(110, 15);
            this.textReader.Name = "textReader";
            this.textReader.ReadOnly = true;
            this.textReader.Size = new System.Drawing.Size(250, 22);
            this.textReader.TabIndex = 1;
            // 
            // labelCartridge
            // 
            this.labelCartridge.AutoSize = true;
            this.labelCartridge.Location = new System.Drawing.Point(10, 53);
            this.labelCartridge.Name = "labelCartridge";
            this.labelCartridge.Size = new System.Drawing.Size(90, 17);
            this.labelCartridge.TabIndex = 2;
            this.labelCartridge.Text = "Cartridge:";
            // 
            // textCartridge
            // 
            this.textCartridge.Location = new System.Drawing.Point(110, 50);
            this.textCartridge.Name = "textCartridge";
            this.textCartridge.Size = new System.Drawing.Size(270, 22);
            this.textCartridge.TabIndex = 3;
            // 
            // buttonReadCartridge
            // 
            this.buttonReadCartridge.Location = new System.Drawing.Point(390, 47);
            this.buttonReadCartridge.Name = "buttonReadCartridge";
            this.buttonReadCartridge.Size = new System.Drawing.Size(70, 30);
            this.buttonReadCartridge.TabIndex = 4;
            this.buttonReadCartridge.Text = "Read";
            this.buttonReadCartridge.UseVisualStyleBackColor = true;
            this.buttonReadCartridge.Click += new System.EventHandler(this.buttonReadCartridge_Click);
            // 
            // textCartridgeInfo
            // 
            this.textCartridgeInfo.Location = new System.Drawing.Point(110, 80);
            this.textCartridgeInfo.Name = "textCartridgeInfo";
            this.textCartridgeInfo.Multiline = true;
            this.textCartridgeInfo.ReadOnly = true;
            this.textCartridgeInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textCartridgeInfo.Size = new System.Drawing.Size(350, 70);
            this.textCartridgeInfo.TabIndex = 5;
            // 
            // labelPlate
            // 
            this.labelPlate.AutoSize = true;
            this.labelPlate.Location = new System.Drawing.Point(10, 168);
            this.labelPlate.Name = "labelPlate";
            this.labelPlate.Size = new System.Drawing.Size(90, 17);
            this.labelPlate.TabIndex = 6;
            this.labelPlate.Text = "Plate:";
            // 
            // textPlate
            // 
            this.textPlate.Location = new System.Drawing.Point(110, 165);
            this.textPlate.Name = "textPlate";
            this.textPlate.Size = new System.Drawing.Size(270, 22);
            this.textPlate.TabIndex = 7;
            // 
            // buttonReadPlate
            // 
            this.buttonReadPlate.Location = new System.Drawing.Point(390, 162);
            this.buttonReadPlate.Name = "buttonReadPlate";
            this.buttonReadPlate.Size = new System.Drawing.Size(70, 30);
            this.buttonReadPlate.TabIndex = 8;
            this.buttonReadPlate.Text = "Read";
            this.buttonReadPlate.UseVisualStyleBackColor = true;
            this.buttonReadPlate.Click += new System.EventHandler(this.buttonReadPlate_Click);
            // 
            // textPlateInfo
            // 
            this.textPlateInfo.Location = new System.Drawing.Point(110, 195);
            this.textPlateInfo.Name = "textPlateInfo";
            this.textPlateInfo.Multiline = true;
            this.textPlateInfo.ReadOnly = true;
            this.textPlateInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textPlateInfo.Size = new System.Drawing.Size(350, 70);
            this.textPlateInfo.TabIndex = 9;
            // 
            // BarcodeTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelReader);
            this.Controls.Add(this.textReader);
            this.Controls.Add(this.labelCartridge);
            this.Controls.Add(this.textCartridge);
            this.Controls.Add(this.buttonReadCartridge);
            this.Controls.Add(this.textCartridgeInfo);
            this.Controls.Add(this.labelPlate);
            this.Controls.Add(this.textPlate);
            this.Controls.Add(this.buttonReadPlate);
            this.Controls.Add(this.textPlateInfo);
            this.Name = "BarcodeTabCtrl";
            this.Size = new System.Drawing.Size(811, 566);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelReader;
        private System.Windows.Forms.TextBox textReader;
        private System.Windows.Forms.Label labelCartridge;
        private System.Windows.Forms.TextBox textCartridge;
        private System.Windows.Forms.Button buttonReadCartridge;
        private System.Windows.Forms.TextBox textCartridgeInfo;
        private System.Windows.Forms.Label labelPlate;
        private System.Windows.Forms.TextBox textPlate;
        private System.Windows.Forms.Button buttonReadPlate;
        private System.Windows.Forms.TextBox textPlateInfo;
    }
}
