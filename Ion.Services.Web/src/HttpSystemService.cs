/*
 * Exposes device-level operations to HTTP clients. The constructor fills VTable with named
 * handlers. Each handler takes the request context and parsed arguments, checks the caller's role
 * with ValidateSecurity, validates its parameters and delegates to services resolved once from
 * ServiceManager; it picks the reply encoding by setting args.ResponseFormat. Configuration
 * requests fan out through Execute to each service by component-name prefix. Events from
 * subscribed services reach OnEventFired, which formats XML fragments and pushes them to
 * HttpEventManager, whose entries the Events handler registers for long-lived subscribers. Store
 * paths are recomputed on a pool thread when the private data store moves.
 */
namespace Ion.Services.Web
{
    using Ion.Common;
    using Ion.FirmwareUpdate;
    using static Ion.FirmwareUpdate.BaseFirmwareArchive;
    using Ion.Framework;
    using Ion.Framework.Core;
    using Ion.Framework.Helpers;
    using Ion.Framework.Http;
    using LicenseManager = Ion.Integration.LicenseManager;
    using Framework.Logging;
    using Ion.Framework.Service;
    using Ion.Framework.UnitDiscovery;
    using Ion.Services.Core;
    using Ion.Services.Core.Cellular;
    using Ion.Services.Core.Common;
    using Ion.Services.Ports.Common;
    using Ion.Services.Web.Core;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Security;
    using System.Text;
    using System.Xml.Linq;
    using Ion.Framework.Interfaces;

    /// <summary>
    /// Enables http clients to gain access to the SystemService.
    /// </summary>
    [DisplayName("Http System Service")]
    [Description("Http System Service")]
    [ServiceIdentifier("system")]
    public class HttpSystemService : HttpService, IEventSubscribers, IStatisticProviders
    {
        #region Class Members

        /// <summary>
        /// Shared across all instances. Reboot casts it to IUserAccessLogger, so the instance
        /// returned by IonLogger.GetInstance must implement that interface for the reboot audit
        /// line to be written.
        /// </summary>
        private static readonly ILogger m_Logger = IonLogger.GetInstance();
        /// <summary>
        /// Required service. The constructor throws E_SERVICE_NOT_FOUND when this, m_SystemService
        /// or m_AccessControlService is null, so handlers use these three without null checks.
        /// </summary>
        private readonly IWebServer m_WebServer;
        private readonly ISystemService m_SystemService;
        private readonly IAccessControlService m_AccessControlService;
        /// <summary>
        /// Optional service held as a plain IService and cast to IEventRecorderService in
        /// QueryEvents. When it is null, QueryEvents rejects the request and the eventrecorder
        /// configuration component is reported unsupported.
        /// </summary>
        private readonly IService m_EventRecorder;
        /// <summary>
        /// Optional; used only to route configuration requests under the alarm prefix.
        /// </summary>
        private readonly IService m_AlarmManager;
        /// <summary>
        /// Optional. QueryMetadata casts it to IMetadataRecorderService, and
        /// ProcessEventRegistration subscribes to it. RemoveMetadata and QueryMetadata refuse
        /// requests while it is null.
        /// </summary>
        private readonly IService m_MetadataRecorderService;
        /// <summary>
        /// Resolved by interface type rather than by name; QueryMetadata2 refuses requests while it
        /// is null.
        /// </summary>
        private readonly IMetadataRecorderService2 m_MetadataRecorderService2;
        /// <summary>
        /// Resolved by interface type; QueryMetadataSession refuses requests while it is null.
        /// </summary>
        private readonly IMetadataRecorderSessionManager m_MetadataRecorderSessionManager;
        /// <summary>
        /// Kept apart from m_Database because configuration routing works on the service object,
        /// while m_Database is the interface obtained from it.
        /// </summary>
        private readonly IDatabaseService m_DatabaseService;
        /// <summary>
        /// Set only when m_DatabaseService exists; otherwise it stays null and only an info line is
        /// logged.
        /// </summary>
        private readonly IIonDatabase m_Database;
        /// <summary>
        /// The optional services from here down may be null. Each missing one is logged at info
        /// level and makes its configuration components unsupported in
        /// IsConfigurationComponentSupported.
        /// </summary>
        private readonly IService m_OnVifService;
        private readonly IService m_OpenJausService;
        private readonly IService m_BodyCamService;
        private readonly IService m_MetadataService;
        private readonly IService m_DockingStationTesterService;
        private readonly IService m_ConnectionManagerService;
        private readonly IService m_TemperatureManagerService;
        /// <summary>
        /// Toggled by ActivateLogs when a log activation event for the http module arrives, and
        /// forwarded to HttpEventManager.SetLoggerActive.
        /// </summary>
        private bool m_LogActive;
        /// <summary>
        /// Directory where uploaded firmware, license and OEM files are copied or unpacked. Set by
        /// UpdateAppDataPath at construction and again after a data store move.
        /// </summary>
        private string m_privateUploadStore;
        /// <summary>
        /// Output directory for GenerateSysinfo. SysInfo deletes every top-level file in it before
        /// a compressed run.
        /// </summary>
        private string m_SysInfoStore;
        /// <summary>
        /// Directory that receives the timestamped audit log copies returned by DownloadAuditLog.
        /// </summary>
        private string m_ExportStore;
        /// <summary>
        /// Last position delivered by GpsManager. It is written on the GPS callback and read by
        /// every running Gps stream, so concurrent streams share the same value.
        /// </summary>
        private IGpsPosition m_LastGpsPosition;
        /// <summary>
        /// Name of the subfolder that OemPackage copies from an unpacked package into the web
        /// directory.
        /// </summary>
        private const string c_CustomWeb = "custom";
        /// <summary>
        /// Serialises OnEventFired, so events arriving from several services are formatted and sent
        /// one at a time.
        /// </summary>
        private readonly object m_EventProcessingLock = new object();
        /// <summary>
        /// Created signalled, so the first WaitOne in a Gps stream returns at once. The GPS
        /// callback sets it and each stream resets it after every wait; every concurrent Gps stream
        /// shares this one event.
        /// </summary>
        private readonly System.Threading.ManualResetEvent m_GpsNewDataResetEvent = new System.Threading.ManualResetEvent(true);
        /// <summary>
        /// Created lazily by DiscoverDevices or DiscoverDeviceCapabilities, whichever runs first.
        /// OnUnitDiscovery is attached only at creation, so the handler is added a single time.
        /// </summary>
        private UnitDiscovery m_UnitDiscovery;

        #endregion class members

        #region Constructor

        /// <summary>
        /// Registers the http methods and resolves the services used by this http service.
        /// </summary>
        public HttpSystemService()
        {
            // While render-useless mode is active, the names registered inside the following block
            // stay unregistered and cannot be reached. Only echo, discover, reboot, renderuseless
            // and the other names after the block remain.
            var renderUselessActive = ServiceManager.GetInstance().IsRenderUselessActive();
            // A null feature answer counts as unsupported, through GetValueOrDefault.
            var cellularSupported = ProductManager.GetInstance().IsFeatureSupported("cellular").GetValueOrDefault();

            if (!renderUselessActive)
            {
                // Each entry maps a lowercase request name to a handler. Every handler takes the
                // context and the parsed arguments and returns the response body.
                VTable.Add("updatefirmware", new Func<Core.HttpContext, HttpRequestArgs, string>(UpdateFirmware));
                VTable.Add("queryevents", new Func<Core.HttpContext, HttpRequestArgs, string>(QueryEvents));
                VTable.Add("licenseoptions", new Func<Core.HttpContext, HttpRequestArgs, string>(LicenseOptions));
                VTable.Add("licensingpackage", new Func<Core.HttpContext, HttpRequestArgs, string>(LicensingPackage));
                VTable.Add("updateproductdefinition", new Func<Core.HttpContext, HttpRequestArgs, string>(UpdateProductDefinition));
                VTable.Add("checkrecorderstorage", new Func<Core.HttpContext, HttpRequestArgs, string>(CheckRecorderStorage));
                VTable.Add("cleanrecorderstorage", new Func<Core.HttpContext, HttpRequestArgs, string>(CleanRecorderStorage));
                VTable.Add("discoverdevices", new Func<Core.HttpContext, HttpRequestArgs, string>(DiscoverDevices));
                VTable.Add("discoverdevicecapabilities", new Func<Core.HttpContext, HttpRequestArgs, string>(DiscoverDeviceCapabilities));
                VTable.Add("triggerntpsync", new Func<Core.HttpContext, HttpRequestArgs, string>(TriggerNtpSynchronization));
                VTable.Add("identifydisplays", new Func<Core.HttpContext, HttpRequestArgs, string>(IdentifyDisplays));
                VTable.Add("calibratesensorydevice", new Func<Core.HttpContext, HttpRequestArgs, string>(CalibrateSensoryDevice));
                VTable.Add("profilerstat", new Func<Core.HttpContext, HttpRequestArgs, string>(ProfilerStat));
                VTable.Add("healthstatus", new Func<Core.HttpContext, HttpRequestArgs, string>(HealthStatus));

                // The APN handlers are exposed only on products that report the cellular feature.
                // The cellcarrier configuration component is not gated here.
                if (cellularSupported)
                {
                    VTable.Add("resetapns", new Func<Core.HttpContext, HttpRequestArgs, string>(ResetApns));
                    VTable.Add("addapn", new Func<Core.HttpContext, HttpRequestArgs, string>(AddApn));
                }

                VTable.Add("updateavailablessids", new Func<Core.HttpContext, HttpRequestArgs, string>(UpdateAvailableSSIDs));
                VTable.Add("removeovpnprofile", new Func<Core.HttpContext, HttpRequestArgs, string>(RemoveOvpnProfile));
                VTable.Add("loadovpnprofile", new Func<Core.HttpContext, HttpRequestArgs, string>(LoadOvpnProfile));
                VTable.Add("gpsstatus", new Func<Core.HttpContext, HttpRequestArgs, string>(GpsStatusQuery));
                VTable.Add("storageinformations", new Func<Core.HttpContext, HttpRequestArgs, string>(StorageInformationsQuery));
                VTable.Add("gps", new Func<Core.HttpContext, HttpRequestArgs, string>(Gps));
                VTable.Add("querymetadata", new Func<Core.HttpContext, HttpRequestArgs, string>(QueryMetadata));
                VTable.Add("querymetadata2", new Func<Core.HttpContext, HttpRequestArgs, string>(QueryMetadata2));
                VTable.Add("querymetadatasession", new Func<Core.HttpContext, HttpRequestArgs, string>(QueryMetadataSession));
                VTable.Add("removemetadata", new Func<Core.HttpContext, HttpRequestArgs, string>(RemoveMetadata));
            }

            // The names from here on are registered whatever the render-useless state. This
            // includes renderuseless itself, so the mode stays reachable.
            VTable.Add("echo", new Func<Core.HttpContext, HttpRequestArgs, string>(Echo));
            VTable.Add("discover", new Func<Core.HttpContext, HttpRequestArgs, string>(Discover));
            VTable.Add("discoveroem", new Func<Core.HttpContext, HttpRequestArgs, string>(DiscoverOem));
            VTable.Add("reboot", new Func<Core.HttpContext, HttpRequestArgs, string>(Reboot));
            VTable.Add("sysinfo", new Func<Core.HttpContext, HttpRequestArgs, string>(SysInfo));
            VTable.Add("downloadauditlog", new Func<Core.HttpContext, HttpRequestArgs, string>(DownloadAuditLog));
            VTable.Add("events", new Func<Core.HttpContext, HttpRequestArgs, string>(Events));
            VTable.Add("identify", new Func<Core.HttpContext, HttpRequestArgs, string>(Identify));
            VTable.Add("renderuseless", new Func<Core.HttpContext, HttpRequestArgs, string>(RenderUseless));
            VTable.Add("validateproduction", new Func<Core.HttpContext, HttpRequestArgs, string>(ValidateProduction));
            VTable.Add("forceoffload", new Func<Core.HttpContext, HttpRequestArgs, string>(ForceOffload));
            VTable.Add("productdefinition", new Func<Core.HttpContext, HttpRequestArgs, string>(ProductDefinition));
            VTable.Add("oempackage", new Func<Core.HttpContext, HttpRequestArgs, string>(OemPackage));

            if (BoardInfoWrapper.GetFirmwareVersion() == new IonVersion(0, 1, 2, 3))
            {
                VTable.Add("activatelog", new Func<Core.HttpContext, HttpRequestArgs, string>(ActivateLog));
            }

            VTable.Add("systeminformation", new Func<Core.HttpContext, HttpRequestArgs, string>(SystemInformation));

            // Services are resolved once, here. A service that appears or disappears later is not
            // seen by this instance.
            m_SystemService = (ISystemService)ServiceManager.GetInstance().GetService("SystemService");
            m_WebServer = (IWebServer)ServiceManager.GetInstance().GetService("WebServerService");
            m_EventRecorder = ServiceManager.GetInstance().GetService("EventRecorderService");
            m_AlarmManager = ServiceManager.GetInstance().GetService("AlarmManagerService");
            m_AccessControlService = (IAccessControlService)ServiceManager.GetInstance().GetService("AccessControlService");
            m_DatabaseService = (IDatabaseService)ServiceManager.GetInstance().GetService("DatabaseService");
            m_MetadataRecorderService = ServiceManager.GetInstance().GetService("MetadataRecorderService");
            m_MetadataRecorderService2 = ServiceManager.GetInstance().GetService<IMetadataRecorderService2>();
            m_MetadataRecorderSessionManager = ServiceManager.GetInstance().GetService<IMetadataRecorderSessionManager>();
            m_OnVifService = ServiceManager.GetInstance().GetService("OnVifService");
            m_OpenJausService = ServiceManager.GetInstance().GetService("OpenJausService");
            // The as-cast leaves m_BodyCamService null when the resolved object does not implement
            // IService. Everything below then treats the body camera service as absent.
            m_BodyCamService = ServiceManager.GetInstance().GetService<IBodyCamService>() as IService;
            m_MetadataService = ServiceManager.GetInstance().GetService("MetadataService");
            m_DockingStationTesterService = ServiceManager.GetInstance().GetService("DockingStationTestingService");
            m_ConnectionManagerService = ServiceManager.GetInstance().GetService("ConnectionManagerService");
            m_TemperatureManagerService = ServiceManager.GetInstance().GetService("TemperatureManagerService");

            // Database access goes through the interface that the service exposes. Without the
            // service, m_Database stays null.
            if (m_DatabaseService != null)
            {
                m_Database = m_DatabaseService.GetInterface<IIonDatabase>();
            }

            // Many handlers use these three services unguarded, so construction fails outright
            // instead of continuing with a partial service.
            if (m_WebServer == null || m_SystemService == null || m_AccessControlService == null)
            {
                throw new IonException("E_SERVICE_NOT_FOUND", 300, "SystemService");
            }

            // Missing optional services are only logged. Every handler or configuration component
            // that depends on one checks for null later.
            if (m_EventRecorder == null)
            {
                m_Logger.Log(TraceModule.Service, TraceLevel.Info, "EventRecorderService not present.");
            }

            if (m_OpenJausService == null)
            {
                m_Logger.Log(TraceModule.Service, TraceLevel.Info, "OpenJausService not present.");
            }

            if (m_BodyCamService == null)
            {
                m_Logger.Log(TraceModule.Service, TraceLevel.Info, "[BodyCam|BodyCam20205|EvraLix2]Service not present.");
            }

            if (m_Database == null)
            {
                m_Logger.Log(TraceModule.Service, TraceLevel.Info, "DatabaseService not present.");
            }

            if (m_MetadataService == null)
            {
                m_Logger.Log(TraceModule.Service, TraceLevel.Info, "MetadataService not present.");
            }

            if (m_DockingStationTesterService == null)
            {
                m_Logger.Log(TraceModule.Service, TraceLevel.Info, "DockingStationTestingService not present.");
            }

            if (m_ConnectionManagerService == null)
            {
                m_Logger.Log(TraceModule.Service, TraceLevel.Info, "ConnectionManagerService not present.");
            }

            if (m_TemperatureManagerService == null)
            {
                m_Logger.Log(TraceModule.Service, TraceLevel.Info, "TemperatureManagerService not present.");
            }

            // The store paths must be set before the first upload or sysinfo request, because
            // handlers combine them without checking.
            UpdateAppDataPath();
            // Registers this instance with EventManager. The instance implements
            // IEventSubscribers, whose GetEventSubscribers lists its topic handlers.
            EventManager.GetInstance().Register(this);
        }

        #endregion Constructor

