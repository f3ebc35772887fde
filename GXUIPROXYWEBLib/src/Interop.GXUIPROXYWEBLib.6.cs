/*
 * Defines the integer code sets used on the COM interop surface of this library: alarm and
 * recording states, application and entity kinds, device extension kinds, license options, PTZ
 * commands and the encoding settings of video sources. There are no methods and no shared state.
 * Each enum only names fixed numbers that cross the interop boundary as plain ints, so the number,
 * not the member name, is what the other side sees. Several enums end in a sentinel such as LAST
 * or MAX. The per-make resolution enums each keep their values inside their own numeric band.
 */
namespace GXUIPROXYWEBLib {
    /// <summary>
    /// The GuidAttribute gives the enum a fixed identity in the COM type library. Editing the GUID,
    /// or renumbering any member below, changes what existing COM callers see even though the C#
    /// source still compiles.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("9838C99D-37FB-4333-A073-9CEC235D2DC3")]
    public enum eGxAlarmStatus {
        
        /// <summary>
        /// Zero is ACTIVE, so default(eGxAlarmStatus), or an uninitialized field, reads as an
        /// active alarm rather than as "no status".
        /// </summary>
        E_GXALARMSTATUS_ACTIVE = 0,
        
        E_GXALARMSTATUS_SNOOZE = 1,
        
        E_GXALARMSTATUS_FORWARDED = 2,
        
        E_GXALARMSTATUS_ACKED = 3,
        
        E_GXALARMSTATUS_DELETED = 4,
        
        E_GXALARMSTATUS_TEXT = 5,
        
        /// <summary>
        /// LAST is 255, not 6, so it is not a count of the six real states. Casting any int from 6
        /// to 254 to this enum gives a value with no name, and Enum.IsDefined returns false for it.
        /// </summary>
        E_GXALARMSTATUS_LAST = 255,
    }

    [System.Runtime.InteropServices.GuidAttribute("A99D247B-3843-4A74-A8E1-D9ADBAA95C39")]
    public enum eGxAppType {
        
        /// <summary>
        /// NONE takes 0, so the kinds run 1 to 27, and LAST = 28 is one past the highest real kind.
        /// A loop from 0 to below LAST visits all 28 values, NONE included.
        /// </summary>
        GX_APPTYPE_NONE = 0,
        
        GX_APPTYPE_DIRECTORY = 1,
        
        GX_APPTYPE_CONFIGTOOL = 2,
        
        GX_APPTYPE_MONITOR = 3,
        
        GX_APPTYPE_ARCHIVEPLAYER = 4,
        
        GX_APPTYPE_WEBVIEWER = 5,
        
        GX_APPTYPE_SDK = 6,
        
        GX_APPTYPE_INTERNETGATEWAY = 7,
        
        GX_APPTYPE_VSIPARCHIVER = 8,
        
        GX_APPTYPE_RESTOREARCHIVER = 9,
        
        GX_APPTYPE_REMOTESITEARCHIVER = 10,
        
        GX_APPTYPE_OMNICASTSERVER = 11,
        
        GX_APPTYPE_VIRTUALMATRIX = 12,
        
        GX_APPTYPE_GFOSDIRECTORYREPLICATOR = 13,
        
        GX_APPTYPE_WEBMONITOR = 14,
        
        GX_APPTYPE_WEBARCHIVEPLAYER = 15,
        
        GX_APPTYPE_CECLIENT = 16,
        
        GX_APPTYPE_MACROEDITOR = 17,
        
        GX_APPTYPE_SCRIPTPROXY = 18,
        
        GX_APPTYPE_MACROWIZARD = 19,
        
        GX_APPTYPE_SDKVIDEOSTREAM = 20,
        
        GX_APPTYPE_MEDIAGATEWAY = 21,
        
        GX_APPTYPE_VMSCRIPTMGR = 22,
        
        GX_APPTYPE_ARCHIVERSIMULATOR = 23,
        
        GX_APPTYPE_METADATAENGINE = 24,
        
        GX_APPTYPE_FEDERATION = 25,
        
        GX_APPTYPE_SYNERGIS = 26,
        
        GX_APPTYPE_SDKFEDGATEWAY = 27,
        
        /// <summary>
        /// Keep LAST equal to the highest kind plus one when a kind is appended, for example 29
        /// after a new kind 28, or loops bounded by it will skip the new entry.
        /// </summary>
        GX_APPTYPE_LAST = 28,
    }

    [System.Runtime.InteropServices.GuidAttribute("77FEEAF4-95C7-40AA-8054-3E17D23B2FD7")]
    public enum eGxArecontResolution {
        
        /// <summary>
        /// NONE is 0, while the real Arecont sizes start at 1600. Each camera make's resolution
        /// enum uses its own band of values (Axis 400s, GE 500s, Panasonic 1300s, Lantedor 1400s,
        /// Arecont 1600s, Dranetia 1700s), so a bare integer can still be traced to its make. A new
        /// Arecont size belongs at 1611 or above, inside this band.
        /// </summary>
        GX_ARECONTVIDEORESOLUTION_NONE = 0,
        
        /// <summary>
        /// The 11 sizes are contiguous from 1600 to 1610, so a value v in that range maps to index
        /// v - 1600 in a table of these sizes.
        /// </summary>
        GX_ARECONTVIDEORESOLUTION_640x480 = 1600,
        
        GX_ARECONTVIDEORESOLUTION_800x600 = 1601,
        
        GX_ARECONTVIDEORESOLUTION_1024x768 = 1602,
        
        GX_ARECONTVIDEORESOLUTION_1280x960 = 1603,
        
        GX_ARECONTVIDEORESOLUTION_1280x1024 = 1604,
        
        GX_ARECONTVIDEORESOLUTION_1296x968 = 1605,
        
