/*
 * Lays out grid cells as bordered panels, each holding a read-only textbox and two red LED shapes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XFE.Infrastructure;
using System.Resources;
using Ionic.Zip;
using Microsoft.Practices.Prism.Logging;

namespace TorviNia
{
    public partial class CalibrationTabCtrl : UserControl
    {
        /// <summary>
        /// Rows sit 34 pixels apart, so each 35-pixel-high panel overlaps its neighbour's border by
        /// one pixel.
        /// </summary>
        private void InitializeComponentPart3()
        {
            LED_2_E10.Location = new System.Drawing.Point(17, 25);
            LED_2_E10.Name = "LED_2_E10";
            LED_2_E10.Size = new System.Drawing.Size(7, 5);
            // 
            // panelD10
            // 
            this.panelD10.BorderStyle = BorderStyle.FixedSingle;
            this.panelD10.Controls.Add(this.textD10);
            this.panelD10.Controls.Add(this.shapeContainerD10);
            this.panelD10.Location = new System.Drawing.Point(624, 150);
            this.panelD10.Margin = new Padding(4);
            this.panelD10.Name = "panelD10";
            this.panelD10.Size = new System.Drawing.Size(66, 35);
            this.panelD10.TabIndex = 319;
            // 
            // textD10
            // 
            this.textD10.BackColor = System.Drawing.SystemColors.Window;
            this.textD10.Location = new System.Drawing.Point(4, 2);
            this.textD10.Margin = new Padding(4);
            this.textD10.Name = "textD10";
            this.textD10.ReadOnly = true;
            this.textD10.Size = new System.Drawing.Size(56, 22);
            this.textD10.TabIndex = 119;
            this.textD10.TabStop = false;
            this.textD10.TextChanged += new System.EventHandler(this.textD10_TextChanged);
            this.textD10.Leave += new System.EventHandler(this.textD10_Leave);
            // 
            // shapeContainerD10
            // 
            this.shapeContainerD10.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerD10.Margin = new Padding(0);
            this.shapeContainerD10.Name = "shapeContainerD10";
            this.shapeContainerD10.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
                this.LED_1_D10,
                this.LED_2_D10});
            this.shapeContainerD10.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerD10.TabIndex = 2;
            this.shapeContainerD10.TabStop = false;
            // 
            // LED_1_D10
            // 
            this.LED_1_D10.BackColor = Color.Red;
            this.LED_1_D10.FillColor = Color.Red;
            this.LED_1_D10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_D10.Location = new System.Drawing.Point(5, 25);
            this.LED_1_D10.Name = "LED_1_D10";
            this.LED_1_D10.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_D10
            // 
            this.LED_2_D10.BackColor = Color.Red;
            this.LED_2_D10.FillColor = Color.Red;
            this.LED_2_D10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_D10.Location = new System.Drawing.Point(17, 25);
            this.LED_2_D10.Name = "LED_2_D10";
            this.LED_2_D10.Size = new System.Drawing.Size(7, 5);
            // 
            // panelC10
            // 
            this.panelC10.BorderStyle = BorderStyle.FixedSingle;
            this.panelC10.Controls.Add(this.textC10);
            this.panelC10.Controls.Add(this.shapeContainerC10);
            this.panelC10.Location = new System.Drawing.Point(624, 116);
            this.panelC10.Margin = new Padding(4);
            this.panelC10.Name = "panelC10";
            this.panelC10.Size = new System.Drawing.Size(66, 35);
            this.panelC10.TabIndex = 318;
            // 
            // textC10
            // 
            this.textC10.BackColor = System.Drawing.SystemColors.Window;
            this.textC10.Location = new System.Drawing.Point(4, 2);
            this.textC10.Margin = new Padding(4);
            this.textC10.Name = "textC10";
            this.textC10.ReadOnly = true;
            this.textC10.Size = new System.Drawing.Size(56, 22);
            this.textC10.TabIndex = 95;
            this.textC10.TabStop = false;
            this.textC10.TextChanged += new System.EventHandler(this.textC10_TextChanged);
            this.textC10.Leave += new System.EventHandler(this.textC10_Leave);
            // 
            // shapeContainerC10
            // 
            this.shapeContainerC10.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerC10.Margin = new Padding(0);
            this.shapeContainerC10.Name = "shapeContainerC10";
            this.shapeContainerC10.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
                this.LED_1_C10,
                this.LED_2_C10});
            this.shapeContainerC10.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerC10.TabIndex = 2;
            this.shapeContainerC10.TabStop = false;
            // 
            // LED_1_C10
            // 
            this.LED_1_C10.BackColor = Color.Red;
            this.LED_1_C10.FillColor = Color.Red;
            this.LED_1_C10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_C10.Location = new System.Drawing.Point(5, 25);
            this.LED_1_C10.Name = "LED_1_C10";
            this.LED_1_C10.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_C10
            // 
            this.LED_2_C10.BackColor = Color.Red;
            this.LED_2_C10.FillColor = Color.Red;
            this.LED_2_C10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_C10.Location = new System.Drawing.Point(17, 25);
            this.LED_2_C10.Name = "LED_2_C10";
            this.LED_2_C10.Size = new System.Drawing.Size(7, 5);
            // 
            // panelB10
            // 
            this.panelB10.BorderStyle = BorderStyle.FixedSingle;
            this.panelB10.Controls.Add(this.textB10);
            this.panelB10.Controls.Add(this.shapeContainerB10);
            this.panelB10.Location = new System.Drawing.Point(624, 82);
            this.panelB10.Margin = new Padding(4);
            this.panelB10.Name = "panelB10";
            this.panelB10.Size = new System.Drawing.Size(66, 35);
            this.panelB10.TabIndex = 317;
            // 
            // textB10
            // 
            this.textB10.BackColor = System.Drawing.SystemColors.Window;
            this.textB10.Location = new System.Drawing.Point(4, 2);
            this.textB10.Margin = new Padding(4);
            this.textB10.Name = "textB10";
            this.textB10.ReadOnly = true;
            this.textB10.Size = new System.Drawing.Size(56, 22);
            this.textB10.TabIndex = 71;
            this.textB10.TabStop = false;
            this.textB10.TextChanged += new System.EventHandler(this.textB10_TextChanged);
            this.textB10.Leave += new System.EventHandler(this.textB10_Leave);
            // 
            // shapeContainerB10
            // 
            this.shapeContainerB10.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB10.Margin = new Padding(0);
            this.shapeContainerB10.Name = "shapeContainerB10";
            this.shapeContainerB10.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
                this.LED_1_B10,
                this.LED_2_B10});
            this.shapeContainerB10.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerB10.TabIndex = 2;
            this.shapeContainerB10.TabStop = false;
            // 
            // LED_1_B10
            // 
            this.LED_1_B10.BackColor = Color.Red;
            this.LED_1_B10.FillColor = Color.Red;
            this.LED_1_B10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_B10.Location = new System.Drawing.Point(5, 25);
            this.LED_1_B10.Name = "LED_1_B10";
            this.LED_1_B10.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_B10
            // 
            this.LED_2_B10.BackColor = Color.Red;
            this.LED_2_B10.FillColor = Color.Red;
            this.LED_2_B10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_B10.Location = new System.Drawing.Point(17, 25);
            this.LED_2_B10.Name = "LED_2_B10";
            this.LED_2_B10.Size = new System.Drawing.Size(7, 5);
            // 
            // panelA10
            // 
            this.panelA10.BorderStyle = BorderStyle.FixedSingle;
            this.panelA10.Controls.Add(this.textA10);
            this.panelA10.Controls.Add(this.shapeContainerA10);
            this.panelA10.Location = new System.Drawing.Point(624, 48);
            this.panelA10.Margin = new Padding(4);
            this.panelA10.Name = "panelA10";
            this.panelA10.Size = new System.Drawing.Size(66, 35);
            this.panelA10.TabIndex = 316;
            // 
            // textA10
            // 
            this.textA10.BackColor = System.Drawing.SystemColors.Window;
            this.textA10.Location = new System.Drawing.Point(4, 2);
            this.textA10.Margin = new Padding(4);
            this.textA10.Name = "textA10";
            this.textA10.ReadOnly = true;
            this.textA10.Size = new System.Drawing.Size(56, 22);
            this.textA10.TabIndex = 47;
            this.textA10.TabStop = false;
            this.textA10.TextChanged += new System.EventHandler(this.textA10_TextChanged);
            this.textA10.Leave += new System.EventHandler(this.textA10_Leave);
            // 
            // shapeContainerA10
            // 
            this.shapeContainerA10.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA10.Margin = new Padding(0);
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
            this.LED_1_A10.BackColor = Color.Red;
            this.LED_1_A10.FillColor = Color.Red;
            this.LED_1_A10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_A10.Location = new System.Drawing.Point(5, 25);
            this.LED_1_A10.Name = "LED_1_A10";
            this.LED_1_A10.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_A10
            // 
            this.LED_2_A10.BackColor = Color.Red;
            this.LED_2_A10.FillColor = Color.Red;
            this.LED_2_A10.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_A10.Location = new System.Drawing.Point(17, 25);
            this.LED_2_A10.Name = "LED_2_A10";
            this.LED_2_A10.Size = new System.Drawing.Size(7, 5);
            // 
            // panelH9
            // 
            this.panelH9.BorderStyle = BorderStyle.FixedSingle;
            this.panelH9.Controls.Add(this.textH9);
            this.panelH9.Controls.Add(this.shapeContainerH9);
            this.panelH9.Location = new System.Drawing.Point(559, 286);
            this.panelH9.Margin = new Padding(4);
            this.panelH9.Name = "panelH9";
            this.panelH9.Size = new System.Drawing.Size(66, 35);
            this.panelH9.TabIndex = 315;
            // 
            // textH9
            // 
            this.textH9.BackColor = System.Drawing.SystemColors.Window;
            this.textH9.Location = new System.Drawing.Point(4, 2);
            this.textH9.Margin = new Padding(4);
            this.textH9.Name = "textH9";
            this.textH9.ReadOnly = true;
            this.textH9.Size = new System.Drawing.Size(56, 22);
            this.textH9.TabIndex = 213;
            this.textH9.TabStop = false;
            this.textH9.TextChanged += new System.EventHandler(this.textH9_TextChanged);
            this.textH9.Leave += new System.EventHandler(this.textH9_Leave);
            // 
            // shapeContainerH9
            // 
            this.shapeContainerH9.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerH9.Margin = new Padding(0);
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
            this.LED_1_H9.BackColor = Color.Red;
            this.LED_1_H9.FillColor = Color.Red;
            this.LED_1_H9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_H9.Location = new System.Drawing.Point(5, 25);
            this.LED_1_H9.Name = "LED_1_H9";
            this.LED_1_H9.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_H9
            // 
            this.LED_2_H9.BackColor = Color.Red;
            this.LED_2_H9.FillColor = Color.Red;
            this.LED_2_H9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_H9.Location = new System.Drawing.Point(17, 25);
            this.LED_2_H9.Name = "LED_2_H9";
            this.LED_2_H9.Size = new System.Drawing.Size(7, 5);
            // 
            // panelG9
            // 
            this.panelG9.BorderStyle = BorderStyle.FixedSingle;
            this.panelG9.Controls.Add(this.textG9);
            this.panelG9.Controls.Add(this.shapeContainerG9);
            this.panelG9.Location = new System.Drawing.Point(559, 252);
            this.panelG9.Margin = new Padding(4);
            this.panelG9.Name = "panelG9";
            this.panelG9.Size = new System.Drawing.Size(66, 35);
            this.panelG9.TabIndex = 314;
            // 
            // textG9
            // 
            this.textG9.BackColor = System.Drawing.SystemColors.Window;
            this.textG9.Location = new System.Drawing.Point(4, 2);
            this.textG9.Margin = new Padding(4);
            this.textG9.Name = "textG9";
            this.textG9.ReadOnly = true;
            this.textG9.Size = new System.Drawing.Size(56, 22);
            this.textG9.TabIndex = 189;
            this.textG9.TabStop = false;
            this.textG9.TextChanged += new System.EventHandler(this.textG9_TextChanged);
            this.textG9.Leave += new System.EventHandler(this.textG9_Leave);
            // 
            // shapeContainerG9
            // 
            this.shapeContainerG9.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerG9.Margin = new Padding(0);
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
            this.LED_1_G9.BackColor = Color.Red;
            this.LED_1_G9.FillColor = Color.Red;
            this.LED_1_G9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_G9.Location = new System.Drawing.Point(5, 25);
            this.LED_1_G9.Name = "LED_1_G9";
            this.LED_1_G9.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_G9
            // 
            this.LED_2_G9.BackColor = Color.Red;
            this.LED_2_G9.FillColor = Color.Red;
            this.LED_2_G9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_G9.Location = new System.Drawing.Point(17, 25);
            this.LED_2_G9.Name = "LED_2_G9";
            this.LED_2_G9.Size = new System.Drawing.Size(7, 5);
            // 
            // panelF9
            // 
            this.panelF9.BorderStyle = BorderStyle.FixedSingle;
            this.panelF9.Controls.Add(this.textF9);
            this.panelF9.Controls.Add(this.shapeContainerF9);
            this.panelF9.Location = new System.Drawing.Point(559, 218);
            this.panelF9.Margin = new Padding(4);
            this.panelF9.Name = "panelF9";
            this.panelF9.Size = new System.Drawing.Size(66, 35);
            this.panelF9.TabIndex = 313;
            // 
            // textF9
            // 
            this.textF9.BackColor = System.Drawing.SystemColors.Window;
            this.textF9.Location = new System.Drawing.Point(4, 2);
            this.textF9.Margin = new Padding(4);
            this.textF9.Name = "textF9";
            this.textF9.ReadOnly = true;
            this.textF9.Size = new System.Drawing.Size(56, 22);
            this.textF9.TabIndex = 165;
            this.textF9.TabStop = false;
            this.textF9.TextChanged += new System.EventHandler(this.textF9_TextChanged);
            this.textF9.Leave += new System.EventHandler(this.textF9_Leave);
            // 
            // shapeContainerF9
            // 
            this.shapeContainerF9.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerF9.Margin = new Padding(0);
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
            this.LED_1_F9.BackColor = Color.Red;
            this.LED_1_F9.FillColor = Color.Red;
            this.LED_1_F9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_F9.Location = new System.Drawing.Point(5, 25);
            this.LED_1_F9.Name = "LED_1_F9";
            this.LED_1_F9.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_F9
            // 
            this.LED_2_F9.BackColor = Color.Red;
            this.LED_2_F9.FillColor = Color.Red;
            this.LED_2_F9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_F9.Location = new System.Drawing.Point(17, 25);
            this.LED_2_F9.Name = "LED_2_F9";
            this.LED_2_F9.Size = new System.Drawing.Size(7, 5);
            // 
            // panelE9
            // 
            this.panelE9.BorderStyle = BorderStyle.FixedSingle;
            this.panelE9.Controls.Add(this.textE9);
            this.panelE9.Controls.Add(this.shapeContainerE9);
            this.panelE9.Location = new System.Drawing.Point(559, 184);
            this.panelE9.Margin = new Padding(4);
            this.panelE9.Name = "panelE9";
            this.panelE9.Size = new System.Drawing.Size(66, 35);
            this.panelE9.TabIndex = 312;
            // 
            // textE9
            // 
            this.textE9.BackColor = System.Drawing.SystemColors.Window;
            this.textE9.Location = new System.Drawing.Point(4, 2);
            this.textE9.Margin = new Padding(4);
            this.textE9.Name = "textE9";
            this.textE9.ReadOnly = true;
            this.textE9.Size = new System.Drawing.Size(56, 22);
            this.textE9.TabIndex = 141;
            this.textE9.TabStop = false;
            this.textE9.TextChanged += new System.EventHandler(this.textE9_TextChanged);
            this.textE9.Leave += new System.EventHandler(this.textE9_Leave);
            // 
            // shapeContainerE9
            // 
            this.shapeContainerE9.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerE9.Margin = new Padding(0);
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
            this.LED_1_E9.BackColor = Color.Red;
            this.LED_1_E9.FillColor = Color.Red;
            this.LED_1_E9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_E9.Location = new System.Drawing.Point(5, 25);
            this.LED_1_E9.Name = "LED_1_E9";
            this.LED_1_E9.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_E9
            // 
            this.LED_2_E9.BackColor = Color.Red;
            this.LED_2_E9.FillColor = Color.Red;
            this.LED_2_E9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_E9.Location = new System.Drawing.Point(17, 25);
            this.LED_2_E9.Name = "LED_2_E9";
            this.LED_2_E9.Size = new System.Drawing.Size(7, 5);
            // 
            // panelD9
            // 
            this.panelD9.BorderStyle = BorderStyle.FixedSingle;
            this.panelD9.Controls.Add(this.textD9);
            this.panelD9.Controls.Add(this.shapeContainerD9);
            this.panelD9.Location = new System.Drawing.Point(559, 150);
            this.panelD9.Margin = new Padding(4);
            this.panelD9.Name = "panelD9";
            this.panelD9.Size = new System.Drawing.Size(66, 35);
            this.panelD9.TabIndex = 311;
            // 
            // textD9
            // 
            this.textD9.BackColor = System.Drawing.SystemColors.Window;
            this.textD9.Location = new System.Drawing.Point(4, 2);
            this.textD9.Margin = new Padding(4);
            this.textD9.Name = "textD9";
            this.textD9.ReadOnly = true;
            this.textD9.Size = new System.Drawing.Size(56, 22);
            this.textD9.TabIndex = 117;
            this.textD9.TabStop = false;
            this.textD9.TextChanged += new System.EventHandler(this.textD9_TextChanged);
            this.textD9.Leave += new System.EventHandler(this.textD9_Leave);
            // 
            // shapeContainerD9
            // 
            this.shapeContainerD9.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerD9.Margin = new Padding(0);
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
            this.LED_1_D9.BackColor = Color.Red;
            this.LED_1_D9.FillColor = Color.Red;
            this.LED_1_D9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_D9.Location = new System.Drawing.Point(5, 25);
            this.LED_1_D9.Name = "LED_1_D9";
            this.LED_1_D9.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_D9
            // 
            this.LED_2_D9.BackColor = Color.Red;
            this.LED_2_D9.FillColor = Color.Red;
            this.LED_2_D9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_D9.Location = new System.Drawing.Point(17, 25);
            this.LED_2_D9.Name = "LED_2_D9";
            this.LED_2_D9.Size = new System.Drawing.Size(7, 5);
            // 
            // panelC9
            // 
            this.panelC9.BorderStyle = BorderStyle.FixedSingle;
            this.panelC9.Controls.Add(this.textC9);
            this.panelC9.Controls.Add(this.shapeContainerC9);
            this.panelC9.Location = new System.Drawing.Point(559, 116);
            this.panelC9.Margin = new Padding(4);
            this.panelC9.Name = "panelC9";
            this.panelC9.Size = new System.Drawing.Size(66, 35);
            this.panelC9.TabIndex = 310;
            // 
            // textC9
            // 
            this.textC9.BackColor = System.Drawing.SystemColors.Window;
            this.textC9.Location = new System.Drawing.Point(4, 2);
            this.textC9.Margin = new Padding(4);
            this.textC9.Name = "textC9";
            this.textC9.ReadOnly = true;
            this.textC9.Size = new System.Drawing.Size(56, 22);
            this.textC9.TabIndex = 93;
            this.textC9.TabStop = false;
            this.textC9.TextChanged += new System.EventHandler(this.textC9_TextChanged);
            this.textC9.Leave += new System.EventHandler(this.textC9_Leave);
            // 
            // shapeContainerC9
            // 
            this.shapeContainerC9.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerC9.Margin = new Padding(0);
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
            this.LED_1_C9.BackColor = Color.Red;
            this.LED_1_C9.FillColor = Color.Red;
            this.LED_1_C9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_C9.Location = new System.Drawing.Point(5, 25);
            this.LED_1_C9.Name = "LED_1_C9";
            this.LED_1_C9.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_C9
            // 
            this.LED_2_C9.BackColor = Color.Red;
            this.LED_2_C9.FillColor = Color.Red;
            this.LED_2_C9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_C9.Location = new System.Drawing.Point(17, 25);
            this.LED_2_C9.Name = "LED_2_C9";
            this.LED_2_C9.Size = new System.Drawing.Size(7, 5);
            // 
            // panelB9
            // 
            this.panelB9.BorderStyle = BorderStyle.FixedSingle;
            this.panelB9.Controls.Add(this.textB9);
            this.panelB9.Controls.Add(this.shapeContainerB9);
            this.panelB9.Location = new System.Drawing.Point(559, 82);
            this.panelB9.Margin = new Padding(4);
            this.panelB9.Name = "panelB9";
            this.panelB9.Size = new System.Drawing.Size(66, 35);
            this.panelB9.TabIndex = 309;
            // 
            // textB9
            // 
            this.textB9.BackColor = System.Drawing.SystemColors.Window;
            this.textB9.Location = new System.Drawing.Point(4, 2);
            this.textB9.Margin = new Padding(4);
            this.textB9.Name = "textB9";
            this.textB9.ReadOnly = true;
            this.textB9.Size = new System.Drawing.Size(56, 22);
            this.textB9.TabIndex = 69;
            this.textB9.TabStop = false;
            this.textB9.TextChanged += new System.EventHandler(this.textB9_TextChanged);
            this.textB9.Leave += new System.EventHandler(this.textB9_Leave);
            // 
            // shapeContainerB9
            // 
            this.shapeContainerB9.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB9.Margin = new Padding(0);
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
            this.LED_1_B9.BackColor = Color.Red;
            this.LED_1_B9.FillColor = Color.Red;
            this.LED_1_B9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_B9.Location = new System.Drawing.Point(5, 25);
            this.LED_1_B9.Name = "LED_1_B9";
            this.LED_1_B9.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_B9
            // 
            this.LED_2_B9.BackColor = Color.Red;
            this.LED_2_B9.FillColor = Color.Red;
            this.LED_2_B9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_B9.Location = new System.Drawing.Point(17, 25);
            this.LED_2_B9.Name = "LED_2_B9";
            this.LED_2_B9.Size = new System.Drawing.Size(7, 5);
            // 
            // panelA9
            // 
            this.panelA9.BorderStyle = BorderStyle.FixedSingle;
            this.panelA9.Controls.Add(this.textA9);
            this.panelA9.Controls.Add(this.shapeContainerA9);
            this.panelA9.Location = new System.Drawing.Point(559, 48);
            this.panelA9.Margin = new Padding(4);
            this.panelA9.Name = "panelA9";
            this.panelA9.Size = new System.Drawing.Size(66, 35);
            this.panelA9.TabIndex = 308;
            // 
            // textA9
            // 
            this.textA9.BackColor = System.Drawing.SystemColors.Window;
            this.textA9.Location = new System.Drawing.Point(4, 2);
            this.textA9.Margin = new Padding(4);
            this.textA9.Name = "textA9";
            this.textA9.ReadOnly = true;
            this.textA9.Size = new System.Drawing.Size(56, 22);
            this.textA9.TabIndex = 45;
            this.textA9.TabStop = false;
            this.textA9.TextChanged += new System.EventHandler(this.textA9_TextChanged);
            this.textA9.Leave += new System.EventHandler(this.textA9_Leave);
            // 
            // shapeContainerA9
            // 
            this.shapeContainerA9.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerA9.Margin = new Padding(0);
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
            this.LED_1_A9.BackColor = Color.Red;
            this.LED_1_A9.FillColor = Color.Red;
            this.LED_1_A9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_A9.Location = new System.Drawing.Point(5, 25);
            this.LED_1_A9.Name = "LED_1_A9";
            this.LED_1_A9.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_A9
            // 
            this.LED_2_A9.BackColor = Color.Red;
            this.LED_2_A9.FillColor = Color.Red;
            this.LED_2_A9.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_A9.Location = new System.Drawing.Point(17, 25);
            this.LED_2_A9.Name = "LED_2_A9";
            this.LED_2_A9.Size = new System.Drawing.Size(7, 5);
            // 
            // panelH8
            // 
            this.panelH8.BorderStyle = BorderStyle.FixedSingle;
            this.panelH8.Controls.Add(this.textH8);
            this.panelH8.Controls.Add(this.shapeContainerH8);
            this.panelH8.Location = new System.Drawing.Point(494, 286);
            this.panelH8.Margin = new Padding(4);
            this.panelH8.Name = "panelH8";
            this.panelH8.Size = new System.Drawing.Size(66, 35);
            this.panelH8.TabIndex = 307;
            // 
            // textH8
            // 
            this.textH8.BackColor = System.Drawing.SystemColors.Window;
            this.textH8.Location = new System.Drawing.Point(4, 2);
            this.textH8.Margin = new Padding(4);
            this.textH8.Name = "textH8";
            this.textH8.ReadOnly = true;
            this.textH8.Size = new System.Drawing.Size(56, 22);
            this.textH8.TabIndex = 211;
            this.textH8.TabStop = false;
            this.textH8.TextChanged += new System.EventHandler(this.textH8_TextChanged);
            this.textH8.Leave += new System.EventHandler(this.textH8_Leave);
            // 
            // shapeContainerH8
            // 
            this.shapeContainerH8.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerH8.Margin = new Padding(0);
            this.shapeContainerH8.Name = "shapeContainerH8";
            this.shapeContainerH8.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
                this.LED_1_H8,
                this.LED_2_H8});
            this.shapeContainerH8.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerH8.TabIndex = 2;
            this.shapeContainerH8.TabStop = false;
            // 
            // LED_1_H8
            // 
            this.LED_1_H8.BackColor = Color.Red;
            this.LED_1_H8.FillColor = Color.Red;
            this.LED_1_H8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_H8.Location = new System.Drawing.Point(5, 25);
            this.LED_1_H8.Name = "LED_1_H8";
            this.LED_1_H8.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_H8
            // 
            this.LED_2_H8.BackColor = Color.Red;
            this.LED_2_H8.FillColor = Color.Red;
            this.LED_2_H8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_H8.Location = new System.Drawing.Point(17, 25);
            this.LED_2_H8.Name = "LED_2_H8";
            this.LED_2_H8.Size = new System.Drawing.Size(7, 5);
            // 
            // panelG8
            // 
            this.panelG8.BorderStyle = BorderStyle.FixedSingle;
            this.panelG8.Controls.Add(this.textG8);
            this.panelG8.Controls.Add(this.shapeContainerG8);
            this.panelG8.Location = new System.Drawing.Point(494, 252);
            this.panelG8.Margin = new Padding(4);
            this.panelG8.Name = "panelG8";
            this.panelG8.Size = new System.Drawing.Size(66, 35);
            this.panelG8.TabIndex = 306;
            // 
            // textG8
            // 
            this.textG8.BackColor = System.Drawing.SystemColors.Window;
            this.textG8.Location = new System.Drawing.Point(4, 2);
            this.textG8.Margin = new Padding(4);
            this.textG8.Name = "textG8";
            this.textG8.ReadOnly = true;
            this.textG8.Size = new System.Drawing.Size(56, 22);
            this.textG8.TabIndex = 187;
            this.textG8.TabStop = false;
            this.textG8.TextChanged += new System.EventHandler(this.textG8_TextChanged);
            this.textG8.Leave += new System.EventHandler(this.textG8_Leave);
            // 
            // shapeContainerG8
            // 
            this.shapeContainerG8.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerG8.Margin = new Padding(0);
            this.shapeContainerG8.Name = "shapeContainerG8";
            this.shapeContainerG8.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
                this.LED_1_G8,
                this.LED_2_G8});
            this.shapeContainerG8.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerG8.TabIndex = 2;
            this.shapeContainerG8.TabStop = false;
            // 
            // LED_1_G8
            // 
            this.LED_1_G8.BackColor = Color.Red;
            this.LED_1_G8.FillColor = Color.Red;
            this.LED_1_G8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_G8.Location = new System.Drawing.Point(5, 25);
            this.LED_1_G8.Name = "LED_1_G8";
            this.LED_1_G8.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_G8
            // 
            this.LED_2_G8.BackColor = Color.Red;
            this.LED_2_G8.FillColor = Color.Red;
            this.LED_2_G8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_G8.Location = new System.Drawing.Point(17, 25);
            this.LED_2_G8.Name = "LED_2_G8";
            this.LED_2_G8.Size = new System.Drawing.Size(7, 5);
            // 
            // panelF8
            // 
            this.panelF8.BorderStyle = BorderStyle.FixedSingle;
            this.panelF8.Controls.Add(this.textF8);
            this.panelF8.Controls.Add(this.shapeContainerF8);
            this.panelF8.Location = new System.Drawing.Point(494, 218);
            this.panelF8.Margin = new Padding(4);
            this.panelF8.Name = "panelF8";
            this.panelF8.Size = new System.Drawing.Size(66, 35);
            this.panelF8.TabIndex = 305;
            // 
            // textF8
            // 
            this.textF8.BackColor = System.Drawing.SystemColors.Window;
            this.textF8.Location = new System.Drawing.Point(4, 2);
            this.textF8.Margin = new Padding(4);
            this.textF8.Name = "textF8";
            this.textF8.ReadOnly = true;
            this.textF8.Size = new System.Drawing.Size(56, 22);
            this.textF8.TabIndex = 163;
            this.textF8.TabStop = false;
            this.textF8.TextChanged += new System.EventHandler(this.textF8_TextChanged);
            this.textF8.Leave += new System.EventHandler(this.textF8_Leave);
            // 
            // shapeContainerF8
            // 
            this.shapeContainerF8.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerF8.Margin = new Padding(0);
            this.shapeContainerF8.Name = "shapeContainerF8";
            this.shapeContainerF8.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
                this.LED_1_F8,
                this.LED_2_F8});
            this.shapeContainerF8.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerF8.TabIndex = 2;
            this.shapeContainerF8.TabStop = false;
            // 
            // LED_1_F8
            // 
            this.LED_1_F8.BackColor = Color.Red;
            this.LED_1_F8.FillColor = Color.Red;
            this.LED_1_F8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_F8.Location = new System.Drawing.Point(5, 25);
            this.LED_1_F8.Name = "LED_1_F8";
            this.LED_1_F8.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_F8
            // 
            this.LED_2_F8.BackColor = Color.Red;
            this.LED_2_F8.FillColor = Color.Red;
            this.LED_2_F8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_F8.Location = new System.Drawing.Point(17, 25);
            this.LED_2_F8.Name = "LED_2_F8";
            this.LED_2_F8.Size = new System.Drawing.Size(7, 5);
            // 
            // panelE8
            // 
            this.panelE8.BorderStyle = BorderStyle.FixedSingle;
            this.panelE8.Controls.Add(this.textE8);
            this.panelE8.Controls.Add(this.shapeContainerE8);
            this.panelE8.Location = new System.Drawing.Point(494, 184);
            this.panelE8.Margin = new Padding(4);
            this.panelE8.Name = "panelE8";
            this.panelE8.Size = new System.Drawing.Size(66, 35);
            this.panelE8.TabIndex = 304;
            // 
            // textE8
            // 
            this.textE8.BackColor = System.Drawing.SystemColors.Window;
            this.textE8.Location = new System.Drawing.Point(4, 2);
            this.textE8.Margin = new Padding(4);
            this.textE8.Name = "textE8";
            this.textE8.ReadOnly = true;
            this.textE8.Size = new System.Drawing.Size(56, 22);
            this.textE8.TabIndex = 139;
            this.textE8.TabStop = false;
            this.textE8.TextChanged += new System.EventHandler(this.textE8_TextChanged);
            this.textE8.Leave += new System.EventHandler(this.textE8_Leave);
            // 
            // shapeContainerE8
            // 
            this.shapeContainerE8.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerE8.Margin = new Padding(0);
            this.shapeContainerE8.Name = "shapeContainerE8";
            this.shapeContainerE8.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
                this.LED_1_E8,
                this.LED_2_E8});
            this.shapeContainerE8.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerE8.TabIndex = 2;
            this.shapeContainerE8.TabStop = false;
            // 
            // LED_1_E8
            // 
            this.LED_1_E8.BackColor = Color.Red;
            this.LED_1_E8.FillColor = Color.Red;
            this.LED_1_E8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_E8.Location = new System.Drawing.Point(5, 25);
            this.LED_1_E8.Name = "LED_1_E8";
            this.LED_1_E8.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_E8
            // 
            this.LED_2_E8.BackColor = Color.Red;
            this.LED_2_E8.FillColor = Color.Red;
            this.LED_2_E8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_E8.Location = new System.Drawing.Point(17, 25);
            this.LED_2_E8.Name = "LED_2_E8";
            this.LED_2_E8.Size = new System.Drawing.Size(7, 5);
            // 
            // panelD8
            // 
            this.panelD8.BorderStyle = BorderStyle.FixedSingle;
            this.panelD8.Controls.Add(this.textD8);
            this.panelD8.Controls.Add(this.shapeContainerD8);
            this.panelD8.Location = new System.Drawing.Point(494, 150);
            this.panelD8.Margin = new Padding(4);
            this.panelD8.Name = "panelD8";
            this.panelD8.Size = new System.Drawing.Size(66, 35);
            this.panelD8.TabIndex = 303;
            // 
            // textD8
            // 
            this.textD8.BackColor = System.Drawing.SystemColors.Window;
            this.textD8.Location = new System.Drawing.Point(4, 2);
            this.textD8.Margin = new Padding(4);
            this.textD8.Name = "textD8";
            this.textD8.ReadOnly = true;
            this.textD8.Size = new System.Drawing.Size(56, 22);
            this.textD8.TabIndex = 115;
            this.textD8.TabStop = false;
            this.textD8.TextChanged += new System.EventHandler(this.textD8_TextChanged);
            this.textD8.Leave += new System.EventHandler(this.textD8_Leave);
            // 
            // shapeContainerD8
            // 
            this.shapeContainerD8.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerD8.Margin = new Padding(0);
            this.shapeContainerD8.Name = "shapeContainerD8";
            this.shapeContainerD8.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
                this.LED_1_D8,
                this.LED_2_D8});
            this.shapeContainerD8.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerD8.TabIndex = 2;
            this.shapeContainerD8.TabStop = false;
            // 
            // LED_1_D8
            // 
            this.LED_1_D8.BackColor = Color.Red;
            this.LED_1_D8.FillColor = Color.Red;
            this.LED_1_D8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_D8.Location = new System.Drawing.Point(5, 25);
            this.LED_1_D8.Name = "LED_1_D8";
            this.LED_1_D8.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_D8
            // 
            this.LED_2_D8.BackColor = Color.Red;
            this.LED_2_D8.FillColor = Color.Red;
            this.LED_2_D8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_D8.Location = new System.Drawing.Point(17, 25);
            this.LED_2_D8.Name = "LED_2_D8";
            this.LED_2_D8.Size = new System.Drawing.Size(7, 5);
            // 
            // panelC8
            // 
            this.panelC8.BorderStyle = BorderStyle.FixedSingle;
            this.panelC8.Controls.Add(this.textC8);
            this.panelC8.Controls.Add(this.shapeContainerC8);
            this.panelC8.Location = new System.Drawing.Point(494, 116);
            this.panelC8.Margin = new Padding(4);
            this.panelC8.Name = "panelC8";
            this.panelC8.Size = new System.Drawing.Size(66, 35);
            this.panelC8.TabIndex = 302;
            // 
            // textC8
            // 
            this.textC8.BackColor = System.Drawing.SystemColors.Window;
            this.textC8.Location = new System.Drawing.Point(4, 2);
            this.textC8.Margin = new Padding(4);
            this.textC8.Name = "textC8";
            this.textC8.ReadOnly = true;
            this.textC8.Size = new System.Drawing.Size(56, 22);
            this.textC8.TabIndex = 91;
            this.textC8.TabStop = false;
            this.textC8.TextChanged += new System.EventHandler(this.textC8_TextChanged);
            this.textC8.Leave += new System.EventHandler(this.textC8_Leave);
            // 
            // shapeContainerC8
            // 
            this.shapeContainerC8.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerC8.Margin = new Padding(0);
            this.shapeContainerC8.Name = "shapeContainerC8";
            this.shapeContainerC8.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
                this.LED_1_C8,
                this.LED_2_C8});
            this.shapeContainerC8.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerC8.TabIndex = 2;
            this.shapeContainerC8.TabStop = false;
            // 
            // LED_1_C8
            // 
            this.LED_1_C8.BackColor = Color.Red;
            this.LED_1_C8.FillColor = Color.Red;
            this.LED_1_C8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_C8.Location = new System.Drawing.Point(5, 25);
            this.LED_1_C8.Name = "LED_1_C8";
            this.LED_1_C8.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_C8
            // 
            this.LED_2_C8.BackColor = Color.Red;
            this.LED_2_C8.FillColor = Color.Red;
            this.LED_2_C8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_C8.Location = new System.Drawing.Point(17, 25);
            this.LED_2_C8.Name = "LED_2_C8";
            this.LED_2_C8.Size = new System.Drawing.Size(7, 5);
            // 
            // panelB8
            // 
            this.panelB8.BorderStyle = BorderStyle.FixedSingle;
            this.panelB8.Controls.Add(this.textB8);
            this.panelB8.Controls.Add(this.shapeContainerB8);
            this.panelB8.Location = new System.Drawing.Point(494, 82);
            this.panelB8.Margin = new Padding(4);
            this.panelB8.Name = "panelB8";
            this.panelB8.Size = new System.Drawing.Size(66, 35);
            this.panelB8.TabIndex = 301;
            // 
            // textB8
            // 
            this.textB8.BackColor = System.Drawing.SystemColors.Window;
            this.textB8.Location = new System.Drawing.Point(4, 2);
            this.textB8.Margin = new Padding(4);
            this.textB8.Name = "textB8";
            this.textB8.ReadOnly = true;
            this.textB8.Size = new System.Drawing.Size(56, 22);
            this.textB8.TabIndex = 67;
            this.textB8.TabStop = false;
            this.textB8.TextChanged += new System.EventHandler(this.textB8_TextChanged);
            this.textB8.Leave += new System.EventHandler(this.textB8_Leave);
            // 
            // shapeContainerB8
            // 
            this.shapeContainerB8.Location = new System.Drawing.Point(0, 0);
            this.shapeContainerB8.Margin = new Padding(0);
            this.shapeContainerB8.Name = "shapeContainerB8";
            this.shapeContainerB8.Shapes.AddRange(new Microsoft.VisualBasic.PowerPacks.Shape[] {
                this.LED_1_B8,
                this.LED_2_B8});
            this.shapeContainerB8.Size = new System.Drawing.Size(64, 33);
            this.shapeContainerB8.TabIndex = 2;
            this.shapeContainerB8.TabStop = false;
            // 
            // LED_1_B8
            // 
            this.LED_1_B8.BackColor = Color.Red;
            this.LED_1_B8.FillColor = Color.Red;
            this.LED_1_B8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_1_B8.Location = new System.Drawing.Point(5, 25);
            this.LED_1_B8.Name = "LED_1_B8";
            this.LED_1_B8.Size = new System.Drawing.Size(7, 5);
            // 
            // LED_2_B8
            // 
            this.LED_2_B8.BackColor = Color.Red;
            this.LED_2_B8.FillColor = Color.Red;
            this.LED_2_B8.FillStyle = Microsoft.VisualBasic.PowerPacks.FillStyle.Solid;
            this.LED_2_B8.Location = new System.Drawing.Point(17, 25);
            this.LED_2_B8.Name = "LED_2_B8";
            this.LED_2_B8.Size = new System.Drawing.Size(7, 5);
            // 
            // panelA8
            // 
            this.panelA8.BorderStyle = BorderStyle.FixedSingle;
            this.panelA8.Controls.Add(this.textA8);
            this.panelA8.Controls.Add(this.shapeContainerA8);
            this.panelA8.Location = new System.Drawing.Point(494, 48);
            this.panelA8.Margin = new Padding(4);
            this.panelA8.Name = "panelA8";
            this.panelA8.Size = new System.Drawing.Size(66, 35);
            this.panelA8.TabIndex = 300;
            // 
            // textA8
            // 
            this.textA8.BackColor = System.Drawing.SystemColors.Window;
            this.textA8.Location = new System.Drawing.Point(4, 2);
        }
    }
}
