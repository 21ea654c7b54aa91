/*
 * Pauses a running assay so the user can swap the cell plate for a hydration plate and back,
 * applies tray heater settings, and runs the mix, wait and measure equilibration cycle. Each of
 * the three methods opens its step with doControllerNextProtocolItem, timed from
 * _protocolStartTime, and closes it with doControllerProtocolItemCompleted. The long steps poll
 * the shared EndCurrentAction flag after each motor move or user prompt. When it is set they
 * publish an error, close the protocol item with "Command Aborted" and throw an
 * XFEApplicationException. RunInterrupt ends by reloading the plate, checking it against the
 * barcode read before the pause, and then calling RunEquilibrate with settings taken from
 * configuration.
 */
using System;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Instrument.Controller;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;

namespace ControllerBase
{
  public abstract partial class XFeControllerBase
  {
    #region Methods

    public virtual void RunInterrupt(int CommandIndex, bool DisableAutomaticDoorClosing, bool FromCommand = true)
    {
      // Cleared before any step that can throw, so even an aborted pause leaves the
      // pending-interrupt request cleared.
      NeedToInterruptAssay = false;

      TraceHelper.WriteInfo("ControllerBase.RunInterrupt; RunInterrupt was called");

      ActionEngine Control = new ActionEngine("Pause", ControllerMonitoring, this.ControllerLCD);
      Control.StartActionProgressMode("Pause", -1);

      DateTime cdtStart = DateTime.Now;
      // Elapsed protocol time stored in the status record. A protocol that started 42 min 30 s
      // before this call gives 00:42:30.
      TimeSpan timeSinceAssayStart = cdtStart - _protocolStartTime;

      CControllerProtocolItemStatus controllerProtocolItemStatus = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.Interrupt, timeSinceAssayStart, cdtStart, CommandIndex, "Pause", 0);
      doControllerNextProtocolItem(controllerProtocolItemStatus);

      // The Z axis is sent to P7 through the property setter. The abort check right after catches
      // a cancel before the user is prompted.
      _controllerMotor.ZMotorPosition = MotorPosition.P7;

      if (EndCurrentAction)
      {
        ControllerCommunication.PublishError("ControllerBase.RunInterrupt; End operation was asked");
        doControllerProtocolItemCompleted(ProtocolSubInstruction.Interrupt, "Command Aborted");
        throw new XFEApplicationException("The interrupt was aborted", XFEApplicationExceptionType.InterruptAborted);
      }

      // The prompt's outcome is read back through EndCurrentAction, which is checked next. A
      // Cancel therefore ends the pause with InterruptAborted.
      WaitForUserAction("Press OK when ready to remove the cell plate or Cancel to terminate the run.", true, ClientAttentionRequest.WaitForPlateRemoval);

      if (EndCurrentAction)
      {
        ControllerCommunication.PublishError("ControllerBase.RunInterrupt; End operation was asked");
        this.doControllerProtocolItemCompleted(ProtocolSubInstruction.Interrupt, "Command Aborted");
        throw new XFEApplicationException("The interrupt was aborted", XFEApplicationExceptionType.InterruptAborted);
      }

      // Z goes to P0 before the X axis moves.
      _controllerMotor.ZMotorPosition = MotorPosition.P0;

      // Repeats the X move to P1 and the swap prompt until the X motor reports P1, so a tray that
      // did not reach P1 gets the move and the prompt again. A failed move or an abort ends the
      // pause with InterruptAborted.
      do
      {

        MoveInfo info = new MoveInfo(MotorAxis.X, MotorPosition.P1,false, false, false);
        XFEMoveResultType eMoveResult = PerformeMove(info, false);
        if (eMoveResult != XFEMoveResultType.Success || EndCurrentAction)
        {
          this.ControllerCommunication.PublishError("ControllerBase.RunInterrupt; End operation was asked");
          doControllerProtocolItemCompleted(ProtocolSubInstruction.Interrupt, "Command Aborted");
          throw new XFEApplicationException("The interrupt was aborted", XFEApplicationExceptionType.InterruptAborted);
        }

        WaitForUserAction("Press OK when the cell plate has been replaced by an hydration plate or Cancel to terminate the run.", true, ClientAttentionRequest.HydrationPlateRequest);

        if (EndCurrentAction)
        {
          ControllerCommunication.PublishError("ControllerBase.RunInterrupt; End operation was asked");
          this.doControllerProtocolItemCompleted(ProtocolSubInstruction.Interrupt, "Command Aborted");
          throw new XFEApplicationException("The interrupt was aborted", XFEApplicationExceptionType.InterruptAborted);
        }
      } while (_controllerMotor.XMotorPosition != MotorPosition.P1);

