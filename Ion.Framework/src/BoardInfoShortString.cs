/*
 * Carries a fixed-length ANSI text buffer inline in a native structure, read and written as a .NET
 * string.
 */
using System;
using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// Fixed-size native short string (BOARDINFO_SHORTSTRING_MAX characters): device paths and bus names.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct BoardInfoShortString
    {
        /// <summary>
        /// The field occupies exactly SizeConst bytes, and longer text is cut short to leave room
        /// for the terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = BoardInfoWrapper.BOARDINFO_SHORTSTRING_MAX)]
        public string value;

        public static explicit operator string(BoardInfoShortString s)
        {
            return s.value ?? string.Empty;
        }

        public override string ToString()
        {
            return value ?? string.Empty;
        }
    }
}
