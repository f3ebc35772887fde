/*
 * Wraps a native H.264 RTP stream monitor held through an unmanaged handle and exposes the SPS and
 * PPS parameter sets it reports as Base64 strings. Start creates the native object for a stream
 * id, the getters copy its current buffers into managed arrays, SetDirty forwards a dirty-SDP flag
 * and Stop deletes it. Every native call is guarded by a non-zero handle, so before Start or after
 * Stop the getters return an empty string and SetDirty does nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.Services.Media.Rtsp {
    internal class H264RtpStreamMonitor : RtpStreamMonitor {
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern IntPtr H264RtpStreamMonitorCreate(uint StreamId);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void H264RtpStreamMonitorDelete(IntPtr Handle);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void H264RtpStreamMonitorQuerySps(IntPtr Handle, ref IntPtr pBuffer, ref int Size);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void H264RtpStreamMonitorQueryPps(IntPtr Handle, ref IntPtr pBuffer, ref int Size);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void H264RtpStreamMonitorSetDirtySdp(IntPtr Handle);

        /// <summary>
        /// Zero means no native monitor exists; each member checks this before calling into the
        /// library.
        /// </summary>
        private IntPtr m_Handle = IntPtr.Zero;

        internal override void Start(uint StreamId) {
            // Whatever the create call returns is stored as is; a zero result leaves every later
            // call skipped.
            m_Handle = H264RtpStreamMonitorCreate(StreamId);
        }

        /// <summary>
        /// The handle is reset to zero after deletion, so later property reads and SetDirty
        /// do nothing with the deleted handle.
        /// </summary>
        internal override void Stop() {
            if (IntPtr.Zero != m_Handle) {
                H264RtpStreamMonitorDelete(m_Handle);
                m_Handle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// size stays 0 when there is no handle or the monitor reports nothing, which yields an
        /// empty string; otherwise the bytes are copied out of the native buffer, which is not
        /// freed here, and encoded, so 3 bytes become 4 Base64 characters and 4 bytes become 8.
        /// </summary>
        public override string E64Sps {
            get {
                string retStr = string.Empty;
                byte[] retBytes = null;
                int size = 0;
                IntPtr ptr = IntPtr.Zero;

                if (IntPtr.Zero != m_Handle) {
                    H264RtpStreamMonitorQuerySps(m_Handle, ref ptr, ref size);
                }

                if (size > 0) {
                    retBytes = new byte[size];
                    Marshal.Copy(ptr, retBytes, 0, size);
                    retStr = Convert.ToBase64String(retBytes, 0, size);
                }

                return retStr;
            }
        }

        /// <summary>
        /// Same path as E64Sps, using the PPS query.
        /// </summary>
        public override string E64Pps {
            get {
                string retStr = string.Empty;
                byte[] retBytes = null;
                int size = 0;
                IntPtr ptr = IntPtr.Zero;

                if (IntPtr.Zero != m_Handle) {
                    H264RtpStreamMonitorQueryPps(m_Handle, ref ptr, ref size);
                }

                if (size > 0) {
                    retBytes = new byte[size];
                    Marshal.Copy(ptr, retBytes, 0, size);
                    retStr = Convert.ToBase64String(retBytes, 0, size);
                }

                return retStr;
            }
        }

        public override void SetDirty() {
            if (IntPtr.Zero != m_Handle) {
                H264RtpStreamMonitorSetDirtySdp(m_Handle);
            }
        }

    }

}
