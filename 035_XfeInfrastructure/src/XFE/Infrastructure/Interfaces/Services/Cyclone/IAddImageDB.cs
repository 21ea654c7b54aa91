namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Adds an image to an image set.</summary>
    public interface IAddImageDB
    {
        void AddImage(ICycloneImageSet imgset, ICycloneImage img);
    }
}
