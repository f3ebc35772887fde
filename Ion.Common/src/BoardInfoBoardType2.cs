/*
 * Gives names to integer board type identifiers, with -1 as an explicit invalid marker and every
 * value from 0 to 65 named exactly once. Each member sets its number explicitly, so moving lines
 * around keeps the values the same, while editing a number changes which name an integer maps to.
 */
namespace Ion.Common {
    
    /// <summary>
    /// The underlying type is int, so casting an int outside -1..65 still gives a value of this
    /// type that matches no member; Enum.IsDefined separates named values from such casts.
    /// </summary>
    public enum BoardInfoBoardType2 {
        
        /// <summary>
        /// The only negative member, set apart from the valid range that starts at 0.
        /// </summary>
        BOARDINFO_BOARDID_INVALID=-1,
        
        /// <summary>
        /// Zero is the default of the enum, so a field or array element that is never assigned
        /// reads as this member, not as BOARDINFO_BOARDID_INVALID.
        /// </summary>
        BOARDINFO_BOARDID_E1600_OBSOLETE=0,
        
        BOARDINFO_BOARDID_E200=1,
        
        BOARDINFO_BOARDID_E100=2,
        
        BOARDINFO_BOARDID_MG3500_EVP=3,
        
        BOARDINFO_BOARDID_AVENC4=4,
        
        BOARDINFO_BOARDID_E3200=5,
        
        BOARDINFO_BOARDID_R100=6,
        
        BOARDINFO_BOARDID_ARCHIVER=7,
        
        BOARDINFO_BOARDID_E400=8,
        
        BOARDINFO_BOARDID_E100HD=9,
        
        BOARDINFO_BOARDID_CR10=10,
        
        BOARDINFO_BOARDID_ION_SERVER=11,
        
        BOARDINFO_BOARDID_CR20=12,
        
        BOARDINFO_BOARDID_CR30=13,
        
        BOARDINFO_BOARDID_E100_MINI=14,
        
        BOARDINFO_BOARDID_CR25=15,
        
        BOARDINFO_BOARDID_CR35=16,
        
        BOARDINFO_BOARDID_CR21=17,
        
        BOARDINFO_BOARDID_CR31=18,
        
        BOARDINFO_BOARDID_MPCX28=19,
        
        BOARDINFO_BOARDID_CR40=20,
        
        BOARDINFO_BOARDID_CR43=21,
        
        BOARDINFO_BOARDID_CR15=22,
        
        BOARDINFO_BOARDID_TVE110SD=23,
        
        BOARDINFO_BOARDID_CR15L=24,
        
        BOARDINFO_BOARDID_CR47=25,
        
        BOARDINFO_BOARDID_CR41=26,
        
        BOARDINFO_BOARDID_CR16T=27,
        
        BOARDINFO_BOARDID_TVM_ONBOARD=28,
        
        BOARDINFO_BOARDID_CONTROLSTATION=29,
        
        BOARDINFO_BOARDID_E100_MINI_LOOK=30,
        
        BOARDINFO_BOARDID_CR26=31,
        
        BOARDINFO_BOARDID_CR16Tv2=32,
        
        BOARDINFO_BOARDID_CR5_TWR4=33,
        
        BOARDINFO_BOARDID_CR5_1U4=34,
        
        BOARDINFO_BOARDID_CR5_2U8=35,
        
        BOARDINFO_BOARDID_CR5_2U12=36,
        
        BOARDINFO_BOARDID_CM100=37,
        
        BOARDINFO_BOARDID_CR22=38,
        
        BOARDINFO_BOARDID_CR27=39,
        
        BOARDINFO_BOARDID_A130=40,
        
        BOARDINFO_BOARDID_CR43v2=41,
        
        BOARDINFO_BOARDID_CR47v2=42,
        
        BOARDINFO_BOARDID_CR15S=43,
        
        BOARDINFO_BOARDID_CR15Si7=44,

        /// <summary>
        /// From here on the members keep the same explicit, one-step numbering; only the spacing
        /// around the equals sign differs.
        /// </summary>
        BOARDINFO_BOARDID_TRACEB304TR=45,

        BOARDINFO_BOARDID_R200 = 46,

        BOARDINFO_BOARDID_CR5x_TWR2 = 47,
        
        BOARDINFO_BOARDID_SKYVIEW_ULTRA = 48,
        
        BOARDINFO_BOARDID_CR41i3 = 49,

        BOARDINFO_BOARDID_A200 = 50,

        BOARDINFO_BOARDID_CR5x_TW4 = 51,

        BOARDINFO_BOARDID_CR16LS = 52,
        
        BOARDINFO_BOARDID_CIRRUS_SERVER = 53,
        
        BOARDINFO_BOARDID_CIRRUS_WORKSTATION = 54,

        BOARDINFO_BOARDID_R100S = 55,

        BOARDINFO_BOARDID_A300 = 56,

        BOARDINFO_BOARDID_A250 = 57,

        BOARDINFO_BOARDID_INTEVO_ADV = 58,
        
        BOARDINFO_BOARDID_INTEVO_CMP = 59,
        
        BOARDINFO_BOARDID_INTEVO_MINI = 60,
        
        BOARDINFO_BOARDID_R150 = 61,
        
        BOARDINFO_BOARDID_A300_DEVKIT = 62,
        
        BOARDINFO_BOARDID_QUECTEL_DEVKIT = 63,
        
        BOARDINFO_BOARDID_R102 = 64,
        
        /// <summary>
        /// The highest value, 65. A new member that takes 66 keeps every existing number unchanged.
        /// </summary>
        BOARDINFO_BOARDID_QUECTEL=65,
    }
}
