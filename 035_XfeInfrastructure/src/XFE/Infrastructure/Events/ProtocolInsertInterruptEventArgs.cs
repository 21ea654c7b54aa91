namespace XFE.Infrastructure.Events
{
    /// <summary>A pause inserted into a running protocol: where, and how much later.</summary>
    public class ProtocolInsertInterruptEventArgs
    {
        public int ProtocolIndex { get; set; }

        public int LoopPosition { get; set; }

        public int TimeDelta { get; set; }
    }
}
