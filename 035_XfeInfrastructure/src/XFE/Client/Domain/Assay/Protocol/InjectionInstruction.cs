using System.Collections.Generic;

namespace XFE.Client.Domain.Assay.Protocol
{
    /// <summary>
    /// Injects the cartridge ports, then measures the period's cycles when MeasureAfterInjection
    /// is set.
    /// </summary>
    public class InjectionInstruction : MeasurementPeriod
    {
        public InjectionInstruction()
        {
            AssociatedPorts = new List<PortLocations>();
        }

        public InjectionInstruction(InjectionInstruction source) : base(source)
        {
            AssociatedPorts = new List<PortLocations>(source.AssociatedPorts);
            MeasureAfterInjection = source.MeasureAfterInjection;
        }

        public List<PortLocations> AssociatedPorts { get; set; }
        public bool MeasureAfterInjection { get; set; }
    }
}
