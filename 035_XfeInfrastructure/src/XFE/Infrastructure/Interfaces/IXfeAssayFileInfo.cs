using System;

namespace XFE.Infrastructure.Interfaces
{
    /// <summary>What an assay file (a template) says about itself, read without opening the assay.</summary>
    public interface IXfeAssayFileInfo
    {
        string Name { get; }
        string FileName { get; }
        Guid Kit { get; }
        Guid Instrument { get; }
        Guid TemplateId { get; }
        string Author { get; }
        string Description { get; }
        DateTime LastChange { get; }
        DateTime? LastRunOn { get; }

        /// <summary>True for a template the maker ships.</summary>
        bool IsSeahorseTemplate { get; }
    }
}
