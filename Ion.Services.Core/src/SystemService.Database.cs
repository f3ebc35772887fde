/*
 * Builds the system service's configuration database at startup and, after a factory reset,
 * carries chosen settings over into the recreated tables. The list of schema files and table names
 * grows with the board type, any add-on boards, the sensors and the cellular feature, and then
 * goes to CreateDatabase. The stored configuration is read again once the tables exist. If the
 * database is new, board-specific defaults are applied and saved once. After that, reset handling
 * merges the old system settings, rebuilds each network-interface record from the "-1" template,
 * and moves legacy single-adapter network fields into their own interface record.
 */
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Interfaces;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Battery;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using Org.BouncyCastle.Utilities.Collections;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;

namespace Ion.Services.Core
{
    public sealed partial class SystemService : BaseService, ISystemService, INetworkConfiguration
    {
        /// <summary>
        /// Returns false only when building or reading the database throws, after marking the
        /// service critical in the health check. Any failure in the later reset steps is either
        /// logged or passed on to the caller.
        /// </summary>
        public override bool InitializeDatabase()
        {
            var firmwareUpdateDateTimeAlreadySet = false;
            Configuration currentSystemConfigurationData = null;
            IList currentNicConfigurationData = null;
            List<NetworkConfiguration> nics = null;
            var multipleAdaptersMode = true;
            var boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Default);
            var oemId = BoardInfoWrapper.GetOemId();
            var productId = BoardInfoWrapper.GetProductId();
            BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.Default);

            // The battery facade exists only on the two IPE board types. It is registered with the
            // health check manager so battery state can feed the service's health.
            if (boardType == BoardInfoBoardType.IPE || boardType == BoardInfoBoardType.IPE_LITE)
            {
                m_BatteryFacade = BatteryFacade.CreateInstance(ConfigurationSettings.GetInstance(), m_Logger);
                HealthCheckManager.GetInstance().SetBatteryFacade(m_BatteryFacade);
            }

            IProductManager productManager = ProductManager.GetInstance();

            // Both reset flags are read once here. resetToFactory alone gives a partial reset that
            // keeps most old settings. Adding fullReset also wipes the network settings and the
            // user certificates.
            var resetToFactory = ServiceManager.GetInstance().ResetSettingsFlags.HasFlag(ResetSettingsFlags.All);
            var fullReset = ServiceManager.GetInstance().ResetSettingsFlags.HasFlag(ResetSettingsFlags.Full);

