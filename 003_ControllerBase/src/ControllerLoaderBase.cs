/*
 * Drives a firmware download to one controller board over the serial link and reports progress
 * through a Prism event and a plain .NET event. PrepareLoadFirmwareOnBoard sends a 4-byte loader
 * command and raises LoadingFirmware. LoadFirmware then runs a text dialogue with the board (an
 * optional wait for an identification line, then network select, then flash erase) and streams the
 * file's lines. Along the way it publishes a Count event, one InProgress event per line, and a
 * final Error or FirmwareUpdated event. Every failure step closes the file, clears the loading
 * flag and returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;
using XFE.Infrastructure.Instrument.Controller;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Events;
using XFE.Client.Domain;
using Diagnostics = XFE.Infrastructure.Diagnostics;

namespace ControllerBase
{
    public abstract class ControllerLoaderBase : IControllerLoader
    {
        IControllerMonitoring _controllerMonitoring;

        public delegate void InstrumentLoaderEventHandler(object sender, MIRONO_InstrumentLoaderEventArgs args);
        public event InstrumentLoaderEventHandler InstrumentLoaderEvent;

        /// <summary>
        /// Created unsignalled and never set in this class, so every WaitOne(n) is a plain
        /// n-millisecond pause.
        /// </summary>
        EventWaitHandle _waitHandle;
        public IEventAggregator EventAggregator;
        /// <summary>
        /// Backs LoadingFirmware; PrepareLoadFirmwareOnBoard sets it and each return path of
        /// LoadFirmware clears it.
        /// </summary>
        bool _loodingFirmware;

        public ControllerLoaderBase(IControllerMonitoring InstMonitoring,IEventAggregator eventAggregator)
        {
            _controllerMonitoring = InstMonitoring;
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _loodingFirmware = false;
            this.EventAggregator = eventAggregator;

        }
        public IControllerMonitoring ControllerMonitoring => _controllerMonitoring;

        public bool LoadingFirmware
        {
            get => _loodingFirmware;
            set=> _loodingFirmware = value;
        }

        public virtual bool PrepareLoadFirmwareOnBoard(BoardAddress Board, string FileName)
        {
            int BaudRate;
            byte[] Send = new byte[4];
            // The flag is set before the connection check, so it stays true if this method throws.
            LoadingFirmware = true;
            BaudRate = ControllerMonitoring.XFECommunication.BaudRate;
            if (ControllerMonitoring.XFECommunication.Connected == false)
            {
                throw new XFEInstrumentControllerException("Lost communication", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            else
            {
                // Only the first command byte depends on the board; the last byte is 1 in both
                // cases.
                if (Board == BoardAddress.Reporting)
                {
                    Send[0] = (byte)142;
                    Send[3] = 1;
                }
                else
                {
                    Send[0] = (byte)17;
                    Send[3] = 1;
                }
            }
            try
            {
                ControllerMonitoring.XFECommunication.LoaderSend(Board, Send);
            }
            catch
            {
                // Any failure from the send is rethrown as a communication-error application
                // exception, replacing the original exception.
                throw new XFEApplicationException("Communication Error", XFEApplicationExceptionType.CommunicationError);
            }
            _loodingFirmware = true;
            // Returns false once the send has completed without throwing.
            return false;
        }

        public virtual bool LoadFirmware(BoardAddress Address, string FileName, bool ForcePowerCycle = false)
        {
            Thread.Sleep(1000);
            Diagnostics.TraceHelper.WriteInfo("ControllerLoaderBase.LoadFirmware; Board {0} FileName {1} PowerCycle = {2} ", new object[] { Address.ToString(), FileName, ForcePowerCycle.ToString() });
            var FirmwareEvent = EventAggregator.GetEvent<FirmwareLoadEvent>();

            bool boardIsReporting = Address.Equals(BoardAddress.Reporting);
            // The Reporting board skips the wait for the identification line unless
            // ForcePowerCycle is set; every other board always waits. Polling reads up to 51
            // lines, 400 ms apart, so it gives up after about 20 seconds plus read time and
            // publishes Error with Info 2.
            if (!boardIsReporting || ForcePowerCycle == true)
            {
                string OutPutLine = ControllerMonitoring.XFECommunication.ReadLine();
                Diagnostics.TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; Outputline " + OutPutLine);
                int i = 0;
                while (OutPutLine.Contains("101567-250") == false & i < 50)
                {
                    _waitHandle.WaitOne(400);
                    OutPutLine = ControllerMonitoring.XFECommunication.ReadLine();
                    i += 1;
                    Diagnostics.TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; Outputline " + OutPutLine);
                }

                if (OutPutLine.Contains("101567-250") == false | i >= 50)
                {
                    Diagnostics.TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; 101567-250 not found");
                    _loodingFirmware = false;
                    FirmwareEvent.Publish(new LoadFirmwareChange(LoadFirmwareChangeType.Error, Address, 2));
                    return true;
                }
            }

            // Port buffers are cleared so the next reads follow the NET0 command.
            ControllerMonitoring.XFECommunication.ClearPortBuffers();
            // Next, we're going to file away, so first open the file.
            bool boolLoadingFirmwareError = false;
            // If the file cannot be opened, the exception propagates and the loading flag stays
            // set.
            var MTK0File = System.IO.File.OpenText(FileName);
            Diagnostics.TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; Sending NET0");
            // The board address enum is sent as its decimal value after NET0, so an address with
            // value 3 gives "NET03\n".
            ControllerMonitoring.XFECommunication.Write("NET0" + ((int)Address).ToString() + "\n");
            _waitHandle.WaitOne(400);
            string OutputLine = ControllerMonitoring.XFECommunication.ReadLine();
            Diagnostics.TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; Outputline " + OutputLine);
            if (!OutputLine.Contains("OK"))
            {
                MTK0File.Close();
                MTK0File.Dispose();
                Diagnostics.TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; OK Not found");
                _loodingFirmware = false;
                FirmwareEvent.Publish(new LoadFirmwareChange(LoadFirmwareChangeType.Error, Address, 3));
                return true;
            }
            // Signals the start of the download with position and count both 0.
            doInstrumentLoaderProgress(0, 0);

            Diagnostics.TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; Sending Erase");

            ControllerMonitoring.XFECommunication.Write("ERASE\r");
            _waitHandle.WaitOne(400);
            OutputLine = ControllerMonitoring.XFECommunication.ReadLine();  // Acknowledgment echo.
            if (!OutputLine.Contains("Erasing Flash"))
            {
                MTK0File.Close();
                MTK0File.Dispose();
                Diagnostics.TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; Erasing Flash Not found");
                _loodingFirmware = false;
                FirmwareEvent.Publish(new LoadFirmwareChange(LoadFirmwareChangeType.Error, Address, 3));
                return true;
            }

            // A fixed 10-second pause for the erase, then up to 50 reads 400 ms apart looking for
            // OK. Each read is followed by a 400 ms pause, even the one that found OK.
            _waitHandle.WaitOne(10000);
            bool wait = true;
            int OKTimeout = 0;
            while (wait & OKTimeout < 50)
            {
                OutputLine = ControllerMonitoring.XFECommunication.ReadLine();
                if (OutputLine.Contains("OK"))
                    wait = false;
                _waitHandle.WaitOne(400);
                OKTimeout += 1;
            }

            if (!OutputLine.Contains("OK") || OKTimeout >= 50)
            {
                MTK0File.Close();
                MTK0File.Dispose();
                Diagnostics.TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; OK Not Found");
                _loodingFirmware = false;
                FirmwareEvent.Publish(new LoadFirmwareChange(LoadFirmwareChangeType.Error, Address, 3));
                return true;
            }
            int count = 0;
            List<string> Lines = new List<string>();
            string line;
            // The whole file is read into memory first so the line count can be published before
            // any line is sent; count and Lines.Count() hold the same number.
            while ((line = MTK0File.ReadLine()) != null)
            {
                Lines.Add(line);
                count++;
            }

            MTK0File.Close();
            MTK0File.Dispose();
            LoadFirmwareChange currEvent = new LoadFirmwareChange(LoadFirmwareChangeType.Count, Address, Lines.Count());
            FirmwareEvent.Publish(currEvent);
            line = "";
            // The same event object is changed and republished for each line, so a subscriber that
            // keeps a reference sees Info change afterwards. Info is the zero-based line index.
            currEvent.Type = (LoadFirmwareChangeType)LoadFirmwareChangeType.InProgress;
            for (int i = 0, loopTo1 = Lines.Count() - 1; i <= loopTo1; i++)
            {
                currEvent.Info = i;
                FirmwareEvent.Publish(currEvent);
                line = Lines[i];

                // Progress is reported for every line, whether or not the line is sent.
                doInstrumentLoaderProgress(i, count);
                // S0 header records are not sent, nor lines too short to be a record, such as an
                // empty line.
                if (line.Length > 1 && (line[0] != 'S' || line[1] != '0'))
                {
                    Diagnostics.TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; Writing " + line);
                    ControllerMonitoring.XFECommunication.ClearPortBuffers();
                    ControllerMonitoring.XFECommunication.Write((string)line);
                }
            }

            // A single reply read after the last line decides the result: anything without OK
            // marks the load as failed.
            line = ControllerMonitoring.XFECommunication.ReadLine();
            if (!line.Contains("OK"))
            {
                boolLoadingFirmwareError = true;
            }

            Diagnostics.TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; returning " + boolLoadingFirmwareError.ToString());
            _loodingFirmware = false;
            // Info is 3 on failure and 1 on success. The return value is true on failure, the same
            // as the early exits.
            if (boolLoadingFirmwareError)
                FirmwareEvent.Publish(new LoadFirmwareChange(LoadFirmwareChangeType.Error, Address, 3));
            else
                FirmwareEvent.Publish(new LoadFirmwareChange(LoadFirmwareChangeType.FirmwareUpdated, Address, 1));
            LoadingFirmware = false;
            return boolLoadingFirmwareError;
        }
        /// <summary>
        /// Raises InstrumentLoaderEvent synchronously on the calling thread when a handler is
        /// attached. Position is the current line index and Count is the total number of lines.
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
    /// <summary>
    /// An immutable progress snapshot passed to InstrumentLoaderEvent handlers.
    /// </summary>
    public class MIRONO_InstrumentLoaderEventArgs : System.EventArgs, IInstrumentLoaderEvent
    {
        private int _Position;
        private int _Count;

        public MIRONO_InstrumentLoaderEventArgs(int Position, int Count)
        {
            _Position = Position;
            _Count = Count;

        }
        public int Position => _Position;

        public int Count => _Count;
    }

}
