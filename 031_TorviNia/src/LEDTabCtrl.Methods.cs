/*
 * Shows and edits the LED settings of each well and the per-channel gains and offsets for one
 * analyte, and monitors that analyte's ADC readings, all through the controller returned by
 * Program.mf.GetController(). Fill copies board values into designer controls, which are located
 * by building names from a row letter and a column number. SaveInfo, the LED checkboxes and the
 * row or column buttons write edited values back. Most hardware access sits between
 * Program.mf.PauseMonitoring(true) and PauseMonitoring(false). _CurrentDescriptor and
 * _CurrentAnalyteName are shared by every method: they pick the grid layout and the board mapping.
 * Continuous reads run on a timer, throttle the display and buffer samples that are written to a
 * CSV file when reading stops.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;
using XFE.Client.Domain;
using XFE.Infrastructure.Interfaces.Services;

namespace TorviNia
{
    public partial class LEDTabCtrl : System.Windows.Forms.UserControl
    {

        #region Constructor
        /// <summary>
        /// Sets the starting state only; the layout is not rebuilt here. Fill later calls
        /// SetDescriptor only when the controller's descriptor differs from the xfe96 stored here.
        /// </summary>
        public LEDTabCtrl() : base()
        {
            InitializeComponent();
            _CurrentDescriptor = InstrumentDescriptor.xfe96;
            _CurrentAnalyteName = "O2";
            // One selection flag per logical channel, indexed by 0..NumChannelsPerAnalyte-1 in
            // ReadAndDisplay, SendDataToFile and the CSV header. A controller reporting more than
            // 12 channels per analyte would index past this array.
            _ChannelSelection = new bool[] { true, true, true, true, true, true, true, true, true, true, true, true };
            _ReadData = new List<ChannelData>();
            // A null writer means no CSV logging. _FillDone false makes SaveInfo do nothing.
            // _Reading false makes PauseMonitoring ignore its argument.
            _FileWriter = null;
            _FillDone = false;
            _Reading = false;
        }
        #endregion Constructor

        #region Instance Methods
        /// <summary>
        /// Acts only while a continuous read started by buttonReadData_Click is running. Status
        /// true stops the read timer and false restarts it, so a caller can hold off the timer
        /// ticks while it talks to the board.
        /// </summary>
        public void PauseMonitoring(bool Status)
        {
            if (_Reading == false)
                return;
            if (Status == true)
                readTimer.Stop();
            else
                readTimer.Start();
        }
        /// <summary>
        /// Order matters. The layout and analyte are fixed first, so the mappings used by the later
        /// fills refer to the right board. Values are then loaded, then LED states, then offsets
        /// and gains. Main monitoring is paused around the whole sequence.
        /// </summary>
        public void Fill()
        {
            // Change Analyte type if needed
            InstrumentDescriptor desc = Program.mf.GetController().Descriptor;
            if ((desc != _CurrentDescriptor))
                SetDescriptor(desc);

            Program.mf.PauseMonitoring(true);
            FillLEDValues();
            SetAllLEDStatus();
            FillAllOffset();
            FillAllGain();
            textArtificialGain.Text = Program.mf.GetController().ControllerEO.ArtificialGain.ToString();
            textDriftSimulator.Text = Program.mf.GetController().ControllerEO.SimulationDriftIncrement.ToString();
            // Only after a full fill may SaveInfo push text box contents back to the board; before
            // that the boxes hold no board values.
            _FillDone = true;
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// Writes the LED value boxes and the offset of each channel back to the board. Gains are
        /// not written here; SaveGain handles them one channel at a time.
        /// </summary>
        public void SaveInfo()
        {
            if (_FillDone == false)
                return;
            Program.mf.PauseMonitoring(true);
            SaveAllCurrentLEDValues();
            int NumChannels = Program.mf.GetController().ControllerEO.NumChannelsPerAnalyte;
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            // Logical channels 0..NumChannels-1 map to the textOffset1..textOffsetN boxes;
            // SaveOffset resolves each one to its board channel.
            for (int i = 0; i < NumChannels; i++)
            {
                SaveOffset(i);
            }
            Program.mf.PauseMonitoring(false);
        }
        public void EnableTab(bool Enable)
        {
            Program.SetEnabled(buttonLoadLED, Enable);
            Program.SetEnabled(buttonSaveLED, Enable);
            Program.SetEnabled(buttonReadData, Enable);
            Program.SetEnabled(checkContinuousRead, Enable);
            // The save-to-file checkbox is enabled only when the tab is enabled and continuous
            // reading is checked. With Enable false it is disabled whatever the checkbox state.
            if (checkContinuousRead.Checked & Enable)
                Program.SetEnabled(checkSaveDataToFile, true);
            else
                Program.SetEnabled(checkSaveDataToFile, false);
            Program.SetEnabled(textArtificialGain, Enable);
            Program.SetEnabled(textDriftSimulator, Enable);
            Program.SetEnabled(buttonResetDrift, Enable);
        }
        #endregion Instance Methods

        #region Private Methods
        /// <summary>
        /// For each logical channel i, reads the reference gain from the mapped board channel and
        /// shows it in comboBoxGain(i+1).
        /// </summary>
        private void FillAllGain()
        {
            int NumChannels = Program.mf.GetController().ControllerEO.NumChannelsPerAnalyte;
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            for (int i = 0; i < NumChannels; i++)
            {
                // Logical and board channel numbers can differ, so the hardware is always
                // addressed through MapChannelOnBoard.
                int ch = Program.mf.GetController().ControllerEO.MapChannelOnBoard(_CurrentAnalyteName, i);
                int gain = Program.mf.GetController().ControllerEO.GetReferenceGain(addr, ch);
                FillGain(i, gain);
            }
        }
        /// <summary>
        /// Same walk as FillAllGain, but reads the high-gain offset. That offset is truncated to
        /// int for display; SaveOffset writes it back as a long.
        /// </summary>
        private void FillAllOffset()
        {
            int NumChannels = Program.mf.GetController().ControllerEO.NumChannelsPerAnalyte;
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            for (int i = 0; i < NumChannels; i++)
            {
                int ch = Program.mf.GetController().ControllerEO.MapChannelOnBoard(_CurrentAnalyteName, i);
                int offset = (int)Program.mf.GetController().ControllerEO.GetHighGainOffset(addr, ch); ;
                FillOffset(i, offset);
            }
        }
        /// <summary>
        /// Turns a gain into a combo index. Gains 0, 1 and 2 map to indexes 0 to 2, and each
        /// doubling after that adds one, so 16 gives index 5 and 64 gives index 7. Any other gain
        /// leaves index 0. A missing combo is skipped silently.
        /// </summary>
        private void FillGain(int Channel, int Gain)
        {
            string name = "comboBoxGain" + (Channel + 1).ToString();
            var ctrl = this.Controls.Find(name, true);
            if (ctrl.Count() == 0)
                return;
            int index = 0;
            switch (Gain)
            {
                case 0: index = 0; break;
                case 1: index = 1; break;
                case 2: index = 2; break;
                case 4: index = 3; break;
                case 8: index = 4; break;
                case 16: index = 5; break;
                case 32: index = 6; break;
                case 64: index = 7; break;
            }
            ComboBox combo = (ComboBox)ctrl[0];
            combo.SelectedIndex = index;
        }
        private void FillOffset(int Channel, int Offset)
        {
            string name = "textOffset" + (Channel + 1).ToString();
            var ctrl = this.Controls.Find(name, true);
            if (ctrl.Count() == 0)
                return;
            TextBox tb = (TextBox)ctrl[0];
            tb.Text = Offset.ToString();
        }
        /// <summary>
        /// The reverse of FillGain. The selected index picks the gain, so index 3 writes 4 and
        /// index 7 writes 64. An index of -1 (nothing selected) or any unlisted index writes gain
        /// 0.
        /// </summary>
        private void SaveGain(int Channel)
        {
            Program.mf.PauseMonitoring(true);
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            int ch = Program.mf.GetController().ControllerEO.MapChannelOnBoard(_CurrentAnalyteName, Channel);

            int gain = 0;
            int index;
            string name = "comboBoxGain" + (Channel + 1).ToString();
            var ctrl = this.Controls.Find(name, true);
            if (ctrl.Count() == 0)
                return;
            index = ((ComboBox)ctrl[0]).SelectedIndex;
            switch (index)
            {
                case 0: gain = 0; break;
                case 1: gain = 1; break;
                case 2: gain = 2; break;
                case 3: gain = 4; break;
                case 4: gain = 8; break;
                case 5: gain = 16; break;
                case 6: gain = 32; break;
                case 7: gain = 64; break;
            }
            Program.mf.GetController().ControllerEO.SetReferenceGain(addr, ch, gain, true) ;
            Program.mf.PauseMonitoring(false);
        }
        /// <summary>
        /// The box text is parsed as a long and written as the high-gain offset of the mapped board
        /// channel. This method does not pause monitoring itself; SaveInfo pauses around its loop.
        /// </summary>
        private void SaveOffset(int Channel)
        {
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            int ch = Program.mf.GetController().ControllerEO.MapChannelOnBoard(_CurrentAnalyteName, Channel);
            long offset = 0;
            string name = "textOffset" + (Channel + 1).ToString();
            var ctrl = this.Controls.Find(name, true);
            if (ctrl.Count() == 0)
                return;
            offset = Program.GetLongFromTextBox((TextBox)ctrl[0]);
            Program.mf.GetController().ControllerEO.SetHighGainOffset(addr, ch, offset);
        }

        /// <summary>
        /// Switches the grid between the 4x6 layout (xfe24, xfe24c) and the 8x12 layout (xfe96, xfe96p). It
        /// also switches between column buttons and row buttons for bulk toggles, and shows 4 or 12
        /// channel panels. Its Controls.Find(...)[0] lookups assume the control exists.
        /// </summary>
        private void SetDescriptor(InstrumentDescriptor Descriptor)
        {
            // Compact branch. Each well outside the first 4 rows and 6 columns is hidden. The CO2
            // indicators inside that 4x6 block are shown only for xfe24c.
            if ((Descriptor == InstrumentDescriptor.xfe24) |
                (Descriptor == InstrumentDescriptor.xfe24c))
            {
                if (Descriptor == InstrumentDescriptor.xfe24)
                    CO2Analyte.Visible = false;
                else
                    CO2Analyte.Visible = true;

                // Any CO2 selection falls back to O2, so later board mappings use O2.
                if (CO2Analyte.Checked == true)
                {
                    O2Analyte.Checked = true;
                    CO2Analyte.Checked = false;
                    _CurrentAnalyteName = "O2";
                }
                    

                // Rows
                for (int i = 0; i < 8; i++)
                {
                    // Columns
                    for (int ji = 0; ji < 12; ji++)
                    {

                        // Row index 0..7 becomes letter A..H and column index 0..11 becomes 1..12,
                        // so i=4, ji=6 gives "panelE7". The same naming is used throughout this
                        // control.
                        int ascii = 0x41 + i;
                        int col = ji + 1;
                        string rowName = ((char)ascii).ToString();
                        string colName = col.ToString();
                        if ((ji >= 6) | (i >= 4))
                        {
                            string ctrlName1 = "panel" + rowName + colName;

                            var ctrl = this.Controls.Find(ctrlName1, true);
                            if (ctrl.Count() > 0)
                            {
                                ctrl[0].Visible = false;
                            }
                        }
                        else
                        {
                            var indic = GetLEDRectangleIndicator("CO2", i, ji);
                            if (Descriptor == InstrumentDescriptor.xfe24)
                                indic.Visible = false;
                            else
                                indic.Visible = true;
                        }
                        // In the 4x6 layout the column buttons are enabled and the row buttons
                        // disabled. This matches ChangeColumnLEDStatus, which counts only 4 rows.
                        // The reverse is set in the 8x12 branch below.
                        if (i == 0)
                        {
                            string ctrlName = "buttonLEDCol" + (colName);
                            var ctrl = this.Controls.Find(ctrlName, true);
                            // Unlike the panel lookup above, the column and row button lookups
                            // index [0] without a count check, so a missing button throws
                            // IndexOutOfRangeException.
                            ctrl[0].Enabled = true;
                            if (ji >= 6)
                                ctrl[0].Visible = false;
                           
                        }
                        if (ji == 0)
                        {
                            string ctrlName = "buttonLEDRow" + (rowName);
                            var ctrl = this.Controls.Find(ctrlName, true);
                            ctrl[0].Enabled = false;
                            if (i >= 4)
                                ctrl[0].Visible = false;
                        }
                    }
                }
                // Only channel panels 1 to 4 stay visible in this layout.
                for (int i = 0; i < 12; i++)
                {
                    string ctrlName = "panelCH" + (i + 1).ToString();
                    if (i >= 4)
                        this.Controls.Find(ctrlName, true)[0].Visible = false;
                }
            }
            else if ((Descriptor == InstrumentDescriptor.xfe96) |
                    (Descriptor == InstrumentDescriptor.xfe96p))
            {
                // Full-plate branch. Every panel hidden by the compact branch is shown again, and
                // the CO2 indicators in the 4x6 block are hidden. CO2 indicators outside that
                // block are not touched by either branch.
                CO2Analyte.Visible = false;
                // Rows
                for (int i = 0; i < 8; i++)
                {
                    // Columns
                    for (int ji = 0; ji < 12; ji++)
                    {
                        int ascii = 0x41 + i;
                        int col = ji + 1;
                        string rowName = ((char)ascii).ToString();
                        string colName = col.ToString();
                        if ((ji >= 6) | (i>=4))
                        {
                            string ctrlName1 = "panel" + rowName + colName;

                            var ctrl = this.Controls.Find(ctrlName1, true);
                            if (ctrl.Count() > 0)
                            {
                                ctrl[0].Visible = true;
                            }
                        }
                        else
                        {

                            var indicador1 = GetLEDRectangleIndicator("CO2", i, ji);
                            indicador1.Visible = false;
                        }
                        if (i == 0)
                        {
                            string ctrlName = "buttonLEDCol" + (colName);
                            var ctrl = this.Controls.Find(ctrlName, true);
                            // Here the column buttons are disabled and the row buttons enabled,
                            // which matches ChangeRowLEDStatus, which counts 12 columns.
                            ctrl[0].Enabled = false;
                            if (ji >= 6)
                                ctrl[0].Visible = true;

                        }
                        if (ji == 0)
                        {
                            string ctrlName = "buttonLEDRow" + (rowName);
                            var ctrl = this.Controls.Find(ctrlName, true);
                            ctrl[0].Enabled = true;
                            if (i >= 4)
                                ctrl[0].Visible = true;
                        }
                    }
                }
                for (int i = 0; i < 12; i++)
                {
                    string ctrlName = "panelCH" + (i + 1).ToString();
                    if (i >= 4)
                        this.Controls.Find(ctrlName, true)[0].Visible = true;
                }

            }
            // Any other descriptor leaves the layout as it is but is still stored, so Fill will
            // not call this again for the same descriptor.
            _CurrentDescriptor = Descriptor;
        }
        /// <summary>
        /// The grid size comes from the controller. Each logical well (r, c) is mapped to a board
        /// row and column before its LED value is read. The value is read even when no text control
        /// exists and is then dropped.
        /// </summary>
        private void FillLEDValues()
        {
            // Set LED Values
            int NumRows = Program.mf.GetController().ControllerEO.NumRowsPerAnalyte;
            int NumCols = Program.mf.GetController().ControllerEO.NumColumnsPerAnalyte;
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            for (int r = 0; r < NumRows; r++)
            {
                for (int c = 0; c < NumCols; c++)
                {
                    int ascii = 0x41 + r;
                    int col = c + 1;
                    string rowName = ((char)ascii).ToString();
                    string colName = col.ToString();
                    string ctrlName = "Text" + rowName + colName;
                    var ctrl = this.Controls.Find(ctrlName, true);
                    var etiq = Program.mf.GetController().ControllerEO.MapAnalyteOnBoard(_CurrentAnalyteName, r, c);
                    long LEDValue = Program.mf.GetController().ControllerEO.GetLEDValue(addr, etiq.Row, etiq.Column);
                    if (ctrl.Count() > 0)
                    {
                        ctrl[0].Text = LEDValue.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Repaints the indicators of every available analyte on every well, then refreshes the
        /// checkboxes and value boxes of the current analyte only. The same row and column counts
        /// are used for all analytes.
        /// </summary>
        private void SetAllLEDStatus()
        {
            // Set LED Status
            int NumRows = Program.mf.GetController().ControllerEO.NumRowsPerAnalyte;
            int NumCols = Program.mf.GetController().ControllerEO.NumColumnsPerAnalyte;

            var analytes = Program.mf.GetController().ControllerEO.GetAvailableAnalytes();
            foreach (string analyt in analytes)
            {
                for (int r = 0; r < NumRows; r++)
                {
                    for (int c = 0; c < NumCols; c++)
                    {
                        SetLEDStatus(analyt, r, c);
                    }
                }
            }
            SetAllCurrentLEDStatus();
        }
        /// <summary>
        /// For each well of the current analyte, the checkLED box mirrors the board's LED state.
        /// The matching value box is enabled only while the LED is off. Both lookups index [0], so
        /// every checkbox and text box in the controller's grid must exist.
        /// </summary>
        private void SetAllCurrentLEDStatus()
        {
            int NumRows = Program.mf.GetController().ControllerEO.NumRowsPerAnalyte;
            int NumCols = Program.mf.GetController().ControllerEO.NumColumnsPerAnalyte;
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            for (int r = 0; r < NumRows; r++)
            {
                for (int c = 0; c < NumCols; c++)
                {
                    var pt = Program.mf.GetController().ControllerEO.MapAnalyteOnBoard(_CurrentAnalyteName, r, c);
                    int ascii = 0x41 + r;
                    int col = c + 1;
                    string rowName = ((char)ascii).ToString();
                    string colName = col.ToString();
                    string ctrlName = "checkLED" + rowName + colName;
                    var ctrl = this.Controls.Find(ctrlName, true);
                    bool status = Program.mf.GetController().ControllerEO.GetLEDStatus(addr, pt.Row, pt.Column);
                    ((CheckBox)ctrl[0]).Checked = status;                 
                    string textID = "text" + rowName + colName;
                    var device = this.Controls.Find(textID, true);
                    device[0].Enabled = !status;
                }
            }
        }

        /// <summary>
        /// Single-well version of SetAllCurrentLEDStatus, used after a toggle.
        /// </summary>
        private void SetCurrentLEDStatus(int Row, int Col)
        {
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            int ascii = 0x41 + Row;
            int col = Col + 1;
            string rowName = ((char)ascii).ToString();
            string colName = col.ToString();
            string ctrlName = "checkLED" + rowName + colName;
            var ctrl = this.Controls.Find(ctrlName, true);
            var pt = Program.mf.GetController().ControllerEO.MapAnalyteOnBoard(_CurrentAnalyteName, Row, Col);
            bool status = Program.mf.GetController().ControllerEO.GetLEDStatus(addr, pt.Row, pt.Column);
            ((CheckBox)ctrl[0]).Checked = status;
            string textID = "text" + rowName + colName;
            var device = this.Controls.Find(textID, true);
            device[0].Enabled = !status;
        }

        /// <summary>
        /// Each well has a shapeContainer holding one shape per analyte: index 0 for O2, 1 for pH
        /// and 2 for CO2. For example, Row 1 and Col 2 resolve to shapeContainerB3. An unrecognised
        /// analyte name falls through to index 0. A missing container throws on the [0] lookup.
        /// </summary>
        private RectangleShape GetLEDRectangleIndicator(string AnalyteName, int Row, int Col)
        {
            int ascii = 0x41 + Row;
            int col = Col + 1;
            string rowName = ((char)ascii).ToString();
            string colName = col.ToString();
            string indicatorName = "";
            int indicatorIndex = 0;
            if (String.Compare(AnalyteName, "O2") == 0)
            {
                indicatorName = "LED_1_" + rowName + colName;
                indicatorIndex = 0;
            }
            else if (String.Compare(AnalyteName, "pH") == 0)
            {
                indicatorName = "LED_2_" + rowName + colName;
                indicatorIndex = 1;
            }
            else if (String.Compare(AnalyteName, "CO2") == 0)
            {
                indicatorName = "LED_3_" + rowName + colName;
                indicatorIndex = 2;
            }
            string shapeContainer = "shapeContainer" + rowName + colName;
            ShapeContainer sc = (ShapeContainer)this.Controls.Find(shapeContainer, true)[0];
            var indic = sc.Shapes[indicatorIndex];
            return (RectangleShape)indic;
        }


        /// <summary>
        /// A lit LED is painted red for O2, blue for pH and aqua for CO2; an unlit one is gray. An
        /// unrecognised analyte stays gray even when lit.
        /// </summary>
        private void SetLEDStatus(string AnalyteName, int Row, int Col)
        {
 
            Color cl = Color.Gray;

            if (String.Compare(AnalyteName, "O2") == 0)
                cl = Color.Red;
            else if (String.Compare(AnalyteName, "pH") == 0)
                cl = Color.Blue;
            else if (String.Compare(AnalyteName, "CO2") == 0)
                cl = Color.Aqua;

            RectangleShape rect = GetLEDRectangleIndicator(AnalyteName, Row, Col);
            // LED status
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(AnalyteName);
            var etiq = Program.mf.GetController().ControllerEO.MapAnalyteOnBoard(AnalyteName, Row, Col);
            if (Program.mf.GetController().ControllerEO.GetLEDStatus(addr, etiq.Row, etiq.Column) == true)
            {
                rect.FillColor = cl;
            }
            else
            {
                rect.FillColor = Color.Gray;
            }
        }
        
        /// <summary>
        /// Unlike the fill methods, the grid size here comes from the stored descriptor: 8x12 for
        /// the 96 variants, 4x6 for the 24 variants and 1x8 otherwise. Every box in that range must
        /// exist, because SaveCurrentLEDValue indexes [0].
        /// </summary>
        private void SaveAllCurrentLEDValues()
        {
            int NumRows;
            int NumCols;
            // Set LED Values
            if ((_CurrentDescriptor == InstrumentDescriptor.xfe96) |
                (_CurrentDescriptor == InstrumentDescriptor.xfe96p))
            {
                NumRows = 8;
                NumCols = 12;
            }
            else if ((_CurrentDescriptor == InstrumentDescriptor.xfe24) |
                (_CurrentDescriptor == InstrumentDescriptor.xfe24c))
            {
                NumRows = 4;
                NumCols = 6;
            }
            else
            {
                NumRows = 1;
                NumCols = 8;
            }
            for (int r = 0; r < NumRows; r++)
            {
                for (int c = 0; c < NumCols; c++)
                {
                    SaveCurrentLEDValue(r, c);
                }
            }

        }

        /// <summary>
        /// Parses the well's value box as a long and writes it to the board position mapped for the
        /// current analyte.
        /// </summary>
        private void SaveCurrentLEDValue(int Row, int Col)
        {
            int ascii = 0x41 + Row;
            int col = Col + 1;
            string rowName = ((char)ascii).ToString();
            string colName = col.ToString();
            string ctrlName = "text" + rowName + colName;
            var ctrl = this.Controls.Find(ctrlName, true);
            long LEDValue = Program.GetLongFromTextBox((TextBox)ctrl[0]);
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            var etiq = Program.mf.GetController().ControllerEO.MapAnalyteOnBoard(_CurrentAnalyteName, Row, Col);
            Program.mf.GetController().ControllerEO.SetLEDValue(addr, etiq.Row, etiq.Column, LEDValue);
        }

        /// <summary>
        /// After one well changes, status is re-read and repainted for every well in the same
        /// column (8 rows) on xfe96 and xfe96p. On any other descriptor the same is done for every
        /// well in the same row (6 columns).
        /// </summary>
        private void UpdateLEDStatus(int Row, int Col)
        {
  
            if ((_CurrentDescriptor == InstrumentDescriptor.xfe96) |(_CurrentDescriptor== InstrumentDescriptor.xfe96p))
            {
                for (int r = 0; r < 8; r++)
                {
                    SetCurrentLEDStatus(r, Col);
                    SetLEDStatus(_CurrentAnalyteName, r, Col);
                }
            }
            else
            {
                for (int c = 0; c <6; c++)
                {
                    SetCurrentLEDStatus(Row, c);
                    SetLEDStatus(_CurrentAnalyteName, Row, c);
                }
            }
        }
        /// <summary>
        /// The typed value is written to the board before the on/off state changes. The checkbox
        /// state is then sent, and the indicator, the checkbox and the neighbouring wells are
        /// refreshed from the board.
        /// </summary>
        private void ChangeLEDStatus(int Row, int Col)
        {
            Program.mf.PauseMonitoring(true);
            SaveCurrentLEDValue(Row, Col);
            int ascii = 0x41 + Row;
            int col = Col + 1;
            string rowName = ((char)ascii).ToString();
            string colName = col.ToString();
            string ctrlName = "checkLED" + rowName + colName;
            var ctrl = this.Controls.Find(ctrlName, true);
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            var pt = Program.mf.GetController().ControllerEO.MapAnalyteOnBoard(_CurrentAnalyteName, Row, Col);
            Program.mf.GetController().ControllerEO.SetLEDStatus(addr, pt.Row, pt.Column, ((CheckBox)ctrl[0]).Checked);
            SetLEDStatus(_CurrentAnalyteName, Row, Col);
            SetCurrentLEDStatus(Row, Col);
            UpdateLEDStatus(Row, Col);
            Program.mf.PauseMonitoring(false);

        }

        /// <summary>
        /// Toggles a whole row by majority. The lit LEDs across 12 columns are counted. At most 6
        /// lit turns the row on, so 3 lit turns it on and 7 lit turns it off. All LED values are
        /// saved first, and everything is repainted afterwards.
        /// </summary>
        private void ChangeRowLEDStatus(int Row)
        {
            Program.mf.PauseMonitoring(true);
            SaveAllCurrentLEDValues();
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            bool isActive = false;
            int num = 0;
            for (int col = 0; col < 12; col++)
            {
                var etiq = Program.mf.GetController().ControllerEO.MapAnalyteOnBoard(_CurrentAnalyteName, Row, col);
                if (Program.mf.GetController().ControllerEO.GetLEDStatus(addr, etiq.Row, etiq.Column) == true)
                {
                    num++;
                }
            }
            if (num <= 6) isActive = true;
            Program.mf.GetController().SetAcqLEDStatus(_CurrentAnalyteName, Row, isActive);

            SetAllLEDStatus();
            Program.mf.PauseMonitoring(false);
        }
        /// <summary>
        /// Column counterpart for the 4-row layout. With at most 2 of the 4 LEDs lit the column is
        /// turned on, so 3 lit turns it off. SetAcqLEDStatus receives the column index here and the
        /// row index in ChangeRowLEDStatus.
        /// </summary>
        private void ChangeColumnLEDStatus(int Col)
        {
            Program.mf.PauseMonitoring(true);
            SaveAllCurrentLEDValues();
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            bool isActive = false;
            int num = 0;

            for (int Row = 0; Row < 4; Row++)
            {
                var etiq = Program.mf.GetController().ControllerEO.MapAnalyteOnBoard(_CurrentAnalyteName, Row, Col);
                if (Program.mf.GetController().ControllerEO.GetLEDStatus(addr, etiq.Row, etiq.Column) == true)
                {
                    num++;
                }
            }

            if (num <= 2) isActive = true;
            Program.mf.GetController().SetAcqLEDStatus(_CurrentAnalyteName, Col, isActive);

            SetAllLEDStatus();
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// Writes every buffered sample as one CSV line. Each line holds the seconds since
        /// _StartTime, then a low and a high value for each selected channel, in the same column
        /// order as the header written in buttonReadData_Click. It is called only when reading
        /// stops, so all samples stay in memory until then.
        /// </summary>
        private void SendDataToFile()
        {
            if (_FileWriter != null)
            {
                StringBuilder sb = new StringBuilder();
                int NumChannels = Program.mf.GetController().ControllerEO.NumChannelsPerAnalyte;
                for (int i = 0; i < _ReadData.Count; i++)
                {
                    // A sample taken 1.5 seconds after the start writes "1.5" as its first field.
                    TimeSpan ts = _ReadData[i].Time - _StartTime;
                    sb.Append(ts.TotalSeconds.ToString());
                    for (int ch = 0; ch < NumChannels; ch++)
                    {
                        if (_ChannelSelection[ch] == false)
                            continue;
                        int index = Program.mf.GetController().ControllerEO.MapChannelOnBoard(_CurrentAnalyteName, ch);
                        sb.Append("," + _ReadData[i].Low[ch].ToString()+ "," + _ReadData[i].High[ch].ToString());
                    } 
                    _FileWriter.WriteLine(sb.ToString());
                    sb.Clear();
                }
            }
        }
        /// <summary>
        /// ADC_REFERENCE returns the analyte's low-gain readings and any other type returns the
        /// high-gain readings. Each list is indexed by logical channel.
        /// </summary>
        private List<long> Read(ADCType Type)
        {
            BoardAddress addr = Program.mf.GetController().ControllerEO.MapBoard(_CurrentAnalyteName);
            List<long> res;
            if (Type == ADCType.ADC_REFERENCE)
                res = Program.mf.GetController().ControllerEO.ReadLowGains(_CurrentAnalyteName);
            else
                res = Program.mf.GetController().ControllerEO.ReadHighGains(_CurrentAnalyteName);
            return res;
        }

        #endregion Private Methods

        #region Button Events and Timer's Tick Method
        /// <summary>
        /// Elapsed handler of the System.Timers.Timer. No SynchronizingObject is set, so it runs on
        /// a thread-pool thread rather than the UI thread, and text updates go through
        /// Program.SetText.
        /// </summary>
        private void OnRead(Object source, ElapsedEventArgs e)
        {
            ReadAndDisplay();
        }

        private void ReadAndDisplay()
        {
            ChannelData data = default(ChannelData);
            data.Time = DateTime.Now;
            // ADC_REFERENCE goes with the Low readings (ReadLowGains) and the other type with the
            // High readings (ReadHighGains). Low and High must each have at least
            // NumChannelsPerAnalyte entries, because they are indexed by logical channel below.
            data.Low = Read(ADCType.ADC_REFERENCE);
            data.High = Read(ADCType.ADC_SAMPLE);
            int NumChannels = Program.mf.GetController().ControllerEO.NumChannelsPerAnalyte;
            // During continuous reading the boxes are refreshed only when more than 2 seconds have
            // passed since the last refresh. With a 500 ms interval, that is about every fifth
            // tick (at 2.5 s). A single read always refreshes.
            if ((data.Time - _UpdateTime).TotalSeconds > 2 |
                (checkContinuousRead.Checked == false))
            {
                for (int ch = 0; ch < NumChannels; ch++)
                {
                    if (_ChannelSelection[ch] == true)
                    {
                        int index = Program.mf.GetController().ControllerEO.MapChannelOnBoard(_CurrentAnalyteName, ch);
                        string ctrlLName = "textLowData" + (ch + 1).ToString();
                        Program.SetText((TextBox)this.Controls.Find(ctrlLName, true)[0], data.Low[ch].ToString());
                        string ctrlHName = "textHighData" + (ch + 1).ToString();
                        Program.SetText((TextBox)this.Controls.Find(ctrlHName, true)[0], data.High[ch].ToString());
                    }
                    else
                    {
                        string ctrlLName = "textLowData" + (ch + 1).ToString();
                        Program.SetText((TextBox)this.Controls.Find(ctrlLName, true)[0], "");
                        string ctrlHName = "textHighData" + (ch + 1).ToString();
                        Program.SetText((TextBox)this.Controls.Find(ctrlHName, true)[0], "");
                    }
                }
                _UpdateTime = DateTime.Now;
            }
            // Every sample is buffered while a file is open, including samples whose display was
            // skipped by the throttle.
            if (_FileWriter != null)
                _ReadData.Add(data);
        }
        /// <summary>
        /// Stops and disposes the timer, marks reading as finished so PauseMonitoring does nothing,
        /// flushes the buffered samples and closes the file, then re-enables the tab.
        /// </summary>
        private void buttonStopDataRead_Click(object sender, EventArgs e)
        {
            readTimer.Close();
            readTimer.Dispose();
            buttonStopDataRead.Visible = false;
            buttonReadData.Enabled = true;
            Program.mf.SetMonitoringStatus(true, "Instrument is Busy");
            _Reading = false;
            if (_FileWriter != null)
            {
                SendDataToFile();
                _FileWriter.Close();
                _FileWriter.Dispose();
                _FileWriter = null;
            }
            EnableTab(true);
        }
        private void buttonReadData_Click(object sender, EventArgs e)
        {
            // A file is chosen only for a continuous read with saving checked. The header block is
            // a title line with the analyte, a blank line, the start time, another blank line and
            // then column names for each selected channel. _StartTime, set here, is the zero point
            // for the time column.
            if ((checkSaveDataToFile.Checked == true) &(checkContinuousRead.Checked == true))
            {
                // ============================
                // FILE SELECTION
                // ============================
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*";
                saveFileDialog1.FilterIndex = 1;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string fname = saveFileDialog1.FileName;
                    _FileWriter = new StreamWriter(fname);
                    _ReadData.Clear();
                    StringBuilder sb = new StringBuilder();
                    _StartTime = DateTime.Now;
                    sb.Append("Channel Monitoring," + _CurrentAnalyteName.ToString());
                    _FileWriter.WriteLine(sb.ToString());
                    _FileWriter.WriteLine();
                    sb.Clear();
                    sb.Append("Start Time:," + _StartTime.ToShortTimeString());
                    _FileWriter.WriteLine(sb.ToString());
                    _FileWriter.WriteLine();
                    sb.Clear();
                    int NumChannels = Program.mf.GetController().ControllerEO.NumChannelsPerAnalyte;
                    sb.Append("Time(sec)");
                    for (int ch = 0; ch < NumChannels; ch++)
                    {
                        if (_ChannelSelection[ch] == false)
                            continue;
                        sb.Append(",LOW CH" + (ch+1).ToString() + ",High CH" + (ch + 1).ToString());
                    }
                    _FileWriter.WriteLine(sb.ToString());
                }
            }
            if (checkContinuousRead.Checked == true)
            {
                // If the save dialog was cancelled, _FileWriter is still null and reading does not
                // start.
                if ((checkSaveDataToFile.Checked == true) && (_FileWriter == null))
                    return;
                int interval = (int)Program.GetLongFromTextBox(textReadInterval);
                // Intervals are in milliseconds, and anything under 500 is refused. A file opened
                // above is closed at that point and keeps only its header.
                if (interval < 500)
                {
                    System.Windows.Forms.MessageBox.Show("Minimum interval is 500.", "ERROR", MessageBoxButtons.OK);
                    if (_FileWriter != null)
                    {
                        _FileWriter.Close();
                        _FileWriter.Dispose();
                        _FileWriter = null;
                    }
                    return;
                }
                Program.mf.SetMonitoringStatus(false, "Monitoring Channels");
                // A new timer is created on each start; the stop handler disposes it.
                readTimer = new System.Timers.Timer(interval);
                // Hook up the Elapsed event for the timer. 
                readTimer.Elapsed += OnRead;
                readTimer.Interval = interval;
                readTimer.Enabled = true;
                buttonStopDataRead.Visible = true;
                buttonReadData.Enabled = false;
                // Starting the throttle clock now makes the first displayed update appear after
                // more than 2 seconds.
                _UpdateTime = DateTime.Now;
                _Reading = true;
                EnableTab(false);
            }
            else
            {
                // A single read pauses main monitoring around one read and display, with no timer
                // and no file.
                Program.mf.PauseMonitoring(true);
                ReadAndDisplay();
                Program.mf.PauseMonitoring(false);
            }

        }

        /// <summary>
        /// Row buttons A to H pass row indexes 0 to 7.
        /// </summary>
        private void buttonLEDRowA_Click(object sender, EventArgs e)
        {
            ChangeRowLEDStatus(0);
        }

        private void buttonLEDRowB_Click(object sender, EventArgs e)
        {
            ChangeRowLEDStatus(1);
        }

        private void buttonLEDRowC_Click(object sender, EventArgs e)
        {
            ChangeRowLEDStatus(2);
        }

        private void buttonLEDRowD_Click(object sender, EventArgs e)
        {
            ChangeRowLEDStatus(3);
        }

        private void buttonLEDRowE_Click(object sender, EventArgs e)
        {
            ChangeRowLEDStatus(4);
        }
        private void buttonLEDRowF_Click(object sender, EventArgs e)
        {
            ChangeRowLEDStatus(5);
        }

        private void buttonLEDRowG_Click(object sender, EventArgs e)
        {
            ChangeRowLEDStatus(6);
        }

        private void buttonLEDRowH_Click(object sender, EventArgs e)
        {
            ChangeRowLEDStatus(7);
        }

        /// <summary>
        /// Column buttons 1 to 6 pass column indexes 0 to 5, matching the 4x6 layout in which these
        /// buttons are enabled.
        /// </summary>
        private void buttonLEDCol1_Click(object sender, EventArgs e)
        {
            ChangeColumnLEDStatus(0);
        }

        private void buttonLEDCol2_Click(object sender, EventArgs e)
        {
            ChangeColumnLEDStatus(1);
        }

        private void buttonLEDCol3_Click(object sender, EventArgs e)
        {
            ChangeColumnLEDStatus(2);
        }

        private void buttonLEDCol4_Click(object sender, EventArgs e)
        {
            ChangeColumnLEDStatus(3);
        }

        private void buttonLEDCol5_Click(object sender, EventArgs e)
        {
            ChangeColumnLEDStatus(4);
        }

        private void buttonLEDCol6_Click(object sender, EventArgs e)
        {
            ChangeColumnLEDStatus(5);
        }

        /// <summary>
        /// Turns off every LED of the current analyte, then repaints all indicators and checkboxes
        /// from the board.
        /// </summary>
        private void buttonAllLEDOff_Click(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            Program.mf.GetController().ControllerEO.AllLEDOff(_CurrentAnalyteName, false);
            SetAllLEDStatus();
            Program.mf.PauseMonitoring(false);
        }
        #endregion Button Events and Timer's Tick Method
    }
}
