using System.ServiceProcess;

namespace Xfe.Services.Kiosk
{
    static class Program
    {
        /// <summary>Runs the kiosk service under the service manager.</summary>
        static void Main()
        {
            ServiceBase.Run(new TalnoZaKioskService());
        }
    }
}
