// Stand-in for the Gen5 program's Application automation object (Gen5 type library), with the members the plate-reader
// plug-in calls, over one simulated reader on USB: its plate carrier, its incubator and its reads (see Plate).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Gen5
{
    public enum Gen5NewExperimentMode
    {
        eFromProtocolMetadata
    }

    public class Application
    {
        // The reader's result of a good communication test.
        internal const int BTI_OK = 1;

        // Error codes of this stand-in. -2511 is the one the plug-in tells apart: an abort with no read running.
        internal const int NoReader = -2;
        internal const int ReaderBusy = -600;
        internal const int CarrierNotIn = -610;
        internal const int NoPlateType = -620;
        internal const int BadProtocol = -700;
        internal const int BadRequest = -710;
        internal const int NoReadInProgress = -2511;

        private const double Ambient = 25.0;
        private const double DegreesPerSecond = 0.5;

        private readonly object sync = new object();
        private bool configured;
        private bool heaterOn;
        private short setPoint;
        private double temperature = Ambient;
        private DateTime temperatureTime = DateTime.UtcNow;

        internal Application(string appPath)
        {
            Gen5AppPath = appPath;
        }

        public string Gen5VersionString => "3.05";

        public string Gen5AppPath { get; }

        public bool DataExportEnabled { get; set; }

        internal bool CarrierIsOut { get; private set; }

        /// <summary>The plate being read, if any: one read at a time.</summary>
        internal Plate Reading { get; set; }

        internal static COMException Error(string message, int code)
        {
            return new COMException(message, code);
        }

        /// <summary>readerType -1 takes the reader found on USB.</summary>
        public void ConfigureUSBReader(int readerType, string serialNumber)
        {
            configured = true;
        }

        public int TestReaderCommunication()
        {
            return configured ? BTI_OK : NoReader;
        }

        /// <summary>0 when available, -3 while the incubator is on and not yet at its set point.</summary>
        public int GetReaderStatus()
        {
            if (!configured)
            {
                throw Error("No reader is configured.", NoReader);
            }
            return Incubator() == 1 ? -3 : 0;
        }

        public void GetCurrentTemperature(ref object temp, ref object status)
        {
            int state = Incubator();
            lock (sync)
            {
                temp = Math.Round(temperature, 1);
                status = state;
            }
        }

        public void SetTemperatureSetPoint(bool on, short temp, short gradient)
        {
            Incubator();
            lock (sync)
            {
                heaterOn = on;
                setPoint = on ? temp : (short)0;
            }
        }

        public void GetTemperatureSetPoint(ref object temp, ref object status)
        {
            lock (sync)
            {
                temp = (double)setPoint;
                status = heaterOn ? 1 : 0;
            }
        }

        /// <summary>
        /// Moves the incubator's temperature towards the set point (the room's when off) for the time gone by, and
        /// gives its state: 0 off, 1 heating, 2 at the set point.
        /// </summary>
        private int Incubator()
        {
            lock (sync)
            {
                DateTime now = DateTime.UtcNow;
                double target = heaterOn ? setPoint : Ambient;
                double step = (now - temperatureTime).TotalSeconds * DegreesPerSecond;
                temperature = Math.Abs(target - temperature) <= step ? target : temperature + Math.Sign(target - temperature) * step;
                temperatureTime = now;
                if (!heaterOn)
                {
                    return 0;
                }
                return Math.Abs(setPoint - temperature) > 0.5 ? 1 : 2;
            }
        }

        public void CarrierOut()
        {
            MoveCarrier(true);
        }

        public void CarrierIn()
        {
            MoveCarrier(false);
        }

        public void CarrierInEx(string plateType, bool option)
        {
            if (string.IsNullOrEmpty(plateType))
            {
                throw Error("No plate type given.", NoPlateType);
            }
            MoveCarrier(false);
        }

        private void MoveCarrier(bool outward)
        {
            lock (sync)
            {
                if (Reading != null)
                {
                    throw Error("The carrier cannot move during a read.", ReaderBusy);
                }
                CarrierIsOut = outward;
            }
        }

        public object NewExperiment(string protocolPath)
        {
            string text;
            try
            {
                text = File.ReadAllText(protocolPath);
            }
            catch (Exception e)
            {
                throw Error("Cannot open the protocol: " + e.Message, BadProtocol);
            }
            return new Experiment(this, Protocol.Parse(text));
        }

        public object NewExperimentEx(Gen5NewExperimentMode mode, string metadata)
        {
            return new Experiment(this, Protocol.Parse(metadata));
        }
    }
}
