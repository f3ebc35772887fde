/*
 * Wraps an IonApiClient so callers can query and control an open platform server. The request
 * methods follow one path: GetIonApiClient supplies a client, the call runs, ValidateResult turns
 * any failure into an OpenPlatformException, and a Parse helper maps the XML payload onto model
 * objects. The constructor also starts a monitor thread that subscribes to the server's event
 * stream. Two callbacks turn the XML events into the public events and share the
 * m_EventsConnectionActive flag with the monitor: clearing the flag makes the monitor resubscribe.
 * Dispose signals the monitor to stop and raises OnClientDisposed so the owner can drop this
 * instance.
 */
using IonApi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using System.Diagnostics;
using System.Threading;

namespace Ion.OpenPlatform.Solution
{
    /// <summary>
    /// The string passed is ToString(), i.e. "host:port"; OpenPlatformSolution's handler ignores it
    /// and removes its entry by its own cache key.
    /// </summary>
    internal delegate void ClientDisposed(string key);

    internal class OpenPlatformClient : IOpenPlatformClient
    {
        #region IOpenPlatformClient Members

        public event OrganizationChanged OnOrganizationChanged;
        public event DeviceUpdated OnDeviceUpdated;
        public event DeviceListChanged OnDeviceListChanged;
        public event DeviceActivationChanged OnDeviceActivationChanged;
        public event DeviceVideoConfigurationUpdated OnDeviceVideoConfigurationUpdated;
        public event DeviceVideoConfigurationListChanged OnDeviceVideoConfigurationListChanged;
        public event LogMessage OnLogMessage;

        /// <summary>
        /// Raised at most once, from Dispose(bool), on both the explicit and the finalizer path.
        /// </summary>
        internal event ClientDisposed OnClientDisposed;

		/// <summary>
		/// Signaled only by Dispose(true). The monitor loop waits on it for 2000 ms each pass, so a
		/// Set ends the loop after the current wait.
		/// </summary>
		private readonly ManualResetEvent m_MonitorEventResetEvent = new ManualResetEvent(false);

        /// <summary>
        /// Makes every Dispose call after the first a no-op, so OnClientDisposed is not raised
        /// twice.
        /// </summary>
        private bool m_Disposed;

        #endregion IOpenPlatformClient Members

        #region Constructor

        /// <summary>
        /// Stores the settings before starting the thread, because the thread reads them at once
        /// through GetIonApiClient. m_IsConnected is still false at that point, so the thread
        /// builds and keeps its own IonApiClient instance.
        /// </summary>
        public OpenPlatformClient(IPAddress host, UInt16 port, string username = "admin", string password = "", bool secured = false)
        {
            m_Host = host;
            m_Port = port;
            m_Username = username;
            m_Password = password;
            m_IsSecured = secured;

			m_MonitorEventResetEvent.Reset();
			// A new Thread is a foreground thread by default, so this loop runs until
			// Dispose(true) signals the reset event.
			m_MonitorEventThread = new Thread(MonitorEventConnection);
			m_MonitorEventThread.Start();
        }

