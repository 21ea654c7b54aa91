namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Deletes the images of one label from a plate's named image set.</summary>
    public interface IDeleteImageDB
    {
        void DeleteImage(string barcode, string name, string label);
    }
}
