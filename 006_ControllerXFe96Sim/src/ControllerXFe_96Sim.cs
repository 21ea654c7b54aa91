/*
 * Runs a 96-well XFe instrument controller whose hardware is reached only through sub-controller
 * objects (monitoring, motor, EO, LCD, barcode, temperature, injection, loader) that
 * InitInterfaces creates and that the base class holds. Connect builds these sub-controllers,
 * loads calibration and power settings, homes the motors and publishes the axis states.
 * LoadCartridge and StripCartridge step through a fixed sequence: they assign target positions to
 * the motor controller and call MonitorInstrument after each step, and a true result aborts the
 * sequence with a numbered EndAction code. Measure first reads LED-off background values for each
 * analyte on an 8 x 12 grid. It then loops over ticks, reading reference and emission with each
 * LED row on, and either corrects the emission or runs an iterative LED-power search for
 * calibration. The explicit IInstrumentController members at the end forward to the inherited
 * base-class members of the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Events;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using ControllerBase;
using XFECore;

namespace Controller.XFe_96Sim
{
	/// <summary>
	/// MEF exports a single shared instance under the IInstrumentController contract, so every
	/// importer gets the same controller and the same sub-controllers.
	/// </summary>
	[PartCreationPolicy(CreationPolicy.Shared)]
	[Export(typeof(IInstrumentController))]
	public class ControllerXFe_96Sim : ControllerBase.XFeControllerBase, XFE.Infrastructure.Instrument.Controller.IInstrumentController
	{
		/// <summary>
		/// Cover state seen on the previous MonitorCover pass that met all of its preconditions;
		/// prompts are raised only when the reading differs from this value.
		/// </summary>
		private bool _lastCoverStatus;

		/// <summary>
		/// Door flag used by MonitorCover to choose its prompts; InitDefaults sets it to false.
		/// </summary>
		private bool _lastDoorStatus;

		/// <summary>
		/// Starts true in InitDefaults and is set to false by Measure after the first tick of a
		/// non-calibration run has been published.
		/// </summary>
		public bool _LastMeasureIsValid;

		#region methods
		/// <summary>
		/// CurrentData is sized for 96 wells, which matches the 8 rows x 12 channels used
		/// throughout Measure and PrepareAcqArrays.
		/// </summary>
		public ControllerXFe_96Sim()
			: base()
		{
			InitDefaults();

			Name = "ControllerXFe_96Sim";
			CurrentData = new CXFERawData(96);
		}


		/// <summary>
		/// Called only from the constructor, before any sub-controller exists.
		/// </summary>
		private void InitDefaults()
		{
			_lastDoorStatus = false;
			_lastCoverStatus = false;
			_LastMeasureIsValid = true;
		}

		/// <summary>
		/// Switches one LED row of an analyte's board on or off; Acq is the row index within the 8
		/// x 12 layout.
		/// </summary>
		public override void SetAcqLEDStatus(string AnalyteName, int Acq, bool Status)
		{
			if (ControllerCommunication.Connected == false)
				throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("No Connection (SetAcqLEDStatus)", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.NoConnection);


			// Acq values of 8 or more are rejected, because the layout has 8 rows (0..7).
			if (Acq >= 8)
				throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Invalid Parameters (SetAcqLEDStatus)", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.InvalidPointer);

			// The analyte name picks the board, and the row comes from mapping the analyte's (Acq,
			// column 0) position, so one call drives the whole physical row.
			BoardAddress board = ControllerEO.MapBoard(AnalyteName);
			int theRow = ControllerEO.MapAnalyteOnBoard(AnalyteName, Acq, 0).Row;


			// The second argument is passed as a literal 1; its meaning is defined by
			// ControllerEO.
			ControllerEO.SetAcqRowLEDStatus(board, 1, theRow, Status);
		}

		/// <summary>
		/// Connect the instrument based on the InstrumentType passed.
		/// The instrument type must be inherited from IInstrumentType
		/// </summary>
		/// <param name="Instrument"></param>
		public override bool Connect(IInstrumentType Instrument)
		{
			// All setup below runs only when the base connection succeeds; otherwise the
			// instrument is reported as disconnected and false is returned.
			if (base.Connect(Instrument))
			{
				// Used only for timed pauses through WaitOne with a timeout; nothing ever signals
				// it.
				EventWaitHandle theEvent = new ManualResetEvent(false);

				// Sub-controllers must exist before anything below touches ControllerEO,
				// ControllerMotor or ControllerMonitoring.
				InitInterfaces();

				// Busy stays true during homing and initialisation and is cleared before any
				// cartridge strip. MonitorCover does nothing while Busy is true.
				ControllerMonitoring.Busy = true;
				// Enables every LED of the 8 x 12 grid on each available analyte board before
				// calibration objects are built.
				PrepareAcqArrays();

				List<string> theAvailableAnalytes = new List<string>();
				theAvailableAnalytes.AddRange(ControllerEO.GetAvailableAnalytes());

				// The calibration holds one entry per available analyte, sized for 96 wells and 12
				// channels. The two loads below fill it, and they also fill the LED power from the
				// stored configuration.
				Calibration = new XFECore.CXFECalibration(theAvailableAnalytes, 96, 12);
				LoadCalibrationSettingsFromService();
				LoadPowerSettingsFromService();

				// The values 30000, 60000 and 45000 are passed straight to the autozero engine.
				// 45000 is also the offset written to every channel a few lines below.
				AutoZeroCalibrationEngine = new AutoZeroCalibrationEngine(ControllerEO, ControllerMonitoring, ControllerLCD,
										Calibration, 30000, 60000, 45000,
										(int)CalibrationConfig.DarkTarget, EventAggregator);

				// The LED calibration engine receives the same EO, monitoring, LCD and calibration
				// objects, so both engines work on the shared calibration state.
				AutoLEDCalibrationEngine = new AutoLEDCalibrationEngine(ControllerEO, ControllerMonitoring, ControllerLCD,
									Calibration, true, 8, CalibrationConfig, EventAggregator);

				// All LEDs are switched off before the door wait and homing, so no row is left lit
				// from earlier use.
				ControllerEO.AllLEDOff();
				// On a 64-bit OS, InitInterfaces created the Win10 barcode reader. If that reader
				// does not connect, it is disposed and replaced by ControllerBarcodeXFe_96Sim,
				// which is then initialised.
				ControllerBarcode.Init();
				if (ControllerBarcode.Connected == false)
				{
					if (ControllerBarcode is ControllerBarcodeBaseWin10)
					{
						ControllerBarcode.Dispose();
						ControllerBarcode = new ControllerBarcodeXFe_96Sim(ConfigurationService, EventAggregator);
						ControllerBarcode.Init();
					}
				}

				// The barcode reader's final connection state is published whichever reader ended
				// up in use.
				doConnectionStatus(ConnectionDescriptor.BarcodeReader, ControllerBarcode.Connected);

				// A fixed 500 ms pause; the handle is reset and never set, so WaitOne always runs
				// to its timeout.
				theEvent.Reset();
				theEvent.WaitOne(500);//Wait for controller to report correct door status.

				// For each analyte and each channel, the high-gain offset is set to 45000 and the
				// same value is stored as that channel's calibration offset, so hardware and
				// calibration start out matching.
				foreach (string anAnalyte in ControllerEO.GetAvailableAnalytes())
				{
					BoardAddress aBoard = ControllerEO.MapBoard(anAnalyte);

					for (int anAcq = 0; anAcq < ControllerEO.NumChannelsPerAnalyte; anAcq++)
					{
						// The channel index sent to the board comes from MapChannelOnBoard and is
						// not the loop counter; the loop counter is only used to index the
						// calibration Offsets array.
						int chan = ControllerEO.MapChannelOnBoard(anAnalyte, anAcq);

						//set to high range:
						long theOffset = ControllerEO.GetHighGainOffset(aBoard, chan);
						theOffset = 45000;
						ControllerEO.SetHighGainOffset(aBoard, chan, theOffset);

						Calibration.GetCalibrationData(anAnalyte).Offsets[anAcq] = (int)theOffset;
					}
				}

				// The Hercules motor type takes the "ZNew" stall and operation currents for Z. The
				// other motor type takes the standard Z currents. X currents are the same for
				// both.
				if (ControllerMotor.MotorType == MotorType.Hercules)
				{
					ControllerMotor.InitDefaultsForInstrument(
						InstrumentType.XStallCurrent,
						InstrumentType.ZNewStallCurrent,
						InstrumentType.XOperationCurrent,
						InstrumentType.ZNewOperationCurrent);
				}
				else
				{
					ControllerMotor.InitDefaultsForInstrument(
						InstrumentType.XStallCurrent,
						InstrumentType.ZStallCurrent,
						InstrumentType.XOperationCurrent,
						InstrumentType.ZOperationCurrent);
				}
				// Default positions and their offsets for both axes, agitator settings and
				// injection defaults all come from the connected instrument type. They must be set
				// before the homing calls below.
				ControllerMotor.InitXDefaultPositions(InstrumentType.XHome, InstrumentType.XLoad, InstrumentType.XMeasure, InstrumentType.XCalibrate, Instrument.XBarcode);
				ControllerMotor.InitZDefaultPositions(InstrumentType.ZHome, InstrumentType.ZLoad, InstrumentType.ZMeasure, InstrumentType.ZCalibrate, InstrumentType.ZBarcode, InstrumentType.ZStrip, InstrumentType.ZInject, InstrumentType.ZWait, InstrumentType.ZTopMix, InstrumentType.ZBottomMix, InstrumentType.ZCalibrate2);

				ControllerMotor.InitXDefaultPositionsOffsets(InstrumentType.XHomeOffset, InstrumentType.XLoadOffset, InstrumentType.XCalibrateOffset, InstrumentType.XMeasureOffset, InstrumentType.XBarcodeOffset);
				ControllerMotor.InitZDefaultPositionsOffsets(InstrumentType.ZHomeOffset, InstrumentType.ZLoadOffset, InstrumentType.ZMeasureOffset, InstrumentType.ZCalibrateOffset, InstrumentType.ZBarcodeOffset, InstrumentType.ZStripOffset, InstrumentType.ZInjectOffset, InstrumentType.ZWaitOffset, InstrumentType.ZTopMixOffset, InstrumentType.ZBottomMixOffset, InstrumentType.ZCalibrate2Offset);

				ControllerMotor.InitAgitatorDefaultsForInstrument(InstrumentType.AgitatorDWell, InstrumentType.AgitatorSpeed, InstrumentType.AgitatorStrokeLength);
				ControllerInjection.InitDefaultsForInstrument(InstrumentType.InjectionTargetPressure, InstrumentType.InjectionOpenTimeInSeconds, InstrumentType.InjectionTimeoutInSeconds);

				// When the ResetInjectionDuration flag is set, the injection duration is reset to
				// the configured default for the 96 variant. The flag is then written back as
				// "False" and saved, so the reset happens only once.
				if (ConfigurationService.Get<bool>(ConfigurationSetting.ResetInjectionDuration))
				{
					string theDefaultDuration = ConfigurationService.GetDefault("InjectionOpenTimeInSeconds96");
					ControllerInjection.InjectionDuration = Convert.ToInt32(theDefaultDuration);
					ConfigurationService.Set(ConfigurationSetting.ResetInjectionDuration, "False", "");
					ConfigurationService.SaveInstrumentConfigurationData();
				}

				// With the door open, X is homed once with HomZBeforeMovingX turned off, so Z is
				// not homed first. The flag is then restored before Z and X are homed normally.
				if (ControllerMonitoring.DoorStatus)
				{
					ControllerMotor.HomZBeforeMovingX = false;
					ControllerMotor.HomeAxis(MotorAxis.X);
					ControllerMotor.HomZBeforeMovingX = true;
				}
				ControllerMotor.HomeAxis(MotorAxis.Z);
				ControllerMotor.HomeAxis(MotorAxis.X);

				// Temperatures are initialised only after both axes are homed.
				ControllerTemperature.InitTemperatures();

				// DetectCartridge reflects CartridgeWasLoaded and also syncs the probes monitor's
				// cartridge display.
				CartridgeDetected = DetectCartridge();

				// Busy is cleared before StripCartridge runs, because that method drives the
				// motors through MonitorInstrument.
				ControllerMonitoring.Busy = false;

				if (CartridgeDetected == true)
				{
					// A cartridge found at connect time is stripped without ejecting the tray. If
					// stripping fails, the error is published, communication is closed, the
					// controller disconnects, a disconnected status is reported, and Connect
					// returns false.
					if (StripCartridge(false, true) != XFEStripCartridgeResultType.Success)
					{
						ControllerCommunication.PublishError("ControllerXFe_96.cONNECT; Unload Cartridge FAILED");
						ControllerCommunication.Disconnect();

						ControllerMonitoring.Busy = false;
						Thread.Sleep(500);

						Disconnect();

						doConnectionStatus(ConnectionDescriptor.Instrument, false);

						return false;
					}
				}

				// Turns the X axis state into a single tray event. While moving, it is
				// RunningProtocol or Moving. When stopped, it is the named position (Load, Home or
				// Measure); any other position leaves XMotorStatus_Ready.
				// OutsideFinalPositionAtEnd counts as a non-error status. Any other status is an
				// error; four of them map to specific events, and the rest keep Ready while the
				// error flag is set.
				Boolean isXmoving = ControllerMotor.IsMotorMoving(MotorAxis.X);
				MotorPosition xmp = MotorPosition.None;
				MotorStatus xms = MotorStatus.BoardNotInitialized;
				bool isXError = false;
				bool xdoorOpen = false;
				DeviceStatusChangeEventType xstatus = DeviceStatusChangeEventType.XMotorStatus_Ready;
				// Status is read before the moving check, so the error description passed to the
				// tray monitor reflects the same reading.
				xms = ControllerMotor.GetMotorStatus(MotorAxis.X);
				if (isXmoving == false)
				{
					if (xms == MotorStatus.Stopped)
					{
						xmp = ControllerMotor.XMotorPosition;
						switch (xmp)
						{
							case MotorPosition.Load:
								xstatus = DeviceStatusChangeEventType.XMotorStatus_AtLoadPosition;
								break;
							case MotorPosition.Home:
								xstatus = DeviceStatusChangeEventType.XMotorStatus_AtHome;
								break;
							case MotorPosition.Measure:
								xstatus = DeviceStatusChangeEventType.XMotorStatus_AtMeasurePosition;
								break;
						}
					}
					else
					{
						if (xms == MotorStatus.OutsideFinalPositionAtEnd)
						{
							xstatus = DeviceStatusChangeEventType.XMotorStatus_OutsideFinalPositionBeyondEnd;
						}
						else
						{
							isXError = true;
							switch (xms)
							{
								case MotorStatus.UnConditionedError:
									xstatus = DeviceStatusChangeEventType.XMotorStatus_UnConditionedError;
									break;
								case MotorStatus.EnableHomeFailure:
									xstatus = DeviceStatusChangeEventType.XMotorStatus_EnableHomeFailure;
									break;
								case MotorStatus.WillNotRun:
									xstatus = DeviceStatusChangeEventType.XMotorStatus_WillNotRun;
									break;
								case MotorStatus.RunAwayDetected:
									xstatus = DeviceStatusChangeEventType.XMotorStatus_RunAwayDetected;
									break;
							}
						}
					}
					// The door state is only reported when X is not moving; while moving,
					// xdoorOpen stays false.
					xdoorOpen = ControllerMonitoring.DoorStatus;
				}
				else
				{
					if (RunningProtocol == true)
					{
						xstatus = DeviceStatusChangeEventType.XMotorStatus_RunningProtocol;
					}
					else
					{
						xstatus = DeviceStatusChangeEventType.XMotorStatus_Moving;
					}
				}
				// The tray monitor gets the event, the error flag, the door flag and a readable
				// description of the raw motor status.
				XFETrayMonitor.SetStatus(xstatus, isXError, xdoorOpen, XFEMotorErrorDescription.MotorErrorDescription(xms));
				// Z
				Boolean iszmoving = ControllerMotor.IsMotorMoving(MotorAxis.Z);
				// Z is handled like X. Its stopped positions are Barcode, Cartridge, Calibrate,
				// Home, Measure and Strip. Its report carries the cartridge-detected flag instead
				// of a door flag.
				MotorPosition zmp = MotorPosition.None;
				MotorStatus zms = MotorStatus.BoardNotInitialized;
				bool zisError = false;
				DeviceStatusChangeEventType status = DeviceStatusChangeEventType.ZMotorStatus_Ready;
				zms = ControllerMotor.GetMotorStatus(MotorAxis.Z);
				if (iszmoving == false)
				{
					if (zms == MotorStatus.Stopped)
					{
						zmp = ControllerMotor.ZMotorPosition;
						switch (zmp)
						{
							case MotorPosition.Barcode:
								status = DeviceStatusChangeEventType.ZMotorStatus_AtBarcodePosition;
								break;
							case MotorPosition.Cartridge:
								status = DeviceStatusChangeEventType.ZMotorStatus_AtCartridgePosition;
								break;
							case MotorPosition.Calibrate:
								status = DeviceStatusChangeEventType.ZMotorStatus_AtCalibratePosition;
								break;
							case MotorPosition.Home:
								status = DeviceStatusChangeEventType.ZMotorStatus_AtHome;
								break;
							case MotorPosition.Measure:
								status = DeviceStatusChangeEventType.ZMotorStatus_AtMeasurePosition;
								break;
							case MotorPosition.Strip:
								status = DeviceStatusChangeEventType.ZMotorStatus_AtStripPosition;
								break;
						}
					}
					else
					{
						if (zms == MotorStatus.OutsideFinalPositionAtEnd)
						{
							status = DeviceStatusChangeEventType.ZMotorStatus_OutsideFinalPositionBeyondEnd;
						}
						else
						{
							zisError = true;
							switch (zms)
							{
								case MotorStatus.UnConditionedError:
									status = DeviceStatusChangeEventType.ZMotorStatus_UnConditionedError;
									break;
								case MotorStatus.EnableHomeFailure:
									status = DeviceStatusChangeEventType.ZMotorStatus_EnableHomeFailure;
									break;
								case MotorStatus.WillNotRun:
									status = DeviceStatusChangeEventType.ZMotorStatus_WillNotRun;
									break;
								case MotorStatus.RunAwayDetected:
									status = DeviceStatusChangeEventType.ZMotorStatus_RunAwayDetected;
									break;
							}
						}
					}
				}
				else
				{
					if (RunningProtocol == true)
					{
						status = DeviceStatusChangeEventType.ZMotorStatus_RunningProtocol;
					}
					else
					{
						status = DeviceStatusChangeEventType.ZMotorStatus_Moving;
					}
				}
				// The probes monitor receives the cartridge flag found earlier in Connect, so the
				// display matches the cartridge state after any strip.
				XFEProbesMonitor.SetStatus(status, zisError, CartridgeDetected, XFEMotorErrorDescription.MotorErrorDescription(zms));

				// The LCD shows "Ready" and its temperature display is turned on only after both
				// monitors have been updated.
				ControllerLCD.LCDWrite(0, "Ready", true);

				ControllerLCD.LCDTemperatureDisplayStatus = true;


				doConnectionStatus(ConnectionDescriptor.Instrument, true);

				return true;
			}
			// Reached only when base.Connect failed.
			doConnectionStatus(ConnectionDescriptor.Instrument, false);

			return false;
		}


		/// <summary>
		/// Creation order matters: monitoring comes first because injection, motor, loader, EO and
		/// the Win10 barcode reader all take it as a constructor argument.
		/// </summary>
		public override void InitInterfaces()
		{
			// creation
			ControllerMonitoring = new ControllerMonitoringXFe_96Sim(ControllerCommunication, EventAggregator);
			ControllerLCD = new ControllerLCDXFe_96Sim();

			ControllerInjection = new ControllerInjectionXFe_96Sim(ControllerMonitoring, ConfigurationService);

			// A 32-bit OS gets ControllerBarcodeXFe_96Sim directly. A 64-bit OS gets the Win10
			// reader, which Connect may later swap for the same class if it fails to connect.
			if (Environment.Is64BitOperatingSystem == false)
			{
				ControllerBarcode = new ControllerBarcodeXFe_96Sim(ConfigurationService, EventAggregator);
			}
			else
			{
				ControllerBarcode = new ControllerBarcodeXFeWin10_96(
					ControllerMonitoring, ConfigurationService, EventAggregator, PlateService, "PL-3307-B100R");
			}
			ControllerMotor = new ControllerMotorXFe_96Sim(ControllerMonitoring, ConfigurationService);
			ControllerTemperature = new ControllerTemperatureXFe_96Sim(ConfigurationService, EventAggregator);
			ControllerLoader = new ControllerLoaderXFe_96Sim(ControllerMonitoring, EventAggregator);

			// EO is created last; Connect calls PrepareAcqArrays and GetAvailableAnalytes only
			// after this method returns.
			ControllerEO = new ControllerEOXFe_96Sim(ControllerMonitoring, ConfigurationService);

		}

		/// <summary>
		/// All parameters are ignored. The result is the CartridgeWasLoaded flag, which
		/// LoadCartridge sets and StripCartridge clears.
		/// </summary>
		public override bool DetectCartridge(string Analyte = "O2", int Row = 0, int Column = 0, bool CheckAutozero = false, int LEDPower = 5000)
		{
			//Make sure that the gui is in synch
			if (CartridgeDetected != CartridgeWasLoaded)
			{
				// The probes monitor is notified only when the cached CartridgeDetected value
				// differs from the flag, so repeated calls do not republish an unchanged state.
				CartridgeDetected = CartridgeWasLoaded;
				XFEProbesMonitor.SetCartridgeStatus(CartridgeDetected);
			}
			if (CartridgeWasLoaded)
			{
				return true;
			}

			return false;
		}


		/// <summary>
		/// The outcome is reported through LastLoadCartridgeResult rather than a return value, so
		/// callers must read that property after this returns.
		/// </summary>
		public override void LoadCartridge(bool EjectSupportPlate = true, bool ReadBarcode = true, bool HomeAtEnd = true, bool ReadCalibrationTargets = true, string BarcodeImage = "", bool FailOnBarcode = true)
		{

			
			TraceHelper.WriteInfo("ControllerXFe_96Sim.LoadCartridge; LoadCartridge was called {0} {1} {2} {3}", EjectSupportPlate, ReadBarcode, HomeAtEnd, ReadCalibrationTargets);

			// Manual barcode prompting is turned off before any step runs.
			AskForBarcode = false;
			EventWaitHandle theEvent = new ManualResetEvent(false);
			// Without a connection, the method returns before StartAction, so no action is opened
			// or ended.
			if (ControllerCommunication.Connected == false)
			{
				LastLoadCartridgeResult = XFELoadCartridgeResultType.CommunicationError;
				return;
			}

			try
			{
				// Created before the cartridge check, but progress mode starts only after
				// StartAction, once loading actually proceeds.
				ActionEngine theEngine = new ActionEngine("LoadCartridge", ControllerMonitoring, ControllerLCD);
				// An already loaded cartridge is reported as LoadCartridgeAlreadyLoaded without
				// starting an action.
				if (DetectCartridge())
				{
					LastLoadCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeAlreadyLoaded;
					return;
				}
			
				
				StartAction("LoadCartridge");
				theEngine.StartActionProgressMode("Load Cartridge", -1);
				// The tray check's result is also stored as LastMoveResult, so the move outcome
				// stays visible even when loading fails here.
				XFEMoveResultType moveToCounterResult = CheckTrayContent(false);
				LastMoveResult = moveToCounterResult;

				if (moveToCounterResult != XFEMoveResultType.Success)
				{
					EndAction(false, 27);
					LastLoadCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeMoveFailure;
					return;
				}
				if (ReadBarcode)
				{
					// A barcode read failure ends the load only when FailOnBarcode is set.
					// Otherwise it is treated like Success and loading continues. Any other
					// non-success result is stored, and the load stops there.
					XFELoadCartridgeResultType barcodeResult =
						ReadCartridgeBarcode(ReadCalibrationTargets, RunningProtocolList);

					if ((barcodeResult == XFELoadCartridgeResultType.XCartridgeBarcodeReadFailure) && FailOnBarcode)
					{
						EndAction(false, 27);
						LastLoadCartridgeResult = barcodeResult;
						return;
					}

					switch (barcodeResult)
					{
						case XFELoadCartridgeResultType.Success:
						case XFELoadCartridgeResultType.XCartridgeBarcodeReadFailure:
							break;

						default:
							LastLoadCartridgeResult = barcodeResult;
							return;
					}
				}
                

				// Each move is issued by assigning the motor position property, and
				// MonitorInstrument then checks the instrument. A true result means something went
				// wrong and the load ends with that step's EndAction code (40, 45, 47, 49, 40, 50,
				// 51 or 52 in order).
				ControllerMotor.XMotorPosition = MotorPosition.Calibrate;


				if (MonitorInstrument(false))
				{
					EndAction(false, 40);
					LastLoadCartridgeResult = XFELoadCartridgeResultType.ErrorDuringAction;
					return;
				}

				ControllerMotor.XMotorPosition = MotorPosition.Barcode;
				if (MonitorInstrument(false))
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim.LoadCartridge; MonitorInstrument returned TRUE.");
					EndAction(false, 45);
					LastLoadCartridgeResult = XFELoadCartridgeResultType.ErrorDuringAction;
					return;
				}

				//Assume gripper is open, no check.
				((ControllerMonitoringXFe_96Sim)ControllerMonitoring).GripperStatus = false;
				// The gripper is marked open before Z descends to the cartridge and is marked
				// closed after that step, so the cartridge is gripped before Z is rehomed.
				ControllerMotor.ZMotorPosition = MotorPosition.Cartridge;

				// The flag is set before the Z home, so DetectCartridge reports a cartridge from
				// this point on.
				CartridgeWasLoaded = true;

				if (MonitorInstrument(false))
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim.LoadCartridge; MonitorInstrument returned TRUE.");
					EndAction(false, 47);
					LastLoadCartridgeResult = XFELoadCartridgeResultType.ErrorDuringAction;
					return;
				}
				// Close the gripper.
				((ControllerMonitoringXFe_96Sim)ControllerMonitoring).GripperStatus = true;                //Rehome Z for open door.
				// HomeAxis returning true is treated as a homing failure, which gives
				// LoadCartridgeMoveFailure instead of ErrorDuringAction.
				if (ControllerMotor.HomeAxis(MotorAxis.Z))
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim.LoadCartridge; Home Z Error.");
					EndAction(false, 49);
					LastLoadCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeMoveFailure;
					return;
				}


				if (MonitorInstrument(false))
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim.LoadCartridge; MonitorInstrument returned TRUE.");
					EndAction(false, 40);
					LastLoadCartridgeResult = XFELoadCartridgeResultType.ErrorDuringAction;
					return;
				}



				CartridgeWasLoaded = true;
				ControllerMotor.XMotorPosition = MotorPosition.Measure;

				// Detection runs after X reaches Measure and before Z goes to Measure. The
				// missing-cartridge check only applies when UseCartridgeDetection is on.
				CartridgeDetected = DetectCartridge();

				ControllerMotor.ZMotorPosition = MotorPosition.Measure;

				if (UseCartridgeDetection && CartridgeDetected == false)
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim.LoadCartridge; No Cartridge Detected.");
					EndAction(false, 50);
					LastLoadCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeNoCartridgeFound;
					return;
				}
				// Once the cartridge is on the probes, it is no longer on the tray; StripCartridge
				// sets this back to true.
				CartridgeOnTray = false;

				if (MonitorInstrument(false))
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim.LoadCartridge; MonitorInstrument returned TRUE.");
					EndAction(false, 51);
					LastLoadCartridgeResult = XFELoadCartridgeResultType.ErrorDuringAction;
					return;
				}
			    

				// Without EjectSupportPlate, X stays at Measure. The final MonitorInstrument call
				// reads temperature (argument true) and its failure gives LoadCartridgeFailure.
				if (EjectSupportPlate)
				{
					ControllerMotor.XMotorPosition = MotorPosition.Load;
				}
			    

				if (MonitorInstrument(true))
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim.LoadCartridge; MonitorInstrument returned TRUE.");
					EndAction(false, 52);
					LastLoadCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeFailure;
					return;
				}
			} catch (Exception theException)
			{
				// Any exception ends the action with code 53. Only an XFEApplicationException of
				// type PlateNotInLoadPosition becomes a move failure; every other exception
				// becomes CommunicationError.
				ControllerCommunication.PublishError("ControllerXFe_96Sim.LoadCartridge; Exception Caught. Ending Assay  {0} {1}", theException.Message, theException.InnerException);

				EndAction(false, 53);
				if (theException is Xfe.Instrument.Controller.Exceptions.XFEApplicationException &&
				    ((Xfe.Instrument.Controller.Exceptions.XFEApplicationException) theException).XFEApplicationExceptionType ==
				    Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.PlateNotInLoadPosition)
				{
					LastLoadCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeMoveFailure;
				}
				else
				{
					LastLoadCartridgeResult = XFELoadCartridgeResultType.CommunicationError;
				}
				return;
			}

			// The action is closed as successful only when every step passed.
			EndAction(true, -1);
			LastLoadCartridgeResult = XFELoadCartridgeResultType.Success;
			return;
		}

		/// <summary>
		/// EjectCartridge chooses whether X goes to Load at the end. CallEndAction false leaves a
		/// successful action open for the caller; failures always call EndAction.
		/// </summary>
		public override XFEStripCartridgeResultType StripCartridge(bool EjectCartridge = true, bool CallEndAction = true)
		{
			TraceHelper.WriteInfo("ControllerXFe_96Sim.StripCartridge; Strip Cartridge was called");
			// A missing connection ends the action with code 1 and returns NoConnection before
			// StartAction.
			if (ControllerCommunication.Connected == false)
			{
				EndAction(false, 1);
				return XFEStripCartridgeResultType.NoConnection;
			}

			try
			{
				EventWaitHandle theWaitHandle = new ManualResetEvent(false);

				// Strip order: X to Measure, Z to Home, then Z to Strip. The gripper is briefly
				// closed and then opened, its sensors are checked, and the stripper is engaged.
				// Then the loaded flag is cleared, Z is homed, and the cartridge must be gone.
				StartAction("StripCartridge");

				ActionEngine theEngine = new ActionEngine("StripCartridge", ControllerMonitoring, ControllerLCD);
				theEngine.StartActionProgressMode("Unload Cartridge", -1);

				// The first check reads temperature; the Z checks that follow do not. Any true
				// result is a move error.
				ControllerMotor.XMotorPosition = MotorPosition.Measure;

				if (MonitorInstrument(true))
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim(StripCartridge) MonitorInstrument returned true.");
					EndAction(false, 60);
					return XFEStripCartridgeResultType.XFEStripCartridgeMoveError;
				}


				ControllerMotor.ZMotorPosition = MotorPosition.Home;
				if (MonitorInstrument(false))
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim(StripCartridge) MonitorInstrument returned true.");
					EndAction(false, 61);
					return XFEStripCartridgeResultType.XFEStripCartridgeMoveError;
				}

				ControllerMotor.ZMotorPosition = MotorPosition.Strip;
				if (MonitorInstrument(false))
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim(StripCartridge) MonitorInstrument returned true.");
					EndAction(false, 61);
					return XFEStripCartridgeResultType.XFEStripCartridgeMoveError;
				}

				((ControllerMonitoringXFe_96Sim)ControllerMonitoring).GripperStatus = true;
				// The gripper is held closed for 100 ms and then opened. Waiting 1 s gives the
				// sensors time to settle before they are read.
				theWaitHandle.Reset();
				theWaitHandle.WaitOne(100);

				((ControllerMonitoringXFe_96Sim)ControllerMonitoring).GripperStatus = false;
				theWaitHandle.Reset();
				theWaitHandle.WaitOne(1000);


				// A gripper sensor still reporting true after opening means the cartridge was not
				// released, which gives GripperOpenFailure with code 2.
				if (((ControllerMonitoringXFe_96Sim)ControllerMonitoring).GripperSensors)
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim(StripCartridge) Grippers did not release.");
					EndAction(false, 2);
					return XFEStripCartridgeResultType.GripperOpenFailure;
				}


				((ControllerMonitoringXFe_96Sim)ControllerMonitoring).StripperStatus = true;

				theWaitHandle.Reset();
				theWaitHandle.WaitOne(1000);

				// Clearing the flag before DetectCartridge makes detection report no cartridge and
				// updates the probes display.
				CartridgeWasLoaded = false;

				CartridgeDetected = DetectCartridge();


				// As in LoadCartridge, a true result from HomeAxis is a homing error.
				if (ControllerMotor.HomeAxis(MotorAxis.Z))
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim(StripCartridge) Home error.");
					EndAction(false, 3);
					return XFEStripCartridgeResultType.XFEStripCartridgeHomingError;
				}

				// Reached only if detection still reports a cartridge; the stripper is then left
				// engaged.
				if (CartridgeDetected)
				{
					ControllerCommunication.PublishError("ControllerXFe_96Sim(StripCartridge) a cartridge is still detected.");
					EndAction(false, 99);
					return XFEStripCartridgeResultType.XFEStripCartridgeCartridgeNotRemoved;
				}

				((ControllerMonitoringXFe_96Sim)ControllerMonitoring).StripperStatus = false;

				// After a successful strip, the cartridge offset is reset to 0 and the cartridge
				// counts as back on the tray.
				ControllerMotor.CurrentCartridgeOffset = 0;

				CartridgeOnTray = true;

				if (EjectCartridge)
				{
					ControllerMotor.XMotorPosition = MotorPosition.Load;
				}

				// This final check also reads temperature; a failure here gives code 64.
				if (MonitorInstrument(true))
				{
					EndAction(false, 64);
					ControllerCommunication.PublishError("ControllerXFe_96Sim(StripCartridge) MonitorInstrument returned true.");
					return XFEStripCartridgeResultType.XFEStripCartridgeMoveError;
				}

			}
			catch (Exception theException)
			{
				// Any exception becomes XFEStripCartridgeCommunicationError and ends the action
				// with code 4.
				ControllerCommunication.PublishError("ControllerXFe_96Sim Exception Caught in StripCartridge. Ending Assay  {0} {1}", theException.Message, theException.InnerException);

				EndAction(false, 4);
				return XFEStripCartridgeResultType.XFEStripCartridgeCommunicationError;
			}

			if (CallEndAction)
			{
				EndAction(true, -1);
			}
			return XFEStripCartridgeResultType.Success;
		}

		/// <summary>
		/// Keeps the sub-controller's heater target and heater status in line with the stored
		/// monitoring info on each call. Only when monitoring is active does it check
		/// currentTemperature and raise an alarm.
		/// </summary>
		public override void MonitorTemperatureRange(double currentTemperature, bool FireAlararm = true)
		{
			if (ControllerTemperature == null)
				return;

			if (ControllerCommunication.Connected == false)
				return;

			// The setpoint is rewritten only when it differs from the stored target, so repeated
			// calls do not resend an unchanged value.
			if (ControllerTemperature.CurrentTrayTargetTemperature != _TemperatureMonitoringInfo.TemperatureTarget)
			{
				ControllerTemperature.TrayHeaterSetTemperature = _TemperatureMonitoringInfo.TemperatureTarget;
			}

			// Tray and env heaters are switched together to the stored HeaterStatus whenever the
			// tray heater disagrees with it.
			if (((ControllerTemperatureXFe_96Sim)ControllerTemperature).TrayHeaterStatus != _TemperatureMonitoringInfo.HeaterStatus)
			{
				TraceHelper.WriteInfo("ControllerXFe_96Sim Changing heater status in MonitorTemperatureRange {0}",
					_TemperatureMonitoringInfo.HeaterStatus);
				ControllerTemperature.TrayHeaterStatus = _TemperatureMonitoringInfo.HeaterStatus;
				((ControllerTemperatureXFe_96Sim)ControllerTemperature).EnvHeaterStatus = _TemperatureMonitoringInfo.HeaterStatus;
			}
			// With monitoring inactive, heaters are still synced but no range check runs.
			if (_TemperatureMonitoringInfo.Active == false)
				return;

			// An out-of-range reading only raises an alert when FireAlararm is true. It then
			// publishes a TemperatureOutOfRange attention request on the aggregator and writes an
			// error entry with the temperature to the audit log.
			if ((_TemperatureMonitoringInfo.CheckTemperature(currentTemperature) == TemperatureStatus.OutOfRange) && FireAlararm)
			{
				ClientAttentionRequestedEventArgs theMessage = null;

				theMessage = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.TemperatureOutOfRange,
																   "Temperature is out of acceptable range.",
																   false, false, null);
				EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Publish(theMessage);

				ControllerMonitoring.XFECommunication.AddEntryToAuditLog(AuditLogEntryType.Error, "Temperature: " + currentTemperature + " is out of range.");
			}
		}

		/// <summary>
		/// Adds a ramp to Emission_ON and CorrectedEmission of each well in NewTick. The ramp
		/// depends on how many ticks have passed since the current rate span began.
		/// </summary>
		public override void PrepareTickData(CXFE_PlateTickData NewTick, bool NewRate)
		{
			int position = -1;
			// A new rate starts the ramp at 0. Otherwise position is the stored tick count minus
			// the start index of the last rate span; for example, 15 ticks with a last span
			// starting at 12 gives 3.
			if (NewRate)
			{
				position = 0;
			}
			else
			{
				position = (CurrentAssay as XfeAssay).AssayDataSet.PlateTickDataSets.Count() -
							(CurrentAssay as XfeAssay).AssayDataSet.RateSpans[(CurrentAssay as XfeAssay).AssayDataSet.RateSpans.Count - 1]
							.StartTickIndex;
			}

			// 96 for an 8 x 12 plate; used as the divisor of the per-well step.
			var theAcqsPerPlate = (CurrentAssay as XfeAssay).Plate.RowCount * (CurrentAssay as XfeAssay).Plate.ColumnCount;

			foreach (string anAnalyte in ControllerEO.GetAvailableAnalytes())
			{
				int offset = 0;
				int aCorrection = 0;
				int anAcqCorrection = 0;

				int aMultiplier = 0;
				// O2 climbs by 100 per position and pH falls by 100. Any other analyte keeps a
				// multiplier of 0 and is left unchanged.
				switch (anAnalyte)
				{
					case "O2":
						aMultiplier = 100;
						break;

					case "pH":
						aMultiplier = -100;
						break;
				}

				offset = position * aMultiplier;
				// Integer division: 100 / 96 = 1 and -100 / 96 = -1, so each well adds one more
				// unit per position.
				aCorrection = aMultiplier / theAcqsPerPlate;
				anAcqCorrection = position * aCorrection;

				foreach (Well aWell in (CurrentAssay as XfeAssay).Plate.Wells)
				{
					int correction = 0;
					// Wells are indexed row-major: row 2, column 3 on a 12-column plate is 27.
					int wellIndex = aWell.RowIndex * (CurrentAssay as XfeAssay).Plate.ColumnCount + aWell.ColumnIndex;

					// Wells in a background group get no correction. Other wells get offset +
					// wellIndex x step; for O2 at position 3, well 10 gets 300 + 10 x 3 = 330.
					if ((aWell.ParentGroup != null) && aWell.ParentGroup.IsBackground)
						correction = 0;
					else
						correction = offset + wellIndex * anAcqCorrection;

					NewTick.GetTickData(anAnalyte).Emission_ON[wellIndex] += correction;
					NewTick.GetTickData(anAnalyte).CorrectedEmission[wellIndex] += correction;
				}
			}
		} //PrepareTickData

		/// <summary>
		/// Returns the last cover state recorded here. While the controller is busy, closing
		/// automatically, running a protocol, or either axis reports MotorOff, the cover is not
		/// read and the previous value is returned.
		/// </summary>
		public override bool MonitorCover()
		{
			// Under tests this returns false before the connection check, so no exception is
			// thrown.
			if (TestServiceProvider.RunningTests)
				return false;

			if (ControllerCommunication.Connected == false)
				throw new Xfe.Instrument.Controller.Exceptions.XFEInstrumentControllerException("Lost communication (MonitorCover)",
					Xfe.Instrument.Controller.Enums.XFEInstrumentControllerExceptionType.InstrumentNotConnected);

			bool isCoverOpen = false;
			if ((ControllerMonitoring.Busy == false) &&
				(ControllerMotor.AutomaticClosing == false) &&
				(RunningProtocol == false) &&
				(ControllerMotor.GetMotorStatus(MotorAxis.X) != MotorStatus.MotorOff) &&
				(ControllerMotor.GetMotorStatus(MotorAxis.Z) != MotorStatus.MotorOff))
			{
				// Prompts are raised only on a change of cover state, so a cover held open
				// produces one set of requests rather than one per call.
				isCoverOpen = ((ControllerMonitoringXFe_96Sim)ControllerMonitoring).CoverStatus;
				if (_lastCoverStatus != isCoverOpen)
				{
					_lastCoverStatus = isCoverOpen;
					MotorPosition theMotorLocation = ControllerMotor.XMotorPosition;
					// When the cover opens, the open-door timer stops. The prompts depend on the
					// door flag and on whether X has a known position; the known-position case
					// asks to finish the temperature setting instead of homing the tray.
					if (isCoverOpen)
					{
						ControllerMotor.EndOpenDoorTimer();
						if (_lastDoorStatus)
						{
							if (theMotorLocation != MotorPosition.None)
							{
								doWaitForUserAction("", false, ClientAttentionRequest.UnCheckCoverAndDoorToFinishTempoSetting);
								doWaitForUserAction("Please Close the cover and door to prevent temperature loss.", false, ClientAttentionRequest.RecloseCoverAndDoor);
							}
							else
							{
								doWaitForUserAction("", false, ClientAttentionRequest.UnCheckCoverAndDoorToHomeTray);
								doWaitForUserAction("Please Close the cover to prevent temperature loss.", false, ClientAttentionRequest.RecloseCover);
							}
						}
						else
						{
							doWaitForUserAction("Please Close the cover to prevent temperature loss.", false, ClientAttentionRequest.RecloseCover);
						}
					}
					else
					{
						// When the cover closes with the door flag clear, the home-tray prompt is
						// withdrawn and any pending request is resent. The open-door timer
						// restarts if the door is still open.
						if (_lastDoorStatus)
						{
							if (theMotorLocation != MotorPosition.None)
							{
								doWaitForUserAction("", false, ClientAttentionRequest.UnCheckDoorToFinishTempoSetting);
								doWaitForUserAction("Please Close the door to prevent temperature loss.", false, ClientAttentionRequest.RecloseDoor);
							}
							else
							{
								doWaitForUserAction("", false, ClientAttentionRequest.UnCheckDoorToHomeTray);
								doWaitForUserAction("Please click OK when it is safe to home the tray.", false, ClientAttentionRequest.HomeTray);
							}
						}
						else
						{
							doWaitForUserAction("", false, ClientAttentionRequest.UnCheckDoorToHomeTray);
							doResendWaitForUserAction();
							if (ControllerMonitoring.DoorStatus)
							{
								ControllerMotor.StartOpenDoorTimer();
							}
						}
					}
				}
			}
			return _lastCoverStatus;
		}

		/// <summary>
		/// Both regular measurement and LED calibration use this method, selected by
		/// MeasureData.Calibration. Every exception is published and handled, the action is ended
		/// with code 41, and a WrongDoorStatus XFEApplicationException is then thrown.
		/// </summary>
		public override bool Measure (MeasureInfo MeasureData)
		{
			try
			{
				ActionEngine theActionEngine = new ActionEngine("Measure", ControllerMonitoring, ControllerLCD);
				EventWaitHandle theWaitHandle = new ManualResetEvent(false);

					TraceHelper.WriteInfo("ControllerXFe_96Sim.Measure; Measure was called");
					DateTime startTime = DateTime.Now;
				// One ADC read returns 12 values, one per channel of the board; each read fills
				// this buffer again.
				long[] adcbuffer = new long[12];

				// The fixed layout is 8 LED rows x 12 channels. Data index i x 12 + q runs from 0
				// to 95.
				int rows = 8;
				int channels = 12;

				int theChannelCount = rows;
				// Analytes that map to BoardUnknown are dropped without error; every later loop
				// uses only the remaining list.
				List<string> correctAnalytes = new List<string>();
				foreach (string aString in MeasureData.AnalytesToMeasure)
				{
					if (ControllerEO.MapBoard(aString) != BoardAddress.BoardUnknown)
						correctAnalytes.Add(aString);
				}

				// Holds the LED-off background (Reference_OFF, Emission_OFF) read once per
				// analyte; each tick of the loop reuses these values.
				CXFE_PlateTickData NewTick = new CXFE_PlateTickData(96, correctAnalytes);

				int TotalAnalytes = correctAnalytes.Count();
				// Calibration, and measurements shorter than 30, show progress as a count of
				// analytes x Duration steps. Longer measurements use 0 and show the remaining time
				// as text instead.
				if (MeasureData.Calibration == true)
				{
					theActionEngine.StartActionProgressMode("Calib. Meas.", TotalAnalytes * (int)MeasureData.Duration);
				}
				else if (MeasureData.Duration < 30)
				{
					theActionEngine.StartActionProgressMode("Measuring", TotalAnalytes * (int)MeasureData.Duration);
				}
				else
				{
					theActionEngine.StartActionProgressMode("Measuring", 0);
				}
				// Background pass: for each analyte it checks door and cover, reads reference and
				// then sample ADC with no row lit, and (when not calibrating) loads the assay's
				// stored per-well LED values.
				foreach (string anAnalyte in correctAnalytes)
				{
					// An open door or cover aborts with an exception, which the outer catch turns
					// into a failed action.
					if (ControllerMonitoring.DoorStatus)
					{
						ControllerCommunication.PublishError("ControllerXFe_96Sim.MeasureMultiBoard; Door was open");
						throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Measure Failure",
							Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.WrongDoorStatus);
					}

					if (((ControllerMonitoringXFe_96Sim) ControllerMonitoring).CoverStatus)
					{
						ControllerCommunication.PublishError("ControllerXFe_96Sim.MeasureMultiBoard; Cover was open");
						throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Measure Failure",
							Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.WrongDoorStatus);
					}

					BoardAddress theBoard = ControllerEO.MapBoard(anAnalyte);
					TraceHelper.WriteDebug("ControllerXFe_96Sim.Measure;Measure : " + anAnalyte);
					CXFENewTickData aNewTick = new CXFENewTickData(anAnalyte, 96);
					NewTick.SetTickData(aNewTick);

					//Read Reference_OFF
					((ControllerEOXFe_96Sim)ControllerEO).DoArgusADC(theBoard, ADCType.ADC_REFERENCE);
					((ControllerEOXFe_96Sim)ControllerEO).WaitWhileBoardBusy(theBoard);
					((ControllerEOXFe_96Sim)ControllerEO).GetADC(theBoard, adcbuffer);

					for (int i = 0; i < rows; i++)
					{
						for (int q = 0; q < channels; q++)
						{
							IXfePoint2D thePosition = ControllerEO.MapAnalyteOnBoard(anAnalyte, i, q);
							// The stored value is the buffer entry at the mapped column, not at q,
							// so the board's physical channel order is translated into well order.
							NewTick.GetTickData(anAnalyte).Reference_OFF[i * channels + q] = (int)adcbuffer[thePosition.Column];
						}
					}
					//Read Emission_OFF;
					((ControllerEOXFe_96Sim)ControllerEO).DoArgusADC(theBoard, ADCType.ADC_SAMPLE);
					((ControllerEOXFe_96Sim)ControllerEO).WaitWhileBoardBusy(theBoard);
					((ControllerEOXFe_96Sim)ControllerEO).GetADC(theBoard, adcbuffer);
					for (int i = 0; i < rows; i++)
					{
						for (int q = 0; q < channels; q++)
						{
							IXfePoint2D thePosition = ControllerEO.MapAnalyteOnBoard(anAnalyte, i, q);
							NewTick.GetTickData(anAnalyte).Emission_OFF[i * channels + q] = (int)adcbuffer[thePosition.Column];
						}
					}

					// Measurement uses the LED values stored with the assay's analyte calibration.
					// Calibration keeps the LED values currently on the board, which the search
					// below changes.
					if (MeasureData.Calibration == false)
					{
						for (int i = 0; i < rows; i++)
						{
							for (int q = 0; q < channels; q++)
							{
								long theMeasureLed = (CurrentAssay as XfeAssay).AssayDataSet.AnalyteCalibrationsByAnalyteName[anAnalyte].LedValues[i][q];
								IXfePoint2D aPosition = ControllerEO.MapAnalyteOnBoard(anAnalyte, i, q);
								ControllerEO.SetLEDValue(theBoard, aPosition.Row, aPosition.Column, theMeasureLed);
							}
						}
					}
				}

				//read all raw data per analyte and with all LED on.
				long NumRepeats = 0;
				// NumRepeats counts calibration ticks and aTickCount counts measurement ticks;
				// only the one for the current mode increases.
				long aTickCount =0;
				long measureTime = 0;
				bool Measuring = true;
				bool isFirstTick = true;
				DateTime theActionStartTime = DateTime.Now;

				// Each pass builds one plate tick covering all analytes. Measuring is recomputed
				// inside the analyte loop, so the value from the last analyte decides whether
				// another pass runs.
				while (Measuring)
				{
					// Temperatures are read once per tick and copied to each analyte's data.
					CXFE_PlateTickData NewTickPlate = new CXFE_PlateTickData(96, correctAnalytes);
					NewTickPlate.Temperature = ControllerTemperature.CurrentSampleTrayTemperature;
					NewTickPlate.EnvTemperature = ControllerTemperature.CurrentEnvTemperature;
					NewTickPlate.CreationTime = DateTime.Now;

					foreach (string anAnalyte in correctAnalytes)
					{
						long AutoLEDCalibrationTarget = AutoLEDCalibrationEngine.GetLEDTarget(anAnalyte);
						CXFENewTickData aNewTick = new CXFENewTickData(anAnalyte, 96);
						aNewTick.Temperature = NewTickPlate.Temperature;
						aNewTick.EnvTemperature = NewTickPlate.EnvTemperature;

						TraceHelper.WriteDebug("ControllerXFe_96Sim.Measure; Measure : " + anAnalyte + " Step 3");
						NewTickPlate.SetTickData(aNewTick);
						//Get Background values
						NewTickPlate.GetTickData(anAnalyte).Reference_OFF = NewTick.GetTickData(anAnalyte).Reference_OFF;
						NewTickPlate.GetTickData(anAnalyte).Emission_OFF = NewTick.GetTickData(anAnalyte).Emission_OFF;

						// A true result here (a temperature-reading check) aborts the measurement.
						if (MonitorInstrument(true))
						{
							ControllerCommunication.PublishError("ControllerXFe_96Sim.MeasureMultiBoard; MonitorInstrument returned true");
							throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Measure Failure",
								Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.WrongDoorStatus);
						}

						BoardAddress theBoard = ControllerEO.MapBoard(anAnalyte);

						// Elapsed time is truncated to whole seconds from the start of Measure, so
						// it includes the background pass.
						TimeSpan timeDifference = DateTime.Now - startTime;
						measureTime = (long)timeDifference.TotalSeconds;
						// Calibration and short measurements stop by count: with Duration 3, the
						// checks at counts 0 and 1 continue and the one at 2 stops, giving 3
						// ticks. Durations of 30 or more stop once the elapsed seconds reach
						// Duration.
						if (MeasureData.Calibration == true)
						{
							if (NumRepeats < (MeasureData.Duration - 1))
							{
								Measuring = true;
							}
							else
							{
								Measuring = false;
							}
						}
						else
						{
							if (MeasureData.Duration < 30)
							{
								if (aTickCount < (MeasureData.Duration - 1))
								{
									Measuring = true;
								}
								else
								{
									Measuring = false;
								}
							}
							else
							{
								if (measureTime < MeasureData.Duration)
								{
									Measuring = true;
								}
								else
								{
									Measuring = false;
								}
							}
						}

						//Update progress bar
						long remainingTime = (MeasureData.Duration - measureTime);
						// A negative remainder (overrun) is shown by its magnitude, so the display
						// never shows a minus sign.
						if (remainingTime < 0)
						{
							remainingTime *= -1;
						}
						// Splits seconds into hh:mm:ss with two-digit padding; 3725 s gives
						// 01:02:05.
						long hours = remainingTime / 3600;
						long minutes = (remainingTime - (hours * 3600)) / 60;
						long seconds =
							(remainingTime - ((hours * 3600) + (minutes * 60)));
						string textHours;
						if (hours < 10)
							textHours = "0" + hours + ":";
						else
							textHours = hours + ":";
						string textMinutes;
						if (minutes < 10)
							textMinutes = "0" + minutes + ":";
						else
							textMinutes = minutes + ":";
						string textSeconds;
						if (seconds < 10)
							textSeconds = "0" + seconds;
						else
							textSeconds = "" + seconds;

						string remainingString = textHours + textMinutes + textSeconds;
						// Text progress is used only for Duration above 30; exactly 30 steps the
						// bar without text, even though it stops by elapsed time.
						if (MeasureData.Duration > 30)
						{
							theActionEngine.SetActionProgress(remainingString);
						}
						else
						{
							theActionEngine.SetActionProgress();
						}

						// The LED values are copied before this tick's search changes them, so
						// LEDUsed records the values that produced this tick's readings. The
						// post-processing below depends on this.
						if (MeasureData.Calibration)
						{
							NewTickPlate.GetTickData(anAnalyte).LEDUsed.Clear();
							NewTickPlate.GetTickData(anAnalyte).LEDUsed.AddRange(Calibration.GetCalibrationData(anAnalyte).LEDValues);
						}
						TraceHelper.WriteDebug("ControllerXFe_96Sim.Measure; Measure : " + anAnalyte + " Step 4");
						// Each row is lit in turn and read after DwellTime; door and cover are
						// checked again before each row.
						for (int i = 0; i < theChannelCount; i++)
						{
							if (ControllerMonitoring.DoorStatus)
							{
								ControllerCommunication.PublishError("ControllerXFe_96Sim.MeasureMultiBoard; Door was open");
								throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Measure Failure",
									Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.WrongDoorStatus);
							}

							if (((ControllerMonitoringXFe_96Sim)ControllerMonitoring).CoverStatus)
							{
								ControllerCommunication.PublishError("ControllerXFe_96Sim.MeasureMultiBoard; Cover was open");
								throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Measure Failure",
									Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.WrongDoorStatus);
							}

							SetAcqLEDStatus(anAnalyte, i, true);
							theWaitHandle.Reset();
							// The handle is never set, so this is a plain DwellTime pause.
							theWaitHandle.WaitOne(MeasureData.DwellTime);

							//Read Reference_On
							((ControllerEOXFe_96Sim)ControllerEO).DoArgusADC(theBoard, ADCType.ADC_REFERENCE);
							((ControllerEOXFe_96Sim)ControllerEO).WaitWhileBoardBusy(theBoard);
							((ControllerEOXFe_96Sim)ControllerEO).GetADC(theBoard, adcbuffer);

							// Only the lit row's 12 entries are filled from each reading, so the
							// ON arrays are complete after all 8 rows.
							for (int q = 0; q < channels; q++)
							{
								IXfePoint2D thePosition = ControllerEO.MapAnalyteOnBoard(anAnalyte, i, q);
								NewTickPlate.GetTickData(anAnalyte).Reference_ON[i * channels + q] = (int)adcbuffer[thePosition.Column];
							}

							//Read Emission_ON
							((ControllerEOXFe_96Sim)ControllerEO).DoArgusADC(theBoard, ADCType.ADC_SAMPLE);
							((ControllerEOXFe_96Sim)ControllerEO).WaitWhileBoardBusy(theBoard);
							((ControllerEOXFe_96Sim)ControllerEO).GetADC(theBoard, adcbuffer);
							for (int q = 0; q < channels; q++)
							{
								IXfePoint2D thePosition = ControllerEO.MapAnalyteOnBoard(anAnalyte, i, q);
								NewTickPlate.GetTickData(anAnalyte).Emission_ON[i * channels + q] = (int)adcbuffer[thePosition.Column];
								TraceHelper.WriteDebug("ControllerXFe_96Sim.Measure; mdddebug col = " + q + " mappos = " +
													   thePosition.Column + " databuffer = " + adcbuffer[thePosition.Column]);

								// do raw data to O2 calculation if not calibration
								if (MeasureData.Calibration == false)
								{
									// Corrected emission is LED-on minus LED-off emission, unless
									// autozero is done and the reference delta is non-zero.
									double signalOn = NewTickPlate.GetTickData(anAnalyte).Emission_ON[i * channels + q];
									double signalOff = NewTickPlate.GetTickData(anAnalyte).Emission_OFF[i * channels + q];

                                    double signalReference = NewTickPlate.GetTickData(anAnalyte).ReferenceDelta(i * channels + q);

                                    // With autozero done, LED-on emission is scaled by the initial
                                    // reference delta over the current one before subtracting
                                    // LED-off emission. For example, on 10000, off 500, initial
                                    // 2000, current 2500 gives 10000 x 0.8 - 500 = 7500.
                                    if (Calibration.GetCalibrationDone(anAnalyte) && signalReference != 0)//Autozero Started
                                    {
                                        double signalReferenceDefault = (CurrentAssay as XfeAssay).AssayDataSet.AnalyteCalibrationsByAnalyteName[anAnalyte].IntialReferenceDeltaValues[i][q];
                                        NewTickPlate.GetTickData(anAnalyte).CorrectedEmission[i * channels + q] = signalOn * signalReferenceDefault / signalReference - signalOff;
                                    }
                                    else
                                    {
                                        NewTickPlate.GetTickData(anAnalyte).CorrectedEmission[i * channels + q] = signalOn - signalOff;
                                    }
								}
							}

							// LED search for the row just read: each uncalibrated well gets a new
							// LED value aimed at the analyte's target emission.
							if (MeasureData.Calibration)
							{
									for (int q = 0; q < channels; q++)
									{
										int jointIndex = i * channels + q;

										// Skip wells whose LED calibration is already done
										if (Calibration.GetCalibrationData(anAnalyte).LEDCalibrationQuality[jointIndex] ==
											CalibrationQuality.Calibrated)
											continue;

										// Holds the LED value used for this tick, before any
										// change below.
										long theLedValue = Calibration.GetCalibrationData(anAnalyte).LEDValues[jointIndex];
										long initialBackwell =
											ControllerEO.GetLEDValue(theBoard, 7 - i, channels - 1 - q); //Column is inverted

										// Reports the current LED value with this tick's emission
										// and reference readings; -1 and 1 are passed as literals.
										doCalibrationLEDSearch(anAnalyte, jointIndex, theLedValue,
											NewTickPlate.GetTickData(anAnalyte).Emission_ON[jointIndex],
											NewTickPlate.GetTickData(anAnalyte).Reference_ON[jointIndex],
											-1, 1);

										// The emission delta and reference delta found here are
										// stored as this well's calibration values for now.
										// Post-processing replaces them with those of the best
										// tick.
										long Emission = NewTickPlate.GetTickData(anAnalyte).EmissionDelta(jointIndex);
										Calibration.GetCalibrationData(anAnalyte).Emissions[jointIndex] = (int)Emission;


										// Calculate Emission Percent Error (Expect 1% precision for emission)
										long diffEmission = 0;
										diffEmission = Emission - AutoLEDCalibrationTarget;
										long initialReferenceDelta = NewTickPlate.GetTickData(anAnalyte).ReferenceDelta(jointIndex);
										Calibration.GetCalibrationData(anAnalyte).InitialReferenceDeltas[jointIndex] =
											(int)initialReferenceDelta;

										if ((i == 0) && (q == 0))
											TraceHelper.WriteDebug("ControllerXFe_96Sim.Measure; col = " + q + " " + theLedValue + " " + initialBackwell +
													   " " + Emission + " " + diffEmission + " " + initialReferenceDelta);

										// Percent error relative to the target; for example,
										// target 10000 with emission 12000 gives diff 2000 and
										// 20%.
										double percentError = Math.Abs((double)diffEmission / AutoLEDCalibrationTarget) * 100;
										double m = 0;
										int tickCount = (int)CurrentData.NumTicks;
										long lastLEDValueUsed = 0;
										IXFE_NewTickData currentNewTickData = null;
										// A previous tick supplies the LED value and emission
										// delta last used for this well, so a slope can be
										// estimated.
										if (tickCount > 0)
										{
											currentNewTickData = CurrentData.RawData[tickCount - 1].GetTickData(anAnalyte);
											lastLEDValueUsed = currentNewTickData.LEDUsed[jointIndex];
										}
										// The slope is emission change per LED unit between the
										// previous tick and this one, and is computed only when a
										// previous tick exists and the error is above 1%.
										if ((tickCount >= 1) && (percentError > 1))
											m = (double)(Emission - currentNewTickData.EmissionDelta(jointIndex)) / (double)(theLedValue - lastLEDValueUsed);


										// There is no reason to do this if there is no calibration.
										if (MeasureData.ManualCalibration == false)
										{
											// With a slope, the next LED value solves the line for
											// the target. For example, 11000 at LED 500 and 12000
											// at 600 give m = 10 and intercept 6000, so (10000 -
											// 6000) / 10 = 400. Without a slope, fixed steps
											// apply: 100, 50, 20, 10, 5 or 1 by error band,
											// subtracted when emission is high and added when low.
											long theAntiAlgoValue = theLedValue;
											if (m != 0)
											{
												double q1 = currentNewTickData.EmissionDelta(jointIndex) - (m * lastLEDValueUsed);
												theAntiAlgoValue = (long)((AutoLEDCalibrationTarget - q1) / m);
											}
											else if ((diffEmission > 0) && (percentError > 40))
												theAntiAlgoValue -= 100;
											else if ((diffEmission > 0) && (percentError > 20))
												theAntiAlgoValue -= 50;
											else if ((diffEmission > 0) && (percentError > 15))
												theAntiAlgoValue -= 20;
											else if ((diffEmission > 0) && (percentError > 10))
												theAntiAlgoValue -= 10;
											else if ((diffEmission > 0) && (percentError > 1))
												theAntiAlgoValue -= 5;
											else if (diffEmission > 0)
												theAntiAlgoValue--;
											else if ((diffEmission < 0) && (percentError > 40))
												theAntiAlgoValue += 100;
											else if ((diffEmission < 0) && (percentError > 20))
												theAntiAlgoValue += 50;
											else if ((diffEmission < 0) && (percentError > 15))
												theAntiAlgoValue += 20;
											else if ((diffEmission < 0) && (percentError > 10))
												theAntiAlgoValue += 10;
											else if ((diffEmission < 0) && (percentError > 1))
												theAntiAlgoValue += 5;
											else if (diffEmission < 0)
												theAntiAlgoValue++;

											//Do not move to the same value.
											if (theAntiAlgoValue == Calibration.GetCalibrationData(anAnalyte).LEDValues[jointIndex])
												theAntiAlgoValue++;

											// Results at or above MaximumLED fall back to the
											// larger of the current and previous LED values;
											// negative results fall back to the smaller. Without a
											// previous tick, the current calibration value is
											// kept.
											if ((theAntiAlgoValue >= CalibrationConfig.MaximumLED))
											{
												if (tickCount >= 1)
												{
													theAntiAlgoValue = Math.Max(theLedValue, lastLEDValueUsed);
												}
												else
												{
													theAntiAlgoValue = Calibration.GetCalibrationData(anAnalyte).LEDValues[jointIndex];
												}
											}
											if (theAntiAlgoValue < 0)
											{
												if (tickCount >= 1)
												{
													theAntiAlgoValue = Math.Min(theLedValue, lastLEDValueUsed);
												}
												else
												{
													theAntiAlgoValue = Calibration.GetCalibrationData(anAnalyte).LEDValues[jointIndex];
												}
											}

											// The chosen value is stored in the calibration and
											// written to the board for the next tick.
											Calibration.GetCalibrationData(anAnalyte).LEDValues[jointIndex] = (int)theAntiAlgoValue;

											IXfePoint2D aPosition = ControllerEO.MapAnalyteOnBoard(anAnalyte, i, q);
											ControllerEO.SetLEDValue(theBoard, aPosition.Row, aPosition.Column, theAntiAlgoValue);
										}

									}
							}
						}
						// Called with row theChannelCount - 1 (7) and false after all rows of the
						// analyte are read.
						SetAcqLEDStatus(anAnalyte, theChannelCount - 1, false);
						TraceHelper.WriteDebug("ControllerXFe_96Sim.Measure; Measure Completed : " + anAnalyte);
					} //foreach analytes

					if (MeasureData.Calibration)
					{
						++NumRepeats;
					}
					else
					{
						++aTickCount;
					}
					// Every tick is added to CurrentData, including calibration ticks; the LED
					// search reads the previous tick from there.
					CurrentData.AddTick(NewTickPlate, isFirstTick);

					// Measurement ticks are published with their data. Calibration ticks publish
					// only a calibration notification with no data.
					if (MeasureData.Calibration == false)
					{
						doControllerNewTick(NewTickPlate, isFirstTick, false);
						if (isFirstTick)
						{
							_LastMeasureIsValid = false;
						}
					}
					else
					{
						doControllerNewTick(null, false, true);
					}

					isFirstTick = false;
				} //end of measurement loop

				// For each uncalibrated well, post-processing chooses the stored tick whose
				// emission delta was closest to the target. It takes that tick's LED value,
				// emission and reference delta, writes the LED to the board, and marks the
				// analyte's LED calibration done.
				if (MeasureData.Calibration)
				{
					//Do any post processing required
					TraceHelper.WriteDebug("ControllerXFe_96Sim.Measure; Do any post processing required");
					foreach (string anAnalyte in correctAnalytes)
					{
						long AutoLEDCalibrationTarget = AutoLEDCalibrationEngine.GetLEDTarget(anAnalyte);
						TraceHelper.WriteDebug("ControllerXFe_96Sim.Measure; Measure Calibration Completion : " + anAnalyte);
						BoardAddress theBoard = ControllerEO.MapBoard(anAnalyte);
						for (int acq = 0; acq < rows; acq++)
						{
							for (int q = 0; q < channels; q++)
							{
								int jointIndex = acq * channels + q;
								if (Calibration.GetCalibrationData(anAnalyte).LEDCalibrationQuality[jointIndex] == CalibrationQuality.Calibrated)
									continue;

								// A large start value, so the first tick always replaces it. Ties
								// keep the earlier tick because the comparison is strict.
								double minDifference = 10000000;

								int iterationWithLowerDifference = 0;
								int tickCount = (int)CurrentData.NumTicks;
								for (int i = 0; i < tickCount; i++)
								{
									IXFE_NewTickData tickData = CurrentData.RawData[i].GetTickData(anAnalyte);

									if (Math.Abs((double)tickData.EmissionDelta(jointIndex) - (double)AutoLEDCalibrationTarget) <
										minDifference)
									{
										minDifference = Math.Abs((double)tickData.EmissionDelta(jointIndex) - (double)AutoLEDCalibrationTarget);
										iterationWithLowerDifference = i;
									}
								}


								// LEDUsed holds the value recorded before that tick's search, so
								// the LED chosen is the one that produced the chosen emission.
								Calibration.GetCalibrationData(anAnalyte).LEDValues[jointIndex] =
									CurrentData.RawData[iterationWithLowerDifference].GetTickData(anAnalyte).LEDUsed[jointIndex];
								Calibration.GetCalibrationData(anAnalyte).Emissions[jointIndex] =
									CurrentData.RawData[iterationWithLowerDifference].GetTickData(anAnalyte).EmissionDelta(jointIndex);
								Calibration.GetCalibrationData(anAnalyte).InitialReferenceDeltas[jointIndex] =
									CurrentData.RawData[iterationWithLowerDifference].GetTickData(anAnalyte).ReferenceDelta(jointIndex);

								IXfePoint2D aPosition = ControllerEO.MapAnalyteOnBoard(anAnalyte, acq, q);
								ControllerEO.SetLEDValue(theBoard, aPosition.Row, aPosition.Column,
									Calibration.GetCalibrationData(anAnalyte).LEDValues[jointIndex]);

								if ((acq == 0) && (q == 0))
									TraceHelper.WriteDebug("ControllerXFe_96Sim.Measure; Setting " +
											   Calibration.GetCalibrationData(anAnalyte).LEDValues[jointIndex] + " " +
											   Calibration.GetCalibrationData(anAnalyte).Emissions[jointIndex] + " " +
											   Calibration.GetCalibrationData(anAnalyte).InitialReferenceDeltas[jointIndex]);

								doCalibrationFoundLED(anAnalyte, jointIndex, Calibration.GetCalibrationData(anAnalyte).LEDValues[jointIndex],
									Calibration.GetCalibrationData(anAnalyte).Emissions[jointIndex],
									Calibration.GetCalibrationData(anAnalyte).LEDCalibrationQuality[jointIndex], "Fine in Measure");

							}
						}
						Calibration.GetCalibrationData(anAnalyte).LEDCalibrationDone = true;
						TraceHelper.WriteDebug("ControllerXFe_96Sim.Measure; Measure Calibration Completion END: " + anAnalyte);
					}
				}
				TraceHelper.WriteInfo("ControllerXFe_96Sim.Measure; ControllerXFe_96Sim Measure Completed");


				EndAction(true, -1);
			} //try
			catch (Exception ex)
			{
				ControllerCommunication.PublishError("ControllerXFe_96Sim.MeasureMultiBoard; Exception Caught. Ending Assay  {0} {1}",
					ex.Message, ex.InnerException);

				//Publish the catch
				ExceptionHelper.HandleException(ex);
				EndAction(false, 41);
				throw new Xfe.Instrument.Controller.Exceptions.XFEApplicationException("Measure Failure", Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.WrongDoorStatus);
			}
			return false;
		}

		/// <summary>
		/// Same behaviour as Measure.
		/// </summary>
		public override bool Measure2(MeasureInfo MeasureData)
		{
			return Measure(MeasureData);
		}

		public override string GetDefaultPlateType()
		{
			return "V";
		}

		/// <summary>
		/// Shows a user request and blocks until requestPauseCompletedManualResetEvent is set.
		/// During the wait the amber LED is lit and the instrument is polled every 100 ms.
		/// </summary>
		public override void RequestDisplayError(string Message, string Qualifier, ClientAttentionRequest Request)
		{
			// The event is reset before the EndCurrentAction check, so an earlier completion
			// signal cannot end this wait.
			requestPauseCompletedManualResetEvent.Reset();

			if (EndCurrentAction)
				return;

			// The status LEDs are left unchanged while firmware is loading, and so is the polling
			// in the loop.
			if (ControllerLoader.LoadingFirmware == false)
			{
				((ControllerMonitoringXFe_96Sim)ControllerMonitoring).BlueLED = false;
				((ControllerMonitoringXFe_96Sim)ControllerMonitoring).AmberLED = true;
			}

			doWaitForUserAction(Message + " " + Qualifier, false, Request, Qualifier);
			bool exitLoop = false;

			try
			{
				// Unlike WaitForUserAction, this loop does not stop on EndCurrentAction; only the
				// event ends it.
				while (exitLoop == false)
				{
					exitLoop = requestPauseCompletedManualResetEvent.WaitOne(100);
					if (ControllerLoader.LoadingFirmware == false)
					{
						MonitorInstrument(false);
					}
				}

				//Unconditionally check to see where we are.
				if (ControllerLoader.LoadingFirmware == false && (ControllerMotor.XMotorPosition == MotorPosition.None))
				{
					// After the wait, an X axis with no known position is set to Load.
					ControllerMotor.XMotorPosition = MotorPosition.Load;
				}

				if (ControllerLoader.LoadingFirmware == false)
				{
					((ControllerMonitoringXFe_96Sim)ControllerMonitoring).BlueLED = true;
					((ControllerMonitoringXFe_96Sim)ControllerMonitoring).AmberLED = false;
				}
			}
			catch (Exception theException)
			{
				ControllerCommunication.PublishError("ControllerXFe_96Sim.RequestDisplayError; Exception Caught. Ending Assay  {0} {1}",
					theException.Message, theException.InnerException);

				//Publish the catch
				ExceptionHelper.HandleException(theException);
			}


		}

		/// <summary>
		/// Like RequestDisplayError, except that IgnoreError is cleared first and the loop also
		/// ends when EndCurrentAction is set. Exceptions are published and handled, not rethrown.
		/// </summary>
		public override void WaitForUserAction(string Message, bool Cancel, ClientAttentionRequest Type, string Qualifier = "", bool Wait = true)
		{

			IgnoreError = false;
			// The reset comes before the request is raised, so a reply that arrives during
			// doWaitForUserAction still ends the wait.
			requestPauseCompletedManualResetEvent.Reset();
			doWaitForUserAction(Message, Cancel, Type, Qualifier);
			bool exitLoop = false;

			if (ControllerLoader.LoadingFirmware == false)
			{
				((ControllerMonitoringXFe_96Sim)ControllerMonitoring).BlueLED = false;
				((ControllerMonitoringXFe_96Sim)ControllerMonitoring).AmberLED = true;
			}


			try
			{
				while (exitLoop == false && !EndCurrentAction)
				{
					exitLoop = requestPauseCompletedManualResetEvent.WaitOne(100);

					if (ControllerLoader.LoadingFirmware == false)
					{
						MonitorInstrument(false);
					}

				}

				//Unconditionally check to see where we are.
				if (ControllerLoader.LoadingFirmware == false && (ControllerMotor.XMotorPosition == MotorPosition.None))
				{
					ControllerMotor.XMotorPosition = MotorPosition.Load;
				}

				if (ControllerLoader.LoadingFirmware == false)
				{
					((ControllerMonitoringXFe_96Sim)ControllerMonitoring).BlueLED = true;
					((ControllerMonitoringXFe_96Sim)ControllerMonitoring).AmberLED = false;
				}
			}
			catch (Exception theException)
			{
				ControllerCommunication.PublishError("ControllerXFe_96Sim Exception Caught in WaitForUserAction. Ending Assay  {0} {1}", theException.Message, theException.InnerException);

				//Publish the catch
				ExceptionHelper.HandleException(theException);
			}

		}

		/// <summary>
		/// A non-positive stored amber power counts as unset: both powers are set to 112 and
		/// SavePowerSettingsToService is called. Otherwise the stored amber and blue powers are
		/// pushed to the monitoring controller.
		/// </summary>
		public void LoadPowerSettingsFromService()
		{
			if (InstrumentConfigurationData.PowerSettings.amberLEDPower <= 0)
			{
				InstrumentConfigurationData.PowerSettings.amberLEDPower = 112;
				InstrumentConfigurationData.PowerSettings.blueLEDPower = 112;

				SavePowerSettingsToService();
			}
			else
			{
				((ControllerMonitoringXFe_96Sim)ControllerMonitoring).AmberLEDPower = InstrumentConfigurationData.PowerSettings.amberLEDPower;
				((ControllerMonitoringXFe_96Sim)ControllerMonitoring).BlueLEDPower = InstrumentConfigurationData.PowerSettings.blueLEDPower;
			}
		}

		/// <summary>
		/// Copies the monitoring controller's LED powers into the configuration data and saves it.
		/// </summary>
		public override void SavePowerSettingsToService()
		{
			InstrumentConfigurationData.PowerSettings.amberLEDPower = ((ControllerMonitoringXFe_96Sim)ControllerMonitoring).AmberLEDPower;
			InstrumentConfigurationData.PowerSettings.blueLEDPower = ((ControllerMonitoringXFe_96Sim)ControllerMonitoring).BlueLEDPower;
			ConfigurationService.SaveInstrumentConfigurationData();
		}

		#endregion methods
		#region Properties

		public override InstrumentDescriptor Descriptor
		{
			get { return InstrumentDescriptor.xfe96; }
		}

		/// <summary>
		/// Always true for this controller.
		/// </summary>
		public override Boolean SimulationMode
		{
			get { return true; }
		}
		#endregion Properties

		#region Interfaces

		/// <summary>
		/// The explicit IInstrumentController properties below read and write the inherited members
		/// of the same name, so the interface and the base class share one state.
		/// </summary>
		IControllerCommunication IInstrumentController.ControllerCommunication
		{
			get { return ControllerCommunication; }

			set { ControllerCommunication = value; }
		}

		IControllerBarcode IInstrumentController.ControllerBarcode
		{
			get { return ControllerBarcode; }

			set { ControllerBarcode = value; }
		}

		IControllerEO IInstrumentController.ControllerEO
		{
			get { return ControllerEO; }
			set { ControllerEO = value; }
		}

		IControllerMotor IInstrumentController.ControllerMotor
		{
			get { return ControllerMotor; }

			set { ControllerMotor = value; }
		}

		IControllerMonitoring IInstrumentController.ControllerMonitoring
		{
			get { return ControllerMonitoring; }

			set { ControllerMonitoring = value; }
		}

		IControllerTemperature IInstrumentController.ControllerTemperature
		{
			get { return ControllerTemperature; }
			set { ControllerTemperature = value; }
		}

		IControllerInjection IInstrumentController.ControllerInjection
		{
			get { return ControllerInjection; }

			set { ControllerInjection = value; }
		}

		IControllerLCD IInstrumentController.ControllerLCD
		{
			get { return ControllerLCD; }

			set { ControllerLCD = value; }
		}

		IControllerLoader IInstrumentController.ControllerLoader
		{
			get { return ControllerLoader; }

			set { ControllerLoader = value; }
		}

		/// <summary>
		/// The result properties are read-only through the interface; the load and strip methods
		/// set them internally.
		/// </summary>
		XFELoadCartridgeResultType IInstrumentController.LastLoadCartridgeResult
		{
			get { return LastLoadCartridgeResult; }
		}

		XFEStripCartridgeResultType IInstrumentController.LastStripCartridgeResult
		{
			get { return LastStripCartridgeResult; }
		}

		XFELoadPlateResultType IInstrumentController.LastLoadPlateResult
		{
			get { return LastLoadPlateResult; }
		}

		XFEMoveResultType IInstrumentController.LastMoveResult
		{
			get { return LastMoveResult; }
		}

		TimeSpan IInstrumentController.AutozeroCalibrationDuration
		{
			get { return AutozeroCalibrationDuration; }
		}

		TimeSpan IInstrumentController.CoarseCalibrationDuration
		{
			get { return CoarseCalibrationDuration; }
		}

		TimeSpan IInstrumentController.FineCalibrationDuration
		{
			get { return FineCalibrationDuration; }
		}

		string IInstrumentController.Name
		{
			get { return Name; }
		}

		bool IInstrumentController.PlateLoaded
		{
			get { return PlateLoaded; }
			set { PlateLoaded = value; }
		}


		IXFECalibrationConfiguration IInstrumentController.CalibrationConfig
		{
			get { return CalibrationConfig; }
		}

		IInstrumentType IInstrumentController.InstrumentType
		{
			get { return InstrumentType; }
		}

		long IInstrumentController.CartridgeDetectionOFF
		{
			get { return CartridgeDetectionOFF; }
		}

		long IInstrumentController.CartridgeDetectionON
		{
			get { return CartridgeDetectionON; }
		}

		bool IInstrumentController.RunningProtocol
		{
			get { return RunningProtocol; }

			set { RunningProtocol = value; }
		}

		bool IInstrumentController.RunningTests
		{
			get { return RunningTests; }
		}

		bool IInstrumentController.CreateCalibrationDebugFile
		{
			get { return CreateCalibrationDebugFile; }
			set { CreateCalibrationDebugFile = value; }
		}

		object IInstrumentController.RunningInstruction
		{
			get { return RunningInstruction; }
		}

		int IInstrumentController.PreCalibrationWaitTime
		{
			get { return PreCalibrationWaitTime; }
			set { PreCalibrationWaitTime = value; }
		}

		int IInstrumentController.PreCalibrationMixTime
		{
			get { return PreCalibrationMixTime; }
			set { PreCalibrationMixTime = value; }
		}

		int IInstrumentController.PreCalibrationNumCycles
		{
			get { return PreCalibrationNumCycles; }
			set { PreCalibrationNumCycles = value; }
		}

		int IInstrumentController.PreCalibrationWaitAfterLoading
		{
			get { return PreCalibrationWaitAfterLoading; }
			set { PreCalibrationWaitAfterLoading = value; }
		}

		int IInstrumentController.PreCalibrationWaitAfterLoadingAdjustment
		{
			get { return PreCalibrationWaitAfterLoadingAdjustment; }
			set { PreCalibrationWaitAfterLoadingAdjustment = value; }
		}

		object IInstrumentController.CurrentAssay
		{
			get { return CurrentAssay; }
			set { CurrentAssay = value; }
		}

		string IInstrumentController.InstrumentSerialNumber
		{
			get { return InstrumentSerialNumber; }

			set { InstrumentSerialNumber = value; }
		}

		bool IInstrumentController.UseCartridgeDetection
		{
			get { return UseCartridgeDetection; }

			set { UseCartridgeDetection = value; }
		}

		bool IInstrumentController.CartridgeDetected
		{
			get { return CartridgeDetected; }
		}

		bool IInstrumentController.CartridgeWasLoaded
		{
			get { return CartridgeWasLoaded; }
			set { CartridgeWasLoaded = value; }
		}

		/// <summary>
		/// The interface methods from here on forward to base-class methods of the same name,
		/// passing every argument unchanged.
		/// </summary>
		void IInstrumentController.ContinueAction(bool Abort)
		{
			ContinueAction(Abort);
		}

		double IInstrumentController.CalibrationValidityPercentage
		{
			get { return CalibrationValidityPercentage; }

			set { CalibrationValidityPercentage = value; }
		}

		int IInstrumentController.CalibrationMaximumLED
		{
			get { return CalibrationMaximumLED; }

			set { CalibrationMaximumLED = value; }
		}

		double IInstrumentController.DefaultAtmPressure
		{
			get { return DefaultAtmPressure; }

			set { DefaultAtmPressure = value; }
		}

		bool IInstrumentController.DoStripCartridge(bool SeperatedThread, bool NeedUser, bool EjectPlate, string Message, ClientAttentionRequest Request, bool CloseDoorIfAbort, bool ReportErrors, bool AskForUtilityPlate)
		{
			return DoStripCartridge(SeperatedThread, NeedUser, EjectPlate, Message, Request, CloseDoorIfAbort, ReportErrors, AskForUtilityPlate);
		}

		bool IInstrumentController.DoLoadCartridge(bool ReadBarcode, bool AskCalibrant, bool SeperatedThread, bool NeedUser, bool EjectSupportPlate, string Message, ClientAttentionRequest Request, bool DoPreload, bool CloseDoorIfAbort, bool ReportErrors, string BarcodeImage, bool FailOnBarcode)
		{
			return DoLoadCartridge(ReadBarcode, AskCalibrant, SeperatedThread, NeedUser, EjectSupportPlate, Message, Request, DoPreload, CloseDoorIfAbort, ReportErrors, BarcodeImage, FailOnBarcode);
		}

		bool IInstrumentController.DoProtocol(List<object> Protocol, bool initializeDelegates, IList<string> AnalytesSet, bool SeperatedThread, bool KeepLoadedCartridge)
		{
			return DoProtocol(Protocol, initializeDelegates, AnalytesSet, SeperatedThread, KeepLoadedCartridge);
		}

		bool IInstrumentController.DoInject(List<int> PortList, bool SeperatedThread)
		{
			return DoInject(PortList, SeperatedThread);
		}

		bool IInstrumentController.DoCalibration(IList<string> AnalytesToCalibrate, bool DoOffset, bool DoLED, bool LoadCartridge, bool ReadBarcode, bool ManualAutozero, bool ManualLED, bool SeperatedThread, bool AddToCurrentAssay, bool UseNewCalibration, bool DoPreCalibration)
		{
			return DoCalibration(AnalytesToCalibrate, DoOffset, DoLED, LoadCartridge, ReadBarcode, ManualAutozero, ManualLED, SeperatedThread, AddToCurrentAssay, UseNewCalibration, DoPreCalibration);
		}

		bool IInstrumentController.DoLoadFirmwareOnBoard(BoardAddress Board, string FileName)
		{
			return DoLoadFirmwareOnBoard(Board, FileName);
		}

		bool IInstrumentController.DoMeasure(IList<string> AnalytesToMeasure, int NumPoints)
		{
			return DoMeasure(AnalytesToMeasure, NumPoints);
		}

		bool IInstrumentController.DoMoveTray(object Info, bool SeperatedThread)
		{
			return DoMoveTray(Info, SeperatedThread);
		}

		bool IInstrumentController.DoMoveProbes(object Info, bool SeperatedThread)
		{
			return DoMoveProbes(Info, SeperatedThread);
		}

		bool IInstrumentController.DoLoadPlate(bool SeperatedThread, string Message, ClientAttentionRequest Request)
		{
			return DoLoadPlate(SeperatedThread, Message, Request);
		}

		bool IInstrumentController.DoEjectPlate(bool SeperatedThread, string Message, ClientAttentionRequest Request)
		{
			return DoEjectPlate(SeperatedThread, Message, Request);

		}

		bool IInstrumentController.DoSetAgitateStatus(bool Status)
		{
			return DoSetAgitateStatus(Status);
		}

		void IInstrumentController.AbortAction()
		{
			AbortAction();
		}

		void IInstrumentController.IgnoreErrorInAction()
		{
			IgnoreErrorInAction();
		}

		void IInstrumentController.EnableManualBarcodeInput()
		{
			EnableManualBarcodeInput();
		}

		bool IInstrumentController.SetOpenTrayForBarcode(bool open)
		{
			return SetOpenTrayForBarcode(open);
		}

		bool IInstrumentController.SetBarcodeAndContinueAction(string Barcode)
		{
			return SetBarcodeAndContinueAction(Barcode);
		}

		double IInstrumentController.GetCurrentTrayTemperature()
		{
			return GetCurrentTrayTemperature();
		}

		bool IInstrumentController.GetCurrentTemperatureAlarmStatus()
		{
			return GetCurrentTemperatureAlarmStatus();
		}

		void IInstrumentController.ResetTemperatureAlarm()
		{
			ResetTemperatureAlarm();
		}

		bool IInstrumentController.IsCurrentTemperatureValid()
		{
			return IsCurrentTemperatureValid();
		}

		bool IInstrumentController.IsTrayOpen()
		{
			return IsTrayOpen();
		}

		void IInstrumentController.SetLEDTarget(string AnalyteName, long Target)
		{
			SetLEDTarget(AnalyteName, Target);
		}

		void IInstrumentController.SetDarkOffsetTarget(long Target)
		{
			SetDarkOffsetTarget(Target);
		}

		long IInstrumentController.GetDefaultOffsetTarget()
		{
			return GetDefaultOffsetTarget();
		}

		void IInstrumentController.SetDefaultOffsetTarget(int Default)
		{
			SetDefaultOffsetTarget(Default);
		}

		void IInstrumentController.SaveLEDSettingsToService()
		{
			SaveLEDSettingsToService();
		}

		long IInstrumentController.GetLEDTarget(string AnalyteName)
		{
			return GetLEDTarget(AnalyteName);
		}

		long IInstrumentController.GetDarkOffsetTarget(string AnalyteName)
		{
			return GetDarkOffsetTarget(AnalyteName);
		}

		void IInstrumentController.SetLedValueInCalibration(string AnalyteName, int Row, int Column, int LedValue)
		{
			SetLedValueInCalibration(AnalyteName, Row, Column, LedValue);
		}

		void IInstrumentController.SetOffsetInCalibration(string AnalyteName, int Channel, int Value)
		{
			SetOffsetInCalibration(AnalyteName, Channel, Value);
		}

		object IInstrumentController.GetCurrentCalibrationValue(string AnalyteName, string Name, int Index)
		{
			return GetCurrentCalibrationValue(AnalyteName, Name, Index);
		}

		void IInstrumentController.SaveCalibrationSettingsToService()
		{
			SaveCalibrationSettingsToService();
		}

		void IInstrumentController.SetTemperatureMonitoringInfo(bool HeaterStatus, bool Active, double TemperatureDrift, double TemperatureTarget)
		{
			SetTemperatureMonitoringInfo(HeaterStatus, Active, TemperatureDrift, TemperatureTarget);
		}

		bool IInstrumentController.IsAssayCompatible(IXfeAssay theAssay)
		{
			return IsAssayCompatible(theAssay);
		}

		bool IInstrumentController.MonitorInstrument(bool ReadTemperature)
		{
			return MonitorInstrument(ReadTemperature);
		}

		short IInstrumentController.AskForProtocolChange(object RequestedChange)
		{
			return AskForProtocolChange(RequestedChange);
		}

		bool IInstrumentController.CanDeleteInstruction(int InstructionPosition)
		{
			return CanDeleteInstruction(InstructionPosition);
		}

		bool IInstrumentController.CanModifyInstruction(int InstructionPosition)
		{
			return CanModifyInstruction(InstructionPosition);
		}

		bool IInstrumentController.CanInsertInstruction(int InstructionPosition)
		{
			return CanInsertInstruction(InstructionPosition);
		}

		int IInstrumentController.GetCurrentInstructionPosition()
		{
			return GetCurrentInstructionPosition();
		}

		void IInstrumentController.ResetDoorTimer()
		{
			ResetDoorTimer();
		}

		void IInstrumentController.Disconnect()
		{
			Disconnect();
		}

		double IInstrumentController.GetMinimumFirmware(BoardAddress Board)
		{
			return GetMinimumFirmware(Board);
		}

		double IInstrumentController.GetRevisionFromS19FileName(string FileName)
		{
			return GetRevisionFromS19FileName(FileName);
		}

		string IInstrumentController.GetPartNumberFromS19FileName(string FileName)
		{
			return GetPartNumberFromS19FileName(FileName);
		}

		void IInstrumentController.ReloadEEPROMDefaults()
		{
			ReloadEEPROMDefaults();
		}

		void IInstrumentController.ReloadConfigurationSettings()
		{
			ReloadConfigurationSettings();
		}

		void IInstrumentController.SetAutozeroParameters(int DefaultOffset, int TargetEmission)
		{
			SetAutozeroParameters(DefaultOffset, TargetEmission);
		}

		void IInstrumentController.ClearCalibration()
		{
			ClearCalibration();
		}


		#endregion Interfaces

		/// <summary>
		/// Carries out a temperature protocol step: it reports the step as started, applies the
		/// target and heater state, and reports it completed right away without waiting for the
		/// tray to reach the target.
		/// </summary>
		public override void RunTemperature(int CommandIndex, bool HeaterStatus, double Target)
		{
			TraceHelper.WriteInfo("ControllerXFe_96Sim.RunTemperature; RunTemperature was called");
			var theActionEngine = new ActionEngine("Temperature", ControllerMonitoring, ControllerLCD);
			theActionEngine.StartActionProgressMode("Temperature",-1);

			DateTime theTime = DateTime.Now;
			TimeSpan ts = theTime - ProtocolStartTime;
			// The item status records the time since ProtocolStartTime and the current time; the
			// final 0 is passed as the retry count.
			var thisProtocolStatus = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.Temperature,
										ts, theTime, CommandIndex, "Temperature", 0);//TotalRetries is  not used...
			doControllerNextProtocolItem(thisProtocolStatus, true);
			// First thing is to enable the heater that will take time to heat up
			if (ControllerTemperature.CurrentTrayTargetTemperature != Target)
			{
				ControllerTemperature.TrayHeaterSetTemperature = Target;
			}
		

			// Storing target and heater state in the monitoring info lets MonitorTemperatureRange
			// re-apply them if the sub-controller drifts from them later.
			_TemperatureMonitoringInfo.TemperatureTarget = Target;
			_TemperatureMonitoringInfo.HeaterStatus = HeaterStatus;

			// Tray and env heaters are switched together, and only when the tray heater's state
			// differs.
			if (ControllerTemperature.TrayHeaterStatus != HeaterStatus)
			{
				ControllerTemperature.TrayHeaterStatus = HeaterStatus;
				((ControllerTemperatureXFe_96Sim)ControllerTemperature).EnvHeaterStatus = HeaterStatus;
			}

			doControllerProtocolItemCompleted(ProtocolSubInstruction.Temperature, "", -1);
		}

		/// <summary>
		/// Adds a temperature correction to the O2 Ksv when the heater setpoint is not 37. For
		/// example, 30 gives Ksv x (61.491 + 33.18) / 100 = Ksv x 0.94671.
		/// </summary>
		public override void FillO2DataModifier(ref O2DataModifiers o2DataModifiers)
		{
			base.FillO2DataModifier(ref o2DataModifiers);

			double currentTargetTemperature = ControllerTemperature.TrayHeaterSetTemperature;
			if (currentTargetTemperature != 37)
			{
				o2DataModifiers.CorrectedKsv = o2DataModifiers.Ksv * (61.491 + (1.106 * currentTargetTemperature)) / 100;
				o2DataModifiers.DoKsvTempCorrection = true;
			}
		}

		/// <summary>
		/// Adds a pH gain correction when the setpoint is not 37. For example, 30 gives (21.645 +
		/// 73.6081) / 100 = 0.952531. Each well's resulting gain is then logged.
		/// </summary>
		public override void FillpHDataModifier(ref pHDataModifiers phDataModifiers)
		{
			base.FillpHDataModifier(ref phDataModifiers);
			double currentTargetTemperature = ControllerTemperature.TrayHeaterSetTemperature;
			if (currentTargetTemperature != 37)
			{
				phDataModifiers.TemperatureGainCorrection = ((0.7215 * currentTargetTemperature) + 73.6081) / 100;
				phDataModifiers.DoTemperatureGainCorrection = true;

				// CalculatepHWellGain is called only to log its value; the result is not stored
				// here.
				for (int indexWell = 0; indexWell < (ControllerEO.NumWellsPerAnalyte); indexWell++)
				{
					double pHGain = CalculatepHWellGain(indexWell);
					TraceHelper.WriteInfo("pH Gain with temperature correction: Well = {0} Gain = {1}", indexWell, pHGain);
				}
			}
		}

		/// <summary>
		/// Enables every LED position (8 rows x 12 channels) on each available analyte board. It
		/// needs ControllerEO, so InitInterfaces must run first, as it does in Connect.
		/// </summary>
		public void PrepareAcqArrays()
		{
			// Hardcoded for the 96 well layout
			int rows = 8;
			int channelsPerAcq = 12;

			TraceHelper.WriteInfo("ControllerXFe_96Sim.PrepareAcqArrays; xfe 96)");
			foreach (string anAnalyte in ControllerEO.GetAvailableAnalytes())
			{
				BoardAddress aBoard = ControllerEO.MapBoard(anAnalyte);
				for (int anAcq = 0; anAcq < rows; anAcq++)
				{
					for (int aChannel = 0; aChannel < channelsPerAcq; aChannel++)
					{
						// The fourth argument is passed as a literal 1; its meaning is defined by
						// ControllerEO.
						ControllerEO.EnableLEDForAcquisition(aBoard, anAcq, aChannel, 1, true);
					}
				}

			}
		}


	}
}
