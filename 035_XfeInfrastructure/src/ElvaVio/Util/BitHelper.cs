namespace ElvaVio.Util
{
    /// <summary>Splits 16-bit words into bytes and joins bytes into words.</summary>
    public static class BitHelper
    {
        public static byte HiByte(short value)
        {
            return (byte)((value >> 8) & 0xFF);
        }

        public static byte LoByte(short value)
        {
            return (byte)(value & 0xFF);
        }

        /// <summary>The word whose high byte is hi and low byte is lo.</summary>
        public static short MakeWord(this byte lo, byte hi)
        {
            return (short)((hi << 8) | lo);
        }

        /// <summary>The unsigned 16-bit value whose high byte is hi and low byte is lo.</summary>
        public static long MakeLong(byte lo, byte hi)
        {
            return (hi << 8) | lo;
        }
    }
}
