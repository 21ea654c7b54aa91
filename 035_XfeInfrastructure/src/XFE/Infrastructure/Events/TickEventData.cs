using XFECore;

namespace XFE.Infrastructure.Events
{
    /// <summary>A new measurement tick of the plate.</summary>
    public class TickEventData
    {
        public CXFE_PlateTickData Data { get; set; }

        public bool FirstTick { get; set; }

        public bool CalibrationTick { get; set; }
    }
}
