/*
 * Lays out the channel offset panels and calibration controls, then resumes layout on the
 * containers.
 */
namespace TorviNia
{
    partial class CalibrationTabCtrl
    {
        private void InitializeComponentPart8()
        {
            this.shapeContainerCh4.TabIndex = 2;
            this.shapeContainerCh4.TabStop = false;
            // 
            // Ch4_1
            // 
            this.Ch4_1.BackColor = System.Drawing.Color.Red;
            this.Ch4_1.FillColor = System.Drawing.Color.Red;
            this.Ch4_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch4_1.Location = new System.Drawing.Point(5, 25);
            this.Ch4_1.Name = "Ch4_1";
            this.Ch4_1.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch4_2
            // 
            this.Ch4_2.BackColor = System.Drawing.Color.Red;
            this.Ch4_2.FillColor = System.Drawing.Color.Red;
            this.Ch4_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch4_2.Location = new System.Drawing.Point(17, 25);
            this.Ch4_2.Name = "Ch4_2";
            this.Ch4_2.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch4_3
            // 
            this.Ch4_3.BackColor = System.Drawing.Color.Red;
            this.Ch4_3.FillColor = System.Drawing.Color.Red;
            this.Ch4_3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch4_3.Location = new System.Drawing.Point(29, 25);
            this.Ch4_3.Name = "Ch4_3";
            this.Ch4_3.Size = new System.Drawing.Size(7, 5);
            this.Ch4_3.Visible = false;
            // 
            // panelOffsetCh3
            // 
            this.panelOffsetCh3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelOffsetCh3.Controls.Add(this.textOffsetCh3);
            this.panelOffsetCh3.Controls.Add(this.shapeContainerCh3);
            this.panelOffsetCh3.Location = new System.Drawing.Point(170, 48);
            this.panelOffsetCh3.Margin = new System.Windows.Forms.Padding(4);
            this.panelOffsetCh3.Name = "panelOffsetCh3";
            this.panelOffsetCh3.Size = new System.Drawing.Size(66, 35);
            this.panelOffsetCh3.TabIndex = 335;
            // 
            // textOffsetCh3
            // 
            this.textOffsetCh3.BackColor = System.Drawing.SystemColors.Window;
            this.textOffsetCh3.Location = new System.Drawing.Point(4, 2);
            this.textOffsetCh3.Margin = new System.Windows.Forms.Padding(4);
            this.textOffsetCh3.Name = "textOffsetCh3";
            this.textOffsetCh3.ReadOnly = true;
            this.textOffsetCh3.Size = new System.Drawing.Size(56, 22);
            this.textOffsetCh3.TabIndex = 33;
            this.textOffsetCh3.TabStop = false;
            this.textOffsetCh3.TextChanged += new System.EventHandler(this.textOffsetCh3_TextChanged);
            this.textOffsetCh3.Leave += new System.EventHandler(this.textOffsetCh3_Leave);
            // 
            // shapeContainerCh3
            // 
            this.shapeContainerCh3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerCh3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerCh3.Name = "shapeContainerCh3";
            this.shapeContainerCh3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.Ch3_1,
            this.Ch3_2,
            this.Ch3_3});
            this.shapeContainerCh3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerCh3.TabIndex = 2;
            this.shapeContainerCh3.TabStop = false;
            // 
            // Ch3_1
            // 
            this.Ch3_1.BackColor = System.Drawing.Color.Red;
            this.Ch3_1.FillColor = System.Drawing.Color.Red;
            this.Ch3_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch3_1.Location = new System.Drawing.Point(5, 25);
            this.Ch3_1.Name = "Ch3_1";
            this.Ch3_1.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch3_2
            // 
            this.Ch3_2.BackColor = System.Drawing.Color.Red;
            this.Ch3_2.FillColor = System.Drawing.Color.Red;
            this.Ch3_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch3_2.Location = new System.Drawing.Point(17, 25);
            this.Ch3_2.Name = "Ch3_2";
            this.Ch3_2.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch3_3
            // 
            this.Ch3_3.BackColor = System.Drawing.Color.Red;
            this.Ch3_3.FillColor = System.Drawing.Color.Red;
            this.Ch3_3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch3_3.Location = new System.Drawing.Point(29, 25);
            this.Ch3_3.Name = "Ch3_3";
            this.Ch3_3.Size = new System.Drawing.Size(7, 5);
            this.Ch3_3.Visible = false;
            // 
            // panelOffsetCh2
            // 
            this.panelOffsetCh2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelOffsetCh2.Controls.Add(this.textOffsetCh2);
            this.panelOffsetCh2.Controls.Add(this.shapeContainerCh2);
            this.panelOffsetCh2.Location = new System.Drawing.Point(105, 48);
            this.panelOffsetCh2.Margin = new System.Windows.Forms.Padding(4);
            this.panelOffsetCh2.Name = "panelOffsetCh2";
            this.panelOffsetCh2.Size = new System.Drawing.Size(66, 35);
            this.panelOffsetCh2.TabIndex = 334;
            // 
            // textOffsetCh2
            // 
            this.textOffsetCh2.BackColor = System.Drawing.SystemColors.Window;
            this.textOffsetCh2.Location = new System.Drawing.Point(4, 2);
            this.textOffsetCh2.Margin = new System.Windows.Forms.Padding(4);
            this.textOffsetCh2.Name = "textOffsetCh2";
            this.textOffsetCh2.ReadOnly = true;
            this.textOffsetCh2.Size = new System.Drawing.Size(56, 22);
            this.textOffsetCh2.TabIndex = 31;
            this.textOffsetCh2.TabStop = false;
            this.textOffsetCh2.TextChanged += new System.EventHandler(this.textOffsetCh2_TextChanged);
            this.textOffsetCh2.Leave += new System.EventHandler(this.textOffsetCh2_Leave);
            // 
            // shapeContainerCh2
            // 
            this.shapeContainerCh2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerCh2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerCh2.Name = "shapeContainerCh2";
            this.shapeContainerCh2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.Ch2_1,
            this.Ch2_2,
            this.Ch2_3});
            this.shapeContainerCh2.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerCh2.TabIndex = 2;
            this.shapeContainerCh2.TabStop = false;
            // 
            // Ch2_1
            // 
            this.Ch2_1.BackColor = System.Drawing.Color.Red;
            this.Ch2_1.FillColor = System.Drawing.Color.Red;
            this.Ch2_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch2_1.Location = new System.Drawing.Point(5, 25);
            this.Ch2_1.Name = "Ch2_1";
            this.Ch2_1.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch2_2
            // 
            this.Ch2_2.BackColor = System.Drawing.Color.Red;
            this.Ch2_2.FillColor = System.Drawing.Color.Red;
            this.Ch2_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch2_2.Location = new System.Drawing.Point(17, 25);
            this.Ch2_2.Name = "Ch2_2";
            this.Ch2_2.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch2_3
            // 
            this.Ch2_3.BackColor = System.Drawing.Color.Red;
            this.Ch2_3.FillColor = System.Drawing.Color.Red;
            this.Ch2_3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch2_3.Location = new System.Drawing.Point(29, 25);
            this.Ch2_3.Name = "Ch2_3";
            this.Ch2_3.Size = new System.Drawing.Size(7, 5);
            this.Ch2_3.Visible = false;
            // 
            // panelOffsetCh1
            // 
            this.panelOffsetCh1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelOffsetCh1.Controls.Add(this.textOffsetCh1);
            this.panelOffsetCh1.Controls.Add(this.shapeContainerCh1);
            this.panelOffsetCh1.Location = new System.Drawing.Point(40, 48);
            this.panelOffsetCh1.Margin = new System.Windows.Forms.Padding(4);
            this.panelOffsetCh1.Name = "panelOffsetCh1";
            this.panelOffsetCh1.Size = new System.Drawing.Size(66, 35);
            this.panelOffsetCh1.TabIndex = 333;
            // 
            // textOffsetCh1
            // 
            this.textOffsetCh1.BackColor = System.Drawing.SystemColors.Window;
            this.textOffsetCh1.Location = new System.Drawing.Point(4, 2);
            this.textOffsetCh1.Margin = new System.Windows.Forms.Padding(4);
            this.textOffsetCh1.Name = "textOffsetCh1";
            this.textOffsetCh1.ReadOnly = true;
            this.textOffsetCh1.Size = new System.Drawing.Size(56, 22);
            this.textOffsetCh1.TabIndex = 29;
            this.textOffsetCh1.TabStop = false;
            this.textOffsetCh1.TextChanged += new System.EventHandler(this.textOffsetCh1_TextChanged);
            this.textOffsetCh1.Leave += new System.EventHandler(this.textOffsetCh1_Leave);
            // 
            // shapeContainerCh1
            // 
            this.shapeContainerCh1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerCh1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerCh1.Name = "shapeContainerCh1";
            this.shapeContainerCh1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.Ch1_1,
            this.Ch1_2,
            this.Ch1_3});
            this.shapeContainerCh1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerCh1.TabIndex = 2;
            this.shapeContainerCh1.TabStop = false;
            // 
            // Ch1_1
            // 
            this.Ch1_1.BackColor = System.Drawing.Color.Red;
            this.Ch1_1.FillColor = System.Drawing.Color.Red;
            this.Ch1_1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch1_1.Location = new System.Drawing.Point(5, 25);
            this.Ch1_1.Name = "Ch1_1";
            this.Ch1_1.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch1_2
            // 
            this.Ch1_2.BackColor = System.Drawing.Color.Red;
            this.Ch1_2.FillColor = System.Drawing.Color.Red;
            this.Ch1_2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch1_2.Location = new System.Drawing.Point(17, 25);
            this.Ch1_2.Name = "Ch1_2";
            this.Ch1_2.Size = new System.Drawing.Size(7, 5);
            // 
            // Ch1_3
            // 
            this.Ch1_3.BackColor = System.Drawing.Color.Gray;
            this.Ch1_3.FillColor = System.Drawing.Color.Gray;
            this.Ch1_3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.Ch1_3.Location = new System.Drawing.Point(29, 25);
            this.Ch1_3.Name = "Ch1_3";
            this.Ch1_3.Size = new System.Drawing.Size(7, 5);
            this.Ch1_3.Visible = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.comboCalibrationSelection);
            this.groupBox5.Location = new System.Drawing.Point(158, 509);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(142, 53);
            this.groupBox5.TabIndex = 344;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Analyte to Calibrate";
            // 
            // comboCalibrationSelection
            // 
            this.comboCalibrationSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCalibrationSelection.FormattingEnabled = true;
            this.comboCalibrationSelection.Location = new System.Drawing.Point(12, 21);
            this.comboCalibrationSelection.Name = "comboCalibrationSelection";
            this.comboCalibrationSelection.Size = new System.Drawing.Size(118, 24);
            this.comboCalibrationSelection.TabIndex = 0;
            // 
            // buttonCalibrate
            // 
            this.buttonCalibrate.Location = new System.Drawing.Point(305, 521);
            this.buttonCalibrate.Name = "buttonCalibrate";
            this.buttonCalibrate.Size = new System.Drawing.Size(72, 32);
            this.buttonCalibrate.TabIndex = 345;
            this.buttonCalibrate.Text = "Calibrate";
            this.buttonCalibrate.UseVisualStyleBackColor = true;
            this.buttonCalibrate.Click += new System.EventHandler(this.buttonCalibrate_Click);
            // 
            // progressCalibration
            // 
            this.progressCalibration.Location = new System.Drawing.Point(380, 528);
            this.progressCalibration.Name = "progressCalibration";
            this.progressCalibration.Size = new System.Drawing.Size(114, 23);
            this.progressCalibration.TabIndex = 346;
            // 
            // buttonAbort
            // 
            this.buttonAbort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.buttonAbort.Location = new System.Drawing.Point(304, 521);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(74, 32);
            this.buttonAbort.TabIndex = 347;
            this.buttonAbort.Text = "Abort";
            this.buttonAbort.UseVisualStyleBackColor = false;
            this.buttonAbort.Visible = false;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // ComboThings
            // 
            this.ComboThings.Controls.Add(this.comboThingsSelection);
            this.ComboThings.Location = new System.Drawing.Point(3, 509);
            this.ComboThings.Name = "ComboThings";
            this.ComboThings.Size = new System.Drawing.Size(151, 53);
            this.ComboThings.TabIndex = 348;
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
            // checkUseNewCalibration
            // 
            this.checkUseNewCalibration.AutoSize = true;
            this.checkUseNewCalibration.Location = new System.Drawing.Point(380, 505);
            this.checkUseNewCalibration.Name = "checkUseNewCalibration";
            this.checkUseNewCalibration.Size = new System.Drawing.Size(149, 20);
            this.checkUseNewCalibration.TabIndex = 349;
            this.checkUseNewCalibration.Text = "Use New Calibration";
            this.checkUseNewCalibration.UseVisualStyleBackColor = true;
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(499, 528);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(121, 25);
            this.buttonReset.TabIndex = 350;
            this.buttonReset.Text = "Reset Calibration";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // checkDoPreCalib
            // 
            this.checkDoPreCalib.AutoSize = true;
            this.checkDoPreCalib.Location = new System.Drawing.Point(580, 505);
            this.checkDoPreCalib.Name = "checkDoPreCalib";
            this.checkDoPreCalib.Size = new System.Drawing.Size(137, 20);
            this.checkDoPreCalib.TabIndex = 391;
            this.checkDoPreCalib.Text = "Do Pre-Calibration";
            this.checkDoPreCalib.UseVisualStyleBackColor = true;
            this.checkDoPreCalib.CheckedChanged += new System.EventHandler(this.checkDoPreCalib_CheckedChanged);
            // 
            // CalibrationTabCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkDebugFile);
            this.Controls.Add(this.buttonPreCalibrate);
            this.Controls.Add(this.checkDoPreCalib);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.checkUseNewCalibration);
            this.Controls.Add(this.ComboThings);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.progressCalibration);
            this.Controls.Add(this.buttonCalibrate);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "CalibrationTabCtrl";
            this.Size = new System.Drawing.Size(833, 566);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panelH12.ResumeLayout(false);
            this.panelH12.PerformLayout();
            this.panelG12.ResumeLayout(false);
            this.panelG12.PerformLayout();
            this.panelF12.ResumeLayout(false);
            this.panelF12.PerformLayout();
            this.panelE12.ResumeLayout(false);
            this.panelE12.PerformLayout();
            this.panelD12.ResumeLayout(false);
            this.panelD12.PerformLayout();
            this.panelC12.ResumeLayout(false);
            this.panelC12.PerformLayout();
            this.panelB12.ResumeLayout(false);
            this.panelB12.PerformLayout();
            this.panelA12.ResumeLayout(false);
            this.panelA12.PerformLayout();
            this.panelH11.ResumeLayout(false);
            this.panelH11.PerformLayout();
            this.panelG11.ResumeLayout(false);
            this.panelG11.PerformLayout();
            this.panelF11.ResumeLayout(false);
            this.panelF11.PerformLayout();
            this.panelE11.ResumeLayout(false);
            this.panelE11.PerformLayout();
            this.panelD11.ResumeLayout(false);
            this.panelD11.PerformLayout();
            this.panelC11.ResumeLayout(false);
            this.panelC11.PerformLayout();
            this.panelB11.ResumeLayout(false);
            this.panelB11.PerformLayout();
            this.panelA11.ResumeLayout(false);
            this.panelA11.PerformLayout();
            this.panelH10.ResumeLayout(false);
            this.panelH10.PerformLayout();
            this.panelG10.ResumeLayout(false);
            this.panelG10.PerformLayout();
            this.panelF10.ResumeLayout(false);
            this.panelF10.PerformLayout();
            this.panelE10.ResumeLayout(false);
            this.panelE10.PerformLayout();
            this.panelD10.ResumeLayout(false);
            this.panelD10.PerformLayout();
            this.panelC10.ResumeLayout(false);
            this.panelC10.PerformLayout();
            this.panelB10.ResumeLayout(false);
            this.panelB10.PerformLayout();
            this.panelA10.ResumeLayout(false);
            this.panelA10.PerformLayout();
            this.panelH9.ResumeLayout(false);
            this.panelH9.PerformLayout();
            this.panelG9.ResumeLayout(false);
            this.panelG9.PerformLayout();
            this.panelF9.ResumeLayout(false);
            this.panelF9.PerformLayout();
            this.panelE9.ResumeLayout(false);
            this.panelE9.PerformLayout();
            this.panelD9.ResumeLayout(false);
            this.panelD9.PerformLayout();
            this.panelC9.ResumeLayout(false);
            this.panelC9.PerformLayout();
            this.panelB9.ResumeLayout(false);
            this.panelB9.PerformLayout();
            this.panelA9.ResumeLayout(false);
            this.panelA9.PerformLayout();
            this.panelH8.ResumeLayout(false);
            this.panelH8.PerformLayout();
            this.panelG8.ResumeLayout(false);
            this.panelG8.PerformLayout();
            this.panelF8.ResumeLayout(false);
            this.panelF8.PerformLayout();
            this.panelE8.ResumeLayout(false);
            this.panelE8.PerformLayout();
            this.panelD8.ResumeLayout(false);
            this.panelD8.PerformLayout();
            this.panelC8.ResumeLayout(false);
            this.panelC8.PerformLayout();
            this.panelB8.ResumeLayout(false);
            this.panelB8.PerformLayout();
            this.panelA8.ResumeLayout(false);
            this.panelA8.PerformLayout();
            this.panelH7.ResumeLayout(false);
            this.panelH7.PerformLayout();
            this.panelG7.ResumeLayout(false);
            this.panelG7.PerformLayout();
            this.panelF7.ResumeLayout(false);
            this.panelF7.PerformLayout();
            this.panelE7.ResumeLayout(false);
            this.panelE7.PerformLayout();
            this.panelD7.ResumeLayout(false);
            this.panelD7.PerformLayout();
            this.panelC7.ResumeLayout(false);
            this.panelC7.PerformLayout();
            this.panelB7.ResumeLayout(false);
            this.panelB7.PerformLayout();
            this.panelA7.ResumeLayout(false);
            this.panelA7.PerformLayout();
            this.panelH6.ResumeLayout(false);
            this.panelH6.PerformLayout();
            this.panelG6.ResumeLayout(false);
            this.panelG6.PerformLayout();
            this.panelF6.ResumeLayout(false);
            this.panelF6.PerformLayout();
            this.panelE6.ResumeLayout(false);
            this.panelE6.PerformLayout();
            this.panelD6.ResumeLayout(false);
            this.panelD6.PerformLayout();
            this.panelC6.ResumeLayout(false);
            this.panelC6.PerformLayout();
            this.panelB6.ResumeLayout(false);
            this.panelB6.PerformLayout();
            this.panelA6.ResumeLayout(false);
            this.panelA6.PerformLayout();
            this.panelH5.ResumeLayout(false);
            this.panelH5.PerformLayout();
            this.panelG5.ResumeLayout(false);
            this.panelG5.PerformLayout();
            this.panelF5.ResumeLayout(false);
            this.panelF5.PerformLayout();
            this.panelE5.ResumeLayout(false);
            this.panelE5.PerformLayout();
            this.panelD5.ResumeLayout(false);
            this.panelD5.PerformLayout();
            this.panelC5.ResumeLayout(false);
            this.panelC5.PerformLayout();
            this.panelB5.ResumeLayout(false);
            this.panelB5.PerformLayout();
            this.panelA5.ResumeLayout(false);
            this.panelA5.PerformLayout();
            this.panelH4.ResumeLayout(false);
            this.panelH4.PerformLayout();
            this.panelG4.ResumeLayout(false);
            this.panelG4.PerformLayout();
            this.panelF4.ResumeLayout(false);
            this.panelF4.PerformLayout();
            this.panelE4.ResumeLayout(false);
            this.panelE4.PerformLayout();
            this.panelD4.ResumeLayout(false);
            this.panelD4.PerformLayout();
            this.panelC4.ResumeLayout(false);
            this.panelC4.PerformLayout();
            this.panelB4.ResumeLayout(false);
            this.panelB4.PerformLayout();
            this.panelA4.ResumeLayout(false);
            this.panelA4.PerformLayout();
            this.panelH3.ResumeLayout(false);
            this.panelH3.PerformLayout();
            this.panelG3.ResumeLayout(false);
            this.panelG3.PerformLayout();
            this.panelF3.ResumeLayout(false);
            this.panelF3.PerformLayout();
            this.panelE3.ResumeLayout(false);
            this.panelE3.PerformLayout();
            this.panelD3.ResumeLayout(false);
            this.panelD3.PerformLayout();
            this.panelC3.ResumeLayout(false);
            this.panelC3.PerformLayout();
            this.panelB3.ResumeLayout(false);
            this.panelB3.PerformLayout();
            this.panelA3.ResumeLayout(false);
            this.panelA3.PerformLayout();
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
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.panelOffsetCh12.ResumeLayout(false);
            this.panelOffsetCh12.PerformLayout();
            this.panelOffsetCh11.ResumeLayout(false);
            this.panelOffsetCh11.PerformLayout();
            this.panelOffsetCh10.ResumeLayout(false);
            this.panelOffsetCh10.PerformLayout();
            this.panelOffsetCh9.ResumeLayout(false);
            this.panelOffsetCh9.PerformLayout();
            this.panelOffsetCh8.ResumeLayout(false);
            this.panelOffsetCh8.PerformLayout();
            this.panelOffsetCh7.ResumeLayout(false);
            this.panelOffsetCh7.PerformLayout();
            this.panelOffsetCh6.ResumeLayout(false);
            this.panelOffsetCh6.PerformLayout();
            this.panelOffsetCh5.ResumeLayout(false);
            this.panelOffsetCh5.PerformLayout();
            this.panelOffsetCh4.ResumeLayout(false);
            this.panelOffsetCh4.PerformLayout();
            this.panelOffsetCh3.ResumeLayout(false);
            this.panelOffsetCh3.PerformLayout();
            this.panelOffsetCh2.ResumeLayout(false);
            this.panelOffsetCh2.PerformLayout();
            this.panelOffsetCh1.ResumeLayout(false);
            this.panelOffsetCh1.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.ComboThings.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
