/*
 * Carries a communication error raised by the instrument controller: the message text and its
 * XFEInstrumentControllerExceptionType, both set once in the constructor and read-only afterwards.
 */
using System;
using Xfe.Instrument.Controller.Enums;

namespace XFE.Infrastructure.Events
{
    /// <summary>A communication error the controller reports.</summary>
    public class XFEInstrumentControllerExceptionEventArgs : EventArgs
    {
        public XFEInstrumentControllerExceptionEventArgs(string message, XFEInstrumentControllerExceptionType type)
        {
            Message = message;
            Type = type;
        }

        public string Message { get; private set; }

        public XFEInstrumentControllerExceptionType Type { get; private set; }
    }
}
