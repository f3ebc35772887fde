using System;
using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// Fixed-size native text buffer (BOARDINFO_LONGNAMELEN_MAX characters) for the long names the
    /// BoardInfo library returns, such as the product's full name.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct BoardInfoLongString
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BoardInfoWrapper.BOARDINFO_LONGNAMELEN_MAX)]
        public string value;

        public override string ToString()
        {
            return value ?? string.Empty;
        }
    }
}
