using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Holds the buffer pointers and sizes of one native frame until Dispose hands the frame back
    /// through the release callback.
    /// </summary>
    public class MediaBufferCallbackBuffer : IDisposable
    {
        /// <summary>
        /// Declared here but not read by any code in this class.
        /// </summary>
        private const UInt32 NB_BUFFERS_PER_FRAME = 150;

        // The delegate for releasing the frame
        public delegate void ReleaseFrame(IntPtr Frame);

        // To be called once the frame release is needed
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void UnlockIonBuffer(IntPtr ionBuffer);
        /// <summary>
        /// Array form of the unlock call; NbBuffers gives how many entries of the array are used.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("Ion.Framework.Unmanaged.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern void UnlockIonBuffers(IntPtr[] ionBuffer, UInt32 NbBuffers);

        private IntPtr[] m_aBuffer;
        private Int32[] m_aSize;
        private IntPtr m_Frame = IntPtr.Zero;
        private UInt32 m_BufferCount = 0;
        private UInt32 m_MaxBufferCount = 0;
        private ReleaseFrame m_DisposeFct = null;

        private Object m_LockObj = new Object();

        // Basic constructor
        public MediaBufferCallbackBuffer()
        {
        }

        // Oppening an Ion buffer
        // Data: the buffer pointer
        // DataLen: the buffer length
        // ElementCount: number of element
        public void SetFrame( IntPtr Frame, IntPtr Data, IntPtr DataLen, UInt32 ElementCount, ReleaseFrame ReleaseFct)
        {
            // Throws when Reallocate has not yet made the arrays at least ElementCount long, so
            // callers must grow them first.
            lock (m_LockObj)
            {
                // Set the frame
                m_Frame = Frame;

                // Set the counter
                m_BufferCount = ElementCount;

                // Get the sizes and buffers
                Marshal.Copy(Data, m_aBuffer, 0, (int)m_BufferCount);
                // Sizes are copied as 32-bit values, one for each buffer pointer.
                Marshal.Copy(DataLen, m_aSize, 0, (int)m_BufferCount);

                // Replaces the previous callback without calling it, so a frame still held must be
                // disposed first.
                m_DisposeFct = ReleaseFct;
            }
        }

        // Getting buffer, size and count of element
        public Boolean GetBuffer(UInt32 idx, ref IntPtr pBuffer, ref UInt32 Size)
        {
            Boolean bRet = false;

            lock (m_LockObj)
            {
                // Check the index
                if (idx < m_BufferCount)
                {
                    pBuffer = m_aBuffer[idx];
                    // A negative native size would turn into a very large unsigned value here.
                    Size = (UInt32)(m_aSize[idx]);
                    bRet = true;
                }
            }

            return bRet;
        }

        // Re alocate 
        public void Reallocate(UInt32 Count)
        {
            // Existing entries are dropped, so this should only be called between frames.
            lock (m_LockObj)
            {
                // Set the new maximum
                m_MaxBufferCount = Count;

                // Reallocate the buffers
                m_aBuffer = new IntPtr[m_MaxBufferCount];
                m_aSize = new Int32[m_MaxBufferCount];
            }
        }

        // The acquiring fucntion
        public UInt32 Count
        {
            get 
            { 
                // Read without the lock, so the value may already be stale.
                return m_BufferCount;
            }
        }

        // The maximum of buffers this object support
        public UInt32 MaxCount
        {
            get
            {
                return m_MaxBufferCount;
            }
        }

        // Total size of the buffer
        public Int32 TotalSize
        {
            get
            {
                Int32 CurrSize = 0;

                lock (m_LockObj)
                {
                    for (UInt32 i = 0; i < m_BufferCount; i++)
                    {
                        // The int sum can overflow when the buffer sizes are very large.
                        CurrSize += m_aSize[i];
                    }
                }

                return CurrSize;
            }
        } 
        //Public interface for unmanaged resource release
        // Unlock any associated ionbuffers nd invalidate the data
        public void Dispose()
        {
            // Count becomes zero first, so GetBuffer fails from here on. The callback is kept, and
            // a second Dispose calls it again with IntPtr.Zero.
            lock (m_LockObj)
            {
                m_BufferCount = 0;

                // Auto call unlock
                if (null != m_DisposeFct)
                    m_DisposeFct(m_Frame);

                m_Frame = IntPtr.Zero;
            }
        }
    }
}
