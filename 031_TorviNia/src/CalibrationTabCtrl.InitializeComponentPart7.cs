namespace TorviNia
{
    public partial class CalibrationTabCtrl : System.Windows.Forms.UserControl
    {
        private void InitializeComponentPart7()
        {
            shapeContainerD1.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerD1.Name = "shapeContainerD1";
            shapeContainerD1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { LED_1_D1, LED_2_D1, LED_3_D1 });
            shapeContainerD1.Size = new System.Drawing.Size(64, 33);
            shapeContainerD1.TabIndex = 2;
            shapeContainerD1.TabStop = false;
            // 
            // LED_1_D1
            // 
            LED_1_D1.BackColor = System.Drawing.Color.Red;
            LED_1_D1.FillColor = System.Drawing.Color.Red;
            LED_1_D1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_D1.Location = new System.Drawing.Point(5, 25);
            LED_1_D1.Name = "LED_1_D1";
            LED_1_D1.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_D1
            // 
            LED_2_D1.BackColor = System.Drawing.Color.Red;
            LED_2_D1.FillColor = System.Drawing.Color.Red;
            LED_2_D1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_D1.Location = new System.Drawing.Point(17, 25);
            LED_2_D1.Name = "LED_2_D1";
            LED_2_D1.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_D1
            // 
            LED_3_D1.BackColor = System.Drawing.Color.Red;
            LED_3_D1.FillColor = System.Drawing.Color.Red;
            LED_3_D1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_3_D1.Location = new System.Drawing.Point(29, 25);
            LED_3_D1.Name = "LED_3_D1";
            LED_3_D1.Size = new System.Drawing.Size(7, 5);
            LED_3_D1.Visible = false;
            // 
            // panelC1
            // 
            panelC1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelC1.Controls.Add(textC1);
            panelC1.Controls.Add(shapeContainerC1);
            panelC1.Location = new System.Drawing.Point(39, 116);
            panelC1.Margin = new System.Windows.Forms.Padding(4);
            panelC1.Name = "panelC1";
            panelC1.Size = new System.Drawing.Size(66, 35);
            panelC1.TabIndex = 246;
            // 
            // textC1
            // 
            textC1.BackColor = System.Drawing.SystemColors.Window;
            textC1.Location = new System.Drawing.Point(4, 2);
            textC1.Margin = new System.Windows.Forms.Padding(4);
            textC1.Name = "textC1";
            textC1.ReadOnly = true;
            textC1.Size = new System.Drawing.Size(56, 22);
            textC1.TabIndex = 77;
            textC1.TabStop = false;
            textC1.TextChanged += new System.EventHandler(textC1_TextChanged);
            textC1.Leave += new System.EventHandler(textC1_Leave);
            // 
            // shapeContainerC1
            // 
            shapeContainerC1.Location = new System.Drawing.Point(0, 0);
            shapeContainerC1.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerC1.Name = "shapeContainerC1";
            shapeContainerC1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { LED_1_C1, LED_2_C1, LED_3_C1 });
            shapeContainerC1.Size = new System.Drawing.Size(64, 33);
            shapeContainerC1.TabIndex = 2;
            shapeContainerC1.TabStop = false;
            // 
            // LED_1_C1
            // 
            LED_1_C1.BackColor = System.Drawing.Color.Red;
            LED_1_C1.FillColor = System.Drawing.Color.Red;
            LED_1_C1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_C1.Location = new System.Drawing.Point(5, 25);
            LED_1_C1.Name = "LED_1_C1";
            LED_1_C1.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_C1
            // 
            LED_2_C1.BackColor = System.Drawing.Color.Red;
            LED_2_C1.FillColor = System.Drawing.Color.Red;
            LED_2_C1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_C1.Location = new System.Drawing.Point(17, 25);
            LED_2_C1.Name = "LED_2_C1";
            LED_2_C1.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_C1
            // 
            LED_3_C1.BackColor = System.Drawing.Color.Red;
            LED_3_C1.FillColor = System.Drawing.Color.Red;
            LED_3_C1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_3_C1.Location = new System.Drawing.Point(29, 25);
            LED_3_C1.Name = "LED_3_C1";
            LED_3_C1.Size = new System.Drawing.Size(7, 5);
            LED_3_C1.Visible = false;
            // 
            // panelB1
            // 
            panelB1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelB1.Controls.Add(textB1);
            panelB1.Controls.Add(shapeContainerB1);
            panelB1.Location = new System.Drawing.Point(39, 82);
            panelB1.Margin = new System.Windows.Forms.Padding(4);
            panelB1.Name = "panelB1";
            panelB1.Size = new System.Drawing.Size(66, 35);
            panelB1.TabIndex = 245;
            // 
            // textB1
            // 
            textB1.BackColor = System.Drawing.SystemColors.Window;
            textB1.Location = new System.Drawing.Point(4, 2);
            textB1.Margin = new System.Windows.Forms.Padding(4);
            textB1.Name = "textB1";
            textB1.ReadOnly = true;
            textB1.Size = new System.Drawing.Size(56, 22);
            textB1.TabIndex = 53;
            textB1.TabStop = false;
            textB1.TextChanged += new System.EventHandler(textB1_TextChanged);
            textB1.Leave += new System.EventHandler(textB1_Leave);
            // 
            // shapeContainerB1
            // 
            shapeContainerB1.Location = new System.Drawing.Point(0, 0);
            shapeContainerB1.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerB1.Name = "shapeContainerB1";
            shapeContainerB1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { LED_1_B1, LED_2_B1, LED_3_B1 });
            shapeContainerB1.Size = new System.Drawing.Size(64, 33);
            shapeContainerB1.TabIndex = 2;
            shapeContainerB1.TabStop = false;
            // 
            // LED_1_B1
            // 
            LED_1_B1.BackColor = System.Drawing.Color.Red;
            LED_1_B1.FillColor = System.Drawing.Color.Red;
            LED_1_B1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_B1.Location = new System.Drawing.Point(5, 25);
            LED_1_B1.Name = "LED_1_B1";
            LED_1_B1.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_B1
            // 
            LED_2_B1.BackColor = System.Drawing.Color.Red;
            LED_2_B1.FillColor = System.Drawing.Color.Red;
            LED_2_B1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_B1.Location = new System.Drawing.Point(17, 25);
            LED_2_B1.Name = "LED_2_B1";
            LED_2_B1.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_B1
            // 
            LED_3_B1.BackColor = System.Drawing.Color.Red;
            LED_3_B1.FillColor = System.Drawing.Color.Red;
            LED_3_B1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_3_B1.Location = new System.Drawing.Point(29, 25);
            LED_3_B1.Name = "LED_3_B1";
            LED_3_B1.Size = new System.Drawing.Size(7, 5);
            LED_3_B1.Visible = false;
            // 
            // panelA1
            // 
            panelA1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelA1.Controls.Add(textA1);
            panelA1.Controls.Add(shapeContainerA1);
            panelA1.Location = new System.Drawing.Point(39, 48);
            panelA1.Margin = new System.Windows.Forms.Padding(4);
            panelA1.Name = "panelA1";
            panelA1.Size = new System.Drawing.Size(66, 35);
            panelA1.TabIndex = 224;
            // 
            // textA1
            // 
            textA1.BackColor = System.Drawing.SystemColors.Window;
            textA1.Location = new System.Drawing.Point(4, 2);
            textA1.Margin = new System.Windows.Forms.Padding(4);
            textA1.Name = "textA1";
            textA1.ReadOnly = true;
            textA1.Size = new System.Drawing.Size(56, 22);
            textA1.TabIndex = 29;
            textA1.TabStop = false;
            textA1.TextChanged += new System.EventHandler(textA1_TextChanged);
            textA1.Leave += new System.EventHandler(textA1_Leave);
            // 
            // shapeContainerA1
            // 
            shapeContainerA1.Location = new System.Drawing.Point(0, 0);
            shapeContainerA1.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerA1.Name = "shapeContainerA1";
            shapeContainerA1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { LED_1_A1, LED_2_A1, LED_3_A1 });
            shapeContainerA1.Size = new System.Drawing.Size(64, 33);
            shapeContainerA1.TabIndex = 2;
            shapeContainerA1.TabStop = false;
            // 
            // LED_1_A1
            // 
            LED_1_A1.BackColor = System.Drawing.Color.Red;
            LED_1_A1.FillColor = System.Drawing.Color.Red;
            LED_1_A1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_A1.Location = new System.Drawing.Point(5, 25);
            LED_1_A1.Name = "LED_1_A1";
            LED_1_A1.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_A1
            // 
            LED_2_A1.BackColor = System.Drawing.Color.Red;
            LED_2_A1.FillColor = System.Drawing.Color.Red;
            LED_2_A1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_A1.Location = new System.Drawing.Point(17, 25);
            LED_2_A1.Name = "LED_2_A1";
            LED_2_A1.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_A1
            // 
            LED_3_A1.BackColor = System.Drawing.Color.Gray;
            LED_3_A1.FillColor = System.Drawing.Color.Gray;
            LED_3_A1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_3_A1.Location = new System.Drawing.Point(29, 25);
            LED_3_A1.Name = "LED_3_A1";
            LED_3_A1.Size = new System.Drawing.Size(7, 5);
            LED_3_A1.Visible = false;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(checkAutoLED);
            groupBox3.Controls.Add(progressLEDCalibration2);
            groupBox3.Controls.Add(comboLEDDisplaySelection);
            groupBox3.Controls.Add(label8);
            groupBox3.Controls.Add(progressLEDCalibration1);
            groupBox3.Controls.Add(radioLEDDisplayEmission);
            groupBox3.Controls.Add(radioLEDDisplayLED);
            groupBox3.Controls.Add(panelH12);
            groupBox3.Controls.Add(panelG12);
            groupBox3.Controls.Add(panelF12);
            groupBox3.Controls.Add(panelE12);
            groupBox3.Controls.Add(panelD12);
            groupBox3.Controls.Add(panelC12);
            groupBox3.Controls.Add(panelB12);
            groupBox3.Controls.Add(panelA12);
            groupBox3.Controls.Add(panelH11);
            groupBox3.Controls.Add(panelG11);
            groupBox3.Controls.Add(panelF11);
            groupBox3.Controls.Add(panelE11);
            groupBox3.Controls.Add(panelD11);
            groupBox3.Controls.Add(panelC11);
            groupBox3.Controls.Add(panelB11);
            groupBox3.Controls.Add(panelA11);
            groupBox3.Controls.Add(panelH10);
            groupBox3.Controls.Add(panelG10);
            groupBox3.Controls.Add(panelF10);
            groupBox3.Controls.Add(panelE10);
            groupBox3.Controls.Add(panelD10);
            groupBox3.Controls.Add(panelC10);
            groupBox3.Controls.Add(panelB10);
            groupBox3.Controls.Add(panelA10);
            groupBox3.Controls.Add(panelH9);
            groupBox3.Controls.Add(panelG9);
            groupBox3.Controls.Add(panelF9);
            groupBox3.Controls.Add(panelE9);
            groupBox3.Controls.Add(panelD9);
            groupBox3.Controls.Add(panelC9);
            groupBox3.Controls.Add(panelB9);
            groupBox3.Controls.Add(panelA9);
            groupBox3.Controls.Add(panelH8);
            groupBox3.Controls.Add(panelG8);
            groupBox3.Controls.Add(panelF8);
            groupBox3.Controls.Add(panelE8);
            groupBox3.Controls.Add(panelD8);
            groupBox3.Controls.Add(panelC8);
            groupBox3.Controls.Add(panelB8);
            groupBox3.Controls.Add(panelA8);
            groupBox3.Controls.Add(panelH7);
            groupBox3.Controls.Add(panelG7);
            groupBox3.Controls.Add(panelF7);
            groupBox3.Controls.Add(panelE7);
            groupBox3.Controls.Add(panelD7);
            groupBox3.Controls.Add(panelC7);
            groupBox3.Controls.Add(panelB7);
            groupBox3.Controls.Add(panelA7);
            groupBox3.Controls.Add(panelH6);
            groupBox3.Controls.Add(panelG6);
            groupBox3.Controls.Add(panelF6);
            groupBox3.Controls.Add(panelE6);
            groupBox3.Controls.Add(panelD6);
            groupBox3.Controls.Add(panelC6);
            groupBox3.Controls.Add(panelB6);
            groupBox3.Controls.Add(panelA6);
            groupBox3.Controls.Add(panelH5);
            groupBox3.Controls.Add(panelG5);
            groupBox3.Controls.Add(panelF5);
            groupBox3.Controls.Add(panelE5);
            groupBox3.Controls.Add(panelD5);
            groupBox3.Controls.Add(panelC5);
            groupBox3.Controls.Add(panelB5);
            groupBox3.Controls.Add(panelA5);
            groupBox3.Controls.Add(panelH4);
            groupBox3.Controls.Add(panelG4);
            groupBox3.Controls.Add(panelF4);
            groupBox3.Controls.Add(panelE4);
            groupBox3.Controls.Add(panelD4);
            groupBox3.Controls.Add(panelC4);
            groupBox3.Controls.Add(panelB4);
            groupBox3.Controls.Add(panelA4);
            groupBox3.Controls.Add(panelH3);
            groupBox3.Controls.Add(panelG3);
            groupBox3.Controls.Add(panelF3);
            groupBox3.Controls.Add(panelE3);
            groupBox3.Controls.Add(panelD3);
            groupBox3.Controls.Add(panelC3);
            groupBox3.Controls.Add(panelB3);
            groupBox3.Controls.Add(panelA3);
            groupBox3.Controls.Add(panelH2);
            groupBox3.Controls.Add(panelG2);
            groupBox3.Controls.Add(panelF2);
            groupBox3.Controls.Add(panelE2);
            groupBox3.Controls.Add(panelD2);
            groupBox3.Controls.Add(panelC2);
            groupBox3.Controls.Add(panelB2);
            groupBox3.Controls.Add(panelA2);
            groupBox3.Controls.Add(panelH1);
            groupBox3.Controls.Add(panelG1);
            groupBox3.Controls.Add(panelF1);
            groupBox3.Controls.Add(panelE1);
            groupBox3.Controls.Add(panelD1);
            groupBox3.Controls.Add(panelC1);
            groupBox3.Controls.Add(panelB1);
            groupBox3.Controls.Add(panelA1);
            groupBox3.Location = new System.Drawing.Point(3, 173);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(826, 330);
            groupBox3.TabIndex = 340;
            groupBox3.TabStop = false;
            groupBox3.Text = "LED Calibration";
            // 
            // checkAutoLED
            // 
            checkAutoLED.AutoSize = true;
            checkAutoLED.Checked = true;
            checkAutoLED.CheckState = System.Windows.Forms.CheckState.Checked;
            checkAutoLED.Location = new System.Drawing.Point(11, 21);
            checkAutoLED.Name = "checkAutoLED";
            checkAutoLED.Size = new System.Drawing.Size(86, 20);
            checkAutoLED.TabIndex = 353;
            checkAutoLED.Text = "Automatic";
            checkAutoLED.UseVisualStyleBackColor = true;
            checkAutoLED.CheckedChanged += new System.EventHandler(checkAutoLED_CheckedChanged);
            // 
            // progressLEDCalibration2
            // 
            progressLEDCalibration2.Location = new System.Drawing.Point(614, 32);
            progressLEDCalibration2.Name = "progressLEDCalibration2";
            progressLEDCalibration2.Size = new System.Drawing.Size(206, 10);
            progressLEDCalibration2.TabIndex = 352;
            // 
            // comboLEDDisplaySelection
            // 
            comboLEDDisplaySelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboLEDDisplaySelection.FormattingEnabled = true;
            comboLEDDisplaySelection.Location = new System.Drawing.Point(215, 15);
            comboLEDDisplaySelection.Name = "comboLEDDisplaySelection";
            comboLEDDisplaySelection.Size = new System.Drawing.Size(61, 24);
            comboLEDDisplaySelection.TabIndex = 351;
            comboLEDDisplaySelection.SelectedIndexChanged += new System.EventHandler(comboLEDDisplaySelection_SelectedIndexChanged);
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(152, 17);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(57, 16);
            label8.TabIndex = 350;
            label8.Text = "Display:";
            // 
            // progressLEDCalibration1
            // 
            progressLEDCalibration1.Location = new System.Drawing.Point(614, 16);
            progressLEDCalibration1.Name = "progressLEDCalibration1";
            progressLEDCalibration1.Size = new System.Drawing.Size(206, 10);
            progressLEDCalibration1.TabIndex = 348;
            // 
            // radioLEDDisplayEmission
            // 
            radioLEDDisplayEmission.AutoSize = true;
            radioLEDDisplayEmission.Location = new System.Drawing.Point(452, 16);
            radioLEDDisplayEmission.Name = "radioLEDDisplayEmission";
            radioLEDDisplayEmission.Size = new System.Drawing.Size(137, 20);
            radioLEDDisplayEmission.TabIndex = 341;
            radioLEDDisplayEmission.Text = "Display Emissions";
            radioLEDDisplayEmission.UseVisualStyleBackColor = true;
            radioLEDDisplayEmission.Click += new System.EventHandler(radioLEDDisplayEmission_Click);
            // 
            // radioLEDDisplayLED
            // 
            radioLEDDisplayLED.AutoSize = true;
            radioLEDDisplayLED.Checked = true;
            radioLEDDisplayLED.Location = new System.Drawing.Point(300, 16);
            radioLEDDisplayLED.Name = "radioLEDDisplayLED";
            radioLEDDisplayLED.Size = new System.Drawing.Size(146, 20);
            radioLEDDisplayLED.TabIndex = 340;
            radioLEDDisplayLED.TabStop = true;
            radioLEDDisplayLED.Text = "Display LED Values";
            radioLEDDisplayLED.UseVisualStyleBackColor = true;
            radioLEDDisplayLED.Click += new System.EventHandler(radioLEDDisplayLED_Click);
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(checkAutoOffset);
            groupBox4.Controls.Add(comboOffsetDisplaySelection);
            groupBox4.Controls.Add(label7);
            groupBox4.Controls.Add(progressOffsetCalibration);
            groupBox4.Controls.Add(radioOffsetDisplayEmission);
            groupBox4.Controls.Add(radioOffsetDisplayOffset);
            groupBox4.Controls.Add(panelOffsetCh12);
            groupBox4.Controls.Add(panelOffsetCh11);
            groupBox4.Controls.Add(panelOffsetCh10);
            groupBox4.Controls.Add(panelOffsetCh9);
            groupBox4.Controls.Add(panelOffsetCh8);
            groupBox4.Controls.Add(panelOffsetCh7);
            groupBox4.Controls.Add(panelOffsetCh6);
            groupBox4.Controls.Add(panelOffsetCh5);
            groupBox4.Controls.Add(panelOffsetCh4);
            groupBox4.Controls.Add(panelOffsetCh3);
            groupBox4.Controls.Add(panelOffsetCh2);
            groupBox4.Controls.Add(panelOffsetCh1);
            groupBox4.Location = new System.Drawing.Point(3, 74);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(826, 93);
            groupBox4.TabIndex = 341;
            groupBox4.TabStop = false;
            groupBox4.Text = "Offset Calibration";
            // 
            // checkAutoOffset
            // 
            checkAutoOffset.AutoSize = true;
            checkAutoOffset.Checked = true;
            checkAutoOffset.CheckState = System.Windows.Forms.CheckState.Checked;
            checkAutoOffset.Location = new System.Drawing.Point(11, 21);
            checkAutoOffset.Name = "checkAutoOffset";
            checkAutoOffset.Size = new System.Drawing.Size(86, 20);
            checkAutoOffset.TabIndex = 351;
            checkAutoOffset.Text = "Automatic";
            checkAutoOffset.UseVisualStyleBackColor = true;
            checkAutoOffset.CheckedChanged += new System.EventHandler(checkAutoOffset_CheckedChanged);
            // 
            // comboOffsetDisplaySelection
            // 
            comboOffsetDisplaySelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboOffsetDisplaySelection.FormattingEnabled = true;
            comboOffsetDisplaySelection.Location = new System.Drawing.Point(215, 17);
            comboOffsetDisplaySelection.Name = "comboOffsetDisplaySelection";
            comboOffsetDisplaySelection.Size = new System.Drawing.Size(61, 24);
            comboOffsetDisplaySelection.TabIndex = 349;
            comboOffsetDisplaySelection.SelectedIndexChanged += new System.EventHandler(comboOffsetDisplaySelection_SelectedIndexChanged);
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(152, 19);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(57, 16);
            label7.TabIndex = 348;
            label7.Text = "Display:";
            // 
            // progressOffsetCalibration
            // 
            progressOffsetCalibration.Location = new System.Drawing.Point(614, 21);
            progressOffsetCalibration.Name = "progressOffsetCalibration";
            progressOffsetCalibration.Size = new System.Drawing.Size(206, 10);
            progressOffsetCalibration.TabIndex = 347;
            // 
            // radioOffsetDisplayEmission
            // 
            radioOffsetDisplayEmission.AutoSize = true;
            radioOffsetDisplayEmission.Location = new System.Drawing.Point(451, 20);
            radioOffsetDisplayEmission.Name = "radioOffsetDisplayEmission";
            radioOffsetDisplayEmission.Size = new System.Drawing.Size(137, 20);
            radioOffsetDisplayEmission.TabIndex = 346;
            radioOffsetDisplayEmission.Text = "Display Emissions";
            radioOffsetDisplayEmission.UseVisualStyleBackColor = true;
            radioOffsetDisplayEmission.Click += new System.EventHandler(radioOffsetDisplayEmission_Click);
            // 
            // radioOffsetDisplayOffset
            // 
            radioOffsetDisplayOffset.AutoSize = true;
            radioOffsetDisplayOffset.Checked = true;
            radioOffsetDisplayOffset.Location = new System.Drawing.Point(299, 20);
            radioOffsetDisplayOffset.Name = "radioOffsetDisplayOffset";
            radioOffsetDisplayOffset.Size = new System.Drawing.Size(116, 20);
            radioOffsetDisplayOffset.TabIndex = 345;
            radioOffsetDisplayOffset.TabStop = true;
            radioOffsetDisplayOffset.Text = "Display Offsets";
            radioOffsetDisplayOffset.UseVisualStyleBackColor = true;
            radioOffsetDisplayOffset.Click += new System.EventHandler(radioOffsetDisplayOffset_Click);
            // 
            // panelOffsetCh12
            // 
            panelOffsetCh12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelOffsetCh12.Controls.Add(textOffsetCh12);
            panelOffsetCh12.Controls.Add(shapeContainerCh12);
            panelOffsetCh12.Location = new System.Drawing.Point(755, 48);
            panelOffsetCh12.Margin = new System.Windows.Forms.Padding(4);
            panelOffsetCh12.Name = "panelOffsetCh12";
            panelOffsetCh12.Size = new System.Drawing.Size(66, 35);
            panelOffsetCh12.TabIndex = 344;
            // 
            // textOffsetCh12
            // 
            textOffsetCh12.BackColor = System.Drawing.SystemColors.Window;
            textOffsetCh12.Location = new System.Drawing.Point(4, 2);
            textOffsetCh12.Margin = new System.Windows.Forms.Padding(4);
            textOffsetCh12.Name = "textOffsetCh12";
            textOffsetCh12.ReadOnly = true;
            textOffsetCh12.Size = new System.Drawing.Size(56, 22);
            textOffsetCh12.TabIndex = 51;
            textOffsetCh12.TabStop = false;
            textOffsetCh12.TextChanged += new System.EventHandler(textOffsetCh12_TextChanged);
            textOffsetCh12.Leave += new System.EventHandler(textOffsetCh12_Leave);
            // 
            // shapeContainerCh12
            // 
            shapeContainerCh12.Location = new System.Drawing.Point(0, 0);
            shapeContainerCh12.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerCh12.Name = "shapeContainerCh12";
            shapeContainerCh12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { Ch12_1, Ch12_2 });
            shapeContainerCh12.Size = new System.Drawing.Size(64, 33);
            shapeContainerCh12.TabIndex = 2;
            shapeContainerCh12.TabStop = false;
            // 
            // Ch12_1
            // 
            Ch12_1.BackColor = System.Drawing.Color.Red;
            Ch12_1.FillColor = System.Drawing.Color.Red;
            Ch12_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch12_1.Location = new System.Drawing.Point(5, 25);
            Ch12_1.Name = "Ch12_1";
            Ch12_1.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch12_2
            // 
            Ch12_2.BackColor = System.Drawing.Color.Red;
            Ch12_2.FillColor = System.Drawing.Color.Red;
            Ch12_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch12_2.Location = new System.Drawing.Point(17, 25);
            Ch12_2.Name = "Ch12_2";
            Ch12_2.Size = new System.Drawing.Size(7, 5);
            // 
            // panelOffsetCh11
            // 
            panelOffsetCh11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelOffsetCh11.Controls.Add(textOffsetCh11);
            panelOffsetCh11.Controls.Add(shapeContainerCh11);
            panelOffsetCh11.Location = new System.Drawing.Point(690, 48);
            panelOffsetCh11.Margin = new System.Windows.Forms.Padding(4);
            panelOffsetCh11.Name = "panelOffsetCh11";
            panelOffsetCh11.Size = new System.Drawing.Size(66, 35);
            panelOffsetCh11.TabIndex = 343;
            // 
            // textOffsetCh11
            // 
            textOffsetCh11.BackColor = System.Drawing.SystemColors.Window;
            textOffsetCh11.Location = new System.Drawing.Point(4, 2);
            textOffsetCh11.Margin = new System.Windows.Forms.Padding(4);
            textOffsetCh11.Name = "textOffsetCh11";
            textOffsetCh11.ReadOnly = true;
            textOffsetCh11.Size = new System.Drawing.Size(56, 22);
            textOffsetCh11.TabIndex = 49;
            textOffsetCh11.TabStop = false;
            textOffsetCh11.TextChanged += new System.EventHandler(textOffsetCh11_TextChanged);
            textOffsetCh11.Leave += new System.EventHandler(textOffsetCh11_Leave);
            // 
            // shapeContainerCh11
            // 
            shapeContainerCh11.Location = new System.Drawing.Point(0, 0);
            shapeContainerCh11.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerCh11.Name = "shapeContainerCh11";
            shapeContainerCh11.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { Ch11_1, Ch11_2 });
            shapeContainerCh11.Size = new System.Drawing.Size(64, 33);
            shapeContainerCh11.TabIndex = 2;
            shapeContainerCh11.TabStop = false;
            // 
            // Ch11_1
            // 
            Ch11_1.BackColor = System.Drawing.Color.Red;
            Ch11_1.FillColor = System.Drawing.Color.Red;
            Ch11_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch11_1.Location = new System.Drawing.Point(5, 25);
            Ch11_1.Name = "Ch11_1";
            Ch11_1.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch11_2
            // 
            Ch11_2.BackColor = System.Drawing.Color.Red;
            Ch11_2.FillColor = System.Drawing.Color.Red;
            Ch11_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch11_2.Location = new System.Drawing.Point(17, 25);
            Ch11_2.Name = "Ch11_2";
            Ch11_2.Size = new System.Drawing.Size(7, 5);
            // 
            // panelOffsetCh10
            // 
            panelOffsetCh10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelOffsetCh10.Controls.Add(textOffsetCh10);
            panelOffsetCh10.Controls.Add(shapeContainerCh10);
            panelOffsetCh10.Location = new System.Drawing.Point(625, 48);
            panelOffsetCh10.Margin = new System.Windows.Forms.Padding(4);
            panelOffsetCh10.Name = "panelOffsetCh10";
            panelOffsetCh10.Size = new System.Drawing.Size(66, 35);
            panelOffsetCh10.TabIndex = 342;
            // 
            // textOffsetCh10
            // 
            textOffsetCh10.BackColor = System.Drawing.SystemColors.Window;
            textOffsetCh10.Location = new System.Drawing.Point(4, 2);
            textOffsetCh10.Margin = new System.Windows.Forms.Padding(4);
            textOffsetCh10.Name = "textOffsetCh10";
            textOffsetCh10.ReadOnly = true;
            textOffsetCh10.Size = new System.Drawing.Size(56, 22);
            textOffsetCh10.TabIndex = 47;
            textOffsetCh10.TabStop = false;
            textOffsetCh10.TextChanged += new System.EventHandler(textOffsetCh10_TextChanged);
            textOffsetCh10.Leave += new System.EventHandler(textOffsetCh10_Leave);
            // 
            // shapeContainerCh10
            // 
            shapeContainerCh10.Location = new System.Drawing.Point(0, 0);
            shapeContainerCh10.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerCh10.Name = "shapeContainerCh10";
            shapeContainerCh10.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { Ch10_1, Ch10_2 });
            shapeContainerCh10.Size = new System.Drawing.Size(64, 33);
            shapeContainerCh10.TabIndex = 2;
            shapeContainerCh10.TabStop = false;
            // 
            // Ch10_1
            // 
            Ch10_1.BackColor = System.Drawing.Color.Red;
            Ch10_1.FillColor = System.Drawing.Color.Red;
            Ch10_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch10_1.Location = new System.Drawing.Point(5, 25);
            Ch10_1.Name = "Ch10_1";
            Ch10_1.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch10_2
            // 
            Ch10_2.BackColor = System.Drawing.Color.Red;
            Ch10_2.FillColor = System.Drawing.Color.Red;
            Ch10_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch10_2.Location = new System.Drawing.Point(17, 25);
            Ch10_2.Name = "Ch10_2";
            Ch10_2.Size = new System.Drawing.Size(7, 5);
            // 
            // panelOffsetCh9
            // 
            panelOffsetCh9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelOffsetCh9.Controls.Add(textOffsetCh9);
            panelOffsetCh9.Controls.Add(shapeContainerCh9);
            panelOffsetCh9.Location = new System.Drawing.Point(560, 48);
            panelOffsetCh9.Margin = new System.Windows.Forms.Padding(4);
            panelOffsetCh9.Name = "panelOffsetCh9";
            panelOffsetCh9.Size = new System.Drawing.Size(66, 35);
            panelOffsetCh9.TabIndex = 341;
            // 
            // textOffsetCh9
            // 
            textOffsetCh9.BackColor = System.Drawing.SystemColors.Window;
            textOffsetCh9.Location = new System.Drawing.Point(4, 2);
            textOffsetCh9.Margin = new System.Windows.Forms.Padding(4);
            textOffsetCh9.Name = "textOffsetCh9";
            textOffsetCh9.ReadOnly = true;
            textOffsetCh9.Size = new System.Drawing.Size(56, 22);
            textOffsetCh9.TabIndex = 45;
            textOffsetCh9.TabStop = false;
            textOffsetCh9.TextChanged += new System.EventHandler(textOffsetCh9_TextChanged);
            textOffsetCh9.Leave += new System.EventHandler(textOffsetCh9_Leave);
            // 
            // shapeContainerCh9
            // 
            shapeContainerCh9.Location = new System.Drawing.Point(0, 0);
            shapeContainerCh9.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerCh9.Name = "shapeContainerCh9";
            shapeContainerCh9.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { Ch9_1, Ch9_2 });
            shapeContainerCh9.Size = new System.Drawing.Size(64, 33);
            shapeContainerCh9.TabIndex = 2;
            shapeContainerCh9.TabStop = false;
            // 
            // Ch9_1
            // 
            Ch9_1.BackColor = System.Drawing.Color.Red;
            Ch9_1.FillColor = System.Drawing.Color.Red;
            Ch9_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch9_1.Location = new System.Drawing.Point(5, 25);
            Ch9_1.Name = "Ch9_1";
            Ch9_1.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch9_2
            // 
            Ch9_2.BackColor = System.Drawing.Color.Red;
            Ch9_2.FillColor = System.Drawing.Color.Red;
            Ch9_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch9_2.Location = new System.Drawing.Point(17, 25);
            Ch9_2.Name = "Ch9_2";
            Ch9_2.Size = new System.Drawing.Size(7, 5);
            // 
            // panelOffsetCh8
            // 
            panelOffsetCh8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelOffsetCh8.Controls.Add(textOffsetCh8);
            panelOffsetCh8.Controls.Add(shapeContainerCh8);
            panelOffsetCh8.Location = new System.Drawing.Point(495, 48);
            panelOffsetCh8.Margin = new System.Windows.Forms.Padding(4);
            panelOffsetCh8.Name = "panelOffsetCh8";
            panelOffsetCh8.Size = new System.Drawing.Size(66, 35);
            panelOffsetCh8.TabIndex = 340;
            // 
            // textOffsetCh8
            // 
            textOffsetCh8.BackColor = System.Drawing.SystemColors.Window;
            textOffsetCh8.Location = new System.Drawing.Point(4, 2);
            textOffsetCh8.Margin = new System.Windows.Forms.Padding(4);
            textOffsetCh8.Name = "textOffsetCh8";
            textOffsetCh8.ReadOnly = true;
            textOffsetCh8.Size = new System.Drawing.Size(56, 22);
            textOffsetCh8.TabIndex = 43;
            textOffsetCh8.TabStop = false;
            textOffsetCh8.TextChanged += new System.EventHandler(textOffsetCh8_TextChanged);
            textOffsetCh8.Leave += new System.EventHandler(textOffsetCh8_Leave);
            // 
            // shapeContainerCh8
            // 
            shapeContainerCh8.Location = new System.Drawing.Point(0, 0);
            shapeContainerCh8.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerCh8.Name = "shapeContainerCh8";
            shapeContainerCh8.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { Ch8_1, Ch8_2 });
            shapeContainerCh8.Size = new System.Drawing.Size(64, 33);
            shapeContainerCh8.TabIndex = 2;
            shapeContainerCh8.TabStop = false;
            // 
            // Ch8_1
            // 
            Ch8_1.BackColor = System.Drawing.Color.Red;
            Ch8_1.FillColor = System.Drawing.Color.Red;
            Ch8_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch8_1.Location = new System.Drawing.Point(5, 25);
            Ch8_1.Name = "Ch8_1";
            Ch8_1.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch8_2
            // 
            Ch8_2.BackColor = System.Drawing.Color.Red;
            Ch8_2.FillColor = System.Drawing.Color.Red;
            Ch8_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch8_2.Location = new System.Drawing.Point(17, 25);
            Ch8_2.Name = "Ch8_2";
            Ch8_2.Size = new System.Drawing.Size(7, 5);
            // 
            // panelOffsetCh7
            // 
            panelOffsetCh7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelOffsetCh7.Controls.Add(textOffsetCh7);
            panelOffsetCh7.Controls.Add(shapeContainerCh7);
            panelOffsetCh7.Location = new System.Drawing.Point(430, 48);
            panelOffsetCh7.Margin = new System.Windows.Forms.Padding(4);
            panelOffsetCh7.Name = "panelOffsetCh7";
            panelOffsetCh7.Size = new System.Drawing.Size(66, 35);
            panelOffsetCh7.TabIndex = 339;
            // 
            // textOffsetCh7
            // 
            textOffsetCh7.BackColor = System.Drawing.SystemColors.Window;
            textOffsetCh7.Location = new System.Drawing.Point(4, 2);
            textOffsetCh7.Margin = new System.Windows.Forms.Padding(4);
            textOffsetCh7.Name = "textOffsetCh7";
            textOffsetCh7.ReadOnly = true;
            textOffsetCh7.Size = new System.Drawing.Size(56, 22);
            textOffsetCh7.TabIndex = 41;
            textOffsetCh7.TabStop = false;
            textOffsetCh7.TextChanged += new System.EventHandler(textOffsetCh7_TextChanged);
            textOffsetCh7.Leave += new System.EventHandler(textOffsetCh7_Leave);
            // 
            // shapeContainerCh7
            // 
            shapeContainerCh7.Location = new System.Drawing.Point(0, 0);
            shapeContainerCh7.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerCh7.Name = "shapeContainerCh7";
            shapeContainerCh7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { Ch7_1, Ch7_2 });
            shapeContainerCh7.Size = new System.Drawing.Size(64, 33);
            shapeContainerCh7.TabIndex = 2;
            shapeContainerCh7.TabStop = false;
            // 
            // Ch7_1
            // 
            Ch7_1.BackColor = System.Drawing.Color.Red;
            Ch7_1.FillColor = System.Drawing.Color.Red;
            Ch7_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch7_1.Location = new System.Drawing.Point(5, 25);
            Ch7_1.Name = "Ch7_1";
            Ch7_1.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch7_2
            // 
            Ch7_2.BackColor = System.Drawing.Color.Red;
            Ch7_2.FillColor = System.Drawing.Color.Red;
            Ch7_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch7_2.Location = new System.Drawing.Point(17, 25);
            Ch7_2.Name = "Ch7_2";
            Ch7_2.Size = new System.Drawing.Size(7, 5);
            // 
            // panelOffsetCh6
            // 
            panelOffsetCh6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelOffsetCh6.Controls.Add(textOffsetCh6);
            panelOffsetCh6.Controls.Add(shapeContainerCh6);
            panelOffsetCh6.Location = new System.Drawing.Point(365, 48);
            panelOffsetCh6.Margin = new System.Windows.Forms.Padding(4);
            panelOffsetCh6.Name = "panelOffsetCh6";
            panelOffsetCh6.Size = new System.Drawing.Size(66, 35);
            panelOffsetCh6.TabIndex = 338;
            // 
            // textOffsetCh6
            // 
            textOffsetCh6.BackColor = System.Drawing.SystemColors.Window;
            textOffsetCh6.Location = new System.Drawing.Point(4, 2);
            textOffsetCh6.Margin = new System.Windows.Forms.Padding(4);
            textOffsetCh6.Name = "textOffsetCh6";
            textOffsetCh6.ReadOnly = true;
            textOffsetCh6.Size = new System.Drawing.Size(56, 22);
            textOffsetCh6.TabIndex = 39;
            textOffsetCh6.TabStop = false;
            textOffsetCh6.TextChanged += new System.EventHandler(textOffsetCh6_TextChanged);
            textOffsetCh6.Leave += new System.EventHandler(textOffsetCh6_Leave);
            // 
            // shapeContainerCh6
            // 
            shapeContainerCh6.Location = new System.Drawing.Point(0, 0);
            shapeContainerCh6.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerCh6.Name = "shapeContainerCh6";
            shapeContainerCh6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { Ch6_1, Ch6_2, Ch6_3 });
            shapeContainerCh6.Size = new System.Drawing.Size(64, 33);
            shapeContainerCh6.TabIndex = 2;
            shapeContainerCh6.TabStop = false;
            // 
            // Ch6_1
            // 
            Ch6_1.BackColor = System.Drawing.Color.Red;
            Ch6_1.FillColor = System.Drawing.Color.Red;
            Ch6_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch6_1.Location = new System.Drawing.Point(5, 25);
            Ch6_1.Name = "Ch6_1";
            Ch6_1.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch6_2
            // 
            Ch6_2.BackColor = System.Drawing.Color.Red;
            Ch6_2.FillColor = System.Drawing.Color.Red;
            Ch6_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch6_2.Location = new System.Drawing.Point(17, 25);
            Ch6_2.Name = "Ch6_2";
            Ch6_2.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch6_3
            // 
            Ch6_3.BackColor = System.Drawing.Color.Red;
            Ch6_3.FillColor = System.Drawing.Color.Red;
            Ch6_3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch6_3.Location = new System.Drawing.Point(29, 25);
            Ch6_3.Name = "Ch6_3";
            Ch6_3.Size = new System.Drawing.Size(7, 5);
            Ch6_3.Visible = false;
            // 
            // panelOffsetCh5
            // 
            panelOffsetCh5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelOffsetCh5.Controls.Add(textOffsetCh5);
            panelOffsetCh5.Controls.Add(shapeContainerCh5);
            panelOffsetCh5.Location = new System.Drawing.Point(300, 48);
            panelOffsetCh5.Margin = new System.Windows.Forms.Padding(4);
            panelOffsetCh5.Name = "panelOffsetCh5";
            panelOffsetCh5.Size = new System.Drawing.Size(66, 35);
            panelOffsetCh5.TabIndex = 337;
            // 
            // textOffsetCh5
            // 
            textOffsetCh5.BackColor = System.Drawing.SystemColors.Window;
            textOffsetCh5.Location = new System.Drawing.Point(4, 2);
            textOffsetCh5.Margin = new System.Windows.Forms.Padding(4);
            textOffsetCh5.Name = "textOffsetCh5";
            textOffsetCh5.ReadOnly = true;
            textOffsetCh5.Size = new System.Drawing.Size(56, 22);
            textOffsetCh5.TabIndex = 37;
            textOffsetCh5.TabStop = false;
            textOffsetCh5.TextChanged += new System.EventHandler(textOffsetCh5_TextChanged);
            textOffsetCh5.Leave += new System.EventHandler(textOffsetCh5_Leave);
            // 
            // shapeContainerCh5
            // 
            shapeContainerCh5.Location = new System.Drawing.Point(0, 0);
            shapeContainerCh5.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerCh5.Name = "shapeContainerCh5";
            shapeContainerCh5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { Ch5_1, Ch5_2, Ch5_3 });
            shapeContainerCh5.Size = new System.Drawing.Size(64, 33);
            shapeContainerCh5.TabIndex = 2;
            shapeContainerCh5.TabStop = false;
            // 
            // Ch5_1
            // 
            Ch5_1.BackColor = System.Drawing.Color.Red;
            Ch5_1.FillColor = System.Drawing.Color.Red;
            Ch5_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch5_1.Location = new System.Drawing.Point(5, 25);
            Ch5_1.Name = "Ch5_1";
            Ch5_1.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch5_2
            // 
            Ch5_2.BackColor = System.Drawing.Color.Red;
            Ch5_2.FillColor = System.Drawing.Color.Red;
            Ch5_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch5_2.Location = new System.Drawing.Point(17, 25);
            Ch5_2.Name = "Ch5_2";
            Ch5_2.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch5_3
            // 
            Ch5_3.BackColor = System.Drawing.Color.Red;
            Ch5_3.FillColor = System.Drawing.Color.Red;
            Ch5_3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            Ch5_3.Location = new System.Drawing.Point(29, 25);
            Ch5_3.Name = "Ch5_3";
            Ch5_3.Size = new System.Drawing.Size(7, 5);
            Ch5_3.Visible = false;
            // 
            // panelOffsetCh4
            // 
            panelOffsetCh4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelOffsetCh4.Controls.Add(textOffsetCh4);
            panelOffsetCh4.Controls.Add(shapeContainerCh4);
            panelOffsetCh4.Location = new System.Drawing.Point(235, 48);
            panelOffsetCh4.Margin = new System.Windows.Forms.Padding(4);
            panelOffsetCh4.Name = "panelOffsetCh4";
            panelOffsetCh4.Size = new System.Drawing.Size(66, 35);
            panelOffsetCh4.TabIndex = 336;
            // 
            // textOffsetCh4
            // 
            textOffsetCh4.BackColor = System.Drawing.SystemColors.Window;
            textOffsetCh4.Location = new System.Drawing.Point(4, 2);
            textOffsetCh4.Margin = new System.Windows.Forms.Padding(4);
            textOffsetCh4.Name = "textOffsetCh4";
            textOffsetCh4.ReadOnly = true;
            textOffsetCh4.Size = new System.Drawing.Size(56, 22);
            textOffsetCh4.TabIndex = 35;
            textOffsetCh4.TabStop = false;
            textOffsetCh4.TextChanged += new System.EventHandler(textOffsetCh4_TextChanged);
            textOffsetCh4.Leave += new System.EventHandler(textOffsetCh4_Leave);
            // 
            // shapeContainerCh4
            // 
            shapeContainerCh4.Location = new System.Drawing.Point(0, 0);
            shapeContainerCh4.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerCh4.Name = "shapeContainerCh4";
            shapeContainerCh4.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { Ch4_1, Ch4_2, Ch4_3 });
            shapeContainerCh4.Size = new System.Drawing.Size(64, 33);
        }
    }
}
