using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace XFE.Client.Services
{
    /// <summary>The consumable types of Consumables.xml, shipped beside this assembly: one attribute set per type letter.</summary>
    public static class ConsumableTypes
    {
        private static readonly Lazy<XDocument> Document = new Lazy<XDocument>(() => XDocument.Load(DataFile));

        public static string DataFile
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(ConsumableTypes).Assembly.Location), "Consumables.xml"); }
        }

        public static List<string> Types(string kind)
        {
            return Document.Value.Root.Elements(kind).Select(e => (string)e.Attribute("Type")).ToList();
        }

        /// <summary>The type's element; null for an unknown type.</summary>
        public static XElement Find(string kind, string type)
        {
            return Document.Value.Root.Elements(kind).FirstOrDefault(e => (string)e.Attribute("Type") == type);
        }

        /// <summary>The attribute as a number; 0 for an unknown type.</summary>
        public static double Number(string kind, string type, string attribute)
        {
            XElement element = Find(kind, type);
            return element == null ? 0 : double.Parse((string)element.Attribute(attribute), CultureInfo.InvariantCulture);
        }
    }
}
