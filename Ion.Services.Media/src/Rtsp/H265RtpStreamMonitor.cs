/*
 * Wraps a native H.265 RTP stream monitor held through an unmanaged handle and exposes the VPS,
 * SPS and PPS parameter sets it reports as Base64 strings. Start creates the native object for a
 * stream id, each getter asks it for a pointer and length and copies those bytes into a managed
 * array before encoding, SetDirty forwards a dirty-SDP flag and Stop deletes it. All native calls
 * are skipped while the handle is zero, so before Start or after Stop every getter returns an
 * empty string.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.Services.Media.Rtsp {
    internal class H265RtpStreamMonitor : RtpStreamMonitor {
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern IntPtr H265RtpStreamMonitorCreate(uint StreamId);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void H265RtpStreamMonitorDelete(IntPtr Handle);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void H265RtpStreamMonitorQuerySps(IntPtr Handle, ref IntPtr pBuffer, ref int Size);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void H265RtpStreamMonitorQueryPps(IntPtr Handle, ref IntPtr pBuffer, ref int Size);

        /// <summary>
        /// The VPS query that only the H.265 monitor has; like the SPS and PPS queries, it fills a
        /// buffer pointer and a byte length.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void H265RtpStreamMonitorQueryVps(IntPtr Handle, ref IntPtr pBuffer, ref int Size);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        private static extern void H265RtpStreamMonitorSetDirtySdp(IntPtr Handle);

        /// <summary>
        /// Non-zero only between a Start whose create call succeeded and the next Stop.
        /// </summary>
        private IntPtr m_Handle = IntPtr.Zero;

        /// <summary>
        /// A zero result from the create call is stored too, and then every guarded call below is
        /// skipped.
        /// </summary>
        internal override void Start(uint StreamId) {
            m_Handle = H265RtpStreamMonitorCreate(StreamId);
        }

        /// <summary>
        /// m_Handle is cleared after deletion, so calling this twice is harmless.
        /// </summary>
        internal override void Stop() {
            if (IntPtr.Zero != m_Handle) {
                H265RtpStreamMonitorDelete(m_Handle);
                m_Handle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// The query leaves size at 0 when there is no handle or no SPS yet, giving an empty
        /// string; with size 5 the copy yields five bytes and an 8-character Base64 string, since
        /// Base64 pads each 3-byte group to 4 characters. The native buffer is read, not freed.
        /// </summary>
        public override string E64Sps {
            get {
                string retStr = string.Empty;
                byte[] retBytes = null;
                int size = 0;
                IntPtr ptr = IntPtr.Zero;

                if (IntPtr.Zero != m_Handle) {
                    H265RtpStreamMonitorQuerySps(m_Handle, ref ptr, ref size);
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
        /// Same steps as E64Sps with the PPS query.
        /// </summary>
        public override string E64Pps {
            get {
                string retStr = string.Empty;
                byte[] retBytes = null;
                int size = 0;
                IntPtr ptr = IntPtr.Zero;

                if (IntPtr.Zero != m_Handle) {
                    H265RtpStreamMonitorQueryPps(m_Handle, ref ptr, ref size);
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
        /// Overrides the base VPS property; it follows the same steps as E64Sps with the VPS query.
        /// </summary>
        public override string E64Vps {
            get {
                string retStr = string.Empty;
                byte[] retBytes = null;
                int size = 0;
                IntPtr ptr = IntPtr.Zero;

                if (IntPtr.Zero != m_Handle) {
                    H265RtpStreamMonitorQueryVps(m_Handle, ref ptr, ref size);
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
        /// Forwards the dirty-SDP flag only while a native monitor exists.
        /// </summary>
        public override void SetDirty() {
            if (IntPtr.Zero != m_Handle) {
                H265RtpStreamMonitorSetDirtySdp(m_Handle);
            }
        }
    }

}
