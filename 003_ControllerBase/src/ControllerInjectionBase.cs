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
    /// injections from. The board commands that inject a port and drive the compressor, valves and pressure sensor are not
    /// in this code, so those report a failure.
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

        /// <summary>The line's pressure (PSI); this code has no pressure command for the board.</summary>
        public virtual double Pressure
        {
            get { throw new XFEApplicationException("Injection pressure unknown (no pressure command for this board)", XFEApplicationExceptionType.InjectFailure); }
        }

        public virtual bool CompressorStatus
        {
            get { throw new XFEApplicationException("Compressor status unknown (no compressor command for this board)", XFEApplicationExceptionType.InjectFailure); }
            set { throw new XFEApplicationException("Compressor not switched (no compressor command for this board)", XFEApplicationExceptionType.InjectFailure); }
        }

        public virtual void SetValveStatus(bool open = false)
        {
            throw new XFEApplicationException("Valves not set (no valve command for this board)", XFEApplicationExceptionType.InjectFailure);
        }

        public virtual void WaitForInjectionPressure()
        {
            throw new XFEApplicationException("Injection pressure unknown (no pressure command for this board)", XFEApplicationExceptionType.InjectFailure);
        }

        /// <summary>The valves are numbered as the ports.</summary>
        public virtual int MapPort(int Port)
        {
            return Port;
        }

        public virtual object GetSpecialProperty(string PropertyName)
        {
            return 0;
        }
    }
}
