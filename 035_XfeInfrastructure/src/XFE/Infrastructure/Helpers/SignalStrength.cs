namespace XFE.Infrastructure.Helpers
{
    /// <summary>A wireless signal's strength in bars.</summary>
    public enum SignalStrength
    {
        One,
        Two,
        Three,
        Four,
        Five
    }
}
