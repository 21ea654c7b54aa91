/*
 * Checks the controller's serial framing and retry rules against a scripted board on the far end
 * of a socat pty pair. The constructor starts socat, waits for both links and opens the board end.
 * Each test connects the link and starts a Board thread that reads whole 10-byte frames, records
 * them in received and writes back whatever the test's function returns. Replies are built with
 * the link's own MakeLongMessage. Tests then compare what the link returned or threw with the
 * frames the board saw, and Dispose disconnects the link, stops socat and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ControllerBase;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;
using XFE.Client.Domain;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace ControllerBase.Tests
{
    /// <summary>
    /// The serial link over a socat pty pair: ControllerCommunication holds one end, a board on the other end reads
    /// each 10-byte frame and answers with the frame the test gives it. The test process runs with
    /// out/libxfeserial.so preloaded (.ci/run), which gives the pty the modem lines SerialPort.Open sets.
    /// </summary>
    public class SerialLinkTests : IDisposable
    {
        /// <summary>
        /// GUID-named, and xUnit makes a new instance for every test, so no two tests share pty
        /// paths.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "serial-" + Guid.NewGuid().ToString("N"));
        private readonly Process socat;
        private readonly FileStream board;
        /// <summary>
        /// Written by the board thread under a lock; tests read it only after joining that thread
        /// or sleeping.
        /// </summary>
        private readonly List<byte[]> received = new List<byte[]>();
        private readonly ControllerCommunication link;

        public SerialLinkTests()
        {
            Directory.CreateDirectory(dir);
            // raw,echo=0 keeps each pty from altering bytes or echoing them, so each side reads
            // only what the other wrote; link= gives both ends fixed paths in dir.
            socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={dir}/host pty,raw,echo=0,link={dir}/board") { UseShellExecute = false });
            // Waits up to 50 × 100 ms = 5 s for socat to create both links; if the board link
            // never appears, the FileStream open below throws.
            for (int i = 0; i < 50 && !(File.Exists(dir + "/host") && File.Exists(dir + "/board")); i++)
                Thread.Sleep(100);
            // A buffer size of 1 turns off FileStream buffering, so each reply goes out when
            // written and flushed.
            board = new FileStream(dir + "/board", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            link = new ControllerCommunication(null, null) { PortName = dir + "/host" };
        }

        public void Dispose()
        {
            link.Disconnect();
            socat.Kill();
            socat.WaitForExit();
            Directory.Delete(dir, true);
        }

        /// <summary>The board answers each request frame with answer(request); null sends nothing.</summary>
        private Thread Board(int frames, Func<byte[], byte[]> answer)
        {
            var thread = new Thread(() =>
            {
                for (int n = 0; n < frames; n++)
                {
                    var frame = new byte[10];
                    // Loops until 10 bytes are in, because a pty read may return fewer; a read of
                    // 0 means the other end closed and ends the thread.
                    for (int got = 0, n2; got < 10; got += n2)
                        if ((n2 = board.Read(frame, got, 10 - got)) == 0)
                            return;
                    lock (received) received.Add(frame);
                    // A null answer leaves the frame unanswered, which is how tests make the link
                    // time out.
                    byte[] reply = answer(frame);
                    if (reply != null)
                    {
                        board.Write(reply, 0, reply.Length);
                        board.Flush();
                    }
                }
            }) { IsBackground = true };
            thread.Start();
            return thread;
        }

        /// <summary>
        /// The frame is the payload plus 6 bytes, so a 4-byte payload gives exactly the 10 bytes
        /// Board reads per frame.
        /// </summary>
        private byte[] Reply(byte dest, params byte[] payload)
        {
            var frame = new byte[payload.Length + 6];
            link.MakeLongMessage((BoardAddress)dest, payload, payload.Length, frame);
            return frame;
        }

        /// <summary>
        /// CRC-16/CCITT with start value 0xFFFF and polynomial 0x1021, bits taken most significant
        /// first and no final XOR, computed here apart from the link's own code.
        /// </summary>
        private static ushort Crc16Ccitt(IEnumerable<byte> data)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in data)
                for (int i = 0; i < 8; i++)
                {
                    bool bit = ((b >> (7 - i)) & 1) == 1 ^ (crc & 0x8000) != 0;
                    crc = (ushort)(crc << 1);
                    if (bit) crc ^= 0x1021;
                }
            return crc;
        }

        [Fact]
        public void FrameCarriesDestinationPayloadAndCrc16OfItsBody()
        {
            var frame = new byte[10];
            link.MakeMessage(BoardAddress.XF, new byte[] { 0x80, 1, 2, 3 }, frame);

            // Bytes 0 and 2 are the constants asserted here; the CRC covers bytes 1 to 6 and sits
            // big-endian in bytes 7 and 8.
            Assert.Equal(new byte[] { 0xE3, (byte)BoardAddress.XF, 99, 0x80, 1, 2, 3 }, frame.Take(7));
            Assert.Equal(Crc16Ccitt(frame.Skip(1).Take(6)), (ushort)(frame[7] << 8 | frame[8]));
            Assert.Equal(0x3E, frame[9]);
        }

        [Fact]
        public void FirmwareRevisionIsReadFromTheMainBoardsAnswer()
        {
            Assert.True(link.Connect());
            // A reply payload of 0,0,0,71 reads as revision 0.71, checked to 3 decimals; reading
            // FirmwareRevision is what sends the request frame.
            Thread boardThread = Board(1, f => Reply(f[1], 0, 0, 0, 71));

            Assert.Equal(0.71, link.FirmwareRevision, 3);
            // Joined before received is read, so the board's Add has happened; the one frame must
            // be the 0x80,0,0,0 query to the XF board.
            boardThread.Join(2000);
            var expected = new byte[10];
            link.MakeMessage(BoardAddress.XF, new byte[] { 0x80, 0, 0, 0 }, expected);
            Assert.Equal(expected, received.Single());
        }

        [Fact]
        public void RefusedFrameIsSentAgainUntilTheBoardAnswers()
        {
            Assert.True(link.Connect());
            int calls = 0;
            // The first two replies start with 0xFF and are sent again; the third carries data,
            // SendAndGet still returns false, and response holds that third payload.
            Thread boardThread = Board(3, f => ++calls < 3 ? Reply(f[1], 0xFF, 0, 0, 0) : Reply(f[1], 0, 0x12, 0x34, 0x56));

            var response = new byte[4];
            Assert.False(link.SendAndGet(BoardAddress.EOBoard1, new byte[] { 2, 0, 0, 5 }, response));
            boardThread.Join(2000);
            Assert.Equal(3, received.Count);
            Assert.Equal(new byte[] { 0, 0x12, 0x34, 0x56 }, response);
        }

        [Fact]
        public void ExchangeFailsAfterThreeUnansweredFrames()
        {
            Assert.True(link.Connect());
            // The board reads all three tries and answers none; the link then throws
            // CommunicationError.
            Board(3, f => null);

            var error = Assert.Throws<XFEInstrumentControllerException>(() => link.SendAndGet(BoardAddress.EOBoard1, new byte[] { 2, 0, 0, 5 }, new byte[4]));
            Assert.Equal(XFEInstrumentControllerExceptionType.CommunicationError, error.XFEInstrumentControllerExceptionType);
            Assert.Equal(3, received.Count);
        }

        [Fact]
        public void RevisionQueryIsNotRetried()
        {
            Assert.True(link.Connect());
            Board(1, f => Reply(f[1], 0xFF, 0, 0, 0));

            // With false as the last argument a 0xFF answer is not resent: the call returns true,
            // and the 300 ms sleep gives any resend time to reach the board before the count.
            Assert.True(link.SendAndGet(BoardAddress.XF, new byte[] { 0x80, 0, 0, 0 }, new byte[4], false));
            Thread.Sleep(300);
            Assert.Single(received);
        }
    }
}
