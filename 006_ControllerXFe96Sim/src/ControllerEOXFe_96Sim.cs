/*
 * Simulates the optical boards for this model. Analyte names map to one of two boards, and plate
 * rows, columns and channels map to mirrored board positions. Gain reads are a select-then-fetch
 * pair: DoArgusADC records which kind of reading to produce in a shared field, and GetADC later
 * fills a 12-slot buffer from the simulation base according to that field, so the two must be
 * called in that order for each read.
 */
using System.Collections.Generic;
using XFE.Infrastructure.Instrument.Controller;
using ControllerBase;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Client.Domain;
using Xfe.Instrument.Controller.Exceptions;
using Xfe.Instrument.Controller.Enums;
using XfeInstrumentBase;

namespace Controller.XFe_96Sim
{
	public class ControllerEOXFe_96Sim : ControllerEOSimulationBase
	{
	    /// <summary>
	    /// Reading kind chosen by the last DoArgusADC call; GetADC reads it, so it carries state
	    /// between those two calls.
	    /// </summary>
	    private ADCType _sADCType;

		public ControllerEOXFe_96Sim(
            IControllerMonitoring InstrMon, IConfigurationService configurationService)
            : base(2, 8, 12, 12, InstrMon, configurationService)
        {
            MinimumFirmware = 0.52;
		}
		public override IXfePoint2D MapAnalyteOnBoard(string AnalyteName, int Row, int Column)
		{
			// Mirrors both axes, e.g. row 0, column 0 maps to (7, 11) and row 7, column 11 maps to
			// (0, 0); the analyte name is ignored.
			return new XfePoint2D(7-Row, 11-Column);
		}
        
		public override BoardAddress MapBoard(string AnalyteName)
		{
			// Matching is case-insensitive, so "pH" and "ph" both reach EOBoard2; a null name
			// throws on ToUpper.
			if (string.Equals(AnalyteName.ToUpper(), "O2")) return BoardAddress.EOBoard1;
			if (string.Equals(AnalyteName.ToUpper(), "PH")) return BoardAddress.EOBoard2;
			
			// Any other analyte yields -1 cast to BoardAddress rather than an exception.
			return (BoardAddress)(-1);
		}
        
		public override int MapChannelOnBoard(string AnalyteName, int channel)
		{
			// Reverses channel order, e.g. channel 0 gives 11 and channel 11 gives 0.
			return 11 - channel;
		}
        
		public override int MapChannelOnBoard(string AnalyteName, int Row, int Column)
		{
			// Row is ignored; only the column picks the channel.
			return MapChannelOnBoard(AnalyteName, Column);
		}

		public override List<string> GetAvailableAnalytes()
		{
			return new List<string> { "O2", "pH" };
		}
        
		public void DoArgusADC(BoardAddress Board, ADCType Type)
		{
			_sADCType = Type;
		}

		public void GetADC(BoardAddress Board, long[] Data)
		{
			// Walks all 12 slots from high to low, so Data must hold at least 12 elements; an ADC
			// type other than reference or sample leaves Data unchanged.
			for (int j = 11; j >= 0; j--)
			{
                switch (_sADCType)
                {
				case ADCType.ADC_REFERENCE:
					Data[j] = base.GetReferencePINDiodeData(Board,j);
					break;
                case ADCType.ADC_SAMPLE:                
					Data[j] = base.GetHighGainPINDiodeData(Board, j);
					break;
                default:
					break;
                }                                
			}
		}
        
        public override List<long> ReadLowGains(string AnalyteName)
        {
            // Each analyte channel i is read from slot 11 - i, so NumChannelsPerAnalyte above 12
            // would index below the start of the buffer.
            long[] tempArray = new long[12];
            BoardAddress address = MapBoard(AnalyteName);
            DoArgusADC(address, ADCType.ADC_REFERENCE);
            WaitWhileBoardBusy(address);
            GetADC(address,tempArray);
            List<long> readings = new List<long>();
            int num = base.NumChannelsPerAnalyte;
			
            for (int i = 0; i < num; i++)
            {
                int num2 = this.MapChannelOnBoard(AnalyteName, i);
                readings.Add(tempArray[num2]);
            }
            return readings;
        }
        
        public virtual List<long> ReadHighGains(string AnalyteName)
		{
			// Same sequence as ReadLowGains but selecting sample readings; it is virtual rather
			// than an override.
			long[] tempArray = new long[12];
			BoardAddress address = MapBoard(AnalyteName);
			DoArgusADC(address, ADCType.ADC_SAMPLE);
			WaitWhileBoardBusy(address);
			GetADC(address, tempArray);
			List<long> readings = new List<long>();
			int num = base.NumChannelsPerAnalyte;

			for (int i = 0; i < num; i++)
			{
				int num2 = this.MapChannelOnBoard(AnalyteName, i);
				readings.Add(tempArray[num2]);
			}
			return readings;
		}
        
    }    
}
