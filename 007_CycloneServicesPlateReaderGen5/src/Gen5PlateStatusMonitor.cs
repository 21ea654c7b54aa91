/*
 * Polls a Gen5 Plate's read status every five seconds and republishes it as a
 * PlateReadStatusEvent. COM errors from the plate are caught and logged on each tick. A plate
 * whose COM object is gone is reported as a completed read.
 */
using System;
using System.Runtime.InteropServices;
using System.Timers;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events.Cyclone;

namespace Cyclone.Services.PlateReader.Gen5
{
    internal class Gen5PlateStatusMonitor : BaseStatusMonitor
    {
        private readonly global::Gen5.Plate _thePlate;

        private void OnPlateReadEvent(global::Gen5.Gen5ReadStatus gr)
        {
			// The cast keeps the numeric value, so PlateReadStatus members must match
			// Gen5ReadStatus values one for one.
			EventAggregator.GetEvent<PlateReadStatusEvent>().Publish(new PlateReadStatusEventArgs() { ReadStatus = (PlateReadStatus)gr });
        }

        #region Constructor

        internal Gen5PlateStatusMonitor(object statusobject) : base(statusobject)
        {
            _thePlate = statusobject as global::Gen5.Plate;
          
            if (_thePlate == null)
            {
                throw new ArgumentException("Gen5PlateStatusMonitor expected a Plate.");
            }
            // This sets only the interval; polling begins when Start is called.
            StatusChecker.Interval = 5000;
        }

        #endregion

        #region Support Methods

        internal override void HandleStatusCheckerEvent(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            try
            {
                OnPlateReadEvent(_thePlate.ReadStatus);
            }
            catch (InvalidComObjectException)
            {
                // The object has been disposed.
                TraceHelper.WriteError("COM object already disposed. Signaling Complete.");
                // The timer is not stopped here, so this completed status is published again on
                // each tick until Stop or Terminate.
                OnPlateReadEvent(global::Gen5.Gen5ReadStatus.eReadCompleted);
            }
            catch (COMException e)
            {
                TraceHelper.WriteError($"While monitoring Plate Status: {e.ErrorCode}, {e.Message}");
            }
            catch (Exception e)
            {
                TraceHelper.WriteError("While monitoring Plate Status: " + e.GetType().Name + ": " + e.Message);
            }
        }

        #endregion
    }
}
