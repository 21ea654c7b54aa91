/*
 * Runs the cartridge unload and the homing sequences for the instrument controller. Each method
 * opens a protocol item through doControllerNextProtocolItem, stamped with the time elapsed since
 * _protocolStartTime. Each method closes that item through doControllerProtocolItemCompleted,
 * including on the failure paths just before it throws XFEApplicationException. Unloading moves
 * the tray, prompts the user, checks by barcode that the cartridge is gone and calls
 * StripCartridge. Failures are mapped to attention requests, and the tray can be sent home at the
 * end. The methods share the flags _cartridgeWasLoaded, _cartridgeOnTray, _plateWasLoaded and
 * _abortAvailable, the _controllerMotor object and the EndCurrentAction request.
 */
using System;
using System.ComponentModel.Composition;

using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using System.Windows.Forms;
using Microsoft.Practices.Prism.PubSubEvents;
using XFE.Client.Domain;


namespace ControllerBase
{
    /// <summary>
    /// Base Controller Implementation
    /// </summary>
    public abstract partial class XFeControllerBase
    {
        /// <summary>
        ///   Run the unload Cartridge with the options given
        /// </summary>
        /// <param name="AskForUtilityPlate">Needs a utiliti plate to run the command, user will be asked to place one on the tray</param>
        /// <param name="AskIfReady">User need to be ask if he is ready to unload</param>
        /// <param name="GoInAfterEject">Go in tray After eject</param>
        public virtual void RunUnloadCartridge(bool AskForUtilityPlate = false, bool AskIfReady = true, bool GoInAfterEject = true)
        {
            TraceHelper.WriteInfo("ControllerBase.RunUnloadCartridge; RunUnloadCartridge was called");
            // Abort is disabled for the whole unload, and only the normal end of the method sets
            // it back to true.
            _abortAvailable = false;
            DateTime dtStartTime = DateTime.Now;
            // The item time is measured from the protocol start, so a protocol that began 150
            // seconds earlier gives tsTotalTime = 00:02:30.
            TimeSpan tsTotalTime = dtStartTime - _protocolStartTime;
            CControllerProtocolItemStatus status = new CControllerProtocolItemStatus(
                    (int)ProtocolSubInstruction.UnloadCartridge, tsTotalTime, dtStartTime, 0, "Unload Cartridge", 0);
            doControllerNextProtocolItem(status, true);

            MotorStatus LastMotorStatus;
            MoveInfo newPos;
            if (AskForUtilityPlate)
            {
                // Moves the tray out and asks for the plate, repeating while X reports HomeStopped
                // or Stopped without reaching MaintenanceOut. Any other X status ends the loop
                // without a break.
                do
                {
                    newPos = new MoveInfo(MotorAxis.X, MotorPosition.MaintenanceOut, false, false, true);
                    ExecuteMoveTray(newPos);
                    WaitForUserAction("Please put Utility plate on the tray.", false,
                                        ClientAttentionRequest.TRAY_OUT_POS, "", true);

                    // Reaching MaintenanceOut is taken as success, so the motor status read below
                    // is skipped.
                    if (_controllerMotor.XMotorPosition == MotorPosition.MaintenanceOut)
                    {
                        break;
                    }
                    LastMotorStatus = _controllerMotor.GetMotorStatus(MotorAxis.X);
                } while (LastMotorStatus == MotorStatus.HomeStopped || LastMotorStatus == MotorStatus.Stopped);
            }

            // The cartridge steps run only if a cartridge was loaded earlier in the protocol.
            if (_cartridgeWasLoaded)
            {
                // The "ready" prompt is shown only when AskIfReady is set and no cartridge is
                // flagged as on the tray; otherwise the removal loop below handles the user
                // interaction.
                if (AskIfReady && !_cartridgeOnTray)
                {
                    // Assigns the expected X and Z positions through the motor object before the
                    // prompt; the tray is not moved with ExecuteMoveTray here.
                    _controllerMotor.XMotorPosition = MotorPosition.BarcodeReading;
                    _controllerMotor.ZMotorPosition = MotorPosition.Unload;
                    WaitForUserAction("Ready to unload cartridge. Press OK when ready.", false,
                                ClientAttentionRequest.CARTRIDGE_UNLOAD, "", true);
                    // If an end was requested while the prompt was open, the item is closed as
                    // aborted before throwing, so callers see a completed item.
                    if (EndCurrentAction)
                    {
                        ControllerCommunication.PublishError("ControllerBase.RunUnloadCartridge; End operation was asked");
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.UnloadCartridge, "Command Aborted", -1);
                        throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Unload Cartridge Failure", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.LoadPlateFailure);
                    }
                }

                // Repeats the removal prompt until the cartridge barcode read returns an empty
                // string, meaning nothing is read, or SimulationMode is on. In simulation mode,
                // one pass always clears the flag.
                while (_cartridgeOnTray)
                {
                    _controllerMotor.XMotorPosition = MotorPosition.MaintenanceOut;
                    WaitForUserAction("Please Remove the cartridge and leave de plate in the tray.", false,
                        ClientAttentionRequest.REMOVE_CARTRIDGE_AND_PUT_BACK_PLATE, "", true);

                    _controllerMotor.XMotorPosition = MotorPosition.BarcodeReadingCartridge;
                    ControllerBarcode.ReadCartridgeBarcode(false, false);
                    if (ControllerBarcode.ReadCartridgeBarcode(false, false).Length == 0 ||
                        SimulationMode)
                    {
                        _cartridgeOnTray = false;
                    }
                }

                // Runs after the removal loop, so the cartridge is already reported gone when it
                // is stripped.
                XFEStripCartridgeResultType result = StripCartridge(true, true);
                if (result != XFEStripCartridgeResultType.Success)
                {
                    // None means no message is shown; any result not handled in the switch keeps
                    // it.
                    ClientAttentionRequest request = ClientAttentionRequest.None;
                    string description = XFEStripCartridgeResult.XFEStripCartridgeResultDescription(result);

                    // Each known failure picks its own attention request. For example,
                    // CartridgeExpired shows CARTRIDGE_EXPIRED with the description text from
                    // XFEStripCartridgeResultDescription.
                    switch (result)
                    {
                        case XFEStripCartridgeResultType.CartridgeReadError:
                            request = ClientAttentionRequest.VERIFY_CARTRIDGE_N_BARCODE_N_REPEAT;
                            break;
                        case XFEStripCartridgeResultType.CartridgeSerialNotFound:
                            request = ClientAttentionRequest.CARTRIDGE_SERIAL_NOTFOUND;
                            break;
                        case XFEStripCartridgeResultType.CartridgeFinishedCause:
                            request = ClientAttentionRequest.ERROR_EJECT_CARTRIDGE;
                            break;
                        case XFEStripCartridgeResultType.CartridgeExpired:
                            request = ClientAttentionRequest.CARTRIDGE_EXPIRED;
                            break;
                        case XFEStripCartridgeResultType.CartridgeIDNotMatchItem:
                            request = ClientAttentionRequest.CARTRIDGE_ID_NOTMATCH_WITH_ITEM;
                            break;
                        case XFEStripCartridgeResultType.CartridgeIDNotMatchSerial:
                            request = ClientAttentionRequest.CARTRIDGE_ID_NOTMATCH_SERIAL;
                            break;
                    }
                    // A failed strip only shows an error and does not throw, so the unload goes on
                    // to the tray steps below.
                    if (request != ClientAttentionRequest.None)
                    {
                        RequestDisplayError("Unload Cartridge Failure", description, request);
                    }
                }
            }

