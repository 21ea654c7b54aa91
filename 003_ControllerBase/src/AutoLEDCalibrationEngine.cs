/*
 * Calibrates each LED of an analyte board so that its dark-subtracted high-gain reading lands
 * within a configured percentage of a per-analyte target. The chosen LED values, the emissions and
 * a Calibrated or Saturated quality are written into the calibration data. DoAutoLED first raises
 * any zero reference gain to 1. It then runs either the bracket-and-interpolate search in AutoLED
 * or the extrapolate-and-fit search in AutoLED2, which uses DoLinearFit. Both searches drive the
 * LEDs through the controller, pause on a reset wait handle between setting and reading, publish
 * every reading and every finished well on the event aggregator, and stop at checkpoints once
 * AbortCalibration has set the shared abort flag. EndCalibration closes the progress mode and, on
 * failure, publishes a system abort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Diagnostics;
using XFE.Client.Domain;
using XFE.Infrastructure.Events;
using XFE.Infrastructure;
using System.ComponentModel.Composition;
using XFECore;
using XFE.Infrastructure.Interfaces;
using Microsoft.Practices.Prism.Events;

namespace ControllerBase
{
    /// <summary>
    /// Holds the controller, the calibration store being filled, the configuration, and flags
    /// shared between a running search and AbortCalibration. One instance can run searches
    /// repeatedly, and AutoLED2 carries its O2 and pH start values from one run into the next
    /// through the start-default properties.
    /// </summary>
    public class AutoLEDCalibrationEngine : ActionEngine, IAutoLEDCalibrationEngine, IDisposable
    {
        /// <summary>
        /// Every LED setting, LED switch, gain change and photodiode read goes through this
        /// controller. Board names are turned into board addresses, channels and physical well
        /// positions through it.
        /// </summary>
        protected IControllerEO _EOController;
        /// <summary>
        /// True from the start of a search until EndCalibration runs. AbortCalibration only raises
        /// the abort flag while this is true.
        /// </summary>
        protected bool _Calibrating;
        /// <summary>
        /// Polled by both searches at their checkpoints. Each search clears it on entry, so a
        /// request made before a search starts is discarded rather than stopping the next run.
        /// </summary>
        protected bool _AbortCalibration;
        /// <summary>
        /// Per-analyte store whose LEDValues, Emissions, LEDCalibrationQuality, Slopes and
        /// SlopeOffsets arrays are indexed by logical well index and receive the results. The
        /// searches also read the saved LEDValues as starting points.
        /// </summary>
        protected IXFE_Calibration _Calibration;
        /// <summary>
        /// Manual-reset handle used only as a timed pause: each use resets it and then waits with a
        /// timeout. This class never sets it, so each wait normally lasts its full timeout.
        /// </summary>
        protected EventWaitHandle _waitHandle;

        /// <summary>
        /// When true, an acquisition position selects the LED row and the channel selects the
        /// column; when false, the two are swapped.
        /// </summary>
        private bool _Multiboard;
        /// <summary>
        /// Number of acquisition positions per board. AutoLED runs this many full passes, and
        /// AutoLED2 lets each channel advance through this many positions.
        /// </summary>
        protected int _numAcq;
        /// <summary>
        /// Supplies the validity percentage, the maximum LED value, the analyte descriptors and the
        /// LED targets aligned with those descriptors by position.
        /// </summary>
        protected IXFECalibrationConfiguration _calibrationConfig = null;
        /// <summary>
        /// Backing field for O2StartDefault. It starts at 0, and AutoLED2 rewrites it with the mean
        /// calibrated LED value of an O2 board.
        /// </summary>
        private int _O2StartDefault;
        /// <summary>
        /// Backing field for pHStartDefault. It starts at 0, and AutoLED2 rewrites it with the mean
        /// calibrated LED value of any board not named O2.
        /// </summary>
        private int _pHStartDefault;
        /// <summary>
        /// Gates the detailed trace messages in both searches and in doCalibrationFoundLED. It is
        /// set only through the write-only CreateDebugFile property.
        /// </summary>
        protected bool _createDebugFile;

        /// <summary>
        /// DoAutoLED sets this to the elapsed time of the gain check plus the search. It is also
        /// reachable through CalibCoarseDuration.
        /// </summary>
        public TimeSpan CoarseDuration;
        public TimeSpan FineDuration;

        /// <summary>
        /// Carries the finished-well events, the search readings and the system abort published by
        /// the helper methods and EndCalibration.
        /// </summary>
        public IEventAggregator EventAggregator { get; private set; }

        /// <summary>
        /// Stores the collaborators and starts idle with debug tracing off. The base receives the
        /// action name "Calib. LED" together with the monitoring and display controllers.
        /// </summary>
        public AutoLEDCalibrationEngine(IControllerEO EOController,
                                                IControllerMonitoring ControllerMonitoring,
                                                IControllerLCD ControllerLCD,
                                                IXFE_Calibration Calibration,
                                                bool Multiboard,
                                                int NumAcq,
                                                IXFECalibrationConfiguration CalibrationConfig,
                                                IEventAggregator eventAggregator) : base("Calib. LED", ControllerMonitoring, ControllerLCD)
        {
            EventAggregator = eventAggregator;
            _EOController = EOController;
            _Calibrating = false;
            _AbortCalibration = false;
            _Calibration = Calibration;
            _Multiboard = Multiboard;
            _numAcq = NumAcq;
            _calibrationConfig = CalibrationConfig;
            _createDebugFile = false;
            // Created unsignalled in manual-reset mode, so WaitOne blocks until its timeout unless
            // something sets the handle.
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
        }
        #region Dipose
        /// <summary>
        /// Releases the wait handle that every pause uses; any later pause would run against a
        /// disposed handle.
        /// </summary>
        public void Dispose()
        {
            _waitHandle.Dispose();
        }
        #endregion Dispose
        #region Property
        /// <summary>
        /// Write-only switch for the detailed trace output; the searches read the backing field at
        /// each trace point.
        /// </summary>
        public bool CreateDebugFile
        {
            set { _createDebugFile = value; }
        }
        #endregion
        /// <summary>
        /// Runs the gain check and then one search, AutoLED2 when NewCalibration is set and AutoLED
        /// otherwise, and returns that search's completion code. Boards must be an
        /// IList&lt;string&gt; of board names. The gain check runs outside the searches' exception
        /// handling, so a failing cast or controller call there escapes to the caller instead of
        /// becoming a completion code.
        /// </summary>
        public virtual CalibrationCompletionCode DoAutoLED(Object Boards, Boolean ManualCalibration = false, Boolean AcceptSaturation = false, Boolean NewCalibration = false)
        {
            CalibrationCompletionCode completioncode;
            // The timing covers the gain check, the search and every pause inside them.
            DateTime CoarseStart = DateTime.Now;
            // Runs before either search, so every grid position of each known board has a nonzero
            // reference gain before any LED is driven.
            CheckGainForZero(Boards);
            if (NewCalibration)
            {
                completioncode = AutoLED2(Boards, ManualCalibration, AcceptSaturation);
            }
            else
            {
                completioncode = AutoLED(Boards, ManualCalibration, AcceptSaturation);
            }
            DateTime CoarseEnd = DateTime.Now;
            // The return code is not consulted, so aborted and failed runs are timed as well.
            CoarseDuration = CoarseEnd - CoarseStart;
            return completioncode;
        }

        /// <summary>
        /// Walks every row and column of each board that maps to a known address. For each position
        /// it looks up the board channel and sets that channel's reference gain to 1 where the
        /// controller reports 0. Each change is followed by an 800 ms pause, so the time taken
        /// grows with the number of zero gains. Boards that map to BoardUnknown are skipped.
        /// </summary>
        protected void CheckGainForZero(Object Boards)
        {
            // Throws InvalidCastException when Boards is not an IList<string>; nothing here
            // catches it.
            IList<string> boards = (IList<string>)Boards;
            List<string> acqBoards = new List<string>();
            // Filtering first keeps unknown board names away from the per-position controller
            // calls below.
            foreach (string boardName in boards)
            {
                if (_EOController.MapBoard(boardName) != BoardAddress.BoardUnknown)
                {
                    acqBoards.Add(boardName);
                }
            }
            foreach (string reagent in acqBoards)
            {
                BoardAddress boardAddress = _EOController.MapBoard(reagent);
                // The positions cover the whole NumRowsPerAnalyte by NumColumnsPerAnalyte grid of
                // the analyte.
                for (int i = 0; i < _EOController.NumRowsPerAnalyte; i++)
                {
                    for (int j = 0; j < _EOController.NumColumnsPerAnalyte; j++)
                    {
                        _EOController.MapAnalyteOnBoard(reagent, i, j);
                        int channel = _EOController.MapChannelOnBoard(reagent, i, j);
                        if (_EOController.GetReferenceGain(boardAddress, channel) == 0)
                        {
                            _EOController.SetReferenceGain(boardAddress, channel, 1, false);
                            // Pause after each gain change before the next channel is checked.
                            _waitHandle.Reset();
                            _waitHandle.WaitOne(800);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Older search. For each known board it reads a dark level per channel, then for each
        /// acquisition position lights one LED per channel and looks for an LED value whose
        /// dark-subtracted reading is within ValidityPercentage of the target. A first reading
        /// either accepts the value or keeps it as a lower or upper bracket. A bracketing loop
        /// steps or bisects until both brackets exist, and a final loop interpolates between them
        /// and refines. Returns Success, AutoLEDAborted, or AutoLEDErrorLowSignal after any
        /// exception.
        /// </summary>
        public virtual CalibrationCompletionCode AutoLED(Object Boards, Boolean ManualCalibration = false, Boolean AcceptSaturation = false)
        {
            // Cleared before _Calibrating is set, so an abort requested before this point is lost,
            // while one requested during the search is honoured at the next checkpoint.
            _AbortCalibration = false;
            try
            {
                // Used only in simulation mode, to pick how many wells per board are forced to
                // Saturated and which ones.
                Random rnd = new Random();

                // Reading LEDTargets[1] throws when fewer than two targets are configured; the
                // catch below turns that into AutoLEDErrorLowSignal.
                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; Auto LED Started");
                TraceHelper.WriteInfo(   "AutoLEDCalibrationEngine.AutoLED; CONFIGURATION validity Percentage {0} Targets {1} {2} Num Points {3}  Final validity percentage {4} Manual {5} Accept Saturation {6}",
                                                        _calibrationConfig.ValidityPercentage, 
                                                        _calibrationConfig.LEDTargets[0], _calibrationConfig.LEDTargets[1],
                                                        _calibrationConfig.NumCalibrationPoints, 
                                                        _calibrationConfig.FinalValidityPercentage,
                                                        ManualCalibration.ToString(), AcceptSaturation.ToString());
                // From here on, AbortCalibration takes effect. Every exit path below goes through
                // EndCalibration, which clears this flag again.
                _Calibrating = true;

                // Catches an abort that arrives between setting _Calibrating and this point.
                if (_AbortCalibration)
                {
                    EndCalibration(false, 100);
                    TraceHelper.WriteError("AutoLEDCalibrationEngine.AutoLED; OLD AutoLED ABORTED");
                    return CalibrationCompletionCode.AutoLEDAborted;
                }

                // The cast sits inside the try, so a wrong Boards type ends the run as
                // AutoLEDErrorLowSignal rather than an exception.
                IList<string> boards = (IList<string>)Boards;

                List<string> acqBoards = new List<string>();

                //numtries
                Dictionary<string,int> numtries = new Dictionary<string,int>();

                // Stays 0 when no board maps to a known address. In that case nothing is measured,
                // and the method still reaches EndCalibration(true) and returns Success.
                int NumChannelsPerAnalyte = 0;

                foreach (string boardName in boards)
                {
                    if (_EOController.MapBoard(boardName) != BoardAddress.BoardUnknown)
                    {
                        // The count comes from a single controller property, so every board is
                        // processed with the same number of channels.
                        NumChannelsPerAnalyte = _EOController.NumChannelsPerAnalyte;
                        acqBoards.Add(boardName);
                        // Next(100, 499) returns 100 to 498, so the integer division yields 1 to 4
                        // forced failures per board in simulation mode.
                        numtries.Add(boardName, rnd.Next(100, 499)/100);
                    }
                }

                // Counts only boards with a known address, so the progress total matches the
                // boards that are actually searched.
                int numAcqBoards = acqBoards.Count;

                // The progress total is one step per well per board. Each well that finishes or is
                // abandoned calls SetActionProgress once.
                StartActionProgressMode("Calib. LED", _EOController.NumWellsPerAnalyte*numAcqBoards);

                // Template lists of NumChannelsPerAnalyte zeros or falses. Copying them with
                // AddRange gives each per-channel list real elements, because a List indexer
                // cannot write past Count.
                List<long> zeros = new List<long>();
                for(int i = 0; i < NumChannelsPerAnalyte; i++)
                {
                    zeros.Add(0);
                }

                List<int> res;
                res = new List<int>();
                for (int i = 0; i < NumChannelsPerAnalyte; i++)
                {
                    res.Add(0);
                }
                List<bool> flags;
                flags = new List<bool>();
                for (int i = 0; i < NumChannelsPerAnalyte; i++)
                {
                    flags.Add(false);
                }

                // Dark levels are refilled for each board before any LED of that board is lit.
                List<long> Dark = new List<long>(NumChannelsPerAnalyte);
                Dark.AddRange(zeros);

                List<int> Channels = new List<int>(NumChannelsPerAnalyte);
                Channels.AddRange(res);

                foreach (string boardName in acqBoards)
                {
                    // Outside simulation, each board starts with an 800 ms settle pause;
                    // simulation mode skips all pauses.
                    if(!ControllerMonitoring.XFECommunication.SimulationMode)
                    {
                        _waitHandle.Reset();
                        _waitHandle.WaitOne(800);
                    }

                    BoardAddress targetBoard = _EOController.MapBoard(boardName);

                    // Abort checkpoint, taken once per board after the settle pause.
                    if (_AbortCalibration)
                    {
                        EndCalibration(false, 100);
                        TraceHelper.WriteError("AutoLEDCalibrationEngine.AutoLED; OLD AutoLED ABORTED");
                        return CalibrationCompletionCode.AutoLEDAborted;
                    }

                    if (_createDebugFile)
                    {
                        TraceHelper.WriteInfo( "AutoLEDCalibrationEngine.AutoLED; Auto LED on Analyte : " + boardName);
                    }

                    // Switching every LED of the board off makes the dark readings below a
                    // baseline without LED light.
                    _EOController.AllLEDOff(boardName, false);

                    // A 100 ms pause separates switching the LEDs off from the dark readings.
                    if (!ControllerMonitoring.XFECommunication.SimulationMode)
                    {
                        _waitHandle.Reset();
                        _waitHandle.WaitOne(100);
                    }

                    // An analyte missing from the configuration gets target 0. The long division
                    // in the percentage calculation then throws, and the run ends as
                    // AutoLEDErrorLowSignal.
                    long target = GetLEDTarget(boardName);
                    _Calibration.GetCalibrationData(boardName).EmissionTarget = (int)target;


                    if (_createDebugFile)
                    {
                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; Target is " + target);
                    }

                    // Channel positions and dark levels are gathered once per board and reused for
                    // every acquisition position of that board.
                    for (int channel = 0; channel < NumChannelsPerAnalyte; channel++)
                    {
                        Channels[channel] = _EOController.MapChannelOnBoard(boardName, channel);
                        Dark[channel] = _EOController.GetHighGainPINDiodeData(targetBoard, Channels[channel]);

                        if (_createDebugFile)
                        {
                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; Dark Emission : " + Dark[channel] + " Channel : " + channel);
                        }
                    }

                    // Presets every well of the board to Saturated, so any well the search does
                    // not reach keeps that quality. Wells are numbered row * NumColumnsPerAnalyte
                    // + column.
                    for (int i = 0; i < _EOController.NumRowsPerAnalyte; i++)
                    {
                        for (int j = 0; j < _EOController.NumColumnsPerAnalyte; j++)
                        {
                            _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[(i * _EOController.NumColumnsPerAnalyte) + j] = CalibrationQuality.Saturated;
                        }
                    }

                    // Upper limit for LED values, used both to reject saved start values and to
                    // clamp values during the searches.
                    long maxled = _calibrationConfig.MaximumLED;

                    if (_createDebugFile)
                    {
                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; Maximum LED is " + maxled);
                    }


                    // In simulation mode, a well whose logical index appears in this list is
                    // stored as Saturated even when its reading passes.
                    List<int> simWellList = new List<int>();
                    if (ControllerMonitoring.XFECommunication.SimulationMode)
                    {
                        int numFail = numtries[boardName];
                        for (int i = 0; i < numFail; i++)
                        {
                            simWellList.Add(rnd.Next(0, (_EOController.NumWellsPerAnalyte - 1)));
                        }
                    }

                    // Each acquisition position lights one LED per channel at the same time and
                    // runs the full search for those LEDs before the next position starts.
                    for (int acqIndex = 0; acqIndex < _numAcq; acqIndex++)
                    {
                        // All per-channel search state is rebuilt for each position, so nothing
                        // carries over from the LEDs of the previous position.
                        List<long> emission = new List<long>(NumChannelsPerAnalyte);
                        emission.AddRange(zeros);
                        List<long> led1Emission = new List<long>(NumChannelsPerAnalyte);
                        led1Emission.AddRange(zeros);
                        List<long> led2Emission = new List<long>(NumChannelsPerAnalyte);
                        led2Emission.AddRange(zeros);
                        List<long> ledval = new List<long>(NumChannelsPerAnalyte);
                        ledval.AddRange(zeros);
                        List<int> ledindex = new List<int>(NumChannelsPerAnalyte);
                        ledindex.AddRange(res);
                        List<long> haveled1 = new List<long>(NumChannelsPerAnalyte);
                        haveled1.AddRange(zeros);
                        List<long> led1 = new List<long>(NumChannelsPerAnalyte);
                        led1.AddRange(zeros);
                        List<long> led2 = new List<long>(NumChannelsPerAnalyte);
                        led2.AddRange(zeros);
                        List<bool> foundLed = new List<bool>(NumChannelsPerAnalyte);
                        foundLed.AddRange(flags);
                        List<bool> saturated = new List<bool>(NumChannelsPerAnalyte);
                        saturated.AddRange(flags);
                        List<bool> led1Found = new List<bool>(NumChannelsPerAnalyte);
                        led1Found.AddRange(flags);
                        List<bool> led2Found = new List<bool>(NumChannelsPerAnalyte);
                        led2Found.AddRange(flags);
                        List<bool> saturating = new List<bool>(NumChannelsPerAnalyte);
                        saturating.AddRange(flags);
                        List<int> ledRow = new List<int>(NumChannelsPerAnalyte);
                        ledRow.AddRange(res);
                        List<int> ledColumn = new List<int>(NumChannelsPerAnalyte);
                        ledColumn.AddRange(res);
                        List<long> ReferenceDataRaw = new List<long>(NumChannelsPerAnalyte);
                        ReferenceDataRaw.AddRange(zeros);

                        // channelsFound counts channels whose well is finished. channelsBracketed
                        // counts channels that are finished or already have both a lower and an
                        // upper LED value. The bracketing loop ends when every channel is
                        // bracketed, and the interpolation loop ends when every channel is found.
                        long channelsFound = 0;
                        long channelsBracketed = 0;

                        // determine led indeces
                        for (int channel = 0; channel < NumChannelsPerAnalyte; channel++)
                        {
                            // On a multiboard, the row is the acquisition position and the column
                            // is the channel.
                            ledRow[channel] = acqIndex;
                            ledColumn[channel] = channel;
                            // Logical well index used for all stored calibration arrays. For
                            // example, with 4 columns, position 1 and channel 2 give 1*4+2 = 6 on
                            // a multiboard; with rows and columns swapped otherwise, they give
                            // 2*4+1 = 9.
                            ledindex[channel] = ledRow[channel] * _EOController.NumColumnsPerAnalyte + ledColumn[channel];

                            if (!_Multiboard)
                            {
                                ledRow[channel] = channel;
                                ledColumn[channel] = acqIndex;
                                ledindex[channel] = ledRow[channel] * _EOController.NumColumnsPerAnalyte + ledColumn[channel];
                            }
                            
                            // The mapped physical row and column replace the logical ones for LED
                            // and photodiode calls, while ledindex keeps the logical index.
                            IXfePoint2D point = _EOController.MapAnalyteOnBoard(boardName, ledRow[channel], ledColumn[channel]);
                            ledRow[channel] = point.Row;
                            ledColumn[channel] = point.Column;

                            led1[channel] = 0;
                            led2[channel] = 0;
                            foundLed[channel] = false;
                            saturated[channel] = false;
                            led1Found[channel] = false;
                            led2Found[channel] = false;
                            saturating[channel] = false;
                            // get saved led for this index
                            haveled1[channel] = _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]];

                            long ttled1 = haveled1[channel];
                            // check that getting led value

                            if ((ttled1 < 10000) || (ttled1 >= maxled))
                            {
                                // A saved value below 10000, or at or above the maximum, is
                                // replaced by 10000, or by the maximum when that is lower. In
                                // manual calibration the saved value is used as it is.
                                if (!ManualCalibration)
                                {
                                    ttled1 = Math.Min(10000, maxled);
                                }
                            }
                            haveled1[channel] = ttled1;

                            // Every channel's LED is set and switched on before the single pause
                            // below, so one 800 ms wait serves the whole position.
                            _EOController.SetLEDValue(targetBoard, ledRow[channel], ledColumn[channel], haveled1[channel]);
                            _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], true);

                            string msg = "Setting LED (" + ledRow[channel] + ";" + ledColumn[channel] + ") " + haveled1[channel];    
                            
                            if (_createDebugFile)
                            {
                                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; " + msg);
                            }
                        }

                        if (!ControllerMonitoring.XFECommunication.SimulationMode)
                        {
                            _waitHandle.Reset();
                            _waitHandle.WaitOne(800);
                        }

                        // Abort checkpoint after the LEDs of this position are lit and before
                        // anything is read.
                        if (_AbortCalibration)
                        {
                            EndCalibration(false, 100);
                            TraceHelper.WriteError("AutoLEDCalibrationEngine.AutoLED; OLD AutoLED ABORTED");
                            return CalibrationCompletionCode.AutoLEDAborted;
                        }

                        for (int channel = 0; channel < NumChannelsPerAnalyte; channel++)
                        {
                            // Both readings come from the photodiode at the mapped column, and the
                            // channel's dark level is subtracted from the high-gain value.
                            emission[channel] = _EOController.GetHighGainPINDiodeData(targetBoard, ledColumn[channel]);
                            ReferenceDataRaw[channel] = _EOController.GetReferencePINDiodeData(targetBoard, ledColumn[channel]);
                            // With AcceptSaturation, no reading counts as saturating; otherwise a
                            // reference reading above 65000 does.
                            if (AcceptSaturation)
                            {
                                saturating[channel] = false;
                            }
                            else
                            {
                                if (ReferenceDataRaw[channel] > 65000)
                                {
                                    saturating[channel] = true;
                                }
                                else
                                {
                                    saturating[channel] = false;
                                }
                            }

                            // The dark-subtracted signal can be negative when the reading falls
                            // below the dark level.
                            long signal = emission[channel] - Dark[channel];
                            // Publishes the first reading of this LED with search position 0.
                            doCalibrationLEDSearch(boardName, ledindex[channel], haveled1[channel], signal, ReferenceDataRaw[channel], 0, 0);

                            // Evaluated in long arithmetic before conversion to double, so the
                            // percentage is truncated toward zero: signal 10450 with target 10000
                            // gives 4, not 4.5.
                            double prct = ((signal - target)*100)/target;
                            string msg = "Reading (" + ledRow[channel] + ";" + ledColumn[channel] + ") " + signal + " prct " + prct;
                            if (_createDebugFile)
                            {
                                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; " + msg);
                            }

                            // Accepted on the first reading: the LED is switched off, and the
                            // channel counts as both bracketed and found.
                            if (Math.Abs(prct) <= _calibrationConfig.ValidityPercentage)
                            {
                                _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], false);

                                // foundLed marks a finished channel. led1Found and led2Found both
                                // being true tell the bracketing loop to leave the channel alone.
                                foundLed[channel] = true;
                                led1Found[channel] = true;
                                led2Found[channel] = true;

                                ++channelsBracketed;
                                ++channelsFound;

                                _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] = (int)signal;
                                _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] = (int)haveled1[channel];
                                // A saturating reference, or a simulated failure, still stores the
                                // value and reading, but with Saturated quality.
                                if (saturating[channel] || (ControllerMonitoring.XFECommunication.SimulationMode && simWellList.Contains(ledindex[channel])))
                                {
                                    saturated[channel] = true;
                                    _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Saturated;
                                }
                                else
                                {
                                    _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Calibrated;
                                }

                                if (_createDebugFile)
                                {
                                    TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; LED FOUND Channel : " + boardName + " LED = " + ledindex[channel] +
                                                                                  " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] +
                                                                                  " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] +
                                                                                  " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]].ToString() +
                                                                                  "(Math.Abs(prct) <= _calibrationConfig.ValidityPercentage");
                                }
                                // Each finished channel publishes one finished-well event and
                                // advances progress by one step.
                                doCalibrationFoundLED(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]],
                                                                     _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]],
                                                                     _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]],
                                                                     "Prct < ValidityPercentage");
                                SetActionProgress();
                            }
                            else if (ManualCalibration)
                            {
                                _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], false);

                                foundLed[channel] = true;
                                led1Found[channel] = true;
                                led2Found[channel] = true;

                                ++channelsBracketed;
                                ++channelsFound;
                                _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Saturated;
                                if (_createDebugFile)
                                {
                                    TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; LED FOUND Channel : " + boardName + " LED = " + ledindex[channel] +
                                                                                  " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] +
                                                                                  " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] +
                                                                                  " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]].ToString() +
                                                                                  " ManualCalibration");
                                }
                                doCalibrationFoundLED(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]],
                                                                                     _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]],
                                                                                     _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]],
                                                                                     "Manual calibration");
                                SetActionProgress();
                            }
                            else if (!saturated[channel])
                            {
                                // if emissions are higher than target keep it as upper led else if lower keep it as lower led
                                if ((signal > target) && (!saturating[channel]))
                                {
                                    // Brighter than target without saturation: the current value
                                    // becomes the upper bracket, and its reading is kept for
                                    // interpolation.
                                    led2[channel] = haveled1[channel];
                                    led2Emission[channel] = signal;
                                    led2Found[channel] = true;
                                }
                                else if ((signal < target) && saturating[channel])
                                {
                                    // Below target while the reference saturates: the channel ends
                                    // as Saturated with this value and reading.
                                    saturated[channel] = true;
                                    foundLed[channel] = true;
                                    ++channelsFound;
                                    led1Found[channel] = true;
                                    led2Found[channel] = true;
                                    ++channelsBracketed;

                                    _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], false);

                                    _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Saturated;
                                    _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] = (int)signal;
                                    _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] = (int)haveled1[channel];

                                    if (_createDebugFile)
                                    {
                                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; LED FOUND Channel : " + boardName + " LED = " + ledindex[channel] +
                                                                                      " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] +
                                                                                      " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] +
                                                                                      " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]].ToString() +
                                                                                      " ERROR: emission < Target && Saturating[ch]");
                                    }
                                    doCalibrationFoundLED(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]],
                                                                                         _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]],
                                                                                         _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]],
                                                                                         "emission < Target && Saturating");
                                    SetActionProgress();
                                }
                                else if ((signal < target) && !saturating[channel] && (signal > Dark[channel] + 1000))
                                {
                                    // A reading below target that is more than 1000 above the dark
                                    // level becomes the lower bracket. A reading matched by none
                                    // of these cases leaves the channel with no bracket.
                                    led1[channel] = haveled1[channel];
                                    led1Emission[channel] = signal;
                                    led1Found[channel] = true;
                                }
                            }
                        }

                        // Bisection bounds for a channel with no bracket yet. minNotGood is the
                        // highest value known to be too dim, and maxNotGood the lowest value known
                        // to be too bright or saturating; 0 in maxNotGood means no upper bound is
                        // known.
                        List<long> minNotGood = new List<long>(NumChannelsPerAnalyte);
                        minNotGood.AddRange(zeros);
                        List<long> maxNotGood = new List<long>(NumChannelsPerAnalyte);
                        maxNotGood.AddRange(zeros);
                        List<long> previousLed = new List<long>(NumChannelsPerAnalyte);
                        previousLed.AddRange(zeros);
                        List<long> numTries = new List<long>(NumChannelsPerAnalyte);
                        numTries.AddRange(zeros);

                        // Abort checkpoint between the first reading and the bracketing loop.
                        if (_AbortCalibration)
                        {
                            EndCalibration(false, 100);
                            TraceHelper.WriteError("AutoLEDCalibrationEngine.AutoLED; OLD AutoLED ABORTED");
                            return CalibrationCompletionCode.AutoLEDAborted;
                        }

                        for (int channel = 0; channel < NumChannelsPerAnalyte; channel++)
                        {
                            minNotGood[channel] = 0;
                            maxNotGood[channel] = haveled1[channel];

                            // No bracket yet. A saturating start searches downward between 0 and
                            // the start value. Otherwise the search steps up 1000 from the start
                            // value, with no upper bound.
                            if (!led1Found[channel] && !led2Found[channel])
                            {
                                if (saturating[channel])
                                {
                                    led1[channel] = haveled1[channel];
                                    minNotGood[channel] = 0;
                                    maxNotGood[channel] = haveled1[channel];
                                }
                                else
                                {
                                    led1[channel] = haveled1[channel] + 1000;
                                    minNotGood[channel] = haveled1[channel];
                                    maxNotGood[channel] = 0;
                                }
                            }
                            else if (!led1Found[channel])
                            {
                                // Only the upper bracket is known, so the next try is half of it,
                                // and previousLed remembers the upper value for later midpoints;
                                // led2 = 20000 gives led1 = 10000.
                                if (led2[channel] == 0)
                                {
                                    led1[channel] = haveled1[channel] + 1000;
                                }
                                else
                                {
                                    led1[channel] = led2[channel] / 2;
                                }

                                previousLed[channel] = led2[channel];
                            }
                            else if (!led2Found[channel])
                            {
                                // Only the lower bracket is known, so the upper search starts
                                // 10000 above it.
                                led2[channel] = led1[channel] + 10000;

                                previousLed[channel] = led1[channel];
                            }
                            // Tries restart at 0 for the bracketing loop.
                            numTries[channel] = 0;
                        }

                        // Bracketing loop: each pass sets one LED value per unfinished channel,
                        // pauses once, reads the channels still searching and updates each of
                        // their searches.
                        while (channelsBracketed != NumChannelsPerAnalyte)
                        {
                            if (_AbortCalibration)
                            {
                                EndCalibration(false, 100);
                                TraceHelper.WriteError("AutoLEDCalibrationEngine.AutoLED; OLD AutoLED ABORTED");
                                return CalibrationCompletionCode.AutoLEDAborted;
                            }

                            for (int channel = 0; channel < NumChannelsPerAnalyte; channel++)
                            {
                                // exit if it is not working
                                if (!led1Found[channel] || !led2Found[channel])
                                {
                                    // After 50 tried values without a bracket pair, the channel
                                    // ends as Saturated with emission 0 and its LED off.
                                    if (numTries[channel] >= 50)
                                    {
                                        saturated[channel] = true;
                                        foundLed[channel] = true;
                                        ++channelsFound;
                                        led1Found[channel] = true;
                                        led2Found[channel] = true;
                                        ++channelsBracketed;

                                        _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Saturated;
                                        _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] = 0;
                                        _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], false);
                                        SetActionProgress();
                                        if (_createDebugFile)
                                        {
                                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; LED FOUND Channel : " + boardName + " LED = " + ledindex[channel] +
                                                                                          " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] +
                                                                                          " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] +
                                                                                          " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]].ToString() +
                                                                                          " ERROR: NumTries[ch] >= 50");
                                        }
                                        doCalibrationFoundLED(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]],
                                                                                             _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]],
                                                                                             _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]],
                                                                                             "NumTries > 50");

                                        continue;
                                    }
                                    // Counts this pass toward the limit of 50.
                                    ++numTries[channel];
                                }
                                if (!led1Found[channel] || !led2Found[channel])
                                {
                                    // check led values are in range
                                    if (!led1Found[channel])
                                    {
                                        _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] = (int)led1[channel];
                                        if (led1[channel] > maxled)
                                        {
                                            led1[channel] = maxled;
                                        }
                                        _EOController.SetLEDValue(targetBoard, ledRow[channel], ledColumn[channel], led1[channel]);
                                        _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], true);
                                        string msg = "Setting LED from led1(" + ledRow[channel] + ";" + ledColumn[channel] + ") " + led1[channel];

                                        if (_createDebugFile)
                                        {
                                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; " + msg);
                                        }
                                    }
                                    else if (!led2Found[channel])
                                    {
                                        // led2 is clamped to maxled before it is stored and
                                        // applied.
                                        if (led2[channel] > maxled)
                                        {
                                            led2[channel] = maxled;
                                        }
                                        _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] = (int)led2[channel];
                                        _EOController.SetLEDValue(targetBoard, ledRow[channel], ledColumn[channel], led2[channel]);
                                        _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], true);
                                        string msg = "Setting LED from led2(" + ledRow[channel] + ";" + ledColumn[channel] + ") " + led2[channel];

                                        if (_createDebugFile)
                                        {
                                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; " + msg);
                                        }
                                    }
                                }
                            }

                            // A single 800 ms pause covers every LED set in this pass.
                            if (!ControllerMonitoring.XFECommunication.SimulationMode)
                            {
                                _waitHandle.Reset();
                                _waitHandle.WaitOne(800);
                            }

                            // Only channels still missing a bracket are read and updated.
                            for (int channel = 0; channel < NumChannelsPerAnalyte; channel++)
                            {
                                if (!led1Found[channel] || !led2Found[channel])
                                {
                                    emission[channel] = _EOController.GetHighGainPINDiodeData(targetBoard, ledColumn[channel]);
                                    ReferenceDataRaw[channel] = _EOController.GetReferencePINDiodeData(targetBoard, ledColumn[channel]);

                                    // The same 65000 reference limit as the first reading, again
                                    // ignored when AcceptSaturation is set.
                                    bool sat = !AcceptSaturation && ReferenceDataRaw[channel] > 65000;
                                    if (_createDebugFile)
                                    {
                                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; Emission : " + emission[channel] + " Dark = " + Dark[channel]);
                                    }
                                    long signal = emission[channel] - Dark[channel];

                                    // Search position 1 is published while no bracket exists, 2
                                    // while only the upper bracket exists, and 3 while only the
                                    // lower bracket exists.
                                    if (!led1Found[channel] && !led2Found[channel])
                                    {
                                        doCalibrationLEDSearch(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]], signal, ReferenceDataRaw[channel], 1, 0);
                                    }
                                    else if (!led1Found[channel] && led2Found[channel])
                                    {
                                        doCalibrationLEDSearch(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]], signal, ReferenceDataRaw[channel], 2, 0);
                                    }
                                    else if (led1Found[channel] && !led2Found[channel])
                                    {
                                        doCalibrationLEDSearch(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]], signal, ReferenceDataRaw[channel], 3, 0);
                                    }

                                    // The reading is kept with the bracket value being searched,
                                    // for the interpolation after this loop.
                                    if (!led1Found[channel])
                                    {
                                        led1Emission[channel] = signal;
                                    }
                                    else
                                    {
                                        led2Emission[channel] = signal;
                                    }

                                    // Uses the same truncating long arithmetic as the first
                                    // reading.
                                    double prct = (signal - target) * 100 / target;
                                    string msg = "Reading (" + ledRow[channel] + ";" + ledColumn[channel] + ") " + signal + " prct " + prct;
                                    if (_createDebugFile)
                                    {
                                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; " + msg);
                                    }

                                    // A reading inside the validity band finishes the channel as
                                    // Calibrated with the value just tried, counting it as both
                                    // bracketed and found.
                                    if (Math.Abs(prct) <= _calibrationConfig.ValidityPercentage)
                                    {
                                        _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], false);
                                        if (!led1Found[channel])
                                        {
                                            _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] = (int)led1[channel];
                                        }
                                        else
                                        {
                                            _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] = (int)led2[channel];
                                        }
                                        ++channelsFound;
                                        ++channelsBracketed;
                                        _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Calibrated;
                                        _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] = (int)signal;
                                        led1Found[channel] = true;
                                        led2Found[channel] = true;
                                        foundLed[channel] = true;
                                        if (_createDebugFile)
                                        {
                                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; LED FOUND Channel : " + boardName + " LED = " + ledindex[channel] +
                                                                                          " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] +
                                                                                          " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] +
                                                                                          " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]].ToString() +
                                                                                          " Math.Abs(prct) <= _calibrationConfig.ValidityPercentage");
                                        }
                                        doCalibrationFoundLED(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]],
                                                                                             _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]],
                                                                                             _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]],
                                                                                             "Prct < ValidityPercentage");
                                        SetActionProgress();
                                    }
                                    else if (!led1Found[channel] && !led2Found[channel])
                                    {
                                        // With neither bracket yet, a usable low reading fixes
                                        // led1 as the lower bracket and starts the upper search
                                        // 1000 above it. channelsBracketed is not raised until the
                                        // upper bracket is found.
                                        if (signal > Dark[channel] + 1000 && signal < target)
                                        {
                                            led1Found[channel] = true;
                                            led2[channel] = led1[channel] + 1000;
                                        }
                                        else if (signal < 0 || signal < target && sat || signal < Dark[channel] + 1000 && sat || maxNotGood[channel] == minNotGood[channel] || (maxNotGood[channel] - minNotGood[channel]) == 1)
                                        {
                                            if (_createDebugFile)
                                            {
                                                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; DD Emission : " + signal + " Target = " + target + " Saturation = " + sat + " max = " + maxNotGood[channel] + "min = " + minNotGood[channel] +
                                                    " ERROR: (emission < 0) || (emission < Target && saturation) || (emission < (Dark[ch] + 1000) && saturation) || maxNotGood[ch] == minNotGood[ch] || (maxNotGood[ch] - minNotGood[ch]) == 1");
                                                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; conditions: " + (signal < 0) + (signal < target && sat) + (signal < Dark[channel] + 1000 && sat) + (maxNotGood[channel] == minNotGood[channel]) + ((maxNotGood[channel] - minNotGood[channel]) == 1));
                                            }

                                            saturated[channel] = true;
                                            foundLed[channel] = true;
                                            ++channelsFound;
                                            led1Found[channel] = true;
                                            led2Found[channel] = true;
                                            ++channelsBracketed;

                                            _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Saturated;
                                            _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] = (int)signal;

                                            _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], false);
                                            _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] = (int)haveled1[channel];
                                            SetActionProgress();

                                            doCalibrationFoundLED(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]],
                                                                                                _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]],
                                                                                                _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]],
                                                                                                "(emission < 0) || (emission < Target && saturation) || (emission < (Dark + 1000) && saturation) || maxNotGood == minNotGood || (maxNotGood - minNotGood) == 1");

                                        }
                                        else if (signal > target || sat)
                                        {
                                            // Too bright or saturating: the tried value becomes
                                            // the new upper bound and the next try is the
                                            // midpoint; bounds 0 and 10000 give 5000.
                                            maxNotGood[channel] = led1[channel];
                                            led1[channel] = (minNotGood[channel] + maxNotGood[channel]) / 2;
                                        }
                                        else if (signal < Dark[channel] + 1000)
                                        {
                                            // Too dim: the tried value becomes the lower bound.
                                            // Without an upper bound the value steps up 1000;
                                            // otherwise it takes the midpoint, so bounds 5000 and
                                            // 10000 give 7500.
                                            minNotGood[channel] = led1[channel];
                                            if (maxNotGood[channel] == 0)
                                            {
                                                led1[channel] += 1000;
                                            }
                                            else
                                            {
                                                led1[channel] = (minNotGood[channel] + maxNotGood[channel]) / 2;
                                            }
                                            // check for max value of led1. If max and emission still below target then exit on saturation
                                            if (led1[channel] >= maxled)
                                            {
                                                // Reaching the maximum while still too dim ends the
                                                // channel as Saturated, storing the highest value
                                                // known to be too dim.
                                                saturated[channel] = true;
                                                foundLed[channel] = true;
                                                ++channelsFound;
                                                led1Found[channel] = true;
                                                led2Found[channel] = true;
                                                ++channelsBracketed;

                                                _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Saturated;
                                                _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] = (int)signal;
                                                _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], false);
                                                _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] = (int)minNotGood[channel];
                                                if (_createDebugFile)
                                                {
                                                    TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; LED FOUND Channel : " + boardName + " LED = " + ledindex[channel] +
                                                                                                  " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] +
                                                                                                  " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] +
                                                                                                  " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]].ToString() +
                                                                                                  " ERROR: led1[ch] >= MaximumLEDValue");
                                                }

                                                doCalibrationFoundLED(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]],
                                                                                                     _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]],
                                                                                                     _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]],
                                                                                                     "led1 >= MaximumLEDValue");
                                                SetActionProgress();
                                            }
                                        }
                                    }
                                    else if (!led1Found[channel])
                                    {
                                        // With the upper bracket known and the search going down,
                                        // a usable low reading completes the pair.
                                        if (signal > Dark[channel] + 1000 && signal < target)
                                        {
                                            led1Found[channel] = true;
                                            ++channelsBracketed;
                                        }
                                        else if (signal > target)
                                        {
                                            // Still too bright: the value is remembered and
                                            // halved. If the next try is too dim, the midpoint
                                            // with the remembered value is used, so 10000 too
                                            // bright gives 5000, and 5000 too dim gives 7500.
                                            previousLed[channel] = led1[channel];
                                            led1[channel] = led1[channel] / 2;
                                        }
                                        else if (signal < Dark[channel] + 1000)
                                        {
                                            led1[channel] = (led1[channel] + previousLed[channel]) / 2;
                                        }
                                    }
                                    else if (!led2Found[channel])
                                    {
                                        // With the lower bracket known and the search going up, a
                                        // low reading that saturates, or one still low at the
                                        // maximum LED value, ends the channel as Saturated with
                                        // the current upper value.
                                        if ((sat && signal < target) || (led2[channel] >= maxled && signal < target))
                                        {
                                            saturated[channel] = true;
                                            foundLed[channel] = true;
                                            ++channelsFound;
                                            led1Found[channel] = true;
                                            led2Found[channel] = true;
                                            ++channelsBracketed;

                                            _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Saturated;
                                            _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] = (int)signal;
                                            _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], false);
                                            _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] = (int)led2[channel];
                                            if (_createDebugFile)
                                            {
                                                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; LED FOUND Channel : " + boardName + " LED = " + ledindex[channel] +
                                                                                              " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] +
                                                                                              " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] +
                                                                                              " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]].ToString() +
                                                                                              " ERROR: (saturation && emission < Target) || (led2[ch] >= MaximumLEDValue && emission < Target)");
                                            }

                                            doCalibrationFoundLED(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]],
                                                                                                 _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]],
                                                                                                 _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]],
                                                                                                 "(saturation && emission < Target) || (led2 >= MaximumLEDValue && emission < Target)");
                                            SetActionProgress();
                                        }
                                        else if (signal < target)
                                        {
                                            // Still below target: the value steps up 1000, and the
                                            // previous value is remembered.
                                            previousLed[channel] = led2[channel];
                                            led2[channel] += 1000;
                                        }
                                        else if (sat && signal > target)
                                        {
                                            // Above target but saturating: the value backs off to
                                            // the midpoint between the previous and current
                                            // values.
                                            led2[channel] = (previousLed[channel] + led2[channel]) / 2;
                                        }
                                        else if (signal > target)
                                        {
                                            // Above target without saturation completes the
                                            // bracket pair.
                                            led2Found[channel] = true;
                                            ++channelsBracketed;
                                        }
                                    }
                                }
                            }
                        }

                        // State for the interpolation loop. firstLedVal holds the value tried on
                        // the previous pass, so a repeated value can end the search.
                        List<long> numTriesFinal = new List<long>(NumChannelsPerAnalyte);
                        numTriesFinal.AddRange(zeros);
                        List<long> finalEmission = new List<long>(NumChannelsPerAnalyte);
                        finalEmission.AddRange(zeros);
                        List<long> firstLedVal = new List<long>(NumChannelsPerAnalyte);
                        firstLedVal.AddRange(zeros);

                        // Tries restart for the interpolation loop, which has its own limit of 50.
                        for (int channel = 0; channel < NumChannelsPerAnalyte; channel++)
                        {
                            numTriesFinal[channel] = 0;
                            firstLedVal[channel] = 0;
                            numTries[channel] = 0;
                        }

                        // interpolate between the lower and the upper led
                        for (int channel = 0; channel < NumChannelsPerAnalyte; channel++)
                        {
                            // Straight line through the two brackets, solved for the target. For
                            // example, led1 8000 reading 6000 and led2 12000 reading 14000 give
                            // slope 2, offset -10000 and ledval 10000.
                            if (!foundLed[channel])
                            {
                                double slope = ((double)led1Emission[channel] - (double)led2Emission[channel]) / (led1[channel] - led2[channel]);
                                double offset = led1Emission[channel] - slope * led1[channel];
                                ledval[channel] = (long)((target - offset) / slope);
                            }
                        }

                        // Interpolation loop: runs until every channel is finished, each pass
                        // applying the current ledval, reading it and re-solving.
                        while (channelsFound != NumChannelsPerAnalyte)
                        {
                            if (_AbortCalibration)
                            {
                                EndCalibration(false, 100);
                                TraceHelper.WriteError("AutoLEDCalibrationEngine.AutoLED; OLD AutoLED ABORTED");
                                return CalibrationCompletionCode.AutoLEDAborted;
                            }

                            for (int channel = 0; channel < NumChannelsPerAnalyte; channel++)
                            {
                                if (!foundLed[channel])
                                {
                                    // A channel gets at most 50 passes here before it ends as
                                    // Saturated with emission 0.
                                    if (numTries[channel] >= 50)
                                    {
                                        saturated[channel] = true;
                                        foundLed[channel] = true;
                                        ++channelsFound;
                                        led1Found[channel] = true;
                                        led2Found[channel] = true;
                                        ++channelsBracketed;

                                        _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Saturated;
                                        _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] = 0;
                                        _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], false);
                                        doCalibrationFoundLED(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]],
                                                                                             _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]],
                                                                                             _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]],
                                                                                             "NumTries >= 50");
                                        SetActionProgress();
                                        if (_createDebugFile)
                                        {
                                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; FFF LED FOUND Channel : " + boardName + " LED = " + ledindex[channel] +
                                                                                          " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] +
                                                                                          " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] +
                                                                                          " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]].ToString() +
                                                                                          " ERROR: NumTries[ch] >= 50");
                                        }

                                        continue;
                                    }
                                    ++numTries[channel];
                                }
                                if (!foundLed[channel])
                                {
                                    // An interpolated value at or above the maximum, or a negative
                                    // one, is never applied. The channel ends as Saturated with
                                    // its start value and emission 0.
                                    if (ledval[channel] >= maxled || ledval[channel] < 0)
                                    {
                                        foundLed[channel] = true;
                                        ++channelsFound;

                                        _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Saturated;
                                        _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] = 0;
                                        _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], false);
                                        _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] = (int)haveled1[channel];
                                        if (_createDebugFile)
                                        {
                                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; LED FOUND Channel : " + boardName + " LED = " + ledindex[channel] +
                                                                                          " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] +
                                                                                          " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] +
                                                                                          " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]].ToString() +
                                                                                          " ERROR: ledval[ch] >= MaximumLEDValue || ledval[ch] < 0");
                                        }
                                        doCalibrationFoundLED(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]],
                                                                                             _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]],
                                                                                             _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]],
                                                                                             "ledval >= MaximumLEDValue || ledval < 0");
                                        SetActionProgress();
                                    }
                                    else
                                    {
                                        // The interpolated value is stored before it is read, so a
                                        // channel abandoned later keeps it.
                                        _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] = (int)ledval[channel];
                                        _EOController.SetLEDValue(targetBoard, ledRow[channel], ledColumn[channel], ledval[channel]);
                                        _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], true);
                                        string msg = "Setting LED from ledval(" + ledRow[channel] + ";" + ledColumn[channel] + ") " + ledval[channel];

                                        if (_createDebugFile)
                                        {
                                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; LED FOUND Channel : " + msg);
                                        }
                                    }
                                }
                            }

                            // A single 800 ms pause covers every LED set in this pass.
                            if (!ControllerMonitoring.XFECommunication.SimulationMode)
                            {
                                _waitHandle.Reset();
                                _waitHandle.WaitOne(800);
                            }

                            for (int channel = 0; channel < NumChannelsPerAnalyte; channel++)
                            {
                                if (!foundLed[channel])
                                {
                                    finalEmission[channel] = _EOController.GetHighGainPINDiodeData(targetBoard, ledColumn[channel]);
                                    long signal = finalEmission[channel] - Dark[channel];
                                    double prct = (signal - target) * 100 / target;
                                    ReferenceDataRaw[channel] = _EOController.GetReferencePINDiodeData(targetBoard, ledColumn[channel]);
                                    // Interpolation readings are published with search position 4.
                                    doCalibrationLEDSearch(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]], signal, ReferenceDataRaw[channel], 4, 0);

                                    string msg = "Reading (" + ledRow[channel] + ";" + ledColumn[channel] + ") " + signal + " prct " + prct;
                                    if (_createDebugFile)
                                    {
                                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; LED FOUND Channel : " + msg);
                                    }

                                    // The channel finishes when the reading is in the band, when
                                    // the value just tried repeats the one before it, or when
                                    // numTriesFinal reaches 50. Only the first case gives
                                    // Calibrated quality.
                                    if (Math.Abs(prct) <= _calibrationConfig.ValidityPercentage || firstLedVal[channel] == ledval[channel] || numTriesFinal[channel] == 50)
                                    {
                                        foundLed[channel] = true;
                                        ++channelsFound;
                                        _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] = (int)ledval[channel];
                                        // A 50 ms pause before the LED is switched off, outside
                                        // simulation.
                                        if (!ControllerMonitoring.XFECommunication.SimulationMode)
                                        {
                                            _waitHandle.Reset();
                                            _waitHandle.WaitOne(50);
                                        }
                                        _EOController.SetLEDStatus(targetBoard, ledRow[channel], ledColumn[channel], false);
                                        if (Math.Abs(prct) <= _calibrationConfig.ValidityPercentage)
                                        {
                                            _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Calibrated;
                                        }
                                        else
                                        {
                                            _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]] = CalibrationQuality.Saturated;
                                        }
                                        _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] = (int)signal;
                                        if (_createDebugFile)
                                        {
                                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED; LED FOUND Channel : " + boardName + " LED = " + ledindex[channel] +
                                                                                          " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]] +
                                                                                          " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]] +
                                                                                          " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]].ToString() +
                                                                                          " Math.Abs(prct) <= _calibrationConfig.ValidityPercentage || firstLedVal[ch] == ledval[ch] || numTries[ch] == 50");
                                        }
                                        doCalibrationFoundLED(boardName, ledindex[channel], _Calibration.GetCalibrationData(boardName).LEDValues[ledindex[channel]],
                                                                                             _Calibration.GetCalibrationData(boardName).Emissions[ledindex[channel]],
                                                                                             _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[ledindex[channel]],
                                                                                             "prct <= ValidityPercentage || firstLedVal == ledval || numTries == 50");
                                        SetActionProgress();
                                    }
                                    else
                                    {
                                        // Otherwise the tried point stands in for the bracket on
                                        // its side for one re-solve: a low reading is paired with
                                        // the upper bracket and a high one with the lower bracket.
                                        // led1, led2 and their readings stay unchanged.
                                        ++numTriesFinal[channel];
                                        firstLedVal[channel] = ledval[channel];
                                        double slope, offset;
                                        if (signal < target)
                                        {
                                            // Example: ledval 9000 reading 8000, below target
                                            // 10000, paired with led2 12000 reading 14000, gives
                                            // slope 2, offset -10000 and a next value of 10000.
                                            slope = ((double)signal - (double)led2Emission[channel]) / (ledval[channel] - led2[channel]);
                                            offset = signal - slope * ledval[channel];
                                        }
                                        else
                                        {
                                            slope = ((double)led1Emission[channel] - (double)signal) / (led1[channel] - ledval[channel]);
                                            offset = led1Emission[channel] - slope * led1[channel];
                                        }
                                        ledval[channel] = (long)((target - offset) / slope);
                                    }
                                }
                            }

                            // Abort checkpoint after each interpolation pass.
                            if (_AbortCalibration)
                            {
                                EndCalibration(false, 100);
                                TraceHelper.WriteError("AutoLEDCalibrationEngine.AutoLED; OLD AutoLED ABORTED");
                                return CalibrationCompletionCode.AutoLEDAborted;
                            }
                        }
                    }
                    if (_createDebugFile)
                    {
                        TraceHelper.WriteInfo(  "AutoLEDCalibrationEngine.AutoLED; AUTOLED Analyte : " + boardName + " COMPLETED");
                    }
                }

                TraceHelper.WriteInfo( "AutoLEDCalibrationEngine.AutoLED; AUTOLED COMPLETED");
                // The success path calls EndCalibration(true), which ends progress without
                // publishing a system abort.
                EndCalibration(true);

                return CalibrationCompletionCode.Success;
            }
            catch (Exception e)
            {
                // Any exception, including cast errors and failures in controller calls, publishes
                // an error, ends with error number 40 and reports AutoLEDErrorLowSignal.
                ControllerMonitoring.XFECommunication.PublishError("AutoLEDCalibrationEngine.AUTOLED; Exception Caught. Ending Assay {0} {1}", new object[] {e.Message, e.GetType().ToString()});
                EndCalibration(false, 40);
                return CalibrationCompletionCode.AutoLEDErrorLowSignal;
            }
        }

        /// <summary>
        /// Newer search: each channel lights one LED per pass, and each well gets at most maxTry
        /// counted turns. The first value comes from the saved LED value or the analyte's start
        /// default. Readings far below target are scaled toward 15% of the target, the first usable
        /// reading extrapolates a line anchored at LED value 350, and later readings refine that
        /// line with DoLinearFit. Saturation halves the distance to the last dim value. Calibrated
        /// values update the start defaults for later runs.
        /// </summary>
        public CalibrationCompletionCode AutoLED2(Object Boards, Boolean ManualCalibration = false, Boolean AcceptSaturation = false)
        {
            _AbortCalibration = false;
            try
            {
                // Turns allowed per well. Setting numTries to maxTry below forces a well to be
                // abandoned on its next turn.
                int maxTry = 15;
                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; NEW AutoLED Started");
                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; CONFIGURATION validity Percentage {0} Targets {1} {2} Num Points {3}  Final validity percentage {4} Manual {5} Accept Saturation {6}",
                                                        _calibrationConfig.ValidityPercentage, 
                                                        _calibrationConfig.LEDTargets[0], _calibrationConfig.LEDTargets[1],
                                                        _calibrationConfig.NumCalibrationPoints, 
                                                        _calibrationConfig.FinalValidityPercentage,
                                                        ManualCalibration.ToString(), AcceptSaturation.ToString());

                // From here on, AbortCalibration takes effect. Every exit below goes through
                // EndCalibration.
                _Calibrating = true;
                if (_AbortCalibration)
                {
                    EndCalibration(false, 100);
                    TraceHelper.WriteError("AutoLEDCalibrationEngine.AutoLED2; NEW AutoLED ABORTED");
                    return CalibrationCompletionCode.AutoLEDAborted;
                }

                IList<string> boards = (IList<string>)Boards;

                int NumChannelsPerAnalyte = 0;
               
                NumChannelsPerAnalyte = _EOController.NumChannelsPerAnalyte;
                // Unlike AutoLED, boards are not filtered through MapBoard, so every listed name
                // counts toward the progress total.
                int numAcqBoards = boards.Count;

                // One progress step per well per board, matched by one SetActionProgress call for
                // each finished or abandoned well.
                StartActionProgressMode("Calib. LED", _EOController.NumWellsPerAnalyte * numAcqBoards);

                List<long> zeros = new List<long>();
                List<int> res = new List<int>();
                List<bool> flags = new List<bool>();
                // Template lists as in AutoLED, plus doubles for the per-channel slopes and
                // offsets.
                List<double> doublezeros = new List<double>();

                for (int i = 0; i < NumChannelsPerAnalyte; i++)
                {
                    zeros.Add(0);
                    res.Add(0);
                    flags.Add(false);
                    doublezeros.Add(0.0);
                }

                List<int> Channels = new List<int>(NumChannelsPerAnalyte);
                Channels.AddRange(res);

                foreach (string boardName in boards)
                {
                    // Outside simulation, each board starts with an 800 ms settle pause.
                    if (!ControllerMonitoring.XFECommunication.SimulationMode)
                    {
                        _waitHandle.Reset();
                        _waitHandle.WaitOne(800);
                    }

                    BoardAddress targetBoard = _EOController.MapBoard(boardName);

                    if (_AbortCalibration)
                    {
                        EndCalibration(false, 100);
                        return CalibrationCompletionCode.AutoLEDAborted;
                    }

                    if (_createDebugFile)
                    {
                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; Analyte : " + boardName);
                    }

                    // Every LED of the board is switched off, and after a 100 ms pause the dark
                    // levels are read.
                    _EOController.AllLEDOff(boardName, false);

                    if (!ControllerMonitoring.XFECommunication.SimulationMode)
                    {
                        _waitHandle.Reset();
                        _waitHandle.WaitOne(100);
                    }

                    long target = GetLEDTarget(boardName);
                    // mintargettry is 15% of the target, and mintargetmax is 2% below that; target
                    // 10000 gives 1500 and 1470. Readings below mintargetmax count as too dim to
                    // fit a line.
                    long mintargettry = (15 * target) / 100;
                    long mintargetmax = mintargettry - ((2 * mintargettry) / 100);
                    _Calibration.GetCalibrationData(boardName).EmissionTarget = (int)target;

                    if (_createDebugFile)
                    {
                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; Target : " + target);
                    }

                    // Dark levels for all channels come from one ReadHighGains call with the LEDs
                    // off, indexed by channel position like the readings below.
                    List<long> Dark = _EOController.ReadHighGains(boardName);
                    List<int> acqCounter = new List<int>();
                    List<List<long>> emissionHistory = new List<List<long>>();
                    List<List<long>> ledHistory = new List<List<long>>();
                    List<long> vlow = new List<long>();
                    List<List<int>> outlierIndex = new List<List<int>>();

                    for (int channel = 0; channel < NumChannelsPerAnalyte; channel++)
                    {
                        List<long> values = new List<long>();
                        emissionHistory.Add(values);
                        List<long> leds = new List<long>();
                        ledHistory.Add(leds);
                        Channels[channel] = _EOController.MapChannelOnBoard(boardName, channel);
                        acqCounter.Add(0);

                        if (_createDebugFile)
                        {
                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; Dark Emission : " + Dark[channel] + " Channel : " + channel);
                        }
                        // A channel's fallback start value vlow is the O2 default for a board
                        // named exactly O2, and the pH default for any other board.
                        if (string.Equals(boardName, "O2"))
                        {
                            vlow.Add(O2StartDefault);
                        }
                        else
                        {
                            vlow.Add(pHStartDefault);
                        }

                        // Per-channel list of history positions that DoLinearFit has rejected;
                        // DoLinearFit adds to it on each call.
                        List<int> inner = new List<int>();
                        outlierIndex.Add(inner);
                    }

                    long maxled = _calibrationConfig.MaximumLED;
                    if (_createDebugFile)
                    {
                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; Maximum LED : " + maxled);
                    }

                    // Per-well state, indexed by logical well index: searchF marks a finished
                    // well, notReadyF a well whose search still needs setting up, and numTries the
                    // turns spent on it.
                    List<bool> searchF = new List<bool>();
                    List<bool> notReadyF = new List<bool>();
                    List<int> numTries = new List<int>();
                    for (int i = 0; i < _EOController.NumWellsPerAnalyte; i++)
                    {
                        searchF.Add(false);
                        notReadyF.Add(true);
                        numTries.Add(0);
                    }
                    // The board is done when every well has finished, counting abandoned wells as
                    // finished.
                    long foundCount = 0;
                    long totalCount = _EOController.NumWellsPerAnalyte;
                    // Current physical row and column of each channel's LED, and the logical well
                    // index it works on.
                    List<int> acqIndex = new List<int>(NumChannelsPerAnalyte);
                    acqIndex.AddRange(res);
                    List<int> chIndex = new List<int>(NumChannelsPerAnalyte);
                    chIndex.AddRange(res);
                    List<int> indexIndex = new List<int>(NumChannelsPerAnalyte);
                    indexIndex.AddRange(res);

                    // Per-channel state for the well each channel is on. vled is the value to try,
                    // lowerLed the last value judged too dim, saturatedLed the lowest value seen
                    // saturating, and lowEmissionLed the highest value seen far too dim.
                    List<long> vled = new List<long>(NumChannelsPerAnalyte);
                    vled.AddRange(zeros);
                    List<long> lowerLed = new List<long>(NumChannelsPerAnalyte);
                    lowerLed.AddRange(zeros);
                    List<long> saturatedLed = new List<long>(NumChannelsPerAnalyte);
                    saturatedLed.AddRange(zeros);
                    List<long> lowEmissionLed = new List<long>(NumChannelsPerAnalyte);
                    lowEmissionLed.AddRange(zeros);
                    List<bool> saturatedF = new List<bool>(NumChannelsPerAnalyte);
                    saturatedF.AddRange(flags);
                    List<double> slopes = new List<double>(NumChannelsPerAnalyte);
                    slopes.AddRange(doublezeros);
                    List<double> offsets = new List<double>(NumChannelsPerAnalyte);
                    offsets.AddRange(doublezeros);
                    List<int> lowCount = new List<int>(NumChannelsPerAnalyte);
                    lowCount.AddRange(res);
                    // The stage published with each reading: 0 for the first turn, 1 far too dim,
                    // 2 first extrapolation, 3 fitted, 4 saturated.
                    List<int> searchPosition = new List<int>(NumChannelsPerAnalyte);
                    searchPosition.AddRange(res);

                    // Each pass sets one LED per channel, pauses once, reads all channels together
                    // and updates each channel's current well.
                    while (foundCount != totalCount)
                    {
                        for (int I = 0; I < NumChannelsPerAnalyte; I++)
                        {
                            int position = acqCounter[I];
                            acqIndex[I] = position;
                            chIndex[I] = I;
                            // Same index rule as AutoLED: row * NumColumnsPerAnalyte + column,
                            // with row and column swapped when the board is not a multiboard.
                            indexIndex[I] = acqIndex[I] * _EOController.NumColumnsPerAnalyte;
                            indexIndex[I] = indexIndex[I] + chIndex[I];

                            if (!_Multiboard)
                            {
                                acqIndex[I] = I;
                                chIndex[I] = position;
                                indexIndex[I] = acqIndex[I] * _EOController.NumColumnsPerAnalyte;
                                indexIndex[I] = indexIndex[I] + chIndex[I];
                            }
                            // When the channel's current well is finished, the channel moves to
                            // the next position, one step per pass. At the last position the
                            // channel is skipped for this pass.
                            if (searchF[indexIndex[I]])
                            {
                                if (acqCounter[I] >= _numAcq - 1)
                                {
                                    continue;
                                }
                                ++acqCounter[I];
                                position = acqCounter[I];
                                if (!_Multiboard)
                                {
                                    chIndex[I] = position;
                                    indexIndex[I] = acqIndex[I] * _EOController.NumColumnsPerAnalyte;
                                    indexIndex[I] = indexIndex[I] + chIndex[I];
                                }
                                else
                                {
                                    acqIndex[I] = position;
                                    indexIndex[I] = acqIndex[I] * _EOController.NumColumnsPerAnalyte;
                                    indexIndex[I] = indexIndex[I] + chIndex[I];
                                }
                            }
                            // The physical row and column from the mapping drive the LED calls,
                            // while indexIndex stays logical.
                            IXfePoint2D point = _EOController.MapAnalyteOnBoard(boardName, acqIndex[I], chIndex[I]);
                            acqIndex[I] = point.Row;
                            chIndex[I] = point.Column;

                            // Each turn adds a try. Once the count passes maxTry, on the 16th
                            // counted turn or on the turn after numTries was set to maxTry, the
                            // well is abandoned as Saturated without another reading.
                            ++numTries[indexIndex[I]];
                            if (numTries[indexIndex[I]] > maxTry)
                            {
                                searchF[indexIndex[I]] = true;
                                ++foundCount;
                                _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]] = CalibrationQuality.Saturated;
                                if (_createDebugFile)
                                {
                                    TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; LED FOUND Channel : " + boardName + " LED = " + indexIndex[I] +
                                                                                  " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                  " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                  " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]].ToString() +
                                                                                  " NumTries[led[ch]] > MaxTries");
                                }
                                doCalibrationFoundLED(boardName, indexIndex[I], _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]],
                                                                                     _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]],
                                                                                     _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]],
                                                                                     "NumTries > MaxTries");
                                SetActionProgress();
                                continue;
                            }

                            // On the first turn of a well, the search starts from the saved LED
                            // value. It uses vlow instead when the saved value is below vlow or at
                            // or above the maximum, unless the calibration is manual. An offset of
                            // 0 marks that no line has been fitted yet.
                            if (notReadyF[indexIndex[I]])
                            {
                                lowerLed[I] = 350; // just not to be zero
                                vled[I] = _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]];
                                if (((vled[I] < vlow[I]) || vled[I] >= maxled))
                                {
                                    if (!ManualCalibration)
                                    {
                                        vled[I] = vlow[I];
                                    }
                                }
                                slopes[I] = 0;
                                offsets[I] = 0;
                                notReadyF[indexIndex[I]] = false;
                                emissionHistory[I].Clear();
                                ledHistory[I].Clear();
                                lowCount[I] = 0;
                                searchPosition[I] = 0;
                                // Preset to Saturated, so an abandoned well keeps that quality.
                                _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]] = CalibrationQuality.Saturated;
                                // Set 10 above the maximum, so no value counts as known to
                                // saturate until a saturated reading is seen.
                                saturatedLed[I] = maxled + 10;
                                // 350 is the floor of the LED range this search uses, and a next
                                // value at or below lowEmissionLed abandons the well.
                                lowEmissionLed[I] = 350;
                            }
                            // Reapplied on every turn, including the value computed by the
                            // previous turn.
                            _EOController.SetLEDValue(targetBoard, acqIndex[I], chIndex[I], vled[I]);
                            _EOController.SetLEDStatus(targetBoard, acqIndex[I], chIndex[I], true);

                            string msg = "Setting LED (" + acqIndex[I] + ";" + chIndex[I] + ") " + vled[I];

                            if (_createDebugFile)
                            {
                                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; " + msg);
                            }
                        }

                        // A single 800 ms pause serves the LEDs of every channel.
                        if (!ControllerMonitoring.XFECommunication.SimulationMode)
                        {
                            _waitHandle.Reset();
                            _waitHandle.WaitOne(800);
                        }

                        // Abort checkpoint after the LEDs are lit and before they are read.
                        if (_AbortCalibration)
                        {
                            EndCalibration(false, 100);
                            TraceHelper.WriteError("AutoLEDCalibrationEngine.AutoLED2; NEW AutoLED ABORTED");
                            return CalibrationCompletionCode.AutoLEDAborted;
                        }

                        // High-gain readings give the emission. The low-gain readings are used
                        // here only in published and traced messages.
                        List<long> Emission = _EOController.ReadHighGains(boardName);
                        List<long> ReferenceData = _EOController.ReadLowGains(boardName);

                        for (int I = 0; I < NumChannelsPerAnalyte; I++)
                        {
                            // Every channel's LED is switched off right after the read, whether
                            // its well is finished or not, so each pass starts dark.
                            _EOController.SetLEDStatus(targetBoard, acqIndex[I], chIndex[I], false);
                            if (!searchF[indexIndex[I]])
                            {
                                long signal = Emission[I] - Dark[I];

                                // Saturation in this search is judged from the dark-subtracted
                                // emission exceeding 64000.
                                if (signal > 64000)
                                {
                                    saturatedF[I] = true;
                                }
                                else
                                {
                                    saturatedF[I] = false;
                                }

                                // The reading is published with the stage set by the previous turn
                                // of this well.
                                doCalibrationLEDSearch(boardName, indexIndex[I], vled[I], signal, ReferenceData[I], searchPosition[I], 0);

                                // The tried value and its reading are stored on every turn, so an
                                // abandoned well keeps its last attempt.
                                _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] = (int)signal;
                                _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] = (int)vled[I];

                                // Computed in double, so the band test sees fractions: signal
                                // 10450 with target 10000 gives 4.5%.
                                double prct = ((double)signal - (double)target) * 100.0 / target;
                                string readingMsg = "Reading (" + acqIndex[I] + ";" + chIndex[I] + ") " + signal + " prct " + prct;
                                if (_createDebugFile)
                                {
                                    TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; " + readingMsg);
                                }
                                if (ControllerMonitoring.XFECommunication.SimulationMode)
                                {
                                    // In simulation mode, wells 0, 2 and 4 are finished as
                                    // Saturated after their first reading.
                                    if (indexIndex[I] == 0 || indexIndex[I] == 2 || indexIndex[I] == 4)
                                    {
                                        searchF[indexIndex[I]] = true;
                                        ++foundCount;
                                        _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]] = CalibrationQuality.Saturated;
                                        if (_createDebugFile)
                                        {
                                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; LED FOUND Channel : " + boardName + " LED = " + indexIndex[I] +
                                                                                          " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                          " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                          " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]].ToString() +
                                                                                          " ControllerMonitoring.XFECommunication.SimulationMode && (led[ch] == 0 || led[ch] == 2 || led[ch] == 4)");
                                        }
                                        doCalibrationFoundLED(boardName, indexIndex[I], _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]],
                                                                                             _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]],
                                                                                             _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]],
                                                                                             "SimulationMode && (led == 0 || led == 2 || led == 4");
                                        SetActionProgress();
                                        continue;
                                    }
                                }
                                if (Math.Abs(prct) <= _calibrationConfig.ValidityPercentage)
                                {
                                    searchF[indexIndex[I]] = true;
                                    // A success updates vlow, the fallback start for this
                                    // channel's later wells. The first position takes vled
                                    // outright, and later positions average it in, so 6000 and
                                    // 7000 give 6500.
                                    if (acqCounter[I] == 0)
                                    {
                                        vlow[I] = vled[I];
                                    }
                                    else
                                    {
                                        vlow[I] = (vlow[I] + vled[I]) / 2;
                                    }
                                    ++foundCount;

                                    _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]] = CalibrationQuality.Calibrated;
                                    // Slopes and offsets hold the last line used, or 0 when the
                                    // first reading already passed.
                                    _Calibration.GetCalibrationData(boardName).Slopes[indexIndex[I]] = slopes[I];
                                    _Calibration.GetCalibrationData(boardName).SlopeOffsets[indexIndex[I]] = offsets[I];

                                    if (_createDebugFile)
                                    {
                                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; LED FOUND Channel : " + boardName + " LED = " + indexIndex[I] +
                                                                                      " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                      " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                      " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]].ToString() +
                                                                                      " Math.Abs(prct) <= _calibrationConfig.ValidityPercentage");
                                    }
                                    doCalibrationFoundLED(boardName, indexIndex[I], _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]],
                                                                                         _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]],
                                                                                         _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]],
                                                                                         "prct <= ValidityPercentage");
                                    SetActionProgress();
                                }
                                else if (ManualCalibration)
                                {
                                    // Manual calibration finishes each well after one reading, as
                                    // Saturated.
                                    searchF[indexIndex[I]] = true;
                                    ++foundCount;

                                    _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]] = CalibrationQuality.Saturated;
                                    _Calibration.GetCalibrationData(boardName).Slopes[indexIndex[I]] = slopes[I];
                                    _Calibration.GetCalibrationData(boardName).SlopeOffsets[indexIndex[I]] = offsets[I];
                                    if (_createDebugFile)
                                    {
                                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; LED FOUND Channel : " + boardName + " LED = " + indexIndex[I] +
                                                                                      " LED= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                      " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                      " Q = " + _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]].ToString() +
                                                                                      " ManualCalibration");
                                    }

                                    doCalibrationFoundLED(boardName, indexIndex[I], _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]],
                                                                                         _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]],
                                                                                         _Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[indexIndex[I]],
                                                                                         "ManualCalibration");
                                    SetActionProgress();
                                }
                                else
                                {
                                    // Saturated: the lowest saturating value is recorded, and the
                                    // distance to lowerLed is halved, so lowerLed 350 and vled
                                    // 10350 give 5350. A gap under 100 abandons the well on its
                                    // next turn.
                                    if (saturatedF[I])
                                    {
                                        // vled is too high trying lower value
                                        if (vled[I] < saturatedLed[I])
                                        {
                                            saturatedLed[I] = vled[I];
                                        }
                                        string msg;
                                        if ((vled[I] - lowerLed[I]) < 100)
                                        {
                                            numTries[indexIndex[I]] = maxTry;
                                            msg = "Maximum num invalid: " + boardName + " LED = " + indexIndex[I] +
                                                                                               " LED Value= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                               " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                               " Reference = " + ReferenceData[I];
                                            if (_createDebugFile)
                                            {
                                                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; " + msg);
                                            }
                                        }
                                        searchPosition[I] = 4;
                                        vled[I] = lowerLed[I] + (vled[I] - lowerLed[I]) / 2;
                                        msg = "SATURATION: " + boardName + " LED = " + indexIndex[I] +
                                                                                               " LED Value= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                               " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                               " Reference = " + ReferenceData[I];
                                        if (_createDebugFile)
                                        {
                                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; " + msg);

                                        }
                                    }
                                    else if (signal < mintargetmax)
                                    {
                                        // Far too dim. Unless the limit is hit, the turn is handed
                                        // back, so it does not use up maxTry; more than 20 such
                                        // readings, or one at the maximum LED value, abandon the
                                        // well.
                                        ++lowCount[I];
                                        if (vled[I] > lowEmissionLed[I])
                                        {
                                            lowEmissionLed[I] = vled[I];
                                        }
                                        searchPosition[I] = 1;
                                        string msg;
                                        if (lowCount[I] > 20 || vled[I] == maxled)
                                        {
                                            numTries[indexIndex[I]] = maxTry;
                                            msg = "Maximum num invalid: " + boardName + " LED = " + indexIndex[I] +
                                                                                               " LED Value= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                               " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                               " Reference = " + ReferenceData[I];
                                            if (_createDebugFile)
                                            {
                                                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; " + msg);
                                            }
                                        }
                                        else
                                        {
                                            // The dim value becomes lowerLed, the floor for later
                                            // halving on saturation.
                                            lowerLed[I] = vled[I];
                                            // Line through (350, 0) and the reading, solved for
                                            // mintargettry. vled 2350 with signal 500 gives slope
                                            // 0.25 and a next value of 6350, where 0.25 * (6350 -
                                            // 350) = 1500.
                                            double slopein = signal / (vled[I] - 350.0);
                                            double offsetin = signal - slopein * vled[I];
                                            double ledin = (mintargettry - offsetin) / slopein;

                                            vled[I] = (int)ledin;

                                            msg = "Emission too low: " + boardName + " LED = " + indexIndex[I] +
                                                                                               " LED Value= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                               " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                               " New Led Value = " + vled[I];
                                            --numTries[indexIndex[I]];
                                            if (_createDebugFile)
                                            {
                                                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; " + msg);

                                            }
                                        }
                                    }
                                    else if (vled[I] == maxled && signal < target)
                                    {
                                        // At the maximum and still below target, no higher value
                                        // exists, so the well is abandoned on its next turn.
                                        string msg = "Maximum LED value reached: " + boardName + " LED = " + indexIndex[I] +
                                                                                               " LED Value= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                               " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                               " Reference = " + ReferenceData[I];
                                        numTries[indexIndex[I]] = maxTry;
                                        if (_createDebugFile)
                                        {
                                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; " + msg);

                                        }
                                    }
                                    else
                                    {

                                        // On the first usable reading, the value becomes lowerLed
                                        // and vlow. The search then extrapolates along the line
                                        // through (350, 0) to the full target and starts the fit
                                        // history. vled 5350 with signal 8000 and target 10000
                                        // gives slope 1.6 and a next value of 6600.
                                        if (offsets[I] == 0)
                                        {
                                            lowerLed[I] = vled[I];
                                            vlow[I] = vled[I];
                                            searchPosition[I] = 2;
                                            slopes[I] = signal / (vled[I] - 350.0);
                                            offsets[I] = signal - slopes[I] * vled[I];
                                            double ledin = (target - offsets[I]) / slopes[I];
                                            ledHistory[I].Add(vled[I]);
                                            emissionHistory[I].Add(signal);
                                            vled[I] = (int)ledin;

                                            string msg = "First Extrapolation " + boardName + " LED = " + indexIndex[I] +
                                                                                               " LED Value= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                               " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                               " New Led Value = " + vled[I] +
                                                                                               " Slope = " + slopes[I] +
                                                                                               " Offset = " + offsets[I];
                                            if (_createDebugFile)
                                            {
                                                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; " + msg);

                                            }
                                        }
                                        else
                                        {
                                            // Later usable readings add a point and refit all
                                            // history points not marked as outliers.
                                            emissionHistory[I].Add(signal);
                                            ledHistory[I].Add(vled[I]);

                                            double slopeout = 0;
                                            double offsetout = 0;
                                            searchPosition[I] = 3;
                                            // UseLast is false, so every history point except the
                                            // rejected ones takes part in the fit.
                                            bool result = DoLinearFit(ledHistory[I], emissionHistory[I], outlierIndex[I], ref slopeout, ref offsetout, target, false);

                                            if (result)
                                            {
                                                slopes[I] = slopeout;
                                                offsets[I] = offsetout;
                                                double led = (target - offsets[I]) / slopes[I];
                                                vled[I] = (int)led;
                                                // A fitted slope of 0 or less still sets the next
                                                // value, but numTries drops to 8, which leaves at
                                                // most seven more counted readings.
                                                if (slopeout <= 0)
                                                {
                                                    numTries[indexIndex[I]] = 8;
                                                    string msg = "Invalid Slop Linear regression " + boardName + " LED = " + indexIndex[I] +
                                                                                               " LED Value= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                               " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                               " New Led Value = " + vled[I] +
                                                                                               " Slope = " + slopes[I] +
                                                                                               " Offset = " + offsets[I];
                                                    if (_createDebugFile)
                                                    {
                                                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; " + msg);
                                                    }
                                                }
                                                else
                                                {
                                                    string msg = "Linear regression " + boardName + " LED = " + indexIndex[I] +
                                                                                               " LED Value= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                               " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                               " New Led Value = " + vled[I] +
                                                                                               " Slope = " + slopes[I] +
                                                                                               " Offset = " + offsets[I];
                                                    if (_createDebugFile)
                                                    {
                                                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; " + msg);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Without a fit, the value steps 50 toward the
                                                // target.
                                                if (signal > target)
                                                {
                                                    vled[I] = vled[I] - 50;
                                                }
                                                else
                                                {
                                                    vled[I] = vled[I] + 50;
                                                }
                                                string msg = "Linear regression failure" + boardName + " LED = " + indexIndex[I] +
                                                                                               " LED Value= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                               " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                               " New Led Value = " + vled[I] +
                                                                                               " Slope = " + slopes[I] +
                                                                                               " Offset = " + offsets[I];
                                                if (_createDebugFile)
                                                {
                                                    TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; " + msg);
                                                }
                                            }
                                        }
                                    }
                                    //get vled in range
                                    if (vled[I] >= maxled || vled[I] < 350)
                                    {
                                        // Values outside the range 350 to maxled are replaced by
                                        // maxled.
                                        vled[I] = maxled;
                                        string msg = "Trying max led " + boardName + " LED = " + indexIndex[I] +
                                                                                               " LED Value= " + _Calibration.GetCalibrationData(boardName).LEDValues[indexIndex[I]] +
                                                                                               " Emission = " + _Calibration.GetCalibrationData(boardName).Emissions[indexIndex[I]] +
                                                                                               " New Led Value = " + vled[I] +
                                                                                               " Slope = " + slopes[I] +
                                                                                               " Offset = " + offsets[I];
                                        if (_createDebugFile)
                                        {
                                            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; " + msg);

                                        }
                                    }

                                    // None of them are going to work
                                    if (vled[I] >= saturatedLed[I] || vled[I] <= lowEmissionLed[I])
                                    {
                                        // A next value at or above the lowest known saturating
                                        // value, or at or below the highest far-too-dim value,
                                        // would repeat a known failure, so the well is abandoned
                                        // on its next turn.
                                        numTries[indexIndex[I]] = maxTry;
                                    }
                                }
                            }
                        }
                    }
                    if (_createDebugFile)
                    {
                        TraceHelper.WriteInfo("AutoLEDCalibrationEngine.AutoLED2; AUTOLED Analyte : " + boardName + " COMPLETED");
                    }

                    // The mean LED value of the board's Calibrated wells becomes the start default
                    // for its analyte; 6000, 6500 and 7000 give 6500. With no Calibrated well, the
                    // default stays as it was.
                    long totalLed = 0;
                    long totalC = 0;
                    for (int i = 0; i < _EOController.NumWellsPerAnalyte; i++)
                    {
                        if (_Calibration.GetCalibrationData(boardName).LEDCalibrationQuality[i] == CalibrationQuality.Calibrated)
                        {
                            totalLed += _Calibration.GetCalibrationData(boardName).LEDValues[i];
                            ++totalC;
                        }
                    }

                    if (totalC > 0)
                    {
                        totalLed = totalLed / totalC;
                        if (string.Equals(boardName, "O2"))
                        {
                            O2StartDefault = (int)totalLed;
                        }
                        else
                        {
                            pHStartDefault = (int)totalLed;
                        }
                    }
                }

                // Reached only after every board has finished all its wells.
                TraceHelper.WriteInfo( "AutoLEDCalibrationEngine.AutoLED2; COMPLETED");
                EndCalibration(true);

                return CalibrationCompletionCode.Success;
            }
            catch (Exception e)
            {
                // Any exception publishes an error, ends with error number 40 and reports
                // AutoLEDErrorLowSignal, as in AutoLED.
                ControllerMonitoring.XFECommunication.PublishError("AutoLEDCalibrationEngine.AUTOLED2; Exception Caught. Ending Assay  {0} {1}", new object[] {e.Message, e.GetType().ToString()});
                EndCalibration(false, 40);
                return CalibrationCompletionCode.AutoLEDErrorLowSignal;
            }
        }

        /// <summary>
        /// Fits a least-squares line of emission against LED value over the history, after
        /// rejecting at most one new outlier per call. Returns false when the lists differ in
        /// length, hold fewer than two points, or leave no spread in the LED values used. Rejected
        /// positions are added to the caller's outlierIndex and stay excluded on later calls.
        /// UseLast limits both the outlier scan and the fit to the last four points.
        /// </summary>
        public static bool DoLinearFit(List<long> LEDValues, List<long> Emissions, List<int> outlierIndex, ref double Slope, ref double Offset, double Target, bool UseLast = false)
        {
            DateTime Start = DateTime.Now;

            Slope = 0;
            Offset = 0;
            double sumxy = 0;
            double sumx = 0;
            double sumy = 0;
            double sumxx = 0;
            double numpt = 0;
            double meanxy = 0;
            double meanx = 0;

            numpt = LEDValues.Count;

            // Mismatched lists return false with Slope and Offset already reset to 0.
            if (LEDValues.Count != Emissions.Count)
            {
                return false;
            }
            if (numpt < 2)
            {
                return false;
            }

            int maxdiff = -1;
            long maxvalue = 0;

            int I = 0;
            if (numpt > 2)
            {
                if (UseLast)
                {
                    // With UseLast, only the last four points take part, or all of them when there
                    // are fewer.
                    I = (int)numpt - 4;
                }


                if (I < 0)
                {
                    I = 0;
                }
                // The newest point is never a candidate. Only earlier points more than 50% away
                // from the target can be rejected, and only the farthest one; with target 10000, a
                // reading of 4000 is 60% off and qualifies.
                for (int i = I; i < numpt - 1; i++)
                {
                    if (!outlierIndex.Contains(i))
                    {
                        long diff = Math.Abs(Emissions[i] - (long)Target);
                        double prct = (diff / Target) * 100;
                        if (diff > maxvalue && prct > 50)
                        { maxdiff = i; maxvalue = diff; }
                    }
                }
            }
            // At most one position is added per call, so repeated calls can reject several points
            // over time.
            if (maxdiff >= 0)
            {
                outlierIndex.Add(maxdiff);
            }
            numpt = 0;

            for (int i = I; i < LEDValues.Count; i++)
            {
                if (!outlierIndex.Contains(i))
                {
                    sumxy = sumxy + (LEDValues[i] * Emissions[i]);
                    sumx = sumx + LEDValues[i];
                    sumy = sumy + Emissions[i];
                    sumxx = sumxx + (LEDValues[i] * LEDValues[i]);
                    numpt++;
                }
            }
            double n = 0;
            double d = 0;
            // Least-squares numerator and denominator for the slope. d is 0 when every LED value
            // used is the same, or when no point is left.
            n = ((numpt * sumxy) - (sumx * sumy));
            d = ((numpt * sumxx) - (sumx * sumx));

            if (d == 0)
            {
                return false;
            }

            // Example: points (5000, 7440) and (6000, 9040) give n = 1600000 and d = 1000000, so
            // the slope is 1.6; with means 5500 and 8240, the offset is -560.
            Slope = n / d;

            meanx = sumx / numpt;
            meanxy = sumy / numpt;

            // The fitted line passes through the mean point of the data used.
            Offset = meanxy - (Slope * meanx);

            TimeSpan stop = DateTime.Now - Start;
            TraceHelper.WriteInfo("Numpt = " + numpt + " Duration = " + stop.TotalMilliseconds);
            return true;
        }

        /// <summary>
        /// Requests an abort of the running search and is ignored when no search is running. The
        /// search notices the request at its next checkpoint, which comes after a pause or a pass,
        /// and ends with EndCalibration(false, 100) and AutoLEDAborted.
        /// </summary>
        public void AbortCalibration()
        {
            if (!_Calibrating)
            {
                return;
            }

            _AbortCalibration = true;
        }

        /// <summary>
        /// Clears _Calibrating and closes the progress mode that the search started, passing the
        /// error number on. A failure also publishes a SystemAbort status change carrying the error
        /// number as text: 100 for aborts and 40 for exceptions in these searches.
        /// </summary>
        protected void EndCalibration(bool Success, int errorNumber = -1)
        {
            TraceHelper.WriteInfo("AutoLEDCalibrationEngine.EndCalibration; End was called {0} {1}", Success, errorNumber);

            _Calibrating = false;
            EndActionProgressMode(Success, errorNumber, true);

            if (!Success)
            {
                EventAggregator.GetEvent<XFE.Infrastructure.Events.SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.SystemAbort, errorNumber.ToString(), ""));
            }
        }
        /// <summary>
        /// Fallback start value for wells of an O2 board in AutoLED2. AutoLED2 rewrites it after
        /// each O2 board that has a Calibrated well.
        /// </summary>
        public int O2StartDefault
        {
            get { return _O2StartDefault; }
            set { _O2StartDefault = value; }
        }
        /// <summary>
        /// Fallback start value in AutoLED2 for wells of every board not named O2. AutoLED2
        /// rewrites it after each such board that has a Calibrated well.
        /// </summary>
        public int pHStartDefault
        {
            get { return _pHStartDefault; }
            set { _pHStartDefault = value; }
        }

        /// <summary>
        /// Exposes the public CoarseDuration field that DoAutoLED sets.
        /// </summary>
        public TimeSpan CalibCoarseDuration
        {
            get { return CoarseDuration; }
            set { CoarseDuration = value; }
        }
        /// <summary>
        /// Exposes the public FineDuration field.
        /// </summary>
        public TimeSpan CalibFineDuration
        {
            get { return FineDuration; }
            set { FineDuration = value; }
        }

        /// <summary>
        /// Compares the analyte name with each descriptor using an ordinal, case-sensitive match
        /// and returns the LEDTargets entry at the same position. With descriptors O2 and pH, the
        /// name pH returns LEDTargets[1]. A name that matches nothing returns 0.
        /// </summary>
        public long GetLEDTarget( string AnalyteName )
        {
            int index = 0;
            foreach( string desc in _calibrationConfig.Descriptors )
            {
                if (string.Equals(desc, AnalyteName))
                {
                     return _calibrationConfig.LEDTargets[index];
                }

                index++;
            }
            return 0;
        }

        /// <summary>
        /// Publishes a finished-well event for the LED calibration step. Callers pass the logical
        /// well index as Channel, the stored LED value as Value and the stored emission as
        /// DarkEmission, which becomes OutputValue.
        /// </summary>
        public void doCalibrationFoundLED(string Analyte, int Channel, int Value, int DarkEmission, CalibrationQuality CalibrationQuality, string message)
        {
            if (_createDebugFile)
            {
                TraceHelper.WriteInfo("AutoLEDCalibrationEngine.doCalibrationFoundLED; CalibrationFoundLEDNotification: Well {0}, Analyte {1}, Calibration: {2}, Message: {3} ", Channel, Analyte, CalibrationQuality, message);
            }
            EventAggregator.GetEvent<CalibrationEvent_BG>().Publish(new CalibrationEventData()
            {
                Step = CalibrationStep.LEDCalibration,
                Analyte = Analyte,
                Channel = Channel,
                Quality = CalibrationQuality,
                SetValue = Value,
                OutputValue = DarkEmission,
                Message = message
            });
        }

        /// <summary>
        /// Publishes one search reading: the LED value tried as Power, the dark-subtracted
        /// emission, the reference reading and the search position. AutoLED uses positions 0 to 4
        /// for first reading, bracketing and interpolation, while AutoLED2 passes its per-channel
        /// stage. Every caller here passes Type 0.
        /// </summary>
        public void doCalibrationLEDSearch(string Analyte, int LED, long Power, long Emission, long Reference, int Position, int Type)
        {
            EventAggregator.GetEvent<CalibrationLEDSearchEvent_BG>().Publish(new CalibrationLEDSearchEventData()
            {
                Analyte = Analyte,
                LEDIndex = LED,
                Power = Power,
                Emission = Emission,
                Reference = Reference,
                SearchPosition = Position,
                Type = Type
            });
        }
    }
}
