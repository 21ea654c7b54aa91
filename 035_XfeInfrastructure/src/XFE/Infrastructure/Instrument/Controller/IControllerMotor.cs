using XFE.Client.Domain;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>
    /// The tray (X) and probe (Z) motors, the agitator and the door. Setting XMotorPosition or ZMotorPosition moves
    /// the axis to that position.
    /// </summary>
    public interface IControllerMotor
    {
        MotorType MotorType { get; set; }

        MotorPosition XMotorPosition { get; set; }

        MotorPosition ZMotorPosition { get; set; }

        int XMotorPositionValue { get; }

        int ZMotorPositionValue { get; }

        bool AgitateStatus { get; set; }

        int AgitationSpeed { get; set; }

        int AgitationStrokeLength { get; set; }

        bool AutoSave { get; set; }

        bool ForceStop { get; set; }

        bool MotionError { get; }

        bool DoWaitWhileMoving { get; }

        bool AutomaticClosing { get; }

        bool HomZBeforeMovingX { get; set; }

        double MinimumFirmware { get; }

        long CurrentCartridgeOffset { get; set; }

        int CurrentPlateHeightOffset { get; set; }

        bool XStallSensing { get; set; }

        bool ZStallSensing { get; set; }

        int ZStallDACCount { get; set; }

        int ZOperationDACCount { get; set; }

        /// <summary>The step count of a named position of an axis.</summary>
        long GetMotorPositionValue(MotorAxis Axis, MotorPosition Position);

        void SetMotorPositionValue(MotorAxis Axis, MotorPosition Position, long Value, bool Permanent = false);

        /// <summary>Moves an axis to a step count; true when the move failed.</summary>
        bool MoveToPosition(MotorAxis Axis, long Position);

        MotorStatus GetMotorStatus(MotorAxis Axis);

        /// <summary>The motor board's status byte: bit 0 stopped, 2 home, 3 busy, 4 valid position, 5 error, 6 stalled, 7 interlock.</summary>
        byte GetMotorStatusByte(MotorAxis Axis);

        /// <summary>A motor value by name (e.g. "EncoderError").</summary>
        object GetSpecialProperty(string PropertyName, MotorAxis Axis = default(MotorAxis));

        bool IsMotorMoving(MotorAxis Axis);

        bool HomeAxis(MotorAxis Axis);

        void WaitWhileMoving(MotorAxis Axis);

        void StopMotors();

        void AutomaticCloseDoor();

        void StartOpenDoorTimer();

        void EndOpenDoorTimer();

        void ResetDoorTimer();

        void CloseDoorNow();

        void InitDefaultsForInstrument(int XStallCurrent, int ZStallCurrent, int XOperationCurrent, int ZOperationCurrent);

        void InitXDefaultPositions(int Home, int Load, int Measure, int Calibrate, int Barcode);

        void InitZDefaultPositions(int Home, int Load, int Measure, int Calibrate, int Barcode, int Strip, int Inject, int Wait, int TopMix, int BottomMix, int Calibrate2);

        void InitXDefaultPositionsOffsets(int Home, int Load, int Calibrate, int Measure, int Barcode);

        void InitZDefaultPositionsOffsets(int Home, int Load, int Measure, int Calibrate, int Barcode, int Strip, int Inject, int Wait, int TopMix, int BottomMix, int Calibrate2);

        void InitAgitatorDefaultsForInstrument(int DWell, int Speed, int StrokeLength);
    }
}
