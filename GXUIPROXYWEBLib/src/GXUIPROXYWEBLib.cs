/*
 * Defines the integer enumerations passed across a COM boundary for video compression settings,
 * resolution choices, video usage, signal state and SDK result codes. Every enum except the last
 * carries a GuidAttribute, which fixes its identity in an exported type library so that native
 * callers bind to the same type across builds. Each resolution enum starts at its own base (100,
 * 200, 300, 700, 800, 1000, 1100 and 1200), and they share only the zero NONE member, so a nonzero
 * value on its own shows which resolution enum it came from. The error enums hold negative 32-bit
 * codes, and zero means success.
 */
namespace GXUIPROXYWEBLib {
    
    
    /// <summary>
    /// The GUID string is the enum's COM identity, so changing it makes the enum a different type
    /// to any client already bound to the current value.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("A557BC9D-A1F5-4DAD-87E9-8519D06EE2C9")]
    public enum eGxSiemensMjpegResolution {
        
        /// <summary>
        /// Zero is the default of any unset field of this type, so an uninitialized setting reads
        /// as NONE rather than as a real resolution.
        /// </summary>
        GX_SIEMENSMJPEGRESOLUTION_NONE = 0,
        
        /// <summary>
        /// Members run consecutively from 1000 to 1005, so a new member would take 1006 to stay
        /// inside this block and clear of the 1100 block used by the next enum.
        /// </summary>
        GX_SIEMENSMJPEGRESOLUTION_QCIF = 1000,
        
        GX_SIEMENSMJPEGRESOLUTION_HALFCIF = 1001,
        
        GX_SIEMENSMJPEGRESOLUTION_CIF = 1002,
        
        GX_SIEMENSMJPEGRESOLUTION_HALFD1V = 1003,
        
        GX_SIEMENSMJPEGRESOLUTION_HALFD1H = 1004,
        
        GX_SIEMENSMJPEGRESOLUTION_D1 = 1005,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("915239D7-510F-42C5-9434-0986F7F4DB7B")]
    public enum eGxSiemensMpeg2Resolution {
        
        GX_SIEMENSMPEG2RESOLUTION_NONE = 0,
        
        /// <summary>
        /// The 1100 block mirrors the 1200 block below it name for name at an offset of exactly
        /// 100, e.g. CIF is 1101 here and 1201 there, while the 1000 block above uses a different
        /// set of names.
        /// </summary>
        GX_SIEMENSMPEG2RESOLUTION_QCIF = 1100,
        
        GX_SIEMENSMPEG2RESOLUTION_CIF = 1101,
        
        GX_SIEMENSMPEG2RESOLUTION_2THIRDD1 = 1102,
        
        GX_SIEMENSMPEG2RESOLUTION_3QUARTERD1 = 1103,
        
        GX_SIEMENSMPEG2RESOLUTION_HALFD1H = 1104,
        
        GX_SIEMENSMPEG2RESOLUTION_D1 = 1105,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("4447E38E-C31B-4C1E-8EA2-303705FACBEF")]
    public enum eGxSiemensMpeg4Resolution {
        
        GX_SIEMENSMPEG4RESOLUTION_NONE = 0,
        
        GX_SIEMENSMPEG4RESOLUTION_QCIF = 1200,
        
        GX_SIEMENSMPEG4RESOLUTION_CIF = 1201,
        
        GX_SIEMENSMPEG4RESOLUTION_2THIRDD1 = 1202,
        
        GX_SIEMENSMPEG4RESOLUTION_3QUARTERD1 = 1203,
        
        GX_SIEMENSMPEG4RESOLUTION_HALFD1H = 1204,
        
        GX_SIEMENSMPEG4RESOLUTION_D1 = 1205,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("67E17D3E-68B1-486F-9783-F622A0BA4D10")]
    public enum eGxSignalState {
        
        /// <summary>
        /// UNKNOWN is zero, so a freshly created value reports an unknown state until LOST or
        /// RECOVERED is assigned.
        /// </summary>
        GX_SIGNALSTATE_UNKNOWN = 0,
        
