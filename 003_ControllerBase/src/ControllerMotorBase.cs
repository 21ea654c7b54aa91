using System;
using System.Collections.Generic;
using System.Threading;
using ElvaVio.Util;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;

namespace ControllerBase
{
    /// <summary>
    /// Base of the motor sub-controllers on the instrument's motor board. It keeps the tray (X) and probe (Z)
    /// positions (the instrument type's values plus offsets, Z shifted by the cartridge and plate heights), reads
    /// each axis' status byte, waits for moves, stops the motors, agitates the probes, runs the open-door countdown
    /// and raises the motor state and door-close events XFeControllerBase listens to. The subclass moves and homes
    /// the axes.
    /// </summary>
    public abstract class ControllerMotorBase : IControllerMotor
    {
        public delegate void AutomaticDoorCloseEventHandler(object sender, AutomaticDoorCloseEventArgs args);
        public event AutomaticDoorCloseEventHandler AutomaticDoorCloseEvent;

        public delegate void MotorStateChangeEventHandler(object sender, MotorStateChangeEventArgs args);
        public event MotorStateChangeEventHandler MotorStateEvent;

        // A move that has not ended after this long is a motion error.
        const int MoveTimeoutSeconds = 60;
        // The door may stay open this long after a tray move before the countdown to closing it starts.
        static readonly TimeSpan OpenDoorTime = TimeSpan.FromMinutes(5);
        const int CloseCountdownSeconds = 30;

        readonly Dictionary<MotorPosition, long>[] _positions = { new Dictionary<MotorPosition, long>(), new Dictionary<MotorPosition, long>() };
        // The named position each axis was last sent to (Home by a home), until it moves again.
        readonly MotorPosition?[] _sentTo = new MotorPosition?[2];
        readonly Dictionary<MotorPosition, long>[] _offsets = { new Dictionary<MotorPosition, long>(), new Dictionary<MotorPosition, long>() };
        readonly object _doorLock = new object();
        Timer _doorTimer;
        int _timeLeft;
        bool _agitating;
        Thread _agitator;
        int _agitationDwell;

        protected ControllerMotorBase(IControllerMonitoring InstrMon, IConfigurationService configurationService)
        {
            ControllerMonitoring = InstrMon;
            ConfigurationService = configurationService;
            DoWaitWhileMoving = true;
            HomZBeforeMovingX = true;
            FirstXHome = true;
            FirstZHome = true;
            foreach (MotorAxis axis in new[] { MotorAxis.X, MotorAxis.Z })
            {
                // Position 0 is where homing leaves an axis. Moving "closer" before a home goes to 1000 steps,
                // where HomeAxis no longer asks for it.
                SetMotorPositionValue(axis, MotorPosition.Home, 0);
                SetMotorPositionValue(axis, MotorPosition.StallTest, 1000);
            }
        }

        public IControllerMonitoring ControllerMonitoring { get; private set; }

        public IConfigurationService ConfigurationService { get; private set; }

        public XfeConfigurationData InstrumentConfigurationData
        {
            get { return ConfigurationService.InstrumentConfigurationData as XfeConfigurationData; }
        }

        public void SaveInstrumentConfigurationData()
        {
            ConfigurationService.SaveInstrumentConfigurationData();
        }

        public double MinimumFirmware { get; set; }

        public abstract MotorType MotorType { get; set; }

        public bool AutoSave { get; set; }

        public bool ForceStop { get; set; }

        public bool MotionError { get; protected set; }

        public bool DoWaitWhileMoving { get; set; }

        public bool AutomaticClosing { get; set; }

        public bool HomZBeforeMovingX { get; set; }

        public bool FirstXHome { get; set; }

        public bool FirstZHome { get; set; }

        public bool CartridgeLoaded { get; set; }

        public bool ForceStallCurrentReduction { get; set; }

        /// <summary>Whether a stall stops the axis; the motor board takes no command for it in this code, so it is only held.</summary>
        public bool XStallSensing { get; set; }

