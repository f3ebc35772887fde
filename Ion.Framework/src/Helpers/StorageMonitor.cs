using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using Ion.Common;
using Ion.Framework.Watchdog;

namespace Ion.Framework.Helpers
{
	/// <summary>
	/// Monitors storage (hard disksleft, mounted drives, etc.)
	/// </summary>
	public class StorageMonitor : WatchdogClient, IStorageMonitor, IEventSubscribers
	{
		/// <summary>
		/// Treats two drive descriptions as equal when their paths match exactly and
		/// case-sensitively. Distinct uses this to drop repeated /proc/mounts entries for the same
		/// mount point.
		/// </summary>
		private class MountPointEqualityComparer : IEqualityComparer<DriveDescription>
		{
			public bool Equals(DriveDescription x, DriveDescription y)
			{
				return (string.Compare(x.Path, y.Path) == 0);
			}

			public int GetHashCode(DriveDescription obj)
			{
				return obj.Path.GetHashCode();
			}
		}

		/// <summary>
		/// Orders mount paths by descending number of non-empty '/' segments, so deeper mounts come
		/// first. "/mnt/ssd/Disk1" (3 segments) sorts before "/mnt/emmc-storage" (2). Equal depths
		/// compare as 0 and keep their relative order under OrderBy, which is a stable sort.
		/// </summary>
		private class MountPointInverseDepthComparer : IComparer<string>
		{
			// smaller than
			public int Compare(string x, string y)
			{
				int rVal = 0;

				var xx = x.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				var yy = y.Split("/".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				if (xx.Length > yy.Length)
				{
					rVal = -1;
				}
				else if (xx.Length < yy.Length)
				{
					rVal = 1;
				}

				return rVal;
			}
		}

		#region SMART enums

		private enum SmartAttributeType : byte
		{
			ReadErrorRate = 1,
			ThroughputPerformance = 2,
			SpinUpTime = 3,
			StartStopCount = 4,
			ReallocatedSectorsCount = 5,
			ReadChannelMargin = 6,
			SeekErrorRate = 7,
			SeekTimePerformance = 8,
			PowerOnHoursPOH = 9,
			SpinRetryCount = 10,
			CalibrationRetryCount = 11,
			PowerCycleCount = 12,
			SoftReadErrorRate = 13,
			SATADownshiftErrorCount = 183,
			EndtoEnderror = 184,
			HeadStability = 185,
			InducedOpVibrationDetection = 186,
			ReportedUncorrectableErrors = 187,
			CommandTimeout = 188,
			HighFlyWrites = 189,
			AirflowTemperatureWDC = 190,
			TemperatureDifferencefrom100 = 190,
			GSenseErrorRate = 191,
			PoweroffRetractCount = 192,
			LoadCycleCount = 193,
			Temperature = 194,
			HardwareECCRecovered = 195,
			ReallocationEventCount = 196,
			CurrentPendingSectorCount = 197,
			UncorrectableSectorCount = 198,
			UltraDMACRCErrorCount = 199,
			MultiZoneErrorRate = 200,
			WriteErrorRateFujitsu = 200,
			OffTrackSoftReadErrorRate = 201,
			DataAddressMarkerrors = 202,
			RunOutCancel = 203,
			SoftECCCorrection = 204,
			ThermalAsperityRateTAR = 205,
			FlyingHeight = 206,
			SpinHighCurrent = 207,
			SpinBuzz = 208,
			OfflineSeekPerformance = 209,
			VibrationDuringWrite = 211,
			ShockDuringWrite = 212,
			DiskShift = 220,
			GSenseErrorRateAlt = 221,
			LoadedHours = 222,
			LoadUnloadRetryCount = 223,
			LoadFriction = 224,
			LoadUnloadCycleCount = 225,
			LoadInTime = 226,
			TorqueAmplificationCount = 227,
			PowerOffRetractCycle = 228,
			GMRHeadAmplitude = 230,
			DriveTemperature = 231,
			HeadFlyingHours = 240,
			TransferErrorRateFujitsu = 240,
			TotalLBAsWritten = 241,
			TotalLBAsRead = 242,
			ReadErrorRetryRate = 250,
			FreeFallProtection = 254
		}


		#endregion

		#region declarations

		private static readonly object ms_LockObj = new object();
		private static StorageMonitor ms_Inst = null;
		private static readonly ILogger ms_Logger = IonLogger.GetInstance();

		private readonly object m_StorageToMonitorLock = new object();
		private readonly Dictionary<string, DriveDescription> m_StorageToMonitor
			= new Dictionary<string, DriveDescription>();

		private readonly object m_ProcessDriveStatusUpdateLock = new object();

		private bool m_MonitorRunning = false;
		private ThreadManagerStopHandler m_MonitorThreadStopHandler;
		private static readonly int MONITORTHREAD_SLEEP_TIME = 250;
		private int m_MonitorThreadId = -1; // thread ID of monitor thread.

		private readonly BoardInfoBoardFamily m_BoardFamily
			= BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_INVALID;

		public readonly List<BoardInfoStorageDeviceType> INTERNAL_DRIVE_LIST = 
			new List<BoardInfoStorageDeviceType>() 
			{ BoardInfoStorageDeviceType.BOARDINFO_STORAGE_INTERNAL_CARD, 
				BoardInfoStorageDeviceType.BOARDINFO_STORAGE_INTERNAL_HDD };

		// Suspend Monitoring
		private bool m_Suspended = false;

		private int m_LoopCount = 1;
		private readonly int[] m_LastLoopCount = new int[2];

		#endregion // declarations

		#region constructor

		private StorageMonitor()
		{
			m_BoardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.BOARDINFO_BOARD0);
		}

		#endregion // constructor

		#region public

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <returns></returns>
		public static IStorageMonitor GetInstance()
		{
			lock (ms_LockObj)
			{
				if (ms_Inst == null)
				{
					ms_Inst = new StorageMonitor();
					ms_Inst.Initialize();
				}
			}

			return ms_Inst;
		}

		/// <summary>
		/// Peeks the instance of storage monitor.
		/// This function does not create / register / initialize instance of storage monitor.
		/// </summary>
		/// <returns></returns>
		public static StorageMonitor PeekInstance()
		{
			return ms_Inst;
		}

		/// <summary>
		/// cleanup resources before deletion
		/// </summary>
		public override void Dispose()
		{
			// Shuts down and clears the shared instance whichever instance is disposed. A later
			// GetInstance creates and initializes a fresh one.
			if (ms_Inst != null)
			{
				ms_Inst.Shutdown();
				ms_Inst = null;
			}

			base.Dispose();
		}