        GX_SIGNALSTATE_LOST = 1,
        
        GX_SIGNALSTATE_RECOVERED = 2,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("9DAA3015-24C5-48DF-A05A-B85CBC13C431")]
    public enum eGxSonyResolution {
        
        GX_SONYRESOLUTION_NONE = 0,
        
        /// <summary>
        /// Each name gives width by height, and the values run from 700 for the largest size,
        /// 640x480, down to 713 for 160x120, so a higher value means a smaller frame within that
        /// range.
        /// </summary>
        GX_SONYRESOLUTION_640x480 = 700,
        
        GX_SONYRESOLUTION_576x432 = 701,
        
        GX_SONYRESOLUTION_544x408 = 702,
        
        GX_SONYRESOLUTION_512x384 = 703,
        
        GX_SONYRESOLUTION_480x360 = 704,
        
        GX_SONYRESOLUTION_448x336 = 705,
        
        GX_SONYRESOLUTION_416x312 = 706,
        
        GX_SONYRESOLUTION_384x288 = 707,
        
        GX_SONYRESOLUTION_352x264 = 708,
        
        GX_SONYRESOLUTION_320x240 = 709,
        
        GX_SONYRESOLUTION_256x192 = 710,
        
        GX_SONYRESOLUTION_224x168 = 711,
        
        GX_SONYRESOLUTION_192x144 = 712,
        
        GX_SONYRESOLUTION_160x120 = 713,
        
        /// <summary>
        /// VIDEO_SPECIFIC at 714 has no dimensions in its name, so ordering by value stops tracking
        /// frame size at this member.
        /// </summary>
        GX_SONYRESOLUTION_VIDEO_SPECIFIC = 714,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("07E19302-1084-47FB-AD93-AFC67FD060F1")]
    public enum eGxStreamingType {
        
        /// <summary>
        /// VES is zero, so an unset streaming type reads as VES.
        /// </summary>
        GX_STREAMINGTYPE_VES = 0,
        
        GX_STREAMINGTYPE_PRG = 1,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("CA11E531-39FF-4ABB-929D-EE51185676B9")]
    public enum eGxVCSMPEG2Resolution {
        
        GX_VCSMPEG2RESOLUTION_NONE = 0,
        
        /// <summary>
        /// Only two nonzero members exist here, 200 and 201.
        /// </summary>
        GX_VCSMPEG2RESOLUTION_CIF = 200,
        
        GX_VCSMPEG2RESOLUTION_4CIF = 201,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("B7BED27E-CBAE-4D59-B163-3E07771A4C2A")]
    public enum eGxVCSMPEG4Resolution {
        
        GX_VCSMPEG4RESOLUTION_NONE = 0,
        
        /// <summary>
        /// This enum uses the block from 300 to 303.
        /// </summary>
        GX_VCSMPEG4RESOLUTION_QCIF = 300,
        
        GX_VCSMPEG4RESOLUTION_CIF = 301,
        
        GX_VCSMPEG4RESOLUTION_2CIF = 302,
        
        GX_VCSMPEG4RESOLUTION_4CIF = 303,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("7052BC03-4684-4CEE-A6DC-BF45022DF86C")]
    public enum eGxVSIPMPEG4Resolution {
        
        GX_VSIPMPEG4RESOLUTION_NONE = 0,
        
        /// <summary>
        /// This is the lowest resolution block, 100 to 107, and it sits below the 200 and 300
        /// blocks of the two enums above.
        /// </summary>
        GX_VSIPMPEG4RESOLUTION_QCIF = 100,
        
        GX_VSIPMPEG4RESOLUTION_CIF = 101,
        
        GX_VSIPMPEG4RESOLUTION_2CIF = 102,
        
        GX_VSIPMPEG4RESOLUTION_2CIFH = 103,
        
        GX_VSIPMPEG4RESOLUTION_2CIFHD1 = 104,
        
        GX_VSIPMPEG4RESOLUTION_4CIF = 105,
        