      // With the hydration plate in place, X goes to P2 and Z returns to P7, the same Z position
      // used while the cell plate was removed.
      _controllerMotor.XMotorPosition = MotorPosition.P2;

      if (EndCurrentAction)
      {
        ControllerCommunication.PublishError("ControllerBase.RunInterrupt; End operation was asked");
        doControllerProtocolItemCompleted(ProtocolSubInstruction.Interrupt, "Command Aborted");
        throw new XFEApplicationException("The interrupt was aborted", XFEApplicationExceptionType.InterruptAborted);
      }

      _controllerMotor.ZMotorPosition = MotorPosition.P7;

      if (EndCurrentAction)
      {
        this.ControllerCommunication.PublishError("ControllerBase.RunInterrupt; End operation was asked");
        this.doControllerProtocolItemCompleted(ProtocolSubInstruction.Interrupt, "Command Aborted");
        throw new XFEApplicationException("The interrupt was aborted", XFEApplicationExceptionType.InterruptAborted);
      }

      WaitForUserAction("Press OK when you are ready to resume the Assay or Cancel to terminate the run.", true, ClientAttentionRequest.AssayResumeRequest);

      if (EndCurrentAction)
      {
        this.ControllerCommunication.PublishError("ControllerBase.RunInterrupt; End operation was asked");
        this.doControllerProtocolItemCompleted(ProtocolSubInstruction.Interrupt, "Command Aborted");
        throw new XFEApplicationException("The interrupt was aborted", XFEApplicationExceptionType.InterruptAborted);
      }

      // The auto-cancel notice is shown only when the continue condition is OnDuringInterrupt. The
      // ten minutes appear only in the message text, and this method keeps no timer for them.
      if (GetContinueCondition() == (int)ContinueCondition.OnDuringInterrupt)
      {
        WaitForUserAction("Assay will be canceled in 10 minutes if plate is not returned", true, ClientAttentionRequest.AssayAutoCancel);

        if (EndCurrentAction)
        {
          this.ControllerCommunication.PublishError("ControllerBase.RunInterrupt; End operation was asked");
          this.doControllerProtocolItemCompleted(ProtocolSubInstruction.Interrupt, "Command Aborted");
          throw new XFEApplicationException("The interrupt was aborted", XFEApplicationExceptionType.InterruptAborted);
        }
      }

      // From here the cell plate goes back in. Aborts in this part are reported as a LoadPlate
      // item with LoadPlateFailure rather than as an Interrupt.
      _controllerMotor.ZMotorPosition = MotorPosition.P0;

      do
      {

        MoveInfo info = new MoveInfo(MotorAxis.X, MotorPosition.P1, false, false, false);
        XFEMoveResultType eMoveResult = PerformeMove(info, false);
        if (eMoveResult != XFEMoveResultType.Success || EndCurrentAction)
        {
          this.ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
          doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
          throw new XFEApplicationException("Load Plate failure", XFEApplicationExceptionType.LoadPlateFailure);
        }

        WaitForUserAction("Please place the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.", true, ClientAttentionRequest.PlateLoadRequest);

        if (EndCurrentAction)
        {
          this.ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
          doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
          throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
        }
      } while (_controllerMotor.XMotorPosition != MotorPosition.P1);

      // Barcode of the plate loaded before the pause, saved before LoadPlate handles the returned
      // plate, so the two can be compared by lot, serial and orientation.
      String _strPlateBarCode = ControllerBarcode.CurrentPlateBarcode;

      // Reset so that no earlier manual barcode request or entry carries into the reload.
      AskForBarcode = false;
      BarcodeFromUser = "";

