/*
 * Simulates an electro-optical LED controller in memory, so callers of IControllerEO get plausible
 * readings without talking to boards. Each board has 96 LEDs in 8 rows of 12 columns, kept in
 * per-board arrays indexed by Row * 12 + Column. LED on/off state drives the simulated photodiode
 * readings, and AdjustHighGain sets the high-gain values those readings return. Reference gains
 * are held in the configuration service's instrument data, one entry per board channel at (Board -
 * 1) * 12 + Channel, and are saved back through that service. The virtual mapping methods
 * translate analyte names, rows, columns and channels into board positions; most hardware calls
 * are no-ops or return fixed values.
 */
using System.Collections.Generic;
using System.Threading;

using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Instrument.Controller;

using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;
using XfeInstrumentBase;


namespace ControllerBase
{
  //-----------------------------------------------------------------------------
  /// <summary>
  /// Class to work with controller EO.
  /// </summary>
  //-----------------------------------------------------------------------------
  public abstract class ControllerEOSimulationBase : IControllerEO
  {
    #region #### Class members ####
    //-----------------------------------------------------------------------------
    #region #### Class attributes ####
    private XFE.Infrastructure.Instrument.Controller.IControllerMonitoring _controllerMonitoring;
    /// <summary>
    /// Created in the constructor as a manual-reset handle in the unsignaled state.
    /// </summary>
    private EventWaitHandle _waitHandle;
    #endregion
    //-----------------------------------------------------------------------------
    #region #### Class variables ####
    private long[,] _LEDValues;
    /// <summary>
    /// Per-board arrays sized [NumEOBoards, 96]; the board's numeric value minus one selects the
    /// first index, so every BoardAddress passed in must have a value from 1 to NumEOBoards or
    /// indexing throws.
    /// </summary>
    private bool[,] _LEDStatus;
    /// <summary>
    /// Per-acquisition LED mask shared by all boards: the first index is acquisition number minus
    /// one, the second the LED index; SetAcqRowLEDStatus only changes LEDs whose mask entry is
    /// true.
    /// </summary>
    private bool[,] _LEDMask;
    /// <summary>
    /// Simulated high-gain photodiode value per LED, returned by GetHighGainPINDiodeData for the
    /// first lit LED in a column.
    /// </summary>
    private long[,] _sHighGain;
    private int[,] _sRefGain;
    private int _numEOBoards;
    private int _numRowsPerAnalyte;
    private int _numColumnsPerAnalyte;
    private int _numChannelsPerAnalyte;
    private double _artificialGain;
    private double _minimumFirmware;
    /// <summary>
    /// Holds simulated drift per LED; ResetSimulationDrift zeroes it.
    /// </summary>
    private long[,] _DriftSimulator;
    private long _simulateDriftIncrement;
    private long _simulationDrift;
    /// <summary>
    /// Source of the instrument configuration data that holds the reference gains, and the target
    /// of every save.
    /// </summary>
    IConfigurationService _configurationService { get; set; }

    /// <summary>
    /// Casts with "as", so if the service holds data of another type this yields null and any
    /// reference-gain access that follows throws NullReferenceException.
    /// </summary>
    private XfeConfigurationData instrumentConfigurationData
    {
      get
      {
        return _configurationService.InstrumentConfigurationData as XfeConfigurationData;
      }
    }
    #endregion
    #endregion

    //-----------------------------------------------------------------------------
    #region #### Constructor/destructor members ####
    /// <summary>Constructor.</summary>
    public ControllerEOSimulationBase(int NumEOBoards, int NumRowsPerAnalyte, int NumColumnsPerAnalyte, int NumChannelsPerAnalyte, IControllerMonitoring InstMonitoring, IConfigurationService configurationService)
    {
      // All sizes and services are stored before Init runs, because InitArrays sizes its arrays
      // from _numEOBoards and calls GetAvailableAnalytes.
      _controllerMonitoring = InstMonitoring;
      _configurationService = configurationService;

      _numEOBoards = NumEOBoards;
      _numRowsPerAnalyte = NumRowsPerAnalyte;
      _numColumnsPerAnalyte = NumColumnsPerAnalyte;
      _numChannelsPerAnalyte = NumChannelsPerAnalyte;

      _simulateDriftIncrement = 0;
      _artificialGain = 1.0;

      // Created unsignaled with manual reset.
      _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

      // Init calls the virtual GetAvailableAnalytes, so a derived override runs here before the
      // derived class's constructor body has run.
      Init();
    }
    #endregion
    //-----------------------------------------------------------------------------
    #region #### Methods ####

    //-----------------------------------------------------------------------------
    #region #### Initialization methods ####
    
    private void Init()
    {
      InitArrays();
    }

