namespace XFE.Client.Domain
{
    /// <summary>The sensor groups of a cartridge barcode; the value is the group's position in the code.</summary>
    public enum SensorType
    {
        ph = 0,
        co2 = 1,
        solution = 2,
        extraE = 3
    }
}
