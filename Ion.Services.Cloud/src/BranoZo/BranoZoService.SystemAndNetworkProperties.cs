/*
 * Builds the reported side of several cloud device-property capabilities (system, battery,
 * firmware, health, video sources, cellular and Ethernet) from board, system-service and
 * service-manager data, and logs changes to their desired side. Each update handler copies the
 * desired Frequency back into its reported object, then fills in current device data; any
 * exception is swallowed and logged, so a failed update leaves the reported object partly filled.
 * Firmware update status is kept in the shared m_FirmwareUpdateStatus object, guarded by
 * m_FirmwareUpdateStatusLock. InitFwUpdateStatus fills it by replaying the installer's last events
 * through UpdateFirmwareUpdateStatus, and the firmware update handler copies it into the report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using Azure.Storage;
using Azure.Storage.Blobs;
using Newtonsoft.Json;
using Ion.Framework;
using Ion.Framework.Service;
using Ion.FirmwareUpdate;
using Ion.Services.Core;
using Ion.Services.Core.Common;
using Ion.Cloud.Client.Capabilities;
using Ion.Cloud.Client.Capabilities.Properties.System;
using Ion.Cloud.Client.Capabilities.Properties.System.Media.Video;
using Ion.Cloud.Client.Capabilities.Properties.System.SystemFirmwareV1;
using Ion.Cloud.Client.Capabilities.Properties.System.SystemNetworkEthernetV1;
using Ion.Cloud.Client.Interfaces;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Services.Cloud.Common;
using Ion.Services.Media;

namespace Ion.Services.Cloud.BranoZo
{
	public partial class BranoZoService : BaseService, IBranoZo, IEventSubscribers, IDisposable, IAssetUploaderDiagnostics
	{
		// System

		private void System_OnPropertyUpdateNeeded(SystemV1Reported system)
		{
			try
			{
				// All board and version reads come before any assignment, so if one of them
				// throws, no field of the report is changed.
				BoardInfoString boardOem = new BoardInfoString();
				var boardVer = BoardInfoWrapper.GetBoardVersion();
				var imageVer = BoardInfoWrapper.GetImageVersion(new BoardInfoBoardCpuInfo());
				var firmwareVer = BoardInfoWrapper.GetFirmwareVersion();
				var productVer = BoardInfoWrapper.GetProductVersion();

				// The OEM name and board name are returned through ref structs; their value fields
				// are read further down.
				BoardInfoWrapper.GetOemName(ref boardOem);
				BoardInfoString boardName = new BoardInfoString();
				BoardInfoWrapper.GetBoardName(BoardInfoBoard.BOARD_INFO_BOARD_PARENT, ref boardName);

				system.Frequency = m_SystemCapability.Property.Desired.Frequency;
				system.OemCompany = boardOem.value;
				system.Model = m_SystemService.Model;
				system.ProductLine = m_SystemService.ProductLine;
				system.BoardName = boardName.value;
				system.SerialNum = m_SystemService.SerialNum;
				system.HwVer = boardVer.ToString();
				system.OsVer = Environment.OSVersion.Version.ToString();
				system.FwVer = firmwareVer.ToString();
				system.ImageVer = new IonVersion(imageVer).ToString();
				// Boot time is worked out as current UTC minus uptime, with a literal Z appended.
				// For example, at 12:00:00 UTC with 2 hours of uptime the result shows 10:00:00Z.
				system.BootTimeUtc = (DateTime.UtcNow - m_SystemService.UptimeSpan).ToString("yyyy-MM-ddTHH:mm:ssZ");
				system.TimeZone = m_SystemService.TimeZone;
				system.SecurityInitialized = AccessControlService.IsSecurityInitialized;
				system.CloudConnectionType = CloudConnectionType;
				system.CloudConnectionInterface = CloudConnectionInterface;
				system.ProductVer = productVer.ToString();
			}
			catch
			{
				// The exception itself is not logged; only this fixed message is written.
				ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_INFO, "BranoZoService unable to update SystemV1 properties.");
			}
		}

		// System.Battery

		private static void SystemBattery_OnPropertyChanged(SystemBatteryV1Desired battery)
		{
			ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_APPINFO, $"SystemBatteryV1 property changed.  Frequency = {battery.Frequency}");
		}

		private void SystemBattery_OnPropertyUpdateNeeded(SystemBatteryV1Reported battery)
		{
			try
			{
				// Frequency is set before the availability check, so it is reported even when no
				// battery data exists.
				battery.Frequency = m_SystemBatteryCapability.Property.Desired.Frequency;
				// When no battery info is available, the level, charging state and temperature are
				// left as they were and are not cleared.
				if (m_SystemService.BatteryInfoAvailable())
				{
					battery.BatteryLevel = Convert.ToInt32(m_SystemService.BatteryLevel);
					// The charging state is lowercased before it is reported.
					battery.BatteryChargingState = m_SystemService.BatteryStatus.ToLower();
					battery.BatteryTemperature = Convert.ToDouble(m_SystemService.BatteryTemperature);
				}
			}
			catch
			{
				ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_INFO, "BranoZoService unable to update SystemBatteryV1 properties.");
			}
		}

		// System.Firmware

		private void InitFwUpdateStatus()
		{
			// The lock is held for the whole replay so the status cannot be read halfway through.
			// UpdateFirmwareUpdateStatus takes the same lock again, which works because C# locks
			// can be re-entered by the same thread.
			lock (m_FirmwareUpdateStatusLock)
			{
				var events = FirmwareInstaller.GetInstance().LastUpgradeEvents;

				// Events are applied in order, so the last event decides the final Status, Code
				// and Version.
				foreach (var fwEvent in events)
				{
					this.UpdateFirmwareUpdateStatus(fwEvent.EventTopic, fwEvent.Timestamp, fwEvent.Args);
				}
			}
		}

		private void UpdateFirmwareUpdateStatus(string eventTopic, DateTime timestamp, Dictionary<string, object> args)
		{
			try
			{
				lock (m_FirmwareUpdateStatusLock)
				{
					var fw = m_FirmwareUpdateStatus;
					// The arguments are turned into strings, and null values stay null. A null
					// args throws here and ends up in the catch below with the status unchanged.
					Dictionary<string, string> eventArgs = args.ToDictionary(kvp => kvp.Key, kvp => kvp.Value?.ToString());

					// LastUpdated is set before the topic is matched, so an unrecognised topic
					// still moves the timestamp while leaving the other fields alone.
					fw.LastUpdated = timestamp;

					// The Started topics clear Version, so a version from an earlier run is not
					// shown during a new download or install.
					if (eventTopic == "System/FirmwareAcquisitionStarted")
					{
						fw.Status = SystemFirmwareV1FirmwareUpdateStatus.Downloading;
						fw.ExecutionDetail.Code = "FirmwareAcquisitionStarted";
						fw.Version = string.Empty;
						UpdateParams(fw.ExecutionDetail.Params, eventArgs);
					}
					else if (eventTopic == "System/FirmwareAcquisitionProgress")
					{
						fw.Status = SystemFirmwareV1FirmwareUpdateStatus.Downloading;
						fw.ExecutionDetail.Code = "FirmwareAcquisitionProgress";
						UpdateParams(fw.ExecutionDetail.Params, eventArgs);
					}
					else if (eventTopic == "System/FirmwareAcquisitionCompleted")
					{
						fw.Status = SystemFirmwareV1FirmwareUpdateStatus.Downloading;
						fw.ExecutionDetail.Code = "FirmwareAcquisitionCompleted";
						UpdateParams(fw.ExecutionDetail.Params, eventArgs);
					}
					else if (eventTopic == "System/FirmwareAcquisitionFailed")
					{
						// The Failed topics change only Status and keep the Code and Params of the
						// last progress event.
						fw.Status = SystemFirmwareV1FirmwareUpdateStatus.DownloadFailed;
					}
					else if (eventTopic == "System/FirmwareUpgradeStarted")
					{
						fw.Status = SystemFirmwareV1FirmwareUpdateStatus.Installing;
						fw.ExecutionDetail.Code = "FirmwareUpgradeStarted";
						fw.Version = string.Empty;
						UpdateParams(fw.ExecutionDetail.Params, eventArgs);
					}
					else if (eventTopic == "System/FirmwareUpgradeProgress")
					{
						// Reads the raw args rather than eventArgs because the code must keep its
						// original type for Enum.ToObject. A missing "code" key throws and is
						// logged by the catch.
						BaseFirmwareArchive.FirmwareInstallCode codeVal = (BaseFirmwareArchive.FirmwareInstallCode)Enum.ToObject(typeof(BaseFirmwareArchive.FirmwareInstallCode), args["code"]);
						var supplements = args["supplementvalues"] as IEnumerable<BaseFirmwareArchive.FwSupplementInfo>;
						// Supplements are keyed by the name of their code. If the value is not
						// that enumerable type, an empty map is used instead, so later steps still
						// have something to work with.
						Dictionary<string, string> supplementValues = supplements?.ToDictionary(info => info.Code.ToString(), info => info.Value?.ToString()) ?? new Dictionary<string, string>();

						switch (codeVal)
						{
							case BaseFirmwareArchive.FirmwareInstallCode.FileCopyStarted:
								// The percentage is added under "Percent", and Add throws if a
								// supplement already uses that key.
								supplementValues.Add("Percent", args["percent"]?.ToString());
								fw.Status = SystemFirmwareV1FirmwareUpdateStatus.Installing;
								fw.ExecutionDetail.Code = codeVal.ToString();
								UpdateParams(fw.ExecutionDetail.Params, supplementValues);
								break;

							case BaseFirmwareArchive.FirmwareInstallCode.FirmwareInfo:
								fw.Status = SystemFirmwareV1FirmwareUpdateStatus.Installing;
								// A missing FirmwareInfoVersion supplement throws here after
								// Status has already been set to Installing, so Version and Code
								// keep their old values.
								fw.Version = supplementValues[BaseFirmwareArchive.FirmwareInstallCode.FirmwareInfoVersion.ToString()];
								fw.ExecutionDetail.Code = codeVal.ToString();
								UpdateParams(fw.ExecutionDetail.Params, supplementValues);
								break;

							// A copy failure marks the install as failed and keeps the earlier
							// Code and Params.
							case BaseFirmwareArchive.FirmwareInstallCode.FileCopyFailed:
								fw.Status = SystemFirmwareV1FirmwareUpdateStatus.InstallationFailed;
								break;

							default:
								fw.Status = SystemFirmwareV1FirmwareUpdateStatus.Installing;
								fw.ExecutionDetail.Code = codeVal.ToString();
								UpdateParams(fw.ExecutionDetail.Params, supplementValues);
								break;
						}
					}
					else if (eventTopic == "System/FirmwareUpgradeCompleted")
					{
						fw.Status = SystemFirmwareV1FirmwareUpdateStatus.InstallationSuccess;
						// Status is set before the version is read, so a missing "version" key
						// still reports success while Version and Code stay unchanged.
						fw.Version = eventArgs["version"];
						fw.ExecutionDetail.Code = "FirmwareUpgradeCompleted";
						UpdateParams(fw.ExecutionDetail.Params, eventArgs);
					}
					else if (eventTopic == "System/FirmwareUpgradeFailed")
					{
						fw.Status = SystemFirmwareV1FirmwareUpdateStatus.InstallationFailed;
					}
				}
			}
			catch (Exception e)
			{
				ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_APPINFO, "Error updating firmware update status " + eventTopic + ": " + e.Message);
			}
		}

		/// <summary>
		/// Keys already present are kept but set to null, and the new entries are then written over
		/// them. For example, current {a:1, b:2} with new {b:3, c:4} becomes {a:null, b:3, c:4}.
		/// </summary>
		private static void UpdateParams(Dictionary<string, string> currentParams, Dictionary<string, string> newParams)
		{
			// ToList takes a copy of the keys first, because changing a dictionary while
			// enumerating its Keys collection throws.
			foreach (var key in currentParams.Keys.ToList())
			{
				currentParams[key] = null;
			}

			foreach (var kvp in newParams)
			{
				currentParams[kvp.Key] = kvp.Value;
			}
		}

		private static void SystemFirmware_OnPropertyChanged(SystemFirmwareV1Desired firmware)
		{
			ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_APPINFO, $"SystemFirmwareV2 property changed.  Frequency = {firmware.Frequency}");
		}

		private void SystemFirmware_OnPropertyUpdateNeeded(SystemFirmwareV1Reported firmware)
		{
			try
			{
				var firmwareVer = BoardInfoWrapper.GetFirmwareVersion();
				var firmwareBuild = BoardInfoWrapper.GetFirmwareBuild();

				firmware.Frequency = m_SystemFirmwareCapability.Property.Desired.Frequency;
				// The install time comes from a service-manager property. If the property is
				// absent, the date is reported as null instead of keeping a stale value.
				var installDate = m_SvcMgr.GetPropertyDescription("system.firmwareupdatedatetime");
				if (installDate != null)
				{
					firmware.InstallationDateUtc = Convert.ToDateTime(installDate.Value);
				}
				else
				{
					firmware.InstallationDateUtc = null;
				}

				firmware.Version = firmwareVer.ToString();
				firmware.Build = firmwareBuild.ToString();
				// The report takes the shared firmware update status object that
				// UpdateFirmwareUpdateStatus maintains.
				firmware.FirmwareUpdate = m_FirmwareUpdateStatus;
			}
			catch
			{
				ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_INFO, "BranoZoService unable to update SystemFirmwareV2 properties.");
			}
		}

		// System.Health

		private static void SystemHealth_OnPropertyChanged(SystemHealthV1Desired health)
		{
			ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_APPINFO, $"SystemHealthV1 property changed.  Frequency = {health.Frequency}");
		}

		private void SystemHealth_OnPropertyUpdateNeeded(SystemHealthV1Reported health)
		{
			try
			{
				health.Frequency = m_SystemHealthCapability.Property.Desired.Frequency;
				// Messages are rebuilt from scratch on each update, so conditions that have
				// cleared disappear from the report.
				health.Messages.Clear();

				HealthCondition condition = m_HealthCheckManager.CurrentHealthCondition(HealthCheckManager.ALL_HEALTH_COND_LIST);
				// The critical check comes first, so at most one of the critical and warning
				// messages is added. Conditions below Defcon_2 add neither.
				if (condition >= HealthCondition.Defcon_0)
				{
					health.Messages.Add(new SystemHealthV1ConditionCriticalMessage());
				}
				else if (condition >= HealthCondition.Defcon_2)
				{
					health.Messages.Add(new SystemHealthV1ConditionWarningMessage());
				}

				// Each error code is checked separately, so one update can report several
				// different messages.
				var errorCodes = m_HealthCheckManager.GetAllErrorCodesAndInfo();
				foreach (var errorDetail in errorCodes)
				{
					if (errorDetail.Key == HealthCheckErrorCode.invalid_renderer)
					{
						health.Messages.Add(new SystemHealthV1RenderedUselessMessage());
					}
					if (errorDetail.Key == HealthCheckErrorCode.failed_storage_write)
					{
						health.Messages.Add(new SystemHealthV1StorageFullMessage());
					}
					if (errorDetail.Key == HealthCheckErrorCode.invalid_data_format)
					{
						// Only the bare file name of the error detail is reported as the
						// configuration section. For example, "/data/cfg/network.xml" becomes
						// "network".
						var configSection = Path.GetFileNameWithoutExtension(errorDetail.Value);
						var corruptedConfigMessage = new SystemHealthV1ConfigurationCorruptedMessage
						{
							MessageParameters = new SystemHealthV1ConfigurationCorruptedMessageParams
							{ ConfigurationSection = configSection }
						};
						health.Messages.Add(corruptedConfigMessage);
					}
				}
			}
			catch
			{
				ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_INFO, "BranoZoService unable to update SystemHealthV1 properties.");
			}
		}

		// System.Media.Video.Sources

		private static void SystemMediaVideoSources_OnPropertyChanged(SystemMediaVideoSourcesV1Desired desired)
		{
			ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_APPINFO, $"SystemMediaVideoSourcesV1 property changed.  Frequency = {desired.Frequency}");
		}

		private void SystemMediaVideoSources_OnPropertyUpdateNeeded(SystemMediaVideoSourcesV1Reported reported)
		{
			try
			{
				reported.Frequency = m_SystemMediaVideoSourcesCapability.Property.Desired.Frequency;
				// The maximum is set only when the property holds an int. Otherwise the previous
				// MaxVideoSources is kept.
				var maxVideoSourcesDesc = m_SvcMgr.GetPropertyDescription("devicemanager.maxdevicecount")?.Value;
				if (maxVideoSourcesDesc is int m)
				{
					reported.MaxVideoSources = m;
				}

				// The list is cleared and refilled from the video server, so sources that were
				// removed do not linger.
				reported.VideoSources.Clear();
				reported.VideoSources.AddRange(m_VideoServer.VideoSources);
			}
			catch
			{
				ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_INFO, "BranoZoService unable to update SystemMediaVideoSourcesV1 properties.");
			}
		}

		// System.Network.Cellular

		private static void SystemNetworkCellular_OnPropertyChanged(SystemNetworkCellularV2Desired cellular)
		{
			ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_APPINFO, $"SystemNetworkCellularV2 property changed.  Frequency = {cellular.Frequency}");
		}

		private void SystemNetworkCellular_OnPropertyUpdateNeeded(SystemNetworkCellularV2Reported cellular)
		{
			try
			{
				cellular.Frequency = m_SystemNetworkCellularCapability.Property.Desired.Frequency;
				// Interfaces are cleared before the lookup, so if there is no cellular interface
				// or the lookup throws, an empty list is reported.
				cellular.Interfaces.Clear();

				var cellIfList = m_SystemService.GetNetworkInterfaces().Where(x => x is INetworkCellularInterface).Cast<INetworkCellularInterface>();
				// Only the first cellular interface is reported, even if more than one exists.
				var cellIf = cellIfList?.FirstOrDefault();
				if (cellIf != null)
				{
					var cellularInterface = new SystemNetworkCellularV2Device
					{
						Id = cellIf?.ToString() ?? "system.cellular",
						Enabled = cellIf?.Enabled ?? false,
						Operator = cellIf.Operator,
						ConnStatus = CalcNetworkConnStatus(cellIf?.IsConnected ?? false, cellIf?.IsConnectedToInternet ?? false),
						SignalStrength = cellIf != null ? IonNetInterface.GetSignallevel(cellIf.GetSignalQuality()) : 0,
						Type = cellIf.CellType.ToString()
					};

					// The SIM entries are found as sub-components of "system" that match "sim_".
					// Each field is read from a property named "system.<sim>.<field>".
					var subComponentNames = m_SvcMgr.GetPropertySubComponentNames("system", "sim_", true);
					foreach (var sim in subComponentNames)
					{
						var simInfo = new SystemNetworkCellularV1Sim();
						var imei = m_SvcMgr.GetPropertyDescription("system." + sim + ".imei")?.Value as string;
						// Each SIM field is set only when its property exists and holds the
						// expected type. Otherwise that field keeps the default of a new
						// SystemNetworkCellularV1Sim.
						if (imei != null)
						{
							simInfo.Imei = imei;
						}
						var iccid = m_SvcMgr.GetPropertyDescription("system." + sim + ".simnumber")?.Value as string;
						if (iccid != null)
						{
							simInfo.Iccid = iccid;
						}
						var simState = m_SvcMgr.GetPropertyDescription("system." + sim + ".state")?.Value;
						if (simState is SimState ss)
						{
							simInfo.State = ss.ToString();
						}
						var dataState = m_SvcMgr.GetPropertyDescription("system." + sim + ".datastate")?.Value;
						if (dataState is DataState ds)
						{
							simInfo.DataState = ds.ToString();
						}
						var carrier = m_SvcMgr.GetPropertyDescription("system." + sim + ".carrier")?.Value as string;
						if (carrier != null)
						{
							simInfo.Carrier = carrier;
						}
						var dataEnabled = m_SvcMgr.GetPropertyDescription("system." + sim + ".dataenabled")?.Value;
						if (dataEnabled is bool bo)
						{
							simInfo.DataEnabled = bo;
						}
						var roamingEnabled = m_SvcMgr.GetPropertyDescription("system." + sim + ".dataroamingenabled")?.Value;
						if (roamingEnabled is bool bool1)
						{
							simInfo.RoamingEnabled = bool1;
						}

						// Each SIM is stored under its sub-component name.
						cellularInterface.Sims.Add(sim, simInfo);
					}

					// The interface is added only after all SIMs are read, so an exception while
					// reading a SIM leaves the interface list empty.
					cellular.Interfaces.Add(cellularInterface);
				}
			}
			catch
			{
				ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_INFO, "BranoZoService unable to update SystemNetworkCellularV2 properties.");
			}
		}

		// System.Network.Ethernet

		private static void SystemNetworkEthernet_OnPropertyChanged(SystemNetworkEthernetV1Desired eth)
		{
			ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_APPINFO, $"SystemNetworkEthernetV1 property changed.  Frequency = {eth.Frequency}");
		}

		private void SystemNetworkEthernet_OnPropertyUpdateNeeded(SystemNetworkEthernetV1Reported eth)
		{
			try
			{
				eth.Frequency = m_SystemNetworkEthernetCapability.Property.Desired.Frequency;
				eth.Interfaces.Clear();

				// Every interface whose type is Ethernet is reported, in the order the system
				// service returns them.
				foreach (var ethIf in m_SystemService.GetNetworkInterfaces().Where(x => x.InterfaceType == NetworkInterfaceType.Ethernet))
				{
					// The MAC is changed from dash-separated to colon-separated upper case, so
					// "aa-bb-cc-dd-ee-ff" becomes "AA:BB:CC:DD:EE:FF". DHCP is reported as the
					// string "enabled" or "disabled".
					var ethernetInterface = new SystemNetworkEthernetV1Device
					{
						Id = ethIf.ToString(),
						Enabled = ethIf.Enabled,
						ConnStatus = CalcNetworkConnStatus(ethIf.IsConnected, ethIf.IsConnectedToInternet),
						MacAddress = ethIf.MacAddress.Replace('-', ':').ToUpper(),
						Dhcp = ethIf.DHCPv4Enabled ? "enabled" : "disabled",
						IpAddress = ethIf.IPv4Address,
						Subnet = ethIf.IPv4SubnetMask
					};

					// An exception on any interface stops the loop, so only the interfaces before
					// it stay in the report.
					eth.Interfaces.Add(ethernetInterface);
				}
			}
			catch
			{
				ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_INFO, "BranoZoService unable to update SystemNetworkEthernetV1 properties.");
			}
		}

		// System.Network.Wifi

		private static void SystemNetworkWifi_OnPropertyChanged(SystemNetworkWifiV1Desired wifi)
		{
			// A change to the desired Wi-Fi property is only logged, with its Frequency.
			ms_Logger.Log(TraceModule.TRACEMODULE_IONCORESERVICES, TraceLevel.TRACELEVEL_APPINFO, $"SystemNetworkWifiV1 property changed.  Frequency = {wifi.Frequency}");
		}
	}
}
