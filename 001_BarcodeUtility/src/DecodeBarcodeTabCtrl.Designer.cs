using System.Windows.Forms;

namespace BarcodeUtility
{
    partial class DecodeBarcodeTabCtrl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textCartridgeType = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textCartridgeLot = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textCartridgeSerial = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.textT4 = new System.Windows.Forms.TextBox();
            this.textV4_4 = new System.Windows.Forms.TextBox();
            this.textV3_4 = new System.Windows.Forms.TextBox();
            this.textV2_4 = new System.Windows.Forms.TextBox();
            this.textV1_4 = new System.Windows.Forms.TextBox();
            this.textType4 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textT3 = new System.Windows.Forms.TextBox();
            this.textV4_3 = new System.Windows.Forms.TextBox();
            this.textV3_3 = new System.Windows.Forms.TextBox();
            this.textV2_3 = new System.Windows.Forms.TextBox();
            this.textV1_3 = new System.Windows.Forms.TextBox();
            this.textType3 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textT2 = new System.Windows.Forms.TextBox();
            this.textV4_2 = new System.Windows.Forms.TextBox();
            this.textV3_2 = new System.Windows.Forms.TextBox();
            this.textV2_2 = new System.Windows.Forms.TextBox();
            this.textV1_2 = new System.Windows.Forms.TextBox();
            this.textType2 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textT1 = new System.Windows.Forms.TextBox();
            this.textV4_1 = new System.Windows.Forms.TextBox();
            this.textV3_1 = new System.Windows.Forms.TextBox();
            this.textV2_1 = new System.Windows.Forms.TextBox();
            this.textV1_1 = new System.Windows.Forms.TextBox();
            this.textType1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonDecodeCartridge = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textFullCartridge = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.textPlateOrientation = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.textPlateLot = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.textPlateSerial = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.textPlateType = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.buttonDecodePlate = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.textFullPlate = new System.Windows.Forms.TextBox();
            this.buttonTrigger = new System.Windows.Forms.Button();
            this.buttonTrigger2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.buttonDecodeCartridge);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.textFullCartridge);
            this.groupBox1.Location = new System.Drawing.Point(5, 55);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(463, 287);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Cartridge Info";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textCartridgeType);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.textCartridgeLot);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.textCartridgeSerial);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(13, 46);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(439, 56);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "General Info";
            // 
            // textCartridgeType
            // 
            this.textCartridgeType.BackColor = System.Drawing.SystemColors.Window;
            this.textCartridgeType.Location = new System.Drawing.Point(74, 21);
            this.textCartridgeType.Name = "textCartridgeType";
            this.textCartridgeType.ReadOnly = true;
            this.textCartridgeType.Size = new System.Drawing.Size(73, 20);
            this.textCartridgeType.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Type:";
            // 
            // textCartridgeLot
            // 
            this.textCartridgeLot.BackColor = System.Drawing.SystemColors.Window;
            this.textCartridgeLot.Location = new System.Drawing.Point(342, 21);
            this.textCartridgeLot.Name = "textCartridgeLot";
            this.textCartridgeLot.ReadOnly = true;
            this.textCartridgeLot.Size = new System.Drawing.Size(73, 20);
            this.textCartridgeLot.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(296, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Lot #:";
            // 
            // textCartridgeSerial
            // 
            this.textCartridgeSerial.BackColor = System.Drawing.SystemColors.Window;
            this.textCartridgeSerial.Location = new System.Drawing.Point(217, 21);
            this.textCartridgeSerial.Name = "textCartridgeSerial";
            this.textCartridgeSerial.ReadOnly = true;
            this.textCartridgeSerial.Size = new System.Drawing.Size(73, 20);
            this.textCartridgeSerial.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(155, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Serial #:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.textT4);
            this.groupBox2.Controls.Add(this.textV4_4);
            this.groupBox2.Controls.Add(this.textV3_4);
            this.groupBox2.Controls.Add(this.textV2_4);
            this.groupBox2.Controls.Add(this.textV1_4);
            this.groupBox2.Controls.Add(this.textType4);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.textT3);
            this.groupBox2.Controls.Add(this.textV4_3);
            this.groupBox2.Controls.Add(this.textV3_3);
            this.groupBox2.Controls.Add(this.textV2_3);
            this.groupBox2.Controls.Add(this.textV1_3);
            this.groupBox2.Controls.Add(this.textType3);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.textT2);
            this.groupBox2.Controls.Add(this.textV4_2);
            this.groupBox2.Controls.Add(this.textV3_2);
            this.groupBox2.Controls.Add(this.textV2_2);
            this.groupBox2.Controls.Add(this.textV1_2);
            this.groupBox2.Controls.Add(this.textType2);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.textT1);
            this.groupBox2.Controls.Add(this.textV4_1);
            this.groupBox2.Controls.Add(this.textV3_1);
            this.groupBox2.Controls.Add(this.textV2_1);
            this.groupBox2.Controls.Add(this.textV1_1);
            this.groupBox2.Controls.Add(this.textType1);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(13, 118);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(439, 153);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Sensors Info";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(377, 18);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(38, 13);
            this.label14.TabIndex = 33;
            this.label14.Text = "Target";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(320, 20);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(20, 13);
            this.label13.TabIndex = 32;
            this.label13.Text = "V4";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(260, 18);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(20, 13);
            this.label12.TabIndex = 31;
            this.label12.Text = "V3";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(197, 18);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(20, 13);
            this.label11.TabIndex = 30;
            this.label11.Text = "V2";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(137, 18);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(20, 13);
            this.label10.TabIndex = 29;
            this.label10.Text = "V1";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(71, 19);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(31, 13);
            this.label9.TabIndex = 28;
            this.label9.Text = "Type";
            // 
            // textT4
            // 
            this.textT4.BackColor = System.Drawing.SystemColors.Window;
            this.textT4.Location = new System.Drawing.Point(371, 121);
            this.textT4.Name = "textT4";
            this.textT4.ReadOnly = true;
            this.textT4.Size = new System.Drawing.Size(59, 20);
            this.textT4.TabIndex = 27;
            //
            // textV4_4
            //
            this.textV4_4.BackColor = System.Drawing.SystemColors.Window;
            this.textV4_4.Location = new System.Drawing.Point(301, 121);
            this.textV4_4.Name = "textV4_4";
            this.textV4_4.ReadOnly = true;
            this.textV4_4.Size = new System.Drawing.Size(60, 20);
            this.textV4_4.TabIndex = 26;
            //
            // textV3_4
            //
            this.textV3_4.BackColor = System.Drawing.SystemColors.Window;
            this.textV3_4.Location = new System.Drawing.Point(239, 121);
            this.textV3_4.Name = "textV3_4";
            this.textV3_4.ReadOnly = true;
            this.textV3_4.Size = new System.Drawing.Size(60, 20);
            this.textV3_4.TabIndex = 25;
            //
            // textV2_4
            //
            this.textV2_4.BackColor = System.Drawing.SystemColors.Window;
            this.textV2_4.Location = new System.Drawing.Point(177, 121);
            this.textV2_4.Name = "textV2_4";
            this.textV2_4.ReadOnly = true;
            this.textV2_4.Size = new System.Drawing.Size(60, 20);
            this.textV2_4.TabIndex = 24;
            //
            // textV1_4
            //
            this.textV1_4.BackColor = System.Drawing.SystemColors.Window;
            this.textV1_4.Location = new System.Drawing.Point(115, 121);
            this.textV1_4.Name = "textV1_4";
            this.textV1_4.ReadOnly = true;
            this.textV1_4.Size = new System.Drawing.Size(60, 20);
            this.textV1_4.TabIndex = 23;
            //
            // textType4
            //
            this.textType4.BackColor = System.Drawing.SystemColors.Window;
            this.textType4.Location = new System.Drawing.Point(69, 121);
            this.textType4.Name = "textType4";
            this.textType4.ReadOnly = true;
            this.textType4.Size = new System.Drawing.Size(43, 20);
            this.textType4.TabIndex = 22;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 124);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(13, 13);
            this.label8.TabIndex = 21;
            this.label8.Text = "4";
            // 
            // textT3
            // 
            this.textT3.BackColor = System.Drawing.SystemColors.Window;
            this.textT3.Location = new System.Drawing.Point(371, 93);
            this.textT3.Name = "textT3";
            this.textT3.ReadOnly = true;
            this.textT3.Size = new System.Drawing.Size(59, 20);
            this.textT3.TabIndex = 20;
            //
            // textV4_3
            //
            this.textV4_3.BackColor = System.Drawing.SystemColors.Window;
            this.textV4_3.Location = new System.Drawing.Point(301, 93);
            this.textV4_3.Name = "textV4_3";
            this.textV4_3.ReadOnly = true;
            this.textV4_3.Size = new System.Drawing.Size(60, 20);
            this.textV4_3.TabIndex = 19;
            //
            // textV3_3
            //
            this.textV3_3.BackColor = System.Drawing.SystemColors.Window;
            this.textV3_3.Location = new System.Drawing.Point(239, 93);
            this.textV3_3.Name = "textV3_3";
            this.textV3_3.ReadOnly = true;
            this.textV3_3.Size = new System.Drawing.Size(60, 20);
            this.textV3_3.TabIndex = 18;
            //
            // textV2_3
            //
            this.textV2_3.BackColor = System.Drawing.SystemColors.Window;
            this.textV2_3.Location = new System.Drawing.Point(177, 93);
            this.textV2_3.Name = "textV2_3";
            this.textV2_3.ReadOnly = true;
            this.textV2_3.Size = new System.Drawing.Size(60, 20);
            this.textV2_3.TabIndex = 17;
            //
            // textV1_3
            //
            this.textV1_3.BackColor = System.Drawing.SystemColors.Window;
            this.textV1_3.Location = new System.Drawing.Point(115, 93);
            this.textV1_3.Name = "textV1_3";
            this.textV1_3.ReadOnly = true;
            this.textV1_3.Size = new System.Drawing.Size(60, 20);
            this.textV1_3.TabIndex = 16;
            //
            // textType3
            //
            this.textType3.BackColor = System.Drawing.SystemColors.Window;
            this.textType3.Location = new System.Drawing.Point(69, 93);
            this.textType3.Name = "textType3";
            this.textType3.ReadOnly = true;
            this.textType3.Size = new System.Drawing.Size(43, 20);
            this.textType3.TabIndex = 15;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 96);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(36, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "3 (O2)";
            // 
            // textT2
            // 
            this.textT2.BackColor = System.Drawing.SystemColors.Window;
            this.textT2.Location = new System.Drawing.Point(371, 66);
            this.textT2.Name = "textT2";
            this.textT2.ReadOnly = true;
            this.textT2.Size = new System.Drawing.Size(59, 20);
            this.textT2.TabIndex = 13;
            //
            // textV4_2
            //
            this.textV4_2.BackColor = System.Drawing.SystemColors.Window;
            this.textV4_2.Location = new System.Drawing.Point(301, 66);
            this.textV4_2.Name = "textV4_2";
            this.textV4_2.ReadOnly = true;
            this.textV4_2.Size = new System.Drawing.Size(60, 20);
            this.textV4_2.TabIndex = 12;
            //
            // textV3_2
            //
            this.textV3_2.BackColor = System.Drawing.SystemColors.Window;
            this.textV3_2.Location = new System.Drawing.Point(239, 66);
            this.textV3_2.Name = "textV3_2";
            this.textV3_2.ReadOnly = true;
            this.textV3_2.Size = new System.Drawing.Size(60, 20);
            this.textV3_2.TabIndex = 11;
            //
            // textV2_2
            //
            this.textV2_2.BackColor = System.Drawing.SystemColors.Window;
            this.textV2_2.Location = new System.Drawing.Point(177, 66);
            this.textV2_2.Name = "textV2_2";
            this.textV2_2.ReadOnly = true;
            this.textV2_2.Size = new System.Drawing.Size(60, 20);
            this.textV2_2.TabIndex = 10;
            //
            // textV1_2
            //
            this.textV1_2.BackColor = System.Drawing.SystemColors.Window;
            this.textV1_2.Location = new System.Drawing.Point(115, 66);
            this.textV1_2.Name = "textV1_2";
            this.textV1_2.ReadOnly = true;
            this.textV1_2.Size = new System.Drawing.Size(60, 20);
            this.textV1_2.TabIndex = 9;
            //
            // textType2
            //
            this.textType2.BackColor = System.Drawing.SystemColors.Window;
            this.textType2.Location = new System.Drawing.Point(69, 66);
            this.textType2.Name = "textType2";
            this.textType2.ReadOnly = true;
            this.textType2.Size = new System.Drawing.Size(43, 20);
            this.textType2.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 69);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "2 (CO2)";
            // 
            // textT1
            // 
            this.textT1.BackColor = System.Drawing.SystemColors.Window;
            this.textT1.Location = new System.Drawing.Point(371, 40);
            this.textT1.Name = "textT1";
            this.textT1.ReadOnly = true;
            this.textT1.Size = new System.Drawing.Size(59, 20);
            this.textT1.TabIndex = 6;
            //
            // textV4_1
            //
            this.textV4_1.BackColor = System.Drawing.SystemColors.Window;
            this.textV4_1.Location = new System.Drawing.Point(301, 40);
            this.textV4_1.Name = "textV4_1";
            this.textV4_1.ReadOnly = true;
            this.textV4_1.Size = new System.Drawing.Size(60, 20);
            this.textV4_1.TabIndex = 5;
            //
            // textV3_1
            //
            this.textV3_1.BackColor = System.Drawing.SystemColors.Window;
            this.textV3_1.Location = new System.Drawing.Point(239, 40);
            this.textV3_1.Name = "textV3_1";
            this.textV3_1.ReadOnly = true;
            this.textV3_1.Size = new System.Drawing.Size(60, 20);
            this.textV3_1.TabIndex = 4;
            //
            // textV2_1
            //
            this.textV2_1.BackColor = System.Drawing.SystemColors.Window;
            this.textV2_1.Location = new System.Drawing.Point(177, 40);
            this.textV2_1.Name = "textV2_1";
            this.textV2_1.ReadOnly = true;
            this.textV2_1.Size = new System.Drawing.Size(60, 20);
            this.textV2_1.TabIndex = 3;
            //
            // textV1_1
            //
            this.textV1_1.BackColor = System.Drawing.SystemColors.Window;
            this.textV1_1.Location = new System.Drawing.Point(115, 40);
            this.textV1_1.Name = "textV1_1";
            this.textV1_1.ReadOnly = true;
            this.textV1_1.Size = new System.Drawing.Size(60, 20);
            this.textV1_1.TabIndex = 2;
            //
            // textType1
            //
            this.textType1.BackColor = System.Drawing.SystemColors.Window;
            this.textType1.Location = new System.Drawing.Point(69, 40);
            this.textType1.Name = "textType1";
            this.textType1.ReadOnly = true;
            this.textType1.Size = new System.Drawing.Size(43, 20);
            this.textType1.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(36, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "1 (pH)";
            // 
            // buttonDecodeCartridge
            // 
            this.buttonDecodeCartridge.Location = new System.Drawing.Point(377, 18);
            this.buttonDecodeCartridge.Name = "buttonDecodeCartridge";
            this.buttonDecodeCartridge.Size = new System.Drawing.Size(75, 23);
            this.buttonDecodeCartridge.TabIndex = 2;
            this.buttonDecodeCartridge.Text = "Decode";
            this.buttonDecodeCartridge.UseVisualStyleBackColor = true;
            this.buttonDecodeCartridge.Click += new System.EventHandler(this.buttonDecodeCartridge_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Full String:";
            // 
            // textFullCartridge
            // 
            this.textFullCartridge.Location = new System.Drawing.Point(85, 18);
            this.textFullCartridge.Name = "textFullCartridge";
            this.textFullCartridge.Size = new System.Drawing.Size(286, 20);
            this.textFullCartridge.TabIndex = 0;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.textPlateOrientation);
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Controls.Add(this.textPlateLot);
            this.groupBox4.Controls.Add(this.label18);
            this.groupBox4.Controls.Add(this.textPlateSerial);
            this.groupBox4.Controls.Add(this.label17);
            this.groupBox4.Controls.Add(this.textPlateType);
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.buttonDecodePlate);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.textFullPlate);
            this.groupBox4.Location = new System.Drawing.Point(5, 348);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(461, 132);
            this.groupBox4.TabIndex = 14;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Plate Info";
            // 
            // textPlateOrientation
            // 
            this.textPlateOrientation.BackColor = System.Drawing.SystemColors.Window;
            this.textPlateOrientation.Location = new System.Drawing.Point(102, 91);
            this.textPlateOrientation.Name = "textPlateOrientation";
            this.textPlateOrientation.ReadOnly = true;
            this.textPlateOrientation.Size = new System.Drawing.Size(73, 20);
            this.textPlateOrientation.TabIndex = 13;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(23, 94);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(61, 13);
            this.label19.TabIndex = 12;
            this.label19.Text = "Orientation:";
            // 
            // textPlateLot
            // 
            this.textPlateLot.BackColor = System.Drawing.SystemColors.Window;
            this.textPlateLot.Location = new System.Drawing.Point(378, 59);
            this.textPlateLot.Name = "textPlateLot";
            this.textPlateLot.ReadOnly = true;
            this.textPlateLot.Size = new System.Drawing.Size(73, 20);
            this.textPlateLot.TabIndex = 11;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(322, 62);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(35, 13);
            this.label18.TabIndex = 10;
            this.label18.Text = "Lot #:";
            // 
            // textPlateSerial
            // 
            this.textPlateSerial.BackColor = System.Drawing.SystemColors.Window;
            this.textPlateSerial.Location = new System.Drawing.Point(239, 59);
            this.textPlateSerial.Name = "textPlateSerial";
            this.textPlateSerial.ReadOnly = true;
            this.textPlateSerial.Size = new System.Drawing.Size(73, 20);
            this.textPlateSerial.TabIndex = 9;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(179, 62);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(46, 13);
            this.label17.TabIndex = 8;
            this.label17.Text = "Serial #:";
            // 
            // textPlateType
            // 
            this.textPlateType.BackColor = System.Drawing.SystemColors.Window;
            this.textPlateType.Location = new System.Drawing.Point(102, 62);
            this.textPlateType.Name = "textPlateType";
            this.textPlateType.ReadOnly = true;
            this.textPlateType.Size = new System.Drawing.Size(73, 20);
            this.textPlateType.TabIndex = 7;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(23, 62);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(34, 13);
            this.label16.TabIndex = 6;
            this.label16.Text = "Type:";
            // 
            // buttonDecodePlate
            // 
            this.buttonDecodePlate.Location = new System.Drawing.Point(378, 21);
            this.buttonDecodePlate.Name = "buttonDecodePlate";
            this.buttonDecodePlate.Size = new System.Drawing.Size(75, 23);
            this.buttonDecodePlate.TabIndex = 5;
            this.buttonDecodePlate.Text = "Decode";
            this.buttonDecodePlate.UseVisualStyleBackColor = true;
            this.buttonDecodePlate.Click += new System.EventHandler(this.buttonDecodePlate_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(10, 24);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 13);
            this.label15.TabIndex = 4;
            this.label15.Text = "Full String:";
            // 
            // textFullPlate
            // 
            this.textFullPlate.Location = new System.Drawing.Point(85, 21);
            this.textFullPlate.Name = "textFullPlate";
            this.textFullPlate.Size = new System.Drawing.Size(287, 20);
            this.textFullPlate.TabIndex = 3;
            // 
            // buttonTrigger
            // 
            this.buttonTrigger.Location = new System.Drawing.Point(5, 12);
            this.buttonTrigger.Name = "buttonTrigger";
            this.buttonTrigger.Size = new System.Drawing.Size(131, 26);
            this.buttonTrigger.TabIndex = 15;
            this.buttonTrigger.Text = "Read Cartridge";
            this.buttonTrigger.UseVisualStyleBackColor = true;
            this.buttonTrigger.Click += new System.EventHandler(this.buttonTrigger_Click);
            // 
            // buttonTrigger2
            // 
            this.buttonTrigger2.Location = new System.Drawing.Point(142, 12);
            this.buttonTrigger2.Name = "buttonTrigger2";
            this.buttonTrigger2.Size = new System.Drawing.Size(131, 26);
            this.buttonTrigger2.TabIndex = 16;
            this.buttonTrigger2.Text = "Read Plate";
            this.buttonTrigger2.UseVisualStyleBackColor = true;
            this.buttonTrigger2.Click += new System.EventHandler(this.buttonTrigger2_Click);
            // 
            // DecodeBarcodeTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonTrigger2);
            this.Controls.Add(this.buttonTrigger);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox1);
            this.Name = "DecodeBarcodeTabCtrl";
            this.Size = new System.Drawing.Size(482, 494);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private GroupBox groupBox1;
        private GroupBox groupBox3;
        private TextBox textCartridgeType;
        private Label label2;
        private TextBox textCartridgeLot;
        private Label label4;
        private TextBox textCartridgeSerial;
        private Label label3;
        private GroupBox groupBox2;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label9;
        private TextBox textT4;
        private TextBox textV4_4;
        private TextBox textV3_4;
        private TextBox textV2_4;
        private TextBox textV1_4;
        private TextBox textType4;
        private Label label8;
        private TextBox textT3;
        private TextBox textV4_3;
        private TextBox textV3_3;
        private TextBox textV2_3;
        private TextBox textV1_3;
        private TextBox textType3;
        private Label label7;
        private TextBox textT2;
        private TextBox textV4_2;
        private TextBox textV3_2;
        private TextBox textV2_2;
        private TextBox textV1_2;
        private TextBox textType2;
        private Label label6;
        private TextBox textT1;
        private TextBox textV4_1;
        private TextBox textV3_1;
        private TextBox textV2_1;
        private TextBox textV1_1;
        private TextBox textType1;
        private Label label5;
        private Button buttonDecodeCartridge;
        private Label label1;
        private TextBox textFullCartridge;
        private GroupBox groupBox4;
        private TextBox textPlateOrientation;
        private Label label19;
        private TextBox textPlateLot;
        private Label label18;
        private TextBox textPlateSerial;
        private Label label17;
        private TextBox textPlateType;
        private Label label16;
        private Button buttonDecodePlate;
        private Label label15;
        private TextBox textFullPlate;
        private Button buttonTrigger;
        private Button buttonTrigger2;
    }
}
