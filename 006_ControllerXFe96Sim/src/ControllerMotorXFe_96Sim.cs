/*
 * Simulates the motor controller for this model. Z stall and operation DAC counts are stored in
 * the instrument configuration, in separate slots picked by motor type, and each write saves the
 * configuration. The motor type reported and accepted depends on the firmware revision of the
 * monitoring communication. PreMoveAction and PostMoveAction wrap each move: they block moves on
 * door or cover status and drive the stripper flag on the monitoring simulation, with
 * _engageStripper telling the post-move hook whether this move opened the stripper.
 */
using XFE.Infrastructure.Instrument.Controller;
using ControllerBase;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;
using Xfe.Instrument.Controller.Exceptions;
using Xfe.Instrument.Controller.Enums;
using XFE.Client.Domain;

namespace Controller.XFe_96Sim
{
	public class ControllerMotorXFe_96Sim : ControllerMotorSimulationBase
	{
		/// <summary>
		/// Set in PreMoveAction when a Z move switched the stripper on, so PostMoveAction knows to
		/// switch it off again.
		/// </summary>
		private bool _engageStripper;

		private MotorType _motorType;

		public ControllerMotorXFe_96Sim(
			    IControllerMonitoring InstrMon, IConfigurationService configurationService) 
			: base(InstrMon,configurationService)
		{
			_engageStripper = false;
			// Stored type starts as Fe96; it is only reported once firmware is above 0.72.
			_motorType = MotorType.Fe96;
		}

	    public override int ZStallDACCount
	    {
	        get
	        {
                // Fe96_New keeps its own stall current in zNewStallCurrent; every other type,
                // including both Advanced_I kinds, shares zStallCurrent.
                if (MotorType == MotorType.Fe96_New) 
                    return InstrumentConfigurationData.CurrentSettings.zNewStallCurrent;
                else
                    return InstrumentConfigurationData.CurrentSettings.zStallCurrent;
	        }
            set
	        {
                if (MotorType == MotorType.Fe96_New)
                    InstrumentConfigurationData.CurrentSettings.zNewStallCurrent = value;
                else
                    InstrumentConfigurationData.CurrentSettings.zStallCurrent = value;
                // Every assignment persists the whole configuration immediately.
                SaveInstrumentConfigurationData();
            }
        }

        public override int ZOperationDACCount
        {
            get
            {
                if (MotorType == MotorType.Fe96_New)
                    return InstrumentConfigurationData.CurrentSettings.zNewOperationCurrent;
                else
                    return InstrumentConfigurationData.CurrentSettings.zOperationCurrent;
            }
            set
            {
                if (MotorType == MotorType.Fe96_New)
                    InstrumentConfigurationData.CurrentSettings.zNewOperationCurrent = value;
                else
                    InstrumentConfigurationData.CurrentSettings.zOperationCurrent = value;
                SaveInstrumentConfigurationData();
            }
        }

        
	    public override MotorType MotorType
		{
            get
            {
                // On firmware 0.72 or lower this reports Fe96 whatever was stored, so the DAC
                // properties then use the non-New slots.
                if (((ControllerMonitoring.XFECommunication.FirmwareRevision > 0.72)))
                    return _motorType;
                else
                    return MotorType.Fe96;
            }
            set
            {
                // Only the four listed types are accepted; any other throws before the firmware
                // check.
                if ((value != MotorType.Fe96) && (value != MotorType.Fe96_New) && (value != MotorType.Advanced_I) && (value != MotorType.Advanced_I_New))
                    throw new XFEApplicationException("Invalid Motor Type",XFEApplicationExceptionType.XFE_INVALID_VALUE);
                // On firmware 0.72 or lower a valid value is accepted but not stored.
                if (((ControllerMonitoring.XFECommunication.FirmwareRevision > 0.72)))
                    _motorType = value;          
            }
        }
        
        /// <summary>
        /// Returns true to stop the move when the base stops it, when the door is open for a Z
        /// move, or when CoverStatus is true; otherwise it adjusts the stripper flag and returns
        /// false. ControllerMonitoring is cast to the XFe_96Sim monitoring simulation, so any other
        /// monitor type throws InvalidCastException.
        /// </summary>
        public override bool PreMoveAction(MotorAxis Axis, MotorPosition Position, long PositionToGo)
		{
			// Default action if nothing else is done in derived class
			if (base.PreMoveAction(Axis, Position, PositionToGo))
				return true;
			// if door is open move z axis is forbidden
			if ((ControllerMonitoring.DoorStatus) && (Axis == MotorAxis.Z))
				return true;
			// if cover is not on, move is not allowed
		    if ((((XFe_96Sim.ControllerMonitoringXFe_96Sim) ControllerMonitoring)).CoverStatus)
                return true;			
			// process motion
			_engageStripper = false;
			// With _engageStripper cleared just above, only a Z move that opens the stripper below
			// leaves it set for PostMoveAction.
			switch (Axis)				// if x is in the process of move always disengage to strip
			{
				case MotorAxis.X:
					// An X move always leaves the stripper off.
					if ((((XFe_96Sim.ControllerMonitoringXFe_96Sim)ControllerMonitoring)).StripperStatus)
					    (((XFe_96Sim.ControllerMonitoringXFe_96Sim)ControllerMonitoring)).StripperStatus = false;
					break;
				case MotorAxis.Z:                 // stripper operation during move from home to top of the rack
                    // The stripper opens only when gripper, gripper sensors and stripper are all
                    // off and Z is not at encoder tick 0; e.g. with Z at 0 nothing changes.
                    long currentEncoderTickValue = ZMotorPositionValue;
                    if ((!(((XFe_96Sim.ControllerMonitoringXFe_96Sim) ControllerMonitoring)).GripperStatus) &&
                        (!(((XFe_96Sim.ControllerMonitoringXFe_96Sim) ControllerMonitoring)).GripperSensors) &&
                        (!(((XFe_96Sim.ControllerMonitoringXFe_96Sim) ControllerMonitoring)).StripperStatus) &&
                        ((currentEncoderTickValue != 0))) 
                    {
                        // stripper is off , gripper off , gripper sensors off and stripper is trying to go up and move not stopped at the top ,then open strippper
                        ((XFe_96Sim.ControllerMonitoringXFe_96Sim)ControllerMonitoring).StripperStatus = true;
                        _engageStripper = true;
                    }
                    break;
			}
			return false;
		}
		public override bool PostMoveAction(MotorAxis Axis, MotorPosition Position)
		{
			if (base.PostMoveAction(Axis, Position))
				return true;
            // The stripper is closed afterwards only when this move opened it and the move waited
            // for completion; on a non-waiting move the flag and the stripper stay on after the
            // move.
            if (_engageStripper && DoWaitWhileMoving)
            {
                _engageStripper = false;
                ((XFe_96Sim.ControllerMonitoringXFe_96Sim)ControllerMonitoring).StripperStatus = false;
            }
			return false;
		}
	    
	}
}
