/*
 * Runs the cloud service. Its public properties read and write connection, media and upload
 * settings in m_Configuration, and ConfigureCloudProvider rebuilds m_CurrentCloud from those
 * settings after SetProperties and after each video source registration. Streaming and connection
 * tests are passed to m_CurrentCloud, and they do nothing when it is null or lacks the needed
 * interface. Archived recorder clips are stored by file name in m_ClipsToUpload and queued in
 * m_RecordedClipsQueue under m_ClipLockObject. So are clips the recorder lists when uploads are
 * enabled or the provider reports Connected. One background thread, started by
 * ValidateIfUploadRecordedClips, peeks the queue head and removes it only after a successful
 * upload or when it drops the clip.
 */
#region Using Directives

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;
using Ion.Services.Core.Common;
using Ion.Services.Media.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

#endregion Using Directives

namespace Ion.Services.Cloud
{
	/// <summary>
	/// The health entry is declared disabled here; InitializeDatabase and Initialize later set the
	/// state for Description.Identifier to critical or healthy.
	/// </summary>
	[DisplayName("Cloud Manager Service")]
	[Description("Cloud Manager Service")]
	[ServiceIdentifier("CloudManagerService")]
	[ServiceCategory("B6025C03-4834-4B33-91C3-BAE0384D9896")]
	[ServiceVersion("1.0")]
	[HealthCheck("CloudManagerService", "Cloud Manager", "internalservice", "Internal Services", HealthCheckState.disabled)]
	public class CloudManagerService : BaseService, IEventSubscribers, ICloudManager
	{
		#region Member Variables

		/// <summary>
		/// Taken by Shutdown, TestConnection, the streaming calls and the start and stop of the
		/// upload thread. ConfigureCloudProvider and the event handlers read m_CurrentCloud without
		/// it.
		/// </summary>
		private Object m_LockObject = new object();
		/// <summary>
		/// Null until ConfigureCloudProvider gets a provider back; it is replaced on every
		/// reconfiguration and set to null by Shutdown.
		/// </summary>
		private ICloudProvider m_CurrentCloud;
		/// <summary>
		/// Pending clips keyed by file name. A name is enqueued only when it is newly added here,
		/// so a name never appears twice in the queue while it is pending. Created lazily together
		/// with the queue, so it stays null until uploads are first enabled.
		/// </summary>
		private Dictionary<string, ClipInfo> m_ClipsToUpload;
		/// <summary>
		/// Clip names in arrival order for the worker thread. The head stays in place until the
		/// worker either uploads it or drops it.
		/// </summary>
		private SampleBlockingQueue<string> m_RecordedClipsQueue;
		/// <summary>
		/// Guards m_ClipsToUpload and m_RecordedClipsQueue together, so every add or remove keeps
		/// the map and the queue in step.
		/// </summary>
		private Object m_ClipLockObject = new object();
		/// <summary>
		/// -1 means no upload thread is running; any other value is the id returned by
		/// ThreadManager.CreateThread.
		/// </summary>
		private int m_UploadRecordedClipThreadId = -1;
		/// <summary>
		/// Starts as true so the worker loop cannot run early. ValidateIfUploadRecordedClips clears
		/// it just before it creates the thread.
		/// </summary>
		private bool m_StopProcessUploadRecordedClip = true;
		/// <summary>
		/// Set in OnAgentStarted. While it is null, ValidateIfUploadRecordedClips treats uploads as
		/// disabled.
		/// </summary>
		private IMediaRecorder m_Recorder = null;

		#endregion Member Variables

