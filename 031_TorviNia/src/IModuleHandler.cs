namespace TorviNia
{
    /// <summary>Composition contract for ModuleHandler: InitializeModules loads the parts, GetCatalog lists them.</summary>
    public interface IModuleHandler
    {
        void InitializeModules();
        string GetCatalog();
    }
}
