namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Encoder config keys sent over RPC; the value types are noted beside them and must match what
    /// the hardware expects.
    /// </summary>
    public enum MediaProviderRpcEncoderConfig
    {
        ENABLE = 0, //(bool)
        RESOLUTION = 1, // (enum)
        SKIPRATE = 2, //(int)
        BITRATE = 3, //(int)
        QUALITY = 4, //(int)
        /// <summary>
        /// QP takes an array of three integers, not a single value.
        /// </summary>
        QP = 5, // ival array of size 3
        INTRAINTERVAL = 6, //(int)
        RATECONTROL = 7, //(enum)
        GOP_STRUCTURE = 8, //(enum)
        FRAME_FORMAT = 9, //(enum)
        REQ_I_FRAME = 10, //(bool)
        VBR_AGGRESSIVENESS = 11, //(int)
        PROFILE = 12, //(enum)
        /// <summary>
        /// STREAM_REQUEST and ALWAYS_ON have no value type noted here.
        /// </summary>
        STREAM_REQUEST = 13,
        ALWAYS_ON = 14,

        MOTION_MAP_ENABLE = 15, //(bool)
        LOW_LATENCY = 16, //(bool)
        DEWARPING = 17, //(bool)
        TYPE = 18, //(enum)

        /// <summary>
        /// ADD and the brightness filter keys follow the older codes; new codes must be added after
        /// 25.
        /// </summary>
        ADD = 19,
        BRIGHTNESS_FILTER_ENABLE = 20, //(bool)
        BRIGHTNESS_FILTER_ROI = 21,
        BRIGHTNESS_FILTER_BRIGHTNESS_THRESHOLD = 22, //(int)
        BRIGHTNESS_FILTER_FRAME_SKIP = 23, //(int)
        BRIGHTNESS_FILTER_FRAME_KEEP = 24,  //(int)
        BRIGHTNESS_FILTER_TRIGGER = 25 //(bool)
    }
}
