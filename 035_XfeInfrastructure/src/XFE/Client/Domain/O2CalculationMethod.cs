/*
 * Names four O2 calculation methods, valued 0 to 3 in declaration order.
 */
namespace XFE.Client.Domain
{
    public enum O2CalculationMethod
    {
        AKOS,
        LE,
        O2_500,
        O2_125
    }
}
