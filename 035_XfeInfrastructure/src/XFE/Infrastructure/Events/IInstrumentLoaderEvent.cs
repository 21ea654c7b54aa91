namespace XFE.Infrastructure.Events
{
    public interface IInstrumentLoaderEvent
    {
    }
}
