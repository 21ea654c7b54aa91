namespace XFE.Infrastructure.Events
{
    /// <summary>The progress of a firmware load.</summary>
    public interface IInstrumentLoaderEvent
    {
    }
}
