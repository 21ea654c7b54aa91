using XFE.Infrastructure.Interfaces;

namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// The AKOS and Taber plate constants of the assay's plate, copied from the plate service.
    /// </summary>
    public class O2PlateCorrectionData : IO2PlateCorrectionData, IO2TaberPlateCorrectionData
    {
        public double ChamberVolume { get; set; }
        public double TauAC { get; set; }
        public double TauAW { get; set; }
        public double TauC { get; set; }
        public double TauP { get; set; }
        public double TauW { get; set; }

        public double ALams { get; set; }
        public double CalFactor { get; set; }
        public double DeltaT { get; set; }
        public int StartTicks { get; set; }
        public int StopTicks { get; set; }
        public double Residues { get; set; }
    }
}
