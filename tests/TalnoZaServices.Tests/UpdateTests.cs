/*
 * Drives the update service against its real Updates folder, which is emptied first so earlier
 * runs leave nothing behind. A start with nothing there reports no pending update; a shell script
 * named like a setup program is then written, and the next start must flag it and publish its path
 * once through UpdateSaved. Running the update must leave the script's marker file, clear the
 * flag, and give a later start nothing to report again.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Services;
using XFE.Infrastructure.Events;
using Xunit;

namespace TalnoZaServices.Tests
{
    public class UpdateTests
    {
        /// <summary>A setup program put in the Updates folder is reported (UpdateSaved), then moved aside and run.</summary>
        [Fact]
        public void AnUpdatePackageInTheFolderIsReportedAndRun()
        {
            foreach (string old in Directory.GetFiles(XfeUpdateService.UpdateDirectory, "*", SearchOption.AllDirectories))
                File.Delete(old);
            var events = new EventAggregator();
            var saved = new List<string>();
            events.GetEvent<UpdateSaved>().Subscribe(saved.Add, ThreadOption.PublisherThread, true);
            var update = new XfeUpdateService { EventAggregator = events };

            update.Start();
            Assert.False(update.UpdatePending);
            string setup = Script.Write(Path.Combine(XfeUpdateService.UpdateDirectory, "AlreTorSetup_2.1.exe"), "echo installed > \"$(dirname \"$0\")/installed.txt\"");
            update.Start();
            Assert.True(update.UpdatePending);
            Assert.Equal(new[] { setup }, saved);

            update.RunUpdate();
            // The script writes installed.txt beside itself, so finding it under Installed shows
            // the setup program was moved there before it ran.
            string installed = Path.Combine(XfeUpdateService.UpdateDirectory, "Installed", "installed.txt");
            // Polls up to 100 times at 100 ms, about ten seconds, since the marker may appear only
            // after RunUpdate has returned.
            for (int wait = 0; wait < 100 && !File.Exists(installed); wait++)
                Thread.Sleep(100);
            Assert.True(File.Exists(installed));
            Assert.False(update.UpdatePending);
            update.Start();
            Assert.False(update.UpdatePending);
            Assert.Single(saved);
        }
    }
}
