/*
 * Defines the video input configuration items and the value sets they take: creation modes,
 * control and motion settings, privacy settings, analog connectors and digital input formats.
 * Every member has an explicit integer, so adding a member anywhere leaves existing numbers
 * unchanged. Renumbering an existing member, however, changes what consumers receive.
 */
namespace Ion.Services.Media.Video
{
    /// <summary>
    /// Values run contiguously from ADD at zero to DISTORTION_RATIO at 47, with no gaps.
    /// </summary>
    public enum MediaProviderRpcInputConfig
    {
        ADD = 0,
        START = 1,
        STOP = 2,
        CONTRAST = 3,
        BRIGHTNESS = 4,
        HUE = 5,
        SATURATION = 6,
        STANDARD = 7,
        DEINTERLACING = 8,
        MOTION_ENCODER = 9,
        STANDARD_PRE = 10,
        STANDARD_POST = 11,
        WIDESCREEN_CONVERSION = 12,
        DIGITAL_FORMAT = 13,
        HORIZONTAL_OFFSET = 14,
        VERTICAL_OFFSET = 15,
        COLOR_SPACE = 16,
        PTZ_PAN = 17,
        PTZ_TILT = 18,
        PTZ_ZOOM = 19,
        PTZ_NORTH = 20,
        DIGITAL_FORMAT_PRE = 21,
        DIGITAL_FORMAT_POST = 22,
        STILL_CAPTURE_MODE = 23,
        NOISE_REDUCTION = 24,
        NOISE_REDUCTION_STRENGTH = 25,
        EDGE_ENHANCE = 26,
        EDGE_ENHANCE_STRENGTH = 27,
        IVE_MARKING = 28,
        IVE_DEFAULT_ORIENTATION = 29,
        IVE_LENS_RPL = 30,
        IVE_ACS = 31,
        IVE_ORIENTATION_ENABLE = 32,
        LOCK_STATE = 33,
        LOOPBACK_ENABLE = 34,
        ANALOG_CONNECTOR = 35,
        TARGET_LUMINANCE = 36,
        WHITE_BALANCE = 37,
        QRCODE_RUNNING = 38,
        STILL_IMG_MODE = 39,
        /// <summary>
        /// IVE_LENS_RPL_1 and IVE_ACS_1 repeat IVE_LENS_RPL and IVE_ACS under the new values 40 and
        /// 41 rather than extending the earlier numbers.
        /// </summary>
        IVE_LENS_RPL_1 = 40,
        IVE_ACS_1 = 41,
        /// <summary>
        /// The calibration items come as a rotation/translation pair and a second pair with the _1
        /// suffix, numbered 42 to 45.
        /// </summary>
        IVE_CALIB_ROTATION = 42,
        IVE_CALIB_TRANSLATION = 43,
        IVE_CALIB_ROTATION_1 = 44,
        IVE_CALIB_TRANSLATION_1 = 45,
        DEWARPING_ENABLE = 46,
        DISTORTION_RATIO = 47
    }

    /// <summary>
    /// The creation modes are plain values, not flags, so combinations such as E400_NORMAL_H264_2
    /// are separate members rather than ORed bits.
    /// </summary>
    public enum MediaProviderRpcInputCreationMode
    {
        NORMAL = 0,
        AVENC4_DEINTERLACED_H264_2 = 1,
        AVENC4_DEINTERLACED_MJPEG = 2,
        E400_NORMAL_H264_2 = 3,
        E400_NORMAL_MJPEG = 4,
        E400_DEINTERLACED = 5,
        E100_MINI_HD_720p = 6,
        E100_MINI_HD_1080p_H264_2 = 7,
        E100_MINI_HD_1080p_MJPEG = 8,
        E100_MINI_HD_1080i_H264_2 = 9,
        E100_MINI_HD_1080i_MJPEG = 10,
        E400_SINGLE_INPUT = 11,
        RENNEDOR_MICRO_DOUBLE_CAMERA_SIDE_BY_SIDE = 12,
        RENNEDOR_MICRO_DOUBLE_CAMERA_IMMEPRIVAREN_PLUGIN = 13,
        STILL_IMAGE = 14,
        BAYER = 15,
        QUAD = 16,
        SD = 17
    }

