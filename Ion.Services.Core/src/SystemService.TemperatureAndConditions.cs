/*
 * Reads board temperature through a native library, preferring a WMI thermal zone on Windows
 * hardware. It also forwards thermal shutdown thresholds to native code and defines workflow
 * conditions that test event arguments. TemperatureManager is a lazily created singleton:
 * GetInstance builds the object, whose constructor picks a thermal zone from the board type, then
 * attaches the native handle, and only then lists hardware sensors if the system service reports
 * temperature as available. Each temperature read tries the WMI sensor first and falls back to the
 * native handle, returning -1024 when neither gives a value. ThermalShutdownManager is a separate
 * singleton with its own native handle, and Dispose on either manager releases its handle and
 * clears the singleton, so the next GetInstance builds a fresh one.
 */
using Ion.Framework;
using Ion.Services.Core.Common;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace Ion.Services.Core
{
    public sealed partial class SystemService
    {
    }

    /// <summary>
    /// Localized Temperature Monitor for Server
    /// </summary>
    public class TemperatureManager : ITemperatureManager
    {
        #region private members
        /// <summary>
        /// Shared instance handed out by GetInstance; null before the first call and again after
        /// Dispose.
        /// </summary>
        private static TemperatureManager ms_Singleton = null;
        /// <summary>
        /// Native handle; zero means no native source, and every native call in this class is
        /// skipped while it is zero.
        /// </summary>
        private IntPtr m_UnmanagedManager = System.IntPtr.Zero;
        /// <summary>
        /// Filled by FindTemperatureSensors; stays an empty list when temperature is unavailable or
        /// enumeration fails.
        /// </summary>
        private List<HWTemperatureSensor> m_TemperatureSensors = new List<HWTemperatureSensor>();
        /// <summary>
        /// Preferred reading source; stays null on the emulator, off Windows, and on the simulated
        /// board type.
        /// </summary>
        private TemperatureSensorWindows m_WmiSensor = null;
        private Ion.Framework.Logging.ILogger m_Logger = Ion.Framework.Logging.IonLogger.GetInstance();
        #endregion

        #region private construct/destruct

        /// <summary>
        /// TemperatureManager constructor
        /// </summary>
        private TemperatureManager()
        {
            // On the emulator and off Windows (no WMI) no WMI sensor is created, so readings come
            // only from the native library.
            if (!Ion.Framework.Core.ConfigurationSettings.GetInstance().IsEmulator && EnvironmentInfo.IsWindowsPlatform())
            {
                // The board type selects the ACPI thermal zone, and each case pairs a WMI instance
                // name with the matching performance counter instance name.
                switch (BoardInfoWrapper.GetBoardType((BoardInfoBoard)BoardInfoCpu.Id))
                {
                    case BoardInfoBoardType.kBoardTypeZT6510_AstraLogix_128_EMBLADE_AMD_v1:
                    case BoardInfoBoardType.kBoardTypeZT6510_AstraLogix_128_EMBLADE_AMD_v2:
                    case BoardInfoBoardType.kBoardTypeZT6530_AL_256_HS_v1:
                        m_WmiSensor = new TemperatureSensorWindows("ACPI\\ThermalZone\\TZ00_0", "\\_TZ.TZ00");
                        break;
                    // The simulated board gets no WMI sensor, so every reading comes from the
                    // native library.
                    case BoardInfoBoardType.kBoardTypeSimula:
                        m_WmiSensor = null;
                        break;
                    default:
                        // Every board type not listed above uses the THRM zone.
                        m_WmiSensor = new TemperatureSensorWindows("ACPI\\ThermalZone\\THRM_0", "\\_TZ.THRM");
                        break;
                }
            }
        }

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "TemperatureManagerCreateInstance")]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr TemperatureManagerCreateInstance();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "TemperatureManagerDeleteInstance")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void TemperatureManagerDeleteInstance(IntPtr instance);

        /// <summary>
        /// Callers treat a return of 0 as success and only then use the value written to
        /// temperature.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "TemperatureManagerGetTemperature")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int TemperatureManagerGetTemperature(IntPtr instance, ref int temperature);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "TemperatureManagerGetTemperatureForSensor")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int TemperatureManagerGetTemperatureForSensor(IntPtr instance, ref int temperature, string sensorID);

        /// <summary>
        /// On success sensorsList receives a serialized variant list stream, which
        /// FindTemperatureSensors deserializes and then releases.
        /// </summary>
        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "TemperatureManagerGetTemperatureSensors")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int TemperatureManagerGetTemperatureSensors(IntPtr instance, out IntPtr sensorsList);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "TemperatureManagerGetDefaultTemperatureSensors")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int TemperatureManagerGetDefaultTemperatureSensors(IntPtr instance, ref BoardInfoString sensorID);

        /// <summary>
        /// Order matters: the native handle must be set before FindTemperatureSensors, which
        /// returns early on a zero handle. Sensors are listed only when the instance is first
        /// created, so a later change in TemperatureAvailable has no effect until Dispose and
        /// re-creation.
        /// </summary>
        public static ITemperatureManager GetInstance()
        {
            if (ms_Singleton == null) // if there is no instance available, create new one
            {
                ms_Singleton = new TemperatureManager();
                ms_Singleton.m_UnmanagedManager = TemperatureManagerCreateInstance();
                SystemService systemService = (SystemService)Ion.Framework.Core.ServiceManager.GetInstance().GetService("SystemService");
                if (systemService.TemperatureAvailable())
                {
                    ms_Singleton.FindTemperatureSensors();
                }
            }

            return ms_Singleton;
        }

        #endregion

        #region ITemperatureManager Members

        /// <summary>
        /// This method uninitializes the TemperatureManager instance.
        /// </summary>
        public void Dispose()
        {
            // The guard makes Dispose repeatable: a second call finds a zero handle and only
            // clears the singleton.
            if (m_UnmanagedManager != System.IntPtr.Zero)
            {
                TemperatureManagerDeleteInstance(m_UnmanagedManager);
                m_UnmanagedManager = System.IntPtr.Zero;
            }
            // Clearing the static reference makes the next GetInstance create a new manager and a
            // new native handle.
            ms_Singleton = null;
        }

        /// <summary>
        /// This method returns current board temperature
        /// </summary>
        public int Temperature
        {
            get
            {
                // Returned unchanged when the WMI sensor is absent and the native call is skipped
                // or fails.
                int result = -1024;

                // Present runs a fresh WMI query on each read, so a zone that disappears drops to
                // the native path; exceptions from the WMI counter reach the caller.
                if (m_WmiSensor != null && m_WmiSensor.Present)
                {
                    result = m_WmiSensor.Temperature;
                }
                else
                {
                    if (System.IntPtr.Zero != m_UnmanagedManager)
                    {
                        int temperature = 0;

                        // A nonzero status leaves result at -1024.
                        if (0 == TemperatureManagerGetTemperature(m_UnmanagedManager, ref temperature))
                        {
                            result = temperature;
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Reads the native list in pairs: the first variant's Identifier marks the sensor as used
        /// when it is 1, and its Value is the hardware ID; the next variant's Identifier holds the
        /// configuration flags. For example, (Identifier 1, Value "X") followed by (Identifier n)
        /// adds used sensor X with configuration n.
        /// </summary>
        private void FindTemperatureSensors()
        {
            // Any exception is logged and swallowed, so TemperatureSensors keeps its previous
            // list, which is the empty one at startup.
            try
            {
                if (System.IntPtr.Zero == m_UnmanagedManager)
                    return;

                List<HWTemperatureSensor> temperatureSensors = new List<HWTemperatureSensor>();

                IntPtr sensors = IntPtr.Zero;
                if (0 == TemperatureManagerGetTemperatureSensors(m_UnmanagedManager, out sensors))
                {
                    Ion.Framework.Helpers.VariantList list = new Ion.Framework.Helpers.VariantList();
                    // A null stream on a successful call still replaces TemperatureSensors with an
                    // empty list.
                    if (IntPtr.Zero != sensors)
                    {
                        list.DeserializeFromUnmanaged(sensors);
                        // The stream is released right after deserializing, and the loop below
                        // reads only from list.
                        Ion.Framework.Helpers.VariantList.VariantListReleaseStream(sensors);

                        List<Ion.Framework.Helpers.Variant>.Enumerator item = list.GetEnumerator();
                        while (item.MoveNext())
                        {
                            bool isUsed = item.Current.Identifier == 1u;
                            string hwSensorId = item.Current.Value.ToString();
                            // This second step consumes the configuration entry of the pair, so
                            // the outer MoveNext lands on the next sensor's first entry.
                            item.MoveNext();
                            HWTemperatureSensorConfiguration configuration = (HWTemperatureSensorConfiguration)(int)item.Current.Identifier;
                            temperatureSensors.Add(CreateTemperatureSensor(ms_Singleton, hwSensorId, isUsed, configuration));
                        }
                    }

                    // The list is swapped in one assignment, so readers see either the old list or
                    // the complete new one.
                    TemperatureSensors = temperatureSensors;
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(Ion.Framework.Logging.TraceModule.kSystemControl, "Error initializing temperature sensors", ex);
            }
        }

        /// <summary>
        /// A sensor flagged with recovery or shutdown support gets the dual-threshold subtype,
        /// which also receives the configuration; any other sensor gets the plain type without it.
        /// </summary>
        private HWTemperatureSensor CreateTemperatureSensor(TemperatureManager temperatureManager, string hwSensorId, bool isUsed, HWTemperatureSensorConfiguration configuration)
        {
            HWTemperatureSensor temperatureSensor;
            if (configuration.HasFlag(HWTemperatureSensorConfiguration.HasRecovery)
                || configuration.HasFlag(HWTemperatureSensorConfiguration.HasShutdown))
            {
                temperatureSensor = new IOTDualHWTemperatureSensor(temperatureManager, hwSensorId, isUsed, configuration);
            }
            else
            {
                temperatureSensor = new HWTemperatureSensor(temperatureManager, hwSensorId, isUsed);
            }

            return temperatureSensor;
        }

        /// <summary>
        /// Returns an empty string when there is no native handle; otherwise returns the ID the
        /// native library wrote into the BoardInfoString.
        /// </summary>
        public string GetDefaultTemperatureSensor()
        {
            if (System.IntPtr.Zero == m_UnmanagedManager)
                return string.Empty;

            BoardInfoString hwSensorID = new BoardInfoString();
            TemperatureManagerGetDefaultTemperatureSensors(m_UnmanagedManager, ref hwSensorID);

            return hwSensorID.value;
        }

        public List<HWTemperatureSensor> TemperatureSensors
        {
            get
            {
                return m_TemperatureSensors;
            }
            // Within this class only FindTemperatureSensors assigns it, replacing the whole list.
            protected set
            {
                m_TemperatureSensors = value;
            }
        }

        /// <summary>
        /// Uses the same fallback as Temperature, but the native path asks for the named sensor;
        /// while the WMI sensor is present, its single zone reading is returned for every sensorID.
        /// </summary>
        internal int GetTemperature(string sensorID)
        {
            int result = -1024;

            if (m_WmiSensor != null && m_WmiSensor.Present)
            {
                result = m_WmiSensor.Temperature;
            }
            else
            {
                if (System.IntPtr.Zero != m_UnmanagedManager)
                {
                    int temperature = 0;

                    if (0 == TemperatureManagerGetTemperatureForSensor(m_UnmanagedManager, ref temperature, sensorID))
                    {
                        result = temperature;
                    }
                }
            }

            return result;
        }
        #endregion
    }

    /// <summary>
    /// Reads one ACPI thermal zone: WMI supplies its presence and critical trip point, and the
    /// Thermal Zone Information performance counter supplies its current value.
    /// </summary>
    public class TemperatureSensorWindows
    {
        private System.Diagnostics.PerformanceCounter m_ThermalZoneCounter;
        private readonly string m_WmiPath;
        private readonly int m_TemperatureThreshold;
        private readonly Ion.Framework.Logging.ILogger m_Logger;

        /// <summary>
        /// wmiPath must equal an InstanceName in MSAcpi_ThermalZoneTemperature, and
        /// perfInstanceName selects the counter instance. Any failure is logged and rethrown, so
        /// constructing TemperatureManager fails with it.
        /// </summary>
        public TemperatureSensorWindows(string wmiPath, string perfInstanceName)
        {
            this.m_Logger = Ion.Framework.Logging.IonLogger.GetInstance();
            this.m_WmiPath = wmiPath;

            try
            {
                // LOCALIZATION
                System.Management.ManagementObject wmiInstance = GetWmiInstance();
                if (wmiInstance != null)
                {
                    // CriticalTripPoint is in tenths of kelvin; e.g. 3732 / 10 = 373, minus 273
                    // gives 100 °C. The threshold stays 0 when the zone is not found.
                    m_TemperatureThreshold = (int)((uint)wmiInstance["CriticalTripPoint"] / 10) - 273;
                }
                // The counter is created even when the WMI zone was not found.
                m_ThermalZoneCounter = new System.Diagnostics.PerformanceCounter("Thermal Zone Information", "Temperature", perfInstanceName);

            }
            catch (Exception ex)
            {
                this.m_Logger.Log(Ion.Framework.Logging.TraceModule.kSystemControl, Ion.Framework.Logging.TraceLevel.kError, "TemperatureSensorWindows exception: {0}", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Runs a new WMI query on every call.
        /// </summary>
        public bool Present
        {
            get
            {
                return GetWmiInstance() != null;
            }
        }

        public int Temperature
        {
            get
            {
                try
                {
                    // The counter reports kelvin; the float is truncated before subtracting, so
                    // 318.6 becomes 318 and then 45 °C.
                    return (int)m_ThermalZoneCounter.NextValue() - 273;
                }
                catch (Exception ex)
                {
                    this.m_Logger.Log(Ion.Framework.Logging.TraceModule.kSystemControl, Ion.Framework.Logging.TraceLevel.kError, "TemperatureSensorWindows.Temperature exception: {0}", ex.ToString());
                    throw;
                }
            }
        }

        public int TemperatureThreshold
        {
            get
            {
                return m_TemperatureThreshold;
            }
        }

        /// <summary>
        /// Five degrees below the critical threshold; e.g. a threshold of 100 gives an alert at 95.
        /// </summary>
        public int TemperatureAlert
        {
            get
            {
                // LOCALIZATION
                return TemperatureThreshold - 5;
            }
        }

        /// <summary>
        /// Scans all thermal zone instances and returns the first whose InstanceName equals
        /// m_WmiPath, or null when none matches.
        /// </summary>
        private System.Management.ManagementObject GetWmiInstance()
        {
            System.Management.ManagementObjectSearcher thermalZoneTemperatureSearcher =
                new System.Management.ManagementObjectSearcher("root\\WMI", "SELECT * FROM MSAcpi_ThermalZoneTemperature");

            foreach (System.Management.ManagementObject thermalZoneTemperature in thermalZoneTemperatureSearcher.Get())
            {
                if (m_WmiPath == (string)thermalZoneTemperature["InstanceName"])
                {
                    return thermalZoneTemperature;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Localized Thermal Shutdown Manager for Server
    /// </summary>
    internal class ThermalShutdownManager : IThermalShutdownManager
    {
        #region private members
        /// <summary>
        /// Shared instance handed out by GetInstance; null before the first call and again after
        /// Dispose.
        /// </summary>
        private static ThermalShutdownManager ms_Singleton = null;
        /// <summary>
        /// Native handle; the setters and Available depend on it being nonzero.
        /// </summary>
        private IntPtr m_UnmanagedManager = System.IntPtr.Zero;
        #endregion

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "ThermalShutdownManagerCreateInstance")]
        [SuppressUnmanagedCodeSecurity]
        public static extern IntPtr ThermalShutdownManagerCreateInstance();

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "ThermalShutdownManagerDeleteInstance")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void ThermalShutdownManagerDeleteInstance(IntPtr instance);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "TemperatureManagerSetShutdownTemperature")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int TemperatureManagerSetShutdownTemperature(IntPtr instance, int temperature);

        [DllImport("Ion.Framework.Unmanaged.dll", SetLastError = true, EntryPoint = "TemperatureManagerSetRecoveryTemperature")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int TemperatureManagerSetRecoveryTemperature(IntPtr instance, int temperature);

        /// <summary>
        /// Unlike TemperatureManager, this performs no availability check; the native handle is
        /// created on the first call.
        /// </summary>
        public static IThermalShutdownManager GetInstance()
        {
            if (ms_Singleton == null) // if there is no instance available, create new one
            {
                ms_Singleton = new ThermalShutdownManager();

                ms_Singleton.m_UnmanagedManager = ThermalShutdownManagerCreateInstance();
            }

            return ms_Singleton;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the native handle at most once and clears the singleton, whichever value
        /// disposing has.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_UnmanagedManager != System.IntPtr.Zero)
            {
                ThermalShutdownManagerDeleteInstance(m_UnmanagedManager);
                m_UnmanagedManager = System.IntPtr.Zero;
            }
            ms_Singleton = null;
        }

        /// <summary>
        /// Does nothing without a native handle; callers can check Available first.
        /// </summary>
        public void SetShutdownTemperature(int temperature)
        {
            if (System.IntPtr.Zero != m_UnmanagedManager)
            {
                TemperatureManagerSetShutdownTemperature(m_UnmanagedManager, temperature);
            }
        }

        public void SetRecoveryTemperature(int temperature)
        {
            if (System.IntPtr.Zero != m_UnmanagedManager)
            {
                TemperatureManagerSetRecoveryTemperature(m_UnmanagedManager, temperature);
            }
        }

        public bool Available
        {
            get
            {
                return m_UnmanagedManager != System.IntPtr.Zero;
            }
        }
    }
    #region SerializableClasses
    /// <summary>
    /// Each condition reads one key from args, and a missing key throws KeyNotFoundException from
    /// the dictionary indexer. This one returns true when the connection is lost.
    /// </summary>
    public class CameraSignalLossDetectionCondition : Ion.Framework.ICondition
    {
        public CameraSignalLossDetectionCondition() { }

        public bool Evaluate(Ion.Framework.IWorkflowContext context, Dictionary<string, object> args)
        {
            // Only the exact string "on" counts as connected; any other string, including "ON",
            // returns true, and a non-string value makes the cast throw.
            if ((string)args["connectionState"] == "on")
            {
                Console.WriteLine("CameraSignalLossDetectionCondition: state connected");
                return false;
            }
            else
            {
                Console.WriteLine("CameraSignalLossDetectionCondition: state not connected");
                return true;
            }
        }
    }

    public class DriveFaultDetectionCondition : Ion.Framework.ICondition
    {
        public DriveFaultDetectionCondition() { }

        public bool Evaluate(Ion.Framework.IWorkflowContext context, Dictionary<string, object> args)
        {
            // Convert accepts a boxed number or a numeric string; e.g. "2" gives 2 and returns
            // true, while 0 or 1 returns false.
            int error = Convert.ToInt32(args["code"]);
            Console.WriteLine("DriveFaultDetectionCondition: error = {0}", error);

            if (error > 1)
            {
                 return true;
            }
            return false;
        }
    }

    public class DriveRemovedDetectionCondition : Ion.Framework.ICondition
    {
        public DriveRemovedDetectionCondition() { }

        public bool Evaluate(Ion.Framework.IWorkflowContext context, Dictionary<string, object> args)
        {
            // The comparison ignores case, so "REMOVED" returns true; any other value, including
            // null (which Convert turns into an empty string), is logged as added.
            if (String.Compare(Convert.ToString( args["action"]), "removed", true) == 0)
            {
                Console.WriteLine("DriveRemovedDetectionCondition: action = removed");
                return true;
            }
            else
            {
                Console.WriteLine("DriveRemovedDetectionCondition: action = added");
                return false;
            }
        }
    }

    public class InputPinOnDetectionCondition : Ion.Framework.ICondition
    {
        public InputPinOnDetectionCondition() { }

        public bool Evaluate(Ion.Framework.IWorkflowContext context, Dictionary<string, object> args)
        {
            // Only the exact string "on" returns true.
            if ((string)args["state"] == "on")
            {
                Console.WriteLine("InputPinOnDetectionCondition: state on");
                return true;
            }
            else
            {
                Console.WriteLine("InputPinOnDetectionCondition: state off");
                return false;
            }
        }
    }

    public class MotionOnDetectionCondition : Ion.Framework.ICondition
    {
        public MotionOnDetectionCondition() { }

        public bool Evaluate(Ion.Framework.IWorkflowContext context, Dictionary<string, object> args)
        {
            // Only the exact string "on" counts as motion.
            if ((string)args["motion"] == "on")
            {
                Console.WriteLine("MotionOnDetectionCondition: motion on");
                return true;
            }
            else
            {
                Console.WriteLine("MotionOnDetectionCondition: motion off");
                return false;
            }
        }
    }

    public class RecorderDisabledDetectionCondition : Ion.Framework.ICondition
    {
        public RecorderDisabledDetectionCondition() { }

        public bool Evaluate(Ion.Framework.IWorkflowContext context, Dictionary<string, object> args)
        {
            // Convert accepts a bool or strings such as "True" or "false"; the result is inverted,
            // so "false" returns true.
            bool enabled = Convert.ToBoolean(args["enabled"]);
            Console.WriteLine("RecorderDisabledDetectionCondition: enabled = {0}", enabled);

            if (enabled)
            {
                return false;
            }

            return true;
        }

    }

    public class VideoSignalLossDetectionCondition : Ion.Framework.ICondition
    {
        public VideoSignalLossDetectionCondition() { }

        public bool Evaluate(Ion.Framework.IWorkflowContext context, Dictionary<string, object> args)
        {
            // The test is inverted: state "on" means the signal is present, so the condition
            // returns false.
            if ((string)args["state"] == "on")
            {
                Console.WriteLine("VideoSignalLossDetectionCondition: state on");
                return false;
            }
            else
            {
                Console.WriteLine("VideoSignalLossDetectionCondition: state off");
                return true;
            }
        }
    }
    #endregion    
}