		~OpenPlatformClient()
		{
			Dispose(false);
		}

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Runs on the monitor thread. It resubscribes every two seconds while
        /// m_EventsConnectionActive is false. Any exception in the loop is swallowed and retried; the
        /// thread ends early only when no ready client can be built at start.
        /// </summary>
        private void MonitorEventConnection()
        {
            // The monitor uses this one client for its whole life, even if Connect later caches a
            // different client.
            IonApiClient client;
            try
            {
                client = GetIonApiClient();
            }
            catch (OpenPlatformException)
            {
                // If no ready client can be built at start, the thread exits and this instance
                // never raises any server events.
                return;
            }

            do
            {
                try
                {
                    // Subscribes only when no stream is marked active. The flag starts false and
                    // is cleared by the two callbacks on error, invalid or completed statuses.
                    if (!m_EventsConnectionActive && client.IsClientReady)
                    {
                        // Detaching the handlers before re-adding them keeps exactly one copy of
                        // each, so repeated resubscriptions never deliver an event twice. The
                        // previous stream is cancelled before a new one is opened.
                        client.EventsComplete -= OnIonApiEventsComplete;
                        client.EventsReceived -= OnIonApiEventsReceived;
                        client.CancelEvents();
						
                        client.EventsComplete += OnIonApiEventsComplete;
                        client.EventsReceived += OnIonApiEventsReceived;
                        // Each topic's leading name matches a case in OnIonApiEventsReceived's
                        // switch on ev.Type.
                        client.Events(new List<string> {
                                                            "logmessage:*",
                                                            "devicevideosourceupdated:*:*",
                                                            "deviceorganizationupdated:*",
                                                            "deviceadded:*:*",
                                                            "deviceremoved:*:*",
                                                            "deviceupdated:*:*",
                                                            "deviceactivated:*:*",
                                                            "devicedeactivated:*:*",
                                                            }, 10, 1000);
                    // The flag is set only after Events returns without throwing; if Events
                    // throws, the catch leaves it false and the next pass retries.
                    m_EventsConnectionActive = true;

                    }
                }
				catch { }
                
			} while (!m_MonitorEventResetEvent.WaitOne(2000));

			// Runs only after the stop signal. It detaches the handlers and then cancels the
			// stream opened by the last subscription.
			client.EventsComplete -= OnIonApiEventsComplete;
			client.EventsReceived -= OnIonApiEventsReceived;
			client.CancelEvents();
        }

        /// <summary>
        /// Only Error and Invalid completions clear the flag, which makes the monitor resubscribe
        /// on a later two-second pass; any other completion status leaves the flag as it is.
        /// </summary>
        private void OnIonApiEventsComplete(IonApiCallStatus callStatus)
        {
            if (callStatus == IonApiCallStatus.Error ||
                callStatus == IonApiCallStatus.Invalid)
            {
                m_EventsConnectionActive = false;
            }
        }

