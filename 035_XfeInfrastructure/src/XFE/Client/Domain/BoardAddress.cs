namespace XFE.Client.Domain
{
    /// <summary>
    /// The boards on the instrument's serial line; the value is the destination byte of a frame. EO boards 1 and 2
    /// index the EO arrays; on the 8- and 24-well instruments the first EO board (XF24) tells the model by its part
    /// number, the 96-well EO board (XF96) answers only on the 96-well instruments; an unknown board is -1.
    /// </summary>
    public enum BoardAddress
    {
        BoardUnknown = -1,
        EOBoard1 = 1,
        EOBoard2 = 2,
        XF24 = 1,
        XF96 = 3,
        XF = 4,
        MotorBoard = 5,
        Reporting = 6,
        TemperatureCard = 7,
        InjectorMotherBoard = 8,
        Loader = 9,
        BoardHPS = 10
    }
}
