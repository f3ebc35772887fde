/*
 * Gives managed code access to native haptic, OLED display, power control, debug control and
 * battery functions. Each method forwards its arguments unchanged to the matching static method of
 * IonServicesCoreUnmanagedInternal and returns its result. Every method is virtual and the static
 * Wrapper property can be reassigned inside the assembly, so callers that go through Wrapper can
 * be given a subclass with overridden behaviour, while s_Instance keeps the default. Each group
 * pairs a method returning an IntPtr instance with a release or delete method that takes one. The
 * group's other methods take that pointer as their first argument.
 */
using System;
using Ion.Common;

namespace Ion.Framework
{
    /// <summary>
    /// Function access to unmanaged library
    /// </summary>
    public class IonServicesCoreUnmanaged
    {
        /// <summary>
        /// Singleton instance with default wrapper implementation
        /// </summary>
        static readonly IonServicesCoreUnmanaged s_Instance = new IonServicesCoreUnmanaged();
        
        /// <summary>
        /// Singleton access
        /// </summary>
        static public IonServicesCoreUnmanaged Wrapper { get; internal set; } = s_Instance;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public IonServicesCoreUnmanaged()
        {
        }
        
        /// <summary>
        /// HapticGetUnmanagedInstance
        /// </summary>
        public virtual IntPtr HapticGetUnmanagedInstance()
        {
            // The pointer from the native layer is returned as is, and a zero pointer reaches the
            // caller unchanged. No ownership is tracked here, so pairing it with
            // HapticReleaseUnmanagedInstance is left to the caller.
            return IonServicesCoreUnmanagedInternal.HapticGetUnmanagedInstance();
        }

        /// <summary>
        /// HapticReleaseUnmanagedInstance
        /// </summary>
        public virtual void HapticReleaseUnmanagedInstance(IntPtr pInstance)
        {
            IonServicesCoreUnmanagedInternal.HapticReleaseUnmanagedInstance(pInstance);
        }

        /// <summary>
        /// HapticStartPattern
        /// </summary>
        public virtual IonResult HapticStartPattern(IntPtr pInstance, in IntPtr pattern)
        {
            // pattern carries the in modifier, so it travels by read-only reference through to the
            // internal call.
            return IonServicesCoreUnmanagedInternal.HapticStartPattern(pInstance, in pattern);
        }

        /// <summary>
        /// HapticStopPattern
        /// </summary>
        public virtual IonResult HapticStopPattern(IntPtr pInstance)
        {
            return IonServicesCoreUnmanagedInternal.HapticStopPattern(pInstance);
        }

        /// <summary>
        /// OledManagerCreateInstance
        /// </summary>
        public virtual IntPtr OledManagerCreateInstance()
        {
            // Returns the native pointer unchecked, as the other instance getters do.
            return IonServicesCoreUnmanagedInternal.OledManagerCreateInstance();
        }

        /// <summary>
        /// OledManagerDeleteInstance
        /// </summary>
        public virtual void OledManagerDeleteInstance(IntPtr pInstance)
        {
            IonServicesCoreUnmanagedInternal.OledManagerDeleteInstance(pInstance);
        }

        /// <summary>
        /// OledManagerClear
        /// </summary>
        public virtual void OledManagerClear(IntPtr pInstance)
        {
            IonServicesCoreUnmanagedInternal.OledManagerClear(pInstance);
        }

        /// <summary>
        /// OledManagerSetdMsg
        /// </summary>
        public virtual int OledManagerSetdMsg(IntPtr pInstance, byte row, byte col, byte[] msg, int len)
        {
            // msg and len travel as separate arguments, so the length the native side receives is
            // whatever the caller passes, not msg.Length.
            return IonServicesCoreUnmanagedInternal.OledManagerSetdMsg(pInstance, row, col, msg, len);
        }

        /// <summary>
        /// OledManagerSetOrientation
        /// </summary>
        public virtual int OledManagerSetOrientation(IntPtr pInstance, int orientation)
        {
            return IonServicesCoreUnmanagedInternal.OledManagerSetOrientation(pInstance, orientation);
        }

        /// <summary>
        /// OledManagerSetContrast
        /// </summary>
        public virtual int OledManagerSetContrast(IntPtr pInstance, uint contrastPct)
        {
            // contrastPct goes through without clamping or validation here.
            return IonServicesCoreUnmanagedInternal.OledManagerSetContrast(pInstance, contrastPct);
        }

        /// <summary>
        /// PowerControlGetUnmanagedInstance
        /// </summary>
        public virtual IntPtr PowerControlGetUnmanagedInstance()
        {
            return IonServicesCoreUnmanagedInternal.PowerControlGetUnmanagedInstance();
        }

        /// <summary>
        /// PowerControlReleaseUnmanagedInstance
        /// </summary>
        public virtual void PowerControlReleaseUnmanagedInstance(IntPtr pInstance)
        {
            IonServicesCoreUnmanagedInternal.PowerControlReleaseUnmanagedInstance(pInstance);
        }

        /// <summary>
        /// PowerControlSetShutdownDisable
        /// </summary>
        public virtual int PowerControlSetShutdownDisable(IntPtr pInstance, bool disable)
        {
            // The native int result is returned as is, not converted to IonResult as some other
            // methods of this class do.
            return IonServicesCoreUnmanagedInternal.PowerControlSetShutdownDisable(pInstance, disable);

        }

