/*
 * Runs the instrument controller's protocol steps: equilibration rounds, repeated mix/wait/measure
 * cycles, port injections and sensor calibration. Each step publishes timestamped status items
 * through doControllerNextProtocolItem and closes them through doControllerProtocolItemCompleted,
 * with times taken as offsets from _protocolStartTime. After each hardware phase the code polls
 * EndCurrentAction. Equilibrate then ends the action and returns, while the other steps report the
 * item as aborted and throw XFEApplicationException. RunInjection hands off to RunMeasure when a
 * measurement follows the injection, and RunMeasure can call Equilibrate after a pause. The ref
 * flags IncreaseUsage and FirstMeasure are one-shot: whichever call uses one first clears it for
 * later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System.Windows;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Serialization;
using System.ComponentModel.Composition;


using TraceHelper = XFE.Infrastructure.Diagnostics.TraceHelper;

using XF.Firmware.Communications;
using XFE.Client.Domain.Assay;

using CalibrationEvent = XFE.Infrastructure.Events.ProtocolSubInstruction;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Events;
using XFE.Client.Domain.Assay.Protocol;

namespace ControllerBase
{
    public abstract partial class XFeControllerBase
    {
        #region public Commands

        /// <summary>
        /// Function that runs an equilibration session with the cells in their current position
        /// </summary>
        /// <param name="loopCount">Indicates the number of times to perform the equilibration cycle (mix,wait,measure)</param>
        /// <param name="mixTime">Indicates the time to perform the mixing step.</param>
        /// <param name="waitTime">Indicates the time to perform the waiting step.</param>
        /// <param name="measureTime">Indicates the time to perform the measuring step.</param>
        /// <example>If loopCount = 2, then the equilibration protocol would occur twice.  The call to Equilibrate would run a
        /// mixing step of lenght mixTime, a waitign step of lenght waitTime, and finally a measuring step of length measureTime.
        /// After the step was completed to make the equilibration sequence 1, the entire set of steps would be repeated to make
        /// the equilibration sequence 2.
        /// </example>
        public virtual void Equilibrate(int loopCount, TimeSpan mixTime, TimeSpan waitTime, TimeSpan measureTime)
        {
            TraceHelper.WriteInfo("ControllerBase.Equilibrate; Equilirate was called {0} {1} {2} {3}",
                                        loopCount,
                                        mixTime,
                                        waitTime,
                                        measureTime);

            // Holds each phase's length in whole seconds. The cast drops fractions, so 90.9 s
            // becomes 90, and any phase shorter than one second becomes 0 and is skipped.
            long lTime;
            string _actionName = "Equilibrate";
            // Early exits below close this action with EndAction(false, MixFailure).
            StartAction(_actionName);

            ActionEngine _actionEngine = new ActionEngine(_actionName, this.ControllerMonitoring, this.ControllerLCD);
            _actionEngine.StartActionProgressMode("Equilibrate", -1);

            // Determine Plate Type.             
            string strPlateType = _controllerBarcode.GetPlateType(null);

            // Each round runs mix, then wait, then measure, in that order. A loopCount of zero or
            // less runs no round at all.
            for (int i = 0; i < loopCount; i++)
            {
                lTime = (long)mixTime.TotalSeconds;
                TraceHelper.WriteInfo("ControllerBase.RunEquilibrate; Mix {0}", lTime);

                // Zero means no plate-specific value. Only nonzero results override the motor, so
                // a plate type that returns 0 keeps the configured agitation.
                int selSpeed = 0;
                int selStroke = 0;
                // Check plate data and if this plate has specific mixing settings...
                _controllerMotor.AutoSave = false;
                // Plate-specific speed and stroke are looked up only for known plate types. For an
                // unknown type both stay 0. AutoSave stays false from the override until the
                // restore below, which brackets the temporary values.
                if (PlateService.IsPlateTypeAvailable(strPlateType))
                {
                    selSpeed = PlateService.MixSpeedFromPlateType(strPlateType);
                    selStroke = PlateService.MixStrokeLengthFromPlateType(strPlateType);
                }
                if (selSpeed != 0)
                    _controllerMotor.AgitationSpeed = selSpeed;
                if (selStroke != 0)
                    _controllerMotor.AgitationStrokeLength = selStroke;

                // Mixing is skipped when the mix time truncates to 0 seconds.
                if (lTime > 0)
                {
                    Mix(lTime);
                }

                // Only the values that were overridden are put back to
                // InstrumentConfigurationData.Agitator, so a setting that was never changed is
                // left alone.
                if (selSpeed != 0)
                    _controllerMotor.AgitationSpeed = InstrumentConfigurationData.Agitator.Speed;
                if (selStroke != 0)
                    _controllerMotor.AgitationStrokeLength = InstrumentConfigurationData.Agitator.StrokeLength;
                _controllerMotor.AutoSave = true;

                // Checked after the agitation restore, so the motor settings are already back when
                // the round ends as a mix failure. Wait and measure are not run in that case.
                if (MonitorInstrument())
                {
                    ControllerCommunication.PublishError("ControllerBase.Interrupt; MonitorInstrument returned true.");
                    EndAction(false, (int)XFE.Infrastructure.Events.ClientAttentionRequest.MixFailure);
                    return;
                }

                // An end request waits for the Z axis to stop moving before the action is closed.
                if (EndCurrentAction)
                {
                    ControllerCommunication.PublishError("ControllerBase.RunEquilibrate; End Operation was asked");
                    _controllerMotor.WaitWhileMoving(XFE.Client.Domain.MotorAxis.Z);
                    EndAction(false, (int)XFE.Infrastructure.Events.ClientAttentionRequest.MixFailure);
                    return;
                }

                // The wait phase uses the same whole-second truncation as the mix phase.
                lTime = (long)waitTime.TotalSeconds;
                TraceHelper.WriteInfo("ControllerBase.RunEquilibrate; Wait {0}", lTime);
                if (lTime > 0)
                {
                    Wait(lTime);
                }

                // A stop requested during the wait ends the action before any measurement starts.
                if (EndCurrentAction)
                {
                    ControllerCommunication.PublishError("ControllerBase.Interrupt; MonitorInstrument returned true.");
                    EndAction(false, (int)XFE.Infrastructure.Events.ClientAttentionRequest.MixFailure);
                    return;
                }

                // A zero measure time skips the measurement. RunMeasure's post-pause call passes 0
                // minutes, so only mix and wait run on that path.
                lTime = (long)measureTime.TotalSeconds;
                if (lTime > 0)
                {
                    TraceHelper.WriteInfo("ControllerBase.RunEquilibrate; Measure {0}", lTime);
                    // Measures with the configured calibration descriptors for lTime seconds. The
                    // last flag is false here, whereas RunMeasure passes true.
                    MeasureInfo measureInfo = new MeasureInfo(CalibrationConfig.Descriptors, lTime, 800, false, false, false, false);
                    ExecuteMeasure(measureInfo);
                    // The assay is saved after every measurement, before the interruption check,
                    // so data already taken is kept even when the round is then aborted.
                    doSaveAssay(false);

                    // Check for interruption....
                    if (EndCurrentAction)
                    {
                        ControllerCommunication.PublishError("ControllerBase.Interrupt; MonitorInstrument returned true.");
                        EndAction(false, (int)XFE.Infrastructure.Events.ClientAttentionRequest.MixFailure);
                        return;
                    }

                    // Last Measure is valid....
                    _LastMeasureIsValid = true;
                    // Marks the newest rate span as valid. This requires the measurement to have
                    // added at least one span: with an empty RateSpans list the index Count - 1 is
                    // -1 and throws.
                    _currentAssay.AssayDataSet.RateSpans[_currentAssay.AssayDataSet.RateSpans.Count - 1].ValideRate = true;
                }
            }
        }

        /// <summary>
        /// Function that runs a measurement sequence.
        /// </summary>
        /// <param name="numCycles"> is the number of cycles to run (mix,wait,measure).</param>
        /// <param name="mixTime">Indicates the time to mix.</param>
        /// <param name="waitTime">Indicates the time to wait.</param>
        /// <param name="measTime">Indicates the time to measure.</param>
        public virtual void RunMeasure(int CommandIndex, string InstructionName, int numCycles, long mixTime, long waitTime, long measTime, ref bool IncreaseUsage, ref bool FirstMeasure, IList<string> AnalytesSet = null)
        {
            TraceHelper.WriteInfo("ControllerBase.RunMeasure; RunMeasure was called {0} {1} {2} {3}",
                                        numCycles,
                                        mixTime,
                                        waitTime,
                                        measTime);
            // IncreaseUsage is passed by ref, so clearing it here keeps the caller and later steps
            // from counting usage again. This runs before the zero-cycle check, so a no-op
            // measurement still counts.
            if (IncreaseUsage == true)
            {
                IncreaseBarcodeUsage();
                IncreaseUsage = false;
            }

            // Starts at iteration 0 of numCycles. The same object is attached to every status item
            // and is advanced once at the end of each cycle.
            CControllerLoopStatus loopStatus = new CControllerLoopStatus(0, numCycles);

            // CommandIndex is 1-based into _runningProtocolList. An index of 0 would read position
            // -1 and throw.
            InstructionBase instruction = _runningProtocolList[CommandIndex - 1];

            //Send that we ran a measurement instruction.  We don't have any information about what we did
            //because we are running a no-op instruction marked as a measurement.  This is a special case
            //to add the measurement instructions that don't have any sub-instructions.
            if (numCycles == 0)
            {
                // Both the start item and the end item for the no-op case carry this one timestamp
                // and offset.
                DateTime currentTime = DateTime.Now;
                TimeSpan timeOffset = currentTime - _protocolStartTime;

                CControllerProtocolItemStatus protocolItem = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.LoopStart, timeOffset, currentTime, CommandIndex, InstructionName, 0);
                protocolItem.AddLoopStatus(loopStatus);
                doControllerNextProtocolItem(protocolItem);

                // The half-second pause puts a gap between the two status items so the receiver
                // sees the loop start before its end.
                Thread.Sleep(500);
                // Closes the no-op instruction with a LoopEnd item and returns without touching
                // the motor or measuring.
                CControllerProtocolItemStatus protocolItemAssayCompleted = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.LoopEnd, timeOffset, currentTime, CommandIndex, InstructionName, 0);
                protocolItemAssayCompleted.AddLoopStatus(loopStatus);
                doControllerNextProtocolItem(protocolItemAssayCompleted);
                return;
            }

            // Every exception, including the XFEApplicationException aborts below, is logged and
            // rethrown to the caller.
            try
            {
                // numCycles is re-read from the instruction at the end of each cycle, so the bound
                // can change mid-run. For example, a run starting with 3 that is edited to 5 after
                // cycle 0 runs 5 cycles.
                for (int i = 0; i < numCycles; i++)
                {
                    // Pause the protocol if we are editing the current 
                    // protocol, until we click OK (Complete Editing)
                    PauseProtocolWhileEditing();

                    // Each status item gets a fresh wall-clock time and its offset from protocol
                    // start.
                    DateTime currentTime = DateTime.Now;
                    TimeSpan timeOffset = currentTime - _protocolStartTime;

                    // The cycle's start item is also kept in _currentProtocolItemStatus.
                    CControllerProtocolItemStatus protocolItem = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.LoopStart, timeOffset, currentTime, CommandIndex, InstructionName, 0);
                    protocolItem.AddLoopStatus(loopStatus);
                    _currentProtocolItemStatus = protocolItem;
                    doControllerNextProtocolItem(protocolItem);

                    // The same half-second gap as the no-op case separates the LoopStart item from
                    // the phase items that follow.
                    Thread.Sleep(500);

                    // For measurement and injection instructions, the instruction's current
                    // MixTime replaces the mixTime argument on every cycle, so edits made during a
                    // pause take effect. The argument is used only for other instruction types.
                    if (instruction is MeasurementInstruction)
                        mixTime = (long)((instruction as MeasurementInstruction).MixTime.TotalSeconds);
                    else if (instruction is InjectionInstruction)
                        mixTime = (long)((instruction as InjectionInstruction).MixTime.TotalSeconds);
                    // Mixing, with its status items and checks, happens only when the mix time is
                    // at least one whole second.
                    if (mixTime > 0)
                    {
                        currentTime = DateTime.Now;
                        timeOffset = currentTime - _protocolStartTime;

                        int selSpeed = 0;
                        int selStroke = 0;
                        // Check plate data and if this plate has specific mixing settings...
                        _controllerMotor.AutoSave = false;
                        // The plate type is re-read every cycle, and the same nonzero-only
                        // override as in Equilibrate is applied.
                        string strPlateType = _controllerBarcode.GetPlateType(null);
                        if (PlateService.IsPlateTypeAvailable(strPlateType))
                        {
                            selSpeed = PlateService.MixSpeedFromPlateType(strPlateType);
                            selStroke = PlateService.MixStrokeLengthFromPlateType(strPlateType);
                        }
                        if (selSpeed != 0)
                            _controllerMotor.AgitationSpeed = selSpeed;
                        if (selStroke != 0)
                            _controllerMotor.AgitationStrokeLength = selStroke;

                        // The Mix status item goes out after the agitation settings are applied
                        // and before mixing begins.
                        CControllerProtocolItemStatus protocolItemMix = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.Mix, timeOffset, currentTime, CommandIndex, InstructionName, 0);
                        protocolItemMix.AddLoopStatus(loopStatus);
                        doControllerNextProtocolItem(protocolItemMix);

                        TraceHelper.WriteInfo("ControllerBase.RunMeasure; Mix {0}", mixTime);
                        Mix(mixTime);

                        if (selSpeed != 0)
                            _controllerMotor.AgitationSpeed = InstrumentConfigurationData.Agitator.Speed;
                        if (selStroke != 0)
                            _controllerMotor.AgitationStrokeLength = InstrumentConfigurationData.Agitator.StrokeLength;
                        _controllerMotor.AutoSave = true;

                        // Every mix abort first reports the Mix item as completed with a reason
                        // and then throws, so the Mix item is closed before the exception leaves.
                        if (MonitorInstrument())
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunMeasure; Monitor Instrument returned true");

                            doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Mix, "Command Aborted", -1);

                            throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Mix Not completed", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MixFailure);
                        }

                        // An end request waits for the Z axis to stop before aborting.
                        if (EndCurrentAction)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunMeasure; End operation was asked");
                            _controllerMotor.WaitWhileMoving(XFE.Client.Domain.MotorAxis.Z);

                            doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Mix, "Command Aborted", -1);

                            throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Mix Not completed", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MixFailure);
                        }
                        //Check if the cell height error occured...
                        XFE.Client.Domain.MotorStatus lStatus = _controllerMotor.GetMotorStatus(XFE.Client.Domain.MotorAxis.Z);
                        // An interlock error on the Z axis after mixing aborts the cycle as a mix
                        // failure with its own message.
                        if (lStatus == XFE.Client.Domain.MotorStatus.InterlockError)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunMeasure; Interlock error {0}", lStatus.ToString());

                            doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Mix, "Interlock error", -1);

                            throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Mix failure Throw 2", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MixFailure);
                        }

                        // An empty message marks normal completion. Non-calibration completions
                        // pass -1 as the index.
                        doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Mix, "", -1);
                    }

                    // Called between phases, before the next phase reads its time from the
                    // instruction.
                    DoProtocolChanges();

                    // The wait time is taken from the instruction the same way the mix time is.
                    if (instruction is MeasurementInstruction)
                        waitTime = (long)((instruction as MeasurementInstruction).WaitTime.TotalSeconds);
                    else if (instruction is InjectionInstruction)
                        waitTime = (long)((instruction as InjectionInstruction).WaitTime.TotalSeconds);
                    // A sub-second wait is skipped entirely, with no status items sent.
                    if (waitTime > 0)
                    {
                        currentTime = DateTime.Now;
                        timeOffset = currentTime - _protocolStartTime;

                        CControllerProtocolItemStatus protocolItemWait = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.Wait, timeOffset, currentTime, CommandIndex, InstructionName, 0);
                        protocolItemWait.AddLoopStatus(loopStatus);
                        doControllerNextProtocolItem(protocolItemWait);

                        TraceHelper.WriteInfo("ControllerBase.RunMeasure; Wait {0}", waitTime);
                        Wait(waitTime);

                        // Only an end request is checked after the wait. The instrument monitor is
                        // not polled here.
                        if (EndCurrentAction)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunMeasure; End operation was asked");

                            doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Wait, "Command Aborted", -1);

                            throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Wait Not completed", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.WaitFailure);
                        }

                        doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Wait, "", -1);
                    }

                    DoProtocolChanges();

                    // The measure time is taken from the instruction the same way.
                    if (instruction is MeasurementInstruction)
                        measTime = (long)((instruction as MeasurementInstruction).MeasureTime.TotalSeconds);
                    else if (instruction is InjectionInstruction)
                        measTime = (long)((instruction as InjectionInstruction).MeasureTime.TotalSeconds);
                    // Measuring happens only for a measure time of at least one whole second.
                    if (measTime > 0)
                    {
                        currentTime = DateTime.Now;
                        timeOffset = currentTime - _protocolStartTime;

                        CControllerProtocolItemStatus protocolItemMeasure = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.Measure, timeOffset, currentTime, CommandIndex, InstructionName, 0);
                        protocolItemMeasure.AddLoopStatus(loopStatus);
                        doControllerNextProtocolItem(protocolItemMeasure);

                        // The analytes come from AnalytesSet when given, and from
                        // CalibrationConfig.Descriptors otherwise. The last flag is true here,
                        // unlike in Equilibrate.
                        MeasureInfo measureInfo = new MeasureInfo(CalibrationConfig.Descriptors, measTime, 800, false, false, false, true);
                        if (AnalytesSet == null)
                        {
                            measureInfo = new MeasureInfo(CalibrationConfig.Descriptors, measTime, 800, false, false, false, true);
                        }
                        else
                        {
                            measureInfo = new MeasureInfo(AnalytesSet, measTime, 800, false, false, false, true);
                        }
                        // FirstMeasure is a ref one-shot: the calibration date and the cartridge
                        // and plate barcodes go to the assay once, before the run's first
                        // measurement.
                        if (FirstMeasure == true)
                        {
                            SendBasicInfoToAssay(_Calibration.CalibrationDate, _controllerBarcode.CurrentCartridgeBarcode, _controllerBarcode.CurrentPlateBarcode);
                            FirstMeasure = false;
                        }
                        if (IncreaseUsage == true)
                        {
                            IncreaseBarcodeUsage();
                            IncreaseUsage = false;
                        }
                        TraceHelper.WriteInfo("ControllerBase.RunMeasure; Measure {0}", measTime);
                        // The measurement runs, then the assay is saved before the end-request
                        // check.
                        ExecuteMeasure(measureInfo);
                        doSaveAssay(false);

                        if (EndCurrentAction)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunMeasure; End operation was asked");

                            doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Measure, "Command Aborted", -1);

                            throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Measure Not completed", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MeasureFailure);
                        }

                        // Same requirement as in Equilibrate: the measurement must have added a
                        // rate span, or Count - 1 is out of range.
                        _LastMeasureIsValid = true;
                        _currentAssay.AssayDataSet.RateSpans[_currentAssay.AssayDataSet.RateSpans.Count - 1].ValideRate = true;

                        // The Measure item is marked complete only after the rate span has been
                        // flagged valid.
                        doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Measure, "", -1);
                    }

                    // Called again after the measure phase, before the pause list is read.
                    DoProtocolChanges();

                    //Check for the pause before item.
                    bool pauseBeforeCurrentLoop = false;
                    // PauseBeforeCycles holds 0-based cycle indexes. The check comes after this
                    // cycle's phases and before its End item, so index i pauses at the end of
                    // cycle i.
                    List<int> pauseBeforeArray = null;
                    if (instruction is MeasurementInstruction)
                    {
                        pauseBeforeArray = (instruction as MeasurementInstruction).PauseBeforeCycles;
                        // Contains needs the list to be non-null.
                        if (pauseBeforeArray.Contains(i))
                        {
                            pauseBeforeCurrentLoop = true;
                        }
                    }
                    else if (instruction is InjectionInstruction)
                    {
                        pauseBeforeArray = (instruction as InjectionInstruction).PauseBeforeCycles;
                        if (pauseBeforeArray.Contains(i))
                        {
                            pauseBeforeCurrentLoop = true;
                        }
                    }

                    // pauseCount becomes the position of i in the pause list and indexes
                    // EquilibrateAfterPauses and PauseTimes. For example, with a list of [2, 5]
                    // and i = 5, pauseCount is 1. If i appears twice, the first position is used.
                    int pauseCount = 0;
                    if (pauseBeforeCurrentLoop)
                    {
                        //If pause, wait for another instruction command or to finish...
                        // Keep an index of the index into the pause array for this loop.
                        foreach (int index in pauseBeforeArray)
                        {
                            if (index == i)
                                break;
                            pauseCount++;
                        }

                        currentTime = DateTime.Now;
                        timeOffset = currentTime - _protocolStartTime;

                        // An Interrupt status item marks the start of the pause.
                        CControllerProtocolItemStatus protocolItemPause = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.Interrupt, timeOffset, currentTime, CommandIndex, InstructionName, 0);
                        protocolItemPause.AddLoopStatus(loopStatus);
                        doControllerNextProtocolItem(protocolItemPause);
                        TraceHelper.WriteInfo("ControllerBase.RunMeasure; Pause");

                        //This function waits until the controller gets a message to stop.
                        bool bEquilibrate = Interrupt();

                        // The pause length is measured from when the Interrupt item was stamped
                        // and stored in whole seconds at pauseCount. Both arrays must hold at
                        // least pauseCount + 1 entries.
                        TimeSpan pauseTime = DateTime.Now - currentTime;
                        if (instruction is MeasurementInstruction)
                        {
                            (instruction as MeasurementInstruction).EquilibrateAfterPauses[pauseCount] = bEquilibrate;
                            (instruction as MeasurementInstruction).PauseTimes[pauseCount] = (int)pauseTime.TotalSeconds;
                        }
                        else if (instruction is InjectionInstruction)
                        {

                            (instruction as InjectionInstruction).EquilibrateAfterPauses[pauseCount] = bEquilibrate;
                            (instruction as InjectionInstruction).PauseTimes[pauseCount] = (int)pauseTime.TotalSeconds;
                        }

                        //The pause complete message should be sent out in the above function before we return.
                        // Here we only publish the remove message for the pause icon.
                        if (bEquilibrate == false)
                        {
                            // When no equilibration follows, a remove event naming this cycle
                            // (LoopPosition i) and CommandIndex is published.
                            ProtocolItemRemoveInterruptEvent updateEvent = EventAggregator.GetEvent<ProtocolItemRemoveInterruptEvent>();
                            ProtocolItemRemoveInterruptEventArgs eventArgs = new ProtocolItemRemoveInterruptEventArgs()
                            {
                                LoopPosition = i,
                                ProtocolIndex = CommandIndex
                            };
                            updateEvent.Publish(eventArgs);
                        }

                        // An end request received during the pause is reported against the Wait
                        // item and thrown as a wait failure.
                        if (EndCurrentAction)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunMeasure; End operation was asked");

                            doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Wait, "Command Aborted", -1);

                            throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Pause Not completed", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.WaitFailure);
                        }

                        // A fresh timestamp is taken for the item that follows the pause.
                        currentTime = DateTime.Now;
                        timeOffset = currentTime - _protocolStartTime;

                        // When equilibration was chosen, a Wait status item is published just
                        // before Equilibrate runs.
                        if (bEquilibrate)
                        {
                            CControllerProtocolItemStatus protocolItemWaitFilled = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.Wait, timeOffset, currentTime, CommandIndex, InstructionName, 0);
                            protocolItemWaitFilled.AddLoopStatus(loopStatus);
                            doControllerNextProtocolItem(protocolItemWaitFilled);
                        }

                        // These settings are read as whole minutes through TimeSpan.FromMinutes,
                        // and the measure time is fixed at 0. For example, 3 dips with 2 minutes
                        // of mixing and 1 minute of waiting give three rounds of 2 min mix plus 1
                        // min wait, with no measurement.
                        int numberOfCycles = ConfigurationService.Get<int>(ConfigurationSetting.CARTRIDGE_CONDITIONING_NUMBER_OF_DIPS);
                        int cyclesMixTime = ConfigurationService.Get<int>(ConfigurationSetting.CARTRIDGE_CONDITIONING_MIXIN_TIME);
                        int cyclesWaitTime = ConfigurationService.Get<int>(ConfigurationSetting.CARTRIDGE_CONDITIONING_WAIT_TIME);
                        int cyclesMeasureTime = 0;

                        // Equilibrate ends its own action and returns instead of throwing. The
                        // check that follows turns an end request into an exception here.
                        if (bEquilibrate)
                            Equilibrate(numberOfCycles, TimeSpan.FromMinutes(cyclesMixTime), TimeSpan.FromMinutes(cyclesWaitTime), TimeSpan.FromMinutes(cyclesMeasureTime));

                        if (EndCurrentAction)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunMeasure; End operation was asked");

                            doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Wait, "Command Aborted", -1);

                            throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Equilibrate Not completed", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.WaitFailure);
                        }
                    }

                    // Get the updated loop value from the instruction
                    if (instruction is MeasurementInstruction)
                        numCycles = (instruction as MeasurementInstruction).LoopCount;
                    else if (instruction is InjectionInstruction)
                        numCycles = (instruction as InjectionInstruction).LoopCount;

                    // The status object takes the possibly edited total, so the End item reports
                    // the current cycle count.
                    loopStatus.Iterations = numCycles;

                    currentTime = DateTime.Now;
                    timeOffset = currentTime - _protocolStartTime;

                    // An End item closes each cycle.
                    CControllerProtocolItemStatus protocolItemStatus = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.End, timeOffset, currentTime, CommandIndex, InstructionName, 0);
                    protocolItemStatus.AddLoopStatus(loopStatus);
                    doControllerNextProtocolItem(protocolItemStatus);

                    // The counter advances only after the End item has been published.
                    loopStatus.IncrementLoopCount();
                }
            }
            catch (Exception aEx)
            {
                // Logs only the message and then rethrows the same exception object.
                TraceHelper.WriteError("ControllerBase.RunMeasure; Exception caught  {0}", aEx.Message);
                throw aEx;
            }
        }

        /// <summary>
        /// Helper function to run an injection protocol item
        /// </summary>
        /// <param name="CommandIndex"></param>
        /// <param name="injectCommand"></param>
        /// <param name="IncreaseUsage"></param>
        /// <param name="FirstMeasure"></param>
        /// <param name="AnalytesSet"></param>
        public virtual void RunInjection(int CommandIndex, XFE.Client.Domain.Assay.Protocol.InjectionInstruction injectCommand, ref bool IncreaseUsage, ref bool FirstMeasure, IList<string> AnalytesSet = null)
        {
            // Logs the call before the ports are mapped.
            TraceHelper.WriteInfo("ControllerBase.RunInjection; RunInjection was called");

            List<int> injectPorts = new List<int>();
            // Ports A to D map to 0-based indexes 0 to 3. Any other port value is left out
            // without notice, and duplicate ports stay duplicated.
            foreach (XFE.Client.Domain.Assay.Protocol.PortLocations pl in injectCommand.AssociatedPorts)
            {
                if (pl == XFE.Client.Domain.Assay.Protocol.PortLocations.A)
                    injectPorts.Add(0);
                else if (pl == XFE.Client.Domain.Assay.Protocol.PortLocations.B)
                    injectPorts.Add(1);
                else if (pl == XFE.Client.Domain.Assay.Protocol.PortLocations.C)
                    injectPorts.Add(2);
                else if (pl == XFE.Client.Domain.Assay.Protocol.PortLocations.D)
                    injectPorts.Add(3);
            }
            // Usage is counted once, before the injection, so a following RunMeasure sees the flag
            // already cleared.
            if (IncreaseUsage == true)
            {
                IncreaseBarcodeUsage();
                IncreaseUsage = false;
            }

            // The Inject item's time is taken before any interrupt runs.
            DateTime currentTime = DateTime.Now;
            TimeSpan timeOffset = currentTime - _protocolStartTime;

            // Created before the optional interrupt but published after it.
            CControllerProtocolItemStatus protocolItem = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.Inject, timeOffset, currentTime, CommandIndex, injectCommand.InstructionName, 0);
            // When NeedToInterruptAssay is set, RunInterrupt runs before the Inject status item is
            // published, so the pause comes ahead of the injection.
            if (this.NeedToInterruptAssay == true) RunInterrupt(0, false, false);
            doControllerNextProtocolItem(protocolItem);

            try
            {
                // The Inject item is reported complete with an empty message whether ExecuteInject
                // succeeds or throws. Any exception is then rethrown.
                ExecuteInject(injectPorts);

                doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Inject, "", -1);
            }
            catch (Exception ex)
            {
                doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Inject, "", -1);
                throw ex;
            }

            // An end request after injecting reports a second completion for Inject, with a
            // failure message, before throwing.
            if (EndCurrentAction)
            {
                ControllerCommunication.PublishError("ControllerBase.RunInjection; End operation was asked");

                doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.Inject, "Injection Not completed", -1);

                throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Injection Not completed", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.InjectFailure);
            }

            // Called before any following measurement cycles start.
            DoProtocolChanges();

            // RunMeasure looks the instruction up by CommandIndex, and if that is a measurement or
            // injection instruction its current times replace these arguments. The same ref flags
            // are passed through, so the one-shot state carries on.
            if (injectCommand.MeasureAfterInjection)
            {
                RunMeasure(CommandIndex, injectCommand.InstructionName, injectCommand.LoopCount, (long)injectCommand.MixTime.TotalSeconds, (long)injectCommand.WaitTime.TotalSeconds, (long)injectCommand.MeasureTime.TotalSeconds, ref IncreaseUsage, ref FirstMeasure, AnalytesSet);
            }
        }

        /// <summary>
        /// Helper function to run a calibrate protocol item
        /// </summary>
        /// <param name="CommandIndex"></param>
        /// <param name="SkipPrecalibration"></param>
        /// <param name="CommandName"></param>
        /// <param name="AnalytesSet"></param>
        public virtual void RunCalibrate(int CommandIndex = -1, bool SkipPrecalibration = true, string CommandName = "Calibration", IList<string> AnalytesSet = null)
        {
            // Logs the call before any status is sent.
            TraceHelper.WriteInfo("ControllerBase.RunCalibrate; RunCalibrate was called");

            // A single timestamp, taken at entry, is used for the CalibrateSensors item.
            DateTime currentTime = DateTime.Now;
            TimeSpan timeOffset = currentTime - _protocolStartTime;

            // needed when calibration is called from preparesystem     
            int iCalCmdIndex = -1;

            // The given index is recorded even when it is -1.
            _calibrationCommandIndex = CommandIndex;
            // A negative CommandIndex (the default -1) publishes no status items, and iCalCmdIndex
            // stays -1. Completion reports below are skipped in that case as well.
            if (CommandIndex >= 0)
            {
                CControllerProtocolItemStatus protocolItem = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.CalibrateSensors, timeOffset, currentTime, CommandIndex, CommandName, 0);
                doControllerNextProtocolItem(protocolItem);
                // Get the history Index for updating later!
                iCalCmdIndex = _currentAssay.AssayDataSet.CommandHistory.Count - 1;
            }

            CalibrationInfo calibrateInfo;

            // Do the calibration!!!!!
            bool _useNewCalMethod = true;
            // The configured calibration method setting replaces the initial true.
            _useNewCalMethod = CalibrationConfig.UseNewCalibrationMethod;

            // The two branches differ only in where the analyte list comes from. The
            // precalibration flag is the inverse of SkipPrecalibration.
            if (AnalytesSet == null)
            {
                calibrateInfo = new CalibrationInfo(
                CalibrationConfig.Descriptors,
                false,
                false,
                true,
                true,
                false,
                false,
                true,
                true,
                _useNewCalMethod,
                !SkipPrecalibration,
                CommandIndex,
                true);
            }
            else
            {
                calibrateInfo = new CalibrationInfo(
                AnalytesSet,
                false,
                false,
                true,
                true,
                false,
                false,
                true,
                true,
                _useNewCalMethod,
                !SkipPrecalibration,
                CommandIndex,
                true);
            }

            // The pre-calibration state is reset before each calibration.
            PreCalibrating = false;
            PreCalibrationDuration = TimeSpan.FromSeconds(0);
            try
            {
                // Exceptions from ExecuteCalibrate leave unchanged through a bare throw, which
                // keeps the original stack trace.
                ExecuteCalibrate(calibrateInfo);
            }
            catch (Exception)
            {

                var dlgService = ServiceLocator.Current.GetInstance<IDialogService>();

                throw;
            }

            // Cancel the command if a failure occured....
            bool failOccured = false;
            // The calibration fails on an end request, or when O2 or pH was requested and is not
            // marked done. For example, if only "pH" is requested and O2 is not done, O2 does not
            // cause a failure.
            if (EndCurrentAction)
                failOccured = true;
            if ((Calibration.GetCalibrationDone("O2") == false) && calibrateInfo.AnalytesToCalibrate.Contains("O2"))
                failOccured = true;
            if ((Calibration.GetCalibrationDone("pH") == false) && calibrateInfo.AnalytesToCalibrate.Contains("pH"))
                failOccured = true;

            // On failure the step reports itself as not completed and throws with the
            // AutoLEDFailure type.
            if (failOccured)
            {
                this.ControllerCommunication.PublishError("ControllerBase.RunCalibrate; End operation was asked");

                if (CommandIndex >= 0)
                {
                    // Calibration completions pass iCalCmdIndex, the history position captured at
                    // start, instead of -1.
                    doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.CalibrateSensors, "Calibration Not completed", iCalCmdIndex);
                }

                //Now exit the protocol for good!
                throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Calibration Not completed", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.AutoLEDFailure);
            }

            // After a successful calibration the raw data is reset and stamped with the current
            // cartridge and plate barcodes.
            _RawData.Reset();
            _RawData.CartridgeBarcode = _controllerBarcode.CurrentCartridgeBarcode;
            _RawData.PlateBarcode = _controllerBarcode.CurrentPlateBarcode;

            // End of calibration, send Z motor back to up position for good
            // when far from fluid when we change the cartridge.        
            _controllerMotor.ZMotorPosition = XFE.Client.Domain.MotorPosition.ElectrodeStorage;

            // Missing calibration data stops for the user. If the user ends the action, the step
            // throws CalibrationNotAcceptedByUser. Otherwise it goes on to the range check.
            if (DoWeHaveCalibrationData(calibrateInfo) == false)
            {
                WaitForUserAction("Missing Calibration Data. The assay cannot continue.", true, XFE.Infrastructure.Events.ClientAttentionRequest.CalibrationFailure, "", true);
                if (EndCurrentAction)
                {
                    this.ControllerCommunication.PublishError("ControllerBase.RunCalibrate; End operation was asked");
                    if (CommandIndex >= 0)
                    {
                        doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.CalibrateSensors, "Command Aborted", iCalCmdIndex);
                    }

                    //Now exit the protocol for good!
                    throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Calibration Failure", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.CalibrationNotAcceptedByUser);
                }
            }

            // An empty result means the values are acceptable. Any text is shown to the user, and
            // the result must not be null for the Length check.
            string strResult = CheckCalibration(calibrateInfo);

            // Out-of-range values get the same continue-or-end choice as missing data.
            if (strResult.Length > 0)
            {
                WaitForUserAction(strResult, true, XFE.Infrastructure.Events.ClientAttentionRequest.CalibrationValuesOutOfRange,
                    "", true);

                if (EndCurrentAction)
                {
                    this.ControllerCommunication.PublishError("ControllerBase.RunCalibrate; End operation was asked");
                    if (CommandIndex >= 0)
                    {
                        doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.CalibrateSensors, "Command Aborted", iCalCmdIndex);
                    }

                    //Now exit the protocol for good!
                    throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Calibration Failure", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.CalibrationNotAcceptedByUser);
                }
            }

            //Tell the UI that the calibration has completed.
            if (CommandIndex >= 0)
            {
                // "Success" is reported only for calibrations run as protocol items, that is, with
                // a non-negative CommandIndex.
                doControllerProtocolItemCompleted((CalibrationEvent)ProtocolSubInstruction.CalibrateSensors, "Success", iCalCmdIndex);
            }

            // Last Measure is valid....
            _LastMeasureIsValid = true;
        }

        /// <summary>
        /// This function translates the notification of a cell events arrival from the
        /// firmware over to the client.
        /// </summary>
        /// <param name="arg">Event Parameters of the new cell event occurrence</param>
        private void CellRecordReadyCallback(RecordEventArgs arg)
        {
            //Check for null information...
            if (arg == null)
                return;
            // The method returns quietly on null arguments, a null record or an empty measurement
            // list.
            if (arg._RecordInformation == null)
                return;
            // Only the first analyte measurement's response and baseline are read, so at least one
            // must be present.
            if ((arg._RecordInformation.AnalyteMeasurements == null) || (arg._RecordInformation.AnalyteMeasurements.Count <= 0))
                return;

            //Send the cell information to the client as a raw data point....
            CRawDataPoint point = new CRawDataPoint(arg._RecordInformation.AnalyteMeasurements[0].Response, arg._RecordInformation.AnalyteMeasurements[0].Baseline);
        }
        #endregion public Commands
    }
}
