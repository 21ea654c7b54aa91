using System;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces;

namespace XFE.Infrastructure.Helpers
{
    /// <summary>
    /// MEF export metadata: the ID the hosts order and group their parts by (for tests the group name and a number,
    /// e.g. "OverallSystemTest1"); read through IExportOrderMap.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ExportOrderMapAttribute : Attribute, IExportOrderMap
    {
        public ExportOrderMapAttribute(string id)
        {
            ID = id;
        }

        public string ID { get; private set; }
    }
}
