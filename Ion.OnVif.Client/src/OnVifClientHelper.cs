/*
 * Gives access to one network camera's device, media, Media2, imaging, device IO, PTZ and event
 * services through one cached instance per "host:port" key. Each public call first runs Initialize
 * under m_LockInit while the instance is not initialized. Initialize probes digest authentication,
 * syncs the camera clock, reads the service paths, discovers profiles and loads the device
 * information, in that order. Each request is built as a SoapCallHelper carrying host, port,
 * credentials, a timeout and a timestamp from WSSecurityDateTime, and is sent through
 * OnVifClient.OnVifHttpRequest while the target service's lock is held. Setting Host, HttpPort,
 * Username or Password clears the initialized flag, so the next call repeats that sequence.
 */
using Ion.OnVif.Client.Events;
using Ion.OnVif.Client.Media2;
using Ion.Soap.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ServiceModel;
using System.IO;
using Ion.OnVif.Client.Device;
using Ion.OnVif.Client.Media;
using Ion.OnVif.Client.Imaging;
using Ion.OnVif.Client.DeviceIO;
using Ion.OnVif.Client.Ptz;
using System.ServiceModel.Channels;
using System.Net;
using System.Threading;
using System.Xml;
using DateTime = Ion.OnVif.Client.Device.DateTime;
using SetSynchronizationPoint = Ion.OnVif.Client.Events.SetSynchronizationPoint;
using SetSynchronizationPointResponse = Ion.OnVif.Client.Events.SetSynchronizationPointResponse;

namespace Ion.OnVif.Client
{
    /// <summary>
    /// Per-camera client. Instances come only from GetInstance, since all constructors are private.
    /// Requests to one service are serialized through that service's lock object, while requests to
    /// different services may run in parallel. Most public methods initialize lazily, swallow
    /// failures and return null, an empty value or an empty list.
    /// </summary>
    public class OnVifClientHelper
    {
        /// <summary>
        /// Log handlers run synchronously on the calling thread, in several places while this
        /// instance's locks are held.
        /// </summary>
        public delegate void OnVifClientLogHandler(OnVifClientHelper sender, string log);

        /// <summary>
        /// Raised with progress text: discovered scopes and cached profiles, each clock resync, and
        /// the pan, tilt and zoom decisions of ContinuousMove. It is invoked with ?.Invoke, so
        /// nothing happens when no handler is attached.
        /// </summary>
        public virtual event OnVifClientLogHandler OnLog;
        /// <summary>
        /// Raised with failure text. The PTZ methods add the request and response text held by
        /// their call context. Many swallowing methods raise nothing on failure, so their errors
        /// show only as a null, empty or false result.
        /// </summary>
        public virtual event OnVifClientLogHandler OnErrorLog;

        #region Variables

        /// <summary>
        /// The single background thread running a PullMessages long poll, or null when none runs.
        /// BeginPullMessages assigns it while holding m_LockPullPointSubscriptionChannel. The
        /// thread itself and CancelPullMessages set it back to null without taking that lock.
        /// </summary>
        private Thread m_PullMessagesThread;

        /// <summary>
        /// Instance cache filled only by GetInstance and keyed by "host:port" text as given.
        /// </summary>
        private static Dictionary<string, OnVifClientHelper> s_Instances = new Dictionary<string, OnVifClientHelper>();
        /// <summary>
        /// Static lock shared by every instance. Only GetInstance takes it, and only around the
        /// dictionary lookup and insertion, so it is never held during a network call.
        /// </summary>
        private static object s_LockInstances = new object();

        #region Private

        /// <summary>
        /// Last camera clock reading and the local UTC time it was taken at; WSSecurityDateTime
        /// derives the current camera time from this pair. Both fields start at the construction
        /// time, which means zero offset until the first sync.
        /// </summary>
        private System.DateTime m_DeviceDateTime = System.DateTime.UtcNow;
        /// <summary>
        /// GetLocalDateTime reads this field on its own, without m_LockObject, so unlike
        /// GetDeviceDateTime it returns only the local half of the pair.
        /// </summary>
        private System.DateTime m_LocalDateTime = System.DateTime.UtcNow;

        /// <summary>
        /// Set to true by GetDeviceCapabilities when it accepts a protocol version, and never
        /// reset, not even when Host or the credentials change. IsModelSupported returns this
        /// value.
        /// </summary>
        private bool m_IsOnVifModel;
        private string m_ProfileToken;

        /// <summary>
        /// Last outcome written by Initialize, InternalGetSystemDateTime, GetServiceCapabilities
        /// and DiscoverSupportedOnvifProfile. It starts at the enum's default value. Each writer
        /// overwrites the one before it, so within Initialize the last step that runs decides what
        /// ConnectionStatus and IsConnected report.
        /// </summary>
        private OnvifConnectionStatus m_ConnectionStatus;
        
        /// <summary>
        /// The imaging, event and device IO paths have no initializer and start null. Only
        /// GetServiceCapabilities assigns them: with the reported XAddr path, or with the device
        /// service path when GetServices fails. They stay null when GetServices succeeds but does
        /// not list that namespace, or when Initialize stops before GetServiceCapabilities runs.
        /// </summary>
        private string m_ImagingService;
        /// <summary>
        /// Used as OnVifService by GetEventProperties and CreatePullPointSubscription. Renew,
        /// Unsubscribe, SetSynchronizationPoint and PullMessages take their path from the
        /// subscription address instead.
        /// </summary>
        private string m_EventPortService;
        /// <summary>
        /// Used only by GetDigitalInputs.
        /// </summary>
        private string m_DeviceIOPortService;

        /// <summary>
        /// Guards m_IsInitialized. Initialize itself runs while callers hold it.
        /// </summary>
        private object m_LockInit = new object();
        /// <summary>
        /// One lock per service channel, so calls to the same service never overlap on this
        /// instance.
        /// </summary>
        private object m_LockDeviceNoAuthenticationChannel = new object();
        /// <summary>
        /// Guards every authenticated device-service request: the digest probe, GetServices,
        /// GetScopes, GetDeviceInformation, GetCapabilities, GetNetworkInterfaces and
        /// SetSystemDateAndTime. It is also held for the whole of DiscoverSupportedOnvifProfile,
        /// including its media and Media2 requests. InternalGetSystemDateTime takes it before
        /// m_LockDeviceNoAuthenticationChannel, and a resync triggered by WSSecurityDateTime can
        /// take it while another channel lock is already held.
        /// </summary>
        private object m_LockDeviceAuthenticationChannel = new object();
        /// <summary>
        /// Guards the media service requests, and also the Media2 GetProfiles request in
        /// GetMediaProfile, so Media2 and media calls outside discovery wait for each other.
        /// </summary>
        private object m_LockMediaChannel = new object();
        /// <summary>
        /// Held by GetEventProperties and CreatePullPointSubscription.
        /// </summary>
        private object m_LockEventPortChannel = new object();
        /// <summary>
        /// Held by GetImagingOptions, GetImagingSettings and SetImagingSettings.
        /// </summary>
        private object m_LockImagingPortChannel = new object();
        /// <summary>
        /// Taken by SetSynchronizationPoint, and by BeginPullMessages only while it checks for and
        /// starts the pull thread. The long poll itself runs without this lock.
        /// </summary>
        private object m_LockPullPointSubscriptionChannel = new object();
        /// <summary>
        /// Taken by Renew and Unsubscribe.
        /// </summary>
        private object m_LockSubscriptionManagerChannel = new object();
        /// <summary>
        /// Held by GetDigitalInputs.
        /// </summary>
        private object m_LockDeviceIOPortChannel = new object();
        /// <summary>
        /// Held around every PTZ request. IsPtzConfigurationRegistered holds it while
        /// GetMediaProfile or GetProfile takes m_LockInit and m_LockMediaChannel. ContinuousMove
        /// keeps it for up to the 30 s request timeout, so other PTZ calls on this instance wait
        /// that long.
        /// </summary>
        private object m_LockPtzChannel = new object();

        /// <summary>
        /// Shared by the pull thread and CancelPullMessages, which aborts this context's web
        /// request to end a blocked long poll.
        /// </summary>
        private HttpCallContext m_PullMessageCallContext = new HttpCallContext();

        /// <summary>
        /// Replaced by the probe in Initialize; digest stays on until then.
        /// </summary>
        private bool m_UseDigestAuthentication = true;
        private int m_RTSPPort = 554;

        /// <summary>
        /// Guards the device and local time pair in InternalGetSystemDateTime and
        /// GetDeviceDateTime, so a reader of both gets values from the same clock reading.
        /// </summary>
        private object m_LockObject = new object();

        #endregion

        #region Public

        /// <summary>
        /// Default service paths, which GetServiceCapabilities replaces with the paths the device
        /// reports. Only paths are stored here: every request goes to m_Host and m_HttpPort.
        /// </summary>
        private string m_DeviceService = "/onvif/device_service";
        /// <summary>
        /// Unlike the imaging, event and device IO paths, the media, Media2 and PTZ paths start
        /// with a default. They keep it when GetServices fails or does not list their namespace.
        /// </summary>
        private string m_MediaService = "/onvif/media_service";
        private string m_Media2Service = "/onvif/media2_service";
        /// <summary>
        /// GetServiceCapabilities matches the PTZ entry against the literal PTZ namespace string,
        /// the same string the PTZ methods use for their actions, not a Namespaces constant.
        /// </summary>
        private string m_PtzService = "/onvif/ptz_service";

        /// <summary>
        /// Every request sends this host and m_HttpPort. The host and port inside an XAddr or a
        /// subscription address are never used.
        /// </summary>
        private string m_Host;
        /// <summary>
        /// Defaults to 80. The two-argument constructor that GetInstance uses overwrites it.
        /// </summary>
        private int m_HttpPort = 80;
        /// <summary>
        /// Instances from GetInstance start with null username and password, because GetInstance
        /// uses the host-and-port constructor. Initialize throws before any network call until
        /// Username and Password are set through their properties.
        /// </summary>
        private string m_Username;
        private string m_Password;

        /// <summary>
        /// Filled by Initialize with the entries from GetDeviceInformation. The Model, Manufacturer
        /// and SerialNumber properties read this list.
        /// </summary>
        private List<OnvifProperty> m_DeviceProps = new List<OnvifProperty>();
        /// <summary>
        /// Profile caches keyed by token and rebuilt by DiscoverSupportedOnvifProfile.
        /// ContinuousMove reads these instead of querying the device.
        /// </summary>
        private Dictionary<string, Profile> m_Profiles = new Dictionary<string, Profile>();
        /// <summary>
        /// Filled only when Profile T was detected. ContinuousMove looks here first and uses
        /// m_Profiles only when this cache has no usable PTZ entry for the token.
        /// </summary>
        private Dictionary<string, MediaProfile> m_MediaProfiles = new Dictionary<string, MediaProfile>();

        /// <summary>
        /// Set to true only as the last step of a fully successful Initialize. The Host, HttpPort,
        /// Username and Password setters clear it when their value changes. Each of these writes
        /// happens under m_LockInit.
        /// </summary>
        private bool m_IsInitialized;

        #endregion

        #region TimeOut

        /// <summary>
        /// Timeouts in milliseconds: 2 s, 5 s, 10 s and 30 s.
        /// </summary>
        private const int c_ShortTimeout = 2 * 1000;
        /// <summary>
        /// The 5 s default for most single requests, including the digest probe and every PTZ call
        /// except ContinuousMove.
        /// </summary>
        private const int c_Timeout = 5 * 1000;
        /// <summary>
        /// 10 s, used by GetServices, SetVideoEncoderConfiguration and Renew.
        /// </summary>
        private const int c_LongTimeout = 10 * 1000;
        /// <summary>
        /// 30 s, used by GetScopes, both profile listings during discovery, and ContinuousMove.
        /// </summary>
        private const int c_LongLongTimeout = 30 * 1000;

        #endregion

        #region Time

        /// <summary>
        /// 1000 × 60 × 60 = 3,600,000 ms.
        /// </summary>
        private const int c_ResyncTimeout = 1 * 1000 * 60 * 60; // 1 hour

        #endregion

        /// <summary>
        /// Set from the device scope strings. They are only ever set to true, so a detected profile
        /// stays detected across re-initialization.
        /// </summary>
        private bool m_IsProfileTSupported;
        /// <summary>
        /// Set together with m_IsProfileTSupported during scope parsing, and logged when set.
        /// </summary>
        private bool m_IsProfileGSupported;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its initializer: no host, port 80 and no credentials.
        /// </summary>
        private OnVifClientHelper()
        {
        }

        private OnVifClientHelper(string host)
        {
            m_Host = host;
        }

        /// <summary>
        /// The only constructor that GetInstance calls, so every shared instance starts with a host
        /// and port but no credentials.
        /// </summary>
        private OnVifClientHelper(string host, int httpPort)
        {
            m_Host = host;
            m_HttpPort = httpPort;
        }

        private OnVifClientHelper(string host, string username, string password)
        {
            m_Host = host;
            m_Username = username;
            m_Password = password;
        }

        private OnVifClientHelper(string host, int httpPort, string username, string password)
        {
            m_Host = host;
            m_HttpPort = httpPort;
            m_Username = username;
            m_Password = password;
        }

        /// <summary>
        /// Uses HTTP port 80.
        /// </summary>
        public static OnVifClientHelper GetInstance(string host)
        {
            // Delegates with port 80, so GetInstance("cam") and GetInstance("cam", 80) return the
            // same object, stored under the key "cam:80".
            return GetInstance(host, 80);
        }