        /// <summary>
        /// Multipart calls each carry one event, whose InnerXml is parsed with LINQ to XML and
        /// mapped to one or two public events. If parsing or a handler fails, the inner catch drops
        /// only that event. An Error, Invalid or Completed status ends the stream: this handler
        /// then sleeps 2000 ms and clears the flag, so the monitor resubscribes on its next pass.
        /// </summary>
        private void OnIonApiEventsReceived(IonApiCallStatus callStatus, IonApiEvent ev)
        {
	        try
	        {
		        // Multipart is the status of a data chunk in an ongoing stream, not the end of it.
		        if (callStatus == IonApiCallStatus.Multipart)
		        {
			        try
			        {
				        switch (ev.Type)
				        {
					        case "logmessage":
						        if (!string.IsNullOrWhiteSpace(ev.InnerXml))
						        {
							        var xLog = XDocument.Parse(ev.InnerXml);
							        if (xLog != null)
							        {
								        // If the timestamp is missing or unparsable, time stays
								        // DateTime.MinValue rather than failing the message.
								        DateTime.TryParse(xLog.Descendants("timestamp")?.FirstOrDefault()?.Value, out DateTime time);

								        // Off survives when the text is not a TraceLevel name:
								        // Enum.TryParse here is case-sensitive but accepts
								        // numbers, so "Warning" or "2" give Warning, while
								        // "warning" leaves Off.
								        var traceLevel = TraceLevel.Off;
								        var xTraceLevel = xLog.Descendants("tracelevel")?.First();
								        if (xTraceLevel != null)
								        {
									        Enum.TryParse(xTraceLevel.Value, out traceLevel);
								        }

								        var organization = xLog.Element("log").Element("cloud")?.Element("organization")?.Value;
								        var device = xLog.Element("log").Element("cloud")?.Element("device")?.Value;
								        var videoSource = xLog.Element("log").Element("cloud")?.Element("videosource")?.Value;
								        var message = xLog.Descendants("message")?.FirstOrDefault()?.Value;
								        
								        OnLogMessage?.Invoke(traceLevel, organization, device, videoSource, message, time);
							        }
						        }
						        break;
					        case "devicevideosourceupdated":
						        if (!string.IsNullOrWhiteSpace(ev.InnerXml))
						        {
							        var xVideoSource = XDocument.Parse(ev.InnerXml);
							        if (xVideoSource != null)
							        {
								        var organization = xVideoSource.Descendants("organization")?.First().Value;
								        var cloudDeviceId = xVideoSource.Descendants("clouddevice")?.First().Value;
								        // Convert.ToInt32(null) is 0, so a missing counter means
								        // no change. For example, videosourceadded=1 with no
								        // updated element raises only
								        // OnDeviceVideoConfigurationListChanged.
								        var added = Convert.ToInt32(xVideoSource.Descendants("videosourceadded")?.FirstOrDefault()?.Value);
								        var removed = Convert.ToInt32(xVideoSource.Descendants("videosourceremoved")?.FirstOrDefault()?.Value);
								        var updated = Convert.ToInt32(xVideoSource.Descendants("videosourceupdated")?.FirstOrDefault()?.Value);
								        // Updated and added/removed are checked separately, so one
								        // event can raise both notifications.
								        if (updated > 0)
								        {
									        OnDeviceVideoConfigurationUpdated?.Invoke(organization, cloudDeviceId);
								        }
								        if (added > 0 || removed > 0)
								        {
									        OnDeviceVideoConfigurationListChanged?.Invoke(organization, cloudDeviceId);
								        }
							        }
						        }
						        break;
					        case "deviceorganizationupdated":
						        if (!string.IsNullOrWhiteSpace(ev.InnerXml))
						        {
							        var xOrganization = XDocument.Parse(ev.InnerXml);
							        if (xOrganization != null)
							        {
								        // The payload is reduced to the organization id;
								        // subscribers must re-query for details.
								        var organization = xOrganization.Descendants("organization")?.First().Value;
								        OnOrganizationChanged?.Invoke(organization);
							        }
						        }
						        break;
					        case "deviceactivated":
					        case "devicedeactivated":
						        if (!string.IsNullOrWhiteSpace(ev.InnerXml))
						        {
							        var xDeviceActivation = XDocument.Parse(ev.InnerXml);
							        if (xDeviceActivation != null)
							        {
								        var organization = xDeviceActivation.Descendants("organization")?.First().Value;
								        var cloudDeviceId = xDeviceActivation.Descendants("clouddevice")?.First().Value;
								        // The activated flag comes from the event type alone:
								        // "deviceactivated" gives true and "devicedeactivated"
								        // gives false.
								        OnDeviceActivationChanged?.Invoke(organization, cloudDeviceId, ev.Type.Equals("deviceactivated"));
							        }
						        }
						        break;
					        case "deviceupdated":
						        if (!string.IsNullOrWhiteSpace(ev.InnerXml))
						        {
							        var xDevice = XDocument.Parse(ev.InnerXml);
							        if (xDevice != null)
							        {
								        // A single payload can name an added, a removed and an
								        // updated device. The updated id raises OnDeviceUpdated;
								        // an added or removed id raises OnDeviceListChanged, with
								        // the missing one passed as null.
								        var organization = xDevice.Descendants("organization").First().Value;
								        var addedCloudDeviceId = xDevice.Descendants("deviceadded")?.FirstOrDefault()?.Value;
								        var removedCloudDeviceId = xDevice.Descendants("deviceremoved")?.FirstOrDefault()?.Value;
								        var updatedCloudDeviceId = xDevice.Descendants("deviceupdated")?.FirstOrDefault()?.Value;
								        if (!string.IsNullOrEmpty(updatedCloudDeviceId))
								        {
									        OnDeviceUpdated?.Invoke(organization, updatedCloudDeviceId);
								        }
								        if (!string.IsNullOrEmpty(addedCloudDeviceId) ||
									        !string.IsNullOrEmpty(removedCloudDeviceId))
								        {
									        OnDeviceListChanged?.Invoke(organization, addedCloudDeviceId, removedCloudDeviceId);
								        }
							        }
						        }
						        break;
				        }
			        }
			        catch { }
		        }
		        else if (callStatus == IonApiCallStatus.Error ||
			             callStatus == IonApiCallStatus.Invalid ||
			             callStatus == IonApiCallStatus.Completed)
		        {
			        // The sleep runs on the callback thread before the flag is cleared.
			        // Resubscription therefore follows at least 2000 ms later, plus up to one
			        // monitor wait.
			        Thread.Sleep(2000);
			        m_EventsConnectionActive = false;
		        }
	        }
	        catch
	        {
		        // Any other failure, including from a status check or a subscriber, is treated
		        // like a closed stream.
		        Thread.Sleep(2000);
		        m_EventsConnectionActive = false;
	        }
        }

