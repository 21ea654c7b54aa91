using System;
using XFE.Infrastructure.Interfaces;

namespace XFE.Client.Domain.Assay
{
    /// <summary>What an assay file (a template) says about itself, read without opening the assay.</summary>
    public class XfeAssayFileInfo : IXfeAssayFileInfo
    {
        public string Name { get; set; }
        public string FileName { get; set; }
        public Guid Kit { get; set; }
        public Guid Instrument { get; set; }
        public Guid TemplateId { get; set; }
        public string Author { get; set; }
        public string Description { get; set; }
        public DateTime LastChange { get; set; }
        public DateTime? LastRunOn { get; set; }
        public bool IsSeahorseTemplate { get; set; }
    }
}
