using System;
using System.Collections.Generic;

namespace TorviNia
{
    /// <summary>One reading of the LED tab's channels: when it was taken, and the low- and high-gain ADC values per channel.</summary>
    public struct ChannelData
    {
        public DateTime Time;
        public List<long> Low;
        public List<long> High;
    }
}
