/*
 * Runs the plate-loading step of a protocol run and reports protocol progress. RunLoadPlate
 * announces the LoadPlate item through doControllerNextProtocolItem, then moves the tray and
 * prompts the user. It calls LoadPlate repeatedly until the plate passes the barcode, type and
 * cartridge-pairing checks, then closes the item with doControllerProtocolItemCompleted and raises
 * PlateLoadedEvent through doPlateLoaded. Each abort path checks EndCurrentAction after a move or
 * prompt, closes the item with a failure status and throws XFEApplicationException. Closing an
 * item also flushes the collected temperature alarms as start and complete pairs. The other
 * methods save the assay file and decide which instruction positions may be edited during a run.
 */
using System;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using Microsoft.Practices.ServiceLocation;
using Xfe.Instrument.Controller.Exceptions;
using Xfe.Instrument.Controller.Enums;
using XFE.Infrastructure.Interfaces;
using System.Reflection;
using XFECore;

namespace ControllerBase
{
    public abstract partial class XFeControllerBase
    {
        #region Public
        /// <summary>
        /// This is a virtual function to run the load plate
        /// </summary>
        /// <param name="IncreaseUsage"></param>
        public virtual void RunLoadPlate(ref bool IncreaseUsage)
        {
            // On success IncreaseUsage is set to true only at the very end; every failure path
            // throws first and leaves it unchanged, so the caller can use it to decide whether to
            // count a usage.
            TraceHelper.WriteInfo("ControllerBase.RunLoadPlate; RunLoadPlate was called");
            // The action engine reports progress to the monitoring and LCD outputs; the -1 passed
            // to StartActionProgressMode is used here with no known total.
            ActionEngine Action = new ActionEngine("LoadPlate", this.ControllerMonitoring, this.ControllerLCD);
            Action.StartActionProgressMode("Load Plate", -1);
            DateTime CurrentTime = DateTime.Now;

            // Elapsed time is measured from _protocolStartTime, so the reported LoadPlate item
            // lines up with the other protocol items on the same run timeline.
            TimeSpan TimeSinceStart = CurrentTime - _protocolStartTime;
            CControllerProtocolItemStatus controllerProtocolItemStatus = new CControllerProtocolItemStatus(
            (int)ProtocolSubInstruction.LoadPlate,
            TimeSinceStart, CurrentTime, 0, "Load Plate", 0);


            // The LoadPlate item is announced before any motor moves or prompts, so each later
            // abort can close it with doControllerProtocolItemCompleted and a failure status.
            this.doControllerNextProtocolItem(controllerProtocolItemStatus);
            // Assigning the Z position property moves the Z axis to TUV before the user is asked
            // to get the plate ready.
            _controllerMotor.ZMotorPosition = MotorPosition.TUV;
            WaitForUserAction("Ready to load a plate. Press OK when ready or Cancel to abort run.", true, ClientAttentionRequest.PlateRequest_Event, "", true);
            // EndCurrentAction is checked after each prompt and move; when it is set, the item is
            // closed as "Command Aborted" and the run stops with a LoadPlateFailure exception.
            if (EndCurrentAction)
            {
                ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
                throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
            }
            // The tray is moved to X Position1 and the user is asked to place the plate; the pair
            // repeats until the X motor reports Position1 after the prompt.
            do
            {
                MoveInfo XMove = new MoveInfo(MotorAxis.X, MotorPosition.Position1, false, false, false);
                XFEMoveResultType Result = PerformeMove(XMove, false);
                // A failed move is handled the same way as a user abort, so a tray that cannot
                // reach Position1 ends the run.
                if (EndCurrentAction || Result != XFEMoveResultType.Success)
                {
                    ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                    doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
                    throw (new XFEApplicationException("Load Plate failure", XFEApplicationExceptionType.LoadPlateFailure));

                }

                WaitForUserAction("Please place the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.",
                                                    true, ClientAttentionRequest.PlateRequest, "", true);
                if (EndCurrentAction)
                {
                    ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                    doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
                    throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
                }

            } while (_controllerMotor.XMotorPosition != MotorPosition.Position1);

            // Barcode state is reset before the load attempts; AskForBarcode is later read to
            // choose between a barcode prompt and a plate re-presentation prompt.
            AskForBarcode = false;
            BarcodeFromUser = "";
            // This loop ends only by a break after a plate is accepted or by a thrown exception;
            // each failed but retryable attempt goes round again and calls LoadPlate once more.
            while (true)
            {
                XFELoadPlateResultType LoadResult = LoadPlate(true);
                // In simulation mode a barcode read failure is counted as success, so runs without
                // real barcodes can continue.
                if (LoadResult == XFELoadPlateResultType.LoadPlateBarcodeReadFailure && ControllerCommunication.SimulationMode)
                {
                    LoadResult = XFELoadPlateResultType.Success;
                }

                if (LoadResult == XFELoadPlateResultType.Success)
                {
                    string BarcodeType = ControllerBarcode.GetPlateType();
                    // A plate that loads but whose barcode type is G, E or D is turned into a
                    // not-supported result and marked retryable, so the user is asked for another
                    // plate.
                    if (string.Equals(BarcodeType, "G") ||
                        string.Equals(BarcodeType, "E") ||
                        string.Equals(BarcodeType, "D"))
                    {
                        LoadResult = XFELoadPlateResultType.LoadPlateNotSupportedPlate;
                        ActionCanBeRetried = true;
                    }
                }
                if (LoadResult != XFELoadPlateResultType.Success)
                {
                    // Results not listed in the switch keep EmptyEvent as the attention request
                    // that is shown with the error.
                    ClientAttentionRequest LoadAttentionRequest = ClientAttentionRequest.EmptyEvent;


                    // The switch maps each load result to the attention request shown to the user.
                    // Only the high-height and leak results, plus the not-supported case above,
                    // set ActionCanBeRetried here; other results rely on its current value.
                    switch (LoadResult)
                    {
                        case XFELoadPlateResultType.LoadPlateMovementFailure:
                            LoadAttentionRequest = ClientAttentionRequest.PlateMovementFailure;
                            break;
                        case XFELoadPlateResultType.LoadPlateCoverOpen:
                            LoadAttentionRequest = ClientAttentionRequest.PlateCoverOpen;
                            break;
                        case XFELoadPlateResultType.LoadPlateDetectionArmNoPlateFoundFailure:
                            LoadAttentionRequest = ClientAttentionRequest.PlateLeakPadFail;
                            break;
                        case XFELoadPlateResultType.LoadPlateDetectionArmPlateHeightMismatchFailure:
                            LoadAttentionRequest = ClientAttentionRequest.PlateHeightDetectionNoPlate;
                            break;
                        case XFELoadPlateResultType.LoadPlateDetectionArmHeightMaxHeightExceededFailure:
                            LoadAttentionRequest = ClientAttentionRequest.PlateHeightDetectionMaxHeight;
                            break;
                        case XFELoadPlateResultType.LoadPlateDetectionArmFailure:
                            LoadAttentionRequest = ClientAttentionRequest.PlateHeightDetectionMaxHeight;
                            break;
                        case XFELoadPlateResultType.LoadPlateBarcodeReadFailure:
                            LoadAttentionRequest = ClientAttentionRequest.PlateBarcode;
                            break;
                        case XFELoadPlateResultType.LoadPlatePairFailure:
                            LoadAttentionRequest = ClientAttentionRequest.PlateFailedPairing;
                            break;
                        case XFELoadPlateResultType.LoadPlateLowSurfaceFailure:
                            LoadAttentionRequest = ClientAttentionRequest.PlateLowSurfaceDetected;
                            break;
                        case XFELoadPlateResultType.LoadPlateNotSupportedPlate:
                            LoadAttentionRequest = ClientAttentionRequest.PlateNotSupported;
                            break;
                        case XFELoadPlateResultType.LoadPlateHighHeightFailure:
                            LoadAttentionRequest = GetRequestForMovementError(false);
                            ActionCanBeRetried = true;
                            break;
                        case XFELoadPlateResultType.LoadPlateLeakFailure:
                            LoadAttentionRequest = ClientAttentionRequest.PlateLeakDetected;
                            ActionCanBeRetried = true;
                            break;

                    }
                    // Retryable failures show the error and restart the load attempt. Other
                    // failures show the error once, close the item with "Load Plate Failure" plus
                    // the result description, and throw.
                    if (ActionCanBeRetried)
                    {
                        string LoadFailure = "";
                        // The failure text is the prefix followed directly by the description,
                        // with no separator, and is used as the item status on the aborts below.
                        LoadFailure = "Load Plate Failure" + XFELoadPlateResult.XFELoadPlateResultDescription(LoadResult);

                        // For the PlateLeakFail and PlateLowSurface requests, this loop homes Z,
                        // moves X to Position1 and shows the error, repeating until X is at
                        // Position1. For any other request the while condition is false, so the
                        // body runs once and only shows the error.
                        do
                        {
                            if (LoadAttentionRequest == ClientAttentionRequest.PlateLeakFail ||
                                LoadAttentionRequest == ClientAttentionRequest.PlateLowSurface)
                            {
                                // Z is homed before X is moved, so the tray travels with the Z
                                // axis out of the way.
                                ControllerMotor.ZMotorPosition = MotorPosition.Home;
                                if (EndCurrentAction)
                                {
                                    ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                                    doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, LoadFailure);
                                    throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
                                }
                                ControllerMotor.XMotorPosition = MotorPosition.Position1;
                                if (EndCurrentAction)
                                {
                                    ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                                    doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, LoadFailure);
                                    throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
                                }
                            }
                            RequestDisplayError("Load Plate Failure", XFELoadPlateResult.XFELoadPlateResultDescription(LoadResult), LoadAttentionRequest);
                            if (EndCurrentAction)
                            {
                                ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                                doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, LoadFailure);
                                throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
                            }
                            // The leak or low-surface loop ends as soon as X is back at Position1
                            // after the error has been acknowledged.
                            if ((LoadAttentionRequest == ClientAttentionRequest.PlateLeakFail ||
                                LoadAttentionRequest == ClientAttentionRequest.PlateLowSurface) && _controllerMotor.XMotorPosition == MotorPosition.Position1)
                            {
                                break;
                            }
                        } while (LoadAttentionRequest == ClientAttentionRequest.PlateLeakFail ||
                                LoadAttentionRequest == ClientAttentionRequest.PlateLowSurface);

                        // For these two requests the tray is already back at Position1, so the
                        // outer loop restarts at once and calls LoadPlate again with no further
                        // prompt.
                        if (LoadAttentionRequest == ClientAttentionRequest.PlateLeakFail)
                        {

                            continue;

                        }
                        if (LoadAttentionRequest == ClientAttentionRequest.PlateLowSurface)
                        {

                            continue;

                        }
                        // When AskForBarcode is set, the user is asked to enter a plate barcode
                        // and the outer loop then retries the load. Otherwise the tray is
                        // re-presented and the user is asked to place a plate.
                        if (AskForBarcode)
                        {
                            WaitForUserAction("Asking For plate barcode", true, ClientAttentionRequest.AskUserForPlateBarcode, "Please input a plate barcode", true);
                            if (EndCurrentAction)
                            {
                                ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                                doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, LoadFailure);
                                throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
                            }
                        }
                        else
                        {
                            // Repeats the move to Position1 and the prompt until the X motor
                            // reports Position1. The prompt text depends on AskForBarcode, which
                            // is read again on each pass.
                            do
                            {
                                _controllerMotor.XMotorPosition = MotorPosition.Position1;
                                // This abort closes the item as "Command Aborted" without
                                // publishing an error, unlike the other abort paths.
                                if (EndCurrentAction)
                                {
                                    doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
                                    throw (new XFEApplicationException("Load Plate failure", XFEApplicationExceptionType.LoadPlateFailure));
                                }
                                if (AskForBarcode)
                                {
                                    WaitForUserAction("Load Plate Failure : " + XFELoadPlateResult.XFELoadPlateResultDescription(LoadResult),
                                                false, LoadAttentionRequest, LoadAttentionRequest.ToString(), true);
                                }
                                else
                                {
                                    WaitForUserAction("Please place the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.",
                                                                          true, ClientAttentionRequest.PlateRequest, "error", true);
                                }
                                if (EndCurrentAction)
                                {
                                    ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                                    doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
                                    throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
                                }

                            } while (_controllerMotor.XMotorPosition != MotorPosition.Position1);

                        }
                    }
                    else
                    {
                        // Non-retryable path: the error is displayed before the item is closed and
                        // the exception is thrown, so the user sees the cause of the failed run.
                        // Example: LoadPlateCoverOpen with ActionCanBeRetried false shows
                        // PlateCoverOpen, then throws.
                        RequestDisplayError("Load Plate Failure", XFELoadPlateResult.XFELoadPlateResultDescription(LoadResult), LoadAttentionRequest);
                        string LoadFailure = "Load Plate Failure" + XFELoadPlateResult.XFELoadPlateResultDescription(LoadResult);
                        this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, LoadFailure);
                        throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
                    }

                }
                // Reached with Success only when the load and plate-type checks passed; retry
                // branches leave LoadResult as a failure and fall through to the next pass of the
                // outer loop.
                if (LoadResult == XFELoadPlateResultType.Success)
                {
                    // Pairing is checked from the lot and serial of both cartridge and plate plus
                    // the current orientation read from the barcode reader.
                    CartridgePlatePairingResult pairingResult = CartridgeBarcodeService.CanPairCartridgeAndPlate(_controllerBarcode.GetCartridgeLot(),
                        _controllerBarcode.GetCartridgeSerial(), _controllerBarcode.GetPlateLot(), _controllerBarcode.GetPlateSerial(),
                        false, _controllerBarcode.GetCurrentOrientation());

                    // Simulation mode ignores the pairing result, so the switch below takes the
                    // accepted path.
                    if (SimulationMode)
                    {
                        pairingResult = CartridgePlatePairingResult.NoPairingErrors;
                    }
                    // These locals start as "accept the plate"; the switch changes them only for
                    // the pairing results it lists.
                    XFELoadPlateResultType loadPlateResult = XFELoadPlateResultType.Success;
                    bool OutputMessage = false;
                    bool RetryPlate = false;
                    ClientAttentionRequest ClientMessage = ClientAttentionRequest.EmptyEvent;

                    // Results not listed here, including NoPairingErrors, leave OutputMessage false and end the
                    // retry loop with an accepted plate.
                    switch (pairingResult)
                    {
                        case CartridgePlatePairingResult.FinalUseOfCartridge:
                            OutputMessage = true;
                            break;
                        case CartridgePlatePairingResult.ExpirationWarning:
                            RetryPlate = true;
                            loadPlateResult = XFELoadPlateResultType.LoadPlateBarcodeReadFailure;
                            ClientMessage = ClientAttentionRequest.PlateBarcode;
                            break;
                        case CartridgePlatePairingResult.MismatchWrongOrientation:
                            OutputMessage = true;
                            break;
                        case CartridgePlatePairingResult.PlateExpired:
                            OutputMessage = true;
                            break;
                        case CartridgePlatePairingResult.MismatchNotUniqueCartridgeMissing:
                        case CartridgePlatePairingResult.UniqueIdMismatch:
                            OutputMessage = true;
                            loadPlateResult = XFELoadPlateResultType.LoadPlatePairFailure;
                            ClientMessage = ClientAttentionRequest.PlateFailedPairing;
                            break;
                    }
                    // Despite its name, RetryPlate ends the run. An ExpirationWarning shows a
                    // barcode-failure message, closes the item with that description and throws.
                    if (RetryPlate)
                    {
                        WaitForUserAction("Load Plate Failure", false, ClientMessage, XFELoadPlateResult.XFELoadPlateResultDescription(loadPlateResult), true);
                        this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Load Plate Failure" + XFELoadPlateResult.XFELoadPlateResultDescription(loadPlateResult));
                        throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
                    }
                    // A pairing result that needs no message accepts the plate and leaves the
                    // outer loop.
                    if (!OutputMessage)
                    {
                        break;
                    }
                    // FinalUseOfCartridge shows the last-use warning and, once the user confirms,
                    // accepts the plate. PlateExpired shows the same warning and then continues to
                    // the orientation prompt below.
                    if (pairingResult == CartridgePlatePairingResult.FinalUseOfCartridge ||
                        pairingResult == CartridgePlatePairingResult.PlateExpired)
                    {
                        WaitForUserAction("Warning! This is the last time this cartridge can be used. Press OK to continue.", false, ClientAttentionRequest.CartridgeLastUsage, "", true);
                        if (EndCurrentAction)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
                            throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
                        }
                        if (pairingResult == CartridgePlatePairingResult.FinalUseOfCartridge)
                        {
                            break;
                        }
                    }
                    // MismatchWrongOrientation and PlateExpired show the orientation prompt, whose
                    // OK leads to the eject-and-reload sequence below.
                    if (pairingResult == CartridgePlatePairingResult.MismatchWrongOrientation ||
                        pairingResult == CartridgePlatePairingResult.PlateExpired)
                    {
                        WaitForUserAction("The plate is not in the right orientation. Press OK to eject the plate, Cancel to Abort", true, ClientAttentionRequest.PlateBadOrientation, "", true);
                        if (EndCurrentAction)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
                            throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
                        }
                    }
                    // Both unique-ID mismatch results show the pairing prompt; confirming it leads
                    // on to IgnoreError or to the eject-and-reload sequence.
                    if (pairingResult == CartridgePlatePairingResult.UniqueIdMismatch ||
                        pairingResult == CartridgePlatePairingResult.MismatchNotUniqueCartridgeMissing)
                    {
                        WaitForUserAction("Pairing problem between the plate and cartridge", true, ClientAttentionRequest.PlateFailedPairing, "", true);
                        if (EndCurrentAction)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
                            throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
                        }
                    }
                    // With IgnoreError set, a plate with a pairing warning or mismatch is accepted
                    // as it is instead of being ejected.
                    if (IgnoreError)
                    {
                        break;
                    }

                    // Ejects the tray to X Position1 and asks for a plate until X reports
                    // Position1; the outer loop then calls LoadPlate again on the new plate.
                    do
                    {
                        _controllerMotor.XMotorPosition = MotorPosition.Position1;
                        if (EndCurrentAction)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
                            throw (new XFEApplicationException("Load Plate failure", XFEApplicationExceptionType.LoadPlateFailure));
                        }
                        WaitForUserAction("Please place the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.",
                                                                      true, ClientAttentionRequest.PlateRequest, "error", true);
                        if (EndCurrentAction)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Aborted");
                            throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure));
                        }
                    } while (_controllerMotor.XMotorPosition != MotorPosition.Position1);

                }

            }

            // The expiry check runs only when a plate barcode was read; an empty barcode skips it.
            if (ControllerBarcode.CurrentPlateBarcode.Length > 0)
            {
                if (ControllerBarcode.IsPlateExpired())
                {
                    // The user may go on with an expired plate; Cancel aborts the run here.
                    WaitForUserAction("Warning! This plate has expired. Expiration date = " + ControllerBarcode.GetExpirationDate().ToShortDateString() + ". Press OK to continue or Cancel to terminate run.", true, ClientAttentionRequest.PlateExpirationDateWarning, ControllerBarcode.GetExpirationDate().ToShortDateString(), false);
                    if (EndCurrentAction)
                    {

                        ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Was aborted");
                        throw (new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadCartridgeFailure));
                    }
                    // Reached only when the user confirmed using an expired plate, so the audit
                    // log records that the run went ahead with it.
                    ControllerCommunication.AddEntryToAuditLog(AuditLogEntryType.SET_PLATE_EXPIRED, "Plate is expired. Expiration date = " + ControllerBarcode.GetExpirationDate().ToShortDateString());
                }
            }

            // No status string is passed, so the item completes as "Success". This also flushes
            // any pending temperature alarms.
            doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate);
            // The plate type read from the barcode is passed on, and doPlateLoaded stores the
            // plate info in the assay before raising the event.
            doPlateLoaded(_controllerBarcode.GetPlateType());
            IncreaseUsage = true;
        }
        #endregion
        /// <summary>
        /// Blocks the calling thread while PauseProtocol is true, checking it again every 400 ms,
        /// and returns at once if it is false.
        /// </summary>
        public void PauseProtocolWhileEditing()
        {
            if (PauseProtocol)
            {
                // The handle is never signalled here, so WaitOne always runs its full 400 ms
                // timeout and serves only as a timed wait.
                EventWaitHandle ExitWait = new EventWaitHandle(false, EventResetMode.ManualReset);
                while (PauseProtocol)
                {
                    ExitWait.Reset();
                    ExitWait.WaitOne(400);


                }
            }
        }

        #region Protocol Items

        /// <summary>
        /// The function increases the usage of barcode
        /// </summary>
        public void IncreaseBarcodeUsage()
        {
            // Builds the plate barcode details from the current reader state. IsUserEntered is
            // false because the values come from the reader, not from manual entry.
            PlateBarcodeInfo plateBarcode = new PlateBarcodeInfo();

            plateBarcode.LotNumber = _controllerBarcode.GetPlateLot();
            plateBarcode.Orientation = _controllerBarcode.GetCurrentOrientation();
            plateBarcode.Type = _controllerBarcode.GetPlateType();
            plateBarcode.IsUserEntered = false;

            // The cartridge serial and lot, plus the plate serial and details, are passed so the
            // usage count is kept against that cartridge and plate.
            CartridgeBarcodeService.IncrementUsageCount(_controllerBarcode.GetCartridgeSerial(), _controllerBarcode.GetCartridgeLot(),
                                        _controllerBarcode.GetPlateSerial(), plateBarcode);
        }
        /// <summary>
        /// This is the next Protocol function
        /// </summary>
        /// <param name="ProtocolItemStatus"></param>
        /// <param name="AddToHistory"></param>
        public void doControllerNextProtocolItem(IControllerProtocolItemStatus ProtocolItemStatus, bool AddToHistory = true)
        {
            // Wraps the status in event args and publishes a ProtocolItemChange through the event
            // aggregator, optionally adding the item to the assay's command history.
            ControllerNextProtocolItemEventArgs e = new ControllerNextProtocolItemEventArgs(ProtocolItemStatus);
            TraceHelper.WriteDebug("ControllerBase.doControllerNextProtocolItem; OnNextProtocolItemEventHandler Thread {0} {1}",
                                Thread.CurrentThread.ManagedThreadId, e.ProtocolItemStatus.ProtocolIndex);

            ProtocolItemChangeEvent_BG Event = EventAggregator.GetEvent<ProtocolItemChangeEvent_BG>();
            int LoopCounter = 0;
            // Only the first loop status entry is reported. Example: counters [2, 5] give
            // LoopCounter 2; a null or empty list leaves 0.
            if (e.ProtocolItemStatus.LoopStatus != null && e.ProtocolItemStatus.LoopStatus.Count() > 0)
            {
                LoopCounter = e.ProtocolItemStatus.LoopStatus.ElementAt(0).Counter;
            }
            TimeSpan KineticTimeSpan = TimeSpan.Zero;
            // Kinetic time is measured from the creation time of the first raw data entry, but
            // only once the assay has plate tick data; before that it stays zero.
            if (_currentAssay.AssayDataSet.PlateTickDataSets.Count() > 0)
            {
                KineticTimeSpan = DateTime.Now - _RawData.RawData[0].CreationTime;
            }
            // The change is tagged with the current assay file name; ProtocolIndex casts the
            // status's integer index back to ProtocolSubInstruction.
            ProtocolItemChange protocolItemChange = new ProtocolItemChange(this._currentAssay.FileName)
            {
                TimeSinceStart = e.ProtocolItemStatus.TimeSinceStart,
                Instruction = e.ProtocolItemStatus.CommandCount,
                LoopStatus = LoopCounter,
                ProtocolIndex = (ProtocolSubInstruction)e.ProtocolItemStatus.ProtocolIndex,
                KineticTimeSpan = KineticTimeSpan,
                EstimateDuration = e.ProtocolItemStatus.Duration
            };
            TraceHelper.WriteInfo("ControllerBase.doControllerNextProtocolItem; Controller publishing Protocol Item Change Event: {0},{1},{2}",
                                                protocolItemChange.TimeSinceStart, protocolItemChange.Instruction, protocolItemChange.ProtocolIndex);
            Event.Publish(protocolItemChange);
            // AddToHistory defaults to true, so callers must pass false to publish a change
            // without adding it to the assay's command history.
            if (AddToHistory)
            {
                AddCommandHistoryToAssay(e);
            }
        }
        /// <summary>
        /// Handlers receive the instruction, its completion time and the status text for each
        /// completed protocol item, including replayed temperature alarms.
        /// </summary>
        public delegate void ControllerProtocolItemCompletedEventHandler(Object sender, ControllerProtocolItemCompletedEventArgs e);
        public event ControllerProtocolItemCompletedEventHandler ControllerProtocolItemCompletedEvent;
        /// <summary>
        /// StatusString is read with Length, so it must not be null; an empty string becomes
        /// "Success". HistoryIndex is passed on to the history update for the main item.
        /// </summary>
        public void doControllerProtocolItemCompleted(ProtocolSubInstruction Instruction, string StatusString = "", int HistoryIndex = -1)
        {
            DateTime CompletionTime = DateTime.Now;
            if (StatusString.Length == 0)
            {
                StatusString = "Success";
            }
            SendControlerProtocolItemCompleted(Instruction, CompletionTime, StatusString, HistoryIndex);

            // Each alarm collected since the last completion is replayed as a TemperatureAlarm
            // item: first announced through doControllerNextProtocolItem, then completed with an
            // in-range or out-of-range message.
            foreach(AlarmData alarm in _TemperatureMonitoringInfo.Alarms)
            {
                // The alarm item uses the alarm's own time, not the current time, so it sits at
                // the right point on the run timeline.
                TimeSpan TimeSinceStart = alarm.AlarmTime - _protocolStartTime;

                CControllerProtocolItemStatus controllerProtocolItemStatus = new CControllerProtocolItemStatus(
                (int)ProtocolSubInstruction.TemperatureAlarm,
                TimeSinceStart, alarm.AlarmTime, 0, "Temperature Alarm", 0);

                doControllerNextProtocolItem(controllerProtocolItemStatus);

                // Only the BackInRange and OutOfRange statuses get a completion; an alarm with
                // another status is announced but not completed.
                if (alarm.Status == TemperatureStatus.BackInRange)
                {
                    SendControlerProtocolItemCompleted(ProtocolSubInstruction.TemperatureAlarm, alarm.AlarmTime, "Temperature is back in accepted range");
                } else if (alarm.Status == TemperatureStatus.OutOfRange)
                {
                    SendControlerProtocolItemCompleted(ProtocolSubInstruction.TemperatureAlarm, alarm.AlarmTime, "Temperature is outside the accepted range");
                }
            }
            // Clearing the list after the replay means each alarm is reported once, attached to
            // the next completed protocol item.
            _TemperatureMonitoringInfo.Alarms.Clear();
        }
        private void SendControlerProtocolItemCompleted(ProtocolSubInstruction Instruction, DateTime CompletionTime, string StatusString, int HistoryIndex = -1)
        {
            // Records the completion in the assay via SetProtocolItemCompeted, then raises
            // ControllerProtocolItemCompletedEvent if there are subscribers.
            ControllerProtocolItemCompletedEventArgs e = new ControllerProtocolItemCompletedEventArgs(Instruction, CompletionTime, StatusString);

            // The completion is stored before the event is raised, so handlers see history that
            // already includes it.
            SetProtocolItemCompeted(e, HistoryIndex);
            if (ControllerProtocolItemCompletedEvent != null)
            {
                ControllerProtocolItemCompletedEvent(this, e);
            }
        }
        #endregion

        #region Run Assay
        /// <summary>
        /// This is triegger to save Assay file
        /// </summary>
        /// <param name="Final"></param>
        public void doSaveAssay(bool Final)
        {
            // Saving is skipped entirely while RunningTests is true.
            if (RunningTests == true)
            {
                return;
            }
            TraceHelper.WriteDebug("ControllerBase.doSaveAssay; DoSaveAssayNotification: Final {0} ", Final.ToString());

            // Intermediate saves rewrite the runtime file; the final save converts it into an
            // analysis file in the assays directory and keeps the resulting file name.
            if (Final == false)
            {
                FileManager.SaveRuntimeFile(_currentAssay);
            }
            else
            {
                _CurrentResultFileName = FileManager.ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(_currentAssay);
            }
        }
        #endregion

        #region PlateLoaded
        /// <summary>
        /// Handlers receive the plate type read from the barcode once a plate has been accepted.
        /// </summary>
        public delegate void PlateLoadedEventHandler(Object sender, XFEPlateLoadedEventArgs e);
        public event PlateLoadedEventHandler PlateLoadedEvent;

        public void doPlateLoaded(string PlateType)
        {
            // Plate info is written to the assay before subscribers are told the plate is loaded.
            SendPlateInfoToAssay();
            if (PlateLoadedEvent != null)
            {
                XFEPlateLoadedEventArgs args = new XFEPlateLoadedEventArgs(PlateType);
                PlateLoadedEvent(this, args);
            }
        }

        #endregion

        /// <summary>
        /// Positions are 1-based. Position 1 can never be deleted, and a position past the end is
        /// refused. Example: with 3 instructions, position 4 gives 4 - 1 = 3 &gt;= 3, so false.
        /// </summary>
        public bool CanDeleteInstruction(int InstructionPosition)
        {
            if (InstructionPosition == 1)
                return false;

            if ((InstructionPosition - 1) >= _currentAssay.Protocol.Instructions.Count)
                return false;

            if (!RunningProtocol)
                return true;

            // During a run the current instruction and all earlier ones are locked; only positions
            // after it may be deleted.
            if (CurrentRunningInstruction.Position >= InstructionPosition)
                return false;

            return true;
        }

        /// <summary>
        /// During a run, instructions before the current one are locked, but the current
        /// instruction itself may still be modified; with no run, every position may be modified.
        /// </summary>
        public bool CanModifyInstruction(int InstructionPosition)
        {
            if (!RunningProtocol)
                return true;

            if (CurrentRunningInstruction.Position > InstructionPosition)
                return false;

            return true;
        }

        /// <summary>
        /// Returns 0 when no protocol is running, since valid positions start at 1.
        /// </summary>
        public int GetCurrentInstructionPosition()
        {
            if (!RunningProtocol)
                return 0;

            return CurrentRunningInstruction.Position;  
        }

        /// <summary>
        /// As with deletion, nothing may be inserted at position 1, or at or before the running
        /// instruction during a run. No upper bound is checked, so appending past the end is
        /// allowed.
        /// </summary>
        public bool CanInsertInstruction(int InstructionPosition)
        {
            if (InstructionPosition == 1)
                return false;

            if (!RunningProtocol)
                return true;

            if (CurrentRunningInstruction.Position >= InstructionPosition)
                return false;

            return true;
        }
    }
}
