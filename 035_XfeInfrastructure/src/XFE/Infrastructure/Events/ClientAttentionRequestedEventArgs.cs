using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>A request for the user's attention: what is asked, the text shown, and whether Cancel is offered.</summary>
    public class ClientAttentionRequestedEventArgs : EventArgs
    {
        public ClientAttentionRequestedEventArgs(ClientAttentionRequest request, string message = "", bool showCancel = false, bool runningTests = false, string qualifier = null)
        {
            ClientAttentionRequest = request;
            MessageText = message;
            ShowCancel = showCancel;
            IsTestMessage = runningTests;
            ExtraMessage = qualifier;
        }

        public ClientAttentionRequest ClientAttentionRequest { get; private set; }

        public string MessageText { get; private set; }

        public bool ShowCancel { get; private set; }

        /// <summary>True when a diagnostic test asks.</summary>
        public bool IsTestMessage { get; private set; }

        /// <summary>What qualifies the request ("Maintenance", an expiry date, ...).</summary>
        public string ExtraMessage { get; private set; }
    }
}