        GX_ARECONTVIDEORESOLUTION_1600x1200 = 1606,
        
        GX_ARECONTVIDEORESOLUTION_2040x1530 = 1607,
        
        GX_ARECONTVIDEORESOLUTION_2048x1536 = 1608,
        
        GX_ARECONTVIDEORESOLUTION_2592x1944 = 1609,
        
        /// <summary>
        /// 1609 and 1610 are distinct codes for frames 2592 and 2596 pixels wide with the same
        /// height of 1944, so the two must not be merged or treated as equal.
        /// </summary>
        GX_ARECONTVIDEORESOLUTION_2596x1944 = 1610,
    }

    [System.Runtime.InteropServices.GuidAttribute("E9AF2DAA-4BB2-42DE-BB04-B3CF8EAFD0F9")]
    public enum eGxAxisResolution {
        
        /// <summary>
        /// NONE is 0 and the real sizes start at 400, so a zeroed value is always NONE and never a
        /// valid size.
        /// </summary>
        GX_AXISRESOLUTION_NONE = 0,
        
        /// <summary>
        /// The 400 band opens with named formats at 400 to 405 before the explicit width-by-height
        /// sizes from 406 on. Later sizes are appended in no size order, for example 1920x1080 at
        /// 441 after 640x480_CROP at 440.
        /// </summary>
        GX_AXISRESOLUTION_QCIF = 400,
        
        GX_AXISRESOLUTION_CIF = 401,
        
        GX_AXISRESOLUTION_2CIF = 402,
        
        GX_AXISRESOLUTION_4CIF = 403,
        
        GX_AXISRESOLUTION_VGA = 404,
        
        GX_AXISRESOLUTION_2CIFEXP = 405,
        
        /// <summary>
        /// Each explicit size has exactly one code, so comparing codes compares frame sizes only
        /// inside this enum. The same dimensions in another make's enum carry a different number,
        /// for example 640x480 is 416 here and 1600 in the 1600 band.
        /// </summary>
        GX_AXISRESOLUTION_160x120 = 406,
        
        GX_AXISRESOLUTION_176x120 = 407,
        
        GX_AXISRESOLUTION_176x144 = 408,
        
        GX_AXISRESOLUTION_192x144 = 409,
        
        GX_AXISRESOLUTION_240x180 = 410,
        
        GX_AXISRESOLUTION_320x240 = 411,
        
        GX_AXISRESOLUTION_352x240 = 412,
        
        GX_AXISRESOLUTION_352x288 = 413,
        
        GX_AXISRESOLUTION_384x288 = 414,
        
        GX_AXISRESOLUTION_480x360 = 415,
        
        GX_AXISRESOLUTION_640x480 = 416,
        
        GX_AXISRESOLUTION_704x240 = 417,
        
        GX_AXISRESOLUTION_704x240x2 = 418,
        
        GX_AXISRESOLUTION_704x288 = 419,
        
        GX_AXISRESOLUTION_704x288x2 = 420,
        
        GX_AXISRESOLUTION_704x480 = 421,
        
        GX_AXISRESOLUTION_704x576 = 422,
        
        GX_AXISRESOLUTION_768x576 = 423,
        
        GX_AXISRESOLUTION_640x360 = 424,
        
        GX_AXISRESOLUTION_1280x720 = 425,
        
        GX_AXISRESOLUTION_1280x960 = 426,
        
        GX_AXISRESOLUTION_1280x1024 = 427,
        
        GX_AXISRESOLUTION_800x600 = 428,
        
        GX_AXISRESOLUTION_1024x768 = 429,
        
        GX_AXISRESOLUTION_1600x1200 = 430,
        
        GX_AXISRESOLUTION_160x90 = 431,
        
        GX_AXISRESOLUTION_240x135 = 432,
        
        GX_AXISRESOLUTION_320x180 = 433,
        
        GX_AXISRESOLUTION_480x270 = 434,
        
        GX_AXISRESOLUTION_800x450 = 435,
        
        GX_AXISRESOLUTION_1024x576 = 436,
        
        GX_AXISRESOLUTION_1600x900 = 437,
        
        /// <summary>
        /// Codes 438 to 440 add crop variants of sizes that also exist without cropping. For
        /// example, 800x600 is 428 plain and 439 cropped, so code that maps a code to pixel
        /// dimensions gets the same size from two codes.
        /// </summary>
        GX_AXISRESOLUTION_1024x768_CROPONLY = 438,
        
        GX_AXISRESOLUTION_800x600_CROP = 439,
        
        GX_AXISRESOLUTION_640x480_CROP = 440,
        
        GX_AXISRESOLUTION_1920x1080 = 441,
        
        GX_AXISRESOLUTION_160x100 = 442,
        
        GX_AXISRESOLUTION_320x200 = 443,
        
        GX_AXISRESOLUTION_480x300 = 444,
        
        GX_AXISRESOLUTION_640x400 = 445,
        
        GX_AXISRESOLUTION_800x500 = 446,
        
        GX_AXISRESOLUTION_1024x640 = 447,
        
        GX_AXISRESOLUTION_1280x800 = 448,
    }

    [System.Runtime.InteropServices.GuidAttribute("78EB0738-C907-495E-A165-9CAAF3D2351D")]
    public enum eGxBitRateMode {
        
        /// <summary>
        /// VARIABLE is 0 and therefore the value of an uninitialized eGxBitRateMode.
        /// </summary>
        GX_BITRATEMODE_VARIABLE = 0,
        
        GX_BITRATEMODE_CONSTANT = 1,
    }

    [System.Runtime.InteropServices.GuidAttribute("0C0F1636-5B72-4C3A-B5DB-6BF50B6A6227")]
    public enum eGxBitRateModePriority {
        
