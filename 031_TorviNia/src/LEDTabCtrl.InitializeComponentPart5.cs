namespace TorviNia
{
    public partial class LEDTabCtrl : System.Windows.Forms.UserControl //LEDs.Designer.vb 변환. 이렇게 하면 소스 길이가 너무 길어져서 분리함.
    {
        private void InitializeComponentPart5()
        {
shapeContainerF7.TabIndex = 2;
shapeContainerF7.TabStop = false;
//
// LED_1_F7
//
LED_1_F7.BackColor = System.Drawing.Color.Red;
LED_1_F7.FillColor = System.Drawing.Color.Red;
LED_1_F7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_F7.Location = new System.Drawing.Point(21, 25);
LED_1_F7.Name = "LED_1_F7";
LED_1_F7.Size = new System.Drawing.Size(7, 5);
//
// LED_2_F7
//
LED_2_F7.BackColor = System.Drawing.Color.Red;
LED_2_F7.FillColor = System.Drawing.Color.Red;
LED_2_F7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_F7.Location = new System.Drawing.Point(33, 25);
LED_2_F7.Name = "LED_2_F7";
LED_2_F7.Size = new System.Drawing.Size(7, 5);
//
// panelE7
//
panelE7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelE7.Controls.Add(textE7);
panelE7.Controls.Add(checkLEDE7);
panelE7.Controls.Add(shapeContainerE7);
panelE7.Location = new System.Drawing.Point(440, 225);
panelE7.Margin = new System.Windows.Forms.Padding(4);
panelE7.Name = "panelE7";
panelE7.Size = new System.Drawing.Size(66, 35);
panelE7.TabIndex = 175;
//
// textE7
//
textE7.Location = new System.Drawing.Point(19, 2);
textE7.Margin = new System.Windows.Forms.Padding(4);
textE7.Name = "textE7";
textE7.Size = new System.Drawing.Size(41, 22);
textE7.TabIndex = 137;
textE7.TextChanged += new System.EventHandler(textE7_TextChanged);
textE7.Leave += new System.EventHandler(textE7_Leave);
//
// checkLEDE7
//
checkLEDE7.AutoSize = true;
checkLEDE7.Location = new System.Drawing.Point(3, 6);
checkLEDE7.Margin = new System.Windows.Forms.Padding(4);
checkLEDE7.Name = "checkLEDE7";
checkLEDE7.Size = new System.Drawing.Size(15, 14);
checkLEDE7.TabIndex = 136;
checkLEDE7.UseVisualStyleBackColor = true;
checkLEDE7.Click += new System.EventHandler(checkLEDE7_Click);
//
// shapeContainerE7
//
shapeContainerE7.Location = new System.Drawing.Point(0, 0);
shapeContainerE7.Margin = new System.Windows.Forms.Padding(0);
shapeContainerE7.Name = "shapeContainerE7";
shapeContainerE7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_E7,
            LED_2_E7});
shapeContainerE7.Size = new System.Drawing.Size(64, 33);
shapeContainerE7.TabIndex = 2;
shapeContainerE7.TabStop = false;
//
// LED_1_E7
//
LED_1_E7.BackColor = System.Drawing.Color.Red;
LED_1_E7.FillColor = System.Drawing.Color.Red;
LED_1_E7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_E7.Location = new System.Drawing.Point(21, 25);
LED_1_E7.Name = "LED_1_E7";
LED_1_E7.Size = new System.Drawing.Size(7, 5);
//
// LED_2_E7
//
LED_2_E7.BackColor = System.Drawing.Color.Red;
LED_2_E7.FillColor = System.Drawing.Color.Red;
LED_2_E7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_E7.Location = new System.Drawing.Point(33, 25);
LED_2_E7.Name = "LED_2_E7";
LED_2_E7.Size = new System.Drawing.Size(7, 5);
//
// panelD7
//
panelD7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelD7.Controls.Add(textD7);
panelD7.Controls.Add(checkLEDD7);
panelD7.Controls.Add(shapeContainerD7);
panelD7.Location = new System.Drawing.Point(440, 191);
panelD7.Margin = new System.Windows.Forms.Padding(4);
panelD7.Name = "panelD7";
panelD7.Size = new System.Drawing.Size(66, 35);
panelD7.TabIndex = 174;
//
// textD7
//
textD7.Location = new System.Drawing.Point(19, 2);
textD7.Margin = new System.Windows.Forms.Padding(4);
textD7.Name = "textD7";
textD7.Size = new System.Drawing.Size(41, 22);
textD7.TabIndex = 113;
textD7.TextChanged += new System.EventHandler(textD7_TextChanged);
textD7.Leave += new System.EventHandler(textD7_Leave);
//
// checkLEDD7
//
checkLEDD7.AutoSize = true;
checkLEDD7.Location = new System.Drawing.Point(3, 6);
checkLEDD7.Margin = new System.Windows.Forms.Padding(4);
checkLEDD7.Name = "checkLEDD7";
checkLEDD7.Size = new System.Drawing.Size(15, 14);
checkLEDD7.TabIndex = 112;
checkLEDD7.UseVisualStyleBackColor = true;
checkLEDD7.Click += new System.EventHandler(checkLEDD7_Click);
//
// shapeContainerD7
//
shapeContainerD7.Location = new System.Drawing.Point(0, 0);
shapeContainerD7.Margin = new System.Windows.Forms.Padding(0);
shapeContainerD7.Name = "shapeContainerD7";
shapeContainerD7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_D7,
            LED_2_D7});
