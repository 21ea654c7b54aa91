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
    /// Simulated injection: each port is opened for the injection duration (pressure and timeout only kept) and then
    /// reported through the new-injection event, in the order given; no board traffic.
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

        public virtual object GetSpecialProperty(string PropertyName)
        {
            return 0;
        }
    }
}