            // This block runs only if _cartridgeOnTray is still set at this point, for example
            // when no cartridge was loaded and the removal loop above was skipped.
            if (_cartridgeOnTray)
            {
                try
                {
                    do
                    {
                        newPos = new MoveInfo(MotorAxis.X, MotorPosition.MaintenanceOut, false, false, true);
                        ExecuteMoveTray(newPos);
                        // The prompt text depends on whether a used sample plate or a utility
                        // plate is expected on the tray.
                        if (_plateWasLoaded)
                        {
                            WaitForUserAction("Please Remove the used plate and cartridge from the tray.", false,
                                ClientAttentionRequest.REMOVE_CARTRIDGE_AND_PLATE, "", true);
                        }
                        else
                        {
                            WaitForUserAction("Please Remove the utility plate and cartridge from the tray.", false,
                                ClientAttentionRequest.REMOVE_CARTRIDGE_PLATE, "", true);
                        }
                        // As in the utility plate loop, reaching MaintenanceOut ends the loop. A
                        // status other than HomeStopped or Stopped also ends it.
                        if (_controllerMotor.XMotorPosition == MotorPosition.MaintenanceOut)
                        {
                            break;
                        }
                        LastMotorStatus = _controllerMotor.GetMotorStatus(MotorAxis.X);
                    } while (LastMotorStatus == MotorStatus.HomeStopped || LastMotorStatus == MotorStatus.Stopped);
                }
                catch (Exception)
                {
                    // Any exception from the move or the prompt closes the item as failed, and
                    // throw; rethrows it unchanged to the caller.
                    doControllerProtocolItemCompleted(ProtocolSubInstruction.UnloadCartridge, "Unload Cartridge Failure", -1);
                    throw;
                }
            }