        /// <summary>
        /// One shared instance per "host:port" key, e.g. "camera1:8080". The host text is compared
        /// exactly as given, so a host name and its address get separate instances. Credentials are
        /// not part of the key, so all callers for one camera share one set of them. s_LockInstances
        /// guards the dictionary, and entries are never removed.
        /// </summary>
        public static OnVifClientHelper GetInstance(string host, int httpPort)
        {
            // Holding the static lock makes the lookup and the insertion one atomic step. Two
            // threads asking for the same key at once therefore get the same object, and Add never
            // meets a duplicate key.
            lock (s_LockInstances)
            {
                OnVifClientHelper instance = null;

                // string.Format prints a null host as empty text, so GetInstance(null, 80) uses
                // the key ":80".
                string key = string.Format("{0}:{1}", host, httpPort);

                if (s_Instances.TryGetValue(key, out instance) == false)
                {
                    // The new instance is cached before any network contact, so an unreachable
                    // host still gets an entry that is never removed.
                    instance = new OnVifClientHelper(host, httpPort);
                    s_Instances.Add(key, instance);
                }

                return instance;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reading this property runs Initialize when needed, so it can block for several network
        /// round trips. The result is the last stored status, not a live check.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // Initializing under m_LockInit makes concurrent first callers wait for one run
                // instead of each starting its own. The flag check inside Initialize then lets the
                // waiting callers return at once. Initialize's boolean result is not checked here
                // or in the other public methods.
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                // Read after the lock is released. A failed Initialize leaves whatever status its
                // failing step set, so this returns false without throwing.
                return m_ConnectionStatus == OnvifConnectionStatus.Connected;
            }
        }

        public OnvifConnectionStatus ConnectionStatus
        {
            // Returns the stored status without triggering Initialize. Before the first connecting
            // call it holds the enum's default value.
            get { return m_ConnectionStatus; }
        }

        /// <summary>
        /// Returns the device time and the matching local time from the last sync, both read under
        /// one lock.
        /// </summary>
        public System.DateTime GetDeviceDateTime(out System.DateTime localTime)
        {
            lock (m_LockObject)
            {
                localTime = m_LocalDateTime;
                return m_DeviceDateTime;
            }
        }

        public System.DateTime GetLocalDateTime()
        {
            // Reads only the local half of the pair, without m_LockObject.
            return m_LocalDateTime;
        }

		public string Host
		{
			get { return m_Host; }
			// A changed host clears m_IsInitialized, so the next call reconnects. The instance
			// keeps the key it was created with in the GetInstance cache. string.Compare treats
			// two nulls as equal, so assigning the same value does nothing.
			set 
			{
				if (string.Compare(value, m_Host) != 0)
				{
					lock (m_LockInit)
					{
						m_IsInitialized = false;
					}

					// Written after the flag is cleared, so any call that checks the flag
					// afterwards initializes against the new host.
					m_Host = value;
				}
			}
		}

        public int HttpPort
        {
            get { return m_HttpPort; }
            // A changed port forces re-initialization in the same way. The GetInstance key is not
            // updated.
            set
            {
                // A plain integer comparison: assigning the current port leaves the initialization
                // state unchanged.
                if (value != m_HttpPort)
                {
                    lock (m_LockInit)
                    {
                        m_IsInitialized = false;
                    }

                    m_HttpPort = value;
                }
            }
        }

		public string Username
		{
			get { return m_Username; }
			// A changed username forces re-initialization, including the digest probe and the
			// clock sync.
			set
			{
				if (string.Compare(value, m_Username) != 0)
				{
					lock (m_LockInit)
					{
						m_IsInitialized = false;
					}

					m_Username = value;
				}
			}
		}

		public string Password
		{
			get { return m_Password; }
			// A changed password forces re-initialization, including the digest probe and the
			// clock sync.
			set
			{
				if (string.Compare(value, m_Password) != 0)
				{
					lock (m_LockInit)
					{
						m_IsInitialized = false;
					}

					m_Password = value;
				}
			}
		}

        /// <summary>
        /// Defaults to 554, the standard RTSP port.
        /// </summary>
        public virtual int RtspPort
        {
            get { return m_RTSPPort; }
            // Stored without validation. No request in this class reads the value, because stream
            // addresses come from the device's GetStreamUri reply.
            set { m_RTSPPort = value; }
        }

        public string ProfileToken
        {
            get { return m_ProfileToken; }
            // Stored and returned as given. The request methods take their profile token as a
            // parameter instead of reading this field.
            set { m_ProfileToken = value; }
        }

        /// <summary>
        /// First throws InvalidOperationException when no entry with this name exists, as before
        /// Initialize runs or after it clears the list.
        /// </summary>
        public string Model 
        {
            get { return m_DeviceProps?.First(x => x.Name == "Model")?.Value; }
        }

        public string Manufacturer
        {
            // Reads the "Manufacturer" entry. When the device reply was null, that entry exists
            // with an empty value, so this returns "" instead of throwing.
            get { return m_DeviceProps?.First(x => x.Name == "Manufacturer")?.Value; }
        }

        public string SerialNumber
        {
            // Reads "SerialNumber". Like Model and Manufacturer, this getter does not run
            // Initialize, so it depends on an earlier call having loaded the list.
            get { return m_DeviceProps?.First(x => x.Name == "SerialNumber")?.Value; }
        }

        #endregion

		#region ModelSupported

		/// <summary>
		/// Returns the flag set by GetDeviceCapabilities. It stays false until that method has
		/// found a protocol version in range.
		/// </summary>
		public bool IsModelSupported(string model)
		{
            return m_IsOnVifModel;
		}

        #endregion

        #region StreamingUri

        /// <summary>
        /// Uses unicast RTP over UDP.
        /// </summary>
        public string StreamingUri(string profileToken)
		{
            return StreamingUri(profileToken, StreamType.RTPUnicast, TransportProtocol.UDP);
		}

        /// <summary>
        /// Returns the device stream address with this instance's username and password written
        /// into it, or null on any failure.
        /// </summary>
        public string StreamingUri(string profileToken, StreamType streamType, TransportProtocol transport)
        {
            try
            {
                lock (m_LockInit)
                {
                    // Initialize's result is ignored. After a failed run the GetStreamUri request
                    // is still sent, with whatever paths, credentials and digest mode are current,
                    // and its failure is then swallowed below.
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                // The requested stream type and transport travel in StreamSetup. Only Protocol is
                // set on the Transport object.
                StreamSetup streamSetup = new StreamSetup();
                streamSetup.Stream = streamType;
                streamSetup.Transport = new Transport();
                streamSetup.Transport.Protocol = transport;

                MediaUri uri = null;

                lock (m_LockMediaChannel)
                {
                    // Sent under m_LockMediaChannel, so it waits for any other media request on
                    // this instance to finish. Reading WSSecurityDateTime while building the
                    // request can itself run a clock resync first.
                    var response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetStreamUri"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetStreamUriResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(Media.GetStreamUri),
                            ResponseType = typeof(Media.GetStreamUriResponse),
                            RequestObject = new Media.GetStreamUri() { ProfileToken = profileToken, StreamSetup = streamSetup },
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as Media.GetStreamUriResponse;

                    if (response != null)
                    {
                        uri = response.MediaUri;
                    }
                }

                // A null reply, or a reply without MediaUri, skips the rewrite and falls through
                // to the null return.
                if (uri != null)
                {
                    // The returned string carries the password in its user-info part, so anything
                    // that logs or stores the string also records the password.
                    UriBuilder urlBuilder = new UriBuilder(uri.Uri);
                    urlBuilder.UserName = m_Username;
                    urlBuilder.Password = m_Password;

                    return urlBuilder.ToString();
                }
            }
            catch
            {
            }

            // Reached on a null reply, a missing MediaUri, or any exception, including a
            // UriBuilder failure on a malformed address.
            return null;
        }

        #endregion

        #region DateTime

        public SystemDateTime GetSystemDateTime()
        {
            SystemDateTime systemDateTime = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                // Each call asks the camera again. As side effects it refreshes the stored clock
                // pair, which restarts the hour before the next automatic resync, and overwrites
                // m_ConnectionStatus.
                systemDateTime = InternalGetSystemDateTime();
            }
            catch
            {
            }

            return systemDateTime;
        }

        /// <summary>
        /// Reads the camera clock and stores it together with the local UTC time of the reading,
        /// then sets m_ConnectionStatus from the outcome. Returns null on any failure. No exception
        /// leaves this method, including exceptions thrown by log handlers.
        /// </summary>
        private SystemDateTime InternalGetSystemDateTime()
        {
            SystemDateTime systemDateTime = null;

            try
            {
                // The clock is asked for first with empty credentials, so it can be read before an
                // authenticated, timestamped request can be built. The credentialed retry runs
                // only if that attempt throws. Neither request sets WSSecurityDateTime, because
                // that property calls back into this method.
                lock (m_LockDeviceAuthenticationChannel)
                lock (m_LockDeviceNoAuthenticationChannel)
                {
                    GetSystemDateAndTimeResponse response = null;

                    try
                    {
                        // Any reply that does not throw ends the attempt here without the
                        // credentialed retry, even a reply that casts to null. In that case
                        // systemDateTime stays null and the parse below throws into the general
                        // catch.
                        response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetSystemDateAndTime"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetSystemDateAndTimeResponse"),
                            RequestNamespace = Namespaces.wsdl_Device,
                            ResponseNamespace = Namespaces.wsdl_Device,
                            OnVifService = m_DeviceService,
                            RequestType = typeof(GetSystemDateAndTime),
                            ResponseType = typeof(GetSystemDateAndTimeResponse),
                            RequestObject = new GetSystemDateAndTime(),
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = string.Empty,
                            Password = string.Empty,
                            Timeout = c_ShortTimeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as GetSystemDateAndTimeResponse;
                    }
                    catch
                    {
                        OnErrorLog?.Invoke(this, "Failed to retrieve unauthentified device datetime");

                        // Inside this method the locks are taken in this order: the
                        // authentication channel first, then the no-authentication channel.
                        lock (m_LockDeviceAuthenticationChannel)
                        {
                            // Taking m_LockDeviceAuthenticationChannel again is allowed because
                            // this thread already holds it and Monitor locks are re-entrant. The
                            // retry sends the instance's credentials with the same 2 s timeout and
                            // still without a timestamp.
                            response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                            {
                                Action = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetSystemDateAndTime"),
                                ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetSystemDateAndTimeResponse"),
                                RequestNamespace = Namespaces.wsdl_Device,
                                ResponseNamespace = Namespaces.wsdl_Device,
                                OnVifService = m_DeviceService,
                                RequestType = typeof(GetSystemDateAndTime),
                                ResponseType = typeof(GetSystemDateAndTimeResponse),
                                RequestObject = new GetSystemDateAndTime(),
                                Host = m_Host,
                                Port = m_HttpPort,
                                Username = m_Username,
                                Password = m_Password,
                                Timeout = c_ShortTimeout,
                                UseDigestAuthentication = m_UseDigestAuthentication
                            }) as GetSystemDateAndTimeResponse;
                        }
                    }

                    // The cast yields null when the reply is empty or of another type.
                    // systemDateTime then stays null, and the parse below throws.
                    if (response != null)
                    {
                        systemDateTime = response.SystemDateAndTime;
                    }
                }

                lock (m_LockObject)
                {
                    // Only whole seconds are kept. A null reply, or a reply without a UTC time,
                    // throws here and falls through to the general catch, which leaves the status
                    // as ServerError.
                    m_DeviceDateTime = new System.DateTime(systemDateTime.UTCDateTime.Date.Year, systemDateTime.UTCDateTime.Date.Month, systemDateTime.UTCDateTime.Date.Day,
                                                            systemDateTime.UTCDateTime.Time.Hour, systemDateTime.UTCDateTime.Time.Minute, systemDateTime.UTCDateTime.Time.Second);

                    // Stored under the same lock as the device time, so GetDeviceDateTime always
                    // returns both values from the same reading.
                    m_LocalDateTime = System.DateTime.UtcNow;

                    // The custom format "yyy" pads the year to at least three digits, so
                    // four-digit years print unchanged. The device time always shows ".000"
                    // because only whole seconds were kept.
                    OnLog?.Invoke(this, "Resync. data time. Device: " + m_DeviceDateTime.ToString("yyy-MM-ddTHH.mm.ss.fff") + ", Local: " + m_LocalDateTime.ToString("yyy-MM-ddTHH.mm.ss.fff"));
                }

                // Reached only after a full reading, so Connected here means the clock was read,
                // with or without credentials. Credentials have not necessarily been checked yet.
                m_ConnectionStatus = OnvifConnectionStatus.Connected;
            }
            catch (TimeoutException)
            {
                // A timed-out clock request counts as a connection problem, while a missing
                // endpoint in the next clause counts as a server problem.
                m_ConnectionStatus = OnvifConnectionStatus.ConnectionError;
            }
            catch (EndpointNotFoundException)
            {
                m_ConnectionStatus = OnvifConnectionStatus.ServerError;
            }
            catch (Exception exception)
            {
                // Status mapping: HTTP 401 gives Unauthorized. Any other non-200 HTTP status, or
                // no response at all, gives ConnectionError. A WebException that carries status
                // 200 leaves the previous status unchanged. Every other exception type gives
                // ServerError.
                if (exception is WebException)
                {
                    WebException webEx = exception as WebException;

                    if (webEx.Response != null)
                    {
                        if (((HttpWebResponse)webEx.Response).StatusCode == HttpStatusCode.Unauthorized)
                        {
                            m_ConnectionStatus = OnvifConnectionStatus.Unauthorized;
                        }
                        else if (((HttpWebResponse)webEx.Response).StatusCode != HttpStatusCode.OK)
                        {
                            m_ConnectionStatus = OnvifConnectionStatus.ConnectionError;
                        }
                    }
                    else
                    {
                        m_ConnectionStatus = OnvifConnectionStatus.ConnectionError;
                    }

                    return systemDateTime;
                }
                else
                {
                    m_ConnectionStatus = OnvifConnectionStatus.ServerError;
                }
            }

