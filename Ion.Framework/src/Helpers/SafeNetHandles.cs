/*
 * Kernel32 interop for allocating and freeing local memory. LocalAlloc hands its block back
 * already wrapped as SafeLocalFree, while LocalFree takes the raw pointer.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Net.Sockets;
using System.Security;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace Ion.Framework.Helpers
{
    [SuppressUnmanagedCodeSecurity]
    internal static
    class SafeNetHandles
    {
        /// <summary>
        /// SetLastError lets callers read the failure code through Marshal.GetLastWin32Error after
        /// a failed allocation.
        /// </summary>
        [DllImport( "kernel32.dll", ExactSpelling = true, SetLastError = true )]
        internal static extern
        SafeLocalFree
        LocalAlloc(
            [In] Int32 uFlags,
            [In] UIntPtr sizetdwBytes
            );

        /// <summary>
        /// The reliability contract promises no state corruption, so this call may run inside
        /// constrained execution regions.
        /// </summary>
        [DllImport( "kernel32.dll", ExactSpelling = true, SetLastError = true )]
        [ReliabilityContract( Consistency.WillNotCorruptState, Cer.Success )]
        internal static extern
        IntPtr
        LocalFree(
            [In] IntPtr handle
            );
    }
}
