/*
 * Publishes controller events over the event aggregator and fills the current assay
 * (`_currentAssay`) with the data a run produces. `doWaitForUserAction` builds a client attention
 * request; for assay-end requests it first validates and saves the run as an analysis file. It
 * stores the request in `PreviousAttentionRequestArgs` so `doResendWaitForUserAction` can publish
 * it again. Each non-calibration tick goes from `doControllerNewTick` through `SendTickToAssay`,
 * which appends a `PlateTickDataSet`, opens or extends a `RateSpan` and announces the rate range.
 * `SendBasicInfoToAssay` must set `LastRunOn` before ticks arrive, because every tick offset is
 * measured from it. Command history rows are added as "Started" by `AddCommandHistoryToAssay` and
 * later closed by `SetProtocolItemCompeted`, and calibration results are written to the audit log
 * and copied into the assay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using XFE.Client.Domain;
using XFE.Client.Domain.Cartridges;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Instrument.Controller;
using XFECore;
using XFE.Infrastructure.Helpers;
using XFE.Client.Domain.Plates;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;

namespace ControllerBase
{
    public abstract partial class XFeControllerBase
    {
        #region External Data Requests

        /// <summary>
        /// Builds one attention request and publishes it. For the four assay-end actions, the args
        /// carry `_CurrentResultFileName` in place of `Message`. For every other action, `Message`
        /// travels in that same slot. `Qualifier` changes only the trace text and is passed through
        /// unchanged.
        /// </summary>
        public void doWaitForUserAction(string Message, bool ShowCancel, ClientAttentionRequest RequestedAction, string Qualifier = null)
        {
            if (Qualifier != null)
            {
                TraceHelper.WriteInfo("ControllerBase.doWaitForUserAction; Wait for user action {0} {1} {2} {3} ", RequestedAction.ToString(), Message, ShowCancel, Qualifier);
            }
            else
            {
                TraceHelper.WriteInfo("ControllerBase.doWaitForUserAction; Wait for user action {0} {1} {2}", RequestedAction.ToString(), Message, ShowCancel);
            }
            // Defaults to false when no test provider is set. The flag rides along in every args
            // built below, so listeners can tell test runs apart.
            bool RunningTests = false;
            if (TestServiceProvider != null )
            {
                RunningTests = TestServiceProvider.RunningTests;
            }

  
            ClientAttentionRequestedEventArgs args = null;
            TraceHelper.WriteInfo("ControllerBase.doWaitForUserAction; Client Attention Request: {0}-{1}", RequestedAction.ToString(), Message);
            // A complete assay is validated and saved first. If the assay has no `FileName`, the
            // request is then downgraded to the file-name-null variant. That check comes after the
            // save, so the save is attempted either way.
            if (RequestedAction == XFE.Infrastructure.Events.ClientAttentionRequest.HaveCompleteAssayData)
            {
                string WarningMessage = "";

                AssayHelper.ValidateAssay(AppAndInstrumentLocator, _currentAssay, out WarningMessage);
                // A failed save is only logged. The request still goes out, carrying an empty
                // result file name.
                try
                {
                    // If the conversion throws, the request still goes out with an empty result
                    // file name rather than the method failing.
                    _CurrentResultFileName = FileManager.ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(_currentAssay);
                }
                catch (Exception ex)
                {
                    _CurrentResultFileName = String.Empty;
                    TraceHelper.WriteError(ex.Message);
                }
                if (String.IsNullOrWhiteSpace(_currentAssay.FileName))
                {
                    args = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.HaveCompleteAssayDataButAssayFileNameNull, _CurrentResultFileName, ShowCancel, RunningTests, Qualifier);
                }
                else
                {
                    args = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.HaveCompleteAssayData, _CurrentResultFileName, ShowCancel, RunningTests, Qualifier);
                }
            }
            else if (RequestedAction == XFE.Infrastructure.Events.ClientAttentionRequest.HaveCompleteAssayDataButAssayFileNameNull)
            {
                string WarningMessage = "";
                AssayHelper.ValidateAssay(AppAndInstrumentLocator, _currentAssay, out WarningMessage);
                try
                {
                    _CurrentResultFileName = FileManager.ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(_currentAssay);
                }
                catch (Exception ex)
                {
                    _CurrentResultFileName = String.Empty;
                    TraceHelper.WriteError(ex.Message);
                }
                args = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.HaveCompleteAssayDataButAssayFileNameNull, _CurrentResultFileName, ShowCancel, RunningTests, Qualifier);
            }
            else if (RequestedAction == XFE.Infrastructure.Events.ClientAttentionRequest.AssayComplete)
            {
                try
                {
                    _CurrentResultFileName = FileManager.ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(_currentAssay);
                }
                catch (Exception ex)
                {
                    _CurrentResultFileName = String.Empty;
                    TraceHelper.WriteError(ex.Message);
                }
                args = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.AssayComplete, _CurrentResultFileName, ShowCancel, RunningTests, Qualifier);
            }
            else if (RequestedAction == XFE.Infrastructure.Events.ClientAttentionRequest.AssayProtocolError)
            {
                // A protocol error still validates and saves whatever data the run collected, so
                // the partial run is kept as an analysis file.
                string WarningMessage = "";
                AssayHelper.ValidateAssay(AppAndInstrumentLocator, _currentAssay, out WarningMessage);
                try
                {
                    _CurrentResultFileName = FileManager.ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(_currentAssay);
                }
                catch (Exception ex)
                {
                    _CurrentResultFileName = String.Empty;
                    TraceHelper.WriteError(ex.Message);
                }
                args = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.AssayProtocolError, _CurrentResultFileName, ShowCancel, RunningTests, Qualifier);

            }
            else if (RequestedAction == ClientAttentionRequest.InvalidAssayData)
            {
                string WarningMessage = "";
                AssayHelper.ValidateAssay(AppAndInstrumentLocator, _currentAssay, out WarningMessage);
                args = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.InvalidAssayData, _CurrentResultFileName, ShowCancel, RunningTests, Qualifier);
            }
            else
            {
                // The fallback for all remaining actions: the caller's `Message` is passed through
                // as the request text.
                args = new ClientAttentionRequestedEventArgs(RequestedAction, Message, ShowCancel, RunningTests, Qualifier);

            }
                
            if (args != null)
            {
                // Prism Event to Main application window.
                EventAggregator.GetEvent<XFE.Infrastructure.Events.ClientAttentionRequestedEvent_BG>().Publish(args);
                
                // Uses the final request type, so a request downgraded to the file-name-null
                // variant gets no temperature check. When `ValidateData` fails, a second event
                // follows the first, carrying the warning text as its message.
                if (args.ClientAttentionRequest == ClientAttentionRequest.HaveCompleteAssayData)
                {
                    string WarningMessage = "";
                    if (!AssayHelper.ValidateData(AppAndInstrumentLocator, _currentAssay, out WarningMessage))
                    {
                        ClientAttentionRequestedEventArgs args2 = null;
                        args2 = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.HaveCompleteAssayDataButTemperatureOutOfRange, WarningMessage, ShowCancel, RunningTests, Qualifier);
                        EventAggregator.GetEvent<XFE.Infrastructure.Events.ClientAttentionRequestedEvent_BG>().Publish(args2);
                    }
                }
            }
            
            // Calibration outcomes, report write errors and QC results are one-off notices and are
            // not stored. A later resend therefore repeats the last request that is not one of
            // these.
            if (RequestedAction != ClientAttentionRequest.ErrorProcessingCurrentCalibration &&
                RequestedAction != ClientAttentionRequest.CalibrationCompleteCalibraitonAcceptable &&
                RequestedAction != ClientAttentionRequest.CalibrationCompleteCalibraitonNotAcceptable &&
                RequestedAction != ClientAttentionRequest.CalibrationCancelled &&
                RequestedAction != ClientAttentionRequest.ReportFileWriteError &&
                RequestedAction != ClientAttentionRequest.QCTestFailed &&
                RequestedAction != ClientAttentionRequest.QCTestPass)
            {
                PreviousAttentionRequestArgs = args;
            }
        }

        /// <summary>
        /// Both steps can run on one call: the stored attention request is republished if there is
        /// one, and the test provider's last request is resent when tests are running.
        /// </summary>
        public void doResendWaitForUserAction()
        {
            if (PreviousAttentionRequestArgs != null)
            {
                EventAggregator.GetEvent<XFE.Infrastructure.Events.ClientAttentionRequestedEvent_BG>().Publish(PreviousAttentionRequestArgs);
            }
            if (TestServiceProvider != null && TestServiceProvider.RunningTests == true)
            {
                TestServiceProvider.ResendLastTestRequest();
            }
        }

        /// <summary>
        /// Always writes the completion code and message to the audit log. On success it adds one
        /// summary line per analyte. It then publishes the outcome and advances the protocol with
        /// `ActualCalibrationIsDone`, whether or not calibration succeeded.
        /// </summary>
        public void doControllerCalibrationCompleted(bool Success, CalibrationCompletionCode CalibrationCompletionCode, string Message, bool PlaybackCalibrationSet = false, IXFE_Calibration theCalibration = null)
        {

            //XF-4143 - Added data to Audit Log
            _controllerCommunication.AddEntryToAuditLog(AuditLogEntryType.EOS, CalibrationCompletionCode.ToString() + " " + Message);

            // `theCalibration` is only read on this path.
            if (Success == true)
            {
                foreach (var analyte in _controllerEO.GetAvailableAnalytes())
                {
                    var auditMessage = analyte + " Target: " + theCalibration.GetCalibrationData(analyte).EmissionTarget.ToString();
                    double avgLEDs = 0;
                    foreach (var led in theCalibration.GetCalibrationData(analyte).LEDValues)
                    {
                        double temp = (double) led;
                        avgLEDs = avgLEDs + temp;
                    }
                    // The mean LED value over all wells; for example, values 100, 200 and 300 give
                    // 600 / 3 = 200.
                    avgLEDs = avgLEDs / theCalibration.GetCalibrationData(analyte).LEDValues.Count;
                    var badLEDWells = new List<int>();
                    for (var i = 0; i < theCalibration.GetCalibrationData(analyte).LEDCalibrationQuality.Count; i++)
                    {
                        if (theCalibration.GetCalibrationData(analyte).LEDCalibrationQuality[i] == CalibrationQuality.Bad)
                        {
                            // Wells are reported 1-based, so index 0 is logged as well 1.
                            badLEDWells.Add(i + 1);
                        }
                    }

                    // `Convert.ToInt32` rounds the average to the nearest whole number, with
                    // halves going to the even neighbour, so 200.5 is logged as 200.
                    auditMessage = auditMessage + " Average LED: " + System.Convert.ToInt32(avgLEDs) + " Num Bad: " + badLEDWells.Count;

                    if (badLEDWells.Count > 0)
                    {
                        var trimChars = new char[] { ',' };
                        auditMessage = auditMessage = auditMessage + " Bad Wells: ";
                        // Appends each bad well followed by a comma, then trims the last comma.
                        // For example, bad wells 3 and 7 end the line with "Bad Wells: 3,7".
                        auditMessage = badLEDWells.Aggregate(auditMessage, (current, badWell) => current + (badWell + ","));
                        auditMessage = auditMessage.TrimEnd(trimChars);

                    }
                    _controllerCommunication.AddEntryToAuditLog(AuditLogEntryType.EOS, auditMessage);
                }
            }
            

            CalibrationCompletedEventData data = new CalibrationCompletedEventData();
            data.Success = Success;
            EventAggregator.GetEvent<XFE.Infrastructure.Events.ControllerCalibrationCompletedEvent_BG>().Publish(data);

            DateTime now = DateTime.Now;
            // The elapsed time from the protocol start goes into the status item, paired with the
            // current wall-clock time.
            var ts = now - _protocolStartTime;
            var pistatus = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.ActualCalibrationIsDone, ts, now, 0, "End Calibration", 0);

            // Hands control back to the protocol runner so the step after calibration can start.
            doControllerNextProtocolItem(pistatus, false);
        }
      
        #endregion

        #region Events
        public delegate void XFEApplicationExceptionEventHandler(object sender, XFEApplicationExceptionEventArgs e);
        public event XFEApplicationExceptionEventHandler XFEApplicationExceptionEvent;

        /// <summary>
        /// Raised only when at least one handler is attached; otherwise the message is dropped.
        /// </summary>
        public void doXFEApplicationExceptionEvent(string Message, XFEApplicationExceptionType XFEApplicationExceptionType)
        {
            if (XFEApplicationExceptionEvent != null)
            {
                XFEApplicationExceptionEventArgs args = new XFEApplicationExceptionEventArgs(Message, XFEApplicationExceptionType);
                XFEApplicationExceptionEvent(this, args);
            }
        }


        public delegate void XFEInstrumentControllerExceptionEventHandler(object sender, XFEInstrumentControllerExceptionEventArgs e);
        public event XFEInstrumentControllerExceptionEventHandler XFEInstrumentControllerExceptionEvent;

        /// <summary>
        /// Same pattern as the application exception event: raised only when something is attached.
        /// </summary>
        public void doXFEInstrumentControllerExceptionEvent(string Message, XFEInstrumentControllerExceptionType XFEInstrumentControllerExceptionType)
        {
            if (XFEInstrumentControllerExceptionEvent != null)
            {
                XFEInstrumentControllerExceptionEventArgs args = new XFEInstrumentControllerExceptionEventArgs(Message, XFEInstrumentControllerExceptionType);
                XFEInstrumentControllerExceptionEvent(this, args);
            }
        }

        /// <summary>
        /// The trace is written only when `CreateCalibrationDebugFile` is set, but the calibration
        /// event is published on every call. `Value` becomes `SetValue` and `DarkEmission` becomes
        /// `OutputValue`.
        /// </summary>
        public void doCalibrationFoundLED(string Analyte, int Channel, int Value, int DarkEmission, CalibrationQuality CalibrationQuality, string message)
        {
            if (CreateCalibrationDebugFile == true)
            {
                TraceHelper.WriteInfo("ControllerBase.doCalibrationFoundLED; AutoLEDCalibrationEngine CalibrationFoundLEDNotification: Well {0}, Analyte {1}, Calibration: {2}, Message: {3} ", Channel, Analyte, CalibrationQuality, message);
            }

            EventAggregator.GetEvent<CalibrationEvent_BG>().Publish(new CalibrationEventData
            {
                Step = CalibrationStep.FoundLED,
                Analyte = Analyte,
                Channel = Channel,
                Quality = CalibrationQuality,
                SetValue = Value,
                OutputValue = DarkEmission,
                Message = message
            });  
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Calibration ticks return early after a debug trace: they are neither stored in the assay
        /// nor published as new ticks. Other ticks are stored first and then published.
        /// </summary>
        public void doControllerNewTick(CXFE_PlateTickData NewTick, bool NewRate, bool CalibrationTick = false, bool VisibleTick = true)
        {
            TraceHelper.WriteDebug("OnNewTickHandler");
            
            #region Update Chart

            if (!CalibrationTick)
            {
                SendTickToAssay(NewTick, NewRate, VisibleTick);
            }
            else
            {

                TraceHelper.WriteDebug("CalibrationNewTick");
                return;

            }

            if (NewTick == null)
            {
                if (NewRate)
                {
                    EventAggregator.GetEvent<NewRateRangeEvent_BG>().Publish(null);
                }
            }

            #endregion

            // `NewRate` is published as `FirstTick`. `CalibrationTick` is always false here,
            // because calibration ticks have already returned.
            EventAggregator.GetEvent<XFE.Infrastructure.Events.NewTickEvent_BG>().Publish(new XFE.Infrastructure.Events.TickEventData { Data = NewTick, FirstTick = NewRate, CalibrationTick = CalibrationTick });
        }

        /// <summary>
        /// Notifies subscribers first, then hands a new exception to `ExceptionHelper`. The context
        /// text is the type and message joined by a newline, as in "Type\nmessage".
        /// </summary>
        public void ReportLocalApplicationException(string exMessage, XFEApplicationExceptionType exType)
        {
            Xfe.Instrument.Controller.Exceptions.XFEApplicationException appEx = new Xfe.Instrument.Controller.Exceptions.XFEApplicationException(exMessage, exType);

            doXFEApplicationExceptionEvent(exMessage, exType);

            ExceptionHelper.HandleException(appEx, string.Format("{0}\n{1}", exType, exMessage));
        }

        /// <summary>
        /// Handles only the two controller exception types: it raises the matching event, passes
        /// the exception to `ExceptionHelper` and returns true. Any other exception returns false
        /// untouched, leaving the caller to deal with it.
        /// </summary>
        public bool ReportInstrumentControlerAndApplicationExceptions(Exception ex)
        {
            if (ex is XFEInstrumentControllerException)
            {
                XFEInstrumentControllerException instrumentControllerException = (XFEInstrumentControllerException)ex;
                doXFEInstrumentControllerExceptionEvent(instrumentControllerException.Message, instrumentControllerException.XFEInstrumentControllerExceptionType);
                ExceptionHelper.HandleException(ex, string.Format("{0}\n{1}", instrumentControllerException.XFEInstrumentControllerExceptionType, instrumentControllerException.Message));
                return true;
            }
            else if (ex is XFEApplicationException)
            {
                XFEApplicationException xfeApplicationException = (XFEApplicationException)ex;
                doXFEApplicationExceptionEvent(xfeApplicationException.Message, xfeApplicationException.XFEApplicationExceptionType);
                ExceptionHelper.HandleException(ex, string.Format("{0}\n{1}", xfeApplicationException.XFEApplicationExceptionType, xfeApplicationException.Message));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works per analyte. If every well shares one timestamp, all of them are replaced by the
        /// plate tick's `CreationTime`; for example, wells all at 10:00:05 on a tick created at
        /// 10:00:07 all become 10:00:07. Mixed timestamps are left alone. The method is virtual, so
        /// derived controllers can change this rule.
        /// </summary>
        public virtual void PrepareTickData(CXFE_PlateTickData NewTick, bool NewRate)
        {
            foreach (var key in NewTick.Analytes)
            {
                // if the timestamp of all the wells are the same
                // change them to the NewTick.CreationTime( the time from the arduino tick )
                IXFE_NewTickData Tick = NewTick.GetTickData(key);

                if (Tick.CreationTimes.All(d => d == Tick.CreationTimes[0]))
                {
                    // as a deadmanatie switch, if the timestamps for all wells are the same replace them with the
                    // creation time for the arduino tick 
                    for (int analyteWellIndex = 0; analyteWellIndex < Tick.NumWells; analyteWellIndex++)
                    {
                        NewTick.GetTickData(key).CreationTimes[analyteWellIndex] = NewTick.CreationTime;
                    }
                }
            }
        }

        /// <summary>
        /// Converts a tick into assay records. All times are stored as offsets from `LastRunOn`;
        /// for example, a run started at 10:00:00 and a tick at 10:02:30 give `TimeStamp` 00:02:30.
        /// Per-well offsets use the timestamps as `PrepareTickData` left them.
        /// </summary>
        public void SendTickToAssay(CXFE_PlateTickData NewTick, bool NewRate, bool Visible)
        {
            PrepareTickData(NewTick, NewRate);

            DateTime AssayStartedOn = (DateTime)_currentAssay.LastRunOn;

            var rawTimeOffsetForTick = NewTick.CreationTime - AssayStartedOn;

            double trayTemp = NewTick.Temperature;
            double environmentalTemp = NewTick.EnvTemperature;

            var analyteDataSetsByAnalyteName = new SerializableDictionary<string, AnalyteDataSet>();

            

            foreach (var analyte in NewTick.Analytes)
            {
                // analyte well data
                var emmissionON = new List<int>();
                var emmissionOFF = new List<int>();
                var referenceON = new List<int>();
                var referenceOFF = new List<int>();
                var deltas = new List<double>();
                var correctedEmmissions = new List<double>();
                var creationTimeSpans = new List<TimeSpan>();

                // Copies each well's raw on/off emission and reference readings plus the corrected
                // emission. Every delta is stored as 0.
                for (int i = 0; i < NewTick.NumberOfWells; i++)
                {
                    emmissionON.Add(NewTick.GetTickData(analyte).Emission_ON[i]);
                    emmissionOFF.Add(NewTick.GetTickData(analyte).Emission_OFF[i]);
                    referenceON.Add(NewTick.GetTickData(analyte).Reference_ON[i]);
                    referenceOFF.Add(NewTick.GetTickData(analyte).Reference_OFF[i]);

                    // XF-1021 Temopolumenescence *N* calculation differs between LIVE & Reports
                    deltas.Add( 0 );                    

                    correctedEmmissions.Add(NewTick.GetTickData(analyte).CorrectedEmission[i]);
                    // Each well keeps its own offset, which can differ from the plate-level offset
                    // when well timestamps differ.
                    TimeSpan tickOffset = NewTick.GetTickData(analyte).CreationTimes[i] - AssayStartedOn;
                    creationTimeSpans.Add(tickOffset);
                }

                // The analyte set receives the tray temperature; the environmental temperature is
                // stored only on the plate-level set.
                var analyteDataSet = new AnalyteDataSet(analyte, rawTimeOffsetForTick, creationTimeSpans, NewTick.NumberOfWells, trayTemp, true, emmissionON,
                    emmissionOFF, referenceON, referenceOFF, deltas, correctedEmmissions);

                analyteDataSet.SetHash();  // make a hash
                analyteDataSetsByAnalyteName.Add(analyte, analyteDataSet);

            }
            var plateTickDataSet = new PlateTickDataSet
                {
                    // tick clock
                    TimeStamp = rawTimeOffsetForTick,
                    TrayTemperature = trayTemp,
                    EnvironmentalTemperature = environmentalTemp,

                    // tick analytes
                    AnalyteDataSetsByAnalyteName = analyteDataSetsByAnalyteName
                };

            // The tick is appended before the rate span is worked out, so `Count - 1` below is
            // this tick's index.
            _currentAssay.AssayDataSet.PlateTickDataSets.Add(plateTickDataSet);

            int startTick = _currentAssay.AssayDataSet.PlateTickDataSets.Count() - 1;
            // rate span
            int endTick = _currentAssay.AssayDataSet.PlateTickDataSets.Count() - 1;
            // A new rate opens a span holding only this tick; for example, with 5 ticks already
            // stored, the new tick is index 5 and the span is 5..5. Otherwise the last span keeps
            // its start and its end moves to this tick, so a span started at 5 becomes 5..8 on the
            // fourth tick. A tick without `NewRate` therefore needs at least one span to already
            // exist.
            if (NewRate)
            {
                var rateTick = new RateSpan(startTick, endTick, false, Visible);  // no dont have a rate, dont have a rate calculated yet
                _currentAssay.AssayDataSet.RateSpans.Add(rateTick);
            }
            else
            {
                startTick = _currentAssay.AssayDataSet.RateSpans[_currentAssay.AssayDataSet.RateSpans.Count - 1].StartTickIndex;
                endTick = _currentAssay.AssayDataSet.PlateTickDataSets.Count() - 1;

                _currentAssay.AssayDataSet.RateSpans[_currentAssay.AssayDataSet.RateSpans.Count - 1].EndTickIndex = endTick;
            }



            var rateRangeEvent = EventAggregator.GetEvent<NewRateRangeEvent_BG>();

            int rateID = -1;

            // Counts visible spans, including the one just opened or extended, and subtracts one
            // to get a zero-based id. For example, spans visible, hidden, visible give id 1; with
            // no visible span the id stays -1.
            foreach (RateSpan rateSpan in _currentAssay.AssayDataSet.RateSpans)
            {
                if (rateSpan.VisibleRate == true)
                {
                    rateID++;
                }
            }

            RateRangeEventData data = new RateRangeEventData
            {
                FirstTick = startTick, LastTick = endTick,
                RateID = rateID,
            };

            // Hidden ticks are still stored and still extend their span; only the rate range
            // announcement is skipped.
            if (Visible)
            {
                rateRangeEvent.Publish(data);
            }
        }

        /// <summary>
        /// Sets `WellVolume` from the plate type only when the barcode yields a non-empty type;
        /// otherwise the previous volume stays. It then fills the O2 and pH modifier objects taken
        /// from the assay data set.
        /// </summary>
        public void SendPlateInfoToAssay()
        {
            // wellVolume selection of 170ul or 100ul
            // based upon plate barcode in ControllerBarCode.GetPlateType     // 1 DWB , 2 standard
            if (ControllerBarcode.GetPlateType().Length > 0)
            {
                _currentAssay.WellVolume = (decimal) PlateService.VolumeFromPlateType( ControllerBarcode.GetPlateType() );
            }

            // XF-4587 - Add O2 Data Modifier to assay
            O2DataModifiers O2Mods = _currentAssay.AssayDataSet.O2DataModifiers;
            FillO2DataModifier(ref O2Mods);
            // XF-2747 - Add pH data modifiers
            // XF-4587 - Add pH to O2 Data Modifier to assay
            pHDataModifiers pHMods = _currentAssay.AssayDataSet.pHDataModifiers;
            FillpHDataModifier(ref pHMods);
        }

        /// <summary>
        /// Closes a command history row with the completion time and status. With no index given,
        /// the last row is used; an empty history returns at once. An index past the end skips the
        /// update but still runs the barcode check below.
        /// </summary>
        public void SetProtocolItemCompeted(ControllerProtocolItemCompletedEventArgs args, int index = -1)
        {
            TraceHelper.WriteDebug("ControllerBase.SetProtocolItemCompeted; OnProtocolItemCompletedEventHandler Thread {0} {1}", Thread.CurrentThread.ManagedThreadId, args.Status);
            if (index < 0)
            {
            index = _currentAssay.AssayDataSet.CommandHistory.Count - 1;
            }

            if (index < 0)
            {
                return;
            }

            if (index < _currentAssay.AssayDataSet.CommandHistory.Count)
            {
            _currentAssay.AssayDataSet.CommandHistory[index].EndTime = args.CompletionTime;
            _currentAssay.AssayDataSet.CommandHistory[index].CompletionStatus = args.Status;
            }

            // After a barcode wait, a manually typed barcode adds an extra "Manual Barcode Input"
            // row. That row copies its start and end times from the current last row, not from the
            // row at `index`.
            if (args.ProtocolIndex == ProtocolSubInstruction.WaitForBarcode ||
                args.ProtocolIndex == ProtocolSubInstruction.WaitForEnterBarcode)
            {
                // Add another entry to the Command History to indicate that a Manual Barcode Entry was requested.
                if (BarcodeFromUser.Length > 0)
                {
                var commandHistory = new XFE.Client.Domain.Assay.Data.CommandHistory();
                commandHistory.StartTime = _currentAssay.AssayDataSet.CommandHistory[_currentAssay.AssayDataSet.CommandHistory.Count - 1].StartTime;
                commandHistory.EndTime = _currentAssay.AssayDataSet.CommandHistory[_currentAssay.AssayDataSet.CommandHistory.Count - 1].EndTime;
                commandHistory.InstructionName = "Manual Barcode Input";
                commandHistory.CommandName = ProtocolSubInstruction.ManualBarcodeInput.ToString();
                commandHistory.CommandIndex = 0;
                commandHistory.CompletionStatus = "Success";

                _currentAssay.AssayDataSet.CommandHistory.Add(commandHistory);
                }
            }

        }

        /// <summary>
        /// Records the start of a protocol item. The loop counter comes from the first loop status,
        /// or 0 when there is none.
        /// </summary>
        public void AddCommandHistoryToAssay(ControllerNextProtocolItemEventArgs args)
        {
            int LoopCounter = 0;
            if (args.ProtocolItemStatus.LoopStatus != null && args.ProtocolItemStatus.LoopStatus.Count() > 0)
            {
                LoopCounter = args.ProtocolItemStatus.LoopStatus[0].Counter;
            }

            //XF-4294 - Log CONTINUE, END, ABORT, as well as STARTs for other protocol
            //commands.  These end up being Audit Log entries, but they are extracted from
            //CommandHistory.  The problem was the AuditLog was not getting populated completely,
            //because these protocol commands were being excluded.

            var pi = new ProtocolItemChange(_currentAssay.FileName)
            {
                TimeSinceStart = args.ProtocolItemStatus.TimeSinceStart,
                Instruction = args.ProtocolItemStatus.CommandCount,
                LoopStatus = LoopCounter,
                ProtocolIndex = (ProtocolSubInstruction)args.ProtocolItemStatus.ProtocolIndex
            };


            // `End`, `Beginning` and `ActualBegining` items get no history row.
            if (pi.ProtocolIndex != ProtocolSubInstruction.End &&
                pi.ProtocolIndex != ProtocolSubInstruction.Beginning &&
                pi.ProtocolIndex != ProtocolSubInstruction.ActualBegining)
            {

                //XF-1938 - Common up CommandHistory
                var commandHistory = new XFE.Client.Domain.Assay.Data.CommandHistory();
                commandHistory.StartTime = args.ProtocolItemStatus.Occurred;
                // End time equals start time until `SetProtocolItemCompeted` overwrites it along
                // with the status.
                commandHistory.EndTime = args.ProtocolItemStatus.Occurred;
                commandHistory.InstructionName = args.ProtocolItemStatus.InstructionName;
                commandHistory.CommandName = ((ProtocolSubInstruction)args.ProtocolItemStatus.ProtocolIndex).ToString();
                commandHistory.CommandIndex = args.ProtocolItemStatus.CommandCount;
                commandHistory.CompletionStatus = "Started";

                _currentAssay.AssayDataSet.CommandHistory.Add(commandHistory);
            }

        }

        //XF-1466 - Add call to save the barcodes when starting an assay
        public void SendBasicInfoToAssay(DateTime StartTime, string CartridgeBarcode, string PlateBarcode)
        {
            // Every tick offset in `SendTickToAssay` is measured from this value, so this call
            // must come before the first tick is stored.
            _currentAssay.LastRunOn = StartTime;
            _currentAssay.CartridgeBarcode = CartridgeBarcode;
            // The barcodes are set both on the assay fields and on its cartridge and plate
            // objects, keeping the two in agreement.
            _currentAssay.Cartridge.SetBarcode(CartridgeBarcode);
            _currentAssay.PlateBarcode = PlateBarcode;
            _currentAssay.Plate.SetBarcode(PlateBarcode);
            _currentAssay.InstrumentSerialNumber = InstrumentSerialNumber;
        }

        /// <summary>
        /// Stamps the assay with the current time and cartridge barcode and clears the plate
        /// barcode, since calibration runs without a plate. On success it also sets the default
        /// pressure and copies every analyte's calibration into the assay and into a calibration
        /// file entry.
        /// </summary>
        public void SendCalibrationToCurrentAssay(bool Success)
        {
            DateTime CompletionTime = DateTime.Now;
            _currentAssay.LastRunOn = CompletionTime; // Don't want the assay to cache this request - Update the WPF appplication?
            _currentAssay.CartridgeBarcode = _controllerBarcode.CurrentCartridgeBarcode;
            _currentAssay.Cartridge.SetBarcode(_currentAssay.CartridgeBarcode);
            _currentAssay.PlateBarcode = "";

            TraceHelper.WriteDebug("ControllerBase.SendCalibrationToCurrentAssay; OnCalibrationCompletedHandler: time {0} ", CompletionTime.ToShortTimeString());

            if (Success == true)
            {
                _currentAssay.AtmosphericPressure = DefaultAtmPressure;
                _currentAssay.AssayDataSet.EnvironmentDataModifiers.AtmosphericPressure = DefaultAtmPressure;

                CalibrationData calData = new CalibrationData();
                // Serial and lot are decoded from the cartridge barcode.
                calData.CartridgeSerial = BarcodeDecoder.GetCartridgeSerial(_currentAssay.CartridgeBarcode);
                calData.CartridgeLot = BarcodeDecoder.GetCartridgeLot(_currentAssay.CartridgeBarcode);
                calData.CO2Data = null;
                calData.O2Data = null;
                calData.PHData = null;

                foreach (string Analyte in _controllerEO.GetAvailableAnalytes())
                {
                    AnalyteCalibration analyteCalibration = new AnalyteCalibration();
                    analyteCalibration.AnalyteName = Analyte;

                    analyteCalibration.WhenCalibrated = Calibration.GetCalibrationData(Analyte).CalibrationDate;
                    analyteCalibration.TargetEmissionValue = Calibration.GetCalibrationData(Analyte).EmissionTarget;

                    GainEquation gainEquation = new GainEquation();
                    gainEquation.C1 = Calibration.GetCalibrationData(Analyte).GainEquation.C1;
                    gainEquation.C2 = Calibration.GetCalibrationData(Analyte).GainEquation.C2;
                    gainEquation.C3 = Calibration.GetCalibrationData(Analyte).GainEquation.C3;
                    gainEquation.C4 = Calibration.GetCalibrationData(Analyte).GainEquation.C4;

                    analyteCalibration.GainEquation = gainEquation;

                    // Reshapes flat per-well arrays into rows: with 3 rows and 4 columns, wells
                    // 0-3 form row 0, 4-7 row 1 and 8-11 row 2. `currentWell` keeps counting
                    // across rows, so each array needs at least rows × columns entries.
                    int numRows = _controllerEO.NumRowsPerAnalyte;
                    int numColumns = _controllerEO.NumColumnsPerAnalyte;

                    int currentWell = 0;

                    for (int i = 0; i < numRows; i++)
                    {
                        List<double> analyteEmissionValues = new List<double>();
                        List<int> analyteIReference = new List<int>();
                        List<int> analyteLEDValues = new List<int>();
                        List<int> analyteGainValues = new List<int>();
                        List<CalibrationQuality> analyteLedStatusValues = new List<CalibrationQuality>();

                        for (int j = 0; j < numColumns; j++)
                        {
                            analyteEmissionValues.Add(Calibration.GetCalibrationData(Analyte).Emissions[currentWell]);
                            analyteIReference.Add(Calibration.GetCalibrationData(Analyte).InitialReferenceDeltas[currentWell]);
                            analyteLEDValues.Add(Calibration.GetCalibrationData(Analyte).LEDValues[currentWell]);
                            analyteLedStatusValues.Add(Calibration.GetCalibrationData(Analyte).LEDCalibrationQuality[currentWell]);
                            analyteGainValues.Add(Calibration.GetCalibrationData(Analyte).GainValues[currentWell]);
                            currentWell++;
                        }

                        // Each row is added as its own new list copied from that row's values.
                        analyteCalibration.CalibrationEmissionValues.Add(new List<double>(analyteEmissionValues));
                        analyteCalibration.IntialReferenceDeltaValues.Add(new List<int>(analyteIReference));
                        analyteCalibration.LedValues.Add(new List<int>(analyteLEDValues));
                        analyteCalibration.GainValues.Add(new List<int>(analyteGainValues));
                        analyteCalibration.LedStatusValues.Add(new List<CalibrationQuality>(analyteLedStatusValues));
                    }
                    // Offsets and dark emissions stay flat per-well lists rather than rows.
                    analyteCalibration.OffsetValues.AddRange(Calibration.GetCalibrationData(Analyte).Offsets);
                    analyteCalibration.DarkValues.AddRange(Calibration.GetCalibrationData(Analyte).DarkEmissions);

                    _currentAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName.Add(Analyte, analyteCalibration);

                    // Only analytes named exactly "O2", "CO2" or "pH" reach the calibration file
                    // entry; any other analyte is stored only in the assay.
                    switch (Analyte)
                    {
                        case "O2":
                            calData.O2Data = analyteCalibration;
                            break;
                        case "CO2":
                            calData.CO2Data = analyteCalibration;
                            break;
                        case "pH":
                            calData.PHData = analyteCalibration;
                            break;
                    }
                }
                // write out calibration data to disk
                CalibrationFileManager.AddCalibrationDataEntry(calData);
            }

        }
        #endregion
    }
}
