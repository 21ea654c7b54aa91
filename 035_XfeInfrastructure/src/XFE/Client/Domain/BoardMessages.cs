namespace XFE.Client.Domain
{
    /// <summary>Command bytes of the EO boards that the code names.</summary>
    public static class BoardMessages
    {
        public const byte GetEOConfiguration = 0x42;

        public const byte GetEOLEDConfiguration = 0x43;
    }
}
