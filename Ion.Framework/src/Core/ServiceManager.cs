using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;

namespace Ion.Framework.Core
{
    /// <summary>
    /// A single manager obtained through GetInstance. m_ServiceCache maps identifiers to instances,
    /// and m_ServiceList keeps their registration order, which drives restart, export and reverse
    /// shutdown. The static s_LockObject guards both.
    /// </summary>
    public sealed partial class ServiceManager : IDisposable
    {
        /// <summary>
        /// Read only when RegisterUnmanaged creates the native core. To take effect it must be set
        /// before the first GetInstance call or before a reset.
        /// </summary>
        public static void SetServerMode(bool serverMode)
        {
            ms_ServerMode = serverMode;
        }

        //*** Private Members ***

        // The main object
        private static ServiceManager m_Manager = null;
        // Was the manager initialized
        private static bool m_InitializedUnmanagedManager = false;
        // Serverside or clientside
        private static bool ms_ServerMode = false;
        // name of the file where to store the Reset Configuration information
        private static string ms_ResetFileName = "ResetFile.tmp";
        // object for locks
        private static object s_LockObject = new object();
        // the logger
        private static ILogger s_Logger = null;
        // Should we reset the configuration
        private bool m_ResetConfiguration = false;
        // Should we reset the configuration to the default
        private bool m_ResetConfigurationToDefault = false;
        // What the reset of this start covers
        private ResetSettingsFlags m_ResetSettingsFlags = ResetSettingsFlags.None;
        // Wait Handle for stop services
        public static EventWaitHandle s_StopServicesWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
        // service cache
        private Dictionary<string, ServiceDescription> m_MapServiceDescription = new Dictionary<string, ServiceDescription>();
        // valid service cache
        private Dictionary<string, IService> m_ServiceCache = new Dictionary<string, IService>();
        // list of Services by descriptor
        private List<string> m_ServiceList = new List<string>();
        // list of Service Providers
        private List<string> m_ServiceProviderList = new List<string>();
        // the service providers available
        private Dictionary<string, IServicesProvider> m_AvailableServiceProvidersCache = new Dictionary<string, IServicesProvider>();
        // the services whose configuration has already been handled for the current reset
        private List<string> m_DefaultReloadedServices = new List<string>();

        //*** Public Methods ***

