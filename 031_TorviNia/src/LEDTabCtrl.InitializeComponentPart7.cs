/*
 * Sets layout, red LED shapes and event handlers for grid-cell panels and channel panels.
 */
using Microsoft.VisualBasic.PowerPacks;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorviNia
{
    public partial class LEDTabCtrl : UserControl
    {

        /// <summary>
        /// Cell panels in one column are stacked 34 pixels apart, from y=89 to y=327.
        /// </summary>
        private void InitializeComponentPart7()
        {
            ((SimpleShape)LED_1_A12).FillColor = Color.Red;
            ((SimpleShape)LED_1_A12).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_A12).Location = new Point(21, 25);
            ((Shape)LED_1_A12).Name = "LED_1_A12";
            ((SimpleShape)LED_1_A12).Size = new Size(7, 5);
            ((SimpleShape)LED_2_A12).BackColor = Color.Red;
            ((SimpleShape)LED_2_A12).FillColor = Color.Red;
            ((SimpleShape)LED_2_A12).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_A12).Location = new Point(33, 25);
            ((Shape)LED_2_A12).Name = "LED_2_A12";
            ((SimpleShape)LED_2_A12).Size = new Size(7, 5);
            //
            // panelH11
            //
            this.panelH11.BorderStyle = BorderStyle.FixedSingle;
            this.panelH11.Controls.Add(this.textH11);
            this.panelH11.Controls.Add(this.checkLEDH11);
            this.panelH11.Controls.Add(this.shapeContainerH11);
            this.panelH11.Location = new Point(700, 327);
            this.panelH11.Margin = new Padding(4);
            this.panelH11.Name = "panelH11";
            this.panelH11.Size = new Size(66, 35);
            this.panelH11.TabIndex = 214;
            //
            // textH11
            //
            this.textH11.Location = new Point(19, 2);
            this.textH11.Margin = new Padding(4);
            this.textH11.Name = "textH11";
            this.textH11.Size = new Size(41, 22);
            this.textH11.TabIndex = 217;
            this.textH11.TextChanged += new EventHandler(this.textH11_TextChanged);
            this.textH11.Leave += new EventHandler(this.textH11_Leave);
            //
            // checkLEDH11
            //
            this.checkLEDH11.AutoSize = true;
            this.checkLEDH11.Location = new Point(3, 6);
            this.checkLEDH11.Margin = new Padding(4);
            this.checkLEDH11.Name = "checkLEDH11";
            this.checkLEDH11.Size = new Size(15, 14);
            this.checkLEDH11.TabIndex = 216;
            this.checkLEDH11.UseVisualStyleBackColor = true;
            this.checkLEDH11.Click += new EventHandler(this.checkLEDH11_Click);
            //
            // shapeContainerH11
            //
            this.shapeContainerH11.Location = new Point(0, 0);
            this.shapeContainerH11.Margin = new Padding(0);
            this.shapeContainerH11.Name = "shapeContainerH11";
            this.shapeContainerH11.Shapes.AddRange(new Shape[] {
            this.LED_1_H11,
            this.LED_2_H11});
            this.shapeContainerH11.Size = new Size(64, 33);
            this.shapeContainerH11.TabIndex = 2;
            this.shapeContainerH11.TabStop = false;
            ((SimpleShape)LED_1_H11).BackColor = Color.Red;
            ((SimpleShape)LED_1_H11).FillColor = Color.Red;
            ((SimpleShape)LED_1_H11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_H11).Location = new Point(21, 25);
            ((Shape)LED_1_H11).Name = "LED_1_H11";
            ((SimpleShape)LED_1_H11).Size = new Size(7, 5);
            ((SimpleShape)LED_2_H11).BackColor = Color.Red;
            ((SimpleShape)LED_2_H11).FillColor = Color.Red;
            ((SimpleShape)LED_2_H11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_H11).Location = new Point(33, 25);
            ((Shape)LED_2_H11).Name = "LED_2_H11";
            ((SimpleShape)LED_2_H11).Size = new Size(7, 5);
            //
            // panelG11
            //
            this.panelG11.BorderStyle = BorderStyle.FixedSingle;
            this.panelG11.Controls.Add(this.textG11);
            this.panelG11.Controls.Add(this.checkLEDG11);
            this.panelG11.Controls.Add(this.shapeContainerG11);
            this.panelG11.Location = new Point(700, 293);
            this.panelG11.Margin = new Padding(4);
            this.panelG11.Name = "panelG11";
            this.panelG11.Size = new Size(66, 35);
            this.panelG11.TabIndex = 213;
            //
            // textG11
            //
            this.textG11.Location = new Point(19, 2);
            this.textG11.Margin = new Padding(4);
            this.textG11.Name = "textG11";
            this.textG11.Size = new Size(41, 22);
            this.textG11.TabIndex = 193;
            this.textG11.TextChanged += new EventHandler(this.textG11_TextChanged);
            this.textG11.Leave += new EventHandler(this.textG11_Leave);
            //
            // checkLEDG11
            //
            this.checkLEDG11.AutoSize = true;
            this.checkLEDG11.Location = new Point(3, 6);
            this.checkLEDG11.Margin = new Padding(4);
            this.checkLEDG11.Name = "checkLEDG11";
            this.checkLEDG11.Size = new Size(15, 14);
            this.checkLEDG11.TabIndex = 192;
            this.checkLEDG11.UseVisualStyleBackColor = true;
            this.checkLEDG11.Click += new EventHandler(this.checkLEDG11_Click);
            //
            // shapeContainerG11
            //
            this.shapeContainerG11.Location = new Point(0, 0);
            this.shapeContainerG11.Margin = new Padding(0);
            this.shapeContainerG11.Name = "shapeContainerG11";
            this.shapeContainerG11.Shapes.AddRange(new Shape[] {
            this.LED_1_G11,
            this.LED_2_G11});
            this.shapeContainerG11.Size = new Size(64, 33);
            this.shapeContainerG11.TabIndex = 2;
            this.shapeContainerG11.TabStop = false;
            ((SimpleShape)LED_1_G11).BackColor = Color.Red;
            ((SimpleShape)LED_1_G11).FillColor = Color.Red;
            ((SimpleShape)LED_1_G11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_G11).Location = new Point(21, 25);
            ((Shape)LED_1_G11).Name = "LED_1_G11";
            ((SimpleShape)LED_1_G11).Size = new Size(7, 5);
            ((SimpleShape)LED_2_G11).BackColor = Color.Red;
            ((SimpleShape)LED_2_G11).FillColor = Color.Red;
            ((SimpleShape)LED_2_G11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_G11).Location = new Point(33, 25);
            ((Shape)LED_2_G11).Name = "LED_2_G11";
            ((SimpleShape)LED_2_G11).Size = new Size(7, 5);
            //
            // panelF11
            //
            this.panelF11.BorderStyle = BorderStyle.FixedSingle;
            this.panelF11.Controls.Add(this.textF11);
            this.panelF11.Controls.Add(this.checkLEDF11);
            this.panelF11.Controls.Add(this.shapeContainerF11);
            this.panelF11.Location = new Point(700, 259);
            this.panelF11.Margin = new Padding(4);
            this.panelF11.Name = "panelF11";
            this.panelF11.Size = new Size(66, 35);
            this.panelF11.TabIndex = 212;
            //
            // textF11
            //
            this.textF11.Location = new Point(19, 2);
            this.textF11.Margin = new Padding(4);
            this.textF11.Name = "textF11";
            this.textF11.Size = new Size(41, 22);
            this.textF11.TabIndex = 169;
            this.textF11.TextChanged += new EventHandler(this.textF11_TextChanged);
            this.textF11.Leave += new EventHandler(this.textF11_Leave);
            //
            // checkLEDF11
            //
            this.checkLEDF11.AutoSize = true;
            this.checkLEDF11.Location = new Point(3, 6);
            this.checkLEDF11.Margin = new Padding(4);
            this.checkLEDF11.Name = "checkLEDF11";
            this.checkLEDF11.Size = new Size(15, 14);
            this.checkLEDF11.TabIndex = 168;
            this.checkLEDF11.UseVisualStyleBackColor = true;
            this.checkLEDF11.Click += new EventHandler(this.checkLEDF11_Click);
            //
            // shapeContainerF11
            //
            this.shapeContainerF11.Location = new Point(0, 0);
            this.shapeContainerF11.Margin = new Padding(0);
            this.shapeContainerF11.Name = "shapeContainerF11";
            this.shapeContainerF11.Shapes.AddRange(new Shape[] {
            this.LED_1_F11,
            this.LED_2_F11});
            this.shapeContainerF11.Size = new Size(64, 33);
            this.shapeContainerF11.TabIndex = 2;
            this.shapeContainerF11.TabStop = false;
            ((SimpleShape)LED_1_F11).BackColor = Color.Red;
            ((SimpleShape)LED_1_F11).FillColor = Color.Red;
            ((SimpleShape)LED_1_F11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_F11).Location = new Point(21, 25);
            ((Shape)LED_1_F11).Name = "LED_1_F11";
            ((SimpleShape)LED_1_F11).Size = new Size(7, 5);
            ((SimpleShape)LED_2_F11).BackColor = Color.Red;
            ((SimpleShape)LED_2_F11).FillColor = Color.Red;
            ((SimpleShape)LED_2_F11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_F11).Location = new Point(33, 25);
            ((Shape)LED_2_F11).Name = "LED_2_F11";
            ((SimpleShape)LED_2_F11).Size = new Size(7, 5);
            //
            // panelE11
            //
            this.panelE11.BorderStyle = BorderStyle.FixedSingle;
            this.panelE11.Controls.Add(this.textE11);
            this.panelE11.Controls.Add(this.checkLEDE11);
            this.panelE11.Controls.Add(this.shapeContainerE11);
            this.panelE11.Location = new Point(700, 225);
            this.panelE11.Margin = new Padding(4);
            this.panelE11.Name = "panelE11";
            this.panelE11.Size = new Size(66, 35);
            this.panelE11.TabIndex = 211;
            //
            // textE11
            //
            this.textE11.Location = new Point(19, 2);
            this.textE11.Margin = new Padding(4);
            this.textE11.Name = "textE11";
            this.textE11.Size = new Size(41, 22);
            this.textE11.TabIndex = 1;
            this.textE11.TextChanged += new EventHandler(this.textE11_TextChanged);
            this.textE11.Leave += new EventHandler(this.textE11_Leave);
            //
            // checkLEDE11
            //
            this.checkLEDE11.AutoSize = true;
            this.checkLEDE11.Location = new Point(3, 6);
            this.checkLEDE11.Margin = new Padding(4);
            this.checkLEDE11.Name = "checkLEDE11";
            this.checkLEDE11.Size = new Size(15, 14);
            this.checkLEDE11.TabIndex = 144;
            this.checkLEDE11.UseVisualStyleBackColor = true;
            this.checkLEDE11.Click += new EventHandler(this.checkLEDE11_Click);
            //
            // shapeContainerE11
            //
            this.shapeContainerE11.Location = new Point(0, 0);
            this.shapeContainerE11.Margin = new Padding(0);
            this.shapeContainerE11.Name = "shapeContainerE11";
            this.shapeContainerE11.Shapes.AddRange(new Shape[] {
            this.LED_1_E11,
            this.LED_2_E11});
            this.shapeContainerE11.Size = new Size(64, 33);
            this.shapeContainerE11.TabIndex = 2;
            this.shapeContainerE11.TabStop = false;
            ((SimpleShape)LED_1_E11).BackColor = Color.Red;
            ((SimpleShape)LED_1_E11).FillColor = Color.Red;
            ((SimpleShape)LED_1_E11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_E11).Location = new Point(21, 25);
            ((Shape)LED_1_E11).Name = "LED_1_E11";
            ((SimpleShape)LED_1_E11).Size = new Size(7, 5);
            ((SimpleShape)LED_2_E11).BackColor = Color.Red;
            ((SimpleShape)LED_2_E11).FillColor = Color.Red;
            ((SimpleShape)LED_2_E11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_E11).Location = new Point(33, 25);
            ((Shape)LED_2_E11).Name = "LED_2_E11";
            ((SimpleShape)LED_2_E11).Size = new Size(7, 5);
            //
            // panelD11
            //
            this.panelD11.BorderStyle = BorderStyle.FixedSingle;
            this.panelD11.Controls.Add(this.textD11);
            this.panelD11.Controls.Add(this.checkLEDD11);
            this.panelD11.Controls.Add(this.shapeContainerD11);
            this.panelD11.Location = new Point(700, 191);
            this.panelD11.Margin = new Padding(4);
            this.panelD11.Name = "panelD11";
            this.panelD11.Size = new Size(66, 35);
            this.panelD11.TabIndex = 210;
            //
            // textD11
            //
            this.textD11.Location = new Point(19, 2);
            this.textD11.Margin = new Padding(4);
            this.textD11.Name = "textD11";
            this.textD11.Size = new Size(41, 22);
            this.textD11.TabIndex = 121;
            this.textD11.TextChanged += new EventHandler(this.textD11_TextChanged);
            this.textD11.Leave += new EventHandler(this.textD11_Leave);
            //
            // checkLEDD11
            //
            this.checkLEDD11.AutoSize = true;
            this.checkLEDD11.Location = new Point(3, 6);
            this.checkLEDD11.Margin = new Padding(4);
            this.checkLEDD11.Name = "checkLEDD11";
            this.checkLEDD11.Size = new Size(15, 14);
            this.checkLEDD11.TabIndex = 120;
            this.checkLEDD11.UseVisualStyleBackColor = true;
            this.checkLEDD11.Click += new EventHandler(this.checkLEDD11_Click);
            //
            // shapeContainerD11
            //
            this.shapeContainerD11.Location = new Point(0, 0);
            this.shapeContainerD11.Margin = new Padding(0);
            this.shapeContainerD11.Name = "shapeContainerD11";
            this.shapeContainerD11.Shapes.AddRange(new Shape[] {
            this.LED_1_D11,
            this.LED_2_D11});
            this.shapeContainerD11.Size = new Size(64, 33);
            this.shapeContainerD11.TabIndex = 2;
            this.shapeContainerD11.TabStop = false;
            ((SimpleShape)LED_1_D11).BackColor = Color.Red;
            ((SimpleShape)LED_1_D11).FillColor = Color.Red;
            ((SimpleShape)LED_1_D11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_D11).Location = new Point(21, 25);
            ((Shape)LED_1_D11).Name = "LED_1_D11";
            ((SimpleShape)LED_1_D11).Size = new Size(7, 5);
            ((SimpleShape)LED_2_D11).BackColor = Color.Red;
            ((SimpleShape)LED_2_D11).FillColor = Color.Red;
            ((SimpleShape)LED_2_D11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_D11).Location = new Point(33, 25);
            ((Shape)LED_2_D11).Name = "LED_2_D11";
            ((SimpleShape)LED_2_D11).Size = new Size(7, 5);
            //
            // panelC11
            //
            this.panelC11.BorderStyle = BorderStyle.FixedSingle;
            this.panelC11.Controls.Add(this.textC11);
            this.panelC11.Controls.Add(this.checkLEDC11);
            this.panelC11.Controls.Add(this.shapeContainerC11);
            this.panelC11.Location = new Point(700, 157);
            this.panelC11.Margin = new Padding(4);
            this.panelC11.Name = "panelC11";
            this.panelC11.Size = new Size(66, 35);
            this.panelC11.TabIndex = 209;
            //
            // textC11
            //
            this.textC11.Location = new Point(19, 2);
            this.textC11.Margin = new Padding(4);
            this.textC11.Name = "textC11";
            this.textC11.Size = new Size(41, 22);
            this.textC11.TabIndex = 97;
            this.textC11.TextChanged += new EventHandler(this.textC11_TextChanged);
            this.textC11.Leave += new EventHandler(this.textC11_Leave);
            //
            // checkLEDC11
            //
            this.checkLEDC11.AutoSize = true;
            this.checkLEDC11.Location = new Point(3, 6);
            this.checkLEDC11.Margin = new Padding(4);
            this.checkLEDC11.Name = "checkLEDC11";
            this.checkLEDC11.Size = new Size(15, 14);
            this.checkLEDC11.TabIndex = 96;
            this.checkLEDC11.UseVisualStyleBackColor = true;
            this.checkLEDC11.Click += new EventHandler(this.checkLEDC11_Click);
            //
            // shapeContainerC11
            //
            this.shapeContainerC11.Location = new Point(0, 0);
            this.shapeContainerC11.Margin = new Padding(0);
            this.shapeContainerC11.Name = "shapeContainerC11";
            this.shapeContainerC11.Shapes.AddRange(new Shape[] {
            this.LED_1_C11,
            this.LED_2_C11});
            this.shapeContainerC11.Size = new Size(64, 33);
            this.shapeContainerC11.TabIndex = 2;
            this.shapeContainerC11.TabStop = false;
            ((SimpleShape)LED_1_C11).BackColor = Color.Red;
            ((SimpleShape)LED_1_C11).FillColor = Color.Red;
            ((SimpleShape)LED_1_C11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_C11).Location = new Point(21, 25);
            ((Shape)LED_1_C11).Name = "LED_1_C11";
            ((SimpleShape)LED_1_C11).Size = new Size(7, 5);
            ((SimpleShape)LED_2_C11).BackColor = Color.Red;
            ((SimpleShape)LED_2_C11).FillColor = Color.Red;
            ((SimpleShape)LED_2_C11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_C11).Location = new Point(33, 25);
            ((Shape)LED_2_C11).Name = "LED_2_C11";
            ((SimpleShape)LED_2_C11).Size = new Size(7, 5);
            //
            // panelB11
            //
            this.panelB11.BorderStyle = BorderStyle.FixedSingle;
            this.panelB11.Controls.Add(this.textB11);
            this.panelB11.Controls.Add(this.checkLEDB11);
            this.panelB11.Controls.Add(this.shapeContainerB11);
            this.panelB11.Location = new Point(700, 123);
            this.panelB11.Margin = new Padding(4);
            this.panelB11.Name = "panelB11";
            this.panelB11.Size = new Size(66, 35);
            this.panelB11.TabIndex = 208;
            //
            // textB11
            //
            this.textB11.Location = new Point(19, 2);
            this.textB11.Margin = new Padding(4);
            this.textB11.Name = "textB11";
            this.textB11.Size = new Size(41, 22);
            this.textB11.TabIndex = 73;
            this.textB11.TextChanged += new EventHandler(this.textB11_TextChanged);
            this.textB11.Leave += new EventHandler(this.textB11_Leave);
            //
            // checkLEDB11
            //
            this.checkLEDB11.AutoSize = true;
            this.checkLEDB11.Location = new Point(3, 6);
            this.checkLEDB11.Margin = new Padding(4);
            this.checkLEDB11.Name = "checkLEDB11";
            this.checkLEDB11.Size = new Size(15, 14);
            this.checkLEDB11.TabIndex = 72;
            this.checkLEDB11.UseVisualStyleBackColor = true;
            this.checkLEDB11.Click += new EventHandler(this.checkLEDB11_Click);
            //
            // shapeContainerB11
            //
            this.shapeContainerB11.Location = new Point(0, 0);
            this.shapeContainerB11.Margin = new Padding(0);
            this.shapeContainerB11.Name = "shapeContainerB11";
            this.shapeContainerB11.Shapes.AddRange(new Shape[] {
            this.LED_1_B11,
            this.LED_2_B11});
            this.shapeContainerB11.Size = new Size(64, 33);
            this.shapeContainerB11.TabIndex = 2;
            this.shapeContainerB11.TabStop = false;
            ((SimpleShape)LED_1_B11).BackColor = Color.Red;
            ((SimpleShape)LED_1_B11).FillColor = Color.Red;
            ((SimpleShape)LED_1_B11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_B11).Location = new Point(21, 25);
            ((Shape)LED_1_B11).Name = "LED_1_B11";
            ((SimpleShape)LED_1_B11).Size = new Size(7, 5);
            ((SimpleShape)LED_2_B11).BackColor = Color.Red;
            ((SimpleShape)LED_2_B11).FillColor = Color.Red;
            ((SimpleShape)LED_2_B11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_B11).Location = new Point(33, 25);
            ((Shape)LED_2_B11).Name = "LED_2_B11";
            ((SimpleShape)LED_2_B11).Size = new Size(7, 5);
            //
            // panelCH11
            //
            this.panelCH11.BorderStyle = BorderStyle.FixedSingle;
            this.panelCH11.Controls.Add(this.textOffset11);
            this.panelCH11.Controls.Add(this.textHighData11);
            this.panelCH11.Controls.Add(this.textLowData11);
            this.panelCH11.Controls.Add(this.comboBoxGain11);
            this.panelCH11.Controls.Add(this.checkBoxCH11);
            this.panelCH11.Location = new System.Drawing.Point(700, 366);
            this.panelCH11.Name = "panelCH11";
            this.panelCH11.Size = new System.Drawing.Size(66, 137);
            this.panelCH11.TabIndex = 207;
            //
            // textOffset11
            //
            this.textOffset11.BackColor = System.Drawing.SystemColors.Window;
            this.textOffset11.Location = new System.Drawing.Point(6, 50);
            this.textOffset11.Margin = new System.Windows.Forms.Padding(4);
            this.textOffset11.Name = "textOffset11";
            this.textOffset11.Size = new System.Drawing.Size(51, 22);
            this.textOffset11.TabIndex = 243;
            this.textOffset11.TextChanged += new EventHandler(this.textOffset11_TextChanged);
            this.textOffset11.Leave += new EventHandler(this.textOffset11_Leave);
            //
            // textHighData11
            //
            this.textHighData11.BackColor = System.Drawing.SystemColors.Window;
            this.textHighData11.Location = new System.Drawing.Point(6, 102);
            this.textHighData11.Margin = new System.Windows.Forms.Padding(4);
            this.textHighData11.Name = "textHighData11";
            this.textHighData11.ReadOnly = true;
            this.textHighData11.Size = new System.Drawing.Size(51, 22);
            this.textHighData11.TabIndex = 3;
            this.textHighData11.TabStop = false;
            //
            // textLowData11
            //
            this.textLowData11.BackColor = System.Drawing.SystemColors.Window;
            this.textLowData11.Location = new System.Drawing.Point(6, 78);
            this.textLowData11.Margin = new System.Windows.Forms.Padding(4);
            this.textLowData11.Name = "textLowData11";
            this.textLowData11.ReadOnly = true;
            this.textLowData11.Size = new System.Drawing.Size(51, 22);
            this.textLowData11.TabIndex = 2;
            this.textLowData11.TabStop = false;
            //
            // comboBoxGain11
            //
            this.comboBoxGain11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGain11.FormattingEnabled = true;
            this.comboBoxGain11.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64"});
            this.comboBoxGain11.Location = new System.Drawing.Point(6, 22);
            this.comboBoxGain11.Name = "comboBoxGain11";
            this.comboBoxGain11.Size = new System.Drawing.Size(51, 24);
            this.comboBoxGain11.TabIndex = 242;
            this.comboBoxGain11.SelectedIndexChanged += new EventHandler(this.comboBoxGain11_SelectedIndexChanged);
            //
            // checkBoxCH11
            //
            this.checkBoxCH11.AutoSize = true;
            this.checkBoxCH11.Checked = true;
            this.checkBoxCH11.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCH11.Location = new System.Drawing.Point(7, 3);
            this.checkBoxCH11.Name = "checkBoxCH11";
            this.checkBoxCH11.Size = new System.Drawing.Size(60, 20);
            this.checkBoxCH11.TabIndex = 230;
            this.checkBoxCH11.Text = "Ch 11";
            this.checkBoxCH11.UseVisualStyleBackColor = true;
            this.checkBoxCH11.CheckedChanged += new EventHandler(this.checkBoxCH11_CheckedChanged);
            //
            // panelA11
            //
            this.panelA11.BorderStyle = BorderStyle.FixedSingle;
            this.panelA11.Controls.Add(this.textA11);
            this.panelA11.Controls.Add(this.checkLEDA11);
            this.panelA11.Controls.Add(this.shapeContainerA11);
            this.panelA11.Location = new Point(700, 89);
            this.panelA11.Margin = new Padding(4);
            this.panelA11.Name = "panelA11";
            this.panelA11.Size = new Size(66, 35);
            this.panelA11.TabIndex = 206;
            //
            // textA11
            //
            this.textA11.Location = new Point(19, 2);
            this.textA11.Margin = new Padding(4);
            this.textA11.Name = "textA11";
            this.textA11.Size = new Size(41, 22);
            this.textA11.TabIndex = 49;
            this.textA11.TextChanged += new EventHandler(this.textA11_TextChanged);
            this.textA11.Leave += new EventHandler(this.textA11_Leave);
            //
            // checkLEDA11
            //
            this.checkLEDA11.AutoSize = true;
            this.checkLEDA11.Location = new Point(3, 6);
            this.checkLEDA11.Margin = new Padding(4);
            this.checkLEDA11.Name = "checkLEDA11";
            this.checkLEDA11.Size = new Size(15, 14);
            this.checkLEDA11.TabIndex = 48;
            this.checkLEDA11.UseVisualStyleBackColor = true;
            this.checkLEDA11.Click += new EventHandler(this.checkLEDA11_Click);
            //
            // shapeContainerA11
            //
            this.shapeContainerA11.Location = new Point(0, 0);
            this.shapeContainerA11.Margin = new Padding(0);
            this.shapeContainerA11.Name = "shapeContainerA11";
            this.shapeContainerA11.Shapes.AddRange(new Shape[] {
            this.LED_1_A11,
            this.LED_2_A11});
            this.shapeContainerA11.Size = new Size(64, 33);
            this.shapeContainerA11.TabIndex = 2;
            this.shapeContainerA11.TabStop = false;
            ((SimpleShape)LED_1_A11).BackColor = Color.Red;
            ((SimpleShape)LED_1_A11).FillColor = Color.Red;
            ((SimpleShape)LED_1_A11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_A11).Location = new Point(21, 25);
            ((Shape)LED_1_A11).Name = "LED_1_A11";
            ((SimpleShape)LED_1_A11).Size = new Size(7, 5);
            ((SimpleShape)LED_2_A11).BackColor = Color.Red;
            ((SimpleShape)LED_2_A11).FillColor = Color.Red;
            ((SimpleShape)LED_2_A11).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_A11).Location = new Point(33, 25);
            ((Shape)LED_2_A11).Name = "LED_2_A11";
            ((SimpleShape)LED_2_A11).Size = new Size(7, 5);
            //
            // panelH10
            //
            this.panelH10.BorderStyle = BorderStyle.FixedSingle;
            this.panelH10.Controls.Add(this.textH10);
            this.panelH10.Controls.Add(this.checkLEDH10);
            this.panelH10.Controls.Add(this.shapeContainerH10);
            this.panelH10.Location = new Point(635, 327);
            this.panelH10.Margin = new Padding(4);
            this.panelH10.Name = "panelH10";
            this.panelH10.Size = new Size(66, 35);
            this.panelH10.TabIndex = 205;
            //
            // textH10
            //
            this.textH10.Location = new Point(19, 2);
            this.textH10.Margin = new Padding(4);
            this.textH10.Name = "textH10";
            this.textH10.Size = new Size(41, 22);
            this.textH10.TabIndex = 215;
            this.textH10.TextChanged += new EventHandler(this.textH10_TextChanged);
            this.textH10.Leave += new EventHandler(this.textH10_Leave);
            //
            // checkLEDH10
            //
            this.checkLEDH10.AutoSize = true;
            this.checkLEDH10.Location = new Point(3, 6);
            this.checkLEDH10.Margin = new Padding(4);
            this.checkLEDH10.Name = "checkLEDH10";
            this.checkLEDH10.Size = new Size(15, 14);
            this.checkLEDH10.TabIndex = 214;
            this.checkLEDH10.UseVisualStyleBackColor = true;
            this.checkLEDH10.Click += new EventHandler(this.checkLEDH10_Click);
            //
            // shapeContainerH10
            //
            this.shapeContainerH10.Location = new Point(0, 0);
            this.shapeContainerH10.Margin = new Padding(0);
            this.shapeContainerH10.Name = "shapeContainerH10";
            this.shapeContainerH10.Shapes.AddRange(new Shape[] {
            this.LED_1_H10,
            this.LED_2_H10});
            this.shapeContainerH10.Size = new Size(64, 33);
            this.shapeContainerH10.TabIndex = 2;
            this.shapeContainerH10.TabStop = false;
            ((SimpleShape)LED_1_H10).BackColor = Color.Red;
            ((SimpleShape)LED_1_H10).FillColor = Color.Red;
            ((SimpleShape)LED_1_H10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_H10).Location = new Point(21, 25);
            ((Shape)LED_1_H10).Name = "LED_1_H10";
            ((SimpleShape)LED_1_H10).Size = new Size(7, 5);
            ((SimpleShape)LED_2_H10).BackColor = Color.Red;
            ((SimpleShape)LED_2_H10).FillColor = Color.Red;
            ((SimpleShape)LED_2_H10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_H10).Location = new Point(33, 25);
            ((Shape)LED_2_H10).Name = "LED_2_H10";
            ((SimpleShape)LED_2_H10).Size = new Size(7, 5);
            //
            // panelG10
            //
            this.panelG10.BorderStyle = BorderStyle.FixedSingle;
            this.panelG10.Controls.Add(this.textG10);
            this.panelG10.Controls.Add(this.checkLEDG10);
            this.panelG10.Controls.Add(this.shapeContainerG10);
            this.panelG10.Location = new Point(635, 293);
            this.panelG10.Margin = new Padding(4);
            this.panelG10.Name = "panelG10";
            this.panelG10.Size = new Size(66, 35);
            this.panelG10.TabIndex = 204;
            //
            // textG10
            //
            this.textG10.Location = new Point(19, 2);
            this.textG10.Margin = new Padding(4);
            this.textG10.Name = "textG10";
            this.textG10.Size = new Size(41, 22);
            this.textG10.TabIndex = 191;
            this.textG10.TextChanged += new EventHandler(this.textG10_TextChanged);
            this.textG10.Leave += new EventHandler(this.textG10_Leave);
            //
            // checkLEDG10
            //
            this.checkLEDG10.AutoSize = true;
            this.checkLEDG10.Location = new Point(3, 6);
            this.checkLEDG10.Margin = new Padding(4);
            this.checkLEDG10.Name = "checkLEDG10";
            this.checkLEDG10.Size = new Size(15, 14);
            this.checkLEDG10.TabIndex = 190;
            this.checkLEDG10.UseVisualStyleBackColor = true;
            this.checkLEDG10.Click += new EventHandler(this.checkLEDG10_Click);
            //
            // shapeContainerG10
            //
            this.shapeContainerG10.Location = new Point(0, 0);
            this.shapeContainerG10.Margin = new Padding(0);
            this.shapeContainerG10.Name = "shapeContainerG10";
            this.shapeContainerG10.Shapes.AddRange(new Shape[] {
            this.LED_1_G10,
            this.LED_2_G10});
            this.shapeContainerG10.Size = new Size(64, 33);
            this.shapeContainerG10.TabIndex = 2;
            this.shapeContainerG10.TabStop = false;
            ((SimpleShape)LED_1_G10).BackColor = Color.Red;
            ((SimpleShape)LED_1_G10).FillColor = Color.Red;
            ((SimpleShape)LED_1_G10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_G10).Location = new Point(21, 25);
            ((Shape)LED_1_G10).Name = "LED_1_G10";
            ((SimpleShape)LED_1_G10).Size = new Size(7, 5);
            ((SimpleShape)LED_2_G10).BackColor = Color.Red;
            ((SimpleShape)LED_2_G10).FillColor = Color.Red;
            ((SimpleShape)LED_2_G10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_G10).Location = new Point(33, 25);
            ((Shape)LED_2_G10).Name = "LED_2_G10";
            ((SimpleShape)LED_2_G10).Size = new Size(7, 5);
            //
            // panelF10
            //
            this.panelF10.BorderStyle = BorderStyle.FixedSingle;
            this.panelF10.Controls.Add(this.textF10);
            this.panelF10.Controls.Add(this.checkLEDF10);
            this.panelF10.Controls.Add(this.shapeContainerF10);
            this.panelF10.Location = new Point(635, 259);
            this.panelF10.Margin = new Padding(4);
            this.panelF10.Name = "panelF10";
            this.panelF10.Size = new Size(66, 35);
            this.panelF10.TabIndex = 203;
            //
            // textF10
            //
            this.textF10.Location = new Point(19, 2);
            this.textF10.Margin = new Padding(4);
            this.textF10.Name = "textF10";
            this.textF10.Size = new Size(41, 22);
            this.textF10.TabIndex = 167;
            this.textF10.TextChanged += new EventHandler(this.textF10_TextChanged);
            this.textF10.Leave += new EventHandler(this.textF10_Leave);
            //
            // checkLEDF10
            //
            this.checkLEDF10.AutoSize = true;
            this.checkLEDF10.Location = new Point(3, 6);
            this.checkLEDF10.Margin = new Padding(4);
            this.checkLEDF10.Name = "checkLEDF10";
            this.checkLEDF10.Size = new Size(15, 14);
            this.checkLEDF10.TabIndex = 166;
            this.checkLEDF10.UseVisualStyleBackColor = true;
            this.checkLEDF10.Click += new EventHandler(this.checkLEDF10_Click);
            //
            // shapeContainerF10
            //
            this.shapeContainerF10.Location = new Point(0, 0);
            this.shapeContainerF10.Margin = new Padding(0);
            this.shapeContainerF10.Name = "shapeContainerF10";
            this.shapeContainerF10.Shapes.AddRange(new Shape[] {
            this.LED_1_F10,
            this.LED_2_F10});
            this.shapeContainerF10.Size = new Size(64, 33);
            this.shapeContainerF10.TabIndex = 2;
            this.shapeContainerF10.TabStop = false;
            ((SimpleShape)LED_1_F10).BackColor = Color.Red;
            ((SimpleShape)LED_1_F10).FillColor = Color.Red;
            ((SimpleShape)LED_1_F10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_F10).Location = new Point(21, 25);
            ((Shape)LED_1_F10).Name = "LED_1_F10";
            ((SimpleShape)LED_1_F10).Size = new Size(7, 5);
            ((SimpleShape)LED_2_F10).BackColor = Color.Red;
            ((SimpleShape)LED_2_F10).FillColor = Color.Red;
            ((SimpleShape)LED_2_F10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_F10).Location = new Point(33, 25);
            ((Shape)LED_2_F10).Name = "LED_2_F10";
            ((SimpleShape)LED_2_F10).Size = new Size(7, 5);
            //
            // panelE10
            //
            this.panelE10.BorderStyle = BorderStyle.FixedSingle;
            this.panelE10.Controls.Add(this.textE10);
            this.panelE10.Controls.Add(this.checkLEDE10);
            this.panelE10.Controls.Add(this.shapeContainerE10);
            this.panelE10.Location = new Point(635, 225);
            this.panelE10.Margin = new Padding(4);
            this.panelE10.Name = "panelE10";
            this.panelE10.Size = new Size(66, 35);
            this.panelE10.TabIndex = 202;
            //
            // textE10
            //
            this.textE10.Location = new Point(19, 2);
            this.textE10.Margin = new Padding(4);
            this.textE10.Name = "textE10";
            this.textE10.Size = new Size(41, 22);
            this.textE10.TabIndex = 143;
            this.textE10.TextChanged += new EventHandler(this.textE10_TextChanged);
            this.textE10.Leave += new EventHandler(this.textE10_Leave);
            //
            // checkLEDE10
            //
            this.checkLEDE10.AutoSize = true;
            this.checkLEDE10.Location = new Point(3, 6);
            this.checkLEDE10.Margin = new Padding(4);
            this.checkLEDE10.Name = "checkLEDE10";
            this.checkLEDE10.Size = new Size(15, 14);
            this.checkLEDE10.TabIndex = 142;
            this.checkLEDE10.UseVisualStyleBackColor = true;
            this.checkLEDE10.Click += new EventHandler(this.checkLEDE10_Click);
            //
            // shapeContainerE10
            //
            this.shapeContainerE10.Location = new Point(0, 0);
            this.shapeContainerE10.Margin = new Padding(0);
            this.shapeContainerE10.Name = "shapeContainerE10";
            this.shapeContainerE10.Shapes.AddRange(new Shape[] {
            this.LED_1_E10,
            this.LED_2_E10});
            this.shapeContainerE10.Size = new Size(64, 33);
            this.shapeContainerE10.TabIndex = 2;
            this.shapeContainerE10.TabStop = false;
            ((SimpleShape)LED_1_E10).BackColor = Color.Red;
            ((SimpleShape)LED_1_E10).FillColor = Color.Red;
            ((SimpleShape)LED_1_E10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_E10).Location = new Point(21, 25);
            ((Shape)LED_1_E10).Name = "LED_1_E10";
            ((SimpleShape)LED_1_E10).Size = new Size(7, 5);
            ((SimpleShape)LED_2_E10).BackColor = Color.Red;
            ((SimpleShape)LED_2_E10).FillColor = Color.Red;
            ((SimpleShape)LED_2_E10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_E10).Location = new Point(33, 25);
            ((Shape)LED_2_E10).Name = "LED_2_E10";
            ((SimpleShape)LED_2_E10).Size = new Size(7, 5);
            //
            // panelD10
            //
            this.panelD10.BorderStyle = BorderStyle.FixedSingle;
            this.panelD10.Controls.Add(this.textD10);
            this.panelD10.Controls.Add(this.checkLEDD10);
            this.panelD10.Controls.Add(this.shapeContainerD10);
            this.panelD10.Location = new Point(635, 191);
            this.panelD10.Margin = new Padding(4);
            this.panelD10.Name = "panelD10";
            this.panelD10.Size = new Size(66, 35);
            this.panelD10.TabIndex = 201;
            //
            // textD10
            //
            this.textD10.Location = new Point(19, 2);
            this.textD10.Margin = new Padding(4);
            this.textD10.Name = "textD10";
            this.textD10.Size = new Size(41, 22);
            this.textD10.TabIndex = 119;
            this.textD10.TextChanged += new EventHandler(this.textD10_TextChanged);
            this.textD10.Leave += new EventHandler(this.textD10_Leave);
            //
            // checkLEDD10
            //
            this.checkLEDD10.AutoSize = true;
            this.checkLEDD10.Location = new Point(3, 6);
            this.checkLEDD10.Margin = new Padding(4);
            this.checkLEDD10.Name = "checkLEDD10";
            this.checkLEDD10.Size = new Size(15, 14);
            this.checkLEDD10.TabIndex = 118;
            this.checkLEDD10.UseVisualStyleBackColor = true;
            this.checkLEDD10.Click += new EventHandler(this.checkLEDD10_Click);
            //
            // shapeContainerD10
            //
            this.shapeContainerD10.Location = new Point(0, 0);
            this.shapeContainerD10.Margin = new Padding(0);
            this.shapeContainerD10.Name = "shapeContainerD10";
            this.shapeContainerD10.Shapes.AddRange(new Shape[] {
            this.LED_1_D10,
            this.LED_2_D10});
            this.shapeContainerD10.Size = new Size(64, 33);
            this.shapeContainerD10.TabIndex = 2;
            this.shapeContainerD10.TabStop = false;
            ((SimpleShape)LED_1_D10).BackColor = Color.Red;
            ((SimpleShape)LED_1_D10).FillColor = Color.Red;
            ((SimpleShape)LED_1_D10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_D10).Location = new Point(21, 25);
            ((Shape)LED_1_D10).Name = "LED_1_D10";
            ((SimpleShape)LED_1_D10).Size = new Size(7, 5);
            ((SimpleShape)LED_2_D10).BackColor = Color.Red;
            ((SimpleShape)LED_2_D10).FillColor = Color.Red;
            ((SimpleShape)LED_2_D10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_D10).Location = new Point(33, 25);
            ((Shape)LED_2_D10).Name = "LED_2_D10";
            ((SimpleShape)LED_2_D10).Size = new Size(7, 5);
            //
            // panelC10
            //
            this.panelC10.BorderStyle = BorderStyle.FixedSingle;
            this.panelC10.Controls.Add(this.textC10);
            this.panelC10.Controls.Add(this.checkLEDC10);
            this.panelC10.Controls.Add(this.shapeContainerC10);
            this.panelC10.Location = new Point(635, 157);
            this.panelC10.Margin = new Padding(4);
            this.panelC10.Name = "panelC10";
            this.panelC10.Size = new Size(66, 35);
            this.panelC10.TabIndex = 200;
            //
            // textC10
            //
            this.textC10.Location = new Point(19, 2);
            this.textC10.Margin = new Padding(4);
            this.textC10.Name = "textC10";
            this.textC10.Size = new Size(41, 22);
            this.textC10.TabIndex = 95;
            this.textC10.TextChanged += new EventHandler(this.textC10_TextChanged);
            this.textC10.Leave += new EventHandler(this.textC10_Leave);
            //
            // checkLEDC10
            //
            this.checkLEDC10.AutoSize = true;
            this.checkLEDC10.Location = new Point(3, 6);
            this.checkLEDC10.Margin = new Padding(4);
            this.checkLEDC10.Name = "checkLEDC10";
            this.checkLEDC10.Size = new Size(15, 14);
            this.checkLEDC10.TabIndex = 94;
            this.checkLEDC10.UseVisualStyleBackColor = true;
            this.checkLEDC10.Click += new EventHandler(this.checkLEDC10_Click);
            //
            // shapeContainerC10
            //
            this.shapeContainerC10.Location = new Point(0, 0);
            this.shapeContainerC10.Margin = new Padding(0);
            this.shapeContainerC10.Name = "shapeContainerC10";
            this.shapeContainerC10.Shapes.AddRange(new Shape[] {
            this.LED_1_C10,
            this.LED_2_C10});
            this.shapeContainerC10.Size = new Size(64, 33);
            this.shapeContainerC10.TabIndex = 2;
            this.shapeContainerC10.TabStop = false;
            ((SimpleShape)LED_1_C10).BackColor = Color.Red;
            ((SimpleShape)LED_1_C10).FillColor = Color.Red;
            ((SimpleShape)LED_1_C10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_C10).Location = new Point(21, 25);
            ((Shape)LED_1_C10).Name = "LED_1_C10";
            ((SimpleShape)LED_1_C10).Size = new Size(7, 5);
            ((SimpleShape)LED_2_C10).BackColor = Color.Red;
            ((SimpleShape)LED_2_C10).FillColor = Color.Red;
            ((SimpleShape)LED_2_C10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_C10).Location = new Point(33, 25);
            ((Shape)LED_2_C10).Name = "LED_2_C10";
            ((SimpleShape)LED_2_C10).Size = new Size(7, 5);
            //
            // panelB10
            //
            this.panelB10.BorderStyle = BorderStyle.FixedSingle;
            this.panelB10.Controls.Add(this.textB10);
            this.panelB10.Controls.Add(this.checkLEDB10);
            this.panelB10.Controls.Add(this.shapeContainerB10);
            this.panelB10.Location = new Point(635, 123);
            this.panelB10.Margin = new Padding(4);
            this.panelB10.Name = "panelB10";
            this.panelB10.Size = new Size(66, 35);
            this.panelB10.TabIndex = 199;
            //
            // textB10
            //
            this.textB10.Location = new Point(19, 2);
            this.textB10.Margin = new Padding(4);
            this.textB10.Name = "textB10";
            this.textB10.Size = new Size(41, 22);
            this.textB10.TabIndex = 71;
            this.textB10.TextChanged += new EventHandler(this.textB10_TextChanged);
            this.textB10.Leave += new EventHandler(this.textB10_Leave);
            //
            // checkLEDB10
            //
            this.checkLEDB10.AutoSize = true;
            this.checkLEDB10.Location = new Point(3, 6);
            this.checkLEDB10.Margin = new Padding(4);
            this.checkLEDB10.Name = "checkLEDB10";
            this.checkLEDB10.Size = new Size(15, 14);
            this.checkLEDB10.TabIndex = 70;
            this.checkLEDB10.UseVisualStyleBackColor = true;
            this.checkLEDB10.Click += new EventHandler(this.checkLEDB10_Click);
            //
            // shapeContainerB10
            //
            this.shapeContainerB10.Location = new Point(0, 0);
            this.shapeContainerB10.Margin = new Padding(0);
            this.shapeContainerB10.Name = "shapeContainerB10";
            this.shapeContainerB10.Shapes.AddRange(new Shape[] {
            this.LED_1_B10,
            this.LED_2_B10});
            this.shapeContainerB10.Size = new Size(64, 33);
            this.shapeContainerB10.TabIndex = 2;
            this.shapeContainerB10.TabStop = false;
            ((SimpleShape)LED_1_B10).BackColor = Color.Red;
            ((SimpleShape)LED_1_B10).FillColor = Color.Red;
            ((SimpleShape)LED_1_B10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_1_B10).Location = new Point(21, 25);
            ((Shape)LED_1_B10).Name = "LED_1_B10";
            ((SimpleShape)LED_1_B10).Size = new Size(7, 5);
            ((SimpleShape)LED_2_B10).BackColor = Color.Red;
            ((SimpleShape)LED_2_B10).FillColor = Color.Red;
            ((SimpleShape)LED_2_B10).FillStyle = FillStyle.Solid;
            ((SimpleShape)LED_2_B10).Location = new Point(33, 25);
            ((Shape)LED_2_B10).Name = "LED_2_B10";
            ((SimpleShape)LED_2_B10).Size = new Size(7, 5);
            //
            // panelCH10
            //
            this.panelCH10.BorderStyle = BorderStyle.FixedSingle;
            this.panelCH10.Controls.Add(this.textOffset10);
            this.panelCH10.Controls.Add(this.textHighData10);
            this.panelCH10.Controls.Add(this.textLowData10);
            this.panelCH10.Controls.Add(this.comboBoxGain10);
            this.panelCH10.Controls.Add(this.checkBoxCH10);
            this.panelCH10.Location = new Point(635, 366);
            this.panelCH10.Name = "panelCH10";
            this.panelCH10.Size = new Size(66, 137);
            this.panelCH10.TabIndex = 198;
            //
            // textOffset10
            //
            this.textOffset10.BackColor = System.Drawing.SystemColors.Window;
            this.textOffset10.Location = new Point(6, 50);
            this.textOffset10.Margin = new System.Windows.Forms.Padding(4);
            this.textOffset10.Name = "textOffset10";
            this.textOffset10.Size = new System.Drawing.Size(51, 22);
            this.textOffset10.TabIndex = 242;
            this.textOffset10.TextChanged += new EventHandler(this.textOffset10_TextChanged);
            this.textOffset10.Leave += new EventHandler(this.textOffset10_Leave);
            //
            // textHighData10
            //
            this.textHighData10.BackColor = System.Drawing.SystemColors.Window;
            this.textHighData10.Location = new Point(6, 102);
            this.textHighData10.Margin = new Padding(4);
            this.textHighData10.Name = "textHighData10";
            this.textHighData10.ReadOnly = true;
            this.textHighData10.Size = new Size(51, 22);
            this.textHighData10.TabIndex = 3;
            this.textHighData10.TabStop = false;
            //
            // textLowData10
            //
            this.textLowData10.BackColor = System.Drawing.SystemColors.Window;
            this.textLowData10.Location = new Point(6, 78);
            this.textLowData10.Margin = new Padding(4);
            this.textLowData10.Name = "textLowData10";
            this.textLowData10.ReadOnly = true;
            this.textLowData10.Size = new Size(51, 22);
            this.textLowData10.TabIndex = 2;
            this.textLowData10.TabStop = false;
            //
            // comboBoxGain10
            //
            this.comboBoxGain10.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxGain10.FormattingEnabled = true;
            this.comboBoxGain10.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "4",
            "8",
            "16",
            "32",
            "64"});
            this.comboBoxGain10.Location = new Point(6, 22);
            this.comboBoxGain10.Name = "comboBoxGain10";
            this.comboBoxGain10.Size = new Size(51, 24);
            this.comboBoxGain10.TabIndex = 241;
            this.comboBoxGain10.SelectedIndexChanged += new EventHandler(this.comboBoxGain10_SelectedIndexChanged);
            //
            // checkBoxCH10
            //
            this.checkBoxCH10.AutoSize = true;
            this.checkBoxCH10.Checked = true;
        }
    }
}