		/// <summary>
		/// Construct CloudManagerService
		/// </summary>
		public CloudManagerService()
			: base("cloud", true)
		{
			// Each of the sixteen names registered here matches a public property declared below.
			AddPropertyRegInfo("Provider");
			AddPropertyRegInfo("Username");
			AddPropertyRegInfo("Password");
			AddPropertyRegInfo("Endpoint");
			AddPropertyRegInfo("Port");
			AddPropertyRegInfo("ConnectionId");
			AddPropertyRegInfo("IsConnectionSecured");
			AddPropertyRegInfo("RtpTransport");
			AddPropertyRegInfo("VideoInput");
			AddPropertyRegInfo("VideoSource");
			AddPropertyRegInfo("LiveStreamingUrl");
			AddPropertyRegInfo("UploadThumbnail");
			AddPropertyRegInfo("UploadImage");
			AddPropertyRegInfo("UploadRecordedClips");
			AddPropertyRegInfo("VideoSourceType");
			AddPropertyRegInfo("VideoSourceIndex");
		}

		#region BaseService Implementation

		/// <summary>
		/// Initializes database. It creates the database and configuration
		/// </summary>
		/// <returns>Returns true on success, otherwise false.</returns>
		public override bool InitializeDatabase()
		{
			// Any exception from creating the database or retrieving the configuration marks the
			// service critical with database_creation_failure and returns false. The properties
			// depend on the m_Configuration assigned here.
			try
			{
				// The configuration is built from the embedded
				// CloudManagerServiceConfiguration.xml resource.
				CreateDatabase(new[] { "CloudManagerServiceConfiguration.xml" }, new[] { "CloudManagerServiceConfiguration" }, Resources.ResourceManager);
				m_Configuration = Ion.Framework.Service.Configuration.Retrieve("CloudManagerService", GetType().Name, typeof(CloudManagerServiceConfiguration), false);
			}
			catch
			{
				HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
				HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.database_creation_failure);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Initializes the CloudManager service.
		/// </summary>
		/// <returns>Returns true on success, otherwise false.</returns>
		public override bool Initialize()
		{
			// A false return from base.Initialize and an exception from it both mark the service
			// critical with the initialization code, but only the exception is logged.
			try
			{
				// call base
				if (!base.Initialize())
				{
					HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
					HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
					return false;
				}
			}
			catch (Exception ex)
			{
				HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
				HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
				m_Logger.Log(TraceModule.Cloud, "Initialization error", ex);
				return false;
			}

			// The healthy state is set only after the base initialization succeeds.
			HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
			return true;
		}

		/// <summary>
		/// Perform CloudManagerService shutdown and disables cloud service if enabled.
		/// </summary>
		public override void Shutdown()
		{
			// The stop flag is set before StopThread is called, so the worker loop exits at its
			// next check. The thread id is reset so that a later ValidateIfUploadRecordedClips can
			// start a new thread.
			lock (m_LockObject)
			{
				//Stop thread
				if (m_UploadRecordedClipThreadId != -1)
				{
					m_StopProcessUploadRecordedClip = true;
					ThreadManager.GetInstance().StopThread(m_UploadRecordedClipThreadId, 2000);
					m_UploadRecordedClipThreadId = -1;
				}

				// The provider is disposed only if it implements IDisposable; the field is then
				// cleared, so the streaming calls become no-ops.
				if (m_CurrentCloud != null)
				{
					(m_CurrentCloud as IDisposable)?.Dispose();
				}
				m_CurrentCloud = null;
			}

			// The base shutdown runs after the lock is released.
			base.Shutdown();
		}

		/// <summary>
		/// Performs validation of the service.
		/// </summary>
		/// <returns>Returns true for success, otherwise returns false.</returns>
		public override bool Validate()
		{
			return true;
		}

		/// <summary>
		/// Sets the properties.
		/// When properties are sent to the agent, the service will be updated
		/// with the new configuration and reinitialized.
		/// </summary>
		/// <param name="properties">List of properties</param>
		public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
		{
			// The base call applies the new values first, so ConfigureCloudProvider builds the
			// provider from the updated configuration. The base result is returned unchanged.
			List<PropertyDescription> result = base.SetProperties(properties);

			ConfigureCloudProvider();

			return result;
		}
		#endregion BaseService Implementation

		#region Service Properties

		/// <summary>
		/// Current provider.
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", ComponentAttributeName = "#.provider", PossibleValues = "None")]
		public CloudProvider Provider
		{
			// Enum.Parse throws if the stored value is missing or is not a CloudProvider name. The
			// setter stores the enum itself, which Convert.ToString turns back into its name.
			get { return (CloudProvider)Enum.Parse(typeof(CloudProvider), Convert.ToString(m_Configuration["Provider"])); }
			set { m_Configuration["Provider"] = value; }
		}

		/// <summary>
		/// Username to use to authenticate to cloud provider.
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", MaxSize = 32, ComponentAttributeName = "#.username")]
		public string Username
		{
			get { return Convert.ToString(m_Configuration["Username"]); }
			set { m_Configuration["Username"] = value; }
		}

		/// <summary>
		/// Password to use to authenticate to cloud provider.
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", MaxSize = 32, ComponentAttributeName = "#.password"
			, IsPassword = true)]
		public string Password
		{
			// The value is stored as Base64 of its ASCII bytes, and the getter reverses that. For
			// example, "abc" is stored as "YWJj". A stored value that is not valid Base64 makes
			// the getter throw FormatException.
			get { return Encoding.ASCII.GetString(Convert.FromBase64String(Convert.ToString(m_Configuration["Password"]))); }
			// A null value throws here. Characters outside ASCII are encoded as '?', so they do
			// not round-trip.
			set { m_Configuration["Password"] = Convert.ToBase64String(Encoding.ASCII.GetBytes(value.ToCharArray())); }
		}

