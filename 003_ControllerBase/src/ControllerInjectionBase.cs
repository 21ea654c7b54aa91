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
    /// (target pressure, valve open time, pressure timeout), the line's pressure sensor (voltage channel 0, in its
    /// counts) and the new-injection event XFeControllerBase records injections from. The board commands that inject a
    /// port, run the compressor and set the valves are not in this code, so those report a failure.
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

        public double Pressure
        {
            get { return ((ControllerMonitoringBase)ControllerMonitoring).GetVoltageCount(0); }
        }

        public bool CompressorStatus
        {
            get { return false; }
            set { throw NoCommand("CompressorStatus"); }
        }

        public void SetValveStatus(bool open = false)
        {
            throw NoCommand("SetValveStatus");
        }

        public void WaitForInjectionPressure()
        {
            throw NoCommand("WaitForInjectionPressure");
        }

        /// <summary>A port's valve has the port's number.</summary>
        public int MapPort(int Port)
        {
            return Port;
        }

        public virtual void Inject(List<int> Ports, DateTime ExperimentStartTime)
        {
            throw NoCommand("Inject");
        }

        static XFEApplicationException NoCommand(string what)
        {
            return new XFEApplicationException("Inject Failure (no command for " + what + " on this board)", XFEApplicationExceptionType.InjectFailure);
        }

        public virtual object GetSpecialProperty(string PropertyName)
        {
            return 0;
        }
    }
}
