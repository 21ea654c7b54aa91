/*
 * The contract for the optical boards. It maps each analyte to a board, channel and position,
 * switches and drives LEDs, reads PIN diode data, and sets offsets and gains. The per-analyte
 * counts of rows, columns, channels and wells give the geometry, and the last members tune
 * simulated readings.
 */
using System.Collections.Generic;
using XFE.Client.Domain;
using XFE.Infrastructure.Interfaces;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The optical (EO) boards: LEDs, PIN diodes, offsets, gains and the analyte map.</summary>
    public interface IControllerEO
    {
        double MinimumFirmware { get; }

        int NumEOBoards { get; }

        int NumChannelsPerAnalyte { get; }

        int NumRowsPerAnalyte { get; }

        int NumColumnsPerAnalyte { get; }

        int NumWellsPerAnalyte { get; }

        List<string> GetAvailableAnalytes();

        BoardAddress MapBoard(string AnalyteName);

        /// <summary>
        /// A channel can be found in two ways: by an analyte's channel number, or by row and
        /// column.
        /// </summary>
        int MapChannelOnBoard(string AnalyteName, int channel);

        int MapChannelOnBoard(string AnalyteName, int Row, int Column);

        /// <summary>
        /// Gives the position of an analyte's row and column as a point on its board.
        /// </summary>
        IXfePoint2D MapAnalyteOnBoard(string AnalyteName, int Row, int Column);

        void InitOffsets();

        /// <summary>
        /// Both parameters are optional: the analyte name defaults to empty, and ForceIt defaults
        /// to false.
        /// </summary>
        void AllLEDOff(string AnalyteName = "", bool ForceIt = false);

        long GetLEDValue(BoardAddress Board, int Row, int Column);

        bool SetLEDValue(BoardAddress Board, int Row, int Column, long Value);

        void SetLEDStatus(BoardAddress Board, int Row, int Column, bool Status);

        bool GetLEDStatus(BoardAddress Board, int Row, int Column);

        void EnableLEDForAcquisition(BoardAddress Board, int Row, int Column, int Acquisition, bool Enable);

        void SetAcqRowLEDStatus(BoardAddress Board, int Acq, int Row, bool Status);

        long GetHighGainPINDiodeData(BoardAddress Board, int Channel);

        long GetReferencePINDiodeData(BoardAddress Board, int Channel);

        /// <summary>
        /// Returns both readings of a channel in one list, whereas each of the two single getters
        /// returns one.
        /// </summary>
        List<long> GetHighGainAndReferencePINDiodeData(BoardAddress Board, int Channel);

        /// <summary>
        /// Properties without a typed member are read and written by name, as object values.
        /// </summary>
        object GetSpecialProperty(BoardAddress BA, string PropertyName);

        void SetSpecialProperty(BoardAddress BA, string PropertyName, object Value);

        long GetHighGainOffset(BoardAddress Board, int Channel);

        bool SetHighGainOffset(BoardAddress Board, int Channel, long Value);

        int GetReferenceGain(BoardAddress Board, int Channel);

        void SetReferenceGain(BoardAddress Board, int Channel, int Gain, bool saveToConfig = true);

        List<long> ReadHighGains(string AnalyteName);

        List<long> ReadLowGains(string AnalyteName);

        void AdjustHighGain(string AnalyteName, long Target);

        /// <summary>The gain a simulated board applies to its readings.</summary>
        double ArtificialGain { get; set; }

        /// <summary>How much a simulated board's readings drift per reading.</summary>
        long SimulationDriftIncrement { get; set; }

        void ResetSimulationDrift();
    }
}
