namespace TorviNia
{
    partial class LedTabStressTesterCtrl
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
            this.labelAnalyte = new System.Windows.Forms.Label();
            this.comboAnalyte = new System.Windows.Forms.ComboBox();
            this.buttonAllOff = new System.Windows.Forms.Button();
            this.buttonRead = new System.Windows.Forms.Button();
            this.checkContinuous = new System.Windows.Forms.CheckBox();
            this.labelHeader = new System.Windows.Forms.Label();
            this.labelWellA = new System.Windows.Forms.Label();
            this.textLEDA = new System.Windows.Forms.TextBox();
            this.checkLEDA = new System.Windows.Forms.CheckBox();
            this.textLowA = new System.Windows.Forms.TextBox();
            this.textHighA = new System.Windows.Forms.TextBox();
            this.labelWellB = new System.Windows.Forms.Label();
            this.textLEDB = new System.Windows.Forms.TextBox();
            this.checkLEDB = new System.Windows.Forms.CheckBox();
            this.textLowB = new System.Windows.Forms.TextBox();
            this.textHighB = new System.Windows.Forms.TextBox();
            this.labelWellC = new System.Windows.Forms.Label();
            this.textLEDC = new System.Windows.Forms.TextBox();
            this.checkLEDC = new System.Windows.Forms.CheckBox();
            this.textLowC = new System.Windows.Forms.TextBox();
            this.textHighC = new System.Windows.Forms.TextBox();
            this.labelWellD = new System.Windows.Forms.Label();
            this.textLEDD = new System.Windows.Forms.TextBox();
            this.checkLEDD = new System.Windows.Forms.CheckBox();
            this.textLowD = new System.Windows.Forms.TextBox();
            this.textHighD = new System.Windows.Forms.TextBox();
            this.labelWellE = new System.Windows.Forms.Label();
            this.textLEDE = new System.Windows.Forms.TextBox();
            this.checkLEDE = new System.Windows.Forms.CheckBox();
            this.textLowE = new System.Windows.Forms.TextBox();
            this.textHighE = new System.Windows.Forms.TextBox();
            this.labelWellF = new System.Windows.Forms.Label();
            this.textLEDF = new System.Windows.Forms.TextBox();
            this.checkLEDF = new System.Windows.Forms.CheckBox();
            this.textLowF = new System.Windows.Forms.TextBox();
            this.textHighF = new System.Windows.Forms.TextBox();
            this.labelWellG = new System.Windows.Forms.Label();
            this.textLEDG = new System.Windows.Forms.TextBox();
            this.checkLEDG = new System.Windows.Forms.CheckBox();
            this.textLowG = new System.Windows.Forms.TextBox();
            this.textHighG = new System.Windows.Forms.TextBox();
            this.labelWellH = new System.Windows.Forms.Label();
            this.textLEDH = new System.Windows.Forms.TextBox();
            this.checkLEDH = new System.Windows.Forms.CheckBox();
            this.textLowH = new System.Windows.Forms.TextBox();
            this.textHighH = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelAnalyte
            // 
            this.labelAnalyte.AutoSize = true;
            this.labelAnalyte.Location = new System.Drawing.Point(10, 13);
            this.labelAnalyte.Name = "labelAnalyte";
            this.labelAnalyte.Size = new System.Drawing.Size(70, 17);
            this.labelAnalyte.TabIndex = 0;
            this.labelAnalyte.Text = "Analyte:";
            // 
            // comboAnalyte
            // 
            this.comboAnalyte.Location = new System.Drawing.Point(75, 10);
            this.comboAnalyte.Name = "comboAnalyte";
            this.comboAnalyte.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAnalyte.FormattingEnabled = true;
            this.comboAnalyte.Size = new System.Drawing.Size(65, 24);
            this.comboAnalyte.TabIndex = 1;
            this.comboAnalyte.SelectedIndexChanged += new System.EventHandler(this.comboAnalyte_SelectedIndexChanged);
            // 
            // buttonAllOff
            // 
            this.buttonAllOff.Location = new System.Drawing.Point(150, 7);
            this.buttonAllOff.Name = "buttonAllOff";
            this.buttonAllOff.Size = new System.Drawing.Size(90, 30);
            this.buttonAllOff.TabIndex = 2;
            this.buttonAllOff.Text = "All LEDs Off";
            this.buttonAllOff.UseVisualStyleBackColor = true;
            this.buttonAllOff.Click += new System.EventHandler(this.buttonAllOff_Click);
            // 
            // buttonRead
            // 
            this.buttonRead.Location = new System.Drawing.Point(245, 7);
            this.buttonRead.Name = "buttonRead";
            this.buttonRead.Size = new System.Drawing.Size(115, 30);
            this.buttonRead.TabIndex = 3;
            this.buttonRead.Text = "Read Channels";
            this.buttonRead.UseVisualStyleBackColor = true;
            this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
            // 
            // checkContinuous
            // 
            this.checkContinuous.AutoSize = true;
            this.checkContinuous.Location = new System.Drawing.Point(370, 12);
            this.checkContinuous.Name = "checkContinuous";
            this.checkContinuous.Size = new System.Drawing.Size(95, 21);
            this.checkContinuous.TabIndex = 4;
            this.checkContinuous.Text = "Continuous";
            this.checkContinuous.Click += new System.EventHandler(this.checkContinuous_Click);
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.Location = new System.Drawing.Point(10, 48);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(450, 17);
            this.labelHeader.TabIndex = 5;
            this.labelHeader.Text = "Well   LED value      On      Low gain      High gain";
            // 
            // labelWellA
            // 
            this.labelWellA.AutoSize = true;
            this.labelWellA.Location = new System.Drawing.Point(15, 78);
            this.labelWellA.Name = "labelWellA";
            this.labelWellA.Size = new System.Drawing.Size(20, 17);
            this.labelWellA.TabIndex = 6;
            this.labelWellA.Text = "A";
            // 
            // textLEDA
            // 
            this.textLEDA.Location = new System.Drawing.Point(50, 75);
            this.textLEDA.Name = "textLEDA";
            this.textLEDA.Size = new System.Drawing.Size(80, 22);
            this.textLEDA.TabIndex = 7;
            this.textLEDA.Leave += new System.EventHandler(this.textLEDA_Leave);
            // 
            // checkLEDA
            // 
            this.checkLEDA.AutoSize = true;
            this.checkLEDA.Location = new System.Drawing.Point(150, 77);
            this.checkLEDA.Name = "checkLEDA";
            this.checkLEDA.Size = new System.Drawing.Size(20, 21);
            this.checkLEDA.TabIndex = 8;
            this.checkLEDA.Text = "";
            this.checkLEDA.Click += new System.EventHandler(this.checkLEDA_Click);
            // 
            // textLowA
            // 
            this.textLowA.Location = new System.Drawing.Point(185, 75);
            this.textLowA.Name = "textLowA";
            this.textLowA.ReadOnly = true;
            this.textLowA.Size = new System.Drawing.Size(100, 22);
            this.textLowA.TabIndex = 9;
            // 
            // textHighA
            // 
            this.textHighA.Location = new System.Drawing.Point(300, 75);
            this.textHighA.Name = "textHighA";
            this.textHighA.ReadOnly = true;
            this.textHighA.Size = new System.Drawing.Size(100, 22);
            this.textHighA.TabIndex = 10;
            // 
            // labelWellB
            // 
            this.labelWellB.AutoSize = true;
            this.labelWellB.Location = new System.Drawing.Point(15, 110);
            this.labelWellB.Name = "labelWellB";
            this.labelWellB.Size = new System.Drawing.Size(20, 17);
            this.labelWellB.TabIndex = 11;
            this.labelWellB.Text = "B";
            // 
            // textLEDB
            // 
            this.textLEDB.Location = new System.Drawing.Point(50, 107);
            this.textLEDB.Name = "textLEDB";
            this.textLEDB.Size = new System.Drawing.Size(80, 22);
            this.textLEDB.TabIndex = 12;
            this.textLEDB.Leave += new System.EventHandler(this.textLEDB_Leave);
            // 
            // checkLEDB
            // 
            this.checkLEDB.AutoSize = true;
            this.checkLEDB.Location = new System.Drawing.Point(150, 109);
            this.checkLEDB.Name = "checkLEDB";
            this.checkLEDB.Size = new System.Drawing.Size(20, 21);
            this.checkLEDB.TabIndex = 13;
            this.checkLEDB.Text = "";
            this.checkLEDB.Click += new System.EventHandler(this.checkLEDB_Click);
            // 
            // textLowB
            // 
            this.textLowB.Location = new System.Drawing.Point(185, 107);
            this.textLowB.Name = "textLowB";
            this.textLowB.ReadOnly = true;
            this.textLowB.Size = new System.Drawing.Size(100, 22);
            this.textLowB.TabIndex = 14;
            // 
            // textHighB
            // 
            this.textHighB.Location = new System.Drawing.Point(300, 107);
            this.textHighB.Name = "textHighB";
            this.textHighB.ReadOnly = true;
            this.textHighB.Size = new System.Drawing.Size(100, 22);
            this.textHighB.TabIndex = 15;
            // 
            // labelWellC
            // 
            this.labelWellC.AutoSize = true;
            this.labelWellC.Location = new System.Drawing.Point(15, 142);
            this.labelWellC.Name = "labelWellC";
            this.labelWellC.Size = new System.Drawing.Size(20, 17);
            this.labelWellC.TabIndex = 16;
            this.labelWellC.Text = "C";
            // 
            // textLEDC
            // 
            this.textLEDC.Location = new System.Drawing.Point(50, 139);
            this.textLEDC.Name = "textLEDC";
            this.textLEDC.Size = new System.Drawing.Size(80, 22);
            this.textLEDC.TabIndex = 17;
            this.textLEDC.Leave += new System.EventHandler(this.textLEDC_Leave);
            // 
            // checkLEDC
            // 
            this.checkLEDC.AutoSize = true;
            this.checkLEDC.Location = new System.Drawing.Point(150, 141);
            this.checkLEDC.Name = "checkLEDC";
            this.checkLEDC.Size = new System.Drawing.Size(20, 21);
            this.checkLEDC.TabIndex = 18;
            this.checkLEDC.Text = "";
            this.checkLEDC.Click += new System.EventHandler(this.checkLEDC_Click);
            // 
            // textLowC
            // 
            this.textLowC.Location = new System.Drawing.Point(185, 139);
            this.textLowC.Name = "textLowC";
            this.textLowC.ReadOnly = true;
            this.textLowC.Size = new System.Drawing.Size(100, 22);
            this.textLowC.TabIndex = 19;
            // 
            // textHighC
            // 
            this.textHighC.Location = new System.Drawing.Point(300, 139);
            this.textHighC.Name = "textHighC";
            this.textHighC.ReadOnly = true;
            this.textHighC.Size = new System.Drawing.Size(100, 22);
            this.textHighC.TabIndex = 20;
            // 
            // labelWellD
            // 
            this.labelWellD.AutoSize = true;
            this.labelWellD.Location = new System.Drawing.Point(15, 174);
            this.labelWellD.Name = "labelWellD";
            this.labelWellD.Size = new System.Drawing.Size(20, 17);
            this.labelWellD.TabIndex = 21;
            this.labelWellD.Text = "D";
            // 
            // textLEDD
            // 
            this.textLEDD.Location = new System.Drawing.Point(50, 171);
            this.textLEDD.Name = "textLEDD";
            this.textLEDD.Size = new System.Drawing.Size(80, 22);
            this.textLEDD.TabIndex = 22;
            this.textLEDD.Leave += new System.EventHandler(this.textLEDD_Leave);
            // 
            // checkLEDD
            // 
            this.checkLEDD.AutoSize = true;
            this.checkLEDD.Location = new System.Drawing.Point(150, 173);
            this.checkLEDD.Name = "checkLEDD";
            this.checkLEDD.Size = new System.Drawing.Size(20, 21);
            this.checkLEDD.TabIndex = 23;
            this.checkLEDD.Text = "";
            this.checkLEDD.Click += new System.EventHandler(this.checkLEDD_Click);
            // 
            // textLowD
            // 
            this.textLowD.Location = new System.Drawing.Point(185, 171);
            this.textLowD.Name = "textLowD";
            this.textLowD.ReadOnly = true;
            this.textLowD.Size = new System.Drawing.Size(100, 22);
            this.textLowD.TabIndex = 24;
            // 
            // textHighD
            // 
            this.textHighD.Location = new System.Drawing.Point(300, 171);
            this.textHighD.Name = "textHighD";
            this.textHighD.ReadOnly = true;
            this.textHighD.Size = new System.Drawing.Size(100, 22);
            this.textHighD.TabIndex = 25;
            // 
            // labelWellE
            // 
            this.labelWellE.AutoSize = true;
            this.labelWellE.Location = new System.Drawing.Point(15, 206);
            this.labelWellE.Name = "labelWellE";
            this.labelWellE.Size = new System.Drawing.Size(20, 17);
            this.labelWellE.TabIndex = 26;
            this.labelWellE.Text = "E";
            // 
            // textLEDE
            // 
            this.textLEDE.Location = new System.Drawing.Point(50, 203);
            this.textLEDE.Name = "textLEDE";
            this.textLEDE.Size = new System.Drawing.Size(80, 22);
            this.textLEDE.TabIndex = 27;
            this.textLEDE.Leave += new System.EventHandler(this.textLEDE_Leave);
            // 
            // checkLEDE
            // 
            this.checkLEDE.AutoSize = true;
            this.checkLEDE.Location = new System.Drawing.Point(150, 205);
            this.checkLEDE.Name = "checkLEDE";
            this.checkLEDE.Size = new System.Drawing.Size(20, 21);
            this.checkLEDE.TabIndex = 28;
            this.checkLEDE.Text = "";
            this.checkLEDE.Click += new System.EventHandler(this.checkLEDE_Click);
            // 
            // textLowE
            // 
            this.textLowE.Location = new System.Drawing.Point(185, 203);
            this.textLowE.Name = "textLowE";
            this.textLowE.ReadOnly = true;
            this.textLowE.Size = new System.Drawing.Size(100, 22);
            this.textLowE.TabIndex = 29;
            // 
            // textHighE
            // 
            this.textHighE.Location = new System.Drawing.Point(300, 203);
            this.textHighE.Name = "textHighE";
            this.textHighE.ReadOnly = true;
            this.textHighE.Size = new System.Drawing.Size(100, 22);
            this.textHighE.TabIndex = 30;
            // 
            // labelWellF
            // 
            this.labelWellF.AutoSize = true;
            this.labelWellF.Location = new System.Drawing.Point(15, 238);
            this.labelWellF.Name = "labelWellF";
            this.labelWellF.Size = new System.Drawing.Size(20, 17);
            this.labelWellF.TabIndex = 31;
            this.labelWellF.Text = "F";
            // 
            // textLEDF
            // 
            this.textLEDF.Location = new System.Drawing.Point(50, 235);
            this.textLEDF.Name = "textLEDF";
            this.textLEDF.Size = new System.Drawing.Size(80, 22);
            this.textLEDF.TabIndex = 32;
            this.textLEDF.Leave += new System.EventHandler(this.textLEDF_Leave);
            // 
            // checkLEDF
            // 
            this.checkLEDF.AutoSize = true;
            this.checkLEDF.Location = new System.Drawing.Point(150, 237);
            this.checkLEDF.Name = "checkLEDF";
            this.checkLEDF.Size = new System.Drawing.Size(20, 21);
            this.checkLEDF.TabIndex = 33;
            this.checkLEDF.Text = "";
            this.checkLEDF.Click += new System.EventHandler(this.checkLEDF_Click);
            // 
            // textLowF
            // 
            this.textLowF.Location = new System.Drawing.Point(185, 235);
            this.textLowF.Name = "textLowF";
            this.textLowF.ReadOnly = true;
            this.textLowF.Size = new System.Drawing.Size(100, 22);
            this.textLowF.TabIndex = 34;
            // 
            // textHighF
            // 
            this.textHighF.Location = new System.Drawing.Point(300, 235);
            this.textHighF.Name = "textHighF";
            this.textHighF.ReadOnly = true;
            this.textHighF.Size = new System.Drawing.Size(100, 22);
            this.textHighF.TabIndex = 35;
            // 
            // labelWellG
            // 
            this.labelWellG.AutoSize = true;
            this.labelWellG.Location = new System.Drawing.Point(15, 270);
            this.labelWellG.Name = "labelWellG";
            this.labelWellG.Size = new System.Drawing.Size(20, 17);
            this.labelWellG.TabIndex = 36;
            this.labelWellG.Text = "G";
            // 
            // textLEDG
            // 
            this.textLEDG.Location = new System.Drawing.Point(50, 267);
            this.textLEDG.Name = "textLEDG";
            this.textLEDG.Size = new System.Drawing.Size(80, 22);
            this.textLEDG.TabIndex = 37;
            this.textLEDG.Leave += new System.EventHandler(this.textLEDG_Leave);
            // 
            // checkLEDG
            // 
            this.checkLEDG.AutoSize = true;
            this.checkLEDG.Location = new System.Drawing.Point(150, 269);
            this.checkLEDG.Name = "checkLEDG";
            this.checkLEDG.Size = new System.Drawing.Size(20, 21);
            this.checkLEDG.TabIndex = 38;
            this.checkLEDG.Text = "";
            this.checkLEDG.Click += new System.EventHandler(this.checkLEDG_Click);
            // 
            // textLowG
            // 
            this.textLowG.Location = new System.Drawing.Point(185, 267);
            this.textLowG.Name = "textLowG";
            this.textLowG.ReadOnly = true;
            this.textLowG.Size = new System.Drawing.Size(100, 22);
            this.textLowG.TabIndex = 39;
            // 
            // textHighG
            // 
            this.textHighG.Location = new System.Drawing.Point(300, 267);
            this.textHighG.Name = "textHighG";
            this.textHighG.ReadOnly = true;
            this.textHighG.Size = new System.Drawing.Size(100, 22);
            this.textHighG.TabIndex = 40;
            // 
            // labelWellH
            // 
            this.labelWellH.AutoSize = true;
            this.labelWellH.Location = new System.Drawing.Point(15, 302);
            this.labelWellH.Name = "labelWellH";
            this.labelWellH.Size = new System.Drawing.Size(20, 17);
            this.labelWellH.TabIndex = 41;
            this.labelWellH.Text = "H";
            // 
            // textLEDH
            // 
            this.textLEDH.Location = new System.Drawing.Point(50, 299);
            this.textLEDH.Name = "textLEDH";
            this.textLEDH.Size = new System.Drawing.Size(80, 22);
            this.textLEDH.TabIndex = 42;
            this.textLEDH.Leave += new System.EventHandler(this.textLEDH_Leave);
            // 
            // checkLEDH
            // 
            this.checkLEDH.AutoSize = true;
            this.checkLEDH.Location = new System.Drawing.Point(150, 301);
            this.checkLEDH.Name = "checkLEDH";
            this.checkLEDH.Size = new System.Drawing.Size(20, 21);
            this.checkLEDH.TabIndex = 43;
            this.checkLEDH.Text = "";
            this.checkLEDH.Click += new System.EventHandler(this.checkLEDH_Click);
            // 
            // textLowH
            // 
            this.textLowH.Location = new System.Drawing.Point(185, 299);
            this.textLowH.Name = "textLowH";
            this.textLowH.ReadOnly = true;
            this.textLowH.Size = new System.Drawing.Size(100, 22);
            this.textLowH.TabIndex = 44;
            // 
            // textHighH
            // 
            this.textHighH.Location = new System.Drawing.Point(300, 299);
            this.textHighH.Name = "textHighH";
            this.textHighH.ReadOnly = true;
            this.textHighH.Size = new System.Drawing.Size(100, 22);
            this.textHighH.TabIndex = 45;
            // 
            // LedTabStressTesterCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelAnalyte);
            this.Controls.Add(this.comboAnalyte);
            this.Controls.Add(this.buttonAllOff);
            this.Controls.Add(this.buttonRead);
            this.Controls.Add(this.checkContinuous);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.labelWellA);
            this.Controls.Add(this.textLEDA);
            this.Controls.Add(this.checkLEDA);
            this.Controls.Add(this.textLowA);
            this.Controls.Add(this.textHighA);
            this.Controls.Add(this.labelWellB);
            this.Controls.Add(this.textLEDB);
            this.Controls.Add(this.checkLEDB);
            this.Controls.Add(this.textLowB);
            this.Controls.Add(this.textHighB);
            this.Controls.Add(this.labelWellC);
            this.Controls.Add(this.textLEDC);
            this.Controls.Add(this.checkLEDC);
            this.Controls.Add(this.textLowC);
            this.Controls.Add(this.textHighC);
            this.Controls.Add(this.labelWellD);
            this.Controls.Add(this.textLEDD);
            this.Controls.Add(this.checkLEDD);
            this.Controls.Add(this.textLowD);
            this.Controls.Add(this.textHighD);
            this.Controls.Add(this.labelWellE);
            this.Controls.Add(this.textLEDE);
            this.Controls.Add(this.checkLEDE);
            this.Controls.Add(this.textLowE);
            this.Controls.Add(this.textHighE);
            this.Controls.Add(this.labelWellF);
            this.Controls.Add(this.textLEDF);
            this.Controls.Add(this.checkLEDF);
            this.Controls.Add(this.textLowF);
            this.Controls.Add(this.textHighF);
            this.Controls.Add(this.labelWellG);
            this.Controls.Add(this.textLEDG);
            this.Controls.Add(this.checkLEDG);
            this.Controls.Add(this.textLowG);
            this.Controls.Add(this.textHighG);
            this.Controls.Add(this.labelWellH);
            this.Controls.Add(this.textLEDH);
            this.Controls.Add(this.checkLEDH);
            this.Controls.Add(this.textLowH);
            this.Controls.Add(this.textHighH);
            this.Name = "LedTabStressTesterCtrl";
            this.Size = new System.Drawing.Size(586, 576);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelAnalyte;
        private System.Windows.Forms.ComboBox comboAnalyte;
        private System.Windows.Forms.Button buttonAllOff;
        private System.Windows.Forms.Button buttonRead;
        private System.Windows.Forms.CheckBox checkContinuous;
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Label labelWellA;
        private System.Windows.Forms.TextBox textLEDA;
        private System.Windows.Forms.CheckBox checkLEDA;
        private System.Windows.Forms.TextBox textLowA;
        private System.Windows.Forms.TextBox textHighA;
        private System.Windows.Forms.Label labelWellB;
        private System.Windows.Forms.TextBox textLEDB;
        private System.Windows.Forms.CheckBox checkLEDB;
        private System.Windows.Forms.TextBox textLowB;
        private System.Windows.Forms.TextBox textHighB;
        private System.Windows.Forms.Label labelWellC;
        private System.Windows.Forms.TextBox textLEDC;
        private System.Windows.Forms.CheckBox checkLEDC;
        private System.Windows.Forms.TextBox textLowC;
        private System.Windows.Forms.TextBox textHighC;
        private System.Windows.Forms.Label labelWellD;
        private System.Windows.Forms.TextBox textLEDD;
        private System.Windows.Forms.CheckBox checkLEDD;
        private System.Windows.Forms.TextBox textLowD;
        private System.Windows.Forms.TextBox textHighD;
        private System.Windows.Forms.Label labelWellE;
        private System.Windows.Forms.TextBox textLEDE;
        private System.Windows.Forms.CheckBox checkLEDE;
        private System.Windows.Forms.TextBox textLowE;
        private System.Windows.Forms.TextBox textHighE;
        private System.Windows.Forms.Label labelWellF;
        private System.Windows.Forms.TextBox textLEDF;
        private System.Windows.Forms.CheckBox checkLEDF;
        private System.Windows.Forms.TextBox textLowF;
        private System.Windows.Forms.TextBox textHighF;
        private System.Windows.Forms.Label labelWellG;
        private System.Windows.Forms.TextBox textLEDG;
        private System.Windows.Forms.CheckBox checkLEDG;
        private System.Windows.Forms.TextBox textLowG;
        private System.Windows.Forms.TextBox textHighG;
        private System.Windows.Forms.Label labelWellH;
        private System.Windows.Forms.TextBox textLEDH;
        private System.Windows.Forms.CheckBox checkLEDH;
        private System.Windows.Forms.TextBox textLowH;
        private System.Windows.Forms.TextBox textHighH;
    }
}
