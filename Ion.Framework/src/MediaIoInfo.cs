using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// One input or output of an encoder/decoder, as read from the board config file.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MediaIoInfo
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool isUsed;
        public byte BoardInputNo;
        public byte CodecInputNo;
    }
}
