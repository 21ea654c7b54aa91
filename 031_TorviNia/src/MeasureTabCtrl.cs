/*
 * Shows the current assay's protocol as an indented list, lets the user edit it, checks and starts
 * a run on the instrument controller, and follows that run through controller events. Fill
 * rebuilds the list from myMeasureAssay and records in _CommandPosition the row of each
 * instruction's header; the selection handler, the edit buttons and EnableButtons all work from
 * that map and _CurrentCommand. buttonStart_Click validates the protocol, clones and saves the
 * assay, and passes its instructions to the controller's DoProtocol. While _running is true, the
 * event handlers move the list selection, refresh the tick, rate and calibration counts, and on
 * the RunProtocol end action restore the Start button. Init must run before any of these events
 * are shown here, and Cleanup removes the same subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Practices.ServiceLocation;

using XFE.Infrastructure.Interfaces.Services;

namespace TorviNia
{
    public partial class MeasureTabCtrl : UserControl
    {
        #region private variables
        /// <summary>
        /// Descriptor whose layout SetDescriptor last applied. Fill compares it with the
        /// controller's descriptor, so the relative layout moves run only when the descriptor
        /// differs.
        /// </summary>
        XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor _CurrentDescriptor;


        /// <summary>
        /// Position key of the instruction selected in the list. The End row has key Count + 1, and
        /// -1 tells the next Fill to select End. The code treats positions as 1-based and uses
        /// _CurrentCommand - 1 as the index into Protocol.Instructions.
        /// </summary>
        int _CurrentCommand;
        int _NumCommands;
        string _SaveFileName;

        /// <summary>
        /// Maps each instruction's Position, plus Count + 1 for End, to the list row of its header
        /// line, as built by Fill. Detail rows such as Num Cycles, Mix or Wait have no entry, and
        /// that is how the selection handler tells a header row from a detail row.
        /// </summary>
        Dictionary<int, int> _CommandPosition;
        /// <summary>
        /// Row that was selected before the current change. Comparing the new row with it gives the
        /// direction the user moved, up or down.
        /// </summary>
        int _previousIndex;

        /// <summary>
        /// Set to false while the selection handler moves the selection itself, so the nested
        /// SelectedIndexChanged that this raises returns at once instead of stepping a second time.
        /// </summary>
        bool _doItemChange;
        bool _doBackgroundCorrection;
        /// <summary>
        /// Name returned when the runtime file of a finished run is converted into an analysis
        /// file.
        /// </summary>
        string _ResultFileName;

        #endregion

        #region internal variables

        /// <summary>
        /// Assay that this tab shows, edits and runs. When it is null, Fill and EnableTab take the
        /// main form's current assay instead. buttonStart_Click relies on this to drop an
        /// incompatible assay.
        /// </summary>
        public XFE.Client.Domain.Assay.XfeAssay myMeasureAssay;

        /// <summary>
        /// List row of the step the controller is running. OnProtocolItemChangeEvent moves it one
        /// row per phase event and then selects that row.
        /// </summary>
        int _CurrentRunningCommand;
        /// <summary>
        /// Row that each cycle's End or LoopEnd returns to, so the next LoopStart lands on the Num
        /// Cycles row again.
        /// </summary>
        int _CurrentLoopIndex;
        /// <summary>
        /// Furthest row the running selection has reached. A new instruction starts counting from
        /// here, so its first step follows the last row of the instruction before it.
        /// </summary>
        int _LastPosition;
        /// <summary>
        /// Instruction number from the last protocol item event. It is reset to -1 for each run, so
        /// the first event always counts as a new instruction.
        /// </summary>
        int _LastCommand;
        /// <summary>
        /// Set by an Inject event whose instruction measures afterwards. The following LoopStart
        /// then steps one row less, because the Inject event has already moved onto the header row.
        /// </summary>
        bool _reducebyonenext;
        bool _defaultHideTaberCalc;

        /// <summary>
        /// Tracks whether the Abort button is shown. It is set together with the button's
        /// visibility when a run starts, when a save fails and when a run ends.
        /// </summary>
        public bool _AbortVisible;
        /// <summary>
        /// True from just before a run is handed to the controller until its RunProtocol end
        /// action, or until a failed runtime save resets it. The event handlers act only while it
        /// is set, the selection handler ignores changes while it is set, and Start refuses a
        /// second run.
        /// </summary>
        public bool _running;

        #endregion

        #region Constructor
        /// <summary>
        /// With _CurrentCommand at -1 the first Fill selects End. The descriptor starts as xfe96,
        /// so the first Fill calls SetDescriptor only for a different controller.
        /// </summary>
        public MeasureTabCtrl()
        {
            InitializeComponent();
            _CurrentCommand = -1;
            _running = false;
            _SaveFileName = "";
            _AbortVisible = false;
            _CurrentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe96;

            _CommandPosition = new Dictionary<int, int>();

            // Selection handling is active except while the handler itself is repositioning the
            // list.
            _doItemChange = true;
            _doBackgroundCorrection = true;
            // Left null so that the first Fill or EnableTab binds the tab to the main form's
            // current assay.
            myMeasureAssay = null;
            _reducebyonenext = false;
         
        }
        #endregion
      
        #region Public methods

        /// <summary>
        /// this method subscribes the tab to the controller events.
        /// </summary>
        public void Init()
        {
            // Tick, controller-action and calibration events are delivered on a background thread,
            // and their handlers change controls through the Program helpers. Protocol item
            // changes use the default thread option.
            Program.mf.EventAggregator.GetEvent<XFE.Infrastructure.Events.NewTickEvent_BG>().Subscribe(OnNewTickEvent, Microsoft.Practices.Prism.Events.ThreadOption.BackgroundThread);
            Program.mf.EventAggregator.GetEvent<XFE.Infrastructure.Events.ProtocolItemChangeEvent_BG>().Subscribe(OnProtocolItemChangeEvent);
            Program.mf.EventAggregator.GetEvent<XFE.Infrastructure.Events.ControllerActionChangeEvent_BG>().Subscribe(OnControllerActionCompletionStatusEvent, Microsoft.Practices.Prism.Events.ThreadOption.BackgroundThread);
            Program.mf.EventAggregator.GetEvent<XFE.Infrastructure.Events.ControllerCalibrationCompletedEvent_BG>().Subscribe(OnControllerCalibrationCompletedEvent, Microsoft.Practices.Prism.Events.ThreadOption.BackgroundThread);


        }
        /// <summary>
        /// Stores false for UseAKOSOxygenAlgorithm, then removes the four subscriptions made by
        /// Init. It passes the same handler methods so that each one matches its subscription.
        /// </summary>
        public void Cleanup()
        {
            Program.mf.ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.UseAKOSOxygenAlgorithm, false.ToString(), "");
            Program.mf.EventAggregator.GetEvent<XFE.Infrastructure.Events.NewTickEvent_BG>().Unsubscribe(OnNewTickEvent);
            Program.mf.EventAggregator.GetEvent<XFE.Infrastructure.Events.ProtocolItemChangeEvent_BG>().Unsubscribe(OnProtocolItemChangeEvent);
            Program.mf.EventAggregator.GetEvent<XFE.Infrastructure.Events.ControllerActionChangeEvent_BG>().Unsubscribe(OnControllerActionCompletionStatusEvent);
            Program.mf.EventAggregator.GetEvent<XFE.Infrastructure.Events.ControllerCalibrationCompletedEvent_BG>().Unsubscribe(OnControllerCalibrationCompletedEvent);
        }
        /// <summary>
        /// This method fills the tab with content of the current protocol 
        /// </summary>
        public void Fill()
        {
            // Every row is rebuilt, so row numbers kept from an earlier Fill no longer describe
            // the list after this point.
            listBoxCommands.Items.Clear();

            // The layout moves in SetDescriptor are relative, so they run only when the controller
            // reports a descriptor other than the one last applied.
            if (_CurrentDescriptor != Program.mf.GetController().Descriptor)
            {
                SetDescriptor(Program.mf.GetController().Descriptor);
            }

            _CommandPosition.Clear();
            // Detail rows are indented with spaces: four for Num Cycles, Commands and Equilibrate,
            // and seven for the phase rows beneath them.
            string offset  = "    ";
            string offsetS = "       ";

            if (myMeasureAssay == null)
            {
                myMeasureAssay = Program.mf.myCurrentAssay;
            }

            Program.SetText(textAssayName, myMeasureAssay.Name);
            // The file name is shown only once the assay holds tick data. An assay without ticks
            // shows an empty name.
            if (myMeasureAssay.AssayDataSet.PlateTickDataSets.Count() > 0)
            {
                Program.SetText(textFileName, myMeasureAssay.FileName);
            }
            else
            {
                Program.SetText(textFileName, "");
            }

            // The End row is keyed as lastIndex + 1, so with two instructions End gets key 3.
            int lastIndex = myMeasureAssay.Protocol.Instructions.Count;


            foreach (XFE.Client.Domain.Assay.Protocol.InstructionBase ins in myMeasureAssay.Protocol.Instructions)
            {
                if (ins is XFE.Client.Domain.Assay.Protocol.CalibrationInstruction)
                {
                    // The row count is read before the header is added, so the stored value is the
                    // index of that header row. Dictionary.Add throws ArgumentException if two
                    // instructions share a Position.
                    _CommandPosition.Add(ins.Position, listBoxCommands.Items.Count);

                    XFE.Client.Domain.Assay.Protocol.CalibrationInstruction cal = ins as XFE.Client.Domain.Assay.Protocol.CalibrationInstruction;
                    listBoxCommands.Items.Add("Calibrate");
                    // A calibration takes one row, or two when it equilibrates afterwards.
                    if (cal.EqualibrateAfterCalibrate)
                    {
                        listBoxCommands.Items.Add(offset + "Equilibrate");
                    }
                }
                else if (ins is XFE.Client.Domain.Assay.Protocol.MeasurementInstruction)
                {
                    _CommandPosition.Add(ins.Position, listBoxCommands.Items.Count);

                    XFE.Client.Domain.Assay.Protocol.MeasurementInstruction mea = ins as XFE.Client.Domain.Assay.Protocol.MeasurementInstruction;
                    // A measurement gets a header row and a Num Cycles row, plus one row for each
                    // phase with a positive duration. Phases of zero length get no row.
                    listBoxCommands.Items.Add("Measurement " + mea.InstructionName);
                    listBoxCommands.Items.Add(offset + "Num Cycles: " + mea.LoopCount.ToString());
                    if (mea.MixTime.TotalSeconds > 0)
                    {
                        // Durations are shown in minutes from TotalMinutes, so a 90-second mix
                        // reads Mix 1.5 min.
                        listBoxCommands.Items.Add(offsetS + "Mix " + mea.MixTime.TotalMinutes.ToString() + " min");
                    }
                    if (mea.WaitTime.TotalSeconds > 0)
                    {
                        listBoxCommands.Items.Add(offsetS + "Wait " + mea.WaitTime.TotalMinutes.ToString() + " min");
                    }
                    if (mea.MeasureTime.TotalSeconds > 0)
                    {
                        listBoxCommands.Items.Add(offsetS + "Meas " + mea.MeasureTime.TotalMinutes.ToString() + " min");
                    }


                }
                else if (ins is XFE.Client.Domain.Assay.Protocol.InjectionInstruction)
                {
                    XFE.Client.Domain.Assay.Protocol.InjectionInstruction inj = ins as XFE.Client.Domain.Assay.Protocol.InjectionInstruction;

                    _CommandPosition.Add(ins.Position, listBoxCommands.Items.Count);

                    // Each port adds a leading space and its letter, so ports A and C give " A C"
                    // and a header such as "Inject X Ports:  A C". A port value other than A to D
                    // adds nothing.
                    string ports = "";
                    foreach (XFE.Client.Domain.Assay.Protocol.PortLocations p in inj.AssociatedPorts)
                    {
                        if (p == XFE.Client.Domain.Assay.Protocol.PortLocations.A)
                        {
                            ports = ports + " A";
                        }
                        else if (p == XFE.Client.Domain.Assay.Protocol.PortLocations.B)
                        {
                            ports = ports + " B";
                        }
                        else if (p == XFE.Client.Domain.Assay.Protocol.PortLocations.C)
                        {
                            ports = ports + " C";
                        }
                        else if (p == XFE.Client.Domain.Assay.Protocol.PortLocations.D)
                        {
                            ports = ports + " D";
                        }
                    }



                    listBoxCommands.Items.Add("Inject " + inj.InstructionName + " Ports: " + ports);
                    // Cycle and phase rows appear only for injections that measure afterwards.
                    // Otherwise the injection is a single row.
                    if (inj.MeasureAfterInjection)
                    {
                        listBoxCommands.Items.Add(offset + "Num Cycles: " + inj.LoopCount.ToString());
                        if (inj.MixTime.TotalSeconds > 0)
                        {
                            listBoxCommands.Items.Add(offsetS + "Mix " + inj.MixTime.TotalMinutes.ToString() + " min");
                        }
                        if (inj.WaitTime.TotalSeconds > 0)
                        {
                            listBoxCommands.Items.Add(offsetS + "Wait " + inj.WaitTime.TotalMinutes.ToString() + " min");
                        }
                        if (inj.MeasureTime.TotalSeconds > 0)
                        {
                            listBoxCommands.Items.Add(offsetS + "Measure " + inj.MeasureTime.TotalMinutes.ToString() + " min");
                        }
                    }
                }
                else if (ins is XFE.Client.Domain.Assay.Protocol.CustomCycleInstruction)
                {
                    _CommandPosition.Add(ins.Position, listBoxCommands.Items.Count);

                    XFE.Client.Domain.Assay.Protocol.CustomCycleInstruction cu = ins as XFE.Client.Domain.Assay.Protocol.CustomCycleInstruction;

                    // A custom cycle always gets a header row and a Commands row. After that it
                    // gets one row per command, except that measure, mix and wait commands of zero
                    // duration are skipped, and command types not listed here add no row.
                    listBoxCommands.Items.Add("Custom " + cu.InstructionName);
                    listBoxCommands.Items.Add(offset + "Commands: ");

                    foreach (XFE.Client.Domain.Assay.Protocol.Commands.InstrumentCommandBase c in cu.InstrumentCommands)
                    {
                        if (c is XFE.Client.Domain.Assay.Protocol.Commands.MeasureCommand)
                        {
                            XFE.Client.Domain.Assay.Protocol.Commands.MeasureCommand comm = c as XFE.Client.Domain.Assay.Protocol.Commands.MeasureCommand;
                            if (comm.Duration.TotalSeconds > 0)
                            {
                                listBoxCommands.Items.Add(offsetS + "Measure " + comm.Duration.TotalMinutes.ToString() + " min");
                            }
                        }
                        else if (c is XFE.Client.Domain.Assay.Protocol.Commands.MixCommand)
                        {
                            XFE.Client.Domain.Assay.Protocol.Commands.MixCommand comm = c as XFE.Client.Domain.Assay.Protocol.Commands.MixCommand;
                            if (comm.Duration.TotalSeconds > 0)
                            {
                                listBoxCommands.Items.Add(offsetS + "Mix " + comm.Duration.TotalMinutes.ToString() + " min");

                            }
                        }
                        else if (c is XFE.Client.Domain.Assay.Protocol.Commands.WaitCommand)
                        {
                            XFE.Client.Domain.Assay.Protocol.Commands.WaitCommand comm = c as XFE.Client.Domain.Assay.Protocol.Commands.WaitCommand;
                            if (comm.Duration.TotalSeconds > 0)
                            {
                                listBoxCommands.Items.Add(offsetS + "Wait " + comm.Duration.TotalMinutes.ToString() + " min");
                            }
                        }
                        else if (c is XFE.Client.Domain.Assay.Protocol.Commands.InterruptCommand)
                        {
                            listBoxCommands.Items.Add(offsetS + "Interrupt");
                        }
                        else if (c is XFE.Client.Domain.Assay.Protocol.Commands.CalculationCommand)
                        {
                            listBoxCommands.Items.Add(offsetS + "Calculate");
                        }
                        else if (c is XFE.Client.Domain.Assay.Protocol.Commands.TemperatureCommand)
                        {
                            // The target is formatted with two decimals, so 37 shows as 37.00,
                            // followed by the heater status name.
                            listBoxCommands.Items.Add(offsetS + "Temperature " + (c as XFE.Client.Domain.Assay.Protocol.Commands.TemperatureCommand).Target.ToString("F2") + "˚C Heater: " + (c as XFE.Client.Domain.Assay.Protocol.Commands.TemperatureCommand).HeaterStatus.ToString());
                        }
                    }


                }
            }

            // End is always the last row.
            listBoxCommands.Items.Add("End");

            // Items.Count - 1 is the End row that was just added.
            _CommandPosition.Add(lastIndex+1, listBoxCommands.Items.Count - 1);

            // After a reset to -1, End is selected and _previousIndex is set to match. Otherwise
            // the stored instruction is selected again, which requires _CurrentCommand to still be
            // a key of the rebuilt map; if it is not, the lookup throws KeyNotFoundException.
            if (_CurrentCommand == -1)
            {
                _CurrentCommand = lastIndex+1;
                // Setting SelectedIndex raises SelectedIndexChanged, and unless a run is in
                // progress the handler also updates _CurrentCommand and _previousIndex.
                listBoxCommands.SelectedIndex = _CommandPosition[lastIndex + 1];
                _previousIndex = _CommandPosition[lastIndex + 1];

            }
            else
            {
                listBoxCommands.SelectedIndex = _CommandPosition[_CurrentCommand];
            }


            // The light turns green when the controller reports O2 calibration done for index 0.
            // The valid count is the number of wells, out of NumWellsPerAnalyte, whose LED
            // calibration quality is Good. For example, 96 wells of which 3 are not Good shows 93.
            if ((bool)Program.mf.GetController().GetCurrentCalibrationValue("O2", "CalibrationDone", 0))
            {
                lightO2CalibStatus.BackColor = Color.Lime;
                int numWells = 0;
                for (int i = 0; i < Program.mf.GetController().ControllerEO.NumWellsPerAnalyte; i++)
                {
                    if ((XFE.Client.Domain.CalibrationQuality)Program.mf.GetController().GetCurrentCalibrationValue("O2", "LEDCalibrationQuality", i) == XFE.Client.Domain.CalibrationQuality.Good)
                    {
                        numWells++;
                    }
                }

                textNumO2Valid.Text = numWells.ToString();
            }
            else
            {
                // Without a finished calibration the light turns red and the count is 0, whatever
                // the per-well quality values are.
                lightO2CalibStatus.BackColor = Color.Red;
                textNumO2Valid.Text = "0";
            }

            // pH uses the same rule as O2.
            if ((bool)Program.mf.GetController().GetCurrentCalibrationValue("pH", "CalibrationDone", 0))
            {
                lightPHCalibStatus.BackColor = Color.Lime;
                int numWells = 0;
                for (int i = 0; i < Program.mf.GetController().ControllerEO.NumWellsPerAnalyte; i++)
                {
                    if ((XFE.Client.Domain.CalibrationQuality)Program.mf.GetController().GetCurrentCalibrationValue("pH", "LEDCalibrationQuality", i) == XFE.Client.Domain.CalibrationQuality.Good)
                    {
                        numWells++;
                    }
                }

                textNumPHValid.Text = numWells.ToString();
            }
            else
            {
                lightPHCalibStatus.BackColor = Color.Red;
                textNumPHValid.Text = "0";
            }

            // CO2 uses the same rule as O2, although its group box starts hidden.
            if ((bool)Program.mf.GetController().GetCurrentCalibrationValue("CO2", "CalibrationDone", 0))
            {
                lightCO2CalibStatus.BackColor = Color.Lime;
                int numWells = 0;
                for (int i = 0; i < Program.mf.GetController().ControllerEO.NumWellsPerAnalyte; i++)
                {
                    if ((XFE.Client.Domain.CalibrationQuality)Program.mf.GetController().GetCurrentCalibrationValue("CO2", "LEDCalibrationQuality", i) == XFE.Client.Domain.CalibrationQuality.Good)
                    {
                        numWells++;
                    }
                }

                textNumCO2Valid.Text = numWells.ToString();
            }
            else
            {
                lightCO2CalibStatus.BackColor = Color.Red;
                textNumCO2Valid.Text = "0";
            }

            // These counts come from the assay's data set. OnNewTickEvent recomputes them during a
            // run.
            int numTicks = myMeasureAssay.AssayDataSet.PlateTickDataSets.Count();
            int numRates = myMeasureAssay.AssayDataSet.RateSpans.Count();


            Program.SetText(textNumTicks, numTicks.ToString());
            Program.SetText(textNumRates, numRates.ToString());


            // Assigning the text raises textAtmPressure_TextChanged, which validates it. The value
            // is written back to the controller only when the box loses focus.
            Program.SetText(textAtmPressure, Program.mf.GetController().DefaultAtmPressure.ToString());

            // The stored oxygen algorithm setting picks which hidden radio button is checked.
            // buttonStart_Click later writes UseAKOS.Checked back to this setting.
            bool choice = Program.mf.ConfigurationService.Get<bool>(ConfigurationSetting.UseAKOSOxygenAlgorithm);

            UseAKOS.Visible = false;  //choice is made in assay settings, default is LEAP for now
            UseLEAP.Visible = false;

            if (choice)
            {
                UseAKOS.Checked = true;
            }
            else
            {
                UseLEAP.Checked = true;
            }


            // Runs last so that the button states match the _CurrentCommand set above.
            EnableButtons();

        }

        public void SaveInfo()
        {
        }


   


        /// <summary>
        /// Switches the editing and run controls on or off together.
        /// </summary>
        public void EnableTab(bool Enable)
        {


            // Same fallback as Fill: without an assay of its own, the tab takes the main form's
            // current assay.
            if (myMeasureAssay == null) myMeasureAssay = Program.mf.myCurrentAssay;

            // With no tick data there is nothing to view, save or adjust, so these six buttons
            // stay disabled even when the tab is enabled. When Enable is false they are disabled
            // in either branch.
            if (myMeasureAssay.AssayDataSet.PlateTickDataSets.Count() == 0 && Enable == true)
            {
               
                Program.SetEnabled(buttonO2Settings, false);
                Program.SetEnabled(buttonCO2Settings, false);
                Program.SetEnabled(buttonPHSettings, false);
                Program.SetEnabled(buttonSettings, false);
                Program.SetEnabled(buttonExport, false);
                Program.SetEnabled(buttonViewData, false);
            
            }
            else
            {
                
                Program.SetEnabled(buttonO2Settings, Enable);
                Program.SetEnabled(buttonCO2Settings, Enable);
                Program.SetEnabled(buttonPHSettings, Enable);
                Program.SetEnabled(buttonSettings, Enable);
                Program.SetEnabled(buttonExport, Enable);
                Program.SetEnabled(buttonViewData, Enable);
            }



           
            // These controls follow Enable whether or not the assay has data.
            Program.SetEnabled(buttonModify , Enable);
            Program.SetEnabled(buttonDelete , Enable);
            Program.SetEnabled(buttonClear  , Enable);
            Program.SetEnabled(buttonAdd    , Enable);
            Program.SetEnabled(listBoxCommands, Enable);
            Program.SetEnabled(buttonBackground , Enable); 
            Program.SetEnabled(buttonStart , Enable);
            Program.SetEnabled(buttonLoadProtocol, Enable);
            Program.SetEnabled(buttonSaveProtocol, Enable);
            Program.SetEnabled(textAtmPressure, Enable);
            Program.SetEnabled(textDwellTime, Enable);
            Program.SetEnabled(EquilibrationSettings, Enable);
            Program.SetEnabled(PreCalibrationSettings, Enable);
            Program.SetEnabled(buttonSettings, Enable);
            Program.SetEnabled(buttonImport, Enable);
            Program.SetEnabled(buttonClearP, Enable);
            Program.SetEnabled(textAssayName, Enable);
            Program.SetEnabled(UseAKOS, Enable);
            Program.SetEnabled(UseLEAP, Enable);
      }
        /// <summary>
        /// Hide set to true hides the Abort button, and false shows it.
        /// </summary>
        public void HideAbort(bool Hide)
        {
            Program.SetVisible(buttonAbort,!Hide);
        }

      

        #endregion

        #region Private methods

        private void buttonSettings_Click(object sender, EventArgs e)
        {
            // The measurement settings for the current assay are edited in a modal dialog that is
            // disposed once it closes.
            MeasurementsSettings MSettings = new MeasurementsSettings(myMeasureAssay);
            MSettings.ShowDialog();
            MSettings.Dispose();
        }

        private void buttonViewData_Click(object sender, EventArgs e)
        {
            // The data viewer opens non-modally, so the tab stays usable while it is open.
            ViewData vdata = new ViewData(myMeasureAssay);
            vdata.Show();
        }

        private void buttonClearP_Click(object sender, EventArgs e)
        {
            // Removal runs from the last index down, so each remaining index still points at the
            // same instruction while the list shrinks.
            for (int i = myMeasureAssay.Protocol.Instructions.Count - 1; i >= 0;i-- )
            {
                XFE.Client.Domain.Assay.AssayHelper.RemoveInstruction(myMeasureAssay, i);
            }

            // With -1, Fill selects the End row, which is the only row left.
            _CurrentCommand = -1;

            Fill();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // position is the 0-based index of the selected instruction. With End selected,
            // _CurrentCommand is Count + 1 and -1 is passed instead. For example, with three
            // instructions, selecting the second gives 1 and selecting End gives -1.
            int position = _CurrentCommand - 1;

            if (_CurrentCommand > myMeasureAssay.Protocol.Instructions.Count)
            {
                position = -1;
            }

            InsertCommand ICommand = new InsertCommand(position);

            // Monitoring stays paused while the dialog is open and the list is rebuilt, and is
            // resumed afterwards.
            Program.mf.PauseMonitoring(true);

            ICommand.ShowDialog();
            ICommand.Dispose();

            Fill();

            Program.mf.PauseMonitoring(false);
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            _CurrentCommand = -1;

            // A fresh assay from the instrument is given to the main form, the controller and this
            // tab, so all three refer to the same object before Fill shows it.
            Program.mf.myCurrentAssay = (Program.mf.myInstrument.CreateAssay() as XFE.Client.Domain.Assay.XfeAssay);
            Program.mf.GetController().CurrentAssay = Program.mf.myCurrentAssay;
            myMeasureAssay = Program.mf.myCurrentAssay;
            Program.mf.FileManager.Close(myMeasureAssay, false);

            Fill();


            // A new assay has no ticks, so the data buttons are turned off after Fill.
            Program.SetEnabled(buttonO2Settings, false);
            Program.SetEnabled(buttonCO2Settings, false);
            Program.SetEnabled(buttonPHSettings, false);
            Program.SetEnabled(buttonExport, false);
            Program.SetEnabled(buttonViewData, false);
            
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // The check excludes End, whose key Count + 1 gives index Count. Only a real
            // instruction is removed.
            if (_CurrentCommand - 1 < myMeasureAssay.Protocol.Instructions.Count)
            {
                XFE.Client.Domain.Assay.AssayHelper.RemoveInstruction(myMeasureAssay, _CurrentCommand - 1);

                // The selection moves to the previous instruction and is clamped to 1 when the
                // first one is deleted. For example, deleting position 3 selects position 2, and
                // deleting position 1 keeps 1.
                _CurrentCommand = _CurrentCommand - 1;
                if (_CurrentCommand == 0) _CurrentCommand = 1;
                // This is read from the map before Fill rebuilds it. Rows above the removed
                // instruction keep their indexes, so the stored row still belongs to the header
                // that will be selected.
                _previousIndex = _CommandPosition[_CurrentCommand];

                Fill();
            }

        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            // Acts only during a run. The button is disabled at once, so further clicks send no
            // more requests. Start comes back only through the RunProtocol end action handler.
            if (_running)
            {
                Program.SetEnabled(buttonAbort, false);
                Program.mf.GetController().AbortAction();
            }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {

            // A run already in progress makes Start do nothing.
            if (_running)
            {
                return;
            }

            // The checks run in this order: duration limit, plate size, background wells,
            // ungrouped wells, cartridge reuse, minimum measure time and minimum mix time. The
            // group of ungrouped wells and the controller's CurrentAssay are set before the
            // cartridge and timing checks, so they stay set if one of those checks returns.
            TimeSpan totalAssayTime = XFE.Client.Domain.Assay.AssayHelper.GetAssayTotalTimeDuration(myMeasureAssay);
            int assaylimit = (Program.mf.ConfigurationService.InstrumentConfigurationData as XFE.Client.Domain.Instrument.XfeConfigurationData).AssayDurationLimit;


            // The limit is in hours and is compared with TotalHours, so a 5.5-hour assay is
            // refused against a limit of 5.
            if (totalAssayTime.TotalHours > assaylimit)
            {
                MessageBox.Show("Please modify the Instrument Protocol to reduce the total time for this assay. The maximum total time for an assay is " + assaylimit.ToString() + " hours.", "Error", MessageBoxButtons.OK);
                return;


            }
            //check aay file..
            if (Program.mf.GetController().ControllerEO.NumColumnsPerAnalyte != myMeasureAssay.Plate.ColumnCount ||
                Program.mf.GetController().ControllerEO.NumRowsPerAnalyte != myMeasureAssay.Plate.RowCount)
            {
                // Setting myMeasureAssay to null makes Fill take the main form's current assay
                // instead.
                MessageBox.Show("The current assay is not compatible with the instrument. Resetting to last valid assay.");


                myMeasureAssay = null;
                Fill();
                return;

            }

            var wellList = XFE.Client.Domain.Assay.AssayHelper.GetBackgroundWells(myMeasureAssay, null);
            if (wellList.Count == 0)
            {
                // This is only a prompt: Yes carries on without background wells.
                if (MessageBox.Show("The current assay does not have any background wells. Do you want to continue?", "Message", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }

            int numRows = Program.mf.GetController().ControllerEO.NumRowsPerAnalyte;
            int numCols = Program.mf.GetController().ControllerEO.NumColumnsPerAnalyte;


            // position walks the plate row by row, so with numCols 12 the well at row 1, column 2
            // is position 14.
            int position = 0;


            List<int> wells = new List<int>();

            for (int row = 0; row < numRows; row++)
            {
                for (int col = 0; col < numCols; col++)
                {
                    // Only wells that are not in any group are collected.
                    if (XFE.Client.Domain.Assay.AssayHelper.GetGroupForWell(myMeasureAssay, position) == null)
                    {
                        wells.Add(position);
                    }
                    position++;
                }
            }

            // All the collected wells go into one new group named Group1.
            XFE.Client.Domain.Assay.AssayHelper.AddGroup(myMeasureAssay, "Group1", null, null, null, null, wells);


            Program.mf.GetController().CurrentAssay = myMeasureAssay;


            _CurrentRunningCommand = -1;
            // A calibration instruction anywhere in the protocol is what makes the cartridge
            // question apply.
            bool showPhChambers = false;
            foreach (XFE.Client.Domain.Assay.Protocol.InstructionBase ins in myMeasureAssay.Protocol.Instructions)
            {
                if (ins is XFE.Client.Domain.Assay.Protocol.CalibrationInstruction)
                {
                    showPhChambers = true;
                }
            }

            bool instrumentInitialized = false;

            // With a cartridge present and a calibration to run, Yes reuses the cartridge and
            // passes instrumentInitialized = true to DoProtocol. No ends Start with a request to
            // unload it first.
            if ((Program.mf.GetController().CartridgeDetected) && (showPhChambers))
            {
                if (MessageBox.Show("Do you want to use the cartridge currently installed?", "Message", MessageBoxButtons.YesNo) == DialogResult.No)
                {

                    MessageBox.Show("A cartridge is already loaded. Please unload it first.");
                    return;

                }
                else
                {
                    instrumentInitialized = true;
                }

            }

            // The instrument type's minimum times are taken in seconds, to match the TotalSeconds
            // comparisons below.
            double MinMixTime = Program.mf.GetController().InstrumentType.MinMixTime.TotalSeconds;
            double MinMeasTime = Program.mf.GetController().InstrumentType.MinMeasureTime.TotalSeconds;

            bool WarningMixTime = false;
            bool WarningMeasTime = false;

            XFE.Client.Domain.Assay.Protocol.InstructionBase LastInstrut = null;

            // First pass: the first measurement, or injection that measures afterwards, with a
            // measure time below the minimum stops the start outright. The loop breaks as soon as
            // it finds one.
            foreach (XFE.Client.Domain.Assay.Protocol.InstructionBase Instrut in myMeasureAssay.Protocol.Instructions)
            {
                if (Instrut is XFE.Client.Domain.Assay.Protocol.MeasurementInstruction)
                {
                    if ((Instrut as XFE.Client.Domain.Assay.Protocol.MeasurementInstruction).MeasureTime.TotalSeconds < MinMeasTime)
                    {
                        WarningMeasTime = true;
                        break;
                    }
                }

                if (Instrut is XFE.Client.Domain.Assay.Protocol.InjectionInstruction)
                {
                    if ((Instrut as XFE.Client.Domain.Assay.Protocol.InjectionInstruction).MeasureAfterInjection)
                    {
                        if ((Instrut as XFE.Client.Domain.Assay.Protocol.InjectionInstruction).MeasureTime.TotalSeconds < MinMeasTime)
                        {
                            WarningMeasTime = true;
                            break;
                        }
                    }
                }
            }

            if (WarningMeasTime)
            {

                // The error gives the minimum in minutes, for example 3 when the minimum is 180
                // seconds.
                double minMT = Program.mf.GetController().InstrumentType.MinMeasureTime.TotalMinutes;
                MessageBox.Show("Minimum Measurement Time is " + minMT.ToString() + " min.", "Error");
                return;
            }


            // Second pass, which decides the mix-time warning. An instruction with more than one
            // cycle needs its own mix time at or above the minimum. A single-cycle instruction may
            // also count mix commands from the custom cycle just before it.
            foreach (XFE.Client.Domain.Assay.Protocol.InstructionBase Instrut in myMeasureAssay.Protocol.Instructions)
            {
                if (Instrut is XFE.Client.Domain.Assay.Protocol.MeasurementInstruction)
                {
                    if ((Instrut as XFE.Client.Domain.Assay.Protocol.MeasurementInstruction).MixTime.TotalSeconds < MinMixTime && (Instrut as XFE.Client.Domain.Assay.Protocol.MeasurementInstruction).LoopCount > 1)
                    {
                        WarningMixTime = true;
                        break;
                    }
                    if ((Instrut as XFE.Client.Domain.Assay.Protocol.MeasurementInstruction).MeasureTime.TotalSeconds < MinMeasTime)
                    {
                        WarningMeasTime = true;
                        break;
                    }

                    // For example, with a 180 s minimum, a 60 s mix after a custom cycle that
                    // holds a 120 s mix command sums to 180 and passes. The same 60 s as the first
                    // instruction, or after any other kind of instruction, warns.
                    if ((Instrut as XFE.Client.Domain.Assay.Protocol.MeasurementInstruction).MixTime.TotalSeconds < MinMixTime && (Instrut as XFE.Client.Domain.Assay.Protocol.MeasurementInstruction).LoopCount == 1)
                    {
                        if (LastInstrut == null)
                        {
                            WarningMixTime = true;
                            break;
                        }
                        else
                        {
                            double totalMixTime =  (Instrut as XFE.Client.Domain.Assay.Protocol.MeasurementInstruction).MixTime.TotalSeconds;

                            if (LastInstrut is XFE.Client.Domain.Assay.Protocol.CustomCycleInstruction)
                            {
                                foreach (XFE.Client.Domain.Assay.Protocol.Commands.InstrumentCommandBase comm in (LastInstrut as XFE.Client.Domain.Assay.Protocol.CustomCycleInstruction).InstrumentCommands)
                                {
                                    if (comm is XFE.Client.Domain.Assay.Protocol.Commands.MixCommand)
                                    {
                                        totalMixTime = totalMixTime + (comm as XFE.Client.Domain.Assay.Protocol.Commands.MixCommand).Duration.TotalSeconds;
                                    }
                                }
                            }
                            if (totalMixTime < MinMixTime)
                            {
                                WarningMixTime = true;
                                break;
                            }
                        }

                    }
                }

                if (Instrut is XFE.Client.Domain.Assay.Protocol.InjectionInstruction)
                {


                    // Injections that do not measure afterwards are never checked for mix time.
                    if ((Instrut as XFE.Client.Domain.Assay.Protocol.InjectionInstruction).MeasureAfterInjection) 
                    {
                        if ((Instrut as XFE.Client.Domain.Assay.Protocol.InjectionInstruction).MixTime.TotalSeconds < MinMixTime && (Instrut as XFE.Client.Domain.Assay.Protocol.InjectionInstruction).LoopCount > 1)
                        {
                            WarningMixTime = true;
                            break;
                        }
                    }
                    if ((Instrut as XFE.Client.Domain.Assay.Protocol.InjectionInstruction).MeasureAfterInjection)
                    {
                        // Same summing as for single-cycle measurements, with the injection's own
                        // mix time as the starting value.
                        if ((Instrut as XFE.Client.Domain.Assay.Protocol.InjectionInstruction).MixTime.TotalSeconds < MinMixTime && (Instrut as XFE.Client.Domain.Assay.Protocol.InjectionInstruction).LoopCount == 1)
                        {
                            if (LastInstrut == null)
                            {
                                WarningMixTime = true;
                                break;
                            }
                            else
                            {
                                

                                double totalMixTime = (Instrut as XFE.Client.Domain.Assay.Protocol.InjectionInstruction).MixTime.TotalSeconds;

                                if (LastInstrut is XFE.Client.Domain.Assay.Protocol.CustomCycleInstruction)
                                {
                                    foreach (XFE.Client.Domain.Assay.Protocol.Commands.InstrumentCommandBase comm in (LastInstrut as XFE.Client.Domain.Assay.Protocol.CustomCycleInstruction).InstrumentCommands)
                                    {
                                        if (comm is XFE.Client.Domain.Assay.Protocol.Commands.MixCommand)
                                        {
                                            totalMixTime = totalMixTime + (comm as XFE.Client.Domain.Assay.Protocol.Commands.MixCommand).Duration.TotalSeconds;
                                        }
                                    }
                                }
                                if (totalMixTime < MinMixTime)
                                {
                                    WarningMixTime = true;
                                    break;
                                }
                            }
                        }
                    }

                }


                // This is recorded only at the end of each iteration, so the checks above always
                // see the instruction before the current one.
                LastInstrut = Instrut;
            }

            // Unlike a short measure time, a short mix only asks; Yes starts the run anyway.
            if (WarningMixTime)
            {
                double minT = Program.mf.GetController().InstrumentType.MinMixTime.TotalMinutes;
                if (MessageBox.Show("Agilent recommend a minimum Mix Time of " + minT.ToString() + " min. between measurement periods. Do you want to continue?", "Message", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }


            // Row 0 is selected while _running is still false, so the selection handler updates
            // _CurrentCommand before run tracking takes the list over.
            listBoxCommands.SelectedIndex = 0;

            // ClearAssay is applied before the assay is cloned, so the run uses the cleared state.
            XFE.Client.Domain.Assay.AssayHelper.ClearAssay(myMeasureAssay, false, true);

            // The assay takes its name from the text box as it reads when Start is pressed.
            myMeasureAssay.Name = textAssayName.Text;

            // Together with _CurrentRunningCommand = -1 above, this makes the first protocol item
            // event count as a new instruction starting from row -1.
            _LastPosition = -1;
            _LastCommand = -1;

            // From here on, the selection handler ignores changes and the run event handlers start
            // reacting.
            _running = true;
            Program.mf.EnableTab(false);

            // Start and Abort occupy the same place on the control, so one is hidden whenever the
            // other is shown.
            this.buttonStart.Visible = false;
            buttonStart.Enabled = false;
            this.buttonAbort.Visible = true;
            _AbortVisible = true;
            buttonAbort.Enabled = true;



            // Monitoring is switched off with a status text, and the UI thread then blocks for two
            // seconds before the run is prepared.
            Program.mf.SetMonitoringStatus(false, "Running Protocol");
            System.Threading.Thread.Sleep(2000);
            // The radio button choice is stored and then read back, so the O2 calculation method
            // follows the stored setting: false gives LE and true gives AKOS.
            Program.mf.ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.UseAKOSOxygenAlgorithm, UseAKOS.Checked.ToString(), "");
            if (Program.mf.ConfigurationService.Get<bool>(ConfigurationSetting.UseAKOSOxygenAlgorithm) == false)
            {
                myMeasureAssay.AssayDataSet.O2DataModifiers.O2CalculationMethod = XFE.Client.Domain.O2CalculationMethod.LE;
            }
            else
            {
                myMeasureAssay.AssayDataSet.O2DataModifiers.O2CalculationMethod = XFE.Client.Domain.O2CalculationMethod.AKOS;

            }
            // The run works on a clone. The original is closed in the file manager, the clone
            // replaces it in this tab and the main form, and its runtime file is saved before the
            // controller gets it.
            var currentAssay = XFE.Client.Domain.XfeAssaySerializer.Clone(myMeasureAssay);


            Program.mf.FileManager.Close(myMeasureAssay, false);

            Program.mf.myCurrentAssay = myMeasureAssay = currentAssay as XFE.Client.Domain.Assay.XfeAssay;
            // SaveRuntimeFile returns true on success. A failure skips DoProtocol below and puts
            // the buttons and status back as they were before Start.
            bool saveError = !Program.mf.FileManager.SaveRuntimeFile(myMeasureAssay);


            Program.mf.GetController().CurrentAssay = myMeasureAssay;

            // The counters start from zero for the new run and are raised by OnNewTickEvent.
            Program.SetText(textNumTicks, "0");
            Program.SetText(textNumRates, "0");

            // DoProtocol takes the instructions as a list of objects, in protocol order.
            List<object> ProtocolToRun = new List<object>();
            foreach (XFE.Client.Domain.Assay.Protocol.InstructionBase Instrut in myMeasureAssay.Protocol.Instructions)
            {
                ProtocolToRun.Add(Instrut);
            }

            if (!saveError)
            {           
                Program.mf.GetController().DoProtocol(ProtocolToRun,true,null,true,instrumentInitialized);
                
            }
            else
            {   
                // This undoes the run setup from above: _running, the tab, the Start and Abort
                // swap and the monitoring status.
                _running = false;
                Program.mf.EnableTab(true);

                this.buttonStart.Visible = true;
                buttonStart.Enabled = true;
                this.buttonAbort.Visible = false;
                _AbortVisible = false;
                buttonAbort.Enabled = false;
                Program.mf.SetMonitoringStatus(true, "Instrument is Busy");
            }
        }

        private void buttonModify_Click(object sender, EventArgs e)
        {

            // Finds the instruction whose Position equals _CurrentCommand and edits it in a modal
            // dialog for its type. With End selected nothing matches, and the list is simply
            // rebuilt.
            for (int i = 0; i < myMeasureAssay.Protocol.Instructions.Count; i++)
            {
                XFE.Client.Domain.Assay.Protocol.InstructionBase ins = myMeasureAssay.Protocol.Instructions[i];
                if (ins.Position == _CurrentCommand)
                {
                    if (ins is XFE.Client.Domain.Assay.Protocol.CalibrationInstruction)
                    {
                        XFE.Client.Domain.Assay.Protocol.CalibrationInstruction calInstruct = ins as XFE.Client.Domain.Assay.Protocol.CalibrationInstruction;
                        CalibrateInstructionWnd wnd = new CalibrateInstructionWnd(calInstruct.EqualibrateAfterCalibrate, calInstruct.LoadPlateAfterCalibration);
                        wnd.ShowDialog();
                        // The dialog's values are copied back into the instruction after
                        // ShowDialog returns.
                        calInstruct.EqualibrateAfterCalibrate = wnd.DoEquilibrate;
                        calInstruct.LoadPlateAfterCalibration = wnd.DoLoadPlate;

                        wnd.Dispose();
                        break;


                    }
                    else if (ins is XFE.Client.Domain.Assay.Protocol.MeasurementInstruction)
                    {

                        XFE.Client.Domain.Assay.Protocol.MeasurementInstruction measureInstruct = ins as XFE.Client.Domain.Assay.Protocol.MeasurementInstruction;
                        MeasureInstructionWnd wnd = new MeasureInstructionWnd(measureInstruct.InstructionName, measureInstruct.LoopCount, measureInstruct.MixTime, measureInstruct.WaitTime, measureInstruct.MeasureTime);
                        wnd.ShowDialog();

                        // Name, cycle count and the three phase durations are all taken back from
                        // the dialog.
                        measureInstruct.InstructionName = wnd.Name;
                        measureInstruct.LoopCount = wnd.LoopCounter;
                        measureInstruct.MixTime = wnd.MixTime;
                        measureInstruct.WaitTime = wnd.WaitTime;
                        measureInstruct.MeasureTime = wnd.MeasTime;

                        wnd.Dispose();

                        break;
                    }
                    else if (ins is XFE.Client.Domain.Assay.Protocol.InjectionInstruction)
                    {
                        XFE.Client.Domain.Assay.Protocol.InjectionInstruction injectInstruct = ins as XFE.Client.Domain.Assay.Protocol.InjectionInstruction;
                        // The ports of every other injection instruction are gathered and passed
                        // to the dialog as excluded ports. The current instruction's own ports are
                        // kept out of that list.
                        List<XFE.Client.Domain.Assay.Protocol.PortLocations> excludedPorts = new List<XFE.Client.Domain.Assay.Protocol.PortLocations>();

                        foreach (XFE.Client.Domain.Assay.Protocol.InstructionBase i1 in myMeasureAssay.Protocol.Instructions)
                        {
                            if ((i1 is XFE.Client.Domain.Assay.Protocol.InjectionInstruction) &&
                                (i1.Position != _CurrentCommand))
                            {
                                excludedPorts.AddRange((i1 as XFE.Client.Domain.Assay.Protocol.InjectionInstruction).AssociatedPorts);
                            }
                        }

                        InjectionCommandWndcs wnd = new InjectionCommandWndcs(injectInstruct.InstructionName, injectInstruct.MeasureAfterInjection, injectInstruct.LoopCount, injectInstruct.MixTime, injectInstruct.WaitTime, injectInstruct.MeasureTime, injectInstruct.AssociatedPorts, excludedPorts);
                        wnd.ShowDialog();

                        // Every injection field is overwritten from the dialog, including the port
                        // list.
                        injectInstruct.MeasureAfterInjection = wnd.DoMeasure;
                        injectInstruct.MeasureTime = wnd.MeasTime;
                        injectInstruct.WaitTime = wnd.WaitTime;
                        injectInstruct.MixTime = wnd.MixTime;
                        injectInstruct.AssociatedPorts = wnd.Ports;
                        injectInstruct.InstructionName = wnd.Name;
                        injectInstruct.LoopCount = wnd.LoopCounter;

                        wnd.Dispose();

                        break;
                    }
                    else if (ins is XFE.Client.Domain.Assay.Protocol.CustomCycleInstruction)
                    {
                        XFE.Client.Domain.Assay.Protocol.CustomCycleInstruction cuInstruct = ins as XFE.Client.Domain.Assay.Protocol.CustomCycleInstruction;

                        CustomInstructionWnd wnd = new CustomInstructionWnd(cuInstruct.InstructionName, cuInstruct.InstrumentCommands);
                        wnd.ShowDialog();

                        // After the dialog, a custom cycle left with no commands is removed, and
                        // the selection moves up one instruction just as in buttonDelete_Click.
                        if (cuInstruct.InstrumentCommands.Count == 0)
                        {
                            XFE.Client.Domain.Assay.AssayHelper.RemoveInstruction(myMeasureAssay, _CurrentCommand - 1);

                            _CurrentCommand = _CurrentCommand - 1;
                            if (_CurrentCommand == 0) _CurrentCommand = 1;
                            _previousIndex = _CommandPosition[_CurrentCommand];
                        }


                        break;
                    }
                }

            }

            // Every path rebuilds the list, so the rows show the edited values.
            Fill();
        }

        private void buttonPHSettings_Click(object sender, EventArgs e)
        {

            // pH settings for the current assay are edited in a modal dialog that is disposed
            // afterwards.
            PHSettings phWnd = new PHSettings(myMeasureAssay);
            phWnd.ShowDialog();
            phWnd.Dispose();

        }

        private void buttonCO2Settings_Click(object sender, EventArgs e)
        {
        }

        private void buttonO2Settings_Click(object sender, EventArgs e)
        {

            // O2 settings for the current assay are edited in a modal dialog that is disposed
            // afterwards.
            O2Settings o2Wnd = new O2Settings(myMeasureAssay);
            o2Wnd.ShowDialog();
            o2Wnd.Dispose();

        }

        private void buttonBackground_Click(object sender, EventArgs e)
        {
            // The main form's background correction flag is passed along with the assay.
            BackgroundCorrectionForm BackWnd = new BackgroundCorrectionForm(myMeasureAssay, Program.mf.doBackgroundCorrection);

            BackWnd.ShowDialog();
            BackWnd.Close();
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            // The extension of the first filter depends on whether the O2 calculation method is
            // LE. The .xlsx and .pzfx filters stay the same in both cases.
            if(myMeasureAssay.AssayDataSet.O2DataModifiers.O2CalculationMethod == XFE.Client.Domain.O2CalculationMethod.LE)
            {            
                saveFileDialog1.Filter = "Assay resut files (*.xflr)|*.xflr|Excel files (*.xlsx)|*.xlsx|GraphPad Prism (*.pzfx)|*.pzfx";
            }
            else
            {
                saveFileDialog1.Filter = "Assay resut files (*.asyr)|*.asyr|Excel files (*.xlsx)|*.xlsx|GraphPad Prism (*.pzfx)|*.pzfx";
            }
            // FilterIndex is 1-based, so 1 selects the assay result file by default.
            saveFileDialog1.FilterIndex = 1; // assay result file

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string resultFileName = saveFileDialog1.FileName;
                
                string typeUID = "";
                // Index 2 and index 3 each pick a fixed type identifier for the export service.
                // Index 1 leaves it empty and saves through the file manager instead.
                if (saveFileDialog1.FilterIndex == 2)
                {
                    typeUID = "06e5a124-926b-468f-ba89-aa954b6f8a58";
                }
                else if (saveFileDialog1.FilterIndex == 3)
                {
                    typeUID = "251ea119-9c95-49b5-84e1-f9e6be5f4528";
                }
                XFE.Infrastructure.Interfaces.Services.IXfeExportService export = ServiceLocator.Current.GetInstance<XFE.Infrastructure.Interfaces.Services.IXfeExportService>();
                if ((saveFileDialog1.FilterIndex == 2) || (saveFileDialog1.FilterIndex == 3))
                {
                    export.ExportAssay(myMeasureAssay, resultFileName, Program.mf.doBackgroundCorrection, null, "", null, null, XFE.Client.Domain.ErrorType.standardError, typeUID, 1);
                }
                else
                {
                    Program.mf.FileManager.Save(myMeasureAssay, resultFileName, true, false, false, false, true, null, "", null, null, XFE.Client.Domain.ErrorType.standardError, 1.0, null, null, true); 
                }
                // After either kind of save, the assay is closed in the file manager.
                Program.mf.FileManager.Close(myMeasureAssay, false);
            }
          
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SaveFileDialog savedlg = new SaveFileDialog();
            savedlg.Filter = "Protocol files (*.xml)|*.xml|All files (*.*)|*.*";
            savedlg.FilterIndex = 1;
            DialogResult result = savedlg.ShowDialog();
            if (result != DialogResult.OK) return;
            string fname = savedlg.FileName;

        }

        private void buttonLoadProtocol_Click(object sender, EventArgs e)
        {
            OpenFileDialog opendlg = new OpenFileDialog();
            opendlg.Filter = "Protocol files (*.xml)|*.xml|All files (*.*)|*.*";
            opendlg.FilterIndex = 1;

            DialogResult result = opendlg.ShowDialog();
            if (result != DialogResult.OK) return;
            string fname = opendlg.FileName;
           
            Fill();
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // The chosen filter only limits which files are listed. The file is opened the same
            // way whatever its extension.
            openFileDialog1.Filter = "Wave Files (*.asyr)|*.asyr|Wave Files (*.xflr)|*.xflr|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1; // wave file

            DialogResult result = openFileDialog1.ShowDialog();
            if (result != DialogResult.OK)
            {
                return;
            }

            string fname = openFileDialog1.FileName;

            // Closes the current assay, opens the chosen file read-write, and makes it the
            // controller's current assay.
            Program.mf.FileManager.Close(myMeasureAssay, false);
            // The result is cast with as, so anything that is not an XfeAssay becomes null, and
            // Fill then falls back to the main form's current assay.
            myMeasureAssay = (Program.mf.FileManager.Open(fname, FileAccess.ReadWrite, false) as XFE.Client.Domain.Assay.XfeAssay);
            Program.mf.GetController().CurrentAssay = myMeasureAssay;

            // With -1, Fill selects End for the newly opened protocol.
            _CurrentCommand = -1;

            Fill();



            // The data buttons follow whether the opened assay holds tick data.
            if (myMeasureAssay.AssayDataSet.PlateTickDataSets.Count() == 0)
            {
                Program.SetEnabled(buttonO2Settings, false);
                Program.SetEnabled(buttonCO2Settings, false);
                Program.SetEnabled(buttonPHSettings, false);
                Program.SetEnabled(buttonSettings, false);
                Program.SetEnabled(buttonExport, false);
                Program.SetEnabled(buttonViewData, false);
                return;
            }
            else
            {
                
                Program.SetEnabled(buttonO2Settings, true);
                Program.SetEnabled(buttonCO2Settings, true);
                Program.SetEnabled(buttonPHSettings, true); 
                Program.SetEnabled(buttonSettings, true);
                Program.SetEnabled(buttonExport, true);
                Program.SetEnabled(buttonViewData, true);
            }

        }

        /// <summary>
        /// For these descriptors it hides the general settings, extends the calibration group
        /// 30 px upward, moves label5 under the O2 group, and replaces the per-analyte buttons with
        /// the single Measurements Settings button. xfe24 also hides pH. The moves are relative and
        /// are applied again each time this runs for one of these descriptors.
        /// </summary>
        private void SetDescriptor(XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor Descriptor)
        {
            if (Descriptor == XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe96p ||
                Descriptor == XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe24)
            {

                groupBox3.Visible = false;

                groupBox1.Top -= 30;
                groupBox1.Height += 30;
                groupBox1.Width = groupBox2.Width;

                label5.Left = groupO2Calib.Left;
                label5.Top = groupO2Calib.Top + groupO2Calib.Height + 5;
                label5.Width = 173;
                label5.Height = 34;

                if (Descriptor == XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe24)
                {
                    groupPHCalib.Visible = false;
                }

                buttonBackground.Visible = false;
                buttonCO2Settings.Visible = false;
                buttonO2Settings.Visible = false;
                buttonPHSettings.Visible = false;
                buttonSettings.Visible = true;
            }
            // The descriptor is recorded even when it needs no layout change, so Fill does not
            // call this again until the descriptor changes.
            _CurrentDescriptor = Descriptor;
        }

        /// <summary>
        /// Sets Insert, Modify and Delete from _CurrentCommand. On the first instruction, Insert is
        /// off when that instruction is a calibration. With an empty protocol, key 1 is the End row
        /// and only Insert stays on. With End selected, only Insert is on. Any other selection
        /// enables all three.
        /// </summary>
        private void EnableButtons()
        {
            bool insertEnable = true;
            bool modifyEnable = true;
            bool deleteEnable = true;

            // lastIndex is the End key, one past the instruction count.
            int lastIndex = myMeasureAssay.Protocol.Instructions.Count + 1;

            if (_CurrentCommand == 1)
            {
                modifyEnable = true;
                deleteEnable = true;

                if (myMeasureAssay.Protocol.Instructions.Count > 0)
                {
                    if (myMeasureAssay.Protocol.Instructions[0] is XFE.Client.Domain.Assay.Protocol.CalibrationInstruction)
                    {
                        insertEnable = false;
                    }
                    else
                    {
                        insertEnable = true;
                    }
                }
                else
                {
                    deleteEnable = false;
                    modifyEnable = false;
                }
            }
            else if (_CurrentCommand == lastIndex)
            {
                modifyEnable = false;
                deleteEnable = false;
                insertEnable = true;
            }

            buttonModify.Enabled = modifyEnable;
            buttonDelete.Enabled = deleteEnable;
            buttonAdd.Enabled = insertEnable;




        }
        /// <summary>
        /// Snaps the selection to instruction headers. A click on a header selects that
        /// instruction. A click on a detail row steps _CurrentCommand one instruction in the
        /// direction of travel and moves the selection to that header. For example, with Calibrate
        /// and Equilibrate at rows 0 and 1 and a measurement header at row 2 selected, clicking row
        /// 1 selects row 0, and clicking row 4 moves to the next instruction's header.
        /// </summary>
        private void listBoxCommands_SelectedIndexChanged(object sender, EventArgs e)
        {



            // Ignored while the handler is repositioning the list itself, and during a run, when
            // the list shows the controller's progress instead.
            if (!_doItemChange || _running)
            {
                return;
            }

            int indexEnd = myMeasureAssay.Protocol.Instructions.Count + 1;

            bool isSelected = false;

            // A header row sets _CurrentCommand directly, and no step is taken below.
            foreach (int a in _CommandPosition.Keys)
            {
                if (listBoxCommands.SelectedIndex == _CommandPosition[a])
                {
                    isSelected = true;
                    _CurrentCommand = a;
                    break;
                }
            }



            if (listBoxCommands.SelectedIndex < _previousIndex)
            {

                // The nested event raised by setting SelectedIndex returns at once, because
                // _doItemChange is false.
                if (_CurrentCommand > 0 && !isSelected)
                {
                    _CurrentCommand--;
                    _doItemChange = false;
                    listBoxCommands.SelectedIndex = _CommandPosition[_CurrentCommand];
                }

            }
            else if (listBoxCommands.SelectedIndex > _previousIndex)
            {

                // indexEnd is the End key, so stepping down stops at End.
                if (_CurrentCommand < indexEnd && !isSelected)
                {
                    _CurrentCommand++;
                    _doItemChange = false;
                    listBoxCommands.SelectedIndex = _CommandPosition[_CurrentCommand];
                }
            }

            _doItemChange = true;

            // Takes the final row after any snap, so the next change is measured from the header.
            _previousIndex = listBoxCommands.SelectedIndex;





            if (!_running)
            {
                // Refreshes Insert, Modify and Delete for the new _CurrentCommand.
                EnableButtons();
            }


        }


        private void OnNewTickEvent(XFE.Infrastructure.Events.TickEventData e)
        {
            // Calibration ticks, ticks without data, and ticks arriving when no run is in progress
            // leave the counters alone.
            if (e.CalibrationTick) return;
            if (_running)
            {
                if (e.Data != null)
                {
                    // The counts are read from the assay each time rather than added to, so each
                    // shown value is the assay's own count at that moment.
                    int numTicks = myMeasureAssay.AssayDataSet.PlateTickDataSets.Count();
                    int numRates = myMeasureAssay.AssayDataSet.RateSpans.Count();


                    Program.SetText(textNumTicks, numTicks.ToString());
                    Program.SetText(textNumRates, numRates.ToString());
                }
            }
        }

        /// <summary>
        /// During a run, a StartAction decides how progress for that action is shown, the following
        /// ProgressAction events fill it in, and the EndAction named RunProtocol ends the run in
        /// this tab. Other end actions only return.
        /// </summary>
        private void OnControllerActionCompletionStatusEvent(XFE.Infrastructure.Events.ControllerActionData e)
        {
            if (!_running)
            {
                return;
            }

            if (e.ActionType == XFE.Infrastructure.Instrument.Controller.ControllerActionStatusType.EndAction)
            {
                if (string.Equals(e.Description, "RunProtocol"))
                {
                    // The runtime file is converted and saved as an analysis file only when the
                    // end action's data equals 1.
                    if (e.Data == 1)
                    {
                        _ResultFileName = Program.mf.FileManager.ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(myMeasureAssay);
                    }

                    // The tab is enabled again and the Start and Abort swap is reversed before
                    // _running is cleared.
                    Program.mf.EnableTab(true);

    
                    Program.SetVisible(buttonAbort, false);
                    _AbortVisible = false;
                    Program.SetVisible(buttonStart, true);
                    Program.SetEnabled(buttonStart, true);
                    _running = false;

      

                    Program.mf.SetMonitoringStatus(true, "Instrument is Busy");

           

                    // _CommandPosition is not rebuilt during the run, so the End row comes from
                    // the last Fill.
                    int numCmds = myMeasureAssay.Protocol.Instructions.Count;
                    _CurrentCommand = numCmds + 1;
                    Program.SetSelectedIndex(listBoxCommands, _CommandPosition[numCmds + 1]);
                    _previousIndex = _CommandPosition[numCmds + 1];


       

                    // Same file-name rule as in Fill: the name is shown only when ticks exist.
                    if (myMeasureAssay.AssayDataSet.PlateTickDataSets.Count() > 0)
                    {
                        Program.SetText(textFileName, myMeasureAssay.FileName);
                    }
                    else
                    {
                        Program.SetText(textFileName, "");
                    }
                }

                return;
            }

            if (e.ActionType == XFE.Infrastructure.Instrument.Controller.ControllerActionStatusType.ProgressAction)
            {
                // Shows the step text when the text box is the active display. Otherwise it moves
                // the progress bar to e.Data.
                if (textProgress.Visible)
                {
                    Program.SetText(textProgress, e.Description);
                }
                else
                {
                    Program.SetValue(progressCurrentAction, e.Data);
                }
                return;
            }
            if (e.ActionType == XFE.Infrastructure.Instrument.Controller.ControllerActionStatusType.StartAction)
            {
                // The action description is shown, and any text from the previous action is
                // cleared.
                Program.SetText(textCurrentAction, e.Description);
                Program.SetText(textProgress, "");
                // Data of zero or less switches to the text box. A positive value becomes the
                // bar's maximum, starting from 0. For example, a StartAction with Data 120 sets up
                // a 0 to 120 bar that later ProgressAction events advance.
                if (e.Data <= 0)
                {
                    Program.SetVisible(textProgress, true);
                    Program.SetVisible(progressCurrentAction, false);
                }
                else
                {
                    
                    Program.SetVisible (textProgress, false);
                    Program.SetVisible(progressCurrentAction, true);
                    Program.SetMaximum (progressCurrentAction, e.Data);
                    Program.SetValue(progressCurrentAction, 0);
                }
            }
        }

        /// <summary>
        /// Same counting as in Fill, but done through the Program helpers because this handler runs
        /// on a background thread. Calibrations that finish when no run is in progress are ignored.
        /// </summary>
        private void OnControllerCalibrationCompletedEvent(XFE.Infrastructure.Events.CalibrationCompletedEventData e)
        {
            if (!_running)
            {
                return;
            }


            if ((bool)Program.mf.GetController().GetCurrentCalibrationValue("O2", "CalibrationDone", 0))
            {
                Program.SetBackcolor(lightO2CalibStatus, Color.Lime);
                int numWells = 0;
                for (int i = 0; i < Program.mf.GetController().ControllerEO.NumWellsPerAnalyte; i++)
                {
                    if ((XFE.Client.Domain.CalibrationQuality)Program.mf.GetController().GetCurrentCalibrationValue("O2", "LEDCalibrationQuality", i) == XFE.Client.Domain.CalibrationQuality.Good)
                    {
                        numWells++;
                    }
                }

                Program.SetText(textNumO2Valid, numWells.ToString());
            }
            else
            {
                Program.SetBackcolor(lightO2CalibStatus, Color.Red);
                Program.SetText(textNumO2Valid, "0");
            }

            if ((bool)Program.mf.GetController().GetCurrentCalibrationValue("pH", "CalibrationDone", 0))
            {
                Program.SetBackcolor(lightPHCalibStatus, Color.Lime);
                int numWells = 0;
                for (int i = 0; i < Program.mf.GetController().ControllerEO.NumWellsPerAnalyte; i++)
                {
                    if ((XFE.Client.Domain.CalibrationQuality)Program.mf.GetController().GetCurrentCalibrationValue("pH", "LEDCalibrationQuality", i) == XFE.Client.Domain.CalibrationQuality.Good)
                    {
                        numWells++;
                    }
                }

                Program.SetText(textNumPHValid, numWells.ToString());
            }
            else
            {
                Program.SetBackcolor(lightPHCalibStatus, Color.Red);
                Program.SetText(textNumPHValid, "0");
            }

            if ((bool)Program.mf.GetController().GetCurrentCalibrationValue("CO2", "CalibrationDone", 0))
            {
                Program.SetBackcolor(lightCO2CalibStatus, Color.Lime);
                int numWells = 0;
                for (int i = 0; i < Program.mf.GetController().ControllerEO.NumWellsPerAnalyte; i++)
                {
                    if ((XFE.Client.Domain.CalibrationQuality)Program.mf.GetController().GetCurrentCalibrationValue("CO2", "LEDCalibrationQuality", i) == XFE.Client.Domain.CalibrationQuality.Good)
                    {
                        numWells++;
                    }
                }

                Program.SetText(textNumCO2Valid, numWells.ToString());
            }
            else
            {
                Program.SetBackcolor(lightCO2CalibStatus, Color.Red);
                Program.SetText(textNumCO2Valid, "0");
            }
        }

        /// <summary>
        /// Moves the list selection to follow the controller. When a higher instruction number
        /// arrives, counting restarts from the furthest row reached so far. Each phase event then
        /// steps one row, and LoopStart jumps two rows past the loop origin to the Num Cycles row.
        /// Trace for an injection that measures, after an instruction ending on row 6: start 6,
        /// Inject 7, LoopStart 8, Mix 9, Wait 10, Measure 11, End back to 6, next LoopStart 8.
        /// </summary>
        private void OnProtocolItemChangeEvent(XFE.Infrastructure.Events.ProtocolItemChange e)
        {
            if (!_running)
            {
                return;
            }

            // _LastCommand starts at -1, so the first event of a run always takes this branch and
            // starts from _LastPosition, which is also -1.
            if (e.Instruction > _LastCommand)
            {
                _CurrentRunningCommand = _LastPosition;
            }

            _LastCommand = e.Instruction;

            // Calibrate is the first list row in the protocols this tracks, so sensor calibration
            // selects row 0.
            if (e.ProtocolIndex == XFE.Infrastructure.Events.ProtocolSubInstruction.CalibrateSensors)
            {
                _CurrentRunningCommand = 0;
            }
            else if (e.ProtocolIndex == XFE.Infrastructure.Events.ProtocolSubInstruction.Equilibrate)
            {
                _CurrentRunningCommand++;
            }

            else if (e.ProtocolIndex == XFE.Infrastructure.Events.ProtocolSubInstruction.LoopStart)
            {
                // The origin is the row before the Num Cycles row, and +2 lands on Num Cycles.
                // After an injection, both values move back one, because the Inject event has
                // already stepped onto the header row.
                _CurrentLoopIndex = _CurrentRunningCommand;
                _CurrentRunningCommand = _CurrentRunningCommand + 2;
                if (_reducebyonenext)
                {
                    _CurrentRunningCommand--;
                    _reducebyonenext = false;
                    _CurrentLoopIndex--;
                }

            }
            else if (e.ProtocolIndex == XFE.Infrastructure.Events.ProtocolSubInstruction.Mix)
            {
                // Mix, Wait and Measure each step one row, which matches the one row per phase
                // that Fill writes.
                _CurrentRunningCommand++;
            }
            else if (e.ProtocolIndex == XFE.Infrastructure.Events.ProtocolSubInstruction.Wait)
            {
                _CurrentRunningCommand++;
            }
            else if (e.ProtocolIndex == XFE.Infrastructure.Events.ProtocolSubInstruction.Measure)
            {
                _CurrentRunningCommand++;
            }

            else if (e.ProtocolIndex == XFE.Infrastructure.Events.ProtocolSubInstruction.End ||
                     e.ProtocolIndex == XFE.Infrastructure.Events.ProtocolSubInstruction.LoopEnd)
            {
                // The controller ends each cycle with End (LoopEnd only closes an instruction without cycles).
                // Rewinding lets the next cycle's phase events walk the same rows again. For
                // example, with origin 4: StartLoop gives 6, mix 7, wait 8, measure 9, and EndLoop
                // goes back to 4.
                _CurrentRunningCommand = _CurrentLoopIndex;

            }
            else if (e.ProtocolIndex == XFE.Infrastructure.Events.ProtocolSubInstruction.Inject)
            {
                // Moves onto the injection header. An injection that measures afterwards flags the
                // next LoopStart to step one row less.
                _CurrentRunningCommand++;

                if ((Program.mf.GetController().RunningInstruction as XFE.Client.Domain.Assay.Protocol.InjectionInstruction).MeasureAfterInjection)
                {
                    _reducebyonenext = true;
                }
            }


            // This selection goes through the helper, and the selection handler ignores it because
            // _running is true.
            Program.SetSelectedIndex(listBoxCommands, _CurrentRunningCommand);

            // _LastPosition only grows, so a rewind inside a loop does not lower the starting row
            // for the next instruction.
            if (_CurrentRunningCommand > _LastPosition)
            {
                _LastPosition = _CurrentRunningCommand;
            }

        }

        #endregion

        private void textAtmPressure_TextChanged(object sender, EventArgs e)
        {
            // Checks the text as a decimal number while it is typed. The controller value is set
            // only on Leave.
            Program.ValidateDouble(textAtmPressure, false);
        }

        private void textDwellTime_TextChanged(object sender, EventArgs e)
        {
            // Checks the dwell time text as an integer while it is typed.
            Program.ValidateInteger(textDwellTime, false);
        }

        private void textAtmPressure_Leave(object sender, EventArgs e)
        {
            // Writes the parsed pressure to the controller's DefaultAtmPressure, which Fill reads
            // back into the box.
            Program.mf.GetController().DefaultAtmPressure = Program.GetDoubleFromTextBox(textAtmPressure);
        }

        private void textDwellTime_Leave(object sender, EventArgs e)
        {
        }

        private void EquilibrationSettings_Click(object sender, EventArgs e)
        {
            // Equilibration settings open in a modal dialog that is given the main form's
            // configuration service.
            EquiliibrationSettings EWindow = new EquiliibrationSettings(Program.mf.ConfigurationService);
            EWindow.ShowDialog();
        }

        private void PreCalibrationSettings_Click(object sender, EventArgs e)
        {
            // Pre-calibration settings open in a modal dialog.
            PreCalibSettings PWindow = new PreCalibSettings();
            PWindow.ShowDialog();
        }

        private void UseAKOS_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void UseLEAP_CheckedChanged(object sender, EventArgs e)
        {

        }
    }
}
