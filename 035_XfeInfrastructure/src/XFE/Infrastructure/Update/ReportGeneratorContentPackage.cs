namespace XFE.Infrastructure.Update
{
    /// <summary>An export package: what the export service offers under its id.</summary>
    public class ReportGeneratorContentPackage
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public SerializableVersion ContentVersion { get; set; }

        public ExportType Type { get; set; }

        public string Icon { get; set; }

        public string FileFilter { get; set; }
    }
}
