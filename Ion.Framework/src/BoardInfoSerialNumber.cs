using System;
using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// Board serial number characters (BOARDINFO_SERIALNUMBER_LEN) as the native BoardInfo library stores them.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct BoardInfoSerialNumber
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = BoardInfoWrapper.BOARDINFO_SERIALNUMBER_LEN)]
        public char[] data;

        public override string ToString()
        {
            return data == null ? string.Empty : new string(data).TrimEnd('\0');
        }
    }
}
