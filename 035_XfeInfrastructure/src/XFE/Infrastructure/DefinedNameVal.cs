namespace XFE.Infrastructure
{
    /// <summary>Where a defined name of a workbook points: its sheet and its first (or only) cell, e.g. "B" and "3".</summary>
    public class DefinedNameVal
    {
        public string SheetName { get; set; }
        public string StartColumn { get; set; }
        public string StartRow { get; set; }
        public string EndColumn { get; set; }
        public string EndRow { get; set; }
    }
}