        #endregion Private Methods

        #region Overrides

        public override string ToString()
        {
            return string.Format("{0}:{1}", Host, Port);
        }

        #endregion Overrides

        #region Public Members

        public IPAddress Host => m_Host;

        public UInt16 Port => m_Port;

        public string Username => m_Username;

        public string Password => m_Password;

        public bool Secured => m_IsSecured;

        /// <summary>
        /// Each get or set goes through GetIonApiClient, so it can throw OpenPlatformException. The
        /// getter refreshes the parameter with ParamList before reading it through the indexer, and
        /// falls back to Warning when the value is not a TraceLevel. The setter writes through the
        /// indexer and then pushes the value with SetParams. The status of neither call is checked.
        /// </summary>
        public TraceLevel TraceLevel
        {
            get
            {
                var client = GetIonApiClient();
				client.ParamList("openplatform.tracelevel", 0);
                return Enum.TryParse(client["openplatform.tracelevel"], out TraceLevel traceLevel) ? traceLevel : TraceLevel.Warning;
            }
            set
            {
                var client = GetIonApiClient();
				client["openplatform.tracelevel"] = value.ToString();
				client.SetParams("openplatform.tracelevel", 0);
			}
        }

		/// <summary>
		/// Only the first successful call does any work; later calls return true at once. After
		/// success, m_IsConnected makes GetIonApiClient reuse the cached client instead of building
		/// a new one per call.
		/// </summary>
		public bool Connect()
		{
			if (!m_IsConnected)
			{
				var client = GetIonApiClient();

				if (!client.IsClientReady)
				{
					throw new OpenPlatformException("Missing connection information", CallStatus.MissingConnectionInformation);
				}

				// Reading a parameter serves as a round-trip probe. A non-Completed status is
				// mapped through ParseStatus, so a Timeout becomes CallStatus.Timeout in the
				// exception.
				var result = client.ParamList("openplatform.tracelevel", 0);

				if (result != IonApiCallStatus.Completed)
				{
					throw new OpenPlatformException("Missing connection information", ParseStatus(result));
				}
			}

			m_IsConnected = true;

			return m_IsConnected;
		}

		/// <summary>
		/// Returns the organizationid element of the response payload, or null when the payload or
		/// the element is absent.
		/// </summary>
		public string AddSecurityKey(string securityKey)
        {
            if (string.IsNullOrEmpty(securityKey))
            {
                throw new ArgumentNullException();
            }

            var result = GetIonApiClient()?.AddSecurityKey(securityKey);
            ValidateResult("Error adding a security key. Verify error code for more information", result);
            
            return result.ResultArgs.XmlDataPayload?.Element("organizationid")?.Value;
        }

