/*
 * Manages one cached helper per app key that wraps a BranoZo client for a single organization,
 * plus a shared registry of per-device helpers keyed by cloud device id. Initialize fetches the
 * organization, creates its local cache folder, subscribes to the client's cloud events and log
 * messages, and starts a background thread that calls Synchronize on a fixed interval. Cloud
 * events also trigger Synchronize or fire an archive event directly. Synchronize asks the client
 * for a diff, refreshes matching device helpers and fires EventManager events for organization,
 * device and video-source changes. s_LockObject guards the static registries and thread
 * start/stop, while m_SyncLock serializes Synchronize between the monitoring thread and event
 * callbacks.
 */
using Ion.BranoZo.Client;
using Ion.Services.Devices.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Logging;
using TraceLevel = Ion.Framework.Logging.TraceLevel;

namespace Ion.BranoZo.Client.Protocol
{
	internal class BranoZoOrganizationClientHelper : IBranoZoOrganizationClientHelper, IDisposable, IBranoZoDebug
	{
		#region Members
		/// <summary>
		/// Holds only helpers whose Initialize succeeded, so a failed key is retried on the next
		/// request.
		/// </summary>
		private static readonly Dictionary<string, BranoZoOrganizationClientHelper> s_Helpers = new Dictionary<string, BranoZoOrganizationClientHelper>();
		/// <summary>
		/// Keyed by device id alone and shared by every organization helper, which is why
		/// Synchronize compares OrganizationId before refreshing an entry.
		/// </summary>
		private static Dictionary<string, BranoZoDeviceClientHelper> s_DeviceHelpers = new Dictionary<string, BranoZoDeviceClientHelper>();

		/// <summary>
		/// StopMonitoringThread sets this to end the monitoring loop, which polls it in one-second
		/// waits.
		/// </summary>
		private readonly ManualResetEvent m_DeviceMonitoringResetEvent = new ManualResetEvent(false);
		private IBranoZoClient m_BranoZoClient = null;
		private CloudOrganizationV1 m_Organization = null;
		private string m_OrganizationCachePath = null;
		private Thread m_DeviceMonitoringThread = null;
		/// <summary>
		/// Seconds between periodic syncs; a value below zero, set through MonitoringFrequency,
		/// leaves the thread stopped.
		/// </summary>
		private int m_DeviceMonitoringThreadFrequency = 30;
		private readonly int m_MinMonitoringFrequency = 30;
		private readonly int m_MinDebugMonitoringFrequency = 5;
		private readonly ILogger m_Logger = IonLogger.GetInstance();
		private bool m_Disposed = false;
		private readonly object m_SyncLock = new object();
		private IOPSService m_OPSService = null;

		/// <summary>
		/// Seconds, compared against millisecond tick counts after multiplying by 1000.
		/// </summary>
		private readonly ulong m_DeviceSanityCheckMonitoringThreadFrequency = 30;
		/// <summary>
		/// Starts true so the first loop pass, about one second after the thread starts, syncs at
		/// once instead of waiting a full interval.
		/// </summary>
		private bool m_Synchronize = true;

		/// <summary>
		/// A Monitor lock, so it is re-entrant on one thread; the one-argument factory relies on
		/// that when it calls the overload that locks again.
		/// </summary>
		private static readonly object s_LockObject = new object();

		#endregion

		#region C'tor/D'tor

		/// <summary>
		/// Instances come only from GetOrganizationClientHelperInstance, which keeps one per app
		/// key.
		/// </summary>
		private BranoZoOrganizationClientHelper() { }

		/// <summary>
		/// The finalizer passes false, so it only marks the object disposed and leaves the thread
		/// and client untouched.
		/// </summary>
		~BranoZoOrganizationClientHelper()
		{
			Dispose(false);
		}

		#endregion

		#region Destroy

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Stops the thread before unhooking handlers and disposing the client, so no periodic
		/// Synchronize runs against a disposed client. It does not remove the instance from
		/// s_Helpers; ReleaseOrganizationClientHelperInstance does that.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!m_Disposed)
			{
				if (disposing)
				{
					StopMonitoringThread();

					if (m_BranoZoClient != null)
					{
						m_BranoZoClient.OnCloudEventReceived -= HandleCloudEvent;
						m_BranoZoClient.OnLogMessage -= HandleLogMessage;
						((IDisposable)m_BranoZoClient).Dispose();
					}
				}

				m_Disposed = true;
			}
		}