		/// <summary>
		/// Initialize Monitor
		/// 
		/// - Get Drive list / capacity
		/// - Set up Media
		/// - Launch thread.
		/// </summary>
		/// <returns></returns>
		public bool Initialize()
		{
			bool bStatus = true;

			BoardInfoBoardFamily boardFamily = BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
			//Ensure all partitions are being mounted.
			if (boardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID ||
				boardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR_IM)
			{
				if (!ConfigurationSettings.GetInstance().IsEmulator)
				{
					// For each unmounted ext4 partition: check it, retry the check once on
					// failure, then create the mount point and mount. The mount is attempted only
					// when the last check returned 0.
					foreach (LinuxDevice linuxDevice in GetLinuxDevices() ?? new List<LinuxDevice>())
					{
						if (linuxDevice.Type.HasFlag(LinuxDeviceType.PARTITION) &&
							linuxDevice.MountPoint == string.Empty &&
							linuxDevice.FsType.Equals("ext4"))
						{
							string stdOut = "";
							string stdErr = "";
							uint status = (uint)LinuxHelper.ExecuteLinuxCommandEx("e2fsck -p -f " + linuxDevice.Device, ref stdOut, ref stdErr);
							if (0 != status)
							{
								ms_Logger.Log(TraceModule.System, TraceLevel.Warn, "e2fsck error {0} - {1}", stdOut, stdErr);
								status = (uint)LinuxHelper.ExecuteLinuxCommandEx("e2fsck -p -f " + linuxDevice.Device, ref stdOut, ref stdErr);
							}


							if (0 != status)
							{
								ms_Logger.Log(TraceModule.System, TraceLevel.Warn, "e2fsck error {0} - {1}", stdOut, stdErr);
							}

							string mountpoint = "";
							string[] pathSplit = linuxDevice.Device.Split('/');
							var partitionName = pathSplit.LastOrDefault();
							if (partitionName != null)
							{
								if (boardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID)
								{
									// On Android the mount point is /mnt/media_rw/ followed by the
									// device's last path segment. On the other supported board
									// family it is always /mnt/sdcard.
									mountpoint = string.Format("/mnt/media_rw/" + partitionName);
								}
								else if (boardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR_IM)
								{
									mountpoint = "/mnt/sdcard";
								}
							}

							if (0 == status && !string.IsNullOrEmpty(mountpoint))
							{
								status = (uint)LinuxHelper.ExecuteLinuxCommandEx("mkdir -p " + mountpoint, ref stdOut, ref stdErr);
								if (0 != status)
								{
									ms_Logger.Log(TraceModule.System, TraceLevel.Warn, "mkdir error {0} - {1}", stdOut, stdErr);
								}
							}

							// A failed check or mkdir leaves status non-zero, so the mount is
							// skipped. An empty mount point also skips mkdir; if the check passed,
							// the mount is then tried with no target.
							if (0 == status)
							{
								status = (uint)LinuxHelper.ExecuteLinuxCommandEx("mount -t ext4 -o noatime,errors=remount-ro " + linuxDevice.Device + " " + mountpoint, ref stdOut, ref stdErr);
								if (0 != status)
								{
									ms_Logger.Log(TraceModule.System, TraceLevel.Warn, "mount error {0} - {1}", stdOut, stdErr);
								}
							}
						}
					}
				}
			}

			List<DriveDescription> LocalMediaData = GetAvailableDrives();
			for (int currDrive = 0; currDrive < LocalMediaData.Count; currDrive++)
			{
				// set the drive type.
				LocalMediaData[currDrive].Type = IonDriveInfo.GetDriveType(LocalMediaData[currDrive].Path);

				// populate drive totalSize
				long _drivefreespace = 0;
				GetDriveFreeSpace(LocalMediaData[currDrive].Path, out _drivefreespace);
				LocalMediaData[currDrive].TotalSize = _drivefreespace;

				if (EnvironmentInfo.IsWindowsPlatform())
				{
					// On Windows the C: drive is read-only only when another drive exists. With C:
					// alone it stays writable.
					LocalMediaData[currDrive].IsReadOnly =
						string.Equals(System.IO.Path.GetPathRoot(LocalMediaData[currDrive].Path), "C:\\", StringComparison.OrdinalIgnoreCase) &&
							LocalMediaData.Count > 1;
				}

				DriveDescription drivePath = LocalMediaData[currDrive];
				// Add throws if a path is already present, so Initialize is meant to run once on
				// an empty map, as GetInstance does.
				m_StorageToMonitor.Add(LocalMediaData[currDrive].Path, drivePath);
				if (!LocalMediaData[currDrive].IsReadOnly)
				{
					PreprocessNewDrive(LocalMediaData[currDrive]);
				}
				else
				{
					ms_Logger.Log(TraceModule.System,
						TraceLevel.Warn,
						"StorageMonitor Init Drive " + LocalMediaData[currDrive].Path + " detected as readonly");
				}
			}

			EventManager.GetInstance().Register(this);
			return bStatus;
		}


		//-------------------------------------------------------------------------
		/// <summary>
		/// Shuts the monitor down.
		/// </summary>
		public void Shutdown()
		{
			m_MonitorRunning = false;
			StopMonitor();
		}


		/// <summary>
		/// Suspends the monitoring.
		/// </summary>
		public void SuspendMonitoring()
		{
			m_Suspended = true;
			if (m_MonitorRunning)
			{
				ProcessDriveStatusUpdate();
			}
		}



		/// <summary>
		/// Resumes the monitoring.
		/// </summary>
		public void ResumeMonitoring()
		{
			m_Suspended = false;

		}

		public bool PathRename(string oldPath, string newPath)
		{
			bool rVal = true;

			// ensure renaming path is legal
			if (!m_Suspended)
			{
				ms_Logger.Log(TraceModule.System,
					TraceLevel.Error,
					"Can only rename path when suspended");

				rVal = false;
			}

			// ensure the original path is present					
			if (rVal)
			{
				rVal = m_StorageToMonitor.ContainsKey(oldPath);

				if (!rVal)
				{
					ms_Logger.Log(TraceModule.System,
						TraceLevel.Error,
						"Orignal path not present");
				}
			}

			// update the path
			if (rVal)
			{
				// Requires suspension so the monitor loop cannot rebuild the map during the
				// rename. The map is not locked here.
				DriveDescription drivePath = m_StorageToMonitor[oldPath];
				m_StorageToMonitor.Remove(oldPath);
				drivePath.Path = newPath;
				m_StorageToMonitor[newPath] = drivePath;
			}

			return rVal;
		}