        public bool ZStallSensing { get; set; }

        public long CurrentCartridgeOffset { get; set; }

        public int CurrentPlateHeightOffset { get; set; }

        public int XStallDACCount { get; set; }

        public int XOperationDACCount { get; set; }

        public virtual int ZStallDACCount { get; set; }

        public virtual int ZOperationDACCount { get; set; }

        /// <summary>The Z current in use; the subclass lowers it to the stall current for a move and restores it.</summary>
        public int ZCurrentDACCount { get; set; }

        public int AgitationSpeed { get; set; }

        public int AgitationStrokeLength { get; set; }

        #region Positions

        public void InitDefaultsForInstrument(int XStallCurrent, int ZStallCurrent, int XOperationCurrent, int ZOperationCurrent)
        {
            XStallDACCount = XStallCurrent;
            ZStallDACCount = ZStallCurrent;
            XOperationDACCount = XOperationCurrent;
            ZOperationDACCount = ZOperationCurrent;
            ZCurrentDACCount = ZOperationCurrent;
        }

        public void InitXDefaultPositions(int Home, int Load, int Measure, int Calibrate, int Barcode)
        {
            SetPositions(MotorAxis.X, false, new[] { MotorPosition.Home, MotorPosition.Load, MotorPosition.Measure, MotorPosition.Calibrate, MotorPosition.Barcode },
                Home, Load, Measure, Calibrate, Barcode);
        }

        public void InitZDefaultPositions(int Home, int Load, int Measure, int Calibrate, int Barcode, int Strip, int Inject, int Wait, int TopMix, int BottomMix, int Calibrate2)
        {
            SetPositions(MotorAxis.Z, false, ZPositions, Home, Load, Measure, Calibrate, Barcode, Strip, Inject, Wait, TopMix, BottomMix, Calibrate2);
        }

        public void InitXDefaultPositionsOffsets(int Home, int Load, int Calibrate, int Measure, int Barcode)
        {
            SetPositions(MotorAxis.X, true, new[] { MotorPosition.Home, MotorPosition.Load, MotorPosition.Calibrate, MotorPosition.Measure, MotorPosition.Barcode },
                Home, Load, Calibrate, Measure, Barcode);
        }

        public void InitZDefaultPositionsOffsets(int Home, int Load, int Measure, int Calibrate, int Barcode, int Strip, int Inject, int Wait, int TopMix, int BottomMix, int Calibrate2)
        {
            SetPositions(MotorAxis.Z, true, ZPositions, Home, Load, Measure, Calibrate, Barcode, Strip, Inject, Wait, TopMix, BottomMix, Calibrate2);
        }

        static readonly MotorPosition[] ZPositions = { MotorPosition.Home, MotorPosition.Load, MotorPosition.Measure, MotorPosition.Calibrate, MotorPosition.Barcode,
            MotorPosition.Strip, MotorPosition.Inject, MotorPosition.Wait, MotorPosition.TopMix, MotorPosition.BottomMix, MotorPosition.Calibrate2 };

        void SetPositions(MotorAxis Axis, bool Offset, MotorPosition[] Positions, params int[] Values)
        {
            for (int i = 0; i < Positions.Length; i++)
                SetMotorPositionValue(Axis, Positions[i], Values[i], Offset);
        }

        public void InitAgitatorDefaultsForInstrument(int DWell, int Speed, int StrokeLength)
        {
            _agitationDwell = DWell;
            AgitationSpeed = Speed;
            AgitationStrokeLength = StrokeLength;
        }

        /// <summary>Sets the step count of a position, or its offset from that count.</summary>
        public void SetMotorPositionValue(MotorAxis Axis, MotorPosition Position, long Value, bool Offset = false)
        {
            (Offset ? _offsets : _positions)[(int)Axis][Position] = Value;
        }

