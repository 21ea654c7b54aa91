namespace XFE.Infrastructure.Interfaces
{
    /// <summary>A cell plate of the Cyclone imager, known by its barcode.</summary>
    public interface ICyclonePlate
    {
        string Barcode { get; set; }
        string Name { get; set; }
        string Notes { get; set; }
    }
}
