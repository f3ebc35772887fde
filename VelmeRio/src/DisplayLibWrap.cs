using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using Ion.Framework;
using Ion.Framework.Logging;
using System.Windows.Forms;

namespace VelmeRio
{
    /// <summary>
    /// Wrapper around User32 PInvoke commands.
    /// </summary>
    public static class DisplayLibWrap
    {
        private static readonly ILogger s_Logger = ShellContext.GetInstance().Logger;

        #region Constants

        /// <summary>
        /// Lower limit for offered modes. In portrait the width and height limits are applied the
        /// other way round.
        /// </summary>
        private const int MIN_RESOLUTION_WIDTH = 1280;
        private const int MIN_RESOLUTION_HEIGHT = 720;
        // 4K UHD - This is the maximim resolution supported by H.264 Main Profile and BrightSign media players.
        private const int MAX_RESOLUTION_WIDTH = 3840;
        private const int MAX_RESOLUTION_HEIGHT = 2160;
        // These off the standard 1080p HD Ready display resolution.
        private const int RECOMMENDED_RESOLUTION_WIDTH = 1920;
        private const int RECOMMENDED_RESOLUTION_HEIGHT = 1080;

        /// <summary>
        /// Modes below 32 bits per pixel are never offered.
        /// </summary>
        private const int MIN_COLOR_DEPTH = 32;

        /// <summary>
        /// Windows mode index for the mode currently in use. Non-negative indices enumerate
        /// supported modes.
        /// </summary>
        private const int ENUM_CURRENT_SETTINGS = -1;
        private const int ENUM_REGISTRY_SETTINGS = -2;

        #endregion

        #region Private Structs

