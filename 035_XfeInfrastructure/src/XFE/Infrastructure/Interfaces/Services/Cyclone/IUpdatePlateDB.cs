namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Changes a plate's name and notes.</summary>
    public interface IUpdatePlateDB
    {
        void UpdatePlate(ICyclonePlate plate);
    }
}
