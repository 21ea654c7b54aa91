namespace XFE.Infrastructure.Interfaces
{
    /// <summary>The analyte groups of a cartridge barcode, in their order in the code.</summary>
    public enum AnalyteType
    {
        PpH,
        PpCO2,
        PpO2,
        BufferFactor,
        TestNone
    }
}