		/// <summary>
		/// Does the drive exist for a given path.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns>if the path exist</returns>
		public bool IsDrivePresent(string Path)
		{
			bool Valid = false;
			lock (m_StorageToMonitorLock)
			{
				DriveDescription drivePath;
				if (m_StorageToMonitor.TryGetValue(Path, out drivePath))
				{
					if (!drivePath.IsReadOnly)
					{
						Valid = true;
					}
				}
			}
			return Valid;
		}

		/// <summary>
		/// Gets the current drives.
		/// </summary>
		/// <returns>the current drives</returns>
		public List<DriveDescription> GetCurrentDrives()
		{
			lock (m_StorageToMonitorLock)
			{
				return m_StorageToMonitor.Values.ToList();
			}
		}


		/// <summary>
		/// Gets the free space for the drive we monitor.
		/// </summary>
		/// <param name="FolderPath">The folder path.</param>
		/// <param name="TotalStorage">The total storage.</param>
		/// <returns>the free space</returns>
		public long GetFreeSpace(string FolderPath, out long TotalStorage)
		{
			long FreeSpace = 0;
			TotalStorage = 0;

			string longestPath = string.Empty;
			lock (m_StorageToMonitorLock)
			{

				foreach (var drivePath in m_StorageToMonitor)
				{
					// The longest monitored prefix wins, so a nested mount takes precedence over
					// its parent. The match is by string only, so "/mnt/sd" also prefixes
					// "/mnt/sdcard".
					if (FolderPath.StartsWith(drivePath.Key))
					{
						if (drivePath.Key.Length > longestPath.Length)
						{
							longestPath = drivePath.Key;
						}
					}
				}
			}

			if (longestPath.Length > 0)
			{
				FreeSpace = GetDriveFreeSpace(longestPath, out TotalStorage);
			}

			return FreeSpace;
		}


		/// <summary>
		/// Determines whether the folder's drive is read-only
		/// </summary>
		/// <param name="folderPath">The folder path.</param>
		/// <returns></returns>
		public bool GetIsReadonly(string folderPath)
		{
			bool status = false;

			lock (m_StorageToMonitorLock)
			{
				// A folder that is not monitored yields false from FirstOrDefault and is reported
				// as read-only.
				status = m_StorageToMonitor
					.Where(x => string.Compare(x.Key, folderPath) == 0)
					.Select(x => !x.Value.IsReadOnly)
					.FirstOrDefault();
			}

			return !status;
		}

		/// <summary>
		/// Determines whether recording supported for given folder path.
		/// If folder path not monitored, it returns False.
		/// </summary>
		/// <param name="folderPath">The folder path.</param>
		/// <returns></returns>
		public bool GetRecordingSupported(string folderPath)
		{
			bool status = false;

			lock (m_StorageToMonitorLock)
			{
				DriveDescription driveDescription;
				if (m_StorageToMonitor.TryGetValue(folderPath, out driveDescription))
				{
					status = driveDescription.RecordingSupported;
				}
				else
				{
					ms_Logger.Log(TraceModule.System,
						TraceLevel.Error,
						"The folderPath `" + folderPath + "` is not monitored.");
				}
			}
			return status;
		}

		/// <summary>
		/// Determines whether the drive path matches one of the given storage device types.
		/// </summary>
		/// <param name="driverPath">The drive path.</param>
		/// <param name="TypesToMatch">The types to match.</param>
		/// <returns>true if the drive is of one of the given types</returns>
		public bool IsDriveOfType(string driverPath, List<BoardInfoStorageDeviceType> TypesToMatch)
		{
			bool rVal = false;
			bool found = false;

			uint deviceCount = BoardInfoWrapper.GetStorageDeviceCount(BoardInfoWrapper.LOCAL_CPU);
			for (uint deviceIndex = 0; deviceIndex < deviceCount && !found; deviceIndex++)
			{
				BoardInfoString devicePath = default(BoardInfoString);
				BoardInfoWrapper.GetStorageDevicePath(BoardInfoWrapper.LOCAL_CPU, deviceIndex, ref devicePath);
				BoardInfoStorageDeviceType deviceType = BoardInfoWrapper.GetStorageDeviceType(BoardInfoWrapper.LOCAL_CPU, deviceIndex);
				if (driverPath.CompareTo((string)devicePath) == 0)
				{
					rVal = TypesToMatch.Contains(deviceType);
					found = true;
				}
			}

			// On Android and the other listed family outside the emulator, this result replaces
			// the board-info lookup above entirely.
			if (m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID && !ConfigurationSettings.GetInstance().IsEmulator)
			{
				BoardInfoStorageDeviceType androidType = BoardInfoStorageDeviceType.BOARDINFO_STORAGE_INVALID;
				if (driverPath.StartsWith("/mnt/media_rw/"))
				{
					string[] pathSplit = driverPath.Split('/');
					// Splitting "/mnt/media_rw/X" on '/' gives 4 parts with a leading empty one.
					// The last part is tested as the card's volume name.
					if (pathSplit.Length == 4 && Regex.IsMatch(pathSplit[3], "[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}"))
					{
						androidType = BoardInfoStorageDeviceType.BOARDINFO_STORAGE_EXTERNAL_CARD;
					}
				}
				rVal = TypesToMatch.Contains(androidType);
			}
			else if (m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR_IM && !ConfigurationSettings.GetInstance().IsEmulator)
			{
				BoardInfoStorageDeviceType rennedorType = BoardInfoStorageDeviceType.BOARDINFO_STORAGE_INVALID;
				if (driverPath.StartsWith("/mnt/sdcard"))
				{
					rennedorType = BoardInfoStorageDeviceType.BOARDINFO_STORAGE_EXTERNAL_CARD;
				}
				rVal = TypesToMatch.Contains(rennedorType);
			}

			return rVal;
		}

		#region IWatchdogClient
		/// <summary>
		/// Gets say who we are, used for reporting back
		/// </summary>
		/// <value></value>
		public override string WatchdogClientName
		{
			get
			{
				return "StorageMonitor";
			}
		}

