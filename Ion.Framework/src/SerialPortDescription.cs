using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// One serial port of a CPU, as read from the board config file.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SerialPortDescription
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool isUsed;
        public byte BoardInputNo;
        public BoardInfoShortString portPath;
        public BoardInfoSerialCommunicationType serialCommType;
    }
}
