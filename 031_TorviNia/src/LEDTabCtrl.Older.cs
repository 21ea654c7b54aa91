// The other generation of LEDTabCtrl, moved aside from LEDTabCtrl.cs and left out of the build (see TorviNia.csproj):
// it drives the LEDs through TorviNiaMainApp.DataCommunicator (3 LED chips x 12 rows x 8 columns) and repeats members
// that LEDTabCtrl.Methods.cs and LEDTabCtrl.Handlers.cs define for the controller's EO board.
#region Using Directives

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;
using XFE.Infrastructure.Interfaces.Services;
using Timer = System.Timers.Timer;

#endregion Using Directives

namespace TorviNia
{
    public partial class LEDTabCtrl : UserControl
    {
        /// <summary>
        /// Calls only InitializeComponent. The descriptor, the channel selection and the controller
        /// matrix are set up later, by AddInstrumentDescriptor through InitializeLEDController.
        /// </summary>
        public LEDTabCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets the tab for a new descriptor: it forgets the analyte, drops all channel
        /// selections, zeroes the twelve offset boxes, then clears the hardware matrix. It needs
        /// _CurrentDescriptor already assigned, because ClearLEDMatrix ends in
        /// SetAllControlDefaults, which asks the descriptor for analyte data.
        /// </summary>
        private void InitializeLEDController()
        {
            // With no analyte name, buttonLED_Click ignores LED clicks until
            // LoadControlsForAnalyte or the CurrentAnalyteName setter supplies one.
            _CurrentAnalyteName = null;
            // Four flags per channel for twelve channels. Slot 0 is the channel box, 1 is LED A, 2
            // is LED B and 3 is LED C, so channel n uses indices (n-1)*4 to (n-1)*4+3; channel 3,
            // for example, uses 8 to 11. A fresh array clears every selection.
            _ChannelSelection = new bool[12 * 4];
            // ClearLEDMatrix zeroes the same twelve boxes again after it writes the drive levels,
            // so every offset box reads "0" before SetAllControlDefaults refills the display.
            textOffset1.Text = "0";
            textOffset2.Text = "0";
            textOffset3.Text = "0";
            textOffset4.Text = "0";
            textOffset5.Text = "0";
            textOffset6.Text = "0";
            textOffset7.Text = "0";
            textOffset8.Text = "0";
            textOffset9.Text = "0";
            textOffset10.Text = "0";
            textOffset11.Text = "0";
            textOffset12.Text = "0";

            // Clear the LED matrix
            ClearLEDMatrix();

            // Set default read interval
            textReadInterval.Text = "1";
        }

        #region External Commands
        /// <summary>
        /// Display drift simulator setting
        /// </summary>
        public void DisplayDriftSimulator()
        {
            // Opens the XFE configuration file named by Program.XfeConfigurationFile and reads the
            // single DriftSimulator entry between BeginRead and EndRead. The value goes into the
            // text box unchanged; button1_Click performs the same read.
            XFEConfigDataHandler xfEConfigData = new XFEConfigDataHandler(Program.XfeConfigurationFile);
            xfEConfigData.BeginRead();
            string driftSimulator = xfEConfigData.ReadString("DriftSimulator");
            xfEConfigData.EndRead();

            textDriftSimulator.Text = driftSimulator;
        }

        /// <summary>
        /// Add instrument descriptor
        /// </summary>
        public void AddInstrumentDescriptor(InstrumentDescriptor descriptor, String fileName, List<string> analyteList)
        {
            // Each analyte control is enabled only when the analyte list contains the matching
            // InstrumentBase name. List.Contains compares whole strings with default string
            // equality, so a name spelled or cased differently leaves that analyte disabled.
            CO2Analyte.Enabled = analyteList.Contains(InstrumentBase.CO2ANALYTE) ? true : false;
            O2Analyte.Enabled = analyteList.Contains(InstrumentBase.O2ANALYTE) ? true : false;
            PHAnalyte.Enabled = analyteList.Contains(InstrumentBase.PHANALYTE) ? true : false;

            // The descriptor is stored before InitializeLEDController runs, because that call
            // reaches SetAllControlDefaults through ClearLEDMatrix and asks _CurrentDescriptor for
            // analyte data.
            _CurrentDescriptor = descriptor;

            InitializeLEDController();

            // For chip version 9, panelE9 and panelE12 are hidden; any other version leaves them
            // as they are.
            if (9 == Program.ChipVersion)
            {
                panelE9.Hide();
                panelE12.Hide();
            }
        }

        /// <summary>
        /// Set the current analyte name
        /// </summary>
        public string CurrentAnalyteName
        {
            set
            {
                // Write-only. The name is stored and _FillDone is cleared, so the next
                // FillOffsetFields call repaints the offset labels instead of returning at once.
                // LoadControlsForAnalyte assigns the field directly and leaves _FillDone
                // unchanged.
                _CurrentAnalyteName = value;
                _FillDone = false;
            }
        }

        /// <summary>
        /// Clear LED matrix
        /// </summary>
        public void ClearLEDMatrix()
        {
            // Clear all LED drives to zero
            for (int led = 1; led <= 3; ++led)
            {
                // Set chip
                TorviNiaMainApp.DataCommunicator.CurrentController.SetChipNumber((uint)led);

                // For each chip the row index runs from 0 through 12 inclusive, thirteen row
                // selections, each followed by eight column writes. The controller keeps chip, row
                // and column as selection state, so each SetDriveLevel(0) applies to whatever cell
                // the last SetChipNumber, SetRow and SetColumn picked, and those calls must come
                // first.
                for (int row = 0; row <= 12; ++row)
                {
                    TorviNiaMainApp.DataCommunicator.CurrentController.SetRow((uint)row);

                    for (int col = 1; col <= 8; ++col)
                    {
                        // The column is selected immediately before the drive write in every pass;
                        // writing before selecting would change the previously selected cell.
                        TorviNiaMainApp.DataCommunicator.CurrentController.SetColumn((uint)col);
                        TorviNiaMainApp.DataCommunicator.CurrentController.SetDriveLevel(0);
                    }
                }
            }
            // The offset boxes are zeroed after the hardware writes. SetAllControlDefaults then
            // passes the analyte's LED values, gains and chip, row and column lists to
            // SetMatrixToOffsets, so the all-zero matrix lasts only until that call.
            textOffset1.Text = "0";
            textOffset2.Text = "0";
            textOffset3.Text = "0";
            textOffset4.Text = "0";
            textOffset5.Text = "0";
            textOffset6.Text = "0";
            textOffset7.Text = "0";
            textOffset8.Text = "0";
            textOffset9.Text = "0";
            textOffset10.Text = "0";
            textOffset11.Text = "0";
            textOffset12.Text = "0";

            // SetAllControlDefaults also refills the detector controls and the offset labels, so a
            // caller that follows ClearLEDMatrix with FillDetectorControls reads the controller
            // twice.
            SetAllControlDefaults();
        }
        #endregion External Commands

        #region UI Methods
        /// <summary>
        /// Clicks are ignored while no analyte is loaded; otherwise the button's Name is the only
        /// thing handed to GetLEDPosition.
        /// </summary>
        private void buttonLED_Click(object sender, EventArgs e)
        {
            if (_CurrentAnalyteName != null)
            {
                // The cast uses as, so a sender that is not a Button yields null and the Name
                // access below throws NullReferenceException.
                Button led = sender as Button;
                GetLEDPosition(led.Name);
            }
        }

        private void checkBoxCH_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox channel = sender as CheckBox;
            String Channel = channel.Name;
            // The channel number is whatever follows the first ten characters of the check box
            // name. For "checkBoxCH5" that is "5", giving index (5-1)*4 = 16. Convert.ToInt32
            // throws FormatException if the suffix is not a number.
            int chan = Convert.ToInt32(Channel.Substring(10));
            // Only slot 0 of the channel's group is written. LedOn reads that slot to decide
            // whether the value and gain boxes are shown as selected.
            _ChannelSelection[(chan - 1) * 4] = channel.Checked;
        }

