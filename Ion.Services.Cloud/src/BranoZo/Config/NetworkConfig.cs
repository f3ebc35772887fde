/*
 * Maps the device's network settings between the service manager's property store and the cloud
 * SystemNetworkConfigurationV1 model. Reading rediscovers the "networkinterface_" sub-components
 * of "system" and builds one config object per Ethernet or Wi-Fi interface, at most one
 * access-point config and at most one cellular config. It then fills each section through
 * ParamMapper pairs of a property key and a model path. Writing walks each non-null section of the
 * incoming model and collects PropertyInfo entries from the same mappers and interface configs. It
 * saves them in one batch under a listener binding placed in the call context, then returns a
 * fresh read. A pool thread later runs the binding's completion callback, and cached mappers whose
 * properties have settled are cleared.
 */
using Ion.Cloud.Client.Configuration;
using Ion.Cloud.Client.Configuration.Network;
using Ion.Cloud.Client.Interfaces;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Services.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Services.Cloud.BranoZo.Config.Param;
using Ion.Framework;
using Ion.Framework.Service;
using System.Net;
using System.Net.NetworkInformation;

namespace Ion.Services.Cloud.BranoZo.Config
{
	internal class NetworkConfig : BaseConfig<SystemNetworkConfigurationV1>
	{
		private readonly ILogger m_Logger = IonLogger.GetInstance();

		/// <summary>
		/// Wait in milliseconds (2000, so two seconds) that FinalizeSetConfig sleeps before calling
		/// the completion callback.
		/// </summary>
		private readonly int m_FinalizeSetConfigDelay = 2000;

		/// <summary>
		/// Attached to the first wireless interface that exposes an accesspoint property; stays
		/// null when none does.
		/// </summary>
		private ApModeConfig m_ApModeConfig;

		/// <summary>
		/// Sub-component names found under "system" with the "networkinterface_" prefix, replaced
		/// on each refresh.
		/// </summary>
		private List<string> m_InterfaceNames = new List<string>();

		private List<EthernetConfig> m_EthernetConfigs = new List<EthernetConfig>();

		private List<WifiConfig> m_WifiConfigs = new List<WifiConfig>();

		private List<CellularConfig> m_CellularConfigs = new List<CellularConfig>();

		private ParamMapper m_Hostname;

		private ParamMapper m_RtspPort;

		private ParamMapper m_HttpsEnabled;

		private ParamMapper m_HttpEnabled;

		private ParamMapper m_HttpPort;

		private ParamMapper m_HttpsPort;

		private ParamMapper m_DiscoveryEnabled;

		internal NetworkConfig()
		{
			// Each mapper pairs a service property key with a dotted path in the cloud model, for
			// example "webserver.sslport" with "http.httpsPort".
			m_Hostname = new ParamMapper("system.hostname", "hostname");
			m_RtspPort = new ParamMapper("rtspserver.port", "rtsp.rtspPort");
			m_HttpsEnabled = new ParamMapper("webserver.usehttps", "http.httpsEnabled");
			m_HttpPort = new ParamMapper("webserver.port", "http.httpPort");
			m_HttpsPort = new ParamMapper("webserver.sslport", "http.httpsPort");
			m_DiscoveryEnabled = new ParamMapper("system.discoveryenabled", "onvif.discoveryEnabled");
			m_HttpEnabled = new AcceptHttpsonlyParamMapper();

			// Interfaces are discovered here too, so that SetConfig can match interface Ids even
			// before the first GetConfig.
			RefreshNetworkInterface();
		}

