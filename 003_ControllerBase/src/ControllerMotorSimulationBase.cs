using System.Collections.Generic;
using System.Threading;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

namespace ControllerBase
{
    /// <summary>
    /// Simulated tray (X) and probe (Z) motors: a move takes the step count of the named position (default position
    /// plus its offset, 0 for a position with no default), runs for a short travel time and arrives, unless
    /// PreMoveAction refuses it or a stop is forced, which leaves a motion error. The agitator and the automatic door
    /// close countdown are held in memory; no board traffic.
    /// </summary>
    public abstract class ControllerMotorSimulationBase : IControllerMotor
    {
        public delegate void AutomaticDoorCloseEventHandler(object sender, AutomaticDoorCloseEventArgs args);
        public event AutomaticDoorCloseEventHandler AutomaticDoorCloseEvent;

        public delegate void MotorStateChangeEventHandler(object sender, MotorStateChangeEventArgs args);
        public event MotorStateChangeEventHandler MotorStateEvent;

        /// <summary>Travel time of a simulated move, in milliseconds.</summary>
        protected const int MoveTime = 20;

        /// <summary>Seconds the door may stay open before it is closed automatically.</summary>
        protected const int OpenDoorTime = 60;

        private readonly IControllerMonitoring _controllerMonitoring;
        private readonly IConfigurationService _configurationService;
        private readonly Dictionary<MotorPosition, int>[] _positions = { new Dictionary<MotorPosition, int>(), new Dictionary<MotorPosition, int>() };
        private readonly Dictionary<MotorPosition, int>[] _offsets = { new Dictionary<MotorPosition, int>(), new Dictionary<MotorPosition, int>() };
        private readonly MotorPosition[] _position = { MotorPosition.None, MotorPosition.None };
        private readonly int[] _positionValue = new int[2];
        private readonly MotorStatus[] _status = { MotorStatus.BoardNotInitialized, MotorStatus.BoardNotInitialized };
        private readonly bool[] _moving = new bool[2];
        private readonly object _doorLock = new object();
        private Timer _doorTimer;
        private int _doorTimeLeft;

        protected ControllerMotorSimulationBase(IControllerMonitoring InstrMon, IConfigurationService configurationService)
        {
            _controllerMonitoring = InstrMon;
            _configurationService = configurationService;
            DoWaitWhileMoving = true;
            HomZBeforeMovingX = true;
            AutoSave = true;
        }

        public IControllerMonitoring ControllerMonitoring => _controllerMonitoring;

        protected XfeConfigurationData InstrumentConfigurationData => _configurationService.InstrumentConfigurationData as XfeConfigurationData;

        public void SaveInstrumentConfigurationData()
        {
            _configurationService.SaveInstrumentConfigurationData();
        }

        public virtual MotorType MotorType { get; set; }

        public int XStallDACCount { get; set; }

        public int XOperationDACCount { get; set; }

        public virtual int ZStallDACCount { get; set; }

        public virtual int ZOperationDACCount { get; set; }

        public bool AgitateStatus
        {
            get => _agitating;
            set
            {
                _agitating = value;
                doMotorStateChange(MotorAxis.Z, value, _status[(int)MotorAxis.Z], value);
            }
        }
        private bool _agitating;

        public int AgitationDWell { get; set; }

        public int AgitationSpeed { get; set; }

        public int AgitationStrokeLength { get; set; }

        public bool AutoSave { get; set; }

        public bool ForceStop { get; set; }

        public bool MotionError { get; private set; }

        /// <summary>While set, a move returns when the motor has arrived; otherwise it returns at once.</summary>
        public bool DoWaitWhileMoving { get; set; }

        /// <summary>While set, the probes are homed before the tray moves.</summary>
        public bool HomZBeforeMovingX { get; set; }

        public bool AutomaticClosing { get; private set; }

        public long CurrentCartridgeOffset { get; set; }

        public double MinimumFirmware { get; set; }

        public int CurrentPlateHeightOffset { get; set; }

        public MotorPosition XMotorPosition
        {
            get => _position[(int)MotorAxis.X];
            set => Move(MotorAxis.X, value);
        }

        public MotorPosition ZMotorPosition
        {
            get => _position[(int)MotorAxis.Z];
            set => Move(MotorAxis.Z, value);
        }

        public int XMotorPositionValue => _positionValue[(int)MotorAxis.X];

        public int ZMotorPositionValue => _positionValue[(int)MotorAxis.Z];