shapeContainerD7.Size = new System.Drawing.Size(64, 33);
shapeContainerD7.TabIndex = 2;
shapeContainerD7.TabStop = false;
//
// LED_1_D7
//
LED_1_D7.BackColor = System.Drawing.Color.Red;
LED_1_D7.FillColor = System.Drawing.Color.Red;
LED_1_D7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_D7.Location = new System.Drawing.Point(21, 25);
LED_1_D7.Name = "LED_1_D7";
LED_1_D7.Size = new System.Drawing.Size(7, 5);
//
// LED_2_D7
//
LED_2_D7.BackColor = System.Drawing.Color.Red;
LED_2_D7.FillColor = System.Drawing.Color.Red;
LED_2_D7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_D7.Location = new System.Drawing.Point(33, 25);
LED_2_D7.Name = "LED_2_D7";
LED_2_D7.Size = new System.Drawing.Size(7, 5);
//
// panelC7
//
panelC7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelC7.Controls.Add(textC7);
panelC7.Controls.Add(checkLEDC7);
panelC7.Controls.Add(shapeContainerC7);
panelC7.Location = new System.Drawing.Point(440, 157);
panelC7.Margin = new System.Windows.Forms.Padding(4);
panelC7.Name = "panelC7";
panelC7.Size = new System.Drawing.Size(66, 35);
panelC7.TabIndex = 173;
//
// textC7
//
textC7.Location = new System.Drawing.Point(19, 2);
textC7.Margin = new System.Windows.Forms.Padding(4);
textC7.Name = "textC7";
textC7.Size = new System.Drawing.Size(41, 22);
textC7.TabIndex = 89;
textC7.TextChanged += new System.EventHandler(textC7_TextChanged);
textC7.Leave += new System.EventHandler(textC7_Leave);
//
// checkLEDC7
//
checkLEDC7.AutoSize = true;
checkLEDC7.Location = new System.Drawing.Point(3, 6);
checkLEDC7.Margin = new System.Windows.Forms.Padding(4);
checkLEDC7.Name = "checkLEDC7";
checkLEDC7.Size = new System.Drawing.Size(15, 14);
checkLEDC7.TabIndex = 88;
checkLEDC7.UseVisualStyleBackColor = true;
checkLEDC7.Click += new System.EventHandler(checkLEDC7_Click);
//
// shapeContainerC7
//
shapeContainerC7.Location = new System.Drawing.Point(0, 0);
shapeContainerC7.Margin = new System.Windows.Forms.Padding(0);
shapeContainerC7.Name = "shapeContainerC7";
shapeContainerC7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_C7,
            LED_2_C7});
shapeContainerC7.Size = new System.Drawing.Size(64, 33);
shapeContainerC7.TabIndex = 2;
shapeContainerC7.TabStop = false;
//
// LED_1_C7
//
LED_1_C7.BackColor = System.Drawing.Color.Red;
LED_1_C7.FillColor = System.Drawing.Color.Red;
LED_1_C7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_C7.Location = new System.Drawing.Point(21, 25);
LED_1_C7.Name = "LED_1_C7";
LED_1_C7.Size = new System.Drawing.Size(7, 5);
//
// LED_2_C7
//
LED_2_C7.BackColor = System.Drawing.Color.Red;
LED_2_C7.FillColor = System.Drawing.Color.Red;
LED_2_C7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_C7.Location = new System.Drawing.Point(33, 25);
LED_2_C7.Name = "LED_2_C7";
LED_2_C7.Size = new System.Drawing.Size(7, 5);
//
// panelB7
//
panelB7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelB7.Controls.Add(textB7);
panelB7.Controls.Add(checkLEDB7);
panelB7.Controls.Add(shapeContainerB7);
panelB7.Location = new System.Drawing.Point(440, 123);
panelB7.Margin = new System.Windows.Forms.Padding(4);
panelB7.Name = "panelB7";
panelB7.Size = new System.Drawing.Size(66, 35);
panelB7.TabIndex = 172;
//
// textB7
//
textB7.Location = new System.Drawing.Point(19, 2);
textB7.Margin = new System.Windows.Forms.Padding(4);
textB7.Name = "textB7";
textB7.Size = new System.Drawing.Size(41, 22);
textB7.TabIndex = 65;
textB7.TextChanged += new System.EventHandler(textB7_TextChanged);
textB7.Leave += new System.EventHandler(textB7_Leave);
//
// checkLEDB7
//
checkLEDB7.AutoSize = true;
checkLEDB7.Location = new System.Drawing.Point(3, 6);
checkLEDB7.Margin = new System.Windows.Forms.Padding(4);
checkLEDB7.Name = "checkLEDB7";
checkLEDB7.Size = new System.Drawing.Size(15, 14);
checkLEDB7.TabIndex = 64;
checkLEDB7.UseVisualStyleBackColor = true;
checkLEDB7.Click += new System.EventHandler(checkLEDB7_Click);
//
// shapeContainerB7
//
shapeContainerB7.Location = new System.Drawing.Point(0, 0);
shapeContainerB7.Margin = new System.Windows.Forms.Padding(0);
shapeContainerB7.Name = "shapeContainerB7";
shapeContainerB7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_B7,
            LED_2_B7});
