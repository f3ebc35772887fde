/*
 * Wraps one unmanaged battery hardware-access handle behind a process-wide single instance.
 * CreateInstance gets the handle from the unmanaged wrapper under a static lock, and Dispose or
 * the finalizer releases it and clears the shared slot so that a new instance can be created.
 * Reads and writes pass that handle to a wrapper call; when the handle is zero, most methods log a
 * warning and return a fallback value instead. Charging control keeps three permission flags: one
 * for temperature, and one each for the charging mode's charge and discharge settings.
 * SetDisableCharge and SetDischargeOnly combine those flags with the caller's request before
 * telling the hardware.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ion.Services.Core.Battery
{
    /// <summary>
    /// Battery facade that reads and controls the battery through the unmanaged hardware access.
    /// </summary>
    public class BatteryFacade : Framework.IBatteryFacade, IDisposable
    {
        #region Construction / Destruction

        /// <summary>
        /// Creates the single instance. The lock serializes creation against ResetInstance, so two
        /// callers cannot both pass the null check. The argument checks come first, so null
        /// arguments throw even in emulator mode.
        /// </summary>
        internal static BatteryFacade CreateInstance(Framework.Core.IConfigurationSettings configuration, Framework.Logging.ILogger logger)
        {
            lock (ms_InstLock)
            {
                if (null == configuration)
                {
                    throw new ArgumentNullException("configuration");
                }
                if (null == logger)
                {
                    throw new ArgumentNullException("logger");
                }

                // On an emulator no handle is taken and ms_Inst is left untouched, so the caller
                // gets null without an error.
                if (configuration.IsEmulator)
                {
                    return null;
                }

                // While an instance is live, a second call throws; Dispose clears ms_Inst, and
                // only then can an instance be created again.
                if (null != ms_Inst)
                {
                    throw new InvalidOperationException("Trying to create the battery instance a second time. Check if the previous instance was correctly disposed.");
                }

                var wrapper = Framework.IonServicesCoreUnmanaged.Wrapper;
                var hwAccessPtr = wrapper.BatteryGetUnmanagedInstance();

                // If the wrapper yields a zero handle, nothing is stored and the return below
                // gives null, because ms_Inst was checked to be null above.
                if (IntPtr.Zero != hwAccessPtr)
                {
                    ms_Inst = new BatteryFacade(hwAccessPtr, wrapper, logger);
                }
                else
                {
                    logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Warning, "Could not get an instance of the Battery hardware access!");
                }

                return ms_Inst;
            }
        }

        #region private members

        /// <summary>
        /// Shared slot for the one live instance, written under ms_InstLock.
        /// </summary>
        private static BatteryFacade ms_Inst = null;
        private static readonly object ms_InstLock = new object();
        /// <summary>
        /// Permission flags, where true means that source does not object to the action.
        /// CheckBatteryTemperature sets m_TempAllowCharge, and SetChargingMode sets the two
        /// charging-mode flags.
        /// </summary>
        private bool m_TempAllowCharge = true;
        private bool m_ChargingModeAllowCharge = true;
        private bool m_ChargingModeAllowDischarge = true;
        private readonly Framework.Logging.ILogger m_Logger;
        private readonly Framework.IonServicesCoreUnmanaged m_UnmanagedWrapper;
        /// <summary>
        /// Zero means no hardware access, either never set or released by Dispose; most methods
        /// test this before calling the wrapper.
        /// </summary>
        private IntPtr m_UnmanagedInst = IntPtr.Zero;

        #endregion

        private BatteryFacade(IntPtr hwAccessPtr, Framework.IonServicesCoreUnmanaged wrapper, Framework.Logging.ILogger logger)
        {
            m_UnmanagedInst = hwAccessPtr;
            m_UnmanagedWrapper = wrapper;
            m_Logger = logger;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~BatteryFacade()
        {
            // Runs when Dispose was not called; it still releases the unmanaged handle and clears
            // the shared slot.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the handle is already released, so finalization is
            // skipped.
            GC.SuppressFinalize(this);
        }

        private bool m_DisposedValue;

        private void Dispose(bool disposing)
        {
            // The flag makes every call after the first, including a later finalizer run, do
            // nothing.
            if (!m_DisposedValue)
            {
                if (IntPtr.Zero != m_UnmanagedInst)
                {
                    // Zeroing right after the release means later calls on this object take their
                    // no-hardware paths instead of passing a released handle.
                    m_UnmanagedWrapper.BatteryReleaseUnmanagedInstance(m_UnmanagedInst);
                    m_UnmanagedInst = IntPtr.Zero;
                }

                // Clears the static slot so that CreateInstance accepts a new call.
                ResetInstance();

                m_DisposedValue = true;
            }
        }

        private static void ResetInstance()
        {
            // Taken under the same lock as CreateInstance, so the clear cannot interleave with its
            // null check and assignment.
            lock (ms_InstLock)
            {
                ms_Inst = null;
            }
        }

        #endregion

        /// <summary>
        /// Get battery status from the hardware access.
        /// </summary>
        /// <returns></returns>
        public Framework.BatteryStatus GetBatteryStatus()
        {
            // Returns null when there is no handle, when the wrapper call fails, when the list
            // does not hold exactly nine entries, or when anything throws; each of these cases is
            // logged.
            Framework.BatteryStatus batteryStatus = null;
            if (IntPtr.Zero == m_UnmanagedInst)
            {
                m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Warning, "GetBatteryStatus: No HwAccess available");
                return null;
            }

            try
            {
                var uretval = IntPtr.Zero;
                Ion.Common.IonResult iret;
                if ((iret = m_UnmanagedWrapper.GetUnmanagedBatteryStatus(m_UnmanagedInst, ref uretval)) == Ion.Common.IonResult.Success)
                {
                    var vl = new Framework.Helpers.VariantList();
                    // The unmanaged stream is deserialized into a managed list and released at
                    // once, so the values below are read from the managed copy.
                    vl.DeserializeFromUnmanaged(uretval);
                    Framework.Helpers.VariantList.VariantListReleaseStream(uretval);
                    // The entries are positional (charging, full, plugged, low battery, percent,
                    // temperature, voltage, current, health), so this count check guards the index
                    // reads.
                    if (vl.Count == 9)
                    {
                        int i = 0;
                        batteryStatus = new Framework.BatteryStatus();
                        batteryStatus.isCharging = (vl[i++].Byte != 0);
                        batteryStatus.isFull = (vl[i++].Byte != 0);
                        batteryStatus.isPlugged = (vl[i++].Byte != 0);
                        batteryStatus.isLowBattery = vl[i++].Byte != 0;
                        batteryStatus.batteryPct = vl[i++].Byte;
                        batteryStatus.temperature = vl[i++].Int16; // temperature
                        // Both raw values are divided by 1000.0, so a raw voltage of 3850 becomes
                        // 3.85 and a raw current of -1500 becomes -1.5.
                        batteryStatus.voltage_V = vl[i++].UInt32 / 1000.0; // voltage
                        batteryStatus.current_mA = vl[i++].Int32 / 1000.0;
                        // The byte is cast to BatteryHealth directly, so a byte with no named
                        // member still yields that numeric enum value.
                        batteryStatus.health = (Framework.BatteryHealth)vl[i].Byte; // health
                    }
                    else // Though returned Ok, the wrapper reported with wrong variant count
                    {
                        m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Error, "GetBatteryStatus: Unmanaged HwAccess reports a faulty battery status");
                    }
                }
                else
                {
                    m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Warning, string.Format("GetBatteryStatus: Failed to get status from HwAccess unmanaged instance, return value: {0}", iret));
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Error, "GetBatteryStatus exception {0}", e.ToString());
            }

            return batteryStatus;
        }

        /// <summary>
        /// Returns 0 without a handle. The wrapper's return code is not checked, so the result is
        /// whatever the call wrote into iret, which starts at 0.
        /// </summary>
        public virtual int GetCurrentLimit()
        {
            if (IntPtr.Zero == m_UnmanagedInst)
            {
                m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Warning, "GetCurrentLimit: No HwAccess available");
                return 0;
            }
            int iret = 0;
            m_UnmanagedWrapper.GetUnmanagedBatteryCurrentLimit(m_UnmanagedInst, ref iret);
            return iret;
        }
        /// <summary>
        /// Without a handle, min and max come out as -20 and 60. Otherwise the wrapper writes into
        /// the locals; on a failed call the error is logged and the locals are returned as they
        /// stand, which are the defaults unless the wrapper wrote into them.
        /// </summary>
        public virtual void GetOperatingTemperatureLimit(out int min, out int max)
        {
            const int DefaultMin = -20;
            const int DefaultMax = 60;
            int limitMin = DefaultMin;
            int limitMax = DefaultMax;

            if (IntPtr.Zero == m_UnmanagedInst)
            {
                m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Warning, string.Format("GetOperatingTemperatureLimit: No HwAccess available. Using Min:{0} Max:{1}", limitMin, limitMax));
            }
            else if(Ion.Common.IonResult.Success != m_UnmanagedWrapper.GetUnmanagedOperatingTemperatureLimit(m_UnmanagedInst, ref limitMin, ref limitMax))
            {
                m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Error, "GetOperatingTemperatureLimit: Error with UnmanagedWrapper");
            }

            min = limitMin;
            max = limitMax;

            return;
        }

        /// <summary>
        /// Same pattern as GetOperatingTemperatureLimit, with defaults of 0 and 40;
        /// CheckBatteryTemperature fetches this window on each reading.
        /// </summary>
        public virtual void GetChargingTemperatureLimit(out int min, out int max)
        {
            const int DefaultMin = 0;
            const int DefaultMax =  40;
            int limitMin = DefaultMin;
            int limitMax = DefaultMax;

            if (IntPtr.Zero == m_UnmanagedInst)
            {
                m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Warning, string.Format("GetChargingTemperatureLimit: No HwAccess available. Using Min:{0} Max:{1}", limitMin, limitMax));
            }
            else if(Ion.Common.IonResult.Success != m_UnmanagedWrapper.GetUnmanagedChargingTemperatureLimit(m_UnmanagedInst, ref limitMin, ref limitMax))
            {
                m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Error, "GetChargingTemperatureLimit: Error with UnmanagedWrapper");
            }

            min = limitMin;
            max = limitMax;
        }

        /// <summary>
        /// Read the Termination Current from hardware
        /// </summary>
        /// <returns></returns>
        public int GetBatteryChargingTerminationCurrent()
        {
            // Without a handle a fixed fallback is returned. Otherwise, as in GetCurrentLimit, the
            // wrapper's return code is ignored and the value it writes, starting from 0, is
            // returned.
            if (IntPtr.Zero == m_UnmanagedInst)
            {
                m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Warning, "GetBatteryChargingTerminationCurrent: No HwAccess available");
                return 200; // return the 200mA when there is no HwAccess available
            }
            else
            {
                int termCurrent = 0;
                m_UnmanagedWrapper.GetUnmanagedBatteryChargingTerminationCurrent(m_UnmanagedInst, ref termCurrent);
                return termCurrent;
            }
        }

        /// <summary>
        /// Checks the battery temperature and adjusts the charging mode.
        /// </summary>
        /// <param name="currentTemp"></param>
        public void CheckBatteryTemperature(int currentTemp)
        {
            // The previous flag is kept so the hardware is touched only when the in-window state
            // flips. With the default window of 0 to 40, readings of 0 and 40 allow charging,
            // while -1 or 41 disallow it.
            bool prevAllow = m_TempAllowCharge;
            int tempMin;
            int tempMax;
            GetChargingTemperatureLimit(out tempMin, out tempMax);
            // Both limits are checked. A temperature outside the window disables charging.
            if (currentTemp < tempMin || currentTemp > tempMax)
            {
                m_TempAllowCharge = false;
            }
            else
            {
                m_TempAllowCharge = true;
            }

            // Passing !m_TempAllowCharge does not settle the result, because SetDisableCharge ORs
            // in the charging-mode flag. A temperature back inside the window therefore does not
            // re-enable charging if the mode disables it.
            if (prevAllow != m_TempAllowCharge)
            {
                // force the charging status
                SetDisableCharge(!m_TempAllowCharge);
            }
        }

        /// <summary>
        /// Sets the charing mode
        /// </summary>
        /// <param name="disableCharge"></param>
        /// <param name="dischargeOnly"></param>
        public void SetChargingMode(bool disableCharge, bool dischargeOnly)
        {
            // The mode flags are stored before the two calls because both calls read them. For
            // example, SetChargingMode(false, true) stores allow-charge true and allow-discharge
            // true, then sends charging enabled (unless the temperature flag blocks it) and
            // discharge-only on.
            m_ChargingModeAllowCharge = !disableCharge;
            m_ChargingModeAllowDischarge = dischargeOnly;
            SetDisableCharge(disableCharge);
            SetDischargeOnly(dischargeOnly);
        }

        /// <summary>
        /// This method sets the transport mode.
        /// </summary>
        /// <returns></returns>
        public bool SetTransportMode()
        {

            // Guarded by the shared slot: after Dispose or ResetInstance, ms_Inst is null and this
            // throws InvalidOperationException. A true result means the wrapper returned Success.
            var retvalue = false;

            if (null == ms_Inst)
            {
                throw new InvalidOperationException("The BatteryFacade instance no longer exists");
            }

            if (Ion.Common.IonResult.Success ==
                m_UnmanagedWrapper.BatterySetTransportMode(m_UnmanagedInst))
            {
                retvalue = true;
            }
            else
            {
                m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Error,
                    "Unmanaged SetTransportMode command failed.");
            }

            return retvalue;
        }


        /// <summary>
        /// Sets discharge only
        /// </summary>
        /// <param name="on"></param>
        public void SetDischargeOnly(bool on)
        {
            // Unlike SetDisableCharge, this sends the value on every call without comparing it
            // with a previous one.
            if (IntPtr.Zero == m_UnmanagedInst)
            {
                m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Warning, "SetDischargeOnly: No HwAccess available");
                return;
            }

            // Discharge-only is sent as true only when both the mode and the argument ask for it,
            // so SetDischargeOnly(true) after SetChargingMode(x, false) still sends false.
            var dischargeOnly = m_ChargingModeAllowDischarge && on;
            m_UnmanagedWrapper.SetUnmanagedBatteryDischargeOnly(m_UnmanagedInst, dischargeOnly);
        }

        //! Set to true if charger must be disabled
        private bool? m_ChargeDisabled = null;

        /// <summary>
        /// Sets disable charge
        /// </summary>
        /// <param name="disable"></param>
        public void SetDisableCharge(bool disable)
        {
            // m_ChargeDisabled starts as null, so the first call always differs from it and
            // reaches the wrapper. The result is "disabled" if the caller, the temperature or the
            // charging mode asks for it; for example, disable=false with m_TempAllowCharge false
            // yields true.
            bool? prevChargeDisabled = m_ChargeDisabled;
            m_ChargeDisabled = disable || !m_TempAllowCharge || !m_ChargingModeAllowCharge;
            if (prevChargeDisabled != m_ChargeDisabled)
            {
                // The new value is already stored at this point, so without a handle a later call
                // with the same combined result is not sent either.
                if (IntPtr.Zero == m_UnmanagedInst)
                {
                    m_Logger.Log(Framework.Logging.TraceModule.SystemService, Framework.Logging.TraceLevel.Warning, "SetDischargeOnly: No HwAccess available");
                    return;
                }
                m_UnmanagedWrapper.SetUnmanagedDisableCharger(m_UnmanagedInst, m_ChargeDisabled.GetValueOrDefault());
            }
        }

        /// <summary>
        /// Reports the last combined value; before any SetDisableCharge call it is null and reads
        /// as false.
        /// </summary>
        public bool IsChargingDisabled()
        {
            return m_ChargeDisabled.GetValueOrDefault();
        }
    }
}
