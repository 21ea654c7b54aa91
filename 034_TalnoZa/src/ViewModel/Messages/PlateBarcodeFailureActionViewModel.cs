using System.ComponentModel.Composition;

namespace TalnoZa.ViewModel.Messages
{
    /// <summary>Notification: The plate barcode reader could not be reached.</summary>
    [Export(typeof(PlateBarcodeFailureActionViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PlateBarcodeFailureActionViewModel : MessagesBaseViewModel
    {
    }
}