		/// <summary>
		/// Endpoint of cloud provider.
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", MaxSize = 1024, ComponentAttributeName = "#.endpoint")]
		public string Endpoint
		{
			get { return Convert.ToString(m_Configuration["Endpoint"]); }
			set { m_Configuration["Endpoint"] = value; }
		}

		/// <summary>
		/// Port of cloud provider.
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", MinValue = 1, MaxValue = 65535, ComponentAttributeName = "#.port")]
		public int Port
		{
			// A missing value reads as 0. The 1 to 65535 range in the attribute is not checked
			// here.
			get { return Convert.ToInt32(m_Configuration["Port"]); }
			set { m_Configuration["Port"] = value; }
		}

		/// <summary>
		/// Name that uniquely identifies the cloud account
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", MaxSize = 1024, ComponentAttributeName = "#.connectionid")]
		public string ConnectionId
		{
			get { return Convert.ToString(m_Configuration["ConnectionId"]); }
			set { m_Configuration["ConnectionId"] = value; }
		}

		/// <summary>
		/// Indicates whether the connection to the cloud provider is secured.
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", ComponentAttributeName = "#.isconnectionsecured")]
		public bool IsConnectionSecured
		{
			get { return Convert.ToBoolean(m_Configuration["IsConnectionSecured"]); }
			set { m_Configuration["IsConnectionSecured"] = value; }
		}

		/// <summary>
		/// RTP transport type used for RTP streaming.
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", PossibleValues = "RtpUdp", ComponentAttributeName = "#.rtptransport")]
		public StreamingMode RtpTransport
		{
			// Parsed like Provider, so an unknown or empty stored value throws.
			get { return (StreamingMode)Enum.Parse(typeof(StreamingMode), Convert.ToString(m_Configuration["RtpTransport"])); }
			set { m_Configuration["RtpTransport"] = value; }
		}

		/// <summary>
		/// Video input device used to perform streaming
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", MaxSize = 32, ComponentAttributeName = "#.videoinput")]
		public string VideoInput
		{
			// The getter ignores the stored value and always returns this fixed input id, so
			// ConfigureCloudProvider passes this id to media providers.
			get { return "videoinput_1:0"; }
			set { m_Configuration["VideoInput"] = value; }
		}

		/// <summary>
		/// Video Source
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", PossibleValues = "h264_1,h264_2", ComponentAttributeName = "#.videosource")]
		public VideoSourceTypeLegacy VideoSource
		{
			get { return (VideoSourceTypeLegacy)Enum.Parse(typeof(VideoSourceTypeLegacy), Convert.ToString(m_Configuration["VideoSource"])); }
			set { m_Configuration["VideoSource"] = value; }
		}

