/*
 * Holds the cellular data plan: flags that block streaming, recorded clips, system info and
 * firmware update, plus two sampling intervals. The configuration is loaded from storage. When
 * none is stored, or a reset to defaults is requested, it is filled with board-dependent block
 * flags and persisted. Each IsAllowed* check returns true at once when its block flag is off.
 * Otherwise it allows the action only when the active network is local, or when the request's
 * local endpoint belongs to a suitable interface. The most recently constructed instance is
 * published through Current.
 */
using System.Net.NetworkInformation;
using System.Transactions;
using Ion.Services.Core.Data;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using System.Collections.Generic;
using System;

/*
 * Configurable cellular data plan that determines policies per cellular data plan.
 * The system default can be customized for carriers by setting up the config
 * appropriately at Factory time.  To support UI configurations, the default
 * configuration is persisted to a file allowing users to change settings and
 * where they can be reset to default settings at the UI or uploaded BIN file.
 */

namespace Ion.Services.Core.Cellular
{
	public class CellularDataPlan : DataObject
	{
		/// <summary>
		/// Set by every constructor call, so Current refers to the last instance built.
		/// </summary>
		private static CellularDataPlan s_Current;
		private ISystemService m_SystemService;
		/// <summary>
		/// Interface names treated as local networks; any other active interface counts as not
		/// local.
		/// </summary>
		private List<string> m_LocalInterfaces = new List<string>() { "wlan0", "eth0" };

		public CellularDataPlan(ISystemService system, bool toDefault)
			: base("system.cellulardataplan", false)
		{
			s_Current = this;
			m_SystemService = system;
			// toDefault=true overwrites the stored block flags with the board defaults even when a
			// configuration already exists.
			m_Configuration = GetDataPlanConfiguration(toDefault);

			AddPropertyRegInfo("BlockAudioVideoStreaming");
			AddPropertyRegInfo("BlockRecordedClip");
			AddPropertyRegInfo("BlockSysInfo");
			AddPropertyRegInfo("BlockFirmwareUpdate");
			AddPropertyRegInfo("SystemResourceSamplingOverCellular");
			// Registered only when the gps feature check returns true; a null result from the
			// product manager counts as unsupported.
			AddPropertyRegInfo("GpsSamplingOverCellular", IsGpsFeatureSupported);

			ServiceManager.GetInstance().RegisterComponentAttributes(this);
		}

		bool IsGpsFeatureSupported()
		{
			return ProductManager.GetInstance().IsFeatureSupported("gps") ?? false;
		}