        GX_VSIPMPEG4RESOLUTION_VGA = 106,
        
        GX_VSIPMPEG4RESOLUTION_2THIRDD1 = 107,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("418104FE-6888-4C30-AD9C-8BC27F8FA937")]
    public enum eGxVidCompGOPStruct {
        
        GX_VIDEOCOMP_MPEG2_GOP_STRUCT_I = 0,
        
        GX_VIDEOCOMP_MPEG2_GOP_STRUCT_IP = 1,
        
        GX_VIDEOCOMP_MPEG2_GOP_STRUCT_IPB = 2,
        
        GX_VIDEOCOMP_MPEG2_GOP_STRUCT_IPBB = 3,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("C0C5091C-838E-4749-8425-C48962D3D238")]
    public enum eGxVidCompInputFilterMode {
        
        /// <summary>
        /// NONE is zero, and LOW, MEDIUM and HIGH follow as 1 to 3, so comparing the numbers orders
        /// the named filter levels.
        /// </summary>
        GX_VIDEOCOMP_INPUTFILTERMODE_NONE = 0,
        
        GX_VIDEOCOMP_INPUTFILTERMODE_LOW = 1,
        
        GX_VIDEOCOMP_INPUTFILTERMODE_MEDIUM = 2,
        
        GX_VIDEOCOMP_INPUTFILTERMODE_HIGH = 3,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("E1057386-513D-4828-B0E4-3E8F4F62EE8E")]
    public enum eGxVidCompRateCtrlMode {
        
        /// <summary>
        /// VARIABLE is zero, so an unset rate control mode reads as variable.
        /// </summary>
        GX_VIDEOCOMP_MPEG2_RATECTRL_VARIABLE = 0,
        
        GX_VIDEOCOMP_MPEG2_RATECTRL_CONSTANT = 1,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("3C755D82-D5EB-48AE-A05D-D1258565AB9A")]
    public enum eGxVideoCompressionType {
        
        /// <summary>
        /// Members run from 0 to 48 with no gaps, so a value outside that range matches no member,
        /// and a cast from int does not check this.
        /// </summary>
        GX_VIDEOCOMPCFGTYPE_NONE = 0,
        
        GX_VIDEOCOMPCFGTYPE_SS_MPEG4 = 1,
        
        GX_VIDEOCOMPCFGTYPE_VCS_MPEG4 = 2,
        
        GX_VIDEOCOMPCFGTYPE_VCS_MPEG2 = 3,
        
        GX_VIDEOCOMPCFGTYPE_AXIS_JPEG = 4,
        
        GX_VIDEOCOMPCFGTYPE_AXIS_MPEG4 = 5,
        
        GX_VIDEOCOMPCFGTYPE_GENERIC_JPEG = 6,
        
        GX_VIDEOCOMPCFGTYPE_GENERIC_MJPEG = 7,
        
        GX_VIDEOCOMPCFGTYPE_GE_MPEG4 = 8,
        
        GX_VIDEOCOMPCFGTYPE_GE_WAVELET = 9,
        
        GX_VIDEOCOMPCFGTYPE_SONY_MJPEG = 10,
        
        GX_VIDEOCOMPCFGTYPE_SONY_MPEG4 = 11,
        
        GX_VIDEOCOMPCFGTYPE_SIM = 12,
        
        GX_VIDEOCOMPCFGTYPE_IPIX_JPEG = 13,
        
        GX_VIDEOCOMPCFGTYPE_SIEMENS_MPEG2 = 14,
        
        GX_VIDEOCOMPCFGTYPE_SIEMENS_MPEG4 = 15,
        
        GX_VIDEOCOMPCFGTYPE_SIEMENS_MJPEG = 16,
        
        GX_VIDEOCOMPCFGTYPE_ACTI_MPEG4 = 17,
        
        GX_VIDEOCOMPCFGTYPE_VIVOTEK_MJPEG = 18,
        
        GX_VIDEOCOMPCFGTYPE_VIVOTEK_MPEG4 = 19,
        
