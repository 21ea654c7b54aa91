namespace XFE.Client.Domain
{
    public enum ConnectionDescriptor
    {
        MAINBOARD
    }
}
