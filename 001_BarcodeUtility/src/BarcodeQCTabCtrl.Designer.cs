namespace BarcodeUtility
{
    partial class BarcodeQCTabCtrl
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
            this.textOutput = new System.Windows.Forms.TextBox();
            this.checkSnapPicture = new System.Windows.Forms.CheckBox();
            this.buttonFireTrigger = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnDate = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnString = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnType = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnSuccess = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnImage = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.label2 = new System.Windows.Forms.Label();
            this.radioCartridge = new System.Windows.Forms.RadioButton();
            this.radioPlate = new System.Windows.Forms.RadioButton();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Output File:";
            // 
            // textOutput
            // 
            this.textOutput.Location = new System.Drawing.Point(82, 11);
            this.textOutput.Name = "textOutput";
            this.textOutput.ReadOnly = true;
            this.textOutput.Size = new System.Drawing.Size(299, 20);
            this.textOutput.TabIndex = 1;
            this.textOutput.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // checkSnapPicture
            // 
            this.checkSnapPicture.AutoSize = true;
            this.checkSnapPicture.Checked = true;
            this.checkSnapPicture.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkSnapPicture.Location = new System.Drawing.Point(18, 49);
            this.checkSnapPicture.Name = "checkSnapPicture";
            this.checkSnapPicture.Size = new System.Drawing.Size(241, 17);
            this.checkSnapPicture.TabIndex = 4;
            this.checkSnapPicture.Text = "Snap picture when we have a barcode failure";
            this.checkSnapPicture.UseVisualStyleBackColor = true;
            this.checkSnapPicture.CheckedChanged += new System.EventHandler(this.checkSnapPicture_CheckedChanged);
            // 
            // buttonFireTrigger
            // 
            this.buttonFireTrigger.Location = new System.Drawing.Point(18, 440);
            this.buttonFireTrigger.Name = "buttonFireTrigger";
            this.buttonFireTrigger.Size = new System.Drawing.Size(110, 35);
            this.buttonFireTrigger.TabIndex = 5;
            this.buttonFireTrigger.Text = "Fire Trigger";
            this.buttonFireTrigger.UseVisualStyleBackColor = true;
            this.buttonFireTrigger.Click += new System.EventHandler(this.buttonFireTrigger_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnDate,
            this.columnString,
            this.columnType,
            this.columnSuccess,
            this.columnImage});
            this.listView1.Location = new System.Drawing.Point(18, 93);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(450, 341);
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnDate
            // 
            this.columnDate.Text = "Date";
            this.columnDate.Width = 68;
            // 
            // columnString
            // 
            this.columnString.Text = "String";
            this.columnString.Width = 140;
            // 
            // columnType
            // 
            this.columnType.Text = "Type";
            this.columnType.Width = 76;
            // 
            // columnSuccess
            // 
            this.columnSuccess.Text = "Success";
            this.columnSuccess.Width = 68;
            // 
            // columnImage
            // 
            this.columnImage.Text = "Image File";
            this.columnImage.Width = 189;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Recent History:";
            // 
            // radioCartridge
            // 
            this.radioCartridge.AutoSize = true;
            this.radioCartridge.Location = new System.Drawing.Point(314, 49);
            this.radioCartridge.Name = "radioCartridge";
            this.radioCartridge.Size = new System.Drawing.Size(67, 17);
            this.radioCartridge.TabIndex = 8;
            this.radioCartridge.TabStop = true;
            this.radioCartridge.Text = "Cartridge";
            this.radioCartridge.UseVisualStyleBackColor = true;
            // 
            // radioPlate
            // 
            this.radioPlate.AutoSize = true;
            this.radioPlate.Location = new System.Drawing.Point(401, 49);
            this.radioPlate.Name = "radioPlate";
            this.radioPlate.Size = new System.Drawing.Size(49, 17);
            this.radioPlate.TabIndex = 9;
            this.radioPlate.TabStop = true;
            this.radioPlate.Text = "Plate";
            this.radioPlate.UseVisualStyleBackColor = true;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(387, 7);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 33);
            this.buttonBrowse.TabIndex = 10;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // BarcodeQCTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.radioPlate);
            this.Controls.Add(this.radioCartridge);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.buttonFireTrigger);
            this.Controls.Add(this.checkSnapPicture);
            this.Controls.Add(this.textOutput);
            this.Controls.Add(this.label1);
            this.Name = "BarcodeQCTabCtrl";
            this.Size = new System.Drawing.Size(482, 494);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textOutput;
        private System.Windows.Forms.CheckBox checkSnapPicture;
        private System.Windows.Forms.Button buttonFireTrigger;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnDate;
        private System.Windows.Forms.ColumnHeader columnString;
        private System.Windows.Forms.ColumnHeader columnType;
        private System.Windows.Forms.ColumnHeader columnSuccess;
        private System.Windows.Forms.ColumnHeader columnImage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton radioCartridge;
        private System.Windows.Forms.RadioButton radioPlate;
        private System.Windows.Forms.Button buttonBrowse;
    }
}
