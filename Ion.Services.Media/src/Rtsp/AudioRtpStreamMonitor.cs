/*
 * Wraps a native audio RTP stream monitor, held as one handle, for a given stream id. Start
 * creates the monitor and Stop deletes it. Config reads the monitor's configuration bytes and
 * returns them as a hex string.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;


namespace Ion.Services.Media.Rtsp
{
    class AudioRtpStreamMonitor
    {
        /// <summary>
        /// Zero means no monitor exists. Stop and Config both check for this.
        /// </summary>
        private IntPtr m_Handle = IntPtr.Zero;

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        static extern IntPtr AudioRtpStreamMonitorCreate(UInt32 StreamId);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        static extern void AudioRtpStreamMonitorDelete(IntPtr Handle);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true), SuppressUnmanagedCodeSecurity]
        static extern void AudioRtpStreamMonitorQueryCfg(IntPtr Handle, ref IntPtr pBuffer, ref Int32 Size);

        internal void Start(UInt32 StreamId)
        {
            m_Handle = AudioRtpStreamMonitorCreate(StreamId);
        }

        /// <summary>
        /// The handle is reset after deletion, so a second Stop does nothing.
        /// </summary>
        internal void Stop()
        {
            if (IntPtr.Zero != m_Handle)
            {
                AudioRtpStreamMonitorDelete(m_Handle);
                m_Handle = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no handle or the native query reports no bytes.
        /// Otherwise it copies the bytes out of the native buffer and writes each as two uppercase
        /// hex digits, so 0x12, 0x10 gives "1210".
        /// </summary>
        public string Config
        {
            get
            {
                int cbCfg = 0;
                IntPtr pCfg = IntPtr.Zero;
                byte[] cfgBytes = null;
                string decConfig = string.Empty;

                if (IntPtr.Zero != m_Handle)
                {
                    AudioRtpStreamMonitorQueryCfg(m_Handle, ref pCfg, ref cbCfg);
                }

                if (cbCfg > 0)
                {
                    cfgBytes = new byte[cbCfg];
                    Marshal.Copy(pCfg, cfgBytes, 0, cbCfg);

                    for (uint Idx = 0; Idx < cbCfg; ++Idx)
                    {
                        decConfig += cfgBytes[Idx].ToString("X2");
                    }
                }

                return decConfig;
            }
        }
    }
}
