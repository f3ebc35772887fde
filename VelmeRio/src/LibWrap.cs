using System;
using System.Runtime.InteropServices;

namespace VelmeRio
{
    /// <summary>
    /// Calls into the host: the native decoder library, which carries assemblies the shell loads
    /// from memory, and the Windows memory status.
    /// </summary>
    internal static class LibWrap
    {
        /// <summary>
        /// Memory status as GlobalMemoryStatusEx fills it; dwLength must hold the structure size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        internal class MEMORYSTATUSEX
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;

            public MEMORYSTATUSEX()
            {
                dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX));
            }
        }

        /// <summary>
        /// Returns the image of the named assembly that the native library carries, and its length
        /// in <paramref name="length"/>; IntPtr.Zero and 0 when it carries none.
        /// </summary>
        [DllImport("VelmeRio.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        internal static extern IntPtr GetAssembly(string name, ref int length);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool GlobalMemoryStatusEx([In, Out] MEMORYSTATUSEX buffer);
    }
}
