using System;
using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// Six-byte MAC address as the native BoardInfo library stores it.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct BoardInfoMacAddress
    {
        public const int BOARDINFO_MACADDRESS_LEN = 6;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = BOARDINFO_MACADDRESS_LEN)]
        public byte[] data;

        /// <summary>
        /// Formats the address as six dash-separated hexadecimal pairs (AA-BB-CC-DD-EE-FF); an
        /// unset address prints as 00-00-00-00-00-00.
        /// </summary>
        public override string ToString()
        {
            byte[] bytes = data ?? new byte[BOARDINFO_MACADDRESS_LEN];
            return BitConverter.ToString(bytes, 0, Math.Min(bytes.Length, BOARDINFO_MACADDRESS_LEN));
        }
    }
}
