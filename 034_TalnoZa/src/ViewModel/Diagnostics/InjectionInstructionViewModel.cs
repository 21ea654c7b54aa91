/*
 * Exports a diagnostics view model through MEF that adds nothing to its base class and returns
 * null for NextViewModel.
 */
using System.ComponentModel.Composition;

namespace TalnoZa.ViewModel.Diagnostics
{
    [Export(typeof(InjectionInstructionViewModel))]
    public class InjectionInstructionViewModel : TalnoZaViewModelBase
    {
        #region protected properties

        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        #endregion

        #region constructors

        public InjectionInstructionViewModel()
        {

        }
        #endregion
    }
}
