using System.ComponentModel.Composition;

namespace TalnoZa.ViewModel.Messages
{
    /// <summary>Notification: The door closes soon: a countdown notification, closed when the countdown ends.</summary>
    [Export(typeof(DoorClosingTimerViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DoorClosingTimerViewModel : MessagesBaseViewModel
    {
    }
}
