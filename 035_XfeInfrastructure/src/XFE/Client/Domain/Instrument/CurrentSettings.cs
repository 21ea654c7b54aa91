namespace XFE.Client.Domain.Instrument
{
    /// <summary>The probe (Z) motor's stall and operation currents, in DAC counts, for the original and the new motor.</summary>
    public class CurrentSettings
    {
        public int zStallCurrent { get; set; }

        public int zNewStallCurrent { get; set; }

        public int zOperationCurrent { get; set; }

        public int zNewOperationCurrent { get; set; }
    }
}
