using System;
using System.Collections.Generic;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>Injects the cartridge ports' compounds into the wells.</summary>
    public interface IControllerInjection
    {
        int InjectionDuration { get; set; }

        void Inject(List<int> Ports, DateTime ExperimentStartTime);

        void InitDefaultsForInstrument(double TargetPressure, int OpenTimeInSeconds, int TimeoutInSeconds);

        /// <summary>The pressure the compressor fills the injection line to (PSI).</summary>
        double InjectionPressure { get; set; }

        /// <summary>The pressure in the injection line now (PSI).</summary>
        double Pressure { get; }

        bool CompressorStatus { get; set; }

        /// <summary>Sets the valves; open vents the line.</summary>
        void SetValveStatus(bool open = false);

        /// <summary>Waits until the line holds InjectionPressure; throws when it is not reached in time.</summary>
        void WaitForInjectionPressure();

        /// <summary>The valve that serves a port (0 = A).</summary>
        int MapPort(int Port);

        object GetSpecialProperty(string PropertyName);
    }
}
