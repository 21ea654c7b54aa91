using System;
using ControllerBase;
using XFE.Client.Domain;
using XFE.Infrastructure.Interfaces.Services;
using System.Threading;
using ElvaVio.Util;
using Xfe.Instrument.Controller.Exceptions;
using Xfe.Instrument.Controller.Enums;

using XFE.Infrastructure.Exceptions;
using XFE.Infrastructure.Diagnostics;

using XFE.Infrastructure.Instrument.Controller;


namespace Controller.XFe_8
{
	/// <summary>
	/// Only stepper motors are supported. ControllerMonitoring must be a ControllerMonitoringXFe_8,
	/// because the status properties and PreMoveAction cast it with "as" and use the result without
	/// a null check.
	/// </summary>
	public class ControllerMotorXFe_8 : ControllerMotorBase
    {
        #region Data

        /// <summary>
        /// This class only ever calls Reset and WaitOne(100) on this private manual-reset handle
        /// and never signals it. Each Reset/WaitOne pair is therefore a fixed 100 ms pause between
        /// board commands.
        /// </summary>
        EventWaitHandle _waitHandle = null;

        /// <summary>
        /// Read only by MoveToPosition: when true, X targets go through MoveAbsoluteSlowly (command
        /// 162) instead of MoveAbsolute (157). The value lives only in this object and is never
        /// sent to the board.
        /// </summary>
        bool _moveSlowlyX = false;
        /// <summary>
        /// Same rule as the X flag, for Z targets. It also selects the slow command for the
        /// intermediate reduced-current Z move to the gripper height.
        /// </summary>
        bool _moveSlowlyZ = false;
        /// <summary>
        /// Gates gripper closing in PreMoveAction for Z moves whose target is not below the current
        /// position. Any home request clears it, and so does the end of MoveToPosition. Only the
        /// reduced-current Z step in MoveToPosition sets it again.
        /// </summary>
        bool _forceGrippers = true;

        #endregion

        #region Constructors / Destructors

        /// <summary>
        /// Sets up the pause handle and the minimum firmware value, then writes the X barcode
        /// positions before any move can be requested.
        /// </summary>
        public ControllerMotorXFe_8(IControllerMonitoring InstrMon, IConfigurationService configurationService):
            base(InstrMon,configurationService)
        {
            _waitHandle = new EventWaitHandle(false,EventResetMode.ManualReset);

            MinimumFirmware = 0.2;

            _forceGrippers = true;
            // The X REDO_Barcode_position is written as 3600 on every construction, so another
            // stored value for it does not survive creating this controller again.
            SetMotorPositionValue(MotorAxis.X, MotorPosition.REDO_Barcode_position, 3600, true);
            // FixBarcode is a one-shot flag. After the X Barcode position is zeroed, the flag is
            // set back to 0, the configuration is saved, and the X positions are pushed to the
            // service, so later constructions skip this block.
            if(InstrumentConfigurationData.MotorPositionsX.FixBarcode == 1)
            {
                SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, 0, true);                    //reset the x for redo barcode on motor board 1
                InstrumentConfigurationData.MotorPositionsX.FixBarcode = 0;
                SaveInstrumentConfigurationData();
                SaveMotorPositionsToService(MotorAxis.X);
            }
        }
        #endregion


        #region Move Extensions

