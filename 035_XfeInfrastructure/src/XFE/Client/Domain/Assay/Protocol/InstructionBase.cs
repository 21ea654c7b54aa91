namespace XFE.Client.Domain.Assay.Protocol
{
    /// <summary>
    /// One step of a protocol. Position is 1-based.
    /// </summary>
    public abstract class InstructionBase
    {
        protected InstructionBase()
        {
        }

        protected InstructionBase(InstructionBase source)
        {
            Position = source.Position;
            InstructionName = source.InstructionName;
            IsEnabled = source.IsEnabled;
            IsLocked = source.IsLocked;
            IsHidden = source.IsHidden;
        }

        public int Position { get; set; }
        public string InstructionName { get; set; }
        /// <summary>False for a step the run leaves out.</summary>
        public bool IsEnabled { get; set; } = true;
        /// <summary>True for a step the user may not edit.</summary>
        public bool IsLocked { get; set; }
        /// <summary>True for a step the protocol view does not list.</summary>
        public bool IsHidden { get; set; }
    }
}
