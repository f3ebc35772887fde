/*
 * Keeps a table of registered devices keyed by numeric id and runs their life cycle. Each
 * registration path takes an id from a persisted counter and builds a configuration from the '-1'
 * template entry. It then finds the device type in a plugin DLL by its protocol attribute and adds
 * the instance to the table, raising Devices/StateChanged. When a new board starts, saved devices
 * are created on a worker thread, and a background thread started by Initialize tries every two
 * seconds to start any device not yet started. Property writes, configuration-change events and
 * connection-state events become device updates, stops and simplified on/off events, and most
 * access to the table is done under m_LockObject.
 */
using Ion.Common;
using Ion.Common.Protocol;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Point_to_Point;
using Ion.Framework.Service;
using Ion.Framework.VideoArchive;
using Ion.Services.Devices.Common;
using Ion.Services.Devices.Data;
using Ion.Services.Media;
using Ion.Services.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Transactions;

namespace Ion.Services.Devices
{
    /// <summary>
    /// Implements the DeviceManagerService class.
    /// </summary>
    [DisplayName("ION Device Manager Service")]
    [Description("Device Manager Service")]
    [ServiceIdentifier("DeviceManagerService")]
    [ServiceCategory("14172748-DF67-4c76-A8A3-68F6289D33CF")]
    [ServiceVersion("1.0")]
    [HealthCheck("DeviceManagerService", "Device Manager", "internalservice", "Internal Services", HealthCheckState.initializing)]
    [EventPublisher("Configuration/ConfigurationChanged")]
    [EventPublisher("System/InstancesUpdated")]
    [EventPublisher("Device/ConnectionStateChanged")]
    [EventPublisher("Devices/SimpleConnectionStateChanged")]
    [EventPublisher("Devices/TamperingTriggered")]
    public class DeviceManagerService : BaseService, IDeviceManager, IDeviceSecurity
    {
        #region Fields

        /// <summary>
        /// Signalled by Shutdown to end the two-second wait loop in StartDeviceThread. It is
        /// created in Initialize before the thread is made, and closed and set to null in Shutdown.
        /// </summary>
        private ManualResetEvent m_StartDeviceStop;
        /// <summary>
        /// Read once at construction. It decides between the single BranoZo device and the saved
        /// device list in OnCpuStart, and limits the licensing check in
        /// IsAllowedAudioVideoStreaming to two board types.
        /// </summary>
        private readonly BoardInfoBoardType m_BoardType;
        /// <summary>
        /// Registered devices keyed by IDevice.Id. Add throws on a duplicate id, so each id maps to
        /// one device. Code that iterates the table copies the values first, because StopDevice
        /// removes entries.
        /// </summary>
        private readonly Dictionary<int, IDevice> m_DevicesUID = new Dictionary<int, IDevice>();
        /// <summary>
        /// Cache of device implementation types per protocol, filled by LoadProtocol when a plugin
        /// scan finds a match. Protocols that are not found are not cached, so each later request
        /// for them scans the plugins directory again.
        /// </summary>
        private readonly Dictionary<DeviceProtocol, Type> m_ProtocolAssemblies = new Dictionary<DeviceProtocol, Type>();
        /// <summary>
        /// Guards the device table and the per-board property updates. Monitor locks are reentrant,
        /// so UnRegisterDevice can call SetProperties and StopDevice while it already holds this
        /// lock.
        /// </summary>
        private readonly object m_LockObject = new object();
        /// <summary>
        /// Handle returned by ThreadManager for the start thread. A value of -1 means no thread was
        /// created, which lets Shutdown skip the stop step.
        /// </summary>
        private int m_StartDeviceThreadId = -1;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceManagerService"/> class.
        /// </summary>
        public DeviceManagerService()
            : base("devicemanager", true)
        {
            // The board type is resolved once here, with BoardInfoBoard.Unknown as the argument.
            // The field is readonly, so all later checks see the same value.
            m_BoardType = BoardInfoWrapper.GetBoardType(BoardInfoBoard.Unknown);

            AddPropertyRegInfo("MaxDeviceCount");
            // These subscriptions wire up the handlers further down. Connection changes become
            // simple on/off events, configuration changes are handled on a worker thread, a
            // started board creates the devices, and a started agent registers the HTTP service.
            AddEventSubscriber("Device/ConnectionStateChanged", OnConnectionStateChanged);
            AddEventSubscriber("Configuration/ConfigurationChanged", OnConfigurationChanged);
            

            AddEventSubscriber("System/BoardStarted", OnCpuStart);
            AddEventSubscriber("System/PostOnAgentStarted", OnPostAgentStarted);
            
        }

        #endregion

        #region BaseService

        /// <summary>
        /// Initializes the database.
        /// </summary>
        /// <returns></returns>
        public override bool InitializeDatabase()
        {
            // Any failure during migration or database creation marks the service critical with
            // invalid_data_format and returns false instead of throwing.
            try
            {
                //Backward compatibility migrate old NextBoardId
                Configuration oldConfig = Configuration.Retrieve("DeviceManagerService", GetType().Name, typeof(DeviceManagerServiceConfiguration), true);

                // The old configuration is read before CreateDatabase so that its NextBoardId can
                // still be copied once the database exists. The two Retrieve calls differ only in
                // their last argument.
                CreateDatabase(new string[] { "DeviceManagerServiceConfiguration.xml", "DeviceConfiguration.xml" },
                               new string[] { "DeviceManagerServiceConfiguration", "DeviceConfiguration" },
                               Resource.ResourceManager);

                m_Configuration = Configuration.Retrieve("DeviceManagerService", GetType().Name, typeof(DeviceManagerServiceConfiguration), false);

                // An existing older value wins. Otherwise the counter is rebuilt from the saved
                // device configurations.
                if (oldConfig != null && oldConfig["NextBoardId"] != null)
                {
                    m_Configuration["NextBoardId"] = oldConfig["NextBoardId"];
                    m_Configuration.Persist();
                }
                else
                {
                    // Reads every saved Device configuration, including the '-1' template entry.
                    List<DeviceConfiguration> listDevice = Configuration.RetrieveList<DeviceConfiguration>("Device");

                    int maxId;
                    // A list holding only the '-1' template means there are no real devices yet.
                    // Ids then start at 100, since maxId is 99 and one is added.
                    if ((listDevice.Count == 1) && (listDevice[0].UniqueId == "-1"))
                    {
                        maxId = 99;
                    }
                    else
                    {
                        // Otherwise the next id is one past the highest saved id. For example,
                        // devices 100, 101 and 105 give NextBoardId 106, so the gaps are not
                        // filled.
                        maxId = listDevice.Max(x => x.GetUniqueIdInt());
                    }

                    m_Configuration["NextBoardId"] = maxId + 1;
                    m_Configuration.Persist();
                }
            }
            catch
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.invalid_data_format);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Intializes the service.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            try
            {
                // The base class must initialize first. If it fails, health is set critical with
                // the initialization code and the start thread is never created.
                if (!base.Initialize())
                {
                    HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                    HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                    return false;
                }

                IThreadManager threadManager = ThreadManager.GetInstance();

                // The event starts non-signalled, so StartDeviceThread keeps looping until
                // Shutdown sets it.
                m_StartDeviceStop = new ManualResetEvent(false);
                m_StartDeviceThreadId = threadManager.CreateThread("StartDeviceThread", new ThreadStart(StartDeviceThread), true);
            }
            catch (Exception ex)
            {
                HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.critical;
                HealthCheckManager.GetInstance().AddErrorCode(Description.Identifier, HealthCheckErrorCode.initialization);
                m_Logger.Log(TraceModule.DeviceManagerService, "Initialization error", ex);
                return false;
            }

