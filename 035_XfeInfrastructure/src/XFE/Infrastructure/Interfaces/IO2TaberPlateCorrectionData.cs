namespace XFE.Infrastructure.Interfaces
{
    /// <summary>
    /// Plate constants of the Taber O2 correction for one plate type.
    /// </summary>
    public interface IO2TaberPlateCorrectionData
    {
        double ALams { get; }
        double CalFactor { get; }
        double DeltaT { get; }
        int StartTicks { get; }
        int StopTicks { get; }
        double Residues { get; }
    }
}