		/// <summary>
		/// Provider livestreaming url.
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", MaxSize = 1024, ComponentAttributeName = "#.livestreamingurl")]
		public string LiveStreamingUrl
		{
			get
			{
				// Reads m_CurrentCloud without m_LockObject. It returns an empty string when there
				// is no provider or the provider does not stream.
				if ((m_CurrentCloud == null) || !(m_CurrentCloud is ICloudStreaming))
				{
					return string.Empty;
				}
				return (m_CurrentCloud as ICloudStreaming).LiveStreamingUrl;
			}
		}

		/// <summary>
		/// Enable thumbnail upload
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", ComponentAttributeName = "#.uploadthumbnail")]
		public bool UploadThumbnail
		{
			// A missing value converts to false.
			get { return Convert.ToBoolean(m_Configuration["UploadThumbnail"]); }
			set { m_Configuration["UploadThumbnail"] = value; }
		}

		/// <summary>
		/// Enable image upload
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", ComponentAttributeName = "#.uploadimages")]
		public bool UploadImage
		{
			// The key is "UploadImages", the same key CloudManagerServiceConfiguration passes to
			// GenericConfigurationGuard with true.
			get { return Convert.ToBoolean(m_Configuration["UploadImages"]); }
			set { m_Configuration["UploadImages"] = value; }
		}

