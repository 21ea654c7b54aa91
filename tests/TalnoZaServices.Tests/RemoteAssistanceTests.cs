using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using XFE.Client.Services;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace TalnoZaServices.Tests
{
    public class RemoteAssistanceTests
    {
        /// <summary>
        /// The support client is downloaded from the RemoteAssistanceClientUrl appSetting (a loopback server here), started,
        /// and its first line given as the session key; closing the session ends it.
        /// </summary>
        [Fact]
        public void ASessionDownloadsAndStartsTheClientAndGivesItsKey()
        {
            string pidFile = Path.Combine(Path.GetTempPath(), "xfe-support-client.pid");
            byte[] client = File.ReadAllBytes(Script.Write(Path.Combine(Path.GetTempPath(), "xfe-support-client.sh"), "echo $$ > " + pidFile + "\necho 418-332-907\nexec sleep 60"));
            // Linux runs a file only when its mode lets it: an executable one is left where the download goes, which
            // the download overwrites.
            Script.Write(Path.Combine(XFE.Infrastructure.XfeSettings.DataDirectory, "RemoteAssistance", "SupportClient.exe"), "");
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:18719/support/");
                server.Start();
                server.BeginGetContext(r =>
                {
                    HttpListenerContext request = server.EndGetContext(r);
                    request.Response.OutputStream.Write(client, 0, client.Length);
                    request.Response.Close();
                }, null);
                var steps = new List<string>();
                var done = new ManualResetEvent(false);
                var service = new RemoteMonitoringService();
                service.StartSession((step, percent, key) =>
                {
                    lock (steps)
                        steps.Add(step + " " + percent + " " + key);
                    if (step == ProgressStep.GetKey || step == ProgressStep.Failed)
                        done.Set();
                });
                Assert.True(done.WaitOne(20000));
                // WebClient raises its progress events on pool threads: the download's last percent can come after the start.
                lock (steps)
                {
                    Assert.Equal(new[] { "GetSoftware 0 ", "StartSoftware 0 ", "GetKey 100 418-332-907" }, steps.Where(step => !step.StartsWith("UpdateSoftware")));
                    Assert.Contains("UpdateSoftware 100 ", steps);
                }
                var session = System.Diagnostics.Process.GetProcessById(int.Parse(File.ReadAllText(pidFile)));
                service.CloseSession();
                Assert.True(session.WaitForExit(5000));
            }
        }
    }
}
