namespace XFE.Client.Domain
{
    /// <summary>What a calculation gives: a level per tick (O2 in mmHg, pH) or a rate per measurement (OCR in pmol/min,
    /// ECAR in mpH/min, the proton efflux rate PER in pmol H+/min).</summary>
    public enum CalculationType
    {
        O2Level,
        pHLevel,
        OCR,
        ECAR,
        Proton
    }
}