        /// <summary>Writes the axis' offsets to the configuration settings named after them (XBarcodeOffset, ...).</summary>
        public void SaveMotorPositionsToService(MotorAxis Axis)
        {
            foreach (KeyValuePair<MotorPosition, long> offset in _offsets[(int)Axis])
            {
                ConfigurationSetting setting;
                if (Enum.TryParse(Axis.ToString() + offset.Key + "Offset", out setting))
                    ConfigurationService.Set(setting, offset.Value.ToString(), "");
            }
        }

        public long GetMotorPositionValue(MotorAxis Axis, MotorPosition Position)
        {
            return MotorPositionToValue(Axis, Position);
        }

        /// <summary>
        /// The step count of a position: its value plus its offset; a Z position away from home also takes the
        /// height offsets of the loaded cartridge and plate. A position never set is 0, where homing leaves the axis.
        /// </summary>
        public long MotorPositionToValue(MotorAxis Axis, MotorPosition Position)
        {
            long value, offset;
            _positions[(int)Axis].TryGetValue(Position, out value);
            _offsets[(int)Axis].TryGetValue(Position, out offset);
            value += offset;
            if (Axis == MotorAxis.Z && value != 0)
                value += CurrentCartridgeOffset + CurrentPlateHeightOffset;
            return value;
        }

        /// <summary>The first position (in the order they were set, home first) at this step count, else Unknown.</summary>
        public MotorPosition ValueToMotorPosition(MotorAxis Axis, long Value)
        {
            foreach (MotorPosition position in _positions[(int)Axis].Keys)
                if (MotorPositionToValue(Axis, position) == Value)
                    return position;
            return MotorPosition.Unknown;
        }

        /// <summary>The position the axis was last sent to while it stays at its count (positions may share one:
        /// those never set sit at home), else the first at its count.</summary>
        public MotorPosition GetCurrentPosition(MotorAxis Axis)
        {
            long value = GetPositionValue(Axis);
            MotorPosition? sent = _sentTo[(int)Axis];
            if (sent.HasValue && MotorPositionToValue(Axis, sent.Value) == value)
                return sent.Value;
            return ValueToMotorPosition(Axis, value);
        }

        public MotorPosition XMotorPosition
        {
            get { return GetCurrentPosition(MotorAxis.X); }
            set { GoTo(MotorAxis.X, value); }
        }

        public MotorPosition ZMotorPosition
        {
            get { return GetCurrentPosition(MotorAxis.Z); }
            set { GoTo(MotorAxis.Z, value); }
        }

        /// <summary>A move that was stopped or failed leaves MotionError set, so the next move homes first
        /// (but for the home's own move closer, to StallTest).</summary>
        void GoTo(MotorAxis Axis, MotorPosition Position)
        {
            try
            {
                // StallTest is HomeAxis' move closer: the home that MotionError asks for is running, so
                // its move must not ask for another one.
                if (Position == MotorPosition.StallTest)
                    MotionError = false;
                MotionError = MoveToPosition(Axis, MotorPositionToValue(Axis, Position));
                _sentTo[(int)Axis] = Position;
            }
            catch
            {
                MotionError = true;
                throw;
            }
        }

        public int XMotorPositionValue
        {
            get { return (int)GetPositionValue(MotorAxis.X); }
        }

        public int ZMotorPositionValue
        {
            get { return (int)GetPositionValue(MotorAxis.Z); }
        }

        #endregion

        #region Status and moves