        /// <summary>
        /// Numbering starts at 1, so default(eGxBitRateModePriority) is 0, which names no member. A
        /// zeroed field holds an undefined value rather than NONE.
        /// </summary>
        GX_BITRATEMODE_PRIORITY_NONE = 1,
        
        GX_BITRATEMODE_PRIORITY_FRAMERATE = 2,
        
        GX_BITRATEMODE_PRIORITY_IMAGEQUALITY = 3,
    }

    [System.Runtime.InteropServices.GuidAttribute("5415F3A5-322E-4239-8678-E7D0D784531E")]
    public enum eGxCompressionMode {
        
        /// <summary>
        /// The values 1, 2 and 4 are powers of two, but the enum carries no [Flags] attribute, and
        /// neither 0 nor the combination 3 has a name. ToString on such values prints the bare
        /// number.
        /// </summary>
        GX_VIDEOCOMP_COMPMODE_SM4 = 1,
        
        GX_VIDEOCOMP_COMPMODE_MPEG4 = 2,
        
        GX_VIDEOCOMP_COMPMODE_MPEG4_ASP = 4,
    }

    [System.Runtime.InteropServices.GuidAttribute("C46A13F2-C6AD-42AC-891D-7D4B27B4E9B9")]
    public enum eGxEntityType {
        
        /// <summary>
        /// FIRST and VIDEODECODER share 0, so they are aliases of the same value. Enum.ToString and
        /// Enum.GetName on 0 may return either name, so code must compare values, not names.
        /// </summary>
        GX_ENTITY_FIRST = 0,
        
        /// <summary>
        /// Entity kinds from 0 to 58 are contiguous, so a kind can index an array sized by
        /// GX_ENTITY_LAST.
        /// </summary>
        GX_ENTITY_VIDEODECODER = 0,
        
        GX_ENTITY_VIDEOENCODER = 1,
        
        GX_ENTITY_SERIALPORT = 2,
        
        GX_ENTITY_AUDIODECODER = 3,
        
        GX_ENTITY_AUDIOENCODER = 4,
        
        GX_ENTITY_PTZMOTOR = 5,
        
        GX_ENTITY_IOCARD = 6,
        
        GX_ENTITY_GROUP = 7,
        
        GX_ENTITY_USER = 8,
        
        GX_ENTITY_APPLICATION = 9,
        
        GX_ENTITY_PTZCONTROL = 10,
        
        GX_ENTITY_UNIT = 11,
        
        GX_ENTITY_INPUTPIN = 12,
        
        GX_ENTITY_OUTPUTPIN = 13,
        
        GX_ENTITY_SCHEDULE = 14,
        
        GX_ENTITY_CUSTOMEVENTACTION = 15,
        
        GX_ENTITY_SOFTVIDEODECODER = 16,
        
        GX_ENTITY_SOFTAUDIODECODER = 17,
        
        GX_ENTITY_SOFTAUDIOENCODER = 18,
        
        GX_ENTITY_GFOSDIRECTORY = 19,
        
        GX_ENTITY_GFOSAPPLICATION = 20,
        
        GX_ENTITY_VMSCRIPT = 21,
        
        GX_ENTITY_ALARM = 22,
        
        GX_ENTITY_VMSEQUENCE = 23,
        
        GX_ENTITY_VMSCHEDULE = 24,
        
        GX_ENTITY_VMKEYBOARD = 25,
        
        GX_ENTITY_VMMONITORGROUP = 26,
        
        GX_ENTITY_BACKUPSET = 27,
        
        GX_ENTITY_PLAYBACKENCODER = 28,
        
        GX_ENTITY_ENCODERARCHIVES = 29,
        
        GX_ENTITY_SOFTSERIAL = 30,
        
        GX_ENTITY_VMSEQUENCE_SINGLEUSER = 31,
        
        GX_ENTITY_URL = 32,
        
        GX_ENTITY_HWMATRIX = 33,
        
        GX_ENTITY_VIRTUALCAMERA = 34,
        
        GX_ENTITY_CAMERAGROUP = 35,
        
        GX_ENTITY_USERGROUP = 36,
        
        GX_ENTITY_LAYOUTCONFIG = 37,
        
        GX_ENTITY_REDUNDANTARCHIVES = 38,
        
        GX_ENTITY_COVERAGE = 39,
        
        GX_ENTITY_LIVEVIEWER_KEYBOARD = 40,
        
        GX_ENTITY_VMACCESSCONTROL = 41,
        
        GX_ENTITY_METADATA = 42,
        
        GX_ENTITY_CLIENTPLUGIN = 43,
        
        GX_ENTITY_SERVERPLUGIN = 44,
        
        GX_ENTITY_UNITPLAYBACK = 45,
        
        GX_ENTITY_ARCHIVED_ENCODER = 46,
        
        GX_ENTITY_METADATASERVERPLUGIN = 47,
        
        GX_ENTITY_VIDEOOVERLAYTX = 48,
        
        GX_ENTITY_VIDEOOVERLAYRX = 49,
        
        GX_ENTITY_RESTORESET = 50,
        
        GX_ENTITY_FEDGATEWAY = 51,
        
        GX_ENTITY_REFERENCE_ARCHIVER = 52,
        
        GX_ENTITY_VIDEOSTREAM = 53,
        
        GX_ENTITY_EVENT_CLIENT = 54,
        
        GX_ENTITY_FISHEYEVIDEOENCODER = 55,
        
        GX_ENTITY_CAMERAVIEW = 56,
        
        GX_ENTITY_VIRTUAL_ANALOG_MONITOR = 57,
        
        GX_ENTITY_VIDEOANALYTICS = 58,
        
