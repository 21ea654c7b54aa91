namespace TorviNia
{
    /// <summary>The program's main window as ModuleHandler imports it (MainWindow exports itself as IHost).</summary>
    public interface IHost
    {
    }
}
