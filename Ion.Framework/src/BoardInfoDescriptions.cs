/*
 * Declares board family, carrier and override enums plus an add-on board struct laid out for
 * native marshalling. Most enum members are aliases that share a value with another member. C#
 * accepts duplicate enum values without complaint, so an aliased value compares equal under every
 * one of its names. When such a value is formatted with ToString or Enum.GetName, any one of its
 * names may be returned, not necessarily the one written in code.
 */
using System;
using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// INVALID is -1 so SERVER stays at 0; later families follow in declaration order.
    /// </summary>
    public enum BoardInfoBoardFamily
    {
        BOARDINFO_BOARD_FAMILY_INVALID = -1,
        BOARDINFO_BOARD_FAMILY_SERVER = 0,
        /// <summary>
        /// Members without an explicit value count up from SERVER at 0, so MG3500 is 1, ANDROID is
        /// 8 and GATEWAY is 11.
        /// </summary>
        BOARDINFO_BOARD_FAMILY_MG3500,
        BOARDINFO_BOARD_FAMILY_CIRRUS,
        BOARDINFO_BOARD_FAMILY_CM100,
        BOARDINFO_BOARD_FAMILY_RENNEDOR,
        BOARDINFO_BOARD_FAMILY_DECODER_X86,
		BOARDINFO_BOARD_FAMILY_RENNEDOR4K,
		BOARDINFO_BOARD_FAMILY_INTEVO,
        BOARDINFO_BOARD_FAMILY_ANDROID,
        BOARDINFO_BOARD_FAMILY_RENNEDOR_IM,
        BOARDINFO_BOARD_FAMILY_BRANOZO,   // BranoZo
        BOARDINFO_BOARD_FAMILY_GATEWAY,

        // Family names the services compare with: an alias where it names a family above, else a family
        // of its own.
        EMC2 = 12,
        IMX6 = 13,
        Mercury2 = 14,
        TENUM = 15,
        Antares = 16,
        ION_BOARD_FAMILY_MFI = 17,
        /// <summary>
        /// BoardFamilyAndroid, Android and BOARDINFO_BOARD_FAMILY_ANDROID all equal 8, so a test
        /// against any one of them matches the others.
        /// </summary>
        BoardFamilyAndroid = BOARDINFO_BOARD_FAMILY_ANDROID,
        DigitalQ = 18,
        Dioxis = 19,
        RENNEDOR = BOARDINFO_BOARD_FAMILY_RENNEDOR,
        MICRO = 20,
        EncoderOnly = 21,
        Server = BOARDINFO_BOARD_FAMILY_SERVER,
        Kepler = 22,
        DAX = 23,
        BOARD_FAMILY_NEXUS = 24,
        BOARD_FAMILY_G4S = 25,
        Hercules = 26,
        Android = BOARDINFO_BOARD_FAMILY_ANDROID,
        HERMES = 27,
        BIF_B1 = 28,
        APX_NEXT = 29,
        BOARDFAMILY_CAT = 30,
        BoardFamilyNtsc = 31,
        POTOMAC = 32,
        TANGELO = 33,
        Media200 = 34,
        Media500 = 35,
        Media700 = 36,
        AndroidTX6 = 37,
        endEq1 = 38,
        Cerberus = 39,
        Caliban = 40,
        BOARD_FAMILY_DECODER = BOARDINFO_BOARD_FAMILY_DECODER_X86,
        BOARD_FAMILY_GATEWAY = BOARDINFO_BOARD_FAMILY_GATEWAY,
        SC600T = 41,
        SCRATCH32 = 42,
        Mobility = 43,
        Client = 44,
        BassDeluxe = 45,
        CORE2 = 46,
        MICRO_12 = 47,
        Arrow = 48,
        SdsRaptor = 49,
        VM2000 = 50,
        ION_BOARD_FAMILY_SiennaNano = 51,
        ION_BOARD_FAMILY_GreenhillP2020 = 52,
        ION_BOARD_FAMILY_GiantOrca = 53,
        ION_BOARD_FAMILY_SiennaE = 54,
        AM335x = 55,
        SitaraM4 = 56,
        Linux = 57,
        VECTOR = 58,
        PLUTO = 59,
        MARS = 60,
        VENUS = 61,
        BRANOZO = BOARDINFO_BOARD_FAMILY_BRANOZO,
        R200 = 62,
        R300 = 63,
        VEHICLE_MANAGER = 64,
        CBMIO = 65,
        SBMIO = 66,
        Spectra = 67,
        MQ = 68,
        LEO = 69,
        IE2300 = 70,
        IE710 = 71,
        IE710KP11 = 72,
        BoardFamilyThunder = 73,
        /// <summary>
        /// Unknown, INVALID_BOARD_FAMILY, UNKNOWN and BOARDINFO_BOARD_FAMILY_INVALID are all -1.
        /// Unknown and UNKNOWN differ only in letter case.
        /// </summary>
        Unknown = BOARDINFO_BOARD_FAMILY_INVALID,
        Media300 = 74,
        endEq3 = 75,
        endEq4 = 76,
        endEq2 = 77,
        Hudson = 78,
        Cello1 = 79,
        Cello2 = 80,
        Light_Family_1 = 81,
        Light_Family_2 = 82,
        Hydra = 83,
        MSM8x26 = 84,
        BOARD_FAMILY_OMNI = 85,
        BOARDINFO_BOARD_FAMILY_DECODER = BOARDINFO_BOARD_FAMILY_DECODER_X86,
        LINUX_6455 = 86,
        SECURT3 = 87,
        DM500 = 88,
        BOARD_FAMILY_G4X = 89,
        NODE = 90,
        DiscoFamily = 91,
        BOARDFAMILY_WARP = 92,
        Vq4KSeries = 93,
        Miniconf8000 = 94,
        Virtual4KChild = 95,
        BoardFamilyMaggie = 96,
        Black = 97,
        eION3 = 98,
        FRAMEGRABBERXT = 99,
        INVALID_BOARD_FAMILY = BOARDINFO_BOARD_FAMILY_INVALID,
        UNKNOWN = BOARDINFO_BOARD_FAMILY_INVALID,
        SDI = 100,
        TVI = 101,
        CX25817 = 102,
        EVIVS = 103,
        ATAHUALPA = 104,
        ARD = 105,
        EXAR = 106,
        BIGFOOT = 107,
        Narada = 108,
        BOARD_FAMILY_RIO = 109,
        /// <summary>
        /// The highest value is 110. A new family needs an explicit number that no other member
        /// uses.
        /// </summary>
        BOARD_FAMILY_GENEVA = 110,
    }

    /// <summary>
    /// A struct uses sequential layout by default, so isUsed comes before Type in the marshalled
    /// form.
    /// </summary>
    public struct AddonBoardDescription
    {
        /// <summary>
        /// Marshals the bool as one byte instead of the default four-byte Win32 BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool isUsed;
        public BoardInfoAddonType Type;
    };

    /// <summary>
    /// ERROR, Unknown and UNAVAILABLE all equal -1. ARD_PLUS through ION_CHASSIS_STANDARD take
    /// explicit values 2 to 6.
    /// </summary>
    public enum BoardInfoCarrierType
    {
        /// <summary>
        /// INVALID is -1, leaving 0 and 1 for the two carriers.
        /// </summary>
        BOARDINFO_CARRIER_INVALID = -1,
        BOARDINFO_CARRIER_REF_4K = 0,
        BOARDINFO_CARRIER_DUAL_4K = 1,

        // Carrier names the services compare with.
        ARD_PLUS = 2,
        ARD = 3,
        /// <summary>
        /// Default is 0, the same as REF_4K, which is also what default(BoardInfoCarrierType)
        /// yields.
        /// </summary>
        Default = BOARDINFO_CARRIER_REF_4K,
        ERROR = BOARDINFO_CARRIER_INVALID,
        PoE = 4,
        Unknown = BOARDINFO_CARRIER_INVALID,
        EX1 = 5,
        ION_CHASSIS_STANDARD = 6,
        UNAVAILABLE = BOARDINFO_CARRIER_INVALID,
    }

    public enum BoardInfoOverrides
    {
        /// <summary>
        /// This is the only member and it is 0, so default(BoardInfoOverrides) equals it.
        /// </summary>
        BOARDINFO_OVERRIDE_USE_VIDEO_DECODE_DMA = 0
    }
}