        /// <summary>
        /// Throws only when both arguments are empty; either one alone is passed to the server.
        /// </summary>
        public void RemoveSecurityKey(string securityKey, string organizationId)
        {
            if (string.IsNullOrEmpty(securityKey) && string.IsNullOrEmpty(organizationId))
            {
                throw new ArgumentNullException();
            }

            var result = GetIonApiClient()?.RemoveSecurityKey(securityKey, organizationId);
            ValidateResult("Error removing a security key. Verify error code for more information", result);
        }

        /// <summary>
        /// OrganizationsInfo(null) lists every organization, and each organization element anywhere
        /// in the payload becomes one entry. An empty payload yields an empty list, not null.
        /// </summary>
        public List<Organization> GetOrganizations()
        {
            List<Organization> organizations = new List<Organization>();

            var result = GetIonApiClient()?.OrganizationsInfo(null);
            ValidateResult("Error getting the organizations information", result);

            if (result.ResultArgs.XmlDataPayload != null)
            {
                var xOrganizations = result.ResultArgs.XmlDataPayload.Descendants("organization");
                foreach (var xOrg in xOrganizations)
                {
                    organizations.Add(ParseOrganizationInformation(xOrg));
                }
            }

            return organizations;
        }

        /// <summary>
        /// Returns null when the server answers successfully but the payload has no organization
        /// element.
        /// </summary>
        public Organization GetOrganization(string organizationId)
        {
            if (string.IsNullOrEmpty(organizationId))
            {
                throw new ArgumentNullException();
            }

            Organization organization = null;

            var result = GetIonApiClient()?.OrganizationsInfo(organizationId);
            ValidateResult("Error getting the organizations information", result);

            if (result.ResultArgs.XmlDataPayload != null)
            {
                var xOrganization = result.ResultArgs.XmlDataPayload.Descendants("organization");
                if (xOrganization.Any())
                {
                    organization = ParseOrganizationInformation(xOrganization.First());
                }
            }

            return organization;
        }

        /// <summary>
        /// Every device descendant of the payload is parsed in document order; a payload without
        /// devices yields an empty list.
        /// </summary>
        public List<Device> GetDevices(string organizationId)
        {
            if (string.IsNullOrEmpty(organizationId))
            {
                throw new ArgumentNullException();
            }

            var devices = new List<Device>();

            var result = GetIonApiClient()?.DevicesInfo(organizationId, null, true);
            ValidateResult("Error getting devices information from organization " + organizationId, result);

            if (result.ResultArgs.XmlDataPayload != null)
            {
                var xDevices = result.ResultArgs.XmlDataPayload.Descendants("device");
                foreach (var xDevice in xDevices)
                {
                    var device = ParseDeviceInformation(xDevice);
                    devices.Add(device);
                }
            }

            return devices;
        }

        /// <summary>
        /// Only the first device element is used. The guard throws only when both ids are empty.
        /// </summary>
        public Device GetDevice(string organizationId, string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId) && string.IsNullOrEmpty(organizationId))
            {
                throw new ArgumentNullException();
            }

            Device device = null;

            var result = GetIonApiClient()?.DevicesInfo(organizationId, deviceId, true);
            ValidateResult("Error getting devices information from organization " + organizationId, result);

            if (result.ResultArgs.XmlDataPayload != null)
            {
                var xDevice = result.ResultArgs.XmlDataPayload.Descendants("device").FirstOrDefault();
                if (xDevice != null)
                {
                    device = ParseDeviceInformation(xDevice);
                }
            }