shapeContainerB7.Size = new System.Drawing.Size(64, 33);
shapeContainerB7.TabIndex = 2;
shapeContainerB7.TabStop = false;
//
// LED_1_B7
//
LED_1_B7.BackColor = System.Drawing.Color.Red;
LED_1_B7.FillColor = System.Drawing.Color.Red;
LED_1_B7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_B7.Location = new System.Drawing.Point(21, 25);
LED_1_B7.Name = "LED_1_B7";
LED_1_B7.Size = new System.Drawing.Size(7, 5);
//
// LED_2_B7
//
LED_2_B7.BackColor = System.Drawing.Color.Red;
LED_2_B7.FillColor = System.Drawing.Color.Red;
LED_2_B7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_B7.Location = new System.Drawing.Point(33, 25);
LED_2_B7.Name = "LED_2_B7";
LED_2_B7.Size = new System.Drawing.Size(7, 5);
//
// panelCH7
//
panelCH7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelCH7.Controls.Add(textOffset7);
panelCH7.Controls.Add(textHighData7);
panelCH7.Controls.Add(textLowData7);
panelCH7.Controls.Add(comboBoxGain7);
panelCH7.Controls.Add(checkBoxCH7);
panelCH7.Location = new System.Drawing.Point(440, 366);
panelCH7.Name = "panelCH7";
panelCH7.Size = new System.Drawing.Size(66, 137);
panelCH7.TabIndex = 171;
//
// textOffset7
//
textOffset7.BackColor = System.Drawing.SystemColors.Window;
textOffset7.Location = new System.Drawing.Point(6, 50);
textOffset7.Margin = new System.Windows.Forms.Padding(4);
textOffset7.Name = "textOffset7";
textOffset7.Size = new System.Drawing.Size(51, 22);
textOffset7.TabIndex = 239;
textOffset7.TextChanged += new System.EventHandler(textOffset7_TextChanged);
textOffset7.Leave += new System.EventHandler(textOffset7_Leave);
//
// textHighData7
//
textHighData7.BackColor = System.Drawing.SystemColors.Window;
textHighData7.Location = new System.Drawing.Point(6, 102);
textHighData7.Margin = new System.Windows.Forms.Padding(4);
textHighData7.Name = "textHighData7";
textHighData7.ReadOnly = true;
textHighData7.Size = new System.Drawing.Size(51, 22);
textHighData7.TabIndex = 3;
textHighData7.TabStop = false;
//
// textLowData7
//
textLowData7.BackColor = System.Drawing.SystemColors.Window;
textLowData7.Location = new System.Drawing.Point(6, 78);
textLowData7.Margin = new System.Windows.Forms.Padding(4);
textLowData7.Name = "textLowData7";
textLowData7.ReadOnly = true;
textLowData7.Size = new System.Drawing.Size(51, 22);
textLowData7.TabIndex = 2;
textLowData7.TabStop = false;
//
// comboBoxGain7
//
comboBoxGain7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
comboBoxGain7.FormattingEnabled = true;
comboBoxGain7.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64"});
comboBoxGain7.Location = new System.Drawing.Point(6, 22);
comboBoxGain7.Name = "comboBoxGain7";
comboBoxGain7.Size = new System.Drawing.Size(51, 24);
comboBoxGain7.TabIndex = 238;
comboBoxGain7.SelectedIndexChanged += new System.EventHandler(comboBoxGain7_SelectedIndexChanged);
//
// checkBoxCH7
//
checkBoxCH7.AutoSize = true;
checkBoxCH7.Checked = true;
checkBoxCH7.CheckState = System.Windows.Forms.CheckState.Checked;
checkBoxCH7.Location = new System.Drawing.Point(7, 3);
checkBoxCH7.Name = "checkBoxCH7";
checkBoxCH7.Size = new System.Drawing.Size(53, 20);
checkBoxCH7.TabIndex = 226;
checkBoxCH7.Text = "Ch 7";
checkBoxCH7.UseVisualStyleBackColor = true;
checkBoxCH7.CheckedChanged += new System.EventHandler(checkBoxCH7_CheckedChanged);
//
// panelA7
//
panelA7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelA7.Controls.Add(textA7);
panelA7.Controls.Add(checkLEDA7);
panelA7.Controls.Add(shapeContainerA7);
panelA7.Location = new System.Drawing.Point(440, 89);
panelA7.Margin = new System.Windows.Forms.Padding(4);
panelA7.Name = "panelA7";
panelA7.Size = new System.Drawing.Size(66, 35);
panelA7.TabIndex = 170;
//
// textA7
//
textA7.Location = new System.Drawing.Point(19, 2);
textA7.Margin = new System.Windows.Forms.Padding(4);
textA7.Name = "textA7";
textA7.Size = new System.Drawing.Size(41, 22);
textA7.TabIndex = 41;
textA7.TextChanged += new System.EventHandler(textA7_TextChanged);
textA7.Leave += new System.EventHandler(textA7_Leave);
//
// checkLEDA7
//
checkLEDA7.AutoSize = true;
checkLEDA7.Location = new System.Drawing.Point(3, 6);
checkLEDA7.Margin = new System.Windows.Forms.Padding(4);
checkLEDA7.Name = "checkLEDA7";
checkLEDA7.Size = new System.Drawing.Size(15, 14);
checkLEDA7.TabIndex = 40;
checkLEDA7.UseVisualStyleBackColor = true;
checkLEDA7.Click += new System.EventHandler(checkLEDA7_Click);
//
// shapeContainerA7
//
shapeContainerA7.Location = new System.Drawing.Point(0, 0);
shapeContainerA7.Margin = new System.Windows.Forms.Padding(0);
shapeContainerA7.Name = "shapeContainerA7";
shapeContainerA7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_A7,
            LED_2_A7});