        /// <summary>
        /// Ansi marshalling makes each ByValTStr field one byte per character, so DeviceName
        /// occupies 32 bytes and the three later strings 128 bytes each. cb must be set to the
        /// marshalled size before every EnumDisplayDevices call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct DISPLAY_DEVICE
        {
            [MarshalAs(UnmanagedType.U4)]
            public int cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceString;
            [MarshalAs(UnmanagedType.U4)]
            public DisplayDeviceStateFlags StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceKey;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct POINTL
        {
            public int x;
            public int y;
        }

        /// <summary>
        /// Explicit layout reproduces the native DEVMODE unions, so some offsets are shared on
        /// purpose. At 44 the printer fields dmOrientation..dmPaperWidth overlay dmPosition, at 52
        /// dmScale/dmCopies overlay dmDisplayOrientation, at 56 dmDefaultSource/dmPrintQuality
        /// overlay dmDisplayFixedOutput, and at 116 dmDisplayFlags shares storage with dmNup.
        /// Writing one member of a pair overwrites the other.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct DEVMODE
        {
            public const int CCHDEVICENAME = 32;
            public const int CCHFORMNAME = 32;

            [FieldOffset(0)]
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
            public string dmDeviceName;
            [FieldOffset(32)]
            public short dmSpecVersion;
            [FieldOffset(34)]
            public short dmDriverVersion;
            [FieldOffset(36)]
            public short dmSize;
            [FieldOffset(38)]
            public short dmDriverExtra;
            [FieldOffset(40)]
            public DM dmFields;
            [FieldOffset(44)]
            short dmOrientation;
            [FieldOffset(46)]
            short dmPaperSize;
            [FieldOffset(48)]
            short dmPaperLength;
            [FieldOffset(50)]
            short dmPaperWidth;
            [FieldOffset(52)]
            short dmScale;
            [FieldOffset(54)]
            short dmCopies;
            [FieldOffset(56)]
            short dmDefaultSource;
            [FieldOffset(58)]
            short dmPrintQuality;
            [FieldOffset(44)]
            public POINTL dmPosition;
            [FieldOffset(52)]
            public DMDOFLAGS dmDisplayOrientation;
            [FieldOffset(56)]
            public DMDFOFLAGS dmDisplayFixedOutput;
            [FieldOffset(60)]
            public short dmColor;
            [FieldOffset(62)]
            public short dmDuplex;
            [FieldOffset(64)]
            public short dmYResolution;
            [FieldOffset(66)]
            public short dmTTOption;
            [FieldOffset(68)]
            public short dmCollate;
            [FieldOffset(72)]
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
            public string dmFormName;
            [FieldOffset(102)]
            public short dmLogPixels;
            [FieldOffset(104)]
            public int dmBitsPerPel;
            [FieldOffset(108)]
            public int dmPelsWidth;
            [FieldOffset(112)]
            public int dmPelsHeight;
            [FieldOffset(116)]
            public DMFLAGS dmDisplayFlags;
            [FieldOffset(116)]
            public int dmNup;
            [FieldOffset(120)]
            public int dmDisplayFrequency;
        }
        #endregion
        #region Private Imports
        [Flags]
        enum DisplayDeviceStateFlags : int
        {
            /// <summary>The device is part of the desktop.</summary>
            AttachedToDesktop = 0x1,
            MultiDriver = 0x2,
            /// <summary>The device is the primary desktop device.</summary>
            PrimaryDevice = 0x4,
            /// <summary>Represents a pseudo device used to mirror application drawing for remoting or other purposes.</summary>
            MirroringDriver = 0x8,
            /// <summary>The device is VGA compatible.</summary>
            VGACompatible = 0x10,
            /// <summary>The device is removable; it cannot be the primary display.</summary>
            Removable = 0x20,
            /// <summary>The device has more display modes than its output devices support.</summary>
            ModesPruned = 0x8000000,
            Remote = 0x4000000,
            Disconnect = 0x2000000
        }

        [Flags]
        enum ChangeDisplaySettingsFlags : uint
        {
            CDS_NONE = 0,
            CDS_UPDATEREGISTRY = 0x00000001,
            CDS_TEST = 0x00000002,
            CDS_FULLSCREEN = 0x00000004,
            CDS_GLOBAL = 0x00000008,
            CDS_SET_PRIMARY = 0x00000010,
            CDS_VIDEOPARAMETERS = 0x00000020,
            CDS_ENABLE_UNSAFE_MODES = 0x00000100,
            CDS_DISABLE_UNSAFE_MODES = 0x00000200,
            CDS_RESET = 0x40000000,
            CDS_RESET_EX = 0x20000000,
            CDS_NORESET = 0x10000000
        }

        enum DISP_CHANGE : int
        {
            Successful = 0,
            Restart = 1,
            Failed = -1,
            BadMode = -2,
            NotUpdated = -3,
            BadFlags = -4,
            BadParam = -5,
            BadDualView = -6
        }

        [DllImport("user32.dll")]
        private static extern bool EnumDisplayDevices(
            string lpDevice,
            int iDevNum,
            ref DISPLAY_DEVICE lpDisplayDevice,
            uint dwFlags);

        [DllImport("user32.dll")]
        private static extern bool EnumDisplaySettings(
            string deviceName,
            int modeNum,
            ref DEVMODE devMode);

        [DllImport("user32.dll")]
        static extern DISP_CHANGE ChangeDisplaySettingsEx(string lpDevice, ref DEVMODE devMode,
            IntPtr reserved, ChangeDisplaySettingsFlags flags, IntPtr videoParams);

        /// <summary>
        /// Overload for passing null device and mode, used to apply pending registry settings.
        /// </summary>
        [DllImport("user32.dll")]
        static extern DISP_CHANGE ChangeDisplaySettingsEx(IntPtr lpDevice, IntPtr mode, IntPtr reserved,
           ChangeDisplaySettingsFlags flags, IntPtr videoParams);

		[DllImport("VelmeRio.Unmanaged.dll")]
		static extern bool DpiHelperResetAllDPIScaling();

		#endregion
		#region Public Methods
		/// <summary>
		/// Maps a display output number to the proper display device name.
		/// The displayoutput value by the IP SDK is driven by the order in which the screen
		/// appears in the Screen.AllScreens resource.
		/// </summary>
		/// <returns>displayDevice name</returns>
		public static string DisplayOutputToDisplayDevice(string displayOutput)
        {
            if (displayOutput == null)
                return null;

            // Iterate over all display screens to find display device name from display output.
            foreach (Screen screen in Screen.AllScreens)
            {
                // The output name is recomputed for every screen, so the numbering stays identical
                // to DisplayDeviceToDisplayOutput. A name with no matching screen returns null.
                if (DisplayDeviceToDisplayOutput(screen.DeviceName) == displayOutput)
                {
                    return screen.DeviceName;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps the display device name to it's matching displayoutput value.
        /// </summary>
        /// <param name="displayDevice">display device name, which is the key of the dictionary mapping</param>
        /// <returns>displayOutput (string), which is the value of the dictionary mapping</returns>
        public static string DisplayDeviceToDisplayOutput(string displayDevice)
        {
            string displayOutput = null;
            // Primary screens always map to displayoutput_1. Non-primary screens are numbered from
            // 2 in their Screen.AllScreens order, and the counter moves before the name check. For
            // example, with AllScreens = [A, P(primary), B], A is displayoutput_2, P is
            // displayoutput_1 and B is displayoutput_3.
            int displayOutputIndex = 1;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (!screen.Primary)
                    ++displayOutputIndex;

                if (screen.DeviceName == displayDevice)
                {
                    if (screen.Primary)
                    {
                        displayOutput = "displayoutput_1";
                        break;
                    }
                    displayOutput = String.Format("displayoutput_{0}", displayOutputIndex);
                    break;
                }
            }
            // Returns null when no screen has the given device name.
            return displayOutput;
        }

        /// <summary>
        /// Gets the list of display device names visible to the operating system.
        /// </summary>
        /// <returns>An array of display device names</returns>
        public static string[] GetDisplayDevices()
        {
            var displayDevices = new List<string>();
            DISPLAY_DEVICE displayDevice = new DISPLAY_DEVICE();
            displayDevice.cb = Marshal.SizeOf(displayDevice);

            // The same struct is reused for every index. cb stays set because the call only fills
            // the other fields.
            for (int devId = 0; EnumDisplayDevices(null, devId, ref displayDevice, 0); devId++)
            {
                // Only adapters attached to the desktop are listed. Other enumerated devices are
                // skipped, but enumeration continues past them.
                if ((displayDevice.StateFlags & DisplayDeviceStateFlags.AttachedToDesktop) > 0)
                {
                    displayDevices.Add(displayDevice.DeviceName);
                }
            }

            return displayDevices.ToArray();
        }

        /// <summary>
        /// Gets the list of appropriate video modes for the specified display device.
        /// </summary>
        /// <param name="displayDevice">A display device name</param>
        /// <returns>An array of video modes</returns>
        public static VideoMode[] GetVideoModesForDisplayDevice(string displayDevice)
        {
            s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Diagnostic,
                "|   Getting video modes for display device: " + displayDevice);
            var videoModes = new List<VideoMode>();
            if (displayDevice != null)
            {
                // The orientation is read once and decides which pair of size limits applies to
                // every enumerated mode.
                DisplayOrientation displayDeviceOrientation = GetDisplayDeviceOrientation(displayDevice);
                DEVMODE devMode = new DEVMODE();
                // dmSize must hold the marshalled struct size before the call. dmDriverExtra = 0
                // states that no private driver data follows the struct.
                devMode.dmSize = (short)Marshal.SizeOf(devMode);
                devMode.dmDriverExtra = 0;

                // The board type is read once per call, before the loop, and is then used to cap
                // HD210 modes at 60 Hz.
                var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BrightSignHD210);
				// EnumDisplaySettings returns false past the last mode index, which ends the loop.
				// The same devMode is overwritten on each pass, so values are copied into a new
				// VideoMode rather than kept by reference.
				for (int j = 0; EnumDisplaySettings(displayDevice, j, ref devMode); j++)
                {
                    if (displayDeviceOrientation == DisplayOrientation.Degrees_0 || displayDeviceOrientation == DisplayOrientation.Degrees_180)
                    {

                        // A mode is kept only if it is within 1280x720..3840x2160, has at least 32
                        // bits per pixel, has display flags exactly DM_PROGRESSIVE (zero) and uses
                        // the driver's default fixed output.
                        if (devMode.dmPelsWidth >= MIN_RESOLUTION_WIDTH && devMode.dmPelsWidth <= MAX_RESOLUTION_WIDTH &&
                            devMode.dmPelsHeight >= MIN_RESOLUTION_HEIGHT && devMode.dmPelsHeight <= MAX_RESOLUTION_HEIGHT &&
                            devMode.dmBitsPerPel >= MIN_COLOR_DEPTH && devMode.dmDisplayFlags == DMFLAGS.DM_PROGRESSIVE &&
                            devMode.dmDisplayFixedOutput == DMDFOFLAGS.DMDFO_DEFAULT &&
							// Not allowed to use any mode with a refresh rate higher than 60Hz with the HD210 to
							// avoid possible problems with hardware capabilities not being able to handle the rate.
							(boardType != BoardInfoBoardType.BrightSignHD210 || devMode.dmDisplayFrequency <= 60))
                        {
                            videoModes.Add(new VideoMode
                            {
                                Width = devMode.dmPelsWidth,
                                Height = devMode.dmPelsHeight,
                                Interlacing = (devMode.dmDisplayFlags & DMFLAGS.DM_INTERLACED) != 0
                                    ? InterlacingMode.Interlaced
                                    : InterlacingMode.Progressive,
                                Frequency = devMode.dmDisplayFrequency,
                            });
                        }
                    }
                    else
                    {
                        // In portrait (90/270) the enumerated modes are already rotated, so the
                        // width is checked against the height limits and the height against the
                        // width limits. For example, 1080x1920 passes here, while 1920x1080 passes
                        // only in the landscape branch.
                        if (devMode.dmPelsWidth >= MIN_RESOLUTION_HEIGHT && devMode.dmPelsWidth <= MAX_RESOLUTION_HEIGHT &&
                            devMode.dmPelsHeight >= MIN_RESOLUTION_WIDTH && devMode.dmPelsHeight <= MAX_RESOLUTION_WIDTH &&
                            devMode.dmBitsPerPel >= MIN_COLOR_DEPTH && devMode.dmDisplayFlags == DMFLAGS.DM_PROGRESSIVE &&
                            devMode.dmDisplayFixedOutput == DMDFOFLAGS.DMDFO_DEFAULT &&
							// Not allowed to use any mode with a refresh rate higher than 60Hz with the HD210 to
							// avoid possible problems with hardware capabilities not being able to handle the rate.
							(boardType != BoardInfoBoardType.BrightSignHD210 || devMode.dmDisplayFrequency <= 60))
                        {
                            videoModes.Add(new VideoMode
                            {
                                Width = devMode.dmPelsWidth,
                                Height = devMode.dmPelsHeight,
                                Interlacing = (devMode.dmDisplayFlags & DMFLAGS.DM_INTERLACED) != 0
                                    ? InterlacingMode.Interlaced
                                    : InterlacingMode.Progressive,
                                Frequency = devMode.dmDisplayFrequency,
                            });
                        }
                    }
                }

                // With no displayDevice, or when no mode passes the filter, an empty array is
                // returned and neither IsBest nor IsRecommended is set anywhere.
                if (videoModes.Count > 0)
                {
                    // Sort to ensure the list starts with the highest resolution at 60hz, followed by slightly lower
                    // resolutions and/or lower frequencies.
                    videoModes.Sort();
                    // Reverse the sorted collection to allowed a more natural display order from lowest to highest
                    // resolutions.
                    videoModes.Reverse();
                    // The best video mode is the first with the highest resolution and highest frequency setting.
                    // This will always be present for every possible display device.
                    videoModes[0].IsBest = true;
                    // Default to the best resolution.
                    // If the device is not a High Performance decoder switch the recommended resolution to the
                    // one video mode that is 1080p.
                    videoModes[0].IsRecommended = true;
                    // Only non-high-performance decoders move the recommendation to 1080p, using
                    // 1080x1920 when the display is rotated. If no such mode exists, the
                    // recommendation stays on the best mode. Exactly one entry ever has
                    // IsRecommended set.
                    if (!BoardInfoWrapper.IsHighPerformanceDecoder)
                    {
                        if (displayDeviceOrientation == DisplayOrientation.Degrees_0 || displayDeviceOrientation == DisplayOrientation.Degrees_180)
                        {
                            foreach (VideoMode videoMode in videoModes)
                            {
                                if (videoMode.Width == RECOMMENDED_RESOLUTION_WIDTH &&
                                    videoMode.Height == RECOMMENDED_RESOLUTION_HEIGHT)
                                {
                                    videoModes[0].IsRecommended = false;
                                    videoMode.IsRecommended = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            foreach (VideoMode videoMode in videoModes)
                            {
                                if (videoMode.Width == RECOMMENDED_RESOLUTION_HEIGHT &&
                                    videoMode.Height == RECOMMENDED_RESOLUTION_WIDTH)
                                {
                                    videoModes[0].IsRecommended = false;
                                    videoMode.IsRecommended = true;
                                    break;
                                }
                            }
                        }
                    }
                    // Each logged line shows size, frequency, IsBest and IsRecommended in the
                    // final list order.
                    videoModes.ForEach(x => s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Diagnostic,
                        $"|   Available video mode: {x.Width}x{x.Height} {x.Frequency} - {x.IsBest} {x.IsRecommended}"));
                }
            }
            return videoModes.ToArray();
        }

        /// <summary>
        /// Gets best supported video mode for the specified display device.
        /// </summary>
        /// <param name="displayDevice">A display device name</param>
        /// <returns>The best video mode matching the criteria above</returns>
        public static VideoMode GetBestVideoModeForDisplayDevice(string displayDevice)
        {
            var videoModes = GetVideoModesForDisplayDevice(displayDevice);
            foreach (var videoMode in videoModes)
            {
                if (videoMode.IsBest)
                {
                    return videoMode;
                }
            }

            // This should never get here, but the compiler contract requires an exit here.
            return new VideoMode();
        }

        /// <summary>
        /// Gets recommended video mode for the specified display device.
        /// </summary>
        /// <param name="displayDevice">A display device name</param>
        /// <returns>The recommended video mode</returns>
        public static VideoMode GetRecommendedVideoModeForDisplayDevice(string displayDevice)
        {
            var videoModes = GetVideoModesForDisplayDevice(displayDevice);
            foreach (var videoMode in videoModes)
            {
                if (videoMode.IsRecommended)
                {
                    return videoMode;
                }
            }

            // This should never get here, but the compiler contract requires an exit here.
            return new VideoMode();
        }

        /// <summary>
        /// Gets current video mode for the specified display device.
        /// </summary>
        /// <param name="displayDevice">A display device name</param>
        /// <returns>The current video mode</returns>
        public static VideoMode GetCurrentVideoModeForDisplayDevice(string displayDevice)
        {
            VideoMode videoMode = new VideoMode();
            if (displayDevice != null)
            {
                var devMode = new DEVMODE();
                devMode.dmSize = (short)Marshal.SizeOf(devMode);
                devMode.dmDriverExtra = 0;

                // ENUM_CURRENT_SETTINGS (-1) asks for the mode in use now rather than an indexed
                // mode. If the call fails, the default VideoMode is returned unchanged.
                if (EnumDisplaySettings(displayDevice, ENUM_CURRENT_SETTINGS, ref devMode))
                {

                    videoMode.Width = devMode.dmPelsWidth;
                    videoMode.Height = devMode.dmPelsHeight;
                    videoMode.Interlacing = (devMode.dmDisplayFlags & DMFLAGS.DM_INTERLACED) != 0
                        ? InterlacingMode.Interlaced
                        : InterlacingMode.Progressive;
                    videoMode.Frequency = devMode.dmDisplayFrequency;
                }
            }
            return videoMode;
        }

        /// <summary>
        /// Applies the specified video mode to the specified display device.
        /// </summary>
        /// <param name="displayDevice">A display device name</param>
        /// <param name="videoMode">The target video mode</param>
        /// <param name="reset">If false the changes don't take effect until the system is reset</param>
        /// <returns>true if successful</returns>
        public static bool SetCurrentVideoModeForDisplayDevice(string displayDevice, VideoMode videoMode, bool reset)
        {
            if (displayDevice != null && videoMode != null)
            {
                // Get current settings first.
                DEVMODE devMode = new DEVMODE();
                devMode.dmSize = (short)Marshal.SizeOf(devMode);
                devMode.dmDriverExtra = 0;
                // The current mode is read first so that fields not listed in dmFields, such as
                // bit depth, position and orientation, are passed back unchanged.
                if (EnumDisplaySettings(displayDevice, ENUM_CURRENT_SETTINGS, ref devMode))
                {
                    s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Verbose,
                        $"|   Setting video mode from: {devMode.dmPelsWidth}x{devMode.dmPelsHeight} {devMode.dmDisplayFlags} {devMode.dmDisplayFrequency}");

                    // Update settings's for new properties.
                    devMode.dmPelsWidth = videoMode.Width;
                    devMode.dmPelsHeight = videoMode.Height;
                    devMode.dmDisplayFixedOutput = DMDFOFLAGS.DMDFO_DEFAULT;
                    devMode.dmDisplayFlags = videoMode.Interlacing == InterlacingMode.Progressive
                        ? DMFLAGS.DM_PROGRESSIVE : DMFLAGS.DM_INTERLACED;
                    devMode.dmDisplayFrequency = videoMode.Frequency;

                    // Update bit mask of fields in DEVMODE that are to be changed.
                    devMode.dmFields = DM.PelsWidth | DM.PelsHeight | DM.DisplayFlags | DM.DisplayFrequency | DM.DisplayFixedOutput;

                    // Start setting the display settings.
                    var flags = ChangeDisplaySettingsFlags.CDS_UPDATEREGISTRY;
                    // A primary display keeps its primary status through the change only because
                    // CDS_SET_PRIMARY is added here.
                    if (IsPrimary(displayDevice))
                    {
                        flags |= ChangeDisplaySettingsFlags.CDS_SET_PRIMARY;
                    }
                    // With CDS_NORESET the mode is written to the registry (CDS_UPDATEREGISTRY)
                    // but not applied. It takes effect at the next reset or restart, or through
                    // the all-null ChangeDisplaySettingsEx call below.
                    if (!reset)
                    {
                        // Apply settings when OS restarted.
                        flags |= ChangeDisplaySettingsFlags.CDS_NORESET;
                    }
                    var status = ChangeDisplaySettingsEx(displayDevice, ref devMode, IntPtr.Zero, flags, IntPtr.Zero);
                    s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Diagnostic,
                        $"|   Setting video mode to: {devMode.dmPelsWidth}x{devMode.dmPelsHeight} {devMode.dmDisplayFlags} {devMode.dmDisplayFrequency}, Status: {status}");

                    // Only DISP_CHANGE.Successful counts as success. Restart and every error code
                    // return false.
                    if (status == DISP_CHANGE.Successful)
                    {
                        return true;
                    }
                }
                else
                {
                    s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Diagnostic, "|   Unable to set video mode.");
                }
            }
            else if (reset)
            {
                // The IntPtr overload exists so that null can be passed for both the device name
                // and the DEVMODE.
                var status = ChangeDisplaySettingsEx(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero,
                                                ChangeDisplaySettingsFlags.CDS_NONE, IntPtr.Zero);
                s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Diagnostic,
                    $"|   Reset screens: {status}");
                if (status == DISP_CHANGE.Successful)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets bounds for the specified display device.
        /// </summary>
        /// <param name="displayDevice">A display device name</param>
        /// <returns>The current display bounds</returns>
        public static Rectangle? GetCurrentBoundsForDisplayDevice(string displayDevice)
        {
            if (displayDevice != null)
            {
                var devMode = new DEVMODE();
                devMode.dmSize = (short)Marshal.SizeOf(devMode);
                devMode.dmDriverExtra = 0;
                if (EnumDisplaySettings(displayDevice, ENUM_CURRENT_SETTINGS, ref devMode))
                {
                    // dmPosition is the display's top-left corner in desktop coordinates, so the
                    // rectangle uses the same coordinate space as Screen bounds. For example, a
                    // second 1920x1080 display to the right of the primary gives (1920, 0, 1920,
                    // 1080).
                    return new Rectangle(devMode.dmPosition.x, devMode.dmPosition.y, devMode.dmPelsWidth,
                        devMode.dmPelsHeight);
                }
            }
            return null;
        }

