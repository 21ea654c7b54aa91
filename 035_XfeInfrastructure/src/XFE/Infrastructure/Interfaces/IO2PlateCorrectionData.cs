namespace XFE.Infrastructure.Interfaces
{
    /// <summary>
    /// Plate constants of the AKOS O2 correction for one plate type.
    /// </summary>
    public interface IO2PlateCorrectionData
    {
        double ChamberVolume { get; }
        double TauAC { get; }
        double TauAW { get; }
        double TauC { get; }
        double TauP { get; }
        double TauW { get; }
    }
}
