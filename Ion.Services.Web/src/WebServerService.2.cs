using Ion.Framework;
using Ion.Framework.Configuration;
using Ion.Framework.Core;
using Ion.Framework.Diagnostics;
using Ion.Framework.Events;
using Ion.Framework.Helpers;
using Ion.Framework.Http;
using Ion.Framework.Performance;
using Ion.Framework.System;
using Ion.Framework.Threading;
using Ion.Framework.Utils;
using Ion.Services.Core;
using Ion.Services.Media;
using Ion.Services.Media.Drawing;
using Ion.Services.Media.PSIA.Manifest;
using Ion.Services.Web.Core;
using Ion.Services.Web.Data;
using Ion.Services.Web.LPR;
using Ionic.Zip;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Ion.Services.Ports.Common;
using Ion.Services.Ports;
using System.Xml.Serialization;
using Ion.Framework.Service;
using Ion.Framework.HTTP;
using FtpServer;
using FtpServer.IO;
using Ion.Services.Web.FTP;
using System.Runtime.CompilerServices;
using Ion.Services.Analytics.PersonCounting;
using Ion.Services.Analytics.Common;
using HttpListener = HttpServer.HttpListener;
using HttpModule = HttpServer.HttpModules.HttpModule;
using HttpServerDiagnosticCode = HttpServer.HttpServerDiagnosticCode;

namespace Ion.Services.Web
{
	/// <summary>
	/// This service provides http communication.
	/// </summary>
	[ServiceCategory("2CADBCC6-2E52-4a5f-B296-D5CED58093C0")]
	[ServiceIdentifier("WebServerService")]
	[DisplayName("Web Server Service")]
	[Description("Web Server")]
	[HealthCheck("WebServerService", "WebServer Service", "internalservice", "Internal Services", HealthCheckState.unknown)]
	[ServiceVersion("1.0")]
	[ServiceConfiguration("Ion.Services.Web.Data.WebServerServiceConfiguration, Ion.Services.Web")]
	public sealed partial class WebServerService : BaseService, IWebServer, IInternalWebServerService, IEventSubscribers, IStatisticProviders
	{
		/// <summary>
		/// Each pool is given two sizes; request argument objects are pooled at 50, components at
		/// 100 and 200, and attributes and property descriptions at 500.
		/// </summary>
		internal static readonly SimpleObjectPool<HttpRequestArgs> HttpRequestArgsPool = new SimpleObjectPool<HttpRequestArgs>(50, () => new HttpRequestArgs(), false, 50);
		internal static readonly SimpleObjectPool<HttpComponent> HttpComponentPool = new SimpleObjectPool<HttpComponent>(100, () => new HttpComponent(), false, 200);
		internal static readonly SimpleObjectPool<HttpAttribute> HttpAttributePool = new SimpleObjectPool<HttpAttribute>(500, () => new HttpAttribute(), false, 500);
		internal static readonly SimpleObjectPool<PropertyDescription> PropertyDescriptionPool = new SimpleObjectPool<PropertyDescription>(500, () => new PropertyDescription(), false, 500);

		/// <summary>
		/// Binding changes found by the last property validation.
		/// </summary>
		private IDictionary<ListenerBindingInfo, List<ListenerBindingInfo>> m_BindingInfoChanges;

		#region Service Methods

		/// <summary>
		/// Initializes the database to a default value.
		/// </summary>
		/// <param name="resetConfiguration">true to reset service configuration</param>
		/// <param name="toDefault">true to initialize the service to default</param>
		/// <returns>true is succesfully created, false otherwise</returns>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
		{
            PortManagerService PortManager = BaseSystem.GetInstance<PortManagerService>();
            Debug.Assert(PortManager != null);
			if (PortManager == null)
			{
				return false;
			}

			//check if this board is registered
			PortList portList = PortManager.GetPortsByBoardId(-1);
			// Board id -1 is queried only to confirm that ports are registered; the list itself is
			// not used afterwards.
			if (portList == null)
			{
				Log(this, "ERROR: PortList no found");
				return false;
			}

			WebServerServiceConfiguration config = new WebServerServiceConfiguration();

            Object portManagerDataConfig = BaseSystem.DataStore.LoadObject("PortManagerDataConfig", "Ion.Services.Ports.PortManagerDataConfig, Ion.Services.Ports");
            if (portManagerDataConfig == null)
            {
				Log(this, "ERROR: PortManagerDataConfig no found");
				return false;
			}

			// A default configuration is always saved; the reset flags are not consulted.
			return BaseSystem.DataStore.SaveObject("WebServerServiceConfiguration", config, typeof(WebServerServiceConfiguration));
		}

		/// <summary>
		/// Arbitrary code to run during service initialization.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public override bool Initialize()
		{
            LogService.SubscribeToLog(this);

            SetArchiveStorageFileModule();


			// Delete local files once they are no longer used anywhere
			ThreadPool.QueueUserWorkItem(delegate(object state)
			{
				// pause to make sure that the media service has time to load properly
				Thread.Sleep(TimeSpan.FromMilliseconds(30000));

				try
				{
					// None of these files are needed anymore, remove them.
                    String SystemDataStorePath = Path.Combine(BaseSystem.RootDataStorePath, BaseConstants.SYSTEM_DATA_STORE_NAME);
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "exifBoldCondensed.svg"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "exifReset.svg"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "flipMirrorOff.svg"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "flipMirrorOn.svg"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "microphoneOff.svg"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "microphoneOn.svg"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "speedDome.js"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "speedDomeOff.svg"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "speedDomeOn.svg"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "threeSixZeroOff.svg"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "threeSixZeroOn.svg"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "exif.js"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "class.Flip.js"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "500.html"));
					BaseSystem.DataStore.Delete(Path.Combine(SystemDataStorePath, "404.html"));
				}
				catch (Exception ex)
				{
					Log(this, ex.ToString());
				}
			});


			BaseSystem.DataStore.CreatePath(BaseSystem.InformationDataStorePath); //the path should already be there, but just to be safe

