using System;
using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// Values are sent as plain integers; -1 marks an unknown or unread CPU type, so existing
    /// numbers must not be renumbered.
    /// </summary>
    public enum BoardInfoCpuType
    {
        BOARDINFO_CPU_TYPE_INVALID = -1,
        BOARDINFO_CPU_TYPE_x86     =  0,
        BOARDINFO_CPU_TYPE_MG3500  =  1,
        BOARDINFO_CPU_TYPE_MPC8315 =  2,
    }

    /// <summary>
    /// An OEM id is an integer code; INVALID is -1 so that 0 remains a real OEM.
    /// </summary>
    public enum BoardInfoOemId
    {
        BOARDINFO_OEMID_INVALID               = -1,
        BOARDINFO_OEMID_ALTETIX               =  0,
        BOARDINFO_OEMID_PELVERO                 =  1,
        BOARDINFO_OEMID_QUAVANO_CORP              =  2,
        BOARDINFO_OEMID_SOLRONIX   				  =  3,
        BOARDINFO_OEMID_DIGITAL_ELECTRIC      =  4,
        BOARDINFO_OEMID_PELRERIA               =  5,
        BOARDINFO_OEMID_ALRITRA                =  6,
        BOARDINFO_OEMID_ALTEVIO                =  7,
        BOARDINFO_OEMID_ARTEMIS                =  8,
        BOARDINFO_OEMID_BRATETRA               =  9,
        BOARDINFO_OEMID_CALVONIX               = 10,
        BOARDINFO_OEMID_FENLANIA               = 11,
        BOARDINFO_OEMID_GARSAVIK               = 12,
        BOARDINFO_OEMID_ISG                    = 13,
        BOARDINFO_OEMID_RENTETOR               = 14,
        BOARDINFO_OEMID_TELRIREX               = 15,
        BOARDINFO_OEMID_TORTEREX               = 16,
        BOARDINFO_OEMID_VALNOLIA               = 17,
        BOARDINFO_OEMID_VALROLOR               = 18,
        BOARDINFO_OEMID_VALROLOR_NORTHBROOK    = 19,
        BOARDINFO_OEMID_XTS_CORP               = 20,
        BOARDINFO_OEMID_ZENROTO                = 21,
    }

    /// <summary>
    /// Board ids are stable numbers; the obsolete E1600 keeps 0 so later ids do not shift.
    /// </summary>
    public enum BoardInfoBoardType
    {
        BOARDINFO_BOARDID_INVALID        = -1,
        BOARDINFO_BOARDID_E1600_OBSOLETE =  0,
        BOARDINFO_BOARDID_E200           =  1,
        BOARDINFO_BOARDID_E100           =  2,
        BOARDINFO_BOARDID_MG3500_EVP     =  3,
        BOARDINFO_BOARDID_AVENC4         =  4,
        BOARDINFO_BOARDID_E3200          =  5,
        BOARDINFO_BOARDID_R100           =  6,
        BOARDINFO_BOARDID_ARCHIVER       =  7,
        BOARDINFO_BOARDID_E400           =  8,
        BOARDINFO_BOARDID_E100HD         =  9,
        BOARDINFO_BOARDID_CR10           = 10,
        BOARDINFO_BOARDID_ION_SERVER     = 11,
        BOARDINFO_BOARDID_CR20           = 12,
        BOARDINFO_BOARDID_CR30           = 13,
        BOARDINFO_BOARDID_E100_MINI      = 14,
        // Ids 15 and above as Ion.Common BoardInfoBoardType2 numbers them.
        BOARDINFO_BOARDID_CR25           = 15,
        BOARDINFO_BOARDID_CR35           = 16,
        BOARDINFO_BOARDID_CR21           = 17,
        BOARDINFO_BOARDID_CR31           = 18,
        BOARDINFO_BOARDID_MPCX28         = 19,
        BOARDINFO_BOARDID_CR40           = 20,
        BOARDINFO_BOARDID_CR43           = 21,
        BOARDINFO_BOARDID_CR15           = 22,
        BOARDINFO_BOARDID_TVE110SD       = 23,
        BOARDINFO_BOARDID_CR15L          = 24,
        BOARDINFO_BOARDID_CR47           = 25,
        BOARDINFO_BOARDID_CR41           = 26,
        BOARDINFO_BOARDID_CR16T          = 27,
        BOARDINFO_BOARDID_TVM_ONBOARD    = 28,
        BOARDINFO_BOARDID_CONTROLSTATION = 29,
        BOARDINFO_BOARDID_E100_MINI_LOOK = 30,
        BOARDINFO_BOARDID_CR26           = 31,
        BOARDINFO_BOARDID_CR16Tv2        = 32,
        BOARDINFO_BOARDID_CR5_TWR4       = 33,
        BOARDINFO_BOARDID_CR5_1U4        = 34,
        BOARDINFO_BOARDID_CR5_2U8        = 35,
        BOARDINFO_BOARDID_CR5_2U12       = 36,
        BOARDINFO_BOARDID_CM100          = 37,
        BOARDINFO_BOARDID_CR22           = 38,
        BOARDINFO_BOARDID_CR27           = 39,
        BOARDINFO_BOARDID_A130           = 40,
        BOARDINFO_BOARDID_CR43v2         = 41,
        BOARDINFO_BOARDID_CR47v2         = 42,
        BOARDINFO_BOARDID_CR15S          = 43,
        BOARDINFO_BOARDID_CR15Si7        = 44,
        BOARDINFO_BOARDID_TRACEB304TR    = 45,
        BOARDINFO_BOARDID_R200           = 46,
        BOARDINFO_BOARDID_CR5x_TWR2      = 47,
        BOARDINFO_BOARDID_SKYVIEW_ULTRA  = 48,
        BOARDINFO_BOARDID_CR41i3         = 49,
        BOARDINFO_BOARDID_A200           = 50,
        BOARDINFO_BOARDID_CR5x_TW4       = 51,
        BOARDINFO_BOARDID_CR16LS         = 52,
        BOARDINFO_BOARDID_CIRRUS_SERVER  = 53,
        BOARDINFO_BOARDID_CIRRUS_WORKSTATION = 54,
        BOARDINFO_BOARDID_R100S          = 55,
        BOARDINFO_BOARDID_A300           = 56,
        BOARDINFO_BOARDID_A250           = 57,
        BOARDINFO_BOARDID_INTEVO_ADV     = 58,
        BOARDINFO_BOARDID_INTEVO_CMP     = 59,
        BOARDINFO_BOARDID_INTEVO_MINI    = 60,
        BOARDINFO_BOARDID_R150           = 61,
        BOARDINFO_BOARDID_A300_DEVKIT    = 62,
        BOARDINFO_BOARDID_QUECTEL_DEVKIT = 63,
        BOARDINFO_BOARDID_R102           = 64,
        BOARDINFO_BOARDID_QUECTEL        = 65,
        // Ids named by the services that the list above (Ion.Common BoardInfoBoardType2) lacks.
        BOARDINFO_BOARDID_R50            = 66,
        BOARDINFO_BOARDID_R300           = 67,
        BOARDINFO_BOARDID_OPS            = 68,
        BOARDINFO_BOARDID_PCVG           = 69,
        BOARDINFO_BOARDID_PVG            = 70,
        BOARDINFO_BOARDID_PERCEPT360     = 71,
        BOARDINFO_BOARDID_BODYCAM        = 72,
        BOARDINFO_BOARDID_RENNEDOR_IOT_DUAL = 73,
        BOARDINFO_BOARDID_RENNEDOR_IOT_MICRO = 74,
    }

    /// <summary>
    /// Product ids are only unique within a board type: many members share 0, 1, 2 or 3, so this
    /// enum must be read together with BoardInfoBoardType.
    /// </summary>
    public enum BoardInfoProductId
    {
        BOARDINFO_PRODUCTID_INVALID              = -1,
        // Ion..
        BOARDINFO_PRODUCTID_E100                 =  0,
        // Phoenix..
        BOARDINFO_PRODUCTID_P102                 =  1,
        // Cardiff..
        BOARDINFO_PRODUCTID_C102                 =  2,
        // Dublin..
        BOARDINFO_PRODUCTID_D102                 =  3,
        // Avenc4..
        BOARDINFO_PRODUCTID_AVENC4               =  0,
        // E1600
        BOARDINFO_PRODUCTID_E1600_OBSOLETE       =  0,
        /// <summary>
        /// Shares the value 1 with P102; the board type decides which product is meant.
        /// </summary>
        BOARDINFO_PRODUCTID_SV3200               =  1,
        BOARDINFO_PRODUCTID_E1600                =  2,
        BOARDINFO_PRODUCTID_E1610                =  3,
        // EduCapture, the E3200 product for education
        BOARDINFO_PRODID_EduCapture              =  4,
        // R100
        BOARDINFO_PRODUCTID_R100                 =  0,
        // Archiver
        BOARDINFO_PRODUCTID_ARCHIVER             =  0,
        // E400
        BOARDINFO_PRODUCTID_E400                 =  0,
        /// <summary>
        /// Equal to P102 and SV3200 as an integer; a switch on this enum cannot have cases for
        /// both.
        /// </summary>
        BOARDINFO_PRODUCTID_E400_M               =  1,
        // E100HD..
        BOARDINFO_PRODUCTID_E100HD               =  0,
        /// <summary>
        /// Value 1 again; converting 1 to a name gives one of several aliases, so ToString is not a
        /// reliable label.
        /// </summary>
        BOARDINFO_PRODUCTID_E100HD_SENSOR        =  1,
        // CR10..
        BOARDINFO_PRODUCTID_CR10                 =  0,
        // CR10NR
        BOARDINFO_PRODUCTID_CR10NR               =  1,
        // CR10L
        BOARDINFO_PRODUCTID_CR10L                =  2,
        // CR10LNR
        BOARDINFO_PRODUCTID_CR10LNR              =  3,
        // CR10M
        BOARDINFO_PRODUCTID_CR10M                =  4,
        // CR10ML
        BOARDINFO_PRODUCTID_CR10ML               =  5,
        // CR10DE
        BOARDINFO_PRODUCTID_CR10DE               =  6,
        // ION Server..
        BOARDINFO_PRODUCTID_ION_SERVER           =  0,
        //CR20..
        BOARDINFO_PRODUCTID_CR20                 =  0,
        //CR30..
        BOARDINFO_PRODUCTID_CR30                 =  0,
        // E100 MINI
        BOARDINFO_PRODUCTID_E100_MINI            =  0,
    }

    /// <summary>
    /// Category codes; -1 marks an unknown category.
    /// </summary>
    public enum BoardInfoProductCategory
    {
        BOARDINFO_PRODCAT_INVALID        = -1,
        BOARDINFO_PRODCAT_VIDEO_SERVER   =  0,
        BOARDINFO_PRODCAT_CAMERA         =  1,
        BOARDINFO_PRODCAT_PTZ            =  2,
        BOARDINFO_PRODCAT_FIXED_DOME     =  3,
        BOARDINFO_PRODCAT_VIDEO_RECORDER =  4,
        BOARDINFO_PRODCAT_RECEIVER       =  5,
    }

    /// <summary>
    /// Values are single bits, so options can be OR-ed together even though the enum lacks the
    /// Flags attribute.
    /// </summary>
    public enum BoardInfoOptions
    {
        BOARDINFO_OPTION_NONE           = 0x00,
        BOARDINFO_OPTION_WIFI_WIRELESS  = 0x01,
        BOARDINFO_OPTION_3G_WIRELESS    = 0x02,
    }

    /// <summary>
    /// CPU0 to CPU7 are real indexes; LOCAL and ALL are sentinel values far outside that range.
    /// </summary>
    public enum BoardInfoCpu
    {
        BOARDINFO_CPU_INVALID            =  -1,
        BOARDINFO_CPU0                   =   0,
        BOARDINFO_CPU1                   =   1,
        BOARDINFO_CPU2                   =   2,
        BOARDINFO_CPU3                   =   3,
        BOARDINFO_CPU4                   =   4,
        BOARDINFO_CPU5                   =   5,
        BOARDINFO_CPU6                   =   6,
        BOARDINFO_CPU7                   =   7,
        BOARDINFO_CPU_FIRST              =  0,
        /// <summary>
        /// Uses MAX, which is declared below it; C# allows this, and the result is 0 + 8 - 1 = 7.
        /// </summary>
        BOARDINFO_CPU_LAST               =  (BOARDINFO_CPU_FIRST + BOARDINFO_CPU_MAX - 1),
        BOARDINFO_CPU_MAX                =  8,
        /// <summary>
        /// 0xfffd and 0xfffe are sentinels, not indexes; range checks should use FIRST and LAST.
        /// </summary>
        BOARDINFO_CPU_LOCAL              =  0xfffd,
        BOARDINFO_CPU_ALL                =  0xfffe,
    }

    /// <summary>
    /// Same layout as BoardInfoCpu: boards 0 to 7 plus LOCAL and ALL sentinels.
    /// </summary>
    public enum BoardInfoBoard
    {
        BOARDINFO_BOARD_INVALID = -1,
        BOARDINFO_BOARD0 = 0,
        BOARDINFO_BOARD1 = 1,
        BOARDINFO_BOARD2 = 2,
        BOARDINFO_BOARD3 = 3,
        BOARDINFO_BOARD4 = 4,
        BOARDINFO_BOARD5 = 5,
        BOARDINFO_BOARD6 = 6,
        BOARDINFO_BOARD7 = 7,
        BOARDINFO_BOARD_FIRST = 0,
        BOARDINFO_BOARD_LAST = 7,
        /// <summary>
        /// Refers to the board the code runs on, as distinct from ALL below.
        /// </summary>
        BOARDINFO_BOARD_LOCAL = 0xfffd,
        // Applies where a command should be sent to all boards..
        BOARDINFO_BOARD_ALL = 0xfffe,
    }

    /// <summary>
    /// Bit flags, so a port can report several electrical standards at once, for example 0x01 |
    /// 0x04 = 0x05.
    /// </summary>
    [Flags]
    public enum BoardInfoSerialCommunicationType
    {
        BOARDINFO_SERIAL_COMM_TYPE_NONE  = 0x00,
        BOARDINFO_SERIAL_COMM_TYPE_RS232 = 0x01,
        BOARDINFO_SERIAL_COMM_TYPE_RS422 = 0x02,
        BOARDINFO_SERIAL_COMM_TYPE_RS485 = 0x04,
    }

    /// <summary>
    /// Sequential layout keeps the field order as declared, so reordering the fields changes the
    /// memory layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BoardInfoSerialLocation
    {
        public BoardInfoBoardCpuInfo Cpu;
        // Index of the serial- port on the CPU.
        public UInt32 CpuSerialId;
    }

    /// <summary>
    /// Wired interfaces use 0 to 2, wireless ones 100 to 102 and virtual boards 201 to 204; code
    /// can tell the kind from the range.
    /// </summary>
    public enum BoardInfoNetIf
    {
        BOARDINFO_NETIF_INVALID     = -1,
        BOARDINFO_NETIF_ETH0        =  0,
        BOARDINFO_NETIF_ETH1        =  1,
        BOARDINFO_NETIF_ETH2        =  2,
        BOARDINFO_NETIF_WLS0        =  0 + 100, // Wireless LAN-1 IF
        BOARDINFO_NETIF_WLS1        =  1 + 100, // Wireless LAN-2 IF
        BOARDINFO_NETIF_WLS2        =  2 + 100, // Wireless LAN-3 IF
        /// <summary>
        /// The base itself is not an interface; virtual boards start at 201.
        /// </summary>
        BOARDINFO_NETIF_VIR_BOARD_BASE  = 200,
        BOARDINFO_NETIF_VIR_BOARD_1 = BOARDINFO_NETIF_VIR_BOARD_BASE + 1,
        BOARDINFO_NETIF_VIR_BOARD_2 = BOARDINFO_NETIF_VIR_BOARD_BASE + 2,
        BOARDINFO_NETIF_VIR_BOARD_3 = BOARDINFO_NETIF_VIR_BOARD_BASE + 3,
        BOARDINFO_NETIF_VIR_BOARD_4 = BOARDINFO_NETIF_VIR_BOARD_BASE + 4,
    }

    public enum BoardInfoStorageDeviceType
    {
        BOARDINFO_STORAGE_INVALID       = -1,
        BOARDINFO_STORAGE_INTERNAL_HDD  =  0,
        BOARDINFO_STORAGE_EXTERNAL_HDD  =  1,
        BOARDINFO_STORAGE_INTERNAL_CARD =  2,
        BOARDINFO_STORAGE_EXTERNAL_CARD =  3,
        // Storage found at run time rather than listed in the board config
        BOARDINFO_STORAGE_INFERRED      =  4,
    }

    /// <summary>
    /// Codec configurations are numbered codes; -1 is invalid. Append new values only.
    /// </summary>
    public enum BoardInfoCodecConfiguration
    {
        BOARDINFO_CODEC_CONFIG_INVALID          = -1,
        BOARDINFO_CODEC_CONFIG_ENCODE_SINGLE    =  0,
        BOARDINFO_CODEC_CONFIG_ENCODE_DUAL      =  1,
        BOARDINFO_CODEC_CONFIG_ENCODE_QUAD      =  2,
        BOARDINFO_CODEC_CONFIG_DECODE_SD        =  3,
        BOARDINFO_CODEC_CONFIG_DECODE_HD        =  4,
        BOARDINFO_CODEC_CONFIG_ENCODE_QUAD_16BITS =  5,
        BOARDINFO_CODEC_CONFIG_ENCODE_SINGLE_VID1 =  6,
        BOARDINFO_CODEC_CONFIG_DECODE_SD_HD     =  7,
        BOARDINFO_CODEC_CONFIG_ENCODE_SINGLE_DIGITAL_VID1 = 8,
        BOARDINFO_CODEC_CONFIG_ENCODE_HD        = 9,
        BOARDINFO_CODEC_CONFIG_ENCODE_HDMI      = 10,
        BOARDINFO_CODEC_CONFIG_ENCODE_FCB_H11   = 11,
    }

    /// <summary>
    /// NONE is 0 rather than -1, so a zeroed structure reads as no encoder or decoder chip.
    /// </summary>
    public enum BoardInfoEncDecType
    {
        BOARDINFO_ENCDEC_TYPE_NONE              = 0,
        BOARDINFO_ENCDEC_TYPE_MG3500_EVP        = 1,
        BOARDINFO_ENCDEC_TYPE_TW2864            = 2,
        BOARDINFO_ENCDEC_TYPE_SSM2602           = 3,
        BOARDINFO_ENCDEC_TYPE_TW2815            = 4,
        BOARDINFO_ENCDEC_TYPE_TW28XX_AUTO_DETEC = 5,
        BOARDINFO_ENCDEC_TYPE_ADV739x           = 6,
        BOARDINFO_ENCDEC_TYPE_AD9889B           = 7,
        BOARDINFO_ENCDEC_TYPE_ADV739x_AD9889B   = 8,
        BOARDINFO_ENCDEC_TYPE_MAX9530           = 9,
        BOARDINFO_ENCDEC_TYPE_AD9880            = 10,
    }

    /// <summary>
    /// -1 marks an unset media type.
    /// </summary>
    public enum BoardInfoEncDecMediaType
    {
        BOARDINFO_ENCDEC_MEDIA_TYPE_INVALID     = -1,
        BOARDINFO_ENCDEC_MEDIA_TYPE_VIDEO       =  0,
        BOARDINFO_ENCDEC_MEDIA_TYPE_AUDIO       =  1,
    }

    /// <summary>
    /// -1 marks an unset direction.
    /// </summary>
    public enum BoardInfoEncDecDir
    {
        BOARDINFO_ENCDEC_DIR_INVALID     = -1,
        BOARDINFO_ENCDEC_DIR_ENCODER     =  0,
        BOARDINFO_ENCDEC_DIR_DECODER     =  1,
    }

    /// <summary>
    /// Sequential layout; the field order forms part of the structure's layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BoardInfoEncDecId
    {
        public BoardInfoBoardCpuInfo Cpu;   //!< CPU information.. What CPU has this encoder/decoder..
        public UInt32 CodecId;              //!< Encoder/Decoder ID related to the host CPU..
        public BoardInfoEncDecMediaType Media;
        public BoardInfoEncDecDir Dir;
    }

    // [Profile][Encoder/Decoder ID][Encoder/Decoder Input] Defines what [Encoder/Decoder ID] and [Encoder/Decoder Input] are used for a
    // show already defined profile..
    // Profile Usage values..
    public enum BoardInfoEncDecProfile
    {
        /// <summary>
        /// Profile numbers index the table described above.
        /// </summary>
        BOARDINFO_ENCDEC_PROFILE_0   = 0,
        BOARDINFO_ENCDEC_PROFILE_1   = 1,
        BOARDINFO_ENCDEC_PROFILE_2   = 2,
        BOARDINFO_ENCDEC_PROFILE_3   = 3,
    }

    /// <summary>
    /// Sequential layout; the codec fields locate the source and the decoder fields locate the
    /// output.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BoardInfoMediaIoLocation
    {
        public BoardInfoBoardCpuInfo Cpu;   //!< CPU information.. What CPU has this encoder/decoder..
        public UInt32 CodecId;              //!< Encoder/Decoder ID related to the host CPU..
        public UInt32 CodecInput;           //!< Input on the Encoder/Decoder ID to be used..
        public UInt32 DecoderId;
        public UInt32 DecoderInput;
    }

	/// <summary>
	/// -1 marks an invalid I2S mode; 0 is master.
	/// </summary>
	public enum BoardInfoAudioI2sMode {
        BOARDINFO_CODEC_AUDIO_I2S_MODE_INVALID     = -1,    //!< Invalid mode..
        BOARDINFO_CODEC_AUDIO_I2S_MODE_MASTER      =  0,    //!< Master..
        BOARDINFO_CODEC_AUDIO_I2S_MODE_SLAVE       =  1,    //!< Slave..
    }
}