shapeContainerA7.Size = new System.Drawing.Size(64, 33);
shapeContainerA7.TabIndex = 2;
shapeContainerA7.TabStop = false;
//
// LED_1_A7
//
LED_1_A7.BackColor = System.Drawing.Color.Red;
LED_1_A7.FillColor = System.Drawing.Color.Red;
LED_1_A7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_A7.Location = new System.Drawing.Point(21, 25);
LED_1_A7.Name = "LED_1_A7";
LED_1_A7.Size = new System.Drawing.Size(7, 5);
//
// LED_2_A7
//
LED_2_A7.BackColor = System.Drawing.Color.Red;
LED_2_A7.FillColor = System.Drawing.Color.Red;
LED_2_A7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_A7.Location = new System.Drawing.Point(33, 25);
LED_2_A7.Name = "LED_2_A7";
LED_2_A7.Size = new System.Drawing.Size(7, 5);
//
// panelH6
//
panelH6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelH6.Controls.Add(textH6);
panelH6.Controls.Add(checkLEDH6);
panelH6.Controls.Add(shapeContainerH6);
panelH6.Location = new System.Drawing.Point(375, 327);
panelH6.Margin = new System.Windows.Forms.Padding(4);
panelH6.Name = "panelH6";
panelH6.Size = new System.Drawing.Size(66, 35);
panelH6.TabIndex = 169;
//
// textH6
//
textH6.Location = new System.Drawing.Point(19, 2);
textH6.Margin = new System.Windows.Forms.Padding(4);
textH6.Name = "textH6";
textH6.Size = new System.Drawing.Size(41, 22);
textH6.TabIndex = 207;
textH6.TextChanged += new System.EventHandler(textH6_TextChanged);
textH6.Leave += new System.EventHandler(textH6_Leave);
//
// checkLEDH6
//
checkLEDH6.AutoSize = true;
checkLEDH6.Location = new System.Drawing.Point(3, 6);
checkLEDH6.Margin = new System.Windows.Forms.Padding(4);
checkLEDH6.Name = "checkLEDH6";
checkLEDH6.Size = new System.Drawing.Size(15, 14);
checkLEDH6.TabIndex = 206;
checkLEDH6.UseVisualStyleBackColor = true;
checkLEDH6.Click += new System.EventHandler(checkLEDH6_Click);
//
// shapeContainerH6
//
shapeContainerH6.Location = new System.Drawing.Point(0, 0);
shapeContainerH6.Margin = new System.Windows.Forms.Padding(0);
shapeContainerH6.Name = "shapeContainerH6";
shapeContainerH6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_H6,
            LED_2_H6});
shapeContainerH6.Size = new System.Drawing.Size(64, 33);
shapeContainerH6.TabIndex = 2;
shapeContainerH6.TabStop = false;
//
// LED_1_H6
//
LED_1_H6.BackColor = System.Drawing.Color.Red;
LED_1_H6.FillColor = System.Drawing.Color.Red;
LED_1_H6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_H6.Location = new System.Drawing.Point(21, 25);
LED_1_H6.Name = "LED_1_H6";
LED_1_H6.Size = new System.Drawing.Size(7, 5);
//
// LED_2_H6
//
LED_2_H6.BackColor = System.Drawing.Color.Red;
LED_2_H6.FillColor = System.Drawing.Color.Red;
LED_2_H6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_H6.Location = new System.Drawing.Point(33, 25);
LED_2_H6.Name = "LED_2_H6";
LED_2_H6.Size = new System.Drawing.Size(7, 5);
//
// panelG6
//
panelG6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelG6.Controls.Add(textG6);
panelG6.Controls.Add(checkLEDG6);
panelG6.Controls.Add(shapeContainerG6);
panelG6.Location = new System.Drawing.Point(375, 293);
panelG6.Margin = new System.Windows.Forms.Padding(4);
panelG6.Name = "panelG6";
panelG6.Size = new System.Drawing.Size(66, 35);
panelG6.TabIndex = 168;
//
// textG6
//
textG6.Location = new System.Drawing.Point(19, 2);
textG6.Margin = new System.Windows.Forms.Padding(4);
textG6.Name = "textG6";
textG6.Size = new System.Drawing.Size(41, 22);
textG6.TabIndex = 183;
textG6.TextChanged += new System.EventHandler(textG6_TextChanged);
textG6.Leave += new System.EventHandler(textG6_Leave);
//
// checkLEDG6
//
checkLEDG6.AutoSize = true;
checkLEDG6.Location = new System.Drawing.Point(3, 6);
checkLEDG6.Margin = new System.Windows.Forms.Padding(4);
checkLEDG6.Name = "checkLEDG6";
checkLEDG6.Size = new System.Drawing.Size(15, 14);
checkLEDG6.TabIndex = 182;
checkLEDG6.UseVisualStyleBackColor = true;
checkLEDG6.Click += new System.EventHandler(checkLEDG6_Click);
//
// shapeContainerG6
//
shapeContainerG6.Location = new System.Drawing.Point(0, 0);
shapeContainerG6.Margin = new System.Windows.Forms.Padding(0);
shapeContainerG6.Name = "shapeContainerG6";
shapeContainerG6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_G6,
            LED_2_G6});
shapeContainerG6.Size = new System.Drawing.Size(64, 33);
shapeContainerG6.TabIndex = 2;
shapeContainerG6.TabStop = false;
//
// LED_1_G6
//
LED_1_G6.BackColor = System.Drawing.Color.Red;
LED_1_G6.FillColor = System.Drawing.Color.Red;
LED_1_G6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_G6.Location = new System.Drawing.Point(21, 25);
LED_1_G6.Name = "LED_1_G6";
LED_1_G6.Size = new System.Drawing.Size(7, 5);
//
// LED_2_G6
//
LED_2_G6.BackColor = System.Drawing.Color.Red;
LED_2_G6.FillColor = System.Drawing.Color.Red;
LED_2_G6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_G6.Location = new System.Drawing.Point(33, 25);
LED_2_G6.Name = "LED_2_G6";
LED_2_G6.Size = new System.Drawing.Size(7, 5);
//
// panelF6
//
panelF6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelF6.Controls.Add(textF6);
panelF6.Controls.Add(checkLEDF6);
panelF6.Controls.Add(shapeContainerF6);
panelF6.Location = new System.Drawing.Point(375, 259);
panelF6.Margin = new System.Windows.Forms.Padding(4);
panelF6.Name = "panelF6";
panelF6.Size = new System.Drawing.Size(66, 35);
panelF6.TabIndex = 167;
//
// textF6
//
textF6.Location = new System.Drawing.Point(19, 2);
textF6.Margin = new System.Windows.Forms.Padding(4);
textF6.Name = "textF6";
textF6.Size = new System.Drawing.Size(41, 22);
textF6.TabIndex = 159;
textF6.TextChanged += new System.EventHandler(textF6_TextChanged);
textF6.Leave += new System.EventHandler(textF6_Leave);
//
// checkLEDF6
//
checkLEDF6.AutoSize = true;
checkLEDF6.Location = new System.Drawing.Point(3, 6);
checkLEDF6.Margin = new System.Windows.Forms.Padding(4);
checkLEDF6.Name = "checkLEDF6";
checkLEDF6.Size = new System.Drawing.Size(15, 14);
checkLEDF6.TabIndex = 158;
checkLEDF6.UseVisualStyleBackColor = true;
checkLEDF6.Click += new System.EventHandler(checkLEDF6_Click);
//
// shapeContainerF6
//
shapeContainerF6.Location = new System.Drawing.Point(0, 0);
shapeContainerF6.Margin = new System.Windows.Forms.Padding(0);
shapeContainerF6.Name = "shapeContainerF6";
shapeContainerF6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_F6,
            LED_2_F6});
