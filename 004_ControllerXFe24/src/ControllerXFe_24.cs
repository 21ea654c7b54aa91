/*
 * Makes an XFe24 controller available to MEF by reusing the XFe8 controller and changing only its
 * name, descriptor and temperature sub-controller. NonShared gives each import its own instance.
 */
using System.ComponentModel.Composition;
using Controller.XFe_8;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

namespace Controller.XFe_24
{
    /// <summary>The XFe24 controller that hosts ask for by name: the XFe8 controller's sub-controllers with the 24-well heaters.</summary>
    [Export(typeof(IInstrumentController))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ControllerXFe_24 : ControllerXFe_8
    {
        public ControllerXFe_24()
        {
            base.Name = "ControllerXFe_24";
        }

        public override InstrumentDescriptor Descriptor
        {
            get { return InstrumentDescriptor.xfe24; }
        }

        public override void InitInterfaces()
        {
            base.InitInterfaces();
            // Assigned after base.InitInterfaces, so this 24-well controller replaces whatever
            // temperature controller the base left.
            base.ControllerTemperature = new ControllerTemperatureXFe_24(base.ControllerMonitoring, base.ConfigurationService, base.EventAggregator);
        }
    }
}
