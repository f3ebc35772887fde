using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ComponentModel;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Http;
using Ion.Framework.Helpers;
using Ion.Framework.Core;
using Ion.Framework.TimerManager;
using Ion.Framework.Service;
using Ion.Framework.UnitDiscovery;
using Ion.Services.Core.Common;
using Ion.FirmwareUpdate;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Net;
using Ion.Services.Core.Data;
using System.Transactions;
using Ion.Services.Core.Cellular;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Core
{
	/// <summary>
	/// SystemService: Control over communication interfaces, services, and output.
	/// </summary>
	public sealed partial class SystemService : BaseService, ISystemService
	{
		#region Properties

		private void ParseVariantDiag(VariantList DiagList, string StatBaseName, List<StatisticElement> StatsList)
		{
			try
			{
				if (DiagList.Count > 0 && DiagList[0].VariantType == VariantEnum.DictionaryString)
				{
					List<StatisticElement> list = new List<StatisticElement>();
					StatBaseName = StatBaseName + DiagList[0].String + "/";

					for (int i = 1; i < DiagList.Count; i++)
					{
						if (DiagList[i].VariantType == VariantEnum.DictionaryString && i + 1 < DiagList.Count)
						{
							list.Add(StatisticElement.CreateValue(string.Format("{0}{1}", StatBaseName, DiagList[i].Value), DiagList[i + 1].Value, false, true));
							i++;
						}
						else if (DiagList[i].VariantType == VariantEnum.VariantList)
						{
							ParseVariantDiag(DiagList[i].VariantList, StatBaseName, list);
						}
					}
					StatsList.AddRange(list);
				}
			}
			catch (Exception E)
			{
				this.m_Logger.Log(TraceModule.Statistics, E);
			}
		}

		/// <summary>
		/// The dynamic "system" set (GetStatisticProviders). Only SystemService.20.cs names it, with no
		/// element in it; the system statistics are in SystemServiceStatistics.
		/// </summary>
		[Statistic("system", true)]
		public List<StatisticElement> SystemServiceDynStatistics { get { return new List<StatisticElement>(); } }

		[Statistic("unmanaged", true)]
		public List<StatisticElement> SystemServiceUnmanagedDiagStatistics
		{
			get
			{
				List<StatisticElement> SysStatList = new List<StatisticElement>();
				for (int BoardID = 0; BoardID < (int)BoardInfoBoard.MaxBoards; BoardID++)
				{
					try
					{
						for (int cpuIdInt = 0; cpuIdInt < (int)BoardInfoCpu.MaxCpus; cpuIdInt++)
						{
							IntPtr UnmanagedObject = IntPtr.Zero;
							BoardInfoBoardCpuInfo bc = new BoardInfoBoardCpuInfo((BoardInfoBoard)BoardID, (BoardInfoCpu)cpuIdInt);
							string StatBaseName = string.Format("unmanaged/{0}/{1}/", bc.BoardId, bc.CpuId);
							if (BoardInfoWrapper.IsCpuPresent(bc) == true)
							{
								try
								{
									UnmanagedObject = IntPtr.Zero;
									CpuManager.CpuManagerGetDiagnostics(bc.BoardId, bc.CpuId, ref UnmanagedObject);
									if (UnmanagedObject != IntPtr.Zero)
									{
										VariantList DiagList = new VariantList();
										DiagList.DeserializeFromUnmanaged(UnmanagedObject);
										VariantList.VariantListReleaseStream(UnmanagedObject);
										UnmanagedObject = IntPtr.Zero;

										if (DiagList.Count > 0)
										{
											if (DiagList[0].Result == 0)
											{
												int i = 0;
												for (i = 1; i < DiagList.Count; i++)
												{
													if (DiagList[i].VariantType == VariantEnum.VariantList)
													{
														ParseVariantDiag(DiagList[i].VariantList, StatBaseName, SysStatList);
													}
												}
											}
										}
									}
								}
								catch (Exception Ex)
								{
									this.m_Logger.Log(TraceModule.Statistics, "Inner", Ex);
								}
							}
						}
					}
					catch (Exception Ex)
					{
						this.m_Logger.Log(TraceModule.Statistics, "Outer", Ex);
					}
				}
				return SysStatList;
			}
		}

		[Statistic("slave.cpu.info", true)]
		public List<StatisticElement> SystemServiceSlaveCpuMemInfo
		{
			get
			{
				List<StatisticElement> SysStatList = new List<StatisticElement>();
				for (int BoardID = 1; BoardID < (int)BoardInfoBoard.MaxBoards; BoardID++)
				{
					try
					{
						for (int cpuIdInt = 0; cpuIdInt < (int)BoardInfoCpu.MaxCpus; cpuIdInt++)
						{
							IntPtr UnmanagedObject = IntPtr.Zero;
							BoardInfoBoardCpuInfo bc = new BoardInfoBoardCpuInfo((BoardInfoBoard)BoardID, (BoardInfoCpu)cpuIdInt);
							string StatBaseName = string.Format("slave.cpu.info/{0}/{1}/", bc.BoardId, bc.CpuId);
							if (BoardInfoWrapper.IsCpuPresent(bc) == true)
							{
								try
								{
									UnmanagedObject = IntPtr.Zero;
									CpuManager.CpuManagerGetCpuMemInfo(bc.BoardId, bc.CpuId, ref UnmanagedObject);
									if (UnmanagedObject != IntPtr.Zero)
									{
										VariantList DiagList = new VariantList();
										DiagList.DeserializeFromUnmanaged(UnmanagedObject);
										VariantList.VariantListReleaseStream(UnmanagedObject);
										UnmanagedObject = IntPtr.Zero;

										if (DiagList.Count > 0)
										{
											if (DiagList[0].Result == 0)
											{
												SysStatList.Add(StatisticElement.CreateValue(string.Format("{0}cpu.usage", StatBaseName), DiagList[1].String, true, true));
												SysStatList.Add(StatisticElement.CreateValue(string.Format("{0}free.mem", StatBaseName), DiagList[2].String, true, true));
											}
										}
									}
								}
								catch (Exception Ex)
								{
									this.m_Logger.Log(TraceModule.Statistics, "Inner", Ex);
								}
							}
						}
					}
					catch (Exception Ex)
					{
						this.m_Logger.Log(TraceModule.Statistics, "Outer", Ex);
					}
				}
				return SysStatList;
			}
		}

		[Statistic("system")]
		public List<StatisticElement> SystemServiceStatistics
		{
			get
			{
				List<StatisticElement> SysStatList = new List<StatisticElement>();
				try
				{
					StatisticDataCollectorDelegate Del = StatisticDataCollector;
					SysStatList.Add(new StatisticElement("system/global/temperature", Del, false, true));
					SysStatList.Add(new StatisticElement("system/global/gps.position", Del, false, true));
					SysStatList.Add(new StatisticElement("system/global/threads/threadpool.available.workerthreads", Del, false, true));
					SysStatList.Add(new StatisticElement("system/global/threads/threadpool.available.completionports", Del, false, true));
					SysStatList.Add(new StatisticElement("system/global/threads/thread.manager", Del, true, true));
					SysStatList.Add(new StatisticElement("system/global/memory/low.memory", Del, false, true));
					SysStatList.Add(new StatisticElement("system/global/memory/memfree", Del, false, true));
					SysStatList.Add(new StatisticElement("system/global/memory/managed/heapsize", Del, false, true));
					SysStatList.Add(new StatisticElement("system/global/memory/managed/heap.collection.0", Del, false, true));
					SysStatList.Add(new StatisticElement("system/global/memory/managed/heap.collection.1", Del, false, true));
					SysStatList.Add(new StatisticElement("system/global/memory/managed/heap.collection.2", Del, false, true));
					SysStatList.Add(new StatisticElement("system/global/fbwf/cache.size", Del, false, false));
					SysStatList.Add(new StatisticElement("system/global/fbwf/overlay.size", Del, false, false));
					SysStatList.Add(new StatisticElement("system/global/memory/memfree.percent", Del, false, true));
					SysStatList.Add(new StatisticElement("system/global/virtualmemory/committed.percent", Del, false, true));
					SysStatList.Add(new StatisticElement("system/network/streaming/ports.in.use", Del, false, true));
					SysStatList.Add(new StatisticElement("system/network/multicast/address.in.use", Del));
					SysStatList.Add(new StatisticElement("system/network/multicast/next.multicast.ip.address", Del));
					if (EnvironmentInfo.IsUnixPlatform())
					{
						SysStatList.Add(new StatisticElement("system/global/cpu.usage", Del, true, true));
						SysStatList.Add(new StatisticElement("system/global/uptime", Del, true, true));
						SysStatList.Add(new StatisticElement("system/global/systemuptime", Del, true, true));
						SysStatList.Add(new StatisticElement("system/global/meminfo", Del, true, false));
						SysStatList.Add(new StatisticElement("system/global/buddyinfo", Del, true, true));
						SysStatList.Add(new StatisticElement("system/global/cpu", Del, true, true));
#if !DESKTOPTEST
						SysStatList.Add(new StatisticElement("system/global/disk", Del, true));
#endif
						SysStatList.Add(new StatisticElement("system/network/stats", Del, true, true));
						SysStatList.Add(new StatisticElement("system/network/tcp", Del, true, true));
						SysStatList.Add(new StatisticElement("system/network/udp", Del, true, true));
						SysStatList.Add(new StatisticElement("system/network/sockstat", Del, true, true));
						SysStatList.Add(new StatisticElement("system/process/status", Del, true));

						if (this.m_GetNandStat == true)
						{
							SysStatList.Add(new StatisticElement("system/nand/CmdCnt", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/WritePageCnt", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/WriteBuffCnt", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/EccWritePageCnt", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/EccWriteOobCnt", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/EccWritePageRawCnt", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/ReadByteCnt", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/ReadWordCnt", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/ReadBuffCnt", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/EccReadPageCnt", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/EccReadOobCnt", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/EccReadPageRawCnt", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/EccSingleBitError", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/EccDualBitError", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/EccTripleBitError", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/EccQuadBitError", Del, false, true));
							SysStatList.Add(new StatisticElement("system/nand/EccMultiBitError", Del, false, true));
						}
						else if (this.m_GetNandStatRennedor == true)
						{
							int NandPartitionNumber = 10;
							for (int i = 0; i < NandPartitionNumber; i++)
							{
								string BaseStatKey = string.Format("system/nand/part.{0}/", i);
								SysStatList.Add(new StatisticElement(BaseStatKey + "EccCorrected", Del, false, true));
								SysStatList.Add(new StatisticElement(BaseStatKey + "EccFailed", Del, false, true));
								SysStatList.Add(new StatisticElement(BaseStatKey + "BadBlock", Del, false, true));
							}
						}
					}
					else
					{
						SysStatList.Add(new StatisticElement("system/global/uptime", Del, false, false));
						SysStatList.Add(new StatisticElement("system/global/systemuptime", Del, false, false));
						SysStatList.Add(new StatisticElement("system/global/cpu.usage", Del, false, false));
						SysStatList.Add(new StatisticElement("system/network/tcp", Del, true, true));
						SysStatList.Add(new StatisticElement("system/network/udp", Del, true, true));
						SysStatList.Add(new StatisticElement("system/process/cpu.usage", Del, false, false));
						SysStatList.Add(new StatisticElement("system/process/memory/private.bytes", Del, false, true));
						SysStatList.Add(new StatisticElement("system/process/memory/workingset", Del, false, true));
						SysStatList.Add(new StatisticElement("system/process/memory/virtual.memory", Del, false, true));
						SysStatList.Add(new StatisticElement("system/process/memory/peek.workingset", Del, false, false));
						SysStatList.Add(new StatisticElement("system/process/memory/peek.virtual.memory", Del, false, false));
						SysStatList.Add(new StatisticElement("system/storage/profiles", Del, true, false));
					}
					if (this.m_BoardFamily == BoardInfoBoardFamily.Hudson) // Need special command in Hudson
					{
						SysStatList.Add(new StatisticElement("system/storage/tune2fs", Del, true, false));
						SysStatList.Add(new StatisticElement("system/storage/profiles", Del, true, false));
					}
				}
				catch (Exception E)
				{
					this.m_Logger.Log(TraceModule.Services, E);
				}
				return SysStatList;
			}
		}

		#endregion

		#region System service wrapper functions

		public void SystemRebootStarted()
		{
			this.m_RebootStarted = true;
			this.m_CpuManager.SystemRebootStarted();
		}

		public void Reboot(object obj)
		{
			var paramsTuple = ((int boardId, RebootInfo info))obj;
			int boardId = paramsTuple.boardId;
			RebootInfo info = paramsTuple.info;

			Reboot(boardId, info);
		}

		public void Reboot(int boardId, RebootInfo info = RebootInfo.Unknown)
		{
			Reboot(boardId, 0, info);
		}

		public void Reboot(int boardId, int delay, RebootInfo info = RebootInfo.Unknown)
		{
			m_Logger.Log(TraceModule.Services, TraceLevel.Info, "Reboot command received for board {0}... initiating reboot.", boardId);

			if (ConfigurationSettings.GetInstance().IsEmulator || BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local) == BoardInfoBoardType.Desktop)
			{
				Console.WriteLine("Ignoring Reboot request.");
				return;
			}

			if (boardId == -1)
			{
				if (EnvironmentInfo.IsUnixPlatform())
				{
					DiscoveryHelper.GetInstance().ForceBye();
					if (delay > 0)
					{
						SystemReboot.DelayedReboot(delay, info);
					}
					else
					{
						SystemReboot.Reboot(false, info);
					}
				}
				else
				{
					var systemInfo = new ProcessStartInfo
					{
						UseShellExecute = false,
						CreateNoWindow = true,
						WindowStyle = ProcessWindowStyle.Hidden,
						FileName = "shutdown",
						Arguments = $"/r /f /t {(delay/1000) + 1} /d p:4:1 /c \"A recent operation requires a system reboot.\""
					};

					Process.Start(systemInfo);
				}
			}
			else if (boardId == 0)
			{
				BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard);
				BoardInfoBoardFamily hwINH = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.MainBoard);

				if ((hwINH == BoardInfoBoardFamily.Cello1) || (hwINH == BoardInfoBoardFamily.Cello2))
				{
					if (IonIO.IsUWF)
					{
						// Reboot using UWF method 
						var searcher = new System.Management.ManagementObjectSearcher(@"root\StandardCimv2\embedded", "SELECT * FROM UWF_Filter where id='UWF_Filter'");
						System.Management.ManagementObjectCollection searchedResult = searcher.Get();
						foreach (System.Management.ManagementObject instance in searchedResult)
						{
							// The call to ExecuteMethod can throw System.Management.ManagementException
							// if the call fails after the method has been invoked
							Convert.ToUInt32(instance.InvokeMethod("RestartSystem", null));
							return;
						}
					}
					else
					{
						var systemInfo = new ProcessStartInfo
						{
							UseShellExecute = false,
							CreateNoWindow = true,
							WindowStyle = ProcessWindowStyle.Hidden,
							FileName = "shutdown",
							Arguments = $"/r /f /t {(delay/1000) + 1} /d p:4:1 /c \"A recent operation requires a system reboot.\""
						};

						Process.Start(systemInfo);
					}
				}
				else
				{
					SystemReboot.Reboot(false, info);
				}

			}
			else if (boardId == int.MaxValue)
			{
				this.m_Logger.Log(TraceModule.Services, TraceLevel.Info, "Reboot all slaves after a network changes");

				if (BoardInfoBoardType.BallistixQuadIceMgt == BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard) ||
					BoardInfoWrapper.GetBoardType(BoardInfoBoard.MainBoard) == BoardInfoBoardType.QED453QuadDevKit)
				{
					m_CpuManager.RebootBoard((int)BoardInfoBoard.ServiceBoard, info);
					m_CpuManager.RebootBoard((int)BoardInfoBoard.BatteryBoard, info);
					m_CpuManager.RebootBoard((int)BoardInfoBoard.NetworkBoard, info);
					m_CpuManager.RebootBoard((int)BoardInfoBoard.RsRackBoard, info);
				}
			}
			else if (boardId == int.MinValue)
			{
				var systemInfo = new ProcessStartInfo
				{
					UseShellExecute = false,
					CreateNoWindow = true,
					WindowStyle = ProcessWindowStyle.Hidden,
					FileName = "shutdown",
					Arguments = "-s -f -t 0"
				};

				Process.Start(systemInfo);
			}
			else
			{
				m_CpuManager.RebootBoard(boardId, info);
			}
		}

		public void Identify(bool isOn, uint duration)
		{
			m_Logger.Log(TraceModule.Services, TraceLevel.Verbose, "Identify command received: state=" + (isOn ? "on" : "off") + " seconds=" + duration);

			ILedManager ledControl = LedManager.GetInstance();
			if (isOn)
			{
				ledControl.SetIdentify();

				EventManagerArgs IdentifyEventArgs = new EventManagerArgs(nameof(SystemService));
				IdentifyEventArgs["state"] = "on";
				IdentifyEventArgs["duration"] = duration;
				EventManager.GetInstance().Fire(nameof(SystemService), "System/Identify", IdentifyEventArgs);

				this.m_IdentifyTimer.ScheduleTaskInSeconds((int)duration);
			}
			else
			{
				ledControl.ResetIdentify();

				EventManagerArgs IdentifyEventArgs = new EventManagerArgs(nameof(SystemService));
				IdentifyEventArgs["state"] = "off";
				EventManager.GetInstance().Fire(nameof(SystemService), "System/Identify", IdentifyEventArgs);
			}
		}

		public List<bool> GetBoardStatus(int boardId)
		{
			var result = new List<bool>();

			if (boardId > 0)
			{
				result.Add(m_CpuManager.IsAlive(boardId));
			}
			else
			{
				// Set default array
				result.AddRange(new bool[8]);
				for (int i = 0; i < (int)BoardInfoBoard.MaxBoards; i++)
				{
					if (BoardInfoWrapper.IsBoardPresent((BoardInfoBoard)(i + 1)))
					{
						result[i] = m_CpuManager.IsAlive(i+1);
					}
					else
					{
						result[i] = false;
					}
				}
			}
			return result;
		}

		public bool CheckForHwReset()
		{
			bool isReset = this.m_CpuManager.CheckHwReset();
			if (isReset == true)
			{
				EventManagerArgs StreamingArgs = new EventManagerArgs(nameof(SystemService));
				StreamingArgs["network"] = "on";
				EventManager.GetInstance().Fire(nameof(SystemService), "Configuration/ReloadConfiguration", StreamingArgs);
			}

			return isReset;
		}

		private void IdentifyCallback(object sender, TimerEventArgs args)
		{
			IonTimer localTimer = sender as IonTimer;

			if (localTimer != null && localTimer.DisplayName.Equals(c_IdentifyTimer) == true)
			{
				Identify(false, 0);
			}
		}

		private void ScheduleRebootCallback(object sender, TimerEventArgs args)
		{
			IonTimer localTimer = sender as IonTimer;

			if (localTimer != null && localTimer.DisplayName.Equals(c_ScheduleRebootTimer) == true)
			{
				if ((this.ScheduleRebootDayOfTheWeek != 7) && (this.ScheduleRebootRecuring == false))
				{
					using (TransactionScope ts = new TransactionScope())
					{
						this.ScheduleRebootDayOfTheWeek = -1;
						ts.Complete();
					}
					this.m_Configuration.Persist();
				}
				this.m_Logger.Log(TraceModule.Services, TraceLevel.Warning, "A scheduled reboot has been requested");
				this.Reboot(-1, RebootInfo.Scheduled);
			}
		}

		private void UpdateScheduleReboot()
		{
			if (this.ScheduleRebootDayOfTheWeek == -1)
			{
				// Cancel timer
				if (this.m_ScheduleRebootTimer != null)
				{
					this.m_ScheduleRebootTimer.ExpirationCallback -= this.m_ScheduleRebootCB;
				}
			}
			else
			{
				// Create or update timer
				if (this.m_ScheduleRebootTimer == null)
				{
					this.m_ScheduleRebootTimer = new IonTimer(c_ScheduleRebootTimer);
					this.m_ScheduleRebootCB = new ExpiredTimerHandler(this.ScheduleRebootCallback);
				}
				this.m_ScheduleRebootTimer.ExpirationCallback -= this.m_ScheduleRebootCB;
				this.m_ScheduleRebootTimer.ExpirationCallback += this.m_ScheduleRebootCB;

				DateTime utcNow = DateTime.UtcNow;
				DateTime nextReboot = new DateTime(utcNow.Year, utcNow.Month, utcNow.Day,
				                                   this.ScheduleRebootHour, this.ScheduleRebootMinute, 0);

				switch (this.ScheduleRebootDayOfTheWeek)
				{
					case 7: // Every day
						if (nextReboot < utcNow)
						{
							nextReboot = nextReboot.AddDays(1);
						}
						break;
					default:
					{
						int addDays = 0;
						if ((int)utcNow.DayOfWeek == this.ScheduleRebootDayOfTheWeek)
						{
							if (utcNow > nextReboot)
							{
								nextReboot = nextReboot.AddDays(7);
							}
						}
						else
						{
							addDays = (this.ScheduleRebootDayOfTheWeek - (int)nextReboot.DayOfWeek + 7) % 7;
							nextReboot = nextReboot.AddDays(addDays);
						}
						break;
					}
				}

				int timerSeconds = Convert.ToInt32(nextReboot.Subtract(utcNow).TotalSeconds);
				this.m_ScheduleRebootTimer.ScheduleTaskInSeconds(timerSeconds);
			}
		}

		public void FirmwareUpgrade(string filePath, bool sync)
		{
			try
			{
				if (sync == true)
				{
					CancellationTokenSource ts = new CancellationTokenSource(TimeSpan.FromMinutes(10));
					FirmwareInstaller.GetInstance().FirmwareUpgradeAsync(filePath, ts.Token)
					                 .GetAwaiter().GetResult();
				}
				else
				{
					// No need to wait
					Task asyncTask = FirmwareInstaller.GetInstance().FirmwareUpgradeAsync(filePath, default(CancellationToken));
				}
			}
			catch (OperationCanceledException)
			{
				throw new Exception("Firmware update timed out");
			}
		}

		public async Task FirmwareUpgradeAsync(Stream firmwareStream, string filename, long? totalSize = default(long?), CancellationToken cancellationToken = default(CancellationToken))
		{
			await FirmwareInstaller.GetInstance().FirmwareUpgradeAsync(firmwareStream, filename, totalSize, cancellationToken);
		}

		public bool FirmwareUpgradeInProgress()
		{
			return FirmwareInstaller.GetInstance().IsFirmwareUpgradeProcessActive;
		}

		public bool IsFirmwareUpgradeAllowed(string localEndpoint = null)
		{
			BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Local);

			// Only for mobile and RBUS
			if (boardType != BoardInfoBoardType.R870Mobile && boardType != BoardInfoBoardType.ProLite950Mobile)
			{
				return true;
			}

			PropertyDescription battery = ServiceManager.GetInstance().GetPropertyDescription("system.battery.level");
			if (battery != null)
			{
				int level = Convert.ToInt32(battery.Value);

				if (level >= 1 && level <= 22)
				{
					this.m_Logger.Log(TraceModule.FirmwareUpdate, TraceLevel.Info, $"Request for firmware update blocked - low battery: {level}.");
					return false;
				}
			}

			if ((CellularDataPlan.Current != null) && (!CellularDataPlan.Current.IsAllowedFirmwareUpdate(localEndpoint)))
			{
				return false;
			}

			return true;
		}

		public void UpdatePlugIn(HttpFile file)
		{
			string baseDir = EnvironmentInfo.GetBaseDirectory().FullName;
			string basePrefix = System.IO.Path.GetFullPath(baseDir).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
			string targetPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, file.UploadFilename));
			if (!targetPath.StartsWith(basePrefix, StringComparison.Ordinal))
			{
				throw new ArgumentException("Invalid plug-in file name", nameof(file));
			}
			if (System.IO.File.Exists(targetPath))
			{
				return;
			}
			file.CopyTo(baseDir);
		}

		public string GetMulticastIPAddress()
		{
			string retValue = string.Empty;

			lock (this.m_LockObject)
			{
				var currentMulticastIp = IPAddressEx.Parse(this.NextMulticastIPAddress);
				var multicastEndIp = IPAddressEx.Parse(this.MulticastEndIPAddress);

				if (currentMulticastIp >= multicastEndIp)
				{
					// No more IP addresse available
					retValue = string.Empty;
				}
				else
				{
					retValue = currentMulticastIp.ToString();

					// Next multicast ip
					currentMulticastIp++;

					// Increment the number of used IP address
					this.m_NumberOfMulticastAddrInUse++;

					this.SetNextMulticastIPAddress(currentMulticastIp.ToString());
				}
			}

			return retValue;
		}

		public string GetMulticastIPv6Address(uint StreamId)
		{
			string retValue = string.Empty;
			IPAddress IPAddr;
			if (IPAddress.TryParse(string.Format("FF1{0}::22CB:{1:X2}{2:X2}:{3:X2}{4:X2}",
				this.MulticastIPv6Scope,
				(StreamId >> 0x18) & 0xFF,
				(StreamId >> 0x10) & 0xFF,
				(StreamId >> 8) & 0xFF,
				StreamId & 0xFF), out IPAddr) == true)
			{
				retValue = IPAddr.ToString();
			}
			return retValue;
		}

		public int GetMulticastPort()
		{
			ushort retValue = 0;
			lock (this.m_LockObject)
			{
				if (this.NextMulticastPort == this.MulticastEndPort)
				{
					// No more port available
					return -1;
				}

				// Set the actual port
				retValue = this.NextMulticastPort;

				// Next port
				ushort nextMulticastPort = retValue;
				nextMulticastPort++;

				// Increment the number of used port
				this.m_NumberOfPortsInUse++;

				this.SetNextMulticastPort(nextMulticastPort);
			}

			// Return the actual port
			return retValue;
		}

		public bool GenerateSysinfoInProgress()
		{
			bool isMutexOwned = this.m_GetSysInfoMutex.WaitOne(0);

			if (isMutexOwned)
			{
				this.m_GetSysInfoMutex.ReleaseMutex();
			}

			return !isMutexOwned;
		}

		#endregion
	}
}