        /// <summary>
        /// LAST is 59, one past the last real kind at 58, so iterating 0 up to below LAST visits
        /// all 59 kinds. Appending a kind at 59 requires moving LAST to 60.
        /// </summary>
        GX_ENTITY_LAST = 59,
        
        /// <summary>
        /// NONE is 254, outside the 0 to LAST range, so a range check of 0 &lt;= v &lt; LAST
        /// rejects it. Because 0 is a real kind, this value, not zero, marks "no entity".
        /// </summary>
        GX_ENTITY_NONE = 254,
    }

    [System.Runtime.InteropServices.GuidAttribute("14FCB3FE-40BD-40F5-AEC6-3CBCA478A6B6")]
    public enum eGxExtensionType {
        
        /// <summary>
        /// The codes are sparse: 2, 5, 10 to 13, 15, 16, 18 to 20 and 25 have no member. The
        /// numbers suit only lookups by value, not use as a dense array index, and casting a
        /// missing code yields an unnamed value.
        /// </summary>
        GX_EXTENSIONTYPE_VERINT = 1,
        
        GX_EXTENSIONTYPE_BOSCH = 3,
        
        GX_EXTENSIONTYPE_AXIS = 4,
        
        GX_EXTENSIONTYPE_GENERIC = 6,
        
        GX_EXTENSIONTYPE_GE = 7,
        
        GX_EXTENSIONTYPE_SONY = 8,
        
        GX_EXTENSIONTYPE_GEDVMRE = 9,
        
        GX_EXTENSIONTYPE_ACTI = 14,
        
        GX_EXTENSIONTYPE_VIVOTEK = 17,
        
        GX_EXTENSIONTYPE_ARECONT = 21,
        
        GX_EXTENSIONTYPE_PANASONIC = 22,
        
        GX_EXTENSIONTYPE_GECAMPLUSIP = 23,
        
        GX_EXTENSIONTYPE_GEMEGAPIXEL = 24,
        
        GX_EXTENSIONTYPE_OPENVIDEO = 26,
        
        GX_EXTENSIONTYPE_AUTOVU = 27,
        
        GX_EXTENSIONTYPE_GECAMPLUS2IP = 28,
        
        GX_EXTENSIONTYPE_DRANETIA = 29,
        
        GX_EXTENSIONTYPE_OPTELECOM = 30,
        
        GX_EXTENSIONTYPE_GENERICPLUS = 31,
        
        GX_EXTENSIONTYPE_ONVIF = 32,
        
        GX_EXTENSIONTYPE_PSIA = 33,
        
        GX_EXTENSIONTYPE_IQEYE = 34,
    }

    [System.Runtime.InteropServices.GuidAttribute("7C7C3580-29EC-4D33-8D9B-F43F332C53F7")]
    public enum eGxGEMPEG4Resolution {
        
        /// <summary>
        /// The 500 band holds only three named formats, 500 to 502. NONE at 0 sits outside the band
        /// like in the other resolution enums.
        /// </summary>
        GX_GEMPEG4RESOLUTION_NONE = 0,
        
        GX_GEMPEG4RESOLUTION_CIF = 500,
        
        GX_GEMPEG4RESOLUTION_2CIF = 501,
        
        GX_GEMPEG4RESOLUTION_D1 = 502,
    }

    [System.Runtime.InteropServices.GuidAttribute("F2B6438B-18C3-445C-A85F-D876C8C8B8C9")]
    public enum eGxLantedorResolution {
        
        GX_LANTEDORVIDEORESOLUTION_NONE = 0,
        
        /// <summary>
        /// The Lantedor band runs from 1400 to 1454 and mixes explicit sizes with named formats
        /// (QCIF, CIF, D1). Some sizes are appended out of size order, so order carries no meaning.
        /// </summary>
        GX_LANTEDORVIDEORESOLUTION_160x120 = 1400,
        
        /// <summary>
        /// Codes rise by one from 1400 to 1454 with no gaps, so the band holds 55 sizes, and the
        /// next new size belongs at 1455.
        /// </summary>
        GX_LANTEDORVIDEORESOLUTION_240x180 = 1401,
        
        GX_LANTEDORVIDEORESOLUTION_320x240 = 1402,
        
        GX_LANTEDORVIDEORESOLUTION_480x360 = 1403,
        
        GX_LANTEDORVIDEORESOLUTION_640x480 = 1404,
        
        GX_LANTEDORVIDEORESOLUTION_768x576 = 1405,
        
        GX_LANTEDORVIDEORESOLUTION_800x600 = 1406,
        
        GX_LANTEDORVIDEORESOLUTION_960x720 = 1407,
        
        GX_LANTEDORVIDEORESOLUTION_1024x768 = 1408,
        
        GX_LANTEDORVIDEORESOLUTION_1280x960 = 1409,
        
        GX_LANTEDORVIDEORESOLUTION_1600x1200 = 1410,
        
        GX_LANTEDORVIDEORESOLUTION_2040x1530 = 1411,
        
        GX_LANTEDORVIDEORESOLUTION_2596x1944 = 1412,
        
        GX_LANTEDORVIDEORESOLUTION_QCIF = 1413,
        
        GX_LANTEDORVIDEORESOLUTION_CIF = 1414,
        
        GX_LANTEDORVIDEORESOLUTION_2CIF = 1415,
        
        GX_LANTEDORVIDEORESOLUTION_4CIF = 1416,
        
        GX_LANTEDORVIDEORESOLUTION_VGA = 1417,
        
        GX_LANTEDORVIDEORESOLUTION_160x90 = 1418,
        
        GX_LANTEDORVIDEORESOLUTION_240x135 = 1419,
        
        GX_LANTEDORVIDEORESOLUTION_320x180 = 1420,
        
        GX_LANTEDORVIDEORESOLUTION_480x270 = 1421,
        