    //-----------------------------------------------------------------------------
    private void InitArrays()
    {
      // Drops any earlier arrays before they are rebuilt below.
      if (_LEDMask != null)
      {
        _LEDMask = null;
      }
      if (_LEDStatus != null)
      {
        _LEDStatus = null;
      }
      if (_LEDMask != null)
      {
        _LEDMask = null;
      }
      if (_sHighGain != null)
      {
        _sHighGain = null;
      }
      if (_sRefGain != null)
      {
        _sRefGain = null;
      }

      // 96 entries per board, one per LED at Row * 12 + Column, covering rows 0 to 7 and columns 0
      // to 11.
      _LEDValues = new long[_numEOBoards, 96];
      _LEDStatus = new bool[_numEOBoards, 96];
      _DriftSimulator = new long[_numEOBoards, 96];

      // With the default analyte list this is 2, so the mask gets max(2, 6) = 6 acquisition rows.
      var numberOfAnalytes = GetAvailableAnalytes().Count;

      // The mask covers at least acquisitions 1 to 6, since EnableLEDForAcquisition and
      // SetAcqRowLEDStatus index it by Acquisition - 1.
      _LEDMask = new bool[System.Math.Max(numberOfAnalytes, 6), 96];
      // Reference gains here are per board channel, 12 per board, matching the 12 columns.
      _sHighGain = new long[_numEOBoards, 96];
      _sRefGain  = new int[_numEOBoards, 12];

      // Defaults per LED: value 3000, off, simulated high gain 10000, no drift.
      int b;
      for(b = 0; b < _numEOBoards; b++)
      {
        for (int i = 0; i < 96; i++)
        {
          _LEDValues[b, i] = 3000;
          _LEDStatus[b, i] = false;
          _sHighGain[b, i]  = 10000;
          _DriftSimulator[b, i] = 0;
        }
      }
      // Every board channel starts with reference gain 1.
      for (b = 0; b < _numEOBoards; b++)
      {
        for (int i = 0; i < 12; i++)
        {
          _sRefGain[b, i]  = 1;
        }
      }
      // Clears only the mask rows that belong to analytes; the extra rows up to 6 keep the false
      // default of a new bool array.
      for (int j = 0; j < numberOfAnalytes; j++)
      {
        for (int i = 0; i < 96; i++)
        {
          _LEDMask[j, i] = false;
        }
      }
      TraceHelper.WriteInfo( $"ControllerEOSimulationBase.InitArrays; Completed NumEOBoards = {_numEOBoards} NumAnalytes = {numberOfAnalytes}");

    }
    //-----------------------------------------------------------------------------
    private void InitReferenceGains()
    {
      // Reference gains come from the configuration data, or are rebuilt with defaults when that
      // data is unusable; see LoadReferenceGainsFromService.
      LoadReferenceGainsFromService();

      TraceHelper.WriteInfo(string.Format(
        "ControllerEOSimulationBase.InitReferenceGains; Completed"));
    }

    //-----------------------------------------------------------------------------
    public void InitOffsets()
    {
      // Reads each channel's high-gain offset and writes the same value back, board by board
      // through the analyte mapping; in this class the read yields 0 and the write does nothing.
      foreach (string AnalyteName in GetAvailableAnalytes())
      {
        var board = MapBoard(AnalyteName);
        for (int i = 0; i < _numChannelsPerAnalyte; i++)
        {
          // MapChannelOnBoard mirrors the channel, so analyte channel 0 is board channel 11.
          var val = GetHighGainOffset(board, MapChannelOnBoard(AnalyteName, i));
          SetHighGainOffset(board, MapChannelOnBoard(AnalyteName, i), val);
        }
      }
      TraceHelper.WriteInfo(string.Format(
        "ControllerEOSimulationBase.InitOffsets; {0}",
        "Completed"));

    }
    #endregion
    //-----------------------------------------------------------------------------
    #region #### Properties ####
    public long SimulationDriftIncrement
    {
      get { return _simulateDriftIncrement; }
      set { _simulateDriftIncrement = value; }
    }
    /// <summary>
    /// Scale factor, 1.0 by default; nothing else in this class reads it.
    /// </summary>
    public double ArtificialGain
    {
      get { return _artificialGain; }
      set { _artificialGain = value; }
    }
    public double MinimumFirmware
    {
      get { return _minimumFirmware; }
      set { _minimumFirmware = value; }
    }
    /// <summary>
    /// Read-only; changing board count would need the arrays rebuilt, which only the constructor
    /// does.
    /// </summary>
    public int NumEOBoards
    {
      get { return _numEOBoards; }
    }

    public int NumChannelsPerAnalyte { get { return _numChannelsPerAnalyte; } }
    public int NumRowsPerAnalyte { get { return _numRowsPerAnalyte; } }
    public int NumColumnsPerAnalyte { get { return _numColumnsPerAnalyte; } }
    /// <summary>
    /// Example: 8 rows and 12 columns per analyte give 96 wells.
    /// </summary>
    public int NumWellsPerAnalyte { get { return _numRowsPerAnalyte * _numColumnsPerAnalyte; } }

    //-----------------------------------------------------------------------------
    public IControllerMonitoring ControllerMonitoring { get { return _controllerMonitoring; } }

