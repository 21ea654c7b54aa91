namespace TorviNia
{
    partial class MeasureTabCtrl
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
            this.listBoxCommands = new System.Windows.Forms.ListBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonModify = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.progressCurrentAction = new System.Windows.Forms.ProgressBar();
            this.textCurrentAction = new System.Windows.Forms.TextBox();
            this.buttonO2Settings = new System.Windows.Forms.Button();
            this.buttonPHSettings = new System.Windows.Forms.Button();
            this.buttonCO2Settings = new System.Windows.Forms.Button();
            this.buttonStart = new System.Windows.Forms.Button();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.textProgress = new System.Windows.Forms.TextBox();
            this.buttonBackground = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupCO2Calib = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textNumCO2Valid = new System.Windows.Forms.TextBox();
            this.lightCO2CalibStatus = new System.Windows.Forms.Button();
            this.groupPHCalib = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textNumPHValid = new System.Windows.Forms.TextBox();
            this.lightPHCalibStatus = new System.Windows.Forms.Button();
            this.groupO2Calib = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textNumO2Valid = new System.Windows.Forms.TextBox();
            this.lightO2CalibStatus = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textNumRates = new System.Windows.Forms.TextBox();
            this.textNumTicks = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonSaveProtocol = new System.Windows.Forms.Button();
            this.buttonLoadProtocol = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textDwellTime = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textAtmPressure = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.buttonSettings = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonViewData = new System.Windows.Forms.Button();
            this.buttonClearP = new System.Windows.Forms.Button();
            this.textAssayName = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.textFileName = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.EquilibrationSettings = new System.Windows.Forms.Button();
            this.PreCalibrationSettings = new System.Windows.Forms.Button();
            this.UseAKOS = new System.Windows.Forms.RadioButton();
            this.UseLEAP = new System.Windows.Forms.RadioButton();
            this.O2Method = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupCO2Calib.SuspendLayout();
            this.groupPHCalib.SuspendLayout();
            this.groupO2Calib.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxCommands
            // 
            this.listBoxCommands.FormattingEnabled = true;
            this.listBoxCommands.ItemHeight = 16;
            this.listBoxCommands.Location = new System.Drawing.Point(3, 111);
            this.listBoxCommands.Name = "listBoxCommands";
            this.listBoxCommands.Size = new System.Drawing.Size(268, 292);
            this.listBoxCommands.TabIndex = 0;
            this.listBoxCommands.SelectedIndexChanged += new System.EventHandler(this.listBoxCommands_SelectedIndexChanged);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(145, 412);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(125, 32);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Insert Instruction...";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Enabled = false;
            this.buttonClear.Location = new System.Drawing.Point(2, 450);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(65, 32);
            this.buttonClear.TabIndex = 2;
            this.buttonClear.Text = "Default";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(73, 412);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(66, 32);
            this.buttonDelete.TabIndex = 3;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonModify
            // 
            this.buttonModify.Location = new System.Drawing.Point(1, 412);
            this.buttonModify.Name = "buttonModify";
            this.buttonModify.Size = new System.Drawing.Size(66, 32);
            this.buttonModify.TabIndex = 4;
            this.buttonModify.Text = "Modify...";
            this.buttonModify.UseVisualStyleBackColor = true;
            this.buttonModify.Click += new System.EventHandler(this.buttonModify_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 85);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "Current Cmd:";
            // 
            // progressCurrentAction
            // 
            this.progressCurrentAction.Location = new System.Drawing.Point(106, 88);
            this.progressCurrentAction.Name = "progressCurrentAction";
            this.progressCurrentAction.Size = new System.Drawing.Size(165, 16);
            this.progressCurrentAction.TabIndex = 6;
            // 
            // textCurrentAction
            // 
            this.textCurrentAction.BackColor = System.Drawing.SystemColors.Window;
            this.textCurrentAction.Location = new System.Drawing.Point(4, 57);
            this.textCurrentAction.Name = "textCurrentAction";
            this.textCurrentAction.ReadOnly = true;
            this.textCurrentAction.Size = new System.Drawing.Size(268, 22);
            this.textCurrentAction.TabIndex = 9;
            this.textCurrentAction.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // buttonO2Settings
            // 
            this.buttonO2Settings.Enabled = false;
            this.buttonO2Settings.Location = new System.Drawing.Point(278, 7);
            this.buttonO2Settings.Name = "buttonO2Settings";
            this.buttonO2Settings.Size = new System.Drawing.Size(103, 47);
            this.buttonO2Settings.TabIndex = 10;
            this.buttonO2Settings.Text = "O2 Settings...";
            this.buttonO2Settings.UseVisualStyleBackColor = true;
            this.buttonO2Settings.Click += new System.EventHandler(this.buttonO2Settings_Click);
            // 
            // buttonPHSettings
            // 
            this.buttonPHSettings.Enabled = false;
            this.buttonPHSettings.Location = new System.Drawing.Point(385, 7);
            this.buttonPHSettings.Name = "buttonPHSettings";
            this.buttonPHSettings.Size = new System.Drawing.Size(103, 47);
            this.buttonPHSettings.TabIndex = 11;
            this.buttonPHSettings.Text = "pH Settings...";
            this.buttonPHSettings.UseVisualStyleBackColor = true;
            this.buttonPHSettings.Click += new System.EventHandler(this.buttonPHSettings_Click);
            // 
            // buttonCO2Settings
            // 
            this.buttonCO2Settings.Location = new System.Drawing.Point(492, 7);
            this.buttonCO2Settings.Name = "buttonCO2Settings";
            this.buttonCO2Settings.Size = new System.Drawing.Size(103, 47);
            this.buttonCO2Settings.TabIndex = 12;
            this.buttonCO2Settings.Text = "CO2 Settings...";
            this.buttonCO2Settings.UseVisualStyleBackColor = true;
            this.buttonCO2Settings.Visible = false;
            this.buttonCO2Settings.Click += new System.EventHandler(this.buttonCO2Settings_Click);
            // 
            // buttonStart
            // 
            this.buttonStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.buttonStart.Location = new System.Drawing.Point(278, 489);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(96, 70);
            this.buttonStart.TabIndex = 13;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseVisualStyleBackColor = false;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonAbort
            // 
            this.buttonAbort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.buttonAbort.Location = new System.Drawing.Point(278, 489);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(96, 70);
            this.buttonAbort.TabIndex = 14;
            this.buttonAbort.Text = "Abort";
            this.buttonAbort.UseVisualStyleBackColor = false;
            this.buttonAbort.Visible = false;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(385, 450);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(82, 33);
            this.buttonExport.TabIndex = 15;
            this.buttonExport.Text = "Save...";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // textProgress
            // 
            this.textProgress.BackColor = System.Drawing.SystemColors.Window;
            this.textProgress.Location = new System.Drawing.Point(107, 84);
            this.textProgress.Name = "textProgress";
            this.textProgress.ReadOnly = true;
            this.textProgress.Size = new System.Drawing.Size(165, 22);
            this.textProgress.TabIndex = 16;
            this.textProgress.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textProgress.Visible = false;
            // 
            // buttonBackground
            // 
            this.buttonBackground.Location = new System.Drawing.Point(598, 7);
            this.buttonBackground.Name = "buttonBackground";
            this.buttonBackground.Size = new System.Drawing.Size(107, 47);
            this.buttonBackground.TabIndex = 17;
            this.buttonBackground.Text = "Background Correction...";
            this.buttonBackground.UseVisualStyleBackColor = true;
            this.buttonBackground.Click += new System.EventHandler(this.buttonBackground_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.groupCO2Calib);
            this.groupBox1.Controls.Add(this.groupPHCalib);
            this.groupBox1.Controls.Add(this.groupO2Calib);
            this.groupBox1.Location = new System.Drawing.Point(278, 224);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(432, 130);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Current Calibration";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(279, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(127, 68);
            this.label5.TabIndex = 3;
            this.label5.Text = "For more info on calibration go to Calibration Tab";
            // 
            // groupCO2Calib
            // 
            this.groupCO2Calib.Controls.Add(this.label4);
            this.groupCO2Calib.Controls.Add(this.textNumCO2Valid);
            this.groupCO2Calib.Controls.Add(this.lightCO2CalibStatus);
            this.groupCO2Calib.Location = new System.Drawing.Point(188, 21);
            this.groupCO2Calib.Name = "groupCO2Calib";
            this.groupCO2Calib.Size = new System.Drawing.Size(85, 95);
            this.groupCO2Calib.TabIndex = 2;
            this.groupCO2Calib.TabStop = false;
            this.groupCO2Calib.Text = "CO2";
            this.groupCO2Calib.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 16);
            this.label4.TabIndex = 19;
            this.label4.Text = "Num Valid:";
            // 
            // textNumCO2Valid
            // 
            this.textNumCO2Valid.BackColor = System.Drawing.SystemColors.Window;
            this.textNumCO2Valid.Location = new System.Drawing.Point(6, 67);
            this.textNumCO2Valid.Name = "textNumCO2Valid";
            this.textNumCO2Valid.ReadOnly = true;
            this.textNumCO2Valid.Size = new System.Drawing.Size(73, 22);
            this.textNumCO2Valid.TabIndex = 10;
            // 
            // lightCO2CalibStatus
            // 
            this.lightCO2CalibStatus.BackColor = System.Drawing.Color.Lime;
            this.lightCO2CalibStatus.Enabled = false;
            this.lightCO2CalibStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightCO2CalibStatus.Location = new System.Drawing.Point(28, 21);
            this.lightCO2CalibStatus.Name = "lightCO2CalibStatus";
            this.lightCO2CalibStatus.Size = new System.Drawing.Size(28, 22);
            this.lightCO2CalibStatus.TabIndex = 9;
            this.lightCO2CalibStatus.TabStop = false;
            this.lightCO2CalibStatus.UseVisualStyleBackColor = false;
            // 
            // groupPHCalib
            // 
            this.groupPHCalib.Controls.Add(this.label3);
            this.groupPHCalib.Controls.Add(this.textNumPHValid);
            this.groupPHCalib.Controls.Add(this.lightPHCalibStatus);
            this.groupPHCalib.Location = new System.Drawing.Point(97, 21);
            this.groupPHCalib.Name = "groupPHCalib";
            this.groupPHCalib.Size = new System.Drawing.Size(85, 95);
            this.groupPHCalib.TabIndex = 1;
            this.groupPHCalib.TabStop = false;
            this.groupPHCalib.Text = "pH";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 16);
            this.label3.TabIndex = 19;
            this.label3.Text = "Num Valid:";
            // 
            // textNumPHValid
            // 
            this.textNumPHValid.BackColor = System.Drawing.SystemColors.Window;
            this.textNumPHValid.Location = new System.Drawing.Point(6, 67);
            this.textNumPHValid.Name = "textNumPHValid";
            this.textNumPHValid.ReadOnly = true;
            this.textNumPHValid.Size = new System.Drawing.Size(73, 22);
            this.textNumPHValid.TabIndex = 10;
            // 
            // lightPHCalibStatus
            // 
            this.lightPHCalibStatus.BackColor = System.Drawing.Color.Lime;
            this.lightPHCalibStatus.Enabled = false;
            this.lightPHCalibStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightPHCalibStatus.Location = new System.Drawing.Point(28, 21);
            this.lightPHCalibStatus.Name = "lightPHCalibStatus";
            this.lightPHCalibStatus.Size = new System.Drawing.Size(28, 22);
            this.lightPHCalibStatus.TabIndex = 9;
            this.lightPHCalibStatus.TabStop = false;
            this.lightPHCalibStatus.UseVisualStyleBackColor = false;
            // 
            // groupO2Calib
            // 
            this.groupO2Calib.Controls.Add(this.label2);
            this.groupO2Calib.Controls.Add(this.textNumO2Valid);
            this.groupO2Calib.Controls.Add(this.lightO2CalibStatus);
            this.groupO2Calib.Location = new System.Drawing.Point(6, 21);
            this.groupO2Calib.Name = "groupO2Calib";
            this.groupO2Calib.Size = new System.Drawing.Size(85, 95);
            this.groupO2Calib.TabIndex = 0;
            this.groupO2Calib.TabStop = false;
            this.groupO2Calib.Text = "O2";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 16);
            this.label2.TabIndex = 19;
            this.label2.Text = "Num Valid:";
            // 
            // textNumO2Valid
            // 
            this.textNumO2Valid.BackColor = System.Drawing.SystemColors.Window;
            this.textNumO2Valid.Location = new System.Drawing.Point(6, 67);
            this.textNumO2Valid.Name = "textNumO2Valid";
            this.textNumO2Valid.ReadOnly = true;
            this.textNumO2Valid.Size = new System.Drawing.Size(73, 22);
            this.textNumO2Valid.TabIndex = 10;
            // 
            // lightO2CalibStatus
            // 
            this.lightO2CalibStatus.BackColor = System.Drawing.Color.Lime;
            this.lightO2CalibStatus.Enabled = false;
            this.lightO2CalibStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightO2CalibStatus.Location = new System.Drawing.Point(28, 21);
            this.lightO2CalibStatus.Name = "lightO2CalibStatus";
            this.lightO2CalibStatus.Size = new System.Drawing.Size(28, 22);
            this.lightO2CalibStatus.TabIndex = 9;
            this.lightO2CalibStatus.TabStop = false;
            this.lightO2CalibStatus.UseVisualStyleBackColor = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textNumRates);
            this.groupBox2.Controls.Add(this.textNumTicks);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Location = new System.Drawing.Point(276, 360);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(191, 84);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Current Results";
            // 
            // textNumRates
            // 
            this.textNumRates.BackColor = System.Drawing.SystemColors.Window;
            this.textNumRates.Location = new System.Drawing.Point(101, 52);
            this.textNumRates.Name = "textNumRates";
            this.textNumRates.ReadOnly = true;
            this.textNumRates.Size = new System.Drawing.Size(74, 22);
            this.textNumRates.TabIndex = 3;
            this.textNumRates.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textNumTicks
            // 
            this.textNumTicks.BackColor = System.Drawing.SystemColors.Window;
            this.textNumTicks.Location = new System.Drawing.Point(101, 25);
            this.textNumTicks.Name = "textNumTicks";
            this.textNumTicks.ReadOnly = true;
            this.textNumTicks.Size = new System.Drawing.Size(74, 22);
            this.textNumTicks.TabIndex = 2;
            this.textNumTicks.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 55);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(78, 16);
            this.label7.TabIndex = 1;
            this.label7.Text = "Num Rates:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 28);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(75, 16);
            this.label6.TabIndex = 0;
            this.label6.Text = "Num Ticks:";
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(278, 450);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(96, 33);
            this.buttonImport.TabIndex = 15;
            this.buttonImport.Text = "Import...";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonSaveProtocol
            // 
            this.buttonSaveProtocol.Location = new System.Drawing.Point(145, 451);
            this.buttonSaveProtocol.Name = "buttonSaveProtocol";
            this.buttonSaveProtocol.Size = new System.Drawing.Size(125, 32);
            this.buttonSaveProtocol.TabIndex = 20;
            this.buttonSaveProtocol.Text = "Save Protocol...";
            this.buttonSaveProtocol.UseVisualStyleBackColor = true;
            this.buttonSaveProtocol.Visible = false;
            this.buttonSaveProtocol.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonLoadProtocol
            // 
            this.buttonLoadProtocol.Location = new System.Drawing.Point(145, 450);
            this.buttonLoadProtocol.Name = "buttonLoadProtocol";
            this.buttonLoadProtocol.Size = new System.Drawing.Size(125, 32);
            this.buttonLoadProtocol.TabIndex = 21;
            this.buttonLoadProtocol.Text = "Load Protocol...";
            this.buttonLoadProtocol.UseVisualStyleBackColor = true;
            this.buttonLoadProtocol.Visible = false;
            this.buttonLoadProtocol.Click += new System.EventHandler(this.buttonLoadProtocol_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.textDwellTime);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.textAtmPressure);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Location = new System.Drawing.Point(278, 154);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(431, 64);
            this.groupBox3.TabIndex = 22;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "General Settings";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(380, 28);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(26, 16);
            this.label10.TabIndex = 7;
            this.label10.Text = "ms";
            this.label10.Visible = false;
            // 
            // textDwellTime
            // 
            this.textDwellTime.BackColor = System.Drawing.SystemColors.Window;
            this.textDwellTime.Location = new System.Drawing.Point(303, 25);
            this.textDwellTime.Name = "textDwellTime";
            this.textDwellTime.ReadOnly = true;
            this.textDwellTime.Size = new System.Drawing.Size(71, 22);
            this.textDwellTime.TabIndex = 6;
            this.textDwellTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textDwellTime.Visible = false;
            this.textDwellTime.TextChanged += new System.EventHandler(this.textDwellTime_TextChanged);
            this.textDwellTime.Leave += new System.EventHandler(this.textDwellTime_Leave);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(211, 28);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 16);
            this.label9.TabIndex = 5;
            this.label9.Text = "Dwell Time:";
            this.label9.Visible = false;
            // 
            // textAtmPressure
            // 
            this.textAtmPressure.BackColor = System.Drawing.SystemColors.Window;
            this.textAtmPressure.Location = new System.Drawing.Point(105, 25);
            this.textAtmPressure.Name = "textAtmPressure";
            this.textAtmPressure.Size = new System.Drawing.Size(71, 22);
            this.textAtmPressure.TabIndex = 4;
            this.textAtmPressure.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textAtmPressure.TextChanged += new System.EventHandler(this.textAtmPressure_TextChanged);
            this.textAtmPressure.Leave += new System.EventHandler(this.textAtmPressure_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(9, 28);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(94, 16);
            this.label8.TabIndex = 3;
            this.label8.Text = "Atm. Pressure:";
            // 
            // buttonSettings
            // 
            this.buttonSettings.Location = new System.Drawing.Point(278, 7);
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.Size = new System.Drawing.Size(191, 42);
            this.buttonSettings.TabIndex = 24;
            this.buttonSettings.Text = "Measurements Settings...";
            this.buttonSettings.UseVisualStyleBackColor = false;
            this.buttonSettings.Visible = false;
            this.buttonSettings.Click += new System.EventHandler(this.buttonSettings_Click);
            // 
            // buttonViewData
            // 
            this.buttonViewData.Location = new System.Drawing.Point(385, 489);
            this.buttonViewData.Name = "buttonViewData";
            this.buttonViewData.Size = new System.Drawing.Size(82, 70);
            this.buttonViewData.TabIndex = 25;
            this.buttonViewData.Text = "View Data...";
            this.buttonViewData.UseVisualStyleBackColor = true;
            this.buttonViewData.Click += new System.EventHandler(this.buttonViewData_Click);
            // 
            // buttonClearP
            // 
            this.buttonClearP.Enabled = false;
            this.buttonClearP.Location = new System.Drawing.Point(74, 450);
            this.buttonClearP.Name = "buttonClearP";
            this.buttonClearP.Size = new System.Drawing.Size(65, 32);
            this.buttonClearP.TabIndex = 26;
            this.buttonClearP.Text = "Clear";
            this.buttonClearP.UseVisualStyleBackColor = true;
            this.buttonClearP.Click += new System.EventHandler(this.buttonClearP_Click);
            // 
            // textAssayName
            // 
            this.textAssayName.BackColor = System.Drawing.SystemColors.Window;
            this.textAssayName.Location = new System.Drawing.Point(107, 7);
            this.textAssayName.Name = "textAssayName";
            this.textAssayName.Size = new System.Drawing.Size(165, 22);
            this.textAssayName.TabIndex = 28;
            this.textAssayName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(4, 8);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(89, 16);
            this.label18.TabIndex = 27;
            this.label18.Text = "Assay Name:";
            // 
            // textFileName
            // 
            this.textFileName.BackColor = System.Drawing.SystemColors.Window;
            this.textFileName.Location = new System.Drawing.Point(107, 32);
            this.textFileName.Name = "textFileName";
            this.textFileName.ReadOnly = true;
            this.textFileName.Size = new System.Drawing.Size(165, 22);
            this.textFileName.TabIndex = 30;
            this.textFileName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(4, 33);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(73, 16);
            this.label19.TabIndex = 29;
            this.label19.Text = "File Name:";
            // 
            // EquilibrationSettings
            // 
            this.EquilibrationSettings.Location = new System.Drawing.Point(278, 55);
            this.EquilibrationSettings.Name = "EquilibrationSettings";
            this.EquilibrationSettings.Size = new System.Drawing.Size(191, 41);
            this.EquilibrationSettings.TabIndex = 25;
            this.EquilibrationSettings.Text = "Equilibration Settings...";
            this.EquilibrationSettings.UseVisualStyleBackColor = false;
            this.EquilibrationSettings.Click += new System.EventHandler(this.EquilibrationSettings_Click);
            // 
            // PreCalibrationSettings
            // 
            this.PreCalibrationSettings.Location = new System.Drawing.Point(278, 102);
            this.PreCalibrationSettings.Name = "PreCalibrationSettings";
            this.PreCalibrationSettings.Size = new System.Drawing.Size(191, 41);
            this.PreCalibrationSettings.TabIndex = 32;
            this.PreCalibrationSettings.Text = "Pre-Calibration Settings...";
            this.PreCalibrationSettings.UseVisualStyleBackColor = false;
            this.PreCalibrationSettings.Click += new System.EventHandler(this.PreCalibrationSettings_Click);
            // 
            // UseAKOS
            // 
            this.UseAKOS.AutoSize = true;
            this.UseAKOS.Location = new System.Drawing.Point(8, 535);
            this.UseAKOS.Name = "UseAKOS";
            this.UseAKOS.Size = new System.Drawing.Size(62, 20);
            this.UseAKOS.TabIndex = 33;
            this.UseAKOS.TabStop = true;
            this.UseAKOS.Text = "AKOS";
            this.UseAKOS.UseVisualStyleBackColor = true;
            this.UseAKOS.CheckedChanged += new System.EventHandler(this.UseAKOS_CheckedChanged);
            // 
            // UseLEAP
            // 
            this.UseLEAP.AutoSize = true;
            this.UseLEAP.Location = new System.Drawing.Point(90, 535);
            this.UseLEAP.Name = "UseLEAP";
            this.UseLEAP.Size = new System.Drawing.Size(60, 20);
            this.UseLEAP.TabIndex = 34;
            this.UseLEAP.TabStop = true;
            this.UseLEAP.Text = "LEAP";
            this.UseLEAP.UseVisualStyleBackColor = true;
            this.UseLEAP.CheckedChanged += new System.EventHandler(this.UseLEAP_CheckedChanged);
            // 
            // O2Method
            // 
            this.O2Method.AutoSize = true;
            this.O2Method.Location = new System.Drawing.Point(4, 503);
            this.O2Method.Name = "O2Method";
            this.O2Method.Size = new System.Drawing.Size(142, 16);
            this.O2Method.TabIndex = 35;
            this.O2Method.Text = "O2 Calculation Method";
            this.O2Method.Visible = false;
            // 
            // MeasureTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.O2Method);
            this.Controls.Add(this.UseLEAP);
            this.Controls.Add(this.UseAKOS);
            this.Controls.Add(this.PreCalibrationSettings);
            this.Controls.Add(this.EquilibrationSettings);
            this.Controls.Add(this.textFileName);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.textAssayName);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.buttonClearP);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonViewData);
            this.Controls.Add(this.buttonSettings);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.buttonLoadProtocol);
            this.Controls.Add(this.buttonSaveProtocol);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonBackground);
            this.Controls.Add(this.textProgress);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.buttonCO2Settings);
            this.Controls.Add(this.buttonPHSettings);
            this.Controls.Add(this.buttonO2Settings);
            this.Controls.Add(this.textCurrentAction);
            this.Controls.Add(this.progressCurrentAction);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonModify);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.listBoxCommands);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "MeasureTabCtrl";
            this.Size = new System.Drawing.Size(771, 578);
            this.groupBox1.ResumeLayout(false);
            this.groupCO2Calib.ResumeLayout(false);
            this.groupCO2Calib.PerformLayout();
            this.groupPHCalib.ResumeLayout(false);
            this.groupPHCalib.PerformLayout();
            this.groupO2Calib.ResumeLayout(false);
            this.groupO2Calib.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox listBoxCommands;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonModify;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressCurrentAction;
        private System.Windows.Forms.TextBox textCurrentAction;
        private System.Windows.Forms.Button buttonO2Settings;
        private System.Windows.Forms.Button buttonPHSettings;
        private System.Windows.Forms.Button buttonCO2Settings;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.TextBox textProgress;
        private System.Windows.Forms.Button buttonBackground;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupO2Calib;
        private System.Windows.Forms.GroupBox groupCO2Calib;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textNumCO2Valid;
        private System.Windows.Forms.Button lightCO2CalibStatus;
        private System.Windows.Forms.GroupBox groupPHCalib;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textNumPHValid;
        private System.Windows.Forms.Button lightPHCalibStatus;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textNumO2Valid;
        private System.Windows.Forms.Button lightO2CalibStatus;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textNumRates;
        private System.Windows.Forms.TextBox textNumTicks;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonSaveProtocol;
        private System.Windows.Forms.Button buttonLoadProtocol;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textDwellTime;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textAtmPressure;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button buttonSettings;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Button buttonViewData;
        private System.Windows.Forms.Button buttonClearP;
        private System.Windows.Forms.TextBox textAssayName;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textFileName;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button EquilibrationSettings;
        private System.Windows.Forms.Button PreCalibrationSettings;
        private System.Windows.Forms.RadioButton UseAKOS;
        private System.Windows.Forms.RadioButton UseLEAP;
        private System.Windows.Forms.Label O2Method;
    }
}