        /// <summary>
        /// Tells whether a configuration component can be served by this http service.
        /// </summary>
        /// <param name="name">Supplies the component name.</param>
        /// <returns>False when the service behind the component is missing.</returns>
        public override bool IsConfigurationComponentSupported(string name)
        {
            // Names are matched exactly, ignoring case, and any name not listed yields true.
            // Entries backed by m_WebServer or m_SystemService cannot be false on a constructed
            // instance, because the constructor throws when either is null. Example: OpenJaus
            // returns false when OpenJausService was not found, while an unlisted name returns
            // true.
            if (string.Compare(name, "webserver", true) == 0 && m_WebServer == null)
            {
                return false;
            }
            if (string.Compare(name, "onvif", true) == 0 && m_OnVifService == null)
            {
                return false;
            }
            if (string.Compare(name, "system", true) == 0 && m_SystemService == null)
            {
                return false;
            }
            if (string.Compare(name, "eventrecorder", true) == 0 && m_EventRecorder == null)
            {
                return false;
            }
            if (string.Compare(name, "alarm", true) == 0 && m_AlarmManager == null)
            {
                return false;
            }
            // database is gated on the service itself, not on m_Database. A database service that
            // yields no IIonDatabase still counts as supported.
            if (string.Compare(name, "database", true) == 0 && m_DatabaseService == null)
            {
                return false;
            }
            if (string.Compare(name, "metarecorder", true) == 0 && m_MetadataRecorderService == null)
            {
                return false;
            }
            if (string.Compare(name, "illuminator", true) == 0 && m_SystemService == null)
            {
                return false;
            }
            if (string.Compare(name, "openjaus", true) == 0 && m_OpenJausService == null)
            {
                return false;
            }
            if (string.Compare(name, "bodycamera", true) == 0 && m_BodyCamService == null)
            {
                return false;
            }
            if (string.Compare(name, "metadata", true) == 0 && m_MetadataService == null)
            {
                return false;
            }
            if (string.Compare(name, "cellcarrier", true) == 0 && m_SystemService == null)
            {
                return false;
            }
            if (string.Compare(name, "dockingstationtester", true) == 0 && m_DockingStationTesterService == null)
            {
                return false;
            }
            if (string.Compare(name, "connmgr", true) == 0 && m_ConnectionManagerService == null)
            {
                return false;
            }
            // Both temperature component names depend on the same manager service, matching the
            // routing in GetService and Execute.
            if (string.Compare(name, "temperaturemgr", true) == 0 && m_TemperatureManagerService == null)
            {
                return false;
            }
            if (string.Compare(name, "temperaturesensor", true) == 0 && m_TemperatureManagerService == null)
            {
                return false;
            }

            return true;
        }

        #region Http Subscription Methods

        /// <summary>
        /// Published as the httpserver statistic. Each read builds a new list from
        /// HttpEventManager's subscriber statistics, so adding to or removing from it leaves the
        /// manager's collection unchanged.
        /// </summary>
        [Framework.Statistic("httpserver", true)]
        public List<StatisticElement> HttpSystemServiceStatistics
        {
            get
            {
                List<StatisticElement> list = new List<StatisticElement>();
                list.AddRange(HttpEventManager.GetInstance().HttpSubscriberStatictics);
                return list;
            }
        }

        /// <summary>
        /// Registers or updates event subscriptions for this HTTP connection. Without an id the
        /// request is one-shot: the entry is registered, every subs* parameter is applied,
        /// DispatchEvent runs, and the entry is unregistered afterwards. With an id, the id must
        /// name an existing connection, and subscriptions change without dispatching. The returned
        /// entry still goes to Unregister in finally.
        /// </summary>
        public string Events(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);

            var OneTime = true;
            HttpEventManagerEntry entry = null;

