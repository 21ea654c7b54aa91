namespace FirmwareLoader
{
    /// <summary>The composed host as ModuleHandler imports it (InstrumentManager exports itself as IHost).</summary>
    public interface IHost
    {
    }
}
