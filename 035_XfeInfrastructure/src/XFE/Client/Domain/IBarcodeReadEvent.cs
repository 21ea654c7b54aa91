namespace XFE.Client.Domain
{
    public interface IBarcodeReadEvent
    {
    }
}
