/*
 * Drives a serial link to an instrument controller. MakeMessage wraps each 4-byte command in a
 * 10-byte frame with a nibble-table CRC, SendMessage writes it, and ReceiveMessage copies the four
 * middle bytes of a 10-byte reply. SendAndGet, Send and the IEEE 754 float transfers build on that
 * pair, resend up to MAX_RETRIES times, and turn a true (failed) result into exceptions.
 * FindInstrument scans serial ports and baud rates, reads revisions and part numbers to choose the
 * model and well count, and stores the working port in configuration. Simulation mode
 * short-circuits most calls, and the busy flag, static BusyThread, last-command bytes and CRC
 * registers are shared state carried from call to call.
 */
using XFE.Infrastructure.Interfaces.Services;
using XFE.Client.Domain.Instrument;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using XFE.Client.Domain;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using Xfe.Instrument.Controller.Exceptions;
using Xfe.Instrument.Controller.Enums;
using ElvaVio.Util;

namespace ControllerBase
{
    /// <summary>
    /// One instance owns one SerialPort plus the framing, CRC and retry state for it. _busy,
    /// _LastCommand and the CRC registers carry over between calls, so each is only meaningful
    /// right after the call that set it.
    /// </summary>
    public class ControllerCommunication : XFE.Infrastructure.Instrument.Controller.IControllerCommunication
    {
        /// <summary>
        /// Static, so every instance shares it. It holds the ManagedThreadId of the thread that
        /// last marked the link busy, and 0 when nothing holds it. SendMessage sets it when SetBusy
        /// is true, the receive methods and ResetBusy put it back to 0, and the constructor also
        /// zeroes it.
        /// </summary>
        public static int BusyThread = 0;

        private readonly IConfigurationService _configurationService;
        /// <summary>
        /// Commands are not resent after a failed receive when their first payload byte appears in
        /// this list. SendAndGet, Send and SendLong compare it with frame byte 3, which is the
        /// first byte of the caller's message. Static, so all instances share it.
        /// </summary>
        private static byte[] DoNotRetry = { 35, 210, 211, 209, 128, 0, 250 };
        SerialPort _serialPort;
        /// <summary>
        /// _crc16hi and _crc16lo together form the 16-bit CRC register. Initcrc16 loads both with
        /// 0xFF and Updatecrc16 folds bytes in. The frame builders copy the two bytes into the
        /// frame right after their CRC loop, before any other call can change them.
        /// </summary>
        byte _crc16hi;
        byte _crc16lo;
        /// <summary>
        /// Every frame builder writes _SOM at index 0 and _EOM at the last index of the frame. The
        /// constructor sets both.
        /// </summary>
        byte _SOM;
        byte _EOM;
        /// <summary>
        /// Sixteen-entry tables indexed by a 4-bit value in Updatecrc16_4. The high table is XORed
        /// into _crc16hi and the low table into _crc16lo. Sixteen entries cover every index,
        /// because the index is the XOR of two values masked to 0..15.
        /// </summary>
        byte[] _CRC16_LookupHigh =
        {
            0x00, 0x10,
            0x20, 0x30,
            0x40, 0x50,
            0x60, 0x70,
            0x81, 0x91,
            0xA1, 0xB1,
            0xC1, 0xD1,
            0xE1, 0xF1
        };

        byte[] _CRC16_LookupLow =
        {
            0x00, 0x21,
            0x42, 0x63,
            0x84, 0xA5,
            0xC6, 0xE7,
            0x08, 0x29,
            0x4A, 0x6B,
            0x8C, 0xAD,
            0xCE, 0xEF
        };

        /// <summary>
        /// MAX_RETRIES bounds the send loops of SendAndGet, Send and SendLong. COM_WAIT_MS is the
        /// pause in milliseconds after each write and between polls of BytesToRead, so
        /// ReceiveMessage's 100 polls come to roughly 500 ms.
        /// </summary>
        static int MAX_RETRIES = 3;
        static int COM_WAIT_MS = 5;

        /// <summary>
        /// ConnectSimulation sets this to true. When it is true, Connected reports true and the
        /// transfer methods return before touching the port.
        /// </summary>
        bool _SimulationMode;

        /// <summary>
        /// Manual-reset event used as a timed pause. Each wait site calls Reset and then WaitOne
        /// with a timeout, so the wait lasts up to that timeout unless something sets the handle.
        /// </summary>
        EventWaitHandle _waitHandle;

        /// <summary>
        /// _busy marks an exchange in progress. _LastCommand and _LastCommand2 keep frame bytes 3
        /// and 4 of the last frame written, and they appear in error messages raised later by the
        /// receive and retry code.
        /// </summary>
        bool _busy;
        byte _LastCommand;
        byte _LastCommand2;

        /// <summary>
        /// Public field behind UseAuditLog. The constructor makes it true exactly when an audit log
        /// manager is passed in.
        /// </summary>
        public bool _useAuditLog;

        InstrumentDescriptor _InstrumentDescriptor;

        /// <summary>
        /// Cached result of FirmwareRevision, where 0.0 means not yet read and makes the getter
        /// query the board. FindInstrument zeroes it before each port and baud attempt, and
        /// TestFirmwareRevision overwrites it on every successful read.
        /// </summary>
        double _CurrentBoardRevision;
        int _NumberOfWells;
        /// <summary>
        /// _disabled is the inverse of Enabled and makes CheckConnection fail. _needReloadFirmware
        /// becomes true only on the boot-block path of FindInstrument and is exposed through
        /// NeedReloadFirmware.
        /// </summary>
        bool _disabled;
        bool _needReloadFirmware;

        /// <summary>
        /// Uses an as-cast, so it yields null when the service holds configuration data of another
        /// type.
        /// </summary>
        XfeConfigurationData InstrumentConfigurationData { get { return _configurationService.InstrumentConfigurationData as XfeConfigurationData; } }
        /// <summary>
        /// ConnectSimulation and a successful FindInstrument stamp _connectionTime, and
        /// TimeSinceConnection reads it. _FileWriter is non-null only while RecordToFile is on, and
        /// every transfer method checks it before logging frames as hex.
        /// </summary>
        DateTime _connectionTime;
        bool _recordToFile;
        System.IO.StreamWriter _FileWriter;
        /// <summary>
        /// Configures the port for 115200 baud, 8 data bits, no parity, one stop bit, no handshake,
        /// and 500 ms read and write timeouts. It does not open the port; Connect or FindInstrument
        /// does that. BusyThread is static, so constructing a second instance also clears the busy
        /// thread id that the first one sees.
        /// </summary>
        public ControllerCommunication(IAuditLogFileManager auditLogManager, IConfigurationService configurationService)
        {
            _serialPort = new SerialPort();
            BaudRate = 115200;
            _SimulationMode = false;
            _serialPort.Parity = Parity.None;
            _serialPort.StopBits = StopBits.One;
            _serialPort.DataBits = 8;
            _serialPort.Handshake = Handshake.None;
            _serialPort.ReadTimeout = 500;
            _serialPort.WriteTimeout = 500;
            _SOM = 227;// 0xE3
            _EOM = 62;// 0x3E
            _busy = false;
            BusyThread = 0;
            // The event starts unsignalled. Because it is manual-reset, each wait site resets it
            // first so that an earlier Set cannot cut the pause short.
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _LastCommand = 0x00;
            _LastCommand2 = 0x00;
            AuditLogManager = auditLogManager;
            _useAuditLog = auditLogManager != null;
            _CurrentBoardRevision = 0.0;
            _InstrumentDescriptor = InstrumentDescriptor.noInstrument;
            _disabled = false;
            _needReloadFirmware = false;
            _recordToFile = false;
            _FileWriter = null;
            _CurrentBoardRevision = 0.0;
            _configurationService = configurationService;
        }

        /// <summary>
        /// Runs on the finalizer thread. It closes the port if it is open, disposes it, and closes
        /// any recording file that RecordToFile left open.
        /// </summary>
        ~ControllerCommunication()
        {
            Disconnect();
            _serialPort.Dispose();
            if (_FileWriter != null)
            {
                _FileWriter.Close();
                _FileWriter.Dispose();
            }
        }

