/*
 * Declares P/Invoke entry points into the same unmanaged library for I2C buses. They get and
 * release a native instance, query its capabilities, read and write a register, and release a
 * variant list stream. Calls after I2cBusGetUnmanagedInstance pass its pointer along with Board
 * and Cpu. Register reads take their request as a variant list and return data through ppResult,
 * while writes return only an IonResult.
 */
namespace Ion.Services.Ports.I2cBusWrapper
{
    using Ion.Common;
    using Ion.Framework;
    using Ion.Framework.Helpers;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    [CLSCompliant(false)]
    internal class LibWrap
    {
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void VariantListReleaseStream(IntPtr pVariantList);
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IonResult I2cBusGetUnmanagedCapabilities(IntPtr pI2cBusInstance, BoardInfoBoard Board, BoardInfoCpu Cpu, ref IntPtr ppResult);
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr I2cBusGetUnmanagedInstance();
        /// <summary>
        /// Pairs with I2cBusGetUnmanagedInstance; release the pointer that call returned.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void I2cBusReleaseUnmanagedInstance(IntPtr pI2cBusInstance);
        /// <summary>
        /// The request goes in as a variant list pointer; the register data comes back as a native
        /// pointer written to ppResult.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IonResult I2cBusReadRegister(IntPtr pInstance, BoardInfoBoard Board, BoardInfoCpu Cpu, int BusId, IntPtr pVariantList, ref IntPtr ppResult);
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IonResult I2cBusWriteRegister(IntPtr pInstance, BoardInfoBoard Board, BoardInfoCpu Cpu, int BusId, IntPtr pVariantList);
    }
}
