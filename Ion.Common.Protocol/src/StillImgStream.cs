using System;
using System.Runtime.InteropServices;
using System.Security;
using Ion.Framework;

namespace Ion.Common.Protocol
{
    /// <summary>
    /// Feeds a still picture into a media stream slot in place of a device stream, for example the
    /// picture telling that the gateway licence was denied. The native media provider renders the
    /// picture of the current mode; the frame index starts its frame counter (a live stream that
    /// hit its limit starts at the seconds already spent) and a playback start time stamps the
    /// frames from that time on.
    /// </summary>
    public sealed class StillImgStream : IDisposable
    {
        #region Members

        private readonly uint m_StreamId;
        private readonly MediaBufferMediaType m_MediaType;
        private readonly object m_LockObject = new object();
        private MediaProviderRpcStillImgMode m_Mode;
        private IntPtr m_Instance = IntPtr.Zero;
        private bool m_Started;
        private bool m_Disposed;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the still-image source of a stream slot; nothing is sent before Start.
        /// </summary>
        /// <param name="streamId">Stream slot the pictures are sent to.</param>
        /// <param name="mediaType">Media type of the stream.</param>
        public StillImgStream(uint streamId, MediaBufferMediaType mediaType)
        {
            m_StreamId = streamId;
            m_MediaType = mediaType;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Selects the picture to send; a running stream switches to it at once.
        /// </summary>
        public void SetStillImgMode(MediaProviderRpcStillImgMode mode)
        {
            lock (m_LockObject)
            {
                m_Mode = mode;
                if (m_Started)
                {
                    LibWrap.StillImgStreamSetMode(m_Instance, (int)mode);
                }
            }
        }

        /// <summary>
        /// Starts a live still-image stream whose frame counter begins at frameIndex.
        /// </summary>
        public bool Start(uint frameIndex)
        {
            return Start(0, frameIndex);
        }

        /// <summary>
        /// Starts a playback still-image stream whose frames are stamped from startTime on.
        /// </summary>
        public bool Start(DateTime startTime, uint frameIndex)
        {
            return Start(new DateTimeOffset(startTime.ToUniversalTime()).ToUnixTimeSeconds(), frameIndex);
        }

        /// <summary>
        /// Stops sending pictures; the source can be started again.
        /// </summary>
        public void Stop()
        {
            lock (m_LockObject)
            {
                if (m_Started)
                {
                    LibWrap.StillImgStreamStop(m_Instance);
                    m_Started = false;
                }
            }
        }

        public void Dispose()
        {
            lock (m_LockObject)
            {
                if (m_Disposed)
                {
                    return;
                }

                if (m_Started)
                {
                    LibWrap.StillImgStreamStop(m_Instance);
                    m_Started = false;
                }

                if (m_Instance != IntPtr.Zero)
                {
                    LibWrap.StillImgStreamDeleteInstance(m_Instance);
                    m_Instance = IntPtr.Zero;
                }

                m_Disposed = true;
            }
        }

        /// <param name="startTime">Unix time in seconds of the first frame, 0 for a live stream.</param>
        private bool Start(long startTime, uint frameIndex)
        {
            lock (m_LockObject)
            {
                if (m_Disposed)
                {
                    throw new ObjectDisposedException(nameof(StillImgStream));
                }

                if (m_Started)
                {
                    LibWrap.StillImgStreamStop(m_Instance);
                    m_Started = false;
                }

                if (m_Instance == IntPtr.Zero)
                {
                    m_Instance = LibWrap.StillImgStreamCreateInstance(m_StreamId, (int)m_MediaType);
                    if (m_Instance == IntPtr.Zero)
                    {
                        return false;
                    }
                }

                m_Started = LibWrap.StillImgStreamStart(m_Instance, (int)m_Mode, startTime, frameIndex);
                return m_Started;
            }
        }

        #endregion

        #region Native

        private static class LibWrap
        {
            [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "StillImgStreamCreateInstance")]
            [SuppressUnmanagedCodeSecurity]
            public static extern IntPtr StillImgStreamCreateInstance(uint streamId, int mediaType);

            [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "StillImgStreamDeleteInstance")]
            [SuppressUnmanagedCodeSecurity]
            public static extern void StillImgStreamDeleteInstance(IntPtr instance);

            [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "StillImgStreamSetMode")]
            [SuppressUnmanagedCodeSecurity]
            public static extern void StillImgStreamSetMode(IntPtr instance, int mode);

            [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "StillImgStreamStart")]
            [SuppressUnmanagedCodeSecurity]
            [return: MarshalAs(UnmanagedType.I1)]
            public static extern bool StillImgStreamStart(IntPtr instance, int mode, long startTime, uint frameIndex);

            [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "StillImgStreamStop")]
            [SuppressUnmanagedCodeSecurity]
            public static extern void StillImgStreamStop(IntPtr instance);
        }

        #endregion
    }
}