        GX_VIDEOCOMPCFGTYPE_GE_JPEG2000 = 20,
        
        GX_VIDEOCOMPCFGTYPE_MANGODSP_MPEG4 = 21,
        
        GX_VIDEOCOMPCFGTYPE_ARECONT_MJPEG = 22,
        
        GX_VIDEOCOMPCFGTYPE_GENERIC_MPEG4 = 23,
        
        /// <summary>
        /// The same codec recurs under different prefixes; H264 appears at 24, 29, 31, 33, 36, 39,
        /// 42, 45, 47 and 48, so the codec cannot be read from a value range alone.
        /// </summary>
        GX_VIDEOCOMPCFGTYPE_GENERIC_H264 = 24,
        
        GX_VIDEOCOMPCFGTYPE_PANASONIC_MPEG4 = 25,
        
        GX_VIDEOCOMPCFGTYPE_PANASONIC_MJPEG = 26,
        
        GX_VIDEOCOMPCFGTYPE_LANTEDOR_MJPEG = 27,
        
        GX_VIDEOCOMPCFGTYPE_LANTEDOR_MPEG4 = 28,
        
        GX_VIDEOCOMPCFGTYPE_LANTEDOR_H264 = 29,
        
        GX_VIDEOCOMPCFGTYPE_LANTEDOR_CONTAINERSTREAM = 30,
        
        GX_VIDEOCOMPCFGTYPE_AXIS_H264 = 31,
        
        GX_VIDEOCOMPCFGTYPE_DRANETIA_MPEG4 = 32,
        
        GX_VIDEOCOMPCFGTYPE_DRANETIA_H264 = 33,
        
        GX_VIDEOCOMPCFGTYPE_DRANETIA_MJPEG = 34,
        
        GX_VIDEOCOMPCFGTYPE_GENERICPLUS_MPEG4 = 35,
        
        GX_VIDEOCOMPCFGTYPE_GENERICPLUS_H264 = 36,
        
        GX_VIDEOCOMPCFGTYPE_GENERICPLUS_MJPEG = 37,
        
        GX_VIDEOCOMPCFGTYPE_ONVIF_MPEG4 = 38,
        
        GX_VIDEOCOMPCFGTYPE_ONVIF_H264 = 39,
        
        GX_VIDEOCOMPCFGTYPE_ONVIF_MJPEG = 40,
        
        GX_VIDEOCOMPCFGTYPE_PSIA_MPEG4 = 41,
        
        GX_VIDEOCOMPCFGTYPE_PSIA_H264 = 42,
        
        GX_VIDEOCOMPCFGTYPE_PSIA_MJPEG = 43,
        
        GX_VIDEOCOMPCFGTYPE_IQEYE_MPEG4 = 44,
        
        GX_VIDEOCOMPCFGTYPE_IQEYE_H264 = 45,
        
        GX_VIDEOCOMPCFGTYPE_IQEYE_MJPEG = 46,
        
        GX_VIDEOCOMPCFGTYPE_SONY_H264 = 47,
        
        GX_VIDEOCOMPCFGTYPE_ARECONT_H264 = 48,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("0025DB53-663A-48C7-B3FD-19DFDB75866D")]
    public enum eGxVideoObjectType {
        
        /// <summary>
        /// No member has the value zero, so a default or unset value of this type holds 0, which
        /// matches none of the four named members.
        /// </summary>
        GX_VIDEOTYPEOBJECT_SIMPLE = 1,
        
        GX_VIDEOTYPEOBJECT_MAIN = 2,
        
        GX_VIDEOTYPEOBJECT_CORE = 3,
        
        GX_VIDEOTYPEOBJECT_ADVANCEDSIMPLE = 4,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("AA99DCFE-0AF1-4AB3-A889-F9B423D4430B")]
    public enum eGxVideoUsage {
        
        GX_VIDEOUSAGE_LIVE = 0,
        
        GX_VIDEOUSAGE_ARCHIVING = 1,
        
