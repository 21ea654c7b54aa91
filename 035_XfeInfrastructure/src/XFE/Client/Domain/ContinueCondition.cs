namespace XFE.Client.Domain
{
    /// <summary>How the user let a paused run go on (the controller's continue condition; 1 is a plain OK).</summary>
    public enum ContinueCondition
    {
        Continue = 1,
        OnDuringInterrupt = 2
    }
}
