/*
 * Builds grid cells, each a bordered panel with a read-only text box and two or three red LED
 * shapes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.VisualBasic.PowerPacks;
using XFE.Infrastructure;

namespace TorviNia
{
    public partial class CalibrationTabCtrl : UserControl
    {
        /// <summary>
        /// Third LEDs start hidden; cells step 34 pixels down and 65 across.
        /// </summary>
        private void InitializeComponentPart6()
        {
            // panelE3
            this.panelE3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE3.Controls.Add(this.textE3);
            this.panelE3.Controls.Add(this.shapeContainerE3);
            this.panelE3.Location = new System.Drawing.Point(169, 184);
            this.panelE3.Margin = new System.Windows.Forms.Padding(4);
            this.panelE3.Name = "panelE3";
            this.panelE3.Size = new System.Drawing.Size(66, 35);
            this.panelE3.TabIndex = 264;
            // textE3
            this.textE3.BackColor = System.Drawing.SystemColors.Window;
            this.textE3.Location = new System.Drawing.Point(4, 2);
            this.textE3.Margin = new System.Windows.Forms.Padding(4);
            this.textE3.Name = "textE3";
            this.textE3.ReadOnly = true;
            this.textE3.Size = new System.Drawing.Size(56, 22);
            this.textE3.TabIndex = 129;
            this.textE3.TabStop = false;
            this.textE3.TextChanged += new System.EventHandler(this.textE3_TextChanged);
            this.textE3.Leave += new System.EventHandler(this.textE3_Leave);
            // shapeContainerE3
            this.shapeContainerE3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerE3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerE3.Name = "shapeContainerE3";
            this.shapeContainerE3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_E3, this.LED_2_E3 });
            this.shapeContainerE3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerE3.TabIndex = 2;
            this.shapeContainerE3.TabStop = false;
            // LED_1_E3
            this.LED_1_E3.BackColor = System.Drawing.Color.Red;
            this.LED_1_E3.FillColor = System.Drawing.Color.Red;
            this.LED_1_E3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_E3.Location = new System.Drawing.Point(5, 25);
            this.LED_1_E3.Name = "LED_1_E3";
            this.LED_1_E3.Size = new System.Drawing.Size(7, 5);
            // LED_2_E3
            this.LED_2_E3.BackColor = System.Drawing.Color.Red;
            this.LED_2_E3.FillColor = System.Drawing.Color.Red;
            this.LED_2_E3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_E3.Location = new System.Drawing.Point(17, 25);
            this.LED_2_E3.Name = "LED_2_E3";
            this.LED_2_E3.Size = new System.Drawing.Size(7, 5);
            // panelD3
            this.panelD3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelD3.Controls.Add(this.textD3);
            this.panelD3.Controls.Add(this.shapeContainerD3);
            this.panelD3.Location = new System.Drawing.Point(169, 150);
            this.panelD3.Margin = new System.Windows.Forms.Padding(4);
            this.panelD3.Name = "panelD3";
            this.panelD3.Size = new System.Drawing.Size(66, 35);
            this.panelD3.TabIndex = 263;
            // textD3
            this.textD3.BackColor = System.Drawing.SystemColors.Window;
            this.textD3.Location = new System.Drawing.Point(4, 2);
            this.textD3.Margin = new System.Windows.Forms.Padding(4);
            this.textD3.Name = "textD3";
            this.textD3.ReadOnly = true;
            this.textD3.Size = new System.Drawing.Size(56, 22);
            this.textD3.TabIndex = 105;
            this.textD3.TabStop = false;
            this.textD3.TextChanged += new System.EventHandler(this.textD3_TextChanged);
            this.textD3.Leave += new System.EventHandler(this.textD3_Leave);
            // shapeContainerD3
            this.shapeContainerD3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerD3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerD3.Name = "shapeContainerD3";
            this.shapeContainerD3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_D3, this.LED_2_D3, this.LED_3_D3 });
            this.shapeContainerD3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerD3.TabIndex = 2;
            this.shapeContainerD3.TabStop = false;
            // LED_1_D3
            this.LED_1_D3.BackColor = System.Drawing.Color.Red;
            this.LED_1_D3.FillColor = System.Drawing.Color.Red;
            this.LED_1_D3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_D3.Location = new System.Drawing.Point(5, 25);
            this.LED_1_D3.Name = "LED_1_D3";
            this.LED_1_D3.Size = new System.Drawing.Size(7, 5);
            // LED_2_D3
            this.LED_2_D3.BackColor = System.Drawing.Color.Red;
            this.LED_2_D3.FillColor = System.Drawing.Color.Red;
            this.LED_2_D3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_D3.Location = new System.Drawing.Point(17, 25);
            this.LED_2_D3.Name = "LED_2_D3";
            this.LED_2_D3.Size = new System.Drawing.Size(7, 5);
            // LED_3_D3
            this.LED_3_D3.BackColor = System.Drawing.Color.Red;
            this.LED_3_D3.FillColor = System.Drawing.Color.Red;
            this.LED_3_D3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_D3.Location = new System.Drawing.Point(29, 25);
            this.LED_3_D3.Name = "LED_3_D3";
            this.LED_3_D3.Size = new System.Drawing.Size(7, 5);
            this.LED_3_D3.Visible = false;
            // panelC3
            this.panelC3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelC3.Controls.Add(this.textC3);
            this.panelC3.Controls.Add(this.shapeContainerC3);
            this.panelC3.Location = new System.Drawing.Point(169, 116);
            this.panelC3.Margin = new System.Windows.Forms.Padding(4);
            this.panelC3.Name = "panelC3";
            this.panelC3.Size = new System.Drawing.Size(66, 35);
            this.panelC3.TabIndex = 262;
            // textC3
            this.textC3.BackColor = System.Drawing.SystemColors.Window;
            this.textC3.Location = new System.Drawing.Point(4, 2);
            this.textC3.Margin = new System.Windows.Forms.Padding(4);
            this.textC3.Name = "textC3";
            this.textC3.ReadOnly = true;
            this.textC3.Size = new System.Drawing.Size(56, 22);
            this.textC3.TabIndex = 81;
            this.textC3.TabStop = false;
            this.textC3.TextChanged += new System.EventHandler(this.textC3_TextChanged);
            this.textC3.Leave += new System.EventHandler(this.textC3_Leave);
            // shapeContainerC3
            this.shapeContainerC3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerC3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerC3.Name = "shapeContainerC3";
            this.shapeContainerC3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_C3, this.LED_2_C3, this.LED_3_C3 });
            this.shapeContainerC3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerC3.TabIndex = 2;
            this.shapeContainerC3.TabStop = false;
            // LED_1_C3
            this.LED_1_C3.BackColor = System.Drawing.Color.Red;
            this.LED_1_C3.FillColor = System.Drawing.Color.Red;
            this.LED_1_C3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_C3.Location = new System.Drawing.Point(5, 25);
            this.LED_1_C3.Name = "LED_1_C3";
            this.LED_1_C3.Size = new System.Drawing.Size(7, 5);
            // LED_2_C3
            this.LED_2_C3.BackColor = System.Drawing.Color.Red;
            this.LED_2_C3.FillColor = System.Drawing.Color.Red;
            this.LED_2_C3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_C3.Location = new System.Drawing.Point(17, 25);
            this.LED_2_C3.Name = "LED_2_C3";
            this.LED_2_C3.Size = new System.Drawing.Size(7, 5);
            // LED_3_C3
            this.LED_3_C3.BackColor = System.Drawing.Color.Red;
            this.LED_3_C3.FillColor = System.Drawing.Color.Red;
            this.LED_3_C3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_C3.Location = new System.Drawing.Point(29, 25);
            this.LED_3_C3.Name = "LED_3_C3";
            this.LED_3_C3.Size = new System.Drawing.Size(7, 5);
            this.LED_3_C3.Visible = false;
            // panelB3
            this.panelB3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelB3.Controls.Add(this.textB3);
            this.panelB3.Controls.Add(this.shapeContainerB3);
            this.panelB3.Location = new System.Drawing.Point(169, 82);
            this.panelB3.Margin = new System.Windows.Forms.Padding(4);
            this.panelB3.Name = "panelB3";
            this.panelB3.Size = new System.Drawing.Size(66, 35);
            this.panelB3.TabIndex = 261;
            // textB3
            this.textB3.BackColor = System.Drawing.SystemColors.Window;
            this.textB3.Location = new System.Drawing.Point(4, 2);
            this.textB3.Margin = new System.Windows.Forms.Padding(4);
            this.textB3.Name = "textB3";
            this.textB3.ReadOnly = true;
            this.textB3.Size = new System.Drawing.Size(56, 22);
            this.textB3.TabIndex = 57;
            this.textB3.TabStop = false;
            this.textB3.TextChanged += new System.EventHandler(this.textB3_TextChanged);
            this.textB3.Leave += new System.EventHandler(this.textB3_Leave);
            // shapeContainerB3
            this.shapeContainerB3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerB3.Name = "shapeContainerB3";
            this.shapeContainerB3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_B3, this.LED_2_B3, this.LED_3_B3 });
            this.shapeContainerB3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerB3.TabIndex = 2;
            this.shapeContainerB3.TabStop = false;
            // LED_1_B3
            this.LED_1_B3.BackColor = System.Drawing.Color.Red;
            this.LED_1_B3.FillColor = System.Drawing.Color.Red;
            this.LED_1_B3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_B3.Location = new System.Drawing.Point(5, 25);
            this.LED_1_B3.Name = "LED_1_B3";
            this.LED_1_B3.Size = new System.Drawing.Size(7, 5);
            // LED_2_B3
            this.LED_2_B3.BackColor = System.Drawing.Color.Red;
            this.LED_2_B3.FillColor = System.Drawing.Color.Red;
            this.LED_2_B3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_B3.Location = new System.Drawing.Point(17, 25);
            this.LED_2_B3.Name = "LED_2_B3";
            this.LED_2_B3.Size = new System.Drawing.Size(7, 5);
            // LED_3_B3
            this.LED_3_B3.BackColor = System.Drawing.Color.Red;
            this.LED_3_B3.FillColor = System.Drawing.Color.Red;
            this.LED_3_B3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_B3.Location = new System.Drawing.Point(29, 25);
            this.LED_3_B3.Name = "LED_3_B3";
            this.LED_3_B3.Size = new System.Drawing.Size(7, 5);
            this.LED_3_B3.Visible = false;
            // panelA3
            this.panelA3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelA3.Controls.Add(this.textA3);
            this.panelA3.Controls.Add(this.shapeContainerA3);
            this.panelA3.Location = new System.Drawing.Point(169, 48);
            this.panelA3.Margin = new System.Windows.Forms.Padding(4);
            this.panelA3.Name = "panelA3";
            this.panelA3.Size = new System.Drawing.Size(66, 35);
            this.panelA3.TabIndex = 260;
            // textA3
            this.textA3.BackColor = System.Drawing.SystemColors.Window;
            this.textA3.Location = new System.Drawing.Point(4, 2);
            this.textA3.Margin = new System.Windows.Forms.Padding(4);
            this.textA3.Name = "textA3";
            this.textA3.ReadOnly = true;
            this.textA3.Size = new System.Drawing.Size(56, 22);
            this.textA3.TabIndex = 33;
            this.textA3.TabStop = false;
            this.textA3.TextChanged += new System.EventHandler(this.textA3_TextChanged);
            this.textA3.Leave += new System.EventHandler(this.textA3_Leave);
            // shapeContainerA3
            this.shapeContainerA3.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA3.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerA3.Name = "shapeContainerA3";
            this.shapeContainerA3.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_A3, this.LED_2_A3, this.LED_3_A3 });
            this.shapeContainerA3.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerA3.TabIndex = 2;
            this.shapeContainerA3.TabStop = false;
            // LED_1_A3
            this.LED_1_A3.BackColor = System.Drawing.Color.Red;
            this.LED_1_A3.FillColor = System.Drawing.Color.Red;
            this.LED_1_A3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_A3.Location = new System.Drawing.Point(5, 25);
            this.LED_1_A3.Name = "LED_1_A3";
            this.LED_1_A3.Size = new System.Drawing.Size(7, 5);
            // LED_2_A3
            this.LED_2_A3.BackColor = System.Drawing.Color.Red;
            this.LED_2_A3.FillColor = System.Drawing.Color.Red;
            this.LED_2_A3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_A3.Location = new System.Drawing.Point(17, 25);
            this.LED_2_A3.Name = "LED_2_A3";
            this.LED_2_A3.Size = new System.Drawing.Size(7, 5);
            // LED_3_A3
            this.LED_3_A3.BackColor = System.Drawing.Color.Red;
            this.LED_3_A3.FillColor = System.Drawing.Color.Red;
            this.LED_3_A3.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_A3.Location = new System.Drawing.Point(29, 25);
            this.LED_3_A3.Name = "LED_3_A3";
            this.LED_3_A3.Size = new System.Drawing.Size(7, 5);
            this.LED_3_A3.Visible = false;
            // panelH2
            this.panelH2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelH2.Controls.Add(this.textH2);
            this.panelH2.Controls.Add(this.shapeContainerH2);
            this.panelH2.Location = new System.Drawing.Point(104, 286);
            this.panelH2.Margin = new System.Windows.Forms.Padding(4);
            this.panelH2.Name = "panelH2";
            this.panelH2.Size = new System.Drawing.Size(66, 35);
            this.panelH2.TabIndex = 259;
            // textH2
            this.textH2.BackColor = System.Drawing.SystemColors.Window;
            this.textH2.Location = new System.Drawing.Point(4, 2);
            this.textH2.Margin = new System.Windows.Forms.Padding(4);
            this.textH2.Name = "textH2";
            this.textH2.ReadOnly = true;
            this.textH2.Size = new System.Drawing.Size(56, 22);
            this.textH2.TabIndex = 199;
            this.textH2.TabStop = false;
            this.textH2.TextChanged += new System.EventHandler(this.textH2_TextChanged);
            this.textH2.Leave += new System.EventHandler(this.textH2_Leave);
            // shapeContainerH2
            this.shapeContainerH2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerH2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerH2.Name = "shapeContainerH2";
            this.shapeContainerH2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_H2, this.LED_2_H2 });
            this.shapeContainerH2.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerH2.TabIndex = 2;
            this.shapeContainerH2.TabStop = false;
            // LED_1_H2
            this.LED_1_H2.BackColor = System.Drawing.Color.Red;
            this.LED_1_H2.FillColor = System.Drawing.Color.Red;
            this.LED_1_H2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_H2.Location = new System.Drawing.Point(5, 25);
            this.LED_1_H2.Name = "LED_1_H2";
            this.LED_1_H2.Size = new System.Drawing.Size(7, 5);
            // LED_2_H2
            this.LED_2_H2.BackColor = System.Drawing.Color.Red;
            this.LED_2_H2.FillColor = System.Drawing.Color.Red;
            this.LED_2_H2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_H2.Location = new System.Drawing.Point(17, 25);
            this.LED_2_H2.Name = "LED_2_H2";
            this.LED_2_H2.Size = new System.Drawing.Size(7, 5);
            // panelG2
            this.panelG2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelG2.Controls.Add(this.textG2);
            this.panelG2.Controls.Add(this.shapeContainerG2);
            this.panelG2.Location = new System.Drawing.Point(104, 252);
            this.panelG2.Margin = new System.Windows.Forms.Padding(4);
            this.panelG2.Name = "panelG2";
            this.panelG2.Size = new System.Drawing.Size(66, 35);
            this.panelG2.TabIndex = 258;
            // textG2
            this.textG2.BackColor = System.Drawing.SystemColors.Window;
            this.textG2.Location = new System.Drawing.Point(4, 2);
            this.textG2.Margin = new System.Windows.Forms.Padding(4);
            this.textG2.Name = "textG2";
            this.textG2.ReadOnly = true;
            this.textG2.Size = new System.Drawing.Size(56, 22);
            this.textG2.TabIndex = 175;
            this.textG2.TabStop = false;
            this.textG2.TextChanged += new System.EventHandler(this.textG2_TextChanged);
            this.textG2.Leave += new System.EventHandler(this.textG2_Leave);
            // shapeContainerG2
            this.shapeContainerG2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerG2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerG2.Name = "shapeContainerG2";
            this.shapeContainerG2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_G2, this.LED_2_G2 });
            this.shapeContainerG2.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerG2.TabIndex = 2;
            this.shapeContainerG2.TabStop = false;
            // LED_1_G2
            this.LED_1_G2.BackColor = System.Drawing.Color.Red;
            this.LED_1_G2.FillColor = System.Drawing.Color.Red;
            this.LED_1_G2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_G2.Location = new System.Drawing.Point(5, 25);
            this.LED_1_G2.Name = "LED_1_G2";
            this.LED_1_G2.Size = new System.Drawing.Size(7, 5);
            // LED_2_G2
            this.LED_2_G2.BackColor = System.Drawing.Color.Red;
            this.LED_2_G2.FillColor = System.Drawing.Color.Red;
            this.LED_2_G2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_G2.Location = new System.Drawing.Point(17, 25);
            this.LED_2_G2.Name = "LED_2_G2";
            this.LED_2_G2.Size = new System.Drawing.Size(7, 5);
            // panelF2
            this.panelF2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF2.Controls.Add(this.textF2);
            this.panelF2.Controls.Add(this.shapeContainerF2);
            this.panelF2.Location = new System.Drawing.Point(104, 218);
            this.panelF2.Margin = new System.Windows.Forms.Padding(4);
            this.panelF2.Name = "panelF2";
            this.panelF2.Size = new System.Drawing.Size(66, 35);
            this.panelF2.TabIndex = 257;
            // textF2
            this.textF2.BackColor = System.Drawing.SystemColors.Window;
            this.textF2.Location = new System.Drawing.Point(4, 2);
            this.textF2.Margin = new System.Windows.Forms.Padding(4);
            this.textF2.Name = "textF2";
            this.textF2.ReadOnly = true;
            this.textF2.Size = new System.Drawing.Size(56, 22);
            this.textF2.TabIndex = 151;
            this.textF2.TabStop = false;
            this.textF2.TextChanged += new System.EventHandler(this.textF2_TextChanged);
            this.textF2.Leave += new System.EventHandler(this.textF2_Leave);
            // shapeContainerF2
            this.shapeContainerF2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerF2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerF2.Name = "shapeContainerF2";
            this.shapeContainerF2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_F2, this.LED_2_F2 });
            this.shapeContainerF2.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerF2.TabIndex = 2;
            this.shapeContainerF2.TabStop = false;
            // LED_1_F2
            this.LED_1_F2.BackColor = System.Drawing.Color.Red;
            this.LED_1_F2.FillColor = System.Drawing.Color.Red;
            this.LED_1_F2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_F2.Location = new System.Drawing.Point(5, 25);
            this.LED_1_F2.Name = "LED_1_F2";
            this.LED_1_F2.Size = new System.Drawing.Size(7, 5);
            // LED_2_F2
            this.LED_2_F2.BackColor = System.Drawing.Color.Red;
            this.LED_2_F2.FillColor = System.Drawing.Color.Red;
            this.LED_2_F2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_F2.Location = new System.Drawing.Point(17, 25);
            this.LED_2_F2.Name = "LED_2_F2";
            this.LED_2_F2.Size = new System.Drawing.Size(7, 5);
            // panelE2
            this.panelE2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE2.Controls.Add(this.textE2);
            this.panelE2.Controls.Add(this.shapeContainerE2);
            this.panelE2.Location = new System.Drawing.Point(104, 184);
            this.panelE2.Margin = new System.Windows.Forms.Padding(4);
            this.panelE2.Name = "panelE2";
            this.panelE2.Size = new System.Drawing.Size(66, 35);
            this.panelE2.TabIndex = 256;
            // textE2
            this.textE2.BackColor = System.Drawing.SystemColors.Window;
            this.textE2.Location = new System.Drawing.Point(4, 2);
            this.textE2.Margin = new System.Windows.Forms.Padding(4);
            this.textE2.Name = "textE2";
            this.textE2.ReadOnly = true;
            this.textE2.Size = new System.Drawing.Size(56, 22);
            this.textE2.TabIndex = 127;
            this.textE2.TabStop = false;
            this.textE2.TextChanged += new System.EventHandler(this.textE2_TextChanged);
            this.textE2.Leave += new System.EventHandler(this.textE2_Leave);
            // shapeContainerE2
            this.shapeContainerE2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerE2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerE2.Name = "shapeContainerE2";
            this.shapeContainerE2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_E2, this.LED_2_E2 });
            this.shapeContainerE2.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerE2.TabIndex = 2;
            this.shapeContainerE2.TabStop = false;
            // LED_1_E2
            this.LED_1_E2.BackColor = System.Drawing.Color.Red;
            this.LED_1_E2.FillColor = System.Drawing.Color.Red;
            this.LED_1_E2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_E2.Location = new System.Drawing.Point(5, 25);
            this.LED_1_E2.Name = "LED_1_E2";
            this.LED_1_E2.Size = new System.Drawing.Size(7, 5);
            // LED_2_E2
            this.LED_2_E2.BackColor = System.Drawing.Color.Red;
            this.LED_2_E2.FillColor = System.Drawing.Color.Red;
            this.LED_2_E2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_E2.Location = new System.Drawing.Point(17, 25);
            this.LED_2_E2.Name = "LED_2_E2";
            this.LED_2_E2.Size = new System.Drawing.Size(7, 5);
            // panelD2
            this.panelD2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelD2.Controls.Add(this.textD2);
            this.panelD2.Controls.Add(this.shapeContainerD2);
            this.panelD2.Location = new System.Drawing.Point(104, 150);
            this.panelD2.Margin = new System.Windows.Forms.Padding(4);
            this.panelD2.Name = "panelD2";
            this.panelD2.Size = new System.Drawing.Size(66, 35);
            this.panelD2.TabIndex = 255;
            // textD2
            this.textD2.BackColor = System.Drawing.SystemColors.Window;
            this.textD2.Location = new System.Drawing.Point(4, 2);
            this.textD2.Margin = new System.Windows.Forms.Padding(4);
            this.textD2.Name = "textD2";
            this.textD2.ReadOnly = true;
            this.textD2.Size = new System.Drawing.Size(56, 22);
            this.textD2.TabIndex = 103;
            this.textD2.TabStop = false;
            this.textD2.TextChanged += new System.EventHandler(this.textD2_TextChanged);
            this.textD2.Leave += new System.EventHandler(this.textD2_Leave);
            // shapeContainerD2
            this.shapeContainerD2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerD2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerD2.Name = "shapeContainerD2";
            this.shapeContainerD2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_D2, this.LED_2_D2, this.LED_3_D2 });
            this.shapeContainerD2.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerD2.TabIndex = 2;
            this.shapeContainerD2.TabStop = false;
            // LED_1_D2
            this.LED_1_D2.BackColor = System.Drawing.Color.Red;
            this.LED_1_D2.FillColor = System.Drawing.Color.Red;
            this.LED_1_D2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_D2.Location = new System.Drawing.Point(5, 25);
            this.LED_1_D2.Name = "LED_1_D2";
            this.LED_1_D2.Size = new System.Drawing.Size(7, 5);
            // LED_2_D2
            this.LED_2_D2.BackColor = System.Drawing.Color.Red;
            this.LED_2_D2.FillColor = System.Drawing.Color.Red;
            this.LED_2_D2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_D2.Location = new System.Drawing.Point(17, 25);
            this.LED_2_D2.Name = "LED_2_D2";
            this.LED_2_D2.Size = new System.Drawing.Size(7, 5);
            // LED_3_D2
            this.LED_3_D2.BackColor = System.Drawing.Color.Red;
            this.LED_3_D2.FillColor = System.Drawing.Color.Red;
            this.LED_3_D2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_D2.Location = new System.Drawing.Point(29, 25);
            this.LED_3_D2.Name = "LED_3_D2";
            this.LED_3_D2.Size = new System.Drawing.Size(7, 5);
            this.LED_3_D2.Visible = false;
            // panelC2
            this.panelC2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelC2.Controls.Add(this.textC2);
            this.panelC2.Controls.Add(this.shapeContainerC2);
            this.panelC2.Location = new System.Drawing.Point(104, 116);
            this.panelC2.Margin = new System.Windows.Forms.Padding(4);
            this.panelC2.Name = "panelC2";
            this.panelC2.Size = new System.Drawing.Size(66, 35);
            this.panelC2.TabIndex = 254;
            // textC2
            this.textC2.BackColor = System.Drawing.SystemColors.Window;
            this.textC2.Location = new System.Drawing.Point(4, 2);
            this.textC2.Margin = new System.Windows.Forms.Padding(4);
            this.textC2.Name = "textC2";
            this.textC2.ReadOnly = true;
            this.textC2.Size = new System.Drawing.Size(56, 22);
            this.textC2.TabIndex = 79;
            this.textC2.TabStop = false;
            this.textC2.TextChanged += new System.EventHandler(this.textC2_TextChanged);
            this.textC2.Leave += new System.EventHandler(this.textC2_Leave);
            // shapeContainerC2
            this.shapeContainerC2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerC2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerC2.Name = "shapeContainerC2";
            this.shapeContainerC2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_C2, this.LED_2_C2, this.LED_3_C2 });
            this.shapeContainerC2.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerC2.TabIndex = 2;
            this.shapeContainerC2.TabStop = false;
            // LED_1_C2
            this.LED_1_C2.BackColor = System.Drawing.Color.Red;
            this.LED_1_C2.FillColor = System.Drawing.Color.Red;
            this.LED_1_C2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_C2.Location = new System.Drawing.Point(5, 25);
            this.LED_1_C2.Name = "LED_1_C2";
            this.LED_1_C2.Size = new System.Drawing.Size(7, 5);
            // LED_2_C2
            this.LED_2_C2.BackColor = System.Drawing.Color.Red;
            this.LED_2_C2.FillColor = System.Drawing.Color.Red;
            this.LED_2_C2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_C2.Location = new System.Drawing.Point(17, 25);
            this.LED_2_C2.Name = "LED_2_C2";
            this.LED_2_C2.Size = new System.Drawing.Size(7, 5);
            // LED_3_C2
            this.LED_3_C2.BackColor = System.Drawing.Color.Red;
            this.LED_3_C2.FillColor = System.Drawing.Color.Red;
            this.LED_3_C2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_C2.Location = new System.Drawing.Point(29, 25);
            this.LED_3_C2.Name = "LED_3_C2";
            this.LED_3_C2.Size = new System.Drawing.Size(7, 5);
            this.LED_3_C2.Visible = false;
            // panelB2
            this.panelB2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelB2.Controls.Add(this.textB2);
            this.panelB2.Controls.Add(this.shapeContainerB2);
            this.panelB2.Location = new System.Drawing.Point(104, 82);
            this.panelB2.Margin = new System.Windows.Forms.Padding(4);
            this.panelB2.Name = "panelB2";
            this.panelB2.Size = new System.Drawing.Size(66, 35);
            this.panelB2.TabIndex = 253;
            // textB2
            this.textB2.BackColor = System.Drawing.SystemColors.Window;
            this.textB2.Location = new System.Drawing.Point(4, 2);
            this.textB2.Margin = new System.Windows.Forms.Padding(4);
            this.textB2.Name = "textB2";
            this.textB2.ReadOnly = true;
            this.textB2.Size = new System.Drawing.Size(56, 22);
            this.textB2.TabIndex = 55;
            this.textB2.TabStop = false;
            this.textB2.TextChanged += new System.EventHandler(this.textB2_TextChanged);
            this.textB2.Leave += new System.EventHandler(this.textB2_Leave);
            // shapeContainerB2
            this.shapeContainerB2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerB2.Name = "shapeContainerB2";
            this.shapeContainerB2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_B2, this.LED_2_B2, this.LED_3_B2 });
            this.shapeContainerB2.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerB2.TabIndex = 2;
            this.shapeContainerB2.TabStop = false;
            // LED_1_B2
            this.LED_1_B2.BackColor = System.Drawing.Color.Red;
            this.LED_1_B2.FillColor = System.Drawing.Color.Red;
            this.LED_1_B2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_B2.Location = new System.Drawing.Point(5, 25);
            this.LED_1_B2.Name = "LED_1_B2";
            this.LED_1_B2.Size = new System.Drawing.Size(7, 5);
            // LED_2_B2
            this.LED_2_B2.BackColor = System.Drawing.Color.Red;
            this.LED_2_B2.FillColor = System.Drawing.Color.Red;
            this.LED_2_B2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_B2.Location = new System.Drawing.Point(17, 25);
            this.LED_2_B2.Name = "LED_2_B2";
            this.LED_2_B2.Size = new System.Drawing.Size(7, 5);
            // LED_3_B2
            this.LED_3_B2.BackColor = System.Drawing.Color.Red;
            this.LED_3_B2.FillColor = System.Drawing.Color.Red;
            this.LED_3_B2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_B2.Location = new System.Drawing.Point(29, 25);
            this.LED_3_B2.Name = "LED_3_B2";
            this.LED_3_B2.Size = new System.Drawing.Size(7, 5);
            this.LED_3_B2.Visible = false;
            // panelA2
            this.panelA2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelA2.Controls.Add(this.textA2);
            this.panelA2.Controls.Add(this.shapeContainerA2);
            this.panelA2.Location = new System.Drawing.Point(104, 48);
            this.panelA2.Margin = new System.Windows.Forms.Padding(4);
            this.panelA2.Name = "panelA2";
            this.panelA2.Size = new System.Drawing.Size(66, 35);
            this.panelA2.TabIndex = 252;
            // textA2
            this.textA2.BackColor = System.Drawing.SystemColors.Window;
            this.textA2.Location = new System.Drawing.Point(4, 2);
            this.textA2.Margin = new System.Windows.Forms.Padding(4);
            this.textA2.Name = "textA2";
            this.textA2.ReadOnly = true;
            this.textA2.Size = new System.Drawing.Size(56, 22);
            this.textA2.TabIndex = 31;
            this.textA2.TabStop = false;
            this.textA2.TextChanged += new System.EventHandler(this.textA2_TextChanged);
            this.textA2.Leave += new System.EventHandler(this.textA2_Leave);
            // shapeContainerA2
            this.shapeContainerA2.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA2.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerA2.Name = "shapeContainerA2";
            this.shapeContainerA2.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_A2, this.LED_2_A2, this.LED_3_A2 });
            this.shapeContainerA2.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerA2.TabIndex = 2;
            this.shapeContainerA2.TabStop = false;
            // LED_1_A2
            this.LED_1_A2.BackColor = System.Drawing.Color.Red;
            this.LED_1_A2.FillColor = System.Drawing.Color.Red;
            this.LED_1_A2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_A2.Location = new System.Drawing.Point(5, 25);
            this.LED_1_A2.Name = "LED_1_A2";
            this.LED_1_A2.Size = new System.Drawing.Size(7, 5);
            // LED_2_A2
            this.LED_2_A2.BackColor = System.Drawing.Color.Red;
            this.LED_2_A2.FillColor = System.Drawing.Color.Red;
            this.LED_2_A2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_A2.Location = new System.Drawing.Point(17, 25);
            this.LED_2_A2.Name = "LED_2_A2";
            this.LED_2_A2.Size = new System.Drawing.Size(7, 5);
            // LED_3_A2
            this.LED_3_A2.BackColor = System.Drawing.Color.Red;
            this.LED_3_A2.FillColor = System.Drawing.Color.Red;
            this.LED_3_A2.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_3_A2.Location = new System.Drawing.Point(29, 25);
            this.LED_3_A2.Name = "LED_3_A2";
            this.LED_3_A2.Size = new System.Drawing.Size(7, 5);
            this.LED_3_A2.Visible = false;
            // panelH1
            this.panelH1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelH1.Controls.Add(this.textH1);
            this.panelH1.Controls.Add(this.shapeContainerH1);
            this.panelH1.Location = new System.Drawing.Point(39, 286);
            this.panelH1.Margin = new System.Windows.Forms.Padding(4);
            this.panelH1.Name = "panelH1";
            this.panelH1.Size = new System.Drawing.Size(66, 35);
            this.panelH1.TabIndex = 251;
            // textH1
            this.textH1.BackColor = System.Drawing.SystemColors.Window;
            this.textH1.Location = new System.Drawing.Point(4, 2);
            this.textH1.Margin = new System.Windows.Forms.Padding(4);
            this.textH1.Name = "textH1";
            this.textH1.ReadOnly = true;
            this.textH1.Size = new System.Drawing.Size(56, 22);
            this.textH1.TabIndex = 197;
            this.textH1.TabStop = false;
            this.textH1.TextChanged += new System.EventHandler(this.textH1_TextChanged);
            this.textH1.Leave += new System.EventHandler(this.textH1_Leave);
            // shapeContainerH1
            this.shapeContainerH1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerH1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerH1.Name = "shapeContainerH1";
            this.shapeContainerH1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_H1, this.LED_2_H1 });
            this.shapeContainerH1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerH1.TabIndex = 2;
            this.shapeContainerH1.TabStop = false;
            // LED_1_H1
            this.LED_1_H1.BackColor = System.Drawing.Color.Red;
            this.LED_1_H1.FillColor = System.Drawing.Color.Red;
            this.LED_1_H1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_H1.Location = new System.Drawing.Point(5, 25);
            this.LED_1_H1.Name = "LED_1_H1";
            this.LED_1_H1.Size = new System.Drawing.Size(7, 5);
            // LED_2_H1
            this.LED_2_H1.BackColor = System.Drawing.Color.Red;
            this.LED_2_H1.FillColor = System.Drawing.Color.Red;
            this.LED_2_H1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_H1.Location = new System.Drawing.Point(17, 25);
            this.LED_2_H1.Name = "LED_2_H1";
            this.LED_2_H1.Size = new System.Drawing.Size(7, 5);
            // panelG1
            this.panelG1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelG1.Controls.Add(this.textG1);
            this.panelG1.Controls.Add(this.shapeContainerG1);
            this.panelG1.Location = new System.Drawing.Point(39, 252);
            this.panelG1.Margin = new System.Windows.Forms.Padding(4);
            this.panelG1.Name = "panelG1";
            this.panelG1.Size = new System.Drawing.Size(66, 35);
            this.panelG1.TabIndex = 250;
            // textG1
            this.textG1.BackColor = System.Drawing.SystemColors.Window;
            this.textG1.Location = new System.Drawing.Point(4, 2);
            this.textG1.Margin = new System.Windows.Forms.Padding(4);
            this.textG1.Name = "textG1";
            this.textG1.ReadOnly = true;
            this.textG1.Size = new System.Drawing.Size(56, 22);
            this.textG1.TabIndex = 173;
            this.textG1.TabStop = false;
            this.textG1.TextChanged += new System.EventHandler(this.textG1_TextChanged);
            this.textG1.Leave += new System.EventHandler(this.textG1_Leave);
            // shapeContainerG1
            this.shapeContainerG1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerG1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerG1.Name = "shapeContainerG1";
            this.shapeContainerG1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_G1, this.LED_2_G1 });
            this.shapeContainerG1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerG1.TabIndex = 2;
            this.shapeContainerG1.TabStop = false;
            // LED_1_G1
            this.LED_1_G1.BackColor = System.Drawing.Color.Red;
            this.LED_1_G1.FillColor = System.Drawing.Color.Red;
            this.LED_1_G1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_G1.Location = new System.Drawing.Point(5, 25);
            this.LED_1_G1.Name = "LED_1_G1";
            this.LED_1_G1.Size = new System.Drawing.Size(7, 5);
            // LED_2_G1
            this.LED_2_G1.BackColor = System.Drawing.Color.Red;
            this.LED_2_G1.FillColor = System.Drawing.Color.Red;
            this.LED_2_G1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_G1.Location = new System.Drawing.Point(17, 25);
            this.LED_2_G1.Name = "LED_2_G1";
            this.LED_2_G1.Size = new System.Drawing.Size(7, 5);
            // panelF1
            this.panelF1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelF1.Controls.Add(this.textF1);
            this.panelF1.Controls.Add(this.shapeContainerF1);
            this.panelF1.Location = new System.Drawing.Point(39, 218);
            this.panelF1.Margin = new System.Windows.Forms.Padding(4);
            this.panelF1.Name = "panelF1";
            this.panelF1.Size = new System.Drawing.Size(66, 35);
            this.panelF1.TabIndex = 249;
            // textF1
            this.textF1.BackColor = System.Drawing.SystemColors.Window;
            this.textF1.Location = new System.Drawing.Point(4, 2);
            this.textF1.Margin = new System.Windows.Forms.Padding(4);
            this.textF1.Name = "textF1";
            this.textF1.ReadOnly = true;
            this.textF1.Size = new System.Drawing.Size(56, 22);
            this.textF1.TabIndex = 149;
            this.textF1.TabStop = false;
            this.textF1.TextChanged += new System.EventHandler(this.textF1_TextChanged);
            this.textF1.Leave += new System.EventHandler(this.textF1_Leave);
            // shapeContainerF1
            this.shapeContainerF1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerF1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerF1.Name = "shapeContainerF1";
            this.shapeContainerF1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_F1, this.LED_2_F1 });
            this.shapeContainerF1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerF1.TabIndex = 2;
            this.shapeContainerF1.TabStop = false;
            // LED_1_F1
            this.LED_1_F1.BackColor = System.Drawing.Color.Red;
            this.LED_1_F1.FillColor = System.Drawing.Color.Red;
            this.LED_1_F1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_F1.Location = new System.Drawing.Point(5, 25);
            this.LED_1_F1.Name = "LED_1_F1";
            this.LED_1_F1.Size = new System.Drawing.Size(7, 5);
            // LED_2_F1
            this.LED_2_F1.BackColor = System.Drawing.Color.Red;
            this.LED_2_F1.FillColor = System.Drawing.Color.Red;
            this.LED_2_F1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_F1.Location = new System.Drawing.Point(17, 25);
            this.LED_2_F1.Name = "LED_2_F1";
            this.LED_2_F1.Size = new System.Drawing.Size(7, 5);
            // panelE1
            this.panelE1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelE1.Controls.Add(this.textE1);
            this.panelE1.Controls.Add(this.shapeContainerE1);
            this.panelE1.Location = new System.Drawing.Point(39, 184);
            this.panelE1.Margin = new System.Windows.Forms.Padding(4);
            this.panelE1.Name = "panelE1";
            this.panelE1.Size = new System.Drawing.Size(66, 35);
            this.panelE1.TabIndex = 248;
            // textE1
            this.textE1.BackColor = System.Drawing.SystemColors.Window;
            this.textE1.Location = new System.Drawing.Point(4, 2);
            this.textE1.Margin = new System.Windows.Forms.Padding(4);
            this.textE1.Name = "textE1";
            this.textE1.ReadOnly = true;
            this.textE1.Size = new System.Drawing.Size(56, 22);
            this.textE1.TabIndex = 125;
            this.textE1.TabStop = false;
            this.textE1.TextChanged += new System.EventHandler(this.textE1_TextChanged);
            this.textE1.Leave += new System.EventHandler(this.textE1_Leave);
            // shapeContainerE1
            this.shapeContainerE1.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerE1.Margin = new System.Windows.Forms.Padding(0);
            this.shapeContainerE1.Name = "shapeContainerE1";
            this.shapeContainerE1.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] { this.LED_1_E1, this.LED_2_E1 });
            this.shapeContainerE1.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerE1.TabIndex = 2;
            this.shapeContainerE1.TabStop = false;
            // LED_1_E1
            this.LED_1_E1.BackColor = System.Drawing.Color.Red;
            this.LED_1_E1.FillColor = System.Drawing.Color.Red;
            this.LED_1_E1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_E1.Location = new System.Drawing.Point(5, 25);
            this.LED_1_E1.Name = "LED_1_E1";
            this.LED_1_E1.Size = new System.Drawing.Size(7, 5);
            // LED_2_E1
            this.LED_2_E1.BackColor = System.Drawing.Color.Red;
            this.LED_2_E1.FillColor = System.Drawing.Color.Red;
            this.LED_2_E1.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_E1.Location = new System.Drawing.Point(17, 25);
            this.LED_2_E1.Name = "LED_2_E1";
            this.LED_2_E1.Size = new System.Drawing.Size(7, 5);
            // panelD1
            this.panelD1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelD1.Controls.Add(this.textD1);
            this.panelD1.Controls.Add(this.shapeContainerD1);
            this.panelD1.Location = new System.Drawing.Point(39, 150);
            this.panelD1.Margin = new System.Windows.Forms.Padding(4);
            this.panelD1.Name = "panelD1";
            this.panelD1.Size = new System.Drawing.Size(66, 35);
            this.panelD1.TabIndex = 247;
            // textD1
            this.textD1.BackColor = System.Drawing.SystemColors.Window;
            this.textD1.Location = new System.Drawing.Point(4, 2);
            this.textD1.Margin = new System.Windows.Forms.Padding(4);
            this.textD1.Name = "textD1";
            this.textD1.ReadOnly = true;
            this.textD1.Size = new System.Drawing.Size(56, 22);
            this.textD1.TabIndex = 101;
            this.textD1.TabStop = false;
            this.textD1.TextChanged += new System.EventHandler(this.textD1_TextChanged);
            this.textD1.Leave += new System.EventHandler(this.textD1_Leave);
            // shapeContainerD1
            this.shapeContainerD1.Location = new System.Drawing.Point(0, 0);
        }
    }
}