        /// <summary>The step count of a named position: its default plus its offset, plus the cartridge offset for Z.</summary>
        public long GetMotorPositionValue(MotorAxis Axis, MotorPosition Position)
        {
            _positions[(int)Axis].TryGetValue(Position, out int value);
            _offsets[(int)Axis].TryGetValue(Position, out int offset);
            if (Axis == MotorAxis.Z && Position != MotorPosition.Home)
                value += (int)CurrentCartridgeOffset;
            return value + offset;
        }

        /// <summary>Makes a named position lie at the step count Value (the simulation keeps it in memory only).</summary>
        public void SetMotorPositionValue(MotorAxis Axis, MotorPosition Position, long Value, bool Permanent = false)
        {
            _positions[(int)Axis].TryGetValue(Position, out int value);
            _positions[(int)Axis][Position] = value + (int)(Value - GetMotorPositionValue(Axis, Position));
        }

        /// <summary>Moves an axis to the named position at that step count; true when there is none or the move failed.</summary>
        public bool MoveToPosition(MotorAxis Axis, long Position)
        {
            foreach (MotorPosition named in _positions[(int)Axis].Keys)
            {
                if (GetMotorPositionValue(Axis, named) == Position)
                    return !Move(Axis, named);
            }
            return true;
        }

        public bool XStallSensing { get; set; }

        public bool ZStallSensing { get; set; }

        /// <summary>Returns true to refuse the move; a derived class adds its interlocks.</summary>
        public virtual bool PreMoveAction(MotorAxis Axis, MotorPosition Position, long PositionToGo)
        {
            return ForceStop;
        }

        /// <summary>Returns true when the move must be reported as failed.</summary>
        public virtual bool PostMoveAction(MotorAxis Axis, MotorPosition Position)
        {
            return false;
        }

        /// <summary>Moves an axis to a named position; false when the move was refused or failed.</summary>
        protected virtual bool Move(MotorAxis Axis, MotorPosition Position)
        {
            int a = (int)Axis;
            if (Axis == MotorAxis.X && HomZBeforeMovingX && _position[(int)MotorAxis.Z] != MotorPosition.Home
                && _status[(int)MotorAxis.Z] != MotorStatus.BoardNotInitialized && HomeAxis(MotorAxis.Z))
                return false;

            int target = (int)GetMotorPositionValue(Axis, Position);
            if (PreMoveAction(Axis, Position, target))
            {
                TraceHelper.WriteInfo("ControllerMotorSimulationBase.Move; {0} move to {1} refused", Axis, Position);
                MotionError = true;
                _status[a] = MotorStatus.WillNotRun;
                doMotorStateChange(Axis, false, MotorStatus.Aborted, false);
                return false;
            }

            MotionError = false;
            _moving[a] = true;
            doMotorStateChange(Axis, true, _status[a], false);
            Thread.Sleep(MoveTime);
            _moving[a] = false;
            _position[a] = Position;
            _positionValue[a] = target;
            _status[a] = MotorStatus.Stopped;
            doMotorStateChange(Axis, false, MotorStatus.Arrived, false);

            if (PostMoveAction(Axis, Position))
            {
                MotionError = true;
                return false;
            }
            return true;
        }

        public MotorStatus GetMotorStatus(MotorAxis Axis)
        {
            return _status[(int)Axis];
        }

        /// <summary>
        /// The axis' state as the motor board's status byte gives it: bit 0 stopped, 2 at home, 3 busy (moving),
        /// 4 in a valid position, 5 error.
        /// </summary>
        public byte GetMotorStatusByte(MotorAxis Axis)
        {
            int a = (int)Axis;
            int status = _moving[a] ? 1 << 3 : 1;
            if (!_moving[a] && _position[a] == MotorPosition.Home)
                status |= 1 << 2;
            if (_status[a] == MotorStatus.Stopped)
                status |= 1 << 4;
            if (MotionError)
                status |= 1 << 5;
            return (byte)status;
        }

        /// <summary>The simulated motors have no encoder and never lose their position, so they report no encoder or
        /// repositioning error; other names are unknown (null).</summary>
        public virtual object GetSpecialProperty(string PropertyName, MotorAxis Axis = default(MotorAxis))
        {
            if (PropertyName == "EncoderError" || PropertyName == "RepositionError")
                return false;
            return null;
        }

        public bool IsMotorMoving(MotorAxis Axis)
        {
            return _moving[(int)Axis];
        }

        /// <summary>Homes an axis; returns true when homing failed.</summary>
        public bool HomeAxis(MotorAxis Axis)
        {
            return !Move(Axis, MotorPosition.Home);
        }

        public void WaitWhileMoving(MotorAxis Axis)
        {
            while (_moving[(int)Axis])
                Thread.Sleep(5);
        }

        public void StopMotors()
        {
            ForceStop = true;
            _agitating = false;
        }

