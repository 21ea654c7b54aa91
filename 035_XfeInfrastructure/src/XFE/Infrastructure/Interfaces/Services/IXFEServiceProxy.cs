namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The controller service the programs use (MEF export of ControllerBase).</summary>
    public interface IXFEServiceProxy
    {
    }
}
