namespace XFE.Presentation.Controls
{
    /// <summary>
    /// The presentation controls' resource dictionaries. The WPF programs' bootstrappers add the assembly that holds it
    /// to their MEF catalog (FirmwareTool's ApplicationBootstrapper names it for that); nothing calls a member of it.
    /// </summary>
    public class ResourceDictionaryManager
    {
    }
}
