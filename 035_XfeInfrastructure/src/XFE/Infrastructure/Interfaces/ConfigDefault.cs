namespace XFE.Infrastructure.Interfaces
{
    /// <summary>The default value of a configuration setting and its description.</summary>
    public class ConfigDefault
    {
        public string DefaultValue { get; set; }

        public string Decription { get; set; }
    }
}
