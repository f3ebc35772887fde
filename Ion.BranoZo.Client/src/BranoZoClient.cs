using Ion.BranoZo.Client.StreamingManagement;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Ion.BranoZo.Client
{
    /// <summary>
    /// Provides the interface to the BranoZo
    /// </summary>
    public class BranoZoClient : IBranoZoClient, IBranoZoStreaming, IBranoZoDebug, IDisposable
    {
        #region inner class
        /// <summary>
        /// Compare two devices
        /// </summary>
        private sealed class DeviceComparer : IEqualityComparer<CloudDevice>
        {
            public bool Equals(CloudDevice x, CloudDevice y)
            {
                return string.Compare(x.DeviceInformation.Id, y.DeviceInformation.Id, true) == 0;
            }

            // Return a hash that reflects the comparison criteria. According to the
            // rules for IEqualityComparer<T>, if Equals is true, then the hash codes must
            // also be equal. Because equality as defined here is a simple value equality, not
            // all members are compared to produce the hash code.
            public int GetHashCode(CloudDevice deviceInformation)
            {
                return deviceInformation.DeviceInformation.Id.GetHashCode();
            }
        }

        /// <summary>
        /// Compare two video sources
        /// </summary>
        private sealed class VideoSourceComparer : IEqualityComparer<VideoSourceProperty>
        {
            public bool Equals(VideoSourceProperty x, VideoSourceProperty y)
            {
                return string.Compare(x.VideoSourceId, y.VideoSourceId, true) == 0;
            }

            // Return a hash that reflects the comparison criteria. According to the
            // rules for IEqualityComparer<T>, if Equals is true, then the hash codes must
            // also be equal. Because equality as defined here is a simple value equality, not
            // all members are compared to produce the hash code.
            public int GetHashCode(VideoSourceProperty vsProperty)
            {
                return vsProperty.VideoSourceId.GetHashCode();
            }
        }
        #endregion inner class


        #region State and Constructor

        /// <summary>
        /// A list of clients
        /// </summary>
        private static readonly Dictionary<string, BranoZoClient> s_Clients = new Dictionary<string, BranoZoClient>();

        /// <summary>
        /// synchronization object
        /// </summary>
        private static readonly object s_LockObject = new object();

        /// <summary>
        /// instance synchronization object
        /// </summary>
        private readonly object m_LockObject = new object();

        /// <summary>
        /// Http handler
        /// </summary>
        private HttpHandler m_HttpHandler;

        /// <summary>
        /// organization information
        /// </summary>
        private CloudOrganizationV1 m_OrganizationInfo;

        /// <summary>
        /// list of cloud devices from the BranoZo for the appKey
        /// </summary>
        private readonly Dictionary<string, CloudDevice> m_CloudDevices = new Dictionary<string, CloudDevice>();

        /// <summary>
        /// a list of devices with their cloud configurations
        /// deviceId maps to a list of configuration types and the configuration element
        /// Whenever a Get Configuration call with be call, the results are placed into this list
        /// Only way for the configuration data to change is by sending a synchronize call
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, Configuration>> m_DeviceConfiguration = new Dictionary<string, Dictionary<string, Configuration>>();

        /// <summary>
        /// a list of devices with their cloud properties
        /// deviceId maps to a list of property and its associated value
        /// Whenever a Get Property call with be call, the results are placed into this list
        /// Only way for the property data to change is by sending a synchronize call
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, Property>> m_DeviceProperty = new Dictionary<string, Dictionary<string, Property>>();

        /// <summary>
        /// A list of supported property
        /// </summary>
        private readonly List<string> m_SupportedProperties = new List<string>();

        /// <summary>
        /// A list of supported commands
        /// </summary>
        private readonly List<string> m_SupportedCommands = new List<string>();

        /// <summary>
        /// waithandle
        /// </summary>
        private readonly ManualResetEvent m_CloudEventResetEvent = new ManualResetEvent(false);

        private int m_LatestDeviceUpdateVersion = int.MinValue;

        /// <summary>
        /// Process thread
        /// </summary>
        private Thread m_ProcessCloudEventThread;

        /// <summary>
        /// Synchronization with the cloud event thread
        /// </summary>
        private bool m_CloudEventRunning;

        /// <summary>
        /// event to handle cloudevent
        /// </summary>
        public event CloudEventReceived OnCloudEventReceived;
        /// <summary>
        /// LogMessage delegate handler
        /// </summary>
        public event LogMessage OnLogMessage;

        /// <summary>
        /// License file changed
        /// </summary>
        public static event LicenseFileInvalid OnLicenseFileInvalid;

        /// <summary>
        /// Specify if the object is disposed or not
        /// </summary>
        private bool m_Disposed;

        /// <summary>
        /// Private constructor
        /// </summary>
        /// <param name="appKey">Application api key</param>
        /// <param name="tokenCredentialType">Type of the token service credential.  Currently, only support ApiKey</param>
        private BranoZoClient(string appKey, TokenServiceCredentialType tokenCredentialType)
        {
            // Each client owns its own HttpHandler; the app key given here also serves as this
            // client's key in s_Clients.
            m_HttpHandler = new HttpHandler(tokenCredentialType) { AppKey = appKey };
            m_HttpHandler.OnLogMessage += OnHttpHandlerLogMessage;
            
            // A validation callback is installed only when none exists. It is process-wide in
            // ServicePointManager and accepts only certificates with no policy errors.
            if (Helpers.IsWindowsPlatform())
            {
                if (ServicePointManager.ServerCertificateValidationCallback == null)
                {
                    ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) =>
                    {
                        return sslPolicyErrors == SslPolicyErrors.None;
                    };
                }
            }
            // The event thread starts in the constructor, so every instance keeps a background
            // websocket loop until Dispose.
            StartProcessingCloudEventThread();
        }

        /// <summary>
        /// Gets the organization's identifier.  Expert API only
        /// </summary>
        /// <param name="appKey">App key</param>
        /// <param name="tokenCredentialType">Type of the token service credential.  Currently, only support ApiKey</param>
        /// <returns>Organization Id</returns>
        public static string GetOrganizationId(string appKey, TokenServiceCredentialType tokenCredentialType)
        {
            // Any error, including bad credentials or no network, is reported as a null
            // organization id.
            try
            {
                HttpHandler httpHandler = new HttpHandler(tokenCredentialType) { AppKey = appKey };
                return httpHandler.GetOrganizationInformation()?.Id;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Dispose the BranoZoClient
        /// </summary>
        public void Dispose()
        {
            // A second Dispose throws instead of being ignored.
            if (m_Disposed) throw new ObjectDisposedException(GetType().FullName);

            lock (s_LockObject)
            {
                // Removal uses the current AppKey; if AppKey was changed after creation, the
                // original dictionary entry is not found here.
                s_Clients.Remove(AppKey);
                // The static license handler is hooked for the first client and unhooked once the
                // last one is gone, so it is attached exactly once while any client exists.
                if (s_Clients.Count == 0)
                {
                    StreamingLicenseManagement.OnLicenseFileInvalid -= StreamingLicenseManagement_OnLicenseFileInvalid;
                }
            }
            StopProcessingCloudEventThread(true);
            m_HttpHandler.OnLogMessage -= OnHttpHandlerLogMessage;
            m_Disposed = true;
        }


        #endregion State and Constructor


        #region IDisposable

        /// <summary>
        /// LogMessage handling
        /// </summary>
        /// <param name="logInfo">Log message information to log</param>
        private void OnHttpHandlerLogMessage(LogMessageInfo logInfo)
        {
            LogMessage(logInfo);
        }

        /// <summary>
        /// Streaming license change, let the client know about it.
        /// </summary>
        private static void StreamingLicenseManagement_OnLicenseFileInvalid()
        {
            // Subscriber exceptions are swallowed so one failing listener cannot break the license
            // manager that raised the event.
            try
            {
                OnLicenseFileInvalid?.Invoke();
            }
            catch
            {
            }
        }

        #endregion IDisposable



        #region IBranoZoClient Interface

        /// <summary>
        /// Gets the IBranoZoClient instance associated with the app key
        /// </summary>
        /// <param name="appKey">App key to retreive the client</param>
        /// <returns>IBranoZoClient instance</returns>
        public static IBranoZoClient GetBranoZoClientInstance(string appKey)
        {
            BranoZoClient instance = null;
            // The lookup and insert share s_LockObject, so concurrent callers with the same app
            // key get one instance.
            lock (s_LockObject)
            {
                if (!s_Clients.TryGetValue(appKey, out instance))
                {
                    // The constructor runs under s_LockObject and so does
                    // StartProcessingCloudEventThread; that works because the monitor is
                    // reentrant.
                    instance = new BranoZoClient(appKey, TokenServiceCredentialType.ApiKey);
                    if (s_Clients.Count == 0)
                    {
                        StreamingLicenseManagement.OnLicenseFileInvalid += StreamingLicenseManagement_OnLicenseFileInvalid;
                    }
                    s_Clients[appKey] = instance;
                }
            }
            return instance;
        }

        /// <summary>
        /// Gets the IBranoZoStreaming instance associated with the app key
        /// </summary>
        /// <param name="appKey">App key to retreive the client</param>
        /// <returns>IBranoZoStreaming instance</returns>
        public static IBranoZoStreaming GetBranoZoStreamingInstance(string appKey)
        {
            lock (s_LockObject)
            {
                // This works because the same object implements both interfaces; the nested lock
                // on s_LockObject is reentrant.
                return (IBranoZoStreaming)GetBranoZoClientInstance(appKey);
            }
        }

        /// <summary>
        /// Credential type for the token service
        /// </summary>
        public TokenServiceCredentialType CredentialType
        {
            get
            {
                return m_HttpHandler.TokenCredentialType;
            }
            set
            {
                lock (m_LockObject)
                {
                    // Replaces the handler with a new one built from the old; the log subscription
                    // from the constructor stays on the old handler, and Dispose unsubscribes only
                    // from the new one.
                    m_HttpHandler = new HttpHandler(m_HttpHandler, value);
                }
            }
        }

        /// <summary>
        /// Cloud instance
        /// </summary>
        public CloudEnvironment CloudEnvironment
        {
            get
            {
                return m_HttpHandler.Environment;
            }
            set
            {
                m_HttpHandler.Environment = value;
            }
        }

        /// <summary>
        /// The app key
        /// </summary>
        public string AppKey
        {
            get
            {
                return m_HttpHandler.AppKey;
            }
            set
            {
                m_HttpHandler.AppKey = value;
            }
        }

        /// <summary>
        /// Return the organization Id
        /// </summary>
        public string OrganizationId
        {
            get
            {
                return m_HttpHandler.OrganizationId;
            }
        }

        /// <summary>
        /// Define a supported property to be retreived for an application
        /// For a property not specified, it will not appear to be available.
        /// Standard properties
        /// === Device Properties
        /// property/defaultstaticpositioning - Return default staticpositioning for Device
        /// === Media Properties
        /// property/receivers/media - stream receivers configuration/properties
        /// porperty/clipinfo - retrieve the clip information for the entire BranoZo media archive
        /// === Video Properties
        /// property/fov/videoencoder/twoway - twoway properties
        /// property/fov/videoencoder/camera - Return camera ptz information
        /// property/fov/imagesettings - Image settings
        /// property/fov/events - Return events capabilities
        /// property/staticpositioning - Return default staticpositioning for configured gis settings
        /// property/videoencoder - Return videoencoder information
        /// property/videoencoder/ptz - Return videoter ptz information
        /// property/byadc0/sensorreading - Return sensor readings
        /// </summary>
        /// <param name="propertyName">A supported property name</param>
        public void AddSupportedProperty(string propertyName)
        {
            if (!string.IsNullOrEmpty(propertyName) && !m_SupportedProperties.Contains(propertyName))
            {
                m_SupportedProperties.Add(propertyName);
            }
        }

        /// <summary>
        /// Remove a supported property for an application
        /// </summary>
        /// <param name="propertyName">Supported property name to remove</param>
        public void RemoveSupportedProperty(string propertyName)
        {
            if (!string.IsNullOrEmpty(propertyName) && m_SupportedProperties.Contains(propertyName))
            {
                m_SupportedProperties.Remove(propertyName);
            }
        }

        /// <summary>
        /// Define a supported command for an application
        /// Standard commands
        /// === Media settings (playback)
        /// command/playback/play - Start playback
        /// command/playback/pause - Pause the playback
        /// command/playback/seek - Seek the playback to a given time
        /// command/playback/skip - Skip frame (not supported)
        /// === Media settings (live)
        /// command/live/tunning - Command live tunning
        /// === Two Way Audio
        /// command/twowayaudio/play - Start/Play two way audio
        /// command/twowayaudio/stop - Stop two way audio
        /// command/twowayaudio/record - Record two way audio
        /// === PTZ
        /// command/ptz/autofocuson - Enable the auto focus feature
        /// command/ptz/autofocusoff - Disable the auto focus feature
        /// command/ptz/focusincrease - Increase the focus
        /// command/ptz/focusdecrease - Decrease the focus
        /// command/ptz/getabsolutepantiltzoomposition - Get absolute coordinate position
        /// command/ptz/setabsolutepantilt - Set the pan tilt
        /// command/ptz/setabsolutezoom - Set the zoom
        /// command/ptz/continuouspantilt - Continuous pan tilt
        /// command/ptz/continuouszoom - Continuous zoom
        /// command/ptz/point - Point
        /// command/ptz/gotohomeposition - Return the ptz to its home position
        /// command/ptz/getpresets - Return predefined view preset names
        /// command/ptz/gotopreset - Go to a specific preset view
        /// === Event
        /// command/event/subscribe - subscribe to event
        /// command/event/testsubscribedevent - test subscribe to event
        /// === Image Setting
        /// command/imagesettings/setbrightnesslevel - Set image settings level
        /// command/imagesettings/setcolorlevel - Set image settings color level
        /// command/imagesettings/setcontrastlevel - Set image settings contrast level
        /// command/imagesettings/setcp - Set image settings cp
        /// === By ADC 
        /// command/byadc0/digitaloutput/{S0-S1}0 - Set digital output on / alarm on, left strobe on (S0-0) or  right strobe on (S1-0)
        /// command/byadc0/digitaloutput/{S0-S1}1 - Set digital output off / alarm off, left strobe on (S0-1) or  right strobe on (S1-1)
        /// command/byadc0/digitaloutput/{S0-S1}pulse/nnnn - Pulse digital output relays or left/right strobe for an a number of milliseconds. 
        /// command/byadc0/digitaloutput/{S0-S1}/toggle - toggle digital output relays or left/right strobe
        /// command/byadc0/digitaloutput/{S0-S1}/status/true - turn digital output relay or left/right strobe on - relay closes - strobe pulses
        /// command/byadc0/digitaloutput/{S0-S1}/status/false - turn digital output relay or left/right strobe off - relay opens - strobe off
        /// command/byadc0/digitaloutput/{S0-S1}/status/pulse/nnnn - pulse digital output relay or left/right strobe for the number of millisecondsspecified.
        /// </summary>
        /// <param name="commandName">Supported command name</param>
        public void AddSupportedCommand(string commandName)
        {
            if (!string.IsNullOrEmpty(commandName) && !m_SupportedCommands.Contains(commandName))
            {
                m_SupportedCommands.Add(commandName);
            }
        }

        /// <summary>
        /// Remove a supported command
        /// </summary>
        /// <param name="commandName">Supported command name to remove</param>
        public void RemoveSupportedCommand(string commandName)
        {
            if (!string.IsNullOrEmpty(commandName) && m_SupportedCommands.Contains(commandName))
            {
                m_SupportedCommands.Remove(commandName);
            }
        }

        /// <summary>
        /// Gets the organization information
        /// </summary>
        /// <returns>CloudOrganizationV1</returns>
        public CloudOrganizationV1 GetOrganizationInformation()
        {
            // The check is outside the lock, so two callers may both fetch; the last result wins.
            // A null result is not cached and is fetched again next time.
            if (m_OrganizationInfo == null)
            {
                var result = m_HttpHandler?.GetOrganizationInformation();
                lock (m_LockObject)
                {
                    m_OrganizationInfo = result;
                }
            }
            return m_OrganizationInfo;
        }

        /// <summary>
        /// Gets the list of devices
        /// </summary>
        /// <returns>List of CloudDevices</returns>
        public List<CloudDevice> GetDevices()
        {
            List<CloudDevice> returnValue = null;
            lock (m_LockObject)
            {
                // The cache fills only while it is empty; later server-side changes reach it only
                // through Synchronize.
                if (m_CloudDevices.Count == 0)
                {
                    var deviceList = m_HttpHandler?.GetDevices(m_SupportedProperties, m_SupportedCommands);
                    if (deviceList?.Devices != null)
                    {
                        deviceList.Devices.ForEach(x => 
                        {
                            m_CloudDevices[x.DeviceInformation.Id] = x;
                        });
                    }
                }
                // Returns a copy so callers can enumerate it while the event thread or a
                // synchronize call changes the cache.
                returnValue = new List<CloudDevice>(m_CloudDevices.Values);
            }
            return returnValue;
        }

        /// <summary>
        /// Gets the device based on the deviceId
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <returns>CloudDevice</returns>
        public CloudDevice GetDeviceInformation(string deviceId)
        {
            CloudDevice returnValue = null;
            lock (m_LockObject)
            {
                m_CloudDevices.TryGetValue(deviceId, out returnValue);
            }
            // On a cache miss the device is fetched directly. A fetch failure yields null rather
            // than an exception.
            if (returnValue == null)
            {
                try
                {
                    returnValue = m_HttpHandler?.GetDeviceInformation(deviceId);
                }
                catch
                {
                    // device doesn't exist
                }
                // Only devices that report at least one supported command or property are cached;
                // others are returned but fetched again on each call.
                if (returnValue?.DeviceInformation?.SupportedCommands?.Length > 0 || returnValue?.DeviceInformation?.SupportedProperties?.Length > 0)
                {
                    lock (m_LockObject)
                    {
                        // Another thread may have added the device between the two locks; the
                        // existing entry is kept.
                        if (!m_CloudDevices.ContainsKey(deviceId))
                        {
                            m_CloudDevices[deviceId] = returnValue;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Get the device configuration
        /// </summary>
        /// <typeparam name="T">GetDeviceConfigureionV1.DeviceConfiguration, GetChannelConfiguration.ChannelConfiguration</typeparam>
        /// <param name="deviceId">device Id</param>
        /// <param name="category">device configuration type<see cref="ConfigurationCategory"/></param>
        /// <returns>If the device configuration gets successfully</returns>
        public T GetDeviceConfiguration<T>(string deviceId, string category)
        {
            Configuration deviceConfiguration = null;
            lock (m_LockObject)
            {
                Dictionary<string, Configuration> configurationMap = null;
                CloudDevice cloudDevice;
                // Devices that have never connected return default(T) at once without a request;
                // devices not in the cache are still queried.
                if (m_CloudDevices.TryGetValue(deviceId, out cloudDevice) && cloudDevice.DeviceInformation.ConnectionStatus.Equals("neverconnected", StringComparison.InvariantCultureIgnoreCase))
                {
                    return default(T);
                }
                if (!m_DeviceConfiguration.TryGetValue(deviceId, out configurationMap))
                {
                    configurationMap = new Dictionary<string, Configuration>();
                    m_DeviceConfiguration[deviceId] = configurationMap;
                }
                // The request runs while holding m_LockObject, so any other cache access waits for
                // the network call.
                var result = m_HttpHandler.GetDeviceConfiguration<T>(deviceId, category) as Configuration;
                if (result != null)
                {
                    deviceConfiguration = result;
                    configurationMap[category] = deviceConfiguration;
                }
                else
                {
                    // If the request fails or returns another type, the last cached value for this
                    // category is used, so stale data can be returned.
                    configurationMap.TryGetValue(category, out deviceConfiguration);
                }
            }
            if (deviceConfiguration == null)
            {
                return default(T);
            }
            // The category match is case-insensitive; only VideoSources configurations are sorted
            // and merged with the video source properties.
            if (string.Compare(category, ConfigurationCategory.VideoSources, true) == 0)
            {
                Array.Sort(((CloudVideoConfigurationV1)(object)deviceConfiguration).VideoSources, (vc1, vc2) => 
                {
                    // Sources are ordered by numeric id, so "10" sorts after "2"; a non-numeric id
                    // throws here.
                    return Convert.ToInt32(vc1.Id.Value).CompareTo(Convert.ToInt32(vc2.Id.Value));
                });
                CloudVideoPropertyV1 cloudVSProperty = GetDeviceProperty<CloudVideoPropertyV1>(deviceId, PropertyCategory.VideoSources);
                if (cloudVSProperty?.VideoSources != null)
                {
                    foreach (var propVS in cloudVSProperty.VideoSources)
                    {
                        CloudVideoSource foundCVSource = ((CloudVideoConfigurationV1)(object)deviceConfiguration).VideoSources.FirstOrDefault(cvc => string.Equals(propVS.VideoSourceId, cvc.Id.Value, StringComparison.OrdinalIgnoreCase));
                        if (foundCVSource != null)
                        {
                            foundCVSource.IsOnline.Value = propVS.IsOnline.ToString();
                            if (propVS.VideoProfiles != null && propVS.VideoProfiles.Length > 0)
                            {
                                // A profile is built from the property only when the configuration
                                // has none or a different count; it always becomes a single
                                // profile taken from the first property profile.
                                if (foundCVSource.VideoProfiles == null || (foundCVSource.VideoProfiles.Length != propVS.VideoProfiles.Length))
                                {
                                    VideoProfileProperty vodProfile = propVS.VideoProfiles[0];
                                    foundCVSource.VideoProfiles = new CloudVideoProfile[1];
                                    foundCVSource.VideoProfiles[0] = new CloudVideoProfile()
                                    {
                                        Bitrate = new ConfigurationElement() 
                                        {
                                            Value = Convert.ToString(vodProfile.Bitrate), 
                                            DataType = "integer"
                                        },
                                        Framerate = new ConfigurationElement()
                                        {
                                            Value = Convert.ToString(vodProfile.Framerate),
                                            DataType = "decimal"
                                        },
                                        Resolution = new ConfigurationElement()
                                        {
                                            Value = Convert.ToString(vodProfile.Resolution.Width) + "x" + Convert.ToString(vodProfile.Resolution.Height),
                                            DataType = "enum"
                                        },
                                        EncoderProfile = new ConfigurationElement()
                                        {
                                            Value = vodProfile.ProfileId,
                                            DataType = "enum"
                                        },
                                        EncoderType = new ConfigurationElement()
                                        {
                                            Value = vodProfile.EncoderType,
                                            DataType = "enum"
                                        },
                                        ProfileId = new ConfigurationElement()
                                        {
                                            Value = vodProfile.ProfileId,
                                            DataType = "string"
                                        },
                                        ProfileName = new ConfigurationElement()
                                        {
                                            Value = vodProfile.ProfileDisplayName,
                                            DataType = "string"
                                        },
                                        KeyframeInterval = new ConfigurationElement()
                                        {
                                            Value = Convert.ToString(vodProfile.Framerate),
                                            DataType = "integer"
                                        },
                                        Quality = new ConfigurationElement()
                                        {
                                            Value = Convert.ToString(100),
                                            DataType = "integer"
                                        },
                                    };
                                    // The source's own frame rate and resolution are overwritten
                                    // to match the profile built from the property.
                                    foundCVSource.Framerate.Value = Convert.ToString(vodProfile.Framerate);
                                    foundCVSource.Resolution.Value = Convert.ToString(vodProfile.Resolution.Width) + "x" + Convert.ToString(vodProfile.Resolution.Height);
                                }
                            }
                        }
                    }
                }
            }
            // Convert.ChangeType only succeeds if the cached object already is a T; otherwise it
            // throws InvalidCastException.
            return (T)Convert.ChangeType(deviceConfiguration, typeof(T));
        }

        /// <summary>
        /// Get the device property
        /// </summary>
        /// <typeparam name="T">GetPropertyReplyV1, StaticPositioning, RemoteMediaArchive</typeparam>
        /// <param name="deviceId">device Id</param>
        /// <param name="property">property type</param>
        /// <returns>null if property not supported</returns>
        public T GetDeviceProperty<T>(string deviceId, string property)
        {
            Property deviceProperty = null;
            lock (m_LockObject)
            {
                Dictionary<string, Property> propertyMap = null;
                CloudDevice cloudDevice;
                if (m_CloudDevices.TryGetValue(deviceId, out cloudDevice) && cloudDevice.DeviceInformation.ConnectionStatus.Equals("neverconnected", StringComparison.InvariantCultureIgnoreCase))
                {
                    return default(T);
                }
                if (!m_DeviceProperty.TryGetValue(deviceId, out propertyMap))
                {
                    propertyMap = new Dictionary<string, Property>();
                    m_DeviceProperty[deviceId] = propertyMap;
                }
                // Same caching rule as configurations: a null or wrongly typed reply falls back to
                // the last cached property of this name.
                var result = m_HttpHandler.GetDeviceProperty<T>(deviceId, property) as Property;
                if (result != null)
                {
                    deviceProperty = result;
                    propertyMap[property] = deviceProperty;
                }
                else
                {
                    propertyMap.TryGetValue(property, out deviceProperty);
                }
            }
            if (deviceProperty == null)
            {
                return default(T);
            }
            if (string.Compare(property, PropertyCategory.VideoSources, true) == 0)
            {
                Array.Sort(((CloudVideoPropertyV1)(object)deviceProperty).VideoSources, (vs1, vs2) => 
                {
                    // Sorting is in place on the cached object, so the cached copy is reordered as
                    // well.
                    return Convert.ToInt32(vs1.VideoSourceId).CompareTo(Convert.ToInt32(vs2.VideoSourceId));
                });
            }
            return (T)Convert.ChangeType(deviceProperty, typeof(T));
        }

        /// <summary>
        /// Gets the device static positioning (wrapper for Expert API GetDeviceStaticPositioning)
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <returns>StaticPositioning</returns>
        public StaticPositioning GetDeviceStaticPositioning(string deviceId)
        {
            return m_HttpHandler.GetDeviceStaticPositioning(deviceId);
        }

        /// <summary>
        /// Get device clips (wrapper for Expert API GetDeviceClipInfo)
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <param name="sourceId">Video or audio source Id</param>
        /// <param name="startDate">Start date to retrieve the clip information</param>
        /// <param name="endDate">end date to retrieve the clip information</param>
        /// <returns>ParseRemoteMediaArchive</returns>
        public RemoteMediaArchive GetDeviceClipInfo(string deviceId, string sourceId, DateTime startDate, DateTime endDate)
        {
            return m_HttpHandler.GetDeviceClipInfo(deviceId, sourceId, startDate, endDate);
        }

        /// <summary>
        /// Indicates if the device is online (via websocket)
        /// </summary>
        /// <param name="deviceId">device id</param>
        /// <returns>true if device is online</returns>
        public bool IsDeviceConnected(string deviceId)
        {
            CloudDevice cloudDevice = null;
            bool returnValue = false;
            lock (m_LockObject)
            {
                if (m_CloudDevices.TryGetValue(deviceId, out cloudDevice))
                {
                    // Only cached devices are checked; an unknown id returns false with no
                    // request.
                    returnValue = cloudDevice.DeviceInformation.IsConnected;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Get the URI of the cloud event
        /// </summary>
        /// <returns>URI of the cloud event</returns>
        public string GetCloudEventUri()
        {
            return m_HttpHandler.GetCloudEventUri();
        }

        /// <summary>
        /// Synchronize the entire organization
        /// </summary>
        /// <returns>SynchronizationResult</returns>
        public SynchronizationResult Synchronize()
        {
            lock (m_LockObject)
            {
                // InternalSynchronize locks m_LockObject and also s_LockObject inside, so callers
                // of this method hold both.
                return InternalSynchronize(null);
            }
        }

        /// <summary>
        /// Synchronize one device
        /// </summary>
        /// <param name="deviceId">Device id</param>
        /// <returns>SynchronizationResult</returns>
        public SynchronizationResult Synchronize(string deviceId)
        {
            SynchronizationResult synchronizationResult = null;
            CloudDevice deviceInformation = null;
            if (!string.IsNullOrEmpty(deviceId))
            {
                try
                {
                    // The device is looked up before taking the lock; an unknown id or a failed
                    // lookup falls back to a full organization synchronize.
                    deviceInformation = m_HttpHandler?.GetDeviceInformation(deviceId);
                }
                catch
                {
                    // device doesn't exist
                }
            }
            lock (m_LockObject)
            {
                if (deviceInformation != null)
                {
                    synchronizationResult = InternalSynchronize(deviceId);
                }
                else
                {
                    synchronizationResult = Synchronize();
                }
            }
            return synchronizationResult;
        }

        /// <summary>
        /// The LogMessage is used to trace information about the PerceptClient behavior
        /// </summary>
        /// <param name="logInfo">Log message information to log</param>
        public void LogMessage(LogMessageInfo logInfo)
        {
            OnLogMessage?.Invoke(logInfo);
        }

        #endregion IBranoZoClient Interface


        #region IBranoZoStreaming Interface

        /// <summary>
        /// Start a live session
        /// </summary>
        /// <param name="deviceId">Device id</param>
        /// <param name="videoSourceId">Video source id</param>
        /// <param name="profileId">Profile id</param>
        /// <returns>null for failure, return the streaming session id for success</returns>
        public string StartLiveSession(string deviceId, string videoSourceId, string profileId)
        {
            return m_HttpHandler?.LiveStream(deviceId, videoSourceId, profileId);
        }

        /// <summary>
        /// Start a playback session
        /// </summary>
        /// <param name="deviceId">Device id</param>
        /// <param name="videoSourceId">Video source id</param>
        /// <param name="startDateTime">Start time to playback video stream</param>
        /// <returns>null for failure, return the streaming session id for success</returns>
        public string StartPlaybackSession(string deviceId, string videoSourceId, DateTime startDateTime)
        {
            return m_HttpHandler?.PlaybackStream(deviceId, videoSourceId, startDateTime);
        }

        /// <summary>
        /// Play starts playback from the current playback position into forward direction.
        /// </summary>
        /// <param name="deviceId">Device id</param>
        /// <param name="sessionId">Playback streaming session id</param>
        /// <param name="speed">speed of playback.</param>
        /// <returns>true supported command</returns>
        public bool SendPlaybackPlayCommand(string deviceId, string sessionId, double speed)
        {
            return m_HttpHandler?.PlaybackPlay(deviceId, sessionId, speed) ?? false;
        }

        /// <summary>
        /// Pause pauses the playback.
        /// </summary>
        /// <param name="deviceId">Device id</param>
        /// <param name="sessionId">Playback streaming session id</param>
        /// <returns>true if the command is supported</returns>
        public bool SendPlaybackPauseCommand(string deviceId, string sessionId)
        {
            return m_HttpHandler?.PlaybackPause(deviceId, sessionId) ?? false;
        }

        /// <summary>
        /// Seek to a time position within the playback media.
        /// </summary>
        /// <param name="deviceId">Device id</param>
        /// <param name="sessionId">Playback streaming session id</param>
        /// <param name="seekDateTime">Date time to seek the streaming</param>
        /// <returns>true if the command is supported</returns>
        public bool SendPlaybackSeekCommand(string deviceId, string sessionId, DateTime seekDateTime)
        {
            return m_HttpHandler?.PlaybackSeek(deviceId, sessionId, seekDateTime) ?? false;
        }

        #endregion IBranoZoStreaming Interface


        #region IBranoZoDebug Interface

        /// <summary>
        /// Specify if the debug mode is enabled or not.  The debug mode triggers the PerceptClient to log much more detail information.
        /// </summary>
        public bool IsDebugEnabled { get; set; }
        
        /// <summary>
        /// Gets a list of cloud service endpoints used by the PerceptClient
        /// </summary>
        /// <returns>list of endpoints</returns>
        public List<string> GetEndpoints()
        {
            List<string> endpoints = m_HttpHandler?.GetEndpoints();
            // A null endpoint list from the handler throws here.
            endpoints.Add(m_HttpHandler.GetCloudEventUri());
            return endpoints;
        }

        /// <summary>
        /// Gets the media streaming endpoints
        /// </summary>
        /// <param name="deviceId">Device id</param>
        /// <param name="videoSourceId">Video source id</param>
        /// <param name="profileId">Profile id</param>
        /// <returns>Return a media streaming endpoint</returns>
        public string GetStreamingEndpoint(string deviceId, string videoSourceId, string profileId)
        {
            // The host is built from BaseUrl with a "media.api." prefix; the live stream path is
            // fixed, with no encoding of the ids.
            return "https://media.api." + m_HttpHandler?.BaseUrl + "/api/v2/media/livestream/device/" + deviceId + "/videoinput/" + videoSourceId + "/profile/" + profileId;
        }

        #endregion IBranoZoDebug Interface



        #region Private Methods

        /// <summary>
        /// Synchronize the cloud properties with the client
        /// </summary>
        /// <param name="deviceId">Device id</param>
        /// <returns>SynchronizationResult</returns>
        private SynchronizationResult InternalSynchronize(string deviceId)
        {
            // Organization info is fetched and compared first, so the log at the end can read
            // m_OrganizationInfo.Id.
            SynchronizationResult sr = new SynchronizationResult()
            {
                IsOrganizationChanged = VerifyOrganizationInformationChanges(),
            };
            bool devicesModified = false;
            if (deviceId == null)
            {
                devicesModified = VerifyDevicesChanges(sr.AddedDevices, sr.RemovedDevices, sr.UpdatedDevices);
            }
            else
            {
                devicesModified = VerifyDeviceChanges(deviceId);
                if (devicesModified)
                {
                    sr.UpdatedDevices.Add(deviceId);
                }
            }
            if (devicesModified)
            {
                sr.IsDeviceChanged = true;
            }
            List<CloudDevice> onlineDevices = new List<CloudDevice>();
            // The device snapshot is taken under the static lock, not the instance lock that
            // guards m_CloudDevices elsewhere.
            lock (s_LockObject)
            {
                if (deviceId == null)
                {
                    onlineDevices.AddRange(m_CloudDevices.Values);
                }
                else
                {
                    CloudDevice cloudDevice;
                    m_CloudDevices.TryGetValue(deviceId, out cloudDevice);
                    if (cloudDevice != null)
                    {
                        onlineDevices.Add(cloudDevice);
                    }
                }
            }
            onlineDevices.ForEach(device =>
            {
                VideoSourceSynchronizationResult vsSyncResult = new VideoSourceSynchronizationResult(device.DeviceInformation.Id);
                sr.DeviceVideoSourcesSyncResult.Add(vsSyncResult);
                // Video sources are compared only for devices the cache marks as connected; a
                // result entry is still added for every device.
                if (device.DeviceInformation.IsConnected && VerifyVideoConfigurationChanges(device.DeviceInformation.Id, vsSyncResult.AddedVideoSources, vsSyncResult.RemovedVideoSources, vsSyncResult.UpdatedVideoSources))
                {
                    sr.IsDeviceChanged = true;
                }
            });
            if (sr.IsDeviceChanged || sr.IsOrganizationChanged)
            {
                // If the organization was never fetched and neither fetch succeeded,
                // m_OrganizationInfo is null and this throws.
                LogMessage(new LogMessageInfo() { TraceLevel = TraceLevel.Info, Organization = m_OrganizationInfo.Id, Message = string.Format("Changes have been detected for organization: {0} {1}{2}", m_OrganizationInfo.Id, Environment.NewLine, sr) });
            }
            return sr;
        }

        /// <summary>
        /// Verify if there are any changes related to the organization information
        /// </summary>
        /// <returns>true if properties related to the organization has change</returns>
        private bool VerifyOrganizationInformationChanges()
        {
            var organizationInfo = m_HttpHandler?.GetOrganizationInformation();
            if (organizationInfo != null)
            {
                // Only name and address fields are compared, ignoring case; a null field counts as
                // different from a non-null one.
                if (string.Compare(organizationInfo.DisplayName, m_OrganizationInfo?.DisplayName, true) != 0 ||
                    string.Compare(organizationInfo.Address?.StreetNumber, m_OrganizationInfo?.Address?.StreetNumber, true) != 0 ||
                    string.Compare(organizationInfo.Address?.StreetName, m_OrganizationInfo?.Address?.StreetName, true) != 0 ||
                    string.Compare(organizationInfo.Address?.State, m_OrganizationInfo?.Address?.State, true) != 0 ||
                    string.Compare(organizationInfo.Address?.Address2, m_OrganizationInfo?.Address?.Address2, true) != 0 ||
                    string.Compare(organizationInfo.Address?.ZipCode, m_OrganizationInfo?.Address?.ZipCode, true) != 0 ||
                    string.Compare(organizationInfo.Address?.City, m_OrganizationInfo?.Address?.City, true) != 0 ||
                    string.Compare(organizationInfo.Address?.CountryCode, m_OrganizationInfo?.Address?.CountryCode, true) != 0)
                {
                    m_OrganizationInfo = organizationInfo;
                    LogMessage(new LogMessageInfo() { TraceLevel = TraceLevel.Info, Organization = m_OrganizationInfo.Id, Message = "Synchronization for organization: " + m_OrganizationInfo.Id + " Changes detected" });
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Verify if there are any changes related to the organization devices
        /// </summary>
        /// <param name="addedDevices">added device ids</param>
        /// <param name="removedDevices">removed device ids</param>
        /// <param name="updatedDevices">updated device ids</param>
        /// <returns>true if devices has changed</returns>
        public bool VerifyDevicesChanges(List<string> addedDevices, List<string> removedDevices, List<string> updatedDevices)
        {
            bool devicesModified = false;
            // The device list is fetched before taking the lock so the network call does not block
            // cache readers.
            CloudDeviceList onlineDevices = m_HttpHandler?.GetDevices(m_SupportedProperties, m_SupportedCommands);
            lock (m_LockObject)
            {
                // An empty list and a failed request are handled differently: null leaves the
                // cache unchanged, an empty list clears it.
                if (onlineDevices?.Devices?.Count > 0)
                {
                    DeviceComparer deviceComparer = new DeviceComparer();
                    // Devices are matched by id, ignoring case, so a device whose id changes only
                    // in case counts as neither removed nor added.
                    List<CloudDevice> discardedDevices = m_CloudDevices.Values.Except(onlineDevices.Devices, deviceComparer).ToList();
                    if (discardedDevices.Count > 0)
                    {
                        discardedDevices.ForEach(x =>
                        {
                            string deviceId = x.DeviceInformation.Id;
                            m_CloudDevices.Remove(deviceId);
                            // A removed device's cached configuration and properties are dropped
                            // too, so a device that returns later is fetched afresh.
                            m_DeviceConfiguration.Remove(deviceId);
                            m_DeviceProperty.Remove(deviceId);
                            removedDevices.Add(deviceId);
                        });
                        devicesModified = true;
                    }
                    
                    List<CloudDevice> newDevices = onlineDevices.Devices.Except(m_CloudDevices.Values, deviceComparer).ToList();
                    if (newDevices.Count > 0)
                    {
                        int oldCount = m_CloudDevices.Count;
                        newDevices.ForEach(x =>
                        {
                            m_CloudDevices[x.DeviceInformation.Id] = x;
                            addedDevices.Add(x.DeviceInformation.Id);
                        });
                        // The count is compared because dictionary keys are case-sensitive while
                        // the comparer is not, so two ids that differ only in case add an entry
                        // without counting as a change.
                        if (m_CloudDevices.Count != oldCount)
                        {
                            devicesModified = true;
                        }
                    }

                    // filter out the changed devices
                    onlineDevices.Devices.ForEach(x => 
                    {
                        CloudDeviceInformationV1 onlineDeviceInformation = x.DeviceInformation;
                        CloudDevice deviceFound;
                        if (m_CloudDevices.TryGetValue(onlineDeviceInformation.Id, out deviceFound))
                        {
                            CloudDeviceInformationV1 currentDeviceInformation = deviceFound.DeviceInformation;
                            // Commands and properties are compared only by count, so a change in
                            // content with the same count is not detected.
                            if (onlineDeviceInformation.ConnectionStatus != currentDeviceInformation.ConnectionStatus ||
                                onlineDeviceInformation.Description != currentDeviceInformation.Description ||
                                onlineDeviceInformation.DisplayName != currentDeviceInformation.DisplayName ||
                                onlineDeviceInformation.IsDisabled != currentDeviceInformation.IsDisabled ||
                                onlineDeviceInformation.SupportedCommands.Length != currentDeviceInformation.SupportedCommands.Length ||
                                onlineDeviceInformation.SupportedProperties.Length != currentDeviceInformation.SupportedProperties.Length)
                            {
                                m_CloudDevices[onlineDeviceInformation.Id] = x;
                                updatedDevices.Add(onlineDeviceInformation.Id);
                                devicesModified = true;
                            }
                        }
                    });
                }
                else if (onlineDevices != null && onlineDevices.Devices != null && onlineDevices.Devices.Count == 0)
                {
                    // just in case all the devices went away.
                    removedDevices.AddRange(m_CloudDevices.Values.Select(x => x.DeviceInformation.Id));
                    // Only the device cache is cleared here; configuration and property caches
                    // keep their entries.
                    m_CloudDevices.Clear();
                    devicesModified = true;
                }
            }
            return devicesModified;
        }

        /// <summary>
        /// Verify the device information changes
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <returns>true if device has changed</returns>
        public bool VerifyDeviceChanges(string deviceId)
        {
            bool devicesModified = false;
            CloudDevice onlineDeviceInfo = m_HttpHandler?.GetDeviceInformation(deviceId);
            CloudDevice currentDeviceInfo = null;
            lock (m_LockObject)
            { 
                m_CloudDevices.TryGetValue(deviceId, out currentDeviceInfo);
                // A device that reports "neverconnected" (exact case here, unlike elsewhere) or is
                // not cached is never reported as updated.
                if (onlineDeviceInfo?.DeviceInformation != null && 
                    onlineDeviceInfo.DeviceInformation.ConnectionStatus != "neverconnected" && 
                    currentDeviceInfo != null)
                {
                    CloudDeviceInformationV1 onlineDeviceInformation = onlineDeviceInfo.DeviceInformation;
                    CloudDeviceInformationV1 currentDeviceInformation = currentDeviceInfo.DeviceInformation;
                    if (onlineDeviceInformation.ConnectionStatus != currentDeviceInformation.ConnectionStatus ||
                        onlineDeviceInformation.Description != currentDeviceInformation.Description ||
                        onlineDeviceInformation.DisplayName != currentDeviceInformation.DisplayName ||
                        onlineDeviceInformation.IsDisabled != currentDeviceInformation.IsDisabled ||
                        onlineDeviceInformation.SupportedCommands.Length != currentDeviceInformation.SupportedCommands.Length ||
                        onlineDeviceInformation.SupportedProperties.Length != currentDeviceInformation.SupportedProperties.Length)
                    {
                        m_CloudDevices[onlineDeviceInformation.Id] = onlineDeviceInfo;
                        devicesModified = true;
                    }
                } 
            }
            return devicesModified;
        }

        /// <summary>
        /// Verify the video config changes
        /// </summary>
        /// <param name="deviceId">Device Id</param>
        /// <param name="addedVideoSource">list of added video sources for the device</param>
        /// <param name="removedVideoSource">list of removed video sources for the device</param>
        /// <param name="updatedVideoSource">list of updated video sources for the device</param>
        /// <returns>true if video configuration has changed</returns>
        public bool VerifyVideoConfigurationChanges(string deviceId, List<string> addedVideoSource, List<string> removedVideoSource, List<string> updatedVideoSource)
        {
            bool hasChanged = false;
            CloudDevice cloudDevice = m_HttpHandler?.GetDeviceInformation(deviceId);
            // Nothing is compared when the fetched device has no video sources or has never
            // connected.
            if (cloudDevice?.VideoSources?.VideoSources == null || 
                (cloudDevice?.DeviceInformation != null && cloudDevice.DeviceInformation.ConnectionStatus.Equals("neverconnected", StringComparison.InvariantCultureIgnoreCase)))
            {
                return hasChanged;
            }
            CloudDevice currentCloudDevice = null;
            if (!m_CloudDevices.TryGetValue(deviceId, out currentCloudDevice))
            {
                return hasChanged;
            }
            // The cached list starts empty when the cached device has no video sources, so every
            // fetched source counts as added.
            List<VideoSourceProperty> targetVSProperties = currentCloudDevice.VideoSources?.VideoSources?.ToList() ?? new List<VideoSourceProperty>();
            List<VideoSourceProperty> sourceVSProperties = cloudDevice.VideoSources.VideoSources.ToList();
            try
            {
                VideoSourceComparer vsComparer = new VideoSourceComparer();
                List<VideoSourceProperty> discardedVSources = targetVSProperties.Except(sourceVSProperties, vsComparer).ToList();
                if (discardedVSources.Count > 0)
                {
                    discardedVSources.ForEach(x =>
                    {
                        // Removal matches ids exactly, while the comparer ignores case.
                        targetVSProperties.RemoveAll(y => y.VideoSourceId.Equals(x.VideoSourceId));
                        removedVideoSource.Add(x.VideoSourceId);
                    });
                    hasChanged = true;
                }

                List<VideoSourceProperty> newVSources = sourceVSProperties.Except(targetVSProperties, vsComparer).ToList();
                if (newVSources.Count > 0)
                {
                    // The count before adding, compared with the count after, is used to report a
                    // change.
                    int oldCount = currentCloudDevice.VideoSources?.VideoSources?.Length ?? 0;
                    newVSources.ForEach(x =>
                    {
                        targetVSProperties.Add(x);
                        addedVideoSource.Add(x.VideoSourceId);
                    });
                    if (targetVSProperties.Count != oldCount)
                    {
                        hasChanged = true;
                    }
                }

            }
            catch
            {
                // the list may be a fix size list, skip this and move on
            }
            sourceVSProperties.ForEach(x =>
            {
                try
                {
                    // Sources are paired by id, ignoring case; a fetched source that is not in the
                    // working list is skipped.
                    int vsIndex = targetVSProperties.FindIndex(y => y.VideoSourceId.Equals(x.VideoSourceId, StringComparison.InvariantCultureIgnoreCase));
                    if (vsIndex < 0)
                    {
                        return;
                    }
                    bool hasPropertyChanged = false;
                    VideoSourceProperty currentVSProperty = targetVSProperties[vsIndex];
                    if (currentVSProperty.IsOnline != x.IsOnline ||
                        currentVSProperty.Enabled != x.Enabled ||
                        currentVSProperty.DisplayName != x.DisplayName ||
                        currentVSProperty.Description != x.Description)
                    {
                        // When these fields differ, the fetched source replaces the cached one
                        // entirely, so the profile comparison below compares it with itself.
                        currentVSProperty = x;
                        hasPropertyChanged = true;
                    }

                    VideoProfileProperty[] currentVSProperties = currentVSProperty.VideoProfiles;
                    VideoProfileProperty[] newVSProperties = x.VideoProfiles;
                    bool isCurrentEmpty = currentVSProperties == null || currentVSProperties.Length == 0;
                    bool isUpdatedEmpty = newVSProperties == null || newVSProperties.Length == 0;
                    // A cached first profile marked Generated was made locally and is kept when
                    // the server sends no profiles.
                    bool isCurrentGenerated = !isCurrentEmpty && currentVSProperties[0].Generated;

                    if (!isCurrentEmpty || !isUpdatedEmpty)
                    {
                        if (!isCurrentEmpty && !isUpdatedEmpty)
                        {
                            VideoProfileProperty cProfile = currentVSProperty.VideoProfiles[0];
                            VideoProfileProperty uProfile = newVSProperties[0];
                            if (cProfile.Resolution.Width != uProfile.Resolution.Width ||
                                cProfile.Resolution.Height != uProfile.Resolution.Height ||
                                cProfile.EncoderType != uProfile.EncoderType ||
                                cProfile.Bitrate != uProfile.Bitrate ||
                                cProfile.Framerate != uProfile.Framerate)
                            {
                                // Only the first profile is compared and replaced, in the array of
                                // whichever source is current.
                                currentVSProperty.VideoProfiles[0] = uProfile;
                                hasPropertyChanged = true;
                            }
                        }
                        if (isCurrentGenerated && isUpdatedEmpty)
                        {
                            return;
                        }
                        // An empty fetched list replaces a cached list that was not generated, and
                        // the change is recorded below.
                        if (!isCurrentGenerated && isUpdatedEmpty)
                        {
                            currentVSProperty.VideoProfiles = newVSProperties;
                            hasPropertyChanged = true;
                        }
                    }
                    if (hasPropertyChanged)
                    {
                        targetVSProperties[vsIndex] = currentVSProperty;
                        updatedVideoSource.Add(x.VideoSourceId);
                        hasChanged = true;
                    }
                }
                catch
                {
                }
            });
            if (hasChanged)
            {
                // The cached device's array is replaced only when a change was recorded; otherwise
                // edits to shared profile arrays above are still visible.
                if (currentCloudDevice.VideoSources == null)
                {
                    // The cached device has no video property to hold the list, so it is replaced
                    // by one with the fetched property.
                    currentCloudDevice = new CloudDevice(currentCloudDevice.DeviceInformation, cloudDevice.VideoSources);
                    lock (m_LockObject)
                    {
                        m_CloudDevices[deviceId] = currentCloudDevice;
                    }
                }
                currentCloudDevice.VideoSources.VideoSources = targetVSProperties.ToArray();
            }
            return hasChanged;
        }

        #endregion Private Methods

        #region cloud event handling routine

        /// <summary>
        /// Process cloud events from the BranoZo
        /// Cloud event is a websocket.  However, it may disconnect after reaching a certain amount of time.  
        /// In this case, PerceptClient will reconnect back to the websocket while the cloud event processing is running.
        /// </summary>
        private void ProcessCloudEvent()
        {
            // Upper bound for one websocket session: after 30 minutes the socket is dropped and
            // reopened even if the server never closed it.
            TimeSpan reconnectTime = new TimeSpan(0, 30, 0);
            LogMessage(new LogMessageInfo() { TraceLevel = TraceLevel.Verbose, Organization = OrganizationId, Message = "CloudEvent Start receiving events: CE-" + OrganizationId });
            while (m_CloudEventRunning)
            {
                string ceUri = GetCloudEventUri();
                if (string.IsNullOrEmpty(ceUri))
                {
                    // With no event URI yet, poll again every 5 seconds; Stop sets the same event,
                    // so shutdown does not wait out the full delay.
                    m_CloudEventResetEvent.WaitOne(5000);
                }
                else
                {
                    try
                    {
                        // The event must be reset before connecting, otherwise a Set left over
                        // from a previous close would make the wait below return at once and the
                        // loop would reconnect continuously.
                        m_CloudEventResetEvent.Reset();
                        using (var websocket = new WebSocketSharp.WebSocket(ceUri))
                        {
                            websocket.OnOpen += (sender, e) =>
                            {
                                LogMessage(new LogMessageInfo() { TraceLevel = TraceLevel.Verbose, Organization = OrganizationId, Message = "CloudEvent Open WebSocket: CE-" + OrganizationId });
                            };

                            websocket.OnMessage += (sender, e) =>
                            {
                                // Runs on the websocket's receive thread, so HandleCloudEvent and
                                // every subscriber run there too; a malformed payload throws
                                // inside this handler, not in the loop below.
                                CloudEvent ce = JsonConvert.DeserializeObject<CloudEvent>(e.Data);
                                HandleCloudEvent(ce);
                                LogMessage(new LogMessageInfo() { TraceLevel = TraceLevel.Verbose, Organization = OrganizationId, Message = "CloudEvent received - CE-" + OrganizationId + " - OnMessage: " + e.Data });
                            };

                            websocket.OnError += (sender, e) =>
                            {
                                LogMessage(new LogMessageInfo() { TraceLevel = TraceLevel.Verbose, Organization = OrganizationId, Message = "CloudEvent error: CE-" + OrganizationId + " - OnError: " + e.Message });
                            };

                            websocket.OnClose += (sender, e) =>
                            {
                                LogMessage(new LogMessageInfo() { TraceLevel = TraceLevel.Verbose, Organization = OrganizationId, Message = "CloudEvent WebSocket closed: CE-" + OrganizationId + " - OnClose: " + e.Code + " - " + e.Reason });
                                m_CloudEventResetEvent.Set();
                            };

                            websocket.Connect();

                            // Blocks until the socket closes (OnClose sets the event), Stop sets
                            // the event, or 30 minutes pass; leaving the using block then disposes
                            // the socket so the outer loop reconnects with a freshly fetched URI.
                            m_CloudEventResetEvent.WaitOne(reconnectTime);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // The thread clears its own reference on exit so a later Stop call finds nothing to
            // join.
            m_ProcessCloudEventThread = null;
            LogMessage(new LogMessageInfo() { TraceLevel = TraceLevel.Warning, Organization = OrganizationId, Message = "Stop receiving cloud events: CE-" + OrganizationId });
        }

        /// <summary>
        /// Handle cloud event
        /// </summary>
        /// <param name="ce">Cloud event</param>
        private void HandleCloudEvent(CloudEvent ce)     
        {
            // Parsed before the type check, so a null Source throws here even for event types that
            // are not forwarded.
            CloudEventSourceInfo cloudEventSource = ParseEventSource(ce.Source);
            bool validCloudEvent = false;
            switch (ce.Type)
            {
                case "io.branozo.device.updated.v1":
                    validCloudEvent = true;
                    // Remembers the version of the latest device update event; no other device
                    // event type changes it.
                    m_LatestDeviceUpdateVersion = ce.IOVersion;
                    break;
                case "io.branozo.device.deleted.v1":
                case "io.branozo.device.online.v1":
                case "io.branozo.device.offline.v1":
                case "io.branozo.device.videosource.clip.added.v1":
                case "io.branozo.device.videosource.clip.removed.v1":
                    validCloudEvent = true;
                    break;
                default:
                    break;
            }

            // Only known event types are passed on to the subscribers
            if (validCloudEvent)
            {
                OnCloudEventReceived?.Invoke(cloudEventSource, ce);
            }
        }

        /// <summary>
        /// Parse the source in a cloud event
        /// </summary>
        /// <param name="source">The source in the cloud event</param>
        /// <returns>Cloud event source object</returns>
        private static CloudEventSourceInfo ParseEventSource(string source)
        {
            // Splits a path such as "tenants/t1/organizations/o1/devices/d1/videosources/2" into
            // name/value pairs; empty segments from leading, trailing or doubled slashes are
            // dropped.
            string[] parseEventSource = source.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            CloudEventSourceInfo cloudEventSource = new CloudEventSourceInfo();
            for (int i = 0; i < parseEventSource.Length; i++)
            {
                // A trailing name with no value after it is ignored rather than indexing past the
                // end.
                if (i + 1 >= parseEventSource.Length)
                {
                    break;
                }
                // Segment names match case-insensitively; values are kept as received.
                switch (parseEventSource[i].ToLower())
                {
                    case "tenants":
                        cloudEventSource.Tenant = parseEventSource[++i];
                        break;
                    case "organizations":
                        cloudEventSource.Organization = parseEventSource[++i];
                        break;
                    case "devices":
                        cloudEventSource.Device = parseEventSource[++i];
                        break;
                    case "videosources":
                        cloudEventSource.VideoSource = parseEventSource[++i];
                        break;
                    default:
                        // Unknown segment names skip their value too, so pairs stay aligned, e.g.
                        // "sites/s1/devices/d1" still yields Device "d1".
                        ++i;
                        break;
                }
            }
            return cloudEventSource;
        }

        /// <summary>
        /// Start the cloud event processing thread
        /// </summary>
        private void StartProcessingCloudEventThread()
        {
            lock (s_LockObject)
            {
                m_CloudEventRunning = true;
                m_ProcessCloudEventThread = new Thread(new ThreadStart(this.ProcessCloudEvent)) { IsBackground = true };
                m_ProcessCloudEventThread.Start();
            }
        }

        /// <summary>
        /// Stop the cloud event processing thread
        /// </summary>
        private bool StopProcessingCloudEventThread(bool force)
        {
            lock (s_LockObject)
            {
                if (m_ProcessCloudEventThread != null)
                {
                    // Without force, the thread is kept alive while any client is still
                    // registered; Dispose always passes true.
                    if (!force && s_Clients.Count > 0)
                    {
                        return false;
                    }
                    // Clearing the flag before setting the event makes the loop exit once the wait
                    // returns instead of reconnecting.
                    m_CloudEventRunning = false;
                    m_CloudEventResetEvent.Set();
                    // Waits at most one second; if the thread is still inside Connect it keeps
                    // running in the background until the loop notices the flag.
                    m_ProcessCloudEventThread?.Join(1000);
                    m_ProcessCloudEventThread = null;
                }
            }
            return true;
        }

        /// <summary>
        /// Walks through the registered devices of every client organization in the streaming manager.
        /// </summary>
        private static void VerifyOrganizationStreamingLicense()
        {
            List<BranoZoClient> clients = new List<BranoZoClient>();
            lock(s_LockObject)
            {
                clients.AddRange(s_Clients.Values);
            }
            // Iterates each client's registered devices without acting on them.
            var instance = StreamingManagement.StreamingManagement.GetInstance();
            foreach (var client in clients)
            {
                foreach (var device in instance.RegisteredDevices(client.OrganizationId))
                {
                }
            }
        }

        #endregion cloud event handling routine


        #region IBranoZoClient methods 

        /// <summary>
        /// Gets or sets the maximum number of streaming licenses
        /// </summary>
        public static int StreamLicense
        {
            get
            {
                return StreamingManagement.StreamingManagement.GetInstance().MaxStreamLicense;
            }
            set 
            {
                StreamingManagement.StreamingManagement.GetInstance().MaxStreamLicense = value;
            }
        }

        /// <summary>
        /// Gets the amount of active streaming used currently
        /// </summary>
        public static int CurrentStreamLicenseUsage
        {
            get
            {
                return StreamingManagement.StreamingManagement.GetInstance().GetStreamingCount();
            }
        }

        /// <summary>
        /// Gets or sets the maximum number of seconds a stream from the cloud to the attached observer side to remain active 
        /// before the streaming service will terminate it because it has had no activity since the last streaming sequence number received.
        /// </summary>
        public static int RemoteStreamTimeout
        {
            get
            {
                return StreamingManagement.StreamingManagement.GetInstance().RemoteStreamTimeout;
            }
            set
            {
                StreamingManagement.StreamingManagement.GetInstance().RemoteStreamTimeout = value;
            }
        }

        /// <summary>
        /// API for managing the clients streaming license
        /// </summary>
        public static IStreamingLicenseManagement StreamingLicenseManagement
        {
            get
            {
                return StreamingManagement.StreamingManagement.GetInstance();
            }
        }

        #endregion IBranoZoClient methods 
    }
}
