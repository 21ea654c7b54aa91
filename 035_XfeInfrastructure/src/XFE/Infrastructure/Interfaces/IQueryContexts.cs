namespace XFE.Infrastructure.Interfaces
{
    /// <summary>Marks a query object that opens its own database context for each call.</summary>
    public interface IQueryContexts
    {
    }
}
