using System.Globalization;
using System.Resources;

namespace TalnoZa.Style
{
    /// <summary>The touchscreen program's UI texts (Strings.resx), looked up by key in the current UI culture.</summary>
    public class Strings
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get { return resourceManager ?? (resourceManager = new ResourceManager("TalnoZa.Style.Strings", typeof(Strings).Assembly)); }
        }

        public static CultureInfo Culture { get; set; }

        public static string GetString(string key)
        {
            return ResourceManager.GetString(key, Culture);
        }
    }
}