shapeContainerF6.Size = new System.Drawing.Size(64, 33);
shapeContainerF6.TabIndex = 2;
shapeContainerF6.TabStop = false;
//
// LED_1_F6
//
LED_1_F6.BackColor = System.Drawing.Color.Red;
LED_1_F6.FillColor = System.Drawing.Color.Red;
LED_1_F6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_F6.Location = new System.Drawing.Point(21, 25);
LED_1_F6.Name = "LED_1_F6";
LED_1_F6.Size = new System.Drawing.Size(7, 5);
//
// LED_2_F6
//
LED_2_F6.BackColor = System.Drawing.Color.Red;
LED_2_F6.FillColor = System.Drawing.Color.Red;
LED_2_F6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_F6.Location = new System.Drawing.Point(33, 25);
LED_2_F6.Name = "LED_2_F6";
LED_2_F6.Size = new System.Drawing.Size(7, 5);
//
// panelE6
//
panelE6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelE6.Controls.Add(textE6);
panelE6.Controls.Add(checkLEDE6);
panelE6.Controls.Add(shapeContainerE6);
panelE6.Location = new System.Drawing.Point(375, 225);
panelE6.Margin = new System.Windows.Forms.Padding(4);
panelE6.Name = "panelE6";
panelE6.Size = new System.Drawing.Size(66, 35);
panelE6.TabIndex = 166;
//
// textE6
//
textE6.Location = new System.Drawing.Point(19, 2);
textE6.Margin = new System.Windows.Forms.Padding(4);
textE6.Name = "textE6";
textE6.Size = new System.Drawing.Size(41, 22);
textE6.TabIndex = 135;
textE6.TextChanged += new System.EventHandler(textE6_TextChanged);
textE6.Leave += new System.EventHandler(textE6_Leave);
//
// checkLEDE6
//
checkLEDE6.AutoSize = true;
checkLEDE6.Location = new System.Drawing.Point(3, 6);
checkLEDE6.Margin = new System.Windows.Forms.Padding(4);
checkLEDE6.Name = "checkLEDE6";
checkLEDE6.Size = new System.Drawing.Size(15, 14);
checkLEDE6.TabIndex = 134;
checkLEDE6.UseVisualStyleBackColor = true;
checkLEDE6.Click += new System.EventHandler(checkLEDE6_Click);
//
// shapeContainerE6
//
shapeContainerE6.Location = new System.Drawing.Point(0, 0);
shapeContainerE6.Margin = new System.Windows.Forms.Padding(0);
shapeContainerE6.Name = "shapeContainerE6";
shapeContainerE6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_E6,
            LED_2_E6});
shapeContainerE6.Size = new System.Drawing.Size(64, 33);
shapeContainerE6.TabIndex = 2;
shapeContainerE6.TabStop = false;
//
// LED_1_E6
//
LED_1_E6.BackColor = System.Drawing.Color.Red;
LED_1_E6.FillColor = System.Drawing.Color.Red;
LED_1_E6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_E6.Location = new System.Drawing.Point(21, 25);
LED_1_E6.Name = "LED_1_E6";
LED_1_E6.Size = new System.Drawing.Size(7, 5);
//
// LED_2_E6
//
LED_2_E6.BackColor = System.Drawing.Color.Red;
LED_2_E6.FillColor = System.Drawing.Color.Red;
LED_2_E6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_E6.Location = new System.Drawing.Point(33, 25);
LED_2_E6.Name = "LED_2_E6";
LED_2_E6.Size = new System.Drawing.Size(7, 5);
//
// panelD6
//
panelD6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelD6.Controls.Add(textD6);
panelD6.Controls.Add(checkLEDD6);
panelD6.Controls.Add(shapeContainerD6);
panelD6.Location = new System.Drawing.Point(375, 191);
panelD6.Margin = new System.Windows.Forms.Padding(4);
panelD6.Name = "panelD6";
panelD6.Size = new System.Drawing.Size(66, 35);
panelD6.TabIndex = 165;
//
// textD6
//
textD6.Location = new System.Drawing.Point(19, 2);
textD6.Margin = new System.Windows.Forms.Padding(4);
textD6.Name = "textD6";
textD6.Size = new System.Drawing.Size(41, 22);
textD6.TabIndex = 111;
textD6.TextChanged += new System.EventHandler(textD6_TextChanged);
textD6.Leave += new System.EventHandler(textD6_Leave);
//
// checkLEDD6
//
checkLEDD6.AutoSize = true;
checkLEDD6.Location = new System.Drawing.Point(3, 6);
checkLEDD6.Margin = new System.Windows.Forms.Padding(4);
checkLEDD6.Name = "checkLEDD6";
checkLEDD6.Size = new System.Drawing.Size(15, 14);
checkLEDD6.TabIndex = 110;
checkLEDD6.UseVisualStyleBackColor = true;
checkLEDD6.Click += new System.EventHandler(checkLEDD6_Click);
//
// shapeContainerD6
//
shapeContainerD6.Location = new System.Drawing.Point(0, 0);
shapeContainerD6.Margin = new System.Windows.Forms.Padding(0);
shapeContainerD6.Name = "shapeContainerD6";
shapeContainerD6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_D6,
            LED_2_D6,
            LED_3_D6});
