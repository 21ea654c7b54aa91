/*
 * Holds the last reported tray state (status code, error flag, door-open flag and description) and
 * publishes a DeviceStatusChange on the Prism DeviceStatusChangeEvent_BG event only when a
 * SetStatus call changes at least one of those values. The published change is tagged with
 * MotorAxis.X and carries the status that was passed in.
 */
using System;
using XFE.Client.Domain;
using XFE.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using System.Text;


namespace ControllerBase
{
    public class CXFETrayMonitor
    {
        DeviceStatusChangeEventType _Status;
        bool _Error;
        bool _DoorOpen;
        string _Description;

        IEventAggregator EventAggregator;

        public CXFETrayMonitor(IEventAggregator eventAggregator)
        {
            // Starts as Open_Tray_OK with description "OK", so a first SetStatus that repeats
            // exactly these values with both flags false publishes nothing.
            _Status = DeviceStatusChangeEventType.Open_Tray_OK;
            _Error = false;
            _DoorOpen = false;
            _Description = "OK";

            EventAggregator = eventAggregator;
        }



        public DeviceStatusChangeEventType Status
        {
            get { return _Status; }
        }

        public bool Error
        {
            get { return _Error; }
        }

        public bool DoorOpen
        {
            get { return _DoorOpen; }
        }

        public string Description
        {
            get { return _Description; }
        }

        /// <summary>
        /// Every differing field is stored and one publish follows; a call that changes only the
        /// description, for example "OK" to another text, still publishes, carrying the unchanged
        /// status.
        /// </summary>
        public void SetStatus(DeviceStatusChangeEventType Status, bool Error, bool DoorOpen, string Description)
        {
            bool doit = false;

            if (_Status != Status)
            {
                _Status = Status;
                doit = true;
            }
            if (_Error != Error)
            {
                _Error = Error;
                doit = true;
            }
            if (_DoorOpen != DoorOpen)
            {
                _DoorOpen = DoorOpen;
                doit = true;
            }
            // The static string.Equals compares by value and treats two nulls as equal, so a null
            // description neither throws nor publishes repeatedly.
            if (!string.Equals(_Description, Description))
            {
                _Description = Description;
                doit = true;
            }

            if (doit == true)
            {
                doTrayStateChange(Status);
            }
        }


        /// <summary>
        /// Performs no change check itself, so calling it directly always publishes, tagged with
        /// MotorAxis.X.
        /// </summary>
        public void doTrayStateChange(DeviceStatusChangeEventType Status)
        {
            StringBuilder s = new StringBuilder();
           s.AppendLine("XFECoreInternal.myControllerStateChangedHandler "
                 + DateTime.Now.ToString()
                 + " " + (System.Threading.Thread.CurrentThread.Name == null ? "<null>" : System.Threading.Thread.CurrentThread.Name.ToString())
                 + " " + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
           s.AppendLine(" State " + Status.ToString());

            EventAggregator.GetEvent<DeviceStatusChangeEvent_BG>().Publish(new DeviceStatusChange(MotorAxis.X, Status));
        }

    }
}