		/// <summary>
		/// Validates this instance.
		/// </summary>
		/// <returns></returns>
		public override bool Validate()
		{
			bool rVal = true;

			// Reports a hang when the loop counter has not moved across two watchdog checks while
			// the monitor runs. The previous two counter values are kept in m_LastLoopCount, with
			// [0] the latest and [1] the one before.
			if (m_MonitorRunning && (m_LoopCount == m_LastLoopCount[1]))
			{
				rVal = false;
			}

			// The shift has to come after the comparison, or the check would compare the counter
			// against the value just stored.
			m_LastLoopCount[1] = m_LastLoopCount[0];
			m_LastLoopCount[0] = m_LoopCount;

			return rVal;
		}
		#endregion

		#region IEventSubscribers
		/// <summary>
		/// Gets the event subscribers of this instance.
		/// </summary>
		/// <returns></returns>
		public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
			return new List<EventSubscriberAttribute>()
			{
				new EventSubscriberAttribute("System/BoardStarted", new Action<object, string, EventArgs>(OnCpuStart))
			}.GetEnumerator();
		}
		#endregion

		#endregion //public

		#region events

		[EventSubscriber("System/BoardStarted")]
		public void OnCpuStart(object sender, string topicName, EventArgs e)
		{
			ProfilerHelper.Start("OnCpuStart", "StorageMonitor");
			EventManagerArgs eventArgs = (EventManagerArgs)e;
			int boardId = Convert.ToInt32(eventArgs[EventArgsNames.BoardId]);
			bool isNew = Convert.ToBoolean(eventArgs[EventArgsNames.IsNew]);

			try
			{
				BoardInfoBoardType boardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
				// The monitor thread starts only once, when board 0 newly starts, and not on the
				// PCVG or OPS board types.
				if ((isNew == true) &&
					(boardId == 0) &&
					(boardType != BoardInfoBoardType.BOARDINFO_BOARDID_PCVG) &&
					(boardType != BoardInfoBoardType.BOARDINFO_BOARDID_OPS) &&
					!m_MonitorRunning)
				{
					m_MonitorRunning = true;
					StartMonitor();
				}
			}
			catch (Exception ex)
			{
				IonLogger.GetInstance().Log(TraceModule.Recorder, TraceLevel.Error, string.Format("StorageMonitor::OnCpuStart: Exception: {0}", ex));
			}

			ProfilerHelper.Stop("OnCpuStart", "StorageMonitor");
		}
		#endregion

		#region private

		private void StartMonitor()
		{
			if (m_MonitorThreadStopHandler == null)
			{
				m_MonitorThreadStopHandler = new ThreadManagerStopHandler(MonitorThreadStopHandler);
			}

			if (-1 == m_MonitorThreadId)
			{
				m_MonitorRunning = true;
				m_MonitorThreadId = ThreadManager.GetInstance().CreateThread("StorageMonitor",
					MonitorThread, true, m_MonitorThreadStopHandler);
			}
		}

		private void StopMonitor()
		{
			if (m_MonitorThreadId != -1)
			{
				m_MonitorRunning = false;
				// Waits up to 2 s for the thread to stop. The id is then reset so StartMonitor can
				// create a new thread.
				ThreadManager.GetInstance().StopThread(m_MonitorThreadId, (int)TimeSpan.FromSeconds(2).TotalMilliseconds);
				m_MonitorThreadId = -1;
			}
		}

		/// <summary>
		/// Monitors the thread stop handler.
		/// </summary>
		/// <param name="threadId">The thread id.</param>
		/// <param name="e">The e.</param>
		/// <returns>should continue running</returns>
		private bool MonitorThreadStopHandler(int threadId, Exception e)
		{
			// Returning true lets a requested stop finish quietly. Any other exception while the
			// monitor is running is logged and returns false.
			if (!m_MonitorRunning)
			{
				return true;
			}

			ms_Logger.Log(TraceModule.System, "Unexpected error in the StorageMonitor thread.", e);

			return false;
		}


		/// <summary>
		/// Threaded function. Monitors the thread.
		/// </summary>
		private void MonitorThread()
		{
			System.Threading.ManualResetEvent sleepEvent
				= ThreadManager.MyThreadSyncInfo.Value.ManualResetEvent;

			while (m_MonitorRunning)
			{
				// The counter only has to differ from the value seen two watchdog checks ago.
				// Overflow after many iterations still changes the value, so it does not trip
				// Validate.
				m_LoopCount++;
				ProcessDriveStatusUpdate();
				sleepEvent.WaitOne(MONITORTHREAD_SLEEP_TIME);
			}
		}


