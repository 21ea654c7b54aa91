using System.ComponentModel.Composition;

namespace TalnoZa.ViewModel.Messages
{
    /// <summary>Notification: The cartridge barcode reader could not be reached.</summary>
    [Export(typeof(CartridgeBarcodeFailureActionViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class CartridgeBarcodeFailureActionViewModel : MessagesBaseViewModel
    {
    }
}
