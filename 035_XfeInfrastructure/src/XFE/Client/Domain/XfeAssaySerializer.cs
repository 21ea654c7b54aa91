using Newtonsoft.Json;
using XFE.Client.Domain.Assay;

namespace XFE.Client.Domain
{
    /// <summary>Copies an assay through its serialized form: protocol, plate with its groups, cartridge and data.</summary>
    public static class XfeAssaySerializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static XfeAssay Clone(XfeAssay assay)
        {
            return JsonConvert.DeserializeObject<XfeAssay>(JsonConvert.SerializeObject(assay, Settings), Settings);
        }
    }
}
