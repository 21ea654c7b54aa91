// Stand-in for WPFLocalizeExtension (WPFLocalizeExtension.Engine, .Extensions): the dictionary's current culture and the
// Loc markup extension, which looks "Assembly:Dictionary:Key" up in the assembly's "<...>.Dictionary.resources".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Markup;
using WPFLocalizeExtension.Engine;

[assembly: XmlnsPrefix("http://wpflocalizeextension.codeplex.com", "lex")]
[assembly: XmlnsDefinition("http://wpflocalizeextension.codeplex.com", "WPFLocalizeExtension.Engine")]
[assembly: XmlnsDefinition("http://wpflocalizeextension.codeplex.com", "WPFLocalizeExtension.Extensions")]

namespace WPFLocalizeExtension.Engine
{
    public class LocalizeDictionary
    {
        private static readonly LocalizeDictionary instance = new LocalizeDictionary();

        public static LocalizeDictionary Instance => instance;

        /// <summary>The culture the texts are looked up in.</summary>
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentUICulture;
    }
}

namespace WPFLocalizeExtension.Extensions
{
    public class LocExtension : MarkupExtension
    {
        private static readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();

        public LocExtension()
        {
        }

        public LocExtension(string key)
        {
            Key = key;
        }

        /// <summary>"Assembly:Dictionary:Key".</summary>
        public string Key { get; set; }

        /// <summary>The value in the current culture; false when the assembly, dictionary or key is not there.</summary>
        public bool ResolveLocalizedValue<TValue>(out TValue resolvedValue)
        {
            object value = Resolve();
            resolvedValue = value is TValue ? (TValue)value : default(TValue);
            return value is TValue;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // ProvideValue resolves once and hands back a plain value, so a later change of
            // LocalizeDictionary.Instance.Culture does not update the target here, unlike the
            // library's Loc extension, which refreshes its targets when the dictionary's culture
            // changes.
            return Resolve() ?? Key;
        }

        private object Resolve()
        {
            string[] parts = (Key ?? string.Empty).Split(':');
            if (parts.Length != 3) return null;
            ResourceManager manager = Manager(parts[0], parts[1]);
            return manager == null ? null : manager.GetObject(parts[2], LocalizeDictionary.Instance.Culture);
        }

        private static ResourceManager Manager(string assemblyName, string dictionary)
        {
            lock (managers)
            {
                string id = assemblyName + ":" + dictionary;
                if (!managers.TryGetValue(id, out ResourceManager manager))
                {
                    try
                    {
                        Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName)
                            ?? Assembly.Load(assemblyName);
                        string resource = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + dictionary + ".resources"));
                        manager = resource == null ? null : new ResourceManager(resource.Substring(0, resource.Length - ".resources".Length), assembly);
                    }
                    catch (Exception)
                    {
                        manager = null;
                    }
                    managers[id] = manager;
                }
                return manager;
            }
        }
    }
}
