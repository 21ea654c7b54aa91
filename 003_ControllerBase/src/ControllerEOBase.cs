/*
 * Drives EmbeddedOptics LED boards over the controller's communication link. It keeps a local
 * mirror of LED DAC values, on/off status, per-acquisition masks and simulated drift for 96 LED
 * slots (8 rows by 12 columns) on each board. Setters check the connection and their ranges,
 * update the mirror, then send four-byte messages through ControllerMonitoring.XFECommunication;
 * getters either read the mirror or query the board and build values from reply bytes.
 * Construction runs Init, which sizes the arrays, pushes reference gains from the configuration
 * service (or defaults) to the boards and rewrites channel offsets, so the link must be connected
 * when the object is built. Virtual mapping methods turn analyte names, rows, columns and channels
 * into board addresses and board positions, and derived classes change the layout by overriding
 * them.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using System.Threading;

using XFE.Infrastructure.Instrument.Controller;
using Xfe.Instrument.Controller.Exceptions;
using Xfe.Instrument.Controller.Enums;
using XFE.Infrastructure.Diagnostics;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using ElvaVio.Util;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Interfaces;
using XfeInstrumentBase;

namespace ControllerBase
{

    /// <summary>
    /// Base class for EmbeddedOptics Controllers
    /// EmbeddedOptics boards are defined by number of Analytes per board, number of Rows per analyte, and number of Columns per analyte.
    /// </summary>
    public abstract class ControllerEOBase : IControllerEO
    {
        #region Members
        /// <summary>
        /// Provides the communication link used by every board request; methods that touch the
        /// boards or the LED mirror check its Connected flag before doing anything else.
        /// </summary>
        private IControllerMonitoring
            _controllerMonitoring;          // Monitoring object associated with this controller

        /// <summary>
        /// Manual-reset handle that is reset before each WaitOne and never set in this class, so
        /// each wait runs to its timeout and acts as a fixed delay: 20 ms between busy polls, 100
        /// ms after offset reads and writes.
        /// </summary>
        private EventWaitHandle _waitHandle;

        /// <summary>
        /// Cached LED DAC values; the first index is the board's numeric value minus 1 and the
        /// second is the slot Row * 12 + Column. GetLEDValue returns these without querying the
        /// board, and they are stored unscaled by ArtificialGain.
        /// </summary>
        private Int64[,] _LEDValues;
        /// <summary>
        /// Mirror of which LED slots are on; SetLEDStatus, SetRowLEDStatus and SetAcqRowLEDStatus
        /// update it alongside the commands they send, and AnalyteOFF reads it to skip LEDs that
        /// are already off.
        /// </summary>
        private Boolean[,] _LEDStatus;
        /// <summary>
        /// Per-acquisition enable flags with first index Acquisition - 1; EnableLEDForAcquisition
        /// sets entries, and SetAcqRowLEDStatus changes the cached status only of slots flagged
        /// here.
        /// </summary>
        private Boolean[,] _LEDMask;
        private Int64[,] _sHighGain;

        /// <summary>
        /// Sizes the first dimension of every per-board array, so each board that MapBoard returns
        /// for an available analyte needs a numeric value from 1 to this count.
        /// </summary>
        private Int32 _numEOBoards;
        private Int32 _numRowsPerAnalyte;
        private Int32 _numColumnsPerAnalyte;
        /// <summary>
        /// Number of channels walked per analyte by InitOffsets, ReadLowGains, ReadHighGains and
        /// both reference gain loaders.
        /// </summary>
        private Int32 _numChannelsPerAnalyte;

        /// <summary>
        /// Multiplier applied by SetLEDColumnDAC and SetLED_DAC just before sending; the cached LED
        /// values stay unscaled.
        /// </summary>
        private Double _artificialGain;
        private Double _minimumFirmware;

        /// <summary>
        /// Accumulated simulated drift per board and LED slot, grown by SimulationDriftIncrement
        /// when LEDs are switched on.
        /// </summary>
        private Int64[,] _DriftSimulator;
        private Int64 _simulateDriftIncrement;
        /// <summary>
        /// Drift that SetLEDColumnDAC adds to nonzero values. SetLEDStatus loads it from
        /// _DriftSimulator for the LED being switched on, and SetLED_DAC resets it to 0, so the
        /// value used depends on which of the two ran last.
        /// </summary>
        private Int64 _simulationDrift;

        /// <summary>
        /// Supplies the instrument configuration whose ReferenceGains list mirrors the gains set on
        /// the boards, and saves that configuration.
        /// </summary>
        private IConfigurationService _configurationService { get; set; }

        /// <summary>
        /// Typed view of the service's configuration data. The as cast yields null when the data is
        /// of another type, and all reference gain code relies on it being this type.
        /// </summary>
        private XFE.Client.Domain.Instrument.XfeConfigurationData instrumentConfigurationData
        {
            get
            {
                return _configurationService.InstrumentConfigurationData as 
                    XFE.Client.Domain.Instrument.XfeConfigurationData;
            }
        }
        #endregion


        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="NumEOBoards">Number of different EmbeddedOptics Boards</param>
        /// <param name="NumRowsPerAnalyte">Number of Rows per Analyte</param>
        /// <param name="NumColumnsPerAnalyte">Number of Columns per Analyte</param>
        /// <param name="NumChannelsPerAnalyte">Number of Channels per Analyte</param>
        /// <param name="InstMonitoring">Instrument monitoring object</param>
        public ControllerEOBase(Int32 NumEOBoards, Int32 NumRowsPerAnalyte, Int32 NumColumnsPerAnalyte, Int32 NumChannelsPerAnalyte, 
            IControllerMonitoring InstMonitoring,
    IConfigurationService configurationService)
        {
            // The services and sizes are assigned before Init because Init reads the sizes to
            // allocate the arrays and uses both services to talk to the boards and the
            // configuration.
            _controllerMonitoring = InstMonitoring;
            _configurationService = configurationService;

            _numEOBoards = NumEOBoards;
            _numRowsPerAnalyte = NumRowsPerAnalyte;
            _numColumnsPerAnalyte = NumColumnsPerAnalyte;
            _numChannelsPerAnalyte = NumChannelsPerAnalyte;
            _artificialGain = 1.0;
            SimulationDriftIncrement = 0;

            // Created unsignalled; WaitWhileBoardBusy and the offset DAC helpers use it only as a
            // timed delay.
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            // Init calls the virtual GetAvailableAnalytes, MapBoard and MapChannelOnBoard, so
            // overrides in a derived class run here before that class's own constructor body. Such
            // overrides must not depend on fields that the derived constructor sets. Init also
            // sends board messages, so a lost connection makes construction throw.
            Init();   
        }

        #region Initializations
        private void Init()
        {
            // Allocation needs only the sizes, while the gain and offset steps send messages and
            // can throw LostCommunication or InvalidParameter from inside the constructor.
            InitArrays();
            InitReferenceGains();
            InitOffsets();
        }

        private void InitArrays()
        {
            if (_LEDMask != null)
                _LEDMask = null;
            if (_LEDStatus != null)
                _LEDStatus = null;
            if (_LEDMask != null)
                _LEDMask = null;
            if (_sHighGain != null)
                _sHighGain = null;

            // Initialize all LED data to values
            _LEDValues = new Int64[_numEOBoards, 96];
            // 96 slots per board cover rows 0 to 7 times columns 0 to 11, exactly the range 0 to
            // 95 that LedIndexFromRowAndColumn produces.
            _LEDStatus = new Boolean[_numEOBoards, 96];
            _DriftSimulator = new Int64[_numEOBoards, 96];
            // The mask's first dimension covers at least acquisitions 1 to 6, since
            // EnableLEDForAcquisition and SetAcqRowLEDStatus index it by Acquisition - 1.
            Int32 NumAnalytes = GetAvailableAnalytes().Count;
            _LEDMask = new Boolean[Math.Max(NumAnalytes, 6), 96];
            
            // Initialize gain array
            _sHighGain = new Int64[_numEOBoards, 96];
            // Every board and slot starts from the same defaults; drift starts at 0 here and is
            // zeroed again only by ResetSimulationDrift.
            for (Int32 Board = 0; Board < _numEOBoards; Board++)
                for (Int32 Led = 0; Led < 96; Led++)
                {
                    _LEDValues[Board, Led] = 3000; // initial LED value
                    _LEDStatus[Board, Led] = false; // initial LED off
                    _sHighGain[Board, Led] = 10000; // 10k HighGain
                    _DriftSimulator[Board, Led] = 0;
                }

            // Only the first NumAnalytes mask rows are cleared explicitly; a new Boolean array
            // already starts false, so any extra rows up to 6 are false as well.
            for (int Analyte = 0; Analyte < NumAnalytes; Analyte++)
                for (int Led = 0; Led < 96; Led++)
                    _LEDMask[Analyte, Led] = false;

            TraceHelper.WriteInfo("ControllerEOBase.InitArrays; Completed NumEOBoards = {0} NumAnalytes = {1}", _numEOBoards, NumAnalytes);
        }

        /// <summary>
        /// Load the Reference gains saved in the configuration and set them on the boards
        /// If no usable reference gains are saved, set default values on the boards and save them
        /// </summary>
        private void InitReferenceGains()
        {

            // Either pushes the stored gains to the boards or, when the stored list is empty or
            // holds 36 or more entries, writes defaults to the boards and saves them.
            LoadReferenceGainsFromService();

            TraceHelper.WriteInfo("ControllerEOBase.InitReferenceGains; Completed");
        }

        /// <summary>
        /// Read the offsets in the board
        /// </summary>
        public void InitOffsets()
        {
            // Reads each analyte channel's high gain offset and writes the same value back to the
            // board channel chosen by MapChannelOnBoard; with the default mapping, analyte channel
            // 0 is board channel 11. GetHighGainOffset returns 0 when its read fails, so such a
            // channel gets 0 written. The read and the write each wait 100 ms, so every channel
            // costs at least about 200 ms.
            foreach (string Analyte in GetAvailableAnalytes())
            {
                BoardAddress Board = MapBoard(Analyte);
                for (Int32 Channel = 0; Channel < _numChannelsPerAnalyte; Channel++)
                {
                    Int64 Offset = GetHighGainOffset(Board, MapChannelOnBoard(Analyte, Channel));
                    SetHighGainOffset(Board, MapChannelOnBoard(Analyte, Channel), Offset);
                }
            }
            TraceHelper.WriteInfo("ControllerEOBase.InitOffsets; Completed");
        }

        /// <summary>
        /// Amount added to an LED's accumulated drift each time SetLEDStatus or SetAcqRowLEDStatus
        /// switches LEDs on; the constructor sets 0, so drift does not grow by default.
        /// </summary>
        public Int64 SimulationDriftIncrement
        {
            get { return _simulateDriftIncrement; }
            set { _simulateDriftIncrement = value; }
        }

        /// <summary>
        /// Scale factor read by SetLEDColumnDAC and SetLED_DAC; the constructor's 1.0 leaves values
        /// unchanged.
        /// </summary>
        public Double ArtificialGain
        {
            get { return _artificialGain; }
            set { _artificialGain = value; }
        }

        public double MinimumFirmware
        {
            get { return _minimumFirmware; }
            set { _minimumFirmware = value; }
        }
        #endregion

        #region Public Members only for controller internal use
        /// <summary>
        /// Number of boards in the controller
        /// </summary>
        public Int32 NumEOBoards
        {
            get { return _numEOBoards; }
        }
        /// <summary>
        /// Number of Analyte Channels per Analyte
        /// </summary>
        public Int32 NumChannelsPerAnalyte
        {
            get { return _numChannelsPerAnalyte; }
        }
        /// <summary>
        /// Number of Rows per Analyte
        /// NOTE: This is a HW limitation and could be different with each instrument as the software evolves
        /// </summary>
        public Int32 NumRowsPerAnalyte
        {
            get { return _numRowsPerAnalyte; }
        }
        /// <summary>
        /// Number of Columns per Analyte
        /// NOTE: This is a HW limitation and could be different with each instrument as the software evolves
        /// </summary>
        public Int32 NumColumnsPerAnalyte
        {
            get { return _numColumnsPerAnalyte; }
        }
        /// <summary>
        /// Number of wells per Analyte = NumRowsPerAnalyte * NumColumnsPerAnalyte
        /// </summary>
        public Int32 NumWellsPerAnalyte
        {
            // For example, 2 rows by 4 columns gives 8, the well count at which
            // EnableLEDForAcquisition, SetLED_DAC and GetEOConfiguration return early without a
            // board message.
            get { return _numRowsPerAnalyte * _numColumnsPerAnalyte; }
        }
        /// <summary>
        /// Instrument monitoring object
        /// </summary>
        public IControllerMonitoring ControllerMonitoring
        {
            get { return _controllerMonitoring; }
        }
        /// <summary>
        /// Reset all values relative to Simulation Drift
        /// </summary>
        public void ResetSimulationDrift()
        {
            // Zeroes only the accumulated drift table; _simulationDrift keeps its current value
            // until SetLEDStatus or SetLED_DAC replaces it.
            for (Int32 Board = 0; Board < _numEOBoards; Board++)
                for (Int32 Led = 0; Led < 96; Led++)
                    _DriftSimulator[Board, Led] = 0;
        }
        #endregion

        #region EO board function used to communicate directly with the EO boards

        /// <summary>
        /// Query the board for the Busy flag
        /// </summary>
        /// <param name="Board">Enum BoardAddress specifies which EO board</param>
        /// <returns>Boolean indicating if the EO board is BUSY (true), (false) idle</returns>
        public Boolean GetEOBoardBusy(BoardAddress Board)
        {
            Boolean
                Busy = false;

            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetEOBoardBusy)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            // Four-byte request with a fixed first byte; SendAndGet fills Ret, and BitStatus tests
            // the busy flag in the last reply byte.
            Byte[] Msg = new Byte[4]{1, 0, 0, 0};
            Byte[] Ret = new Byte[4];
            try
            {
                ControllerMonitoring.XFECommunication.SendAndGet(Board, Msg, Ret, true);
                Busy = ControllerMonitoring.BitStatus(1, Ret[3]);
            }
            catch
            {
                // After the connection check, any failure in the exchange or in the bit test is
                // rethrown as CommunicationError, so WaitWhileBoardBusy and other callers see a
                // single exception type.
                throw new XFEApplicationException("Communication Error (GetEOBoardBusy)",
                    XFEApplicationExceptionType.CommunicationError);
            }
            return Busy;
        }

        /// <summary>
        /// Query the board for the High PIN Diode current
        /// </summary>
        /// <param name="Board">Enum BoardAddress specifies which EO board</param>
        /// <param name="Channel">Enum Channel specifies which high PIN diode to query</param>
        /// <returns>PIN diode value (can be a 16-bit value)</returns>
        public Int64 GetHighGainPINDiodeData(BoardAddress Board, Int32 Channel)
        {
            Int64
                Value = 0;

            // Channels 0 to 11 are accepted. The range is checked before the connection, so a bad
            // channel reports InvalidParameter even when disconnected; most setters check in the
            // opposite order.
            if ((Channel < 0) || (Channel > 11))
                throw new XFEApplicationException("Invalid Parameter (GetHighGainPINDiodeData)",
                    XFEApplicationExceptionType.InvalidParameter);

            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetHighGainPINDiodeData)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            Byte[] Msg = new Byte[4]{2, 0, 0, 0};
            Byte[] Ret = new Byte[4];

            // The channel goes in the last request byte, and the value comes back in reply bytes 3
            // and 2, joined into one value by BitHelper.MakeLong.
            Msg[3] = (Byte)Channel;
            try
            {
                ControllerMonitoring.XFECommunication.SendAndGet(Board, Msg, Ret, true);
                Value = BitHelper.MakeLong(Ret[3], Ret[2]);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetHighGainPINDiodeData)",
                    XFEApplicationExceptionType.CommunicationError);
            }

            return Value;
        }

        /// <summary>
        /// Query the board for the High and Reference PIN Diode current
        /// </summary>
        /// <param name="Board">Enum BoardAddress specifies which EO board</param>
        /// <param name="Channel">Enum Channel specifies which high PIN diode to query</param>
        /// <returns>List of (PIN diode values (can be a 16-bit value),Reference PIN diode values (can be a 16-bit value))</returns>
        public virtual List<Int64> GetHighGainAndReferencePINDiodeData(BoardAddress Board, Int32 Channel)
        {
            List<Int64> retVal = new List<Int64>();
            retVal.Add(0);
            retVal.Add(0);

            // Only channels 0 and 1 are accepted here, unlike the 0 to 11 range of the
            // single-value reads.
            if ((Channel < 0) || (Channel > 1))
                throw new XFEApplicationException("Invalid Parameter (GetHighGainPINDiodeData)",
                    XFEApplicationExceptionType.InvalidParameter);

            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetHighGainPINDiodeData)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            Byte[] Msg = new Byte[4] { 65, 0, 0, 0 };
            Byte[] Ret = new Byte[4];
            
            Msg[3] = (Byte)Channel;
            try
            {
                ControllerMonitoring.XFECommunication.SendAndGet(Board, Msg, Ret, true);
                // One exchange returns both readings: reply bytes 3 and 2 give the high gain value
                // in entry 0, and bytes 1 and 0 give the reference value in entry 1.
                retVal[0] = BitHelper.MakeLong(Ret[3], Ret[2]);
                retVal[1] = BitHelper.MakeLong(Ret[1], Ret[0]);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetHighGainPINDiodeData)",
                    XFEApplicationExceptionType.CommunicationError);
            }
            return retVal;
        }

        /// <summary>
        /// Query the board for the Reference PIN Diode current
        /// </summary>
        /// <param name="Board">Enum BoardAddress specifies which EO board</param>
        /// <param name="Channel">Enum Channel specifies which reference PIN diode to query</param>
        /// <returns>PIN diode value (can be a 16-bit value)</returns>
        public Int64 GetReferencePINDiodeData(BoardAddress Board, Int32 Channel)
        {
            Int64
                Value = 0;

            if ((Channel < 0) || (Channel > 11))
                throw new XFEApplicationException("Invalid Parameter (GetReferencePINDiodeData)",
                    XFEApplicationExceptionType.InvalidParameter);

            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetReferencePINDiodeData)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            Byte[] Msg = new Byte[4]{3, 0, 0, 0};
            Byte[] Ret = new Byte[4];

            // Same layout as GetHighGainPINDiodeData with a different first byte: channel in
            // request byte 3, result from reply bytes 3 and 2.
            Msg[3] = (Byte)Channel;
            try
            {
                ControllerMonitoring.XFECommunication.SendAndGet(Board, Msg, Ret, true);
                Value = BitHelper.MakeLong(Ret[3], Ret[2]);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetReferencePINDiodeData)",
                    XFEApplicationExceptionType.CommunicationError);
            }
            return Value;
        }

        /// <summary>
        /// Get the LED DAC value for Row and Column
        /// </summary>
        /// <param name="Board">Enum BoardAddress specifies which EO board</param>
        /// <param name="Row">Enum Row specifies which LED row</param>
        /// <param name="Column">Enum Column specifies which LED column</param>
        /// <returns>LED DAC value</returns>
        public Int64 GetLEDValue(BoardAddress Board, Int32 Row, Int32 Column)
        {
            // Reads only the cache, so the result is the last value given to SetLEDValue (3000
            // after InitArrays), unscaled and not read from the board; the connection check still
            // applies.
            if ((Row < 0) || (Row > 7) || (Column < 0) || (Column > 11))
                throw new XFEApplicationException("Invalid Parameter (GetLEDValue)",
                    XFEApplicationExceptionType.InvalidParameter);

            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetLEDValue)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            // The board's numeric value minus 1 selects the board row of the cache; for example,
            // row 2, column 5 is slot 2 * 12 + 5 = 29.
            return _LEDValues[(Int32)Board - 1, LedIndexFromRowAndColumn(Row, Column)];
        }

        /// <summary>
        /// Set the LED DAC value for Row and Column
        /// </summary>
        /// <param name="Board">Enum BoardAddress specifies which EO board</param>
        /// <param name="Row">Enum Row specifies which LED row</param>
        /// <param name="Column">Enum Column specifies which LED column</param>
        /// <param name="Value">LED DAC Content</param>
        /// <returns>Boolean (true on failure)</returns>
        public Boolean SetLEDValue(BoardAddress Board, Int32 Row, Int32 Column, Int64 Value)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (SetLEDValue)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Row < 0) || (Row > 7) || (Column < 0) || (Column > 11))
                throw new XFEApplicationException("Invalid Parameter (SetLEDValue)",
                    XFEApplicationExceptionType.InvalidParameter);

            // The cache is updated before anything is sent, so it holds the new value even when a
            // send fails and the method returns true.
            _LEDValues[(Int32)Board - 1, LedIndexFromRowAndColumn(Row, Column)] = Value;
            // SetLED_DAC resets the shared drift to 0, so the column DAC write that follows, sent
            // only while this LED is on, carries ArtificialGain scaling but no drift. Exceptions
            // from either send become a true return instead of propagating.
            try
            {

                // set DCDCs on the board used to provide LED power
                SetLED_DAC(Board, Row, Column, Value);

                // If current status is ON, also set the DAC which controls the current (IQ)
                // used to provide power to each LED
                if (_LEDStatus[(Int32)Board - 1, LedIndexFromRowAndColumn(Row, Column)])
                    SetLEDColumnDAC(Board, Column, _LEDValues[(Int32)Board - 1, LedIndexFromRowAndColumn(Row, Column)]);
            }
            catch
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get High Board gain offset for Channel
        /// </summary>
        /// <param name="Board">Enum BoardAddress specifies which EO board</param>
        /// <param name="Channel">Enum Channel specifies which gain to query</param>
        /// <returns>Gain Offset DAC value</returns>
        public Int64 GetHighGainOffset(BoardAddress Board, Int32 Channel)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetHighGainOffset)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            // Failures inside GetHighGainOffset_DAC are reported as 0, but a lost connection or a
            // channel outside 0 to 11 still throws, because both are checked before the try.
            if ((Channel < 0) || (Channel > 11))
                throw new XFEApplicationException("Invalid Parameter (GetHighGainOffset)",
                    XFEApplicationExceptionType.InvalidParameter);


            try
            {
                return GetHighGainOffset_DAC(Board, Channel);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Set High Board gain offset for Channel
        /// </summary>
        /// <param name="Board">Enum BoardAddress specifies which EO board</param>
        /// <param name="Channel">Enum Channel specifies which gain to set</param>
        /// <param name="Value">Gain Offset DAC value</param>
        /// <returns>Boolean (true on failure)</returns>
        public Boolean SetHighGainOffset(BoardAddress Board, Int32 Channel, Int64 Value)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (SetHighGainOffset)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Channel < 0) || (Channel > 11))
                throw new XFEApplicationException("Invalid Parameter (SetHighGainOffset)",
                    XFEApplicationExceptionType.InvalidParameter);

            // Send failures become a true return; the connection and range errors above still
            // throw.
            try
            {
                SetHighGainOffset_DAC(Board, Channel, Value);
            }
            catch
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Set DC/DCs used to provide current to LEDs
        /// </summary>
        /// <param name="Board">Enum BoardAddress specifies which EO board</param>
        /// <param name="Column">Enum Column specifies which LED column</param>
        /// <param name="Value">DC/DC DAC value</param>
        public void SetLEDColumnDAC(BoardAddress Board, Int32 Column, Int64 Value)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (SetLEDColumnDAC)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Column < 0) || (Column > 11))
                throw new XFEApplicationException("Invalid Parameter (SetLEDColumnDAC)",
                    XFEApplicationExceptionType.InvalidParameter);

            // Zero skips scaling and drift, so an off command stays 0. A nonzero value of 3000
            // with ArtificialGain 1.5 and drift 20 becomes 4500 + 20 = 4520.
            if (Value != 0)
                Value = (Int64)(((Int64)Value) * ArtificialGain) + _simulationDrift;

            Byte[] Msg = new Byte[4] {5, 0, 0, 0};
            Msg[1] = (Byte)Column;
            // The value is cast to Int16 before it is split into high and low bytes, so only its
            // low 16 bits reach the board; the column goes in byte 1.
            Msg[2] = BitHelper.HiByte((Int16)Value);
            Msg[3] = BitHelper.LoByte((Int16)Value);
            try
            {
                ControllerMonitoring.XFECommunication.Send(Board, Msg);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (SetLEDColumnDAC)",
                    XFEApplicationExceptionType.CommunicationError);
            }
        }

        /// <summary>
        /// Turn off LEDs
        /// </summary>
        public void AllLEDOff(string AnalyteName = "", bool ForceIt = false)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (AllLEDOff)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            // An empty name switches off every available analyte. Otherwise the name must match an
            // entry of GetAvailableAnalytes exactly, because List.Contains compares
            // case-sensitively even though MapBoard ignores case. A null name throws at Length.
            if (AnalyteName.Length == 0)
                foreach (string Analyte in GetAvailableAnalytes())
                    AnalyteOFF(Analyte, ForceIt);
            else
                if (GetAvailableAnalytes().Contains(AnalyteName))
                    AnalyteOFF(AnalyteName, ForceIt);
                else
                    throw new XFEApplicationException("Invalid Parameter (AllLEDOff)",
                        XFEApplicationExceptionType.InvalidParameter);

            if (AnalyteName.Length == 0)
                TraceHelper.WriteInfo("ControllerEOBase.AllLEDOff; ALL LED OFF DONE on O2 and pH");
            else
                TraceHelper.WriteInfo("ControllerEOBase.AllLEDOff; ALL LED OFF DONE on {0}", AnalyteName);
        }

        /// <summary>
        /// Get LED Status
        /// </summary>
        /// <param name="Board">Enum BoardAddress specifies which EO board</param>
        /// <param name="Row">Enum Row specifies which LED row</param>
        /// <param name="Column">Enum Column specifies which LED column</param>
        /// <returns>LED Status (true) ON (false) OFF</returns>
        public Boolean GetLEDStatus(BoardAddress Board, Int32 Row, Int32 Column)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetLEDStatus)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Column < 0) || (Column > 11) || (Row < 0) || (Row > 7))
                throw new XFEApplicationException("Invalid Parameter (GetLEDStatus)",
                    XFEApplicationExceptionType.InvalidParameter);

            // Returns the cached status only; no board query is made.
            return _LEDStatus[(Int32)Board - 1, LedIndexFromRowAndColumn(Row, Column)];
        }

        /// <summary>
        /// Set LED Status
        /// </summary>
        /// <param name="Board">Enum BoardAddress specifies which EO board</param>
        /// <param name="Row">Enum Row specifies which LED row</param>
        /// <param name="Column">Enum Column specifies which LED column</param>
        /// <param name="Status">LED Status (true) ON (false) OFF</param>
        public void SetLEDStatus(BoardAddress Board, Int32 Row, Int32 Column, Boolean Status)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (SetLEDStatus)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Column < 0) || (Column > 11) || (Row < 0) || (Row > 7))
                throw new XFEApplicationException("Invalid Parameter (SetLEDStatus)",
                    XFEApplicationExceptionType.InvalidParameter);

            // When turning an LED on that was off, all eight rows of its column are first marked
            // off in the cache and LEDStatusON is sent. When the LED was already on, both steps
            // are skipped, but the column DAC is still rewritten and the drift still grows.
            if (Status)
            {
                Boolean ClearRowIq = false;
                if (_LEDStatus[(Int32)Board - 1, LedIndexFromRowAndColumn(Row, Column)] == false)
                { ClearRowIq = true; }

                // Clear the status of all rows of the column
                if (ClearRowIq == true)
                {

                    Int32 NewRow;
                    for (NewRow = 0; NewRow < 8; ++NewRow)
                    {
                        _LEDStatus[(Int32)Board - 1, LedIndexFromRowAndColumn(NewRow, Column)] = false;
                    }
                }

                if (ClearRowIq)
                    LEDStatusON(Board, Row, Column);
                // Loads this LED's accumulated drift into the shared field so that SetLEDColumnDAC
                // below adds it, then grows it for the next switch-on. With an increment of 5, the
                // first switch-on adds 0, the second 5 and the third 10.
                _simulationDrift = _DriftSimulator[(Int32)Board - 1, LedIndexFromRowAndColumn(Row, Column)];

                SetLEDColumnDAC(Board, Column, _LEDValues[(Int32)Board - 1, LedIndexFromRowAndColumn(Row, Column)]);

                _LEDStatus[(Int32)Board - 1, LedIndexFromRowAndColumn(Row, Column)] = true;
                _DriftSimulator[(Int32)Board - 1, LedIndexFromRowAndColumn(Row, Column)] += SimulationDriftIncrement;
                  
            }
            else
            {
                // Also set the DAC which controls the current (IQ)
                SetLEDColumnDAC(Board, Column, 0);

                // After the column DAC has been sent 0, which SetLEDColumnDAC passes through
                // unscaled, only this slot is cleared in the cache.
                _LEDStatus[(Int32)Board - 1, LedIndexFromRowAndColumn(Row, Column)] = false;
            }
        }

        /// <summary>
        /// Sets a whole row on or off in the cache for all 12 columns and marks every other row
        /// off, then sends the row command for acquisition 1 through SetAcqRowLEDStatus. A row
        /// outside 0 to 7 returns silently instead of throwing.
        /// </summary>
        public void SetRowLEDStatus(BoardAddress Board, Int32 Row, Boolean Status)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (SetRowLEDStatus)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Row < 0) || (Row > 7))
                return;

            // reset any status on other rows
            for (int rowCount = 0; rowCount < 8; rowCount++)
            {
                Boolean turnThisOn = false;
                if ((rowCount == Row) && (Status))
                {
                    turnThisOn = true;
                }
                for (int colCount = 0; colCount < 12; colCount++)
                {
                    _LEDStatus[(Int32)Board - 1, LedIndexFromRowAndColumn(rowCount, colCount)] = turnThisOn;
                }
            }
            // SetAcqRowLEDStatus rewrites the cache again, but only for slots whose acquisition 1
            // mask is set, and then sends the board message.
            SetAcqRowLEDStatus(Board, 1, Row, Status);
        }

        /// <summary>
        /// Get the Reference Gain
        /// </summary>
        /// <param name="Board">Enum BoardAddress</param>
        /// <param name="Channel">Channel (0-11)</param>
        /// <returns>Gain</returns>
        public virtual Int32 GetReferenceGain(BoardAddress Board, Int32 Channel)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetReferenceGain)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Channel < 0) || (Channel > 11))
                throw new XFEApplicationException("Invalid Parameter (GetReferenceGain)",
                    XFEApplicationExceptionType.InvalidParameter);

            Byte[] Msg = new Byte[4]{40, 0, 0, 0};
            Byte[] Ret = new Byte[4];

            // The channel goes in byte 3, and the gain is read from reply byte 3 alone, so the
            // result lies between 0 and 255.
            Msg[3] = (Byte)Channel;
            try
            {
                ControllerMonitoring.XFECommunication.SendAndGet(Board, Msg, Ret, true);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetReferenceGain)",
                    XFEApplicationExceptionType.CommunicationError);
            }
            return (Int32)Ret[3];
        }

        /// <summary>
        /// Set the Reference Gain
        /// </summary>
        /// <param name="Board">Enum BoardAddress</param>
        /// <param name="Channel">Channel (0-11)</param>
        /// <param name="Gain">Gain (0,1,2,4,8,16,32,64)</param>
        /// <param name="saveToConfig">Save To Config</param>
        public virtual void SetReferenceGain(BoardAddress Board, Int32 Channel, Int32 Gain, bool saveToConfig = true)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (SetReferenceGain)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Channel < 0) || (Channel > 11))
                throw new XFEApplicationException("Invalid Parameter (SetReferenceGain)",
                    XFEApplicationExceptionType.InvalidParameter);

            // Only the listed gains are accepted; a stored configuration value outside this set
            // makes the gain load during construction throw.
            if ((Gain != 0) && (Gain != 1) && (Gain != 2) && (Gain != 4) && (Gain != 8) && (Gain != 16) && (Gain != 32) && (Gain != 64))
                throw new XFEApplicationException("Invalid Parameter (SetReferenceGain)",
                    XFEApplicationExceptionType.InvalidParameter);

            Byte[] Msg = new Byte[4]{4, 0, 0, 0};
            // Unlike GetReferenceGain, the channel is placed in byte 2 and the gain in byte 3.
            Msg[2] = (Byte)Channel;
            Msg[3] = (Byte)Gain;
            try
            {
                ControllerMonitoring.XFECommunication.Send(Board, Msg);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (SetReferenceGain)",
                    XFEApplicationExceptionType.CommunicationError);
            }

            if (saveToConfig)
            {
                // The configuration slot is (board numeric value - 1) * 12 + channel, so a board
                // with value 2 and channel 3 gives 15. A shorter list is first padded with gains
                // of 1, and each call that reaches this point saves the whole configuration.
                int targetIndex = ((int)Board - 1) * 12 + Channel;
                if (targetIndex >= instrumentConfigurationData.ReferenceGains.referenceGains.Count)
                    for (int i = instrumentConfigurationData.ReferenceGains.referenceGains.Count; i <= targetIndex; i++)
                        instrumentConfigurationData.ReferenceGains.referenceGains.Add(1);

                instrumentConfigurationData.ReferenceGains.referenceGains[targetIndex] = Gain;

                SaveReferenceGainsToService();
            }
        }

        /// <summary>
        /// In the base class every property name gets a boxed 0.
        /// </summary>
        public virtual Object GetSpecialProperty(BoardAddress BA, String PropertyName)
        {
            return 0;
        }

        /// <summary>
        /// The base class ignores its arguments.
        /// </summary>
        public virtual void SetSpecialProperty(BoardAddress BA, String PropertyName, Object Value)
        {
        }

        /// <summary>
        /// The base class does nothing.
        /// </summary>
        public virtual void AdjustHighGain(String AnalyteName, Int64 Target)
        {

        }


        /// <summary>
        /// Enable LED for a specific acquisition (Row, Column)
        /// </summary>
        /// <param name="Board">Enum BoardAddress</param>
        /// <param name="Row">Row (0-7)</param>
        /// <param name="Column">Column (0-11)</param>
        /// <param name="Acquisition">Acquisition (1-6)</param>
        /// <param name="Enable">Enable (true) (false)</param>
        public void EnableLEDForAcquisition(BoardAddress Board, Int32 Row, Int32 Column, Int32 Acquisition, Boolean Enable)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (EnableLEDForAcquisition)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Column < 0) || (Column > 11) || (Row < 0) || (Row > 7))
                throw new XFEApplicationException("Invalid Parameter (EnableLEDForAcquisition)",
                    XFEApplicationExceptionType.InvalidParameters);

            if ((Acquisition < 1) || (Acquisition > 6))
                throw new XFEApplicationException("Invalid Parameter (EnableLEDForAcquisition)",
                    XFEApplicationExceptionType.InvalidParameters);

            // With 8 wells per analyte, the method returns after validation without sending
            // anything or touching the mask.
            if (NumWellsPerAnalyte == 8)
                return;

            Byte[] Msg = new Byte[4]{37, 0, 0, 0};
            // Row and column share one byte with the row in the high nibble: row 3, column 10
            // gives 0x30 | 0x0A = 0x3A.
            Int32 RowColumn = Row;
            RowColumn = RowColumn << 4;
            RowColumn |= Column;
            Msg[1] = (Byte)RowColumn;
            Msg[2] = (Byte)Acquisition;
            if (Enable)
            {
                Msg[3] = (Byte)1;
                // Only enabling writes the mask, and that entry is what lets SetAcqRowLEDStatus
                // change this slot's cached status for this acquisition.
                _LEDMask[Acquisition - 1, LedIndexFromRowAndColumn(Row, Column)] = true;
            }
            else
                Msg[3] = (Byte)0;
            try
            {
                ControllerMonitoring.XFECommunication.Send(Board, Msg);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (EnableLEDForAcquisition)",
                    XFEApplicationExceptionType.CommunicationError);
            }
        }

        /// <summary>
        /// Sends the row command for one acquisition and updates the cache for the slots enabled in
        /// that acquisition's mask. Masked slots in the chosen row take Status, masked slots in
        /// other rows are set off, and unmasked slots keep their status.
        /// </summary>
        public void SetAcqRowLEDStatus(BoardAddress Board, Int32 Acq, Int32 Row, Boolean Status)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (SetAcqRowLEDStatus)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Row < 0) || (Row > 7))
                throw new XFEApplicationException("Invalid Parameter (SetAcqRowLEDStatus)",
                    XFEApplicationExceptionType.InvalidParameter);

            if ((Acq < 1) || (Acq > 6))
                throw new XFEApplicationException("Invalid Parameter (SetAcqRowLEDStatus)",
                    XFEApplicationExceptionType.InvalidParameter);

            Byte[] Msg = new Byte[4] { 34, 0, 0, 0 };
            Int32 TempVal = 0;
            if (Status)
            {
                // Bit 0x80 carries the on flag and the low bits carry the row, so row 5 on is 0x85
                // and row 5 off is 0x05.
                TempVal = 0x80;
            }
            TempVal |= Row;
            Msg[2] = (Byte)Acq;
            Msg[3] = (Byte)TempVal;
            // reset any status on other rows
            for (int rowCount = 0; rowCount < 8; rowCount++)
            {
                Boolean turnThisOn = false;
                if ((rowCount == Row) && (Status))
                {
                    turnThisOn = true;
                }
                for (int colCount = 0; colCount < 12; colCount++)
                {
                    if (_LEDMask[Acq - 1, LedIndexFromRowAndColumn(rowCount, colCount)])
                        _LEDStatus[(Int32)Board - 1, LedIndexFromRowAndColumn(rowCount, colCount)] = turnThisOn;
                    if (Status)
                    {
                        _DriftSimulator[(Int32)Board - 1, LedIndexFromRowAndColumn(Row, colCount)] += SimulationDriftIncrement;
                    }
                }
            }
            try
            {
                ControllerMonitoring.XFECommunication.Send(Board, Msg);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (SetAcqRowLEDStatus)",
                    XFEApplicationExceptionType.CommunicationError);
            }
        }

        public XFE.Client.Domain.EOConfiguration GetEOLEDConfiguration(XFE.Client.Domain.BoardAddress Board)
        {

            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetEOLEDConfiguration)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            // Reply byte 3 is cast directly to EOConfiguration; this exchange uses the SendAndGet
            // overload without the extra true argument.
            Byte[] Msg = new Byte[4] { BoardMessages.GetEOLEDConfiguration, 0, 0, 0 };
            Byte[] Ret = new Byte[4];
            try
            {
                ControllerMonitoring.XFECommunication.SendAndGet(Board, Msg, Ret);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetEOLEDConfiguration)",
                    XFEApplicationExceptionType.CommunicationError);
            }
            return (EOConfiguration)Ret[3];
        }
        public XFE.Client.Domain.EOConfiguration GetEOConfiguration(XFE.Client.Domain.BoardAddress Board)
        {

            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetEOConfiguration)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            // For 8-well layouts no message is sent, and -1 cast to EOConfiguration is returned, a
            // value that no reply byte can produce, so callers can tell the two cases apart.
            if (NumWellsPerAnalyte == 8)
            {
                return (EOConfiguration)(-1);
            }
            Byte[] Msg = new Byte[4]{BoardMessages.GetEOConfiguration, 0, 0, 0};
            Byte[] Ret = new Byte[4];
            try
            {
                ControllerMonitoring.XFECommunication.SendAndGet(Board, Msg, Ret);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetEOConfiguration)",
                    XFEApplicationExceptionType.CommunicationError);
            }
            return (EOConfiguration)Ret[3];
        }

        public void WaitWhileBoardBusy(BoardAddress Board)
        {
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetEOConfiguration)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            // Polls until the board reports idle and pauses 20 ms between polls. There is no limit
            // on the number of polls, and a communication failure ends the loop with
            // GetEOBoardBusy's exception.
            while (GetEOBoardBusy(Board))
            {
                _waitHandle.Reset();
                _waitHandle.WaitOne(20);
            }
        }
        #endregion

        #region Private Members that manage data and provide abstractions

        /// <summary>
        /// Calculate array (or use a helper file) index based on Row and Column
        /// </summary>
        /// <param name="Row">Enum RowId</param>
        /// <param name="Column">Enum Column</param>
        /// <returns>Array index</returns>
        private Int32 LedIndexFromRowAndColumn(Int32 Row, Int32 Column)
        {
            // No bounds check is made here, so out-of-range input fails only when the array index
            // is out of bounds; row 7, column 11 gives 95.
            return Row * 12 + Column;
        }

        
        /// <summary>
        /// Set LEDs OFF for an analyte
        /// </summary>
        /// <param name="AnalyteName">Name of analyte</param>
        private void AnalyteOFF(string AnalyteName, bool ForceIt = false)
        {
            // Walks the analyte's own rows and columns and translates each one to a board position
            // with MapAnalyteOnBoard. Each LED is switched off only when the cache shows it on or
            // ForceIt is set, and each switch-off goes through SetLEDStatus, which sends 0 to that
            // column's DAC.
            BoardAddress Board = MapBoard(AnalyteName);
            for (int Row = 0; Row < _numRowsPerAnalyte; Row++)
            {
                for (int Column = 0; Column < _numColumnsPerAnalyte; Column++)
                {
                    IXfePoint2D MappedLed = MapAnalyteOnBoard(AnalyteName, Row, Column);

                    if ((_LEDStatus[(Int32)Board - 1, LedIndexFromRowAndColumn(MappedLed.Row, MappedLed.Column)]) ||
                        (ForceIt == true))
                        SetLEDStatus(Board, MappedLed.Row, MappedLed.Column, false);
                }
            }
        }

        /// <summary>
        /// Set LED Status to ON
        /// </summary>
        /// <param name="Board">Enum BoardAddress</param>
        /// <param name="Row">Row (0-7)</param>
        /// <param name="Column">Column (0-11)</param>
        private void LEDStatusON(BoardAddress Board, Int32 Row, Int32 Column)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (LEDStatusON)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Column < 0) || (Column > 11) || (Row < 0) || (Row > 7))
                throw new XFEApplicationException("Invalid Parameter (LEDStatusON)",
                    XFEApplicationExceptionType.InvalidParameter);

            // Called by SetLEDStatus only when an LED goes from off to on; column in byte 2, row
            // in byte 3.
            Byte[] Msg = new Byte[4]{9, 0, 0, 0};
            Msg[2] = (Byte)Column;
            Msg[3] = (Byte)Row;
            try
            {
                ControllerMonitoring.XFECommunication.Send(Board, Msg);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (LEDStatusON)",
                    XFEApplicationExceptionType.CommunicationError);
            }
        }


        /// <summary>
        /// Set the LED DAC value for a Row and Column based on a 12-bit digital value (0-4095)
        /// </summary>
        /// <param name="Board">Enum BoardAddress</param>
        /// <param name="Row">Row (0-7)</param>
        /// <param name="Column">Column (0-11)</param>
        /// <param name="Value">LED DAC value</param>
        private void SetLED_DAC(BoardAddress Board, Int32 Row, Int32 Column, Int64 Value)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (SetLED_DAC)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Column < 0) || (Column > 11) || (Row < 0) || (Row > 7))
                throw new XFEApplicationException("Invalid Parameter (SetLED_DAC)",
                    XFEApplicationExceptionType.InvalidParameter);

            // 8-well layouts skip this per-LED message, so SetLEDValue then only updates the cache
            // and, for an LED that is on, the column DAC.
            if (NumWellsPerAnalyte == 8)
                return;


            Byte[] Msg = new Byte[4];
            Msg[0] = 32;

            // Uses the same row-high-nibble packing as EnableLEDForAcquisition.
            Int32 RowColumn = Row;
            RowColumn = RowColumn << 4;
            RowColumn |= Column;
            Msg[1] = (Byte)RowColumn;

            // Drift is cleared here, so this message carries only the ArtificialGain scaling, and
            // the shared field stays 0 for any column DAC write that follows.
            _simulationDrift = 0;

            Value = (Int64)(((Int64)Value) * ArtificialGain) + _simulationDrift;

            Msg[2] = BitHelper.HiByte((Int16)Value);
            Msg[3] = BitHelper.LoByte((Int16)Value);
            try
            {
                ControllerMonitoring.XFECommunication.Send(Board, Msg);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (SetLED_DAC)",
                    XFEApplicationExceptionType.CommunicationError);
            }
        }
        private void SetHighGainOffset_DAC(BoardAddress Board, Int32 Channel, Int64 Value)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (SetHighGainOffset_DAC)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Channel < 0) || (Channel > 11))
                throw new XFEApplicationException("Invalid Parameter (SetHighGainOffset_DAC)",
                    XFEApplicationExceptionType.InvalidParameter);

            Byte[] Msg = new Byte[4]{6, 0, 0, 0};
            // The channel goes in byte 1 and the value's low 16 bits in bytes 2 and 3. The 100 ms
            // wait runs after sending, and a failure in either step is reported as
            // CommunicationError.
            Msg[1] = (Byte)Channel;
            Msg[2] = BitHelper.HiByte((Int16)Value);
            Msg[3] = BitHelper.LoByte((Int16)Value);
            try
            {

                ControllerMonitoring.XFECommunication.Send(Board, Msg);
                _waitHandle.Reset();
                _waitHandle.WaitOne(100);

            }
            catch
            {
                throw new XFEApplicationException("Communication Error (SetHighGainOffset_DAC)",
                    XFEApplicationExceptionType.CommunicationError);
            }
        }
        private Int64 GetHighGainOffset_DAC(BoardAddress Board, Int32 Channel)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetHighGainOffset_DAC)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            if ((Channel < 0) || (Channel > 11))
                throw new XFEApplicationException("Invalid Parameter (GetHighGainOffset_DAC)",
                    XFEApplicationExceptionType.InvalidParameter);

            Byte[] Msg = new Byte[4]{19, 0, 0, 0};
            Byte[] Ret = new Byte[4];
            // The read places the channel in byte 3, unlike the write's byte 1, and waits 100 ms
            // after the exchange before joining reply bytes 3 and 2.
            Msg[3] = (Byte)Channel;
            try
            {
                ControllerMonitoring.XFECommunication.SendAndGet(Board, Msg, Ret, true);
                _waitHandle.Reset();
                _waitHandle.WaitOne(100);

            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetHighGainOffset_DAC)",
                    XFEApplicationExceptionType.CommunicationError);
            }
            return BitHelper.MakeLong(Ret[3], Ret[2]);
        }

        private void LoadReferenceGainsFromBoard()
        {
            // Rebuilds the stored list from scratch with one gain of 1 per analyte channel, then
            // sets each analyte's default on its board. Each SetReferenceGain call writes its own
            // slot, pads the list with 1s when the slot lies past its end, and saves the
            // configuration.
            instrumentConfigurationData.ReferenceGains.referenceGains.Clear();

            foreach (string Analyte in GetAvailableAnalytes())
                for (int channelCount = 0; channelCount < NumChannelsPerAnalyte; channelCount++)
                    instrumentConfigurationData.ReferenceGains.referenceGains.Add(1);

            foreach (string Analyte in GetAvailableAnalytes())
            {
                Int32 DefaultReferenceGain = 0;
                // String.Equals here is case-sensitive, unlike MapBoard, so only exactly O2 gets 8
                // and pH gets 4; any other name gets 0.
                if (String.Equals(Analyte, "O2"))
                    DefaultReferenceGain = 8;
                else if (String.Equals(Analyte, "pH"))
                    DefaultReferenceGain = 4;

                BoardAddress Board = MapBoard(Analyte);
                for (Int32 Channel = 0; Channel < NumChannelsPerAnalyte; Channel++)
                {
                    int mappedChannel = MapChannelOnBoard(Analyte, Channel);
                    SetReferenceGain(Board, mappedChannel, DefaultReferenceGain);
                }
            }
        }

        private bool LoadReferenceGainsFromService()
        {
            // A list that is empty or holds 36 or more entries is replaced with defaults and saved
            // with NewSave set; a list of any other length is used as it is, slot by slot.
            if (instrumentConfigurationData.ReferenceGains.referenceGains.Count == 0 || instrumentConfigurationData.ReferenceGains.referenceGains.Count >= 36)
            {
                LoadReferenceGainsFromBoard();
                instrumentConfigurationData.ReferenceGains.NewSave = true;
                SaveReferenceGainsToService();
            }
            else
            {
                foreach (string analyte in GetAvailableAnalytes())
                {
                    BoardAddress board = MapBoard(analyte);
                    for (Int32 channelCount = 0; channelCount < NumChannelsPerAnalyte; channelCount++)
                    {
                        Int32 mappedChannel = MapChannelOnBoard(analyte, channelCount);
                        // Uses the same slot formula as SetReferenceGain; missing slots are padded
                        // with 1, so a channel the list does not cover is set to gain 1.
                        Int32 targetIndex = ((Int32)board - 1) * 12 + mappedChannel;
                        if (targetIndex >= instrumentConfigurationData.ReferenceGains.referenceGains.Count)
                            for (int i = instrumentConfigurationData.ReferenceGains.referenceGains.Count; i <= targetIndex; i++)
                                instrumentConfigurationData.ReferenceGains.referenceGains.Add(1);

                        Int32 referenceGain = instrumentConfigurationData.ReferenceGains.referenceGains[targetIndex];
                        // saveToConfig keeps its default of true, so each pushed gain is written
                        // back to the same slot and the configuration is saved once per channel.
                        SetReferenceGain(board, mappedChannel, referenceGain);
                    }
                }
            }
           
            return false;
        }

        private void SaveReferenceGainsToService()
        {
            try
            {
                // Save errors go to ExceptionHelper instead of being thrown, so callers continue
                // even when the configuration was not written.
                _configurationService.SaveInstrumentConfigurationData();
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        public void SetRiseTimeTestDelta(BoardAddress Board, Int32 Delta)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (SetRiseTimeTestDelta)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            Byte[] Msg = new Byte[4]{50, 0, 0, 0};
            // Delta is cast to Int16 and sent as high and low bytes in bytes 2 and 3, so only its
            // low 16 bits reach the board.
            Msg[2] = BitHelper.HiByte((Int16)Delta);
            Msg[3] = BitHelper.LoByte((Int16)Delta);
            try
            {
                ControllerMonitoring.XFECommunication.Send(Board, Msg);

            }
            catch
            {
                throw new XFEApplicationException("Communication Error (SetRiseTimeTestDelta)",
                    XFEApplicationExceptionType.CommunicationError);
            }
        }

        public void SetRiseTimeTestSampleSize(BoardAddress Board, Int32 Size)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (SetRiseTimeTestDelta)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            Byte[] Msg = new Byte[4] { 49, 0, 0, 0 };
            // Same Int16 split as SetRiseTimeTestDelta, with a different first byte.
            Msg[2] = BitHelper.HiByte((Int16)Size);
            Msg[3] = BitHelper.LoByte((Int16)Size);
            try
            {
                ControllerMonitoring.XFECommunication.Send(Board, Msg);

            }
            catch
            {
                throw new XFEApplicationException("Communication Error (SetRiseTimeTestDelta)",
                    XFEApplicationExceptionType.CommunicationError);
            }
        }
        public void StartRiseTimeTest(BoardAddress Board, Int32 Ticks, Int32 Channel)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (StartRiseTimeTest)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            Byte[] Msg = new Byte[4] { 48, 0, 0, 0 };
            // Ticks and Channel are each cast to one byte, so only their low 8 bits are sent.
            Msg[2] = (Byte)Ticks;
            Msg[3] = (Byte)Channel;
            try
            {
                ControllerMonitoring.XFECommunication.Send(Board, Msg);

            }
            catch
            {
                throw new XFEApplicationException("Communication Error (SetRiseTimeTestDelta)",
                    XFEApplicationExceptionType.CommunicationError);
            }
        }

        public Byte[] GetArgusBoardStatus(BoardAddress Board)
        {
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetArgusBoardStatus)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            Byte[] Resp = new Byte[3];
            // Sends the same four bytes as GetEOBoardBusy but returns the reply's last three bytes
            // in reverse order, reply byte 3 first; reply byte 0 is not returned.
            Byte[] Msg = new Byte[4]{1, 0, 0, 0};
            Byte[] Ret = new Byte[4];
            try
            {
                ControllerMonitoring.XFECommunication.SendAndGet(Board, Msg, Ret, true);

                Resp[0] = Ret[3];
                Resp[1] = Ret[2];
                Resp[2] = Ret[1];

            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetArgusBoardStatus)",
                    XFEApplicationExceptionType.CommunicationError);
            }
            return Resp;
        }

        public Int32 GetRiseTimeTestSamplesLeftToTransfer(BoardAddress Board)
        {
            Int32 Resp = 0;
            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetRiseTimeTestSamplesLeftToTransfer)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            Byte[] Msg = new Byte[4]{51, 0, 0, 0};
            Byte[] Ret = new Byte[4];
            try
            {
                ControllerMonitoring.XFECommunication.SendAndGet(Board, Msg, Ret, true);

                // The count comes from reply bytes 3 and 2 through BitHelper.MakeWord.
                Resp = BitHelper.MakeWord(Ret[3], Ret[2]);

            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GetRiseTimeTestSamplesLeftToTransfer)",
                    XFEApplicationExceptionType.CommunicationError);
            }
            return Resp;
        }

        public List<Int64> GetRiseTimeTestData(BoardAddress Board, Int32 NumDataToTransfer)
        {

            // Pre-filled with zeros, so a returned list always has NumDataToTransfer entries, and
            // a zero or negative request returns an empty list without sending.
            List<Int64> Resp = new List<Int64>();
            for (int i = 0; i < NumDataToTransfer; i++)
                Resp.Add(0);

            // Check for connection to instrument
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GetRiseTimeTestSamplesLeftToTransfer)",
                    XFEInstrumentControllerExceptionType.LostCommunication);

            Byte[] Msg = new Byte[4]{53, 0, 0, 0};

            int d = 0;
            while (NumDataToTransfer > 0)
            {
                int Count;
                // Data is requested in chunks of at most 250 bytes at two bytes per value: 300
                // values are read as 125, 125 and then 50 values (100 bytes).
                if ((NumDataToTransfer * 2) >= 250)
                {
                    Count = 250;
                    NumDataToTransfer -= 125; //250/2
                }
                else
                {
                    // The last chunk is at least 4 bytes, so a single requested value still reads
                    // two; the d < Resp.Count check drops values beyond the requested count.
                    Count = Math.Max(4, NumDataToTransfer * 2);
                    NumDataToTransfer = 0;
                }
                Byte[] Ret = new Byte[Count];
                try
                {
                    ControllerMonitoring.XFECommunication.SendAndGetVariable(Board, Msg, Ret);
                    for (int i = 0; i < Count; i += 2)
                    {
                        // Each value is built from the byte pair at i + 1 and i, passed in the
                        // same order in which the other reads pass reply bytes 3 and 2.
                        Int64 x = BitHelper.MakeLong(Ret[i + 1], Ret[i]);
                        if (d < Resp.Count)
                            Resp[d] = x;
                        d++;
                    }
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (GetRiseTimeTestSamplesLeftToTransfer)",
                        XFEApplicationExceptionType.CommunicationError);
                }
            }

            return Resp;
        }

        #endregion

        #region virtual methods
        public virtual XFE.Infrastructure.Interfaces.IXfePoint2D MapAnalyteOnBoard(string AnalyteName, int Row, int Column)
        {
            // Mirrors the position in both directions: analyte row 0, column 0 lands on board row
            // 7, column 11, and row 7, column 11 lands on row 0, column 0.
            return new XfePoint2D(7 - Row, 11 - Column);
        }

        public virtual BoardAddress MapBoard(string AnalyteName)
        {
            // The analyte name is matched case-insensitively. Unknown names return
            // BoardAddress.BoardUnknown, and using that as a board index can fail in the arrays.
            if (String.Equals(AnalyteName.ToUpper(), "O2"))
                return BoardAddress.EOBoard1;
            if (String.Equals(AnalyteName.ToUpper(), "PH"))
                return BoardAddress.EOBoard2;
            return BoardAddress.BoardUnknown;
        }

        public virtual Int32 MapChannelOnBoard(string AnalyteName, Int32 channel)
        {
            // Reverses channel order on the board: analyte channel 0 is board channel 11, and
            // channel 11 is board channel 0.
            return 11 - channel;
        }
        public virtual Int32 MapChannelOnBoard(string AnalyteName, Int32 Row, Int32 Column)
        {
            // The base mapping ignores the row and uses the column as the channel, so column 2
            // becomes board channel 9.
            return MapChannelOnBoard(AnalyteName, Column);
        }

        /// <summary>
        /// Returns a new list on each call; its order sets the order in which AllLEDOff,
        /// InitOffsets and the reference gain loaders visit the analytes.
        /// </summary>
        public virtual List<string> GetAvailableAnalytes()
        { return new List<string> { "O2", "pH" }; }

        public virtual List<Int64> ReadLowGains(string AnalyteName)
        {
            // Sends one reference PIN diode request per analyte channel, in analyte channel order,
            // so entry i holds the reading of board channel MapChannelOnBoard(AnalyteName, i).
            List<Int64> vals = new List<Int64>();
            for (int i = 0; i < NumChannelsPerAnalyte; i++)
                vals.Add(GetReferencePINDiodeData(MapBoard(AnalyteName), MapChannelOnBoard(AnalyteName, i)));
            return vals;
        }

        public virtual List<Int64> ReadHighGains(string AnalyteName)
        {
            // Same as ReadLowGains, but reads the high gain PIN diode value for each channel.
            List<Int64> vals = new List<Int64>();
            for (int i = 0; i < NumChannelsPerAnalyte; i++)
                vals.Add(GetHighGainPINDiodeData(MapBoard(AnalyteName), MapChannelOnBoard(AnalyteName, i)));
            return vals;
        }

        #endregion
    }
}
