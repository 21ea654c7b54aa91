using System.Collections.Generic;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Infrastructure.Interfaces
{
    /// <summary>A part that registers configuration defaults and fixes up stored settings.</summary>
    public interface IConfigurationServicePart
    {
        void LoadDefaults(Dictionary<string, ConfigDefault> defaults);

        void FixDefaults(IConfigurationService configurationService);
    }
}
