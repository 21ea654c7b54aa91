using System;
using System.Timers;
using XFE.Infrastructure.Diagnostics;

namespace Cyclone.Services.PlateReader.Gen5
{
    /// <summary>
    /// Polls the plate being read for the wells whose data has been acquired, and raises
    /// WellDataAcquisitionComplete once the given number of wells (all wells of the read when
    /// none is given) has its data.
    /// </summary>
    internal class WellDataMonitor : BaseStatusMonitor
    {
        private readonly global::Gen5.Plate _thePlate;
        private readonly int _wellCount;

        public bool IsClumpy { get; set; }

        public event EventHandler WellDataAcquisitionComplete;

        internal WellDataMonitor(global::Gen5.Plate plate, int wellCount)
            : base(plate)
        {
            _thePlate = plate;
            _wellCount = wellCount;
            StatusChecker.Interval = 1000;
        }

        public override void Start()
        {
            TraceHelper.WriteInfo($"Watching the data of {(_wellCount > 0 ? _wellCount.ToString() : "all")} wells" + (IsClumpy ? " (clumpy cells)." : "."));
            base.Start();
        }

        internal override void HandleStatusCheckerEvent(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            var expected = _wellCount > 0 ? _wellCount : _thePlate.WellsInRead;
            if (_thePlate.WellsAcquired >= expected)
            {
                WellDataAcquisitionComplete?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
