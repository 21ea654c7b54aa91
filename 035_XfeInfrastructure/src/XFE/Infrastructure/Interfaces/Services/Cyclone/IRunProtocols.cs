using XFE.Infrastructure.Events.Cyclone;

namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>
    /// Runs one reader protocol at a time: start, abort, and release of the run's objects.
    /// </summary>
    public interface IRunProtocols
    {
        ProtocolRunnerStatusType Status { get; }

        void Run(IPlateReaderFile bioTekFileArg, string[] desiredWells);

        void Abort();

        void Cleanup();
    }
}
