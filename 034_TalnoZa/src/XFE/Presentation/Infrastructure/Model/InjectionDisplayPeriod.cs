namespace XFE.Presentation.Infrastructure.Model
{
    /// <summary>An injection of the run, drawn as a marker labelled with its port (1 to 4: A to D).</summary>
    public class InjectionDisplayPeriod : DisplayPeriod
    {
        public bool IsInjection { get; set; }

        public int Port { get; set; }
    }
}
