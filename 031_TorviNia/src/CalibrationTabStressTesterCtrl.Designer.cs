namespace TorviNia
{
    partial class CalibrationTabStressTesterCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonCalibParameters = new System.Windows.Forms.Button();
            this.buttonSaveCalib = new System.Windows.Forms.Button();
            this.buttonLoadCalib = new System.Windows.Forms.Button();
            this.panelH2 = new System.Windows.Forms.Panel();
            this.textH2 = new System.Windows.Forms.TextBox();
            this.shapeContainer_2_H1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_2_H1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelG2 = new System.Windows.Forms.Panel();
            this.textG2 = new System.Windows.Forms.TextBox();
            this.shapeContainer_2_G1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_2_G1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelF2 = new System.Windows.Forms.Panel();
            this.textF2 = new System.Windows.Forms.TextBox();
            this.shapeContainer_2_F1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_2_F1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelE2 = new System.Windows.Forms.Panel();
            this.textE2 = new System.Windows.Forms.TextBox();
            this.shapeContainer_2_E1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_2_E1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelD2 = new System.Windows.Forms.Panel();
            this.textD2 = new System.Windows.Forms.TextBox();
            this.shapeContainer_2_D1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_2_D1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelC2 = new System.Windows.Forms.Panel();
            this.textC2 = new System.Windows.Forms.TextBox();
            this.shapeContainer_2_C1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_2_C1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelB2 = new System.Windows.Forms.Panel();
            this.textB2 = new System.Windows.Forms.TextBox();
            this.shapeContainer_2_B1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_2_B1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelA2 = new System.Windows.Forms.Panel();
            this.textA2 = new System.Windows.Forms.TextBox();
            this.shapeContainer_2_A1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_2_A1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelH1 = new System.Windows.Forms.Panel();
            this.textH1 = new System.Windows.Forms.TextBox();
            this.shapeContainer_1_H1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_1_H1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelG1 = new System.Windows.Forms.Panel();
            this.textG1 = new System.Windows.Forms.TextBox();
            this.shapeContainer_1_G1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_1_G1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelF1 = new System.Windows.Forms.Panel();
            this.textF1 = new System.Windows.Forms.TextBox();
            this.shapeContainer_1_F1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_1_F1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelE1 = new System.Windows.Forms.Panel();
            this.textE1 = new System.Windows.Forms.TextBox();
            this.shapeContainer_1_E1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_1_E1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelD1 = new System.Windows.Forms.Panel();
            this.textD1 = new System.Windows.Forms.TextBox();
            this.shapeContainer_1_D1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_1_D1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelC1 = new System.Windows.Forms.Panel();
            this.textC1 = new System.Windows.Forms.TextBox();
            this.shapeContainer_1_C1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_1_C1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelB1 = new System.Windows.Forms.Panel();
            this.textB1 = new System.Windows.Forms.TextBox();
            this.shapeContainer_1_B1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_1_B1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panelA1 = new System.Windows.Forms.Panel();
            this.textA1 = new System.Windows.Forms.TextBox();
            this.shapeContainer_1_A1 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.LED_1_A1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panel8 = new System.Windows.Forms.Panel();
            this.textOffsetpH = new System.Windows.Forms.TextBox();
            this.shapeContainerChpH = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.Ch1_2 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.panel16 = new System.Windows.Forms.Panel();
            this.textOffsetO2 = new System.Windows.Forms.TextBox();
            this.shapeContainerChO2 = new Microsoft.VisualBasic.PowerPacks.ShapeContainer();
            this.Ch1_1 = new Microsoft.VisualBasic.PowerPacks.RectangleShape();
            this.groupLED = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.progressLEDCalibration2 = new System.Windows.Forms.ProgressBar();
            this.radioLEDDisplayEmission = new System.Windows.Forms.RadioButton();
            this.progressLEDCalibration1 = new System.Windows.Forms.ProgressBar();
            this.checkAutoLED = new System.Windows.Forms.CheckBox();
            this.radioLEDDisplayLED = new System.Windows.Forms.RadioButton();
            this.groupDarkOffset = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.progressOffsetCalibration = new System.Windows.Forms.ProgressBar();
            this.radioOffsetDisplayEmission = new System.Windows.Forms.RadioButton();
            this.radioOffsetDisplayOffset = new System.Windows.Forms.RadioButton();
            this.checkAutoOffset = new System.Windows.Forms.CheckBox();
            this.ComboThings = new System.Windows.Forms.GroupBox();
            this.comboThingsSelection = new System.Windows.Forms.ComboBox();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.progressCalibration = new System.Windows.Forms.ProgressBar();
            this.buttonCalibrate = new System.Windows.Forms.Button();
            this.comboCalibrationSelection = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.checkUseNewCalibration = new System.Windows.Forms.CheckBox();
            this.buttonReset = new System.Windows.Forms.Button();
            this.PreCalibrationSettings = new System.Windows.Forms.Button();
            this.checkDoPreCalib = new System.Windows.Forms.CheckBox();
            this.checkDebugFile = new System.Windows.Forms.CheckBox();
            this.panelH2.SuspendLayout();
            this.panelG2.SuspendLayout();
            this.panelF2.SuspendLayout();
            this.panelE2.SuspendLayout();
            this.panelD2.SuspendLayout();
            this.panelC2.SuspendLayout();
            this.panelB2.SuspendLayout();
            this.panelA2.SuspendLayout();
            this.panelH1.SuspendLayout();
            this.panelG1.SuspendLayout();
            this.panelF1.SuspendLayout();
            this.panelE1.SuspendLayout();
            this.panelD1.SuspendLayout();
            this.panelC1.SuspendLayout();
            this.panelB1.SuspendLayout();
            this.panelA1.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel16.SuspendLayout();
            this.groupLED.SuspendLayout();
            this.groupDarkOffset.SuspendLayout();
            this.ComboThings.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCalibParameters
            // 
            this.buttonCalibParameters.Location = new System.Drawing.Point(348, 13);
            this.buttonCalibParameters.Name = "buttonCalibParameters";
            this.buttonCalibParameters.Size = new System.Drawing.Size(132, 48);
            this.buttonCalibParameters.TabIndex = 344;
            this.buttonCalibParameters.Text = "Calibration Parameters...";
            this.buttonCalibParameters.UseVisualStyleBackColor = true;
            this.buttonCalibParameters.Click += new System.EventHandler(this.buttonCalibParameters_Click);
            // 
            // buttonSaveCalib
            // 
            this.buttonSaveCalib.Location = new System.Drawing.Point(348, 481);
            this.buttonSaveCalib.Name = "buttonSaveCalib";
            this.buttonSaveCalib.Size = new System.Drawing.Size(132, 32);
            this.buttonSaveCalib.TabIndex = 346;
            this.buttonSaveCalib.Text = "Save Calibration...";
            this.buttonSaveCalib.UseVisualStyleBackColor = true;
            this.buttonSaveCalib.Click += new System.EventHandler(this.buttonSaveCalib_Click_1);
            // 
            // buttonLoadCalib
            // 
            this.buttonLoadCalib.Location = new System.Drawing.Point(348, 519);
            this.buttonLoadCalib.Name = "buttonLoadCalib";
            this.buttonLoadCalib.Size = new System.Drawing.Size(132, 32);
            this.buttonLoadCalib.TabIndex = 345;
            this.buttonLoadCalib.Text = "Load Calibration...";
            this.buttonLoadCalib.UseVisualStyleBackColor = true;
            this.buttonLoadCalib.Visible = false;
            this.buttonLoadCalib.Click += new System.EventHandler(this.buttonLoadCalib_Click_1);
            // 
            // panelH2
            // 
            this.panelH2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelH2.Controls.Add(this.textH2);
            this.panelH2.Controls.Add(this.shapeContainer_2_H1);
            this.panelH2.Location = new System.Drawing.Point(79, 350);
            this.panelH2.Margin = new System.Windows.Forms.Padding(4);
            this.panelH2.Name = "panelH2";
            this.panelH2.Size = new System.Drawing.Size(66, 35);
            this.panelH2.TabIndex = 362;
            // 
            // textH2
            // 
            this.textH2.BackColor = System.Drawing.SystemColors.Window;
            this.textH2.Location = new System.Drawing.Point(4, 2);
            this.textH2.Margin = new System.Windows.Forms.Padding(4);
            this.textH2.Name = "textH2";
            this.textH2.ReadOnly = true;
            this.textH2.Size = new System.Drawing.Size(56, 22);
            this.textH2.TabIndex = 199;
            this.textH2.TabStop = false;
            this.textH2.TextChanged += new System.EventHandler(this.textH2_TextChanged);
            this.textH2.Leave += new System.EventHandler(this.textH2_Leave);
            // 
            // shapeContainer_2_H1
            // 
            this.shapeContainer_2_H1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_2_H1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_2_H1.Name = "shapeContainer_2_H1";
            this.shapeContainer_2_H1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_2_H1 });
            this.shapeContainer_2_H1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_2_H1.TabIndex = 200;
            this.shapeContainer_2_H1.TabStop = false;
            // 
            // LED_2_H1
            // 
            this.LED_2_H1.BackColor = System.Drawing.Color.Red;
            this.LED_2_H1.FillColor = System.Drawing.Color.Red;
            this.LED_2_H1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_H1.Location = new System.Drawing.Point(5, 26);
            this.LED_2_H1.Name = "LED_2_H1";
            this.LED_2_H1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelG2
            // 
            this.panelG2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelG2.Controls.Add(this.textG2);
            this.panelG2.Controls.Add(this.shapeContainer_2_G1);
            this.panelG2.Location = new System.Drawing.Point(79, 316);
            this.panelG2.Margin = new System.Windows.Forms.Padding(4);
            this.panelG2.Name = "panelG2";
            this.panelG2.Size = new System.Drawing.Size(66, 35);
            this.panelG2.TabIndex = 361;
            // 
            // textG2
            // 
            this.textG2.BackColor = System.Drawing.SystemColors.Window;
            this.textG2.Location = new System.Drawing.Point(4, 2);
            this.textG2.Margin = new System.Windows.Forms.Padding(4);
            this.textG2.Name = "textG2";
            this.textG2.ReadOnly = true;
            this.textG2.Size = new System.Drawing.Size(56, 22);
            this.textG2.TabIndex = 175;
            this.textG2.TabStop = false;
            this.textG2.TextChanged += new System.EventHandler(this.textG2_TextChanged);
            this.textG2.Leave += new System.EventHandler(this.textG2_Leave);
            // 
            // shapeContainer_2_G1
            // 
            this.shapeContainer_2_G1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_2_G1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_2_G1.Name = "shapeContainer_2_G1";
            this.shapeContainer_2_G1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_2_G1 });
            this.shapeContainer_2_G1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_2_G1.TabIndex = 176;
            this.shapeContainer_2_G1.TabStop = false;
            // 
            // LED_2_G1
            // 
            this.LED_2_G1.BackColor = System.Drawing.Color.Red;
            this.LED_2_G1.FillColor = System.Drawing.Color.Red;
            this.LED_2_G1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_G1.Location = new System.Drawing.Point(5, 26);
            this.LED_2_G1.Name = "LED_2_G1";
            this.LED_2_G1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelF2
            // 
            this.panelF2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF2.Controls.Add(this.textF2);
            this.panelF2.Controls.Add(this.shapeContainer_2_F1);
            this.panelF2.Location = new System.Drawing.Point(79, 282);
            this.panelF2.Margin = new System.Windows.Forms.Padding(4);
            this.panelF2.Name = "panelF2";
            this.panelF2.Size = new System.Drawing.Size(66, 35);
            this.panelF2.TabIndex = 360;
            // 
            // textF2
            // 
            this.textF2.BackColor = System.Drawing.SystemColors.Window;
            this.textF2.Location = new System.Drawing.Point(4, 2);
            this.textF2.Margin = new System.Windows.Forms.Padding(4);
            this.textF2.Name = "textF2";
            this.textF2.ReadOnly = true;
            this.textF2.Size = new System.Drawing.Size(56, 22);
            this.textF2.TabIndex = 151;
            this.textF2.TabStop = false;
            this.textF2.TextChanged += new System.EventHandler(this.textF2_TextChanged);
            this.textF2.Leave += new System.EventHandler(this.textF2_Leave);
            // 
            // shapeContainer_2_F1
            // 
            this.shapeContainer_2_F1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_2_F1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_2_F1.Name = "shapeContainer_2_F1";
            this.shapeContainer_2_F1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_2_F1 });
            this.shapeContainer_2_F1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_2_F1.TabIndex = 152;
            this.shapeContainer_2_F1.TabStop = false;
            // 
            // LED_2_F1
            // 
            this.LED_2_F1.BackColor = System.Drawing.Color.Red;
            this.LED_2_F1.FillColor = System.Drawing.Color.Red;
            this.LED_2_F1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_F1.Location = new System.Drawing.Point(5, 26);
            this.LED_2_F1.Name = "LED_2_F1";
            this.LED_2_F1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelE2
            // 
            this.panelE2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE2.Controls.Add(this.textE2);
            this.panelE2.Controls.Add(this.shapeContainer_2_E1);
            this.panelE2.Location = new System.Drawing.Point(79, 248);
            this.panelE2.Margin = new System.Windows.Forms.Padding(4);
            this.panelE2.Name = "panelE2";
            this.panelE2.Size = new System.Drawing.Size(66, 35);
            this.panelE2.TabIndex = 359;
            // 
            // textE2
            // 
            this.textE2.BackColor = System.Drawing.SystemColors.Window;
            this.textE2.Location = new System.Drawing.Point(4, 2);
            this.textE2.Margin = new System.Windows.Forms.Padding(4);
            this.textE2.Name = "textE2";
            this.textE2.ReadOnly = true;
            this.textE2.Size = new System.Drawing.Size(56, 22);
            this.textE2.TabIndex = 127;
            this.textE2.TabStop = false;
            this.textE2.TextChanged += new System.EventHandler(this.textE2_TextChanged);
            this.textE2.Leave += new System.EventHandler(this.textE2_Leave);
            // 
            // shapeContainer_2_E1
            // 
            this.shapeContainer_2_E1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_2_E1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_2_E1.Name = "shapeContainer_2_E1";
            this.shapeContainer_2_E1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_2_E1 });
            this.shapeContainer_2_E1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_2_E1.TabIndex = 128;
            this.shapeContainer_2_E1.TabStop = false;
            // 
            // LED_2_E1
            // 
            this.LED_2_E1.BackColor = System.Drawing.Color.Red;
            this.LED_2_E1.FillColor = System.Drawing.Color.Red;
            this.LED_2_E1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_E1.Location = new System.Drawing.Point(5, 26);
            this.LED_2_E1.Name = "LED_2_E1";
            this.LED_2_E1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelD2
            // 
            this.panelD2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelD2.Controls.Add(this.textD2);
            this.panelD2.Controls.Add(this.shapeContainer_2_D1);
            this.panelD2.Location = new System.Drawing.Point(79, 214);
            this.panelD2.Margin = new System.Windows.Forms.Padding(4);
            this.panelD2.Name = "panelD2";
            this.panelD2.Size = new System.Drawing.Size(66, 35);
            this.panelD2.TabIndex = 358;
            // 
            // textD2
            // 
            this.textD2.BackColor = System.Drawing.SystemColors.Window;
            this.textD2.Location = new System.Drawing.Point(4, 2);
            this.textD2.Margin = new System.Windows.Forms.Padding(4);
            this.textD2.Name = "textD2";
            this.textD2.ReadOnly = true;
            this.textD2.Size = new System.Drawing.Size(56, 22);
            this.textD2.TabIndex = 103;
            this.textD2.TabStop = false;
            this.textD2.TextChanged += new System.EventHandler(this.textD2_TextChanged);
            this.textD2.Leave += new System.EventHandler(this.textD2_Leave);
            // 
            // shapeContainer_2_D1
            // 
            this.shapeContainer_2_D1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_2_D1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_2_D1.Name = "shapeContainer_2_D1";
            this.shapeContainer_2_D1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_2_D1 });
            this.shapeContainer_2_D1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_2_D1.TabIndex = 104;
            this.shapeContainer_2_D1.TabStop = false;
            // 
            // LED_2_D1
            // 
            this.LED_2_D1.BackColor = System.Drawing.Color.Red;
            this.LED_2_D1.FillColor = System.Drawing.Color.Red;
            this.LED_2_D1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_D1.Location = new System.Drawing.Point(5, 26);
            this.LED_2_D1.Name = "LED_2_D1";
            this.LED_2_D1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelC2
            // 
            this.panelC2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelC2.Controls.Add(this.textC2);
            this.panelC2.Controls.Add(this.shapeContainer_2_C1);
            this.panelC2.Location = new System.Drawing.Point(79, 180);
            this.panelC2.Margin = new System.Windows.Forms.Padding(4);
            this.panelC2.Name = "panelC2";
            this.panelC2.Size = new System.Drawing.Size(66, 35);
            this.panelC2.TabIndex = 357;
            // 
            // textC2
            // 
            this.textC2.BackColor = System.Drawing.SystemColors.Window;
            this.textC2.Location = new System.Drawing.Point(4, 2);
            this.textC2.Margin = new System.Windows.Forms.Padding(4);
            this.textC2.Name = "textC2";
            this.textC2.ReadOnly = true;
            this.textC2.Size = new System.Drawing.Size(56, 22);
            this.textC2.TabIndex = 79;
            this.textC2.TabStop = false;
            this.textC2.TextChanged += new System.EventHandler(this.textC2_TextChanged);
            this.textC2.Leave += new System.EventHandler(this.textC2_Leave);
            // 
            // shapeContainer_2_C1
            // 
            this.shapeContainer_2_C1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_2_C1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_2_C1.Name = "shapeContainer_2_C1";
            this.shapeContainer_2_C1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_2_C1 });
            this.shapeContainer_2_C1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_2_C1.TabIndex = 80;
            this.shapeContainer_2_C1.TabStop = false;
            // 
            // LED_2_C1
            // 
            this.LED_2_C1.BackColor = System.Drawing.Color.Red;
            this.LED_2_C1.FillColor = System.Drawing.Color.Red;
            this.LED_2_C1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_C1.Location = new System.Drawing.Point(5, 26);
            this.LED_2_C1.Name = "LED_2_C1";
            this.LED_2_C1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelB2
            // 
            this.panelB2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelB2.Controls.Add(this.textB2);
            this.panelB2.Controls.Add(this.shapeContainer_2_B1);
            this.panelB2.Location = new System.Drawing.Point(79, 146);
            this.panelB2.Margin = new System.Windows.Forms.Padding(4);
            this.panelB2.Name = "panelB2";
            this.panelB2.Size = new System.Drawing.Size(66, 35);
            this.panelB2.TabIndex = 356;
            // 
            // textB2
            // 
            this.textB2.BackColor = System.Drawing.SystemColors.Window;
            this.textB2.Location = new System.Drawing.Point(4, 2);
            this.textB2.Margin = new System.Windows.Forms.Padding(4);
            this.textB2.Name = "textB2";
            this.textB2.ReadOnly = true;
            this.textB2.Size = new System.Drawing.Size(56, 22);
            this.textB2.TabIndex = 55;
            this.textB2.TabStop = false;
            this.textB2.TextChanged += new System.EventHandler(this.textB2_TextChanged);
            this.textB2.Leave += new System.EventHandler(this.textB2_Leave);
            // 
            // shapeContainer_2_B1
            // 
            this.shapeContainer_2_B1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_2_B1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_2_B1.Name = "shapeContainer_2_B1";
            this.shapeContainer_2_B1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_2_B1 });
            this.shapeContainer_2_B1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_2_B1.TabIndex = 56;
            this.shapeContainer_2_B1.TabStop = false;
            // 
            // LED_2_B1
            // 
            this.LED_2_B1.BackColor = System.Drawing.Color.Red;
            this.LED_2_B1.FillColor = System.Drawing.Color.Red;
            this.LED_2_B1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_B1.Location = new System.Drawing.Point(5, 26);
            this.LED_2_B1.Name = "LED_2_B1";
            this.LED_2_B1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelA2
            // 
            this.panelA2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelA2.Controls.Add(this.textA2);
            this.panelA2.Controls.Add(this.shapeContainer_2_A1);
            this.panelA2.Location = new System.Drawing.Point(79, 112);
            this.panelA2.Margin = new System.Windows.Forms.Padding(4);
            this.panelA2.Name = "panelA2";
            this.panelA2.Size = new System.Drawing.Size(66, 35);
            this.panelA2.TabIndex = 355;
            // 
            // textA2
            // 
            this.textA2.BackColor = System.Drawing.SystemColors.Window;
            this.textA2.Location = new System.Drawing.Point(4, 2);
            this.textA2.Margin = new System.Windows.Forms.Padding(4);
            this.textA2.Name = "textA2";
            this.textA2.ReadOnly = true;
            this.textA2.Size = new System.Drawing.Size(56, 22);
            this.textA2.TabIndex = 31;
            this.textA2.TabStop = false;
            this.textA2.TextChanged += new System.EventHandler(this.textA2_TextChanged);
            this.textA2.Leave += new System.EventHandler(this.textA2_Leave);
            // 
            // shapeContainer_2_A1
            // 
            this.shapeContainer_2_A1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_2_A1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_2_A1.Name = "shapeContainer_2_A1";
            this.shapeContainer_2_A1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_2_A1 });
            this.shapeContainer_2_A1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_2_A1.TabIndex = 32;
            this.shapeContainer_2_A1.TabStop = false;
            // 
            // LED_2_A1
            // 
            this.LED_2_A1.BackColor = System.Drawing.Color.Red;
            this.LED_2_A1.FillColor = System.Drawing.Color.Red;
            this.LED_2_A1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_A1.Location = new System.Drawing.Point(5, 26);
            this.LED_2_A1.Name = "LED_2_A1";
            this.LED_2_A1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelH1
            // 
            this.panelH1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelH1.Controls.Add(this.textH1);
            this.panelH1.Controls.Add(this.shapeContainer_1_H1);
            this.panelH1.Location = new System.Drawing.Point(14, 350);
            this.panelH1.Margin = new System.Windows.Forms.Padding(4);
            this.panelH1.Name = "panelH1";
            this.panelH1.Size = new System.Drawing.Size(66, 35);
            this.panelH1.TabIndex = 354;
            // 
            // textH1
            // 
            this.textH1.BackColor = System.Drawing.SystemColors.Window;
            this.textH1.Location = new System.Drawing.Point(4, 2);
            this.textH1.Margin = new System.Windows.Forms.Padding(4);
            this.textH1.Name = "textH1";
            this.textH1.ReadOnly = true;
            this.textH1.Size = new System.Drawing.Size(56, 22);
            this.textH1.TabIndex = 197;
            this.textH1.TabStop = false;
            this.textH1.TextChanged += new System.EventHandler(this.textH1_TextChanged);
            this.textH1.Leave += new System.EventHandler(this.textH1_Leave);
            // 
            // shapeContainer_1_H1
            // 
            this.shapeContainer_1_H1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_1_H1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_1_H1.Name = "shapeContainer_1_H1";
            this.shapeContainer_1_H1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_H1 });
            this.shapeContainer_1_H1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_1_H1.TabIndex = 198;
            this.shapeContainer_1_H1.TabStop = false;
            // 
            // LED_1_H1
            // 
            this.LED_1_H1.BackColor = System.Drawing.Color.Red;
            this.LED_1_H1.FillColor = System.Drawing.Color.Red;
            this.LED_1_H1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_H1.Location = new System.Drawing.Point(5, 26);
            this.LED_1_H1.Name = "LED_1_H1";
            this.LED_1_H1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelG1
            // 
            this.panelG1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelG1.Controls.Add(this.textG1);
            this.panelG1.Controls.Add(this.shapeContainer_1_G1);
            this.panelG1.Location = new System.Drawing.Point(14, 316);
            this.panelG1.Margin = new System.Windows.Forms.Padding(4);
            this.panelG1.Name = "panelG1";
            this.panelG1.Size = new System.Drawing.Size(66, 35);
            this.panelG1.TabIndex = 353;
            // 
            // textG1
            // 
            this.textG1.BackColor = System.Drawing.SystemColors.Window;
            this.textG1.Location = new System.Drawing.Point(4, 2);
            this.textG1.Margin = new System.Windows.Forms.Padding(4);
            this.textG1.Name = "textG1";
            this.textG1.ReadOnly = true;
            this.textG1.Size = new System.Drawing.Size(56, 22);
            this.textG1.TabIndex = 173;
            this.textG1.TabStop = false;
            this.textG1.TextChanged += new System.EventHandler(this.textG1_TextChanged);
            this.textG1.Leave += new System.EventHandler(this.textG1_Leave);
            // 
            // shapeContainer_1_G1
            // 
            this.shapeContainer_1_G1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_1_G1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_1_G1.Name = "shapeContainer_1_G1";
            this.shapeContainer_1_G1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_G1 });
            this.shapeContainer_1_G1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_1_G1.TabIndex = 174;
            this.shapeContainer_1_G1.TabStop = false;
            // 
            // LED_1_G1
            // 
            this.LED_1_G1.BackColor = System.Drawing.Color.Red;
            this.LED_1_G1.FillColor = System.Drawing.Color.Red;
            this.LED_1_G1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_G1.Location = new System.Drawing.Point(5, 26);
            this.LED_1_G1.Name = "LED_1_G1";
            this.LED_1_G1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelF1
            // 
            this.panelF1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF1.Controls.Add(this.textF1);
            this.panelF1.Controls.Add(this.shapeContainer_1_F1);
            this.panelF1.Location = new System.Drawing.Point(14, 282);
            this.panelF1.Margin = new System.Windows.Forms.Padding(4);
            this.panelF1.Name = "panelF1";
            this.panelF1.Size = new System.Drawing.Size(66, 35);
            this.panelF1.TabIndex = 352;
            // 
            // textF1
            // 
            this.textF1.BackColor = System.Drawing.SystemColors.Window;
            this.textF1.Location = new System.Drawing.Point(4, 2);
            this.textF1.Margin = new System.Windows.Forms.Padding(4);
            this.textF1.Name = "textF1";
            this.textF1.ReadOnly = true;
            this.textF1.Size = new System.Drawing.Size(56, 22);
            this.textF1.TabIndex = 149;
            this.textF1.TabStop = false;
            this.textF1.TextChanged += new System.EventHandler(this.textF1_TextChanged);
            this.textF1.Leave += new System.EventHandler(this.textF1_Leave);
            // 
            // shapeContainer_1_F1
            // 
            this.shapeContainer_1_F1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_1_F1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_1_F1.Name = "shapeContainer_1_F1";
            this.shapeContainer_1_F1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_F1 });
            this.shapeContainer_1_F1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_1_F1.TabIndex = 150;
            this.shapeContainer_1_F1.TabStop = false;
            // 
            // LED_1_F1
            // 
            this.LED_1_F1.BackColor = System.Drawing.Color.Red;
            this.LED_1_F1.FillColor = System.Drawing.Color.Red;
            this.LED_1_F1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_F1.Location = new System.Drawing.Point(5, 26);
            this.LED_1_F1.Name = "LED_1_F1";
            this.LED_1_F1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelE1
            // 
            this.panelE1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE1.Controls.Add(this.textE1);
            this.panelE1.Controls.Add(this.shapeContainer_1_E1);
            this.panelE1.Location = new System.Drawing.Point(14, 248);
            this.panelE1.Margin = new System.Windows.Forms.Padding(4);
            this.panelE1.Name = "panelE1";
            this.panelE1.Size = new System.Drawing.Size(66, 35);
            this.panelE1.TabIndex = 351;
            // 
            // textE1
            // 
            this.textE1.BackColor = System.Drawing.SystemColors.Window;
            this.textE1.Location = new System.Drawing.Point(4, 2);
            this.textE1.Margin = new System.Windows.Forms.Padding(4);
            this.textE1.Name = "textE1";
            this.textE1.ReadOnly = true;
            this.textE1.Size = new System.Drawing.Size(56, 22);
            this.textE1.TabIndex = 125;
            this.textE1.TabStop = false;
            this.textE1.TextChanged += new System.EventHandler(this.textE1_TextChanged);
            this.textE1.Leave += new System.EventHandler(this.textE1_Leave);
            // 
            // shapeContainer_1_E1
            // 
            this.shapeContainer_1_E1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_1_E1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_1_E1.Name = "shapeContainer_1_E1";
            this.shapeContainer_1_E1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_E1 });
            this.shapeContainer_1_E1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_1_E1.TabIndex = 126;
            this.shapeContainer_1_E1.TabStop = false;
            // 
            // LED_1_E1
            // 
            this.LED_1_E1.BackColor = System.Drawing.Color.Red;
            this.LED_1_E1.FillColor = System.Drawing.Color.Red;
            this.LED_1_E1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_E1.Location = new System.Drawing.Point(5, 26);
            this.LED_1_E1.Name = "LED_1_E1";
            this.LED_1_E1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelD1
            // 
            this.panelD1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelD1.Controls.Add(this.textD1);
            this.panelD1.Controls.Add(this.shapeContainer_1_D1);
            this.panelD1.Location = new System.Drawing.Point(14, 214);
            this.panelD1.Margin = new System.Windows.Forms.Padding(4);
            this.panelD1.Name = "panelD1";
            this.panelD1.Size = new System.Drawing.Size(66, 35);
            this.panelD1.TabIndex = 350;
            // 
            // textD1
            // 
            this.textD1.BackColor = System.Drawing.SystemColors.Window;
            this.textD1.Location = new System.Drawing.Point(4, 2);
            this.textD1.Margin = new System.Windows.Forms.Padding(4);
            this.textD1.Name = "textD1";
            this.textD1.ReadOnly = true;
            this.textD1.Size = new System.Drawing.Size(56, 22);
            this.textD1.TabIndex = 101;
            this.textD1.TabStop = false;
            this.textD1.TextChanged += new System.EventHandler(this.textD1_TextChanged);
            this.textD1.Leave += new System.EventHandler(this.textD1_Leave);
            // 
            // shapeContainer_1_D1
            // 
            this.shapeContainer_1_D1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_1_D1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_1_D1.Name = "shapeContainer_1_D1";
            this.shapeContainer_1_D1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_D1 });
            this.shapeContainer_1_D1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_1_D1.TabIndex = 102;
            this.shapeContainer_1_D1.TabStop = false;
            // 
            // LED_1_D1
            // 
            this.LED_1_D1.BackColor = System.Drawing.Color.Red;
            this.LED_1_D1.FillColor = System.Drawing.Color.Red;
            this.LED_1_D1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_D1.Location = new System.Drawing.Point(5, 26);
            this.LED_1_D1.Name = "LED_1_D1";
            this.LED_1_D1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelC1
            // 
            this.panelC1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelC1.Controls.Add(this.textC1);
            this.panelC1.Controls.Add(this.shapeContainer_1_C1);
            this.panelC1.Location = new System.Drawing.Point(14, 180);
            this.panelC1.Margin = new System.Windows.Forms.Padding(4);
            this.panelC1.Name = "panelC1";
            this.panelC1.Size = new System.Drawing.Size(66, 35);
            this.panelC1.TabIndex = 349;
            // 
            // textC1
            // 
            this.textC1.BackColor = System.Drawing.SystemColors.Window;
            this.textC1.Location = new System.Drawing.Point(4, 2);
            this.textC1.Margin = new System.Windows.Forms.Padding(4);
            this.textC1.Name = "textC1";
            this.textC1.ReadOnly = true;
            this.textC1.Size = new System.Drawing.Size(56, 22);
            this.textC1.TabIndex = 77;
            this.textC1.TabStop = false;
            this.textC1.TextChanged += new System.EventHandler(this.textC1_TextChanged);
            this.textC1.Leave += new System.EventHandler(this.textC1_Leave);
            // 
            // shapeContainer_1_C1
            // 
            this.shapeContainer_1_C1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_1_C1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_1_C1.Name = "shapeContainer_1_C1";
            this.shapeContainer_1_C1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_C1 });
            this.shapeContainer_1_C1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_1_C1.TabIndex = 78;
            this.shapeContainer_1_C1.TabStop = false;
            // 
            // LED_1_C1
            // 
            this.LED_1_C1.BackColor = System.Drawing.Color.Red;
            this.LED_1_C1.FillColor = System.Drawing.Color.Red;
            this.LED_1_C1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_C1.Location = new System.Drawing.Point(5, 26);
            this.LED_1_C1.Name = "LED_1_C1";
            this.LED_1_C1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelB1
            // 
            this.panelB1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelB1.Controls.Add(this.textB1);
            this.panelB1.Controls.Add(this.shapeContainer_1_B1);
            this.panelB1.Location = new System.Drawing.Point(14, 146);
            this.panelB1.Margin = new System.Windows.Forms.Padding(4);
            this.panelB1.Name = "panelB1";
            this.panelB1.Size = new System.Drawing.Size(66, 35);
            this.panelB1.TabIndex = 348;
            // 
            // textB1
            // 
            this.textB1.BackColor = System.Drawing.SystemColors.Window;
            this.textB1.Location = new System.Drawing.Point(4, 2);
            this.textB1.Margin = new System.Windows.Forms.Padding(4);
            this.textB1.Name = "textB1";
            this.textB1.ReadOnly = true;
            this.textB1.Size = new System.Drawing.Size(56, 22);
            this.textB1.TabIndex = 53;
            this.textB1.TabStop = false;
            this.textB1.TextChanged += new System.EventHandler(this.textB1_TextChanged);
            this.textB1.Leave += new System.EventHandler(this.textB1_Leave);
            // 
            // shapeContainer_1_B1
            // 
            this.shapeContainer_1_B1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_1_B1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_1_B1.Name = "shapeContainer_1_B1";
            this.shapeContainer_1_B1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_B1 });
            this.shapeContainer_1_B1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_1_B1.TabIndex = 54;
            this.shapeContainer_1_B1.TabStop = false;
            // 
            // LED_1_B1
            // 
            this.LED_1_B1.BackColor = System.Drawing.Color.Red;
            this.LED_1_B1.FillColor = System.Drawing.Color.Red;
            this.LED_1_B1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_B1.Location = new System.Drawing.Point(5, 26);
            this.LED_1_B1.Name = "LED_1_B1";
            this.LED_1_B1.Size = new System.Drawing.Size(10, 4);
            // 
            // panelA1
            // 
            this.panelA1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelA1.Controls.Add(this.textA1);
            this.panelA1.Controls.Add(this.shapeContainer_1_A1);
            this.panelA1.Location = new System.Drawing.Point(14, 112);
            this.panelA1.Margin = new System.Windows.Forms.Padding(4);
            this.panelA1.Name = "panelA1";
            this.panelA1.Size = new System.Drawing.Size(66, 35);
            this.panelA1.TabIndex = 347;
            // 
            // textA1
            // 
            this.textA1.BackColor = System.Drawing.SystemColors.Window;
            this.textA1.Location = new System.Drawing.Point(4, 2);
            this.textA1.Margin = new System.Windows.Forms.Padding(4);
            this.textA1.Name = "textA1";
            this.textA1.ReadOnly = true;
            this.textA1.Size = new System.Drawing.Size(56, 22);
            this.textA1.TabIndex = 29;
            this.textA1.TabStop = false;
            this.textA1.TextChanged += new System.EventHandler(this.textA1_TextChanged);
            this.textA1.Leave += new System.EventHandler(this.textA1_Leave);
            // 
            // shapeContainer_1_A1
            // 
            this.shapeContainer_1_A1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainer_1_A1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainer_1_A1.Name = "shapeContainer_1_A1";
            this.shapeContainer_1_A1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_A1 });
            this.shapeContainer_1_A1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainer_1_A1.TabIndex = 30;
            this.shapeContainer_1_A1.TabStop = false;
            // 
            // LED_1_A1
            // 
            this.LED_1_A1.BackColor = System.Drawing.Color.Red;
            this.LED_1_A1.FillColor = System.Drawing.Color.Red;
            this.LED_1_A1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_A1.Location = new System.Drawing.Point(5, 26);
            this.LED_1_A1.Name = "LED_1_A1";
            this.LED_1_A1.Size = new System.Drawing.Size(10, 4);
            // 
            // panel8
            // 
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Controls.Add(this.textOffsetpH);
            this.panel8.Controls.Add(this.shapeContainerChpH);
            this.panel8.Location = new System.Drawing.Point(78, 112);
            this.panel8.Margin = new System.Windows.Forms.Padding(4);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(66, 35);
            this.panel8.TabIndex = 371;
            // 
            // textOffsetpH
            // 
            this.textOffsetpH.BackColor = System.Drawing.SystemColors.Window;
            this.textOffsetpH.Location = new System.Drawing.Point(4, 2);
            this.textOffsetpH.Margin = new System.Windows.Forms.Padding(4);
            this.textOffsetpH.Name = "textOffsetpH";
            this.textOffsetpH.ReadOnly = true;
            this.textOffsetpH.Size = new System.Drawing.Size(56, 22);
            this.textOffsetpH.TabIndex = 31;
            this.textOffsetpH.TabStop = false;
            this.textOffsetpH.TextChanged += new System.EventHandler(this.textOffsetpH_TextChanged);
            this.textOffsetpH.Leave += new System.EventHandler(this.textOffsetpH_Leave);
            // 
            // shapeContainerChpH
            // 
            this.shapeContainerChpH.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerChpH.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerChpH.Name = "shapeContainerChpH";
            this.shapeContainerChpH.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.Ch1_2 });
            this.shapeContainerChpH.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerChpH.TabIndex = 32;
            this.shapeContainerChpH.TabStop = false;
            // 
            // Ch1_2
            // 
            this.Ch1_2.BackColor = System.Drawing.Color.Red;
            this.Ch1_2.FillColor = System.Drawing.Color.Red;
            this.Ch1_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch1_2.Location = new System.Drawing.Point(5, 26);
            this.Ch1_2.Name = "Ch1_2";
            this.Ch1_2.Size = new System.Drawing.Size(10, 4);
            // 
            // panel16
            // 
            this.panel16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel16.Controls.Add(this.textOffsetO2);
            this.panel16.Controls.Add(this.shapeContainerChO2);
            this.panel16.Location = new System.Drawing.Point(13, 112);
            this.panel16.Margin = new System.Windows.Forms.Padding(4);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(66, 35);
            this.panel16.TabIndex = 363;
            // 
            // textOffsetO2
            // 
            this.textOffsetO2.BackColor = System.Drawing.SystemColors.Window;
            this.textOffsetO2.Location = new System.Drawing.Point(4, 2);
            this.textOffsetO2.Margin = new System.Windows.Forms.Padding(4);
            this.textOffsetO2.Name = "textOffsetO2";
            this.textOffsetO2.ReadOnly = true;
            this.textOffsetO2.Size = new System.Drawing.Size(56, 22);
            this.textOffsetO2.TabIndex = 29;
            this.textOffsetO2.TabStop = false;
            this.textOffsetO2.TextChanged += new System.EventHandler(this.textOffsetO2_TextChanged);
            this.textOffsetO2.Leave += new System.EventHandler(this.textOffsetO2_Leave);
            // 
            // shapeContainerChO2
            // 
            this.shapeContainerChO2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerChO2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerChO2.Name = "shapeContainerChO2";
            this.shapeContainerChO2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.Ch1_1 });
            this.shapeContainerChO2.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerChO2.TabIndex = 30;
            this.shapeContainerChO2.TabStop = false;
            // 
            // Ch1_1
            // 
            this.Ch1_1.BackColor = System.Drawing.Color.Red;
            this.Ch1_1.FillColor = System.Drawing.Color.Red;
            this.Ch1_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch1_1.Location = new System.Drawing.Point(5, 26);
            this.Ch1_1.Name = "Ch1_1";
            this.Ch1_1.Size = new System.Drawing.Size(10, 4);
            // 
            // groupLED
            // 
            this.groupLED.Controls.Add(this.label4);
            this.groupLED.Controls.Add(this.label2);
            this.groupLED.Controls.Add(this.progressLEDCalibration2);
            this.groupLED.Controls.Add(this.radioLEDDisplayEmission);
            this.groupLED.Controls.Add(this.progressLEDCalibration1);
            this.groupLED.Controls.Add(this.checkAutoLED);
            this.groupLED.Controls.Add(this.radioLEDDisplayLED);
            this.groupLED.Controls.Add(this.panelH2);
            this.groupLED.Controls.Add(this.panelG2);
            this.groupLED.Controls.Add(this.panelF2);
            this.groupLED.Controls.Add(this.panelE2);
            this.groupLED.Controls.Add(this.panelD2);
            this.groupLED.Controls.Add(this.panelC2);
            this.groupLED.Controls.Add(this.panelB2);
            this.groupLED.Controls.Add(this.panelA2);
            this.groupLED.Controls.Add(this.panelH1);
            this.groupLED.Controls.Add(this.panelG1);
            this.groupLED.Controls.Add(this.panelF1);
            this.groupLED.Controls.Add(this.panelE1);
            this.groupLED.Controls.Add(this.panelD1);
            this.groupLED.Controls.Add(this.panelC1);
            this.groupLED.Controls.Add(this.panelB1);
            this.groupLED.Controls.Add(this.panelA1);
            this.groupLED.Location = new System.Drawing.Point(181, 13);
            this.groupLED.Name = "groupLED";
            this.groupLED.Size = new System.Drawing.Size(162, 430);
            this.groupLED.TabIndex = 379;
            this.groupLED.TabStop = false;
            this.groupLED.Text = "LED Calibration";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(103, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 16);
            this.label4.TabIndex = 389;
            this.label4.Text = "pH";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(36, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(25, 16);
            this.label2.TabIndex = 388;
            this.label2.Text = "O2";
            // 
            // progressLEDCalibration2
            // 
            this.progressLEDCalibration2.Location = new System.Drawing.Point(14, 410);
            this.progressLEDCalibration2.Name = "progressLEDCalibration2";
            this.progressLEDCalibration2.Size = new System.Drawing.Size(131, 10);
            this.progressLEDCalibration2.TabIndex = 387;
            // 
            // radioLEDDisplayEmission
            // 
            this.radioLEDDisplayEmission.AutoSize = true;
            this.radioLEDDisplayEmission.Location = new System.Drawing.Point(14, 58);
            this.radioLEDDisplayEmission.Name = "radioLEDDisplayEmission";
            this.radioLEDDisplayEmission.Size = new System.Drawing.Size(137, 20);
            this.radioLEDDisplayEmission.TabIndex = 365;
            this.radioLEDDisplayEmission.Text = "Display Emissions";
            this.radioLEDDisplayEmission.UseVisualStyleBackColor = true;
            this.radioLEDDisplayEmission.Click += new System.EventHandler(this.radioLEDDisplayEmission_Click_1);
            // 
            // progressLEDCalibration1
            // 
            this.progressLEDCalibration1.Location = new System.Drawing.Point(14, 394);
            this.progressLEDCalibration1.Name = "progressLEDCalibration1";
            this.progressLEDCalibration1.Size = new System.Drawing.Size(131, 10);
            this.progressLEDCalibration1.TabIndex = 386;
            // 
            // checkAutoLED
            // 
            this.checkAutoLED.AutoSize = true;
            this.checkAutoLED.Checked = true;
            this.checkAutoLED.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkAutoLED.Location = new System.Drawing.Point(14, 21);
            this.checkAutoLED.Name = "checkAutoLED";
            this.checkAutoLED.Size = new System.Drawing.Size(86, 20);
            this.checkAutoLED.TabIndex = 363;
            this.checkAutoLED.Text = "Automatic";
            this.checkAutoLED.UseVisualStyleBackColor = true;
            this.checkAutoLED.CheckedChanged += new System.EventHandler(this.checkAutoLED_CheckedChanged);
            // 
            // radioLEDDisplayLED
            // 
            this.radioLEDDisplayLED.AutoSize = true;
            this.radioLEDDisplayLED.Checked = true;
            this.radioLEDDisplayLED.Location = new System.Drawing.Point(14, 38);
            this.radioLEDDisplayLED.Name = "radioLEDDisplayLED";
            this.radioLEDDisplayLED.Size = new System.Drawing.Size(146, 20);
            this.radioLEDDisplayLED.TabIndex = 364;
            this.radioLEDDisplayLED.TabStop = true;
            this.radioLEDDisplayLED.Text = "Display LED Values";
            this.radioLEDDisplayLED.UseVisualStyleBackColor = true;
            this.radioLEDDisplayLED.Click += new System.EventHandler(this.radioLEDDisplayLED_Click_1);
            // 
            // groupDarkOffset
            // 
            this.groupDarkOffset.Controls.Add(this.label3);
            this.groupDarkOffset.Controls.Add(this.label1);
            this.groupDarkOffset.Controls.Add(this.progressOffsetCalibration);
            this.groupDarkOffset.Controls.Add(this.radioOffsetDisplayEmission);
            this.groupDarkOffset.Controls.Add(this.radioOffsetDisplayOffset);
            this.groupDarkOffset.Controls.Add(this.checkAutoOffset);
            this.groupDarkOffset.Controls.Add(this.panel8);
            this.groupDarkOffset.Controls.Add(this.panel16);
            this.groupDarkOffset.Location = new System.Drawing.Point(13, 13);
            this.groupDarkOffset.Name = "groupDarkOffset";
            this.groupDarkOffset.Size = new System.Drawing.Size(162, 430);
            this.groupDarkOffset.TabIndex = 380;
            this.groupDarkOffset.TabStop = false;
            this.groupDarkOffset.Text = "Dark Offset Calibration";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(98, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(26, 16);
            this.label3.TabIndex = 384;
            this.label3.Text = "pH";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(35, 92);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 16);
            this.label1.TabIndex = 383;
            this.label1.Text = "O2";
            // 
            // progressOffsetCalibration
            // 
            this.progressOffsetCalibration.Location = new System.Drawing.Point(13, 410);
            this.progressOffsetCalibration.Name = "progressOffsetCalibration";
            this.progressOffsetCalibration.Size = new System.Drawing.Size(131, 10);
            this.progressOffsetCalibration.TabIndex = 382;
            // 
            // radioOffsetDisplayEmission
            // 
            this.radioOffsetDisplayEmission.AutoSize = true;
            this.radioOffsetDisplayEmission.Location = new System.Drawing.Point(13, 58);
            this.radioOffsetDisplayEmission.Name = "radioOffsetDisplayEmission";
            this.radioOffsetDisplayEmission.Size = new System.Drawing.Size(137, 20);
            this.radioOffsetDisplayEmission.TabIndex = 381;
            this.radioOffsetDisplayEmission.Text = "Display Emissions";
            this.radioOffsetDisplayEmission.UseVisualStyleBackColor = true;
            this.radioOffsetDisplayEmission.Click += new System.EventHandler(this.radioOffsetDisplayEmission_Click_1);
            // 
            // radioOffsetDisplayOffset
            // 
            this.radioOffsetDisplayOffset.AutoSize = true;
            this.radioOffsetDisplayOffset.Checked = true;
            this.radioOffsetDisplayOffset.Location = new System.Drawing.Point(13, 38);
            this.radioOffsetDisplayOffset.Name = "radioOffsetDisplayOffset";
            this.radioOffsetDisplayOffset.Size = new System.Drawing.Size(116, 20);
            this.radioOffsetDisplayOffset.TabIndex = 380;
            this.radioOffsetDisplayOffset.TabStop = true;
            this.radioOffsetDisplayOffset.Text = "Display Offsets";
            this.radioOffsetDisplayOffset.UseVisualStyleBackColor = true;
            this.radioOffsetDisplayOffset.Click += new System.EventHandler(this.radioOffsetDisplayOffset_Click_1);
            // 
            // checkAutoOffset
            // 
            this.checkAutoOffset.AutoSize = true;
            this.checkAutoOffset.Checked = true;
            this.checkAutoOffset.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkAutoOffset.Location = new System.Drawing.Point(13, 21);
            this.checkAutoOffset.Name = "checkAutoOffset";
            this.checkAutoOffset.Size = new System.Drawing.Size(86, 20);
            this.checkAutoOffset.TabIndex = 379;
            this.checkAutoOffset.Text = "Automatic";
            this.checkAutoOffset.UseVisualStyleBackColor = true;
            this.checkAutoOffset.CheckedChanged += new System.EventHandler(this.checkAutoOffset_CheckedChanged);
            // 
            // ComboThings
            // 
            this.ComboThings.Controls.Add(this.comboThingsSelection);
            this.ComboThings.Location = new System.Drawing.Point(13, 449);
            this.ComboThings.Name = "ComboThings";
            this.ComboThings.Size = new System.Drawing.Size(151, 53);
            this.ComboThings.TabIndex = 381;
            this.ComboThings.TabStop = false;
            this.ComboThings.Text = "Things to Calibrate";
            // 
            // comboThingsSelection
            // 
            this.comboThingsSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboThingsSelection.FormattingEnabled = true;
            this.comboThingsSelection.Items.AddRange(new object[] {
            "Offset",
            "LED",
            "Offset & LED"});
            this.comboThingsSelection.Location = new System.Drawing.Point(12, 21);
            this.comboThingsSelection.Name = "comboThingsSelection";
            this.comboThingsSelection.Size = new System.Drawing.Size(130, 24);
            this.comboThingsSelection.TabIndex = 0;
            // 
            // buttonAbort
            // 
            this.buttonAbort.BackColor = System.Drawing.Color.FromArgb(192, 64, 0);
            this.buttonAbort.Location = new System.Drawing.Point(196, 454);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(117, 55);
            this.buttonAbort.TabIndex = 385;
            this.buttonAbort.Text = "Abort";
            this.buttonAbort.UseVisualStyleBackColor = false;
            this.buttonAbort.Visible = false;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click_1);
            // 
            // progressCalibration
            // 
            this.progressCalibration.Location = new System.Drawing.Point(181, 527);
            this.progressCalibration.Name = "progressCalibration";
            this.progressCalibration.Size = new System.Drawing.Size(162, 23);
            this.progressCalibration.TabIndex = 384;
            // 
            // buttonCalibrate
            // 
            this.buttonCalibrate.Location = new System.Drawing.Point(195, 454);
            this.buttonCalibrate.Name = "buttonCalibrate";
            this.buttonCalibrate.Size = new System.Drawing.Size(117, 55);
            this.buttonCalibrate.TabIndex = 383;
            this.buttonCalibrate.Text = "Calibrate";
            this.buttonCalibrate.UseVisualStyleBackColor = true;
            this.buttonCalibrate.Click += new System.EventHandler(this.buttonCalibrate_Click_1);
            // 
            // comboCalibrationSelection
            // 
            this.comboCalibrationSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCalibrationSelection.FormattingEnabled = true;
            this.comboCalibrationSelection.Location = new System.Drawing.Point(12, 21);
            this.comboCalibrationSelection.Name = "comboCalibrationSelection";
            this.comboCalibrationSelection.Size = new System.Drawing.Size(129, 24);
            this.comboCalibrationSelection.TabIndex = 0;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.comboCalibrationSelection);
            this.groupBox5.Location = new System.Drawing.Point(13, 506);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(150, 53);
            this.groupBox5.TabIndex = 382;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Analyte to Calibrate";
            // 
            // checkUseNewCalibration
            // 
            this.checkUseNewCalibration.AutoSize = true;
            this.checkUseNewCalibration.Location = new System.Drawing.Point(319, 455);
            this.checkUseNewCalibration.Name = "checkUseNewCalibration";
            this.checkUseNewCalibration.Size = new System.Drawing.Size(149, 20);
            this.checkUseNewCalibration.TabIndex = 387;
            this.checkUseNewCalibration.Text = "Use New Calibration";
            this.checkUseNewCalibration.UseVisualStyleBackColor = true;
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(348, 71);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(131, 41);
            this.buttonReset.TabIndex = 388;
            this.buttonReset.Text = "Reset Calibration";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // PreCalibrationSettings
            // 
            this.PreCalibrationSettings.Location = new System.Drawing.Point(348, 146);
            this.PreCalibrationSettings.Name = "PreCalibrationSettings";
            this.PreCalibrationSettings.Size = new System.Drawing.Size(131, 48);
            this.PreCalibrationSettings.TabIndex = 389;
            this.PreCalibrationSettings.Text = "Pre-Calibration Settings...";
            this.PreCalibrationSettings.UseVisualStyleBackColor = false;
            this.PreCalibrationSettings.Click += new System.EventHandler(this.PreCalibrationSettings_Click);
            // 
            // checkDoPreCalib
            // 
            this.checkDoPreCalib.AutoSize = true;
            this.checkDoPreCalib.Location = new System.Drawing.Point(349, 118);
            this.checkDoPreCalib.Name = "checkDoPreCalib";
            this.checkDoPreCalib.Size = new System.Drawing.Size(137, 20);
            this.checkDoPreCalib.TabIndex = 390;
            this.checkDoPreCalib.Text = "Do Pre-Calibration";
            this.checkDoPreCalib.UseVisualStyleBackColor = true;
            // 
            // checkDebugFile
            // 
            this.checkDebugFile.AutoSize = true;
            this.checkDebugFile.Location = new System.Drawing.Point(349, 208);
            this.checkDebugFile.Name = "checkDebugFile";
            this.checkDebugFile.Size = new System.Drawing.Size(136, 20);
            this.checkDebugFile.TabIndex = 391;
            this.checkDebugFile.Text = "Create Debug File";
            this.checkDebugFile.UseVisualStyleBackColor = true;
            // 
            // CalibrationTabStressTesterCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkDebugFile);
            this.Controls.Add(this.checkDoPreCalib);
            this.Controls.Add(this.PreCalibrationSettings);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.checkUseNewCalibration);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.progressCalibration);
            this.Controls.Add(this.buttonCalibrate);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.ComboThings);
            this.Controls.Add(this.groupDarkOffset);
            this.Controls.Add(this.groupLED);
            this.Controls.Add(this.buttonSaveCalib);
            this.Controls.Add(this.buttonLoadCalib);
            this.Controls.Add(this.buttonCalibParameters);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "CalibrationTabStressTesterCtrl";
            this.Size = new System.Drawing.Size(491, 565);
            this.panelH2.ResumeLayout(false);
            this.panelH2.PerformLayout();
            this.panelG2.ResumeLayout(false);
            this.panelG2.PerformLayout();
            this.panelF2.ResumeLayout(false);
            this.panelF2.PerformLayout();
            this.panelE2.ResumeLayout(false);
            this.panelE2.PerformLayout();
            this.panelD2.ResumeLayout(false);
            this.panelD2.PerformLayout();
            this.panelC2.ResumeLayout(false);
            this.panelC2.PerformLayout();
            this.panelB2.ResumeLayout(false);
            this.panelB2.PerformLayout();
            this.panelA2.ResumeLayout(false);
            this.panelA2.PerformLayout();
            this.panelH1.ResumeLayout(false);
            this.panelH1.PerformLayout();
            this.panelG1.ResumeLayout(false);
            this.panelG1.PerformLayout();
            this.panelF1.ResumeLayout(false);
            this.panelF1.PerformLayout();
            this.panelE1.ResumeLayout(false);
            this.panelE1.PerformLayout();
            this.panelD1.ResumeLayout(false);
            this.panelD1.PerformLayout();
            this.panelC1.ResumeLayout(false);
            this.panelC1.PerformLayout();
            this.panelB1.ResumeLayout(false);
            this.panelB1.PerformLayout();
            this.panelA1.ResumeLayout(false);
            this.panelA1.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            this.groupLED.ResumeLayout(false);
            this.groupLED.PerformLayout();
            this.groupDarkOffset.ResumeLayout(false);
            this.groupDarkOffset.PerformLayout();
            this.ComboThings.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button buttonCalibParameters;
        private System.Windows.Forms.Button buttonSaveCalib;
        private System.Windows.Forms.Button buttonLoadCalib;
        private System.Windows.Forms.Panel panelH2;
        private System.Windows.Forms.TextBox textH2;
        private System.Windows.Forms.Panel panelG2;
        private System.Windows.Forms.TextBox textG2;
        private System.Windows.Forms.Panel panelF2;
        private System.Windows.Forms.TextBox textF2;
        private System.Windows.Forms.Panel panelE2;
        private System.Windows.Forms.TextBox textE2;
        private System.Windows.Forms.Panel panelD2;
        private System.Windows.Forms.TextBox textD2;
        private System.Windows.Forms.Panel panelC2;
        private System.Windows.Forms.TextBox textC2;
        private System.Windows.Forms.Panel panelB2;
        private System.Windows.Forms.TextBox textB2;
        private System.Windows.Forms.Panel panelA2;
        private System.Windows.Forms.TextBox textA2;
        private System.Windows.Forms.Panel panelH1;
        private System.Windows.Forms.TextBox textH1;
        private System.Windows.Forms.Panel panelG1;
        private System.Windows.Forms.TextBox textG1;
        private System.Windows.Forms.Panel panelF1;
        private System.Windows.Forms.TextBox textF1;
        private System.Windows.Forms.Panel panelE1;
        private System.Windows.Forms.TextBox textE1;
        private System.Windows.Forms.Panel panelD1;
        private System.Windows.Forms.TextBox textD1;
        private System.Windows.Forms.Panel panelC1;
        private System.Windows.Forms.TextBox textC1;
        private System.Windows.Forms.Panel panelB1;
        private System.Windows.Forms.TextBox textB1;
        private System.Windows.Forms.Panel panelA1;
        private System.Windows.Forms.TextBox textA1;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.TextBox textOffsetpH;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.TextBox textOffsetO2;
        private System.Windows.Forms.GroupBox groupLED;
        private System.Windows.Forms.GroupBox groupDarkOffset;
        private System.Windows.Forms.GroupBox ComboThings;
        private System.Windows.Forms.ComboBox comboThingsSelection;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.ProgressBar progressCalibration;
        private System.Windows.Forms.Button buttonCalibrate;
        private System.Windows.Forms.CheckBox checkAutoLED;
        private System.Windows.Forms.RadioButton radioLEDDisplayEmission;
        private System.Windows.Forms.RadioButton radioLEDDisplayLED;
        private System.Windows.Forms.ProgressBar progressLEDCalibration2;
        private System.Windows.Forms.ProgressBar progressLEDCalibration1;
        private System.Windows.Forms.CheckBox checkAutoOffset;
        private System.Windows.Forms.RadioButton radioOffsetDisplayEmission;
        private System.Windows.Forms.RadioButton radioOffsetDisplayOffset;
        private System.Windows.Forms.ProgressBar progressOffsetCalibration;
        private System.Windows.Forms.ComboBox comboCalibrationSelection;
        private System.Windows.Forms.GroupBox groupBox5;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_2_H1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_2_H1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_2_G1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_2_G1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_2_F1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_2_F1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_2_E1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_2_E1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_2_D1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_2_D1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_2_C1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_2_C1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_2_B1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_2_B1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_2_A1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_2_A1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_1_H1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_1_H1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_1_G1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_1_G1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_1_F1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_1_F1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_1_E1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_1_E1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_1_D1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_1_D1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_1_C1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_1_C1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_1_B1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_1_B1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainer_1_A1;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape LED_1_A1;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainerChpH;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape Ch1_2;
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer shapeContainerChO2;
        private Microsoft.VisualBasic.PowerPacks.RectangleShape Ch1_1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkUseNewCalibration;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button PreCalibrationSettings;
        private System.Windows.Forms.CheckBox checkDoPreCalib;
        private System.Windows.Forms.CheckBox checkDebugFile;
    }
}
