using System.Collections.Generic;

namespace XFE.Client.Domain.Instrument
{
    /// <summary>The EO boards' reference gains, 12 slots per board; NewSave marks the layout saved per board.</summary>
    public class ReferenceGains
    {
        public List<int> referenceGains { get; set; } = new List<int>();

        public bool NewSave { get; set; }
    }
}
