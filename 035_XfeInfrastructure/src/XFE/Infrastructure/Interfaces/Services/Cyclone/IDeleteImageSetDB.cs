namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Deletes a plate's image sets of one name.</summary>
    public interface IDeleteImageSetDB
    {
        void DeleteImageSet(string barcode, string name);
    }
}