		#endregion

		#region IBranoZoOrganizationClientHelper methods

		public static IBranoZoOrganizationClientHelper GetOrganizationClientHelperInstance(string appKey)
		{
			lock (s_LockObject)
			{
				return GetOrganizationClientHelperInstance(appKey, new List<string>(), new List<string>());
			}
		}

		/// <summary>
		/// For a key already registered, the cached helper is returned and the supplied properties
		/// and commands are ignored. If Initialize fails, the new, uninitialized helper is still
		/// returned but not stored.
		/// </summary>
		public static IBranoZoOrganizationClientHelper GetOrganizationClientHelperInstance(string appKey,
			ICollection<string> supportedProperties, ICollection<string> supportedCommands)
		{
			BranoZoOrganizationClientHelper helper = null;

			lock (s_LockObject)
			{
				if (!s_Helpers.TryGetValue(appKey, out helper))
				{
					helper = new BranoZoOrganizationClientHelper();
					if (helper.Initialize(appKey, supportedProperties, supportedCommands))
					{
						s_Helpers[appKey] = helper;
					}
				}
			}

			return helper;
		}

		/// <summary>
		/// A new helper is built with this organization's data path; an existing one is refreshed
		/// instead, with any refresh exception swallowed so the cached helper is still returned. A
		/// helper whose Initialize fails is returned without being cached.
		/// </summary>
		public IBranoZoDeviceClientHelper GetDeviceClientHelperInstance(string cloudDeviceId)
		{
			BranoZoDeviceClientHelper helper = null;
			lock (s_LockObject)
			{
				if (!s_DeviceHelpers.TryGetValue(cloudDeviceId, out helper))
				{
					helper = new BranoZoDeviceClientHelper(this);
					if (helper.Initialize(cloudDeviceId, OrganizationDataPath))
					{
						s_DeviceHelpers[cloudDeviceId] = helper;
					}
				}
				else
				{
					try
					{
						helper.Refresh();
					}
					catch
					{
					}
				}
			}

			return helper;
		}

		/// <summary>
		/// Only unregisters; the helper is not disposed and its thread keeps running until Dispose
		/// is called.
		/// </summary>
		public void ReleaseOrganizationClientHelperInstance(string appKey)
		{
			lock (s_LockObject)
			{
				if (s_Helpers.ContainsKey(appKey))
				{
					s_Helpers.Remove(appKey);
				}
			}
		}


