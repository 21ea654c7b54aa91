namespace XFECore
{
    /// <summary>
    /// One injection of a run: minutes since the experiment start and the port injected.
    /// </summary>
    public class CXFEInjectionInfo
    {
        public CXFEInjectionInfo(double Time, int Port)
        {
            this.Time = Time;
            this.Port = Port;
        }

        public double Time { get; private set; }
        public int Port { get; private set; }
    }
}
