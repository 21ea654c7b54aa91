using System;
using System.Collections.Generic;
using System.Linq;
using XFE.Client.Domain;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Diagnostics;
using System.Reflection;
using System.ComponentModel.Composition;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using Xfe.Instrument.Controller.Exceptions;
using Xfe.Instrument.Controller.Enums;
using XFE.Infrastructure.Events;
using System.IO;
using ControllerBase;

namespace Controller.XFe_8
{
    /// <summary>
    /// Exported to MEF as the loader, and tagged for the HC12 board model so the host can pick it
    /// by board address.
    /// </summary>
    [Export(typeof(IControllerLoader))]
    [Model(BoardAddress.XF, typeof(IControllerLoader))]
    public class ControllerLoaderXFe_8 : ControllerBase.ControllerLoaderBase
    {
        private EventWaitHandle _waitHandle;
        private List<string> DataToLoad;
        private int NumLinesInData;
        private List<byte> BytesToLoad;
        private int _NumBytesToLoad;

        public ControllerLoaderXFe_8(IControllerMonitoring InstrMon, IEventAggregator eventAggregator)
            : base(InstrMon, eventAggregator)
        {
            // Manual reset, so the handle stays signalled once Set until Reset is called; nothing
            // here ever sets it.
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            DataToLoad = new List<string>();
            // Fixed 62000-byte image, zero-filled, indexed directly by Intel hex record address.
            // Records with addresses at or beyond 62000 make the indexer throw.
            BytesToLoad = new List<byte>(62000);

            // set all characters to null:
            for (int i = 0; i < 62000; i++)
            {
                BytesToLoad.Add((byte)0);
            }
            NumLinesInData      = 0;
            _NumBytesToLoad     = 0;
        }

