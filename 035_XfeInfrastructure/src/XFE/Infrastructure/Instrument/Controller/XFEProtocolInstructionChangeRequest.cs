namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>
    /// A change asked of a running protocol: insert, delete or modify the instruction at InstructionIndex (1-based);
    /// Parameter (and Parameter2) carry the new value, its type depending on ModificationType.
    /// </summary>
    public class XFEProtocolInstructionChangeRequest
    {
        public bool ChangeDone { get; set; }

        public int InstructionIndex { get; set; }

        public ProtocolChangeType Type { get; set; }

        public ModificationType ModificationType { get; set; }

        public object Parameter { get; set; }

        public object Parameter2 { get; set; }
    }
}