		/// <summary>
		/// Enable clip upload
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, HttpServiceName = "cloud", ServiceName = "CloudManagerService", ComponentAttributeName = "#.uploadrecordedclips")]
		public bool UploadRecordedClips
		{
			get { return Convert.ToBoolean(m_Configuration["UploadRecordedClips"]); }
			set
			{
				m_Configuration["UploadRecordedClips"] = value;
				// Storing the value first matters, because ValidateIfUploadRecordedClips reads
				// UploadRecordedClips to decide whether to start the pipeline or to stop it and
				// clear it.
				ValidateIfUploadRecordedClips();
			}
		}

		/// <summary>
		/// Video Source
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService",
			PossibleValues = "VideoSourceTypePossibleValues", IsPossibleValuesDynamic = true, ComponentAttributeName = "#.videosourcetype")]
		public VideoSourceType VideoSourceType
		{
			// Parsed like Provider, so a bad stored value throws.
			get { return (VideoSourceType)Enum.Parse(typeof(VideoSourceType), Convert.ToString(m_Configuration["VideoSourceType"])); }
			set { m_Configuration["VideoSourceType"] = value; }
		}

		/// <summary>
		/// The VideoSourceType attribute names this property as its dynamic list of possible
		/// values.
		/// </summary>
		public string VideoSourceTypePossibleValues
		{
			get { return "h264,h265,mjpeg"; }
		}

		/// <summary>
		/// Video Source Index
		/// </summary>
		[Property(ReadAccess = IonRole.Administrator, WriteAccess = IonRole.Administrator, HttpServiceName = "media", ServiceName = "VideoInputManagerService", ComponentAttributeName = "#.videosourceindex")]
		public uint VideoSourceIndex
		{
			// A missing value reads as 0, and a negative stored number throws OverflowException.
			get { return Convert.ToUInt32(m_Configuration["VideoSourceIndex"]); }
			set { m_Configuration["VideoSourceIndex"] = value; }
		}

		#endregion Service Properties

		#region ICloudManager Implementation

		/// <summary>
		/// Test connection to provider.
		/// </summary>
		/// <returns></returns>
		public bool TestConnection()
		{
			// Returns false when no provider exists; otherwise it returns the provider's Connect
			// result. The lock keeps the call from overlapping Shutdown's disposal.
			lock (m_LockObject)
			{
				if (m_CurrentCloud == null)
				{
					return false;
				}
				return m_CurrentCloud.Connect();
			}
		}

		/// <summary>
		/// Starts streaming to cloud provider if supported.
		/// </summary>
		public void StartStreaming()
		{
			// Returns silently without a streaming provider. It throws a plain Exception when the
			// provider reports a failed start, and OnInputPinStateChanged does not catch that
			// exception.
			lock (m_LockObject)
			{
				if ((m_CurrentCloud == null) || (!(m_CurrentCloud is ICloudStreaming)))
				{
					return;
				}
				if (!(m_CurrentCloud as ICloudStreaming).StartStreaming())
				{
					throw new Exception();
				}
			}
		}

		/// <summary>
		/// Stops streaming to cloud provider if supported.
		/// </summary>
		public void StopStreaming()
		{
			// The provider's stop result is not checked.
			lock (m_LockObject)
			{
				if ((m_CurrentCloud == null) || (!(m_CurrentCloud is ICloudStreaming)))
				{
					return;
				}
				(m_CurrentCloud as ICloudStreaming).StopStreaming();
			}
		}

		#endregion ICloudManager Implementation

		#region IEventSubscribers Implementation

		/// <summary>
		/// Gets the event subscribers.
		/// </summary>
		/// <returns>Enumerator of the event subscribers.</returns>
		public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
			// Maps four event topics to their handlers; a new list is built on each call.
			return (new List<EventSubscriberAttribute>() {
				new EventSubscriberAttribute(@"System/PostOnAgentStarted", OnAgentStarted),
				new EventSubscriberAttribute(@"VideoInput/RegisterVideoSource", OnRegisterVideoInput),
				new EventSubscriberAttribute(@"System/RecorderClipUpdated", OnRecorderClipUpdated),
				new EventSubscriberAttribute(@"InputPin/StateChange", OnInputPinStateChanged)
			}).GetEnumerator();
		}

		/// <summary>
		/// Handles the OnAgentStarted event.
		/// </summary>
		public void OnAgentStarted(object sender, string topicName, EventArgs e)
		{

			ProfilerHelper.Start("PostOnAgentStarted", "CloudManager");

			// The recorder is looked up only once the agent has started. The upload pipeline stays
			// off until this assignment gives a non-null recorder.
			m_Recorder = (IMediaRecorder)ServiceManager.GetInstance().GetService("RecorderService");

			ProfilerHelper.Stop("PostOnAgentStarted", "CloudManager");
		}

		public void OnRegisterVideoInput(object sender, string topicName, EventArgs e)
		{
			// Each registration of a video source rebuilds the provider from the current settings.
			ConfigureCloudProvider();
		}

		/// <summary>
		/// Turns an "archived" recorder event into a pending upload. Bad creation times or
		/// durations are logged and fall back to DateTime.MinValue or a zero duration instead of
		/// stopping the event.
		/// </summary>
		public void OnRecorderClipUpdated(object sender, string topicName, EventArgs e)
		{
			EventManagerArgs args = e as EventManagerArgs;

			string clipName = args[EventArgsNames.Clip] as string;
			string eventType = args[EventArgsNames.ActionArchive] as string;
			DateTime creationTime = DateTime.MinValue;
			TimeSpan duration = new TimeSpan();

			try
			{
				if (args[EventArgsNames.CreationTime] != null)
				{
					// The time is parsed with invariant formatting, and text without a zone is
					// taken as UTC.
					creationTime = DateTime.Parse(args[EventArgsNames.CreationTime] as string, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AssumeUniversal);
				}
			}
			catch
			{
				m_Logger.Log(TraceModule.Recorder, TraceLevel.Warning, "Recorder received an invalid clip creation time {0}.", args[EventArgsNames.CreationTime]);
				creationTime = DateTime.MinValue;
			}

			try
			{
				if (args[EventArgsNames.Duration] != null)
				{
					// The duration arrives as ticks: "600000000" gives 60 seconds.
					duration = TimeSpan.FromTicks(Convert.ToInt64(args[EventArgsNames.Duration]));
				}
			}
			catch
			{
				m_Logger.Log(TraceModule.Recorder, TraceLevel.Warning, "Recorder received an invalid clip duration.");
				duration = new TimeSpan(0);
			}

			// Only "archived" events are queued; every other action is ignored.
			if (eventType == "archived")
			{
				// Only the file name is the key, so "/rec/a.mp4" is stored as "a.mp4". A second
				// path with the same file name is skipped while the first is pending.
				FileInfo info = new FileInfo(clipName);

				var clipToUpload = new ClipInfo()
				{
					ClipName = info.Name,
					ClipPath = clipName,
					CreationTime = creationTime,
					Duration = duration,
					Action = eventType
				};
				Console.WriteLine("New recorded clip: " + clipName);
				lock (m_ClipLockObject)
				{
					// Skipped while the queue has never been created, which means uploads were
					// never enabled, and while the name is already pending.
					if (m_RecordedClipsQueue != null && !m_ClipsToUpload.ContainsKey(clipToUpload.ClipName))
					{
						m_ClipsToUpload[clipToUpload.ClipName] = clipToUpload;
						m_RecordedClipsQueue.Enqueue(clipToUpload.ClipName);
					}
				}
			}

		}

		public void OnInputPinStateChanged(object sender, string topicName, EventArgs e)
		{
			EventManagerArgs args = e as EventManagerArgs;
			// Only the exact source "inputpin_3:0" going "on" acts here. Each such event flips
			// streaming between started and stopped.
			if (string.Compare(args.Source, "inputpin_3:0") == 0 &&
				string.Compare("on", Convert.ToString(args["state"])) == 0)
			{
				// Reads m_CurrentCloud without the lock. StartStreaming may throw out of this
				// handler.
				if (m_CurrentCloud is ICloudStreaming)
				{
					if ((m_CurrentCloud as ICloudStreaming).IsStreaming)
					{
						StopStreaming();
					}
					else
					{
						StartStreaming();
					}
				}
			}
		}

		#endregion IEventSubscribers Implementation

		#region Private Methods

		private void OnCloudConnectionChanged(ICloudProvider provider, ConnectionStatus connectionStatus)
		{
			// A Connected status re-runs the upload check, which queues the clips recorded since
			// the provider's latest uploaded clip.
			if (connectionStatus == ConnectionStatus.Connected)
			{
				ValidateIfUploadRecordedClips();
			}
		}

		private void ConfigureCloudProvider()
		{
			// The old provider is disposed and unhooked, so it can no longer call
			// OnCloudConnectionChanged. None of this method runs under m_LockObject.
			if (m_CurrentCloud != null)
			{
				(m_CurrentCloud as IDisposable)?.Dispose();
				m_CurrentCloud.OnConnectionChanged -= OnCloudConnectionChanged;
			}

			m_CurrentCloud = CreateCloudProvider();

			// With no provider, m_CurrentCloud stays null, so TestConnection returns false and the
			// streaming calls do nothing.
			if (m_CurrentCloud == null)
			{
				return;
			}

			// Each value is read through its property getter: Password is decoded from Base64
			// here, and the parsed getters throw on bad stored values.
			m_CurrentCloud.ConnectionId = ConnectionId;
			m_CurrentCloud.Endpoint = Endpoint;
			m_CurrentCloud.IsConnectionSecured = IsConnectionSecured;
			m_CurrentCloud.Password = Password;
			m_CurrentCloud.Port = Port;
			m_CurrentCloud.Username = Username;

			// Media and upload settings are copied only to providers that implement
			// ICloudMediaProvider.
			if (m_CurrentCloud is ICloudMediaProvider)
			{
				(m_CurrentCloud as ICloudMediaProvider).VideoInput = VideoInput;
				(m_CurrentCloud as ICloudMediaProvider).VideoSourceType = VideoSourceType;
				(m_CurrentCloud as ICloudMediaProvider).VideoSourceIndex = VideoSourceIndex;
				(m_CurrentCloud as ICloudMediaProvider).Transport = RtpTransport;
				(m_CurrentCloud as ICloudMediaProvider).UploadThumbnail = UploadThumbnail;
				(m_CurrentCloud as ICloudMediaProvider).UploadImage = UploadImage;
				(m_CurrentCloud as ICloudMediaProvider).UploadRecordedClips = UploadRecordedClips;
			}

			// Subscribing before Connect means a status change raised during the call already
			// reaches OnCloudConnectionChanged. Connect's result is ignored here.
			m_CurrentCloud.OnConnectionChanged += OnCloudConnectionChanged;
			m_CurrentCloud.Connect();
		}

		private ICloudProvider CreateCloudProvider()
		{
			return null;
		}

		/// <summary>
		/// Worker loop that runs until m_StopProcessUploadRecordedClip is set. The head name is
		/// removed only when it is missing from the map, uploaded, dropped for lack of an archive
		/// provider, or dropped because its file is gone.
		/// </summary>
		private void ProcessUploadRecordedClips()
		{
			while (!m_StopProcessUploadRecordedClip)
			{
				try
				{
					// Peeks without removing, so a failed upload leaves the same clip at the head
					// for the next pass. An empty or null result just loops again.
					var clipName = m_RecordedClipsQueue.PeekBlock(500);
					if (!string.IsNullOrEmpty(clipName))
					{
						try
						{
							// Without an archive-capable provider, the clip is removed from both
							// the map and the queue and is not retried.
							if (m_CurrentCloud != null && m_CurrentCloud is ICloudArchive)
							{
								ClipInfo clipInfo = null;
								lock (m_ClipLockObject)
								{
									// A name left in the queue after its map entry was removed is
									// discarded, and the loop continues with the next name.
									if (m_ClipsToUpload.ContainsKey(clipName))
									{
										clipInfo = m_ClipsToUpload[clipName];
									}
									else
									{
										m_RecordedClipsQueue.Dequeue();
										continue;
									}
								}

								IonLogger.GetInstance().Log(TraceModule.Cloud, TraceLevel.Information, "Try to upload file: " + clipInfo.ClipName + "...");
								Console.WriteLine("Try to upload file: " + clipInfo.ClipName + "...");
								// The upload runs outside m_ClipLockObject, so event handlers can
								// keep queuing clips while it runs.
								bool isUploaded = (m_CurrentCloud as ICloudArchive).UploadClip(clipInfo);

								IonLogger.GetInstance().Log(TraceModule.Cloud, TraceLevel.Information, string.Format("Uploaded file: {0} : {1}", clipInfo.ClipName, isUploaded));
								Console.WriteLine(string.Format("Uploaded file: {0} : {1}", clipInfo.ClipName, isUploaded));
								// Success removes the clip from both structures together. On
								// failure the head stays and is retried after one second, which
								// holds back every later clip.
								if (isUploaded)
								{
									lock (m_ClipLockObject)
									{
										m_ClipsToUpload.Remove(clipName);
										m_RecordedClipsQueue.Dequeue();
									}
								}
								else
								{
									Thread.Sleep(1000);
								}
							}
							else
							{
								lock (m_ClipLockObject)
								{
									if (m_ClipsToUpload.ContainsKey(clipName))
									{
										m_ClipsToUpload.Remove(clipName);
									}
									m_RecordedClipsQueue.Dequeue();
								}
							}

						}
						catch (FileNotFoundException)
						{
							// A missing file cannot be uploaded, so the clip is dropped rather
							// than retried.
							lock (m_ClipLockObject)
							{
								if (m_ClipsToUpload.ContainsKey(clipName))
								{
									m_ClipsToUpload.Remove(clipName);
								}
								m_RecordedClipsQueue.Dequeue();
							}
							Thread.Sleep(1000);
						}
						catch (Exception)
						{
							// Any other error keeps the clip at the head and retries after five
							// seconds.
							Thread.Sleep(5000);
						}
					}

				}
				catch (Exception)
				{

				}
			}
		}

		/// <summary>
		/// Starts the upload pipeline when UploadRecordedClips is true and a recorder is known;
		/// otherwise it stops the worker and empties the pending clips. It is called from the
		/// UploadRecordedClips setter and on each Connected status.
		/// </summary>
		private void ValidateIfUploadRecordedClips()
		{
			if (UploadRecordedClips && m_Recorder != null)
			{
				lock (m_LockObject)
				{
					// The queue and the map are created together, once, and are reused after later
					// clears.
					if (m_RecordedClipsQueue == null)
					{
						m_RecordedClipsQueue = new SampleBlockingQueue<string>(20);
						m_ClipsToUpload = new Dictionary<string, ClipInfo>();
					}
				}

				List<IArchiveEntry> clips = null;

				var archive = m_CurrentCloud as ICloudArchive;
				// When the provider is not an archive or returns no ClipInfo, the full clip
				// history is requested from DateTime.MinValue instead.
				var info = archive != null ? archive.GetLatestUploadedClipInfo() as ClipInfo : null;
				string type = "*";

				if (info != null)
				{
					clips = m_Recorder.GetClipListInfo(type, "*", info.CreationTime, DateTime.MaxValue, true);
				}
				else
				{
					clips = m_Recorder.GetClipListInfo(type, "*", DateTime.MinValue, DateTime.MaxValue, true);
				}

				if (clips.Count > 0)
				{
					clips.ForEach(x =>
					{
						FileInfo fileInfo = new FileInfo(x.FullPath);

						lock (m_ClipLockObject)
						{
							if (!m_ClipsToUpload.ContainsKey(fileInfo.Name))
							{
								// Duration is End minus Start: a clip from 10:00:00 to 10:05:00
								// gets five minutes.
								m_ClipsToUpload[fileInfo.Name] = new ClipInfo()
								{
									ClipName = fileInfo.Name,
									ClipPath = x.FullPath,
									CreationTime = x.Start,
									Duration = x.End - x.Start,
									Size = x.FileSize,
									Action = "updated"
								};
								// A name is enqueued only when it is new to the map, so clips
								// already pending from events are not queued twice.
								m_RecordedClipsQueue.Enqueue(fileInfo.Name);
							}
						}

					});
				}

				lock (m_LockObject)
				{
					// Only one worker is ever created. The stop flag is cleared first so the new
					// loop does not exit immediately.
					if (m_UploadRecordedClipThreadId == -1)
					{
						m_StopProcessUploadRecordedClip = false;
						m_UploadRecordedClipThreadId = ThreadManager.GetInstance().CreateThread("CloudUploadRecordedClips",
							new ThreadStart(ProcessUploadRecordedClips), true);
					}
				}
			}
			else
			{
				lock (m_LockObject)
				{
					// Same stop sequence as Shutdown.
					if (m_UploadRecordedClipThreadId != -1)
					{
						m_StopProcessUploadRecordedClip = true;
						ThreadManager.GetInstance().StopThread(m_UploadRecordedClipThreadId, 2000);
						m_UploadRecordedClipThreadId = -1;
					}
				}

				lock (m_ClipLockObject)
				{
					// The queue is still null if uploads were never enabled. Otherwise both
					// structures are emptied together, and pending clips are forgotten.
					if (m_RecordedClipsQueue != null)
					{
						m_RecordedClipsQueue.Clear();
						m_ClipsToUpload.Clear();
					}
				}
			}
		}

		#endregion Private Methods

	}

	/// <summary>
	/// The configuration type that InitializeDatabase retrieves for this service.
	/// </summary>
	[XmlDataProvider("CloudManagerServiceConfiguration.xml", "configuration.xsd")]
	public sealed class CloudManagerServiceConfiguration : Ion.Framework.Service.Configuration
	{
		/// <summary>
		/// Creates the configuration.
		/// </summary>
		/// <param name="info">Configuration creation info.</param>
		public CloudManagerServiceConfiguration(ConfigurationCreateInfo info) : base(info)
		{
			// Runs the guard for the "UploadImages" key that the UploadImage property reads, with
			// true as its value.
			GenericConfigurationGuard<bool>("UploadImages", true);
		}
	}

}