        #region Record To File
        /// <summary>
        /// Turning recording on creates NewCommandRecord.txt in the current working directory,
        /// replacing any file of that name, and writes a start line. Turning it off writes an end
        /// line and a blank line, then closes and drops the writer. While recording is on, the send
        /// and receive methods append hex dumps of each frame.
        /// </summary>
        public bool RecordToFile
        {
            // property accessors 
            get { return _recordToFile; }
            set
            {
                _recordToFile = value;
                if (value == true)
                {
                    _FileWriter = new System.IO.StreamWriter("NewCommandRecord.txt");
                    _FileWriter.WriteLine("Start recording " + DateTime.Now.ToLongDateString());
                }
                else if (_FileWriter != null)
                {
                    _FileWriter.WriteLine("End recording " + DateTime.Now.ToLongDateString());
                    _FileWriter.WriteLine(" ");
                    _FileWriter.Close();
                    _FileWriter.Dispose();
                    _FileWriter = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Setting Enabled to false makes CheckConnection return false at once, even in simulation.
        /// The other transfer methods do not read this flag.
        /// </summary>
        public bool Enabled
        {
            // property accessors 
            get { return !_disabled; }
            set
            {
                _disabled = !value;
            }
        }

        /// <summary>
        /// Stays zero until ConnectSimulation or a successful FindInstrument sets it to 8, 24 or 96
        /// from the detected or requested model.
        /// </summary>
        public int NumberOfWells
        {
            get { return _NumberOfWells; }

        }

        /// <summary>
        /// Passes straight through to the SerialPort. FindInstrument sets it for each port it
        /// tries.
        /// </summary>
        public string PortName
        {
            get
            {
                return _serialPort.PortName;
            }
            set
            {
                _serialPort.PortName = value;
            }
        }

        public bool NeedReloadFirmware
        {
            // property accessors 
            get
            {
                return _needReloadFirmware;
            }
        }

        /// <summary>
        /// Passes through to SerialPort.BaudRate. FindInstrument tries 115200 first and then 19200
        /// on each port.
        /// </summary>
        public int BaudRate
        {
            get
            {
                return _serialPort.BaudRate;
            }
            set
            {
                _serialPort.BaudRate = value;
            }
        }

        /// <summary>
        /// Returns the cached revision when it is non-zero. Otherwise, outside simulation, it asks
        /// the XF board through SendAndGet with ThrowException false, so a failed exchange or any
        /// exception yields 0.0 instead of throwing, and that 0.0 is not cached. FindInstrument
        /// reads this 0.0 as no answer from the main firmware.
        /// </summary>
        public double FirmwareRevision
        {
            // property accessors 
            get
            {
                if (_CurrentBoardRevision != 0.0) return _CurrentBoardRevision;
                double temp = 0;
                // Outside simulation, a closed port throws LostCommunication rather than returning
                // 0.0. FindInstrument catches that throw.
                if ((!Connected) && (!SimulationMode))
                {
                    throw new XFEInstrumentControllerException("Lost communication (Get FirmwareRevision)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
                // Simulation answers depend only on the descriptor and are not cached: 0.50 for
                // xfe8, xfe24c and xfe8E, and 0.71 for everything else.
                if (SimulationMode)
                {
                    if (
                        (_InstrumentDescriptor == XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe8) ||
                        (_InstrumentDescriptor == XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe24c) ||
                        (_InstrumentDescriptor == XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe8E)
                        )
                    {
                        return 0.50;
                    }
                    else
                    {
                        return 0.71;
                    }

                }

                byte[] mess = { 0X80, 0X00, 0X00, 0X00 };
                byte[] resp = new byte[4];
                try
                {

                    // SendAndGet returns true on failure, so true here means no usable reply
                    // arrived.
                    if (SendAndGet(BoardAddress.XF, mess, resp, false))
                    {
                        return temp;
                    }
                }
                catch
                {
                    return temp;
                }


                // Reads reply byte 2 as the integer part and byte 3 as the fractional digits,
                // dividing the fraction byte by 10, 100 or 1000 according to its digit count. For
                // example, resp[2]=0 and resp[3]=71 give 0 + 71/100 = 0.71, resp[3]=5 gives 0.5,
                // and resp[3]=123 gives 0.123. A byte never reaches 1000, so one branch always
                // applies.
                double decimalpt = resp[2];
                double pt = (float)resp[3];
                if (pt < 10)
                {
                    temp = decimalpt + (pt / 10.0f);
                }
                else if ((pt >= 10) && (pt < 100))
                {
                    temp = decimalpt + (pt / 100.0f);
                }
                else if ((pt >= 100) && (pt < 1000))
                {
                    temp = decimalpt + (pt / 1000.0f);
                }
                _CurrentBoardRevision = temp;
                return temp;
            }
        }

        /// <summary>
        /// Uses the same query and decoding as FirmwareRevision, but always asks the board instead
        /// of using the cache, and it writes a successful result into _CurrentBoardRevision.
        /// CheckConnection uses it to probe the link. Its simulation values are 0.39 for xfe8,
        /// xfe24c and xfe8E, and 0.71 otherwise.
        /// </summary>
        public double TestFirmwareRevision
        {
            get
            {
                double temp = 0;
                if ((!Connected) && (!SimulationMode))
                {
                    throw new XFEInstrumentControllerException("Lost communication (Get TestFirmwareRevision)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
                if (SimulationMode)
                {
                    if (
                         (_InstrumentDescriptor == XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe8) ||
                         (_InstrumentDescriptor == XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe24c) ||
                         (_InstrumentDescriptor == XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe8E)
                        )
                    {
                        return 0.39;
                    }
                    else
                    {
                        return 0.71;
                    }

                }

                byte[] mess = { 0X80, 0X00, 0X00, 0X00 };
                byte[] resp = new byte[4];
                try
                {

                    if (SendAndGet(BoardAddress.XF, mess, resp, false))
                    {
                        return temp;
                    }
                }
                catch
                {
                    return temp;
                }


                double decimalpt = resp[2];
                double pt = (float)resp[3];
                if (pt < 10)
                {
                    temp = decimalpt + (pt / 10.0f);
                }
                else if ((pt >= 10) && (pt < 100))
                {
                    temp = decimalpt + (pt / 100.0f);
                }
                else if ((pt >= 100) && (pt < 1000))
                {
                    temp = decimalpt + (pt / 1000.0f);
                }
                _CurrentBoardRevision = temp;
                return temp;
            }
        }

        /// <summary>
        /// Sends one fixed 4-byte command to the XF board through Send, which retries, and discards
        /// any failure, so the caller cannot tell whether the board accepted it. Outside simulation
        /// it still throws when the port is closed, and in simulation it does nothing.
        /// </summary>
        public void ReloadEEPROM()
        {
            if ((!Connected) && (!SimulationMode))
            {
                throw new XFEInstrumentControllerException("Lost communication (ReloadEEPROM)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            if (SimulationMode) return;

            byte[] mess = { 0XF0, 0XA5, 0X5A, 0XC3 };
            byte[] resp = new byte[4];
            try
            {

                Send(BoardAddress.XF, mess);
            }
            catch
            {

            }
        }

        /// <summary>
        /// ConnectSimulation and FindInstrument set it. In simulation it also decides which fixed
        /// numbers the revision getters return.
        /// </summary>
        public InstrumentDescriptor InstrumentDescriptor
        {
            // property accessors 
            get { return _InstrumentDescriptor; }
            set
            {
                _InstrumentDescriptor = value;
            }
        }


        /// <summary>
        /// Always true in simulation. Otherwise it only reports whether the serial port is open,
        /// not whether the instrument answers; CheckConnection does the real probe.
        /// </summary>
        public bool Connected
        {
            // property accessors 
            get
            {
                if (_SimulationMode)
                {
                    return true;
                }
                return _serialPort.IsOpen;
            }
        }
        public bool SimulationMode
        {
            get { return _SimulationMode; }

        }


        #region IAuditLog Members

        public IAuditLogFileManager AuditLogManager
        {
            get;
            set;
        }

        public bool UseAuditLog
        {
            get
            {
                return _useAuditLog;
            }
            set
            {
                _useAuditLog = value;
            }
        }

        /// <summary>
        /// Builds an entry stamped with local time and hands it to AuditLogManager. Does nothing
        /// when UseAuditLog is false.
        /// </summary>
        public void AddEntryToAuditLog(AuditLogEntryType Type, string Details)
        {
            if (UseAuditLog)
            {
                AuditLogEntry entry = new AuditLogEntry();
                entry.TimeStamp = System.DateTime.Now;
                entry.LogType = Type;
                entry.ProcessItem = AuditLogEntry.AuditLogItem(Type);
                entry.Details = Details;
                AuditLogManager.AddAuditLogEntry(entry);
            }

        }


        #endregion
        /// <summary>
        /// Sends the message to the audit log when that is enabled, and always to the trace output.
        /// </summary>
        public void PublishError(string Message)
        {
            AddEntryToAuditLog(AuditLogEntryType.LogError, Message);
            TraceHelper.WriteError(Message);

        }

        /// <summary>
        /// The format is expanded once for each destination. If the format does not match args,
        /// string.Format throws FormatException before anything is logged.
        /// </summary>
        public void PublishError(string format, params object[] args)
        {
            AddEntryToAuditLog(AuditLogEntryType.LogError, string.Format(format, args));
            TraceHelper.WriteError(string.Format(format, args));
        }

        /// <summary>
        /// Seeds the CRC register with 0xFFFF. Every frame builder calls it right before feeding
        /// frame bytes, because the register otherwise still holds the previous frame's result.
        /// </summary>
        private void Initcrc16()
        {
            _crc16hi = 0xFF;
            _crc16lo = 0xFF;
        }

        /// <summary>
        /// Feeds one byte to the CRC as two 4-bit steps, high nibble first. For 0xA7, the steps see
        /// 0xA and then 0x7.
        /// </summary>
        private void Updatecrc16(byte value)
        {
            Updatecrc16_4((byte)((value >> 4) & 0x0F));
            Updatecrc16_4((byte)(value & 0x0F));
        }

        /// <summary>
        /// One table-driven 4-bit step on the 16-bit register _crc16hi:_crc16lo. The register's top
        /// nibble XORed with the input nibble forms the table index. The register then shifts left
        /// four bits, with the top nibble of _crc16lo moving into the bottom of _crc16hi, and the
        /// two table entries for that index are XORed into the high and low bytes.
        /// </summary>
        private void Updatecrc16_4(byte cvalue)
        {

            byte t = (byte)((_crc16hi >> 4) & 0x0F);
            t ^= cvalue;
            _crc16hi = (byte)((_crc16hi << 4) | ((_crc16lo >> 4) & 0x0F));
            _crc16lo = (byte)(_crc16lo << 4);
            _crc16hi = (byte)(_crc16hi ^ _CRC16_LookupHigh[t]);
            _crc16lo = (byte)(_crc16lo ^ _CRC16_LookupLow[t]);
        }



        /// <summary>
        /// Sends an all-zero 4-byte command to the given board with SendAndGet and decodes the
        /// reply as FirmwareRevision does; for example, resp[2]=1 and resp[3]=2 give 1.2. Unlike
        /// FirmwareRevision, any failure becomes an XFEApplicationException of type
        /// CommunicationError. FindInstrument calls it on XF96 and takes either that exception or
        /// 0.0 to mean the board did not answer.
        /// </summary>
        public double GetEOFirmwareRevision(BoardAddress Board)
        {
            double temp = 0;
            if ((!Connected) && (!SimulationMode))
            {
                throw new XFEInstrumentControllerException("Lost communication (GetEOFirmwareRevision)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            if (SimulationMode)
            {
                if (
                     (_InstrumentDescriptor == XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe8) ||
                     (_InstrumentDescriptor == XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe24c) ||
                     (_InstrumentDescriptor == XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe8E)
                    )
                {
                    return 0.39;
                }
                else
                {
                    return 0.71;
                }

            }
            byte[] mess = new byte[4];
            byte[] resp = new byte[4];

            try
            {

                SendAndGet(Board, mess, resp, true);
                double decimalpt = resp[2];
                double pt = resp[3];
                if (pt < 10)
                {
                    temp = decimalpt + (pt / 10.0f);
                }
                else if ((pt >= 10) && (pt < 100))
                {
                    temp = decimalpt + (pt / 100.0f);
                }
                else if ((pt >= 100) && (pt < 1000))
                {
                    temp = decimalpt + (pt / 1000.0f);
                }
            }
            catch (Exception)
            {
                throw new XFEApplicationException("Communication Error (GetEOFirmwareRevision)", XFEApplicationExceptionType.CommunicationError);

            }
            return temp;
        }

        /// <summary>
        /// Returns the board's part number as text. Boards other than XF answer one command with a
        /// 10-byte medium reply, and each byte is cast to a char, giving 10 characters. The XF
        /// board is asked three times, with the second message byte set to 1, 2 and 3; each reply
        /// must start with 0 and adds bytes 1 to 3, giving 9 characters. Zero bytes are kept as NUL
        /// characters rather than trimmed, which matters for FindInstrument's exact comparisons. In
        /// simulation it returns an empty string.
        /// </summary>
        public string GetFirmwarePartNumber(BoardAddress Board)
        {

            string temp = "";
            if ((!Connected) && (!SimulationMode))
            {
                throw new XFEInstrumentControllerException("Lost communication (GetEOBoardBusy)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            if (SimulationMode)
            {
                return "";

            }
            if (Board!=BoardAddress.XF)
            {
                byte[] mess = { 0X40, 0X00, 0X00, 0X00 };
                byte[] resp = new byte[10];

                try
                {

                    SendAndGetMedium(Board, mess, resp);
                    for (int i = 0; i < 10; i++)
                    {
                        char c = (char)(resp[i]);
                        temp += c;
                    }
                    
                }
                catch (Exception e)
                {
                    throw new XFEApplicationException("Communication Error (GetFirmwarePartNumber)"+e.Message, XFEApplicationExceptionType.CommunicationError);
                }
                return temp;
            }
            // Each of the three XF requests throws on a non-zero status byte. The block's own
            // catch catches that throw and raises a new XFEApplicationException with the same
            // message.
            byte[] mess2 = { 0XA4, 0X01, 0X00, 0X00 };
            byte[] resp2 = new byte[4];

            try
            {

                SendAndGet(Board, mess2, resp2, true);
                if (resp2[0] != 0)
                {
                    throw new XFEApplicationException("Communication Error (GetFirmwarePartNumber)", XFEApplicationExceptionType.CommunicationError);
                }
                for (int i = 1; i < 4; i++)
                {
                    char c = (char)(resp2[i]);
                    temp += c;
                }
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetFirmwarePartNumber)", XFEApplicationExceptionType.CommunicationError);
            }
            // Only the second message byte changes between requests. resp2 is reused, so its bytes
            // must be appended before the next request overwrites them.
            mess2[1] = 0X02;
            try
            {

                SendAndGet(Board, mess2, resp2, true);
                if (resp2[0] != 0)
                {
                    throw new XFEApplicationException("Communication Error (GetFirmwarePartNumber)", XFEApplicationExceptionType.CommunicationError);
                }
                for (int i = 1; i < 4; i++)
                {
                    char c = (char)(resp2[i]);
                    temp += c;
                }
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetFirmwarePartNumber)", XFEApplicationExceptionType.CommunicationError);
            }
            mess2[1] = 0X03;
            try
            {

                SendAndGet(Board, mess2, resp2, true);
                if (resp2[0] != 0)
                {
                    throw new XFEApplicationException("Communication Error (GetFirmwarePartNumber)", XFEApplicationExceptionType.CommunicationError);
                }
                for (int i = 1; i < 4; i++)
                {
                    char c = (char)(resp2[i]);
                    temp += c;
                }
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetFirmwarePartNumber)", XFEApplicationExceptionType.CommunicationError);
            }
            return temp;
        }

        /// <summary>
        /// Motor Board Revision
        /// </summary>
        public double MainBootBlockRevision
        {

            // Asks the XF board with a different fixed command, decodes the reply as
            // FirmwareRevision does, returns 0.0 on any failure, and caches nothing. It checks
            // only Connected, which is true in simulation; SendAndGet then returns false without
            // filling resp, so simulation yields 0.0. FindInstrument calls it when the main
            // revision reads 0.0, to see whether the boot block answers.
            get
            {
                double temp = 0;
                if (!Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (MotorBoardRevision)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
                byte[] mess = { 0XFA, 0X00, 0X00, 0X00 };
                byte[] resp = new byte[4];

                try
                {

                    if ((SendAndGet(BoardAddress.XF, mess, resp, false)))
                    {
                        return temp;
                    }
                }
                catch
                {
                    return temp;
                }

                double decimalpt = resp[2];
                double pt = (float)resp[3];
                if (pt < 10)
                {
                    temp = decimalpt + (pt / 10.0f);
                }
                else if ((pt >= 10) && (pt < 100))
                {
                    temp = decimalpt + (pt / 100.0f);
                }
                else if ((pt >= 100) && (pt < 1000))
                {
                    temp = decimalpt + (pt / 1000.0f);
                }
                return temp;
            }
        }



        /// <summary>
        /// Closes and reopens the port so each call starts from a fresh open at the current
        /// PortName and BaudRate. It then empties both buffers so stale bytes cannot be read as a
        /// reply. Any exception, such as for a missing or busy port, is traced and reported as
        /// false.
        /// </summary>
        public bool Connect()
        {
            try
            {
                _serialPort.Close();
                _serialPort.Open();
                _serialPort.DiscardInBuffer();
                _serialPort.DiscardOutBuffer();
            }
            catch (System.Exception e)
            {
                XFE.Infrastructure.Diagnostics.TraceHelper.WriteInfo(e.Message);
                return false;
            }
            return _serialPort.IsOpen;
        }


        /// <summary>
        /// Probes a live link by reading TestFirmwareRevision up to three times with 500 ms pauses,
        /// so a silent board costs about a second plus the exchanges' own time before returning
        /// false. A closed port returns false without probing, and an exception at any read also
        /// returns false.
        /// </summary>
        public bool CheckConnection()
        {
            if (_disabled) return false;
            if (SimulationMode) return true;
            if (_serialPort.IsOpen)
            {
                // Check firmware to confirm connection

                try
                {
                    if (TestFirmwareRevision == 0.0)
                    {
                        System.Threading.Thread.Sleep(500);
                        if (TestFirmwareRevision == 0.0)
                        {
                            System.Threading.Thread.Sleep(500);
                            if (TestFirmwareRevision == 0.0)
                            {
                                return false;
                            }
                        }
                    }
                }
                catch
                {
                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing when the port is already closed, so repeated calls only close it once.
        /// </summary>
        public void Disconnect()
        {
            if (_serialPort.IsOpen)
                _serialPort.Close();
        }


        /// <summary>
        /// Switches to simulation without touching the port. It maps xfe24 and xfe24E to xfe24 with
        /// 24 wells, xfe8 and xfe8E to xfe8 with 8, alretor to xfe8E with 8, xfe96 and xfe96Multi
        /// to xfe96p with 96, and anything else to xfe96 with 96. It always returns true, and Type
        /// must not be null because its Device is read.
        /// </summary>
        public bool ConnectSimulation(XFE.Infrastructure.Interfaces.IInstrumentType Type)
        {
            if (Type.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.xfe24 || Type.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.xfe24E)
            {
                _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe24;
                _NumberOfWells = 24;
            }
            else if (Type.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.xfe8 || Type.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.xfe8E)
            {
                _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe8;
                _NumberOfWells = 8;
            }
            else if (Type.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.alretor)
            {
                _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe8E;
                _NumberOfWells = 8;
            }
            else if (Type.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.xfe96 || Type.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.xfe96Multi)
            {
                _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe96p;
                _NumberOfWells = 96;
            }
            else
            {
                _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe96;
                _NumberOfWells = 96;
            }
            
            _SimulationMode = true;
            _connectionTime = System.DateTime.Now;
            return true;
        }

        /// <summary>
        /// Searches every serial port for the instrument and returns whether one was found and,
        /// when Instrument is given, whether it matches. Phase one opens each port at each baud
        /// rate until FirmwareRevision answers. Phase two either detects the model from the XF96
        /// revision and part numbers, when Instrument is null, or checks the requested model
        /// against them. On success the port stays open at the working settings.
        /// </summary>
        public bool FindInstrument(XFE.Infrastructure.Interfaces.IInstrumentType Instrument = null)
        {
            if (Instrument == null) { TraceHelper.WriteInfo("ControllerCommunication.FindInstrument; Instrument = NULL"); }
            else { TraceHelper.WriteInfo("ControllerCommunication.FindInstrument; Instrument = " + Instrument.Name); }

            List<string> ports = new List<string>();
            List<int> bauds = new List<int> { 115200, 19200 };
            // Pauses half a second before the first attempt. A second 500 ms pause follows the
            // search, before the port is saved.
            Thread.Sleep(500);
            // Counts full passes over all ports and baud rates, so a setup where nothing answers
            // makes ports × 2 bauds × 2 passes attempts; for example, 3 ports give 12.
            int maxTries = 2;
            string lastKnownPort = _configurationService.Get<string>(ConfigurationSetting.INSTRUMENT_PORT);
            string connectedName = "";
            int count = 0;
            // The last port that worked is tried first (none is stored before the first connection). The other ports
            // follow without duplicates.
            if (!string.IsNullOrEmpty(lastKnownPort))
            {
                ports.Add(lastKnownPort);
            }
            foreach (string s in SerialPort.GetPortNames())
            {
                if (!ports.Contains(s))
                {
                    ports.Add(s);
                }
            }
            bool success = false;
            while (!success && count < maxTries)
            {
                // After a hit, the success check skips the remaining ports. The break further down
                // only leaves the baud loop, and the while condition then ends the passes.
                foreach (string s in ports)
                {
                    if (!success)
                    {
                        foreach (int baud in bauds)
                        {
                            PortName = s;
                            BaudRate = baud;
                            // Clearing the cache makes FirmwareRevision query the board at this
                            // port and baud, instead of returning a value read on an earlier
                            // attempt.
                            _CurrentBoardRevision = 0.0;
                            // A port that fails to open is skipped without Disconnect. Connect
                            // closes the port first on the next attempt anyway.
                            if (!Connect())
                            {
                                TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; Testing Port {0} BaudRate {1} Is Bad", s, baud);
                            }
                            else
                            {
                                TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; Testing Port {0} BaudRate {1} is Good", s, baud);
                                try
                                {
                                    // A zero revision means the main firmware did not answer. If
                                    // the boot block answers instead, the board is taken as an ALRETOR
                                    // whose firmware needs reloading. That path returns at once,
                                    // skipping model detection and the port save.
                                    if (FirmwareRevision == 0.0)
                                    {
                                        TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; Trying to get firmware revision from board = NO SUCCESS");
                                        try
                                        {
                                            if (MainBootBlockRevision == 0.0)
                                            {
                                                // Neither firmware answered, so the port is closed
                                                // and continue moves on to the next baud rate for
                                                // the same port.
                                                Disconnect();
                                                continue;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            Disconnect();
                                            continue;
                                        }
                                        TraceHelper.WriteInfo("ControllerCommunication.FindInstrument; Trying to get firmware revision from board = SUCCESS");
                                        success = true;
                                        TraceHelper.WriteInfo("ControllerCommunication.FindInstrument; Connected on Port {0}", s);
                                        _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe8;
                                        _NumberOfWells = 8;
                                        _needReloadFirmware = true;
                                        _connectionTime = System.DateTime.Now;
                                        return success;
                                    }
                                    // The main firmware answered, so the port name is kept for
                                    // saving and the remaining baud rates are skipped, leaving the
                                    // port open at this setting.
                                    connectedName = s;
                                    success = true;
                                    _connectionTime = System.DateTime.Now;
                                    TraceHelper.WriteInfo("ControllerCommunication.FindInstrument; Connected on Port {0} at {1}", s, BaudRate);
                                    break;
                                }
                                catch
                                {
                                    // means we timed out probably.  Very likely we are at the wrong baud rate
                                }
                            }
                        }
                    }
                }   // foreach port
                count++;
            }   // while

            // Auto-detection: an XF96 revision of 0.0, or an exception, marks an XFe 24 or ALRETOR
            // whose part number is read from XF24; otherwise the part number comes from XF. An
            // exact part-number match then overrides that guess. XF96 silent with 102869-251 gives
            // xfe8 and 8 wells; XF96 silent with any other part number except 123456789 gives
            // xfe24 and 24. XF96 answering with 123456789 gives xfe96p; with another part number,
            // xfe96.
            if (success && Instrument == null)
            {
                _connectionTime = System.DateTime.Now;
                bool isXFE24 = false;
                bool isALRETOR = false;
                bool isXFe96Plus = false;
                double e010 = 0.0;
                string test = "";

                try
                {
                    e010 = GetEOFirmwareRevision(BoardAddress.XF96);
                    TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; XFe 96 detected");
                }
                catch
                {
                    // means we timed out; it's ok
                }

                // e010 starts at 0.0, so a timeout caught above counts the same as a zero
                // revision.
                if (e010 == 0.0)
                {
                    isXFE24 = true;
                    TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; We have an XFe 24 or AlreTor");
                }

                if (isXFE24)
                {
                    try
                    {
                        TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; trying get firmware part number");
                        // A failed part-number read leaves test empty, which matches neither
                        // string, so the model falls back to the revision result.
                        test = GetFirmwarePartNumber(BoardAddress.XF24);
                    }
                    catch
                    {
                        TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; comm 6");
                    }
                }
                else
                {
                    try
                    {
                        TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; trying get firmware part number");
                        test = GetFirmwarePartNumber(BoardAddress.XF);
                    }
                    catch
                    {
                        TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; comm 6");
                    }
                }

                TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; Part-number is {0}", test);

                // string.Equals here is ordinal and case-sensitive, so the reply must match
                // exactly, including length; a reply padded with NUL characters does not match.
                if (string.Equals(test, "102869-251"))
                {
                    isALRETOR = true;
                    isXFE24 = false;
                    TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; AlreTor found");
                }

                if (string.Equals(test, "123456789"))
                {
                    isXFe96Plus = true;
                    isALRETOR = false;
                    isXFE24 = false;
                    TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; XFe96 Plus found");
                }

                if (isXFE24)
                {
                    _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe24;
                    _NumberOfWells = 24;
                }
                else if (isALRETOR)
                {
                    _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe8;
                    _NumberOfWells = 8;
                }
                else if (isXFe96Plus)
                {
                    _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe96p;
                    _NumberOfWells = 96;
                }
                else // XFe 96
                {
                    _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe96;
                    _NumberOfWells = 96;
                }
                
                
            }
            else if (success && Instrument != null)
            {
                // Verification path: the descriptor and well count are set from the requested
                // device first, with the same mapping as ConnectSimulation, and they stay set even
                // if a check below fails. The board is then tested against the request, and any
                // mismatch disconnects and returns false.
                _connectionTime = System.DateTime.Now;
                bool isXFE24 = false;
                bool isALRETOR = false;
                bool isXFe96 = false;
                bool isXFe96plus = false;
                if (Instrument.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.xfe24 || Instrument.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.xfe24E)
                {
                    _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe24;
                    _NumberOfWells = 24;
                    isXFE24 = true;
                }
                else if (Instrument.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.xfe8 || Instrument.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.xfe8E)
                {
                    _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe8;
                    _NumberOfWells = 8;
                    isALRETOR = true;
                }
                else if (Instrument.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.alretor)
                {
                    _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe8E;
                    _NumberOfWells = 8;
                    isALRETOR = true;
                }
                else if (Instrument.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.xfe96 || Instrument.Device == XFE.Infrastructure.Interfaces.InstrumentTypeID.xfe96Multi)
                {
                    _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe96p;
                    _NumberOfWells = 96;
                    isXFe96plus = true;
                }
                else
                {
                    _InstrumentDescriptor = XFE.Infrastructure.Interfaces.Services.InstrumentDescriptor.xfe96;
                    _NumberOfWells = 96;
                    isXFe96 = true;
                }
                double e010 = 0.0;
                try
                {
                    e010 = GetEOFirmwareRevision(BoardAddress.XF96);
                }
                catch
                {
                    TraceHelper.WriteDebug("ControllerCommunication.FindInstrument; comm 3");
                }
                // An XF96 answer contradicts the 24- and 8-well types, and silence contradicts
                // plain xfe96. The xfe96p case passes either way here and is settled by the
                // part-number check below.
                if ((isXFE24 || isALRETOR) && e010 != 0.0)
                {
                    Disconnect();
                    success = false;
                    TraceHelper.WriteError("ControllerCommunication.FindInstrument; Instrument does not match provided description.");
                    return success;
                }
                else if (isXFe96 && e010 == 0.0)
                {
                    Disconnect();
                    success = false;
                    TraceHelper.WriteError("ControllerCommunication.FindInstrument; Instrument does not match provided description.");
                    return success;
                }

                // Every 8-well request, including xfe8 and xfe8E, sets isALRETOR and so must
                // report part number 102869-251 from XF24. A read failure counts as a mismatch.
                if (isALRETOR)
                {
                    try
                    {
                        if (!String.Equals(GetFirmwarePartNumber(BoardAddress.XF24), "102869-251"))
                        {
                            Disconnect();
                            success = false;
                            TraceHelper.WriteError("ControllerCommunication.FindInstrument; Instrument does not match provided description.");
                            return success;
                        }
                    }
                    catch
                    {
                        Disconnect();
                        success = false;
                        TraceHelper.WriteError("ControllerCommunication.FindInstrument; Instrument does not match provided description.");
                        return success;
                    }
                }
                // xfe96 and xfe96Multi requests must report 123456789 from the XF board; a read
                // failure counts as a mismatch.
                if (isXFe96plus)
                {
                    try
                    {
                        if (!String.Equals(GetFirmwarePartNumber(BoardAddress.XF), "123456789"))
                        {
                            Disconnect();
                            success = false;
                            TraceHelper.WriteError("ControllerCommunication.FindInstrument; Instrument does not match provided description.");
                            return success;
                        }
                    }
                    catch
                    {
                        Disconnect();
                        success = false;
                        TraceHelper.WriteError("ControllerCommunication.FindInstrument; Instrument does not match provided description.");
                        return success;
                    }
                }

            }

            // The final pause runs whether or not the search succeeded.
            Thread.Sleep(500);
            if (success)
            {
                TraceHelper.WriteInfo("ControllerCommunication.FindInstrument; Instrument is connected.");
                // The port is saved only when it differs from the stored one. After the ALRETOR
                // recovery path above, connectedName stays empty, but that path returns before
                // reaching this point.
                if (!String.Equals(connectedName, lastKnownPort))
                {
                    // Writes the working port name to configuration and saves it, so the next
                    // search tries this port first.
                    _configurationService.Set(ConfigurationSetting.INSTRUMENT_PORT, connectedName.ToString(CultureInfo.InvariantCulture), "");
                    _configurationService.SaveInstrumentConfigurationData();
                }
            }
            return success;


        }

        /// <summary>
        /// Measured with the local clock. Before any successful connect, _connectionTime is still
        /// DateTime.MinValue, so the span is very large.
        /// </summary>
        public TimeSpan TimeSinceConnection()
        {
            return System.DateTime.Now - _connectionTime;
        }


        /// <summary>
        /// Sends a float to XF slot Type (0 to 43) as three MultiSend frames. The first is a header
        /// with the slot and 0x04 in bytes 1 and 2, the second carries the high 16 bits and the
        /// third the low 16 bits of the single-precision bit pattern built below. Indexes 0, 1 and
        /// -1 mark first, middle and last frame, which decides where the busy flag is set and
        /// cleared. In simulation MultiSend returns at once, so nothing is sent.
        /// </summary>
        public void StoreInboundIEEE754Float(byte Type, float Value)
        {
            if ((!Connected))
            {
                throw new XFEInstrumentControllerException("Lost communication (StoreInboundIEEE754Float)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            if (Type < 0 || Type > 43)
            {
                throw new XFEApplicationException("Invalid Argument (StoreInboundIEEE754Float)", XFEApplicationExceptionType.InvalidArgument);
            }

            byte[] mess = { 0XD1, 0X00, 0X00, 0X00 };
            long B_s = 0;//First segment
            long B_0 = 0;//Second segment
            long S = 0;
            long Sign = 0;
            long M = 0;
            long temp = 0;
            float E = 0.0f;
            float Vf = 0.0f;
            float tempValue = 0.0f;
            float tempFloat = 0.0f;
            // The sign is kept apart as bit 31, and the rest of the encoding works on the absolute
            // value. A zero value skips encoding, so temp stays 0.
            if (Value < 0.0)
            {
                Sign = 0x80000000L;
                Value *= -1f;
            }
            if (Value != 0.0)
            {
                E = Value;
                // Normalizes E into [1, 2) by halving or doubling and counts the steps in B_s,
                // then adds the bias 127. For 6.0, 6 → 3 → 1.5 takes two halvings, so B_s = 129.
                // For 0.75, one doubling gives 1.5 and B_s = 126.
                if (E >= 2)
                {
                    while (E >= 2)
                    {
                        E /= 2;
                        B_s++;
                    }
                }
                else if (E < 1)
                {
                    while (E < 1)
                    {
                        E *= 2;
                        B_s--;
                    }
                }

                B_s += 127L;
                // Finds the mantissa as an integer by doubling E until it has no fraction or
                // passes 2^32, keeping the last whole part in Vf for the overflow case. For 1.5,
                // one doubling gives 3, so S = 3.
                tempValue = E;
                tempFloat = (float)Math.Floor(tempValue);

                while ((tempFloat != tempValue) && (tempValue <= 4294967296.0f))
                {
                    Vf = (float)Math.Floor(tempValue);
                    tempValue *= 2;
                    tempFloat = (float)Math.Floor(tempValue);
                    B_0++;
                    if ((tempFloat == tempValue) || (tempValue > 4294967296.0f))
                    {
                        break;
                    }
                }
                if (tempFloat > 4294967296.0f)
                {
                    S = (long)Vf;
                }
                else
                {
                    S = (long)tempFloat;
                }
                // Shifts S left until it exceeds 0x7FFFFF, which for S below 2^24 puts its leading
                // 1 on bit 23; M then drops that implicit bit. For S = 3: 3 << 22 = 0xC00000 and M
                // = 0x400000. The pattern is (129 << 23) + 0x400000 = 0x40C00000, the
                // single-precision bits of 6.0.
                while (S <= 0x7FFFFF)
                {
                    S <<= 1;
                    if (S > 0x7FFFFF)
                    {
                        break;
                    }
                }
                M = S & 0x7FFFFF;

                temp = (B_s << 23) + M;
                temp += Sign;
            }
            

            // The header frame keeps mess[3] at 0. mess[1] stays Type in all three frames, because
            // only bytes 2 and 3 are rewritten afterwards.
            mess[1] = Type;
            mess[2] = 0X04;

            try
            {
                MultiSend(BoardAddress.XF, 0, mess);
            }	// try
            catch
            {
                throw new XFEApplicationException("Communication Error (StoreInboundIEEE754Float)", XFEApplicationExceptionType.CommunicationError);
            }
            // temp is split into two 16-bit halves, and BitHelper.HiByte and LoByte put each half
            // into mess[2] and mess[3]. Each MultiSend failure is rethrown as a CommunicationError
            // application exception, and frames already sent stay sent.
            long h16 = temp >> 16;
            mess[2] = BitHelper.HiByte((short)h16);
            mess[3] = BitHelper.LoByte((short)h16);

            try
            {
                MultiSend(BoardAddress.XF, 1, mess);
            }	// try
            catch
            {
                throw new XFEApplicationException("Communication Error (StoreInboundIEEE754Float)", XFEApplicationExceptionType.CommunicationError);
            }

            h16 = temp & 0xFFFF;
            mess[2] = BitHelper.HiByte((short)h16);
            mess[3] = BitHelper.LoByte((short)h16);
            try
            {

                MultiSend(BoardAddress.XF, -1, mess);
            }	// try
            catch
            {
                throw new XFEApplicationException("Communication Error (StoreInboundIEEE754Float)", XFEApplicationExceptionType.CommunicationError);
            }
        }



        /// <summary>
        /// Reads a float from the board in three MultiSendAndGet exchanges and rebuilds it from its
        /// single-precision bits. Types 0 to 43 use command 0xD2; types 44 to 70 use 0xD3 with 44
        /// subtracted, so Type 50 asks for slot 6. The first exchange carries 0x04 in byte 2, the
        /// second returns the high 16 bits, and the third, with 0x02 in byte 2, returns the low 16
        /// bits.
        /// </summary>
        public float FetchOutboundIEEE754Float(byte Type)
        {
            if ((!Connected))
            {
                throw new XFEInstrumentControllerException("Lost communication (FetchOutboundIEEE754Float)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            if (Type < 0 || Type > 70)
            {
                throw new XFEApplicationException("Invalid Argument (FetchOutboundIEEE754Float)", XFEApplicationExceptionType.InvalidArgument);
            }
            
            byte[] mess = new byte[4];
            byte[] resp = new byte[4];

            byte command = 0xD2;
            
            if (Type > 43)
            {
                Type -= 44;
                command = 0xD3;
            }

            mess[0] = command;
            mess[1] = Type;
            mess[2] = 0x04;

            try
            {
                MultiSendAndGet(BoardAddress.XF, 0, mess, resp);
            }
            catch (Exception)
            {
                throw new XFEApplicationException("Communication Error (FetchOutboundIEEE754Float)", XFEApplicationExceptionType.CommunicationError);
            }
            
             // Reset followed by WaitOne(20) gives the board up to 20 ms before the next frame.
             // The Reset matters because the handle is manual-reset and, if left set, would let
             // the wait pass straight through.
             _waitHandle.Reset();
             _waitHandle.WaitOne(20);
            
            try
            {
                MultiSendAndGet(BoardAddress.XF, 1, mess, resp);
            }	// try
            catch
            {
                throw new XFEApplicationException("Communication Error (FetchOutboundIEEE754Float)", XFEApplicationExceptionType.CommunicationError);
            }
            
             _waitHandle.Reset();
             _waitHandle.WaitOne(20);

            // BitHelper.MakeLong combines reply bytes 3 and 2 into the high half. That half is
            // shifted up 16 bits and added to the low half read next.
            long A = BitHelper.MakeLong(resp[3], resp[2]);

            mess[2] = 0x02;

            try
            {
                
                MultiSendAndGet(BoardAddress.XF, -1, mess, resp);
            }	// try
            catch
            {
                throw new XFEApplicationException("Communication Error (FetchOutboundIEEE754Float)", XFEApplicationExceptionType.CommunicationError);
            }
            long B = BitHelper.MakeLong(resp[3], resp[2]);

            A <<= 16;
            long temp = A + B;

            float sign = 1.0f;

            // Decodes the pattern by hand: bit 31 is the sign, bits 23 to 30 the biased exponent
            // and bits 0 to 22 the fraction. Each set fraction bit n adds 2^-(23-n), plus the
            // implicit 1. For 0x40C00000, the exponent is 129 - 127 = 2 and bit 22 gives 0.5, so
            // the value is 1.5 × 2^2 = 6.0; 0xC0C00000 gives -6.0.
            if ((temp >> 31) == 1)
            {
                sign = -1;
                temp &= 0x7FFFFFFF;
            }

            long B_s = temp >> 23;
            B_s -= 127;
            long S = temp & 0x7FFFFF;



            float tempFloat = 0.0f;
            for (int ndx = 22; ndx >= 0; ndx--)
            {
                if (((S >> ndx) & 0x01) == 1)
                {
                    tempFloat += (float)Math.Pow(2, -1 * (23 - ndx));
                }
            }
            tempFloat += 1.0f;

            float temp32 = sign * (float)Math.Pow(2, B_s) * tempFloat;

            // The first exchange marked the link busy, and neither later receive cleared it
            // because MultiSendAndGet passes SetBusy false. ResetBusy releases it here.
            ResetBusy();
            if (temp32 == 0.0F)
            {
                TraceHelper.WriteWarning("ControllerCommunication.FetchOutboundIEEE754Float; return 0");
            }

            return temp32;
        }

        /// <summary>
        /// Uses the same three-exchange read and decoding as FetchOutboundIEEE754Float, but always
        /// with command 0xD3 and no offset, and accepts Type 0 to 63. Fetch with Type 44 and this
        /// method with Type 0 send identical frames.
        /// </summary>
        public float SecondFetchOutboundIEEE754Float(byte Type)
        {
            if ((!Connected))
            {
                throw new XFEInstrumentControllerException("Lost communication (FetchOutboundIEEE754Float)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            if (Type < 0 || Type > 63)
            {
                throw new XFEApplicationException("Invalid Argument (SecondFetchOutboundIEEE754Float)", XFEApplicationExceptionType.InvalidArgument);
            }

            byte[] mess = new byte[4];
            byte[] resp = new byte[4];

            byte command = 0xD3;

            mess[0] = command;
            mess[1] = Type;
            mess[2] = 0x04;

            try
            {
                MultiSendAndGet(BoardAddress.XF, 0, mess, resp);
            }
            catch (Exception)
            {
                throw new XFEApplicationException("Communication Error (SecondFetchOutboundIEEE754Float)", XFEApplicationExceptionType.CommunicationError);
            }

            _waitHandle.Reset();
            _waitHandle.WaitOne(20);

            try
            {
                MultiSendAndGet(BoardAddress.XF, 1, mess, resp);
            }	// try
            catch
            {
                throw new XFEApplicationException("Communication Error (FetchOutboundIEEE754Float)", XFEApplicationExceptionType.CommunicationError);
            }

            _waitHandle.Reset();
            _waitHandle.WaitOne(20);

            long A = BitHelper.MakeLong(resp[3], resp[2]);

            mess[2] = 0x02;

            try
            {

                MultiSendAndGet(BoardAddress.XF, -1, mess, resp);
            }	// try
            catch
            {
                throw new XFEApplicationException("Communication Error (FetchOutboundIEEE754Float)", XFEApplicationExceptionType.CommunicationError);
            }
            long B = BitHelper.MakeLong(resp[3], resp[2]);

            A <<= 16;
            long temp = A + B;

            float sign = 1.0f;

            if ((temp >> 31) == 1)
            {
                sign = -1;
                temp &= 0x7FFFFFFF;
            }

            long B_s = temp >> 23;
            B_s -= 127;
            long S = temp & 0x7FFFFF;



            float tempFloat = 0.0f;
            for (int ndx = 22; ndx >= 0; ndx--)
            {
                if (((S >> ndx) & 0x01) == 1)
                {
                    tempFloat += (float)Math.Pow(2, -1 * (23 - ndx));
                }
            }
            tempFloat += 1.0f;

            float temp32 = sign * (float)Math.Pow(2, B_s) * tempFloat;

            ResetBusy();
            if (temp32 == 0.0F)
            {
                TraceHelper.WriteWarning("ControllerCommunication.FetchOutboundIEEE754Float; return 0");
            }
            return temp32;
        }

        /// <summary>
        /// Builds the 10-byte frame: [0] _SOM, [1] board address, [2] the constant 99, [3..6] the
        /// four message bytes, [7..8] CRC high and low, [9] _EOM. The CRC covers bytes 1 to 6, so
        /// it leaves out the start byte and its own bytes. Message must hold at least 10 bytes and
        /// Mess at least 4, or indexing throws.
        /// </summary>
        public void MakeMessage(BoardAddress Dest, byte[] Mess, byte[] Message)
        {
            byte dest = (byte)Dest;
            if (Mess.Length != 4 && Message.Length != 10)
            {
                throw new XFEInstrumentControllerException("Bad message length", XFEInstrumentControllerExceptionType.BadMessageLength);
            }
            Message[0] = _SOM;
            Message[1] = dest;
            Message[2] = 99;
            Message[3] = Mess[0];
            Message[4] = Mess[1];
            Message[5] = Mess[2];
            Message[6] = Mess[3];
            Message[9] = _EOM;
            Initcrc16();
            for (int i = 1; i < 7; i++)
            {
                Updatecrc16(Message[i]);
            }
            Message[7] = _crc16hi;
            Message[8] = _crc16lo;
        }

        /// <summary>
        /// Uses the same layout for a payload of NumBytes bytes in a frame of NumBytes + 6. The
        /// payload starts at index 3, the CRC covers 1 to NumBytes + 2 and is stored at NumBytes +
        /// 3 and NumBytes + 4, and _EOM comes last. With NumBytes = 4 the frame equals
        /// MakeMessage's; with 8 it is 14 bytes and the CRC sits at 11 and 12.
        /// </summary>
        public void MakeLongMessage(BoardAddress Dest, byte[] Mess, int NumBytes, byte[] Message)
        {
            byte dest = (byte)Dest;
            if (Mess.Length != NumBytes && Message.Length != NumBytes + 6)
            {
                throw new XFEInstrumentControllerException("Bad message length", XFEInstrumentControllerExceptionType.BadMessageLength);
            }
            Message[0] = _SOM;
            Message[1] = dest;
            Message[2] = 99;
            for (int i = 0; i < NumBytes; i++)
            {
                Message[3 + i] = Mess[i];
            }
            Message[NumBytes + 5] = _EOM;
            Initcrc16();
            for (int i = 1; i < (NumBytes + 3); i++)
            {
                Updatecrc16(Message[i]);
            }
            Message[NumBytes + 3] = _crc16hi;
            Message[NumBytes + 4] = _crc16lo;
        }

        /// <summary>
        /// Writes one 10-byte frame. With SetBusy it marks the link busy and records the calling
        /// thread in BusyThread, which the receive methods later clear. Both buffers are discarded
        /// first so leftover bytes cannot throw off the next byte count. A failed Write is logged
        /// and swallowed, so the caller only sees the missing reply; the length check and other
        /// errors are logged and rethrown.
        /// </summary>
        public void SendMessage(byte[] Message, bool SetBusy = true)
        {
            using (var sw = new MarkEntryExit($"SendMessage ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                try
                {
                    _waitHandle.Reset();
                    if (_SimulationMode) return;
                    if (Message.Length != 10)
                    {
                        throw new XFEInstrumentControllerException("Bad message length  on Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);
                    }
                    if (SetBusy)
                    {
                        _busy = true;
                        BusyThread = Thread.CurrentThread.ManagedThreadId;
                    }
                    // Kept so later error messages can name the command, frame bytes 3 and 4, even
                    // when they are raised from another method.
                    _LastCommand = Message[3];
                    _LastCommand2 = Message[4];
                    _serialPort.DiscardInBuffer();
                    _serialPort.DiscardOutBuffer();
                    try
                    {
                        _serialPort.Write(Message, 0, 10);
                    }
                    catch (Exception e)
                    {
                        PublishError("ControllerCommunication._serialPort.Write; Exception {0}\n{1}\n{2}", e.Message, e.InnerException, e.StackTrace);
                    }
                    _waitHandle.WaitOne(COM_WAIT_MS);
                }
                catch (Exception e)
                {
                    PublishError("ControllerCommunication._serialPort.Write; Exception {0}\n{1}\n{2}", e.Message, e.InnerException, e.StackTrace);
                    throw;
                }
            }
        }
            
        /// <summary>
        /// Works like SendMessage for frames of NumBytes bytes, but with no length check and
        /// without touching the busy flag. SendLong and SendFirmwareLine pair it with
        /// ReceiveMessage to get a 10-byte reply.
        /// </summary>
        public void SendLongMessage(byte[] Message, int NumBytes)
        {
            using (var sw = new MarkEntryExit($"SendLongMessage ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                try
                {
                    _waitHandle.Reset();
                    if (_SimulationMode) return;
                    _LastCommand = Message[3];
                    _LastCommand2 = Message[4];
                    _serialPort.DiscardInBuffer();
                    _serialPort.DiscardOutBuffer();
                    try
                    {
                        _serialPort.Write(Message, 0, NumBytes);
                    }
                    catch (Exception e)
                    {
                        PublishError("ControllerCommunication._serialPort.Write; Exception {0}\n{1}\n{2}", e.Message, e.InnerException, e.StackTrace);
                    }
                    _waitHandle.WaitOne(COM_WAIT_MS);
                }
                catch (Exception e)
                {
                    PublishError("ControllerCommunication._serialPort.Write; Exception {0}\n{1}\n{2}", e.Message, e.InnerException, e.StackTrace);
                    throw;
                }
            }
        }

        /// <summary>
        /// Empties both port buffers without taking the communications lock and without checking
        /// for simulation.
        /// </summary>
        public void ClearPortBuffers()
        {
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();
        }

        /// <summary>
        /// Text-mode write of one line with the port's newline appended. Errors are logged, not
        /// thrown, and a pause of up to COM_WAIT_MS follows.
        /// </summary>
        public void Write(string Line)
        {
            _waitHandle.Reset();
            if (_SimulationMode) return;
            try
            {
                _serialPort.WriteLine(Line);
            }
            catch (Exception e)
            {
                PublishError("ControllerCommunication._serialPort.WriteLine; Exception {0}\n{1}\n{2}", e.Message, e.InnerException, e.StackTrace);
            }
            _waitHandle.WaitOne(COM_WAIT_MS);

        }

        /// <summary>
        /// Blocks until a newline arrives or the 500 ms read timeout expires. On a timeout or other
        /// error it logs and returns the empty string, and it also returns empty in simulation, so
        /// callers cannot tell these cases from an empty line.
        /// </summary>
        public string ReadLine()
        {
            if (_SimulationMode) return "";
            _waitHandle.Reset();

            String response = string.Empty;

            try
            {
                response = _serialPort.ReadLine();
            }
            catch (Exception e)
            {
                PublishError("ControllerCommunication._serialPort.ReadLine; Exception {0}\n{1}\n{2}", e.Message, e.InnerException, e.StackTrace);
            }
            return response;
        }

        /// <summary>
        /// Waits for exactly 10 bytes and copies frame bytes 3 to 6 into Response. It returns true
        /// on failure: no 10-byte frame after 100 polls of up to COM_WAIT_MS, about 500 ms, or a
        /// first reply byte of 0xFF. It returns false on success, and in simulation without filling
        /// Response. SetBusy decides whether this call clears the busy flag; a wrong Response
        /// length clears it regardless and throws.
        /// </summary>
        public bool ReceiveMessage(byte[] Response, bool SetBusy = true, bool SendError = true)
        {
            using (var sw = new MarkEntryExit($"ReceiveMessage ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                try
                {
                    if (_SimulationMode) return false;


                    byte[] message = new byte[10];
                    if (Response.Length != 4)
                    {
                        _busy = false;
                        BusyThread = 0;
                        throw new XFEInstrumentControllerException("Bad response message length. Command: " + _LastCommand.ToString() + " : " + _LastCommand2.ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);
                    }


                    int i = 0;
                    _waitHandle.Reset();
                    // The loop waits for a count of exactly 10. If more or fewer bytes arrive, it
                    // runs all 100 passes and the frame is rejected.
                    while (_serialPort.BytesToRead != 10 && i != 100)
                    {
                        _waitHandle.WaitOne(COM_WAIT_MS);
                        i++;
                    }
                    if (_serialPort.BytesToRead != 10)
                    {
                        TraceHelper.WriteError("ControllerCommunication.ReceiveMessage; BytesToRead error in ReceiveMessage" + _serialPort.BytesToRead.ToString() + " Command: " + _LastCommand.ToString() + " : " + _LastCommand2.ToString());
                        if (SetBusy)
                        {
                            _busy = false;
                            BusyThread = 0;
                        }
                        return true;
                    }

                    try
                    {
                        // A failed Read is logged only when SendError is set and is otherwise
                        // ignored. message then holds whatever was read, and zeros if nothing was.
                        _serialPort.Read(message, 0, 10);
                    }
                    catch (Exception e)
                    {
                        if (SendError)
                        {
                            PublishError("ControllerCommunication._serialPort.Read; Exception {0}\n{1}\n{2}", e.Message, e.InnerException, e.StackTrace);
                        }
                    }

                    // Copies the payload from offset 3, then discards everything left in the input
                    // buffer.
                    Array.ConstrainedCopy(message, 3, Response, 0, 4);
                    _serialPort.DiscardInBuffer();
                    if (SetBusy)
                    {
                        _busy = false;
                        BusyThread = 0;
                    }
                    // A first payload byte of 0xFF counts as a rejection, and SendError decides
                    // whether it is logged. Any other value counts as success here; callers such
                    // as GetFirmwarePartNumber apply their own status checks.
                    if (Response[0] == 0xFF)
                    {
                        if (SendError)
                        {
                            PublishError("ControllerCommunication.ReceiveMessage; The command {0} : {1} was not Acknowledged", _LastCommand.ToString(), _LastCommand2.ToString());
                        }
                        return true;
                    }

                    return false;
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Sends one 4-byte command and waits for the 4-byte reply, resending up to MAX_RETRIES
        /// times. ReceiveMessage logs failures only on the last attempt, so earlier misses stay
        /// quiet. Returns false on success; after a final failure it throws when ThrowException is
        /// true and otherwise returns true. In simulation it returns false at once, and Response
        /// keeps its earlier contents.
        /// </summary>
        public bool SendAndGet(BoardAddress Board, byte[] Message, byte[] Response, bool ThrowException = true)
        {
            using (var sw = new MarkEntryExit($"SendAndGet ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                if (_SimulationMode) return false;

                byte[] mess = new byte[10];

                if (Response.Length != 4 && Message.Length != 4)
                {
                    throw new XFEInstrumentControllerException("Bad message length. Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);
                }

                MakeMessage(Board, Message, mess);
                if (_FileWriter != null)
                {
                    _FileWriter.WriteLine("Send And Get Thread: " + System.Threading.Thread.CurrentThread.ManagedThreadId);
                }
                bool exceptionOccurred = false;
                // With MAX_RETRIES = 3, attempts 0 and 1 fail quietly and loop again. Attempt 2
                // logs its failure and breaks with exceptionOccurred still true, so the caller
                // gets the exception or true.
                for (int ndx = 0; ndx < MAX_RETRIES; ndx++)
                {
                    SendMessage(mess);
                    if (_FileWriter != null)
                    {
                        string outMess = " ";
                        for (int loop = 0; loop < mess.Count(); loop++)
                        {
                            outMess += mess[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Sending: " + outMess);
                    }
                    bool throwErr = false;
                    if (ndx == (MAX_RETRIES - 1))
                    {
                        throwErr = true;
                    }
                    if (ReceiveMessage(Response, true, throwErr))
                    {
                        if (_FileWriter != null)
                        {
                            _FileWriter.WriteLine("BAD RECEIVE");
                        }
                        exceptionOccurred = true;

                        // mess[3] is the first byte of the caller's message, so DoNotRetry matches
                        // on the command byte, and a listed command stops after its first failed
                        // receive.
                        bool retry = true;
                        for (int loop = 0; loop < DoNotRetry.Length; loop++)
                        {
                            if (mess[3] == DoNotRetry[loop])
                            {
                                retry = false;
                                break;
                            }
                        }

                        // Don't retry if it's the last attempt so that any clients have the chance to trigger an alarm and handle their failure response.
                        if (ndx == (MAX_RETRIES - 1))
                        {
                            retry = false;
                        }

                        if (retry == false)
                        {
                            break;
                        }
                        // Cleared so that a later successful attempt ends the loop as a success.
                        // The next failure sets it again.
                        exceptionOccurred = false;
                        {
                            StringBuilder sw2 = new StringBuilder();
                            sw2.Append(string.Format("SendAndGet Retry {0} Message", ndx));
                            for (int j = 0; j < mess.Length; j++)
                            {
                                sw2.Append(string.Format(" {0}", mess[j]));
                            }
                            sw2.AppendLine();

                        }
                    }
                    else
                    {
                        if (_FileWriter != null)
                        {
                            string inMess = " ";
                            for (int loop = 0; loop < Response.Count(); loop++)
                            {
                                inMess += Response[loop].ToString("X") + " ";
                            }
                            _FileWriter.WriteLine("Received: " + inMess);
                            _FileWriter.WriteLine(" ");
                        }
                        exceptionOccurred = false;
                        break;
                    }

                }
                if (exceptionOccurred == true)
                {

                    if (_FileWriter != null)
                    {
                        _FileWriter.WriteLine("BAD RETURN " + ThrowException.ToString());
                    }

                    if (ThrowException)
                    {
                        throw new XFEInstrumentControllerException("Communication Error. Command: " + _LastCommand.ToString() + " : " + _LastCommand2.ToString(), XFEInstrumentControllerExceptionType.CommunicationError);
                    }
                    return true;
                }

                if (_FileWriter != null)
                {
                    _FileWriter.WriteLine("GOOD RETURN ");
                }
                return false;
            }
        }

        /// <summary>
        /// Clears the busy flag and the static BusyThread. Used after multi-frame exchanges whose
        /// receives were told not to clear them.
        /// </summary>
        public void ResetBusy()
        {
            _busy = false;
           
            BusyThread = 0;
        }

        /// <summary>
        /// Sends one frame of a multi-frame exchange and reads its reply, with no retries. Index 0,
        /// the first frame, marks the link busy; -1 (last) and any other value (middle) send
        /// without touching it. All three receive with SetBusy false, so the caller must call
        /// ResetBusy. The -1 and middle branches differ only in the blank line written to the
        /// recording file.
        /// </summary>
        public bool MultiSendAndGet(BoardAddress Board, int Index, byte[] Message, byte[] Response, bool ThrowException = true)
        {
            using (var sw = new MarkEntryExit($"MultiSendAndGet ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                if (_SimulationMode) return false;

                byte[] mess = new byte[10];
                if (Response.Length != 4 && Message.Length != 4)
                {
                    throw new XFEInstrumentControllerException("Bad message length. Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);
                }
                MakeMessage(Board, Message, mess);
                if (Index == 0)
                {
                    SendMessage(mess);
                    if (_FileWriter != null)
                    {
                        string outMess = " ";
                        for (int loop = 0; loop < mess.Count(); loop++)
                        {
                            outMess += mess[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Sending: " + outMess);
                    }
                    if (ReceiveMessage(Response, false, true))
                    {
                        if (ThrowException)
                        {
                            throw new XFEInstrumentControllerException("Communication Error Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.CommunicationError);
                        }
                        return true;
                    }
                    if (_FileWriter != null)
                    {
                        string inMess = " ";
                        for (int loop = 0; loop < Response.Count(); loop++)
                        {
                            inMess += Response[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Received: " + inMess);
                    }
                }
                else if (Index == -1)
                {
                    SendMessage(mess, false);
                    if (_FileWriter != null)
                    {
                        string outMess = " ";
                        for (int loop = 0; loop < mess.Count(); loop++)
                        {
                            outMess += mess[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Sending: " + outMess);
                    }
                    if (ReceiveMessage(Response, false, true))
                    {
                        if (ThrowException)
                        {
                            throw new XFEInstrumentControllerException("Communication Error Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.CommunicationError);
                        }
                        return true;
                    }
                    if (_FileWriter != null)
                    {
                        string inMess = " ";
                        for (int loop = 0; loop < Response.Count(); loop++)
                        {
                            inMess += Response[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Received: " + inMess);
                    }

                }
                else
                {
                    SendMessage(mess, false);
                    if (_FileWriter != null)
                    {
                        string outMess = " ";
                        for (int loop = 0; loop < mess.Count(); loop++)
                        {
                            outMess += mess[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Sending: " + outMess);
                    }
                    if (ReceiveMessage(Response, false, true))
                    {
                        if (ThrowException)
                        {
                            throw new XFEInstrumentControllerException("Communication Error Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.CommunicationError);
                        }
                        return true;
                    }
                    if (_FileWriter != null)
                    {
                        string inMess = " ";
                        for (int loop = 0; loop < Response.Count(); loop++)
                        {
                            inMess += Response[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Received: " + inMess);
                        _FileWriter.WriteLine(" ");
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// One exchange without retries that expects a 30-byte reply and puts its 24 payload bytes
        /// into Response through ReceiveLongMessage. Any failure throws CommunicationError, and a
        /// Response that is not 24 bytes makes ReceiveLongMessage throw BadMessageLength.
        /// </summary>
        public void SendAndGetLong(BoardAddress Board, byte[] Message, byte[] Response)
        {
            using (var sw = new MarkEntryExit($"SendAndGetLong ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                if (_SimulationMode) return;

                byte[] mess = new byte[10];

                if (Response.Length != 24 && Message.Length != 4)
                {
                    throw new XFEInstrumentControllerException("Bad message length Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);
                }
                MakeMessage(Board, Message, mess);

                SendMessage(mess);
                if (_FileWriter != null)
                {
                    string outMess = " ";
                    for (int loop = 0; loop < mess.Count(); loop++)
                    {
                        outMess += mess[loop].ToString("X") + " ";
                    }
                    _FileWriter.WriteLine("Sending: " + outMess);
                }
                if (ReceiveLongMessage(Response))
                {
                    throw new XFEInstrumentControllerException("Communication Error Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.CommunicationError);
                }
                if (_FileWriter != null)
                {
                    string inMess = " ";
                    for (int loop = 0; loop < Response.Count(); loop++)
                    {
                        inMess += Response[loop].ToString("X") + " ";
                    }
                    _FileWriter.WriteLine("Received: " + inMess);
                    _FileWriter.WriteLine(" ");
                }
            }
        }

        /// <summary>
        /// Works like SendAndGetLong, but ReceiveVariableMessage sizes the expected reply from
        /// Response as Response.Length + 6 bytes, so a 12-byte Response waits for an 18-byte frame.
        /// </summary>
        public void SendAndGetVariable(BoardAddress Board, byte[] Message, byte[] Response)
        {
            using (var sw = new MarkEntryExit($"SendAndGetVariable ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                if (_SimulationMode) return;

                byte[] mess = new byte[10];

                if (Response.Length != 24 && Message.Length != 4)
                {
                    throw new XFEInstrumentControllerException("Bad message length Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);
                }
                MakeMessage(Board, Message, mess);

                SendMessage(mess);
                if (_FileWriter != null)
                {
                    string outMess = " ";
                    for (int loop = 0; loop < mess.Count(); loop++)
                    {
                        outMess += mess[loop].ToString("X") + " ";
                    }
                    _FileWriter.WriteLine("Sending: " + outMess);
                }
                if (ReceiveVariableMessage(Response))
                {
                    throw new XFEInstrumentControllerException("Communication Error Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.CommunicationError);
                }
                if (_FileWriter != null)
                {
                    string inMess = " ";
                    for (int loop = 0; loop < Response.Count(); loop++)
                    {
                        inMess += Response[loop].ToString("X") + " ";
                    }
                    _FileWriter.WriteLine("Received: " + inMess);
                    _FileWriter.WriteLine(" ");
                }
            }
        }

        /// <summary>
        /// Works like SendAndGetLong for a 16-byte reply whose 10 payload bytes go into Response.
        /// GetFirmwarePartNumber uses it for boards other than XF.
        /// </summary>
        public void SendAndGetMedium(BoardAddress Board, byte[] Message, byte[] Response)
        {
            using (var sw = new MarkEntryExit($"SendAndGetMedium ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                if (_SimulationMode) return;

                byte[] mess = new byte[10];

                if (Response.Length != 10 && Message.Length != 4)
                {
                    throw new XFEInstrumentControllerException("Bad message length Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);
                }
                MakeMessage(Board, Message, mess);

                SendMessage(mess);
                if (_FileWriter != null)
                {
                    string outMess = " ";
                    for (int loop = 0; loop < mess.Count(); loop++)
                    {
                        outMess += mess[loop].ToString("X") + " ";
                    }
                    _FileWriter.WriteLine("Sending: " + outMess);
                }
                if (ReceiveMediumMessage(Response))
                {
                    throw new XFEInstrumentControllerException("Communication Error Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.CommunicationError);
                }
                if (_FileWriter != null)
                {
                    string inMess = " ";
                    for (int loop = 0; loop < Response.Count(); loop++)
                    {
                        inMess += Response[loop].ToString("X") + " ";
                    }
                    _FileWriter.WriteLine("Received: " + inMess);
                    _FileWriter.WriteLine(" ");
                }
            }
        }

        /// <summary>
        /// Sends a 4-byte command and requires an acknowledgement, with the same retry and
        /// DoNotRetry rules as SendAndGet. The reply goes into a local buffer that is only written
        /// to the recording file. Unlike SendAndGet, it always throws after a final failure.
        /// </summary>
        public void Send(BoardAddress Board, byte[] Message)
        {
            using (var sw = new MarkEntryExit($"Send ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                if (_SimulationMode) return;

                byte[] mess = new byte[10];
                byte[] resp = new byte[4];

                if (Message.Length != 4)
                {
                    throw new XFEInstrumentControllerException("Bad message length Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);
                }

                MakeMessage(Board, Message, mess);
                bool exceptionOccurred = false;
                for (int ndx = 0; ndx < MAX_RETRIES; ndx++)
                {
                    SendMessage(mess);

                    if (_FileWriter != null)
                    {
                        string outMess = " ";
                        for (int loop = 0; loop < mess.Count(); loop++)
                        {
                            outMess += mess[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Sending: " + outMess);
                    }

                    bool throwErr = false;
                    if (ndx == (MAX_RETRIES - 1))
                    {
                        throwErr = true;
                    }
                    if (ReceiveMessage(resp, true, throwErr))
                    {
                        exceptionOccurred = true;

                        bool retry = true;
                        for (int loop = 0; loop < DoNotRetry.Length; loop++)
                        {
                            if (mess[3] == DoNotRetry[loop])
                            {
                                retry = false;
                                break;
                            }
                        }

                        // Don't retry if it's the last attempt so that any clients have the chance to trigger an alarm and handle their failure response.
                        if (ndx == (MAX_RETRIES - 1))
                        {
                            retry = false;
                        }

                        if (retry == false)
                        {
                            break;
                        }

                        exceptionOccurred = false;

                        {
                            StringBuilder sw2 = new StringBuilder();
                            sw2.Append(string.Format("SendAndGet Retry {0} Message", ndx));
                            for (int j = 0; j < mess.Length; j++)
                            {
                                sw2.Append(string.Format(" {0}", mess[j]));
                            }
                            sw2.AppendLine();

                        }
                    }

                    else
                    {
                        if (_FileWriter != null)
                        {
                            string inMess = " ";
                            for (int loop = 0; loop < resp.Count(); loop++)
                            {
                                inMess += resp[loop].ToString("X") + " ";
                            }
                            _FileWriter.WriteLine("Received: " + inMess);
                            _FileWriter.WriteLine(" ");
                        }
                        exceptionOccurred = false;

                        break;
                    }

                }
                if (exceptionOccurred == true)
                {
                    throw new XFEInstrumentControllerException("Communication Error. Command: " + _LastCommand.ToString() + " : " + _LastCommand2.ToString(), XFEInstrumentControllerExceptionType.CommunicationError);
                }
            }
        }


        /// <summary>
        /// Retrying send of a payload of NumBytes bytes framed by MakeLongMessage, expecting the
        /// usual 10-byte acknowledgement. SendLongMessage does not set the busy flag, but
        /// ReceiveMessage is called with SetBusy true, so the flag is cleared after each reply.
        /// DoNotRetry is checked against frame byte 3, the first payload byte.
        /// </summary>
        public void SendLong(BoardAddress Board, byte[] Message, int NumBytes)
        {
            using (var sw = new MarkEntryExit($"Send ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                if (_SimulationMode) return;

                byte[] mess = new byte[NumBytes + 6];
                byte[] resp = new byte[4];

                if (Message.Length != NumBytes)
                {
                    throw new XFEInstrumentControllerException("Bad message length Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);
                }

                MakeLongMessage(Board, Message, NumBytes, mess);
                bool exceptionOccurred = false;
                for (int ndx = 0; ndx < MAX_RETRIES; ndx++)
                {
                    SendLongMessage(mess, (NumBytes + 6));

                    if (_FileWriter != null)
                    {
                        string outMess = " ";
                        for (int loop = 0; loop < mess.Count(); loop++)
                        {
                            outMess += mess[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Sending: " + outMess);
                    }

                    bool throwErr = false;
                    if (ndx == (MAX_RETRIES - 1))
                    {
                        throwErr = true;
                    }
                    if (ReceiveMessage(resp, true, throwErr))
                    {
                        exceptionOccurred = true;

                        bool retry = true;
                        for (int loop = 0; loop < DoNotRetry.Length; loop++)
                        {
                            if (mess[3] == DoNotRetry[loop])
                            {
                                retry = false;
                                break;
                            }
                        }

                        // Don't retry if it's the last attempt so that any clients have the chance to trigger an alarm and handle their failure response.
                        if (ndx == (MAX_RETRIES - 1))
                        {
                            retry = false;
                        }

                        if (retry == false)
                        {
                            break;
                        }

                        exceptionOccurred = false;

                        {
                            StringBuilder sw2 = new StringBuilder();
                            sw2.Append(string.Format("SendAndGet Retry {0} Message", ndx));
                            for (int j = 0; j < mess.Length; j++)
                            {
                                sw2.Append(string.Format(" {0}", mess[j]));
                            }
                            sw2.AppendLine();

                        }
                    }

                    else
                    {
                        if (_FileWriter != null)
                        {
                            string inMess = " ";
                            for (int loop = 0; loop < resp.Count(); loop++)
                            {
                                inMess += resp[loop].ToString("X") + " ";
                            }
                            _FileWriter.WriteLine("Received: " + inMess);
                            _FileWriter.WriteLine(" ");
                        }
                        exceptionOccurred = false;

                        break;
                    }

                }
                if (exceptionOccurred == true)
                {
                    throw new XFEInstrumentControllerException("Communication Error. Command: " + _LastCommand.ToString() + " : " + _LastCommand2.ToString(), XFEInstrumentControllerExceptionType.CommunicationError);
                }
            }
        }

        /// <summary>
        /// Frames and writes the command without waiting for a reply, without retries and without
        /// the busy flag. It takes no guard of its own; SendMessage still takes one for the write.
        /// </summary>
        public void LoaderSend(BoardAddress Board, byte[] Message)
        {
            if (_SimulationMode) return;

            byte[] mess = new byte[10];
            byte[] resp = new byte[4];

            if (Message.Length != 4)
            {
                throw new XFEInstrumentControllerException("Bad message length Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);
            }

            MakeMessage(Board, Message, mess);
            SendMessage(mess, false);
        }

        /// <summary>
        /// Sends one frame of a multi-frame write and requires an acknowledgement, with no retries,
        /// throwing CommunicationError on failure. Index 0 marks the link busy; -1 clears it after
        /// the reply, because its receive passes SetBusy true; any other index leaves it unchanged.
        /// StoreInboundIEEE754Float calls it with 0, 1 and -1 in that order, so the flag stays set
        /// across all three frames.
        /// </summary>
        public void MultiSend(BoardAddress Board, int Index, byte[] Message)
        {
            using (var sw = new MarkEntryExit($"MultiSend ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                if (_SimulationMode) return;

                byte[] mess = new byte[10];
                byte[] resp = new byte[4];
                if (Message.Length != 4)
                {
                    throw new XFEInstrumentControllerException("Bad message length Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);
                }
                MakeMessage(Board, Message, mess);
                if (Index == 0)
                {

                    SendMessage(mess);
                    if (_FileWriter != null)
                    {
                        string outMess = " ";
                        for (int loop = 0; loop < mess.Count(); loop++)
                        {
                            outMess += mess[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Sending: " + outMess);
                    }
                    if (ReceiveMessage(resp, false, true))
                    {
                        throw new XFEInstrumentControllerException("Communication Error Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.CommunicationError);
                    }
                    if (_FileWriter != null)
                    {
                        string inMess = " ";
                        for (int loop = 0; loop < resp.Count(); loop++)
                        {
                            inMess += resp[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Received: " + inMess);
                    }
                } // if 0
                else if (Index == -1)
                {
                    SendMessage(mess, false);
                    if (_FileWriter != null)
                    {
                        string outMess = " ";
                        for (int loop = 0; loop < mess.Count(); loop++)
                        {
                            outMess += mess[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Sending: " + outMess);
                    }
                    if (ReceiveMessage(resp, true, true))
                    {
                        throw new XFEInstrumentControllerException("Communication Error Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.CommunicationError);
                    }
                    if (_FileWriter != null)
                    {
                        string inMess = " ";
                        for (int loop = 0; loop < resp.Count(); loop++)
                        {
                            inMess += resp[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Received: " + inMess);
                    }
                } // if -1
                else
                {
                    SendMessage(mess, false);
                    if (_FileWriter != null)
                    {
                        string outMess = " ";
                        for (int loop = 0; loop < mess.Count(); loop++)
                        {
                            outMess += mess[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Sending: " + outMess);
                    }
                    if (ReceiveMessage(resp, false, true))
                    {
                        throw new XFEInstrumentControllerException("Communication Error Command: " + Message[0].ToString(), XFEInstrumentControllerExceptionType.CommunicationError);
                    }
                    if (_FileWriter != null)
                    {
                        string inMess = " ";
                        for (int loop = 0; loop < resp.Count(); loop++)
                        {
                            inMess += resp[loop].ToString("X") + " ";
                        }
                        _FileWriter.WriteLine("Received: " + inMess);
                        _FileWriter.WriteLine(" ");
                    }
                }// else
            }
        }

        /// <summary>
        /// Polls up to 50 times, about 250 ms, for exactly 30 bytes, then copies 24 payload bytes
        /// from offset 3. It returns true on timeout and false on success, clears the busy flag
        /// either way, and throws if Response is not 24 bytes. Unlike ReceiveMessage, it does not
        /// inspect the first reply byte.
        /// </summary>
        public bool ReceiveLongMessage(byte[] Response)
        {
            using (var sw = new MarkEntryExit($"ReceiveLongMessage ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                if (_SimulationMode) return false;

                byte[] message = new byte[30];
                if (Response.Length != 24)
                {
                    throw new XFEInstrumentControllerException("Bad message length Command: " + _LastCommand.ToString() + " : " + _LastCommand2.ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);

                }

                int i = 0;
                _waitHandle.Reset();
                while (_serialPort.BytesToRead != 30 && i != 50)
                {
                    _waitHandle.WaitOne(COM_WAIT_MS);
                    i++;
                }

                if (_serialPort.BytesToRead != 30)
                {
                    _busy = false;
                    BusyThread = 0;
                    return true;
                }
                _serialPort.Read(message, 0, 30);
                Array.ConstrainedCopy(message, 3, Response, 0, 24);
                _busy = false;
                BusyThread = 0;
                return false;
            }
        }

        /// <summary>
        /// Expects exactly Response.Length + 6 bytes within 50 polls, for example 18 for a 12-byte
        /// Response, and copies the payload from offset 3. The scratch buffer holds 256 bytes, so
        /// Response may be at most 250 bytes long or Read throws.
        /// </summary>
        public bool ReceiveVariableMessage(byte[] Response)
        {
            using (var sw = new MarkEntryExit($"ReceiveVariableMessage ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                if (_SimulationMode) return false;

                byte[] message = new byte[256];
                int ndx = Response.Length + 6;

                int i = 0;
                _waitHandle.Reset();
                while (_serialPort.BytesToRead != ndx && i != 50)
                {
                    _waitHandle.WaitOne(COM_WAIT_MS);
                    i++;
                }

                if (_serialPort.BytesToRead != ndx)
                {
                    _busy = false;
                    BusyThread = 0;
                    return true;
                }
                _serialPort.Read(message, 0, ndx);
                Array.ConstrainedCopy(message, 3, Response, 0, Response.Length);
                _busy = false;
                BusyThread = 0;
                return false;
            }
        }

        /// <summary>
        /// Expects exactly 16 bytes within 50 polls and copies 10 payload bytes from offset 3. On a
        /// timeout it reads whatever has arrived, up to 17 bytes, into a throwaway buffer before
        /// returning true.
        /// </summary>
        public bool ReceiveMediumMessage(byte[] Response)
        {
            using (var sw = new MarkEntryExit($"ReceiveMediumMessage ThreadId {Thread.CurrentThread.ManagedThreadId}"))
            {
                if (_SimulationMode) return false;

                byte[] message = new byte[16];
                byte[] msg = new byte[17];
                if (Response.Length != 10)
                {
                    throw new XFEInstrumentControllerException("Bad message length Command: " + _LastCommand.ToString() + " : " + _LastCommand2.ToString(), XFEInstrumentControllerExceptionType.BadMessageLength);

                }

                int i = 0;
                _waitHandle.Reset();
                while (_serialPort.BytesToRead != 16 && i != 50)
                {
                    _waitHandle.WaitOne(COM_WAIT_MS);
                    i++;
                }

                if (_serialPort.BytesToRead != 16)
                {
                    _busy = false;
                    BusyThread = 0;
                    _serialPort.Read(msg, 0, 17);
                    return true;
                }
                _serialPort.Read(message, 0, 16);
                Array.ConstrainedCopy(message, 3, Response, 0, 10);
                _busy = false;
                BusyThread = 0;
                return false;
            }
        }

        /// <summary>
        /// Sends one text line as a variable-length frame: _SOM, board, a length byte (99 for XF,
        /// Line.Length + 3 otherwise), 0xFB, the length as two bytes, one byte per character, the
        /// CRC over bytes 1 to 5 + Line.Length, then _EOM. The frame is Line.Length + 9 bytes long.
        /// Returns false only when the 10-byte reply arrives with first byte 0; a missing reply, a
        /// non-zero status or an exception while sending all return true.
        /// </summary>
        public bool SendFirmwareLine(BoardAddress Board, string Line)
        {
            byte[] mess = new byte[1101];
            mess[0] = _SOM;
            mess[1] = System.Convert.ToByte(Board);
            if (Board == BoardAddress.XF)
            {
                mess[2] = 99;
            }
            else
            {
                mess[2] = System.Convert.ToByte(Line.Length + 3);
            }
            mess[3] = 0xFB;
            mess[4] = BitHelper.HiByte((short)Line.Length);
            mess[5] = BitHelper.LoByte((short)Line.Length);
            int ndx = 6;
            for (int i = 0; i < Line.Length; i++)
            {
                // Convert.ToByte throws OverflowException for characters above 255, and for non-XF
                // boards the length byte throws once Line.Length exceeds 252. Both happen before
                // the try, so they reach the caller instead of returning true. The 1101-byte
                // buffer fits lines of up to 1092 characters.
                byte b = System.Convert.ToByte(Line[i]);
                mess[ndx] = b;
                ndx++;
            }
            Initcrc16();
            for (int i = 1; i <= (5 + Line.Length); i++)
            {
                Updatecrc16(mess[i]);
            }
            mess[ndx] = _crc16hi;
            ndx++;
            mess[ndx] = _crc16lo;
            ndx++;
            mess[ndx] = _EOM;
            try
            {
                SendLongMessage(mess, ndx + 1);
                byte[] resp = new byte[4];
                if (ReceiveMessage(resp,false,true))
                {
                    throw new XFEInstrumentControllerException("Communication Error Command: SendFirmwareLine", XFEInstrumentControllerExceptionType.CommunicationError);
                }
                if (resp[0] != 0)
                {
                    return true;
                }

            }
            catch (Exception)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Binary variant that sends NumToSend bytes from data, starting at StartIndex, behind the
        /// fixed header bytes 9, 99 and 0x90 and a two-byte count, with the same CRC, end byte and
        /// reply handling. Indexing past the end of data throws before the try, and the buffer
        /// holds at most 1092 payload bytes.
        /// </summary>
        public bool SendFirmwareLine(BoardAddress Board, List<byte> data, int StartIndex, int NumToSend)
        {
            byte[] mess = new byte[1101];
            mess[0] = _SOM;
            mess[1] = 9;
            mess[2] = 99;
            mess[3] = 0x90;
            mess[4] = BitHelper.HiByte((short)NumToSend);
            mess[5] = BitHelper.LoByte((short)NumToSend);
            int ndx = 6;
            for (int i = 0; i < NumToSend; i++)
            {
                mess[ndx] = data[StartIndex + i];
                ndx++;
            }
            Initcrc16();
            for (int i = 1; i <= (5 + NumToSend); i++)
            {
                Updatecrc16(mess[i]);
            }
            mess[ndx] = _crc16hi;
            ndx++;
            mess[ndx] = _crc16lo;
            ndx++;
            mess[ndx] = _EOM;
            try
            {
                SendLongMessage(mess, ndx + 1);
                byte[] resp = new byte[4];
                if (ReceiveMessage(resp, false, true))
                {
                    throw new XFEInstrumentControllerException("Communication Error Command: SendFirmwareLine", XFEInstrumentControllerExceptionType.CommunicationError);
                }
                if (resp[0] != 0)
                {
                    return true;
                }

            }
            catch (Exception)
            {
                return true;
            }
            return false;
        }

        #region MarkEntryExit
        /// <summary>
        /// Scope guard for the process-wide CommunicationsMutex: the constructor takes the lock and
        /// Dispose releases it once, so each using block holds it for the whole transfer. Outer
        /// methods such as SendAndGet hold one guard while SendMessage and ReceiveMessage take
        /// their own on the same thread. The class has no finalizer, so a guard that is never
        /// disposed never releases the lock.
        /// </summary>
        public class MarkEntryExit : IDisposable
        {
            private String _Message;
            private Boolean _disposed;

            public MarkEntryExit(String Message)
            {
                _Message = Message;
                CommunicationsMutex.Instance.Lock(true);
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// _disposed turns a second Dispose into a no-op, so Unlock runs only once for each
            /// Lock.
            /// </summary>
            protected virtual void Dispose(Boolean disposing)
            {
                if ( !_disposed )
                {
                    if ( disposing )
                    {
                        CommunicationsMutex.Instance.Unlock();
                    }
                    _disposed = true;
                }
            }
        }
        #endregion
    }
}
