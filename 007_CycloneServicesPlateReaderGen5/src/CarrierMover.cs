/*
 * Moves the reader's plate carrier in or out through the shared Gen5Proxy instance and broadcasts
 * each stage as a TrayStatusChange event on the Prism event aggregator. Each move method publishes
 * TrayMoving before the proxy call and then one result event.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events.Cyclone;
using XFE.Infrastructure.Interfaces.Services.Cyclone;

namespace Cyclone.Services.PlateReader.Gen5
{
    public class CarrierMover : IMoveTray
    {
        private IEventAggregator _eventAggregator;

        private IEventAggregator EventAggregator
        {
            get { return _eventAggregator ?? (_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>()); }
        }


        #region Public Methods

        public void TrayOut()
        {
            OnTrayMoved(TrayStatus.TrayMoving);

            // A return of 0 means success. Any other value, for example 1 or -1, is reported as
            // TrayNotDetected, so subscribers never see the numeric code.
            if (Gen5Proxy.Instance.CarrierOut() == 0)
                OnTrayMoved(TrayStatus.TrayOut);
            else
            {
                OnTrayMoved(TrayStatus.TrayNotDetected);
            }
        }

        public void TrayIn()
        {
            OnTrayMoved(TrayStatus.TrayMoving);

            if (Gen5Proxy.Instance.CarrierIn() == 0)
                OnTrayMoved(TrayStatus.TrayIn);
            else
            {
                OnTrayMoved(TrayStatus.TrayNotDetected);
            }
        }


        public void TrayInPlateType(string platetype)
        {
            OnTrayMoved(TrayStatus.TrayMoving);

            // Same flow as TrayIn, but the plate type string is passed through to CarrierInEx.
            if (Gen5Proxy.Instance.CarrierInEx(platetype) == 0)
                OnTrayMoved(TrayStatus.TrayIn);
            else
            {
                OnTrayMoved(TrayStatus.TrayNotDetected);
            }
        }



        public TrayStatus Status { get; }

        #endregion

        #region Support Methods

        public void MoveTray(int position)
        {

        }


        #endregion

        private void OnTrayMoved(TrayStatus stat)
        {
            var args = new TrayMoveEventArgs
            {
                Status = stat
            };

            // Subscribers receive TrayMoving and then the result, both from the same call and in
            // that order.
            EventAggregator.GetEvent<TrayStatusChange>().Publish(args);
        }


    }
}
