namespace XFE.Presentation.Infrastructure.Model
{
    /// <summary>One measurement cycle of the run.</summary>
    public class MeasurementDisplayPeriod : DisplayPeriod
    {
    }
}