        /// <summary>
        /// DebugControlGetUnmanagedInstance
        /// </summary>
        public virtual IntPtr DebugControlGetUnmanagedInstance()
        {
            return IonServicesCoreUnmanagedInternal.DebugControlGetUnmanagedInstance();
        }

        /// <summary>
        /// DebugControlReleaseUnmanagedInstance
        /// </summary>
        public virtual void DebugControlReleaseUnmanagedInstance(IntPtr pInstance)
        {
            IonServicesCoreUnmanagedInternal.DebugControlReleaseUnmanagedInstance(pInstance);
        }

        /// <summary>
        /// DebugControlEnableDevMode
        /// </summary>
        public virtual int DebugControlEnableDevMode(IntPtr pInstance, bool enable)
        {
            return IonServicesCoreUnmanagedInternal.DebugControlEnableDevMode(pInstance, enable);
        }

        /// <summary>
        /// DebugControlIsDevModeEnabled
        /// </summary>
        public virtual IonResult DebugControlIsDevModeEnabled(IntPtr pInstance, ref bool enabled)
        {
            // enabled is passed by reference, so the internal call can write the current state
            // into the caller's variable.
            return IonServicesCoreUnmanagedInternal.DebugControlIsDevModeEnabled(pInstance, ref enabled);
        }

        /// <summary>
        /// BatteryGetUnmanagedInstance
        /// </summary>
        public virtual IntPtr BatteryGetUnmanagedInstance()
        {
            return IonServicesCoreUnmanagedInternal.BatteryGetUnmanagedInstance();
        }

        /// <summary>
        /// BatteryReleaseUnmanagedInstance
        /// </summary>
        public virtual void BatteryReleaseUnmanagedInstance(IntPtr pInstance)
        {
            IonServicesCoreUnmanagedInternal.BatteryReleaseUnmanagedInstance(pInstance);
        }

        /// <summary>
        /// GetUnmanagedBatteryStatus
        /// </summary>
        public virtual IonResult GetUnmanagedBatteryStatus(IntPtr pUnmanagedInstance, ref IntPtr ppResult)
        {
            // ppResult is passed by reference so the internal call can store a pointer in it; this
            // wrapper neither reads nor frees it.
            return IonServicesCoreUnmanagedInternal.GetUnmanagedBatteryStatus(pUnmanagedInstance, ref ppResult);
        }

        /// <summary>
        /// GetUnmanagedBatteryCurrentLimit
        /// </summary>
        public virtual IonResult GetUnmanagedBatteryCurrentLimit(IntPtr pUnmanagedInstance, ref int currentLimit_uA)
        {
            // currentLimit_uA is filled through the reference by the internal call.
            return IonServicesCoreUnmanagedInternal.GetUnmanagedBatteryCurrentLimit(pUnmanagedInstance, ref currentLimit_uA);
        }
        
        /// <summary>
        /// GetUnmanagedOperatingTemperatureLimit
        /// </summary>
        public virtual IonResult GetUnmanagedOperatingTemperatureLimit(IntPtr pUnmanagedInstance, ref int min, ref int max)
        {
            // Forwards to the internal method whose name includes Battery. min and max are both
            // passed by reference so the call can fill the pair.
            return IonServicesCoreUnmanagedInternal.GetUnmanagedBatteryOperatingTemperatureLimit(pUnmanagedInstance, ref min, ref max);
        }
        
        /// <summary>
        /// GetUnmanagedChargingTemperatureLimit
        /// </summary>
        public virtual IonResult GetUnmanagedChargingTemperatureLimit(IntPtr pUnmanagedInstance, ref int min, ref int max)
        {
            // Same shape as the operating limit: forwards to the Battery-named internal method,
            // with min and max filled by reference.
            return IonServicesCoreUnmanagedInternal.GetUnmanagedBatteryChargingTemperatureLimit(pUnmanagedInstance, ref min, ref max);
        }

        /// <summary>
        /// GetUnmanagedBatteryChargingTerminationCurrent
        /// </summary>
        public virtual IonResult GetUnmanagedBatteryChargingTerminationCurrent(IntPtr pUnmanagedInstance, ref int termCurrent_mA)
        {
            // termCurrent_mA is filled by reference, like the other limit getters.
            return IonServicesCoreUnmanagedInternal.GetUnmanagedBatteryChargingTerminationCurrent(pUnmanagedInstance, ref termCurrent_mA);
        }

        /// <summary>
        /// SetUnmanagedBatteryDischargeOnly
        /// </summary>
        public virtual IonResult SetUnmanagedBatteryDischargeOnly(IntPtr pUnmanagedInstance, bool discharge)
        {
            // The flag is forwarded unchanged, and no state is kept in this wrapper.
            return IonServicesCoreUnmanagedInternal.SetUnmanagedBatteryDischargeOnly(pUnmanagedInstance, discharge);
        }

        /// <summary>
        /// SetUnmanagedDisableCharger
        /// </summary>
        public virtual IonResult SetUnmanagedDisableCharger(IntPtr pUnmanagedInstance, bool disabled)
        {
            return IonServicesCoreUnmanagedInternal.SetUnmanagedDisableCharger(pUnmanagedInstance, disabled);
        }

        /// <summary>
        /// BatterySetTransportMode
        /// </summary>
        public virtual IonResult BatterySetTransportMode(IntPtr pInstance)
        {
            // Takes only the instance pointer; the result of the internal call is returned
            // unchanged.
            return IonServicesCoreUnmanagedInternal.BatterySetTransportMode(pInstance);
        }
    }
}
