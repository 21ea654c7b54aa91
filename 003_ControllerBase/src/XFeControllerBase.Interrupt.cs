/*
 * Runs a pause-and-swap sequence inside a running controller action. It raises the Z motor and
 * asks the operator to remove the cell plate. It then lowers Z and moves X to Sense until a
 * utility plate has been placed. After that it moves X to Light, raises Z for the resume prompts,
 * lowers Z, brings X back to Sense for the returned plate, and runs a load-and-verify loop on it.
 * Each load loop calls LoadPlate, compares lot, serial and orientation with the barcode captured
 * before the swap, maps failures to an operator prompt, and checks cartridge–plate pairing through
 * CartridgeBarcodeService. Exits caused by monitor faults, failed moves, rejected plates or
 * cancellation publish an error and call EndAction(false, 280) before returning false.
 */
namespace ControllerBase
{
    using System;

    using XFE.Client.Domain;
    using XFE.Infrastructure.Instrument.Controller;
    using XFE.Infrastructure.Interfaces;
    using XFE.Infrastructure.Diagnostics;
    using Xfe.Instrument.Controller.Enums;
    using XFE.Infrastructure;
    using System.ComponentModel.Composition;
    using XFE.Infrastructure.Events;

    public abstract partial class XFeControllerBase
    {
        #region Interrupt
        /// <summary>
        /// Returns true only when the returned plate is accepted by the last load loop. Every other
        /// exit returns false, including an OK on the first removal prompt and the end of the
        /// utility-plate load loop. Operator answers are never taken from WaitForUserAction itself.
        /// They are read afterwards through GetContinueCondition (1 means OK) and the
        /// EndCurrentAction flag, so each prompt is followed by one of those checks.
        /// </summary>
        public virtual bool Interrupt()
        {
            // Wraps the whole sequence so that an exception from a motor, dialog or barcode call
            // reaches the catch below. That path ends the action with status 9 instead of the 280
            // used on the other exits.
            try
            {
                TraceHelper.WriteInfo("ControllerBase.Interrupt; }");

                // The same name goes to StartAction and to the ActionEngine below, so both refer
                // to one command.
                string commandname = "Interrurp";

                // Opens the action before any motor moves; the failing exits below close it with
                // EndAction(false, 280).
                StartAction(commandname);

                // The engine is used only to switch the progress display into "Pause" mode; the
                // local t is not used again after the next line.
                ActionEngine t = new ActionEngine(commandname, ControllerMonitoring, ControllerLCD);
                t.StartActionProgressMode("Pause", -1);
                // Z is raised before the first prompt. Each motor step in this method is followed
                // by MonitorInstrument(false) or a move-result check before the operator is asked
                // anything.
                _controllerMotor.ZMotorPosition = MotorPosition.Up;
                // A true result from MonitorInstrument(false) is treated as a fault here and after
                // every later Z or Light move: the error is published, the run ends with status
                // 280, and false is returned.
                if (MonitorInstrument(false))
                {
                    ControllerCommunication.PublishError("ControllerBase.Interrupt; MonitorInstrument returned true.");
                    EndAction(false, 280);
                    return false;
                }

                // Blocks until the operator answers the removal prompt with the InsertPlate
                // request. The answer is read on the next lines, not from this call.
                WaitForUserAction("Press OK when ready to remove the cell plate or Cancel to terminate the run.", true, ClientAttentionRequest.InsertPlate, "", true);

                //this dialog should never return negative
                if (GetContinueCondition() == 1) //User clicked ok
                {
                    // An OK on the removal prompt leaves the method here with false. EndAction is
                    // not called and no further motor command is issued, so Z stays where the line
                    // above left it.
                    TraceHelper.WriteInfo("bypassing pause");
                    return false;
                }
                
                // Any answer other than 1 reaches this check. Only a set EndCurrentAction ends the
                // run; otherwise the sequence lowers Z and goes on to the utility-plate exchange.
                if (this.EndCurrentAction)
                {
                    ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                    EndAction(false, 280);
                    return false;
                }

                // Z is lowered before the X moves to Sense in the loop below; the same order is
                // used again before the return of the cell plate.
                _controllerMotor.ZMotorPosition = MotorPosition.Down;
                // The Z move is checked like the others, so a monitor fault stops the run before X
                // moves.
                if (MonitorInstrument(false))
                {
                    ControllerCommunication.PublishError("ControllerBase.Interrupt; MonitorInstrument returned true.");
                    EndAction(false, 280);
                    return false;
                }

                // Repeats the move to Sense and the utility-plate prompt until _controllerMotor
                // reports X at Sense. An OK on the prompt leaves this loop through the load loop
                // inside it, which ends with return false rather than continuing to the resume
                // steps.
                do
                {
                
                    // Load the plate
                    MoveInfo firstMove = new MoveInfo(MotorAxis.X, MotorPosition.Sense, false, false, false);
                    // Every pass first drives X to Sense. The MoveInfo flags and the second
                    // argument are passed as false, unchanged.
                    XFEMoveResultType moveResult = PerformeMove(firstMove, false);
                    
                    // Cancellation and a move result other than Success are handled alike: error
                    // published, run ended with 280, false returned.
                    if (EndCurrentAction || moveResult != XFEMoveResultType.Success)
                    {
                        ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                        EndAction(false, 280);
                        return false;
                    }

                    // this dialog should never return negative
                    WaitForUserAction("Press OK when the cell plate has been replaced by an Utility plate or Cancel to terminate the run.", true, ClientAttentionRequest.RemovePlate, "", true);

                    // On OK, the utility plate is loaded and checked by the loop below, and the
                    // method then returns false. Any other answer goes to the cancel check at the
                    // bottom of the do-loop and, unless cancelled, repeats while X is not at
                    // Sense.
                    if (GetContinueCondition() == 1) //User clicked ok
                    {
                        // Logged before the load loop so the trace shows that the utility-plate
                        // prompt was accepted.
                        TraceHelper.WriteInfo("bypassing pause");

                        // finished waiting on plate sense
                        var currentPlate = ControllerBarcode.CurrentPlateBarcode;

                        // prevent auto barcode prompt, if auto, we will be messing up the flow here
                        this.AskForBarcode = false;
                        // With AskForBarcode turned off and BarcodeFromUser cleared, the
                        // AskForBarcode branches in the loop start disabled. currentPlate, read
                        // just above, is the reference for the identity checks in every pass of
                        // the loop.
                        this.BarcodeFromUser = "";

                        // Leaves by break only when a plate is accepted: no pairing check is
                        // needed, it is the final use of the cartridge, or IgnoreError is set.
                        // Blockage errors use continue to reload. Every other exit returns false.
                        while (true)
                        {

                            // Each pass reloads the plate with LoadPlate(true). The result is then
                            // rewritten by the identity checks before it is mapped to a prompt.
                            XFELoadPlateResultType loadPlateResult = LoadPlate(true);
                            // A NotLoaded result, meaning no barcode was read, is promoted to
                            // Success. The identity comparison below then decides whether the plate
                            // is accepted, so a barcode-read failure alone never stops the flow.
                            if (loadPlateResult == XFELoadPlateResultType.XFELoadPlateResult_NotLoaded)
                            {
                                loadPlateResult = XFELoadPlateResultType.Success;
                            }

                            // Only a load that is Success at this point, including a NotLoaded
                            // promoted above, gets the lot, serial and orientation comparison.
                            if (loadPlateResult == XFELoadPlateResultType.Success)
                            {
                                // Then perform pairing checks
                                string newLot = ControllerBarcode.GetPlateLot();
                                string newSerial = ControllerBarcode.GetPlateSerial();
                                string newOrientation = ControllerBarcode.GetPlateOrientation();

                                // The overloads taking currentPlate read the barcode captured
                                // before the swap; the parameterless calls above give the values
                                // compared against it.
                                string oldLot = ControllerBarcode.GetPlateLot(currentPlate);
                                string oldSerial = ControllerBarcode.GetPlateSerial(currentPlate);
                                string oldOrientation = ControllerBarcode.GetPlateOrientation(currentPlate);
                                string plateType = ControllerBarcode.GetPlateType();

                                // Lot and serial must both match. For example, the same lot with a
                                // different serial becomes PlateSwapedDetected. Orientation is
                                // compared only when both match, so one pass never reports both
                                // results. Static String.Equals treats two nulls as equal, so two
                                // unread lots pass this test.
                                if (!(String.Equals(newLot, oldLot) && String.Equals(newSerial, oldSerial)))
                                {
                                    loadPlateResult = XFELoadPlateResultType.XFELoadPlateResult_PlateSwapedDetected;
                                    // Marks the identity failure as retriable. Nothing in this
                                    // method sets ActionCanBeRetried back to false, so once set it
                                    // stays set for the later passes and for the second load loop.
                                    ActionCanBeRetried = true;
                                }
                                else if (!String.Equals(newOrientation, oldOrientation))
                                {
                                    loadPlateResult = XFELoadPlateResultType.XFELoadPlateResult_PlateOrientationChanged;
                                    ActionCanBeRetried = true;
                                }
                            }

                            // From here on, any result other than Success is mapped to the prompt
                            // the operator sees.
                            if (loadPlateResult != XFELoadPlateResultType.Success)
                            {
                                // Starts as Unknown; a load result with no case below keeps
                                // Unknown and is shown that way.
                                ClientAttentionRequest Action = ClientAttentionRequest.Unknown;
                                // Maps each load result to the request shown to the operator. Both
                                // SensorNotCleared and SensorCleared lid results share
                                // CannotClear. MovementError and PlateOrientationError also mark
                                // the action retriable.
                                switch (loadPlateResult)
                                {
                                    case XFELoadPlateResultType.XFELoadPlateResult_Empty: // Plate Absent 
                                        Action = ClientAttentionRequest.PlateEmpty;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_UnknownServiceFault:
                                        Action = ClientAttentionRequest.UnknownServiceFault;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_SensorRegisteredContainsLid:
                                        Action = ClientAttentionRequest.ErrorLiftedAbove;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_SensorRegisteredContainsFraud:
                                        Action = ClientAttentionRequest.ErrorFraud;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_SensorNotClearedContainsLid:
                                        Action = ClientAttentionRequest.CannotClear;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_SensorClearedContainsLid:
                                        Action = ClientAttentionRequest.CannotClear;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_NotLoaded:
                                        Action = ClientAttentionRequest.BarcodeFailure;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_MissingCartidge_OR_PairingMisMatch:
                                        Action = ClientAttentionRequest.CartridgePlateMisMatch;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_LidRemoved:
                                        Action = ClientAttentionRequest.LidNotFound;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_Obstructed:
                                        Action = ClientAttentionRequest.Obstruction;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_MovementError:
                                        // The only case whose request is computed rather than
                                        // fixed. GetRequestForMovementError is the only source in
                                        // this switch from which BlockageErrorC or BlockageErrorD
                                        // can come, and those two drive the special handling
                                        // below.
                                        Action = GetRequestForMovementError(false);
                                        ActionCanBeRetried = true;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_PlateOrientationError:
                                        Action = ClientAttentionRequest.OrientationBarcodeMismatch_Reject;
                                        ActionCanBeRetried = true;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_PlateSwapedDetected:
                                        Action = ClientAttentionRequest.PlateSwapedDetected;
                                        break;
                                    case XFELoadPlateResultType.XFELoadPlateResult_PlateOrientationChanged:
                                        Action = ClientAttentionRequest.PlateOrientationChanged;
                                        break;
                                }
                                // Retry if Command.CanBeRetried is set
                                if (ActionCanBeRetried)
                                {
                                    // Built from the same description text passed to
                                    // RequestDisplayError below.
                                    string errstring = "Load Plate Failure" + XFELoadPlateResult.XFELoadPlateResultDescription(loadPlateResult);
                                    // For a request other than a blockage, the body runs once and
                                    // only shows the error. For BlockageErrorC or D it repeats: Z
                                    // down, X to Sense, show the error, until X reads Sense.
                                    do
                                    {
                                        if (Action == ClientAttentionRequest.BlockageErrorC || Action == ClientAttentionRequest.BlockageErrorD)
                                        {
                                            // Z is lowered before X is sent back to Sense, and
                                            // each motor command is followed by a cancel check.
                                            ControllerMotor.ZMotorPosition = MotorPosition.Down;

                                            if (this.EndCurrentAction)
                                            {
                                                ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                                EndAction(false, 280);
                                                return false;
                                            }
                                            ControllerMotor.XMotorPosition = MotorPosition.Sense;
                                            if (this.EndCurrentAction)
                                            {
                                                ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                                EndAction(false, 280);
                                                return false;
                                            }
                                        }

                                        // Shows the failure with its description and the mapped
                                        // request. The operator's reaction is read only through
                                        // EndCurrentAction.
                                        RequestDisplayError("Load Plate Failure", XFELoadPlateResult.XFELoadPlateResultDescription(loadPlateResult), Action);

                                        if (this.EndCurrentAction)
                                        {
                                            ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                            EndAction(false, 280);
                                            return false;
                                        }

                                        // X is back at Sense after a blockage, which ends the
                                        // blockage loop without re-evaluating its condition.
                                        if ((Action == ClientAttentionRequest.BlockageErrorC || Action == ClientAttentionRequest.BlockageErrorD) && _controllerMotor.XMotorPosition == MotorPosition.Sense)
                                        {
                                            // lift is back in the sense position, reload the plate
                                            break;
                                        }
                                    } while (Action == ClientAttentionRequest.BlockageErrorC || Action == ClientAttentionRequest.BlockageErrorD);

                                    // Both blockage requests restart the outer loop without an
                                    // insertion prompt, so LoadPlate runs again on the plate
                                    // already at Sense.
                                    if (Action == ClientAttentionRequest.BlockageErrorC)
                                        continue;
                                    else if (Action == ClientAttentionRequest.BlockageErrorD)
                                        continue; // could have called abort here, but wouldn't make any sence
                                    else if (AskForBarcode)
                                    {
                                        //ask the user for barcode instead
                                        WaitForUserAction("Asking For plate barcode", true, ClientAttentionRequest.Request_PlateBarcode, "Please input a plate barcode", true);
                                        // After the barcode prompt, the pairing block is skipped
                                        // because loadPlateResult is not Success, and the loop
                                        // reloads the plate.
                                        if (this.EndCurrentAction)
                                        {
                                            ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                            EndAction(false, 280);
                                            return false;
                                        }
                                    }
                                    else // retry insertion
                                    {
                                        // Retries insertion: X goes to Sense, the operator is
                                        // prompted, and the loop repeats until X reads Sense. Only
                                        // then does the outer loop call LoadPlate again.
                                        do
                                        {
                                            _controllerMotor.XMotorPosition = MotorPosition.Sense;

                                            if (this.EndCurrentAction)
                                            {
                                                ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                                EndAction(false, 280);
                                                return false;
                                            }

                                            // Chooses the prompt by the current AskForBarcode.
                                            // When it is set, the failure description and the
                                            // mapped request are shown; otherwise the generic
                                            // place-plate prompt with InsertPlateAfterFailure
                                            // appears.
                                            if (AskForBarcode)
                                            {
                                                WaitForUserAction("Load Plate Failure : " + XFELoadPlateResult.XFELoadPlateResultDescription(loadPlateResult),
                                                                        false,
                                                                        Action,
                                                                        Action.ToString(),
                                                                        true);

                                            }
                                            else
                                            {
                                                WaitForUserAction("Please place the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.",
                                                true,
                                                ClientAttentionRequest.InsertPlateAfterFailure,
                                                "Error", true);
                                            }

                                            if (this.EndCurrentAction)
                                            {
                                                ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                                EndAction(false, 280);
                                                return false;
                                            }
                                        } while (_controllerMotor.XMotorPosition != MotorPosition.Sense);
                                    }
                                }
                                else // this is a failure
                                {
                                    // Reached when ActionCanBeRetried is false. For example, an
                                    // Empty load result on a first pass maps to PlateEmpty and
                                    // ends the run here.
                                    ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                    EndAction(false, 280);
                                    return false; // Load Plate Failure
                                }
                            }

                            // if we have a valid barcode, check for readiness
                            if (loadPlateResult == XFELoadPlateResultType.Success)
                            {
                                // Reached only when this pass loaded and matched the plate. After
                                // any failure path loadPlateResult is still non-Success, so
                                // control goes straight back to LoadPlate. The cartridge lot and
                                // serial, plate lot and serial, a false flag and the current
                                // orientation are passed to the pairing service.
                                CartridgePlatePairingResult result = CartridgeBarcodeService.CanPairCartridgeAndPlate(_controllerBarcode.GetCartridgeLot(),
                                                                                                                      _controllerBarcode.GetCartridgeSerial(),
                                                                                                                      _controllerBarcode.GetPlateLot(),
                                                                                                                      _controllerBarcode.GetPlateSerial(),
                                                                                                                      false,
                                                                                                                      _controllerBarcode.GetCurrentOrientation());
                                // The defaults mean a pairing result with no case below, such as
                                // NoPairingErrors, leaves checkPairing false and ends the loop
                                // with the plate accepted.
                                XFELoadPlateResultType loadResult = XFELoadPlateResultType.Success;
                                bool checkPairing = false;
                                bool doNotLand = false;
                                ClientAttentionRequest Action = ClientAttentionRequest.Unknown;
                                // Sorts the pairing result into one of three groups: ending the
                                // run (ExpirationWarning), needing prompts (final use, wrong
                                // orientation, expired, mismatch), or accepted (everything else).
                                switch (result)
                                {
                                    case CartridgePlatePairingResult.FinalUseOfCartridge:
                                        checkPairing = true;
                                        break;
                                    case CartridgePlatePairingResult.ExpirationWarning:
                                        doNotLand = true;
                                        loadResult = XFELoadPlateResultType.XFELoadPlateResult_NotLoaded;
                                        Action = ClientAttentionRequest.BarcodeFailure;
                                        break;
                                    case CartridgePlatePairingResult.MismatchWrongOrientation:
                                        checkPairing = true;
                                        break;
                                    case CartridgePlatePairingResult.PlateExpired:
                                        checkPairing = true;
                                        break;
                                    case CartridgePlatePairingResult.MismatchNotUniqueCartridgeMissing:
                                    case CartridgePlatePairingResult.UniqueIdMismatch:
                                        checkPairing = true;
                                        loadResult = XFELoadPlateResultType.XFELoadPlateResult_MissingCartidge_OR_PairingMisMatch;
                                        Action = ClientAttentionRequest.CartridgePlateMisMatch;
                                        break;
                                }
                                // ExpirationWarning shows a barcode-failure prompt built from the
                                // NotLoaded description, then ends the run without checking the
                                // answer.
                                if (doNotLand)
                                {
                                    WaitForUserAction("Load Plate Failure",
                                                        false,
                                                        Action,
                                                        XFELoadPlateResult.XFELoadPlateResultDescription(loadResult),
                                                        true);

                                    ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                    EndAction(false, 280);
                                    return false; // Load Plate Failure
                                }

                                // No pairing issue, so the plate is accepted and the load loop
                                // ends.
                                if (!checkPairing)
                                    break;

                                // FinalUseOfCartridge and PlateExpired both show the last-use
                                // warning. FinalUseOfCartridge is then accepted, while
                                // PlateExpired goes on to the orientation prompt and the
                                // IgnoreError decision.
                                if (result == CartridgePlatePairingResult.FinalUseOfCartridge || result == CartridgePlatePairingResult.PlateExpired)
                                {
                                    // this message cannot be ignored based on the setting so pop the messages then continue
                                    WaitForUserAction("Warning! This is the last time this cartridge can be used. Press OK to continue.",
                                                        false,
                                                        ClientAttentionRequest.PromptFinalUseOfCartridgeWarning,
                                                        "",
                                                        true);

                                    if (this.EndCurrentAction)
                                    {
                                        ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                        EndAction(false, 280);
                                        return false; // Load Plate Failure
                                    }

                                    if (result == CartridgePlatePairingResult.FinalUseOfCartridge)
                                        break;
                                }

                                // Shown for MismatchWrongOrientation and also for PlateExpired,
                                // which reaches this prompt after the last-use warning above.
                                if (result == CartridgePlatePairingResult.MismatchWrongOrientation || result == CartridgePlatePairingResult.PlateExpired)
                                {
                                    // there might be user past setting this to ignore, i can't fully trust that it is correct
                                    // at this point user is probably aware of this hiccup
                                    WaitForUserAction("The plate is not in the right orientation. Press OK to eject the plate, Cancel to Abort",
                                                        true,
                                                        ClientAttentionRequest.WrongOrientationPlateFailure,
                                                        "",
                                                        true);
                                    if (this.EndCurrentAction)
                                    {
                                        ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                        EndAction(false, 280);
                                        return false; // Load Plate Failure
                                    }

                                }

                                // Both mismatch results show the pairing prompt; the answer
                                // matters only through EndCurrentAction and the IgnoreError test
                                // below.
                                if (result == CartridgePlatePairingResult.UniqueIdMismatch || result == CartridgePlatePairingResult.MismatchNotUniqueCartridgeMissing)
                                {
                                    WaitForUserAction("Pairing problem between the plate and cartridge",
                                                        true,
                                                        ClientAttentionRequest.CartridgePlateMisMatch,
                                                        "",
                                                        true);
                                    if (this.EndCurrentAction)
                                    {
                                        ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                        EndAction(false, 280);
                                        return false; // Load Plate Failure
                                    }
                                }

                                // IgnoreError accepts the plate despite the pairing prompts.
                                // Otherwise the operator must reinsert a plate, and the next pass
                                // reloads and re-checks it from the start.
                                if (IgnoreError) // proceed despite the pairing problems
                                    break;
                                else
                                {
                                    // errors and user did not request to ignore them, retry insertion
                                    do
                                    {
                                        // The same insertion retry as after a load failure, always
                                        // using the InsertPlateAfterFailure prompt.
                                        _controllerMotor.XMotorPosition = MotorPosition.Sense;

                                        if (this.EndCurrentAction)
                                        {
                                            ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                            EndAction(false, 280);
                                            return false;
                                        }

                                        WaitForUserAction("Please place the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.",
                                                    true,
                                                    ClientAttentionRequest.InsertPlateAfterFailure,
                                                    "Error", true);

                                        if (this.EndCurrentAction)
                                        {
                                            ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                            EndAction(false, 280);
                                            return false;
                                        }
                                    } while (_controllerMotor.XMotorPosition != MotorPosition.Sense);


                                }
                            }
                            //try another one
                        }

                        // Reached after the load loop accepts the utility plate. The method
                        // returns false without calling EndAction, so the Light move and the
                        // resume prompts below do not run on this path.
                        return false;
                    }

                    // Checked when the utility-plate prompt was not answered with OK; if not
                    // cancelled, the do-loop repeats until X reads Sense.
                    if (this.EndCurrentAction)
                    {
                        ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                        EndAction(false, 280);
                        return false;
                    }
                } while (_controllerMotor.XMotorPosition != MotorPosition.Sense);

                // move back to lighting position
                _controllerMotor.XMotorPosition = MotorPosition.Light;
                // X is moved to Light only after X has reached Sense, and the move is checked
                // before Z is raised.
                if (MonitorInstrument(false))
                {
                    ControllerCommunication.PublishError("ControllerBase.Interrupt; MonitorInstrument returned true.");
                    EndAction(false, 280);
                    return false;
                }

                // get ready to insert lid
                _controllerMotor.ZMotorPosition = MotorPosition.Up;
                // The Z raise is checked before the resume prompt.
                if (MonitorInstrument(false))
                {
                    ControllerCommunication.PublishError("ControllerBase.Interrupt; MonitorInstrument returned true.");
                    EndAction(false, 280);
                    return false;
                }

                // Asks whether to resume with the InsertLidBeforeResume request. Cancellation is
                // checked first, then GetContinueCondition.
                WaitForUserAction("Press OK when you are ready to resume the Assay or Cancel to terminate the run.", true, ClientAttentionRequest.InsertLidBeforeResume, "", true);

                // prompt user to return plate within given time limit
                if (this.EndCurrentAction)
                {
                    ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                    EndAction(false, 280);
                    return false;
                }
                // Only an OK shows the ten-minute notice; any other answer that is not a
                // cancellation skips it and goes straight to lowering Z.
                if (GetContinueCondition() == 1) // user pressed ok
                {
                    // The notice is shown and followed by the same cancel check; the time limit
                    // itself is not enforced in this method.
                    WaitForUserAction("Assay will be canceled in 10 minutes if plate is not returned", true, ClientAttentionRequest.PromptTimerBeforeResume, "", true);
                    if (this.EndCurrentAction)
                    {
                        ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                        EndAction(false, 280);
                        return false;
                    }
                }

                // get ready for eject ejection
                _controllerMotor.ZMotorPosition = MotorPosition.Down;
                // Z is down again before X is sent to Sense for the returned plate, in the same
                // order as the utility-plate exchange.
                if (MonitorInstrument(false))
                {
                    ControllerCommunication.PublishError("ControllerBase.Interrupt; MonitorInstrument returned true.");
                    EndAction(false, 280);
                    return false;
                }

                // Unlike the utility-plate loop, an OK here does not branch. The loop only moves X
                // to Sense, prompts, checks for cancellation, and repeats until X reads Sense.
                do
                {

                    // Load the plate
                    MoveInfo firstMove = new MoveInfo(MotorAxis.X, MotorPosition.Sense, false, false, false);
                    // A failed move or cancellation on any pass ends the run.
                    XFEMoveResultType moveResult = PerformeMove(firstMove, false);

                    if (EndCurrentAction || moveResult != XFEMoveResultType.Success)
                    {
                        ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                        EndAction(false, 280);
                        return false;
                    }

                    // prompt to return plate
                    WaitForUserAction("Please place the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.",
                                                true,
                                                ClientAttentionRequest.InsertPlateAfterFailure,
                                                "", true);
                    // Any answer that is not a cancellation falls through to the Sense test in the
                    // loop condition.
                    if (this.EndCurrentAction)
                    {
                        ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                        EndAction(false, 280);
                        return false;
                    }

                } while (_controllerMotor.XMotorPosition != MotorPosition.Sense);


                // currPlate is read after the plate is back at Sense and before LoadPlate, and
                // becomes the reference for the identity checks below.
                var currPlate = ControllerBarcode.CurrentPlateBarcode;

                // prevent auto barcode prompt, if auto, we will be messing up the flow here
                this.AskForBarcode = false;
                // AskForBarcode and BarcodeFromUser are reset again before the second loop, so
                // state left by the first loop's prompts does not carry over.
                this.BarcodeFromUser = "";
                // Same load, identity, prompt and pairing loop as the utility-plate one. Here a
                // break leads to return true, and expiration warnings and final use are treated as
                // accepted.
                while (true)
                {

                    XFELoadPlateResultType loadPlateResult = LoadPlate(true);
                    // As earlier, a missing barcode read is promoted to Success, and the identity
                    // comparison decides whether the plate is accepted.
                    if (loadPlateResult == XFELoadPlateResultType.XFELoadPlateResult_NotLoaded)
                    {
                        // Loads the returned plate; the comparison that follows decides whether it
                        // is the same plate as before the pause.
                        loadPlateResult = XFELoadPlateResultType.Success;
                    }

                    // Identity is checked only on a load that is Success here, including a
                    // NotLoaded promoted above.
                    if (loadPlateResult == XFELoadPlateResultType.Success)
                    {
                        // Then perform pairing checks
                        string newLot = ControllerBarcode.GetPlateLot();
                        string newSerial = ControllerBarcode.GetPlateSerial();
                        string newOrientation = ControllerBarcode.GetPlateOrientation();

                        // Old values come from currPlate; a different lot or serial from the
                        // returned plate becomes PlateSwapedDetected.
                        string oldLot = ControllerBarcode.GetPlateLot(currPlate);
                        string oldSerial = ControllerBarcode.GetPlateSerial(currPlate);
                        string oldOrientation = ControllerBarcode.GetPlateOrientation(currPlate);
                        string plateType = ControllerBarcode.GetPlateType();

                        // Both lot and serial must be equal before orientation is looked at; an
                        // orientation difference alone gives PlateOrientationChanged.
                        if (!(String.Equals(newLot, oldLot) && String.Equals(newSerial, oldSerial)))
                        {
                            loadPlateResult = XFELoadPlateResultType.XFELoadPlateResult_PlateSwapedDetected;
                            // As in the first loop, this flag is not cleared here and stays set
                            // for later passes.
                            ActionCanBeRetried = true;
                        }
                        else if (!String.Equals(newOrientation, oldOrientation))
                        {
                            loadPlateResult = XFELoadPlateResultType.XFELoadPlateResult_PlateOrientationChanged;
                            ActionCanBeRetried = true;
                        }
                    }

                    // The same result-to-request mapping as before, so any prompt added for one
                    // load loop is also needed in the other.
                    if (loadPlateResult != XFELoadPlateResultType.Success)
                    {
                        // Unmapped results stay Unknown.
                        ClientAttentionRequest Action = ClientAttentionRequest.Unknown;
                        switch (loadPlateResult)
                        {
                            case XFELoadPlateResultType.XFELoadPlateResult_Empty: // Plate Absent 
                                Action = ClientAttentionRequest.PlateEmpty;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_UnknownServiceFault:
                                Action = ClientAttentionRequest.UnknownServiceFault;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_SensorRegisteredContainsLid:
                                Action = ClientAttentionRequest.ErrorLiftedAbove;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_SensorRegisteredContainsFraud:
                                Action = ClientAttentionRequest.ErrorFraud;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_SensorNotClearedContainsLid:
                                Action = ClientAttentionRequest.CannotClear;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_SensorClearedContainsLid:
                                Action = ClientAttentionRequest.CannotClear;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_NotLoaded:
                                Action = ClientAttentionRequest.BarcodeFailure;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_MissingCartidge_OR_PairingMisMatch:
                                Action = ClientAttentionRequest.CartridgePlateMisMatch;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_LidRemoved:
                                Action = ClientAttentionRequest.LidNotFound;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_Obstructed:
                                Action = ClientAttentionRequest.Obstruction;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_MovementError:
                                // As before, this is the only case that can produce BlockageErrorC
                                // or BlockageErrorD.
                                Action = GetRequestForMovementError(false);
                                ActionCanBeRetried = true;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_PlateOrientationError:
                                Action = ClientAttentionRequest.OrientationBarcodeMismatch_Reject;
                                ActionCanBeRetried = true;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_PlateSwapedDetected:
                                Action = ClientAttentionRequest.PlateSwapedDetected;
                                break;
                            case XFELoadPlateResultType.XFELoadPlateResult_PlateOrientationChanged:
                                Action = ClientAttentionRequest.PlateOrientationChanged;
                                break;
                        }
                        // Retry if Command.CanBeRetried is set
                        if (ActionCanBeRetried)
                        {
                            string errstring = "Load Plate Failure" + XFELoadPlateResult.XFELoadPlateResultDescription(loadPlateResult);
                            // Runs once for ordinary requests. For a blockage it repeats Z down, X
                            // to Sense and the error display until X reads Sense.
                            do
                            {
                                // Blockage recovery lowers Z before returning X to Sense, with a
                                // cancel check after each step.
                                if (Action == ClientAttentionRequest.BlockageErrorC || Action == ClientAttentionRequest.BlockageErrorD)
                                {
                                    ControllerMotor.ZMotorPosition = MotorPosition.Down;

                                    if (this.EndCurrentAction)
                                    {
                                        ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                        EndAction(false, 280);
                                        return false;
                                    }
                                    ControllerMotor.XMotorPosition = MotorPosition.Sense;
                                    if (this.EndCurrentAction)
                                    {
                                        ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                        EndAction(false, 280);
                                        return false;
                                    }
                                }

                                // The error is displayed on every pass; cancellation is the only
                                // answer read from it.
                                RequestDisplayError("Load Plate Failure", XFELoadPlateResult.XFELoadPlateResultDescription(loadPlateResult), Action);

                                if (this.EndCurrentAction)
                                {
                                    ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                    EndAction(false, 280);
                                    return false;
                                }

                                // Once X is at Sense after a blockage, the display loop stops and
                                // the outer loop reloads.
                                if ((Action == ClientAttentionRequest.BlockageErrorC || Action == ClientAttentionRequest.BlockageErrorD) && _controllerMotor.XMotorPosition == MotorPosition.Sense)
                                {
                                    // lift is back in the sense position, reload the plate
                                    break;
                                }
                            } while (Action == ClientAttentionRequest.BlockageErrorC || Action == ClientAttentionRequest.BlockageErrorD);

                            // Either blockage request reloads at once without prompting for a new
                            // plate.
                            if (Action == ClientAttentionRequest.BlockageErrorC)
                                continue;
                            else if (Action == ClientAttentionRequest.BlockageErrorD)
                                continue; // could have called abort here, but wouldn't make any sence
                            else if (AskForBarcode)
                            {
                                //ask the user for barcode instead
                                WaitForUserAction("Asking For plate barcode", true, ClientAttentionRequest.Request_PlateBarcode, "Please input a plate barcode", true);
                                // After a barcode entry the pairing block is skipped for this pass
                                // and LoadPlate is called again.
                                if (this.EndCurrentAction)
                                {
                                    ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                    EndAction(false, 280);
                                    return false;
                                }
                            }
                            else  // retry insertion
                            {
                                // Repeats the insertion prompt until X reads Sense, then the outer
                                // loop reloads.
                                do
                                {
                                    _controllerMotor.XMotorPosition = MotorPosition.Sense;

                                    if (this.EndCurrentAction)
                                    {
                                        ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                        EndAction(false, 280);
                                        return false;
                                    }

                                    // AskForBarcode selects between the detailed failure prompt
                                    // and the generic place-plate prompt.
                                    if (AskForBarcode)
                                    {
                                        WaitForUserAction("Load Plate Failure : " + XFELoadPlateResult.XFELoadPlateResultDescription(loadPlateResult),
                                                                false,
                                                                Action,
                                                                Action.ToString(),
                                                                true);

                                    }
                                    else
                                    {
                                        WaitForUserAction("Please place the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.",
                                        true,
                                        ClientAttentionRequest.InsertPlateAfterFailure,
                                        "Error", true);
                                    }

                                    if (this.EndCurrentAction)
                                    {
                                        ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                        EndAction(false, 280);
                                        return false;
                                    }
                                } while (_controllerMotor.XMotorPosition != MotorPosition.Sense);
                            }
                        }
                        else // this is a failure
                        {
                            // A non-retriable failure ends the run and the paused action is not
                            // resumed.
                            ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                            EndAction(false, 280);
                            return false; // Load Plate Failure
                        }
                    }

                    // if we have a valid barcode, check for readiness
                    if (loadPlateResult == XFELoadPlateResultType.Success)
                    {
                        // Checks the returned plate against the cartridge with the same arguments
                        // as the first loop.
                        CartridgePlatePairingResult result = CartridgeBarcodeService.CanPairCartridgeAndPlate(_controllerBarcode.GetCartridgeLot(),
                                                                                                              _controllerBarcode.GetCartridgeSerial(),
                                                                                                              _controllerBarcode.GetPlateLot(),
                                                                                                              _controllerBarcode.GetPlateSerial(),
                                                                                                              false,
                                                                                                              _controllerBarcode.GetCurrentOrientation());

                        // treat this as success
                        if (SimulationMode || (result == CartridgePlatePairingResult.ExpirationWarning || result == CartridgePlatePairingResult.FinalUseOfCartridge))
                            result = CartridgePlatePairingResult.NoPairingErrors;

                        // Because of the remapping just above, SimulationMode, ExpirationWarning
                        // and FinalUseOfCartridge all arrive here as NoPairingErrors. They match
                        // no case, so the loop ends with the plate accepted. Only orientation,
                        // expiry and mismatch results reach the prompts in this loop.
                        XFELoadPlateResultType loadResult = XFELoadPlateResultType.Success;
                        bool checkPairing = false;
                        bool doNotLand = false;
                        ClientAttentionRequest Action = ClientAttentionRequest.Unknown;
                        switch (result)
                        {
                            case CartridgePlatePairingResult.FinalUseOfCartridge:
                                checkPairing = true;
                                break;
                            case CartridgePlatePairingResult.ExpirationWarning:
                                doNotLand = true;
                                loadResult = XFELoadPlateResultType.XFELoadPlateResult_NotLoaded;
                                Action = ClientAttentionRequest.BarcodeFailure;
                                break;
                            case CartridgePlatePairingResult.MismatchWrongOrientation:
                                checkPairing = true;
                                break;
                            case CartridgePlatePairingResult.PlateExpired:
                                checkPairing = true;
                                break;
                            case CartridgePlatePairingResult.MismatchNotUniqueCartridgeMissing:
                            case CartridgePlatePairingResult.UniqueIdMismatch:
                                checkPairing = true;
                                loadResult = XFELoadPlateResultType.XFELoadPlateResult_MissingCartidge_OR_PairingMisMatch;
                                Action = ClientAttentionRequest.CartridgePlateMisMatch;
                                break;
                        }
                        // Shows the failure prompt and ends the run without reading the answer.
                        if (doNotLand)
                        {
                            WaitForUserAction("Load Plate Failure",
                                                false,
                                                Action,
                                                XFELoadPlateResult.XFELoadPlateResultDescription(loadResult),
                                                true);

                            ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                            EndAction(false, 280);
                            return false; // Load Plate Failure
                        }

                        // An unflagged result accepts the returned plate and leads to return true.
                        if (!checkPairing)
                            break;

                        // Because of the remapping above, only PlateExpired reaches this warning
                        // in the second loop, and it then goes on to the orientation prompt.
                        if (result == CartridgePlatePairingResult.FinalUseOfCartridge || result == CartridgePlatePairingResult.PlateExpired)
                        {
                            // this message cannot be ignored based on the setting so pop the messages then continue
                            WaitForUserAction("Warning! This is the last time this cartridge can be used. Press OK to continue.",
                                                false,
                                                ClientAttentionRequest.PromptFinalUseOfCartridgeWarning,
                                                "",
                                                true);

                            if (this.EndCurrentAction)
                            {
                                ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                EndAction(false, 280);
                                return false; // Load Plate Failure
                            }

                            if (result == CartridgePlatePairingResult.FinalUseOfCartridge)
                                break;
                        }

                        // Wrong orientation and expired plates both show the orientation prompt,
                        // followed by a cancel check.
                        if (result == CartridgePlatePairingResult.MismatchWrongOrientation || result == CartridgePlatePairingResult.PlateExpired)
                        {
                            // there might be user past setting this to ignore, i can't fully trust that it is correct
                            // at this point user is probably aware of this hiccup
                            WaitForUserAction("The plate is not in the right orientation. Press OK to eject the plate, Cancel to Abort",
                                                true,
                                                ClientAttentionRequest.WrongOrientationPlateFailure,
                                                "",
                                                true);
                            if (this.EndCurrentAction)
                            {
                                ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                EndAction(false, 280);
                                return false; // Load Plate Failure
                            }

                        }

                        // Either mismatch result shows the pairing prompt before the IgnoreError
                        // decision.
                        if (result == CartridgePlatePairingResult.UniqueIdMismatch || result == CartridgePlatePairingResult.MismatchNotUniqueCartridgeMissing)
                        {
                            WaitForUserAction("Pairing problem between the plate and cartridge",
                                                true,
                                                ClientAttentionRequest.CartridgePlateMisMatch,
                                                "",
                                                true);
                            if (this.EndCurrentAction)
                            {
                                ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                EndAction(false, 280);
                                return false; // Load Plate Failure
                            }
                        }

                        // With IgnoreError set, the returned plate is accepted despite the
                        // prompts; otherwise it must be reinserted and the next pass checks it
                        // again.
                        if (IgnoreError) // proceed despite the pairing problems
                            break;
                        else
                        {
                            // errors and user did not request to ignore them, retry insertion
                            do
                            {
                                // X is sent back to Sense on each pass of the reinsertion loop.
                                _controllerMotor.XMotorPosition = MotorPosition.Sense;

                                if (this.EndCurrentAction)
                                {
                                    ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                    EndAction(false, 280);
                                    return false;
                                }

                                // Uses the same prompt as the other insertion retries; the loop
                                // repeats until X reads Sense.
                                WaitForUserAction("Please place the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.",
                                            true,
                                            ClientAttentionRequest.InsertPlateAfterFailure,
                                            "Error", true);

                                if (this.EndCurrentAction)
                                {
                                    ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                                    EndAction(false, 280);
                                    return false;
                                }
                            } while (_controllerMotor.XMotorPosition != MotorPosition.Sense);


                        }
                    }
                    //try another one
                }

                // The only true result: the returned plate was loaded and accepted, and the action
                // is left running rather than ended.
                return true; // will land later

            }
            catch (Exception ex)
            {
                // The message and inner exception go to the published error before the run is
                // ended with status 9.
                ControllerCommunication.PublishError("ControllerBase.Interrupt; Exception Caught. Ending Assay  {0} {1}", ex.Message, ex.InnerException);
                EndAction(false, 9);
                // The reporting call returns a flag that decides below whether the exception is
                // rethrown.
                bool retValue = ReportInstrumentControlerAndApplicationExceptions(ex);
                //Report Application Error
                ReportLocalApplicationException("Wait failure", XFEApplicationExceptionType.WaitFailure);
                // A false report result rethrows the exception. A true result lets the method fall
                // through to the final return false.
                if (!retValue)
                {
                    throw ex;
                }
            }

            // Reached only from the catch block, because every path through the try returns before
            // this point.
            return false;
        }
        #endregion Interrupt
    }
}
