namespace XFE.Client.Domain
{
    public enum O2CalculationMethod
    {
        AKOS,
        LE
    }
}
