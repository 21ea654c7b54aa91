namespace TorviNia
{
  partial class LEDTabCtrl
  {
    private void InitializeComponentPart8()
    {
      this.checkBoxCH10.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxCH10.Location = new System.Drawing.Point(7, 3);
      this.checkBoxCH10.Name = "checkBoxCH10";
      this.checkBoxCH10.Size = new System.Drawing.Size(60, 20);
      this.checkBoxCH10.TabIndex = 229;
      this.checkBoxCH10.Text = "Ch 10";
      this.checkBoxCH10.UseVisualStyleBackColor = true;
      this.checkBoxCH10.CheckedChanged += new System.EventHandler(this.checkBoxCH10_CheckedChanged);
      // 
      // panelA10
      // 
      this.panelA10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelA10.Controls.Add(this.textA10);
      this.panelA10.Controls.Add(this.checkLEDA10);
      this.panelA10.Controls.Add(this.shapeContainerA10);
      this.panelA10.Location = new System.Drawing.Point(635, 89);
      this.panelA10.Margin = new System.Windows.Forms.Padding(4);
      this.panelA10.Name = "panelA10";
      this.panelA10.Size = new System.Drawing.Size(66, 35);
      this.panelA10.TabIndex = 197;
      // 
      // textA10
      // 
      this.textA10.Location = new System.Drawing.Point(19, 2);
      this.textA10.Margin = new System.Windows.Forms.Padding(4);
      this.textA10.Name = "textA10";
      this.textA10.Size = new System.Drawing.Size(41, 22);
      this.textA10.TabIndex = 47;
      this.textA10.TextChanged += new System.EventHandler(this.textA10_TextChanged);
      this.textA10.Leave += new System.EventHandler(this.textA10_Leave);
      // 
      // checkLEDA10
      // 
      this.checkLEDA10.AutoSize = true;
      this.checkLEDA10.Location = new System.Drawing.Point(3, 6);
      this.checkLEDA10.Margin = new System.Windows.Forms.Padding(4);
      this.checkLEDA10.Name = "checkLEDA10";
      this.checkLEDA10.Size = new System.Drawing.Size(15, 14);
      this.checkLEDA10.TabIndex = 46;
      this.checkLEDA10.UseVisualStyleBackColor = true;
      this.checkLEDA10.Click += new System.EventHandler(this.checkLEDA10_Click);
      // 
      // shapeContainerA10
      // 
      this.shapeContainerA10.Location = new System.Drawing.Point(0, 0);
      this.shapeContainerA10.Margin = new System.Windows.Forms.Padding(0);
      this.shapeContainerA10.Name = "shapeContainerA10";
      this.shapeContainerA10.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_A10,
            this.LED_2_A10});
      this.shapeContainerA10.Size = new System.Drawing.Size(64, 33);
      this.shapeContainerA10.TabIndex = 2;
      this.shapeContainerA10.TabStop = false;
      // 
      // LED_1_A10
      // 
      this.LED_1_A10.BackColor = System.Drawing.Color.Red;
      this.LED_1_A10.FillColor = System.Drawing.Color.Red;
      this.LED_1_A10.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_1_A10.Location = new System.Drawing.Point(21, 25);
      this.LED_1_A10.Name = "LED_1_A10";
      this.LED_1_A10.Size = new System.Drawing.Size(7, 5);
      // 
      // LED_2_A10
      // 
      this.LED_2_A10.BackColor = System.Drawing.Color.Red;
      this.LED_2_A10.FillColor = System.Drawing.Color.Red;
      this.LED_2_A10.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_2_A10.Location = new System.Drawing.Point(33, 25);
      this.LED_2_A10.Name = "LED_2_A10";
      this.LED_2_A10.Size = new System.Drawing.Size(7, 5);
      // 
      // panelH9
      // 
      this.panelH9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelH9.Controls.Add(this.textH9);
      this.panelH9.Controls.Add(this.checkLEDH9);
      this.panelH9.Controls.Add(this.shapeContainerH9);
      this.panelH9.Location = new System.Drawing.Point(570, 327);
      this.panelH9.Margin = new System.Windows.Forms.Padding(4);
      this.panelH9.Name = "panelH9";
      this.panelH9.Size = new System.Drawing.Size(66, 35);
      this.panelH9.TabIndex = 196;
      // 
      // textH9
      // 
      this.textH9.Location = new System.Drawing.Point(19, 2);
      this.textH9.Margin = new System.Windows.Forms.Padding(4);
      this.textH9.Name = "textH9";
      this.textH9.Size = new System.Drawing.Size(41, 22);
      this.textH9.TabIndex = 213;
      this.textH9.TextChanged += new System.EventHandler(this.textH9_TextChanged);
      this.textH9.Leave += new System.EventHandler(this.textH9_Leave);
      // 
      // checkLEDH9
      // 
      this.checkLEDH9.AutoSize = true;
      this.checkLEDH9.Location = new System.Drawing.Point(3, 6);
      this.checkLEDH9.Margin = new System.Windows.Forms.Padding(4);
      this.checkLEDH9.Name = "checkLEDH9";
      this.checkLEDH9.Size = new System.Drawing.Size(15, 14);
      this.checkLEDH9.TabIndex = 212;
      this.checkLEDH9.UseVisualStyleBackColor = true;
      this.checkLEDH9.Click += new System.EventHandler(this.checkLEDH9_Click);
      // 
      // shapeContainerH9
      // 
      this.shapeContainerH9.Location = new System.Drawing.Point(0, 0);
      this.shapeContainerH9.Margin = new System.Windows.Forms.Padding(0);
      this.shapeContainerH9.Name = "shapeContainerH9";
      this.shapeContainerH9.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_H9,
            this.LED_2_H9});
      this.shapeContainerH9.Size = new System.Drawing.Size(64, 33);
      this.shapeContainerH9.TabIndex = 2;
      this.shapeContainerH9.TabStop = false;
      // 
      // LED_1_H9
      // 
      this.LED_1_H9.BackColor = System.Drawing.Color.Red;
      this.LED_1_H9.FillColor = System.Drawing.Color.Red;
      this.LED_1_H9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_1_H9.Location = new System.Drawing.Point(21, 25);
      this.LED_1_H9.Name = "LED_1_H9";
      this.LED_1_H9.Size = new System.Drawing.Size(7, 5);
      // 
      // LED_2_H9
      // 
      this.LED_2_H9.BackColor = System.Drawing.Color.Red;
      this.LED_2_H9.FillColor = System.Drawing.Color.Red;
      this.LED_2_H9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_2_H9.Location = new System.Drawing.Point(33, 25);
      this.LED_2_H9.Name = "LED_2_H9";
      this.LED_2_H9.Size = new System.Drawing.Size(7, 5);
      // 
      // panelG9
      // 
      this.panelG9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelG9.Controls.Add(this.textG9);
      this.panelG9.Controls.Add(this.checkLEDG9);
      this.panelG9.Controls.Add(this.shapeContainerG9);
      this.panelG9.Location = new System.Drawing.Point(570, 293);
      this.panelG9.Margin = new System.Windows.Forms.Padding(4);
      this.panelG9.Name = "panelG9";
      this.panelG9.Size = new System.Drawing.Size(66, 35);
      this.panelG9.TabIndex = 195;
      // 
      // textG9
      // 
      this.textG9.Location = new System.Drawing.Point(19, 2);
      this.textG9.Margin = new System.Windows.Forms.Padding(4);
      this.textG9.Name = "textG9";
      this.textG9.Size = new System.Drawing.Size(41, 22);
      this.textG9.TabIndex = 189;
      this.textG9.TextChanged += new System.EventHandler(this.textG9_TextChanged);
      this.textG9.Leave += new System.EventHandler(this.textG9_Leave);
      // 
      // checkLEDG9
      // 
      this.checkLEDG9.AutoSize = true;
      this.checkLEDG9.Location = new System.Drawing.Point(3, 6);
      this.checkLEDG9.Margin = new System.Windows.Forms.Padding(4);
      this.checkLEDG9.Name = "checkLEDG9";
      this.checkLEDG9.Size = new System.Drawing.Size(15, 14);
      this.checkLEDG9.TabIndex = 188;
      this.checkLEDG9.UseVisualStyleBackColor = true;
      this.checkLEDG9.Click += new System.EventHandler(this.checkLEDG9_Click);
      // 
      // shapeContainerG9
      // 
      this.shapeContainerG9.Location = new System.Drawing.Point(0, 0);
      this.shapeContainerG9.Margin = new System.Windows.Forms.Padding(0);
      this.shapeContainerG9.Name = "shapeContainerG9";
      this.shapeContainerG9.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_G9,
            this.LED_2_G9});
      this.shapeContainerG9.Size = new System.Drawing.Size(64, 33);
      this.shapeContainerG9.TabIndex = 2;
      this.shapeContainerG9.TabStop = false;
      // 
      // LED_1_G9
      // 
      this.LED_1_G9.BackColor = System.Drawing.Color.Red;
      this.LED_1_G9.FillColor = System.Drawing.Color.Red;
      this.LED_1_G9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_1_G9.Location = new System.Drawing.Point(21, 25);
      this.LED_1_G9.Name = "LED_1_G9";
      this.LED_1_G9.Size = new System.Drawing.Size(7, 5);
      // 
      // LED_2_G9
      // 
      this.LED_2_G9.BackColor = System.Drawing.Color.Red;
      this.LED_2_G9.FillColor = System.Drawing.Color.Red;
      this.LED_2_G9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_2_G9.Location = new System.Drawing.Point(33, 25);
      this.LED_2_G9.Name = "LED_2_G9";
      this.LED_2_G9.Size = new System.Drawing.Size(7, 5);
      // 
      // panelF9
      // 
      this.panelF9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelF9.Controls.Add(this.textF9);
      this.panelF9.Controls.Add(this.checkLEDF9);
      this.panelF9.Controls.Add(this.shapeContainerF9);
      this.panelF9.Location = new System.Drawing.Point(570, 259);
      this.panelF9.Margin = new System.Windows.Forms.Padding(4);
      this.panelF9.Name = "panelF9";
      this.panelF9.Size = new System.Drawing.Size(66, 35);
      this.panelF9.TabIndex = 194;
      // 
      // textF9
      // 
      this.textF9.Location = new System.Drawing.Point(19, 2);
      this.textF9.Margin = new System.Windows.Forms.Padding(4);
      this.textF9.Name = "textF9";
      this.textF9.Size = new System.Drawing.Size(41, 22);
      this.textF9.TabIndex = 165;
      this.textF9.TextChanged += new System.EventHandler(this.textF9_TextChanged);
      this.textF9.Leave += new System.EventHandler(this.textF9_Leave);
      // 
      // checkLEDF9
      // 
      this.checkLEDF9.AutoSize = true;
      this.checkLEDF9.Location = new System.Drawing.Point(3, 6);
      this.checkLEDF9.Margin = new System.Windows.Forms.Padding(4);
      this.checkLEDF9.Name = "checkLEDF9";
      this.checkLEDF9.Size = new System.Drawing.Size(15, 14);
      this.checkLEDF9.TabIndex = 164;
      this.checkLEDF9.UseVisualStyleBackColor = true;
      this.checkLEDF9.Click += new System.EventHandler(this.checkLEDF9_Click);
      // 
      // shapeContainerF9
      // 
      this.shapeContainerF9.Location = new System.Drawing.Point(0, 0);
      this.shapeContainerF9.Margin = new System.Windows.Forms.Padding(0);
      this.shapeContainerF9.Name = "shapeContainerF9";
      this.shapeContainerF9.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_F9,
            this.LED_2_F9});
      this.shapeContainerF9.Size = new System.Drawing.Size(64, 33);
      this.shapeContainerF9.TabIndex = 2;
      this.shapeContainerF9.TabStop = false;
      // 
      // LED_1_F9
      // 
      this.LED_1_F9.BackColor = System.Drawing.Color.Red;
      this.LED_1_F9.FillColor = System.Drawing.Color.Red;
      this.LED_1_F9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_1_F9.Location = new System.Drawing.Point(21, 25);
      this.LED_1_F9.Name = "LED_1_F9";
      this.LED_1_F9.Size = new System.Drawing.Size(7, 5);
      // 
      // LED_2_F9
      // 
      this.LED_2_F9.BackColor = System.Drawing.Color.Red;
      this.LED_2_F9.FillColor = System.Drawing.Color.Red;
      this.LED_2_F9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_2_F9.Location = new System.Drawing.Point(33, 25);
      this.LED_2_F9.Name = "LED_2_F9";
      this.LED_2_F9.Size = new System.Drawing.Size(7, 5);
      // 
      // panelD9
      // 
      this.panelD9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelD9.Controls.Add(this.textD9);
      this.panelD9.Controls.Add(this.checkLEDD9);
      this.panelD9.Controls.Add(this.shapeContainerD9);
      this.panelD9.Location = new System.Drawing.Point(570, 191);
      this.panelD9.Margin = new System.Windows.Forms.Padding(4);
      this.panelD9.Name = "panelD9";
      this.panelD9.Size = new System.Drawing.Size(66, 35);
      this.panelD9.TabIndex = 192;
      // 
      // textD9
      // 
      this.textD9.Location = new System.Drawing.Point(19, 2);
      this.textD9.Margin = new System.Windows.Forms.Padding(4);
      this.textD9.Name = "textD9";
      this.textD9.Size = new System.Drawing.Size(41, 22);
      this.textD9.TabIndex = 117;
      this.textD9.TextChanged += new System.EventHandler(this.textD9_TextChanged);
      this.textD9.Leave += new System.EventHandler(this.textD9_Leave);
      // 
      // checkLEDD9
      // 
      this.checkLEDD9.AutoSize = true;
      this.checkLEDD9.Location = new System.Drawing.Point(3, 6);
      this.checkLEDD9.Margin = new System.Windows.Forms.Padding(4);
      this.checkLEDD9.Name = "checkLEDD9";
      this.checkLEDD9.Size = new System.Drawing.Size(15, 14);
      this.checkLEDD9.TabIndex = 116;
      this.checkLEDD9.UseVisualStyleBackColor = true;
      this.checkLEDD9.Click += new System.EventHandler(this.checkLEDD9_Click);
      // 
      // shapeContainerD9
      // 
      this.shapeContainerD9.Location = new System.Drawing.Point(0, 0);
      this.shapeContainerD9.Margin = new System.Windows.Forms.Padding(0);
      this.shapeContainerD9.Name = "shapeContainerD9";
      this.shapeContainerD9.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_D9,
            this.LED_2_D9});
      this.shapeContainerD9.Size = new System.Drawing.Size(64, 33);
      this.shapeContainerD9.TabIndex = 2;
      this.shapeContainerD9.TabStop = false;
      // 
      // LED_1_D9
      // 
      this.LED_1_D9.BackColor = System.Drawing.Color.Red;
      this.LED_1_D9.FillColor = System.Drawing.Color.Red;
      this.LED_1_D9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_1_D9.Location = new System.Drawing.Point(21, 25);
      this.LED_1_D9.Name = "LED_1_D9";
      this.LED_1_D9.Size = new System.Drawing.Size(7, 5);
      // 
      // LED_2_D9
      // 
      this.LED_2_D9.BackColor = System.Drawing.Color.Red;
      this.LED_2_D9.FillColor = System.Drawing.Color.Red;
      this.LED_2_D9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_2_D9.Location = new System.Drawing.Point(33, 25);
      this.LED_2_D9.Name = "LED_2_D9";
      this.LED_2_D9.Size = new System.Drawing.Size(7, 5);
      // 
      // panelC9
      // 
      this.panelC9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelC9.Controls.Add(this.textC9);
      this.panelC9.Controls.Add(this.checkLEDC9);
      this.panelC9.Controls.Add(this.shapeContainerC9);
      this.panelC9.Location = new System.Drawing.Point(570, 157);
      this.panelC9.Margin = new System.Windows.Forms.Padding(4);
      this.panelC9.Name = "panelC9";
      this.panelC9.Size = new System.Drawing.Size(66, 35);
      this.panelC9.TabIndex = 191;
      // 
      // textC9
      // 
      this.textC9.Location = new System.Drawing.Point(19, 2);
      this.textC9.Margin = new System.Windows.Forms.Padding(4);
      this.textC9.Name = "textC9";
      this.textC9.Size = new System.Drawing.Size(41, 22);
      this.textC9.TabIndex = 93;
      this.textC9.TextChanged += new System.EventHandler(this.textC9_TextChanged);
      this.textC9.Leave += new System.EventHandler(this.textC9_Leave);
      // 
      // checkLEDC9
      // 
      this.checkLEDC9.AutoSize = true;
      this.checkLEDC9.Location = new System.Drawing.Point(3, 6);
      this.checkLEDC9.Margin = new System.Windows.Forms.Padding(4);
      this.checkLEDC9.Name = "checkLEDC9";
      this.checkLEDC9.Size = new System.Drawing.Size(15, 14);
      this.checkLEDC9.TabIndex = 92;
      this.checkLEDC9.UseVisualStyleBackColor = true;
      this.checkLEDC9.Click += new System.EventHandler(this.checkLEDC9_Click);
      // 
      // shapeContainerC9
      // 
      this.shapeContainerC9.Location = new System.Drawing.Point(0, 0);
      this.shapeContainerC9.Margin = new System.Windows.Forms.Padding(0);
      this.shapeContainerC9.Name = "shapeContainerC9";
      this.shapeContainerC9.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_C9,
            this.LED_2_C9});
      this.shapeContainerC9.Size = new System.Drawing.Size(64, 33);
      this.shapeContainerC9.TabIndex = 2;
      this.shapeContainerC9.TabStop = false;
      // 
      // LED_1_C9
      // 
      this.LED_1_C9.BackColor = System.Drawing.Color.Red;
      this.LED_1_C9.FillColor = System.Drawing.Color.Red;
      this.LED_1_C9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_1_C9.Location = new System.Drawing.Point(21, 25);
      this.LED_1_C9.Name = "LED_1_C9";
      this.LED_1_C9.Size = new System.Drawing.Size(7, 5);
      // 
      // LED_2_C9
      // 
      this.LED_2_C9.BackColor = System.Drawing.Color.Red;
      this.LED_2_C9.FillColor = System.Drawing.Color.Red;
      this.LED_2_C9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_2_C9.Location = new System.Drawing.Point(33, 25);
      this.LED_2_C9.Name = "LED_2_C9";
      this.LED_2_C9.Size = new System.Drawing.Size(7, 5);
      // 
      // panelB9
      // 
      this.panelB9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelB9.Controls.Add(this.textB9);
      this.panelB9.Controls.Add(this.checkLEDB9);
      this.panelB9.Controls.Add(this.shapeContainerB9);
      this.panelB9.Location = new System.Drawing.Point(570, 123);
      this.panelB9.Margin = new System.Windows.Forms.Padding(4);
      this.panelB9.Name = "panelB9";
      this.panelB9.Size = new System.Drawing.Size(66, 35);
      this.panelB9.TabIndex = 190;
      // 
      // textB9
      // 
      this.textB9.Location = new System.Drawing.Point(19, 2);
      this.textB9.Margin = new System.Windows.Forms.Padding(4);
      this.textB9.Name = "textB9";
      this.textB9.Size = new System.Drawing.Size(41, 22);
      this.textB9.TabIndex = 69;
      this.textB9.TextChanged += new System.EventHandler(this.textB9_TextChanged);
      this.textB9.Leave += new System.EventHandler(this.textB9_Leave);
      // 
      // checkLEDB9
      // 
      this.checkLEDB9.AutoSize = true;
      this.checkLEDB9.Location = new System.Drawing.Point(3, 6);
      this.checkLEDB9.Margin = new System.Windows.Forms.Padding(4);
      this.checkLEDB9.Name = "checkLEDB9";
      this.checkLEDB9.Size = new System.Drawing.Size(15, 14);
      this.checkLEDB9.TabIndex = 68;
      this.checkLEDB9.UseVisualStyleBackColor = true;
      this.checkLEDB9.Click += new System.EventHandler(this.checkLEDB9_Click);
      // 
      // shapeContainerB9
      // 
      this.shapeContainerB9.Location = new System.Drawing.Point(0, 0);
      this.shapeContainerB9.Margin = new System.Windows.Forms.Padding(0);
      this.shapeContainerB9.Name = "shapeContainerB9";
      this.shapeContainerB9.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_B9,
            this.LED_2_B9});
      this.shapeContainerB9.Size = new System.Drawing.Size(64, 33);
      this.shapeContainerB9.TabIndex = 2;
      this.shapeContainerB9.TabStop = false;
      // 
      // LED_1_B9
      // 
      this.LED_1_B9.BackColor = System.Drawing.Color.Red;
      this.LED_1_B9.FillColor = System.Drawing.Color.Red;
      this.LED_1_B9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_1_B9.Location = new System.Drawing.Point(21, 25);
      this.LED_1_B9.Name = "LED_1_B9";
      this.LED_1_B9.Size = new System.Drawing.Size(7, 5);
      // 
      // LED_2_B9
      // 
      this.LED_2_B9.BackColor = System.Drawing.Color.Red;
      this.LED_2_B9.FillColor = System.Drawing.Color.Red;
      this.LED_2_B9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_2_B9.Location = new System.Drawing.Point(33, 25);
      this.LED_2_B9.Name = "LED_2_B9";
      this.LED_2_B9.Size = new System.Drawing.Size(7, 5);
      // 
      // panelCH9
      // 
      this.panelCH9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelCH9.Controls.Add(this.textOffset9);
      this.panelCH9.Controls.Add(this.textHighData9);
      this.panelCH9.Controls.Add(this.textLowData9);
      this.panelCH9.Controls.Add(this.comboBoxGain9);
      this.panelCH9.Controls.Add(this.checkBoxCH9);
      this.panelCH9.Location = new System.Drawing.Point(570, 366);
      this.panelCH9.Name = "panelCH9";
      this.panelCH9.Size = new System.Drawing.Size(66, 137);
      this.panelCH9.TabIndex = 189;
      // 
      // textOffset9
      // 
      this.textOffset9.BackColor = System.Drawing.SystemColors.Window;
      this.textOffset9.Location = new System.Drawing.Point(6, 50);
      this.textOffset9.Margin = new System.Windows.Forms.Padding(4);
      this.textOffset9.Name = "textOffset9";
      this.textOffset9.Size = new System.Drawing.Size(51, 22);
      this.textOffset9.TabIndex = 241;
      this.textOffset9.TextChanged += new System.EventHandler(this.textOffset9_TextChanged);
      this.textOffset9.Leave += new System.EventHandler(this.textOffset9_Leave);
      // 
      // textHighData9
      // 
      this.textHighData9.BackColor = System.Drawing.SystemColors.Window;
      this.textHighData9.Location = new System.Drawing.Point(6, 102);
      this.textHighData9.Margin = new System.Windows.Forms.Padding(4);
      this.textHighData9.Name = "textHighData9";
      this.textHighData9.ReadOnly = true;
      this.textHighData9.Size = new System.Drawing.Size(51, 22);
      this.textHighData9.TabIndex = 3;
      this.textHighData9.TabStop = false;
      // 
      // textLowData9
      // 
      this.textLowData9.BackColor = System.Drawing.SystemColors.Window;
      this.textLowData9.Location = new System.Drawing.Point(6, 78);
      this.textLowData9.Margin = new System.Windows.Forms.Padding(4);
      this.textLowData9.Name = "textLowData9";
      this.textLowData9.ReadOnly = true;
      this.textLowData9.Size = new System.Drawing.Size(51, 22);
      this.textLowData9.TabIndex = 2;
      this.textLowData9.TabStop = false;
      // 
      // comboBoxGain9
      // 
      this.comboBoxGain9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxGain9.FormattingEnabled = true;
      this.comboBoxGain9.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64"});
      this.comboBoxGain9.Location = new System.Drawing.Point(6, 22);
      this.comboBoxGain9.Name = "comboBoxGain9";
      this.comboBoxGain9.Size = new System.Drawing.Size(51, 24);
      this.comboBoxGain9.TabIndex = 240;
      this.comboBoxGain9.SelectedIndexChanged += new System.EventHandler(this.comboBoxGain9_SelectedIndexChanged);
      // 
      // checkBoxCH9
      // 
      this.checkBoxCH9.AutoSize = true;
      this.checkBoxCH9.Checked = true;
      this.checkBoxCH9.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBoxCH9.Location = new System.Drawing.Point(7, 3);
      this.checkBoxCH9.Name = "checkBoxCH9";
      this.checkBoxCH9.Size = new System.Drawing.Size(53, 20);
      this.checkBoxCH9.TabIndex = 228;
      this.checkBoxCH9.Text = "Ch 9";
      this.checkBoxCH9.UseVisualStyleBackColor = true;
      this.checkBoxCH9.CheckedChanged += new System.EventHandler(this.checkBoxCH9_CheckedChanged);
      // 
      // panelA9
      // 
      this.panelA9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelA9.Controls.Add(this.textA9);
      this.panelA9.Controls.Add(this.checkLEDA9);
      this.panelA9.Controls.Add(this.shapeContainerA9);
      this.panelA9.Location = new System.Drawing.Point(570, 89);
      this.panelA9.Margin = new System.Windows.Forms.Padding(4);
      this.panelA9.Name = "panelA9";
      this.panelA9.Size = new System.Drawing.Size(66, 35);
      this.panelA9.TabIndex = 188;
      // 
      // textA9
      // 
      this.textA9.Location = new System.Drawing.Point(19, 2);
      this.textA9.Margin = new System.Windows.Forms.Padding(4);
      this.textA9.Name = "textA9";
      this.textA9.Size = new System.Drawing.Size(41, 22);
      this.textA9.TabIndex = 45;
      this.textA9.TextChanged += new System.EventHandler(this.textA9_TextChanged);
      this.textA9.Leave += new System.EventHandler(this.textA9_Leave);
      // 
      // checkLEDA9
      // 
      this.checkLEDA9.AutoSize = true;
      this.checkLEDA9.Location = new System.Drawing.Point(3, 6);
      this.checkLEDA9.Margin = new System.Windows.Forms.Padding(4);
      this.checkLEDA9.Name = "checkLEDA9";
      this.checkLEDA9.Size = new System.Drawing.Size(15, 14);
      this.checkLEDA9.TabIndex = 44;
      this.checkLEDA9.UseVisualStyleBackColor = true;
      this.checkLEDA9.Click += new System.EventHandler(this.checkLEDA9_Click);
      // 
      // shapeContainerA9
      // 
      this.shapeContainerA9.Location = new System.Drawing.Point(0, 0);
      this.shapeContainerA9.Margin = new System.Windows.Forms.Padding(0);
      this.shapeContainerA9.Name = "shapeContainerA9";
      this.shapeContainerA9.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_A9,
            this.LED_2_A9});
      this.shapeContainerA9.Size = new System.Drawing.Size(64, 33);
      this.shapeContainerA9.TabIndex = 2;
      this.shapeContainerA9.TabStop = false;
      // 
      // LED_1_A9
      // 
      this.LED_1_A9.BackColor = System.Drawing.Color.Red;
      this.LED_1_A9.FillColor = System.Drawing.Color.Red;
      this.LED_1_A9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_1_A9.Location = new System.Drawing.Point(21, 25);
      this.LED_1_A9.Name = "LED_1_A9";
      this.LED_1_A9.Size = new System.Drawing.Size(7, 5);
      // 
      // LED_2_A9
      // 
      this.LED_2_A9.BackColor = System.Drawing.Color.Red;
      this.LED_2_A9.FillColor = System.Drawing.Color.Red;
      this.LED_2_A9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_2_A9.Location = new System.Drawing.Point(33, 25);
      this.LED_2_A9.Name = "LED_2_A9";
      this.LED_2_A9.Size = new System.Drawing.Size(7, 5);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(4, 393);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(39, 16);
      this.label1.TabIndex = 224;
      this.label1.Text = "Gain:";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(6, 448);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(35, 16);
      this.label2.TabIndex = 225;
      this.label2.Text = "Low:";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(6, 472);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(39, 16);
      this.label3.TabIndex = 226;
      this.label3.Text = "High:";
      // 
      // buttonAllLEDOff
      // 
      this.buttonAllLEDOff.Location = new System.Drawing.Point(208, 20);
      this.buttonAllLEDOff.Name = "buttonAllLEDOff";
      this.buttonAllLEDOff.Size = new System.Drawing.Size(111, 26);
      this.buttonAllLEDOff.TabIndex = 3;
      this.buttonAllLEDOff.Text = "All LED Off";
      this.buttonAllLEDOff.UseVisualStyleBackColor = true;
      this.buttonAllLEDOff.Click += new System.EventHandler(this.buttonAllLEDOff_Click);
      // 
      // buttonLoadLED
      // 
      this.buttonLoadLED.Location = new System.Drawing.Point(347, 20);
      this.buttonLoadLED.Name = "buttonLoadLED";
      this.buttonLoadLED.Size = new System.Drawing.Size(135, 26);
      this.buttonLoadLED.TabIndex = 4;
      this.buttonLoadLED.Text = "Load LED Values";
      this.buttonLoadLED.UseVisualStyleBackColor = true;
      this.buttonLoadLED.Click += new System.EventHandler(this.buttonLoadLED_Click);
      // 
      // buttonSaveLED
      // 
      this.buttonSaveLED.Location = new System.Drawing.Point(485, 20);
      this.buttonSaveLED.Name = "buttonSaveLED";
      this.buttonSaveLED.Size = new System.Drawing.Size(135, 26);
      this.buttonSaveLED.TabIndex = 5;
      this.buttonSaveLED.Text = "Save LED Values";
      this.buttonSaveLED.UseVisualStyleBackColor = true;
      this.buttonSaveLED.Click += new System.EventHandler(this.buttonSaveLED_Click);
      // 
      // buttonReadData
      // 
      this.buttonReadData.Location = new System.Drawing.Point(50, 509);
      this.buttonReadData.Name = "buttonReadData";
      this.buttonReadData.Size = new System.Drawing.Size(83, 51);
      this.buttonReadData.TabIndex = 244;
      this.buttonReadData.Text = "Read Channels";
      this.buttonReadData.UseVisualStyleBackColor = true;
      this.buttonReadData.Click += new System.EventHandler(this.buttonReadData_Click);
      // 
      // checkContinuousRead
      // 
      this.checkContinuousRead.AutoSize = true;
      this.checkContinuousRead.Location = new System.Drawing.Point(137, 512);
      this.checkContinuousRead.Name = "checkContinuousRead";
      this.checkContinuousRead.Size = new System.Drawing.Size(151, 20);
      this.checkContinuousRead.TabIndex = 245;
      this.checkContinuousRead.Text = "Continuous Reading:";
      this.checkContinuousRead.UseVisualStyleBackColor = true;
      this.checkContinuousRead.CheckedChanged += new System.EventHandler(this.checkContinuousRead_CheckedChanged);
      // 
      // textReadInterval
      // 
      this.textReadInterval.Location = new System.Drawing.Point(137, 533);
      this.textReadInterval.Margin = new System.Windows.Forms.Padding(4);
      this.textReadInterval.Name = "textReadInterval";
      this.textReadInterval.Size = new System.Drawing.Size(51, 22);
      this.textReadInterval.TabIndex = 246;
      this.textReadInterval.Text = "500";
      this.textReadInterval.TextChanged += new System.EventHandler(this.textReadInterval_TextChanged);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(191, 537);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(26, 16);
      this.label4.TabIndex = 235;
      this.label4.Text = "ms";
      // 
      // checkSaveDataToFile
      // 
      this.checkSaveDataToFile.AutoSize = true;
      this.checkSaveDataToFile.Enabled = false;
      this.checkSaveDataToFile.Location = new System.Drawing.Point(223, 536);
      this.checkSaveDataToFile.Name = "checkSaveDataToFile";
      this.checkSaveDataToFile.Size = new System.Drawing.Size(98, 20);
      this.checkSaveDataToFile.TabIndex = 247;
      this.checkSaveDataToFile.Text = "Save to File";
      this.checkSaveDataToFile.UseVisualStyleBackColor = true;
      // 
      // buttonStopDataRead
      // 
      this.buttonStopDataRead.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
      this.buttonStopDataRead.Location = new System.Drawing.Point(330, 509);
      this.buttonStopDataRead.Name = "buttonStopDataRead";
      this.buttonStopDataRead.Size = new System.Drawing.Size(80, 51);
      this.buttonStopDataRead.TabIndex = 237;
      this.buttonStopDataRead.TabStop = false;
      this.buttonStopDataRead.Text = "Stop Reading";
      this.buttonStopDataRead.UseVisualStyleBackColor = false;
      this.buttonStopDataRead.Visible = false;
      this.buttonStopDataRead.Click += new System.EventHandler(this.buttonStopDataRead_Click);
      // 
      // checkLEDE9
      // 
      this.checkLEDE9.AutoSize = true;
      this.checkLEDE9.Location = new System.Drawing.Point(3, 6);
      this.checkLEDE9.Margin = new System.Windows.Forms.Padding(4);
      this.checkLEDE9.Name = "checkLEDE9";
      this.checkLEDE9.Size = new System.Drawing.Size(15, 14);
      this.checkLEDE9.TabIndex = 140;
      this.checkLEDE9.UseVisualStyleBackColor = true;
      this.checkLEDE9.Click += new System.EventHandler(this.checkLEDE9_Click);
      // 
      // textE9
      // 
      this.textE9.Location = new System.Drawing.Point(19, 2);
      this.textE9.Margin = new System.Windows.Forms.Padding(4);
      this.textE9.Name = "textE9";
      this.textE9.Size = new System.Drawing.Size(41, 22);
      this.textE9.TabIndex = 141;
      this.textE9.TextChanged += new System.EventHandler(this.textE9_TextChanged);
      this.textE9.Leave += new System.EventHandler(this.textE9_Leave);
      // 
      // panelE9
      // 
      this.panelE9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelE9.Controls.Add(this.textE9);
      this.panelE9.Controls.Add(this.checkLEDE9);
      this.panelE9.Controls.Add(this.shapeContainerE9);
      this.panelE9.Location = new System.Drawing.Point(570, 225);
      this.panelE9.Margin = new System.Windows.Forms.Padding(4);
      this.panelE9.Name = "panelE9";
      this.panelE9.Size = new System.Drawing.Size(66, 35);
      this.panelE9.TabIndex = 193;
      // 
      // shapeContainerE9
      // 
      this.shapeContainerE9.Location = new System.Drawing.Point(0, 0);
      this.shapeContainerE9.Margin = new System.Windows.Forms.Padding(0);
      this.shapeContainerE9.Name = "shapeContainerE9";
      this.shapeContainerE9.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_E9,
            this.LED_2_E9});
      this.shapeContainerE9.Size = new System.Drawing.Size(64, 33);
      this.shapeContainerE9.TabIndex = 2;
      this.shapeContainerE9.TabStop = false;
      // 
      // LED_1_E9
      // 
      this.LED_1_E9.BackColor = System.Drawing.Color.Red;
      this.LED_1_E9.FillColor = System.Drawing.Color.Red;
      this.LED_1_E9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_1_E9.Location = new System.Drawing.Point(21, 25);
      this.LED_1_E9.Name = "LED_1_E9";
      this.LED_1_E9.Size = new System.Drawing.Size(7, 5);
      // 
      // LED_2_E9
      // 
      this.LED_2_E9.BackColor = System.Drawing.Color.Red;
      this.LED_2_E9.FillColor = System.Drawing.Color.Red;
      this.LED_2_E9.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
      this.LED_2_E9.Location = new System.Drawing.Point(33, 25);
      this.LED_2_E9.Name = "LED_2_E9";
      this.LED_2_E9.Size = new System.Drawing.Size(7, 5);
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(4, 420);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(45, 16);
      this.label5.TabIndex = 251;
      this.label5.Text = "Offset:";
      // 
      // buttonRunTests
      // 
      this.buttonRunTests.Location = new System.Drawing.Point(704, 509);
      this.buttonRunTests.Name = "buttonRunTests";
      this.buttonRunTests.Size = new System.Drawing.Size(127, 51);
      this.buttonRunTests.TabIndex = 256;
      this.buttonRunTests.Text = "Run EO Tests...";
      this.buttonRunTests.UseVisualStyleBackColor = true;
      this.buttonRunTests.Click += new System.EventHandler(this.buttonRunTests_Click);
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(569, 509);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(127, 51);
      this.button1.TabIndex = 257;
      this.button1.Text = "Run LED Tests...";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(626, 14);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(118, 16);
      this.label6.TabIndex = 258;
      this.label6.Text = "Test Artificial Gain:";
      // 
      // textArtificialGain
      // 
      this.textArtificialGain.Location = new System.Drawing.Point(759, 11);
      this.textArtificialGain.Name = "textArtificialGain";
      this.textArtificialGain.Size = new System.Drawing.Size(72, 22);
      this.textArtificialGain.TabIndex = 259;
      this.textArtificialGain.TextChanged += new System.EventHandler(this.textArtificialGain_TextChanged);
      this.textArtificialGain.Leave += new System.EventHandler(this.textArtificialGain_Leave);
      // 
      // textDriftSimulator
      // 
      this.textDriftSimulator.Location = new System.Drawing.Point(759, 37);
      this.textDriftSimulator.Name = "textDriftSimulator";
      this.textDriftSimulator.Size = new System.Drawing.Size(36, 22);
      this.textDriftSimulator.TabIndex = 261;
      this.textDriftSimulator.TextChanged += new System.EventHandler(this.textDriftSimulator_TextChanged);
      this.textDriftSimulator.Leave += new System.EventHandler(this.textDriftSimulator_Leave);
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(626, 40);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(99, 16);
      this.label7.TabIndex = 260;
      this.label7.Text = "Drift Simulation:";
      // 
      // buttonResetDrift
      // 
      this.buttonResetDrift.Location = new System.Drawing.Point(799, 37);
      this.buttonResetDrift.Name = "buttonResetDrift";
      this.buttonResetDrift.Size = new System.Drawing.Size(32, 22);
      this.buttonResetDrift.TabIndex = 262;
      this.buttonResetDrift.Text = "X";
      this.buttonResetDrift.UseVisualStyleBackColor = true;
      this.buttonResetDrift.Click += new System.EventHandler(this.buttonResetDrift_Click);
      // 
      // LEDTabCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.buttonResetDrift);
      this.Controls.Add(this.textDriftSimulator);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.textArtificialGain);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.buttonRunTests);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.buttonStopDataRead);
      this.Controls.Add(this.checkSaveDataToFile);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.textReadInterval);
      this.Controls.Add(this.checkContinuousRead);
      this.Controls.Add(this.buttonReadData);
      this.Controls.Add(this.buttonSaveLED);
      this.Controls.Add(this.buttonLoadLED);
      this.Controls.Add(this.buttonAllLEDOff);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.panelH12);
      this.Controls.Add(this.panelG12);
      this.Controls.Add(this.panelF12);
      this.Controls.Add(this.panelE12);
      this.Controls.Add(this.panelD12);
      this.Controls.Add(this.panelC12);
      this.Controls.Add(this.panelB12);
      this.Controls.Add(this.panelCH12);
      this.Controls.Add(this.panelA12);
      this.Controls.Add(this.panelH11);
      this.Controls.Add(this.panelG11);
      this.Controls.Add(this.panelF11);
      this.Controls.Add(this.panelE11);
      this.Controls.Add(this.panelD11);
      this.Controls.Add(this.panelC11);
      this.Controls.Add(this.panelB11);
      this.Controls.Add(this.panelCH11);
      this.Controls.Add(this.panelA11);
      this.Controls.Add(this.panelH10);
      this.Controls.Add(this.panelG10);
      this.Controls.Add(this.panelF10);
      this.Controls.Add(this.panelE10);
      this.Controls.Add(this.panelD10);
      this.Controls.Add(this.panelC10);
      this.Controls.Add(this.panelB10);
      this.Controls.Add(this.panelCH10);
      this.Controls.Add(this.panelA10);
      this.Controls.Add(this.panelH9);
      this.Controls.Add(this.panelG9);
      this.Controls.Add(this.panelF9);
      this.Controls.Add(this.panelE9);
      this.Controls.Add(this.panelD9);
      this.Controls.Add(this.panelC9);
      this.Controls.Add(this.panelB9);
      this.Controls.Add(this.panelCH9);
      this.Controls.Add(this.panelA9);
      this.Controls.Add(this.panelH8);
      this.Controls.Add(this.panelG8);
      this.Controls.Add(this.panelF8);
      this.Controls.Add(this.panelE8);
      this.Controls.Add(this.panelD8);
      this.Controls.Add(this.panelC8);
      this.Controls.Add(this.panelB8);
      this.Controls.Add(this.panelCH8);
      this.Controls.Add(this.panelA8);
      this.Controls.Add(this.panelH7);
    }
  }
}
