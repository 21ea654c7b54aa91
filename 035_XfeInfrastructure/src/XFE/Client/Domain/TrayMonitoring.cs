namespace XFE.Client.Domain
{
    public enum TrayMonitoring
    {
        OPEN
    }
}