    #endregion
    //-----------------------------------------------------------------------------
    #region #### Public methods ####
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to ResetSimulationDrift.
    /// </summary>
    //-----------------------------------------------------------------------------
    public void ResetSimulationDrift()
    {
      // Clears drift for every LED on every board; the array keeps its size.
      for (int j = 0; j < _numEOBoards; j++)
      {
        for (int i = 0; i < 96; i++)
        {
          _DriftSimulator[j, i] = 0;
        }
      }
      return;
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetEOBoardBusy.
    /// </summary>
    //-----------------------------------------------------------------------------
    public bool GetEOBoardBusy(BoardAddress Board)
    {
      // The simulated board is never busy, so callers that poll this continue at once.
      return false;
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetHighGainPINDiodeData.
    /// </summary>
    //-----------------------------------------------------------------------------
    public long GetHighGainPINDiodeData(BoardAddress Board, int Channel)
    {
      // Channel is a column index, 0 to 11; anything else is rejected before the array is touched.
      if ((Channel < 0) || (Channel > 11))
      {
        throw new XFEApplicationException("Invalid Parameter (GetHighGainPINDiodeData)", XFEApplicationExceptionType.InvalidParameter);
      }
      int LEDIdx = -1;
      // Scans the 8 rows of the channel's column and stops at the first lit LED. Example: channel
      // 3 with row 2 lit gives index 2 * 12 + 3 = 27.
      for (int row = 0; row < 8; row++)
      {
        if (_LEDStatus[(int)Board - 1, row * 12 + Channel])
        {
          LEDIdx = row * 12 + Channel;
          break;
        }
      }
      // No lit LED in this column gives a fixed dark reading of 1000.
      if (LEDIdx == -1)
      {
        return 1000;
      }
      // Lit case returns the value AdjustHighGain or InitArrays stored for that LED (10000 by
      // default).
      return _sHighGain[(int)Board - 1, LEDIdx];
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetHighGainAndReferencePINDiodeData.
    /// </summary>
    //-----------------------------------------------------------------------------
    public List<long> GetHighGainAndReferencePINDiodeData(BoardAddress Board, int Channel)
    {
      // Both slots are filled first so the branches below can assign by index; slot 0 is high
      // gain, slot 1 reference.
      List<long> resultValues = new List<long>();
      resultValues.Add(0);
      resultValues.Add(0);
      // Only channels 0 and 1 pass this check, unlike the 0 to 11 range of the single-reading
      // methods.
      if ((Channel < 0) || (Channel > 1))
      {
        throw new XFEApplicationException("Invalid Parameter (GetHighGainPINDiodeData)", XFEApplicationExceptionType.InvalidParameter);
      }
      int LEDIdx = -1;
      for (int row = 0; row < 8; row++)
      {
        if (_LEDStatus[(int)Board - 1, row * 12 + Channel])
        {
          LEDIdx = row * 12 + Channel;
          break;
        }
      }
      // Dark column: high gain 1000, reference 0.
      if (LEDIdx == -1)
      {
        resultValues[0] = 1000;
        resultValues[1] = 0;
        return resultValues;
      }
      // Lit column: the stored high gain for the first lit LED, with a fixed reference reading of
      // 1000.
      resultValues[0] = _sHighGain[(int)Board - 1, LEDIdx];
      resultValues[1] = 1000;
      return resultValues;
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetReferencePINDiodeData.
    /// </summary>
    //-----------------------------------------------------------------------------
    public long GetReferencePINDiodeData(BoardAddress Board, int Channel)
    {
      if ((Channel < 0) || (Channel > 11))
      {
        throw new XFEApplicationException("Invalid Parameter (GetReferencePINDiodeData)", XFEApplicationExceptionType.InvalidParameter);
      }
      // The reference reading depends only on whether any of the 8 LEDs in the channel's column is
      // lit.
      bool found = false;
      for (int row = 0; row < 8; row++)
      {
        if (_LEDStatus[(int)Board - 1, row * 12 + Channel])
        {
          found = true;
          break;
        }
      }
      // 0 when the column is dark, otherwise a constant 1000.
      if (!found)
      {
        return 0;
      }
      return 1000;
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetLEDValue.
    /// </summary>
    //-----------------------------------------------------------------------------
    public long GetLEDValue(BoardAddress Board, int Row, int Column)
    {
      // Row must be 0 to 7 and Column 0 to 11; other values throw here rather than wrapping into
      // another LED's index.
      if ((Row < 0) || (Row > 7) || (Column < 0) || (Column > 11))
      {
        throw new XFEApplicationException("Invalid Parameter (GetLEDValue)", XFEApplicationExceptionType.InvalidParameter);
      }
      // Returns the stored LED value, 3000 unless SetLEDValue changed it.
      return _LEDValues[(int)Board - 1, LedIndexFromRowAndColumn(Row, Column)];
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SetLEDValue.
    /// </summary>
    //-----------------------------------------------------------------------------
    public bool SetLEDValue(BoardAddress Board, int Row, int Column, long Value)
    {
      bool Failure;

      if ((Row < 0) || (Row > 7) || (Column < 0) || (Column > 11))
      {
        throw new XFEApplicationException("Invalid Parameter (SetLEDValue)", XFEApplicationExceptionType.InvalidParameter);
      }
      // The value is stored before the DAC calls, so it stays recorded even if a later call fails.
      _LEDValues[(int)Board - 1, LedIndexFromRowAndColumn(Row, Column)] = Value;
      int LIC = LedIndexFromRowAndColumn(Row, Column);
      try
      {
        // When the LED is already lit, the column DAC is pushed again so the new value takes
        // effect on the lit LED.
        SetLED_DAC(Board, Row, Column, Value);

        if (_LEDStatus[(int)Board - 1, LIC])
        {
          SetLEDColumnDAC(Board, Column, _LEDValues[(int)Board - 1, LIC]);
        }
        Failure = false;
      }
      catch
      {
        // Any exception from the DAC calls is swallowed and reported through the return value.
        Failure = true;
      }

      // The return value means failure: false on success, true when an exception was caught.
      return Failure;
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetHighGainOffset.
    /// </summary>
    //-----------------------------------------------------------------------------
    public long GetHighGainOffset(BoardAddress Board, int Channel)
    {
      if ((Channel < 0) || (Channel > 11))
      {
        throw new XFEApplicationException("Invalid Parameter (GetHighGainOffset)", XFEApplicationExceptionType.InvalidParameter);
      }
      // Any exception from the DAC read yields 0 instead of propagating; the simulated read always
      // returns 0.
      try
      {
        return GetHighGainOffset_DAC(Board, Channel);
      }
      catch
      {
        return 0;
      }
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SetHighGainOffset.
    /// </summary>
    //-----------------------------------------------------------------------------
    public bool SetHighGainOffset(BoardAddress Board, int Channel, long Value)
    {
      bool Failure;

      if ((Channel < 0) || (Channel > 11))
      {
        throw new XFEApplicationException("Invalid Parameter (SetHighGainOffset)", XFEApplicationExceptionType.InvalidParameter);
      }
      // As with SetLEDValue, the result is a failure flag: false on success, true if the DAC write
      // threw.
      try
      {
        SetHighGainOffset_DAC(Board, Channel, Value);
        Failure = false;
      }
      catch
      {
        Failure = true;
      }
      return Failure;
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SetLEDColumnDAC.
    /// </summary>
    //-----------------------------------------------------------------------------
    public void SetLEDColumnDAC(BoardAddress Board, int Column, long Value)
    {
      // Only checks the column; no value is stored, so the per-LED value lives in _LEDValues
      // alone.
      if ((Column < 0) || (Column > 11))
      {
        throw new XFEApplicationException("Invalid Parameter (SetLEDColumnDAC)", XFEApplicationExceptionType.InvalidParameter);
      }
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to AllLEDOff.
    /// </summary>
    //-----------------------------------------------------------------------------
    public void AllLEDOff(string AnalyteName = "", bool ForceIt = false)
    {
      // An empty name turns off every analyte's LEDs; AnalyteName must not be null, since its
      // Length is read.
      if (AnalyteName.Length == 0)
      {
        foreach (string A in GetAvailableAnalytes())
        {
          AnalyteOFF(A, ForceIt);
        }
      }
      else
      {
        // A non-empty name must appear exactly in GetAvailableAnalytes, using case-sensitive list
        // matching.
        if (!(GetAvailableAnalytes()).Contains(AnalyteName))
        {
          throw new XFEApplicationException("Invalid Parameter (AllLEDOff)", XFEApplicationExceptionType.InvalidParameter);
        }
        AnalyteOFF(AnalyteName, ForceIt);
      }
      // The trace text names O2 and pH for the all-analytes case whatever GetAvailableAnalytes
      // returns.
      if (AnalyteName.Length == 0)
      {
        TraceHelper.WriteInfo(string.Format(
          "ControllerEOSimulationBase.AllLEDOff; {0} LED OFF DONE on O2 and pH", "ALL"));
      }
      else
      {
        TraceHelper.WriteInfo(string.Format(
          "ControllerEOSimulationBase.AllLEDOff; {0} LED OFF DONE on {1}", "ALL", AnalyteName));
      }

    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetLEDStatus.
    /// </summary>
    //-----------------------------------------------------------------------------
    public bool GetLEDStatus(BoardAddress Board, int Row, int Column)
    {
      if ((Column < 0) || (Column > 11) || (Row < 0) || (Row > 7))
      {
        throw new XFEApplicationException("Invalid Parameter (GetLEDStatus)", XFEApplicationExceptionType.InvalidParameter);
      }
      // Same range checks as SetLEDStatus, then the stored on/off flag is returned.
      return _LEDStatus[(int)Board - 1, LedIndexFromRowAndColumn(Row, Column)];
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SetLEDStatus.
    /// </summary>
    //-----------------------------------------------------------------------------
    public void SetLEDStatus(BoardAddress Board, int Row, int Column, bool Status) 
    {
      if ((Column < 0) || (Column > 11) || (Row < 0) || (Row > 7))
      {
        throw new XFEApplicationException("Invalid Parameter (SetLEDStatus)", XFEApplicationExceptionType.InvalidParameter);
      }
      // Turning on keeps one lit LED per column: switching on a different LED first clears all 8
      // rows of that column.
      if (Status)
      {
        bool NeedToTurnON = false;
        // Only an LED that is currently off triggers the column clear and LEDStatusON; an LED
        // already on just has its column DAC pushed again.
        if (!_LEDStatus[(int)Board - 1, LedIndexFromRowAndColumn(Row, Column)])
        {
          NeedToTurnON = true;
          for (int tRow = 0; tRow < 8; tRow++)
          {
            _LEDStatus[(int)Board - 1, LedIndexFromRowAndColumn(tRow, Column)] = false;
          }
        }
        if (NeedToTurnON)
        {
          LEDStatusON(Board, Row, Column);
        }
        // The column DAC gets this LED's stored value, then the flag is set. Example: row 2,
        // column 5 on a fresh board pushes 3000 and marks index 29 lit.
        SetLEDColumnDAC(Board, Column, _LEDValues[(int)Board - 1, LedIndexFromRowAndColumn(Row, Column)]);
        _LEDStatus[(int)Board - 1, LedIndexFromRowAndColumn(Row, Column)] = true;
      }
      else
      {
        // Turning off affects only this LED: the column DAC goes to 0 and its flag clears, leaving
        // other rows untouched.
        SetLEDColumnDAC(Board, Column, 0);
        _LEDStatus[(int)Board - 1, LedIndexFromRowAndColumn(Row, Column)] = false;
      }
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SetRowLEDStatus.
    /// </summary>
    //-----------------------------------------------------------------------------
    public void SetRowLEDStatus(BoardAddress Board, int Row, bool Status)
    {
      // An out-of-range row is ignored silently here, where the single-LED methods throw.
      if ((Row < 0) || (Row > 7))
      {
        return;
      }

      // Rewrites the whole board: all 12 LEDs of the chosen row get Status, and every other row is
      // switched off, even when Status is false.
      for (int tRow = 0; tRow < 8; tRow++)
      {
        bool LStat = false;
        if ((tRow == Row) && (Status))
        {
          LStat = true;
        }
        for (int tColumn = 0; tColumn < 12; tColumn++)
        {
          _LEDStatus[(int)Board - 1, LedIndexFromRowAndColumn(tRow, tColumn)] = LStat;
        }
      }
      // Then applies the same row and status through acquisition 1's mask, which touches only LEDs
      // enabled for that acquisition.
      SetAcqRowLEDStatus(Board, 1, Row, Status);
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetReferenceGain.
    /// </summary>
    //-----------------------------------------------------------------------------
    public int GetReferenceGain(BoardAddress Board, int Channel)
    {
      if ((Channel < 0) || (Channel > 11))
      {
        throw new XFEApplicationException("Invalid Parameter (GetReferenceGain)", XFEApplicationExceptionType.InvalidParameter);
      }
      // Flattens board and channel into one list position. Example: a board with value 2 and
      // channel 5 give (2 - 1) * 12 + 5 = 17.
      int offset = (int)(Board - 1) * 12 + Channel;

      // A short list is padded with gain 1 up to the requested position, so a read can grow the
      // stored configuration. Example: 12 entries and offset 17 add entries 12 to 17.
      if (offset >= instrumentConfigurationData.ReferenceGains.referenceGains.Count)
      {
        for (int i = instrumentConfigurationData.ReferenceGains.referenceGains.Count; i <= offset; i++)
        {
          instrumentConfigurationData.ReferenceGains.referenceGains.Add(1);
        }
      }
      // The gain comes from the configuration data, not from _sRefGain.
      return instrumentConfigurationData.ReferenceGains.referenceGains[offset];
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SetReferenceGain.
    /// </summary>
    //-----------------------------------------------------------------------------
    public void SetReferenceGain(BoardAddress Board, int Channel, int Gain, bool SaveToConfig = true)
    {
      // Accepted gains are 0 and the powers of two from 1 to 64; the channel itself is not
      // range-checked.
      if ((Gain != 0) && (Gain != 1) && (Gain != 2) && (Gain != 4) && (Gain != 8) && (Gain != 16) && (Gain != 32) && (Gain != 64))
      {
        throw new XFEApplicationException("Invalid Parameter (SetReferenceGain)", XFEApplicationExceptionType.InvalidParameter);
      }
      // With SaveToConfig false the call only validates the gain and changes nothing.
      if (SaveToConfig)
      {
        // Same offset rule and padding with 1 as GetReferenceGain, then the gain is stored and the
        // whole configuration is saved on every call.
        int offset = (int)(Board - 1) * 12 + Channel;
        if (offset >= instrumentConfigurationData.ReferenceGains.referenceGains.Count)
        {
          for (int i = instrumentConfigurationData.ReferenceGains.referenceGains.Count; i <= offset; i++)
          {
            instrumentConfigurationData.ReferenceGains.referenceGains.Add(1);
          }
        }
        instrumentConfigurationData.ReferenceGains.referenceGains[offset] = Gain;
        SaveReferenceGainsToService();
      }
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to EnableLEDForAcquisition.
    /// </summary>
    //-----------------------------------------------------------------------------
    public void EnableLEDForAcquisition(BoardAddress Board, int Row, int Column, int Acquisition, bool Enable)
    {
      // Only enabling changes the mask; Enable false leaves an earlier true entry in place. The
      // mask is not per board, so Board does not affect it.
      if (Enable)
      {

        // Acquisition is 1-based; values from 1 to the mask's row count (at least 6) fit. Row and
        // Column are not range-checked here.
        _LEDMask[Acquisition - 1, LedIndexFromRowAndColumn(Row, Column)] = true;

      }
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SetAcqRowLEDStatus.
    /// </summary>
    //-----------------------------------------------------------------------------
    public void SetAcqRowLEDStatus(BoardAddress Board, int Acq, int Row, bool Status)
    {
      // For each LED enabled in acquisition Acq's mask, sets it on only if it is in Row and Status
      // is true, otherwise off; LEDs outside the mask keep their state.
      for (int tRow = 0; tRow < 8; tRow++)
      {
        bool LStat = false;
        if ((tRow == Row) && (Status))
        {
          LStat = true;
        }
        for (int tColumn = 0; tColumn < 12; tColumn++)
        {

          // Acq - 1 selects the mask row, so Acq 0 or below throws IndexOutOfRangeException.
          if (_LEDMask[Acq - 1, LedIndexFromRowAndColumn(tRow, tColumn)])
          {

            _LEDStatus[(int)Board - 1, LedIndexFromRowAndColumn(tRow, tColumn)] = LStat;

          }
        }
      }
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetEOLEDConfiguration.
    /// </summary>
    //-----------------------------------------------------------------------------
    public EOConfiguration GetEOLEDConfiguration(BoardAddress Board)
    {
      // Returns a newly constructed default configuration for any board.
      return new XFE.Client.Domain.EOConfiguration();
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetEOConfiguration.
    /// </summary>
    //-----------------------------------------------------------------------------
    public EOConfiguration GetEOConfiguration(BoardAddress Board)
    {
      return new XFE.Client.Domain.EOConfiguration();
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to WaitWhileBoardBusy.
    /// </summary>
    //-----------------------------------------------------------------------------
    public void WaitWhileBoardBusy(BoardAddress Board)
    {
      // Returns at once because GetEOBoardBusy always reports not busy.
      return;
    }
    #endregion
    //-----------------------------------------------------------------------------
    #region #### Private methods ####
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to LedIndexFromRowAndColumn.
    /// </summary>
    //-----------------------------------------------------------------------------
    private int LedIndexFromRowAndColumn(int Row, int Column)
    {
      // Row-major flattening over 12 columns. Example: row 7, column 11 gives 95, the last of the
      // 96 entries.
      return Row * 12 + Column;
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to AnalyteOFF.
    /// </summary>
    //-----------------------------------------------------------------------------
    private void AnalyteOFF(string AnalyteName, bool ForceIt = false)
    {
      // Resolves the analyte's board once, then walks the analyte's rows and columns mapped onto
      // that board.
      BoardAddress Board = MapBoard(AnalyteName);

      for (int i = 0; i < _numRowsPerAnalyte; i++)
      {
        for (int j = 0; j < _numColumnsPerAnalyte; j++)
        {
          // Translates the analyte-relative position to a board position, mirrored by default.
          XFE.Infrastructure.Interfaces.IXfePoint2D rc = MapAnalyteOnBoard(AnalyteName, i, j);
          // Only lit LEDs are switched off unless ForceIt is true, in which case every mapped LED
          // also has its column DAC written to 0.
          if ((_LEDStatus[(int)Board - 1, LedIndexFromRowAndColumn(rc.Row, rc.Column)]) || (ForceIt))
          {
            SetLEDStatus(Board, rc.Row, rc.Column, false);
          }
        }
      }
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to LEDStatusON.
    /// </summary>
    //-----------------------------------------------------------------------------
    private void LEDStatusON(BoardAddress Board, int Row, int Column)
    {
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SetLED_DAC.
    /// </summary>
    //-----------------------------------------------------------------------------
    private void SetLED_DAC(BoardAddress Board, int Row, int Column, long Value)
    {

    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SetHighGainOffset_DAC.
    /// </summary>
    //-----------------------------------------------------------------------------
    private void SetHighGainOffset_DAC(BoardAddress Board, int Channel, long Value)
    {
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetHighGainOffset_DAC.
    /// </summary>
    //-----------------------------------------------------------------------------
    private long GetHighGainOffset_DAC(BoardAddress Board, int Channel)
    {
      // The simulated offset read is always 0.
      return 0;
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to LoadReferenceGainsFromBoard.
    /// </summary>
    //-----------------------------------------------------------------------------
    private void LoadReferenceGainsFromBoard()
    {
      // Rebuilds the reference-gain list from scratch: one entry of 1 per analyte channel, so 2
      // analytes with 12 channels give 24 entries.
      instrumentConfigurationData.ReferenceGains.referenceGains.Clear();

      foreach (string analyteName in GetAvailableAnalytes())
      {
        for (int i = 0; i < NumChannelsPerAnalyte; i++)
        {
          instrumentConfigurationData.ReferenceGains.referenceGains.Add(1);
        }
      }

      // Second pass assigns per-analyte gains: 8 for "O2", 4 for "pH" and 0 for any other name,
      // compared case-sensitively unlike MapBoard.
      foreach (string analyteName in GetAvailableAnalytes())
      {
        int gain = 0;
        if (string.Equals(analyteName, "O2"))
        {
          gain = 8;
        }
        else if (string.Equals(analyteName, "pH"))
        {
          gain = 4;
        }
        var board = MapBoard(analyteName);
        for (int i = 0; i < NumChannelsPerAnalyte; i++)
        {
          var chan = MapChannelOnBoard(analyteName, i);
          // Each call writes through SetReferenceGain with saving on, so the configuration is
          // saved once per channel; it pads the list further when a board's offsets exceed the
          // count.
          SetReferenceGain(board, chan, gain, true);
        }
      }
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to LoadReferenceGainsFromService.
    /// </summary>
    //-----------------------------------------------------------------------------
    private bool LoadReferenceGainsFromService()
    {
      // Uses stored gains only when the list holds 1 to 35 entries; null, empty, or 36 or more
      // entries fall through to rebuilding defaults.
      if (instrumentConfigurationData.ReferenceGains.referenceGains != null &&
          instrumentConfigurationData.ReferenceGains.referenceGains.Count > 0 &&
          instrumentConfigurationData.ReferenceGains.referenceGains.Count < 36)
      {
        foreach (string analyteName in GetAvailableAnalytes())
        {
          var board = MapBoard(analyteName);
          for (int i = 0; i < NumChannelsPerAnalyte; i++)
          {
              var chan = MapChannelOnBoard(analyteName, i);
              // Board-channel offset as in GetReferenceGain; missing positions are padded with 1
              // before reading.
              int offset = (int)(board - 1) * 12 + chan;
              if (offset >= instrumentConfigurationData.ReferenceGains.referenceGains.Count)
              {
                  for (int j = instrumentConfigurationData.ReferenceGains.referenceGains.Count; j <= offset; j++)
                  {
                      instrumentConfigurationData.ReferenceGains.referenceGains.Add(1);
                  }
              }
              // A stored gain that is not 0 or a power of two up to 64 makes SetReferenceGain
              // throw.
              int gain = instrumentConfigurationData.ReferenceGains.referenceGains[offset];
              SetReferenceGain(board, chan, gain, true);
            
          }
        }
        
        // The result is false on both paths, so it does not tell callers which path ran.
        return false;
      }
      else
      {
        // Defaults are built and marked with NewSave before the final save.
        LoadReferenceGainsFromBoard();
        instrumentConfigurationData.ReferenceGains.NewSave = true;
        SaveReferenceGainsToService();
      }
      return false;
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SaveReferenceGainsToService.
    /// </summary>
    //-----------------------------------------------------------------------------
    private void SaveReferenceGainsToService()
    {
      // Any exception from the save is routed to ExceptionHelper.HandleException instead of
      // leaving this method directly.
      try
      {
        _configurationService.SaveInstrumentConfigurationData();
      }
      catch (System.Exception ex)
      {
        ExceptionHelper.HandleException(ex);
      }
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to AdjustHighGain.
    /// </summary>
    //-----------------------------------------------------------------------------
    public virtual void AdjustHighGain(string AnalyteName, long Target)
    {
      int NumRows = NumRowsPerAnalyte;
      int NumColumns = NumColumnsPerAnalyte;

      BoardAddress Board = MapBoard(AnalyteName);

      for (int i = 0; i < NumRows; i++)
      {
        for (int j = 0; j < NumColumns; j++)
        {
          XFE.Infrastructure.Interfaces.IXfePoint2D p = MapAnalyteOnBoard(AnalyteName, i, j);
          // Flat LED index computed inline, the same as LedIndexFromRowAndColumn.
          int LC = p.Row * 12 + p.Column;
          // Every LED of the analyte gets Target + 1000. Example: Target 5000 stores 6000, which
          // GetHighGainPINDiodeData then returns for a lit LED in that column.
          _sHighGain[(int)Board - 1, LC] = Target + 1000;
        }
      }
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to MapAnalyteOnBoard.
    /// </summary>
    //-----------------------------------------------------------------------------
    public virtual XFE.Infrastructure.Interfaces.IXfePoint2D MapAnalyteOnBoard(string AnalyteName, int Row, int Column)
    {
      // Mirrors both axes of the 8 by 12 grid and ignores the analyte name. Example: analyte row
      // 0, column 0 maps to board row 7, column 11.
      return new XfePoint2D(7 - Row, 11 - Column);
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to MapBoard.
    /// </summary>
    //-----------------------------------------------------------------------------
    public virtual BoardAddress MapBoard(string AnalyteName)
    {
      // Matching is case-insensitive through ToUpper, so "o2" and "O2" both map to board 1; a null
      // name throws on ToUpper.
      if (string.Equals(AnalyteName.ToUpper(), "O2"))
      {
        return BoardAddress.EOBoard1;
      }
      if (string.Equals(AnalyteName.ToUpper(), "PH"))
      {
        return BoardAddress.EOBoard2;
      }
      // Any other name maps to BoardUnknown, which the array-indexing methods are not sized for.
      return BoardAddress.BoardUnknown;
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to MapChannelOnBoard.
    /// </summary>
    //-----------------------------------------------------------------------------
    public virtual int MapChannelOnBoard(string AnalyteName, int channel)
    {
      // Mirrors the channel across 12 columns: 0 becomes 11 and 11 becomes 0, for any analyte.
      return 11 - channel;
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to MapChannelOnBoard.
    /// </summary>
    //-----------------------------------------------------------------------------
    public virtual int MapChannelOnBoard(string AnalyteName, int Row, int Column)
    {
      // The row is ignored; only the column decides the channel.
      return MapChannelOnBoard(AnalyteName, Column);
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetAvailableAnalytes.
    /// </summary>
    //-----------------------------------------------------------------------------
    public virtual List<string> GetAvailableAnalytes()
    {
      // A new list on each call, so callers can change the result without affecting later calls.
      return new List<string> { "O2", "pH" };
    }

    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to ReadLowGains.
    /// </summary>
    //-----------------------------------------------------------------------------
    public virtual List<long> ReadLowGains(string AnalyteName)
    {
      List<long> vals = new List<long>();
      for (int i = 0; i < NumChannelsPerAnalyte; i++)
      {
        // Each analyte channel gives the reference reading of its mirrored board column: 1000 if
        // any LED there is lit, otherwise 0.
        vals.Add(GetReferencePINDiodeData(MapBoard(AnalyteName), MapChannelOnBoard(AnalyteName, i)));
      }
      return vals;
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to ReadHighGains.
    /// </summary>
    //-----------------------------------------------------------------------------
    public virtual List<long> ReadHighGains(string AnalyteName)
    {
      List<long> vals = new List<long>();
      for (int i = 0; i < NumChannelsPerAnalyte; i++)
      {
        // Each analyte channel gives the high-gain reading of its mirrored board column: the
        // stored value of the first lit LED, or 1000 when none is lit.
        vals.Add(GetHighGainPINDiodeData(MapBoard(AnalyteName), MapChannelOnBoard(AnalyteName, i)));
      }
      return vals;
    }

    //-----------------------------------------------------------------------------
    #endregion
    //-----------------------------------------------------------------------------
    #region #### Board-specific methods ####
    #region #### ArgusBoard-specific methods ####
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SetRiseTimeTestDelta.
    /// </summary>
    //-----------------------------------------------------------------------------
    public void SetRiseTimeTestDelta(BoardAddress Board, int Delta)
    {
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SetRiseTimeTestSampleSize.
    /// </summary>
    //-----------------------------------------------------------------------------
    public void SetRiseTimeTestSampleSize(BoardAddress Board, int Size)
    {
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to StartRiseTimeTest.
    /// </summary>
    //-----------------------------------------------------------------------------
    public void StartRiseTimeTest(BoardAddress Board, int Ticks, int Channel)
    {
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetArgusBoardStatus.
    /// </summary>
    //-----------------------------------------------------------------------------
    public byte[] GetArgusBoardStatus(BoardAddress Board)
    {
      // The only check made by the rise-time group: a disconnected communication link throws
      // LostCommunication.
      if (ControllerMonitoring.XFECommunication.Connected == false)
      {
        throw new XFEInstrumentControllerException("Lost communication (GetArgusBoardStatus)", XFEInstrumentControllerExceptionType.LostCommunication);
      }
      // Connected case returns three zero bytes as the board status.
      return new byte[3];
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetRiseTimeTestSamplesLeftToTransfer.
    /// </summary>
    //-----------------------------------------------------------------------------
    public int GetRiseTimeTestSamplesLeftToTransfer(BoardAddress Board)
    {
      // No rise-time samples are ever pending in the simulation.
      return 0;
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetRiseTimeTestData.
    /// </summary>
    //-----------------------------------------------------------------------------
    public List<long> GetRiseTimeTestData(BoardAddress Board, int NumDataToTransfer)
    {
      List < long > theData = new List < long >();
      // Returns NumDataToTransfer zeros; zero or a negative count gives an empty list.
      for (int i = 0; i < NumDataToTransfer; i++)
      {
        theData.Add(0);
      }
      return theData;
    }
    //-----------------------------------------------------------------------------
    #endregion
    //-----------------------------------------------------------------------------
    #region #### Generic ####
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to GetSpecialProperty.
    /// </summary>
    //-----------------------------------------------------------------------------
    public virtual object GetSpecialProperty(BoardAddress BA, string PropertyName)
    {
      // Any property name yields a boxed integer 0.
      return 0;
    }
    //-----------------------------------------------------------------------------
    /// <summary>
    /// Method to SetSpecialProperty.
    /// </summary>
    //-----------------------------------------------------------------------------
    public virtual void SetSpecialProperty(BoardAddress BA, string PropertyName, object Value)
    {
    }
    //-----------------------------------------------------------------------------
    #endregion
    //-----------------------------------------------------------------------------
    #endregion

    #endregion
  }
}
