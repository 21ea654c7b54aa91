/*
 * Simulated LCD controller whose behaviour comes entirely from its base.
 */
using ControllerBase;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;

namespace Controller.XFe_96Sim
{
	public class ControllerLCDXFe_96Sim : ControllerLCDSimulationBase
	{
		public ControllerLCDXFe_96Sim()
		{
		}
	}
}
