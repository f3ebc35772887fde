using System;
using System.Runtime.InteropServices;

namespace VelmeRio.Helpers
{
    /// <summary>
    /// Windows settings the shell changes for a kiosk screen.
    /// </summary>
    public static class WindowsHelper
    {
        private const uint SPI_GETSTICKYKEYS = 0x003A;
        private const uint SPI_SETSTICKYKEYS = 0x003B;
        private const uint SPI_GETTOGGLEKEYS = 0x0034;
        private const uint SPI_SETTOGGLEKEYS = 0x0035;
        private const uint SPI_GETFILTERKEYS = 0x0032;
        private const uint SPI_SETFILTERKEYS = 0x0033;

        /// <summary>
        /// Flags shared by STICKYKEYS, TOGGLEKEYS and FILTERKEYS: the feature is on, and its
        /// keyboard shortcut (five Shift presses, a held Num Lock or Shift) is active or asks first.
        /// </summary>
        private const uint FEATURE_ON = 0x00000001;
        private const uint HOTKEYACTIVE = 0x00000004;
        private const uint CONFIRMHOTKEY = 0x00000008;

        [StructLayout(LayoutKind.Sequential)]
        private struct SKEY
        {
            public uint cbSize;
            public uint dwFlags;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct FILTERKEY
        {
            public uint cbSize;
            public uint dwFlags;
            public uint iWaitMSec;
            public uint iDelayMSec;
            public uint iRepeatMSec;
            public uint iBounceMSec;
        }

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
        private static extern bool SystemParametersInfoSkey(uint action, uint param, ref SKEY value, uint winIni);

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
        private static extern bool SystemParametersInfoFilterKey(uint action, uint param, ref FILTERKEY value, uint winIni);

        private static SKEY s_StartupStickyKeys;
        private static SKEY s_StartupToggleKeys;
        private static FILTERKEY s_StartupFilterKeys;
        private static bool s_StartupSaved;

        /// <summary>
        /// Turns the shortcut keys of Sticky Keys, Toggle Keys and Filter Keys off (false), so no
        /// accessibility prompt covers the screen, or back to how they were (true). A feature a
        /// user turned on keeps its shortcut.
        /// </summary>
        public static void AllowAccessibilityShortcutKeys(bool allow)
        {
            if (!s_StartupSaved)
            {
                s_StartupStickyKeys.cbSize = (uint)Marshal.SizeOf(typeof(SKEY));
                s_StartupToggleKeys.cbSize = (uint)Marshal.SizeOf(typeof(SKEY));
                s_StartupFilterKeys.cbSize = (uint)Marshal.SizeOf(typeof(FILTERKEY));
                SystemParametersInfoSkey(SPI_GETSTICKYKEYS, s_StartupStickyKeys.cbSize, ref s_StartupStickyKeys, 0);
                SystemParametersInfoSkey(SPI_GETTOGGLEKEYS, s_StartupToggleKeys.cbSize, ref s_StartupToggleKeys, 0);
                SystemParametersInfoFilterKey(SPI_GETFILTERKEYS, s_StartupFilterKeys.cbSize, ref s_StartupFilterKeys, 0);
                s_StartupSaved = true;
            }

            SKEY stickyKeys = s_StartupStickyKeys;
            SKEY toggleKeys = s_StartupToggleKeys;
            FILTERKEY filterKeys = s_StartupFilterKeys;
            if (!allow)
            {
                if ((stickyKeys.dwFlags & FEATURE_ON) == 0)
                {
                    stickyKeys.dwFlags &= ~(HOTKEYACTIVE | CONFIRMHOTKEY);
                }
                if ((toggleKeys.dwFlags & FEATURE_ON) == 0)
                {
                    toggleKeys.dwFlags &= ~(HOTKEYACTIVE | CONFIRMHOTKEY);
                }
                if ((filterKeys.dwFlags & FEATURE_ON) == 0)
                {
                    filterKeys.dwFlags &= ~(HOTKEYACTIVE | CONFIRMHOTKEY);
                }
            }

            SystemParametersInfoSkey(SPI_SETSTICKYKEYS, stickyKeys.cbSize, ref stickyKeys, 0);
            SystemParametersInfoSkey(SPI_SETTOGGLEKEYS, toggleKeys.cbSize, ref toggleKeys, 0);
            SystemParametersInfoFilterKey(SPI_SETFILTERKEYS, filterKeys.cbSize, ref filterKeys, 0);
        }
    }
}
