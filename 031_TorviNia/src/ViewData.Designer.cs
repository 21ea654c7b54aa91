namespace TorviNia
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using XFE.Infrastructure.Interfaces.Services;
    using XFE.Client.Domain.Assay;
    using XFE.Client.Domain.Assay.Data;
    using XFE.Client.Domain;

    partial class ViewData
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewData));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.CalibrationTab = new System.Windows.Forms.TabPage();
            this.LevelTab = new System.Windows.Forms.TabPage();
            this.RateTab = new System.Windows.Forms.TabPage();
            this.RawTab = new System.Windows.Forms.TabPage();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl1.Controls.Add(this.CalibrationTab);
            this.tabControl1.Controls.Add(this.LevelTab);
            this.tabControl1.Controls.Add(this.RateTab);
            this.tabControl1.Controls.Add(this.RawTab);
            this.tabControl1.Location = new System.Drawing.Point(19, 30);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(614, 35);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // CalibrationTab
            // 
            this.CalibrationTab.Location = new System.Drawing.Point(4, 25);
            this.CalibrationTab.Name = "CalibrationTab";
            this.CalibrationTab.Padding = new System.Windows.Forms.Padding(3);
            this.CalibrationTab.Size = new System.Drawing.Size(606, 6);
            this.CalibrationTab.TabIndex = 0;
            this.CalibrationTab.Text = "Calibration";
            this.CalibrationTab.UseVisualStyleBackColor = true;
            // 
            // LevelTab
            // 
            this.LevelTab.Location = new System.Drawing.Point(4, 25);
            this.LevelTab.Name = "LevelTab";
            this.LevelTab.Padding = new System.Windows.Forms.Padding(3);
            this.LevelTab.Size = new System.Drawing.Size(606, 6);
            this.LevelTab.TabIndex = 1;
            this.LevelTab.Text = "Levels";
            this.LevelTab.UseVisualStyleBackColor = true;
            // 
            // RateTab
            // 
            this.RateTab.Location = new System.Drawing.Point(4, 25);
            this.RateTab.Name = "RateTab";
            this.RateTab.Size = new System.Drawing.Size(606, 6);
            this.RateTab.TabIndex = 2;
            this.RateTab.Text = "Rates";
            this.RateTab.UseVisualStyleBackColor = true;
            // 
            // RawTab
            // 
            this.RawTab.Location = new System.Drawing.Point(4, 25);
            this.RawTab.Name = "RawTab";
            this.RawTab.Size = new System.Drawing.Size(606, 6);
            this.RawTab.TabIndex = 3;
            this.RawTab.Text = "Raw";
            this.RawTab.UseVisualStyleBackColor = true;
            // 
            // dataGridView
            // 
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Location = new System.Drawing.Point(12, 71);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(622, 386);
            this.dataGridView.TabIndex = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(502, 463);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(132, 33);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // ViewData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(646, 508);
            this.ControlBox = false;
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ViewData";
            this.Text = "VewData";
            this.tabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TabControl tabControl1;
        private TabPage CalibrationTab;
        private DataGridView dataGridView;
        private TabPage LevelTab;
        private TabPage RateTab;
        private TabPage RawTab;
        private Button buttonClose;

        private XfeAssay myMeasureAssay;

        private ICalculatedData o2data;
        private ICalculatedData pHdata;
        private ICalculatedData ocrdata;
        private ICalculatedData ecardata;
        private ICalculatedData perdata;
    }
}
