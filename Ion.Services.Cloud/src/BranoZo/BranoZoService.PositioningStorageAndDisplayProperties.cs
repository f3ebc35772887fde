/*
 * Fills the reported side of several cloud capabilities (Wi-Fi, positioning, static positioning,
 * resources, storage, temperature, display and configuration templates) from the system service,
 * GPS manager and display manager, and logs changes to their desired side. Each
 * OnPropertyUpdateNeeded callback writes into the Reported object it is given, mostly copying
 * Frequency back from the capability's Desired property and rebuilding its lists from scratch.
 * Exceptions are caught and logged as warnings, so an update that fails midway keeps whatever was
 * written before the throw. For configuration templates, the change handler syncs a local template
 * directory and sets m_ConfigTemplatesChanged. The update callback reports items only while that
 * flag is set, then clears it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Capabilities.Properties.Device;
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Capabilities.Properties.System.SystemNetworkWifiV1;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Services.Media;
using Ion.Services.Media.Common;

namespace Ion.Services.Cloud.BranoZo
{
    public partial class BranoZoService : BaseService, IBranoZo
    {
        #region [SystemNetworkWifiV1Capability Callbacks]
        /// <summary>
        /// Rebuilds the interface list from scratch on every call, so interfaces that have gone
        /// away drop out. The MAC address is normalized from dash-separated to colon-separated
        /// upper case, e.g. "0a-1b-2c" becomes "0A:1B:2C".
        /// </summary>
        private void SystemNetworkWifi_OnPropertyUpdateNeeded(SystemNetworkWifiV1Reported wifi)
        {
            try
            {
                wifi.Frequency = m_SystemNetworkWifiCapability.Property.Desired.Frequency;
                wifi.Interfaces.Clear();
                // Only 802.11 wireless adapters are reported. If there are none, Interfaces stays
                // empty and no error is raised.
                foreach (var networkInterface in m_SystemService.GetNetworkInterfaces().Where(x => x.InterfaceType ==
                NetworkInterfaceType.Wireless80211))
                {
                    var networkInfo = new SystemNetworkWifiV1Device
                    {
                        Id = networkInterface.ToString(),
                        Enabled = networkInterface.Enabled,
                        ConnStatus = CalcNetworkConnStatus(networkInterface.IsConnected, networkInterface.IsConnectedToInternet),
                        MacAddress = networkInterface.MacAddress.Replace('-', ':').ToUpper(),
                        Dhcp = networkInterface.DHCPv4Enabled ? "enabled" : "disabled",
                        IpAddress = networkInterface.IPv4Address,
                        Subnet = networkInterface.IPv4SubnetMask,
                        SignalStrength = IonNetInterface.GetSignallevel(networkInterface.GetSignalQuality())
                    };
                    // If building a later interface throws, the entries already added stay in the
                    // list and the catch below only logs.
                    wifi.Interfaces.Add(networkInfo);
                }
            }
            catch
            {
                ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Warning,
                    "BranoZoService unable to update SystemNetworkWifiV1 properties.");
            }
        }
        #endregion [SystemNetworkWifiV1Capability Callbacks]

        #region [SystemPositioningV1Capability Callbacks]
        /// <summary>
        /// Only logs the new frequency. The update callback reads Desired.Frequency directly, so
        /// nothing needs to be stored here.
        /// </summary>
        private static void SystemPositioning_OnPropertyChanged(SystemPositioningV1Desired position)
        {
            ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Verbose, $"SystemPositioningV1 property changed.  Frequency = {position.Frequency}");
        }

        /// <summary>
        /// Chooses a position in three stages, where each later stage overrides the earlier one:
        /// state defaults to offline, then comes GPS data if GPS is supported or the system
        /// service's default coordinates if not, and finally fixed emulator values.
        /// </summary>
        private void SystemPositioning_OnPropertyUpdateNeeded(SystemPositioningV1Reported positioning)
        {
            try
            {
                positioning.Frequency = m_SystemPositioningCapability.Property.Desired.Frequency;
                positioning.State = "offline";

                if (m_GpsManager.IsGpsSupported)
                {
                    var gpsStatus = m_GpsManager.CurrentGpsStatus;
                    var gpsPosition = m_GpsManager.GpsPosition;

                    // Latitude, longitude and precision are still taken from the GPS manager when
                    // the status is not Online. Only State reflects the status.
                    positioning.State = (gpsStatus == GpsStatus.Online ? "online" : "offline");
                    positioning.Latitude = gpsPosition.Latitude;
                    positioning.Longitude = gpsPosition.Longitude;
                    positioning.Elevation = 0;
                    positioning.Precision = Convert.ToInt32(gpsPosition.Accuracy);
                }
                else
                {
                    positioning.State = "offline";
                    // Without GPS hardware the configured default coordinates are reported with
                    // precision 0 and state offline.
                    positioning.Latitude = m_SystemService.DefaultLatitudePosition;
                    positioning.Longitude = m_SystemService.DefaultLongitudePosition;
                    positioning.Elevation = 0;
                    positioning.Precision = 0;
                }

                // This check runs after the GPS branch so that on an emulator it overrides both
                // real and default values.
                if (ConfigurationSettings.GetInstance().IsEmulator)
                {
                    // m_PositionOffset is instance state that grows on every call, so the reported
                    // point drifts diagonally. On the first call latitude is 45.574258… − 0.001
                    // and longitude is −73.714470… + 0.001; on the second call both move by 0.002.
                    m_PositionOffset += 0.001;
                    positioning.State = "online";
                    positioning.Latitude = 45.574258173952513 - m_PositionOffset;
                    positioning.Longitude = -73.714470887887124 + m_PositionOffset;
                    positioning.Elevation = 0;
                    positioning.Precision = 5;
                }
            }
            catch
            {
                ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Warning,
                    "BranoZoService unable to update SystemPositioningV1 properties.");
            }
        }
        #endregion [SystemPositioningV1Capability Callbacks]

        #region [SystemPositioningStaticV1Capability Callbacks]
        private static void SystemPositioningStatic_OnPropertyChanged(SystemPositioningStaticV1Desired position)
        {
            ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Verbose, $"SystemPositioningStaticV1 property changed.  Frequency = {position.Frequency}");
        }

        /// <summary>
        /// Echoes the desired frequency, position and address straight back as reported values. No
        /// device data is read.
        /// </summary>
        private void SystemPositioningStatic_OnPropertyUpdateNeeded(SystemPositioningStaticV1Reported positioning)
        {
            try
            {
                positioning.Frequency = m_SystemPositioningStaticCapability.Property.Desired.Frequency;
                positioning.Position = m_SystemPositioningStaticCapability.Property.Desired.Position;
                positioning.Address = m_SystemPositioningStaticCapability.Property.Desired.Address;
            }
            catch
            {
                ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Warning,
                    "BranoZoService unable to update SystemPositioningStaticV1 properties.");
            }
        }
        #endregion [SystemPositioningStaticV1Capability Callbacks]

        #region [SystemResourcesV1Capability Callbacks]
        private static void SystemResources_OnPropertyChanged(SystemResourcesV1Desired resources)
        {
            ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Verbose, $"SystemResourcesV1 property changed.  Frequency = {resources.Frequency}");
        }

        private void SystemResources_OnPropertyUpdateNeeded(SystemResourcesV1Reported resources)
        {
            try
            {
                resources.Frequency = m_SystemResourcesCapability.Property.Desired.Frequency;
                resources.Resources.Clear();
                // Reports exactly three data points (CPU, GPU and memory averages), each keyed by
                // the name held in the matching m_Resource field.
                resources.Resources.Add(new SystemResourcesV1DataPoint(m_ResourceAvgCpu, m_SystemService.AverageCpuUsage));
                resources.Resources.Add(new SystemResourcesV1DataPoint(m_ResourceAvgGpu, m_SystemService.AverageGpuUsage));
                resources.Resources.Add(new SystemResourcesV1DataPoint(m_ResourceAvgMem, m_SystemService.AverageMemoryUsage));
            }
            catch
            {
                ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Warning,
                    "BranoZoService unable to update SystemResourcesV1 properties.");
            }
        }
        #endregion [SystemResourcesV1Capability Callbacks]

        #region [SystemStorageV2Capability Callbacks]
        private static void SystemStorageV2_OnPropertyChanged(SystemStorageV2Desired storage)
        {
            ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Verbose, $"SystemStorageV2 property changed.  Frequency = {storage.Frequency}");
        }

        /// <summary>
        /// StorageProfiles is parsed as records separated by '|' with fields separated by ';'.
        /// Field 0 is the id, 1 the name, 3 the total size, 4 the free size and 5 an enabled flag;
        /// field 2 is not read. For example, "d1;Data;x;1000;250;true" yields TotalSize 1000 and
        /// UsedSize 750.
        /// </summary>
        private void SystemStorageV2_OnPropertyUpdateNeeded(SystemStorageV2Reported storage)
        {
            try
            {
                storage.Storage.Clear();
                foreach (var profile in m_SystemService.StorageProfiles.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    var fields = profile.Split(';');

                    // Records with fewer than six fields or a false flag are skipped. A flag that
                    // Convert.ToBoolean cannot parse throws, which ends the whole update in the
                    // catch below.
                    if ((fields.Length <= 5) || !Convert.ToBoolean(fields[5]))
                    {
                        continue;
                    }

                    // Names are deduplicated: the first record with a given name wins and later
                    // ones are ignored.
                    if (storage.Storage.Any(d => d.Name == Convert.ToString(fields[1])))
                    {
                        continue;
                    }

                    var driveInfo = new Ion.Cloud.Client.Configuration.SystemStorageV2Storage
                    {
                        StorageId = Convert.ToString(fields[0]),
                        Name = Convert.ToString(fields[1]),
                        TotalSize = Convert.ToUInt64(fields[3]),
                        UsedSize = Convert.ToUInt64(fields[3]) - Convert.ToUInt64(fields[4])
                    };
                    storage.Storage.Add(driveInfo);
                }
            }
            catch
            {
                ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Warning,
                    "BranoZoService unable to update SystemStorageV2 properties.");
            }
        }
        #endregion [SystemStorageV2Capability Callbacks]

        #region [SystemTemperatureV1Capability Callbacks]
        private static void SystemTemperature_OnPropertyChanged(SystemTemperatureV1Desired temperature)
        {
            ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Verbose, $"SystemTemperatureV1 property changed.  Frequency = {temperature.Frequency}");
        }

        /// <summary>
        /// Sentinel values such as the −1024 used below fail this test, so a sensor that could not
        /// be read is simply left out of the report.
        /// </summary>
        private static bool IsValidTemperature(double temperature)
        {
            return temperature > -273d; // < -273 degree celcius means there is a system issue in reading temperature data.
        }

        /// <summary>
        /// The sensor list is cleared only when temperature is available. Otherwise the Sensors
        /// collection passed in is left untouched.
        /// </summary>
        private void SystemTemperature_OnPropertyUpdateNeeded(SystemTemperatureV1Reported temp)
        {
            try
            {
                temp.Frequency = m_SystemTemperatureCapability.Property.Desired.Frequency;

                if (m_SystemService.TemperatureAvailable())
                {
                    PropertyDescription propDescription = null;
                    double videoTemperature;

                    // The video sensor is read from the service manager's property description. A
                    // missing description or a conversion failure falls back to −1024, which
                    // IsValidTemperature rejects.
                    try
                    {
                        propDescription = ServiceManager.GetInstance().GetPropertyDescription("videoinput_1:0.sensor.temperature");
                        videoTemperature = Convert.ToDouble(propDescription != null ? propDescription.Value : -1024);
                    }
                    catch
                    {
                        videoTemperature = -1024d;
                    }

                    temp.Sensors.Clear();

                    if (m_SystemService.TemperatureAvailable())
                    {
                        var systemTemp = m_SystemService.Temperature;
                        if (IsValidTemperature(systemTemp))
                        {
                            temp.Sensors.Add(new SystemTemperatureV1Sensor(m_SensorSystem, systemTemp));
                        }
                    }

                    // The null check keeps the video sensor out when the property does not exist,
                    // even if the conversion produced a number.
                    if (propDescription != null && IsValidTemperature(videoTemperature))
                    {
                        temp.Sensors.Add(new SystemTemperatureV1Sensor(m_SensorVideo, videoTemperature));
                    }

                    // The battery temperature is read only inside the outer temperature-available
                    // block, so it is not reported on its own.
                    if (m_SystemService.BatteryInfoAvailable())
                    {
                        var batteryTemp = Convert.ToDouble(m_SystemService.BatteryTemperature);
                        if (IsValidTemperature(batteryTemp))
                        {
                            temp.Sensors.Add(new SystemTemperatureV1Sensor(m_SensorBattery, batteryTemp));
                        }
                    }
                }
            }
            catch
            {
                ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Warning,
                    "BranoZoService unable to update SystemTemperatureV1 properties.");
            }
        }
        #endregion [SystemTemperatureV1Capability Callbacks]

        #region [DeviceConfigurationTemplatesV1Capability Callbacks]
        /// <summary>
        /// Syncs the template directory with the desired list. It deletes files that match no
        /// desired Id_Etag prefix, downloads missing ones, records the desired order and applies
        /// the templates if anything changed. A new Etag for an existing Id therefore deletes the
        /// old file and downloads a fresh one.
        /// </summary>
        private void DeviceConfigTemplates_OnPropertyChanged(DeviceConfigurationTemplatesV1Desired configTemplates)
        {
            ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Verbose, $"DeviceConfigurationTemplatesV1 property changed.");

            var templateDirectory = EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid("CDC4AB22-F97D-4F1F-B804-8D84091FAE32"), true);

            try
            {
                // Files are matched by prefix because a download may append an extension taken
                // from a response header.
                var files = templateDirectory.GetFiles();
                foreach (var file in files)
                {
                    var foundItem = configTemplates.Items.Any(x => file.Name.StartsWith(x.Id + "_" + x.Etag));
                    if (!foundItem)
                    {
                        file.Delete();
                        // Any deletion marks the templates as changed, so
                        // ApplyConfigurationTemplates runs even if no download follows.
                        m_ConfigTemplatesChanged = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Error, $"DeviceConfigTemplates_OnPropertyChanged error.");
                ms_Logger.Log(TraceModule.IonPlatform, ex);
            }

            // Collects the desired Ids in order. The Id is added before the download, so a
            // template whose download fails still counts toward the order comparison.
            var templateList = new List<string>();
            foreach (var item in configTemplates.Items)
            {
                try
                {
                    string fileName = item.Id + "_" + item.Etag;
                    var foundFile = templateDirectory.GetFiles().Any(x => x.Name.StartsWith(fileName));
                    templateList.Add(item.Id);
                    if (!foundFile)
                    {
                        // The download is waited on synchronously, so this callback blocks until
                        // each missing template is fetched. A failure is logged per item and the
                        // loop carries on with the next template.
                        DownloadConfigurationTemplates(item, templateDirectory, fileName).GetAwaiter().GetResult();
                    }
                }
                catch (Exception ex)
                {
                    ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Error, $"DeviceConfigTemplates_OnPropertyChanged error.");
                    ms_Logger.Log(TraceModule.IonPlatform, ex);
                }
            }

            // A reordering alone, with the same files on disk, also counts as a change and
            // triggers a reapply.
            if (!Enumerable.SequenceEqual(templateList, m_TemplatesOrderList))
            {
                m_TemplatesOrderList = templateList;
                m_ConfigTemplatesChanged = true;
            }

            // The flag is not cleared here. DeviceConfigTemplates_OnPropertyUpdateNeeded clears it
            // after reporting, so repeated changes before the next report still lead to one
            // report.
            if (m_ConfigTemplatesChanged)
            {
                ApplyConfigurationTemplates(configTemplates);
            }
        }
        #endregion [DeviceConfigurationTemplatesV1Capability Callbacks]

        #region [SystemDisplayV1Capability Callbacks]
        private static void SystemDisplay_OnPropertyChanged(SystemDisplayV1Desired desired)
        {
            ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Verbose, $"SystemDisplayV1 property changed.  Frequency = {desired.Frequency}");
        }

        /// <summary>
        /// Produces one entry per display output. When m_DisplayManager is null the list is left
        /// empty rather than treated as an error.
        /// </summary>
        private void SystemDisplay_OnPropertyUpdateNeeded(SystemDisplayV1Reported reported)
        {
            try
            {
                reported.Frequency = m_SystemDisplayCapability.Property.Desired.Frequency;
                reported.Displays.Clear();

                if (m_DisplayManager != null)
                {
                    var outputList = m_DisplayManager.GetDisplayOutputs();

                    foreach (var item in outputList)
                    {
                        // DisplayOutputId is null for any output that is not a DataObject, because
                        // of the "as" cast with the null-conditional access.
                        var displayInfo = new SystemDisplayV1Display
                        {
                            DisplayOutputId = (item as DataObject)?.ComponentName,
                            Connected = item.Connected
                        };

                        reported.Displays.Add(displayInfo);
                    }
                }
            }
            catch
            {
                ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Warning,
                    "BranoZoService unable to update SystemDisplayV1 properties.");
            }
        }

        /// <summary>
        /// Downloads one template with a GET request that carries an If-Match header, then writes
        /// the body to a file named Id_Etag plus an optional extension. Non-OK responses and path
        /// checks throw, and the caller catches and logs them per item.
        /// </summary>
        private async static Task DownloadConfigurationTemplates(DeviceConfigurationTemplatesV1DesiredItem item, DirectoryInfo dirInfo,
            string fileName)
        {
            using (var client = new HttpClient())
            {
                var request = new HttpRequestMessage(HttpMethod.Get, item.Uri);
                // The Etag is sent quoted with a "0x" prefix, e.g. Etag "ABC" becomes "\"0xABC\"".
                request.Headers.IfMatch.ParseAdd("\"0x" + item.Etag + "\"");
                // ResponseHeadersRead lets the status be checked before the body is read, so the
                // body is streamed straight into the file.
                var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // If the response has a format header, its first value is lower-cased and
                    // appended as an extension, e.g. "t1_5" with format "JSON" becomes
                    // "t1_5.json".
                    var metaFormat = response.Headers.TryGetValues("x-ms-meta-Format", out var formatValues)
                        ? formatValues.FirstOrDefault()
                        : null;

                    if (!string.IsNullOrEmpty(metaFormat))
                    {
                        fileName = fileName + "." + metaFormat.ToLower();
                    }

                    string basePath = Path.GetFullPath(dirInfo.FullName);
                    // The trailing separator makes the prefix test below exact, so a sibling
                    // directory such as "templates2" cannot pass as being inside "templates".
                    if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        basePath += Path.DirectorySeparatorChar;
                    }

                    string filePath = Path.GetFullPath(Path.Combine(basePath, fileName));
                    // The file name comes from remote Id, Etag and header values. A name
                    // containing ".." that resolves outside the directory is rejected before any
                    // file is created.
                    if (!filePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new InvalidOperationException($"The template file name '{fileName}' resolves outside the template directory.");
                    }

                    // FileMode.Create overwrites an existing file with the same name.
                    // FileShare.None keeps other readers out until the copy completes.
                    using (var contentStream = await response.Content.ReadAsStreamAsync())
                    using (Stream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        await contentStream.CopyToAsync(fileStream);
                    }
                }
                else
                {
                    throw new HttpRequestException($"The request failed with the status code: {response.StatusCode}");
                }
            }
        }

        /// <summary>
        /// Reports the desired items (Id and Etag) only while the change flag is set, and leaves
        /// the reported object as it was otherwise. The reported list mirrors the desired list, not
        /// the files actually downloaded.
        /// </summary>
        private void DeviceConfigTemplates_OnPropertyUpdateNeeded(DeviceConfigurationTemplatesV1Reported configTemplates)
        {
            try
            {
                if (m_ConfigTemplatesChanged)
                {
                    configTemplates.Items.Clear();
                    foreach (var item in m_DeviceConfigTemplatesCapability.Property.Desired.Items)
                    {
                        configTemplates.Items.Add(new DeviceConfigurationTemplatesV1ReportedItem()
                        {
                            Id = item.Id,
                            Etag = item.Etag
                        });
                    }
                    // The flag is reset only after every item has been copied. If the loop throws,
                    // the flag stays set and the next update retries the report.
                    m_ConfigTemplatesChanged = false;
                }
            }
            catch (Exception ex)
            {
                ms_Logger.Log(TraceModule.IonPlatform, TraceLevel.Warning,
                    "BranoZoService unable to update DeviceConfigurationTemplatesV1 properties.");
                ms_Logger.Log(TraceModule.IonPlatform, ex);
            }
        }
        #endregion [DeviceConfigurationTemplatesV1Capability Callbacks]
    }
}
