// Stand-in for the analyzer's boards on their serial line (a device that cannot be had here): the XFe8, or the
// XFe24 when started with --xfe24. It owns a pseudo-terminal and links its slave end to a path (default
// /tmp/xfe-instrument) that the controllers open through the INSTRUMENT_PORT setting. At 115200 baud it answers
// the frames of 003 ControllerCommunication (E3 | board | 63 | 4 bytes | CRC-16 | 3E, and the firmware-line and
// PIC24-page frames) as the boards would: the EO boards at addresses 1 and 2 (LEDs, PIN diodes, offsets,
// reference gains), every other address as the main board (revisions, part numbers, status and sensors, motors,
// heaters, float registers, loader). At 9600 baud it is the boot loader's text dialog. Other rates get no answer.
// Operator actions come as lines on stdin: "door open|closed", "cartridge in|out", "state", "quit".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace InstrumentStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            int p = Array.IndexOf(args, "--port");
            string link = p >= 0 && p + 1 < args.Length ? args[p + 1] : "/tmp/xfe-instrument";
            var device = new Device(args.Contains("--xfe24"));
            var line = new Line(link, device, args.Contains("-v"));
            Console.WriteLine("ready {0} -> {1} ({2})", link, line.SlaveName, device.Model);
            new Thread(line.Run) { IsBackground = true }.Start();
            string cmd;
            while ((cmd = Console.ReadLine()) != null && cmd.Trim() != "quit")
                Console.WriteLine(device.Operator(cmd.Trim().ToLowerInvariant()));
            if (cmd == null)
                Thread.Sleep(Timeout.Infinite); // stdin closed (started in the background): run until killed
            line.Close();
            return 0;
        }
    }

    /// <summary>The pseudo-terminal and the framing on it. The slave end stays open here too, so the line survives
    /// the controller closing and reopening the port; the master sees the baud rate the controller sets.</summary>
    class Line
    {
        const int O_RDWR = 2, O_NOCTTY = 0x100;
        const uint B9600 = 13, B115200 = 4098;
        [StructLayout(LayoutKind.Sequential)] struct PollFd { public int fd; public short events, revents; }
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern uint cfgetospeed(byte[] termios);
        [DllImport("libc")] static extern int poll(ref PollFd fds, uint n, int timeout);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr n);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr n);
        [DllImport("libc", SetLastError = true)] static extern int symlink(string target, string path);
        [DllImport("libc")] static extern int unlink(string path);

        readonly int _master;
        readonly string _link;
        readonly Device _dev;
        readonly bool _verbose;
        readonly List<byte> _in = new List<byte>();
        readonly byte[] _termios = new byte[64];
        DateTime _lastByte;
        uint _speed;
        public readonly string SlaveName;

        public Line(string link, Device dev, bool verbose)
        {
            _link = link; _dev = dev; _verbose = verbose;
            _master = posix_openpt(O_RDWR | O_NOCTTY);
            if (_master < 0 || grantpt(_master) != 0 || unlockpt(_master) != 0)
                throw new InvalidOperationException("no pseudo-terminal: errno " + Marshal.GetLastWin32Error());
            SlaveName = Marshal.PtrToStringAnsi(ptsname(_master));
            int slave = open(SlaveName, O_RDWR | O_NOCTTY);
            tcgetattr(slave, _termios); cfmakeraw(_termios); tcsetattr(slave, 0, _termios);
            unlink(link);
            if (symlink(SlaveName, link) != 0)
                throw new InvalidOperationException("cannot link " + link + ": errno " + Marshal.GetLastWin32Error());
        }

        public void Close() { unlink(_link); }

        public void Run()
        {
            var buf = new byte[4096];
            var pfd = new PollFd { fd = _master, events = 1 };
            while (true)
            {
                int r = poll(ref pfd, 1, 20);
                tcgetattr(_master, _termios);
                uint speed = cfgetospeed(_termios);
                if (speed != _speed)
                {
                    _speed = speed; _in.Clear();
                    _dev.LineSpeed(speed == B9600);
                }
                if (r > 0 && (pfd.revents & 1) != 0)
                {
                    int n = (int)read(_master, buf, (IntPtr)buf.Length);
                    for (int i = 0; i < n; i++) _in.Add(buf[i]);
                    if (n > 0) _lastByte = DateTime.Now;
                }
                if (_speed == B115200) Frames();
                else if (_speed == B9600) TextLines();
                else _in.Clear();
                string text = _dev.DueText();
                if (text != null) Send(Encoding.ASCII.GetBytes(text), "boot");
            }
        }

        void Frames()
        {
            while (true)
            {
                int s = _in.IndexOf(0xE3);
                if (s < 0) { _in.Clear(); return; }
                _in.RemoveRange(0, s);
                if (_in.Count < 10) return;
                // Firmware-line (FB) and PIC24-page (90) frames carry their length; every other frame is 10 bytes.
                int len = _in[3] == 0xFB || _in[3] == 0x90 ? 9 + (_in[4] << 8 | _in[5]) : 10;
                if (_in.Count < len)
                {
                    if ((DateTime.Now - _lastByte).TotalMilliseconds > 200) _in.RemoveAt(0);
                    return;
                }
                byte[] f = _in.GetRange(0, len).ToArray();
                if (f[len - 1] != 0x3E || Device.Crc(f, 1, len - 3) != (f[len - 3] << 8 | f[len - 2]))
                {
                    _in.RemoveAt(0); // not a frame start: look for the next one
                    continue;
                }
                _in.RemoveRange(0, len);
                if (_verbose) Console.Error.WriteLine("<- " + Hex(f));
                byte[] reply = _dev.Frame(f);
                if (reply != null) Send(reply, null);
            }
        }

        void TextLines()
        {
            int nl;
            while ((nl = _in.IndexOf((byte)'\n')) >= 0)
            {
                string text = Encoding.ASCII.GetString(_in.GetRange(0, nl).ToArray()).Trim();
                _in.RemoveRange(0, nl + 1);
                if (text.Length == 0) continue;
                if (_verbose) Console.Error.WriteLine("<- " + text);
                string reply = _dev.Text(text);
                if (reply != null) Send(Encoding.ASCII.GetBytes(reply), "boot");
            }
        }

        void Send(byte[] b, string text)
        {
            if (_verbose) Console.Error.WriteLine("-> " + (text != null ? Encoding.ASCII.GetString(b).Trim() : Hex(b)));
            for (int done = 0; done < b.Length;)
            {
                byte[] rest = b.Skip(done).ToArray();
                int n = (int)write(_master, rest, (IntPtr)rest.Length);
                if (n <= 0) return;
                done += n;
            }
        }

        static string Hex(byte[] b) { return b.Length > 24 ? BitConverter.ToString(b, 0, 12) + "... (" + b.Length + " bytes)" : BitConverter.ToString(b); }
    }

    /// <summary>One motor axis. Position is a function of time: a move runs from From to To at Speed steps/s.</summary>
    class Axis
    {
        public double From, To, Speed = 1;
        public DateTime Start;
        public bool Homed, Disabled, Interlock, Refused, AutoHome, AutoCorrection = true;
        public double Pos(DateTime now)
        {
            double d = (now - Start).TotalSeconds * Speed;
            return Math.Abs(To - From) <= d ? To : From + Math.Sign(To - From) * d;
        }
        public bool Moving(DateTime now) { return Pos(now) != To; }
        public void Move(double to, double speed, DateTime now)
        {
            From = Pos(now); To = Math.Max(-32768, Math.Min(32767, to)); Speed = speed; Start = now;
            Interlock = Refused = false;
        }
        public void Stop(DateTime now) { From = To = Pos(now); }
        /// <summary>Status byte: bit0 stopped, bit2 home, bit3 busy, bit4 valid position, bit5 error, bit6 stalled,
        /// bit7 interlock (the layout 031 TorviNia decodes).</summary>
        public byte Status(DateTime now)
        {
            bool moving = Moving(now);
            int s = moving ? 0x08 : 0x01;
            if (Homed && !moving && Pos(now) == 0) s |= 0x04;
            if (Homed) s |= 0x10;
            if (Refused || Interlock) s |= 0x20;
            if (Interlock) s |= 0x80;
            return (byte)s;
        }
    }

    /// <summary>An EO board: 8 rows x 12 columns of LEDs, one high-gain and one reference PIN diode per channel
    /// (channel c sees the LED lit in column c), offset DACs, reference gains, a rise-time sampler.</summary>
    class EOBoard
    {
        public readonly int[] Offset = new int[12], Zero = new int[12], RefGain = new int[12];
        public readonly int[] ColCurrent = new int[12], ColRow = new int[12], LedDac = new int[96], AcqRow = new int[6];
        public readonly bool[,] AcqMask = new bool[6, 96];
        public bool Heartbeat, Loader;
        public int RiseDelta = 1, RiseSize = 100;
        public readonly List<int> RiseSamples = new List<int>();

        public EOBoard(int address)
        {
            for (int c = 0; c < 12; c++) Zero[c] = 44000 + 250 * c + 500 * address; // offset that gives the dark target
            Defaults();
        }
        public void Defaults()
        {
            for (int c = 0; c < 12; c++) { Offset[c] = Zero[c] + 20; RefGain[c] = 1; }
            for (int a = 0; a < 6; a++) AcqRow[a] = -1;
        }
        public double Light(int ch)
        {
            double light = ColCurrent[ch];
            for (int a = 0; a < 6; a++)
                if (AcqRow[a] >= 0 && AcqMask[a, AcqRow[a] * 12 + ch]) light = Math.Max(light, LedDac[AcqRow[a] * 12 + ch]);
            return light;
        }
    }

    class Device
    {
        static readonly byte[] CrcHigh = { 0x00, 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x81, 0x91, 0xA1, 0xB1, 0xC1, 0xD1, 0xE1, 0xF1 };
        static readonly byte[] CrcLow = { 0x00, 0x21, 0x42, 0x63, 0x84, 0xA5, 0xC6, 0xE7, 0x08, 0x29, 0x4A, 0x6B, 0x8C, 0xAD, 0xCE, 0xEF };
        const double Ambient = 25.0, FastSteps = 20000, SlowSteps = 5000, GripSeconds = 20, ZDown = 1000;
        enum Cartridge { None, Tray, Head }

        readonly object _lock = new object();
        readonly Random _rnd = new Random(7);
        readonly bool _xfe24;
        readonly Dictionary<int, EOBoard> _eo = new Dictionary<int, EOBoard> { { 1, new EOBoard(1) }, { 2, new EOBoard(2) } };
        readonly Axis _x = new Axis(), _z = new Axis();
        readonly float[] _param = new float[108]; // float registers: 0xD2 index i = i, 0xD3 index i = 44 + i
        readonly List<KeyValuePair<DateTime, string>> _text = new List<KeyValuePair<DateTime, string>>();
        bool _door, _heartbeat, _tray, _manifold, _env, _strip, _mainLoader, _pic24, _erased, _bootError;
        double _trayT = Ambient, _envT = Ambient + 2, _auxT = Ambient, _plenumT = Ambient + 1, _stripT = Ambient;
        DateTime _stepped = DateTime.Now, _gripUntil, _zDownSince = DateTime.MaxValue;
        Cartridge _cartridge;
        double _gripDepth = double.MaxValue;
        int _storeStep, _storeIndex, _storeHigh;
        DateTime _storeTime;

        public Device(bool xfe24) { _xfe24 = xfe24; Defaults(); }
        public string Model { get { return _xfe24 ? "XFe24" : "XFe8"; } }
        string MainPart { get { return _xfe24 ? "101565-251" : "102276-251"; } }
        string EOPart { get { return _xfe24 ? "101567-251" : "102869-251"; } }  // read at XF24 to tell the 8-well apart

        void Defaults()
        {
            Array.Clear(_param, 0, _param.Length);
            _param[0x23] = 37f;                                  // tray set point
            if (_xfe24) _param[25] = 37f;                        // environment set point
            double[] volts = { 0, 0, 24.1, 5.02, 4.98, 4.99, 2.5, 1.8, 12.1, 12.0, 3.3, 1.2, 24.0, 2.048, 3.31, 0.238 };
            for (int ch = 2; ch < 16; ch++) _param[86 - ch] = (float)volts[ch]; // 0xD3 index 42 - ch
            foreach (var b in _eo.Values) b.Defaults();
            _x.AutoCorrection = _z.AutoCorrection = true; _x.AutoHome = _z.AutoHome = false;
        }

        public static int Crc(byte[] b, int from, int to)
        {
            byte hi = 0xFF, lo = 0xFF;
            for (int i = from; i < to; i++)
                foreach (int nibble in new[] { b[i] >> 4, b[i] & 0x0F })
                {
                    int t = (hi >> 4) ^ nibble;
                    hi = (byte)((hi << 4) | (lo >> 4)); lo = (byte)(lo << 4);
                    hi ^= CrcHigh[t]; lo ^= CrcLow[t];
                }
            return hi << 8 | lo;
        }

        static byte[] Reply(byte dest, params byte[] payload)
        {
            var r = new byte[payload.Length + 6];
            r[0] = 0xE3; r[1] = dest; r[2] = 99;
            payload.CopyTo(r, 3);
            int crc = Crc(r, 1, r.Length - 3);
            r[r.Length - 3] = (byte)(crc >> 8); r[r.Length - 2] = (byte)crc; r[r.Length - 1] = 0x3E;
            return r;
        }
        static byte[] Word(byte dest, byte b0, byte b1, int word) { return Reply(dest, b0, b1, (byte)(word >> 8), (byte)word); }
        static byte[] Revision(byte dest, int whole, int hundredths) { return Reply(dest, 0, 0, (byte)whole, (byte)hundredths); }

        /// <summary>One frame from the controller; the reply frame, or null where the board stays silent.</summary>
        public byte[] Frame(byte[] f)
        {
            lock (_lock)
            {
                DateTime now = DateTime.Now;
                Step(now);
                byte dest = f[1];
                EOBoard eo;
                if (_eo.TryGetValue(dest, out eo))
                    return EOFrame(dest, eo, f, now);
                return MainFrame(dest, f, now);
            }
        }

        byte[] EOFrame(byte dest, EOBoard b, byte[] f, DateTime now)
        {
            byte[] m = { f[3], f[4], f[5], f[6] };
            if (b.Loader)
            {
                if (m[0] == 0xFB) return Reply(dest, (byte)(SRecordOk(f) ? 0 : 1), 0, 0, 0);
                if (m[0] == 0xFC) b.Loader = false;
                if (m[0] == 0xFC || m[0] == 0x11) return Reply(dest, 0, 0, 0, 0);
                return null;
            }
            int ch = m[3] % 12;
            switch (m[0])
            {
                case 0x00: return _xfe24 ? Revision(dest, 1, 10) : Revision(dest, 0, 45);
                case 0x01: return Reply(dest, 0, 0, 0, 0);                                   // status, not busy
                case 0x02: return Word(dest, 0, 0, HighGain(dest, b, ch, now));
                case 0x03: return Word(dest, 0, 0, Reference(b, ch));
                case 0x41:                                                                   // both diodes
                    int r = Reference(b, ch);
                    return Word(dest, (byte)(r >> 8), (byte)r, HighGain(dest, b, ch, now));
                case 0x04: b.RefGain[m[2] % 12] = m[3]; break;
                case 0x28: return Reply(dest, 0, 0, 0, (byte)b.RefGain[ch]);
                case 0x05: b.ColCurrent[m[1] % 12] = m[2] << 8 | m[3]; break;                   // column DAC (LED current)
                case 0x09: b.ColRow[m[2] % 12] = m[3] % 8; break;                               // row select
                case 0x06: b.Offset[m[1] % 12] = m[2] << 8 | m[3]; break;
                case 0x13: return Word(dest, 0, 0, b.Offset[ch]);
                case 0x20: b.LedDac[(m[1] >> 4) % 8 * 12 + (m[1] & 0x0F) % 12] = m[2] << 8 | m[3]; break;
                case 0x22: b.AcqRow[(m[2] + 5) % 6] = (m[3] & 0x80) != 0 ? (m[3] & 0x07) : -1; break;
                case 0x25: b.AcqMask[(m[2] + 5) % 6, (m[1] >> 4) % 8 * 12 + (m[1] & 0x0F) % 12] = m[3] != 0; break;
                case 0x30: RiseTest(dest, b, m[3] % 12, now); break;
                case 0x31: b.RiseSize = m[2] << 8 | m[3]; break;
                case 0x32: b.RiseDelta = Math.Max(1, m[2] << 8 | m[3]); break;
                case 0x33: return Word(dest, 0, 0, b.RiseSamples.Count);
                case 0x35:
                    int n = Math.Min(125, b.RiseSamples.Count);
                    var data = new byte[n >= 125 ? 250 : Math.Max(4, 2 * n)];
                    for (int i = 0; i < n; i++) { data[2 * i] = (byte)(b.RiseSamples[i] >> 8); data[2 * i + 1] = (byte)b.RiseSamples[i]; }
                    b.RiseSamples.RemoveRange(0, n);
                    return Reply(dest, data);
                case 0x40: return Reply(dest, Encoding.ASCII.GetBytes(EOPart));
                case 0x11: foreach (var e in _eo.Values) e.Loader = true; break;          // the EO boards' loader (EOHC12)
                case 0xA5: break;                                                            // go offline while another board loads: still answers
                case 0xF1: b.Heartbeat = m[1] == 1; break;
                case 0xF2: return Reply(dest, 0, (byte)(b.Heartbeat ? 1 : 0), 0, 0);
                case 0xFC: break;
                default: return Reply(dest, 0xFF, 0, 0, 0);
            }
            return Reply(dest, 0, 0, 0, 0);
        }

        byte[] MainFrame(byte dest, byte[] f, DateTime now)
        {
            byte[] m = { f[3], f[4], f[5], f[6] };
            if (_mainLoader || _pic24)
            {
                // In its loader the main board answers only the loader traffic and its boot-block revision.
                if (m[0] == 0xFB && _mainLoader) return Reply(dest, (byte)(SRecordOk(f) ? 0 : 1), 0, 0, 0);
                if (m[0] == 0x90 && _pic24) return Reply(dest, 0, 0, 0, 0);
                if (m[0] == 0xFA) return Revision(dest, _xfe24 ? 1 : 0, 10);
                if (m[0] == 0xFC || m[0] == 0x9A) _mainLoader = _pic24 = false;
                if (m[0] == 0xFC || m[0] == 0x9A || m[0] == 0x93 || m[0] == 0x8E || m[0] == 0x11) return Reply(dest, 0, 0, 0, 0);
                return null;
            }
            Axis axis;
            switch (m[0])
            {
                case 0x80: return _xfe24 ? Revision(dest, 1, 25) : Revision(dest, 0, 52);
                case 0xFA: return Revision(dest, _xfe24 ? 1 : 0, 10);
                case 0xF3: return Revision(dest, 0, 31);                                      // motor board
                case 0xF4: return Revision(dest, 0, 12);                                      // motor boot block
                case 0x40: return Reply(dest, Encoding.ASCII.GetBytes(MainPart));
                case 0xA4:                                                                    // part number, 3 characters a time
                    string part = MainPart.Replace("-", "");
                    if (m[1] < 1 || m[1] > 3) return Reply(dest, 1, 0, 0, 0);
                    byte[] c = Encoding.ASCII.GetBytes(part.Substring((m[1] - 1) * 3, 3));
                    return Reply(dest, 0, c[0], c[1], c[2]);
                case 0xF0:
                    if (m[1] != 0xA5 || m[2] != 0x5A || m[3] != 0xC3) return Reply(dest, 0xFF, 0, 0, 0);
                    Defaults();
                    break;
                case 0xD1: Store(m, now); break;
                case 0xD2:
                case 0xD3:
                    int bits = BitConverter.ToInt32(BitConverter.GetBytes(Param(m[0] == 0xD2 ? m[1] : 44 + m[1])), 0);
                    return Word(dest, 0, m[1], m[2] == 2 ? bits & 0xFFFF : bits >> 16);     // 4: high half, 2: low half
                case 0x81: return Reply(dest, 0, Status0(), Status1(now), 0);
                case 0x84: return Reply(dest, 0, Status0(), 0, 0);
                case 0x96: return Reply(dest, 0, 0, 0, 0);
                case 0x85: return Word(dest, 0, 0, VoltageCount(m[3]));
                case 0x8B:                                                                    // second status: settings, X and Z status bytes
                    int s2 = (_x.AutoCorrection ? 1 : 0) | (_z.AutoCorrection ? 2 : 0) | (_x.AutoHome ? 4 : 0) | (_z.AutoHome ? 8 : 0);
                    return Reply(dest, 0, (byte)s2, _x.Status(now), _z.Status(now));
                case 0xA1: _tray = m[1] == 1; break;                                         // tray heater
                case 0x86: _manifold = m[1] == 1; break;                                     // manifold heater
                case 0xB6: _env = m[1] == 1; break;                                          // environment heater
                case 0xC6: _strip = m[1] == 1; break;                                        // strip heater
                case 0xF1: _heartbeat = m[1] == 1; break;
                case 0xF2: return Reply(dest, 0, (byte)(_heartbeat ? 1 : 0), 0, 0);
                case 0xA5: break;                                                            // go offline while another board loads: still answers
                case 0x95: Gripper(m[3] == 1, now); break;
                case 0x99:                                                                    // home: 1 = X, 2 = Z
                    axis = m[1] == 2 ? _z : _x;
                    if (axis.Disabled) return Reply(dest, 0, 2, 0, 0);
                    MoveAxis(axis, 0, FastSteps, now);
                    axis.Homed = true;
                    break;
                case 0x9D:                                                                    // absolute move
                case 0xA2:                                                                    // absolute move, slowly
                    axis = (m[1] & 0x80) != 0 ? _z : _x;
                    return Reply(dest, 0, Accept(axis, (short)(m[2] << 8 | m[3]), m[0] == 0x9D ? FastSteps : SlowSteps, now), 0, 0);
                case 0x9E:                                                                    // relative move, slowly
                    axis = (m[1] & 0x80) != 0 ? _z : _x;
                    int steps = (m[1] & 0x0F) << 16 | m[2] << 8 | m[3];
                    return Reply(dest, 0, Accept(axis, axis.Pos(now) + ((m[1] & 0x40) != 0 ? -steps : steps), SlowSteps, now), 0, 0);
                case 0xA0:                                                                    // position: 0 = X, 1 = Z
                    int pos = (int)Math.Round((m[1] == 1 ? _z : _x).Pos(now));
                    return Reply(dest, 0, (byte)(pos >> 16), (byte)(pos >> 8), (byte)pos);
                case 0xA3:
                    if (m[1] == 0x2C) _x.AutoCorrection = m[3] == 1;
                    else if (m[1] == 0x2E) _z.AutoCorrection = m[3] == 1;
                    else if (m[1] == 0x30) _x.AutoHome = m[3] == 1;
                    else if (m[1] == 0x32) _z.AutoHome = m[3] == 1;
                    else return Reply(dest, 0xFF, 0, 0, 0);
                    break;
                case 0xDF:
                    if (m[1] == 0x75) return Reply(dest, 0, 0, (byte)((_x.Disabled ? 1 : 0) | (_z.Disabled ? 2 : 0)), 0);
                    if (m[1] == 0x74) { _x.Disabled = (m[2] & 1) != 0; _z.Disabled = (m[2] & 2) != 0; }
                    break;                                                                   // 60..63: settings saved
                case 0x11:
                case 0x8E: _mainLoader = true; break;                                        // into the loader
                case 0x8F: _pic24 = true; break;                                             // PIC24 download begins
                case 0xFC: break;
                default: return Reply(dest, 0xFF, 0, 0, 0);
            }
            return Reply(dest, 0, 0, 0, 0);
        }

        byte Accept(Axis axis, double to, double speed, DateTime now)
        {
            if (axis.Disabled) { axis.Refused = true; return 2; }
            if (axis == _z && _door) { axis.Refused = axis.Interlock = true; return 1; }
            MoveAxis(axis, to, speed, now);
            return 0;
        }

        void MoveAxis(Axis axis, double to, double speed, DateTime now)
        {
            if (axis == _z)
            {
                double from = _z.Pos(now);
                // A cartridge resting on the tray at the depth where it was gripped stays there when the head
                // rises with the grippers released: that is how a cartridge is stripped.
                if (_cartridge == Cartridge.Head && to < from && from >= _gripDepth - 100 && now >= _gripUntil)
                    _cartridge = Cartridge.Tray;
                if (to > ZDown && from <= ZDown) _zDownSince = now.AddSeconds(Math.Abs(to - from) / speed);
                else if (to <= ZDown) _zDownSince = DateTime.MaxValue;
            }
            axis.Move(to, speed, now);
        }

        void Gripper(bool close, DateTime now)
        {
            _gripUntil = close ? now.AddSeconds(GripSeconds) : now;
            if (close && _cartridge == Cartridge.Tray && _z.Pos(now) > ZDown)
            {
                _cartridge = Cartridge.Head;
                _gripDepth = _z.Pos(now);
            }
        }

        byte Status0() { return (byte)(_door ? 0x20 : 0); }

        byte Status1(DateTime now)
        {
            int s = 0;
            if (_xfe24 && _envT > _param[25] + 3) s |= 0x02;
            if ((_xfe24 ? _plenumT : _auxT) > _param[0x23] + _param[0x28] + 3) s |= 0x04;
            if (_trayT > _param[0x23] + 3) s |= 0x08;
            if (now < _gripUntil) s |= 0x80;
            return (byte)s;
        }

        int VoltageCount(int ch)
        {
            if (ch == 0) return 40;                                                          // injection pressure sensor at rest
            if (ch == 1) return 1024;
            if (ch < 2 || ch > 15) return 0;
            double scale = ch == 2 || ch == 12 ? 29.21 : ch >= 3 && ch <= 5 ? 6.1 : ch == 8 || ch == 9 ? 14.68 : 4.888;
            return (int)(_param[86 - ch] * 1000 / scale);
        }

        void Store(byte[] m, DateTime now)
        {
            // Three frames: index with count 4, then the high and the low 16 bits of the IEEE 754 word.
            bool fresh = _storeStep == 0 || m[1] != _storeIndex || (now - _storeTime).TotalSeconds > 1;
            _storeTime = now;
            if (fresh) { _storeIndex = m[1]; _storeStep = 1; return; }
            if (_storeStep == 1) { _storeHigh = m[2] << 8 | m[3]; _storeStep = 2; return; }
            _storeStep = 0;
            if (_storeIndex < 44)
                _param[_storeIndex] = BitConverter.ToSingle(BitConverter.GetBytes(_storeHigh << 16 | m[2] << 8 | m[3]), 0);
        }

        float Param(int index)
        {
            switch (index)
            {
                case 0x3F: return (float)_trayT;
                case 0x38: return (float)_envT;
                case 0x39: return (float)_auxT;                // XFe8: manifold; XFe24: ambient
                case 49: return _xfe24 ? (float)_stripT : _param[index];
                case 50: return _xfe24 ? (float)_plenumT : _param[index];
                default: return index < _param.Length ? _param[index] : 0f;
            }
        }

        /// <summary>Temperatures move toward their heater's set point (or the room) with a first-order lag.</summary>
        void Step(DateTime now)
        {
            double dt = (now - _stepped).TotalSeconds;
            _stepped = now;
            Func<double, double, double, double> lag = (t, target, tau) => target + (t - target) * Math.Exp(-dt / tau);
            double set = _param[0x23];
            _trayT = lag(_trayT, _tray ? set : Ambient, 20);
            if (_xfe24)
            {
                _envT = lag(_envT, _env ? _param[25] : Ambient + 2, 40);
                _plenumT = lag(_plenumT, _envT + 0.5, 10);
                _stripT = lag(_stripT, _strip ? set + 1 : Ambient, 20);
                _auxT = Ambient;
            }
            else
            {
                _envT = lag(_envT, _tray ? set - 1.5 : Ambient + 2, 40);
                _auxT = lag(_auxT, _manifold ? set + _param[0x28] : Ambient, 15);
            }
        }

        int Noise(double amplitude) { return (int)Math.Round((_rnd.NextDouble() * 2 - 1) * amplitude); }
        static int Clamp(double v) { return (int)Math.Max(0, Math.Min(65535, v)); }

        /// <summary>High-gain diode: the dark level set by the offset DAC (higher offset, lower dark), plus the LED
        /// light returned by a cartridge sensor on the probes (little stray light without one); the signal creeps
        /// up while the probes are down, as the wells use their oxygen, and recovers when they rise.</summary>
        int HighGain(int address, EOBoard b, int ch, DateTime now)
        {
            double dark = Dark(b, ch);
            double k = 0.05;
            if (_cartridge == Cartridge.Head)
            {
                double down = now > _zDownSince ? (now - _zDownSince).TotalSeconds : 0;
                k = (address == 1 ? 1.6 : 1.3) * (1 - 0.02 * ch) * (1 + 0.01 * (b.ColRow[ch] - 3.5)) * (1 + Math.Min(0.2, 0.002 * down));
            }
            return Clamp(dark + k * b.Light(ch) + Noise(2));
        }

        /// <summary>The dark level: 1000 counts at the board's zero offset, 20 counts less per step of offset above it.</summary>
        static double Dark(EOBoard b, int ch) { return 1000 + (b.Zero[ch] - b.Offset[ch]) * 20.0; }

        /// <summary>Reference diode: mid-scale 32768 plus the LED light times the reference gain.</summary>
        int Reference(EOBoard b, int ch) { return Clamp(32768 + b.RefGain[ch] * b.Light(ch) * 0.12 + Noise(2)); }

        void RiseTest(int address, EOBoard b, int ch, DateTime now)
        {
            int full = HighGain(address, b, ch, now), dark = Clamp(Dark(b, ch));
            b.RiseSamples.Clear();
            for (int i = 0; i < b.RiseSize; i++)
                b.RiseSamples.Add(Clamp(dark + (full - dark) * (1 - Math.Exp(-(double)i * b.RiseDelta / 20.0)) + Noise(2)));
        }

        /// <summary>An S-record with a sound checksum: count, address and data bytes plus the checksum sum to 0xFF.
        /// A line that fails this is refused, which is how a board turns a file down.</summary>
        static bool SRecordOk(byte[] f)
        {
            int len = f[4] << 8 | f[5];
            return SRecordOk(Encoding.ASCII.GetString(f, 6, len));
        }
        static bool SRecordOk(string s)
        {
            if (s.Length < 10 || s[0] != 'S' || s.Length % 2 != 0) return false;
            try
            {
                int count = Convert.ToInt32(s.Substring(2, 2), 16), sum = 0;
                if (s.Length != 4 + 2 * count) return false;
                for (int i = 2; i < s.Length; i += 2) sum += Convert.ToInt32(s.Substring(i, 2), 16);
                return (sum & 0xFF) == 0xFF;
            }
            catch (FormatException) { return false; }
        }

        /// <summary>The line went to 9600 baud (the boot loader's rate), or back: the boards restart into their boot
        /// loader, which prints its banner, or into their application.</summary>
        public void LineSpeed(bool boot)
        {
            lock (_lock)
            {
                _text.Clear();
                _erased = _bootError = false;
                _mainLoader = _pic24 = false;
                foreach (var b in _eo.Values) b.Loader = false;
                if (boot) _text.Add(new KeyValuePair<DateTime, string>(DateTime.Now.AddSeconds(1.5), "101567-250 BOOT LOADER\r\n"));
            }
        }

        public string DueText()
        {
            lock (_lock)
            {
                if (_text.Count == 0 || _text[0].Key > DateTime.Now) return null;
                string t = _text[0].Value;
                _text.RemoveAt(0);
                return t;
            }
        }

        /// <summary>The boot loader's dialog: NET0 selects a board, ERASE clears its flash, then one answer per
        /// S-record; after a refused record every further one is refused.</summary>
        public string Text(string line)
        {
            lock (_lock)
            {
                if (line.StartsWith("NET0")) return "OK\r\n";
                if (line.StartsWith("ERASE"))
                {
                    _erased = true; _bootError = false;
                    _text.Add(new KeyValuePair<DateTime, string>(DateTime.Now.AddSeconds(2), "OK\r\n"));
                    return "Erasing Flash\r\n";
                }
                if (line[0] != 'S') return null;
                if (!_erased || !SRecordOk(line)) _bootError = true;
                return _bootError ? "ERR\r\n" : "OK\r\n";
            }
        }

        /// <summary>What an operator does at the instrument.</summary>
        public string Operator(string cmd)
        {
            lock (_lock)
            {
                DateTime now = DateTime.Now;
                Step(now);
                switch (cmd)
                {
                    case "door open":
                        _door = true;
                        if (_z.Moving(now)) { _z.Stop(now); _z.Interlock = true; }
                        break;
                    case "door closed":
                    case "door close": _door = false; break;
                    case "cartridge in": if (_cartridge == Cartridge.None) _cartridge = Cartridge.Tray; break;
                    case "cartridge out": if (_cartridge == Cartridge.Tray) _cartridge = Cartridge.None; break;
                    case "state": break;
                    default: return "commands: door open|closed, cartridge in|out, state, quit";
                }
                return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "{0} X={1:F0} Z={2:F0} door={3} cartridge={4} tray={5:F2}C heater={6} setpoint={7:F2}C",
                    Model, _x.Pos(now), _z.Pos(now), _door ? "open" : "closed", _cartridge.ToString().ToLowerInvariant(),
                    _trayT, _tray ? "on" : "off", _param[0x23]);
            }
        }
    }
}
