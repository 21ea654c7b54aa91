/*
 * Positions grid buttons, a channel panel and per-cell LED panels, and hooks up their event
 * handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;

namespace TorviNia
{
    public partial class LEDTabCtrl : UserControl
    {
        private void InitializeComponentPart2()
        {
            // LED_3_A1
            LED_3_A1.FillColor = Color.Gray;
            LED_3_A1.FillStyle = FillStyle.Solid;
            LED_3_A1.Location = new Point(45, 25);
            LED_3_A1.Name = "LED_3_A1";
            LED_3_A1.Size = new Size(7, 5);
            LED_3_A1.Visible = false;

            // buttonLEDCol1
            buttonLEDCol1.Enabled = false;
            buttonLEDCol1.Location = new Point(61, 64);
            buttonLEDCol1.Name = "buttonLEDCol1";
            buttonLEDCol1.Size = new Size(43, 24);
            buttonLEDCol1.TabIndex = 8;
            buttonLEDCol1.Text = "1";
            buttonLEDCol1.UseVisualStyleBackColor = true;
            buttonLEDCol1.Click += new EventHandler(buttonLEDCol1_Click);

            // buttonLEDCol2
            buttonLEDCol2.Enabled = false;
            buttonLEDCol2.Location = new Point(126, 64);
            buttonLEDCol2.Name = "buttonLEDCol2";
            buttonLEDCol2.Size = new Size(43, 24);
            buttonLEDCol2.TabIndex = 9;
            buttonLEDCol2.Text = "2";
            buttonLEDCol2.UseVisualStyleBackColor = true;
            buttonLEDCol2.Click += new EventHandler(buttonLEDCol2_Click);

            // buttonLEDCol3
            buttonLEDCol3.Enabled = false;
            buttonLEDCol3.Location = new Point(191, 64);
            buttonLEDCol3.Name = "buttonLEDCol3";
            buttonLEDCol3.Size = new Size(43, 24);
            buttonLEDCol3.TabIndex = 10;
            buttonLEDCol3.Text = "3";
            buttonLEDCol3.UseVisualStyleBackColor = true;
            buttonLEDCol3.Click += new EventHandler(buttonLEDCol3_Click);

            // buttonLEDCol4
            buttonLEDCol4.Enabled = false;
            buttonLEDCol4.Location = new Point(256, 64);
            buttonLEDCol4.Name = "buttonLEDCol4";
            buttonLEDCol4.Size = new Size(43, 24);
            buttonLEDCol4.TabIndex = 11;
            buttonLEDCol4.Text = "4";
            buttonLEDCol4.UseVisualStyleBackColor = true;
            buttonLEDCol4.Click += new EventHandler(buttonLEDCol4_Click);

            // buttonLEDCol5
            buttonLEDCol5.Enabled = false;
            buttonLEDCol5.Location = new Point(321, 64);
            buttonLEDCol5.Name = "buttonLEDCol5";
            buttonLEDCol5.Size = new Size(43, 24);
            buttonLEDCol5.TabIndex = 12;
            buttonLEDCol5.Text = "5";
            buttonLEDCol5.UseVisualStyleBackColor = true;
            buttonLEDCol5.Click += new EventHandler(buttonLEDCol5_Click);

            // buttonLEDCol6
            buttonLEDCol6.Enabled = false;
            buttonLEDCol6.Location = new Point(386, 64);
            buttonLEDCol6.Name = "buttonLEDCol6";
            buttonLEDCol6.Size = new Size(43, 24);
            buttonLEDCol6.TabIndex = 13;
            buttonLEDCol6.Text = "6";
            buttonLEDCol6.UseVisualStyleBackColor = true;
            buttonLEDCol6.Click += new EventHandler(buttonLEDCol6_Click);

            // buttonLEDCol7
            buttonLEDCol7.Enabled = false;
            buttonLEDCol7.Location = new Point(451, 64);
            buttonLEDCol7.Name = "buttonLEDCol7";
            buttonLEDCol7.Size = new Size(43, 24);
            buttonLEDCol7.TabIndex = 14;
            buttonLEDCol7.Text = "7";
            buttonLEDCol7.UseVisualStyleBackColor = true;

            // buttonLEDCol8
            buttonLEDCol8.Enabled = false;
            buttonLEDCol8.Location = new Point(516, 64);
            buttonLEDCol8.Name = "buttonLEDCol8";
            buttonLEDCol8.Size = new Size(43, 24);
            buttonLEDCol8.TabIndex = 15;
            buttonLEDCol8.Text = "8";
            buttonLEDCol8.UseVisualStyleBackColor = true;

            // buttonLEDCol9
            buttonLEDCol9.Enabled = false;
            buttonLEDCol9.Location = new Point(581, 64);
            buttonLEDCol9.Name = "buttonLEDCol9";
            buttonLEDCol9.Size = new Size(43, 24);
            buttonLEDCol9.TabIndex = 16;
            buttonLEDCol9.Text = "9";
            buttonLEDCol9.UseVisualStyleBackColor = true;

            // buttonLEDCol10
            buttonLEDCol10.Enabled = false;
            buttonLEDCol10.Location = new Point(646, 64);
            buttonLEDCol10.Name = "buttonLEDCol10";
            buttonLEDCol10.Size = new Size(43, 24);
            buttonLEDCol10.TabIndex = 17;
            buttonLEDCol10.Text = "10";
            buttonLEDCol10.UseVisualStyleBackColor = true;

            // buttonLEDCol11
            buttonLEDCol11.Enabled = false;
            buttonLEDCol11.Location = new Point(711, 64);
            buttonLEDCol11.Name = "buttonLEDCol11";
            buttonLEDCol11.Size = new Size(43, 24);
            buttonLEDCol11.TabIndex = 18;
            buttonLEDCol11.Text = "11";
            buttonLEDCol11.UseVisualStyleBackColor = true;

            // buttonLEDCol12
            buttonLEDCol12.Enabled = false;
            buttonLEDCol12.Location = new Point(776, 64);
            buttonLEDCol12.Name = "buttonLEDCol12";
            buttonLEDCol12.Size = new Size(43, 24);
            buttonLEDCol12.TabIndex = 19;
            buttonLEDCol12.Text = "12";
            buttonLEDCol12.UseVisualStyleBackColor = true;

            // buttonLEDRowA
            buttonLEDRowA.Location = new Point(4, 96);
            buttonLEDRowA.Name = "buttonLEDRowA";
            buttonLEDRowA.Size = new Size(43, 24);
            buttonLEDRowA.TabIndex = 20;
            buttonLEDRowA.Text = "A";
            buttonLEDRowA.UseVisualStyleBackColor = true;
            buttonLEDRowA.Click += new EventHandler(buttonLEDRowA_Click);

            // buttonLEDRowB
            buttonLEDRowB.Location = new Point(4, 130);
            buttonLEDRowB.Name = "buttonLEDRowB";
            buttonLEDRowB.Size = new Size(43, 24);
            buttonLEDRowB.TabIndex = 21;
            buttonLEDRowB.Text = "B";
            buttonLEDRowB.UseVisualStyleBackColor = true;
            buttonLEDRowB.Click += new EventHandler(buttonLEDRowB_Click);

            // buttonLEDRowC
            buttonLEDRowC.Location = new Point(4, 164);
            buttonLEDRowC.Name = "buttonLEDRowC";
            buttonLEDRowC.Size = new Size(43, 24);
            buttonLEDRowC.TabIndex = 22;
            buttonLEDRowC.Text = "C";
            buttonLEDRowC.UseVisualStyleBackColor = true;
            buttonLEDRowC.Click += new EventHandler(buttonLEDRowC_Click);

            // buttonLEDRowD
            buttonLEDRowD.Location = new Point(4, 198);
            buttonLEDRowD.Name = "buttonLEDRowD";
            buttonLEDRowD.Size = new Size(43, 24);
            buttonLEDRowD.TabIndex = 23;
            buttonLEDRowD.Text = "D";
            buttonLEDRowD.UseVisualStyleBackColor = true;
            buttonLEDRowD.Click += new EventHandler(buttonLEDRowD_Click);

            // buttonLEDRowE
            buttonLEDRowE.Location = new Point(4, 232);
            buttonLEDRowE.Name = "buttonLEDRowE";
            buttonLEDRowE.Size = new Size(43, 24);
            buttonLEDRowE.TabIndex = 24;
            buttonLEDRowE.Text = "E";
            buttonLEDRowE.UseVisualStyleBackColor = true;
            buttonLEDRowE.Click += new EventHandler(buttonLEDRowE_Click);

            // buttonLEDRowF
            buttonLEDRowF.Location = new Point(4, 266);
            buttonLEDRowF.Name = "buttonLEDRowF";
            buttonLEDRowF.Size = new Size(43, 24);
            buttonLEDRowF.TabIndex = 25;
            buttonLEDRowF.Text = "F";
            buttonLEDRowF.UseVisualStyleBackColor = true;
            buttonLEDRowF.Click += new EventHandler(buttonLEDRowF_Click);

            // buttonLEDRowG
            buttonLEDRowG.Location = new Point(4, 300);
            buttonLEDRowG.Name = "buttonLEDRowG";
            buttonLEDRowG.Size = new Size(43, 24);
            buttonLEDRowG.TabIndex = 26;
            buttonLEDRowG.Text = "G";
            buttonLEDRowG.UseVisualStyleBackColor = true;
            buttonLEDRowG.Click += new EventHandler(buttonLEDRowG_Click);

            // buttonLEDRowH
            buttonLEDRowH.Location = new Point(4, 334);
            buttonLEDRowH.Name = "buttonLEDRowH";
            buttonLEDRowH.Size = new Size(43, 24);
            buttonLEDRowH.TabIndex = 27;
            buttonLEDRowH.Text = "H";
            buttonLEDRowH.UseVisualStyleBackColor = true;
            buttonLEDRowH.Click += new EventHandler(buttonLEDRowH_Click);

            // panelCH1
            panelCH1.BorderStyle = BorderStyle.FixedSingle;
            panelCH1.Controls.Add(textOffset1);
            panelCH1.Controls.Add(textHighData1);
            panelCH1.Controls.Add(textLowData1);
            panelCH1.Controls.Add(comboBoxGain1);
            panelCH1.Controls.Add(checkBoxCH1);
            panelCH1.Location = new Point(50, 366);
            panelCH1.Name = "panelCH1";
            panelCH1.Size = new Size(66, 137);
            panelCH1.TabIndex = 117;

            // textOffset1
            textOffset1.BackColor = SystemColors.Window;
            textOffset1.Location = new Point(6, 50);
            textOffset1.Margin = new Padding(4);
            textOffset1.Name = "textOffset1";
            textOffset1.Size = new Size(51, 22);
            textOffset1.TabIndex = 233;
            textOffset1.TextChanged += new EventHandler(textOffset1_TextChanged);
            textOffset1.Leave += new EventHandler(textOffset1_Leave);

            // textHighData1
            textHighData1.BackColor = SystemColors.Window;
            textHighData1.Location = new Point(6, 102);
            textHighData1.Margin = new Padding(4);
            textHighData1.Name = "textHighData1";
            textHighData1.ReadOnly = true;
            textHighData1.Size = new Size(51, 22);
            textHighData1.TabIndex = 3;
            textHighData1.TabStop = false;

            // textLowData1
            textLowData1.BackColor = SystemColors.Window;
            textLowData1.Location = new Point(6, 78);
            textLowData1.Margin = new Padding(4);
            textLowData1.Name = "textLowData1";
            textLowData1.ReadOnly = true;
            textLowData1.Size = new Size(51, 22);
            textLowData1.TabIndex = 2;
            textLowData1.TabStop = false;

            // comboBoxGain1
            comboBoxGain1.DisplayMember = "0,1,2,4,8,";
            comboBoxGain1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxGain1.FormattingEnabled = true;
            comboBoxGain1.Items.AddRange(new object[] { "0", "1", "2", "4", "8", "16", "32", "64" });
            comboBoxGain1.Location = new Point(6, 22);
            comboBoxGain1.Name = "comboBoxGain1";
            comboBoxGain1.Size = new Size(51, 24);
            comboBoxGain1.TabIndex = 232;
            comboBoxGain1.SelectedIndexChanged += new EventHandler(comboBoxGain1_SelectedIndexChanged);

            // checkBoxCH1
            checkBoxCH1.AutoSize = true;
            checkBoxCH1.Checked = true;
            checkBoxCH1.CheckState = CheckState.Checked;
            checkBoxCH1.Location = new Point(7, 3);
            checkBoxCH1.Name = "checkBoxCH1";
            checkBoxCH1.Size = new Size(53, 20);
            checkBoxCH1.TabIndex = 220;
            checkBoxCH1.Text = "Ch 1";
            checkBoxCH1.UseVisualStyleBackColor = true;
            checkBoxCH1.CheckedChanged += new EventHandler(checkCH1_CheckedChanged);

            // panelB1
            panelB1.BorderStyle = BorderStyle.FixedSingle;
            panelB1.Controls.Add(textB1);
            panelB1.Controls.Add(checkLEDB1);
            panelB1.Controls.Add(shapeContainerB1);
            panelB1.Location = new Point(50, 123);
            panelB1.Margin = new Padding(4);
            panelB1.Name = "panelB1";
            panelB1.Size = new Size(66, 35);
            panelB1.TabIndex = 118;

            // textB1
            textB1.Location = new Point(19, 2);
            textB1.Margin = new Padding(4);
            textB1.Name = "textB1";
            textB1.Size = new Size(41, 22);
            textB1.TabIndex = 53;
            textB1.TextChanged += new EventHandler(textB1_TextChanged);
            textB1.Leave += new EventHandler(textB1_Leave);

            // checkLEDB1
            checkLEDB1.AutoSize = true;
            checkLEDB1.Location = new Point(3, 6);
            checkLEDB1.Margin = new Padding(4);
            checkLEDB1.Name = "checkLEDB1";
            checkLEDB1.Size = new Size(15, 14);
            checkLEDB1.TabIndex = 52;
            checkLEDB1.UseVisualStyleBackColor = true;
            checkLEDB1.Click += new EventHandler(checkLEDB1_Click);

            // shapeContainerB1
            shapeContainerB1.Location = new Point(0, 0);
            shapeContainerB1.Margin = new Padding(0);
            shapeContainerB1.Name = "shapeContainerB1";
            shapeContainerB1.Shapes.AddRange(new Shape[] { LED_1_B1, LED_2_B1, LED_3_B1 });
            shapeContainerB1.Size = new Size(64, 33);
            shapeContainerB1.TabIndex = 2;
            shapeContainerB1.TabStop = false;

            // LED_1_B1
            LED_1_B1.BackColor = Color.Red;
            LED_1_B1.FillColor = Color.Red;
            LED_1_B1.FillStyle = FillStyle.Solid;
            LED_1_B1.Location = new Point(21, 25);
            LED_1_B1.Name = "LED_1_B1";
            LED_1_B1.Size = new Size(7, 5);

            // LED_2_B1
            LED_2_B1.BackColor = Color.Red;
            LED_2_B1.FillColor = Color.Red;
            LED_2_B1.FillStyle = FillStyle.Solid;
            LED_2_B1.Location = new Point(33, 25);
            LED_2_B1.Name = "LED_2_B1";
            LED_2_B1.Size = new Size(7, 5);

            // LED_3_B1
            LED_3_B1.BackColor = Color.Red;
            LED_3_B1.FillColor = Color.Red;
            LED_3_B1.FillStyle = FillStyle.Solid;
            LED_3_B1.Location = new Point(45, 25);
            LED_3_B1.Name = "LED_3_B1";
            LED_3_B1.Size = new Size(7, 5);
            LED_3_B1.Visible = false;

            // panelC1
            panelC1.BorderStyle = BorderStyle.FixedSingle;
            panelC1.Controls.Add(textC1);
            panelC1.Controls.Add(checkLEDC1);
            panelC1.Controls.Add(shapeContainerC1);
            panelC1.Location = new Point(50, 157);
            panelC1.Margin = new Padding(4);
            panelC1.Name = "panelC1";
            panelC1.Size = new Size(66, 35);
            panelC1.TabIndex = 119;

            // textC1
            textC1.Location = new Point(19, 2);
            textC1.Margin = new Padding(4);
            textC1.Name = "textC1";
            textC1.Size = new Size(41, 22);
            textC1.TabIndex = 77;
            textC1.TextChanged += new EventHandler(textC1_TextChanged);
            textC1.Leave += new EventHandler(textC1_Leave);

            // checkLEDC1
            checkLEDC1.AutoSize = true;
            checkLEDC1.Location = new Point(3, 6);
            checkLEDC1.Margin = new Padding(4);
            checkLEDC1.Name = "checkLEDC1";
            checkLEDC1.Size = new Size(15, 14);
            checkLEDC1.TabIndex = 76;
            checkLEDC1.UseVisualStyleBackColor = true;
            checkLEDC1.Click += new EventHandler(checkLEDC1_Click);

            // shapeContainerC1
            shapeContainerC1.Location = new Point(0, 0);
            shapeContainerC1.Margin = new Padding(0);
            shapeContainerC1.Name = "shapeContainerC1";
            shapeContainerC1.Shapes.AddRange(new Shape[] { LED_1_C1, LED_2_C1, LED_3_C1 });
            shapeContainerC1.Size = new Size(64, 33);
            shapeContainerC1.TabIndex = 2;
            shapeContainerC1.TabStop = false;

            // LED_1_C1
            LED_1_C1.BackColor = Color.Red;
            LED_1_C1.FillColor = Color.Red;
            LED_1_C1.FillStyle = FillStyle.Solid;
            LED_1_C1.Location = new Point(21, 25);
            LED_1_C1.Name = "LED_1_C1";
            LED_1_C1.Size = new Size(7, 5);

            // LED_2_C1
            LED_2_C1.BackColor = Color.Red;
            LED_2_C1.FillColor = Color.Red;
            LED_2_C1.FillStyle = FillStyle.Solid;
            LED_2_C1.Location = new Point(33, 25);
            LED_2_C1.Name = "LED_2_C1";
            LED_2_C1.Size = new Size(7, 5);

            // LED_3_C1
            LED_3_C1.BackColor = Color.Red;
            LED_3_C1.FillColor = Color.Red;
            LED_3_C1.FillStyle = FillStyle.Solid;
            LED_3_C1.Location = new Point(45, 25);
            LED_3_C1.Name = "LED_3_C1";
            LED_3_C1.Size = new Size(7, 5);
            LED_3_C1.Visible = false;

            // panelD1
            panelD1.BorderStyle = BorderStyle.FixedSingle;
            panelD1.Controls.Add(textD1);
            panelD1.Controls.Add(checkLEDD1);
            panelD1.Controls.Add(shapeContainerD1);
            panelD1.Location = new Point(50, 191);
            panelD1.Margin = new Padding(4);
            panelD1.Name = "panelD1";
            panelD1.Size = new Size(66, 35);
            panelD1.TabIndex = 120;

            // textD1
            textD1.Location = new Point(19, 2);
            textD1.Margin = new Padding(4);
            textD1.Name = "textD1";
            textD1.Size = new Size(41, 22);
            textD1.TabIndex = 101;
            textD1.TextChanged += new EventHandler(textD1_TextChanged);
            textD1.Leave += new EventHandler(textD1_Leave);

            // checkLEDD1
            checkLEDD1.AutoSize = true;
            checkLEDD1.Location = new Point(3, 6);
            checkLEDD1.Margin = new Padding(4);
            checkLEDD1.Name = "checkLEDD1";
            checkLEDD1.Size = new Size(15, 14);
            checkLEDD1.TabIndex = 100;
            checkLEDD1.UseVisualStyleBackColor = true;
            checkLEDD1.Click += new EventHandler(checkLEDD1_Click);

            // shapeContainerD1
            shapeContainerD1.Location = new Point(0, 0);
            shapeContainerD1.Margin = new Padding(0);
            shapeContainerD1.Name = "shapeContainerD1";
            shapeContainerD1.Shapes.AddRange(new Shape[] { LED_1_D1, LED_2_D1, LED_3_D1 });
            shapeContainerD1.Size = new Size(64, 33);
            shapeContainerD1.TabIndex = 2;
            shapeContainerD1.TabStop = false;

            // LED_1_D1
            LED_1_D1.BackColor = Color.Red;
            LED_1_D1.FillColor = Color.Red;
            LED_1_D1.FillStyle = FillStyle.Solid;
            LED_1_D1.Location = new Point(21, 25);
            LED_1_D1.Name = "LED_1_D1";
            LED_1_D1.Size = new Size(7, 5);

            // LED_2_D1
            LED_2_D1.BackColor = Color.Red;
            LED_2_D1.FillColor = Color.Red;
            LED_2_D1.FillStyle = FillStyle.Solid;
            LED_2_D1.Location = new Point(33, 25);
            LED_2_D1.Name = "LED_2_D1";
            LED_2_D1.Size = new Size(7, 5);

            // LED_3_D1
            LED_3_D1.BackColor = Color.Red;
            LED_3_D1.FillColor = Color.Red;
            LED_3_D1.FillStyle = FillStyle.Solid;
            LED_3_D1.Location = new Point(45, 25);
            LED_3_D1.Name = "LED_3_D1";
            LED_3_D1.Size = new Size(7, 5);
            LED_3_D1.Visible = false;

            // panelE1
            panelE1.BorderStyle = BorderStyle.FixedSingle;
            panelE1.Controls.Add(textE1);
            panelE1.Controls.Add(checkLEDE1);
            panelE1.Controls.Add(shapeContainerE1);
            panelE1.Location = new Point(50, 225);
            panelE1.Margin = new Padding(4);
            panelE1.Name = "panelE1";
            panelE1.Size = new Size(66, 35);
            panelE1.TabIndex = 121;

            // textE1
            textE1.Location = new Point(19, 2);
            textE1.Margin = new Padding(4);
            textE1.Name = "textE1";
            textE1.Size = new Size(41, 22);
            textE1.TabIndex = 125;
            textE1.TextChanged += new EventHandler(textE1_TextChanged);
            textE1.Leave += new EventHandler(textE1_Leave);

            // checkLEDE1
            checkLEDE1.AutoSize = true;
            checkLEDE1.Location = new Point(3, 6);
            checkLEDE1.Margin = new Padding(4);
            checkLEDE1.Name = "checkLEDE1";
            checkLEDE1.Size = new Size(15, 14);
            checkLEDE1.TabIndex = 124;
            checkLEDE1.UseVisualStyleBackColor = true;
            checkLEDE1.Click += new EventHandler(checkLEDE1_Click);

            // shapeContainerE1
            shapeContainerE1.Location = new Point(0, 0);
            shapeContainerE1.Margin = new Padding(0);
            shapeContainerE1.Name = "shapeContainerE1";
            shapeContainerE1.Shapes.AddRange(new Shape[] { LED_1_E1, LED_2_E1 });
            shapeContainerE1.Size = new Size(64, 33);
            shapeContainerE1.TabIndex = 2;
            shapeContainerE1.TabStop = false;

            // LED_1_E1
            LED_1_E1.BackColor = Color.Red;
            LED_1_E1.FillColor = Color.Red;
            LED_1_E1.FillStyle = FillStyle.Solid;
            LED_1_E1.Location = new Point(21, 25);
            LED_1_E1.Name = "LED_1_E1";
            LED_1_E1.Size = new Size(7, 5);

            // LED_2_E1
            LED_2_E1.BackColor = Color.Red;
            LED_2_E1.FillColor = Color.Red;
            LED_2_E1.FillStyle = FillStyle.Solid;
            LED_2_E1.Location = new Point(33, 25);
            LED_2_E1.Name = "LED_2_E1";
            LED_2_E1.Size = new Size(7, 5);

            // panelF1
            panelF1.BorderStyle = BorderStyle.FixedSingle;
            panelF1.Controls.Add(textF1);
            panelF1.Controls.Add(checkLEDF1);
            panelF1.Controls.Add(shapeContainerF1);
            panelF1.Location = new Point(50, 259);
            panelF1.Margin = new Padding(4);
            panelF1.Name = "panelF1";
            panelF1.Size = new Size(66, 35);
            panelF1.TabIndex = 122;

            // textF1
            textF1.Location = new Point(19, 2);
            textF1.Margin = new Padding(4);
            textF1.Name = "textF1";
            textF1.Size = new Size(41, 22);
            textF1.TabIndex = 149;
            textF1.TextChanged += new EventHandler(textF1_TextChanged);
            textF1.Leave += new EventHandler(textF1_Leave);

            // checkLEDF1
            checkLEDF1.AutoSize = true;
            checkLEDF1.Location = new Point(3, 6);
            checkLEDF1.Margin = new Padding(4);
            checkLEDF1.Name = "checkLEDF1";
            checkLEDF1.Size = new Size(15, 14);
            checkLEDF1.TabIndex = 148;
            checkLEDF1.UseVisualStyleBackColor = true;
            checkLEDF1.Click += new EventHandler(checkLEDF1_Click);

            // shapeContainerF1
            shapeContainerF1.Location = new Point(0, 0);
            shapeContainerF1.Margin = new Padding(0);
            shapeContainerF1.Name = "shapeContainerF1";
            shapeContainerF1.Shapes.AddRange(new Shape[] { LED_1_F1, LED_2_F1 });
            shapeContainerF1.Size = new Size(64, 33);
            shapeContainerF1.TabIndex = 2;
            shapeContainerF1.TabStop = false;

            // LED_1_F1
            LED_1_F1.BackColor = Color.Red;
            LED_1_F1.FillColor = Color.Red;
            LED_1_F1.FillStyle = FillStyle.Solid;
            LED_1_F1.Location = new Point(21, 25);
            LED_1_F1.Name = "LED_1_F1";
            LED_1_F1.Size = new Size(7, 5);

            // LED_2_F1
            LED_2_F1.BackColor = Color.Red;
            LED_2_F1.FillColor = Color.Red;
            LED_2_F1.FillStyle = FillStyle.Solid;
            LED_2_F1.Location = new Point(33, 25);
            LED_2_F1.Name = "LED_2_F1";
            LED_2_F1.Size = new Size(7, 5);

            // panelG1
            panelG1.BorderStyle = BorderStyle.FixedSingle;
            panelG1.Controls.Add(textG1);
            panelG1.Controls.Add(checkLEDG1);
            panelG1.Controls.Add(shapeContainerG1);
            panelG1.Location = new Point(50, 293);
            panelG1.Margin = new Padding(4);
            panelG1.Name = "panelG1";
            panelG1.Size = new Size(66, 35);
            panelG1.TabIndex = 123;

            // textG1
            textG1.Location = new Point(19, 2);
            textG1.Margin = new Padding(4);
            textG1.Name = "textG1";
            textG1.Size = new Size(41, 22);
            textG1.TabIndex = 173;
            textG1.TextChanged += new EventHandler(textG1_TextChanged);
            textG1.Leave += new EventHandler(textG1_Leave);

            // checkLEDG1
            checkLEDG1.AutoSize = true;
            checkLEDG1.Location = new Point(3, 6);
            checkLEDG1.Margin = new Padding(4);
            checkLEDG1.Name = "checkLEDG1";
            checkLEDG1.Size = new Size(15, 14);
            checkLEDG1.TabIndex = 172;
            checkLEDG1.UseVisualStyleBackColor = true;
            checkLEDG1.Click += new EventHandler(checkLEDG1_Click);

            // shapeContainerG1
            shapeContainerG1.Location = new Point(0, 0);
            shapeContainerG1.Margin = new Padding(0);
            shapeContainerG1.Name = "shapeContainerG1";
            shapeContainerG1.Shapes.AddRange(new Shape[] { LED_1_G1, LED_2_G1 });
            shapeContainerG1.Size = new Size(64, 33);
            shapeContainerG1.TabIndex = 2;
            shapeContainerG1.TabStop = false;

            // LED_1_G1
            LED_1_G1.BackColor = Color.Red;
            LED_1_G1.FillColor = Color.Red;
            LED_1_G1.FillStyle = FillStyle.Solid;
            LED_1_G1.Location = new Point(21, 25);
            LED_1_G1.Name = "LED_1_G1";
            LED_1_G1.Size = new Size(7, 5);

            // LED_2_G1
            LED_2_G1.BackColor = Color.Red;
            LED_2_G1.FillColor = Color.Red;
            LED_2_G1.FillStyle = FillStyle.Solid;
            LED_2_G1.Location = new Point(33, 25);
            LED_2_G1.Name = "LED_2_G1";
            LED_2_G1.Size = new Size(7, 5);

            // panelH1
            panelH1.BorderStyle = BorderStyle.FixedSingle;
            panelH1.Controls.Add(textH1);
            panelH1.Controls.Add(checkLEDH1);
            panelH1.Controls.Add(shapeContainerH1);
            panelH1.Location = new Point(50, 327);
            panelH1.Margin = new Padding(4);
            panelH1.Name = "panelH1";
            panelH1.Size = new Size(66, 35);
            panelH1.TabIndex = 124;

            // textH1
            textH1.Location = new Point(19, 2);
            textH1.Margin = new Padding(4);
            textH1.Name = "textH1";
            textH1.Size = new Size(41, 22);
            textH1.TabIndex = 197;
            textH1.TextChanged += new EventHandler(textH1_TextChanged);
            textH1.Leave += new EventHandler(textH1_Leave);

            // checkLEDH1
            checkLEDH1.AutoSize = true;
            checkLEDH1.Location = new Point(3, 6);
            checkLEDH1.Margin = new Padding(4);
            checkLEDH1.Name = "checkLEDH1";
            checkLEDH1.Size = new Size(15, 14);
            checkLEDH1.TabIndex = 196;
            checkLEDH1.UseVisualStyleBackColor = true;
            checkLEDH1.Click += new EventHandler(checkLEDH1_Click);

            // shapeContainerH1
            shapeContainerH1.Location = new Point(0, 0);
            shapeContainerH1.Margin = new Padding(0);
            shapeContainerH1.Name = "shapeContainerH1";
            shapeContainerH1.Shapes.AddRange(new Shape[] { LED_1_H1, LED_2_H1 });
            shapeContainerH1.Size = new Size(64, 33);
            shapeContainerH1.TabIndex = 2;
            shapeContainerH1.TabStop = false;

            // LED_1_H1
            LED_1_H1.BackColor = Color.Red;
            LED_1_H1.FillColor = Color.Red;
            LED_1_H1.FillStyle = FillStyle.Solid;
            LED_1_H1.Location = new Point(21, 25);
            LED_1_H1.Name = "LED_1_H1";
            LED_1_H1.Size = new Size(7, 5);

            // LED_2_H1
            LED_2_H1.BackColor = Color.Red;
            LED_2_H1.FillColor = Color.Red;
            LED_2_H1.FillStyle = FillStyle.Solid;
            LED_2_H1.Location = new Point(33, 25);
            LED_2_H1.Name = "LED_2_H1";
            LED_2_H1.Size = new Size(7, 5);

            // panelH2
            panelH2.BorderStyle = BorderStyle.FixedSingle;
            panelH2.Controls.Add(textH2);
            panelH2.Controls.Add(checkLEDH2);
            panelH2.Controls.Add(shapeContainerH2);
            panelH2.Location = new Point(115, 327);
            panelH2.Margin = new Padding(4);
            panelH2.Name = "panelH2";
            panelH2.Size = new Size(66, 35);
            panelH2.TabIndex = 133;

            // textH2
            textH2.Location = new Point(19, 2);
            textH2.Margin = new Padding(4);
            textH2.Name = "textH2";
            textH2.Size = new Size(41, 22);
            textH2.TabIndex = 199;
            textH2.TextChanged += new EventHandler(textH2_TextChanged);
            textH2.Leave += new EventHandler(textH2_Leave);

            // checkLEDH2
            checkLEDH2.AutoSize = true;
            checkLEDH2.Location = new Point(3, 6);
            checkLEDH2.Margin = new Padding(4);
            checkLEDH2.Name = "checkLEDH2";
            checkLEDH2.Size = new Size(15, 14);
            checkLEDH2.TabIndex = 198;
            checkLEDH2.UseVisualStyleBackColor = true;
            checkLEDH2.Click += new EventHandler(checkLEDH2_Click);

            // shapeContainerH2
            shapeContainerH2.Location = new Point(0, 0);
            shapeContainerH2.Margin = new Padding(0);
            shapeContainerH2.Name = "shapeContainerH2";
            shapeContainerH2.Shapes.AddRange(new Shape[] { LED_1_H2, LED_2_H2 });
            shapeContainerH2.Size = new Size(64, 33);
            shapeContainerH2.TabIndex = 2;
            shapeContainerH2.TabStop = false;

            // LED_1_H2
            LED_1_H2.BackColor = Color.Red;
            LED_1_H2.FillColor = Color.Red;
            LED_1_H2.FillStyle = FillStyle.Solid;
            LED_1_H2.Location = new Point(21, 25);
            LED_1_H2.Name = "LED_1_H2";
            LED_1_H2.Size = new Size(7, 5);

            // LED_2_H2
            LED_2_H2.BackColor = Color.Red;
            LED_2_H2.FillColor = Color.Red;
            LED_2_H2.FillStyle = FillStyle.Solid;
            LED_2_H2.Location = new Point(33, 25);
            LED_2_H2.Name = "LED_2_H2";
            LED_2_H2.Size = new Size(7, 5);

            // panelG2
            panelG2.BorderStyle = BorderStyle.FixedSingle;
            panelG2.Controls.Add(textG2);
            panelG2.Controls.Add(checkLEDG2);
            panelG2.Controls.Add(shapeContainerG2);
            panelG2.Location = new Point(115, 293);
            panelG2.Margin = new Padding(4);
            panelG2.Name = "panelG2";
            panelG2.Size = new Size(66, 35);
            panelG2.TabIndex = 132;

            // textG2
            textG2.Location = new Point(19, 2);
            textG2.Margin = new Padding(4);
            textG2.Name = "textG2";
            textG2.Size = new Size(41, 22);
            textG2.TabIndex = 175;
            textG2.TextChanged += new EventHandler(textG2_TextChanged);
            textG2.Leave += new EventHandler(textG2_Leave);

            // checkLEDG2
            checkLEDG2.AutoSize = true;
            checkLEDG2.Location = new Point(3, 6);
            checkLEDG2.Margin = new Padding(4);
            checkLEDG2.Name = "checkLEDG2";
            checkLEDG2.Size = new Size(15, 14);
            checkLEDG2.TabIndex = 174;
            checkLEDG2.UseVisualStyleBackColor = true;
            checkLEDG2.Click += new EventHandler(checkLEDG2_Click);

            // shapeContainerG2
            shapeContainerG2.Location = new Point(0, 0);
            shapeContainerG2.Margin = new Padding(0);
            shapeContainerG2.Name = "shapeContainerG2";
            shapeContainerG2.Shapes.AddRange(new Shape[] { LED_1_G2, LED_2_G2 });
            shapeContainerG2.Size = new Size(64, 33);
            shapeContainerG2.TabIndex = 2;
            shapeContainerG2.TabStop = false;

            // LED_1_G2
            LED_1_G2.BackColor = Color.Red;
            LED_1_G2.FillColor = Color.Red;
            LED_1_G2.FillStyle = FillStyle.Solid;
            LED_1_G2.Location = new Point(21, 25);
            LED_1_G2.Name = "LED_1_G2";
            LED_1_G2.Size = new Size(7, 5);

            // LED_2_G2
            LED_2_G2.BackColor = Color.Red;
            LED_2_G2.FillColor = Color.Red;
            LED_2_G2.FillStyle = FillStyle.Solid;
            LED_2_G2.Location = new Point(33, 25);
            LED_2_G2.Name = "LED_2_G2";
            LED_2_G2.Size = new Size(7, 5);

            // panelF2
            panelF2.BorderStyle = BorderStyle.FixedSingle;
            panelF2.Controls.Add(textF2);
            panelF2.Controls.Add(checkLEDF2);
            panelF2.Controls.Add(shapeContainerF2);
            panelF2.Location = new Point(115, 259);
            panelF2.Margin = new Padding(4);
            panelF2.Name = "panelF2";
            panelF2.Size = new Size(66, 35);
            panelF2.TabIndex = 131;

            // textF2
            textF2.Location = new Point(19, 2);
            textF2.Margin = new Padding(4);
            textF2.Name = "textF2";
            textF2.Size = new Size(41, 22);
            textF2.TabIndex = 151;
            textF2.TextChanged += new EventHandler(textF2_TextChanged);
            textF2.Leave += new EventHandler(textF2_Leave);

            // checkLEDF2
            checkLEDF2.AutoSize = true;
            checkLEDF2.Location = new Point(3, 6);
            checkLEDF2.Margin = new Padding(4);
            checkLEDF2.Name = "checkLEDF2";
            checkLEDF2.Size = new Size(15, 14);
            checkLEDF2.TabIndex = 150;
            checkLEDF2.UseVisualStyleBackColor = true;
            checkLEDF2.Click += new EventHandler(checkLEDF2_Click);

            // shapeContainerF2
            shapeContainerF2.Location = new Point(0, 0);
            shapeContainerF2.Margin = new Padding(0);
            shapeContainerF2.Name = "shapeContainerF2";
            shapeContainerF2.Shapes.AddRange(new Shape[] { LED_1_F2, LED_2_F2 });
            shapeContainerF2.Size = new Size(64, 33);
            shapeContainerF2.TabIndex = 2;
            shapeContainerF2.TabStop = false;

            // LED_1_F2
            LED_1_F2.BackColor = Color.Red;
            LED_1_F2.FillColor = Color.Red;
            LED_1_F2.FillStyle = FillStyle.Solid;
            LED_1_F2.Location = new Point(21, 25);
            LED_1_F2.Name = "LED_1_F2";
            LED_1_F2.Size = new Size(7, 5);

            // LED_2_F2
            LED_2_F2.BackColor = Color.Red;
            LED_2_F2.FillColor = Color.Red;
            LED_2_F2.FillStyle = FillStyle.Solid;
            LED_2_F2.Location = new Point(33, 25);
            LED_2_F2.Name = "LED_2_F2";
            LED_2_F2.Size = new Size(7, 5);

            // panelE2
            panelE2.BorderStyle = BorderStyle.FixedSingle;
            panelE2.Controls.Add(textE2);
            panelE2.Controls.Add(checkLEDE2);
            panelE2.Controls.Add(shapeContainerE2);
            panelE2.Location = new Point(115, 225);
            panelE2.Margin = new Padding(4);
            panelE2.Name = "panelE2";
            panelE2.Size = new Size(66, 35);
            panelE2.TabIndex = 130;

            // textE2
            textE2.Location = new Point(19, 2);
            textE2.Margin = new Padding(4);
            textE2.Name = "textE2";
            textE2.Size = new Size(41, 22);
            textE2.TabIndex = 127;
            textE2.TextChanged += new EventHandler(textE2_TextChanged);
            textE2.Leave += new EventHandler(textE2_Leave);

            // checkLEDE2
            checkLEDE2.AutoSize = true;
            checkLEDE2.Location = new Point(3, 6);
            checkLEDE2.Margin = new Padding(4);
            checkLEDE2.Name = "checkLEDE2";
            checkLEDE2.Size = new Size(15, 14);
            checkLEDE2.TabIndex = 126;
            checkLEDE2.UseVisualStyleBackColor = true;
            checkLEDE2.Click += new EventHandler(checkLEDE2_Click);

            // shapeContainerE2
            shapeContainerE2.Location = new Point(0, 0);
            shapeContainerE2.Margin = new Padding(0);
            shapeContainerE2.Name = "shapeContainerE2";
            shapeContainerE2.Shapes.AddRange(new Shape[] { LED_1_E2, LED_2_E2 });
            shapeContainerE2.Size = new Size(64, 33);
            shapeContainerE2.TabIndex = 2;
            shapeContainerE2.TabStop = false;

            // LED_1_E2
            LED_1_E2.BackColor = Color.Red;
            LED_1_E2.FillColor = Color.Red;
            LED_1_E2.FillStyle = FillStyle.Solid;
            LED_1_E2.Location = new Point(21, 25);
            LED_1_E2.Name = "LED_1_E2";
            LED_1_E2.Size = new Size(7, 5);

            // LED_2_E2
            LED_2_E2.BackColor = Color.Red;
            LED_2_E2.FillColor = Color.Red;
            LED_2_E2.FillStyle = FillStyle.Solid;
            LED_2_E2.Location = new Point(33, 25);
            LED_2_E2.Name = "LED_2_E2";
            LED_2_E2.Size = new Size(7, 5);

            // panelD2
            panelD2.BorderStyle = BorderStyle.FixedSingle;
            panelD2.Controls.Add(textD2);
            panelD2.Controls.Add(checkLEDD2);
            panelD2.Controls.Add(shapeContainerD2);
            panelD2.Location = new Point(115, 191);
            panelD2.Margin = new Padding(4);
            panelD2.Name = "panelD2";
            panelD2.Size = new Size(66, 35);
            panelD2.TabIndex = 129;

            // textD2
            textD2.Location = new Point(19, 2);
            textD2.Margin = new Padding(4);
            textD2.Name = "textD2";
            textD2.Size = new Size(41, 22);
            textD2.TabIndex = 103;
            textD2.TextChanged += new EventHandler(textD2_TextChanged);
            textD2.Leave += new EventHandler(textD2_Leave);

            // checkLEDD2
            checkLEDD2.AutoSize = true;
            checkLEDD2.Location = new Point(3, 6);
            checkLEDD2.Margin = new Padding(4);
            checkLEDD2.Name = "checkLEDD2";
            checkLEDD2.Size = new Size(15, 14);
            checkLEDD2.TabIndex = 102;
            checkLEDD2.UseVisualStyleBackColor = true;
            checkLEDD2.Click += new EventHandler(checkLEDD2_Click);

            // shapeContainerD2
            shapeContainerD2.Location = new Point(0, 0);
            shapeContainerD2.Margin = new Padding(0);
            shapeContainerD2.Name = "shapeContainerD2";
            shapeContainerD2.Shapes.AddRange(new Shape[] { LED_1_D2, LED_2_D2, LED_3_D2 });
            shapeContainerD2.Size = new Size(64, 33);
            shapeContainerD2.TabIndex = 2;
            shapeContainerD2.TabStop = false;

            // LED_1_D2
            LED_1_D2.BackColor = Color.Red;
            LED_1_D2.FillColor = Color.Red;
            LED_1_D2.FillStyle = FillStyle.Solid;
            LED_1_D2.Location = new Point(21, 25);
            LED_1_D2.Name = "LED_1_D2";
            LED_1_D2.Size = new Size(7, 5);

            // LED_2_D2
            LED_2_D2.BackColor = Color.Red;
            LED_2_D2.FillColor = Color.Red;
            LED_2_D2.FillStyle = FillStyle.Solid;
            LED_2_D2.Location = new Point(33, 25);
            LED_2_D2.Name = "LED_2_D2";
            LED_2_D2.Size = new Size(7, 5);

            // LED_3_D2
            LED_3_D2.BackColor = Color.Red;
            LED_3_D2.FillColor = Color.Red;
            LED_3_D2.FillStyle = FillStyle.Solid;
            LED_3_D2.Location = new Point(45, 25);
            LED_3_D2.Name = "LED_3_D2";
            LED_3_D2.Size = new Size(7, 5);
            LED_3_D2.Visible = false;

            // panelC2
            panelC2.BorderStyle = BorderStyle.FixedSingle;
            panelC2.Controls.Add(textC2);
            panelC2.Controls.Add(checkLEDC2);
            panelC2.Controls.Add(shapeContainerC2);
            panelC2.Location = new Point(115, 157);
            panelC2.Margin = new Padding(4);
            panelC2.Name = "panelC2";
            panelC2.Size = new Size(66, 35);
            panelC2.TabIndex = 128;

            // textC2
            textC2.Location = new Point(19, 2);
            textC2.Margin = new Padding(4);
            textC2.Name = "textC2";
            textC2.Size = new Size(41, 22);
            textC2.TabIndex = 79;
            textC2.TextChanged += new EventHandler(textC2_TextChanged);
            textC2.Leave += new EventHandler(textC2_Leave);

            // checkLEDC2
            checkLEDC2.AutoSize = true;
            checkLEDC2.Location = new Point(3, 6);
            checkLEDC2.Margin = new Padding(4);
            checkLEDC2.Name = "checkLEDC2";
            checkLEDC2.Size = new Size(15, 14);
            checkLEDC2.TabIndex = 78;
            checkLEDC2.UseVisualStyleBackColor = true;
            checkLEDC2.Click += new EventHandler(checkLEDC2_Click);

            // shapeContainerC2
            shapeContainerC2.Location = new Point(0, 0);
            shapeContainerC2.Margin = new Padding(0);
            shapeContainerC2.Name = "shapeContainerC2";
            shapeContainerC2.Shapes.AddRange(new Shape[] { LED_1_C2, LED_2_C2, LED_3_C2 });
            shapeContainerC2.Size = new Size(64, 33);
            shapeContainerC2.TabIndex = 2;
            shapeContainerC2.TabStop = false;

            // LED_1_C2
            LED_1_C2.BackColor = Color.Red;
            LED_1_C2.FillColor = Color.Red;
            LED_1_C2.FillStyle = FillStyle.Solid;
            LED_1_C2.Location = new Point(21, 25);
            LED_1_C2.Name = "LED_1_C2";
            LED_1_C2.Size = new Size(7, 5);

            // LED_2_C2
            LED_2_C2.BackColor = Color.Red;
            LED_2_C2.FillColor = Color.Red;
            LED_2_C2.FillStyle = FillStyle.Solid;
            LED_2_C2.Location = new Point(33, 25);
            LED_2_C2.Name = "LED_2_C2";
        }
    }
}
