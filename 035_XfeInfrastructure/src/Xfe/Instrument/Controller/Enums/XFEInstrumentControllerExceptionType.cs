namespace Xfe.Instrument.Controller.Enums
{
    public enum XFEInstrumentControllerExceptionType
    {
        LostCommunication,
        BadMessageLength,
        MessageCannotBeSent,
        CommunicationError
    }
}
