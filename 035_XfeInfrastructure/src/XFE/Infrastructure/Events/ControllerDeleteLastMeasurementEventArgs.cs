using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>The last measurement is to be dropped from the assay.</summary>
    public class ControllerDeleteLastMeasurementEventArgs : EventArgs
    {
        public ControllerDeleteLastMeasurementEventArgs(int measureIndex)
        {
            MeasureIndex = measureIndex;
        }

        public int MeasureIndex { get; private set; }
    }
}