        /// <summary>
        /// Applies the specified bounds to the specified display device.
        /// </summary>
        /// <param name="displayDevice">A display device name</param>
        /// <param name="bounds">The target bounds</param>
        /// <param name="reset">If false the changes don't take effect until the system is reset</param>
        /// <returns>true if successful</returns>
        public static bool SetCurrentBoundsForDisplayDevice(string displayDevice, Rectangle? bounds, bool reset)
        {
            if (displayDevice != null && bounds.HasValue)
            {
                // Get current settings first.
                DEVMODE devMode = new DEVMODE();
                devMode.dmSize = (short)Marshal.SizeOf(devMode);
                devMode.dmDriverExtra = 0;
                if (EnumDisplaySettings(displayDevice, ENUM_CURRENT_SETTINGS, ref devMode))
                {
                    s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Diagnostic,
                        $"Setting position/resolution from: {devMode.dmPosition.x}x{devMode.dmPosition.y} {devMode.dmPelsWidth}x{devMode.dmPelsHeight}");

                    // Update settings's for new properties.
                    devMode.dmPosition.x = bounds.Value.X;
                    devMode.dmPosition.y = bounds.Value.Y;
                    devMode.dmPelsWidth = bounds.Value.Width;
                    devMode.dmPelsHeight = bounds.Value.Height;

                    // Update bit mask of fields in DEVMODE that are to be changed.
                    devMode.dmFields = DM.Position | DM.PelsWidth | DM.PelsHeight;

                    // Start setting the display settings.
                    var flags = ChangeDisplaySettingsFlags.CDS_UPDATEREGISTRY;
                    if (IsPrimary(displayDevice))
                    {
                        flags |= ChangeDisplaySettingsFlags.CDS_SET_PRIMARY;
                    }
                    if (!reset)
                    {
                        // Apply settings when OS restarted.
                        flags |= ChangeDisplaySettingsFlags.CDS_NORESET;
                    }
                    var status = ChangeDisplaySettingsEx(displayDevice, ref devMode, IntPtr.Zero, flags, IntPtr.Zero);
                    s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Diagnostic,
                        $"Setting position/resolution to: {devMode.dmPosition.x}x{devMode.dmPosition.y} {devMode.dmPelsWidth}x{devMode.dmPelsHeight}, Status: {status}");

                    // This log line repeats the status when reset was requested. The status itself
                    // comes from the same single call above.
                    if (reset)
                    {
                        s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Diagnostic,
                            $"Reset screens: {status}");
                    }

