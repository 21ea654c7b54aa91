namespace XFE.Infrastructure.Interfaces
{
    /// <summary>The kind of an image set, stored as a number.</summary>
    public enum ImageSetType
    {
        Unspecified = 0
    }
}
