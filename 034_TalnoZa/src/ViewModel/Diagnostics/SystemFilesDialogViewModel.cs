/*
 * Dialog view model that only adds a null next view and an empty constructor; all other behaviour
 * comes from SaveSendViewModelBase.
 */
using System.ComponentModel.Composition;

namespace TalnoZa.ViewModel.Diagnostics
{
    [Export(typeof(SystemFilesDialogViewModel))]
    public class SystemFilesDialogViewModel : SaveSendViewModelBase
    {
        public SystemFilesDialogViewModel()
            : base()
        { }

        #region Override Properties

        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        #endregion
    }
}
