using System;

namespace TorviNia {
    public partial class CalibrationTabCtrl : System.Windows.Forms.UserControl
    {
//NOTE: The following procedure is required by the Windows Form Designer
//It can be modified using the Windows Form Designer.  
//Do not modify it using the code editor.
[System.Diagnostics.DebuggerStepThrough()]
private void InitializeComponentPart5()
{
            this.LED_1_G5.FillColor = System.Drawing.Color.Red;
            this.LED_1_G5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_G5.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_G5)).Name = "LED_1_G5";
            this.LED_1_G5.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_G5
            // 
            this.LED_2_G5.BackColor = System.Drawing.Color.Red;
            this.LED_2_G5.FillColor = System.Drawing.Color.Red;
            this.LED_2_G5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_G5.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_G5)).Name = "LED_2_G5";
            this.LED_2_G5.Size = new System.Drawing.Size(7, 5);
            // 
            // panelF5
            // 
            this.panelF5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF5.Controls.Add(this.textF5);
            this.panelF5.Controls.Add(this.shapeContainerF5);
            this.panelF5.Location = new System.Drawing.Point(299, 218);
            this.panelF5.Margin = new System.Windows.Forms.Padding(4);
            this.panelF5.Name = "panelF5";
            this.panelF5.Size = new System.Drawing.Size(66, 35);
            this.panelF5.TabIndex = 281;
            // 
            // textF5
            // 
            this.textF5.BackColor = System.Drawing.SystemColors.Window;
            this.textF5.Location = new System.Drawing.Point(4, 2);
            this.textF5.Margin = new System.Windows.Forms.Padding(4);
            this.textF5.Name = "textF5";
            this.textF5.ReadOnly = true;
            this.textF5.Size = new System.Drawing.Size(56, 22);
            this.textF5.TabIndex = 157;
            this.textF5.TabStop = false;
            this.textF5.TextChanged += new System.EventHandler(this.textF5_TextChanged);
            this.textF5.Leave += new System.EventHandler(this.textF5_Leave);
            // 
            // shapeContainerF5
            // 
            this.shapeContainerF5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerF5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerF5.Name = "shapeContainerF5";
            this.shapeContainerF5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_F5,
            this.LED_2_F5});
            this.shapeContainerF5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerF5.TabIndex = 2;
            this.shapeContainerF5.TabStop = false;
            // 
            // LED_1_F5
            // 
            this.LED_1_F5.BackColor = System.Drawing.Color.Red;
            this.LED_1_F5.FillColor = System.Drawing.Color.Red;
            this.LED_1_F5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_F5.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_F5)).Name = "LED_1_F5";
            this.LED_1_F5.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_F5
            // 
            this.LED_2_F5.BackColor = System.Drawing.Color.Red;
            this.LED_2_F5.FillColor = System.Drawing.Color.Red;
            this.LED_2_F5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_F5.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_F5)).Name = "LED_2_F5";
            this.LED_2_F5.Size = new System.Drawing.Size(7, 5);
            // 
            // panelE5
            // 
            this.panelE5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE5.Controls.Add(this.textE5);
            this.panelE5.Controls.Add(this.shapeContainerE5);
            this.panelE5.Location = new System.Drawing.Point(299, 184);
            this.panelE5.Margin = new System.Windows.Forms.Padding(4);
            this.panelE5.Name = "panelE5";
            this.panelE5.Size = new System.Drawing.Size(66, 35);
            this.panelE5.TabIndex = 280;
            // 
            // textE5
            // 
            this.textE5.BackColor = System.Drawing.SystemColors.Window;
            this.textE5.Location = new System.Drawing.Point(4, 2);
            this.textE5.Margin = new System.Windows.Forms.Padding(4);
            this.textE5.Name = "textE5";
            this.textE5.ReadOnly = true;
            this.textE5.Size = new System.Drawing.Size(56, 22);
            this.textE5.TabIndex = 133;
            this.textE5.TabStop = false;
            this.textE5.TextChanged += new System.EventHandler(this.textE5_TextChanged);
            this.textE5.Leave += new System.EventHandler(this.textE5_Leave);
            // 
            // shapeContainerE5
            // 
            this.shapeContainerE5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerE5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerE5.Name = "shapeContainerE5";
            this.shapeContainerE5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_E5,
            this.LED_2_E5});
            this.shapeContainerE5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerE5.TabIndex = 2;
            this.shapeContainerE5.TabStop = false;
            // 
            // LED_1_E5
            // 
            this.LED_1_E5.BackColor = System.Drawing.Color.Red;
            this.LED_1_E5.FillColor = System.Drawing.Color.Red;
            this.LED_1_E5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_E5.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_E5)).Name = "LED_1_E5";
            this.LED_1_E5.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_E5
            // 
            this.LED_2_E5.BackColor = System.Drawing.Color.Red;
            this.LED_2_E5.FillColor = System.Drawing.Color.Red;
            this.LED_2_E5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_E5.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_E5)).Name = "LED_2_E5";
            this.LED_2_E5.Size = new System.Drawing.Size(7, 5);
            // 
            // panelD5
            // 
            this.panelD5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelD5.Controls.Add(this.textD5);
            this.panelD5.Controls.Add(this.shapeContainerD5);
            this.panelD5.Location = new System.Drawing.Point(299, 150);
            this.panelD5.Margin = new System.Windows.Forms.Padding(4);
            this.panelD5.Name = "panelD5";
            this.panelD5.Size = new System.Drawing.Size(66, 35);
            this.panelD5.TabIndex = 279;
            // 
            // textD5
            // 
            this.textD5.BackColor = System.Drawing.SystemColors.Window;
            this.textD5.Location = new System.Drawing.Point(4, 2);
            this.textD5.Margin = new System.Windows.Forms.Padding(4);
            this.textD5.Name = "textD5";
            this.textD5.ReadOnly = true;
            this.textD5.Size = new System.Drawing.Size(56, 22);
            this.textD5.TabIndex = 109;
            this.textD5.TabStop = false;
            this.textD5.TextChanged += new System.EventHandler(this.textD5_TextChanged);
            this.textD5.Leave += new System.EventHandler(this.textD5_Leave);
            // 
            // shapeContainerD5
            // 
            this.shapeContainerD5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerD5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerD5.Name = "shapeContainerD5";
            this.shapeContainerD5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_D5,
            this.LED_2_D5,
            this.LED_3_D5});
            this.shapeContainerD5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerD5.TabIndex = 2;
            this.shapeContainerD5.TabStop = false;
            // 
            // LED_1_D5
            // 
            this.LED_1_D5.BackColor = System.Drawing.Color.Red;
            this.LED_1_D5.FillColor = System.Drawing.Color.Red;
            this.LED_1_D5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_D5.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_D5)).Name = "LED_1_D5";
            this.LED_1_D5.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_D5
            // 
            this.LED_2_D5.BackColor = System.Drawing.Color.Red;
            this.LED_2_D5.FillColor = System.Drawing.Color.Red;
            this.LED_2_D5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_D5.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_D5)).Name = "LED_2_D5";
            this.LED_2_D5.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_D5
            // 
            this.LED_3_D5.BackColor = System.Drawing.Color.Red;
            this.LED_3_D5.FillColor = System.Drawing.Color.Red;
            this.LED_3_D5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_3_D5.Location = new System.Drawing.Point(29, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_D5)).Name = "LED_3_D5";
            this.LED_3_D5.Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_D5)).Visible = false;
            // 
            // panelC5
            // 
            this.panelC5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelC5.Controls.Add(this.textC5);
            this.panelC5.Controls.Add(this.shapeContainerC5);
            this.panelC5.Location = new System.Drawing.Point(299, 116);
            this.panelC5.Margin = new System.Windows.Forms.Padding(4);
            this.panelC5.Name = "panelC5";
            this.panelC5.Size = new System.Drawing.Size(66, 35);
            this.panelC5.TabIndex = 278;
            // 
            // textC5
            // 
            this.textC5.BackColor = System.Drawing.SystemColors.Window;
            this.textC5.Location = new System.Drawing.Point(4, 2);
            this.textC5.Margin = new System.Windows.Forms.Padding(4);
            this.textC5.Name = "textC5";
            this.textC5.ReadOnly = true;
            this.textC5.Size = new System.Drawing.Size(56, 22);
            this.textC5.TabIndex = 85;
            this.textC5.TabStop = false;
            this.textC5.TextChanged += new System.EventHandler(this.textC5_TextChanged);
            this.textC5.Leave += new System.EventHandler(this.textC5_Leave);
            // 
            // shapeContainerC5
            // 
            this.shapeContainerC5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerC5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerC5.Name = "shapeContainerC5";
            this.shapeContainerC5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_C5,
            this.LED_2_C5,
            this.LED_3_C5});
            this.shapeContainerC5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerC5.TabIndex = 2;
            this.shapeContainerC5.TabStop = false;
            // 
            // LED_1_C5
            // 
            this.LED_1_C5.BackColor = System.Drawing.Color.Red;
            this.LED_1_C5.FillColor = System.Drawing.Color.Red;
            this.LED_1_C5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_C5.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_C5)).Name = "LED_1_C5";
            this.LED_1_C5.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_C5
            // 
            this.LED_2_C5.BackColor = System.Drawing.Color.Red;
            this.LED_2_C5.FillColor = System.Drawing.Color.Red;
            this.LED_2_C5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_C5.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_C5)).Name = "LED_2_C5";
            this.LED_2_C5.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_C5
            // 
            this.LED_3_C5.BackColor = System.Drawing.Color.Red;
            this.LED_3_C5.FillColor = System.Drawing.Color.Red;
            this.LED_3_C5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_3_C5.Location = new System.Drawing.Point(29, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_C5)).Name = "LED_3_C5";
            this.LED_3_C5.Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_C5)).Visible = false;
            // 
            // panelB5
            // 
            this.panelB5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelB5.Controls.Add(this.textB5);
            this.panelB5.Controls.Add(this.shapeContainerB5);
            this.panelB5.Location = new System.Drawing.Point(299, 82);
            this.panelB5.Margin = new System.Windows.Forms.Padding(4);
            this.panelB5.Name = "panelB5";
            this.panelB5.Size = new System.Drawing.Size(66, 35);
            this.panelB5.TabIndex = 277;
            // 
            // textB5
            // 
            this.textB5.BackColor = System.Drawing.SystemColors.Window;
            this.textB5.Location = new System.Drawing.Point(4, 2);
            this.textB5.Margin = new System.Windows.Forms.Padding(4);
            this.textB5.Name = "textB5";
            this.textB5.ReadOnly = true;
            this.textB5.Size = new System.Drawing.Size(56, 22);
            this.textB5.TabIndex = 61;
            this.textB5.TabStop = false;
            this.textB5.TextChanged += new System.EventHandler(this.textB5_TextChanged);
            this.textB5.Leave += new System.EventHandler(this.textB5_Leave);
            // 
            // shapeContainerB5
            // 
            this.shapeContainerB5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerB5.Name = "shapeContainerB5";
            this.shapeContainerB5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_B5,
            this.LED_2_B5,
            this.LED_3_B5});
            this.shapeContainerB5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerB5.TabIndex = 2;
            this.shapeContainerB5.TabStop = false;
            // 
            // LED_1_B5
            // 
            this.LED_1_B5.BackColor = System.Drawing.Color.Red;
            this.LED_1_B5.FillColor = System.Drawing.Color.Red;
            this.LED_1_B5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_B5.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_B5)).Name = "LED_1_B5";
            this.LED_1_B5.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_B5
            // 
            this.LED_2_B5.BackColor = System.Drawing.Color.Red;
            this.LED_2_B5.FillColor = System.Drawing.Color.Red;
            this.LED_2_B5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_B5.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_B5)).Name = "LED_2_B5";
            this.LED_2_B5.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_B5
            // 
            this.LED_3_B5.BackColor = System.Drawing.Color.Red;
            this.LED_3_B5.FillColor = System.Drawing.Color.Red;
            this.LED_3_B5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_3_B5.Location = new System.Drawing.Point(29, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_B5)).Name = "LED_3_B5";
            this.LED_3_B5.Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_B5)).Visible = false;
            // 
            // panelA5
            // 
            this.panelA5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelA5.Controls.Add(this.textA5);
            this.panelA5.Controls.Add(this.shapeContainerA5);
            this.panelA5.Location = new System.Drawing.Point(299, 48);
            this.panelA5.Margin = new System.Windows.Forms.Padding(4);
            this.panelA5.Name = "panelA5";
            this.panelA5.Size = new System.Drawing.Size(66, 35);
            this.panelA5.TabIndex = 276;
            // 
            // textA5
            // 
            this.textA5.BackColor = System.Drawing.SystemColors.Window;
            this.textA5.Location = new System.Drawing.Point(4, 2);
            this.textA5.Margin = new System.Windows.Forms.Padding(4);
            this.textA5.Name = "textA5";
            this.textA5.ReadOnly = true;
            this.textA5.Size = new System.Drawing.Size(56, 22);
            this.textA5.TabIndex = 37;
            this.textA5.TabStop = false;
            this.textA5.TextChanged += new System.EventHandler(this.textA5_TextChanged);
            this.textA5.Leave += new System.EventHandler(this.textA5_Leave);
            // 
            // shapeContainerA5
            // 
            this.shapeContainerA5.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA5.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerA5.Name = "shapeContainerA5";
            this.shapeContainerA5.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_A5,
            this.LED_2_A5,
            this.LED_3_A5});
            this.shapeContainerA5.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerA5.TabIndex = 2;
            this.shapeContainerA5.TabStop = false;
            // 
            // LED_1_A5
            // 
            this.LED_1_A5.BackColor = System.Drawing.Color.Red;
            this.LED_1_A5.FillColor = System.Drawing.Color.Red;
            this.LED_1_A5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_A5.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_A5)).Name = "LED_1_A5";
            this.LED_1_A5.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_A5
            // 
            this.LED_2_A5.BackColor = System.Drawing.Color.Red;
            this.LED_2_A5.FillColor = System.Drawing.Color.Red;
            this.LED_2_A5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_A5.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_A5)).Name = "LED_2_A5";
            this.LED_2_A5.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_A5
            // 
            this.LED_3_A5.BackColor = System.Drawing.Color.Red;
            this.LED_3_A5.FillColor = System.Drawing.Color.Red;
            this.LED_3_A5.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_3_A5.Location = new System.Drawing.Point(29, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_A5)).Name = "LED_3_A5";
            this.LED_3_A5.Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_A5)).Visible = false;
            // 
            // panelH4
            // 
            this.panelH4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelH4.Controls.Add(this.textH4);
            this.panelH4.Controls.Add(this.shapeContainerH4);
            this.panelH4.Location = new System.Drawing.Point(234, 286);
            this.panelH4.Margin = new System.Windows.Forms.Padding(4);
            this.panelH4.Name = "panelH4";
            this.panelH4.Size = new System.Drawing.Size(66, 35);
            this.panelH4.TabIndex = 275;
            // 
            // textH4
            // 
            this.textH4.BackColor = System.Drawing.SystemColors.Window;
            this.textH4.Location = new System.Drawing.Point(4, 2);
            this.textH4.Margin = new System.Windows.Forms.Padding(4);
            this.textH4.Name = "textH4";
            this.textH4.ReadOnly = true;
            this.textH4.Size = new System.Drawing.Size(56, 22);
            this.textH4.TabIndex = 203;
            this.textH4.TabStop = false;
            this.textH4.TextChanged += new System.EventHandler(this.textH4_TextChanged);
            this.textH4.Leave += new System.EventHandler(this.textH4_Leave);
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
            this.LED_1_H4.BackColor = System.Drawing.Color.Red;
            this.LED_1_H4.FillColor = System.Drawing.Color.Red;
            this.LED_1_H4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_H4.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_H4)).Name = "LED_1_H4";
            this.LED_1_H4.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_H4
            // 
            this.LED_2_H4.BackColor = System.Drawing.Color.Red;
            this.LED_2_H4.FillColor = System.Drawing.Color.Red;
            this.LED_2_H4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_H4.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_H4)).Name = "LED_2_H4";
            this.LED_2_H4.Size = new System.Drawing.Size(7, 5);
            // 
            // panelG4
            // 
            this.panelG4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelG4.Controls.Add(this.textG4);
            this.panelG4.Controls.Add(this.shapeContainerG4);
            this.panelG4.Location = new System.Drawing.Point(234, 252);
            this.panelG4.Margin = new System.Windows.Forms.Padding(4);
            this.panelG4.Name = "panelG4";
            this.panelG4.Size = new System.Drawing.Size(66, 35);
            this.panelG4.TabIndex = 274;
            // 
            // textG4
            // 
            this.textG4.BackColor = System.Drawing.SystemColors.Window;
            this.textG4.Location = new System.Drawing.Point(4, 2);
            this.textG4.Margin = new System.Windows.Forms.Padding(4);
            this.textG4.Name = "textG4";
            this.textG4.ReadOnly = true;
            this.textG4.Size = new System.Drawing.Size(56, 22);
            this.textG4.TabIndex = 179;
            this.textG4.TabStop = false;
            this.textG4.TextChanged += new System.EventHandler(this.textG4_TextChanged);
            this.textG4.Leave += new System.EventHandler(this.textG4_Leave);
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
            this.LED_1_G4.BackColor = System.Drawing.Color.Red;
            this.LED_1_G4.FillColor = System.Drawing.Color.Red;
            this.LED_1_G4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_G4.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_G4)).Name = "LED_1_G4";
            this.LED_1_G4.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_G4
            // 
            this.LED_2_G4.BackColor = System.Drawing.Color.Red;
            this.LED_2_G4.FillColor = System.Drawing.Color.Red;
            this.LED_2_G4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_G4.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_G4)).Name = "LED_2_G4";
            this.LED_2_G4.Size = new System.Drawing.Size(7, 5);
            // 
            // panelF4
            // 
            this.panelF4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF4.Controls.Add(this.textF4);
            this.panelF4.Controls.Add(this.shapeContainerF4);
            this.panelF4.Location = new System.Drawing.Point(234, 218);
            this.panelF4.Margin = new System.Windows.Forms.Padding(4);
            this.panelF4.Name = "panelF4";
            this.panelF4.Size = new System.Drawing.Size(66, 35);
            this.panelF4.TabIndex = 273;
            // 
            // textF4
            // 
            this.textF4.BackColor = System.Drawing.SystemColors.Window;
            this.textF4.Location = new System.Drawing.Point(4, 2);
            this.textF4.Margin = new System.Windows.Forms.Padding(4);
            this.textF4.Name = "textF4";
            this.textF4.ReadOnly = true;
            this.textF4.Size = new System.Drawing.Size(56, 22);
            this.textF4.TabIndex = 155;
            this.textF4.TabStop = false;
            this.textF4.TextChanged += new System.EventHandler(this.textF4_TextChanged);
            this.textF4.Leave += new System.EventHandler(this.textF4_Leave);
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
            this.LED_1_F4.BackColor = System.Drawing.Color.Red;
            this.LED_1_F4.FillColor = System.Drawing.Color.Red;
            this.LED_1_F4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_F4.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_F4)).Name = "LED_1_F4";
            this.LED_1_F4.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_F4
            // 
            this.LED_2_F4.BackColor = System.Drawing.Color.Red;
            this.LED_2_F4.FillColor = System.Drawing.Color.Red;
            this.LED_2_F4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_F4.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_F4)).Name = "LED_2_F4";
            this.LED_2_F4.Size = new System.Drawing.Size(7, 5);
            // 
            // panelE4
            // 
            this.panelE4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE4.Controls.Add(this.textE4);
            this.panelE4.Controls.Add(this.shapeContainerE4);
            this.panelE4.Location = new System.Drawing.Point(234, 184);
            this.panelE4.Margin = new System.Windows.Forms.Padding(4);
            this.panelE4.Name = "panelE4";
            this.panelE4.Size = new System.Drawing.Size(66, 35);
            this.panelE4.TabIndex = 272;
            // 
            // textE4
            // 
            this.textE4.BackColor = System.Drawing.SystemColors.Window;
            this.textE4.Location = new System.Drawing.Point(4, 2);
            this.textE4.Margin = new System.Windows.Forms.Padding(4);
            this.textE4.Name = "textE4";
            this.textE4.ReadOnly = true;
            this.textE4.Size = new System.Drawing.Size(56, 22);
            this.textE4.TabIndex = 131;
            this.textE4.TabStop = false;
            this.textE4.TextChanged += new System.EventHandler(this.textE4_TextChanged);
            this.textE4.Leave += new System.EventHandler(this.textE4_Leave);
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
            this.LED_1_E4.BackColor = System.Drawing.Color.Red;
            this.LED_1_E4.FillColor = System.Drawing.Color.Red;
            this.LED_1_E4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_E4.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_E4)).Name = "LED_1_E4";
            this.LED_1_E4.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_E4
            // 
            this.LED_2_E4.BackColor = System.Drawing.Color.Red;
            this.LED_2_E4.FillColor = System.Drawing.Color.Red;
            this.LED_2_E4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_E4.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_E4)).Name = "LED_2_E4";
            this.LED_2_E4.Size = new System.Drawing.Size(7, 5);
            // 
            // panelD4
            // 
            this.panelD4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelD4.Controls.Add(this.textD4);
            this.panelD4.Controls.Add(this.shapeContainerD4);
            this.panelD4.Location = new System.Drawing.Point(234, 150);
            this.panelD4.Margin = new System.Windows.Forms.Padding(4);
            this.panelD4.Name = "panelD4";
            this.panelD4.Size = new System.Drawing.Size(66, 35);
            this.panelD4.TabIndex = 271;
            // 
            // textD4
            // 
            this.textD4.BackColor = System.Drawing.SystemColors.Window;
            this.textD4.Location = new System.Drawing.Point(4, 2);
            this.textD4.Margin = new System.Windows.Forms.Padding(4);
            this.textD4.Name = "textD4";
            this.textD4.ReadOnly = true;
            this.textD4.Size = new System.Drawing.Size(56, 22);
            this.textD4.TabIndex = 17;
            this.textD4.TabStop = false;
            this.textD4.TextChanged += new System.EventHandler(this.textD4_TextChanged);
            this.textD4.Leave += new System.EventHandler(this.textD4_Leave);
            // 
            // shapeContainerD4
            // 
            this.shapeContainerD4.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerD4.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerD4.Name = "shapeContainerD4";
            this.shapeContainerD4.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_D4,
            this.LED_2_D4,
            this.LED_3_D4});
            this.shapeContainerD4.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerD4.TabIndex = 2;
            this.shapeContainerD4.TabStop = false;
            // 
            // LED_1_D4
            // 
            this.LED_1_D4.BackColor = System.Drawing.Color.Red;
            this.LED_1_D4.FillColor = System.Drawing.Color.Red;
            this.LED_1_D4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_D4.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_D4)).Name = "LED_1_D4";
            this.LED_1_D4.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_D4
            // 
            this.LED_2_D4.BackColor = System.Drawing.Color.Red;
            this.LED_2_D4.FillColor = System.Drawing.Color.Red;
            this.LED_2_D4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_D4.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_D4)).Name = "LED_2_D4";
            this.LED_2_D4.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_D4
            // 
            this.LED_3_D4.BackColor = System.Drawing.Color.Red;
            this.LED_3_D4.FillColor = System.Drawing.Color.Red;
            this.LED_3_D4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_3_D4.Location = new System.Drawing.Point(29, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_D4)).Name = "LED_3_D4";
            this.LED_3_D4.Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_D4)).Visible = false;
            // 
            // panelC4
            // 
            this.panelC4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelC4.Controls.Add(this.textC4);
            this.panelC4.Controls.Add(this.shapeContainerC4);
            this.panelC4.Location = new System.Drawing.Point(234, 116);
            this.panelC4.Margin = new System.Windows.Forms.Padding(4);
            this.panelC4.Name = "panelC4";
            this.panelC4.Size = new System.Drawing.Size(66, 35);
            this.panelC4.TabIndex = 270;
            // 
            // textC4
            // 
            this.textC4.BackColor = System.Drawing.SystemColors.Window;
            this.textC4.Location = new System.Drawing.Point(4, 2);
            this.textC4.Margin = new System.Windows.Forms.Padding(4);
            this.textC4.Name = "textC4";
            this.textC4.ReadOnly = true;
            this.textC4.Size = new System.Drawing.Size(56, 22);
            this.textC4.TabIndex = 83;
            this.textC4.TabStop = false;
            this.textC4.TextChanged += new System.EventHandler(this.textC4_TextChanged);
            this.textC4.Leave += new System.EventHandler(this.textC4_Leave);
            // 
            // shapeContainerC4
            // 
            this.shapeContainerC4.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerC4.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerC4.Name = "shapeContainerC4";
            this.shapeContainerC4.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_C4,
            this.LED_2_C4,
            this.LED_3_C4});
            this.shapeContainerC4.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerC4.TabIndex = 2;
            this.shapeContainerC4.TabStop = false;
            // 
            // LED_1_C4
            // 
            this.LED_1_C4.BackColor = System.Drawing.Color.Red;
            this.LED_1_C4.FillColor = System.Drawing.Color.Red;
            this.LED_1_C4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_C4.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_C4)).Name = "LED_1_C4";
            this.LED_1_C4.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_C4
            // 
            this.LED_2_C4.BackColor = System.Drawing.Color.Red;
            this.LED_2_C4.FillColor = System.Drawing.Color.Red;
            this.LED_2_C4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_C4.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_C4)).Name = "LED_2_C4";
            this.LED_2_C4.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_C4
            // 
            this.LED_3_C4.BackColor = System.Drawing.Color.Red;
            this.LED_3_C4.FillColor = System.Drawing.Color.Red;
            this.LED_3_C4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_3_C4.Location = new System.Drawing.Point(29, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_C4)).Name = "LED_3_C4";
            this.LED_3_C4.Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_C4)).Visible = false;
            // 
            // panelB4
            // 
            this.panelB4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelB4.Controls.Add(this.textB4);
            this.panelB4.Controls.Add(this.shapeContainerB4);
            this.panelB4.Location = new System.Drawing.Point(234, 82);
            this.panelB4.Margin = new System.Windows.Forms.Padding(4);
            this.panelB4.Name = "panelB4";
            this.panelB4.Size = new System.Drawing.Size(66, 35);
            this.panelB4.TabIndex = 269;
            // 
            // textB4
            // 
            this.textB4.BackColor = System.Drawing.SystemColors.Window;
            this.textB4.Location = new System.Drawing.Point(4, 2);
            this.textB4.Margin = new System.Windows.Forms.Padding(4);
            this.textB4.Name = "textB4";
            this.textB4.ReadOnly = true;
            this.textB4.Size = new System.Drawing.Size(56, 22);
            this.textB4.TabIndex = 59;
            this.textB4.TabStop = false;
            this.textB4.TextChanged += new System.EventHandler(this.textB4_TextChanged);
            this.textB4.Leave += new System.EventHandler(this.textB4_Leave);
            // 
            // shapeContainerB4
            // 
            this.shapeContainerB4.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB4.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerB4.Name = "shapeContainerB4";
            this.shapeContainerB4.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_B4,
            this.LED_2_B4,
            this.LED_3_B4});
            this.shapeContainerB4.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerB4.TabIndex = 2;
            this.shapeContainerB4.TabStop = false;
            // 
            // LED_1_B4
            // 
            this.LED_1_B4.BackColor = System.Drawing.Color.Red;
            this.LED_1_B4.FillColor = System.Drawing.Color.Red;
            this.LED_1_B4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_B4.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_B4)).Name = "LED_1_B4";
            this.LED_1_B4.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_B4
            // 
            this.LED_2_B4.BackColor = System.Drawing.Color.Red;
            this.LED_2_B4.FillColor = System.Drawing.Color.Red;
            this.LED_2_B4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_B4.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_B4)).Name = "LED_2_B4";
            this.LED_2_B4.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_B4
            // 
            this.LED_3_B4.BackColor = System.Drawing.Color.Red;
            this.LED_3_B4.FillColor = System.Drawing.Color.Red;
            this.LED_3_B4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_3_B4.Location = new System.Drawing.Point(29, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_B4)).Name = "LED_3_B4";
            this.LED_3_B4.Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_B4)).Visible = false;
            // 
            // panelA4
            // 
            this.panelA4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelA4.Controls.Add(this.textA4);
            this.panelA4.Controls.Add(this.shapeContainerA4);
            this.panelA4.Location = new System.Drawing.Point(234, 48);
            this.panelA4.Margin = new System.Windows.Forms.Padding(4);
            this.panelA4.Name = "panelA4";
            this.panelA4.Size = new System.Drawing.Size(66, 35);
            this.panelA4.TabIndex = 268;
            // 
            // textA4
            // 
            this.textA4.BackColor = System.Drawing.SystemColors.Window;
            this.textA4.Location = new System.Drawing.Point(4, 2);
            this.textA4.Margin = new System.Windows.Forms.Padding(4);
            this.textA4.Name = "textA4";
            this.textA4.ReadOnly = true;
            this.textA4.Size = new System.Drawing.Size(56, 22);
            this.textA4.TabIndex = 35;
            this.textA4.TabStop = false;
            this.textA4.TextChanged += new System.EventHandler(this.textA4_TextChanged);
            this.textA4.Leave += new System.EventHandler(this.textA4_Leave);
            // 
            // shapeContainerA4
            // 
            this.shapeContainerA4.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA4.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerA4.Name = "shapeContainerA4";
            this.shapeContainerA4.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
            this.LED_1_A4,
            this.LED_2_A4,
            this.LED_3_A4});
            this.shapeContainerA4.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerA4.TabIndex = 2;
            this.shapeContainerA4.TabStop = false;
            // 
            // LED_1_A4
            // 
            this.LED_1_A4.BackColor = System.Drawing.Color.Red;
            this.LED_1_A4.FillColor = System.Drawing.Color.Red;
            this.LED_1_A4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_A4.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_A4)).Name = "LED_1_A4";
            this.LED_1_A4.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_A4
            // 
            this.LED_2_A4.BackColor = System.Drawing.Color.Red;
            this.LED_2_A4.FillColor = System.Drawing.Color.Red;
            this.LED_2_A4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_A4.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_A4)).Name = "LED_2_A4";
            this.LED_2_A4.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_3_A4
            // 
            this.LED_3_A4.BackColor = System.Drawing.Color.Red;
            this.LED_3_A4.FillColor = System.Drawing.Color.Red;
            this.LED_3_A4.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_3_A4.Location = new System.Drawing.Point(29, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_A4)).Name = "LED_3_A4";
            this.LED_3_A4.Size = new System.Drawing.Size(7, 5);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_3_A4)).Visible = false;
            // 
            // panelH3
            // 
            this.panelH3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelH3.Controls.Add(this.textH3);
            this.panelH3.Controls.Add(this.shapeContainerH3);
            this.panelH3.Location = new System.Drawing.Point(169, 286);
            this.panelH3.Margin = new System.Windows.Forms.Padding(4);
            this.panelH3.Name = "panelH3";
            this.panelH3.Size = new System.Drawing.Size(66, 35);
            this.panelH3.TabIndex = 267;
            // 
            // textH3
            // 
            this.textH3.BackColor = System.Drawing.SystemColors.Window;
            this.textH3.Location = new System.Drawing.Point(4, 2);
            this.textH3.Margin = new System.Windows.Forms.Padding(4);
            this.textH3.Name = "textH3";
            this.textH3.ReadOnly = true;
            this.textH3.Size = new System.Drawing.Size(56, 22);
            this.textH3.TabIndex = 201;
            this.textH3.TabStop = false;
            this.textH3.TextChanged += new System.EventHandler(this.textH3_TextChanged);
            this.textH3.Leave += new System.EventHandler(this.textH3_Leave);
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
            this.LED_1_H3.BackColor = System.Drawing.Color.Red;
            this.LED_1_H3.FillColor = System.Drawing.Color.Red;
            this.LED_1_H3.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_H3.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_H3)).Name = "LED_1_H3";
            this.LED_1_H3.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_H3
            // 
            this.LED_2_H3.BackColor = System.Drawing.Color.Red;
            this.LED_2_H3.FillColor = System.Drawing.Color.Red;
            this.LED_2_H3.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_H3.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_H3)).Name = "LED_2_H3";
            this.LED_2_H3.Size = new System.Drawing.Size(7, 5);
            // 
            // panelG3
            // 
            this.panelG3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelG3.Controls.Add(this.textG3);
            this.panelG3.Controls.Add(this.shapeContainerG3);
            this.panelG3.Location = new System.Drawing.Point(169, 252);
            this.panelG3.Margin = new System.Windows.Forms.Padding(4);
            this.panelG3.Name = "panelG3";
            this.panelG3.Size = new System.Drawing.Size(66, 35);
            this.panelG3.TabIndex = 266;
            // 
            // textG3
            // 
            this.textG3.BackColor = System.Drawing.SystemColors.Window;
            this.textG3.Location = new System.Drawing.Point(4, 3);
            this.textG3.Margin = new System.Windows.Forms.Padding(4);
            this.textG3.Name = "textG3";
            this.textG3.ReadOnly = true;
            this.textG3.Size = new System.Drawing.Size(56, 22);
            this.textG3.TabIndex = 177;
            this.textG3.TabStop = false;
            this.textG3.TextChanged += new System.EventHandler(this.textG3_TextChanged);
            this.textG3.Leave += new System.EventHandler(this.textG3_Leave);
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
            this.LED_1_G3.BackColor = System.Drawing.Color.Red;
            this.LED_1_G3.FillColor = System.Drawing.Color.Red;
            this.LED_1_G3.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_G3.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_G3)).Name = "LED_1_G3";
            this.LED_1_G3.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_G3
            // 
            this.LED_2_G3.BackColor = System.Drawing.Color.Red;
            this.LED_2_G3.FillColor = System.Drawing.Color.Red;
            this.LED_2_G3.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_G3.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_G3)).Name = "LED_2_G3";
            this.LED_2_G3.Size = new System.Drawing.Size(7, 5);
            // 
            // panelF3
            // 
            this.panelF3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF3.Controls.Add(this.textF3);
            this.panelF3.Controls.Add(this.shapeContainerF3);
            this.panelF3.Location = new System.Drawing.Point(169, 218);
            this.panelF3.Margin = new System.Windows.Forms.Padding(4);
            this.panelF3.Name = "panelF3";
            this.panelF3.Size = new System.Drawing.Size(66, 35);
            this.panelF3.TabIndex = 265;
            // 
            // textF3
            // 
            this.textF3.BackColor = System.Drawing.SystemColors.Window;
            this.textF3.Location = new System.Drawing.Point(4, 2);
            this.textF3.Margin = new System.Windows.Forms.Padding(4);
            this.textF3.Name = "textF3";
            this.textF3.ReadOnly = true;
            this.textF3.Size = new System.Drawing.Size(56, 22);
            this.textF3.TabIndex = 153;
            this.textF3.TabStop = false;
            this.textF3.TextChanged += new System.EventHandler(this.textF3_TextChanged);
            this.textF3.Leave += new System.EventHandler(this.textF3_Leave);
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
            this.LED_1_F3.BackColor = System.Drawing.Color.Red;
            this.LED_1_F3.FillColor = System.Drawing.Color.Red;
            this.LED_1_F3.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_1_F3.Location = new System.Drawing.Point(5, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_1_F3)).Name = "LED_1_F3";
            this.LED_1_F3.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_F3
            // 
            this.LED_2_F3.BackColor = System.Drawing.Color.Red;
            this.LED_2_F3.FillColor = System.Drawing.Color.Red;
            this.LED_2_F3.FillStyle = ((Microsoft.VisualBasic.PowerPacks.FillStyle)(-1));
            this.LED_2_F3.Location = new System.Drawing.Point(17, 25);
            ((Microsoft.VisualBasic.PowerPacks.Shape)(this.LED_2_F3)).Name = "LED_2_F3";
            this.LED_2_F3.Size = new System.Drawing.Size(7, 5);
}
}
}