		/// <summary>
		/// Builds new lists locally and assigns the fields only at the end, so a throw part-way
		/// leaves the previous lists in place. Model ids are indexed per type in discovery order:
		/// Ethernet, Wi-Fi, Ethernet gives "interfaces.ethernet[0]", "interfaces.wifi[0]",
		/// "interfaces.ethernet[1]". Interfaces with no type property or any other type are
		/// skipped.
		/// </summary>
		private void RefreshNetworkInterface()
		{
			m_InterfaceNames = m_ServiceManager.GetPropertySubComponentNames("system", "networkinterface_", true);
			var ethernetConfigs = new List<EthernetConfig>();
			var wifiConfigs = new List<WifiConfig>();
			ApModeConfig apModeConfig = m_ApModeConfig;
			List<CellularConfig> cellularConfigs = new List<CellularConfig>();

			foreach (var ifName in m_InterfaceNames)
			{
				var ifType = m_ServiceManager.GetPropertyDescription($"system.{ifName}.type")?.Value?.ToString();
				// The type property is compared with .NET NetworkInterfaceType names, such as
				// "Ethernet" and "Wireless80211".
				if (ifType != null && ifType.Equals(NetworkInterfaceType.Ethernet.ToString()))
				{
					var networkInterfaceId = $"interfaces.ethernet[{ethernetConfigs.Count}]";
					ethernetConfigs.Add(new EthernetConfig(ifName, networkInterfaceId));
				}
				else if (ifType != null && ifType.Equals(NetworkInterfaceType.Wireless80211.ToString()))
				{
					var networkInterfaceId = $"interfaces.wifi[{wifiConfigs.Count}]";
					wifiConfigs.Add(new WifiConfig(ifName, networkInterfaceId));
					// apModeConfig starts from the current field and is only replaced while null,
					// so an existing access-point config is kept across refreshes.
					if (apModeConfig == null && m_ServiceManager.GetPropertyDescription($"system.{ifName}.accesspoint") != null)
					{
						apModeConfig = new ApModeConfig(ifName);
					}
				}
			}

			// Cellular
			if (m_ServiceManager.GetPropertyDescription("system.cellular.enabled") != null)
			{
				cellularConfigs.Add(new CellularConfig());
			}

			m_EthernetConfigs = ethernetConfigs;
			m_WifiConfigs = wifiConfigs;
			m_CellularConfigs = cellularConfigs;
			m_ApModeConfig = apModeConfig;
		}

		/// <summary>
		/// Drops the cached values held by each Ethernet and Wi-Fi config, so their next reads are
		/// not served from cache.
		/// </summary>
		public void ClearCache()
		{
			foreach (EthernetConfig config in m_EthernetConfigs)
			{
				config.ClearCache();
			}

			foreach (WifiConfig config in m_WifiConfigs)
			{
				config?.ClearCache();
			}
		}

		internal override SystemNetworkConfigurationV1 GetConfig()
		{
			// Refreshing first makes interfaces added or removed since the last call show up in
			// this snapshot.
			RefreshNetworkInterface();
			return new SystemNetworkConfigurationV1
			{
				Hostname		= m_Hostname.GetConfigurationParam(),
				Http			= GetHttp(),
				Rtsp			= GetRtsp(),
				Onvif			= GetOnvif(),
				Interfaces		= GetInterfaces(),
				AccessPointMode = GetAccessPointMode(),
			};
		}

		private SystemNetworkConfigurationV1AccessPointMode GetAccessPointMode()
		{
			// Null when no wireless interface exposes an access point.
			return m_ApModeConfig?.GetConfiguration();
		}

		private SystemNetworkConfigurationV1Interfaces GetInterfaces()
		{
			return new SystemNetworkConfigurationV1Interfaces
			{
				Ethernet = GetEthernet(),
				Wifi = GetWifi(),
				Cellular = GetCellular(),
			};
		}

		private List<SystemNetworkConfigurationV1Wifi> GetWifi()
		{
			// Returns an empty list rather than null when no interface of this type was found; the
			// same holds for Ethernet and cellular below.
			return m_WifiConfigs.Any() ? m_WifiConfigs.Select(cfg => cfg.GetConfiguration()).ToList() : new List<SystemNetworkConfigurationV1Wifi>();
		}

		private List<SystemNetworkConfigurationV1Ethernet> GetEthernet()
		{
			return m_EthernetConfigs.Any() ? m_EthernetConfigs.Select(cfg => cfg.GetConfiguration()).ToList() : new List<SystemNetworkConfigurationV1Ethernet>();
		}

		private List<SystemNetworkConfigurationV1Cellular> GetCellular()
		{
			return m_CellularConfigs.Any() ? m_CellularConfigs.Select(cfg => cfg.GetConfiguration()).ToList() : new List<SystemNetworkConfigurationV1Cellular>();
		}

