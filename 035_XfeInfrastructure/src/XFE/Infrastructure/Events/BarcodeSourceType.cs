namespace XFE.Infrastructure.Events
{
    public enum BarcodeSourceType
    {
        unknown,
        bcController
    }
}
