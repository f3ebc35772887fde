/*
 * Declares the entry points of the unmanaged firmware update library for P/Invoke. The Init call
 * returns an IntPtr, and the other methods take an IntPtr as their inst argument.
 * SlaveFirmwareArchive sends files through SendFile using a handle it is given, and treats a
 * nonzero result as failure.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.FirmwareUpdate
{
    public class SlaveFwUpdateLibWrap
    {
        /// <summary>
        /// SetLastError lets callers read the native error code with Marshal.GetLastWin32Error
        /// right after a call. SuppressUnmanagedCodeSecurity skips the security stack walk on each
        /// call.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr UnmanagedFwUpdateUtilInit();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void UnmanagedFwUpdateUtilShutdown(IntPtr inst);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int UnmanagedFwUpdateUtilInitStorage(IntPtr inst, Ion.Framework.BoardInfoBoard Board, Ion.Framework.BoardInfoCpu Cpu);

        /// <summary>
        /// Data points at DataSize bytes that the caller allocates and frees. FileName is
        /// marshalled as a native string using the default character set.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int UnmanagedFwUpdateUtilSendFile(IntPtr inst, Ion.Framework.BoardInfoBoard Board, Ion.Framework.BoardInfoCpu Cpu, string FileName, IntPtr Data, uint DataSize);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int UnmanagedFwUpdateUtilDoUpdate(IntPtr inst, Ion.Framework.BoardInfoBoard Board, Ion.Framework.BoardInfoCpu Cpu);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr UnmanagedFwUpdateUtilWaitForMessage(IntPtr inst);
    }
}
