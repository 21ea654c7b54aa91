using System;
using System.Windows.Forms;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using Xfe.Instrument.Controller.Exceptions;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller;

namespace ControllerBase
{
    public abstract partial class XFeControllerBase
    {
        #region Public Protocol methods
        /// <summary>
        /// Runs the load cartridge.
        /// </summary>
        public virtual void RunLoadCartridge(bool getCalibrationTargetFromBarcode = true,
            bool FromProtocol = true)
        {
            // The method returns normally only after LastLoadCartridgeResult is Success, or
            // ReadingBarcodeError in simulation mode. It ends every other way by throwing
            // XFEApplicationException. getCalibrationTargetFromBarcode is only forwarded to
            // LoadCartridge, and FromProtocol decides whether protocol status calls are made.
            TraceHelper.WriteInfo("ControllerBase.RunLoadCartridge; RunLoadCartridge was called");
            DateTime processStartTime = DateTime.Now;
            // protocolStartTime is the time elapsed since _protocolStartTime. For example, a
            // protocol started at 10:00:00 and this call at 10:02:30 give an offset of 2 minutes
            // 30 seconds. The status item receives both this offset and the absolute start.
            TimeSpan protocolStartTime = processStartTime - _protocolStartTime;
            if (FromProtocol)
            {
                // The status item is built with the CMD_LOAD_CARTRIDGE code, and every completion
                // call in this method passes that same code.
                CControllerProtocolItemStatus protocolItem =
                    new CControllerProtocolItemStatus((int)ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                        protocolStartTime,
                        processStartTime,
                        0, "Load Cartridge", 0);
                doControllerNextProtocolItem(protocolItem, true);
            }

            // The prompt blocks until the operator answers. A cancel is seen afterwards only
            // through EndCurrentAction, so the check has to follow the prompt immediately.
            WaitForUserAction("Are you ready to load the Cartridge and calibrant plate? Press OK when ready or Cancel to terminate the run.",
                true, ClientAttentionRequest.AttentionRequestMessageLog, "", true);
            if (EndCurrentAction) // cartridge load operation aborted via UI
            {
                ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                if (FromProtocol)
                {
                    doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                        "Command Was aborted", -1);
                }
                throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
            }

            // Placement repeats until the motor reports X at Loading after the operator confirms.
            // If the move did not reach Loading, or X has left it by the time the operator presses
            // OK, the axis is sent to Loading again and the operator is asked again.
            do
            {
                // move X axis to loading position
                _controllerMotor.XMotorPosition = MotorPosition.Loading;
                if (EndCurrentAction) // cartridge load operation aborted via UI
                {
                    ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                    if (FromProtocol)
                    {
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                            "Command Was aborted", -1);
                    }
                    throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                }

