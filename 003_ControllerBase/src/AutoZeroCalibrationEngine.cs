/*
 * Searches, for each analyte and each selected channel, for a high-gain offset at which the
 * controller's dark emission reading lies within 1% of a target value. The offsets, readings and a
 * per-channel validity flag it finds are written into the calibration store. Autozero steps
 * offsets: first upward while the reading is above target, then back and forth with shrinking
 * steps. Autozero2 instead predicts each next offset from a straight-line model of emission
 * against offset, refined by DoLinearFit. Both runs set _Calibrating, clear _AbortCalibration,
 * poll that flag between steps and go through EndCalibration on failure. Each reading and each
 * final channel result is published as an event, and action progress advances once per finished
 * channel.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;

using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;

using XFE.Infrastructure;
using XFE.Client.Domain;
using XFECore;


namespace ControllerBase
{
	/// <summary>
	/// Progress is counted in channels: a run starts a progress mode sized analytes times channels
	/// and calls SetActionProgress once per channel that reaches a final result, found or not.
	/// </summary>
	public class AutoZeroCalibrationEngine : ActionEngine, XFE.Infrastructure.Interfaces.IAutoZeroCalibrationEngine, IDisposable
	{
        /// <summary>
        /// Controller used to map analytes to boards and channels, write high-gain offsets and read
        /// the resulting emission values.
        /// </summary>
        protected IControllerEO _EOController;
        /// <summary>
        /// True from the start of Autozero or Autozero2 until EndCalibration runs; AbortCalibration
        /// only takes effect while it is true.
        /// </summary>
        protected bool _Calibrating;
        /// <summary>
        /// Polled at fixed points inside the search loops, so an abort takes effect at the next
        /// check rather than immediately; each run clears it on entry.
        /// </summary>
        protected bool _AbortCalibration;
        /// <summary>
        /// Per-analyte record store that receives temperature, target, offsets, dark emissions,
        /// validity flags and the DarkCalibrationDone mark.
        /// </summary>
        protected XFECore.IXFE_Calibration _Calibration;
        /// <summary>
        /// Tray temperature captured at the start of a run and copied into every calibrated
        /// analyte's data.
        /// </summary>
        protected double _lastTrayTemperature;
		/// <summary>
		/// Used only as a timed pause: each Reset followed by WaitOne(timeout). Within this class
		/// it is never signalled, so each wait runs for its full timeout.
		/// </summary>
		protected EventWaitHandle _waitHandle;

        /// <summary>
        /// When true, the search writes a trace line for nearly every step, offset and reading.
        /// </summary>
        protected bool _createDebugFile;
		
		/// <summary>
		/// _min and _max bound the starting offset a channel may keep; outside them _default is
		/// used instead. Autozero2 also clamps every new offset to this range.
		/// </summary>
		private int _min;
		private int _max;
		private int _default;
		/// <summary>
		/// Dark emission the search aims for; the 1% acceptance test and the step sizes in Autozero
		/// are computed relative to it.
		/// </summary>
		protected int _Target;
		/// <summary>
		/// Wall-clock length of the last run started through DoAutozero.
		/// </summary>
		protected TimeSpan Duration;
		
		/// <summary>
		/// Carries SystemStatusChange notifications on failure and the two calibration events
		/// published per reading and per result.
		/// </summary>
		public IEventAggregator EventAggregator { get; private set; }
		
		/// <summary>
		/// The search limits and target are fixed here but DefaultOffset and TargetEmission can
		/// change them later; the wait handle starts unsignalled in manual-reset mode.
		/// </summary>
		public AutoZeroCalibrationEngine(  
                                            IControllerEO EOController, 
											IControllerMonitoring ControllerMonitoring,
                                            IControllerLCD ControllerLCD, 
                                            XFECore.IXFE_Calibration Calibration,
                                            int Min,
                                            int Max,
                                            int Default,
                                            int Target,
                                            IEventAggregator eventAggregator) :
                                        base("Calib. D. Offset", ControllerMonitoring, ControllerLCD)
		{
            _EOController = EOController;
            _Calibrating = false;
            _AbortCalibration = false;
            _Calibration = Calibration;
			_min = Min;
			_max = Max;
			_default = Default;
            _Target = Target;
            EventAggregator = eventAggregator;
			_waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
		}

        /// <summary>
        /// Releases the wait handle; no search method can run afterwards, as each one waits on it.
        /// </summary>
        public void Dispose()
        {
            _waitHandle.Dispose();
        }

        
        public bool Calibrating { get { return _Calibrating; } }
        
        /// <summary>
        /// Only DoAutozero updates this, so direct calls to Autozero or Autozero2 leave the
        /// previous value in place.
        /// </summary>
        public TimeSpan CalibDuration { get { return Duration; } }
        
        public int DefaultOffset
        {
            get { return _default; }
            set { _default = value; }
        }

        /// <summary>
        /// Read on every comparison during a run, not just at its start.
        /// </summary>
        public int TargetEmission
        {
            get { return _Target; }
            set { _Target = value; }
        }

        /// <summary>
        /// Write-only switch for the detailed trace output.
        /// </summary>
        public bool CreateDebugFile
        {
            set { _createDebugFile = value; }
        }

        /// <summary>
        /// A request made while no run is in progress is dropped, and each run clears the flag on
        /// entry, so an abort never carries over to a later run. A run that sees it ends with error
        /// number 100 and Failed_Aborted.
        /// </summary>
        public void AbortCalibration()
        {
            if (_Calibrating == false) return;
            _AbortCalibration = true;
        }

        /// <summary>
        /// Times a call to Autozero, the stepping search, and stores the elapsed time in Duration
        /// before returning its completion code unchanged.
        /// </summary>
        public virtual CalibrationCompletionCode DoAutozero(double CurrentTemperature, IList<string> AnalytesToCalibrate, bool ManualAutozero = false, IList<int> ChannelsToCalibrate = null, bool NewCalibration = false)
        {
            DateTime start = DateTime.Now;
            CalibrationCompletionCode completionCode = Autozero(CurrentTemperature, AnalytesToCalibrate, ManualAutozero, ChannelsToCalibrate);
            DateTime end = DateTime.Now;
            Duration = end - start;
            return (completionCode);
        }

        /// <summary>
        /// For each analyte that maps to a board, the search runs three stages. Stage zero writes a
        /// start offset per channel, reads once and accepts channels within 1%. Stage one raises
        /// the offset of each pending channel whose reading is above target, for at most 40 rounds.
        /// Stage two then steps every pending channel up and down with halving steps, for at most
        /// 40 tries. The run succeeds only if every channel of every analyte ends up flagged valid.
        /// </summary>
        public virtual CalibrationCompletionCode Autozero(double CurrentTemperature, IList<string> AnalytesToCalibrate, bool ManualAutozero = false, IList<int> ChannelsToCalibrate = null)
        {
            TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero; OLD AutoZero Started");
            _Calibrating = true;
            _AbortCalibration = false;
            
            _lastTrayTemperature = CurrentTemperature;
			
			int i, j;
			
			// With no channel list every channel index from 0 to NumChannelsPerAnalyte - 1 is
			// calibrated.
			if (ChannelsToCalibrate == null)
			{
				ChannelsToCalibrate = new List<int>();
				for (i = 0; i < _EOController.NumChannelsPerAnalyte; i++)
				{
					ChannelsToCalibrate.Add(i);
				}
			}
			// With no analyte list every analyte the controller reports as available is
			// calibrated.
			if (AnalytesToCalibrate == null)
			{
				AnalytesToCalibrate = _EOController.GetAvailableAnalytes();
			}
			
            try
            {
				// use ActionProgress
                List<string> Available = new List<string>();
                // Analytes for which MapBoard returns -1 are left out of the run entirely;
                // numChannels stays 0 if no analyte is listed, which makes every later channel
                // loop empty.
                int numChannels = 0;
                foreach (string analyte in AnalytesToCalibrate)
                {
                    BoardAddress board = _EOController.MapBoard(analyte);
                    numChannels = _EOController.NumChannelsPerAnalyte;
                    if (board != (BoardAddress)(-1))
                    {
                        Available.Add(analyte);
                    }
                }
                int numBoards = Available.Count;
                // Example: 3 mapped analytes with 4 channels each start a progress range of 12,
                // and each finished channel advances it by one.
                StartActionProgressMode("Calib. D. Offset", numBoards * numChannels);

                // V, C, ch and LastTime are per-channel templates of zeros, false values and empty
                // times, one entry per channel index.
                List<long> V = new List<long>();
                for (i = 0; i < numChannels; i++)
                {
                    V.Add(0L);
                }

                List<bool> C = new List<bool>();
                for (i = 0; i < numChannels; i++)
                {
                    C.Add(false);
                }

                List<int> ch = new List<int>();
                for (i = 0; i < numChannels; i++)
                {
                    ch.Add(0);
                }

                List<DateTime> LastTime = new List<DateTime>();
                for (i = 0; i < numChannels; i++)
                {
                    LastTime.Add(new DateTime());
                }
				
				
                if (_AbortCalibration == true)
                {
                    EndCalibration(false, 100);
					return CalibrationCompletionCode.Failed_Aborted;
                }
				
				// Per-channel search state, each list copied from a template so every list has one
				// entry per channel index. It is shared across analytes and partly reset for each
				// analyte below.
				List<long> Offsets = new List<long>(numChannels);
				Offsets.AddRange(V);
				
				List<bool> Done = new List<bool>(numChannels);
				Done.AddRange(C);
				
				List<long> LEDIncrement = new List<long>(numChannels);
				LEDIncrement.AddRange(V);
			
				List<long> Direction = new List<long>(numChannels);
				Direction.AddRange(V);
				
				List<long> LEDPrevious = new List<long>(numChannels);
				LEDPrevious.AddRange(V);
				
				List<bool> GreaterZero = new List<bool>(numChannels);
				GreaterZero.AddRange(C);
				
				List<bool> HighUpperLimit = new List<bool>(numChannels);
				HighUpperLimit.AddRange(C);
				
				List<bool> LowLowerLimit = new List<bool>(numChannels);
				LowLowerLimit.AddRange(C);
				
				List<bool> EmissionLow0 = new List<bool>(numChannels);
				EmissionLow0.AddRange(C);
				
				List<int> Channels = new List<int>(numChannels);
				Channels.AddRange(ch);
                
                // AllLEDOff runs once before any offset is written or any reading is taken.
                _EOController.AllLEDOff("", true);

                int numChannelsDone = 0;
				for (j = 0; j < numChannels; j++)
				{
                   // This starting step only survives into LEDPrevious; each calibrated channel's
                   // step is recomputed from its first reading.
                   LEDIncrement[j] = 10000;  
				}
				
                foreach (string s in Available)
               	{
					
                   BoardAddress board = _EOController.MapBoard(s);
				
				   if (_AbortCalibration == true)
				   {
					   EndCalibration(false, 100);
                       TraceHelper.WriteError("AutoZeroCalibrationEngine.AutoZero; OLD AutoZero Aborted");
					   return CalibrationCompletionCode.Failed_Aborted;
				   }
					   
				   if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero; Analyte : " + s);
                   
				   // Counts channels with a final result for the current analyte; channels not in
				   // ChannelsToCalibrate count as done at once, so the loops end when this reaches
				   // numChannels.
				   numChannelsDone = 0;
					
				   // Temperature and target are stamped on the analyte's data before any channel
				   // is touched.
				   _Calibration.GetCalibrationData(s).Temperature = _lastTrayTemperature;
                   _Calibration.GetCalibrationData(s).DarkEmissionTarget = _Target;
				   
				   if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero; Target : " + _Target.ToString());
				   
				   for (j = 0; j < numChannels; j++)
				   {															
						if (ChannelsToCalibrate.Contains(j) == false)
						{
							Done[j] = true;
							numChannelsDone++;
						}
						else
						{
							// The start offset is the board's current value, or the stored
							// calibration offset in manual mode. Outside the range from _min up to
							// but not including _max, it is replaced by _default, except in manual
							// mode. Example: with _min 100 and _max 200, a read value of 200
							// becomes _default.
							Channels[j] = _EOController.MapChannelOnBoard(s, j);
							Offsets[j] = _EOController.GetHighGainOffset(board, Channels[j]);
							if (ManualAutozero == true)
							{
								Offsets[j] = (long)_Calibration.GetCalibrationData(s).Offsets[j];
							}
							if (Offsets[j] < _min || Offsets[j] >= _max)
							{
								if (ManualAutozero == false)
								{
									Offsets[j] = (long)_default;
                            }
							}
							
							// The store is updated before the hardware write, so a failed write
							// leaves the store ahead of the board.
							_Calibration.GetCalibrationData(s).Offsets[j] = (int)Offsets[j];
								
							// A true return from SetHighGainOffset is treated as failure here and
							// in every later call that is checked; this one ends the run with
							// error number 27.
							if (_EOController.SetHighGainOffset(board, Channels[j] , Offsets[j]) == true)
							{
								ControllerMonitoring.XFECommunication.PublishError(
									"AutoZeroCalibrationEngine.Autozero; SetHighGainOffset Failed");
								EndCalibration(false, 27);
					            return CalibrationCompletionCode.Failed_Communication_issue;
							}
							// Stamping the write time lets the read loop below wait until 800 ms
							// have passed since this channel's own offset change.
							LastTime[j] = DateTime.Now;
							Done[j] = false;
							if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero; ch : {0} autozero {1}", j, Offsets[j]);
						}
					}
					
				   // A shared 800 ms pause, then each channel spins until its own 800 ms since the
				   // last write have passed, which covers the time spent writing later channels.
				   _waitHandle.Reset();
				   _waitHandle.WaitOne(800);
				
				   
				   for (j = 0; j < numChannels; j++)
				   {   
					   if (ChannelsToCalibrate.Contains(j) == false) continue;
                    
   					   if (_AbortCalibration == true)
					   {
						   EndCalibration(false, 100);
                           TraceHelper.WriteError("AutoZeroCalibrationEngine.AutoZero; OLD AutoZero Aborted");
						   return CalibrationCompletionCode.Failed_Aborted;
					   }

                        TimeSpan elapsedtime = DateTime.Now - LastTime[j];
                        while (elapsedtime.TotalMilliseconds < 800.0)
                        {
                            elapsedtime = DateTime.Now - LastTime[j];
                        }
                        
                        // The first reading for this channel is stored and published as a search
                        // step before deciding the step size.
                        long Emission = _EOController.GetHighGainPINDiodeData(board, Channels[j]);
						
						_Calibration.GetCalibrationData(s).DarkEmissions[j] = (int)Emission;
						doCalibrationOffsetSearch(s, j, _Calibration.GetCalibrationData(s).Offsets[j], 
										_Calibration.GetCalibrationData(s).DarkEmissions[j]);

                        // Percent is the absolute error relative to target, and the first step is
                        // a quarter of it, kept between 1 and 500. Example: target 1000 and
                        // emission 1100 give 10%, p = 2.5 and a step of 2. Emission 5000 gives
                        // 400% and a step of 100. Emission 0 gives 25, then the forced step of
                        // 100.
                        double Percent = Math.Abs(Emission - _Target) * 100.0 / (double)_Target;
						
						Direction[j] = 1;
						
						double p = Percent / 4.0;
						
						LEDPrevious[j] = LEDIncrement[j];
						LEDIncrement[j] = (long)p;
						if (LEDIncrement[j] == 0)
							LEDIncrement[j] = 1;
						if (LEDIncrement[j] > 500)
							LEDIncrement[j] = 500;
							
						if (Emission == 0)
							LEDIncrement[j] = 100;
                       
                                                	
						// GreaterZero stays true until stage one raises this channel's offset or a
						// later reading reaches the target; stage two uses it to choose how to
						// react to low readings.
						HighUpperLimit[j] = false;
						GreaterZero[j] = true;
						
						if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero; Initial prct : " + Percent.ToString() + " Initial increment: " + LEDIncrement[j].ToString());
						
						// A reading within 1% finishes the channel as valid right after the start
						// offset is written, with no search.
						if (Percent <= 1) // not greater than one percent
						{
							if (_createDebugFile) 
								TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero; AUTO ZERO FOUND : {0} ", j);
							Done[j] = true;
							numChannelsDone++;
							
							_Calibration.GetCalibrationData(s).ValidOffsetCalibrations[j] = true;
							if (_createDebugFile)
							{
								string msg = "AutoZeroCalibrationEngine.AutoZero; OFFSET FOUND Channel : " + j.ToString() + 
											" FOUND Offset = " + _Calibration.GetCalibrationData(s).Offsets[j].ToString() + 
											" Emission = " + _Calibration.GetCalibrationData(s).DarkEmissions[j].ToString();
								TraceHelper.WriteInfo(msg);
							}
							doCalibrationFoundOffset(s, j, _Calibration.GetCalibrationData(s).Offsets[j], 
													_Calibration.GetCalibrationData(s).DarkEmissions[j], true,
													"Prct < 1");
							SetActionProgress();
						}
						else if (ManualAutozero) // force to follow process as if we found autozero
						{
							Done[j] = true;
							numChannelsDone++;
							
							_Calibration.GetCalibrationData(s).ValidOffsetCalibrations[j] = false;
							if (_createDebugFile)
							{
								string msg = "AutoZeroCalibrationEngine.AutoZero; OFFSET FOUND" +
											"Channel : " + j.ToString() +
											" FOUND Offset = " + _Calibration.GetCalibrationData(s).Offsets[j].ToString() +
											" Emission = " + _Calibration.GetCalibrationData(s).DarkEmissions[j].ToString();
								TraceHelper.WriteInfo(msg);
							}
							doCalibrationFoundOffset(s, j, _Calibration.GetCalibrationData(s).Offsets[j], 
													_Calibration.GetCalibrationData(s).DarkEmissions[j], false,
													"manual autozero");
							SetActionProgress();
						}
						
				   }
				   
                   // Stage one runs only if some channel is still pending. Each round raises every
                   // pending channel whose last stored reading is above target, then re-reads
                   // them. The loop stops after a round in which no channel moved. A 41st round
                   // fails the run with Failed_OffsetSearchFailed.
                   if (numChannelsDone != numChannels)
                   {
                       int index = 0;
                       bool doAgain = true;
                       while (doAgain)
                       {
                           index++;
						   if (index > 40)
						   {
								EndCalibration(false, 100);
				               TraceHelper.WriteError("AutoZeroCalibrationEngine.AutoZero; maximum num tries reached");
							   return CalibrationCompletionCode.Failed_OffsetSearchFailed;
						   }
				   
                           doAgain = false;
						   
				   			if (_AbortCalibration == true)
				   			{
							   EndCalibration(false, 100);
                               TraceHelper.WriteError("AutoZeroCalibrationEngine.AutoZero; OLD AutoZero Aborted");
							   return CalibrationCompletionCode.Failed_Aborted;
				   			}
						   
						   for (j = 0; j < numChannels; j++)
						   {   
								if (ChannelsToCalibrate.Contains(j) == false) continue;
								
								// The comparison uses the reading stored in the calibration data,
								// which the re-read below refreshes after each raise.
								if (_Calibration.GetCalibrationData(s).DarkEmissions[j] > _Target && Done[j] == false )
								{
									GreaterZero[j] = false;
									Offsets[j] += LEDIncrement[j];
									if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero; channel {0} New offset {1} Increment was {2} ", j, Offsets[j], LEDIncrement[j]);
									
									_Calibration.GetCalibrationData(s).Offsets[j] = (int)Offsets[j];
								
									// A failed write in this stage ends the run with error number
									// 30 and Failed_Board_Communication_error.
									if (_EOController.SetHighGainOffset(board, Channels[j], Offsets[j]) == true)
									{
										ControllerMonitoring.XFECommunication.PublishError(
										"AutoZeroCalibrationEngine.Autozero; SetHighGainOffset failed.");
										EndCalibration(false, 30);
                        				return CalibrationCompletionCode.Failed_Board_Communication_error;
									}
									LastTime[j] = DateTime.Now;
									doAgain = true;
								}
						   }
						   
						   // Only rounds that moved at least one offset pause and re-read; the
						   // re-read covers every pending channel, moved or not.
						   if (doAgain == true)
						   {
							   
							   _waitHandle.Reset();
							   _waitHandle.WaitOne(800);
							   
							   for (j = 0; j < numChannels; j++)
							   {
									if (ChannelsToCalibrate.Contains(j) == false) continue;
								
									if (Done[j] == false)
									{
                                        TimeSpan elapsedtime = DateTime.Now - LastTime[j];
                                        while (elapsedtime.TotalMilliseconds < 800.0)
                                        {
                                            elapsedtime = DateTime.Now - LastTime[j];
                                        }
                                        long Emission = _EOController.GetHighGainPINDiodeData(board, Channels[j]);
								
										if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero; DoStep 1B  CH: {0} Dark {1} AutoZero {2}", j, Emission, Offsets[j]);
								
										_Calibration.GetCalibrationData(s).Offsets[j] = (int)Offsets[j];
										_Calibration.GetCalibrationData(s).DarkEmissions[j] = (int)Emission;
										
										// HighUpperLimit marks channels re-read in stage one;
										// stage two halves their step before starting.
										HighUpperLimit[j] = true;
										doCalibrationOffsetSearch(s, j, _Calibration.GetCalibrationData(s).Offsets[j], 
															_Calibration.GetCalibrationData(s).DarkEmissions[j]);
										
										// A channel whose offset has reached 60000 while its
										// reading is still above target is given up as invalid.
										// Its offset is written again, and a failed write ends the
										// run with error number 31.
										if (Offsets[j] >= 60000 && Emission > _Target )
										{
											Done[j] = true;
											numChannelsDone++;
											
											_Calibration.GetCalibrationData(s).ValidOffsetCalibrations[j] = false;
											if (_createDebugFile)
											{
												string msg = "AutoZeroCalibrationEngine.AutoZero; OFFSET FOUND" +
															"Channel : " + j.ToString() +
															" NOT FOUND Offset = " + _Calibration.GetCalibrationData(s).Offsets[j].ToString() +
															" Emission = " + _Calibration.GetCalibrationData(s).DarkEmissions[j].ToString();
												TraceHelper.WriteInfo(msg);
											}
											doCalibrationFoundOffset(s, j, _Calibration.GetCalibrationData(s).Offsets[j], 
																_Calibration.GetCalibrationData(s).DarkEmissions[j], false,
																"autozero >= 60000 && DarkEmission > _Target");
									
											SetActionProgress();
									
											if (_EOController.SetHighGainOffset(board, Channels[j], Offsets[j]) == true)
											{
												ControllerMonitoring.XFECommunication.PublishError(
												"AutoZeroCalibrationEngine.Autozero; SetHighGainOffset failed.");
												EndCalibration(false, 31);
                        						return CalibrationCompletionCode.Failed_Board_Reset_error;
											}
											LastTime[j] = DateTime.Now;
										}
										
									}
							   }
						   }
					   }
					}
					
					// Stage two setup runs for every calibrated channel, done or not. It points
					// the direction downward (-1), halves the step of channels that went through
					// stage one with a minimum of 1, and marks channels whose last reading was 0
					// in EmissionLow0.
					if (numChannelsDone != numChannels)
					{							
						for (j = 0; j < numChannels; j++)
						{   
							if (ChannelsToCalibrate.Contains(j) == false) continue;
				
							LEDPrevious[j] = LEDIncrement[j];
							Direction[j] = -1;
							
							if (HighUpperLimit[j] == true)
							{
								LEDIncrement[j] /= 2;
							}
							
							if (LEDIncrement[j] == 0)
								LEDIncrement[j] = 1;
							LowLowerLimit[j] = true;
							EmissionLow0[j] = false;
							
							if (_Calibration.GetCalibrationData(s).DarkEmissions[j] == 0)
							{
								EmissionLow0[j] = true;
							}
						}
						
						int numTries = 0;
						// Each try moves every pending channel by step times direction, pauses,
						// re-reads and adjusts step and direction from which side of target the
						// reading fell. A 41st try fails the run with Failed_OffsetSearchFailed.
						while (numChannelsDone != numChannels)
						{
							numTries++;
							if (numTries > 40)
							{
								EndCalibration(false, 100);
                                TraceHelper.WriteError("AutoZeroCalibrationEngine.AutoZero; maximum num tries reached");
								return CalibrationCompletionCode.Failed_OffsetSearchFailed;
							}
							
							if (_AbortCalibration == true)
							{
								EndCalibration(false, 100);
								return CalibrationCompletionCode.Failed_Aborted;
							}
							
                            for (j = 0; j < numChannels; j++)
						    {   
								if (ChannelsToCalibrate.Contains(j) == false) continue;
								
                                if (Done[j] == false)
                                {
									Offsets[j] += LEDIncrement[j] * Direction[j];
                                    if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero; channel {0} New offset {1} Increment was {2} direction was {3}", j, Offsets[j], LEDIncrement[j], Direction[j]);
                      
									_Calibration.GetCalibrationData(s).Offsets[j] = (int)Offsets[j];
                                    // A failed write here ends the run with error number 33 and
                                    // Failed_Board_Command_error, without publishing an error
                                    // message.
                                    if (_EOController.SetHighGainOffset(board, Channels[j], Offsets[j]) == true)
                                    {
                                        if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero; AUTOZERO ERROR 7 " + Channels[j].ToString() + " " + Offsets[j].ToString());
                                        EndCalibration(false, 33);
						                return CalibrationCompletionCode.Failed_Board_Command_error;
                                    }
									LastTime[j] = DateTime.Now;
                                }
						    }
						   
							_waitHandle.Reset();
							_waitHandle.WaitOne(800);
							
							for (j = 0; j < numChannels; j++)
							{   
								if (ChannelsToCalibrate.Contains(j) == true)
								{
								double Percent = 0;
								if (Done[j] == false)
								{
                                    TimeSpan elapsedtime = DateTime.Now - LastTime[j];
                                    while (elapsedtime.TotalMilliseconds < 800.0)
                                    {
                                        elapsedtime = DateTime.Now - LastTime[j];
                                    }
                                    long Emission = _EOController.GetHighGainPINDiodeData(board, Channels[j]);
									
									_Calibration.GetCalibrationData(s).DarkEmissions[j] = (int)Emission;
                                    doCalibrationOffsetSearch(s, j, _Calibration.GetCalibrationData(s).Offsets[j],
										_Calibration.GetCalibrationData(s).DarkEmissions[j]);
											
									// LEDPrevious keeps the step just used so a later reading can
									// see two successive steps of 1. The half step is truncated
									// toward zero with a minimum of 1: a step of 25 gives 12, and
									// 23 gives 11.
									LEDPrevious[j] = LEDIncrement[j];
									
									long half = (long)(LEDIncrement[j] / 2.0);
									if (half == 0)
										half = 1;
							
									// A reading below target after the offset has been raised at
									// some point. Steps of 24 or more halve at once. If the
									// previous reading was at or above target, the direction flips
									// and smaller steps halve too. A reading within 1% finishes
									// the channel.
									if (Emission < _Target && GreaterZero[j] == false)
									{
										if (half >= 12)
											LEDIncrement[j] = Math.Max(half, 1);
										if (LowLowerLimit[j] == false)
										{
                                           Direction[j] = Direction[j] * -1;
                                           if (half < 12)
                                         LEDIncrement[j] = Math.Max(half, 1);
										}
										
                                        LowLowerLimit[j] = true;
                                        
                                        if (Emission == 0)
                                            EmissionLow0[j] = true;
                                        Percent = Math.Abs(Emission - _Target) * 100.0 / (double)_Target;
                                        
                                        if (Percent <= 1) 
                                        {
                                            Done[j] = true;
                                        }
									}
									else if (Emission >= _Target)
									{
										GreaterZero[j] = false;
										if (LowLowerLimit[j] == true)
										{
											Direction[j] = Direction[j] * -1;
											
											if (LEDIncrement[j] == 1 && LEDPrevious[j] == 1)
                                                Done[j] = true;
											
											if (half < 12)
												LEDIncrement[j] = Math.Max(half, 1);
										}
										if (half >= 12)
											LEDIncrement[j] = Math.Max(half, 1);
											
                                        Percent = Math.Abs(Emission - _Target) * 100.0 / (double)_Target;
                                        
                                        // After a reading of 0, the first reading at or above
                                        // target resets the step to the whole percent error,
                                        // capped at the half step. Example: target 1000 and
                                        // emission 1050 give 5%, so the step becomes 5 unless the
                                        // half step is smaller.
                                        if (EmissionLow0[j] == true)
										{
											double p1 = Percent / 1.0;

											if (p1 > 1)
												LEDIncrement[j] = (long)p1;
											else
                                                LEDIncrement[j] = 1;

											if (LEDIncrement[j] > Math.Max(half, 1))
												LEDIncrement[j] = Math.Max(half, 1);
                                            
											EmissionLow0[j] = false;
										}
                                        
                                        if (Percent <= 1) 
                                        {
                                            Done[j] = true;
                                        }
                                        
										LowLowerLimit[j] = false;
									}
									else
									{
                                        // A reading still below target for a channel that never
                                        // went above it keeps moving the same way; a step of 1 or
                                        // less is raised to 4.
                                        if (LEDIncrement[j] <= 1)
											LEDIncrement[j] = 4;
									}
										
									// Percent holds this reading's error whenever Done was set
									// just now, so within 1% means valid and anything else means
									// invalid. The offset is written again either way, and the
									// result of that write is not checked.
									if (Done[j] == true)
                                    {
                                        numChannelsDone++;
                                        if (Percent <= 1)
                                        {
											if (_createDebugFile)
                                           	{
												string msg = "AutoZeroCalibrationEngine.AutoZero; OFFSET FOUND " +
															"Channel : " + j.ToString() +
															" FOUND Offset = " + _Calibration.GetCalibrationData(s).Offsets[j].ToString() +
															" Emission = " + _Calibration.GetCalibrationData(s).DarkEmissions[j].ToString();
												TraceHelper.WriteInfo(msg);
                                           	}
                                        	_Calibration.GetCalibrationData(s).ValidOffsetCalibrations[j] = true;
                                        	doCalibrationFoundOffset(s, j, _Calibration.GetCalibrationData(s).Offsets[j], 
                                                                _Calibration.GetCalibrationData(s).DarkEmissions[j], true,
                                                                "prct <= 1");
                                        }
                                        else
                                        {
                                            if (_createDebugFile)
                                            {
												string msg = "AutoZeroCalibrationEngine.AutoZero; OFFSET NOT FOUND " +
															"Channel : " + j.ToString() +
															" NOT FOUND Offset = " + _Calibration.GetCalibrationData(s).Offsets[j].ToString() +
															" Emission = " + _Calibration.GetCalibrationData(s).DarkEmissions[j].ToString();
												TraceHelper.WriteInfo(msg);
                                            }
                                        	_Calibration.GetCalibrationData(s).ValidOffsetCalibrations[j] = false;
                                        	doCalibrationFoundOffset(s, j, _Calibration.GetCalibrationData(s).Offsets[j], 
                                                                _Calibration.GetCalibrationData(s).DarkEmissions[j], false,
                                                                "prct > 1");
                                        }
                                        SetActionProgress();
										
										_Calibration.GetCalibrationData(s).Offsets[j] = (int)Offsets[j];
                                	   // Set for when we have a fail
                                   	   _EOController.SetHighGainOffset(board, Channels[j], Offsets[j]);
                                   	   LastTime[j] = DateTime.Now;
                                    }	
								}
								}					
							}
						}
					}
				    // Set only when all channels of the analyte have a final result; any early
				    // return leaves it unset for this and later analytes.
				    _Calibration.GetCalibrationData(s).DarkCalibrationDone = true;
						
					if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero; Analyte : " + s + " COMPLETED");
                }

                TraceHelper.WriteInfo("AutoZeroCalibrationEngine.Autozero; COMPLETED");
                bool success = true;
				
				// Every channel index is checked, including channels left out of
				// ChannelsToCalibrate, whose validity flags keep whatever value they already had.
				foreach (string analyte in Available)
				{
					for (j = 0; j < numChannels; j++)
					{
						if (_Calibration.GetCalibrationData(analyte).ValidOffsetCalibrations[j] == false)
							success = false;
					}
				}
				// The success call passes the default error number -1, and EndCalibration
				// publishes a status change only for failures.
				EndCalibration(success);
				if (success)
					return CalibrationCompletionCode.Success;
				else
					return CalibrationCompletionCode.Failed_OffsetNotFound;
				
            }
            catch (Exception e)
            {
				// Any exception thrown during the search ends the run with error number 200 and
				// reports Failed_OffsetSearchFailed.
				EndCalibration(false, 200);
						return CalibrationCompletionCode.Failed_OffsetSearchFailed;
            }
        }

        /// <summary>
        /// Model-based search. For each analyte it writes start offsets and then repeats one pass
        /// per reading of all channels. Each pending channel is accepted within 1%, finished in
        /// manual mode, given up after its try counter passes 15, or moved to the offset at which a
        /// straight line fitted to its readings predicts the target. Unlike Autozero, every listed
        /// analyte is used without a board check, and saturated readings jump toward _default
        /// instead of joining the fit.
        /// </summary>
        public CalibrationCompletionCode Autozero2(double CurrentTemperature, IList<string> AnalytesToCalibrate, bool ManualAutozero = false, IList<int> ChannelsToCalibrate = null)
        {
            TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero2; NEW Autozero Started");

            _Calibrating = true;
            _AbortCalibration = false;

            _lastTrayTemperature = CurrentTemperature;

            int i, j;
            // Fixed nudge used when the fitted line predicts exactly the current offset, so the
            // offset still changes.
            long increment = 5;

            if (ChannelsToCalibrate == null)
            {
                ChannelsToCalibrate = new List<int>();
                for (i = 0; i < _EOController.NumChannelsPerAnalyte; i++)
                {
                    ChannelsToCalibrate.Add(i);
                }
            }
            if (AnalytesToCalibrate == null)
            {
                AnalytesToCalibrate = _EOController.GetAvailableAnalytes();
            }

            try
            {
                // InitOffsets is called once per run, before any offset is read or written.
                _EOController.InitOffsets();
				
				int numChannels = _EOController.NumChannelsPerAnalyte;
				// Counts every listed analyte, whether or not it maps to a board.
				int numBoards = AnalytesToCalibrate.Count;
				StartActionProgressMode("Calib. D. Offset", numBoards * numChannels);
				
                List<long> V = new List<long>();
                List<bool> C = new List<bool>();
                List<int> ch = new List<int>();
                
                for (i = 0; i < numChannels; i++)
                {
                    V.Add(0L);
                    C.Add(false);
                    ch.Add(0);
                }
				
				if (_AbortCalibration == true)
				{
					EndCalibration(false, 100);
                    TraceHelper.WriteError("AutoZeroCalibrationEngine.AutoZero2; NEW AutoZero Aborted");
					return CalibrationCompletionCode.Failed_Aborted;
				}
				
					List<long> Offsets = new List<long>(numChannels);
					Offsets.AddRange(V);
				
					List<bool> Done = new List<bool>(numChannels);
					Done.AddRange(C);
				
					List<long> LEDIncrement = new List<long>(numChannels);
					LEDIncrement.AddRange(V);
				
					List<int> Channels = new List<int>(numChannels);
					Channels.AddRange(ch);
					
					// Per-channel model state: intercept and slope of the current line, and the
					// offset and emission points behind it. These four lists are cleared for each
					// analyte and refilled with one entry per channel index so they line up with
					// j.
					List<double> Yintercept = new List<double>();
					List<double> Slope = new List<double>();
					List<List<long>> LEDLinear = new List<List<long>>();
					List<List<long>> EmissionLinear = new List<List<long>>();
					// Holds a per-channel count of passes, not offset values; a count above 15
					// gives the channel up as not found.
					List<int> LastOffsets = new List<int>(numChannels);
					LastOffsets.AddRange(ch);
					// Set for a step taken because of a saturated reading, which then waits 1000
					// ms instead of 800.
					List<bool> NoIncrementNeeded = new List<bool>(numChannels);
					NoIncrementNeeded.AddRange(C);
				
                _EOController.AllLEDOff("", false);

                int numChannelsDone = 0;
                List<DateTime> LastTime = new List<DateTime>();
                for (i = 0; i < numChannels; i++)
                {
                    LastTime.Add(new DateTime());
                }
                foreach (string s in AnalytesToCalibrate)
                {
                    Yintercept.Clear();
                    LEDLinear.Clear();
                    EmissionLinear.Clear();
                    Slope.Clear();

                    BoardAddress board = _EOController.MapBoard(s);

                    if (_AbortCalibration == true)
                    {
                        EndCalibration(false, 100);
                        TraceHelper.WriteError("AutoZeroCalibrationEngine.AutoZero2; NEW AutoZero Aborted");  
						return CalibrationCompletionCode.Failed_Aborted;
                    }
					
                    if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero2; Autozero Analyte : " + s);

                    numChannelsDone = 0;
					
					_Calibration.GetCalibrationData(s).Temperature = _lastTrayTemperature;
                   	_Calibration.GetCalibrationData(s).DarkEmissionTarget = _Target;
				   
				   if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero2; Target : " + _Target.ToString());

                    // Every channel index gets model entries and empty point lists, including
                    // excluded ones, so indexing by j stays valid.
                    for (j = 0; j < numChannels; j++)
                    {
                        if (ChannelsToCalibrate.Contains(j) == false)
                        {
                            Done[j] = true;
                            numChannelsDone++;
                        }
                        Yintercept.Add(0.0);
						// Starting slope used until two readings allow a fit: -5.0 when the
						// controller reports 8 wells per analyte, otherwise -2.5.
						if (_EOController.NumWellsPerAnalyte == 8)
						{
							Slope.Add(-5.0);
						}
						else
						{
							Slope.Add(-2.5);
						}
						LastOffsets[j] = 0;
						if (ChannelsToCalibrate.Contains(j))
						{
							Channels[j] = _EOController.MapChannelOnBoard(s, j);
							Offsets[j] = _EOController.GetHighGainOffset(board, Channels[j]);
							if (ManualAutozero == true)
							{
								Offsets[j] = (long)_Calibration.GetCalibrationData(s).Offsets[j];
							}
							// Here a start offset equal to _max is kept, whereas Autozero replaces
							// it.
							if (Offsets[j] < _min || Offsets[j] > _max)
							{
								if (ManualAutozero == false)
								{
									Offsets[j] = (long)_default;
                            }
							}
							
							_Calibration.GetCalibrationData(s).Offsets[j] = (int)Offsets[j];
							if (_EOController.SetHighGainOffset(board, Channels[j] , Offsets[j]) == true)
							{
								ControllerMonitoring.XFECommunication.PublishError(
									"AutoZeroCalibrationEngine.Autozero2; SetHighGainOffset failed");
								EndCalibration(false, 27);
					            return CalibrationCompletionCode.Failed_Communication_issue;
							}
							LastTime[j] = DateTime.Now;
							
							Done[j] = false;
							NoIncrementNeeded[j] = false;
							
							// A 100 ms pause follows each channel's offset write during setup.
							_waitHandle.Reset();
							_waitHandle.WaitOne(100);
							
							if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero2; ch : {0} autozero {1}", j, Offsets[j]);
						}
				        
                        List<long> innerlistLED = new List<long>();
                        List<long> innerlistEmission = new List<long>();
                
                        LEDLinear.Add(innerlistLED);
                        EmissionLinear.Add(innerlistEmission);
                    }
					
					_waitHandle.Reset();
					_waitHandle.WaitOne(800);
				
                    // Each pass increments the try counter of every pending channel, so a channel
                    // is given up on its 16th pass at the latest. Each analyte therefore takes at
                    // most 16 passes.
                    while (numChannelsDone != numChannels)
                    {
						List<List<long>> stuff = new List<List<long>>();
						
						// Readings are averaged over numReads calls to ReadHighGains with 500 ms
						// between them; with 1 there is one call and no pause.
						int numReads = 1;
						
						for (int countLoop = 0; countLoop < (int)numReads; countLoop++)
						{
							stuff.Add(_EOController.ReadHighGains(s));
						
							if (countLoop < (int)numReads - 1)
							{
								_waitHandle.Reset();
								_waitHandle.WaitOne(500);
							}
						}

						for (j = 0; j < numChannels; j++)
						{
							long Emission = 0;
							for (int countLoop = 0; countLoop < (int)numReads; countLoop++)
							{
							    Emission += stuff[countLoop][j];
							}
							// Integer division, so an averaged reading is truncated.
							Emission /= numReads;
						
							if (ChannelsToCalibrate.Contains(j) == false) continue;
                        
							if (Done[j] == false)
							{
								// The abort flag is checked only while a pending channel is
								// processed.
								if (_AbortCalibration == true)
								{
									EndCalibration(false, 100);
                                    TraceHelper.WriteError("AutoZeroCalibrationEngine.AutoZero2; NEW AutoZero Aborted");
									return CalibrationCompletionCode.Failed_Aborted;
								}
								// Readings at the ends of the range set the counter to 15, so the
								// increment below passes 15 and the channel is given up this pass.
								// That happens for a reading of 0 with the offset above _max, or a
								// reading above target with the offset below _min.
								if (Emission == 0 && Offsets[j] > _max)  // USING OFFSET VALUES to tell you if you have gone thru the max times
								{
									LastOffsets[j] = 15;
								}
								if (Emission > _Target && Offsets[j] < _min)
								{
									LastOffsets[j] = 15;
								}
								if (++LastOffsets[j] > (int)(15))
								{
									if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero2; AUTO ZERO NOT FOUND : {0} numtries to big", j);
									Done[j] = true;
									numChannelsDone++;
									
									_Calibration.GetCalibrationData(s).ValidOffsetCalibrations[j] = false;
									if (_createDebugFile)
									{
										string msg = "AutoZeroCalibrationEngine.AutoZero2; OFFSET NOT FOUND " +
													"Channel : " + j.ToString() +
													" FOUND Offset = " + _Calibration.GetCalibrationData(s).Offsets[j].ToString() +
													" Emission = " + _Calibration.GetCalibrationData(s).DarkEmissions[j].ToString();
										TraceHelper.WriteInfo(msg);
									}
									doCalibrationFoundOffset(s, j, _Calibration.GetCalibrationData(s).Offsets[j], 
													_Calibration.GetCalibrationData(s).DarkEmissions[j], false,
													"numTries > 15");
									SetActionProgress();
									continue;
								}
								
								// The stored reading is updated and published only for channels
								// still being searched; a channel given up above keeps its
								// previous stored reading.
								_Calibration.GetCalibrationData(s).DarkEmissions[j] = (int)Emission;
								doCalibrationOffsetSearch(s, j, _Calibration.GetCalibrationData(s).Offsets[j],
								_Calibration.GetCalibrationData(s).DarkEmissions[j]);

								double Percent = Math.Abs(Emission - _Target) * 100.0 / (double) _Target;
								if (Percent <= 1) // not greater than one percent
								{
									if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero2; AUTO ZERO FOUND : {0} ", j);
									Done[j] = true;
									numChannelsDone++;
									
									_Calibration.GetCalibrationData(s).ValidOffsetCalibrations[j] = true;
									if (_createDebugFile)
									{
										string msg = "AutoZeroCalibrationEngine.AutoZero2; OFFSET FOUND " +
													"Channel : " + j.ToString() +
													" FOUND Offset = " + _Calibration.GetCalibrationData(s).Offsets[j].ToString() +
													" Emission = " + _Calibration.GetCalibrationData(s).DarkEmissions[j].ToString();
										TraceHelper.WriteInfo(msg);
									}
									doCalibrationFoundOffset(s, j, _Calibration.GetCalibrationData(s).Offsets[j], 
													_Calibration.GetCalibrationData(s).DarkEmissions[j], true,
													"Prct < 1");
									SetActionProgress();
								}
								else if (ManualAutozero) 
								{
									Done[j] = true;
									numChannelsDone++;
									
									_Calibration.GetCalibrationData(s).ValidOffsetCalibrations[j] = false;
									if (_createDebugFile)
									{
										string msg = "AutoZeroCalibrationEngine.AutoZero2; OFFSET FOUNDChannel : " + j.ToString() +
										 			" FOUND Offset = " + _Calibration.GetCalibrationData(s).Offsets[j].ToString() +
										 			" Emission = " + _Calibration.GetCalibrationData(s).DarkEmissions[j].ToString();
										TraceHelper.WriteInfo(msg);
									}
									doCalibrationFoundOffset(s, j, _Calibration.GetCalibrationData(s).Offsets[j], 
												_Calibration.GetCalibrationData(s).DarkEmissions[j], false,
												"ManualAutozero");
									SetActionProgress();
								}
								else
								{
									// HANDLE CASE OF SATURATION.
									if (Emission == 0)
									{
										// A reading of 0 moves the offset straight to _default, or
										// down by 1000 when it is already at or below it. Example:
										// _default 30000 and offset 32000 give a step of -2000.
										// Saturated readings are not added to the fit.
										if (Offsets[j] <= _default)
											LEDIncrement[j] = -1000;
										else
											LEDIncrement[j] =  _default - Offsets[j] ;
										NoIncrementNeeded[j] = true;
										if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero2; Saturation 0 on channel {0} new increment = {1}", j, LEDIncrement[j].ToString());
									}
									else if (Emission == 65535) // saturation at 65535
									{
										// A reading of 65535 mirrors the zero case: up by 1000
										// when at or above _default, otherwise straight to
										// _default.
										if (Offsets[j] >= _default)
											LEDIncrement[j] = 1000;
										else
											LEDIncrement[j] =  _default - Offsets[j] ;
										NoIncrementNeeded[j] = true;
										if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero2; Saturation 65535 on channel {0} new increment = {1}", j, LEDIncrement[j].ToString());
									}
									else
									{							
										LEDLinear[j].Add(Offsets[j]);
										EmissionLinear[j].Add(Emission);
									
										NoIncrementNeeded[j] = false;
										// With one point the line passes through it at the assumed
										// slope. Example: slope -5, offset 1000, emission 3000,
										// target 1000 give an intercept of 8000 and a predicted
										// offset of (1000 - 8000) / -5 = 1400, so the step is 400.
										if (LEDLinear[j].Count == 1)  // if just the first point
										{
											Yintercept[j] = Emission - ((double) Slope[j] * Offsets[j]);
											double EstLED = (_Target - Yintercept[j]) /Slope[j];
											
											LEDIncrement[j] = (long)(EstLED - Offsets[j]);
											if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero2; Using Default slope on ch = {0} new increment = {1}", j, LEDIncrement[j].ToString());
										
										}
										else
										{
											double dlslope = 0.0;
											double dlintercept = 0.0;
										
											// With two or more points the line is refitted over
											// all of them; if the fit fails, the step from the
											// previous pass is used again.
											if (DoLinearFit(LEDLinear[j], EmissionLinear[j], ref dlslope, ref dlintercept, 1000))
											{
												Slope[j] = dlslope;
												Yintercept[j] = dlintercept;
												double EstLED = (_Target - Yintercept[j]) /Slope[j];
											
												LEDIncrement[j] = (long)(EstLED - Offsets[j]);
											
												// A prediction exactly on the current offset would
												// give a step of 0, so the offset moves by the fixed
												// increment: up when the reading is above target,
												// down otherwise.
												if (EstLED == Offsets[j])  // need to move it along a bit or it will register saturation
												{
													if (Emission > _Target)
													{
														LEDIncrement[j] = increment;
													}
													else
													{
														LEDIncrement[j] = -increment;
													}
												}
											}
											if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero2; Using Linear Reg on ch = {0} new increment = {1}", j, LEDIncrement[j].ToString());
                                    	}
									}
										
									// The new offset is clamped into the range from _min to _max
									// before it is written; a failed write ends the run with error
									// number 27.
									Offsets[j] += LEDIncrement[j];
									if (Offsets[j] < _min)
										Offsets[j] = _min;
									if (Offsets[j] > _max)
										Offsets[j] = _max;
									
									if (_EOController.SetHighGainOffset(board, Channels[j] , Offsets[j]) == true)
									{
										ControllerMonitoring.XFECommunication.PublishError(
										"AutoZeroCalibrationEngine.Autozero2; SetHighGainOffset failed");
										EndCalibration(false, 27);
						            			return CalibrationCompletionCode.Failed_Communication_issue;
									}
									LastTime[j] = DateTime.Now;
									_Calibration.GetCalibrationData(s).Offsets[j] = (int)Offsets[j];
									
					
									// The pause follows each channel's write inside the channel
									// loop. A pass with four pending channels therefore waits
									// about 3.2 s, and the last pause is the settle time before
									// the next ReadHighGains.
									_waitHandle.Reset();
                                    if (NoIncrementNeeded[j])
                                    {
                                        _waitHandle.WaitOne(1000);
                                    }
                                    else
                                    {
                                        _waitHandle.WaitOne(800);
                                    }
                                }
                            }
						}
                    }
                    // Set after all channels of the analyte have a final result, found or not.
                    _Calibration.GetCalibrationData(s).DarkCalibrationDone = true;

                    if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.AutoZero2; Analyte : " + s + " COMPLETED");
                }

                TraceHelper.WriteInfo("AutoZeroCalibrationEngine.Autozero2; COMPLETED");
                // Success here reports only that every analyte finished; which channels were found
                // is left in ValidOffsetCalibrations.
                return CalibrationCompletionCode.Success;
            }
            catch (Exception e)
            {
                EndCalibration(false, 200);
						return CalibrationCompletionCode.Failed_OffsetSearchFailed;
            }
        }

        /// <summary>
        /// Ordinary least-squares fit of Emissions on LEDValues. Slope and Offset receive the
        /// line's slope and intercept. It returns false, with both left at 0, when the lists differ
        /// in length, hold fewer than 2 points, or all LED values are equal.
        /// </summary>
        public static bool DoLinearFit(List<long> LEDValues, List<long> Emissions, ref double Slope, ref double Offset, double Target)
        {
            Slope = 0.0;
            Offset = 0.0;

            double sxy = 0.0;
            double sx = 0.0;
            double sy = 0.0;
            double sxx = 0.0;
			
			double XBar = 0.0;
			double YBar = 0.0;

            double df = 0.0;
            df = (double)LEDValues.Count;
            bool Success = true;

            if (LEDValues.Count != Emissions.Count)
            {
                Success = false;
                return (Success);
            }

            if (df < 2)
            {
                Success = false;
                return (Success);
            }
			
			// Starting at 0 means every point collected so far contributes to the fit.
			int start = 0;
			
			df = 0.0;
            for (int j = start; j < LEDValues.Count; j++)
            {
                // Each product is computed in long arithmetic and then added to the double sums.
                sxy += LEDValues[j] * Emissions[j];
                sx += LEDValues[j];
                sy += Emissions[j];
                sxx += LEDValues[j] * LEDValues[j];
                df++;
            }

            // Example: points (1000, 3000) and (1400, 1000) give top = -800000 and bot = 160000,
            // so the slope is -5. The means are 1200 and 2000, so the intercept is 2000 + 5 * 1200
            // = 8000.
            double top = df * sxy - sx * sy;
            double bot = df * sxx - sx * sx;

            // bot is 0 exactly when all LED values are equal, as no line through them can be
            // fitted.
            if (bot == 0.0)
            {
                Success = false;
                return (Success);
            }

            Slope = top / bot;

            XBar = sx / df;
			YBar = sy / df;
			Offset = YBar - Slope * XBar;

            return (Success);
        }

        /// <summary>
        /// Generate error code for calibration and send it along with notification message
        /// </summary>
        /// <param name="Success"></param>
        protected void EndCalibration(bool Success, int errorNumber = -1)
        {
			// Clears _Calibrating and closes the progress mode. On failure it also publishes an
			// EndActionNotification status change whose text is the error number, such as 27 for a
			// failed offset write or 100 for an abort.
			TraceHelper.WriteInfo("AutoZeroCalibrationEngine.EndCalibration; EndAction was called {0} {1}", Success, errorNumber);
		
            _Calibrating = false;
			EndActionProgressMode(Success, errorNumber, true);
			
			if (Success == false)
				EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.EndActionNotification, errorNumber.ToString(), ""));
        }

        /// <summary>
        /// Publishes the final result for one channel: quality Ok when Success is true and Bad
        /// otherwise, with the offset as SetValue, the dark emission as OutputValue and a short
        /// reason as Message.
        /// </summary>
        public void doCalibrationFoundOffset(string Analyte, int Channel, int Offset, int DarkEmission, bool Success, string message)
        {
            if (_createDebugFile) TraceHelper.WriteInfo("AutoZeroCalibrationEngine.doCalibrationFoundOffset; CalibrationOffsetFoundNotification {0} {1} {2} {3} {4} {5}", Analyte, Channel.ToString(), Offset.ToString(), DarkEmission.ToString(), Success.ToString(), message);
            CalibrationQuality quality;
            if (Success == true) quality = CalibrationQuality.Ok;
            else quality = CalibrationQuality.Bad;
            EventAggregator.GetEvent<CalibrationEvent_BG>().Publish(new CalibrationEventData
													           {     
                                                        		    Step = CalibrationStep.AutoZeroOffset,
                                                        		    Analyte = Analyte,
                                                        		    Channel = Channel,
                                                        		    Quality = quality,
                                                        		    SetValue = (long)Offset,
                                                        		    OutputValue = (long)DarkEmission,
                                                        		    Message = message,
                                                    		});
        }
        /// <summary>
        /// Publishes one intermediate search step for a channel, carrying the offset just tried and
        /// the emission it produced.
        /// </summary>
        public void doCalibrationOffsetSearch(string Analyte, int Channel, int Offset, int DarkEmission)
        {
            EventAggregator.GetEvent<CalibrationOffsetSearchEvent_BG>().Publish(new CalibrationOffsetSearchEventData
													           {     
                                                        		    Analyte = Analyte,
                                                        		    Channel = Channel,
                                                        		    Offset = Offset,
                                                        		    Emission = DarkEmission
                                                    		});
        }
	}
}