        /// <summary>
        /// An axis' status byte, from the motor board's second status (0x8B: X in reply byte 2, Z in byte 3). Bits:
        /// 0 stopped, 2 home, 3 busy, 4 valid position, 5 error, 6 stalled, 7 interlock.
        /// </summary>
        public byte GetMotorStatusByte(MotorAxis Axis)
        {
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetMotorStatusByte)", XFEInstrumentControllerExceptionType.LostCommunication);
            byte[] response = new byte[4];
            try
            {
                ControllerMonitoring.XFECommunication.SendAndGet(BoardAddress.MotorBoard, new byte[] { 0x8b, 0, 0, 0 }, response, true);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetMotorStatusByte)", XFEApplicationExceptionType.CommunicationError);
            }
            return Axis == MotorAxis.Z ? response[3] : response[2];
        }

        /// <summary>
        /// The axis' state under the names the motor board's controller tests: IDLE while it moves, BLOCKED when it
        /// stalled or reports an error, DOOR_OPEN when it stopped at home, STALLED when it stopped elsewhere.
        /// </summary>
        public virtual MotorStatus GetMotorStatus(MotorAxis Axis)
        {
            byte status = GetMotorStatusByte(Axis);
            if (ControllerMonitoring.BitStatus(3, status))
                return MotorStatus.IDLE;
            if (ControllerMonitoring.BitStatus(6, status) || ControllerMonitoring.BitStatus(5, status))
                return MotorStatus.BLOCKED;
            if (ControllerMonitoring.BitStatus(2, status))
                return MotorStatus.DOOR_OPEN;
            return MotorStatus.STALLED;
        }

        public bool IsMotorMoving(MotorAxis Axis)
        {
            return ControllerMonitoring.BitStatus(3, GetMotorStatusByte(Axis));
        }

        /// <summary>Waits for the axis to stop when moves are waited for; a stop request stops the motors.</summary>
        public void WaitForMotorToStop(MotorAxis Axis)
        {
            if (DoWaitWhileMoving)
                WaitWhileMoving(Axis);
        }

        public void WaitWhileMoving(MotorAxis Axis)
        {
            DateTime end = DateTime.Now.AddSeconds(MoveTimeoutSeconds);
            while (IsMotorMoving(Axis))
            {
                if (ForceStop)
                {
                    StopMotors();
                    return;
                }
                if (DateTime.Now > end)
                    throw new XFEApplicationException("Motion Error (WaitWhileMoving)", XFEApplicationExceptionType.MotionError);
                Thread.Sleep(50);
            }
        }

        /// <summary>Stops each moving axis by sending it to the position it has reached (absolute move, 157).</summary>
        public void StopMotors()
        {
            foreach (MotorAxis axis in new[] { MotorAxis.X, MotorAxis.Z })
            {
                if (!IsMotorMoving(axis))
                    continue;
                short position = (short)GetPositionValue(axis);
                byte[] message = { 157, (byte)(axis == MotorAxis.Z ? 0x80 : 0x00), BitHelper.HiByte(position), BitHelper.LoByte(position) };
                ControllerMonitoring.XFECommunication.SendAndGet(BoardAddress.MotorBoard, message, new byte[4], true);
            }
        }

        /// <summary>True refuses the move: a stop was asked, or the probes must be homed before the tray moves and could not be.</summary>
        public virtual bool PreMoveAction(MotorAxis Axis, MotorPosition Position, long PositionToGo)
        {
            _sentTo[(int)Axis] = Position == MotorPosition.Invalid ? (MotorPosition?)null : Position;
            if (ForceStop)
                return true;
            if (Axis == MotorAxis.X && HomZBeforeMovingX && GetCurrentPosition(MotorAxis.Z) != MotorPosition.Home)
                return HomeAxis(MotorAxis.Z);
            return false;
        }

        /// <summary>True when a stop was asked during the move.</summary>
        public virtual bool PostMoveAction(MotorAxis Axis, MotorPosition Position)
        {
            return ForceStop;
        }

        /// <summary>Moves the axis to a step count (0 homes it); true when the move was refused or stopped.</summary>
        public abstract bool MoveToPosition(MotorAxis Axis, long Position);

        public abstract long GetPositionValue(MotorAxis Axis);

        /// <summary>Homes the axis; true on failure.</summary>
        public abstract bool HomeAxis(MotorAxis Axis);

        public abstract object GetSpecialProperty(string PropertyName, MotorAxis Axis = default(MotorAxis));

        public abstract void SetSpecialProperty(string PropertyName, object Value, MotorAxis Axis = default(MotorAxis));

        public void doMotorStateChange(MotorAxis Axis, bool Moving, MotorStatus Status, bool Agitating)
        {
            if (MotorStateEvent == null)
                return;
            MotorPosition position = MotorPosition.Unknown;
            if (!Moving)
            {
                try { position = GetCurrentPosition(Axis); }
                catch { }
            }
            MotorStateEvent(this, new MotorStateChangeEventArgs { Axis = Axis, Moving = Moving, Status = Status, Position = position, Agitating = Agitating });
        }

        #endregion

        #region Agitation

        /// <summary>Agitation strokes the probes between BottomMix and the stroke length above it until it is turned off.</summary>
        public bool AgitateStatus
        {
            get { return _agitating; }
            set
            {
                if (value == _agitating)
                    return;
                _agitating = value;
                if (value)
                {
                    _agitator = new Thread(Agitate) { IsBackground = true, Name = "AgitateThread" };
                    _agitator.Start();
                }
                else if (_agitator != null && _agitator != Thread.CurrentThread)
                {
                    _agitator.Join();
                }
            }
        }

        void Agitate()
        {
            long bottom = MotorPositionToValue(MotorAxis.Z, MotorPosition.BottomMix);
            try
            {
                doMotorStateChange(MotorAxis.Z, true, MotorStatus.IDLE, true);
                while (_agitating && !ForceStop)
                {
                    if (MoveToPosition(MotorAxis.Z, bottom - AgitationStrokeLength) || MoveToPosition(MotorAxis.Z, bottom))
                        break;
                    // Strokes run at the agitator's speed (per second); each ends with its dwell at the bottom.
                    Thread.Sleep(_agitationDwell * 1000 + (AgitationSpeed > 0 ? 1000 / AgitationSpeed : 0));
                }
            }
            catch (Exception ex)
            {
                ControllerMonitoring.XFECommunication.PublishError("ControllerMotorBase.Agitate; {0}", ex.Message);
            }
            _agitating = false;
            doMotorStateChange(MotorAxis.Z, false, MotorStatus.Unknown, false);
        }

        #endregion

        #region Door

        /// <summary>Counts down to closing the door once it has stayed open OpenDoorTime after a tray move.</summary>
        public void StartOpenDoorTimer()
        {
            lock (_doorLock)
            {
                if (_doorTimer != null)
                    return;
                _timeLeft = CloseCountdownSeconds;
                _doorTimer = new Timer(DoorTick, null, OpenDoorTime, TimeSpan.FromSeconds(1));
            }
        }

        void DoorTick(object state)
        {
            lock (_doorLock)
            {
                if (_doorTimer == null)
                    return;
                AutomaticClosing = true;
                doAutomaticDoorClose(_timeLeft);
                if (_timeLeft-- == 0)
                {
                    _doorTimer.Dispose();
                    _doorTimer = null;
                }
            }
        }

        public void EndOpenDoorTimer()
        {
            lock (_doorLock)
            {
                if (_doorTimer != null)
                    _doorTimer.Dispose();
                _doorTimer = null;
            }
        }

        /// <summary>Starts the countdown again: the user keeps the door open.</summary>
        public void ResetDoorTimer()
        {
            EndOpenDoorTimer();
            if (AutomaticClosing)
            {
                AutomaticClosing = false;
                doAutomaticDoorClose(-2);
            }
            StartOpenDoorTimer();
        }

        /// <summary>Closes the door once the countdown has run out.</summary>
        public void AutomaticCloseDoor()
        {
            if (AutomaticClosing && _doorTimer == null)
                CloseDoorNow();
        }

        /// <summary>Brings the tray home, which closes the door; the home move reports the door closed.</summary>
        public void CloseDoorNow()
        {
            EndOpenDoorTimer();
            AutomaticClosing = true;
            doAutomaticDoorClose(0);
            MoveToPosition(MotorAxis.X, 0);
        }

        public void doAutomaticDoorClose(int TimeLeft)
        {
            if (AutomaticDoorCloseEvent != null)
                AutomaticDoorCloseEvent(this, new AutomaticDoorCloseEventArgs { TimeLeft = TimeLeft });
        }

        #endregion
    }
}