        /// <summary>
        /// File type picks the path. ".HEX" (any case) goes to the Intel hex path, which parses the
        /// file into a binary image and starts the download. Anything else is read as text lines
        /// for the line-by-line loader. Returns false on both paths.
        /// </summary>
        public override bool PrepareLoadFirmwareOnBoard(BoardAddress Board, string FileName)
        {
            // Set before the extension test so that both paths mark a load as in progress. On this
            // path it is cleared again only if the link is down, or at the end of LoadFirmware.
            LoadingFirmware = true;

            // is it a 101 wtih a PIC12 on it
            if (FileName.ToUpper().EndsWith(".HEX"))
            {
                return PrepareLoadPIC12FirmwareOnBoard(Board, FileName);
            }

            if (! ControllerMonitoring.XFECommunication.Connected)
            {
                LoadingFirmware = false;
                throw new XFEInstrumentControllerException("Lost communication", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            
            // clear the buffer and number of lines
            DataToLoad.Clear();
            NumLinesInData = 0;

            // load the hex file into the data buffer
            string line;
            // The whole file is buffered before the board is put into loader mode, so a missing or
            // unreadable file throws while the board is still running its application.
            StreamReader file = new StreamReader(FileName);
            while ((line = file.ReadLine()) != null)
            {
                // in the listing, each line only has its instructions in the LSBs, the top is always 00xx

                DataToLoad.Add(line);
                NumLinesInData++;
            }
            file.Close();
            file.Dispose();

            // Every board other than MotorBoard gets the EOHC12 loader command, which is sent to
            // EOHC12, not to the Board passed in.
            if (Board == BoardAddress.MotorBoard)
            {
                PutHC12InLoaderMode();
            }
            else
            {
                PutEOHC12InLoaderMode();
            }
            return false;
        }
     
        /// <summary>
        /// Must follow PrepareLoadFirmwareOnBoard with the same file type, because it sends
        /// whatever that call buffered. Returns true on failure, not on success.
        /// </summary>
        public override bool LoadFirmware(BoardAddress Address, string FileName, bool ForcePowerCycle = false)
        {
            // is it a 101 wtih a PIC12 on it
            if (FileName.ToUpper().EndsWith(".HEX"))
            {
                return LoadPIC24Firmware(Address, FileName);
            }

            Thread.Sleep(1000);  // if communication hasn't been lost, this is not needed
                                 // but if PrepareLoadFirmwareOnBoard has just been unloaded (to move to MainWindowViewModel)
                                 // this is needed - 04-Feb-2015
            TraceHelper.WriteInfo("ControllerLoaderBase.LoadFirmware; " + Address.ToString() + " " + FileName + " " + ForcePowerCycle.ToString() );  

            // Drops stale bytes from the link so the firmware line replies are not mixed with
            // earlier traffic.
            ControllerMonitoring.XFECommunication.ClearPortBuffers();
            bool error = false;

            doInstrumentLoaderProgress(0, 0);

            FirmwareLoadEvent ev = EventAggregator.GetEvent<FirmwareLoadEvent>();
            // StartDownload carries the total line count. Later publishes reuse the same object,
            // so subscribers always see its current Type and Info.
            LoadFirmwareChange LoadFirmwareData = new LoadFirmwareChange(LoadFirmwareChangeType.Count, Address, DataToLoad.Count());
            ev.Publish(LoadFirmwareData);

            LoadFirmwareData.Type = LoadFirmwareChangeType.InProgress;

            // ' load the flash with the firmware - wait at least two seconds at the end
            string line;
            for (int a = 0; a < DataToLoad.Count(); a++)
            {
                LoadFirmwareData.Info = a;
                line = DataToLoad[a];
                
                doInstrumentLoaderProgress(a, NumLinesInData);
                ev.Publish(LoadFirmwareData);

                // Lines whose second character is '0' are skipped and never sent, and so are
                // lines too short to be a record, such as an empty line.
                if (line.Length > 1 && line[1] != '0')
                {
                    // actual data and not segment or overide stuff
                    TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; Writing " + line);

                    bool erroronline = false;
                    // Sends the same line up to three times while each send succeeds. It breaks
                    // out on the first send that returns false, and erroronline is then true.
                    for (int timeout = 0; timeout < 3; timeout++)
                    {
                        if (!ControllerMonitoring.XFECommunication.SendFirmwareLine(Address, line))
                        {
                            erroronline = true;
                            break;
                        }
                    }
                    // With this inverted flag, the load is flagged as an error and stops after any
                    // line whose three sends all returned true. It continues only when a send
                    // returns false.
                    if (!erroronline)
                    {
                        error = true;
                        break;
                    }
                }
            }

            TraceHelper.WriteDebug("ControllerLoaderBase.LoadFirmware; returning " + error.ToString());

            // send the reply to the calling routine
            if (error)
            {
                LoadFirmwareData.Type = LoadFirmwareChangeType.Error;
                LoadFirmwareData.Info = (int)LoadFirmwareErrors.Unspecified;
            }
            else
            {
                LoadFirmwareData.Type = LoadFirmwareChangeType.FirmwareUpdated;
                LoadFirmwareData.Info = (int)LoadFirmwareErrors.None;
            }
            ev.Publish(LoadFirmwareData);

            LoadingFirmware = false;

            return error;
        }

        private void PutHC12InLoaderMode()
        {
            if (!ControllerMonitoring.XFECommunication.Connected)
            {
                throw new XFEInstrumentControllerException("Lost communication (PutHC12InLoaderMode)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            // Command 0x8e with last byte 1 goes to MotorBoard. Any send exception is rethrown as
            // CommsBroke, and the original exception is lost.
            byte[] DataToSend = new byte[4] { 0x8e, 0, 0, 0x01 };
            try
            {
                ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, DataToSend);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (PutHC12InLoaderMode)", XFEApplicationExceptionType.CommunicationError);
            }
        }

        private void PutEOHC12InLoaderMode()
        {
            if (!ControllerMonitoring.XFECommunication.Connected)
            {
                throw new XFEInstrumentControllerException("Lost communication (PutEOHC12InLoaderMode)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            // Same frame layout as the MotorBoard command, but command 0x11 is sent to EOHC12.
            byte[] DataToSend = new byte[4] { 0x11, 0, 0, 0x01 };
            try
            {
                ControllerMonitoring.XFECommunication.Send(BoardAddress.EOBoard1, DataToSend);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (PutHC12InLoaderMode)", XFEApplicationExceptionType.CommunicationError);
            }
        }

        public void ReturnToApplication(BoardAddress Address)
        {
            if (!ControllerMonitoring.XFECommunication.Connected)
            {
                throw new XFEInstrumentControllerException("Lost communication (ReturnToApplication)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            // Command 0xfc with a zero last byte, sent to the given address.
            byte[] DataToSend = new byte[4] { 0xfc, 0, 0, 0x00 };
            try
            {
                ControllerMonitoring.XFECommunication.Send(Address, DataToSend);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (ReturnToApplication)", XFEApplicationExceptionType.CommunicationError);
            }
        }

        /******************************HC12 UPDATE***************************************/

        public bool PrepareLoadPIC12FirmwareOnBoard(BoardAddress Board, string FileName)
        {
            // Unlike PrepareLoadFirmwareOnBoard, this checks the link before setting
            // LoadingFirmware, so a lost link leaves the flag as the caller set it.
            if (!ControllerMonitoring.XFECommunication.Connected)
            {
                throw new XFEInstrumentControllerException("Lost communication", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            LoadingFirmware = true;

            // clear the buffer and number of lines
            DataToLoad.Clear();

            // The image is cleared to zero so that bytes from a previous file do not get sent in
            // gaps between records.
            for (int a = 0; a < BytesToLoad.Count; a++)
            {
                // set all characters to null:
                BytesToLoad[a] = (byte)0;
            }
            _NumBytesToLoad = 0;
            NumLinesInData = 0;

            // load the hex file into the data buffer
            string line;
            StreamReader file = new StreamReader(FileName);
            while ((line = file.ReadLine()) != null)
            {
                // in the listing, each line only has its instructions in the LSBs, the top is always 00xx
                DataToLoad.Add(line);

                // Each record is written into BytesToLoad at its own address. _NumBytesToLoad
                // holds one past the highest address written.
                ConvertIntelHexToBinary(line);
                NumLinesInData++;
            }
            file.Close();
            file.Dispose();

            // Command 0x8f goes to MotorBoard as soon as parsing completes. The page writes happen
            // later, in LoadPIC24Firmware.
            CommencePIC24Download();

            return false;
        }

        public void CommencePIC24Download()
        {
            TraceHelper.WriteDebug("ControllerLoaderBase.CommencePIC24Download; Commencing download Sending command 0x8f");

            if (!ControllerMonitoring.XFECommunication.Connected)
            {
                throw new XFEInstrumentControllerException("Lost communication (CommencePIC24Download)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            byte[] DataToSend = new byte[4] { 0x8f, 0, 0, 0 };
            try
            {
                ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, DataToSend);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (CommencePIC24Download)", XFEApplicationExceptionType.CommunicationError);
            }
        }

        public void EndPIC24Download()
        {
            TraceHelper.WriteDebug("ControllerLoaderBase.EndPIC24Download; Ending download Sending command 0x93");

            if (!ControllerMonitoring.XFECommunication.Connected)
            {
                throw new XFEInstrumentControllerException("Lost communication (EndPIC24Download)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            byte[] DataToSend = new byte[4] { 0x93, 0, 0, 0 };
            try
            {
                ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, DataToSend);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (EndPIC24Download)", XFEApplicationExceptionType.CommunicationError);
            }
        }

        public void JumpToPIC24Application()
        {
            TraceHelper.WriteDebug("ControllerLoaderBase.JumpToPIC24Application; 0x9A");

            if (!ControllerMonitoring.XFECommunication.Connected)
            {
                throw new XFEInstrumentControllerException("Lost communication (JumpToPIC24Application)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            byte[] DataToSend = new byte[4] { 0x9a, 0, 0, 0 };
            try
            {
                ControllerMonitoring.XFECommunication.Send(BoardAddress.MotorBoard, DataToSend);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (JumpToPIC24Application)", XFEApplicationExceptionType.CommunicationError);
            }
        }

        public bool LoadPIC24Firmware(BoardAddress Address, string FileName)
        {
            Thread.Sleep(1000);  // if communication hasn't been lost, this is not needed
            // but if PrepareLoadFirmwareOnBoard has just been unloaded (to move to MainWindowViewModel)
            // this is needed - 04-Feb-2015
            TraceHelper.WriteDebug("ControllerLoaderBase.LoadPIC24Firmware; IN LoadFirmware " + Address.ToString() + " " + FileName);

            ControllerMonitoring.XFECommunication.ClearPortBuffers();
            bool error = false;

            doInstrumentLoaderProgress(0, 0);

            FirmwareLoadEvent ev = EventAggregator.GetEvent<FirmwareLoadEvent>();

            // Adds one page as a margin over the end of the image, capped at 36864. Example:
            // an image ending at 3000 becomes 3512, giving 3512/512 = 6 pages reported. The loop itself
            // runs while BytePointer < 3512, so it sends 7 pages.
            _NumBytesToLoad += 512;
            if (_NumBytesToLoad >= 36864)
            {
                // 0x8FFF is 36863, giving 71 reported pages. The loop sends 72 pages of 512 bytes,
                // up to offset 36864, which stays inside the 62000-byte image.
                _NumBytesToLoad = 0x8FFF;
            }

            // _NumBytesToLoad only grows here. Calling this again without re-preparing adds
            // another 512.
            int NumPageToSend = _NumBytesToLoad / 512;
            LoadFirmwareChange LoadFirmwareData = new LoadFirmwareChange(LoadFirmwareChangeType.Count, Address, NumPageToSend);
            ev.Publish(LoadFirmwareData);
            LoadFirmwareData.Type = LoadFirmwareChangeType.InProgress;

            int BytePointer = 0;
            int Page = 0;
            do
            {
                LoadFirmwareData.Info = Page;

                doInstrumentLoaderProgress(Page, NumPageToSend);
                ev.Publish(LoadFirmwareData);

                TraceHelper.WriteDebug("ControllerLoaderBase.LoadPIC24Firmware; Writing block");

                bool Errorwriting = false;
                // Same three-send pattern as the line loader. It stops on the first send that
                // returns false.
                for (int timeout = 0; timeout < 3; timeout++)
                {
                    if (!ControllerMonitoring.XFECommunication.SendFirmwareLine(Address, BytesToLoad, BytePointer, 512))
                    {
                        Errorwriting = true;
                        break;
                    }
                }
                // As in LoadFirmware, the flag is inverted: a page whose three sends all returned
                // true ends the loop as an error.
                if (!Errorwriting)
                {
                    error = true;
                    break;
                }

                BytePointer += 0x200;  // 512

                Page++;
            }
            while (BytePointer < _NumBytesToLoad);

            TraceHelper.WriteDebug("ControllerLoaderBase.LoadPIC24Firmware; returning " + error.ToString());

            // The end-of-download command 0x93 is sent on both success and error. It can throw
            // LostCommunication before the final event is published, and LoadingFirmware is then
            // left true.
            EndPIC24Download();

            // send the reply to the calling routine
            if (error)
            {
                LoadFirmwareData.Type = LoadFirmwareChangeType.Error;
                LoadFirmwareData.Info = (int)LoadFirmwareErrors.Unspecified;
            }
            else
            {
                LoadFirmwareData.Type = LoadFirmwareChangeType.FirmwareUpdated;
                LoadFirmwareData.Info = (int)LoadFirmwareErrors.None;
            }
            ev.Publish(LoadFirmwareData);

            LoadingFirmware = false;

            return error;
        }


        /******************************YUCK CONVERT PC12 intel hex***************************************/
        /*****************************************/
        // the following subroutines are changed c++ code from the HC12 program
        // essentially they convert the intel hex into binary files that are
        // then sent to the motor board to load the new firmware as an emergency return
        // after having fried the application version

        private byte DownloadPack(byte CharHigh, byte CharLow)
        {
            // Turns one ASCII hex digit pair into a byte. Subtracting 7 makes 'A'..'F' land on
            // 0x0A..0x0F in the low nibble. Example: "3F" gives 0x3F. Lowercase letters also give
            // the right low nibble, because of the & 0x0F mask.
            if (CharHigh >= 'A')
            {
                CharHigh -= (byte)7;
            }
            if (CharLow >= 'A')
            {
                CharLow -= (byte)7;
            }
            return (byte)(((CharHigh & 0x0F) << 4) | (CharLow & 0x0F));
        }

        /// <summary>
        /// Uses fixed Intel hex offsets: count at 1-2, 16-bit address at 3-6, type at 7-8, data
        /// from 9. Lines shorter than this throw.
        /// </summary>
        private void ConvertIntelHexToBinary(string Line)
        {
            TraceHelper.WriteDebug("ControllerLoaderBase.ConvertIntelHexToBinary; Convert HEX Line {0}", Line);

            byte type;
            int address;

            // Only the 16-bit record address is used; extended address records are not applied.
            byte HexCount = DownloadPack(Convert.ToByte(Line[1]), Convert.ToByte(Line[2]));
            address = DownloadPack(Convert.ToByte(Line[3]), Convert.ToByte(Line[4]));
            address <<= 8;
            address |= DownloadPack(Convert.ToByte(Line[5]), Convert.ToByte(Line[6]));
            type = DownloadPack(Convert.ToByte(Line[7]), Convert.ToByte(Line[8]));

            TraceHelper.WriteDebug("ControllerLoaderBase.ConvertIntelHexToBinary; HExCount {0} Add {1} Type {2}", HexCount.ToString(), address.ToString(), type.ToString());

            // deal with data
            if (type == 0x00)
            {
                // convert hex count next
                int dataPtr = 0;

                int iLineIndex = 9;
                // With do/while, a record with a count of 0 still stores one byte read from the
                // checksum position.
                do
                {
                    // convert the two bytes for each datum
                    int tempWord;
                    tempWord = DownloadPack(Convert.ToByte(Line[iLineIndex]), Convert.ToByte(Line[iLineIndex + 1]));
                    BytesToLoad[address] = (byte)tempWord;
                    _NumBytesToLoad = Math.Max(_NumBytesToLoad, address + 1);
                    // increment by one the first byte typically 10xx for an instruction
                    address++;
                    // increment to look at the next data to be converted in the hex file (look at next two bytes)
                    iLineIndex += 2;

                    dataPtr++;
                }
                while (dataPtr < HexCount);
            }
        }
    }
}
