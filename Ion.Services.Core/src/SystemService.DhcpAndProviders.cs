/*
 * Generates the configuration for a DHCP server tool from the interfaces marked for DHCP serving,
 * then stops, installs if needed and starts the matching Windows service. It also registers the
 * service's event handlers and statistic providers, forwards health-condition changes (rebooting
 * on CPU overheat) and raises a diagnostic-mode event. When SIM information changes, it adds a
 * default APN for certain SIMs and then refreshes the APN list. The lock objects and small
 * data-holder classes declared here are static or nested in the partial class, so every part of
 * SystemService shares them.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Net.Sockets;
using Newtonsoft.Json;
using Microsoft.CSharp;
using LiteDB;
using System.Management;
using System.Linq.Expressions;
using System.Collections;
using System.Diagnostics;

using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Framework.Database;
using Ion.Framework.Service;
using Ion.Framework.Core;
using Ion.Services.Core.Data;
using Ion.Services.Core.Cellular;
using Ion.Services.Core.Common;
using Ion.Services.Cloud.Common;

using Ion.IonmDns;
using Ion.Framework.Android;
using Newtonsoft.Json.Linq;
using Ion.Services.Bluetooth.Common;


namespace Ion.Services.Core
{
	using TraceLevel = Ion.Framework.Logging.TraceLevel;

	public sealed partial class SystemService : BaseService, ISystemService, IRenderUselessProvider, IBatteryFake
	{
		#region Internal properties

		private static readonly object s_ZeroConfLock = new object();
		private static readonly object m_IonArpPingLock = new object();
		private static readonly object m_DiscoveryLock = new object();
		private static readonly object m_AndroidNetworkLock = new object();

		/// <summary>
		/// Groups one adapter with its server ports, HTTPS flags and discovery domain; zero ports
		/// and null references mean the value has not been assigned.
		/// </summary>
		private class DiscoveryThreadInfo
		{
			public IonNetInterface adapter = null;
			public UInt16 ServerPort = 0;
			public UInt16 SslServerPort = 0;
			public bool UseHTTPS = false;
			public bool AcceptHttpsOnly = false;
			public String DiscoveryDomain = null;
		};

		#endregion

		#region Android

		/// <summary>
		/// A value of -1 in any counter means it has not been filled in.
		/// </summary>
		internal class NandPartInfo
		{
			public Int32 Read = -1;
			public Int32 Write = -1;
			public Int32 Error = -1;
		}

		#pragma warning disable 414
		/// <summary>
		/// Every counter starts at -1 and DataTimestamp at DateTime.MinValue until real data is
		/// stored. PartInfo is preallocated with ten entries, so indexes 0 to 9 can be written
		/// without a null check.
		/// </summary>
		internal class NandInfo
		{
			public DateTime DataTimestamp = DateTime.MinValue;

			public Int32 CmdCnt = -1;
			public Int32 WritePageCnt = -1;
			public Int32 WriteBuffCnt = -1;
			public Int32 EccWritePageCnt = -1;
			public Int32 EccWriteOobCnt = -1;
			public Int32 EccWritePageRawCnt = -1;
			public Int32 ReadByteCnt = -1;
			public Int32 ReadWordCnt = -1;
			public Int32 ReadBuffCnt = -1;
			public Int32 EccReadPageCnt = -1;
			public Int32 EccReadOobCnt = -1;
			public Int32 EccReadPageRawCnt = -1;

			public Int32 EccSingleBitError = -1;
			public Int32 EccDualBitError = -1;
			public Int32 EccTripleBitError = -1;
			public Int32 EccQuadBitError = -1;
			public Int32 EccMultiBitError = -1;

			public NandPartInfo[] PartInfo = { 	new NandPartInfo(), new NandPartInfo(), new NandPartInfo(), 
												new NandPartInfo(),	new NandPartInfo(), new NandPartInfo(),
												new NandPartInfo(),	new NandPartInfo(), new NandPartInfo(),
												new NandPartInfo()
											};
		}

		internal class RennedorNandPartInfo
		{
			public Int32 Corrected = -1;
			public Int32 Failed = -1;
			public Int32 BadBlocks = -1;
		}

		/// <summary>
		/// Like NandInfo, PartInfo holds ten preallocated entries whose counters start at -1.
		/// </summary>
		internal class RennedorNandInfo
		{
			public DateTime DataTimestamp = DateTime.MinValue;

			public RennedorNandPartInfo[] PartInfo = { 	new RennedorNandPartInfo(), new RennedorNandPartInfo(), new RennedorNandPartInfo(), 
														new RennedorNandPartInfo(),	new RennedorNandPartInfo(), new RennedorNandPartInfo(),
														new RennedorNandPartInfo(),	new RennedorNandPartInfo(), new RennedorNandPartInfo(),
														new RennedorNandPartInfo()
		};
		}

		#endregion

		/// <summary>
		/// Orders FileInfo objects by Name with CaseInsensitiveComparer, so "b.log" and "B.LOG"
		/// compare equal and "a.txt" sorts before "B.txt".
		/// </summary>
		private class FileSorter : IComparer
		{
			int IComparer.Compare(object x, object y)
			{
				FileInfo fileX = x as FileInfo;
				FileInfo fileY = y as FileInfo;
				return new CaseInsensitiveComparer().Compare(fileX.Name, fileY.Name);
			}
		}

		/// <summary>
		/// Returns false only when an exception is caught. It returns true when dhcpsrv.exe is
		/// missing, when no interface enables DHCP serving, and after a successful setup.
		/// </summary>
		private bool ConfigureDHCPServer()
		{
            bool configured = false;

            if (File.Exists(Path.Combine(EnvironmentInfo.GetBinToolsDirectory().FullName, "dhcpsrv.exe")))
			{
				try
				{
					StringBuilder bind = new StringBuilder();
					StringBuilder pool = new StringBuilder();
					int IPxBIND = 1;
					foreach (IonNetInterface netif in m_NetIfList.Values)
					{
						if (netif.DHCPServerEnabled)
						{
                            // This flag only decides whether the service is started at the end.
                            // The file is rewritten and the service stopped or installed even when
                            // no interface is enabled.
                            configured = true;
                            bind.AppendLine(string.Format("IPBIND_{0}={1}", IPxBIND, netif.IPv4Address));
							pool.AppendLine(string.Format("IPPOOL_{0}=AUTO", IPxBIND));
							IPxBIND++;
						}
					}

					//Create DHCP config file
					string iniPath = Path.Combine(EnvironmentInfo.GetBinToolsDirectory().FullName, "dhcpsrv.ini");
					// Lines after the first line starting with TraceFileMaxSize in the old file
					// are kept. If no such line exists, preserve stays empty and the old content
					// is discarded when the file is deleted.
					string preserve = string.Empty;
					if (File.Exists(iniPath))
					{
						using (StreamReader r = File.OpenText(iniPath))
						{
							string line = r.ReadLine();
							while (line != null)
							{
								if (line.StartsWith("TraceFileMaxSize"))
								{
									preserve = r.ReadToEnd(); //save everything else
									break;
								}
								line = r.ReadLine();
							}
						}
						File.Delete(iniPath);
					}
					using (StreamWriter w = File.CreateText(iniPath))
					{
						w.WriteLine("[General]");
						w.WriteLine("SUBNETMASK=255.255.255.0");
						w.WriteLine("LEASETIME=86400");

						w.WriteLine("[Settings]");
						w.WriteLine("AssociateBindsToPools=1");
						w.WriteLine("DeleteClientsFromWrongIndex=1");
						w.WriteLine("ClearClientsOnStartup=0");
						// AppendLine already ends each entry with a newline, so these writes add a
						// blank line. With no enabled interface they write only empty lines.
						w.WriteLine(bind.ToString());
						w.WriteLine(pool.ToString());
						w.WriteLine("Trace=1");
						w.WriteLine("TraceFile=" + EnvironmentInfo.GetBinToolsDirectory().FullName + "\\dhcptrc.txt");
						w.WriteLine("TraceFileMaxSize=64000");
                        // The kept tail is written after TraceFileMaxSize, so the next run finds
                        // the same marker and carries the tail over again.
                        w.Write(preserve);
						w.Flush();
						w.Close();
					}

					//stop/install the DHCP server
					ProcessStartInfo psi = new ProcessStartInfo();
					psi.FileName = Path.Combine(EnvironmentInfo.GetBinToolsDirectory().FullName, "dhcpsrv.exe");
					// Looks the service up by name, ignoring case. A null result means the service
					// is not installed.
					ServiceController dhcp = ServiceController.GetServices().FirstOrDefault(s => string.Compare(s.ServiceName, "DHCPServer", true) == 0);
					if (dhcp != null)
					{
						m_Logger.Log(TraceModule.SYSTEM, TraceLevel.Info, "Stop the DHCP Server");
						// Refresh reloads the status before it is checked. A running server is
						// stopped with a ten-minute wait, and a timeout throws into the catch
						// below, which returns false.
						dhcp.Refresh();
						if (dhcp.Status == ServiceControllerStatus.Running)
						{
							dhcp.Stop();
							dhcp.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 10, 0));
						}
					}
					// The tool runs with -install and then -configfirewall only when no service
					// was found. Each run waits at most five seconds, and WaitForExit does not end
					// the process on timeout. The service is then looked up again.
					if (dhcp == null)
					{
						m_Logger.Log(TraceModule.SYSTEM, TraceLevel.Info, "Install the DHCP Server");
						psi.Arguments = "-install";
						using (Process proc = Process.Start(psi))
						{
							proc.WaitForExit(5000);
						}

						m_Logger.Log(TraceModule.SYSTEM, TraceLevel.Info, "Configure the firewall for the DHCP Server");
						psi.Arguments = "-configfirewall";
						using (Process proc = Process.Start(psi))
						{
							proc.WaitForExit(5000);
						}

						dhcp = ServiceController.GetServices().FirstOrDefault(s => string.Compare(s.ServiceName, "DHCPServer", true) == 0);
					}

					// When no interface needs DHCP, the server is left stopped or freshly
					// installed and is not started.
					if (configured)
					{
						//start DHCP server
						if (dhcp == null)
						{
							m_Logger.Log(TraceModule.SYSTEM, TraceLevel.Error, "Error configuring the DHCP server");
						}
						else
						{
							m_Logger.Log(TraceModule.SYSTEM, TraceLevel.Info, "Start the DHCP Server");
							// The server is started only from the Stopped state, again with a
							// ten-minute limit.
							if (dhcp.Status == ServiceControllerStatus.Stopped)
							{
								dhcp.Start();
								dhcp.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 10, 0));
							}
						}
					}
				}
				catch (Exception x)
				{
					m_Logger.Log(TraceModule.SYSTEM, TraceLevel.Error, "Error configuring the DHCP server", x);
                    // Any failure in file access, service control or process start is logged here
                    // and reported as false.
                    return false;
				}
			}
            return true;
		}

		/// <summary>
		/// Holds the IPv6 multicast scope codes for interface-local, link-local, site-local,
		/// organization-local and global scope.
		/// </summary>
		private static readonly List<int> c_IPv6MulticastScope = new List<int>() { 0x1, 0x2, 0x5, 0x8, 0xe };

		#region IService methods

		/// <summary>
		/// Each entry binds an event name to its handler. Every call builds a new list and returns
		/// its enumerator.
		/// </summary>
		public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
			return new List<EventSubscriberAttribute>()
			{
				new EventSubscriberAttribute("System/OnLowVirtualMemory", OnLowVirtualMemory),
				new EventSubscriberAttribute("System/OnTemperatureError", OnTemperatureError),
				new EventSubscriberAttribute("System/FirmwareUpgradeProgress", FirmwareUpgradeProgress),
				new EventSubscriberAttribute("Configuration/ReloadConfiguration", HardwareReloadConfig),
                new EventSubscriberAttribute("System/ActivateLog", OnActivateLog),
                new EventSubscriberAttribute("System/DriveListChanged", OnStorageUpdate),
				new EventSubscriberAttribute("System/ManagedWatchdog", ManagedWatchdogEvent),
				new EventSubscriberAttribute("System/UnmanagedWatchdog", UnmanagedWatchdogEvent),
				new EventSubscriberAttribute("System/UnmanagedVolatileLogs", OnUnmanagedVolatileLogs),
                new EventSubscriberAttribute("System/SystemFailure", OnSystemFailure),
                new EventSubscriberAttribute("System/StartAndroidLog", AndroidLogStart),
                new EventSubscriberAttribute("System/StopAndroidLog", AndroidLogStop),
                new EventSubscriberAttribute("System/ClearAndroidLog", AndroidLogClear),
				new EventSubscriberAttribute("System/PrivateDataStoreChanged", OnDataStoreMoved),
                new EventSubscriberAttribute("System/RebootTriggered",OnSystemReboot),
				new EventSubscriberAttribute("System/SlaveUpdateState", OnSlaveUpdateState),
                new EventSubscriberAttribute("System/OnServicesRegistered", OnServicesRegistered),
				new EventSubscriberAttribute("System/CheckStorage", OnCheckStorage),
				new EventSubscriberAttribute("System/BoardStarted", OnCpuStart),
				new EventSubscriberAttribute("System/IpChange", OnNetworkStateChanged),
                new EventSubscriberAttribute("System/ResourcesChanged", OnResourcesChanged),
				new EventSubscriberAttribute("System/NewGpsPosition", OnGpsStatusChanged),
				new EventSubscriberAttribute("System/NetworkConnectionStatusChanged",OnNetworkConnectionStatusChanged),
				new EventSubscriberAttribute("System/NetworkInterfaceStateChanged",OnNetworkInterfaceStateChanged),
                new EventSubscriberAttribute("System/FirmwareUpgradeCompleted", OnFirmwareUpgradeCompleted),
                new EventSubscriberAttribute("System/OnAgentStarted", OnAgentStarted),
                new EventSubscriberAttribute("System/ResetConfigurationTriggered", OnResetConfigurationTriggered),
                new EventSubscriberAttribute("System/NetworkActiveInterfaceChanged",OnNetworkActiveInterfaceChanged),
                new EventSubscriberAttribute("System/SystemClockTimeJumped",SystemClockTimeJumped)
			}.GetEnumerator();
		}

		/// <summary>
		/// "system" is registered twice: once with the true flag for the dynamic statistics, and
		/// once without it for SystemServiceStatistics. Each lambda reads its property when
		/// invoked, not when registered.
		/// </summary>
		public IEnumerator<StatisticAttribute> GetStatisticProviders()
		{
			return new List<StatisticAttribute>()
			{
				new StatisticAttribute("system", true, ()=> 
				{
					return SystemServiceDynStatistics;
				}),

				new StatisticAttribute("unmanaged", true, ()=> 
				{
					return SystemServiceUnmanagedDiagStatistics;
				}),
				
				new StatisticAttribute("slave.cpu.info", true, ()=> 
				{
					return SystemServiceSlaveCpuMemInfo;
				}),
				
				new StatisticAttribute("system", ()=> 
				{
					return SystemServiceStatistics;
				})

			}.GetEnumerator();
		}

		#endregion

        /// <summary>
        /// Reboots with the high-temperature reason only when the CPU condition reaches Defcon_1
        /// and the overheat argument converts to true. HealthConditionChanged is raised with the
        /// same args in every case.
        /// </summary>
        public void UpdateThreatLevel(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
        {
            if (type == HealthConditionType.Cpu && newHealthCondition == HealthCondition.Defcon_1)
            {
                if (Convert.ToBoolean(args["overheat"]))
                {
                    SystemReboot.Reboot(true, RebootInfo.HighTemp);
                }
            }

            RaiseOnEventFired("System", "System/HealthConditionChanged", args);

        }

		public void SetDiagnosticMode(bool enable)
		{
			m_Logger.Log(TraceModule.SYSTEM, TraceLevel.Debug, string.Format("SetDiagnosticMode(enable = {0})", enable));

			// The flag is passed to subscribers as "enable" in the event arguments.
			EventManagerArgs args = new EventManagerArgs("System");
			args.Args["enable"] = enable;
			this.RaiseOnEventFired("system", "System/DiagnosticMode", args);
		}

		/// <summary>
		/// Adds an APN only when no existing APN belongs to the carrier returned by
		/// CheckSimCarrier; otherwise nothing changes. The new entry takes the key from
		/// NextAviableKey over the current keys. Its name is built from MCC and MNC, so Mcc 234 and
		/// Mnc 15 give a name ending in "234 /15".
		/// </summary>
		private void AddDefaultApn(AndroidSimInfo sim, string apnName)
		{
			var carrier = CheckSimCarrier(sim.Carrier, sim.Mcc, sim.Mnc);
			var newApnsList = m_Apns.Values.Where(x => x.CarrierId == carrier.Id);
			//if there is no apn for this carrier create the default one
			if (!newApnsList.Any())
			{
				Int32 index = NextAviableKey(this.m_Apns.Keys);
				AddApnInfo defaultApn = new AddApnInfo()
				{
					Mcc = sim.Mcc,
					Mnc = sim.Mnc,
					Name = string.Format("Altetix - {0} /{1}",sim.Mcc,sim.Mnc),
					Apn = apnName,
				};
				var apnInfo = new CellApnInfo(index, carrier, defaultApn);
				m_Apns.Add(index, apnInfo);
			}
		}

		private void SimInfoChanged(AndroidSimInfo sim)
		{
			// The prefix test runs first, so a SIM with this prefix gets "wbdata" even when
			// AssumeIonEUICC is set.
			if (sim.SimNumber.StartsWith("8985235")) //WorldWide Private Apn
			{
				AddDefaultApn(sim, "wbdata");
				// Roaming is enabled and persisted on every call for such SIMs, even when the APN
				// already existed.
				sim.DataRoamingEnabled = true; //Enable Data roaming
				sim.Persist(null); //persist the roaming change
			}
			else if (sim.AssumeIonEUICC) //EU Assumed - EIUCCID Private Apn
			{
				// SIMs matching neither case are left unchanged.
				AddDefaultApn(sim, "JTM2M");
			}
		}

		private void OnSimInfoChange(AndroidSimInfo sim)
		{
			// RefreshApns runs only after SimInfoChanged succeeds. Any exception from either call
			// is logged and does not reach the caller.
			try
			{			
				this.SimInfoChanged(sim);
				RefreshApns();
			}
			catch (Exception x)
			{
				m_Logger.Log(TraceModule.SYSTEM, TraceLevel.Exception, String.Format("OnSimInfoChange exception {0}", x));
			}
		}
	}
}
