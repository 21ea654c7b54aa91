// Stand-in for Prism 4's module catalog (Microsoft.Practices.Prism.Modularity) and the MEF module export
// (Microsoft.Practices.Prism.MefExtensions.Modularity): the catalog that the WPF bootstrapper creates and fills.
// Plain: no module manager loads or initializes the modules here.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }

    public class ModuleInfo
    {
        public ModuleInfo(string name, string type)
        {
            ModuleName = name;
            ModuleType = type;
        }

        public string ModuleName { get; set; }

        public string ModuleType { get; set; }

        public string Ref { get; set; }
    }

    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        void AddModule(ModuleInfo moduleInfo);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules => modules;

        public virtual void AddModule(ModuleInfo moduleInfo)
        {
            modules.Add(moduleInfo ?? throw new ArgumentNullException(nameof(moduleInfo)));
        }
    }

    /// <summary>Prism reads this catalog's modules from the application's configuration file; plain here.</summary>
    public class ConfigurationModuleCatalog : ModuleCatalog
    {
    }
}

namespace Microsoft.Practices.Prism.MefExtensions.Modularity
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ModuleExportAttribute : ExportAttribute
    {
        public ModuleExportAttribute(Type moduleType)
            : base(typeof(Microsoft.Practices.Prism.Modularity.IModule))
        {
            ModuleName = moduleType.Name;
        }

        public string ModuleName { get; private set; }
    }
}
