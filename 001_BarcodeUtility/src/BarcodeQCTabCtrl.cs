/*
 * Records barcode reads into an Excel workbook and into the on-screen history list. The Browse
 * button sets the shared OutputFile and makes sure the workbook has a worksheet named after
 * today's long date, with a header row. The Fire Trigger button reads a cartridge or plate
 * barcode, fills the shared CurrentCapture and, on a failed read, can save a snapshot image.
 * SaveCurrentCapture then reopens the workbook, appends the capture as a row and saves it. Browse
 * must succeed first, because the trigger refuses to run while OutputFile is empty.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace BarcodeUtility
{
    public partial class BarcodeQCTabCtrl : UserControl
    {
        /// <summary>
        /// Path of the chosen workbook; an empty string means no file is selected yet, which the
        /// trigger handler checks by length.
        /// </summary>
        string OutputFile;
        /// <summary>
        /// The read being recorded; the trigger handler fills it before SaveCurrentCapture writes
        /// it to the sheet and the list.
        /// </summary>
        BarcodeData CurrentCapture;
        public BarcodeQCTabCtrl()
        {
            InitializeComponent();
            // Starting with Cartridge checked means one of the two radio buttons is always
            // selected, so the trigger's if/else always picks a read type.
            this.radioCartridge.Checked = true;
            OutputFile = "";
            listView1.GridLines = true;
            listView1.Items.Clear();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
        }

        private void checkSnapPicture_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void buttonFireTrigger_Click(object sender, EventArgs e)
        {
            bool success = false;
            // Blocks reads until Browse has set a workbook, because SaveCurrentCapture loads and
            // saves OutputFile directly.
            if (OutputFile.Length == 0)
            {
                MessageBox.Show("Please select an output file.");
                return;
            }
            string barcodestring;
            if (this.radioCartridge.Checked)
            {
                barcodestring = Program.mf.MyBarcode.ReadCartridgeBarcode(false, false);
                CurrentCapture.Type = "Cartridge";
            }
            else
            {
                barcodestring = Program.mf.MyBarcode.ReadPlateBarcode(false);
                CurrentCapture.Type = "Plate";
            }
            // Any non-empty string counts as a successful read; an empty string is a failure.
            if (barcodestring.Length > 0)
                success = true;
            CurrentCapture.DataTime = DateTime.Now;
            CurrentCapture.Barcode = barcodestring;
            CurrentCapture.Success = success;
            // The image column stays empty unless a failure snapshot is taken below.
            CurrentCapture.ImageFile = "";
            if (!success && checkSnapPicture.Checked)
            {
                //Take snapshot.
                string targetfilename = Path.GetFileNameWithoutExtension(OutputFile);
                string targetdirectory = Path.GetDirectoryName(OutputFile);
                // The time parts are not zero-padded, so 14:05:09 gives "14_5_9". Two failures in
                // the same second produce the same name.
                string imgtime = CurrentCapture.DataTime.Hour.ToString() + "_" + CurrentCapture.DataTime.Minute.ToString() + "_" + CurrentCapture.DataTime.Second.ToString();
                // For an OutputFile of C:\qc\log.xlsx at 14:05:09 this gives
                // C:\qc\log_img_14_5_9.jpg, next to the workbook.
                CurrentCapture.ImageFile = targetdirectory + "\\" + targetfilename + "_img_" + imgtime + ".jpg";
                CurrentCapture.ImageFile.Replace(":", "_");
                // The snapshot form lives only for this one capture and is closed and disposed
                // straight after.
                SnapPicture p = new SnapPicture();
                p.Show();
                p.Capture(CurrentCapture.ImageFile);
                p.Close();
                p.Dispose();
            }
            SaveCurrentCapture();            
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Filter = "Excel files (*.xlsx)|*.xlsx|All files (*.*)|*.*";
            fileDialog.FilterIndex = 1;
            // Together with OverwritePrompt off, this lets the user pick either an existing
            // workbook to append to or a new name to create.
            fileDialog.CheckFileExists = false;
            fileDialog.CheckPathExists = true;
            fileDialog.OverwritePrompt = false;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                OutputFile = fileDialog.FileName;
                textOutput.Text = OutputFile;
                // Sheets are named by the long date string, so each day's reads go to a separate
                // worksheet.
                string sheetName = DateTime.Now.ToLongDateString();
                if (File.Exists(OutputFile))
                {
                    //Check if the selected sheetname exists.
                    Infragistics.Documents.Excel.Workbook workbook;
                    try
                    {
                        workbook = Infragistics.Documents.Excel.Workbook.Load(OutputFile);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Error while opening the file.");
                        // Clearing the path after a failed load makes the trigger refuse to record
                        // until a readable file is chosen.
                        OutputFile = "";
                        textOutput.Text = "";
                        return;
                    }
                    try
                    {
                        // The worksheet indexer throws when no sheet has this name; the catch
                        // block uses that to create today's sheet.
                        Infragistics.Documents.Excel.Worksheet wksheet = workbook.Worksheets[sheetName];
                    }
                    catch
                    {
                        //Create new sheet.
                        Infragistics.Documents.Excel.Worksheet ws = workbook.Worksheets.Add(sheetName);
                        WriteHeader(ws);
                        workbook.SetCurrentFormat(Infragistics.Documents.Excel.WorkbookFormat.Excel2007);
                        workbook.Save(OutputFile);
                    }
                }
                else
                {
                    //Create new file.
                    Infragistics.Documents.Excel.Workbook workbook = new Infragistics.Documents.Excel.Workbook();
                    Infragistics.Documents.Excel.Worksheet ws = workbook.Worksheets.Add(sheetName);
                    WriteHeader(ws);
                    workbook.SetCurrentFormat(Infragistics.Documents.Excel.WorkbookFormat.Excel2007);
                    workbook.Save(OutputFile);                    
                }
            }
        }

        /// <summary>
        /// Writes bold labels to row 1, columns A to E, and sets pixel widths; the column order
        /// matches the cells SaveCurrentCapture fills and the list view's columns.
        /// </summary>
        private void WriteHeader(Infragistics.Documents.Excel.Worksheet sheet)
        {
            //Date
            sheet.GetCell("A1").Value = "Time";
            sheet.GetCell("A1").CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
            sheet.Columns[0].SetWidth(70, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);

            //String
            sheet.GetCell("B1").Value = "Barcode";
            sheet.GetCell("B1").CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
            sheet.Columns[1].SetWidth(130, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);

            //Type
            sheet.GetCell("C1").Value = "Type";
            sheet.GetCell("C1").CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
            sheet.Columns[2].SetWidth(70, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);

            //Success
            sheet.GetCell("D1").Value = "Success";
            sheet.GetCell("D1").CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
            sheet.Columns[3].SetWidth(70, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);

            //Image File
            sheet.GetCell("E1").Value = "Image File";
            sheet.GetCell("E1").CellFormat.Font.Bold = Infragistics.Documents.Excel.ExcelDefaultableBoolean.True;
            sheet.Columns[4].SetWidth(150, Infragistics.Documents.Excel.WorksheetColumnWidthUnit.Pixel);
        }

        private void SaveCurrentCapture()
        {
            int rowcount;
            // Uses the same date-based name as Browse, so a session that runs past midnight starts
            // a new sheet, created by the catch block below.
            string sheetName = DateTime.Now.ToLongDateString();
            try
            {
                // The workbook is reloaded from disk for every capture, so each row is saved on
                // its own.
                Infragistics.Documents.Excel.Workbook workbook = Infragistics.Documents.Excel.Workbook.Load(OutputFile);
                //Check if the selected sheetname exists.
                try
                {
                    Infragistics.Documents.Excel.Worksheet wksheet = workbook.Worksheets[sheetName];
                }
                catch
                {
                    //Create new sheet.
                    Infragistics.Documents.Excel.Worksheet ws = workbook.Worksheets.Add(sheetName);
                    WriteHeader(ws);
                    workbook.SetCurrentFormat(Infragistics.Documents.Excel.WorkbookFormat.Excel2007);
                }

                Infragistics.Documents.Excel.Worksheet w = workbook.Worksheets[sheetName];
                // The new row is one past the count of rows the sheet enumerates. With only the
                // header present that count is 1, so the first capture goes to row 2.
                rowcount = w.Rows.Count() + 1;
                //Date
                w.GetCell("A" + rowcount.ToString()).Value = CurrentCapture.DataTime.ToLongTimeString();

                //String
                w.GetCell("B" + rowcount.ToString()).Value = CurrentCapture.Barcode;

                //Type
                w.GetCell("C" + rowcount.ToString()).Value = CurrentCapture.Type;

                //Success
                w.GetCell("D" + rowcount.ToString()).Value = CurrentCapture.Success;

                //Image File
                w.GetCell("E" + rowcount.ToString()).Value = CurrentCapture.ImageFile;

                workbook.Save(OutputFile);

                // The list item is added only after the save succeeds, so the history list shows
                // only rows written to the file.
                ListViewItem currentitem = new ListViewItem(CurrentCapture.DataTime.ToLongTimeString());
                currentitem.SubItems.Add(CurrentCapture.Barcode);
                currentitem.SubItems.Add(CurrentCapture.Type);
                currentitem.SubItems.Add(CurrentCapture.Success.ToString());
                currentitem.SubItems.Add(CurrentCapture.ImageFile);
                listView1.Items.Add(currentitem);
            }
            catch (Exception)
            {
                // Any failure to load, write or save ends up here, and the capture is then left
                // out of both the file and the list.
                MessageBox.Show("Error while saving to file.");
            }
        }
    }
}