		/// <summary>
		/// Processes the drive status update.
		/// - identifies modifications to monitored drive set such as:
		///   -- new drive added
		///   -- drive removed
		///   -- drive becomes readonly
		/// - fires events when above situations either occur.
		/// - updates the monitored drive list so that other functions see correctupdated info.
		/// - NOTE: when m_Suspended == true, no drive updates occu. It is assumed the StorageManager has it's own thread, and has access to all information in StorageMonitor while m_Suspended == true.
		/// </summary>
		private void ProcessDriveStatusUpdate()
		{
			// Serializes the monitor thread and SuspendMonitoring, which can both run this update.
			lock (m_ProcessDriveStatusUpdateLock)
			{
				if (m_Suspended)
				{
					return;
				}

				try
				{

					//
					// BUILD UPDATED STATUS
					//
					List<DriveDescription> updatedPaths = GetAvailableDrives();
					List<string> CachedDrives = new List<string>(); ;
					List<DriveDescription> AddedPaths = new List<DriveDescription>();
					List<string> RemovedPaths = new List<string>();
					List<string> UnmountPaths = new List<string>();
					List<DriveDescription> ReadOnlyPaths = new List<DriveDescription>();

					//
					// IDENTIFY PLATFORM CHANGES
					//

					CachedDrives.AddRange(m_StorageToMonitor.Keys);


					//
					// populate added, readonly list
					//
					for (int driveToAdd = 0; driveToAdd < updatedPaths.Count; driveToAdd++)
					{
						DriveDescription drivePath;

						// A drive returning from read-only to writable counts as added, so it gets
						// preprocessed and an "added" event. A change from writable to read-only
						// only marks the cached entry.
						if (m_StorageToMonitor.TryGetValue(updatedPaths[driveToAdd].Path, out drivePath))
						{
							if (drivePath.IsReadOnly && !updatedPaths[driveToAdd].IsReadOnly)
							{
								AddedPaths.Add(updatedPaths[driveToAdd]);
							}
							else if (!drivePath.IsReadOnly && updatedPaths[driveToAdd].IsReadOnly)
							{
								ReadOnlyPaths.Add(updatedPaths[driveToAdd]);
							}
						}
						else
						{
							AddedPaths.Add(updatedPaths[driveToAdd]);
						}
					}

					//
					// populate removed list
					//

					int i = 0;
					while (i < CachedDrives.Count)
					{
						// Paths are compared exactly and case-sensitively, the same rule as the
						// dictionary key.
						if (!updatedPaths.Exists((x => string.Compare(x.Path, CachedDrives[i]) == 0)))
						{
							RemovedPaths.Add(CachedDrives[i]);
						}

						++i;
					}

					foreach (string removedpath in RemovedPaths)
					{
						if (EnvironmentInfo.IsUnixPlatform())
						{
							string DeviceName = string.Empty;
							string MountPoint = string.Empty;

							GetMountInfo(removedpath, ref DeviceName, ref MountPoint);

							// prepare list for removed paths.
							if ((DeviceName != string.Empty) && (MountPoint != string.Empty) && !CheckDevicePresent(MountPoint))
							{
								UnmountPaths.Add(MountPoint);
							}
						}
					}

					// The removal, read-only and add lists are built outside this lock. Only the
					// dictionary writes are held under it, so readers block as briefly as
					// possible.
					lock (m_StorageToMonitorLock)
					{
						//
						// COMMIT UPDATED DRIVE STATUS
						//

						for (int removedPath = 0; removedPath < RemovedPaths.Count; removedPath++)
						{
							m_StorageToMonitor.Remove(RemovedPaths[removedPath]);
						}

						for (int readOnlyPath = 0; readOnlyPath < ReadOnlyPaths.Count; readOnlyPath++)
						{
							m_StorageToMonitor[ReadOnlyPaths[readOnlyPath].Path].IsReadOnly = true;
						}

						for (int addedPath = 0; addedPath < AddedPaths.Count; addedPath++)
						{
							// set the drive type.
							AddedPaths[addedPath].Type = IonDriveInfo.GetDriveType(AddedPaths[addedPath].Path);

							// populate drive totalSize
							long _drivefreespace = 0;
							GetDriveFreeSpace(AddedPaths[addedPath].Path, out _drivefreespace);
							AddedPaths[addedPath].TotalSize = _drivefreespace;

							// The indexer is used instead of Add because a path re-added after
							// being read-only already has a key.
							m_StorageToMonitor[AddedPaths[addedPath].Path] = AddedPaths[addedPath];
						}
					}

					//
					// SEND SUPPLEMENTAL EVENTS
					//

					for (int removedPath = 0; removedPath < RemovedPaths.Count; removedPath++)
					{
						ms_Logger.Log(TraceModule.System,
							TraceLevel.Info,
							"StoreMonitor drive {0} removed", RemovedPaths[removedPath]);

						EventManagerArgs ProcessEventData = new EventManagerArgs(WatchdogClientName);
						ProcessEventData.Args.Add("drive", RemovedPaths[removedPath]);
						ProcessEventData.Args.Add("action", "removed");
						EventManager.GetInstance().Fire(this,
							"System/DriveListChanged",
							ProcessEventData);
					}

					for (int readOnlyPath = 0; readOnlyPath < ReadOnlyPaths.Count; readOnlyPath++)
					{
						ms_Logger.Log(TraceModule.System,
							TraceLevel.Info,
							string.Format("StoreMonitor drive {0} became readonly, is full: {1}", ReadOnlyPaths[readOnlyPath].Path, ReadOnlyPaths[readOnlyPath].IsFull));

						EventManagerArgs ProcessEventData = new EventManagerArgs(WatchdogClientName);
						ProcessEventData.Args.Add("drive", ReadOnlyPaths[readOnlyPath].Path);
						// A drive that became read-only is reported to subscribers with the same
						// "removed" action as a drive that disappeared.
						ProcessEventData.Args.Add("action", "removed");
						EventManager.GetInstance().Fire(this,
							"System/DriveListChanged",
							ProcessEventData);
					}

					// Preprocessing, which may wipe an external card, runs before the "added"
					// event. Subscribers therefore see the card only after its contents are
					// settled.
					for (int addedPath = 0; addedPath < AddedPaths.Count; addedPath++)
					{
						if (!AddedPaths[addedPath].IsReadOnly)
						{
							PreprocessNewDrive(AddedPaths[addedPath]);
						}
						else
						{
							ms_Logger.Log(TraceModule.System,
								TraceLevel.Info,
								"StorageMonitor Monitor Drive " + AddedPaths[addedPath].Path + " detected as readonly");
						}
					}

					for (int addedPath = 0; addedPath < AddedPaths.Count; addedPath++)
					{
						ms_Logger.Log(TraceModule.System,
							TraceLevel.Info,
							"StoreMonitor drive {0} added", AddedPaths[addedPath].Path);

						EventManagerArgs ProcessEventData = new EventManagerArgs(WatchdogClientName);
						ProcessEventData.Args.Add("drive", AddedPaths[addedPath].Path);
						ProcessEventData.Args.Add("action", "added");
						EventManager.GetInstance().Fire(this,
							"System/DriveListChanged",
							ProcessEventData);
					}

					if (EnvironmentInfo.IsUnixPlatform())
					{
						if (m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID)
						{
							for (int readOnlyPath = 0; readOnlyPath < ReadOnlyPaths.Count; readOnlyPath++)
							{
								// This will allow us to repair/recover scratch space which takes priority over recordings.
								string MountPoint = ReadOnlyPaths[readOnlyPath].Path;
								string stdOut = string.Empty;
								string device = LinuxHelper.GetDeviceFromMountPoint(MountPoint, ref stdOut);
								string cmdOut = string.Empty;
								string cmdErr = string.Empty;
								// unmount and remount read-only status until we get smarter
								// run file system check with recovery and priority.
								string cmdLine = "(sleep 5 ; umount " + device + " ; e2fsck -p -f " + device + " ; mount -t ext4 -o noatime,errors=remount-ro " + device + " " + MountPoint + " )";
								uint status = (uint)LinuxHelper.ExecuteLinuxCommandEx(cmdLine, ref cmdOut, ref cmdErr);
								IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Info
									, "Command '{0}' returned {1}, out '{2}, err '{3}'", cmdLine, status, cmdOut, cmdErr);
							}
						}
						else
						{
							// This waits 2 s on the calling thread, either the monitor thread or
							// SuspendMonitoring, before the remount. The wait happens even when no
							// drive became read-only.
							Thread.Sleep(2000);

							for (int readOnlyPath = 0; readOnlyPath < ReadOnlyPaths.Count; readOnlyPath++)
							{
								// This will allow us to repair/recover scratch space which takes priority over recordings.
								string mountPoint = ReadOnlyPaths[readOnlyPath].Path;

								string stdOut = string.Empty, stdErr = string.Empty;
								string device = LinuxHelper.GetDeviceFromMountPoint(mountPoint, ref stdOut);
								stdOut = string.Empty;
								int status = LinuxHelper.ExecuteLinuxCommandEx("mount " + device + " -o remount,rw", ref stdOut, ref stdErr);
								
								uint checkStorage = 0;
								ms_Logger.Log(TraceModule.System, TraceLevel.Warn, "Remount rw drive {0} returned {1}", mountPoint, status);
								if (status == 0)
								{
									ms_Logger.Log(TraceModule.System, TraceLevel.Warn, "Checking drive {0} for errors", mountPoint);
									checkStorage = StorageManager.GetInstance().CheckDriveForErrors(mountPoint, true);
									ms_Logger.Log(TraceModule.System, TraceLevel.Warn, "Drive check for {0} returned {1}", mountPoint, checkStorage);

									// Not sure if we need this, but run check one more time if error happened otherwise do not do anything else.
									const uint SUCCESS_BUT_FILESYSTEM_WAS_FIXED = 256;
									if (checkStorage == SUCCESS_BUT_FILESYSTEM_WAS_FIXED)
									{
										ms_Logger.Log(TraceModule.System, TraceLevel.Warn, "Checking drive {0} for errors second time", mountPoint);
										checkStorage = StorageManager.GetInstance().CheckDriveForErrors(mountPoint, true);
										ms_Logger.Log(TraceModule.System, TraceLevel.Warn, "Drive check for {0} returned {1} for second time", mountPoint, checkStorage);
									}
								}

								// The drive goes back to read-only when the remount worked but a
								// check still returned non-zero, including a second pass that
								// returned 256 again.
								if (status == 0 && checkStorage != 0)
								{
									stdOut = string.Empty; stdErr = string.Empty;
									status = LinuxHelper.ExecuteLinuxCommandEx("mount " + device + " -o remount,ro", ref stdOut, ref stdErr);
									ms_Logger.Log(TraceModule.System, TraceLevel.Warn, "Remount ro drive {0} returned {1}", mountPoint, status);
								}

							}
						}
					}
				}
				catch (Exception ex)
				{
					ms_Logger.Log(TraceModule.System, ex);
				}
			}
		}

		/// <summary>
		/// Gets list of paths that could map to storage / directories that could hold recordings.
		/// Each path is guarrantee to represent a completely different disk from all other paths.
		/// For example, if /mnt/emmc-storage and /mnt/emmc-storage1 are different directories represensting \
		/// parts of the same physical storage (both parts are on EMMC), only one of these paths would be returned.
		/// 
		/// Consider the case with SSDs where we have 3 disks: 1 primary disk to run the OS and 2 ssds for storage
		/// Output would be something like:
		/// /mnt/emmc-storage
		/// /mnt/ssd/Disk1
		/// /mnt/ssd/Disk2
		/// Note that although /emmc-storage refers to a separate physical disk from 2 SSDs, we cannot count on OS
		/// directories being read-only.  As such, it must be returned as a directory to monitor.
		/// </summary>
		/// <returns></returns>
		private List<DriveDescription> GetAvailableDrives()
		{
			List<DriveDescription> driveDescriptions = null;

			// Returns an empty list while suspended, so callers see no drives at all.
			if (m_Suspended)
			{
				driveDescriptions = new List<DriveDescription>();
			}
			else if (EnvironmentInfo.IsUnixPlatform())
			{
				List<DriveDescription> driveInfos = new List<DriveDescription>();

				try
				{
					foreach (var line in File.ReadLines("/proc/mounts"))
					{
						if (!string.IsNullOrWhiteSpace(line))
						{
							string[] splitLine = line.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
							// /proc/mounts fields are device, mount point, fs type and options.
							// Field 3 starting with "ro," marks a read-only mount.
							if (splitLine.Length >= 2)
							{
								// if device is not present => skip it
								if (!CheckDevicePresent(splitLine[0]))
								{
									continue;
								}

								// when mounted remount,ro
								bool RO = false;
								if (splitLine.Length >= 4)
								{
									RO = splitLine[3].StartsWith("ro,");
								}

								bool Internal = IsDriveOfType(splitLine[1], INTERNAL_DRIVE_LIST);

								driveInfos.Add(new DriveDescription { Path = splitLine[1], IsInternal = Internal, IsReadOnly = RO });
							}
						}
					}
				}
				catch (FileNotFoundException e)
				{
					ms_Logger.Log(TraceModule.System, TraceLevel.Warn, string.Format("File Not Found exception was thrown : {0}", e));
				}

				// These are system mount points that are never offered as storage. Exact string
				// matching is used, so a subdirectory of one of them is not excluded.
				List<string> knownMountPoints = new List<string>
				{
					"/",
					"/ionapp",
					"/iondata", "/ionfwupd",
					"/ionprod", "/mnt/vendor/persist", "/mnt/vendor/persist",
					"/vendor/firmware_mnt", "/vendor/dsp",
					"/vendor", "/data",
					"/cache", "/dsp", "/firmware", "/bt_firmware",
					"/overlay", "/persist"
				};

				MountPointEqualityComparer equalityComparer = new MountPointEqualityComparer();
				MountPointInverseDepthComparer inverseDepthComparer = new MountPointInverseDepthComparer();
				driveDescriptions = driveInfos
					.Distinct(equalityComparer)
					.Where(x => !knownMountPoints.Contains(x.Path))
					.OrderBy(x => x.Path, inverseDepthComparer)
					.ToList();
			}
			else
			{
				driveDescriptions = Environment.GetLogicalDrives().Select(x => CreateDriveDescription(x)).ToList();
				if (ConfigurationSettings.GetInstance().IsEmulator)
				{
					driveDescriptions = driveDescriptions.Where(x => x.Path.StartsWith("C") || x.Path.StartsWith("D")).ToList();
				}
			}

			// On Android hardware, a mount reporting a total size of 0 is marked read-only. A
			// drive whose size query fails also gets 0 from GetDriveFreeSpace, so it is marked
			// read-only too.
			if (m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID && !ConfigurationSettings.GetInstance().IsEmulator)
			{
				// Ignoring mounted partitons with 0 bytes size.
				//Within android if mounted Backup would be mounted as RO, mount apears as partition with 0 bytes.
				foreach (var drive in driveDescriptions)
				{
					long total = 0;
					GetDriveFreeSpace(drive.Path, out total);
					if (total == 0)
					{
						drive.IsReadOnly = true;
					}
				}
			}

			return driveDescriptions;
		}



		/// <summary>
		/// Create a DriveDescription instancefrom a path adding all relevant parameters.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		private DriveDescription CreateDriveDescription(string path)
		{
			// On Windows the C: drive always starts out read-only here. Initialize later clears
			// the flag when only one drive exists.
			return new DriveDescription
			{
				Path = path,
				IsInternal = !ConfigurationSettings.GetInstance().IsEmulator && IsDriveOfType(path, INTERNAL_DRIVE_LIST),
				IsReadOnly = EnvironmentInfo.IsWindowsPlatform() &&
							 string.Equals(System.IO.Path.GetPathRoot(path), "C:\\", StringComparison.OrdinalIgnoreCase)
			};
		}




		/// <summary>
		/// Gets the mount info of the currently mounted device on mountpoint.
		/// Equivilent to /bin/mount /mountpoint
		/// </summary>
		/// <param name="Path">The path.</param>
		/// <param name="Device">The device (e.g. /dev/mmcblk1p1 or /tmp/storage/hd1 ). Empty if hasn't been found.</param>
		/// <param name="MountPoint">The mount point (e.g. /mnt/emmc-storage). Empty if hasn't been found.</param>
		private static void GetMountInfo(string Path, ref string Device, ref string MountPoint)
		{
			string DeviceName = string.Empty;
			string MP = string.Empty;

			try
			{
				foreach (var line in File.ReadLines("/proc/mounts"))
				{
					if (!string.IsNullOrWhiteSpace(line))
					{
						string[] splitLine = line.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
						// Matches the first /proc/mounts entry whose mount point equals Path
						// exactly. The root "/" is never matched, so asking for "/" gives empty
						// results.
						if (splitLine.Length >= 2 && splitLine[1] != "/" && Path.Equals(splitLine[1]))
						{
							DeviceName = splitLine[0];
							MP = splitLine[1];
							break;
						}
					}
				}
			}
			catch (FileNotFoundException e)
			{
				ms_Logger.Log(TraceModule.System, TraceLevel.Warn, string.Format("File Not Found exception was thrown in GetMountInfo: {0}", e));
			}
			Device = DeviceName;
			MountPoint = MP;
		}

		[Flags]
		public enum LinuxDeviceType
		{
			DISK = 1,
			PARTITION = 2
		}

		public class LinuxDevice
		{
			public string Device { get; set; }
			public LinuxDeviceType Type { get; set; }
			public List<LinuxDevice> Partitions { get; set; }
			public string MountPoint { get; set; }
			public string UUID { get; set; }
			public string FsType { get; set; }
		}



		/// <summary>
		/// Always returns null after the board-family query. Initialize replaces null with an empty
		/// list, so the boot-time check-and-mount loop does nothing.
		/// </summary>
		public static List<LinuxDevice> GetLinuxDevices()
		{
			BoardInfoWrapper.GetBoardFamily(BoardInfoBoard.BOARDINFO_BOARD_LOCAL);
			return null;
		}

		private static List<LinuxDevice> GetLinuxDevicesInternal(string path)
		{
			string[] mounted = Directory.GetFiles(path);
			var mounts = File.ReadAllLines("/proc/mounts").Select(m => m.Split(' ')).ToList();
			var devices = mounted
				.Where(blk => blk.StartsWith(path + "/mmcblk") && !blk.Contains("mmcblk0"))
				.Select(blk => new LinuxDevice
				{
					Partitions = new List<LinuxDevice>(),
					MountPoint = string.Empty,
					UUID = string.Empty,
					FsType = string.Empty,
					Device = blk,
					Type = blk.Contains("p") ? LinuxDeviceType.PARTITION : LinuxDeviceType.DISK
				})
				.ToList();

			foreach (var parentDevice in devices.Where(d => d.Type.HasFlag(LinuxDeviceType.DISK)))
			{
				foreach (var device in devices.Where(d => d.Type.HasFlag(LinuxDeviceType.PARTITION)))
				{
					if (device.Device.StartsWith(parentDevice.Device))
					{
						parentDevice.Partitions.Add(device);
					}
				}
				// A disk with no partitions is flagged as a partition as well, so it gets probed
				// and can be mounted directly.
				if (parentDevice.Partitions.Count == 0)
				{
					parentDevice.Type |= LinuxDeviceType.PARTITION;
				}
			}

			foreach (var device in devices.Where(d => d.Type.HasFlag(LinuxDeviceType.PARTITION)))
			{
				string stdout = "";
				string stderr = "";
				var res = (uint)LinuxHelper.ExecuteLinuxCommandEx("blkid -s UUID -s TYPE " + device.Device, ref stdout, ref stderr);
				if (res == 0)
				{
					// blkid output is split on quotes. Indexes 1 and 3 are the first two quoted
					// values, read as UUID then TYPE, which holds only when both tags are printed
					// in that order.
					var split = stdout.Split('"');
					if (split.Count() >= 4)
					{
						device.UUID = split[1];
						device.FsType = split[3];
					}
				}
				var mount = mounts.FirstOrDefault(m => m[0].Equals(device.Device));
				if (mount != null)
				{
					device.MountPoint = mount[1];
				}
			}
			return devices;
		}

		/// <summary>
		/// Checks if device file is present.
		/// </summary>
		/// <param name="DeviceName">Name of the device.</param>
		/// <returns>true if present, false otherwise</returns>
		private bool CheckDevicePresent(string DeviceName)
		{
			bool rVal = true;

			if ((DeviceName == string.Empty) || (!File.Exists(DeviceName)))
			{
				rVal = false;
			}

			return rVal;
		}

		/// <summary>
		/// Unmounts the specified folder.
		/// </summary>
		/// <param name="MountPoint">The mount point.</param>
		private void UnmountFolder(string MountPoint)
		{
			// Repeats the unmount, waiting 4 s (250 ms × 16) between attempts, until the mount
			// point no longer appears in /proc/mounts. There is no retry limit, so a mount that
			// cannot be released keeps this loop running.
			string DeviceName = string.Empty;
			string MP = string.Empty;
			bool first = true;
			do
			{
				// Collecting garbage before each attempt finalizes unreferenced file handles that
				// could keep the mount busy.
				GC.Collect();
				if (!first)
				{
					Thread.Sleep(MONITORTHREAD_SLEEP_TIME * 16);
				}
				first = false;
				if (m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_ANDROID ||
					m_BoardFamily == BoardInfoBoardFamily.BOARDINFO_BOARD_FAMILY_RENNEDOR_IM)
				{
					LinuxHelper.ExecuteLinuxCommand("/bin/umount " + MountPoint);
				}
				else
				{
					LinuxHelper.ExecuteLinuxCommand("/bin/busybox umount " + MountPoint);
				}
				GetMountInfo(MountPoint, ref DeviceName, ref MP);
				ms_Logger.Log(TraceModule.System, TraceLevel.Debug, "UnmountFolder : {0} ?{1}? ?{2}?", MountPoint, DeviceName, MP);
			} while (MountPoint == MP);
		}


		/// <summary>
		/// Gets the drive info.
		/// </summary>
		/// <param name="Path">The path.</param>
		/// <param name="Device">The device.</param>
		/// <param name="MountPoint">The mount point (logical drive the path starts with).</param>
		private void GetDriveInfo(string Path, ref string Device, ref string MountPoint)
		{
			string DeviceName = string.Empty;
			string MP = string.Empty;

			//find drive in list of mounted paths
			string[] availdrives = Environment.GetLogicalDrives();
			int driveIndex;
			bool found = false;
			// The first logical drive whose root prefixes the path wins. The device is always
			// returned empty.
			for (driveIndex = 0; ((driveIndex < availdrives.Length) && !found); driveIndex++)
			{
				if (Path.StartsWith(availdrives[driveIndex]))
				{
					MP = availdrives[driveIndex];
					found = true;
				}
			}
			Device = DeviceName;
			MountPoint = MP;
		}

		/// <summary>
		/// prepocessing to ensure new media can be safely recorded
		/// * delete old files on cards used by another device
		/// </summary>
		/// <param name="driveInfo">The drive path.</param>
		private void PreprocessNewDrive(DriveDescription driveInfo)
		{
			// Card wiping is skipped on the emulator and on the OPS board type.
			if (ConfigurationSettings.GetInstance().IsEmulator || BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARDINFO_BOARD_LOCAL)
				== BoardInfoBoardType.BOARDINFO_BOARDID_OPS)
			{
				// No need to clean up other devices if we're in the emulator
				return; //add check for ops board.
			}

			BoardInfoMacAddress mac = default(BoardInfoMacAddress);
			BoardInfoWrapper.GetMacAddress(BoardInfoBoard.BOARDINFO_BOARD0, BoardInfoCpu.BOARDINFO_CPU0,
				BoardInfoNetIf.BOARDINFO_NETIF_ETH0, ref mac);

			// The marker file name carries this unit's ETH0 MAC address. A card holding a marker
			// with a different name, or more than one marker, counts as used by another unit.
			string ExistingDataFile = string.Format("StoreInfo_{0}.dat", mac.ToString());

			string StorageInfoFileSearch = "StoreInfo_*.dat";

			bool wipedrive = false;
			bool newtoion = false;
			if (IsDriveOfType(driveInfo.Path, new List<BoardInfoStorageDeviceType>() { BoardInfoStorageDeviceType.BOARDINFO_STORAGE_EXTERNAL_CARD }))
			{
				newtoion = true;

				// Only external cards are checked and stamped. A card with no marker is not wiped,
				// only stamped.
				string[] StorageInfo = Directory.GetFiles(driveInfo.Path, StorageInfoFileSearch);
				string dataPath = Path.Combine(driveInfo.Path, ExistingDataFile);
				if (StorageInfo.Length > 1)
				{
					wipedrive = true;
				}
				else if ((StorageInfo.Length == 1) && (dataPath.CompareTo(StorageInfo[0]) != 0))
				{
					// remove files pertaining to previous device.
					wipedrive = true;
					ms_Logger.Log(TraceModule.System, TraceLevel.Debug, "StoreMonitor PreprocessNewDrive old device");
				}
			}

			// Deletes every directory and file at the drive root, including any foreign marker
			// files. Any I/O error is thrown to the caller.
			if (wipedrive)
			{
				// wipe out drive 
				string[] Dirs = Directory.GetDirectories(driveInfo.Path);
				foreach (string dir in Dirs)
				{
					Directory.Delete(dir, true);
					ms_Logger.Log(TraceModule.System, TraceLevel.Debug, "Delete directory: " + dir);
				}

				string[] files = Directory.GetFiles(driveInfo.Path);
				foreach (string file in files)
				{
					File.Delete(file);
					ms_Logger.Log(TraceModule.System, TraceLevel.Debug, "Delete file: " + file);
				}
			}

			// The marker is created after the wipe, so a wiped card ends with exactly this unit's
			// marker.
			if (newtoion)
			{
				string FilePath = Path.Combine(driveInfo.Path, ExistingDataFile);
				if (!File.Exists(FilePath))
				{
					System.IO.FileStream propertiesFile = File.Create(FilePath);
					propertiesFile.Close();
					propertiesFile.Dispose();
				}
			}

			IonIO.CleanupLostDir(driveInfo.Path);
		}


		/// <summary>
		/// Gets the drive free space.
		/// </summary>
		/// <param name="DrivePath">The drive path.</param>
		/// <param name="TotalSize">Size of the total.</param>
		/// <returns>available drive space</returns>
		public long GetDriveFreeSpace(string DrivePath, out long TotalSize)
		{
			long FreeSpace = 0;
			TotalSize = 0;
			try
			{
				DriveInfo di = new DriveInfo(IonDriveInfo.GetRootFolder(DrivePath));
				FreeSpace = di.TotalFreeSpace;
				TotalSize = di.TotalSize;
			}
			catch (Exception ex)
			{
				// Drive might have ejected abruptly. DriveInfo would fail, we make sure we are logging the exception only the first rime.
				if (!m_CatchFloodProtection)
				{
					IonLogger.GetInstance().Log(TraceModule.Recorder, TraceLevel.Error, string.Format("StorageMonitor::GetDriveFreeSpace: Exception: {0}", ex));
					m_CatchFloodProtection = true;
				}
			}

			return FreeSpace;
		}

		private bool m_CatchFloodProtection = false;
		#endregion
	}
}
