using System.ComponentModel.Composition;
using XFE.Infrastructure.Commands;

namespace TalnoZa.ViewModel.Messages
{
    /// <summary>
    /// The result of a system or consumable check, or the warning that the checks are being skipped, shown in a child
    /// window. The caller reads Continue after the window closes: true when the user chose to go on.
    /// </summary>
    [Export(typeof(TestResultViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TestResultViewModel : TalnoZaViewModelBase
    {
        private TestResultType _resultType = TestResultType.Unknown;

        public TestResultViewModel()
        {
            ContinueCommand = new RelayCommand(ExecuteContinue);
        }

        public TestResultType ResultType
        {
            get { return _resultType; }
            set
            {
                _resultType = value;
                RaisePropertyChanged(() => ResultType);
                RaisePropertyChanged(() => Title);
                RaisePropertyChanged(() => Message);
            }
        }

        /// <summary>True on the first-start wizard, false inside Settings.</summary>
        public bool FirstUse { get; set; }

        /// <summary>How many tests the result covers.</summary>
        public int NumberOfTestsToInclude { get; set; }

        public bool Continue { get; private set; }

        public string Title
        {
            get { return GetUIString(ResultType + "_Title"); }
        }

        public string Message
        {
            get { return GetUIString(ResultType + "_Message"); }
        }

        public RelayCommand ContinueCommand { get; private set; }

        private void ExecuteContinue(object arg)
        {
            Continue = true;
            CloseCurrentWindowCommand.Execute(null);
        }

        protected override TalnoZaViewModelBase NextViewModel => null;
    }
}
