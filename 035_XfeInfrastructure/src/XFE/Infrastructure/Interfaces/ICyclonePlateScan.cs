namespace XFE.Infrastructure.Interfaces
{
    /// <summary>One scan of a plate's barcode.</summary>
    public interface ICyclonePlateScan
    {
    }
}
