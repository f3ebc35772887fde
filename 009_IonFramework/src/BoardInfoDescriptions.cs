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
        BOARDINFO_BOARD_FAMILY_GATEWAY
    }

    public struct AddonBoardDescription
    {
        /// <summary>
        /// Marshals the bool as one byte instead of the default four-byte Win32 BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool isUsed;
        public BoardInfoAddonType Type;
    };

    public enum BoardInfoCarrierType
    {
        /// <summary>
        /// INVALID is -1, leaving 0 and 1 for the two carriers.
        /// </summary>
        BOARDINFO_CARRIER_INVALID = -1,
        BOARDINFO_CARRIER_REF_4K = 0,
        BOARDINFO_CARRIER_DUAL_4K = 1,
    }

    public enum BoardInfoOverrides
    {
        BOARDINFO_OVERRIDE_USE_VIDEO_DECODE_DMA = 0
    }
}
