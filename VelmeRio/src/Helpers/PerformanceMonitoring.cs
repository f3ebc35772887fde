/*
 * Samples CPU, memory, GPU, video-stream and per-network-interface load once a second and keeps
 * the latest percentages and tooltip text for the UI to read through the properties at the end. A
 * single shared instance is built on first use. Its constructor starts a one-second dispatcher
 * tick and a five-second thread-pool timer that assigns live adapters to four fixed slots. The
 * tick only samples after the first shell configuration change has created the performance
 * counters and set the loaded flag. GPU counter lists are built lazily, dropped when reading them
 * fails, and rebuilt about a second later.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using VelmeRio.Properties;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace VelmeRio.Helpers
{
	public class PerformanceMonitoring
	{
		/// <summary>
		/// Holds one slot's adapter and its latest sample. The last byte counts and time carry over
		/// between ticks so the next tick can turn the change in byte counts into a rate.
		/// </summary>
		public class NetworkInterfaceInformation
		{
			public string Description;
			/// <summary>
			/// Sum of sent and received Mbps from the latest sample.
			/// </summary>
			public float BandwidthUsageMbps;
			public float MaxBandwidthMbps;
			public NetworkInterface NetIf;
			public string Address = "";
			public string ToolTip = "";
			public long LastBytesSent;
			public long LastBytesReceived;
			/// <summary>
			/// Zero means no sample has been taken yet, so the next tick only records a baseline.
			/// </summary>
			public TimeSpan LastElapsed = TimeSpan.Zero;
		}

		public delegate void PerformanceCountersReadyDelegate();

		/// <summary>
		/// Raised at the start of each loaded tick, before the counters are refreshed, so handlers
		/// read the previous tick's values.
		/// </summary>
		public event PerformanceCountersReadyDelegate PerformanceCountersReady;

		/// <summary>
		/// Starting floor for the video maximum; the maximum only grows from here.
		/// </summary>
		private const float VIDEO_THROUGHPUT_CAP = 1048576 * 100;             // 100 Mbps

		private const float BANDWIDTH_EFFICIENCY = 0.7f;
		private const float BANDWIDTH_CAP = 200;                              // 200 Mbps

		/// <summary>
		/// Used as both the first delay and the period, so no slot is assigned until about five
		/// seconds after construction, and no network counter is updated before then.
		/// </summary>
		private const int NETWORK_CONFIG_TIMER_INTERVAL = 1000 * 5;

		private static readonly PerformanceMonitoring s_Instance = new PerformanceMonitoring();

		private readonly ShellContext m_Shell = ShellContext.GetInstance();
		private readonly DispatcherTimer m_CountersUpdateTimer;

		private string m_CpuToolTipString = "";
		private string m_GpuToolTipString = "";
		private string m_MemoryToolTipString = "";
		private string m_VideoToolTipString = "";

		private float m_CpuPercent;
		private float m_GpuPercent;
		private float m_MemoryPercent;
		private ulong m_PrivateWorkingSet;
		private float m_VideoBitrate;
		private float m_MaxVideoBitrate = VIDEO_THROUGHPUT_CAP;

		private bool m_InitDone;
		private readonly object m_InitLock = new object();
		/// <summary>
		/// Shared time base for network rate intervals and for the GPU rebuild delay.
		/// </summary>
		private Stopwatch m_MonitoringStopwatch = Stopwatch.StartNew();

		private readonly NetworkInterfaceInformation m_Lan1Interface = new NetworkInterfaceInformation();
		private readonly NetworkInterfaceInformation m_Lan2Interface = new NetworkInterfaceInformation();
		private readonly NetworkInterfaceInformation m_WifiInterface = new NetworkInterfaceInformation();
		private readonly NetworkInterfaceInformation m_CellInterface = new NetworkInterfaceInformation();

		private bool m_IsLoaded;
		private PerformanceCounter m_CpuIdleCounter;
		private PerformanceCounter m_CpuUtilityCounter;
		private PerformanceCounter m_PrivateMemCounter;
		private GpuPerf m_GpuUsageCounter;
		private List<PerformanceCounter> m_Gpu3DCounters;
		private List<PerformanceCounter> m_GpuVideoDecodeCounters;
		private List<PerformanceCounter> m_GpuDedicatedMemoryCounters;
		private List<PerformanceCounter> m_GpuSharedMemoryCounters;

		private readonly Timer m_NetworkConfigTimer;
		/// <summary>
		/// Largest GPU memory total seen so far; a new maximum is the only thing that triggers the
		/// memory log line.
		/// </summary>
		private float dbg_Max = 0f;
		/// <summary>
		/// Stopwatch time at which null GPU lists may be rebuilt; null while no rebuild is pending.
		/// </summary>
		private TimeSpan? m_GpuCountersRebuildTime;

		private PerformanceMonitoring()
		{
			m_Shell.ConfigurationChanged += OnConfigurationChanged;
			NetworkChange.NetworkAddressChanged += OnNetworkAddressChanged;

			m_CountersUpdateTimer = new DispatcherTimer(DispatcherPriority.Background)
			{
				Interval = new TimeSpan(0, 0, 1)
			};
			m_CountersUpdateTimer.Tick += OnCountersUpdateTick;
			m_CountersUpdateTimer.Start();

			// The callback runs on a thread-pool thread, apart from the dispatcher tick that reads
			// the same slot objects.
			m_NetworkConfigTimer = new Timer((n) =>
			{
				FindNetworkInterfaces();
			}, null, NETWORK_CONFIG_TIMER_INTERVAL, NETWORK_CONFIG_TIMER_INTERVAL);
		}

		public static PerformanceMonitoring GetInstance()
		{
			return s_Instance;
		}

		private void OnConfigurationChanged(IonApi.IIonApiConfiguration configuration)
		{
          // The lock lets only the first configuration change create the counters, even if events
          // arrive concurrently. Later calls return at once.
          lock (m_InitLock)
			{
				if( m_InitDone )
				{
					return;
				}
				m_Shell.ConfigurationChanged -= OnConfigurationChanged;
				m_InitDone = true;
			}

			m_CpuIdleCounter = new PerformanceCounter
			{
				CategoryName = "Processor",
				CounterName = "% Idle Time",
				InstanceName = "_Total"
			};

			m_CpuUtilityCounter = new PerformanceCounter
			{ 
				CategoryName = "Processor Information",
				CounterName = "% Processor Utility",
				InstanceName = "_Total"
			};

			m_PrivateMemCounter = new PerformanceCounter
			{
				CategoryName = "Process",
				CounterName = "Working Set - Private",
				InstanceName = Process.GetCurrentProcess().ProcessName
			};

			m_GpuUsageCounter = new GpuPerf();

			// Set last so the tick never samples before every counter exists.
			m_IsLoaded = true;
		}

		private bool FindNetworkInterfaces()
		{
			// Only adapters that are up are considered, and virtual switch adapters named "Default
			// Switch" are skipped.
			var interfaces = NetworkInterface.GetAllNetworkInterfaces()
				.Where((nic) => nic.OperationalStatus == OperationalStatus.Up && !nic.Name.Contains("Default Switch"))
				.ToList();

			// With no usable adapter the previous slot assignments are left untouched rather than
			// cleared.
			if( interfaces.Count == 0 )
			{
				return false;
			}

			// Order matters: each match is removed from the candidates. The first Ethernet adapter
			// goes to LAN1 and the second to LAN2. With one Ethernet adapter, LAN2 is cleared.
			var itemsToAssign = new[] {
				(Interface: m_Lan1Interface, Type: NetworkInterfaceType.Ethernet),
				(Interface: m_Lan2Interface, Type: NetworkInterfaceType.Ethernet),
				(Interface: m_WifiInterface, Type: NetworkInterfaceType.Wireless80211),
				(Interface: m_CellInterface, Type: NetworkInterfaceType.Wwanpp)
			};
			foreach( var itemToManage in itemsToAssign )
			{
				var nic = interfaces.FirstOrDefault(candidate => candidate.NetworkInterfaceType == itemToManage.Type);
				if( nic != null )
				{
					interfaces.Remove(nic);
					AssignNetworkInterfaceValues(itemToManage.Interface, nic);
				}
				else
				{
					// Only the adapter and description are cleared; the address, tooltip and last
					// samples stay as they were.
					itemToManage.Interface.NetIf = null;
					itemToManage.Interface.Description = null;
				}
			}
			return true;
		}

		private void OnCountersUpdateTick(object sender, EventArgs e)
		{
			if( m_IsLoaded )
			{
				PerformanceCountersReady?.Invoke();

				// update performance counters
				UpdateCpuCounter();
				UpdateMemCounter();

				// GPU and video figures are sampled only while the gateway view is unavailable;
				// otherwise they keep their last values.
				if( !m_Shell.IsGatewayViewAvailable )
				{
					UpdateGpuCounter();
					UpdateVideoCounter();
				}

				if( m_Lan1Interface.NetIf != null ) UpdateNetworkCounter(m_Lan1Interface);
				if( m_Lan2Interface.NetIf != null ) UpdateNetworkCounter(m_Lan2Interface);
				if( m_WifiInterface.NetIf != null ) UpdateNetworkCounter(m_WifiInterface);
				if( m_CellInterface.NetIf != null ) UpdateNetworkCounter(m_CellInterface);
			}

			// reschedule timer
			m_CountersUpdateTimer.Interval = new TimeSpan(0, 0, 1);
			m_CountersUpdateTimer.Start();
		}

		private void UpdateCpuCounter()
		{
			try
			{
				// calculate CPU usage
				try
				{
					// A null counter yields 0 here rather than -1, so the idle-time fallback is
					// only tried when NextValue throws.
					m_CpuPercent = m_CpuUtilityCounter?.NextValue() ?? 0;
				}
				catch
				{
					// NOTE: PerformanceCounters can fail for various reasons (e.g. PerfCounter
					//       registry corruption), try to use an alternative method to obtain
					//       the CPU usage.
					m_CpuPercent = -1;
				}

				if( m_CpuPercent == -1 )
				{
					try
					{
						// Busy time is derived from idle time, for example 85% idle gives 15% CPU.
						m_CpuPercent = 100 - (m_CpuIdleCounter?.NextValue() ?? 0);
					}
					catch
					{
						m_CpuPercent = -1;
					}
				}

				// Keeps the value in 0..100; a failed fallback (-1) shows as 0.
				if( m_CpuPercent < 0 )
				{
					m_CpuPercent = 0;
				}
				else if( m_CpuPercent > 100 )
				{
					m_CpuPercent = 100;
				}

				m_CpuToolTipString = string.Format(Resources.TOOLTIP_CPU_USAGE, Convert.ToInt32(m_CpuPercent));
			}
			catch
			{
			}
		}

		private void UpdateGpuCounter()
		{
			try
			{
				// Any null list means a rebuild is due, either on first use or after a read
				// failure in UpdateGpuFromPerfCounters.
				if( m_Gpu3DCounters == null ||
					m_GpuVideoDecodeCounters == null ||
					m_GpuDedicatedMemoryCounters == null ||
					m_GpuSharedMemoryCounters == null)
				{
					// Wait about one second before rebuilding, without blocking the dispatcher.
					if( m_GpuCountersRebuildTime == null )
					{
						// For example, a request at 10.2 s stores 11.2 s; ticks before that return
						// without sampling, so GPU values keep their old numbers meanwhile.
						m_GpuCountersRebuildTime = m_MonitoringStopwatch.Elapsed + TimeSpan.FromSeconds(1);
					}
					if( m_MonitoringStopwatch.Elapsed < m_GpuCountersRebuildTime )
					{
						return;
					}
					m_GpuCountersRebuildTime = null;

					m_Gpu3DCounters = new List<PerformanceCounter>();
					m_GpuVideoDecodeCounters = new List<PerformanceCounter>();
					m_GpuDedicatedMemoryCounters = new List<PerformanceCounter>();
					m_GpuSharedMemoryCounters = new List<PerformanceCounter>();

					// Counters will contain _0_3D counter for each 3D capable GFX processor
					try
					{
						// Each category is enumerated in its own try, so a failure leaves that
						// category's lists empty without affecting the other.
						var cat = new PerformanceCounterCategory("GPU Engine");

						// Engines
						foreach( var instance in cat.GetInstanceNames() )
						{
							// Engine instances are sorted by name suffix; other engine types are
							// ignored.
							if( instance.EndsWith("_3D") )
							{
								var counter = new PerformanceCounter
								{
									CategoryName = "GPU Engine",
									InstanceName = instance,
									CounterName = "Utilization Percentage"
								};
								m_Gpu3DCounters.Add(counter);
							}
							else if( instance.EndsWith("_VideoDecode") )
							{
								var counter = new PerformanceCounter
								{
									CategoryName = "GPU Engine",
									InstanceName = instance,
									CounterName = "Utilization Percentage"
								};
								m_GpuVideoDecodeCounters.Add(counter);
							}
						}
					}
					catch
					{
						// ignore
					}

					// Memory
					try
					{
						var cat = new PerformanceCounterCategory("GPU Adapter Memory");

						foreach( var instance in cat.GetInstanceNames() )
						{
							foreach( var counter in cat.GetCounters(instance) )
							{
								// Memory counters are picked by counter name from every adapter
								// instance, so totals span all adapters.
								if( counter.CounterName == "Dedicated Usage" )
								{
									m_GpuDedicatedMemoryCounters.Add(counter);
								}
								else if( counter.CounterName == "Shared Usage" )
								{
									m_GpuSharedMemoryCounters.Add(counter);
								}
							}
						}
					}
					catch
					{
						// ignore
					}
				}

				// Both engine lists must be non-empty to use the per-engine counters; otherwise
				// the per-node GPU reader is used. Empty memory lists just sum to zero.
				if( m_Gpu3DCounters.Count > 0 && m_GpuVideoDecodeCounters.Count > 0 )
				{
					UpdateGpuFromPerfCounters();
				}
				else
				{
					UpdateGpuFromUnmanagedCounters();
				}
			}
			catch
			{
			}
		}

		private void UpdateGpuFromPerfCounters()
		{
			try
			{
				float gpu3dUsage = 0f;
				float gpuVideoDecodeUsage = 0f;
				float gpuDedMemUsaged = 0f;
				float gpuSharedMemUsaged = 0f;

				try
				{
					foreach( var counter in m_Gpu3DCounters )
					{
						// Utilization is summed over all matching instances and then clamped to
						// 100.
						gpu3dUsage += counter.NextValue();
					}

					foreach( var counter in m_GpuVideoDecodeCounters )
					{
						gpuVideoDecodeUsage += counter.NextValue();
					}

					foreach( var counter in m_GpuDedicatedMemoryCounters )
					{
						gpuDedMemUsaged += counter.NextValue();
					}

					foreach( var counter in m_GpuSharedMemoryCounters )
					{
						gpuSharedMemUsaged += counter.NextValue();
					}
				}
				catch
				{
					// Unable to reach some perfcounters use old values, try to rebuild perf counter lists on next update
					m_Shell.Logger.Log(TraceModule.MTRACE_UI, TraceLevel.MTRACE_ERROR,
						"Error while refreshing GPU perf counter.  Perf counter lists will be rebuilt.");
					// Nulling the lists makes the next UpdateGpuCounter wait about a second and
					// rebuild them. Zeroing the sums makes this tick report 0%.
					m_Gpu3DCounters = null;
					m_GpuVideoDecodeCounters = null;
					m_GpuDedicatedMemoryCounters = null;
					m_GpuSharedMemoryCounters = null;
					gpu3dUsage = 0;
					gpuVideoDecodeUsage = 0;
					gpuDedMemUsaged = 0;
					gpuSharedMemUsaged = 0;

				}

				gpu3dUsage = Math.Max(0, gpu3dUsage);
				gpu3dUsage = Math.Min(gpu3dUsage, 100);

				gpuVideoDecodeUsage = Math.Max(0, gpuVideoDecodeUsage);
				gpuVideoDecodeUsage = Math.Min(gpuVideoDecodeUsage, 100);

				// The busier of the 3D and video-decode engines becomes the GPU figure.
				m_GpuPercent = Math.Max(gpu3dUsage, gpuVideoDecodeUsage);

				// Memory in MB
				var memStat = new LibWrap.MEMORYSTATUSEX();
				LibWrap.GlobalMemoryStatusEx(memStat);

				// An estimate based on collected information about total memory for the GPU
				// (dedicated + shared).
				float gpuMemInBytes   = gpuDedMemUsaged + gpuSharedMemUsaged;
				// The reference maximum is half of physical RAM. For example, 16 GiB RAM gives 8
				// GiB, and 2 GiB in use shows 25%.
				float maxGpuMemInBytes = memStat.ullTotalPhys / 2;
				float gpuMemPercent   = 100*gpuMemInBytes / maxGpuMemInBytes;

				bool dbg_IsNewMax = false;
				// The log line is written only when the memory total exceeds every earlier total,
				// so it does not repeat each tick.
				if( gpuMemInBytes > dbg_Max )
				{
					dbg_Max = gpuMemInBytes;
					dbg_IsNewMax = true;
				}
				if( dbg_IsNewMax )
				{
					m_Shell.Logger.Log(TraceModule.MTRACE_UI, TraceLevel.MTRACE_ERROR,
									$"GPU memory : {(int)(gpuMemInBytes/1024)} KB  ({(int)gpuMemPercent}%) {(dbg_IsNewMax ? "*" : "")}"
						);
				}

				// GB
				gpuMemInBytes  /= 1024*1024*1024;
				// Bytes to GiB (divide by 1073741824) for the one-decimal tooltip figures.
				maxGpuMemInBytes /= 1024*1024*1024;

				string gpuEngToolTip = string.Format(Resources.TOOLTIP_GPU_ENGINES_USAGE, Convert.ToInt32(gpu3dUsage), Convert.ToInt32(gpuVideoDecodeUsage));
				string gpuMemToolTip= string.Format(Resources.TOOLTIP_GPUMEM_USAGE, gpuMemInBytes.ToString("F1"), maxGpuMemInBytes.ToString("F1"), Convert.ToInt32(gpuMemPercent));
				m_GpuToolTipString = gpuEngToolTip + "\n" + gpuMemToolTip;
			}
			catch
			{
			}
		}

		private void UpdateGpuFromUnmanagedCounters()
		{
			try
			{
				// Six nodes are read. If any read throws, all six are marked -1.
				int nodeCount = 6;

				float[] gpuNodesUsage = new float[nodeCount];
				try
				{
					for( var i = 0; i < nodeCount; ++i )
					{
						gpuNodesUsage[i] = m_GpuUsageCounter.GpuNodeUsageNextValue(i);
					}
				}
				catch
				{
					for( var i = 0; i < nodeCount; ++i )
					{
						gpuNodesUsage[i] = -1;
					}
				}

				// adjust nodes usage
				for( var i = 0; i < gpuNodesUsage.Length; ++i )
				{
					// Each negative reading is zeroed and sets nodeCount to its own index, so the
					// last negative index wins. With no negative reading, nodeCount stays 6.
					if( gpuNodesUsage[i] < 0 )
					{
						nodeCount = i;
						gpuNodesUsage[i] = 0;
					}
					else if( gpuNodesUsage[i] > 100 )
					{
						gpuNodesUsage[i] = 100;
					}
				}

				// take the higher graphics card node usage percentage
				m_GpuPercent = gpuNodesUsage.Max();

				// tooltip shows additional counters if shift key is down
				string toolTipFormat = "";
				// Holding either Shift key shows per-node figures. When nodeCount ends at 0 no
				// case matches and the tooltip becomes empty.
				if( Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) )
				{
					switch( nodeCount )
					{
						case 1:
							toolTipFormat = string.Format(Resources.TOOLTIP_GPU_USAGE, Convert.ToInt32(m_GpuPercent));
							break;
						case 2:
							toolTipFormat = string.Format(Resources.TOOLTIP_GPU_NODE_2_USAGE,
								Convert.ToInt32(gpuNodesUsage[0]),
								Convert.ToInt32(gpuNodesUsage[1]));
							break;
						case 3:
							toolTipFormat = string.Format(Resources.TOOLTIP_GPU_NODE_3_USAGE,
								Convert.ToInt32(gpuNodesUsage[0]),
								Convert.ToInt32(gpuNodesUsage[1]),
								Convert.ToInt32(gpuNodesUsage[2]));
							break;
						case 4:
							toolTipFormat = string.Format(Resources.TOOLTIP_GPU_NODE_4_USAGE,
								Convert.ToInt32(gpuNodesUsage[0]),
								Convert.ToInt32(gpuNodesUsage[1]),
								Convert.ToInt32(gpuNodesUsage[2]),
								Convert.ToInt32(gpuNodesUsage[3]));
							break;
						case 5:
							toolTipFormat = string.Format(Resources.TOOLTIP_GPU_NODE_5_USAGE,
								Convert.ToInt32(gpuNodesUsage[0]),
								Convert.ToInt32(gpuNodesUsage[1]),
								Convert.ToInt32(gpuNodesUsage[2]),
								Convert.ToInt32(gpuNodesUsage[3]),
								Convert.ToInt32(gpuNodesUsage[4]));
							break;
						case 6:
							toolTipFormat = string.Format(Resources.TOOLTIP_GPU_NODE_6_USAGE,
								Convert.ToInt32(gpuNodesUsage[0]),
								Convert.ToInt32(gpuNodesUsage[1]),
								Convert.ToInt32(gpuNodesUsage[2]),
								Convert.ToInt32(gpuNodesUsage[3]),
								Convert.ToInt32(gpuNodesUsage[4]),
								Convert.ToInt32(gpuNodesUsage[5]));
							break;
					}
				}
				else
				{
					toolTipFormat = string.Format(Resources.TOOLTIP_GPU_USAGE, Convert.ToInt32(m_GpuPercent));
				}
				m_GpuToolTipString = toolTipFormat;
			}
			catch
			{
			}
		}

		private void UpdateMemCounter()
		{
			try
			{
				var memStat = new LibWrap.MEMORYSTATUSEX();
				LibWrap.GlobalMemoryStatusEx(memStat);

				ulong totalPhysMem = memStat.ullTotalPhys;
				// dwMemoryLoad is already a whole percentage of physical memory in use.
				m_MemoryPercent = memStat.dwMemoryLoad;

				try
				{
					// Any failure reading the private working set, including a missing counter,
					// reports 0.
					m_PrivateWorkingSet = (ulong)(m_PrivateMemCounter.NextValue());
				}
				catch
				{
					m_PrivateWorkingSet = 0L;
				}
				string memoryToolTipString = "";
				if( m_MemoryPercent >= 0 && m_MemoryPercent <= 100 )
				{
					const float GB_MULTIPLIER = 1024F * 1024F * 1024F;

					float totalMemGB = (float)totalPhysMem / GB_MULTIPLIER;
					// Used memory is derived from the load percentage. For example, 16 GiB at 25%
					// gives "4.0" of "16.0".
					float usedMemGB = totalMemGB * m_MemoryPercent / 100;
					memoryToolTipString = string.Format(Resources.TOOLTIP_MEM_USAGE, (usedMemGB.ToString("0.0")), totalMemGB.ToString("0.0"), Convert.ToInt32(m_MemoryPercent));
				}
				else
				{
					// Out-of-range loads show dashes in every slot instead of numbers.
					memoryToolTipString = string.Format(Resources.TOOLTIP_MEM_USAGE,"--", "--", "--");
				}
				m_MemoryToolTipString = memoryToolTipString;
			}
			catch
			{
			}
		}

		private void UpdateVideoCounter()
		{
			try
			{
				double sumOfBitrate = 0;
				double sumOfFramerate = 0;
				float percent = 0;

				foreach( var dataSource in m_Shell.DataSources.Values )
				{
					if( dataSource != null )
					{
						// Null data sources are skipped. Bitrate and framerate are summed across
						// all sources.
						sumOfBitrate += dataSource.Bitrate;
						sumOfFramerate += dataSource.Framerate;
					}
				}

				// The maximum never falls below the starting floor or below any total seen before,
				// so the percent stays in 0..100. For example, a total of 52428800 against the
				// floor gives 50%.
				m_MaxVideoBitrate = Math.Max(m_MaxVideoBitrate, (float)sumOfBitrate);
				percent = 100 * (float)sumOfBitrate / m_MaxVideoBitrate;

				// The tooltip shows the total divided by one million, for example 52428800 becomes
				// "52.43".
				sumOfBitrate /= 1000000;

				// This field holds the percentage, not a rate.
				m_VideoBitrate = percent;
				m_VideoToolTipString = string.Format(Resources.TOOLTIP_VIDEO_USAGE, sumOfFramerate.ToString("0.0"), sumOfBitrate.ToString("0.00"));
			}
			catch
			{
			}
		}

		private void UpdateNetworkCounter(NetworkInterfaceInformation netInfo)
		{
			try
			{
				IPInterfaceStatistics nicStat = netInfo.NetIf.GetIPStatistics();
				var now = m_MonitoringStopwatch.Elapsed;
				float bpsSent = 0;
				float bpsReceived = 0;

				// Calculate bitrate only after two sampling
				if( (netInfo.LastElapsed != TimeSpan.Zero) &&
				( now - netInfo.LastElapsed).TotalSeconds > 0 )
				{
					// Protect against counter overflow/wrap-around.
					long bytesReceived = Math.Max(0, nicStat.BytesReceived - netInfo.LastBytesReceived);
					// A lower reading than the stored one, such as after a counter reset or a new
					// adapter in the slot, counts as zero bytes instead of a negative rate.
					long bytesSent = Math.Max(0, nicStat.BytesSent - netInfo.LastBytesSent);

					double bpsReceivedDouble = bytesReceived / (now - netInfo.LastElapsed).TotalSeconds; // bytes/second
					double bpsSentDouble     = bytesSent     / (now - netInfo.LastElapsed).TotalSeconds; // bytes/second

					// Bytes per second to megabits. For example, 12,500,000 bytes over 1 s gives
					// 100 Mbps.
					bpsReceived = (float)(bpsReceivedDouble * 8 / 1000000); // Mbps
					bpsSent     = (float)(bpsSentDouble     * 8 / 1000000); // Mbps
				}
				netInfo.BandwidthUsageMbps = bpsSent + bpsReceived ;
				netInfo.ToolTip = string.Format(Resources.TOOLTIP_NET_USAGE, bpsSent, bpsReceived, netInfo.Address);

				// The current readings become the baseline for the next tick, including on the
				// first sample.
				netInfo.LastBytesSent = nicStat.BytesSent;
				netInfo.LastBytesReceived = nicStat.BytesReceived;
				netInfo.LastElapsed = now;
			}
			catch( Exception e )
			{
				// On failure the slot keeps its previous usage and tooltip.
				m_Shell.Logger.Log(TraceModule.MTRACE_UI, TraceLevel.MTRACE_DEBUG, $"{e}");
			}
		}

		private void OnNetworkAddressChanged(object sender, EventArgs e)
		{
			// Adapters are matched to slots by physical address, and only each matched slot's
			// address text is refreshed.
			foreach( var nic in NetworkInterface.GetAllNetworkInterfaces() )
			{
				// LAN1
				if( nic.GetPhysicalAddress().Equals(m_Lan1Interface.NetIf?.GetPhysicalAddress()) )
				{
					AssignNetworkInterfaceAddress(nic, ref m_Lan1Interface.Address);
				}
				// LAN2
				else if( nic.GetPhysicalAddress().Equals(m_Lan2Interface.NetIf?.GetPhysicalAddress()) )
				{
					AssignNetworkInterfaceAddress(nic, ref m_Lan2Interface.Address);
				}
				// WiFi
				else if( nic.GetPhysicalAddress().Equals(m_WifiInterface.NetIf?.GetPhysicalAddress()) )
				{
					AssignNetworkInterfaceAddress(nic, ref m_WifiInterface.Address);
				}
				// Cellular
				else if( nic.GetPhysicalAddress().Equals(m_CellInterface.NetIf?.GetPhysicalAddress()) )
				{
					AssignNetworkInterfaceAddress(nic, ref m_CellInterface.Address);
				}
			}
		}

		public static string GetNetworkInterfaceDescription(NetworkInterface nic)
		{
			// For example, "Adapter (2) #3" becomes "Adapter [2] _3".
			return nic.Description
				.Replace('(', '[')
				.Replace(')', ']')
				.Replace('/', '_')
				.Replace('#', '_');
		}

		public static void AssignNetworkInterfaceValues(NetworkInterfaceInformation netInfo, NetworkInterface nic)
		{
			netInfo.NetIf = nic;
			netInfo.Description = GetNetworkInterfaceDescription(nic);
			// Speed is in bits per second and is scaled to 70% usable. For example, 100 Mbps gives
			// 70, while 1 Gbps gives 700, which is then capped to 200.
			netInfo.MaxBandwidthMbps = nic.Speed * BANDWIDTH_EFFICIENCY / 1000000;
			netInfo.MaxBandwidthMbps = Math.Min(netInfo.MaxBandwidthMbps, BANDWIDTH_CAP);
			AssignNetworkInterfaceAddress(nic, ref netInfo.Address);
		}

		public static void AssignNetworkInterfaceAddress(NetworkInterface nic, ref string interfaceAddress)
		{
			// Takes the first IPv4 unicast address. With none, the caller's string keeps its
			// previous value.
			foreach( var unicastIpInfo in nic.GetIPProperties().UnicastAddresses )
			{
				if( unicastIpInfo.Address.AddressFamily == AddressFamily.InterNetwork )
				{
					interfaceAddress = unicastIpInfo.Address.ToString();
					return;
				}
			}
		}

		public static string GetInterfaceName(NetworkInterfaceInformation netInfo)
        {
			var net = netInfo.NetIf;
			if(net != null)
            {
				// Cellular slots always report the fixed name instead of the adapter name.
				if(net.NetworkInterfaceType == NetworkInterfaceType.Wwanpp)
                {
					// On some vehicles, this was null, causing crashes
					return "Cellular";
				}
				return net.Name;
			}
			// An unassigned slot has an empty name.
			return "";
		}
		public static string FormatMacAddress(string mac)
		{
			// For example, "aa-bb:cc" becomes "AABBCC".
			return mac.ToUpper()
				.Replace("-", "")
				.Replace(":", "");
		}

		#region Properties

		/// <summary>
		/// These read the values stored by the latest tick; the interface properties return the
		/// slot objects that the timers keep changing.
		/// </summary>
		public float CpuPercent => m_CpuPercent;
		public string CpuToolTipString => m_CpuToolTipString;

		public float GpuPercent => m_GpuPercent;
		public string GpuToolTipString => m_GpuToolTipString;

		public float MemoryPercent => m_MemoryPercent;
		public ulong PrivateWorkingSet => m_PrivateWorkingSet;
		public string MemoryToolTipString => m_MemoryToolTipString;

		public float VideoBitrate => m_VideoBitrate;
		public string VideoToolTipString => m_VideoToolTipString;

		public NetworkInterfaceInformation Lan1Interface => m_Lan1Interface;
		public NetworkInterfaceInformation Lan2Interface => m_Lan2Interface;
		public NetworkInterfaceInformation WifiInterface => m_WifiInterface;
		public NetworkInterfaceInformation CellInterface => m_CellInterface;

		#endregion
	}
}
