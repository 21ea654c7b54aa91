using System;

namespace TorviNia.Tests
{
    /// <summary>The program started once for a test class: on the XFe96 simulator (no instrument found).</summary>
    public sealed class OnSimulator : IDisposable
    {
        internal readonly App App = new App();

        public void Dispose()
        {
            App.Dispose();
        }
    }
}