            try
            {
                // A dispatcher is created only when the context has none, so a context that
                // already carries one keeps it.
                if (context.EventDispatcher == null)
                {
                    context.EventDispatcher = new AltetixEventDispatcher();
                }

                // Multipart event framing marks the body as a stream of event parts rather than a
                // single reply.
                args.ResponseFormat = ResponseFormat.multipartevent;

                string id = args["id"];

                if (id != null)
                {
                    // Convert.ToInt32 throws FormatException on a non-numeric id. Like every
                    // failure inside this try, it is logged by the catch below and rethrown.
                    if (!HttpEventManager.GetInstance().IsHttpConnectionExist(Convert.ToInt32(id)))
                    {
                        m_Logger.Log(TraceModule.HttpService, TraceLevel.Debug, "IsHttpConnectionExist");
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    OneTime = false;
                }

                // -1 stands for no heartbeat change. The parameter is in seconds and is applied in
                // milliseconds once the entry exists. Zero or negative values parse but leave the
                // entry's heartbeat untouched. Example: heartbeat=15 sets Heartbeat to 15000.
                var socketReadTimeout = -1;
                if (args["heartbeat"] != null)
                {
                    if (!int.TryParse(args["heartbeat"], out socketReadTimeout))
                    {
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }
                }

                // Every parameter whose name starts with subs carries one topic subscription. The
                // names are collected here and applied after the entry is registered.
                var parameterKeys = new StringCollection();
                for (int i = 0, n = args.Count; i < n; i++)
                {
                    var key = args.ParameterNames[i];
                    if (key.StartsWith("subs"))
                        parameterKeys.Add(key);
                }

                // try and register the event handler, if we are not resuming an existing
                // connection, create a new connection manager object
                entry = HttpEventManager.GetInstance().Register(context, args, id);

                // Register has already returned the entry, so the heartbeat applies to the
                // connection being created or resumed.
                if (socketReadTimeout > 0)
                {
                    entry.Heartbeat = socketReadTimeout * 1000; // in ms
                }

                foreach (string parameter in parameterKeys)
                {
                    // The value is split on both ':' and '=', so topic:source=on gives three
                    // parts. Example: recorder/recorderstatuschanged:1=on yields
                    // recorder/recorderstatuschanged, 1 and on. Fewer than three parts is
                    // rejected.
                    string[] eventSourceValues = args[parameter].Split(new char[] { ':', '=' });
                    if (eventSourceValues.Length < 3)
                    {
                        Console.WriteLine("IsHttpConnectionExist");
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    // Topics are looked up in lowercase, so the client's casing does not matter.
                    string topic = eventSourceValues[0].ToLower();

                    HttpEventInfo tmpEvent = HttpAttributeInfoManager.GetInstance().GetEventInfo(topic);
                    HttpService tmpHttpService = HttpAttributeInfoManager.GetInstance().GetHttpService(topic);

                    // Check to see if we are receiving a subscription request for unknown event topic
                    if (tmpEvent == null)
                    {
                        // Unknown topics are logged and skipped rather than failing the request,
                        // so the remaining subs parameters are still applied.
                        m_Logger.Log(TraceModule.HttpService, TraceLevel.Info, "Subscription to an unknown event: {0}.", topic);
                        continue;
                    }

                    // Check to see if we are receiving a subscription request whose service is not supported by this SystemService
                    if (tmpHttpService == null)
                    {
                        // A known topic whose HTTP service is unavailable here is also skipped,
                        // with its own log line.
                        m_Logger.Log(TraceModule.HttpService, TraceLevel.Info, "Subscription to an unsupported event: {0}.", topic);
                        continue;
                    }

                    // Multi-board topics carry a two-part board:id source. Example: topic:2:1=on
                    // keeps source 2:1, and topic:2=on becomes source 2:0. Other lengths stay as
                    // they are, and the action is read from index 2.
                    if (tmpEvent.IsMultiBoard)
                    {
                        if (eventSourceValues.Length == 4)
                        {
                            eventSourceValues = new string[] { eventSourceValues[0], string.Concat(eventSourceValues[1], ":", eventSourceValues[2]), eventSourceValues[3] };
                        }
                        else if (eventSourceValues.Length == 3)
                        {
                            eventSourceValues = new string[] { eventSourceValues[0], string.Concat(eventSourceValues[1], ":", "0"), eventSourceValues[2] };
                        }
                    }
                    var add = true;

                    // For a single-board topic given four parts, index 2 holds a source fragment
                    // rather than on or off, so this check rejects it. Only on and off pass,
                    // compared ignoring case.
                    if (string.Compare(eventSourceValues[2], "on", true) != 0 && string.Compare(eventSourceValues[2], "off", true) != 0)
                    {
                        m_Logger.Log(TraceModule.HttpService, TraceLevel.Debug, "String.Compare(eventSourceValues[1]");
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    if (string.Compare(eventSourceValues[2], "off", true) == 0)
                    {
                        add = false;
                    }

                    // on adds the source to the entry's topic and off removes it, so one request
                    // can both subscribe and unsubscribe.
                    if (add)
                    {
                        entry.AddTopicSource(tmpEvent, eventSourceValues[1]);
                    }
                    else
                    {
                        entry.RemoveTopicSource(tmpEvent, eventSourceValues[1]);
                    }
                }

                // If we are done registration and it's not a resume request then emit this event right away
                if (entry != null && OneTime)
                {
                    // DispatchEvent runs only for one-shot requests. It comes before the closing
                    // log line and before finally unregisters the entry.
                    entry.DispatchEvent();
                    m_Logger.Log(TraceModule.HttpService, TraceLevel.Info, "Event dispatcher for topics: {0} will be closed.", entry.TopicList);
                }
            }
            catch (System.Exception ex)
            {
                // The log line includes the inner exception's message when there is one. The
                // original exception is rethrown with its stack intact.
                m_Logger.Log(TraceModule.HttpService, TraceLevel.Error, "Error during processing the Events request: " + ex.Message + " Inner Exception: " + (ex.InnerException != null ? ex.InnerException.Message : ""));
                throw;
            }
            finally
            {
                // Runs whenever Register returned an entry, including when a later subscription
                // part is rejected, so a failed request does not leave its entry registered.
                if (entry != null)
                {
                    HttpEventManager.GetInstance().Unregister(entry);
                    m_Logger.Log(TraceModule.HttpService, TraceLevel.Info, "Event dispatcher for topics: {0} cleaned up.", entry.TopicList);
                }
            }

            // The event body is written through the dispatcher, so the handler itself returns an
            // empty string.
            return string.Empty;
        }
        #endregion http sub methods
        /// <summary>
        /// Takes exactly one query parameter and returns it as a param element; zero or two
        /// parameters are rejected. No role is checked. Example: ?ping=1 returns &lt;param
        /// name='ping'&gt;1&lt;/param&gt;.
        /// </summary>
        public string Echo(Core.HttpContext context, HttpRequestArgs args)
        {
            if (args.Count != 1)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            return string.Format("<param name='{0}'>{1}</param>", args.ParameterNames[0], args[0]);
        }

        /// <summary>
        /// Builds the discovery document without a role check. It holds the product definition when
        /// one is defined, a product.info element, PTZ and imaging feature lists per video input,
        /// and additional.infos param elements. Those give identity, network, ports, I/O counts,
        /// security settings and OEM branding. BoardInfoWrapper calls throw when board data is
        /// missing, which ends the request.
        /// </summary>
        public string Discover(Core.HttpContext context, HttpRequestArgs args)
        {
            // Will raise exceptions where missing
            BoardInfoString oem = new BoardInfoString();
            BoardInfoWrapper.GetOemName(ref oem);

            BoardInfoString model = new BoardInfoString();
            BoardInfoWrapper.GetProductName(ref model);

            BoardInfoString serialNumber = new BoardInfoString();
            BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.LocalBoard, ref serialNumber);

            // The product type joins board type and product id with a colon. Example: board type 3
            // and product id 17 give 3:17, reported as producttype.
            int multiId = (int)BoardInfoWrapper.GetBoardType(BoardInfoBoard.LocalBoard);
            int id = (int)BoardInfoWrapper.GetProductId();
            string productType = multiId.ToString() + ":" + id.ToString();

            IonVersion version = BoardInfoWrapper.GetBoardVersion(BoardInfoBoard.LocalBoard);

            BoardInfoBoardCpuInfo boardCpu = new BoardInfoBoardCpuInfo();
            boardCpu.BoardId = BoardInfoBoard.LocalBoard;
            boardCpu.CpuId = BoardInfoCpu.LocalCpu;

            // VideoInput count will always be >= 1
            uint videoInputCount = BoardInfoWrapper.GetVideoInputCount(boardCpu);

            // Information to send
            StringBuilder answer = new StringBuilder();

            IProductManager productManager = ProductManager.GetInstance();
            IServiceManager smgr = ServiceManager.GetInstance();

            // When a product is defined, its definition comes before product.info as a raw line.
            if (productManager.IsProductDefined)
            {
                answer.AppendLine(productManager.GetProductDefinition());
            }

            answer.AppendFormat("<product.info name='{0}' board.id='{1}' product.id='{2}' board.version='{3}' oem.id='{4}' firmware.version='{5}'/>", model.value, multiId, id, version, BoardInfoWrapper.GetOemId(), BoardInfoWrapper.GetFirmwareVersion());

            // -- PTZ features
            answer.AppendFormat("<ptz.features>");

            // The PTZ manager may be absent, in which case the PTZ block is emitted empty.
            var ptz = (IPtzControl)ServiceManager.GetInstance().GetService("PtzManager");
            var viService = ServiceManager.GetInstance().GetService("VideoInputManagerService");
            // Inputs are numbered from 1 and named videoinput_N:0. Example: two inputs give
            // videoinput_1:0 and videoinput_2:0. Only sources registered with the PTZ manager
            // contribute, and None flag sets are omitted.
            for (int i = 1; i <= videoInputCount; i++)
            {
                string source = string.Format("videoinput_{0}:0", i);
                if (ptz != null && ptz.IsPtzRegistered(source))
                {
                    var features = ptz.SupportedPtzFeatures(source);
                    if (features != PtzFeatures.None)
                    {
                        answer.AppendFormat("{0}", string.Format("<features source='{0}'>{1}</features>", source, features));
                    }
                    var moveOptions = ptz.SupportedPtzMoveOptions(source);
                    if (moveOptions != PtzMoveOptions.None)
                    {
                        answer.AppendFormat("{0}", string.Format("<moveoptions source='{0}'>{1}</moveoptions>", source, moveOptions));
                    }
                }
            }
            answer.AppendFormat("</ptz.features>");


            // --- Imaging features
            answer.AppendFormat("<imaging.features>");
            // Imaging capabilities come from the PTZ manager for the sources it has registered,
            // and from the video input manager otherwise. When the chosen service is null, the
            // source is skipped.
            IImagingControl iptz = null;
            for (int i = 1; i <= videoInputCount; i++)
            {
                string source = string.Format("videoinput_{0}:0", i);
                if (ptz != null)
                {
                    if (ptz.IsPtzRegistered(source))
                    {
                        iptz = (IImagingControl)ptz;
                    }
                    else
                    {
                        iptz = (IImagingControl)viService;
                    }
                }
                else
                {
                    iptz = (IImagingControl)viService;
                }
                if (iptz != null)
                {
                    ImagingFeatures features = iptz.SupportedImagingFeatures(source);
                    if (features != ImagingFeatures.None)
                    {
                        answer.AppendFormat("{0}", string.Format("<features source='{0}'>{1}</features>", source, features));
                    }

                    ImagingMoveOptions moveOptions = iptz.SupportedImagingMoveOptions(source);
                    if (moveOptions != ImagingMoveOptions.None)
                    {
                        answer.AppendFormat("{0}", string.Format("<moveoptions source='{0}'>{1}</moveoptions>", source, moveOptions));
                    }
                }
            }
            answer.AppendFormat("</imaging.features>");

            answer.AppendFormat("<additional.infos>");
            answer.AppendFormat("<param name='company'>{0}</param>", oem.value);
            // ProductCategory and ProductLine come from the system service; the other identity
            // values reuse the board data read above.
            answer.AppendFormat("<param name='productcategory'>{0}</param>", m_SystemService.ProductCategory);
            answer.AppendFormat("<param name='producttype'>{0}</param>", productType);
            answer.AppendFormat("<param name='productline'>{0}</param>", m_SystemService.ProductLine);
            answer.AppendFormat("<param name='model'>{0}</param>", model.value);
            answer.AppendFormat("<param name='firmwareversion'>{0}</param>", BoardInfoWrapper.GetFirmwareVersion().ToString());
            answer.AppendFormat("<param name='serialnum'>{0}</param>", serialNumber.value);
            
            // The network values are best-effort. If any access throws, for example when the
            // system service does not implement INetworkConfiguration, the error is logged at
            // verbose level and the values already appended stay. Example: a failing IPv4 lookup
            // keeps macaddress but drops ipaddressv4 and dhcpv4enabled.
            try
            {
                answer.AppendFormat("<param name='macaddress'>{0}</param>", m_SystemService.MacAddress);
                answer.AppendFormat("<param name='ipaddressv4'>{0}</param>", ((INetworkConfiguration)m_SystemService).IPv4Address);
                answer.AppendFormat("<param name='dhcpv4enabled'>{0}</param>", ((INetworkConfiguration)m_SystemService).DHCPv4Enabled);
            }
            catch(Exception ex)
            {
                m_Logger.Log(TraceModule.HttpService, TraceLevel.Verbose, "Discover error ex: {0}", ex.ToString());
            }

            // Both the plain and the secure API ports are reported, so a client can choose how to
            // connect.
            answer.AppendFormat("<param name='ionapiport'>{0}</param>", m_WebServer.ServerPort);
            answer.AppendFormat("<param name='ionapisecureport'>{0}</param>", m_WebServer.SslServerPort);
            answer.AppendFormat("<param name='videoinput.count'>{0}</param>", videoInputCount);
            // Video outputs and display outputs are summed into one count. Example: 1 video output
            // and 2 display outputs report 3.
            answer.AppendFormat("<param name='videooutput.count'>{0}</param>", BoardInfoWrapper.GetVideoOutputCount(boardCpu) + BoardInfoWrapper.GetDisplayOutputCount(boardCpu));
            answer.AppendFormat("<param name='audioinput.count'>{0}</param>", BoardInfoWrapper.GetAudioInputCount(boardCpu));
            answer.AppendFormat("<param name='audiooutput.count'>{0}</param>", BoardInfoWrapper.GetAudioOutputCount(boardCpu));
            answer.AppendFormat("<param name='serialport.count'>{0}</param>", BoardInfoWrapper.GetSerialPortCount(boardCpu));
            answer.AppendFormat("<param name='inputpin.count'>{0}</param>", BoardInfoWrapper.GetNbIoInputs(boardCpu));
            answer.AppendFormat("<param name='outputrelay.count'>{0}</param>", BoardInfoWrapper.GetNbIoOutputs(boardCpu));
            answer.AppendFormat("<param name='pwmoutput.count'>{0}</param>", BoardInfoWrapper.GetNbPwmOutputs(boardCpu));
            answer.AppendFormat("<param name='authenticationmethod'>{0}</param>", m_AccessControlService.AuthenticationMethod);
            answer.AppendFormat("<param name='securityinitialized'>{0}</param>", AccessControlService.IsSecurityInitialized);
            // The password rule is stored XML-encoded and is decoded with FromXml before
            // insertion. The hint is inserted as stored.
            var propDescription = smgr.GetPropertyDescription("security.passwordvalidationrule");
            answer.AppendFormat("<param name='passwordvalidationrule'>{0}</param>", System.Convert.ToString(propDescription.Value).FromXml());
            propDescription = smgr.GetPropertyDescription("security.passwordvalidationrulehint");
            answer.AppendFormat("<param name='passwordvalidationrulehint'>{0}</param>", System.Convert.ToString(propDescription.Value));
            propDescription = smgr.GetPropertyDescription("system.bootloaderversion");
            // A missing bootloader version property is reported as 0, so the bootloaderversion
            // element is not omitted.
            if (propDescription != null)
            {
                answer.AppendFormat("<param name='bootloaderversion'>{0}</param>", System.Convert.ToString(propDescription.Value));
            }
            else
            {
                answer.Append("<param name='bootloaderversion'>0</param>");
            }
            var oemHelper = OEMHelper.GetInstance();
            answer.AppendFormat("<param name='weblogo1'>{0}</param>", oemHelper.WebLogo1);
            answer.AppendFormat("<param name='weblogo2'>{0}</param>", oemHelper.WebLogo2);
            answer.AppendFormat("<param name='tabiconpng'>{0}</param>", oemHelper.TabIconPng);
            answer.AppendFormat("<param name='tabiconico'>{0}</param>", oemHelper.TabIconIco);

            // headerbarcolor appears only when an OEM override is active and it supplies a
            // non-empty colour.
            if (oemHelper.IsOEMOverrided)
            {
                if (!string.IsNullOrEmpty(oemHelper.WebHeaderBarColor))
                {
                    answer.AppendFormat("<param name='headerbarcolor'>{0}</param>", oemHelper.WebHeaderBarColor);
                }
            }
            answer.AppendFormat("</additional.infos>");

            return answer.ToString();
        }

        /// <summary>
        /// Returns, without a role check, the branding subset of Discover as bare param elements
        /// with no root. These are the OEM id, company, model, logos, theme and tab icons, plus
        /// headerbarcolor under the same override rule as Discover.
        /// </summary>
        public string DiscoverOem(Core.HttpContext context, HttpRequestArgs args)
        {
            BoardInfoString oem = new BoardInfoString();
            var oemId = BoardInfoWrapper.GetOemId();

            BoardInfoWrapper.GetOemName(ref oem);

            BoardInfoString model = new BoardInfoString();
            BoardInfoWrapper.GetProductName(ref model);

            // Information to send
            StringBuilder answer = new StringBuilder();
            answer.AppendFormat("<param name='oemid'>{0}</param>", oemId);
            answer.AppendFormat("<param name='company'>{0}</param>", oem.value);
            answer.AppendFormat("<param name='model'>{0}</param>", model.value);
            var oemHelper = OEMHelper.GetInstance();
            answer.AppendFormat("<param name='weblogo1'>{0}</param>", oemHelper.WebLogo1);
            answer.AppendFormat("<param name='weblogo2'>{0}</param>", oemHelper.WebLogo2);
            answer.AppendFormat("<param name='theme'>{0}</param>", oemHelper.WebTheme);
            answer.AppendFormat("<param name='tabiconpng'>{0}</param>", oemHelper.TabIconPng);
            answer.AppendFormat("<param name='tabiconico'>{0}</param>", oemHelper.TabIconIco);

            if (oemHelper.IsOEMOverrided)
            {
                if (!string.IsNullOrEmpty(oemHelper.WebHeaderBarColor))
                {
                    answer.AppendFormat("<param name='headerbarcolor'>{0}</param>", oemHelper.WebHeaderBarColor);
                }
            }
            
            return answer.ToString();
        }

        /// <summary>
        /// Asks the system service to reboot, with id and delay defaulting to 0 when absent;
        /// non-numeric values are rejected. How id and delay are interpreted is left to
        /// ISystemService.Reboot. The request is then recorded as a user access action that carries
        /// the caller's remote_addr header.
        /// </summary>
        public string Reboot(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);

            int id = 0;
            int delay = 0;

            if (args["id"] != null)
            {
                if (!int.TryParse(args["id"], out id))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            if (args["delay"] != null)
            {
                if (!int.TryParse(args["delay"], out delay))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            // The reboot is requested before the audit line is written, so the audit entry records
            // a reboot already initiated.
            m_SystemService.Reboot(id, delay, RebootInfo.HttpRequest);
            ((IUserAccessLogger)m_Logger).Log(TraceModule.HttpService, UserAccessAction.RebootInitiated, "HTTP : " + context.Request.Headers["remote_addr"]);
            return string.Empty;
        }

        /// <summary>
        /// Installs every uploaded file as firmware. Each file is copied into the private upload
        /// store and handed to FirmwareUpgrade, with sync taken from the query. Any failure,
        /// including a role or precondition failure, first broadcasts a firmware progress event
        /// with code -300 and percent 100 to HTTP subscribers, then the exception leaves.
        /// </summary>
        public string UpdateFirmware(Core.HttpContext context, HttpRequestArgs args)
        {
            var sync = false;
            var fromOnvif = false;

            try
            {
                // UltraAndroid boards require the System role; every other board type requires
                // Administrator.
                if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.LocalBoard) == BoardInfoBoardType.UltraAndroid)
                {
                    ValidateSecurity(args, IonRole.System);
                }
                else
                {
                    ValidateSecurity(args, IonRole.Administrator);
                }

                // A second upload while an upgrade is running is refused with
                // E_FIRMWARE_UPDATE_RUNNING.
                if (m_SystemService.FirmwareUpgradeInProgress())
                {
                    throw new IonException("E_FIRMWARE_UPDATE_RUNNING", 101);
                }

                // When the system service refuses the upgrade for the local endpoint, the reason
                // is inferred. A current cellular plan that disallows updates on this endpoint
                // gives E_BLOCKED_BY_DATAPLAN; anything else is reported as E_LOW_BATTERY.
                if (!m_SystemService.IsFirmwareUpgradeAllowed(context.Request.Headers["local_endpoint"]))
                {
                    var plan = CellularDataPlan.Current;
                    if (plan != null && plan.IsAllowedFirmwareUpdate(context.Request.Headers["local_endpoint"]) == false)
                    {
                        m_Logger.Log(TraceModule.HttpService, TraceLevel.Info, "Request for firmware update blocked on cellular.");
                        throw new IonException("E_BLOCKED_BY_DATAPLAN", 101);
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.HttpService, TraceLevel.Info, "Request for firmware update blocked - battery too low.");
                        throw new IonException("E_LOW_BATTERY", 101);
                    }
                }

                // sync and onvif are optional booleans, and present but unparsable values are
                // rejected.
                if (args["sync"] != null && !bool.TryParse(args["sync"], out sync))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                if (args["onvif"] != null && !bool.TryParse(args["onvif"], out fromOnvif))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                HttpForm form = context.Request.Form;
                String[] fileFields = form.GetFiles();

                // With no uploaded files nothing is installed, and the method returns an empty
                // body without error.
                if (fileFields != null)
                {
                    foreach (var fileField in fileFields)
                    {
                        using (var file = form.GetFile(fileField))
                        {
                            // CopyTo returns the path of the copy in the upload store, which
                            // FirmwareUpgrade consumes. The using block disposes the uploaded file
                            // afterwards.
                            string fileFullPath = file.CopyTo(m_privateUploadStore);

                            m_SystemService.FirmwareUpgrade(fileFullPath, sync);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_Logger.Log(TraceModule.HttpService, TraceLevel.Error, "Error processing a UpdateFirmware: " + ex.Message + " Inner Exception: " + (ex.InnerException != null ? ex.InnerException.Message : "") + ex.StackTrace);
                var errorMessage = "<progress code='-300' percent='100'><message>Unexpected error while installing the new firmware.</message></progress>";
                var args1 = new EventManagerArgs("HttpSystemService");

                HttpEventManager.GetInstance().SendEvent("System/FirmwareUpgradeProgress", "firmwareupgradeprogress", errorMessage, args1);

                // fromOnvif is true only if the onvif flag was parsed before the failure. A
                // failure raised earlier, such as the role check, is rethrown as it is.
                if (fromOnvif)
                {
                    throw new OnvifFirmwareUpdateException();
                }
                throw;
            }

            return string.Empty;
        }

        /// <summary>
        /// Requires the Administrator role. Each uploaded file is passed directly to UpdatePlugIn
        /// and disposed once that call returns. Failures are logged with the stack trace and
        /// rethrown.
        /// </summary>
        public string UpdatePlugIn(Core.HttpContext context, HttpRequestArgs args)
        {
            try
            {
                ValidateSecurity(args, IonRole.Administrator);

                HttpForm form = context.Request.Form;
                String[] fileFields = form.GetFiles();

                if (fileFields != null)
                {
                    foreach (var fileField in fileFields)
                    {
                        using (var file = form.GetFile(fileField))
                        {
                            m_SystemService.UpdatePlugIn(file);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_Logger.Log(TraceModule.HttpService, TraceLevel.Error, "Error processing a UpdatePlugIn: " + ex.Message + " Inner Exception: " + (ex.InnerException != null ? ex.InnerException.Message : "") + ex.StackTrace);
                throw;
            }

            return string.Empty;
        }

        /// <summary>
        /// Switches identification on or off for a duration. state goes through ValidateToken and
        /// must be on or off, ignoring case; duration is optional.
        /// </summary>
        public string Identify(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);
            ValidateToken("state", args);
            
            // -1 stands for no duration given and is replaced below by the board default.
            int duration = -1;
            string enabled = args["state"];

            if (args["duration"] != null)
            {
                if (!int.TryParse(args["duration"], out duration))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            if (enabled != null)
            {
                if (string.Compare(enabled, "on", true) != 0 && string.Compare(enabled, "off", true) != 0)
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                bool bEnabled;

                if (enabled == "on")
                {
                    bEnabled = true;
                }
                else
                {
                    bEnabled = false;
                }

                // Cap duration
                if (duration < 0)
                {
                    // Negative or absent durations take a board default: 30 on UltraAndroid and
                    // 120 elsewhere. Values above 6000 are clamped. Example: duration=9000 becomes
                    // 6000, while duration=45 is kept.
                    if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.LocalBoard) == BoardInfoBoardType.UltraAndroid)
                    {
                        duration = 30;
                    }
                    else
                    {
                        duration = 120;
                    }
                }
                else if (duration > 6000)
                {
                    duration = 6000;
                }

                // The cast to uint stays in range because duration lies between 0 and 6000 by this
                // point.
                m_SystemService.Identify(bEnabled, (uint)duration);
            }
            else
            {
                throw new System.Exception();
            }

            return string.Empty;
        }

        /// <summary>
        /// Reports board running states from GetBoardStatus. With an id greater than 0, only the
        /// first list entry is reported, under that id. Otherwise boards are numbered from 1 in
        /// list order. Example: no id and the list [true, false] give board 1 started and board 2
        /// stopped. A null or empty list gives an empty string.
        /// </summary>
        public string BoardStatus(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);
            // -1 is passed to GetBoardStatus when no id is supplied. An explicit id=0 also takes
            // the numbered-list path.
            int id = -1;

            StringBuilder answer = new StringBuilder();

            if (args["id"] != null)
            {
                if (!int.TryParse(args["id"], out id))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            List<bool> statuslist = m_SystemService.GetBoardStatus(id);
            if (statuslist != null && statuslist.Count > 0)
            {
                if (id > 0)
                {
                    answer.AppendFormat("<board id='{0}'>{1}</board>", id, statuslist[0] ? "started" : "stopped");
                }
                else
                {
                    for (int i = 0; i < statuslist.Count; i++)
                    {
                        answer.AppendFormat("<board id='{0}'>{1}</board>", (i + 1), statuslist[i] ? "started" : "stopped");
                    }
                }

                return answer.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Generates system information for one or more sources, optionally compressed. The work
        /// runs under the base class's m_LockService, so concurrent requests do not clear or
        /// overwrite each other's output in the shared sysinfo store. A requested reset clears
        /// persistent information after the lock is released.
        /// </summary>
        public string SysInfo(Core.HttpContext context, HttpRequestArgs args)
        {
            var compressed = true;
            var reset = false;
            string output = null;
            var infoType = SystemInfoType.all;

            lock (m_LockService)
            {
                var source = new List<string>();
                string[] categories = null;
                string[] filters = null;

                // source is a comma list with empty items dropped; when absent it defaults to 0:0.
                if (args["source"] != null)
                {
                    source.AddRange(args["source"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                }
                else
                {
                    source.Add("0:0");
                }

                // The role check is skipped only when the request names the single source 64:0.
                // Any other list, such as 64:0,0:0, requires Administrator.
                if (!(source.Count == 1 && source[0] == "64:0"))
                {
                    ValidateSecurity(args, IonRole.Administrator);
                }

                // The request is refused when a cellular data plan disallows sysinfo for the local
                // endpoint.
                var plan = CellularDataPlan.Current;
                if (plan != null)
                {
                    if (plan.IsAllowedSysInfo(context.Request.Headers["local_endpoint"]) == false)
                    {
                        m_Logger.Log(TraceModule.HttpService, TraceLevel.Info, "Request for SysInfo blocked on cellular.");
                        throw new IonException("E_BLOCKED_BY_DATAPLAN", 101);
                    }
                }

                if (args["category"] != null)
                {
                    categories = args["category"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }

                if (args["filter"] != null)
                {
                    filters = args["filter"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }

                // compressed defaults to true and reset to false; unparsable values are rejected.
                if (args["compressed"] != null)
                {
                    if (!bool.TryParse(args["compressed"], out compressed))
                    {
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }
                }

                if (args["reset"] != null)
                {
                    if (!bool.TryParse(args["reset"], out reset))
                    {
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }
                }

                // Before a compressed run, every top-level file in the sysinfo store is deleted,
                // leaving room for the archive about to be produced.
                if (compressed)
                {
                    string[] files = Directory.GetFiles(m_SysInfoStore, "*");
                    if (files != null && files.Length > 0)
                    {
                        foreach (string path in files)
                        {
                            File.Delete(path);
                        }
                    }
                }

                // The response format is set only when output is non-empty: a compressed file for
                // compressed runs, text XML otherwise. With empty output the default format is
                // kept.
                if (!string.IsNullOrEmpty(output = m_SystemService.GenerateSysinfo(source, categories, filters, compressed, m_SysInfoStore)))
                {
                    if (compressed)
                    {
                        args.ResponseFormat = ResponseFormat.compressedfile;
                    }
                    else
                    {
                        args.ResponseFormat = ResponseFormat.textxml;
                    }
                }
            }

            // The reset runs whether or not generation produced output, and it uses
            // SystemInfoType.all.
            if (reset)
            {
                m_SystemService.ResetPersistentSystemInfo(infoType);
            }

            if (output != null)
            {
                return output;
            }

            return string.Empty;
        }

        /// <summary>
        /// Copies the current audit log into the export store under a timestamped name and returns
        /// the copy's path with the filexml format, so the reply carries that file. A missing or
        /// empty audit path fails with E_REQUEST_FAILED.
        /// </summary>
        public string DownloadAuditLog(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);

            var auditlog = Troubleshooting.GetInstance().GetAudit(AuditFilter.all, m_SystemService.DeviceName);

            if (string.IsNullOrEmpty(auditlog) || !File.Exists(auditlog))
            {
                throw new IonException("E_REQUEST_FAILED", 101);
            }

            var invalidFilenameChars = Path.GetInvalidFileNameChars();
            // Characters that are invalid in file names are removed by splitting on them and
            // rejoining, and a null device name becomes device. Example: cam/01 becomes cam01.
            var deviceName = string.Concat((m_SystemService.DeviceName ?? "device").Split(invalidFilenameChars));

            // The UTC timestamp has one-second resolution. A second request within the same second
            // overwrites the earlier copy, because Copy is called with overwrite set to true.
            var destauditlog = Path.Combine(m_ExportStore, string.Format("auditlog_{0}_{1}.xml", deviceName, DateTime.UtcNow.ToString("yyyyMMddHHmmss")));
            File.Copy(auditlog, destauditlog, true);

            args.ResponseFormat = ResponseFormat.filexml;

            return destauditlog;
        }


        /// <summary>
        /// Queries recorded events either by an XPath expression or by topic and date range. When
        /// xpath is given it takes precedence, and topic and dates are ignored. Without an event
        /// recorder the request is rejected.
        /// </summary>
        public string QueryEvents(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);
            // The defaults cover the full time range and the topic *, so a request without filters
            // asks the recorder for everything.
            var start = System.DateTime.MinValue;
            var end = System.DateTime.MaxValue;
            string topic = "*";
            string xpath = null;

            if (m_EventRecorder == null)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            if (args["startdate"] != null)
            {
                // Accepted forms are timestamps at millisecond or second precision with an
                // optional trailing Z, or a bare date. Values without a zone are read as UTC. A
                // value in any other form makes ParseExact throw FormatException rather than an
                // IonException.
                start = DateTime.ParseExact(args["startdate"], new string[] { "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.fffZ", "yyyy-MM-ddTHH:mm:ss.fff'Z'", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" }, null, System.Globalization.DateTimeStyles.AssumeUniversal).ToUniversalTime();
            }

            if (args["enddate"] != null)
            {
                end = DateTime.ParseExact(args["enddate"], new string[] { "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.fffZ", "yyyy-MM-ddTHH:mm:ss.fff'Z'", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" }, null, System.Globalization.DateTimeStyles.AssumeUniversal).ToUniversalTime();
            }

            if (args["topic"] != null)
            {
                topic = args["topic"];
            }

            if (args["xpath"] != null)
            {
                xpath = args["xpath"];
            }

            string output;
            if (xpath != null)
            {
                output = ((IEventRecorderService)m_EventRecorder).Query(xpath);
            }
            else
            {
                output = ((IEventRecorderService)m_EventRecorder).Query(topic, start, end);
            }

            args.ResponseFormat = ResponseFormat.persisttextxml;

            return output;
        }

        /// <summary>
        /// Requires the Administrator role. Each uploaded file is copied to the upload store and
        /// installed as a licensing package. A rejected package fails with E_INVALID_LICENSE and
        /// status 403, and each accepted one schedules a delayed reboot with the argument 1000.
        /// Errors are logged and rethrown.
        /// </summary>
        public string LicensingPackage(Core.HttpContext context, HttpRequestArgs args)
        {
            try
            {
                ValidateSecurity(args, IonRole.Administrator);

                HttpForm form = context.Request.Form;
                string[] list = form.GetFiles();

                if (list != null)
                {
                    foreach (var objId in list)
                    {
                        using (var file = form.GetFile(objId))
                        {
                            string fileFullPath = file.CopyTo(m_privateUploadStore);

                            if (LicenseManager.GetInstance().SetLicensingPackage(fileFullPath) == false)
                            {
                                throw new IonException("E_INVALID_LICENSE", 403);
                            }

                            // The reboot is scheduled inside the loop, once per accepted file,
                            // before any remaining files are processed.
                            SystemReboot.DelayedReboot(1000, RebootInfo.Unknown);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.HttpService, "E_INVALID_LICENSE", e);
                throw;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the license options as text XML, or an empty string when the manager returns
        /// null.
        /// </summary>
        public string LicenseOptions(Core.HttpContext context, HttpRequestArgs args)
        {
            try
            {
                ValidateSecurity(args, IonRole.User);

                args.ResponseFormat = ResponseFormat.textxml;

                string output;
                if ((output = LicenseManager.GetInstance().GetLicenseOptions()) != null)
                    return output;
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.HttpService, "E_INVALID_LICENSE", e);
                throw;
            }

            return string.Empty;
        }

        /// <summary>
        /// For a User, returns the product definition followed by a line break, or an empty string
        /// when no product is defined.
        /// </summary>
        public string ProductDefinition(Core.HttpContext context, HttpRequestArgs args)
        {
            StringBuilder answer = new StringBuilder();

            try
            {
                ValidateSecurity(args, IonRole.User);

                IProductManager productManager = ProductManager.GetInstance();

                if(productManager.IsProductDefined)
                {
                    answer.AppendLine(productManager.GetProductDefinition());
                }
            }
            catch
            {
                throw;
            }

            return answer.ToString();
        }

        /// <summary>
        /// Applies feature enable flags from an XML payload of
        /// system.ion/updateproductdefinition/feature elements, each with id and enabled
        /// attributes. Every feature is validated before any is changed, so one bad element leaves
        /// the definition untouched. Changed features are applied together with their dependents
        /// and persisted, and a reboot follows outside emulators.
        /// </summary>
        public string UpdateProductDefinition(Core.HttpContext context, HttpRequestArgs args)
        {
            try
            {
                ValidateSecurity(args, IonRole.Administrator);
                
                // IF the batch update failed, nothing will be effectively set
                IProductManager pmanager = ProductManager.GetInstance();
                // Holds only the features whose requested state differs from the current one,
                // keyed by id.
                Dictionary<string, bool> updates = new Dictionary<string, bool>();
                var restart = false;

                // XDocument.Parse throws on a null or malformed payload, and that exception
                // propagates unchanged.
                foreach (var feature in XDocument.Parse(args.Payload).Descendants("system.ion").Descendants("updateproductdefinition").Descendants("feature").Select((res) => { return res; }))
                {
                    var attr = feature.Attribute("id");

                    if (attr == null)
                    {
                        m_Logger.Log(TraceModule.Service, TraceLevel.Info, "'id' attribute not found in feature node {0}", feature.ToString());
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    string id = attr.Value;

                    // An id unknown to the current product is rejected before its enabled
                    // attribute is read.
                    if (pmanager.IsFeaturePresent(id) == false)
                    {
                        m_Logger.Log(TraceModule.Service, TraceLevel.Info, "Feature {0} not found for current product", id);
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    bool enabled;
                    attr = feature.Attribute("enabled");

                    if (attr == null)
                    {
                        m_Logger.Log(TraceModule.Service, TraceLevel.Info, "'enabled' attribute not found in feature node {0}", feature.ToString());
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    string flag = attr.Value;

                    // enabled must parse as a boolean, that is true or false ignoring case.
                    if (bool.TryParse(flag, out enabled) == false)
                    {
                        m_Logger.Log(TraceModule.Service, TraceLevel.Info, "'enabled' attribute not set to a correct value ('{0}')", flag);
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    // Duplicates are checked against queued changes only. A repeated id is
                    // rejected when its first occurrence changed state. A repeat of a feature
                    // whose requested state already matches the current one is not in the
                    // dictionary and passes.
                    if (updates.ContainsKey(id))
                    {
                        m_Logger.Log(TraceModule.Service, TraceLevel.Info, "Feature {0} previously defined", id);
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    var pdf = pmanager.GetFeature(id);
                    // Requests that match the current state are dropped here. Example: a feature
                    // that is enabled now and is requested with enabled=true adds nothing. A
                    // payload made only of such features changes nothing and triggers no reboot.
                    if(enabled != pdf.Enable)
                    {
                        updates.Add(id, enabled);
                        restart = true;
                    }
                }

                foreach (var pair in updates)
                {
                    var pdf = pmanager.GetFeature(pair.Key);
                    try
                    {
                        // A failure to set Enable is swallowed, and the feature's dependents are
                        // still enabled or disabled afterwards.
                        pdf.Enable = pair.Value;
                    }
                    catch
                    {
                    }
                    // The product manager disables a feature's dependents when the feature is
                    // disabled and enables them when it is enabled.
                    if (pair.Value == false)
                    {
                        pmanager.DisableDependentFeatures(pair.Key);
                    }
                    else
                    {
                        pmanager.EnableDependentFeatures(pair.Key);
                    }
                }

                if (updates.Count > 0)
                {
                    // The definition is persisted only when at least one feature changed.
                    pmanager.Persist();

                    if (restart)
                    {
                        // The reboot uses board id -1 and a 2000 delay. It is skipped on emulator
                        // configurations and on UltraLinuxEmulator boards.
                        if (ConfigurationSettings.GetInstance().IsEmulator == false && BoardInfoWrapper.GetBoardType(BoardInfoBoard.LocalBoard) != BoardInfoBoardType.UltraLinuxEmulator)
                        {
                            m_SystemService.Reboot(-1, 2000, RebootInfo.ProductDefinitionChanged);
                        }
                        Console.WriteLine("Reboot system");
                    }
                }
            }
            catch
            {
                throw;
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks a recorder storage drive, optionally repairing it, and answers success or failure
        /// as text. Every exception, including a failed role check, is logged and reported as
        /// failure rather than as an error response.
        /// </summary>
        public string CheckRecorderStorage(Core.HttpContext context, HttpRequestArgs args)
        {
            var result = "failure";
            try
            {
                ValidateSecurity(args, IonRole.Administrator);
                var storageDrive = args["storage"] ?? string.Empty;
                // repair defaults to False, and a value that Convert.ToBoolean cannot parse throws
                // and so yields failure. storage defaults to an empty string.
                var doFix = args["repair"] ?? bool.FalseString;
                // success means the storage manager's check returned true.
                var isowner = StorageManager.GetInstance().CheckRecorderStorage(storageDrive, Convert.ToBoolean(doFix));
                if(isowner)
                {
                    result = "success";
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Service, ex);
            }

            return result;
        }

        /// <summary>
        /// Cleans a recorder storage drive with both flags false and answers success or failure. As
        /// in CheckRecorderStorage, exceptions are logged and become failure.
        /// </summary>
        public string CleanRecorderStorage(Core.HttpContext context, HttpRequestArgs args)
        {
            var result = "failure";
            try
            {
                ValidateSecurity(args, IonRole.Administrator);
                var storageDrive = args["storage"] ?? string.Empty;
                var iscleaned = StorageManager.GetInstance().CleanRecorderStorage(storageDrive, false, false);
                if (iscleaned)
                {
                    result = "success";
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Service, ex);
            }

            return result;
        }

        /// <summary>
        /// Lists storage devices as one Storage element each. Type is always present; ModelNumber,
        /// SerialNumber and FwVersion appear only when non-null. A null list gives an empty string,
        /// and an empty list gives an empty StorageInformations element.
        /// </summary>
        public string StorageInformationsQuery(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);

            var output = string.Empty;
            var storageInfosList = StorageManager.GetInstance().GetStorageInformations();
            if (storageInfosList != null)
            {
                var xElement = new XElement("StorageInformations");
                foreach (var storageInfos in storageInfosList)
                {
                    var storageNode = new XElement("Storage", new XAttribute("Type", storageInfos.StorageType));

                    if (storageInfos.ModelNumber != null)
                    {
                        storageNode.Add(new XAttribute("ModelNumber", storageInfos.ModelNumber));
                    }
                    if (storageInfos.SerialNumber != null)
                    {
                        storageNode.Add(new XAttribute("SerialNumber", storageInfos.SerialNumber));
                    }

                    if (storageInfos.FwVersion != null)
                    {
                        storageNode.Add(new XAttribute("FwVersion", storageInfos.FwVersion));
                    }

                    xElement.Add(storageNode);
                }
                output = xElement.ToString();
            }

            return output;
        }

        /// <summary>
        /// Starts an asynchronous network discovery and returns at once. Each unit found is pushed
        /// to event subscribers by OnUnitDiscovery as a Devices/Discovered event. protocol and
        /// filter go through ValidateToken.
        /// </summary>
        public string DiscoverDevices(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);

            ValidateToken("protocol", args);
            ValidateToken("filter", args);

            // The default timeout is 10 minutes, given in seconds. It is multiplied by 1000 when
            // discovery starts. Example: timeout=30 passes 30000.
            var timeout = 10 * 60;
            var filter = args["filter"];

            if (args["timeout"] != null)
            {
                if (!int.TryParse(args["timeout"], out timeout))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            var protocols = UnitDiscoveryProtocol.Default;
            // The protocol value must parse as UnitDiscoveryProtocol. On success, EnumTryParse
            // replaces the Default initial value.
            if (!EnumUtil.EnumTryParse(args["protocol"], out protocols))
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            if (m_UnitDiscovery == null)
            {
                m_UnitDiscovery = new UnitDiscovery();
                m_UnitDiscovery.OnUnitDiscovery += OnUnitDiscovery;
            }

            // One shared UnitDiscovery instance serves every request, and ForceResetOnDiscover is
            // passed on each start.
            m_UnitDiscovery.StartDiscoverDevices(protocols, filter, timeout*1000, UnitDiscoveryFlags.ForceResetOnDiscover); // seconds

            return string.Empty;
        }

        /// <summary>
        /// Formats one discovered unit as a device element with protocols, IP, API port, model and
        /// name. It is sent to HTTP subscribers under Devices/Discovered with the devicediscovered
        /// event name.
        /// </summary>
        private void OnUnitDiscovery(UnitDiscovery instance, IDeviceInformation unit)
        {
            var answer = $"<device protocols='{unit.DiscoveryProtocols}' ip='{unit.IpAddress.ToString()}' port='{unit.ApiPort}' model='{unit.Model}' name='{unit.Name}'/>";

            HttpEventManager.GetInstance().SendEvent("Devices/Discovered", "devicediscovered", answer, new EventManagerArgs("system"));
        }

        /// <summary>
        /// Probes one device for its streaming capabilities, using credentials from the payload,
        /// and returns a device element with its profiles. The host resolves to its first IPv4
        /// address. A secure attempt that yields nothing is retried without security. Capability
        /// errors map to specific IonException codes. Any failure or empty result waits 500 ms
        /// before leaving.
        /// </summary>
        public string DiscoverDeviceCapabilities(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);

            ValidateToken("protocol", args);
            ValidateToken("port", args);

            // ipaddress is read first and host is the fallback, so ipaddress wins when both are
            // present.
            var host = args["ipaddress"] ?? args["host"]; // support both for a little while.
            string ipAddress = null;

            if (string.IsNullOrEmpty(host))
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            try
            {
                try
                {
                    // A literal IPv4 address resolves to itself. For names, the first InterNetwork
                    // address is taken and IPv6 results are passed over.
                    var addresses = Dns.GetHostAddresses(host);
                    if (addresses != null)
                    {
                        foreach (var address in addresses)
                        {
                            if (address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                ipAddress = address.ToString();
                                break;
                            }
                        }
                    }

                    if (ipAddress == null)
                    {
                        // Host was not resolved to an IPv4 address ( IPv6 not supported in discovery )
                        throw new IonException("E_DNS_ERROR", 101);
                    }
                }
                catch(IonException)
                {
                    // Rethrowing IonException keeps E_DNS_ERROR from the no-IPv4 case. Any other
                    // resolution error is mapped to E_DNS_ERROR below.
                    throw;
                }
                catch
                {
                    throw new IonException("E_DNS_ERROR", 101);
                }

                var payload = args.Payload;
                // An empty payload leaves discovery null, and the credential check below then
                // fails. Otherwise every system.ion/discovery element is read.
                var discovery = (string.IsNullOrEmpty(payload)) ? null : XDocument.Parse(args.Payload).Descendants("system.ion").Descendants("discovery").Select((res) => { return res; });

                string username = null;
                string password = null;

                if (discovery != null)
                {
                    // When there are several discovery elements, later values overwrite earlier
                    // ones.
                    foreach (var credentials in discovery)
                    {
                        if (credentials.Element("username") != null)
                        {
                            username = credentials.Element("username").Value;
                        }

                        if (credentials.Element("password") != null)
                        {
                            // The password arrives base64-encoded and is decoded as UTF-8. Invalid
                            // base64 throws FormatException, which is rethrown after the 500 ms
                            // pause.
                            password = Encoding.UTF8.GetString(Convert.FromBase64String(credentials.Element("password").Value));
                        }
                    }
                }

                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                int port = 0;

                if (int.TryParse(args["port"], out port) == false)
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                if (IPAddress.TryParse(ipAddress, out var ip) == false)
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                var protocols = UnitDiscoveryProtocol.Default;
                if (!EnumUtil.EnumTryParse(args["protocol"], out protocols))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }

                // Port 80 means plain HTTP, and every other port is tried secure first. Example:
                // port 443 tries secure, then plain if no device comes back; port 80 tries plain
                // once.
                bool secure = port != 80;

                if (m_UnitDiscovery == null)
                {
                    m_UnitDiscovery = new UnitDiscovery();
                    m_UnitDiscovery.OnUnitDiscovery += OnUnitDiscovery;
                }

                var device = m_UnitDiscovery.DiscoverDeviceCapabilities(protocols, username, password, ipAddress, port, secure);

                if (device == null && secure)
                {
                    device = m_UnitDiscovery.DiscoverDeviceCapabilities(protocols, username, password, ipAddress, port, false);
                }

                // A device returned with an error code is turned into the matching IonException.
                // InternalError and any unlisted code both give E_UNKNOWN_ERROR.
                if (device != null && device.DiscoveryError != DeviceCapabilityError.Success)
                {
                    switch (device.DiscoveryError)
                    {
                        case DeviceCapabilityError.UpdateError:
                            {
                                throw new IonException("E_ONVIF_DISCOVERY_ERROR", 101);
                            }

                        case DeviceCapabilityError.DeviceEndpointNotReachable:
                            {
                                throw new IonException("E_ENDPOINT_NOT_REACHABLE", 101);
                            }

                        case DeviceCapabilityError.AuthenticationError:
                            {
                                throw new IonException("E_BAD_CREDENTIALS", 101);
                            }

                        case DeviceCapabilityError.DnsError:
                            {
                                throw new IonException("E_DNS_ERROR", 101);
                            }

                        case DeviceCapabilityError.InternalError:
                            {
                                throw new IonException("E_UNKNOWN_ERROR", 101);
                            }

                        default:
                            {
                                throw new IonException("E_UNKNOWN_ERROR", 101);
                            }
                    }
                }

                if (device != null)
                {
                    var answer = new StringBuilder();

                    // support.rtsp.http is true when any profile has a non-empty RTSP-over-HTTP
                    // URI.
                    var supportRTSPProfile = device.Profiles.Any(x => !string.IsNullOrEmpty(x.RtspHttpStreamingUri));

                    answer.AppendFormat($"<device protocols='{device.DeviceProtocols}' ip='{device.IpAddress}' port='{device.ApiPort}' model='{device.Model}' support.multicast='{device.SupportMulticast}' support.rtsp.tcp='{device.SupportRTSPOverTCP}' support.rtsp.http='{supportRTSPProfile}' name='{device.Name}'>");
                    answer.AppendLine();

                    if (device.Profiles.Count > 0)
                    {
                        answer.AppendLine("<streaming.profiles>");
                        foreach (var profile in device.Profiles.Cast<DiscoveryProfile>())
                        {
                            // sourceconfig.name falls back to the source configuration token when
                            // the name is empty.
                            answer.Append($"<profile name='{profile.Name}' token='{profile.Token}' sourceconfig.name='{(string.IsNullOrEmpty(profile.SourceConfigurationName) ? profile.SourceConfigurationToken : profile.SourceConfigurationName)}' sourceconfig.token='{profile.SourceConfigurationToken}'");
                            answer.Append($" source.index='{profile.SourceIndex}' source.token='{profile.SourceToken}' encoderconfig.name='{profile.EncoderConfigurationName}' encoderconfig.token='{profile.EncoderConfigurationToken}'");
                            answer.Append($" bitrate='{profile.Bitrate}' framerate='{profile.Framerate}' resolution='{profile.Resolution}' video.encoding='{profile.VideoEncoding}'");
                            answer.Append($" ptz.token='{profile.PtzToken}' ptz.continuouspantilt='{profile.PtzContinuousPanTilt}' ptz.continuouszoom='{profile.PtzContinuousZoom}' ptz.absolutezoom='{profile.PtzAbsoluteZoom}' ptz.absolutepantilt='{profile.PtzAbsolutePanTilt}'");
                            answer.Append($" ptz.relativepantilt='{profile.PtzRelativePanTilt}' ptz.relativezoom='{profile.PtzRelativeZoom}' ptz.maximumpresets='{profile.PtzMaximumPresets}' ptz.homesupported='{profile.PtzHomeSupported}' ptz.nodetoken='{profile.PtzNodeToken}'");
                            // Auxiliary commands are listed after a leading none. Example:
                            // commands [a, b] give none,a,b, and null gives none.
                            answer.Append($" ptz.auxiliarycommands='none{string.Concat((profile.PtzAuxiliaryCommands ?? new string[] { }).Select(s => $",{s}"))}'");
                            answer.Append(">");
                            answer.AppendLine();

                            // URIs go into CDATA sections, and null optional URIs become empty
                            // sections.
                            answer.AppendFormat($"<streaming.uri><![CDATA[{profile.StreamingUri}]]></streaming.uri>{Environment.NewLine}");
                            answer.AppendFormat($"<rtsp.http.streaming.uri><![CDATA[{profile.RtspHttpStreamingUri ?? string.Empty}]]></rtsp.http.streaming.uri>{Environment.NewLine}");
                            answer.AppendFormat($"<rtsp.multicast.streaming.uri><![CDATA[{profile.RtspMulticastStreamingUri ?? string.Empty}]]></rtsp.multicast.streaming.uri>{Environment.NewLine}");
                            answer.AppendFormat($"<rtsp.tcp.streaming.uri><![CDATA[{profile.RtspTcpStreamingUri ?? string.Empty}]]></rtsp.tcp.streaming.uri>{Environment.NewLine}");
                            answer.AppendFormat($"<jpeg.uri><![CDATA[{profile.JpegUri ?? string.Empty}]]></jpeg.uri>{Environment.NewLine}");
                            answer.AppendLine("</profile>");
                        }
                        answer.AppendLine("</streaming.profiles>");
                    }

                    answer.Append("</device>");

                    return answer.ToString();
                }
                else
                {
                    // Some cameras stop responding once their connection limit is hit, sleeping attempts to free the device
                    System.Threading.Thread.Sleep(500);
                }
            }
            catch (System.Exception)
            {
                // Some cameras stop responding once their connection limit is hit, sleeping attempts to free the device
                System.Threading.Thread.Sleep(500);

                throw;
            }

            // Reached only when neither attempt returned a device, after the 500 ms pause.
            throw new IonException("E_COMMUNICATION_ERROR", 101);
        }

        /// <summary>
        /// Asks the system service to synchronise its time now. When a System/TimeSynchronized
        /// event is fired, OnEventFired forwards it with the current UTC time.
        /// </summary>
        public string TriggerNtpSynchronization(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);
            if(m_SystemService != null)
            {
                m_SystemService.TriggerNtpSynchronization();
            }

            return string.Empty;
        }

        /// <summary>
        /// No role is checked. The handler only emits a System/IdentifyDisplays event with no
        /// payload to HTTP subscribers.
        /// </summary>
        public string IdentifyDisplays(Core.HttpContext context, HttpRequestArgs args)
        {
            // Relay to the UI, not modifying any state of the device
            var eventArgs = new EventManagerArgs("system");
            HttpEventManager.GetInstance().SendEvent("System/IdentifyDisplays", "identifydisplays", null, eventArgs);

            return string.Empty;
        }

        /// <summary>
        /// Calibrates the named sensor and returns a calibrationresult element. Example:
        /// sensor=accel with a true result gives sensor='accel' and result='success'. Role and
        /// token failures propagate as they are, while any error during calibration is reported as
        /// E_REQUEST_INVALID_QUERYSTRING.
        /// </summary>
        public string CalibrateSensoryDevice(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);
            ValidateToken("sensor", args);

            try
            {
                var success = m_SystemService.CalibrateSensor(args["sensor"]);

                return new XElement("calibrationresult",
                    new XAttribute("sensor", args["sensor"]),
                    new XAttribute("result", success ? "success" : "fail")
                ).ToString();
            }

            catch
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }
        }

        /// <summary>
        /// Returns profiler statistics as XML for the comma-separated sections given, or passes
        /// null when section is absent. Any failure becomes E_REQUEST_INVALID_QUERYSTRING.
        /// </summary>
        public string ProfilerStat(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);

            try
            {
                var sectionParam = args["section"];

                if (sectionParam != null)
                {
                    return ProfilerHelper.ToXml(sectionParam.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList());
                }
                else
                {
                    return ProfilerHelper.ToXml(null);
                }
            }
            catch
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }
        }

        /// <summary>
        /// Drives the render-useless feature through cmd, which is arm, trigger, initiaterecover,
        /// recover or dearm, compared ignoring case. The reply is an element named after cmd as
        /// sent, holding result, plus challenge and signature after a successful initiaterecover.
        /// Every exception inside the try, including the SSL check and body parsing errors, is
        /// reported as E_REQUEST_INVALID_QUERYSTRING.
        /// </summary>
        public string RenderUseless(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);

            ValidateToken("cmd", args);

            try
            {
                var operation = args["cmd"];

                var extra = new List<XElement>();

                if (!string.IsNullOrEmpty(operation))
                {
                    bool success = false;

                    if (string.Compare(operation, "arm", true) == 0)
                    {
                        // The request body must be XML with a password element. If the element is
                        // missing, FirstOrDefault returns null and the Value access throws. The
                        // body is read before the transport check below.
                        var password = XDocument.Load(context.Request.Body).Descendants("password").FirstOrDefault().Value;

                        // Arming requires the response to go over the SSL stream. On a plain
                        // connection a SecurityException is raised, which the outer catch
                        // converts.
                        if (!(context.Response.ResponseStream is HttpServer.HttpSslStream))
                        {
                            throw new System.Security.SecurityException(StringTable.Load("E_NOT_AUTHORIZED"));
                        }

                        success = m_SystemService.RenderUselessArm(password);
                    }

                    else if (string.Compare(operation, "trigger", true) == 0)
                    {
                        success = m_SystemService.RenderUselessTrigger();
                    }

                    else if (string.Compare(operation, "initiaterecover", true) == 0)
                    {
                        string challenge;
                        string signature;

                        // challenge and signature are added to the reply only when initiation
                        // succeeds.
                        success = m_SystemService.RenderUselessInitiateRecover(out challenge, out signature);

                        if (success)
                        {
                            extra.Add(new XElement("challenge", challenge));
                            extra.Add(new XElement("signature", signature));
                        }
                    }

                    else if (string.Compare(operation, "recover", true) == 0)
                    {
                        // Recovery reads publickey, iv and password from a single XML body.
                        var doc = XDocument.Load(context.Request.Body);
                        var publicKey = doc.Descendants("publickey").FirstOrDefault().Value;
                        var iv = doc.Descendants("iv").FirstOrDefault().Value;
                        var password = doc.Descendants("password").FirstOrDefault().Value;

                        success = m_SystemService.RenderUselessRecover(publicKey, iv, password);
                    }

                    else if (string.Compare(operation, "dearm", true) == 0)
                    {
                        success = m_SystemService.RenderUselessDearm();
                    }

                    else
                    {
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }

                    // Example: cmd=Trigger with success gives
                    // <Trigger><result>success</result></Trigger>, keeping the client's casing.
                    return new XElement(operation,
                        new XElement("result", success ? "success" : "fail"),
                        extra
                        ).ToString();
                }
                else
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }
            catch
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }
        }

        /// <summary>
        /// Returns True when the caller passes the Administrator check. A failing check throws, so
        /// this handler has no False answer.
        /// </summary>
        public string ValidateProduction(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);
            return bool.TrueString;
        }

        /// <summary>
        /// Returns True only when a body camera service exists and ForceOffload reports success. A
        /// missing service or a false result gives False.
        /// </summary>
        public string ForceOffload(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);
            var service = m_BodyCamService as IBodyCamService;
            if(service?.ForceOffload() == true)
                return bool.TrueString;

            return bool.FalseString;
        }

        /// <summary>
        /// Deletes metadata archive entries for one provider within a date range. provider,
        /// startdate and enddate go through ValidateToken, and the dates use the same forms as
        /// QueryEvents. Entries are found through the recorder index singleton and removed one at a
        /// time.
        /// </summary>
        public string RemoveMetadata(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);

            ValidateToken("provider", args);
            ValidateToken("startdate", args);
            ValidateToken("enddate", args);

            IMetadataRecorderIndex index = MetadataRecorderIndex.GetInstance();
            if (m_MetadataRecorderService == null)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            var startDate = DateTime.ParseExact(args["startdate"], new string[] { "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.fffZ", "yyyy-MM-ddTHH:mm:ss.fff'Z'", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" }, null, System.Globalization.DateTimeStyles.AssumeUniversal).ToUniversalTime();
            var endDate = DateTime.ParseExact(args["enddate"], new string[] { "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.fffZ", "yyyy-MM-ddTHH:mm:ss.fff'Z'", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" }, null, System.Globalization.DateTimeStyles.AssumeUniversal).ToUniversalTime();

            MetadataProvider provider = default(MetadataProvider);
            if (!EnumUtil.EnumTryParse(args["provider"], out provider))
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            // The provider's enum name keys the index query, and each record returned is removed
            // in the order given.
            var records = index.QueryForEntries(provider.ToString(), string.Empty, startDate, endDate, true);
            foreach (var record in records)
            {
                index.RemoveArchiveEntry(record);
            }
            return string.Empty;
        }

        /// <summary>
        /// Queries recorded metadata for a provider and date range, with optional speed,
        /// acceleration and GPS status filters, and returns the path of the result file. The file
        /// is served as a download when tofile is true, and as persisted text XML otherwise.
        /// </summary>
        public string QueryMetadata(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);

            ValidateToken("provider", args);
            MetadataProvider provider = new MetadataProvider();
            var startDate = DateTime.MinValue;
            var endDate = DateTime.MaxValue;
            // -1 marks a numeric filter as unset. A negative value sent by the client is treated
            // the same way and ignored.
            var minSpeed = -1.0;
            var maxSpeed = -1.0;
            var minAcc = -1.0;
            var maxAcc = -1.0;
            GpsStatus status = GpsStatus.Unknown;
            bool showDetails = true;
            MetadataOutputFormat output = new MetadataOutputFormat();
            string[] fields = null;
            var toFile = false;

            if (m_MetadataRecorderService == null)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            if (args["startdate"] != null)
            {
                startDate = DateTime.ParseExact(args["startdate"], new string[] { "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.fffZ", "yyyy-MM-ddTHH:mm:ss.fff'Z'", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" }, null, System.Globalization.DateTimeStyles.AssumeUniversal).ToUniversalTime();
            }

            if (args["enddate"] != null)
            {
                endDate = DateTime.ParseExact(args["enddate"], new string[] { "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.fffZ", "yyyy-MM-ddTHH:mm:ss.fff'Z'", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" }, null, System.Globalization.DateTimeStyles.AssumeUniversal).ToUniversalTime();
            }

            if (args["provider"] != null)
            {
                if (!EnumUtil.EnumTryParse(args["provider"], out provider))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            if (args["details"] != null)
            {
                if (!bool.TryParse(args["details"], out showDetails))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            if (args["minspeed"] != null)
            {
                if (!double.TryParse(args["minspeed"], out minSpeed))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            if (args["maxspeed"] != null)
            {
                if (!double.TryParse(args["maxspeed"], out maxSpeed))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            if (args["minacc"] != null)
            {
                if (!double.TryParse(args["minacc"], out minAcc))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            if (args["maxacc"] != null)
            {
                if (!double.TryParse(args["maxacc"], out maxAcc))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            if (args["gpsstatus"] != null)
            {
                if (!EnumUtil.EnumTryParse(args["gpsstatus"], out status))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            if (args["output"] != null)
            {
                if (!EnumUtil.EnumTryParse(args["output"], out output))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            if (args["fields"] != null)
            {
                fields = args["fields"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }

            if (args["tofile"] != null)
            {
                if (!bool.TryParse(args["tofile"], out toFile))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            // The filters become an attribute constraint string, with each clause after the first
            // prefixed by and. Example: minspeed=5 alone gives @speed >= 5. gpsstatus adds @status
            // with the quoted enum name unless the status is Unknown.
            var constraint = string.Empty;

            if (minSpeed >= 0)
            {
                constraint += (string.IsNullOrEmpty(constraint) ? "" : "and ") + "@speed >= " + minSpeed.ToString();
            }
            if (maxSpeed >= 0)
            {
                constraint += (string.IsNullOrEmpty(constraint) ? "" : "and ") + "@speed <= " + maxSpeed.ToString();
            }
            if (minAcc >= 0)
            {
                constraint += (string.IsNullOrEmpty(constraint) ? "" : "and ") + "@acc >= " + minAcc.ToString();
            }
            if (maxAcc >= 0)
            {
                constraint += (string.IsNullOrEmpty(constraint) ? "" : "and ") + "@acc <= " + maxAcc.ToString();
            }

            if (status != GpsStatus.Unknown)
            {
                constraint += (string.IsNullOrEmpty(constraint) ? "" : "and ") + "@status = '" + status.ToString() + "'";
            }

            string filePath;
            // One of four Query overloads is chosen by whether a constraint exists and whether
            // fields were requested.
            if (!string.IsNullOrEmpty(constraint))
            {
                if (fields != null)
                {
                    filePath = ((IMetadataRecorderService)m_MetadataRecorderService).Query(provider, startDate, endDate, constraint, showDetails, output, fields);
                }
                else
                {
                    filePath = ((IMetadataRecorderService)m_MetadataRecorderService).Query(provider, startDate, endDate, constraint, showDetails, output);
                }
            }
            else
            {
                if (fields != null)
                {
                    filePath = ((IMetadataRecorderService)m_MetadataRecorderService).Query(provider, startDate, endDate, showDetails, output, fields);
                }
                else
                {
                    filePath = ((IMetadataRecorderService)m_MetadataRecorderService).Query(provider, startDate, endDate, showDetails, output);
                }
            }

            if (!string.IsNullOrEmpty(filePath))
            {
                if (toFile)
                {
                    args.ResponseFormat = ResponseFormat.filexml;

                    // For GPS exports the result file is renamed in place to gps.export.<UTC
                    // time>.gpx so the download carries a GPX name. The renamed path is the one
                    // returned.
                    if (provider == MetadataProvider.Gps)
                    {
                        var mvFilePath = filePath;
                        var fileinfo = new FileInfo(filePath);
                        filePath = Path.Combine(fileinfo.DirectoryName, string.Format("gps.export.{0:yyyy-MM-ddTHH-mm-ss.fff}.gpx", DateTime.UtcNow));
                        File.Move(mvFilePath, filePath);
                    }
                }
                else
                {
                    args.ResponseFormat = ResponseFormat.persisttextxml;
                }

                return filePath;
            }

            return string.Empty;
        }

        /// <summary>
        /// Lists recording sessions or returns one session's metadata file. With no session, or
        /// with all or *, sessions are returned as plain-text lines of id, start and end in
        /// round-trip format. Otherwise session must parse as a Guid. A matching session returns
        /// its file path as a binary file; an unknown id gives an empty string.
        /// </summary>
        public string QueryMetadataSession(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);

            string sessionId = null;

            if (m_MetadataRecorderSessionManager == null)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            if (args["session"] != null)
            {
                if (Convert.ToString(args["session"]).ToLower() == "all" || Convert.ToString(args["session"]).ToLower() == "*")
                {
                    sessionId = null;
                }
                else
                {
                    sessionId = args["session"];
                }
            }

            if (sessionId == null)
            {
                args.ResponseFormat = ResponseFormat.textplain;

                var listSessions = m_MetadataRecorderSessionManager.GetAllSessions().ToList();

                // Sorting by Start orders the listing chronologically, whatever order the manager
                // returns.
                listSessions.Sort((IMetadataRecorderSession a, IMetadataRecorderSession b) => { return a.Start.CompareTo(b.Start); });
                var answer = new StringBuilder();

                foreach (var session in listSessions)
                {
                    answer.AppendLine(string.Format("{0}   from {1:o} to {2:o}", session.SessionId, session.Start, session.End));
                }

                return answer.ToString();

            }
            else
            {
                try
                {
                    IMetadataRecorderSession session = m_MetadataRecorderSessionManager.GetSession(Guid.Parse(sessionId));
                    if (session != null)
                    {
                        args.ResponseFormat = ResponseFormat.binaryfile;
                        return session.MetadataFilePath;
                    }
                }
                catch
                {
                    // A malformed Guid or a failing lookup is reported as
                    // E_REQUEST_INVALID_QUERYSTRING.
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            return "";
        }

        /// <summary>
        /// Pages metadata records for a provider and date range through IMetadataRecorderService2.
        /// The records are rendered as GPX or JSON text in the reply itself, whereas QueryMetadata
        /// returns a file path.
        /// </summary>
        public string QueryMetadata2(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);

            ValidateToken("provider", args);
            MetadataProvider provider = new MetadataProvider();
            var startDate = DateTime.MinValue;
            var endDate = DateTime.MaxValue;
            MetadataOutputFormat output = new MetadataOutputFormat();
            var toFile = false;
            // skip defaults to 0 and limit to Int32.MaxValue, so without paging parameters the
            // whole range is requested.
            var skip = 0;
            var limit = Int32.MaxValue;

            if (m_MetadataRecorderService2 == null)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            if (args["startdate"] != null)
            {
                startDate = DateTime.ParseExact(args["startdate"], new string[] { "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.fffZ", "yyyy-MM-ddTHH:mm:ss.fff'Z'", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" }, null, System.Globalization.DateTimeStyles.AssumeUniversal).ToUniversalTime();
            }

            if (args["enddate"] != null)
            {
                endDate = DateTime.ParseExact(args["enddate"], new string[] { "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.fffZ", "yyyy-MM-ddTHH:mm:ss.fff'Z'", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" }, null, System.Globalization.DateTimeStyles.AssumeUniversal).ToUniversalTime();
            }

            if (args["provider"] != null)
            {
                if (!EnumUtil.EnumTryParse(args["provider"], out provider))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }
            
            if (args["output"] != null)
            {
                if (!EnumUtil.EnumTryParse(args["output"], out output))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            if (args["tofile"] != null)
            {
                if (!bool.TryParse(args["tofile"], out toFile))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }
            
            if (args["skip"] != null)
            {
                if (!int.TryParse(args["skip"], out skip))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            if (args["limit"] != null)
            {
                if (!int.TryParse(args["limit"], out limit))
                {
                    throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                }
            }

            // The Default format resolves by provider: Gps gives GPX, and every other provider
            // gives JSON. Example: provider=Gps without output yields Gpx.
            if (output == MetadataOutputFormat.Default)
            {
                output = (provider == MetadataProvider.Gps) ? MetadataOutputFormat.Gpx : MetadataOutputFormat.Json;
            }            

            string result = "";
            try
            {
                var list = m_MetadataRecorderService2.Query(provider, startDate, endDate, skip, limit);

                switch (output)
                {
                    case (MetadataOutputFormat.Gpx):
                        {
                            var oem = new BoardInfoString();
                            BoardInfoWrapper.GetOemName(ref oem);
                            // The GPX document is labelled with the device name and the OEM name.
                            // tofile switches the reply from inline text XML to a file download.
                            result = GpsRecord.ToGpxFile(list, m_SystemService.DeviceName, oem.value);
                            args.ResponseFormat = toFile ? ResponseFormat.filexml : ResponseFormat.textxml;
                            break;
                        }

                    case (MetadataOutputFormat.Json):
                        {
                            result = MetadataRecord.ToJson(list);
                            args.ResponseFormat = ResponseFormat.textplain;
                            break;
                        }

                    case (MetadataOutputFormat.Default):
                    // Any output format other than Gpx or Json is rejected, after the query has
                    // already run.
                    default:
                        {
                            throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                        }
                }

            }
            catch(Exception ex)
            {
                // Exceptions are written to the console and rethrown unchanged.
                Console.WriteLine(ex.ToString());
                throw;
            }
            return result;
        }

        /// <summary>
        /// Streams live GPS fixes over a multipart/x-mixed-replace response until the client
        /// disconnects. Each new position from OnNewGpsPosition is written as one part: a
        /// Content-Length line, a trkpt element and the ----gps boundary. Products without GPS get
        /// an empty reply.
        /// </summary>
        public string Gps(Core.HttpContext context, HttpRequestArgs args)
        {
            try
            {
                ValidateSecurity(args, IonRole.User);

                if (!GpsManager.GetInstance().IsGpsSupported)
                {
                    return string.Empty;
                }

                args.ResponseFormat = ResponseFormat.multipartxml;

                // The handler writes the headers itself because the body is streamed in pieces
                // afterwards.
                context.Response.ContentType = "multipart/x-mixed-replace; boundary=--gps";
                context.Response.AddHeader("Cache-Control", "no-cache");
                context.Response.AddHeader("Pragma", "no-cache");
                context.Response.Status = HttpStatusCode.OK;
                context.Response.SendHeaders();

                // The handler is attached only after the headers go out and is removed in finally,
                // so it lives exactly as long as this stream.
                GpsManager.GetInstance().OnNewGpsPosition += HttpSystemService_OnNewGpsPosition;

                while (context.Response.IsConnected)
                {
                    try
                    {
                        // Waits up to 10 seconds for a new fix. A timeout just rechecks the
                        // connection, so a dropped client is noticed within one wait.
                        if (m_GpsNewDataResetEvent.WaitOne(10000))
                        {
                            // check that we actually got a valid value
                            if (m_LastGpsPosition != null)
                            {
                                // Each part body is a trkpt element with lat and lon, a time
                                // element, magvar holding the heading, and an extension holding
                                // speed, acc, status, ticks and accuracy.
                                StringBuilder answer = new StringBuilder();
                                answer.AppendFormat("<trkpt lat='{0}' lon='{1}'>\r\n", m_LastGpsPosition.Latitude, m_LastGpsPosition.Longitude);
                                answer.AppendFormat("<time>{0}</time>\r\n", m_LastGpsPosition.Timestamp.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                                answer.AppendFormat("<magvar>{0}</magvar>\r\n", m_LastGpsPosition.Heading);
                                answer.AppendFormat("<extension>\r\n<speed>{0}</speed>\r\n<acc>{1}</acc>\r\n<status>{2}</status>\r\n<ticks>{3}</ticks>\r\n<accuracy>{4}</accuracy>\r\n</extension>\r\n", m_LastGpsPosition.Speed, m_LastGpsPosition.Acceleration, m_LastGpsPosition.Status, m_LastGpsPosition.Timestamp.Ticks, m_LastGpsPosition.Accuracy);
                                answer.AppendFormat("</trkpt>");
                                // Content-Length is the character count of the part body. It is
                                // sent before the body and followed by the boundary line.
                                context.Response.SendBody(string.Format("Content-Length: {0}\r\n\r\n", answer.Length));
                                context.Response.SendBody(answer.ToString());
                                context.Response.SendBody("----gps\r\n");
                            }
                        }
                        // The event is reset after every wait, signalled or not, so the next wait
                        // blocks until the next fix arrives.
                        m_GpsNewDataResetEvent.Reset();
                    }
                    catch
                    {
                        // Any send error ends the loop.
                        break;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // The handler is detached in every case, so a closed stream no longer receives
                // positions.
                GpsManager.GetInstance().OnNewGpsPosition -= HttpSystemService_OnNewGpsPosition;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns GPS status as a GpsStatus element whose age is CurrTs minus StatusTs, with one
        /// Satellite element per satellite giving constellation, id and signal. Example: CurrTs 120
        /// and StatusTs 100 give age 20. A null status gives an empty string.
        /// </summary>
        public string GpsStatusQuery(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);

            var status = m_SystemService.GetGpsStatus();
            string xml = string.Empty;

            if (status != null)
            {
                XElement node = new XElement("GpsStatus", new XAttribute("age", status.CurrTs - status.StatusTs));

                status.SatelliteList.ForEach(x => node.Add(
                            new XElement("Satellite",
                                   new XAttribute("Constellation", x.Constellation),
                                   new XAttribute("Id", x.Id),
                                   new XAttribute("Signal", x.Signal))
                                )
                            );
                xml = node.ToString();
            }
            return xml;
        }


        /// <summary>
        /// Called by GpsManager for each new fix. The position is stored before the event is set,
        /// so a woken Gps stream reads the new value.
        /// </summary>
        private void HttpSystemService_OnNewGpsPosition(Ion.Framework.IGpsPosition position)
        {
            m_LastGpsPosition = position;
            m_GpsNewDataResetEvent.Set();
        }

        /// <summary>
        /// Installs or removes an OEM branding package. add unpacks one uploaded zip into a
        /// temporary folder and checks a SHA-1 sum of its oem.xml against the x-oem-id header. It
        /// then replaces the oem folder with the package's top-level files and replaces the custom
        /// web folder. remove deletes the oem folder. Success schedules a delayed reboot; failures
        /// are logged and rethrown without one.
        /// </summary>
        public string OemPackage(Core.HttpContext context, HttpRequestArgs args)
        {
            try
            {
                ValidateSecurity(args, IonRole.Administrator);
                ValidateToken("command", args);

                var oemPackageDir = Path.Combine(EnvironmentInfo.GetIonProdDirectory().FullName, "oem");
                // The temporary folder lives under the private upload store and is recreated empty
                // for each add.
                var tempDir = new DirectoryInfo(Path.Combine(m_privateUploadStore, "oempackage"));

                if (string.Compare(args["command"], "add", true) == 0)
                {
                    if (context.Request.Headers["x-oem-id"] == null)
                    {
                        //oem missing header
                        throw new IonException("E_INVALID_OEM_PACKAGE", 300, "SystemService");
                    }

                    if (tempDir.Exists)
                        tempDir.Delete(true);

                    tempDir.Create();

                    HttpForm form = context.Request.Form;
                    String[] fileFields = form.GetFiles();

                    // Exactly one uploaded file is processed. With none or several, nothing is
                    // unpacked or installed, but unless something throws the command still reaches
                    // the delayed reboot.
                    if (fileFields != null && fileFields.Length == 1)
                    {
                        using (var file = form.GetFile(fileFields[0]))
                        {
                            using (var zip = Ionic.Zip.ZipFile.Read(file.Filename))
                            {
                                foreach (var entry in zip)
                                {
                                    try
                                    {
                                        // Entry names are split on both slash kinds with empty
                                        // segments dropped, so leading, trailing and doubled
                                        // separators vanish. Example: custom/css/site.css creates
                                        // tempDir/custom/css and writes site.css there.
                                        var path = entry.FileName.Split('/', '\\').Where(x => string.IsNullOrEmpty(x) == false).ToArray();

                                        // Entries containing a .. segment are skipped.
                                        if (path.Any(x => x == ".."))
                                        {
                                            continue;
                                        }

                                        // Nested files and directory entries build their folder
                                        // chain first, and a directory entry also creates its last
                                        // segment. Example: custom/img/ creates custom and then
                                        // img.
                                        if (path.Length > 1 || entry.IsDirectory)
                                        {
                                            var directory = path[0];
                                            var currentDirectory = tempDir.FullName;

                                            for (int i = 0; i < path.Length - 1; i++)
                                            {
                                                directory = path[i];
                                                currentDirectory = Path.Combine(currentDirectory, directory);
                                                if (!Directory.Exists(currentDirectory))
                                                {
                                                    Directory.CreateDirectory(currentDirectory);
                                                }
                                            }

                                            if (entry.IsDirectory)
                                            {
                                                directory = path[path.Length - 1];
                                                currentDirectory = Path.Combine(currentDirectory, directory);
                                                if (!Directory.Exists(currentDirectory))
                                                {
                                                    Directory.CreateDirectory(currentDirectory);
                                                }
                                            }
                                            else
                                            {
                                                using (var writer = File.Create(Path.Combine(currentDirectory, path[path.Length - 1])))
                                                {
                                                    entry.Extract(writer);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A top-level file such as oem.xml is written directly
                                            // into the temporary folder.
                                            using (var writer = File.Create(Path.Combine(tempDir.FullName, path[path.Length - 1])))
                                            {
                                                entry.Extract(writer);
                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }

                            // Only a top-level oem.xml is hashed. The first eight bytes of its
                            // SHA-1 digest are read as an Int64 with BitConverter and added to
                            // lsha. lsha must equal the x-oem-id header parsed as Int64, or
                            // E_INVALID_OEM_PACKAGE is raised before anything is installed.
                            var files = tempDir.GetFiles("oem.xml");
                            var sha = new System.Security.Cryptography.SHA1Managed();
                            long lsha = 0;

                            foreach (var fileInfo in files)
                            {
                                using (var fs = fileInfo.Open(FileMode.Open))
                                {
                                    fs.Position = 0;
                                    byte[] hash = sha.ComputeHash(fs);
                                    lsha += BitConverter.ToInt64(hash, 0);
                                    fs.Close();
                                }
                            }

                            // Convert.ToInt64 throws FormatException for a non-numeric header;
                            // that is logged and rethrown like any other failure.
                            if (Convert.ToInt64(context.Request.Headers["x-oem-id"]) != lsha)
                            {
                                throw new IonException("E_INVALID_OEM_PACKAGE", 300, "SystemService");
                            }

                            // Forcing OEM request (All items of the directory will be copied)
                            if (Directory.Exists(oemPackageDir))
                            {
                                // The existing oem folder is removed completely before the new
                                // files are copied, so no file from an older package remains.
                                Directory.Delete(oemPackageDir, true);
                            }

                            Directory.CreateDirectory(oemPackageDir);

                            // GetFiles is not recursive, so only the package's top-level files
                            // reach the oem folder. Subfolders such as custom are handled below.
                            foreach (var fileInfo in tempDir.GetFiles())
                            {
                                fileInfo.CopyTo(Path.Combine(oemPackageDir, fileInfo.Name));
                                Console.WriteLine("Try to copy: {0} to {1}", fileInfo.Name, oemPackageDir);
                            }
                        }
                    }

                    // When the package has a custom folder, it replaces the web directory's custom
                    // folder, copied recursively.
                    var customWebDir = Path.Combine(tempDir.FullName, c_CustomWeb);
                    var webDir = Path.Combine(EnvironmentInfo.GetWebDirectory().FullName, c_CustomWeb);

                    if (Directory.Exists(customWebDir))
                    {
                        if (Directory.Exists(webDir))
                        {
                            Directory.Delete(webDir, true);
                        }

                        IonIO.DirectoryCopy(customWebDir, webDir, true);
                    }
                }
                else if (string.Compare(args["command"], "remove", true) == 0)
                {
                    // remove deletes the installed oem folder only and leaves the web directory's
                    // custom folder in place. Any other command value changes nothing but still
                    // reboots.
                    if (Directory.Exists(oemPackageDir))
                        Directory.Delete(oemPackageDir, true);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                m_Logger.Log(TraceModule.HttpService, "E_INVALID_OEM_PACKAGE", ex);
                throw;
            }

            // Reached only when no exception escaped, whether the command was add, remove or
            // something else.
            SystemReboot.DelayedReboot(2000, RebootInfo.Unknown);

            return string.Empty;
        }

        /// <summary>
        /// Turns logging for a module on or off by firing System/ActivateLog with module, enable
        /// and level arguments. ActivateLogs receives that topic through GetEventSubscribers and
        /// acts when the module is http. Any failure, including a role check, is logged and
        /// reported as E_REQUEST_INVALID_QUERYSTRING.
        /// </summary>
        public string ActivateLog(Core.HttpContext context, HttpRequestArgs args)
        {
            try
            {
                // The level defaults to 100 and is forced to 0 when logging is disabled. Example:
                // enable=false&level=50 fires level 0.
                int debugLevel = 100;
                bool enable = true;

                ValidateSecurity(args, IonRole.Administrator);
                ValidateToken("module", args);
                ValidateToken("enable", args);

                var logModule = args["module"];
                var logActive = args["enable"];
                var logDebugLevel = args["level"];

                // bool.Parse throws on anything but true or false (ignoring case), and the catch
                // converts that.
                enable = bool.Parse(logActive);

                if (logDebugLevel != null)
                {
                    if (int.TryParse(logDebugLevel, out int temp))
                    {
                        debugLevel = temp;
                    }
                    else
                    {
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }
                }

                if (!enable)
                {
                    debugLevel = 0;
                }

                var eventArgs = new EventManagerArgs("HttpSystemService");

                eventArgs.Args.Add("module", logModule);
                // enable is added as a boxed bool, which ActivateLogs unboxes with a direct cast.
                eventArgs.Args.Add("enable", enable);
                eventArgs.Args.Add("level", debugLevel);

                EventManager.GetInstance().Fire(eventArgs.Source, "System/ActivateLog", eventArgs);
            }
            catch (System.Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.HttpService, "ActivateLog command exception ", ex);

                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            return string.Empty;
        }

        /// <summary>
        /// For GET requests, returns the text of the system information file, read under
        /// m_LockService so it does not overlap a SysInfo run. Any other method gets an empty
        /// string.
        /// </summary>
        public string SystemInformation(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);

            lock (m_LockService)
            {
                if (string.Compare(context.Request.Method, "get", true) == 0)
                {
                    return File.ReadAllText(Troubleshooting.GetInstance().GetSystemInformation());
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Resets the cellular APN list. An exception and a false result both end in
        /// E_REQUEST_INVALID_QUERYSTRING, each logged first.
        /// </summary>
        public string ResetApns(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);
            ValidateService(m_SystemService);

            var result = false;

            try
            {
                result = m_SystemService.ResetApns();
            }
            catch (System.Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.HttpService, "ResetApns command exception ", ex);

                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            if (!result)
            {
                IonLogger.GetInstance().Log(TraceModule.HttpService, TraceLevel.Error, "ResetApns returned failed");

                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            return string.Empty;
        }


        /// <summary>
        /// Plain carrier for the APN fields passed to ISystemService.AddApn. AddApn sets every
        /// property, with Mcc -1 and Mnc empty when no network code pair was given.
        /// </summary>
        private class AddApnInfo : IApnInfo
        {
            public string Apn { get; set; }
            public string Name { get; set; }
            public string Password { get; set; }
            public ushort Port { get; set; }
            public string Proxy { get; set; }
            public string Username { get; set; }
            public int Mcc { get; set; }
            public string Mnc { get; set; }
        }

        /// <summary>
        /// Adds an APN for source. name and apn go through ValidateToken; proxy, username and
        /// password pass through as null when absent. Any parse or validation failure, and a false
        /// service result, becomes E_REQUEST_INVALID_QUERYSTRING.
        /// </summary>
        public string AddApn(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);
            ValidateService(m_SystemService);
            ValidateToken("source", args);
            ValidateToken("name", args);
            ValidateToken("apn", args);

            var source = args["source"];

            var result = false;

            try
            {
                var portStr = args["port"];
                ushort port;

                // A blank port means 0. A non-numeric value, or one outside 0 to 65535, makes
                // ushort.Parse throw.
                if (string.IsNullOrWhiteSpace(portStr))
                    port = 0;
                else
                    port = ushort.Parse(portStr);

                var apnInfo = new AddApnInfo()
                {
                    Name = args["name"],
                    Apn = args["apn"],
                    Proxy = args["proxy"],
                    Port = port,
                    Username = args["username"],
                    Password = args["password"],
                };

                int mcc = -1;  // -1 represents no value
                string mnc = "";  // PLMN number=Mcc+Mnc
                // The network code pair is applied only when mcc and mnc are both present. With
                // only one of them, Mcc stays -1 and Mnc stays empty.
                if (args["mcc"] != null && args["mnc"] != null)
                {
                    // mnc must parse as an integer from 0 to 999 but is stored as given, so
                    // leading zeros survive. Example: mnc=01 is stored as 01.
                    if (int.Parse(args["mnc"]) < 0 || int.Parse(args["mnc"]) > 999)
                    {
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }
                    mnc = args["mnc"];
                    // mcc must fall within 0 to 799 or 900 to 999. Example: 310 passes and 850 is
                    // rejected.
                    if (!int.TryParse(args["mcc"], out mcc) || ((mcc < 000 || mcc > 799) && (mcc < 900 || mcc > 999)))
                    {
                        throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
                    }
                }
                apnInfo.Mcc = mcc;
                apnInfo.Mnc = mnc;
                result = m_SystemService.AddApn(source, apnInfo);
            }
            catch (System.Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.HttpService, TraceLevel.Info, "AddApn command exception {0}", ex);

                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            if (!result)
            {
                IonLogger.GetInstance().Log(TraceModule.HttpService, TraceLevel.Info, "AddApn returned failed");

                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            return string.Empty;
        }

        /// <summary>
        /// Requires the System role. Exactly one uploaded file is read as text and loaded as the
        /// OpenVPN profile for interface. Every error, including a wrong file count, becomes
        /// E_REQUEST_INVALID_QUERYSTRING, and so does a false result.
        /// </summary>
        public string LoadOvpnProfile(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.System);
            ValidateService(m_SystemService);
            ValidateToken("interface", args);

            var interfaceName = args["interface"];

            var result = false;

            try
            {
                var form = context.Request.Form;
                var fileFields = form.GetFiles();

                if (fileFields != null && fileFields.Length == 1)
                {
                    string ovpnProfile = string.Empty;
                    using (var ovpnFile = form.GetFile(fileFields[0]))
                    {
                        ovpnProfile = GetUserOvpnProfile(form.GetFile(fileFields[0]));
                    }

                    result = m_SystemService.LoadOpenVpnProfile(interfaceName, ovpnProfile);
                }
                else
                {
                    throw new IonException(string.Format("E_INVALID_NUMBER_OF_FILES %d", fileFields.Length));
                }
            }
            catch (System.Exception)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            if (!result)
            {
                IonLogger.GetInstance().Log(TraceModule.HttpService, TraceLevel.Info, "LoadOvpnProfile returned failed");

                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the uploaded file's text from its Filename path. A null file gives an empty
        /// string, and a read error becomes E_REQUEST_INVALID_QUERYSTRING.
        /// </summary>
        private string GetUserOvpnProfile(HttpFile ovpnFile)
        {
            string fileContent = string.Empty;
            try
            {
                if (ovpnFile != null)
                {
                    using (var reader = File.OpenText(ovpnFile.Filename))
                    {
                        fileContent = reader.ReadToEnd();
                    }
                }
            }
            catch (System.Exception)
            {
                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }
            return fileContent;
        }

        /// <summary>
        /// Requires the System role. Removes the OpenVPN profile of interface, mapping exceptions
        /// and a false result to E_REQUEST_INVALID_QUERYSTRING.
        /// </summary>
        public string RemoveOvpnProfile(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.System);
            ValidateService(m_SystemService);
            ValidateToken("interface", args);

            var interfaceName = args["interface"];

            var result = false;

            try
            {
                result = m_SystemService.RemoveOpenVpnProfile(interfaceName);
            }
            catch (System.Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.HttpService, "HttpsSystemService::RemoveOvpnProfile command exception: ", ex);

                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            if (!result)
            {
                IonLogger.GetInstance().Log(TraceModule.HttpService, TraceLevel.Error, "SystemService::RemoveOvpnProfile returned failed status.");

                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            return string.Empty;
        }

        /// <summary>
        /// Asks the system service to refresh the SSID list for interface, passing 10 * 1000 as the
        /// second argument. It then returns the property system.&lt;interface&gt;.availablessidsext
        /// converted with ToXml. Example: interface=wlan0 reads system.wlan0.availablessidsext. A
        /// failed refresh or a missing property becomes E_REQUEST_INVALID_QUERYSTRING.
        /// </summary>
        public string UpdateAvailableSSIDs(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.Administrator);
            ValidateService(m_SystemService);
            ValidateToken("interface", args);

            var interfaceName = args["interface"];

            var result = false;

            try
            {
                var sm = ServiceManager.GetInstance();

                PropertyDescription pv = null;

                result = m_SystemService.UpdateAvailableSSIDs(interfaceName, 10 * 1000);

                if (result)
                {
                    pv = sm.GetPropertyDescription($"system.{interfaceName}.availablessidsext");

                    result = (pv != null);
                }

                if(result)
                {
                    return Convert.ToString(pv.Value).ToXml();
                }
            }
            catch (System.Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.HttpService, TraceLevel.Info, "UpdateAvailableSSIDs command exception ", ex);

                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            if (!result)
            {
                IonLogger.GetInstance().Log(TraceModule.HttpService, TraceLevel.Info, "UpdateAvailableSSIDs returned failed");

                throw new IonException("E_REQUEST_INVALID_QUERYSTRING", 101);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the health check export to any caller holding the User role.
        /// </summary>
        public string HealthStatus(Core.HttpContext context, HttpRequestArgs args)
        {
            ValidateSecurity(args, IonRole.User);

            return HealthCheckManager.GetInstance().ExportHealthCheckStatus();
        }

        #region Configuration WebMethods

        /// <summary>
        /// Handles the ParamList query.
        /// </summary>
        /// <exception cref="IonException">Thrown if unable to properly validate the user role.</exception>
        /// <param name="context">Supplies the HTTP context.</param>
        /// <param name="args">Supplies a list of query arguments.</param>
        /// <returns>An xml string ready to be sent through the wire.</returns>
        public override string ParamList(Core.HttpContext context, HttpRequestArgs args)
        {
            // All four configuration handlers share Execute and differ only in the action constant
            // they pass.
            return this.Execute(context, args, HttpConfigurationTargetConstants.ParamList);
        }

        /// <summary>
        /// Handles the SetParam query.
        /// </summary>
        /// <exception cref="IonException">Thrown if unable to properly validate the user role.</exception>
        /// <param name="context">Supplies the HTTP context.</param>
        /// <param name="args">Supplies a list of query arguments.</param>
        /// <returns>An xml string ready to be sent through the wire.</returns>
        public override string SetParams(Core.HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SetParams);
        }

        /// <summary>
        /// Handles the SaveParams query.
        /// </summary>
        /// <exception cref="IonException">Thrown if unable to properly validate the user role.</exception>
        /// <param name="context">Supplies the HTTP context.</param>
        /// <param name="args">Supplies a list of query arguments.</param>
        /// <returns>An xml string ready to be sent through the wire.</returns>
        public override string SaveParams(Core.HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.SaveParams);
        }

        /// <summary>
        /// Handles the ReloadParams query.
        /// </summary>
        /// <exception cref="IonException">Thrown if unable to properly validate the user role.</exception>
        /// <param name="context">Supplies the HTTP context.</param>
        /// <param name="args">Supplies a list of query arguments.</param>
        /// <returns>An xml string ready to be sent through the wire.</returns>
        public override string ReloadParams(Core.HttpContext context, HttpRequestArgs args)
        {
            return Execute(context, args, HttpConfigurationTargetConstants.ReloadParams);
        }

        #endregion Configuration WebMethods

        #region Internal Event management

        /// <summary>
        /// Processes the registration or the unregistration of events raised by the
        /// HttpSystemService internal components.
        /// </summary>
        /// <param name="register">Supplies the registration state.</param>
        public override void ProcessEventRegistration(bool register)
        {
            // Attaches or detaches the base class's generic handler on each present event source:
            // the system, metadata recorder, body camera, connection manager and temperature
            // manager services. Absent services are skipped.
            if (m_SystemService != null)
            {
                if (register)
                {
                    m_SystemService.OnEventFired += m_GenericEventHandler;
                }
                else
                {
                    m_SystemService.OnEventFired -= m_GenericEventHandler;
                }
            }

            if (m_MetadataRecorderService != null)
            {
                if (register)
                {
                    m_MetadataRecorderService.OnEventFired += m_GenericEventHandler;
                }
                else
                {
                    m_MetadataRecorderService.OnEventFired -= m_GenericEventHandler;
                }
            }

            if (m_BodyCamService != null)
            {
                if (register)
                {
                    m_BodyCamService.OnEventFired += m_GenericEventHandler;
                }
                else
                {
                    m_BodyCamService.OnEventFired -= m_GenericEventHandler;
                }
            }

            if (m_ConnectionManagerService != null)
            {
                if (register)
                {
                    m_ConnectionManagerService.OnEventFired += m_GenericEventHandler;
                }
                else
                {
                    m_ConnectionManagerService.OnEventFired -= m_GenericEventHandler;
                }
            }

            if (m_TemperatureManagerService != null)
            {
                if (register)
                {
                    m_TemperatureManagerService.OnEventFired += m_GenericEventHandler;
                }
                else
                {
                    m_TemperatureManagerService.OnEventFired -= m_GenericEventHandler;
                }
            }
        }

        /// <summary>
        /// Handles an internal event that has been fired and generates and event
        /// on the http message queue.
        /// </summary>
        /// <param name="sender">Supplies the object that generates the event.</param>
        /// <param name="topic">Supplies the event topic.</param>
        /// <param name="e">Supplies the event data.</param>
        public override void OnEventFired(string sender, string topic, EventArgs e)
        {
            // Turns one internal event into an HTTP event. Topics are compared ignoring case. Each
            // known topic formats its arguments into a small XML fragment and sends it under the
            // same topic with its own event name; unknown topics are ignored. e must be
            // EventManagerArgs, or the cast throws.
            lock (m_EventProcessingLock)
            {
                var args = (EventManagerArgs)e;

                if (string.Compare(topic, "System/PrivateDataStoreChanged", true) == 0)
                {
                    var tm = ThreadManager.GetInstance();
                    // A data store move refreshes the store paths on a pool thread instead of
                    // inside this locked handler. If no thread can be obtained, the refresh is
                    // skipped after an error is logged.
                    if (-1 == tm.GetPoolThread(tm.SystemThreadPoolId, "HttpSysSvcDataStoreMove", new System.Threading.ThreadStart(ProcessDataStoreMove), true, null))
                    {
                        m_Logger.Log(TraceModule.HttpService, TraceLevel.Error, "Error while creating ProcessDataStoreMove thread");
                        return;
                    }
                }

                else if (string.Compare(topic, "System/FirmwareUpgradeProgress", true) == 0)
                {
                    // code is read as a boxed int, and percent is inserted as given. The message
                    // and supplement values are escaped with SecurityElement.Escape, and a null
                    // message gives an empty element. Example: code 5, percent 40, message a<b and
                    // one supplement with code 2 and value x give <progress code='5'
                    // percent='40'><message>a&lt;b</message><supplement
                    // code='2'>x</supplement></progress>.
                    var supplementValues = (IEnumerable<FwSupplementInfo>)args.Args["supplementvalues"];
                    int code = (int)args.Args["code"];
                    object percent = args.Args["percent"];
                    string message = args.Args["message"]?.ToString();

                    IEnumerable<string> items = from s in (supplementValues ?? Enumerable.Empty<FwSupplementInfo>())
                                                select $"<supplement code='{(int)s.Code}'>{SecurityElement.Escape(s.Value)}</supplement>";

                    var text = $"<progress code='{code}' percent='{percent}'>" + "<message>" + SecurityElement.Escape(message) + "</message>" + string.Join(string.Empty, items) + "</progress>";

                    HttpEventManager.GetInstance().SendEvent(topic, "firmwareupgradeprogress", text, e);
                }

                else if (string.Compare(topic, "System/SystemFailure", true) == 0)
                {
                    // type is converted to int and shown by its SystemFailure name, while info
                    // becomes the element text.
                    var type = Convert.ToInt32(args.Args["type"]);

                    var text = $"<failure type='{((SystemFailure)type).ToString()}'>{args.Args["info"]}</failure>";

                    HttpEventManager.GetInstance().SendEvent(topic, "systemfailure", text, e);
                }

                else if (string.Compare(topic, "System/BoardStarted", true) == 0)
                {
                    // boardId goes through Convert.ToInt32, so numeric types and numeric strings
                    // both work. Started and stopped boards share the boardstatus event name.
                    var id = Convert.ToInt32(args["boardId"]);

                    var text = $"<board id='{id.ToString()}'>started</board>";

                    HttpEventManager.GetInstance().SendEvent(topic, "boardstatus", text, e);
                }

                else if (string.Compare(topic, "System/BoardStopped", true) == 0)
                {
                    var id = Convert.ToInt32(args["boardId"]);

                    var text = $"<board id='{id.ToString()}'>stopped</board>";

                    HttpEventManager.GetInstance().SendEvent(topic, "boardstatus", text, e);
                }

                else if (string.Compare(topic, "System/GlobalStateChanged", true) == 0)
                {
                    var type = Convert.ToString(args["type"]);
                    var state = Convert.ToString(args["state"]);
                    var info = Convert.ToString(args["info"]);

                    var text = $"<globalstate type='{type}' state='{state}'>{info}</globalstate>";

                    HttpEventManager.GetInstance().SendEvent(topic, "globalsystemstatechange", text, e);
                }

                else if (string.Compare(topic, "System/ResourcesChanged", true) == 0)
                {
                    var type = Convert.ToString(args["type"]);
                    var state = Convert.ToString(args["state"]);
                    var info = Convert.ToString(args["info"]);

                    var text = $"<resources type='{type}' state='{state}'>{info}</resources>";

                    HttpEventManager.GetInstance().SendEvent(topic, "resourcestatechange", text, e);
                }

                else if (string.Compare(topic, "Configuration/StatusParamChanged", true) == 0)
                {
                    var text = $"<param name='{args["Name"]}' value='{args["Value"]}'/>";

                    HttpEventManager.GetInstance().SendEvent(topic, "statusparamupdated", text, e);
                }

                else if (string.Compare(topic, "Recorder/RecorderStatusChanged", true) == 0)
                {
                    var text = $"<status recorder='{args["source"]}' status='{args["state"]}' archive='{args["archive"]}'/>";

                    HttpEventManager.GetInstance().SendEvent(topic, "recorderstatuschange", text, e);
                }

                else if (string.Compare(topic, "Recorder/RecorderArchiveChanged", true) == 0)
                {
                    var text = $"<archive recorder='{args["recordertype"]}' path='{args["archive"]}' size='{args["size"]}'></archive>";

                    HttpEventManager.GetInstance().SendEvent(topic, "recorderarchivechange", text, e);
                }

                else if (string.Compare(topic, "System/TimeSynchronized", true) == 0)
                {
                    // The timestamp is taken when the event is handled here, not read from the
                    // event arguments.
                    var text = $"<status utc.datetime='{System.DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fff")}'/>";

                    HttpEventManager.GetInstance().SendEvent(topic, "timesync", text, e);
                }

                else if (string.Compare(topic, "System/HealthConditionChanged", true) == 0)
                {
                    // A missing cpu, system, battery or sensor flag prints as False.
                    var text = $"<status type='{args["type"]}' condition='{args["condition"]}' cpu='{args["cpu"] ?? false}' system='{args["system"] ?? false}' battery='{args["battery"] ?? false}' sensor='{args["sensor"] ?? false}'></status>";

                    HttpEventManager.GetInstance().SendEvent(topic, "healthconditionchanged", text, e);
                }

                else if (string.Compare(topic, "System/BodyCamDockingDetection", true) == 0)
                {
                    var text = $"<status dockingstate='{args.Args["stationState"]}'></status>";

                    HttpEventManager.GetInstance().SendEvent(topic, "dockingchanged", text, e);
                }

                else if (string.Compare(topic, "System/CleanStorage", true) == 0)
                {
                    var text = $"<cleanstorage drive='{args["drive"]}' success='{args["success"]}'></cleanstorage>";

                    HttpEventManager.GetInstance().SendEvent(topic, "cleanstorage", text, e);
                }

                else if (string.Compare(topic, "System/DiagnosticMode", true) == 0)
                {
                    var text = $"<enable>{args["enable"]}</enable>";

                    HttpEventManager.GetInstance().SendEvent(topic, "diagmode", text, e);
                }

                else if (string.Compare(topic, "System/NewGpsPosition", true) == 0)
                {
                    var text = $"<gpsposition timestamp='{args["timestamp"]}' latitude='{args["latitude"]}' longitude='{args["longitude"]}' heading='{args["heading"]}' speed='{args["speed"]}' acceleration='{args["acceleration"]}' accuracy='{args["accuracy"]}'></gpsposition>";

                    HttpEventManager.GetInstance().SendEvent(topic, "gpsposition", text, e);
                }

                else if (string.Compare(topic, "System/NetworkConnectionStatusChanged", true) == 0)
                {
                    // level is appended only when the event carries it, so the attribute appears
                    // only for connections that report one.
                    var text = $"id='{args.Args["id"]}' type='{args.Args["type"]}' status='{args.Args["status"]}' internet='{args.Args["internet"]}'";

                    if (args.Args.TryGetValue("level", out var lvl))
                    {
                        text += $" level='{args.Args["level"]}'";
                    }

                    var args2 = "<status " + text + "></status>";

                    HttpEventManager.GetInstance().SendEvent(topic, "networkconnectionstatus", args2, e);
                }

                else if (string.Compare(topic, "System/NetworkInterfaceStateChanged", true) == 0)
                {
                    var text = $"id='{args.Args["id"]}' type='{args.Args["type"]}' state='{args.Args["state"]}'";

                    var args2 = "<state " + text + "></state>";

                    HttpEventManager.GetInstance().SendEvent(topic, "networkinterfacestatechanged", args2, e);
                }

                else if (string.Compare(topic, "System/AccessPointModeChanged", true) == 0)
                {
                    // Access point mode changes are forwarded with no payload.
                    HttpEventManager.GetInstance().SendEvent(topic, "accesspointmodechanged", null, e);
                }

                else if (string.Compare(topic, "System/OnLowVirtualMemory", true) == 0)
                {
                    var text = $"<lowvirtualmemory level='{args.Args["value"]}'></lowvirtualmemory>";

                    HttpEventManager.GetInstance().SendEvent(topic, "lowvirtualmemory", text, e);
                }

                else if (string.Compare(topic, "System/OnCriticalLowVirtualMemory", true) == 0)
                {
                    var text = $"<criticallowvirtualmemory level='{args.Args["value"]}'></criticallowvirtualmemory>";

                    HttpEventManager.GetInstance().SendEvent(topic, "criticallowvirtualmemory", text, e);
                }
            }
        }

        /// <summary>
        /// Handles internal events
        /// </summary>
        /// <param name="sender">Supplies the object that generates the event.</param>
        /// <param name="topic">Supplies the event topic.</param>
        /// <param name="e">Supplies the event data.</param>
        public void ProcessEvents(object sender, string topic, EventArgs e)
        {
            // Routes subscribed EventManager topics into OnEventFired with a null sender, so they
            // are formatted like events from the services.
            OnEventFired(null, topic, e);
        }

        /// <summary>
        /// Applies a System/ActivateLog event only when module is http, ignoring case. Other
        /// modules, and module values that are not strings, are ignored. enable must be a boxed
        /// bool, as ActivateLog supplies.
        /// </summary>
        public void ActivateLogs(object sender, string topic, EventArgs e)
        {
            var args = (EventManagerArgs)e;

            if (string.Compare(args["module"] as string, "http", true) == 0)
            {
                m_LogActive = (bool)args["enable"];

                m_Logger.Log(TraceModule.WebServer, TraceLevel.Info, "HttpSystemService: Log Active set to {0}.", this.m_LogActive);
                HttpEventManager.GetInstance().SetLoggerActive(this.m_LogActive);
            }
        }

        #endregion internal event management

        /// <summary>
        /// Placeholder method to process a standard http query.
        /// Handled by the "Special" Http methods.
        /// </summary>
        /// <param name="context">Supplies the current Http context.</param>
        /// <returns>A string containing the payload of the request.</returns>
        protected override string ProcessRequestInternal(Core.HttpContext context)
        {
            return string.Empty;
        }

        /// <summary>
        /// Gets the IService instance according to a given HttpComponent.
        /// </summary>
        /// <param name="httpComponent">A reference to an HttpComponent</param>
        /// <returns>A valid IService instance or null.</returns>
        private IService GetService(Core.HttpComponent httpComponent)
        {
            // Prefixes are tested in this order, ignoring case, and the first match wins. Example:
            // system.network returns the system service, as do names starting with board,
            // illuminator or cellcarrier. An unmatched name returns null.
            if (httpComponent.Name.StartsWith("webserver", true, CultureInfo.InvariantCulture))
            {
                return (IService)m_WebServer;
            }
            else if (httpComponent.Name.StartsWith("system", true, CultureInfo.InvariantCulture))
            {
                return m_SystemService;
            }
            else if (httpComponent.Name.StartsWith("board", true, CultureInfo.InvariantCulture))
            {
                return m_SystemService;
            }
            else if (httpComponent.Name.StartsWith("eventrecorder", true, CultureInfo.InvariantCulture))
            {
                return m_EventRecorder;
            }
            else if (httpComponent.Name.StartsWith("alarm", true, CultureInfo.InvariantCulture))
            {
                return m_AlarmManager;
            }
            else if (httpComponent.Name.StartsWith("metarecorder", true, CultureInfo.InvariantCulture))
            {
                return m_MetadataRecorderService;
            }
            else if (httpComponent.Name.StartsWith("onvif", true, CultureInfo.InvariantCulture))
            {
                return m_OnVifService;
            }
            else if (httpComponent.Name.StartsWith("illuminator", true, CultureInfo.InvariantCulture))
            {
                return m_SystemService;
            }
            else if (httpComponent.Name.StartsWith("openjaus", true, CultureInfo.InvariantCulture))
            {
                return m_OpenJausService;
            }
            else if (httpComponent.Name.StartsWith("bodycamera", true, CultureInfo.InvariantCulture))
            {
                if (m_BodyCamService != null)
                {
                    return m_BodyCamService;
                }
                else
                {
                    return null;
                }
            }
            else if (httpComponent.Name.StartsWith("metadata", true, CultureInfo.InvariantCulture))
            {
                return m_MetadataService;
            }
            else if (httpComponent.Name.StartsWith("cellcarrier", true, CultureInfo.InvariantCulture))
            {
                return m_SystemService;
            }
            else if (httpComponent.Name.StartsWith("dockingstationtester", true, CultureInfo.InvariantCulture))
            {
                return m_DockingStationTesterService;
            }
            else if (httpComponent.Name.StartsWith("connmgr", true, CultureInfo.InvariantCulture))
            {
                return m_ConnectionManagerService;
            }
            else if (httpComponent.Name.StartsWith("temperaturemgr", true, CultureInfo.InvariantCulture))
            {
                return m_TemperatureManagerService;
            }
            else if (httpComponent.Name.StartsWith("temperaturesensor", true, CultureInfo.InvariantCulture))
            {
                return m_TemperatureManagerService;
            }

            // unknown component
            return null;
        }

        /// <summary>
        /// Updates the store path if the internal storage location changes.
        /// </summary>
        private void UpdateAppDataPath()
        {
            // The upload store is fetched with creation requested, and its FullName is read
            // directly.
            var uploadStore = EnvironmentInfo.GetPrivateDataStoreDirectory(SystemConstants.FirmareUpdateStore, true);

            m_privateUploadStore = uploadStore.FullName;

            var commonStore = EnvironmentInfo.GetPrivateDataStoreDirectory(new Guid(Constants.CommonStoreId), true);

            // When the common store is unavailable, the sysinfo and export paths keep their
            // previous values, which are null before the first successful call.
            if (commonStore != null)
            {
                m_SysInfoStore = Path.Combine(commonStore.FullName, "sysinfo");

                if (!Directory.Exists(m_SysInfoStore))
                {
                    Directory.CreateDirectory(m_SysInfoStore);
                }

                m_ExportStore = Path.Combine(commonStore.FullName, "export");

                if (!Directory.Exists(m_ExportStore))
                {
                    Directory.CreateDirectory(m_ExportStore);
                }
            }
        }

        /// <summary>
        /// Move task. Refreshes the store paths.
        /// </summary>
        private void ProcessDataStoreMove()
        {
            // Runs on the pool thread started by OnEventFired for System/PrivateDataStoreChanged.
            UpdateAppDataPath();
        }

        /// <summary>
        /// Executes one given action the configuration components given in input.
        /// </summary>
        /// <param name="context">Supplies the http context.</param>
        /// <param name="args">Supplies the current Http args.</param>
        /// <param name="action">Supplies an action to execute.</param>
        /// <returns>A string containing the answer to send.</returns>
        private string Execute(Core.HttpContext context, HttpRequestArgs args, string action)
        {
            // Each service is offered the request under its component prefix in this fixed order,
            // and the partial answers are concatenated in that order. The system service appears
            // under board, system, illuminator and cellcarrier, and the temperature manager under
            // two prefixes. For XML output, HttpComponent.RegroupComponents regroups the
            // concatenated fragments.
            StringBuilder result = new StringBuilder();

            result.Append(this.ExecuteRequestForService(context, args, action, m_SystemService, "board"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_SystemService, "system"));
            result.Append(this.ExecuteRequestForService(context, args, action, (IService)m_WebServer, "webserver"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_EventRecorder, "eventrecorder"));
            // database is routed through the service object, not through m_Database.
            result.Append(this.ExecuteRequestForService(context, args, action, (IService)m_DatabaseService, "database"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_AlarmManager, "alarm"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_MetadataRecorderService, "metarecorder"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_OnVifService, "onvif"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_SystemService, "illuminator"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_OpenJausService, "openjaus"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_BodyCamService, "bodycamera"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_MetadataService, "metadata"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_SystemService, "cellcarrier"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_DockingStationTesterService, "dockingstationtester"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_ConnectionManagerService, "connmgr"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_TemperatureManagerService, "temperaturemgr"));
            result.Append(this.ExecuteRequestForService(context, args, action, m_TemperatureManagerService, "temperaturesensor"));

            if (args.RequestOutputFormat == ResquestOutputFormat.xml)
            {
                return HttpComponent.RegroupComponents(result.ToString());
            }
            else
            {
                return result.ToString();
            }
        }

        /// <summary>
        /// Executes one given action on the configuration components specified by componentName.
        /// </summary>
        /// <param name="context">Supplies the http context.</param>
        /// <param name="args">Supplies a list of request arguments.</param>
        /// <param name="action">Supplies the action to be taken.</param>
        /// <param name="service">Supplied the service to check.</param>
        /// <param name="component">Supplies a component to be used.</param>
        /// <returns>A string containing the relevant configuration information.</returns>
        private string ExecuteRequestForService(Core.HttpContext context, HttpRequestArgs args, string action, IService service, string component)
        {
            // Gathers every requested component whose name starts with the prefix into one
            // transaction for this service, validating the service for each match. The action then
            // runs once on that transaction. Example: system.time and system.network are enlisted
            // together and executed once. A null service or no matching component gives an empty
            // string, so those components produce no output.
            var componentList = args.HttpComponentList;
            HttpTransaction httpTransaction = null;

            if (service != null)
            {
                foreach (HttpComponent httpComponent in componentList)
                {
                    if (httpComponent.Name.StartsWith(component, true, CultureInfo.InvariantCulture))
                    {
                        ValidateService(service);

                        if (httpTransaction == null)
                        {
                            httpTransaction = new HttpTransaction(args);
                        }

                        httpTransaction.Enlist(httpComponent);
                    }
                }

                if (httpTransaction != null)
                {
                    return this.ExecuteTransactionalConfigurationAction(httpTransaction, action, service);
                }
            }

            return string.Empty;
        }

        #region Implementation of IEventSubscribers

        /// <summary>
        /// Two topics feed ProcessEvents and so reach OnEventFired. System/ActivateLog goes to
        /// ActivateLogs, completing the round trip from the ActivateLog handler that fires it.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            List<EventSubscriberAttribute> list = new List<EventSubscriberAttribute>()
            {
                new EventSubscriberAttribute("Configuration/StatusParamChanged", ProcessEvents),
                new EventSubscriberAttribute("System/CleanStorage", ProcessEvents),
                new EventSubscriberAttribute("System/ActivateLog", ActivateLogs)
            };

            return list.GetEnumerator();
        }

        #endregion

        #region Implementation of IStatisticProviders

        /// <summary>
        /// The lambda reads HttpSystemServiceStatistics on each call, so every statistic query gets
        /// a fresh snapshot.
        /// </summary>
        public IEnumerator<StatisticAttribute> GetStatisticProviders()
        {
            List<StatisticAttribute> list = new List<StatisticAttribute>()
            {
                new StatisticAttribute("httpserver", true, () => { return this.HttpSystemServiceStatistics; })
            };

            return list.GetEnumerator();
        }

        #endregion
    }
}
