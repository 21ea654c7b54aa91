/*
 * Carries an application error raised by the controller: the message text and its
 * XFEApplicationExceptionType, both set once in the constructor and read-only afterwards.
 */
using System;
using Xfe.Instrument.Controller.Enums;

namespace XFE.Infrastructure.Events
{
    /// <summary>An application error the controller reports.</summary>
    public class XFEApplicationExceptionEventArgs : EventArgs
    {
        public XFEApplicationExceptionEventArgs(string message, XFEApplicationExceptionType type)
        {
            Message = message;
            Type = type;
        }

        public string Message { get; private set; }

        public XFEApplicationExceptionType Type { get; private set; }
    }
}
