using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using XFE.Infrastructure;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// The user's permissions: every action is allowed unless Security.xml under the data directory denies it, for
    /// everyone or for the user (&lt;Deny Action="Run Utility Program" User="name" /&gt;, User left out for everyone).
    /// </summary>
    [Export(typeof(ISecurityService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SecurityService : ISecurityService
    {
        public static string PermissionsFile
        {
            get { return Path.Combine(XfeSettings.DataDirectory, "Security.xml"); }
        }

        public bool CanDo(string action)
        {
            if (!File.Exists(PermissionsFile))
                return true;
            string user = Environment.UserName;
            return !XDocument.Load(PermissionsFile).Root.Elements("Deny").Any(deny =>
                string.Equals((string)deny.Attribute("Action"), action, StringComparison.OrdinalIgnoreCase)
                && (deny.Attribute("User") == null || string.Equals((string)deny.Attribute("User"), user, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
