/*
 * Publishes device metadata as ONVIF-style XML event messages to registered RTSP metadata stream
 * sources, and exposes the service's multicast and sampling settings as configuration properties.
 * InitializeDatabase loads m_Configuration, which the property accessors read. Initialize starts
 * two pool threads: one refreshes CPU, memory and storage figures, and the other wakes about once
 * a second to push GPS and system-resource messages to each started source at its sampling
 * interval and to drain a bounded queue of event messages. The button, health, docking and
 * analytics handlers build messages under m_LockObject and queue them only while at least one
 * source is registered. GetPropertyOperation keeps per-topic state so that each topic's first
 * message carries the enum's zero operation and later ones carry Changed, until a synchronization
 * point clears it.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Threading;
using System.Net;
using System.Collections.Generic;

using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using Ion.Services.Core.Cellular;
using System.ComponentModel;

namespace Ion.Services.Core
{
	/// <summary>
	/// metadata Service implementation.
	/// </summary>
	[DisplayName("Metadata Service")]
	[Description("Metadata Service")]
	[ServiceIdentifier("MetadataService")]
	[ServiceCategory("9007C46D-83B1-4AD5-9D5F-7AB6D020C5BF")]
	[ServiceVersion("1.0")]
	[ServiceConfiguration("Ion.Services.Core.Data.MetadataServiceConfiguration, Ion.Services.Core")]
	[HealthCheck("MetadataService", "Metadata Service", "internalService", "Internal Services", HealthCheckState.unknown)]
	public class MetadataService : BaseService, IMetadataService, IEventSubscribers
	{
		/// <summary>
		/// Port picked by the automatic multicast logic; -1 means none was obtained, which the
		/// MulticastPort getter reports as 65535.
		/// </summary>
		private int m_AutomaticMulticastPort = -1;
		/// <summary>
		/// Registered stream sources keyed by the caller's id; each id is registered once, and the
		/// handlers use the count to decide whether to build a message at all.
		/// </summary>
		private readonly Dictionary<string, IMetadataStreamingSource> m_MetadataStreamSource = new Dictionary<string, IMetadataStreamingSource>();
		/// <summary>
		/// Per-provider send bookkeeping for the Gps and SystemResource providers, filled in
		/// Initialize before either thread starts; each source id is registered with every entry.
		/// </summary>
		private readonly Dictionary<MetadataProvider, SamplingProviderInfo> m_SamplingProviderInfo = new Dictionary<MetadataProvider, SamplingProviderInfo>();

		/// <summary>
		/// Stop flag polled by the streaming loop; Shutdown sets it before signalling
		/// m_StreamingResetEvent.
		/// </summary>
		private bool m_StreamingThreadStop = false;
		/// <summary>
		/// Pool thread id of the streaming loop, or -1 when it is not running, so Shutdown stops it
		/// only once.
		/// </summary>
		private int m_StreamingThreadId = -1;
		/// <summary>
		/// Lets Shutdown cut short the streaming loop's one-second wait; it is a manual-reset
		/// event, so once set it stays set.
		/// </summary>
		private readonly ManualResetEvent m_StreamingResetEvent = new ManualResetEvent(false);
		private bool m_SystemResourceThreadStop = false;
		/// <summary>
		/// Pool thread id of the resource sampling loop, or -1 when it is not running.
		/// </summary>
		private int m_SystemResourceSamplingThreadId = -1;
		/// <summary>
		/// Wakes the sampling loop early on a sampling-rate change, an active-interface change or
		/// Shutdown; an auto-reset event clears itself after releasing one wait.
		/// </summary>
		private readonly AutoResetEvent m_SystemResourceSamplingResetEvent = new AutoResetEvent(false);
		/// <summary>
		/// Guards the stream-source map, the property-operation map, the last GPS position and the
		/// message building in the handlers.
		/// </summary>
		private readonly object m_LockObject = new object();
		/// <summary>
		/// Read once in the constructor and used as the DeviceToken source item of the health,
		/// docking, GPS and resource messages.
		/// </summary>
		private readonly string m_MacAddress;
		/// <summary>
		/// Last active network interface seen; starts as "none" and is replaced by
		/// SystemService.ActiveInterface in Initialize.
		/// </summary>
		private string m_LastActiveNetworkConnection = "none";

		/// <summary>
		/// Most recent GPS fix, kept only while the service is enabled; null until the first fix
		/// arrives.
		/// </summary>
		private IGpsPosition m_LastGpsPosition;
		/// <summary>
		/// Latest resource figures, written by the resource event handler and the sampling loop and
		/// read when building the resource message.
		/// </summary>
		private readonly SystemResource m_SystemResource = new SystemResource();
		/// <summary>
		/// Per-topic property operation state used by GetPropertyOperation and cleared by
		/// OnSetSynchronizationPoint.
		/// </summary>
		private readonly Dictionary<string, OnvifPropertyOperation> m_PropertyOperation = new Dictionary<string, OnvifPropertyOperation>();
		private IStatisticResources m_CpuHelper;
		private IStatisticResources m_MemoryHelper;
		private IStatisticResources m_StorageHelper;
		/// <summary>
		/// Event messages waiting to be sent, with room for 10; handlers enqueue and the streaming
		/// loop dequeues under m_LockObject.
		/// </summary>
		private readonly BoundedBlockingQueue<string> m_CustomMessage = new BoundedBlockingQueue<string>(10);

		public SystemService System;
		/// <summary>
		/// Constructor
		/// </summary>
		public MetadataService() : base("metadata", false)
		{
			// Registers each configurable property name with the base service.
			AddPropertyRegInfo("Enabled");
			AddPropertyRegInfo("Providers");
			AddPropertyRegInfo("RtspStreamingUriPath");
			AddPropertyRegInfo("WebStreamingUriPath");
			AddPropertyRegInfo("MulticastAuto");
			AddPropertyRegInfo("MulticastIPAddress");
			AddPropertyRegInfo("MulticastPort");
			AddPropertyRegInfo("MulticastTTL");
			AddPropertyRegInfo("SystemResourceSampling");

			// GpsSampling is registered together with IsGpsFeatureSupported as its condition,
			// unlike the properties above.
			AddPropertyRegInfo("GpsSampling", IsGpsFeatureSupported);

			// Registers this object's property attributes with the service manager.
			ServiceManager.GetInstance().RegisterComponentAttributes(this);

			// The MAC address comes from the system.macaddress property description; a non-string
			// value leaves the field null.
			m_MacAddress = ServiceManager.GetInstance().GetPropertyDescription("system.macaddress").Value as string;
		}

		private bool IsGpsFeatureSupported()
		{
			// A null feature answer from the product manager is treated as not supported.
			return ProductManager.GetInstance().IsFeatureSupported("gps") ?? false;
		}

		/// <summary>
		/// This method instantiates the service configuration and checks integrity of
		/// database (creating when needed)
		/// </summary>
		/// <returns></returns>
		public override bool InitializeDatabase()
		{
			// Any exception below marks the service critical with a database creation error and
			// returns false.
			try
			{
				// Creates the configuration store from the embedded MetadataServiceConfiguration
				// resource when needed, then loads it into m_Configuration.
				this.CreateDatabase(new string[] { "MetadataServiceConfiguration.xml" }, new string[] { "MetadataServiceConfiguration" }, Resource.ResourceManager);
				m_Configuration = Configuration.Retrieve(
					"MetadataService",
					GetType().Name,
					typeof(MetadataServiceConfiguration),
					false);

				SystemService systemService = null;
				// An empty stored multicast address is filled from SystemService, so the property
				// always has a value after this step.
				if (String.IsNullOrEmpty(MulticastIPAddress))
				{
					if (systemService == null)
					{
						systemService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
					}

					m_Configuration["MulticastIPAddress"] = systemService.GetMulticastIPAddress();
				}

				// In automatic mode the port is chosen now, so MulticastPort has an even value or
				// -1 before any stream is served.
				if (MulticastAuto)
				{
					if (systemService == null)
					{
						systemService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
					}

					// Keeps asking SystemService for a port until it gets an even one or -1; for
					// example, 5001 is discarded and 5002 is kept.
					do
					{
						m_AutomaticMulticastPort = systemService.GetMulticastPort();
					} while(m_AutomaticMulticastPort != -1 && m_AutomaticMulticastPort % 2 != 0);
				}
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
		/// This method registers the metadata service with the framework.
		/// </summary>
		/// <returns>return true when successful</returns>
		public override bool Initialize()
		{
			try
			{
				// Nothing below runs unless the base initialization succeeds; otherwise the method
				// falls through to the critical state at the end.
				if (base.Initialize())
				{
					// Subscribes to GPS updates so m_LastGpsPosition is refreshed for the
					// streaming loop.
					GpsManager.GetInstance().OnNewGpsPosition += new NewGpsPositionDelegate(OnGpsDataUpdate);

					m_CpuHelper = CpuHelper.GetInstance();
					m_MemoryHelper = MemoryHelper.GetInstance();
					m_StorageHelper = StorageHelper.GetInstance();

					// Both sampling entries must exist before the threads start, since the
					// sampling loop looks up SystemResource at entry and RegisterStreamSource
					// iterates them; a second Initialize would make Add throw, which the catch
					// turns into a critical state.
					m_SamplingProviderInfo.Add(MetadataProvider.Gps, new SamplingProviderInfo(this) { Provider = MetadataProvider.Gps });
					m_SamplingProviderInfo.Add(MetadataProvider.SystemResource, new SamplingProviderInfo(this) { Provider = MetadataProvider.SystemResource });

					// Cache active interface
					System = ServiceManager.GetInstance().GetService("SystemService") as SystemService;
					// Caches the active interface so NetworkActiveInterfaceChanged reacts only to
					// an actual change.
					m_LastActiveNetworkConnection = System.ActiveInterface;

					var threadManager = ThreadManager.GetInstance();

					// Each event is reset before its thread starts, so a leftover signal from an
					// earlier run does not skip the first wait.
					m_SystemResourceSamplingResetEvent.Reset();
					m_SystemResourceSamplingThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "MetadataSystemResourceSampling", MetadataSystemResourceSamplingThread, true, null);
					m_StreamingResetEvent.Reset();
					m_StreamingThreadId = threadManager.GetPoolThread(threadManager.SystemThreadPoolId, "MetadataStreaming", MetadataStreamingThread, true, null);

					// Reached only when both threads were requested; the service is then reported
					// healthy.
					HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
					return true;
				}
			}
			catch (Exception ex)
			{
				// Exceptions are logged and then fall through to the critical health state below.
				m_Logger.Log(TraceModule.SERVICES, "Initialization error", ex);
			}

			HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
			HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
			return false;
		}

		/// <summary>
		/// This method stops the worker threads and shuts the service down.
		/// </summary>
		public override void Shutdown()
		{
			// The sampling loop is stopped first: setting the flag and then the event ends its
			// wait at once, and StopThread allows up to 5000 ms.
			if (m_SystemResourceSamplingThreadId != -1)
			{
				m_SystemResourceThreadStop = true;
				m_SystemResourceSamplingResetEvent.Set();
				ThreadManager.GetInstance().StopThread(m_SystemResourceSamplingThreadId, 5000);
				// Resetting the id to -1 makes a repeated Shutdown skip this block.
				m_SystemResourceSamplingThreadId = -1;
			}

			if (m_StreamingThreadId != -1)
			{
				// Same stop sequence for the streaming loop before the base shutdown runs.
				m_StreamingThreadStop = true;
				m_StreamingResetEvent.Set();
				ThreadManager.GetInstance().StopThread(m_StreamingThreadId, 5000);
				m_StreamingThreadId = -1;
			}
			base.Shutdown();
		}

		/// <summary>
		/// This method is called when Framework is ready to go
		/// and service should start attempting to talk with other
		/// services.
		/// </summary>
		public override bool Validate()
		{
			// No cross-service checks are needed, so validation always succeeds.
			return true;
		}

		#region IMetadataService
		public string FullName
		{
			get { return "metadata"; }
		}

		public uint StreamManagerStreamId
		{
			get
			{
				// This service reports stream id 0 to the stream manager.
				return 0;
			}
		}

		/// <summary>
		/// Enables/Disables the Metadata Service
		/// </summary>
		/// <value>
		/// Enabled: Enables the Metadata Service (Default)<para/>
		/// Disabled: Disables the Metadata Service
		/// </value>
		[Property(ComponentAttributeName = "#.enabled", ReadAccess = (uint)IonRole.Poweruser, HttpServiceName = "system", ServiceName = "MetadataService")]
		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}

			set
			{
				// Taken under the lock so OnGpsDataUpdate, which reads Enabled under the same
				// lock, sees a settled value.
				lock (m_LockObject)
				{
					base.Enabled = value;
				}
			}
		}

		/// <summary>
		/// Get all available metadata Providers.
		/// </summary>
		[Property(ComponentAttributeName = "#.providers", PossibleValues = "MetadataProvidersPossibleValues", IsPossibleValuesDynamic = true, ReadAccess = (uint)IonRole.Poweruser, HttpServiceName = "system", ServiceName = "MetadataService")]
		public MetadataProvider Providers
		{
			get
			{
				// Stored as text and parsed case-insensitively into the enum on every read.
				return (MetadataProvider)Enum.Parse(typeof(MetadataProvider), (string)m_Configuration["Providers"], true);
			}

			set
			{
				lock (m_LockObject)
				{
					// The setter stores the enum value itself in the configuration.
					m_Configuration["Providers"] = value;
				}
			}
		}

		private string MetadataProvidersPossibleValues
		{
			// Comma-joined list of every MetadataProvider name, named as the dynamic
			// PossibleValues source of Providers.
			get { return string.Join(",", Enum.GetNames(typeof(MetadataProvider))); }
		}

		/// <summary>
		/// Get RTSP Metadata Path
		/// </summary>
		[Property(ComponentAttributeName = "#.rtspstreaminguripath", ReadAccess = (uint)IonRole.Poweruser, ReadOnly = true, HttpServiceName = "system", ServiceName = "MetadataService")]
		public string RtspStreamingUriPath
		{
			get
			{
				return "/metadata/meta.stm";
			}
		}

		/// <summary>
		/// Get Web Metadata Path
		/// </summary>
		[Property(ComponentAttributeName = "#.webtreaminguripath", ReadAccess = (uint)IonRole.Poweruser, ReadOnly = true, HttpServiceName = "system", ServiceName = "MetadataService")]
		public string WebStreamingUriPath
		{
			get
			{
				return "/services/system.ion?sel=metadata";
			}
		}

		/// <summary>
		/// If automatic multicast IP address/port assignment is enabled.
		/// </summary>
		[Property(ComponentAttributeName = "#.multicastauto", ReadAccess = (uint)IonRole.Poweruser, WriteAccess = (uint)IonRole.Poweruser, IsExportable = true, HttpServiceName = "system", ServiceName = "MetadataService")]
		public virtual bool MulticastAuto
		{
			get
			{
				return Convert.ToBoolean(m_Configuration["MulticastAuto"]);
			}

			set
			{
				// Only a change to true has side effects: the address is reset from SystemService
				// and a new automatic port is fetched, while false just stores the flag.
				m_Configuration["MulticastAuto"] = value;
				// if changed to auto - set IP/port to defaults
				if (value)
				{
					var systemService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;

					m_Configuration["MulticastIPAddress"] = systemService.GetMulticastIPAddress();
					RefreshMulticastPort();
				}
			}
		}

		/// <summary>
		/// Multicast IP Address for metadata IP multicast.
		/// </summary>
		[Property(ComponentAttributeName = "#.multicastipaddress", ReadAccess = (uint)IonRole.Poweruser, WriteAccess = (uint)IonRole.Poweruser, IsExportable = false, HttpServiceName = "system", ServiceName = "MetadataService", MaxSize = 15)]
		public string MulticastIPAddress
		{
			get
			{
				return Convert.ToString(m_Configuration["MulticastIPAddress"]);
			}

			set
			{
				// Validated against the attribute rules before anything is stored.
				AttributeValidation.Validate(this, "metadata.multicastipaddress", value);

				// Setting an explicit address turns automatic mode off, so later reads use the
				// configured values rather than the automatic port.
				MulticastAuto = false;
				m_Configuration["MulticastIPAddress"] = value;
			}
		}

		/// <summary>
		/// Multicast IPv6 Address for metadata IP multicast.
		/// </summary>
		public string MulticastIPv6Address
		{
			get
			{
				return Convert.ToString(m_Configuration["MulticastIPv6Address"]);
			}

			set
			{
				AttributeValidation.Validate(this, "metadata.multicastipv6address", value);

				// The IPv6 address follows the same rule as the IPv4 one and also switches
				// automatic mode off.
				MulticastAuto = false;
				m_Configuration["MulticastIPv6Address"] = value;
			}
		}

		/// <summary>
		/// Multicast port for metadata IP multicast.
		/// </summary>
		[Property(ComponentAttributeName = "#.multicastport", IsExportable = false, ReadAccess = (uint)IonRole.Poweruser, WriteAccess = (uint)IonRole.Poweruser, HttpServiceName = "system", ServiceName = "MetadataService", MinValue = 1, MaxValue = 65535)]
		public int MulticastPort
		{
			get
			{
				int port;
				// In automatic mode the port comes from m_AutomaticMulticastPort; otherwise from
				// the stored configuration.
				if (MulticastAuto)
				{
					port = m_AutomaticMulticastPort;
				}
				else
				{
					port = Convert.ToInt32(m_Configuration["MulticastPort"]);
				}

				// -1 means no port is known and is reported as 65535; for example, automatic mode
				// with SystemService returning -1 reads back as 65535.
				if (port == -1)
				{
					return 65535;
				}
				else
				{
					return port;
				}
			}

			set
			{
				// The attribute allows 1 to 65535; an explicit port also turns automatic mode off.
				AttributeValidation.Validate(this, "metadata.multicastport", value);

				MulticastAuto = false;
				m_Configuration["MulticastPort"] = value;
			}
		}

		/// <summary>
		/// Re-picks the automatic port using the same even-port loop as InitializeDatabase; it does
		/// nothing when automatic mode is off.
		/// </summary>
		public void RefreshMulticastPort()
		{
			if (MulticastAuto)
			{
				var systemService = ServiceManager.GetInstance().GetService("SystemService") as SystemService;

				do
				{
					m_AutomaticMulticastPort = systemService.GetMulticastPort();
				} while(m_AutomaticMulticastPort != -1 && m_AutomaticMulticastPort % 2 != 0);
			}
		}

		/// <summary>
		/// TTL value
		/// </summary>
		[Property(ComponentAttributeName = "#.multicastttl", IsPublic = false, IsExportable = false, ReadAccess = (uint)IonRole.Poweruser, WriteAccess = (uint)IonRole.Poweruser, HttpServiceName = "system", ServiceName = "MetadataService")]
		public int MulticastTTL
		{
			get
			{
				return Convert.ToInt32(m_Configuration["MulticastTTL"]);
			}

			set
			{
				// Stored without validation or locking, unlike the sampling rates.
				m_Configuration["MulticastTTL"] = value;
			}
		}

		/// <summary>
		/// GPS Sampling Rate (sec).
		/// </summary>
		[Property(ComponentAttributeName = "#.gpssampling", MinValue = 0, MaxValue = 3600, MeasuringUnit = "sec", ReadAccess = (uint)IonRole.Poweruser, HttpServiceName = "system", ServiceName = "MetadataService")]
		public int GpsSampling
		{
			get
			{
				return Convert.ToInt32(m_Configuration["GpsSampling"]);
			}

			set
			{
				// The attribute allows 0 to 3600 seconds; 0 makes the streaming loop skip GPS
				// messages, as its send check needs a frequency above zero.
				AttributeValidation.Validate(this, "metadata.gpssampling", value);

				lock (m_LockObject)
				{
					m_Configuration["GpsSampling"] = value;
				}
			}
		}

		/// <summary>
		/// System Resource Sampling Rate (sec).
		/// </summary>
		[Property(ComponentAttributeName = "#.systemresourcesampling", MinValue = 0, MaxValue = 60, MeasuringUnit = "sec", ReadAccess = (uint)IonRole.Poweruser, HttpServiceName = "system", ServiceName = "MetadataService")]
		public int SystemResourceSampling
		{
			get
			{
				return Convert.ToInt32(m_Configuration["SystemResourceSampling"]);
			}

			set
			{
				// The attribute allows 0 to 60 seconds; the value is stored under the lock.
				AttributeValidation.Validate(this, "metadata.systemresourcesampling", value);

				lock (m_LockObject)
				{
					m_Configuration["SystemResourceSampling"] = value;
				}
			}
		}

		/// <summary>
		/// Returns the metadata stream configuration.
		/// </summary>
		public string GetMetadataRtspStreamingUriPath()
		{
			return RtspStreamingUriPath;
		}

		public string GetMetadataRtspStreamingUriPath(MetadataProvider provider)
		{
			// All maps to the shared path; any other provider gets its own path from its
			// lowercased name, for example Gps gives "/metadata/gps/meta.stm".
			if (provider == MetadataProvider.All)
			{
				return RtspStreamingUriPath;
			}
			else
			{
				return "/metadata/" + provider.ToString().ToLower() + "/meta.stm";
			}
		}

		public string GetMetadataWebStreamingUriPath()
		{
			// Web streaming is not offered, so both web path getters return an empty string,
			// matching IsWebMetadataStreamingEnabled.
			return string.Empty;
		}

		public string GetMetadataWebStreamingUriPath(MetadataProvider provider)
		{
			return string.Empty;
		}

		/// <summary>
		/// Is RTSP Metadata streaming enabled
		/// </summary>
		public bool IsRtspMetadataStreamingEnabled
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Is Web Metadata streaming enabled
		/// </summary>
		public bool IsWebMetadataStreamingEnabled
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Create a new associated metadata Stream Source (RTP stream for specified end point).
		/// </summary>
		/// <param name="id">id this object</param>
		/// <param name="provider">Metadata provider</param>
		/// <param name="videoInput">video input providing metadata</param>
		/// <param name="endpoint">Encoder IP/ Port end points</param>
		/// <returns></returns>
		public IMetadataStreamingSource RegisterStreamSource(string id, MetadataProvider provider, string videoInput, IPEndPoint endpoint)
		{
			IMetadataStreamingSource newSource = null;

			lock (m_LockObject)
			{
				// An id that is already registered returns the existing source, and the new
				// provider, input and endpoint are ignored.
				if (!m_MetadataStreamSource.TryGetValue(id, out newSource))
				{
					newSource = new MetadataStreamSource(id, provider, videoInput, endpoint);

					m_MetadataStreamSource.Add(id, newSource);
					// Every new id is registered with each sampling entry, so the streaming loop
					// can track when each provider last sent to it.
					foreach (SamplingProviderInfo providerInfo in m_SamplingProviderInfo.Values)
					{
						providerInfo.RegisterSession(id);
					}
				}
			}

			return newSource;
		}

		/// <summary>
		/// Create a new associated metadata Stream Source(RTP stream interleaved in RTSP session).
		/// See rfc2326 - Appendix C. Use of SDP for RTSP Session Description.
		/// </summary>
		/// <param name="id">id this object</param>
		/// <param name="provider">Metadata provider</param>
		/// <param name="videoInput">video input providing metadata</param>
		/// <param name="sessionId">RTSP Session ID to which the Metadata stream will be added</param>
		/// <param name="rtpChannel">RTP file descriptor and RTCP file descriptor. 'r' = r + 1</param>
		/// <returns></returns>
		public IMetadataStreamingSource RegisterStreamSource(string id, MetadataProvider provider, string videoInput, string sessionId, byte rtpChannel)
		{
			IMetadataStreamingSource newSource = null;

			lock (m_LockObject)
			{
				// Same rule as the endpoint overload: an existing id is returned unchanged, and a
				// new one is added and registered with each sampling entry.
				if (m_MetadataStreamSource.TryGetValue(id, out newSource) == false)
				{
					newSource = new MetadataStreamSource(id, provider, videoInput, sessionId, rtpChannel);

					m_MetadataStreamSource.Add(id, newSource);
					foreach (SamplingProviderInfo providerInfo in m_SamplingProviderInfo.Values)
					{
						providerInfo.RegisterSession(id);
					}
				}
			}

			return newSource;
		}

		/// <summary>
		/// Unregisters the stream source.
		/// </summary>
		/// <param name="id">id this object</param>
		public void UnregisterStreamSource(string id)
		{
			lock (m_LockObject)
			{
				// Removing an unknown id leaves the dictionary unchanged, but UnregisterSession is
				// still called on every sampling entry.
				m_MetadataStreamSource.Remove(id);
				foreach (SamplingProviderInfo providerInfo in m_SamplingProviderInfo.Values)
				{
					providerInfo.UnregisterSession(id);
				}
			}
		}

		#endregion

		/// <summary>
		/// Get all Event Subscribers.
		/// </summary>
		/// <returns></returns>
		public override IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
		{
			// The topics and handlers this service subscribes to; the true argument is passed on
			// each subscription.
			return new List<EventSubscriberAttribute>
			{
				new EventSubscriberAttribute("BCFunctionKey/Snapshot", SnapshotTaken, true),
				new EventSubscriberAttribute("BCFunctionKey/EventRecording", EventRecording, true),
				new EventSubscriberAttribute("BCFunctionKey/ContinuousRecording", ContinuousRecording, true),
				new EventSubscriberAttribute("System/ResourcesChanged", SystemResourcesChanged, true),
				new EventSubscriberAttribute("System/NetworkActiveInterfaceChanged", NetworkActiveInterfaceChanged, true),
				new EventSubscriberAttribute("Configuration/ConfigurationChanged", OnConfigurationChanged, true),
				new EventSubscriberAttribute("System/PostHealthConditionChanged", OnPostHealthConditionChanged, true),
				new EventSubscriberAttribute("System/BodyCamDockingDetection", OnBodyCamDockingDetection, true),
				new EventSubscriberAttribute("Onvif/SetSynchronizationPoint", OnSetSynchronizationPoint, true),
				new EventSubscriberAttribute("AnalyticModule/AnalyticsObjectDetected", OnAnalyticsObjectDetected, true),
			}.GetEnumerator();
		}

		[EventSubscriberAttribute("System/ResourcesChanged")]
		public void OnConfigurationChanged(object sender, string topicName, EventArgs e)
		{
			// Wakes the sampling loop when the metadata sampling rate or the cellular resource
			// sampling setting changes, so the new interval applies without waiting out the old
			// one.
			var managerEvent = e as EventManagerArgs;
			if (managerEvent.Args.ContainsKey(EventArgsNames.ChangedList))
			{
				List<ConfigurationChangedInfo> changedList = managerEvent.Args[EventArgsNames.ChangedList] as List<ConfigurationChangedInfo>;
				if (changedList != null)
				{
					foreach (var change in changedList)
					{
						// Names are compared case-insensitively, and one match is enough to signal
						// the loop and stop scanning.
						if (string.Compare(change.AttributeName, "system.cellulardataplan.systemresourcesamplingovercellular", true) == 0 ||
							string.Compare(change.AttributeName, "metadata.systemresourcesampling", true) == 0)
						{
							m_SystemResourceSamplingResetEvent.Set();
							break;
						}
					}
				}
			}

		}

		/// <summary>
		/// Handles system resources updates.
		/// </summary>
		/// <param name="sender">Object sending the event</param>
		/// <param name="topicName">Topic name for event</param>
		/// <param name="e">Event arguments</param>
		[EventSubscriberAttribute("System/ResourcesChanged")]
		public void SystemResourcesChanged(object sender, string topicName, EventArgs e)
		{
			try
			{
				// Values are stored only while a source is registered and the event carries
				// infoxml.
				lock (m_LockObject)
				{
					var managerEvent = (EventManagerArgs)e;

					if (m_MetadataStreamSource.Count > 0 && managerEvent["infoxml"] != null)
					{
						XElement infoxml = (XElement)managerEvent["infoxml"];
						// Each resource element is looked up by name; for example a resource
						// element with name "battery" and level "80" stores a battery level of 80.
						XElement resourceBattery = infoxml.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "battery");

						if (resourceBattery != null)
						{
							m_SystemResource.LastBatteryLevel = Convert.ToDouble(resourceBattery.Attribute("level").Value);
						}

						XElement resourceCpu = infoxml.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "cpu");

						if (resourceCpu != null)
						{
							// The event's CPU figure shares LastCpuUsage with the sampling loop,
							// so the resource message reports whichever wrote last.
							m_SystemResource.LastCpuUsage = Convert.ToDouble(resourceCpu.Attribute("current").Value);
						}

						XElement resourceTemperature = infoxml.Elements("resource").FirstOrDefault(x => x.Attribute("name").Value == "temperature");

						if (resourceTemperature != null)
						{
							// Any exception, such as a missing attribute or an unparsable number,
							// is swallowed by the empty catch, and values stored by earlier steps
							// remain.
							m_SystemResource.LastTemperature = Convert.ToDouble(resourceTemperature.Attribute("current").Value);
						}
					}
				}
			}
			catch
			{
			}
		}

		[EventSubscriberAttribute("System/NetworkActiveInterfaceChanged")]
		public void NetworkActiveInterfaceChanged(object sender, string topicName, EventArgs e)
		{
			try
			{
				// Acts only when the system service is available as ISystemService.
				if (ServiceManager.GetInstance().GetService("SystemService") is ISystemService)
				{
					var managerEvent = (EventManagerArgs)e;
					if (managerEvent[EventArgsNames.ActiveInterface] != null)
					{
						string activeInterface = Convert.ToString(managerEvent[EventArgsNames.ActiveInterface]);

						// Only a real change reinitializes the network helper, wakes the sampling
						// loop and updates the cached name, so repeated events for the same
						// interface do nothing.
						if (activeInterface != m_LastActiveNetworkConnection)
						{
							((LinuxNetworkHelper)NetworkHelper.GetInstance()).Initialize();

							m_SystemResourceSamplingResetEvent.Set();
							m_LastActiveNetworkConnection = activeInterface;
						}
					}
				}
			}
			catch
			{
			}
		}

		[EventSubscriberAttribute("BCFunctionKey/Snapshot")]
		public void SnapshotTaken(object sender, string topicName, EventArgs e)
		{
			try
			{
				// The message is built under the lock and queued after it is released, so the
				// streaming loop, which dequeues under the same lock, is not held out while the
				// queue is filled.
				string message = null;
				lock (m_LockObject)
				{
					var managerEvent = (EventManagerArgs)e;
					// Unlike the recording handlers, a snapshot message requires both a registered
					// source and image data.
					if (m_MetadataStreamSource.Count > 0 && managerEvent["data"] != null)
					{
						// Build string
						using (OnvifEventMessageBuilder msgBuilder = OnvifEventMessageBuilder.OnvifMetadataMessageBuilderPool.Checkout())
						{
							msgBuilder.AddSourceItem("ButtonToken", Convert.ToString(managerEvent["token"]));

							// Fetching the operation marks the topic, so the next snapshot message
							// carries Changed.
							var operation = GetPropertyOperation("etns1:DeviceButton/SnapshotTaken");

							msgBuilder.SetPropertyOperation(operation.ToString());

							// do not send the snapshot when audio/video streaming is not allowed by the cellular data plan
							if (CellularDataPlan.Current != null && !CellularDataPlan.Current.IsAllowedAudioVideoStreaming(null))
							{
								msgBuilder.AddDataItem("Snapshot", "");
							}
							else
							{
								msgBuilder.AddDataItem("Snapshot", Convert.ToBase64String((byte[])managerEvent["data"]));
							}

							// The GPS fields are added only when the event carries gps.ticks; the
							// rest are converted from whatever the event holds.
							if (managerEvent["gps.ticks"] != null)
							{
								msgBuilder.AddDataItem("Ticks", Convert.ToString(managerEvent["gps.ticks"]));
								msgBuilder.AddDataItem("Status", Convert.ToString(managerEvent["gps.status"]));
								msgBuilder.AddDataItem("Acceleration", Convert.ToString(managerEvent["gps.acc"]));
								msgBuilder.AddDataItem("Speed", Convert.ToString(managerEvent["gps.speed"]));
								msgBuilder.AddDataItem("Latitude", Convert.ToString(managerEvent["gps.latitude"]));
								msgBuilder.AddDataItem("Longitude", Convert.ToString(managerEvent["gps.longitude"]));
								msgBuilder.AddDataItem("Heading", Convert.ToString(managerEvent["gps.heading"]));
								msgBuilder.AddDataItem("Accuracy", Convert.ToString(managerEvent["gps.accuracy"]));
							}

							msgBuilder.AddNamespace("xmlns:" + CommonNamespaces.FENREROTopicsNamespacePrefix + "=\"" + CommonNamespaces.FENREROTopicsNamespace + "\"");
							msgBuilder.SetTopic("etns1:DeviceButton/SnapshotTaken");
							msgBuilder.SetTimestamp(DateTime.UtcNow);

							// Send string
							message = msgBuilder.ToString();
						}
					}
				}

				if (message != null)
				{
					m_CustomMessage.Enqueue(message);
				}
			}
			catch (Exception ex)
			{
				IonLogger.GetInstance().Log(TraceModule.METADATASERVICE, ex);
				// The exception is logged and then rethrown to the event dispatcher.
				throw ex;
			}
		}

		/// <summary>
		/// EventReporting
		/// </summary>
		/// <param name="sender">Object sending the event</param>
		/// <param name="topicName">Topic name for event</param>
		/// <param name="e">Event arguments</param>
		[EventSubscriberAttribute("BCFunctionKey/EventRecording")]
		public void EventRecording(object sender, string topicName, EventArgs e)
		{
			try
			{
				string message = null;
				lock (m_LockObject)
				{
					var managerEvent = (EventManagerArgs)e;
					// Only a registered source is required here; the image is optional.
					if (m_MetadataStreamSource.Count > 0)
					{
						using (OnvifEventMessageBuilder msgBuilder = OnvifEventMessageBuilder.OnvifMetadataMessageBuilderPool.Checkout())
						{
							msgBuilder.AddSourceItem("ButtonToken", Convert.ToString(managerEvent["token"]));

							var operation = GetPropertyOperation("etns1:DeviceButton/MomentOfInterest");

							msgBuilder.SetPropertyOperation(operation.ToString());

							// A snapshot item appears only when the event carries image data, with
							// the same cellular plan check as SnapshotTaken.
							if (managerEvent["data"] != null)
							{
								// do not send the snapshot when audio/video streaming is not allowed by the cellular data plan
								if (CellularDataPlan.Current != null && !CellularDataPlan.Current.IsAllowedAudioVideoStreaming(null))
								{
									msgBuilder.AddDataItem("Snapshot", "");
								}
								else
								{
									msgBuilder.AddDataItem("Snapshot", Convert.ToBase64String((byte[])managerEvent["data"]));
								}
							}

							if (managerEvent["gps.ticks"] != null)
							{
								msgBuilder.AddDataItem("Ticks", Convert.ToString(managerEvent["gps.ticks"]));
								msgBuilder.AddDataItem("Status", Convert.ToString(managerEvent["gps.status"]));
								msgBuilder.AddDataItem("Acceleration", Convert.ToString(managerEvent["gps.acc"]));
								msgBuilder.AddDataItem("Speed", Convert.ToString(managerEvent["gps.speed"]));
								msgBuilder.AddDataItem("Latitude", Convert.ToString(managerEvent["gps.latitude"]));
								msgBuilder.AddDataItem("Longitude", Convert.ToString(managerEvent["gps.longitude"]));
								msgBuilder.AddDataItem("Heading", Convert.ToString(managerEvent["gps.heading"]));
								msgBuilder.AddDataItem("Accuracy", Convert.ToString(managerEvent["gps.accuracy"]));
							}

							msgBuilder.AddNamespace("xmlns:" + CommonNamespaces.FENREROTopicsNamespacePrefix + "=\"" + CommonNamespaces.FENREROTopicsNamespace + "\"");
							msgBuilder.SetTopic("etns1:DeviceButton/MomentOfInterest");
							msgBuilder.SetTimestamp(DateTime.UtcNow);

							// Send string
							message = msgBuilder.ToString();
						}
					}
				}

				if (message != null)
				{
					m_CustomMessage.Enqueue(message);
				}
			}
			catch (Exception ex)
			{
				IonLogger.GetInstance().Log(TraceModule.METADATASERVICE, ex);
				throw ex;
			}
		}

		[EventSubscriberAttribute("BCFunctionKey/ContinuousRecording")]
		public void ContinuousRecording(object sender, string topicName, EventArgs e)
		{
			try
			{
				string message = null;
				lock (m_LockObject)
				{
					var managerEvent = (EventManagerArgs)e;
					if (m_MetadataStreamSource.Count > 0)
					{
						using (OnvifEventMessageBuilder msgBuilder = OnvifEventMessageBuilder.OnvifMetadataMessageBuilderPool.Checkout())
						{
							// Same layout as EventRecording but published under the Emergency
							// topic.
							var operation = GetPropertyOperation("etns1:DeviceButton/Emergency");

							msgBuilder.SetPropertyOperation(operation.ToString());
							msgBuilder.AddSourceItem("ButtonToken", Convert.ToString(managerEvent["token"]));

							if (managerEvent["data"] != null)
							{
								// do not send the snapshot when audio/video streaming is not allowed by the cellular data plan
								if (CellularDataPlan.Current != null && !CellularDataPlan.Current.IsAllowedAudioVideoStreaming(null))
								{
									msgBuilder.AddDataItem("Snapshot", "");
								}
								else
								{
									msgBuilder.AddDataItem("Snapshot", Convert.ToBase64String((byte[])managerEvent["data"]));
								}
							}

							if (managerEvent["gps.ticks"] != null)
							{
								msgBuilder.AddDataItem("Ticks", Convert.ToString(managerEvent["gps.ticks"]));
								msgBuilder.AddDataItem("Status", Convert.ToString(managerEvent["gps.status"]));
								msgBuilder.AddDataItem("Acceleration", Convert.ToString(managerEvent["gps.acc"]));
								msgBuilder.AddDataItem("Speed", Convert.ToString(managerEvent["gps.speed"]));
								msgBuilder.AddDataItem("Latitude", Convert.ToString(managerEvent["gps.latitude"]));
								msgBuilder.AddDataItem("Longitude", Convert.ToString(managerEvent["gps.longitude"]));
								msgBuilder.AddDataItem("Heading", Convert.ToString(managerEvent["gps.heading"]));
								msgBuilder.AddDataItem("Accuracy", Convert.ToString(managerEvent["gps.accuracy"]));
							}

							msgBuilder.AddNamespace("xmlns:" + CommonNamespaces.FENREROTopicsNamespacePrefix + "=\"" + CommonNamespaces.FENREROTopicsNamespace + "\"");
							msgBuilder.SetTopic("etns1:DeviceButton/Emergency");
							msgBuilder.SetTimestamp(DateTime.UtcNow);

							// Send string
							message = msgBuilder.ToString();
						}
					}
				}

				if (message != null)
				{
					m_CustomMessage.Enqueue(message);
				}
			}
			catch (Exception ex)
			{
				IonLogger.GetInstance().Log(TraceModule.METADATASERVICE, ex);
				throw ex;
			}
		}

		/// <summary>
		/// Sent from the MonitoringService
		/// </summary>
		[EventSubscriberAttribute("System/PostHealthConditionChanged")]
		public void OnPostHealthConditionChanged(object sender, string topicName, EventArgs e)
		{
			try
			{
				string message = null;
				lock (m_LockObject)
				{
					var managerEvent = (EventManagerArgs)e;
					if (m_MetadataStreamSource.Count > 0)
					{
						using (OnvifEventMessageBuilder msgBuilder = OnvifEventMessageBuilder.OnvifMetadataMessageBuilderPool.Checkout())
						{
							var operation = GetPropertyOperation("tns1:Monitoring/HealthCondition");

							msgBuilder.SetPropertyOperation(operation.ToString());
							// Health messages identify the device by its MAC address and carry the
							// event's type and condition as text.
							msgBuilder.AddSourceItem("DeviceToken", m_MacAddress);
							msgBuilder.AddDataItem("HealthConditionType", Convert.ToString(managerEvent["type"]));
							msgBuilder.AddDataItem("HealthCondition", Convert.ToString(managerEvent["condition"]));
							msgBuilder.SetTopic("tns1:Monitoring/HealthCondition");
							msgBuilder.SetTimestamp(DateTime.UtcNow);

							// Send string
							message = msgBuilder.ToString();
						}
					}
				}

				if (message != null)
				{
					m_CustomMessage.Enqueue(message);
				}
			}
			catch (Exception ex)
			{
				IonLogger.GetInstance().Log(TraceModule.METADATASERVICE, ex);
				throw ex;
			}
		}

		/// <summary>
		/// Sent from the BodyCamService
		/// </summary>
		[EventSubscriberAttribute("System/BodyCamDockingDetection")]
		public void OnBodyCamDockingDetection(object sender, string topicName, EventArgs e)
		{
			try
			{
				string message = null;
				lock (m_LockObject)
				{
					var managerEvent = (EventManagerArgs)e;
					if (m_MetadataStreamSource.Count > 0)
					{
						using (OnvifEventMessageBuilder msgBuilder = OnvifEventMessageBuilder.OnvifMetadataMessageBuilderPool.Checkout())
						{
							var operation = GetPropertyOperation("tns1:Monitoring/DockingState");

							msgBuilder.SetPropertyOperation(operation.ToString());
							msgBuilder.AddSourceItem("DeviceToken", m_MacAddress);
							// The docking state is read from the event's argument map under
							// stationState.
							msgBuilder.AddDataItem("State", Convert.ToString(managerEvent.Args["stationState"]));

							msgBuilder.SetTopic("tns1:Monitoring/DockingState");
							msgBuilder.SetTimestamp(DateTime.UtcNow);

							// Send string
							message = msgBuilder.ToString();
						}
					}
				}

				if (message != null)
				{
					m_CustomMessage.Enqueue(message);
				}
			}
			catch (Exception ex)
			{
				IonLogger.GetInstance().Log(TraceModule.METADATASERVICE, ex);
				throw ex;
			}
		}

		[EventSubscriberAttribute("Onvif/SetSynchronizationPoint")]
		public void OnSetSynchronizationPoint(object sender, string topicName, EventArgs e)
		{
			try
			{
				lock (m_LockObject)
				{
					// Clearing the map makes the next message on every topic carry the initial
					// operation again instead of Changed.
					m_PropertyOperation.Clear();
				}
			}
			catch (Exception ex)
			{
				IonLogger.GetInstance().Log(TraceModule.METADATASERVICE, ex);
				throw ex;
			}
		}

		[EventSubscriberAttribute("AnalyticModule/AnalyticsObjectDetected")]
		public void OnAnalyticsObjectDetected(object sender, string topicName, EventArgs e)
		{
			try
			{
				string message = null;
				lock (m_LockObject)
				{
					var managerEvent = (EventManagerArgs)e;
					if (m_MetadataStreamSource.Count > 0)
					{
						using (OnvifEventMessageBuilder msgBuilder = OnvifEventMessageBuilder.OnvifMetadataMessageBuilderPool.Checkout())
						{
							// The event timestamp is read as DateTime ticks (100 ns units since
							// 0001-01-01), and its DateTimeKind is left unspecified.
							long ticks = Convert.ToInt64(managerEvent["timestamp"]);
							DateTime dtm = new DateTime(ticks);
							msgBuilder.SetTimestamp(dtm);

							// The source items identify the video source, the analytics module and
							// the rule that fired; no property operation is set for this topic.
							msgBuilder.AddSourceItem("VideoSourceConfigurationToken", Convert.ToString(managerEvent["SourceId"]));
							msgBuilder.AddSourceItem("VideoAnalyticsConfigurationToken", Convert.ToString(managerEvent["ModuleId"]));
							msgBuilder.AddSourceItem("Rule", Convert.ToString(managerEvent["Rule"]));

							string classTypes = Convert.ToString(managerEvent["classTypes"]);
							msgBuilder.AddDataItem("ClassTypes", classTypes);

							int confidenceLevel = Convert.ToInt32(managerEvent["confidenceScore"]);
							msgBuilder.AddDataItem("ConfidenceLevel", confidenceLevel.ToString());

							float topLeftY = (float)Convert.ToDouble(managerEvent["topLeftY"]);
							float topLeftX = (float)Convert.ToDouble(managerEvent["topLeftX"]);
							float botRightY = (float)Convert.ToDouble(managerEvent["botRightY"]);
							float botRightX = (float)Convert.ToDouble(managerEvent["botRightX"]);

							// The box is written as a rectangle element; for example, top 0.1,
							// left 0.2, bottom 0.5, right 0.6 gives top='0.1' left='0.2'
							// bottom='0.5' right='0.6'.
							msgBuilder.AddDataItem(OnvifItemType.Simple, "BoundingBox", String.Format("<tt:Rectangle top='{0}' left='{1}' bottom='{2}' right='{3}'/>", topLeftY, topLeftX, botRightY, botRightX));

							msgBuilder.SetTopic("tns1:RuleEngine/ObjectDetection/Object");

							// Send string
							message = msgBuilder.ToString();
						}
					}
				}

				if (message != null)
				{
					m_CustomMessage.Enqueue(message);
				}
			}
			catch (Exception ex)
			{
				IonLogger.GetInstance().Log(TraceModule.METADATASERVICE, ex);
				throw ex;
			}
		}

		[EventSubscriberAttribute("VideoInput/RecordingStateChanged")]
		public void OnRecordingStateChanged(object sender, string topicName, EventArgs e)
		{
			var managerEvent = (EventManagerArgs)e;

			string state = Convert.ToString(managerEvent["state"]);
			string source = Convert.ToString(managerEvent["source"]);
			// The recording token joins the source with the lowercased serial number; for example,
			// source "video1" and serial "ABC123" give "video1:abc123".
			string serial = Convert.ToString(ServiceManager.GetInstance().GetPropertyDescription("system.serialnum").Value).ToLower();
			string token = source + ":" + serial;

			// convert the event API state ("on") to ONVIF IsRecording
			bool isRecording = false;
			// Any state other than "on", compared case-insensitively, is reported as not
			// recording.
			if (String.Compare(state, "on", true) == 0)
			{
				isRecording = true;
			}

			// This handler queues its message whether or not a source is registered, and it queues
			// without taking m_LockObject.
			using (OnvifEventMessageBuilder msgBuilder = OnvifEventMessageBuilder.OnvifMetadataMessageBuilderPool.Checkout())
			{
				var operation = GetPropertyOperation("tns1:RecordingHistory/Recording/State");

				msgBuilder.SetPropertyOperation(operation.ToString());
				msgBuilder.AddSourceItem("RecordingToken", token);
				msgBuilder.AddDataItem("IsRecording", isRecording.ToString());
				msgBuilder.SetTopic("tns1:RecordingHistory/Recording/State");
				msgBuilder.SetTimestamp(DateTime.UtcNow);

				// Send metadata
				m_CustomMessage.Enqueue(msgBuilder.ToString());
			}
		}

		private void MetadataStreamingThread()
		{
			// Runs until Shutdown sets the stop flag, one pass per second or sooner when
			// m_StreamingResetEvent is set.
			while (!m_StreamingThreadStop)
			{
				try
				{
					if (m_StreamingThreadStop)
					{
						continue;
					}

					foreach (var metadataSource in m_MetadataStreamSource.Values)
					{
						if (metadataSource.IsStarted)
						{
							DateTime dtNow = DateTime.UtcNow;

							// GPS eligibility uses HasFlag on the source's provider, while the
							// system-resource check below uses exact equality.
							if (metadataSource.Provider.HasFlag(MetadataProvider.All) || metadataSource.Provider.HasFlag(MetadataProvider.Gps))
							{
								SamplingProviderInfo info = m_SamplingProviderInfo[MetadataProvider.Gps];
								var timespan = (dtNow - info.GetLastSentData(metadataSource.Id));

								int gpsSamplingFrequency = info.GetSamplingFrequency();
								// Sends when the elapsed seconds, rounded half away from zero,
								// exceed the frequency; with frequency 5, 5.4 s rounds to 5 and
								// waits, while 5.5 s rounds to 6 and sends, so on one-second
								// passes sends come about every six seconds.
								if (gpsSamplingFrequency > 0 && Math.Round(timespan.TotalSeconds, MidpointRounding.AwayFromZero) > gpsSamplingFrequency)
								{
									// Without a fix nothing is sent and the last-sent time stays
									// unchanged, so the check repeats on the next pass.
									if (m_LastGpsPosition != null)
									{
										if (m_LastGpsPosition.Status == GpsStatus.Online)
										{
											// A GeoLocation message is sent only when the fix is
											// online; the full GPS message goes out either way.
											metadataSource.SendData(GetNewGpsPositionMessage());
										}

										metadataSource.SendData(GetGpsPositionMessage());
										// The last-sent time is updated per source, so each source
										// keeps its own schedule.
										info.UpdateLastSentData(metadataSource.Id, dtNow);
									}
								}
							}

							if (metadataSource.Provider == MetadataProvider.All || metadataSource.Provider == MetadataProvider.SystemResource)
							{
								SamplingProviderInfo info = m_SamplingProviderInfo[MetadataProvider.SystemResource];
								var timespan = (dtNow - info.GetLastSentData(metadataSource.Id));

								int systemResourceSamplingFrequency = info.GetSamplingFrequency();
								// Same rounding rule for resource messages; they report the
								// figures cached by the sampling loop and the resource event
								// rather than taking a new sample.
								if (systemResourceSamplingFrequency > 0 && Math.Round(timespan.TotalSeconds, MidpointRounding.AwayFromZero) > systemResourceSamplingFrequency)
								{
									metadataSource.SendData(GetSystemResourceUsageMessage());
									info.UpdateLastSentData(metadataSource.Id, dtNow);
								}
							}


						}
					}

					// Send Custom Messages
					lock (m_LockObject)
					{
						// Each queued message goes to every source whose provider is All or
						// Custom; if there is none, the message is dequeued and dropped.
						while (m_CustomMessage.Count > 0)
						{
							string msg = m_CustomMessage.Dequeue();

							foreach (var metadataSource in m_MetadataStreamSource.Values)
							{
								if (metadataSource.Provider == MetadataProvider.All || metadataSource.Provider == MetadataProvider.Custom)
								{
									metadataSource.SendData(msg);
								}
							}
						}
					}
				}
				catch
				{
				}

				// Any exception in the pass is swallowed, and the loop waits up to 1000 ms before
				// the next pass.
				m_StreamingResetEvent.WaitOne(1000);
			}
		}

		private void MetadataSystemResourceSamplingThread()
		{
			// The SystemResource entry must already exist, which Initialize ensures before
			// starting this thread.
			SamplingProviderInfo info = m_SamplingProviderInfo[MetadataProvider.SystemResource];

			int systemResourceSamplingFrequency = info.GetSamplingFrequency();
			// A frequency of 0 falls back to a 3600-second wait, so the loop still refreshes once
			// an hour.
			if (systemResourceSamplingFrequency == 0)
			{
				systemResourceSamplingFrequency = 3600;
			}

			while (!m_SystemResourceThreadStop)
			{
				try
				{
					// Waits for the interval or an early signal from a setting change, an
					// interface change or Shutdown.
					m_SystemResourceSamplingResetEvent.WaitOne(systemResourceSamplingFrequency * 1000);

					// After a Shutdown signal the loop exits without taking another sample.
					if (m_SystemResourceThreadStop)
					{
						continue;
					}

					m_SystemResource.LastCpuUsage = Convert.ToDouble(m_CpuHelper.GetLatestSample());
					m_SystemResource.LastMemoryUsage = Convert.ToDouble(m_MemoryHelper.GetLatestSample());

					var storageSample = m_StorageHelper.GetLatestSample() as string;
					if (storageSample != null)
					{
						// The storage sample is split on ';' with empty fields dropped and must
						// give exactly three fields; for example "120;340;7" stores read 120 and
						// write 340, while "120;;340" leaves only two fields and is skipped.
						var storageSampleArr = storageSample.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
						if (storageSampleArr.Length == 3)
						{
							m_SystemResource.LastStorageRead = Convert.ToUInt64(storageSampleArr[0]);
							m_SystemResource.LastStorageWrite = Convert.ToUInt64(storageSampleArr[1]);
						}
					}

					// The interval is read again after each sample, so a changed rate applies from
					// the next wait.
					systemResourceSamplingFrequency = info.GetSamplingFrequency();
					if (systemResourceSamplingFrequency == 0)
					{
						systemResourceSamplingFrequency = 3600;
					}
				}
				catch
				{
				}
			}
		}

		private void OnGpsDataUpdate(IGpsPosition position)
		{
			lock (m_LockObject)
			{
				// While the service is disabled, updates are ignored and the previous fix stays in
				// place.
				if (Enabled)
				{
					m_LastGpsPosition = position;
				}
			}
		}

		private string GetGpsPositionMessage()
		{
			// Returns null when no fix has arrived; the streaming loop only calls this after
			// checking the same field.
			if (m_LastGpsPosition != null)
			{
				lock (m_LockObject)
				{
					using (OnvifEventMessageBuilder msgBuilder = OnvifEventMessageBuilder.OnvifMetadataMessageBuilderPool.Checkout())
					{
						var operation = GetPropertyOperation("tns1:Positioning/Gps");

						msgBuilder.SetPropertyOperation(operation.ToString());
						// there is only one configuration entity
						msgBuilder.AddSourceItem("DeviceToken", m_MacAddress);

						// This message carries every GPS field as text, with the fix timestamp
						// under Ticks.
						msgBuilder.AddDataItem("Ticks", Convert.ToString(m_LastGpsPosition.Timestamp));

						msgBuilder.AddDataItem("Status", Convert.ToString(m_LastGpsPosition.Status));
						msgBuilder.AddDataItem("Acceleration", Convert.ToString(m_LastGpsPosition.Acceleration));
						msgBuilder.AddDataItem("Speed", Convert.ToString(m_LastGpsPosition.Speed));
						msgBuilder.AddDataItem("Latitude", Convert.ToString(m_LastGpsPosition.Latitude));
						msgBuilder.AddDataItem("Longitude", Convert.ToString(m_LastGpsPosition.Longitude));
						msgBuilder.AddDataItem("Heading", Convert.ToString(m_LastGpsPosition.Heading));
						msgBuilder.AddDataItem("Accuracy", Convert.ToString(m_LastGpsPosition.Accuracy));

						msgBuilder.SetTopic("tns1:Positioning/Gps");
						msgBuilder.SetTimestamp(DateTime.UtcNow);

						return msgBuilder.ToString();
					}
				}
			}

			return null;
		}

		private string GetNewGpsPositionMessage()
		{
			if (m_LastGpsPosition != null)
			{
				lock (m_LockObject)
				{
					using (OnvifEventMessageBuilder msgBuilder = OnvifEventMessageBuilder.OnvifMetadataMessageBuilderPool.Checkout())
					{
						var operation = GetPropertyOperation("tns1:Monitoring/GeoLocation");

						msgBuilder.SetPropertyOperation(operation.ToString());

						// Builds the location element from latitude and longitude in their default
						// string form.
						string geoItem = "<tt:GeoLocation lat='" + m_LastGpsPosition.Latitude + "' " + "lon='" + m_LastGpsPosition.Longitude + "'/>";

						// there is only one configuration entity
						msgBuilder.AddSourceItem("Token", m_LastGpsPosition.Timestamp.Ticks.ToString());
						msgBuilder.AddDataItem(OnvifItemType.Simple, "CurrentLocation", geoItem);

						msgBuilder.SetTopic("tns1:Monitoring/GeoLocation");
						msgBuilder.SetTimestamp(DateTime.UtcNow);

						return msgBuilder.ToString();
					}
				}
			}

			return null;
		}

		private string GetSystemResourceUsageMessage()
		{
			lock (m_LockObject)
			{
				using (OnvifEventMessageBuilder msgBuilder = OnvifEventMessageBuilder.OnvifMetadataMessageBuilderPool.Checkout())
				{
					// Every field comes from the cached m_SystemResource figures, converted to
					// text.
					var operation = GetPropertyOperation("tns1:Monitoring/SystemResourceUsage");

					msgBuilder.SetPropertyOperation(operation.ToString());
					msgBuilder.AddSourceItem("DeviceToken", m_MacAddress);
					msgBuilder.AddDataItem("CpuUsage", Convert.ToString(m_SystemResource.LastCpuUsage));
					msgBuilder.AddDataItem("MemoryUsage", Convert.ToString(m_SystemResource.LastMemoryUsage));
					msgBuilder.AddDataItem("BatteryLevel", Convert.ToString(m_SystemResource.LastBatteryLevel));
					msgBuilder.AddDataItem("Temperature", Convert.ToString(m_SystemResource.LastTemperature));
					msgBuilder.AddDataItem("MemoryUsage", Convert.ToString(m_SystemResource.LastMemoryUsage));
					msgBuilder.AddDataItem("StorageReadKbps", Convert.ToString(m_SystemResource.LastStorageRead));
					msgBuilder.AddDataItem("StorageWriteKbps", Convert.ToString(m_SystemResource.LastStorageWrite));

					msgBuilder.SetTopic("tns1:Monitoring/SystemResourceUsage");
					msgBuilder.SetTimestamp(DateTime.UtcNow);

					return msgBuilder.ToString();
				}
			}
		}

		/// <summary>
		/// Returns the enum's zero value the first time a topic is seen and stores it; every later
		/// call returns Changed. For example, two GPS messages in a row carry the zero operation
		/// and then Changed, until OnSetSynchronizationPoint clears the map.
		/// </summary>
		private OnvifPropertyOperation GetPropertyOperation(string topic)
		{
			OnvifPropertyOperation operation = 0;
			lock (m_LockObject)
			{
				if (!m_PropertyOperation.TryGetValue(topic, out operation))
				{
					m_PropertyOperation[topic] = operation;
				}
				else
				{
					// A stored value other than Changed is switched to Changed, so the zero
					// operation is returned only once per topic.
					if (operation != OnvifPropertyOperation.Changed)
					{
						operation = OnvifPropertyOperation.Changed;
						m_PropertyOperation[topic] = operation;
					}
				}
			}

			return operation;
		}
	}
}
