namespace XFE.Infrastructure.Events
{
    /// <summary>A pause taken out of a running protocol.</summary>
    public class ProtocolItemRemoveInterruptEventArgs
    {
        public int ProtocolIndex { get; set; }

        public int LoopPosition { get; set; }
    }
}
