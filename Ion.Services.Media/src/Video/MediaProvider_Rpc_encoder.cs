/*
 * Defines encoder status counters indexed zero through sixty-two, plus value sets for GOP
 * structure, mirror and picture mode. Every member has an explicit integer, so each maps to a
 * fixed number.
 */
namespace Ion.Services.Media.Video
{
    public enum MediaProviderRpcEncoderStatus
    {
        FRAMES_ENCODED = 0,
        SHORT_FRAME_RATE = 1,
        SHORT_BITRATE = 2,
        LONG_FRAME_RATE = 3,
        LONG_BITRATE = 4,
        FRAMES_STREAMED = 5,
        FRAMES_CAPTURED = 6,
        CAPTURE_FAILURES = 7,
        CAPTURE_OVERFLOW = 8,
        AV_SYNC_DROPS = 9,
        AV_SYNC_REPEATS = 10,
        INPUT_DROPS = 11,
        INDEX = 12,
        JPEG_STATE = 13,
        IN_DATA_TOKENS_DEQUEUE = 14,
        IN_DATA_TOKENS_DROPPED = 15,
        LAST_QUALITY_FACTOR = 16,
        LAST_FRAME_SIZE = 17,
        TOTAL_FRAME_SIZE = 18,
        TOKEN_STANDBY_TIME = 19,
        SOFTWARE_SETUP_TIME = 20,
        HARDWARE_ENCODE_TIME = 21,
        INPUT_DATA_QUEUE_OCCUPENCY = 22,
        INPUT_DATA_QUEUE_SIZE = 23,
        INPUT_DATA_QUEUE_OVERFLOW = 24,
        OUTPUT_BUFFER_SIZE_FULLNESS = 25,
        OUTPUT_BUFFER_SIZE = 26,
        DOWNSTREAM_OVERFLOW_CURR = 27,
        DOWNSTREAM_OVERFLOW_TOTAL = 28,
        ENCODER_STATUS = 29,
        MATER_IRQ_STATUS = 30,
        /// <summary>
        /// The I, P and B performance entries are followed by jitter entries in the same I, P, B
        /// order, so each jitter value sits three above its performance value.
        /// </summary>
        PERFORMANCE_I = 31,
        PERFORMANCE_P = 32,
        PERFORMANCE_B = 33,
        PERFORMANCE_JITTER_I = 34,
        PERFORMANCE_JITTER_P = 35,
        PERFORMANCE_JITTER_B = 36,
        LATENCY = 37,
        BUFFER_SIZE = 38,
        BUFFER_FULLNESS = 39,
        MAX_BUFFER_FULLNESS = 40,
        BASE_QP = 41,
        H264_STATE = 42,
        FRAMES_INPUT = 43,
        INPUT_FRAME_DROP = 44,
        RC_DROP = 45,
        TELECINE_DROP = 46,
        NALUS_EXCEED_LIMIT = 47,
        COMPLEXITY_OVERRIDE = 48,
        Y_SNR = 49,
        REF_POOL_USED = 50,
        RECON_PREVIEW_DROP = 51,
        FRAME_RATE = 52,
        FRAME_RECEIVED = 53,
        ACK_SENT = 54,
        BIGEST_FRAME = 55,
        SMALEST_ADDRESS = 56,
        /// <summary>
        /// LAST_SIZE_1 to _3 pair with LAST_ADDR_1 to _3, and each address value is three above its
        /// matching size value, for example 57 and 60.
        /// </summary>
        LAST_SIZE_1 = 57,
        LAST_SIZE_2 = 58,
        LAST_SIZE_3 = 59,
        LAST_ADDR_1 = 60,
        LAST_ADDR_2 = 61,
        LAST_ADDR_3 = 62
    }

    public enum MediaProviderRpcGopStructure
    {
        I = 0,
        IP = 1,
        IBP = 2,
        IBBP = 3,
        IBBrBP = 4
    }

    public enum MediaProviderRpcEncoderMirror
    {
        NONE = 0,
        VERTICAL = 1,
        HORIZONTAL = 2,
        /// <summary>
        /// BOTH equals VERTICAL | HORIZONTAL numerically, 1 | 2 = 3, although the enum is not
        /// marked [Flags].
        /// </summary>
        BOTH = 3
    }

    public enum MediaProviderRpcEncoderPictureMode
    {
        FRAME = 0,
        FIELD = 1,
        PAFF = 2,
        MBAFF = 3
    }
}
