namespace XFE.Client.Domain
{
    /// <summary>The boards on the instrument's serial line; the value is the destination byte of a frame. EO boards 1 and 2 index the EO arrays; an unknown board is -1.</summary>
    public enum BoardAddress
    {
        BoardUnknown = -1,
        EOBoard1 = 1,
        EOBoard2 = 2,
        XF96 = 3,
        XF = 4,
        XF24 = 5,
        MotorBoard = 6,
        Reporting = 7,
        TemperatureCard = 8,
        InjectorMotherBoard = 9,
        Loader = 10
    }
}
