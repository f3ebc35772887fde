/*
 * Declares P/Invoke entry points into the native Ion.Framework.Unmanaged.dll. They create and
 * delete a serial port control instance, set a port's mode and its transmit/receive mode through
 * that instance, and set TCP keep-alive on a socket handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.Services.Ports.Serial
{
    class LibWrap
    {
        #region Serial port control

        /// <summary>
        /// SetLastError lets callers read the native error code through Marshal.GetLastWin32Error.
        /// The pointer returned here is the instance handle that the other serial calls take.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError=true), SuppressUnmanagedCodeSecurity]
        public static extern IntPtr SerialPortCtrlCreateInstance();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern void SerialPortCtrlDeleteInstance(IntPtr pSerialPortCtrlInstance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern int SerialPortCtrlSetMode(IntPtr pSerialPortCtrlInstance, uint PortId, SerialPortMode Mode);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern int SerialPortCtrlSetTxRxMode(IntPtr pSerialPortCtrlInstance, uint PortId, SerialPortTxRxMode TxRxMode);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        public static extern void SetTcpKeepAlive(int socketHandle);

        #endregion Serial port control
    }
}
