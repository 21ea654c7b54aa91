using System;
using System.Collections.Generic;
using ControllerBase;
using XFE.Client.Domain;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XfeInstrumentBase;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;

namespace Controller.XFe_8
{
    /// <summary>
    /// The XFe8's one EO board: 8 wells in a column, O2 on board column and channel 0, pH on column and channel 1;
    /// well r lights the LED of row r in its analyte's column. The board's heartbeat LED, its offline time while
    /// another board is loaded, and the reference gain of each analyte's channel.
    /// </summary>
    public class ControllerEOXFe_8 : ControllerEOBase
    {
        public ControllerEOXFe_8(IControllerMonitoring InstrMon, IConfigurationService configurationService)
            : base(1, 8, 1, 1, InstrMon, configurationService)
        {
            // Reference gains need EO firmware 0.4 (IsEOFirmwareCompatible).
            MinimumFirmware = 0.4;
        }

        int AnalyteChannel(string AnalyteName)
        {
            return GetAvailableAnalytes().FindIndex(a => string.Equals(a, AnalyteName, StringComparison.OrdinalIgnoreCase));
        }

        public override BoardAddress MapBoard(string AnalyteName)
        {
            return AnalyteChannel(AnalyteName) < 0 ? BoardAddress.BoardUnknown : BoardAddress.EOBoard1;
        }

        public override int MapChannelOnBoard(string AnalyteName, int channel)
        {
            return AnalyteChannel(AnalyteName);
        }

        public override int MapChannelOnBoard(string AnalyteName, int Row, int Column)
        {
            return AnalyteChannel(AnalyteName);
        }

        public override IXfePoint2D MapAnalyteOnBoard(string AnalyteName, int Row, int Column)
        {
            return new XfePoint2D(Row, AnalyteChannel(AnalyteName));
        }

        public bool HeartbeatLED
        {
            get
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (HeartbeatLED get)", XFEInstrumentControllerExceptionType.LostCommunication);
                byte[] response = new byte[4];
                try
                {
                    ControllerMonitoring.XFECommunication.SendAndGet(BoardAddress.EOBoard1, new byte[] { 0xf2, 0, 0, 0 }, response, true);
                }
                catch
                {
                    return false;
                }
                return response[1] == 1;
            }
            set
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (HeartbeatLED set)", XFEInstrumentControllerExceptionType.LostCommunication);
                try
                {
                    ControllerMonitoring.XFECommunication.Send(BoardAddress.EOBoard1, new byte[] { 0xf1, (byte)(value ? 1 : 0), 0, 0 });
                }
                catch
                {
                }
            }
        }

        /// <summary>Tells the board to go offline for the given seconds (1 to 255) while another board is loaded.</summary>
        public void GoOffline(BoardAddress Board, int duration)
        {
            if (!ControllerMonitoring.XFECommunication.Connected)
                throw new XFEInstrumentControllerException("Lost communication (GoOffline)", XFEInstrumentControllerExceptionType.LostCommunication);
            duration = Math.Max(1, Math.Min(255, duration));
            try
            {
                ControllerMonitoring.XFECommunication.Send(Board, new byte[] { 0xa5, (byte)duration, 0, 0 });
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GoOffline)", XFEApplicationExceptionType.CommunicationError);
            }
        }

        public override object GetSpecialProperty(BoardAddress BA, string PropertyName)
        {
            switch (PropertyName.ToLower())
            {
                case "heartbeatled": return HeartbeatLED;
                case "o2referencegain": return GetReferenceGain(BA, AnalyteChannel("O2"));
                case "phreferencegain": return GetReferenceGain(BA, AnalyteChannel("pH"));
            }
            return 0;
        }

        /// <summary>The gains change from well to well during a measurement, so they are not saved to the configuration.</summary>
        public override void SetSpecialProperty(BoardAddress BA, string PropertyName, object Value)
        {
            switch (PropertyName.ToLower())
            {
                case "heartbeatled": HeartbeatLED = (bool)Value; break;
                case "o2referencegain": SetReferenceGain(BA, AnalyteChannel("O2"), Convert.ToInt32(Value), false); break;
                case "phreferencegain": SetReferenceGain(BA, AnalyteChannel("pH"), Convert.ToInt32(Value), false); break;
            }
        }
    }
}