            try
            {
                // SFC_LEGACY boards turn off both the per-adapter rebuild and the migration of
                // legacy network fields near the end of the method.
                if (boardType == BoardInfoBoardType.SFC_LEGACY)
                {
                    multipleAdaptersMode = false;
                }

                // The existing system and interface records must be read before CreateDatabase
                // runs, because that call recreates the tables. Their values are only used later,
                // in the reset steps.
                if (resetToFactory)
                {
                    currentSystemConfigurationData = Framework.Service.Configuration.Retrieve(
                        "SystemService",
                        GetType().Name,
                        typeof(SystemServiceConfiguration),
                        true);

                    currentNicConfigurationData = Framework.Service.Configuration.RetrieveList<NetworkConfiguration>("NetworkInterface", true);

                    if (fullReset)
                    {
                        m_ResetNetworkConfiguration = true;
                    }
                }

                // The two lists are filled in step, so entry i of defaultSchema is the file for
                // entry i of tableNamesSchema. Any branch that adds to one list must add to the
                // other in the same order.
                List<string> defaultSchema = new List<string>()
                {
                    "SystemConfiguration.xml",
                    "NetworkConfiguration.xml"
                };

                List<string> tableNamesSchema = new List<string>()
                {
                    "SystemConfiguration",
                    "NetworkConfiguration"
                };
                // This list holds file names with the .xml suffix, not table names, and is passed
                // to CreateDatabase with the schema lists.
                List<string> tableNamesToNotDelete = new List<string>();

                if (firmwareUpdateDateTimeAlreadySet
                    | BoardInfoWrapper.IsAddonBoardPresent(BoardInfoBoard.Default, BoardInfoCpu.Default, BoardInfoAddonType.IPLC)
                    | BoardInfoWrapper.IsAddonBoardPresent(BoardInfoBoard.Default, BoardInfoCpu.Default, BoardInfoAddonType.IOX800)
                    | BoardInfoWrapper.IsAddonBoardPresent(BoardInfoBoard.Default, BoardInfoCpu.Default, BoardInfoAddonType.IOK1000)
                    | BoardInfoWrapper.IsAddonBoardPresent(BoardInfoBoard.Default, BoardInfoCpu.Default, BoardInfoAddonType.IDC))
                {
                    defaultSchema.Add("IlluminatorConfiguration.xml");
                    tableNamesSchema.Add("IlluminatorConfiguration");
                }

                if (SensoryDeviceManager.IsSensorsPresent())
                {
                    defaultSchema.Add("SensoryDevicesConfiguration.xml");
                    tableNamesSchema.Add("SensoryDevicesConfiguration");
                }

                // For example, on a LEO board with cellular support, outside the emulator and with
                // no network reset, the schema lists grow to three entries each. The data plan
                // file is then also listed here so that CreateDatabase keeps it.
                if (productManager.IsFeatureSupported("cellular") == true && !ConfigurationSettings.GetInstance().IsEmulator)
                {
                    if (m_BoardFamily == BoardInfoBoardFamily.TANGELO)
                    {
                        // A full reset sets m_ResetNetworkConfiguration, which leaves the cellular
                        // tables off the keep list so they start over from their defaults.
                        if (!m_ResetNetworkConfiguration)
                        {
                            tableNamesToNotDelete.Add("CellularDataPlanConfiguration.xml");
                            tableNamesToNotDelete.Add("CellularCarrierConfiguration.xml");
                            tableNamesToNotDelete.Add("CellularApnConfiguration.xml");
                            tableNamesToNotDelete.Add("CellularSimInfo.xml");
                        }

                        defaultSchema.Add("CellularDataPlanConfiguration.xml");
                        tableNamesSchema.Add("CellularDataPlanConfiguration");

                        defaultSchema.Add("CellularCarrierConfiguration.xml");
                        tableNamesSchema.Add("CellularCarrierConfiguration");

                        defaultSchema.Add("CellularApnConfiguration.xml");
                        tableNamesSchema.Add("CellularApnConfiguration");

                        defaultSchema.Add("CellularSimInfo.xml");
                        tableNamesSchema.Add("CellularSimInfo");
                    }
                    else if (m_BoardFamily == BoardInfoBoardFamily.LEO)
                    {
                        if (!m_ResetNetworkConfiguration)
                        {
                            tableNamesToNotDelete.Add("CellularDataPlanConfiguration.xml");
                        }

                        defaultSchema.Add("CellularDataPlanConfiguration.xml");
                        tableNamesSchema.Add("CellularDataPlanConfiguration");
                    }
                }

                CreateDatabase(defaultSchema.ToArray(), tableNamesSchema.ToArray(), Resource.ResourceManager, tableNamesToNotDelete);

                // The configuration is read again after CreateDatabase, so m_Configuration
                // reflects the recreated tables. Every change below is made on this copy.
                m_Configuration = Framework.Service.Configuration.Retrieve(
                    "SystemService",
                    GetType().Name,
                    typeof(SystemServiceConfiguration),
                    false);

                nics = Framework.Service.Configuration.RetrieveList<NetworkConfiguration>("NetworkInterface");

                // The |= means a flag already set stays set. A missing data-plan file only ever
                // turns the flag on. For example, if m_MissingDatabaseFiles holds
                // "CellularApnConfiguration.xml", m_CellularCarrierDefault becomes true.
                m_DataPlanToDefault |= m_MissingDatabaseFiles.Contains("CellularDataPlanConfiguration.xml");

                m_CellularCarrierDefault |= m_MissingDatabaseFiles.Contains("CellularCarrierConfiguration.xml")
                                            || m_MissingDatabaseFiles.Contains("CellularApnConfiguration.xml");

                // Each branch below sets this flag, so m_Configuration is saved once at the end
                // rather than after every default.
                bool changes = false;

                // The default blocks run only when the database was just created, so values the
                // user changed later are never overwritten on a normal start.
                if (!m_DatabaseAlreadyCreated)
                {
                    if (boardType == BoardInfoBoardType.IOLITE && productId == BoardInfoProductId.IOS1000
                        && oemId == BoardInfoOemId.MelveRen)
                    {
                        AddSpsPpsRtpMarker = true;
                    }

                    // CPU throttling stays enabled by default only on the IE2300, IE710 and
                    // IE710KP11 families.
                    if (m_BoardFamily != BoardInfoBoardFamily.IE2300 && m_BoardFamily != BoardInfoBoardFamily.IE710 && m_BoardFamily != BoardInfoBoardFamily.IE710KP11)
                    {
                        m_Configuration[nameof(CpuThrottling)] = false;
                        changes = true;
                    }

                    if (boardType == BoardInfoBoardType.IPE || boardType == BoardInfoBoardType.IPE_LITE)
                    {
                        m_Configuration[nameof(SystemResourceMonitoringFrequency)] = 5000;
                        m_Configuration[nameof(DisableMulticastStreaming)] = true;
                        changes = true;
                    }

                    // Any key set here replaces a value that may also be set in the other blocks.
                    // CpuThrottling is false either way for these board types.
                    if (boardType == BoardInfoBoardType.SFC || boardType == BoardInfoBoardType.SFCALC)
                    {
                        m_Configuration[nameof(SystemResourceMonitoringFrequency)] = 86400000;
                        m_Configuration[nameof(DisableMulticastStreaming)] = true;
                        m_Configuration[nameof(EnableArpPing)] = false;
                        m_Configuration[nameof(IdentifySupported)] = false;
                        m_Configuration[nameof(FirmwareUpgradeSupported)] = false;
                        m_Configuration[nameof(IsGpsSupported)] = false;
                        m_Configuration[nameof(NetLogsEnabled)] = false;
                        m_Configuration[nameof(CpuThrottling)] = false;
                        m_Configuration[nameof(CertificateManagementSupported)] = false;
                        changes = true;
                    }
                }

                if (!m_DatabaseAlreadyCreated)
                {
                    // This branch saves at once, as well as setting changes for the save at the
                    // end.
                    if (productManager.IsFeatureSupported("ip.camera") == true)
                    {
                        UseRecorderModule = true;
                        changes = true;
                        m_Configuration.Persist();
                    }
                }

                if (!m_DatabaseAlreadyCreated)
                {
                    // The two boards are told apart by board type and OEM id. The second check
                    // also compares two numeric board fields, both 3.
                    if (boardType == BoardInfoBoardType.PICS8049EL5 && oemId == BoardInfoOemId.Ixrovex)
                    {
                        MulticastEndPort = 65535;
                        MulticastStartPort = 65535;
                        DeviceName = "Custom";
                        changes = true;
                    }
                    else if (BoardInfoWrapper.IsBoardMatch(
                        BoardInfoBoardType.IPE,
                        3,
                        3,
                        BoardInfoOemId.Selmeria))
                    {
                        // The device name is taken from the serial number, so each unit gets its
                        // own default name.
                        DeviceName = SerialNum;
                        changes = true;
                    }

                    if (EnvironmentInfo.IsWindowsPlatform())
                    {
                        m_Configuration[nameof(TimeZone)] = "(UTC) Coordinated Universal Time";
                        changes = true;
                    }
                }

                // Only set during a factory reset. The firmware update timestamp from before the
                // reset is copied over in both partial and full resets.
                if (currentSystemConfigurationData != null)
                {
                    m_Configuration["FirmwareUpdateDateTime"] = currentSystemConfigurationData["FirmwareUpdateDateTime"];
                    changes = true;
                }

                if (changes)
                {
                    m_Configuration.Persist(true);
                }
            }
            catch (Exception ex)
            {
                // A failure here is reported through the health check as critical, with an
                // open_failure error code, before being logged.
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;

                HealthCheckManager
                    .GetInstance()
                    .AddErrorCode(Description.Identifier, HealthCheckErrorCode.open_failure);

                m_Logger.Log(TraceModule.ModuleServices, ex);

                return false;
            }

