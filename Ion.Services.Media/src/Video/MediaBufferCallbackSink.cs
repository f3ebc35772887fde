/*
 * Wraps a native media buffer callback sink. The sink is created with a queue depth and a frame
 * size, registered on a source, and then used to pull frames into a MediaBufferCallbackBuffer.
 * GetFrame hands the buffer a delegate bound to ReleaseFrame, so disposing the buffer returns that
 * frame to this sink's native handle. Dispose deletes the native sink and zeroes the handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

using Ion.Framework;
using Ion.Services.Media.Video;

namespace Ion.Services.Media.Video
{
    public class MediaBufferCallbackSink : IDisposable
    {
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr CreateMediaBufferCallbackSink(UInt32 QueueDepth, UInt32 FrameSize);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool RegisterMediaBufferCallbackSink(IntPtr UnmanagedSink, UInt32 sourceId, Boolean GetOnly1Frame);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool UnregisterMediaBufferCallbackSink(IntPtr UnmanagedSink);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void DeleteMediaBufferCallbackSink(IntPtr UnmanagedSink);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr MediaBufferCallbackSinkGetFrame(IntPtr UnmanagedSink, ref IntPtr pData, ref IntPtr pSize, ref UInt32 NbElement, UInt32 Timeout);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void MediaBufferCallbackSinkReleaseFrame(IntPtr UnmanagedSink, IntPtr Frame); 

        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void MediaBufferCallbackSinkResetOnlyOnce(IntPtr UnmanagedSink);

        // The pointer to the unmanaged object
        private IntPtr m_UnmanagedSink = IntPtr.Zero;

        /// <summary>
        /// Source given to the last Register call; Unregister resets it to 0.
        /// </summary>
        private UInt32 m_SrcId = 0;
        // Construction
        public MediaBufferCallbackSink(UInt32 QueueDepth, UInt32 FrameSize)
        {
            // Create the unmanaged sink
            m_UnmanagedSink = CreateMediaBufferCallbackSink(QueueDepth, FrameSize);
        }

        // Dispose
        public void Dispose()
        {
            // When releasing the object automatically release it
            if (IntPtr.Zero != m_UnmanagedSink)
            {
                DeleteMediaBufferCallbackSink(m_UnmanagedSink);
            }

            // Zeroing the handle makes a second Dispose skip the delete, and lets Unregister skip
            // its native call.
            m_UnmanagedSink = IntPtr.Zero;
        }

        // Register
        public void Register(UInt32 SrcId, Boolean OnlyOnce)
        {
            // The source is recorded before the native registration, whatever that registration
            // returns.
            m_SrcId = SrcId;

            RegisterMediaBufferCallbackSink(m_UnmanagedSink, SrcId, OnlyOnce);
        }

        // Unregister
        public void Unregister()
        {
            if (IntPtr.Zero != m_UnmanagedSink)
            {
                UnregisterMediaBufferCallbackSink(m_UnmanagedSink);
            }

            m_SrcId = 0; 
        }

        // Reset get 1 frame
        public void ResetOnlyOnce()
        {
            MediaBufferCallbackSinkResetOnlyOnce(m_UnmanagedSink);
        }

        // Get a frame
        public void GetFrame(MediaBufferCallbackBuffer Buffer, UInt32 Timeout)
        {
            IntPtr pFrame = IntPtr.Zero;
            //Get buffers from media callback
            IntPtr pData = IntPtr.Zero;
            IntPtr pSize = IntPtr.Zero;
            UInt32 NbElement = 0;

            // Native code receives Timeout and fills pData and pSize with pointers to arrays of
            // NbElement buffer pointers and Int32 sizes, which SetFrame later copies.
            pFrame = MediaBufferCallbackSinkGetFrame(m_UnmanagedSink, ref pData, ref pSize, ref NbElement, Timeout);

            // A zero frame pointer leaves Buffer exactly as it was, including any frame it already
            // holds.
            if (IntPtr.Zero != pFrame)
            {
                // Check of the buffer is big enough
                if (NbElement > Buffer.MaxCount)
                    Buffer.Reallocate(NbElement);

                // Sinck the frame to the buffer
                MediaBufferCallbackBuffer.ReleaseFrame CallbackDef = new MediaBufferCallbackBuffer.ReleaseFrame( ReleaseFrame );
                // SetFrame copies NbElement entries, so the buffer's arrays are grown first when
                // too short: a new buffer has MaxCount 0, so a 3-element frame grows it to 3, and
                // a later 2-element frame reuses those arrays.
                Buffer.SetFrame(pFrame, pData, pSize, NbElement, CallbackDef);
            }
        }

        // Release a frame
        public void ReleaseFrame(IntPtr Frame)
        {
            // The buffer's Dispose calls this with the frame it holds, returning it to the native
            // sink.
            MediaBufferCallbackSinkReleaseFrame(m_UnmanagedSink, Frame);
        }
    }
}
