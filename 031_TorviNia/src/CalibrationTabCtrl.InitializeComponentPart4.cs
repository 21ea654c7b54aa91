namespace TorviNia
{
    public partial class CalibrationTabCtrl
    {
        private void InitializeComponentPart4()
        {
            this.textA8.Margin = new System.Windows.Forms.Padding(4);
            this.textA8.Name = "textA8";
            this.textA8.ReadOnly = true;
            this.textA8.Size = new System.Drawing.Size(56, 22);
            this.textA8.TabIndex = 43;
            this.textA8.TabStop = false;
            this.textA8.TextChanged += new System.EventHandler(this.textA8_TextChanged);
            this.textA8.Leave += new System.EventHandler(this.textA8_Leave);
            // 
            // shapeContainerA8
            // 
            this.shapeContainerA8.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA8.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerA8.Name = "shapeContainerA8";
            this.shapeContainerA8.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_A8,
            this.LED_2_A8});
            this.shapeContainerA8.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerA8.TabIndex = 2;
            this.shapeContainerA8.TabStop = false;
            // 
            // LED_1_A8
            // 
            this.LED_1_A8.BackColor = System.Drawing.Color.Red;
            this.LED_1_A8.FillColor = System.Drawing.Color.Red;
            this.LED_1_A8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_A8.Location = new System.Drawing.Point(5, 25);
            this.LED_1_A8.Name = "LED_1_A8";
            this.LED_1_A8.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_A8
            // 
            this.LED_2_A8.BackColor = System.Drawing.Color.Red;
            this.LED_2_A8.FillColor = System.Drawing.Color.Red;
            this.LED_2_A8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_A8.Location = new System.Drawing.Point(17, 25);
            this.LED_2_A8.Name = "LED_2_A8";
            this.LED_2_A8.Size = new System.Drawing.Size(7, 5);
            // 
            // panelH7
            // 
            this.panelH7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelH7.Controls.Add(this.textH7);
            this.panelH7.Controls.Add(this.shapeContainerH7);
            this.panelH7.Location = new System.Drawing.Point(429, 286);
            this.panelH7.Margin = new System.Windows.Forms.Padding(4);
            this.panelH7.Name = "panelH7";
            this.panelH7.Size = new System.Drawing.Size(66, 35);
            this.panelH7.TabIndex = 299;
            // 
            // textH7
            // 
            this.textH7.BackColor = System.Drawing.SystemColors.Window;
            this.textH7.Location = new System.Drawing.Point(4, 2);
            this.textH7.Margin = new System.Windows.Forms.Padding(4);
            this.textH7.Name = "textH7";
            this.textH7.ReadOnly = true;
            this.textH7.Size = new System.Drawing.Size(56, 22);
            this.textH7.TabIndex = 209;
            this.textH7.TabStop = false;
            this.textH7.TextChanged += new System.EventHandler(this.textH7_TextChanged);
            this.textH7.Leave += new System.EventHandler(this.textH7_Leave);
            // 
            // shapeContainerH7
            // 
            this.shapeContainerH7.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerH7.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerH7.Name = "shapeContainerH7";
            this.shapeContainerH7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_H7,
            this.LED_2_H7});
            this.shapeContainerH7.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerH7.TabIndex = 2;
            this.shapeContainerH7.TabStop = false;
            // 
            // LED_1_H7
            // 
            this.LED_1_H7.BackColor = System.Drawing.Color.Red;
            this.LED_1_H7.FillColor = System.Drawing.Color.Red;
            this.LED_1_H7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_H7.Location = new System.Drawing.Point(5, 25);
            this.LED_1_H7.Name = "LED_1_H7";
            this.LED_1_H7.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_H7
            // 
            this.LED_2_H7.BackColor = System.Drawing.Color.Red;
            this.LED_2_H7.FillColor = System.Drawing.Color.Red;
            this.LED_2_H7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_H7.Location = new System.Drawing.Point(17, 25);
            this.LED_2_H7.Name = "LED_2_H7";
            this.LED_2_H7.Size = new System.Drawing.Size(7, 5);
            // 
            // panelG7
            // 
            this.panelG7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelG7.Controls.Add(this.textG7);
            this.panelG7.Controls.Add(this.shapeContainerG7);
            this.panelG7.Location = new System.Drawing.Point(429, 252);
            this.panelG7.Margin = new System.Windows.Forms.Padding(4);
            this.panelG7.Name = "panelG7";
            this.panelG7.Size = new System.Drawing.Size(66, 35);
            this.panelG7.TabIndex = 298;
            // 
            // textG7
            // 
            this.textG7.BackColor = System.Drawing.SystemColors.Window;
            this.textG7.Location = new System.Drawing.Point(4, 2);
            this.textG7.Margin = new System.Windows.Forms.Padding(4);
            this.textG7.Name = "textG7";
            this.textG7.ReadOnly = true;
            this.textG7.Size = new System.Drawing.Size(56, 22);
            this.textG7.TabIndex = 185;
            this.textG7.TabStop = false;
            this.textG7.TextChanged += new System.EventHandler(this.textG7_TextChanged);
            this.textG7.Leave += new System.EventHandler(this.textG7_Leave);
            // 
            // shapeContainerG7
            // 
            this.shapeContainerG7.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerG7.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerG7.Name = "shapeContainerG7";
            this.shapeContainerG7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_G7,
            this.LED_2_G7});
            this.shapeContainerG7.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerG7.TabIndex = 2;
            this.shapeContainerG7.TabStop = false;
            // 
            // LED_1_G7
            // 
            this.LED_1_G7.BackColor = System.Drawing.Color.Red;
            this.LED_1_G7.FillColor = System.Drawing.Color.Red;
            this.LED_1_G7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_G7.Location = new System.Drawing.Point(5, 25);
            this.LED_1_G7.Name = "LED_1_G7";
            this.LED_1_G7.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_G7
            // 
            this.LED_2_G7.BackColor = System.Drawing.Color.Red;
            this.LED_2_G7.FillColor = System.Drawing.Color.Red;
            this.LED_2_G7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_G7.Location = new System.Drawing.Point(17, 25);
            this.LED_2_G7.Name = "LED_2_G7";
            this.LED_2_G7.Size = new System.Drawing.Size(7, 5);
            // 
            // panelF7
            // 
            this.panelF7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF7.Controls.Add(this.textF7);
            this.panelF7.Controls.Add(this.shapeContainerF7);
            this.panelF7.Location = new System.Drawing.Point(429, 218);
            this.panelF7.Margin = new System.Windows.Forms.Padding(4);
            this.panelF7.Name = "panelF7";
            this.panelF7.Size = new System.Drawing.Size(66, 35);
            this.panelF7.TabIndex = 297;
            // 
            // textF7
            // 
            this.textF7.BackColor = System.Drawing.SystemColors.Window;
            this.textF7.Location = new System.Drawing.Point(4, 2);
            this.textF7.Margin = new System.Windows.Forms.Padding(4);
            this.textF7.Name = "textF7";
            this.textF7.ReadOnly = true;
            this.textF7.Size = new System.Drawing.Size(56, 22);
            this.textF7.TabIndex = 161;
            this.textF7.TabStop = false;
            this.textF7.TextChanged += new System.EventHandler(this.textF7_TextChanged);
            this.textF7.Leave += new System.EventHandler(this.textF7_Leave);
            // 
            // shapeContainerF7
            // 
            this.shapeContainerF7.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerF7.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerF7.Name = "shapeContainerF7";
            this.shapeContainerF7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_F7,
            this.LED_2_F7});
            this.shapeContainerF7.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerF7.TabIndex = 2;
            this.shapeContainerF7.TabStop = false;
            // 
            // LED_1_F7
            // 
            this.LED_1_F7.BackColor = System.Drawing.Color.Red;
            this.LED_1_F7.FillColor = System.Drawing.Color.Red;
            this.LED_1_F7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_F7.Location = new System.Drawing.Point(5, 25);
            this.LED_1_F7.Name = "LED_1_F7";
            this.LED_1_F7.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_F7
            // 
            this.LED_2_F7.BackColor = System.Drawing.Color.Red;
            this.LED_2_F7.FillColor = System.Drawing.Color.Red;
            this.LED_2_F7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_F7.Location = new System.Drawing.Point(17, 25);
            this.LED_2_F7.Name = "LED_2_F7";
            this.LED_2_F7.Size = new System.Drawing.Size(7, 5);
            // 
            // panelE7
            // 
            this.panelE7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE7.Controls.Add(this.textE7);
            this.panelE7.Controls.Add(this.shapeContainerE7);
            this.panelE7.Location = new System.Drawing.Point(429, 184);
            this.panelE7.Margin = new System.Windows.Forms.Padding(4);
            this.panelE7.Name = "panelE7";
            this.panelE7.Size = new System.Drawing.Size(66, 35);
            this.panelE7.TabIndex = 296;
            // 
            // textE7
            // 
            this.textE7.BackColor = System.Drawing.SystemColors.Window;
            this.textE7.Location = new System.Drawing.Point(4, 2);
            this.textE7.Margin = new System.Windows.Forms.Padding(4);
            this.textE7.Name = "textE7";
            this.textE7.ReadOnly = true;
            this.textE7.Size = new System.Drawing.Size(56, 22);
            this.textE7.TabIndex = 137;
            this.textE7.TabStop = false;
            this.textE7.TextChanged += new System.EventHandler(this.textE7_TextChanged);
            this.textE7.Leave += new System.EventHandler(this.textE7_Leave);
            // 
            // shapeContainerE7
            // 
            this.shapeContainerE7.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerE7.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerE7.Name = "shapeContainerE7";
            this.shapeContainerE7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_E7,
            this.LED_2_E7});
            this.shapeContainerE7.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerE7.TabIndex = 2;
            this.shapeContainerE7.TabStop = false;
            // 
            // LED_1_E7
            // 
            this.LED_1_E7.BackColor = System.Drawing.Color.Red;
            this.LED_1_E7.FillColor = System.Drawing.Color.Red;
            this.LED_1_E7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_E7.Location = new System.Drawing.Point(5, 25);
            this.LED_1_E7.Name = "LED_1_E7";
            this.LED_1_E7.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_E7
            // 
            this.LED_2_E7.BackColor = System.Drawing.Color.Red;
            this.LED_2_E7.FillColor = System.Drawing.Color.Red;
            this.LED_2_E7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_E7.Location = new System.Drawing.Point(17, 25);
            this.LED_2_E7.Name = "LED_2_E7";
            this.LED_2_E7.Size = new System.Drawing.Size(7, 5);
            // 
            // panelD7
            // 
            this.panelD7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelD7.Controls.Add(this.textD7);
            this.panelD7.Controls.Add(this.shapeContainerD7);
            this.panelD7.Location = new System.Drawing.Point(429, 150);
            this.panelD7.Margin = new System.Windows.Forms.Padding(4);
            this.panelD7.Name = "panelD7";
            this.panelD7.Size = new System.Drawing.Size(66, 35);
            this.panelD7.TabIndex = 295;
            // 
            // textD7
            // 
            this.textD7.BackColor = System.Drawing.SystemColors.Window;
            this.textD7.Location = new System.Drawing.Point(4, 2);
            this.textD7.Margin = new System.Windows.Forms.Padding(4);
            this.textD7.Name = "textD7";
            this.textD7.ReadOnly = true;
            this.textD7.Size = new System.Drawing.Size(56, 22);
            this.textD7.TabIndex = 113;
            this.textD7.TabStop = false;
            this.textD7.TextChanged += new System.EventHandler(this.textD7_TextChanged);
            this.textD7.Leave += new System.EventHandler(this.textD7_Leave);
            // 
            // shapeContainerD7
            // 
            this.shapeContainerD7.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerD7.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerD7.Name = "shapeContainerD7";
            this.shapeContainerD7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_D7,
            this.LED_2_D7});
            this.shapeContainerD7.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerD7.TabIndex = 2;
            this.shapeContainerD7.TabStop = false;
            // 
            // LED_1_D7
            // 
            this.LED_1_D7.BackColor = System.Drawing.Color.Red;
            this.LED_1_D7.FillColor = System.Drawing.Color.Red;
            this.LED_1_D7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_D7.Location = new System.Drawing.Point(5, 25);
            this.LED_1_D7.Name = "LED_1_D7";
            this.LED_1_D7.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_D7
            // 
            this.LED_2_D7.BackColor = System.Drawing.Color.Red;
            this.LED_2_D7.FillColor = System.Drawing.Color.Red;
            this.LED_2_D7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_D7.Location = new System.Drawing.Point(17, 25);
            this.LED_2_D7.Name = "LED_2_D7";
            this.LED_2_D7.Size = new System.Drawing.Size(7, 5);
            // 
            // panelC7
            // 
            this.panelC7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelC7.Controls.Add(this.textC7);
            this.panelC7.Controls.Add(this.shapeContainerC7);
            this.panelC7.Location = new System.Drawing.Point(429, 116);
            this.panelC7.Margin = new System.Windows.Forms.Padding(4);
            this.panelC7.Name = "panelC7";
            this.panelC7.Size = new System.Drawing.Size(66, 35);
            this.panelC7.TabIndex = 294;
            // 
            // textC7
            // 
            this.textC7.BackColor = System.Drawing.SystemColors.Window;
            this.textC7.Location = new System.Drawing.Point(4, 2);
            this.textC7.Margin = new System.Windows.Forms.Padding(4);
            this.textC7.Name = "textC7";
            this.textC7.ReadOnly = true;
            this.textC7.Size = new System.Drawing.Size(56, 22);
            this.textC7.TabIndex = 89;
            this.textC7.TabStop = false;
            this.textC7.TextChanged += new System.EventHandler(this.textC7_TextChanged);
            this.textC7.Leave += new System.EventHandler(this.textC7_Leave);
            // 
            // shapeContainerC7
            // 
            this.shapeContainerC7.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerC7.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerC7.Name = "shapeContainerC7";
            this.shapeContainerC7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_C7,
            this.LED_2_C7});
            this.shapeContainerC7.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerC7.TabIndex = 2;
            this.shapeContainerC7.TabStop = false;
            // 
            // LED_1_C7
            // 
            this.LED_1_C7.BackColor = System.Drawing.Color.Red;
            this.LED_1_C7.FillColor = System.Drawing.Color.Red;
            this.LED_1_C7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_C7.Location = new System.Drawing.Point(5, 25);
            this.LED_1_C7.Name = "LED_1_C7";
            this.LED_1_C7.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_C7
            // 
            this.LED_2_C7.BackColor = System.Drawing.Color.Red;
            this.LED_2_C7.FillColor = System.Drawing.Color.Red;
            this.LED_2_C7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_C7.Location = new System.Drawing.Point(17, 25);
            this.LED_2_C7.Name = "LED_2_C7";
            this.LED_2_C7.Size = new System.Drawing.Size(7, 5);
            // 
            // panelB7
            // 
            this.panelB7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelB7.Controls.Add(this.textB7);
            this.panelB7.Controls.Add(this.shapeContainerB7);
            this.panelB7.Location = new System.Drawing.Point(429, 82);
            this.panelB7.Margin = new System.Windows.Forms.Padding(4);
            this.panelB7.Name = "panelB7";
            this.panelB7.Size = new System.Drawing.Size(66, 35);
            this.panelB7.TabIndex = 293;
            // 
            // textB7
            // 
            this.textB7.BackColor = System.Drawing.SystemColors.Window;
            this.textB7.Location = new System.Drawing.Point(4, 2);
            this.textB7.Margin = new System.Windows.Forms.Padding(4);
            this.textB7.Name = "textB7";
            this.textB7.ReadOnly = true;
            this.textB7.Size = new System.Drawing.Size(56, 22);
            this.textB7.TabIndex = 65;
            this.textB7.TabStop = false;
            this.textB7.TextChanged += new System.EventHandler(this.textB7_TextChanged);
            this.textB7.Leave += new System.EventHandler(this.textB7_Leave);
            // 
            // shapeContainerB7
            // 
            this.shapeContainerB7.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB7.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerB7.Name = "shapeContainerB7";
            this.shapeContainerB7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_B7,
            this.LED_2_B7});
            this.shapeContainerB7.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerB7.TabIndex = 2;
            this.shapeContainerB7.TabStop = false;
            // 
            // LED_1_B7
            // 
            this.LED_1_B7.BackColor = System.Drawing.Color.Red;
            this.LED_1_B7.FillColor = System.Drawing.Color.Red;
            this.LED_1_B7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_B7.Location = new System.Drawing.Point(5, 25);
            this.LED_1_B7.Name = "LED_1_B7";
            this.LED_1_B7.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_B7
            // 
            this.LED_2_B7.BackColor = System.Drawing.Color.Red;
            this.LED_2_B7.FillColor = System.Drawing.Color.Red;
            this.LED_2_B7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_B7.Location = new System.Drawing.Point(17, 25);
            this.LED_2_B7.Name = "LED_2_B7";
            this.LED_2_B7.Size = new System.Drawing.Size(7, 5);
            // 
            // panelA7
            // 
            this.panelA7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelA7.Controls.Add(this.textA7);
            this.panelA7.Controls.Add(this.shapeContainerA7);
            this.panelA7.Location = new System.Drawing.Point(429, 48);
            this.panelA7.Margin = new System.Windows.Forms.Padding(4);
            this.panelA7.Name = "panelA7";
            this.panelA7.Size = new System.Drawing.Size(66, 35);
            this.panelA7.TabIndex = 292;
            // 
            // textA7
            // 
            this.textA7.BackColor = System.Drawing.SystemColors.Window;
            this.textA7.Location = new System.Drawing.Point(4, 2);
            this.textA7.Margin = new System.Windows.Forms.Padding(4);
            this.textA7.Name = "textA7";
            this.textA7.ReadOnly = true;
            this.textA7.Size = new System.Drawing.Size(56, 22);
            this.textA7.TabIndex = 41;
            this.textA7.TabStop = false;
            this.textA7.TextChanged += new System.EventHandler(this.textA7_TextChanged);
            this.textA7.Leave += new System.EventHandler(this.textA7_Leave);
            // 
            // shapeContainerA7
            // 
            this.shapeContainerA7.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA7.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerA7.Name = "shapeContainerA7";
            this.shapeContainerA7.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_A7,
            this.LED_2_A7});
            this.shapeContainerA7.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerA7.TabIndex = 2;
            this.shapeContainerA7.TabStop = false;
            // 
            // LED_1_A7
            // 
            this.LED_1_A7.BackColor = System.Drawing.Color.Red;
            this.LED_1_A7.FillColor = System.Drawing.Color.Red;
            this.LED_1_A7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_A7.Location = new System.Drawing.Point(5, 25);
            this.LED_1_A7.Name = "LED_1_A7";
            this.LED_1_A7.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_A7
            // 
            this.LED_2_A7.BackColor = System.Drawing.Color.Red;
            this.LED_2_A7.FillColor = System.Drawing.Color.Red;
            this.LED_2_A7.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_A7.Location = new System.Drawing.Point(17, 25);
            this.LED_2_A7.Name = "LED_2_A7";
            this.LED_2_A7.Size = new System.Drawing.Size(7, 5);
            // 
            // panelH6
            // 
            this.panelH6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelH6.Controls.Add(this.textH6);
            this.panelH6.Controls.Add(this.shapeContainerH6);
            this.panelH6.Location = new System.Drawing.Point(364, 286);
            this.panelH6.Margin = new System.Windows.Forms.Padding(4);
            this.panelH6.Name = "panelH6";
            this.panelH6.Size = new System.Drawing.Size(66, 35);
            this.panelH6.TabIndex = 291;
            // 
            // textH6
            // 
            this.textH6.BackColor = System.Drawing.SystemColors.Window;
            this.textH6.Location = new System.Drawing.Point(4, 2);
            this.textH6.Margin = new System.Windows.Forms.Padding(4);
            this.textH6.Name = "textH6";
            this.textH6.ReadOnly = true;
            this.textH6.Size = new System.Drawing.Size(56, 22);
            this.textH6.TabIndex = 207;
            this.textH6.TabStop = false;
            this.textH6.TextChanged += new System.EventHandler(this.textH6_TextChanged);
            this.textH6.Leave += new System.EventHandler(this.textH6_Leave);
            // 
            // shapeContainerH6
            // 
            this.shapeContainerH6.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerH6.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerH6.Name = "shapeContainerH6";
            this.shapeContainerH6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_H6,
            this.LED_2_H6});
            this.shapeContainerH6.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerH6.TabIndex = 2;
            this.shapeContainerH6.TabStop = false;
            // 
            // LED_1_H6
            // 
            this.LED_1_H6.BackColor = System.Drawing.Color.Red;
            this.LED_1_H6.FillColor = System.Drawing.Color.Red;
            this.LED_1_H6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_H6.Location = new System.Drawing.Point(5, 25);
            this.LED_1_H6.Name = "LED_1_H6";
            this.LED_1_H6.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_H6
            // 
            this.LED_2_H6.BackColor = System.Drawing.Color.Red;
            this.LED_2_H6.FillColor = System.Drawing.Color.Red;
            this.LED_2_H6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_H6.Location = new System.Drawing.Point(17, 25);
            this.LED_2_H6.Name = "LED_2_H6";
            this.LED_2_H6.Size = new System.Drawing.Size(7, 5);
            // 
            // panelG6
            // 
            this.panelG6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelG6.Controls.Add(this.textG6);
            this.panelG6.Controls.Add(this.shapeContainerG6);
            this.panelG6.Location = new System.Drawing.Point(364, 252);
            this.panelG6.Margin = new System.Windows.Forms.Padding(4);
            this.panelG6.Name = "panelG6";
            this.panelG6.Size = new System.Drawing.Size(66, 35);
            this.panelG6.TabIndex = 290;
            // 
            // textG6
            // 
            this.textG6.BackColor = System.Drawing.SystemColors.Window;
            this.textG6.Location = new System.Drawing.Point(4, 2);
            this.textG6.Margin = new System.Windows.Forms.Padding(4);
            this.textG6.Name = "textG6";
            this.textG6.ReadOnly = true;
            this.textG6.Size = new System.Drawing.Size(56, 22);
            this.textG6.TabIndex = 183;
            this.textG6.TabStop = false;
            this.textG6.TextChanged += new System.EventHandler(this.textG6_TextChanged);
            this.textG6.Leave += new System.EventHandler(this.textG6_Leave);
            // 
            // shapeContainerG6
            // 
            this.shapeContainerG6.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerG6.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerG6.Name = "shapeContainerG6";
            this.shapeContainerG6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_G6,
            this.LED_2_G6});
            this.shapeContainerG6.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerG6.TabIndex = 2;
            this.shapeContainerG6.TabStop = false;
            // 
            // LED_1_G6
            // 
            this.LED_1_G6.BackColor = System.Drawing.Color.Red;
            this.LED_1_G6.FillColor = System.Drawing.Color.Red;
            this.LED_1_G6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_G6.Location = new System.Drawing.Point(5, 25);
            this.LED_1_G6.Name = "LED_1_G6";
            this.LED_1_G6.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_G6
            // 
            this.LED_2_G6.BackColor = System.Drawing.Color.Red;
            this.LED_2_G6.FillColor = System.Drawing.Color.Red;
            this.LED_2_G6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_G6.Location = new System.Drawing.Point(17, 25);
            this.LED_2_G6.Name = "LED_2_G6";
            this.LED_2_G6.Size = new System.Drawing.Size(7, 5);
            // 
            // panelF6
            // 
            this.panelF6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF6.Controls.Add(this.textF6);
            this.panelF6.Controls.Add(this.shapeContainerF6);
            this.panelF6.Location = new System.Drawing.Point(364, 218);
            this.panelF6.Margin = new System.Windows.Forms.Padding(4);
            this.panelF6.Name = "panelF6";
            this.panelF6.Size = new System.Drawing.Size(66, 35);
            this.panelF6.TabIndex = 289;
            // 
            // textF6
            // 
            this.textF6.BackColor = System.Drawing.SystemColors.Window;
            this.textF6.Location = new System.Drawing.Point(4, 2);
            this.textF6.Margin = new System.Windows.Forms.Padding(4);
            this.textF6.Name = "textF6";
            this.textF6.ReadOnly = true;
            this.textF6.Size = new System.Drawing.Size(56, 22);
            this.textF6.TabIndex = 159;
            this.textF6.TabStop = false;
            this.textF6.TextChanged += new System.EventHandler(this.textF6_TextChanged);
            this.textF6.Leave += new System.EventHandler(this.textF6_Leave);
            // 
            // shapeContainerF6
            // 
            this.shapeContainerF6.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerF6.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerF6.Name = "shapeContainerF6";
            this.shapeContainerF6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_F6,
            this.LED_2_F6});
            this.shapeContainerF6.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerF6.TabIndex = 2;
            this.shapeContainerF6.TabStop = false;
            // 
            // LED_1_F6
            // 
            this.LED_1_F6.BackColor = System.Drawing.Color.Red;
            this.LED_1_F6.FillColor = System.Drawing.Color.Red;
            this.LED_1_F6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_F6.Location = new System.Drawing.Point(5, 25);
            this.LED_1_F6.Name = "LED_1_F6";
            this.LED_1_F6.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_F6
            // 
            this.LED_2_F6.BackColor = System.Drawing.Color.Red;
            this.LED_2_F6.FillColor = System.Drawing.Color.Red;
            this.LED_2_F6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_F6.Location = new System.Drawing.Point(17, 25);
            this.LED_2_F6.Name = "LED_2_F6";
            this.LED_2_F6.Size = new System.Drawing.Size(7, 5);
            // 
            // panelE6
            // 
            this.panelE6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE6.Controls.Add(this.textE6);
            this.panelE6.Controls.Add(this.shapeContainerE6);
            this.panelE6.Location = new System.Drawing.Point(364, 184);
            this.panelE6.Margin = new System.Windows.Forms.Padding(4);
            this.panelE6.Name = "panelE6";
            this.panelE6.Size = new System.Drawing.Size(66, 35);
            this.panelE6.TabIndex = 288;
            // 
            // textE6
            // 
            this.textE6.BackColor = System.Drawing.SystemColors.Window;
            this.textE6.Location = new System.Drawing.Point(4, 2);
            this.textE6.Margin = new System.Windows.Forms.Padding(4);
            this.textE6.Name = "textE6";
            this.textE6.ReadOnly = true;
            this.textE6.Size = new System.Drawing.Size(56, 22);
            this.textE6.TabIndex = 135;
            this.textE6.TabStop = false;
            this.textE6.TextChanged += new System.EventHandler(this.textE6_TextChanged);
            this.textE6.Leave += new System.EventHandler(this.textE6_Leave);
            // 
            // shapeContainerE6
            // 
            this.shapeContainerE6.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerE6.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerE6.Name = "shapeContainerE6";
            this.shapeContainerE6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_E6,
            this.LED_2_E6});
            this.shapeContainerE6.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerE6.TabIndex = 2;
            this.shapeContainerE6.TabStop = false;
            // 
            // LED_1_E6
            // 
            this.LED_1_E6.BackColor = System.Drawing.Color.Red;
            this.LED_1_E6.FillColor = System.Drawing.Color.Red;
            this.LED_1_E6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_E6.Location = new System.Drawing.Point(5, 25);
            this.LED_1_E6.Name = "LED_1_E6";
            this.LED_1_E6.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_E6
            // 
            this.LED_2_E6.BackColor = System.Drawing.Color.Red;
            this.LED_2_E6.FillColor = System.Drawing.Color.Red;
            this.LED_2_E6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_E6.Location = new System.Drawing.Point(17, 25);
            this.LED_2_E6.Name = "LED_2_E6";
            this.LED_2_E6.Size = new System.Drawing.Size(7, 5);
            // 
            // panelD6
            // 
            this.panelD6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelD6.Controls.Add(this.textD6);
            this.panelD6.Controls.Add(this.shapeContainerD6);
            this.panelD6.Location = new System.Drawing.Point(364, 150);
            this.panelD6.Margin = new System.Windows.Forms.Padding(4);
            this.panelD6.Name = "panelD6";
            this.panelD6.Size = new System.Drawing.Size(66, 35);
            this.panelD6.TabIndex = 287;
            // 
            // textD6
            // 
            this.textD6.BackColor = System.Drawing.SystemColors.Window;
            this.textD6.Location = new System.Drawing.Point(4, 2);
            this.textD6.Margin = new System.Windows.Forms.Padding(4);
            this.textD6.Name = "textD6";
            this.textD6.ReadOnly = true;
            this.textD6.Size = new System.Drawing.Size(56, 22);
            this.textD6.TabIndex = 111;
            this.textD6.TabStop = false;
            this.textD6.TextChanged += new System.EventHandler(this.textD6_TextChanged);
            this.textD6.Leave += new System.EventHandler(this.textD6_Leave);
            // 
            // shapeContainerD6
            // 
            this.shapeContainerD6.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerD6.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerD6.Name = "shapeContainerD6";
            this.shapeContainerD6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_D6,
            this.LED_2_D6,
            this.LED_3_D6});
            this.shapeContainerD6.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerD6.TabIndex = 2;
            this.shapeContainerD6.TabStop = false;
            // 
            // LED_1_D6
            // 
            this.LED_1_D6.BackColor = System.Drawing.Color.Red;
            this.LED_1_D6.FillColor = System.Drawing.Color.Red;
            this.LED_1_D6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_D6.Location = new System.Drawing.Point(5, 25);
            this.LED_1_D6.Name = "LED_1_D6";
            this.LED_1_D6.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_D6
            // 
            this.LED_2_D6.BackColor = System.Drawing.Color.Red;
            this.LED_2_D6.FillColor = System.Drawing.Color.Red;
            this.LED_2_D6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_D6.Location = new System.Drawing.Point(17, 25);
            this.LED_2_D6.Name = "LED_2_D6";
            this.LED_2_D6.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_D6
            // 
            this.LED_3_D6.BackColor = System.Drawing.Color.Red;
            this.LED_3_D6.FillColor = System.Drawing.Color.Red;
            this.LED_3_D6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_D6.Location = new System.Drawing.Point(29, 25);
            this.LED_3_D6.Name = "LED_3_D6";
            this.LED_3_D6.Size = new System.Drawing.Size(7, 5);
            this.LED_3_D6.Visible = false;
            // 
            // panelC6
            // 
            this.panelC6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelC6.Controls.Add(this.textC6);
            this.panelC6.Controls.Add(this.shapeContainerC6);
            this.panelC6.Location = new System.Drawing.Point(364, 116);
            this.panelC6.Margin = new System.Windows.Forms.Padding(4);
            this.panelC6.Name = "panelC6";
            this.panelC6.Size = new System.Drawing.Size(66, 35);
            this.panelC6.TabIndex = 286;
            // 
            // textC6
            // 
            this.textC6.BackColor = System.Drawing.SystemColors.Window;
            this.textC6.Location = new System.Drawing.Point(4, 2);
            this.textC6.Margin = new System.Windows.Forms.Padding(4);
            this.textC6.Name = "textC6";
            this.textC6.ReadOnly = true;
            this.textC6.Size = new System.Drawing.Size(56, 22);
            this.textC6.TabIndex = 87;
            this.textC6.TabStop = false;
            this.textC6.TextChanged += new System.EventHandler(this.textC6_TextChanged);
            this.textC6.Leave += new System.EventHandler(this.textC6_Leave);
            // 
            // shapeContainerC6
            // 
            this.shapeContainerC6.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerC6.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerC6.Name = "shapeContainerC6";
            this.shapeContainerC6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_C6,
            this.LED_2_C6,
            this.LED_3_C6});
            this.shapeContainerC6.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerC6.TabIndex = 2;
            this.shapeContainerC6.TabStop = false;
            // 
            // LED_1_C6
            // 
            this.LED_1_C6.BackColor = System.Drawing.Color.Red;
            this.LED_1_C6.FillColor = System.Drawing.Color.Red;
            this.LED_1_C6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_C6.Location = new System.Drawing.Point(5, 25);
            this.LED_1_C6.Name = "LED_1_C6";
            this.LED_1_C6.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_C6
            // 
            this.LED_2_C6.BackColor = System.Drawing.Color.Red;
            this.LED_2_C6.FillColor = System.Drawing.Color.Red;
            this.LED_2_C6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_C6.Location = new System.Drawing.Point(17, 25);
            this.LED_2_C6.Name = "LED_2_C6";
            this.LED_2_C6.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_C6
            // 
            this.LED_3_C6.BackColor = System.Drawing.Color.Red;
            this.LED_3_C6.FillColor = System.Drawing.Color.Red;
            this.LED_3_C6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_C6.Location = new System.Drawing.Point(29, 25);
            this.LED_3_C6.Name = "LED_3_C6";
            this.LED_3_C6.Size = new System.Drawing.Size(7, 5);
            this.LED_3_C6.Visible = false;
            // 
            // panelB6
            // 
            this.panelB6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelB6.Controls.Add(this.textB6);
            this.panelB6.Controls.Add(this.shapeContainerB6);
            this.panelB6.Location = new System.Drawing.Point(364, 82);
            this.panelB6.Margin = new System.Windows.Forms.Padding(4);
            this.panelB6.Name = "panelB6";
            this.panelB6.Size = new System.Drawing.Size(66, 35);
            this.panelB6.TabIndex = 285;
            // 
            // textB6
            // 
            this.textB6.BackColor = System.Drawing.SystemColors.Window;
            this.textB6.Location = new System.Drawing.Point(4, 2);
            this.textB6.Margin = new System.Windows.Forms.Padding(4);
            this.textB6.Name = "textB6";
            this.textB6.ReadOnly = true;
            this.textB6.Size = new System.Drawing.Size(56, 22);
            this.textB6.TabIndex = 63;
            this.textB6.TabStop = false;
            this.textB6.TextChanged += new System.EventHandler(this.textB6_TextChanged);
            this.textB6.Leave += new System.EventHandler(this.textB6_Leave);
            // 
            // shapeContainerB6
            // 
            this.shapeContainerB6.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB6.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerB6.Name = "shapeContainerB6";
            this.shapeContainerB6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_B6,
            this.LED_2_B6,
            this.LED_3_B6});
            this.shapeContainerB6.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerB6.TabIndex = 2;
            this.shapeContainerB6.TabStop = false;
            // 
            // LED_1_B6
            // 
            this.LED_1_B6.BackColor = System.Drawing.Color.Red;
            this.LED_1_B6.FillColor = System.Drawing.Color.Red;
            this.LED_1_B6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_B6.Location = new System.Drawing.Point(5, 25);
            this.LED_1_B6.Name = "LED_1_B6";
            this.LED_1_B6.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_B6
            // 
            this.LED_2_B6.BackColor = System.Drawing.Color.Red;
            this.LED_2_B6.FillColor = System.Drawing.Color.Red;
            this.LED_2_B6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_B6.Location = new System.Drawing.Point(17, 25);
            this.LED_2_B6.Name = "LED_2_B6";
            this.LED_2_B6.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_B6
            // 
            this.LED_3_B6.BackColor = System.Drawing.Color.Red;
            this.LED_3_B6.FillColor = System.Drawing.Color.Red;
            this.LED_3_B6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_B6.Location = new System.Drawing.Point(29, 25);
            this.LED_3_B6.Name = "LED_3_B6";
            this.LED_3_B6.Size = new System.Drawing.Size(7, 5);
            this.LED_3_B6.Visible = false;
            // 
            // panelA6
            // 
            this.panelA6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelA6.Controls.Add(this.textA6);
            this.panelA6.Controls.Add(this.shapeContainerA6);
            this.panelA6.Location = new System.Drawing.Point(364, 48);
            this.panelA6.Margin = new System.Windows.Forms.Padding(4);
            this.panelA6.Name = "panelA6";
            this.panelA6.Size = new System.Drawing.Size(66, 35);
            this.panelA6.TabIndex = 284;
            // 
            // textA6
            // 
            this.textA6.BackColor = System.Drawing.SystemColors.Window;
            this.textA6.Location = new System.Drawing.Point(4, 2);
            this.textA6.Margin = new System.Windows.Forms.Padding(4);
            this.textA6.Name = "textA6";
            this.textA6.ReadOnly = true;
            this.textA6.Size = new System.Drawing.Size(56, 22);
            this.textA6.TabIndex = 39;
            this.textA6.TabStop = false;
            this.textA6.TextChanged += new System.EventHandler(this.textA6_TextChanged);
            this.textA6.Leave += new System.EventHandler(this.textA6_Leave);
            // 
            // shapeContainerA6
            // 
            this.shapeContainerA6.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA6.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerA6.Name = "shapeContainerA6";
            this.shapeContainerA6.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_A6,
            this.LED_2_A6,
            this.LED_3_A6});
            this.shapeContainerA6.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerA6.TabIndex = 2;
            this.shapeContainerA6.TabStop = false;
            // 
            // LED_1_A6
            // 
            this.LED_1_A6.BackColor = System.Drawing.Color.Red;
            this.LED_1_A6.FillColor = System.Drawing.Color.Red;
            this.LED_1_A6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_A6.Location = new System.Drawing.Point(5, 25);
            this.LED_1_A6.Name = "LED_1_A6";
            this.LED_1_A6.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_A6
            // 
            this.LED_2_A6.BackColor = System.Drawing.Color.Red;
            this.LED_2_A6.FillColor = System.Drawing.Color.Red;
            this.LED_2_A6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_A6.Location = new System.Drawing.Point(17, 25);
            this.LED_2_A6.Name = "LED_2_A6";
            this.LED_2_A6.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_A6
            // 
            this.LED_3_A6.BackColor = System.Drawing.Color.Red;
            this.LED_3_A6.FillColor = System.Drawing.Color.Red;
            this.LED_3_A6.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_A6.Location = new System.Drawing.Point(29, 25);
            this.LED_3_A6.Name = "LED_3_A6";
            this.LED_3_A6.Size = new System.Drawing.Size(7, 5);
            this.LED_3_A6.Visible = false;
            // 
            // panelH5
            // 
            this.panelH5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelH5.Controls.Add(this.textH5);
            this.panelH5.Controls.Add(this.shapeContainerH5);
            this.panelH5.Location = new System.Drawing.Point(299, 286);
            this.panelH5.Margin = new System.Windows.Forms.Padding(4);
            this.panelH5.Name = "panelH5";
            this.panelH5.Size = new System.Drawing.Size(66, 35);
            this.panelH5.TabIndex = 283;
            // 
            // textH5
            // 
            this.textH5.BackColor = System.Drawing.SystemColors.Window;
            this.textH5.Location = new System.Drawing.Point(4, 2);
            this.textH5.Margin = new System.Windows.Forms.Padding(4);
            this.textH5.Name = "textH5";
            this.textH5.ReadOnly = true;
            this.textH5.Size = new System.Drawing.Size(56, 22);
            this.textH5.TabIndex = 205;
            this.textH5.TabStop = false;
            this.textH5.TextChanged += new System.EventHandler(this.textH5_TextChanged);
            this.textH5.Leave += new System.EventHandler(this.textH5_Leave);
            // 
            // shapeContainerH5
            // 
            this.shapeContainerH5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerH5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerH5.Name = "shapeContainerH5";
            this.shapeContainerH5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_H5,
            this.LED_2_H5});
            this.shapeContainerH5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerH5.TabIndex = 2;
            this.shapeContainerH5.TabStop = false;
            // 
            // LED_1_H5
            // 
            this.LED_1_H5.BackColor = System.Drawing.Color.Red;
            this.LED_1_H5.FillColor = System.Drawing.Color.Red;
            this.LED_1_H5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_H5.Location = new System.Drawing.Point(5, 25);
            this.LED_1_H5.Name = "LED_1_H5";
            this.LED_1_H5.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_H5
            // 
            this.LED_2_H5.BackColor = System.Drawing.Color.Red;
            this.LED_2_H5.FillColor = System.Drawing.Color.Red;
            this.LED_2_H5.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_H5.Location = new System.Drawing.Point(17, 25);
            this.LED_2_H5.Name = "LED_2_H5";
            this.LED_2_H5.Size = new System.Drawing.Size(7, 5);
            // 
            // panelG5
            // 
            this.panelG5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelG5.Controls.Add(this.textG5);
            this.panelG5.Controls.Add(this.shapeContainerG5);
            this.panelG5.Location = new System.Drawing.Point(299, 252);
            this.panelG5.Margin = new System.Windows.Forms.Padding(4);
            this.panelG5.Name = "panelG5";
            this.panelG5.Size = new System.Drawing.Size(66, 35);
            this.panelG5.TabIndex = 282;
            // 
            // textG5
            // 
            this.textG5.BackColor = System.Drawing.SystemColors.Window;
            this.textG5.Location = new System.Drawing.Point(4, 2);
            this.textG5.Margin = new System.Windows.Forms.Padding(4);
            this.textG5.Name = "textG5";
            this.textG5.ReadOnly = true;
            this.textG5.Size = new System.Drawing.Size(56, 22);
            this.textG5.TabIndex = 181;
            this.textG5.TabStop = false;
            this.textG5.TextChanged += new System.EventHandler(this.textG5_TextChanged);
            this.textG5.Leave += new System.EventHandler(this.textG5_Leave);
            // 
            // shapeContainerG5
            // 
            this.shapeContainerG5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerG5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerG5.Name = "shapeContainerG5";
            this.shapeContainerG5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_G5,
            this.LED_2_G5});
            this.shapeContainerG5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerG5.TabIndex = 2;
            this.shapeContainerG5.TabStop = false;
            // 
            // LED_1_G5
            // 
            this.LED_1_G5.BackColor = System.Drawing.Color.Red;
        }
    }
}