        GX_LANTEDORVIDEORESOLUTION_640x360 = 1422,
        
        GX_LANTEDORVIDEORESOLUTION_800x450 = 1423,
        
        GX_LANTEDORVIDEORESOLUTION_1024x576 = 1424,
        
        GX_LANTEDORVIDEORESOLUTION_1280x720 = 1425,
        
        GX_LANTEDORVIDEORESOLUTION_1600x900 = 1426,
        
        /// <summary>
        /// Codes 1427 to 1430 add a second family of sizes after the 16:9 run ending at 1426, so
        /// neighboring codes need not share an aspect ratio.
        /// </summary>
        GX_LANTEDORVIDEORESOLUTION_180x120 = 1427,
        
        GX_LANTEDORVIDEORESOLUTION_360x240 = 1428,
        
        GX_LANTEDORVIDEORESOLUTION_720x480 = 1429,
        
        GX_LANTEDORVIDEORESOLUTION_752x480 = 1430,
        
        GX_LANTEDORVIDEORESOLUTION_176x120 = 1431,
        
        GX_LANTEDORVIDEORESOLUTION_176x144 = 1432,
        
        GX_LANTEDORVIDEORESOLUTION_192x144 = 1433,
        
        GX_LANTEDORVIDEORESOLUTION_352x240 = 1434,
        
        GX_LANTEDORVIDEORESOLUTION_352x288 = 1435,
        
        GX_LANTEDORVIDEORESOLUTION_384x288 = 1436,
        
        GX_LANTEDORVIDEORESOLUTION_704x240 = 1437,
        
        GX_LANTEDORVIDEORESOLUTION_704x288 = 1438,
        
        GX_LANTEDORVIDEORESOLUTION_704x480 = 1439,
        
        GX_LANTEDORVIDEORESOLUTION_704x576 = 1440,
        
        GX_LANTEDORVIDEORESOLUTION_1280x1024 = 1441,
        
        GX_LANTEDORVIDEORESOLUTION_D1 = 1442,
        
        /// <summary>
        /// Codes 1443 to 1450 step down in size, 576x432 to 224x168, all at 4:3.
        /// </summary>
        GX_LANTEDORVIDEORESOLUTION_576x432 = 1443,
        
        GX_LANTEDORVIDEORESOLUTION_544x408 = 1444,
        
        GX_LANTEDORVIDEORESOLUTION_512x384 = 1445,
        
        GX_LANTEDORVIDEORESOLUTION_448x336 = 1446,
        
        GX_LANTEDORVIDEORESOLUTION_416x312 = 1447,
        
        GX_LANTEDORVIDEORESOLUTION_352x264 = 1448,
        
        GX_LANTEDORVIDEORESOLUTION_256x192 = 1449,
        
        GX_LANTEDORVIDEORESOLUTION_224x168 = 1450,
        
        GX_LANTEDORVIDEORESOLUTION_1920x1080 = 1451,
        
        GX_LANTEDORVIDEORESOLUTION_2048x1536 = 1452,
        
        GX_LANTEDORVIDEORESOLUTION_2560x1920 = 1453,
        
        /// <summary>
        /// 1454 is the last code in the band. Its 1280x320 frame is 4:1, unlike every other entry
        /// here.
        /// </summary>
        GX_LANTEDORVIDEORESOLUTION_1280x320 = 1454,
    }

    [System.Runtime.InteropServices.GuidAttribute("E9041A2D-0041-42E3-A0F2-C0AF03D52A41")]
    public enum eGxLicenseOptions {
        
        /// <summary>
        /// The 22 options run from 0 to 21 with no gaps and no sentinel member, so the option count
        /// is not stored in the enum and must change by hand if an option is appended.
        /// </summary>
        GX_LICENSE_WEB_CLIENT = 0,
        
        GX_LICENSE_HTML_MAP = 1,
        
        GX_LICENSE_RESTORE_BACKUP = 2,
        
        GX_LICENSE_AUDIO = 3,
        
        GX_LICENSE_INSTANT_REPLAY = 4,
        
        GX_LICENSE_KEYBOARD = 5,
        
        GX_LICENSE_MACRO = 6,
        
        GX_LICENSE_SEQUENCE = 7,
        
        GX_LICENSE_SSL = 8,
        
        GX_LICENSE_DATABASE_REPORTING = 9,
        
        GX_LICENSE_TIMEZONE = 10,
        
        GX_LICENSE_ALARM_MANAGEMENT = 11,
        
        GX_LICENSE_PLAYBACK_ON_ALARM = 12,
        
        GX_LICENSE_STILLIMAGE_ON_ALARM = 13,
        
        GX_LICENSE_FAIL_OVER_ARCHIVER = 14,
        
        GX_LICENSE_REDUNDANT_ARCHIVING = 15,
        
        GX_LICENSE_LOCAL_ARCHIVING = 16,
        
        GX_LICENSE_BLOCK_CAMERA = 17,
        
        GX_LICENSE_FAILOVERMATRIX = 18,
        
        GX_LICENSE_ACTIVEDIRECTORY = 19,
        
        GX_LICENSE_FAILOVERMETADATA = 20,
        
        GX_LICENSE_METADATAENGINE = 21,
    }

    [System.Runtime.InteropServices.GuidAttribute("AD0BFB45-9225-4BB3-985F-FCAF619C60A5")]
    public enum eGxMPEG4ProfileLevel {
        
        /// <summary>
        /// In hex, the values group by profile in the high nibble and level in the low nibble. SP
        /// is 0x0_, CP is 0x2_ (33 = 0x21), MP is 0x3_ (50 = 0x32) and ASP is 0xF_ (240 = 0xF0).
        /// SP_L0 is the exception at 0x08 rather than 0x00, so it sorts after SP_L3 by value.
        /// </summary>
        GX_MPEG4PROFILELEVEL_SP_L0 = 8,
        
