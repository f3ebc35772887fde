/*
 * Declares P/Invoke entry points into Ion.Framework.Unmanaged.dll for haptics, the OLED display,
 * power control, debug control and the battery. Each group follows one handle pattern. A Get or
 * Create call returns an IntPtr instance, and each other call takes such a pointer as its first
 * argument. A matching Release or Delete call frees it, so callers must keep the handle alive
 * across calls and release it exactly once. Some functions return IonResult and others a plain
 * int. SetLastError lets callers read Marshal.GetLastWin32Error right after a failing call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Ion.Common;

namespace Ion.Framework
{
    /// <summary>
    /// The attribute skips the runtime's unmanaged-code permission stack walk on each call. Because
    /// the class is internal, only this assembly can reach these entry points.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class IonServicesCoreUnmanagedInternal
    {
        //
        // Haptic unmanaged methods
        //
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IntPtr HapticGetUnmanagedInstance();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern void HapticReleaseUnmanagedInstance(IntPtr pInstance);

        /// <summary>
        /// The in modifier passes the pattern IntPtr by reference, so native code receives the
        /// address of the pointer value rather than the value itself.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IonResult HapticStartPattern(IntPtr pInstance, in IntPtr pattern);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IonResult HapticStopPattern(IntPtr pInstance);

        //
        // OLED Unmanaged API
        //
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IntPtr OledManagerCreateInstance();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern void OledManagerDeleteInstance(IntPtr pInstance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern void OledManagerClear(IntPtr pInstance);

        /// <summary>
        /// The message goes across as a byte array with an explicit length, placed at the given row
        /// and column. No string conversion happens here.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern int OledManagerSetdMsg(IntPtr pInstance, byte row, byte col, byte[] msg, int len);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern int OledManagerSetOrientation(IntPtr pInstance, int orientation);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern int OledManagerSetContrast(IntPtr pInstance, uint contrastPct);

        //
        // Power Control Unmanaged methods
        //
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IntPtr PowerControlGetUnmanagedInstance();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern void PowerControlReleaseUnmanagedInstance(IntPtr pInstance);

        /// <summary>
        /// The managed bool is marshaled with the default 4-byte Win32 BOOL layout. The same
        /// applies to every bool parameter in this class.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern int PowerControlSetShutdownDisable(IntPtr pInstance, bool disable);

        //
        // Debug Control Unmanaged methods
        //
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IntPtr DebugControlGetUnmanagedInstance();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern void DebugControlReleaseUnmanagedInstance(IntPtr pInstance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern int DebugControlEnableDevMode(IntPtr pInstance, bool enable);
        
        /// <summary>
        /// The ref bool is passed as a pointer, and native code writes the dev-mode state back into
        /// it.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IonResult DebugControlIsDevModeEnabled(IntPtr pInstance, ref bool enabled);

        //
        // Battery Unmanaged C API
        //
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IntPtr BatteryGetUnmanagedInstance();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern void BatteryReleaseUnmanagedInstance(IntPtr pInstance);

        /// <summary>
        /// ppResult receives a pointer written by native code. The caller has to marshal whatever
        /// it points to.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IonResult GetUnmanagedBatteryStatus(IntPtr pUnmanagedInstance, ref IntPtr ppResult);

        /// <summary>
        /// The parameter names give the units: microamps here and milliamps for the termination
        /// current.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IonResult GetUnmanagedBatteryCurrentLimit(IntPtr pUnmanagedInstance, ref int currentLimit_uA);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IonResult GetUnmanagedBatteryOperatingTemperatureLimit(IntPtr pUnmanagedInstance, ref int min, ref int max);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IonResult GetUnmanagedBatteryChargingTemperatureLimit(IntPtr pUnmanagedInstance, ref int min, ref int max);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IonResult GetUnmanagedBatteryChargingTerminationCurrent(IntPtr pUnmanagedInstance, ref int termCurrent_mA);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IonResult SetUnmanagedBatteryDischargeOnly(IntPtr pUnmanagedInstance, bool discharge);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IonResult SetUnmanagedDisableCharger(IntPtr pUnmanagedInstance, bool disabled);

        //
        // Battery Transport mode functions
        //
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true)]
        public static extern IonResult BatterySetTransportMode(IntPtr pInstance);
    }
}
