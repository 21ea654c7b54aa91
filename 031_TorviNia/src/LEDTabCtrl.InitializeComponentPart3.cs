namespace TorviNia {
    public partial class LEDTabCtrl : System.Windows.Forms.UserControl {
        private void InitializeComponentPart3() {
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_C2)).Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_C2)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_C2)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_C2)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_C2)).Location = new System.Drawing.Point(45, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_C2)).Name = "LED_3_C2";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_C2)).Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_C2)).Visible = false;
            //
            // panelB2
            //
            this.panelB2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelB2.Controls.Add(this.textB2);
            this.panelB2.Controls.Add(this.checkLEDB2);
            this.panelB2.Controls.Add(this.shapeContainerB2);
            this.panelB2.Location = new System.Drawing.Point(115, 123);
            this.panelB2.Margin = new System.Windows.Forms.Padding(4);
            this.panelB2.Name = "panelB2";
            this.panelB2.Size = new System.Drawing.Size(66, 35);
            this.panelB2.TabIndex = 127;
            //
            // textB2
            //
            this.textB2.Location = new System.Drawing.Point(19, 2);
            this.textB2.Margin = new System.Windows.Forms.Padding(4);
            this.textB2.Name = "textB2";
            this.textB2.Size = new System.Drawing.Size(41, 22);
            this.textB2.TabIndex = 55;
            this.textB2.TextChanged += new System.EventHandler(this.textB2_TextChanged);
            this.textB2.Leave += new System.EventHandler(this.textB2_Leave);
            //
            // checkLEDB2
            //
            this.checkLEDB2.AutoSize = true;
            this.checkLEDB2.Location = new System.Drawing.Point(3, 6);
            this.checkLEDB2.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDB2.Name = "checkLEDB2";
            this.checkLEDB2.Size = new System.Drawing.Size(15, 14);
            this.checkLEDB2.TabIndex = 54;
            this.checkLEDB2.UseVisualStyleBackColor = true;
            this.checkLEDB2.Click += new System.EventHandler(this.checkLEDB2_Click);
            //
            // shapeContainerB2
            //
            this.shapeContainerB2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerB2.Name = "shapeContainerB2";
            this.shapeContainerB2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_B2,
            this.LED_2_B2,
            this.LED_3_B2});
            this.shapeContainerB2.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerB2.TabIndex = 2;
            this.shapeContainerB2.TabStop = false;
            //
            // LED_1_B2
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_B2)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_B2)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_B2)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_B2)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_B2)).Name = "LED_1_B2";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_B2)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_B2
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_B2)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_B2)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_B2)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_B2)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_B2)).Name = "LED_2_B2";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_B2)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_3_B2
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_B2)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_B2)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_B2)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_B2)).Location = new System.Drawing.Point(45, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_B2)).Name = "LED_3_B2";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_B2)).Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_B2)).Visible = false;
            //
            // panelCH2
            //
            this.panelCH2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCH2.Controls.Add(this.textOffset2);
            this.panelCH2.Controls.Add(this.textHighData2);
            this.panelCH2.Controls.Add(this.textLowData2);
            this.panelCH2.Controls.Add(this.comboBoxGain2);
            this.panelCH2.Controls.Add(this.checkBoxCH2);
            this.panelCH2.Location = new System.Drawing.Point(115, 366);
            this.panelCH2.Name = "panelCH2";
            this.panelCH2.Size = new System.Drawing.Size(66, 137);
            this.panelCH2.TabIndex = 126;
            //
            // textOffset2
            //
            this.textOffset2.BackColor = System.Drawing.SystemColors.Window;
            this.textOffset2.Location = new System.Drawing.Point(6, 50);
            this.textOffset2.Margin = new System.Windows.Forms.Padding(4);
            this.textOffset2.Name = "textOffset2";
            this.textOffset2.Size = new System.Drawing.Size(51, 22);
            this.textOffset2.TabIndex = 234;
            this.textOffset2.TextChanged += new System.EventHandler(this.textOffset2_TextChanged);
            this.textOffset2.Leave += new System.EventHandler(this.textOffset2_Leave);
            //
            // textHighData2
            //
            this.textHighData2.BackColor = System.Drawing.SystemColors.Window;
            this.textHighData2.Location = new System.Drawing.Point(6, 102);
            this.textHighData2.Margin = new System.Windows.Forms.Padding(4);
            this.textHighData2.Name = "textHighData2";
            this.textHighData2.ReadOnly = true;
            this.textHighData2.Size = new System.Drawing.Size(51, 22);
            this.textHighData2.TabIndex = 3;
            this.textHighData2.TabStop = false;
            //
            // textLowData2
            //
            this.textLowData2.BackColor = System.Drawing.SystemColors.Window;
            this.textLowData2.Location = new System.Drawing.Point(6, 78);
            this.textLowData2.Margin = new System.Windows.Forms.Padding(4);
            this.textLowData2.Name = "textLowData2";
            this.textLowData2.ReadOnly = true;
            this.textLowData2.Size = new System.Drawing.Size(51, 22);
            this.textLowData2.TabIndex = 2;
            this.textLowData2.TabStop = false;
            //
            // comboBoxGain2
            //
            this.comboBoxGain2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGain2.FormattingEnabled = true;
            this.comboBoxGain2.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64"});
            this.comboBoxGain2.Location = new System.Drawing.Point(6, 22);
            this.comboBoxGain2.Name = "comboBoxGain2";
            this.comboBoxGain2.Size = new System.Drawing.Size(51, 24);
            this.comboBoxGain2.TabIndex = 233;
            this.comboBoxGain2.SelectedIndexChanged += new System.EventHandler(this.comboBoxGain2_SelectedIndexChanged);
            //
            // checkBoxCH2
            //
            this.checkBoxCH2.AutoSize = true;
            this.checkBoxCH2.Checked = true;
            this.checkBoxCH2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCH2.Location = new System.Drawing.Point(7, 3);
            this.checkBoxCH2.Name = "checkBoxCH2";
            this.checkBoxCH2.Size = new System.Drawing.Size(53, 20);
            this.checkBoxCH2.TabIndex = 221;
            this.checkBoxCH2.Text = "Ch 2";
            this.checkBoxCH2.UseVisualStyleBackColor = true;
            this.checkBoxCH2.CheckedChanged += new System.EventHandler(this.checkBoxCH2_CheckedChanged);
            //
            // panelA2
            //
            this.panelA2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelA2.Controls.Add(this.textA2);
            this.panelA2.Controls.Add(this.checkLEDA2);
            this.panelA2.Controls.Add(this.shapeContainerA2);
            this.panelA2.Location = new System.Drawing.Point(115, 89);
            this.panelA2.Margin = new System.Windows.Forms.Padding(4);
            this.panelA2.Name = "panelA2";
            this.panelA2.Size = new System.Drawing.Size(66, 35);
            this.panelA2.TabIndex = 125;
            //
            // textA2
            //
            this.textA2.Location = new System.Drawing.Point(19, 2);
            this.textA2.Margin = new System.Windows.Forms.Padding(4);
            this.textA2.Name = "textA2";
            this.textA2.Size = new System.Drawing.Size(41, 22);
            this.textA2.TabIndex = 31;
            this.textA2.TextChanged += new System.EventHandler(this.textA2_TextChanged);
            this.textA2.Leave += new System.EventHandler(this.textA2_Leave);
            //
            // checkLEDA2
            //
            this.checkLEDA2.AutoSize = true;
            this.checkLEDA2.Location = new System.Drawing.Point(3, 6);
            this.checkLEDA2.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDA2.Name = "checkLEDA2";
            this.checkLEDA2.Size = new System.Drawing.Size(15, 14);
            this.checkLEDA2.TabIndex = 30;
            this.checkLEDA2.UseVisualStyleBackColor = true;
            this.checkLEDA2.Click += new System.EventHandler(this.checkLEDA2_Click);
            //
            // shapeContainerA2
            //
            this.shapeContainerA2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerA2.Name = "shapeContainerA2";
            this.shapeContainerA2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_A2,
            this.LED_2_A2,
            this.LED_3_A2});
            this.shapeContainerA2.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerA2.TabIndex = 2;
            this.shapeContainerA2.TabStop = false;
            //
            // LED_1_A2
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_A2)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_A2)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_A2)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_A2)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_A2)).Name = "LED_1_A2";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_A2)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_A2
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_A2)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_A2)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_A2)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_A2)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_A2)).Name = "LED_2_A2";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_A2)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_3_A2
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_A2)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_A2)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_A2)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_A2)).Location = new System.Drawing.Point(45, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_A2)).Name = "LED_3_A2";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_A2)).Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_A2)).Visible = false;
            //
            // panelH3
            //
            this.panelH3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelH3.Controls.Add(this.textH3);
            this.panelH3.Controls.Add(this.checkLEDH3);
            this.panelH3.Controls.Add(this.shapeContainerH3);
            this.panelH3.Location = new System.Drawing.Point(180, 327);
            this.panelH3.Margin = new System.Windows.Forms.Padding(4);
            this.panelH3.Name = "panelH3";
            this.panelH3.Size = new System.Drawing.Size(66, 35);
            this.panelH3.TabIndex = 142;
            //
            // textH3
            //
            this.textH3.Location = new System.Drawing.Point(19, 2);
            this.textH3.Margin = new System.Windows.Forms.Padding(4);
            this.textH3.Name = "textH3";
            this.textH3.Size = new System.Drawing.Size(41, 22);
            this.textH3.TabIndex = 201;
            this.textH3.TextChanged += new System.EventHandler(this.textH3_TextChanged);
            this.textH3.Leave += new System.EventHandler(this.textH3_Leave);
            //
            // checkLEDH3
            //
            this.checkLEDH3.AutoSize = true;
            this.checkLEDH3.Location = new System.Drawing.Point(3, 6);
            this.checkLEDH3.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDH3.Name = "checkLEDH3";
            this.checkLEDH3.Size = new System.Drawing.Size(15, 14);
            this.checkLEDH3.TabIndex = 200;
            this.checkLEDH3.UseVisualStyleBackColor = true;
            this.checkLEDH3.Click += new System.EventHandler(this.checkLEDH3_Click);
            //
            // shapeContainerH3
            //
            this.shapeContainerH3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerH3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerH3.Name = "shapeContainerH3";
            this.shapeContainerH3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_H3,
            this.LED_2_H3});
            this.shapeContainerH3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerH3.TabIndex = 2;
            this.shapeContainerH3.TabStop = false;
            //
            // LED_1_H3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_H3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_H3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_H3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_H3)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_H3)).Name = "LED_1_H3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_H3)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_H3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_H3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_H3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_H3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_H3)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_H3)).Name = "LED_2_H3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_H3)).Size = new System.Drawing.Size(7, 5);
            //
            // panelG3
            //
            this.panelG3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelG3.Controls.Add(this.textG3);
            this.panelG3.Controls.Add(this.checkLEDG3);
            this.panelG3.Controls.Add(this.shapeContainerG3);
            this.panelG3.Location = new System.Drawing.Point(180, 293);
            this.panelG3.Margin = new System.Windows.Forms.Padding(4);
            this.panelG3.Name = "panelG3";
            this.panelG3.Size = new System.Drawing.Size(66, 35);
            this.panelG3.TabIndex = 141;
            //
            // textG3
            //
            this.textG3.Location = new System.Drawing.Point(19, 2);
            this.textG3.Margin = new System.Windows.Forms.Padding(4);
            this.textG3.Name = "textG3";
            this.textG3.Size = new System.Drawing.Size(41, 22);
            this.textG3.TabIndex = 177;
            this.textG3.TextChanged += new System.EventHandler(this.textG3_TextChanged);
            this.textG3.Leave += new System.EventHandler(this.textG3_Leave);
            //
            // checkLEDG3
            //
            this.checkLEDG3.AutoSize = true;
            this.checkLEDG3.Location = new System.Drawing.Point(3, 6);
            this.checkLEDG3.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDG3.Name = "checkLEDG3";
            this.checkLEDG3.Size = new System.Drawing.Size(15, 14);
            this.checkLEDG3.TabIndex = 176;
            this.checkLEDG3.UseVisualStyleBackColor = true;
            this.checkLEDG3.Click += new System.EventHandler(this.checkLEDG3_Click);
            //
            // shapeContainerG3
            //
            this.shapeContainerG3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerG3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerG3.Name = "shapeContainerG3";
            this.shapeContainerG3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_G3,
            this.LED_2_G3});
            this.shapeContainerG3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerG3.TabIndex = 2;
            this.shapeContainerG3.TabStop = false;
            //
            // LED_1_G3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_G3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_G3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_G3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_G3)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_G3)).Name = "LED_1_G3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_G3)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_G3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_G3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_G3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_G3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_G3)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_G3)).Name = "LED_2_G3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_G3)).Size = new System.Drawing.Size(7, 5);
            //
            // panelF3
            //
            this.panelF3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF3.Controls.Add(this.textF3);
            this.panelF3.Controls.Add(this.checkLEDF3);
            this.panelF3.Controls.Add(this.shapeContainerF3);
            this.panelF3.Location = new System.Drawing.Point(180, 259);
            this.panelF3.Margin = new System.Windows.Forms.Padding(4);
            this.panelF3.Name = "panelF3";
            this.panelF3.Size = new System.Drawing.Size(66, 35);
            this.panelF3.TabIndex = 140;
            //
            // textF3
            //
            this.textF3.Location = new System.Drawing.Point(19, 2);
            this.textF3.Margin = new System.Windows.Forms.Padding(4);
            this.textF3.Name = "textF3";
            this.textF3.Size = new System.Drawing.Size(41, 22);
            this.textF3.TabIndex = 153;
            this.textF3.TextChanged += new System.EventHandler(this.textF3_TextChanged);
            this.textF3.Leave += new System.EventHandler(this.textF3_Leave);
            //
            // checkLEDF3
            //
            this.checkLEDF3.AutoSize = true;
            this.checkLEDF3.Location = new System.Drawing.Point(3, 6);
            this.checkLEDF3.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDF3.Name = "checkLEDF3";
            this.checkLEDF3.Size = new System.Drawing.Size(15, 14);
            this.checkLEDF3.TabIndex = 152;
            this.checkLEDF3.UseVisualStyleBackColor = true;
            this.checkLEDF3.Click += new System.EventHandler(this.checkLEDF3_Click);
            //
            // shapeContainerF3
            //
            this.shapeContainerF3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerF3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerF3.Name = "shapeContainerF3";
            this.shapeContainerF3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_F3,
            this.LED_2_F3});
            this.shapeContainerF3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerF3.TabIndex = 2;
            this.shapeContainerF3.TabStop = false;
            //
            // LED_1_F3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_F3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_F3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_F3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_F3)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_F3)).Name = "LED_1_F3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_F3)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_F3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_F3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_F3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_F3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_F3)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_F3)).Name = "LED_2_F3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_F3)).Size = new System.Drawing.Size(7, 5);
            //
            // panelE3
            //
            this.panelE3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE3.Controls.Add(this.textE3);
            this.panelE3.Controls.Add(this.checkLEDE3);
            this.panelE3.Controls.Add(this.shapeContainerE3);
            this.panelE3.Location = new System.Drawing.Point(180, 225);
            this.panelE3.Margin = new System.Windows.Forms.Padding(4);
            this.panelE3.Name = "panelE3";
            this.panelE3.Size = new System.Drawing.Size(66, 35);
            this.panelE3.TabIndex = 139;
            //
            // textE3
            //
            this.textE3.Location = new System.Drawing.Point(19, 2);
            this.textE3.Margin = new System.Windows.Forms.Padding(4);
            this.textE3.Name = "textE3";
            this.textE3.Size = new System.Drawing.Size(41, 22);
            this.textE3.TabIndex = 129;
            this.textE3.TextChanged += new System.EventHandler(this.textE3_TextChanged);
            this.textE3.Leave += new System.EventHandler(this.textE3_Leave);
            //
            // checkLEDE3
            //
            this.checkLEDE3.AutoSize = true;
            this.checkLEDE3.Location = new System.Drawing.Point(3, 6);
            this.checkLEDE3.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDE3.Name = "checkLEDE3";
            this.checkLEDE3.Size = new System.Drawing.Size(15, 14);
            this.checkLEDE3.TabIndex = 128;
            this.checkLEDE3.UseVisualStyleBackColor = true;
            this.checkLEDE3.Click += new System.EventHandler(this.checkLEDE3_Click);
            //
            // shapeContainerE3
            //
            this.shapeContainerE3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerE3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerE3.Name = "shapeContainerE3";
            this.shapeContainerE3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_E3,
            this.LED_2_E3});
            this.shapeContainerE3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerE3.TabIndex = 2;
            this.shapeContainerE3.TabStop = false;
            //
            // LED_1_E3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_E3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_E3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_E3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_E3)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_E3)).Name = "LED_1_E3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_E3)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_E3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_E3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_E3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_E3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_E3)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_E3)).Name = "LED_2_E3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_E3)).Size = new System.Drawing.Size(7, 5);
            //
            // panelD3
            //
            this.panelD3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelD3.Controls.Add(this.textD3);
            this.panelD3.Controls.Add(this.checkLEDD3);
            this.panelD3.Controls.Add(this.shapeContainerD3);
            this.panelD3.Location = new System.Drawing.Point(180, 191);
            this.panelD3.Margin = new System.Windows.Forms.Padding(4);
            this.panelD3.Name = "panelD3";
            this.panelD3.Size = new System.Drawing.Size(66, 35);
            this.panelD3.TabIndex = 138;
            //
            // textD3
            //
            this.textD3.Location = new System.Drawing.Point(19, 2);
            this.textD3.Margin = new System.Windows.Forms.Padding(4);
            this.textD3.Name = "textD3";
            this.textD3.Size = new System.Drawing.Size(41, 22);
            this.textD3.TabIndex = 105;
            this.textD3.TextChanged += new System.EventHandler(this.textD3_TextChanged);
            this.textD3.Leave += new System.EventHandler(this.textD3_Leave);
            //
            // checkLEDD3
            //
            this.checkLEDD3.AutoSize = true;
            this.checkLEDD3.Location = new System.Drawing.Point(3, 6);
            this.checkLEDD3.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDD3.Name = "checkLEDD3";
            this.checkLEDD3.Size = new System.Drawing.Size(15, 14);
            this.checkLEDD3.TabIndex = 104;
            this.checkLEDD3.UseVisualStyleBackColor = true;
            this.checkLEDD3.Click += new System.EventHandler(this.checkLEDD3_Click);
            //
            // shapeContainerD3
            //
            this.shapeContainerD3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerD3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerD3.Name = "shapeContainerD3";
            this.shapeContainerD3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_D3,
            this.LED_2_D3,
            this.LED_3_D3});
            this.shapeContainerD3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerD3.TabIndex = 2;
            this.shapeContainerD3.TabStop = false;
            //
            // LED_1_D3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_D3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_D3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_D3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_D3)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_D3)).Name = "LED_1_D3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_D3)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_D3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_D3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_D3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_D3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_D3)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_D3)).Name = "LED_2_D3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_D3)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_3_D3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_D3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_D3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_D3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_D3)).Location = new System.Drawing.Point(45, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_D3)).Name = "LED_3_D3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_D3)).Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_D3)).Visible = false;
            //
            // panelC3
            //
            this.panelC3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelC3.Controls.Add(this.textC3);
            this.panelC3.Controls.Add(this.checkLEDC3);
            this.panelC3.Controls.Add(this.shapeContainerC3);
            this.panelC3.Location = new System.Drawing.Point(180, 157);
            this.panelC3.Margin = new System.Windows.Forms.Padding(4);
            this.panelC3.Name = "panelC3";
            this.panelC3.Size = new System.Drawing.Size(66, 35);
            this.panelC3.TabIndex = 137;
            //
            // textC3
            //
            this.textC3.Location = new System.Drawing.Point(19, 2);
            this.textC3.Margin = new System.Windows.Forms.Padding(4);
            this.textC3.Name = "textC3";
            this.textC3.Size = new System.Drawing.Size(41, 22);
            this.textC3.TabIndex = 81;
            this.textC3.TextChanged += new System.EventHandler(this.textC3_TextChanged);
            this.textC3.Leave += new System.EventHandler(this.textC3_Leave);
            //
            // checkLEDC3
            //
            this.checkLEDC3.AutoSize = true;
            this.checkLEDC3.Location = new System.Drawing.Point(3, 6);
            this.checkLEDC3.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDC3.Name = "checkLEDC3";
            this.checkLEDC3.Size = new System.Drawing.Size(15, 14);
            this.checkLEDC3.TabIndex = 80;
            this.checkLEDC3.UseVisualStyleBackColor = true;
            this.checkLEDC3.Click += new System.EventHandler(this.checkLEDC3_Click);
            //
            // shapeContainerC3
            //
            this.shapeContainerC3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerC3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerC3.Name = "shapeContainerC3";
            this.shapeContainerC3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_C3,
            this.LED_2_C3,
            this.LED_3_C3});
            this.shapeContainerC3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerC3.TabIndex = 2;
            this.shapeContainerC3.TabStop = false;
            //
            // LED_1_C3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_C3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_C3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_C3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_C3)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_C3)).Name = "LED_1_C3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_C3)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_C3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_C3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_C3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_C3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_C3)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_C3)).Name = "LED_2_C3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_C3)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_3_C3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_C3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_C3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_C3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_C3)).Location = new System.Drawing.Point(45, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_C3)).Name = "LED_3_C3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_C3)).Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_C3)).Visible = false;
            //
            // panelB3
            //
            this.panelB3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelB3.Controls.Add(this.textB3);
            this.panelB3.Controls.Add(this.checkLEDB3);
            this.panelB3.Controls.Add(this.shapeContainerB3);
            this.panelB3.Location = new System.Drawing.Point(180, 123);
            this.panelB3.Margin = new System.Windows.Forms.Padding(4);
            this.panelB3.Name = "panelB3";
            this.panelB3.Size = new System.Drawing.Size(66, 35);
            this.panelB3.TabIndex = 136;
            //
            // textB3
            //
            this.textB3.Location = new System.Drawing.Point(19, 2);
            this.textB3.Margin = new System.Windows.Forms.Padding(4);
            this.textB3.Name = "textB3";
            this.textB3.Size = new System.Drawing.Size(41, 22);
            this.textB3.TabIndex = 57;
            this.textB3.TextChanged += new System.EventHandler(this.textB3_TextChanged);
            this.textB3.Leave += new System.EventHandler(this.textB3_Leave);
            //
            // checkLEDB3
            //
            this.checkLEDB3.AutoSize = true;
            this.checkLEDB3.Location = new System.Drawing.Point(3, 6);
            this.checkLEDB3.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDB3.Name = "checkLEDB3";
            this.checkLEDB3.Size = new System.Drawing.Size(15, 14);
            this.checkLEDB3.TabIndex = 56;
            this.checkLEDB3.UseVisualStyleBackColor = true;
            this.checkLEDB3.Click += new System.EventHandler(this.checkLEDB3_Click);
            //
            // shapeContainerB3
            //
            this.shapeContainerB3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerB3.Name = "shapeContainerB3";
            this.shapeContainerB3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_B3,
            this.LED_2_B3,
            this.LED_3_B3});
            this.shapeContainerB3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerB3.TabIndex = 2;
            this.shapeContainerB3.TabStop = false;
            //
            // LED_1_B3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_B3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_B3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_B3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_B3)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_B3)).Name = "LED_1_B3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_B3)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_B3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_B3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_B3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_B3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_B3)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_B3)).Name = "LED_2_B3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_B3)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_3_B3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_B3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_B3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_B3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_B3)).Location = new System.Drawing.Point(45, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_B3)).Name = "LED_3_B3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_B3)).Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_B3)).Visible = false;
            //
            // panelCH3
            //
            this.panelCH3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCH3.Controls.Add(this.textOffset3);
            this.panelCH3.Controls.Add(this.textHighData3);
            this.panelCH3.Controls.Add(this.textLowData3);
            this.panelCH3.Controls.Add(this.comboBoxGain3);
            this.panelCH3.Controls.Add(this.checkBoxCH3);
            this.panelCH3.Location = new System.Drawing.Point(180, 366);
            this.panelCH3.Name = "panelCH3";
            this.panelCH3.Size = new System.Drawing.Size(66, 137);
            this.panelCH3.TabIndex = 135;
            //
            // textOffset3
            //
            this.textOffset3.BackColor = System.Drawing.SystemColors.Window;
            this.textOffset3.Location = new System.Drawing.Point(6, 50);
            this.textOffset3.Margin = new System.Windows.Forms.Padding(4);
            this.textOffset3.Name = "textOffset3";
            this.textOffset3.Size = new System.Drawing.Size(51, 22);
            this.textOffset3.TabIndex = 235;
            this.textOffset3.TextChanged += new System.EventHandler(this.textOffset3_TextChanged);
            this.textOffset3.Leave += new System.EventHandler(this.textOffset3_Leave);
            //
            // textHighData3
            //
            this.textHighData3.BackColor = System.Drawing.SystemColors.Window;
            this.textHighData3.Location = new System.Drawing.Point(6, 102);
            this.textHighData3.Margin = new System.Windows.Forms.Padding(4);
            this.textHighData3.Name = "textHighData3";
            this.textHighData3.ReadOnly = true;
            this.textHighData3.Size = new System.Drawing.Size(51, 22);
            this.textHighData3.TabIndex = 3;
            this.textHighData3.TabStop = false;
            //
            // textLowData3
            //
            this.textLowData3.BackColor = System.Drawing.SystemColors.Window;
            this.textLowData3.Location = new System.Drawing.Point(6, 78);
            this.textLowData3.Margin = new System.Windows.Forms.Padding(4);
            this.textLowData3.Name = "textLowData3";
            this.textLowData3.ReadOnly = true;
            this.textLowData3.Size = new System.Drawing.Size(51, 22);
            this.textLowData3.TabIndex = 2;
            this.textLowData3.TabStop = false;
            //
            // comboBoxGain3
            //
            this.comboBoxGain3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGain3.FormattingEnabled = true;
            this.comboBoxGain3.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64"});
            this.comboBoxGain3.Location = new System.Drawing.Point(6, 22);
            this.comboBoxGain3.Name = "comboBoxGain3";
            this.comboBoxGain3.Size = new System.Drawing.Size(51, 24);
            this.comboBoxGain3.TabIndex = 234;
            this.comboBoxGain3.SelectedIndexChanged += new System.EventHandler(this.comboBoxGain3_SelectedIndexChanged);
            //
            // checkBoxCH3
            //
            this.checkBoxCH3.AutoSize = true;
            this.checkBoxCH3.Checked = true;
            this.checkBoxCH3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCH3.Location = new System.Drawing.Point(7, 3);
            this.checkBoxCH3.Name = "checkBoxCH3";
            this.checkBoxCH3.Size = new System.Drawing.Size(53, 20);
            this.checkBoxCH3.TabIndex = 222;
            this.checkBoxCH3.Text = "Ch 3";
            this.checkBoxCH3.UseVisualStyleBackColor = true;
            this.checkBoxCH3.CheckedChanged += new System.EventHandler(this.checkBoxCH3_CheckedChanged);
            //
            // panelA3
            //
            this.panelA3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelA3.Controls.Add(this.textA3);
            this.panelA3.Controls.Add(this.checkLEDA3);
            this.panelA3.Controls.Add(this.shapeContainerA3);
            this.panelA3.Location = new System.Drawing.Point(180, 89);
            this.panelA3.Margin = new System.Windows.Forms.Padding(4);
            this.panelA3.Name = "panelA3";
            this.panelA3.Size = new System.Drawing.Size(66, 35);
            this.panelA3.TabIndex = 134;
            //
            // textA3
            //
            this.textA3.Location = new System.Drawing.Point(19, 2);
            this.textA3.Margin = new System.Windows.Forms.Padding(4);
            this.textA3.Name = "textA3";
            this.textA3.Size = new System.Drawing.Size(41, 22);
            this.textA3.TabIndex = 33;
            this.textA3.TextChanged += new System.EventHandler(this.textA3_TextChanged);
            this.textA3.Leave += new System.EventHandler(this.textA3_Leave);
            //
            // checkLEDA3
            //
            this.checkLEDA3.AutoSize = true;
            this.checkLEDA3.Location = new System.Drawing.Point(3, 6);
            this.checkLEDA3.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDA3.Name = "checkLEDA3";
            this.checkLEDA3.Size = new System.Drawing.Size(15, 14);
            this.checkLEDA3.TabIndex = 32;
            this.checkLEDA3.UseVisualStyleBackColor = true;
            this.checkLEDA3.Click += new System.EventHandler(this.checkLEDA3_Click);
            //
            // shapeContainerA3
            //
            this.shapeContainerA3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerA3.Name = "shapeContainerA3";
            this.shapeContainerA3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_A3,
            this.LED_2_A3,
            this.LED_3_A3});
            this.shapeContainerA3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerA3.TabIndex = 2;
            this.shapeContainerA3.TabStop = false;
            //
            // LED_1_A3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_A3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_A3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_A3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_A3)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_A3)).Name = "LED_1_A3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_A3)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_A3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_A3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_A3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_A3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_A3)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_A3)).Name = "LED_2_A3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_A3)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_3_A3
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_A3)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_A3)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_A3)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_A3)).Location = new System.Drawing.Point(45, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_A3)).Name = "LED_3_A3";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_3_A3)).Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_A3)).Visible = false;
            //
            // panelH4
            //
            this.panelH4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelH4.Controls.Add(this.textH4);
            this.panelH4.Controls.Add(this.checkLEDH4);
            this.panelH4.Controls.Add(this.shapeContainerH4);
            this.panelH4.Location = new System.Drawing.Point(245, 327);
            this.panelH4.Margin = new System.Windows.Forms.Padding(4);
            this.panelH4.Name = "panelH4";
            this.panelH4.Size = new System.Drawing.Size(66, 35);
            this.panelH4.TabIndex = 151;
            //
            // textH4
            //
            this.textH4.Location = new System.Drawing.Point(19, 2);
            this.textH4.Margin = new System.Windows.Forms.Padding(4);
            this.textH4.Name = "textH4";
            this.textH4.Size = new System.Drawing.Size(41, 22);
            this.textH4.TabIndex = 203;
            this.textH4.TextChanged += new System.EventHandler(this.textH4_TextChanged);
            this.textH4.Leave += new System.EventHandler(this.textH4_Leave);
            //
            // checkLEDH4
            //
            this.checkLEDH4.AutoSize = true;
            this.checkLEDH4.Location = new System.Drawing.Point(3, 6);
            this.checkLEDH4.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDH4.Name = "checkLEDH4";
            this.checkLEDH4.Size = new System.Drawing.Size(15, 14);
            this.checkLEDH4.TabIndex = 202;
            this.checkLEDH4.UseVisualStyleBackColor = true;
            this.checkLEDH4.Click += new System.EventHandler(this.checkLEDH4_Click);
            //
            // shapeContainerH4
            //
            this.shapeContainerH4.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerH4.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerH4.Name = "shapeContainerH4";
            this.shapeContainerH4.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_H4,
            this.LED_2_H4});
            this.shapeContainerH4.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerH4.TabIndex = 2;
            this.shapeContainerH4.TabStop = false;
            //
            // LED_1_H4
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_H4)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_H4)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_H4)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_H4)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_H4)).Name = "LED_1_H4";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_H4)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_H4
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_H4)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_H4)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_H4)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_H4)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_H4)).Name = "LED_2_H4";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_H4)).Size = new System.Drawing.Size(7, 5);
            //
            // panelG4
            //
            this.panelG4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelG4.Controls.Add(this.textG4);
            this.panelG4.Controls.Add(this.checkLEDG4);
            this.panelG4.Controls.Add(this.shapeContainerG4);
            this.panelG4.Location = new System.Drawing.Point(245, 293);
            this.panelG4.Margin = new System.Windows.Forms.Padding(4);
            this.panelG4.Name = "panelG4";
            this.panelG4.Size = new System.Drawing.Size(66, 35);
            this.panelG4.TabIndex = 150;
            //
            // textG4
            //
            this.textG4.Location = new System.Drawing.Point(19, 2);
            this.textG4.Margin = new System.Windows.Forms.Padding(4);
            this.textG4.Name = "textG4";
            this.textG4.Size = new System.Drawing.Size(41, 22);
            this.textG4.TabIndex = 179;
            this.textG4.TextChanged += new System.EventHandler(this.textG4_TextChanged);
            this.textG4.Leave += new System.EventHandler(this.textG4_Leave);
            //
            // checkLEDG4
            //
            this.checkLEDG4.AutoSize = true;
            this.checkLEDG4.Location = new System.Drawing.Point(3, 6);
            this.checkLEDG4.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDG4.Name = "checkLEDG4";
            this.checkLEDG4.Size = new System.Drawing.Size(15, 14);
            this.checkLEDG4.TabIndex = 178;
            this.checkLEDG4.UseVisualStyleBackColor = true;
            this.checkLEDG4.Click += new System.EventHandler(this.checkLEDG4_Click);
            //
            // shapeContainerG4
            //
            this.shapeContainerG4.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerG4.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerG4.Name = "shapeContainerG4";
            this.shapeContainerG4.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_G4,
            this.LED_2_G4});
            this.shapeContainerG4.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerG4.TabIndex = 2;
            this.shapeContainerG4.TabStop = false;
            //
            // LED_1_G4
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_G4)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_G4)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_G4)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_G4)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_G4)).Name = "LED_1_G4";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_G4)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_G4
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_G4)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_G4)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_G4)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_G4)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_G4)).Name = "LED_2_G4";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_G4)).Size = new System.Drawing.Size(7, 5);
            //
            // panelF4
            //
            this.panelF4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF4.Controls.Add(this.textF4);
            this.panelF4.Controls.Add(this.checkLEDF4);
            this.panelF4.Controls.Add(this.shapeContainerF4);
            this.panelF4.Location = new System.Drawing.Point(245, 259);
            this.panelF4.Margin = new System.Windows.Forms.Padding(4);
            this.panelF4.Name = "panelF4";
            this.panelF4.Size = new System.Drawing.Size(66, 35);
            this.panelF4.TabIndex = 149;
            //
            // textF4
            //
            this.textF4.Location = new System.Drawing.Point(19, 2);
            this.textF4.Margin = new System.Windows.Forms.Padding(4);
            this.textF4.Name = "textF4";
            this.textF4.Size = new System.Drawing.Size(41, 22);
            this.textF4.TabIndex = 155;
            this.textF4.TextChanged += new System.EventHandler(this.textF4_TextChanged);
            this.textF4.Leave += new System.EventHandler(this.textF4_Leave);
            //
            // checkLEDF4
            //
            this.checkLEDF4.AutoSize = true;
            this.checkLEDF4.Location = new System.Drawing.Point(3, 6);
            this.checkLEDF4.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDF4.Name = "checkLEDF4";
            this.checkLEDF4.Size = new System.Drawing.Size(15, 14);
            this.checkLEDF4.TabIndex = 154;
            this.checkLEDF4.UseVisualStyleBackColor = true;
            this.checkLEDF4.Click += new System.EventHandler(this.checkLEDF4_Click);
            //
            // shapeContainerF4
            //
            this.shapeContainerF4.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerF4.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerF4.Name = "shapeContainerF4";
            this.shapeContainerF4.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_F4,
            this.LED_2_F4});
            this.shapeContainerF4.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerF4.TabIndex = 2;
            this.shapeContainerF4.TabStop = false;
            //
            // LED_1_F4
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_F4)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_F4)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_F4)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_F4)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_F4)).Name = "LED_1_F4";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_F4)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_F4
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_F4)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_F4)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_F4)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_F4)).Location = new System.Drawing.Point(33, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_F4)).Name = "LED_2_F4";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_F4)).Size = new System.Drawing.Size(7, 5);
            //
            // panelE4
            //
            this.panelE4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE4.Controls.Add(this.textE4);
            this.panelE4.Controls.Add(this.checkLEDE4);
            this.panelE4.Controls.Add(this.shapeContainerE4);
            this.panelE4.Location = new System.Drawing.Point(245, 225);
            this.panelE4.Margin = new System.Windows.Forms.Padding(4);
            this.panelE4.Name = "panelE4";
            this.panelE4.Size = new System.Drawing.Size(66, 35);
            this.panelE4.TabIndex = 148;
            //
            // textE4
            //
            this.textE4.Location = new System.Drawing.Point(19, 2);
            this.textE4.Margin = new System.Windows.Forms.Padding(4);
            this.textE4.Name = "textE4";
            this.textE4.Size = new System.Drawing.Size(41, 22);
            this.textE4.TabIndex = 131;
            this.textE4.TextChanged += new System.EventHandler(this.textE4_TextChanged);
            this.textE4.Leave += new System.EventHandler(this.textE4_Leave);
            //
            // checkLEDE4
            //
            this.checkLEDE4.AutoSize = true;
            this.checkLEDE4.Location = new System.Drawing.Point(3, 6);
            this.checkLEDE4.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDE4.Name = "checkLEDE4";
            this.checkLEDE4.Size = new System.Drawing.Size(15, 14);
            this.checkLEDE4.TabIndex = 130;
            this.checkLEDE4.UseVisualStyleBackColor = true;
            this.checkLEDE4.Click += new System.EventHandler(this.checkLEDE4_Click);
            //
            // shapeContainerE4
            //
            this.shapeContainerE4.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerE4.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerE4.Name = "shapeContainerE4";
            this.shapeContainerE4.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_E4,
            this.LED_2_E4});
            this.shapeContainerE4.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerE4.TabIndex = 2;
            this.shapeContainerE4.TabStop = false;
            //
            // LED_1_E4
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_E4)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_E4)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_E4)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_E4)).Location = new System.Drawing.Point(21, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_E4)).Name = "LED_1_E4";
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_1_E4)).Size = new System.Drawing.Size(7, 5);
            //
            // LED_2_E4
            //
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_E4)).BackColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_E4)).FillColor = System.Drawing.Color.Red;
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_E4)).FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            ((Microsoft.VisualBasic.PowerPacks.SimpleShape)(this.LED_2_E4)).Location = new System.Drawing.Point(33, 25);
        }
    }
}
