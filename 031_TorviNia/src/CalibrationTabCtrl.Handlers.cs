/*
 * A calibration run starts in buttonCalibrate_Click, which sets the phase flags and progress
 * maxima and then hands the analytes and options to the controller. From then on the controller's
 * events drive the tab. Action events switch the _Doing flags by description, count steps and move
 * the progress bars. Search and progress events refill the well boxes. A completion event, or a
 * failed cartridge load, calls EndCalibration. _calibrating gates every event handler, so events
 * outside a run change nothing. The display combos and radios save edited values before they
 * refill the boxes.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using XFE.Client.Domain.Assay;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;

namespace TorviNia
{
    /// <summary>
    /// The handlers the designer and Init wire: calibrate, abort and reset, the calibration file, the defaults, the
    /// display choices and the Automatic boxes, and the controller's calibration events. They do what the 8-well
    /// CalibrationTabStressTesterCtrl does, for the channels and wells of the 96/24-well instruments.
    /// </summary>
    public partial class CalibrationTabCtrl
    {
        private void buttonCalibrate_Click(object sender, EventArgs e)
        {
            // Manual offsets and LED values go into the calibration before the run starts.
            SaveInfo();

            // Step 0 marks a run that must first load the cartridge; the else branch below moves
            // past it when a cartridge is already present.
            _CalibrationStep = 0;
            EnableTab(false);
            _calibrating = true;
            _AbortVisible = true;
            Program.SetVisible(buttonCalibrate, false);
            Program.SetVisible(buttonAbort, true);

            _AnalytesToCalibrate.Clear();
            // Item 0 means every analyte the controller offers; any other item calibrates only the
            // analyte named by that item.
            if (comboCalibrationSelection.SelectedIndex == 0)
                _AnalytesToCalibrate.AddRange(Program.mf.GetController().ControllerEO.GetAvailableAnalytes());
            else
                _AnalytesToCalibrate.Add(comboCalibrationSelection.Items[comboCalibrationSelection.SelectedIndex].ToString());

            int NumChannelPerAnalyte = Program.mf.GetController().ControllerEO.NumChannelsPerAnalyte;
            int NumWellPerAnalyte = Program.mf.GetController().ControllerEO.NumWellsPerAnalyte;

            // LED phase 1 gets one step per well, phase 2 ten steps per analyte, the offset phase one per channel.
            progressLEDCalibration1.Maximum = _AnalytesToCalibrate.Count() * NumWellPerAnalyte;
            progressLEDCalibration2.Maximum = _AnalytesToCalibrate.Count() * 10;
            progressOffsetCalibration.Maximum = _AnalytesToCalibrate.Count() * NumChannelPerAnalyte;

            _DoingOffset = false;
            _DoingLED1 = false;
            _DoingLED2 = false;
            _CalibPosition = 0;

            // The indices match the designer items: 0 Offset, 1 LED, 2 Offset & LED.
            _WillDoOffset = comboThingsSelection.SelectedIndex != 1;
            _WillDoLED = comboThingsSelection.SelectedIndex != 0;

            // Worked total: 2 analytes, 4 wells and 3 channels per analyte, with "Offset & LED",
            // give 6 + (8 + 20) = 34 steps; with "LED" only it is 28.
            progressCalibration.Maximum = (_WillDoOffset ? progressOffsetCalibration.Maximum : 0)
                + (_WillDoLED ? progressLEDCalibration1.Maximum + progressLEDCalibration2.Maximum : 0);

            _DoAutoLED = checkAutoLED.Checked;
            _DoAutoOffset = checkAutoOffset.Checked;

            bool LoadCartridge = false;
            // With no cartridge detected the run loads one. Cancel undoes the button and flag
            // changes made above and returns before the controller is told anything.
            if (!Program.mf.GetController().CartridgeDetected)
            {
                LoadCartridge = true;
                DialogResult result = MessageBox.Show("Do you want to extract the calibration info from the cartridge barcode?", "Question", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Cancel)
                {
                    EnableTab(true);
                    _calibrating = false;
                    _AbortVisible = false;
                    Program.SetVisible(buttonCalibrate, true);
                    Program.SetVisible(buttonAbort, false);
                    return;
                }
                _ExtractBarodeInfo = result == DialogResult.Yes;
            }
            else
            {
                // The step-0 handling of OnControllerActionChangeEvent applies only when the run loads a cartridge.
                _CalibrationStep++;
            }

            Program.mf.SetMonitoringStatus(false, "Calibrating");
            // The handle is reset first, so only a signal after this point ends the wait early;
            // otherwise this thread waits the full 3 seconds before the run starts.
            Program.mf._waitHandle.Reset();
            Program.mf._waitHandle.WaitOne(3000);

            AssayHelper.ClearAssay(Program.mf.myCurrentAssay, false, true);

            // The manual flags are the inverse of the Automatic boxes: unchecked Automatic Offset
            // means the typed offsets are used.
            Program.mf.GetController().DoCalibration(_AnalytesToCalibrate, _WillDoOffset, _WillDoLED, LoadCartridge, _ExtractBarodeInfo,
                !_DoAutoOffset, !_DoAutoLED, true, true, checkUseNewCalibration.Checked, checkDoPreCalib.Checked);
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            // Only the controller is asked to stop; the buttons and _calibrating stay as they are
            // until an event leads to EndCalibration.
            Program.mf.GetController().AbortAction();
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // Fill reloads the boxes from the controller after its calibration is cleared.
            Program.mf.GetController().ClearCalibration();
            Fill();
        }

        private void buttonSaveCalib_Click(object sender, EventArgs e)
        {
            // The dialog opens only if at least one analyte reports CalibrationDone at index 0;
            // otherwise the click does nothing.
            bool CalibrationEmpty = true;
            foreach (String analyteName in Program.mf.GetController().ControllerEO.GetAvailableAnalytes())
            {
                if ((bool)Program.mf.GetController().GetCurrentCalibrationValue(analyteName, "CalibrationDone", 0))
                    CalibrationEmpty = false;
            }
            if (CalibrationEmpty)
                return;

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "Assay resut files (*.asyr)|*.asyr|Excel files (*.xlsx)|*.xlsx";
            saveFileDialog1.FilterIndex = 1;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Filter 2 exports the current assay to Excel, using the main form's background
                // correction flag; filter 1 saves it in the assay result format.
                if (saveFileDialog1.FilterIndex == 2)
                    Program.mf.ExportService.ExportAssay(Program.mf.myCurrentAssay, saveFileDialog1.FileName, Program.mf.doBackgroundCorrection);
                else
                    Program.mf.FileManager.Save(Program.mf.myCurrentAssay, saveFileDialog1.FileName);
            }
        }

        private void buttonLoadCalib_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Not implemented yet", "MESSAGE", MessageBoxButtons.OK);
        }

        /// <summary>The instrument type's calibration parameters go into the boxes; Apply writes them to the controller.</summary>
        private void buttonDefault_Click(object sender, EventArgs e)
        {
            IXFECalibrationConfiguration defaults = Program.mf.myInstrument.CalibrationConfiguration;
            textTolerance.Text = defaults.ValidityPercentage.ToString("F2");
            textMaxLED.Text = defaults.MaximumLED.ToString();
            textDarkOffset.Text = defaults.DarkTarget.ToString();
            // Descriptors and LED targets are paired by index and the loop stops at the shorter
            // list; a descriptor other than O2, pH or CO2 is skipped, and a box with no matching
            // descriptor keeps its text.
            for (int i = 0; i < defaults.Descriptors.Count && i < defaults.LEDTargets.Count; i++)
            {
                if (defaults.Descriptors[i] == "O2") textO2Target.Text = defaults.LEDTargets[i].ToString();
                if (defaults.Descriptors[i] == "pH") textPHTarget.Text = defaults.LEDTargets[i].ToString();
                if (defaults.Descriptors[i] == "CO2") textCO2Target.Text = defaults.LEDTargets[i].ToString();
            }
        }

        private void buttonPreCalibrate_Click(object sender, EventArgs e)
        {
            PreCalibSettings newForm = new PreCalibSettings();
            newForm.ShowDialog();
        }

        private void checkDebugFile_CheckedChanged(object sender, EventArgs e)
        {
            Program.mf.GetController().CreateCalibrationDebugFile = checkDebugFile.Checked;
        }

        private void checkAutoOffset_CheckedChanged(object sender, EventArgs e)
        {
            SetOffsetReadOnly(checkAutoOffset.Checked);
        }

        private void checkAutoLED_CheckedChanged(object sender, EventArgs e)
        {
            SetLEDReadOnly(checkAutoLED.Checked);
        }

        /// <summary>Nothing to do now: the box is read when the next calibration starts (buttonCalibrate_Click).</summary>
        private void checkDoPreCalib_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>The offsets shown belong to the analyte chosen; those typed for the previous one are kept first.</summary>
        private void comboOffsetDisplaySelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means nothing has been shown yet, so there is nothing to save. The save runs
            // while _currentOffsetAnalyte still names the previous analyte.
            if (_previousOffsetDisplaySelection != -1)
                SaveOffsets();
            _previousOffsetDisplaySelection = comboOffsetDisplaySelection.SelectedIndex;
            _currentOffsetAnalyte = comboOffsetDisplaySelection.Items[comboOffsetDisplaySelection.SelectedIndex].ToString();
            // The selection is recorded even when no main form or controller exists yet; only the
            // refill is skipped.
            if (Program.mf == null || Program.mf.GetController() == null)
                return;
            SetOffsetReadOnly(checkAutoOffset.Checked);
            FillOffsetCalibration();
        }

        private void comboLEDDisplaySelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same order as for offsets: save under the previous LED analyte, then switch.
            if (_previousLEDDisplaySelection != -1)
                SaveCalibLED();
            _previousLEDDisplaySelection = comboLEDDisplaySelection.SelectedIndex;
            _currentLEDAnalyte = comboLEDDisplaySelection.Items[comboLEDDisplaySelection.SelectedIndex].ToString();
            if (Program.mf == null || Program.mf.GetController() == null)
                return;
            SetLEDReadOnly(checkAutoLED.Checked);
            FillLEDCalibration();
        }

        private void radioOffsetDisplayEmission_Click(object sender, EventArgs e)
        {
            // Only the switch to emission display saves the boxes first; the switch back to
            // offsets only refills them.
            SaveOffsets();
            SetOffsetReadOnly(checkAutoOffset.Checked);
            FillOffsetCalibration();
        }

        private void radioOffsetDisplayOffset_Click(object sender, EventArgs e)
        {
            SetOffsetReadOnly(checkAutoOffset.Checked);
            FillOffsetCalibration();
        }

        private void radioLEDDisplayLED_Click(object sender, EventArgs e)
        {
            SetLEDReadOnly(checkAutoLED.Checked);
            FillLEDCalibration();
        }

        /// <summary>
        /// As with offsets, only the switch to emission display saves the LED boxes first.
        /// </summary>
        private void radioLEDDisplayEmission_Click(object sender, EventArgs e)
        {
            SaveCalibLED();
            SetLEDReadOnly(checkAutoLED.Checked);
            FillLEDCalibration();
        }

        private void textTolerance_Leave(object sender, EventArgs e)
        {
            // The value is re-parsed for each check: "0.2" becomes "1" and "150" becomes "100",
            // and the clamped value goes to the controller as soon as the box loses focus.
            if (Program.GetDoubleFromTextBox(textTolerance) < 1.0) textTolerance.Text = "1";
            if (Program.GetDoubleFromTextBox(textTolerance) > 100.0) textTolerance.Text = "100";
            Program.mf.GetController().CalibrationValidityPercentage = Program.GetDoubleFromTextBox(textTolerance);
        }

        /// <summary>
        /// Row and column are zero-based: G is row 6 and column 9 is index 8.
        /// </summary>
        private void textG9_Leave(object sender, EventArgs e) { LeaveLED(6, 8, textG9); }
        private void textG10_Leave(object sender, EventArgs e) { LeaveLED(6, 9, textG10); }
        private void textG11_Leave(object sender, EventArgs e) { LeaveLED(6, 10, textG11); }
        private void textG12_Leave(object sender, EventArgs e) { LeaveLED(6, 11, textG12); }
        private void textH1_Leave(object sender, EventArgs e) { LeaveLED(7, 0, textH1); }
        private void textH2_Leave(object sender, EventArgs e) { LeaveLED(7, 1, textH2); }
        private void textH3_Leave(object sender, EventArgs e) { LeaveLED(7, 2, textH3); }
        private void textH4_Leave(object sender, EventArgs e) { LeaveLED(7, 3, textH4); }
        private void textH5_Leave(object sender, EventArgs e) { LeaveLED(7, 4, textH5); }
        private void textH6_Leave(object sender, EventArgs e) { LeaveLED(7, 5, textH6); }
        private void textH7_Leave(object sender, EventArgs e) { LeaveLED(7, 6, textH7); }
        private void textH8_Leave(object sender, EventArgs e) { LeaveLED(7, 7, textH8); }
        private void textH9_Leave(object sender, EventArgs e) { LeaveLED(7, 8, textH9); }
        private void textH10_Leave(object sender, EventArgs e) { LeaveLED(7, 9, textH10); }
        private void textH11_Leave(object sender, EventArgs e) { LeaveLED(7, 10, textH11); }
        private void textH12_Leave(object sender, EventArgs e) { LeaveLED(7, 11, textH12); }

        private void LeaveLED(int Row, int Column, TextBox box)
        {
            // A typed LED value reaches the controller only when Automatic LED is off and LED
            // values, not emissions, are displayed; otherwise leaving the box does nothing.
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked) SetManualLEDVAlue(Row, Column, Program.GetLongFromTextBox(box));
        }

        /// <summary>
        /// Runs on a background thread. The action descriptions mark the phases: dark offset, LED search, measurement.
        /// </summary>
        private void OnControllerActionChangeEvent(ControllerActionData e)
        {
            if (!_calibrating)
                return;

            if (e.ActionType == ControllerActionStatusType.StartAction)
            {
                // The descriptions must match exactly, and any other StartAction description
                // leaves the phase flags unchanged.
                if (String.Equals(e.Description, "Calib. D. Offset"))
                {
                    _DoingOffset = true;
                    FillOffsetCalibration();
                }
                else if (String.Equals(e.Description, "Calib. LED"))
                {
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
            else if (e.ActionType == ControllerActionStatusType.EndAction)
            {
                // The first result of a run that loads the cartridge is the load: 0 means it failed and the run is over.
                if (_CalibrationStep == 0)
                {
                    // Data 0 on this first EndAction ends the run here, without a completion
                    // event; any other value puts the status back before the step count moves past
                    // 0.
                    if (e.Data == 0)
                    {
                        EndCalibration();
                        return;
                    }
                    Program.mf.SetMonitoringStatus(true, "Instrument is Busy");
                }
                // Every EndAction advances the step, so step 0 is seen only once per run.
                _CalibrationStep++;
            }
            else if (e.ActionType == ControllerActionStatusType.ProgressAction)
            {
                // Progress events that carry a description are ignored; each unlabelled one adds
                // one step to the overall bar, while the phase bar takes e.Data as it is.
                if (e.Description.Length != 0)
                    return;
                _CalibPosition++;
                if (_DoingOffset)
                {
                    FillOffsetCalibration();
                    Program.SetValue(progressOffsetCalibration, e.Data);
                }
                if (_DoingLED1)
                {
                    FillLEDCalibration();
                    Program.SetValue(progressLEDCalibration1, e.Data);
                }
                if (_DoingLED2)
                {
                    FillLEDCalibration();
                    Program.SetValue(progressLEDCalibration2, e.Data);
                }
                Program.SetValue(progressCalibration, _CalibPosition);
            }
        }

        private void OnControllerCalibrationCompletedEvent(CalibrationCompletedEventData e)
        {
            if (!_calibrating)
                return;
            // The boxes show the phase's final values before the run may end.
            if (_DoingOffset)
                FillOffsetCalibration();
            if (_DoingLED1 || _DoingLED2)
                FillLEDCalibration();

            // The run ends on failure, after the measurement phase, or after the offset phase when no LED phase follows.
            if (!e.Success || _DoingLED2 || (_DoingOffset && !_WillDoLED))
                EndCalibration();
        }

        /// <summary>Each step of the LED search shows in the well boxes while LED values are displayed.</summary>
        private void OnLEDSearchEvent(CalibrationLEDSearchEventData e)
        {
            // Search events for another analyte leave the boxes alone.
            if (_calibrating && e.Analyte == _currentLEDAnalyte)
                FillLEDCalibration();
        }

        private void OnOffsetSearchEvent(CalibrationOffsetSearchEventData e)
        {
            if (_calibrating && e.Analyte == _currentOffsetAnalyte)
                FillOffsetCalibration();
        }

        private void EndCalibration()
        {
            // All four bars go back to zero. _calibrating is cleared after the buttons are
            // restored, so events arriving later are ignored.
            Program.SetValue(progressOffsetCalibration, 0);
            Program.SetValue(progressCalibration, 0);
            Program.SetValue(progressLEDCalibration1, 0);
            Program.SetValue(progressLEDCalibration2, 0);
            EnableTab(true);
            _AbortVisible = false;
            Program.SetVisible(buttonAbort, false);
            Program.SetVisible(buttonCalibrate, true);
            _calibrating = false;
            Program.mf.SetMonitoringStatus(true, "Instrument is Busy");
        }
    }
}