            return device;
        }

        /// <summary>
        /// The three activation methods share one shape: a guard against both ids being empty, the
        /// call, validation, and then ParseDeviceActivationInfo on the payload, or null when there
        /// is no payload.
        /// </summary>
        public DeviceActivationInfo ActivateDevice(string organizationId, string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId) && string.IsNullOrEmpty(organizationId))
            {
                throw new ArgumentNullException();
            }

            var result = GetIonApiClient()?.ActivateDevice(organizationId, deviceId);
            ValidateResult("Error activating a device. Verify error code for more information", result);

            if (result.ResultArgs.XmlDataPayload != null)
            {
                return ParseDeviceActivationInfo(result.ResultArgs.XmlDataPayload);
            }

            return null;
        }

        public DeviceActivationInfo DeactivateDevice(string organizationId, string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId) && string.IsNullOrEmpty(organizationId))
            {
                throw new ArgumentNullException();
            }

            var result = GetIonApiClient()?.DeactivateDevice(organizationId, deviceId);
            ValidateResult("Error deactivating a device. Verify error code for more information", result);

            if (result.ResultArgs.XmlDataPayload != null)
            {
                return ParseDeviceActivationInfo(result.ResultArgs.XmlDataPayload);
            }

            return null;
        }

        public DeviceActivationInfo GetDeviceActivationInfo(string organizationId, string deviceId)
        {
            if (string.IsNullOrEmpty(deviceId) && string.IsNullOrEmpty(organizationId))
            {
                throw new ArgumentNullException();
            }

            var result = GetIonApiClient()?.DeviceActivationInfo(organizationId, deviceId);
            ValidateResult("Error getting the activation info. Verify error code for more information", result);

            if (result.ResultArgs.XmlDataPayload != null)
            {
                return ParseDeviceActivationInfo(result.ResultArgs.XmlDataPayload);
            }

            return null;
        }

        #endregion Public Members

        #region Private Members

        /// <summary>
        /// Missing elements become null strings, and Address and Contact are always created, even
        /// when the organization has no address or contact element.
        /// </summary>
        private Organization ParseOrganizationInformation(XElement xOrg)
        {
            return new Organization
            {
                Id = xOrg.Element("id")?.Value,
                DisplayName = xOrg.Element("name")?.Value,
                Address =
                new Address
                {
                    StreetNumber = xOrg.Element("address")?.Element("streetnumber")?.Value,
                    StreetName = xOrg.Element("address")?.Element("streetname")?.Value,
                    City = xOrg.Element("address")?.Element("city")?.Value,
                    CountryCode = xOrg.Element("address")?.Element("countrycode")?.Value,
                    State = xOrg.Element("address")?.Element("state")?.Value,
                    ZipCode = xOrg.Element("address")?.Element("zipcode")?.Value
                },
                Contact =
                new Contact
                {
                    Name = xOrg.Element("contact")?.Element("name")?.Value,
                    Email = xOrg.Element("contact")?.Element("email")?.Value,
                    PhoneNumber = xOrg.Element("contact")?.Element("phone")?.Value
                }
            };
        }

        /// <summary>
        /// Convert.ToBoolean(null) is false and Convert.ToInt32(null) is 0, so missing elements
        /// give false and 0. Present but unparsable text, such as "1" for a boolean, throws
        /// FormatException out of the public caller.
        /// </summary>
        private Device ParseDeviceInformation(XElement xDevice)
        {
            Device device = new Device
            {
                DeviceInformation = new DeviceInformation
                {
                    OrganizationId = xDevice.Element("organizationid")?.Value,
                    DeviceId = xDevice.Element("deviceid")?.Value,
                    CloudDeviceId = xDevice.Element("clouddeviceid")?.Value,
                    DisplayName = xDevice.Element("name")?.Value,
                    Description = xDevice.Element("description")?.Value,
                    Model = xDevice.Element("model")?.Value,
                    DeviceMacAddress = xDevice.Element("mac")?.Value,
                    IsCloudConnected = Convert.ToBoolean(xDevice.Element("connected")?.Value),
                    IsDisabled = Convert.ToBoolean(xDevice.Element("disabled")?.Value),
                    IsActive = Convert.ToBoolean(xDevice.Element("isactive")?.Value),
                    HttpPort = Convert.ToInt32(xDevice.Element("httpport")?.Value),
                    HttpsPort = Convert.ToInt32(xDevice.Element("httpsport")?.Value)
                },
                VideoSources = new List<VideoSource>()
            };

            // Only videosource elements under a videosources child are read; a device without one
            // keeps an empty list.
            var xVideoSources = xDevice.Element("videosources")?.Descendants("videosource");
            if (xVideoSources != null)
            {
                foreach (var xVideoSource in xVideoSources)
                {
                    // VideoSourceId keeps the last three decimal digits of the id: 12003 gives 3,
                    // and 7 stays 7.
                    VideoSource videoSource = new VideoSource
                    {
                        Id = Convert.ToInt32(xVideoSource.Element("id")?.Value),
                        DisplayName = xVideoSource.Element("name")?.Value,
                        Description = xVideoSource.Element("description")?.Value,
                        Enabled = Convert.ToBoolean(xVideoSource.Element("enabled")?.Value),
                        IsOnline = Convert.ToBoolean(xVideoSource.Element("isonline")?.Value),
                        VideoSourceId = Convert.ToInt32(xVideoSource.Element("id")?.Value) % 1000,
                        VideoProfiles = new List<VideoProfile>()
                    };

                    // Profiles are collected the same way, from videoprofile elements under a
                    // videoprofiles child.
                    var xVideoProfiles = xVideoSource.Element("videoprofiles")?.Descendants("videoprofile");
                    if (xVideoProfiles != null)
                    {
                        foreach (var xVideoProfile in xVideoProfiles)
                        {
                            VideoProfile videoProfile = new VideoProfile
                            {
                                ProfileId = xVideoProfile.Element("id")?.Value,
                                ProfileDisplayName = xVideoProfile.Element("name")?.Value,
                                EncoderType = xVideoProfile.Element("codec")?.Value,
                                Bitrate = Convert.ToInt32(xVideoProfile.Element("bitrate")?.Value),
                                Framerate = Convert.ToInt32(xVideoProfile.Element("framerate")?.Value),
                                Resolution = xVideoProfile.Element("resolution")?.Value
                            };

                            videoSource.VideoProfiles.Add(videoProfile);
                        }
                    }

                    device.VideoSources.Add(videoSource);
                }
            }

            return device;
        }

        /// <summary>
        /// Takes the first activationinfo descendant of the payload. DeviceId is parsed as an
        /// integer here, while the device models keep it as a string.
        /// </summary>
        private DeviceActivationInfo ParseDeviceActivationInfo(XElement xElement)
        {
            if (xElement != null)
            {
                var xActivationInfo = xElement.Descendants("activationinfo")?.First();
                if (xActivationInfo != null)
                {
                    return new DeviceActivationInfo
                    {
                        OrganizationId = xActivationInfo.Element("organizationid")?.Value,
                        CloudDeviceId = xActivationInfo.Element("clouddeviceid")?.Value,
                        DeviceId = Convert.ToInt32(xActivationInfo.Element("deviceid")?.Value),
                        HttpPort = Convert.ToInt32(xActivationInfo.Element("httpport")?.Value),
                        HttpsPort = Convert.ToInt32(xActivationInfo.Element("httpsport")?.Value),
                        IsActive = Convert.ToBoolean(xActivationInfo.Element("isactive")?.Value)
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the cached client once Connect has succeeded; until then, every call replaces
        /// the cache with a new client built from the stored settings. A client that is not ready
        /// is dropped from the cache, so the next call builds again, and an OpenPlatformException
        /// with MissingConnectionInformation is thrown.
        /// </summary>
        private IonApiClient GetIonApiClient()
        {
            if (m_ApiClient == null || !m_IsConnected)
            {
                m_ApiClient = new IonApiClient
                {
                    DeviceAddress = Host,
                    DevicePort = Port,
                    Username = Username,
                    Password = Password,
                    Timeout = 5000,
                    Protocol = Secured ? IonApiProtocol.Https : IonApiProtocol.Http
                };
            }
            if (!m_ApiClient.IsClientReady)
            {
                m_ApiClient = null;
                throw new OpenPlatformException("Missing connection information", CallStatus.MissingConnectionInformation);
            }
            return m_ApiClient;
        }

        /// <summary>
        /// Maps the library status onto CallStatus. Completed stays Completed, and any status not
        /// listed becomes Unknown. AuthenticationFailed and MissingConnectionInformation are never
        /// produced here; they come only from the throw sites above.
        /// </summary>
        private static CallStatus ParseStatus(IonApiCallStatus callStatus)
        {
            CallStatus status = CallStatus.Completed;
            switch (callStatus)
            {
                case IonApiCallStatus.Timeout:
                    status = CallStatus.Timeout;
                    break;
                case IonApiCallStatus.Invalid:
                    status = CallStatus.Invalid;
                    break;
                case IonApiCallStatus.Cancelled:
                    status = CallStatus.Cancelled;
                    break;
                case IonApiCallStatus.Error:
                    status = CallStatus.Error;
                    break;
                case IonApiCallStatus.Multipart:
                    status = CallStatus.Multipart;
                    break;
                case IonApiCallStatus.NotReachable:
                    status = CallStatus.NotReachable;
                    break;
                case IonApiCallStatus.Unauthorized:
                    status = CallStatus.Unauthorized;
                    break;
                case IonApiCallStatus.Completed:
                    break;
                default:
                    status = CallStatus.Unknown;
                    break;
            }
            return status;
        }

        /// <summary>
        /// A call fails when its status is not Completed, or when it carries a response state other
        /// than Success. For example, a Completed call with a failed response state throws with
        /// CallStatus.Completed and that response's error code; without a response state, the code
        /// is 0.
        /// </summary>
        private static void ValidateResult(string errorMessage, IonApiResult result)
        {
            if (result == null || result.Status != IonApiCallStatus.Completed || (result.ResponseState != null && result.ResponseState.ResponseState != IonResponseState.Success))
            {
                throw new OpenPlatformException(errorMessage, ParseStatus(result.Status), result.ResponseState == null ? 0 : result.ResponseState.ErrorCode);
            }
        }

		/// <summary>
		/// The explicit path signals the monitor thread and clears m_IsConnected. Both paths raise
		/// OnClientDisposed, which makes OpenPlatformSolution drop its cache entry, so a later
		/// GetClientInstance builds a new client.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!m_Disposed)
			{
				if (disposing)
				{
					if (m_MonitorEventThread != null)
					{
						m_MonitorEventResetEvent.Set();
						// The thread is not joined; it finishes its current pass, detaches its
						// handlers and ends on its own.
						m_MonitorEventThread = default(Thread);
					}

					m_IsConnected = false;
				}
                
                OnClientDisposed?.Invoke(ToString());

				m_Disposed = true;
            }
		}

        #endregion Private Members
		public void Dispose()
		{
			Dispose(true);
			// The finalizer is suppressed because the explicit path has already done all of
			// Dispose's work.
			GC.SuppressFinalize(this);
		}

        #region Variables

        /// <summary>
        /// Shared between the monitor thread, which sets it true after subscribing, and the event
        /// callbacks, which set it false when the stream ends.
        /// </summary>
        private bool m_EventsConnectionActive = false;

        /// <summary>
        /// Cached client returned by GetIonApiClient. It is rebuilt on each call until Connect
        /// succeeds and is set to null when a built client is not ready.
        /// </summary>
        private IonApiClient m_ApiClient = null;

        /// <summary>
        /// These defaults are always overwritten by the only constructor.
        /// </summary>
        private IPAddress m_Host = IPAddress.Parse("127.0.0.1");
        private UInt16 m_Port = 49000;
        private string m_Username = "admin";
        private string m_Password = string.Empty;
        /// <summary>
        /// Set only by a successful Connect and cleared by Dispose(true). It decides whether
        /// GetIonApiClient reuses the cached client.
        /// </summary>
        private bool m_IsConnected = false;
        private bool m_IsSecured;
        private Thread m_MonitorEventThread;

        #endregion Variables
    }
}
