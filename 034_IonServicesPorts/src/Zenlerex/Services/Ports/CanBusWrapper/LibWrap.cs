namespace Zenlerex.Services.Ports.CanBusWrapper
{
    using Zenlerex.Common;
    using Zenlerex.Framework;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// P/Invoke entry points for CAN; the handle from CanBusCreateInstance must be passed to
    /// CanBusDeleteInstance once it is no longer used.
    /// </summary>
    [CLSCompliant(false)]
    internal class LibWrap
    {
        [DllImport("Zenlerex.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr CanBusCreateInstance();
        [DllImport("Zenlerex.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void CanBusDeleteInstance(IntPtr pCanBusInstance);
        [DllImport("Zenlerex.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern ZenlerexResult CanBusConfigure(IntPtr pCanBusInstance, BoardInfoBoard Board, BoardInfoCpu Cpu, int BusId, IntPtr pVariantList, ref IntPtr ppResult);
        /// <summary>
        /// Returns a plain count rather than a ZenlerexResult, so no failure code comes back here.
        /// </summary>
        [DllImport("Zenlerex.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int CanBusGetCount(IntPtr pCanBusInstance, BoardInfoBoard Board, BoardInfoCpu Cpu);
        [DllImport("Zenlerex.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern ZenlerexResult CanBusGetCaracteristics(IntPtr pCanBusInstance, BoardInfoBoard Board, BoardInfoCpu Cpu, int BusId, ref IntPtr ppResult);
        /// <summary>
        /// The variant list holds serialized messages, produced by ICanBusMessage.Serialize.
        /// </summary>
        [DllImport("Zenlerex.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern ZenlerexResult SendMessages(IntPtr pCanBusInstance, BoardInfoBoard Board, BoardInfoCpu Cpu, int BusId, IntPtr pVariantList);
        /// <summary>
        /// Timeout is passed through unchanged; ppResult receives the received message as an
        /// unmanaged list that the caller must release.
        /// </summary>
        [DllImport("Zenlerex.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern ZenlerexResult WaitForMessage(IntPtr pCanBusInstance, BoardInfoBoard Board, BoardInfoCpu Cpu, int BusId, int Timeout, ref IntPtr ppResult);
    }
}
