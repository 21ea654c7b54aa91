using System.Collections.Generic;

namespace XFE.Client.Domain.Assay.Protocol
{
    /// <summary>
    /// The protocol of an assay: its instructions in run order.
    /// </summary>
    public class AssayProtocol
    {
        public AssayProtocol()
        {
            Instructions = new List<InstructionBase>();
        }

        public List<InstructionBase> Instructions { get; set; }
    }
}