                    if (status == DISP_CHANGE.Successful)
                    {
                        return true;
                    }
                }
                else
                {
                    s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Diagnostic, "Unable to set resolution.");
                }
            }
            else if (reset)
            {
                var status = ChangeDisplaySettingsEx(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero,
                                ChangeDisplaySettingsFlags.CDS_NONE, IntPtr.Zero);

                s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Diagnostic,
                    $"Reset screens: {status}");

                if (status == DISP_CHANGE.Successful)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if there is a screen connected to the specified display device.
        /// </summary>
        /// <param name="displayDevice">A display device name</param>
        /// <returns>true if a screen is connected</returns>
        public static bool IsScreenConnectedToDisplayDevice(string displayDevice)
        {
            if (displayDevice != null)
            {
                DISPLAY_DEVICE dispDev = new DISPLAY_DEVICE();
                dispDev.cb = Marshal.SizeOf(dispDev);
                // Passing an adapter name with index 0 enumerates the first monitor attached to
                // that adapter. A successful call is therefore treated as a connected screen.
                const int devInx = 0;
                if (EnumDisplayDevices(displayDevice, devInx, ref dispDev, 0))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the string description of the display device.
        /// </summary>
        /// <param name="displayDevice"></param>
        /// <returns></returns>
        public static string GetScreenName(string displayDevice)
        {
            if (displayDevice != null)
            {
                DISPLAY_DEVICE dispDev = new DISPLAY_DEVICE();
                dispDev.cb = Marshal.SizeOf(dispDev);
                const int devInx = 0;
                // The DeviceString returned here belongs to the monitor on the adapter, not to the
                // adapter. An empty string is returned when the name is null or no monitor is
                // found.
                if (EnumDisplayDevices(displayDevice, devInx, ref dispDev, 0))
                {
                    return dispDev.DeviceString;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns true if the screen for the specified display device is the primary screen.
        /// </summary>
        /// <param name="displayDevice">A display device name</param>
        /// <returns>true if the screen is the primary screen</returns>
        public static bool IsPrimary(string displayDevice)
        {
            foreach (var screen in Screen.AllScreens)
            {
                // Devices not in Screen.AllScreens, for example ones detached from the desktop,
                // count as not primary.
                if (screen.DeviceName == displayDevice)
                {
                    return screen.Primary;
                }
            }
            return false;
        }

		/// <summary>
		/// Logs current DPI settings.
		/// </summary>
		public static void LogCurrentDPI()
		{
			foreach (Screen screen in Screen.AllScreens)
			{
				// Windows WPF only understands Effective DPI so this is the only valid setting to be concerned about.
				s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Info, "DPI for: " + screen.DeviceName);
				uint x, y;
				screen.GetDpi(DpiType.Angular, out x, out y);
				s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Info, $"   Angular DPI - x: {x}, y: {y}");
				screen.GetDpi(DpiType.Effective, out x, out y);
				s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Info, $"   Effective DPI - x: {x}, y: {y}");
				screen.GetDpi(DpiType.Raw, out x, out y);
				s_Logger.Log(Ion.Framework.Logging.TraceModule.DiagnosticApp, Ion.Framework.Logging.TraceLevel.Info, $"   Raw DPI - x: {x}, y: {y}");
			}
		}

		/// <summary>
		/// Resets DPI scaling on all displays if possible.
		/// </summary>
		/// <returns></returns>
		public static bool ResetAllDPIScaling()
		{
			// The result comes straight from the native helper. No managed state changes here.
			return DpiHelperResetAllDPIScaling();
		}

		/// <summary>
		/// Displays the display ids on each screen.
		/// </summary>
		public static void IdentifyDisplays()
        {
            // Outputs are numbered from 1 up to DisplayOutputCount. Outputs with no mapped device,
            // or whose bounds cannot be read, get no window.
            for (int displayOutputIndex = 1; displayOutputIndex <= ShellContext.GetInstance().DisplayOutputCount; ++displayOutputIndex)
            {
                var displayDevice = DisplayLibWrap.DisplayOutputToDisplayDevice(
                    String.Format("displayoutput_{0}", displayOutputIndex));
                if (displayDevice != null)
                {
                    var bounds = DisplayLibWrap.GetCurrentBoundsForDisplayDevice(displayDevice);
                    if (bounds != null)
                    {
                        var videoMode = DisplayLibWrap.GetCurrentVideoModeForDisplayDevice(displayDevice);

                        var window = new DisplayIdWindow(displayOutputIndex, videoMode.ToShortString());
                        // The window is placed 50 pixels in from the top-left of the display's
                        // desktop bounds, so it appears on that display.
                        window.Left = bounds.Value.Left + 50;
                        window.Top = bounds.Value.Top + 50;
                        window.Show();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Windows display orientation for the display device used to rotate the screen graphics
        /// so they are drawn in the correct orientation.
        /// </summary>
        /// <param name="displayDevice">The device of the display to be queried.</param>
        /// <returns>The Screen's current rotation value.</returns>
        public static DisplayOrientation GetDisplayDeviceOrientation(string displayDevice)
        {
            DisplayOrientation orientation = DisplayOrientation.Degrees_0;
            DEVMODE devMode = new DEVMODE();
            // The two string fields are set to 32 characters to match their fixed marshalled size.
            devMode.dmDeviceName = new string(new char[DEVMODE.CCHDEVICENAME]);
            devMode.dmFormName = new string(new char[DEVMODE.CCHFORMNAME]);
            devMode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
            // If the current settings cannot be read, Degrees_0 is returned.
            if (EnumDisplaySettings(displayDevice, ENUM_CURRENT_SETTINGS, ref devMode))
            {
                // DMDO_90 is reported as Degrees_270 and DMDO_270 as Degrees_90, because the two
                // enums count quarter turns in opposite directions. Any value outside the four
                // cases leaves the Degrees_0 default.
                switch (devMode.dmDisplayOrientation)
                {
                    case DMDOFLAGS.DMDO_DEFAULT:
                        orientation = DisplayOrientation.Degrees_0;
                        break;
                    case DMDOFLAGS.DMDO_90:
                        orientation = DisplayOrientation.Degrees_270;
                        break;
                    case DMDOFLAGS.DMDO_180:
                        orientation = DisplayOrientation.Degrees_180;
                        break;
                    case DMDOFLAGS.DMDO_270:
                        orientation = DisplayOrientation.Degrees_90;
                        break;
                }
            }
            return orientation;
        }

        /// <summary>
        /// Sets the Windows display orientation for the display device.
        /// </summary>
        /// <param name="displayDevice">The device of the display to be queried.</param>
        /// <param name="orientation">The new orientation to use for the screen.</param>
        /// <param name="reset">Optional parameter to prevent screen reload but application must restart later.</param>
        /// <returns>The success of the orientation change.</returns>
        public static bool SetDisplayDeviceOrientation(string displayDevice, DisplayOrientation orientation, bool reset)
        {
            // Default to unsuccessful change.
            bool success = false;

            // Get orientation for the primary screen.
            DEVMODE devMode = new DEVMODE();
            devMode.dmDeviceName = new string(new char[DEVMODE.CCHDEVICENAME]);
            devMode.dmFormName = new string(new char[DEVMODE.CCHFORMNAME]);
            devMode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));

            // Fetch the current settings for the chosen screen.
            if (EnumDisplaySettings(displayDevice, ENUM_CURRENT_SETTINGS, ref devMode))
            {
                // Store the current orientation.
                DMDOFLAGS currentOrientation = devMode.dmDisplayOrientation;

                // Convert the parameter into a native value.
                DMDOFLAGS newOrientation = DMDOFLAGS.DMDO_DEFAULT;
                // This is the inverse of the mapping in GetDisplayDeviceOrientation: Degrees_90
                // pairs with DMDO_270 and Degrees_270 with DMDO_90. The two switches must stay
                // mirrored, or a value read back would not match the value set.
                switch (orientation)
                {
                    case DisplayOrientation.Degrees_90:
                        newOrientation = DMDOFLAGS.DMDO_270;
                        break;
                    case DisplayOrientation.Degrees_180:
                        newOrientation = DMDOFLAGS.DMDO_180;
                        break;
                    case DisplayOrientation.Degrees_270:
                        newOrientation = DMDOFLAGS.DMDO_90;
                        break;
                    case DisplayOrientation.Degrees_0:
                        newOrientation = DMDOFLAGS.DMDO_DEFAULT;
                        break;
                }

                // Pass the new orientation value to the driver.
                devMode.dmDisplayOrientation = newOrientation;

                // Determine if the X and Y axis need to be switched to apply the orientation
                // as we would expect.
                if ((((int)currentOrientation + (int)newOrientation) % 2) == 1)
                {
                    // Switch the X and Y axis.
                    var temp = devMode.dmPelsHeight;
                    devMode.dmPelsHeight = devMode.dmPelsWidth;
                    devMode.dmPelsWidth = temp;
                }

                // Setup default flags.
                var flags = ChangeDisplaySettingsFlags.CDS_UPDATEREGISTRY;

                // Reboot the machine for full effect of changes if reset flag is true.
                if (!reset)
                {
                    flags |= ChangeDisplaySettingsFlags.CDS_NORESET;
                }

                // Attempt to change the settings for a dynamic update of the affected screen.
                success = (DISP_CHANGE.Successful == ChangeDisplaySettingsEx(displayDevice,
                 ref devMode, IntPtr.Zero, flags, IntPtr.Zero));
            }

            // Return the result.
            return success;
        }

        /// <summary>
        /// Builds a profile string containing a summary of graphics and display capabilities.
        /// </summary>
        /// <returns>A multi-line profile string for display output.</returns>
        public static string BuildDisplayOutputProfile()
        {
            StringBuilder profile = new StringBuilder();

            int devInx;
            DISPLAY_DEVICE dispDev = new DISPLAY_DEVICE();
            dispDev.cb = Marshal.SizeOf(dispDev);
            DEVMODE devMode = new DEVMODE();
            devMode.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
            devMode.dmDriverExtra = 0;

            profile.AppendLine("Display adapters:");
            profile.AppendLine("--------------------------------------------------------");
            // The first pass lists every adapter, including ones not attached to the desktop. The
            // second pass covers only desktop-attached adapters and the monitors on each.
            for (devInx = 0; EnumDisplayDevices(null, devInx, ref dispDev, 0); devInx++)
            {
                profile.AppendFormat(" - Name: {0}\n", dispDev.DeviceName);
                profile.AppendFormat(" - String: {0}\n", dispDev.DeviceString);
                profile.AppendFormat(" - ID: {0}\n", dispDev.DeviceID);
                profile.AppendFormat(" - Key: {0},\n", dispDev.DeviceKey);
                profile.AppendFormat(" - Flags: {0}\n", dispDev.StateFlags);
                profile.AppendLine();
            }

            profile.AppendLine();
            string[] displayDevices = GetDisplayDevices();
            foreach (string displayDevice in displayDevices)
            {
                profile.AppendFormat("Display devices connected to: {0}\n", displayDevice);
                profile.AppendLine("--------------------------------------------------------");
                // dispDev and devMode are shared across all loops, so each section shows only what
                // the latest call filled in.
                for (devInx = 0; EnumDisplayDevices(displayDevice, devInx, ref dispDev, 0); devInx++)
                {
                    profile.AppendFormat(" - Name: {0}\n", dispDev.DeviceName);
                    profile.AppendFormat(" - String: {0}\n", dispDev.DeviceString);
                    profile.AppendFormat(" - ID: {0}\n", dispDev.DeviceID);
                    profile.AppendFormat(" - Key: {0},\n", dispDev.DeviceKey);
                    profile.AppendFormat(" - Flags: {0}\n", dispDev.StateFlags);

                    if (EnumDisplaySettings(displayDevice, ENUM_CURRENT_SETTINGS, ref devMode))
                    {
                        profile.AppendFormat(" - Current Video Mode:  {0}x{1} {2}bpp @ {3}Hz\n",
                            devMode.dmPelsWidth, devMode.dmPelsHeight,
                            devMode.dmBitsPerPel, devMode.dmDisplayFrequency);
                    }

                    int modeChngInx;
                    profile.AppendLine(" - Video Modes Supported:");
                    // When the loop exits, modeChngInx equals the number of modes the driver
                    // enumerated. For example, indices 0..41 succeeding gives "42 modes
                    // supported". Unlike GetVideoModesForDisplayDevice, this list is unfiltered.
                    for (modeChngInx = 0; EnumDisplaySettings(displayDevice, modeChngInx, ref devMode); modeChngInx++)
                    {
                        profile.AppendFormat("     {0}x{1} {2} {3}Hz {4}\n",
                            devMode.dmPelsWidth, devMode.dmPelsHeight,
                            devMode.dmDisplayFlags, devMode.dmDisplayFrequency, devMode.dmDisplayFixedOutput);
                    }
                    profile.AppendFormat("     {0} modes supported.\n", modeChngInx);
                    profile.AppendLine();
                }
                profile.AppendLine();
            }

            profile.AppendLine("Screen Bounds:");
            profile.AppendLine("--------------------------------------------------------");
            foreach (string displayDevice in displayDevices)
            {
                // Devices whose current settings cannot be read are still listed, marked "bounds
                // unknown".
                System.Drawing.Rectangle? bounds = GetCurrentBoundsForDisplayDevice(displayDevice);
                if (bounds != null)
                {
                    profile.AppendFormat(" - {0}: Pos: {1},  Size: {2}\n",
                            displayDevice, bounds.Value.Location,
                            bounds.Value.Size);
                }
                else
                {
                    profile.AppendFormat(" - {0}: bounds unknown\n",
                        displayDevice);
                }
            }
			profile.AppendLine();
            profile.AppendLine();
            return profile.ToString();
        }

        #endregion

        #region Monitor and Device State Flags

        [Flags]
        enum DMFLAGS : int
        {
            /// <summary>Display is progressive (not interlaced)</summary>
            DM_PROGRESSIVE = 0x00000000,

            /// <summary>Display is gray scale.</summary>
            DM_GRAYSCALE = 0x00000001,

            /// <summary>Display is interlaced.</summary>
            DM_INTERLACED = 0x00000002
        }

        [Flags]
        enum DMDFOFLAGS : int
        {
            /// <summary>No stretch or center function.</summary>
            DMDFO_DEFAULT = 0,

            /// <summary>The driver is free to stretch the image to fill the entire screen.</summary>
            DMDFO_STRETCH = 1,

            /// <summary>The image should be centered in the display, and the driver should not do any stretching.</summary>
            DMDFO_CENTER = 2,
        }

        [Flags]
        enum DMDOFLAGS : int
        {
            /// <summary>No rotation; same as 0 degrees rotation.</summary>
            DMDO_DEFAULT = 0,

            /// <summary>Values specified for dmPelsWidth and dmPelsHeight are relative to a 90 degree clockwise rotation of the default orientation.</summary>
            DMDO_90 = 1,

            /// <summary>Values specified for dmPelsWidth and dmPelsHeight are relative to a 180 degree clockwise rotation of the default orientation.</summary>
            DMDO_180 = 2,

            /// <summary>Source is portrait based and is rotated 270 degrees clockwise relative to the normal orientation.</summary>
            DMDO_270 = 3
        }
        #endregion

        #region DEVMODE Fields for dmFields Parameter

        /// <summary>
        /// Flags indicating which devmode fields are to be used.
        /// </summary>
        [Flags]
        enum DM : int
        {
            /// <summary>dmOrientation is valid.</summary>
            Orientation = 0x00000001,
            /// <summary>dmPaperSize is valid.</summary>
            PaperSize = 0x00000002,
            /// <summary>dmPaperLength is valid.</summary>
            PaperLength = 0x00000004,
            /// <summary>dmPaperWidth is valid.</summary>
            PaperWidth = 0x00000008,
            /// <summary>dmScale is valid.</summary>
            Scale = 0x00000010,
            /// <summary>dmPosition is valid.</summary>
            Position = 0x00000020,
            /// <summary>dmNup is valid.</summary>
            NUP = 0x00000040,
            /// <summary>dmDisplayOrientation is valid.</summary>
            DisplayOrientation = 0x00000080,
            /// <summary>dmCopies is valid.</summary>
            Copies = 0x00000100,
            /// <summary>dmDefaultSource is valid.</summary>
            DefaultSource = 0x00000200,
            /// <summary>dmPrintQuality is valid.</summary>
            PrintQuality = 0x00000400,
            /// <summary>dmColor is valid.</summary>
            Color = 0x00000800,
            /// <summary>dmDuplex is valid.</summary>
            Duplex = 0x00001000,
            /// <summary>dmYResolution is valid.</summary>
            YResolution = 0x00002000,
            /// <summary>dmTTOption is valid.</summary>
            TTOption = 0x00004000,
            /// <summary>dmCollate is valid.</summary>
            Collate = 0x00008000,
            /// <summary>dmFormName is valid.</summary>
            FormName = 0x00010000,
            LogPixels = 0x00020000,
            BitsPerPixel = 0x00040000,
            /// <summary>dmPelsWidth is valid.</summary>
            PelsWidth = 0x00080000,
            /// <summary>dmPelsHeight is valid.</summary>
            PelsHeight = 0x00100000,
            DisplayFlags = 0x00200000,
            DisplayFrequency = 0x00400000,
            ICMMethod = 0x00800000,
            ICMIntent = 0x01000000,
            MediaType = 0x02000000,
            DitherType = 0x04000000,
            PanningWidth = 0x08000000,
            PanningHeight = 0x10000000,
            DisplayFixedOutput = 0x20000000
        }

        #endregion
    }
}