        GX_VIDEOUSAGE_REMOTE = 2,
        
        GX_VIDEOUSAGE_LOWRES = 3,
        
        GX_VIDEOUSAGE_HIGHRES = 4,
        
        /// <summary>
        /// LAST is 5, which equals the count of the usages 0 to 4 above it, and it is not one of
        /// them.
        /// </summary>
        GX_VIDEOUSAGE_LAST = 5,
        
        /// <summary>
        /// AUTOMATIC and UNDEFINED sit at 254 and 255, apart from the 0 to 5 run, so every member
        /// fits in one byte.
        /// </summary>
        GX_VIDEOUSAGE_AUTOMATIC = 254,
        
        GX_VIDEOUSAGE_UNDEFINED = 255,
    }
    
    [System.Runtime.InteropServices.GuidAttribute("41F76C6E-7A12-4769-B708-24D5D9B0172C")]
    public enum eGxVivotekResolution {
        
        GX_VIVOTEKRESOLUTION_NONE = 0,
        
        /// <summary>
        /// Values 800 to 809 start with the two 704-wide sizes. After those, each smaller size
        /// appears twice: first with an x2 suffix, then without it. For example, 352x288x2 is 802
        /// and 352x288 is 803.
        /// </summary>
        GX_VIVOTEKRESOLUTION_704x576 = 800,
        
        GX_VIVOTEKRESOLUTION_704x480 = 801,
        
        GX_VIVOTEKRESOLUTION_352x288x2 = 802,
        
        GX_VIVOTEKRESOLUTION_352x288 = 803,
        
        GX_VIVOTEKRESOLUTION_352x240x2 = 804,
        
        GX_VIVOTEKRESOLUTION_352x240 = 805,
        
        GX_VIVOTEKRESOLUTION_176x144x2 = 806,
        
        GX_VIVOTEKRESOLUTION_176x144 = 807,
        
        GX_VIVOTEKRESOLUTION_176x120x2 = 808,
        
        GX_VIVOTEKRESOLUTION_176x120 = 809,
    }
    
    /// <summary>
    /// Zero is success and every failure code is below zero, so a less-than-zero test separates
    /// failures from success.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("4047001D-2A43-480B-8A6A-D08928CA25D6")]
    public enum eSDKErrorCode {
        
        SDK_ERROR_SUCCESS = 0,
        
        /// <summary>
        /// This code, -2147024809, lies outside the run of the other failure codes, which all fall
        /// between -2147221484 and -2147221062.
        /// </summary>
        SCRIPT_INVALID_ARGUMENT_TYPE = -2147024809,
        
        SDK_ERROR = -2147221484,
        
        /// <summary>
        /// FATAL_ERROR through FATAL_ERROR_LAST spans 100 codes, from -2147221384 to -2147221285,
        /// and SCRIPT_ERROR begins at the next value, -2147221284.
        /// </summary>
        FATAL_ERROR = -2147221384,
        
        FATAL_ERROR_LAST = -2147221285,
        
        SCRIPT_ERROR = -2147221284,
        
        /// <summary>
        /// SCRIPT_ERROR through SCRIPT_ERROR_LAST spans 200 codes. From OMNISTATUS_ERROR at
        /// -2147221084 onward, each member is one above the one before it.
        /// </summary>
        SCRIPT_ERROR_LAST = -2147221085,
        
        OMNISTATUS_ERROR = -2147221084,
        
        SDK_INVALID_ENTITY = -2147221083,
        
        SDK_REQUEST_UNSUPPORTED = -2147221082,
        
        SDK_NETWORK_ERROR = -2147221081,
        
        SDK_SERVER_NOT_FOUND = -2147221080,
        
        SDK_SERVER_NOT_RUNNING = -2147221079,
        
        SDK_SERVER_NOT_SAME_VERSION = -2147221078,
        
        SDK_SERVER_INVALID_LICENSE = -2147221077,
        
        SDK_SERVER_LICENSE_OVERLOAD = -2147221076,
        