        private void checkLEDA_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox channel = sender as CheckBox;
            String Channel = channel.Name;
            // Nine characters are stripped, so "checkLEDA3" yields 3 and the flag lands at
            // (3-1)*4+1 = 9. That is the LED A slot, which LedOn tests first when it picks the
            // panel to colour.
            int chan = Convert.ToInt32(Channel.Substring(9));
            _ChannelSelection[(chan - 1) * 4 + 1] = channel.Checked;
        }

        private void checkLEDB_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox channel = sender as CheckBox;
            String Channel = channel.Name;
            // LED B flag: "checkLEDB2" gives 2, so the index is (2-1)*4+2 = 6. LedOn consults this
            // slot only when the LED A flag of the same channel is false.
            int chan = Convert.ToInt32(Channel.Substring(9));
            _ChannelSelection[(chan - 1) * 4 + 2] = channel.Checked;
        }

        private void checkLEDC_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox channel = sender as CheckBox;
            String Channel = channel.Name;
            // LED C flag at offset 3. For example, "checkLEDC12" gives (12-1)*4+3 = 47, the last
            // element of the 48-slot array. LedOn never reads any offset-3 slot.
            int chan = Convert.ToInt32(Channel.Substring(9));
            _ChannelSelection[(chan - 1) * 4 + 3] = channel.Checked;
        }

        private void checkLEDB4_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox channel = sender as CheckBox;
            String Channel = channel.Name;
            // Takes the channel number from the name after nine characters, like the other LED
            // handlers, and writes offset 2 of that channel's group. checkLEDB_CheckedChanged
            // writes the same slot, so whichever of the two events fires last decides that flag.
            int chan = Convert.ToInt32(Channel.Substring(9));
            _ChannelSelection[(chan - 1) * 4 + 2] = channel.Checked;
        }

        /// <summary>
        /// Panel colours go back to their base values first. ClearLEDMatrix then zeroes every drive
        /// level and reapplies the analyte defaults, and FillDetectorControls finally re-reads chip
        /// 3 so the detector boxes show what the controller now holds.
        /// </summary>
        private void buttonAllLEDOff_Click(object sender, EventArgs e)
        {
            // Turn off each control
            buttonAllLEDOff_Do();

            // Reset offset values
            ClearLEDMatrix();

            // Refill controls with current default data
            FillDetectorControls();
        }

        /// <summary>
        /// Dumps the controller's drive levels to a chosen text file: 3 chips by 12 rows by 8
        /// columns, 288 values. The writer is opened with append false, so an existing file is
        /// overwritten. Nothing is written unless the dialog returns OK.
        /// </summary>
        private void buttonSaveLED_Click(object sender, EventArgs e)
        {
            using (FileDialog dialog = new SaveFileDialog().BestEffortInit())
            {
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    using (StreamWriter writer = new StreamWriter(dialog.FileName, false))
                    {
                        for (int chip = 1; chip <= 3; ++chip)
                        {
                            // Chip, row and column are selected in that order before each
                            // ReadDriveLevel, because the read returns the level of the currently
                            // selected cell.
                            TorviNiaMainApp.DataCommunicator.CurrentController.SetChipNumber((uint)chip);

                            for (int row = 1; row <= 12; ++row)
                            {
                                TorviNiaMainApp.DataCommunicator.CurrentController.SetRow((uint)row);

                                for (int col = 1; col <= 8; ++col)
                                {
                                    TorviNiaMainApp.DataCommunicator.CurrentController.SetColumn((uint)col);

                                    writer.Write(TorviNiaMainApp.DataCommunicator.CurrentController.ReadDriveLevel().ToString());

                                    // Each of chip, row and column is at least 1, so their OR
                                    // equals 1 only when all three are 1. The ", " separator is
                                    // therefore written after every value except the first cell
                                    // (chip 1, row 1, column 1).
                                    if (1 != (chip | row | col))
                                    {
                                        writer.Write(", ");
                                    }
                                    // A line break follows column 8, giving one text line per chip
                                    // row, 36 lines in all.
                                    if (0 == (col % 8))
                                    {
                                        writer.WriteLine();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the cells in the same chip, row, column order as buttonSaveLED_Click and writes
        /// one parsed level into each cell. The file must fit what this loop consumes, not just any
        /// comma-separated list.
        /// </summary>
        private void buttonLoadLED_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog().BestEffortInit())
            {
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    try
                    {
                        using (StreamReader reader = new StreamReader(dialog.FileName))
                        {
                            for (int chip = 1; chip <= 3; ++chip)
                            {
                                TorviNiaMainApp.DataCommunicator.CurrentController.SetChipNumber((uint)chip);

                                for (int row = 1; row <= 12; ++row)
                                {
                                    TorviNiaMainApp.DataCommunicator.CurrentController.SetRow((uint)row);

                                    for (int col = 1; col <= 8; ++col)
                                    {
                                        TorviNiaMainApp.DataCommunicator.CurrentController.SetColumn((uint)col);
                                        // For each cell, characters are discarded up to and
                                        // including the next comma. If the stream ends first, the
                                        // chip, row and column that had no data are reported and
                                        // the method returns. Cells already written keep their new
                                        // levels, and the detector refresh is skipped.
                                        do
                                        {
                                            var c = reader.Read();

                                            if (-1 == c)
                                            {
                                                MessageBox.Show("Missing data at chip: " + chip + ", at row: " + row + ", at column: " + col);
                                                return;
                                            }

                                            if (',' == c)
                                            {
                                                break;
                                            }
                                        } while (true);
                                        // After the comma, ReadLine takes the rest of that line as
                                        // the level, so each cell consumes its own comma and its
                                        // own line. A remainder that is not a whole number makes
                                        // Convert.ToInt32 throw, and the catch below reports it.
                                        TorviNiaMainApp.DataCommunicator.CurrentController.WriteDriveLevel((uint)Convert.ToInt32(reader.ReadLine()));
                                    }
                                }
                            }

                            // Reached only when all 288 cells were read; the detector boxes are
                            // then refreshed from chip 3, row 12.
                            FillDetectorControls();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from opening, reading, parsing or the controller calls is
                        // shown as text in a message box. Cells written before the failure keep
                        // their levels.
                        MessageBox.Show(ex.ToString());
                    }
                }
            }
        }

        private void buttonStopDataRead_Click(object sender, EventArgs e)
        {
            // Stops a continuous read and writes out the collected rows; buttonStopDataRead_Do
            // does the work.
            buttonStopDataRead_Do();
        }

        private void buttonReadData_Click(object sender, EventArgs e)
        {
            // An empty interval box does nothing. Text that is not a number makes Convert.ToInt32
            // throw, and an interval of zero or below is ignored. The value is passed to
            // System.Timers.Timer, which takes milliseconds.
            if (textReadInterval.TextLength > 0)
            {
                var readInterval = Convert.ToInt32(textReadInterval.Text);
                if (readInterval > 0)
                {
                    // When saving is chosen, a cancelled dialog or an empty file name ends any
                    // running read and returns. Otherwise a new writer overwrites the chosen file
                    // and stays open until buttonStopDataRead_Do writes the collected rows and
                    // disposes it.
                    if (checkSaveDataToFile.Checked)
                    {
                        var saveFile = new SaveFileDialog();
                        saveFile.Filter = "Text | *.txt";

                        DialogResult result = saveFile.ShowDialog();
                        if (result == DialogResult.Cancel)
                        {
                            buttonStopDataRead_Do();
                            return;
                        }
                        else
                        {
                            // An OK result with an empty file name is handled like a cancel.
                            if (saveFile.FileName == "")
                            {
                                buttonStopDataRead_Do();
                                return;
                            }

                            _FileWriter = new StreamWriter(saveFile.FileName);
                        }
                    }
                    else
                    {
                        // Without saving, the writer is cleared so buttonStopDataRead_Do writes
                        // nothing.
                        _FileWriter = null;
                    }

                    // Continuous mode computes how many readings fit into 86,400,000 ms (24
                    // hours), and only whether that count exceeds 1 matters below. With 1000 ms it
                    // is 86,400. Any interval above 43,200,000 ms gives 1 or 0, and the
                    // single-read branch is taken.
                    var readCount = checkContinuousRead.Checked ? 86400000 / readInterval : 1;

                    // A fresh list collects readings for this run. buttonStopDataRead_Do writes
                    // the list out and sets it back to null.
                    _ReadData = new List<ChannelData>();

                    if (readCount > 1)
                    {
                        // Continuous mode switches the communicator to its temporary buffer until
                        // buttonStopDataRead_Do turns it off.
                        TorviNiaMainApp.DataCommunicator.UseTempBuffer = true;

                        // AutoReset is false, so the timer fires once per Start, and
                        // readContinuous, attached before Start, handles each expiry.
                        // System.Timers.Timer raises Elapsed on a thread-pool thread unless a
                        // SynchronizingObject is set.
                        readTimer = new Timer(readInterval);
                        readTimer.AutoReset = false;
                        readTimer.Interval = readInterval;
                        readTimer.Elapsed += readContinuous;
                        // The start time is taken just before the first Start, so elapsed times
                        // count from here.
                        _StartTime = DateTime.Now;
                        readTimer.Start();

                        if (_FileWriter != null)
                        {
                            // Only the header line goes out now. The data rows are written when
                            // the read is stopped.
                            _FileWriter.WriteLine("Time,Elapsed");
                        }
                    }
                    else
                    {
                        // A single reading bypasses the temporary buffer and calls ReadDataString
                        // directly. It passes the current analyte's LED and gain values, the
                        // channel selection, the descriptor and the controller.
                        TorviNiaMainApp.DataCommunicator.UseTempBuffer = false;

                        var analyteInfo = _CurrentDescriptor.AnalyteInfo(_CurrentAnalyteName);
                        ReadDataString(_CurrentAnalyteName,
                            analyteInfo.LedValues,
                            analyteInfo.GainValues,
                            _ChannelSelection,
                            _CurrentDescriptor,
                            TorviNiaMainApp.DataCommunicator.CurrentController);

                        // No timer was created here, so this call only drops the list and clears
                        // UseTempBuffer again.
                        buttonStopDataRead_Do();
                    }
                }
            }
        }

        /// <summary>
        /// Column and row header buttons pass their Name to GetLEDColumn or GetLEDRow. Unlike
        /// buttonLED_Click, there is no check for a loaded analyte.
        /// </summary>
        private void buttonLEDCol_Click(object sender, EventArgs e)
        {
            var led = sender as Button;
            GetLEDColumn(led.Name);
        }

        private void buttonLEDRow_Click(object sender, EventArgs e)
        {
            var led = sender as Button;
            GetLEDRow(led.Name);
        }

        private void comboBoxGain_SelectedIndexChanged(object sender, EventArgs e)
        {
            var gainCtrl = sender as ComboBox;
            String Gain = gainCtrl.Name;
            // The control number follows the twelve characters "comboBoxGain", so "comboBoxGain7"
            // gives 7. CurrentChannelNum turns that into the channel number sent to the
            // controller.
            var ctrlNum = Convert.ToInt32(Gain.Substring(12));
            var chanNum = CurrentChannelNum(ctrlNum);

            // Index 0 writes gain 0, which FillDetectorControls reads back as an unchecked
            // channel. Indices 1 to 7 send the range in picoamps, so 2 nA goes as 2,000 and 20 uA
            // as 20,000,000. Any other index throws, including -1 when the selection is cleared.
            switch (gainCtrl.SelectedIndex)
            {
                case 0: //Channel not in use
                    TorviNiaMainApp.DataCommunicator.CurrentController.WriteChannelGain(0, (uint)chanNum);
                    break;
                case 1: //20pA
                    TorviNiaMainApp.DataCommunicator.CurrentController.WriteChannelGain(20, (uint)chanNum);
                    break;
                case 2: //200pA
                    TorviNiaMainApp.DataCommunicator.CurrentController.WriteChannelGain(200, (uint)chanNum);
                    break;
                case 3: //2nA
                    TorviNiaMainApp.DataCommunicator.CurrentController.WriteChannelGain(2_000, (uint)chanNum);
                    break;
                case 4: //20nA
                    TorviNiaMainApp.DataCommunicator.CurrentController.WriteChannelGain(20_000, (uint)chanNum);
                    break;
                case 5: //200nA
                    TorviNiaMainApp.DataCommunicator.CurrentController.WriteChannelGain(200_000, (uint)chanNum);
                    break;
                case 6: //2uA
                    TorviNiaMainApp.DataCommunicator.CurrentController.WriteChannelGain(2_000_000, (uint)chanNum);
                    break;
                case 7: //20uA
                    TorviNiaMainApp.DataCommunicator.CurrentController.WriteChannelGain(20_000_000, (uint)chanNum);
                    break;
                default:
                    throw new ApplicationException("Invalid gain selection");
            }
        }

        /// <summary>
        /// CheckedChanged fires when the control becomes checked and also when it becomes
        /// unchecked, so this can run for an analyte that is being cleared. The control's Text is
        /// the name later used for descriptor lookups.
        /// </summary>
        private void CO2Analyte_CheckedChanged(object sender, EventArgs e)
        {
            LoadControlsForAnalyte(CO2Analyte.Text);
        }

        private void O2Analyte_CheckedChanged(object sender, EventArgs e)
        {
            LoadControlsForAnalyte(O2Analyte.Text);
        }

        private void PHAnalyte_CheckedChanged(object sender, EventArgs e)
        {
            LoadControlsForAnalyte(PHAnalyte.Text);
        }

        private void checkContinuousRead_CheckedChanged(object sender, EventArgs e)
        {
            // These two handlers keep one rule: saving to file implies a continuous read. Clearing
            // continuous clears saving, and ticking saving ticks continuous. Each handler changes
            // the other box only in the direction that keeps the rule, so the chained
            // CheckedChanged events stop after one step.
            if (!checkContinuousRead.Checked)
            {
                checkSaveDataToFile.Checked = false;
            }
        }

        private void checkSaveDataToFile_CheckedChanged(object sender, EventArgs e)
        {
            if (checkSaveDataToFile.Checked)
            {
                checkContinuousRead.Checked = true;
            }
        }

        /// <summary>
        /// Performs the same single reading as the non-continuous branch of buttonReadData_Click.
        /// It skips the interval check, the file handling and the stop call.
        /// </summary>
        private void buttonRunTests_Click(object sender, EventArgs e)
        {
            TorviNiaMainApp.DataCommunicator.UseTempBuffer = false;

            var analyteInfo = _CurrentDescriptor.AnalyteInfo(_CurrentAnalyteName);
            ReadDataString(_CurrentAnalyteName,
                analyteInfo.LedValues,
                analyteInfo.GainValues,
                _ChannelSelection,
                _CurrentDescriptor,
                TorviNiaMainApp.DataCommunicator.CurrentController);
        }

        /// <summary>
        /// Same read as DisplayDriftSimulator: fetches DriftSimulator from the configuration file
        /// and shows it in textDriftSimulator.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            XFEConfigDataHandler xfEConfigData = new XFEConfigDataHandler(Program.XfeConfigurationFile);
            xfEConfigData.BeginRead();
            string driftSimulator = xfEConfigData.ReadString("DriftSimulator");
            xfEConfigData.EndRead();

            textDriftSimulator.Text = driftSimulator;
        }
        #endregion UI Methods

        #region UI Helper Methods
        /// <summary>
        /// Colours one value or gain box. Selected with a positive LED mode gives the green pair;
        /// selected with mode 0 or below gives the tan pair. Unselected sets both text and
        /// background to the system control colour, so the text disappears into the background.
        /// </summary>
        private void SetControlGreenOrTan(bool on, int ledMode, Control control, Color colorGreen, Color colorTan)
        {
            if (on)
            {
                if (ledMode > 0)
                {
                    control.BackColor = colorGreen;
                    control.ForeColor = Color.Green;
                }
                else
                {
                    control.BackColor = colorTan;
                    control.ForeColor = Color.Tan;

                }
            }
            else
            {
                control.BackColor = SystemColors.Control;
                control.ForeColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// Transfer control settings for all selected chips to tab controls
        /// </summary>
        private void SetAllControlDefaults()
        {
            // Set default tab offset settings for the current analyte
            var analyteInfo = _CurrentDescriptor.AnalyteInfo(_CurrentAnalyteName);
            
            // Transfer LED settings
            TorviNiaMainApp.DataCommunicator.CurrentController.SetMatrixToOffsets(
                analyteInfo.LedValues,
                analyteInfo.GainValues,
                analyteInfo.ChipNumbers,
                analyteInfo.RowNumbers,
                analyteInfo.ColNumbers,
                analyteInfo.LedDataList);

            // Transfer back display settings
            FillDetectorControls();
            // FillOffsetFields returns at once if _FillDone is already set, so the offset labels
            // are repainted here only after that flag was cleared.
            FillOffsetFields();
        }

        /// <summary>
        /// Refresh offset settings in LED matrix. Controls indicate which offsets are used.
        /// </summary>
        private void RefreshAllLEDControls()
        {
            // Iterate on chips
            for (int chip = 1; chip <= 3; ++chip)
            {
                // Assert chip index
                TorviNiaMainApp.DataCommunicator.CurrentController.SetChipNumber((uint)chip);

                // Visits every chip, rows 1 to 12 and columns 1 to 8, reading each drive level and
                // painting the matching matrix panel. The three selection calls must come before
                // each ReadDriveLevel.
                for (int row = 1; row <= 12; ++row)
                {
                    // Assert row index
                    TorviNiaMainApp.DataCommunicator.CurrentController.SetRow((uint)row);

                    for (int col = 1; col <= 8; ++col)
                    {
                        // Assert col index
                        TorviNiaMainApp.DataCommunicator.CurrentController.SetColumn((uint)col);

                        // Read off setting
                        int offset = TorviNiaMainApp.DataCommunicator.CurrentController.ReadDriveLevel();

                        // SetLEDColor turns the level into a red shade on the panel for that chip,
                        // row and column.
                        SetLEDColor(chip, row, col, offset);
                    }
                }
            }
        }

        /// <summary>
        /// Repaints the offset labels once. After it runs, _FillDone makes later calls return
        /// immediately until the CurrentAnalyteName setter clears the flag.
        /// </summary>
        public void FillOffsetFields()
        {
            if (!_FillDone)
            {
                // The dictionary key starts at chip 3, row 11 and is edited in place with
                // string.Replace after each row and each chip instead of being rebuilt. The key
                // used in each pass therefore depends on those replacements, while the offset is
                // read by chip and row through CommandReadOffset.
                string name = "buttonLEDLabel_Chip_3_Row_11";

                // Both loops count down, chips 3 to 1 and rows 11 to 1. Row 12 is not visited
                // here.
                for (int chip = 3; 0 < chip; chip--)
                {
                    for (int row = 11; 0 < row; row--)
                    {
                        {
                            // Looks up the label and its colour panels under the current key. A
                            // key missing from either dictionary throws KeyNotFoundException.
                            UpdateColorControl(_LED_Info_MatrixLabel[name], _LED_Info_MatrixPanels_Color[name], TorviNiaMainApp.DataCommunicator.CurrentController.CommandReadOffset(chip, row));
                        }
                        name = name.Replace((row + 1).ToString(), row.ToString());
                    }
                    name = name.Replace((chip + 1).ToString(), chip.ToString());
                }

                _FillDone = true;
            }
        }

        /// <summary>
        /// Fill detector (Chip 3) controls based on current selected offsets.
        /// </summary>
        private void FillDetectorControls()
        {
            // The detector fields show chip 3, row 12. Chip and row are selected once, and only
            // the column changes inside the loop.
            TorviNiaMainApp.DataCommunicator.CurrentController.SetChipNumber(3);
            TorviNiaMainApp.DataCommunicator.CurrentController.SetRow(12);

            // Pastel shades for zero-valued column buttons in the OnControl pass below. The shade
            // for each column is fixed in code, not taken from the descriptor.
            var colorViolet = Color.FromArgb(255, 128, 255);
            var colorCyan = Color.FromArgb(128, 255, 255);
            var colorYellow = Color.FromArgb(255, 255, 128);

            // Only columns 1 to 8 are read, so only textHighData1 to 8, comboBoxGain1 to 8 and
            // checkBoxCH1 to 8 are refreshed here. The controls for 9 to 12 keep their earlier
            // contents.
            for (int column = 1; column <= 8; ++column)
            {
                TorviNiaMainApp.DataCommunicator.CurrentController.SetColumn((uint)column);
                // The level comes from the selected cell, while the gain is read by column number.
                // A gain of 0 marks the channel as unused.
                var currentLevel = TorviNiaMainApp.DataCommunicator.CurrentController.ReadDriveLevel();
                var currentGain = TorviNiaMainApp.DataCommunicator.CurrentController.ReadChannelGain((uint)column);

                switch (column)
                {
                    case 1:
                        textHighData1.Text = currentLevel.ToString();
                        SetGainComboBox(currentGain, comboBoxGain1);
                        // Setting Checked raises the box's CheckedChanged event. If
                        // checkBoxCH_CheckedChanged is attached, it copies the new state into
                        // _ChannelSelection.
                        checkBoxCH1.Checked = (currentGain != 0);
                        break;
                    case 2:
                        textHighData2.Text = currentLevel.ToString();
                        SetGainComboBox(currentGain, comboBoxGain2);
                        checkBoxCH2.Checked = (currentGain != 0);
                        break;
                    case 3:
                        textHighData3.Text = currentLevel.ToString();
                        SetGainComboBox(currentGain, comboBoxGain3);
                        checkBoxCH3.Checked = (currentGain != 0);
                        break;
                    case 4:
                        textHighData4.Text = currentLevel.ToString();
                        SetGainComboBox(currentGain, comboBoxGain4);
                        checkBoxCH4.Checked = (currentGain != 0);
                        break;
                    case 5:
                        textHighData5.Text = currentLevel.ToString();
                        SetGainComboBox(currentGain, comboBoxGain5);
                        checkBoxCH5.Checked = (currentGain != 0);
                        break;
                    case 6:
                        textHighData6.Text = currentLevel.ToString();
                        SetGainComboBox(currentGain, comboBoxGain6);
                        checkBoxCH6.Checked = (currentGain != 0);
                        break;
                    case 7:
                        textHighData7.Text = currentLevel.ToString();
                        SetGainComboBox(currentGain, comboBoxGain7);
                        checkBoxCH7.Checked = (currentGain != 0);
                        break;
                    case 8:
                        textHighData8.Text = currentLevel.ToString();
                        SetGainComboBox(currentGain, comboBoxGain8);
                        checkBoxCH8.Checked = (currentGain != 0);
                        break;
                    case 9:
                        textHighData9.Text = currentLevel.ToString();
                        SetGainComboBox(currentGain, comboBoxGain9);
                        checkBoxCH9.Checked = (currentGain != 0);
                        break;
                    case 10:
                        textHighData10.Text = currentLevel.ToString();
                        SetGainComboBox(currentGain, comboBoxGain10);
                        checkBoxCH10.Checked = (currentGain != 0);
                        break;
                    case 11:
                        textHighData11.Text = currentLevel.ToString();
                        SetGainComboBox(currentGain, comboBoxGain11);
                        checkBoxCH11.Checked = (currentGain != 0);
                        break;
                    case 12:
                        textHighData12.Text = currentLevel.ToString();
                        SetGainComboBox(currentGain, comboBoxGain12);
                        checkBoxCH12.Checked = (currentGain != 0);
                        break;
                    default:
                        throw new ApplicationException("Column Number is invalid");
                }
            }

            //set control state to selection
            OnControl.Hide();
            // All three state controls are hidden whatever their Checked state. The colouring
            // below runs only when OnControl is checked.
            OffControl.Hide();
            ErrorControl.Hide();
            if (OnControl.Checked)
            {
                // offset holds the first non-zero level seen. A later non-zero level that differs
                // sets ErrorControl and turns that column blue; one equal to offset leaves its
                // button colour unchanged. With levels 0, 5, 5, 7, column 1 goes cyan, column 2
                // sets offset to 5 and goes blue, column 3 is untouched, and column 4 sets
                // ErrorControl and goes blue. ErrorControl is never cleared here.
                var offset = 0;
                // Int32.Parse throws on empty or non-numeric text, which includes the
                // textHighData9 to 12 boxes if they were never filled with numbers.
                if (Int32.Parse(textHighData1.Text) != 0)
                {
                    offset = Int32.Parse(textHighData1.Text); buttonLEDCol1.BackColor = Color.Blue; buttonLEDCol1.ForeColor = Color.Blue;
                }
                else
                {
                    buttonLEDCol1.BackColor = colorCyan; buttonLEDCol1.ForeColor = colorCyan;
                }
                if (Int32.Parse(textHighData2.Text) != 0)
                {
                    if (Int32.Parse(textHighData2.Text) != offset)
                    {
                        // A differing value becomes the reference only when no earlier column had
                        // a non-zero level; otherwise ErrorControl is set and offset keeps its
                        // first value.
                        if (offset != 0)
                            ErrorControl.Checked = true;
                        else
                            offset = Int32.Parse(textHighData2.Text);
                        buttonLEDCol2.BackColor = Color.Blue; buttonLEDCol2.ForeColor = Color.Blue;
                    }

                }
                else
                {
                    // Zero-valued columns take the shade fixed for their position: cyan for 1, 4,
                    // 7 and 11; violet for 2, 5, 8 and 12; yellow for 3, 6, 9 and 10.
                    buttonLEDCol2.BackColor = colorViolet; buttonLEDCol2.ForeColor = colorViolet;
                }

                if (Int32.Parse(textHighData3.Text) != 0)
                {
                    if (Int32.Parse(textHighData3.Text) != offset)
                    {
                        if (offset != 0)
                            ErrorControl.Checked = true;
                        else
                            offset = Int32.Parse(textHighData3.Text);
                        buttonLEDCol3.BackColor = Color.Blue; buttonLEDCol3.ForeColor = Color.Blue;
                    }

                }
                else
                {
                    buttonLEDCol3.BackColor = colorYellow; buttonLEDCol3.ForeColor = colorYellow;
                }
                if (Int32.Parse(textHighData4.Text) != 0)
                {
                    if (Int32.Parse(textHighData4.Text) != offset)
                    {
                        if (offset != 0)
                            ErrorControl.Checked = true;
                        else
                            offset = Int32.Parse(textHighData4.Text);
                        buttonLEDCol4.BackColor = Color.Blue; buttonLEDCol4.ForeColor = Color.Blue;
                    }
                }
                else
                {
                    buttonLEDCol4.BackColor = colorCyan; buttonLEDCol4.ForeColor = colorCyan;
                }
                if (Int32.Parse(textHighData5.Text) != 0)
                {
                    if (Int32.Parse(textHighData5.Text) != offset)
                    {
                        if (offset != 0)
                            ErrorControl.Checked = true;
                        else
                            offset = Int32.Parse(textHighData5.Text);
                        buttonLEDCol5.BackColor = Color.Blue; buttonLEDCol5.ForeColor = Color.Blue;
                    }
                }
                else
                {
                    buttonLEDCol5.BackColor = colorViolet; buttonLEDCol5.ForeColor = colorViolet;
                }
                if (Int32.Parse(textHighData6.Text) != 0)
                {
                    if (Int32.Parse(textHighData6.Text) != offset)
                    {
                        if (offset != 0)
                            ErrorControl.Checked = true;
                        else
                            offset = Int32.Parse(textHighData6.Text);
                        buttonLEDCol6.BackColor = Color.Blue; buttonLEDCol6.ForeColor = Color.Blue;
                    }
                }
                else
                {
                    buttonLEDCol6.BackColor = colorYellow; buttonLEDCol6.ForeColor = colorYellow;
                }
                if (Int32.Parse(textHighData7.Text) != 0)
                {
                    if (Int32.Parse(textHighData7.Text) != offset)
                    {
                        if (offset != 0)
                            ErrorControl.Checked = true;
                        else
                            offset = Int32.Parse(textHighData7.Text);
                        buttonLEDCol7.BackColor = Color.Blue; buttonLEDCol7.ForeColor = Color.Blue;
                    }
                }
                else
                {
                    buttonLEDCol7.BackColor = colorCyan; buttonLEDCol7.ForeColor = colorCyan;
                }
                if (Int32.Parse(textHighData8.Text) != 0)
                {
                    if (Int32.Parse(textHighData8.Text) != offset)
                    {
                        if (offset != 0)
                            ErrorControl.Checked = true;
                        else
                            offset = Int32.Parse(textHighData8.Text);
                        buttonLEDCol8.BackColor = Color.Blue; buttonLEDCol8.ForeColor = Color.Blue;
                    }

                }
                else
                {
                    buttonLEDCol8.BackColor = colorViolet; buttonLEDCol8.ForeColor = colorViolet;
                }
                if (Int32.Parse(textHighData9.Text) != 0)
                {
                    if (Int32.Parse(textHighData9.Text) != offset)
                    {
                        if (offset != 0)
                            ErrorControl.Checked = true;
                        else
                            offset = Int32.Parse(textHighData9.Text);
                        buttonLEDCol9.BackColor = Color.Blue; buttonLEDCol9.ForeColor = Color.Blue;
                    }

                }
                else
                {
                    buttonLEDCol9.BackColor = colorYellow; buttonLEDCol9.ForeColor = colorYellow;
                }
                if (Int32.Parse(textHighData10.Text) != 0)
                {
                    if (Int32.Parse(textHighData10.Text) != offset)
                    {
                        if (offset != 0)
                            ErrorControl.Checked = true;
                        else
                            offset = Int32.Parse(textHighData10.Text);
                        buttonLEDCol10.BackColor = Color.Blue; buttonLEDCol10.ForeColor = Color.Blue;
                    }

                }
                else
                {
                    buttonLEDCol10.BackColor = colorYellow; buttonLEDCol10.ForeColor = colorYellow;
                }
                if (Int32.Parse(textHighData11.Text) != 0)
                {
                    if (Int32.Parse(textHighData11.Text) != offset)
                    {
                        if (offset != 0)
                            ErrorControl.Checked = true;
                        else
                            offset = Int32.Parse(textHighData11.Text);
                        buttonLEDCol11.BackColor = Color.Blue; buttonLEDCol11.ForeColor = Color.Blue;
                    }

                }
                else
                {
                    buttonLEDCol11.BackColor = colorCyan; buttonLEDCol11.ForeColor = colorCyan;
                }
                if (Int32.Parse(textHighData12.Text) != 0)
                {
                    if (Int32.Parse(textHighData12.Text) != offset)
                    {
                        if (offset != 0)
                            ErrorControl.Checked = true;
                        else
                            offset = Int32.Parse(textHighData12.Text);
                        buttonLEDCol12.BackColor = Color.Blue; buttonLEDCol12.ForeColor = Color.Blue;
                    }
                }
                else
                {
                    buttonLEDCol12.BackColor = colorViolet; buttonLEDCol12.ForeColor = colorViolet;
                }
            }
        }

        /// <summary>
        /// Set LED color for indicated detector
        /// </summary>
        /// <param name="chipNum">Chip number index base 1</param>
        /// <param name="rowNum">Row number index base 1</param>
        /// <param name="colNum">Col number index base 1</param>
        /// <param name="level">Offest from 0 ~ 255</param>
        private void SetLEDColor(int chipNum, int rowNum, int colNum, int level)
        {
            // The panel array for a chip and row is found under the key
            // "buttonLEDLabel_Chip_{chip}_Row_{row}" and indexed by column minus one. Level 0
            // shows as (63, 0, 0); any other level becomes the red component, so 200 gives (200,
            // 0, 0). Color.FromArgb throws ArgumentException for a level below 0 or above 255.
            _LED_Info_MatrixPanels_Color[
                "buttonLEDLabel_Chip_" + chipNum + "_Row_" + rowNum]
                    [colNum - 1].BackColor =
                ((level == 0)
                    ? Color.FromArgb(63, 0, 0)
                    : Color.FromArgb(level, 0, 0));
        }

        /// <summary>
        /// Turn on appropriate LEDs for chip and channel number
        /// </summary>
        /// <param name="chipId">Chip number base 1</param>
        /// <param name="chanId">Channel number base 1</param>
        /// <param name="currentAnalyte">Current analyte name</param>
        private void LedOn(int chipId, int chanId, string currentAnalyte)
        {
            // Uses the analyte passed in, not _CurrentAnalyteName. chipId is a 1-based index into
            // LedValues, GainValues and LedModes.
            var analyteInfo = _CurrentDescriptor.AnalyteInfo(currentAnalyte);

            // Locate by offset values
            object box = FindLedByOffsetValue(
                analyteInfo.LedValues[chipId - 1],
                analyteInfo.GainValues[chipId - 1]);
            // FindLedByOffsetValue is given the chip's LED value and gain. If it finds nothing,
            // this throws; a result that is not a MyControls.LEDPannel fails at the cast below.
            if (null == box)
            {
                throw new ApplicationException("LED value is not in control list.");
            }

            // Locate LED back color
            Color color =
                ((MyControls.LEDPannel)box).BackColor;

            // The switches below choose a value box, a gain box and up to three indicator panels
            // for the channel and chip. A chipId outside 1 to 3 leaves them null, and the
            // colouring calls then throw NullReferenceException.
            TextBox control_LedValue = null;
            TextBox control_LedGain = null;
            Panel control_led1 = null;
            Panel control_led2 = null;
            Panel control_led3 = null;

            // Channel n reads _ChannelSelection at (n-1)*4 for the boxes, and at (n-1)*4+1 and +2
            // for the panels. If the LED A flag is set, the second panel gets the LED's back
            // colour; otherwise, if the LED B flag is set, the third panel gets it; otherwise the
            // first one does.
            switch (chanId)
            {
                case 1:
                    switch (chipId)
                    {
                        case 1:

                            control_LedValue = textA1;
                            control_LedGain = textA2;
                            control_led1 = panelA3;
                            control_led2 = panelB3;
                            control_led3 = panelC3;
                            break;
                        case 2:

                            control_LedValue = textA4;
                            control_LedGain = textA5;
                            control_led1 = panelA6;
                            control_led2 = panelB6;
                            control_led3 = panelC6;
                            break;
                        case 3:

                            control_LedValue = textA7;
                            control_LedGain = textA8;
                            control_led1 = panelA9;
                            control_led2 = panelB9;
                            control_led3 = panelC9;
                            break;
                    }

                    // Both boxes take their look from the channel's slot 0 flag and the chip's LED
                    // mode, as SetControlGreenOrTan decides.
                    SetControlGreenOrTan(_ChannelSelection[0], analyteInfo.LedModes[chipId - 1], control_LedValue, Color.LightGreen, Color.Gold);
                    SetControlGreenOrTan(_ChannelSelection[0], analyteInfo.LedModes[chipId - 1], control_LedGain, Color.LightGreen, Color.Gold);

                    // LED A takes priority over LED B when both flags are set; only one panel is
                    // coloured per call.
                    if (_ChannelSelection[1])
                    {
                        control_led2.BackColor = color;
                    }
                    else if (_ChannelSelection[2])
                    {
                        control_led3.BackColor = color;
                    }
                    else
                    {
                        control_led1.BackColor = color;
                    }
                    break;
                case 2:
                    switch (chipId)
                    {
                        case 1:
                            control_LedValue = textB1;
                            control_LedGain = textB2;
                            control_led1 = panelE3;
                            control_led2 = panelF3;
                            control_led3 = panelD3;
                            break;
                        case 2:

                            control_LedValue = textB4;
                            control_LedGain = textB5;
                            control_led1 = panelE6;
                            control_led2 = panelF6;
                            control_led3 = panelD6;
                            break;
                        case 3:

                            control_LedValue = textB7;
                            control_LedGain = textB8;
                            control_led1 = panelE9;
                            control_led2 = panelF9;
                            control_led3 = panelD9;
                            break;
                    }

                    SetControlGreenOrTan(_ChannelSelection[4], analyteInfo.LedModes[chipId - 1], control_LedValue, Color.LightGreen, Color.Gold);
                    SetControlGreenOrTan(_ChannelSelection[4], analyteInfo.LedModes[chipId - 1], control_LedGain, Color.LightGreen, Color.Gold);

                    if (_ChannelSelection[5])
                    {
                        control_led2.BackColor = color;
                    }
                    else if (_ChannelSelection[6])
                    {
                        control_led3.BackColor = color;
                    }
                    else
                    {
                        control_led1.BackColor = color;
                    }
                    break;
                // Channels 3, 5, 6, 7 and 11 have only two panels, so only the LED A flag is
                // tested and the LED B flag has no effect for them.
                case 3:
                    switch (chipId)
                    {
                        case 1:
                            control_LedValue = textC1;
                            control_LedGain = textC2;
                            control_led1 = panelH3;
                            control_led2 = panelG3;
                            control_led3 = null;
                            break;
                        case 2:

                            control_LedValue = textC4;
                            control_LedGain = textC5;
                            control_led1 = panelH6;
                            control_led2 = panelG6;
                            control_led3 = null;
                            break;
                        case 3:

                            control_LedValue = textC7;
                            control_LedGain = textC8;
                            control_led1 = panelH9;
                            control_led2 = panelG9;
                            control_led3 = null;
                            break;
                    }

                    SetControlGreenOrTan(_ChannelSelection[8], analyteInfo.LedModes[chipId - 1], control_LedValue, Color.LightGreen, Color.Gold);
                    SetControlGreenOrTan(_ChannelSelection[8], analyteInfo.LedModes[chipId - 1], control_LedGain, Color.LightGreen, Color.Gold);

                    if (_ChannelSelection[9])
                    {
                        control_led2.BackColor = color;
                    }
                    else
                    {
                        control_led1.BackColor = color;
                    }
                    break;
                // Channel 4 uses the same value and gain boxes as channel 3 (textC1/C2, C4/C5,
                // C7/C8) with its own panels. In the same way, channels 5 and 6 share textD, 7 and
                // 8 share textE, 9 and 10 share textF, and 11 and 12 share textG.
                case 4:
                    switch (chipId)
                    {
                        case 1:
                            control_LedValue = textC1;
                            control_LedGain = textC2;
                            control_led1 = panelA4;
                            control_led2 = panelB4;
                            control_led3 = panelC4;
                            break;
                        case 2:

                            control_LedValue = textC4;
                            control_LedGain = textC5;
                            control_led1 = panelA7;
                            control_led2 = panelB7;
                            control_led3 = panelC7;
                            break;
                        case 3:

                            control_LedValue = textC7;
                            control_LedGain = textC8;
                            control_led1 = panelA10;
                            control_led2 = panelB10;
                            control_led3 = panelC10;
                            break;
                    }

                    SetControlGreenOrTan(_ChannelSelection[12], analyteInfo.LedModes[chipId - 1], control_LedValue, Color.LightGreen, Color.Gold);
                    SetControlGreenOrTan(_ChannelSelection[12], analyteInfo.LedModes[chipId - 1], control_LedGain, Color.LightGreen, Color.Gold);

                    if (_ChannelSelection[13])
                    {
                        control_led2.BackColor = color;
                    }
                    else if (_ChannelSelection[14])
                    {
                        control_led3.BackColor = color;
                    }
                    else
                    {
                        control_led1.BackColor = color;
                    }
                    break;
                case 5:

                    switch (chipId)
                    {
                        case 1:
                            control_LedValue = textD1;
                            control_LedGain = textD2;
                            control_led1 = panelE1;
                            control_led2 = panelF1;
                            control_led3 = null;
                            break;
                        case 2:

                            control_LedValue = textD4;
                            control_LedGain = textD5;
                            control_led1 = panelE4;
                            control_led2 = panelF4;
                            control_led3 = null;
                            break;
                        case 3:

                            control_LedValue = textD7;
                            control_LedGain = textD8;
                            control_led1 = panelE7;
                            control_led2 = panelF7;
                            control_led3 = null;
                            break;
                    }

                    SetControlGreenOrTan(_ChannelSelection[16], analyteInfo.LedModes[chipId - 1], control_LedValue, Color.LightGreen, Color.Gold);
                    SetControlGreenOrTan(_ChannelSelection[16], analyteInfo.LedModes[chipId - 1], control_LedGain, Color.LightGreen, Color.Gold);

                    if (_ChannelSelection[17])
                    {
                        control_led2.BackColor = color;
                    }
                    else
                    {
                        control_led1.BackColor = color;
                    }
                    break;
                case 6:
                    switch (chipId)
                    {
                        case 1:
                            control_LedValue = textD1;
                            control_LedGain = textD2;
                            control_led1 = panelH4;
                            control_led2 = panelG4;
                            control_led3 = null;
                            break;
                        case 2:

                            control_LedValue = textD4;
                            control_LedGain = textD5;
                            control_led1 = panelH7;
                            control_led2 = panelG7;
                            control_led3 = null;
                            break;
                        case 3:

                            control_LedValue = textD7;
                            control_LedGain = textD8;
                            control_led1 = panelH10;
                            control_led2 = panelG10;
                            control_led3 = null;
                            break;
                    }

                    SetControlGreenOrTan(_ChannelSelection[20], analyteInfo.LedModes[chipId - 1], control_LedValue, Color.LightGreen, Color.Gold);
                    SetControlGreenOrTan(_ChannelSelection[20], analyteInfo.LedModes[chipId - 1], control_LedGain, Color.LightGreen, Color.Gold);

                    if (_ChannelSelection[21])
                    {
                        control_led2.BackColor = color;
                    }
                    else
                    {
                        control_led1.BackColor = color;
                    }
                    break;
                case 7:
                    switch (chipId)
                    {
                        case 1:
                            control_LedValue = textE1;
                            control_LedGain = textE2;
                            control_led1 = panelH5;
                            control_led2 = panelG5;
                            control_led3 = null;
                            break;
                        case 2:

                            control_LedValue = textE4;
                            control_LedGain = textE5;
                            control_led1 = panelH8;
                            control_led2 = panelG8;
                            control_led3 = null;
                            break;
                        case 3:

                            control_LedValue = textE7;
                            control_LedGain = textE8;
                            control_led1 = panelH11;
                            control_led2 = panelG11;
                            control_led3 = null;
                            break;
                    }

                    SetControlGreenOrTan(_ChannelSelection[24], analyteInfo.LedModes[chipId - 1], control_LedValue, Color.LightGreen, Color.Gold);
                    SetControlGreenOrTan(_ChannelSelection[24], analyteInfo.LedModes[chipId - 1], control_LedGain, Color.LightGreen, Color.Gold);

                    if (_ChannelSelection[25])
                    {
                        control_led2.BackColor = color;
                    }
                    else
                    {
                        control_led1.BackColor = color;
                    }
                    break;
                case 8:
                    switch (chipId)
                    {
                        case 1:
                            control_LedValue = textE1;
                            control_LedGain = textE2;
                            control_led1 = panelF2;
                            control_led2 = panelE2;
                            control_led3 = panelD2;
                            break;
                        case 2:

                            control_LedValue = textE4;
                            control_LedGain = textE5;
                            control_led1 = panelF5;
                            control_led2 = panelE5;
                            control_led3 = panelD5;
                            break;
                        case 3:

                            control_LedValue = textE7;
                            control_LedGain = textE8;
                            control_led1 = panelF8;
                            control_led2 = panelE8;
                            control_led3 = panelD8;
                            break;
                    }

                    SetControlGreenOrTan(_ChannelSelection[28], analyteInfo.LedModes[chipId - 1], control_LedValue, Color.LightGreen, Color.Gold);
                    SetControlGreenOrTan(_ChannelSelection[28], analyteInfo.LedModes[chipId - 1], control_LedGain, Color.LightGreen, Color.Gold);

                    if (_ChannelSelection[29])
                    {
                        control_led2.BackColor = color;
                    }
                    else if (_ChannelSelection[30])
                    {
                        control_led3.BackColor = color;
                    }
                    else
                    {
                        control_led1.BackColor = color;
                    }
                    break;
                case 9:
                    switch (chipId)
                    {
                        case 1:
                            control_LedValue = textF1;
                            control_LedGain = textF2;
                            control_led1 = panelE2;
                            control_led2 = panelD2;
                            control_led3 = panelC2;
                            break;
                        case 2:

                            control_LedValue = textF4;
                            control_LedGain = textF5;
                            control_led1 = panelE5;
                            control_led2 = panelD5;
                            control_led3 = panelC5;
                            break;
                        case 3:

                            control_LedValue = textF7;
                            control_LedGain = textF8;
                            control_led1 = panelE8;
                            control_led2 = panelD8;
                            control_led3 = panelC8;
                            break;
                    }

                    SetControlGreenOrTan(_ChannelSelection[32], analyteInfo.LedModes[chipId - 1], control_LedValue, Color.LightGreen, Color.Gold);
                    SetControlGreenOrTan(_ChannelSelection[32], analyteInfo.LedModes[chipId - 1], control_LedGain, Color.LightGreen, Color.Gold);

                    if (_ChannelSelection[33])
                    {
                        control_led2.BackColor = color;
                    }
                    else if (_ChannelSelection[34])
                    {
                        control_led3.BackColor = color;
                    }
                    else
                    {
                        control_led1.BackColor = color;
                    }
                    break;
                case 10:
                    switch (chipId)
                    {
                        case 1:
                            control_LedValue = textF1;
                            control_LedGain = textF2;
                            control_led1 = panelB3;
                            control_led2 = panelC3;
                            control_led3 = panelA3;
                            break;
                        case 2:

                            control_LedValue = textF4;
                            control_LedGain = textF5;
                            control_led1 = panelB6;
                            control_led2 = panelC6;
                            control_led3 = panelA6;
                            break;
                        case 3:

                            control_LedValue = textF7;
                            control_LedGain = textF8;
                            control_led1 = panelB9;
                            control_led2 = panelC9;
                            control_led3 = panelA9;
                            break;
                    }

                    SetControlGreenOrTan(_ChannelSelection[36], analyteInfo.LedModes[chipId - 1], control_LedValue, Color.LightGreen, Color.Gold);
                    SetControlGreenOrTan(_ChannelSelection[36], analyteInfo.LedModes[chipId - 1], control_LedGain, Color.LightGreen, Color.Gold);

                    if (_ChannelSelection[37])
                    {
                        control_led2.BackColor = color;
                    }
                    else if (_ChannelSelection[38])
                    {
                        control_led3.BackColor = color;
                    }
                    else
                    {
                        control_led1.BackColor = color;
                    }
                    break;
                case 11:
                    switch (chipId)
                    {
                        case 1:
                            control_LedValue = textG1;
                            control_LedGain = textG2;
                            control_led1 = panelH3;
                            control_led2 = panelG3;
                            control_led3 = null;
                            break;
                        case 2:

                            control_LedValue = textG4;
                            control_LedGain = textG5;
                            control_led1 = panelH6;
                            control_led2 = panelG6;
                            control_led3 = null;
                            break;
                        case 3:

                            control_LedValue = textG7;
                            control_LedGain = textG8;
                            control_led1 = panelH9;
                            control_led2 = panelG9;
                            control_led3 = null;
                            break;
                    }

                    SetControlGreenOrTan(_ChannelSelection[40], analyteInfo.LedModes[chipId - 1], control_LedValue, Color.LightGreen, Color.Gold);
                    SetControlGreenOrTan(_ChannelSelection[40], analyteInfo.LedModes[chipId - 1], control_LedGain, Color.LightGreen, Color.Gold);

                    if (_ChannelSelection[41])
                    {
                        control_led2.BackColor = color;
                    }
                    else
                    {
                        control_led1.BackColor = color;
                    }
                    break;
                case 12:
                    switch (chipId)
                    {
                        case 1:
                            control_LedValue = textG1;
                            control_LedGain = textG2;
                            control_led1 = panelG2;
                            control_led2 = panelF2;
                            control_led3 = panelE2;
                            break;
                        case 2:

                            control_LedValue = textG4;
                            control_LedGain = textG5;
                            control_led1 = panelG5;
                            control_led2 = panelF5;
                            control_led3 = panelE5;
                            break;
                        case 3:

                            control_LedValue = textG7;
                            control_LedGain = textG8;
                            control_led1 = panelG8;
                            control_led2 = panelF8;
                            control_led3 = panelE8;
                            break;
                    }

                    SetControlGreenOrTan(_ChannelSelection[44], analyteInfo.LedModes[chipId - 1], control_LedValue, Color.LightGreen, Color.Gold);
                    SetControlGreenOrTan(_ChannelSelection[44], analyteInfo.LedModes[chipId - 1], control_LedGain, Color.LightGreen, Color.Gold);

                    if (_ChannelSelection[45])
                    {
                        control_led2.BackColor = color;
                    }
                    else if (_ChannelSelection[46])
                    {
                        control_led3.BackColor = color;
                    }
                    else
                    {
                        control_led1.BackColor = color;
                    }
                    break;
                // A channel id outside 1 to 12 throws.
                default:
                    throw new ApplicationException("Invalid channel selection");
            }
        }

        /// <summary>
        /// Turn off all LED controls to base color
        /// </summary>
        private void buttonAllLEDOff_Do()
        {
            // Turn off channel indicators
            for (int chip = 1; 3 >= chip; ++chip)
            {
                // Every matrix cell for chips 1 to 3, rows 1 to 12 and array positions 0 to 7 is
                // reset to (64, 0, 0).
                for (int row = 1; 12 >= row; ++row)
                {
                    for (int col = 0; 8 > col; ++col)
                    {
                        _LED_Info_MatrixPanels_Color[
                            "buttonLEDLabel_Chip_" + chip + "_Row_" + row]
                                [col].BackColor = Color.FromArgb(64, 0, 0);
                    }
                }
            }

            // Turn off all included tab color code indicators
            panelA3.BackColor = Color.Lavender;
            // Indicator panels return to a base colour per group: lavender here, AliceBlue and
            // WhiteSmoke below. LedOn overwrites these back colours when it lights an LED.
            panelB3.BackColor = Color.Lavender;
            panelC3.BackColor = Color.Lavender;
            panelA4.BackColor = Color.Lavender;
            panelB4.BackColor = Color.Lavender;
            panelC4.BackColor = Color.Lavender;
            panelE1.BackColor = Color.Lavender;
            panelF1.BackColor = Color.Lavender;
            panelD1.BackColor = Color.Lavender;
            panelE2.BackColor = Color.Lavender;
            panelF2.BackColor = Color.Lavender;
            panelD2.BackColor = Color.Lavender;
            panelH3.BackColor = Color.Lavender;
            panelG3.BackColor = Color.Lavender;
            panelH4.BackColor = Color.Lavender;
            panelG4.BackColor = Color.Lavender;
            panelG2.BackColor = Color.Lavender;
            panelF2.BackColor = Color.Lavender;
            panelE2.BackColor = Color.Lavender;

            // Turn off all included tab color code indicators
            panelA6.BackColor = Color.AliceBlue;
            panelB6.BackColor = Color.AliceBlue;
            panelC6.BackColor = Color.AliceBlue;
            panelA7.BackColor = Color.AliceBlue;
            panelB7.BackColor = Color.AliceBlue;
            panelC7.BackColor = Color.AliceBlue;
            panelE4.BackColor = Color.AliceBlue;
            panelF4.BackColor = Color.AliceBlue;
            panelD4.BackColor = Color.AliceBlue;
            panelE5.BackColor = Color.AliceBlue;
            panelF5.BackColor = Color.AliceBlue;
            panelD5.BackColor = Color.AliceBlue;
            panelH6.BackColor = Color.AliceBlue;
            panelG6.BackColor = Color.AliceBlue;
            panelH7.BackColor = Color.AliceBlue;
            panelG7.BackColor = Color.AliceBlue;
            panelG5.BackColor = Color.AliceBlue;
            panelF5.BackColor = Color.AliceBlue;
            panelE5.BackColor = Color.AliceBlue;

            // Turn off all included tab color code indicators
            panelA9.BackColor = Color.WhiteSmoke;
            panelB9.BackColor = Color.WhiteSmoke;
            panelC9.BackColor = Color.WhiteSmoke;
            panelA10.BackColor = Color.WhiteSmoke;
            panelB10.BackColor = Color.WhiteSmoke;
            panelC10.BackColor = Color.WhiteSmoke;
            panelE7.BackColor = Color.WhiteSmoke;
            panelF7.BackColor = Color.WhiteSmoke;
            panelD7.BackColor = Color.WhiteSmoke;
            panelE8.BackColor = Color.WhiteSmoke;
            panelF8.BackColor = Color.WhiteSmoke;
            panelD8.BackColor = Color.WhiteSmoke;
            panelH9.BackColor = Color.WhiteSmoke;
            panelG9.BackColor = Color.WhiteSmoke;
            panelH10.BackColor = Color.WhiteSmoke;
            panelG10.BackColor = Color.WhiteSmoke;
            panelG8.BackColor = Color.WhiteSmoke;
            panelF8.BackColor = Color.WhiteSmoke;
            panelE8.BackColor = Color.WhiteSmoke;

            // Finishes by passing the main form to UpdateUI_Color.
            UpdateUI_Color(TorviNiaMainApp.MainUiForm);
        }

        /// <summary>
        /// Rows are written only when a timer exists, since only a continuous read collects them.
        /// The handler is removed and the timer disposed before any rows are written. Each reading
        /// then goes out as one line, and the writer is flushed, disposed and cleared.
        /// </summary>
        private void buttonStopDataRead_Do()
        {
            if (readTimer != null)
            {
                readTimer.Elapsed -= readContinuous;
                readTimer.Dispose();
                readTimer = null;

                if (_FileWriter != null)
                {
                    foreach (var data in _ReadData)
                    {
                        // The comma inside the format string splits date and time into two fields,
                        // with a 12-hour clock and AM/PM. The elapsed value follows with three
                        // decimals (1.5 becomes 1.500), then the selected data, then the Gate and
                        // Ref values, each after its label field.
                        _FileWriter.WriteLine(
                            data._timeStamp.ToString("M/d/yy,hh:mm:ss.fff tt") + "," +
                            data._timeElapsed.ToString("F3") + "," +
                            data._selectedData +
                            ",Gate," + data._GateData1 +
                            ",Ref," + data._GateData2);
                    }

                    _FileWriter.Flush();
                    _FileWriter.Dispose();
                    _FileWriter = null;
                }
            }

            // The list is dropped in every case, including the single-read path that never started
            // a timer.
            _ReadData = null;

            // The null check lets a read be stopped even when no communicator exists.
            if (TorviNiaMainApp.DataCommunicator != null)
            {
                TorviNiaMainApp.DataCommunicator.UseTempBuffer = false;
            }
        }

        /// <summary>
        /// Makes analyte the current one and refreshes the detector and offset displays. The field
        /// is set directly, so _FillDone keeps its value, and FillOffsetFields repaints only if the
        /// flag was cleared earlier.
        /// </summary>
        public void LoadControlsForAnalyte(string analyte)
        {
            _CurrentAnalyteName = analyte;

            // Both SetDriveCurrent calls happen before the refills, so FillDetectorControls reads
            // the controller after these settings are written.
            TorviNiaMainApp.DataCommunicator.CurrentController.SetDriveCurrent(1, 20);
            TorviNiaMainApp.DataCommunicator.CurrentController.SetDriveCurrent(2, 20);

            FillDetectorControls();
            FillOffsetFields();
        }
        #endregion UI Helper Methods
    }
}
