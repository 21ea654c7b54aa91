/*
 * The contract for the serial link to the instrument's boards. It covers finding and connecting to
 * the instrument or a simulation, addressed exchanges with each board, firmware loading, exchange
 * of float values, and reporting to the error and audit logs. Messages and responses are raw byte
 * arrays addressed by BoardAddress.
 */
using System.Collections.Generic;
using XFE.Client.Domain;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The serial link to the instrument's boards: connection, framed exchanges, firmware lines, audit log.</summary>
    public interface IControllerCommunication
    {
        bool Connected { get; }

        /// <summary>The serial port the instrument was found on.</summary>
        string PortName { get; }

        bool SimulationMode { get; }

        bool Enabled { get; set; }

        int BaudRate { get; set; }

        int NumberOfWells { get; }

        InstrumentDescriptor InstrumentDescriptor { get; set; }

        /// <summary>The time since the instrument was connected.</summary>
        System.TimeSpan TimeSinceConnection();

        bool NeedReloadFirmware { get; }

        double FirmwareRevision { get; }

        bool UseAuditLog { get; set; }

        bool Connect();

        void Disconnect();

        bool CheckConnection();

        bool ConnectSimulation(IInstrumentType Type);

        bool FindInstrument(IInstrumentType Instrument = null);

        double GetEOFirmwareRevision(BoardAddress Board);

        string GetFirmwarePartNumber(BoardAddress Board);

        void ReloadEEPROM();

        void Send(BoardAddress Board, byte[] Message);

        /// <summary>
        /// The caller allocates Response, and its size limits the reply it can hold; ThrowException
        /// defaults to true.
        /// </summary>
        bool SendAndGet(BoardAddress Board, byte[] Message, byte[] Response, bool ThrowException = true);

        /// <summary>
        /// Same shape as SendAndGet, but it returns nothing and has no ThrowException flag.
        /// </summary>
        void SendAndGetVariable(BoardAddress Board, byte[] Message, byte[] Response);

        void LoaderSend(BoardAddress Board, byte[] Message);

        void Write(string Line);

        string ReadLine();

        void ClearPortBuffers();

        /// <summary>
        /// Floats are stored and fetched by a one-byte type code, with one method for each
        /// direction.
        /// </summary>
        void StoreInboundIEEE754Float(byte Type, float Value);

        float FetchOutboundIEEE754Float(byte Type);

        float SecondFetchOutboundIEEE754Float(byte Type);

        bool SendFirmwareLine(BoardAddress Board, string Line);

        /// <summary>
        /// This overload sends NumToSend bytes of data starting at StartIndex, so an image can go
        /// out in slices; the other overload sends a text line.
        /// </summary>
        bool SendFirmwareLine(BoardAddress Board, List<byte> data, int StartIndex, int NumToSend);

        void PublishError(string Message);

        void PublishError(string format, params object[] args);

        void AddEntryToAuditLog(AuditLogEntryType Type, string Details);
    }
}
