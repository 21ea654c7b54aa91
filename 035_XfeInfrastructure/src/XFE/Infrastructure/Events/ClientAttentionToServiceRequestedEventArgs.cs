using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>A question from a service to the user (an update is ready, ...): the button labels and what each does.</summary>
    public class ClientAttentionToServiceRequestedEventArgs : ClientAttentionRequestedEventArgs
    {
        public ClientAttentionToServiceRequestedEventArgs(ClientAttentionRequest request, string message, bool showCancel, bool isTestMessage, object data)
            : base(request, message, showCancel, isTestMessage)
        {
            Data = data;
        }

        /// <summary>Given to YesCommand or NoCommand.</summary>
        public object Data { get; private set; }

        public string PositiveButtonLabel { get; set; }
        public string NegativeButtonLabel { get; set; }
        public Action<object> YesCommand { get; set; }
        public Action<object> NoCommand { get; set; }
    }
}
