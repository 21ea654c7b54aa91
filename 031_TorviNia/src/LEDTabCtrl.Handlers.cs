/*
 * The LED tab's event handlers: loading and saving the controller's LED table as CSV, opening the
 * test dialog, per-channel gain boxes, per-LED check boxes, the O2, pH and CO2 switch buttons,
 * channel selection, and validation of the LED value boxes. Most handlers only forward a fixed
 * row, column or channel index to helpers of the class such as SaveGain, ChangeLEDStatus and the
 * Fill and Set routines. The load and save routines bracket their controller access with
 * PauseMonitoring(true) and PauseMonitoring(false), and every return path resumes monitoring. They
 * share one file layout and the same MapAnalyteOnBoard translation, so a saved file loads back
 * cell for cell. The fields _CurrentAnalyteName and _ChannelSelection hold the tab's state between
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Text;
using XFE.Infrastructure.Events;
using XFE.Client.Domain;
using Microsoft.Practices.ServiceLocation;

namespace TorviNia
{
    public partial class LEDTabCtrl : UserControl
    {
        /// <summary>
        /// Loads a CSV file written by buttonSaveLED_Click into the controller's LED table and then
        /// refreshes the tab. Layout: a "LED Values" header line, one skipped line, then one block
        /// per analyte made of a name line, a blank line, up to NumRowsPerAnalyte rows of
        /// comma-separated integers, and a blank separator line.
        /// </summary>
        private void buttonLoadLED_Click(object sender, EventArgs e)
        {
            // A new dialog is created on each click. Its filter string pairs a label with a
            // pattern, separated by '|'.
            OpenFileDialog OpenDlg = new OpenFileDialog();
            // Set filter for file extension and default file extension

            OpenDlg.Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*"; ;
            // FilterIndex is 1-based, so 1 selects the first pair, "csv files", as the initial
            // filter.
            OpenDlg.FilterIndex = 1;

            // Both bounds are read once for the whole load and apply to every analyte block. For
            // example, with 12 columns every accepted data line must split into exactly 12
            // integers.
            int numRows = Program.mf.GetController().ControllerEO.NumRowsPerAnalyte;
            // The column count is compared with each parsed row, and the row count caps how many
            // data lines one block may give.
            int numColumns = Program.mf.GetController().ControllerEO.NumColumnsPerAnalyte;

            // Monitoring is paused before the dialog opens, so it stays paused while the user
            // picks a file. The same refresh and resume at the end also run when the dialog is
            // cancelled.
            Program.mf.PauseMonitoring(true);  

            // Holds each line as it is read from the file, not the file's name; null marks end of
            // file.
            string filename;
            // The key derived from a block's name line. It is passed to MapBoard,
            // MapAnalyteOnBoard and the availability check.
            string analyteName;
            // Any result other than OK skips all reading, but the refresh and resume after this
            // block still run.
            if (OpenDlg.ShowDialog() == DialogResult.OK)
            {
                // The reader opens the path the user chose; it is closed on each return path below
                // before the method leaves.
                StreamReader reader = new StreamReader(OpenDlg.FileName);

                // The header check uses an ordinal prefix match, so a header with any other case
                // or a leading space is rejected.
                filename = reader.ReadLine();   // Read first line and make sure this is a LED values file
                // A null first line means the file is empty. Because only the prefix is tested, a
                // header such as "LED Values,extra" is accepted.
                if(filename == null || !filename.StartsWith("LED Values", StringComparison.Ordinal))
                {
                    // The file is released before the message box appears, so it is not held open
                    // while the box waits for the user.
                    reader.Close();
                    reader.Dispose();
                    // The first argument is the text and the second is the caption, so the box
                    // reads "Invalid File" under the title "ERROR".
                    MessageBox.Show("Invalid File",
                        "ERROR",
                        System.Windows.Forms.MessageBoxButtons.OK);
                    // This path returns before the final resume at the end of the method, so it
                    // resumes monitoring itself; without it monitoring would stay paused.
                    Program.mf.PauseMonitoring(false);
                    return;
                }

                // Skips the blank line the save routine writes after the header.
                reader.ReadLine();
                // This line is the first block's name line, which the outer loop turns into
                // analyteName.
                filename = reader.ReadLine();   // now read first line of data
                // A file that holds only the header ends here without changing any values.
                if (filename == null)
                {
                    // No values were written, so this path returns without refreshing the tab, but
                    // still releases the file and resumes monitoring.
                    reader.Close();
                    reader.Dispose();
                    Program.mf.PauseMonitoring(false);
                    return;
                }

                // The outer loop stops at end of file or at the first empty line. An empty line
                // read where an analyte name is expected ends the load.
                while (filename != null && filename.Count() != 0)
                {
                    // Names of two characters or fewer are used whole as the key.
                    analyteName = filename;
                    // Derives the analyte key from the block's name line. The first three
                    // characters are kept only if the third is '2'. For example, "CO2" stays
                    // "CO2", "O2 x" becomes "O2", and "pH" (two characters) is used unchanged.
                    if (filename.Length > 2)
                    {
                        // For example, "pH values" gives "pH " here; its third character is a
                        // space, not '2', so the next step cuts it to "pH". "CO2 sensor" gives
                        // "CO2" and keeps it.
                        analyteName = filename.Substring(0, 3);
                        if(analyteName.Length == 3 && analyteName[2] != '2')
                        {
                            // Only the first two characters remain, so "O2 channel" and "O2" both
                            // map to the key "O2".
                            analyteName = analyteName.Substring(0, 2);
                        }
                    }

                    // For a name that is not an available analyte, nothing is consumed here. The
                    // next line read is that block's blank line, so the outer loop ends and later
                    // blocks are not loaded.
                    if (Program.mf.GetController().ControllerEO.GetAvailableAnalytes().Contains(analyteName) == true)
                    {
                        // Exactly one line is expected between the name and the data. If that
                        // blank line were missing, the first data row would be consumed here and
                        // not loaded.
                        reader.ReadLine();  // first empty line
                        // Null here, or an empty line, means the block has no rows, so the inner
                        // loop does not run.
                        filename = reader.ReadLine();   // now read first line of data
                        string[] words;
                        // Counts the rows read for this analyte, starting at 0 for each block. It
                        // is both the loop bound and the analyte row passed to MapAnalyteOnBoard.
                        int Row = 0;
                        // Only commas split fields. int.TryParse with its default style accepts
                        // surrounding spaces, so "100, 200" still gives two values.
                        char[] delimiters = ",".ToCharArray();
                        // The board address is looked up once per block and used for every
                        // SetLEDValue call in it.
                        BoardAddress address = Program.mf.GetController().ControllerEO.MapBoard(analyteName);

                        // At most numRows rows are read per block. A shorter block stops at its
                        // blank separator and leaves the remaining rows unchanged.
                        while (filename != null && filename.Count() != 0 && Row < numRows)
                        {
                            // A new list for each row, so values from a refused row cannot carry
                            // into the next one.
                            List<long> intValues = new List<long>();

                            // For example, "10,20,30" splits into three fields. A trailing comma,
                            // as in "10,20,", adds an empty third field that fails to parse.
                            words = filename.Split(delimiters);
                            foreach (string str in words)
                            {
                                // An empty or non-numeric field (a trailing comma, a space-only
                                // cell) leaves the row without values, so the column check below
                                // refuses it. Values must fit in an int even though they are
                                // stored as long.
                                int value;
                                // A value outside int range, such as "3000000000", fails here just
                                // like text, and so does a decimal such as "12.5".
                                if (!int.TryParse(str, out value))
                                {
                                    // Clearing the list makes its count zero, so any row with one
                                    // bad field fails the column check below.
                                    intValues.Clear();
                                    break;
                                }
                                intValues.Add(value);
                            }

                            // The column count is checked per row, after parsing. Rows accepted
                            // before a bad row have already been written to the controller, so the
                            // tab is refreshed to show them.
                            if (intValues.Count() != numColumns)
                            {
                                // This error path releases the file before showing the message
                                // box, as the header check does.
                                reader.Close();
                                reader.Dispose();
                                MessageBox.Show("Invalid Number Of Columns",
                                    "ERROR",
                                    System.Windows.Forms.MessageBoxButtons.OK);
                                // The refresh runs here, not only at the end, because rows from
                                // earlier blocks and from this block may already be in the
                                // controller.
                                FillLEDValues();
                                SetAllLEDStatus();
                                // This return skips the final resume, so monitoring is resumed
                                // here.
                                Program.mf.PauseMonitoring(false);
                                return;
                            }

                            // The next line is read before this row is written, so the loop
                            // condition sees either the next row or the blank separator.
                            filename = reader.ReadLine();
                            // The column check above guarantees intValues has exactly numColumns
                            // entries, so each index here is in range.
                            for (int Column = 0; Column < numColumns; Column++)
                            {
                                // File rows and columns are in analyte order and are translated to
                                // board coordinates here. The save routine uses the same mapping,
                                // which is why saved files load back to the same positions.
                                XFE.Infrastructure.Interfaces.IXfePoint2D points = Program.mf.GetController().ControllerEO.MapAnalyteOnBoard(analyteName, Row, Column);
                                // Each cell goes to the controller one call at a time; no row is
                                // buffered, so a later failure cannot undo it.
                                Program.mf.GetController().ControllerEO.SetLEDValue(address, points.Row, points.Column, intValues[Column]);
                            }

                            // Once Row reaches numRows, further data lines of the block are not
                            // read by this loop. The outer loop then reads the next line as a
                            // name, and that line is neither a known key nor empty.
                            Row++;
                        }
                    }
                    // End of this analyte - set cursor at start for next analyte.

                    filename = reader.ReadLine();   // now read first line of data
                }
                // Reached at end of file or at the first empty line where a name was expected.
                reader.Close();
                reader.Dispose();
            }

            // Runs after a full load and after a cancelled dialog, so the tab shows the
            // controller's current values in both cases.
            FillLEDValues();
            SetAllLEDStatus();

            // Pairs with the pause taken before the dialog opened.
            Program.mf.PauseMonitoring(false);
        }


        /// <summary>
        /// Writes every available analyte's LED table in the layout that buttonLoadLED_Click
        /// expects, and always ends each block with a blank line.
        /// </summary>
        private void buttonSaveLED_Click(object sender, EventArgs e)
        {
            // Monitoring is paused before the dialog, so it stays paused while the user picks a
            // file; the resume at the end also runs after a cancel.
            Program.mf.PauseMonitoring(true);

            // A new save dialog on each click, with the same filter list as the load dialog.
            SaveFileDialog saveDlg = new SaveFileDialog();
            // Set filter for file extension and default file extension

            saveDlg.Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*";
            // The index is 1-based, so the csv filter is the one selected first.
            saveDlg.FilterIndex = 1;
            // On cancel nothing is written and the method only resumes monitoring.
            if (saveDlg.ShowDialog() == DialogResult.OK)
            {
                // Constructed from a path, StreamWriter creates the file or overwrites an existing
                // one, writing UTF-8 without a byte-order mark.
                StreamWriter writer = new StreamWriter(saveDlg.FileName);
                // One builder is reused for every line and cleared before each new line.
                StringBuilder builder = new StringBuilder();
                // The loader requires this text at the very start of the first line.
                builder.Append("LED Values");
                writer.WriteLine(builder.ToString());
                // This blank line is the one the loader skips after checking the header.
                writer.WriteLine();

                // Read after the dialog closes; they are the same bounds the loader checks each
                // block against.
                int numRows = Program.mf.GetController().ControllerEO.NumRowsPerAnalyte;
                int numColumns = Program.mf.GetController().ControllerEO.NumColumnsPerAnalyte;
           
                // Analytes are written in the order GetAvailableAnalytes returns them. The loader
                // does not depend on that order.
                foreach (string analyteName in Program.mf.GetController().ControllerEO.GetAvailableAnalytes())
                {
                    // One board address per analyte, used for all of its GetLEDValue calls.
                    BoardAddress address = Program.mf.GetController().ControllerEO.MapBoard(analyteName);
                    builder.Clear();
                    // The full name is written. The loader's three-character key rule gives back
                    // the same key for names such as "O2", "pH" and "CO2".
                    builder.Append(analyteName);
                    writer.WriteLine(builder.ToString());
                    // The loader reads this blank line after the name line and before the first
                    // data row.
                    writer.WriteLine();
                    // Every row is written, so a saved block always has numRows lines, which is
                    // the most the loader reads.
                    for (int Row = 0; Row < numRows; Row++)
                    {
                        builder.Clear();
                        for (int Column = 0; Column < numColumns; Column++)
                        {
                            // Commas go only between values, so a row of numColumns values splits
                            // back into exactly numColumns fields.
                            if(Column != 0)
                            {
                                builder.Append(",");
                            }
                            // The same analyte-to-board translation the loader uses, so the file's
                            // row and column order is the analyte's, not the board's.
                            XFE.Infrastructure.Interfaces.IXfePoint2D points = Program.mf.GetController().ControllerEO.MapAnalyteOnBoard(analyteName, Row, Column);
                            // Read from the controller's current table, not from the tab's text
                            // boxes, so unsaved edits in the boxes are not written.
                            long value = Program.mf.GetController().ControllerEO.GetLEDValue(address, points.Row, points.Column);
                            // The loader accepts only values that fit in an int, so a file loads
                            // back fully only while every saved value does.
                            builder.Append(value.ToString());
                        }
                        // For example, with three columns a row is written as "100,200,300".
                        writer.WriteLine(builder.ToString());
                    }
                    // The block separator. The loader's inner loop stops on it and its outer loop
                    // then reads the next name.
                    writer.WriteLine();
                }

                // The writer is closed after the last block's separator line.
                writer.Close();
                writer.Dispose();
            }

            // Pairs with the pause at the start and runs whether or not a file was written.
            Program.mf.PauseMonitoring(false);
        }



        /// <summary>
        /// Opens the test dialog in "EO" mode. button1_Click opens the same dialog in "LED" mode.
        /// </summary>
        private void buttonRunTests_Click(object sender, EventArgs e)
        {
            // ShowDialog is modal, so this handler and the tab wait until the test dialog closes.
            // Monitoring is not paused around it.
            RunTests LEDTestsDialog = new RunTests("EO");
            LEDTestsDialog.ShowDialog();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Same modal dialog as the EO tests, constructed with the "LED" mode text.
            RunTests LEDTestsDialog = new RunTests("LED");
            LEDTestsDialog.ShowDialog();
        }

        /// <summary>
        /// Gain combo boxes are numbered from 1 and channels from 0, so comboBoxGainN saves channel
        /// N-1.
        /// </summary>
        private void comboBoxGain1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the index is set from code, not only when the
            // user picks an entry.
            SaveGain(0);
        }

        private void comboBoxGain2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Second box, channel index 1.
            SaveGain(1);
        }

        private void comboBoxGain3_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveGain(2);
        }

        private void comboBoxGain4_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveGain(3);
        }

        private void comboBoxGain5_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveGain(4);
        }

        private void comboBoxGain6_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sixth box, channel index 5.
            SaveGain(5);
        }

        private void comboBoxGain7_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveGain(6);
        }

        private void comboBoxGain8_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveGain(7);
        }

        private void comboBoxGain9_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveGain(8);
        }

        private void comboBoxGain10_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveGain(9);
        }

        private void comboBoxGain11_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveGain(10);
        }

        private void comboBoxGain12_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The last of the twelve boxes, so 11 is the highest channel index passed to SaveGain.
            SaveGain(11);
        }

        /// <summary>
        /// LED check boxes map the row letter to an index (A=0 through H=7) and the column number N
        /// to index N-1. For example, checkLEDC5 calls ChangeLEDStatus(2, 4).
        /// </summary>
        private void checkLEDA1_Click(object sender, EventArgs e)
        {
            // Click fires for user clicks but not when Checked is set from code, so refreshing the
            // check boxes does not call ChangeLEDStatus again.
            ChangeLEDStatus(0, 0);
        }

        private void checkLEDA2_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(0, 1);
        }

        private void checkLEDA3_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(0, 2);
        }

        private void checkLEDA4_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(0, 3);
        }

        private void checkLEDA5_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(0, 4);
        }

        private void checkLEDA6_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(0, 5);
        }

        private void checkLEDA7_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(0, 6);
        }

        private void checkLEDA8_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(0, 7);
        }

        private void checkLEDA9_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(0, 8);
        }

        private void checkLEDA10_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(0, 9);
        }

        private void checkLEDA11_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(0, 10);
        }

        private void checkLEDA12_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(0, 11);
        }

        private void checkLEDB1_Click(object sender, EventArgs e)
        {
            // Row B maps to index 1; the same twelve columns follow.
            ChangeLEDStatus(1, 0);
        }

        private void checkLEDB2_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(1, 1);
        }

        private void checkLEDB3_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(1, 2);
        }

        private void checkLEDB4_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(1, 3);
        }

        private void checkLEDB5_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(1, 4);
        }

        private void checkLEDB6_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(1, 5);
        }

        private void checkLEDB7_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(1, 6);
        }

        private void checkLEDB8_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(1, 7);
        }

        private void checkLEDB9_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(1, 8);
        }

        private void checkLEDB10_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(1, 9);
        }

        private void checkLEDB11_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(1, 10);
        }

        private void checkLEDB12_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(1, 11);
        }

        private void checkLEDC1_Click(object sender, EventArgs e)
        {
            // Row C maps to index 2.
            ChangeLEDStatus(2, 0);
        }

        private void checkLEDC2_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(2, 1);
        }

        private void checkLEDC3_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(2, 2);
        }

        private void checkLEDC4_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(2, 3);
        }

        private void checkLEDC5_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(2, 4);
        }

        private void checkLEDC6_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(2, 5);
        }

        private void checkLEDC7_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(2, 6);
        }

        private void checkLEDC8_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(2, 7);
        }

        private void checkLEDC9_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(2, 8);
        }

        private void checkLEDC10_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(2, 9);
        }

        private void checkLEDC11_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(2, 10);
        }

        private void checkLEDC12_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(2, 11);
        }


        private void checkLEDD1_Click(object sender, EventArgs e)
        {
            // Row D maps to index 3.
            ChangeLEDStatus(3, 0);
        }

        private void checkLEDD2_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(3, 1);
        }

        private void checkLEDD3_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(3, 2);
        }

        private void checkLEDD4_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(3, 3);
        }

        private void checkLEDD5_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(3, 4);
        }

        private void checkLEDD6_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(3, 5);
        }

        private void checkLEDD7_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(3, 6);
        }

        private void checkLEDD8_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(3, 7);
        }

        private void checkLEDD9_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(3, 8);
        }

        private void checkLEDD10_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(3, 9);
        }

        private void checkLEDD11_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(3, 10);
        }

        private void checkLEDD12_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(3, 11);
        }

        private void checkLEDE1_Click(object sender, EventArgs e)
        {
            // Row E maps to index 4.
            ChangeLEDStatus(4, 0);
        }

        private void checkLEDE2_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(4, 1);
        }

        private void checkLEDE3_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(4, 2);
        }

        private void checkLEDE4_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(4, 3);
        }

        private void checkLEDE5_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(4, 4);
        }

        private void checkLEDE6_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(4, 5);
        }

        private void checkLEDE7_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(4, 6);
        }

        private void checkLEDE8_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(4, 7);
        }

        private void checkLEDE9_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(4, 8);
        }

        private void checkLEDE10_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(4, 9);
        }

        private void checkLEDE11_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(4, 10);
        }

        private void checkLEDE12_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(4, 11);
        }

        private void checkLEDF1_Click(object sender, EventArgs e)
        {
            // Row F maps to index 5.
            ChangeLEDStatus(5, 0);
        }

        private void checkLEDF2_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(5, 1);
        }

        private void checkLEDF3_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(5, 2);
        }

        private void checkLEDF4_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(5, 3);
        }

        private void checkLEDF5_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(5, 4);
        }

        private void checkLEDF6_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(5, 5);
        }

        private void checkLEDF7_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(5, 6);
        }

        private void checkLEDF8_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(5, 7);
        }

        private void checkLEDF9_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(5, 8);
        }

        private void checkLEDF10_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(5, 9);
        }

        private void checkLEDF11_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(5, 10);
        }

        private void checkLEDF12_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(5, 11);
        }

        private void checkLEDG1_Click(object sender, EventArgs e)
        {
            // Row G maps to index 6.
            ChangeLEDStatus(6, 0);
        }

        private void checkLEDG2_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(6, 1);
        }

        private void checkLEDG3_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(6, 2);
        }

        private void checkLEDG4_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(6, 3);
        }

        private void checkLEDG5_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(6, 4);
        }

        private void checkLEDG6_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(6, 5);
        }

        private void checkLEDG7_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(6, 6);
        }

        private void checkLEDG8_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(6, 7);
        }

        private void checkLEDG9_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(6, 8);
        }

        private void checkLEDG10_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(6, 9);
        }

        private void checkLEDG11_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(6, 10);
        }

        private void checkLEDG12_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(6, 11);
        }

        private void checkLEDH1_Click(object sender, EventArgs e)
        {
            // Row H maps to index 7, the highest row index passed to ChangeLEDStatus.
            ChangeLEDStatus(7, 0);
        }

        private void checkLEDH2_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(7, 1);
        }

        private void checkLEDH3_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(7, 2);
        }

        private void checkLEDH4_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(7, 3);
        }

        private void checkLEDH5_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(7, 4);
        }
        private void checkLEDH6_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(7, 5);
        }

        private void checkLEDH7_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(7, 6);
        }

        private void checkLEDH8_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(7, 7);
        }

        private void checkLEDH9_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(7, 8);
        }

        private void checkLEDH10_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(7, 9);
        }

        private void checkLEDH11_Click(object sender, EventArgs e)
        {
            ChangeLEDStatus(7, 10);
        }

        private void checkLEDH12_Click(object sender, EventArgs e)
        {
            // H12 gives (7, 11), the largest row and column pair.
            ChangeLEDStatus(7, 11);
        }

        /// <summary>
        /// Switches the shown sensor type to O2 and refreshes LED values, LED states, offsets and
        /// gains. Clicking the type already shown does nothing.
        /// </summary>
        private void O2Analyte_Click(object sender, EventArgs e)
        {
            // string.Equals compares ordinally and with case, so only the exact text "O2" counts
            // as already shown.
            if(string.Equals(_CurrentAnalyteName, "O2"))
            {
                return;
            }
            // The field is set before the refresh calls below, so they run with the new name
            // already in place.
            _CurrentAnalyteName = "O2";

            // Busy state and text are captured before the status is cleared, so they can be put
            // back once the refresh is done.
            bool monitoringState = Program.mf._InstrumentBusy;
            // Saved together with the busy flag, so the status text shown before the switch is put
            // back afterwards.
            string busyText = Program.mf.GetBusyText();

            // The status is set to false with empty text for the duration of the refresh.
            Program.mf.SetMonitoringStatus(false, "");

            // All four refreshes run on every switch, in this order: LED values, LED states,
            // offsets, gains.
            FillLEDValues();
            SetAllCurrentLEDStatus();
            FillAllOffset();
            FillAllGain();

            // SetMonitoringStatus receives the negation of the captured _InstrumentBusy, matching
            // the flag's opposite sense.
            Program.mf.SetMonitoringStatus(!monitoringState, busyText);
        }

        /// <summary>
        /// Same sequence as O2Analyte_Click, for pH.
        /// </summary>
        private void PHAnalyte_Click(object sender, EventArgs e)
        {
            // Exact text "pH", the same key the CSV loader derives for a "pH" name line.
            if (string.Equals(_CurrentAnalyteName, "pH"))
            {
                return;
            }
            // Set before the refreshes so they see the new name.
            _CurrentAnalyteName = "pH";

            // The busy state and text are captured before being cleared, as in the O2 handler.
            bool monitoringState = Program.mf._InstrumentBusy;
            string busyText = Program.mf.GetBusyText();

            // The status is cleared while the four refreshes run.
            Program.mf.SetMonitoringStatus(false, "");

            FillLEDValues();
            SetAllCurrentLEDStatus();
            FillAllOffset();
            FillAllGain();

            // Restores the captured status once the pH values are shown.
            Program.mf.SetMonitoringStatus(!monitoringState, busyText);
        }

        /// <summary>
        /// Same sequence as O2Analyte_Click, for CO2.
        /// </summary>
        private void CO2Analyte_Click(object sender, EventArgs e)
        {
            // Exact text "CO2", the only key the loader keeps at three characters.
            if (string.Equals(_CurrentAnalyteName, "CO2"))
            {
                return;
            }
            // Set before the refreshes so they see the new name.
            _CurrentAnalyteName = "CO2";

            // The busy state and text are captured before being cleared, as in the O2 handler.
            bool monitoringState = Program.mf._InstrumentBusy;
            string busyText = Program.mf.GetBusyText();

            Program.mf.SetMonitoringStatus(false, "");

            FillLEDValues();
            SetAllCurrentLEDStatus();
            FillAllOffset();
            FillAllGain();

            // Restores the captured status once the CO2 values are shown.
            Program.mf.SetMonitoringStatus(!monitoringState, busyText);
        }

        // Save selected channels.
        private void checkCH1_CheckedChanged(object sender, EventArgs e)
        {
            // Check box CHn stores its state at _ChannelSelection[n-1].
            _ChannelSelection[0] = checkBoxCH1.Checked;
        }
        /// <summary>
        /// CheckedChanged fires whether the user or code changes the box, so the array follows
        /// every change.
        /// </summary>
        private void checkBoxCH2_CheckedChanged(object sender, EventArgs e)
        {
            _ChannelSelection[1] = checkBoxCH2.Checked;
        }

        private void checkBoxCH3_CheckedChanged(object sender, EventArgs e)
        {
            _ChannelSelection[2] = checkBoxCH3.Checked;
        }

        private void checkBoxCH4_CheckedChanged(object sender, EventArgs e)
        {
            // Box 4 writes index 3.
            _ChannelSelection[3] = checkBoxCH4.Checked;
        }

        private void checkBoxCH5_CheckedChanged(object sender, EventArgs e)
        {
            _ChannelSelection[4] = checkBoxCH5.Checked;
        }

        private void checkBoxCH6_CheckedChanged(object sender, EventArgs e)
        {
            _ChannelSelection[5] = checkBoxCH6.Checked;
        }

        private void checkBoxCH7_CheckedChanged(object sender, EventArgs e)
        {
            _ChannelSelection[6] = checkBoxCH7.Checked;
        }

        private void checkBoxCH8_CheckedChanged(object sender, EventArgs e)
        {
            // Box 8 writes index 7.
            _ChannelSelection[7] = checkBoxCH8.Checked;
        }

        private void checkBoxCH9_CheckedChanged(object sender, EventArgs e)
        {
            _ChannelSelection[8] = checkBoxCH9.Checked;
        }

        private void checkBoxCH10_CheckedChanged(object sender, EventArgs e)
        {
            _ChannelSelection[9] = checkBoxCH10.Checked;
        }

        private void checkBoxCH11_CheckedChanged(object sender, EventArgs e)
        {
            _ChannelSelection[10] = checkBoxCH11.Checked;
        }

        private void checkBoxCH12_CheckedChanged(object sender, EventArgs e)
        {
            // Index 11 is the highest written, so _ChannelSelection must hold at least 12 entries.
            _ChannelSelection[11] = checkBoxCH12.Checked;
        }

        /// <summary>
        /// Saving data to file can only be chosen while continuous read is checked. Unchecking
        /// continuous read disables the save option but leaves its checked state unchanged.
        /// </summary>
        private void checkContinuousRead_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on every change of the continuous-read box, whether by the user or from code.
            if (checkContinuousRead.Checked == true)
            {
                checkSaveDataToFile.Enabled = true;
            }
            else
            {
                // Disabling the box does not uncheck it, so its previous checked state remains
                // when it is enabled again.
                checkSaveDataToFile.Enabled = false;
            }
        }

        // Validate Textbox entries
        private void textA1_TextChanged(object sender, EventArgs e)
        {
            // Each LED value text box is validated on every edit with the same second argument;
            // the other boxes follow the same pattern.
            Program.ValidateInteger(textA1,  false);
        }

        private void textA2_TextChanged(object sender, EventArgs e)
        {   
            // TextChanged fires both on typing and when Text is set from code, so validation also
            // runs when the boxes are filled.
            Program.ValidateInteger(textA2,  false);
        }

        private void textA3_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA3, false);
        }

        private void textA4_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA4, false);
        }

        private void textA5_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA5, false);
        }

        private void textA6_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA6, false);
        }

        private void textA7_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA7, false);
        }

        private void textA8_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA8, false);
        }

        private void textA9_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA9, false);
        }

        private void textA10_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA10, false);
        }

        private void textA11_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA11, false);
        }

        private void textA12_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA12, false);
        }

        private void textB1_TextChanged(object sender, EventArgs e)
        {
            // Row B boxes follow the same pattern as row A.
            Program.ValidateInteger(textB1, false);
        }
        private void textB2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB2, false);
        }

        private void textB3_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB3, false);
        }

        private void textB4_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB4, false);
        }

        private void textB5_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB5, false);
        }

        private void textB6_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB6, false);
        }

        private void textB7_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB7, false);
        }

        private void textB8_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB8, false);
        }

        private void textB9_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB9, false);
        }

        private void textB10_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB10, false);
        }

        private void textB11_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB11, false);
        }

        private void textB12_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB12, false);
        }

        private void textC1_TextChanged(object sender, EventArgs e)
        {
            // Row C boxes follow the same pattern.
            Program.ValidateInteger(textC1, false);
        }

        private void textC2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC2, false);
        }

        private void textC3_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC3, false);
        }

        private void textC4_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC4, false);
        }

        private void textC5_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC5, false);
        }

        private void textC6_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC6, false);
        }

        private void textC7_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC7, false);
        }

        private void textC8_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC8, false);
        }

        private void textC9_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC9, false);
        }

        private void textC10_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC10, false);
        }

        private void textC11_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC11, false);
        }

        private void textC12_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC12, false);
        }

        private void textD1_TextChanged(object sender, EventArgs e)
        {
            // Row D boxes follow the same pattern.
            Program.ValidateInteger(textD1, false);
        }

        private void textD2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD2, false);
        }

        private void textD3_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD3, false);
        }

        private void textD4_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD4, false);
        }

        private void textD5_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD5, false);
        }

        private void textD6_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD6, false);
        }

        private void textD7_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD7, false);
        }

        private void textD8_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD8, false);
        }

        private void textD9_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD9, false);
        }

        private void textD10_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD10, false);
        }

        private void textD11_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD11, false);
        }

        private void textD12_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD12, false);
        }

        private void textE1_TextChanged(object sender, EventArgs e)
        {
            // Row E boxes follow the same pattern.
            Program.ValidateInteger(textE1, false);
        }

        private void textE2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE2, false);
        }

        private void textE3_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE3, false);
        }

        private void textE4_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE4, false);
        }

        private void textE5_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE5, false);
        }

        private void textE6_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE6, false);
        }

        private void textE7_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE7, false);
        }

        private void textE8_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE8, false);
        }

        private void textE9_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE9, false);
        }

        private void textE10_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE10, false);
        }

        private void textE11_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE11, false);
        }

        private void textE12_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE12, false);
        }

        private void textF1_TextChanged(object sender, EventArgs e)
        {
            // Row F boxes follow the same pattern.
            Program.ValidateInteger(textF1, false);
        }

        private void textF2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF2, false);
        }

        private void textF3_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF3, false);
        }

        private void textF4_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF4, false);
        }

        private void textF5_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF5, false);
        }

        private void textF6_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF6, false);
        }

        private void textF7_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF7, false);
        }

        private void textF8_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF8, false);
        }

        private void textF9_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF9, false);
        }

        private void textF10_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF10, false);
        }

        private void textF11_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF11, false);
        }

        private void textF12_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF12, false);
        }

        private void textG1_TextChanged(object sender, EventArgs e)
        {
            // Row G boxes follow the same pattern.
            Program.ValidateInteger(textG1, false);
        }

        private void textG2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textG2, false);
        }

        private void textG3_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textG3, false);
        }

        private void textG4_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textG4, false);
        }

        private void textG5_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textG5, false);
        }

        private void textG6_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textG6, false);
        }

        private void textG7_TextChanged(object sender, EventArgs e)
        {
            // The same call as every other LED value box, with the same false argument.
            Program.ValidateInteger(textG7, false);
        }
    }
}
