using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace XfeTests
{
    /// <summary>The firmware files the loader tests write (compiled into each test project that loads firmware).</summary>
    public static class S19File
    {
        /// <summary>Writes an S19 file of 64 data bytes in 16-byte S1 records, optionally one with a wrong checksum;
        /// returns its name.</summary>
        public static string Write(string file, bool corrupt = false)
        {
            var lines = new List<string> { "S0030000FC" };
            for (int address = 0x4000; address < 0x4040; address += 16)
            {
                var record = new List<byte> { 19, (byte)(address >> 8), (byte)address };
                record.AddRange(Enumerable.Range(address, 16).Select(b => (byte)b));
                byte sum = (byte)~record.Sum(b => b);
                if (corrupt && address == 0x4020) sum++;
                lines.Add("S1" + string.Concat(record.Select(b => b.ToString("X2"))) + sum.ToString("X2"));
            }
            lines.Add("S9030000FC");
            File.WriteAllLines(file, lines);
            return file;
        }
    }
}
