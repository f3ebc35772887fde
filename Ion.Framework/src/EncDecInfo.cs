using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// One encoder or decoder chip of a codec, as read from the board config file.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct EncDecInfo
    {
        [MarshalAs(UnmanagedType.I1)]
        public bool isUsed;
        public byte I2cAddress;
        public BoardInfoShortString I2cBusName;
        public BoardInfoEncDecType EncDecType;
        public BoardInfoEncDecProfile Profile;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = BoardInfoWrapper.BOARDINFO_MEDIA_IO_PER_ENCDEC_MAX)]
        public MediaIoInfo[] aIos;
    }
}
