/*
 * Builds and takes apart the 32-bit stream ids that name board inputs, outputs, serial ports,
 * playback instances and external devices. Building ids, and reading the board, CPU,
 * local-instance and external-device fields, goes through native exports of libIon.Unmanaged via
 * P/Invoke. Stream type, video compression, data type and decoder instance are read in managed
 * code with shifts and masks. The two instance-string helpers turn an id into a fixed-width hex
 * track token.
 */
using System;
using System.Runtime.InteropServices;
using Ion.Framework;

namespace Ion.Framework.Helpers
{
    public class StreamIdGenerator
    {
        /// <summary>
        /// Has no initializer, and no static constructor sets it, so it holds 0.
        /// </summary>
        public static readonly UInt32 InvalidStreamId;

        /// <summary>
        /// SetLastError lets a caller read the native error code with Marshal.GetLastWin32Error
        /// right after the call; the enum arguments cross as their underlying integer values.
        /// </summary>
        [DllImport("libIon.Unmanaged", SetLastError = true)]
        public static extern UInt32 GetVideoInputStreamId(BoardInfoBoard BoardId, UInt32 LocalInst, StreamIdGeneratorVideoCompression Compression, StreamIdGeneratorVideoDataType Type);

        /// <summary>
        /// Kept private under its native name because the four-argument export above already uses
        /// the public name GetVideoInputStreamId; callers reach it through the five-argument
        /// overload below.
        /// </summary>
        [DllImport("libIon.Unmanaged", SetLastError = true, EntryPoint = "GetVideoSourceStreamId")]
        private static extern UInt32 GetVideoSourceStreamId(BoardInfoBoard BoardId, UInt32 LocalInst, UInt32 VideoSourceIndex, StreamIdGeneratorVideoCompression Compression, StreamIdGeneratorVideoDataType Type);

        /// <summary>
        /// Id of the stream of one video source (encoder, 0-based VideoSourceIndex) of a video input.
        /// </summary>
        public static UInt32 GetVideoInputStreamId(BoardInfoBoard BoardId, UInt32 LocalInst, UInt32 VideoSourceIndex, StreamIdGeneratorVideoCompression Compression, StreamIdGeneratorVideoDataType Type = StreamIdGeneratorVideoDataType.STREAMID_DATATYPE_VIDEO)
        {
            // Passes every argument straight through; when Type is omitted,
            // STREAMID_DATATYPE_VIDEO is sent.
            return GetVideoSourceStreamId(BoardId, LocalInst, VideoSourceIndex, Compression, Type);
        }

        /// <summary>
        /// The 0-based video source (encoder) index of a video input stream id.
        /// </summary>
        [DllImport("libIon.Unmanaged", SetLastError = true)]
        public static extern UInt32 GetVideoSourceIndex(UInt32 StreamId);

        /// <summary>
        /// Id of the video or audio track stream of one playback instance.
        /// </summary>
        [DllImport("libIon.Unmanaged", SetLastError = true)]
        public static extern UInt32 GetPlaybackStreamId(UInt32 PlaybackInstance, StreamIdGeneratorTrackId Track);

        [DllImport("libIon.Unmanaged", SetLastError = true)]
        public static extern UInt32 GetVideoOutputStreamId(BoardInfoBoard BoardId, UInt32 LocalInst, UInt32 DecInst);

        [DllImport("libIon.Unmanaged", SetLastError = true)]
        public static extern UInt32 GetAudioInputStreamId(BoardInfoBoard BoardId, UInt32 LocalInst);

        [DllImport("libIon.Unmanaged", SetLastError = true)]
        public static extern UInt32 GetAudioOutputStreamId(BoardInfoBoard BoardId, UInt32 LocalInst);

        [DllImport("libIon.Unmanaged", SetLastError = true)]
        public static extern UInt32 GetSerialPortStreamId(BoardInfoBoard BoardId, UInt32 LocalInst);

        [DllImport("libIon.Unmanaged", SetLastError = true)]
        public static extern UInt32 GetVideoPlaybackStreamId(UInt32 UniqueArchiveId);

        [DllImport("libIon.Unmanaged", SetLastError = true)]
        public static extern UInt32 GetExternalVideoInputStreamId(UInt32 DeviceId, UInt32 LocalInst);

        [DllImport("libIon.Unmanaged", SetLastError = true)]
        public static extern UInt32 GetExternalSerialPortStreamId(UInt32 DeviceId, UInt32 LocalInst);


        /// <summary>
        /// CharSet.Ansi marshals DeviceAddr to the native side as a narrow, null-terminated string.
        /// </summary>
        [DllImport("libIon.Unmanaged", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern UInt32 GetExternalDeviceId(String DeviceAddr);

        [DllImport("libIon.Unmanaged", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern BoardInfoBoardCpuInfo GetBoardCpuId(UInt32 StreamId);

        [DllImport("libIon.Unmanaged", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern BoardInfoBoard GetBoardId(UInt32 StreamId);

        [DllImport("libIon.Unmanaged", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern UInt32 GetLocalInstance(UInt32 StreamId);

        [DllImport("libIon.Unmanaged", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern UInt32 ExtractExternalDeviceId(UInt32 StreamId);


        public static StreamIdGeneratorStreamType GetStreamType(UInt32 StreamId)
        {
            // Stream type is the top byte: 0x0A001234 >> 24 gives 0x0A, that is 10.
            return (StreamIdGeneratorStreamType)((int)(StreamId >> 24) & 0xff);
        }

        public static StreamIdGeneratorVideoCompression GetStreamIdVideoCompression(UInt32 StreamId)
        {
            // Compression is bits 8 to 11: 0x0A001234 >> 8 is 0x000A0012, and & 0x0f leaves 2.
            return (StreamIdGeneratorVideoCompression)((int)(StreamId >> 8) & 0x0f);
        }

        public static StreamIdGeneratorVideoDataType GetStreamIdVideoDataType(UInt32 StreamId)
        {
            // Data type is bits 4 to 7: 0x0A001234 >> 4 is 0x00A00123, and & 0x0f leaves 3.
            return (StreamIdGeneratorVideoDataType)((int)(StreamId >> 4) & 0x0f);
        }

        public static UInt32 GetDecoderInstance(UInt32 StreamId)
        {
            // Decoder instance is the six bits 6 to 11, which overlap the bits read as compression
            // and data type above: for 0x0A001234, bits 6 to 11 of 0x1234 are 72 & 0x3f, which is
            // 8.
            return (UInt32)((int)(StreamId >> 6) & 0x03f);
        }

        /// <summary>
        /// Track token of the video stream of a recording: "video_" and the stream id in hex.
        /// </summary>
        public static string GetVideoInstanceString(UInt32 StreamId)
        {
            // The x8 format pads to eight lowercase hex digits, so 0x1234 gives "video_00001234"
            // and every token is 14 characters long.
            return string.Format("video_{0:x8}", StreamId);
        }

        /// <summary>
        /// Track token of the audio stream of a recording: "audio_" and the stream id in hex.
        /// </summary>
        public static string GetAudioInstanceString(UInt32 StreamId)
        {
            // Same layout with the audio_ prefix: 0x0A001234 gives "audio_0a001234".
            return string.Format("audio_{0:x8}", StreamId);
        }
    }
}
