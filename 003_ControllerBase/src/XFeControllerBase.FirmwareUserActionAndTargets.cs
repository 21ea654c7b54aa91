/*
 * Adds to the controller class the operations that trim the current assay's last repeat, check
 * assay and firmware compatibility, load S19 firmware onto the motor and EO boards, and answer
 * user prompts. A firmware load goes from LoadFirmwareFile to IsFirmwareCompatible and then
 * LoadFirmwareOnBoard for each board. LoadFirmwareOnBoard switches the link to 9600 baud for the
 * bootloader, restores the saved rate afterwards and reports progress through FirmwareLoadEvent.
 * The user-action methods share EndCurrentAction, ForceStop, PreviousAttentionRequestArgs and
 * requestPauseCompletedManualResetEvent, and they set their flags before signalling the event.
 * Event handlers turn motor, door, injection and busy notifications into tray and probe statuses,
 * recorded injections or attention requests, while the calibration members read and persist
 * CalibrationConfig and per-analyte calibration data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using TimeSpan = System.TimeSpan;
using XFE.Infrastructure.Diagnostics;
using Xfe.Instrument.Controller.Exceptions;
using XFE.Infrastructure.Exceptions;
using Xfe.Instrument.Controller.Enums;

namespace ControllerBase
{
  public abstract partial class XFeControllerBase
  {
    #region Methods

    #region Assay Management
    /// <summary>
    /// Remove the last repeat
    /// </summary>
    public void DeleteLastMeasurementInCurrentAssay()
    {
      TraceHelper.WriteDebug("ControllerBase.DeleteLastMeasurementInCurrentAssay; Deleting last measurement");
      // The last rate span is the repeat to drop, and its tick range is inclusive, so Start 10 and
      // End 14 remove five plate tick data sets at indexes 10 to 14. The tick data goes first
      // because the span's indexes are needed to find it. With no rate spans, RepeatId is -1 and
      // the indexer throws.
      int RepeatId = _currentAssay.AssayDataSet.RateSpans.Count - 1;
      int NumberOfmeasurementToRemove = _currentAssay.AssayDataSet.RateSpans[RepeatId].EndTickIndex - _currentAssay.AssayDataSet.RateSpans[RepeatId].StartTickIndex + 1;
      _currentAssay.AssayDataSet.PlateTickDataSets.RemoveRange(_currentAssay.AssayDataSet.RateSpans[RepeatId].StartTickIndex, NumberOfmeasurementToRemove);

      // remove Repeat
      _currentAssay.AssayDataSet.RateSpans.RemoveAt(RepeatId);
    }
    #endregion Assay Management
    #region Miscellaneous
    /// <summary>
    /// Compatible only when the assay is a non-null XfeAssay whose plate has exactly the EO
    /// controller's rows and columns per analyte; any other IXfeAssay implementation fails the cast
    /// and is rejected.
    /// </summary>
    public bool IsAssayCompatible(IXfeAssay theAssay)
    {
      if (null == theAssay)
      {
        return false;
      }

      XfeAssay TheAssay = theAssay as XfeAssay;
      if (null == TheAssay)
      {
        return false;
      }

      if (ControllerEO.NumColumnsPerAnalyte != TheAssay.Plate.ColumnCount)
      {
        return false;
      }

      if (ControllerEO.NumRowsPerAnalyte != TheAssay.Plate.RowCount)
      {
        return false;
      }

      return true;
    }

    public double GetMinimumFirmware(BoardAddress Board)
    {
      // The motor board minimum comes from the monitoring controller; every other board address,
      // EO boards included, uses the EO controller's minimum.
      if (Board == BoardAddress.MotorBoard)
      {
        return ControllerMonitoring.MinimumFirmware;
      }
      return ControllerEO.MinimumFirmware;
    }

    public virtual double GetRevisionFromS19File(string FileName)
    {
      // The base version reads nothing from the file and returns 0; derived controllers may
      // override it.
      return 0;
    }
    public string GetPartNumberFromS19FileName(string FileName)
    {
      // Only the bare file name is parsed, so any directory part is ignored. Names shorter than 14
      // characters give an empty string, which matches neither board part number in
      // LoadFirmwareFile. Otherwise characters 0-5 and 7-9 are joined and index 6 is skipped, so a
      // name starting "101565_251" gives "101565251".
      string BareFileName = Path.GetFileName(FileName);
      if (BareFileName.Length < 14)
      {
        return "";
      }
      return BareFileName.Substring(0, 6) + BareFileName.Substring(7, 3);
    }

    public double GetRevisionFromS19FileName(string FileName)
    {
      // Names shorter than 21 characters give revision 0. The hardware digit sits at index 12 and
      // the two software digits at 15-16, combined as hardware plus software/100, so '3' and "07"
      // give 3.07. Non-digits in those places make the parse throw FormatException.
      string BareFileName = Path.GetFileName(FileName);
      if (BareFileName.Length < 21)
      {
        return 0;
      }
      int HwRevision = int.Parse(BareFileName.Substring(12, 1));
      int SwRevision = Convert.ToInt32(BareFileName.Substring(15, 2));
      return HwRevision + (SwRevision / 100.0);
    }

    /// <summary>
    /// Force Reload the EEPROM to defsault values and display a modal dialog
    /// </summary>
    public void ReloadEEPROMDefaults()
    {
      // The calling thread is blocked for 5 s after the reload before LoadingDefaultValues is
      // published for the motor board with info 1. LoadFirmwareFile repeats this same sequence
      // after a motor board load.
      ControllerCommunication.ReloadEEPROM();
      Thread.Sleep(5000);

      EventAggregator.GetEvent<FirmwareLoadEvent>().Publish(new LoadFirmwareChange(LoadFirmwareChangeType.LoadingDefaultValues, BoardAddress.MotorBoard, 1));
    }

    public virtual bool LoadFirmwareFile(string FileName, bool askUserInput = true)
    {
      TraceHelper.WriteInfo("ControllerBase.LoadFirmwareFile; LoadFirmwareFile Board = {0}", FileName);
      // The part number picks the board. A file whose part number is neither the motor board's nor
      // the EO board's loads nothing and returns false.
      string PartNumber = GetPartNumberFromS19FileName(FileName);
      if (PartNumber == "101565251") //MB
      {
        if (!IsFirmwareCompatible(FileName, BoardAddress.MotorBoard))
        {
          // An incompatible file fails the load: true means failure, as LoadFirmwareOnBoard returns.
          return true;
        }

        // Motor board loads pass ForcePowerCycle false, so the already-on-chip check runs and the
        // power-off step is skipped.
        bool CompleteLoad = LoadFirmwareOnBoard(BoardAddress.MotorBoard, FileName, false, askUserInput);
        if (!CompleteLoad)
        {
          // LoadFirmwareOnBoard returns true on failure, so this runs after a completed motor board
          // load: it restores EEPROM defaults and waits 5 s before announcing the defaults reload.
          this.ControllerCommunication.ReloadEEPROM();
          Thread.Sleep(5000);
          EventAggregator.GetEvent<FirmwareLoadEvent>().Publish(new LoadFirmwareChange(LoadFirmwareChangeType.LoadingDefaultValues, BoardAddress.MotorBoard, 1));
        }
        return CompleteLoad;
      }
      if (PartNumber == "101567251") //EO
      {
        if (!IsFirmwareCompatible(FileName, BoardAddress.EOBoard1))
        {
          return true;
        }

        // Board addresses are cast from 1..NumEOBoards, so the EO board enum values must start at
        // 1 and be consecutive. The loop stops at the first board that returns true (failure), so
        // later boards are skipped after a failure.
        for (int Board = 1; Board <= ControllerEO.NumEOBoards; Board++)
        {
          // EO loads pass ForcePowerCycle true, which skips the already-on-chip check and runs the
          // power-off step for each board.
          if (LoadFirmwareOnBoard((BoardAddress)Board, FileName, true, askUserInput))
          {
            return true;
          }
        }
        return false;
      }
      // Reached for unrecognised part numbers, including names too short to hold one.
      return false;
    }
    /// <summary>
    /// Check if the file corresponds to the board, partnumber and revision
    /// </summary>
    /// <param name="FileName">The S19 firmware file name</param>
    /// <param name="Board">The BoardAddress to load this firmware to</param>
    /// <returns>false if not compatible</returns>
    public virtual bool IsFirmwareCompatible(string FileName, BoardAddress Board)
    {
      TraceHelper.WriteInfo("ControllerBase.IsFirmwareCompatible; IsFirmwareCompatible Board = {0}", FileName);
      // The board must match the part number: the motor board needs the motor part number and EO
      // boards 1 and 2 need the EO one, while any other board address passes this check with any
      // part number.
      string PartNumber = GetPartNumberFromS19FileName(FileName);

      if (!String.Equals(PartNumber, "101565251") && Board == BoardAddress.MotorBoard)
      {
        return false;
      }

      if (!String.Equals(PartNumber, "101567251"))
      {
        if (Board == BoardAddress.EOBoard1 || Board == BoardAddress.EOBoard2)
        {
          return false;
        }
      }

      // The revision is checked against the minimum chosen by part number, not by Board, so every
      // file that is not the motor board part is compared with the EO minimum. With a minimum of
      // 2.05, revision 2.04 fails. A name too short to hold a revision gives 0 and fails any
      // positive minimum.
      double Revision = GetRevisionFromS19FileName(FileName);

      if (String.Equals(PartNumber, "101565251"))
      {
        if (GetMinimumFirmware(BoardAddress.MotorBoard) > Revision)
        {
          return false;
        }
      }
      else
      {
        if (GetMinimumFirmware(BoardAddress.EOBoard1) > Revision)
        {
          return false;
        }
      }
      return true;
    }

    public virtual bool IsEOFirmwareCompatible(bool DisplayMessage = false)
    {
      // The base version accepts any EO firmware and ignores DisplayMessage.
      TraceHelper.WriteInfo("ControllerBase.IsEOFirmwareCompatible; returning true");    
      return true;
    }

    /// <summary>
    /// Every early exit returns true, and the last return passes on the loader's result. Once past
    /// the checks, the calling thread sleeps 1 s, 4 s and 2 s around the load, plus any time spent
    /// waiting on the user.
    /// </summary>
    public virtual bool LoadFirmwareOnBoard(BoardAddress Board, string FileName, bool ForcePowerCycle = false, bool askUserInput = true)
    {
      TraceHelper.WriteInfo("ControllerBase.LoadFirmwareOnBoard; LoadFirmwareOnBoard Board = {0}, File = {1} force = {2}", Board.ToString(), FileName, ForcePowerCycle.ToString());

      // ensure that we have a communication with the instrument
      // then retrieve current board revision
      int CurrentBaudRate = ControllerCommunication.BaudRate;
      // Fetched once and reused for every progress and result notice of this load.
      FirmwareLoadEvent FwLoadEvent = EventAggregator.GetEvent<FirmwareLoadEvent>();

      // is the instrument connected
      if (!ControllerCommunication.Connected)
      {
         // A lost link is reported twice: an FwLoadAborted notice with info 1, then an exception,
         // so callers get no return value in this case.
         FwLoadEvent.Publish(new LoadFirmwareChange(LoadFirmwareChangeType.FwLoadAborted, Board, 1));
         throw new XFEInstrumentControllerException("Lost communication", XFEInstrumentControllerExceptionType.LostCommunication);
      }


      // The result is discarded; IsFirmwareCompatible works out the part number again.
      GetPartNumberFromS19FileName(FileName);
      double NewRevision = GetRevisionFromS19FileName(FileName);

        // check revision compatibility 
        if (!IsFirmwareCompatible(FileName, Board))
        {
          if (askUserInput)
            RequestDisplayError("Load Firmware Failure", "Revision is not compatible.", ClientAttentionRequest.RequestUser);
          // Incompatible files are reported with info 2, which sets them apart from the info 1
          // aborts.
          FwLoadEvent.Publish(new LoadFirmwareChange(LoadFirmwareChangeType.FwLoadAborted, Board, 2));
          return true;
        }
        if (Board == BoardAddress.MotorBoard)
        {
          // A file equal to or older than the running motor board firmware asks for confirmation
          // with info 4, so 3.07 over 3.07 counts as not newer.
          if (NewRevision <= ControllerCommunication.FirmwareRevision)
          {
            LoadFirmwareChange ConfirmationChange = new LoadFirmwareChange(LoadFirmwareChangeType.AskForConfirmation, Board, 4);
            FwLoadEvent.Publish(ConfirmationChange);
            if (askUserInput)
            {
              WaitForUserAction("Firmware is not newer. Load it anyway?", true, ClientAttentionRequest.ConfirmationNotNewerRevision, "", true);
              // EndCurrentAction is set by AbortAction or ContinueAction(true), so aborting at
              // this prompt cancels the load. The same notice object is then republished as
              // FwLoadCancelled with info 1.
              if (EndCurrentAction)
              {
                ConfirmationChange.Type = LoadFirmwareChangeType.FwLoadCancelled;
                ConfirmationChange.Info = 1;
                FwLoadEvent.Publish(ConfirmationChange);
                return true;
              }
            }
            else
            {
              // Without user input, a not-newer file is never loaded; the notice becomes
              // FwNotNewer and the method exits.
              ConfirmationChange.Type = LoadFirmwareChangeType.FwNotNewer;
              ConfirmationChange.Info = 1;
              FwLoadEvent.Publish(ConfirmationChange);
              return true;
            }
          }
        }
        else //EO Board
        {
          // EO revisions are read per board, so each board in LoadFirmwareFile's loop is compared
          // with its own current firmware.
          if (NewRevision <= ControllerCommunication.GetEOFirmwareRevision(Board))
          {
            LoadFirmwareChange ConfirmationChange = new LoadFirmwareChange(LoadFirmwareChangeType.AskForConfirmation, Board, 4);
            FwLoadEvent.Publish(ConfirmationChange);
            if (askUserInput)
            {
              WaitForUserAction("Firmware is not newer. Load it anyway?", true, ClientAttentionRequest.ConfirmationNotNewerRevision, "", true);
              if (EndCurrentAction)
              {
                ConfirmationChange.Type = LoadFirmwareChangeType.FwLoadCancelled;
                ConfirmationChange.Info = 1;
                FwLoadEvent.Publish(ConfirmationChange);
                return true;
              }
            }
            else
            {
              ConfirmationChange.Type = LoadFirmwareChangeType.FwNotNewer;
              ConfirmationChange.Info = 1;
              FwLoadEvent.Publish(ConfirmationChange);
              return true;
            }
          }
        }

      // check if the firmware already is on chip
      if (!ForcePowerCycle && _controllerLoader.PrepareLoadFirmwareOnBoard(Board, FileName))
      {
        // With ForcePowerCycle set, the && short-circuits and PrepareLoadFirmwareOnBoard is never
        // called, as for every EO load from LoadFirmwareFile.
        FwLoadEvent.Publish(new LoadFirmwareChange(LoadFirmwareChangeType.FwLoadAborted, Board, 1));

        return true;
      }

      //close connection then open and set changed parameters to start bootloader mode
      ControllerCommunication.Disconnect();
      // The bootloader link runs at 9600 baud. The previous rate was saved in CurrentBaudRate
      // before any checks and is restored after the load.
      ControllerCommunication.BaudRate = 9600;
      ControllerCommunication.Connect();
      Thread.Sleep(1000);

      // display message to turn off power
      if (!(Board == BoardAddress.MotorBoard) | ForcePowerCycle)
      {
        // Reached for every EO board and for forced loads. The single | evaluates both operands
        // but gives the same result as ||. A motor board load without force goes straight to the
        // fixed 4 s wait with no prompt.
        FwLoadEvent.Publish(new LoadFirmwareChange(LoadFirmwareChangeType.LoadingDefaultValues, Board, 1));

        if (askUserInput)
        {
          WaitForUserAction("Please press OK then turn the power off to the instrument and wait 5 seconds.", false, ClientAttentionRequest.TurnPowerOffBeforeBootload, "", true);
        }
      }
      //wait until the power is off
      Thread.Sleep(4000);

      // Runs after the fixed 4 s wait, whether or not the user was prompted.
      bool FirmwareOk = _controllerLoader.LoadFirmware(Board, FileName, ForcePowerCycle);
      //close connection then open and set changed parameters to re-start standard mode
      ControllerCommunication.Disconnect();

      // The saved baud rate is restored and followed by a 2 s pause, whatever the loader returned.
      ControllerCommunication.BaudRate = CurrentBaudRate;
      ControllerCommunication.Connect();

      Thread.Sleep(2000);
      return FirmwareOk;
    }

    #endregion Miscellaneous
    #region User Action

    /// <summary>
    /// Replace the internal waiting lock
    /// </summary>
    public void AbortAction()
    {
      // When abort is not available, an abort request only resumes like ContinueAction(false).
      // That call also does nothing while the door is closing automatically.
      if (!_abortAvailable)
      {
        ContinueAction(false);
      }
      else
      {
        TraceHelper.WriteInfo("ControllerBase.AbortAction; Abort was called");
        if (_calibrating)
        {
          // Both calibration engines are stopped, whichever one is running.
          AutoLEDCalibrationEngine.AbortCalibration();
          AutoZeroCalibrationEngine.AbortCalibration();
        }

        // Set before the event is signalled; LoadFirmwareOnBoard reads it after its confirmation
        // prompt to cancel the load.
        EndCurrentAction = true;
        TraceHelper.WriteInfo("ControllerBase.AbortAction; AbortAction was called 2");
        // In some action we need to stop the motor other are not interrupted
        if (!_controllerMotor.DoWaitWhileMoving)
          _controllerMotor.StopMotors();
        if (_controllerMotor.AgitateStatus)
        {
          // An interrupted agitation is cleared and ended with EndAction(true, -1).
          _controllerMotor.AgitateStatus = false;
          // we need to send an end Action in case we abort a scanning action
          EndAction(true, -1);
        }
        _controllerMotor.ForceStop = true;
          PreviousAttentionRequestArgs = null;
          // Setting the ManualResetEvent releases any thread waiting on it, and it stays set until
          // reset. Every resume method here ends with these same two steps.
          requestPauseCompletedManualResetEvent.Set();
      }
    }

    /// <summary>
    /// Act lika a timeout on request, will return waitfor action with an "Abort"
    /// </summary>
    public void ContinueAction(bool Abort = false)
    {
      // Ignored while the door is closing automatically, so neither the open-door timer nor the
      // event is touched.
      if (_controllerMotor.AutomaticClosing)
      { return; }
      _controllerMotor.EndOpenDoorTimer();
      TraceHelper.WriteInfo("ControllerBase.ContinueAction; ContinueAction was called {0}", Abort);
        if (Abort)
        {
          // An abort through this path sets the end flags but, unlike AbortAction, leaves the
          // motors and any calibration running.
          EndCurrentAction = true;
          _controllerMotor.ForceStop = true;
        }

        PreviousAttentionRequestArgs = null;
        requestPauseCompletedManualResetEvent.Set();
      }

    /// <summary>
    /// Set a code to be returned to as a return value for the waitforuseraction method
    /// Not used in this dll
    /// </summary>
    /// <param name="Condition">the value of the condition</param>
    public void SetContinueCondition(int Condition)
    {
      _continueCondition = Condition;
    }

    /// <summary>
    /// Return the condition associated with the waitforuseraction return value
    /// </summary>
    public int GetContinueCondition()
    {
      // Reading clears the stored value, so each condition is returned once: after
      // SetContinueCondition(3), the first call returns 3 and the next returns 0.
      int ret = _continueCondition;
      _continueCondition = 0;
      return ret;
    }

    public void PauseAssay()
    {
      // Only flags the interruption, and only while a protocol runs and no end is pending; the
      // event is not signalled.
      if (!EndCurrentAction && RunningProtocol)
        NeedToInterruptAssay = true;
    }

    /// <summary>
    /// Using the current wait method, act as a continue method
    /// </summary>
    public void IgnoreErrorInAction()
    {
      if (_controllerMotor.AutomaticClosing)
      { return; }
      _controllerMotor.EndOpenDoorTimer();
      TraceHelper.WriteInfo("ControllerBase.IgnoreErrorInAction; IgnoreErrorInAction was called");

      // Set before the event is signalled, behind the same AutomaticClosing gate as
      // ContinueAction.
      IgnoreError = true;

        PreviousAttentionRequestArgs = null;
        requestPauseCompletedManualResetEvent.Set();
      }

      /// <summary>
      /// Using the current wait method, account for a succesful barcode lookup
      /// </summary>
      public bool SetBarcodeAndContinueAction(string Barcode)
    {
      // Returns true when the call is ignored because the door is closing automatically, and false
      // once the barcode is stored and the event signalled.
      if (_controllerMotor.AutomaticClosing)
        return true;
      TraceHelper.WriteInfo("ControllerBase.SetBarcodeAndContinueAction; SetBarcodeAndContinueAction was called : {0}", Barcode);

      BarcodeFromUser = Barcode;
      _controllerMotor.EndOpenDoorTimer();

        PreviousAttentionRequestArgs = null;
        requestPauseCompletedManualResetEvent.Set();
      return false;
    }

    /// <summary>
    /// Once the request to open the tray for the manual input of barcode is done we can chose ton open or close the door
    /// </summary>
    public bool SetOpenTrayForBarcode(bool open)
    {
      XFE.Infrastructure.Diagnostics.TraceHelper.WriteInfo("ControllerBase.SetOpenTrayForBarcode; Openning Tray for barcode {0}", open.ToString());
      // Uses the same return convention as SetBarcodeAndContinueAction but only sets flags:
      // ForceStop is cleared and the tray request recorded, without signalling the event.
      if (_controllerMotor.AutomaticClosing)
      { return true; }
      _controllerMotor.ForceStop = false;
      _needToOpenTray = true;
      _openTrayForBarcode = open;
      return false;
    }
    /// <summary>
    /// Using the current wait method, account for the absence of a barcode
    /// </summary>
    public void EnableManualBarcodeInput()
    {
      TraceHelper.WriteInfo("ControllerBase.EnableManualBarcodeInput; EnableManualBarcodeInput was called");

      // Unlike the other resume methods, this one is not gated on AutomaticClosing and leaves the
      // open-door timer alone.
      AskForBarcode = true;

        PreviousAttentionRequestArgs = null;
        requestPauseCompletedManualResetEvent.Set();
      }

    #endregion User Action

    #region Controller Events

    /// <summary>
    /// Handler for new automatic door close event.
    /// </summary>
    void myAutomaticDoorCloseEventHandler(object sender, AutomaticDoorCloseEventArgs e)
    {
      // TimeLeft encodes the phase: above 0 is the countdown, 0 the closing itself, -1 a closed
      // door and -2 a reset; other negative values raise nothing.
      if (e.TimeLeft > 0)
        doWaitForUserAction("Door Will Be close to prevent temperature lost. Press Continue, Reset or Cancel", true, XFE.Infrastructure.Events.ClientAttentionRequest.AutomaticDoorClosingCountDown, null);
      else if (e.TimeLeft == 0)
        doWaitForUserAction("Please wait door is closing to prevent temperature loss.", false, XFE.Infrastructure.Events.ClientAttentionRequest.AutomaticDoorClosing, null);
      else if (e.TimeLeft == -1)
        doWaitForUserAction("Door was closed to prevent temperature loss. Press Ok to re-open the door.", false, XFE.Infrastructure.Events.ClientAttentionRequest.AutomaticDoorClosingAction, null);
      else if (e.TimeLeft == -2)
        doWaitForUserAction("", false, XFE.Infrastructure.Events.ClientAttentionRequest.AutomaticDoorCloseReset, null);
    }

    void myMotorStateEventHandler(object sender, MotorStateChangeEventArgs e)
    {
      // Set only for a stopped motor whose status is neither Arrived nor Disconnected.
      bool Error = false;

      // X axis events drive the tray status and Z axis events the probe status; events on other
      // axes are ignored.
      switch (e.Axis)
      {
        case MotorAxis.X:
          XFE.Infrastructure.Events.DeviceStatusChangeEventType TrayType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.UnknownTray;
          if (!e.Moving)
          {
            if (e.Status == MotorStatus.Arrived)
            {
              // Arrival at any position not listed here leaves the status UnknownTray.
              switch (e.Position)
              {

                case MotorPosition.Open:
                  TrayType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.TrayOpenHere;
                  break;
                case MotorPosition.Closed:
                  TrayType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.TrayClosedHere;
                  break;
                case MotorPosition.Loading:
                  TrayType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.TrayLoadingHere;
                  break;
              }
            }
            else if (e.Status == MotorStatus.Disconnected)
            {
              TrayType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.TrayDisconnected;
            }
            else //we need to display the new error
            {
              Error = true;
              // Error statuses without a mapping keep UnknownTray but still report Error true.
              switch (e.Status)
              {
                case MotorStatus.TimedOut: TrayType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.TrayElapsedTimedOut; break;
                case MotorStatus.Stalled: TrayType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.TrayStalled; break;
                case MotorStatus.Aborted: TrayType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.TrayAborted; break;
                case MotorStatus.Failed: TrayType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.TrayFailed; break;
                default: break;
              }
            }
          }
          else
          {
            if (RunningProtocol)
              TrayType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.TrayMovingDuringExperiment;
            else
              TrayType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.TrayMovingInactivity;
          }
          XFETrayMonitor.SetStatus(TrayType, Error, false, XFEMotorErrorDescription.MotorErrorDescription(e.Status));
          break;

        case MotorAxis.Z:
          XFE.Infrastructure.Events.DeviceStatusChangeEventType ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.UnknownProbes;
          //detect moving first to take in account READ (only pass one time)
          if (!e.Moving)
          {
            //store status
            if (e.Status == MotorStatus.Arrived)
            {
              switch (e.Position)
              {
                case MotorPosition.Down:
                  ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesDownHere;
                  break;
                case MotorPosition.Up:
                  ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesUpHere;
                  break;

                case MotorPosition.PurgeUp:
                // Both purge-up and hyper positions report the probes as at the clean position.
                case MotorPosition.Hyper:
                  ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesCleanHere;
                  break;

                case MotorPosition.Read:
                  ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesReadHere;
                  break;

                case MotorPosition.PurgeDown:
                  ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesPurgeDownHere;
                  break;

              }
            }
            else if (e.Status == MotorStatus.Disconnected)
            {
              ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesDisconnected;
            }
            else //we need to display the new error
            {
              Error = true;
              switch (e.Status)
              {
                case MotorStatus.TimedOut: ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesElapsedTimedOut; break;
                case MotorStatus.Stalled: ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesStalled; break;
                case MotorStatus.Aborted: ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesAborted; break;
                case MotorStatus.Failed: ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesFailed; break;
                default: break;
              }
            }
          }
          else //we need to take "Agitate into account then
          {
            if (RunningProtocol)
              ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesMovingDuringExperiment;
            else
              ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesMovingInactivity;
            // Agitation overrides both the protocol and the inactivity moving types.
            if (e.Agitating)
              ProbesType = XFE.Infrastructure.Events.DeviceStatusChangeEventType.Agitating;
          }
          XFEProbesMonitor.SetStatus(ProbesType, Error, CartridgeDetected, XFEMotorErrorDescription.MotorErrorDescription(e.Status));
          break;
      }

    }

    void myInjectionEventHandler(object sender, ControllerNewInjectionEventArgs e)
    {
      // Injections are recorded only during a protocol, timed in minutes from the experiment
      // start, so an injection 90 s in is stored at 1.5.
      if (RunningProtocol)
      {
        TimeSpan Time = DateTime.Now - CurrentData.ExperimentStartTime;
        XFECore.CXFEInjectionInfo Info = new XFECore.CXFEInjectionInfo(Time.TotalMinutes, e.Port);
        CurrentData.AddInjection(Info);
      }
    }
    public double GetCurrentTrayTemperature()
    {
      // Returns the last stored reading rather than a fresh measurement.
      return _lastTrayTemperature;
    }

    public void SetAutozeroParameters(int DefaultOffset, int TargetEmission)
    {
      AutoZeroCalibrationEngine.DefaultOffset = DefaultOffset;
      AutoZeroCalibrationEngine.TargetEmission = TargetEmission;
    }

    void myBusyStatusChangedEventHandler(object sender, ControllerBusyStatusChangedEventArgs e)
    {
      if (e.NewStatus)
        doWaitForUserAction("", false, ClientAttentionRequest.InstrumentBusy, null);
      else
        doWaitForUserAction("", false, ClientAttentionRequest.InstrumentReady, null);
    }

    #endregion Controller Methods

    #region Controller Calibrations

    public void SetLEDTarget(String AnalyteName, long Target)
    {
      // The target goes to the slot matching the analyte's position in
      // ControllerEO.GetAvailableAnalytes, while GetLEDTarget searches
      // CalibrationConfig.Descriptors, so both lists must share one order. An unknown analyte
      // changes nothing, but the settings are still saved.
      int Index = 0;
      foreach (string Analyte in ControllerEO.GetAvailableAnalytes())
      {
        if (AnalyteName == Analyte)
        {
          CalibrationConfig.LEDTargets[Index] = Target;
          _controllerEO.AdjustHighGain(AnalyteName, Target);
          break;
        }
        ++Index;
      }
      InstrumentType.SaveCalibrationSettings();
    }

    public long GetLEDTarget(String AnalyteName)
    {
      int Index = 0;
      // Names match exactly and case-sensitively; an unknown analyte gives 0.
      foreach (string LocalAnalyteName in CalibrationConfig.Descriptors)
      {
        if (String.Equals(LocalAnalyteName, AnalyteName))
        {
          return CalibrationConfig.LEDTargets[Index];
        }
        Index++;
      }
      return 0;
    }

    public long GetDarkOffsetTarget(String AnalyteName)
    {
      // The analyte name is ignored; every analyte shares the one dark target.
      return CalibrationConfig.DarkTarget;
    }

    public void SetDarkOffsetTarget(long Target)
    {
      // The target is saved first, then passed to the autozero engine together with the current
      // default offset, both cast to int.
      CalibrationConfig.DarkTarget = Target;
      InstrumentType.SaveCalibrationSettings();
      SetAutozeroParameters((int)CalibrationConfig.AutozeroDefault, (int)Target);
    }
    public long GetDefaultOffsetTarget()
    {
      return CalibrationConfig.AutozeroDefault;
    }

    public void SetDefaultOffsetTarget(int Default)
    {
      CalibrationConfig.AutozeroDefault = Default;
      InstrumentType.SaveCalibrationSettings();
      // Refresh autozero and write parameters to EEPROM
      SetAutozeroParameters(Default, (int)CalibrationConfig.DarkTarget);
    }

    public void SetLedValueInCalibration(String AnalyteName, int Row, int Column, int LedValue)
    {
      // LED values are stored row-major: with 12 columns per analyte, row 2 column 3 lands at
      // index 27.
      Calibration.GetCalibrationData(AnalyteName).LEDValues[(Row * ControllerEO.NumColumnsPerAnalyte) + Column] = LedValue;
    }

    public void SetOffsetInCalibration(String AnalyteName, int Channel, int Offset)
    {
      Calibration.GetCalibrationData(AnalyteName).Offsets[Channel] = Offset;
    }

    public double CalibrationValidityPercentage
    {
      get
      {
        return CalibrationConfig.ValidityPercentage;
      }
      set
      {
        // Each change is persisted at once through SaveCalibrationSettings, as in
        // CalibrationMaximumLED.
        CalibrationConfig.ValidityPercentage = value;
        InstrumentType.SaveCalibrationSettings();
      }
    }

    public int CalibrationMaximumLED
    {
      get
      {
        return CalibrationConfig.MaximumLED;
      }
      set
      {
        CalibrationConfig.MaximumLED = value;
        InstrumentType.SaveCalibrationSettings();
      }
    }
    #endregion Controller Calibrations

    #region Controller Firmware Management

    public object GetCurrentCalibrationValue(String AnalyteName, String Name, int Index = 0)
    {
      // Names match case-insensitively. An unknown name, or an index at or beyond the list's
      // count, gives a boxed int 0, so callers get either the list element or 0. "calibrationdone"
      // ignores Index.
      switch (Name.ToLower())
      {
        case "offset":
          if (Index < Calibration.GetCalibrationData(AnalyteName).Offsets.Count)
          {
            return Calibration.GetCalibrationData(AnalyteName).Offsets[Index];
          }
          break;
        case "darkemission":
          if (Index < Calibration.GetCalibrationData(AnalyteName).DarkEmissions.Count)
          {
            return Calibration.GetCalibrationData(AnalyteName).DarkEmissions[Index];
          }
          break;
        case "ledvalue":
          if (Index < Calibration.GetCalibrationData(AnalyteName).LEDValues.Count)
          {
            return Calibration.GetCalibrationData(AnalyteName).LEDValues[Index];
          }
          break;
        case "emission":
          if (Index < Calibration.GetCalibrationData(AnalyteName).Emissions.Count)
          {
            return Calibration.GetCalibrationData(AnalyteName).Emissions[Index];
          }
          break;
        case "initialreferencedelta":
          if (Index < Calibration.GetCalibrationData(AnalyteName).InitialReferenceDeltas.Count)
          {
            return Calibration.GetCalibrationData(AnalyteName).InitialReferenceDeltas[Index];
          }
          break;
        case "calibrationdone":
          return Calibration.GetCalibrationDone(AnalyteName);
        case "ledcalibrationquality":
          if (Index < Calibration.GetCalibrationData(AnalyteName).LEDCalibrationQuality.Count)
          {
            return Calibration.GetCalibrationData(AnalyteName).LEDCalibrationQuality[Index];
          }
          break;
        case "validoffsetcalibration":
          if (Index < Calibration.GetCalibrationData(AnalyteName).ValidOffsetCalibrations.Count)
          {
            return Calibration.GetCalibrationData(AnalyteName).ValidOffsetCalibrations[Index];
          }
          break;
      }
      return 0;
    }
    public bool DoWeHaveCalibrationData(Object BoardToCalibrate)
    {
      // BoardToCalibrate must be a CalibrationInfo, or the cast throws InvalidCastException. The
      // result is true only when every listed analyte has data with LED calibration done, and an
      // empty list gives true.
      foreach (string AnalyteName in ((CalibrationInfo)BoardToCalibrate).AnalytesToCalibrate)
      {
        if (!Calibration.DataExist(AnalyteName)) return false;
        if (!Calibration.GetCalibrationData(AnalyteName).LEDCalibrationDone) return false;
      }
      return true;
    }
    public string CheckCalibration(Object BoardToCalibrate)
    {
      List<string> Analytes = ((CalibrationInfo)BoardToCalibrate).AnalytesToCalibrate;
      StringBuilder InvalidCalib = new StringBuilder("Please note that ");
      int numInvalid = 0;
      int numWellsPerAnalyte = _controllerEO.NumWellsPerAnalyte;
      foreach (string Analyte in Analytes)
      {
        int numInvalidInAnalyte = 0;
        // Only the first NumWellsPerAnalyte quality entries of each analyte are checked.
        for (int well = 0; well < numWellsPerAnalyte; ++well)
        {
          if (Calibration.GetCalibrationData(Analyte).LEDCalibrationQuality[well] == CalibrationQuality.Fail) ++numInvalidInAnalyte;
        }
        if (numInvalidInAnalyte > 0)
        {
          numInvalid += numInvalidInAnalyte;
          // " and " is added only when an earlier analyte already had failures: 1 failed well in A
          // and then 3 in B gives "Please note that (1) well failed A calibration and (3) wells
          // failed B calibration."
          if (numInvalid > numInvalidInAnalyte) InvalidCalib.Append(" and ");
          string wells = numInvalidInAnalyte > 1 ? "wells" : "well";
          InvalidCalib.Append(String.Format("({0}) {1} failed {2} calibration", numInvalidInAnalyte, wells, Analyte));
        }
      }
      if (numInvalid > 0) InvalidCalib.Append(".");
      // With no failures the result is an empty string, which callers can test for.
      return (numInvalid > 0) ? InvalidCalib.ToString() : string.Empty;
    }
    #endregion Controller Firmware Management
    #endregion Methods
  }
}
