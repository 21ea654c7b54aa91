using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using XFE.Client.Domain.Assay;

namespace XFE.Client.Domain
{
    /// <summary>
    /// An assay file: the XfeAssay as JSON. Where a property holds a subtype (a protocol's instructions, a custom
    /// cycle's commands) the type is written beside it; only types of the domain's own assembly are read back.
    /// </summary>
    public static class XfeAssaySerializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new DomainTypesBinder(),
            Formatting = Formatting.Indented,
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static void Write(XfeAssay assay, string fileName)
        {
            // Written beside the target first, so a failed write leaves the previous file whole.
            string temporary = fileName + ".tmp";
            File.WriteAllText(temporary, JsonConvert.SerializeObject(assay, Settings));
            if (File.Exists(fileName))
                File.Delete(fileName);
            File.Move(temporary, fileName);
        }

        public static XfeAssay Read(string fileName)
        {
            return JsonConvert.DeserializeObject<XfeAssay>(File.ReadAllText(fileName), Settings);
        }

        /// <summary>A copy of the assay, made through the file format.</summary>
        public static XfeAssay Clone(XfeAssay assay)
        {
            return JsonConvert.DeserializeObject<XfeAssay>(JsonConvert.SerializeObject(assay, Settings), Settings);
        }

        private class DomainTypesBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = base.BindToType(assemblyName, typeName);
                if (type.Assembly != typeof(XfeAssay).Assembly)
                    throw new JsonSerializationException("Not an assay type: " + typeName);
                return type;
            }
        }
    }
}
