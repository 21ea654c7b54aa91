/*
 * Adds nothing to MeasurementPeriod; the second constructor passes source on to
 * MeasurementPeriod's constructor.
 */
namespace XFE.Client.Domain.Assay.Protocol
{
    public class MeasurementInstruction : MeasurementPeriod
    {
        public MeasurementInstruction()
        {
        }

        public MeasurementInstruction(MeasurementInstruction source) : base(source)
        {
        }
    }
}
