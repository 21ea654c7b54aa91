/*
 * The plate to remove is named only by its barcode string.
 */
namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Deletes a plate.</summary>
    public interface IDeletePlateDB
    {
        void DeletePlate(string barcode);
    }
}
