/*
 * A MEF-exported, shared component that hosts AutomationService as a WCF service. Start refuses to
 * run twice, then StartWSHttp reads the configuration and builds either a certificate-secured
 * HTTPS endpoint or a plain HTTP one. It opens a ServiceHost around one AutomationService
 * instance, with metadata publishing and discovery added. Stop logs, unsubscribes the service
 * instance from events and closes the host. The static running flag records the outcome of each
 * step. The imported configuration, metrics and audit services are used inside Start and Stop, so
 * the imports must be satisfied before either is called.
 */
using System;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Discovery;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;

namespace XFeAutomationService
{
    /// <summary>
    /// Shared policy makes the container hand out one instance; running is static, so it is shared
    /// across instances either way.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IXfeAutomationService))]
    public class XfeAutomationService : IXfeAutomationService, IPartImportsSatisfiedNotification
    {
        #region Member Variables
        private const string AutomationExtenstion = ".Automation";
        /// <summary>
        /// Created by StartWSHttp; Stop closes it and sets it back to null.
        /// </summary>
        ServiceHost selfHost;
        /// <summary>
        /// The one service object that handles every call; Stop needs it to unsubscribe from
        /// events, so it stays null until a start attempt creates it.
        /// </summary>
        private AutomationService automationService = null;
        #endregion

        #region Properties
        [Import]
        protected IConfigurationService ConfigurationService { get; set; }

        [Import]
        public IXfeMetricsLogService MetricsLogService { get; set; }
        
        [Import]
        protected IAuditLogFileManager AuditLogFileManager { get; set; }
        #endregion

        #region Locks
        private static readonly object LoadLock = new object();

        /// <summary>
        /// Set only to the result of a start attempt and cleared by a successful Stop; IsRunning
        /// exposes it.
        /// </summary>
        private static bool running = false;
        #endregion

        #region Constructor
        public XfeAutomationService()
        {
        }

        public bool Start()
        {
            // A second Start while running returns false without touching the host. A failed start
            // leaves running false, so Start can be called again.
            if(running == true) { return false; }

            return StartWSHttp();
        }

        public bool IsRunning
        {
            get { return running; }
        }

        private bool StartWSHttp()
        {
            TraceHelper.WriteInfo("Starting Automation Service.");
            ServiceLogEntry le = new ServiceLogEntry();
            le.Date = DateTime.Now.ToShortDateString();
            le.FSE = "User";
            le.Service = "Automation Service Started.";
            // The service-log entry is written before anything that can fail, so every start
            // attempt is recorded, including ones that fail later.
            MetricsLogService.WriteFSEEntry(le);

            string machineName = Environment.MachineName;

            WSHttpBinding binding = new WSHttpBinding();
            string domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
            string thumbprint = string.Empty;
            // The thumbprint is read in both modes but is used only when the service certificate
            // is set for HTTPS.
            thumbprint = ConfigurationService.Get<string>(ConfigurationSetting.CertificateValidationThumbprint);
            string httpServiceAddress = string.Empty;
            // UseSSL queries the configuration service on every call, so the binding, the
            // credentials and the metadata flags below each read the setting again.
            if (UseSSL())
            {
                binding.Security.Mode = SecurityMode.Transport;
                // With transport security and the Certificate credential type, a client must
                // present its own certificate during the TLS handshake.
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Certificate;
                httpServiceAddress = string.Format("https://{0}.{1}:8001/CellAnalysisServices/", machineName, domainName);
            }
            else
            {
                binding.Security.Mode = SecurityMode.None;
                // Plain HTTP uses the bare machine name and the configured automation port instead
                // of the fixed 8001.
                httpServiceAddress = string.Format("http://{0}:{1}/CellAnalysisServices/", machineName, XfeSettings.AutomationServicePort);
            }

            TraceHelper.WriteInfo("Hosting Automation Service with address of: {0}", httpServiceAddress);
            Uri httpServiceUri = new Uri(httpServiceAddress);
            bool retVal = true;
            try
            {
                // Passing an object rather than a type to ServiceHost makes WCF route every call
                // to this one instance, which WCF allows only when the service type is marked
                // InstanceContextMode.Single.
                automationService = new AutomationService();
                // Create a ServiceHost for the AutomationService instance and provide the base address.
                selfHost = new ServiceHost(automationService, httpServiceUri);

                selfHost.AddServiceEndpoint(typeof(IAutomationService),
                    binding, "AutomationService");

                if (UseSSL())
                {
                    // With PeerOrChainTrust, a client certificate is accepted when it is in the
                    // trusted-people store or chains to a trusted root.
                    selfHost.Credentials.ClientCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.PeerOrChainTrust;
                    // The certificate is looked up by thumbprint in LocalMachine\My; if none
                    // matches, the call throws and the catch below reports the failed start.
                    selfHost.Credentials.ServiceCertificate.SetCertificate(StoreLocation.LocalMachine, StoreName.My, X509FindType.FindByThumbprint, thumbprint);
                    selfHost.Credentials.ClientCertificate.Authentication.RevocationMode = X509RevocationMode.NoCheck;
                }

                // Enable metadata publishing.
                ServiceMetadataBehavior smd = new ServiceMetadataBehavior();
                // Metadata is published over the same scheme as the endpoint, so only one of these
                // two flags is ever true.
                smd.HttpGetEnabled = !UseSSL();
                smd.HttpsGetEnabled = UseSSL();
                selfHost.Description.Behaviors.Add(smd);

                // Discovery
                selfHost.Description.Behaviors.Add(new ServiceDiscoveryBehavior());
                // Mono's ServiceHost refuses the UDP discovery endpoint (its contract is not the service's), so under
                // Mono the service is not announced.
                if (Type.GetType("Mono.Runtime") == null)
                    selfHost.AddServiceEndpoint(new UdpDiscoveryEndpoint());

                // Opening binds the address, so failures such as a port that is already taken
                // surface here and end in the catch.
                selfHost.Open();
                retVal = true;
                TraceHelper.WriteInfo("Automation Service successfully hosted");
            }
            catch (Exception err)
            {
                var errmsg = "Automation Service Did not start. An exception occurred: " + err.Message;
                retVal = false;

                TraceHelper.WriteError(errmsg);

                // Abort is used because the host may be faulted or half-open. The null-conditional
                // covers an exception thrown before any host was assigned.
                selfHost?.Abort();
                AuditLogEntry auditEntry = new AuditLogEntry();
                auditEntry.TimeStamp = DateTime.Now;
                auditEntry.LogType = AuditLogEntryType.Error;
                auditEntry.ProcessItem = AuditLogEntry.AuditLogItem(AuditLogEntryType.Error);
                auditEntry.Details = errmsg;

                AuditLogFileManager.AddAuditLogEntry(auditEntry);
            }            
            // The flag follows the result, so a failed open leaves the service reported as not
            // running.
            running = retVal;
            return retVal;
        }