            // With GoInAfterEject false, the tray stays wherever the steps above left it.
            if (GoInAfterEject)
            {
                newPos = new MoveInfo(MotorAxis.X, MotorPosition.Home, false, false, true);
                ExecuteMoveTray(newPos);
            }
            // The item is completed with an empty message on the normal path, including after a
            // failed strip that only displayed an error.
            doControllerProtocolItemCompleted(ProtocolSubInstruction.UnloadCartridge, "", -1);
            _abortAvailable = true;
        }

       

        /// <summary>
        /// Runs the home command.
        /// </summary>
        /// 
        public virtual void RunHomeCommand()
        {
            // Homing reports progress through the same protocol item mechanism as the unload,
            // using the Home sub-instruction.
            TraceHelper.WriteInfo("ControllerBase.RunHomeCommand; RunHomeCommand was called");

            DateTime dtStartTime = DateTime.Now;
            TimeSpan tsTotalTime = dtStartTime - _protocolStartTime;
            CControllerProtocolItemStatus status = new CControllerProtocolItemStatus(
                    (int)ProtocolSubInstruction.Home, tsTotalTime, dtStartTime, 0, "Home", 0);

            doControllerNextProtocolItem(status, true);

            TraceHelper.WriteInfo("call15");
            // Assigns the Home position for X through the motor object. The status checks below
            // then verify the result.
            _controllerMotor.XMotorPosition = MotorPosition.Home;

            // The end request is checked after X is assigned, so the assignment has already
            // happened when the abort is raised.
            if (EndCurrentAction)
            {
                ControllerCommunication.PublishError("ControllerBase.RunHomeCommand; EndOperation was asked.");
                doControllerProtocolItemCompleted(ProtocolSubInstruction.Home, "Home Failure", -1);
                throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Home Failure", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MotionError);
            }

            // Z is checked before X. Any status other than Stopped, including HomeStopped, fails
            // the command with a MotorStatus exception.
            MotorStatus LastMotorStatus = _controllerMotor.GetMotorStatus(MotorAxis.Z);
            if (LastMotorStatus != MotorStatus.Stopped)
            {
                ControllerCommunication.PublishError("ControllerBase.RunHomeCommand; Z Home Faile {0}.", LastMotorStatus.ToString());
                doControllerProtocolItemCompleted(ProtocolSubInstruction.Home, "Z Start MOTOR STATUS " + LastMotorStatus.ToString(), -1);
                throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Home Error", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MotorStatus);
            }

            // X is checked only after Z has passed. Its status text goes into the completion
            // message, for example "X Start MOTOR STATUS HomeStopped".
            LastMotorStatus = _controllerMotor.GetMotorStatus(MotorAxis.X);
            if (LastMotorStatus != MotorStatus.Stopped)
            {
                doControllerProtocolItemCompleted(ProtocolSubInstruction.Home, "X Start MOTOR STATUS " + LastMotorStatus.ToString(), -1);
                ControllerCommunication.PublishError("ControllerBase.RunHomeCommand; X Home Faile {0}.", LastMotorStatus.ToString());
                throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Home Error", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MotorStatus);
            }

            // Both axes reported Stopped, so the item is completed with an empty message.
            doControllerProtocolItemCompleted(ProtocolSubInstruction.Home, "", -1);
        }


    }
}
