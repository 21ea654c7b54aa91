/*
 * Bindable calibration result for one analyte, where Analyte raises a change notification only
 * when the name actually changes.
 */
using Microsoft.Practices.Prism.ViewModel;
 
namespace TalnoZa.ViewModel.Runtime
{
    public class AnalyteCalibrationData : NotificationObject
    {
        private string _analyte;
        public string Analyte
        {
            get { return _analyte; }
            set
            {
                if (_analyte != value)
                {
                    _analyte = value;
                    RaisePropertyChanged(() => Analyte);
                }
            }
        }
        /// <summary>
        /// Starts at -1 until a result is assigned, and the setter notifies even when the same
        /// value is assigned again.
        /// </summary>
        private int _quality = -1;
        public int Quality
        {
            get { return _quality; }
            set
            {
                _quality = value;
                RaisePropertyChanged(() => Quality);
            }
        }
    }
}
