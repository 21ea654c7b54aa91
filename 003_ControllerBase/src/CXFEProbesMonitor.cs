/*
 * Tracks the last reported probe state (status code, error flag, cartridge-loaded flag and
 * description) and publishes a DeviceStatusChange on the Prism DeviceStatusChangeEvent_BG event
 * when that state changes. SetStatus and SetCartridgeStatus compare the incoming values with the
 * stored fields, write back only those that differ, and raise one publish per call if anything
 * moved. Repeating an identical call publishes nothing, so subscribers see transitions rather than
 * every report.
 */
using System;
using XFE.Client.Domain;
using XFE.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using System.Text;


namespace ControllerBase
{
    public class CXFEProbesMonitor
    {
        DeviceStatusChangeEventType _Status;
        bool _Error;
        bool _CartridgeLoaded;
        string _Description;

        IEventAggregator EventAggregator;


        public CXFEProbesMonitor(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
            // Starts as Probe_Not_Found with an empty description, so the first SetStatus carrying
            // any other status or a non-empty description publishes.
            _Status = DeviceStatusChangeEventType.Probe_Not_Found;
            _Error = false;
            _CartridgeLoaded = false;
            _Description = "";
        }

        public DeviceStatusChangeEventType Status
        {
            get { return _Status; }
        }

        public bool Error
        {
            get { return _Error; }
        }

        public bool CartridgeLoaded
        {
            get { return _CartridgeLoaded; }
        }

        public string Description
        {
            get { return _Description; }
        }

        /// <summary>
        /// Each of the four fields is compared on its own and any mismatch leads to a single
        /// publish; for example, passing the stored status with Error flipped from false to true
        /// updates _Error and publishes once, carrying the unchanged status.
        /// </summary>
        public void SetStatus(DeviceStatusChangeEventType Status, bool Error, bool CartridgeLoaded, string Description)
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
            if (_CartridgeLoaded != CartridgeLoaded)
            {
                _CartridgeLoaded = CartridgeLoaded;
                doit = true;
            }
            // The static string.Equals treats two nulls as equal and null against text as
            // different, so a null description is stored without throwing.
            if (!string.Equals(_Description, Description))
            {
                _Description = Description;
                doit = true;
            }

            if (doit == true)
            {
                doProbesStateChange(Status);
            }
        }

        /// <summary>
        /// Touches only the cartridge flag and leaves _Status as it was; the published code is
        /// Probes_Cartridge_Loaded or Probes_Cartridge_Unloaded rather than the stored status.
        /// </summary>
        public void SetCartridgeStatus(bool CartridgeLoaded)
        {
            bool doit = false;
            if (_CartridgeLoaded != CartridgeLoaded)
            {
                _CartridgeLoaded = CartridgeLoaded;
                doit = true;
            }

            if (doit == true)
            {
                if (_CartridgeLoaded == true)
                    doProbesStateChange(DeviceStatusChangeEventType.Probes_Cartridge_Loaded);
                else
                    doProbesStateChange(DeviceStatusChangeEventType.Probes_Cartridge_Unloaded);
            }
        }

        /// <summary>
        /// Publishes against MotorAxis.Z with whatever status is passed and does no change check of
        /// its own, so a direct call always notifies subscribers.
        /// </summary>
        public void doProbesStateChange(DeviceStatusChangeEventType Status)
        {
            StringBuilder s = new StringBuilder();
           s.AppendLine("XFECoreInternal.myControllerStateChangedHandler "
                 + DateTime.Now.ToString()
                 + " " + (System.Threading.Thread.CurrentThread.Name == null ? "<null>" : System.Threading.Thread.CurrentThread.Name.ToString())
                 + " " + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
           s.AppendLine(" State " + Status.ToString());


            EventAggregator.GetEvent<DeviceStatusChangeEvent_BG>().Publish(new DeviceStatusChange(MotorAxis.Z, Status));
        }


    }
}
