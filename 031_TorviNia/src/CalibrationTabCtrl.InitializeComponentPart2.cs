namespace TorviNia
{
    public partial class CalibrationTabCtrl : System.Windows.Forms.UserControl
    {
        private void InitializeComponentPart2()
        {
            LED_2_H12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_H12.Location = new System.Drawing.Point(17, 25);
            LED_2_H12.Name = "LED_2_H12";
            LED_2_H12.Size = new System.Drawing.Size(7, 5);
            //
            //panelG12
            //
            panelG12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelG12.Controls.Add(textG12);
            panelG12.Controls.Add(shapeContainerG12);
            panelG12.Location = new System.Drawing.Point(754, 252);
            panelG12.Margin = new System.Windows.Forms.Padding(4);
            panelG12.Name = "panelG12";
            panelG12.Size = new System.Drawing.Size(66, 35);
            panelG12.TabIndex = 338;
            //
            //textG12
            //
            textG12.BackColor = System.Drawing.SystemColors.Window;
            textG12.Location = new System.Drawing.Point(4, 2);
            textG12.Margin = new System.Windows.Forms.Padding(4);
            textG12.Name = "textG12";
            textG12.ReadOnly = true;
            textG12.Size = new System.Drawing.Size(56, 22);
            textG12.TabIndex = 195;
            textG12.TabStop = false;
            textG12.TextChanged += new System.EventHandler(textG12_TextChanged);
            textG12.Leave += new System.EventHandler(textG12_Leave);
            //
            //shapeContainerG12
            //
            shapeContainerG12.Location = new System.Drawing.Point(0, 0);
            shapeContainerG12.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerG12.Name = "shapeContainerG12";
            shapeContainerG12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_G12, LED_2_G12});
            shapeContainerG12.Size = new System.Drawing.Size(64, 33);
            shapeContainerG12.TabIndex = 2;
            shapeContainerG12.TabStop = false;
            //
            //LED_1_G12
            //
            LED_1_G12.BackColor = System.Drawing.Color.Red;
            LED_1_G12.FillColor = System.Drawing.Color.Red;
            LED_1_G12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_G12.Location = new System.Drawing.Point(5, 25);
            LED_1_G12.Name = "LED_1_G12";
            LED_1_G12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_G12
            //
            LED_2_G12.BackColor = System.Drawing.Color.Red;
            LED_2_G12.FillColor = System.Drawing.Color.Red;
            LED_2_G12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_G12.Location = new System.Drawing.Point(17, 25);
            LED_2_G12.Name = "LED_2_G12";
            LED_2_G12.Size = new System.Drawing.Size(7, 5);
            //
            //panelF12
            //
            panelF12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelF12.Controls.Add(textF12);
            panelF12.Controls.Add(shapeContainerF12);
            panelF12.Location = new System.Drawing.Point(754, 218);
            panelF12.Margin = new System.Windows.Forms.Padding(4);
            panelF12.Name = "panelF12";
            panelF12.Size = new System.Drawing.Size(66, 35);
            panelF12.TabIndex = 337;
            //
            //textF12
            //
            textF12.BackColor = System.Drawing.SystemColors.Window;
            textF12.Location = new System.Drawing.Point(4, 2);
            textF12.Margin = new System.Windows.Forms.Padding(4);
            textF12.Name = "textF12";
            textF12.ReadOnly = true;
            textF12.Size = new System.Drawing.Size(56, 22);
            textF12.TabIndex = 171;
            textF12.TabStop = false;
            textF12.TextChanged += new System.EventHandler(textF12_TextChanged);
            textF12.Leave += new System.EventHandler(textF12_Leave);
            //
            //shapeContainerF12
            //
            shapeContainerF12.Location = new System.Drawing.Point(0, 0);
            shapeContainerF12.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerF12.Name = "shapeContainerF12";
            shapeContainerF12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_F12, LED_2_F12});
            shapeContainerF12.Size = new System.Drawing.Size(64, 33);
            shapeContainerF12.TabIndex = 2;
            shapeContainerF12.TabStop = false;
            //
            //LED_1_F12
            //
            LED_1_F12.BackColor = System.Drawing.Color.Red;
            LED_1_F12.FillColor = System.Drawing.Color.Red;
            LED_1_F12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_F12.Location = new System.Drawing.Point(5, 25);
            LED_1_F12.Name = "LED_1_F12";
            LED_1_F12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_F12
            //
            LED_2_F12.BackColor = System.Drawing.Color.Red;
            LED_2_F12.FillColor = System.Drawing.Color.Red;
            LED_2_F12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_F12.Location = new System.Drawing.Point(17, 25);
            LED_2_F12.Name = "LED_2_F12";
            LED_2_F12.Size = new System.Drawing.Size(7, 5);
            //
            //panelE12
            //
            panelE12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelE12.Controls.Add(textE12);
            panelE12.Controls.Add(shapeContainerE12);
            panelE12.Location = new System.Drawing.Point(754, 184);
            panelE12.Margin = new System.Windows.Forms.Padding(4);
            panelE12.Name = "panelE12";
            panelE12.Size = new System.Drawing.Size(66, 35);
            panelE12.TabIndex = 336;
            //
            //textE12
            //
            textE12.BackColor = System.Drawing.SystemColors.Window;
            textE12.Location = new System.Drawing.Point(4, 2);
            textE12.Margin = new System.Windows.Forms.Padding(4);
            textE12.Name = "textE12";
            textE12.ReadOnly = true;
            textE12.Size = new System.Drawing.Size(56, 22);
            textE12.TabIndex = 1437;
            textE12.TabStop = false;
            textE12.TextChanged += new System.EventHandler(textE12_TextChanged);
            textE12.Leave += new System.EventHandler(textE12_Leave);
            //
            //shapeContainerE12
            //
            shapeContainerE12.Location = new System.Drawing.Point(0, 0);
            shapeContainerE12.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerE12.Name = "shapeContainerE12";
            shapeContainerE12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_E12, LED_2_E12});
            shapeContainerE12.Size = new System.Drawing.Size(64, 33);
            shapeContainerE12.TabIndex = 1438;
            shapeContainerE12.TabStop = false;
            //
            //LED_1_E12
            //
            LED_1_E12.BackColor = System.Drawing.Color.Red;
            LED_1_E12.FillColor = System.Drawing.Color.Red;
            LED_1_E12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_E12.Location = new System.Drawing.Point(5, 25);
            LED_1_E12.Name = "LED_1_E12";
            LED_1_E12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_E12
            //
            LED_2_E12.BackColor = System.Drawing.Color.Red;
            LED_2_E12.FillColor = System.Drawing.Color.Red;
            LED_2_E12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_E12.Location = new System.Drawing.Point(17, 25);
            LED_2_E12.Name = "LED_2_E12";
            LED_2_E12.Size = new System.Drawing.Size(7, 5);
            //
            //panelD12
            //
            panelD12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelD12.Controls.Add(textD12);
            panelD12.Controls.Add(shapeContainerD12);
            panelD12.Location = new System.Drawing.Point(754, 150);
            panelD12.Margin = new System.Windows.Forms.Padding(4);
            panelD12.Name = "panelD12";
            panelD12.Size = new System.Drawing.Size(66, 35);
            panelD12.TabIndex = 335;
            //
            //textD12
            //
            textD12.BackColor = System.Drawing.SystemColors.Window;
            textD12.Location = new System.Drawing.Point(4, 2);
            textD12.Margin = new System.Windows.Forms.Padding(4);
            textD12.Name = "textD12";
            textD12.ReadOnly = true;
            textD12.Size = new System.Drawing.Size(56, 22);
            textD12.TabIndex = 123;
            textD12.TabStop = false;
            textD12.TextChanged += new System.EventHandler(textD12_TextChanged);
            textD12.Leave += new System.EventHandler(textD12_Leave);
            //
            //shapeContainerD12
            //
            shapeContainerD12.Location = new System.Drawing.Point(0, 0);
            shapeContainerD12.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerD12.Name = "shapeContainerD12";
            shapeContainerD12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_D12, LED_2_D12});
            shapeContainerD12.Size = new System.Drawing.Size(64, 33);
            shapeContainerD12.TabIndex = 2;
            shapeContainerD12.TabStop = false;
            //
            //LED_1_D12
            //
            LED_1_D12.BackColor = System.Drawing.Color.Red;
            LED_1_D12.FillColor = System.Drawing.Color.Red;
            LED_1_D12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_D12.Location = new System.Drawing.Point(5, 25);
            LED_1_D12.Name = "LED_1_D12";
            LED_1_D12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_D12
            //
            LED_2_D12.BackColor = System.Drawing.Color.Red;
            LED_2_D12.FillColor = System.Drawing.Color.Red;
            LED_2_D12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_D12.Location = new System.Drawing.Point(17, 25);
            LED_2_D12.Name = "LED_2_D12";
            LED_2_D12.Size = new System.Drawing.Size(7, 5);
            //
            //panelC12
            //
            panelC12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelC12.Controls.Add(textC12);
            panelC12.Controls.Add(shapeContainerC12);
            panelC12.Location = new System.Drawing.Point(754, 116);
            panelC12.Margin = new System.Windows.Forms.Padding(4);
            panelC12.Name = "panelC12";
            panelC12.Size = new System.Drawing.Size(66, 35);
            panelC12.TabIndex = 334;
            //
            //textC12
            //
            textC12.BackColor = System.Drawing.SystemColors.Window;
            textC12.Location = new System.Drawing.Point(4, 2);
            textC12.Margin = new System.Windows.Forms.Padding(4);
            textC12.Name = "textC12";
            textC12.ReadOnly = true;
            textC12.Size = new System.Drawing.Size(56, 22);
            textC12.TabIndex = 99;
            textC12.TabStop = false;
            textC12.TextChanged += new System.EventHandler(textC12_TextChanged);
            textC12.Leave += new System.EventHandler(textC12_Leave);
            //
            //shapeContainerC12
            //
            shapeContainerC12.Location = new System.Drawing.Point(0, 0);
            shapeContainerC12.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerC12.Name = "shapeContainerC12";
            shapeContainerC12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_C12, LED_2_C12});
            shapeContainerC12.Size = new System.Drawing.Size(64, 33);
            shapeContainerC12.TabIndex = 2;
            shapeContainerC12.TabStop = false;
            //
            //LED_1_C12
            //
            LED_1_C12.BackColor = System.Drawing.Color.Red;
            LED_1_C12.FillColor = System.Drawing.Color.Red;
            LED_1_C12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_C12.Location = new System.Drawing.Point(5, 25);
            LED_1_C12.Name = "LED_1_C12";
            LED_1_C12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_C12
            //
            LED_2_C12.BackColor = System.Drawing.Color.Red;
            LED_2_C12.FillColor = System.Drawing.Color.Red;
            LED_2_C12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_C12.Location = new System.Drawing.Point(17, 25);
            LED_2_C12.Name = "LED_2_C12";
            LED_2_C12.Size = new System.Drawing.Size(7, 5);
            //
            //panelB12
            //
            panelB12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelB12.Controls.Add(textB12);
            panelB12.Controls.Add(shapeContainerB12);
            panelB12.Location = new System.Drawing.Point(754, 82);
            panelB12.Margin = new System.Windows.Forms.Padding(4);
            panelB12.Name = "panelB12";
            panelB12.Size = new System.Drawing.Size(66, 35);
            panelB12.TabIndex = 333;
            //
            //textB12
            //
            textB12.BackColor = System.Drawing.SystemColors.Window;
            textB12.Location = new System.Drawing.Point(4, 2);
            textB12.Margin = new System.Windows.Forms.Padding(4);
            textB12.Name = "textB12";
            textB12.ReadOnly = true;
            textB12.Size = new System.Drawing.Size(56, 22);
            textB12.TabIndex = 75;
            textB12.TabStop = false;
            textB12.TextChanged += new System.EventHandler(textB12_TextChanged);
            textB12.Leave += new System.EventHandler(textB12_Leave);
            //
            //shapeContainerB12
            //
            shapeContainerB12.Location = new System.Drawing.Point(0, 0);
            shapeContainerB12.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerB12.Name = "shapeContainerB12";
            shapeContainerB12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_B12, LED_2_B12});
            shapeContainerB12.Size = new System.Drawing.Size(64, 33);
            shapeContainerB12.TabIndex = 2;
            shapeContainerB12.TabStop = false;
            //
            //LED_1_B12
            //
            LED_1_B12.BackColor = System.Drawing.Color.Red;
            LED_1_B12.FillColor = System.Drawing.Color.Red;
            LED_1_B12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_B12.Location = new System.Drawing.Point(5, 25);
            LED_1_B12.Name = "LED_1_B12";
            LED_1_B12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_B12
            //
            LED_2_B12.BackColor = System.Drawing.Color.Red;
            LED_2_B12.FillColor = System.Drawing.Color.Red;
            LED_2_B12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_B12.Location = new System.Drawing.Point(17, 25);
            LED_2_B12.Name = "LED_2_B12";
            LED_2_B12.Size = new System.Drawing.Size(7, 5);
            //
            //panelA12
            //
            panelA12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelA12.Controls.Add(textA12);
            panelA12.Controls.Add(shapeContainerA12);
            panelA12.Location = new System.Drawing.Point(754, 48);
            panelA12.Margin = new System.Windows.Forms.Padding(4);
            panelA12.Name = "panelA12";
            panelA12.Size = new System.Drawing.Size(66, 35);
            panelA12.TabIndex = 332;
            //
            //textA12
            //
            textA12.BackColor = System.Drawing.SystemColors.Window;
            textA12.Location = new System.Drawing.Point(4, 2);
            textA12.Margin = new System.Windows.Forms.Padding(4);
            textA12.Name = "textA12";
            textA12.ReadOnly = true;
            textA12.Size = new System.Drawing.Size(56, 22);
            textA12.TabIndex = 51;
            textA12.TabStop = false;
            textA12.TextChanged += new System.EventHandler(textA12_TextChanged);
            textA12.Leave += new System.EventHandler(textA12_Leave);
            //
            //shapeContainerA12
            //
            shapeContainerA12.Location = new System.Drawing.Point(0, 0);
            shapeContainerA12.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerA12.Name = "shapeContainerA12";
            shapeContainerA12.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_A12, LED_2_A12});
            shapeContainerA12.Size = new System.Drawing.Size(64, 33);
            shapeContainerA12.TabIndex = 2;
            shapeContainerA12.TabStop = false;
            //
            //LED_1_A12
            //
            LED_1_A12.BackColor = System.Drawing.Color.Red;
            LED_1_A12.FillColor = System.Drawing.Color.Red;
            LED_1_A12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_A12.Location = new System.Drawing.Point(5, 25);
            LED_1_A12.Name = "LED_1_A12";
            LED_1_A12.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_A12
            //
            LED_2_A12.BackColor = System.Drawing.Color.Red;
            LED_2_A12.FillColor = System.Drawing.Color.Red;
            LED_2_A12.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_A12.Location = new System.Drawing.Point(17, 25);
            LED_2_A12.Name = "LED_2_A12";
            LED_2_A12.Size = new System.Drawing.Size(7, 5);
            //
            //panelH11
            //
            panelH11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelH11.Controls.Add(textH11);
            panelH11.Controls.Add(shapeContainerH11);
            panelH11.Location = new System.Drawing.Point(689, 286);
            panelH11.Margin = new System.Windows.Forms.Padding(4);
            panelH11.Name = "panelH11";
            panelH11.Size = new System.Drawing.Size(66, 35);
            panelH11.TabIndex = 331;
            //
            //textH11
            //
            textH11.BackColor = System.Drawing.SystemColors.Window;
            textH11.Location = new System.Drawing.Point(4, 2);
            textH11.Margin = new System.Windows.Forms.Padding(4);
            textH11.Name = "textH11";
            textH11.ReadOnly = true;
            textH11.Size = new System.Drawing.Size(56, 22);
            textH11.TabIndex = 217;
            textH11.TabStop = false;
            textH11.TextChanged += new System.EventHandler(textH11_TextChanged);
            textH11.Leave += new System.EventHandler(textH11_Leave);
            //
            //shapeContainerH11
            //
            shapeContainerH11.Location = new System.Drawing.Point(0, 0);
            shapeContainerH11.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerH11.Name = "shapeContainerH11";
            shapeContainerH11.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_H11, LED_2_H11});
            shapeContainerH11.Size = new System.Drawing.Size(64, 33);
            shapeContainerH11.TabIndex = 2;
            shapeContainerH11.TabStop = false;
            //
            //LED_1_H11
            //
            LED_1_H11.BackColor = System.Drawing.Color.Red;
            LED_1_H11.FillColor = System.Drawing.Color.Red;
            LED_1_H11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_H11.Location = new System.Drawing.Point(5, 25);
            LED_1_H11.Name = "LED_1_H11";
            LED_1_H11.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_H11
            //
            LED_2_H11.BackColor = System.Drawing.Color.Red;
            LED_2_H11.FillColor = System.Drawing.Color.Red;
            LED_2_H11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_H11.Location = new System.Drawing.Point(17, 25);
            LED_2_H11.Name = "LED_2_H11";
            LED_2_H11.Size = new System.Drawing.Size(7, 5);
            //
            //panelG11
            //
            panelG11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelG11.Controls.Add(textG11);
            panelG11.Controls.Add(shapeContainerG11);
            panelG11.Location = new System.Drawing.Point(689, 252);
            panelG11.Margin = new System.Windows.Forms.Padding(4);
            panelG11.Name = "panelG11";
            panelG11.Size = new System.Drawing.Size(66, 35);
            panelG11.TabIndex = 330;
            //
            //textG11
            //
            textG11.BackColor = System.Drawing.SystemColors.Window;
            textG11.Location = new System.Drawing.Point(4, 2);
            textG11.Margin = new System.Windows.Forms.Padding(4);
            textG11.Name = "textG11";
            textG11.ReadOnly = true;
            textG11.Size = new System.Drawing.Size(56, 22);
            textG11.TabIndex = 193;
            textG11.TabStop = false;
            textG11.TextChanged += new System.EventHandler(textG11_TextChanged);
            textG11.Leave += new System.EventHandler(textG11_Leave);
            //
            //shapeContainerG11
            //
            shapeContainerG11.Location = new System.Drawing.Point(0, 0);
            shapeContainerG11.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerG11.Name = "shapeContainerG11";
            shapeContainerG11.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_G11, LED_2_G11});
            shapeContainerG11.Size = new System.Drawing.Size(64, 33);
            shapeContainerG11.TabIndex = 2;
            shapeContainerG11.TabStop = false;
            //
            //LED_1_G11
            //
            LED_1_G11.BackColor = System.Drawing.Color.Red;
            LED_1_G11.FillColor = System.Drawing.Color.Red;
            LED_1_G11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_G11.Location = new System.Drawing.Point(5, 25);
            LED_1_G11.Name = "LED_1_G11";
            LED_1_G11.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_G11
            //
            LED_2_G11.BackColor = System.Drawing.Color.Red;
            LED_2_G11.FillColor = System.Drawing.Color.Red;
            LED_2_G11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_G11.Location = new System.Drawing.Point(17, 25);
            LED_2_G11.Name = "LED_2_G11";
            LED_2_G11.Size = new System.Drawing.Size(7, 5);
            //
            //panelF11
            //
            panelF11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelF11.Controls.Add(textF11);
            panelF11.Controls.Add(shapeContainerF11);
            panelF11.Location = new System.Drawing.Point(689, 218);
            panelF11.Margin = new System.Windows.Forms.Padding(4);
            panelF11.Name = "panelF11";
            panelF11.Size = new System.Drawing.Size(66, 35);
            panelF11.TabIndex = 329;
            //
            //textF11
            //
            textF11.BackColor = System.Drawing.SystemColors.Window;
            textF11.Location = new System.Drawing.Point(4, 2);
            textF11.Margin = new System.Windows.Forms.Padding(4);
            textF11.Name = "textF11";
            textF11.ReadOnly = true;
            textF11.Size = new System.Drawing.Size(56, 22);
            textF11.TabIndex = 169;
            textF11.TabStop = false;
            textF11.TextChanged += new System.EventHandler(textF11_TextChanged);
            textF11.Leave += new System.EventHandler(textF11_Leave);
            //
            //shapeContainerF11
            //
            shapeContainerF11.Location = new System.Drawing.Point(0, 0);
            shapeContainerF11.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerF11.Name = "shapeContainerF11";
            shapeContainerF11.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_F11, LED_2_F11});
            shapeContainerF11.Size = new System.Drawing.Size(64, 33);
            shapeContainerF11.TabIndex = 2;
            shapeContainerF11.TabStop = false;
            //
            //LED_1_F11
            //
            LED_1_F11.BackColor = System.Drawing.Color.Red;
            LED_1_F11.FillColor = System.Drawing.Color.Red;
            LED_1_F11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_F11.Location = new System.Drawing.Point(5, 25);
            LED_1_F11.Name = "LED_1_F11";
            LED_1_F11.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_F11
            //
            LED_2_F11.BackColor = System.Drawing.Color.Red;
            LED_2_F11.FillColor = System.Drawing.Color.Red;
            LED_2_F11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_F11.Location = new System.Drawing.Point(17, 25);
            LED_2_F11.Name = "LED_2_F11";
            LED_2_F11.Size = new System.Drawing.Size(7, 5);
            //
            //panelE11
            //
            panelE11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelE11.Controls.Add(textE11);
            panelE11.Controls.Add(shapeContainerE11);
            panelE11.Location = new System.Drawing.Point(689, 184);
            panelE11.Margin = new System.Windows.Forms.Padding(4);
            panelE11.Name = "panelE11";
            panelE11.Size = new System.Drawing.Size(66, 35);
            panelE11.TabIndex = 328;
            //
            //textE11
            //
            textE11.BackColor = System.Drawing.SystemColors.Window;
            textE11.Location = new System.Drawing.Point(4, 2);
            textE11.Margin = new System.Windows.Forms.Padding(4);
            textE11.Name = "textE11";
            textE11.ReadOnly = true;
            textE11.Size = new System.Drawing.Size(56, 22);
            textE11.TabIndex = 1;
            textE11.TabStop = false;
            textE11.TextChanged += new System.EventHandler(textE11_TextChanged);
            textE11.Leave += new System.EventHandler(textE11_Leave);
            //
            //shapeContainerE11
            //
            shapeContainerE11.Location = new System.Drawing.Point(0, 0);
            shapeContainerE11.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerE11.Name = "shapeContainerE11";
            shapeContainerE11.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_E11, LED_2_E11});
            shapeContainerE11.Size = new System.Drawing.Size(64, 33);
            shapeContainerE11.TabIndex = 2;
            shapeContainerE11.TabStop = false;
            //
            //LED_1_E11
            //
            LED_1_E11.BackColor = System.Drawing.Color.Red;
            LED_1_E11.FillColor = System.Drawing.Color.Red;
            LED_1_E11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_E11.Location = new System.Drawing.Point(5, 25);
            LED_1_E11.Name = "LED_1_E11";
            LED_1_E11.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_E11
            //
            LED_2_E11.BackColor = System.Drawing.Color.Red;
            LED_2_E11.FillColor = System.Drawing.Color.Red;
            LED_2_E11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_E11.Location = new System.Drawing.Point(17, 25);
            LED_2_E11.Name = "LED_2_E11";
            LED_2_E11.Size = new System.Drawing.Size(7, 5);
            //
            //panelD11
            //
            panelD11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelD11.Controls.Add(textD11);
            panelD11.Controls.Add(shapeContainerD11);
            panelD11.Location = new System.Drawing.Point(689, 150);
            panelD11.Margin = new System.Windows.Forms.Padding(4);
            panelD11.Name = "panelD11";
            panelD11.Size = new System.Drawing.Size(66, 35);
            panelD11.TabIndex = 327;
            //
            //textD11
            //
            textD11.BackColor = System.Drawing.SystemColors.Window;
            textD11.Location = new System.Drawing.Point(4, 2);
            textD11.Margin = new System.Windows.Forms.Padding(4);
            textD11.Name = "textD11";
            textD11.ReadOnly = true;
            textD11.Size = new System.Drawing.Size(56, 22);
            textD11.TabIndex = 121;
            textD11.TabStop = false;
            textD11.TextChanged += new System.EventHandler(textD11_TextChanged);
            textD11.Leave += new System.EventHandler(textD11_Leave);
            //
            //shapeContainerD11
            //
            shapeContainerD11.Location = new System.Drawing.Point(0, 0);
            shapeContainerD11.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerD11.Name = "shapeContainerD11";
            shapeContainerD11.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_D11, LED_2_D11});
            shapeContainerD11.Size = new System.Drawing.Size(64, 33);
            shapeContainerD11.TabIndex = 2;
            shapeContainerD11.TabStop = false;
            //
            //LED_1_D11
            //
            LED_1_D11.BackColor = System.Drawing.Color.Red;
            LED_1_D11.FillColor = System.Drawing.Color.Red;
            LED_1_D11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_D11.Location = new System.Drawing.Point(5, 25);
            LED_1_D11.Name = "LED_1_D11";
            LED_1_D11.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_D11
            //
            LED_2_D11.BackColor = System.Drawing.Color.Red;
            LED_2_D11.FillColor = System.Drawing.Color.Red;
            LED_2_D11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_D11.Location = new System.Drawing.Point(17, 25);
            LED_2_D11.Name = "LED_2_D11";
            LED_2_D11.Size = new System.Drawing.Size(7, 5);
            //
            //panelC11
            //
            panelC11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelC11.Controls.Add(textC11);
            panelC11.Controls.Add(shapeContainerC11);
            panelC11.Location = new System.Drawing.Point(689, 116);
            panelC11.Margin = new System.Windows.Forms.Padding(4);
            panelC11.Name = "panelC11";
            panelC11.Size = new System.Drawing.Size(66, 35);
            panelC11.TabIndex = 326;
            //
            //textC11
            //
            textC11.BackColor = System.Drawing.SystemColors.Window;
            textC11.Location = new System.Drawing.Point(4, 2);
            textC11.Margin = new System.Windows.Forms.Padding(4);
            textC11.Name = "textC11";
            textC11.ReadOnly = true;
            textC11.Size = new System.Drawing.Size(56, 22);
            textC11.TabIndex = 97;
            textC11.TabStop = false;
            textC11.TextChanged += new System.EventHandler(textC11_TextChanged);
            textC11.Leave += new System.EventHandler(textC11_Leave);
            //
            //shapeContainerC11
            //
            shapeContainerC11.Location = new System.Drawing.Point(0, 0);
            shapeContainerC11.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerC11.Name = "shapeContainerC11";
            shapeContainerC11.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_C11, LED_2_C11});
            shapeContainerC11.Size = new System.Drawing.Size(64, 33);
            shapeContainerC11.TabIndex = 2;
            shapeContainerC11.TabStop = false;
            //
            //LED_1_C11
            //
            LED_1_C11.BackColor = System.Drawing.Color.Red;
            LED_1_C11.FillColor = System.Drawing.Color.Red;
            LED_1_C11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_C11.Location = new System.Drawing.Point(5, 25);
            LED_1_C11.Name = "LED_1_C11";
            LED_1_C11.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_C11
            //
            LED_2_C11.BackColor = System.Drawing.Color.Red;
            LED_2_C11.FillColor = System.Drawing.Color.Red;
            LED_2_C11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_C11.Location = new System.Drawing.Point(17, 25);
            LED_2_C11.Name = "LED_2_C11";
            LED_2_C11.Size = new System.Drawing.Size(7, 5);
            //
            //panelB11
            //
            panelB11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelB11.Controls.Add(textB11);
            panelB11.Controls.Add(shapeContainerB11);
            panelB11.Location = new System.Drawing.Point(689, 82);
            panelB11.Margin = new System.Windows.Forms.Padding(4);
            panelB11.Name = "panelB11";
            panelB11.Size = new System.Drawing.Size(66, 35);
            panelB11.TabIndex = 325;
            //
            //textB11
            //
            textB11.BackColor = System.Drawing.SystemColors.Window;
            textB11.Location = new System.Drawing.Point(4, 2);
            textB11.Margin = new System.Windows.Forms.Padding(4);
            textB11.Name = "textB11";
            textB11.ReadOnly = true;
            textB11.Size = new System.Drawing.Size(56, 22);
            textB11.TabIndex = 73;
            textB11.TabStop = false;
            textB11.TextChanged += new System.EventHandler(textB11_TextChanged);
            textB11.Leave += new System.EventHandler(textB11_Leave);
            //
            //shapeContainerB11
            //
            shapeContainerB11.Location = new System.Drawing.Point(0, 0);
            shapeContainerB11.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerB11.Name = "shapeContainerB11";
            shapeContainerB11.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_B11, LED_2_B11});
            shapeContainerB11.Size = new System.Drawing.Size(64, 33);
            shapeContainerB11.TabIndex = 2;
            shapeContainerB11.TabStop = false;
            //
            //LED_1_B11
            //
            LED_1_B11.BackColor = System.Drawing.Color.Red;
            LED_1_B11.FillColor = System.Drawing.Color.Red;
            LED_1_B11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_B11.Location = new System.Drawing.Point(5, 25);
            LED_1_B11.Name = "LED_1_B11";
            LED_1_B11.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_B11
            //
            LED_2_B11.BackColor = System.Drawing.Color.Red;
            LED_2_B11.FillColor = System.Drawing.Color.Red;
            LED_2_B11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_B11.Location = new System.Drawing.Point(17, 25);
            LED_2_B11.Name = "LED_2_B11";
            LED_2_B11.Size = new System.Drawing.Size(7, 5);
            //
            //panelA11
            //
            panelA11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelA11.Controls.Add(textA11);
            panelA11.Controls.Add(shapeContainerA11);
            panelA11.Location = new System.Drawing.Point(689, 48);
            panelA11.Margin = new System.Windows.Forms.Padding(4);
            panelA11.Name = "panelA11";
            panelA11.Size = new System.Drawing.Size(66, 35);
            panelA11.TabIndex = 324;
            //
            //textA11
            //
            textA11.BackColor = System.Drawing.SystemColors.Window;
            textA11.Location = new System.Drawing.Point(4, 2);
            textA11.Margin = new System.Windows.Forms.Padding(4);
            textA11.Name = "textA11";
            textA11.ReadOnly = true;
            textA11.Size = new System.Drawing.Size(56, 22);
            textA11.TabIndex = 49;
            textA11.TabStop = false;
            textA11.TextChanged += new System.EventHandler(textA11_TextChanged);
            textA11.Leave += new System.EventHandler(textA11_Leave);
            //
            //shapeContainerA11
            //
            shapeContainerA11.Location = new System.Drawing.Point(0, 0);
            shapeContainerA11.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerA11.Name = "shapeContainerA11";
            shapeContainerA11.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_A11, LED_2_A11});
            shapeContainerA11.Size = new System.Drawing.Size(64, 33);
            shapeContainerA11.TabIndex = 2;
            shapeContainerA11.TabStop = false;
            //
            //LED_1_A11
            //
            LED_1_A11.BackColor = System.Drawing.Color.Red;
            LED_1_A11.FillColor = System.Drawing.Color.Red;
            LED_1_A11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_A11.Location = new System.Drawing.Point(5, 25);
            LED_1_A11.Name = "LED_1_A11";
            LED_1_A11.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_A11
            //
            LED_2_A11.BackColor = System.Drawing.Color.Red;
            LED_2_A11.FillColor = System.Drawing.Color.Red;
            LED_2_A11.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_A11.Location = new System.Drawing.Point(17, 25);
            LED_2_A11.Name = "LED_2_A11";
            LED_2_A11.Size = new System.Drawing.Size(7, 5);
            //
            //panelH10
            //
            panelH10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelH10.Controls.Add(textH10);
            panelH10.Controls.Add(shapeContainerH10);
            panelH10.Location = new System.Drawing.Point(624, 286);
            panelH10.Margin = new System.Windows.Forms.Padding(4);
            panelH10.Name = "panelH10";
            panelH10.Size = new System.Drawing.Size(66, 35);
            panelH10.TabIndex = 323;
            //
            //textH10
            //
            textH10.BackColor = System.Drawing.SystemColors.Window;
            textH10.Location = new System.Drawing.Point(4, 2);
            textH10.Margin = new System.Windows.Forms.Padding(4);
            textH10.Name = "textH10";
            textH10.ReadOnly = true;
            textH10.Size = new System.Drawing.Size(56, 22);
            textH10.TabIndex = 215;
            textH10.TabStop = false;
            textH10.TextChanged += new System.EventHandler(textH10_TextChanged);
            textH10.Leave += new System.EventHandler(textH10_Leave);
            //
            //shapeContainerH10
            //
            shapeContainerH10.Location = new System.Drawing.Point(0, 0);
            shapeContainerH10.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerH10.Name = "shapeContainerH10";
            shapeContainerH10.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_H10, LED_2_H10});
            shapeContainerH10.Size = new System.Drawing.Size(64, 33);
            shapeContainerH10.TabIndex = 2;
            shapeContainerH10.TabStop = false;
            //
            //LED_1_H10
            //
            LED_1_H10.BackColor = System.Drawing.Color.Red;
            LED_1_H10.FillColor = System.Drawing.Color.Red;
            LED_1_H10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_H10.Location = new System.Drawing.Point(5, 25);
            LED_1_H10.Name = "LED_1_H10";
            LED_1_H10.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_H10
            //
            LED_2_H10.BackColor = System.Drawing.Color.Red;
            LED_2_H10.FillColor = System.Drawing.Color.Red;
            LED_2_H10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_H10.Location = new System.Drawing.Point(17, 25);
            LED_2_H10.Name = "LED_2_H10";
            LED_2_H10.Size = new System.Drawing.Size(7, 5);
            //
            //panelG10
            //
            panelG10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelG10.Controls.Add(textG10);
            panelG10.Controls.Add(shapeContainerG10);
            panelG10.Location = new System.Drawing.Point(624, 252);
            panelG10.Margin = new System.Windows.Forms.Padding(4);
            panelG10.Name = "panelG10";
            panelG10.Size = new System.Drawing.Size(66, 35);
            panelG10.TabIndex = 322;
            //
            //textG10
            //
            textG10.BackColor = System.Drawing.SystemColors.Window;
            textG10.Location = new System.Drawing.Point(4, 2);
            textG10.Margin = new System.Windows.Forms.Padding(4);
            textG10.Name = "textG10";
            textG10.ReadOnly = true;
            textG10.Size = new System.Drawing.Size(56, 22);
            textG10.TabIndex = 191;
            textG10.TabStop = false;
            textG10.TextChanged += new System.EventHandler(textG10_TextChanged);
            textG10.Leave += new System.EventHandler(textG10_Leave);
            //
            //shapeContainerG10
            //
            shapeContainerG10.Location = new System.Drawing.Point(0, 0);
            shapeContainerG10.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerG10.Name = "shapeContainerG10";
            shapeContainerG10.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_G10, LED_2_G10});
            shapeContainerG10.Size = new System.Drawing.Size(64, 33);
            shapeContainerG10.TabIndex = 2;
            shapeContainerG10.TabStop = false;
            //
            //LED_1_G10
            //
            LED_1_G10.BackColor = System.Drawing.Color.Red;
            LED_1_G10.FillColor = System.Drawing.Color.Red;
            LED_1_G10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_G10.Location = new System.Drawing.Point(5, 25);
            LED_1_G10.Name = "LED_1_G10";
            LED_1_G10.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_G10
            //
            LED_2_G10.BackColor = System.Drawing.Color.Red;
            LED_2_G10.FillColor = System.Drawing.Color.Red;
            LED_2_G10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_G10.Location = new System.Drawing.Point(17, 25);
            LED_2_G10.Name = "LED_2_G10";
            LED_2_G10.Size = new System.Drawing.Size(7, 5);
            //
            //panelF10
            //
            panelF10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelF10.Controls.Add(textF10);
            panelF10.Controls.Add(shapeContainerF10);
            panelF10.Location = new System.Drawing.Point(624, 218);
            panelF10.Margin = new System.Windows.Forms.Padding(4);
            panelF10.Name = "panelF10";
            panelF10.Size = new System.Drawing.Size(66, 35);
            panelF10.TabIndex = 321;
            //
            //textF10
            //
            textF10.BackColor = System.Drawing.SystemColors.Window;
            textF10.Location = new System.Drawing.Point(4, 2);
            textF10.Margin = new System.Windows.Forms.Padding(4);
            textF10.Name = "textF10";
            textF10.ReadOnly = true;
            textF10.Size = new System.Drawing.Size(56, 22);
            textF10.TabIndex = 167;
            textF10.TabStop = false;
            textF10.TextChanged += new System.EventHandler(textF10_TextChanged);
            textF10.Leave += new System.EventHandler(textF10_Leave);
            //
            //shapeContainerF10
            //
            shapeContainerF10.Location = new System.Drawing.Point(0, 0);
            shapeContainerF10.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerF10.Name = "shapeContainerF10";
            shapeContainerF10.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_F10, LED_2_F10});
            shapeContainerF10.Size = new System.Drawing.Size(64, 33);
            shapeContainerF10.TabIndex = 2;
            shapeContainerF10.TabStop = false;
            //
            //LED_1_F10
            //
            LED_1_F10.BackColor = System.Drawing.Color.Red;
            LED_1_F10.FillColor = System.Drawing.Color.Red;
            LED_1_F10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_F10.Location = new System.Drawing.Point(5, 25);
            LED_1_F10.Name = "LED_1_F10";
            LED_1_F10.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_F10
            //
            LED_2_F10.BackColor = System.Drawing.Color.Red;
            LED_2_F10.FillColor = System.Drawing.Color.Red;
            LED_2_F10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_2_F10.Location = new System.Drawing.Point(17, 25);
            LED_2_F10.Name = "LED_2_F10";
            LED_2_F10.Size = new System.Drawing.Size(7, 5);
            //
            //panelE10
            //
            panelE10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelE10.Controls.Add(textE10);
            panelE10.Controls.Add(shapeContainerE10);
            panelE10.Location = new System.Drawing.Point(624, 184);
            panelE10.Margin = new System.Windows.Forms.Padding(4);
            panelE10.Name = "panelE10";
            panelE10.Size = new System.Drawing.Size(66, 35);
            panelE10.TabIndex = 320;
            //
            //textE10
            //
            textE10.BackColor = System.Drawing.SystemColors.Window;
            textE10.Location = new System.Drawing.Point(4, 2);
            textE10.Margin = new System.Windows.Forms.Padding(4);
            textE10.Name = "textE10";
            textE10.ReadOnly = true;
            textE10.Size = new System.Drawing.Size(56, 22);
            textE10.TabIndex = 143;
            textE10.TabStop = false;
            textE10.TextChanged += new System.EventHandler(textE10_TextChanged);
            textE10.Leave += new System.EventHandler(textE10_Leave);
            //
            //shapeContainerE10
            //
            shapeContainerE10.Location = new System.Drawing.Point(0, 0);
            shapeContainerE10.Margin = new System.Windows.Forms.Padding(0);
            shapeContainerE10.Name = "shapeContainerE10";
            shapeContainerE10.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[]{LED_1_E10, LED_2_E10});
            shapeContainerE10.Size = new System.Drawing.Size(64, 33);
            shapeContainerE10.TabIndex = 2;
            shapeContainerE10.TabStop = false;
            //
            //LED_1_E10
            //
            LED_1_E10.BackColor = System.Drawing.Color.Red;
            LED_1_E10.FillColor = System.Drawing.Color.Red;
            LED_1_E10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            LED_1_E10.Location = new System.Drawing.Point(5, 25);
            LED_1_E10.Name = "LED_1_E10";
            LED_1_E10.Size = new System.Drawing.Size(7, 5);
            //
            //LED_2_E10
            //
            LED_2_E10.BackColor = System.Drawing.Color.Red;
            LED_2_E10.FillColor = System.Drawing.Color.Red;
            LED_2_E10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
        }
    }
}