        private bool UseSSL()
        {
            return ConfigurationService.Get<bool>(ConfigurationSetting.UseSSL);
        }

        private static bool IsAdmin()
        {
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        private bool StartNetTcp()
        {
            NetTcpBinding binding = new NetTcpBinding();
            binding.Security.Mode = SecurityMode.None;
            string machineName = Environment.MachineName;
            Uri tcpServiceUri = new Uri(string.Format("net.tcp://{0}:8001/CellAnalysisServices/", machineName));
            bool retVal = true;
            try
            {
                AutomationService automationService = new AutomationService();
                // Create a ServiceHost for the AutomationService instance and provide the base address.
                selfHost = new ServiceHost(automationService, tcpServiceUri);

                selfHost.AddServiceEndpoint(typeof(IAutomationService),
                    binding, "XFeAutomationService");
                // Discovery
                selfHost.Description.Behaviors.Add(new ServiceDiscoveryBehavior());
                selfHost.AddServiceEndpoint(new UdpDiscoveryEndpoint());

                selfHost.Open();
                retVal = true;
            }
            catch (CommunicationException ce)
            {
                retVal = false;
                Console.WriteLine("An exception occurred: {0}", ce.Message);
                selfHost.Abort();
            }

            running = retVal;
            return retVal;
        }

        /// <summary>
        /// Stop always returns true, even when it caught and logged an exception. If an exception
        /// occurs before running is cleared, running stays true, so IsRunning is the way to check
        /// the outcome. A Stop with no earlier start attempt reaches UnsubscribeToEvents while
        /// automationService is still null; the exception is caught and logged the same way.
        /// </summary>
        public bool Stop()
        {
            try
            {
                TraceHelper.WriteInfo("Stopping Automation Service.");
                ServiceLogEntry le = new ServiceLogEntry();
                le.Date = DateTime.Now.ToShortDateString();
                le.FSE = "User";
                le.Service = "Automation Service Stopped.";
                MetricsLogService.WriteFSEEntry(le);
                // Event subscriptions are dropped before the host is closed.
                automationService.UnsubscribeToEvents();
                
                if (selfHost != null)
                {
                    selfHost.Close();

                }
                // The reference is cleared so that the next StartWSHttp builds a fresh host
                // instead of reopening a closed one.
                selfHost = null;
                running = false;
            }
            catch(Exception err)
            {
                var errmsg = "An exception occurred when trying to stop Automation Service: " + err.Message;
                TraceHelper.WriteError(errmsg);

                AuditLogEntry auditEntry = new AuditLogEntry();
                auditEntry.TimeStamp = DateTime.Now;
                auditEntry.LogType = AuditLogEntryType.Error;
                auditEntry.ProcessItem = AuditLogEntry.AuditLogItem(AuditLogEntryType.Error);
                auditEntry.Details = errmsg;

                AuditLogFileManager.AddAuditLogEntry(auditEntry);
            }
            
            return true;
        }

        #endregion

        #region IPartImportsSatisfiedNotification Members

        public void OnImportsSatisfied()
        {
        }
        #endregion
    }
}