            return systemDateTime;
        }

        /// <summary>
        /// Sets the camera clock manually to the given moment in UTC, to whole seconds.
        /// ToUniversalTime converts both Local and Unspecified values from local time. Failures are
        /// swallowed.
        /// </summary>
        public void SetSystemDateTime(System.DateTime dateTime)
        {
            System.DateTime utcTime = dateTime.ToUniversalTime();

            // This DateTime is the protocol's date-time type from the Device namespace, not
            // System.DateTime.
            DateTime soapDateTime = new DateTime();

            // Fields are copied one by one and milliseconds are dropped. Example: 14:03:27.900 UTC
            // is sent as 14:03:27.
            soapDateTime.Date = new Date();
            soapDateTime.Date.Day = utcTime.Day;
            soapDateTime.Date.Month = utcTime.Month;
            soapDateTime.Date.Year = utcTime.Year;

            soapDateTime.Time = new Time();
            soapDateTime.Time.Hour = utcTime.Hour;
            soapDateTime.Time.Minute = utcTime.Minute;
            soapDateTime.Time.Second = utcTime.Second;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                // The cached device clock is refreshed after the request, so WSSecurityDateTime
                // uses the new offset at once.
                lock (m_LockDeviceAuthenticationChannel)
                {
					// Manual mode tells the camera to take this value as its clock setting, and
					// UTCDateTime carries the UTC value built above.
					SetSystemDateAndTime request = new SetSystemDateAndTime();
					request.UTCDateTime = soapDateTime;
					request.DateTimeType = SetDateTimeType.Manual;

					// The reply is ignored: success means only that no exception was thrown. A
					// failure skips the resync below and is swallowed, so the caller cannot tell
					// whether the clock changed.
					OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Device, "SetSystemDateAndTime"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Device, "SetSystemDateAndTimeResponse"),
                            RequestNamespace = Namespaces.wsdl_Device,
                            ResponseNamespace = Namespaces.wsdl_Device,
                            OnVifService = m_DeviceService,
                            RequestType = typeof(SetSystemDateAndTime),
                            ResponseType = typeof(SetSystemDateAndTimeResponse),
                            RequestObject = request,
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        });
                }

                // Called directly, so its result is discarded, but its status update still
                // overwrites m_ConnectionStatus. If this read fails, the old pair is kept and
                // timestamps go on using the offset from before the change.
                InternalGetSystemDateTime();
            }
            catch
            {
            }
        }

        #endregion

        #region DeviceInformation

        /// <summary>
        /// Returns six entries in a fixed order, or an empty list when the request throws;
        /// Initialize relies on that difference. A null reply gives six empty values, and Name is
        /// always empty.
        /// </summary>
        private List<OnvifProperty> GetDeviceInformation()
        {
            string manufacturer = string.Empty;
            string model = string.Empty;
            string version = string.Empty;
            string serialNumber = string.Empty;
            string hardwareId = string.Empty;
            string name = string.Empty;

            // The capacity is only an initial size; six entries are added.
            List<OnvifProperty> onvifProperties = new List<OnvifProperty>(5);

            try
            {
                // The device lock is held only for the request and the copy of its fields. The
                // list is built after the lock is released.
                lock (m_LockDeviceAuthenticationChannel)
                {
                    GetDeviceInformationResponse deviceInfoResponse = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetDeviceInformation"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetDeviceInformationResponse"),
                            RequestNamespace = Namespaces.wsdl_Device,
                            ResponseNamespace = Namespaces.wsdl_Device,
                            OnVifService = m_DeviceService,
                            RequestType = typeof(GetDeviceInformation),
                            ResponseType = typeof(GetDeviceInformationResponse),
                            RequestObject = new GetDeviceInformation(),
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as GetDeviceInformationResponse;

                    if (deviceInfoResponse != null)
                    {
                        // Fields are copied as the reply carries them. An element missing from the
                        // reply usually deserializes as null rather than "", so an entry's value
                        // can be null.
                        manufacturer = deviceInfoResponse.Manufacturer;
                        model = deviceInfoResponse.Model;
                        version = deviceInfoResponse.FirmwareVersion;
                        serialNumber = deviceInfoResponse.SerialNumber;
                        hardwareId = deviceInfoResponse.HardwareId;
                        name = string.Empty;
                    }
                }

                onvifProperties.Add(new OnvifProperty { Name = "Manufacturer", Value = manufacturer });
                onvifProperties.Add(new OnvifProperty { Name = "Model", Value = model });
                onvifProperties.Add(new OnvifProperty { Name = "FirmwareVersion", Value = version });
                onvifProperties.Add(new OnvifProperty { Name = "SerialNumber", Value = serialNumber });
                // The stored name is "Hardwareid" exactly as written; lookups must use the same
                // spelling.
                onvifProperties.Add(new OnvifProperty { Name = "Hardwareid", Value = hardwareId });
                onvifProperties.Add(new OnvifProperty { Name = "Name", Value = name });
            }
            catch
            {
            }

            // Either six entries or none. The adds run only after the one step that can throw, so
            // the list is never partly filled.
            return onvifProperties;
        }

        /// <summary>
        /// Asks for every capability category and returns at most two entries: the first accepted
        /// protocol version as "ProtocolVersion", and the device XAddr as "WebUri". Returns an
        /// empty list on failure.
        /// </summary>
        public List<OnvifProperty> GetDeviceCapabilities()
        {
            // Capacity 4 is only an initial size. At most two entries are added.
            List<OnvifProperty> deviceCapabilities = new List<OnvifProperty>(4);

            GetCapabilitiesResponse capabilitiesResponse = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                // Initialize never calls this method, so m_IsOnVifModel, and with it
                // IsModelSupported, stays false until some caller has run GetDeviceCapabilities.
                lock (m_LockDeviceAuthenticationChannel)
                {
                    GetCapabilities request = new GetCapabilities();
                    // One category, All, asks for every capability group in a single reply, but
                    // only the Device group is read below.
                    request.Category = new CapabilityCategory[1];
                    request.Category[0] = CapabilityCategory.All;

                    capabilitiesResponse = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetCapabilities"),
                        ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetCapabilitiesResponse"),
                        RequestNamespace = Namespaces.wsdl_Device,
                        ResponseNamespace = Namespaces.wsdl_Device,
                        OnVifService = m_DeviceService,
                        RequestType = typeof(GetCapabilities),
                        ResponseType = typeof(GetCapabilitiesResponse),
                        RequestObject = request,
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_Timeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    }) as GetCapabilitiesResponse;
                }

                // Each nested part is checked for null, so a partial reply gives fewer entries, or
                // none, instead of an exception.
                if (capabilitiesResponse != null && capabilitiesResponse.Capabilities != null && capabilitiesResponse.Capabilities.Device != null)
                {
                    if (capabilitiesResponse.Capabilities.Device.System != null &&
                        capabilitiesResponse.Capabilities.Device.System.SupportedVersions != null &&
                        capabilitiesResponse.Capabilities.Device.System.SupportedVersions.Length > 0)
                    {
                        foreach (OnvifVersion version in capabilitiesResponse.Capabilities.Device.System.SupportedVersions)
                        {
                            // Accepts major version 1, or major version 2 with a minor of 21 or
                            // less. Example: [2.40, 2.20] yields "2.20". m_IsOnVifModel is never
                            // cleared once it is set.
                            if (version.Major == 1)
                            {
                                m_IsOnVifModel = true;
                            }
                            else if (version.Major == 2 && version.Minor <= 21)
                            {
                                m_IsOnVifModel = true;
                            }

                            // The field is tested here, not a local, so once an earlier call has
                            // set it, the first listed version is reported whatever its number.
                            // Example: after an earlier [2.20], a later reply of [2.40] yields
                            // "2.40".
                            if (m_IsOnVifModel)
                            {
                                deviceCapabilities.Add(new OnvifProperty
                                {
                                    Name = "ProtocolVersion",
                                    Value = string.Format("{0}.{1}", version.Major, version.Minor)
                                });

                                // Only the first accepted version is reported.
                                break;
                            }
                        }
                    }

                    // Added even when no version was accepted, as long as the Device capabilities
                    // are present.
                    deviceCapabilities.Add(new OnvifProperty { Name = "WebUri", Value = capabilitiesResponse.Capabilities.Device.XAddr });
                }
            }
            catch
            {
            }

            return deviceCapabilities;
        }

        /// <summary>
        /// Reads the scopes to detect Profile T and Profile G, then rebuilds both profile caches.
        /// Any exception ends discovery with the caches filled as far as they got. The general
        /// catch always ends with the status ServerError.
        /// </summary>
        private void DiscoverSupportedOnvifProfile()
        {
            try
            {
                // Every request in discovery, including the Media2 and media profile listings,
                // runs under the device authentication lock, not m_LockMediaChannel. Media calls
                // from other threads can therefore overlap with discovery.
                lock (m_LockDeviceAuthenticationChannel)
                {
                    OnLog?.Invoke(this, $"DiscoverOnvifProfiles for: {m_Host}:{m_HttpPort}");

                    // Uses the 30 s timeout, as do both profile listings below, so one discovery
                    // can block Initialize for well over a minute on a slow device.
                    var scopeResponse = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetScopes"),
                        ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetScopesResponse"),
                        RequestNamespace = Namespaces.wsdl_Device,
                        ResponseNamespace = Namespaces.wsdl_Device,
                        OnVifService = m_DeviceService,
                        RequestType = typeof(GetScopes),
                        ResponseType = typeof(GetScopesResponse),
                        RequestObject = new GetScopes(),
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_LongLongTimeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    }) as GetScopesResponse;

                    // A reply without scopes throws here and skips profile loading entirely.
                    Scope[] scopes = scopeResponse.Scopes;
                    // Each scope is tested on its own, and the loop never exits early, so both
                    // flags can be set from different scopes of one reply.
                    for (int i = 0; i < scopes.Length; i++)
                    {
                        var curScope = scopes[i];
                        OnLog?.Invoke(this, $"DiscoverOnvifProfiles - Scope: {curScope.ScopeItem}");

                        // Compared in lower case. "profile/t" matches as a plain substring, while
                        // Profile G needs the trailing slash in "profile/g/".
                        string scopeItem = curScope.ScopeItem.ToLower();
                        // Example: a scope ending in "/Profile/T" lowercases to "…/profile/t" and
                        // matches. A scope ending in "/Profile/G" without a further slash does not
                        // pass the G test. The else means a scope that matches the T test is never
                        // checked for G.
                        if (scopeItem.Contains("profile/t"))
                        {
                            m_IsProfileTSupported = true;                            
                        }
                        else if (scopeItem.Contains("profile/g/"))
                        {
                            m_IsProfileGSupported = true;
                            OnLog?.Invoke(this, $"DiscoverOnvifProfiles - ProfileG: {m_IsProfileGSupported}");
                        }
                    }

                    // Cleared only after the scopes were read, so a failure in GetScopes keeps the
                    // previous caches.
                    m_MediaProfiles.Clear();
                    m_Profiles.Clear();
                    OnLog?.Invoke(this, $"DiscoverOnvifProfiles - ProfileT: {m_IsProfileTSupported}");
                    // Tests the field, which is never reset, so a device that once reported
                    // Profile T still gets the Media2 query after re-initialization.
                    if (m_IsProfileTSupported)
                    {
                        Media2.GetProfilesResponse response = null;
                        // Media2 profiles are fetched only for Profile T devices. The Type "All"
                        // asks for every configuration type.
                        try
                        {
                        // A failure here is logged and then skipped, so a Media2 error leaves
                        // m_MediaProfiles empty but does not stop the media profile listing below.
                        response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media2, "GetProfiles"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media2, "GetProfilesResponse"),
                            RequestNamespace = Namespaces.wsdl_Media2,
                            ResponseNamespace = Namespaces.wsdl_Media2,
                            OnVifService = m_Media2Service,
                            RequestType = typeof(Media2.GetProfiles),
                            ResponseType = typeof(Media2.GetProfilesResponse),
                            RequestObject = new Media2.GetProfiles { Type = new string[] { "All" } },
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_LongLongTimeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as Media2.GetProfilesResponse;
                        }
                        catch (Exception exception)
                        {
                            OnErrorLog?.Invoke(this, "DiscoverOnvifProfiles - Exception when retrieving Media2 profiles: " + exception.ToString());
                        }

                        if (response != null)
                        {
                            // A reply whose Profiles array is null throws at this foreach into the
                            // outer catch. That also skips the media profile listing, leaving
                            // m_Profiles empty as well.
                            foreach (var mp in response.Profiles)
                            {
                                // Keyed by token; if a token repeats, the last entry wins.
                                m_MediaProfiles[mp.token] = mp;
                                OnLog?.Invoke(this, $"DiscoverOnvifProfiles - Cache ProfileT: {mp.token}");
                                // Profiles without a PTZ configuration are cached too. Only the
                                // log text differs.
                                if (mp.Configurations != null && mp.Configurations.PTZ != null)
                                {
                                    OnLog?.Invoke(this, $"DiscoverOnvifProfiles - ProfileT: {mp.token} - PTZ ContinuousPanTilt: {mp.Configurations.PTZ.DefaultContinuousPanTiltVelocitySpace}");
                                    OnLog?.Invoke(this, $"DiscoverOnvifProfiles - ProfileT: {mp.token} - PTZ ContinuousZoom: {mp.Configurations.PTZ.DefaultContinuousZoomVelocitySpace}");
                                }
                                else
                                {
                                    OnLog?.Invoke(this, $"DiscoverOnvifProfiles - ProfileT: {mp.token} - doesn't support PTZ");
                                }
                            }
                        }
                    }

                    // Media profiles are always fetched, so m_Profiles is the fallback for
                    // ContinuousMove on devices without Profile T.
                    var profileResponse = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetProfiles"),
                        ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetProfilesResponse"),
                        RequestNamespace = Namespaces.wsdl_Media,
                        ResponseNamespace = Namespaces.wsdl_Media,
                        OnVifService = m_MediaService,
                        RequestType = typeof(Media.GetProfiles),
                        ResponseType = typeof(Media.GetProfilesResponse),
                        RequestObject = new Media.GetProfiles(),
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_LongLongTimeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    }) as Media.GetProfilesResponse;
                    // A null reply leaves m_Profiles empty, because it was cleared above, and
                    // ContinuousMove then treats every token as having no PTZ.
                    if (profileResponse != null)
                    { 
                        foreach (Profile profile in profileResponse.Profiles)
                        {
                            // Same rule as the Media2 cache: a repeated token keeps the last
                            // profile.
                            m_Profiles[profile.token] = profile;
                            OnLog?.Invoke(this, $"DiscoverOnvifProfiles - Cache ProfileS: {profile.token}");
                            if (profile.PTZConfiguration != null)
                            {
                                OnLog?.Invoke(this, $"DiscoverOnvifProfiles - ProfileS: {profile.token} - PTZ ContinuousPanTilt: {profile.PTZConfiguration.DefaultContinuousPanTiltVelocitySpace}");
                                OnLog?.Invoke(this, $"DiscoverOnvifProfiles - ProfileS: {profile.token} - PTZ ContinuousZoom: {profile.PTZConfiguration.DefaultContinuousZoomVelocitySpace}");                                
                            }
                            else
                            {
                                OnLog?.Invoke(this, $"DiscoverOnvifProfiles - ProfileS: {profile.token} - doesn't support PTZ");
                            }
                        }
                    }
                }
            }
            catch (TimeoutException)
            {
                OnErrorLog?.Invoke(this, "DiscoverOnvifProfiles - Timeout to retrieve profiles");
                // Discovery failures do not stop Initialize. It goes on to the device information
                // and, if that succeeds, sets Connected over this value.
                m_ConnectionStatus = OnvifConnectionStatus.ConnectionError;
            }
            catch (EndpointNotFoundException)
            {
                OnErrorLog?.Invoke(this, "DiscoverOnvifProfiles - EndpointNotFoundException when retrieving profiles");
                m_ConnectionStatus = OnvifConnectionStatus.ServerError;
            }
            catch (Exception exception)
            {
                StringBuilder errorMsg = new StringBuilder();
                errorMsg.AppendLine("DiscoverOnvifProfiles - Exception when retrieving profiles");
                errorMsg.AppendLine("DiscoverOnvifProfiles - " + exception.ToString());
                OnErrorLog?.Invoke(this, errorMsg.ToString());
                
                if (exception is WebException)
                {
                    WebException webEx = exception as WebException;

                    if (webEx.Response != null)
                    {
                        if (((HttpWebResponse)webEx.Response).StatusCode == HttpStatusCode.Unauthorized)
                        {
                            m_ConnectionStatus = OnvifConnectionStatus.Unauthorized;
                        }
                        else if (((HttpWebResponse)webEx.Response).StatusCode != HttpStatusCode.OK)
                        {
                            m_ConnectionStatus = OnvifConnectionStatus.ConnectionError;
                        }
                    }
                    else
                    {
                        m_ConnectionStatus = OnvifConnectionStatus.ConnectionError;
                    }
                }

                m_ConnectionStatus = OnvifConnectionStatus.ServerError;
            }
        }

        /// <summary>
        /// Replaces the default service paths with the XAddr paths from GetServices. The host and
        /// port of each XAddr are dropped, and namespaces not listed below are ignored. On failure,
        /// the fallback below applies.
        /// </summary>
        private void GetServiceCapabilities()
        {
            bool useDefaultServices = false;

            try
            {
                lock (m_LockDeviceAuthenticationChannel)
                {
                    var serviceResponse = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetServices"),
                        ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetServicesResponse"),
                        RequestNamespace = Namespaces.wsdl_Device,
                        ResponseNamespace = Namespaces.wsdl_Device,
                        OnVifService = m_DeviceService,
                        RequestType = typeof(GetServices),
                        ResponseType = typeof(GetServicesResponse),
                        RequestObject = new GetServices(),
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_LongTimeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    }) as GetServicesResponse;

                    // A reply with no service list throws into the general catch, which applies
                    // the fallback.
                    Service[] services = serviceResponse.Service;
                    for (int i = 0; i < services.Length; i++)
                    {
                        Service service = services[i];
                        // new Uri throws UriFormatException for a relative XAddr. Services
                        // processed before it keep their new paths.
                        Uri uri = new Uri(service.XAddr);

                        // The third argument of string.Compare makes the namespace comparison
                        // ignore case.
                        if (string.Compare(service.Namespace, Namespaces.wsdl_Device, true) == 0)
                        {
                            // AbsolutePath keeps only the path, dropping scheme, host, port and
                            // query. Example: an XAddr whose path is /onvif/Media gives
                            // "/onvif/Media", whatever host or port it names.
                            m_DeviceService = uri.AbsolutePath;
                        }
                        else if (string.Compare(service.Namespace, Namespaces.wsdl_DeviceIO, true) == 0)
                        {
                            m_DeviceIOPortService = uri.AbsolutePath;
                        }
                        else if (string.Compare(service.Namespace, Namespaces.wsdl_Imaging20, true) == 0)
                        {
                            m_ImagingService = uri.AbsolutePath;
                        }
                        else if (string.Compare(service.Namespace, Namespaces.wsdl_Media, true) == 0)
                        {
                            m_MediaService = uri.AbsolutePath;
                        }
                        else if (string.Compare(service.Namespace, Namespaces.wsdl_Media2, true) == 0)
                        {
                            m_Media2Service = uri.AbsolutePath;
                        }
                        else if (string.Compare(service.Namespace, "http://www.onvif.org/ver20/ptz/wsdl", true) == 0)
                        {
                            m_PtzService = uri.AbsolutePath;
                        }
                        else if (string.Compare(service.Namespace, Namespaces.wsdl_Events, true) == 0)
                        {
                            m_EventPortService = uri.AbsolutePath;
                        }
                    }
                }
            }
            catch (TimeoutException)
            {
                // Unlike the general catch, the timeout and endpoint clauses keep their own
                // status. Discovery or the end of Initialize can still overwrite it later.
                m_ConnectionStatus = OnvifConnectionStatus.ConnectionError;
                useDefaultServices = true;
            }
            catch (EndpointNotFoundException)
            {
                m_ConnectionStatus = OnvifConnectionStatus.ServerError;
                useDefaultServices = true;
            }
            catch (Exception ex)
            {
                if (ex is WebException)
                {
                    WebException webEx = ex as WebException;

                    if (webEx.Response != null)
                    {
                        if (((HttpWebResponse)webEx.Response).StatusCode == HttpStatusCode.Unauthorized)
                        {
                            m_ConnectionStatus = OnvifConnectionStatus.Unauthorized;
                        }
                        else if (((HttpWebResponse)webEx.Response).StatusCode != HttpStatusCode.OK)
                        {
                            m_ConnectionStatus = OnvifConnectionStatus.ConnectionError;
                        }
                    }
                    else
                    {
                        m_ConnectionStatus = OnvifConnectionStatus.ConnectionError;
                    }
                }

                // ServerError is written last, whatever the WebException branch set just before,
                // so every failure other than a timeout or a missing endpoint ends as ServerError.
                m_ConnectionStatus = OnvifConnectionStatus.ServerError;
                useDefaultServices = true;
            }

            // Fallback: events, imaging and device IO go to the device service path, while media,
            // Media2 and PTZ keep their current paths.
            if (useDefaultServices)
            {
                m_EventPortService = m_DeviceService;
                m_ImagingService = m_DeviceService;
                m_DeviceIOPortService = m_DeviceService;
            }
        }

		/// <summary>
		/// Probes GetNetworkInterfaces with digest authentication, then without it. The first mode
		/// that succeeds is the one used. If both fail, digest stays on and only the error log
		/// reports it. This runs before the clock sync. Until that sync, the device and local time
		/// fields both hold the construction time, so the timestamp sent is roughly the local UTC
		/// time.
		/// </summary>
		private bool IsDigestAuthenticationSupported()
		{
            // One parameterless request object serves both attempts.
            GetNetworkInterfaces request = new GetNetworkInterfaces();
            bool useDigestAuthentication = true;

            lock (m_LockDeviceAuthenticationChannel)
			{
				try
				{
					// The first attempt always uses digest, whatever the current field holds. Its
					// reply is ignored: only whether it throws matters.
					OnVifClient.OnVifHttpRequest(new SoapCallHelper()
						{
							Action = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetNetworkInterfaces"),
							ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetNetworkInterfacesResponse"),
							RequestNamespace = Namespaces.wsdl_Device,
							ResponseNamespace = Namespaces.wsdl_Device,
							OnVifService = m_DeviceService,
							RequestType = typeof(GetNetworkInterfaces),
							ResponseType = typeof(GetNetworkInterfacesResponse),
							RequestObject = request,
							Host = m_Host,
							Port = m_HttpPort,
							Username = m_Username,
							Password = m_Password,
							WSSecurityDateTime = WSSecurityDateTime,
							Timeout = c_Timeout,
							UseDigestAuthentication = true
						});
								
					useDigestAuthentication = true;
				}
				catch 
				{
					try
					{
						// Runs only after the digest attempt threw, with the same credentials and
						// timestamp. Success switches the whole instance to non-digest requests.
						OnVifClient.OnVifHttpRequest(new SoapCallHelper()
							{
								Action = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetNetworkInterfaces"),
								ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetNetworkInterfacesResponse"),
								RequestNamespace = Namespaces.wsdl_Device,
								ResponseNamespace = Namespaces.wsdl_Device,
								OnVifService = m_DeviceService,
								RequestType = typeof(GetNetworkInterfaces),
								ResponseType = typeof(GetNetworkInterfacesResponse),
								RequestObject = request,
								Host = m_Host,
								Port = m_HttpPort,
								Username = m_Username,
								Password = m_Password,
								WSSecurityDateTime = WSSecurityDateTime,
								Timeout = c_Timeout,
								UseDigestAuthentication = false
							});
									
						useDigestAuthentication = false;
					}
                    catch
                    {
                        OnErrorLog?.Invoke(this, "GetNetworkInterfaces - Could not identify whether digest authentication is supported or not.");
                    }
				}
			}
            
            // Initialize does not treat two failures as fatal. It goes on to the clock sync, whose
            // outcome decides the status.
            return useDigestAuthentication;
		}

        /// <summary>
        /// Returns the MAC address of the first interface reported. Returns an empty string on
        /// failure or when the device reports no interfaces.
        /// </summary>
        public string GetMacAddress()
        {
            GetNetworkInterfaces request = new GetNetworkInterfaces();
            GetNetworkInterfacesResponse response = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockDeviceAuthenticationChannel)
                {
                    response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetNetworkInterfaces"),
                        ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Device, "GetNetworkInterfacesResponse"),
                        RequestNamespace = Namespaces.wsdl_Device,
                        ResponseNamespace = Namespaces.wsdl_Device,
                        OnVifService = m_DeviceService,
                        RequestType = typeof(GetNetworkInterfaces),
                        ResponseType = typeof(GetNetworkInterfacesResponse),
                        RequestObject = request,
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_Timeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    }) as GetNetworkInterfacesResponse;
                }

                if (response != null)
                {
                    // Only index 0 is read. A null or empty interface array, or an entry without
                    // Info, throws, and the catch then returns the empty string.
                    return response.NetworkInterfaces[0].Info.HwAddress;
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        #endregion

        #region Profiles

        /// <summary>
        /// Uses the token as the profile name as well.
        /// </summary>
        public Profile GetOrCreateProfile(string profileToken, string vsToken, string veToken)
        {
            // Example: GetOrCreateProfile("p1", "vs1", "ve1") works like GetOrCreateProfile("p1",
            // "p1", "vs1", "ve1"), so a profile it creates is both named and tokened "p1".
            return GetOrCreateProfile(profileToken, profileToken, vsToken, veToken);
        }

        /// <summary>
        /// Creates the profile only when GetProfile finds none. It then attaches the video source
        /// configuration and, only when a source token was given, the encoder configuration.
        /// Returns the profile as re-read from the device.
        /// </summary>
        public Profile GetOrCreateProfile(string name, string profileToken, string vsToken, string veToken)
        {
            Profile profile = null;
            bool created = false;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                // GetProfile returns null on any error, so an unreachable device also leads to a
                // create attempt.
                profile = GetProfile(profileToken);

                if (profile == null)
                {
                    lock (m_LockMediaChannel)
                    {
                        // The caller's token goes into the request. The configuration calls below
                        // and the final re-read also use this token, not any token from the reply.
                        Media.CreateProfileResponse createProfileResponse = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                            {
                                Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "CreateProfile"),
                                ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "CreateProfileResponse"),
                                RequestNamespace = Namespaces.wsdl_Media,
                                ResponseNamespace = Namespaces.wsdl_Media,
                                OnVifService = m_MediaService,
                                RequestType = typeof(Media.CreateProfile),
                                ResponseType = typeof(Media.CreateProfileResponse),
                                RequestObject = new Media.CreateProfile() { Name = name, Token = profileToken },
                                Host = m_Host,
                                Port = m_HttpPort,
                                Username = m_Username,
                                Password = m_Password,
                                WSSecurityDateTime = WSSecurityDateTime,
                                Timeout = c_Timeout,
                                UseDigestAuthentication = m_UseDigestAuthentication
                            }) as Media.CreateProfileResponse;

                        // created is set only when the reply carried a result, so the rollback in
                        // the catch deletes only a profile that this call made.
                        if (createProfileResponse != null)
                        {
                            profile = createProfileResponse.Profile;
                            created = true;
                        }
                    }
                }

                // From here on, a failing configuration call reaches the catch. The final re-read
                // cannot, because GetProfile swallows its own errors and returns null instead.
                if (profile != null)
                {
                    lock (m_LockMediaChannel)
                    {
                        // An empty source token skips both configuration calls, so an existing
                        // profile comes back re-read but unchanged.
                        if (string.IsNullOrEmpty(vsToken) == false)
                        {
                            // The reply is ignored. A failing add throws into the catch, which
                            // deletes the profile only if this call created it.
                            OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                                {
                                    Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "AddVideoSourceConfiguration"),
                                    ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "AddVideoSourceConfigurationResponse"),
                                    RequestNamespace = Namespaces.wsdl_Media,
                                    ResponseNamespace = Namespaces.wsdl_Media,
                                    OnVifService = m_MediaService,
                                    RequestType = typeof(AddVideoSourceConfiguration),
                                    ResponseType = typeof(AddVideoSourceConfigurationResponse),
                                    RequestObject = new AddVideoSourceConfiguration() { ConfigurationToken = vsToken, ProfileToken = profileToken },
                                    Host = m_Host,
                                    Port = m_HttpPort,
                                    Username = m_Username,
                                    Password = m_Password,
                                    WSSecurityDateTime = WSSecurityDateTime,
                                    Timeout = c_Timeout,
                                    UseDigestAuthentication = m_UseDigestAuthentication
                                });

                            // Nested inside the source branch, so an encoder token without a
                            // source token is ignored. Taking m_LockMediaChannel again is allowed
                            // because Monitor locks are re-entrant.
                            if (string.IsNullOrEmpty(veToken) == false)
                            {
                                lock (m_LockMediaChannel)
                                {
                                    OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                                    {
                                        Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "AddVideoEncoderConfiguration"),
                                        ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "AddVideoEncoderConfigurationResponse"),
                                        RequestNamespace = Namespaces.wsdl_Media,
                                        ResponseNamespace = Namespaces.wsdl_Media,
                                        OnVifService = m_MediaService,
                                        RequestType = typeof(AddVideoEncoderConfiguration),
                                        ResponseType = typeof(AddVideoEncoderConfigurationResponse),
                                        RequestObject = new AddVideoEncoderConfiguration() { ConfigurationToken = veToken, ProfileToken = profileToken },
                                        Host = m_Host,
                                        Port = m_HttpPort,
                                        Username = m_Username,
                                        Password = m_Password,
                                        WSSecurityDateTime = WSSecurityDateTime,
                                        Timeout = c_Timeout,
                                        UseDigestAuthentication = m_UseDigestAuthentication
                                    });
                                }
                            }
                        }
                    }

                    // Re-read so the returned object lists the configurations just added.
                    profile = GetProfile(profileToken);
                }
            }
            catch
            {
                // After a failure, null is returned. A profile created here is deleted first; an
                // already existing profile is kept.
                try
                {
                    if (profile != null && created)
                    {
                        lock (m_LockMediaChannel)
                        {
                            OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                            {
                                Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "DeleteProfile"),
                                ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "DeleteProfileResponse"),
                                RequestNamespace = Namespaces.wsdl_Media,
                                ResponseNamespace = Namespaces.wsdl_Media,
                                OnVifService = m_MediaService,
                                RequestType = typeof(Media.DeleteProfile),
                                ResponseType = typeof(Media.DeleteProfileResponse),
                                RequestObject = new Media.DeleteProfile() { ProfileToken = profileToken },
                                Host = m_Host,
                                Port = m_HttpPort,
                                Username = m_Username,
                                Password = m_Password,
                                WSSecurityDateTime = WSSecurityDateTime,
                                Timeout = c_Timeout,
                                UseDigestAuthentication = m_UseDigestAuthentication
                            });

                            // Set to null only after a successful delete. If the delete throws,
                            // the inner catch leaves profile set, so the created profile object is
                            // returned after all.
                            profile = null;
                        }
                    }
                    else
                    {
                        profile = null;
                    }
                }
                catch
                {
                }
            }

            return profile;
        }

        public Profile GetProfile(string profileToken)
        {
            Profile profile = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                // Each call queries the device. The profile caches filled by discovery are neither
                // read nor updated.
                lock (m_LockMediaChannel)
                {
                    GetProfileResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetProfile"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetProfileResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(GetProfile),
                            ResponseType = typeof(GetProfileResponse),
                            RequestObject = new GetProfile { ProfileToken = profileToken },
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as GetProfileResponse;

                    if (response != null)
                    {
                        profile = response.Profile;
                    }
                }
            }
            catch
            {
            }

            return profile;
        }

        /// <summary>
        /// Media2 query filtered by token and configuration types. Returns the first profile, or
        /// null when there is none or the call fails.
        /// </summary>
        public MediaProfile GetMediaProfile(string profileToken, string[] types)
        {
            MediaProfile mediaProfile = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                // A Media2 request sent under the media lock, so it waits for media service calls
                // on this instance. It goes to m_Media2Service, which keeps its default when
                // GetServices does not list Media2.
                lock (m_LockMediaChannel)
                {
                    Media2.GetProfilesResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", Namespaces.wsdl_Media2, "GetProfiles"),
                        ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media2, "GetProfilesResponse"),
                        RequestNamespace = Namespaces.wsdl_Media2,
                        ResponseNamespace = Namespaces.wsdl_Media2,
                        OnVifService = m_Media2Service,
                        RequestType = typeof(Media2.GetProfiles),
                        ResponseType = typeof(Media2.GetProfilesResponse),
                        RequestObject = new Media2.GetProfiles { Token = profileToken, Type = types },
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_Timeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    }) as Media2.GetProfilesResponse;

                    if (response != null && 
                        response.Profiles != null && 
                        response.Profiles.Length > 0)
                    {
                        // Only the first returned profile is kept, and any further matches are
                        // dropped.
                        mediaProfile = response.Profiles[0];
                    }
                }
            }
            catch
            {
            }

            return mediaProfile;
        }

        /// <summary>
        /// Returns an empty list on failure. A reply with a null array makes AddRange throw
        /// ArgumentNullException, which the catch turns into an empty list; the other list getters
        /// here behave the same way.
        /// </summary>
        public List<Profile> GetProfiles()
        {
            Media.GetProfilesResponse response = null;
            
            List<Profile> profiles = new List<Profile>();

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockMediaChannel)
                {
                    // Queries the device each time. m_Profiles, which ContinuousMove reads, is not
                    // updated here.
                    response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetProfiles"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetProfilesResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(Media.GetProfiles),
                            ResponseType = typeof(Media.GetProfilesResponse),
                            RequestObject = new Media.GetProfiles(),
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as Media.GetProfilesResponse;
                }

                if (response != null)
                {
                    profiles.AddRange(response.Profiles);
                }
            }
            catch
            {
            }
            
            return profiles;
        }

        public void RemoveProfile(string profileToken)
        {
            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockMediaChannel)
                {
                    // The reply is ignored and failures are swallowed, so the caller cannot tell
                    // whether the profile was deleted. The discovery caches keep a removed profile
                    // until the next discovery.
                    OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "DeleteProfile"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "DeleteProfileResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(Media.DeleteProfile),
                            ResponseType = typeof(Media.DeleteProfileResponse),
                            RequestObject = new Media.DeleteProfile() { ProfileToken = profileToken },
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        });
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Sources

        public List<VideoSource> GetVideoSources()
        {
            Media.GetVideoSourcesResponse response = null;
            List<VideoSource> sources = new List<VideoSource>();

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockMediaChannel)
                {
                    response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoSources"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoSourcesResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(Media.GetVideoSources),
                            ResponseType = typeof(Media.GetVideoSourcesResponse),
                            RequestObject = new Media.GetVideoSources(),
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as Media.GetVideoSourcesResponse;
                }

                if (response != null)
                {
                    sources.AddRange(response.VideoSources);
                }
            }
            catch
            {
            }

            return sources;
        }

        /// <summary>
        /// Fetches every source on each call. The token comparison is ordinal and case-sensitive.
        /// Returns null when nothing matches or the fetch fails.
        /// </summary>
        public VideoSource GetVideoSource(string token)
        {
            // Each lookup sends a full GetVideoSources request, so looking up several tokens costs
            // one round trip per token.
            foreach (VideoSource source in GetVideoSources())
            {
                if (source.token == token)
                {
                    return source;
                }
            }

            return null;
        }

        #endregion

        #region SourceConfigurations

        public VideoSourceConfiguration GetVideoSourceConfiguration(string videoSourceConfigToken)
        {
            Media.GetVideoSourceConfigurationResponse response = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockMediaChannel)
                {
                    response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoSourceConfiguration"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoSourceConfigurationResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(Media.GetVideoSourceConfiguration),
                            ResponseType = typeof(Media.GetVideoSourceConfigurationResponse),
                            RequestObject = new Media.GetVideoSourceConfiguration { ConfigurationToken = videoSourceConfigToken },
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as Media.GetVideoSourceConfigurationResponse;
                }

                if (response != null)
                {
                    // Returns from inside the try. The null return below covers a null reply and
                    // any failure.
                    return response.Configuration;
                }
            }
            catch
            {
            }

            return null;
        }

        public List<VideoSourceConfiguration> GetVideoSourceConfigurations()
        {
            Media.GetVideoSourceConfigurationsResponse response = null;
            List<VideoSourceConfiguration> configurations = new List<VideoSourceConfiguration>();

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockMediaChannel)
                {
                    response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoSourceConfigurations"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoSourceConfigurationsResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(Media.GetVideoSourceConfigurations),
                            ResponseType = typeof(Media.GetVideoSourceConfigurationsResponse),
                            RequestObject = new Media.GetVideoSourceConfigurations(),
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as Media.GetVideoSourceConfigurationsResponse;
                }

                if (response != null)
                {
                    configurations.AddRange(response.Configurations);
                }
            }
            catch
            {
            }

            return configurations;
        }

        public List<VideoEncoderConfiguration> GetVideoEncoderConfigurations()
        {
            Media.GetVideoEncoderConfigurationsResponse response = null;
            List<VideoEncoderConfiguration> configurations = new List<VideoEncoderConfiguration>();

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockMediaChannel)
                {
                    response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoEncoderConfigurations"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoEncoderConfigurationsResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(Media.GetVideoEncoderConfigurations),
                            ResponseType = typeof(Media.GetVideoEncoderConfigurationsResponse),
                            RequestObject = new Media.GetVideoEncoderConfigurations(),
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as Media.GetVideoEncoderConfigurationsResponse;
                }

                if (response != null)
                {
                    configurations.AddRange(response.Configurations);
                }
            }
            catch
            {
            }

            return configurations;
        }

        public VideoEncoderConfiguration GetVideoEncoderConfiguration(string token)
        {
            VideoEncoderConfiguration configuration = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockMediaChannel)
                {
                    GetVideoEncoderConfigurationResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoEncoderConfiguration"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoEncoderConfigurationResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(GetVideoEncoderConfiguration),
                            ResponseType = typeof(GetVideoEncoderConfigurationResponse),
                            RequestObject = new GetVideoEncoderConfiguration() { ConfigurationToken = token },
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as GetVideoEncoderConfigurationResponse;

                    if (response != null)
                    {
                        configuration = response.Configuration;
                    }
                }
            }
            catch
            {
            }

            return configuration;
        }

        /// <summary>
        /// An empty token sends the request without a profile token.
        /// </summary>
        public List<VideoSourceConfiguration> GetCompatibleVideoSourceConfigurations(string profileToken)
        {
            GetCompatibleVideoSourceConfigurationsResponse response = null;
            List<VideoSourceConfiguration> configurations = new List<VideoSourceConfiguration>();

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }
                
                lock (m_LockMediaChannel)
                {
                    // A null or empty token produces a request object whose ProfileToken is left
                    // unset.
                    response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetCompatibleVideoSourceConfigurations"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetCompatibleVideoSourceConfigurationsResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(GetCompatibleVideoSourceConfigurations),
                            ResponseType = typeof(GetCompatibleVideoSourceConfigurationsResponse),
                            RequestObject = (!string.IsNullOrEmpty(profileToken) ? new GetCompatibleVideoSourceConfigurations() { ProfileToken = profileToken }
                                : new GetCompatibleVideoSourceConfigurations()),
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as GetCompatibleVideoSourceConfigurationsResponse;
                }
                
                if (response != null)
                {
                    configurations.AddRange(response.Configurations);
                }
            }
            catch
            {
            }

            return configurations;
        }

        public List<VideoEncoderConfiguration> GetCompatibleVideoEncoderConfigurations(string profileToken)
        {
            GetCompatibleVideoEncoderConfigurationsResponse response = null;
            List<VideoEncoderConfiguration> configurations = new List<VideoEncoderConfiguration>();

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockMediaChannel)
                {
                    GetCompatibleVideoEncoderConfigurations request = new GetCompatibleVideoEncoderConfigurations();
                    // Unlike the source-configuration variant, the token is assigned even when
                    // null or empty.
                    request.ProfileToken = profileToken;

                    response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetCompatibleVideoEncoderConfigurations"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetCompatibleVideoEncoderConfigurationsResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(GetCompatibleVideoEncoderConfigurations),
                            ResponseType = typeof(GetCompatibleVideoEncoderConfigurationsResponse),
                            RequestObject = request,
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as GetCompatibleVideoEncoderConfigurationsResponse;
                }
                
                if (response != null)
                {
                    configurations.AddRange(response.Configurations);
                }
            }
            catch
            {
            }

            return configurations;
        }

        #endregion

        #region Imaging

        public ImagingOptions20 GetImagingOptions(string token)
        {
            ImagingOptions20 options = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockImagingPortChannel)
                {
                    // Sent to m_ImagingService, which holds the device service path when
                    // GetServices failed, and is null when GetServices succeeded without an
                    // imaging entry.
                    GetOptionsResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Imaging20, "GetOptions"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Imaging20, "GetOptionsResponse"),
                            RequestNamespace = Namespaces.wsdl_Imaging20,
                            ResponseNamespace = Namespaces.wsdl_Imaging20,
                            OnVifService = m_ImagingService,
                            RequestType = typeof(GetOptions),
                            ResponseType = typeof(GetOptionsResponse),
                            RequestObject = new GetOptions() { VideoSourceToken = token },
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as GetOptionsResponse;

                    if (response != null)
                    {
                        options = response.ImagingOptions;
                    }
                }
            }
            catch
            {
            }

            return options;
        }

        public ImagingSettings20 GetImagingSettings(string token)
        {
            ImagingSettings20 imagingSettings = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockImagingPortChannel)
                {
                    GetImagingSettingsResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Imaging20, "GetImagingSettings"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Imaging20, "GetImagingSettingsResponse"),
                            RequestNamespace = Namespaces.wsdl_Imaging20,
                            ResponseNamespace = Namespaces.wsdl_Imaging20,
                            OnVifService = m_ImagingService,
                            RequestType = typeof(GetImagingSettings),
                            ResponseType = typeof(GetImagingSettingsResponse),
                            RequestObject = new GetImagingSettings() { VideoSourceToken = token },
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as GetImagingSettingsResponse;

                    if (response != null)
                    {
                        imagingSettings = response.ImagingSettings;
                    }
                }
            }
            catch
            {
            }

            return imagingSettings;
        }

        /// <summary>
        /// Only ProtocolException is handled here; every other exception reaches the caller. A
        /// protocol error whose body parses as a SOAP fault is rethrown as SoapException, and any
        /// other protocol error is swallowed.
        /// </summary>
        public void SetImagingSettings(string token, ImagingSettings20 imagingSettings, bool forcePersistence)
        {
            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockImagingPortChannel)
                {
                    OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Imaging20, "SetImagingSettings"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Imaging20, "SetImagingSettingsResponse"),
                            RequestNamespace = Namespaces.wsdl_Imaging20,
                            ResponseNamespace = Namespaces.wsdl_Imaging20,
                            OnVifService = m_ImagingService,
                            RequestType = typeof(SetImagingSettings),
                            ResponseType = typeof(SetImagingSettingsResponse),
                            RequestObject = new SetImagingSettings() { ImagingSettings = imagingSettings, VideoSourceToken = token, ForcePersistence = forcePersistence },
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        });
                }
            }
            catch (ProtocolException ex)
            {
                WebException innerException = ex.InnerException as WebException;

                if (innerException != null)
                {
                    System.IO.Stream stream = innerException.Response.GetResponseStream();

                    if (stream != null)
                    {
                        // Seek and Length throw NotSupportedException on a stream that cannot
                        // seek, and that exception then reaches the caller.
                        stream.Seek(0, SeekOrigin.Begin);

                        byte[] bytes = new byte[stream.Length];
                        stream.Read(bytes, 0, (int)stream.Length);
                        string error = Encoding.UTF8.GetString(bytes);

                        SoapException soapException = SoapHelper.ParseException(error);
                        if (soapException != null)
                        {
                            // The rethrown SoapException takes the place of the ProtocolException,
                            // so the caller sees the device's fault instead of the transport
                            // error. A non-fault body ends silently.
                            throw soapException;
                        }
                    }
                }
            }
        }

        #endregion

        #region Encoder

        public VideoEncoderConfigurationOptions GetVideoEncoderConfigurationOptions(string token)
        {
            VideoEncoderConfigurationOptions options = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockMediaChannel)
                {
                    Media.GetVideoEncoderConfigurationOptionsResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoEncoderConfigurationOptions"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoEncoderConfigurationOptionsResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(Media.GetVideoEncoderConfigurationOptions),
                            ResponseType = typeof(Media.GetVideoEncoderConfigurationOptionsResponse),
                            RequestObject = new Media.GetVideoEncoderConfigurationOptions() { ConfigurationToken = token },
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as Media.GetVideoEncoderConfigurationOptionsResponse;

                    if (response != null)
                    {
                        options = response.Options;
                    }
                }
            }
            catch
            {
            }

            return options;
        }

        public VideoEncoderConfigurationOptions GetVideoEncoderConfigurationOptions(string token, string profileToken)
        {
            VideoEncoderConfigurationOptions options = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockMediaChannel)
                {
                    Media.GetVideoEncoderConfigurationOptionsResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoEncoderConfigurationOptions"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "GetVideoEncoderConfigurationOptionsResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(Media.GetVideoEncoderConfigurationOptions),
                            ResponseType = typeof(Media.GetVideoEncoderConfigurationOptionsResponse),
                            RequestObject = new Media.GetVideoEncoderConfigurationOptions() { ProfileToken = profileToken, ConfigurationToken = token },
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as Media.GetVideoEncoderConfigurationOptionsResponse;

                    if (response != null)
                    {
                        options = response.Options;
                    }
                }
            }
            catch
            {
            }

            return options;
        }

        /// <summary>
        /// Uses the 10 s timeout. A SoapException thrown from the first catch is not caught by the
        /// later catch (Exception), because sibling catch clauses never see exceptions thrown
        /// inside each other. Every other failure is swallowed.
        /// </summary>
        public void SetVideoEncoderConfiguration(VideoEncoderConfiguration vec, bool forcePersistence)
        {
            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockMediaChannel)
                {
                    // The configuration is sent as given, with forcePersistence passed through
                    // unchanged. The 10 s timeout allows for slower encoder reconfiguration.
                    OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Media, "SetVideoEncoderConfiguration"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Media, "SetVideoEncoderConfigurationResponse"),
                            RequestNamespace = Namespaces.wsdl_Media,
                            ResponseNamespace = Namespaces.wsdl_Media,
                            OnVifService = m_MediaService,
                            RequestType = typeof(Media.SetVideoEncoderConfiguration),
                            ResponseType = typeof(Media.SetVideoEncoderConfigurationResponse),
                            RequestObject = new Media.SetVideoEncoderConfiguration() { Configuration = vec, ForcePersistence = forcePersistence },
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_LongTimeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        });
                }
            }
            catch (ProtocolException ex)
            {
                WebException innerException = ex.InnerException as WebException;

                if (innerException != null)
                {
                    // Same fault extraction as SetImagingSettings. An exception thrown inside this
                    // catch, for example by Seek, escapes to the caller, just like the rethrown
                    // SoapException.
                    System.IO.Stream stream = innerException.Response.GetResponseStream();

                    if (stream != null)
                    {
                        stream.Seek(0, SeekOrigin.Begin);

                        byte[] bytes = new byte[stream.Length];
                        stream.Read(bytes, 0, (int)stream.Length);
                        string error = Encoding.UTF8.GetString(bytes);

                        SoapException soapException = SoapHelper.ParseException(error);
                        if (soapException != null)
                        {
                            throw soapException;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns an empty list when the device reports no inputs or the call fails.
        /// </summary>
        public List<DigitalInput> GetDigitalInputs()
        {
            List<DigitalInput> digitalInputs = new List<DigitalInput>();

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                // Device IO requests go to m_DeviceIOPortService, which holds the device service
                // path when GetServices failed.
                lock (m_LockDeviceIOPortChannel)
                {
                    GetDigitalInputs request = new GetDigitalInputs();
                    GetDigitalInputsResponse response = null;
                    
                    response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_DeviceIO, "GetDigitalInputs"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_DeviceIO, "GetDigitalInputsResponse"),
                            RequestNamespace = Namespaces.wsdl_DeviceIO,
                            ResponseNamespace = Namespaces.wsdl_DeviceIO,
                            OnVifService = m_DeviceIOPortService,
                            RequestType = typeof(GetDigitalInputs),
                            ResponseType = typeof(GetDigitalInputsResponse),
                            RequestObject = request,
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as GetDigitalInputsResponse;

                    // The explicit null and length checks make an empty reply give an empty list
                    // without an exception, unlike the media list getters that rely on AddRange
                    // throwing.
                    if (response != null && response.DigitalInputs != null && response.DigitalInputs.Length > 0)
                    {
                        digitalInputs.AddRange(response.DigitalInputs);
                    }
                }
            }
            catch
            {
            }

            return digitalInputs;
        }

        #endregion

        #region Ptz

        /// <summary>
        /// Checks whether the profile's PTZ configuration carries this token. The check goes
        /// through Media2 when Profile T was detected and through the media service otherwise.
        /// Returns false on any failure. m_LockMediaChannel is taken while m_LockPtzChannel is
        /// held.
        /// </summary>
        public bool IsPtzConfigurationRegistered(string profileToken, string ptzToken)
        {
            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockPtzChannel)
                {
                    // Branches on the Profile T flag as last detected. The Media2 query asks only
                    // for the PTZ configuration type.
                    if (m_IsProfileTSupported)
                    {
                        // GetMediaProfile and GetProfile each repeat the initialization check and
                        // swallow their own errors, so a failed query just yields false here.
                        MediaProfile mediaProfile = this.GetMediaProfile(profileToken, new string[] { "PTZ" });
                        if (mediaProfile != null && 
                            mediaProfile.Configurations != null && 
                            mediaProfile.Configurations.PTZ != null && 
                            mediaProfile.Configurations.PTZ.token == ptzToken)
                        {
                            return true;
                        }                       
                        return false;                        
                    }
                    else
                    {
                        // The token comparison is ordinal and case-sensitive, and a profile
                        // without a PTZ configuration gives false.
                        Profile profile = GetProfile(profileToken);
                        if (profile != null &&
                            profile.PTZConfiguration != null && 
                            profile.PTZConfiguration.token == ptzToken)
                        {
                            return true;
                        }                            
                        return false;
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Starts a continuous move using the cached profiles, not a live query, so profiles
        /// created after Initialize are unknown here. Speeds are sent as given, and the timeout is
        /// in seconds. Errors, including the NotSupportedException below, are only logged.
        /// </summary>
        public void ContinuousMove(string profileToken, float panSpeed, float tiltSpeed, float zoomSpeed, int timeout)
        {
            ContinuousMove request = new ContinuousMove();

            SoapCallHelper soapCallHelper = null;
            bool isPtzSupported = false;
            bool tiltSupported = false;
            bool zoomSupported = false;
            try
            {
                // Checks the flag and calls Initialize without taking m_LockInit, and ignores its
                // result. Initialize still re-checks the flag under that lock.
                if (!m_IsInitialized)
                {
                    Initialize();
                }


                lock (m_LockPtzChannel)
                {
                    OnLog?.Invoke(this, $"ContinuousMove - Profile: {profileToken} - pan: {panSpeed}, tilt: {tiltSpeed}, zoom: {zoomSpeed}");
                    // The Profile T cache is checked first and the Profile S cache second. A token
                    // found in neither means no PTZ.
                    if (m_IsProfileTSupported)
                    {
                        MediaProfile mt;
                        // Example: with Profile T detected and "p1" cached with a PTZ
                        // configuration whose pan-tilt space is set but whose zoom space is empty,
                        // only PanTilt is sent, and zoomSpeed is dropped.
                        if (m_MediaProfiles.TryGetValue(profileToken, out mt))
                        {
                            if (mt.Configurations.PTZ != null)
                            {
                                isPtzSupported = true;
                                // Pan and tilt are sent only when a default continuous pan-tilt
                                // velocity space is set, and zoom only when a zoom space is set.
                                // An axis without a space is left out of the request.
                                if (!string.IsNullOrEmpty(mt.Configurations.PTZ.DefaultContinuousPanTiltVelocitySpace))
                                {
                                    tiltSupported = true;
                                }
                                if (!string.IsNullOrEmpty(mt.Configurations.PTZ.DefaultContinuousZoomVelocitySpace))
                                {
                                    zoomSupported = true;
                                }
                            }
                        }
                        OnLog?.Invoke(this, $"ContinuousMove - Check cached Profile T: {isPtzSupported}");
                    }

                    // The media cache is tried when Profile T is off, when the token is missing
                    // from the Media2 cache, or when that Media2 profile has no PTZ configuration.
                    if (!isPtzSupported)
                    {
                        Profile p;
                        if (m_Profiles.TryGetValue(profileToken, out p))
                        {
                            if (p.PTZConfiguration != null)
                            {
                                isPtzSupported = true;
                                if (!string.IsNullOrEmpty(p.PTZConfiguration.DefaultContinuousPanTiltVelocitySpace))
                                {
                                    tiltSupported = true;
                                }
                                if (!string.IsNullOrEmpty(p.PTZConfiguration.DefaultContinuousZoomVelocitySpace))
                                {
                                    zoomSupported = true;
                                }
                            }
                        }
                        OnLog?.Invoke(this, $"ContinuousMove - Check cached Profile S: {isPtzSupported}");
                    }

                    if (!isPtzSupported)
                    {
                        OnErrorLog?.Invoke(this, "ContinuousMove - PTZ not supported");
                        // Caught by the catch below, so the caller never sees this exception.
                        throw new NotSupportedException();
                    }

                    request.ProfileToken = profileToken;
                    request.Velocity = new PTZSpeed();
                    // tiltSupported gates pan and tilt together, because both travel in one
                    // Vector2D. Example: pan 0.5 and tilt -0.2 give x = 0.5 and y = -0.2.
                    if (tiltSupported)
                    {
                        OnLog?.Invoke(this, $"ContinuousMove - PanTilt velocity supported");
                        request.Velocity.PanTilt = new Vector2D
                        {
                            x = panSpeed,
                            y = tiltSpeed
                        };
                    }
                    if (zoomSupported)
                    {
                        OnLog?.Invoke(this, $"ContinuousMove - Zoom velocity supported");
                        request.Velocity.Zoom = new Vector1D
                        {
                            x = zoomSpeed
                        };
                    }
                    // ISO 8601 duration, e.g. a timeout of 5 gives "PT5S".
                    request.Timeout = string.Concat("PT", timeout.ToString(), "S");

                    // The helper is kept in a local so the catch can log the request and response
                    // text from its CallContext.
                    soapCallHelper = new SoapCallHelper
                    {
                        Action = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "ContinuousMove"),
                        ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "ContinuousMoveResponse"),
                        RequestNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        ResponseNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        OnVifService = m_PtzService,
                        RequestType = typeof(ContinuousMove),
                        ResponseType = typeof(ContinuousMoveResponse),
                        RequestObject = request,
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_LongLongTimeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    };

                    // The reply is ignored. The request runs with the 30 s timeout while
                    // m_LockPtzChannel is held, so a StopPtz issued meanwhile on this instance
                    // waits for it.
                    OnVifClient.OnVifHttpRequest(soapCallHelper);
                }
            }
            catch (Exception exception)
            {
                StringBuilder message = new StringBuilder();

                message.AppendLine("OnVifClientHelper.ContinuousMove error:");
                message.AppendLine(exception.ToString());
                // When the failure comes before the helper exists, as with the unsupported-PTZ
                // throw, the ?. chain logs empty request and response text.
                message.AppendLine("Request: " + soapCallHelper?.CallContext?.Request);
                message.AppendLine("Response: " + soapCallHelper?.CallContext?.Response);

                OnErrorLog?.Invoke(this, message.ToString());
            }
        }

        /// <summary>
        /// The Specified flags follow the XmlSerializer pattern: when a flag is false, the matching
        /// element is omitted from the request.
        /// </summary>
        public void StopPtz(string profileToken, bool panTilt, bool panTiltFieldSpecified, bool zoom, bool zoomFieldSpecified)
        {
            // Example: panTilt true with panTiltFieldSpecified true and zoomFieldSpecified false
            // asks to stop pan and tilt only, and the zoom value is not serialized.
            Ptz.Stop request = new Ptz.Stop()
            {
                ProfileToken = profileToken,
                PanTilt = panTilt,
                PanTiltSpecified = panTiltFieldSpecified,
                Zoom = zoom,
                ZoomSpecified = zoomFieldSpecified
            };
            SoapCallHelper soapCallHelper = null;
            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockPtzChannel)
                {
                    soapCallHelper = new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "Stop"),
                        ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "StopResponse"),
                        RequestNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        ResponseNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        OnVifService = m_PtzService,
                        RequestType = typeof(Ptz.Stop),
                        ResponseType = typeof(Ptz.StopResponse),
                        RequestObject = request,
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_Timeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    };

                    OnVifClient.OnVifHttpRequest(soapCallHelper);
                }
            }
            catch (Exception exception)
            {
                StringBuilder message = new StringBuilder();

                message.AppendLine("OnVifClientHelper.StopPtz error:");
                message.AppendLine(exception.ToString());
                message.AppendLine("Request: " + soapCallHelper?.CallContext?.Request);
                message.AppendLine("Response: " + soapCallHelper?.CallContext?.Response);

                OnErrorLog?.Invoke(this, message.ToString());
            }
        }

        /// <summary>
        /// Returns an empty list on failure. Errors are logged together with the request and
        /// response text.
        /// </summary>
        public List<PTZPreset> GetPresets(string profileToken)
        {
            Ptz.GetPresets request = new Ptz.GetPresets()
            {
                ProfileToken = profileToken
            };
            Ptz.GetPresetsResponse response = null;
            List<PTZPreset> presets = new List<PTZPreset>();
            SoapCallHelper soapCallHelper = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockPtzChannel)
                {
                    soapCallHelper = new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "GetPresets"),
                        ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "GetPresetsResponse"),
                        RequestNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        ResponseNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        OnVifService = m_PtzService,
                        RequestType = typeof(Ptz.GetPresets),
                        ResponseType = typeof(Ptz.GetPresetsResponse),
                        RequestObject = request,
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_Timeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    };

                    response = OnVifClient.OnVifHttpRequest(soapCallHelper) as Ptz.GetPresetsResponse;
                }

                // A null Preset array yields the empty list without an exception.
                if (response != null && response.Preset != null)
                {
                    presets.AddRange(response.Preset);
                }
            }
            catch (Exception exception)
            {
                StringBuilder message = new StringBuilder();

                message.AppendLine("OnVifClientHelper.GetPresets error:");
                message.AppendLine(exception.ToString());
                message.AppendLine("Request: " + soapCallHelper?.CallContext?.Request);
                message.AppendLine("Response: " + soapCallHelper?.CallContext?.Response);

                OnErrorLog?.Invoke(this, message.ToString());
            }

            return presets;
        }

        /// <summary>
        /// A null name or token becomes empty. The token is sent only when it is non-empty;
        /// otherwise the device assigns one, and the returned token identifies the preset. Returns
        /// an empty string on failure.
        /// </summary>
        public string SetPreset(string profileToken, string presetName, string presetToken)
        {
            if (presetToken == null)
            {
                presetToken = string.Empty;
            }
            if (presetName == null)
            {
                presetName = string.Empty;
            }

            SetPreset request = new SetPreset();
            SetPresetResponse response = null;
            SoapCallHelper soapCallHelper = null;

            request.ProfileToken = profileToken;
            request.PresetName = presetName;
            // Example: a null or "" token leaves PresetToken unset, while "3" is sent as "3".
            // Either way the method returns the token from the reply, not the one passed in.
            if (!string.IsNullOrEmpty(presetToken))
            {
                request.PresetToken = presetToken;
            }

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockPtzChannel)
                {
                    soapCallHelper = new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "SetPreset"),
                        ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "SetPresetResponse"),
                        RequestNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        ResponseNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        OnVifService = m_PtzService,
                        RequestType = typeof(SetPreset),
                        ResponseType = typeof(SetPresetResponse),
                        RequestObject = request,
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_Timeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    };
                    response = OnVifClient.OnVifHttpRequest(soapCallHelper) as SetPresetResponse;
                }

                if (response != null)
                {
                    // A reply whose PresetToken is null returns null here, not the empty string
                    // used for failures.
                    return response.PresetToken;
                }
            }
            catch (Exception exception)
            {
                StringBuilder message = new StringBuilder();

                message.AppendLine("OnVifClientHelper.SetPreset error:");
                message.AppendLine(exception.ToString());
                message.AppendLine("Request: " + soapCallHelper?.CallContext?.Request);
                message.AppendLine("Response: " + soapCallHelper?.CallContext?.Response);

                OnErrorLog?.Invoke(this, message.ToString());
            }

            return string.Empty;
        }

        public void GotoPreset(string profileToken, string presetToken, PTZSpeed speed)
        {
            // The speed object is sent as given. A null speed leaves the Speed element null in the
            // request.
            GotoPreset request = new GotoPreset()
            {
                ProfileToken = profileToken,
                PresetToken = presetToken,
                Speed = speed
            };
            SoapCallHelper soapCallHelper = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockPtzChannel)
                {
                    soapCallHelper = new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "GotoPreset"),
                        ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "GotoPresetResponse"),
                        RequestNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        ResponseNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        OnVifService = m_PtzService,
                        RequestType = typeof(GotoPreset),
                        ResponseType = typeof(GotoPresetResponse),
                        RequestObject = request,
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_Timeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    };

                    // The reply is ignored. Failures are only logged, so the caller cannot tell
                    // whether the move was accepted.
                    OnVifClient.OnVifHttpRequest(soapCallHelper);
                }
            }
            catch (Exception exception)
            {
                StringBuilder message = new StringBuilder();

                message.AppendLine("OnVifClientHelper.GotoPreset error:");
                message.AppendLine(exception.ToString());
                message.AppendLine("Request: " + soapCallHelper?.CallContext?.Request);
                message.AppendLine("Response: " + soapCallHelper?.CallContext?.Response);

                OnErrorLog?.Invoke(this, message.ToString());
            }
        }

        public void RemovePreset(string profileToken, string presetToken)
        {
            RemovePreset request = new RemovePreset()
            {
                ProfileToken = profileToken,
                PresetToken = presetToken
            };
            SoapCallHelper soapCallHelper = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockPtzChannel)
                {
                    soapCallHelper = new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "RemovePreset"),
                        ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "RemovePresetResponse"),
                        RequestNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        ResponseNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        OnVifService = m_PtzService,
                        RequestType = typeof(RemovePreset),
                        ResponseType = typeof(RemovePresetResponse),
                        RequestObject = request,
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_Timeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    };
                    // The reply is ignored and failures are only logged.
                    OnVifClient.OnVifHttpRequest(soapCallHelper);
                }
            }
            catch (Exception exception)
            {
                StringBuilder message = new StringBuilder();

                message.AppendLine("OnVifClientHelper.RemovePreset error:");
                message.AppendLine(exception.ToString());
                message.AppendLine("Request: " + soapCallHelper?.CallContext?.Request);
                message.AppendLine("Response: " + soapCallHelper?.CallContext?.Response);

                OnErrorLog?.Invoke(this, message.ToString());
            }
        }

        /// <summary>
        /// The auxiliary data is passed to the device unchanged.
        /// </summary>
        public void SendAuxiliaryCommand(string profileToken, string auxCommand)
        {
            Ptz.SendAuxiliaryCommand request = new Ptz.SendAuxiliaryCommand()
            {
                ProfileToken = profileToken,
                AuxiliaryData = auxCommand
            };
            SoapCallHelper soapCallHelper = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockPtzChannel)
                {
                    // The action strings are written out in full here, but they have the same
                    // namespace-slash-operation form the other PTZ methods build with
                    // string.Format.
                    soapCallHelper = new SoapCallHelper()
                    {
                        Action = "http://www.onvif.org/ver20/ptz/wsdl/SendAuxiliaryCommand",
                        ReplyAction = "http://www.onvif.org/ver20/ptz/wsdl/SendAuxiliaryCommandResponse",
                        RequestNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        ResponseNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        OnVifService = m_PtzService,
                        RequestType = typeof(Ptz.SendAuxiliaryCommand),
                        ResponseType = typeof(Ptz.SendAuxiliaryCommandResponse),
                        RequestObject = request,
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_Timeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    };
                    OnVifClient.OnVifHttpRequest(soapCallHelper);
                }
            }
            catch (Exception exception)
            {
                StringBuilder message = new StringBuilder();

                message.AppendLine("OnVifClientHelper.SendAuxiliaryCommand error:");
                message.AppendLine(exception.ToString());
                message.AppendLine("Request: " + soapCallHelper?.CallContext?.Request);
                message.AppendLine("Response: " + soapCallHelper?.CallContext?.Response);

                OnErrorLog?.Invoke(this, message.ToString());
            }
        }

        /// <summary>
        /// Returns null on failure; errors are logged together with the request and response text.
        /// </summary>
        public PTZNode GetNode(string nodeToken)
        {
            GetNodeResponse response = null;
            SoapCallHelper soapCallHelper = null;

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockPtzChannel)
                {
                    soapCallHelper = new SoapCallHelper()
                    {
                        Action = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "GetNode"),
                        ReplyAction = string.Format("{0}/{1}", "http://www.onvif.org/ver20/ptz/wsdl", "GetNodeResponse"),
                        RequestNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        ResponseNamespace = "http://www.onvif.org/ver20/ptz/wsdl",
                        OnVifService = m_PtzService,
                        RequestType = typeof(GetNode),
                        ResponseType = typeof(GetNodeResponse),
                        RequestObject = new GetNode() { NodeToken = nodeToken },
                        Host = m_Host,
                        Port = m_HttpPort,
                        Username = m_Username,
                        Password = m_Password,
                        WSSecurityDateTime = WSSecurityDateTime,
                        Timeout = c_Timeout,
                        UseDigestAuthentication = m_UseDigestAuthentication
                    };
                    // The response is read after the catch, so a failure is logged first and then
                    // returns null through the check below.
                    response = OnVifClient.OnVifHttpRequest(soapCallHelper) as GetNodeResponse;
                }
            }
            catch (Exception exception)
            {
                StringBuilder message = new StringBuilder();

                message.AppendLine("OnVifClientHelper.GetNode error:");
                message.AppendLine(exception.ToString());
                message.AppendLine("Request: " + soapCallHelper?.CallContext?.Request);
                message.AppendLine("Response: " + soapCallHelper?.CallContext?.Response);

                OnErrorLog?.Invoke(this, message.ToString());
            }

            if (response != null)
            {
                return response.PTZNode;
            }

            return null;
        }

        #endregion

        #region Events
        /// <summary>
        /// Only timeouts are swallowed, returning null. Protocol errors, faults and all other
        /// exceptions reach the caller, including the one raised by a null reply. A null TopicSet
        /// gives null.
        /// </summary>
        public XmlElement[] GetEventProperties()
        {
            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                // Event requests go to m_EventPortService, which holds the device service path
                // when GetServices failed.
                lock (m_LockEventPortChannel)
                {
                    GetEventPropertiesResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Events, "GetEventProperties"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Events, "GetEventPropertiesResponse"),
                            RequestNamespace = Namespaces.wsdl_Events,
                            ResponseNamespace = Namespaces.wsdl_Events,
                            OnVifService = m_EventPortService,
                            RequestType = typeof(GetEventProperties),
                            ResponseType = typeof(GetEventPropertiesResponse),
                            RequestObject = new GetEventProperties(),
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as GetEventPropertiesResponse;

                    return (response.TopicSet != null) ? response.TopicSet.Any : null;
                }
            }
            catch (TimeoutException)
            {
            }
            catch (ProtocolException)
            {
                throw;
            }
			catch (FaultException)
			{
				throw;
			}
            catch (Exception)
            {
                throw;
            }

            // Reached only after a timeout. Every other failure leaves through one of the
            // rethrowing clauses.
            return null;
        }

        /// <summary>
        /// The termination time is a relative duration, e.g. 60 gives "PT60S". Returns null on
        /// failure.
        /// </summary>
        public CreatePullPointSubscriptionResponse CreatePullPointSubscription(int timeout)
        {
            CreatePullPointSubscription request = new CreatePullPointSubscription();
            request.InitialTerminationTime = string.Format("PT{0}S", timeout);

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockEventPortChannel)
                {
                    // Returned from inside both the lock and the try. The subscription methods
                    // below take a subscription address as subscriptionEndpoint and use only its
                    // path and query.
                    return OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Events, "CreatePullPointSubscription"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Events, "CreatePullPointSubscriptionResponse"),
                            RequestNamespace = Namespaces.wsdl_Events,
                            ResponseNamespace = Namespaces.wsdl_Events,
                            OnVifService = m_EventPortService,
                            RequestType = typeof(CreatePullPointSubscription),
                            ResponseType = typeof(CreatePullPointSubscriptionResponse),
                            RequestObject = request,
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication
                        }) as CreatePullPointSubscriptionResponse;
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Only the path and query of the subscription address are used; the request goes to m_Host
        /// and m_HttpPort. Failures are swallowed.
        /// </summary>
        public void Renew(string subscriptionEndpoint, int timeout, XmlElement additionalHeader)
        {
			if (additionalHeader != null)
			{
                MessageHeader.CreateHeader(additionalHeader.LocalName, additionalHeader.NamespaceURI, additionalHeader.InnerText, true);
			}

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockSubscriptionManagerChannel)
                {
					// new Uri throws for a relative or malformed address. The catch swallows that,
					// so no request is sent and the caller is not told.
					Uri uri = new Uri(subscriptionEndpoint);

					Renew request = new Renew();
					// Relative duration, e.g. 120 gives "PT120S".
					request.TerminationTime = string.Format("PT{0}S", timeout);

                    // Uses the WS-BaseNotification action names and namespace, not the ONVIF event
                    // namespace, and the 10 s timeout. The extra header goes in through the
                    // AdditionalHeader property.
                    OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewRequest",
                            ReplyAction = "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager/RenewResponse",
                            RequestNamespace = Namespaces.wsdl_Events_B_2,
                            ResponseNamespace = Namespaces.wsdl_Events_B_2,
                            OnVifService = uri.PathAndQuery,
                            RequestType = typeof(Renew),
                            ResponseType = typeof(RenewResponse),
                            RequestObject = request,
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_LongTimeout,
                            UseDigestAuthentication = m_UseDigestAuthentication,
                            AdditionalHeader = additionalHeader
                        });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only the path and query of the subscription address are used; failures are swallowed.
        /// </summary>
        public void Unsubscribe(string subscriptionEndpoint, XmlElement additionalHeader)
        {
            Unsubscribe request = new Unsubscribe();

			if (additionalHeader != null)
			{
                MessageHeader.CreateHeader(additionalHeader.LocalName, additionalHeader.NamespaceURI, additionalHeader.InnerText, true);
			}

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                lock (m_LockSubscriptionManagerChannel)
                {
					Uri uri = new Uri(subscriptionEndpoint);

                    // Unlike Renew, the action is built from the ONVIF event namespace.
                    OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Events, "Unsubscribe"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Events, "UnsubscribeResponse"),
                            RequestNamespace = Namespaces.wsdl_Events,
                            ResponseNamespace = Namespaces.wsdl_Events,
                            OnVifService = uri.PathAndQuery,
                            RequestType = typeof(Unsubscribe),
                            ResponseType = typeof(UnsubscribeResponse),
                            RequestObject = request,
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication,
                            AdditionalHeader = additionalHeader
                        });                        
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sent to the path and query of the subscription address on m_Host and m_HttpPort;
        /// failures are swallowed.
        /// </summary>
        public void SetSynchronizationPoint(string subscriptionEndpoint, XmlElement additionalHeader)
        {
            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

				if (additionalHeader != null)
				{
					MessageHeader.CreateHeader(additionalHeader.LocalName, additionalHeader.NamespaceURI, additionalHeader.InnerText, true);
				}
                
                // Shares its lock with BeginPullMessages, but the poll runs outside that lock, so
                // a synchronization point can be sent while a pull is in progress.
                lock (m_LockPullPointSubscriptionChannel)
                {
					Uri uri = new Uri(subscriptionEndpoint);
                    SetSynchronizationPoint request = new SetSynchronizationPoint();

                    // The action uses the pull-point subscription namespace, while the body uses
                    // the event namespace.
                    OnVifClient.OnVifHttpRequest(new SoapCallHelper()
                        {
                            Action = string.Format("{0}/{1}", Namespaces.wsdl_Events_PullPointSubscription, "SetSynchronizationPoint"),
                            ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Events_PullPointSubscription, "SetSynchronizationPointResponse"),
                            RequestNamespace = Namespaces.wsdl_Events,
                            ResponseNamespace = Namespaces.wsdl_Events,
                            OnVifService = uri.PathAndQuery,
                            RequestType = typeof(SetSynchronizationPoint),
                            ResponseType = typeof(SetSynchronizationPointResponse),
                            RequestObject = request,
                            Host = m_Host,
                            Port = m_HttpPort,
                            Username = m_Username,
                            Password = m_Password,
                            WSSecurityDateTime = WSSecurityDateTime,
                            Timeout = c_Timeout,
                            UseDigestAuthentication = m_UseDigestAuthentication,
                            AdditionalHeader = additionalHeader
                        });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts one background long poll per instance and returns at once. Returns null when a
        /// pull is already running or setup fails. The callback runs on the pull thread, with the
        /// result carrying the response, or with null when the pull throws or gets no response.
        /// </summary>
        public IAsyncResult BeginPullMessages(string subscriptionEndpoint, XmlElement additionalHeader, int timeout, int messageLimit, AsyncCallback callback)
        {
            // The same object is returned to the caller and, on success, passed to the callback
            // with Response filled in, so the caller can match the two.
            PullMessagesResult pmResult = new PullMessagesResult();

            try
            {
                lock (m_LockInit)
                {
                    if (m_IsInitialized == false)
                    {
                        Initialize();
                    }
                }

                if (additionalHeader != null)
                {
                    MessageHeader.CreateHeader(additionalHeader.LocalName, additionalHeader.NamespaceURI, additionalHeader.InnerText, true);
                }

				lock (m_LockPullPointSubscriptionChannel)
				{
					// While a pull thread exists, further calls return null. The thread clears
					// this field itself when its pull ends, and CancelPullMessages clears it
					// too.
					if (m_PullMessagesThread == null)
					{
						// The lambda captures the arguments, so the thread reads them after this
						// method has returned.
						m_PullMessagesThread = new Thread(() =>
							{
								try
								{
									Uri uri = new Uri(subscriptionEndpoint);
									PullMessages request = new PullMessages();
									request.Timeout = string.Concat("PT", timeout.ToString(), "S");
									request.MessageLimit = messageLimit;

									// Reset before the request so the shared context holds only
									// this pull's request for CancelPullMessages to abort.
									m_PullMessageCallContext.Reset();

									// The HTTP timeout is the poll timeout plus 10 s, e.g. 20,000
									// ms for a timeout of 10, so the device's reply at the end of
									// the poll arrives before the client gives up.
									PullMessagesResponse response = OnVifClient.OnVifHttpRequest(new SoapCallHelper(m_PullMessageCallContext)
										{
											Action = string.Format("{0}/{1}", Namespaces.wsdl_Events_PullPointSubscription, "PullMessages"),
											ReplyAction = string.Format("{0}/{1}", Namespaces.wsdl_Events_PullPointSubscription, "PullMessagesResponse"),
											RequestNamespace = Namespaces.wsdl_Events,
											ResponseNamespace = Namespaces.wsdl_Events,
											OnVifService = uri.PathAndQuery,
											RequestType = typeof(PullMessages),
											ResponseType = typeof(PullMessagesResponse),
											RequestObject = request,
											Host = m_Host,
											Port = m_HttpPort,
											Username = m_Username,
											Password = m_Password,
											WSSecurityDateTime = WSSecurityDateTime,
											Timeout = (timeout + 10) * 1000,
											UseDigestAuthentication = m_UseDigestAuthentication,
											AdditionalHeader = additionalHeader
										}) as PullMessagesResponse;

									if (response != null)
									{
									    // The callback runs on the pull thread before the field is
									    // cleared, so a BeginPullMessages called from inside the
									    // callback returns null. A caller that wants a continuous
									    // stream has to start the next pull after the callback
									    // returns.
									    pmResult.Response = response;
										callback(pmResult);
									}
									else
									{
										callback(null);
									}

									m_PullMessageCallContext.Reset();
									m_PullMessagesThread = null;
								}
								catch
								{
									// An exception thrown by the callback itself also lands here,
									// so the callback can be called a second time, now with null.
									// The context is not reset on this path.
									m_PullMessagesThread = null;
									callback(null);
								}
							});
						
						// The thread is a foreground thread by default, so it can keep the process
						// alive until the poll ends.
						m_PullMessagesThread.Name = "OnVifClient.PullMessages";
						m_PullMessagesThread.Start();

						// Returned without waiting. The response arrives only through the callback
						// and pmResult.Response.
						return pmResult;
					}
				}
            }
            catch
            {
            }

            // Null when a pull is already running, or when initialization or the thread start
            // threw.
            return null;
        }

        /// <summary>
        /// Aborting the shared request ends a blocked poll. Join then waits up to 1 s for the
        /// thread to exit before the field is cleared, so a later BeginPullMessages can start a new
        /// pull.
        /// </summary>
        public void CancelPullMessages(IAsyncResult asyncResult)
        {
            if (m_PullMessagesThread != null)
            {
                // The ?. skips the abort when the context holds no web request.
                m_PullMessageCallContext.WebRequest?.Abort();
                m_PullMessagesThread.Join(1000);
                m_PullMessagesThread = null;
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Estimated camera clock used for every WS-Security timestamp. It takes the device time
        /// from the last sync and adds the local time that has passed since then, so request
        /// timestamps follow the camera even when the two clocks differ. Example: the device read
        /// 10:00:00 when local UTC was 12:00:00, so at local 12:05:30 this returns 10:05:30.
        /// </summary>
        private System.DateTime WSSecurityDateTime
        {
            get
            {
                // Resyncs once the last reading is older than c_ResyncTimeout (3,600,000 ms).
                // InternalGetSystemDateTime never reads this property, so the refresh cannot
                // recurse. If the refresh fails, the old pair stays and the old offset is used
                // again. Every later access then retries while the camera stays unreachable, and
                // each retry can cost up to two short timeouts.
                if ((System.DateTime.UtcNow - m_LocalDateTime).TotalMilliseconds > c_ResyncTimeout) // Force resync
                {
                    InternalGetSystemDateTime();
                }

                return m_DeviceDateTime.Add(System.DateTime.UtcNow.Subtract(m_LocalDateTime));
            }
        }
        /// <summary>
        /// Full http URLs for the services, always built with m_Host and m_HttpPort.
        /// </summary>
        private string DeviceEndpoint
        {
            get { return string.Format("http://{0}:{1}{2}", m_Host, m_HttpPort, m_DeviceService); }
        }
        private string EventPortEndpoint
        {
            get { return string.Format("http://{0}:{1}{2}", m_Host, m_HttpPort, m_EventPortService); }
        }
        private string MediaEndpoint
        {
            get { return string.Format("http://{0}:{1}{2}", m_Host, m_HttpPort, m_MediaService); }
        }
        private string DeviceIOPortEndpoint
        {
            get { return string.Format("http://{0}:{1}{2}", m_Host, m_HttpPort, m_DeviceIOPortService); }
        }
        private string ImagingEndpoint
        {
            get { return string.Format("http://{0}:{1}{2}", m_Host, m_HttpPort, m_ImagingService); }
        }

        /// <summary>
        /// Connects and loads state in a fixed order. Returns true when already initialized or when
        /// every step ran, and false otherwise. Most callers hold m_LockInit around the check and
        /// the call; Monitor locks are re-entrant, so the inner m_LockInit locks here do not block
        /// them.
        /// </summary>
        private bool Initialize()
        {
            bool result = false;

            try
            {
                // Host, username and password must all be non-empty. Otherwise the throw lands in
                // the catch below, which sets Unknown and returns false without any network call.
                if (string.IsNullOrEmpty(Host) || string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password))
                {
                    throw new Exception();
                }

                // Re-checked under the lock, so a caller that skipped the outer check, such as
                // ContinuousMove, does not repeat a finished run.
                lock (m_LockInit)
                {
                    if (m_IsInitialized)
                    {
                        return true;
                    }
                }

                // Once cleared, Model, Manufacturer and SerialNumber find no entries until
                // GetDeviceInformation succeeds.
                if (m_DeviceProps != null)
                {
                    // Cleared before the network steps, so a failed run leaves the list empty
                    // rather than stale.
                    m_DeviceProps.Clear();
                }

                // Must run first, because every later request in this method reads
                // m_UseDigestAuthentication.
                m_UseDigestAuthentication = IsDigestAuthenticationSupported();

                // The clock must be read before the credentialed calls below, because their
                // WS-Security timestamp comes from WSSecurityDateTime.
                if (InternalGetSystemDateTime() == null)
                {
                    // A null reading stops initialization only when the status is no longer
                    // Connected. A failure path that leaves an earlier Connected status in place
                    // lets the sequence continue.
                    if (m_ConnectionStatus != OnvifConnectionStatus.Connected)
                    {
                        // Returns false without setting the flag. The status from the clock
                        // attempt is what callers see, and the next public call retries from the
                        // digest probe.
                        return false;
                    }
                }
                
                // Service paths are replaced before profile discovery, so the media and Media2
                // requests go to the paths the device reports.
                GetServiceCapabilities();
                // Discovery does not report failure to this method, so initialization continues
                // whatever its outcome.
                DiscoverSupportedOnvifProfile();

                // An empty list means the device information request threw. A null reply still
                // yields six entries with empty values.
                m_DeviceProps = GetDeviceInformation();
                if (m_DeviceProps.Count == 0)
                {
                    m_ConnectionStatus = OnvifConnectionStatus.ConnectionError;
                    return false;
                }
                
                // Set last, so a failed step leaves the instance uninitialized and the next public
                // call retries the whole sequence.
                lock (m_LockInit)
                {
                    m_IsInitialized = true;
                }

                // Overwrites any error status left by GetServiceCapabilities or
                // DiscoverSupportedOnvifProfile, so a run that reached this line always reports
                // Connected.
                m_ConnectionStatus = OnvifConnectionStatus.Connected;
            }
            catch (Exception exception)
            {
                // result records failure, so setting it here makes the method return false.
                result = true;

                if (exception is WebException)
                {
                    WebException webEx = exception as WebException;

                    if (webEx.Response != null)
                    {
                        if (((HttpWebResponse)webEx.Response).StatusCode == HttpStatusCode.Unauthorized)
                        {
                            m_ConnectionStatus = OnvifConnectionStatus.Unauthorized;
                        }
                        else
                        if (((HttpWebResponse)webEx.Response).StatusCode != HttpStatusCode.OK)
                        {
                            m_ConnectionStatus = OnvifConnectionStatus.ConnectionError;
                        }
                    }
                    else
                    {
                        m_ConnectionStatus = OnvifConnectionStatus.ConnectionError;
                    }
                }
                else
                {
                    // Any exception that is not a WebException gives Unknown, including the one
                    // thrown by the credential check above.
                    m_ConnectionStatus = OnvifConnectionStatus.Unknown;
                }
            }

            return !result;
        }

        #endregion
    }
}