			//create the Log Path
			m_LogPath = Path.Combine(BaseSystem.PrivateLogPath, GetType().Name);
			// Failing to create the log folder fails initialization.
			if (BaseSystem.DataStore.CreatePath(m_LogPath) == false)
			{
				return false;
			}
            Log(this, "WebServerService HTTP/HTTPS/FTP servers are staring");
            return true;
		}

		/// <summary>
		/// Arbitrary code to run immediately after Initialize() has been run for ALL services
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void PostInitialize()
		{
			// Subscribe to events that are used to register protocols. 
			// If any of the protocols haven't been initialized yet, they will raise NameNotRegistered exceptions.
            SchedulerService.SubscribeToEvent(Services.PortManager.SERVICE_NAME, PortManagerService.HTTP_REGISTER_PROTOCOLS_EVENT, OnCpuStart);
            SchedulerService.SubscribeToEvent(Services.ConfigurationManager.SERVICE_NAME, ConfigurationManagerService.IP_CHANGE_COMPLETED_EVENT, OnIpChange);
            SchedulerService.SubscribeToEvent(Services.ConfigurationManager.SERVICE_NAME, ConfigurationManagerService.START_IP_CHANGE_COMPLETED_EVENT, OnPreIpChange);

			//start HTTP server for all ports and bind all ips
            StartHttpServer(false, false);

			//start FTP server for all ports and bind all ips
			StartFtpServer();

			// Called again after start-up because the archive service may not have existed during
			// Initialize.
			SetArchiveStorageFileModule();
		}

		/// <summary>
		/// Performs cleanup on exit.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Shutdown()
		{

		}

		/// <summary>
		/// Set properties of this service.
		/// </summary>
		/// <param name="properties">A list of property descriptions containing the new values</param>
		/// <returns>
		/// A list of property descriptions specifying either the valid value or the previous value for each property described in the 'properties' parameter. 
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            using (new LocalConsoleEchoSuppressor(this))
            {
                if (properties == null)
                    return null;

                WebServerServiceConfiguration validConfig;
                if (Config == null || (validConfig = Config as WebServerServiceConfiguration) == null)
                {
                    Log(this, "ERROR: Config no found");
                    return properties;
                }

                bool restartHttpServer;
                bool restartAuthentication;
                bool restartFtpServer;
                bool registerForDiscovery;
                bool mustSave;

                if (!ValidatePropertyChanges(properties, out restartHttpServer, out restartAuthentication, out restartFtpServer, out registerForDiscovery, out mustSave))
                    return properties;

                IDictionary<ListenerBindingInfo, List<ListenerBindingInfo>> bindingInfoChanges = m_BindingInfoChanges;

                if (mustSave)
                    if (UpdateConfiguration() == false)
                    {
                        Log(this, "ERROR: Unable to save configuration");
                        return properties;
                    }

                

                if (bindingInfoChanges.Count > 0)
				{
					RestartHttpServer(new object[] { bindingInfoChanges });
				}

				if (registerForDiscovery)
					RegisterForDiscovery();

				if (restartHttpServer || restartAuthentication || restartFtpServer || registerForDiscovery)
					SaveConfiguration();

				properties.Clear();
				return properties;
			}
		}

		/// <summary>
		/// Reload a list of properties from this service
		/// </summary>
		/// <param name="propertyNames">The Property Names that needs to be reload.</param>
		/// <returns>null</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override List<PropertyDescription> ReloadProperties(PropertyNameList propertyNames)
		{
			return null;
		}

        /// <summary>
        /// Validates the properties for the WebServices server. 
        /// </summary>
        /// <remarks>
        /// There currently are no propperties that need specific validation.
        /// </remarks>
		/// <returns>true if the properties of the service are valid; otherwise false.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Validate()
		{
			return true;
		}

		/// <summary>
		/// Method used to retrieve the current configuration for the specified port.
		/// </summary>
		/// <param name="port">The port to look up.</param>
		/// <returns>Returns a ListenerBindingInfo object representing the current configuration.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ListenerBindingInfo GetListenerBindingInfo(int port)
		{
            PortManagerService PortManager = BaseSystem.GetInstance<PortManagerService>();
            Debug.Assert(PortManager != null);
            if (PortManager == null)
            {
                return null;
            }

			PortList portList = PortManager.GetPortsByPortId(port);
			// Only the first port found for the id is used.
			if (portList == null || portList.Count == 0)
				return null;

			return WebServerDataAdapter.CreateListenerBindingInfo(portList[0]);
		}

		/// <summary>
		/// Method used to retrieve the current configuration for the specified board id.
		/// </summary>
		/// <param name="boardId">The board id to look up.</param>
		/// <returns>Returns a ListenerBindingInfo object representing the current configuration.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ListenerBindingInfo GetListenerBindingInfoFromBoardId(int boardId)
		{
            PortManagerService PortManager = BaseSystem.GetInstance<PortManagerService>();
            Debug.Assert(PortManager != null);
            if (PortManager == null)
            {
                return null;
            }
            
            PortList portList = PortManager.GetPortsByBoardId(boardId);
            
            if (portList == null || portList.Count == 0)
                return null;

			return WebServerDataAdapter.CreateListenerBindingInfo(portList[0]);
		}


		/// <summary>
		/// Execute an internal http request
		/// </summary>
		/// <remarks>
		/// This method will execute similarly to an http request received externally, but will not
		/// go out of the network box and come back, and will be faster to execute
		/// </remarks>
		/// <param name="request">The request (URI can be changed depending on needs)</param>
		/// <param name="payload">The payload if any, or null (this is read as in Put method, do not add (POST=) to the string</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ExecuteInternalHttpRequest(String request, String payload)
		{

		}

		/// <summary>
		/// A byte stream reader to load an Internal Http Request
		/// </summary>
		/// <remarks>
		/// If you prefer to receive a bitstream, such as an XMLReader
		/// </remarks>
		/// <param name="buffer">The buffer from where to start read</param>
		/// <param name="offset">The offset at which to start</param>
		/// <param name="size">The number of byte to read</param>
		/// <returns>How much byte we ended up reading actually (if zero, end of request)</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int InternalHttpRequestStreamReader(byte[] buffer, int offset, int size)
		{
			return 0;
		}

		/// <summary>
		/// A byte stream writer to allow writing directly over an Internal Http Request
		/// </summary>
		/// <param name="buffer">The buffer with the data to write</param>
		/// <param name="offset">The offset at which to read from in the buffer</param>
		/// <param name="size">The amount of data to write</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InternalHttpRequestStreamWriter(byte[] buffer, int offset, int size)
		{

		}

		/// <summary>
		/// Registers a new HTTP module to the HTTP listener.
		/// </summary>
		/// <remarks>
		/// This method is used by other services to register new URI (for their use), and give more
		/// flexibility to http command.
		/// Whenever an method that could not be found priorly, and a module has been registered
		/// to the actual http listener, it will watch if the command credentials has changed
		/// </remarks>
		/// <param name="httpModule">The new http module to insert into the HTTP pipeline.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterHttpModule(HttpModule httpModule)
		{

		}

		/// <summary>
		/// Unregisters a new HTTP module to the HTTP listener.
		/// </summary>
		/// <remarks>
		/// This method can be used to remove a http module that was previous registered
		/// </remarks>
		/// <param name="httpModule">The new http module to remove from the HTTP pipeline.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnRegisterHttpModule(HttpModule httpModule)
		{

		}

		/// <summary>
		/// Register by providing an object from the transport assembly.  We will be using 
		/// refelction to call the methods since we can't reference it directly
		/// </summary>
		/// <param name="httpModule"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterHttpModule(object httpModule)
		{

		}

		/// <summary>
		/// Unregister by providing an object from the transport assembly.  We will be using 
		/// refelction to call the methods since we can't reference it directly
		/// </summary>
		/// <param name="httpModule"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnRegisterHttpModule(object httpModule)
		{

		}

		/// <summary>
		/// Events this service listens for.
		/// </summary>
		/// <param name="sender">This variable is <c>null</c> always.</param>
		/// <param name="topicName">The topic name that this event is called from.</param>
		/// <param name="e">empty arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		[EventSubscriber("System/ArchiveStorageInitialized")]
		public void OnArchiveStorageInitialized(object sender, string topicName, EventArgs e)
		{
			SetArchiveStorageFileModule();
		}

		/// <summary>
		/// Event that is raised when CPU starts.
		/// </summary>
		/// <param name="sender">This variable is <c>null</c> always.</param>
		/// <param name="topicName">The topic name that this event is called from.</param>
		/// <param name="e">empty arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		[EventSubscriber("System/BoardStarted")]
		public void OnCpuStart(object sender, string topicName, EventArgs e)
		{
			// Require the Configuration Manager
			Services.ConfigurationManager.RequireServiceAndStart();
			// Require the Data Manager Service
			Services.DataManager.RequireServiceAndStart();
			// Require the port manager service
			Services.PortManager.RequireServiceAndStart();

			// The post-start work runs 5 s later as a job; the thread count raised here is lowered
			// in OnPostCpuStart.
			SchedulerService.AddJob("OnPostCpuStart", OnPostCpuStart, null, 5000);
			WheelLogService.Register(this, "Ion.Services.Ports.PortManagerService");
			IncrementThreadCount();
			Log(this, "Register Thread: OnPostCPUStart");

            // The PSIA directory cache first runs after the PSIA timeout and then repeats at the
            // directory caching interval.
            SchedulerService.AddJob(GetType().FullName + ".OnPsiaCache", OnPsiaCache, null, BaseComponent.PSIA_TIMEOUT_MILLISECONDS, DIRECTORY_CACHING_TIMER_MILLISECONDS);
		}

		/// <summary>
		/// Event occurs after CPU starts.
		/// </summary>
		/// <param name="sender">This variable is <c>null</c> always.</param>
		/// <param name="topicName">The topic name that this event is called from.</param>
		/// <param name="e">empty arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnPostCpuStart(object sender, string topicName, EventArgs e)
		{
			WheelLogService.Smoke(this, true);
			// This balances the IncrementThreadCount done when the job was scheduled in
			// OnCpuStart.
			DecrementThreadCount();
			try
			{
				m_MyInternalId = TransportControl.ReferenceId;
                // Modules, port discovery and the HttpServerStarted event happen only when the
                // server was created; a failure is only logged.
                if (CreateWebServer())
                {
                    CreateShortcut();

                    //enable lpr service
                    RegisterHttpModule(new LPRDatabaseModule());

                    RegisterHttpModule(new MyWebServicesHttpModule(this));

                    // start port discovery event
                    VertexPortDiscoveryService service = BaseSystem.GetInstance<VertexPortDiscoveryService>();
                    if (service != null)
                        service.StartPortDiscovery();

					//Let people interested know that we are ready for requests.
					FireEvent("HttpServerStarted");
                }
                else
                {
                    Log(this, "ERROR: Failed CreateWebServer");
                }
			}
			catch (ThreadAbortException tae)
			{
				this.Log(tae);
				// Resetting the abort lets the scheduler thread survive an abort raised during
				// start-up.
				Thread.ResetAbort();
			}
		}

		/// <summary>
		/// Event that is raised when the cpu stops.
		/// </summary>
		/// <param name="sender">This variable is <c>null</c> always.</param>
		/// <param name="topicName">The topic name that this event is called from.</param>
		/// <param name="e">empty arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		[EventSubscriber("System/BoardStopped")]
		public void OnCpuStop(object sender, string topicName, EventArgs e)
		{
			//prevent the thread counts to be thrightened by the mdns giving up
			StopWatchdog();
		}

		/// <summary>
		/// Event is raised when the Core Service has started
		/// </summary>
		/// <param name="sender">This variable is <c>null</c> always.</param>
		/// <param name="topicName">The topic name that this event is called from.</param>
		/// <param name="e">empty arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EventSubscriber("System/OnAgentStarted")]
		public void OnAgentStarted(object sender, string topicName, EventArgs e)
		{
		}

        /// <summary>
        /// Event is raised on detectecion of new port/digital input/output instances or all instances are deleted
        /// </summary>
        /// <param name="sender">This variable is <c>null</c> always.</param>
        /// <param name="topicName">The topic name that this event is called from.</param>
        /// <param name="e">empty arguments</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [EventSubscriber("System/InstancesUpdated")]
        public void OnInstanceUpdate(object sender, string topicName, EventArgs e)
        {
            PsiaManifestMedia.GenerateManifestMediaXmlCacheFile();
        }

		/// <summary>
		/// Fires Http Event if components in the specified component list is services media board or system.
		/// </summary>
		/// <param name="Components">List of report components.</param>
		/// <param name="Status">Status string</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FireHttpEvent(List<string> Components, string Status)
		{
            String[] SubscribedServices = { SystemManager.SERVICE_NAME, MediaServiceBase.SERVICE_NAME, ConfigurationManagerService.SERVICE_NAME };

            foreach (string component in Components)
            {
                // Only fire event for important services 
                if (SubscribedServices.Contains(component))
                {
                    FireEvent(SubscribedServices, component, Status);
                }
            }
		}

		/// <summary>
		/// Event is raised when components are changed. (eg. Media running)
		/// </summary>
		/// <param name="sender">This variable is <c>null</c> always.</param>
		/// <param name="topicName">The topic name that this event is called from.</param>
		/// <param name="e">empty arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EventSubscriber("System/ComponentsChange")]
		public void OnComponentsChange(object sender, string topicName, EventArgs e)
		{
			// An exact type match is required; subclasses of the arguments are ignored.
			if (e.GetType() == typeof(SystemComponentChangedArgs))
			{
				SystemComponentChangedArgs args = e as SystemComponentChangedArgs;

				if (args.ComponentName == MediaServiceBase.SERVICE_NAME)
				{
					ProcessDataStoreMove();
				}
			}
		}

		/// <summary>
		/// Event is raised when ip addressing has changed
		/// </summary>
		/// <param name="sender">This variable is <c>null</c> always.</param>
		/// <param name="topicName">The topic name that this event is called from.</param>
		/// <param name="e">empty arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		[EventSubscriber("System/IpChange")]
		public void OnIpChange(object sender, string topicName, EventArgs e)
		{
			StartHttpServer(true, false);
			StartFtpServer();
			RegisterForDiscovery();
		}

		/// <summary>
		/// Event is raised when ip addressing is about to change.
		/// </summary>
		/// <remarks>
		/// We need to stop http ports so that more clients won't go.
		/// </remarks>
		/// <param name="sender">This variable is <c>null</c> always.</param>
		/// <param name="topicName">The topic name that this event is called from.</param>
		/// <param name="e">empty arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EventSubscriber("System/PreIpChange")]
		public void OnPreIpChange(object sender, string topicName, EventArgs e)
		{
			StopWatchdog();
			// Listeners are stopped before the address changes so no new clients connect on the
			// old address; the scheduled job below restarts them.
			StopHttpConnections(-1, false);

			// this will start another 'watchdog', that will return
			// when the system ip has changed, or when max allowed seconds expired
			SchedulerService.AddJob(Guid.NewGuid().ToString(), delegate
			{
				// Despite its name, this holds the job's start time, which is used both as the
				// reference for the IP-change check and for the timeout.
				DateTime currentSystemIp = DateTime.Now;
                // Waits at most 30 seconds, polling every 500 ms, for the system IP to change
                // since the moment the job started, then restarts the listeners even if no change
                // was seen.
                while (BaseSystem.HasSystemIpChanged(currentSystemIp) == false && DateTime.Now.Subtract(currentSystemIp).TotalSeconds < 30)
				{
					Thread.Sleep(500);
				}

				StartHttpServer(true, false);
			}, null, 50);
		}		
 
		/// <summary>
		/// This method is used to verify the status of the mdns registration
		/// </summary>
		/// <remarks>
		/// The mdns has a retry mechanism, that tells us quickly that our registration 
		/// has encountered problems somehow. 
		/// This is only when first trying to register.
		/// </remarks>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		private void VerifyWebServerStatus(object unused)
		{
			// minimize thread and lock impact
            SchedulerService.AddJob(GetType().FullName + ".CheckWebServerStatus", delegate
			{
				string shortcut = MDnsStaticRegistrar.GetShortuct;

				// only do this operation when the status is not know
				// no need to do it all the time
				if (MDnsStatus == ServiceMDnsStatus.Unknown && shortcut != m_Shortcut)
				{
					UpdateWebServerStatus(true);
				}
			}, null, 0);
		}
	
		/// <summary>
		/// Turn On/Off HTTP and FTP Server Logging Capabilities
		/// </summary>
		/// <param name="sender">This variable is <c>null</c> always.</param>
		/// <param name="topicName">The topic name that this event is called from.</param>
		/// <param name="e">empty arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EventSubscriber("System/ActivateLog")]
		public void OnActivateLog(object sender, string topicName, EventArgs e)
		{
			if (!(e is LogActivationState))
				return;

			// Only activations that target this service type by its short type name are handled; a
			// null service is ignored.
			if ((e as LogActivationState).Service == null ||
				((e as LogActivationState).Service as BaseService).GetType().Name != this.GetType().Name)
			{
				return;
			}

            SchedulerService.AddJob("OnActivateLog", ActivateLog, (e as LogActivationState).State, 0);
		}

		/// <summary>
		/// Returns number of active MJPEG streams for a video input
		/// </summary>
		/// <param name="videoInput">name of the video input</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public int GetMjpegClientCount(string videoInput)
		{
			int count = 0;
			BaseDyingArrayItems connections = this.m_PushConnection;
			if (connections != null)
			{
				for (int index = 0, number = connections.Count; index < number; index++)
				{
					var entry = connections[index];

					// make sure we don't have a null entry
					if (entry == null)
						continue;

					// check if image data matches "VIDEOINPUT"
					if (entry.MySmImageData.GetType().Name == "SMVideoData"
						&& ((SMVideoData)entry.MySmImageData).VideoInput == videoInput)
					{
						count++;
					}
				}
				// Reading is closed on the field, not on the local snapshot, so this pairs with
				// the read only while the field still refers to the same list.
				m_PushConnection.FinishedReadingItems();
			}
			return count;
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the http service url.
		/// </summary>
		[Property(ComponentAttributeName = "#.url", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsExportable = false, IsCodeDefined=true)]
		public string Url
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}
        
		/// <summary>
		/// Gets the protocol version current package
		/// </summary>
		[Property(ComponentAttributeName = "#.protocolversion", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsExportable = false, IsCodeDefined = true)]
		public string ProtocolVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets and sets the port to use for HTTP communication if only one is used.
		/// </summary>
		[Property(ComponentAttributeName = "#.port", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsExportable = false, IsCodeDefined = true, MinValue = 1, MaxValue = 65535)]
		public ushort ServerPort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{

			}
		}
		/// <summary>
		/// Gets and sets the port to use for HTTPS communication if only one is used.
		/// </summary>
		[Property(ComponentAttributeName = "#.sslport", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsExportable = false, IsCodeDefined = true, MinValue = 1, MaxValue = 65535)]
		public ushort SslServerPort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{

			}
		}

        private bool UseHTTPSReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                PortManagerService PortManager = BaseSystem.GetInstance<PortManagerService>();
                Debug.Assert(PortManager != null);
                if (PortManager == null)
                {
                    return true;
                }

                return true;
            }
        }

		/// <summary>
		/// Gets and sets whether to use HTTPS communication if only one is used.
		/// </summary>
		[Property(ComponentAttributeName = "#.usehttps", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsExportable = false, IsCodeDefined = true, DynamicReadOnly = "UseHTTPSReadOnly")]
		public bool UseHTTPS
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{

			}
		}

		/// <summary>
		/// Gets and sets whether to only accept HTTPS connections if used.
		/// </summary>
		[Property(ComponentAttributeName = "#.accepthttpsonly", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsExportable = false, IsCodeDefined = true)]
		public bool AcceptHttpsOnly
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{

			}
		}

		/// <summary>
		/// Gets and sets the authentication mode to use when authentication is required.
		/// </summary>
		[Property(ComponentAttributeName = "#.authenticationmode", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsExportable = false, IsCodeDefined = true, PossibleValues = "Basic,Digest")]
		public AuthenticationMode AuthenticationMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(AuthenticationMode);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{

			}
		}

		/// <summary>
		/// Gets the http authentication realm for this service.
		/// </summary>
        public string Realm
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gets and sets the domain used for discovery.
		/// </summary>
		[Property(ComponentAttributeName = "#.discoverydomain", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsCodeDefined = true, MinSize = 0, MaxSize = 63)]
		public string DiscoveryDomain
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{

			}
		}

		/// <summary>
		/// Gets or Sets whether FTP server should start when WebHost service start.
		/// </summary>
		[Property(ComponentAttributeName = "#.enableftp", ReadAccess = AccessLevel.Manufacturer, HttpServiceName = "system", ServiceName = "WebServerService", IsCodeDefined = true)]
		public bool EnableFtp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{

			}
		}

		/// <summary>
		/// Gets and sets the port to use for FTP server
		/// </summary>
		[Property(ComponentAttributeName = "#.ftpport", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsCodeDefined = true, MinValue = 1, MaxValue = 65535)]
		public ushort FtpServerPort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{

			}
		}

		/// <summary>
		/// Http digest authentication nonce timeout
		/// </summary>
		[Property(ComponentAttributeName = "#.httpdigestnoncetimeout", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsCodeDefined = true, MinValue = 0, MaxValue = 1800, MeasuringUnit = "sec")]
		public int HttpDigestNonceTimeout
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{

			}
		}

		/// <summary>
		/// Http attempt delay on authentication failure
		/// </summary>
        [Property(ComponentAttributeName = "#.enableauthenticationdelayonfailure", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsCodeDefined = true)]
		public bool EnableAuthenticationDelayOnFailure
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{

			}
		}
		
		/// <summary>
		/// Http attempt delay on authentication failure
		/// </summary>
		[Property(ComponentAttributeName = "#.authenticationdelayonfailure", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsCodeDefined = true, MinValue = 10, MaxValue = 600, MeasuringUnit = "sec")]
		public int AuthenticationDelayOnFailure
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{

			}
		}

		/// <summary>
		/// Http authentication failure attemps before delay is triggered
		/// </summary>
		[Property(ComponentAttributeName = "#.authenticationfailureattempts", ReadAccess = AccessLevel.Anonymous, HttpServiceName = "system", ServiceName = "WebServerService", IsCodeDefined = true, MinValue = 1, MaxValue = 10)]
		public int AuthenticationFailureAttempts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{

			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Stops the ListenerService.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Stop()
		{

		}

		/// <summary>
		/// Regist Media Service for Vertex Discovery
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterForDiscovery()
		{

		}

		/// <summary>
		/// Register http attributes from other services
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterHttpAttributes(string attributes)
		{

		}

		/// <summary>
		/// Register HTTP listner with this service.  
		/// </summary>
		/// <param name="listener"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterHttpListener(object listener)
		{

		}

		/// <summary>
		/// Unregister a HTTP listner with this service
		/// </summary>
		/// <param name="listener"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnRegisterHttpListener(object listener)
		{

		}

		/// <summary>
		/// Event is raised when the private data store has changed (like moving data store, or enter media mode)
		/// </summary>
		/// <param name="sender">This variable is <c>null</c> always.</param>
		/// <param name="topicName">The topic name that this event is called from.</param>
		/// <param name="e">empty arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		[EventSubscriber("System/PrivateDataStoreChanged")]
		public void OnDataStoreMoved(object sender, string topicName, EventArgs e)
		{
			ProcessDataStoreMove();
		}

		/// <summary>
		/// Clear http session
		/// </summary>
		/// <param name="session">http session</param>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		public void ClearSession(IHttpSession session)
		{
			if (session != null)
			{
				session.Clear();
				// A lifetime of zero marks the cleared session as expired.
				session.LifeTime = 0;
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Starts the watchdog thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		private void StartWatchdog()
		{
			//start thread
            StopWatchdog();
            m_WatchdogJob = new WatchdogJob(this, GetType().FullName + ".PollServerIsAlive", PollServerIsAlive, m_LowThreads ? 300000 : 30000, 60000);
			m_WatchdogJob.Start();
			WheelLogService.Register(this, "Ion.Services.Web.WatchdogThread");
			IncrementThreadCount();
			Log(this, "Register Thread: Watchdog");
		}

		/// <summary>
		/// Stops the watchdog thread.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		private void StopWatchdog()
		{
			//make sure thread is stopped
			if (m_WatchdogJob != null)
			{
				// try to unregister wheellogger if the thread has never been run, and
				// hence not remove the registration
				WheelLogService.UnRegister("Ion.Services.Web.WatchdogThread");

                m_WatchdogJob.Stop();
				DecrementThreadCount();
				Log(this, "Unregister Thread: Watchdog");
			}
            // Cleared even when no job existed, so repeated calls are harmless and decrement the
            // thread count only once per job.
            m_WatchdogJob = null;
		}

		/// <summary>
		/// Call back from the thread to know when it stopped.
		/// </summary>
		/// <param name="threadId">The stopping thread id</param>
		/// <param name="e">The exception if any (or null)</param>
		/// <returns>True if ok, false otherwise</returns>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		private bool WatchdogThreadStop(int threadId, Exception e)
		{
			//no need to check the threadId since its got to be ours
			if (e != null)
			{
				if (e is ThreadAbortException)
				{
					// Resetting the abort keeps a thread abort from ending the callback thread;
					// any other exception is only logged.
					Thread.ResetAbort();
				}
				else
				{
                    Log(this, "ERROR: watchdog terminated with exception: " + e.ToString());
				}
			}

			return true;
		}

		/// <summary>
		/// Pings and checks if the http server is still alive
		/// </summary>
		/// <remarks>
		/// To be used like a thread entry point
		/// </remarks>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PollServerIsAlive()
		{
            try
            {
                WheelLogService.Smoke(this, false);
                Services.MediaService.SignalAlive(this);

                // AssureListen, given 60000 ms, is called only once the server object exists;
                // before that the poll only signals that the service is alive.
                if (m_HttpServer != null)
                    m_HttpServer.AssureListen(60000);
            }
            catch (ThreadAbortException tae)
            {
                // The abort is reset, so the scheduled poll keeps running on later ticks.
                Log(tae);
                Thread.ResetAbort();
            }
            catch (Exception e)
            {
                Log(typeof(WebServerService), e.ToString());
            }
		}


		/// <summary>
		/// A byte stream reader to load an http request
		/// </summary>
		/// <remarks>
		/// If you prefer to receive a bitstream, such as an XMLReader
		/// </remarks>
		/// <param name="buffer">The buffer from where to start read</param>
		/// <param name="offset">The offset at which to start</param>
		/// <param name="size">The number of byte to read</param>
		/// <returns>How much byte we ended up reading actually (if zero, end of request)</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int WatchdogHttpServerStreamReader(byte[] buffer, int offset, int size)
		{
			return 0;
		}

		/// <summary>
		/// A byte stream writer to allow writing directly over a pipe service answer
		/// </summary>
		/// <param name="buffer">The buffer with the data to write</param>
		/// <param name="offset">The offset at which to read from in the buffer</param>
		/// <param name="size">The amount of data to write</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WatchdogHttpServerStreamWriter(byte[] buffer, int offset, int size)
		{

		}

        #region IStatisticProviders Members

        #region StatisticDataCollector
        /// <summary>
        /// Statistic Data Collector
        /// </summary>
        /// <param name="element">Returns requested statistic element/</param>
        /// <returns>Return Object.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public object StatisticDataCollector(StatisticElement element)
		{
			return null;
		}
        #endregion

        #region WebServerStatistics
        /// <summary>
        /// Web Server Statistics
        /// </summary>
        [Statistic("httpserver")]
		public List<StatisticElement> WebServerStatistics
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
        }
		#endregion

		#region MDnsStatistics
		/// <summary>
		/// MDns Statistics
		/// </summary>
		[Statistic("mdns")]
		public List<StatisticElement> MDnsStatistics
		{
			// A null input returns null rather than an empty list.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
        }
		#endregion

        #region WebSocketMediaServiceStatistics
        /// <summary>
        /// Web Socket Media Service Statistics
        /// </summary>
        [Statistic("wsserver")]
		public List<StatisticElement> WebSocketMediaServiceStatistics
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}
		#endregion

        #region WebSocketMediaServiceStatistics2
        /// <summary>
        /// Web Socket Media Service Statistics
        /// </summary>
        [Statistic("wsserver",true)]
		public List<StatisticElement> WebSocketMediaServiceStatistics2
		{
			// The binding restart runs only when the validation found binding differences; the
			// change set is never null here, because every path that returns true assigns it.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}
#endregion

#endregion


		/// <summary>
		/// Retrieves the current settings from the service listener and updates the internal binding configuration.
		/// </summary>
		/// <param name="bid">The boardId to obtain the config for.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		private void CreateOrUpdateBindingInfo(int bid)
		{
            PortManagerService PortManager = BaseSystem.GetInstance<PortManagerService>();
            Debug.Assert(PortManager != null);
            if (PortManager == null)
            {
                return;
            }
			
            PortList portList = PortManager.GetPortsByBoardId(bid);
			// Only an exact single-port result is used; zero or several ports leave the state
			// unchanged.
			if (portList == null || portList.Count != 1)
				return;


            BoardListenerInfo bli = new BoardListenerInfo(portList[0]);
		
			//update the existing list if available
			if (m_BoardListenerInfo != null)
			{
				m_BoardListenerInfo.Add(bli);
			}
			else //otherwise reload from configuration
			{
                TuneAndVerifyBindingInformation();
			}
		}
		
		/// <summary>
		/// Create web server desktop shortcut
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		private void CreateShortcut()
		{
		}

        /// <summary>
		/// Create the web server itself
		/// </summary>
		/// <returns>True if ok</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CreateWebServer()
		{
			try
			{
                // Any earlier subscription is removed first, so repeated creation keeps a single
                // OnCpuStart handler.
                BaseSystem.BoardManager.ListenForBoardEvents -= OnCpuStart;
                BaseSystem.BoardManager.ListenForBoardEvents += OnCpuStart;

                PortManagerService PortManager = BaseSystem.GetInstance<PortManagerService>();
                Debug.Assert(PortManager != null);
                // A missing port manager does not stop creation here; only a port manager that is
                // not yet HTTP-ready does.
                if (PortManager != null && PortManager.IsHttpReady == false)
                {
                    return false;
                }

                lock (m_ServiceMonitor)
                {
                    string bid = string.Empty;

                    // Previous versions don't have any board registration and
                    // therefore relied on definitions within the manufacturer section
                    // of the configuration.
                    if (BaseSystem.BoardManager == null)
                    {
                        Trace(GetType(), "This PC has no board manager.");
                    }
                    else if (string.IsNullOrEmpty(BaseSystem.BoardManager.BoardHandle) ||
                             string.IsNullOrEmpty(BaseSystem.BoardManager.BoardHandle.Trim()))
                    {
                        Trace(GetType(), "This PC is not registered as a board.");
                    }
                    else
                    {
                        bid = BaseSystem.BoardManager.BoardHandle;
                    }

                    // Clean existing tables
                    m_Bindings.Clear();


                    // List of HTTP IPs that failed to bind
                    m_InvalidIPs.Clear();



                    PortList portList = PortManager.GetRegisteredPortsByBoardId(-1, BaseSystem.SystemGuid);
                    if (portList != null)
                    {
                        TuneAndVerifyBindingInformation(portList);
                    }
                    else
                    {
                        Log(this, "ERROR: portList is null");
                    }                    



                    // Start up the watchdog
                    StartWatchdog();

                    // Server start-up and country loading happen only when every IP bound;
                    // otherwise the failed IPs are recorded and false is returned.
                    if (m_InvalidIPs.Count == 0)
                    {
                        myCountry = CultureInfo.CurrentCulture.GetCountryName();

                        // Load ISO Country code resourcing for use in the OSD reporting
                        StreamReader countryList = new StreamReader(BaseSystem.DataStore.OpenObjectStream("Ion.Services.Web.Country_code.txt"));

                        try
                        {
                            string tempcode;
                            string tempname;

                            // The file holds pairs of lines, a code then a name; a duplicate code
                            // throws from Add and stops loading, leaving the earlier entries.
                            while (countryList.Peek() != -1)
                            {
                                tempcode = countryList.ReadLine();
                                tempname = countryList.ReadLine();

                                m_CountryList.Add(tempcode, tempname);
                            }

                            countryList.Close();
                        }
                        catch (Exception e)
                        {
                            Log(this, "ERROR: Failed to load ISO Country code resourcing: " + e);
                        }

                        // Start the web server(s)

                        // This is a special method to get the stack size to work in case it couldn't be loaded initially
                        if (BaseSystem.GetInstance<ApplicationConfigManagerService>() == null)
                        {
                            // doesn't work while it's in start up, we need to execute it after it loads
                            SchedulerService.AddJob("StartHttpServer_extended", StartHttpServer, false, 1000);
                        }
                        else
                        {
                            // start normaly
                            StartHttpServer(false, false);
                        }

                        return true;
                    }
                    // This is a case because the manufacturer settings have registered too many ports
                    else
                    {
                        ushort tempPort;

                        // Cycle through the invalidad IPs, and fix the ports once in start up, not again
                        foreach (string ip in m_InvalidIPs)
                        {
                            // Store the original port
                            if (!m_InvalidIPsList.TryGetValue(ip, out tempPort))
                            {
                                m_InvalidIPsList.Add(ip, 0);
                            }
                        }

                        return false;
                    }
                }
			}
			catch (Exception e)
			{
				LogError("CreateWebServer", e.ToString());
			}
			// An exception during creation is logged and reported as failure.
			return false;
		}

		/// <summary>
		/// Will verify that the port is available.
		/// </summary>
		/// <param name="suggestedPort">The port to verify.</param>
		/// <returns>The available port or 0 if unable to bind.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		private ushort VerifyHttpPortAvaibility(ushort suggestedPort)
		{
			//sometimes it seems like tcpListener.Pending() will always return false if listenting on all ips so we bind to the loobback interface
			TcpListener tcpListener = new TcpListener(IPAddress.Loopback, suggestedPort);
			ushort port = 0;

			try
			{
				tcpListener.Start();
				port = suggestedPort;
				tcpListener.Stop();
			}
			catch (Exception e)
			{
                Log(e);

				int portSearchAttempt = 10;
				while (portSearchAttempt > 0)
				{
                    // Each retry moves one port up, clamped to the port manager's default range;
                    // at the upper bound it keeps retrying the same port, and after 10 failures it
                    // returns 0.
                    suggestedPort = (ushort)Math.Max(Ports.PortManagerService.MIN_DEFAULT_PORT, Math.Min(Ports.PortManagerService.MAX_DEFAULT_PORT, suggestedPort + 1)); //look for new port
					try
					{
						tcpListener = new TcpListener(IPAddress.Loopback, suggestedPort);
						tcpListener.Start();
						port = suggestedPort;
						tcpListener.Stop();
						break;
					}
					catch (Exception e1)
					{
                        Log(e1);
					}
					portSearchAttempt--;
				}
			}

			return port;
		}

		/// <summary>
		/// Executed at regular intervals loading/caching the directory info in advance to avoid clients waiting for the cache
		/// </summary>
		/// <remarks>
		/// We have noticed that the first time a GET is made for a directory, we take a high performance hit due to performing several file opens/closes.  We are preempting the loading
		/// of the directory information at regular intervals to avoid this slowdown.
		/// </remarks>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPsiaCache()
		{
			//make a directory get on all registered common directories
			PsiaService psiaService = BaseSystem.GetInstance<PsiaService>();
            PortManagerService PortManager = BaseSystem.GetInstance<PortManagerService>();
            Debug.Assert(psiaService != null);
            Debug.Assert(PortManager != null);
            if (psiaService == null || PortManager == null)
			{
				return;
			}

            if (PortManager.IsBooting == false && PortManager.IsHttpReady)
			{
				Shortcut psiaServiceShortcut = psiaService.Shortcut;
				if (psiaServiceShortcut != null)
				{
					// The module is registered only after boot, once HTTP is ready, and again on
					// every cache tick.
					RegisterHttpModule(new UsPsiaHttpModule(this, psiaServiceShortcut.Url + "/*",
						PsiaHelpers.PERMISSION_CREATE | PsiaHelpers.PERMISSION_SHOW));
				}
			}
		}

		/// <summary>
		/// To handle a storage device being moved from one location to another
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		private void ProcessDataStoreMove()
		{
			m_MediaInformationDataStorePath = DataStoreLocationWatcher.InformationDataStorePath;
			m_CurrentPrivateDataStorePath = DataStoreLocationWatcher.Enabled ? DataStoreLocationWatcher.PrivateDataStorePath : BaseSystem.PrivateDataStorePath;
			m_DeprecatedPrivateDataStorePath = DataStoreLocationWatcher.Enabled ? DataStoreLocationWatcher.DeprecatedPrivateDataStorePath : BaseSystem.DeprecatedPrivateDataStorePath;
            // The media path is always built from the watcher's private path, even when the
            // watcher is disabled.
            m_MediaDataStorePath = BaseSystem.DataStore.CombinePath(DataStoreLocationWatcher.PrivateDataStorePath, BaseSystem.MEDIA_DATA_STORE_NAME);            

            // Inform every subscriber about new base data store path within media storage.
            FireEvent("PrivateDataStoreBasePathChanged");

			//re-add this module to setup new locations
			this.SetArchiveStorageFileModule();
		}
		
		/// <summary>
		/// Called whenever the http server will encounter an exception
		/// </summary>
		/// <param name="source">Source for this event, in this case unsigned int giving which portnumber</param>
		/// <param name="diagnosticCode">Which exception, (HttpServerException, ServerException, SocketException)</param>
		/// <param name="exception">The exception that caused this</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HttpServerDiagnosticThrown(Object source, HttpServerDiagnosticCode diagnosticCode, Exception exception)
		{
			//SocketException may just mean ushort client disconnecting prematurely (which is not an issue)
			//we stil need to qualify these exceptions properly instead of using a string compare

            if (exception is ObjectDisposedException)
                return;

            // temporary solution to attempt to solve a near certain freezes
            // sharing exceptions might be lost - for further error reporting
            ThreadPool.QueueUserWorkItem(delegate(object state)
            {
                // pause to make sure that the media service has time to load properly
                Thread.Sleep(5000);

                // Client errors only log the method, URL and origin of the failing request; they
                // never restart the server.
                if (diagnosticCode == HttpServerDiagnosticCode.ClientError)
                {
                    PsiaService psiaService = BaseSystem.GetInstance<PsiaService>();
                    Shortcut psiaPaths = psiaService != null ? psiaService.Shortcut : null;
                    Shortcut myPsiaPaths = BaseSystem.GetInstance<WebServerService>().Shortcut;

                    if (psiaPaths == null)
                    {
                        Log(this, "PsiaPaths are NULL");
                        return;
                    }

                    // Prevent recursive analysis if there is an error interacting with the file system while
                    // performing psia analysis
                    try
                    {
                        // PSIA contention 
                        string clientsUrl = psiaPaths.UrlToRelative(myPsiaPaths.GetCalled);
                        if (clientsUrl != null)
                        {
                            string pathAndQuery = clientsUrl;
                            int queryStart = pathAndQuery.IndexOf('?');
                            // A query string starting at index 0 is kept; only a '?' after the
                            // first character is cut off.
                            if (queryStart > 0)
                            {
                                // remove query
                                pathAndQuery = pathAndQuery.Substring(0, queryStart);
                            }
                            string method = myPsiaPaths.GetMethod;
                            string clientSources = myPsiaPaths.GetClientOrigIP;

                            // check if it is a PSIA request
                            if (pathAndQuery.EndsWith(".png", StringComparison.InvariantCultureIgnoreCase))
                            {
								// do nothing
                            }
                            else if (string.IsNullOrEmpty(method) == false
                             && string.IsNullOrEmpty(clientSources) == false)
                            {
                                Log(typeof(WebServerService), string.Format(CultureInfo.InvariantCulture,
                                                        "HttpServerDiagnosticThrown: When [{0}] method attempts to access [{1}] from [{2}] get [{3}]",
                                                        method, clientsUrl, clientSources, exception.ToString())
                                );
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log(typeof(WebServerService), ex.Message);
                    }
                }
                else if (diagnosticCode == HttpServerDiagnosticCode.ServerError)
                {
                    FireEvent("RestartHttpServerAfterCrash");
                    if (exception != null)
                        LogError(Guid.NewGuid().ToString(), string.Format(CultureInfo.InvariantCulture, "<Restart> HTTP Server<br/><br/><small>{0}</small>", exception.ToString()));

                    StartHttpServer(false, false);
                }
                else // HttpServerDiagnosticCode.ServerFatalError:
                {
                    FireEvent("RestartHttpServerAfterCrash");
                    if (exception != null)
                        LogError(Guid.NewGuid().ToString(), string.Format(CultureInfo.InvariantCulture, "<Restart> HTTP Server<br/><br/><small>{0}</small>", exception.ToString()));

                    StartHttpServer(false, false);
                }

            });
		}
		#endregion

		/// <summary>
		/// Starts the FTP server
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StartFtpServer()
		{

		}

		/// <summary>
		/// Stops the FTP server
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void StopFtpServer()
		{

		}

		/// <summary>
		/// Validates new service property values coming from either application of settings or from the manufacturer
		/// </summary>
		/// <param name="properties"></param>
		/// <param name="restartHttpServer"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ValidatePropertyChanges(List<PropertyDescription> properties, out bool restartHttpServer, out bool restartAuthentication, out bool restartFtpServer, out bool registerForDiscovery, out bool mustSave)
		{
			restartHttpServer = false;
			restartAuthentication = false;
			restartFtpServer = false;
			registerForDiscovery = false;
			mustSave = false;

			WebServerServiceConfiguration config = Config as WebServerServiceConfiguration;

			//only validate if this is from manufacturing which is identified by an empty boardid/guid value
            if (properties == null || properties.Count == 0 || string.IsNullOrEmpty(properties.First().ValueBoardId) == true && string.IsNullOrEmpty(properties.First().ValueGuid) == true)
            {
                m_BindingInfoChanges = new Dictionary<ListenerBindingInfo, List<ListenerBindingInfo>>();
                return true;
            }

            // collect the defined binding before and after settings.
            List<ListenerBindingInfo> oldBindings = m_ListenerBindingInfo.ToList();
            PortManagerService PortManager = BaseSystem.GetInstance<PortManagerService>();
            Debug.Assert(PortManager != null);
            if (PortManager == null)
            {
                return false;
            }

            PortList portList = PortManager.GetRegisteredPortsByBoardId(-1, BaseSystem.SystemGuid);
            List<ListenerBindingInfo> newListenerBindings = WebServerDataAdapter.CreateListenerBindingInfos(portList);
            TuneAndVerifyBindingInformation(newListenerBindings);
            // The diff maps each old binding to its replacement list; the restart treats a null
            // list as "remove every channel on this port".
            IDictionary<ListenerBindingInfo, List<ListenerBindingInfo>> bindingChanges = WebServerDataAdapter.CreateBindingInfoChanges(oldBindings, m_ListenerBindingInfo);
            bool bindingChangesFound = bindingChanges.Count > 0;

            // Restores the previous bindings, so the field still describes what is actually
            // running until RestartHttpServer adds the new entries.
            m_ListenerBindingInfo = oldBindings;
            m_BindingInfoChanges = bindingChanges;

			PropertyDescription httpAuthenticationProperty = FindProperty("authenticationmode", properties);
			if (httpAuthenticationProperty != null)
			{
				if (string.IsNullOrEmpty(httpAuthenticationProperty.ValueString))
				{
					return false;
				}

				// The property is compared against the mode's enum name, so a value that differs
				// only in case still counts as a change.
				restartAuthentication = !httpAuthenticationProperty.ValueString.Equals(config.AuthenticationMode.ToString()) ? true : false;
			}

			PropertyDescription authenticationFailureAttemptsProperty = FindProperty("authenticationfailureattempts", properties);
			if (authenticationFailureAttemptsProperty != null)
			{
				// reset failures if we changed the amount of attempts, makes it consistent until we remove the failures
				if (authenticationFailureAttemptsProperty.ValueInt16 != config.AuthenticationFailureAttempts)
					ResetFailures();
			}

			// Any difference between the stored domain and the current property flags a discovery
			// re-registration.
			registerForDiscovery = (config.DiscoveryDomain != DiscoveryDomain) ? true : false;

			mustSave = true;

			return true;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartCustomHttpServer(HttpListener httpListener)
        {
            if (httpListener != null)
            {
                httpListener.StreamReader = WatchdogHttpServerStreamReader;
                httpListener.StreamWriter = WatchdogHttpServerStreamWriter;
                // Responses are encoded only while HttpDebugStreamlineResponse is 0, and
                // prettified only while HttpDebugBufferSizeKb is 0.
                httpListener.EncodeResponse = (ConfigManager.HttpDebugStreamlineResponse == 0);
                httpListener.Prettify = (ConfigManager.HttpDebugBufferSizeKb == 0);

				// setup http authentication
				if (AuthenticationModule != null)
				{
					if (m_DelayAuthenticationFailureAttempt == true)
					{
						// delay failures
						AuthenticationModule.FailedAuthentication += () =>
						{
							try
							{
								Thread.Sleep(TimeSpan.FromSeconds(m_AuthenticationDelayOnFailure));
							}
							catch (ThreadAbortException tae)
							{
								this.Log(tae);
								Thread.ResetAbort();
							}
						};
					}
					httpListener.AddModule(AuthenticationModule);
				}

				// register our own http handle
				MyHttpModule = new MyWebServicesHttpModule(this);
				httpListener.AddModule(MyHttpModule);

                // pre spawned threads (default allocation, mind reasonable number)
                httpListener.RequestPool = new ThreadPoolBasedRequestThreadPool(this, (ushort)m_HttpMaxThreads);

                httpListener.Start();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopCustomHttpServer(HttpListener httpListener)
        {
            if (httpListener != null)
            {
                httpListener.Stop();
                // The module list is reset by adding null after the listener stops.
                httpListener.AddModule(null);
            }
        }

		/// <summary>
		/// Stops and Starts HTTP services as required based on the
		/// service properties value.
		/// </summary>
		/// <remarks>
		/// This method is called by a thread pool, so the data argument must not be trusted
		/// on retrieving specific object (like transport service).  It should only be used to 
		/// pointer whatever have been used to run this new thread.
		/// </remarks>
		/// <param name="data">A one object array containing the changes to be made</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RestartHttpServer(object data)
		{
			object[] args = data as object[];
			// The argument must be a one-element object array whose first element is the change
			// dictionary; any other shape yields a null dictionary and the method returns.
			IDictionary<ListenerBindingInfo, List<ListenerBindingInfo>> chg = args[0] as IDictionary<ListenerBindingInfo, List<ListenerBindingInfo>>;

			if (chg == null) return;

			Log(typeof(WebServerService), "http restart attempted");

			foreach (KeyValuePair<ListenerBindingInfo, List<ListenerBindingInfo>> item in chg)
			{
				// Entries without a board id are skipped and left untouched.
				if (string.IsNullOrEmpty(item.Key.BoardId))
					continue;

				PortList channel;

				// delete all the channels
				if (item.Value == null)
				{
					//log
					Log(typeof(WebServerService), "http restart: Stopping HTTP proxy for " + item.Key.BoardId + " " + item.Key.IpBind + ":" + item.Key.Port.ToString(CultureInfo.InvariantCulture));

                    Services.PortManager.RemoveAll(item.Key.Port, item.Key.IpBind, item.Key.Language, true);
				}
				else
				{
                    // don't delete all just one of them
                    Services.PortManager.RemoveAll(item.Key.Port, item.Key.IpBind, item.Key.Language, false);

					// check if changed settings
					ListenerBindingInfo oldInfo = item.Key;
					foreach (ListenerBindingInfo newInfo in item.Value)
					{
						// Any change of board, port or bind address persists the configuration
						// once per replacement entry.
						if (oldInfo.BoardId != newInfo.BoardId ||
							oldInfo.Port != newInfo.Port ||
							oldInfo.IpBind != newInfo.IpBind)
						{
							//log
							string logEntry = "http restart: Modifing HTTP proxy for " + oldInfo.BoardId + " " + newInfo.IpBind + ":" + newInfo.Port.ToString(CultureInfo.InvariantCulture) + ".";
							Log(typeof(WebServerService), logEntry);
							//save
							Config.UpdateConfiguration();
						}

						// Rebinds each new binding through the port manager with the current
						// authentication mode, the manufacturer role's permission, the configured
						// failure delay, attempt count and backoff, and a 10 MB log limit (10 *
						// 1048576 = 10485760 bytes); a null result is only logged, and the binding
						// is still added to the listener list.
						channel = Services.PortManager.Add(newInfo.Port, (AddressFamily)Enum.Parse(typeof(AddressFamily), newInfo.AddressFamily), IPAddress.Parse(newInfo.IpBind), SocketType.Stream, ProtocolType.Tcp, (AuthenticationScheme)(int)AuthenticationMode, BaseSystem.DefaultServiceRoles[(int)UserRoleType.Manufacturer].Permission, ConfigManager.AuthenticationDelayOnFailure, ConfigManager.AuthenticationFailureAttempts, true, ConfigManager.AuthenticationBackoff, 1, m_LogPath, 10 * 1048576, false, (AuthenticationBehaviour)(int)AuthenticationMode, newInfo.Language, null);
						if (channel == null)
						{
							//debug
							Log(typeof(WebServerService), "http restart: Failed to update HTTP proxy configuration.");
						}

						m_ListenerBindingInfo.Add(newInfo);
					}
				}
			}

			//update device roles
			UpdateDeviceRoles(false);
		}

        /// <summary>
        /// Try to start web mda server, create
        /// http or htts server based on configuration
        /// </summary>
        /// <param name="restart">true to stop the running connections and the watchdog first</param>
        /// <param name="resetAuthentication">true to reset the authentication module</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartHttpServer(bool restart, bool resetAuthentication)
        {
            // nothing yet to stop?
            if (restart == true)
            {
                // On restart the order matters: connections are stopped before the watchdog, so
                // the watchdog's AssureListen does not reopen them in between, and the watchdog is
                // restarted before the connections come back.
                StopHttpConnections(-1);
                StopWatchdog();
            }

            if (resetAuthentication == true)
            {
                ResetAuthenticationModule();
            }

            if (restart == true)
            {
                StartWatchdog();
            }

            StartHttpConnections();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartHttpConnections()
        {
            bool instanceIsListening = false;

            try
            {
                foreach (var Instance in InstanceManager.Instance.Instances)
                {
                    foreach (ProtocolListener Listener in Instance.Listeners)
                    {
                        // Wildcard listeners (any IPv4 or IPv6 address) are skipped; only
                        // listeners with a specific address are started or counted.
                        if (Listener.IpAddress == IPAddress.Any || Listener.IpAddress == IPAddress.IPv6Any)
                        {
                            continue;
                        }

                        instanceIsListening = true;
                        Listener.StartListening(BaseSystem.IsAgentRunning);
                    }
                }
            }
            catch (Exception ex)
            {
                Log(this, ex);
            }

            // Having no specifically bound listener is only logged; it is not treated as a
            // failure.
            if (instanceIsListening == false)
            {
                Log(this, "There are no HTTP connections");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopHttpConnections(int boardId)
        {
            StopHttpConnections(boardId, false);
        }
        
        /// <summary>
        /// Stop http/https port proxies
        /// </summary>
        /// <param name="boardId">
        /// the boardId used for distinguish port proxies
        /// </param>
        /// <param name="onlyHttps">
        /// true - only stop https proxy
        /// false - stop both proxies
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopHttpConnections(int boardId, bool onlyHttps)
        {
			string logString1 = "Stopping HTTP server for " + ((boardId == -1) ? "all boardids" : "board " + boardId);
			string logString2;

            logString2 = "Closing connection for " + Environment.MachineName + " with " + ((BaseSystem.BoardManager == null) ? "<unknown out adapter>" : BaseSystem.BoardManager.Ip) + ":" + m_MdnsServerPort;

            Log(this, logString1 + logString2);

            try
            {
                PortManagerService PortManager = BaseSystem.GetInstance<PortManagerService>();
                Debug.Assert(PortManager != null);
                if (PortManager == null)
                {
                    return;
                }

                PortList portList = PortManager.GetRegisteredPortsByBoardId(-1, BaseSystem.SystemGuid);
                foreach(Port port in portList)
                {
                    if (port.Instance == null)
                    {
                        continue;
                    }

                    foreach (var Listener in port.Instance.Listeners)
                    {
                        // Same wildcard rule as on start, so wildcard-bound instances are never
                        // stopped here.
                        if (Listener.IpAddress == IPAddress.Any || Listener.IpAddress == IPAddress.IPv6Any)
                        {
                            continue;
                        }
                        (port.Instance as TransportInstance).StopListening();
                    }
                }
            }
            catch (Exception ex)
            {
                Log(this, ex);
            }
            // This message is logged on every exit past the port-manager check, including after an
            // exception.
            Log(this, "There are no HTTP connections");
        }

        #region Http start/stop

        /// <summary>
        /// Starts the HTTP proxy server for the given binding
        /// </summary>
        /// <param name="ipBind">The ip address to bind to</param>
        /// <param name="port">The port to listen on</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartHttpWebServer(IPAddress ipBind, int port)
        {
			if (m_ListenerBindingInfo.Count == 0)
			{
				Log(this, "StartHttpWebServer: http proxy configuration not available");
				return;
			}

            // An index of -1 means no binding matches; it is only logged.
            int httpIndex = m_ListenerBindingInfo.IndexOf(m_ListenerBindingInfo.FirstOrDefault(x => x.IpBind == ipBind.ToString() && x.Port == port));
            PortList channel = null;

            HttpInformationLogger.LogInformation(typeof(WebServerService),
                string.Format(CultureInfo.InvariantCulture, "HTTP{2} Proxy Server[{0}]: Attempting to restart or start HTTP{2} proxy server [{3}:{4}]",
                httpIndex, m_ListenerBindingInfo.Count, "",
                ipBind, port)
            );

            // Channel is always null at this point, so this method always adds a new port binding.
            if (channel == null)
            {
                Log(typeof(WebServerService), "StartHttpWebServer: HTTP proxy server information not found binding info.");
                // create port proxy information
                channel = Services.PortManager.Add(port, System.Net.Sockets.AddressFamily.InterNetwork, ipBind, SocketType.Stream, ProtocolType.Tcp, (AuthenticationScheme)(int)AuthenticationMode, BaseSystem.DefaultServiceRoles[(int)UserRoleType.Manufacturer].Permission, ConfigManager.AuthenticationDelayOnFailure, ConfigManager.AuthenticationFailureAttempts, true, ConfigManager.AuthenticationBackoff, 1, m_LogPath, 10 * 1048576, false, (AuthenticationBehaviour)(int)AuthenticationMode, "http", null);
                if (channel == null)
                {
                    Log(typeof(WebServerService), "StartHttpWebServer: Unable to create the HTTP proxy binding, serious confgiruation error.");
                    return;
                }
            }

            UpdateDeviceRoles(false);

            HttpInformationLogger.LogInformation(typeof(WebServerService), "Listening to " + ipBind + ":" + port + " threads " + channel.MaxWebServerThreads + "/" + channel.ThreadCount);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartHttpsWebServer(IPAddress ipBind, int sslPort)
        {
			if (m_ListenerBindingInfo.Count == 0)
			{
				Log(this, "StartHttpWebServer: http proxy configuration not available");
				return;
			}

            int httpIndex = m_ListenerBindingInfo.IndexOf(m_ListenerBindingInfo.FirstOrDefault(x => x.IpBind == ipBind.ToString() && x.SslPort == sslPort));
            PortList channel = null;

            HttpInformationLogger.LogInformation(typeof(WebServerService),
                string.Format(CultureInfo.InvariantCulture, "HTTPS{2} Proxy Server[{0}]: Attempting to restart or start HTTPS{2} proxy server [{3}:{4}]",
                httpIndex, m_ListenerBindingInfo.Count, "",
                ipBind, sslPort)
            );

            // Channel is always null here, so this method always returns early after logging.
            if (channel == null)
            {
                Log(typeof(WebServerService), "StartHttpsWebServer: Missing a binding for the HTTPS port proxy (but that's ok).");
                if (channel == null)
                {
                    Log(typeof(WebServerService), "StartHttpWebServer: Unable to create the HTTPS proxy binding.");
                    return;
                }
            }

            UpdateDeviceRoles(false);

            HttpInformationLogger.LogInformation(typeof(WebServerService), "Listening to " + ipBind + ":" + sslPort + " threads " + channel.MaxWebServerThreads + "/" + channel.ThreadCount);
        }
        #endregion
        

		/// <summary>
		/// Method called when builder crashes.
		/// </summary>
		/// <param name="data">Event Arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		private void RestartHttpServerAfterCrash(object data)
		{
            using (LocalConsoleEchoSuppressor suppressor = new LocalConsoleEchoSuppressor(this))
            {
                BoardListenerInfo bli = data as BoardListenerInfo;
                try
                {
                    Log(typeof(WebServerService), "builder crashed (HttpServerDiagnosticThrown RestartHttpServerAfterCrash method encountered ServerError)");

                    if (bli != null)
                    {
                        // The lock covers only the scan; matching entries are filtered and no
                        // other action is taken on them.
                        lock (m_BoardListenerInfo)
                        {
                            foreach (BoardListenerInfo portEntry in m_BoardListenerInfo)
                            {
                                // not this port
                                if (portEntry.Port != bli.Port
                                 || portEntry.IpBind != bli.IpBind
                                   )
                                    continue;


                                // not currently proxying
                                BoardArp boardArp = portEntry.BoardArp;
                                if (boardArp == null || boardArp.IsLocalProxy == false)
                                    continue;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log(this, e.ToString());
                }
            }
		}

		/// <summary>
		/// Sets the IArchiveStorages to use within the media http module
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetArchiveStorageFileModule()
		{
            ArchiveStorageService archiveStorageService = BaseSystem.GetInstance<ArchiveStorageService>();
            if (archiveStorageService == null)
            {
                return;
            }
            
            // Any export that is not a Module array is ignored without replacing the current
            // module.
            Module[] modules = archiveStorageService.ExportModules() as Module[];
            
            if (modules != null)
            {
                String DataStorePath = GetPrivateDataStorePath();

                // The PSIA service must exist; only a missing shortcut is handled.
                Shortcut psiaPaths = BaseSystem.GetInstance<PsiaService>().Shortcut;
                if (psiaPaths == null)
                {
                    Log(this, "ERROR: Unable to obtain PsiaService shortcut so unable to set UsMediaHttpModule");
                    return;
                }

                //create a new module for the archive storages
                m_ArchiveStorageFileModule = new UsMediaHttpModule(this, DataStorePath, BaseSystem.MEDIA_DATA_STORE_NAME, IArchiveExtensions.JumpExtensionArray, modules);

                //register the new module
                RegisterHttpModule(m_ArchiveStorageFileModule);
            }
		}

		/// <summary>
		/// System Level Certificate State Changed Handler.  Used to restart the HTTP and Media Services.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] 
		private void WebServerService_OnCertificateStateChanged()
		{
            Properties.Settings.Default.ConfigDirty = true;

            PortManagerService PortManager = BaseSystem.GetInstance<PortManagerService>();
            Debug.Assert(PortManager != null);
            if (PortManager == null)
            {
                return;
            }

            // Default HTTPS ports are created and the configuration saved before the full restart,
            // so the restart sees them.
            PortManager.CreateDefaultHttpsPorts();

			Config.UpdateConfiguration();

			StartHttpServer(true, false);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            // The handler is private, so it is found through reflection with non-public instance
            // flags; renaming it breaks the subscription without a compile error.
            yield return new EventSubscriberAttribute(BaseSystem.SYSTEM_SERVICE_NAME + "/" + "CertificateStateChanged", typeof(WebServerService).GetMethod("WebServerService_OnCertificateStateChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<StatisticAttribute> GetStatisticProviders()
        {
            // The property names are looked up as strings; renaming a statistics property makes
            // GetProperty return null and this throws.
            yield return new StatisticAttribute("wsserver", typeof(WebServerService).GetProperty("WebSocketMediaServiceStatistics").GetGetMethod());
            yield return new StatisticAttribute("wsserver", typeof(WebServerService).GetProperty("WebSocketMediaServiceStatistics2").GetGetMethod(), true);
            yield return new StatisticAttribute("httpserver", typeof(WebServerService).GetProperty("WebServerStatistics").GetGetMethod());
            yield return new StatisticAttribute("mdns", typeof(WebServerService).GetProperty("MDnsStatistics").GetGetMethod());
        }
    }
}
