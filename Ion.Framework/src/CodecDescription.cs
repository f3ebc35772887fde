/*
 * Mirrors one native codec record field by field, so field order and types must match the native
 * layout. The four arrays are embedded inline, and when marshalled to native each must hold
 * exactly its SizeConst elements.
 */
using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// One codec of a CPU with its encoders and decoders, as read from the board config file.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CodecDescription
    {
        /// <summary>
        /// I1 marshals the flag as a single byte rather than the default four-byte Win32 BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool isUsed;
        public BoardInfoCodecConfiguration codecConfiguration;
        public uint xin;
        public BoardInfoAudioI2sMode I2sMode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = BoardInfoWrapper.BOARDINFO_VIDEO_DECODER_MAX)]
        public EncDecInfo[] aVideoDecoder;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = BoardInfoWrapper.BOARDINFO_AUDIO_DECODER_MAX)]
        public EncDecInfo[] aAudioDecoder;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = BoardInfoWrapper.BOARDINFO_VIDEO_ENCODER_MAX)]
        public EncDecInfo[] aVideoEncoder;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = BoardInfoWrapper.BOARDINFO_AUDIO_ENCODER_MAX)]
        public EncDecInfo[] aAudioEncoder;
    }
}
