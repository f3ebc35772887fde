/*
 * Bridges managed code to the native board-information library: P/Invoke entry points query and
 * feed board, CPU, codec, storage and serial data, and managed helpers build the board description
 * those entry points consume. SetHwFields first completes the hardware data file with production
 * date, serial number and MAC keys, then runs the native initialization. Init reads the local
 * board's name and version from native code and parses the matching XML config into the shared
 * static m_Board through nested parsers for CPU, codec, encoder/decoder, media I/O, storage and
 * serial. It then hands that description to the native AddBoard. Errors inside the config parse
 * are caught and surface as a false return through the static validConfig flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Version = Ion.Framework.IonVersion;

namespace Ion.Framework
{
    public partial class BoardInfoWrapper
    {
        #region "BoardInfo constants"

        /// <summary>
        /// Maximum string length for board and cpu serial numbers.
        /// </summary>
        public const int BOARDINFO_SERIALNUMBER_LEN = 16;
        /// <summary>
        /// Maximum number of boards in a system based on the BCI Software.
        /// </summary>
        public const int BOARDINFO_MAX_BOARDS = 8;
        /// <summary>
        /// Maximum number of CPU in a system based on the BCI Software.
        /// </summary>
        public const int BOARDINFO_MAX_CPUS = 8;
        /// <summary>
        /// Maximum string length for board, cpu and firmware names.
        /// </summary>
        public const int BOARDINFO_NAMELEN_MAX = 64;
        /// <summary>
        /// Length limit for long names: 256, against the 64 of BOARDINFO_NAMELEN_MAX.
        /// </summary>
        public const int BOARDINFO_LONGNAMELEN_MAX = 256;
        /// <summary>
        /// Maximum string length for cpu, device and storage path descriptions.
        /// </summary>
        public const int BOARDINFO_SHORTSTRING_MAX = 16;
        /// <summary>
        /// Maximum string length for board and video decoder alias.
        /// </summary>
        public const int BOARDINFO_ALIAS_MAX = 32;

        /// <summary>
        /// Maximum number of video decoders that can be connected to the board. 
        /// </summary>
        public const int BOARDINFO_VIDEO_DECODER_MAX = 4;
        /// <summary>
        /// Maximum number of audio decoders that can be connected to the board. 
        /// </summary>
        public const int BOARDINFO_AUDIO_DECODER_MAX = 4;
        /// <summary>
        /// Maximum number of video encoders that can be connected to the board. 
        /// </summary>
        public const int BOARDINFO_VIDEO_ENCODER_MAX = 4;
        /// <summary>
        /// Maximum number of audio encoders that can be connected to the board. 
        /// </summary>
        public const int BOARDINFO_AUDIO_ENCODER_MAX = 4;
        /// <summary>
        /// Maximum number of Receptors on one Encoder/Decoder.
        /// </summary>
        public const int BOARDINFO_MEDIA_IO_PER_ENCDEC_MAX = 4;
        /// <summary>
        /// Maximum number of codecs per cpu.
        /// </summary>
        public const int BOARDINFO_CODEC_MAX = 4;

        /// <summary>
        /// Maximum number of video inputs.
        /// </summary>
        public const int BOARDINFO_MEDIA_VIDEO_INPUT_MAX = 16;
        /// <summary>
        /// Maximum number of audio inputs.
        /// </summary>
        public const int BOARDINFO_MEDIA_AUDIO_INPUT_MAX = 4;
        /// <summary>
        /// Maximum number of video outputs.
        /// </summary>
        public const int BOARDINFO_MEDIA_VIDEO_OUTPUT_MAX = 4;
        /// <summary>
        /// Maximum number of audio outputs.
        /// </summary>
        public const int BOARDINFO_MEDIA_AUDIO_OUTPUT_MAX = 4;
        /// <summary>
        /// Maximum number of Serial Port per Cpu.
        /// </summary>
        public const int BOARDINFO_SERIAL_CPU_MAX = 2;

        /// <summary>
        /// Number of storage slots per CPU. ParseConfigFile sizes each CPU's aStorageInfo array
        /// with it, so a StorageDevice Id in the config must be 0 to 5; otherwise the index throws
        /// and the whole parse fails.
        /// </summary>
        public const int BOARDINFO_STORAGE_DEVICE_MAX = 6;

        #endregion

        #region DLLImports

        // BoardInfo functions
        static internal bool validConfig = false;

        /// <summary>
        /// Runs the native initialization and is called only from SetHwFields. As with the other
        /// imports here, SetLastError lets Marshal.GetLastWin32Error report the native error after
        /// a call. MarshalAs(I1) reads the return as a one-byte bool instead of the default
        /// four-byte Win32 BOOL.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool BoardInfoInit();

        /// <summary>
        /// Passes the board description to native code by reference. Init calls it with the parsed
        /// m_Board and treats a false return as failure.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool AddBoard(BoardInfoBoard BoardId, ref BoardDescription rBoard);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool RemoveBoard(BoardInfoBoard BoardId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoOemId GetOemId();

        /// <summary>
        /// Fills the caller's string struct in place through the ref parameter; the string getters
        /// below all follow this same pattern.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetOemName(ref BoardInfoString name);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsOptionPresent(BoardInfoOptions Option);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoProductId GetProductId();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoProductCategory GetProductCategory();

        /// <summary>
        /// Returns a packed version value that only GetProductVersion reads, wrapping it in a
        /// Version so callers never handle the raw uint.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        private static extern uint GetProductVersionInternal();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetProductName(ref BoardInfoString name);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetProductFullName(ref BoardInfoLongString fullName);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetBoardSerialNumber(BoardInfoBoard BoardId, ref BoardInfoSerialNumber serial);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetBoardSerialNumberString(BoardInfoBoard BoardId, ref BoardInfoString serial);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetBoardProductionDate(BoardInfoBoard BoardId, ref BoardInfoString prodDate);

        /// <summary>
        /// Raw packed firmware version, wrapped by GetFirmwareVersion in the same way.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        private static extern uint GetFirmwareVersionInternal();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetFirmwareBuild();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetFirmwareBuildDate(ref BoardInfoString buildDate);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetFirmwareName(ref BoardInfoString name);

        /// <summary>
        /// Returns the id of the board this code runs on. Init passes it to AddBoard, while the
        /// name and version lookups in Init use the BOARDINFO_BOARD_LOCAL alias instead.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoBoard GetLocalBoardId();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoBoardFamily GetBoardFamily(BoardInfoBoard BoardId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoBoardType GetBoardType(BoardInfoBoard BoardId);

        /// <summary>
        /// Raw packed board version, wrapped by GetBoardVersion; Init relies on it to choose the
        /// config file name.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        private static extern uint GetBoardVersionInternal(BoardInfoBoard BoardId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetBoardSlotCount();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsBoardSlotPresent(UInt32 SlotId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetBoardName(BoardInfoBoard BoardId, ref BoardInfoString name);

        /// <summary>
        /// Same name lookup as GetBoardName, but keyed by a board type rather than by a board that
        /// must be present.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetBoardNameFromType(BoardInfoBoardType BoardType, ref BoardInfoString name);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetBoardFullName(BoardInfoBoard BoardId, ref BoardInfoString fullName);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetBoardCpuCount(BoardInfoBoard BoardId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetBoardCount();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoBoardCpuInfo GetLocalCpuId();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetBootLoaderDate(BoardInfoBoardCpuInfo CpuId, ref BoardInfoString rBootLoaderDate);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetBootLoaderVersion(BoardInfoBoardCpuInfo CpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoCpuType GetCpuType(BoardInfoBoardCpuInfo CpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetCpuSpeed(BoardInfoBoardCpuInfo CpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetCpuMemory(BoardInfoBoardCpuInfo CpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsLocalCpuMaster();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsSingleCpu();

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsBoardPresent(BoardInfoBoard BoardId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsCpuPresent(BoardInfoBoardCpuInfo CpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool BoardSupportsOnTheFlyStandardChange(BoardInfoBoard BoardId);

        /// <summary>
        /// Type-based counterpart of the call above, answering for a board type without needing a
        /// board id.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool BoardTypeSupportsOnTheFlyStandardChange(BoardInfoBoardType BoardType);

        /// <summary>
        /// Native counterparts of the NbIoInputs and NbIoOutputs attributes that ParseCpuXml reads
        /// from the config.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetNbIoInputs(BoardInfoBoardCpuInfo CpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetNbIoOutputs(BoardInfoBoardCpuInfo CpuId);

        /// <summary>
        /// Takes the MAC address by value as input, whereas GetMacAddress below takes it by ref and
        /// fills it.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void UpdateMacAddress(BoardInfoBoard Board, BoardInfoCpu Cpu, BoardInfoNetIf netif, BoardInfoMacAddress macAddr);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern void GetMacAddress(BoardInfoBoard Board, BoardInfoCpu Cpu, BoardInfoNetIf netif, ref BoardInfoMacAddress macAddr);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetVideoInputCount(BoardInfoBoardCpuInfo cpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetVideoOutputCount(BoardInfoBoardCpuInfo cpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetAudioInputCount(BoardInfoBoardCpuInfo cpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetAudioOutputCount(BoardInfoBoardCpuInfo cpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetSerialPortCount(BoardInfoBoardCpuInfo cpuId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool GetSerialPortPath(BoardInfoBoardCpuInfo cpuId, uint CpuSerialId, ref BoardInfoShortString rPath);

        /// <summary>
        /// Returns the same flag type that ParseSerialXml builds by OR-ing, so one port can report
        /// more than one communication standard at once.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoSerialCommunicationType GetSerialPortCommunicationType(BoardInfoBoardCpuInfo cpuId, uint CpuSerialId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetStorageDeviceCount(BoardInfoBoardCpuInfo cpuId);

        /// <summary>
        /// Returns the same enum that ParseStorageXml assigns from a StorageDevice element's Type
        /// attribute.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoStorageDeviceType GetStorageDeviceType(BoardInfoBoardCpuInfo cpuId, uint DeviceId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsStorageDeviceTypeInternal(BoardInfoBoardCpuInfo cpuId, uint deviceId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool GetStorageDevicePath(BoardInfoBoardCpuInfo cpuId, uint DeviceId, ref BoardInfoString rPath);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsStorageDevicePresent(BoardInfoBoardCpuInfo cpuId, uint DeviceId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsStorageDevicePathPresent(ref BoardInfoString rPath);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetNbCodecsForCpu(BoardInfoBoardCpuInfo cpuId);

        /// <summary>
        /// These three getters return the same enum and numeric types that ParseCodecXml fills:
        /// codec configuration, I2S mode and XIN.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoCodecConfiguration GetCodecConfig(BoardInfoBoardCpuInfo cpuId, uint codecId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoAudioI2sMode GetAudioI2SMode(BoardInfoBoardCpuInfo cpuId, uint codecId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetCodecXin(BoardInfoBoardCpuInfo cpuId, uint codecId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern uint GetNbEncDecsForCodec(ref BoardInfoEncDecId rDecoderInfo);

        /// <summary>
        /// These three getters use the same enum and byte types that ParseMediaEncDec fills: type,
        /// I2C address and profile.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoEncDecType GetEncDecType(ref BoardInfoEncDecId rDecoderInfo, uint DecoderId);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern byte GetEncDecAddress(ref BoardInfoEncDecId rDecoderInfo, uint DecoderId, ref BoardInfoShortString rDevice);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern BoardInfoEncDecProfile GetEncDecProfile(ref BoardInfoEncDecId rDecoderInfo, uint DecoderId);

        /// <summary>
        /// Fills rMediaLocation from a board-level input number. ReverseResolveVideoInput below
        /// maps a location back to a board number, and the audio, output and serial pairs follow
        /// the same two-way pattern.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ResolveVideoInput(BoardInfoBoard BoardId, uint BoardInput, ref BoardInfoMediaIoLocation rMediaLocation);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ResolveVideoOutput(BoardInfoBoard BoardId, uint BoardOutput, ref BoardInfoMediaIoLocation rMediaLocation);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ResolveAudioInput(BoardInfoBoard BoardId, uint BoardInput, ref BoardInfoMediaIoLocation rMediaLocation);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ResolveAudioOutput(BoardInfoBoard BoardId, uint BoardOutput, ref BoardInfoMediaIoLocation rMediaLocation);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ResolveSerialPort(BoardInfoBoard BoardId, uint BoardNo, ref BoardInfoSerialLocation rSerialLocation);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ReverseResolveVideoInput(ref BoardInfoMediaIoLocation rMediaLocation, ref uint rBoardInput);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ReverseResolveVideoOutput(ref BoardInfoMediaIoLocation rMediaLocation, ref uint rBoardOutput);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ReverseResolveAudioInput(ref BoardInfoMediaIoLocation rMediaLocation, ref uint rBoardInput);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ReverseResolveAudioOutput(ref BoardInfoMediaIoLocation rMediaLocation, ref uint rBoardOutput);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool ReverseResolveSerialPort(ref BoardInfoSerialLocation rSerialLocation, ref uint rBoardNo);

        /// <summary>
        /// Both serialization calls pass the CpuDescription by reference. Create receives a native
        /// list pointer through rpVariantList, while Parse takes such a pointer as input and reads
        /// it back into rCpu; both return an int.
        /// </summary>
        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern int CreateSerializedCpuDescriton(ref CpuDescription rCpu, ref IntPtr rpVariantList);

        [DllImport("Ion.Unmanaged.dll", SetLastError = true)]
        public static extern int ParseSerializedCpuDescriton(ref CpuDescription rCpu, IntPtr pVariantList);
        #endregion


        /// <summary>
        /// Sentinel pairing the invalid board with the invalid CPU, for places that need a "no CPU"
        /// BoardInfoBoardCpuInfo value.
        /// </summary>
        public static readonly BoardInfoBoardCpuInfo INVALID_CPU = new BoardInfoBoardCpuInfo(BoardInfoBoard.BOARDINFO_BOARD_INVALID, BoardInfoCpu.BOARDINFO_CPU_INVALID);
        /// <summary>
        /// Shorthand for the local board's local CPU, for the getters that take a
        /// BoardInfoBoardCpuInfo.
        /// </summary>
        public static readonly BoardInfoBoardCpuInfo LOCAL_CPU = new BoardInfoBoardCpuInfo(BoardInfoBoard.BOARDINFO_BOARD_LOCAL, BoardInfoCpu.BOARDINFO_CPU_LOCAL);

        /// <summary>
        /// Called once the agent has started its services.
        /// </summary>
        public delegate void SystemBootedDelegate();

        /// <summary>
        /// Raised once the agent has started its services (system boot completed).
        /// </summary>
        public static event SystemBootedDelegate OnSystemBooted;

        /// <summary>
        /// Raises OnSystemBooted synchronously on the calling thread; with no subscribers it does
        /// nothing.
        /// </summary>
        internal static void NotifySystemBooted()
        {
            // The event is copied to a local first so that a subscriber removing itself between
            // the null check and the call cannot make the call hit null.
            SystemBootedDelegate handler = OnSystemBooted;
            if (handler != null)
            {
                // Handlers run in subscription order. An exception from one handler stops the rest
                // and propagates to whoever called NotifySystemBooted.
                handler();
            }
        }

        /// <summary>
        /// Family of the local board.
        /// </summary>
        public static BoardInfoBoardFamily GetBoardFamily()
        {
            // Overload for the local board; each call goes to the native library and nothing is
            // cached.
            return GetBoardFamily(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
        }

        /// <summary>
        /// True on the x86 decoder boards, which decode in hardware at full rate.
        /// </summary>
        public static bool IsHighPerformanceDecoder
        {
            // Re-queries the native board family on every read of the property.
            get { return GetBoardFamily() == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_DECODER_X86; }
        }

        /// <summary>
        /// Shared Version built from the parts 1, 0, 0, 5. It is readonly rather than const because
        /// a Version instance cannot be a compile-time constant.
        /// </summary>
        public static readonly Version E100_BAD_AUDIO_MAX_VER = new Version(1, 0, 0, 5); //v1.0.0.5

        /// <summary>
        /// Initialize the Hw Fieds shared memory values in BoardInfo.
        /// </summary>
        public static bool SetHwFields()
        {
            // Runs before the native init. If the data file is missing or unreadable, the
            // exception from WriteBoardInfoFile escapes here and BoardInfoInit is never reached.
            WriteBoardInfoFile();

            bool InitOk = BoardInfoInit();

            // A failure is logged as critical and also thrown, so the method never returns false:
            // callers see either true or an exception.
            if (!InitOk)
            {
                ILogger logger = IonLogger.GetInstance();
                string message = "SetHwFields - BoardInfoInit failed.";
                logger.Log(TraceModule.Framework, TraceLevel.Critical, message);
                throw new Exception(message);
            }
            return InitOk;
        }

        /// <summary>
        /// Loads the local board description and registers it with native code. Success is reported
        /// through the return value, and a one-line status through Message.
        /// </summary>
        public static bool Init(out string Message)
        {
            bool status = false;
            string message = null;
            BoardInfoBoard localBoardId = BoardInfoBoard.BOARDINFO_BOARD_LOCAL;
            BoardInfoString boardName = new BoardInfoString();
            // Fills boardName from native code; the string cast below turns the struct into the
            // name used to build the config file name.
            BoardInfoWrapper.GetBoardName(localBoardId, ref boardName);

            // Parse Config File
            if (ParseConfigFile((string)boardName, GetBoardVersion(localBoardId), ref m_Board))
            {
                // Reached only after a successful parse, so AddBoard always receives a fully
                // parsed m_Board. The board id comes from GetLocalBoardId rather than from the
                // local alias.
                if (AddBoard(BoardInfoWrapper.GetLocalBoardId(), ref m_Board))
                {
                    status = true;
                }
                else
                    message = "BoardInfo - AddBoard failed.";
            }
            else
                message = "BoardInfo - ParseConfigFile failed.";

			// Message is assigned on both paths, as an out parameter requires: a fixed success
			// text, or the text of the first step that failed.
			if (status)
			{
				Message = "BoardInfo - Init - Done";
			}
			else
			{
				Message = message;
			}

            return status;
        }

        /// <summary>
        /// For a board named N whose version prints as V, this gives "BoardInfo.N.V.config". Both
        /// the name and the Version text must match the file on disk, or the open in
        /// ParseConfigFile fails.
        /// </summary>
        internal static string GetConfigFileName(string BoardName, Version BoardVersion)
        {
            return "BoardInfo." + BoardName + "." + BoardVersion.ToString() + ".config";
        }

        /// <summary>
        /// Static description shared by Init, which fills it by reference, and GetLocalBoard, which
        /// returns it. Until Init runs it is only the default-constructed value.
        /// </summary>
        static BoardDescription m_Board = new BoardDescription();
        public static BoardDescription GetLocalBoard()
        {
            // Returns whatever Init last parsed into the shared field.
            return m_Board;
        }

        /// <summary>
        /// Reallocates every array in Board to its fixed size, then reads the XML config and fills
        /// the slots it names. Any exception inside is caught, printed and turned into a false
        /// return through validConfig; causes include a missing file, a bad attribute, an
        /// out-of-range Id or a duplicate Id.
        /// </summary>
        public static bool ParseConfigFile(string BoardName, Version BoardVersion, ref BoardDescription Board)
        {
            // Set to true before parsing so that only the catch block or XmlValidationCallback can
            // turn the result false.
            validConfig = true;

            // The timestamp is argument {2} but appears first in the text; its pattern uses dots
            // between the time parts.
            Console.WriteLine(string.Format("{2} - Loading Config File for Board {0} ver {1}", BoardName, BoardVersion, DateTime.Now.ToString("yyyy-MM-ddTHH.mm.ss.fff")));

            int CpuIdx, EncDecIdx, codecIdx;

            try
            {
                // Every nested array is allocated to its BOARDINFO_* maximum whether or not the
                // config uses it, because the parsers index straight into them by Id and mark
                // slots with isUsed. Earlier contents of Board, including old isUsed flags, are
                // discarded.
                Board.aCpuInfo = new CpuDescription[BOARDINFO_MAX_CPUS];
                for (CpuIdx = 0; CpuIdx < BOARDINFO_MAX_CPUS; CpuIdx++)
                {
                    Board.aCpuInfo[CpuIdx].aSerialInfo = new SerialPortDescription[BOARDINFO_SERIAL_CPU_MAX];
                    for (int ii = 0; ii < BOARDINFO_SERIAL_CPU_MAX; ii++)
                    {
                        // Path strings start empty rather than null, so slots the config never
                        // names hold empty text.
                        Board.aCpuInfo[CpuIdx].aSerialInfo[ii].portPath.value = string.Empty;
                    }

                    Board.aCpuInfo[CpuIdx].aStorageInfo = new StorageDescription[BOARDINFO_STORAGE_DEVICE_MAX];
                    for (int ii = 0; ii < BOARDINFO_STORAGE_DEVICE_MAX; ii++)
                    {
                        Board.aCpuInfo[CpuIdx].aStorageInfo[ii].DevicePath.value = string.Empty;
                    }

                    Board.aCpuInfo[CpuIdx].aCodecInfo = new CodecDescription[BOARDINFO_CODEC_MAX];

                    for (codecIdx = 0; codecIdx < BOARDINFO_CODEC_MAX; codecIdx++)
                    {
                        // Each codec gets four encoder/decoder arrays of four entries, each entry
                        // with an empty I2C bus name and BOARDINFO_MEDIA_IO_PER_ENCDEC_MAX media
                        // I/O slots. With the current constants that is 8 CPUs x 4 codecs x 16 =
                        // 512 entries.
                        Board.aCpuInfo[CpuIdx].aCodecInfo[codecIdx].aVideoDecoder = new EncDecInfo[BOARDINFO_VIDEO_DECODER_MAX];
                        for (EncDecIdx = 0; EncDecIdx < BOARDINFO_VIDEO_DECODER_MAX; EncDecIdx++)
                        {
                            Board.aCpuInfo[CpuIdx].aCodecInfo[codecIdx].aVideoDecoder[EncDecIdx].I2cBusName.value = string.Empty;
                            Board.aCpuInfo[CpuIdx].aCodecInfo[codecIdx].aVideoDecoder[EncDecIdx].aIos = new MediaIoInfo[BOARDINFO_MEDIA_IO_PER_ENCDEC_MAX];
                        }
                        Board.aCpuInfo[CpuIdx].aCodecInfo[codecIdx].aAudioDecoder = new EncDecInfo[BOARDINFO_AUDIO_DECODER_MAX];
                        for (EncDecIdx = 0; EncDecIdx < BOARDINFO_AUDIO_DECODER_MAX; EncDecIdx++)
                        {
                            Board.aCpuInfo[CpuIdx].aCodecInfo[codecIdx].aAudioDecoder[EncDecIdx].I2cBusName.value = string.Empty;
                            Board.aCpuInfo[CpuIdx].aCodecInfo[codecIdx].aAudioDecoder[EncDecIdx].aIos = new MediaIoInfo[BOARDINFO_MEDIA_IO_PER_ENCDEC_MAX];
                        }
                        Board.aCpuInfo[CpuIdx].aCodecInfo[codecIdx].aVideoEncoder = new EncDecInfo[BOARDINFO_VIDEO_ENCODER_MAX];
                        for (EncDecIdx = 0; EncDecIdx < BOARDINFO_VIDEO_ENCODER_MAX; EncDecIdx++)
                        {
                            Board.aCpuInfo[CpuIdx].aCodecInfo[codecIdx].aVideoEncoder[EncDecIdx].I2cBusName.value = string.Empty;
                            Board.aCpuInfo[CpuIdx].aCodecInfo[codecIdx].aVideoEncoder[EncDecIdx].aIos = new MediaIoInfo[BOARDINFO_MEDIA_IO_PER_ENCDEC_MAX];
                        }
                        Board.aCpuInfo[CpuIdx].aCodecInfo[codecIdx].aAudioEncoder = new EncDecInfo[BOARDINFO_AUDIO_ENCODER_MAX];
                        for (EncDecIdx = 0; EncDecIdx < BOARDINFO_AUDIO_ENCODER_MAX; EncDecIdx++)
                        {
                            Board.aCpuInfo[CpuIdx].aCodecInfo[codecIdx].aAudioEncoder[EncDecIdx].I2cBusName.value = string.Empty;
                            Board.aCpuInfo[CpuIdx].aCodecInfo[codecIdx].aAudioEncoder[EncDecIdx].aIos = new MediaIoInfo[BOARDINFO_MEDIA_IO_PER_ENCDEC_MAX];
                        }
                    }
                }
                // Looks in the configuration directory under the name from GetConfigFileName.
                // FileMode.Open throws if the file does not exist, and the catch turns that into
                // false.
                string sFileFullPath = Path.Combine(EnvironmentInfo.GetConfigurationDirectory().FullName, GetConfigFileName(BoardName, BoardVersion));

                using (FileStream xmlFile = new FileStream(sFileFullPath, FileMode.Open, FileAccess.Read))
                {
                    XmlReader reader = XmlReader.Create(xmlFile);

                    // MoveToContent skips the declaration, comments and whitespace, so the root
                    // element can be inspected before the read loop starts.
                    reader.MoveToContent();

                    // slotPattern stays 0 unless the root element is BoardInfoConfig (compared
                    // case-insensitively) and has a non-empty SlotPattern attribute.
                    Board.slotPattern = 0;
                    if (reader.NodeType == XmlNodeType.Element && (0 == string.Compare(reader.Name, "BoardInfoConfig", true)))
                    {
                        string SlotPattern = reader.GetAttribute("SlotPattern");
                        if (SlotPattern != null && SlotPattern != string.Empty)
                        {
                            // Parsed as hexadecimal: SlotPattern="1F" gives 31. Convert.ToUInt32
                            // with base 16 also accepts a 0x prefix, and non-hex text throws,
                            // which fails the whole parse.
                            Board.slotPattern = Convert.ToUInt32(SlotPattern, 16);
                        }
                    }
                    // Walks the whole document and hands every Cpu element, matched
                    // case-insensitively, to ParseCpuXml. That parser advances the same reader
                    // through the CPU's children before control returns here; other elements and
                    // end tags are skipped.
                    while (reader.Read())
                    {
                        switch (reader.NodeType)
                        {
                            case XmlNodeType.Element: // The node is an element.
                                if (0 == string.Compare(reader.Name, "Cpu", true))
                                {
                                    ParseCpuXml(ref reader, ref Board);
                                }
                                break;
                            case XmlNodeType.EndElement:
                                break;
                        }
                    }
                    xmlFile.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors go to the console, not to IonLogger, and carry only the exception
                // message.
                Console.WriteLine(string.Format("Error \"{0}\" while parsing config file.", ex.Message));
                validConfig = false;
            }

            return validConfig;
        }

        /// <summary>
        /// Check if encoding is supported
        /// </summary>
        /// <param name="Type">Board Type</param>
        /// <param name="ProductId">Product Id</param>
        /// <param name="BoardVersion">Board Version</param>
        /// <returns>True if supported, false otherwise.</returns>
        public static bool IsRecordingSupported(BoardInfoBoardType Type, BoardInfoProductId ProductId, Version BoardVersion)
        {
            bool RecordSupport = false;
            // Built fresh on every call. A board type mapped to null matches for any product and
            // version. A board type mapped to a list matches only for a listed product id whose
            // version equals BoardVersion; a listed version of 0 would match any version.
            Dictionary<BoardInfoBoardType, List<KeyValuePair<int, Version>>> UnsupportedMap = new Dictionary<BoardInfoBoardType, List<KeyValuePair<int, Version>>>();
            List<KeyValuePair<int, Version>> VersionList = null;

            UnsupportedMap.Add(BoardInfoBoardType.BOARDINFO_BOARDID_E100, null);
            UnsupportedMap.Add(BoardInfoBoardType.BOARDINFO_BOARDID_E100HD, null);
            UnsupportedMap.Add(BoardInfoBoardType.BOARDINFO_BOARDID_E100_MINI, null);

            VersionList = new List<KeyValuePair<int, Version>>();
            VersionList.Add(new KeyValuePair<int, Version>((int)BoardInfoProductId.BOARDINFO_PRODID_EduCapture, new Version(1, 0, 1, 1)));
            UnsupportedMap.Add(BoardInfoBoardType.BOARDINFO_BOARDID_E3200, VersionList);

            VersionList = null;

            // Board types missing from the map fall through with RecordSupport still false.
            if (UnsupportedMap.TryGetValue(Type, out VersionList))
            {
                if (VersionList == null)
                {
                    RecordSupport = true;
                }
                else
                {
                    // Scans the whole list; once a matching entry sets the result, later entries
                    // cannot clear it.
                    for (int VersionIndex = 0; VersionIndex < VersionList.Count; VersionIndex++)
                    {
                        if (VersionList[VersionIndex].Key == (int)ProductId)
                        {
                            if ((uint)VersionList[VersionIndex].Value != (uint)BoardVersion && (uint)VersionList[VersionIndex].Value != 0)
                                continue;
                            RecordSupport = true;
                        }
                    }
                }
            }

            return RecordSupport;
        }

        /// <summary>
        /// Ensures the hardware data file has ProdDate, SerialNumber and Eth0Mac keys, appending
        /// only the missing ones and never rewriting existing lines. The MAC of the configured
        /// network interface supplies the serial number and, when Eth0Mac is missing, the four
        /// virtual MAC lines.
        /// </summary>
        private static void WriteBoardInfoFile()
        {
            bool EthMacPresent = false;
            bool SerialNumberPresent = false;
            bool ProdDatePresent = false;

            // The data file is read first and must exist: File.OpenText throws
            // FileNotFoundException otherwise, and nothing here catches it.
            string FilePath = System.IO.Path.Combine(EnvironmentInfo.GetIonProdDirectory().FullName, @"BoardInfoData.dat");

            using (StreamReader BoardInfoFileReader = File.OpenText(FilePath))
            {
                while (!BoardInfoFileReader.EndOfStream)
                {
                    string s = BoardInfoFileReader.ReadLine();
                    // Keys are detected by line prefix only, and the value after the key is never
                    // checked.
                    if (s.StartsWith("Eth0Mac"))
                    {
                        EthMacPresent = true;
                    }
                    else if (s.StartsWith("SerialNumber"))
                    {
                        SerialNumberPresent = true;
                    }
                    else if (s.StartsWith("ProdDate"))
                    {
                        ProdDatePresent = true;
                    }
                }
            }

            // When all three keys exist, the method returns early: the file is left untouched and
            // the network lookup is skipped.
            if (EthMacPresent == true && SerialNumberPresent == true && ProdDatePresent == true)
                return;

            string networkInterface = ConfigurationSettings.GetInstance().NetworkInterface;
            string macAdd = Helpers.IPAddressEx.GetMacAddress(networkInterface);
            // With no MAC found, a six-group zero text is used so the rest of the method can still
            // split it into six groups.
            if (string.IsNullOrEmpty(macAdd))
            {
                IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Error, "No network interface beginning by eth0 has been found");
                macAdd = "00-00-00-00-00-00";
            }

            StringBuilder sb = new StringBuilder();
            char[] sep = { '-' };
            // Splitting on '-' expects six hex groups. With fewer, the indexing into sm throws
            // while the serial or MAC lines are built, and the exception escapes to SetHwFields.
            string[] sm = macAdd.Split(sep);
            if (ProdDatePresent == false)
            {
                // Uses UtcNow with the "dd-MMM-yyyy" pattern; the month abbreviation comes from
                // the current culture, so its spelling can vary by locale.
                sb.AppendLine("ProdDate = " + DateTime.UtcNow.ToString("dd-MMM-yyyy"));
            }

            if (SerialNumberPresent == false)
            {
                // Four literal zeros followed by the twelve MAC hex digits without separators.
                // Groups AA, BB, CC, 12, 34, FF give 0000AABBCC1234FF, which is sixteen
                // characters, matching BOARDINFO_SERIALNUMBER_LEN.
                sb.AppendLine(String.Format("SerialNumber = 0000{0}{1}{2}{3}{4}{5}", sm[0], sm[1], sm[2], sm[3], sm[4], sm[5]));
            }

            if (EthMacPresent == false)
            {
                sb.AppendLine("Eth0Mac = " + macAdd);
                // Only the last three groups, the lower 24 bits, become a number; the first three
                // groups are copied unchanged into each virtual MAC. For AA-BB-CC-12-34-FF this
                // gives 0x1234FF.
                long macvalue = Int64.Parse(sm[sm.Length - 3] + sm[sm.Length - 2] + sm[sm.Length - 1], System.Globalization.NumberStyles.AllowHexSpecifier);

                //build next value
                macvalue++;
                // Each virtual MAC adds one more to the lower bits. In the example, 0x1234FF + 1 =
                // 0x123500 formats as "123500", which is cut into two-digit groups to give
                // VirB1Mac = AA-BB-CC-12-35-00.
                string newvalue = string.Format("{0:X2}", macvalue);
                // X2 only guarantees two digits, so PadLeft restores the six that the Substring
                // calls need: 0x10 formats as "10" and becomes "000010".
                newvalue = newvalue.PadLeft(6, '0');
                sb.AppendLine("VirB1Mac = " + sm[0] + sep[0] + sm[1] + sep[0] + sm[2] + sep[0] + newvalue.Substring(0, 2) + sep[0] + newvalue.Substring(2, 2) + sep[0] + newvalue.Substring(4, 2));

                //build next value
                macvalue++;
                newvalue = string.Format("{0:X2}", macvalue);
                newvalue = newvalue.PadLeft(6, '0');
                // Second increment: continuing the example, 0x123501 gives VirB2Mac =
                // AA-BB-CC-12-35-01.
                sb.AppendLine("VirB2Mac = " + sm[0] + sep[0] + sm[1] + sep[0] + sm[2] + sep[0] + newvalue.Substring(0, 2) + sep[0] + newvalue.Substring(2, 2) + sep[0] + newvalue.Substring(4, 2));

                //build next value
                macvalue++;
                newvalue = string.Format("{0:X2}", macvalue);
                newvalue = newvalue.PadLeft(6, '0');
                // Third increment, the base value plus three: AA-BB-CC-12-35-02 in the example.
                sb.AppendLine("VirB3Mac = " + sm[0] + sep[0] + sm[1] + sep[0] + sm[2] + sep[0] + newvalue.Substring(0, 2) + sep[0] + newvalue.Substring(2, 2) + sep[0] + newvalue.Substring(4, 2));

                //build next value
                macvalue++;
                newvalue = string.Format("{0:X2}", macvalue);
                newvalue = newvalue.PadLeft(6, '0');
                // Fourth increment, the base value plus four: AA-BB-CC-12-35-03 in the example.
                sb.AppendLine("VirB4Mac = " + sm[0] + sep[0] + sm[1] + sep[0] + sm[2] + sep[0] + newvalue.Substring(0, 2) + sep[0] + newvalue.Substring(2, 2) + sep[0] + newvalue.Substring(4, 2));
            }

            if (sb.Length > 0)
            {
                // Appends rather than rewrites, so existing lines stay in place and the next call
                // finds all three keys and returns early.
                System.IO.File.AppendAllText(FilePath, sb.ToString());
            }
        }

        /// <summary>
        /// Reads one Cpu element's attributes into Board.aCpuInfo[Id], then dispatches its Codec,
        /// StorageDevice and SerialPort children. The reader ends on the Cpu end tag, or stays on
        /// the element itself if it is self-closing.
        /// </summary>
        private static void ParseCpuXml(ref XmlReader reader, ref BoardDescription Board)
        {
            // A missing Id becomes 0, because Convert.ToUInt32 of a null string returns 0. An Id
            // of 8 or more falls outside the BOARDINFO_MAX_CPUS array and throws.
            uint Id = Convert.ToUInt32(reader.GetAttribute("Id"));
            // isUsed acts as a duplicate guard; it starts false on every parse because
            // ParseConfigFile reallocates the arrays first.
            if (Board.aCpuInfo[Id].isUsed)
            {
                throw new Exception(string.Format("CpuId {0} defined multiple times", Id));
            }

            Board.aCpuInfo[Id].isUsed = true;

            string Type = reader.GetAttribute("Type");

            // CPU type names compare case-insensitively, so "X86" and "x86" both match. Any other
            // value, including a missing attribute, reaches the throw.
            if (0 == string.Compare("x86", Type, true))
            {
                Board.aCpuInfo[Id].cpuType = BoardInfoCpuType.BOARDINFO_CPU_TYPE_x86;
            }
            else if (0 == string.Compare("Mg3500", Type, true))
            {
                Board.aCpuInfo[Id].cpuType = BoardInfoCpuType.BOARDINFO_CPU_TYPE_MG3500;
            }
            else if (0 == string.Compare("Mpc8315", Type, true))
            {
                Board.aCpuInfo[Id].cpuType = BoardInfoCpuType.BOARDINFO_CPU_TYPE_MPC8315;
            }
            else
            {
                throw new Exception(string.Format("Type {0} invalid", Type));
            }

            string nbmIoInputs = reader.GetAttribute("NbIoInputs");
            // A present but empty attribute gives 0. A missing attribute is null, which also
            // reaches Convert.ToUInt32 and gives 0, so both cases end as 0.
            if (nbmIoInputs != string.Empty)
            {
                Board.aCpuInfo[Id].IoInputs = Convert.ToUInt32(nbmIoInputs);
            }
            else
            {
                Board.aCpuInfo[Id].IoInputs = 0;
            }

            string nbmIoOutputs = reader.GetAttribute("NbIoOutputs");
            if (nbmIoOutputs != string.Empty)
            {
                Board.aCpuInfo[Id].IoOutputs = Convert.ToUInt32(nbmIoOutputs);
            }
            else
            {
                Board.aCpuInfo[Id].IoOutputs = 0;
            }

            // A self-closing Cpu has no children and no end tag; without this check the loop would
            // read on into the following elements.
            if (!reader.IsEmptyElement)
            {
                // Child names here compare case-sensitively, unlike the Cpu and type checks. The
                // loop returns at the first end tag it reads, so StorageDevice and SerialPort,
                // whose parsers read only attributes, must be self-closing. Codec elements consume
                // their own end tags inside ParseCodecXml.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (0 == string.Compare(reader.Name, "Codec"))
                        {
                            ParseCodecXml(ref reader, ref Board.aCpuInfo[Id]);
                        }
                        else if (0 == string.Compare(reader.Name, "StorageDevice"))
                        {
                            ParseStorageXml(ref reader, ref Board.aCpuInfo[Id]);
                        }
                        else if (0 == string.Compare(reader.Name, "SerialPort"))
                        {
                            ParseSerialXml(ref reader, ref Board.aCpuInfo[Id]);
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Fills one storage slot from attributes only and does not move the reader; Id must be
        /// below BOARDINFO_STORAGE_DEVICE_MAX.
        /// </summary>
        private static void ParseStorageXml(ref XmlReader reader, ref CpuDescription Cpu)
        {
            uint storageId = Convert.ToUInt32(reader.GetAttribute("Id"));

            if (Cpu.aStorageInfo[storageId].isUsed)
            {
                throw new Exception(string.Format("storageId {0} defined multiple times", storageId));
            }

            Cpu.aStorageInfo[storageId].isUsed = true;

            string Type = reader.GetAttribute("Type");

            // Accepts four type names, compared case-insensitively; anything else, or a missing
            // attribute, throws and fails the parse.
            if (0 == string.Compare("Internal_HDD", Type, true))
            {
                Cpu.aStorageInfo[storageId].DeviceType = BoardInfoStorageDeviceType.BOARDINFO_STORAGE_INTERNAL_HDD;

            }
            else if (0 == string.Compare("External_HDD", Type, true))
            {
                Cpu.aStorageInfo[storageId].DeviceType = BoardInfoStorageDeviceType.BOARDINFO_STORAGE_EXTERNAL_HDD;
            }
            else if (0 == string.Compare("Internal_CARD", Type, true))
            {
                Cpu.aStorageInfo[storageId].DeviceType = BoardInfoStorageDeviceType.BOARDINFO_STORAGE_INTERNAL_CARD;
            }
            else if (0 == string.Compare("External_CARD", Type, true))
            {
                Cpu.aStorageInfo[storageId].DeviceType = BoardInfoStorageDeviceType.BOARDINFO_STORAGE_EXTERNAL_CARD;
            }
            else
            {
                throw new Exception(string.Format("Type {0} invalid", Type));
            }

            // A missing Path stores null, replacing the empty string set during allocation.
            Cpu.aStorageInfo[storageId].DevicePath.value = reader.GetAttribute("Path");
        }

        /// <summary>
        /// Id selects one of BOARDINFO_SERIAL_CPU_MAX slots, so only 0 and 1 are valid; like the
        /// storage parser, this reads attributes only.
        /// </summary>
        private static void ParseSerialXml(ref XmlReader reader, ref CpuDescription Cpu)
        {
            uint CpuInputId = Convert.ToUInt32(reader.GetAttribute("Id"));

            if (Cpu.aSerialInfo[CpuInputId].isUsed)
            {
                throw new Exception(string.Format("serialId {0} defined multiple times", CpuInputId));
            }

            Cpu.aSerialInfo[CpuInputId].isUsed = true;

            // Convert.ToByte throws for values above 255; a missing BoardNo becomes 0.
            Cpu.aSerialInfo[CpuInputId].BoardInputNo = Convert.ToByte(reader.GetAttribute("BoardNo"));

            Cpu.aSerialInfo[CpuInputId].portPath.value = reader.GetAttribute("Path");

            string SerialCommunicationType = reader.GetAttribute("SerialCommunicationType");
            // Starts from NONE and ORs in each recognised name, building a bit set:
            // "RS-232,RS-485" sets both bits. Names match case-insensitively but are not trimmed,
            // so in "RS-232, RS-485" the second entry, with its leading space, is ignored.
            Cpu.aSerialInfo[CpuInputId].serialCommType = BoardInfoSerialCommunicationType.BOARDINFO_SERIAL_COMM_TYPE_NONE;
            if (SerialCommunicationType != null)
            {
                string[] sp = SerialCommunicationType.Split(",".ToCharArray());
                if (sp != null)
                {
                    foreach (string sType in sp)
                    {
                        if (0 == string.Compare("RS-232", sType, true))
                        {
                            Cpu.aSerialInfo[CpuInputId].serialCommType |= BoardInfoSerialCommunicationType.BOARDINFO_SERIAL_COMM_TYPE_RS232;
                        }
                        if (0 == string.Compare("RS-422", sType, true))
                        {
                            Cpu.aSerialInfo[CpuInputId].serialCommType |= BoardInfoSerialCommunicationType.BOARDINFO_SERIAL_COMM_TYPE_RS422;
                        }
                        if (0 == string.Compare("RS-485", sType, true))
                        {
                            Cpu.aSerialInfo[CpuInputId].serialCommType |= BoardInfoSerialCommunicationType.BOARDINFO_SERIAL_COMM_TYPE_RS485;
                        }
                    }
                }

            }
            // If no name was recognised, including when the attribute is missing, the port is
            // rejected and the message shows the raw attribute text.
            if (Cpu.aSerialInfo[CpuInputId].serialCommType == BoardInfoSerialCommunicationType.BOARDINFO_SERIAL_COMM_TYPE_NONE)
            {
                throw new Exception(string.Format("SerialCommunicationType {0} invalid", SerialCommunicationType));
            }
        }

        /// <summary>
        /// Reads one Codec element's configuration, XIN and I2S mode, then its encoder/decoder
        /// children. The reader ends on the Codec end tag, or stays on the element if it is
        /// self-closing.
        /// </summary>
        private static void ParseCodecXml(ref XmlReader reader, ref CpuDescription Cpu)
        {
            // Id must be below BOARDINFO_CODEC_MAX, which is 4.
            uint codecId = Convert.ToUInt32(reader.GetAttribute("Id"));

            if (Cpu.aCodecInfo[codecId].isUsed)
            {
                throw new Exception(string.Format("codecId {0} defined multiple times", codecId));
            }

            Cpu.aCodecInfo[codecId].isUsed = true;

            string CodecConfiguration = reader.GetAttribute("CodecConfiguration");

            // Compared case-insensitively against a fixed list of twelve names; anything else, or
            // a missing attribute, throws.
            if (0 == string.Compare("EncodeSingle", CodecConfiguration, true))
            {
                Cpu.aCodecInfo[codecId].codecConfiguration = BoardInfoCodecConfiguration.BOARDINFO_CODEC_CONFIG_ENCODE_SINGLE;
            }
            else if (0 == string.Compare("EncodeDual", CodecConfiguration, true))
            {
                Cpu.aCodecInfo[codecId].codecConfiguration = BoardInfoCodecConfiguration.BOARDINFO_CODEC_CONFIG_ENCODE_DUAL;
            }
            else if (0 == string.Compare("EncodeQuad", CodecConfiguration, true))
            {
                Cpu.aCodecInfo[codecId].codecConfiguration = BoardInfoCodecConfiguration.BOARDINFO_CODEC_CONFIG_ENCODE_QUAD;
            }
            else if (0 == string.Compare("DecodeSd", CodecConfiguration, true))
            {
                Cpu.aCodecInfo[codecId].codecConfiguration = BoardInfoCodecConfiguration.BOARDINFO_CODEC_CONFIG_DECODE_SD;
            }
            else if (0 == string.Compare("DecodeHd", CodecConfiguration, true))
            {
                Cpu.aCodecInfo[codecId].codecConfiguration = BoardInfoCodecConfiguration.BOARDINFO_CODEC_CONFIG_DECODE_HD;
            }
            else if (0 == string.Compare("EncodeQuad16bits", CodecConfiguration, true))
            {
                Cpu.aCodecInfo[codecId].codecConfiguration = BoardInfoCodecConfiguration.BOARDINFO_CODEC_CONFIG_ENCODE_QUAD_16BITS;
            }
            else if (0 == string.Compare("EncodeSingleVid1", CodecConfiguration, true))
            {
                Cpu.aCodecInfo[codecId].codecConfiguration = BoardInfoCodecConfiguration.BOARDINFO_CODEC_CONFIG_ENCODE_SINGLE_VID1;
            }
            else if (0 == string.Compare("DecodeSdHd", CodecConfiguration, true))
            {
                Cpu.aCodecInfo[codecId].codecConfiguration = BoardInfoCodecConfiguration.BOARDINFO_CODEC_CONFIG_DECODE_SD_HD;
            }
            else if (0 == string.Compare("EncodeSingleDigitalVid1", CodecConfiguration, true))
            {
                Cpu.aCodecInfo[codecId].codecConfiguration = BoardInfoCodecConfiguration.BOARDINFO_CODEC_CONFIG_ENCODE_SINGLE_DIGITAL_VID1;
            }
            else if (0 == string.Compare("EncodeHD", CodecConfiguration, true))
            {
                Cpu.aCodecInfo[codecId].codecConfiguration = BoardInfoCodecConfiguration.BOARDINFO_CODEC_CONFIG_ENCODE_HD;
            }
            else if (0 == string.Compare("EncodeHDMI", CodecConfiguration, true))
            {
                Cpu.aCodecInfo[codecId].codecConfiguration = BoardInfoCodecConfiguration.BOARDINFO_CODEC_CONFIG_ENCODE_HDMI;
            }
            else if (0 == string.Compare("EncodeFCBH11", CodecConfiguration, true))
            {
                Cpu.aCodecInfo[codecId].codecConfiguration = BoardInfoCodecConfiguration.BOARDINFO_CODEC_CONFIG_ENCODE_FCB_H11;
            }
            else
            {
                throw new Exception(string.Format("CodecConfiguration {0} invalid", CodecConfiguration));
            }

            // XIN is read as decimal, unlike the hexadecimal SlotPattern and I2CAddress; a missing
            // attribute gives 0.
            Cpu.aCodecInfo[codecId].xin = Convert.ToUInt32(reader.GetAttribute("XIN"));

            string sI2sMode = reader.GetAttribute("AudioI2SMode");
            // AudioI2SMode is mandatory: only Master or Slave, in any letter case, is accepted.
            if (0 == string.Compare("Master", sI2sMode, true))
            {
                Cpu.aCodecInfo[codecId].I2sMode = BoardInfoAudioI2sMode.BOARDINFO_CODEC_AUDIO_I2S_MODE_MASTER;
            }
            else if (0 == string.Compare("Slave", sI2sMode, true))
            {
                Cpu.aCodecInfo[codecId].I2sMode = BoardInfoAudioI2sMode.BOARDINFO_CODEC_AUDIO_I2S_MODE_SLAVE;
            }
            else
            {
                throw new Exception(string.Format("BoardInfoAudioI2sMode {0} invalid", sI2sMode));
            }

            if (!reader.IsEmptyElement)
            {
                // Each of the four child kinds goes to its own array, with names compared
                // case-sensitively. The first end tag read is taken as the Codec's own, which
                // holds because each non-empty encoder/decoder consumes its own end tag.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (0 == string.Compare(reader.Name, "VideoDecoder"))
                        {
                            ParseMediaEncDec(ref reader, ref Cpu.aCodecInfo[codecId].aVideoDecoder);
                        }
                        else if (0 == string.Compare(reader.Name, "AudioDecoder"))
                        {
                            ParseMediaEncDec(ref reader, ref Cpu.aCodecInfo[codecId].aAudioDecoder);
                        }
                        else if (0 == string.Compare(reader.Name, "VideoEncoder"))
                        {
                            ParseMediaEncDec(ref reader, ref Cpu.aCodecInfo[codecId].aVideoEncoder);
                        }
                        else if (0 == string.Compare(reader.Name, "AudioEncoder"))
                        {
                            ParseMediaEncDec(ref reader, ref Cpu.aCodecInfo[codecId].aAudioEncoder);
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        return;
                    }

                }
            }
        }
        /// <summary>
        /// Takes the whole array by reference so the Id attribute can choose the slot; Id must be
        /// below 4, the size given to every encoder/decoder array.
        /// </summary>
        private static void ParseMediaEncDec(ref XmlReader reader, ref EncDecInfo[] EncDec)
        {
            uint EncDecId = Convert.ToUInt32(reader.GetAttribute("Id"));

            if (EncDec[EncDecId].isUsed)
            {
                throw new Exception(string.Format("encdecId {0} defined multiple times", EncDecId));
            }

            EncDec[EncDecId].isUsed = true;

            // I2CAddress is read as hexadecimal into a byte, so "4A" gives 74; a value above FF
            // throws.
            EncDec[EncDecId].I2cAddress = Convert.ToByte(reader.GetAttribute("I2CAddress"), 16);

            EncDec[EncDecId].I2cBusName.value = reader.GetAttribute("I2CBus");

            string EncDecType = reader.GetAttribute("EncDecType");

            // Accepts eleven type names, compared case-insensitively and including an explicit
            // None; anything else throws.
            if (0 == string.Compare("None", EncDecType, true))
            {
                EncDec[EncDecId].EncDecType = BoardInfoEncDecType.BOARDINFO_ENCDEC_TYPE_NONE;
            }
            else if (0 == string.Compare("Mg3500_Evp", EncDecType, true))
            {
                EncDec[EncDecId].EncDecType = BoardInfoEncDecType.BOARDINFO_ENCDEC_TYPE_MG3500_EVP;
            }
            else if (0 == string.Compare("Tw2864", EncDecType, true))
            {
                EncDec[EncDecId].EncDecType = BoardInfoEncDecType.BOARDINFO_ENCDEC_TYPE_TW2864;
            }
            else if (0 == string.Compare("SSM2602", EncDecType, true))
            {
                EncDec[EncDecId].EncDecType = BoardInfoEncDecType.BOARDINFO_ENCDEC_TYPE_SSM2602;
            }
            else if (0 == string.Compare("Tw2815", EncDecType, true))
            {
                EncDec[EncDecId].EncDecType = BoardInfoEncDecType.BOARDINFO_ENCDEC_TYPE_TW2815;
            }
            else if (0 == string.Compare("Tw28XX", EncDecType, true))
            {
                EncDec[EncDecId].EncDecType = BoardInfoEncDecType.BOARDINFO_ENCDEC_TYPE_TW28XX_AUTO_DETEC;
            }
            else if (0 == string.Compare("Adv739x", EncDecType, true))
            {
                EncDec[EncDecId].EncDecType = BoardInfoEncDecType.BOARDINFO_ENCDEC_TYPE_ADV739x;
            }
            else if (0 == string.Compare("Ad9889b", EncDecType, true))
            {
                EncDec[EncDecId].EncDecType = BoardInfoEncDecType.BOARDINFO_ENCDEC_TYPE_AD9889B;
            }
            else if (0 == string.Compare("Adv739x_Ad9889b", EncDecType, true))
            {
                EncDec[EncDecId].EncDecType = BoardInfoEncDecType.BOARDINFO_ENCDEC_TYPE_ADV739x_AD9889B;
            }
            else if (0 == string.Compare("Max9530", EncDecType, true))
            {
                EncDec[EncDecId].EncDecType = BoardInfoEncDecType.BOARDINFO_ENCDEC_TYPE_MAX9530;
            }
            else if (0 == string.Compare("Ad9880", EncDecType, true))
            {
                EncDec[EncDecId].EncDecType = BoardInfoEncDecType.BOARDINFO_ENCDEC_TYPE_AD9880;
            }
            else
            {
                throw new Exception(string.Format("EncDecType {0} invalid", EncDecType));
            }

            // Profile is a decimal number cast directly to the enum, with no check that it names a
            // defined member; a missing attribute gives 0.
            EncDec[EncDecId].Profile = (BoardInfoEncDecProfile)Convert.ToUInt32(reader.GetAttribute("Profile"));


            if (!reader.IsEmptyElement)
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Input and Output children share one parser and one aIos array, so their
                        // Ids draw from the same slots.
                        if (0 == string.Compare(reader.Name, "Input") || 0 == string.Compare(reader.Name, "Output"))
                        {
                            ParseMediaIO(ref reader, ref EncDec[EncDecId]);
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        return;
                    }

                }
            }
        }

        /// <summary>
        /// Reads attributes only and does not move the reader. Id must be below
        /// BOARDINFO_MEDIA_IO_PER_ENCDEC_MAX, and an Input and an Output with the same Id count as
        /// a duplicate.
        /// </summary>
        private static void ParseMediaIO(ref XmlReader reader, ref EncDecInfo EncDec)
        {
            uint IoId = Convert.ToUInt32(reader.GetAttribute("Id"));

            if (EncDec.aIos[IoId].isUsed)
            {
                throw new Exception(string.Format("ioId {0} defined multiple times", IoId));
            }

            EncDec.aIos[IoId].isUsed = true;

            // Both numbers are stored as bytes, so values above 255 throw; missing attributes
            // become 0.
            EncDec.aIos[IoId].BoardInputNo = Convert.ToByte(reader.GetAttribute("BoardNo"));

            EncDec.aIos[IoId].CodecInputNo = Convert.ToByte(reader.GetAttribute("CodecNo"));
        }

        /// <summary>
        /// Matches the ValidationEventHandler signature. When invoked, it marks the current config
        /// invalid so ParseConfigFile returns false, and prints the validation message.
        /// </summary>
        private static void XmlValidationCallback(object sender, ValidationEventArgs args)
        {
            validConfig = false;
            Console.WriteLine("\tValidation error: " + args.Message);
        }

        public static Version GetProductVersion()
        {
            // Wraps the packed native value in a Version; GetFirmwareVersion and GetBoardVersion
            // use the same pattern.
            return new Version(GetProductVersionInternal());
        }
        public static Version GetFirmwareVersion()
        {
            return new Version(GetFirmwareVersionInternal());
        }
        public static Version GetBoardVersion(BoardInfoBoard BoardId)
        {
            // Init calls this with the local board alias, and the result becomes part of the
            // config file name.
            return new Version(GetBoardVersionInternal(BoardId));
        }
    }
}
