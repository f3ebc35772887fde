/*
 * Defines the reusable frame buffer that the receive path fills with payload bytes, and a single
 * shared pool that hands frames out. Reset clears only DataSize and the metadata and leaves old
 * bytes in Buffer, so DataSize alone marks the valid data.
 */
using System;
using Ion.Framework;
using Ion.Framework.Helpers;

namespace VelmeRio
{
    public class RtpFrame : IResettable
    {
        public RtpFrame(int bufferSize)
        {
            Buffer = new byte[bufferSize];
            BufferSize = bufferSize;

            Reset();
        }

        public byte[] Buffer { get; private set; }
        public int BufferSize { get; private set; }
        public int DataSize { get; set; }

        public uint Timestamp { get; set; }
        public RtpMediaType MediaType { get; set; }
        public bool Error { get; set; }

        public void Reset()
        {
            DataSize = 0;

            Timestamp = 0;
            MediaType = RtpMediaType.Unknown;
            Error = false;
        }
    }

    public class RtpFramePool : SimpleObjectPool<RtpFrame>
    {
        /// <summary>
        /// Each frame the pool creates allocates 4,194,304 bytes, which limits how much one
        /// assembled frame can hold.
        /// </summary>
        private const int RTP_FRAME_BUFFER_SIZE = 1024 * 1024 * 4;

        private static readonly RtpFramePool s_Instance = new RtpFramePool();

        public static RtpFramePool GetInstance()
        {
            return s_Instance;
        }

        //load defaults - 0 minimum frames in pool, use a buffer size of 4MB
        private RtpFramePool() :
            base(0, () => new RtpFrame(RTP_FRAME_BUFFER_SIZE))
        {
        }
    }
}
