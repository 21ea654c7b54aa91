namespace XFE.Infrastructure.Interfaces
{
    /// <summary>One analyte group of a cartridge barcode: its four coefficients and target, as written in the code.</summary>
    public class AnalyteInfo
    {
        public AnalyteType Type { get; set; }
        public string Variable0 { get; set; }
        public string Variable1 { get; set; }
        public string Variable2 { get; set; }
        public string Variable3 { get; set; }
        public string Target { get; set; }
    }
}
