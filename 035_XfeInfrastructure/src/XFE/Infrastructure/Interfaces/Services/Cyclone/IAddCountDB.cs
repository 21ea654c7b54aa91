namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Stores a well's cell count on a plate.</summary>
    public interface IAddCountDB
    {
        void AddCount(string barcode, string label, long count);
    }
}