		private SystemNetworkConfigurationV1Onvif GetOnvif()
		{
			return new SystemNetworkConfigurationV1Onvif
			{
				DiscoveryEnabled = m_DiscoveryEnabled.GetConfigurationParam()
			};
		}

		private SystemNetworkConfigurationV1Rtsp GetRtsp()
		{
			var rtsp = new SystemNetworkConfigurationV1Rtsp
			{
				RtspPort = m_RtspPort.GetConfigurationParam()
			};

			// The Rtsp section is left out (null) when the port parameter reads as null.
			return rtsp.RtspPort == null ? null : rtsp;
		}

		private SystemNetworkConfigurationV1Http GetHttp()
		{
			var httpEnabled = m_HttpEnabled.GetConfigurationParam();
			var httpsEnabled = m_HttpsEnabled.GetConfigurationParam();
			var httpPort = m_HttpPort.GetConfigurationParam();
			var httpsPort = m_HttpsPort.GetConfigurationParam();

			// The Http section is null only when all four parameters are null; otherwise each null
			// stays as it is.
			return httpEnabled == null && httpsEnabled == null && httpPort == null && httpsPort == null ? null :
				new SystemNetworkConfigurationV1Http
				{
					HttpEnabled = httpEnabled,
					HttpsEnabled = httpsEnabled,
					HttpPort = httpPort,
					HttpsPort = httpsPort
				};
		}

		/// <summary>
		/// Only non-null sections contribute properties, and all of them are saved together in one
		/// call. Interface entries whose Id matches no discovered interface are ignored. The result
		/// is a fresh GetConfig, not an echo of the input.
		/// </summary>
		internal override Ion.Cloud.Client.Configuration.Network.SystemNetworkConfigurationV1 SetConfig(Ion.Cloud.Client.Configuration.Network.SystemNetworkConfigurationV1 cfg, List<IContextMessage> messages)
		{
			List<PropertyInfo> propertiesInfo = new List<PropertyInfo>();

			if (cfg.Hostname != null)
			{
				propertiesInfo.Add(m_Hostname.GenerateNewProperty(cfg.Hostname));
			}

			if (cfg?.Http != null)
			{
				SetHttp(cfg?.Http, propertiesInfo);
			}

			if (cfg?.Rtsp != null)
			{
				SetRtsp(cfg?.Rtsp, propertiesInfo);
			}

			if (cfg?.Onvif != null)
			{
				SetOnvif(cfg?.Onvif, propertiesInfo);
			}

			if (cfg?.Interfaces != null)
			{
				SetInterfaces(cfg?.Interfaces, propertiesInfo);
			}

			if (cfg?.AccessPointMode != null)
			{
				SetAccessPointMode(cfg?.AccessPointMode, propertiesInfo);
			}

			SetAndSaveProperties(propertiesInfo, messages);

			return GetConfig();
		}

		/// <summary>
		/// Puts a ListenerBindingInfo in the call context under "tid" while the base save runs. The
		/// finally block removes the entry even when the save throws, so it does not stay in the
		/// context for later calls.
		/// </summary>
		protected override void SetAndSaveProperties(List<PropertyInfo> propertiesInfo, List<IContextMessage> messages)
		{
			ListenerBindingInfo lbi;
			try
			{
				// Binds to IPAddress.Any with both ports zero and no module provider.
				lbi = new ListenerBindingInfo(IPAddress.Any, 0, 0);
				lbi.ModuleProvider = ListenerModuleProvider.None;

				AltetixCallContext.GetInstance()["tid"] = lbi;

				base.SetAndSaveProperties(propertiesInfo, messages);

				var tm = ThreadManager.GetInstance();
				// The lambda captures lbi itself, so the callback can still reach the binding
				// after "tid" has been removed from the context.
				tm.GetPoolThread(tm.SystemThreadPoolId, "ResetConfiguration", () => { FinalizeSetConfig(lbi); }, true);
				// Clears the cache only for CachedParamMapper entries that have no description or
				// whose status is neither inprogress nor rebootrequired. Changes still pending
				// keep their cached value.
				foreach (var mapper in propertiesInfo.Where(kv => kv.PropertyDescription == null || kv.PropertyDescription.Status != AttributeStatus.inprogress && kv.PropertyDescription.Status != AttributeStatus.rebootrequired && kv.PropertyDescription.Status != AttributeStatus.inprogress).Select(kv => kv.ParamMapper as CachedParamMapper).Where(mapper => mapper != null))
				{
					mapper.ClearCache();
				}
			}
			finally
			{
				if (AltetixCallContext.GetInstance()["tid"] != null)
					AltetixCallContext.GetInstance().Remove("tid");
			}
		}

