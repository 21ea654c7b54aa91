/*
 * Simulates a firmware download without using the serial link. It reads the file and publishes the
 * same Count, per-line InProgress and final FirmwareUpdated events as the serial loader. Each
 * record line is paced with a 100 ms sleep. PrepareLoadFirmwareOnBoard only sets LoadingFirmware,
 * and LoadFirmware clears it at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Domain;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;

namespace ControllerBase
{
    public abstract class ControllerLoaderSimulationBase : IControllerLoader
    {
        public delegate void InstrumentLoaderEventHandler(object sender, MIRONO_InstrumentLoaderEventArgs args);
        public event InstrumentLoaderEventHandler InstrumentLoaderEvent;

        EventWaitHandle _waitHandle;
        bool _loodingFirmware;
        IControllerMonitoring _controllerMonitoring;

        public IEventAggregator EventAggregator;

        public ControllerLoaderSimulationBase(IControllerMonitoring InstMonitoring, IEventAggregator eventAggregator)
        {
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _loodingFirmware = false;
            _controllerMonitoring = InstMonitoring;

            EventAggregator = eventAggregator;
        }
        public IControllerMonitoring ControllerMonitoring => _controllerMonitoring;

        public bool LoadingFirmware
        {
            get => _loodingFirmware;
            set => _loodingFirmware = value;
        }

        public virtual bool PrepareLoadFirmwareOnBoard(BoardAddress Board, string FileName)
        {
            LoadingFirmware = true;
            return false;
        }

        public virtual bool LoadFirmware(BoardAddress Address, string FileName, bool ForcePowerCycle = false)
        {
            // Returns false whenever it returns normally. A missing or unreadable file throws from
            // OpenText and leaves LoadingFirmware unchanged.
            var FirmwareEvent = EventAggregator.GetEvent<FirmwareLoadEvent>();
            int i = 0;
            // Next, we're going to file away, so first open the file.
            var MTK0File = System.IO.File.OpenText(FileName);
            int count = 0;
            List<string> Lines = new List<string>();
            string line;
            while ((line = MTK0File.ReadLine()) != null)
            {
                Lines.Add(line);
                count++;
            }

            MTK0File.Close();
            MTK0File.Dispose();
            LoadFirmwareChange currEvent = new LoadFirmwareChange(LoadFirmwareChangeType.Count, Address, Lines.Count());
            FirmwareEvent.Publish(currEvent);
            // One event object is reused for every line, with Info set to the zero-based line
            // index.
            currEvent.Type = (LoadFirmwareChangeType)LoadFirmwareChangeType.InProgress;
            for (i = 0; i < Lines.Count(); i++)
            {
                currEvent.Info = i;
                FirmwareEvent.Publish(currEvent);
                line = Lines[i];

                doInstrumentLoaderProgress(i, count);
                // Non-S0 lines are paced at 100 ms to stand in for the serial send time. Lines too
                // short to be a record, such as an empty line, are skipped.
                if (line.Length > 1 && (line[0] != 'S' || line[1] != '0'))
                {
                    // A 1000-line file with two S0 records sleeps 998 × 100 ms, about 100 seconds
                    // in all.
                    Thread.Sleep(100);
                }
            }

            LoadingFirmware = false;
            var ReportingFirmwareEvent = new LoadFirmwareChange(LoadFirmwareChangeType.FirmwareUpdated, Address, 1);
            FirmwareEvent.Publish(ReportingFirmwareEvent);
            return false;
        }
        /// <summary>
        /// Raises InstrumentLoaderEvent synchronously, and only when a handler is attached.
        /// </summary>
        public void doInstrumentLoaderProgress(int Position, int Count)
        {
            if (InstrumentLoaderEvent != null)
            {
                var args = new MIRONO_InstrumentLoaderEventArgs(Position, Count);
                InstrumentLoaderEvent.Invoke(this, args);
            }
        }
    }
}