		public void ReleaseDeviceClientHelperInstance(string cloudDeviceId)
		{
			lock (s_LockObject)
			{
				if (s_DeviceHelpers.ContainsKey(cloudDeviceId))
				{
					s_DeviceHelpers.Remove(cloudDeviceId);
				}
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Returns false for a null or empty key or when the organization could not be fetched. In
		/// that case no handlers are attached and no thread is started.
		/// </summary>
		private bool Initialize(string appKey, ICollection<string> supportedProperties, ICollection<string> supportedCommands)
		{
			if (string.IsNullOrEmpty(appKey))
			{
				return false;
			}

			m_OPSService = ServiceManager.GetInstance().GetService("OpenPlatformService") as IOPSService;

			m_BranoZoClient = BranoZoClient.GetBranoZoClientInstance(appKey);
			// ToList copies each collection so ForEach can be used on any ICollection.
			supportedProperties.ToList().ForEach(p => { m_BranoZoClient.AddSupportedProperty(p); });
			supportedCommands.ToList().ForEach(c => { m_BranoZoClient.AddSupportedCommand(c); });

			// Sets m_Organization and the cache path; errors are swallowed, leaving m_Organization
			// null so the return below is false.
			GetUpdateOrganizationInformation();

			if (m_Organization != null)
			{
				m_BranoZoClient.OnCloudEventReceived += HandleCloudEvent;
				m_BranoZoClient.OnLogMessage += HandleLogMessage;
				StartMonitoringThread();
			}

			return m_Organization != null;
		}

		public bool IsDebugEnabled { get; set; }
		#endregion

		#region IBranoZoDebug

		/// <summary>
		/// Debug calls go straight to the client, which must also implement IBranoZoDebug or the
		/// cast throws.
		/// </summary>
		public List<string> GetEndpoints() => ((IBranoZoDebug)m_BranoZoClient).GetEndpoints();

		public string GetStreamingEndpoint(string deviceId, string videoSourceId, string profileId) => ((IBranoZoDebug)m_BranoZoClient).GetStreamingEndpoint(deviceId, videoSourceId, profileId);

		#endregion

		#region Properties

		public int MonitoringFrequency
		{
			get => m_DeviceMonitoringThreadFrequency;
			// The minimum depends on IsDebugEnabled at the moment of setting, so debug mode must
			// be turned on first to accept a short interval. Example with debug on (minimum 5): 10
			// restarts the thread, 3 throws, 0 throws, -1 stops it. A restarted thread does not
			// sync at once because m_Synchronize is already false; it waits for the interval to
			// pass.
			set
			{
				var minMonitoring = IsDebugEnabled ? m_MinDebugMonitoringFrequency : m_MinMonitoringFrequency;
				if ((value > -1) && (value < minMonitoring))
				{
					throw new Exception($"Monitoring must be at least {minMonitoring} seconds");
				}

				StopMonitoringThread();
				m_DeviceMonitoringThreadFrequency = value;
				if (value > -1)
				{
					StartMonitoringThread();
				}
			}
		}

		public IBranoZoClient Client => m_BranoZoClient;

		public string OrganizationId => m_BranoZoClient.OrganizationId;

		/// <summary>
		/// Queries the client on each read, unlike m_Organization, which is fetched once.
		/// </summary>
		public CloudOrganizationV1 OrganizationInfo => m_BranoZoClient.GetOrganizationInformation();

		public string OrganizationDataPath => m_OrganizationCachePath;

		public List<CloudDevice> DevicesInformation
		{
			get
			{
				// Drops devices whose ConnectionStatus is "neverconnected", compared without
				// regard to case.
				var ret = m_BranoZoClient.GetDevices().Where(x => !x.DeviceInformation.ConnectionStatus.Equals("neverconnected", StringComparison.InvariantCultureIgnoreCase)).ToList();

				if (ret != null && ret.Count > 0)
				{
					ret.ForEach(x =>
					{
						int counter = 0;
						// Each device numbers generated profiles from 0. For example, sources A
						// with an empty profile array, B with profiles and C with an empty one get
						// numbers 0 and 1. A null profile array is not filled, because null
						// compared with 0 is false.
						x.VideoSources?.VideoSources.ToList().ForEach(vs =>
						{
							if (vs.VideoProfiles?.Count() == 0)
							{
								vs.VideoProfiles = new VideoProfileProperty[] { BranoZoDeviceClientHelper.GenerateVideoProfileProperty(counter) };
								counter++;
							}
						});
					});
				}

				return ret ?? new List<CloudDevice>();
			}
		}

		#endregion

		#region IBranoZoOrganizationClientHelper methods

		public void AddSupportedProperty(string propertyName)
		{
			m_BranoZoClient.AddSupportedProperty(propertyName);
		}

		public void RemoveSupportedProperty(string propertyName)
		{
			m_BranoZoClient.RemoveSupportedProperty(propertyName);
		}

		public void AddSupportedCommand(string commandName)
		{
			m_BranoZoClient.AddSupportedCommand(commandName);
		}

		public void RemoveSupportedCommand(string commandName)
		{
			m_BranoZoClient.RemoveSupportedCommand(commandName);
		}

		/// <summary>
		/// Removes only the local cache folder and its contents; registries and the cloud are not
		/// touched.
		/// </summary>
		public void DeleteOrganization()
		{
			if (Directory.Exists(OrganizationDataPath))
			{
				Directory.Delete(OrganizationDataPath, true);
			}
		}

		/// <summary>
		/// Unregisters the device helper and deletes that device's folder under the organization
		/// data path.
		/// </summary>
		public void DeleteDevice(string cloudDeviceId)
		{
			if (s_DeviceHelpers.ContainsKey(cloudDeviceId))
			{
				s_DeviceHelpers.Remove(cloudDeviceId);
			}
			var devicePath = Path.Combine(OrganizationDataPath, cloudDeviceId);
			if (Directory.Exists(devicePath))
			{
				Directory.Delete(devicePath, true);
			}
		}

		public BranoZoDeviceActivationInfo GetDeviceActivationInfo(string cloudDeviceId)
		{
			// The folder is created if missing, so the returned activation info always has a
			// directory to work in.
			string deviceIonPath = Path.Combine(OrganizationDataPath, cloudDeviceId);

			if (!Directory.Exists(deviceIonPath))
			{
				Directory.CreateDirectory(deviceIonPath);
			}

			return new BranoZoDeviceActivationInfo(deviceIonPath);
		}

		public List<BranoZoDeviceActivationInfo> GetDevicesActivationInfo()
		{
			string[] folderList = null;
			if (Directory.Exists(OrganizationDataPath))
			{
				// Searches every subfolder for activationinfo.json; each match's parent folder
				// becomes one entry, and a missing data path yields an empty list.
				folderList = Directory.GetFiles(OrganizationDataPath, "activationinfo.json", SearchOption.AllDirectories);
			}

			return folderList?.Select(dir => new BranoZoDeviceActivationInfo(Directory.GetParent(dir).ToString())).ToList() ?? new List<BranoZoDeviceActivationInfo>();
		}


		public void LogMessage(LogMessageInfo logMessage)
		{
			Ion.Framework.Logging.TraceLevel t = TraceLevel.Off;
			// Off and any other unlisted level fall to Verbose, so a message is never logged at
			// Off.
			switch (logMessage.TraceLevel)
			{
				case System.Diagnostics.TraceLevel.Error:
					t = TraceLevel.Error;
					break;

				case System.Diagnostics.TraceLevel.Warning:
					t = TraceLevel.Warning;
					break;

				case System.Diagnostics.TraceLevel.Info:
					t = TraceLevel.Info;
					break;

				case System.Diagnostics.TraceLevel.Verbose:
					t = TraceLevel.Verbose;
					break;

				default:
					t = TraceLevel.Verbose;
					break;
			}

			m_Logger.Log(TraceModule.CloudProtocol, t, logMessage.Message);
			// After local logging, the message is also forwarded to the open-platform service.
			HandleLogMessage(logMessage);
		}

		public string GetCloudEventUri()
		{
			return m_BranoZoClient.GetCloudEventUri();
		}

		private void GetUpdateOrganizationInformation()
		{
			try
			{
				// Fetches only once, while m_Organization is still null; the cache path uses the
				// client's OrganizationId and is created if missing. Failures are swallowed.
				if (m_Organization == null)
				{
					m_Organization = m_BranoZoClient.GetOrganizationInformation();
					if ((m_Organization != null) && (m_OrganizationCachePath == null))
					{
						m_OrganizationCachePath = Path.Combine(EnvironmentInfo.GetIonDataDirectory().FullName, "perceptlcoud\\" + OrganizationId);
						if (!Directory.Exists(m_OrganizationCachePath))
						{
							Directory.CreateDirectory(m_OrganizationCachePath);
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs on the client's event thread; device events map to Synchronize, scoped to
		/// ce.Subject when it names a device and to null after deletions or when an update has no
		/// subject.
		/// </summary>
		private void HandleCloudEvent(CloudEventSourceInfo eventSourceInfo, CloudEvent ce)
		{
			m_Logger.Log(TraceModule.CloudProtocol, TraceLevel.Verbose, "BranoZoOrganizationClientHelper:HandleCloudEvent - type: " + ce.Type);

			switch (ce.Type)
			{
				case "io.branozo.device.deleted.v1":
					m_Logger.Log(TraceModule.CloudProtocol, TraceLevel.Debug, $"PC advises that device: {ce.Subject} from the organization: {eventSourceInfo.Organization} has been removed");
					Synchronize(null);
					break;

				case "io.branozo.device.online.v1":
					m_Logger.Log(TraceModule.CloudProtocol, TraceLevel.Debug, $"PC advises that device: {ce.Subject} from the organization: {eventSourceInfo.Organization} is online");
					Synchronize(ce.Subject);
					break;

				case "io.branozo.device.offline.v1":
					m_Logger.Log(TraceModule.CloudProtocol, TraceLevel.Debug, $"PC advises that device: {ce.Subject} from the organization: {eventSourceInfo.Organization} is offline");
					Synchronize(ce.Subject);
					break;

				case "io.branozo.device.updated.v1":
					m_Logger.Log(TraceModule.CloudProtocol, TraceLevel.Debug, $"PC advises that device: {ce.Subject} from the organization: {eventSourceInfo.Organization} has been updated");
					if (!string.IsNullOrEmpty(ce.Subject))
					{
						Synchronize(ce.Subject);
					}
					else
					{
						Synchronize(null);
					}
					break;

				case "io.branozo.device.videosource.clip.added.v1":
				case "io.branozo.device.videosource.clip.removed.v1":
				{
					m_Logger.Log(TraceModule.CloudProtocol, TraceLevel.Verbose, $"PC advises that a clip has been added or removed for video source: {eventSourceInfo.VideoSource} on device: {eventSourceInfo.Device} from the organization: {eventSourceInfo.Organization} has been updated");
					// The subject is expected to hold a start and an end separated by a slash.
					// Empty pieces are dropped, and anything other than exactly two parts that
					// both parse is ignored, including date formats that contain slashes.
					var time = ce.Subject.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
					if (time.Length == 2)
					{
						if (DateTime.TryParse(time[0], out var start) && DateTime.TryParse(time[1], out var end))
						{
							var tArgs = new EventManagerArgs("branozoprotocol");
							tArgs[EventArgsNames.Organization] = eventSourceInfo.Organization;
							tArgs[EventArgsNames.Device] = eventSourceInfo.Device;
							tArgs[EventArgsNames.VideoSource] = eventSourceInfo.VideoSource;
							tArgs[EventArgsNames.Start] = start;
							tArgs[EventArgsNames.End] = end;
							EventManager.GetInstance().Fire("BranoZoProtocol", "Device/BranoZoDeviceArchiveUpdated", tArgs);
						}
					}
					break;
				}

				default:
					break;

			}
		}

		/// <summary>
		/// Retries the service lookup if it was unavailable at Initialize; without the service, the
		/// message is dropped.
		/// </summary>
		private void HandleLogMessage(LogMessageInfo logMessageInfo)
		{
			if (m_OPSService == null)
			{
				m_OPSService = ServiceManager.GetInstance().GetService("OpenPlatformService") as IOPSService;
			}
			m_OPSService?.OpenPlatformLogMessage(logMessageInfo);
		}

		/// <summary>
		/// Holds m_SyncLock for the whole pass and takes s_LockObject only briefly to copy the
		/// device helper list, so refreshes run without blocking the registries. m_Organization is
		/// non-null here because handlers and the thread are attached only after a successful
		/// fetch.
		/// </summary>
		private void Synchronize(string deviceId)
		{
			lock (m_SyncLock)
			{
				var syncResults = m_BranoZoClient.Synchronize(deviceId);
				if (syncResults.IsOrganizationChanged)
				{
					var eargs = new EventManagerArgs("branozoprotocol");
					eargs[EventArgsNames.Organization] = m_Organization.Id;
					EventManager.GetInstance().Fire("BranoZoProtocol", "Device/BranoZoOrganizationUpdated", eargs);
				}

				if (syncResults.IsDeviceChanged)
				{
					List<BranoZoDeviceClientHelper> devHelpers = null;
					lock (s_LockObject)
					{
						devHelpers = s_DeviceHelpers.Values.ToList();
					}
					devHelpers.ForEach(x =>
					{
						// Helpers for removed devices are skipped, while helpers without
						// DeviceInformation are still refreshed if their organization matches.
						if ((x.DeviceInformation == null) || (!syncResults.RemovedDevices.Contains(x.DeviceInformation.Id)))
						{
							if (x.OrganizationId.Equals(m_Organization.Id, StringComparison.InvariantCultureIgnoreCase))
							{
								x.Refresh();
							}
						}
					});

					if (syncResults.AddedDevices.Count > 0)
					{
						syncResults.AddedDevices.ForEach(x =>
						{
							var eargs = new EventManagerArgs("branozoprotocol");
							eargs[EventArgsNames.Organization] = m_Organization.Id;
							eargs[EventArgsNames.Device] = x;
							EventManager.GetInstance().Fire("BranoZoProtocol", "Device/BranoZoDeviceAdded", eargs);
						});
					}

					if (syncResults.RemovedDevices.Count > 0)
					{
						syncResults.RemovedDevices.ForEach(x =>
						{
							var eargs = new EventManagerArgs("branozoprotocol");
							eargs[EventArgsNames.Organization] = m_Organization.Id;
							eargs[EventArgsNames.Device] = x;
							EventManager.GetInstance().Fire("BranoZoProtocol", "Device/BranoZoDeviceRemoved", eargs);
						});
					}
					if (syncResults.UpdatedDevices.Count > 0)
					{
						syncResults.UpdatedDevices.ForEach(x =>
						{
							var eargs = new EventManagerArgs("branozoprotocol");
							eargs[EventArgsNames.Organization] = m_Organization.Id;
							eargs[EventArgsNames.Device] = x;
							EventManager.GetInstance().Fire("BranoZoProtocol", "Device/BranoZoDeviceUpdated", eargs);
						});
					}
					syncResults.DeviceVideoSourcesSyncResult.ForEach(x =>
					{
						if (x.AddedVideoSources.Count > 0 || x.RemovedVideoSources.Count > 0 || x.UpdatedVideoSources.Count > 0)
						{
							var devInfo = m_BranoZoClient.GetDeviceInformation(x.DeviceId);
							List<VideoSourceProperty> videoSourceList = devInfo?.VideoSources?.VideoSources.ToList();
							// Counts sources whose first profile was already generated, so new
							// numbers continue after them. For example, with two generated and one
							// new empty source, the new one gets 2.
							int counter = videoSourceList?.Count(vs => vs.VideoProfiles != null && vs.VideoProfiles.Count() > 0 && vs.VideoProfiles[0].Generated) ?? 0;

							devInfo = m_BranoZoClient.GetDeviceInformation(x.DeviceId);
							devInfo?.VideoSources?.VideoSources.ToList().ForEach(vs =>
							{
								if (vs.VideoProfiles?.Count() == 0)
								{
									vs.VideoProfiles = (new VideoProfileProperty[] { BranoZoDeviceClientHelper.GenerateVideoProfileProperty(counter) });
									counter++;
								}
							});

							var eargs = new EventManagerArgs("branozoprotocol");
							eargs[EventArgsNames.Organization] = m_Organization.Id;
							eargs[EventArgsNames.Device] = x.DeviceId;
							eargs[EventArgsNames.AddedSources] = x.AddedVideoSources;
							eargs[EventArgsNames.RemovedSources] = x.RemovedVideoSources;
							eargs[EventArgsNames.UpdatedSources] = x.UpdatedVideoSources;
							EventManager.GetInstance().Fire("BranoZoProtocol", "Device/BranoZoDeviceVideoSourcesUpdated", eargs);
						}
					});
				}
			}
		}

		private void StartMonitoringThread()
		{
			lock (s_LockObject)
			{
				if (m_DeviceMonitoringThread == null)
				{
					// Resetting before the new thread starts keeps a Set left over from an earlier
					// stop from ending the new loop at once.
					m_DeviceMonitoringResetEvent.Reset();
					m_DeviceMonitoringThread = new Thread(DeviceMonitoringThread);
					m_DeviceMonitoringThread.Start(this);
				}
			}
		}

		private void StopMonitoringThread()
		{
			lock (s_LockObject)
			{
				if (m_DeviceMonitoringThread != null)
				{
					// Join waits at most one second. If the thread is still inside Synchronize,
					// the reference is cleared anyway, and that thread exits after its current
					// pass.
					m_DeviceMonitoringResetEvent.Set();

					if (m_DeviceMonitoringThread != null)
					{
						m_DeviceMonitoringThread.Join(1000);
						m_DeviceMonitoringThread = null;
					}
				}
			}
		}

		private void DeviceMonitoringThread(object param)
		{
			try
			{
				var ts = DateTime.UtcNow;

				var pcDeviceSanityTick = LibWrap.GetTickCount64();

				// Wakes every second. With a 30-second interval, the first sync runs at about 1 s
				// because of m_Synchronize, and the next runs once more than 30 s have passed,
				// about 32 s after start.
				while (!m_DeviceMonitoringResetEvent.WaitOne(1000, true))
				{
					try
					{
						if ((DateTime.UtcNow.Subtract(ts).TotalSeconds > m_DeviceMonitoringThreadFrequency) || m_Synchronize)
						{
							Synchronize(null);
							ts = DateTime.UtcNow;
							m_Synchronize = false;
						}
						if (LibWrap.GetTickCount64() - pcDeviceSanityTick >= m_DeviceSanityCheckMonitoringThreadFrequency * 1000)
						{
							pcDeviceSanityTick = LibWrap.GetTickCount64();
						}
					}
					catch { }
				}
			}
			catch { }
			// Clears the reference when the loop ends so StartMonitoringThread can create a new
			// thread.
			m_DeviceMonitoringThread = null;
		}


		#endregion
	}
}