		/// <summary>
		/// Runs on a pool thread and acts only when CallComplete has been set. After the delay it
		/// calls the callback. Any exception is logged and swallowed, because no caller is waiting
		/// on this thread.
		/// </summary>
		private void FinalizeSetConfig(ListenerBindingInfo lbi)
		{
			try
			{
				if (lbi.CallComplete != null)
				{
					System.Threading.Thread.Sleep(m_FinalizeSetConfigDelay);
					lbi?.CallComplete();
				}
			}
			catch
			{
				m_Logger.Log(TraceModule.Cloud, TraceLevel.Error, "FinalizeSetConfig : Unreported Errors Occurred.");
			}
		}

		private void SetAccessPointMode(SystemNetworkConfigurationV1AccessPointMode accessPointMode, List<PropertyInfo> propertiesInfo)
		{
			// Does nothing when no access-point config was discovered.
			m_ApModeConfig?.SetConfig(accessPointMode, propertiesInfo);
		}

		/// <summary>
		/// Each incoming entry is matched by Id, which is "system.&lt;interface name&gt;". Entries
		/// with a missing or unknown Id are skipped without a message.
		/// </summary>
		private void SetInterfaces(SystemNetworkConfigurationV1Interfaces interfaces, List<PropertyInfo> propertiesInfo)
		{
			if (interfaces?.Ethernet != null)
			{
				foreach (var eth in interfaces?.Ethernet)
				{
					var ethCfg = m_EthernetConfigs.FirstOrDefault(cfg => cfg.Id == eth.Id?.Value);
					if (ethCfg != null) ethCfg.SetConfig(eth, propertiesInfo);
				}
			}

			if (interfaces?.Wifi != null)
			{
				foreach (var wifi in interfaces?.Wifi)
				{
					var wifiCfg = m_WifiConfigs.FirstOrDefault(cfg => cfg.Id == wifi.Id?.Value);
					if (wifiCfg != null) wifiCfg.SetConfig(wifi, propertiesInfo);
				}
			}

			if (interfaces?.Cellular != null)
			{
				foreach (var cellular in interfaces?.Cellular)
				{
					var cellCfg = m_CellularConfigs.FirstOrDefault(cfg => cfg.Id == cellular.Id?.Value);
					if (cellCfg != null) cellCfg.SetConfig(cellular, propertiesInfo);
				}
			}
		}

		private void SetOnvif(SystemNetworkConfigurationV1Onvif onvif, List<PropertyInfo> propertiesInfo)
		{
			if (onvif?.DiscoveryEnabled != null)
			{
				propertiesInfo.Add(m_DiscoveryEnabled.GenerateNewProperty(onvif?.DiscoveryEnabled));
			}
		}

		private void SetRtsp(SystemNetworkConfigurationV1Rtsp rtsp, List<PropertyInfo> propertiesInfo)
		{
			if (rtsp?.RtspPort != null)
			{
				propertiesInfo.Add(m_RtspPort.GenerateNewProperty(rtsp?.RtspPort));
			}
		}

		private void SetHttp(SystemNetworkConfigurationV1Http http, List<PropertyInfo> propertiesInfo)
		{
			// Each of the four fields is handled on its own, so a partial Http section changes
			// only the properties it carries.
			if (http?.HttpEnabled != null)
			{
				propertiesInfo.Add(m_HttpEnabled.GenerateNewProperty(http?.HttpEnabled));
			}

			if (http?.HttpsEnabled != null)
			{
				propertiesInfo.Add(m_HttpsEnabled.GenerateNewProperty(http?.HttpsEnabled));
			}

			if (http?.HttpPort != null)
			{
				propertiesInfo.Add(m_HttpPort.GenerateNewProperty(http?.HttpPort));
			}

			if (http?.HttpsPort != null)
			{
				propertiesInfo.Add(m_HttpsPort.GenerateNewProperty(http?.HttpsPort));
			}
		}
	}
}