shapeContainerD6.Size = new System.Drawing.Size(64, 33);
shapeContainerD6.TabIndex = 2;
shapeContainerD6.TabStop = false;
//
// LED_1_D6
//
LED_1_D6.BackColor = System.Drawing.Color.Red;
LED_1_D6.FillColor = System.Drawing.Color.Red;
LED_1_D6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_D6.Location = new System.Drawing.Point(21, 25);
LED_1_D6.Name = "LED_1_D6";
LED_1_D6.Size = new System.Drawing.Size(7, 5);
//
// LED_2_D6
//
LED_2_D6.BackColor = System.Drawing.Color.Red;
LED_2_D6.FillColor = System.Drawing.Color.Red;
LED_2_D6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_D6.Location = new System.Drawing.Point(33, 25);
LED_2_D6.Name = "LED_2_D6";
LED_2_D6.Size = new System.Drawing.Size(7, 5);
//
// LED_3_D6
//
LED_3_D6.BackColor = System.Drawing.Color.Red;
LED_3_D6.FillColor = System.Drawing.Color.Red;
LED_3_D6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_3_D6.Location = new System.Drawing.Point(45, 25);
LED_3_D6.Name = "LED_3_D6";
LED_3_D6.Size = new System.Drawing.Size(7, 5);
LED_3_D6.Visible = false;
//
// panelC6
//
panelC6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelC6.Controls.Add(textC6);
panelC6.Controls.Add(checkLEDC6);
panelC6.Controls.Add(shapeContainerC6);
panelC6.Location = new System.Drawing.Point(375, 157);
panelC6.Margin = new System.Windows.Forms.Padding(4);
panelC6.Name = "panelC6";
panelC6.Size = new System.Drawing.Size(66, 35);
panelC6.TabIndex = 164;
//
// textC6
//
textC6.Location = new System.Drawing.Point(19, 2);
textC6.Margin = new System.Windows.Forms.Padding(4);
textC6.Name = "textC6";
textC6.Size = new System.Drawing.Size(41, 22);
textC6.TabIndex = 87;
textC6.TextChanged += new System.EventHandler(textC6_TextChanged);
textC6.Leave += new System.EventHandler(textC6_Leave);
//
// checkLEDC6
//
checkLEDC6.AutoSize = true;
checkLEDC6.Location = new System.Drawing.Point(3, 6);
checkLEDC6.Margin = new System.Windows.Forms.Padding(4);
checkLEDC6.Name = "checkLEDC6";
checkLEDC6.Size = new System.Drawing.Size(15, 14);
checkLEDC6.TabIndex = 86;
checkLEDC6.UseVisualStyleBackColor = true;
checkLEDC6.Click += new System.EventHandler(checkLEDC6_Click);
//
// shapeContainerC6
//
shapeContainerC6.Location = new System.Drawing.Point(0, 0);
shapeContainerC6.Margin = new System.Windows.Forms.Padding(0);
shapeContainerC6.Name = "shapeContainerC6";
shapeContainerC6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_C6,
            LED_2_C6,
            LED_3_C6});
shapeContainerC6.Size = new System.Drawing.Size(64, 33);
shapeContainerC6.TabIndex = 2;
shapeContainerC6.TabStop = false;
//
// LED_1_C6
//
LED_1_C6.BackColor = System.Drawing.Color.Red;
LED_1_C6.FillColor = System.Drawing.Color.Red;
LED_1_C6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_C6.Location = new System.Drawing.Point(21, 25);
LED_1_C6.Name = "LED_1_C6";
LED_1_C6.Size = new System.Drawing.Size(7, 5);
//
// LED_2_C6
//
LED_2_C6.BackColor = System.Drawing.Color.Red;
LED_2_C6.FillColor = System.Drawing.Color.Red;
LED_2_C6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_C6.Location = new System.Drawing.Point(33, 25);
LED_2_C6.Name = "LED_2_C6";
LED_2_C6.Size = new System.Drawing.Size(7, 5);
//
// LED_3_C6
//
LED_3_C6.BackColor = System.Drawing.Color.Red;
LED_3_C6.FillColor = System.Drawing.Color.Red;
LED_3_C6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_3_C6.Location = new System.Drawing.Point(45, 25);
LED_3_C6.Name = "LED_3_C6";
LED_3_C6.Size = new System.Drawing.Size(7, 5);
LED_3_C6.Visible = false;
//
// panelB6
//
panelB6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelB6.Controls.Add(textB6);
panelB6.Controls.Add(checkLEDB6);
panelB6.Controls.Add(shapeContainerB6);
panelB6.Location = new System.Drawing.Point(375, 123);
panelB6.Margin = new System.Windows.Forms.Padding(4);
panelB6.Name = "panelB6";
panelB6.Size = new System.Drawing.Size(66, 35);
panelB6.TabIndex = 163;
//
// textB6
//
textB6.Location = new System.Drawing.Point(19, 2);
textB6.Margin = new System.Windows.Forms.Padding(4);
textB6.Name = "textB6";
textB6.Size = new System.Drawing.Size(41, 22);
textB6.TabIndex = 63;
textB6.TextChanged += new System.EventHandler(textB6_TextChanged);
textB6.Leave += new System.EventHandler(textB6_Leave);
//
// checkLEDB6
//
checkLEDB6.AutoSize = true;
checkLEDB6.Location = new System.Drawing.Point(3, 6);
checkLEDB6.Margin = new System.Windows.Forms.Padding(4);
checkLEDB6.Name = "checkLEDB6";
checkLEDB6.Size = new System.Drawing.Size(15, 14);
checkLEDB6.TabIndex = 62;
checkLEDB6.UseVisualStyleBackColor = true;
checkLEDB6.Click += new System.EventHandler(checkLEDB6_Click);
//
// shapeContainerB6
//
shapeContainerB6.Location = new System.Drawing.Point(0, 0);
shapeContainerB6.Margin = new System.Windows.Forms.Padding(0);
shapeContainerB6.Name = "shapeContainerB6";
shapeContainerB6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_B6,
            LED_2_B6,
            LED_3_B6});
