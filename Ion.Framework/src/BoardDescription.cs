using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// A board as read from its config file (BoardInfoWrapper.ParseConfigFile) and handed to the
    /// native library with AddBoard.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BoardDescription
    {
        public uint slotPattern;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = BoardInfoWrapper.BOARDINFO_MAX_CPUS)]
        public CpuDescription[] aCpuInfo;
    }
}
