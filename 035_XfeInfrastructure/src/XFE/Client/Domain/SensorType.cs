namespace XFE.Client.Domain
{
    public enum SensorType
    {
        solution,
        ph,
        co2,
        extraE
    }
}
