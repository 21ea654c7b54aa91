namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Reads a plate's image set of one name, with its images.</summary>
    public interface IGetImageSetDB
    {
        ICycloneImageSet GetImageSet(string barcode, string name);
    }
}
