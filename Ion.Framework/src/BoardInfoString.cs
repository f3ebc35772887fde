using System;
using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// Fixed-size native name buffer (BOARDINFO_NAMELEN_MAX characters) filled by the BoardInfo library.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct BoardInfoString
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BoardInfoWrapper.BOARDINFO_NAMELEN_MAX)]
        public string value;

        public static implicit operator string(BoardInfoString s)
        {
            return s.value ?? string.Empty;
        }

        public override string ToString()
        {
            return value ?? string.Empty;
        }
    }
}
