/*
 * Exposes system settings and readings as attributes described by Property metadata, and most of
 * them are stored in the shared m_Configuration dictionary under the property's own name. Setters
 * usually call AttributeValidation.Validate before storing, and some also apply the value
 * elsewhere: the IGMP proc file, the statistics monitor frequency, the command console, the CPU
 * manager with an event, or the hosts file. Battery getters share one throttled refresh in
 * UpdateBatteryInfo, which caches m_BatteryStatus and can reboot the system after a lasting
 * low-battery reading. Event handlers react to memory and network notifications and move slower
 * work onto the system thread pool.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Common;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Battery;
using Ion.Services.Core.Common;
using Action = System.Action;
using Ion.Integration;

namespace Ion.Services.Core
{
    public sealed partial class SystemService :
        BaseService,
        ISystemService, INetworkConfiguration,
        IEventSubscribers, IStatisticProviders, IThresholdProviders, IRenderUselessProvider, IBatteryFake
    {
        /// <summary>
        /// Proc entry for eth0 that both multicast setters write, with "2" for IGMP v2 and "0" in
        /// every other case.
        /// </summary>
        private const string IgmpVersionFile = "/proc/sys/net/ipv4/conf/eth0/force_igmp_version";

        [Property(
            ComponentAttributeName = "#.streamingjoinmulticastenable", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User)]
        public Boolean StreamingJoinMulticastEnable
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["StreamingJoinMulticastEnable"]);
            }
            set
            {
                // The value is stored before the file write, so the setting is kept even when the
                // write below fails.
                m_Configuration["StreamingJoinMulticastEnable"] = value;
                try
                {
                    if (EnvironmentInfo.IsUnixPlatform())
                    {
                        // The enable flag and the version together decide what is written.
                        // Disabled gives "" and enabled with "v3" gives "v3", so both write "0".
                        // Only enabled with "v2" writes "2".
                        string igmpVersion = value ? StreamingJoinMulticastIgmpVer : "";
                        // The file is only touched on Unix platforms. Any exception is logged and
                        // swallowed, so the setter never fails because of I/O.
                        File.WriteAllText(IgmpVersionFile, igmpVersion == "v2" ? "2" : "0");
                    }
                }
                catch (Exception)
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Error, "Changing IGMP version failed.");
                }
            }
        }

        [Property(
            ComponentAttributeName = "#.streamingjoinmulticastigmpver", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, PossibleValues = "v2,v3")]
        public System.String StreamingJoinMulticastIgmpVer
        {
            get
            {
                return Convert.ToString(m_Configuration["StreamingJoinMulticastIgmpVer"]);
            }
            set
            {
                m_Configuration["StreamingJoinMulticastIgmpVer"] = value;
                // The version is stored in every case but only applied while joining is enabled.
                // If joining is off, the enable setter applies the stored version later by reading
                // this property.
                if (StreamingJoinMulticastEnable && EnvironmentInfo.IsUnixPlatform())
                {
                    try
                    {
                        File.WriteAllText(IgmpVersionFile, value == "v2" ? "2" : "0");
                    }
                    catch (Exception)
                    {
                        m_Logger.Log(TraceModule.System, TraceLevel.Error, "Changing IGMP version failed.");
                    }
                }
            }
        }

        [Property(
            ComponentAttributeName = "#.licenserequired", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, IsExportable = false)]
        public Boolean LicenseRequired
        {
            get
            {
                return BoardInfoWrapper.IsLicenseRequired;
            }
        }

        [Property(
            ComponentAttributeName = "#.licensevalid", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, IsExportable = false)]
        public Boolean LicenseValid
        {
            get
            {
                // Reports false whenever no license is required, even though the license manager
                // is never asked in that case.
                return BoardInfoWrapper.IsLicenseRequired && LicenseManager.GetInstance().IsValid;
            }
        }

        [Property(
            ComponentAttributeName = "#.flashpagesize", HttpServiceName = "system", ServiceName = "SystemService",
            IsAttributeActiveProperty = "FlashPageSizeAvailable", IsExportable = false)]
        public System.Int32 FlashPageSize
        {
            get
            {
                // Starts at 0, so if GetFlashPageSize leaves the ref value unchanged the getter
                // returns 0. The bool the call returns is ignored here.
                int pageSize = 0;
                BoardInfoWrapper.GetFlashPageSize(ref pageSize);
                return pageSize;
            }
        }

        /// <summary>
        /// FlashPageSize names this method as its IsAttributeActiveProperty. Only boards of family
        /// endEq1 query the page size, and for them the result of that query decides; every other
        /// family gets false.
        /// </summary>
        public bool FlashPageSizeAvailable()
        {
            int pageSize = 0;
            bool available = false;
            if (m_BoardFamily == BoardInfoBoardFamily.endEq1)
            {
                available = BoardInfoWrapper.GetFlashPageSize(ref pageSize);
            }
            return available;
        }

        [Property(
            ComponentAttributeName = "#.schedulerebootdayoftheweek", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, MaxValue = 7, MinValue = -1)]
        public Int16 ScheduleRebootDayOfTheWeek
        {
            get
            {
                return Convert.ToInt16(m_Configuration["ScheduleRebootDayOfTheWeek"]);
            }
            set
            {
                // Validation runs first, so the configuration is written only after Validate
                // returns. The attribute declares a range of -1 to 7.
                AttributeValidation.Validate(this, "system.schedulerebootdayoftheweek", value);
                m_Configuration["ScheduleRebootDayOfTheWeek"] = value;
            }
        }

        [Property(
            ComponentAttributeName = "#.schedulereboothour", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, MaxValue = 23, MinValue = 0)]
        public Int16 ScheduleRebootHour
        {
            get
            {
                return Convert.ToInt16(m_Configuration["ScheduleRebootHour"]);
            }
            set
            {
                // The attribute declares a range of 0 to 23 for the hour.
                AttributeValidation.Validate(this, "system.schedulereboothour", value);
                m_Configuration["ScheduleRebootHour"] = value;
            }
        }

        [Property(
            ComponentAttributeName = "#.schedulerebootminute", HttpServiceName = "system", ServiceName = "SystemService", MaxValue = 59, MinValue = 0,
            ReadAccess = IonRole.User)]
        public Int16 ScheduleRebootMinute
        {
            get
            {
                return Convert.ToInt16(m_Configuration["ScheduleRebootMinute"]);
            }
            set
            {
                // The attribute declares a range of 0 to 59 for the minute.
                AttributeValidation.Validate(this, "system.schedulerebootminute", value);
                m_Configuration["ScheduleRebootMinute"] = value;
            }
        }

        [Property(
            ComponentAttributeName = "#.schedulerebootrecuring", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User)]
        public Boolean ScheduleRebootRecuring
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["ScheduleRebootRecuring"]);
            }
            set
            {
                AttributeValidation.Validate(this, "system.schedulerebootrecuring", value);
                m_Configuration["ScheduleRebootRecuring"] = value;
            }
        }

        [Property(
            ComponentAttributeName = "#.systemresourcemonitoringfrequency", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, MeasuringUnit = "sec", MaxValue = 30, MinValue = 1)]
        public Int32 SystemResourceMonitoringFrequency
        {
            get
            {
                // The value is stored in milliseconds and shown in seconds. Integer division
                // truncates, so a stored 1500 reads back as 1.
                return Convert.ToInt32(m_Configuration["SystemResourceMonitoringFrequency"]) / 1000;
            }
            set
            {
                AttributeValidation.Validate(this, "system.systemresourcemonitoringfrequency", value);
                // Input in seconds is stored as milliseconds and also pushed to StatisticManager,
                // so monitoring picks up the change at once. For example, 5 stores and applies
                // 5000.
                m_Configuration["SystemResourceMonitoringFrequency"] = value * 1000;
                StatisticManager.GetInstance().MonitorFrequency = value * 1000;
            }
        }

        internal bool HasNandStats
        {
            get
            {
                // Returns the m_GetNandStat flag as is; it does not refresh the NAND data.
                return m_GetNandStat;
            }
        }

        internal NandInfo NandStats
        {
            get
            {
                // Each read refreshes the cache through UpdateNandData before returning it.
                UpdateNandData();
                return m_NandDataCache;
            }
        }

        public bool ThreadProfiling
        {
            get
            {
                // Always reports false, and the setter discards whatever it is given.
                return false;
            }
            set
            {
            }
        }

        public int ThreadProfilingPeriod
        {
            get
            {
                // Always reports int.MaxValue, and the setter discards its input.
                return int.MaxValue;
            }
            set
            {
            }
        }

        [Property(
            ComponentAttributeName = "#.commandconsoleenabled", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User)]
        public Boolean CommandConsoleEnabled
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["CommandConsoleEnabled"]);
            }
            set
            {
                // Acts only on a real change, so setting the current value again neither rewrites
                // the configuration nor touches the console.
                if (value != Convert.ToBoolean(m_Configuration["CommandConsoleEnabled"]))
                {
                    m_Configuration["CommandConsoleEnabled"] = value;
                    // Without an available console the value is only stored.
                    if (m_CommandConsoleAvailable)
                    {
                        CommandConsole.GetInstance().Enabled = value;
                    }
                }
            }
        }

        /// <summary>
        /// Private accessor for the m_CommandConsoleAvailable flag.
        /// </summary>
        private bool CommandConsoleAvailable()
        {
            return m_CommandConsoleAvailable;
        }

        [Property(
            ComponentAttributeName = "#.externaltriggercapturemodeenabled", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, IsRebootRequired = true)]
        public Boolean ExternalTriggerCaptureModeEnabled
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["ExternalTriggerCaptureModeEnabled"]);
            }
            set
            {
                AttributeValidation.Validate(this, "system.externaltriggercapturemodeenabled", value);
                // The attribute marks this setting as needing a reboot, and the setter only stores
                // it.
                m_Configuration["ExternalTriggerCaptureModeEnabled"] = value;
            }
        }

        [Property(
            ComponentAttributeName = "#.externaltriggercapturemode", HttpServiceName = "system", ServiceName = "SystemService", IsPossibleValuesDynamic = true, PossibleValues = "ExternalTriggerCaptureModePossibleValues",
            ReadAccess = IonRole.User, IsRebootRequired = true)]
        public ExternalTriggerCaptureMode ExternalTriggerCaptureMode
        {
            get
            {
                // The mode is stored as its enum name and parsed back here. Enum.Parse throws if
                // the stored text matches no member of ExternalTriggerCaptureMode.
                return (ExternalTriggerCaptureMode)Enum.Parse(typeof(ExternalTriggerCaptureMode), m_Configuration["ExternalTriggerCaptureMode"].ToString());
            }
            set
            {
                AttributeValidation.Validate(this, "system.externaltriggercapturemode", value);
                // Stores the name through ToString, which is the form the getter parses.
                m_Configuration["ExternalTriggerCaptureMode"] = value.ToString();
            }
        }

        public string ExternalTriggerCaptureModePossibleValues
        {
            get
            {
                // The mode attribute names this property as its dynamic PossibleValues source. It
                // lists the names of ExternalTriggerCaptureMode as EnumUtil.EnumNameList formats
                // them.
                return EnumUtil.EnumNameList(typeof(ExternalTriggerCaptureMode));
            }
        }

        [Property(
            ComponentAttributeName = "#.netlogsenabled", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User)]
        public System.Boolean NetLogsEnabled
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["NetLogsEnabled"]);
            }
            set
            {
                // Acts only on a real change, so setting the same value again fires no event.
                if (value != Convert.ToBoolean(m_Configuration["NetLogsEnabled"]))
                {
                    m_Configuration["NetLogsEnabled"] = value;
                    // With no CPU manager the value is only stored, and no NetLogsStateChanged
                    // event is fired.
                    if (m_CpuManager != null)
                    {
                        m_CpuManager.NetLogsEnabled = value;
                        EventManagerArgs args = new EventManagerArgs("SystemService");
                        args["enabled"] = value;
                        // Subscribers get the new value under the "enabled" key of the event args.
                        EventManager.GetInstance().Fire("SystemService", "System/NetLogsStateChanged", args);
                    }
                }
            }
        }

        [Property(
            ComponentAttributeName = "#.renderuselessstate", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, IsExportable = false)]
        public Ion.Common.RenderUseless.State RenderUselessState
        {
            get
            {
                // Reports Unknown when no RenderUseless instance is present.
                if (m_RenderUseless != null)
                {
                    return m_RenderUseless.CurrentState;
                }
                return Ion.Common.RenderUseless.State.Unknown;
            }
        }

        [Property(
            ComponentAttributeName = "#.bootloaderversion", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, IsExportable = false)]
        public System.String BootloaderVersion
        {
            get
            {
                BoardInfoBoardCpuInfo cpuInfo;
                // Both fields are set to Unknown before the struct is passed to
                // GetBootLoaderVersion.
                cpuInfo.BoardId = BoardInfoBoard.Unknown;
                cpuInfo.CpuId = BoardInfoCpu.Unknown;
                return BoardInfoWrapper.GetBootLoaderVersion(cpuInfo).ToString();
            }
        }

        [Property(
            ComponentAttributeName = "#.cputhrottling", HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User)]
        public Boolean CpuThrottling
        {
            get
            {
                return Convert.ToBoolean(m_Configuration["CpuThrottling"]);
            }
            set
            {
                m_Configuration["CpuThrottling"] = value;
            }
        }

        private bool CpuThrottlingAvailable()
        {
            // Reads the board family fresh on each call instead of using the cached m_BoardFamily
            // field.
            BoardInfoBoardFamily family = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Local);
            // Only the endEq1 and endEq3 families count as supporting throttling.
            if (family == BoardInfoBoardFamily.endEq1 || family == BoardInfoBoardFamily.endEq3)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every battery attribute names this method as its IsAttributeActiveProperty, so they
        /// apply only to Mobile and MobileLite board types.
        /// </summary>
        public bool BatteryInfoAvailable()
        {
            BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local);
            if (boardType == BoardInfoBoardType.Mobile || boardType == BoardInfoBoardType.MobileLite)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Throttles hardware reads. The status is fetched only when more than updateMilli ms have
        /// passed since the last fetch, 200 ms by default. With no facade or stopwatch nothing
        /// happens and m_BatteryStatus keeps its old value.
        /// </summary>
        private void UpdateBatteryInfo(long updateMilli = 200L)
        {
            if (m_BatteryFacade != null && m_BatteryStatusWatch != null && m_BatteryStatusWatch.ElapsedMilliseconds > updateMilli)
            {
                // The stopwatch restarts before the fetch, so the next interval is measured from
                // this refresh.
                m_BatteryStatusWatch.Restart();
                m_BatteryStatus = m_BatteryFacade.GetBatteryStatus();
                if (m_BatteryStatus.isLowBattery)
                {
                    // DateTime.MinValue marks that no low-battery period is running, so only the
                    // first low reading records the start time.
                    if (m_LowBatteryStart == DateTime.MinValue)
                    {
                        m_LowBatteryStart = DateTime.UtcNow;
                    }
                    // Shuts down once the battery has stayed low for 60 seconds. For example, low
                    // first seen at t=0 and seen again at t=61 s leads to a reboot with
                    // LowBattery. The check only runs when a battery getter triggers a refresh, so
                    // the actual timing depends on how often readings are requested.
                    if ((DateTime.UtcNow - m_LowBatteryStart).TotalSeconds >= 60d)
                    {
                        IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Warning,
                            string.Format("Low battery, shutdown system : V = {0} Pct = {1}", m_BatteryStatus?.voltage_V, m_BatteryStatus?.batteryPct));
                        SystemReboot.Reboot(true, RebootInfo.LowBattery);
                    }
                }
                else
                {
                    // A single reading that is not low resets the timer, so the 60 seconds must be
                    // continuous across refreshes.
                    m_LowBatteryStart = DateTime.MinValue;
                }
            }
        }

        [Property(
            ComponentAttributeName = "#.battery.rank", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService", IsAttributeActiveProperty = "BatteryInfoAvailable",
            ReadAccess = IonRole.User, IsExportable = false)]
        public Ion.Framework.BatteryRank BatteryRank
        {
            get
            {
                // Always reports the main battery rank.
                return Ion.Framework.BatteryRank.Main;
            }
        }

        [Property(
            ComponentAttributeName = "#.battery.level", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService", IsAttributeActiveProperty = "BatteryInfoAvailable", MeasuringUnit = "%",
            ReadAccess = IonRole.User, IsExportable = false)]
        public System.String BatteryLevel
        {
            get
            {
                UpdateBatteryInfo();
                // Reports "0" while no status has been fetched yet.
                return (m_BatteryStatus?.batteryPct ?? 0).ToString();
            }
        }

        [Property(
            ComponentAttributeName = "#.battery.temperature", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService", IsAttributeActiveProperty = "BatteryInfoAvailable", MeasuringUnit = "Celsius",
            ReadAccess = IonRole.User, IsExportable = false)]
        public System.String BatteryTemperature
        {
            get
            {
                // -273 is returned when there is no temperature manager or no sensor with the
                // battery sensor ID.
                string temperature = (-273).ToString();
                ITemperatureSensor sensor = m_TemperatureManagerService?.GetTemperatureSensor(c_BatteryTemperatureSensorID);
                if (sensor != null)
                {
                    temperature = sensor.Temperature.ToString();
                }
                return temperature;
            }
        }

        [Property(
            ComponentAttributeName = "#.battery.status", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService", IsAttributeActiveProperty = "BatteryInfoAvailable",
            ReadAccess = IonRole.User, IsExportable = false)]
        public System.String BatteryStatus
        {
            get
            {
                UpdateBatteryInfo();
                // Charging is checked before plugged, so a plugged and charging battery reports
                // "Charging". Only a battery that is neither reports "Discharging".
                if (m_BatteryStatus.isCharging)
                {
                    return "Charging";
                }
                if (m_BatteryStatus.isPlugged)
                {
                    return "Plugged";
                }
                return "Discharging";
            }
        }

        [Property(
            ComponentAttributeName = "#.battery.voltage", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService", IsAttributeActiveProperty = "BatteryInfoAvailable", MeasuringUnit = "V",
            ReadAccess = IonRole.User, IsExportable = false)]
        public System.String BatteryVoltage
        {
            get
            {
                UpdateBatteryInfo();
                // Falls back to 0 when no status is cached.
                double voltage = m_BatteryStatus?.voltage_V ?? 0d;
                return voltage.ToString();
            }
        }

        [Property(
            ComponentAttributeName = "#.battery.current", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService", IsAttributeActiveProperty = "BatteryInfoAvailable", MeasuringUnit = "mA",
            ReadAccess = IonRole.User, IsExportable = false)]
        public System.String BatteryCurrent
        {
            get
            {
                UpdateBatteryInfo();
                // Falls back to 0 mA when no status is cached.
                double current = m_BatteryStatus?.current_mA ?? 0d;
                return current.ToString();
            }
        }

        [Property(
            ComponentAttributeName = "#.battery.health", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService", IsAttributeActiveProperty = "BatteryInfoAvailable",
            ReadAccess = IonRole.User, IsExportable = false)]
        public System.String BatteryHealth
        {
            get
            {
                UpdateBatteryInfo();
                return m_BatteryStatus.health.ToString();
            }
        }

        [Property(
            ComponentAttributeName = "#.battery.islow", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService", IsAttributeActiveProperty = "BatteryInfoAvailable",
            ReadAccess = IonRole.User, IsExportable = false)]
        public System.Boolean BatteryIsLow
        {
            get
            {
                // Reads the cached status without refreshing it, so the value is as recent as the
                // last refresh made by another battery getter.
                return m_BatteryStatus.isLowBattery;
            }
        }

        [Property(
            ComponentAttributeName = "#.battery.isfull", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService", IsAttributeActiveProperty = "BatteryInfoAvailable",
            ReadAccess = IonRole.User, IsExportable = false)]
        public System.Boolean BatteryIsFull
        {
            get
            {
                // Like BatteryIsLow, this reads the cached status without calling
                // UpdateBatteryInfo.
                return m_BatteryStatus.isFull;
            }
        }

        [Property(
            ComponentAttributeName = "#.temperaturehealthcondition", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.Poweruser)]
        public Ion.Framework.HealthCondition TemperatureHealthCondition
        {
            get
            {
                // Delegates to HealthCheckManager for the temperature condition.
                return HealthCheckManager.GetInstance().CurrentHealthCondition(HealthConditionType.Temperature);
            }
        }

        public bool TemperatureHealthConditionAvailable()
        {
            // Applies only to endEq4 boards when not running in the emulator.
            if (BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.Local) == BoardInfoBoardFamily.endEq4 && !ConfigurationSettings.GetInstance().IsEmulator)
            {
                return true;
            }
            return false;
        }

        [Property(
            ComponentAttributeName = "#.cpuhealthcondition", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.Poweruser)]
        public Ion.Framework.HealthCondition CpuHealthCondition
        {
            get
            {
                // Delegates to HealthCheckManager for the CPU condition.
                return HealthCheckManager.GetInstance().CurrentHealthCondition(HealthConditionType.Cpu);
            }
        }

        [Property(
            ComponentAttributeName = "#.mcubootfwversion", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, IsExportable = false)]
        public System.String McuBootFwVersion
        {
            get
            {
                return BoardInfoWrapper.GetMcuBootFwVersion().ToString();
            }
        }

        [Property(
            ComponentAttributeName = "#.mcuappfwversion", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, IsExportable = false)]
        public System.String McuAppFwVersion
        {
            get
            {
                return BoardInfoWrapper.GetMcuAppFwVersion().ToString();
            }
        }

        [Property(
            ComponentAttributeName = "#.fpgafwversion", ReadOnly = true, HttpServiceName = "system", ServiceName = "SystemService",
            ReadAccess = IonRole.User, WriteAccess = IonRole.User, IsExportable = false)]
        public System.String FpgaFwVersion
        {
            get
            {
                return BoardInfoWrapper.GetFpgaFwVersion().ToString();
            }
        }

        [Property(
            ComponentAttributeName = "#.certificatemanagementsupported")]
        public Boolean CertificateManagementSupported
        {
            get
            {
                // Only the endEq2 family reports support for certificate management.
                if (m_BoardFamily == BoardInfoBoardFamily.endEq2)
                {
                    return true;
                }
                return false;
            }
        }

        [Property(
            ComponentAttributeName = "#.supportedcertificateusages")]
        public System.String SupportedCertificateUsages
        {
            get
            {
                // Fixed value; "server" is the only usage listed.
                return "server";
            }
        }

        [Property(
            ComponentAttributeName = "#.delaytorestartaftercertificateupdate")]
        public UInt32 DelayToRestartAfterCertificateUpdate
        {
            get
            {
                // Fixed value of 10; this getter does not state the unit.
                return 10u;
            }
        }

        [Property(
            ComponentAttributeName = "#.resolvednsipaddress", HttpServiceName = "system", ServiceName = "WebServerService", MaxSize = 4336,
            ReadAccess = IonRole.User)]
        public System.String ResolveDnsIpAddress
        {
            get
            {
                return (string)m_Configuration["ResolveDnsIpAddress"];
            }
            set
            {
                AttributeValidation.Validate(this, "system.resolvednsipaddress", value);
                // The configuration is updated only if the hosts file update succeeded. After a
                // failure the old value stays, so the next call still removes the right previous
                // lines.
                if (RegisterIpForDns(value))
                {
                    m_Configuration["ResolveDnsIpAddress"] = value;
                }
            }
        }

        /// <summary>
        /// Rewrites the hosts file. It drops the lines from the previously stored value, appends
        /// the new entries, then flushes the DNS cache. It returns true only when every step
        /// completes, and any exception is logged and reported as false.
        /// </summary>
        private bool RegisterIpForDns(string input)
        {
            bool registered = false;
            try
            {
                string[] newEntries = input.Replace(";", " ").Split(new char[] { ',' });
                // The stored value is split the same way, so its entries match the lines an
                // earlier call appended.
                string[] previousEntries = ResolveDnsIpAddress.Replace(";", " ").Split(new char[] { ',' });
                // Rejects any entry that contains CR or LF, so one entry cannot add several lines.
                // The exception lands in the catch below, and the method returns false before the
                // file is read.
                if (newEntries.Any(entry => entry.IndexOfAny(new char[] { '\r', '\n' }) >= 0))
                {
                    throw new FormatException("Host entries must not span multiple lines.");
                }
                // Builds the hosts path under the Windows system folder, in drivers\etc\hosts.
                string hostsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "drivers\\etc\\hosts");
                List<string> lines = File.ReadAllLines(hostsPath).ToList();
                foreach (string previousEntry in previousEntries)
                {
                    if (!string.IsNullOrWhiteSpace(previousEntry))
                    {
                        string previousLine = previousEntry.Trim();
                        // Compares trimmed text ordinally, so every copy of an old entry is
                        // removed, wherever it appears in the file.
                        lines.RemoveAll(line => string.Equals(line.Trim(), previousLine, StringComparison.Ordinal));
                    }
                }
                foreach (string newEntry in newEntries)
                {
                    if (!string.IsNullOrWhiteSpace(newEntry))
                    {
                        // New entries are appended untrimmed at the end of the file. Empty or
                        // blank entries, such as the one left by a trailing comma, are skipped.
                        lines.Add(newEntry);
                    }
                }
                File.WriteAllLines(hostsPath, lines);
                // Starts ipconfig /flushdns without waiting for it, so the method does not know
                // whether the flush succeeded.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ipconfig", "/flushdns") { CreateNoWindow = true, UseShellExecute = false });
                registered = true;
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.Network, TraceLevel.Error, string.Format("RegisterIpForDns exception while trying to register ip for DNS: {0}", ex));
            }
            return registered;
        }

        public void OnLowVirtualMemory(object sender, string topicName, EventArgs e)
        {
            // Expects EventManagerArgs with a "value" entry that gives the percentage of virtual
            // memory in use.
            double usedPercent = Convert.ToDouble((e as EventManagerArgs)["value"]);
            IConfigurationSettings settings = ConfigurationSettings.GetInstance();
            // Sorts the reading into bands using the configured thresholds. With a warning level
            // of 80 and a critical level of 90, a reading of 85 logs at Info at most once every 6
            // hours, 95 logs a warning at most once an hour, and 70 logs nothing.
            if (usedPercent >= settings.ShellWatchdogWarningThresholdLevel && usedPercent < settings.ShellWatchdogCriticalThresholdLevel)
            {
                m_Logger.LogOnce(TraceModule.System, TraceLevel.Info, new TimeSpan(6, 0, 0), "Low virtual memory detected but not critical : {0}% used", usedPercent);
                return;
            }
            if (usedPercent >= settings.ShellWatchdogCriticalThresholdLevel)
            {
                m_Logger.LogOnce(TraceModule.System, TraceLevel.Warning, new TimeSpan(1, 0, 0), "Critial low virtual memory detected : {0}% used", usedPercent);
            }
        }

        public void OnNetworkStateChanged(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;
            bool oldConnected = Convert.ToBoolean(args["oldConnected"]);
            bool newConnected = Convert.ToBoolean(args["newConnected"]);
            string oldIp = Convert.ToString(args["oldIp"]);
            string newIp = Convert.ToString(args["newIp"]);
            // Discovery is registered again when the link comes up or the IP changes while
            // connected. The work runs on a system pool thread, so the event handler does not
            // block.
            if (newConnected && (!oldConnected || oldIp != newIp))
            {
                IThreadManager threadManager = ThreadManager.GetInstance();
                threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "ReRegisterDiscovery", () =>
                {
                    m_Logger.Log(TraceModule.System, TraceLevel.Verbose, "SystemService::OnNetworkConnectionStatusChanged   Re-Register Discovery");
                    ReRegisterForDiscovery(m_DiscoveryWebServerPort, m_DiscoveryWebServerSSLPort, m_DiscoveryWebServerUseHTTPS, m_DiscoveryWebServerAcceptHttpsOnly, m_DiscoveryWebServerDiscoveryDomain);
                }, true, null);
            }
            // Only connect and disconnect transitions refresh the network helper and fire
            // GlobalStateChanged, and both blocks can run for the same event. The info text joins
            // the id and the new state, so id "eth0" with a connection gives "eth0:True".
            if (oldConnected != newConnected)
            {
                string id = Convert.ToString(args["id"]);
                m_NetworkHelper.Refresh();
                EventManagerArgs stateArgs = new EventManagerArgs("System");
                stateArgs.Args["type"] = "network";
                stateArgs.Args["state"] = "connectionchanged";
                stateArgs.Args["info"] = string.Format("{0}:{1}", id, newConnected);
                RaiseOnEventFired("system", "System/GlobalStateChanged", stateArgs);
            }
        }

        /// <summary>
        /// The attribute subscribes this handler to System/BoardStarted. The handler queues
        /// OnCpuStartFinalizeInitialization on a system pool thread and returns without running it.
        /// </summary>
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            IThreadManager threadManager = ThreadManager.GetInstance();
            threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "SystemServiceCpuStart", OnCpuStartFinalizeInitialization, true, null);
        }
    }
}
