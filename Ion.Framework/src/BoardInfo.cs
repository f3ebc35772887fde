/*
 * Defines the numeric codes that describe board hardware: CPU and board types, OEMs, products and
 * their categories, option bits, CPU and board slots, serial standards, network interfaces,
 * storage kinds, codec and encoder/decoder settings, and I2S modes. Most enums open with a
 * BOARDINFO_ list in which -1 marks invalid, then add the names the services compare with. Many of
 * those names are aliases, so one integer can carry several names and a switch can hold a case for
 * only one of them. Three sequential-layout structures combine these codes with CPU-relative
 * indexes to locate a serial port, an encoder or decoder, and a media input and output.
 */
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
        /// <summary>
        /// INVALID is -1 and x86 is 0, so default(BoardInfoCpuType) or a zeroed field reads as x86;
        /// only an explicit -1 reads as unknown, and the real types all lie at 0 or above.
        /// </summary>
        BOARDINFO_CPU_TYPE_INVALID = -1,
        BOARDINFO_CPU_TYPE_x86     =  0,
        BOARDINFO_CPU_TYPE_MG3500  =  1,
        BOARDINFO_CPU_TYPE_MPC8315 =  2,

        // CPU type names the services compare with.
        MSM8953 = 3,
    }

    /// <summary>
    /// An OEM id is an integer code; INVALID is -1 so that 0 remains a real OEM.
    /// </summary>
    public enum BoardInfoOemId
    {
        /// <summary>
        /// A zeroed field or default(BoardInfoOemId) is ALTETIX (0), not INVALID; only an explicit
        /// -1 reads as an unknown OEM.
        /// </summary>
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
        /// <summary>
        /// ZENROTO (21) ends the BOARDINFO_ list; the service names below that are not aliases
        /// start at 22 and rise from there.
        /// </summary>
        BOARDINFO_OEMID_ZENROTO                = 21,

        // OEM names the services compare with: an alias where it names an id above, else an id of its own.
        Unknown = BOARDINFO_OEMID_INVALID,
        /// <summary>
        /// GARSAVIK and BWC_i6_GARSAVIK25 both resolve to BOARDINFO_OEMID_GARSAVIK (12), so both
        /// compare equal to it and a switch can carry only one of the three.
        /// </summary>
        GARSAVIK = BOARDINFO_OEMID_GARSAVIK,
        /// <summary>
        /// IntrinsicallySafe takes 22, the first number after ZENROTO (21).
        /// </summary>
        IntrinsicallySafe = 22,
        KalatelVideoBox = 23,
        Dalrilin = 24,
        ValviVio = 25,
        G4 = 26,
        OEM_CALTELIX = 27,
        OEM_JALVIBEX = 28,
        Torravo = 29,
        BoardInfoOemIdDalleRex = 30,
        OemIdValraRo = 31,
        /// <summary>
        /// OemIdValrolor, Valrolor and Velrolor all resolve to BOARDINFO_OEMID_VALROLOR (18), so
        /// all three compare equal to each other; VALROLOR_NORTHBROOK (19) is a separate id.
        /// </summary>
        OemIdValrolor = BOARDINFO_OEMID_VALROLOR,
        BoardInfoOemIdTest2 = 32,
        /// <summary>
        /// BoardInfoOemIdNone, like Unknown, BoardOemUnknown and None, is -1, so all four compare
        /// equal to BOARDINFO_OEMID_INVALID and a switch can list only one of them.
        /// </summary>
        BoardInfoOemIdNone = BOARDINFO_OEMID_INVALID,
        Ixrovex = 33,
        ION_P = 34,
        OemIdHbTf3 = 35,
        BoardOemUnknown = BOARDINFO_OEMID_INVALID,
        BoardOemIxteRa = 36,
        Lornedex = 37,
        BODYCAM_UVE_MOBILE = 38,
        /// <summary>
        /// ZenrotoBcdspBct200ESOM resolves to BOARDINFO_OEMID_ZENROTO (21); it is another name for
        /// that id, not a new one.
        /// </summary>
        ZenrotoBcdspBct200ESOM = BOARDINFO_OEMID_ZENROTO,
        ALRANO = 39,
        SAW = 40,
        None = BOARDINFO_OEMID_INVALID,
        OEM_VEIL = 41,
        OEM_VISTA_KES = 42,
        KalatelVideoBoxEr = 43,
        NorneDex = 44,
        Syritra = 45,
        Valrolor = BOARDINFO_OEMID_VALROLOR,
        /// <summary>
        /// ValnoLia resolves to BOARDINFO_OEMID_VALNOLIA (17).
        /// </summary>
        ValnoLia = BOARDINFO_OEMID_VALNOLIA,
        Valladex = 46,
        LorvatecColumbusAmerica = 47,
        AlneZo = 48,
        BoardInfoOemId_I22IPCIDEVider = 49,
        ZENMERIO_DVR = 50,
        BoardInfoOemIdJallevexEx3 = 51,
        BoardInfoOemIdDalHD4210 = 52,
        RVIP = 53,
        VBM = 54,
        PS = 55,
        OEM_ZALVIRIO = 56,
        Renlato = 57,
        MelveRen = 58,
        Selmeria = 59,
        Vigilant = 60,
        Brilelia = 61,
        Dortator = 62,
        Sony = 63,
        ZENDELIO_PCT_OEMID = 64,
        PRIVATE_PLATFORM_TAA_COMPLIANT = 65,
        UnpluggedSafety = 66,
        ION_R = 67,
        Velrolor = BOARDINFO_OEMID_VALROLOR,
        /// <summary>
        /// Also 12, so a comparison with BWC_i6_GARSAVIK25 matches any board whose OEM is reported
        /// as BOARDINFO_OEMID_GARSAVIK.
        /// </summary>
        BWC_i6_GARSAVIK25 = BOARDINFO_OEMID_GARSAVIK,
        /// <summary>
        /// No member of this enum has the value 68; numbering picks up at 69 after ION_R (67) and
        /// the two aliases between them.
        /// </summary>
        BODYCAM_29A7 = 69,
        F_RIC = 70,
        TormenixSystems = 71,
        BelreRaLtd = 72,
        CyvaRel_Plus = 73,
        CyvaRel_2 = 74,
        OEM_ION = 75,
        LorroVik = 76,
        BRIRENIA = 77,
        DW_Plus_HDMI = 78,
        RENNONOR = 79,
        Quasario = 80,
        SOLTENIX = 81,
        T7500 = 82,
        LorvebexB = 83,
        BrileDexBA = 84,
        IonVu = 85,
        GoliathOemId = 86,
        GARMETRA_STIX = 87,
        RaltalixTelvisTVD = 88,
        OEM_VISTA_ABT = 89,
        BAYER = 90,
        Torviza_Intl = 91,
        /// <summary>
        /// Milavo (92) is the highest OEM value; a new id that is not an alias would take 93 (or
        /// the unused 68).
        /// </summary>
        Milavo = 92,
    }

    /// <summary>
    /// Board ids are stable numbers; the obsolete E1600 keeps 0 so later ids do not shift.
    /// </summary>
    public enum BoardInfoBoardType
    {
        /// <summary>
        /// INVALID (-1) sits below E1600_OBSOLETE (0), so default(BoardInfoBoardType) or a zeroed
        /// field reads as the obsolete E1600, not as invalid.
        /// </summary>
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
        /// <summary>
        /// E100_MINI (14) ends the first run; the next id follows at 15 with no gap.
        /// </summary>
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
        /// <summary>
        /// RENNEDOR_IOT_MICRO (74) is the last BOARDINFO_ board id; RENNEDOR_IOT_MICRO and
        /// ION_BOARD_TYPE_RENNEDOR_IOT_MICRO below both resolve to it.
        /// </summary>
        BOARDINFO_BOARDID_RENNEDOR_IOT_MICRO = 74,

        // Board type names the services compare with: an alias where it names an id above, else an id
        // of its own (from 75 on, so no board reported as one of the ids above matches it).
        RENNEDOR_IOT = 75,
        RENNEDOR_L4DB = 76,
        RENNEDOR_IOT_MICRO = BOARDINFO_BOARDID_RENNEDOR_IOT_MICRO,
        EVIVS_OEM = 77,
        RENNEDOR_4K = 78,
        BEAGLEPLUS = 79,
        MICRO_12_OEM = 80,
        RENNEDOR_IOT_MINI = 81,
        BoardInfoBoardTypeAla = 82,
        EVIVS = 83,
        Atlas = 84,
        X13BoardType = 85,
        Helios = 86,
        CameraControl = 87,
        BoardTypeGate3SK6UL = 88,
        BWC_PLUS = 89,
        /// <summary>
        /// RENNEDOR_BOARD names RENNEDOR, declared further down, which itself names Rennedor (96);
        /// C# resolves the chain, so all three are 96.
        /// </summary>
        RENNEDOR_BOARD = RENNEDOR,
        RENNEDOR_MICRO_BOARD = 90,
        mg3600 = 91,
        CREATORI56 = 92,
        coLinux = 93,
        MICRO = 94,
        Themis = 95,
        /// <summary>
        /// Rennedor (96) is the value behind RENNEDOR, RENNEDOR_BOARD, ION_BOARD_TYPE_RENNEDOR and
        /// RennedorHwType; RENNEDOR_MICRO_BOARD (90), Rennedor_Micro_Dual (112) and Rennedor_Micro
        /// (143) are ids of their own and do not equal it.
        /// </summary>
        Rennedor = 96,
        mg3500 = 97,
        Emulator = 98,
        RMT220 = 99,
        /// <summary>
        /// BodyCam, Bodycam, BOARD_TYPE_BODYCAM and BODYCAMERA all resolve to
        /// BOARDINFO_BOARDID_BODYCAM (72); BodyCamDsp (100) and BODYCAMERAPROTOBSN31 (344) are
        /// separate ids.
        /// </summary>
        BodyCam = BOARDINFO_BOARDID_BODYCAM,
        /// <summary>
        /// BOARD_TYPE_P360 resolves to BOARDINFO_BOARDID_PERCEPT360 (71).
        /// </summary>
        BOARD_TYPE_P360 = BOARDINFO_BOARDID_PERCEPT360,
        BodyCamDsp = 100,
        BOARD_IONX = 101,
        BOARD_IONME = 102,
        Bwc3Mutt = 103,
        Ozone = 104,
        SD424b = 105,
        MP25 = 106,
        MTB = 107,
        BDRFK52 = 108,
        TSX_PRO = 109,
        BWC_PLUS_DP = 110,
        /// <summary>
        /// RENNEDOR is referenced by RENNEDOR_BOARD above before it is declared; C# allows forward
        /// references among an enum's constant members as long as they form no cycle.
        /// </summary>
        RENNEDOR = Rennedor,
        mg3402 = 111,
        Rennedor_Micro_Dual = 112,
        Ti_dm368_X4 = 113,
        HDCharacterGen = 114,
        BOARD_TYPE_IPE = 115,
        Sign42 = 116,
        IMX6_5G_15 = 117,
        IMX6_4G_12 = 118,
        BID_CPU_PRIVATE_DMS_P2_BOARD = 119,
        BoardInfo_AchillesV2 = 120,
        SOC_20x = 121,
        BoardInfoBoardTypeGea = 122,
        /// <summary>
        /// IPE names BOARD_TYPE_IPE (115); IPE_LITE (171) is a different id and does not compare
        /// equal to it.
        /// </summary>
        IPE = BOARD_TYPE_IPE,
        UA108 = 123,
        BOARD_TYPE_JARVIS = 124,
        BLUB1 = 125,
        Revision6 = 126,
        X21BoardType = 127,
        eBoardInfoBoardTypeNEON100 = 128,
        TALOS = 129,
        APX_NEXT = 130,
        BoardContessa = 131,
        BoardMaggie = 132,
        Ion_150 = 133,
        ION_BOARD_TYPE_RENNEDOR_IOT_DUAL = BOARDINFO_BOARDID_RENNEDOR_IOT_DUAL,
        ION_BOARD_TYPE_RENNEDOR_COMPACT_MEDIUM = 134,
        TSXNVR = 135,
        MICRO_OEM = 136,
        ATAHUALPA = 137,
        SD2022b = 138,
        ahdvu2 = 139,
        mg3202 = 140,
        ahdvu = 141,
        mg2500 = 142,
        Rennedor_Micro = 143,
        Amber = 144,
        Bodycam = BOARDINFO_BOARDID_BODYCAM,
        Pertica = 145,
        SCE_CORE_9000 = 146,
        XP40 = 147,
        Mosaic2X2 = 148,
        ThermalControl = 149,
        OneChannelFDC = 150,
        TS6 = 151,
        Cu650 = 152,
        BlueLine = 153,
        INTELLIQ_C300 = 154,
        Metropolis = 155,
        UltraAndroid = 156,
        M120B = 157,
        /// <summary>
        /// Unknown, Invalid and NONE are all -1, so each compares equal to
        /// BOARDINFO_BOARDID_INVALID and to the others.
        /// </summary>
        Unknown = BOARDINFO_BOARDID_INVALID,
        Invalid = BOARDINFO_BOARDID_INVALID,
        EM3004HD = 158,
        Sign52 = 159,
        Sign40 = 160,
        Windows = 161,
        /// <summary>
        /// Generic is 162; GENERIC further down names it, so the two spellings are one id.
        /// </summary>
        Generic = 162,
        BID_EMPLOYEE_PETR_BOARD = 163,
        BoardInfo_Achilles = 164,
        BoardInfoFieldBoardTypeIONHS = 165,
        boardtypeApollo = 166,
        SIM_M = 167,
        ION_ZEST = 168,
        ION_CAPTURE = 169,
        Si100 = 170,
        IPE_LITE = 171,
        PICS8049EL5 = 172,
        UA114 = 173,
        BOARD_TYPE_ALTUS = 174,
        BOARD_TYPE_P310 = 175,
        Test = 176,
        BOARD_TYPE_BODYCAM = BOARDINFO_BOARDID_BODYCAM,
        MICRODOME = 177,
        BrightSignHD210 = 178,
        BoardIpCamera = 179,
        APX = 180,
        DigitalQmicroT = 181,
        DigitalQvocalPodium = 182,
        A5V = 183,
        MM200 = 184,
        BoardMaui = 185,
        SLS_ULTRA = 186,
        WOLVERINE4 = 187,
        Gyro360Cam = 188,
        IpZoomCam360RevF = 189,
        CORE2EDGE = 190,
        NONE = BOARDINFO_BOARDID_INVALID,
        MONDELLO_GARMETRA_STIX = 191,
        iArch = 192,
        ION_BOARD_TYPE_RENNEDOR = Rennedor,
        ION_BOARD_TYPE_RENNEDOR_IOT_MICRO = BOARDINFO_BOARDID_RENNEDOR_IOT_MICRO,
        /// <summary>
        /// ION_BOARD_TYPE_RENNEDOR_4K names RENNEDOR_4K (78), an id from the service list, not one
        /// of the BOARDINFO_ ids.
        /// </summary>
        ION_BOARD_TYPE_RENNEDOR_4K = RENNEDOR_4K,
        GSX = 193,
        GSXFUSIONM = 194,
        GSXFUSION = 195,
        BWC_PLUS_2025 = 196,
        RENNEDOR_DUAL = 197,
        IOB = 198,
        MIP40m_Combo = 199,
        MIP50m_Co = 200,
        MIP32m_Com = 201,
        MIP15m_Eco = 202,
        mg3101 = 203,
        Alpha = 204,
        Ntsc = 205,
        BranoZo = 206,
        HeroNetbookBTTouch = 207,
        IONWEB_G4 = 208,
        IoBoard = 209,
        A130_ORACLE = 210,
        DaVinci8148c = 211,
        Ti_dm368 = 212,
        B5311 = 213,
        SCE_MEDIA_4 = 214,
        BBOARD_PM40 = 215,
        BBOARD_AHP = 216,
        XP50 = 217,
        DormevoDCRSentinel = 218,
        AnalogInput = 219,
        EODM = 220,
        ME1 = 221,
        ME2 = 222,
        SE1 = 223,
        PBIP = 224,
        Nano = 225,
        AxviaMobile = 226,
        AxviaMobileStandard = 227,
        UltraLinuxEmulator = 228,
        Crystal = 229,
        M42_2 = 230,
        M310 = 231,
        Ch314 = 232,
        MP24 = 233,
        Mx7M6582 = 234,
        MX7M6592 = 235,
        MlcMx6 = 236,
        ThirdParty = 237,
        ION_BOARD_TYPE_UIC_Off = 238,
        ArtemisDecoder = 239,
        JackDecoder = 240,
        DaleDecoder = 241,
        ION_BT_IDP = 242,
        ION_BT_SDP = 243,
        TPJ7 = 244,
        TPJ7POE = 245,
        CM40 = 246,
        Max33YL = 247,
        IonA = 248,
        EM3003 = 249,
        EM3003HD = 250,
        EM4X04 = 251,
        EM4004HD = 252,
        EM5X04 = 253,
        EM5004HD = 254,
        EM5054 = 255,
        EM5004 = 256,
        Sign58 = 257,
        IMX6_5G_14 = 258,
        IONM = 259,
        IONXR = 260,
        IONMP = 261,
        IONXD = 262,
        IONXF = 263,
        IONXP = 264,
        IONDSK = 265,
        BOARD_4 = 266,
        TFM400 = 267,
        Valenser = 268,
        EVATION_DEVICE = 269,
        BIOCOM = 270,
        PVLSM = 271,
        BT4X = 272,
        BoardInfoFieldBoardTypePRILELIX = 273,
        boardEmd25xGen5 = 274,
        boardEmd65xGen5 = 275,
        boardEmd15xGen5 = 276,
        boardEmd19xGen5 = 277,
        boardEmd63xGen5 = 278,
        CPU = 279,
        SIM_F = 280,
        SIM_C = 281,
        GENERIC = Generic,
        DVM = 282,
        STB = 283,
        VIP = 284,
        /// <summary>
        /// R200 resolves to BOARDINFO_BOARDID_R200 (46); R200_ESB (285), R200_SoC20x (292),
        /// R200_R300_MA4 (293) and R200_Atom (298) are ids of their own, so they do not equal it.
        /// </summary>
        R200 = BOARDINFO_BOARDID_R200,
        R200_ESB = 285,
        A100 = 286,
        SOC_6x = 287,
        AMBARELLA_3 = 288,
        R300_Classic = 289,
        R300_ESB = 290,
        R300_IPP = 291,
        R200_SoC20x = 292,
        R200_R300_MA4 = 293,
        R300_SoC20x = 294,
        R300_Atom = 295,
        SOC_20x_ESB = 296,
        R300_MA4 = 297,
        R200_Atom = 298,
        LEOPARD_SMALL = 299,
        LEOPARD_ECU = 300,
        I430_BOARD = 301,
        SCRIBE_6 = 302,
        IA_X5 = 303,
        IBX131M0 = 304,
        L4XX1 = 305,
        M0 = 306,
        MX1 = 307,
        MX2 = 308,
        Omni = 309,
        SFC_LEGACY = 310,
        IOLITE = 311,
        SFC = 312,
        SFCALC = 313,
        ThreePointFivePlus = 314,
        ThreePointFivePro = 315,
        PTZ2MP = 316,
        CREATORPROB = 317,
        Artemis = 318,
        SpectrumHwType = 319,
        QuarkHwType = 320,
        /// <summary>
        /// RennedorHwType is 96, the same value as Rennedor.
        /// </summary>
        RennedorHwType = Rennedor,
        WarpHwType = 321,
        SerqetHwType = 322,
        FourSinDock = 323,
        Mobile = 324,
        MobileLite = 325,
        kBoardTypeZT6510_AstraLogix_128_EMBLADE_AMD_v1 = 326,
        kBoardTypeZT6510_AstraLogix_128_EMBLADE_AMD_v2 = 327,
        kBoardTypeZT6530_AL_256_HS_v1 = 328,
        kBoardTypeSimula = 329,
        Desktop = 330,
        BallistixQuadIceMgt = 331,
        QED453QuadDevKit = 332,
        R870Mobile = 333,
        ProLite950Mobile = 334,
        SCB_RAPTOR = 335,
        AICO = 336,
        IPN_COPPERHEAD = 337,
        IPN_MILFOIL = 338,
        IPN_MILFOIL_ExE = 339,
        BOARD_TYPE_BCSM = 340,
        BOARD_TYPE_LYRA = 341,
        BOARD_TYPE_DIPPER = 342,
        BOARD_TYPE_PICOLETTE = 343,
        BODYCAMERAPROTOBSN31 = 344,
        DH65 = 345,
        Revision5 = 346,
        Holmes_E1600_4 = 347,
        BOARD_BOARD_MARIANA = 348,
        BIT = 349,
        Bridge = 350,
        AOA = 351,
        Plus = 352,
        CyvaRel2 = 353,
        SN8 = 354,
        BOARD_TYPE_ACTIONCAM2 = 355,
        SN7 = 356,
        BODYCAMERA = BOARDINFO_BOARDID_BODYCAM,
        SINGLE_NVR = 357,
        Intisar_CVT = 358,
        CONNECT = 359,
        BOARD_INFO_BOARD_TYPE_GV161_8_AV = 360,
        BoardVirtualCamera = 361,
        BoardIpCameraServer = 362,
        TAG = 363,
        BOARD_TYPE_VIRTUAL_CHANNEL = 364,
        HP1 = 365,
        HP3 = 366,
        VideoGateway = 367,
        SlimVideo = 368,
        C3H = 369,
        KX = 370,
        DM365_NAS = 371,
        DM368_NDVR = 372,
        Mango = 373,
        Aloe = 374,
        THERMAL_OFF_TBOSD_SLAVE_WITH_THERMAL_MODULE = 375,
        THERMAL_OFF_TBOSD = 376,
        KX2 = 377,
        BOARD_TYPE_MPX = 378,
        IqF4 = 379,
        DiscoveryF4 = 380,
        DiscoveryF42 = 381,
        DevelopmentF3 = 382,
        ChobitsF4 = 383,
        DigitalQvocal = 384,
        Regie = 385,
        RegieV2 = 386,
        VideoEncoderV2 = 387,
        ImageCatcherNotHD = 388,
        ProVideo = 389,
        IsdBoard = 390,
        IsdLiteBoard = 391,
        DigitalQvocalTouch = 392,
        DigitalQvocalMobileApp = 393,
        Klv = 394,
        IONA_BOARD = 395,
        IONE_BOARD = 396,
        INSTANT_BOARD = 397,
        OBSERVATION = 398,
        Thea = 399,
        Theh = 400,
        Thei = 401,
        Quad = 402,
        ION_M8_TRANSCODER = 403,
        /// <summary>
        /// ION_X names BOARD_IONX (101).
        /// </summary>
        ION_X = BOARD_IONX,
        WOLVERINE2 = 404,
        Xf = 405,
        Xf2 = 406,
        MicroDomeCam = 407,
        MONDELLO2 = 408,
        CORE2EDGE_XT = 409,
        MONDELLO2_XT = 410,
        CANDELA = 411,
        Modular = 412,
        hArch = 413,
        TSX = 414,
        EXTREME_IO = 415,
        TSXNVRM = 416,
        EXAR_DX810 = 417,
        SD2411b = 418,
        SD824b = 419,
        SD4K8L = 420,
        SD411H = 421,
        SD4K4L = 422,
        IOC = 423,
        TD3500 = 424,
        XBC = 425,
        VMC = 426,
        MIP20m_Co = 427,
        MIP50m = 428,
        MIP40m_Co = 429,
        MIP_Single3G = 430,
        mg3420 = 431,
        mg3403 = 432,
        sd6408 = 433,
        sd6418 = 434,
        manticore = 435,
        mg3100 = 436,
        mg2501 = 437,
        Exceed = 438,
        Piranha = 439,
        SingleHD = 440,
        HeroTouch = 441,
        /// <summary>
        /// HeroNetbookTouch (442) is the highest board value; a new id that is not an alias would
        /// take 443.
        /// </summary>
        HeroNetbookTouch = 442,
    }

    /// <summary>
    /// Product ids are only unique within a board type: many members share 0, 1, 2 or 3, so this
    /// enum must be read together with BoardInfoBoardType.
    /// </summary>
    public enum BoardInfoProductId
    {
        /// <summary>
        /// INVALID (-1) is the only value no board's product list reuses; a zeroed product id is
        /// the first product, 0, of whatever board type it is read with.
        /// </summary>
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
        /// <summary>
        /// E1600 (2) and E1610 (3) hold the same values as C102 and D102, so only the board type
        /// tells them apart.
        /// </summary>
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

        // Product names the services compare with, each an id of its own (from 100 on, or the number its
        // name carries), so that no product above matches them.
        Micro_GD_Dual_IMX = 100,
        BodyCamNano = 101,
        BoardInfoProductIdAxon3 = 102,
        IxvonoS400 = 103,
        ClearStrike = 104,
        SD24_16A8 = 105,
        X13WithIlluminator = 106,
        MP1110Mfish = 107,
        WARRIOR = 108,
        Tenum_1280 = 109,
        IonCameraUnit11x = 110,
        XFPAC = 111,
        P360DE = 112,
        /// <summary>
        /// ProductId_1 and ProductId_2 are 1 and 2, so they equal P102, SV3200, E400_M,
        /// E100HD_SENSOR and CR10NR (for 1) and C102, E1600 and CR10L (for 2).
        /// </summary>
        ProductId_1 = 1,
        ProductId_2 = 2,
        WESCO720 = 113,
        IP_PRODUCT_B = 114,
        Pertica2 = 115,
        SCE_CORE_9100L_EDUCATION = 116,
        CameraControlERV = 117,
        XFPAV = 118,
        XFPAA = 119,
        CharacterGenIG = 120,
        Mosaic = 121,
        Oem = 122,
        Platine150 = 123,
        ION500 = 124,
        /// <summary>
        /// _7062, _7071 and _7080 take the numbers their names carry, above the 100 to 205 run, so
        /// they equal no other member.
        /// </summary>
        _7062 = 7062,
        _7071 = 7071,
        _7080 = 7080,
        PETR_PRODUCT_ID_DIAG_BAND = 125,
        PRODUCT_ID_MINI_DOCK = 126,
        BodyCamProto2 = 127,
        E40 = 128,
        BODYCAM_BODYCAM_2 = 129,
        IPSD = 130,
        GSXFUSION_4CH = 131,
        GSX16CHHQ = 132,
        EV7100Fish = 133,
        SD24_12A4 = 134,
        SD24_16414A = 135,
        PTZOmniFus = 136,
        RENNEDOR_MICRO_DOUBLE_CAMERA = 137,
        BodycamLite = 138,
        Encoder = 139,
        DranetiaD = 140,
        TITAN = 141,
        TITAN140 = 142,
        TITANNB130 = 143,
        TITANNB10 = 144,
        Nova200 = 145,
        Pertica = 146,
        SCE_MEDIA_4_422 = 147,
        SCE_MEDIA_4_432 = 148,
        SCE_MEDIA_4_430 = 149,
        WCS_D60_XL = 150,
        LITENING_AT = 151,
        CameraControl = 152,
        CameraControlCV = 153,
        DecoderIpRx = 154,
        MULTICAST_RX = 155,
        VBrickRxSet = 156,
        VBrickRx = 157,
        ZENMERIO_ST = 158,
        /// <summary>
        /// Invalid resolves to BOARDINFO_PRODUCTID_INVALID (-1).
        /// </summary>
        Invalid = BOARDINFO_PRODUCTID_INVALID,
        ION250 = 159,
        ION250HD = 160,
        ION400 = 161,
        ION400HD = 162,
        PVPANO45 = 163,
        BoardInfoProductIdIONMEX = 164,
        H1 = 165,
        VEHICLE_COMPUTING = 166,
        MOBILE = 167,
        IOS1000 = 168,
        P30 = 169,
        BOARD_TYPE_P310_LITE = 170,
        BOARD_TYPE_P360_V2_MINI = 171,
        Product032Wearabit = 172,
        CLOUDBOOK_MOBILE = 173,
        BodyCamDspDsp2 = 174,
        xDockingStationDSPVpn = 175,
        BUTTERFLY = 176,
        A1 = 177,
        APX_NEXT_BODY_CAMRA_LAND_BORDER_PATROL = 178,
        ProductObdeno = 179,
        VocalQ = 180,
        /// <summary>
        /// ProductId_3 is 3, the same value as D102, E1610 and CR10LNR.
        /// </summary>
        ProductId_3 = 3,
        ProductId_7 = 7,
        SHO_4000_100 = 181,
        Product1TenMeterTes = 182,
        /// <summary>
        /// ProductId7 and ProductId_7 are both 7, a value no BOARDINFO_ product uses, so these two
        /// equal only each other.
        /// </summary>
        ProductId7 = 7,
        P2 = 183,
        ION_PRODUCT_RENNEDOR = 184,
        GSX16CH = 185,
        GSX8CH = 186,
        GSX12CHHQ = 187,
        GSX4CH = 188,
        GSX4CHI = 189,
        GSX16CHCMVI = 190,
        GSX4CHHI = 191,
        TSX_PRO_16CH = 192,
        TSXNVR = 193,
        Tracker = 194,
        Arrow = 195,
        AD1f = 196,
        SD24_12422A = 197,
        SD24_1P5408A = 198,
        SD24_IP16402 = 199,
        SD24_16416A = 200,
        SD24_32A8 = 201,
        IOB = 202,
        HardwareRedundancy = 203,
        IP_PRODUCT_A = 204,
        /// <summary>
        /// NTSC_NTSC_500 (205) is the top of the sequential run; a new product id would take 206.
        /// </summary>
        NTSC_NTSC_500 = 205,
    }

    /// <summary>
    /// Category codes; -1 marks an unknown category.
    /// </summary>
    public enum BoardInfoProductCategory
    {
        /// <summary>
        /// -1 is invalid; a zeroed category reads as VIDEO_SERVER (0).
        /// </summary>
        BOARDINFO_PRODCAT_INVALID        = -1,
        BOARDINFO_PRODCAT_VIDEO_SERVER   =  0,
        BOARDINFO_PRODCAT_CAMERA         =  1,
        BOARDINFO_PRODCAT_PTZ            =  2,
        BOARDINFO_PRODCAT_FIXED_DOME     =  3,
        BOARDINFO_PRODCAT_VIDEO_RECORDER =  4,
        BOARDINFO_PRODCAT_RECEIVER       =  5,

        // Category names the services use.
        BOARD_INFO_PRODUCT_CATEGORY_VIDEO_SERVER = BOARDINFO_PRODCAT_VIDEO_SERVER,
        /// <summary>
        /// Each BOARD_INFO_PRODUCT_CATEGORY_ name resolves to the BOARDINFO_PRODCAT_ member with
        /// the same suffix; values come from the names, so the order of these aliases does not
        /// matter.
        /// </summary>
        BOARD_INFO_PRODUCT_CATEGORY_CAMERA = BOARDINFO_PRODCAT_CAMERA,
        BOARD_INFO_PRODUCT_CATEGORY_PTZ = BOARDINFO_PRODCAT_PTZ,
        BOARD_INFO_PRODUCT_CATEGORY_VIDEO_RECORDER = BOARDINFO_PRODCAT_VIDEO_RECORDER,
        BOARD_INFO_PRODUCT_CATEGORY_FIXED_DOME = BOARDINFO_PRODCAT_FIXED_DOME,
        BOARD_INFO_PRODUCT_CATEGORY_RECEIVER = BOARDINFO_PRODCAT_RECEIVER,
    }

    /// <summary>
    /// Values are single bits, so options can be OR-ed together even though the enum lacks the
    /// Flags attribute.
    /// </summary>
    public enum BoardInfoOptions
    {
        /// <summary>
        /// NONE is 0, the value with no option bit set; both radios together give 0x01 | 0x02 =
        /// 0x03.
        /// </summary>
        BOARDINFO_OPTION_NONE           = 0x00,
        BOARDINFO_OPTION_WIFI_WIRELESS  = 0x01,
        BOARDINFO_OPTION_3G_WIRELESS    = 0x02,
    }

    /// <summary>
    /// CPU0 to CPU7 are real indexes; LOCAL and ALL are sentinel values far outside that range.
    /// </summary>
    public enum BoardInfoCpu
    {
        /// <summary>
        /// -1 marks no CPU; a zeroed value reads as CPU0, not INVALID.
        /// </summary>
        BOARDINFO_CPU_INVALID            =  -1,
        BOARDINFO_CPU0                   =   0,
        BOARDINFO_CPU1                   =   1,
        BOARDINFO_CPU2                   =   2,
        BOARDINFO_CPU3                   =   3,
        BOARDINFO_CPU4                   =   4,
        BOARDINFO_CPU5                   =   5,
        BOARDINFO_CPU6                   =   6,
        BOARDINFO_CPU7                   =   7,
        /// <summary>
        /// FIRST has CPU0's value 0, so converting 0 to a name may give either member.
        /// </summary>
        BOARDINFO_CPU_FIRST              =  0,
        /// <summary>
        /// Uses MAX, which is declared below it; C# allows this, and the result is 0 + 8 - 1 = 7.
        /// </summary>
        BOARDINFO_CPU_LAST               =  (BOARDINFO_CPU_FIRST + BOARDINFO_CPU_MAX - 1),
        /// <summary>
        /// MAX is a count, 8, not an index: the last real CPU is 7.
        /// </summary>
        BOARDINFO_CPU_MAX                =  8,
        /// <summary>
        /// 0xfffd and 0xfffe are sentinels, not indexes; range checks should use FIRST and LAST.
        /// </summary>
        BOARDINFO_CPU_LOCAL              =  0xfffd,
        /// <summary>
        /// ALL (0xfffe) is one above LOCAL (0xfffd); both lie far above any CPU index, so a loop
        /// from FIRST to LAST never reaches them.
        /// </summary>
        BOARDINFO_CPU_ALL                =  0xfffe,

        // CPU names the services query, each equal to the CPU id or sentinel it names.
        Index0 = BOARDINFO_CPU0,
        /// <summary>
        /// Local and most of the names after it that refer to this CPU resolve to LOCAL (0xfffd),
        /// so many members share that one value.
        /// </summary>
        Local = BOARDINFO_CPU_LOCAL,
        UNAVAILABLE = BOARDINFO_CPU_INVALID,
        LOCAL = BOARDINFO_CPU_LOCAL,
        /// <summary>
        /// Default, CpuDefault, CPU_DEFAULT and DontCare are LOCAL (0xfffd), so a default CPU
        /// request refers to the local CPU, not to CPU0.
        /// </summary>
        Default = BOARDINFO_CPU_LOCAL,
        Invalid = BOARDINFO_CPU_INVALID,
        SELF = BOARDINFO_CPU_LOCAL,
        Board = BOARDINFO_CPU_LOCAL,
        All = BOARDINFO_CPU_ALL,
        CPU_ID_0 = BOARDINFO_CPU0,
        /// <summary>
        /// MaxCpus, CpuMax and CPU8 equal MAX (8), one past CPU7, so none of them is a valid CPU
        /// index.
        /// </summary>
        MaxCpus = BOARDINFO_CPU_MAX,
        CpuTypeUnknown = BOARDINFO_CPU_INVALID,
        Main = BOARDINFO_CPU_LOCAL,
        AllCpus = BOARDINFO_CPU_ALL,
        CPU1 = BOARDINFO_CPU1,
        CPU8 = BOARDINFO_CPU_MAX,
        DontCare = BOARDINFO_CPU_LOCAL,
        /// <summary>
        /// ANY equals INVALID (-1), not ALL (0xfffe); only All and AllCpus compare equal to ALL.
        /// </summary>
        ANY = BOARDINFO_CPU_INVALID,
        CPU_ID_7 = BOARDINFO_CPU7,
        LocalCpu = BOARDINFO_CPU_LOCAL,
        CPU_NONE = BOARDINFO_CPU_INVALID,
        CurrentCpu = BOARDINFO_CPU_LOCAL,
        CpuMax = BOARDINFO_CPU_MAX,
        /// <summary>
        /// Last resolves through BOARDINFO_CPU_LAST to 7.
        /// </summary>
        Last = BOARDINFO_CPU_LAST,
        CPU_SELF = BOARDINFO_CPU_LOCAL,
        Unknown = BOARDINFO_CPU_INVALID,
        /// <summary>
        /// Id, IGNORE_IDENTIFICATION and VIA_MAC_ADDRESS are 0xfffd too, so they compare equal to
        /// LOCAL.
        /// </summary>
        Id = BOARDINFO_CPU_LOCAL,
        BOARD_INFO_CPU0 = BOARDINFO_CPU0,
        IGNORE_IDENTIFICATION = BOARDINFO_CPU_LOCAL,
        CPU_UNKNOWN = BOARDINFO_CPU_INVALID,
        NotSet = BOARDINFO_CPU_INVALID,
        Current = BOARDINFO_CPU_LOCAL,
        VIA_MAC_ADDRESS = BOARDINFO_CPU_LOCAL,
        CpuDefault = BOARDINFO_CPU_LOCAL,
        BOARDINFO_CPU_UNKNOWN = BOARDINFO_CPU_INVALID,
        BOARDCPU = BOARDINFO_CPU_LOCAL,
        MainCpu = BOARDINFO_CPU_LOCAL,
        /// <summary>
        /// Cpu0, CPU_ID_0, Index0 and BOARD_INFO_CPU0 are all 0, the same as BOARDINFO_CPU0 and
        /// FIRST.
        /// </summary>
        Cpu0 = BOARDINFO_CPU0,
        CPU_DEFAULT = BOARDINFO_CPU_LOCAL,
    }

    /// <summary>
    /// Same layout as BoardInfoCpu: boards 0 to 7 plus LOCAL and ALL sentinels.
    /// </summary>
    public enum BoardInfoBoard
    {
        /// <summary>
        /// -1 marks no board; a zeroed value reads as BOARD0.
        /// </summary>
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
        /// <summary>
        /// LAST is written as the literal 7 here, while BoardInfoCpu derives its LAST from FIRST
        /// and MAX.
        /// </summary>
        BOARDINFO_BOARD_LAST = 7,
        /// <summary>
        /// Refers to the board the code runs on, as distinct from ALL below.
        /// </summary>
        BOARDINFO_BOARD_LOCAL = 0xfffd,
        // Applies where a command should be sent to all boards..
        BOARDINFO_BOARD_ALL = 0xfffe,

        // Board names the services query: this board (LOCAL), the first slot (BOARD0), ALL or INVALID;
        // the boards of their own (docking station, battery, carrier, ...) have ids outside the slots.
        Local = BOARDINFO_BOARD_LOCAL,
        // The main board is slot 0: its System/BoardStarted event carries board id 0.
        Main = BOARDINFO_BOARD0,
        /// <summary>
        /// MainBoard is 0xfffd (LOCAL), while Main just above is BOARD0 (0); Mainboard, MAIN,
        /// MOTHERBOARD and BoardMain are 0xfffd as well, so names that read alike can hold
        /// different values.
        /// </summary>
        MainBoard = BOARDINFO_BOARD_LOCAL,
        Index0 = BOARDINFO_BOARD0,
        INTERNAL = BOARDINFO_BOARD_LOCAL,
        BoardInfoBoardMainboard = BOARDINFO_BOARD_LOCAL,
        Board0 = BOARDINFO_BOARD0,
        Unknown = BOARDINFO_BOARD_INVALID,
        BOARD_INFO_QUERY_THIS_BOARD = BOARDINFO_BOARD_LOCAL,
        USER_PARTITION = BOARDINFO_BOARD_LOCAL,
        Invalid = BOARDINFO_BOARD_INVALID,
        All = BOARDINFO_BOARD_ALL,
        LocalBoard = BOARDINFO_BOARD_LOCAL,
        LOCAL = BOARDINFO_BOARD_LOCAL,
        Motherboard = BOARDINFO_BOARD_LOCAL,
        This = BOARDINFO_BOARD_LOCAL,
        Host = BOARDINFO_BOARD_LOCAL,
        Current = BOARDINFO_BOARD_LOCAL,
        UNAVAILABLE = BOARDINFO_BOARD_INVALID,
        /// <summary>
        /// BoardCarrier opens the boards of their own at 0x101 (257); they rise by one to Sonic at
        /// 0x123 and lie between the slots (0 to 7) and the sentinels (0xfffd, 0xfffe), so they
        /// equal neither.
        /// </summary>
        BoardCarrier = 0x101,
        Hardware = BOARDINFO_BOARD_LOCAL,
        Default = BOARDINFO_BOARD_LOCAL,
        NO_BOARD = BOARDINFO_BOARD_INVALID,
        LOCAL_BOARD = BOARDINFO_BOARD_LOCAL,
        CURRENT = BOARDINFO_BOARD_LOCAL,
        DEFAULT = BOARDINFO_BOARD_LOCAL,
        CurrentBoard = BOARDINFO_BOARD_LOCAL,
        ALL = BOARDINFO_BOARD_ALL,
        BOARD_Virtual = 0x102,
        boardMain = BOARDINFO_BOARD_LOCAL,
        BoardInfoFieldBoard = BOARDINFO_BOARD_LOCAL,
        Board = BOARDINFO_BOARD_LOCAL,
        First = BOARDINFO_BOARD0,
        BOARD_SELF = BOARDINFO_BOARD_LOCAL,
        /// <summary>
        /// MaxBoards and BoardMax are the count 8, one past BOARDINFO_BOARD7, and equal no declared
        /// slot.
        /// </summary>
        MaxBoards = 8,
        Plugin2 = 0x103,
        /// <summary>
        /// eBoardInfoBoardException is -1, like Unknown, Invalid, None and the other invalid names.
        /// </summary>
        eBoardInfoBoardException = BOARDINFO_BOARD_INVALID,
        CSB = 0x104,
        MOTHERBOARD = BOARDINFO_BOARD_LOCAL,
        boardDefault = BOARDINFO_BOARD_LOCAL,
        BoardLocal = BOARDINFO_BOARD_LOCAL,
        MASTER = BOARDINFO_BOARD_LOCAL,
        BoardApp = BOARDINFO_BOARD_LOCAL,
        BOARD_INFO_BOARD0 = BOARDINFO_BOARD0,
        USB = 0x105,
        Mainboard = BOARDINFO_BOARD_LOCAL,
        boardInstance = BOARDINFO_BOARD_LOCAL,
        MESSAGING = 0x106,
        PRIMARY_BOARD = BOARDINFO_BOARD_LOCAL,
        ADDC_CAMERA_CONTROL_BOARD = 0x107,
        SerialPortProtocolForPanTilt = 0x108,
        None = BOARDINFO_BOARD_INVALID,
        DepreciatedCoreUnmanagedPortId = 0x109,
        BOARD_INFO_BOARD_PARENT = 0x10A,
        ION_BOARD_Default = BOARDINFO_BOARD_LOCAL,
        ION_BOARD_SelfBoard = BOARDINFO_BOARD_LOCAL,
        ThisBoard = BOARDINFO_BOARD_LOCAL,
        SlqsBoard = 0x10B,
        BoardMain = BOARDINFO_BOARD_LOCAL,
        Darwin = 0x10C,
        ION2010 = 0x10D,
        BIB_APP = 0x10E,
        DefaultBoard = BOARDINFO_BOARD_LOCAL,
        BOARD_INDEX_DEFAULT = BOARDINFO_BOARD_LOCAL,
        BoardInfo_Undefined = BOARDINFO_BOARD_INVALID,
        FirstDomBoardinfoBoard = BOARDINFO_BOARD0,
        CURRENT_BOARD = BOARDINFO_BOARD_LOCAL,
        BOARD_INVALID = BOARDINFO_BOARD_INVALID,
        BoardMax = 8,
        De5nbFvp = 0x10F,
        Last = BOARDINFO_BOARD_LAST,
        BOARDINFO_BOARD = BOARDINFO_BOARD_LOCAL,
        BoardInfoBoardVar = BOARDINFO_BOARD_LOCAL,
        ServiceBoard = 0x110,
        BatteryBoard = 0x111,
        NetworkBoard = 0x112,
        RsRackBoard = 0x113,
        THIS_BOARD = BOARDINFO_BOARD_LOCAL,
        IGNORE_IDENTIFICATION = BOARDINFO_BOARD_LOCAL,
        DCK1 = 0x114,
        BCAM_BATT = 0x115,
        Device = BOARDINFO_BOARD_LOCAL,
        BOARD_UNKNOWN = BOARDINFO_BOARD_INVALID,
        DockingStation = 0x116,
        /// <summary>
        /// BOARD_ANY_BOARD, All, ALL and AllBoards all equal 0xfffe, so ANY here means every board,
        /// unlike ANY in BoardInfoCpu, which is -1.
        /// </summary>
        BOARD_ANY_BOARD = BOARDINFO_BOARD_ALL,
        BOARD_INFO_METABOARD = 0x117,
        BYTEOS = 0x118,
        /// <summary>
        /// SERIAL_NUMBER_COMPLETE, VIA_MAC_ADDRESS and ErrorLocation are 0xfffd as well; an enum
        /// comparison sees only that value, not the name.
        /// </summary>
        SERIAL_NUMBER_COMPLETE = BOARDINFO_BOARD_LOCAL,
        MINIDOME = 0x119,
        VIA_MAC_ADDRESS = BOARDINFO_BOARD_LOCAL,
        BOARDINFO_BOARD_CURRENT = BOARDINFO_BOARD_LOCAL,
        BrightSignHD210 = 0x11A,
        NBB_BOARD_TYPE_VIDEO = 0x11B,
        BOARD_ID_JURASSIC = 0x11C,
        BoardIpCamera = 0x11D,
        MAIN = BOARDINFO_BOARD_LOCAL,
        BOARD_LIVE = 0x11E,
        SERVER = BOARDINFO_BOARD_LOCAL,
        System = BOARDINFO_BOARD_LOCAL,
        PRODUCT = BOARDINFO_BOARD_LOCAL,
        Slave1 = 0x11F,
        Mpieg = 0x120,
        Gateway = 0x121,
        AllBoards = BOARDINFO_BOARD_ALL,
        BoardIdAggregatedDevice = 0x122,
        Sonic = 0x123,
        BOARD_HARDWARE = BOARDINFO_BOARD_LOCAL,
        ErrorLocation = BOARDINFO_BOARD_LOCAL,
        /// <summary>
        /// BOARD_BASE is another 0xfffd alias; a new board of its own would take 0x124, after
        /// Sonic.
        /// </summary>
        BOARD_BASE = BOARDINFO_BOARD_LOCAL,
    }

    /// <summary>
    /// Bit flags, so a port can report several electrical standards at once, for example 0x01 |
    /// 0x04 = 0x05.
    /// </summary>
    [Flags]
    public enum BoardInfoSerialCommunicationType
    {
        /// <summary>
        /// NONE is 0, the empty set; HasFlag(NONE) is true for any value, so testing for no
        /// standard needs == instead.
        /// </summary>
        BOARDINFO_SERIAL_COMM_TYPE_NONE  = 0x00,
        BOARDINFO_SERIAL_COMM_TYPE_RS232 = 0x01,
        BOARDINFO_SERIAL_COMM_TYPE_RS422 = 0x02,
        BOARDINFO_SERIAL_COMM_TYPE_RS485 = 0x04,

        // Standard names the services use.
        Rs232 = BOARDINFO_SERIAL_COMM_TYPE_RS232,
        Rs422 = BOARDINFO_SERIAL_COMM_TYPE_RS422,
        Rs485 = BOARDINFO_SERIAL_COMM_TYPE_RS485,
        RS232 = BOARDINFO_SERIAL_COMM_TYPE_RS232,
        RS422 = BOARDINFO_SERIAL_COMM_TYPE_RS422,
        /// <summary>
        /// RS485_4 is the RS485 bit, 0x04; combined with RS422 it gives 0x06.
        /// </summary>
        RS485_4 = BOARDINFO_SERIAL_COMM_TYPE_RS485,
    }

    /// <summary>
    /// Sequential layout keeps the field order as declared, so reordering the fields changes the
    /// memory layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BoardInfoSerialLocation
    {
        /// <summary>
        /// Cpu comes first, so in the sequential layout it precedes the serial port index.
        /// </summary>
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
        /// <summary>
        /// -1 marks no interface; a zeroed value reads as ETH0.
        /// </summary>
        BOARDINFO_NETIF_INVALID     = -1,
        BOARDINFO_NETIF_ETH0        =  0,
        BOARDINFO_NETIF_ETH1        =  1,
        BOARDINFO_NETIF_ETH2        =  2,
        /// <summary>
        /// Each wireless id is the matching wired index plus 100, so WLS1 is 1 + 100 = 101.
        /// </summary>
        BOARDINFO_NETIF_WLS0        =  0 + 100, // Wireless LAN-1 IF
        BOARDINFO_NETIF_WLS1        =  1 + 100, // Wireless LAN-2 IF
        BOARDINFO_NETIF_WLS2        =  2 + 100, // Wireless LAN-3 IF
        /// <summary>
        /// The base itself is not an interface; virtual boards start at 201.
        /// </summary>
        BOARDINFO_NETIF_VIR_BOARD_BASE  = 200,
        /// <summary>
        /// Each virtual board adds its number to the base, so VIR_BOARD_3 is 200 + 3 = 203.
        /// </summary>
        BOARDINFO_NETIF_VIR_BOARD_1 = BOARDINFO_NETIF_VIR_BOARD_BASE + 1,
        BOARDINFO_NETIF_VIR_BOARD_2 = BOARDINFO_NETIF_VIR_BOARD_BASE + 2,
        BOARDINFO_NETIF_VIR_BOARD_3 = BOARDINFO_NETIF_VIR_BOARD_BASE + 3,
        BOARDINFO_NETIF_VIR_BOARD_4 = BOARDINFO_NETIF_VIR_BOARD_BASE + 4,

        // Interface names the services query: wired 0 to 9, wireless from 100.
        ETHERNET0 = BOARDINFO_NETIF_ETH0,
        ETHERNET1 = BOARDINFO_NETIF_ETH1,
        WIRELESS = BOARDINFO_NETIF_WLS0,
        BoardCarrierNetInterface = BOARDINFO_NETIF_ETH0,
        Index0 = BOARDINFO_NETIF_ETH0,
        Index1 = BOARDINFO_NETIF_ETH1,
        Index2 = BOARDINFO_NETIF_ETH2,
        /// <summary>
        /// Index3 to Index9 are 3 to 9, wired-range numbers that no BOARDINFO_NETIF_ member names.
        /// </summary>
        Index3 = 3,
        Index4 = 4,
        Index5 = 5,
        Index6 = 6,
        Index7 = 7,
        Index8 = 8,
        Index9 = 9,
        /// <summary>
        /// Wifi1 is WLS0 (100) and Wifi2 is WLS1 (101): the number in the name starts at 1, the
        /// interface index at 0.
        /// </summary>
        Wifi1 = BOARDINFO_NETIF_WLS0,
        Wifi2 = BOARDINFO_NETIF_WLS1,
        First = BOARDINFO_NETIF_ETH0,
        BoardAppNetInterface = BOARDINFO_NETIF_WLS0,
        BOARD_INFO_NET_IF_NETWORK_INTERFACE_1 = BOARDINFO_NETIF_ETH0,
        WIFI = BOARDINFO_NETIF_WLS0,
        Ethernet0 = BOARDINFO_NETIF_ETH0,
        /// <summary>
        /// Ethernet102 equals WLS2 (102), which falls in the wireless range.
        /// </summary>
        Ethernet102 = BOARDINFO_NETIF_WLS2,
        NETIF_PRIMARY = BOARDINFO_NETIF_ETH0,
        NETIF_WIRELESS = BOARDINFO_NETIF_WLS0,
        NETIF_SECONDARY = BOARDINFO_NETIF_ETH1,
        /// <summary>
        /// NETIF_PHONE is 300, outside the wired, wireless and virtual-board ranges.
        /// </summary>
        NETIF_PHONE = 300,
    }

    /// <summary>
    /// Codes 0 to 3 pair the two media with the two places: even values are internal and odd ones
    /// external, HDD at 0 and 1, card at 2 and 3; INFERRED (4) falls outside that pattern and -1 is
    /// invalid.
    /// </summary>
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
        /// <summary>
        /// -1 is invalid; 0 to 11 follow one another with no aliases, so each number has exactly
        /// one name.
        /// </summary>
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
        /// <summary>
        /// AD9880 (10) ends the BOARDINFO_ list; the service names go on from 11 to 17 without
        /// sharing any value.
        /// </summary>
        BOARDINFO_ENCDEC_TYPE_AD9880            = 10,

        // Chip names the services compare with, each a type of its own.
        ENCDEC_LEO = 11,
        POET = 12,
        RICOH = 13,
        TW2968 = 14,
        TW5865 = 15,
        TVI_HI3521_A = 16,
        SEMIFAB_TW2865 = 17,
    }

    /// <summary>
    /// -1 marks an unset media type.
    /// </summary>
    public enum BoardInfoEncDecMediaType
    {
        /// <summary>
        /// A zeroed field reads as VIDEO (0), not INVALID, since INVALID is -1.
        /// </summary>
        BOARDINFO_ENCDEC_MEDIA_TYPE_INVALID     = -1,
        BOARDINFO_ENCDEC_MEDIA_TYPE_VIDEO       =  0,
        BOARDINFO_ENCDEC_MEDIA_TYPE_AUDIO       =  1,

        // Media names the services use.
        VIDEO = BOARDINFO_ENCDEC_MEDIA_TYPE_VIDEO,
        /// <summary>
        /// ENCDEC_MEDIA_VIDEO and VIDEO both equal the BOARDINFO_ video value 0; audio has no
        /// service alias.
        /// </summary>
        ENCDEC_MEDIA_VIDEO = BOARDINFO_ENCDEC_MEDIA_TYPE_VIDEO,
    }

    /// <summary>
    /// -1 marks an unset direction.
    /// </summary>
    public enum BoardInfoEncDecDir
    {
        /// <summary>
        /// A zeroed field reads as ENCODER (0), not INVALID, since INVALID is -1.
        /// </summary>
        BOARDINFO_ENCDEC_DIR_INVALID     = -1,
        BOARDINFO_ENCDEC_DIR_ENCODER     =  0,
        BOARDINFO_ENCDEC_DIR_DECODER     =  1,

        // Direction names the services use.
        DECODE = BOARDINFO_ENCDEC_DIR_DECODER,
        /// <summary>
        /// DECODE and ENCDEC_DIR_DEC are both 1; the encoder direction has no service alias.
        /// </summary>
        ENCDEC_DIR_DEC = BOARDINFO_ENCDEC_DIR_DECODER,
    }

    /// <summary>
    /// Sequential layout; the field order forms part of the structure's layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BoardInfoEncDecId
    {
        public BoardInfoBoardCpuInfo Cpu;   //!< CPU information.. What CPU has this encoder/decoder..
        public UInt32 CodecId;              //!< Encoder/Decoder ID related to the host CPU..
        /// <summary>
        /// Media and Dir are 0 in a zeroed struct, which reads as a video encoder rather than
        /// INVALID (-1), so an unfilled entry looks valid.
        /// </summary>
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
        /// <summary>
        /// Profiles run 0 to 3 with no invalid member, so a zeroed profile is PROFILE_0.
        /// </summary>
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
        /// <summary>
        /// DecoderId names a decoder on the CPU and DecoderInput an input on it, as CodecId and
        /// CodecInput do for the codec.
        /// </summary>
        public UInt32 DecoderId;
        public UInt32 DecoderInput;
    }

	/// <summary>
	/// -1 marks an invalid I2S mode; 0 is master.
	/// </summary>
	public enum BoardInfoAudioI2sMode {
        /// <summary>
        /// A zeroed I2S mode reads as MASTER (0), not INVALID.
        /// </summary>
        BOARDINFO_CODEC_AUDIO_I2S_MODE_INVALID     = -1,    //!< Invalid mode..
        BOARDINFO_CODEC_AUDIO_I2S_MODE_MASTER      =  0,    //!< Master..
        BOARDINFO_CODEC_AUDIO_I2S_MODE_SLAVE       =  1,    //!< Slave..
    }
}
