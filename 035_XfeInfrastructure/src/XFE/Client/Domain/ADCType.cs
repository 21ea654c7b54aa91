namespace XFE.Client.Domain
{
    /// <summary>Which PIN diodes an EO board's ADC conversion reads: the reference diodes or the sample (emission) diodes.</summary>
    public enum ADCType
    {
        ADC_REFERENCE,
        ADC_SAMPLE
    }
}
