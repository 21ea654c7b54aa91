/*
 * Event data naming the port that was just injected; the port is fixed at construction.
 */
using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>A port has been injected.</summary>
    public class ControllerNewInjectionEventArgs : EventArgs
    {
        public ControllerNewInjectionEventArgs(int port)
        {
            Port = port;
        }

        public int Port { get; private set; }
    }
}