                // wait for user
                WaitForUserAction("Please place the the cartridge and a calibrant plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.",
                    true, ClientAttentionRequest.AttentionRequestMotorPosAlert, "", true);
                if (EndCurrentAction) // cartridge load operation aborted via UI
                {
                    ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                    if (FromProtocol)
                    {
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                            "Command Was aborted", -1);
                    }
                    throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                }
            } while (_controllerMotor.XMotorPosition != MotorPosition.Loading);

            // The flag is set once placement is confirmed and before any load attempt, so it stays
            // true even when a later attempt fails and throws.
            _cartridgeOnTray = true;

            // load the cartridge 
            AskForBarcode = false;
            // Both barcode members are cleared before the first attempt so that no value left from
            // an earlier call carries into this load.
            BarcodeFromUser = "";

            XFELoadCartridgeResultType res;
            // controllerReq is declared outside the loop so that the failure report after the loop
            // can show the last request the switch chose.
            ClientAttentionRequest controllerReq = ClientAttentionRequest.AttentionRequestNull;

            // Each pass makes one LoadCartridge attempt. The loop is left by break on success, by
            // break when ActionCanBeRetried is false, or by an exception on abort. A continue
            // re-evaluates the while condition, which still holds because res is not Success, so
            // the next attempt starts without re-placement.
            do
            {
                // LoadCartridge returns nothing. Its outcome is read from LastLoadCartridgeResult
                // right after the call.
                LoadCartridge(false, true, true, getCalibrationTargetFromBarcode);

                res = LastLoadCartridgeResult;

                // FOR TEST only in SIMULATION MODE
                if (res == XFELoadCartridgeResultType.ReadingBarcodeError && this.ControllerCommunication.SimulationMode)
                    res = XFELoadCartridgeResultType.Success;
                // END OF TEST

                // Warn if barcode for expired cartridge was obtained.The user can decide to continue or not.
                if (res == XFELoadCartridgeResultType.Success &&
                    ControllerBarcode.CurrentCartridgeBarcode.Length > 0 &&
                    ControllerBarcode.IsCartridgeExpired())
                {
                    // The expiration date appears in the prompt text and is also passed as the
                    // request's extra parameter. If the operator presses OK, the load continues as
                    // a success.
                    WaitForUserAction("Warning! This cartridge has expired. Expiration date = " + ControllerBarcode.GetExpirationDate().ToShortDateString() + ". Press OK to continue or Cancel to terminate run.",
                        true, ClientAttentionRequest.AttentionRequestCassetteError, ControllerBarcode.GetExpirationDate().ToShortDateString(), true);

                    if (EndCurrentAction) // cartridge operation aborted via UI
                    {
                        ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                        if (FromProtocol)
                        {
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                                "Command Was aborted", -1);
                        }
                        throw new XFEApplicationException("Load Cartridge Failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                    }
                    // An accepted expired cartridge is recorded in the audit log as a
                    // user-intervention warning before the success break below.
                    ControllerCommunication.AddEntryToAuditLog(XFE.Infrastructure.Diagnostics.AuditLogEntryType.UserIntervention_Warning, "Cartridge is expired. Expiration date = " + ControllerBarcode.GetExpirationDate().ToShortDateString());
                }

                // On success the loop ends with res equal to Success, so the failure block after
                // the loop is skipped and only the completion notice runs.
                if (res == XFELoadCartridgeResultType.Success)
                {
                    break;
                }

                // The request is reset before the switch so that a result with no matching case
                // leaves AttentionRequestNull, which skips the error display block below.
                controllerReq = ClientAttentionRequest.AttentionRequestNull;

                // Each failure result maps to one attention request. Some cases also set
                // ActionCanBeRetried to true; the other cases leave its current value unchanged,
                // so whether they retry depends on the value it already holds.
                switch (res)
                {
                    case XFELoadCartridgeResultType.StripAlreadyLoadedError:
                        controllerReq = ClientAttentionRequest.AttentionRequestStrip;
                        break;
                    case XFELoadCartridgeResultType.UsedCartridgeError:
                        controllerReq = ClientAttentionRequest.AttentionRequestUsedCassette;
                        break;
                    case XFELoadCartridgeResultType.MovementInterruptedError:
                        // Passing true makes the helper return AttentionRequestMotorZJam when the
                        // Z axis is locked, which is one of the two values that trigger the jam
                        // recovery below.
                        controllerReq = GetRequestForMovementError(true);
                        ActionCanBeRetried = true;
                        break;
                    case XFELoadCartridgeResultType.TooMuchStripsRejectedError:
                        controllerReq = ClientAttentionRequest.AttentionRequestTooMuchRejectedStrips;
                        break;
                    case XFELoadCartridgeResultType.BlankingCornerDetectionFailure:
                        controllerReq = ClientAttentionRequest.AttentionRequestCornerDetectionError;
                        break;
                    case XFELoadCartridgeResultType.BlankingIntensityFailure:
                        controllerReq = ClientAttentionRequest.AttentionRequestLightIntensityError;
                        break;
                    case XFELoadCartridgeResultType.BlankingFailure:
                        controllerReq = ClientAttentionRequest.AttentionRequestBlankingFailure_NewCompensation;
                        break;
                    case XFELoadCartridgeResultType.LoadCartridgeSystemError:
                        controllerReq = ClientAttentionRequest.AttentionRequestBlankingFailure;
                        ActionCanBeRetried = true;
                        break;

                    case XFELoadCartridgeResultType.ReadingBarcodeError:
                        controllerReq = ClientAttentionRequest.AttentionRequestReflection;
                        break;
                    case XFELoadCartridgeResultType.UnavailableTarget:
                        controllerReq = ClientAttentionRequest.AttentionRequestTargetUnavailable;
                        break;
                    case XFELoadCartridgeResultType.WrongTargetFormat:
                        controllerReq = ClientAttentionRequest.AttentionRequestTargetWrongFormat;
                        ActionCanBeRetried = true;
                        break;
                    case XFELoadCartridgeResultType.ExpiredTarget:
                        controllerReq = ClientAttentionRequest.AttentionRequestTargetExpired;
                        ActionCanBeRetried = true;
                        break;
                    case XFELoadCartridgeResultType.BarcodeReadTimeout:
                        controllerReq = ClientAttentionRequest.AttentionRequestCassetteTimeoutReader;
                        break;
                    case XFELoadCartridgeResultType.BlankLoadCassetteError:
                        controllerReq = ClientAttentionRequest.AttentionRequestBlankingFailure;
                        ActionCanBeRetried = true;
                        break;
                    case XFELoadCartridgeResultType.TC176FAbortCassetteLoad:
                        controllerReq = ClientAttentionRequest.AttentionRequestCanceledBySystemSettling;
                        ActionCanBeRetried = true;
                        break;
                }

                // For a result that cannot be retried, the loop ends with res not equal to
                // Success. For example, UsedCartridgeError with ActionCanBeRetried false leaves
                // AttentionRequestUsedCassette in controllerReq, and the block after the loop
                // shows it, completes the protocol item with the failure text and throws.
                if (!ActionCanBeRetried)
                    break;

                // AskForBarcode is cleared at this point, so the barcode check further down sees
                // it set only if something sets it again after this reset.
                AskForBarcode = false;
                if (!EndCurrentAction && controllerReq != ClientAttentionRequest.AttentionRequestNull)
                {
                    // Only AttentionRequestMotorZJam and AttentionRequestMotorXJam trigger this
                    // recovery; AttentionRequestMotorXJammed, which the helper returns for a
                    // locked X axis, does not. Example: with Z locked in this method the helper
                    // returns MotorZJam, so Z goes to Top, X goes to Loading, the error is shown,
                    // and LoadCartridge is tried again.
                    if (controllerReq == ClientAttentionRequest.AttentionRequestMotorZJam ||
                        controllerReq == ClientAttentionRequest.AttentionRequestMotorXJam)
                    {
                        // Moves Up Only the Z axis - optional to make that move to TOP position as interim
                        ControllerMotor.ZMotorPosition = MotorPosition.Top;
                        // Z is moved before X, and the X move to Loading runs only if no abort was
                        // requested after the Z move.
                        if (EndCurrentAction)
                        {
                            // Abort requested
                            ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                            if (FromProtocol)
                            {
                                doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                                    "Command Was aborted", -1);
                            }
                            throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                        }

                        // Ask the controller to move the X motor out of the cassette mouth
                        ControllerMotor.XMotorPosition = MotorPosition.Loading;
                        if (EndCurrentAction)
                        {
                            // Abort requested
                            ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                            if (FromProtocol)
                            {
                                doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                                    "Command Was aborted", -1);
                            }
                            throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                        }
                    }
                    // The message text comes from the result's description. For example, res =
                    // BarcodeReadTimeout is shown together with
                    // AttentionRequestCassetteTimeoutReader.
                    RequestDisplayError("Load Cartridge Failure", XFELoadCartridgeResult.XFELoadCartridgeResultDescription(res), controllerReq);
                    // An abort chosen while the error is displayed is caught here, before any
                    // retry.
                    if (EndCurrentAction)
                    {
                        // Abort requested
                        ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                        if (FromProtocol)
                        {
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                                "Command Was aborted", -1);
                        }
                        throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                    }
                    // For the two jam requests the next attempt starts at once, with no barcode
                    // prompt and no re-placement step.
                    if (controllerReq == ClientAttentionRequest.AttentionRequestMotorXJam ||
                        controllerReq == ClientAttentionRequest.AttentionRequestMotorZJam)
                    {
                        continue; // Try again No Questions Asked !!!!
                    }
                }

                // This check also covers passes where the display block was skipped, because the
                // request was AttentionRequestNull or an abort was already pending.
                if (EndCurrentAction)
                {
                    // Abort requested
                    ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                    if (FromProtocol)
                    {
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                            "Command Was aborted", -1);
                    }
                    throw new XFEApplicationException("Load Cartridge Failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                }
                // After the operator answers the barcode prompt, continue reruns LoadCartridge
                // without asking for the cartridge to be placed again.
                if (AskForBarcode)
                {
                    WaitForUserAction("Asking For cartridge barcode",
                        true, ClientAttentionRequest.AttentionRequestMessageBox, "Please input a cartridge barcode", true);
                    if (EndCurrentAction)
                    {
                        // Abort requested
                        ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                        if (FromProtocol)
                        {
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                                "Command Was aborted", -1);
                        }

                        throw new XFEApplicationException("Load Cartridge Failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                    }
                    continue;
                }

                // Retryable failures that are neither jams nor barcode requests end up here. A
                // cartridge that was already loaded is stripped first, and the placement prompt
                // then repeats until X reports Loading. After that, the outer loop makes another
                // LoadCartridge attempt.
                do
                {
                    // if cartridge was already inserted, eject the cartridge
                    if (CartridgeWasLoaded)
                        StripCartridge();

                    // move X axis to loading position
                    _controllerMotor.XMotorPosition = MotorPosition.Loading;
                    if (EndCurrentAction)
                    {
                        // Abort requested
                        ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                        throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                    }
                    // wait for user
                    WaitForUserAction("Please place the the cartridge and a calibrant plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.",
                        true, ClientAttentionRequest.AttentionRequestMotorPosAlert, "error", true);
                    if (EndCurrentAction)
                    {
                        // Abort requested
                        ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                        if (FromProtocol)
                        {
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                                "Command Was aborted", -1);
                        }
                        // An abort at this placement prompt is thrown with the LoadPlateFailure
                        // type rather than LoadCartridgeFailure.
                        throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
                    }
                } while (_controllerMotor.XMotorPosition != MotorPosition.Loading);
            } while (res != XFELoadCartridgeResultType.Success);

            // This block is reached only through the non-retryable break, because the success
            // break always leaves res equal to Success.
            if (res != XFELoadCartridgeResultType.Success)
            {
                RequestDisplayError("Load Cartridge Failure",
                                    XFELoadCartridgeResult.XFELoadCartridgeResultDescription(res), controllerReq);

                // errorString is the prefix followed directly by the result description, and it
                // becomes the completion text of the protocol item.
                string errorString = "Load Cartridge Failure" +
                                     XFELoadCartridgeResult.XFELoadCartridgeResultDescription(res);
                if (FromProtocol)
                {
                    doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE, errorString, -1);
                }

                ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; errorString");

                throw new XFEApplicationException("Load Cartridge Failure", XFEApplicationExceptionType.LoadCartridgeFailure);
            }

            // signal the protocol that the load cassitte was completed
            if (FromProtocol)
            {
                // On success the protocol item is closed with an empty message.
                doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE, "", -1);
            }
        }

        /// <summary>
        /// Runs the load cartridge and plate.
        /// </summary>
        public virtual
            void RunLoadCartridgeAndPlate(ref bool IncreaseUsage, bool getCalibrationTargetFromBarcode = true,
                bool FromProtocol = true)
        {
            // Compared with RunLoadCartridge, this variant has no opening readiness prompt and
            // asks for a cell plate. It reads the plate barcode before every load attempt and
            // skips the expiry warning. On success it announces the plate type and sets
            // IncreaseUsage to true. On any exception IncreaseUsage keeps its incoming value.
            TraceHelper.WriteInfo("ControllerBase.RunLoadCartridgeAndPlate; RunLoadCartridgeAndPlate was called");
            DateTime processStartTime = DateTime.Now;
            TimeSpan protocolStartTime = processStartTime - _protocolStartTime;

            if (FromProtocol)
            {
                CControllerProtocolItemStatus protocolItem =
                    new CControllerProtocolItemStatus((int)ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                        protocolStartTime,
                        processStartTime,
                        0, "Load Cartridge", 0);
                doControllerNextProtocolItem(protocolItem, true);
            }

            // Placement repeats until X reports Loading, using the cell-plate position alert as
            // the attention request.
            do
            {
                // move X axis to loading position
                _controllerMotor.XMotorPosition = MotorPosition.Loading;
                if (EndCurrentAction) // cartridge load operation aborted via UI
                {
                    ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                    if (FromProtocol)
                    {
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                            "Command Was aborted", -1);
                    }
                    throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                }

                // wait for user
                WaitForUserAction("Please place the the cartridge and a cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.",
                    true, ClientAttentionRequest.AttentionRequestCellPlatePosAlert, "", true);
                if (EndCurrentAction) // cartridge load operation aborted via UI
                {
                    ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                    if (FromProtocol)
                    {
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                            "Command Was aborted", -1);
                    }
                    throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                }
            } while (_controllerMotor.XMotorPosition != MotorPosition.Loading);

            _cartridgeOnTray = true;

            // read plate's barcode
            AskForBarcode = false;
            // Both barcode members are reset before the loop, as in RunLoadCartridge, so no value
            // left from an earlier call is carried in.
            BarcodeFromUser = "";

            XFELoadPlateResultType plateRes;
            XFELoadCartridgeResultType res;
            ClientAttentionRequest controllerReq = ClientAttentionRequest.AttentionRequestNull;

            // Each pass reads the plate barcode and then attempts the cartridge load. Retries
            // after jams, barcode prompts or re-placement therefore read the plate barcode again.
            do
            {
                // Only Success and WrongTargetFormat_OverridenByUser let the pass continue. Any
                // other plate result ends the action and throws on that pass, with no retry.
                plateRes = ReadPlateBarcode();
                if (plateRes != XFELoadPlateResultType.Success &&
                    plateRes != XFELoadPlateResultType.WrongTargetFormat_OverridenByUser)
                {
                    EndAction(false, 98);
                    // The failing plate result is stored before the throw, so the value is already
                    // in place when the exception propagates.
                    _lastPlateResult = plateRes;
                    throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                }

                // load the cartridge 
                LoadCartridge(false, true, true, getCalibrationTargetFromBarcode);

                // The load outcome is read from LastLoadCartridgeResult, as in RunLoadCartridge.
                res = LastLoadCartridgeResult;

                // FOR TEST only in SIMULATION MODE
                if (res == XFELoadCartridgeResultType.ReadingBarcodeError && this.ControllerCommunication.SimulationMode)
                    res = XFELoadCartridgeResultType.Success;
                // END OF TEST

                if (res == XFELoadCartridgeResultType.Success)
                {
                    break;
                }
                // The reset means that a result with no case skips the error display below.
                controllerReq = ClientAttentionRequest.AttentionRequestNull;

                // In this switch only MovementInterruptedError sets ActionCanBeRetried to true.
                // Every other failure keeps the value ActionCanBeRetried already holds, and that
                // value decides between a retry and the failure block after the loop.
                switch (res)
                {
                    case XFELoadCartridgeResultType.StripAlreadyLoadedError:
                        controllerReq = ClientAttentionRequest.AttentionRequestStrip;
                        break;
                    case XFELoadCartridgeResultType.UsedCartridgeError:
                        controllerReq = ClientAttentionRequest.AttentionRequestUsedCassette;
                        break;
                    case XFELoadCartridgeResultType.MovementInterruptedError:
                        // Passing false makes a locked Z axis map to AttentionRequestMotorXJam,
                        // which still triggers the jam recovery below.
                        controllerReq = GetRequestForMovementError(false);
                        ActionCanBeRetried = true;
                        break;
                    case XFELoadCartridgeResultType.TooMuchStripsRejectedError:
                        controllerReq = ClientAttentionRequest.AttentionRequestTooMuchRejectedStrips;
                        break;
                    case XFELoadCartridgeResultType.BlankingCornerDetectionFailure:
                        controllerReq = ClientAttentionRequest.AttentionRequestCornerDetectionError;
                        break;
                    case XFELoadCartridgeResultType.BlankingIntensityFailure:
                        controllerReq = ClientAttentionRequest.AttentionRequestLightIntensityError;
                        break;
                    case XFELoadCartridgeResultType.BlankingFailure:
                        controllerReq = ClientAttentionRequest.AttentionRequestBlankingFailure_NewCompensation;
                        break;
                    case XFELoadCartridgeResultType.LoadCartridgeSystemError:
                        controllerReq = ClientAttentionRequest.AttentionRequestBlankingFailure;
                        break;

                    case XFELoadCartridgeResultType.ReadingBarcodeError:
                        controllerReq = ClientAttentionRequest.AttentionRequestReflection;
                        break;
                    case XFELoadCartridgeResultType.UnavailableTarget:
                        controllerReq = ClientAttentionRequest.AttentionRequestTargetUnavailable;
                        break;
                    case XFELoadCartridgeResultType.WrongTargetFormat:
                        controllerReq = ClientAttentionRequest.AttentionRequestTargetWrongFormat;
                        break;
                    case XFELoadCartridgeResultType.ExpiredTarget:
                        controllerReq = ClientAttentionRequest.AttentionRequestTargetExpired;
                        break;
                    case XFELoadCartridgeResultType.BarcodeReadTimeout:
                        controllerReq = ClientAttentionRequest.AttentionRequestCassetteTimeoutReader;
                        break;
                    case XFELoadCartridgeResultType.BlankLoadCassetteError:
                        controllerReq = ClientAttentionRequest.AttentionRequestBlankingFailure;
                        break;
                    case XFELoadCartridgeResultType.TC176FAbortCassetteLoad:
                        controllerReq = ClientAttentionRequest.AttentionRequestCanceledBySystemSettling;
                        break;
                }

                // When retry is not allowed, the loop ends with res not equal to Success and the
                // block after the loop reports the failure.
                if (!ActionCanBeRetried)
                    break;

                AskForBarcode = false;
                if (!EndCurrentAction && controllerReq != ClientAttentionRequest.AttentionRequestNull)
                {
                    // The recovery is the same as in RunLoadCartridge: Z goes to Top, then X goes
                    // to Loading, with an abort check after each move.
                    if (controllerReq == ClientAttentionRequest.AttentionRequestMotorZJam ||
                        controllerReq == ClientAttentionRequest.AttentionRequestMotorXJam)
                    {
                        // Moves Up Only the Z axis - optional to make that move to TOP position as interim
                        ControllerMotor.ZMotorPosition = MotorPosition.Top;
                        if (EndCurrentAction)
                        {
                            // Abort requested
                            ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                            if (FromProtocol)
                            {
                                doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                                    "Command Was aborted", -1);
                            }
                            throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                        }

                        // Ask the controller to move the X motor out of the cassette mouth
                        ControllerMotor.XMotorPosition = MotorPosition.Loading;
                        if (EndCurrentAction)
                        {
                            // Abort requested
                            ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                            if (FromProtocol)
                            {
                                doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                                    "Command Was aborted", -1);
                            }
                            throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                        }
                    }
                    RequestDisplayError("Load Cartridge Failure", XFELoadCartridgeResult.XFELoadCartridgeResultDescription(res), controllerReq);
                    if (EndCurrentAction)
                    {
                        // Abort requested
                        ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                        if (FromProtocol)
                        {
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                                "Command Was aborted", -1);
                        }
                        throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                    }
                    // A jam request leads straight to another pass, which begins by reading the
                    // plate barcode again.
                    if (controllerReq == ClientAttentionRequest.AttentionRequestMotorXJam ||
                        controllerReq == ClientAttentionRequest.AttentionRequestMotorZJam)
                    {
                        continue; // Try again No Questions Asked !!!!
                    }
                }

                if (EndCurrentAction)
                {
                    // Abort requested
                    ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                    if (FromProtocol)
                    {
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                            "Command Was aborted", -1);
                    }
                    throw new XFEApplicationException("Load Cartridge Failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                }
                // After barcode entry, continue restarts the pass at the plate barcode read and
                // then the cartridge load, without re-placement.
                if (AskForBarcode)
                {
                    WaitForUserAction("Asking For cartridge barcode",
                        true, ClientAttentionRequest.AttentionRequestMessageBox, "Please input a cartridge barcode", true);
                    if (EndCurrentAction)
                    {
                        // Abort requested
                        ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                        if (FromProtocol)
                        {
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                                "Command Was aborted", -1);
                        }
                        throw new XFEApplicationException("Load Cartridge Failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                    }
                    continue;
                }

                // Re-placement here has no strip step. It uses the calibrant-plate prompt text
                // with the message-log request and repeats until X reports Loading.
                do
                {
                    // move X axis to loading position
                    _controllerMotor.XMotorPosition = MotorPosition.Loading;
                    if (EndCurrentAction)
                    {
                        // Abort requested
                        ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                        throw new XFEApplicationException("Load Cartridge failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                    }
                    // wait for user
                    WaitForUserAction("Please place the the cartridge and a calibrant plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.",
                        true, ClientAttentionRequest.AttentionRequestMessageLog, "error", true);
                    if (EndCurrentAction)
                    {
                        // Abort requested
                        ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                        if (FromProtocol)
                        {
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE,
                                "Command Was aborted", -1);
                        }
                        // An abort at this prompt is thrown with the LoadPlateFailure type.
                        throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
                    }
                } while (_controllerMotor.XMotorPosition != MotorPosition.Loading);
            } while (res != XFELoadCartridgeResultType.Success);

            // This block is reached only through the non-retryable break, because success always
            // leaves res equal to Success.
            if (res != XFELoadCartridgeResultType.Success)
            {
                RequestDisplayError("Load Cartridge Failure",
                    XFELoadCartridgeResult.XFELoadCartridgeResultDescription(res), controllerReq);

                // errorString is the prefix followed directly by the result description, and it is
                // used as the protocol completion text.
                string errorString = "Load Cartridge Failure" +
                                     XFELoadCartridgeResult.XFELoadCartridgeResultDescription(res);
                if (FromProtocol)
                {
                    doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE, errorString, -1);
                }

                ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; errorString");
                throw new XFEApplicationException("Load Cartridge Failure", XFEApplicationExceptionType.LoadCartridgeFailure);
            }

            // signal the protocol that the load cassitte was completed
            if (FromProtocol)
            {
                doControllerProtocolItemCompleted(ProtocolSubInstruction.CMD_LOAD_CARTRIDGE, "", -1);
            }

            // The plate type read from the barcode helper is announced after the protocol item is
            // closed. IncreaseUsage is set only after that call returns.
            doPlateLoaded(_controllerBarcode.GetPlateType());
            IncreaseUsage = true;
        } // end RunLoadCartrifeAndPlate

        /// <summary>
        /// Gets the request for movement error.
        /// </summary>
        public virtual ClientAttentionRequest GetRequestForMovementError(bool LoadingCartridge)
        {
            // The checks run in a fixed priority and the first match wins: a locked X axis, a
            // locked Z axis, Z at XCenter, X at XCenter, then the recognised LastMoveResult
            // values, then the fallback. For example, when X and Z are both locked,
            // AttentionRequestMotorXJammed is returned because X is checked first.
            ClientAttentionRequest ret;
            if (ControllerMotor.GetMotorStatus(MotorAxis.X) == MotorStatus.Locked)
            {
                ret = ClientAttentionRequest.AttentionRequestMotorXJammed;
            }
            else if (ControllerMotor.GetMotorStatus(MotorAxis.Z) == MotorStatus.Locked)
            {
                int position = ControllerMotor.ZMotorPositionValue;
                // The flag only chooses which jam request a locked Z axis produces. Both values
                // are treated as jams by the two load methods.
                if (LoadingCartridge)
                {
                    ret = ClientAttentionRequest.AttentionRequestMotorZJam;
                }
                else
                {
                    ret = ClientAttentionRequest.AttentionRequestMotorXJam;
                }
            }
            else if (ControllerMotor.GetMotorStatus(MotorAxis.Z) == MotorStatus.XCenter)
            {
                ret = ClientAttentionRequest.AttentionRequestMotorZCenter;
            }
            else if (ControllerMotor.GetMotorStatus(MotorAxis.X) == MotorStatus.XCenter)
            {
                ret = ClientAttentionRequest.AttentionRequestMotorXCenter;
            }
            else if (LastMoveResult == XFEMoveResultType.MoveYtoMidPositionError)
            {
                ret = ClientAttentionRequest.AttentionRequestLightIntensityError;
            }
            else if (LastMoveResult == XFEMoveResultType.MotorErrorHomePosition)
            {
                ret = ClientAttentionRequest.AttentionRequestTargetExpired;
            }
            else if (LastMoveResult == XFEMoveResultType.CartridgeBarcodeNotRead)
            {
                ret = ClientAttentionRequest.AttentionRequestCornerDetectionError;
            }
            else if (LastMoveResult == XFEMoveResultType.BlankingError)
            {
                ret = ClientAttentionRequest.AttentionRequestBlankingFailure_StripMotionEncoder;
            }
            else if (LastMoveResult == XFEMoveResultType.NoStripError)
            {
                ret = ClientAttentionRequest.AttentionRequestNoStripLoaded;
            }
            else if (LastMoveResult == XFEMoveResultType.StripIsNotBack)
            {
                ret = ClientAttentionRequest.AttentionRequestStripIfNotBackBack;
            }
            else if (LastMoveResult == XFEMoveResultType.WaitForSystemToSettleIsAborted)
            {
                ret = ClientAttentionRequest.AttentionRequestTargetUnavailable;
            }
            else
            {
                // Any other combination of motor status and last move result falls back to
                // AttentionRequestCommunicationError.
                ret = ClientAttentionRequest.AttentionRequestCommunicationError;
            }
            return ret;
        }

        /// <summary>
        /// Runs the device command.
        /// </summary>
        /// <param name="cmd">The command.</param>
        public virtual void RunDeviceCommand(CalculationCommand cmd)
        {
            // In this base version the method only writes a trace line and does not use cmd. An
            // exception raised in the try block is published together with its inner exception and
            // then passed to ExceptionHelper.HandleException instead of propagating from here.
            try
            {
                TraceHelper.WriteInfo("ControllerBase.RunDeviceCommand; RunDeviceCommand was called");
                // override this in the each sample controller
            }
            catch (Exception e)
            {
                ControllerCommunication.PublishError("ControllerBase.RunDeviceCommand; Exception Caught. Ending Assay  {0} {1}", e.Message, e.InnerException);
                ExceptionHelper.HandleException(e);
            }
            return;
        }
        #endregion
    }
}
