using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// One storage device of a CPU, as read from the board config file.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct StorageDescription
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool isUsed;
        public BoardInfoStorageDeviceType DeviceType;
        public BoardInfoString DevicePath;
    }
}
