using XFE.Client.Domain.Assay.Data;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Keeps the record of the calibrations run on the instrument.</summary>
    public interface ICalibrationDataFileManager
    {
        void AddCalibrationDataEntry(CalibrationData entry);
    }
}