        public static ServiceManager GetInstance()
        {
            // The first call builds the manager, consumes the reset marker file, and starts the
            // native core and the system provider. If either start step fails, the system reboots
            // and null is returned, so callers have to handle null.
            if (m_Manager == null)
            {
                m_Manager = new ServiceManager();

                s_Logger = IonLogger.GetInstance();
                // was a reset requested
                string resetFile = System.IO.Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, ms_ResetFileName);
                // The marker file's existence requests a reset. Its first byte, as written by
                // PrepareResetConfiguration, is 1 to include the network and 0 to leave it. An
                // empty file (ReadByte returns -1), any other byte or a read error keeps the reset
                // to default. The file is deleted afterwards, so the reset applies to this start
                // only.
                if (System.IO.File.Exists(resetFile))
                {
                    // a reset was requested
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Warn, "ServiceManager find the reset file and will reset the service configuration");
                    m_Manager.m_ResetConfiguration = true;
                    m_Manager.m_ResetConfigurationToDefault = true; // default there is a Reset to default
                    try
                    {
                        // read the content of the file to check if we should reset default the network
                        System.IO.FileStream f = System.IO.File.OpenRead(resetFile);
                        int resetRequest = f.ReadByte();
                        if (resetRequest > 0 && (resetRequest & (int)ResetSettingsFlags.Data) != 0)
                        {
                            m_Manager.m_ResetSettingsFlags |= ResetSettingsFlags.Data;
                        }
                        if (resetRequest >= 0 && (resetRequest & 1) == 0)
                        {
                            m_Manager.m_ResetConfigurationToDefault = false;
                            IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Warn, "ServiceManager won't reset the networking configuration");
                        }
                        f.Close();
                    }
                    catch { }
                    m_Manager.m_ResetSettingsFlags |= ResetSettingsFlags.Config;
                    if (m_Manager.m_ResetConfigurationToDefault)
                    {
                        m_Manager.m_ResetSettingsFlags |= ResetSettingsFlags.Network;
                    }
                    // delete the file
                    System.IO.File.Delete (resetFile);
                }
                s_Logger.Log(TraceModule.Framework, TraceLevel.Debug, "Start and register the essential services.");
                // register the core unmanaged services
                if (!m_Manager.RegisterUnmanaged())
                {
                    SystemReboot.Reboot();
                    return null;
                }
                if (!m_Manager.StartMinimal())
                {
                    SystemReboot.Reboot();
                    return null;
                }
                // register for the reset configuration
                EventManager.GetInstance().Register(m_Manager);
            }
            return m_Manager;
        }

        /// <summary>
        /// Loads every configured provider not loaded yet (the system provider already runs from
        /// StartMinimal) and registers the services of all of them; the system provider then
        /// adds the services its minimal start left out.
        /// </summary>
        public void Start()
        {
            s_Logger.Log(TraceModule.Framework, TraceLevel.Debug, "Loading service providers.");
            // load the service providers assembly
            if (!LoadServiceProviders(null))
            {
                throw new Exception("Failed to start the ServiceManager because we cannot load the service providers");
            }
            s_Logger.Log(TraceModule.Framework, TraceLevel.Debug, "Registering services from providers.");
            // create the managed services
            if (!RegisterServices())
            {
                throw new Exception("Failed to start the ServiceManager, because one service fails during the registration");
            }
        }

        // Reset to empty configuration and restart the services
        public void ResetConfiguration(bool toDefault)
        {
            // The stop handle is set before the reset thread starts. Clearing the list lets every
            // service be reset once more. The reset runs on its own thread, so this call returns
            // before the services are back.
            s_StopServicesWaitHandle.Set();
            m_ResetConfiguration = true;
            m_ResetConfigurationToDefault = toDefault;
            m_ResetSettingsFlags = ResetSettingsFlags.Config | (toDefault ? ResetSettingsFlags.Network : ResetSettingsFlags.None);
            m_DefaultReloadedServices.Clear();
            ThreadManager.GetInstance().CreateThread("ResetServices", new ThreadStart(ResetServices), true);
        }

        // export configuration
        public void ExportConfiguration(StreamWriter writer, bool memory)
        {
            // Follows registration order. Every identifier in m_ServiceList must also be in
            // m_ServiceCache, or the indexer throws KeyNotFoundException.
            foreach (string serviceId in m_ServiceList)
            {
                IService service = m_ServiceCache[serviceId];
                service.ExportConfiguration(writer, memory);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Managed services are unregistered in reverse registration order before the native core
        /// is stopped. m_Manager is cleared so a later GetInstance builds a new manager.
        /// </summary>
        public void Dispose()
        {
            IonLogger.GetInstance().Log(TraceModule.Framework, TraceLevel.Debug, "Disposing the ServiceManager");                    
            // lock before continuing
            lock (s_LockObject)
            {
                // unregister the managed services
                UnregisterServices();
                // unregister the unmanaged core services
                UnregisterUnmanaged();
                // setting the object by null because the manager is disposed
                s_Logger = null;
                m_Manager = null;
            }
        }

        #endregion

        /// <summary>
        /// Returns null for an unknown identifier.
        /// </summary>
        public IService GetService(string identifier)
        {
            // Make sure we use an existing service
            if (m_ServiceCache.ContainsKey (identifier))
            {
                return m_ServiceCache[identifier];
            }
            return null;
        }

        // Restart the main services, useful when changing the configuration
        // The service is shutted down and restarted using the new configuration
        public bool RestartService(string identifier)
        {
            // Returns true when there is nothing to restart, which is an unknown identifier or a
            // provider. It returns false only when initialization fails or throws.
            lock (s_LockObject)
            {
                if (!m_ServiceCache.ContainsKey(identifier))
                {
                    // can't find service
                    return true;
                }
                IService serv = m_ServiceCache[identifier];
                // check if it is a service provider
                if (serv is BaseServiceProvider)
                {
                    return true;
                }
                try
                {
                    // Shut down first, then InitializeService reruns database and service
                    // initialization, followed by PostInitialize, as in RegisterService.
                    serv.Shutdown();
                    // load the service and initialize it
                    if (!InitializeService(serv, serv.Description))
                    {
                        throw new IonException("Failed to RestartServices");
                    }
                    serv.PostInitialize();
                }
                catch (Exception e)
                {
                    s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "Resetting service configuration failed: " + e.ToString());
                    return false;
                }
            }
            return true;
        }

        // register a service (for example a provider)
        public IService RegisterService (IService service, string provider)
        {
            // set the right flag ..
            bool registered = true;
            // register the service
            string serviceIdentifier = null;
            // service desc
            ServiceDescription desc = null;
            // lock in case provider get registered in another thread
            lock (s_LockObject)
            {
                // Creates the service and add it to the core
                Type type = service.GetType();
                serviceIdentifier = ServiceDescription.GetIdentifier(type);
                if (serviceIdentifier == null)
                {
                    return null;
                }
                s_Logger.Log(TraceModule.Framework, TraceLevel.Info, "Trying to register service : " + serviceIdentifier);
                // check current desc
                if (m_MapServiceDescription.ContainsKey(serviceIdentifier))
                {
                    // An earlier description for the same identifier is reused; only its provider
                    // identifier is overwritten.
                    desc = m_MapServiceDescription[serviceIdentifier];
                }
                if (desc == null)
                {
                    desc = new ServiceDescription(service);
                }
                // set the provider
                desc.ProviderIdentifier = provider;
                // set the health checks
                HealthCheckManager healthCheckMgr = HealthCheckManager.GetInstance();
                // Health checks are registered before initialization, so they stay registered even
                // if initialization fails.
                foreach (HealthCheckAttribute att in desc.HealthChecks)
                    healthCheckMgr.Register(att);
                try
                {
                    s_Logger.Log(TraceModule.Framework, TraceLevel.Debug, "Trying to create the instance");
                    if (service == null)
                    {
                        // cannot find the service
                        s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "******* WARNING ******* : RegisterService: Service Creation Failed: " + desc.Identifier);
                        return null;
                    }
                    // Only a mandatory service reboots the system when initialization fails. Any
                    // other failure is logged, and the service is still wired to events,
                    // statistics and thresholds and cached.
                    if (!InitializeService(service, desc))
                    {
                        s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "******* WARNING ******* : RegisterService: Service Initialization Failed: " + desc.Identifier);
                        if (desc.IsMandatory)
                        {
                            // Something bad happened, we should
                            // probably reboot the system here
                            SystemReboot.Reboot();
                            return null;
                        }
                    }

                    // Registers the publishers
                    IEventManager eMgr = EventManager.GetInstance();
                    foreach (EventPublisherAttribute att in desc.Publishers)
                        eMgr.Register(service, att);

                    // The subscribers the service lists in code.
                    List<EventSubscriberAttribute> listedSubscribers = new List<EventSubscriberAttribute>();
                    IEventSubscribers eventSubscribers = service as IEventSubscribers;
                    IEnumerator<EventSubscriberAttribute> subscribers = eventSubscribers != null ? eventSubscribers.GetEventSubscribers() : null;
                    while (subscribers != null && subscribers.MoveNext())
                        listedSubscribers.Add(subscribers.Current);

                    // Registers the subscribers; a marked handler that a listed subscriber runs
                    // first, followed by its post handler, is left to the listed one.
                    foreach (EventSubscriberAttribute att in desc.Subscribers)
                        if (!listedSubscribers.Exists(l => l.Method != att.Method && l.FirstMethod == att.Method && string.Equals(att.Topic, l.Topic, StringComparison.OrdinalIgnoreCase)))
                            eMgr.Register(service, att);

                    // Registers the subscribers the service lists in code; a handler that is also
                    // marked with [EventSubscriber] for the same topic is registered once.
                    foreach (EventSubscriberAttribute listed in listedSubscribers)
                    {
                        bool marked = false;
                        foreach (EventSubscriberAttribute att in desc.Subscribers)
                            marked |= att.Method == listed.Method && string.Equals(att.Topic, listed.Topic, StringComparison.OrdinalIgnoreCase);
                        if (!marked)
                            eMgr.Register(service, listed);
                    }

                    // Registers the statistics
                    IStatisticsManager statMgr = StatisticManager.GetInstance();
                    foreach (StatisticAttribute att in desc.Statistics)
                        statMgr.Register(service, att);

                    // Registers the thresholds
                    ThresholdManager thresholdMgr = ThresholdManager.GetInstance();
                    foreach (ThresholdAttribute att in desc.Thresholds)
                        thresholdMgr.Register(att);

                    try
                    {
                        // remove existing entries
                        lock(s_LockObject)
                        {
                            // A re-registered identifier is removed and then appended again. This
                            // keeps m_ServiceList free of duplicates and moves the service to the
                            // end of the restart order and the start of the shutdown order.
                            if (m_ServiceCache.ContainsKey(serviceIdentifier))
                            {
                                m_ServiceCache.Remove(serviceIdentifier);
                                m_ServiceList.Remove(serviceIdentifier);
                            }
                            // Adds the service to the cache
                            m_ServiceCache[serviceIdentifier] = service;
                            // Adds the service to the Ordered list
                            m_ServiceList.Add (serviceIdentifier);
                        }
                        // Adds the service desc to the cache
                        m_MapServiceDescription[serviceIdentifier] = desc;
                        // Publishes the service's settings as component attributes
                        RegisterServiceComponentAttributes(service, desc);
                    }
                    catch (Exception)
                    {
                        // Drops any partial entry so m_ServiceCache and m_ServiceList stay in
                        // step.
                        if (m_ServiceCache.ContainsKey(serviceIdentifier))
                        {
                            lock(s_LockObject)
                            {
                                m_ServiceCache.Remove(serviceIdentifier);
                                m_ServiceList.Remove(serviceIdentifier);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    s_Logger.Log(TraceModule.Framework, "Error occured while registering service : " + desc.Identifier + " Error: ", e);
                    registered = false;
                }
                // Final check: did it work
                if (registered)
                {
                    // PostInitialize runs only after a registration without exception, and still
                    // inside the lock.
                    s_Logger.Log(TraceModule.Framework, TraceLevel.Info, "Service Registered Successfully : " + desc.Identifier);
                    service.PostInitialize();
                }
                else
                {
                    s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "******* WARNING ******* : Service Registration Failed: " + desc.Identifier);
                    if (desc != null && desc.IsMandatory)
                    {
                        // Something bad happened, we should
                        // probably reboot the system here
                        SystemReboot.Reboot();
                        return null;
                    }
                }
            }
            // A non-mandatory service whose registration failed is still returned, so a non-null
            // result does not prove success.
            return service;
        }

        // unregister a service
        public bool UnregisterService(string identifier, bool unregisterServiceDescription, bool unregisterState)
        {
            // lock in case provider get unregistered in another thread
            try
            {
                // An unknown identifier makes the indexer throw KeyNotFoundException. The outer
                // catch swallows it, nothing is removed and true is still returned; this method
                // returns true in every case. Errors from Shutdown and Dispose are swallowed so
                // removal continues.
                lock (s_LockObject)
                {
                    IService s = m_ServiceCache[identifier];
                    // shutdown the service
                    try
                    {
                        if (s != null)
                        {
                            s.Shutdown();
                        }
                    }
                    catch
                    {
                    }
                    // unregister the service description if wanted
                    if (unregisterServiceDescription)
                    {
                        // unregister the service description
                        ServiceDescription desc = m_MapServiceDescription[identifier];
                        // remove from services
                        m_MapServiceDescription.Remove(identifier);
                    }
                    // destroy the service
                    try
                    {
                        if (s != null)
                        {
                            ((IDisposable)s).Dispose();
                        }
                    }
                    catch
                    {
                    }
                    // remove from services
                    m_ServiceCache.Remove(identifier);
                    m_ServiceList.Remove(identifier);
                    RemoveAttributesOf(s);
                }
            }
            catch (Exception)
            {
            }
            return true;
        }

        // look at the cache
        public ServiceDescription GetServiceDescription(Type serviceType)
        {
            string serviceIdentifier=ServiceDescription.GetIdentifier(serviceType);
            if (serviceIdentifier == null)
            {
                return null;
            }
            // Make sure we use an existing service
            if (m_MapServiceDescription.ContainsKey(serviceIdentifier))
            {
                return m_MapServiceDescription[serviceIdentifier];
            }
            return null;
        }

        // look for a service
        public ServiceDescription GetServiceDescription(string identifier)
        {
            // Make sure we use an existing service
            if (m_MapServiceDescription.ContainsKey(identifier))
            {
                return m_MapServiceDescription[identifier];
            }
            return null;
        }

        #region Reset configuration stuff

        /// <summary>
        /// Writes one byte that GetInstance reads on the next start: 1 to reset the network
        /// configuration as well, 0 to keep it. File.Create overwrites any earlier request.
        /// Failures are only logged.
        /// </summary>
        public void PrepareResetConfiguration(bool resetNetwork)
        { 
            // Create a special file to indicate the system should reset the configuration on
            // boot
            string resetFile = System.IO.Path.Combine (EnvironmentInfo.GetDatabaseDirectory().FullName, ms_ResetFileName);
            try
            {
                using (System.IO.FileStream f = System.IO.File.Create(resetFile))
                {
                    // write what should be reset
                    if (resetNetwork)
                    {
                        f.WriteByte(1);
                    }
                    else
                    {
                        f.WriteByte(0);
                    }
                }
                s_Logger.Log(TraceModule.System, TraceLevel.Warn, string.Format ("Reset configuration has been requested and the configuration will be reset ( {0} )", resetNetwork ? "including network configuration" : "without network configuration"));
            }
            catch (Exception e)
            {
                 s_Logger.Log(TraceModule.Framework, "Reset configuration failed", e);
            }
        }

        public string ResetFilePath
        {
            get
            {
                return System.IO.Path.Combine(EnvironmentInfo.GetDatabaseDirectory().FullName, ms_ResetFileName);
            }
        }

        [EventSubscriber("Configuration/ReloadConfiguration")]
        public void ResetConfigurationEvent(object sender, string topicName, EventArgs e)
        {
            // extract the args
            bool resetNetwork = false;
            EventManagerArgs args = e as EventManagerArgs;
            // Only the exact, case-sensitive value "on" enables a network reset; a missing or
            // different value keeps the network configuration.
            if (args["network"] != null && "on" == (string)args["network"] )
            {
                resetNetwork = true;
            }
            PrepareResetConfiguration(resetNetwork);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The services the minimal start brings up before the other providers are loaded.
        /// </summary>
        private static readonly string[] s_EssentialServices = { "AccessControlService", "SystemService" };

        /// <summary>
        /// Only a provider whose configured id matches "SystemServicesProvider", ignoring case, is
        /// loaded, and only its essential services are registered. The result of
        /// LoadServiceProviders is not checked, and the lookup uses the provider's description
        /// identifier. When no entry has that exact key, no system services are registered and
        /// true is still returned.
        /// </summary>
        private bool StartMinimal()
        {
            try
            {
                // load the service providers assembly
                s_Logger.Log(TraceModule.Framework, TraceLevel.Debug, "Loading service providers.");
                LoadServiceProviders("SystemServicesProvider");
                // register system services
                s_Logger.Log(TraceModule.Framework, TraceLevel.Debug, "Registering the System service provider.");
                IServicesProvider serviceProvider = null;
                if (m_AvailableServiceProvidersCache.ContainsKey("SystemServicesProvider"))
                {
                    serviceProvider = m_AvailableServiceProvidersCache["SystemServicesProvider"];
                    BaseServiceProvider baseProvider = serviceProvider as BaseServiceProvider;
                    if (baseProvider != null)
                    {
                        baseProvider.RegisterServices(new List<string>(s_EssentialServices));
                    }
                    else
                    {
                        serviceProvider.RegisterServices();
                    }
                }
            }
            catch (Exception e)
            {
                s_Logger.Log(TraceModule.Framework, TraceLevel.Debug, "Failed to start the minimal services");
                s_Logger.Log(TraceModule.Framework, e);
                return false;
            }
            return true;
        }

        private void ResetServices()
        {
            // lock
            lock (s_LockObject)
            {
                // Holds s_LockObject for the whole reset, so registrations and restarts from other
                // threads wait until it finishes.
                Thread.Sleep(2000);
                // Managed services go down in reverse registration order before the native core is
                // stopped. They stay in the caches, so RestartServices initializes the same
                // instances again. The configuration cache is cleared and the stop handle reset
                // before the core and the services come back.
                ShutdownServices();
                // unregister the unmanaged core services
                UnregisterUnmanaged();
                // Clear service configuration cache
                Service.Configuration.ClearCache();
                // Reset the Wait handle
                s_StopServicesWaitHandle.Reset();
                // Register the core unmanaged services
                if (!RegisterUnmanaged())
                {
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Critical, "RegisterUnmanaged failed during ResetServices. Reboot the Loader.");
                    SystemReboot.Reboot();
                }
                // re-initialize the services
                if (!RestartServices())
                {
                    IonLogger.GetInstance().Log(TraceModule.System, TraceLevel.Critical, "RestartServices Failed during ResetServices. Reboot the Loader.");
                    SystemReboot.Reboot();
                }
                // finally fire the event to indicate that every service is now running
                EventManager.GetInstance().Fire(this, "System/OnServicesRegistered", null);
                // Notify subscribers that the agent has been restarted
                EventManager.GetInstance().Fire(this, "System/OnAgentStarted", null);
             }
        }

        // instantiate all services
        private bool LoadServiceProviders(string serviceProviderId)
        {
            ConfigurationSettings settings;
            Type type=null;
            try
            {
                settings = ConfigurationSettings.GetInstance();
                // A null or empty serviceProviderId loads every configured provider; otherwise ids
                // are matched ignoring case. An unresolved type name is logged and skipped without
                // failing. Any exception ends the loop with false, and providers created before it
                // stay registered.
                foreach (string id in settings.ServiceProviders)
                {
                    // check if we should create this service
                    if (string.IsNullOrEmpty(serviceProviderId) || string.Compare(serviceProviderId, id, true) == 0)
                    {
                        type = Type.GetType(settings.GetServiceProviderType(id));
                        if (type != null && IsServiceProviderLoaded(type))
                        {
                            continue;
                        }
                        if (type != null)
                        {
                            IServicesProvider provider = Reflection.CreateInstance(type.AssemblyQualifiedName) as IServicesProvider;
                            // Registers the provider
                            provider = RegisterService ((IService)provider, "") as IServicesProvider;
                            if (provider != null)
                            {
                                if (provider is IService)
                                {
                                    IService serv = provider as IService;
                                    // Cached under the description identifier, not the
                                    // configuration id; StartMinimal looks providers up by this
                                    // key.
                                    m_AvailableServiceProvidersCache[serv.Description.Identifier] = provider;
                                }
                                else
                                {
                                    throw new IonException(String.Format("The service provider : {0} must implement the IServicesProvider and IService interface", type));
                                }
                            }
                        }
                        else
                        {
                            s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "Error loding the service provider: " + settings.GetServiceProviderType(id));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "Error loding the service provider: " + ((type!=null)?type.FullName:"Unknown") + " Error: " + e.Message);
                return false;
            }
            return true;
        }

        private bool IsServiceProviderLoaded(Type type)
        {
            foreach (IServicesProvider provider in m_AvailableServiceProvidersCache.Values)
            {
                if (provider.GetType() == type)
                {
                    return true;
                }
            }
            return false;
        }

        // instantiate all services
        private bool RegisterServices()
        {
            try
            {
                // start the essential services
                lock (s_LockObject)
                {
                    // The system provider registered only its essential services in StartMinimal;
                    // it adds the others here. An exception from any provider stops the loop,
                    // skips the OnServicesRegistered event and returns false.
                    System.Collections.IDictionaryEnumerator it = m_AvailableServiceProvidersCache.GetEnumerator();
                    while(it.MoveNext())
                    {
                        // Register all provider
                        ((IServicesProvider)it.Value).RegisterServices();
                    }
                    EventManager.GetInstance().Fire(this, "System/OnServicesRegistered", null);
                    BoardInfoWrapper.NotifySystemBooted();
                }
            }
            catch (Exception e)
            {
                s_Logger.Log(TraceModule.Http, e);
                return false;
            }
            return true;
        }

        // unregister all services in reverse order
        private void UnregisterServices()
        {
            // UnregisterService removes entries from m_ServiceList, so the loop runs over a copy,
            // because changing a List during foreach throws InvalidOperationException. Reversing
            // the copy tears services down in the opposite order to registration.
            lock (s_LockObject)
            {
                // Create a reverse ordered copy of the services
                List<string> orderedServiceNames = new List<string>(m_ServiceList.Count);
                orderedServiceNames.AddRange(m_ServiceList);
                orderedServiceNames.Reverse();

                foreach (String identifier in orderedServiceNames)
                {
                    // shutdown this service
                    s_Logger.Log(TraceModule.Framework, TraceLevel.Info, "Unregister managed service: " + identifier);
                    UnregisterService(identifier, false, false);
                }
            }
        }

        // shutdown all services
        private void ShutdownServices()
        {
            lock (s_LockObject)
            {
                // Create a reverse ordered copy of the services
                List<string> orderedServiceNames = new List<string>(m_ServiceList.Count);
                orderedServiceNames.AddRange(m_ServiceList);
                orderedServiceNames.Reverse();

                foreach (String identifier in orderedServiceNames)
                {
                    IService serv = m_ServiceCache[identifier];
                    serv.Shutdown();
                }
            }
        }

        // restart services
        private bool RestartServices()
        {
            // Runs in registration order and skips providers. The first failure returns false, and
            // the remaining services are left uninitialized.
            lock (s_LockObject)
            {
                try
                {
                    foreach (String identifier in m_ServiceList)
                    {
                        IService serv = m_ServiceCache[identifier];
                        if (serv is BaseServiceProvider)
                        {
                            continue;
                        }
                        try
                        {
                            // load the service and initialize it
                            if (!InitializeService(serv, serv.Description))
                            {
                                throw new IonException("Failed to RestartServices");
                            }
                            serv.PostInitialize();
                        }
                        catch (Exception e)
                        {
                            s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "Resetting service configuration failed: " + e.ToString());
                            return false;
                        }
                    }
                }
                catch (Exception e)
                {
                    s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "Resetting service configuration failed: " + e.ToString());
                    return false;
                }
            }
            return true;
        }

        // Initialize the service and start it
        private bool InitializeService(IService service, ServiceDescription sd)
        {
            // Reset flags reach a service only on its first pass through here since
            // m_DefaultReloadedServices was last cleared. For example, after
            // ResetConfiguration(true) service A is initialized with (true, true), and a later
            // RestartService of A passes (false, false). The flags themselves stay set, so a
            // service first initialized later still gets one reset.
            bool resetConfiguration = false;
            bool resetConfigurationToDefault = false;
            try
            {
                // check if we reset default the service
                if (!m_DefaultReloadedServices.Contains(sd.Identifier))
                {
                    resetConfiguration = m_ResetConfiguration;
                    resetConfigurationToDefault = m_ResetConfigurationToDefault;
                    m_DefaultReloadedServices.Add(sd.Identifier);
                    if (resetConfiguration)
                    {
                        s_Logger.Log(TraceModule.Framework, TraceLevel.Info, "Reseting the configuration of service " + sd.Identifier);
                    }
                }
                // The database is initialized with the reset flags before Initialize receives the
                // description.
                if (!service.InitializeDatabase(resetConfiguration, resetConfigurationToDefault))
                {
                    s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "******* WARNING ******* : Service Database Initialization Failed: " + sd.Identifier);
                    return false;
                }
                s_Logger.Log(TraceModule.Framework, TraceLevel.Debug, "Initialize the service " + service.GetType().Name);
                if (!service.Initialize(sd))
                {
                    s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "******* WARNING ******* : Service Initialization Failed: " + sd.Identifier);
                    return false;
                }
            }
            catch (Exception e)
            {
                s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "******* WARNING ******* : Service Initialization Failed: " + sd.Identifier + " with exception:");
                s_Logger.Log(TraceModule.Framework, e);
                return false;
            }

            return true;
        }

        // register the unmanaged services
        private bool RegisterUnmanaged()
        {
            // Create, initialize and start run only while m_InitializedUnmanagedManager is false,
            // so repeated calls do nothing. The flag is set only after start succeeds. A failed
            // call leaves it false, and the next call creates the instance again.
            try
            {
                lock(s_LockObject)
                {
                    if (!m_InitializedUnmanagedManager)
                    {
                        bool succeeded = false;
                        s_Logger.Log (TraceModule.Framework, TraceLevel.Debug, "Creating the ServiceManager Unmanaged");
                        // Convert.ToUInt32 turns each bool into 1 or 0 for the native call.
                        LibWrap.ServiceManagerCreateInstance(Convert.ToUInt32(ConfigurationSettings.GetInstance().IsEmulator), Convert.ToUInt32(ms_ServerMode));
                        s_Logger.Log (TraceModule.Framework, TraceLevel.Debug, "Initializing the ServiceManager Unmanaged");
                        succeeded = LibWrap.ServiceManagerInitialize();
                        s_Logger.Log (TraceModule.Framework, TraceLevel.Debug, "Initializing the ServiceManager Unmanaged returned: " + succeeded.ToString ());
                        if (!succeeded)
                        {
                            s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "Failed while initializing the unmanaged service manager");
                            return false;
                        }
                        s_Logger.Log (TraceModule.Framework, TraceLevel.Debug, "Start the ServiceManager Unmanaged");
                        succeeded = LibWrap.ServiceManagerStart();
                        if (!succeeded)
                        {
                            s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "Failed while starting the unmanaged service manager");
                            return false;
                        }
                        m_InitializedUnmanagedManager = true;
                    }
                }
            }
            catch (Exception e)
            {
                s_Logger.Log(TraceModule.Framework, e);
                s_Logger.Log(TraceModule.Framework, TraceLevel.Critical, "Failed during the registration of the unmanaged service manager");
                return false;
            }

            return true;
        }

        // unregister the unmanaged manager
        private void UnregisterUnmanaged()
        {
            // unregister the unamaged services
            lock(s_LockObject)
            {
                // Stop, shutdown and delete reverse the create, initialize and start of
                // RegisterUnmanaged. Clearing the flag lets RegisterUnmanaged create the core
                // again after a reset.
                if (m_InitializedUnmanagedManager)
                {
                    LibWrap.ServiceManagerStop();
                    LibWrap.ServiceManagerShutdown();
                    LibWrap.ServiceManagerDeleteInstance();
                    m_InitializedUnmanagedManager = false;
                }
            }
        }
        #endregion
    }
}
