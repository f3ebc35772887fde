/*
 * Declares P/Invoke entry points into an unmanaged library for driving CAN buses. They create and
 * delete a native instance, configure a bus, count buses, read a bus's characteristics, send
 * messages and wait for one. Every call but CanBusCreateInstance takes the instance pointer, so
 * that call must come first and CanBusDeleteInstance last. Board and Cpu pick the target; calls
 * that return data write a native pointer into ppResult.
 */
namespace Ion.Services.Ports.CanBusWrapper
{
    using Ion.Common;
    using Ion.Framework;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    [CLSCompliant(false)]
    internal class LibWrap
    {
        /// <summary>
        /// SetLastError makes the marshaler save the native last error after the call, for
        /// Marshal.GetLastWin32Error to read.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr CanBusCreateInstance();
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void CanBusDeleteInstance(IntPtr pCanBusInstance);
        /// <summary>
        /// The configuration goes in as a variant list pointer, and any native reply comes back
        /// through ppResult.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IonResult CanBusConfigure(IntPtr pCanBusInstance, BoardInfoBoard Board, BoardInfoCpu Cpu, int BusId, IntPtr pVariantList, ref IntPtr ppResult);
        /// <summary>
        /// Returns a plain count rather than an IonResult, so no failure code comes back here.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int CanBusGetCount(IntPtr pCanBusInstance, BoardInfoBoard Board, BoardInfoCpu Cpu);
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IonResult CanBusGetCaracteristics(IntPtr pCanBusInstance, BoardInfoBoard Board, BoardInfoCpu Cpu, int BusId, ref IntPtr ppResult);
        /// <summary>
        /// No ppResult here, so the only outcome the caller sees is the returned IonResult.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IonResult SendMessages(IntPtr pCanBusInstance, BoardInfoBoard Board, BoardInfoCpu Cpu, int BusId, IntPtr pVariantList);
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IonResult WaitForMessage(IntPtr pCanBusInstance, BoardInfoBoard Board, BoardInfoCpu Cpu, int BusId, int Timeout, ref IntPtr ppResult);
    }
}