            // Healthy is reported only after the thread exists. Every failure path above returns
            // before this line.
            HealthCheckManager.GetInstance()[Description.Identifier] = HealthCheckState.healthy;
            return true;
        }

        /// <summary>
        /// Shuts down the service.
        /// </summary>
        public override void Shutdown()
        {
            // The order matters here. The event is set first so the thread leaves its WaitOne
            // loop, then StopThread is given 3000 ms, and only after that are the devices stopped
            // and disposed.
            if (m_StartDeviceThreadId != -1)
            {
                m_StartDeviceStop.Set();
                ThreadManager.GetInstance().StopThread(m_StartDeviceThreadId, 3000);
                m_StartDeviceThreadId = -1;
            }

            // This is checked separately from the thread id, because Initialize can create the
            // event and then fail in CreateThread.
            if (m_StartDeviceStop != null)
            {
                m_StartDeviceStop.Close();
                m_StartDeviceStop = null;
            }
            // The deleted flag is false here, so devices are stopped as part of shutdown;
            // UnRegisterDevice passes true instead.
            StopAndDisposeDevices(false);
            base.Shutdown();
        }

        /// <summary>
        /// Validate the service.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // No checks are made, so the service reports itself valid every time.
            return true;
        }

        /// <summary>
        /// Sets the properties.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <returns></returns>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            // The whole update runs under the device lock, so a board cannot be unregistered or
            // replaced while its properties are being applied.
            lock (m_LockObject)
            {
                // Update the device configurable properties
                List<PropertyDescription> updatedProps = base.SetProperties(properties);

                // Sort properties into boards
                Dictionary<int, List<PropertyDescription>> boardDictionary = SortProperties(updatedProps);

                // Each board is handled separately. Only properties whose status came back ok are
                // pushed to that board's device, so a rejected value leaves the other accepted
                // values in effect.
                foreach (int boardId in boardDictionary.Keys)
                {
                    List<PropertyDescription> propDescs = boardDictionary[boardId];

                    PropertyNameList namePropByBoard = new PropertyNameList();
                    // Stop if an important attribute was modified
                    bool stopDevice = false;
                    bool fireState = false;
                    foreach (PropertyDescription propDesc in propDescs)
                    {
                        if (propDesc.Status == AttributeStatus.ok)
                        {
                            // Names are collected per board, so each device receives only its own
                            // accepted properties, by both name and alternate name.
                            namePropByBoard.AddPropertyName(propDesc.Name, propDesc.AlternateName);

                            // A change to any of these connection settings stops the device. On
                            // its next pass StartDeviceThread starts devices whose IsStarted is
                            // false, which makes them connect with the new values.
                            if ((new string[] { "Username", "Password", "HttpPort", "Host", "ProfileToken", "Transport", "Url" }).Contains(propDesc.Name))
                            {
                                stopDevice = true;
                            }
                            fireState = true;
                        }
                    }

                    // Boards with no registered device are skipped; their values stay as
                    // base.SetProperties left them.
                    if (m_DevicesUID.ContainsKey(boardId))
                    {
                        IDevice device = m_DevicesUID[boardId];

                        // The configuration is pushed only when at least one property was
                        // accepted. It happens before the stop, so the device already holds the
                        // new values when it is next started.
                        if (namePropByBoard.Count > 0)
                        {
                            device.UpdateConfigurationToDestination(namePropByBoard);
                        }
                        if (stopDevice)
                        {
                            // Stop the device
                            device.Stop(false);
                        }
                        // Any accepted change, whether connection-related or not, is announced as
                        // Devices/StateChanged with state Added, the same state used at
                        // registration.
                        if (fireState)
                        {
                            EventManagerArgs args = new EventManagerArgs(device.ToString());
                            args["state"] = DeviceState.Added.ToString();
                            RaiseEvent("DeviceManagerService", "Devices/StateChanged", args);
                        }
                    }
                }

                // Remove temporary room properties from the list
                for (int i = (updatedProps.Count - 1); i >= 0; --i)
                {
                    // The loop runs backwards so RemoveAt does not shift entries that are still to
                    // be checked. Temporary properties took part in the update but are not
                    // returned to the caller.
                    if (updatedProps[i].IsTemporary)
                    {
                        updatedProps.RemoveAt(i);
                    }
                }

                return (updatedProps);
            }
        }

        /// <summary>
        /// Saves the properties.
        /// </summary>
        /// <param name="propertyNames">The property names.</param>
        /// <returns></returns>
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            List<PropertyDescription> propDescs = new List<PropertyDescription>();

            lock (m_LockObject)
            {
                // Persist returns the descriptions of what it saved. A null list adds nothing to
                // the combined result.
                List<PropertyDescription> propList = m_Configuration.Persist(propertyNames);
                if (propList != null)
                    propDescs.AddRange(propList);

                // Each device is cast to DataObject, because persistence is called on DataObject
                // rather than on IDevice. The cast throws for a device that is not a DataObject.
                foreach (DataObject device in m_DevicesUID.Values.Cast<DataObject>())
                {
                    propList = device.Persist(propertyNames);
                    if (propList != null)
                        propDescs.AddRange(propList);
                }

            }

            return (propDescs);
        }

        #endregion


        #region IDeviceManager

        /// <summary>
        /// Gets the maximum device count.
        /// </summary>
        /// <value>
        /// The maximum device count.
        /// </value>
        [Property(ComponentAttributeName = "#.maxdevicecount", ReadOnly = true, ReadAccess = 4, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
        public virtual int MaxDeviceCount { get { return 32; } }

        /// <summary>
        /// Gets or sets the security key.
        /// </summary>
        /// <value>
        /// The security key.
        /// </value>
        public string SecurityKey { get; set; }

        /// <summary>
        /// Gets or sets the next board id.
        /// </summary>
        /// <value>
        /// The next board id.
        /// </value>
        public int NextBoardId
        {
            get
            {
                // The value is kept in the service configuration and converted on every read. Each
                // set persists at once, so the counter survives restarts.
                return Convert.ToInt32(m_Configuration["NextBoardId"]);
            }
            set
            {
                m_Configuration["NextBoardId"] = value;
                m_Configuration.Persist();
            }
        }

        /// <summary>
        /// Register the device.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="host">The host.</param>
        /// <param name="port">The port.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns></returns>
        public string RegisterDevice(string name, string host, int port, string username, string password, DeviceProtocol protocol, string streamUri)
        {
            // Forwards with an empty GUID, so the called overload stores an empty DeviceGuid.
            return RegisterDevice(name, string.Empty, host, port, username, password, protocol, streamUri);
        }

        /// <summary>
        /// Registers the device.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="host">The host.</param>
        /// <param name="port">The port.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="protocol">The protocol.</param>
        /// <param name="streamUri">The stream URI.</param>
        /// <returns></returns>
        public string RegisterDevice(string name, string guid, string host, int port, string username, string password, DeviceProtocol protocol, string streamUri)
        {
            // The id is taken before anything else, so it stays consumed even if registration
            // later throws or returns null.
            int boardId = GetAndIncrementNextBoardId();

            DeviceConfiguration defaultCfg = RetrieveDefaultDeviceConfiguration(boardId, name, string.Empty, host, port, username, password);
            // DeviceGuid and StreamingUri are stored as empty strings, not null, when they are not
            // given.
            defaultCfg["DeviceGuid"] = string.IsNullOrEmpty(guid) ? string.Empty : guid;
            defaultCfg["StreamingUri"] = string.IsNullOrEmpty(streamUri) ? string.Empty : streamUri;

            // Returns the device's ToString text, or null when no plugin implements the protocol.
            return (RegisterDeviceInternal(boardId, defaultCfg, protocol))?.ToString();
        }

        /// <summary>
        /// Registers the device.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="host">The host.</param>
        /// <param name="port">The port.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="protocol">The protocol.</param>
        /// <returns></returns>
        public IDevice RegisterDevice(string name, string host, int port, string username, string password, DeviceProtocol protocol)
        {
            int boardId = GetAndIncrementNextBoardId();

            DeviceConfiguration defaultCfg = RetrieveDefaultDeviceConfiguration(boardId, name, string.Empty, host, port, username, password);

            IDevice device = RegisterDeviceInternal(boardId, defaultCfg, protocol);
            return (device);
        }

        /// <summary>
        /// Registers the device.
        /// </summary>
        /// <param name="device">The device.</param>
        public void RegisterDevice(IDevice device)
        {
            // An already-built device is added as it is. No id is taken from the counter, no
            // configuration is built and MaxDeviceCount is not checked. A device whose Id is
            // already present makes Dictionary.Add throw.
            AddDeviceToList(device, DeviceState.Added);
        }

        /// <summary>
        /// Registers the onvif device.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="host">The host.</param>
        /// <param name="port">The port.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="profiletoken">The profile token.</param>
        /// <param name="transport">The transport.</param>
        /// <returns></returns>
        public IDevice RegisterOnvifDevice(string name, string description, string host, int port, string username, string password, string profiletoken, DeviceTransport transport)
        {
            // Forwards with secured set to false.
            return RegisterOnvifDevice(name, description, host, port, username, password, profiletoken, transport, false);
        }

        /// <summary>
        /// Registers the Onvif device.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="host">The host.</param>
        /// <param name="port">The port.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <param name="profiletoken">The profile token.</param>
        /// <param name="transport">The transport.</param>
        /// <param name="secured">If set to <c>true</c> [secured].</param>
        /// <returns></returns>
        public IDevice RegisterOnvifDevice(string name, string description, string host, int port, string username, string password, string profiletoken, DeviceTransport transport, bool secured)
        {
            // ONVIF devices add ProfileToken, Transport (stored as the enum name) and Secured on
            // top of the common fields. ProfileToken and Transport are among the names that stop a
            // device in SetProperties.
            int boardId = GetAndIncrementNextBoardId();

            DeviceConfiguration defaultCfg = RetrieveDefaultDeviceConfiguration(boardId, name, description, host, port, username, password);

            defaultCfg["ProfileToken"] = profiletoken;
            defaultCfg["Transport"] = transport.ToString();
            defaultCfg["Secured"] = secured;

            return (RegisterDeviceInternal(boardId, defaultCfg, DeviceProtocol.OnVif));
        }

        /// <summary>
        /// Registers a generic RTSP device.
        /// </summary>
        /// <param name="name">The device name.</param>
        /// <param name="description">The device description.</param>
        /// <param name="streamUri">The RTSP URI.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns>The registered device object.</returns>
        public IDevice RegisterGenericDevice(string name, string description, string streamUri, string username, string password)
        {
            // The id is consumed before the stream is validated, so a rejected URI still advances
            // NextBoardId.
            int boardId = GetAndIncrementNextBoardId();

            DeviceConfiguration defaultCfg = RetrieveDefaultDeviceConfiguration(boardId, name, description, streamUri, username, password);

            // The RTSP source is probed before anything is registered. Each failure status becomes
            // an exception whose message is an error code.
            ConnectionStatus result = ValidateGenericRtspSource(streamUri, username, password);

            // Only the five listed statuses throw. Connected, and any status not listed, falls
            // through and the device is registered.
            switch (result)
            {
                case ConnectionStatus.Unauthorized:
                    throw new InvalidOperationException("E_GENERIC_RTSP_INVALID_CREDENTIALS");
                case ConnectionStatus.Unknown:
                    throw new InvalidOperationException("E_GENERIC_RTSP_INVALID_URI");
                case ConnectionStatus.NotSupported:
                    throw new InvalidOperationException("E_GENERIC_RTSP_UNSUPPORTED_CODEC");
                case ConnectionStatus.NotStarted:
                    throw new InvalidOperationException("E_GENERIC_RTSP_STREAMING_ERROR");
                case ConnectionStatus.Starting:
                    throw new InvalidOperationException("E_GENERIC_RTSP_CONNECTION_ERROR");
            }

            return (RegisterDeviceInternal(boardId, defaultCfg, DeviceProtocol.Generic));
        }

        /// <summary>
        /// Validate generic RTSP source.
        /// </summary>
        /// <param name="streamUri">The RTSP URI.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns>The result of the RTSP validation.</returns>
        private ConnectionStatus ValidateGenericRtspSource(string streamUri, string username, string password)
        {
            // Both variables are declared outside the try so the finally block can dispose
            // whichever client was created.
            P2PActiveClient clt = null;
            P2PActiveRtspClient rtspClt = null;
            try
            {
                if (string.IsNullOrWhiteSpace(streamUri))
                {
                    return ConnectionStatus.Unknown;
                }

                // Insert username:password in URI.
                string uri = streamUri;
                if (!string.IsNullOrEmpty(username))
                {
                    // A null password becomes empty, which gives 'user:@'.
                    string authentication = $"{username}:{password ?? string.Empty}@";
                    if (uri.IndexOf(authentication) != 7)
                    {
                        uri = uri.Insert(7, authentication);
                    }
                }

                // List of supported codecs
                List<P2PActiveClientSupportedCodec> codecs = new List<P2PActiveClientSupportedCodec>() { P2PActiveClientSupportedCodec.H264 };

                // Create the client (we use a timeout of 5 seconds, as the check is done through the UI).
                clt = P2PActiveClient.CreateP2PActiveClient(uri, 1, string.Empty, codecs, 5, false);
                // The factory can return a client other than the RTSP one. Only the RTSP client
                // can be tested, so any other client counts as an unknown URI.
                rtspClt = clt as P2PActiveRtspClient;
                if (rtspClt == null)
                {
                    return ConnectionStatus.Unknown;
                }

                // Force unicast  as DeviceManager does not work with multicast
                rtspClt.ForceUnicast();

                // TestConnection reports its result as text. It is matched case-insensitively, and
                // a null result falls to the default branch.
                string status = rtspClt.TestConnection(uri);
                switch (status?.ToLowerInvariant())
                {
                    case "connected":
                        return ConnectionStatus.Connected;
                    case "unauthorized":
                        return ConnectionStatus.Unauthorized;
                    case "unsupportedcompression":
                        return ConnectionStatus.NotSupported;
                    case "invalid":
                    case "urinotfound":
                        return ConnectionStatus.Unknown;
                    case "notconnected":
                        return ConnectionStatus.NotStarted;
                    // These three share Starting, which RegisterGenericDevice reports as
                    // E_GENERIC_RTSP_CONNECTION_ERROR. Any text not listed is treated as Unknown,
                    // that is, an invalid URI.
                    case "connecting":
                    case "servernotfound":
                    case "resourcesunavailable":
                        return ConnectionStatus.Starting;
                    default:
                        return ConnectionStatus.Unknown;
                }
            }
            catch
            {
                // Any exception while creating or testing the client is reported as Unknown, which
                // the caller turns into E_GENERIC_RTSP_INVALID_URI.
                return ConnectionStatus.Unknown;
            }
            finally
            {
                // Dispose
                if (rtspClt != null)
                {
                    // When the cast succeeded, rtspClt and clt are the same object, so only one of
                    // them is disposed.
                    rtspClt.Dispose();
                }
                else
                {
                    clt?.Dispose();
                }
            }
        }

        /// <summary>
        /// Unregister the device.
        /// </summary>
        /// <param name="deviceId">The board id.</param>
        /// <returns></returns>
        public string UnRegisterDevice(int deviceId)
        {
            // Returns the removed device's ToString text, or an empty string when no device has
            // this id.
            string result = "";
            lock (m_LockObject)
            {
                if (m_DevicesUID.TryGetValue(deviceId, out IDevice device))
                {
                    // The services that use this board are collected while the device still
                    // exists, so each one can be told through System/InstancesUpdated afterwards.
                    List<string> impactedServices = ServiceManager.GetInstance().GetServicesManagingComponentFromBoard(deviceId);

                    // The device is disabled through SetProperties, like any client write, so the
                    // Enabled change reaches the device and is announced before the device is
                    // stopped.
                    var enabledFalse = new List<PropertyDescription>()
                    {
                        new PropertyDescription("Enabled", $"{device}.enabled", AttributeStatus.none)
                        {
                            Value = false
                        }
                    };
                    this.SetProperties(enabledFalse);

                    // With deleted set to true, StopDevice stops the device and takes it out of
                    // the table before its data object is removed.
                    StopDevice(device, true);
                    ((DataObject)device).Remove();

                    result = device.ToString();

                    EventManagerArgs args = new EventManagerArgs(result);
                    args["state"] = DeviceState.Removed.ToString();
                    RaiseEvent("DeviceManagerService", "Devices/StateChanged", args);

                    // One System/InstancesUpdated event is fired for each service that used this
                    // board.
                    foreach (string service in impactedServices)
                    {
                        EventManagerArgs eventArgs = new EventManagerArgs(service);
                        EventManager.GetInstance().Fire(this, "System/InstancesUpdated", eventArgs);
                    }

                    // Dispose comes last, after every event that uses the device's text has been
                    // raised.
                    device.Dispose();
                }
            }
            // Archive cleanup runs outside the lock, and it runs even when no device had this id.
            CleanUpRecording(deviceId);
            return result;
        }

        /// <summary>
        /// The pattern matches the video input archive entries for the device; for device 105 it is
        /// 'videoinput_*:105'. Errors are logged and not rethrown, so a failed cleanup does not
        /// stop registration or removal.
        /// </summary>
        private static void CleanUpRecording(int deviceId)
        {
            try
            {
                //cleanup videoinput archive attached to the device
                VideoArchiveIndex.GetInstance().RemoveArchiveEntries("*", $"videoinput_*:{deviceId}");
            }catch(Exception e)
            {
                IonLogger.GetInstance().Log(TraceModule.Devices, "CleanUpRecording Failed", e);
            }

        }

        /// <summary>
        /// Determines whether [contains] [the specified identifier].
        /// </summary>
        /// <param name="deviceId">The device unique identifier.</param>
        /// <returns>
        ///   <c>true</c> if [contains] [the specified identifier]; otherwise, <c>false</c>.
        /// </returns>
        public bool DeviceExist(int deviceId)
        {
            lock (m_LockObject)
            {
                return m_DevicesUID.ContainsKey(deviceId);
            }
        }


        /// <summary>
        /// Gets a device by the specified id.
        /// </summary>
        /// <param name="deviceId">The unique identifier.</param>
        /// <returns></returns>
        public IDevice GetDevice(int deviceId)
        {
            // Returns null for an unknown id. Only the lookup is locked; the caller uses the
            // returned device without the lock.
            IDevice device = null;

            lock (m_LockObject)
            {
                // Try to get the device by its number.
                m_DevicesUID.TryGetValue(deviceId, out device);
            }

            return (device);
        }

        /// <summary>
        /// A device's attribute ("device:100.name") is a property of the device of that board.
        /// </summary>
        protected override System.Reflection.PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
        {
            // Names starting with 'device:', in any case, are resolved against the device whose
            // board id ServiceManager takes from that name. The property is looked up on the
            // device's runtime type, so members of the concrete plugin class are reachable. Any
            // other name, or a board with no device, goes to the base lookup.
            IDevice device = (alternatePropertyName ?? string.Empty).StartsWith("device:", StringComparison.OrdinalIgnoreCase) ? GetDevice(ServiceManager.GetBoardIdFromComponentName(alternatePropertyName)) : null;
            if (device == null)
                return base.GetPropertyInfo(propertyName, alternatePropertyName, out instance);
            instance = device;
            // GetProperty returns null when the device type has no such property, but instance is
            // still set to the device.
            return device.GetType().GetProperty(propertyName);
        }

        /// <summary>
        /// Gets a list of all devices.
        /// </summary>
        /// <value>
        /// The device list.
        /// </value>
        public IEnumerable<IDevice> DeviceList
        {
            get
            {
                lock (m_LockObject)
                {
                    // A copied list is returned, so callers can enumerate it while devices are
                    // added or removed.
                    return m_DevicesUID.Values.ToList();
                }
            }
        }

        /// <summary>
        /// Raises the tampering event for the specified device.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="state"></param>
        public void Tampering(int deviceId, bool state)
        {
            lock (m_LockObject)
            {
                // An unknown id is ignored, and no event is raised.
                if (m_DevicesUID.ContainsKey(deviceId))
                {
                    IDevice device = m_DevicesUID[deviceId];
                    Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " - Tampering detected: " + device.Id.ToString() + ", state: " + state.ToString());

                    EventManagerArgs eventArgs = new EventManagerArgs(device.ToString());
                    eventArgs["name"] = device.Name;
                    // The event carries the device name and the state as 'True' or 'False', the
                    // text bool.ToString gives.
                    eventArgs["state"] = state.ToString();

                    RaiseEvent("DeviceManagerService", "Devices/TamperingTriggered", eventArgs);
                }
            }
        }

        /// <summary>
        /// Check if allow audio/video or audio stream
        /// </summary>
        /// <param name="inputId">The input id.</param>
        /// <returns>
        ///   <c>true</c> if [is allowed audio/video or audio streaming]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAllowedAudioVideoStreaming(string inputId)
        {
            bool isAllowedAudioVideoStreaming = true;

            lock (m_LockObject)
            {
                // Only these two board types consult licensing. On any other board, or with an
                // empty table, streaming is allowed.
                if (m_BoardType == BoardInfoBoardType.BranoZo || m_BoardType == BoardInfoBoardType.SingleHD)
                {
                    if (m_DevicesUID.Count > 0)
                    {
                        // The first entry the dictionary yields decides for every input. If that
                        // device does not implement IDeviceLicensing, the answer stays true.
                        var deviceFirst = m_DevicesUID.FirstOrDefault();
                        IDeviceLicensing deviceLicensing = deviceFirst.Value as IDeviceLicensing;
                        if (deviceLicensing != null)
                        {
                            isAllowedAudioVideoStreaming = deviceLicensing.CanAcquireStreamLicense(inputId);
                        }
                    }
                }
            }

            return isAllowedAudioVideoStreaming;
        }

        #endregion

        #region Private Methods

        private int GetAndIncrementNextBoardId()
        {
            int nextBoardId;
            // Lock the board creation for unique id
            lock (DataObject.s_UniqueIdLockObject)
            {
                // The counter is read and incremented under the shared DataObject unique-id lock,
                // so two registrations on different threads cannot get the same id. The increment
                // persists through the NextBoardId setter.
                nextBoardId = NextBoardId;
                NextBoardId++;
            }
            return nextBoardId;
        }

        /// <summary>
        /// Registration order under the device lock: refuse with IonException code 403 once the
        /// table holds MaxDeviceCount devices (32 here), find the plugin type, clear archive
        /// entries left under this id, then create and add the device inside a transaction.
        /// </summary>
        private IDevice RegisterDeviceInternal(int deviceId, DeviceConfiguration defaultCfg, DeviceProtocol protocol)
        {
            lock (m_LockObject)
            {
                if (m_DevicesUID.Count >= MaxDeviceCount)
                {
                    throw new IonException("E_MAX_DEVICE_LIMIT_REACHED", 403);
                }

                Type assembly = LoadProtocol(protocol);
                if (assembly == null)
                {
                    // A missing plugin returns null instead of throwing, and the id taken by the
                    // caller stays consumed.
                    return null;
                }

                Device device = null;

                CleanUpRecording(deviceId);

                // Creation and table insertion run in one ambient transaction. If either step
                // throws, Complete is not reached and the scope does not commit the work enlisted
                // in it.
                using (TransactionScope transaction = new TransactionScope(TransactionScopeOption.Required))
                {
                    // The plugin type is built by reflection, with the id and the configuration as
                    // constructor arguments.
                    device = Reflection.CreateInstance(assembly.AssemblyQualifiedName, deviceId, defaultCfg) as Device;

                    AddDeviceToList(device, DeviceState.Added);

                    transaction.Complete();
                }

                return (device);
            }
        }

        /// <summary>
        /// Retrieves the default device configuration.
        /// </summary>
        /// <param name="deviceId">The board id.</param>
        /// <param name="name">The camera name.</param>
        /// <param name="host">The host.</param>
        /// <param name="port">The port.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        private static DeviceConfiguration RetrieveDefaultDeviceConfiguration(int deviceId, string name, string description, string host, int port, string username, string password)
        {
            // Each new device starts from the configuration stored under the '-1' entry, and the
            // common fields are then overwritten.
            DeviceConfiguration config = Configuration.Retrieve<DeviceConfiguration>("-1", "Device", true);

            // An empty name becomes 'Device <id>', for example 'Device 105', and an empty
            // description falls back to the name.
            if (string.IsNullOrEmpty(name))
            {
                name = $"Device {deviceId}";
            }

            if (string.IsNullOrEmpty(description))
            {
                description = name;
            }

            config["Name"] = name;
            config["Description"] = description;
            // IsInternal is false for every device registered through these builders;
            // CreateBranoZoDevice sets its device to internal.
            config["IsInternal"] = false;
            config["Host"] = host;
            config["Port"] = port;
            config["Username"] = username;
            config["Password"] = password;

            return (config);
        }

        /// <summary>
        /// Retrieves the default device configuration.
        /// </summary>
        /// <param name="deviceId">The board Id.</param>
        /// <param name="name">The camera name.</param>
        /// <param name="streamUri">The stream URI.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        private static DeviceConfiguration RetrieveDefaultDeviceConfiguration(int deviceId, string name, string description, string streamUri, string username, string password)
        {
            DeviceConfiguration config = Configuration.Retrieve<DeviceConfiguration>("-1", "Device", true);

            if (string.IsNullOrEmpty(name))
            {
                name = $"Device {deviceId}";
            }
            if (string.IsNullOrEmpty(description))
            {
                description = name;
            }

            config["Name"] = name;
            config["Description"] = description;
            config["IsInternal"] = false;
            config["StreamingUri"] = streamUri;
            config["Host"] = string.Empty;
            config["Port"] = "554";

            // Host and port are taken from the stream URI when it parses as absolute; a URI with
            // host cam1 and port 8554 gives Host cam1 and Port 8554. If Uri reports port -1, or
            // the URI does not parse, the defaults stay: an empty host and port '554'.
            if (!string.IsNullOrWhiteSpace(streamUri) && Uri.TryCreate(streamUri, UriKind.Absolute, out Uri uri))
            {
                config["Host"] = uri.Host;
                if (uri.Port != -1)
                {
                    config["Port"] = uri.Port;
                }
            }

            config["Username"] = username;
            config["Password"] = password;

            return (config);
        }

        /// <summary>
        /// Groups properties by BoardId and keeps their order within each board, so SetProperties
        /// can handle one board at a time.
        /// </summary>
        private static Dictionary<int, List<PropertyDescription>> SortProperties(List<PropertyDescription> propDescs)
        {
            Dictionary<int, List<PropertyDescription>> boardDictionary = new Dictionary<int, List<PropertyDescription>>();
            foreach (PropertyDescription propDesc in propDescs)
            {
                if (!boardDictionary.ContainsKey(propDesc.BoardId))
                {
                    boardDictionary[propDesc.BoardId] = new List<PropertyDescription>();
                }
                boardDictionary[propDesc.BoardId].Add(propDesc);
            }

            return (boardDictionary);
        }

        #endregion

        #region Devices

        private void CreateRegisteredDevices()
        {
            try
            {
                // Retrieves all camera configurations
                List<DeviceConfiguration> cfgs = Configuration.RetrieveList<DeviceConfiguration>("Device");
                for (int i = 0; i < cfgs.Count; i++)
                {
                    DeviceConfiguration cfg = cfgs[i];

                    // The '-1' entry is the template for new devices, not a device itself.
                    if (cfg.UniqueId != "-1")
                    {
                        try
                        {
                            // If a protocol plugin is missing, LoadProtocol returns null; the
                            // device is then logged and the loop goes on with the others.
                            Type assembly = LoadProtocol((DeviceProtocol)Enum.Parse(typeof(DeviceProtocol), (string)cfg["Protocol"]));

                            // Saved devices are built from their stored configuration, so this
                            // path does not take ids from NextBoardId.
                            Device device = Reflection.CreateInstance(assembly.AssemblyQualifiedName, cfg) as Device;
                            AddDeviceToList(device, DeviceState.Added);
                        }
                        catch (Exception ex)
                        {
                            IonLogger.GetInstance().Log(TraceModule.Devices, ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Devices, ex);
            }
        }

        private void CreateBranoZoDevice()
        {
            IConfigurationSettings settings = ConfigurationSettings.GetInstance();

            // Without a '-id' global argument no device is created. When it is present, its value
            // becomes the device's CloudDeviceId.
            if (string.IsNullOrEmpty(settings.GetGlobalArguments("-id")))
            {
                return;
            }

            Type assembly = LoadProtocol(DeviceProtocol.BranoZo);
            // This device's configuration comes from MemoryConfiguration, not from the saved
            // Device list read by CreateRegisteredDevices.
            IConfiguration cfg = MemoryConfiguration.CreateNewFromTemplate("0", "-1", "Device", typeof(DeviceConfiguration));
            cfg["CloudDeviceId"] = settings.GetGlobalArguments("-id");

            Device device = Reflection.CreateInstance(assembly.AssemblyQualifiedName, cfg) as Device;
            device.Host = "127.0.0.1";
            device.HttpPort = settings.OverrideWebServerPort;
            device.IsInternal = true;

            AddDeviceToList(device, DeviceState.Added);
        }

        private void AddDeviceToList(IDevice device, DeviceState state)
        {
            lock (m_LockObject)
            {
                // Only the insertion is locked; the event is raised after the lock is released.
                // Add throws ArgumentException when the id is already present, and then no event
                // is raised.
                m_DevicesUID.Add(device.Id, device);
            }

            EventManagerArgs eventArgs = new EventManagerArgs(device.ToString());
            eventArgs["state"] = state.ToString();

            RaiseEvent("DeviceManagerService", "Devices/StateChanged", eventArgs);
        }

        private Type LoadProtocol(DeviceProtocol protocol)
        {
            bool found = false;

            // A cache hit returns at once. Otherwise every DLL in the plugins directory is scanned
            // in the order GetFiles returns them.
            if (!m_ProtocolAssemblies.ContainsKey(protocol))
            {
                if (EnvironmentInfo.GetPluginsDirectory().Exists == true)
                {
                    FileInfo[] files = EnvironmentInfo.GetPluginsDirectory().GetFiles("*.dll");

                    foreach (FileInfo file in files)
                    {
                        List<Type> listTypes;

                        listTypes = Reflection.GetTypesWithInterface(typeof(IDevice), file.FullName);
                        if (listTypes != null && listTypes.Count > 0)
                        {
                            foreach (Type type in listTypes)
                            {
                                // Only the first ProtocolAttribute on a type is compared, and the
                                // first matching type wins. The inner break ends the type loop and
                                // the outer one ends the file scan.
                                ProtocolAttribute[] protocolAttributes = (ProtocolAttribute[])type.GetCustomAttributes(typeof(ProtocolAttribute), true);
                                if (protocolAttributes != null && protocolAttributes.Length > 0 && protocolAttributes[0].DeviceProtocol == protocol)
                                {
                                    m_ProtocolAssemblies[protocol] = type;
                                    found = true;
                                    break;
                                }
                            }
                        }

                        if (found)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                return (m_ProtocolAssemblies[protocol]);
            }

            // A missing plugins directory, or no matching type, gives null.
            if (found == false)
            {
                return (null);
            }

            return (m_ProtocolAssemblies[protocol]);
        }

        #endregion

        #region Thread

        private void StartDeviceThread()
        {
            try
            {
                // Each pass waits up to 2000 ms on the stop event. WaitOne returns true once
                // Shutdown sets the event, which ends the loop, and the true argument exits the
                // synchronization context before waiting.
                while (!m_StartDeviceStop.WaitOne(2000, true))
                {
                    try
                    {
                        // If CertManager has no instance, the loop ends and this thread makes no
                        // further start attempts.
                        if (CertManager.GetInstance() == null)
                        {
                            break;
                        }

                        List<IDevice> devices = null;

                        // The table is copied under the lock and the starts run outside it, so a
                        // slow Start does not block registration or property updates.
                        lock (m_LockObject)
                        {
                            devices = new List<IDevice>(m_DevicesUID.Values);
                        }

                        foreach (IDevice device in devices)
                        {
                            try
                            {
                                // Devices that already report IsStarted are skipped, so each pass
                                // only tries the ones that are not running.
                                if (!device.IsStarted)
                                {
                                    // When SecurityKey is set, it is handed to devices
                                    // implementing IDeviceSecurity just before each start attempt.
                                    if (device is IDeviceSecurity secuDevice && !string.IsNullOrEmpty(SecurityKey))
                                    {
                                        secuDevice.SecurityKey = SecurityKey;
                                    }

                                    // A successful start fires System/BoardStarted with IsNew and
                                    // IsExternal set to true. OnCpuStart also handles that topic,
                                    // but a device id of 100 or more fails its below-100 check, so
                                    // no creation is triggered again.
                                    if (device.Start())
                                    {
                                        EventManagerArgs args = new EventManagerArgs("DeviceManager");
                                        args.Args.Add(EventArgsNames.BoardId, device.Id);
                                        args.Args.Add(EventArgsNames.IsNew, true);
                                        args.Args.Add(EventArgsNames.IsExternal, true);

                                        EventManager.GetInstance().Fire(this, "System/BoardStarted", args);
                                    }
                                    else
                                    {
                                        // A failed start reports the device's current state
                                        // through System/BoardStartFailed. If IsStarted stays
                                        // false, the device is tried again on the next pass.
                                        EventManagerArgs args = new EventManagerArgs("DeviceManager");
                                        args.Args.Add(EventArgsNames.BoardId, device.Id);
                                        args.Args.Add(EventArgsNames.IsExternal, true);
                                        args.Args.Add(EventArgsNames.ConnectionState, device.DeviceState.ToString());

                                        EventManager.GetInstance().Fire(this, "System/BoardStartFailed", args);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A device whose start throws is logged and the pass goes on
                                // with the others; it is tried again on the next pass.
                                IonLogger.GetInstance().Log(TraceModule.Devices, ex);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                IonLogger.GetInstance().Log(TraceModule.Devices, ex);
            }
        }

        #endregion

        #region Utility

        private void StopAndDisposeDevices(bool deleted)
        {
            lock (m_LockObject)
            {
                // The values are copied first because StopDevice removes each device from the
                // table, and changing a Dictionary while enumerating it throws.
                List<IDevice> devices = new List<IDevice>(m_DevicesUID.Values);
                foreach (IDevice device in devices)
                {
                    StopDevice(device, deleted);
                    device.Dispose();
                }
            }
        }

        private void StopDevice(IDevice device, bool deleted)
        {
            lock (m_LockObject)
            {
                // Close the transport
                device.Stop(deleted);

                // Remove from the collection
                m_DevicesUID.Remove(device.Id);
            }
        }

        #endregion

        #region Messages

        /// <summary>
        /// Verifies the configuration changed.
        /// </summary>
        /// <param name="state">The EventManagerArgs of the change.</param>
        private void VerifyConfigurationChanged(object state)
        {
            // Runs on the DMS.ConfigChanged worker thread with the event arguments it was given,
            // so the publisher of the configuration change is not held up by device updates.
            EventManagerArgs args = state as EventManagerArgs;

            // Events with no ChangedList entry, or whose entry is not a
            // List<ConfigurationChangedInfo>, are ignored.
            if (args.Args.ContainsKey("ChangedList"))
            {
                List<ConfigurationChangedInfo> listConfigChanged = args.Args["ChangedList"] as List<ConfigurationChangedInfo>;
                if (listConfigChanged != null)
                {
                    // Devices whose encoder profile was modified
                    Dictionary<string, IDevice> dictEncoderProfileModified = new Dictionary<string, IDevice>();

                    // Devices to update when a service profile is modified
                    Dictionary<string, IDevice> dictDeviceServiceModified = new Dictionary<string, IDevice>();

                    for (int i = 0; i < listConfigChanged.Count; i++)
                    {
                        List<IDevice> devices = null;

                        // A fresh snapshot of the table is taken for each change entry.
                        lock (m_LockObject)
                        {
                            devices = new List<IDevice>(m_DevicesUID.Values);
                        }

                        ConfigurationChangedInfo changedInfo = listConfigChanged[i];
                        IEncoderProfile encoder = changedInfo.Instance as IEncoderProfile;
                        if (encoder != null)
                        {
                            string profileId = encoder.ToString();
                            foreach (IDevice device in devices)
                            {
                                // Encoder profiles are matched as text. A device whose
                                // PrimaryH264Profile is P matches an encoder whose ToString is P
                                // followed by ':0'. A match on any of the three profile fields
                                // marks the device.
                                if ((profileId == (device.PrimaryH264Profile + ":0"))
                                    || (profileId == (device.SecondaryH264Profile + ":0"))
                                    || (profileId == (device.PrimaryMJPEGProfile + ":0")))
                                {
                                    // Keying by device.ToString means a device hit by several
                                    // changes is updated only once.
                                    if (!dictEncoderProfileModified.ContainsKey(device.ToString()))
                                    {
                                        dictEncoderProfileModified.Add(device.ToString(), device);
                                    }
                                }
                            }
                        }
                        else if (changedInfo.Instance == this)
                        {
                            // A change to one of these three profile properties on this service
                            // itself marks every device for an update.
                            if ((changedInfo.PropertyName == "PrimaryH264Profile") || (changedInfo.PropertyName == "SecondaryH264Profile") || (changedInfo.PropertyName == "PrimaryMJPEGProfile"))
                            {
                                // Get all
                                foreach (IDevice device in devices)
                                {
                                    if (!dictDeviceServiceModified.ContainsKey(device.ToString()))
                                    {
                                        dictDeviceServiceModified.Add(device.ToString(), device);
                                    }
                                }
                            }
                        }
                    }

                    if (dictEncoderProfileModified.Count > 0)
                    {
                        foreach (IDevice device in dictEncoderProfileModified.Values)
                        {
                            // Devices whose encoder matched rebuild their video source settings
                            // from the profile.
                            device.SetVideoSourceConfigurationFromProfile();
                        }
                    }

                    if (dictDeviceServiceModified.Count > 0)
                    {
                        foreach (IDevice device in dictDeviceServiceModified.Values)
                        {
                            // Devices marked by service changes get a null name list, unlike
                            // SetProperties, which passes only the changed names.
                            device.UpdateConfigurationToDestination(null);
                        }
                    }
                }
            }
        }

        #endregion

        #region Device message handlers

        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = (EventManagerArgs)e;

            int boardId = Convert.ToInt32(args[EventArgsNames.BoardId]);
            bool isNew = Convert.ToBoolean(args[EventArgsNames.IsNew]);

            // Any failure here is swallowed, so the event dispatch continues unaffected.
            try
            {
                // Devices are created only for a new board with id below 100 while the table is
                // still empty. Creation runs on its own thread so this handler returns at once,
                // and the board type chooses between the single BranoZo device and the saved
                // device list.
                if (isNew && (boardId < 100) && (m_DevicesUID.Count == 0))
                {
                    // First startup: create the devices
                    if (m_BoardType == BoardInfoBoardType.BranoZo)
                    {
                        ThreadManager.GetInstance().CreateThread("CreateDevice", CreateBranoZoDevice, true);
                    }
                    else
                    {
                        ThreadManager.GetInstance().CreateThread("CreateDevices", CreateRegisteredDevices, true);
                    }
                }
            }
            catch { }
        }

        [EventSubscriber("Device/ConnectionStateChanged")]
        public void OnConnectionStateChanged(object sender, string topicName, EventArgs e)
        {
            EventManagerArgs args = e as EventManagerArgs;

            string currentState = Convert.ToString(args[EventArgsNames.ConnectionState]);
            // States are parsed by enum name, ignoring case. A missing previous state counts as
            // ConnectionClosed, so a first report of Connected counts as coming up.
            ConnectionStatus state = (ConnectionStatus)Enum.Parse(typeof(ConnectionStatus), currentState, true);

            object previousConnectionState = args[EventArgsNames.PreviousConnectionState];
            if (previousConnectionState == null)
            {
                previousConnectionState = ConnectionStatus.ConnectionClosed.ToString();
            }
            string previousState = Convert.ToString(previousConnectionState);
            ConnectionStatus prevState = (ConnectionStatus)Enum.Parse(typeof(ConnectionStatus), previousState, true);

            // Only transitions into or out of Connected are reported. Starting to Connected fires
            // 'on', Connected to ConnectionClosed fires 'off', and Starting to ConnectionClosed
            // fires nothing. The ternaries therefore give 'on' in this branch and 'off' in the
            // other one.
            if ((prevState != ConnectionStatus.Connected) && (state == ConnectionStatus.Connected))
            {
                // Inform connection was Up
                EventManagerArgs simpleConnectionState = new EventManagerArgs(args.Source);
                simpleConnectionState[EventArgsNames.ConnectionState] = (state == ConnectionStatus.Connected) ? "on" : "off";
                // The simple event keeps the Source of the incoming event, so listeners can tell
                // which device changed.
                EventManager.GetInstance().Fire("DeviceManagerService", "Devices/SimpleConnectionStateChanged", simpleConnectionState);
            }
            else if ((prevState == ConnectionStatus.Connected) && (state != ConnectionStatus.Connected))
            {
                // Inform connection was Down
                EventManagerArgs simpleConnectionState = new EventManagerArgs(args.Source);
                simpleConnectionState[EventArgsNames.ConnectionState] = (state == ConnectionStatus.Connected) ? "on" : "off";
                EventManager.GetInstance().Fire("DeviceManagerService", "Devices/SimpleConnectionStateChanged", simpleConnectionState);
            }
        }

        #endregion

        #region Settings handlers

        /// <summary>
        /// Handle event configuration change
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        [EventSubscriber("Configuration/ConfigurationChanged")]
        public void OnConfigurationChanged(object sender, string topicName, EventArgs e)
        {
            // Each change event gets a new worker thread, with the event arguments passed in an
            // object array as the thread parameter. Overlapping changes can therefore be processed
            // at the same time.
            ThreadManager.GetInstance().CreateThread("DMS.ConfigChanged", new ParameterizedThreadStart(VerifyConfigurationChanged), true, null, new object[] { e });
        }

        #endregion

        #region HTTP settings handlers

        /// <summary>
        /// Raised when Agent completely started.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public static void OnPostAgentStarted(object sender, string topicName, EventArgs e)
        {
            // The profiler calls bracket the HTTP service registration under the
            // PostOnAgentStarted key.
            ProfilerHelper.Start("PostOnAgentStarted", "DeviceManager");

            // The device HTTP service is registered under the name 'device', which matches
            // HttpServiceName on MaxDeviceCount. The handler is static, so it uses no instance
            // state.
            HttpServicesManager.GetInstance().RegisterHttpService("Ion.Services.Devices, Ion.Services.Devices.HttpDeviceService", "device", true, true);

            ProfilerHelper.Stop("PostOnAgentStarted", "DeviceManager");
        }

        #endregion
    }
}
