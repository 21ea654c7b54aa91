namespace XFE.Infrastructure
{
    /// <summary>
    /// The base of the programs' plug-in modules. The WPF programs' bootstrappers add the assembly that holds it to their
    /// MEF catalog (FirmwareTool's ApplicationBootstrapper names it for that); nothing calls a member of it.
    /// </summary>
    public abstract class ModuleBase
    {
    }
}