        GX_MPEG4PROFILELEVEL_SP_L1 = 1,
        
        GX_MPEG4PROFILELEVEL_SP_L2 = 2,
        
        GX_MPEG4PROFILELEVEL_SP_L3 = 3,
        
        /// <summary>
        /// The CP and MP groups start at level 1 and level 2, so their low nibble equals the level:
        /// 34 = 0x22 is level 2 and 52 = 0x34 is level 4.
        /// </summary>
        GX_MPEG4PROFILELEVEL_CP_L1 = 33,
        
        GX_MPEG4PROFILELEVEL_CP_L2 = 34,
        
        GX_MPEG4PROFILELEVEL_MP_L2 = 50,
        
        GX_MPEG4PROFILELEVEL_MP_L3 = 51,
        
        GX_MPEG4PROFILELEVEL_MP_L4 = 52,
        
        /// <summary>
        /// ASP levels 0 to 5 map to 240 to 245, that is 0xF0 plus the level number.
        /// </summary>
        GX_MPEG4PROFILELEVEL_ASP_L0 = 240,
        
        GX_MPEG4PROFILELEVEL_ASP_L1 = 241,
        
        GX_MPEG4PROFILELEVEL_ASP_L2 = 242,
        
        GX_MPEG4PROFILELEVEL_ASP_L3 = 243,
        
        /// <summary>
        /// L3B is 247 (0xF7), declared between L3 and L4 but numerically above L5 at 245, so
        /// sorting by value places it last in the ASP group.
        /// </summary>
        GX_MPEG4PROFILELEVEL_ASP_L3B = 247,
        
        GX_MPEG4PROFILELEVEL_ASP_L4 = 244,
        
        GX_MPEG4PROFILELEVEL_ASP_L5 = 245,
    }

    [System.Runtime.InteropServices.GuidAttribute("C073DF00-A039-408B-B3E7-1ED8AD95C07F")]
    public enum eGxOutputPinState {
        
        /// <summary>
        /// Zero is DEFAULT, so an uninitialized pin state means DEFAULT rather than OPPOSITE or
        /// PULSE.
        /// </summary>
        GX_OUTPUTPIN_DEFAULT = 0,
        
        GX_OUTPUTPIN_OPPOSITE = 1,
        
        GX_OUTPUTPIN_PULSE = 2,
    }

    [System.Runtime.InteropServices.GuidAttribute("D97E31E4-0CF2-41AC-BAE6-1500928CC796")]
    public enum eGxPTZCommand {
        
        /// <summary>
        /// Zero is reserved for an invalid command, so an uninitialized or zeroed eGxPTZCommand
        /// never triggers a real action. The real commands run from 1 to 70.
        /// </summary>
        GX_PTZ_INVALID_COMMAND = 0,
        
        GX_PTZ_STARTZOOM = 1,
        
        GX_PTZ_STOPZOOM = 2,
        
        GX_PTZ_STARTPANTILT = 3,
        
        GX_PTZ_STOPPANTILT = 4,
        
        GX_PTZ_GOTOPRESET = 5,
        
        GX_PTZ_SETPRESET = 6,
        
        GX_PTZ_CLEARPRESET = 7,
        
        GX_PTZ_STARTIRIS = 8,
        
        GX_PTZ_STOPIRIS = 9,
        
        GX_PTZ_STARTFOCUS = 10,
        
        GX_PTZ_STOPFOCUS = 11,
        
        GX_PTZ_SETAUX = 12,
        
        GX_PTZ_CLEARAUX = 13,
        
        GX_PTZ_STARTPATTERN = 14,
        
        GX_PTZ_STOPPATTERN = 15,
        
        GX_PTZ_RUNPATTERN = 16,
        
        GX_PTZ_CLEARPATTERN = 17,
        
        GX_PTZ_FLIP = 18,
        
        GX_PTZ_ENTER = 19,
        
        GX_PTZ_HOME = 20,
        
        GX_PTZ_MENU_ON = 21,
        
        GX_PTZ_MENU_OFF = 22,
        
        GX_PTZ_MENU_UP = 23,
        
        GX_PTZ_MENU_DOWN = 24,
        
        GX_PTZ_MENU_LEFT = 25,
        
        GX_PTZ_MENU_RIGHT = 26,
        
        GX_PTZ_MENU_NEXT = 27,
        
        GX_PTZ_MENU_PREVIOUS = 28,
        
        GX_PTZ_MENU_STOP = 29,
        
        GX_PTZ_MENU_CANCEL = 30,
        
        GX_PTZ_MENU_TEXTMODE = 31,
        
        /// <summary>
        /// SPECIFIC_CMD sits among the generic commands at 32, and the VCR group follows it at 33
        /// to 42.
        /// </summary>
        GX_PTZ_SPECIFIC_CMD = 32,
        
        GX_PTZ_VCR = 33,
        
        GX_PTZ_VCR_EJECT = 34,
        
        GX_PTZ_VCR_STOP = 35,
        
        GX_PTZ_VCR_RECORD = 36,
        
        GX_PTZ_VCR_PAUSE = 37,
        
        GX_PTZ_VCR_PLAY = 38,
        
        GX_PTZ_VCR_REWIND = 39,
        
        GX_PTZ_VCR_FASTFOWARD = 40,
        
        GX_PTZ_VCR_NEXT_FRAME = 41,
        
        GX_PTZ_VCR_PREV_KEYFRAME = 42,
        
        GX_PTZ_GOTO_POSITION = 43,
        
        GX_PTZ_RUNTOUR = 44,
        
        GX_PTZ_RUNSEQUENCE = 45,
        
