using XFE.Infrastructure.Instrument.Controller;

namespace XFE.Infrastructure.Events
{
    /// <summary>A controller action starting, progressing or ending.</summary>
    public class ControllerActionData
    {
        public ControllerActionStatusType ActionType { get; set; }

        public string Description { get; set; }

        public int Data { get; set; }
    }
}
