using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.Framework.Core
{
    /// <summary>
    /// Calls into the native core of the framework (Ion.Framework.Unmanaged): the unmanaged
    /// service manager and its event queue, and the system memory status.
    /// </summary>
    internal static class LibWrap
    {
        private const string c_FrameworkUnmanaged = "Ion.Framework.Unmanaged.dll";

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
        /// Creates the native service manager; isEmulator and serverMode are 0 or 1.
        /// </summary>
        [DllImport(c_FrameworkUnmanaged, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ServiceManagerCreateInstance(uint isEmulator, uint serverMode);

        [DllImport(c_FrameworkUnmanaged, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ServiceManagerInitialize();

        [DllImport(c_FrameworkUnmanaged, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ServiceManagerStart();

        [DllImport(c_FrameworkUnmanaged, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ServiceManagerStop();

        [DllImport(c_FrameworkUnmanaged, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ServiceManagerShutdown();

        [DllImport(c_FrameworkUnmanaged, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ServiceManagerDeleteInstance();

        /// <summary>
        /// Takes the next native event, waiting for one; true when an event was delivered as
        /// three VariantList streams (name, value names, values) the caller releases.
        /// </summary>
        [DllImport(c_FrameworkUnmanaged, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool EventManagerGetEvent(ref IntPtr name, ref IntPtr opaque, ref IntPtr opaqueList);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool GlobalMemoryStatusEx([In, Out] MEMORYSTATUSEX lpBuffer);
    }
}
