/*
 * Application-level instrument error that pairs a message with an XFEApplicationExceptionType
 * category. The message goes to the ApplicationException base and is also kept in a field behind a
 * hiding Message property, so the base and derived views return the same text. ToString is
 * overridden to yield only a label for the category, without message or stack trace.
 */
using System;
using Xfe.Instrument.Controller.Enums;

namespace Xfe.Instrument.Controller.Exceptions
{
    public class XFEApplicationException : ApplicationException, IXFEApplicationException
    {
        private String _Message;
        private XFEApplicationExceptionType _XFEApplicationExceptionType;

        public XFEApplicationException(String Message, XFEApplicationExceptionType XFEApplicationExceptionType)
            : base(Message)
        {
            _Message = Message;
            _XFEApplicationExceptionType = XFEApplicationExceptionType;
        }

        /// <summary>
        /// Because this hides rather than overrides Exception.Message, which property runs depends
        /// on the static type of the reference; both give the same text since the constructor
        /// passes it to the base.
        /// </summary>
        new
        public String Message
        {
            get { return _Message; }
        }
        new
        public XFEApplicationExceptionType XFEApplicationExceptionType
        {
            get { return _XFEApplicationExceptionType; }
        }
        
        /// <summary>
        /// Anything that logs this exception through ToString records just the category label, so
        /// the message has to be read from Message separately.
        /// </summary>
        public override string ToString()
        {
            // Each listed member maps to a fixed string; an enum member with no case here falls
            // through to the default text.
            switch (XFEApplicationExceptionType)
            {
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.InjectionTimeout: return "InjectionTimeout"; 
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.CommunicationException: return "CommunicationException";
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.NoConnection: return "NoConnection";
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.InvalidParameters: return "InvalidParameters";
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MeasureFailure: return "MeasureFailure";
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.InjectFailure: return "InjectFailure";
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MixFailure: return "MixFailure";
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.WaitFailure: return "WaitFailure";
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.AutoZeroFailure: return "AutoZeroFailure";
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.BarcodeReaderNotConnected: return "BarcodeReaderNotConnected";
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.LoadCartridgeFailure: return "LoadCartridgeFailure";
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.LoadPlateFailure: return "LoadPlateFailure";
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.CommunicationError: return "CommunicationError" ;
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.InvalidParameter: return "InvalidParameter" ;
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MotionError: return "MotionError" ;
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.Timeout: return "Timeout" ;
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.InvalidArgument: return "InvalidArgument" ;
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MotorStatus: return "MotorStatus";
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.WrongPlateForCartridge: return "WrongPlateForCartridge" ;
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.MaximumNumRunsReached: return "MaximumNumRunsReached" ;
                // Unlike the other cases, this label is a spaced phrase rather than the enum
                // member's name.
                case Xfe.Instrument.Controller.Enums.XFEApplicationExceptionType.InjectionZeroFailure: return "Injection zero test failure";
				// Values with no case print their integer, so a value of 42 gives "Unknown
				// XFEApplicationExceptionType 42".
				default: return String.Format("Unknown XFEApplicationExceptionType {0}", (int)XFEApplicationExceptionType);
            }
        }
    }
}
