namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Renames or re-notes an image set.</summary>
    public interface IUpdateImageSetDB
    {
        void UpdateImageSet(ICycloneImageSet imset);
    }
}