        /// <summary>
        /// Sends a relative slow move of NumSteps steps with command 158 and waits for it to end.
        /// It returns true when PreMoveAction refuses the move or a stall is detected, and false
        /// when the move is done. PositionToGo is only handed to PreMoveAction. Unlike the absolute
        /// moves, this method has no connection check and never calls PostMoveAction.
        /// </summary>
        public  bool MoveMotorNumStepsSlowly(MotorAxis Axis, long Direction, long NumSteps, long PositionToGo)
        {
            TraceHelper.WriteInfo("ControllerMotorXFe_8.MoveMotorNumStepsSlowly; Axis {0} Direction {1} NumSteps {2}", new Object[] { Axis, Direction, NumSteps });

            // Zero steps sends nothing and is reported as success, before PreMoveAction or any
            // state change runs.
            if (NumSteps == 0) return false;

            // perform pre move action
            //
            if (PreMoveAction(Axis, MotorPosition.Invalid, PositionToGo)) return true;

            // Frame layout shared by the move commands: byte 0 is the command, byte 1 carries axis
            // and direction in its upper bits, and bytes 2 and 3 are the high and low byte of the
            // count.
            byte[] sendBuff = { 158, 0x00, 0x00, 0x00 };
            byte[] recBuff = new byte[4];

            // Only X and Z write byte 1. Any other axis leaves 0x00, which is the same frame as X
            // with a non-zero Direction.
            switch (Axis)
            {
                case MotorAxis.X:

                    // For X, every non-zero Direction gives 0x00 and only 0 gives 0x40. Z instead
                    // tests for exactly 1 (0x80) and sends 0xC0 for every other value, including 0
                    // and -1.
                    if (Direction != 0)
                        sendBuff[1] = 0x00;
                    else
                        sendBuff[1] = 0x40;
                    break;

                case MotorAxis.Z:

                    if (Direction == 1)
                        sendBuff[1] = 0x80;
                    else
                        sendBuff[1] = 0xC0;
                    break;
            }

            // Counts above 16 bits are clamped to 1048575 (0xFFFFF, 20 bits), and bits 16-19 are
            // ORed into the low nibble of byte 1. Example: NumSteps 70000 = 0x11170 on X with
            // Direction 0 gives byte 1 = 0x40 | 0x1 = 0x41, and bytes 2 and 3 become 0x11 and
            // 0x70.
            if (NumSteps > 65535)
            {
                if (NumSteps > 1048575)
                    NumSteps = 1048575;

                long Byte3 = (NumSteps & 0x000F0000) >> 16; // 0x000F0000 is 4 MSB's
                long OrByte3 = sendBuff[1] | Byte3;
                sendBuff[1] = (byte)OrByte3;
            }

            // The short cast keeps only the low 16 bits of the count; bits 16-19 already travel in
            // byte 1. So 70000 becomes 0x1170 here.
            sendBuff[2] = BitHelper.HiByte((short)NumSteps);
            sendBuff[3] = BitHelper.LoByte((short)NumSteps);

            // The outer catch also catches the exceptions thrown below for rejection and wait
            // failure. Those paths therefore publish two errors, call doMotorStateChange twice,
            // and reach the caller as the outer CommunicationError.
            try
            {
                // state change
                //
                doMotorStateChange(Axis, true, MotorStatus.IDLE, false);

                // now send the command
                //
                this.ControllerMonitoring.XFECommunication.SendAndGet(BoardAddress.MotorBoard, sendBuff, recBuff, true);

                // A non-zero second reply byte means the board did not accept the frame. The axis
                // state is released before throwing.
                if (recBuff[1] != 0)
                {
                    this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.MoveMotorNumStepsSlowly; Acceptance error");

                    // state change
                    //
                    doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                    throw new XFEApplicationException("Communication Error (MoveMotorNumStepsSlowly)", XFEApplicationExceptionType.CommunicationError);
                }

                try
                {
                    // Any exception while waiting is replaced by a CommunicationError, after the
                    // axis state has been released.
                    WaitForMotorToStop(Axis);
                }
                catch
                {
                    this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.MoveMotorNumStepsSlowly; Wait error");

                    // state change
                    //
                    doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                    throw new XFEApplicationException("Communication Error (MoveMotorNumStepsSlowly)", XFEApplicationExceptionType.CommunicationError);
                }

                // did the move stall?
                //
                if (DoWaitWhileMoving && GetMotorStatus(Axis) == MotorStatus.BLOCKED)
                {
                    // The stall check runs only when DoWaitWhileMoving is set. A BLOCKED status
                    // becomes a true result rather than an exception.
                    TraceHelper.WriteWarning("ControllerMotorXFe_8.MoveMotorNumStepsSlowly; STALL DETECTED");
                    doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                    return true;
                }
            }
            catch
            {
                this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.MoveMotorNumStepsSlowly; Send error");

                // state change
                //
                doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                throw new XFEApplicationException("Communication Error (MoveMotorNumStepsSlowly)", XFEApplicationExceptionType.CommunicationError);

            }

            // Normal completion: the axis state is released and false is returned.
            TraceHelper.WriteInfo("ControllerMotorXFe_8.MoveMotorNumStepsSlowly; Move slowly is done");

            // state change
            //
            doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

            return false;
        }


        
        /// <summary>
        /// Moves an axis to an absolute step position with command 157 at normal speed. It throws
        /// LostCommunication when the link is down. It returns true when PreMoveAction refuses, on
        /// a stall, or when PostMoveAction(Home) inside the try reports true, and false after
        /// completion.
        /// </summary>
        public bool MoveAbsolute(MotorAxis Axis, long Position)
        {
            TraceHelper.WriteInfo("ControllerMotorXFe_8.MoveAbsolute; Axis {0} Direction {1} ", new Object[] { Axis, Position });

            // nothing to do if lost connection
            //
            if (!this.ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (MoveAbsolute)", XFEInstrumentControllerExceptionType.LostCommunication);

            // perform pre move action
            //
            if (PreMoveAction(Axis, MotorPosition.Invalid, Position)) return true;

            // Byte 1 is 0x00 for X and 0x80 for Z. Any other axis leaves 0x00, giving the same
            // frame as X.
            byte[] sendBuff = { 157, 0x00, 0x00, 0x00 };
            byte[] recBuff = new byte[4];

            switch (Axis)
            {
                case MotorAxis.X:
                    sendBuff[1] = 0x00; break;

                case MotorAxis.Z:
                    sendBuff[1] = 0x80; break;
            }

            // Only the low 16 bits of Position reach the board. For example, 40000 (0x9C40) is
            // sent as 0x9C, 0x40, and -1 as 0xFF, 0xFF.
            sendBuff[2] = BitHelper.HiByte((short)Position);
            sendBuff[3] = BitHelper.LoByte((short)Position);


            // As in the slow step move, rejection and wait failures thrown inside are caught again
            // by the outer catch, which publishes a second message and rethrows a fresh
            // CommunicationError.
            try
            {
                // state change
                //
                doMotorStateChange(Axis, true, MotorStatus.IDLE, false);

                // now send the command
                //
                this.ControllerMonitoring.XFECommunication.SendAndGet(BoardAddress.MotorBoard, sendBuff, recBuff, true);

                if (recBuff[1] != 0)
                {
                    this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.MoveAbsolute; Acceptance error");

                    // state change
                    //
                    doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                    throw new XFEApplicationException("Communication Error (MoveAbsolute)", XFEApplicationExceptionType.CommunicationError);
                }

                try
                {
                    WaitForMotorToStop(Axis);
                }
                catch
                {
                    this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.MoveAbsolute; Wait error");

                    // state change
                    //
                    doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                    throw new XFEApplicationException("Communication Error (MoveAbsolute)", XFEApplicationExceptionType.CommunicationError);
                }

                // did the move stall?
                //
                if (DoWaitWhileMoving && GetMotorStatus(Axis) == MotorStatus.BLOCKED)
                {
                    TraceHelper.WriteWarning("ControllerMotorXFe_8.MoveAbsolute; STALL DETECTED");
                    doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                    return true;
                }


               // PostMoveAction runs here with Home even for non-home targets. A true result
               // returns immediately, before the closing doMotorStateChange at the end of the
               // method.
               if (PostMoveAction(Axis, MotorPosition.Home)) return true;

            }
            catch
            {
                this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.MoveAbsolute; Send error");

                // state change
                //
                doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);


                throw new XFEApplicationException("Communication Error (MoveAbsolute)", XFEApplicationExceptionType.CommunicationError);

            }

            // Only reached when the move was accepted, finished without a detected stall, and the
            // first PostMoveAction returned false.
            TraceHelper.WriteInfo("ControllerMotorXFe_8.MoveAbsolute; Absolute Move is done");

            // state change
            //
            doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

            // Second post-move call, this time with Invalid; its result is ignored. A completed
            // move therefore runs PostMoveAction twice, once with Home and once with Invalid.
            PostMoveAction(Axis, MotorPosition.Invalid);

            return false;
        }


        /// <summary>
        /// Same sequence as MoveAbsolute, but with command 162. MoveToPosition uses it when the
        /// axis's slow flag is set, and for the reduced-current Z move when _moveSlowlyZ is true.
        /// </summary>
        public bool MoveAbsoluteSlowly(MotorAxis Axis, long Position)
        {
            TraceHelper.WriteInfo("ControllerMotorXFe_8.MoveAbsoluteSlowly; Axis {0} Direction {1} ", new Object[] { Axis, Position });

            // nothing to do if lost connection
            //
            if (!this.ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (MoveAbsoluteSlowly)", XFEInstrumentControllerExceptionType.LostCommunication);

            // perform pre move action
            //
            if (PreMoveAction(Axis, MotorPosition.Invalid, Position)) return true;

            // Only byte 0 differs from the MoveAbsolute frame; byte 1 still selects X (0x00) or Z
            // (0x80).
            byte[] sendBuff = { 162, 0x00, 0x00, 0x00 };
            byte[] recBuff = new byte[4];

            switch (Axis)
            {
                case MotorAxis.X:
                    sendBuff[1] = 0x00; break;

                case MotorAxis.Z:
                    sendBuff[1] = 0x80; break;
            }

            // Same 16-bit truncation as MoveAbsolute: only the low 16 bits of Position are
            // transmitted.
            sendBuff[2] = BitHelper.HiByte((short)Position);
            sendBuff[3] = BitHelper.LoByte((short)Position);


            try
            {
                // state change
                //
                doMotorStateChange(Axis, true, MotorStatus.IDLE, false);

                // now send the command
                //
                this.ControllerMonitoring.XFECommunication.SendAndGet(BoardAddress.MotorBoard, sendBuff, recBuff, true);

                if (recBuff[1] != 0)
                {
                    this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.MoveAbsoluteSlowly; Acceptance error");

                    // state change
                    //
                    doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                    throw new XFEApplicationException("Communication Error (MoveAbsoluteSlowly)", XFEApplicationExceptionType.CommunicationError);
                }

                try
                {
                    WaitForMotorToStop(Axis);
                }
                catch
                {
                    this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.MoveAbsoluteSlowly; Wait error");

                    // state change
                    //
                    doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                    throw new XFEApplicationException("Communication Error (MoveAbsoluteSlowly)", XFEApplicationExceptionType.CommunicationError);
                }

                // did the move stall?
                //
                if (DoWaitWhileMoving && GetMotorStatus(Axis) == MotorStatus.BLOCKED)
                {
                    TraceHelper.WriteWarning("ControllerMotorXFe_8.MoveAbsoluteSlowly; STALL DETECTED");
                    doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                    return true;
                }


               // As in MoveAbsolute, a true PostMoveAction(Home) result returns before the final
               // state release and the second PostMoveAction call.
               if (PostMoveAction(Axis, MotorPosition.Home)) return true;

            }
            catch
            {
                this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.MoveAbsoluteSlowly; Send error");

                // state change
                //
                doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);


                throw new XFEApplicationException("Communication Error (MoveAbsoluteSlowly)", XFEApplicationExceptionType.CommunicationError);

            }

            TraceHelper.WriteInfo("ControllerMotorXFe_8.MoveAbsoluteSlowly; Absolute Move is done");

            // state change
            //
            doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

            // The result of this post-move call is ignored; the method returns false for a
            // finished move.
            PostMoveAction(Axis, MotorPosition.Invalid);

            return false;
        }


