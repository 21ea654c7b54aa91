/*
 * View model for a result dialog that adds only a change-notifying pass/fail flag to the inherited
 * save-and-send behaviour, and names no following view.
 */
using System.ComponentModel.Composition;

namespace TalnoZa.ViewModel.Diagnostics
{
    [Export(typeof(DiagnosticTestResultDialogViewModel))]
    public class DiagnosticTestResultDialogViewModel : SaveSendViewModelBase
    {
        public DiagnosticTestResultDialogViewModel()
        {
        }

        private bool _isFail;
        public bool IsFail
        {
            get
            {
                return _isFail;
            }
            set
            {
                _isFail = value;
                RaisePropertyChanged(() => IsFail);

            }
        }

        /// <summary>
        /// Returning null means no view follows this dialog.
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }
    }
}