        GX_PTZ_SET_POSITION_ZERO = 46,
        
        GX_PTZ_GOTO_ABSOLUTE_POSITION = 47,
        
        GX_PTZ_GOTO_RELATIVE_POSITION = 48,
        
        GX_PTZ_GET_POSITION = 49,
        
        /// <summary>
        /// Codes 50 to 57 name each of the four menu directions twice, once with an _UP suffix and
        /// once with a _DOWN suffix. They are separate codes from the one-shot menu moves at 23 to
        /// 26.
        /// </summary>
        GX_PTZ_MENUUP_UP = 50,
        
        GX_PTZ_MENUDOWN_UP = 51,
        
        GX_PTZ_MENULEFT_UP = 52,
        
        GX_PTZ_MENURIGHT_UP = 53,
        
        GX_PTZ_MENUUP_DOWN = 54,
        
        GX_PTZ_MENUDOWN_DOWN = 55,
        
        GX_PTZ_MENULEFT_DOWN = 56,
        
        GX_PTZ_MENURIGHT_DOWN = 57,
        
        GX_PTZ_KAL_CYBERDOME_ALARM = 58,
        
        GX_PTZ_KAL_CYBERDOME_SEQ = 59,
        
        GX_PTZ_KAL_CYBERDOME_CLEAR = 60,
        
        GX_PTZ_KAL_CYBERDOME_SET = 61,
        
        GX_PTZ_KAL_CYBERDOME_FIRST = 62,
        
        GX_PTZ_KAL_CYBERDOME_MENUBANK = 63,
        
        GX_PTZ_KAL_CYBERDOME_MENUSTART = 64,
        
        GX_PTZ_KAL_CYBERDOME_MENU_NUMBER = 65,
        
        GX_PTZ_KAL_CYBERDOME_MENUEXIT = 66,
        
        GX_PTZ_KAL_CYBERDOME_MENU_SCROLL_LEFT = 67,
        
        GX_PTZ_KAL_CYBERDOME_MENU_SCROLL_RIGHT = 68,
        
        GX_PTZ_KAL_CYBERDOME_MENU_SCROLL_UP = 69,
        
        GX_PTZ_KAL_CYBERDOME_MENU_SCROLL_DOWN = 70,
        
        /// <summary>
        /// CMD_LAST is 71, one past the highest command at 70, so a check of 0 &lt; v &lt; CMD_LAST
        /// accepts exactly the real commands.
        /// </summary>
        GX_PTZ_CMD_LAST = 71,
        
        /// <summary>
        /// CMD_MAX is 65535, the largest unsigned 16-bit value. It is far above CMD_LAST and is not
        /// part of the contiguous command range.
        /// </summary>
        GX_PTZ_CMD_MAX = 65535,
    }

    [System.Runtime.InteropServices.GuidAttribute("2803A866-6EEE-4CE2-8897-6E82ECED18C1")]
    public enum eGxPanasonicMpeg4Quality {
        
        /// <summary>
        /// Quality falls as the number rises: 0 is FINE and 2 is LOW. The zero default is therefore
        /// the finest setting.
        /// </summary>
        GX_PANASONICMPEG4_QUALITY_FINE = 0,
        
        GX_PANASONICMPEG4_QUALITY_NORMAL = 1,
        
        GX_PANASONICMPEG4_QUALITY_LOW = 2,
    }

    [System.Runtime.InteropServices.GuidAttribute("5E5F7D09-6653-463A-8E1E-F519A72B1CD9")]
    public enum eGxPanasonicResolution {
        
        GX_PANASONICRESOLUTION_NONE = 0,
        
        /// <summary>
        /// The 1300 band holds four sizes in ascending order, 1300 to 1303, all at 4:3, with each
        /// step after the first growing by 320x240.
        /// </summary>
        GX_PANASONICRESOLUTION_320x240 = 1300,
        
        GX_PANASONICRESOLUTION_640x480 = 1301,
        
        GX_PANASONICRESOLUTION_960x720 = 1302,
        
        GX_PANASONICRESOLUTION_1280x960 = 1303,
    }

    [System.Runtime.InteropServices.GuidAttribute("D690CEA3-08D9-4FB0-A55B-9A5626175D13")]
    public enum eGxDranetiaResolution {
        
        GX_PELCOVIDEORESOLUTION_NONE = 0,
        
        /// <summary>
        /// Dranetia band from 1700. The larger sizes come first here, 1705 (2048x1536) down to 1724
        /// (320x176), the reverse of the other makes' ordering.
        /// </summary>
        GX_PELCOVIDEORESOLUTION_QCIF = 1700,
        
        /// <summary>
        /// The named formats take 1700 to 1704, ahead of the explicit sizes that begin at 1705.
        /// </summary>
        GX_PELCOVIDEORESOLUTION_CIF = 1701,
        
        GX_PELCOVIDEORESOLUTION_2CIF = 1702,
        
        GX_PELCOVIDEORESOLUTION_4CIF = 1703,
        
        GX_PELCOVIDEORESOLUTION_D1 = 1704,
        
        /// <summary>
        /// From 1705 on, each explicit size has its own code even when two sizes are close, for
        /// example 800x608 at 1711 and 800x600 at 1712.
        /// </summary>
        GX_PELCOVIDEORESOLUTION_2048x1536 = 1705,
        
        GX_PELCOVIDEORESOLUTION_1920x1080 = 1706,
        
        GX_PELCOVIDEORESOLUTION_1600x1200 = 1707,
        
        GX_PELCOVIDEORESOLUTION_1280x1024 = 1708,
        
        GX_PELCOVIDEORESOLUTION_1280x960 = 1709,
        
        GX_PELCOVIDEORESOLUTION_1280x720 = 1710,
        
