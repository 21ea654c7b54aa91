using XFE.Infrastructure.Events;

namespace ControllerBase
{
    /// <summary>
    /// Base of the motor sub-controllers: the door-close countdown and motor state events XFeControllerBase listens to.
    /// </summary>
    public abstract class ControllerMotorBase
    {
        public delegate void AutomaticDoorCloseEventHandler(object sender, AutomaticDoorCloseEventArgs args);
        public event AutomaticDoorCloseEventHandler AutomaticDoorCloseEvent;

        public delegate void MotorStateChangeEventHandler(object sender, MotorStateChangeEventArgs args);
        public event MotorStateChangeEventHandler MotorStateEvent;
    }
}