        public void InitDefaultsForInstrument(int XStallCurrent, int ZStallCurrent, int XOperationCurrent, int ZOperationCurrent)
        {
            XStallDACCount = XStallCurrent;
            ZStallDACCount = ZStallCurrent;
            XOperationDACCount = XOperationCurrent;
            ZOperationDACCount = ZOperationCurrent;
        }

        public void InitXDefaultPositions(int Home, int Load, int Calibrate, int Measure, int Barcode)
        {
            SetPositions(_positions[(int)MotorAxis.X], Home, Load, Calibrate, Measure, Barcode);
        }

        public void InitXDefaultPositionsOffsets(int Home, int Load, int Calibrate, int Measure, int Barcode)
        {
            SetPositions(_offsets[(int)MotorAxis.X], Home, Load, Calibrate, Measure, Barcode);
        }

        public void InitZDefaultPositions(int Home, int Load, int Measure, int Calibrate, int Barcode, int Strip, int Inject, int Wait, int TopMix, int BottomMix, int Calibrate2)
        {
            SetPositions(_positions[(int)MotorAxis.Z], Home, Load, Calibrate, Measure, Barcode, Strip, Inject, Wait, TopMix, BottomMix, Calibrate2);
        }

        public void InitZDefaultPositionsOffsets(int Home, int Load, int Measure, int Calibrate, int Barcode, int Strip, int Inject, int Wait, int TopMix, int BottomMix, int Calibrate2)
        {
            SetPositions(_offsets[(int)MotorAxis.Z], Home, Load, Calibrate, Measure, Barcode, Strip, Inject, Wait, TopMix, BottomMix, Calibrate2);
        }

        private static void SetPositions(Dictionary<MotorPosition, int> table, params int[] values)
        {
            MotorPosition[] names = { MotorPosition.Home, MotorPosition.Load, MotorPosition.Calibrate, MotorPosition.Measure, MotorPosition.Barcode,
                MotorPosition.Strip, MotorPosition.Inject, MotorPosition.Wait, MotorPosition.TopMix, MotorPosition.BottomMix, MotorPosition.Calibrate2 };
            for (int i = 0; i < values.Length; i++)
                table[names[i]] = values[i];
        }

        public void InitAgitatorDefaultsForInstrument(int DWell, int Speed, int StrokeLength)
        {
            AgitationDWell = DWell;
            AgitationSpeed = Speed;
            AgitationStrokeLength = StrokeLength;
        }

        /// <summary>Starts the countdown after which an open door is closed; each second is published.</summary>
        public void StartOpenDoorTimer()
        {
            lock (_doorLock)
            {
                _doorTimeLeft = OpenDoorTime;
                AutomaticClosing = false;
                if (_doorTimer == null)
                    _doorTimer = new Timer(DoorTimerTick, null, 1000, 1000);
            }
        }

        public void EndOpenDoorTimer()
        {
            lock (_doorLock)
            {
                _doorTimer?.Dispose();
                _doorTimer = null;
            }
        }

        public void ResetDoorTimer()
        {
            EndOpenDoorTimer();
            doAutomaticDoorClose(-2);
            StartOpenDoorTimer();
        }

        private void DoorTimerTick(object state)
        {
            lock (_doorLock)
            {
                if (_doorTimer == null)
                    return;
                _doorTimeLeft--;
                if (_doorTimeLeft <= 0)
                {
                    _doorTimer.Dispose();
                    _doorTimer = null;
                    AutomaticClosing = true;
                }
            }
            doAutomaticDoorClose(_doorTimeLeft > 0 ? _doorTimeLeft : 0);
        }

        /// <summary>Closes the door when the countdown has run out.</summary>
        public void AutomaticCloseDoor()
        {
            if (!AutomaticClosing)
                return;
            CloseDoorNow();
        }

        public void CloseDoorNow()
        {
            EndOpenDoorTimer();
            AutomaticClosing = false;
            if (_controllerMonitoring is ControllerMonitoringSimulationBase monitoring)
                monitoring.DoorStatus = false;
            doAutomaticDoorClose(-1);
        }

        protected void doAutomaticDoorClose(int TimeLeft)
        {
            AutomaticDoorCloseEvent?.Invoke(this, new AutomaticDoorCloseEventArgs { TimeLeft = TimeLeft });
        }

        protected void doMotorStateChange(MotorAxis Axis, bool Moving, MotorStatus Status, bool Agitating)
        {
            MotorStateEvent?.Invoke(this, new MotorStateChangeEventArgs
            {
                Axis = Axis,
                Moving = Moving,
                Status = Status,
                Position = _position[(int)Axis],
                Agitating = Agitating
            });
        }
    }
}
