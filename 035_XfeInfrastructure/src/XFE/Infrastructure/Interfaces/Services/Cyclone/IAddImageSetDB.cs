namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Creates an image set on a plate and returns it with its new ID.</summary>
    public interface IAddImageSetDB
    {
        ICycloneImageSet AddImageSet(ICycloneImageSet imset);
    }
}
