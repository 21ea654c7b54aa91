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
        }

        public int Position { get; set; }
        public string InstructionName { get; set; }
    }
}
