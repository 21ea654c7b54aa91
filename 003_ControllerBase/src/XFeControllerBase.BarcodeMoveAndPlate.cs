/*
 * Handles the controller's tray, probe and plate handling: it reads and checks cartridge and plate
 * barcodes, moves the tray (X) and probe (Z) motors, injects, loads and ejects plates, and loads
 * firmware. Moves are requested by assigning ControllerMotor.XMotorPosition or ZMotorPosition, and
 * MonitorInstrument(false) or the EndCurrentAction flag is checked after each move so a stop
 * request ends the sequence early. Most operations bracket their work with StartAction and
 * EndAction, and each failure path calls EndAction(false, code) before returning. The barcode
 * methods also set the shared ActionCanBeRetried and AskForBarcode flags, and PerformLoadPlate
 * reads ActionCanBeRetried to decide whether to retry. A barcode typed by the user in
 * _barcodeFromUser is used once in place of a hardware read and is then cleared.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Client.Domain;
using XFE.Infrastructure.Events;
using Xfe.Instrument.Controller.Enums;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFECore;

namespace ControllerBase
{
    public abstract partial class XFeControllerBase
    {

        #region XFeControllerBase (cartridge barcode operations)

        /// <summary>
        /// Moves the tray to the barcode position, gets a cartridge barcode from the user entry or
        /// the reader, and runs it through reuse, type, instrument and assay checks in that order.
        /// The first failed check sets the flags, publishes an error, ends the action and returns
        /// its result code. Sensor calibration targets are applied only when ReadCalibrationTargets
        /// is true, and the barcode is recorded only when every check passes.
        /// </summary>
        public XFELoadCartridgeResultType ReadCartridgeBarcode(bool ReadCalibrationTargets = true, List<InstructionBase> ProtocolList = null)
        {
            TraceHelper.WriteInfo("ControllerBase.ReadCartridgeBarcode; Read Cartridge Barcode was called");

            //  if no communication return invalid
            if (!ControllerCommunication.Connected)
            {
                // This return comes before any move and before EndAction, so a caller that has
                // already started an action still owns ending it.
                return XFELoadCartridgeResultType.XInvalidDevice;
            }

            //  move tray to barcode position
            ControllerMotor.XMotorPosition = MotorPosition.Barcode;
            // A true result from MonitorInstrument means the instrument asked to stop during the
            // tray move, so the read is abandoned before any barcode is taken.
            if (MonitorInstrument(false))
            {
                EndAction(false, 40);
                return XFELoadCartridgeResultType.XMonitorStopped;
            }

            //  barcode entered by the user, if any
            string savedBarcode = _barcodeFromUser;
            // manual is true only for a user-entered barcode, and it is passed to
            // CartridgeBarcodeService.AddBarcode at the end with the barcode text.
            bool manual = false;
            if (_barcodeFromUser.Length > 0)
            {
                manual = true;
            }
            //  read barcode
            if (_barcodeFromUser.Length == 0)
            {
                // When no reader is connected, AskForBarcode is set so the caller can prompt for a
                // typed barcode. ActionCanBeRetried is not set on this path.
                if (!ControllerBarcode.Connected)
                {
                    ControllerCommunication.PublishError("XFeControllerBase.ReadCartridgeBarcode; No Barcode reader found.");
                    EndAction(false, 41);
                    this.AskForBarcode = true;
                    return XFELoadCartridgeResultType.XCartridgeBarcodeReadFailure;
                }
                // An empty string from the reader counts as no decode. Both flags are set here, so
                // the caller may retry the scan or ask the user for the barcode.
                savedBarcode = ControllerBarcode.ReadCartridgeBarcode(false, false);
                if (savedBarcode.Length == 0)
                {
                    ActionCanBeRetried = true;
                    AskForBarcode = true;
                    ControllerCommunication.PublishError("XFeControllerBase.ReadCartridgeBarcode; No Cartridge decoded.");
                    EndAction(false, 42);
                    return XFELoadCartridgeResultType.XCartridgeBarcodeNoResult;
                }
            }
            else
            {
                // The user-entered barcode is given to ControllerBarcode so that the Get… queries
                // below work on it. It is then cleared, so the next call reads the hardware again
                // unless the user enters another barcode.
                ControllerBarcode.CurrentCartridgeBarcode = _barcodeFromUser;
                _barcodeFromUser = "";
            }

            // The reuse limit is checked only when neither the communication link nor the barcode
            // reader is in simulation mode. A cartridge whose serial and lot show 9 uses passes,
            // and one with 10 or more is rejected as XCartridgeReuseFailure.
            if (!this.ControllerCommunication.SimulationMode &&
                !this.ControllerBarcode.SimulationMode &&
                CartridgeBarcodeService.GetCartridgeUsgaeCount(ControllerBarcode.GetCartridgeSerial(), ControllerBarcode.GetCartridgeLot()) >= 10)
            {
                 ActionCanBeRetried = true;
                ControllerCommunication.PublishError("XFeControllerBase.ReadCartridgeBarcode; Cartridge as been used 10 times.");
                EndAction(false, 43);
                return XFELoadCartridgeResultType.XCartridgeReuseFailure;
            }

            //  validate cartridge type
            if (!CartridgeExist(ControllerBarcode.GetCartridgeType()))
            {
                // The type check, the instrument-compatibility check and the assay-compatibility
                // check each query the type afresh from ControllerBarcode. Each failure is marked
                // retryable, so another cartridge can be tried.
                ActionCanBeRetried = true;
                ControllerCommunication.PublishError("XFeControllerBase.ReadCartridgeBarcode; Cartridge type not available. Type is {0}", ControllerBarcode.GetCartridgeType().ToString());
                EndAction(false, 43);
                return XFELoadCartridgeResultType.XCartridgeNonExist;
            }

            //  validate cartridge compatible with instrument
            if (!IsCartridgeCompatible(ControllerBarcode.GetCartridgeType()))
            {
                ActionCanBeRetried = true;
                ControllerCommunication.PublishError("XFeControllerBase.ReadCartridgeBarcode; Cartridge not compatible with the instrument configuration. type is {0}", ControllerBarcode.GetCartridgeType().ToString());
                EndAction(false, 43);
                return XFELoadCartridgeResultType.XCartridgeBarcodeNotValid;
            }

            //  validate cartridge compatible with assay
            if (!IsCartridgeCompatibleWithAssay(ControllerBarcode.GetCartridgeType(), ProtocolList))
            {
                // ProtocolList may be null by default. The null is passed through unchanged to
                // IsCartridgeCompatibleWithAssay.
                ActionCanBeRetried = true;
                ControllerCommunication.PublishError("XFeControllerBase.ReadCartridgeBarcode; Cartridge not compatible with the Injections in the protocol.");
                EndAction(false, 44);
                return XFELoadCartridgeResultType.XCartridgeAndAssayIncompatible;
            }

            //  configure instrument for cartridge
            ControllerMotor.CurrentCartridgeOffset = HeightOffsetFromCartridge(ControllerBarcode.GetCartridgeType());

            //  configure targets
            if (ReadCalibrationTargets)
            {
                // For each of the O2, pH and CO2 sensors, a SensorTarget of 0 skips the LED target
                // but the gain equation is still set from the same sensor info. For example, an O2
                // target of 0 leaves the O2 LED target unchanged while SetGainEquation("O2", …)
                // still runs.
                BarcodeSensorInfo oinfo = ControllerBarcode.GetO2SensorInfo();
                if (oinfo.SensorTarget != 0)
                {
                    SetLEDTarget("O2", (long)oinfo.SensorTarget);
                }
                SetGainEquation("O2", oinfo);

                BarcodeSensorInfo pHinfo = ControllerBarcode.GetPHSensorInfo();
                if (pHinfo.SensorTarget != 0)
                {
                    SetLEDTarget("pH", (long)pHinfo.SensorTarget);
                }
                SetGainEquation("pH", pHinfo);

                BarcodeSensorInfo CO2info = ControllerBarcode.GetCO2SensorInfo();
                if (CO2info.SensorTarget != 0)
                {
                    SetLEDTarget("CO2", (long)CO2info.SensorTarget);
                }
                SetGainEquation("CO2", CO2info);
            }

            // The barcode is recorded only at this point, so a cartridge rejected by any earlier
            // check does not reach CartridgeBarcodeService.
            CartridgeBarcodeService.AddBarcode(savedBarcode, manual);
            return XFELoadCartridgeResultType.Success;
        }

        #endregion XFeControllerBase (cartridge barcode operations)

        #region XFeControllerBase (plate barcode operations)

        /// <summary>
        /// Plate counterpart of ReadCartridgeBarcode. It moves the tray to the barcode position,
        /// takes the barcode from the user or the reader, checks the plate type and its
        /// compatibility with the instrument, then sets the plate height offset and records the
        /// barcode. Unlike the cartridge path, it does not first check
        /// ControllerCommunication.Connected.
        /// </summary>
        public XFELoadPlateResultType ReadPlateBarcode(bool ReadBarcode = true)
        {
            TraceHelper.WriteInfo("ControllerBase.ReadPlateBarcode; Read Plate Barcode was called");

            //  move tray to barcode position
            ControllerMotor.XMotorPosition = MotorPosition.Barcode;
            // A stop request during the tray move is reported as XUnknown rather than a dedicated
            // stopped code.
            if (MonitorInstrument(false))
            {
                ControllerCommunication.PublishError("ControllerBase.ReadPlateBarcode; MonitorInstrument returned TRUE.");
                EndAction(false, 53);
                return XFELoadPlateResultType.XUnknown;
            }

            //  read barcode
            string savedBarcode = _barcodeFromUser;
            // An empty _barcodeFromUser selects a hardware read. Otherwise the typed barcode is
            // used once and then cleared, as in the cartridge path.
            if (_barcodeFromUser.Length == 0)
            {
                if (!ControllerBarcode.Connected)
                {
                    ActionCanBeRetried = true;
                    AskForBarcode = true;
                    EndAction(false, 54);
                    ControllerCommunication.PublishError("ControllerBase.ReadPlateBarcode; No Barcode reader detected."); 
                    return XFELoadPlateResultType.XPlateBarcodeReadFailure; 
                }
                // An empty result marks the action retryable, but AskForBarcode is not set here.
                // The missing-reader case above sets both flags.
                savedBarcode = ControllerBarcode.ReadPlateBarcode(false);
                if (savedBarcode.Length == 0)
                {
                    ActionCanBeRetried = true;
                    EndAction(false, 55);
                    ControllerCommunication.PublishError("ControllerBase.ReadPlateBarcode; No plate barcode detected.");
                    return XFELoadPlateResultType.XPlateBarcodeNoResult;
                }
            }
            else
            {
                ControllerBarcode.CurrentPlateBarcode = _barcodeFromUser;
                _barcodeFromUser = "";
            }

            // verify type
            if (!ValidPlateType(ControllerBarcode.GetPlateType()))
            {
                // Type validity is checked before instrument compatibility, so an unknown type
                // reports XInvalidType even if it would also be incompatible.
                ActionCanBeRetried = true;
                EndAction(false, 99);
                ControllerCommunication.PublishError("ControllerBase.ReadPlateBarcode; Invalid Plate Type.");
                return XFELoadPlateResultType.XInvalidType;
            }
            // verify type is compatible with instrument config
            if (!IsPlateCompatible(ControllerBarcode.GetPlateType()))
            {
                ActionCanBeRetried = true;
                EndAction(false, 56);
                ControllerCommunication.PublishError("ControllerBase.ReadPlateBarcode; The plate is not compatible with the instrument.");
                return XFELoadPlateResultType.XIncompatible;
            }
            
            //  Setting up the instrument for this plate
            TraceHelper.WriteInfo("ControllerBase.ReadPlateBarcode; SETTING HEIGHT OFFSET = {0} for type {1}", HeightOffsetFromPlate(ControllerBarcode.GetPlateType()),ControllerBarcode.GetPlateType().ToString());
            // HeightOffsetFromPlate is evaluated again here after the trace line, so the logged
            // offset and the applied offset come from two separate calls for the same plate type.
            ControllerMotor.CurrentPlateHeightOffset = HeightOffsetFromPlate(ControllerBarcode.GetPlateType());
            AKOSPlateInfoFromType(ControllerBarcode.GetPlateType());
            // The plate barcode is recorded only after both type checks pass and the instrument
            // has been set up for the plate.
            PlateBarcodeService.Add(savedBarcode);
            return XFELoadPlateResultType.Success;
        }

        #endregion XFeControllerBase (plate barcode operations)

        #region XFeControllerBase (Move probes)
        /// <summary>
        /// The argument arrives as object and is cast to List&lt;int&gt; of ports. A wrong type
        /// raises InvalidCastException inside the try and takes the exception path below. The tray
        /// moves to the cartridge position, the probes are lowered, and the injection runs.
        /// </summary>
        public virtual void ExecuteInject(object PortList)
        {
            try
            {
                ActionEngine actionEngine = new ActionEngine("Inject", ControllerMonitoring, ControllerLCD);
                EventWaitHandle waitCartDetect = new EventWaitHandle(false, EventResetMode.ManualReset);

                // This return happens before StartAction, so no action is started or ended when
                // the link is down.
                if (ControllerCommunication.Connected == false)
                {
                    ControllerCommunication.PublishError("ControllerBase.MoveProbes; No Communication.");
                    return;
                }

                List<int> BytePort = (List<int>)PortList;

                // The action is started here, after the port list has been cast. Every exit from
                // this point on goes through EndAction.
                StartAction("Inject");

                //  move cover to cartridge position
                ControllerMotor.XMotorPosition = MotorPosition.Cartridge;
                // The probes are lowered only after the tray has reached the cartridge position
                // without a stop request. Each move is followed by its own MonitorInstrument check
                // and its own EndAction code.
                if (MonitorInstrument(false))
                {
                    ControllerCommunication.PublishError("ControllerBase.Inject; MonitorInstrument returned true.");
                    EndAction(false, 68);
                    return;
                }
                //  lower probe to cartridge position
                ControllerMotor.ZMotorPosition = MotorPosition.LowCartridge;
                if (MonitorInstrument(false))
                {
                    ControllerCommunication.PublishError("ControllerBase.Inject; MonitorInstrument returned true.");
                    EndAction(false, 69);
                    return;
                }

                actionEngine.StartActionProgressMode("Injecting", 0);

                // The injection is passed the experiment start time from CurrentData together with
                // the ports. Success is reported only if Inject returns without throwing.
                ControllerInjection.Inject(BytePort, CurrentData.ExperimentStartTime);
                TraceHelper.WriteInfo("ControllerBase.ExecuteInject; Inject Completed");
                EndAction(true, -1);            
            }
            catch (Exception e)
            {
                // On an exception, the action is ended and the failure is reported as a local
                // InjectFailure in every case.
                ControllerCommunication.PublishError("ControllerBase.Inject; Exception Caught. Ending Assay  {0} {1}", e.Message, e.InnerException);
                EndAction(false, 7);
                bool reported = ReportInstrumentControlerAndApplicationExceptions(e);
                ReportLocalApplicationException("Inject failure", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.InjectFailure);
                // The exception is rethrown only when
                // ReportInstrumentControlerAndApplicationExceptions returned false, so an
                // exception it has already reported stops here.
                if (!reported)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Wrapper that runs MoveProbes from an untyped argument and turns a failed result into a
        /// user-facing error when the MoveInfo asks for it. Success and MoveAborted stay silent.
        /// </summary>
        public virtual void ExecuteMoveProbes(object Info)
        {
            // The cast is outside the try, so a wrong argument type throws to the caller instead
            // of reaching the catch below.
            MoveInfo info = (MoveInfo)Info;

            try
            {
                XFEMoveResultType result = MoveProbes(info);
                switch (result)
                {
                    case XFEMoveResultType.Success:
                    case XFEMoveResultType.MoveAborted:
                        break;
                    default:
                        if (info.DisplayErrors == true)
                        {
                            // Abort is made available only while the error is displayed, and the
                            // previous setting is restored afterwards.
                            bool oldAbortAvailable = _abortAvailable;
                            _abortAvailable = true;
                            RequestDisplayError("Move Probes Failure", XFEMoveResult.XFEMoveResultDescription(result), ClientAttentionRequest.MoveProbesFailure);
                            _abortAvailable = oldAbortAvailable;
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions from MoveProbes itself are caught inside MoveProbes. This handler
                // covers what escapes it, such as a failure while the error is displayed.
                ControllerCommunication.PublishError("ControllerBase Exception Caught in MProbes. Ending Assay  {0} {1}", e.Message, e.InnerException);
                EndAction(false, 5);
            }
        }

        /// <summary>
        /// Moves the probe (Z) motor to Info.PositionToGo. If needed, it first homes the probes,
        /// checks the tray and brings the tray (X) to the cartridge position. When ShowAction is
        /// false, the caller owns StartAction and EndAction and none are issued here. Exceptions
        /// are turned into a result by reading both motor statuses.
        /// </summary>
        public virtual XFEMoveResultType MoveProbes(MoveInfo Info, bool ShowAction=true)
        {
            TraceHelper.WriteInfo("ControllerBase (MoveProbes) was called {0}", Info.PositionToGo.ToString());

            //  if no communication return invalid
            if (ControllerCommunication.Connected == false)
            {
                // Unlike the other failure paths, this return does not call EndAction, because no
                // action has been started yet.
                ControllerCommunication.PublishError("ControllerBase(MoveProbes) No Communication.");
                return XFEMoveResultType.XInvalidDevice;
            }

            try
            {
                // With ShowAction true, this method starts its own action and progress display,
                // and every exit below ends it.
                if (ShowAction == true)
                {
                    StartAction("MoveProbes");
                    ActionEngine aeMV = new ActionEngine("MoveProbes", ControllerMonitoring, ControllerLCD);
                    aeMV.StartActionProgressMode("Mov. Probes", -1);
                }

                //  if position to go is zero (home) then move and return
                if (Info.PositionToGo == MotorPosition.Home)
                {
                    // Homing the probes needs no tray checks, so only Z is moved and the method
                    // returns.
                    ControllerMotor.ZMotorPosition = Info.PositionToGo;
                    if (ShowAction == true)
                    {
                        EndAction(true, -1);
                    }
                    return XFEMoveResultType.Success;
                }

                //  if not home or if explicit request to move home
                if ((ControllerMotor.GetMotorStatus(XFE.Client.Domain.MotorAxis.Z) != MotorStatus.XHome) && (ControllerMotor.ZMotorPosition != MotorPosition.Home) || (Info.HomeBeforeMove == true))
                {
                    // The condition groups as (Z status not XHome and Z position not Home) or
                    // HomeBeforeMove. The probes are therefore raised home first unless they are
                    // already home, or whenever the caller asks for it.
                    ControllerMotor.ZMotorPosition = MotorPosition.Home;
                    if (EndCurrentAction == true)
                    {
                        ControllerCommunication.PublishError("ControllerBase(MoveProbes) End Operation was asked.");

                        if (ShowAction == true)
                        {
                            EndAction(false, 27);
                        }
                        return XFEMoveResultType.MoveAborted;
                    }
                }

                //  check for tray not in home and cover not at cartridge

                if ((ControllerMotor.XMotorPosition != MotorPosition.Cartridge) && (Info.PositionToGo != MotorPosition.Home) && (ControllerMotor.XMotorPosition != MotorPosition.Cartridge))
                {
                    // Before the tray is moved under the probes, its content is checked. A
                    // non-success result is returned unchanged to the caller.
                    XFEMoveResultType result = CheckTrayContent(false);
                    if (result != XFEMoveResultType.Success)
                    {
                        if (ShowAction == true)
                        {
                            EndAction(false, 27);
                        }
                        return result;
                    }

                    // HomeBeforeMove also homes the tray before it goes to the cartridge position.
                    // Each move checks EndCurrentAction so an abort stops the sequence.
                    if (Info.HomeBeforeMove == true)
                    {
                        ControllerMotor.XMotorPosition = MotorPosition.Home;
                        if (EndCurrentAction == true)
                        {
                            ControllerCommunication.PublishError("ControllerBase(MoveProbes) End Operation was asked.");
                            if (ShowAction == true)
                            {
                                EndAction(false, 27);
                            }
                            return XFEMoveResultType.MoveAborted;
                        }

                    }
                    ControllerMotor.XMotorPosition = MotorPosition.Cartridge;
                }
                // The gripper is switched off only when the wells-per-analyte count is not 8, no
                // cartridge is detected and the gripper is on. For example, a count of 8 leaves
                // the gripper on even without a cartridge.
                if ((ControllerEO.NumWellsPerAnalyte != 8) && (!CartridgeDetected) && ControllerMonitoring.GripperStatus == true)
                {
                    ControllerMonitoring.GripperStatus = false;
                }

                // The final probe move happens only after the tray is at the cartridge position,
                // unless the target was Home, which returned earlier.
                ControllerMotor.ZMotorPosition = Info.PositionToGo;
                if (EndCurrentAction == true)
                {
                    ControllerCommunication.PublishError("ControllerBase(MoveProbes) End Operation was asked.");
                    if (ShowAction == true)
                    {
                        EndAction(false, 27);
                    }
                    return XFEMoveResultType.MoveAborted;
                }
            }

            catch (Exception e)
            {
                // After an exception, both motor statuses are read to pick the most specific
                // result. If none of the checks match, the fallback is XMotorErrorTryAgain.
                ControllerCommunication.PublishError("ControllerBase Exception Caught in MoveProbes. Ending Assay  {0} {1}", e.Message, e.InnerException);

                if (ShowAction == true)
                {
                    EndAction(false, 27);
                }

                //  get motor status for both motors
                MotorStatus TrayMtrStatus = ControllerMotor.GetMotorStatus(MotorAxis.X);
                MotorStatus ProbeMtrStatus = ControllerMotor.GetMotorStatus(MotorAxis.Z);

                // Checks run in this priority order: tray no response, probe no response, tray
                // error, probe error, then cover or door states. So a tray that does not respond
                // is reported even if the probes are also jammed.
                if (TrayMtrStatus == MotorStatus.MotorNoResponse)
                {
                    return XFEMoveResultType.XTrayMotorNoResponse;
                }
                if (ProbeMtrStatus == MotorStatus.MotorNoResponse)
                {
                    return XFEMoveResultType.XProbesMotorNoResponse;
                }
                if (TrayMtrStatus == MotorStatus.MotorError)
                {
                    return XFEMoveResultType.XTrayJammed;
                }
                if (ProbeMtrStatus == MotorStatus.MotorError)
                {
                    return XFEMoveResultType.XProbesJammed;
                }
                //  get door and cover status
                if ((TrayMtrStatus == MotorStatus.XHome) || (TrayMtrStatus == MotorStatus.XInTransit))
                {
                    // With the tray home or in transit, a set CoverStatus is reported as a tray
                    // jam. For the probes, either DoorStatus or CoverStatus reports a probe jam.
                    if (ControllerMonitoring.CoverStatus)
                    {
                        return XFEMoveResultType.XTrayJammed;
                    }
                }
                if ((ProbeMtrStatus == MotorStatus.XHome) || (ProbeMtrStatus == MotorStatus.XInTransit))
                {
                    if (ControllerMonitoring.DoorStatus || ControllerMonitoring.CoverStatus)
                    {
                        return XFEMoveResultType.XProbesJammed;
                    }
                }
                //  pass the motor error to the calling function
                return XFEMoveResultType.XMotorErrorTryAgain;
            }
            // This point is reached only when the try finished without an early return.
            if (ShowAction == true)
            {
                EndAction(true, -1);
            }
            return XFEMoveResultType.Success;
        }

        /// <summary>
        /// Runs MoveTray and, when DisplayErrors is set, shows each failure and tries again. The
        /// loop leaves on success, on MoveAborted or when errors are not displayed. Otherwise it
        /// repeats until the result is XTrayMotorNoResponse while EndCurrentAction is true.
        /// </summary>
        public virtual void ExecuteMoveTray(object Info)
        {
            // The cast is outside the try, so an argument of the wrong type throws to the caller.
            MoveInfo info = (MoveInfo)Info;

            try
            {
                XFEMoveResultType result;
                do
                {
                    result = MoveTray(info);
                    // With DisplayErrors false, the first failed result ends the loop without any
                    // message.
                    if ((result == XFEMoveResultType.Success) || (result == XFEMoveResultType.MoveAborted) || (info.DisplayErrors == false))
                    {
                        break;
                    }

                    // Abort is made available only while the error is shown, and the old setting
                    // is restored before the next attempt.
                    bool oldAbortAvailable = _abortAvailable;
                    _abortAvailable = true;
                    RequestDisplayError("Move Tray Failure", XFEMoveResult.XFEMoveResultDescription(result), ClientAttentionRequest.MoveTrayFailure);
                    _abortAvailable = oldAbortAvailable;
                } while ((result != XFEMoveResultType.XTrayMotorNoResponse) || (EndCurrentAction == false));
            }
            catch (Exception e)
            {
                ControllerCommunication.PublishError("Exception Caught in MTray. Ending Assay  {0} {1}", e.Message, e.InnerException);
                EndAction(false, 5);
            }
        }

        /// <summary>
        /// Moves the tray (X) to Info.PositionToGo. The probes are raised home first whenever the
        /// tray has to move, the tray is homed if needed, and the tray content is checked when
        /// leaving the load-plate position. Calls for any other axis return Success without moving
        /// anything.
        /// </summary>
        public virtual XFEMoveResultType MoveTray(MoveInfo Info, bool ShowAction=true)
        {
            // A non-X MoveInfo returns Success before the connection check, so nothing is logged
            // or moved.
            if (Info.Axis != MotorAxis.X)
            {
                return XFEMoveResultType.Success;
            }

            TraceHelper.WriteInfo("ControllerBase (MoveTray) was called {0}", Info.PositionToGo.ToString());

            //  if no communication return invalid
            if (ControllerCommunication.Connected == false)
            {
                return XFEMoveResultType.XInvalidDevice;
            }

            try
            {
                // Clearing the retry flag means a failed tray move is not retried by code that
                // reads ActionCanBeRetried.
                ActionCanBeRetried = false;

                //   if the caller has not started an action start one
                if (ShowAction == true)
                {
                    StartAction("MoveTray");
                    ActionEngine aeMT = new ActionEngine("MoveTray", ControllerMonitoring, ControllerLCD);
                    aeMT.StartActionProgressMode("Moving Tray", -1);
                }

                bool NeedToHome = false;

                // The position before any move is kept here because the load-plate content check
                // below depends on where the tray started, not on where the homing moves left it.
                MotorPosition currentMotorPosition = ControllerMotor.XMotorPosition;
                //  if not home or if explicit request to move home
                if ((ControllerMotor.GetMotorStatus(XFE.Client.Domain.MotorAxis.X) != MotorStatus.XHome) && (ControllerMotor.XMotorPosition != MotorPosition.Home) || (Info.HomeBeforeMove == true))
                {
                    NeedToHome = true;
                }

                // Any change of tray position forces the probes home. For example, going from
                // Barcode to Cartridge raises the probes even if the homing condition above is
                // false.
                if (currentMotorPosition != Info.PositionToGo)
                {
                    NeedToHome = true;
                }
                             

                if (NeedToHome == true)
                {
                    // NeedToHome homes the Z (probe) motor, not the tray, so the probes are clear
                    // before the tray moves.
                    ControllerMotor.ZMotorPosition = MotorPosition.Home;
                    if (EndCurrentAction == true)
                    {
                        ControllerCommunication.PublishError("ControllerBase(MoveTray) End Operation was asked.");
                        if (ShowAction == true)
                        {
                            EndAction(false, 27);
                        }
                        return XFEMoveResultType.MoveAborted;
                    }
                }

                // The tray is homed under the same grouped condition as above: (X status not XHome
                // and X position not Home) or HomeBeforeMove.
                if ((ControllerMotor.GetMotorStatus(XFE.Client.Domain.MotorAxis.X) != MotorStatus.XHome) && (ControllerMotor.XMotorPosition != MotorPosition.Home) || (Info.HomeBeforeMove == true))
                {
                    ControllerMotor.XMotorPosition = MotorPosition.Home;
                    if (EndCurrentAction == true)
                    {
                        ControllerCommunication.PublishError("ControllerBase(MoveTray) End Operation was asked.");
                        if (ShowAction == true)
                        {
                            EndAction(false, 27);
                        }
                        return XFEMoveResultType.MoveAborted;
                    }
                }

                //  check tray content when leaving the load plate position
                if ((currentMotorPosition == MotorPosition.LoadPlate) && (Info.PositionToGo != MotorPosition.LoadPlate))
                {
                    // The content check runs only when the tray starts at LoadPlate, leaves it,
                    // and Info.CheckTrayContent is set. A failed check or an abort request returns
                    // the check's own result.
                    if (Info.CheckTrayContent == true)
                    {
                        XFEMoveResultType result = CheckTrayContent(false);
                        if ((result != XFEMoveResultType.Success) || (EndCurrentAction == true))
                        {
                            if (ShowAction == true)
                            {
                                EndAction(false, 27);
                            }
                            return result;
                        }
                    }
                }
                // The final move to the target happens after all the homing and checks. The abort
                // check that follows ends the action if a stop was requested during the move.
                ControllerMotor.XMotorPosition = Info.PositionToGo;

                if (EndCurrentAction == true)
                {
                    ControllerCommunication.PublishError("ControllerBase(MoveTray) End Operation was asked.");
                    if (ShowAction == true)
                    {
                        EndAction(false, 27);
                    }
                    return XFEMoveResultType.MoveAborted;
                }
            }

            catch (Exception e)
            {
                ControllerCommunication.PublishError("ControllerBase Exception Caught in MoveTray. Ending Assay  {0} {1}", e.Message, e.InnerException);

                if (ShowAction == true)
                {
                    EndAction(false, 27);
                }

                //  get motor status for both motors
                MotorStatus TrayMtrStatus = ControllerMotor.GetMotorStatus(MotorAxis.X);
                MotorStatus ProbeMtrStatus = ControllerMotor.GetMotorStatus(MotorAxis.Z);

                // The mapping is close to MoveProbes but checks tray error before probe no
                // response, and it reports XCartridgeDetected on the tray motor as MoveAborted.
                if (TrayMtrStatus == MotorStatus.MotorNoResponse)
                {
                    return XFEMoveResultType.XTrayMotorNoResponse;
                }
                if (TrayMtrStatus == MotorStatus.MotorError)
                {
                    return XFEMoveResultType.XTrayJammed;
                }
                if (ProbeMtrStatus == MotorStatus.MotorNoResponse)
                {
                    return XFEMoveResultType.XProbesMotorNoResponse;
                }
                if (ProbeMtrStatus == MotorStatus.MotorError)
                {
                    return XFEMoveResultType.XProbesJammed;
                }
                //  get door and cover status
                if ((TrayMtrStatus == MotorStatus.XHome) || (TrayMtrStatus == MotorStatus.XInTransit))
                {
                    if (ControllerMonitoring.CoverStatus)
                    {
                        return XFEMoveResultType.XTrayJammed;
                    }
                }
                if (TrayMtrStatus == MotorStatus.XCartridgeDetected)
                {
                    return XFEMoveResultType.MoveAborted;
                }
                if ((ProbeMtrStatus == MotorStatus.XHome) || (ProbeMtrStatus == MotorStatus.XInTransit))
                {
                    if (ControllerMonitoring.DoorStatus || ControllerMonitoring.CoverStatus)
                    {
                        return XFEMoveResultType.XProbesJammed;
                    }
                }
                //  pass the motor error to the calling function
                return XFEMoveResultType.XMotorErrorTryAgain;
            }
            // This point is reached only when the try finished without an early return.
            if (ShowAction == true)
            {
                EndAction(true, -1);
            }
            return XFEMoveResultType.Success;
        }

        #endregion XFeControllerBase (Move Probes)

        #region XFeControllerBase (Plate Loading Operations)

        /// <summary>
        /// Brings the tray to the load-plate position and waits for the user to place the plate.
        /// The move and wait repeat until the tray reports LoadPlate. Every failure, including an
        /// abort request, is turned into XUnknown by the catch.
        /// </summary>
        public XFELoadPlateResultType PreLoadPlateOperation(string message, ClientAttentionRequest request = ClientAttentionRequest.LoadPlate)
        {
            TraceHelper.WriteInfo("ControllerBase.PreLoadPlateOperation; Preload Plate was called");

            //  if no communication return invalid
            if (ControllerCommunication.Connected == false)
            {
                // EndAction is called here even though StartAction has not yet run in this method.
                EndAction(false, 53);
                return XFELoadPlateResultType.XInvalidDevice;
            }
            try
            {
                StartAction("LoadPlate");
                ActionCanBeRetried = false;

                // Both flags are cleared at the start, so callers do not see the values left by an
                // earlier barcode read.
                AskForBarcode = false;
                //  move tray to load plate

                do
                {
                    // The move and wait are repeated while the tray's reported position is not
                    // LoadPlate after the user step, for example if the tray was moved during the
                    // wait.
                    ControllerMotor.XMotorPosition = MotorPosition.LoadPlate;
                    if (EndCurrentAction == true)
                    {
                        throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Load Plate failure",
                                Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.LoadPlateFailure);
                    }

                    // An empty message selects the built-in plate placement prompt with the
                    // LoadPlate request. Otherwise the caller's message and request are used.
                    if (message.Length == 0)
                    {   
                        WaitForUserAction(" Please place the the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.", true, ClientAttentionRequest.LoadPlate, " ", true);
                    }
                    else
                    {
                        WaitForUserAction(message, true, request, " ", true);
                    }

                    // An abort during the wait throws XFEApplicationException, which the catch
                    // below turns into XUnknown.
                    if (EndCurrentAction == true)
                    {
                        throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Load Plate failure",
                                Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.LoadPlateFailure);
                    }
                } while (ControllerMotor.XMotorPosition != MotorPosition.LoadPlate);
            }
            catch (Exception e)
            {
                ControllerCommunication.PublishError("ControllerBase.PreLoadPlateOperation; Exception Caught. Ending Assay  {0} {1}", e.Message, e.InnerException);
                // When DoorStatus is set, ForceStop on the motor is cleared before the action
                // ends.
                if (ControllerMonitoring.DoorStatus)
                {
                    ControllerMotor.ForceStop = false;
                }
                EndAction(false, 53);
                return XFELoadPlateResultType.XUnknown;
            }

            return XFELoadPlateResultType.Success;
        }

        //*************************************************************

        public virtual void ExecuteLoadPlate(object data)
        {
            try
            {
                // Runs the full plate load from a LoadPlateInfo argument: the pre-load prompt, a
                // tray content check, a move home and then to the cartridge position, and a probe
                // move to the cartridge when one is detected. The result of PreLoadPlateOperation
                // is kept in LastLoadPlateResult.
                LoadPlateInfo info = (LoadPlateInfo)data;
                // When the pre-load fails, PreLoadPlateOperation has already ended the action, so
                // nothing more is done here.
                LastLoadPlateResult = PreLoadPlateOperation(info.Message, info.Request);
                if (LastLoadPlateResult == XFELoadPlateResultType.Success)
                {
                    // Passing true asks CheckTrayContent for the load-time form of the check. A
                    // failure is shown to the user before the action ends.
                    XFEMoveResultType result = CheckTrayContent(true);
                    if (result != XFEMoveResultType.Success)
                    {
                        RequestDisplayError("Load Plate Failure", XFEMoveResult.XFEMoveResultDescription(result), ClientAttentionRequest.LoadPlateFailure);
                        EndAction(false, 27);
                        return;
                    }

                    // The tray goes home before the cartridge position. Each move is followed by
                    // an abort check that ends the action as failed.
                    ControllerMotor.XMotorPosition = MotorPosition.Home;
                    if (EndCurrentAction == true)
                    {
                        EndAction(false, 27);
                        return;
                    }

                    ControllerMotor.XMotorPosition = MotorPosition.Cartridge;
                    if (EndCurrentAction == true)
                    {
                        EndAction(false, 27);
                        return;
                    }

                    //  if cartridge is detected on the motor, lower the motor a little to dent the 
                    //  foil at the cartridge, keeping the foil at approximately constant height
                    //  per type of cartridge is important to ensure EO adhereance
                    if (CartridgeDetected)
                    {
                        ControllerMotor.ZMotorPosition = MotorPosition.Cartridge;
                        if (EndCurrentAction == true)
                        {
                            EndAction(false, 27);
                            return;
                        }
                    }
                    
                    //  normal completion
                    EndAction(true, -1);
                }
            }
            catch (Exception e)
            {
                ControllerCommunication.PublishError("ControllerBase.ExecuteLoadPlate; Exception Caught. Ending Assay  {0} {1}", e.Message, e.InnerException);
                EndAction(false, 5);
            }
        }

        /// <summary>
        /// Synchronous plate load. It can read and check the plate barcode and reject a tray that
        /// already holds a cartridge. It then moves the tray through the barcode, home and
        /// cartridge positions, and lowers the probes onto a detected cartridge. PlateLoaded
        /// becomes true only once the tray has reached the cartridge position.
        /// </summary>
        public virtual XFELoadPlateResultType LoadPlate(bool ReadBarcode=true)
        {
            TraceHelper.WriteInfo("ControllerBase.LoadPlate; Load Plate was called");

            // These flags are reset before the connection check, so even an XInvalidDevice return
            // leaves them cleared.
            ActionCanBeRetried = false;
            AskForBarcode = false;
            PlateLoaded = false;
            //  if no communication return invalid
            if (ControllerCommunication.Connected == false)
            {
                return XFELoadPlateResultType.XInvalidDevice;
            }
            
            try
            {
                StartAction("LoadPlate");
                
                ActionEngine aePL = new ActionEngine("LoadPlate", ControllerMonitoring, ControllerLCD);
                aePL.StartActionProgressMode("Load Plate", -1);

                // The ReadBarcode argument is passed on to ReadPlateBarcode, and it also decides
                // whether the cartridge-on-tray check below runs.
                if (ReadBarcode)
                {
                    XFELoadPlateResultType RS = ReadPlateBarcode(ReadBarcode);
                    if (RS != XFELoadPlateResultType.Success)
                    {
                        // A failed plate read is returned as is. ReadPlateBarcode has already
                        // called EndAction for it.
                        return RS;
                    }

                    // A cartridge barcode read here is used only to detect a cartridge already on
                    // the tray. It is not validated or recorded.
                    string barcode = this.ControllerBarcode.ReadCartridgeBarcode(true, true);
                    TraceHelper.WriteInfo(" BARCODE IS : " + barcode);
                    // In simulation the barcode is emptied, so the cartridge-on-tray check below
                    // cannot trigger.
                    if (this.ControllerBarcode.SimulationMode)
                    {
                        barcode = "";
                        TraceHelper.WriteInfo(" BARCODE IS IN SIMULATION ");
                    }

                    TraceHelper.WriteInfo("length: " + barcode.Length.ToString() + " detected = " + CartridgeDetected.ToString());

                    // Both a non-empty barcode and CartridgeDetected are needed. For example, a
                    // detected cartridge with no decoded barcode lets the load continue.
                    if ((barcode.Length > 0) && (CartridgeDetected))
                    {
                        CartridgeOnTray = true;
                        ControllerCommunication.PublishError("ControllerBase.LoadPlate;Cartridge already loaded.");
                        EndAction(false, 83);
                        return XFELoadPlateResultType.XCartridgeOnTray;
                    }
                }

                //  move tray to barcode position
                ControllerMotor.XMotorPosition = MotorPosition.Barcode;
                // Even when ReadBarcode is false, the tray still passes through the barcode
                // position before going home and then to the cartridge position.
                if (MonitorInstrument(false))
                {
                    ControllerCommunication.PublishError("ControllerBase.LoadPlate; MonitorInstrument returned TRUE.");
                    EndAction(false, 53);
                    return XFELoadPlateResultType.XUnknown;
                }
                
                //  move tray home
                ControllerMotor.XMotorPosition = MotorPosition.Home;
                if (MonitorInstrument(false))
                {
                    ControllerCommunication.PublishError("ControllerBase.LoadPlate; MonitorInstrument returned TRUE.");
                    EndAction(false, 53);
                    return XFELoadPlateResultType.XUnknown;
                }
                
                //  move tray to cartridge position
                ControllerMotor.XMotorPosition = MotorPosition.Cartridge;
                if (MonitorInstrument(false))
                {
                    ControllerCommunication.PublishError("ControllerBase.LoadPlate; MonitorInstrument returned TRUE.");
                    EndAction(false, 57);
                    return XFELoadPlateResultType.XMoveToCartridgeMoveError;
                }
                // PlateLoaded is set once the tray is at the cartridge position. It stays true
                // even if the probe move that follows fails.
                PlateLoaded = true;

                //  if cartridge is detected on the motor, lower the motor a little to dent the 
                //  foil at the cartridge, keeping the foil at approximately constant height
                //  per type of cartridge is important to ensure EO adhereance
                if (CartridgeDetected)
                {
                    ControllerMotor.ZMotorPosition = MotorPosition.Cartridge;
                    if (MonitorInstrument(false))
                    {
                        ControllerCommunication.PublishError("ControllerBase.LoadPlate; MonitorInstrument returned TRUE.");
                        EndAction(false, 57);
                        return XFELoadPlateResultType.XMoveToCartridgeMoveError;
                    }
                }
            }
            catch (Exception e)
            {
                ControllerCommunication.PublishError("ControllerBase.LoadPlate; Exception Caught. Ending Assay  {0} {1}",e.Message, e.InnerException);
                EndAction(false, 58);
                // Only an XFEApplicationException of type MotionError maps to XMoveError. Every
                // other exception returns XInvalidDevice.
                Xfe.Instrument.Controller.Exceptions.XFEApplicationException applicationException = e as Xfe.Instrument.Controller.Exceptions.XFEApplicationException;
                if ((applicationException != null) && (applicationException.XFEApplicationExceptionType == Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MotionError))
                {
                    return XFELoadPlateResultType.XMoveError;
                }
                return XFELoadPlateResultType.XInvalidDevice;
            }

            EndAction(true, -1);
            return XFELoadPlateResultType.Success;
        }

        /// <summary>
        /// Takes the tray to the load-plate position, asks the user to remove the plate, repeats
        /// until the tray reports LoadPlate, then homes the tray.
        /// </summary>
        public virtual void ExecuteEjectPlate(object Data)
        {
            try
            {
                // The abort flag and motor ForceStop are cleared first, so a stop left over from
                // an earlier operation does not end the eject at once.
                EndCurrentAction = false;
                ControllerMotor.ForceStop = false;

                LoadPlateInfo info = (LoadPlateInfo) Data;

                StartAction("EjectPlate");

                do
                {
                    // Only an abort request after the move ends the eject here. Unlike
                    // PreLoadPlateOperation, no abort check follows the user wait.
                    ControllerMotor.XMotorPosition = MotorPosition.LoadPlate;
                    if (EndCurrentAction == true)
                    {
                        EndAction(false, 101);
                        return;
                    }

                    // An empty message selects the default removal prompt with the RemovePlate
                    // request. Otherwise the caller's message and request are used.
                    if (info.Message.Length == 0)
                    {   
                        WaitForUserAction("Please Remove the used plate from the tray.", false, ClientAttentionRequest.RemovePlate, " ", true);
                    }
                    else
                    {
                        WaitForUserAction(info.Message, false, info.Request, " ", true);
                    }
                } while (ControllerMotor.XMotorPosition != MotorPosition.LoadPlate);

                // Both flags are cleared again before the home move, so a stop raised during the
                // user step does not make the abort check below fire.
                ControllerMotor.ForceStop = false;
                EndCurrentAction = false;

                ControllerMotor.XMotorPosition = MotorPosition.Home;
                if (EndCurrentAction == true)
                {
                    EndAction(false, 102);
                    return;
                }

                EndAction(true, -1);
            }
            catch (Exception e)
            {
                ControllerCommunication.PublishError("ControllerBase Exception Caught in EjectPl. Ending Assay  {0} {1}", e.Message, e.InnerException);
                EndAction(false, 5);
            }
        }
        #endregion XFeControllerBase (Plate Loading Operations)

        #region XFeControllerBase (Firmware Loading Operations)

        /// <summary>
        /// Loads firmware onto a board from a LoadFirmwareInfo argument, without showing an action.
        /// </summary>
        public virtual void ExecuteLoadFirmwareOnBoard(object Info)
        {
            try
            {
                // EndCurrentAction is cleared before the load starts.
                EndCurrentAction = false;

                LoadFirmwareInfo info = (LoadFirmwareInfo) Info;
                
                // ReloadEEPROMDefaults runs only when LoadFirmwareOnBoard returns false, the file
                // name contains ".s19" (a case-sensitive match) and the board is
                // InjectorMotherBoard. Because && stops early, the name and board are tested only
                // after the load returns false.
                if ((LoadFirmwareOnBoard(info.Board, info.FileName, false, true) == false) && (info.FileName.Contains(".s19")) && (info.Board == BoardAddress.InjectorMotherBoard))
                {
                    ReloadEEPROMDefaults();
                }
            }
            catch (Exception e)
            {
                ControllerCommunication.PublishError("ControllerBase Exception Caught in ExecuteLoadFirmware  {0} {1}", e.Message, e.InnerException);
                EndAction(false, 5);
            }
        }
        #endregion XFeControllerBase (Firmware Loading Operations)

        #region XFeControllerBase (Plate BaseInstruction Operations)
        // *******************************************************
        // ** run protocol  **
        // *******************************************************

        public virtual void PerformLoadPlate(object data)
        {
            // Protocol-step plate load. When called from a protocol, it shows progress, reports
            // the pre-load step with its elapsed time and moves the probes to the dispenser load
            // position. It then runs NewPreLoadPlateOperation until it succeeds or can no longer
            // be retried.
            TraceHelper.WriteInfo("ControllerBase.PerformLoadPlate; PerformLoadPlate was called");

            // 1.  get the LoadPlateInfo that we sent to this function
            LoadPlateInfo info = (LoadPlateInfo)data;
            bool protocolLoad = info.CalledFromProtocol;
            // create the ActionEngine and send it to StartActionProgressMode
            ActionEngine aePL = new ActionEngine("LoadPlate", ControllerMonitoring, ControllerLCD);
            // The progress display, step report and dispenser move happen only for protocol calls.
            // A direct call goes straight to the retry loop.
            if (protocolLoad)
            {
                aePL.StartActionProgressMode("Load Plate", -1);

                //  report the elapsed protocol time for the load plate step
                DateTime dTime = System.DateTime.Now;
                // The elapsed time is measured from _protocolStartTime. For example, a protocol
                // that started 330 seconds ago reports 00:05:30 for this step.
                TimeSpan RunningTimeSpan = dTime - _protocolStartTime;
                CControllerProtocolItemStatus subInstructionDataLoad = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.PreLoad, RunningTimeSpan, dTime, 0, "Load Plate", 0);
                doControllerNextProtocolItem(subInstructionDataLoad, true);

                MoveInfo mDispenserInfo = new MoveInfo(MotorAxis.Z, MotorPosition.DispenserLoadOutP, false, false, false);
                // PerformeMove is called with false as its second argument. Any result other than
                // Success marks the pre-load step completed as aborted and throws.
                if (PerformeMove(mDispenserInfo, false) != XFEMoveResultType.Success)
                {
                    ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                    // The step is closed before the throw. There is no try in this method, so the
                    // exception goes on to the caller.
                    doControllerProtocolItemCompleted(ProtocolSubInstruction.PreLoad, "Load was aborted", -1);
                    throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Load Plate Failure", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.LoadPlateFailure);
                }
            }

            do
            {
                // Each attempt overwrites LastLoadPlateResult. The loop stops on Success, or as
                // soon as the attempt leaves ActionCanBeRetried false or EndCurrentAction true.
                LastLoadPlateResult = NewPreLoadPlateOperation(info);
            } while ((LastLoadPlateResult != XFELoadPlateResultType.Success) && (ActionCanBeRetried == true) && (EndCurrentAction == false));
        }
        #endregion XFeControllerBase (Plate BaseInstruction Operations)
    }
}
