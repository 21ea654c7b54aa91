namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>Sets the assay run on a plate.</summary>
    public interface IAssignAssayToPlateDB
    {
        void AssignAssayToPlate(string barcode, string assayname);
    }
}
