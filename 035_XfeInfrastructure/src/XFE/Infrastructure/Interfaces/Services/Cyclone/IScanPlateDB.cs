namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Records a scan of a plate's barcode, adding the plate when it is new.</summary>
    public interface IScanPlateDB
    {
        void Scan(ICyclonePlate obj);
    }
}