        GX_PELCOVIDEORESOLUTION_800x608 = 1711,
        
        GX_PELCOVIDEORESOLUTION_800x600 = 1712,
        
        GX_PELCOVIDEORESOLUTION_704x576 = 1713,
        
        GX_PELCOVIDEORESOLUTION_704x480 = 1714,
        
        GX_PELCOVIDEORESOLUTION_640x512 = 1715,
        
        GX_PELCOVIDEORESOLUTION_640x480 = 1716,
        
        GX_PELCOVIDEORESOLUTION_640x352 = 1717,
        
        GX_PELCOVIDEORESOLUTION_480x368 = 1718,
        
        GX_PELCOVIDEORESOLUTION_480x272 = 1719,
        
        GX_PELCOVIDEORESOLUTION_352x288 = 1720,
        
        GX_PELCOVIDEORESOLUTION_352x240 = 1721,
        
        GX_PELCOVIDEORESOLUTION_320x256 = 1722,
        
        GX_PELCOVIDEORESOLUTION_320x240 = 1723,
        
        GX_PELCOVIDEORESOLUTION_320x176 = 1724,
    }

    [System.Runtime.InteropServices.GuidAttribute("BDD08CB5-C473-4DA9-87F0-B2BCB6FCCC92")]
    public enum eGxPluginState {
        
        /// <summary>
        /// Transitional states get even numbers (0 STARTING, 2 STOPPING, 4 DESTROYING) and settled
        /// states get odd ones (1, 3, 5). Each settled state is one above its transitional state,
        /// so v | 1 maps a transitional value to the state it leads to: 2 | 1 = 3.
        /// </summary>
        GX_PLUGINSTATE_STARTING = 0,
        
        GX_PLUGINSTATE_STARTED = 1,
        
        GX_PLUGINSTATE_STOPPING = 2,
        
        GX_PLUGINSTATE_STOPPED = 3,
        
        GX_PLUGINSTATE_DESTROYING = 4,
        
        GX_PLUGINSTATE_DESTROYED = 5,
    }

    [System.Runtime.InteropServices.GuidAttribute("8400D6C8-6114-4F3D-83B5-C22778CE7BE6")]
    public enum eGxRecordingFrameInterval {
        
        /// <summary>
        /// Values 0 and 1 are special modes rather than intervals. Every other member is the gap
        /// between recorded frames in milliseconds, so a 1 ms interval cannot be expressed.
        /// </summary>
        GX_RECORDINGFRAMEINTERVAL_ALL_FRAMES = 0,
        
        GX_RECORDINGFRAMEINTERVAL_ALL_KEY_FRAMES = 1,
        
        /// <summary>
        /// 15 frames per second is 1000 / 15 = 66.67 ms, stored rounded as 67.
        /// </summary>
        GX_RECORDINGFRAMEINTERVAL_15_FRAME_SECOND = 67,
        
        GX_RECORDINGFRAMEINTERVAL_10_FRAME_SECOND = 100,
        
        /// <summary>
        /// 6 frames per second is 1000 / 6 = 166.67 ms, stored rounded as 167, so a value converted
        /// back to a rate gives about 5.99 rather than exactly 6.
        /// </summary>
        GX_RECORDINGFRAMEINTERVAL_6_FRAME_SECOND = 167,
        
        GX_RECORDINGFRAMEINTERVAL_5_FRAME_SECOND = 200,
        
        GX_RECORDINGFRAMEINTERVAL_2_FRAME_SECOND = 500,
        
        GX_RECORDINGFRAMEINTERVAL_1_FRAME_SECOND = 1000,
        
        GX_RECORDINGFRAMEINTERVAL_2_SECONDS_FRAME = 2000,
        
        GX_RECORDINGFRAMEINTERVAL_5_SECONDS_FRAME = 5000,
        
        GX_RECORDINGFRAMEINTERVAL_10_SECONDS_FRAME = 10000,
        
        GX_RECORDINGFRAMEINTERVAL_15_SECONDS_FRAME = 15000,
        
        GX_RECORDINGFRAMEINTERVAL_20_SECONDS_FRAME = 20000,
        
        GX_RECORDINGFRAMEINTERVAL_30_SECONDS_FRAME = 30000,
        
        GX_RECORDINGFRAMEINTERVAL_1_MINUTE_FRAME = 60000,
        
        GX_RECORDINGFRAMEINTERVAL_2_MINUTES_FRAME = 120000,
        
        GX_RECORDINGFRAMEINTERVAL_5_MINUTES_FRAME = 300000,
        
        /// <summary>
        /// DEFAULT is 0 and so is an alias of ALL_FRAMES, and name lookups on 0 may return either.
        /// The largest value, 300000 ms for five minutes, still fits the default int underlying
        /// type.
        /// </summary>
        GX_RECORDINGFRAMEINTERVAL_DEFAULT = 0,
    }

    [System.Runtime.InteropServices.GuidAttribute("D5DF10B4-05CB-4A16-B859-E01C76C2E9C6")]
    public enum eGxRecordingState {
        
        /// <summary>
        /// DISABLED (0) is kept apart from OFF (1), so a zeroed value reads as disabled rather than
        /// merely not recording.
        /// </summary>
        GX_RECORDINGSTATE_DISABLED = 0,
        
        GX_RECORDINGSTATE_OFF = 1,
        
        /// <summary>
        /// The three on states take 2 to 4, so a test of v &gt;= 2 groups every recording-on state,
        /// ABOUT_TO_STOP included.
        /// </summary>
        GX_RECORDINGSTATE_ON_BY_SYSTEM = 2,
        
        GX_RECORDINGSTATE_ON_BY_USER = 3,
        
        GX_RECORDINGSTATE_ON_ABOUT_TO_STOP = 4,
    }
}
