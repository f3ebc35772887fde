using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// One CPU of a board with its I/O, serial ports, storage devices and codecs, as read from the
    /// board config file.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CpuDescription
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool isUsed;
        public BoardInfoCpuType cpuType;
        public uint IoInputs;
        public uint IoOutputs;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = BoardInfoWrapper.BOARDINFO_SERIAL_CPU_MAX)]
        public SerialPortDescription[] aSerialInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = BoardInfoWrapper.BOARDINFO_STORAGE_DEVICE_MAX)]
        public StorageDescription[] aStorageInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = BoardInfoWrapper.BOARDINFO_CODEC_MAX)]
        public CodecDescription[] aCodecInfo;
    }
}