            // Certificate deletion is best effort. A failure is logged and the rest of the reset
            // still runs.
            if (resetToFactory && fullReset)
            {
                try
                {
                    if (Directory.Exists(EnvironmentInfo.GetUserCertificateDirectory().FullName))
                    {
                        Directory.Delete(EnvironmentInfo.GetUserCertificateDirectory().FullName, true);
                    }
                }
                catch
                {
                    m_Logger.Log(TraceModule.ModuleServices, TraceLevel.Error,  "SystemService: Unable to delete the user certificates during a reset to factory defaults.");
                }
            }

            // In a partial reset the old system settings are merged into the new configuration,
            // passing the five device-id keys as parameters to ignore.
            if (resetToFactory && !fullReset && currentSystemConfigurationData != null)
            {
                var ignoredParameters = new StringCollection
                {
                    c_DeviceId_0,
                    c_DeviceId_1,
                    c_DeviceId_2,
                    c_DeviceId_3,
                    c_DeviceId_4
                };

                Framework.Service.Configuration.Merge(currentSystemConfigurationData, m_Configuration, ignoredParameters);
            }

            // Each interface record is rebuilt from the "-1" template and saved under its old
            // UniqueId. The template record itself is skipped.
            if (resetToFactory && multipleAdaptersMode && currentNicConfigurationData != null)
            {
                foreach (Framework.Service.Configuration nic in currentNicConfigurationData)
                {
                    if (nic.UniqueId == "-1")
                    {
                        continue;
                    }

                    Framework.Service.Configuration defaultNic = Framework.Service.Configuration.CreateNewFromTemplate(
                        nic.UniqueId,
                        "-1",
                        "NetworkInterface",
                        typeof(NetworkConfiguration));

                    // The rebuilt record keeps the interface GUID of the old one, even in a full
                    // reset where no other old value is imported.
                    defaultNic[c_InterfaceGUID] = nic[c_InterfaceGUID];

                    if (fullReset == false)
                    {
                        IonNetInterface.ImportOldConfiguration(nic, defaultNic);
                    }

                    defaultNic.Persist();
                }

                // The list is read again so the count check below sees the rebuilt records, not
                // the ones read before the reset.
                nics = Framework.Service.Configuration.RetrieveList<NetworkConfiguration>("NetworkInterface");
            }

