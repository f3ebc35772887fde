/*
 * Pulls frames from a media callback sink and copies their bytes into a caller's stream. The
 * constructor builds the sink from a queue length and frame size. Start registers a source and
 * adds a streamer to LedManager, and Stop removes the streamer and unregisters. GetFrame waits for
 * a frame and writes each of its buffers in order, staging the unmanaged data through one reusable
 * byte array.
 */
using System;
using System.IO;
using Ion.Services.Core;

namespace Ion.Services.Media.Video
{
    public class JpegClientSession : IDisposable
    {
        protected MediaBufferCallbackSink m_Sink;
        protected byte[] m_Buffer;
        protected MediaBufferCallbackBuffer m_MediaBuffer = new MediaBufferCallbackBuffer();
        protected UInt32 m_QueueLength = 1;
        protected UInt32 m_FrameSize = 256000;
        /// <summary>
        /// Starting size of the staging array; GetFrame only ever replaces it with a larger one.
        /// </summary>
        protected UInt32 m_InternalBufferSize = 2048;

        public JpegClientSession(int frameQueueLength, UInt32 frameSize)
        {
            m_QueueLength = (UInt32)frameQueueLength;
            m_FrameSize = frameSize;
            m_Buffer = new byte[m_InternalBufferSize];
            m_Sink = new MediaBufferCallbackSink(m_QueueLength, m_FrameSize);
        }

        public void Dispose()
        {
            m_Sink.Dispose();
            m_Sink = null;
        }

        public void Start(UInt32 srcId, bool onlyOnce)
        {
            // A zero source id registers nothing and leaves the LedManager streamer count
            // unchanged.
            if (srcId > 0)
            {
                m_Sink.Register(srcId, onlyOnce);
                LedManager.GetInstance().AddStreamer();
            }
        }

        public void Stop()
        {
            LedManager.GetInstance().RemoveStreamer();
            m_Sink.Unregister();
        }

        public int GetFrame(Stream outputStream)
        {
            int totalLength = 0;

            m_Sink.GetFrame(m_MediaBuffer, 3000);

            // The same buffer object is disposed here and then refilled on the next call.
            using (m_MediaBuffer)
            {
                UInt32 count = m_MediaBuffer.Count;

                if (count > 0)
                {
                    for (UInt32 i = 0; i < count; i++)
                    {
                        System.IntPtr pData = IntPtr.Zero;
                        UInt32 nLength = 0;
                        if (m_MediaBuffer.GetBuffer(i, ref pData, ref nLength))
                        {
                            // For example, a 5000-byte buffer against 2048 grows the array to
                            // 5000, and later smaller buffers reuse it.
                            if (nLength > m_InternalBufferSize)
                            {
                                m_InternalBufferSize = nLength;
                                m_Buffer = new byte[m_InternalBufferSize];
                            }
                            System.Runtime.InteropServices.Marshal.Copy(pData, m_Buffer, 0, (int)nLength);
                            outputStream.Write(m_Buffer, 0, (int)nLength);
                            // The method returns this sum, which stays 0 when the frame holds no
                            // readable buffers.
                            totalLength += (int)nLength;
                        }
                    }
                }
            }
            return totalLength;
        }
    }
}