shapeContainerB6.Size = new System.Drawing.Size(64, 33);
shapeContainerB6.TabIndex = 2;
shapeContainerB6.TabStop = false;
//
// LED_1_B6
//
LED_1_B6.BackColor = System.Drawing.Color.Red;
LED_1_B6.FillColor = System.Drawing.Color.Red;
LED_1_B6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_B6.Location = new System.Drawing.Point(21, 25);
LED_1_B6.Name = "LED_1_B6";
LED_1_B6.Size = new System.Drawing.Size(7, 5);
//
// LED_2_B6
//
LED_2_B6.BackColor = System.Drawing.Color.Red;
LED_2_B6.FillColor = System.Drawing.Color.Red;
LED_2_B6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_B6.Location = new System.Drawing.Point(33, 25);
LED_2_B6.Name = "LED_2_B6";
LED_2_B6.Size = new System.Drawing.Size(7, 5);
//
// LED_3_B6
//
LED_3_B6.BackColor = System.Drawing.Color.Red;
LED_3_B6.FillColor = System.Drawing.Color.Red;
LED_3_B6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_3_B6.Location = new System.Drawing.Point(45, 25);
LED_3_B6.Name = "LED_3_B6";
LED_3_B6.Size = new System.Drawing.Size(7, 5);
LED_3_B6.Visible = false;
//
// panelCH6
//
panelCH6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelCH6.Controls.Add(textOffset6);
panelCH6.Controls.Add(textHighData6);
panelCH6.Controls.Add(textLowData6);
panelCH6.Controls.Add(comboBoxGain6);
panelCH6.Controls.Add(checkBoxCH6);
panelCH6.Location = new System.Drawing.Point(375, 366);
panelCH6.Name = "panelCH6";
panelCH6.Size = new System.Drawing.Size(66, 137);
panelCH6.TabIndex = 162;
//
// textOffset6
//
textOffset6.BackColor = System.Drawing.SystemColors.Window;
textOffset6.Location = new System.Drawing.Point(6, 50);
textOffset6.Margin = new System.Windows.Forms.Padding(4);
textOffset6.Name = "textOffset6";
textOffset6.Size = new System.Drawing.Size(51, 22);
textOffset6.TabIndex = 238;
textOffset6.TextChanged += new System.EventHandler(textOffset6_TextChanged);
textOffset6.Leave += new System.EventHandler(textOffset6_Leave);
//
// textHighData6
//
textHighData6.BackColor = System.Drawing.SystemColors.Window;
textHighData6.Location = new System.Drawing.Point(6, 102);
textHighData6.Margin = new System.Windows.Forms.Padding(4);
textHighData6.Name = "textHighData6";
textHighData6.ReadOnly = true;
textHighData6.Size = new System.Drawing.Size(51, 22);
textHighData6.TabIndex = 3;
textHighData6.TabStop = false;
//
// textLowData6
//
textLowData6.BackColor = System.Drawing.SystemColors.Window;
textLowData6.Location = new System.Drawing.Point(6, 78);
textLowData6.Margin = new System.Windows.Forms.Padding(4);
textLowData6.Name = "textLowData6";
textLowData6.ReadOnly = true;
textLowData6.Size = new System.Drawing.Size(51, 22);
textLowData6.TabIndex = 2;
textLowData6.TabStop = false;
//
// comboBoxGain6
//
comboBoxGain6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
comboBoxGain6.FormattingEnabled = true;
comboBoxGain6.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64"});
comboBoxGain6.Location = new System.Drawing.Point(6, 22);
comboBoxGain6.Name = "comboBoxGain6";
comboBoxGain6.Size = new System.Drawing.Size(51, 24);
comboBoxGain6.TabIndex = 237;
comboBoxGain6.SelectedIndexChanged += new System.EventHandler(comboBoxGain6_SelectedIndexChanged);
//
// checkBoxCH6
//
checkBoxCH6.AutoSize = true;
checkBoxCH6.Checked = true;
checkBoxCH6.CheckState = System.Windows.Forms.CheckState.Checked;
checkBoxCH6.Location = new System.Drawing.Point(7, 3);
checkBoxCH6.Name = "checkBoxCH6";
checkBoxCH6.Size = new System.Drawing.Size(53, 20);
checkBoxCH6.TabIndex = 225;
checkBoxCH6.Text = "Ch 6";
checkBoxCH6.UseVisualStyleBackColor = true;
checkBoxCH6.CheckedChanged += new System.EventHandler(checkBoxCH6_CheckedChanged);
//
// panelA6
//
panelA6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelA6.Controls.Add(textA6);
panelA6.Controls.Add(checkLEDA6);
panelA6.Controls.Add(shapeContainerA6);
panelA6.Location = new System.Drawing.Point(375, 89);
panelA6.Margin = new System.Windows.Forms.Padding(4);
panelA6.Name = "panelA6";
panelA6.Size = new System.Drawing.Size(66, 35);
panelA6.TabIndex = 161;
//
// textA6
//
textA6.Location = new System.Drawing.Point(19, 2);
textA6.Margin = new System.Windows.Forms.Padding(4);
textA6.Name = "textA6";
textA6.Size = new System.Drawing.Size(41, 22);
textA6.TabIndex = 39;
textA6.TextChanged += new System.EventHandler(textA6_TextChanged);
textA6.Leave += new System.EventHandler(textA6_Leave);
//
// checkLEDA6
//
checkLEDA6.AutoSize = true;
checkLEDA6.Location = new System.Drawing.Point(3, 6);
checkLEDA6.Margin = new System.Windows.Forms.Padding(4);
checkLEDA6.Name = "checkLEDA6";
checkLEDA6.Size = new System.Drawing.Size(15, 14);
checkLEDA6.TabIndex = 38;
checkLEDA6.UseVisualStyleBackColor = true;
checkLEDA6.Click += new System.EventHandler(checkLEDA6_Click);
//
// shapeContainerA6
//
shapeContainerA6.Location = new System.Drawing.Point(0, 0);
shapeContainerA6.Margin = new System.Windows.Forms.Padding(0);
shapeContainerA6.Name = "shapeContainerA6";
shapeContainerA6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_A6,
            LED_2_A6,
            LED_3_A6});
