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

        object GetSpecialProperty(string PropertyName);
    }
}
