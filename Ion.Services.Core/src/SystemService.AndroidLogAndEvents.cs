/*
 * Runs external logging commands and copies their output line by line into numbered files in a
 * private data store folder, starting a new file once the current one reaches 10 MiB, and handles
 * system events subscribed through EventSubscriber. The logcat and dmesg starters both call
 * AndroidLogStartInternal. They skip the start while their running flag is set, and keep the
 * process and writer in fields so the capture can be shut down later. Most handlers do local work,
 * such as refreshing network state or logging, then pass the event on to service listeners via
 * RaiseOnEventFired. The data store move and the configuration reset run on system pool threads,
 * not on the thread that delivered the event.
 */
using Ion.Framework;
using Ion.Framework.Android;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.UnitDiscovery;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;


using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

using System.Threading;

using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.Services.Core
{
	public sealed partial class SystemService : BaseService, ISystemService
	{
		/// <summary>
		/// Opens the first file, named prefix plus the number from ManageAndroidLogFile, then
		/// starts the command with redirected standard output and returns Process.Start's result.
		/// The output and exit callbacks share the writer, the file number and a closed flag
		/// captured from this method, all guarded by one lock object.
		/// </summary>
		private bool AndroidLogStartInternal(string folder, string command, string arg, string filePrefix, ref Process proc, ref StreamWriter writer)
		{
			Directory.CreateDirectory(folder);
			int file_num = ManageAndroidLogFile(folder);
			String fileName = Path.Combine(folder, filePrefix + file_num);
			// FileShare.ReadWrite lets the file be opened for reading while capture is still
			// writing to it.
			FileStream f = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite, 256, useAsync: true);
			StreamWriter fileWriter = new StreamWriter(f);
			object fileWriterLock = new object();
			bool fileWriterClosed = false;

			var info = new ProcessStartInfo(
				command,
				arg)
			{
				RedirectStandardOutput = true,
				UseShellExecute = false,
				CreateNoWindow = true
			};

			proc = new Process()
			{
				StartInfo = info,
				EnableRaisingEvents = true
			};

			proc.OutputDataReceived += (_sender, _e) =>
			{
				// Output lines arrive on pool threads, so the lock keeps rotation and the Exited
				// handler's close from overlapping a write.
				lock (fileWriterLock)
				{
				// Once the exit handler has closed the writer, any late lines are dropped instead
				// of written to a closed stream.
				if (fileWriterClosed)
				{
					return;
				}
				fileWriter.WriteLine(_e.Data);
				// Flushing after every line pushes the bytes into the FileStream, so the length
				// check below counts them.
				fileWriter.Flush();

				// The limit is 10 * 1024 * 1024 = 10,485,760 bytes. The line that crosses it stays
				// in the old file, and the next line starts the new file.
				if (fileWriter.BaseStream.Length >= 10 * 1024 * 1024)
				{
					fileWriter.Close();
					file_num = ManageAndroidLogFile(folder);

					fileName = Path.Combine(folder, filePrefix + file_num);
					f = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite, 256, useAsync: true);
					fileWriter = new StreamWriter(f);
				}
				}
			};
			proc.Exited += (_sender, _e) =>
			{
				(_sender as Process)?.WaitForExit();
				lock (fileWriterLock)
				{
					fileWriterClosed = true;
					fileWriter.Close();
				}
			};

			// Hands the first writer back to the caller through the ref parameter before the
			// process starts.
			writer = fileWriter;

			var result = proc.Start();
			// Asynchronous reading can only begin after Start. Without this call,
			// OutputDataReceived would never fire.
			proc.BeginOutputReadLine();
			return result;
		}

		private void AndroidLogAppStartInternal()
		{
			// The flag prevents a second logcat process while one capture is recorded as running.
			if (!m_LogAndroidAppIsRunning)
			{
				string folder = Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(m_AndroidLogging).FullName, ANDROID_LOG_DIRECTORY);
				// "-b all" makes logcat read every log buffer, and the files are named app-
				// followed by the file number.
				m_LogAndroidAppIsRunning = AndroidLogStartInternal(folder, @"/bin/logcat", "-b all", "app-", ref m_LogcatProc, ref m_AndroidAppfileWriter);
			}
		}

		private void AndroidLogDmesgStartInternal()
		{
			if (!m_LogAndroidDmesgIsRunning)
			{
				string folder = Path.Combine(EnvironmentInfo.GetPrivateDataStoreDirectory(m_AndroidLogging).FullName, ANDROID_DMESG_LOG_DIRECTORY);
				// "-w" keeps dmesg running and printing new kernel messages, so the capture
				// continues until the process is killed.
				m_LogAndroidDmesgIsRunning = AndroidLogStartInternal(folder, @"dmesg", "-w", "dmesg-", ref m_DmesgProc, ref m_AndroidDmesgfileWriter);
			}
		}

		[EventSubscriber("System/StopAndroidLog")]
		public void AndroidLogStop(object sender, string topicName, EventArgs e)
		{
			// Stop persistent logging and delete flag file
			string flagFile = Path.Combine(EnvironmentInfo.GetConfigurationDirectory().FullName, ANDROID_PERM_LOG_FILE);
			if (File.Exists(flagFile))
			{
				File.Delete(flagFile);
			}

			// KillAndroidLog is called only when at least one capture is flagged as running. The
			// flag file is removed either way.
			if (m_LogAndroidAppIsRunning || m_LogAndroidDmesgIsRunning)
			{
				KillAndroidLog();
			}
		}

		[EventSubscriber("System/PrivateDataStoreChanged")]
		public void OnDataStoreMoved(object sender, string topicName, EventArgs e)
		{
			Ion.Framework.Helpers.IThreadManager threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();
			// GetPoolThread returns -1 when no thread could be created. The failure is only
			// logged, and the event is still forwarded below.
			if (-1 == threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "SystemServiceDataStoreMove",
				ProcessDataStoreMove, true, null))
			{
				m_Logger.Log(Ion.Framework.Logging.TraceModule.Services, TraceLevel.Warn, "Error while creating ProcessDataStoreMove thread");
			}

			//Raise the event on event fired for system service notifications.
			base.RaiseOnEventFired(sender.ToString(), topicName, e);
		}


		[EventSubscriber("System/SlaveUpdateState")]
		public void OnSlaveUpdateState(object sender, string topicName, EventArgs e)
		{
			// The "Starting" entry of the event arguments is converted to the CPU manager's
			// update-in-progress flag.
			m_CpuManager.IsSlaveUpdateInProgress = Convert.ToBoolean((e as EventManagerArgs)["Starting"]);
		}



		[EventSubscriber("System/OnServicesRegistered")]
		public void OnServicesRegistered(object sender, string topicName, EventArgs e)
		{
			// Listener ids queued while services were still registering are started here. Clearing
			// the list and setting m_AllServicesRegistered happen under the same lock as the
			// starts.
			lock (m_ListenerIdListLock)
			{
				foreach (int listenerId in m_ListenerIdList)
				{
					// A listener that throws is logged, and the rest of the list is still started.
					try
					{
						DiscoveryHelper.GetInstance().StartListeners(listenerId);
					}
					catch (Exception ex)
					{
						m_Logger.Log(TraceModule.Services, TraceLevel.Error, "Exception trying to start listener");
						m_Logger.Log(TraceModule.Services, ex);
					}
				}

				m_ListenerIdList.Clear();

				m_AllServicesRegistered = true;
			}

			EventRecorderService ers = ServiceManager.GetInstance().GetService("EventRecorderService") as EventRecorderService;
			if (ers != null)
			{
				var lastKnownUpdate = GetAliveTime();

				var aliveFileEventManagerArgs = new EventManagerArgs("SystemService");
				// A GetAliveTime result of DateTime.MinValue means there is no earlier alive time,
				// so "lastknownupdate" is left out of the Booting event.
				if (lastKnownUpdate != DateTime.MinValue)
				{
					aliveFileEventManagerArgs["lastknownupdate"] = lastKnownUpdate.ToString(CultureInfo.InvariantCulture);
				}

				// The stop signal is reset before the alive-file thread starts, so an earlier stop
				// request does not end the new thread at once.
				m_WriteFileStopRequested.Reset();
				EventManager.GetInstance().Fire("SystemService", "System/Booting", aliveFileEventManagerArgs);
				m_WriteFileThreadId = ThreadManager.GetInstance().GetPoolThread(ThreadManager.GetInstance().SystemThreadPoolId, "AliveFileWriter", WriteAliveFileThread, true, null);

				if (m_CpuManager.IsGpsSupported())
				{
					m_CpuManager.FireGpsStatusEvent();
				}
			}
		}

		[EventSubscriber("System/ResourcesChanged")]
		public void OnResourcesChanged(object sender, string topicName, EventArgs e)
		{
			base.RaiseOnEventFired("system", "System/ResourcesChanged", e);
		}

		[EventSubscriber("System/NewGpsPosition")]
		void OnGpsStatusChanged(object sender, string topicName, EventArgs e)
		{
			//Raise the event on event fired for system service notifications.
			base.RaiseOnEventFired("system", "System/NewGpsPosition", e);
		}

		[EventSubscriber("System/NetworkConnectionStatusChanged")]
		void OnNetworkConnectionStatusChanged(object sender, string topicName, EventArgs e)
		{
			Ion.Framework.EventManagerArgs nettype = (Ion.Framework.EventManagerArgs)e;

			if (m_NetLogActive)
			{
				object level;
				// "level" may be missing from the arguments, so TryGetValue is used and an empty
				// string is logged instead. The other keys are indexed directly.
				nettype.Args.TryGetValue("level", out level);
				m_Logger.Log(Ion.Framework.Logging.TraceModule.Services, TraceLevel.Debug,
					string.Format("SystemService::OnNetworkConnectionStatusChanged  id='{0}' type='{1}' status='{2}' level='{3}' flags='{4}'", nettype.Args["id"], nettype.Args["type"], nettype.Args["status"],
					(level == null ? string.Empty : level), nettype.Args["flags"]));
			}

			//Raise the event on event fired for system service notifications.
			base.RaiseOnEventFired("system", "System/NetworkConnectionStatusChanged", e);
		}

		[EventSubscriber("System/NetworkInterfaceStateChanged")]
		void OnNetworkInterfaceStateChanged(object sender, string topicName, EventArgs e)
		{
			// The network state is refreshed before forwarding, so listeners that react to the
			// event see the new interface state.
			m_NetworkHelper.Refresh();

			//Raise the event on event fired for system service notifications.
			base.RaiseOnEventFired("system", "System/NetworkInterfaceStateChanged", e);

			Ion.Framework.EventManagerArgs args = (Ion.Framework.EventManagerArgs)e;
			m_Logger.Log(Ion.Framework.Logging.TraceModule.Services, TraceLevel.Warn,
				string.Format("SystemService::OnNetworkInterfaceStateChanged - id: {0}, type: {1}, state: {2}",
				args.Args["id"], args.Args["type"], args.Args["state"]));

		}

		/// <summary>
		/// Handles the Reset Configuration command.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="topicName">Name of the topic.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		public void OnResetConfigurationTriggered(object sender, string topicName, EventArgs e)
		{
			try
			{
				EventManagerArgs args = (EventManagerArgs)e;
				bool resetNetwork = Convert.ToBoolean(args.Args["network"]);
				bool eraseUserData = Convert.ToBoolean(args.Args["userdata"]);

				m_Logger.Log(TraceModule.Services, TraceLevel.Warn, "Reset configuration, reason: " + (string)args.Args["info"]);
				m_Logger.Log(TraceModule.Services, TraceLevel.Warn, "The system will reboot all services");
				// On an emulator, the request is only written to the console and nothing is reset.
				if (ConfigurationSettings.GetInstance().IsEmulator || (BoardInfoWrapper.GetBoardType(BoardInfoBoard.Current) == BoardInfoBoardType.Emulator))
				{
					Console.WriteLine("Ignoring ResetConfiguration request.");
					return;
				}
				(m_Logger as IUserAccessLogger)
					?.Log(TraceModule.Services, UserAccessAction.ApplicationActivity,
						$"Factory reset initiated. reason: {(string)args.Args["info"]} | network: {resetNetwork} | userdata: {eraseUserData}");

				EventManagerArgs emArgs = new EventManagerArgs("system");
				emArgs["network"] = resetNetwork;
				emArgs["userdata"] = eraseUserData;
				// ResetConfigurationInitiated is fired asynchronously with the same flags before
				// the reset thread is started.
				EventManager.GetInstance().FireAsync("system", "System/ResetConfigurationInitiated", emArgs);

				Ion.Framework.Helpers.IThreadManager threadManager = Ion.Framework.Helpers.ThreadManager.GetInstance();
				// The reset itself runs on a pool thread, because preparing the reset and the
				// delayed reboot would otherwise block the event handler.
				threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "ResetConfiguration",
					(ThreadStart)delegate
					{
						ResetConfigurationEntry(resetNetwork, eraseUserData);
					}, true, null);
			}
			catch (Exception ex)
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Error, string.Format("SystemService::OnResetConfigurationTriggered: {0}", ex));
			}
		}

		private void OnNetworkActiveInterfaceChanged(object sender, string topicName, EventArgs e)
		{
			lock (m_AutomaticDateTimeLock)
			{
				// While automatic date and time is on, turning it off and on again makes time sync
				// restart on the new active interface. The lock keeps a concurrent change to
				// AutomaticDateTime out of this sequence.
				if (AutomaticDateTime)
				{
					m_CmdSystemManager?.SetSystemAutoTime(false);
					m_CmdSystemManager?.SetSystemAutoTime(true);
				}
			}
		}

		private void SystemClockTimeJumped(object sender, string topicName, EventArgs e)
		{
			var args = e as EventManagerArgs;
			if (args != null)
			{
				var delta = args["deltaTicks"];
				// Only a boxed long is logged. A missing or differently typed "deltaTicks" is
				// ignored.
				if (delta is long)
				{
					var delta64 = (long)delta;
					// Example: a deltaTicks of -36,000,000,000 gives a one-hour span with sign
					// "-", logged as "-0d 01:00:00.0000000".
					var timeSpan = new TimeSpan(Math.Abs(delta64));
					var sign = (delta64 >= 0) ? "+" : "-";
					(m_Logger as IUserAccessLogger)
						?.Log(TraceModule.Services, UserAccessAction.TimeSettingsChanged,
							$"System clock change detected. "
								+ $"| Time synchronized by : {sign}{timeSpan:d'd 'hh':'mm':'ss'.'fffffff} "
								+ $"| New system time: {DateTime.UtcNow:O}");
				}
			}
		}


		private void ResetConfigurationEntry(bool resetNetwork, bool eraseUserData)
		{
			//Framework: Prepare,Reset Configuration Files

			try
			{
				ServiceManager.GetInstance().PrepareResetConfiguration(resetNetwork, eraseUserData);
				// The reboot, delayed by 3000 ms, is requested only if PrepareResetConfiguration
				// returns normally. An exception is logged and no reboot follows.
				DelayedReboot(3000, RebootInfo.ResetConfig);
			}
			catch (Exception ex)
			{
				m_Logger.Log(TraceModule.Services, TraceLevel.Error, string.Format("SystemService::ResetConfigurationEntry: {0}", ex));
			}
		}
	}
}
