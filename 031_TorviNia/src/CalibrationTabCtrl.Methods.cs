/*
 * Drives a calibration settings tab for the connected controller. Fill copies the tolerance, LED
 * limit, targets, per-channel offsets and per-well LED values from the controller into the
 * controls, and SaveInfo writes them back; both run between PauseMonitoring(true) and
 * PauseMonitoring(false). Init subscribes four background-thread handlers and Cleanup removes the
 * same four, so the two are called as a pair. SetDescriptor switches the grids between a 4x6 well
 * layout (xfe24, xfe24c) and the full 8x12 layout (xfe96, xfe96p), and _CurrentDescriptor records
 * which layout is shown. Controls are found at run time by composed names such as textOffsetCh3,
 * textB7, panelC5 and shapeContainerCh2, so designer names must follow those patterns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using XFE.Infrastructure.Interfaces.Services;
using XFE.Client.Domain;
using XFE.Infrastructure.Events;
using XFE.Infrastructure;
using XFE.Infrastructure.Interfaces;

using Microsoft.VisualBasic.PowerPacks;
using Microsoft.Practices.Prism.Events;

namespace TorviNia
{
    public partial class CalibrationTabCtrl : UserControl
    {


        /// <summary>
        /// Starts in the xfe96 layout. Fill later calls SetDescriptor only when the connected
        /// controller reports a different descriptor, so the designer layout must match xfe96.
        /// </summary>
        public CalibrationTabCtrl()
        {
            // Must run first, because every control referenced below is created here.
            InitializeComponent();

            // Only the field is set here and SetDescriptor is not called, so no panel visibility
            // changes at construction. Fill compares against this value to decide whether the
            // layout must change.
            _CurrentDescriptor = InstrumentDescriptor.xfe96;

            // CO2 entries are not added here. SetDescriptor appends them only for xfe24c, so index
            // 2 of the display combos exists only on that instrument.
            comboOffsetDisplaySelection.Items.Add("O2");
            comboOffsetDisplaySelection.Items.Add("pH");

            comboLEDDisplaySelection.Items.Add("O2");
            comboLEDDisplaySelection.Items.Add("pH");

            // "All Analytes" takes index 0 in this combo, so each analyte sits one index higher
            // than in the two display combos. O2 is index 1 here but index 0 there.
            comboCalibrationSelection.Items.Add("All Analytes");
            comboCalibrationSelection.Items.Add("O2");
            comboCalibrationSelection.Items.Add("pH");

            // The -1 values make FillOffsetCalibration and FillLEDCalibration return without doing
            // anything. They are set before the SelectedIndex assignments below, so any
            // SelectedIndexChanged handler those assignments raise sees the "nothing shown yet"
            // value.
            _previousOffsetDisplaySelection = -1;
            _previousLEDDisplaySelection = -1;

            comboOffsetDisplaySelection.SelectedIndex = 0;
            comboLEDDisplaySelection.SelectedIndex = 0;
            comboCalibrationSelection.SelectedIndex = 0;

            // These match index 0 ("O2") of the two display combos selected just above. Writes and
            // fills use these fields, not the combo text.
            _currentOffsetAnalyte = "O2";
            _currentLEDAnalyte = "O2";

            // With _FillDone false, SaveInfo returns at once, so nothing typed before the first
            // Fill can reach the controller.
            _DoingOffset = false;
            _DoingLED1 = false;
            _DoingLED2 = false;
            _FillDone = false;

            // The combo must already hold at least three items at this point, or this assignment
            // throws ArgumentOutOfRangeException.
            comboThingsSelection.SelectedIndex = 2;

            _calibrating = false;

            // The calibration sequence starts at step 0, with an empty analyte list and both
            // automatic searches off.
            _CalibrationStep = 0;
            _ExtractBarodeInfo = false;
            _AnalytesToCalibrate = new List<string>();
            _DoAutoOffset = false;
            _DoAutoLED = false;

            _AbortVisible = false;

   
        }


        /// <summary>
        /// The flag is inverted before use: HideAbort(true) makes buttonAbort invisible. EnableTab
        /// leaves this button alone, so its visibility is set only here.
        /// </summary>
        public void HideAbort(bool Hide)
        {
            Program.SetVisible(buttonAbort, !Hide);
        }

        public void Init()
        {
            // With ThreadOption.BackgroundThread, Prism calls these handlers on a thread-pool
            // thread rather than the UI thread. Cleanup unsubscribes exactly these four handlers.
            Program.mf.EventAggregator.GetEvent<ControllerActionChangeEvent_BG>().Subscribe(OnControllerActionChangeEvent, ThreadOption.BackgroundThread);
            Program.mf.EventAggregator.GetEvent<ControllerCalibrationCompletedEvent_BG>().Subscribe(OnControllerCalibrationCompletedEvent, ThreadOption.BackgroundThread);
            Program.mf.EventAggregator.GetEvent<CalibrationLEDSearchEvent_BG>().Subscribe(OnLEDSearchEvent, ThreadOption.BackgroundThread);
            Program.mf.EventAggregator.GetEvent<CalibrationOffsetSearchEvent_BG>().Subscribe(OnOffsetSearchEvent, ThreadOption.BackgroundThread);

            // The initial true is overwritten on the next line by the instrument's calibration
            // configuration, so only the configured value reaches the checkbox.
            bool UseNewCalibrationMethod = true;
            UseNewCalibrationMethod = Program.mf.myInstrument.CalibrationConfiguration.UseNewCalibrationMethod;
            checkUseNewCalibration.Checked = UseNewCalibrationMethod;
             
        }

        /// <summary>
        /// Undoes Init. Call it when the tab is torn down, so the controller events no longer reach
        /// this control.
        /// </summary>
        public void Cleanup()
        {
            Program.mf.EventAggregator.GetEvent<ControllerActionChangeEvent_BG>().Unsubscribe(OnControllerActionChangeEvent);
            Program.mf.EventAggregator.GetEvent<ControllerCalibrationCompletedEvent_BG>().Unsubscribe(OnControllerCalibrationCompletedEvent);
            Program.mf.EventAggregator.GetEvent<CalibrationLEDSearchEvent_BG>().Unsubscribe(OnLEDSearchEvent);
            Program.mf.EventAggregator.GetEvent<CalibrationOffsetSearchEvent_BG>().Unsubscribe(OnOffsetSearchEvent);
        }

        /// <summary>
        /// Monitoring is paused for the whole load, so the controller reads below are not mixed
        /// with monitoring traffic. It resumes only after the grids are filled and _FillDone is
        /// set.
        /// </summary>
        public void Fill()
        {
            Program.mf.PauseMonitoring(true);
 

            // The layout changes only when the controller reports a different descriptor. Once
            // SetDescriptor records the new one, later Fill calls skip this step.
            if (_CurrentDescriptor != Program.mf.GetController().Descriptor)
            {
                SetDescriptor(Program.mf.GetController().Descriptor);
            }

            // The F2 format always shows two decimals; for example 12.5 becomes "12.50".
            textTolerance.Text = Program.mf.GetController().CalibrationValidityPercentage.ToString("F2");
            textMaxLED.Text = Program.mf.GetController().CalibrationMaximumLED.ToString();

            textO2Target.Text = Program.mf.GetController().GetLEDTarget("O2").ToString();
            textPHTarget.Text = Program.mf.GetController().GetLEDTarget("pH").ToString();
            // The CO2 target box is only visible and meaningful on xfe24c, so it is only loaded
            // there.
            if (_CurrentDescriptor == InstrumentDescriptor.xfe24c)
            {
                textCO2Target.Text = Program.mf.GetController().GetLEDTarget("CO2").ToString();
            }

            // The dark offset target is read for O2 only. SaveInfo writes it back through
            // SetDarkOffsetTarget, which takes no analyte.
            textDarkOffset.Text = Program.mf.GetController().GetDarkOffsetTarget("O2").ToString();

            // Each of these returns without doing anything while its _previous...Selection field
            // still holds -1, the value set in the constructor.
            FillOffsetCalibration();
            FillLEDCalibration();

            // From here on, SaveInfo is allowed to write the text boxes back.
            _FillDone = true;

            Program.mf.PauseMonitoring(false);

            // This controller property is read after monitoring has resumed, outside the paused
            // section.
            checkDebugFile.Checked = Program.mf.GetController().CreateCalibrationDebugFile;
        }

        /// <summary>
        /// SaveInfo runs only after Fill, so empty boxes are never saved. Order of writes:
        /// tolerance and max LED, then SaveLEDSettingsToService, then targets and dark offset, then
        /// SaveCalibrationSettingsToService. The offset and LED grids are copied into the in-memory
        /// calibration last.
        /// </summary>
        public void SaveInfo()
        {
            if (!_FillDone) return;


            // The tolerance is clamped to 1..100 by rewriting the text; for example 0.5 becomes
            // "1" and 250 becomes "100". Each check re-reads the box, so the second check sees the
            // result of the first.
            if (Program.GetDoubleFromTextBox(textTolerance) < 1.0) textTolerance.Text = "1";
            if (Program.GetDoubleFromTextBox(textTolerance) > 100.0) textTolerance.Text = "100";

            Program.mf.PauseMonitoring(true);

            Program.mf.GetController().CalibrationValidityPercentage = Program.GetDoubleFromTextBox(textTolerance);
            // GetLongFromTextBox returns a long, and it is narrowed to int here.
            // textMaxLED_TextChanged caps the box at 65000.
            Program.mf.GetController().CalibrationMaximumLED = (int)Program.GetLongFromTextBox(textMaxLED);

            // This is called after validity and max LED are set but before the LED targets below.
            Program.mf.GetController().SaveLEDSettingsToService();

            Program.mf.GetController().SetLEDTarget("O2", Program.GetLongFromTextBox(textO2Target));
            Program.mf.GetController().SetLEDTarget("pH", Program.GetLongFromTextBox(textPHTarget));
            if (_CurrentDescriptor == InstrumentDescriptor.xfe24c)
            {
                Program.mf.GetController().SetLEDTarget("CO2", Program.GetLongFromTextBox(textCO2Target));
            }

            // A single dark offset target is stored, matching the O2-only read in Fill.
            Program.mf.GetController().SetDarkOffsetTarget(Program.GetLongFromTextBox(textDarkOffset));

            Program.mf.GetController().SaveCalibrationSettingsToService();

            // Each of these writes only when its auto checkbox is clear and the raw-value radio
            // (Offset or LED) is selected. In every other case nothing from the grids is saved.
            SaveOffsets();
            SaveCalibLED();

            Program.mf.PauseMonitoring(false);

        }

        /// <summary>
        /// Settings boxes, checkboxes and action buttons are switched together. The display combos,
        /// the grid text boxes and buttonAbort are not in this list; grid editability comes from
        /// SetOffsetReadOnly and SetLEDReadOnly.
        /// </summary>
        public void EnableTab(bool Enable)
        {
            Program.SetEnabled(textDarkOffset, Enable);
            Program.SetEnabled(textO2Target, Enable);
            Program.SetEnabled(textCO2Target, Enable);
            Program.SetEnabled(textPHTarget, Enable);
            Program.SetEnabled(textMaxLED, Enable);
            Program.SetEnabled(textTolerance, Enable);
            Program.SetEnabled(checkAutoOffset, Enable);
            Program.SetEnabled(checkAutoLED, Enable);
            Program.SetEnabled(comboCalibrationSelection, Enable);
            Program.SetEnabled(buttonSaveCalib, Enable);
            Program.SetEnabled(buttonCalibrate, Enable);
            Program.SetEnabled(buttonLoadCalib, Enable);
            Program.SetEnabled(buttonDefault, Enable);
            Program.SetEnabled(comboThingsSelection, Enable);
            Program.SetEnabled(checkDebugFile, Enable);
            Program.SetEnabled(buttonPreCalibrate, Enable);
            Program.SetEnabled(buttonReset, Enable);
            Program.SetEnabled(checkUseNewCalibration, Enable);
            Program.SetEnabled(checkDoPreCalib, Enable);
            
        }

        /// <summary>
        /// The analyte comes from _currentOffsetAnalyte, not from a parameter. Channel is the
        /// zero-based logical channel, as used by FillOffsetCalibration.
        /// </summary>
        private void SetChannelOffset(int Channel, long Value)
        {
            string AnalyteName = _currentOffsetAnalyte;

            // The analyte name picks the board, and the logical channel is translated to the
            // channel on that board.
            BoardAddress boardAddress = Program.mf.GetController().ControllerEO.MapBoard(AnalyteName);
            int channelOnBoard = Program.mf.GetController().ControllerEO.MapChannelOnBoard(AnalyteName, Channel);

            Program.mf.PauseMonitoring(true);

            // The hardware receives the mapped board channel, while the calibration record keeps
            // the logical Channel. Value is narrowed to int for the record.
            Program.mf.GetController().ControllerEO.SetHighGainOffset(boardAddress, channelOnBoard, Value);
            Program.mf.GetController().SetOffsetInCalibration(AnalyteName, Channel, (int)Value);

            Program.mf.PauseMonitoring(false);
        }



        /// <summary>
        /// Works like SetChannelOffset, but for one well of _currentLEDAnalyte, addressed by
        /// zero-based Row and Column.
        /// </summary>
        private void SetManualLEDVAlue(int Row, int Column, long Value)
        {
            string AnalyteName = _currentLEDAnalyte;

            BoardAddress boardAddress = Program.mf.GetController().ControllerEO.MapBoard(AnalyteName);
            // The logical well is translated to a row and column on the board. Only the hardware
            // write uses the translated point; the calibration record uses the original Row and
            // Column.
            IXfePoint2D pointOnBoard = Program.mf.GetController().ControllerEO.MapAnalyteOnBoard(AnalyteName, Row, Column);

            Program.mf.PauseMonitoring(true);

            Program.mf.GetController().ControllerEO.SetLEDValue(boardAddress, pointOnBoard.Row, pointOnBoard.Column, Value);
            Program.mf.GetController().SetLedValueInCalibration(AnalyteName, Row, Column, (int)Value);

            Program.mf.PauseMonitoring(false);
        }

        /// <summary>
        /// Shows the current offset analyte's values for every channel, then recolours the status
        /// indicators of every available analyte.
        /// </summary>
        private void FillOffsetCalibration()
        {
            // -1 means no display selection has been applied yet, so the method does nothing and
            // the indicators are not recoloured either.
            if (_previousOffsetDisplaySelection == -1) return;

            int NumChannels = Program.mf.GetController().ControllerEO.NumChannelsPerAnalyte;

            string AnalyteName = _currentOffsetAnalyte;
            int Value;

            // The radio picks which stored quantity is shown: "Offset" when
            // radioOffsetDisplayOffset is checked, otherwise "DarkEmission".
            for (int I = 0; I < NumChannels; I++)
            {
                if (radioOffsetDisplayOffset.Checked)
                {
                    Value = (int)Program.mf.GetController().GetCurrentCalibrationValue(AnalyteName, "Offset", I);
                }
                else
                {
                    Value = (int)Program.mf.GetController().GetCurrentCalibrationValue(AnalyteName, "DarkEmission", I);
                }

                // Channel I=0 maps to textOffsetCh1. A box that is missing in the current layout
                // is skipped silently.
                string OffsetTextBoxName = "textOffsetCh" + (I + 1).ToString();
                Control[] OffsetTextBoxList = this.Controls.Find(OffsetTextBoxName, true);
                if (OffsetTextBoxList.Count() > 0) Program.SetText((TextBox)OffsetTextBoxList[0], Value.ToString());
            }

            // Status is refreshed for all available analytes, not only the one shown, because each
            // channel carries one indicator per analyte.
            List<string> AnalyteNames = Program.mf.GetController().ControllerEO.GetAvailableAnalytes();
            foreach (string AName in AnalyteNames)
            {
                for (int I = 0; I < NumChannels; I++)
                {
                    SetOffsetCalibrationStatus(AName, I);
                }
            }


            return;

        }

        /// <summary>
        /// Same flow as FillOffsetCalibration, but over the well grid, choosing "LEDValue" or
        /// "Emission" with radioLEDDisplayLED.
        /// </summary>
        private void FillLEDCalibration()
        {
            if (_previousLEDDisplaySelection == -1) return;

            int Channel;
            int NumRows = Program.mf.GetController().ControllerEO.NumRowsPerAnalyte;
            int NumColumns = Program.mf.GetController().ControllerEO.NumColumnsPerAnalyte;

            string AnalyteName = _currentLEDAnalyte;
            int Value;


            for (int Row = 0; Row < NumRows; Row++)
            {
                for (int Col = 0; Col < NumColumns; Col++)
                {
                    // Wells are numbered row by row. With 12 columns, Row 1, Col 2 gives channel
                    // 1*12+2 = 14.
                    Channel = Row * NumColumns + Col;

                    if (radioLEDDisplayLED.Checked)
                    {
                        Value = (int)Program.mf.GetController().GetCurrentCalibrationValue(AnalyteName, "LEDValue", Channel);
                    }
                    else
                    {
                        Value = (int)Program.mf.GetController().GetCurrentCalibrationValue(AnalyteName, "Emission", Channel);
                    }

                    // Row + 0x41 turns row 0 into 'A', so Row 1, Col 2 gives the box name
                    // "textB3".
                    string NPOCTextBoxName = "text" + (Convert.ToChar(Row + 0x41)).ToString() + (Col + 1).ToString();
                    Control[] NPOCTextBoxList = this.Controls.Find(NPOCTextBoxName, true);
                    if (NPOCTextBoxList.Count() > 0) Program.SetText((TextBox)NPOCTextBoxList[0], Value.ToString());
                }
            }

            // Indicators are recoloured for every available analyte, as in FillOffsetCalibration.
            List<string> AnalyteNames = Program.mf.GetController().ControllerEO.GetAvailableAnalytes();
            foreach (string AName in AnalyteNames)
            {
                for (int Row = 0; Row < NumRows; Row++)
                {
                    for (int Col = 0; Col < NumColumns; Col++)
                    {
                        SetLEDCalibrationStatus(AName, Row, Col);
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Differs from FillOffsetCalibration in four ways. It takes the analyte from the combo's
        /// selected item, has no -1 guard, sets Text directly instead of through Program.SetText,
        /// and leaves the indicators untouched.
        /// </summary>
        private void FillOffsetStatus()
        {
            int NumChannels = Program.mf.GetController().ControllerEO.NumChannelsPerAnalyte;

            // This needs a selected item; with SelectedIndex at -1, indexing Items throws.
            string AnalyteName = comboOffsetDisplaySelection.Items[comboOffsetDisplaySelection.SelectedIndex].ToString();
            int Value;

            for (int I = 0; I < NumChannels; I++)
            {
                if (radioOffsetDisplayOffset.Checked)
                {
                    Value = (int)Program.mf.GetController().GetCurrentCalibrationValue(AnalyteName, "Offset", I);
                }
                else
                {
                    Value = (int)Program.mf.GetController().GetCurrentCalibrationValue(AnalyteName, "DarkEmission", I);
                }

                string OffsetTextBoxName = "textOffsetCh" + (I + 1).ToString();
                Control[] OffsetTextBoxList = this.Controls.Find(OffsetTextBoxName, true);
                if (OffsetTextBoxList.Count() > 0) OffsetTextBoxList[0].Text = Value.ToString();

            }
        }

        /// <summary>
        /// Only the two families of descriptors are handled. Any other descriptor leaves every
        /// control as it is and only updates _CurrentDescriptor.
        /// </summary>
        private void SetDescriptor(InstrumentDescriptor Descriptor)
        {
            // The xfe24/xfe24c layout shows only rows A-D and columns 1-6 of wells, and offset channels
            // 1-4. Panels outside that range are hidden. Inside it, the third (CO2) indicator is
            // shown only on xfe24c.
            if (Descriptor == InstrumentDescriptor.xfe24 || Descriptor == InstrumentDescriptor.xfe24c)
            {
                if (Descriptor == InstrumentDescriptor.xfe24c)
                {
                    comboOffsetDisplaySelection.Items.Add("CO2");
                    comboLEDDisplaySelection.Items.Add("CO2");
                    comboCalibrationSelection.Items.Add("CO2");

                    labelCO2.Visible = true;
                    textCO2Target.Visible = true;

                }

                // The loop always walks the full 8x12 designer grid, whatever NumRowsPerAnalyte
                // and NumColumnsPerAnalyte report.
                for (int Row = 0; Row < 8; Row++)
                {
                    for (int Col = 0; Col < 12; Col++)
                    {
                        string RName = (Convert.ToChar(Row + 0x41)).ToString();
                        string CName = (Col + 1).ToString();
                        // A well is outside the 4x6 block when Col >= 6 or Row >= 4; for example
                        // Row 4, Col 0 is well E1, which gets hidden.
                        if (Col >= 6 || Row >= 4)
                        {
                            string PanelLEDName = "panel" + RName + CName;
                            Control[] PanelLEDList = this.Controls.Find(PanelLEDName, true);
                            // A missing LED panel is skipped. The offset loop below has no such
                            // check.
                            if (PanelLEDList.Count() > 0) PanelLEDList[0].Visible = false;
                        }
                        else
                        {
                            // Inside the block, only the well's third shape (the CO2 indicator) is
                            // shown or hidden. The O2 and pH shapes are left as they are.
                            RectangleShape shape = GetLEDRectangleIndicator("CO2", Row, Col);
                            if (Descriptor == InstrumentDescriptor.xfe24)
                                shape.Visible = false;
                            else
                                shape.Visible = true;
                        }

                    }

                }

                // Offset channels 5-12 (Col >= 4) are hidden. For channels 1-4, the CO2 indicator
                // follows the descriptor.
                for (int Col = 0; Col < 12; Col++)
                {
                    string OffsetPanelName = "panelOffsetCh" + (Col+1).ToString();
                    if (Col >= 4)
                    {
                        // This indexes the Find result directly, so panelOffsetCh5 to
                        // panelOffsetCh12 must exist or an IndexOutOfRangeException is thrown.
                        this.Controls.Find(OffsetPanelName, true)[0].Visible = false;
                    }
                    else
                    {
                        RectangleShape shape = GetOffsetRectangleIndicator("CO2", Col);
                        if (Descriptor == InstrumentDescriptor.xfe24)
                            shape.Visible = false;
                        else
                            shape.Visible = true;
                    }
                }

            }

            else if (Descriptor == InstrumentDescriptor.xfe96 || Descriptor == InstrumentDescriptor.xfe96p)
            {
                // The xfe96 family reverses the 24-well changes: wells outside the 4x6 block are
                // shown again, and the CO2 indicators inside it are hidden.
                for (int Row = 0; Row < 8; Row++)
                {
                    for (int Col = 0; Col < 12; Col++)
                    {
                        string RName = (Convert.ToChar(Row + 0x41)).ToString();
                        string CName = (Col + 1).ToString();
                        if (Col >= 6 || Row >= 4)
                        {
                            string PanelLEDName =  "panel" + RName + CName;
                            Control[] PanelLEDList = this.Controls.Find(PanelLEDName, true);
                            if (PanelLEDList.Count() > 0) PanelLEDList[0].Visible = true;
                        }
                        else
                        {
                            // Only wells inside the 4x6 block have their CO2 shape hidden here.
                            // Wells outside keep whatever visibility their shapes already had.
                            GetLEDRectangleIndicator("CO2", Row, Col).Visible = false;
                        }

                    }

                }

                // Only channels 5-12 are touched here. The indicators on channels 1-4 keep their
                // current visibility.
                for (int Col = 0; Col < 12; Col++)
                {
                    string OffsetPanelName = "panelOffsetCh" + (Col + 1).ToString();
                    if (Col >= 4)
                    {
                        this.Controls.Find(OffsetPanelName, true)[0].Visible = true;
                    }
                  
                }

            }

            // Recorded last, so the next Fill sees the new layout and does not switch it again.
            _CurrentDescriptor = Descriptor;
        }

        /// <summary>
        /// Returns the indicator shape of one analyte in one well. The shapes inside each well's
        /// container must be in the order O2, pH, CO2.
        /// </summary>
        private RectangleShape GetLEDRectangleIndicator(string AnalyteName, int Row, int Col)
        {
            string RowName = (Convert.ToChar(Row + 0x41)).ToString();
            string ColName = (Col + 1).ToString();

            // An analyte name other than O2, pH or CO2 falls back to index 0, the O2 indicator.
            // The comparison is case-sensitive, so "ph" also falls back.
            int Index = 0;
            if (string.Compare(AnalyteName, "O2") == 0)
            {
                Index = 0;
            }
            else if (string.Compare(AnalyteName, "pH") == 0)
            {
                Index = 1;
            }
            else if (string.Compare(AnalyteName, "CO2") == 0)
            {
                Index = 2;
            }

            // Row 2, Col 4 gives "shapeContainerC5". The container must exist, because the [0]
            // below is not checked.
            string ShapeContainerName = "shapeContainer" + RowName + ColName;
            Control[] ShapeContainerList = this.Controls.Find(ShapeContainerName, true);
            ShapeContainer shapeContainer = (ShapeContainer)ShapeContainerList[0];
            Shape shape = (Shape)shapeContainer.Shapes[Index];

            return (RectangleShape)shape;

        }

        /// <summary>
        /// The offset version of the same lookup, with one container per channel named
        /// shapeContainerCh plus the one-based channel number.
        /// </summary>
        private RectangleShape GetOffsetRectangleIndicator(string AnalyteName, int Channel)
        {
            string ChannelName = (Channel + 1).ToString();

            int Index = 0;
            if (string.Compare(AnalyteName, "O2") == 0)
            {
                Index = 0;
            }
            else if (string.Compare(AnalyteName, "pH") == 0)
            {
                Index = 1;
            }
            else if (string.Compare(AnalyteName, "CO2") == 0)
            {
                Index = 2;
            }

            string ShapeContainerName = "shapeContainerCh" + ChannelName;
            Control[] ShapeContainerList = this.Controls.Find(ShapeContainerName, true);
          
            ShapeContainer shapeContainer = (ShapeContainer)ShapeContainerList[0];
            Shape shape = (Shape)shapeContainer.Shapes[Index];

            return (RectangleShape)shape;

        }

        /// <summary>
        /// AnalyteName is not used: every analyte of a channel shares one container, so only
        /// Channel decides the result.
        /// </summary>
        private ShapeContainer GetOffsetShapeContainer(string AnalyteName, int Channel)
        {
            string ChannelName = (Channel + 1).ToString();

            string ShapeContainerName = "shapeContainerCh" + ChannelName;

            Control[] ShapeContainerList = this.Controls.Find(ShapeContainerName, true);
            ShapeContainer shapeContainer = (ShapeContainer)ShapeContainerList[0];

            return shapeContainer;

        }

        /// <summary>
        /// As with GetOffsetShapeContainer, only Row and Col decide the container.
        /// </summary>
        private ShapeContainer GetLEDShapeContainer(string AnalyteName, int Row, int Col)
        {
            string RowName = (Convert.ToChar(Row + 0x41)).ToString();
            string ColName = (Col + 1).ToString();

            string ShapeContainerName = "shapeContainer" + RowName + ColName;

            Control[] ShapeContainerList = this.Controls.Find(ShapeContainerName, true);
            ShapeContainer shapeContainer = (ShapeContainer)ShapeContainerList[0];

            return shapeContainer;

        }

        /// <summary>
        /// The starting Gray is always replaced: a valid offset calibration gives LimeGreen,
        /// anything else gives Red.
        /// </summary>
        private void SetOffsetCalibrationStatus(string AnalyteName, int Channel)
        {
            Color Color = Color.Gray;

            // The value is unboxed with a cast, so "ValidOffsetCalibration" must come back as a
            // boxed bool.
            if ((bool)Program.mf.GetController().GetCurrentCalibrationValue(AnalyteName, "ValidOffsetCalibration", Channel))
            {
                Color = Color.LimeGreen;
            }
            else
            {
                Color = Color.Red;
            }

            RectangleShape shape = GetOffsetRectangleIndicator(AnalyteName, Channel);
            Program.SetFillColor(GetOffsetShapeContainer(AnalyteName, Channel), shape, Color);


        }

        /// <summary>
        /// Three outcomes: Good gives LimeGreen, Bad gives Red, and any other quality gives Yellow.
        /// The starting Gray is never kept.
        /// </summary>
        private void SetLEDCalibrationStatus(string AnalyteName, int Row, int Col)
        {
            Color Color = Color.Gray;

            int NumColumns = Program.mf.GetController().ControllerEO.NumColumnsPerAnalyte;
            // Uses the same row-major channel number as FillLEDCalibration, so the quality shown
            // belongs to the same well as the displayed value.
            int Channel = Row * NumColumns + Col;

            CalibrationQuality Quality = (CalibrationQuality)Program.mf.GetController().GetCurrentCalibrationValue(AnalyteName, "LEDCalibrationQuality", Channel);

            if (Quality == CalibrationQuality.Good)
            {
                Color = Color.LimeGreen;
            }
            else if (Quality == CalibrationQuality.Bad)
            {
                Color = Color.Red;
            }
            else
            {
                Color = Color.Yellow;
            }

            RectangleShape shape = GetLEDRectangleIndicator(AnalyteName, Row, Col);
            Program.SetFillColor(GetLEDShapeContainer(AnalyteName, Row, Col), shape, Color);
        }

        /// <summary>
        /// Makes the offset boxes editable or read-only. The boxes are forced read-only unless raw
        /// offsets are shown and auto offset is off, which are the same conditions under which
        /// SaveOffsets reads them back.
        /// </summary>
        private void SetOffsetReadOnly(bool ReadOnly)
        {
            int NumChannels = Program.mf.GetController().ControllerEO.NumChannelsPerAnalyte;


            // The ReadOnly argument can only add protection: it matters only when both conditions
            // already allow editing.
            if (!radioOffsetDisplayOffset.Checked || checkAutoOffset.Checked) ReadOnly = true;

            for (int I = 0; I < NumChannels; I++)
            {
                string OffsetTextBoxName = "textOffsetCh" + (I + 1).ToString();
                Control[] OffsetTextBoxList = this.Controls.Find(OffsetTextBoxName, true);
                if (OffsetTextBoxList.Count() > 0) ((TextBox)OffsetTextBoxList[0]).ReadOnly = ReadOnly;
            }
            return;

        }

        /// <summary>
        /// The LED version of SetOffsetReadOnly. Boxes are editable only when the LED radio is
        /// selected and auto LED is off, matching SaveCalibLED.
        /// </summary>
        private void SetLEDReadOnly( bool ReadOnly)
        {

            if (!radioLEDDisplayLED.Checked || checkAutoLED.Checked) ReadOnly = true;

            int NumRows = Program.mf.GetController().ControllerEO.NumRowsPerAnalyte;
            int NumColumns = Program.mf.GetController().ControllerEO.NumColumnsPerAnalyte;

            for (int Row = 0; Row < NumRows; Row++)
            {
                for (int Col = 0; Col < NumColumns; Col++)
                {
                    string NPOCTextBoxName = "text" + (Convert.ToChar(Row + 0x41)).ToString() + (Col + 1).ToString();
                    Control[] NPOCTextBoxList = this.Controls.Find(NPOCTextBoxName, true);
                    if (NPOCTextBoxList.Count() > 0) ((TextBox)NPOCTextBoxList[0]).ReadOnly = ReadOnly;
                }
            }

            return;
        }

        /// <summary>
        /// Copies the well grid into the in-memory calibration for _currentLEDAnalyte only. Unlike
        /// SetManualLEDVAlue, nothing is sent to the board.
        /// </summary>
        private void SaveCalibLED()
        {
            if (!checkAutoLED.Checked && radioLEDDisplayLED.Checked)
            {
                int NumRows = Program.mf.GetController().ControllerEO.NumRowsPerAnalyte;
                int NumColumns = Program.mf.GetController().ControllerEO.NumColumnsPerAnalyte;

                string AnalyteName = _currentLEDAnalyte;

                for (int Row = 0; Row < NumRows; Row++)
                {
                    for (int Col = 0; Col < NumColumns; Col++)
                    {
                        string NPOCTextBoxName = "text" + (Convert.ToChar(Row + 0x41)).ToString() + (Col + 1).ToString();
                        Control[] NPOCTextBoxList = this.Controls.Find(NPOCTextBoxName, true);
                        if (NPOCTextBoxList.Count() > 0)
                        {
                            long Value = Program.GetLongFromTextBox((TextBox)NPOCTextBoxList[0]);
                            // Row and Col are stored unmapped, as in SetManualLEDVAlue. A box
                            // missing from the layout leaves its well's stored value unchanged.
                            Program.mf.GetController().SetLedValueInCalibration(AnalyteName, Row, Col, (int)Value);
                        }

                    }
                }

            }
       
        }

        /// <summary>
        /// Copies the offset boxes into the calibration of _currentOffsetAnalyte. Col here is the
        /// zero-based channel number, and no hardware write is made.
        /// </summary>
        private void SaveOffsets()
        {
          
            // Displayed dark emission values and automatic offsets are never written back.
            if (!checkAutoOffset.Checked && radioOffsetDisplayOffset.Checked)
            {
               
                int NumChannels = Program.mf.GetController().ControllerEO.NumChannelsPerAnalyte;
                string AnalyteName = _currentOffsetAnalyte;

              
                for (int Col = 0; Col < NumChannels; Col++)
                {
                    string OffsetTextBoxName = "textOffsetCh" + (Col + 1).ToString();
                    Control[] OffsetTextBoxList = this.Controls.Find(OffsetTextBoxName, true);
                    if (OffsetTextBoxList.Count() > 0)
                    {
                       
                        long Value = Program.GetLongFromTextBox((TextBox)OffsetTextBoxList[0]);
                        Program.mf.GetController().SetOffsetInCalibration(AnalyteName, Col, (int)Value);
                       
                    }
                }

            }
        }

        /// <summary>
        /// Each of these five handlers first checks the text as an integer, then caps it at 65000.
        /// Typing 70000 rewrites the box to "65000", and that raises TextChanged once more, which
        /// finds the value within the cap and stops.
        /// </summary>
        private void textDarkOffset_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textDarkOffset, false);
            if (Program.GetLongFromTextBox(textDarkOffset) > 65000) textDarkOffset.Text = "65000";

        }

        private void textO2Target_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textO2Target, false);
            if (Program.GetLongFromTextBox(textO2Target) > 65000) textO2Target.Text = "65000";
        }

        private void textPHTarget_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textPHTarget, false);
            if (Program.GetLongFromTextBox(textPHTarget) > 65000) textPHTarget.Text = "65000";
        }

        private void textCO2Target_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textCO2Target, false);
            if (Program.GetLongFromTextBox(textCO2Target) > 65000) textCO2Target.Text = "65000";
        }

        private void textMaxLED_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textMaxLED, false);
            if (Program.GetLongFromTextBox(textMaxLED) > 65000) textMaxLED.Text = "65000";
        }

        /// <summary>
        /// Here the tolerance is only checked as a number; the 1..100 clamp is applied in SaveInfo.
        /// </summary>
        private void textTolerance_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateDouble(textTolerance, false);
        }

        /// <summary>
        /// The offset channel handlers only check that the text is an integer. Unlike the target
        /// boxes, they have no 65000 cap.
        /// </summary>
        private void textOffsetCh1_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetCh1, false);
        }

        private void textOffsetCh2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetCh2, false);
        }

        private void textOffsetCh3_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetCh3, false);
        }

        private void textOffsetCh4_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetCh4, false);
        }

        private void textOffsetCh5_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetCh5, false);
        }

        private void textOffsetCh6_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetCh6, false);
        }

        private void textOffsetCh7_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetCh7, false);
        }

        private void textOffsetCh8_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetCh8, false);
        }

        private void textOffsetCh9_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetCh9, false);
        }

        private void textOffsetCh10_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetCh10, false);
        }

        private void textOffsetCh11_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetCh11, false);
        }

        private void textOffsetCh12_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textOffsetCh12, false);
        }

        /// <summary>
        /// The well boxes get the same integer-only check, also without the 65000 cap.
        /// FillLEDCalibration, SetLEDReadOnly and SaveCalibLED find these boxes by the same
        /// composed names.
        /// </summary>
        private void textA1_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA1, false);
        }

        private void textA2_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textA2, false);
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
    }
}