		public static CellularDataPlan Current
		{
			get
			{
				return s_Current;
			}
			private set
			{
				s_Current = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.blockaudiovideostreaming", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public bool BlockAudioVideoStreaming
		{
			get
			{
				return (bool)m_Configuration["BlockAudioVideoStreaming"];
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".blockaudiovideostreaming", value);
				m_Configuration["BlockAudioVideoStreaming"] = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.blockrecordedclip", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public bool BlockRecordedClip
		{
			get
			{
				return (bool)m_Configuration["BlockRecordedClip"];
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".blockrecordedclip", value);
				m_Configuration["BlockRecordedClip"] = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.blocksysinfo", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public bool BlockSysInfo
		{
			get
			{
				return (bool)m_Configuration["BlockSysInfo"];
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".blocksysinfo", value);
				m_Configuration["BlockSysInfo"] = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.blockfirmwareupdate", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "SystemService", IsExportable = true)]
		public bool BlockFirmwareUpdate
		{
			get
			{
				return (bool)m_Configuration["BlockFirmwareUpdate"];
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".blockfirmwareupdate", value);
				m_Configuration["BlockFirmwareUpdate"] = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.gpssamplingovercellular", MinValue = 0, MaxValue = 3600, MeasuringUnit = "sec", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "MetadataService")]
		public int GpsSamplingOverCellular
		{
			get
			{
				return System.Convert.ToInt32(m_Configuration["GpsSamplingOverCellular"]);
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".gpssamplingovercellular", value);
				m_Configuration["GpsSamplingOverCellular"] = value;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.systemresourcesamplingovercellular", MinValue = 0, MaxValue = 3600, MeasuringUnit = "sec", ReadAccess = IonRole.User, HttpServiceName = "system", ServiceName = "MetadataService")]
		public int SystemResourceSamplingOverCellular
		{
			get
			{
				return System.Convert.ToInt32(m_Configuration["SystemResourceSamplingOverCellular"]);
			}
			set
			{
				AttributeValidation.Validate(this, ToString() + ".systemresourcesamplingovercellular", value);
				m_Configuration["SystemResourceSamplingOverCellular"] = value;
			}
		}

		/// <summary>
		/// With the block flag off the result is true regardless of the network; the other three
		/// IsAllowed* methods follow the same pattern with their own flag.
		/// </summary>
		public bool IsAllowedAudioVideoStreaming(string localEndpoint = null)
		{
			bool result = true;

			if (BlockAudioVideoStreaming)
			{
				result = IsAllowed(localEndpoint);
			}
			return result;
		}

		public bool IsAllowedRecordedClip(string localEndpoint = null)
		{
			bool result = true;

			if (BlockRecordedClip)
			{
				result = IsAllowed(localEndpoint);
			}
			return result;
		}

		public bool IsAllowedSysInfo(string localEndpoint = null)
		{
			bool result = true;

			if (BlockSysInfo)
			{
				result = IsAllowed(localEndpoint);
			}
			return result;
		}

		public bool IsAllowedFirmwareUpdate(string localEndpoint = null)
		{
			bool result = true;

			if (BlockFirmwareUpdate)
			{
				result = IsAllowed(localEndpoint);
			}
			return result;
		}

		protected static IConfiguration  GetDataPlanConfiguration(bool toDefault)
		{
			/*
			 * Gets data plan object by getting the existing configuration, and if one exist, it gets
			 * the previously persisted file.  If one doesn't exist, we create a new one and determine
			 * the default settings based on current board factory prod id.
			 */
			IConfiguration cfg = Configuration.Retrieve("CellularDataPlan", "CellularDataPlan", typeof(CellularDataPlanConfiguration), false);
			// Runs when a reset is requested or nothing is stored; an existing configuration is
			// reused and only its block flags are rewritten.
			if (toDefault || cfg == null)
			{
				using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required))
				{
					if (cfg == null)
					{
						cfg = Configuration.CreateNew("CellularDataPlan", "CellularDataPlan", typeof(CellularDataPlanConfiguration));
					}

					// determine default setting
					BoardInfoOemId oemId = BoardInfoWrapper.GetOemId();
					BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Unknown);

					// BIT specific settings 
					if ((oemId == BoardInfoOemId.TormenixSystems) && (boardType == BoardInfoBoardType.BIT))
					{
						cfg["BlockAudioVideoStreaming"] = false;
						cfg["BlockRecordedClip"] = false;
						cfg["BlockSysInfo"] = false;
						cfg["BlockFirmwareUpdate"] = false;
					}
					// BRIDGE specific settings 
					else if ((oemId == BoardInfoOemId.BelreRaLtd) && (boardType == BoardInfoBoardType.Bridge))
					{
						cfg["BlockAudioVideoStreaming"] = false;
						cfg["BlockRecordedClip"] = true;
						cfg["BlockSysInfo"] = false;
						cfg["BlockFirmwareUpdate"] = true;
					}
					// AOA specific settings 
					else if (boardType == BoardInfoBoardType.AOA)
					{
						cfg["BlockAudioVideoStreaming"] = true;
						cfg["BlockRecordedClip"] = false;
						cfg["BlockSysInfo"] = false;
						cfg["BlockFirmwareUpdate"] = true;
					}

					cfg.Persist();
					scope.Complete();
				}
			}

			return cfg;
		}

		/// <summary>
		/// Decides a blocked action. It returns true if the active network is local. Otherwise the
		/// interface whose IPv4 address equals localEndpoint must be wlan0 or eth0 when an active
		/// interface is known, or only not Wwanpp when it is not. A null endpoint or no matching
		/// interface gives false.
		/// </summary>
		private bool IsAllowed(string localEndpoint)
		{
			// local network is always allowed
			if (IsLocalNetworkActive())
			{
				return true;
			}
			// cellular is sometimes allowed if it's a request from a local endpoint
			// and we're using the cellular network
			if (localEndpoint != null)
			{
				foreach (INetworkInterface ni in m_SystemService.GetNetworkInterfaces())
				{
					if (ni.IPv4Address == localEndpoint)
					{
						if (m_SystemService.ActiveInterfaceAvailable())
						{
							// The first interface whose address matches decides the result; later
							// interfaces are not examined.
							return m_LocalInterfaces.Contains(ni.InterfaceName);
						}
						else
						{
							return (ni.InterfaceType != NetworkInterfaceType.Wwanpp);
						}
					}
				}
			}
			// else not allowed
			return false;
		}

		/// <summary>
		/// True when the active interface is wlan0 or eth0. Without an active interface, only the
		/// first Wwanpp interface is checked, and the result is true if that interface is
		/// disconnected. No Wwanpp interface, or a null system service, gives false.
		/// </summary>
		private bool IsLocalNetworkActive()
		{
			if (m_SystemService != null)
			{
				if (m_SystemService.ActiveInterfaceAvailable())
				{
					return m_LocalInterfaces.Contains(m_SystemService.ActiveInterface);
				}
				else
				{
					foreach (INetworkInterface ni in m_SystemService.GetNetworkInterfaces())
					{
						if (ni.InterfaceType == NetworkInterfaceType.Wwanpp) // cellular/QMI interface
						{
							return (!ni.IsConnected);
						}
					}
				}
			}
			return false;
		}

	}
}
