// Stand-in for COM activation (CoCreateInstance) of the Gen5 program's automation server, which Mono does not have.
// As on Windows, a class can be created when the program's installer registered its CLSID
// (HKLM\SOFTWARE\Classes\CLSID\{clsid}\LocalServer32, in Mono's registry); a CLSID nobody registered, the program not
// being installed, gives null.
using System;
using Microsoft.Win32;

namespace Gen5
{
    public static class ComActivator
    {
        private static readonly Guid ApplicationClsid = new Guid("9B3B05F7-143C-4DAF-93D8-726A7BA3321A");

        public static object CreateInstance(Guid clsid)
        {
            string key = @"SOFTWARE\Classes\CLSID\" + clsid.ToString("B").ToUpperInvariant() + @"\LocalServer32";
            using (RegistryKey server = Registry.LocalMachine.OpenSubKey(key))
            {
                if (server == null || clsid != ApplicationClsid)
                {
                    return null;
                }
                return new Application((string)server.GetValue("") ?? "");
            }
        }
    }
}