shapeContainerA6.Size = new System.Drawing.Size(64, 33);
shapeContainerA6.TabIndex = 2;
shapeContainerA6.TabStop = false;
//
// LED_1_A6
//
LED_1_A6.BackColor = System.Drawing.Color.Red;
LED_1_A6.FillColor = System.Drawing.Color.Red;
LED_1_A6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_A6.Location = new System.Drawing.Point(21, 25);
LED_1_A6.Name = "LED_1_A6";
LED_1_A6.Size = new System.Drawing.Size(7, 5);
//
// LED_2_A6
//
LED_2_A6.BackColor = System.Drawing.Color.Red;
LED_2_A6.FillColor = System.Drawing.Color.Red;
LED_2_A6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_A6.Location = new System.Drawing.Point(33, 25);
LED_2_A6.Name = "LED_2_A6";
LED_2_A6.Size = new System.Drawing.Size(7, 5);
//
// LED_3_A6
//
LED_3_A6.BackColor = System.Drawing.Color.Red;
LED_3_A6.FillColor = System.Drawing.Color.Red;
LED_3_A6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_3_A6.Location = new System.Drawing.Point(45, 25);
LED_3_A6.Name = "LED_3_A6";
LED_3_A6.Size = new System.Drawing.Size(7, 5);
LED_3_A6.Visible = false;
//
// panelH5
//
panelH5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelH5.Controls.Add(textH5);
panelH5.Controls.Add(checkLEDH5);
panelH5.Controls.Add(shapeContainerH5);
panelH5.Location = new System.Drawing.Point(310, 327);
panelH5.Margin = new System.Windows.Forms.Padding(4);
panelH5.Name = "panelH5";
panelH5.Size = new System.Drawing.Size(66, 35);
panelH5.TabIndex = 160;
//
// textH5
//
textH5.Location = new System.Drawing.Point(19, 2);
textH5.Margin = new System.Windows.Forms.Padding(4);
textH5.Name = "textH5";
textH5.Size = new System.Drawing.Size(41, 22);
textH5.TabIndex = 205;
textH5.TextChanged += new System.EventHandler(textH5_TextChanged);
textH5.Leave += new System.EventHandler(textH5_Leave);
//
// checkLEDH5
//
checkLEDH5.AutoSize = true;
checkLEDH5.Location = new System.Drawing.Point(3, 6);
checkLEDH5.Margin = new System.Windows.Forms.Padding(4);
checkLEDH5.Name = "checkLEDH5";
checkLEDH5.Size = new System.Drawing.Size(15, 14);
checkLEDH5.TabIndex = 204;
checkLEDH5.UseVisualStyleBackColor = true;
checkLEDH5.Click += new System.EventHandler(checkLEDH5_Click);
//
// shapeContainerH5
//
shapeContainerH5.Location = new System.Drawing.Point(0, 0);
shapeContainerH5.Margin = new System.Windows.Forms.Padding(0);
shapeContainerH5.Name = "shapeContainerH5";
shapeContainerH5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            LED_1_H5,
            LED_2_H5});
shapeContainerH5.Size = new System.Drawing.Size(64, 33);
shapeContainerH5.TabIndex = 2;
shapeContainerH5.TabStop = false;
//
// LED_1_H5
//
LED_1_H5.BackColor = System.Drawing.Color.Red;
LED_1_H5.FillColor = System.Drawing.Color.Red;
LED_1_H5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_1_H5.Location = new System.Drawing.Point(21, 25);
LED_1_H5.Name = "LED_1_H5";
LED_1_H5.Size = new System.Drawing.Size(7, 5);
//
// LED_2_H5
//
LED_2_H5.BackColor = System.Drawing.Color.Red;
LED_2_H5.FillColor = System.Drawing.Color.Red;
LED_2_H5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
LED_2_H5.Location = new System.Drawing.Point(33, 25);
LED_2_H5.Name = "LED_2_H5";
LED_2_H5.Size = new System.Drawing.Size(7, 5);
//
// panelG5
//
panelG5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
panelG5.Controls.Add(textG5);
panelG5.Controls.Add(checkLEDG5);
panelG5.Controls.Add(shapeContainerG5);
panelG5.Location = new System.Drawing.Point(310, 293);
panelG5.Margin = new System.Windows.Forms.Padding(4);
panelG5.Name = "panelG5";
panelG5.Size = new System.Drawing.Size(66, 35);
panelG5.TabIndex = 159;
//
// textG5
//
textG5.Location = new System.Drawing.Point(19, 2);
        }
    }
}