      // Reload loop. Each pass runs LoadPlate, and the loop is left only through a break once the
      // plate is accepted, or through a throw. Retryable failures and pairing warnings prompt the
      // user and go round again.
      do
      {
        // After loading, the parameterless barcode getters are compared with the overloads given
        // _strPlateBarCode, so the plate that came back is checked against the one that left.
        XFELoadPlateResultType eResult = this.LoadPlate(true);
        // A plate whose barcode cannot be read is accepted here as Success, so an unreadable barcode
        // never stops the reload by itself. The comparison below then runs on whatever the barcode
        // reader reports.
        if (eResult == XFELoadPlateResultType.eNoPlateBarcode)
        {
          eResult = XFELoadPlateResultType.Success;
        }

        if (eResult == XFELoadPlateResultType.Success)
        {
          string strPlateBarcodeLot = ControllerBarcode.GetPlateLot();
          string strPlateBarcodeSerial = ControllerBarcode.GetPlateSerial();
          string strPlateBarcodeOrientation = ControllerBarcode.GetPlateOrientation();

          string strCurrentPlateBarcodeLot = ControllerBarcode.GetPlateLot(_strPlateBarCode);
          string strCurrentPlateBarcodeSerial = ControllerBarcode.GetPlateSerial(_strPlateBarCode);
          string strCurrentPlateBarcodeOrientation = ControllerBarcode.GetPlateOrientation(_strPlateBarCode);
          ControllerBarcode.GetPlateType();

          // A differing lot or serial gives eInvalidPlate. For example, the same lot with serial
          // 17 instead of 12 fails here. Orientation is compared only when both match, giving
          // eInvalidPlateRotation. Both cases are made retryable, and string.Equals treats two
          // null fields as equal.
          if ( ( !string.Equals(strPlateBarcodeLot, strCurrentPlateBarcodeLot) ) ||
               ( !string.Equals(strPlateBarcodeSerial, strCurrentPlateBarcodeSerial) ) )
          {
            eResult = XFELoadPlateResultType.eInvalidPlate;
            ActionCanBeRetried = true;
          }
          else if (!string.Equals(strPlateBarcodeOrientation, strCurrentPlateBarcodeOrientation))
          {
            eResult = XFELoadPlateResultType.eInvalidPlateRotation;
            ActionCanBeRetried = true;
          }
        }

        if (eResult != XFELoadPlateResultType.Success)
        {
          // Maps the failure to the prompt type shown to the user. A result not listed in the
          // switch leaves attention at None.
          ClientAttentionRequest attention = ClientAttentionRequest.None;
          switch (eResult)
          {
            case XFELoadPlateResultType.eArmJammed:             // Xmotor
              attention = ClientAttentionRequest.ErrorArmStuckEngagingHydrationPlate;
              break;
            case XFELoadPlateResultType.eDoorStuck:             // Xmotor
              attention = ClientAttentionRequest.ErrorDoorStuck;
              break;
            case XFELoadPlateResultType.eDoorTimedOut:          // Xmotor
              attention = ClientAttentionRequest.ErrorDoorTimedOut;
              break;
            case XFELoadPlateResultType.eTimedOut:              // Xmotor
              attention = ClientAttentionRequest.MotorTimeout;
              break;
            case XFELoadPlateResultType.ePlateNotInserted:      // Zmotor
              attention = ClientAttentionRequest.ZMotorJammed;
              break;
            case XFELoadPlateResultType.ePlateJammed:           // Zmotor
              attention = ClientAttentionRequest.ZMotorJammed;
              break;
            case XFELoadPlateResultType.eTimedOutZmotor:        // Zmotor
              // A Z-motor timeout gets its prompt from GetRequestForMovementError and is always
              // made retryable.
              attention = GetRequestForMovementError(false);
              ActionCanBeRetried = true;
              break;
            case XFELoadPlateResultType.eNoPlateBarcode:        // Barcode
              attention = ClientAttentionRequest.ErrorReadingPlateBarcode;
              break;
            case XFELoadPlateResultType.ePlateBarcodeIsInvalid: // Barcode
              attention = ClientAttentionRequest.ErrorParsingPlateBarcode;
              break;
            case XFELoadPlateResultType.eInvalidPlate:          // Barcode
              attention = ClientAttentionRequest.ErrorPlateBarcode;
              break;
            case XFELoadPlateResultType.eInvalidPlateRotation:  // Barcode
              attention = ClientAttentionRequest.ErrorPlateOrientation;
              break;
            case XFELoadPlateResultType.ePlateNotRecognized:    // XfeAssayPlateService
              attention = ClientAttentionRequest.ErrorPlateBarcodeUnrecognized;
              ActionCanBeRetried = true;
              break;
            case XFELoadPlateResultType.eExceededPlateConsumableLifeTime:
              attention = ClientAttentionRequest.PlateExceeded;
              break;
            case XFELoadPlateResultType.eInvalidPlateSerialNumber:
              attention = ClientAttentionRequest.PlateSerialNotMatch;
              break;
          }

          // ActionCanBeRetried is a shared member. Outside the cases set above, it keeps whatever
          // value it already had, and nothing in this method clears it, so once it is true, later
          // failures in the same reload also take the retry path.
          if (ActionCanBeRetried)
          {
            string strError = "";
            strError = "Load Plate Failure" + XFELoadPlateResult.XFELoadPlateResultDescription(eResult);

            // For the door-stuck prompts, the loop moves Z to P0 and X to P1, shows the error, and
            // repeats until X reports P1. For any other attention value, the error is shown once.
            do
            {
              if (attention == ClientAttentionRequest.ErrorDoorStuckWhileClosing || attention == ClientAttentionRequest.ErrorDoorStuckWhileOpening)
              {
                // To load the cell plate, the pump head axis should be moved on the absolute zero before loading cell plate.
                ControllerMotor.ZMotorPosition = MotorPosition.P0;
                if (EndCurrentAction)
                {
                  this.ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                  doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, strError);
                  throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
                }

                ControllerMotor.XMotorPosition = MotorPosition.P1;

                if (EndCurrentAction)
                {
                  this.ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                  doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, strError);
                  throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
                }
              }

              // Shows the failure description together with the mapped attention request.
              RequestDisplayError("Load Plate Failure", XFELoadPlateResult.XFELoadPlateResultDescription(eResult), attention);

              if (EndCurrentAction)
              {
                this.ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, strError);
                throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
              }

              if ((attention == ClientAttentionRequest.ErrorDoorStuckWhileClosing || attention == ClientAttentionRequest.ErrorDoorStuckWhileOpening)
                  && _controllerMotor.XMotorPosition == MotorPosition.P1)
              {
                break;
              }

            } while ((attention == ClientAttentionRequest.ErrorDoorStuckWhileClosing) || (attention == ClientAttentionRequest.ErrorDoorStuckWhileOpening));

