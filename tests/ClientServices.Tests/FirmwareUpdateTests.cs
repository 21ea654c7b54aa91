using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using XFE.Client.Services;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace ClientServices.Tests
{
    public class FirmwareUpdateTests
    {
        /// <summary>Answers every call on an interface with the given function and records it.</summary>
        private class Recorder<T> : RealProxy
        {
            private readonly System.Func<IMethodCallMessage, object> _answer;
            public readonly List<string> Calls = new List<string>();

            public Recorder(System.Func<IMethodCallMessage, object> answer) : base(typeof(T))
            {
                _answer = answer;
            }

            public T Instance => (T)GetTransparentProxy();

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                Calls.Add(call.MethodName + "(" + string.Join(",", call.InArgs) + ")");
                return new ReturnMessage(_answer(call), null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void AFirmwareFileInTheUpdateFolderIsLoadedThroughTheController()
        {
            foreach (string old in Directory.GetFiles(FirmwareUpdateService.FirmwareDirectory, "*", SearchOption.AllDirectories))
                File.Delete(old);
            string firmware = Path.Combine(FirmwareUpdateService.FirmwareDirectory, "BaseBoard_2.10.S19");
            File.WriteAllText(firmware, "S00600004844521B\n");
            var controller = new Recorder<IInstrumentController>(call => false);
            var locator = new Recorder<IAppAndInstrumentLocator>(call => controller.Instance);
            var container = Services.Compose();
            container.ComposeExportedValue(locator.Instance);
            var update = container.GetExportedValue<IXfeFirmwareUpdateService>();

            Assert.False(update.UpdatePending);
            update.Start();
            Assert.True(update.UpdatePending);
            update.RunUpdate();

            Assert.Equal(new[] { "GetController(ControllerXFe_96)" }, locator.Calls);
            Assert.Equal(new[] { "LoadFirmwareFile(" + firmware + ",False)" }, controller.Calls);
            Assert.False(update.UpdatePending);
            Assert.True(File.Exists(Path.Combine(FirmwareUpdateService.FirmwareDirectory, "Installed", "BaseBoard_2.10.S19")));
            update.Start();
            Assert.False(update.UpdatePending);
        }
    }
}
