/*
 * Exposes device settings and readouts of the system service as attributes, each tagged with
 * Property metadata: a component name, a range or unit, a read role and, for some, the name of a
 * method that decides whether the attribute is active. Most settings live in m_Configuration under
 * a key equal to the property name, and many setters write only when the value actually changes.
 * Other members call on collaborators such as the CPU manager, the temperature manager, the
 * storage monitor, the GPS manager and usage helpers, so a setter may both store a value and push
 * it to hardware or a running subsystem. The two NVR watchdog pairs raise one-shot reset flags
 * that a consumer reads and clears through dedicated properties. Discovery is driven by a
 * persistent enabled flag combined with a temporary-disable flag, and registration work is handed
 * off to pool threads.
 */
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Ion.Services.Core
{
    /// <summary>
    /// Implements the ISystemService methods.
    /// </summary>
    public sealed partial class SystemService : BaseService, ISystemService, INetworkConfiguration, IEventSubscribers,
        IStatisticProviders, IThresholdProviders, IRenderUselessProvider, IBatteryFake
    {
        #region INetworkConfiguration implementation

        #region DelayedBootTime

        /// <summary>
        /// Delayed boot time property.
        /// </summary>
        [Property(ComponentAttributeName = "#.delayedboottime", MinValue = 0, MaxValue = 120, MeasuringUnit = "s",
                  ReadAccess = IonRole.User, HttpServiceName = "system",
                  ServiceName = "SystemService", IsExportable = false,
                  IsAttributeActiveProperty = "DelayedBootTimeAvailable")]
        public uint DelayedBootTime
        {
            // Reads the CPU manager's value only on real hardware: a CPU manager must exist, the
            // process must not be an emulator, and the error-location board must not be MTB. In
            // every other case it reports 0.
            get
            {
                if ((this.m_CpuManager != null) && (!ConfigurationSettings.GetInstance().IsEmulator)
                    && (BoardInfoWrapper.GetBoardType(BoardInfoBoard.ErrorLocation) != BoardInfoBoardType.MTB))
                {
                    return this.m_CpuManager.GetDelayedBootTime();
                }
                else
                {
                    return 0;
                }
            }
            // The value must be 120 or less and a CPU manager must exist, or the setter throws. A
            // valid value on an emulator or MTB board is accepted without reaching hardware. The
            // byte cast cannot truncate, because the check caps the value at 120.
            set
            {
                if ((this.m_CpuManager != null) && (value <= 120))
                {
                    if ((!ConfigurationSettings.GetInstance().IsEmulator)
                        && (BoardInfoWrapper.GetBoardType(BoardInfoBoard.ErrorLocation) != BoardInfoBoardType.MTB))
                    {
                        this.m_CpuManager.SetDelayedBootTime((byte)value);
                    }
                }
                else
                {
                    throw new Exception("Unable to set the delayed boot time.");
                }
            }
        }
        /// <summary>
        /// The delayed boot time attribute is only available if any automatic boot mode is planned.
        /// </summary>
        /// <returns>True if attribute is active else false.</returns>
        public bool DelayedBootTimeAvailable()
        {
            // DelayedShutdownTimeAvailable returns a constant false, so as shown this result
            // equals AutomaticBootAvailable().
            return (AutomaticBootAvailable() ||
                    DelayedShutdownTimeAvailable());
        }

        #endregion

        #region DelayedShutdownTime

        /// <summary>
        /// Delayed shutdown time property.
        /// </summary>
        [Property(ComponentAttributeName = "#.delayedshutdowntime", MinValue = 0, MaxValue = 3600, MeasuringUnit = "s",
                  ReadAccess = IonRole.User, HttpServiceName = "system",
                  ServiceName = "SystemService", IsExportable = false,
                  IsAttributeActiveProperty = "DelayedShutdownTimeAvailable")]
        public uint DelayedShutdownTime
        {
            // This uses the same hardware guard as the delayed boot time. The manager's value is
            // cast to uint, and the getter returns 0 on an emulator, on an MTB board, or when
            // there is no CPU manager.
            get
            {
                if ((this.m_CpuManager != null) && (!ConfigurationSettings.GetInstance().IsEmulator)
                    && (BoardInfoWrapper.GetBoardType(BoardInfoBoard.ErrorLocation) != BoardInfoBoardType.MTB))
                {
                    return (uint) this.m_CpuManager.GetDelayedShutdownTime();
                }
                else
                {
                    return 0;
                }
            }
            // Values up to 3600 pass, so the cast to int is lossless. A value above that, or a
            // missing CPU manager, throws. As with the boot time, a valid value on an emulator or
            // MTB board is accepted silently.
            set
            {
                if ((this.m_CpuManager != null) && (value <= 3600))
                {
                    if ((!ConfigurationSettings.GetInstance().IsEmulator)
                        && (BoardInfoWrapper.GetBoardType(BoardInfoBoard.ErrorLocation) != BoardInfoBoardType.MTB))
                    {
                        this.m_CpuManager.SetDelayedShutdownTime((int)value);
                    }
                }
                else
                {
                    throw new Exception("Unable to set the delayed boot time.");
                }
            }
        }
        /// <summary>
        /// The delayed shutdown time attribute is only available if any automatic shutdown mode is planned.
        /// </summary>
        /// <returns>True if attribute is active else false.</returns>
        public bool DelayedShutdownTimeAvailable()
        {
            // Constant false: the delayed shutdown attribute is never active, and it adds nothing
            // to DelayedBootTimeAvailable.
            return false;
        }

        #endregion

        #region Identify LED activation

        /// <summary>
        /// This non-public attribute reports support as the fixed string "true" rather than as a
        /// bool.
        /// </summary>
        [Property(ComponentAttributeName = "#.identifysupported", IsPublic = false, ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService")]
        public string IdentifySupported
        {
            get
            {
                return "true";
            }
        }

        #endregion

        #region FirmwareUpgrade Supported

        /// <summary>
        /// This non-public attribute always reports the fixed string "false".
        /// </summary>
        [Property(ComponentAttributeName = "#.firmwareupgradesupported", IsPublic = false, ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService")]
        public string FirmwareUpgradeSupported
        {
            get
            {
                return "false";
            }
        }

        #endregion

        /// <summary>
        /// Gets the next multicast port number to be assigned.
        /// </summary>
        public ushort NextMulticastPort
        {
            get
            {
                // Read-only view of m_NextMulticastPort, narrowed to ushort. Reading it does not
                // advance the counter.
                return (ushort)m_NextMulticastPort;
            }
        }

        #endregion

        #region NVR link auto add enabled

        /// <summary>
        /// Active only when NvrAutoAvailable returns true. The stored configuration object is
        /// converted with Convert.ToBoolean on every read.
        /// </summary>
        [Property(ComponentAttributeName = "#.nvrautoadd", ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService",
                  IsAttributeActiveProperty = "NvrAutoAvailable")]
        public bool NvrAutoAdd
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["NvrAutoAdd"]);
            }
            set
            {
                // The value is written only when it differs from the stored one, so setting the
                // same value leaves the configuration untouched.
                if (Convert.ToBoolean(m_Configuration["NvrAutoAdd"]) != value)
                {
                    m_Configuration["NvrAutoAdd"] = value;
                }
            }
        }
        /// <summary>
        /// The NvrAutoAdd attribute is only active if the headend mode is enabled
        /// </summary>
        /// <returns>True if enabled.</returns>
        public bool NvrAutoAvailable()
        {
            // True only when the error-location board is STB and the product ID is H1. Every other
            // combination leaves the result false, which also deactivates the NVR username and
            // password attributes.
            bool returnValue = false;
            if ((BoardInfoWrapper.GetBoardType(BoardInfoBoard.ErrorLocation) == BoardInfoBoardType.STB) &&
                (BoardInfoWrapper.GetProductId() == BoardInfoProductId.H1))
            {
                returnValue = true;
            }
            return returnValue;
        }

        #endregion

        #region NVR username

        /// <summary>
        /// Shares the NvrAutoAvailable activity check. MaxSize in the metadata limits the value to
        /// 32 characters.
        /// </summary>
        [Property(ComponentAttributeName = "#.nvrusername", ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService",
                  IsAttributeActiveProperty = "NvrAutoAvailable", MaxSize = 32)]
        public string NvrUsername
        {
            get
            {
                return (string)m_Configuration["NvrUsername"];
            }
            set
            {
                // String.Compare treats two nulls as equal and null as less than any string, so a
                // value is stored only on a real difference, including changes from null or to
                // null.
                if (String.Compare((string)m_Configuration["NvrUsername"], value) != 0)
                {
                    m_Configuration["NvrUsername"] = value;
                }
            }
        }

        #endregion

        #region NVR password

        /// <summary>
        /// Flagged as a password in the metadata, but the getter returns the stored string
        /// unchanged. The setter uses the same write-on-change comparison as the username.
        /// </summary>
        [Property(ComponentAttributeName = "#.nvrpassword", ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService",
                  IsAttributeActiveProperty = "NvrAutoAvailable", MaxSize = 32, IsPassword = true)]
        public string NvrPassword
        {
            get
            {
                return (string)m_Configuration["NvrPassword"];
            }
            set
            {
                if (String.Compare((string)m_Configuration["NvrPassword"], value) != 0)
                {
                    m_Configuration["NvrPassword"] = value;
                }
            }
        }

        #endregion

        #region NVR Device Watchdog

        /// <summary>
        /// Active only when RecordingAvailable returns true.
        /// </summary>
        [Property(ComponentAttributeName = "#.nvrwatchdogenabled", ReadAccess = IonRole.User,
                HttpServiceName = "system", ServiceName = "SystemService",
                IsAttributeActiveProperty = "RecordingAvailable")]
        public bool NvrWatchdogEnabled
        {
            get { return Convert.ToBoolean(m_Configuration["NvrWatchdogEnabled"]); }
            set
            {
                // A real change both stores the flag and raises m_NvrWatchdogReset, so the next
                // read of NvrWatchdogReset reports that the watchdog settings changed.
                if (Convert.ToBoolean(m_Configuration["NvrWatchdogEnabled"]) != value)
                {
                    m_Configuration["NvrWatchdogEnabled"] = value;
                    m_NvrWatchdogReset = true;
                }
            }
        }

        [Property(ComponentAttributeName = "#.nvrwatchdogtimeout", ReadAccess = IonRole.User,
                HttpServiceName = "system", ServiceName = "SystemService",
                IsAttributeActiveProperty = "RecordingAvailable")]
        public int NvrWatchdogTimeout
        {
            get { return Convert.ToInt32(m_Configuration["NvrWatchdogTimeout"]); }
            set
            {
                // A timeout change raises the same reset flag as enabling or disabling, so either
                // edit triggers one reset.
                if (Convert.ToInt32(m_Configuration["NvrWatchdogTimeout"]) != value)
                {
                    m_Configuration["NvrWatchdogTimeout"] = value;
                    m_NvrWatchdogReset = true;
                }
            }
        }

        /// <summary>
        /// Read-and-clear: the getter returns the pending flag and then lowers it. After one
        /// change, two reads in a row yield true and then false.
        /// </summary>
        public bool NvrWatchdogReset
        {
            get
            {
                bool nvrWatchdogReset = m_NvrWatchdogReset;
                m_NvrWatchdogReset = false;
                return nvrWatchdogReset;
            }
        }

        #endregion

        #region NVR Rtsp Watchdog

        /// <summary>
        /// This RTSP watchdog pair uses its own flag, m_NvrRtspWatchdogReset, independent of the
        /// device watchdog flag.
        /// </summary>
        [Property(ComponentAttributeName = "#.nvrrtspwatchdogenabled", ReadAccess = IonRole.User,
                HttpServiceName = "system", ServiceName = "SystemService",
                IsAttributeActiveProperty = "RecordingAvailable")]
        public bool NvrRtspWatchdogEnabled
        {
            get { return Convert.ToBoolean(m_Configuration["NvrRtspWatchdogEnabled"]); }
            set
            {
                // Only a real change stores the value and raises the RTSP reset flag.
                if (Convert.ToBoolean(m_Configuration["NvrRtspWatchdogEnabled"]) != value)
                {
                    m_Configuration["NvrRtspWatchdogEnabled"] = value;
                    m_NvrRtspWatchdogReset = true;
                }
            }
        }

        [Property(ComponentAttributeName = "#.nvrrtspwatchdogtimeout", ReadAccess = IonRole.User,
                HttpServiceName = "system", ServiceName = "SystemService",
                IsAttributeActiveProperty = "RecordingAvailable")]
        public int NvrRtspWatchdogTimeout
        {
            get { return Convert.ToInt32(m_Configuration["NvrRtspWatchdogTimeout"]); }
            set
            {
                // The timeout is stored and the RTSP reset flag raised only when the integer value
                // differs.
                if (Convert.ToInt32(m_Configuration["NvrRtspWatchdogTimeout"]) != value)
                {
                    m_Configuration["NvrRtspWatchdogTimeout"] = value;
                    m_NvrRtspWatchdogReset = true;
                }
            }
        }

        /// <summary>
        /// Read-and-clear, as for NvrWatchdogReset: the first read after a change returns true, and
        /// later reads return false until another change.
        /// </summary>
        public bool NvrRtspWatchdogReset
        {
            get
            {
                bool nvrWatchdogReset = m_NvrRtspWatchdogReset;
                m_NvrRtspWatchdogReset = false;
                return nvrWatchdogReset;
            }
        }

        #endregion

        #region Hardware Watchdog
        /// <summary>
        /// Not exportable. The value is kept both in the configuration and in the CPU manager.
        /// </summary>
        [Property(ComponentAttributeName = "#.hardwarewatchdog", ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public bool HardwareWatchdog
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["HardwareWatchdog"]);
            }
            set
            {
                // On a change, the configuration is updated first and then the CPU manager, so
                // this path needs m_CpuManager set. An unchanged value skips both steps.
                if (Convert.ToBoolean(m_Configuration["HardwareWatchdog"]) != value)
                {
                    m_Configuration["HardwareWatchdog"] = value;
                    m_CpuManager.SetHardwareWatchdog(value);
                }
            }
        }
        #endregion

        #region Storage Informations

        /// <summary>
        /// Returns fixed drives as records separated by '|'. Each record has seven ';'-separated
        /// fields: path, volume label, type, total bytes, free bytes, then the constants False and
        /// 0. Example: "C:\;System;Fixed;500;200;False;0".
        /// </summary>
        [Property(ComponentAttributeName = "#.storageinfo", ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string StorageInfo
        {
            get
            {
                try
                {
                    System.Text.StringBuilder result = new System.Text.StringBuilder();
                    foreach (DriveDescription drive in m_StorageMonitor.GetCurrentDrives())
                    {
                        try
                        {
                            long totalBytes = drive.TotalSize;
                            // totalBytes starts from the drive description but is overwritten by
                            // the out parameter of GetDriveFreeSpace. That query runs for every
                            // drive, even though only fixed drives are written out.
                            long freeBytes = m_StorageMonitor.GetDriveFreeSpace(drive.Path, out totalBytes);
                            if (drive.Type == DriveType.Fixed)
                            {
                                result.AppendFormat("{0};{1};{2};{3};{4};{5};{6}|", drive.Path, drive.VolumeLabel,
                                    drive.Type, totalBytes, freeBytes, false, 0);
                            }
                        }
                        catch
                        {
                            // A failure on one drive is logged and that drive is skipped, so the
                            // other drives still appear.
                            m_Logger.Log(TraceModule.System, TraceLevel.Error, "Unable to get details about drive {0}.", drive.Path);
                        }
                    }
                    // Drops the trailing '|' after the last record. With no fixed drives the
                    // builder is empty and the result is an empty string.
                    if (result.Length > 0)
                    {
                        result = result.Remove(result.Length - 1, 1);
                    }
                    return result.ToString();
                }
                catch(Exception e)
                {
                    m_Logger.Log(TraceModule.System, e);
                }
                // Null is returned only when enumerating drives fails outright, which is distinct
                // from the empty string meaning no fixed drives.
                return null;
            }
        }

        #endregion

        #region Physical Memory Informations

        [Property(ComponentAttributeName = "#.physicalmemoryinfo", ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string PhysicalMemoryInfo
        {
            get
            {
                try
                {
                    // Total physical memory from IonPerformanceCounter, as a decimal string. An
                    // exception is logged and yields an empty string.
                    long totalPhysicalMemory = IonPerformanceCounter.TotalPhysicalMemory;
                    return totalPhysicalMemory.ToString();
                }
                catch(Exception e)
                {
                    m_Logger.Log(TraceModule.System, e);
                }
                return string.Empty;
            }
        }

        #endregion

        #region Processor Informations

        [Property(ComponentAttributeName = "#.processorinfo", ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string ProcessorInfo
        {
            get
            {
                try
                {
                    // Queries WMI for processor names and returns the Name of the first object. No
                    // results, or an exception, yields an empty string.
                    ManagementObjectSearcher myProcessorObject = new ManagementObjectSearcher("select Name from Win32_Processor");
                    // This should be single iteration.
                    foreach (ManagementObject obj in myProcessorObject.Get().Cast<ManagementObject>())
                    {
                        return obj["Name"].ToString();
                    }
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.System, e);
                }
                return string.Empty;
            }
        }

        #endregion

        #region Support Informations

        [Property(ComponentAttributeName = "#.supportinfo", ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string SupportInfo
        {
            get
            {
                StringBuilder result = new StringBuilder();
                try
                {
                    // Reads the OEM support entries from the local machine registry.
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\OEMInformation"))
                    {
                        // A missing key yields an empty string. Otherwise the result is
                        // "phone;url", and an absent value appends nothing; for example, a phone
                        // with no URL gives "phone;".
                        if (key != null)
                        {
                            result.AppendFormat("{0};", (string)key.GetValue("SupportPhone"));
                            result.Append((string)key.GetValue("SupportURL"));
                        }
                    }
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.System, e);
                }
                return result.ToString();
            }
        }

        #endregion

        #region DiscoveryEnabled

        [Property(ComponentAttributeName = "#.discoveryenabled", ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService")]
        public bool DiscoveryEnabled
        {
            // Converts the stored configuration value to bool on each read.
            get
            {
                return Convert.ToBoolean(m_Configuration["DiscoveryEnabled"]);
            }
            set
            {
                // Stores the value without a change check and always dispatches an update.
                // Discovery starts only if the new value is true and no temporary disable is
                // active. For example, enabling while temporarily disabled stores true but still
                // dispatches an unregister.
                m_Configuration["DiscoveryEnabled"] = value;
                UpdateDiscovery((value && !m_DiscoveryTempDisable));
            }
        }

        /// <summary>
        /// This parameter tract temporary disable of the Discovery to cover the case
        /// when device is loosing IP address (change of the network interface). It allows to
        /// prevent error on BYE message sending without changing of the standard
        /// parameter <see cref="DiscoveryEnabled"/>.
        /// </summary>
        public bool DiscoveryTemporaryDisable
        {
            get
            {
                return m_DiscoveryTempDisable;
            }
            set
            {
                // Acts only on a change. It re-evaluates discovery from both flags, and when the
                // temporary disable is lifted it also calls ForceOnVifAnnouncement.
                // DiscoveryEnabled itself is never modified here.
                if (m_DiscoveryTempDisable != value)
                {
                    m_DiscoveryTempDisable = value;
                    UpdateDiscovery(DiscoveryEnabled && (!m_DiscoveryTempDisable));

                    if (!m_DiscoveryTempDisable)
                    {
                        ForceOnVifAnnouncement();
                    }
                }
            }
        }

        private void UpdateDiscovery(bool start)
        {
            // Registration and unregistration run on a system pool thread rather than inline, so
            // callers of either discovery setter return without waiting for the work.
            IThreadManager manager = ThreadManager.GetInstance();
            if (start)
            {
                manager.GetPoolThread(manager.SystemThreadPoolId, "InternalRegisterForDiscovery",
                                        new ThreadStart(this.InternalRegisterForDiscovery), true);
            }
            else
            {
                manager.GetPoolThread(manager.SystemThreadPoolId, "UnregisterForDiscovery",
                                        new ThreadStart(this.UnregisterForDiscovery), true);
            }
        }

        #endregion

        #region Temperature

        /// <summary>
        /// Temperature attribute.
        /// </summary>
        [Property(ComponentAttributeName = "#.temperature", MeasuringUnit = "°C",
                  ReadAccess = IonRole.User, HttpServiceName = "system",
                  ServiceName = "SystemService", IsAttributeActiveProperty = "TemperatureAvailable", ReadOnly = true)]
        public int Temperature
        {
            get
            {
                // Returns -273 when there is no temperature manager. Otherwise it returns the
                // manager's default sensor reading, cast to int.
                if (this.m_TemperatureManagerService == null)
                    return -273;
                else
                    return (int)this.m_TemperatureManagerService.GetDefaultSensorTemperature();
            }
        }

        /// <summary>
        /// Temperature attribute stability availability
        /// </summary>
        /// <returns>True if temperature is stable enough</returns>
        public bool TemperatureAvailable()
        {
            // The board types listed first always support the attribute. R200_Atom depends on the
            // operating system product name, and any other board returns false.
            switch (BoardInfoWrapper.GetBoardType(BoardInfoBoard.ErrorLocation))
            {
                case BoardInfoBoardType.VIP:
                case BoardInfoBoardType.R200:
                case BoardInfoBoardType.R200_ESB:
                case BoardInfoBoardType.A100:
                case BoardInfoBoardType.SOC_6x:
                case BoardInfoBoardType.AMBARELLA_3:
                case BoardInfoBoardType.SOC_20x:
                case BoardInfoBoardType.R300_Classic:
                case BoardInfoBoardType.R300_ESB:
                case BoardInfoBoardType.R300_IPP:
                case BoardInfoBoardType.R200_SoC20x:
                case BoardInfoBoardType.R200_R300_MA4:
                case BoardInfoBoardType.R300_SoC20x:
                case BoardInfoBoardType.R300_Atom:
                case BoardInfoBoardType.SOC_20x_ESB:
                case BoardInfoBoardType.R300_MA4:
                    return true;
                case BoardInfoBoardType.R200_Atom:
                    // The first query caches the result in the nullable field, so the registry is
                    // read at most once per instance. The test is a case-sensitive substring match
                    // for "LTSC" in ProductName.
                    if (!m_R200TemperatureSupported.HasValue)
                    {
                        RegistryKey os = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\");
                        string productName = (string)os.GetValue(@"ProductName");
                        os.Close();
                        m_R200TemperatureSupported = productName.Contains(@"LTSC");
                    }
                    return m_R200TemperatureSupported.Value;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Unlike most settings in this class, a change here is persisted immediately with
        /// Persist(). An unchanged value neither writes nor persists.
        /// </summary>
        public bool TemperatureLogsEnabled
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["TemperatureLogsEnabled"]);
            }

            set
            {
                if (value != Convert.ToBoolean(m_Configuration["TemperatureLogsEnabled"]))
                {
                    m_Configuration["TemperatureLogsEnabled"] = value;
                    m_Configuration.Persist();
                }
            }
        }

        #endregion

        #region Thermal shutdown

        public bool ThermalShutdownAvailable()
        {
            // True only when a thermal shutdown manager exists and reports Available. This gates
            // both the shutdown and recovery temperature attributes.
            return this.m_ThermalShutdownMgr != null && this.m_ThermalShutdownMgr.Available;
        }

        private string ShutdownTemperaturePossibleValues
        {
            get
            {
                // Dynamic possible values keyed on m_BoardType: SOC_20x allows 70 - 110, and every
                // other board allows 70 - 95.
                return m_BoardType == BoardInfoBoardType.SOC_20x ? "70 - 110" : "70 - 95";
            }
        }

        /// <summary>
        /// ShutdownTemperature attribute.
        /// </summary>
        [Property(ComponentAttributeName = "#.shutdowntemperature", MeasuringUnit = "°C", PossibleValues = "ShutdownTemperaturePossibleValues",
                  IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService",
                  IsAttributeActiveProperty = "ThermalShutdownAvailable")]
        public int ShutdownTemperature
        {
            get
            {
                return this.m_TemperatureManagerService.GetShutdownTemperature();
            }
            set
            {
                // First validates the value against the attribute metadata for the current board.
                // It then requires the value to be strictly above the current temperature: with 72
                // °C measured, 72 is rejected with a logged error and a ConfigurationException,
                // while 73 is passed on.
                AttributeValidation.Validate(this, this.ToString() + ".shutdowntemperature", value);
                if (this.Temperature >= value)
                {
                    this.m_Logger.Log(TraceModule.System, TraceLevel.Error, "The shutdown temperature must be higher than the current temperature.");
                    throw new ConfigurationException();
                }
                this.m_TemperatureManagerService.UpdateShutdownTemperature(value, false);
            }
        }

        private string RecoveryTemperaturePossibleValues
        {
            get
            {
                // SOC_20x boards get the range 55 - 110, and other boards get 40 - 95.
                return m_BoardType == BoardInfoBoardType.SOC_20x ? "55 - 110" : "40 - 95";
            }
        }

        private void UpdateStartShutdownRecoveryTemperature()
        {
            // Applies temperatures waiting in the configuration, where -1 means nothing is
            // pending. Recovery is handled before shutdown.
            int recoveryTemp = Convert.ToInt32(m_Configuration["RecoveryTemperature"]);
            int shutdownTemp = Convert.ToInt32(m_Configuration["ShutdownTemperature"]);
            
            //Skip default value
            if (recoveryTemp != -1)
            {
                // Each pending value is reset to -1 and persisted before the manager receives it,
                // so a later call finds -1 and does not apply it again. Example: a stored recovery
                // of 60 with shutdown at -1 sends 60 with flag true and leaves the shutdown entry
                // untouched.
                m_Configuration["RecoveryTemperature"] = -1;
                m_Configuration.Persist();
                m_TemperatureManagerService.UpdateRecoveryTemperature(recoveryTemp, true);
            }

            //Skip default value
            if (shutdownTemp != -1)
            {
                m_Configuration["ShutdownTemperature"] = -1;
                m_Configuration.Persist();
                m_TemperatureManagerService.UpdateShutdownTemperature(shutdownTemp, true);
            }
        }

        /// <summary>
        /// RecoveryTemperature attribute.
        /// </summary>
        [Property(ComponentAttributeName = "#.recoverytemperature", MeasuringUnit = "°C", PossibleValues = "RecoveryTemperaturePossibleValues",
                  IsPossibleValuesDynamic = true, ReadAccess = IonRole.User, HttpServiceName = "system",
                  ServiceName = "SystemService", IsAttributeActiveProperty = "ThermalShutdownAvailable")]
        public int RecoveryTemperature
        {
            get
            {
                return this.m_TemperatureManagerService.GetRecoveryTemperature();
            }
            set
            {
                // Checked only against the attribute metadata. Unlike the shutdown setter, it
                // makes no comparison with the current temperature, and it passes false to the
                // manager.
                AttributeValidation.Validate(this, this.ToString() + ".recoverytemperature", value);
                this.m_TemperatureManagerService.UpdateRecoveryTemperature(value, false);
            }
        }

        #endregion

        #region Resource Usage Informations

        /// <summary>
        /// Published under two component names with the same value: m_TotalCpuUsage cast to int.
        /// </summary>
        [Property(ComponentAttributeName = "#.resources.cpuusage", ReadAccess = IonRole.User, ReadOnly = true,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        [Property(ComponentAttributeName = "#.cpuusage", ReadAccess = IonRole.User, ReadOnly = true,
                HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public int CpuUsage
        {
            get
            {
                return (int)m_TotalCpuUsage;
            }
        }

        [Property(ComponentAttributeName = "#.resources.averagecpuusage", ReadAccess = IonRole.User, ReadOnly = true,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public int AverageCpuUsage
        {
            get
            {
                // Average CPU usage comes from the CPU helper's advanced info, converted with
                // Convert.ToInt32.
                return Convert.ToInt32(m_CpuHelper.GetAdvancedInfo());
            }
        }

        [Property(ComponentAttributeName = "#.resources.memoryusage", ReadAccess = IonRole.User, ReadOnly = true,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public int MemoryUsage
        {
            get
            {
                // Latest memory sample from the memory helper, converted to int.
                return Convert.ToInt32(m_MemoryHelper.GetLatestSample());
            }
        }

        [Property(ComponentAttributeName = "#.resources.averagememoryusage", ReadAccess = IonRole.User, ReadOnly = true,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public int AverageMemoryUsage
        {
            get
            {
                // The advanced info is a ';'-separated string, and the second non-empty field is
                // the average. "35;42" gives 42. Fewer than two fields, including a null result
                // that Convert.ToString turns into an empty string, gives 0.
                string[] info = Convert.ToString(m_MemoryHelper.GetAdvancedInfo()).Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
                return info.Length > 1 ? Convert.ToInt32(info[1]) : 0;
            }
        }

        [Property(ComponentAttributeName = "#.resources.gpuusage", ReadAccess = IonRole.User, ReadOnly = true,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        [Property(ComponentAttributeName = "#.gpuusage", ReadAccess = IonRole.User, ReadOnly = true,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public int GpuUsage
        {
            get
            {
                // 0 when there is no GPU helper. Like CpuUsage, this is published under two
                // component names.
                return Convert.ToInt32(m_GpuHelper != null ? m_GpuHelper.GetLatestSample() : 0);
            }
        }

        [Property(ComponentAttributeName = "#.resources.averagegpuusage", ReadAccess = IonRole.User, ReadOnly = true,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public int AverageGpuUsage
        {
            get
            {
                // 0 without a GPU helper. Otherwise the helper's advanced info is converted to
                // int.
                return Convert.ToInt32(m_GpuHelper != null ? m_GpuHelper.GetAdvancedInfo() : 0);
            }
        }

        #endregion

        #region NVR Recorder

        [Property(ComponentAttributeName = "#.userecordermodule", ReadAccess = IonRole.User,
            HttpServiceName = "system", ServiceName = "SystemService",
            IsAttributeActiveProperty = "RecordingAvailable")]
        public bool UseRecorderModule
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["UseRecorderModule"]);
            }
            set
            {
                // Writes unconditionally, with no change check.
                m_Configuration["UseRecorderModule"] = value;
            }
        }

        public bool RecordingAvailable()
        {
            // True only when the product supports the "video.recorder" feature. This gates the
            // recorder attribute and both NVR watchdog pairs.
            return ProductManager.GetInstance().IsFeatureSupported("video.recorder") == true;
        }

        #endregion

        #region GPS

        [Property(ComponentAttributeName = "#.gps.enabled", ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public bool IsGpsSupported
        {
            get
            {
                // False when no CPU manager exists, so the attribute degrades instead of throwing.
                return (this.m_CpuManager != null) && this.m_CpuManager.IsGpsSupported();
            }
        }

        [Property(ComponentAttributeName = "#.gps.position", ReadOnly = true, ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string GpsPosition
        {
            get
            {
                // "Unavailable" when the GPS manager has no position. Otherwise the text is
                // "(latitude, longitude) @ timestamp", with six decimals, so a latitude of 47.5
                // prints as 47.500000. The timestamp uses the invariant culture.
                string position = "Unavailable";
                IGpsPosition gpsPosition = GpsManager.GetInstance().GpsPosition;
                if (gpsPosition != null)
                {
                    position = String.Format("({0:F6}, {1:F6}) @ {2}", gpsPosition.Latitude, gpsPosition.Longitude, gpsPosition.Timestamp.ToString(CultureInfo.InvariantCulture));
                }
                return position;
            }
        }

        [Property(ComponentAttributeName = "#.gps.status", ReadOnly = true, ReadAccess = IonRole.User,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public GpsStatus CurrentGpsStatus
        {
            get
            {
                return GpsManager.GetInstance().CurrentGpsStatus;
            }
        }

        [Property(ComponentAttributeName = "#.gps.sampling", MinValue = 1, MaxValue = 3600, MeasuringUnit = "sec.",
                  ReadAccess = IonRole.User, HttpServiceName = "system",
                  ServiceName = "SystemService", IsExportable = false)]
        public int GpsSampling
        {
            get
            {
                return Convert.ToInt32(this.m_Configuration["GpsSampling"]);
            }
            set
            {
                // Values outside 0 to 3600 inclusive throw InvalidRangeException before anything
                // is stored.
                if ((value < 0) || (value > 3600))
                {
                    throw new InvalidRangeException();
                }
                // The value is stored and then pushed to the GPS manager, so the new sampling
                // interval takes effect without a restart.
                this.m_Configuration["GpsSampling"] = value;
                GpsManager.GetInstance().Sampling = value;
            }
        }

        [Property(ComponentAttributeName = "#.gps.defaultlatitudeposition", MinValue = -90, MaxValue = 90, MeasuringUnit = "°",
                  ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService")]
        public double DefaultLatitudePosition
        {
            get
            {
                return Convert.ToDouble(this.m_Configuration[c_GpsDefaultLatitudePosition]);
            }
            // Stores under the shared key constant and forwards the value to the GPS manager. The
            // setter itself applies no range check, and the -90 to 90 bounds appear only in the
            // metadata.
            set
            {
                m_Configuration[c_GpsDefaultLatitudePosition] = value;
                GpsManager.GetInstance().DefaultLatitudePosition = value;
            }
        }

        [Property(ComponentAttributeName = "#.gps.defaultlongitudeposition", MinValue = -180, MaxValue = 180, MeasuringUnit = "°",
                  ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService")]
        public double DefaultLongitudePosition
        {
            get
            {
                return Convert.ToDouble(m_Configuration[c_GpsDefaultLongitudePosition]);
            }
            // Mirrors the latitude setter: the configuration is written first and then the GPS
            // manager is updated, with the -180 to 180 bounds declared in the metadata.
            set
            {
                m_Configuration[c_GpsDefaultLongitudePosition] = value;
                GpsManager.GetInstance().DefaultLongitudePosition = value;
            }
        }

        #endregion

        #region Image Version

        [Property(ComponentAttributeName = "#.imageversion", ReadAccess = IonRole.User, ReadOnly = true,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string ImageVersion
        {
            get
            {
                // Looks up the image version for the local CPU id, wraps it in IonVersion and
                // returns its string form.
                IonVersion version = new IonVersion(BoardInfoWrapper.GetImageVersion(BoardInfoWrapper.GetLocalCpuId()));
                return version.ToString();
            }
        }

        #endregion

        #region OS Version

        [Property(ComponentAttributeName = "#.osversion", ReadAccess = IonRole.User, ReadOnly = true,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string OsVersion
        {
            get
            {
                // The version numbers of the running operating system, from Environment.OSVersion.
                return Environment.OSVersion.Version.ToString();
            }
        }

        #endregion

        #region Board version

        [Property(ComponentAttributeName = "#.boardversion", ReadAccess = IonRole.User, ReadOnly = true, IsPublic = false,
                  HttpServiceName = "system", ServiceName = "SystemService", IsExportable = false)]
        public string BoardVersion
        {
            get
            {
                // Version of the error-location board, as a string. This attribute is not public.
                return (BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.ErrorLocation).ToString());
            }
        }

        #endregion

        #region Streaming MTU

        [Property(ComponentAttributeName = "#.streamingmtu", MinValue = 200, MaxValue = 1400,
                ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService")]
        public uint StreamingMtu
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["StreamingMtu"]);
            }
            set
            {
                // Limits are inclusive: 200 and 1400 are accepted, and 199 or 1401 throw
                // InvalidRangeException. Accepted values are stored without a change check.
                if ((value > 1400) || (value < 200))
                {
                    throw new InvalidRangeException();
                }
                m_Configuration["StreamingMtu"] = value;
            }
        }

        #endregion

        #region SPS / PPS

        [Property(ComponentAttributeName = "#.addspsppsrtpmarker", ReadAccess = IonRole.User,
            HttpServiceName = "system", ServiceName = "SystemService")]
        public bool AddSpsPpsRtpMarker
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["AddSpsPpsRtpMarker"]);
            }
            set
            {
                // Writes unconditionally to the configuration.
                m_Configuration["AddSpsPpsRtpMarker"] = value;
            }
        }

        #endregion
        #region Web Rtc

        /// <summary>
        /// Checks if WEBRTC is available or not.
        /// </summary>
        /// <returns>True if available, false otherwise.</returns>
        private bool IsWebRtcAvailable()
        {
            // WebRTC needs the branozo feature and an R200 or R300 board family.
            return ProductManager.GetInstance().IsFeatureSupported("branozo") == true && (m_BoardFamily == BoardInfoBoardFamily.R200 || m_BoardFamily == BoardInfoBoardFamily.R300);
        }
        
        ///<Summary>
        /// True if data rate control is allowed on WebRtc encoder otherwise false.
        ///</Summary>
        [Property(ComponentAttributeName = "#.webrtcisdataratecontrolenabled", ReadAccess = IonRole.User,
            HttpServiceName = "system", ServiceName = "SystemService")]
        public bool WebRtcIsDataRateControlEnabled
        {
            // Reads a bool from the configuration, and the setter writes without a change check.
            get { return Convert.ToBoolean(m_Configuration["WebRtcIsDataRateControlEnabled"]); }
            set
            {
                m_Configuration["WebRtcIsDataRateControlEnabled"] = value;
            }
        }

        [Property(ComponentAttributeName = "#.webrtcdataratemultiplier", MinValue = 1, MaxValue = 8, 
            ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService")]
        public uint WebrtcDatarateMultiplier
        {
            get
            {
                return Convert.ToUInt32(m_Configuration["WebrtcDatarateMultiplier"]);
            }
            set
            {
                // Accepts 1 to 8 inclusive: 0 or 9 throw InvalidRangeException, matching the
                // MinValue and MaxValue in the metadata.
                if ((value > 8) || (value < 1))
                {
                    throw new InvalidRangeException();
                }
                m_Configuration["WebrtcDatarateMultiplier"] = value;
            }
        }

        #endregion
    }
}
