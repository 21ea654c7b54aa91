/*
 * Contract for composing modules and reporting the loaded catalogs as text.
 */
namespace FirmwareLoader
{
    public interface IModuleHandler
    {
        void InitializeModules();
        string GetCatalog();
    }
}
