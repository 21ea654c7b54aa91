using System.ComponentModel.Composition;

namespace TalnoZa.ViewModel.Messages
{
    /// <summary>
    /// Progress of a firmware update, shown in a child window while the controller writes the lines of the firmware
    /// file; one instance, fed by the software-version help part and shown by the message panel.
    /// </summary>
    [Export(typeof(UpdatingFirmwareProgressViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class UpdatingFirmwareProgressViewModel : TalnoZaViewModelBase
    {
        private int _linesToWrite;
        private int _linesWritten;

        public int LinesToWrite
        {
            get { return _linesToWrite; }
            set
            {
                _linesToWrite = value;
                RaisePropertyChanged(() => LinesToWrite);
                RaisePropertyChanged(() => PercentCompleted);
            }
        }

        public int LinesWritten
        {
            get { return _linesWritten; }
            set
            {
                _linesWritten = value;
                RaisePropertyChanged(() => LinesWritten);
                RaisePropertyChanged(() => PercentCompleted);
            }
        }

        public int PercentCompleted
        {
            get { return _linesToWrite > 0 ? _linesWritten * 100 / _linesToWrite : 0; }
        }

        protected override TalnoZaViewModelBase NextViewModel => null;
    }
}