            // On TANGELO hardware, a reset also sets the OS time zone and NTP servers. The time
            // zone is the configured display name converted to an Olson name. NTP slot 1 is
            // cleared and slot 2 is set to a fixed host.
            if (resetToFactory && m_BoardFamily == BoardInfoBoardFamily.TANGELO
                && !ConfigurationSettings.GetInstance().IsEmulator)
            {
                // The command manager is created here only if nothing has created it yet.
                m_CmdSystemManager = m_CmdSystemManager ?? new CmdSystemManager();
                string olsonTimeZone = IonTimeZoneInfo.DisplayNameToOlson(m_Configuration["TimeZone"].ToString());
                m_CmdSystemManager.SetSystemTimezone(olsonTimeZone);

                m_CmdSystemManager.SetNtpServer(1, "");
                m_CmdSystemManager.SetNtpServer(2, "time.android.com");
            }

            // Migrates network settings still stored in the system configuration into a new
            // interface record with id "1". It runs only when the interface list holds a single
            // record and DHCPv4Enabled is still present in the system configuration.
            if (multipleAdaptersMode && nics.Count == 1 && m_Configuration["DHCPv4Enabled"] != null)
            {
                Framework.Service.Configuration nic =
                    Framework.Service.Configuration.CreateNewFromTemplate(
                        "1",
                        "-1",
                        "NetworkInterface",
                        typeof(NetworkConfiguration));

                // The new record starts with an empty interface GUID. Each field is copied one by
                // one from the system configuration.
                nic[c_InterfaceGUID] = string.Empty;
                nic["DHCPv4Enabled"] = m_Configuration["DHCPv4Enabled"];
                nic["DHCPv6Enabled"] = m_Configuration["DHCPv6Enabled"];
                nic["IPv4Address"] = m_Configuration["IPv4Address"];
                nic["IPv6Address"] = m_Configuration["IPv6Address"];
                nic["IPv4SubnetMask"] = m_Configuration["IPv4SubnetMask"];
                nic["IPv6SubnetMask"] = m_Configuration["IPv6SubnetMask"];
                nic["IPv4Gateway"] = m_Configuration["IPv4Gateway"];
                nic["IPv6Gateway"] = m_Configuration["IPv6Gateway"];
                nic["IPv4PrimaryDNS"] = m_Configuration["IPv4PrimaryDNS"];
                nic["IPv6PrimaryDNS"] = m_Configuration["IPv6PrimaryDNS"];
                nic["IPv4SecondaryDNS"] = m_Configuration["IPv4SecondaryDNS"];
                nic["IPv6SecondaryDNS"] = m_Configuration["IPv6SecondaryDNS"];
                nic["DefaultDomainName"] = m_Configuration["DefaultDomainName"];
                nic["NicSpeed"] = m_Configuration["NicSpeed"];
                nic["SSID"] = m_Configuration["SSID"];
                nic["PassKey"] = m_Configuration["PassKey"];
                nic[c_DHCPServerEnabled] = m_Configuration[c_DHCPServerEnabled];

                // Multicast ports are copied only for the board and OEM pair that got the custom
                // multicast defaults above.
                if (boardType == BoardInfoBoardType.PICS8049EL5 && oemId == BoardInfoOemId.Ixrovex)
                {
                    nic["MulticastEndPort"] = m_Configuration["MulticastEndPort"];
                    nic["MulticastStartPort"] = m_Configuration["MulticastStartPort"];
                }

                // Once copied, each moved field is overwritten with the "{Obsolete}" marker rather
                // than removed. PassKey, SSID and the DHCP server setting are copied but are not
                // marked.
                m_Configuration["DHCPv4Enabled"] = "{Obsolete}";
                m_Configuration["DHCPv6Enabled"] = "{Obsolete}";
                m_Configuration["IPv4Address"] = "{Obsolete}";
                m_Configuration["IPv6Address"] = "{Obsolete}";
                m_Configuration["IPv4SubnetMask"] = "{Obsolete}";
                m_Configuration["IPv6SubnetMask"] = "{Obsolete}";
                m_Configuration["IPv4Gateway"] = "{Obsolete}";
                m_Configuration["IPv6Gateway"] = "{Obsolete}";
                m_Configuration["IPv4PrimaryDNS"] = "{Obsolete}";
                m_Configuration["IPv6PrimaryDNS"] = "{Obsolete}";
                m_Configuration["IPv4SecondaryDNS"] = "{Obsolete}";
                m_Configuration["IPv6SecondaryDNS"] = "{Obsolete}";
                m_Configuration["DefaultDomainName"] = "{Obsolete}";
                m_Configuration["NicSpeed"] = "{Obsolete}";

                // The new interface record is saved before the system configuration, so the marked
                // fields are stored only after their values exist in the interface record.
                nic.Persist();
                m_Configuration.Persist();
            }

            return true;
        }
    }
}
