using System.Windows.Forms;
namespace TorviNia
{
    public partial class LEDTabCtrl : UserControl
    {

        #region "Windows Form Designer generated code "

        [System.Diagnostics.DebuggerNonUserCode()]
        private void InitializeComponentPart6()
        {
            this.textG5.Margin = new System.Windows.Forms.Padding(4);
            this.textG5.Name = "textG5";
            this.textG5.Size = new System.Drawing.Size(41, 22);
            this.textG5.TabIndex = 181;
            this.textG5.TextChanged += textG5_TextChanged;
            this.textG5.Leave += textG5_Leave;
            //
            //checkLEDG5
            //
            this.checkLEDG5.AutoSize = true;
            this.checkLEDG5.Location = new System.Drawing.Point(3, 6);
            this.checkLEDG5.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDG5.Name = "checkLEDG5";
            this.checkLEDG5.Size = new System.Drawing.Size(15, 14);
            this.checkLEDG5.TabIndex = 180;
            this.checkLEDG5.UseVisualStyleBackColor = true;
            this.checkLEDG5.Click += checkLEDG5_Click;
            //
            //shapeContainerG5
            //
            this.shapeContainerG5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerG5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerG5.Name = "shapeContainerG5";
            this.shapeContainerG5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_G5, this.LED_2_G5 });
            this.shapeContainerG5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerG5.TabIndex = 2;
            this.shapeContainerG5.TabStop = false;
            //
            //LED_1_G5
            //
            this.LED_1_G5.BackColor = System.Drawing.Color.Red;
            this.LED_1_G5.FillColor = System.Drawing.Color.Red;
            this.LED_1_G5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_G5.Location = new System.Drawing.Point(21, 25);
            this.LED_1_G5.Name = "LED_1_G5";
            this.LED_1_G5.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_G5
            //
            this.LED_2_G5.BackColor = System.Drawing.Color.Red;
            this.LED_2_G5.FillColor = System.Drawing.Color.Red;
            this.LED_2_G5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_G5.Location = new System.Drawing.Point(33, 25);
            this.LED_2_G5.Name = "LED_2_G5";
            this.LED_2_G5.Size = new System.Drawing.Size(7, 5);
            //
            //panelF5
            //
            this.panelF5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF5.Controls.Add(this.textF5);
            this.panelF5.Controls.Add(this.checkLEDF5);
            this.panelF5.Controls.Add(this.shapeContainerF5);
            this.panelF5.Location = new System.Drawing.Point(310, 259);
            this.panelF5.Margin = new System.Windows.Forms.Padding(4);
            this.panelF5.Name = "panelF5";
            this.panelF5.Size = new System.Drawing.Size(66, 35);
            this.panelF5.TabIndex = 158;
            //
            //textF5
            //
            this.textF5.Location = new System.Drawing.Point(19, 2);
            this.textF5.Margin = new System.Windows.Forms.Padding(4);
            this.textF5.Name = "textF5";
            this.textF5.Size = new System.Drawing.Size(41, 22);
            this.textF5.TabIndex = 157;
            this.textF5.TextChanged += textF5_TextChanged;
            this.textF5.Leave += textF5_Leave;
            //
            //checkLEDF5
            //
            this.checkLEDF5.AutoSize = true;
            this.checkLEDF5.Location = new System.Drawing.Point(3, 6);
            this.checkLEDF5.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDF5.Name = "checkLEDF5";
            this.checkLEDF5.Size = new System.Drawing.Size(15, 14);
            this.checkLEDF5.TabIndex = 156;
            this.checkLEDF5.UseVisualStyleBackColor = true;
            this.checkLEDF5.Click += checkLEDF5_Click;
            //
            //shapeContainerF5
            //
            this.shapeContainerF5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerF5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerF5.Name = "shapeContainerF5";
            this.shapeContainerF5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_F5, this.LED_2_F5 });
            this.shapeContainerF5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerF5.TabIndex = 2;
            this.shapeContainerF5.TabStop = false;
            //
            //LED_1_F5
            //
            this.LED_1_F5.BackColor = System.Drawing.Color.Red;
            this.LED_1_F5.FillColor = System.Drawing.Color.Red;
            this.LED_1_F5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_F5.Location = new System.Drawing.Point(21, 25);
            this.LED_1_F5.Name = "LED_1_F5";
            this.LED_1_F5.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_F5
            //
            this.LED_2_F5.BackColor = System.Drawing.Color.Red;
            this.LED_2_F5.FillColor = System.Drawing.Color.Red;
            this.LED_2_F5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_F5.Location = new System.Drawing.Point(33, 25);
            this.LED_2_F5.Name = "LED_2_F5";
            this.LED_2_F5.Size = new System.Drawing.Size(7, 5);
            //
            //panelE5
            //
            this.panelE5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE5.Controls.Add(this.textE5);
            this.panelE5.Controls.Add(this.checkLEDE5);
            this.panelE5.Controls.Add(this.shapeContainerE5);
            this.panelE5.Location = new System.Drawing.Point(310, 225);
            this.panelE5.Margin = new System.Windows.Forms.Padding(4);
            this.panelE5.Name = "panelE5";
            this.panelE5.Size = new System.Drawing.Size(66, 35);
            this.panelE5.TabIndex = 157;
            //
            //textE5
            //
            this.textE5.Location = new System.Drawing.Point(19, 2);
            this.textE5.Margin = new System.Windows.Forms.Padding(4);
            this.textE5.Name = "textE5";
            this.textE5.Size = new System.Drawing.Size(41, 22);
            this.textE5.TabIndex = 133;
            this.textE5.TextChanged += textE5_TextChanged;
            this.textE5.Leave += textE5_Leave;
            //
            //checkLEDE5
            //
            this.checkLEDE5.AutoSize = true;
            this.checkLEDE5.Location = new System.Drawing.Point(3, 6);
            this.checkLEDE5.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDE5.Name = "checkLEDE5";
            this.checkLEDE5.Size = new System.Drawing.Size(15, 14);
            this.checkLEDE5.TabIndex = 132;
            this.checkLEDE5.UseVisualStyleBackColor = true;
            this.checkLEDE5.Click += checkLEDE5_Click;
            //
            //shapeContainerE5
            //
            this.shapeContainerE5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerE5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerE5.Name = "shapeContainerE5";
            this.shapeContainerE5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_E5, this.LED_2_E5 });
            this.shapeContainerE5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerE5.TabIndex = 2;
            this.shapeContainerE5.TabStop = false;
            //
            //LED_1_E5
            //
            this.LED_1_E5.BackColor = System.Drawing.Color.Red;
            this.LED_1_E5.FillColor = System.Drawing.Color.Red;
            this.LED_1_E5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_E5.Location = new System.Drawing.Point(21, 25);
            this.LED_1_E5.Name = "LED_1_E5";
            this.LED_1_E5.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_E5
            //
            this.LED_2_E5.BackColor = System.Drawing.Color.Red;
            this.LED_2_E5.FillColor = System.Drawing.Color.Red;
            this.LED_2_E5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_E5.Location = new System.Drawing.Point(33, 25);
            this.LED_2_E5.Name = "LED_2_E5";
            this.LED_2_E5.Size = new System.Drawing.Size(7, 5);
            //
            //panelD5
            //
            this.panelD5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelD5.Controls.Add(this.textD5);
            this.panelD5.Controls.Add(this.checkLEDD5);
            this.panelD5.Controls.Add(this.shapeContainerD5);
            this.panelD5.Location = new System.Drawing.Point(310, 191);
            this.panelD5.Margin = new System.Windows.Forms.Padding(4);
            this.panelD5.Name = "panelD5";
            this.panelD5.Size = new System.Drawing.Size(66, 35);
            this.panelD5.TabIndex = 156;
            //
            //textD5
            //
            this.textD5.Location = new System.Drawing.Point(19, 2);
            this.textD5.Margin = new System.Windows.Forms.Padding(4);
            this.textD5.Name = "textD5";
            this.textD5.Size = new System.Drawing.Size(41, 22);
            this.textD5.TabIndex = 109;
            this.textD5.TextChanged += textD5_TextChanged;
            this.textD5.Leave += textD5_Leave;
            //
            //checkLEDD5
            //
            this.checkLEDD5.AutoSize = true;
            this.checkLEDD5.Location = new System.Drawing.Point(3, 6);
            this.checkLEDD5.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDD5.Name = "checkLEDD5";
            this.checkLEDD5.Size = new System.Drawing.Size(15, 14);
            this.checkLEDD5.TabIndex = 18;
            this.checkLEDD5.UseVisualStyleBackColor = true;
            this.checkLEDD5.Click += checkLEDD5_Click;
            //
            //shapeContainerD5
            //
            this.shapeContainerD5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerD5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerD5.Name = "shapeContainerD5";
            this.shapeContainerD5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_D5, this.LED_2_D5, this.LED_3_D5 });
            this.shapeContainerD5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerD5.TabIndex = 2;
            this.shapeContainerD5.TabStop = false;
            //
            //LED_1_D5
            //
            this.LED_1_D5.BackColor = System.Drawing.Color.Red;
            this.LED_1_D5.FillColor = System.Drawing.Color.Red;
            this.LED_1_D5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_D5.Location = new System.Drawing.Point(21, 25);
            this.LED_1_D5.Name = "LED_1_D5";
            this.LED_1_D5.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_D5
            //
            this.LED_2_D5.BackColor = System.Drawing.Color.Red;
            this.LED_2_D5.FillColor = System.Drawing.Color.Red;
            this.LED_2_D5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_D5.Location = new System.Drawing.Point(33, 25);
            this.LED_2_D5.Name = "LED_2_D5";
            this.LED_2_D5.Size = new System.Drawing.Size(7, 5);
            //
            //LED_3_D5
            //
            this.LED_3_D5.BackColor = System.Drawing.Color.Red;
            this.LED_3_D5.FillColor = System.Drawing.Color.Red;
            this.LED_3_D5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_D5.Location = new System.Drawing.Point(45, 25);
            this.LED_3_D5.Name = "LED_3_D5";
            this.LED_3_D5.Size = new System.Drawing.Size(7, 5);
            this.LED_3_D5.Visible = false;
            //
            //panelC5
            //
            this.panelC5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelC5.Controls.Add(this.textC5);
            this.panelC5.Controls.Add(this.checkLEDC5);
            this.panelC5.Controls.Add(this.shapeContainerC5);
            this.panelC5.Location = new System.Drawing.Point(310, 157);
            this.panelC5.Margin = new System.Windows.Forms.Padding(4);
            this.panelC5.Name = "panelC5";
            this.panelC5.Size = new System.Drawing.Size(66, 35);
            this.panelC5.TabIndex = 155;
            //
            //textC5
            //
            this.textC5.Location = new System.Drawing.Point(19, 2);
            this.textC5.Margin = new System.Windows.Forms.Padding(4);
            this.textC5.Name = "textC5";
            this.textC5.Size = new System.Drawing.Size(41, 22);
            this.textC5.TabIndex = 85;
            this.textC5.TextChanged += textC5_TextChanged;
            this.textC5.Leave += textC5_Leave;
            //
            //checkLEDC5
            //
            this.checkLEDC5.AutoSize = true;
            this.checkLEDC5.Location = new System.Drawing.Point(3, 6);
            this.checkLEDC5.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDC5.Name = "checkLEDC5";
            this.checkLEDC5.Size = new System.Drawing.Size(15, 14);
            this.checkLEDC5.TabIndex = 84;
            this.checkLEDC5.UseVisualStyleBackColor = true;
            this.checkLEDC5.Click += checkLEDC5_Click;
            //
            //shapeContainerC5
            //
            this.shapeContainerC5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerC5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerC5.Name = "shapeContainerC5";
            this.shapeContainerC5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_C5, this.LED_2_C5, this.LED_3_C5 });
            this.shapeContainerC5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerC5.TabIndex = 2;
            this.shapeContainerC5.TabStop = false;
            //
            //LED_1_C5
            //
            this.LED_1_C5.BackColor = System.Drawing.Color.Red;
            this.LED_1_C5.FillColor = System.Drawing.Color.Red;
            this.LED_1_C5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_C5.Location = new System.Drawing.Point(21, 25);
            this.LED_1_C5.Name = "LED_1_C5";
            this.LED_1_C5.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_C5
            //
            this.LED_2_C5.BackColor = System.Drawing.Color.Red;
            this.LED_2_C5.FillColor = System.Drawing.Color.Red;
            this.LED_2_C5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_C5.Location = new System.Drawing.Point(33, 25);
            this.LED_2_C5.Name = "LED_2_C5";
            this.LED_2_C5.Size = new System.Drawing.Size(7, 5);
            //
            //LED_3_C5
            //
            this.LED_3_C5.BackColor = System.Drawing.Color.Red;
            this.LED_3_C5.FillColor = System.Drawing.Color.Red;
            this.LED_3_C5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_C5.Location = new System.Drawing.Point(45, 25);
            this.LED_3_C5.Name = "LED_3_C5";
            this.LED_3_C5.Size = new System.Drawing.Size(7, 5);
            this.LED_3_C5.Visible = false;
            //
            //panelB5
            //
            this.panelB5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelB5.Controls.Add(this.textB5);
            this.panelB5.Controls.Add(this.checkLEDB5);
            this.panelB5.Controls.Add(this.shapeContainerB5);
            this.panelB5.Location = new System.Drawing.Point(310, 123);
            this.panelB5.Margin = new System.Windows.Forms.Padding(4);
            this.panelB5.Name = "panelB5";
            this.panelB5.Size = new System.Drawing.Size(66, 35);
            this.panelB5.TabIndex = 154;
            //
            //textB5
            //
            this.textB5.Location = new System.Drawing.Point(19, 2);
            this.textB5.Margin = new System.Windows.Forms.Padding(4);
            this.textB5.Name = "textB5";
            this.textB5.Size = new System.Drawing.Size(41, 22);
            this.textB5.TabIndex = 61;
            this.textB5.TextChanged += textB5_TextChanged;
            this.textB5.Leave += textB5_Leave;
            //
            //checkLEDB5
            //
            this.checkLEDB5.AutoSize = true;
            this.checkLEDB5.Location = new System.Drawing.Point(3, 6);
            this.checkLEDB5.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDB5.Name = "checkLEDB5";
            this.checkLEDB5.Size = new System.Drawing.Size(15, 14);
            this.checkLEDB5.TabIndex = 60;
            this.checkLEDB5.UseVisualStyleBackColor = true;
            this.checkLEDB5.Click += checkLEDB5_Click;
            //
            //shapeContainerB5
            //
            this.shapeContainerB5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerB5.Name = "shapeContainerB5";
            this.shapeContainerB5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_B5, this.LED_2_B5, this.LED_3_B5 });
            this.shapeContainerB5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerB5.TabIndex = 2;
            this.shapeContainerB5.TabStop = false;
            //
            //LED_1_B5
            //
            this.LED_1_B5.BackColor = System.Drawing.Color.Red;
            this.LED_1_B5.FillColor = System.Drawing.Color.Red;
            this.LED_1_B5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_B5.Location = new System.Drawing.Point(21, 25);
            this.LED_1_B5.Name = "LED_1_B5";
            this.LED_1_B5.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_B5
            //
            this.LED_2_B5.BackColor = System.Drawing.Color.Red;
            this.LED_2_B5.FillColor = System.Drawing.Color.Red;
            this.LED_2_B5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_B5.Location = new System.Drawing.Point(33, 25);
            this.LED_2_B5.Name = "LED_2_B5";
            this.LED_2_B5.Size = new System.Drawing.Size(7, 5);
            //
            //LED_3_B5
            //
            this.LED_3_B5.BackColor = System.Drawing.Color.Red;
            this.LED_3_B5.FillColor = System.Drawing.Color.Red;
            this.LED_3_B5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_B5.Location = new System.Drawing.Point(45, 25);
            this.LED_3_B5.Name = "LED_3_B5";
            this.LED_3_B5.Size = new System.Drawing.Size(7, 5);
            this.LED_3_B5.Visible = false;
            //
            //panelCH5
            //
            this.panelCH5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCH5.Controls.Add(this.textOffset5);
            this.panelCH5.Controls.Add(this.textHighData5);
            this.panelCH5.Controls.Add(this.textLowData5);
            this.panelCH5.Controls.Add(this.comboBoxGain5);
            this.panelCH5.Controls.Add(this.checkBoxCH5);
            this.panelCH5.Location = new System.Drawing.Point(310, 366);
            this.panelCH5.Name = "panelCH5";
            this.panelCH5.Size = new System.Drawing.Size(66, 137);
            this.panelCH5.TabIndex = 153;
            //
            //textOffset5
            //
            this.textOffset5.BackColor = System.Drawing.SystemColors.Window;
            this.textOffset5.Location = new System.Drawing.Point(6, 50);
            this.textOffset5.Margin = new System.Windows.Forms.Padding(4);
            this.textOffset5.Name = "textOffset5";
            this.textOffset5.Size = new System.Drawing.Size(51, 22);
            this.textOffset5.TabIndex = 234;
            this.textOffset5.TextChanged += textOffset5_TextChanged;
            this.textOffset5.Leave += textOffset5_Leave;
            //
            //textHighData5
            //
            this.textHighData5.BackColor = System.Drawing.SystemColors.Window;
            this.textHighData5.Location = new System.Drawing.Point(6, 102);
            this.textHighData5.Margin = new System.Windows.Forms.Padding(4);
            this.textHighData5.Name = "textHighData5";
            this.textHighData5.ReadOnly = true;
            this.textHighData5.Size = new System.Drawing.Size(51, 22);
            this.textHighData5.TabIndex = 3;
            this.textHighData5.TabStop = false;
            //
            //textLowData5
            //
            this.textLowData5.BackColor = System.Drawing.SystemColors.Window;
            this.textLowData5.Location = new System.Drawing.Point(6, 78);
            this.textLowData5.Margin = new System.Windows.Forms.Padding(4);
            this.textLowData5.Name = "textLowData5";
            this.textLowData5.ReadOnly = true;
            this.textLowData5.Size = new System.Drawing.Size(51, 22);
            this.textLowData5.TabIndex = 2;
            this.textLowData5.TabStop = false;
            //
            //comboBoxGain5
            //
            this.comboBoxGain5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGain5.FormattingEnabled = true;
            this.comboBoxGain5.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64"});
            this.comboBoxGain5.Location = new System.Drawing.Point(6, 22);
            this.comboBoxGain5.Name = "comboBoxGain5";
            this.comboBoxGain5.Size = new System.Drawing.Size(51, 24);
            this.comboBoxGain5.TabIndex = 36;
            this.comboBoxGain5.SelectedIndexChanged += comboBoxGain5_SelectedIndexChanged;
            //
            //checkBoxCH5
            //
            this.checkBoxCH5.AutoSize = true;
            this.checkBoxCH5.Checked = true;
            this.checkBoxCH5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCH5.Location = new System.Drawing.Point(7, 3);
            this.checkBoxCH5.Name = "checkBoxCH5";
            this.checkBoxCH5.Size = new System.Drawing.Size(53, 20);
            this.checkBoxCH5.TabIndex = 224;
            this.checkBoxCH5.Text = "Ch 5";
            this.checkBoxCH5.UseVisualStyleBackColor = true;
            this.checkBoxCH5.CheckedChanged += checkBoxCH5_CheckedChanged;
            //
            //panelA5
            //
            this.panelA5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelA5.Controls.Add(this.textA5);
            this.panelA5.Controls.Add(this.checkLEDA5);
            this.panelA5.Controls.Add(this.shapeContainerA5);
            this.panelA5.Location = new System.Drawing.Point(310, 89);
            this.panelA5.Margin = new System.Windows.Forms.Padding(4);
            this.panelA5.Name = "panelA5";
            this.panelA5.Size = new System.Drawing.Size(66, 35);
            this.panelA5.TabIndex = 152;
            //
            //textA5
            //
            this.textA5.Location = new System.Drawing.Point(19, 2);
            this.textA5.Margin = new System.Windows.Forms.Padding(4);
            this.textA5.Name = "textA5";
            this.textA5.Size = new System.Drawing.Size(41, 22);
            this.textA5.TabIndex = 37;
            this.textA5.TextChanged += textA5_TextChanged;
            this.textA5.Leave += textA5_Leave;
            //
            //checkLEDA5
            //
            this.checkLEDA5.AutoSize = true;
            this.checkLEDA5.Location = new System.Drawing.Point(3, 6);
            this.checkLEDA5.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDA5.Name = "checkLEDA5";
            this.checkLEDA5.Size = new System.Drawing.Size(15, 14);
            this.checkLEDA5.TabIndex = 36;
            this.checkLEDA5.UseVisualStyleBackColor = true;
            this.checkLEDA5.Click += checkLEDA5_Click;
            //
            //shapeContainerA5
            //
            this.shapeContainerA5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerA5.Name = "shapeContainerA5";
            this.shapeContainerA5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_A5, this.LED_2_A5, this.LED_3_A5 });
            this.shapeContainerA5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerA5.TabIndex = 2;
            this.shapeContainerA5.TabStop = false;
            //
            //LED_1_A5
            //
            this.LED_1_A5.BackColor = System.Drawing.Color.Red;
            this.LED_1_A5.FillColor = System.Drawing.Color.Red;
            this.LED_1_A5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_A5.Location = new System.Drawing.Point(21, 25);
            this.LED_1_A5.Name = "LED_1_A5";
            this.LED_1_A5.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_A5
            //
            this.LED_2_A5.BackColor = System.Drawing.Color.Red;
            this.LED_2_A5.FillColor = System.Drawing.Color.Red;
            this.LED_2_A5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_A5.Location = new System.Drawing.Point(33, 25);
            this.LED_2_A5.Name = "LED_2_A5";
            this.LED_2_A5.Size = new System.Drawing.Size(7, 5);
            //
            //LED_3_A5
            //
            this.LED_3_A5.BackColor = System.Drawing.Color.Red;
            this.LED_3_A5.FillColor = System.Drawing.Color.Red;
            this.LED_3_A5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_A5.Location = new System.Drawing.Point(45, 25);
            this.LED_3_A5.Name = "LED_3_A5";
            this.LED_3_A5.Size = new System.Drawing.Size(7, 5);
            this.LED_3_A5.Visible = false;
            //
            //panelH12
            //
            this.panelH12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelH12.Controls.Add(this.textH12);
            this.panelH12.Controls.Add(this.checkLEDH12);
            this.panelH12.Controls.Add(this.shapeContainerH12);
            this.panelH12.Location = new System.Drawing.Point(765, 327);
            this.panelH12.Margin = new System.Windows.Forms.Padding(4);
            this.panelH12.Name = "panelH12";
            this.panelH12.Size = new System.Drawing.Size(66, 35);
            this.panelH12.TabIndex = 223;
            //
            //textH12
            //
            this.textH12.Location = new System.Drawing.Point(19, 2);
            this.textH12.Margin = new System.Windows.Forms.Padding(4);
            this.textH12.Name = "textH12";
            this.textH12.Size = new System.Drawing.Size(41, 22);
            this.textH12.TabIndex = 219;
            this.textH12.TextChanged += textH12_TextChanged;
            this.textH12.Leave += textH12_Leave;
            //
            //checkLEDH12
            //
            this.checkLEDH12.AutoSize = true;
            this.checkLEDH12.Location = new System.Drawing.Point(3, 6);
            this.checkLEDH12.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDH12.Name = "checkLEDH12";
            this.checkLEDH12.Size = new System.Drawing.Size(15, 14);
            this.checkLEDH12.TabIndex = 218;
            this.checkLEDH12.UseVisualStyleBackColor = true;
            this.checkLEDH12.Click += checkLEDH12_Click;
            //
            //shapeContainerH12
            //
            this.shapeContainerH12.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerH12.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerH12.Name = "shapeContainerH12";
            this.shapeContainerH12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_H12, this.LED_2_H12 });
            this.shapeContainerH12.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerH12.TabIndex = 2;
            this.shapeContainerH12.TabStop = false;
            //
            //LED_1_H12
            //
            this.LED_1_H12.BackColor = System.Drawing.Color.Red;
            this.LED_1_H12.FillColor = System.Drawing.Color.Red;
            this.LED_1_H12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_H12.Location = new System.Drawing.Point(21, 25);
            this.LED_1_H12.Name = "LED_1_H12";
            this.LED_1_H12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_H12
            //
            this.LED_2_H12.BackColor = System.Drawing.Color.Red;
            this.LED_2_H12.FillColor = System.Drawing.Color.Red;
            this.LED_2_H12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_H12.Location = new System.Drawing.Point(33, 25);
            this.LED_2_H12.Name = "LED_2_H12";
            this.LED_2_H12.Size = new System.Drawing.Size(7, 5);
            //
            //panelG12
            //
            this.panelG12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelG12.Controls.Add(this.textG12);
            this.panelG12.Controls.Add(this.checkLEDG12);
            this.panelG12.Controls.Add(this.shapeContainerG12);
            this.panelG12.Location = new System.Drawing.Point(765, 293);
            this.panelG12.Margin = new System.Windows.Forms.Padding(4);
            this.panelG12.Name = "panelG12";
            this.panelG12.Size = new System.Drawing.Size(66, 35);
            this.panelG12.TabIndex = 222;
            //
            //textG12
            //
            this.textG12.Location = new System.Drawing.Point(19, 2);
            this.textG12.Margin = new System.Windows.Forms.Padding(4);
            this.textG12.Name = "textG12";
            this.textG12.Size = new System.Drawing.Size(41, 22);
            this.textG12.TabIndex = 195;
            this.textG12.TextChanged += textG12_TextChanged;
            this.textG12.Leave += textG12_Leave;
            //
            //checkLEDG12
            //
            this.checkLEDG12.AutoSize = true;
            this.checkLEDG12.Location = new System.Drawing.Point(3, 6);
            this.checkLEDG12.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDG12.Name = "checkLEDG12";
            this.checkLEDG12.Size = new System.Drawing.Size(15, 14);
            this.checkLEDG12.TabIndex = 194;
            this.checkLEDG12.UseVisualStyleBackColor = true;
            this.checkLEDG12.Click += checkLEDG12_Click;
            //
            //shapeContainerG12
            //
            this.shapeContainerG12.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerG12.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerG12.Name = "shapeContainerG12";
            this.shapeContainerG12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_G12, this.LED_2_G12 });
            this.shapeContainerG12.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerG12.TabIndex = 2;
            this.shapeContainerG12.TabStop = false;
            //
            //LED_1_G12
            //
            this.LED_1_G12.BackColor = System.Drawing.Color.Red;
            this.LED_1_G12.FillColor = System.Drawing.Color.Red;
            this.LED_1_G12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_G12.Location = new System.Drawing.Point(21, 25);
            this.LED_1_G12.Name = "LED_1_G12";
            this.LED_1_G12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_G12
            //
            this.LED_2_G12.BackColor = System.Drawing.Color.Red;
            this.LED_2_G12.FillColor = System.Drawing.Color.Red;
            this.LED_2_G12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_G12.Location = new System.Drawing.Point(33, 25);
            this.LED_2_G12.Name = "LED_2_G12";
            this.LED_2_G12.Size = new System.Drawing.Size(7, 5);
            //
            //panelF12
            //
            this.panelF12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF12.Controls.Add(this.textF12);
            this.panelF12.Controls.Add(this.checkLEDF12);
            this.panelF12.Controls.Add(this.shapeContainerF12);
            this.panelF12.Location = new System.Drawing.Point(765, 259);
            this.panelF12.Margin = new System.Windows.Forms.Padding(4);
            this.panelF12.Name = "panelF12";
            this.panelF12.Size = new System.Drawing.Size(66, 35);
            this.panelF12.TabIndex = 221;
            //
            //textF12
            //
            this.textF12.Location = new System.Drawing.Point(19, 2);
            this.textF12.Margin = new System.Windows.Forms.Padding(4);
            this.textF12.Name = "textF12";
            this.textF12.Size = new System.Drawing.Size(41, 22);
            this.textF12.TabIndex = 171;
            this.textF12.TextChanged += textF12_TextChanged;
            this.textF12.Leave += textF12_Leave;
            //
            //checkLEDF12
            //
            this.checkLEDF12.AutoSize = true;
            this.checkLEDF12.Location = new System.Drawing.Point(3, 6);
            this.checkLEDF12.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDF12.Name = "checkLEDF12";
            this.checkLEDF12.Size = new System.Drawing.Size(15, 14);
            this.checkLEDF12.TabIndex = 170;
            this.checkLEDF12.UseVisualStyleBackColor = true;
            this.checkLEDF12.Click += checkLEDF12_Click;
            //
            //shapeContainerF12
            //
            this.shapeContainerF12.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerF12.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerF12.Name = "shapeContainerF12";
            this.shapeContainerF12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_F12, this.LED_2_F12 });
            this.shapeContainerF12.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerF12.TabIndex = 2;
            this.shapeContainerF12.TabStop = false;
            //
            //LED_1_F12
            //
            this.LED_1_F12.BackColor = System.Drawing.Color.Red;
            this.LED_1_F12.FillColor = System.Drawing.Color.Red;
            this.LED_1_F12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_F12.Location = new System.Drawing.Point(21, 25);
            this.LED_1_F12.Name = "LED_1_F12";
            this.LED_1_F12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_F12
            //
            this.LED_2_F12.BackColor = System.Drawing.Color.Red;
            this.LED_2_F12.FillColor = System.Drawing.Color.Red;
            this.LED_2_F12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_F12.Location = new System.Drawing.Point(33, 25);
            this.LED_2_F12.Name = "LED_2_F12";
            this.LED_2_F12.Size = new System.Drawing.Size(7, 5);
            //
            //panelE12
            //
            this.panelE12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE12.Controls.Add(this.textE12);
            this.panelE12.Controls.Add(this.checkLEDE12);
            this.panelE12.Controls.Add(this.shapeContainerE12);
            this.panelE12.Location = new System.Drawing.Point(765, 225);
            this.panelE12.Margin = new System.Windows.Forms.Padding(4);
            this.panelE12.Name = "panelE12";
            this.panelE12.Size = new System.Drawing.Size(66, 35);
            this.panelE12.TabIndex = 220;
            //
            //textE12
            //
            this.textE12.Location = new System.Drawing.Point(19, 2);
            this.textE12.Margin = new System.Windows.Forms.Padding(4);
            this.textE12.Name = "textE12";
            this.textE12.Size = new System.Drawing.Size(41, 22);
            this.textE12.TabIndex = 1437;
            this.textE12.TextChanged += textE12_TextChanged;
            this.textE12.Leave += textE12_Leave;
            //
            //checkLEDE12
            //
            this.checkLEDE12.AutoSize = true;
            this.checkLEDE12.Location = new System.Drawing.Point(3, 6);
            this.checkLEDE12.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDE12.Name = "checkLEDE12";
            this.checkLEDE12.Size = new System.Drawing.Size(15, 14);
            this.checkLEDE12.TabIndex = 46;
            this.checkLEDE12.UseVisualStyleBackColor = true;
            this.checkLEDE12.Click += checkLEDE12_Click;
            //
            //shapeContainerE12
            //
            this.shapeContainerE12.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerE12.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerE12.Name = "shapeContainerE12";
            this.shapeContainerE12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_E12, this.LED_2_E12 });
            this.shapeContainerE12.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerE12.TabIndex = 1438;
            this.shapeContainerE12.TabStop = false;
            //
            //LED_1_E12
            //
            this.LED_1_E12.BackColor = System.Drawing.Color.Red;
            this.LED_1_E12.FillColor = System.Drawing.Color.Red;
            this.LED_1_E12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_E12.Location = new System.Drawing.Point(21, 25);
            this.LED_1_E12.Name = "LED_1_E12";
            this.LED_1_E12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_E12
            //
            this.LED_2_E12.BackColor = System.Drawing.Color.Red;
            this.LED_2_E12.FillColor = System.Drawing.Color.Red;
            this.LED_2_E12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_E12.Location = new System.Drawing.Point(33, 25);
            this.LED_2_E12.Name = "LED_2_E12";
            this.LED_2_E12.Size = new System.Drawing.Size(7, 5);
            //
            //shapeContainerD12
            //
            this.shapeContainerD12.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerD12.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerD12.Name = "shapeContainerD12";
            this.shapeContainerD12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_D12, this.LED_2_D12 });
            this.shapeContainerD12.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerD12.TabIndex = 2;
            this.shapeContainerD12.TabStop = false;
            //
            //LED_1_D12
            //
            this.LED_1_D12.BackColor = System.Drawing.Color.Red;
            this.LED_1_D12.FillColor = System.Drawing.Color.Red;
            this.LED_1_D12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_D12.Location = new System.Drawing.Point(21, 25);
            this.LED_1_D12.Name = "LED_1_D12";
            this.LED_1_D12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_D12
            //
            this.LED_2_D12.BackColor = System.Drawing.Color.Red;
            this.LED_2_D12.FillColor = System.Drawing.Color.Red;
            this.LED_2_D12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_D12.Location = new System.Drawing.Point(33, 25);
            this.LED_2_D12.Name = "LED_2_D12";
            this.LED_2_D12.Size = new System.Drawing.Size(7, 5);
            //
            //panelD12
            //
            this.panelD12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelD12.Controls.Add(this.textD12);
            this.panelD12.Controls.Add(this.checkLEDD12);
            this.panelD12.Controls.Add(this.shapeContainerD12);
            this.panelD12.Location = new System.Drawing.Point(765, 191);
            this.panelD12.Margin = new System.Windows.Forms.Padding(4);
            this.panelD12.Name = "panelD12";
            this.panelD12.Size = new System.Drawing.Size(66, 35);
            this.panelD12.TabIndex = 219;
            //
            //textD12
            //
            this.textD12.Location = new System.Drawing.Point(19, 2);
            this.textD12.Margin = new System.Windows.Forms.Padding(4);
            this.textD12.Name = "textD12";
            this.textD12.Size = new System.Drawing.Size(41, 22);
            this.textD12.TabIndex = 123;
            this.textD12.TextChanged += textD12_TextChanged;
            this.textD12.Leave += textD12_Leave;
            //
            //checkLEDD12
            //
            this.checkLEDD12.AutoSize = true;
            this.checkLEDD12.Location = new System.Drawing.Point(3, 6);
            this.checkLEDD12.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDD12.Name = "checkLEDD12";
            this.checkLEDD12.Size = new System.Drawing.Size(15, 14);
            this.checkLEDD12.TabIndex = 122;
            this.checkLEDD12.UseVisualStyleBackColor = true;
            this.checkLEDD12.Click += checkLEDD12_Click;
            //
            //panelC12
            //
            this.panelC12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelC12.Controls.Add(this.textC12);
            this.panelC12.Controls.Add(this.checkLEDC12);
            this.panelC12.Controls.Add(this.shapeContainerC12);
            this.panelC12.Location = new System.Drawing.Point(765, 157);
            this.panelC12.Margin = new System.Windows.Forms.Padding(4);
            this.panelC12.Name = "panelC12";
            this.panelC12.Size = new System.Drawing.Size(66, 35);
            this.panelC12.TabIndex = 218;
            //
            //textC12
            //
            this.textC12.Location = new System.Drawing.Point(19, 2);
            this.textC12.Margin = new System.Windows.Forms.Padding(4);
            this.textC12.Name = "textC12";
            this.textC12.Size = new System.Drawing.Size(41, 22);
            this.textC12.TabIndex = 99;
            this.textC12.TextChanged += textC12_TextChanged;
            this.textC12.Leave += textC12_Leave;
            //
            //checkLEDC12
            //
            this.checkLEDC12.AutoSize = true;
            this.checkLEDC12.Location = new System.Drawing.Point(3, 6);
            this.checkLEDC12.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDC12.Name = "checkLEDC12";
            this.checkLEDC12.Size = new System.Drawing.Size(15, 14);
            this.checkLEDC12.TabIndex = 98;
            this.checkLEDC12.UseVisualStyleBackColor = true;
            this.checkLEDC12.Click += checkLEDC12_Click;
            //
            //shapeContainerC12
            //
            this.shapeContainerC12.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerC12.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerC12.Name = "shapeContainerC12";
            this.shapeContainerC12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_C12, this.LED_2_C12 });
            this.shapeContainerC12.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerC12.TabIndex = 2;
            this.shapeContainerC12.TabStop = false;
            //
            //LED_1_C12
            //
            this.LED_1_C12.BackColor = System.Drawing.Color.Red;
            this.LED_1_C12.FillColor = System.Drawing.Color.Red;
            this.LED_1_C12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_C12.Location = new System.Drawing.Point(21, 25);
            this.LED_1_C12.Name = "LED_1_C12";
            this.LED_1_C12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_C12
            //
            this.LED_2_C12.BackColor = System.Drawing.Color.Red;
            this.LED_2_C12.FillColor = System.Drawing.Color.Red;
            this.LED_2_C12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_C12.Location = new System.Drawing.Point(33, 25);
            this.LED_2_C12.Name = "LED_2_C12";
            this.LED_2_C12.Size = new System.Drawing.Size(7, 5);
            //
            //panelB12
            //
            this.panelB12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelB12.Controls.Add(this.textB12);
            this.panelB12.Controls.Add(this.checkLEDB12);
            this.panelB12.Controls.Add(this.shapeContainerB12);
            this.panelB12.Location = new System.Drawing.Point(765, 123);
            this.panelB12.Margin = new System.Windows.Forms.Padding(4);
            this.panelB12.Name = "panelB12";
            this.panelB12.Size = new System.Drawing.Size(66, 35);
            this.panelB12.TabIndex = 217;
            //
            //textB12
            //
            this.textB12.Location = new System.Drawing.Point(19, 2);
            this.textB12.Margin = new System.Windows.Forms.Padding(4);
            this.textB12.Name = "textB12";
            this.textB12.Size = new System.Drawing.Size(41, 22);
            this.textB12.TabIndex = 75;
            this.textB12.TextChanged += textB12_TextChanged;
            this.textB12.Leave += textB12_Leave;
            //
            //checkLEDB12
            //
            this.checkLEDB12.AutoSize = true;
            this.checkLEDB12.Location = new System.Drawing.Point(3, 6);
            this.checkLEDB12.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDB12.Name = "checkLEDB12";
            this.checkLEDB12.Size = new System.Drawing.Size(15, 14);
            this.checkLEDB12.TabIndex = 74;
            this.checkLEDB12.UseVisualStyleBackColor = true;
            this.checkLEDB12.Click += checkLEDB12_Click;
            //
            //shapeContainerB12
            //
            this.shapeContainerB12.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB12.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerB12.Name = "shapeContainerB12";
            this.shapeContainerB12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_B12, this.LED_2_B12 });
            this.shapeContainerB12.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerB12.TabIndex = 2;
            this.shapeContainerB12.TabStop = false;
            //
            //LED_1_B12
            //
            this.LED_1_B12.BackColor = System.Drawing.Color.Red;
            this.LED_1_B12.FillColor = System.Drawing.Color.Red;
            this.LED_1_B12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_B12.Location = new System.Drawing.Point(21, 25);
            this.LED_1_B12.Name = "LED_1_B12";
            this.LED_1_B12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_B12
            //
            this.LED_2_B12.BackColor = System.Drawing.Color.Red;
            this.LED_2_B12.FillColor = System.Drawing.Color.Red;
            this.LED_2_B12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_B12.Location = new System.Drawing.Point(33, 25);
            this.LED_2_B12.Name = "LED_2_B12";
            this.LED_2_B12.Size = new System.Drawing.Size(7, 5);
            //
            //panelCH12
            //
            this.panelCH12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelCH12.Controls.Add(this.textOffset12);
            this.panelCH12.Controls.Add(this.textHighData12);
            this.panelCH12.Controls.Add(this.textLowData12);
            this.panelCH12.Controls.Add(this.comboBoxGain12);
            this.panelCH12.Controls.Add(this.checkBoxCH12);
            this.panelCH12.Location = new System.Drawing.Point(765, 366);
            this.panelCH12.Name = "panelCH12";
            this.panelCH12.Size = new System.Drawing.Size(66, 137);
            this.panelCH12.TabIndex = 216;
            //
            //textOffset12
            //
            this.textOffset12.BackColor = System.Drawing.SystemColors.Window;
            this.textOffset12.Location = new System.Drawing.Point(6, 50);
            this.textOffset12.Margin = new System.Windows.Forms.Padding(4);
            this.textOffset12.Name = "textOffset12";
            this.textOffset12.Size = new System.Drawing.Size(51, 22);
            this.textOffset12.TabIndex = 244;
            this.textOffset12.TextChanged += textOffset12_TextChanged;
            this.textOffset12.Leave += textOffset12_Leave;
            //
            //textHighData12
            //
            this.textHighData12.BackColor = System.Drawing.SystemColors.Window;
            this.textHighData12.Location = new System.Drawing.Point(6, 102);
            this.textHighData12.Margin = new System.Windows.Forms.Padding(4);
            this.textHighData12.Name = "textHighData12";
            this.textHighData12.ReadOnly = true;
            this.textHighData12.Size = new System.Drawing.Size(51, 22);
            this.textHighData12.TabIndex = 3;
            this.textHighData12.TabStop = false;
            //
            //textLowData12
            //
            this.textLowData12.BackColor = System.Drawing.SystemColors.Window;
            this.textLowData12.Location = new System.Drawing.Point(6, 78);
            this.textLowData12.Margin = new System.Windows.Forms.Padding(4);
            this.textLowData12.Name = "textLowData12";
            this.textLowData12.ReadOnly = true;
            this.textLowData12.Size = new System.Drawing.Size(51, 22);
            this.textLowData12.TabIndex = 2;
            this.textLowData12.TabStop = false;
            //
            //comboBoxGain12
            //
            this.comboBoxGain12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGain12.FormattingEnabled = true;
            this.comboBoxGain12.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64"});
            this.comboBoxGain12.Location = new System.Drawing.Point(6, 22);
            this.comboBoxGain12.Name = "comboBoxGain12";
            this.comboBoxGain12.Size = new System.Drawing.Size(51, 24);
            this.comboBoxGain12.TabIndex = 243;
            this.comboBoxGain12.SelectedIndexChanged += comboBoxGain12_SelectedIndexChanged;
            //
            //checkBoxCH12
            //
            this.checkBoxCH12.AutoSize = true;
            this.checkBoxCH12.Checked = true;
            this.checkBoxCH12.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCH12.Location = new System.Drawing.Point(7, 3);
            this.checkBoxCH12.Name = "checkBoxCH12";
            this.checkBoxCH12.Size = new System.Drawing.Size(60, 20);
            this.checkBoxCH12.TabIndex = 231;
            this.checkBoxCH12.Text = "Ch 12";
            this.checkBoxCH12.UseVisualStyleBackColor = true;
            this.checkBoxCH12.CheckedChanged += checkBoxCH12_CheckedChanged;
            //
            //panelA12
            //
            this.panelA12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelA12.Controls.Add(this.textA12);
            this.panelA12.Controls.Add(this.checkLEDA12);
            this.panelA12.Controls.Add(this.shapeContainerA12);
            this.panelA12.Location = new System.Drawing.Point(765, 89);
            this.panelA12.Margin = new System.Windows.Forms.Padding(4);
            this.panelA12.Name = "panelA12";
            this.panelA12.Size = new System.Drawing.Size(66, 35);
            this.panelA12.TabIndex = 215;
            //
            //textA12
            //
            this.textA12.Location = new System.Drawing.Point(19, 2);
            this.textA12.Margin = new System.Windows.Forms.Padding(4);
            this.textA12.Name = "textA12";
            this.textA12.Size = new System.Drawing.Size(41, 22);
            this.textA12.TabIndex = 51;
            this.textA12.TextChanged += textA12_TextChanged;
            this.textA12.Leave += textA12_Leave;
            //
            //checkLEDA12
            //
            this.checkLEDA12.AutoSize = true;
            this.checkLEDA12.Location = new System.Drawing.Point(3, 6);
            this.checkLEDA12.Margin = new System.Windows.Forms.Padding(4);
            this.checkLEDA12.Name = "checkLEDA12";
            this.checkLEDA12.Size = new System.Drawing.Size(15, 14);
            this.checkLEDA12.TabIndex = 50;
            this.checkLEDA12.UseVisualStyleBackColor = true;
            this.checkLEDA12.Click += checkLEDA12_Click;
            //
            //shapeContainerA12
            //
            this.shapeContainerA12.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA12.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerA12.Name = "shapeContainerA12";
            this.shapeContainerA12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_A12, this.LED_2_A12 });
            this.shapeContainerA12.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerA12.TabIndex = 2;
            this.shapeContainerA12.TabStop = false;
            //
            //LED_1_A12
            //
            this.LED_1_A12.BackColor = System.Drawing.Color.Red;
        }
        #endregion
    }
}
