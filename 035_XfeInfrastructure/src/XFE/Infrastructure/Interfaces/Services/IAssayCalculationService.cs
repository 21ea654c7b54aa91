namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Computes an assay's levels and rates: load the assay, then ask for one calculator per quantity.</summary>
    public interface IAssayCalculationService
    {
        void LoadAssay(IXfeAssay assay);

        IAssayCalculator GetCalculator();
    }
}
