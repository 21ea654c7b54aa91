using System;
using System.Collections.Generic;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;

namespace ControllerBase
{
    /// <summary>
    /// Base of the injection sub-controllers of the real instruments: the instrument type's injection settings
    /// (target pressure, valve open time, pressure timeout) and the new-injection event XFeControllerBase records
    /// injections from. The board command that injects a port is not in this code, so Inject reports a failure.
    /// </summary>
    public abstract class ControllerInjectionBase : IControllerInjection
    {
        public delegate void ControllerNewInjectionHandler(object sender, ControllerNewInjectionEventArgs args);
        public event ControllerNewInjectionHandler ControllerNewInjectionEvent;

        protected ControllerInjectionBase(IControllerMonitoring InstrMon, IConfigurationService configurationService)
        {
            ControllerMonitoring = InstrMon;
            ConfigurationService = configurationService;
        }

        public IControllerMonitoring ControllerMonitoring { get; private set; }

        public IConfigurationService ConfigurationService { get; private set; }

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
            throw new XFEApplicationException("Inject Failure (no injection command for this board)", XFEApplicationExceptionType.InjectFailure);
        }

        public virtual object GetSpecialProperty(string PropertyName)
        {
            return 0;
        }
    }
}
