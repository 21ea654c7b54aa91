/*
 * Shows and edits the dark-offset and LED calibration of an instrument's O2 and pH channels, and
 * runs a calibration through the controller. Fill reads the current calibration values into the
 * two offset boxes and the eight-row LED grid, then colours each small indicator rectangle by its
 * quality; SaveInfo writes manually entered values back into the calibration. The Calibrate button
 * records which analytes and which parts to calibrate, sizes the progress bars and calls the
 * controller's DoCalibration. Controller events arriving on a background thread then switch the
 * phase flags, refresh the grids and advance the bars until success or failure restores the tab.
 * Init must run before a calibration so those events arrive, and Cleanup detaches the same
 * handlers; text boxes, containers and rectangles are found by building their names from analyte,
 * row and column, so the designer names are part of the contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;



namespace TorviNia
{
    public partial class CalibrationTabStressTesterCtrl : UserControl
    {
        /// <summary>
        /// The descriptor last applied by SetDescriptor; Fill compares it with the controller's
        /// descriptor so the layout is changed only when the reported instrument type differs.
        /// </summary>
        InstrumentDescriptor _CurrentDescriptor;
        int _previousOffsetDisplaySelection;
        int _previousLEDDisplaySelection;
        /// <summary>
        /// Phase flags set by OnControllerActionChangeEvent from StartAction descriptions; they
        /// choose which grid and progress bar each progress event updates and how a completion
        /// event is handled. Every Calibrate click clears all three.
        /// </summary>
        bool _DoingOffset;
        bool _DoingLED1;
        bool _DoingLED2;
        /// <summary>
        /// What the current run was asked to do, taken from the Things to Calibrate combo;
        /// _WillDoLED decides whether a successful offset completion ends the run or waits for the
        /// LED phases.
        /// </summary>
        bool _WillDoOffset;
        bool _WillDoLED;
        /// <summary>
        /// Counts progress events with an empty description during a run and is the value of the
        /// overall progress bar; reset to zero on each Calibrate click.
        /// </summary>
        int _CalibPosition;
        /// <summary>
        /// True from a Calibrate click until the run ends, fails or is cancelled at the barcode
        /// question; both controller event handlers ignore everything while it is false.
        /// </summary>
        bool _calibrating;
        /// <summary>
        /// Starts each run at 0, or 1 when a cartridge was already detected; only while it is 0 can
        /// an EndAction event end the run early, and every EndAction increments it.
        /// </summary>
        int _CalibrationStep;
        /// <summary>
        /// Answer to the barcode question, passed as ReadBarcode to StartCalibration; when a
        /// cartridge is detected no question is asked and the value from the previous run is
        /// reused.
        /// </summary>
        bool _ExtractBarodeInfo;

        /// <summary>
        /// Set once Fill has run; SaveInfo does nothing before that, so boxes that were never
        /// loaded are not written into the calibration.
        /// </summary>
        public bool _FillDone;
        public bool _AbortVisible;

        /// <summary>
        /// Analytes handed to DoCalibration, rebuilt on every Calibrate click; its count scales the
        /// progress bar maxima.
        /// </summary>
        List<string> _AnalytesToCalibrate;
        /// <summary>
        /// Snapshots of the two Automatic check boxes taken at Calibrate; StartCalibration passes
        /// their negations to DoCalibration.
        /// </summary>
        bool _DoAutoOffset;
        bool _DoAutoLED;

        public CalibrationTabStressTesterCtrl()
        {
        
            InitializeComponent();

            // Starting at noInstrument makes the first Fill apply whatever descriptor the
            // controller reports, unless it too is noInstrument.
            _CurrentDescriptor = InstrumentDescriptor.noInstrument;
            // Index 0 stands for every available analyte; buttonCalibrate_Click_1 tests the index,
            // not this text. Other entries are passed by their text, so "O2" here and the "pH"
            // added by SetDescriptor must match the controller's analyte names.
            comboCalibrationSelection.Items.Add("All Analytes");
            comboCalibrationSelection.Items.Add("O2");

            _previousOffsetDisplaySelection = -1;
            _previousLEDDisplaySelection = -1;

            comboCalibrationSelection.SelectedIndex = 0;

            _DoingOffset = false;
            _DoingLED1 = false;
            _DoingLED2 = false;

            _FillDone = false;

            // Index 2 is "Offset & LED", so by default a run calibrates both parts.
            comboThingsSelection.SelectedIndex = 2;

            _calibrating = false;

            _CalibrationStep = 0;

            _ExtractBarodeInfo = false;

            _AnalytesToCalibrate = new List<string>();

            _DoAutoOffset = false;
            _DoAutoLED = false;

            _AbortVisible = false;
        }

        public void HideAbort(bool Hide)
        {
            Program.SetVisible(buttonAbort, !Hide);
        }

        /// <summary>
        /// Both handlers are subscribed with ThreadOption.BackgroundThread and so run off the UI
        /// thread; the UI changes they make go through Program's SetValue, SetVisible and
        /// SetEnabled helpers.
        /// </summary>
        public void Init()
        {
            Program.mf.EventAggregator.GetEvent<XFE.Infrastructure.Events.ControllerActionChangeEvent_BG>().Subscribe(OnControllerActionChangeEvent, ThreadOption.BackgroundThread);
            Program.mf.EventAggregator.GetEvent<XFE.Infrastructure.Events.ControllerCalibrationCompletedEvent_BG>().Subscribe(OnControllerCalibrationCompletedEvent, ThreadOption.BackgroundThread);
        }

        /// <summary>
        /// Removes exactly the two handlers Init added; without it the aggregator keeps calling
        /// into this control.
        /// </summary>
        public void Cleanup()
        {
            Program.mf.EventAggregator.GetEvent<XFE.Infrastructure.Events.ControllerActionChangeEvent_BG>().Unsubscribe(OnControllerActionChangeEvent);
            Program.mf.EventAggregator.GetEvent<XFE.Infrastructure.Events.ControllerCalibrationCompletedEvent_BG>().Unsubscribe(OnControllerCalibrationCompletedEvent);
        }

        public void Fill()
        {
            // Monitoring stays paused around the descriptor check and both grid refreshes, and is
            // resumed before the debug-file box is set.
            Program.mf.PauseMonitoring(true);

            // The constructor starts at noInstrument, so SetDescriptor runs only when the controller
            // reports a different descriptor. For noInstrument the combo keeps just All Analytes and O2,
            // and no panels are hidden.
            if (_CurrentDescriptor != Program.mf.GetController().Descriptor)
            {
                SetDescriptor(Program.mf.GetController().Descriptor);
            }

            // Both refresh methods overwrite every box with the controller's current value,
            // discarding any typed but unsaved entry; buttonReset_Click relies on this after
            // clearing the calibration.
            FillOffsetCalibration();
            FillLEDCalibration();

            _FillDone = true;

            Program.mf.PauseMonitoring(false);

            // Mirrors the controller's debug-file setting into the check box;
            // checkDebugFile_CheckedChanged writes the same property the other way.
            checkDebugFile.Checked = Program.mf.GetController().CreateCalibrationDebugFile;
        }

        /// <summary>
        /// Writes manual entries into the controller's calibration; each Save method checks its own
        /// manual-mode condition, so with both Automatic boxes checked this only pauses and resumes
        /// monitoring.
        /// </summary>
        public void SaveInfo()
        {
            if (!_FillDone)
                return;

            Program.mf.PauseMonitoring(true);

            SaveOffsets();
            SaveCalibLED();

            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// Abort is not in this list, so disabling the tab during a run leaves it clickable.
        /// </summary>
        public void EnableTab(bool Enable)
        {
            Program.SetEnabled(buttonCalibParameters, Enable);
            Program.SetEnabled(checkAutoOffset, Enable);
            Program.SetEnabled(checkAutoLED, Enable);
            Program.SetEnabled(comboCalibrationSelection, Enable);
            Program.SetEnabled(buttonSaveCalib, Enable);
            Program.SetEnabled(buttonCalibrate, Enable);
            Program.SetEnabled(buttonLoadCalib, Enable);
            Program.SetEnabled(comboThingsSelection, Enable);
            Program.SetEnabled(buttonReset, Enable);
            Program.SetEnabled(checkUseNewCalibration, Enable);
            Program.SetEnabled(PreCalibrationSettings, Enable);
            Program.SetEnabled(checkDoPreCalib, Enable);
            Program.SetEnabled(checkDebugFile, Enable);

        }

        /// <summary>
        /// One channel per analyte. The radio button chooses between the stored "Offset" and the
        /// measured "DarkEmission" value, cast to int; "O2" fills textOffsetO2 and every other
        /// analyte name fills textOffsetpH. After each value the matching indicator is recoloured.
        /// </summary>
        private void FillOffsetCalibration()
        {
            int NumChannelPerAnalyte = 1;

            foreach (String analyteName in Program.mf.GetController().ControllerEO.GetAvailableAnalytes())
            {
                for (int chanPerAnalyte = 0; chanPerAnalyte < NumChannelPerAnalyte; chanPerAnalyte++)
                {
                    // Get the current measured values and plot them
                    int valuesToPlot;
                    if (radioOffsetDisplayOffset.Checked)
                        valuesToPlot = (int)Program.mf.GetController().GetCurrentCalibrationValue(analyteName, "Offset", chanPerAnalyte);
                    else
                        valuesToPlot = (int)Program.mf.GetController().GetCurrentCalibrationValue(analyteName, "DarkEmission", chanPerAnalyte);

                    String textBoxName = "";
                    if (String.Equals("O2", analyteName))
                        textBoxName = "textOffsetO2";
                    else
                        textBoxName = "textOffsetpH";

                    // Find searches recursively because the boxes sit inside panels inside the
                    // group box; a name with no match is skipped rather than failing.
                    Control[] controls = this.Controls.Find(textBoxName, true);
                    if (controls.Count() > 0)
                    {
                        Program.SetText((TextBox)controls[0],
                                        valuesToPlot.ToString());
                    }

                    // Change the color of the rectangle if needed
                    SetOffsetCalibrationStatus(analyteName, chanPerAnalyte);
                }
            }
        }

        /// <summary>
        /// Eight rows and one column per analyte. The box name is "text" plus a row letter and a
        /// column digit: adding the row to 65 gives 'A'..'H', the column is 1 for O2 and 2 for pH.
        /// Example: pH at row 3 gives 'D' and 2, so textD2.
        /// </summary>
        private void FillLEDCalibration()
        {
            int maxRow = 8;
            int maxCol = 1;

            foreach (String analyteName in Program.mf.GetController().ControllerEO.GetAvailableAnalytes())
            {
                for (int row = 0; row < maxRow; row++)
                {
                    for (int col = 0; col < maxCol; col++)
                    {
                        // With maxCol 1, wellIndex equals row, so the wells read are 0..7.
                        int wellIndex = row * maxCol + col;

                        // Get the current measured values and plot them
                        int valuesToPlot;
                        if (radioLEDDisplayLED.Checked)
                            valuesToPlot = (int)Program.mf.GetController().GetCurrentCalibrationValue(analyteName, "LEDValue", wellIndex);
                        else
                            valuesToPlot = (int)Program.mf.GetController().GetCurrentCalibrationValue(analyteName, "Emission", wellIndex);

                        int rowTextbox = 65 + row;
                        int colTextbox = col + 1;
                        if (string.Equals("pH", analyteName))
                            colTextbox++;

                        string r = (Convert.ToChar(rowTextbox)).ToString();
                        string c = colTextbox.ToString();
                        String textBoxName = "text" + r + c;

                        Control[] controls = this.Controls.Find(textBoxName, true);
                        if (controls.Count() > 0)
                        {
                            Program.SetText((TextBox)controls[0],
                                            valuesToPlot.ToString());
                        }

                        // Change the color of the rectangle if needed
                        SetLEDCalibrationStatus(analyteName, row, col);
                    }
                }
            }

        }

        /// <summary>
        /// xfe8Back hides the pH offset panel, both pH labels and the whole pH LED column; any
        /// other descriptor adds "pH" to the analyte combo so it can be chosen.
        /// </summary>
        private void SetDescriptor(InstrumentDescriptor Descriptor)
        {
            if (Descriptor == InstrumentDescriptor.xfe8Back)
            {
                Program.SetVisible(label3, false);
                Program.SetVisible(label4, false);
                Program.SetVisible(panel8, false);
                Program.SetVisible(panelA2, false);
                Program.SetVisible(panelB2, false);
                Program.SetVisible(panelC2, false);
                Program.SetVisible(panelD2, false);
                Program.SetVisible(panelE2, false);
                Program.SetVisible(panelF2, false);
                Program.SetVisible(panelG2, false);
                Program.SetVisible(panelH2, false);
            }
            else
            {
                comboCalibrationSelection.Items.Add("pH");
            }

            // Stored so that Fill calls this again only when the controller reports a different
            // descriptor.
            _CurrentDescriptor = Descriptor;
        }

        /// <summary>
        /// O2 uses shapeContainer_1_ and pH shapeContainer_2_, followed by the row letter and
        /// column digit; Row 2, Col 0 for pH gives shapeContainer_2_C1. Each container holds one
        /// rectangle, so index 0. Only O2 and pH produce a name; any other analyte leaves it empty,
        /// the search returns no element and indexing [0] throws.
        /// </summary>
        private Microsoft.VisualBasic.PowerPacks.RectangleShape GetLEDRectangleIndicator(string AnalyteName, int Row, int Col)
        {
            int row = 65 + Row;
            int col = Col + 1;
            string r = (Convert.ToChar(row)).ToString();
            string c = col.ToString();

            string containerName = "";
            int id = 0;

            if (string.Compare(AnalyteName, "O2") == 0)
            {
                containerName = "shapeContainer_1_" + r + c;
                id = 0;
            }
            else if (string.Compare(AnalyteName, "pH") == 0)
            {
                containerName = "shapeContainer_2_" + r + c;
                id = 0;
            }

            Microsoft.VisualBasic.PowerPacks.ShapeContainer container = (Microsoft.VisualBasic.PowerPacks.ShapeContainer)(this.Controls.Find(containerName, true)[0]);
            Microsoft.VisualBasic.PowerPacks.RectangleShape shape = (Microsoft.VisualBasic.PowerPacks.RectangleShape)(container.Shapes[id]);

            return shape;
        }

        /// <summary>
        /// Offset indicators have one fixed container per analyte, shapeContainerChO2 or
        /// shapeContainerChpH, each with its rectangle at index 0.
        /// </summary>
        private Microsoft.VisualBasic.PowerPacks.RectangleShape GetOffsetRectangleIndicator(string AnalyteName, int Channel)
        {
            string containerName = "";
            string r = (Channel + 1).ToString();
            int id = 0;

            if (string.Compare(AnalyteName, "O2") == 0)
            {
                id = 0;
                containerName = "shapeContainerChO2";
                r = r + "_1";
            }
            else if (string.Compare(AnalyteName, "pH") == 0)
            {
                id = 0;
                containerName = "shapeContainerChpH";
                r = r + "_2";
            }


            Microsoft.VisualBasic.PowerPacks.ShapeContainer container = (Microsoft.VisualBasic.PowerPacks.ShapeContainer)(this.Controls.Find(containerName, true)[0]);
            Microsoft.VisualBasic.PowerPacks.RectangleShape shape = (Microsoft.VisualBasic.PowerPacks.RectangleShape)(container.Shapes[id]);

            return shape;
        }

        /// <summary>
        /// Returns the same container the rectangle lives in, because Program.SetFillColor takes
        /// both the container and the shape.
        /// </summary>
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer GetOffsetShapeContainer(string AnalyteName, int Channel)
        {
            string containerName = "";

            if (string.Compare(AnalyteName, "O2") == 0)
            {
                containerName = "shapeContainerChO2";
            }
            else if (string.Compare(AnalyteName, "pH") == 0)
            {
                containerName = "shapeContainerChpH";
            }

            Microsoft.VisualBasic.PowerPacks.ShapeContainer container = (Microsoft.VisualBasic.PowerPacks.ShapeContainer)(this.Controls.Find(containerName, true)[0]);

            return container;
        }

        /// <summary>
        /// Uses the same naming rule as GetLEDRectangleIndicator, so the two always return a
        /// matching container and shape.
        /// </summary>
        private Microsoft.VisualBasic.PowerPacks.ShapeContainer GetLEDShapeContainer(string AnalyteName, int Row, int Col)
        {
            string containerName = "";
            int row = 65 + Row;
            int col = Col + 1;
            string r = (Convert.ToChar(row)).ToString();
            string c = col.ToString();

            if (string.Compare(AnalyteName, "O2") == 0)
            {
                containerName = "shapeContainer_1_" + r + c;
            }
            else if (string.Compare(AnalyteName, "pH") == 0)
            {
                containerName = "shapeContainer_2_" + r + c;
            }

            Microsoft.VisualBasic.PowerPacks.ShapeContainer container = (Microsoft.VisualBasic.PowerPacks.ShapeContainer)(this.Controls.Find(containerName, true)[0]);

            return container;
        }

        /// <summary>
        /// ValidOffsetCalibration true gives LimeGreen and false gives Red; the initial Gray is
        /// always replaced.
        /// </summary>
        private void SetOffsetCalibrationStatus(string AnalyteName, int Channel)
        {
            System.Drawing.Color shapeColor = System.Drawing.Color.Gray;

            if ((bool)Program.mf.GetController().GetCurrentCalibrationValue(AnalyteName, "ValidOffsetCalibration", Channel))
            {
                shapeColor = System.Drawing.Color.LimeGreen;
            }
            else
            {
                shapeColor = System.Drawing.Color.Red;
            }

            Microsoft.VisualBasic.PowerPacks.RectangleShape shape = GetOffsetRectangleIndicator(AnalyteName, Channel);
            Program.SetFillColor(GetOffsetShapeContainer(AnalyteName, Channel),
                                 shape,
                                 shapeColor);
        }

        /// <summary>
        /// LEDCalibrationQuality Good gives LimeGreen, Bad gives Red, and any other value gives
        /// Yellow.
        /// </summary>
        private void SetLEDCalibrationStatus(string AnalyteName, int Row, int Col)
        {
            System.Drawing.Color shapeColor = System.Drawing.Color.Gray;
            int maxCol = 1;
            int wellIndex = Row * maxCol + Col;

            CalibrationQuality quality = (CalibrationQuality)Program.mf.GetController().GetCurrentCalibrationValue(AnalyteName, "LEDCalibrationQuality", wellIndex);

            if (quality == CalibrationQuality.Good)
            {
                shapeColor = System.Drawing.Color.LimeGreen;
            }
            else if (quality == CalibrationQuality.Bad)
            {
                shapeColor = System.Drawing.Color.Red;
            }
            else
            {
                shapeColor = System.Drawing.Color.Yellow;
            }

            Microsoft.VisualBasic.PowerPacks.RectangleShape shape = GetLEDRectangleIndicator(AnalyteName, Row, Col);
            Program.SetFillColor(GetLEDShapeContainer(AnalyteName, Row, Col),
                                 shape,
                                 shapeColor);
        }


        /// <summary>
        /// Whatever is passed in, the boxes are forced read-only when emissions are shown or
        /// Automatic is checked, so they are editable only for manual offsets in Display Offsets
        /// mode. Both offset boxes always get the same state.
        /// </summary>
        private void SetOffsetReadOnly(bool ReadOnly)
        {
            if (false == radioOffsetDisplayOffset.Checked || true == checkAutoOffset.Checked)
                ReadOnly = true;

            String textBoxName = "textOffsetO2";
            Control[] controls = this.Controls.Find(textBoxName, true);
            if (controls.Count() > 0)
            {
                ((TextBox)controls[0]).ReadOnly = ReadOnly;
            }

            textBoxName = "textOffsetpH";
            controls = this.Controls.Find(textBoxName, true);
            if (controls.Count() > 0)
            {
                ((TextBox)controls[0]).ReadOnly = ReadOnly;
            }
        }

        /// <summary>
        /// Same rule for the LED grid: editable only with Automatic off and LED values shown. Only
        /// analytes the controller reports are visited, so boxes of any other analyte keep their
        /// current state.
        /// </summary>
        private void SetLEDReadOnly(bool ReadOnly)
        {
            if (false == radioLEDDisplayLED.Checked || true == checkAutoLED.Checked)
                ReadOnly = true;

            int maxRow = 8;
            int maxCol = 1;

            foreach (String analyteName in Program.mf.GetController().ControllerEO.GetAvailableAnalytes())
            {
                for (int row = 0; row < maxRow; row++)
                {
                    for (int col = 0; col < maxCol; col++)
                    {
                        int rowTextbox = 65 + row;
                        int colTextbox = col + 1;
                        if (string.Equals("pH", analyteName))
                            colTextbox++;

                        string r = (Convert.ToChar(rowTextbox)).ToString();
                        string c = colTextbox.ToString();
                        string textBoxName = "text" + r + c;

                        Control[] controls = this.Controls.Find(textBoxName, true);
                        if (controls.Count() > 0)
                        {
                            ((TextBox)controls[0]).ReadOnly = ReadOnly;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only in manual mode with LED values shown, because otherwise the boxes hold
        /// emissions. Each box is read with GetLongFromTextBox and written, cast to int, into the
        /// calibration at that analyte, row and column.
        /// </summary>
        private void SaveCalibLED()
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                int maxRow = 8;
                int maxCol = 1;

                foreach (String analyteName in Program.mf.GetController().ControllerEO.GetAvailableAnalytes())
                {
                    for (int row = 0; row < maxRow; row++)
                    {
                        for (int col = 0; col < maxCol; col++)
                        {
                            int rowtextBox = 65 + row;
                            int coltextBox = col + 1;
                            if (string.Equals("pH", analyteName))
                                coltextBox++;

                            string r = (Convert.ToChar(rowtextBox)).ToString();
                            string c = coltextBox.ToString();
                            string textBoxName = "text" + r + c;

                            Control[] controls = this.Controls.Find(textBoxName, true);
                            if (controls.Count() > 0)
                            {
                                long valueToSet;
                                valueToSet = Program.GetLongFromTextBox((TextBox)controls[0]);

                                Program.mf.GetController().SetLedValueInCalibration(analyteName,
                                                                                    row,
                                                                                    col,
                                                                                    (int)valueToSet);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same manual-mode condition for offsets. Here "pH" maps to textOffsetpH and any other
        /// name to textOffsetO2, the reverse test of FillOffsetCalibration but the same result for
        /// O2 and pH.
        /// </summary>
        private void SaveOffsets()
        {
            if (!(checkAutoOffset.Checked) && radioOffsetDisplayOffset.Checked)
            {
                int NumChannelPerAnalyte = 1;

                foreach (String analyteName in Program.mf.GetController().ControllerEO.GetAvailableAnalytes())
                {
                    for (int chanPerAnalyte = 0; chanPerAnalyte < NumChannelPerAnalyte; chanPerAnalyte++)
                    {
                        String textBoxName = "";

                        if (String.Equals("pH", analyteName))
                            textBoxName = "textOffsetpH";
                        else
                            textBoxName = "textOffsetO2";

                        Control[] controls = this.Controls.Find(textBoxName, true);
                        if (controls.Count() > 0)
                        {
                            long valueToSet;
                            valueToSet = Program.GetLongFromTextBox((TextBox)controls[0]);

                            Program.mf.GetController().SetOffsetInCalibration(analyteName,
                                                                              chanPerAnalyte,
                                                                              (int)valueToSet);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// StartAction picks the phase, EndAction counts steps and may end the run, and
        /// ProgressAction advances the bars; nothing happens unless a run is active.
        /// </summary>
        private void OnControllerActionChangeEvent(XFE.Infrastructure.Events.ControllerActionData e)
        {
            if (!_calibrating)
                return;

            if (e.ActionType == XFE.Infrastructure.Instrument.Controller.ControllerActionStatusType.StartAction)
            {
                // Descriptions are compared ordinally and must match the controller's strings
                // exactly; the offset phase refreshes the offset boxes at once.
                if (String.Equals(e.Description, "Calib. D. Offset"))
                {
                    _DoingOffset = true;
                    FillOffsetCalibration();
                }
                else if (String.Equals(e.Description, "Calib. LED"))
                {
                    // "Calib. LED" starts the first LED phase and "Calib. Meas." the second; each
                    // clears the flags of the phases before it.
                    _DoingOffset = false;
                    _DoingLED1 = true;
                }
                else if (String.Equals(e.Description, "Calib. Meas."))
                {
                    _DoingOffset = false;
                    _DoingLED1 = false;
                    _DoingLED2 = true;
                }
            }

            else if (e.ActionType == XFE.Infrastructure.Instrument.Controller.ControllerActionStatusType.EndAction)
            {
                // Step 0 means no cartridge was detected at Calibrate. On that first EndAction,
                // e.Data of 0 ends the run and restores the tab; any other value restarts
                // monitoring and the run continues.
                if (_CalibrationStep == 0)
                {
                    if (e.Data == 0)
                    {
                        EnableTab(true);
                        _calibrating = false;
                        Program.SetVisible(buttonAbort, false);
                        Program.SetVisible(buttonCalibrate, true);

                        // Restart the monitoring
                        Program.mf.SetMonitoringStatus(true, "Instrument is Busy");

                        return;
                    }
                    else
                    {
                        Program.mf.SetMonitoringStatus(true, "Instrument is Busy");
                    }            
                }
                // Incremented for every EndAction, so later ones skip the check above.
                _CalibrationStep++;
            }

            else if (e.ActionType == XFE.Infrastructure.Instrument.Controller.ControllerActionStatusType.ProgressAction)
            {
                // Only progress events with an empty description count toward the bars.
                if (e.Description.Length != 0)
                    return;

                // The overall bar moves by one per counted event in any phase, while each phase
                // bar takes e.Data directly. Example: both parts with two analytes gives an
                // overall maximum of 2 + 16 + 20 = 38.
                _CalibPosition++;

                if (_DoingOffset)
                {
                    FillOffsetCalibration();
                    Program.SetValue(progressOffsetCalibration, (int)(e.Data));
                }

                if (_DoingLED1)
                {
                    FillLEDCalibration();
                    Program.SetValue(progressLEDCalibration1, (int)(e.Data));
                }

                if (_DoingLED2)
                {
                    FillLEDCalibration();
                    Program.SetValue(progressLEDCalibration2, (int)(e.Data));
                }

                Program.SetValue(progressCalibration, _CalibPosition);
            }
        }

        /// <summary>
        /// Refreshes the grid of the phase that just finished, then decides whether the run is
        /// over.
        /// </summary>
        private void OnControllerCalibrationCompletedEvent(XFE.Infrastructure.Events.CalibrationCompletedEventData e)
        {
            try
            {
                if (_calibrating)
                {
                    if (_DoingOffset)
                        FillOffsetCalibration();

                    if (_DoingLED1 || _DoingLED2)
                        FillLEDCalibration();

                    // A failure in any phase, or completion during the second LED phase, ends the
                    // run: all four bars reset, the tab is re-enabled, Calibrate replaces Abort
                    // and monitoring restarts.
                    if (!e.Success || _DoingLED2)
                    {
                        Program.SetValue(progressOffsetCalibration, 0);
                        Program.SetValue(progressCalibration, 0);
                        Program.SetValue(progressLEDCalibration1, 0);
                        Program.SetValue(progressLEDCalibration2, 0);

                        EnableTab(true);
                        Program.SetVisible(buttonAbort, false);
                        Program.SetVisible(buttonCalibrate, true);

                        _calibrating = false;

                        // Restart the monitoring
                        Program.mf.SetMonitoringStatus(true, "Instrument is Busy");
                    }
                    else if (_DoingOffset && !_WillDoLED)
                    {
                        // An offset-only run ends after a successful offset completion. In every
                        // other success case, offset done with LED still to come or the first LED
                        // phase done, the run stays active for the next phase.
                        Program.SetValue(progressOffsetCalibration, 0);
                        Program.SetValue(progressCalibration, 0);

                        EnableTab(true);
                        Program.SetVisible(buttonAbort, false);
                        Program.SetVisible(buttonCalibrate, true);

                        _calibrating = false;

                        Program.mf.SetMonitoringStatus(true, "Instrument is Busy");
                    }
                }
            }
            catch (Exception)
            {
                // Any exception shows a message box and is then rethrown to the caller.
                MessageBox.Show("ERROR IN A");
                throw;
            }
        }


        /// <summary>
        /// Order: save manual entries, lock the tab and show Abort, build the analyte list, size
        /// the bars, snapshot options, handle the cartridge question, then start.
        /// </summary>
        private void buttonCalibrate_Click_1(object sender, EventArgs e)
        {
            SaveInfo();

            _CalibrationStep = 0;

            EnableTab(false);

            _calibrating = true;
            Program.SetVisible(buttonCalibrate, false);
            Program.SetVisible(buttonAbort, true);

            _AnalytesToCalibrate.Clear();
            // Example: index 0 with O2 and pH available gives both; index 1 gives just "O2".
            if (comboCalibrationSelection.SelectedIndex == 0)
            {
                foreach (String analyteName in Program.mf.GetController().ControllerEO.GetAvailableAnalytes())
                {
                    _AnalytesToCalibrate.Add(analyteName);
                }
            }
            else
            {
                _AnalytesToCalibrate.Add(comboCalibrationSelection.Items[comboCalibrationSelection.SelectedIndex].ToString());
            }

            int NumChannelPerAnalyte = 1;
            int NumWellPerAnalyte = 8;

            // Per analyte: 8 wells for the first LED phase, 10 steps for the second, 1 offset
            // channel. Two analytes give maxima of 16, 20 and 2.
            progressLEDCalibration1.Maximum = _AnalytesToCalibrate.Count() * NumWellPerAnalyte;
            progressLEDCalibration2.Maximum = _AnalytesToCalibrate.Count() * 10;
            progressOffsetCalibration.Maximum = _AnalytesToCalibrate.Count() * NumChannelPerAnalyte;

            _DoingOffset = false;
            _DoingLED1 = false;
            _DoingLED2 = false;

            _CalibPosition = 0;

            _WillDoOffset = false;
            _WillDoLED = false;

            // Index 0 is Offset, 1 is LED, and any other index means both.
            if (comboThingsSelection.SelectedIndex == 0)
            {
                _WillDoOffset = true;
            }
            else if (comboThingsSelection.SelectedIndex == 1)
            {
                _WillDoLED = true;
            }
            else
            {
                _WillDoOffset = true;
                _WillDoLED = true;
            }

            // The overall maximum is the sum of the phase bars that will run; both parts with one
            // analyte gives 8 + 10 + 1 = 19.
            if (_WillDoOffset && _WillDoLED)
            {
                progressCalibration.Maximum = progressLEDCalibration1.Maximum + progressLEDCalibration2.Maximum + progressOffsetCalibration.Maximum;
            }
            else if (_WillDoOffset)
            {
                progressCalibration.Maximum = progressOffsetCalibration.Maximum;
            }
            else if (_WillDoLED)
            {
                progressCalibration.Maximum = progressLEDCalibration1.Maximum + progressLEDCalibration2.Maximum;
            }

            _DoAutoLED = checkAutoLED.Checked;
            _DoAutoOffset = checkAutoOffset.Checked;

            bool LoadCartridge = false;
            // Without a cartridge, LoadCartridge is set and the user is asked about the barcode.
            // Cancel undoes the UI changes made above, including _calibrating, and returns without
            // calibrating.
            if (!Program.mf.GetController().CartridgeDetected)
            {
                LoadCartridge = true;
                DialogResult result = MessageBox.Show("Do you want to extract the calibration info from the cartridge barcode?", "Question", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes)
                {
                    _ExtractBarodeInfo = true;
                }
                else if (result == DialogResult.No)
                {
                    _ExtractBarodeInfo = false;
                }
                else
                {
                    EnableTab(true);
                    _calibrating = false;
                    Program.SetVisible(buttonCalibrate, true);
                    Program.SetVisible(buttonAbort, false);
                    return;
                }
            }
            else
            {
                // A cartridge is already present, so the step starts at 1 and the early-end check
                // in the EndAction branch is skipped.
                _CalibrationStep++;
            }
     

            StartCalibration(LoadCartridge, _ExtractBarodeInfo, checkDoPreCalib.Checked);
        }

        /// <summary>
        /// Saves the current assay; the dialog offers .asyr at filter index 1 and .xlsx at index 2.
        /// </summary>
        private void buttonSaveCalib_Click_1(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "Assay resut files (*.asyr)|*.asyr|Excel files (*.xlsx)|*.xlsx";
            saveFileDialog1.FilterIndex = 1;

            bool CalibrationEmpty = true;

            // Only index 0 is checked per analyte; if none reports CalibrationDone, the method
            // returns without showing the dialog.
            foreach (String analyteName in Program.mf.GetController().ControllerEO.GetAvailableAnalytes())
            {
                if ((bool)Program.mf.GetController().GetCurrentCalibrationValue(analyteName, "CalibrationDone", 0))
                {
                    CalibrationEmpty = false;
                }
            }

            if (CalibrationEmpty)
                return;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                String filename = saveFileDialog1.FileName;
                // Index 2 exports through ExportService with the background-correction setting;
                // any other index saves the native file through FileManager.
                if (saveFileDialog1.FilterIndex == 2)
                {
                    Program.mf.ExportService.ExportAssay(Program.mf.myCurrentAssay,
                                                         filename,
                                                         Program.mf.doBackgroundCorrection);
                }
                else
                {
                    Program.mf.FileManager.Save(Program.mf.myCurrentAssay, filename);
                }
            }
        }

        private void buttonLoadCalib_Click_1(object sender, EventArgs e)
        {
            MessageBox.Show("Not implemented yet", "MESSAGE", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Only asks the controller to abort; the tab is restored by the event handlers, not here.
        /// </summary>
        private void buttonAbort_Click_1(object sender, EventArgs e)
        {
            Program.mf.GetController().AbortAction();
        }

        private void buttonCalibParameters_Click(object sender, EventArgs e)
        {
            // Opens the dialog modally; this control reads nothing back from it.
            CalibrationSettings newForm = new CalibrationSettings();
            newForm.ShowDialog();
        }

        private void buttonPreCalibrate_Click(object sender, EventArgs e)
        {
            // Opens the dialog modally with the configuration service.
            EquiliibrationSettings newForm = new EquiliibrationSettings(Program.mf.ConfigurationService);
            newForm.ShowDialog();
        }

        private void StartCalibration(bool LoadCartridge, bool ReadBarcode, bool DoPreCalibration)
        {
            // Monitoring is stopped with the status "Calibrating" and stays off until an event
            // handler restarts it at the end of the run.
            Program.mf.SetMonitoringStatus(false, "Calibrating");

            // Resets the wait handle, then waits up to 3000 ms for it to be signalled; after the
            // timeout the calibration starts anyway.
            Program.mf._waitHandle.Reset();
            Program.mf._waitHandle.WaitOne(3000);

            // The current assay is cleared before the controller starts filling it with
            // calibration data.
            AssayHelper.ClearAssay(Program.mf.myCurrentAssay, false, true);

            // At the calibration, specify if we want to do the offset calibration or the LED calibration
            Program.mf.GetController().DoCalibration(_AnalytesToCalibrate,
                                                     _WillDoOffset,
                                                     _WillDoLED,
                                                     LoadCartridge,
                                                     ReadBarcode,
                                                     !_DoAutoOffset,
                                                     !_DoAutoLED,
                                                     true,
                                                     true,
                                                     checkUseNewCalibration.Checked,
                                                     DoPreCalibration);
        }

        /// <summary>
        /// Maps the analyte to its board and to channel 0, writes the offset to the hardware, then
        /// records the same value, cast to int, in the calibration; monitoring is paused around
        /// both writes.
        /// </summary>
        void SetChannelOffset(string Analyte, long Value)
        {
            BoardAddress board = Program.mf.GetController().ControllerEO.MapBoard(Analyte);
            int channel = Program.mf.GetController().ControllerEO.MapChannelOnBoard(Analyte, 0);
            Program.mf.PauseMonitoring(true);
            Program.mf.GetController().ControllerEO.SetHighGainOffset(board, channel, (long)Value);
            Program.mf.GetController().SetOffsetInCalibration(Analyte, 0, (int)Value);
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// Maps the analyte's well to board row and column, writes the LED value, then records it
        /// in the calibration at that row with column 0; monitoring is paused around both writes.
        /// </summary>
        void SetManualLEDVAlue(string Analyte, int Row, int Column, long Value)
        {
            BoardAddress board = Program.mf.GetController().ControllerEO.MapBoard(Analyte);
            IXfePoint2D p = Program.mf.GetController().ControllerEO.MapAnalyteOnBoard(Analyte, Row, Column);
            Program.mf.PauseMonitoring(true);
            Program.mf.GetController().ControllerEO.SetLEDValue(board, p.Row, p.Column, Value);
            Program.mf.GetController().SetLedValueInCalibration(Analyte, Row, 0, (int)Value);
            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// Checked makes the boxes read-only; unchecked still leaves them read-only unless Display
        /// Offsets is selected.
        /// </summary>
        private void checkAutoOffset_CheckedChanged(object sender, EventArgs e)
        {
            bool ReadOnly = false;
            if (checkAutoOffset.Checked)
                ReadOnly = true;

            SetOffsetReadOnly(ReadOnly);
        }

        private void checkAutoLED_CheckedChanged(object sender, EventArgs e)
        {
            bool ReadOnly = false;
            if (checkAutoLED.Checked)
                ReadOnly = true;

            SetLEDReadOnly(ReadOnly);
        }

        /// <summary>
        /// SaveOffsets runs before the refresh replaces the boxes with dark-emission readings;
        /// SaveOffsets writes only in manual mode with Display Offsets checked.
        /// </summary>
        private void radioOffsetDisplayEmission_Click_1(object sender, EventArgs e)
        {
            SaveOffsets();
            SetOffsetReadOnly(checkAutoOffset.Checked);
            FillOffsetCalibration();
        }

        /// <summary>
        /// Recomputes read-only state, then reloads the stored offsets into the boxes.
        /// </summary>
        private void radioOffsetDisplayOffset_Click_1(object sender, EventArgs e)
        {
            SetOffsetReadOnly(checkAutoOffset.Checked);
            FillOffsetCalibration();
        }

        /// <summary>
        /// Reloads LED values into the grid; the read-only state of the boxes is not changed here.
        /// </summary>
        private void radioLEDDisplayLED_Click_1(object sender, EventArgs e)
        {
            FillLEDCalibration();
        }

        /// <summary>
        /// SaveCalibLED runs before the grid is refilled with emissions, and it writes only in
        /// manual mode with Display LED Values checked.
        /// </summary>
        private void radioLEDDisplayEmission_Click_1(object sender, EventArgs e)
        {
            SaveCalibLED();
            FillLEDCalibration();
        }

        /// <summary>
        /// Validates the box on every text change.
        /// </summary>
        private void textOffsetO2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetO2, false);
        }

        /// <summary>
        /// In manual offset mode, leaving the box sends its value straight to the hardware and the
        /// calibration.
        /// </summary>
        private void textOffsetO2_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoOffset.Checked) && radioOffsetDisplayOffset.Checked)
            {
                SetChannelOffset("O2", Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textOffsetpH_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetpH, false);
        }

        private void textOffsetpH_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoOffset.Checked) && radioOffsetDisplayOffset.Checked)
            {
                SetChannelOffset("pH", Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        /// <summary>
        /// Each of the sixteen LED boxes validates only itself on every text change.
        /// </summary>
        private void textA1_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA1, false);

        }

        private void textA2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA2, false);
        }

        private void textB1_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB1, false);
        }

        private void textB2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textB2, false);
        }

        private void textC1_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC1, false);
        }

        private void textC2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textC2, false);
        }

        private void textD1_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD1, false);
        }

        private void textD2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textD2, false);
        }

        private void textE1_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE1, false);
        }

        private void textE2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textE2, false);
        }

        private void textF1_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF1, false);
        }

        private void textF2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textF2, false);
        }

        private void textG1_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textG1, false);
        }

        private void textG2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textG2, false);
        }

        private void textH1_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH1, false);
        }

        private void textH2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textH2, false);
        }

        /// <summary>
        /// Each Leave handler has a fixed target: column 1 boxes are O2, column 2 boxes pH, letters
        /// A..H are rows 0..7 and the column is always 0. Example: textC2 sends ("pH", 2, 0).
        /// </summary>
        private void textA1_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("O2", 0, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textA2_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("pH", 0, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textB1_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("O2", 1, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textB2_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("pH", 1, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textC1_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("O2", 2, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textC2_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("pH", 2, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textD1_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("O2", 3, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textD2_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("pH", 3, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textE1_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("O2", 4, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textE2_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("pH", 4, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textF1_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("O2", 5, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textF2_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("pH", 5, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textG1_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("O2", 6, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textG2_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("pH", 6, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textH1_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("O2", 7, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }

        private void textH2_Leave(object sender, EventArgs e)
        {
            if (!(checkAutoLED.Checked) && radioLEDDisplayLED.Checked)
            {
                SetManualLEDVAlue("pH", 7, 0, Program.GetLongFromTextBox((TextBox)sender));
            }
        }
        /// <summary>
        /// Writes the check state to the controller; Fill sets the box from the same property.
        /// </summary>
        private void checkDebugFile_CheckedChanged(object sender, EventArgs e)
        {
            Program.mf.GetController().CreateCalibrationDebugFile = checkDebugFile.Checked;
        }

        /// <summary>
        /// Clears the controller's calibration, then Fill reloads every box and indicator so they
        /// show the cleared state.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            Program.mf.GetController().ClearCalibration();
            Fill();
        }

        private void PreCalibrationSettings_Click(object sender, EventArgs e)
        {
            // Opens the pre-calibration settings dialog modally; checkDoPreCalib, not this dialog,
            // decides whether a run includes pre-calibration.
            PreCalibSettings newForm = new PreCalibSettings();
            newForm.ShowDialog();
        }


    }
}
