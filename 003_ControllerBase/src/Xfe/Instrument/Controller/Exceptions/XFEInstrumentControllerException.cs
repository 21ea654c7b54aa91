/*
 * Controller communication error that pairs a message with an XFEInstrumentControllerExceptionType
 * category. Like the application exception, it keeps the message in a field behind a hiding
 * Message property and overrides ToString to return only a category label.
 */
using System;
using Xfe.Instrument.Controller.Enums;

namespace Xfe.Instrument.Controller.Exceptions
{
    public class XFEInstrumentControllerException : Exception 
    {
        private String _Message;
        private XFEInstrumentControllerExceptionType _XFEInstrumentControllerExceptionType;

        /// <summary>
        /// The text is also passed to the base constructor, so Message reads the same through the
        /// base type.
        /// </summary>
        public XFEInstrumentControllerException(String Message, XFEInstrumentControllerExceptionType XFEInstrumentControllerExceptionType)
            : base(Message)
        {
            _Message = Message ;
            _XFEInstrumentControllerExceptionType = XFEInstrumentControllerExceptionType  ;
        }

        new
        public String Message
        {
            get { return _Message ; }
        }
        new
        public XFEInstrumentControllerExceptionType XFEInstrumentControllerExceptionType 
        {
            get { return _XFEInstrumentControllerExceptionType ; }
        }

        /// <summary>
        /// ToString drops the message and stack trace and returns only the category label for the
        /// four handled members.
        /// </summary>
        public override string ToString()
        {
            switch (XFEInstrumentControllerExceptionType)
            {
                case Xfe.Instrument.Controller.Enums.XFEInstrumentControllerExceptionType.LostCommunication: return "LostCommunication" ;
                case Xfe.Instrument.Controller.Enums.XFEInstrumentControllerExceptionType.BadMessageLength: return "BadMessageLength";
                case Xfe.Instrument.Controller.Enums.XFEInstrumentControllerExceptionType.MessageCannotBeSent: return "MessageCannotBeSent";
                case Xfe.Instrument.Controller.Enums.XFEInstrumentControllerExceptionType.CommunicationError: return "CommunicationError";
                // An unmatched value lands here with its integer, so a value of 7 with no case
                // above gives "Unknown XFEInstrumentControllerExceptionType 7".
                default: return String.Format("Unknown XFEInstrumentControllerExceptionType {0}", (int)XFEInstrumentControllerExceptionType);
            }
        }


    }
}
