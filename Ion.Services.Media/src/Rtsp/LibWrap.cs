/*
 * Declares the native entry points the RTSP code uses for named managed locks and for RTP sinks
 * that send media over UDP sockets or hand packet batches to a TCP puller. Every import sets
 * SetLastError, so the native error code can be read with Marshal.GetLastWin32Error right after a
 * call. Bool results are marshalled as one byte rather than a four-byte Win32 BOOL. Instances come
 * back as opaque IntPtr handles that the matching delete call ends.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.Services.Media.Rtsp
{ 
    public class LibWrap
    {
        #region Managed Lock DLL

        /// <summary>
        /// Names for the int results of RtpTcpSinkPullNextPacketBatch.
        /// </summary>
        public const int RtpTcpPullSuccess = 0;
        public const int RtpTcpPullWouldWait = 1;
        public const int RtpTcpPullStopped = 2;
        public const int RtpTcpPullEndOfStream = 3;
        public const int RtpTcpPullError = 4;

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr ManagedLockCreateManagedLock(String Name, uint maxLockCount, uint initialLockCount);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void ManagedLockDeleteManagedLock(IntPtr Inst);

        /// <summary>
        /// The timeout is passed straight to the native lock; the one-byte bool result is its
        /// return value.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ManagedLockLock(IntPtr Inst, uint timeout);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void ManagedLockUnlock(IntPtr Inst);

        #endregion

        #region RTP Sink DLL

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr RtpSinkCreateInstance(uint rtpPayloadType, uint numChannels, uint Mtu, uint AddSpsPpsMarker);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr RtpTcpSinkCreateInstance(uint rtpPayloadType, uint numChannels, string SyncSemName, byte rtpChannelId, byte rctpChannelId);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int RtpTcpSinkPullNextPacketBatch(IntPtr instance, [Out] byte[] buffer, uint bufferSize, out uint outLength, out uint outPacketCount, uint timeoutMs);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void RtpTcpSinkStopPull(IntPtr instance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void RtpSinkDeleteInstance(IntPtr instance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool RtpSinkInit(IntPtr instance, IntPtr socketHandle, IntPtr rtcpSocketHandle);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool RtpSinkStart(IntPtr instance, uint srcId, uint waitForIFrame);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void RtpSinkShutdown(IntPtr instance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void RtpSinkStop(IntPtr instance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool RtpSinkSendSingleFrame(IntPtr instance, uint srcId);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern uint RtpSinkBytesSent(IntPtr instance, uint srcId);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern UInt16 RtpSinkGetNextSeqNumber(IntPtr instance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void RtpSinkActivate(IntPtr instance);              

        #endregion
    }

}