            // After a door-stuck retry, continue in this do-while(true) re-runs the body, going
            // straight to another LoadPlate.
            if (attention == ClientAttentionRequest.ErrorDoorStuckWhileClosing)
            {
              continue;
            }
            else if (attention == ClientAttentionRequest.ErrorDoorStuckWhileOpening)
            {
              continue;
            }
            else if (AskForBarcode)
            {
              // The user is asked to enter a plate barcode. eResult is still a failure, so the
              // pairing block below is skipped and the loop reloads.
              WaitForUserAction("Asking For plate barcode", true, ClientAttentionRequest.AskForInputOrderNumber, "Please input a plate barcode");

              if (EndCurrentAction)
              {
                this.ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, strError);
                throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
              }
            }
            else
            {
              // Otherwise X returns to P1 and the user is prompted until X reports P1.
              // AskForBarcode is read again on each pass, so if it changes during a prompt, the
              // failure message replaces the plain load prompt.
              do
              {
                _controllerMotor.XMotorPosition = MotorPosition.P1;

                if (EndCurrentAction)
                {
                  this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
                  throw new XFEApplicationException("Load Plate failure", XFEApplicationExceptionType.LoadPlateFailure);
                }

                if (AskForBarcode)
                {
                  WaitForUserAction("Load Plate Failure : " + XFELoadPlateResult.XFELoadPlateResultDescription(eResult), false, attention, attention.ToString());
                }
                else
                {
                  WaitForUserAction("Please place the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.", true, ClientAttentionRequest.PlateLoadRequest, "Error");
                }

                if (EndCurrentAction)
                {
                  this.ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                  this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
                  throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
                }
              } while (_controllerMotor.XMotorPosition != MotorPosition.P1);
            }
          }
          else
          {
            // A non-retryable failure is shown, closed as a LoadPlate item with its description,
            // and thrown without a second attempt.
            RequestDisplayError("Load Plate Failure", XFELoadPlateResult.XFELoadPlateResultDescription(eResult), attention);

            string strError = "Load Plate Failure" + XFELoadPlateResult.XFELoadPlateResultDescription(eResult);
            this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, strError);
            throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
          }
        }

        if (eResult == XFELoadPlateResultType.Success)
        {
          // Checks the pairing of the loaded cartridge and plate from their lots, serials and the
          // current orientation.
          CartridgePlatePairingResult pairingResult = CartridgeBarcodeService.CanPairCartridgeAndPlate(_controllerBarcode.GetCartridgeLot(), _controllerBarcode.GetCartridgeSerial(), _controllerBarcode.GetPlateLot(), _controllerBarcode.GetPlateSerial(), false, _controllerBarcode.GetCurrentOrientation());
          // In simulation, and for ExpirationWarning or FinalUseOfCartridge, the pairing is
          // forced to NoPairingErrors. As a result the ExpirationWarning case and the last-use warning
          // below are never reached through these values.
          if (SimulationMode || pairingResult == CartridgePlatePairingResult.ExpirationWarning || pairingResult == CartridgePlatePairingResult.FinalUseOfCartridge)
          {
            pairingResult = CartridgePlatePairingResult.NoPairingErrors;
          }

          // Flags derived from the pairing result: isAttention means prompt and possibly reload,
          // and isLoadPlateError means a hard failure. Results not in the switch, NoPairingErrors
          // among them, leave both false, so the plate is accepted.
          XFELoadPlateResultType failureCode = XFELoadPlateResultType.Success;
          bool isLoadPlateError = false;
          bool isAttention = false;
          ClientAttentionRequest eAllowContinuation = ClientAttentionRequest.None;
          switch (pairingResult)
          {
            case CartridgePlatePairingResult.PlateExpired:
              isAttention = true;
              break;
            case CartridgePlatePairingResult.ExpirationWarning:
              isLoadPlateError = true;
              failureCode = XFELoadPlateResultType.eNoPlateBarcode;
              eAllowContinuation = ClientAttentionRequest.ErrorReadingPlateBarcode;
              break;
            case CartridgePlatePairingResult.MismatchWrongOrientation:
              isAttention = true;
              break;
            case CartridgePlatePairingResult.FinalUseOfCartridge:
              isAttention = true;
              break;
            case CartridgePlatePairingResult.MismatchNotUniqueCartridgeMissing:
            case CartridgePlatePairingResult.UniqueIdMismatch:
              isAttention = true;
              failureCode = XFELoadPlateResultType.ePlateBarcodeIsInvalid;
              eAllowContinuation = ClientAttentionRequest.ErrorParsingPlateBarcode;
              break;
          }

          // A hard pairing failure shows the mapped prompt, closes the LoadPlate item with the
          // failure text and throws, with no reload.
          if (isLoadPlateError)
          {
            WaitForUserAction("Load Plate Failure", false, eAllowContinuation, XFELoadPlateResult.XFELoadPlateResultDescription(failureCode));
            doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Load Plate Failure" + XFELoadPlateResult.XFELoadPlateResultDescription(failureCode));
            throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
          }
          
          // No warning applies, so the plate is accepted and the reload loop ends.
          if (isAttention == false)
          {
            break;
          }

          // The last-use warning is shown once. A valid rotation then finishes loading, while
          // PlateExpired goes on to the orientation prompt and a reload.
          if (pairingResult == CartridgePlatePairingResult.FinalUseOfCartridge || pairingResult == CartridgePlatePairingResult.PlateExpired)
          {
            WaitForUserAction("Warning! This is the last time this cartridge can be used. Press OK to continue.", false, ClientAttentionRequest.PlateSerialMatch);            
            if (EndCurrentAction)
            {
              this.ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
              this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
              throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
            }

            if (pairingResult == CartridgePlatePairingResult.FinalUseOfCartridge)
            {
              break;
            }
          }

          // Wrong orientation and an expired plate both get the eject prompt. They then go on to
          // the reload unless IgnoreError is set.
          if (pairingResult == CartridgePlatePairingResult.MismatchWrongOrientation || pairingResult == CartridgePlatePairingResult.PlateExpired)
          {
            WaitForUserAction("The plate is not in the right orientation. Press OK to eject the plate, Cancel to Abort", true, ClientAttentionRequest.WrongPlateOrientation);
            if (EndCurrentAction)
            {
              this.ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
              this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
              throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
            }
          }

          // Pairing mismatches between cartridge and plate get their own prompt and then follow
          // the same reload path.
          if (pairingResult == CartridgePlatePairingResult.MismatchNotUniqueCartridgeMissing || pairingResult == CartridgePlatePairingResult.UniqueIdMismatch)
          {
            WaitForUserAction("Pairing problem between the plate and cartridge", true, ClientAttentionRequest.ErrorParsingPlateBarcode);
            if (EndCurrentAction)
            {
              this.ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
              this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
              throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
            }
          }

          // IgnoreError accepts the plate despite the warning just shown, skipping the reload.
          if (IgnoreError)
          {
            break;
          }
          // Moves X to P1 and asks for the plate until X reports P1. The outer loop then calls
          // LoadPlate again and repeats every check.
          do
          {
            _controllerMotor.XMotorPosition = MotorPosition.P1;

            if (EndCurrentAction)
            {
              this.ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
              this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
              throw new XFEApplicationException("Load Plate failure", XFEApplicationExceptionType.LoadPlateFailure);
            }

            WaitForUserAction("Please place the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.", true, ClientAttentionRequest.PlateLoadRequest, "Error");

            if (EndCurrentAction)
            {
              this.ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
              this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
              throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
            }
          } while (_controllerMotor.XMotorPosition != MotorPosition.P1);
        }

      } while (true);

      // Loop count and the mix and wait durations come from configuration. The durations are in
      // minutes and are converted with TimeSpan.FromMinutes.
      int iLoopCount = ConfigurationService.Get<int>(ConfigurationSetting.EquilibrateLoopCount);
      int iMixTime = ConfigurationService.Get<int>(ConfigurationSetting.EquilibrateMixTimeMinutes);
      int iWaitTime = ConfigurationService.Get<int>(ConfigurationSetting.EquilibrateWaitTimeMinutes);
      // Measure time is 0 s, so RunEquilibrate skips its measure step, which needs a positive
      // duration, on every pass. Only mix and wait run.
      int iMeasureTime = 0 * 60;

      // Both flags are false, so this equilibration neither increments barcode usage nor sends
      // basic assay info.
      bool IncreaseUsage = false;
      bool FirstMeasure = false;
      this.RunEquilibrate(iLoopCount, TimeSpan.FromMinutes(iMixTime), TimeSpan.FromMinutes(iWaitTime), TimeSpan.FromMinutes(iMeasureTime), ref IncreaseUsage, ref FirstMeasure);

      // The Interrupt item is closed only after equilibration returns. If RunEquilibrate throws,
      // that exception leaves here without this completion.
      doControllerProtocolItemCompleted(ProtocolSubInstruction.Interrupt, "");
    }

    /// <summary>
    /// Applies a protocol temperature step, reported as a ChangeAssaySettings item. The tray
    /// setpoint and the heater on/off state are written to the controller only when they differ
    /// from the current values, and both are always recorded in _TemperatureMonitoringInfo. There
    /// are no abort checks, so once started the step runs to completion unless a setter throws.
    /// </summary>
    public virtual void RunTemperature(int CommandIndex, bool HeaterStatus, double Target)
    {
      TraceHelper.WriteInfo("ControllerBase.RunTemperature; RunTemperature was called");

      ActionEngine Control = new ActionEngine("Temperature", ControllerMonitoring, this.ControllerLCD);
      Control.StartActionProgressMode("Temperature", -1);

      DateTime cdtStart = DateTime.Now;
      TimeSpan timeSinceAssayStart = cdtStart - _protocolStartTime;

      CControllerProtocolItemStatus controllerProtocolItemStatus = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.ChangeAssaySettings, timeSinceAssayStart, cdtStart, CommandIndex, "Temperature", 0);
      doControllerNextProtocolItem(controllerProtocolItemStatus);

      // This is an exact double comparison. A target of 37.0 against a current 37.0 skips the
      // write, while 37.0 against 36.999 writes it.
      if (_controllerTemperature.CurrentTrayTargetTemperature != Target)
      {
        _controllerTemperature.TrayHeaterSetTemperature = Target;
      }

      // The requested values are recorded even when no write was needed, so the monitoring info
      // always reflects the last command.
      _TemperatureMonitoringInfo.TemperatureTarget = Target;
      _TemperatureMonitoringInfo.HeaterStatus = HeaterStatus;

      if (_controllerTemperature.TrayHeaterStatus != HeaterStatus)
      {
        _controllerTemperature.TrayHeaterStatus = HeaterStatus;
      }

      doControllerProtocolItemCompleted(ProtocolSubInstruction.ChangeAssaySettings, "");
    }

    /// <summary>
    /// Runs loopCount passes of mix, wait and optional measure. Each length is truncated to whole
    /// seconds and skipped when it is zero. IncreaseUsage and FirstMeasure are one-shot ref flags:
    /// each is acted on at most once per call and then reset to false for the caller. An instrument
    /// fault or an abort closes the Equilibrate item and throws. A loopCount of 0 or less still
    /// opens and closes the item with nothing run.
    /// </summary>
    public virtual void RunEquilibrate(int loopCount, TimeSpan mixTime, TimeSpan waitTime, TimeSpan  measureTime, ref bool IncreaseUsage, ref bool FirstMeasure)
    {
      TraceHelper.WriteInfo("ControllerBase.RunEquilibrate; RunEquilirate was called {0} {1} {2} {3}", loopCount, mixTime, waitTime, measureTime);

      DateTime cdtStart = DateTime.Now;
      TimeSpan timeSinceAssayStart = cdtStart - _protocolStartTime;

      // Reported with command index 0, whereas the other two methods pass their CommandIndex
      // through.
      CControllerProtocolItemStatus controllerProtocolItemStatus = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.Equilibrate, timeSinceAssayStart, cdtStart, 0, "Equilibrate", 0);
      doControllerNextProtocolItem(controllerProtocolItemStatus);

      // The caller's flag is cleared after the increment, so a later call with the same variable
      // does not increment again.
      if (IncreaseUsage == true)
      {
        this.IncreaseBarcodeUsage();
        IncreaseUsage = false;
      }

      long mixTimeSeconds;
      // The plate type is read once and drives the agitation settings for every pass.
      String strPlateType = _controllerBarcode.GetPlateType();
      for (int i = 0; i < loopCount; i++)
      {
        // The cast truncates. A mix of 2.5 minutes gives 150 s, and 90.9 s gives 90 s. Anything
        // under one second becomes 0 and skips the mix.
        mixTimeSeconds = (long)mixTime.TotalSeconds;
        TraceHelper.WriteInfo("ControllerBase.RunEquilibrate; Mix {0}", mixTimeSeconds);

        int customspeed = 0;
        int customstrokelength = 0;
        // If Mix throws, AutoSave stays false, because nothing here restores it on an exception.
        _controllerMotor.AutoSave = false; // pause the auto save until the agitator is back to default
        // A value of 0 from PlateService, or a plate type it does not know, keeps the current
        // agitation setting for that parameter.
        if (PlateService.IsPlateTypeAvailable(strPlateType))
        {
          customspeed = PlateService.MixSpeedFromPlateType(strPlateType);
          customstrokelength = PlateService.MixStrokeLengthFromPlateType(strPlateType);
        }
        if (customspeed != 0)
        {
          _controllerMotor.AgitationSpeed = customspeed;
        }
        if (customstrokelength != 0)
        {
          _controllerMotor.AgitationStrokeLength = customstrokelength;
        }
        if (mixTimeSeconds > 0)
        {
          this.Mix(mixTimeSeconds);
        }
        // Only the parameters that were changed are restored, from the Agitator section of the
        // instrument configuration. This relies on that configuration being XfeConfigurationData.
        if (customspeed != 0)
        {
          _controllerMotor.AgitationSpeed = (this._configurationService.InstrumentConfigurationData as XfeConfigurationData).Agitator.Speed;
        }
        if (customstrokelength != 0)
        {
          _controllerMotor.AgitationStrokeLength = (this._configurationService.InstrumentConfigurationData as XfeConfigurationData).Agitator.StrokeLength;
        }
        _controllerMotor.AutoSave = true;
        // A true result from MonitorInstrument ends the step with MixFailure, checked before the
        // abort flag.
        if (MonitorInstrument(false))
        {
          this.ControllerCommunication.PublishError("ControllerBase.RunEquilibrate; Monitor Instrument returned true");
          doControllerProtocolItemCompleted(ProtocolSubInstruction.Equilibrate, "Command Aborted");
          throw new XFEApplicationException("Mix Not completed", XFEApplicationExceptionType.MixFailure);
        }

        if (EndCurrentAction)
        {
          this.ControllerCommunication.PublishError("ControllerBase.RunEquilibrate; End Operation was asked");
          // On abort, waits for the Z axis to stop before closing the item and throwing.
          _controllerMotor.WaitWhileMoving(MotorAxis.Z);
          this.doControllerProtocolItemCompleted(ProtocolSubInstruction.Equilibrate, "Command Aborted");
          throw new XFEApplicationException("Mix Not completed", XFEApplicationExceptionType.MixFailure);
        }

        // The same variable is reused for the wait duration, truncated to whole seconds like the
        // mix.
        mixTimeSeconds = (long)waitTime.TotalSeconds;
        TraceHelper.WriteInfo("ControllerBase.RunEquilibrate; Wait {0}", mixTimeSeconds);

        if (mixTimeSeconds > 0)
        {
          this.Wait(mixTimeSeconds);
        }

        if (EndCurrentAction)
        {
          this.ControllerCommunication.PublishError("ControllerBase.RunEquilibrate; End operation was called");
          this.doControllerProtocolItemCompleted(ProtocolSubInstruction.Equilibrate, "Command Aborted");
          throw new XFEApplicationException("Wait Not completed", XFEApplicationExceptionType.WaitFailure);
        }

        mixTimeSeconds = (long)measureTime.TotalSeconds;

        if (mixTimeSeconds > 0)
        {
          TraceHelper.WriteInfo("ControllerBase.RunEquilibrate; Measure {0}", mixTimeSeconds);

          // The measure duration in whole seconds is passed along with the calibration
          // descriptors.
          MeasureInfo measureInformation = new MeasureInfo(CalibrationConfig.Descriptors, mixTimeSeconds, 800, false, false, false, false);

          // Calibration date and barcodes go to the assay before the first measure only, and the
          // caller's flag is then cleared.
          if (FirstMeasure == true)
          {
            this.SendBasicInfoToAssay(_Calibration.CalibrationDate, _controllerBarcode.CurrentCartridgeBarcode, _controllerBarcode.CurrentPlateBarcode);
            FirstMeasure = false;
          }

          ExecuteMeasure(measureInformation);
          // The assay is saved before the abort check, so data from a measure that is then aborted
          // is still saved.
          this.doSaveAssay(false);

          if (EndCurrentAction)
          {
            this.ControllerCommunication.PublishError("ControllerBase.RunEquilibrate; End operation was called");
            this.doControllerProtocolItemCompleted(ProtocolSubInstruction.Equilibrate, "Command Aborted");
            throw new XFEApplicationException("Wait Not completed", XFEApplicationExceptionType.WaitFailure);
          }

          // Marks the latest measure and the newest rate span as valid. This needs RateSpans to
          // hold at least one entry after the measure.
          _LastMeasureIsValid = true;
          _currentAssay.AssayDataSet.RateSpans[_currentAssay.AssayDataSet.RateSpans.Count - 1].ValideRate = true;
        }
      }

      // Closed with an empty message only when every pass finished without an abort or fault.
      doControllerProtocolItemCompleted(ProtocolSubInstruction.Equilibrate, "");
    }

    #endregion

  }
}
