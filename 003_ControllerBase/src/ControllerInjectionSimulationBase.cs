using System;
using System.Collections.Generic;
using System.Threading;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

namespace ControllerBase
{
    /// <summary>
    /// Simulated injection: each port is opened for the injection duration and then reported through the new-injection
    /// event, in the order given; the line holds the pressure the compressor filled it to until a valve vents it. No
    /// board traffic.
    /// </summary>
    public abstract class ControllerInjectionSimulationBase : IControllerInjection
    {
        public event ControllerInjectionBase.ControllerNewInjectionHandler ControllerNewInjectionEvent;

        private readonly IControllerMonitoring _controllerMonitoring;
        private readonly IConfigurationService _configurationService;

        protected ControllerInjectionSimulationBase(IControllerMonitoring InstrMon, IConfigurationService configurationService)
        {
            _controllerMonitoring = InstrMon;
            _configurationService = configurationService;
        }

        public IControllerMonitoring ControllerMonitoring => _controllerMonitoring;

        public double InjectionPressure { get; set; }

        /// <summary>Seconds each port stays open.</summary>
        public int InjectionDuration { get; set; }

        public int InjectionTimeout { get; set; }

        /// <summary>The line's pressure (PSI): filled to InjectionPressure while the compressor runs, 0 once vented.</summary>
        public double Pressure { get; private set; }

        public bool CompressorStatus { get; set; }

        public void SetValveStatus(bool open = false)
        {
            if (open)
                Pressure = 0;
        }

        /// <summary>Waits for the compressor to fill the line; throws when it is not running.</summary>
        public void WaitForInjectionPressure()
        {
            if (!CompressorStatus)
                throw new TimeoutException("Injection pressure not reached: the compressor is off.");
            Pressure = InjectionPressure;
        }

        /// <summary>The simulated valves are numbered as the ports.</summary>
        public int MapPort(int Port)
        {
            return Port;
        }

        /// <summary>The simulation has no special properties.</summary>
        public object GetSpecialProperty(string PropertyName)
        {
            return null;
        }

        public void InitDefaultsForInstrument(double TargetPressure, int OpenTimeInSeconds, int TimeoutInSeconds)
        {
            InjectionPressure = TargetPressure;
            InjectionDuration = OpenTimeInSeconds;
            InjectionTimeout = TimeoutInSeconds;
        }

        public virtual void Inject(List<int> Ports, DateTime ExperimentStartTime)
        {
            foreach (int port in Ports)
            {
                TraceHelper.WriteInfo("ControllerInjectionSimulationBase.Inject; port {0} open {1} s", port, InjectionDuration);
                Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0, InjectionDuration)));
                ControllerNewInjectionEvent?.Invoke(this, new ControllerNewInjectionEventArgs(port));
            }
        }
    }
}
