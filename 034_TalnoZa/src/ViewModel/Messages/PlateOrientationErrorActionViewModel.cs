using System.ComponentModel.Composition;

namespace TalnoZa.ViewModel.Messages
{
    /// <summary>Notification: The plate may be loaded the wrong way round.</summary>
    [Export(typeof(PlateOrientationErrorActionViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PlateOrientationErrorActionViewModel : MessagesBaseViewModel
    {
    }
}
