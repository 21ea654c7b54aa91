/*
 * Builds a controller with its communication, monitoring and EO parts wired as an instrument's
 * controller does, without a device, and sets each part's minimum firmware from the constructor's
 * arguments.
 */
using ControllerBase;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Instrument.Controller;

namespace ControllerBase.Tests
{
    /// <summary>The controller and sub-controllers as an instrument's controller builds them, without a device.</summary>
    public class TestController : XFeControllerBase
    {
        public TestController(int eoRows, int eoColumns, double mainBoardMinimum, double eoMinimum)
        {
            ControllerCommunication = new ControllerCommunication(null, null);
            // Monitoring is given the controller's own communication object, so both parts use the
            // same link.
            ControllerMonitoring = new Monitoring(ControllerCommunication) { MinimumFirmware = mainBoardMinimum };
            ControllerEO = new EOBoards(eoRows, eoColumns) { MinimumFirmware = eoMinimum };
        }
    }

    public class Monitoring : ControllerMonitoringBase
    {
        public Monitoring(IControllerCommunication link) : base(link, new EventAggregator()) { }
    }

    public class EOBoards : ControllerEOSimulationBase
    {
        public EOBoards(int rows, int columns) : base(2, rows, columns, columns, null, null) { }
    }
}
