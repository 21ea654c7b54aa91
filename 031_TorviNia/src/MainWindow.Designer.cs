namespace TorviNia
{
    partial class MainWindow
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.MainLogo = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textVersion = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lightBarcodeStatus = new System.Windows.Forms.Button();
            this.textSimulation = new System.Windows.Forms.TextBox();
            this.lightInstrumentStatus = new System.Windows.Forms.Button();
            this.textBarcodeStatus = new System.Windows.Forms.TextBox();
            this.textInstrumentStatus = new System.Windows.Forms.TextBox();
            this.MainWndTxt2 = new System.Windows.Forms.Label();
            this.MainWndText1 = new System.Windows.Forms.Label();
            this.lightCoverStatus1 = new System.Windows.Forms.Button();
            this.lightCoverStatus2 = new System.Windows.Forms.Button();
            this.lightDoorStatus = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.groupMotorStatus = new System.Windows.Forms.GroupBox();
            this.ButtonMotorStatus = new System.Windows.Forms.Button();
            this.MainWndTxt16 = new System.Windows.Forms.Label();
            this.lightZAgitating = new System.Windows.Forms.Button();
            this.lightZInterlock = new System.Windows.Forms.Button();
            this.lightZStalled = new System.Windows.Forms.Button();
            this.lightZError = new System.Windows.Forms.Button();
            this.lightZVPos = new System.Windows.Forms.Button();
            this.lightZBusy = new System.Windows.Forms.Button();
            this.lightZHome = new System.Windows.Forms.Button();
            this.lightZStopped = new System.Windows.Forms.Button();
            this.lightXInterlock = new System.Windows.Forms.Button();
            this.lightXStalled = new System.Windows.Forms.Button();
            this.lightXError = new System.Windows.Forms.Button();
            this.lightXVPos = new System.Windows.Forms.Button();
            this.lightXBusy = new System.Windows.Forms.Button();
            this.lightXHome = new System.Windows.Forms.Button();
            this.lightXStopped = new System.Windows.Forms.Button();
            this.lightZMoving = new System.Windows.Forms.Button();
            this.lightXMoving = new System.Windows.Forms.Button();
            this.MainWndTxt15 = new System.Windows.Forms.Label();
            this.MainWndTxt14 = new System.Windows.Forms.Label();
            this.MainWndTxt13 = new System.Windows.Forms.Label();
            this.MainWndTxt12 = new System.Windows.Forms.Label();
            this.MainWndTxt11 = new System.Windows.Forms.Label();
            this.MainWndTxt10 = new System.Windows.Forms.Label();
            this.MainWndTxt9 = new System.Windows.Forms.Label();
            this.MainWndTxt8 = new System.Windows.Forms.Label();
            this.MainWndTxt7 = new System.Windows.Forms.Label();
            this.MainWndTxt6 = new System.Windows.Forms.Label();
            this.MainWndTxt5 = new System.Windows.Forms.Label();
            this.textZPos = new System.Windows.Forms.TextBox();
            this.textXPos = new System.Windows.Forms.TextBox();
            this.groupTemperatureStatus = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lightPlenumWarning = new System.Windows.Forms.Button();
            this.lightTrayStatus = new System.Windows.Forms.Button();
            this.lightEnvWarning = new System.Windows.Forms.Button();
            this.MainWndTxt20 = new System.Windows.Forms.Label();
            this.MainWndTxt19 = new System.Windows.Forms.Label();
            this.MainWndTxt18 = new System.Windows.Forms.Label();
            this.textTrayTemp = new System.Windows.Forms.TextBox();
            this.MainWndTxt17 = new System.Windows.Forms.Label();
            this.textEnvTemp = new System.Windows.Forms.TextBox();
            this.MainTab = new System.Windows.Forms.TabControl();
            this.GeneralInfoTab = new System.Windows.Forms.TabPage();
            this.generalInfoTabCtrl = new GeneralInfoTabCtrl();
            this.MotorPositionsTab = new System.Windows.Forms.TabPage();
            this.motorTabStressTesterCtrl = new MotorTabStressTesterCtrl();
            this.motorTabCtrl = new MotorTabCtrl();
            this.LEDTab = new System.Windows.Forms.TabPage();
            this.ledTabStressTesterCtrl = new LedTabStressTesterCtrl();
            this.ledTabCtrl = new LEDTabCtrl();
            this.TemperatureTab = new System.Windows.Forms.TabPage();
            this.temperatureTabCtrl = new TemperatureTabCtrl();
            this.LCDTab = new System.Windows.Forms.TabPage();
            this.lcdTabCtrl = new LCDTabCtrl();
            this.InjectionTab = new System.Windows.Forms.TabPage();
            this.injectionTabCtrl = new InjectionTabCtrl();
            this.GripperTab = new System.Windows.Forms.TabPage();
            this.gripperTabCtrl = new GripperTabCtrl();
            this.VoltageTab = new System.Windows.Forms.TabPage();
            this.voltageTabCtrl = new VoltageTabCtrl();
            this.LoaderTab = new System.Windows.Forms.TabPage();
            this.loaderTabCtrl = new LoaderTabCtrl();
            this.CalibrationTab = new System.Windows.Forms.TabPage();
            this.calibrationTabStressTesterCtrl1 = new CalibrationTabStressTesterCtrl();
            this.calibrationTabCtrl = new CalibrationTabCtrl();
            this.BarcodeTab = new System.Windows.Forms.TabPage();
            this.barcodeTabCtrl = new BarcodeTabCtrl();
            this.MeasureTab = new System.Windows.Forms.TabPage();
            this.measureTabCtrl = new MeasureTabCtrl();
            this.TestTab = new System.Windows.Forms.TabPage();
            this.testTabCtrl1 = new TestTabCtrl();
            this.PHGainTab = new System.Windows.Forms.TabPage();
            this.phGainTestTabCtrl = new PHGainTestTabCtrl();
            this.PlateCartridgeUsageTab = new System.Windows.Forms.TabPage();
            this.plateCartridgeUsageCtrl1 = new PlateCartridgeUsageCtrl();
            this.AuditLogTab = new System.Windows.Forms.TabPage();
            this.auditLogTabCtrl = new AuditLogTabCtrl();
            this.textMonitoringOFF = new System.Windows.Forms.TextBox();
            this.textBusyMessage = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lightGripper2 = new System.Windows.Forms.Button();
            this.lightGripper1 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.LightCartridge = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.MainLogo)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupMotorStatus.SuspendLayout();
            this.groupTemperatureStatus.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.MainTab.SuspendLayout();
            this.GeneralInfoTab.SuspendLayout();
            this.MotorPositionsTab.SuspendLayout();
            this.LEDTab.SuspendLayout();
            this.TemperatureTab.SuspendLayout();
            this.LCDTab.SuspendLayout();
            this.InjectionTab.SuspendLayout();
            this.GripperTab.SuspendLayout();
            this.VoltageTab.SuspendLayout();
            this.LoaderTab.SuspendLayout();
            this.CalibrationTab.SuspendLayout();
            this.BarcodeTab.SuspendLayout();
            this.MeasureTab.SuspendLayout();
            this.TestTab.SuspendLayout();
            this.PHGainTab.SuspendLayout();
            this.PlateCartridgeUsageTab.SuspendLayout();
            this.AuditLogTab.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainLogo
            // 
            this.MainLogo.Image = ((System.Drawing.Image)(resources.GetObject("MainLogo.Image")));
            this.MainLogo.Location = new System.Drawing.Point(17, 11);
            this.MainLogo.Margin = new System.Windows.Forms.Padding(4);
            this.MainLogo.Name = "MainLogo";
            this.MainLogo.Size = new System.Drawing.Size(212, 52);
            this.MainLogo.TabIndex = 1;
            this.MainLogo.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.textVersion);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lightBarcodeStatus);
            this.panel1.Controls.Add(this.textSimulation);
            this.panel1.Controls.Add(this.lightInstrumentStatus);
            this.panel1.Controls.Add(this.textBarcodeStatus);
            this.panel1.Controls.Add(this.textInstrumentStatus);
            this.panel1.Controls.Add(this.MainWndTxt2);
            this.panel1.Controls.Add(this.MainWndText1);
            this.panel1.Location = new System.Drawing.Point(232, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(610, 68);
            this.panel1.TabIndex = 3;
            // 
            // textVersion
            // 
            this.textVersion.BackColor = System.Drawing.SystemColors.Window;
            this.textVersion.Location = new System.Drawing.Point(446, 8);
            this.textVersion.Name = "textVersion";
            this.textVersion.ReadOnly = true;
            this.textVersion.Size = new System.Drawing.Size(142, 22);
            this.textVersion.TabIndex = 16;
            this.textVersion.TabStop = false;
            this.textVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(383, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 16);
            this.label1.TabIndex = 15;
            this.label1.Text = "Version:";
            // 
            // lightBarcodeStatus
            // 
            this.lightBarcodeStatus.BackColor = System.Drawing.Color.Lime;
            this.lightBarcodeStatus.Enabled = false;
            this.lightBarcodeStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightBarcodeStatus.Location = new System.Drawing.Point(286, 39);
            this.lightBarcodeStatus.Name = "lightBarcodeStatus";
            this.lightBarcodeStatus.Size = new System.Drawing.Size(28, 22);
            this.lightBarcodeStatus.TabIndex = 8;
            this.lightBarcodeStatus.TabStop = false;
            this.lightBarcodeStatus.UseVisualStyleBackColor = false;
            // 
            // textSimulation
            // 
            this.textSimulation.BackColor = System.Drawing.SystemColors.Window;
            this.textSimulation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.textSimulation.Location = new System.Drawing.Point(386, 36);
            this.textSimulation.Name = "textSimulation";
            this.textSimulation.ReadOnly = true;
            this.textSimulation.Size = new System.Drawing.Size(202, 22);
            this.textSimulation.TabIndex = 14;
            this.textSimulation.TabStop = false;
            this.textSimulation.Text = "SIMULATION";
            this.textSimulation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textSimulation.Visible = false;
            // 
            // lightInstrumentStatus
            // 
            this.lightInstrumentStatus.BackColor = System.Drawing.Color.Red;
            this.lightInstrumentStatus.Enabled = false;
            this.lightInstrumentStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightInstrumentStatus.Location = new System.Drawing.Point(286, 8);
            this.lightInstrumentStatus.Name = "lightInstrumentStatus";
            this.lightInstrumentStatus.Size = new System.Drawing.Size(28, 22);
            this.lightInstrumentStatus.TabIndex = 7;
            this.lightInstrumentStatus.TabStop = false;
            this.lightInstrumentStatus.UseVisualStyleBackColor = false;
            // 
            // textBarcodeStatus
            // 
            this.textBarcodeStatus.BackColor = System.Drawing.SystemColors.Window;
            this.textBarcodeStatus.Location = new System.Drawing.Point(138, 39);
            this.textBarcodeStatus.Name = "textBarcodeStatus";
            this.textBarcodeStatus.ReadOnly = true;
            this.textBarcodeStatus.Size = new System.Drawing.Size(142, 22);
            this.textBarcodeStatus.TabIndex = 3;
            this.textBarcodeStatus.TabStop = false;
            this.textBarcodeStatus.Text = "Not Connected";
            this.textBarcodeStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textInstrumentStatus
            // 
            this.textInstrumentStatus.BackColor = System.Drawing.SystemColors.Window;
            this.textInstrumentStatus.Location = new System.Drawing.Point(138, 8);
            this.textInstrumentStatus.Name = "textInstrumentStatus";
            this.textInstrumentStatus.ReadOnly = true;
            this.textInstrumentStatus.Size = new System.Drawing.Size(142, 22);
            this.textInstrumentStatus.TabIndex = 2;
            this.textInstrumentStatus.TabStop = false;
            this.textInstrumentStatus.Text = "Connected (COMM 10)";
            this.textInstrumentStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MainWndTxt2
            // 
            this.MainWndTxt2.AutoSize = true;
            this.MainWndTxt2.Location = new System.Drawing.Point(14, 42);
            this.MainWndTxt2.Name = "MainWndTxt2";
            this.MainWndTxt2.Size = new System.Drawing.Size(103, 16);
            this.MainWndTxt2.TabIndex = 1;
            this.MainWndTxt2.Text = "Barcode Status:";
            // 
            // MainWndText1
            // 
            this.MainWndText1.AutoSize = true;
            this.MainWndText1.Location = new System.Drawing.Point(14, 11);
            this.MainWndText1.Name = "MainWndText1";
            this.MainWndText1.Size = new System.Drawing.Size(111, 16);
            this.MainWndText1.TabIndex = 0;
            this.MainWndText1.Text = "Instrument Status:";
            // 
            // lightCoverStatus1
            // 
            this.lightCoverStatus1.BackColor = System.Drawing.Color.DarkGray;
            this.lightCoverStatus1.Enabled = false;
            this.lightCoverStatus1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightCoverStatus1.Location = new System.Drawing.Point(22, 17);
            this.lightCoverStatus1.Name = "lightCoverStatus1";
            this.lightCoverStatus1.Size = new System.Drawing.Size(28, 22);
            this.lightCoverStatus1.TabIndex = 13;
            this.lightCoverStatus1.UseVisualStyleBackColor = false;
            // 
            // lightCoverStatus2
            // 
            this.lightCoverStatus2.BackColor = System.Drawing.Color.DarkGray;
            this.lightCoverStatus2.Enabled = false;
            this.lightCoverStatus2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightCoverStatus2.Location = new System.Drawing.Point(71, 17);
            this.lightCoverStatus2.Name = "lightCoverStatus2";
            this.lightCoverStatus2.Size = new System.Drawing.Size(28, 22);
            this.lightCoverStatus2.TabIndex = 12;
            this.lightCoverStatus2.UseVisualStyleBackColor = false;
            // 
            // lightDoorStatus
            // 
            this.lightDoorStatus.BackColor = System.Drawing.Color.DarkGray;
            this.lightDoorStatus.Enabled = false;
            this.lightDoorStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightDoorStatus.Location = new System.Drawing.Point(53, 17);
            this.lightDoorStatus.Name = "lightDoorStatus";
            this.lightDoorStatus.Size = new System.Drawing.Size(28, 22);
            this.lightDoorStatus.TabIndex = 10;
            this.lightDoorStatus.TabStop = false;
            this.lightDoorStatus.UseVisualStyleBackColor = false;
            // 
            // buttonExit
            // 
            this.buttonExit.Location = new System.Drawing.Point(1041, 653);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(75, 47);
            this.buttonExit.TabIndex = 5;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(960, 653);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(77, 47);
            this.buttonApply.TabIndex = 4;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // groupMotorStatus
            // 
            this.groupMotorStatus.Controls.Add(this.ButtonMotorStatus);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt16);
            this.groupMotorStatus.Controls.Add(this.lightZAgitating);
            this.groupMotorStatus.Controls.Add(this.lightZInterlock);
            this.groupMotorStatus.Controls.Add(this.lightZStalled);
            this.groupMotorStatus.Controls.Add(this.lightZError);
            this.groupMotorStatus.Controls.Add(this.lightZVPos);
            this.groupMotorStatus.Controls.Add(this.lightZBusy);
            this.groupMotorStatus.Controls.Add(this.lightZHome);
            this.groupMotorStatus.Controls.Add(this.lightZStopped);
            this.groupMotorStatus.Controls.Add(this.lightXInterlock);
            this.groupMotorStatus.Controls.Add(this.lightXStalled);
            this.groupMotorStatus.Controls.Add(this.lightXError);
            this.groupMotorStatus.Controls.Add(this.lightXVPos);
            this.groupMotorStatus.Controls.Add(this.lightXBusy);
            this.groupMotorStatus.Controls.Add(this.lightXHome);
            this.groupMotorStatus.Controls.Add(this.lightXStopped);
            this.groupMotorStatus.Controls.Add(this.lightZMoving);
            this.groupMotorStatus.Controls.Add(this.lightXMoving);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt15);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt14);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt13);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt12);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt11);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt10);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt9);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt8);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt7);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt6);
            this.groupMotorStatus.Controls.Add(this.MainWndTxt5);
            this.groupMotorStatus.Controls.Add(this.textZPos);
            this.groupMotorStatus.Controls.Add(this.textXPos);
            this.groupMotorStatus.Location = new System.Drawing.Point(868, 62);
            this.groupMotorStatus.Name = "groupMotorStatus";
            this.groupMotorStatus.Size = new System.Drawing.Size(248, 283);
            this.groupMotorStatus.TabIndex = 7;
            this.groupMotorStatus.TabStop = false;
            this.groupMotorStatus.Text = "Motor Status";
            // 
            // ButtonMotorStatus
            // 
            this.ButtonMotorStatus.Location = new System.Drawing.Point(8, 124);
            this.ButtonMotorStatus.Name = "ButtonMotorStatus";
            this.ButtonMotorStatus.Size = new System.Drawing.Size(61, 25);
            this.ButtonMotorStatus.TabIndex = 38;
            this.ButtonMotorStatus.Text = "Status";
            this.ButtonMotorStatus.UseVisualStyleBackColor = true;
            this.ButtonMotorStatus.Visible = false;
            this.ButtonMotorStatus.Click += new System.EventHandler(this.ButtonMotorStatus_Click);
            // 
            // MainWndTxt16
            // 
            this.MainWndTxt16.AutoSize = true;
            this.MainWndTxt16.Location = new System.Drawing.Point(10, 257);
            this.MainWndTxt16.Name = "MainWndTxt16";
            this.MainWndTxt16.Size = new System.Drawing.Size(63, 16);
            this.MainWndTxt16.TabIndex = 37;
            this.MainWndTxt16.Text = "Agitating:";
            // 
            // lightZAgitating
            // 
            this.lightZAgitating.BackColor = System.Drawing.Color.DarkGray;
            this.lightZAgitating.Enabled = false;
            this.lightZAgitating.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZAgitating.Location = new System.Drawing.Point(189, 254);
            this.lightZAgitating.Name = "lightZAgitating";
            this.lightZAgitating.Size = new System.Drawing.Size(28, 22);
            this.lightZAgitating.TabIndex = 36;
            this.lightZAgitating.TabStop = false;
            this.lightZAgitating.UseVisualStyleBackColor = false;
            // 
            // lightZInterlock
            // 
            this.lightZInterlock.BackColor = System.Drawing.Color.DarkGray;
            this.lightZInterlock.Enabled = false;
            this.lightZInterlock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZInterlock.Location = new System.Drawing.Point(189, 232);
            this.lightZInterlock.Name = "lightZInterlock";
            this.lightZInterlock.Size = new System.Drawing.Size(28, 22);
            this.lightZInterlock.TabIndex = 35;
            this.lightZInterlock.TabStop = false;
            this.lightZInterlock.UseVisualStyleBackColor = false;
            // 
            // lightZStalled
            // 
            this.lightZStalled.BackColor = System.Drawing.Color.DarkGray;
            this.lightZStalled.Enabled = false;
            this.lightZStalled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZStalled.Location = new System.Drawing.Point(189, 210);
            this.lightZStalled.Name = "lightZStalled";
            this.lightZStalled.Size = new System.Drawing.Size(28, 22);
            this.lightZStalled.TabIndex = 34;
            this.lightZStalled.TabStop = false;
            this.lightZStalled.UseVisualStyleBackColor = false;
            // 
            // lightZError
            // 
            this.lightZError.BackColor = System.Drawing.Color.DarkGray;
            this.lightZError.Enabled = false;
            this.lightZError.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZError.Location = new System.Drawing.Point(189, 188);
            this.lightZError.Name = "lightZError";
            this.lightZError.Size = new System.Drawing.Size(28, 22);
            this.lightZError.TabIndex = 33;
            this.lightZError.TabStop = false;
            this.lightZError.UseVisualStyleBackColor = false;
            // 
            // lightZVPos
            // 
            this.lightZVPos.BackColor = System.Drawing.Color.DarkGray;
            this.lightZVPos.Enabled = false;
            this.lightZVPos.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZVPos.Location = new System.Drawing.Point(189, 166);
            this.lightZVPos.Name = "lightZVPos";
            this.lightZVPos.Size = new System.Drawing.Size(28, 22);
            this.lightZVPos.TabIndex = 32;
            this.lightZVPos.TabStop = false;
            this.lightZVPos.UseVisualStyleBackColor = false;
            // 
            // lightZBusy
            // 
            this.lightZBusy.BackColor = System.Drawing.Color.DarkGray;
            this.lightZBusy.Enabled = false;
            this.lightZBusy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZBusy.Location = new System.Drawing.Point(189, 144);
            this.lightZBusy.Name = "lightZBusy";
            this.lightZBusy.Size = new System.Drawing.Size(28, 22);
            this.lightZBusy.TabIndex = 31;
            this.lightZBusy.TabStop = false;
            this.lightZBusy.UseVisualStyleBackColor = false;
            // 
            // lightZHome
            // 
            this.lightZHome.BackColor = System.Drawing.Color.DarkGray;
            this.lightZHome.Enabled = false;
            this.lightZHome.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZHome.Location = new System.Drawing.Point(189, 122);
            this.lightZHome.Name = "lightZHome";
            this.lightZHome.Size = new System.Drawing.Size(28, 22);
            this.lightZHome.TabIndex = 30;
            this.lightZHome.TabStop = false;
            this.lightZHome.UseVisualStyleBackColor = false;
            // 
            // lightZStopped
            // 
            this.lightZStopped.BackColor = System.Drawing.Color.DarkGray;
            this.lightZStopped.Enabled = false;
            this.lightZStopped.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZStopped.Location = new System.Drawing.Point(189, 100);
            this.lightZStopped.Name = "lightZStopped";
            this.lightZStopped.Size = new System.Drawing.Size(28, 22);
            this.lightZStopped.TabIndex = 29;
            this.lightZStopped.TabStop = false;
            this.lightZStopped.UseVisualStyleBackColor = false;
            // 
            // lightXInterlock
            // 
            this.lightXInterlock.BackColor = System.Drawing.Color.DarkGray;
            this.lightXInterlock.Enabled = false;
            this.lightXInterlock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXInterlock.Location = new System.Drawing.Point(104, 232);
            this.lightXInterlock.Name = "lightXInterlock";
            this.lightXInterlock.Size = new System.Drawing.Size(28, 22);
            this.lightXInterlock.TabIndex = 28;
            this.lightXInterlock.TabStop = false;
            this.lightXInterlock.UseVisualStyleBackColor = false;
            // 
            // lightXStalled
            // 
            this.lightXStalled.BackColor = System.Drawing.Color.DarkGray;
            this.lightXStalled.Enabled = false;
            this.lightXStalled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXStalled.Location = new System.Drawing.Point(104, 210);
            this.lightXStalled.Name = "lightXStalled";
            this.lightXStalled.Size = new System.Drawing.Size(28, 22);
            this.lightXStalled.TabIndex = 27;
            this.lightXStalled.TabStop = false;
            this.lightXStalled.UseVisualStyleBackColor = false;
            // 
            // lightXError
            // 
            this.lightXError.BackColor = System.Drawing.Color.DarkGray;
            this.lightXError.Enabled = false;
            this.lightXError.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXError.Location = new System.Drawing.Point(104, 188);
            this.lightXError.Name = "lightXError";
            this.lightXError.Size = new System.Drawing.Size(28, 22);
            this.lightXError.TabIndex = 26;
            this.lightXError.TabStop = false;
            this.lightXError.UseVisualStyleBackColor = false;
            // 
            // lightXVPos
            // 
            this.lightXVPos.BackColor = System.Drawing.Color.DarkGray;
            this.lightXVPos.Enabled = false;
            this.lightXVPos.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXVPos.Location = new System.Drawing.Point(104, 166);
            this.lightXVPos.Name = "lightXVPos";
            this.lightXVPos.Size = new System.Drawing.Size(28, 22);
            this.lightXVPos.TabIndex = 25;
            this.lightXVPos.TabStop = false;
            this.lightXVPos.UseVisualStyleBackColor = false;
            // 
            // lightXBusy
            // 
            this.lightXBusy.BackColor = System.Drawing.Color.DarkGray;
            this.lightXBusy.Enabled = false;
            this.lightXBusy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXBusy.Location = new System.Drawing.Point(104, 144);
            this.lightXBusy.Name = "lightXBusy";
            this.lightXBusy.Size = new System.Drawing.Size(28, 22);
            this.lightXBusy.TabIndex = 24;
            this.lightXBusy.TabStop = false;
            this.lightXBusy.UseVisualStyleBackColor = false;
            // 
            // lightXHome
            // 
            this.lightXHome.BackColor = System.Drawing.Color.DarkGray;
            this.lightXHome.Enabled = false;
            this.lightXHome.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXHome.Location = new System.Drawing.Point(104, 122);
            this.lightXHome.Name = "lightXHome";
            this.lightXHome.Size = new System.Drawing.Size(28, 22);
            this.lightXHome.TabIndex = 23;
            this.lightXHome.TabStop = false;
            this.lightXHome.UseVisualStyleBackColor = false;
            // 
            // lightXStopped
            // 
            this.lightXStopped.BackColor = System.Drawing.Color.DarkGray;
            this.lightXStopped.Enabled = false;
            this.lightXStopped.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXStopped.Location = new System.Drawing.Point(104, 100);
            this.lightXStopped.Name = "lightXStopped";
            this.lightXStopped.Size = new System.Drawing.Size(28, 22);
            this.lightXStopped.TabIndex = 22;
            this.lightXStopped.TabStop = false;
            this.lightXStopped.UseVisualStyleBackColor = false;
            // 
            // lightZMoving
            // 
            this.lightZMoving.BackColor = System.Drawing.Color.DarkGray;
            this.lightZMoving.Enabled = false;
            this.lightZMoving.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightZMoving.Location = new System.Drawing.Point(189, 78);
            this.lightZMoving.Name = "lightZMoving";
            this.lightZMoving.Size = new System.Drawing.Size(28, 22);
            this.lightZMoving.TabIndex = 21;
            this.lightZMoving.TabStop = false;
            this.lightZMoving.UseVisualStyleBackColor = false;
            // 
            // lightXMoving
            // 
            this.lightXMoving.BackColor = System.Drawing.Color.DarkGray;
            this.lightXMoving.Enabled = false;
            this.lightXMoving.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightXMoving.Location = new System.Drawing.Point(104, 78);
            this.lightXMoving.Name = "lightXMoving";
            this.lightXMoving.Size = new System.Drawing.Size(28, 22);
            this.lightXMoving.TabIndex = 20;
            this.lightXMoving.TabStop = false;
            this.lightXMoving.UseVisualStyleBackColor = false;
            // 
            // MainWndTxt15
            // 
            this.MainWndTxt15.AutoSize = true;
            this.MainWndTxt15.Location = new System.Drawing.Point(10, 235);
            this.MainWndTxt15.Name = "MainWndTxt15";
            this.MainWndTxt15.Size = new System.Drawing.Size(61, 16);
            this.MainWndTxt15.TabIndex = 19;
            this.MainWndTxt15.Text = "Interlock:";
            // 
            // MainWndTxt14
            // 
            this.MainWndTxt14.AutoSize = true;
            this.MainWndTxt14.Location = new System.Drawing.Point(10, 213);
            this.MainWndTxt14.Name = "MainWndTxt14";
            this.MainWndTxt14.Size = new System.Drawing.Size(53, 16);
            this.MainWndTxt14.TabIndex = 18;
            this.MainWndTxt14.Text = "Stalled:";
            // 
            // MainWndTxt13
            // 
            this.MainWndTxt13.AutoSize = true;
            this.MainWndTxt13.Location = new System.Drawing.Point(11, 191);
            this.MainWndTxt13.Name = "MainWndTxt13";
            this.MainWndTxt13.Size = new System.Drawing.Size(40, 16);
            this.MainWndTxt13.TabIndex = 17;
            this.MainWndTxt13.Text = "Error:";
            // 
            // MainWndTxt12
            // 
            this.MainWndTxt12.AutoSize = true;
            this.MainWndTxt12.Location = new System.Drawing.Point(10, 169);
            this.MainWndTxt12.Name = "MainWndTxt12";
            this.MainWndTxt12.Size = new System.Drawing.Size(72, 16);
            this.MainWndTxt12.TabIndex = 16;
            this.MainWndTxt12.Text = "Valid Pos.:";
            // 
            // MainWndTxt11
            // 
            this.MainWndTxt11.AutoSize = true;
            this.MainWndTxt11.Location = new System.Drawing.Point(10, 147);
            this.MainWndTxt11.Name = "MainWndTxt11";
            this.MainWndTxt11.Size = new System.Drawing.Size(41, 16);
            this.MainWndTxt11.TabIndex = 15;
            this.MainWndTxt11.Text = "Busy:";
            // 
            // MainWndTxt10
            // 
            this.MainWndTxt10.AutoSize = true;
            this.MainWndTxt10.Location = new System.Drawing.Point(10, 125);
            this.MainWndTxt10.Name = "MainWndTxt10";
            this.MainWndTxt10.Size = new System.Drawing.Size(48, 16);
            this.MainWndTxt10.TabIndex = 14;
            this.MainWndTxt10.Text = "Home:";
            // 
            // MainWndTxt9
            // 
            this.MainWndTxt9.AutoSize = true;
            this.MainWndTxt9.Location = new System.Drawing.Point(10, 103);
            this.MainWndTxt9.Name = "MainWndTxt9";
            this.MainWndTxt9.Size = new System.Drawing.Size(63, 16);
            this.MainWndTxt9.TabIndex = 13;
            this.MainWndTxt9.Text = "Stopped:";
            // 
            // MainWndTxt8
            // 
            this.MainWndTxt8.AutoSize = true;
            this.MainWndTxt8.Location = new System.Drawing.Point(10, 81);
            this.MainWndTxt8.Name = "MainWndTxt8";
            this.MainWndTxt8.Size = new System.Drawing.Size(55, 16);
            this.MainWndTxt8.TabIndex = 12;
            this.MainWndTxt8.Text = "Moving:";
            // 
            // MainWndTxt7
            // 
            this.MainWndTxt7.AutoSize = true;
            this.MainWndTxt7.Location = new System.Drawing.Point(10, 51);
            this.MainWndTxt7.Name = "MainWndTxt7";
            this.MainWndTxt7.Size = new System.Drawing.Size(59, 16);
            this.MainWndTxt7.TabIndex = 9;
            this.MainWndTxt7.Text = "Position:";
            // 
            // MainWndTxt6
            // 
            this.MainWndTxt6.AutoSize = true;
            this.MainWndTxt6.Location = new System.Drawing.Point(161, 21);
            this.MainWndTxt6.Name = "MainWndTxt6";
            this.MainWndTxt6.Size = new System.Drawing.Size(71, 16);
            this.MainWndTxt6.TabIndex = 8;
            this.MainWndTxt6.Text = "Probes (Z)";
            // 
            // MainWndTxt5
            // 
            this.MainWndTxt5.AutoSize = true;
            this.MainWndTxt5.Location = new System.Drawing.Point(77, 21);
            this.MainWndTxt5.Name = "MainWndTxt5";
            this.MainWndTxt5.Size = new System.Drawing.Size(55, 16);
            this.MainWndTxt5.TabIndex = 7;
            this.MainWndTxt5.Text = "Tray (X)";
            // 
            // textZPos
            // 
            this.textZPos.BackColor = System.Drawing.SystemColors.Window;
            this.textZPos.Location = new System.Drawing.Point(164, 48);
            this.textZPos.Name = "textZPos";
            this.textZPos.ReadOnly = true;
            this.textZPos.Size = new System.Drawing.Size(78, 22);
            this.textZPos.TabIndex = 6;
            this.textZPos.TabStop = false;
            this.textZPos.Text = "0";
            this.textZPos.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textXPos
            // 
            this.textXPos.BackColor = System.Drawing.SystemColors.Window;
            this.textXPos.Location = new System.Drawing.Point(80, 48);
            this.textXPos.Name = "textXPos";
            this.textXPos.ReadOnly = true;
            this.textXPos.Size = new System.Drawing.Size(78, 22);
            this.textXPos.TabIndex = 4;
            this.textXPos.TabStop = false;
            this.textXPos.Text = "0";
            this.textXPos.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupTemperatureStatus
            // 
            this.groupTemperatureStatus.Controls.Add(this.groupBox3);
            this.groupTemperatureStatus.Controls.Add(this.MainWndTxt20);
            this.groupTemperatureStatus.Controls.Add(this.MainWndTxt19);
            this.groupTemperatureStatus.Controls.Add(this.MainWndTxt18);
            this.groupTemperatureStatus.Controls.Add(this.textTrayTemp);
            this.groupTemperatureStatus.Controls.Add(this.MainWndTxt17);
            this.groupTemperatureStatus.Controls.Add(this.textEnvTemp);
            this.groupTemperatureStatus.Location = new System.Drawing.Point(868, 351);
            this.groupTemperatureStatus.Name = "groupTemperatureStatus";
            this.groupTemperatureStatus.Size = new System.Drawing.Size(248, 174);
            this.groupTemperatureStatus.TabIndex = 8;
            this.groupTemperatureStatus.TabStop = false;
            this.groupTemperatureStatus.Text = "Temperature Status";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.lightPlenumWarning);
            this.groupBox3.Controls.Add(this.lightTrayStatus);
            this.groupBox3.Controls.Add(this.lightEnvWarning);
            this.groupBox3.Location = new System.Drawing.Point(9, 86);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(231, 79);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Over Temperature Warnings";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(177, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(39, 16);
            this.label9.TabIndex = 16;
            this.label9.Text = "Tray:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(104, 29);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 16);
            this.label8.TabIndex = 15;
            this.label8.Text = "Plenum:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 29);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(85, 16);
            this.label7.TabIndex = 14;
            this.label7.Text = "Environment:";
            // 
            // lightPlenumWarning
            // 
            this.lightPlenumWarning.BackColor = System.Drawing.Color.DarkGray;
            this.lightPlenumWarning.Enabled = false;
            this.lightPlenumWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightPlenumWarning.Location = new System.Drawing.Point(116, 48);
            this.lightPlenumWarning.Name = "lightPlenumWarning";
            this.lightPlenumWarning.Size = new System.Drawing.Size(28, 22);
            this.lightPlenumWarning.TabIndex = 13;
            this.lightPlenumWarning.TabStop = false;
            this.lightPlenumWarning.UseVisualStyleBackColor = false;
            // 
            // lightTrayStatus
            // 
            this.lightTrayStatus.BackColor = System.Drawing.Color.DarkGray;
            this.lightTrayStatus.Enabled = false;
            this.lightTrayStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightTrayStatus.Location = new System.Drawing.Point(182, 48);
            this.lightTrayStatus.Name = "lightTrayStatus";
            this.lightTrayStatus.Size = new System.Drawing.Size(28, 22);
            this.lightTrayStatus.TabIndex = 12;
            this.lightTrayStatus.TabStop = false;
            this.lightTrayStatus.UseVisualStyleBackColor = false;
            // 
            // lightEnvWarning
            // 
            this.lightEnvWarning.BackColor = System.Drawing.Color.DarkGray;
            this.lightEnvWarning.Enabled = false;
            this.lightEnvWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightEnvWarning.Location = new System.Drawing.Point(36, 48);
            this.lightEnvWarning.Name = "lightEnvWarning";
            this.lightEnvWarning.Size = new System.Drawing.Size(28, 22);
            this.lightEnvWarning.TabIndex = 11;
            this.lightEnvWarning.TabStop = false;
            this.lightEnvWarning.UseVisualStyleBackColor = false;
            // 
            // MainWndTxt20
            // 
            this.MainWndTxt20.AutoSize = true;
            this.MainWndTxt20.Location = new System.Drawing.Point(184, 58);
            this.MainWndTxt20.Name = "MainWndTxt20";
            this.MainWndTxt20.Size = new System.Drawing.Size(17, 16);
            this.MainWndTxt20.TabIndex = 15;
            this.MainWndTxt20.Text = "C";
            // 
            // MainWndTxt19
            // 
            this.MainWndTxt19.AutoSize = true;
            this.MainWndTxt19.Location = new System.Drawing.Point(184, 31);
            this.MainWndTxt19.Name = "MainWndTxt19";
            this.MainWndTxt19.Size = new System.Drawing.Size(17, 16);
            this.MainWndTxt19.TabIndex = 14;
            this.MainWndTxt19.Text = "C";
            // 
            // MainWndTxt18
            // 
            this.MainWndTxt18.AutoSize = true;
            this.MainWndTxt18.Location = new System.Drawing.Point(8, 58);
            this.MainWndTxt18.Name = "MainWndTxt18";
            this.MainWndTxt18.Size = new System.Drawing.Size(39, 16);
            this.MainWndTxt18.TabIndex = 13;
            this.MainWndTxt18.Text = "Tray:";
            // 
            // textTrayTemp
            // 
            this.textTrayTemp.BackColor = System.Drawing.SystemColors.Window;
            this.textTrayTemp.Location = new System.Drawing.Point(99, 55);
            this.textTrayTemp.Name = "textTrayTemp";
            this.textTrayTemp.ReadOnly = true;
            this.textTrayTemp.Size = new System.Drawing.Size(78, 22);
            this.textTrayTemp.TabIndex = 12;
            this.textTrayTemp.TabStop = false;
            this.textTrayTemp.Text = "0";
            this.textTrayTemp.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MainWndTxt17
            // 
            this.MainWndTxt17.AutoSize = true;
            this.MainWndTxt17.Location = new System.Drawing.Point(8, 31);
            this.MainWndTxt17.Name = "MainWndTxt17";
            this.MainWndTxt17.Size = new System.Drawing.Size(85, 16);
            this.MainWndTxt17.TabIndex = 11;
            this.MainWndTxt17.Text = "Environment:";
            // 
            // textEnvTemp
            // 
            this.textEnvTemp.BackColor = System.Drawing.SystemColors.Window;
            this.textEnvTemp.Location = new System.Drawing.Point(99, 28);
            this.textEnvTemp.Name = "textEnvTemp";
            this.textEnvTemp.ReadOnly = true;
            this.textEnvTemp.Size = new System.Drawing.Size(78, 22);
            this.textEnvTemp.TabIndex = 10;
            this.textEnvTemp.TabStop = false;
            this.textEnvTemp.Text = "0";
            this.textEnvTemp.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MainTab
            // 
            this.MainTab.Controls.Add(this.GeneralInfoTab);
            this.MainTab.Controls.Add(this.MotorPositionsTab);
            this.MainTab.Controls.Add(this.TestTab);
            this.MainTab.Controls.Add(this.InjectionTab);
            this.MainTab.Controls.Add(this.AuditLogTab);
            this.MainTab.Controls.Add(this.LEDTab);
            this.MainTab.Controls.Add(this.TemperatureTab);
            this.MainTab.Controls.Add(this.LCDTab);
            this.MainTab.Controls.Add(this.GripperTab);
            this.MainTab.Controls.Add(this.VoltageTab);
            this.MainTab.Controls.Add(this.LoaderTab);
            this.MainTab.Controls.Add(this.CalibrationTab);
            this.MainTab.Controls.Add(this.BarcodeTab);
            this.MainTab.Controls.Add(this.MeasureTab);
            this.MainTab.Controls.Add(this.PHGainTab);
            this.MainTab.Controls.Add(this.PlateCartridgeUsageTab);
            this.MainTab.Location = new System.Drawing.Point(6, 74);
            this.MainTab.Multiline = true;
            this.MainTab.Name = "MainTab";
            this.MainTab.SelectedIndex = 0;
            this.MainTab.Size = new System.Drawing.Size(844, 626);
            this.MainTab.TabIndex = 9;
            // 
            // GeneralInfoTab
            // 
            this.GeneralInfoTab.BackColor = System.Drawing.SystemColors.Control;
            this.GeneralInfoTab.Controls.Add(this.generalInfoTabCtrl);
            this.GeneralInfoTab.Location = new System.Drawing.Point(4, 46);
            this.GeneralInfoTab.Name = "GeneralInfoTab";
            this.GeneralInfoTab.Padding = new System.Windows.Forms.Padding(3);
            this.GeneralInfoTab.Size = new System.Drawing.Size(836, 576);
            this.GeneralInfoTab.TabIndex = 0;
            this.GeneralInfoTab.Text = "General Info";
            // 
            // generalInfoTabCtrl
            // 
            this.generalInfoTabCtrl.Location = new System.Drawing.Point(7, 10);
            this.generalInfoTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.generalInfoTabCtrl.Name = "generalInfoTabCtrl";
            this.generalInfoTabCtrl.Size = new System.Drawing.Size(449, 551);
            this.generalInfoTabCtrl.TabIndex = 0;
            // 
            // MotorPositionsTab
            // 
            this.MotorPositionsTab.BackColor = System.Drawing.SystemColors.Control;
            this.MotorPositionsTab.Controls.Add(this.motorTabStressTesterCtrl);
            this.MotorPositionsTab.Controls.Add(this.motorTabCtrl);
            this.MotorPositionsTab.Location = new System.Drawing.Point(4, 25);
            this.MotorPositionsTab.Name = "MotorPositionsTab";
            this.MotorPositionsTab.Padding = new System.Windows.Forms.Padding(3);
            this.MotorPositionsTab.Size = new System.Drawing.Size(836, 597);
            this.MotorPositionsTab.TabIndex = 1;
            this.MotorPositionsTab.Text = "Motor Positions";
            // 
            // motorTabStressTesterCtrl
            // 
            this.motorTabStressTesterCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.motorTabStressTesterCtrl.Location = new System.Drawing.Point(0, 0);
            this.motorTabStressTesterCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.motorTabStressTesterCtrl.Name = "motorTabStressTesterCtrl";
            this.motorTabStressTesterCtrl.Size = new System.Drawing.Size(502, 569);
            this.motorTabStressTesterCtrl.TabIndex = 1;
            this.motorTabStressTesterCtrl.Visible = false;
            // 
            // motorTabCtrl
            // 
            this.motorTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.motorTabCtrl.Location = new System.Drawing.Point(7, 7);
            this.motorTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.motorTabCtrl.Name = "motorTabCtrl";
            this.motorTabCtrl.Size = new System.Drawing.Size(814, 537);
            this.motorTabCtrl.TabIndex = 0;
            // 
            // LEDTab
            // 
            this.LEDTab.BackColor = System.Drawing.SystemColors.Control;
            this.LEDTab.Controls.Add(this.ledTabStressTesterCtrl);
            this.LEDTab.Controls.Add(this.ledTabCtrl);
            this.LEDTab.Location = new System.Drawing.Point(4, 25);
            this.LEDTab.Name = "LEDTab";
            this.LEDTab.Size = new System.Drawing.Size(836, 597);
            this.LEDTab.TabIndex = 2;
            this.LEDTab.Text = "LED & Data Capture";
            // 
            // ledTabStressTesterCtrl
            // 
            this.ledTabStressTesterCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledTabStressTesterCtrl.Location = new System.Drawing.Point(0, 0);
            this.ledTabStressTesterCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ledTabStressTesterCtrl.Name = "ledTabStressTesterCtrl";
            this.ledTabStressTesterCtrl.Size = new System.Drawing.Size(586, 576);
            this.ledTabStressTesterCtrl.TabIndex = 1;
            this.ledTabStressTesterCtrl.Visible = false;
            // 
            // ledTabCtrl
            // 
            this.ledTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ledTabCtrl.Location = new System.Drawing.Point(-4, 0);
            this.ledTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.ledTabCtrl.Name = "ledTabCtrl";
            this.ledTabCtrl.Size = new System.Drawing.Size(836, 564);
            this.ledTabCtrl.TabIndex = 0;
            // 
            // TemperatureTab
            // 
            this.TemperatureTab.BackColor = System.Drawing.SystemColors.Control;
            this.TemperatureTab.Controls.Add(this.temperatureTabCtrl);
            this.TemperatureTab.Location = new System.Drawing.Point(4, 25);
            this.TemperatureTab.Name = "TemperatureTab";
            this.TemperatureTab.Size = new System.Drawing.Size(836, 597);
            this.TemperatureTab.TabIndex = 3;
            this.TemperatureTab.Text = "Temperatures";
            // 
            // temperatureTabCtrl
            // 
            this.temperatureTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.temperatureTabCtrl.Location = new System.Drawing.Point(4, 4);
            this.temperatureTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.temperatureTabCtrl.Name = "temperatureTabCtrl";
            this.temperatureTabCtrl.Size = new System.Drawing.Size(793, 464);
            this.temperatureTabCtrl.TabIndex = 0;
            // 
            // LCDTab
            // 
            this.LCDTab.BackColor = System.Drawing.SystemColors.Control;
            this.LCDTab.Controls.Add(this.lcdTabCtrl);
            this.LCDTab.Location = new System.Drawing.Point(4, 25);
            this.LCDTab.Name = "LCDTab";
            this.LCDTab.Size = new System.Drawing.Size(836, 597);
            this.LCDTab.TabIndex = 4;
            this.LCDTab.Text = "LCD";
            // 
            // lcdTabCtrl
            // 
            this.lcdTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lcdTabCtrl.Location = new System.Drawing.Point(4, 4);
            this.lcdTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.lcdTabCtrl.Name = "lcdTabCtrl";
            this.lcdTabCtrl.Size = new System.Drawing.Size(727, 401);
            this.lcdTabCtrl.TabIndex = 0;
            // 
            // InjectionTab
            // 
            this.InjectionTab.BackColor = System.Drawing.SystemColors.Control;
            this.InjectionTab.Controls.Add(this.injectionTabCtrl);
            this.InjectionTab.Location = new System.Drawing.Point(4, 25);
            this.InjectionTab.Name = "InjectionTab";
            this.InjectionTab.Size = new System.Drawing.Size(836, 597);
            this.InjectionTab.TabIndex = 5;
            this.InjectionTab.Text = "Injection";
            // 
            // injectionTabCtrl
            // 
            this.injectionTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.injectionTabCtrl.Location = new System.Drawing.Point(4, 4);
            this.injectionTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.injectionTabCtrl.Name = "injectionTabCtrl";
            this.injectionTabCtrl.Size = new System.Drawing.Size(495, 554);
            this.injectionTabCtrl.TabIndex = 0;
            // 
            // GripperTab
            // 
            this.GripperTab.BackColor = System.Drawing.SystemColors.Control;
            this.GripperTab.Controls.Add(this.gripperTabCtrl);
            this.GripperTab.Location = new System.Drawing.Point(4, 25);
            this.GripperTab.Name = "GripperTab";
            this.GripperTab.Size = new System.Drawing.Size(836, 597);
            this.GripperTab.TabIndex = 6;
            this.GripperTab.Text = "Grippers & Strippers";
            // 
            // gripperTabCtrl
            // 
            this.gripperTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gripperTabCtrl.Location = new System.Drawing.Point(4, 4);
            this.gripperTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.gripperTabCtrl.Name = "gripperTabCtrl";
            this.gripperTabCtrl.Size = new System.Drawing.Size(583, 188);
            this.gripperTabCtrl.TabIndex = 0;
            // 
            // VoltageTab
            // 
            this.VoltageTab.BackColor = System.Drawing.SystemColors.Control;
            this.VoltageTab.Controls.Add(this.voltageTabCtrl);
            this.VoltageTab.Location = new System.Drawing.Point(4, 46);
            this.VoltageTab.Name = "VoltageTab";
            this.VoltageTab.Size = new System.Drawing.Size(836, 576);
            this.VoltageTab.TabIndex = 7;
            this.VoltageTab.Text = "Voltage";
            // 
            // voltageTabCtrl
            // 
            this.voltageTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.voltageTabCtrl.Location = new System.Drawing.Point(4, 4);
            this.voltageTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.voltageTabCtrl.Name = "voltageTabCtrl";
            this.voltageTabCtrl.Size = new System.Drawing.Size(774, 566);
            this.voltageTabCtrl.TabIndex = 0;
            // 
            // LoaderTab
            // 
            this.LoaderTab.BackColor = System.Drawing.SystemColors.Control;
            this.LoaderTab.Controls.Add(this.loaderTabCtrl);
            this.LoaderTab.Location = new System.Drawing.Point(4, 46);
            this.LoaderTab.Name = "LoaderTab";
            this.LoaderTab.Size = new System.Drawing.Size(836, 576);
            this.LoaderTab.TabIndex = 8;
            this.LoaderTab.Text = "Loader";
            // 
            // loaderTabCtrl
            // 
            this.loaderTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loaderTabCtrl.Location = new System.Drawing.Point(0, 19);
            this.loaderTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.loaderTabCtrl.Name = "loaderTabCtrl";
            this.loaderTabCtrl.Size = new System.Drawing.Size(622, 440);
            this.loaderTabCtrl.TabIndex = 0;
            // 
            // CalibrationTab
            // 
            this.CalibrationTab.BackColor = System.Drawing.SystemColors.Control;
            this.CalibrationTab.Controls.Add(this.calibrationTabStressTesterCtrl1);
            this.CalibrationTab.Controls.Add(this.calibrationTabCtrl);
            this.CalibrationTab.Location = new System.Drawing.Point(4, 46);
            this.CalibrationTab.Name = "CalibrationTab";
            this.CalibrationTab.Size = new System.Drawing.Size(836, 576);
            this.CalibrationTab.TabIndex = 9;
            this.CalibrationTab.Text = "Calibration";
            // 
            // calibrationTabStressTesterCtrl1
            // 
            this.calibrationTabStressTesterCtrl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.calibrationTabStressTesterCtrl1.Location = new System.Drawing.Point(0, 0);
            this.calibrationTabStressTesterCtrl1.Margin = new System.Windows.Forms.Padding(4);
            this.calibrationTabStressTesterCtrl1.Name = "calibrationTabStressTesterCtrl1";
            this.calibrationTabStressTesterCtrl1.Size = new System.Drawing.Size(490, 579);
            this.calibrationTabStressTesterCtrl1.TabIndex = 1;
            this.calibrationTabStressTesterCtrl1.Visible = false;
            // 
            // calibrationTabCtrl
            // 
            this.calibrationTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.calibrationTabCtrl.Location = new System.Drawing.Point(2, 4);
            this.calibrationTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.calibrationTabCtrl.Name = "calibrationTabCtrl";
            this.calibrationTabCtrl.Size = new System.Drawing.Size(856, 571);
            this.calibrationTabCtrl.TabIndex = 0;
            // 
            // BarcodeTab
            // 
            this.BarcodeTab.BackColor = System.Drawing.SystemColors.Control;
            this.BarcodeTab.Controls.Add(this.barcodeTabCtrl);
            this.BarcodeTab.Location = new System.Drawing.Point(4, 46);
            this.BarcodeTab.Name = "BarcodeTab";
            this.BarcodeTab.Size = new System.Drawing.Size(836, 576);
            this.BarcodeTab.TabIndex = 10;
            this.BarcodeTab.Text = "Barcode";
            // 
            // barcodeTabCtrl
            // 
            this.barcodeTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.barcodeTabCtrl.Location = new System.Drawing.Point(4, 6);
            this.barcodeTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.barcodeTabCtrl.Name = "barcodeTabCtrl";
            this.barcodeTabCtrl.Size = new System.Drawing.Size(811, 566);
            this.barcodeTabCtrl.TabIndex = 0;
            // 
            // MeasureTab
            // 
            this.MeasureTab.BackColor = System.Drawing.SystemColors.Control;
            this.MeasureTab.Controls.Add(this.measureTabCtrl);
            this.MeasureTab.Location = new System.Drawing.Point(4, 46);
            this.MeasureTab.Name = "MeasureTab";
            this.MeasureTab.Padding = new System.Windows.Forms.Padding(3);
            this.MeasureTab.Size = new System.Drawing.Size(836, 576);
            this.MeasureTab.TabIndex = 11;
            this.MeasureTab.Text = "Measure";
            // 
            // measureTabCtrl
            // 
            this.measureTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.measureTabCtrl.Location = new System.Drawing.Point(7, 7);
            this.measureTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.measureTabCtrl.Name = "measureTabCtrl";
            this.measureTabCtrl.Size = new System.Drawing.Size(822, 569);
            this.measureTabCtrl.TabIndex = 0;
            // 
            // TestTab
            // 
            this.TestTab.BackColor = System.Drawing.SystemColors.Control;
            this.TestTab.Controls.Add(this.testTabCtrl1);
            this.TestTab.Location = new System.Drawing.Point(4, 25);
            this.TestTab.Name = "TestTab";
            this.TestTab.Size = new System.Drawing.Size(836, 597);
            this.TestTab.TabIndex = 12;
            this.TestTab.Text = "Tests";
            // 
            // testTabCtrl1
            // 
            this.testTabCtrl1.Location = new System.Drawing.Point(4, 4);
            this.testTabCtrl1.Margin = new System.Windows.Forms.Padding(4);
            this.testTabCtrl1.Name = "testTabCtrl1";
            this.testTabCtrl1.Size = new System.Drawing.Size(470, 568);
            this.testTabCtrl1.TabIndex = 0;
            // 
            // PHGainTab
            // 
            this.PHGainTab.BackColor = System.Drawing.SystemColors.Control;
            this.PHGainTab.Controls.Add(this.phGainTestTabCtrl);
            this.PHGainTab.Location = new System.Drawing.Point(4, 46);
            this.PHGainTab.Name = "PHGainTab";
            this.PHGainTab.Size = new System.Drawing.Size(836, 576);
            this.PHGainTab.TabIndex = 13;
            this.PHGainTab.Text = "Gain Test";
            // 
            // phGainTestTabCtrl
            // 
            this.phGainTestTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.phGainTestTabCtrl.Location = new System.Drawing.Point(4, 4);
            this.phGainTestTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.phGainTestTabCtrl.Name = "phGainTestTabCtrl";
            this.phGainTestTabCtrl.Size = new System.Drawing.Size(532, 532);
            this.phGainTestTabCtrl.TabIndex = 0;
            // 
            // PlateCartridgeUsageTab
            // 
            this.PlateCartridgeUsageTab.BackColor = System.Drawing.SystemColors.Control;
            this.PlateCartridgeUsageTab.Controls.Add(this.plateCartridgeUsageCtrl1);
            this.PlateCartridgeUsageTab.Location = new System.Drawing.Point(4, 46);
            this.PlateCartridgeUsageTab.Name = "PlateCartridgeUsageTab";
            this.PlateCartridgeUsageTab.Size = new System.Drawing.Size(836, 576);
            this.PlateCartridgeUsageTab.TabIndex = 14;
            this.PlateCartridgeUsageTab.Text = "Plate / Cartridge Usage";
            // 
            // plateCartridgeUsageCtrl1
            // 
            this.plateCartridgeUsageCtrl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.plateCartridgeUsageCtrl1.Location = new System.Drawing.Point(3, 3);
            this.plateCartridgeUsageCtrl1.Name = "plateCartridgeUsageCtrl1";
            this.plateCartridgeUsageCtrl1.Size = new System.Drawing.Size(829, 570);
            this.plateCartridgeUsageCtrl1.TabIndex = 0;
            // 
            // AuditLogTab
            // 
            this.AuditLogTab.BackColor = System.Drawing.SystemColors.Control;
            this.AuditLogTab.Controls.Add(this.auditLogTabCtrl);
            this.AuditLogTab.Location = new System.Drawing.Point(4, 25);
            this.AuditLogTab.Name = "AuditLogTab";
            this.AuditLogTab.Size = new System.Drawing.Size(836, 597);
            this.AuditLogTab.TabIndex = 15;
            this.AuditLogTab.Text = "Maintenance";
            // 
            // auditLogTabCtrl
            // 
            this.auditLogTabCtrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.auditLogTabCtrl.Location = new System.Drawing.Point(3, 6);
            this.auditLogTabCtrl.Margin = new System.Windows.Forms.Padding(4);
            this.auditLogTabCtrl.Name = "auditLogTabCtrl";
            this.auditLogTabCtrl.Size = new System.Drawing.Size(829, 566);
            this.auditLogTabCtrl.TabIndex = 0;
            // 
            // textMonitoringOFF
            // 
            this.textMonitoringOFF.BackColor = System.Drawing.SystemColors.Window;
            this.textMonitoringOFF.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.textMonitoringOFF.Location = new System.Drawing.Point(870, 595);
            this.textMonitoringOFF.Name = "textMonitoringOFF";
            this.textMonitoringOFF.ReadOnly = true;
            this.textMonitoringOFF.Size = new System.Drawing.Size(246, 22);
            this.textMonitoringOFF.TabIndex = 15;
            this.textMonitoringOFF.TabStop = false;
            this.textMonitoringOFF.Text = "STATUS MONITORING IS OFF";
            this.textMonitoringOFF.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textMonitoringOFF.Visible = false;
            // 
            // textBusyMessage
            // 
            this.textBusyMessage.BackColor = System.Drawing.SystemColors.Window;
            this.textBusyMessage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.textBusyMessage.Location = new System.Drawing.Point(870, 620);
            this.textBusyMessage.Name = "textBusyMessage";
            this.textBusyMessage.ReadOnly = true;
            this.textBusyMessage.Size = new System.Drawing.Size(246, 22);
            this.textBusyMessage.TabIndex = 16;
            this.textBusyMessage.TabStop = false;
            this.textBusyMessage.Text = "Capturing Data on Temperatures Tab";
            this.textBusyMessage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBusyMessage.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lightGripper2);
            this.groupBox1.Controls.Add(this.lightGripper1);
            this.groupBox1.Location = new System.Drawing.Point(868, 531);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(123, 48);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Grippers";
            // 
            // lightGripper2
            // 
            this.lightGripper2.BackColor = System.Drawing.Color.DarkGray;
            this.lightGripper2.Enabled = false;
            this.lightGripper2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightGripper2.Location = new System.Drawing.Point(80, 17);
            this.lightGripper2.Name = "lightGripper2";
            this.lightGripper2.Size = new System.Drawing.Size(28, 22);
            this.lightGripper2.TabIndex = 13;
            this.lightGripper2.TabStop = false;
            this.lightGripper2.UseVisualStyleBackColor = false;
            // 
            // lightGripper1
            // 
            this.lightGripper1.BackColor = System.Drawing.Color.DarkGray;
            this.lightGripper1.Enabled = false;
            this.lightGripper1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lightGripper1.Location = new System.Drawing.Point(19, 17);
            this.lightGripper1.Name = "lightGripper1";
            this.lightGripper1.Size = new System.Drawing.Size(28, 22);
            this.lightGripper1.TabIndex = 11;
            this.lightGripper1.TabStop = false;
            this.lightGripper1.UseVisualStyleBackColor = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.LightCartridge);
            this.groupBox2.Location = new System.Drawing.Point(997, 531);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(119, 48);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Cartridge ";
            // 
            // LightCartridge
            // 
            this.LightCartridge.BackColor = System.Drawing.Color.DarkGray;
            this.LightCartridge.Enabled = false;
            this.LightCartridge.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.LightCartridge.Location = new System.Drawing.Point(40, 17);
            this.LightCartridge.Name = "LightCartridge";
            this.LightCartridge.Size = new System.Drawing.Size(28, 22);
            this.LightCartridge.TabIndex = 13;
            this.LightCartridge.TabStop = false;
            this.LightCartridge.UseVisualStyleBackColor = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lightDoorStatus);
            this.groupBox4.Location = new System.Drawing.Point(868, 8);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(123, 48);
            this.groupBox4.TabIndex = 19;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Door";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.lightCoverStatus1);
            this.groupBox5.Controls.Add(this.lightCoverStatus2);
            this.groupBox5.Location = new System.Drawing.Point(997, 8);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(119, 48);
            this.groupBox5.TabIndex = 20;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Cover";
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1128, 712);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBusyMessage);
            this.Controls.Add(this.textMonitoringOFF);
            this.Controls.Add(this.MainTab);
            this.Controls.Add(this.groupTemperatureStatus);
            this.Controls.Add(this.groupMotorStatus);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.MainLogo);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.Name = "MainWindow";
            this.Text = "TorviNia";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.MainLogo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupMotorStatus.ResumeLayout(false);
            this.groupMotorStatus.PerformLayout();
            this.groupTemperatureStatus.ResumeLayout(false);
            this.groupTemperatureStatus.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.MainTab.ResumeLayout(false);
            this.GeneralInfoTab.ResumeLayout(false);
            this.MotorPositionsTab.ResumeLayout(false);
            this.LEDTab.ResumeLayout(false);
            this.TemperatureTab.ResumeLayout(false);
            this.LCDTab.ResumeLayout(false);
            this.InjectionTab.ResumeLayout(false);
            this.GripperTab.ResumeLayout(false);
            this.VoltageTab.ResumeLayout(false);
            this.LoaderTab.ResumeLayout(false);
            this.CalibrationTab.ResumeLayout(false);
            this.BarcodeTab.ResumeLayout(false);
            this.MeasureTab.ResumeLayout(false);
            this.TestTab.ResumeLayout(false);
            this.PHGainTab.ResumeLayout(false);
            this.PlateCartridgeUsageTab.ResumeLayout(false);
            this.AuditLogTab.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox MainLogo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textInstrumentStatus;
        private System.Windows.Forms.Label MainWndTxt2;
        private System.Windows.Forms.Label MainWndText1;
        private System.Windows.Forms.Button lightBarcodeStatus;
        private System.Windows.Forms.Button lightInstrumentStatus;
        private System.Windows.Forms.Button lightCoverStatus1;
        private System.Windows.Forms.Button lightCoverStatus2;
        private System.Windows.Forms.Button lightDoorStatus;
        private System.Windows.Forms.TextBox textBarcodeStatus;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.GroupBox groupMotorStatus;
        private System.Windows.Forms.Label MainWndTxt15;
        private System.Windows.Forms.Label MainWndTxt14;
        private System.Windows.Forms.Label MainWndTxt13;
        private System.Windows.Forms.Label MainWndTxt12;
        private System.Windows.Forms.Label MainWndTxt11;
        private System.Windows.Forms.Label MainWndTxt10;
        private System.Windows.Forms.Label MainWndTxt9;
        private System.Windows.Forms.Label MainWndTxt8;
        private System.Windows.Forms.Label MainWndTxt7;
        private System.Windows.Forms.Label MainWndTxt6;
        private System.Windows.Forms.Label MainWndTxt5;
        private System.Windows.Forms.TextBox textZPos;
        private System.Windows.Forms.TextBox textXPos;
        private System.Windows.Forms.Label MainWndTxt16;
        private System.Windows.Forms.Button lightZAgitating;
        private System.Windows.Forms.Button lightZInterlock;
        private System.Windows.Forms.Button lightZStalled;
        private System.Windows.Forms.Button lightZError;
        private System.Windows.Forms.Button lightZVPos;
        private System.Windows.Forms.Button lightZBusy;
        private System.Windows.Forms.Button lightZHome;
        private System.Windows.Forms.Button lightZStopped;
        private System.Windows.Forms.Button lightXInterlock;
        private System.Windows.Forms.Button lightXStalled;
        private System.Windows.Forms.Button lightXError;
        private System.Windows.Forms.Button lightXVPos;
        private System.Windows.Forms.Button lightXBusy;
        private System.Windows.Forms.Button lightXHome;
        private System.Windows.Forms.Button lightXStopped;
        private System.Windows.Forms.Button lightZMoving;
        private System.Windows.Forms.Button lightXMoving;
        private System.Windows.Forms.GroupBox groupTemperatureStatus;
        private System.Windows.Forms.Label MainWndTxt20;
        private System.Windows.Forms.Label MainWndTxt19;
        private System.Windows.Forms.Label MainWndTxt18;
        private System.Windows.Forms.TextBox textTrayTemp;
        private System.Windows.Forms.Label MainWndTxt17;
        private System.Windows.Forms.TextBox textEnvTemp;
        private System.Windows.Forms.TabControl MainTab;
        private System.Windows.Forms.TabPage GeneralInfoTab;
        private System.Windows.Forms.TabPage MotorPositionsTab;
        private GeneralInfoTabCtrl generalInfoTabCtrl;
        private MotorTabCtrl motorTabCtrl;
        private System.Windows.Forms.TabPage LEDTab;
        private LEDTabCtrl ledTabCtrl;
        private System.Windows.Forms.TextBox textSimulation;
        private System.Windows.Forms.TabPage TemperatureTab;
        private TemperatureTabCtrl temperatureTabCtrl;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button lightPlenumWarning;
        private System.Windows.Forms.Button lightTrayStatus;
        private System.Windows.Forms.Button lightEnvWarning;
        private System.Windows.Forms.TabPage LCDTab;
        private LCDTabCtrl lcdTabCtrl;
        private System.Windows.Forms.TextBox textMonitoringOFF;
        private System.Windows.Forms.TextBox textBusyMessage;
        private System.Windows.Forms.TabPage InjectionTab;
        private InjectionTabCtrl injectionTabCtrl;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button lightGripper2;
        private System.Windows.Forms.Button lightGripper1;
        private System.Windows.Forms.TabPage GripperTab;
        private GripperTabCtrl gripperTabCtrl;
        private System.Windows.Forms.TabPage VoltageTab;
        private VoltageTabCtrl voltageTabCtrl;
        private System.Windows.Forms.TabPage LoaderTab;
        private LoaderTabCtrl loaderTabCtrl;
        private System.Windows.Forms.TabPage CalibrationTab;
        private CalibrationTabCtrl calibrationTabCtrl;
        private System.Windows.Forms.TabPage BarcodeTab;
        private BarcodeTabCtrl barcodeTabCtrl;
        private System.Windows.Forms.TabPage MeasureTab;
        private System.Windows.Forms.TabPage TestTab;
        private MeasureTabCtrl measureTabCtrl;
        private System.Windows.Forms.TextBox textVersion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage PHGainTab;
        private PHGainTestTabCtrl phGainTestTabCtrl;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button LightCartridge;
        private LedTabStressTesterCtrl ledTabStressTesterCtrl;
        private CalibrationTabStressTesterCtrl calibrationTabStressTesterCtrl1;
        private MotorTabStressTesterCtrl motorTabStressTesterCtrl;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button ButtonMotorStatus;
        private System.Windows.Forms.TabPage PlateCartridgeUsageTab;
        private PlateCartridgeUsageCtrl plateCartridgeUsageCtrl1;
        private System.Windows.Forms.TabPage AuditLogTab;
        private AuditLogTabCtrl auditLogTabCtrl;
        private TestTabCtrl testTabCtrl1;
    }
}
