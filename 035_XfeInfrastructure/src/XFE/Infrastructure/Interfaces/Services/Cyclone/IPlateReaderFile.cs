namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>
    /// A reader protocol: the protocol file (or the protocol's own text) and how its images are treated.
    /// </summary>
    public interface IPlateReaderFile
    {
        string FilePath { get; }

        string Name { get; }

        /// <summary>The cells grow in clumps.</summary>
        bool IsClumpy { get; }

        /// <summary>The protocol images fluorescence, so a mask image is exported after the read.</summary>
        bool IsFluorescent { get; }
    }
}
