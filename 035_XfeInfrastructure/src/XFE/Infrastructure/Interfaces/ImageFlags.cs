using System;

namespace XFE.Infrastructure.Interfaces
{
    /// <summary>The flags set on a well's images.</summary>
    [Flags]
    public enum ImageFlags
    {
        None = 0,
        Flagged = 1
    }
}
