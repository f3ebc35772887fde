using System;
using System.Runtime.InteropServices;
using Version = Ion.Framework.IonVersion;

namespace Ion.Framework
{
    /// <summary>
    /// The board queries the services make beyond the BoardInfo calls above: the local-board
    /// forms, the product checks, the carrier, add-on, image and MCU versions, all answered by the
    /// native BoardInfo library.
    /// </summary>
    public partial class BoardInfoWrapper
    {
        #region DLLImports

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsAddonBoardPresent(BoardInfoBoard BoardId, BoardInfoCpu CpuId, BoardInfoAddonType AddonType);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool GetBoardCarrierType(BoardInfoBoard BoardId, ref BoardInfoCarrierType CarrierType);

        /// <summary>
        /// Packed uint, which GetBoardCarrierVersion turns into a Version.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true, EntryPoint = "GetBoardCarrierVersion")]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool GetBoardCarrierVersionInternal(BoardInfoBoard BoardId, ref uint rVersion);

        /// <summary>
        /// Packed uint of the firmware image installed on the CPU; callers build an IonVersion from it.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetImageVersion(BoardInfoBoardCpuInfo CpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetFirmwareBuildHash();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetDisplayOutputCount(BoardInfoBoardCpuInfo CpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetNbPwmOutputs(BoardInfoBoardCpuInfo CpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool GetProductOptionName(ref BoardInfoString name);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool GetProductLineString(ref BoardInfoString name);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool GetFlashPageSize(ref int PageSize);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool GetInputCfgInfo(BoardInfoBoard BoardId, uint InputId, ref InputCfgInfo rInputCfgInfo);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true, EntryPoint = "IsLicenseRequired")]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool IsLicenseRequiredInternal();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsBodycam2025();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsP360V2025();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsEvraLix1();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsEvraLix2();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsMobile();

        /// <summary>
        /// Applies the overrides of the hardware fields (BoardInfoOverrides) after SetHwFields.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool SetHwFieldsOverrides();

        /// <summary>
        /// Packed uints, which the methods below turn into a Version.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        private static extern uint GetMcuBootFwVersionInternal();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        private static extern uint GetMcuAppFwVersionInternal();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        private static extern uint GetFpgaFwVersionInternal();

        #endregion

        /// <summary>
        /// The board the unit itself is: the reference for its type, family and serial number.
        /// </summary>
        public static readonly BoardInfoBoard MACHINE_REFERENCE = BoardInfoBoard.BOARDINFO_BOARD_LOCAL;

        /// <summary>
        /// The board the unit's network output runs on, this board.
        /// </summary>
        public static readonly BoardInfoBoard MACHINE_OUT = BoardInfoBoard.BOARDINFO_BOARD_LOCAL;

        /// <summary>
        /// Slot id of the local board, as GetLocalBoardId reports it.
        /// </summary>
        public static BoardInfoBoard BoardId
        {
            get { return GetLocalBoardId(); }
        }

        public static BoardInfoBoard BoardLocalId
        {
            get { return GetLocalBoardId(); }
        }

        /// <summary>
        /// The local board's slot id as the integer board id the components carry.
        /// </summary>
        public static int ThisBoardId
        {
            get { return (int)GetLocalBoardId(); }
        }

        public static string ThisBoardSerialNum
        {
            get
            {
                BoardInfoString serial = new BoardInfoString();
                GetBoardSerialNumberString(BoardInfoBoard.BOARDINFO_BOARD_LOCAL, ref serial);
                return (string)serial;
            }
        }

        public static bool IsLicenseRequired
        {
            get { return IsLicenseRequiredInternal(); }
        }

        /// <summary>
        /// Type of the local board.
        /// </summary>
        public static BoardInfoBoardType GetBoardType()
        {
            return GetBoardType(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
        }

        /// <summary>
        /// Type of the local board, which is given too.
        /// </summary>
        public static BoardInfoBoardType GetBoardType(out BoardInfoBoard board)
        {
            board = BoardInfoBoard.BOARDINFO_BOARD_LOCAL;
            return GetBoardType(board);
        }

        // The boards as the services keep them: the int BoardId of a component.
        public static BoardInfoBoardType GetBoardType(int boardId)
        {
            return GetBoardType((BoardInfoBoard)boardId);
        }

        public static BoardInfoBoardFamily GetBoardFamily(int boardId)
        {
            return GetBoardFamily((BoardInfoBoard)boardId);
        }

        public static Version GetBoardVersion(int boardId)
        {
            return GetBoardVersion((BoardInfoBoard)boardId);
        }

        public static bool ResolveAudioOutput(int boardId, uint boardOutput, out BoardInfoMediaIoLocation mediaLocation)
        {
            mediaLocation = new BoardInfoMediaIoLocation();
            return ResolveAudioOutput((BoardInfoBoard)boardId, boardOutput, ref mediaLocation);
        }

        public static Version GetBoardVersion()
        {
            return GetBoardVersion(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
        }

        public static bool IsBodycam()
        {
            return GetBoardType() == BoardInfoBoardType.BOARDINFO_BOARDID_BODYCAM;
        }

        public static bool IsP360()
        {
            return GetBoardType() == BoardInfoBoardType.BOARDINFO_BOARDID_PERCEPT360;
        }

        /// <summary>
        /// True when the local board is of the given type and version major.minor and, when an OEM
        /// id is given, made for that OEM.
        /// </summary>
        public static bool IsBoardMatch(BoardInfoBoardType boardType, byte major, byte minor, BoardInfoOemId oemId = BoardInfoOemId.BOARDINFO_OEMID_INVALID)
        {
            if (GetBoardType() != boardType)
            {
                return false;
            }
            Version version = GetBoardVersion();
            if (version.Major != major || version.Minor != minor)
            {
                return false;
            }
            return oemId == BoardInfoOemId.BOARDINFO_OEMID_INVALID || GetOemId() == oemId;
        }

        /// <summary>
        /// Leaves version as it was when the board has no carrier.
        /// </summary>
        public static bool GetBoardCarrierVersion(BoardInfoBoard BoardId, ref Version version)
        {
            uint packed = 0;
            if (!GetBoardCarrierVersionInternal(BoardId, ref packed))
            {
                return false;
            }
            version = new Version(packed);
            return true;
        }

        public static Version GetMcuBootFwVersion()
        {
            return new Version(GetMcuBootFwVersionInternal());
        }

        public static Version GetMcuAppFwVersion()
        {
            return new Version(GetMcuAppFwVersionInternal());
        }

        public static Version GetFpgaFwVersion()
        {
            return new Version(GetFpgaFwVersionInternal());
        }
    }

    /// <summary>
    /// Signal levels one video input offers on its serial (I2C and UART), auxiliary power and data
    /// lines, as GetInputCfgInfo fills them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct InputCfgInfo
    {
        public InputCfgLevelSelect SerialI2cLevels;
        public InputCfgLevelSelect SerialUartLevels;
        public InputCfgLevelSelect AuxPowerLevels;
        public InputCfgLevelSelect DataLevels;
    }
}