    public enum MediaProviderRpcInputCtrlConfig
    {
        SERIAL_PROTOCOL = 0,
        SERIAL_LEVEL = 1,
        AUX_POWER = 2,
        DATA_LEVEL = 3
    }

    /// <summary>
    /// ON_THRES and OFF_THRES are separate items at two and three, so each threshold is set on its
    /// own.
    /// </summary>
    public enum MediaProviderRpcInputMotionConfig
    {
        ENABLE = 0,
        POSITION = 1,
        ON_THRES = 2,
        OFF_THRES = 3,
        SENSITIVITY = 4,
        FRAMECOUNT = 5
    }

    /// <summary>
    /// ENABLE and POSITION share the numbers zero and one with the motion config's first two items,
    /// so the enum type, not the number, tells them apart.
    /// </summary>
    public enum MediaProviderRpcInputPrivacyConfig
    {
        ENABLE = 0,
        POSITION = 1
    }

    /// <summary>
    /// CONNECTOR_CVBS is zero, so it is the default value of an unassigned field of this type.
    /// </summary>
    public enum MediaProviderRpcAnalogConnector
    {
        CONNECTOR_CVBS = 0,
        CONNECTOR_SVIDEO = 1,
        CONNECTOR_COMPONENT = 2
    }

    /// <summary>
    /// Members are appended rather than sorted, so numeric order says nothing about resolution or
    /// rate. For instance, FORMAT_1296x972 is 59 while FORMAT_3840x2160 is 26.
    /// </summary>
    public enum MediaProviderRpcDigitalInputFormat
    {
        FORMAT_720p = 0,
        FORMAT_720p30 = 1,
        FORMAT_720p50 = 2,
        FORMAT_720p25 = 3,
        FORMAT_1080p = 4,
        FORMAT_1080p50 = 5,
        FORMAT_1080p30 = 6,
        FORMAT_1080p25 = 7,
        FORMAT_1080p15 = 8,
        FORMAT_1080i = 9,
        FORMAT_1080i50 = 10,
        FORMAT_1600x1200p30 = 11,
        FORMAT_1600x1200p25 = 12,
        FORMAT_2592x1944 = 13,
        FORMAT_3264x2448 = 14,
        FORMAT_3264x2448p30 = 15,
        FORMAT_4128x3096 = 16,
        FORMAT_2096x1744 = 17,
        FORMAT_640x512p60 = 18,
        FORMAT_640x512p50 = 19,
        FORMAT_640x512p30 = 20,
        FORMAT_640x512p25 = 21,
        FORMAT_640x480p60 = 22,
        FORMAT_640x480p50 = 23,
        FORMAT_640x480p30 = 24,
        FORMAT_640x480p25 = 25,
        FORMAT_3840x2160 = 26,
        FORMAT_320x256 = 27,
        FORMAT_3040x2528 = 28,
        FORMAT_960x720 = 29,
        FORMAT_480i = 30,
        FORMAT_576i = 31,
        FORMAT_3840x2160p30 = 32,
        FORMAT_3840x2160p29 = 33,
        FORMAT_3840x2160p25 = 34,
        FORMAT_2048x1536 = 35,
        FORMAT_2048x1536p30 = 36,
        FORMAT_4000x3000 = 37,
        FORMAT_4000x3000p30 = 38,
        FORMAT_4096x3072p30 = 39,
        FORMAT_2688x1512p30 = 40,
        FORMAT_1920x1440p30 = 41,
        FORMAT_3072x3072 = 42,
        FORMAT_2880x2880 = 43,
        FORMAT_2448x2448 = 44,
        FORMAT_2048x2048 = 45,
        FORMAT_1536x1536 = 46,
        FORMAT_2096x1936 = 47,
        FORMAT_1680x1544 = 48,
        FORMAT_4096x2160p30 = 49,
        FORMAT_3840x1440p30 = 50,
        FORMAT_1936x1472p30 = 51,
        FORMAT_1936x1472p60 = 52,
        FORMAT_1408x1056p30 = 53,
        FORMAT_1408x1056p60 = 54,
        FORMAT_1280x1024p30 = 55,
        FORMAT_1280x960p30 = 56,
        FORMAT_1280x960p60 = 57,
        FORMAT_2592x1458 = 58,
        FORMAT_1296x972 = 59
    }
}
