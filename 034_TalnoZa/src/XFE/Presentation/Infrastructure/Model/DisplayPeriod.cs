/*
 * Holds the values a protocol period shows in the display. Start, HasOccurred, IsEstimated and
 * LabelMargin raise a property-changed notification on every set, even when the value is
 * unchanged, so bindings to them update. The other properties are plain auto-properties that raise
 * nothing, so a binding to them is not told of later changes.
 */
using System.Windows;
using Microsoft.Practices.Prism.ViewModel;
using XFE.Infrastructure.Interfaces;

namespace XFE.Presentation.Infrastructure.Model
{
    /// <summary>The members the measurement and injection periods share.</summary>
    public abstract class DisplayPeriod : NotificationObject, IDisplayPeriod
    {
        private double _start;
        private bool _hasOccurred;
        private bool _isEstimated;
        private Thickness _labelMargin;

        public int ProtocolIndex { get; set; }
        public int CycleCommand { get; set; }
        public string DisplayName { get; set; }
        public int DisplayIndex { get; set; }
        public int IndexPosition { get; set; }
        public string Name { get; set; }
        public double Duration { get; set; }
        public object Tag { get; set; }
        public string Description { get; set; }

        public double Start
        {
            get { return _start; }
            set { _start = value; RaisePropertyChanged(() => Start); }
        }

        public bool HasOccurred
        {
            get { return _hasOccurred; }
            set { _hasOccurred = value; RaisePropertyChanged(() => HasOccurred); }
        }

        public bool IsEstimated
        {
            get { return _isEstimated; }
            set { _isEstimated = value; RaisePropertyChanged(() => IsEstimated); }
        }

        public Thickness LabelMargin
        {
            get { return _labelMargin; }
            set { _labelMargin = value; RaisePropertyChanged(() => LabelMargin); }
        }
    }
}
