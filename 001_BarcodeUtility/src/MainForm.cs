/*
 * Hosts the barcode QC and decode tabs in one window and owns the reader they share. The
 * constructor lays out the tabs and creates the reader, Load connects the reader and sets up the
 * tabs, and closing the form disposes the reader. The QC tab's enabled state comes from whether
 * Init found a scanner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ControllerBase;

namespace BarcodeUtility
{
    /// <summary>The utility's window: the QC and decode tabs over the barcode reader.</summary>
    public class MainForm : Form
    {
        private readonly TabControl tabs = new TabControl();
        private readonly BarcodeQCTabCtrl barcodeQCTabCtrl = new BarcodeQCTabCtrl();
        private readonly DecodeBarcodeTabCtrl decodeBarcodeTabCtrl = new DecodeBarcodeTabCtrl();

        public MainForm()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Text = "Barcode Utility";
            ClientSize = new Size(490, 520);
            tabs.Dock = DockStyle.Fill;
            AddTab("Barcode QC", barcodeQCTabCtrl);
            AddTab("Decode Barcode", decodeBarcodeTabCtrl);
            Controls.Add(tabs);
            ResumeLayout(false);
            // The reader lives as long as the form, and the FormClosed handler below is the only
            // place this file disposes it.
            MyBarcode = new BarcodeReader(new ReaderSettings());
            Load += MainForm_Load;
            FormClosed += delegate { MyBarcode.Dispose(); };
        }

        /// <summary>The barcode reader the tabs read with.</summary>
        public ControllerBarcodeBase MyBarcode { get; private set; }

        /// <summary>
        /// Wraps the control in a new page and docks it to fill, so each tab resizes with the
        /// window.
        /// </summary>
        private void AddTab(string text, Control tab)
        {
            var page = new TabPage(text);
            tab.Dock = DockStyle.Fill;
            page.Controls.Add(tab);
            tabs.TabPages.Add(page);
        }

        /// <summary>Connects the scanner; without one the tabs' reads are disabled.</summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Init must come first because Connected only means something after it. The QC tab's
            // enabled state is taken once, here, from that result.
            MyBarcode.Init();
            Program.SetEnabled(barcodeQCTabCtrl, MyBarcode.Connected);
            decodeBarcodeTabCtrl.Fill();
        }
    }
}
