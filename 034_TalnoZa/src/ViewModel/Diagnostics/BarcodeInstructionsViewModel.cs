/*
 * MEF-exported barcode instructions view model whose NextViewModel override returns null, naming
 * no following view model.
 */
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel.Diagnostics
{
    [Export(typeof(BarcodeInstructionsViewModel))]
    public class BarcodeInstructionsViewModel : TalnoZaViewModelBase
    {
        protected override TalnoZaViewModelBase NextViewModel => null;
    }
}
