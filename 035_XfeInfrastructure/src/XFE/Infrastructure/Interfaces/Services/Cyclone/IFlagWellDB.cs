namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Sets the flags of a well on a plate.</summary>
    public interface IFlagWellDB
    {
        void FlagWell(string barcode, string label, ImageFlags flags);
    }
}
