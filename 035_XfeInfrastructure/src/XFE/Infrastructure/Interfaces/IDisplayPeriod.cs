using System.ComponentModel;
using System.Windows;

namespace XFE.Infrastructure.Interfaces
{
    /// <summary>A period of the run shown on the chart (a measurement cycle or an injection), in minutes from the start.</summary>
    public interface IDisplayPeriod : INotifyPropertyChanged
    {
        /// <summary>The instruction's position in the protocol.</summary>
        int ProtocolIndex { get; }

        /// <summary>The cycle of the instruction; -1 for an injection.</summary>
        int CycleCommand { get; }

        double Start { get; set; }

        double Duration { get; }

        bool HasOccurred { get; set; }

        /// <summary>True while Start is an estimate; false once the period has taken place.</summary>
        bool IsEstimated { get; set; }

        Thickness LabelMargin { get; }

        string Description { get; }
    }
}
