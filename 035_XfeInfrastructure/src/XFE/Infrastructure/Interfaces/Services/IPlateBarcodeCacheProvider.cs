namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The plate barcodes seen by the instrument.</summary>
    public interface IPlateBarcodeCacheProvider
    {
        void Add(string barcode);
    }
}
