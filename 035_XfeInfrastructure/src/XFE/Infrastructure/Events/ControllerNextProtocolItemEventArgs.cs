/*
 * Wraps the status of the protocol step that has just started, such as a
 * CControllerProtocolItemStatus. The status is fixed at construction.
 */
using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>A protocol step has started.</summary>
    public class ControllerNextProtocolItemEventArgs : EventArgs
    {
        public ControllerNextProtocolItemEventArgs(IControllerProtocolItemStatus protocolItemStatus)
        {
            ProtocolItemStatus = protocolItemStatus;
        }

        public IControllerProtocolItemStatus ProtocolItemStatus { get; private set; }
    }
}
