namespace XFE.Infrastructure.Interfaces
{
    /// <summary>A row and column position.</summary>
    public interface IXfePoint2D
    {
        int Row { get; }

        int Column { get; }
    }
}