        SDK_LOGIN_BAD_USERNAME_PASSWORD = -2147221075,
        
        SDK_LOGIN_ACCESS_DENIED = -2147221074,
        
        SDK_GENERAL_ERROR = -2147221073,
        
        SDK_FEDERATION_LOGIN_FAILED = -2147221072,
        
        SDK_LOGIN_ACCESSDENIED_NOCOVERAGE = -2147221071,
        
        SDK_TOO_MANY_QUERIES = -2147221070,
        
        SDK_ACTIVEDIRECTORY_BAD_CREDENTIAL = -2147221069,
        
        SDK_ACTIVEDIRECTORY_UNAVAILABLE = -2147221068,
        
        SDK_SERVER_LICENSE_EXPIRING = -2147221067,
        
        SDK_LOGIN_ACCESSDENIED_USER_INACTIVE = -2147221066,
        
        SDK_LOGIN_ACCESSDENIED_NEED_SUPEPRIVAREN = -2147221065,
        
        SDK_LOGIN_PASSWORD_EXPIRING = -2147221064,
        
        SDK_LOGIN_ACCESSDENIED_PASSWORD_EXPIRED = -2147221063,
        
        /// <summary>
        /// This is the highest code in the run, so a code added after it would take -2147221061 to
        /// continue the sequence.
        /// </summary>
        SDK_USER_PASSWORD_CANNOT_BE_REUSED = -2147221062,
    }
    
    /// <summary>
    /// This enum has the same members and values as the GUID-tagged error enum above, one for one,
    /// but no GuidAttribute, so a cast through int between the two keeps each code's name.
    /// </summary>
    public enum etagSDKErrorCode {
        
        SDK_ERROR_SUCCESS = 0,
        
        SCRIPT_INVALID_ARGUMENT_TYPE = -2147024809,
        
        SDK_ERROR = -2147221484,
        
        FATAL_ERROR = -2147221384,
        
        FATAL_ERROR_LAST = -2147221285,
        
        SCRIPT_ERROR = -2147221284,
        
        SCRIPT_ERROR_LAST = -2147221085,
        
        OMNISTATUS_ERROR = -2147221084,
        
        SDK_INVALID_ENTITY = -2147221083,
        
        SDK_REQUEST_UNSUPPORTED = -2147221082,
        
        SDK_NETWORK_ERROR = -2147221081,
        
        SDK_SERVER_NOT_FOUND = -2147221080,
        
        SDK_SERVER_NOT_RUNNING = -2147221079,
        
        SDK_SERVER_NOT_SAME_VERSION = -2147221078,
        
        SDK_SERVER_INVALID_LICENSE = -2147221077,
        
        SDK_SERVER_LICENSE_OVERLOAD = -2147221076,
        
        SDK_LOGIN_BAD_USERNAME_PASSWORD = -2147221075,
        
        SDK_LOGIN_ACCESS_DENIED = -2147221074,
        
        SDK_GENERAL_ERROR = -2147221073,
        
        SDK_FEDERATION_LOGIN_FAILED = -2147221072,
        
        SDK_LOGIN_ACCESSDENIED_NOCOVERAGE = -2147221071,
        
        SDK_TOO_MANY_QUERIES = -2147221070,
        
        SDK_ACTIVEDIRECTORY_BAD_CREDENTIAL = -2147221069,
        
        SDK_ACTIVEDIRECTORY_UNAVAILABLE = -2147221068,
        
        SDK_SERVER_LICENSE_EXPIRING = -2147221067,
        
        SDK_LOGIN_ACCESSDENIED_USER_INACTIVE = -2147221066,
        
        SDK_LOGIN_ACCESSDENIED_NEED_SUPEPRIVAREN = -2147221065,
        
        SDK_LOGIN_PASSWORD_EXPIRING = -2147221064,
        
        SDK_LOGIN_ACCESSDENIED_PASSWORD_EXPIRED = -2147221063,
        
        SDK_USER_PASSWORD_CANNOT_BE_REUSED = -2147221062,
    }
}
