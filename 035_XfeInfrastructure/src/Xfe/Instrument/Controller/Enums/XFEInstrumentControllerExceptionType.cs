namespace Xfe.Instrument.Controller.Enums
{
    /// <summary>The kinds of communication errors of the controller.</summary>
    public enum XFEInstrumentControllerExceptionType
    {
        LostCommunication,
        BadMessageLength,
        MessageCannotBeSent,
        CommunicationError,
        InstrumentNotConnected
    }
}