        #endregion

        #region Board Specific Properties

        /// <summary>
        /// get/set xmoveslowly (can set slow move for X Axis) (not in motor object)
        /// </summary>
        public bool MoveSlowlyX { get { return _moveSlowlyX; } set { _moveSlowlyX = value; } }

        /// <summary>
        /// get/set zmoveslowly (can set slow move for Z Axis) (not in motor object)
        /// </summary>
        public bool MoveSlowlyZ { get { return _moveSlowlyZ; } set { _moveSlowlyZ = value; } }

        /// <summary>
        /// get/set xautohome (Gets/sets autohome functionality for X Axis (in memory only))
        /// </summary>
        public bool XAutoHome
        {
            // Requires a live connection. Fetches the second status block and returns bit 2 of its
            // first byte.
            get 
            {
                if (!this.ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (XAutoHome)", XFEInstrumentControllerExceptionType.LostCommunication);

                byte[] recBuf = new byte[3];
    
                recBuf = (this.ControllerMonitoring as ControllerMonitoringXFe_8).GetBoardStatus2();

                return this.ControllerMonitoring.BitStatus(2, recBuf[0]);
            }

            // Sends two frames with no reply read: command 163 with selector 0x30 and the value in
            // byte 3 (1 for true, 0 for false), then command 223 with selector 62 after a 100 ms
            // pause. If the first send fails, the second is never sent.
            set 
            {
                byte[] sendBuff = { 163, 0x30, 0x00, 0x00 };     // set x autohome can only can be executed by EEPROM_UPDATE commands

                // habldle the value
                if (value)
                    sendBuff[3] = 0x01;

                // now send the command
                //
                try
                {
                    this.ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, sendBuff);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Set XAutoHome)", XFEApplicationExceptionType.CommunicationError);
                }

                // Fixed 100 ms pause between the two frames, since _waitHandle is never signalled.
                _waitHandle.Reset();
                _waitHandle.WaitOne(100);

                // save to memory
                sendBuff[0] = 223;
                // Only bytes 0 and 1 are replaced, so byte 3 still carries the value chosen above.
                sendBuff[1] = 62;

                TraceHelper.WriteInfo("ControllerMotorXFe_8.SetXAutoHome; Setting XAutoHome to memory = {0}", new Object[] { value.ToString() });

                // now send the command
                //
                try
                {
                    this.ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, sendBuff);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Set XAutoHome)", XFEApplicationExceptionType.CommunicationError);
                }

            }
        }

        
        /// <summary>
        /// get/set zautohome (Gets/sets autohome functionality for Z Axis (in memory only)
        /// </summary>
        public bool ZAutoHome
        {
            // Same read as XAutoHome, but returns bit 3 of the first status-2 byte.
            get 
            {
                if (!this.ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (ZAutoHome)", XFEInstrumentControllerExceptionType.LostCommunication);

                byte[] recBuf = new byte[3];
    
                recBuf = (this.ControllerMonitoring as ControllerMonitoringXFe_8).GetBoardStatus2();

                return this.ControllerMonitoring.BitStatus(3, recBuf[0]);
            }

            // Same two-frame pattern as XAutoHome, with selector 0x32 for command 163 and selector
            // 63 for command 223.
            set 
            {
                byte[] sendBuff = { 163, 0x32, 0x00, 0x00 };

                // habldle the value
                if (value)
                    sendBuff[3] = 0x01;

                // now send the command
                //
                try
                {
                    this.ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, sendBuff);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Set ZAutoHome)", XFEApplicationExceptionType.CommunicationError);
                }

                _waitHandle.Reset();
                _waitHandle.WaitOne(100);

                // save to memory
                sendBuff[0] = 223;
                // Byte 3 keeps the 0 or 1 written for value, so both frames carry the same
                // setting.
                sendBuff[1] = 63;

                TraceHelper.WriteInfo("ControllerMotorXFe_8.ZAutoHome; Setting ZAutoHome to memory = {0}", new Object[] { value.ToString() });

                // now send the command
                //
                try
                {
                    this.ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, sendBuff);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Set ZAutoHome)", XFEApplicationExceptionType.CommunicationError);
                }


            }
        }

        /// <summary>
        /// get/set xautocorrection (Gets/sets autocorrection functionality for X Axis when idle. (in memory only))
        /// </summary>
        public bool XAutoCorrection
        {
            // Returns bit 0 of the first status-2 byte. Across these properties, bits 0-1 are
            // auto-correction, bits 2-3 auto-home, bits 4-5 encoder error and bits 6-7 reposition
            // error, each ordered X then Z.
            get 
            {
                if (!this.ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (XAutoCorrection)", XFEInstrumentControllerExceptionType.LostCommunication);

                byte[] recBuf = new byte[3];
    
                recBuf = (this.ControllerMonitoring as ControllerMonitoringXFe_8).GetBoardStatus2();

                return this.ControllerMonitoring.BitStatus(0, recBuf[0]);
            }

            // Same two-frame pattern, with selector 0x2c for command 163 and selector 60 for
            // command 223. A send failure throws CommunicationError.
            set 
            {
                byte[] sendBuff = { 163, 0x2c, 0x00, 0x00 };

                // habldle the value
                if (value)
                    sendBuff[3] = 0x01;

                // now send the command
                //
                try
                {
                    this.ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, sendBuff);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Set XAutoCorrection)", XFEApplicationExceptionType.CommunicationError);
                }

                _waitHandle.Reset();
                _waitHandle.WaitOne(100);

                // save to memory
                sendBuff[0] = 223;
                sendBuff[1] = 60;

                TraceHelper.WriteInfo("ControllerMotorXFe_8.SetXAutoCorrection; Setting XAutoCorrection to memory = {0}", new Object[] { value.ToString() });

                // now send the command
                //
                try
                {
                    this.ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, sendBuff);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Set XAutoCorrection)", XFEApplicationExceptionType.CommunicationError);
                }


            }
        }

        /// <summary>
        /// get/set zautocorrection (Gets/sets autocorrection functionality for Z Axis when idle. (in memory only))
        /// </summary>
        public bool ZAutoCorrection
        {
            // Returns bit 1 of the first status-2 byte.
            get 
            {
                if (!this.ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (ZAutoCorrection)", XFEInstrumentControllerExceptionType.LostCommunication);

                byte[] recBuf = new byte[3];
    
                recBuf = (this.ControllerMonitoring as ControllerMonitoringXFe_8).GetBoardStatus2();

                return this.ControllerMonitoring.BitStatus(1, recBuf[0]);
            }

            // Same two-frame pattern, with selector 0x2e for command 163 and selector 61 for
            // command 223.
            set 
            {
                byte[] sendBuff = { 163, 0x2e, 0x00, 0x00 };

                // habldle the value
                if (value)
                    sendBuff[3] = 0x01;

                // now send the command
                //
                try
                {
                    this.ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, sendBuff);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Set ZAutoCorrection)", XFEApplicationExceptionType.CommunicationError);
                }

                _waitHandle.Reset();
                _waitHandle.WaitOne(100);

                // save to memory
                sendBuff[0] = 223;
                sendBuff[1] = 61;

                TraceHelper.WriteInfo("ControllerMotorXFe_8.SetZAutoCorrection; Setting ZAutoCorrection = {0}", new Object[] { value.ToString() });

                // now send the command
                //
                try
                {
                    this.ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, sendBuff);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Set ZAutoCorrection)", XFEApplicationExceptionType.CommunicationError);
                }


            }
        }


        /// <summary>
        /// checks if specified axis has specified encoder error
        /// </summary>
         /// <param name="Axis"></param>
        /// <returns></returns>
        public bool EncoderError(MotorAxis Axis)
        {
            // X maps to bit 4 and Z to bit 5 of the first status-2 byte. Any other axis returns
            // false, but only after the connection check and the status read.
            if (!this.ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (EncoderError)", XFEInstrumentControllerExceptionType.LostCommunication);

            byte[] recBuf = new byte[3];

            recBuf = (this.ControllerMonitoring as ControllerMonitoringXFe_8).GetBoardStatus2();

            bool bRet = false;

            switch (Axis)
            {
                case MotorAxis.X:

                    return this.ControllerMonitoring.BitStatus(4, recBuf[0]);

                case MotorAxis.Z:

                    return this.ControllerMonitoring.BitStatus(5, recBuf[0]);

                default:
                    return bRet;
                

            }

        }

        /// <summary>
        /// checks if specified axis has specified reposition error
        /// </summary>
        /// <param name="Axis"></param>
        /// <returns></returns>
        public bool RepositionError(MotorAxis Axis)
        {
            // X maps to bit 6 and Z to bit 7. Other axes return false after the status has already
            // been read.
            if (!this.ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (RepositionError)", XFEInstrumentControllerExceptionType.LostCommunication);

            byte[] recBuf = new byte[3];

            recBuf = (this.ControllerMonitoring as ControllerMonitoringXFe_8).GetBoardStatus2();

            bool bRet = false;

            switch (Axis)
            {
                case MotorAxis.X:

                    return this.ControllerMonitoring.BitStatus(6, recBuf[0]);

                case MotorAxis.Z:

                    return this.ControllerMonitoring.BitStatus(7, recBuf[0]);

                default:
                    return bRet;
            
            }
        }


        /// <summary>
        /// get/set variable XMotorEnable (memory only) (DISABLE MOTOR)
        /// </summary>
        public bool XMotorEnable
        {
            // Sends command 223 with selector 0x75 and returns the negation of BitStatus(0, …) on
            // the reply's third byte. The setter encodes a disabled X as bit 0 (0x01) of that same
            // byte position.
            get
            {
                if (!this.ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (XMotorEnable)", XFEInstrumentControllerExceptionType.LostCommunication);

                byte[] sendBuff = { 223, 0x75, 0x00, 0x00 };
                byte[] recBuf = new byte[4];

                //// now send the command
                ////
                try
                {
                    this.ControllerMonitoring.XFECommunication.SendAndGet(BoardAddress.MotorBoard, sendBuff, recBuf, true);

                    return !this.ControllerMonitoring.BitStatus(0, recBuf[2]);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Get XMotorEnable)", XFEApplicationExceptionType.CommunicationError);

                }
            }

            // Both axes share one enable byte. The setter therefore first reads ZMotorEnable from
            // the board, a full round trip that can throw on its own, and then sends the combined
            // byte with selector 0x74.
            set
            {
		        if (!this.ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (XMotorEnable)", XFEInstrumentControllerExceptionType.LostCommunication);

                byte[] sendBuff = { 223, 0x74, 0x00, 0x00 };

		        bool value2 = this.ZMotorEnable;
		        bool value1 = value;

		        // Encoding: both enabled gives 0x00, only Z disabled gives 0x02, only X disabled
		        // gives 0x01, and both disabled gives 0x03. For example, disabling X while Z is
		        // enabled sends 0x01. The four branches cover every combination.
		        if (value1 && value2)
                    sendBuff[2] = 0x00;
		        else if (value1 && !value2)
                    sendBuff[2] = 0x02;
		        else if (!value1 && value2)
                    sendBuff[2] = 0x01;
		        else if (!value1 && !value2) 
                    sendBuff[2] = 0x03;    

                //// now send the command
                ////
                try
                {
                    this.ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, sendBuff);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Set XMotorEnable)", XFEApplicationExceptionType.CommunicationError);
                }
            }
        }
        
        /// <summary>
        /// get/set variable ZMotorEnable (memory only) (DISABLE MOTOR)
        /// </summary>
        public bool ZMotorEnable
        {
            // Same query as XMotorEnable (selector 0x75), but negates bit 1 of the third reply
            // byte.
            get
            {
                if (!this.ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (ZMotorEnable)", XFEInstrumentControllerExceptionType.LostCommunication);

                byte[] sendBuff = { 223, 0x75, 0x00, 0x00 };
                byte[] recBuf = new byte[4];

                //// now send the command
                ////
                try
                {
                    this.ControllerMonitoring.XFECommunication.SendAndGet(BoardAddress.MotorBoard, sendBuff, recBuf, true);

                    return !this.ControllerMonitoring.BitStatus(1, recBuf[2]);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Get ZMotorEnable)", XFEApplicationExceptionType.CommunicationError);

                }
            }

            // Reads XMotorEnable from the board first so the X bit is preserved. It then sends the
            // same four-way encoding with Z as the second input.
            set
            {
		        if (!this.ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (ZMotorEnable)", XFEInstrumentControllerExceptionType.LostCommunication);

                byte[] sendBuff = { 223, 0x74, 0x00, 0x00 };

		        bool value1 = this.XMotorEnable;
		        bool value2 = value;

		        if (value1 && value2)
                    sendBuff[2] = 0x00;
		        else if (value1 && !value2)
                    sendBuff[2] = 0x02;
		        else if (!value1 && value2)
                    sendBuff[2] = 0x01; 
		        else if (!value1 && !value2) 
                    sendBuff[2] = 0x03;    

                //// now send the command
                ////
                try
                {
                    this.ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, sendBuff);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Set ZMotorEnable)", XFEApplicationExceptionType.CommunicationError);
                }
            }
        }


        
        /// <summary>
        /// X and Z are read live through the enable properties, each costing a board round trip.
        /// Any other axis returns false without communication.
        /// </summary>
        private bool GetMotorEnabled(MotorAxis Axis)
        {
		    if (Axis == MotorAxis.Z)
		    {
                return this.ZMotorEnable;
		    }
		    else if (Axis == MotorAxis.X)
		    {
                return this.XMotorEnable;
		    }

		    return false;

        }



        /// <summary>
        /// get motor board revision  (Gets the revision of the currently loaded code for the motor board.)
        /// </summary>
        public double MotorBoardRevision
        {
            // Apart from the LostCommunication check, communication problems here produce 0
            // instead of an exception.
            get
            {
                double recvValue = 0;

                if (!this.ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (MotorBoardRevision)", XFEInstrumentControllerExceptionType.LostCommunication);

                byte[] sendBuff =  { 243, 0x00, 0x00, 0x00 };
                byte[] recBuf = new byte[4]; 

                //// now send the command
                ////
                try 
                {
                    // A true result from SendAndGet is handled like an exception: the property
                    // returns 0 without decoding the reply.
                    if (this.ControllerMonitoring.XFECommunication.SendAndGet(BoardAddress.MotorBoard, sendBuff, recBuf, false))
                        return recvValue;
                }
                catch
                {
                    return recvValue;
                }
         
                // The minor byte is placed after the decimal point according to its digit count.
                // Major 2 with minor 5 gives 2.5, minor 15 gives 2.15, and minor 120 gives 2.12. A
                // byte never reaches 1000, so one branch always applies.
                double dAppRevMaj = (double)recBuf[2];
                double dAppRevMin = (double)recBuf[3];

                if (dAppRevMin < 10)
                {
                    recvValue = dAppRevMaj + (dAppRevMin / 10);
                }
                else if (dAppRevMin >= 10 && dAppRevMin < 100)
                {
                    recvValue = dAppRevMaj + (dAppRevMin / 100);
                }
                else if (dAppRevMin >= 100 && dAppRevMin < 1000)                     
                {
                    recvValue = dAppRevMaj + (dAppRevMin / 1000);
                }

                return recvValue;
            }
        }

        /// <summary>
        /// get motor board boot block revision - must call EnterBootBlock() first   (Gets the revision of the code that loads the application code in the motor board. The boot block code should never need changing.)
        /// </summary>
        public double MotorBootBlockRevision
        {
            // Same decoding as MotorBoardRevision, but for command 244. Any communication failure
            // or a true SendAndGet result returns 0.
            get
            {
                double recvValue = 0;

                if (!this.ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (MotorBootBlockRevision)", XFEInstrumentControllerExceptionType.LostCommunication);

                byte[] sendBuff = { 244, 0x00, 0x00, 0x00 };
                byte[] recBuf = new byte[4];

                //// now send the command
                ////
                try 
                {
                    if (this.ControllerMonitoring.XFECommunication.SendAndGet(BoardAddress.MotorBoard, sendBuff, recBuf, false))
                        return recvValue;
                }
                catch
                {
                    return recvValue;
                }

                double dAppRevMaj = (double)recBuf[2];
                double dAppRevMin = (double)recBuf[3];

                if (dAppRevMin < 10)
                {
                    recvValue = dAppRevMaj + (dAppRevMin / 10);
                }
                else if (dAppRevMin >= 10 && dAppRevMin < 100)
                {
                    recvValue = dAppRevMaj + (dAppRevMin / 100);
                }
                else if (dAppRevMin >= 100 && dAppRevMin < 1000)                   
                {
                    recvValue = dAppRevMaj + (dAppRevMin / 1000);
                }

                return recvValue;
            }
        }

        /// <summary>
        /// Fixed to STEPPER_MOTOR. The setter stores nothing; it only throws MotorTypeError for any
        /// other value.
        /// </summary>
        public override MotorType MotorType
        {
            get
            {
                return MotorType.STEPPER_MOTOR;
            }

            set
            {
                if (value != MotorType.STEPPER_MOTOR)
                    throw new XFEApplicationException("Invalid Motor Type", XFEApplicationExceptionType.MotorTypeError);
            }
        }




        #endregion

        #region ContollerMotorBase overrides

        /// <summary>
        /// Returning true refuses the move. The steps run in order: a Home request clears
        /// _forceGrippers, then the base check, then the door test for Z, then possibly closing the
        /// grippers. The gripper step itself never refuses a move.
        /// </summary>
        public override bool PreMoveAction(MotorAxis Axis, MotorPosition Position, long PositionToGo)
        {
            // This runs before the base check, so every home request disables gripper forcing,
            // even one the base then refuses.
            if (Position == MotorPosition.Home) _forceGrippers = false;

            if (base.PreMoveAction(Axis, Position, PositionToGo)) return true;

            // don't move Z unless door is closed
            //
            if (this.ControllerMonitoring.DoorStatus && Axis == MotorAxis.Z) return true;

            // get the grippers
            //
            if (Axis == MotorAxis.Z)
            {
                // ValidMove becomes true only when the target value is below the current Z value.
                // For a named Position the target comes from MotorPositionToValue; otherwise it is
                // PositionToGo.
                long CurrentZPosition = this.ZMotorPositionValue;
                bool ValidMove = false;

                if (Position != MotorPosition.Invalid)
                {
                    if (CurrentZPosition > MotorPositionToValue(Axis, Position))
                        ValidMove = true;
                }
                else
                {
                    if (CurrentZPosition > PositionToGo)
                        ValidMove = true;
                }
                     
                if (!ValidMove)
                {
                    // The distance test always uses PositionToGo, even when a named Position was
                    // given. Example: current Z 100 and PositionToGo 5000, with a cartridge loaded
                    // and _forceGrippers true: 5000 is not below 100 and |4900| > 2, so
                    // GripperStatus is set to true. A target of 101 is within 2 steps and leaves
                    // the grippers alone.
                    if (this.CartridgeLoaded && Math.Abs(PositionToGo - CurrentZPosition) > 2 && _forceGrippers)
                        (this.ControllerMonitoring as ControllerMonitoringXFe_8).GripperStatus = true;
                }
            }

            // X moves and accepted Z moves proceed.
            return false;
        }

 
        /// <summary>
        /// Passes the base result through. A true result makes the calling move method return true.
        /// </summary>
        public override bool PostMoveAction(MotorAxis Axis, MotorPosition Position)
        {
            if (base.PostMoveAction(Axis, Position))
                return true;


            return false;
        }


        #endregion

        #region Controller implementation

        /// <summary>
        /// Returns the base status unchanged. All status reads in this class go through this
        /// override.
        /// </summary>
        public override MotorStatus GetMotorStatus(MotorAxis Axis)
        {
            return base.GetMotorStatus(Axis);
        }
       

        /// <summary>
        /// A zero target homes the axis. Other targets may trigger a re-home first, are skipped
        /// when the mapped named position already matches, may be preceded by the reduced-current Z
        /// move, and then run as a normal or slow absolute move. A true result from a move becomes
        /// MotionError, and every exception is published and rethrown.
        /// </summary>
        public override bool MoveToPosition(MotorAxis Axis, long Position)
        {
            TraceHelper.WriteInfo("ControllerMotorXFe_8.MoveToPosition; {0} {1} ", new Object[] { Axis.ToString(), Position.ToString() });

            // nothing to do if lost connection
            //
            if (!this.ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (MoveToPosition)", XFEInstrumentControllerExceptionType.LostCommunication);

            try
            {

                // deal with park position os simple home axis
                //
                if (Position == 0)
                {
                    // A true HomeAxis result (refused, failed or stalled) is passed straight up.
                    // Only after a successful X home are the automatic door close and the
                    // open-door timer handled.
                    if (HomeAxis(Axis))
                    {
                        return true;
                    }

                    if (Axis == MotorAxis.X)
                    {
                        if (this.AutomaticClosing)
                        {
                            // The argument depends only on ControllerMonitoring.Busy.
                            // AutomaticClosing is cleared afterwards, so each request triggers one
                            // close.
                            if (this.ControllerMonitoring.Busy)
                                doAutomaticDoorClose(-1);
                            else
                                doAutomaticDoorClose(-2);

                            this.AutomaticClosing = false;
                        }

                        EndOpenDoorTimer();
                    }

                    return false;
                }


                long OrigPos = 0;
                // Keeps the caller's DoWaitWhileMoving setting so the forced waits during
                // re-homing and the gripper move can be undone.
                bool OrigDoWait = this.DoWaitWhileMoving;


                // get original position of axes
                //
                MotorStatus nStatus = GetMotorStatus(Axis);

                switch (Axis)
                {
                    case MotorAxis.X:

                        OrigPos = this.XMotorPositionValue;

                        // An X target equal to the Load position arms ForceStallCurrentReduction,
                        // which a later Z move consumes. Any other X target ends the open-door
                        // timer unless automatic closing is pending.
                        if (Position == this.MotorPositionToValue(MotorAxis.X, MotorPosition.Load))
                            this.ForceStallCurrentReduction = true;
                        else if (!this.AutomaticClosing)
                            EndOpenDoorTimer(); 	    

                        // The axis is re-homed when MotionError is set or when its status is not
                        // STALLED and it does not map to Home. Re-homing always waits, and OrigPos
                        // becomes 0 so the already-there test compares against home.
                        if (this.MotionError || (nStatus != MotorStatus.STALLED && GetCurrentPosition(Axis) != MotorPosition.Home))
                        {
                            this.DoWaitWhileMoving = true;

                            TraceHelper.WriteError("ControllerMotorXFe_8.MoveToPosition; Bad State. Need to home ");
                            bool RetVal = HomeAxis(MotorAxis.X);
                            OrigPos = 0;

                            // set valve 3 to closed (accurate) in case is was open
                            //
                            EndOpenDoorTimer();
                            
                            this.DoWaitWhileMoving = OrigDoWait;

                            // The caller's wait flag has already been restored, so a failed
                            // re-home returns true with DoWaitWhileMoving as it was.
                            if (RetVal)
                            {
                                return true;
                            }
                        }

                        // A position reading of exactly -10 aborts with MotionError before any
                        // move command is sent.
                        if (OrigPos == -10)
                            throw new XFEApplicationException("Move Error (Set XMotorPositionValue)", XFEApplicationExceptionType.MotionError);

                        break;

                    case MotorAxis.Z:

                        OrigPos = this.ZMotorPositionValue;

                        // Same re-home rule as X, but a Z target never arms
                        // ForceStallCurrentReduction.
                        if (this.MotionError || (nStatus != MotorStatus.STALLED && GetCurrentPosition(Axis) != MotorPosition.Home))
                        {
                            this.DoWaitWhileMoving = true;

                            TraceHelper.WriteError("ControllerMotorXFe_8.MoveToPosition; Bad State. Need to home ");
                            bool RetVal = HomeAxis(MotorAxis.Z);
                            OrigPos = 0;

                            // set valve 3 to closed (accurate) in case is was open
                            //
                            EndOpenDoorTimer();

                            this.DoWaitWhileMoving = OrigDoWait;

                            if (RetVal)
                            {
                                return true;
                            }
                        }

                        // Same -10 check as X; the exception text is identical for both axes.
                        if (OrigPos == -10)
                            throw new XFEApplicationException("Move Error (Set XMotorPositionValue)", XFEApplicationExceptionType.MotionError);

                        break;

                }


                // don't move if we are already there
                //
                if (ValueToMotorPosition(Axis, OrigPos) == ValueToMotorPosition(Axis, Position))
                    return false;

                // Reaching here means the mapped named positions differ. Every Z move starts at
                // the operating current.
                if (Axis == MotorAxis.Z)
                {
                    ZCurrentDACCount = ZOperationDACCount;

                    // GripperPos is the Z Load value raised by 3500 steps when a cartridge is
                    // loaded. For example, Load 2000 gives 5500 with a cartridge and 2000 without.
                    long GripperPos = MotorPositionToValue(MotorAxis.Z, MotorPosition.Load);

                    if (this.CartridgeLoaded)
                        GripperPos += 3500;

                    // Runs only when an earlier X move to Load armed ForceStallCurrentReduction
                    // and the target is at or past GripperPos. Z first goes to GripperPos on the
                    // stall current with grippers forced. A failure clears both flags, restores
                    // the wait flag and throws MotionError.
                    if (this.ForceStallCurrentReduction && Position >= GripperPos)
                    {
                        TraceHelper.WriteInfo("ControllerMotorXFe_8.MoveToPosition; Load position is higher than the position to go so I am reducing the current and moving to load position first");

                        ZCurrentDACCount = ZStallDACCount;
                        _forceGrippers = true;
                        TraceHelper.WriteInfo("ControllerMotorXFe_8.MoveToPosition; New Current is" + ZStallDACCount.ToString());

                        //move to increase the current
                        //
                        OrigDoWait = this.DoWaitWhileMoving;
                        // Waiting is forced so the operating current is restored only after the
                        // intermediate move has finished.
                        this.DoWaitWhileMoving = true;
                        if (_moveSlowlyZ)
                        {
                            if (MoveAbsoluteSlowly(MotorAxis.Z, GripperPos))
                            {
                                this.DoWaitWhileMoving = OrigDoWait;
                                TraceHelper.WriteError("ControllerMotorXFe_8.MoveToPosition; Move Error");
                                this.ForceStallCurrentReduction = false;
                                _forceGrippers = false;
                                throw new XFEApplicationException("Move Error (Set MoveToPosition)", XFEApplicationExceptionType.MotionError);
                            }
                        }
                        else
                            if (MoveAbsolute(MotorAxis.Z, GripperPos))
                            {
                                this.DoWaitWhileMoving = OrigDoWait;
                                TraceHelper.WriteError("ControllerMotorXFe_8.MoveToPosition; Move Error");
                                this.ForceStallCurrentReduction = false;
                                _forceGrippers = false;
                                throw new XFEApplicationException("Move Error (Set MoveToPosition)", XFEApplicationExceptionType.MotionError);
                            }
                        this.DoWaitWhileMoving = OrigDoWait;

                        // The Z position is read again after the intermediate move.
                        OrigPos = this.ZMotorPositionValue;

                        // The operating current is restored and a 100 ms pause follows before the
                        // arming flag is cleared, so a single X move to Load affects only one Z
                        // move.
                        ZCurrentDACCount = ZOperationDACCount;
                        TraceHelper.WriteInfo("ControllerMotorXFe_8.MoveToPosition; Restoring current" + ZOperationDACCount.ToString());

                        _waitHandle.Reset();
                        _waitHandle.WaitOne(100);

                        this.ForceStallCurrentReduction = false;

                        // If the requested target maps to Load, the intermediate move has already
                        // done the work and false is returned.
                        if (ValueToMotorPosition(MotorAxis.Z, Position) == MotorPosition.Load)
                            return false;
                    }
                }

                // check move mode
                //
                if (GetMotorStatus(Axis) != MotorStatus.STALLED && GetCurrentPosition(Axis) != MotorPosition.Home)
                    return true;

                // Reaching here means the move-mode check passed. X follows _moveSlowlyX, Z
                // follows _moveSlowlyZ, and any other axis always moves at normal speed.
                bool doSlowMove = false;
            
                if (Axis == MotorAxis.X && this._moveSlowlyX) doSlowMove = true;
                else if (Axis == MotorAxis.Z && this._moveSlowlyZ) doSlowMove = true;

                // A true result from either move becomes MotionError; the outer catch then
                // publishes it and rethrows it.
                if (doSlowMove)
                {
                    if (MoveAbsoluteSlowly(Axis, Position))
                    {
                        throw new XFEApplicationException("Move Error (Set MoveToPosition)", XFEApplicationExceptionType.MotionError);
                    }
                }
                else
                {
                    if (MoveAbsolute(Axis, Position))
                    {
                        throw new XFEApplicationException("Move Error (Set MoveToPosition)", XFEApplicationExceptionType.MotionError);
                    }
                }


                // mange the open door valve
                //
                if (Axis == MotorAxis.X)
                {
                    // An X move to the Load position resets CurrentPlateHeightOffset to 0.
                    if (MotorPositionToValue(MotorAxis.X, MotorPosition.Load) == Position)
                        this.CurrentPlateHeightOffset = 0;    // reset the plate height offset

                    // After each X move the open-door timer follows DoorStatus: it is started when
                    // DoorStatus is true and ended otherwise.
                    if (this.ControllerMonitoring.DoorStatus)
                        StartOpenDoorTimer();
                    else
                        EndOpenDoorTimer();
                 }

                // Gripper forcing ends with every move that gets this far.
                _forceGrippers = false;

                MotorStatus Status = GetMotorStatus(Axis);
                TraceHelper.WriteInfo("ControllerMotorXFe_8.MoveToPosition; final Move status " + Status.ToString());
           }
   
        catch (System.Exception ex)
        {
            // Publishes the axis, target and message, then rethrows the same exception object,
            // including the MotionError and CommunicationError thrown inside the try.
            this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.MoveToPosition; Exception {0} {1} {2}", new Object[] { Axis.ToString(), Position.ToString(), ex.Message });
            throw;
        }
 
      
        // False covers a completed move, a completed intermediate move to Load, and a target that
        // already matched.
        return false;

    }


        /// <summary>
        /// Sends command 160, with byte 1 set to 0x01 for Z and 0x00 for every other axis, and
        /// assembles reply bytes 1-3. The status read first has no effect on the result.
        /// </summary>
        public override long GetPositionValue(MotorAxis Axis)
        {
            long retVal = 0;

            if (!this.ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetPositionValue)", XFEInstrumentControllerExceptionType.LostCommunication);

            // get the status
            // Don't know why it was called since we ignore the result.  
            //
            GetMotorStatus(Axis);


            // now send the command
            //

            byte[] sendBuff = { 160, 0x00, 0x00, 0x00 };
            byte[] recBuff = new byte[4];

            if (Axis == MotorAxis.Z)
                sendBuff[1] = 0x01;

            try
            {

                // Now get data you wanted.
                //
                this.ControllerMonitoring.XFECommunication.SendAndGet(BoardAddress.MotorBoard, sendBuff, recBuff, true);

                // The three bytes form a 24-bit value. For example, 0x00, 0x12, 0x34 gives
                // 0x001234.
                retVal = recBuff[1];
                retVal <<= 8;
                retVal |= recBuff[2];
                retVal <<= 8;
                retVal |= recBuff[3];
 

                // The short cast keeps the low 16 bits, sign-extended. So 0x001234 stays 4660,
                // while 0x00FFF6 becomes -10. Reply byte 1 never affects the result.
                retVal = ((short)retVal);

            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetPositionValue)", XFEApplicationExceptionType.CommunicationError);

            }
 
            return retVal;
        }

        /// <summary>
        /// Returns true when homing is refused, fails or stalls. It returns false when homing
        /// completes, when it is skipped for an open door, or when it is not needed. Every
        /// exception is published and rethrown.
        /// </summary>
        public override bool HomeAxis(MotorAxis Axis)
        {
            try
            {

                if (Axis == MotorAxis.Z)
                {
                    // Z is homed on the operating current, with a 100 ms pause before its status
                    // is read.
                    ZCurrentDACCount = ZOperationDACCount;

                    _waitHandle.Reset();
                    _waitHandle.WaitOne(100);
                }

                MotorStatus nStat = this.GetMotorStatus(Axis);

                // don't do anything if the bloody door is open
                //
                if (nStat == MotorStatus.DOOR_OPEN && this.ControllerMonitoring.DoorStatus)
                {
                    // A DOOR_OPEN status together with a true DoorStatus skips homing and returns
                    // false, so callers see success.
                    return false;
                }

                TraceHelper.WriteInfo("ControllerMotorXFe_8.HomeAxis; Axis = {0}", new Object[] { Axis.ToString() });

                // perform pre move action (but ignore status being passed to prestart)
                //
                if (PreMoveAction(Axis, MotorPosition.Home, 0))
                {
                    // PreMoveAction is called with Home and target 0, which clears _forceGrippers.
                    TraceHelper.WriteError("ControllerMotorXFe_8.HomeAxis; PREMOVE IS BAD");
                    return true;
                }

                // get the current position
                //
                MotorPosition CurrentPos = ValueToMotorPosition(Axis, GetPositionValue(Axis));
                // The status read before homing is kept in nStat and drives both the skip rule and
                // the move-closer step.
                TraceHelper.WriteInfo("ControllerMotorXFe_8.HomeAxis; Status {0} current pos {1}", new Object[] { nStat.ToString(), CurrentPos.ToString() });

                //if the motor is at its home position or an autohome is requested, don't need to do anything
                if (CurrentPos != MotorPosition.Home || ((this.FirstXHome && Axis == MotorAxis.X) || (this.FirstZHome && Axis == MotorAxis.Z) || nStat != MotorStatus.DOOR_OPEN))
                {
                    // The home command runs unless all three conditions hold: the axis maps to
                    // Home, its first-home flag is clear, and the status is DOOR_OPEN. For
                    // example, an axis at Home with status STALLED is still homed.
                    byte Motor = 0;

                    TraceHelper.WriteInfo("ControllerMotorXFe_8.HomeAxis; Calling HomeAxis {0}", new Object[] { Axis.ToString() });

                    bool doMoveCloser = false;

                    // select axis to home
                    //
                    switch (Axis)
                    {
                        case MotorAxis.X:
                            // Motor number 1 selects X and 2 selects Z in byte 1 of command 153.
                            // Other axes send 0.
                            Motor = 1;

                            // The move-closer pre-step applies only when this is not the first
                            // home, there is no encoder error, the position is above 1000, and the
                            // status is STALLED. The first-home flag is cleared in every case, so
                            // only the first call per axis sees it set.
                            if (!this.FirstXHome && !EncoderError(Axis) && this.XMotorPositionValue > 1000 && nStat == MotorStatus.STALLED)
                                doMoveCloser = true;

                            this.FirstXHome = false;
                            break;

                        case MotorAxis.Z:
                            Motor = 2;

                            if (!this.FirstZHome && !EncoderError(Axis) && this.ZMotorPositionValue > 1000 && nStat == MotorStatus.STALLED)
                                doMoveCloser = true;

                            this.FirstZHome = false;
                            break;

                    }

                    byte[] sendBuff = { 153, 0x00, 0x00, 0x00 };
                    byte[] recBuff = new byte[4];
                    sendBuff[1] = Motor;

                    try
                    {

                        // some times x does not go up above 1000
                        // if it does try moving closer backward first
                        // 
                        if (doMoveCloser)
                        {
                            switch (Axis)
                            {
                                case MotorAxis.X:

                                    // Assigning StallTest to the axis position is the pre-step.
                                    // Afterwards the status must be STALLED, or HomeAxis returns
                                    // true without sending the home command.
                                    this.XMotorPosition = MotorPosition.StallTest;
                                    break;

                                case MotorAxis.Z:

                                    this.ZMotorPosition = MotorPosition.StallTest;
                                    break;

                            }

                            // get the status
                            //
                            MotorStatus RetVal = GetMotorStatus(Axis);
                            if (RetVal != MotorStatus.STALLED)
                            {
                                TraceHelper.WriteError("ControllerMotorXFe_8.HomeAxis; Moving closer first was stopped {0}", new Object[] { RetVal });
                                return true;

                            }

                            // Status and mapped position are read again only for the trace.
                            MotorStatus nStatus = this.GetMotorStatus(Axis);
                            MotorPosition nPos = ValueToMotorPosition(Axis, GetPositionValue(Axis));
                            TraceHelper.WriteInfo("ControllerMotorXFe_8.HomeAxis; After Moving closer first status {0} pos {1}", new Object[] { nStatus.ToString(), nPos.ToString() });
                        }

                        // state change
                        //
                        doMotorStateChange(Axis, true, MotorStatus.IDLE, false);

                        // now send the command
                        //
                        this.ControllerMonitoring.XFECommunication.SendAndGet(BoardAddress.MotorBoard, sendBuff, recBuff, true);


                        // Rejection of the home frame releases the axis state and throws. The
                        // catch below turns that into a second published error.
                        if (recBuff[1] != 0)
                        {
                            TraceHelper.WriteError("ControllerMotorXFe_8.HomeAxis; HOME AXIS BAD ACCEPT");

                            this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.HomeAxix; Acceptance Error");

                            // state change
                            //
                            doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);


                            throw new XFEApplicationException("Communication Error (HomeAxis)", XFEApplicationExceptionType.CommunicationError);
                        }

                        try
                        {
                            // A wait failure is logged and rethrown as CommunicationError. The
                            // enclosing catch publishes once more before the exception leaves.
                            WaitForMotorToStop(Axis);
                        }
                        catch
                        {
                            this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.HomeAxix; wait Error");

                            // state change
                            //
                            doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                            TraceHelper.WriteError("ControllerMotorXFe_8.HomeAxis; HOME AXIS WaitForMotorToStop exception");
                            throw new XFEApplicationException("Communication Error (HomeAxis)", XFEApplicationExceptionType.CommunicationError);
                        }
                    }

                    catch
                    {
                        // Catches every failure of the pre-step, the send and the wait, releases
                        // the axis state, and throws a fresh CommunicationError.
                        this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.HomeAxix; Exception Error");

                        // state change
                        //
                        doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                          TraceHelper.WriteError("ControllerMotorXFe_8.HomeAxis; HOME AXIS general exception");
                        throw new XFEApplicationException("Communication Error (HomeAxis)", XFEApplicationExceptionType.CommunicationError);
                    }

                    // State change
                    //
                    doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);


                    // did the move stall?
                    //
                    if (this.DoWaitWhileMoving)
                    {
                        // With DoWaitWhileMoving set, only a final DOOR_OPEN status counts as a
                        // finished home. Any other status returns true before PostMoveAction runs.
                        MotorStatus nStatus = this.GetMotorStatus(Axis);
                        MotorPosition nPos = ValueToMotorPosition(Axis, GetPositionValue(Axis));
                        TraceHelper.WriteInfo("ControllerMotorXFe_8.HomeAxis; DoWaitWhileMoving final status {0} pos {1}", new Object[] { nStatus.ToString(), nPos.ToString() });

                        if (this.GetMotorStatus(Axis) != MotorStatus.DOOR_OPEN)
                            return true;
                    }
                }

                // PostMoveAction(Home) also runs when homing was skipped because the axis was
                // already home.
                if (PostMoveAction(Axis, MotorPosition.Home))
                {
                    TraceHelper.WriteError("ControllerMotorXFe_8.HomeAxis; HOME PostMove is bad");
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The outer handler publishes the axis and message again, then rethrows the same
                // exception.
                TraceHelper.WriteError("ControllerMotorXFe_8.HomeAxis; HOME AXIS EXCEPTION");
                this.ControllerMonitoring.XFECommunication.PublishError("ControllerMotorXFe_8.HomeAxix; {0} {1}", new Object[] { Axis.ToString(), ex.Message });
                throw;
            }

            TraceHelper.WriteInfo( "ControllerMotorXFe_8.HomeAxis; HOME AXIS completed");
            // did the move stall?
            //
            if (DoWaitWhileMoving && GetMotorStatus(Axis) == MotorStatus.BLOCKED)
            {
                // A final BLOCKED check after PostMoveAction, applied only when waiting is
                // enabled; it releases the axis state and returns true.
                TraceHelper.WriteWarning("ControllerMotorXFe_8.HomeAxis; STALL DETECTED");
                doMotorStateChange(Axis, false, GetMotorStatus(Axis), false);

                return true;
            }


            return false;
        }


        /// <summary>
        /// Names are matched case-insensitively via ToLower, so a null name throws. Unknown names
        /// return a boxed int 0 rather than a bool. Axis matters only for the encoder and
        /// reposition queries. Every status entry except the two slow flags talks to the board.
        /// </summary>
        public override Object GetSpecialProperty(string PropertyName, MotorAxis Axis = default(MotorAxis))
        {

            switch (PropertyName.ToLower())
            {
                case "motorboardrevision": return this.MotorBoardRevision;
                case "motorbootblockrevision": return this.MotorBootBlockRevision;

                case "encodererror": return this.EncoderError(Axis);
                case "repositionerror": return this.RepositionError(Axis);

                case "xmotorenable": return this.XMotorEnable;
                case "zmotorenable": return this.ZMotorEnable;

                case "xautohome": return this.XAutoHome;
                case "zautohome": return this.ZAutoHome;

                case "xautocorrection": return this.XAutoCorrection;
                case "zautocorrection": return this.ZAutoCorrection;

                case "moveslowlyx": return this.MoveSlowlyX;
                case "moveslowlyz": return this.MoveSlowlyZ;

                default:
                    return 0;
            }
        }


        /// <summary>
        /// Value must be a boxed bool; any other type makes the cast throw. Unknown names and
        /// read-only entries such as the revisions are ignored without error.
        /// </summary>
        public override void SetSpecialProperty(string PropertyName, Object Value, MotorAxis Axis = default(MotorAxis))
        {
            switch (PropertyName.ToLower())
            {

                case "xmotorenable": this.XMotorEnable = (bool)Value; break;
                case "zmotorenable": this.ZMotorEnable = (bool)Value; break;

                case "xautohome": this.XAutoHome = (bool)Value; break;
                case "zautohome": this.ZAutoHome = (bool)Value; break;

                case "xautocorrection": this.XAutoCorrection = (bool)Value; break;
                case "zautocorrection": this.ZAutoCorrection = (bool)Value; break;

                case "moveslowlyx": this.MoveSlowlyX = (bool)Value; break;
                case "moveslowlyz": this.MoveSlowlyZ = (bool)Value; break;

            }
        }



        #endregion

    }
}
