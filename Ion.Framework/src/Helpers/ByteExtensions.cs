namespace Ion.Framework.Helpers
{
    /// <summary>
    /// Bit operations on a byte; bit 0 is the least significant.
    /// </summary>
    public static class ByteExtensions
    {
        public static byte SetBit(this byte value, int bit)
        {
            return (byte)(value | (1 << bit));
        }

        public static byte UnsetBit(this byte value, int bit)
        {
            return (byte)(value & ~(1 << bit));
        }
    }
}
