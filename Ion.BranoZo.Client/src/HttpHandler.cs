/*
 * Wraps a cloud REST API for organizations, devices, media and pub-sub behind synchronous methods
 * that build service URLs, send requests and turn JSON replies into model objects. Setting AppKey
 * decodes a base64 key whose base URL and tenant feed both the endpoint builders and the token
 * URL, so it has to be set before any request. Every request goes through one of three HTTP
 * helpers, which for the Username and ApiKey credential types first take a bearer token from the
 * cached GetToken. Replies may arrive bare or wrapped in a top-level data member;
 * IsNewMessageFormat detects the wrapper and the JSON helpers unwrap it. The helpers turn
 * transport exceptions into a status code, so the public methods test that code and return null,
 * false or default on anything but OK.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.Text;

namespace Ion.BranoZo.Client
{
    /// <summary>
    /// One instance holds one application key and one cached access token shared by all its calls;
    /// each call creates its own HttpClient and blocks on every async step, so all public methods
    /// are synchronous.
    /// </summary>
    public class HttpHandler
    {
        /// <summary>
        /// Raw base64 text as passed to AppKey; kept so the copy constructor can hand it to another
        /// handler, which decodes it again.
        /// </summary>
        private string m_AppKey = null;
        /// <summary>
        /// Decoded key; null until AppKey is set, which leaves TenantId, ClientId and the other key
        /// properties null and makes GetIdentityEndpoint return null.
        /// </summary>
        private AppKey m_ApplicationKey = null;
        /// <summary>
        /// Form grant_type sent to the token endpoint; only the TokenCredentialType setter assigns
        /// it, so other credential types keep the previous value.
        /// </summary>
        private string m_GrantType = null;
        private TokenServiceCredentialType m_TokenCredentialType;
        /// <summary>
        /// Cached token reused by every request of this instance; replaced only when a token
        /// request succeeds.
        /// </summary>
        private AccessToken m_AccessToken = null;
        /// <summary>
        /// UTC moment after which GetToken requests again; only consulted while a token is cached.
        /// </summary>
        private DateTime m_ExpirationDate = DateTime.UtcNow;

        /// <summary>
        /// Raised for informational messages, such as devices skipped for missing capabilities or a
        /// failed device listing; invoked synchronously on the calling thread when subscribed.
        /// </summary>
        public event LogMessage OnLogMessage;
        /// <summary>
        /// Only chooses the token URL in GetIdentityEndpoint; the service URLs come from the key's
        /// BaseUrl alone.
        /// </summary>
        public CloudEnvironment Environment { get; set; } = CloudEnvironment.Production;

        /// <summary>
        /// The setter also derives the grant type, so the handler is ready for requests once AppKey
        /// is assigned.
        /// </summary>
        public HttpHandler(TokenServiceCredentialType tokenCredentialType)
        {
            this.TokenCredentialType = tokenCredentialType;
        }

        /// <summary>
        /// Shares key and environment with another handler but not its token: the new instance
        /// starts with no cached token and fetches its own on first use. The key goes through the
        /// setter and is decoded again, so the source handler must already hold a key, since
        /// decoding a null string throws.
        /// </summary>
        public HttpHandler(HttpHandler httpHandler, TokenServiceCredentialType tokenCredentialType)
        {
            this.TokenCredentialType = tokenCredentialType;
            this.AppKey = httpHandler.AppKey;
            this.Environment = httpHandler.Environment;
        }

        #region Public Properties

        public TokenServiceCredentialType TokenCredentialType
        {
            get
            {
                return m_TokenCredentialType;
            }
            set
            {
                m_TokenCredentialType = value;
                // Username maps to the password grant and ApiKey to client credentials; any other
                // type leaves m_GrantType untouched and makes the HTTP helpers send requests
                // without an Authorization header.
                if (m_TokenCredentialType == TokenServiceCredentialType.Username)
                {
                    m_GrantType = "password";
                }
                else if (m_TokenCredentialType == TokenServiceCredentialType.ApiKey)
                {
                    m_GrantType = "client_credentials";
                }
            }
        }

        public string AppKey
        {
            get
            {
                return m_AppKey;
            }
            set
            {
                // Decoding and parsing run before either field changes, so invalid base64 throws a
                // FormatException and the previous key stays in place.
                string decodedKey = Encoding.UTF8.GetString(System.Convert.FromBase64String(value));
                m_ApplicationKey = DeserializeJsonObject<AppKey>(decodedKey);
                m_AppKey = value;
            }
        }

        public string TenantId
        {
            get { return m_ApplicationKey?.TenantId; }
        }

        public string OrganizationId
        {
            get { return m_ApplicationKey?.OrganizationId; }
        }

        public string ClientId
        {
            get { return m_ApplicationKey?.ClientId; }
        }

        public string ClientSecret
        {
            get { return m_ApplicationKey?.ClientSecret; }
        }

        /// <summary>
        /// Host suffix that GetEndpoint places after the service name and ".api.", and that
        /// GetIdentityEndpoint uses for the token host.
        /// </summary>
        public string BaseUrl
        {
            get { return m_ApplicationKey?.BaseUrl; }
        }

        /// <summary>
        /// Builds the organization, device-list and media URLs without sending anything; the media
        /// entry uses an empty path, so it ends with a trailing slash.
        /// </summary>
        public List<string> GetEndpoints()
        {
            return new List<string>
            {
                GetOrganizationEndpoint("api/v1/organizations/mine"),
                GetDeviceEndpoint("api/v1/devices?withproperties=true"),
                GetMediaEndpoint(""),
            };
        }

        #endregion

        #region Organization Methods

        /// <summary>
        /// Sends a GET with a 5000 ms timeout; any status other than OK, including Unauthorized
        /// when no token could be obtained or ExpectationFailed after an exception, yields null.
        /// </summary>
        public CloudOrganizationV1 GetOrganizationInformation()
        {
            string url = GetOrganizationEndpoint("api/v1/organizations/mine");
            string response = GetHttpRequest(url, Constants.TextPlain, 5000, out HttpStatusCode statusCode);
            if(statusCode == HttpStatusCode.OK)
            {
                return DeserializeJsonObject<CloudOrganizationV1>(response);
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region Device Methods

        /// <summary>
        /// Filters devices by capability through ParseCloudDevice, so a device lacking any
        /// requested property or command prefix is left out of the list.
        /// </summary>
        public CloudDeviceList GetDevices(ICollection<string> supportedProperties, ICollection<string> supportedCommands)
        {
            CloudDeviceList deviceList = new CloudDeviceList();

            string url = GetDeviceEndpoint("api/v1/devices?withproperties=true");
            string response = GetHttpRequest(url, Constants.TextPlain, 5000, out HttpStatusCode statusCode);
            if (statusCode == HttpStatusCode.OK)
            {
                // The list is created only on OK, so a null Devices afterwards means the request
                // failed, while an OK reply with no devices gives an empty list.
                deviceList.Devices = new List<CloudDevice>();
                dynamic dynDeviceListObject = JObject.Parse(response);
                // Iterates the top-level data array of the reply directly instead of going through
                // ParseJsonObject.
                foreach (dynamic dynDeviceObject in dynDeviceListObject["data"])
                {
                    CloudDevice cloudDevice = ParseCloudDevice(dynDeviceObject, supportedProperties, supportedCommands);
                    if (cloudDevice != null)
                    {
                        deviceList.Devices.Add(cloudDevice);
                    }
                }
            }

            // Logs only the failed-request case; an empty list from an OK reply is not logged.
            if(deviceList.Devices == null)
            {
                OnLogMessage?.Invoke(new LogMessageInfo()
                {
                    TraceLevel = System.Diagnostics.TraceLevel.Info,
                    Organization = OrganizationId,
                    Message = "GetDevices - Did not find any device for organization: " + OrganizationId
                });
            }

            return deviceList;
        }

        /// <summary>
        /// Passes null filters, so a single device is returned whatever capabilities it reports;
        /// returns null when the request fails.
        /// </summary>
        public CloudDevice GetDeviceInformation(string deviceId)
        {
            CloudDevice cloudDevice = null;

            string url = GetDeviceEndpoint("api/v1/devices/" + deviceId + "?withproperties=true");
            string response = GetHttpRequest(url, Constants.TextPlain, 5000, out HttpStatusCode statusCode);
            if (statusCode == HttpStatusCode.OK)
            {
                // ParseJsonObject unwraps a data envelope if present, so ParseCloudDevice receives
                // the device object itself.
                JObject dynDeviceObject = ParseJsonObject(response);
                cloudDevice = ParseCloudDevice(dynDeviceObject, null, null);
            }

            return cloudDevice;
        }

        /// <summary>
        /// Returns null for a null input or a device rejected by the capability filter; every
        /// CloudDevice it does return carries a video property object, empty when no sources were
        /// loaded.
        /// </summary>
        private CloudDevice ParseCloudDevice(JObject deviceData, ICollection<string> supportedProperties, ICollection<string> supportedCommands)
        {
            CloudDeviceInformationV1 cloudDeviceInformation = null;
            CloudVideoPropertyV1 cloudVideoProperty = null;

            dynamic dynDeviceObject = deviceData;
            if (dynDeviceObject != null)
            {
                cloudDeviceInformation = ((JObject)dynDeviceObject).ToObject<CloudDeviceInformationV1>();
                if (cloudDeviceInformation != null)
                {
                    // The filter runs only when both collections are given; passing either one as
                    // null disables it.
                    if (supportedProperties != null && supportedCommands != null)
                    {
                        var deviceSupportedProperties = cloudDeviceInformation.SupportedProperties ?? new string[] { };
                        var deviceSupportedCommands = cloudDeviceInformation.SupportedCommands ?? new string[] { };
                        // A requested name counts as supported when any reported name starts with
                        // it, ignoring case: a request for system.media matches a device reporting
                        // system.media.video.v1. Every requested name without such a match is
                        // collected for the log message.
                        var unsupportedProps = supportedProperties.Where(sp => !deviceSupportedProperties.Any(dsp => dsp.StartsWith(sp, StringComparison.InvariantCultureIgnoreCase))).ToList();
                        var unsupportedCmds = supportedCommands.Where(sc => !deviceSupportedCommands.Any(dsc => dsc.StartsWith(sc, StringComparison.InvariantCultureIgnoreCase))).ToList();
                        if (unsupportedProps.Count > 0 || unsupportedCmds.Count > 0)
                        {
                            var unsupportedPropsList = unsupportedProps.Count > 0 ? string.Join(", ", unsupportedProps) : "none";
                            var unsupportedCmdsList = unsupportedCmds.Count > 0 ? string.Join(", ", unsupportedCmds) : "none";
                            OnLogMessage?.Invoke(new LogMessageInfo()
                            {
                                TraceLevel = System.Diagnostics.TraceLevel.Info,
                                Organization = OrganizationId,
                                Device = cloudDeviceInformation.Id,
                                Message = $"Device {cloudDeviceInformation.DisplayName} ({cloudDeviceInformation.Id}) is skipped due to unsupported capabilities. Unsupported properties: [{unsupportedPropsList}] | Unsupported commands: [{unsupportedCmdsList}]"
                            });
                            return null;
                        }
                    }

                    // Overwrites any organization id from the device JSON with the one from the
                    // application key.
                    cloudDeviceInformation.OrganizationId = OrganizationId;

                    // Devices that have never connected skip the video-source lookup and its extra
                    // request; any exception from the lookup is discarded, so the device is still
                    // returned with an empty video property.
                    if (!cloudDeviceInformation.ConnectionStatus.Equals("neverconnected", StringComparison.InvariantCultureIgnoreCase))
                    {
                        try
                        {
                            cloudVideoProperty = GetCloudVideoProperty(dynDeviceObject, cloudDeviceInformation.Id);
                        }
                        catch { }
                    }
                }

                // Gives callers an empty VideoSources array instead of null when the device never
                // connected or no sources were found.
                if (cloudVideoProperty == null)
                {
                    cloudVideoProperty = new CloudVideoPropertyV1()
                    {
                        VideoSources = new VideoSourceProperty[] { }
                    };
                }

                return new CloudDevice(cloudDeviceInformation, cloudVideoProperty);
            }

            return null;
        }

        /// <summary>
        /// Starts from the video sources embedded in the device JSON, then asks the device
        /// properties endpoint; a non-null answer from that second request replaces the embedded
        /// value. If anything throws, the value found so far is returned, so a failing second
        /// request or sort falls back to the embedded sources.
        /// </summary>
        private CloudVideoPropertyV1 GetCloudVideoProperty(dynamic dynDeviceObject, string deviceId)
        {
            CloudVideoPropertyV1 cloudVideoProperty = null;
            try
            {
                // Dynamic member access on a JObject returns null for absent properties, which is
                // why both levels are tested before ToObject.
                if (dynDeviceObject.properties != null && dynDeviceObject.properties.systemMediaVideoSourcesV1 != null)
                {
                    cloudVideoProperty = dynDeviceObject.properties.systemMediaVideoSourcesV1.ToObject<CloudVideoPropertyV1>();
                }

                // query the device itself for its video sources
                CloudVideoPropertyV1 deviceVideoProperty = GetDeviceProperty<CloudVideoPropertyV1>(deviceId, PropertyCategory.VideoSources);
                if (deviceVideoProperty != null)
                {
                    // Sort the VideoSourceProperty array by the numeric video source id.
                    Array.Sort(deviceVideoProperty.VideoSources, (vs1, vs2) => Convert.ToInt32(vs1.VideoSourceId).CompareTo(Convert.ToInt32(vs2.VideoSourceId)));
                    // Assigned only after the sort succeeds: ids 1, 10, 2 come out as 1, 2, 10,
                    // while an id that Convert.ToInt32 cannot convert throws and leaves the
                    // embedded value as the result.
                    cloudVideoProperty = deviceVideoProperty;
                }
            }
            catch { }

            return cloudVideoProperty;
        }

        /// <summary>
        /// Reads one device property and deserializes only the data member of the reply; that inner
        /// text passes through DeserializeJsonObject again, so an inner object whose first property
        /// is named data is unwrapped a second time. Returns default(T) on any status other than
        /// OK.
        /// </summary>
        public T GetDeviceProperty<T>(string deviceId, string property)
        {
            string url = GetDeviceEndpoint("api/v1/devices/" + deviceId + "/properties/" + property);
            string response = GetHttpRequest(url, Constants.TextPlain, 5000, out HttpStatusCode statusCode);
            if (statusCode == HttpStatusCode.OK)
            {
                return DeserializeJsonObject<T>(JObject.Parse(response)["data"].ToString());
            }

            return default(T);
        }

        /// <summary>
        /// Sends the getConfiguration command for one category with custom values excluded and a 5
        /// second device response time, alongside a 5000 ms HTTP timeout. The config object is
        /// taken from data.payload.config or payload.config depending on whether the reply is
        /// enveloped.
        /// </summary>
        public T GetDeviceConfiguration<T>(string deviceId, string category)
        {
            string url = GetDeviceEndpoint("api/v1/devices/" + deviceId + "/commands");
            string command = "{\"commandName\": \"system.configuration.getConfiguration.v1\", \"connectTimeoutInSeconds\": 0, \"responseTimeoutInSeconds\": 5, " +
                             "\"payload\": { \"categoryId\": \"" + category + "\", \"includeCustom\": false }}";

            string response = PostHttpRequest(url, Constants.ApplicationJson, command, 5000, out HttpStatusCode statusCode);
            if (statusCode == HttpStatusCode.OK)
            {
                JObject responseObject = JObject.Parse(response);
                if (IsNewMessageFormat(response))
                {
                    return DeserializeJsonObject<T>(responseObject["data"]["payload"]["config"].ToString());
                }
                else
                {
                    return DeserializeJsonObject<T>(responseObject["payload"]["config"].ToString());
                }
            }

            return default(T);
        }

        /// <summary>
        /// Unlike GetDeviceProperty, the whole reply is deserialized, and DeserializeJsonObject
        /// strips a data envelope if one is present.
        /// </summary>
        public StaticPositioning GetDeviceStaticPositioning(string deviceId)
        {
            StaticPositioning staticPositioning = null;

            string url = GetDeviceEndpoint("api/v1/devices/" + deviceId + "/properties/system.positioning.static.v1");
            string response = GetHttpRequest(url, Constants.TextPlain, 5000, out HttpStatusCode statusCode);
            if (statusCode == HttpStatusCode.OK)
            {
                staticPositioning = DeserializeJsonObject<StaticPositioning>(response);
            }

            return staticPositioning;
        }

        #endregion Device Methods

        #region Media Commands
        /// <summary>
        /// Collects the recorded timeline across pages: while a page reports more results, the next
        /// request starts 1 ms after the end of the last range gathered so far, with endDate fixed.
        /// Paging stops when a page reports no more or a request fails; the first page's object is
        /// returned with TimeRanges replaced by all ranges in arrival order, or null if the first
        /// request fails.
        /// </summary>
        public RemoteMediaArchive GetDeviceClipInfo(string deviceId, string sourceId, DateTime startDate, DateTime endDate)
        {
            RemoteMediaArchive remoteMediaArchive = null;
            List<Timerange> tempTimeRanges = new List<Timerange>();

            remoteMediaArchive = GetDeviceClipInfoRequest(deviceId, sourceId, startDate, endDate);
            if (remoteMediaArchive != null)
            {
                tempTimeRanges.AddRange(remoteMediaArchive.TimeRanges);
                while (remoteMediaArchive.HasMoreResults)
                {
                    // Example: a last range ending at 10:00:00.500 starts the next request at
                    // 10:00:00.501, so that range is not asked for again.
                    startDate = tempTimeRanges.Last().EndTimeUtc.Value.AddMilliseconds(1);
                    RemoteMediaArchive nextRemoteMediaArchive = GetDeviceClipInfoRequest(deviceId, sourceId, startDate, endDate);
                    if (nextRemoteMediaArchive != null)
                    {
                        // Copies the flag from the newest page so the loop condition follows the
                        // latest reply.
                        remoteMediaArchive.HasMoreResults = nextRemoteMediaArchive.HasMoreResults;
                        if (nextRemoteMediaArchive.TimeRanges != null && nextRemoteMediaArchive.TimeRanges.Length > 0)
                        {
                            tempTimeRanges.AddRange(nextRemoteMediaArchive.TimeRanges);
                        }
                    }
                    else
                    {
                        // A failed follow-up ends paging and keeps what was collected.
                        remoteMediaArchive.HasMoreResults = false;
                    }
                }

                remoteMediaArchive.TimeRanges = tempTimeRanges.ToArray();
            }

            return remoteMediaArchive;
        }

        /// <summary>
        /// Builds the getRecordedTimeline command with details included; the 60 second device
        /// response time sits alongside a 60000 ms HTTP timeout. Returns null on any status other
        /// than OK.
        /// </summary>
        private RemoteMediaArchive GetDeviceClipInfoRequest(string deviceId, string sourceId, DateTime startDate, DateTime endDate)
        {
            RemoteMediaArchive remoteMediaArchive;

            string url = GetDeviceEndpoint("api/v1/devices/" + deviceId + "/commands");
            string command = "{\"commandName\": \"system.media.video.streaming.playback.getRecordedTimeline.v1\", ";
            command += "\"connectTimeoutInSeconds\": 0, \"responseTimeoutInSeconds\": 60, ";
            // The format writes the DateTime as given and appends a literal Z without converting
            // to UTC, so callers pass UTC values; doubled braces are escapes for literal JSON
            // braces.
            command += string.Format(CultureInfo.InvariantCulture, "\"payload\": {{ \"videoSourceId\": \"{0}\", \"startTimeUtc\": \"{1:yyyy-MM-ddTHH:mm:ss.fffZ}\", ", sourceId, startDate);
            command += string.Format(CultureInfo.InvariantCulture, "\"endTimeUtc\": \"{0:yyyy-MM-ddTHH:mm:ss.fffZ}\", \"includeDetails\": true }}}}", endDate);
            string response = PostHttpRequest(url, Constants.ApplicationJson, command, 60000, out HttpStatusCode statusCode);
            if (statusCode == HttpStatusCode.OK)
            {
                JObject responseObject = JObject.Parse(response);
                // The payload sits under data in enveloped replies and at the top level otherwise;
                // either one then passes through DeserializeJsonObject.
                if (IsNewMessageFormat(response))
                {
                    remoteMediaArchive = DeserializeJsonObject<RemoteMediaArchive>(responseObject["data"]["payload"].ToString());
                }
                else
                {
                    remoteMediaArchive = DeserializeJsonObject<RemoteMediaArchive>(responseObject["payload"].ToString());
                }

                return remoteMediaArchive;
            }

            return null;
        }

        /// <summary>
        /// Requests a live stream for one source and profile, returning the nested data.data
        /// element as JSON text, the whole reply when that element is missing, or null on failure.
        /// </summary>
        public string LiveStream(string deviceId, string videoSourceId, string profileId)
        {
            // Source id "0" is replaced by videoinput_1:0 before it goes into the path; other ids
            // are used as given.
            if (videoSourceId == "0")
            {
                videoSourceId = "videoinput_1:0";
            }
            string url = GetMediaEndpoint("api/v2/media/livestream/device/" + deviceId + "/videoinput/" + videoSourceId + "/profile/" + profileId);
            // Uses the body-less POST overload, which sends empty content with Accept set to the
            // given type and a 60000 ms timeout.
            string response = PostHttpRequest(url, Constants.ApplicationJson, 60000, out HttpStatusCode statusCode);
            if (statusCode == HttpStatusCode.OK)
            {
                dynamic dynDeviceObject = JObject.Parse(response);
                // The ?[] yields null when data is absent, and the JObject indexer yields null
                // when data has no inner data; in both cases the raw reply is returned.
                JToken dataElement = dynDeviceObject["data"]?["data"];
                if (dataElement != null)
                {
                    return dataElement.ToString();
                }
                return response;
            }

            return null;
        }

        #endregion Media Commands

        #region Playback Commands

        /// <summary>
        /// Opens a playback session from startDateTime on the media service and handles the reply
        /// as LiveStream does; the time is written unconverted with a literal Z, so it must already
        /// be UTC.
        /// </summary>
        public string PlaybackStream(string deviceId, string videoSourceId, DateTime startDateTime)
        {
            string url = GetMediaEndpoint("api/v2/media/playback/device/" + deviceId + "/videoinput/" + videoSourceId);
            string body = string.Format(CultureInfo.InvariantCulture, "{{\"startTimeUtc\": \"{0:yyyy-MM-ddTHH:mm:ss.fffZ}\"}}", startDateTime);
            string response = PostHttpRequest(url, Constants.ApplicationJson, body, 60000, out HttpStatusCode statusCode);
            if (statusCode == HttpStatusCode.OK)
            {
                dynamic dynDeviceObject = JObject.Parse(response);
                JToken dataElement = dynDeviceObject["data"]?["data"];
                if (dataElement != null)
                {
                    return dataElement.ToString();
                }
                return response;
            }

            return null;
        }

        /// <summary>
        /// Play, pause and seek each post a device command for an existing session and report only
        /// whether the status was OK; the reply body is ignored.
        /// </summary>
        public bool PlaybackPlay(string deviceId, string sessionId, double speed)
        {
            string url = GetDeviceEndpoint("api/v1/devices/" + deviceId + "/commands");
            // The speed is rendered with the invariant culture, so 1.5 is written as 1.5 rather
            // than 1,5 under a comma-decimal locale, and it stays unquoted as a JSON number.
            string command = string.Format("{{\"commandName\": \"system.media.video.streaming.playback.play.v1\", \"connectTimeoutInSeconds\": 0, \"responseTimeoutInSeconds\": 60, \"payload\": {{ \"sessionId\": \"{0}\", \"speed\": {1} }}}}", sessionId, speed.ToString(CultureInfo.InvariantCulture));
            PostHttpRequest(url, Constants.ApplicationJson, command, 60000, out HttpStatusCode statusCode);
            return statusCode == HttpStatusCode.OK;
        }

        public bool PlaybackPause(string deviceId, string sessionId)
        {
            string url = GetDeviceEndpoint("api/v1/devices/" + deviceId + "/commands");
            string command = "{\"commandName\": \"system.media.video.streaming.playback.pause.v1\", \"connectTimeoutInSeconds\": 0, \"responseTimeoutInSeconds\": 60, \"payload\": { \"sessionId\": \"" + sessionId + "\"}}";
            PostHttpRequest(url, Constants.ApplicationJson, command, 60000, out HttpStatusCode statusCode);
            return statusCode == HttpStatusCode.OK;
        }

        public bool PlaybackSeek(string deviceId, string sessionId, DateTime seekDateTime)
        {
            string url = GetDeviceEndpoint("api/v1/devices/" + deviceId + "/commands");
            // seekDateTime is written without UTC conversion, followed by a literal Z.
            string command = string.Format(CultureInfo.InvariantCulture, "{{\"commandName\": \"system.media.video.streaming.playback.seek.v1\", \"connectTimeoutInSeconds\": 0, \"responseTimeoutInSeconds\": 60, \"payload\": {{ \"sessionId\": \"{0}\",\"seekTimeUtc\": \"{1:yyyy-MM-ddTHH:mm:ss.fffZ}\"}}}}", sessionId, seekDateTime);
            PostHttpRequest(url, Constants.ApplicationJson, command, 60000, out HttpStatusCode statusCode);
            return statusCode == HttpStatusCode.OK;
        }

        #endregion Playback Commands

        #region PubSub Methods (Device Events)

        /// <summary>
        /// Returns a Uri for a Client instance to connect to and receive data events from the BranoZo service instance
        /// </summary>
        /// <returns>Uri for a client instance to connect to and receive data events from within BranoZo</returns>
        public string GetCloudEventUri()
        {
            // The negotiate call goes to the device service host, since GetPubSubEndpoint reuses
            // GetDeviceEndpoint, and posts an empty JSON-typed body.
            string url = GetPubSubEndpoint("api/v1/webpubsubs/negotiate");
            string response = PostHttpRequest(url, Constants.ApplicationJson, string.Empty, 60000, out HttpStatusCode statusCode);
            if (statusCode == HttpStatusCode.OK)
            {
                dynamic dynObject = JObject.Parse(response);
                // Only the sasUri member inside data is returned.
                return dynObject["data"].sasUri.ToString();
            }
            return null;
        }

        #endregion PubSub Methods (Device Events)

        #region Http Helper Methods

        /// <summary>
        /// Sends a GET and returns the reply body, setting statusCode to the HTTP status. For
        /// Username and ApiKey credentials a bearer token is attached first; without one the method
        /// returns null with Unauthorized and sends nothing. A non-success reply returns the reason
        /// phrase and body joined by " - ", and an exception such as a timeout returns its message
        /// with ExpectationFailed, so success is judged by statusCode, not by the string.
        /// </summary>
        public string GetHttpRequest(string endpoint, string acceptType, int timeoutMS, out HttpStatusCode statusCode)
        {
            string response;
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", acceptType);
            // TimeSpan(days, hours, minutes, seconds, milliseconds): 5000 gives five seconds.
            client.Timeout = new TimeSpan(0, 0, 0, 0, timeoutMS);

            try
            {
                if (m_TokenCredentialType == TokenServiceCredentialType.Username || m_TokenCredentialType == TokenServiceCredentialType.ApiKey)
                {
                    AccessToken accessToken = GetToken();
                    if (accessToken == null)
                    {
                        statusCode = HttpStatusCode.Unauthorized;
                        return null;
                    }
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + accessToken.Access_Token);
                }
                var responseMessage = client.GetAsync(endpoint).GetAwaiter().GetResult();
                statusCode = responseMessage.StatusCode;
                if (responseMessage.IsSuccessStatusCode)
                {
                    response = responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
                else
                {
                    var reason = responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    response = responseMessage.ReasonPhrase + " - " + reason;
                }
            }
            catch (Exception ex)
            {
                statusCode = HttpStatusCode.ExpectationFailed;
                response = ex.Message;
            }

            return response;
        }

        /// <summary>
        /// Same flow and error handling as GetHttpRequest, but a POST with empty content; the
        /// Accept header carries acceptType.
        /// </summary>
        public string PostHttpRequest(string endpoint, string acceptType, int timeoutMS, out HttpStatusCode statusCode)
        {
            string response = string.Empty;
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Add("Accept", acceptType);
            client.Timeout = new TimeSpan(0, 0, 0, 0, timeoutMS);

            try
            {
                if (m_TokenCredentialType == TokenServiceCredentialType.Username || m_TokenCredentialType == TokenServiceCredentialType.ApiKey)
                {
                    AccessToken accessToken = GetToken();
                    if (accessToken == null)
                    {
                        statusCode = HttpStatusCode.Unauthorized;
                        return null;
                    }
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + accessToken.Access_Token);
                }

                var request = new HttpRequestMessage(HttpMethod.Post, endpoint);
                // StringContent with empty text still sends content with its default text/plain
                // type.
                var requestContent = new StringContent(string.Empty);
                request.Content = requestContent;

                var responseMessage = client.SendAsync(request).GetAwaiter().GetResult();
                statusCode = responseMessage.StatusCode;
                if (responseMessage.IsSuccessStatusCode)
                {
                    response = responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
                else
                {
                    var reason = responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    response = responseMessage.ReasonPhrase + " - " + reason;
                }

                return response;
            }
            catch (Exception ex)
            {
                statusCode = HttpStatusCode.ExpectationFailed;
                response = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// POST with a body: contentType becomes the Content-Type of the UTF-8 body and no Accept
        /// header is set. On a non-success status only the reason phrase is returned; the error
        /// body is not read.
        /// </summary>
        public string PostHttpRequest(string endpoint, string contentType, string body, int timeoutMS, out HttpStatusCode statusCode)
        {
            string response;
            HttpClient client = new HttpClient()
            {
                Timeout = new TimeSpan(0, 0, 0, 0, timeoutMS)
            };

            try
            {
                if (m_TokenCredentialType == TokenServiceCredentialType.Username ||
                    m_TokenCredentialType == TokenServiceCredentialType.ApiKey)
                {
                    AccessToken accessToken = GetToken();
                    if (accessToken == null)
                    {
                        statusCode = HttpStatusCode.Unauthorized;
                        return null;
                    }

                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + accessToken.Access_Token);
                }

                var request = new HttpRequestMessage(HttpMethod.Post, endpoint);
                var requestContent = new StringContent(body, Encoding.UTF8, contentType);
                request.Content = requestContent;

                var responseMessage = client.SendAsync(request).GetAwaiter().GetResult();
                statusCode = responseMessage.StatusCode;
                if (responseMessage.IsSuccessStatusCode)
                {
                    response = responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
                else
                {
                    response = responseMessage.ReasonPhrase;
                }
            }
            catch (Exception ex)
            {
                statusCode = HttpStatusCode.ExpectationFailed;
                response = ex.Message;
            }

            return response;
        }

        #endregion Http Helper Methods

        #region Credential Helper Methods

        /// <summary>
        /// Returns null when no key is loaded or the environment is none of the listed values. The
        /// two older environments use fixed token URLs; the others build the URL from the key's
        /// BaseUrl, with TenantId as the realm.
        /// </summary>
        private string GetIdentityEndpoint()
        {
            string endpoint = null;
            if (m_ApplicationKey != null)
            {
                if (Environment == CloudEnvironment.DevelopmentOld)
                {
                    endpoint = "https://identity-dev.example/oauth/token";
                }
                else if (Environment == CloudEnvironment.QAOld)
                {
                    endpoint = "https://identity-qa.example/oauth/token";
                }
                else if (Environment == CloudEnvironment.Development || Environment == CloudEnvironment.QA || Environment == CloudEnvironment.Production)
                {
                    endpoint = "https://keycloak." + m_ApplicationKey.BaseUrl + "/realms/" + m_ApplicationKey.TenantId + "/protocol/openid-connect/token";
                }
            }
            return endpoint;
        }

        /// <summary>
        /// Returns the cached token while the current UTC time is before m_ExpirationDate. A new
        /// one is requested only for the ApiKey type with both a client id and a secret present, by
        /// a client-credentials form post; when no request is made or it fails, the cached value,
        /// possibly null, is returned unchanged.
        /// </summary>
        private AccessToken GetToken()
        {
            bool getNewToken = true;
            if (m_AccessToken != null)
            {
                if (DateTime.UtcNow < m_ExpirationDate)
                {
                    getNewToken = false;
                }
            }
            if (getNewToken)
            {
                HttpClient client = new HttpClient();
                if (m_TokenCredentialType == TokenServiceCredentialType.ApiKey)
                {
                    if (!string.IsNullOrEmpty(m_ApplicationKey?.ClientId) && !string.IsNullOrEmpty(m_ApplicationKey?.ClientSecret))
                    {
                        var tokenRequest = new HttpRequestMessage(HttpMethod.Post, GetIdentityEndpoint());
                        // The form body is plain key=value pairs joined by &.
                        var tokenRequestContent = new StringContent("grant_type=" + m_GrantType + "&client_id=" + m_ApplicationKey?.ClientId +
                                                                    "&client_secret=" + m_ApplicationKey?.ClientSecret, Encoding.UTF8, "application/x-www-form-urlencoded");
                        tokenRequest.Content = tokenRequestContent;

                        var responseMessage = client.SendAsync(tokenRequest).GetAwaiter().GetResult();
                        if (responseMessage.IsSuccessStatusCode)
                        {
                            string response = responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                            this.m_AccessToken = DeserializeJsonObject<AccessToken>(response);
                            // Example: an Expires_In of 300 makes the token reused for the next
                            // 300 seconds, counted from when the reply was read.
                            m_ExpirationDate = DateTime.UtcNow.AddSeconds(this.m_AccessToken.Expires_In);
                        }
                        else
                        {
                            // The error body is read and dropped; the cached token stays as it
                            // was.
                            responseMessage.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        }
                    }
                }
            }
            return this.m_AccessToken;
        }

        #endregion

        #region Endpoint Methods

        private string GetOrganizationEndpoint(string path)
        {
            string baseUrl = "organization";
            return GetEndpoint(baseUrl, path);
        }

        private string GetDeviceEndpoint(string path)
        {
            string baseUrl = "device";
            return GetEndpoint(baseUrl, path);
        }

        private string GetMediaEndpoint(string path)
        {
            return GetEndpoint("media", path);
        }

        private string GetPubSubEndpoint(string path)
        {
            return GetDeviceEndpoint(path);
        }

        private string GetEndpoint(string service, string path)
        {
            return "https://" + service + ".api." + BaseUrl + "/" + path;
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Strips a top-level data envelope before deserializing when IsNewMessageFormat finds one,
        /// else deserializes the text as is; the AppKey setter and token replies go through it too.
        /// </summary>
        private static T DeserializeJsonObject<T>(string json)
        {
            if (IsNewMessageFormat(json))
            {
                dynamic messageObject = JObject.Parse(json);
                return JsonConvert.DeserializeObject<T>(messageObject["data"].ToString());
            }
            else
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
        }

        /// <summary>
        /// Returns the data member as the JObject when the text is enveloped, else the whole parsed
        /// object; used where a JObject rather than a typed result is needed.
        /// </summary>
        private static JObject ParseJsonObject(string json)
        {
            if (IsNewMessageFormat(json))
            {
                dynamic messageObject = JObject.Parse(json);
                return messageObject.data;
            }
            else
            {
                return JObject.Parse(json);
            }
        }

        /// <summary>
        /// Checks only the first property name in the text, ignoring case: {"data":{}} counts as
        /// enveloped, while {"id":1,"data":{}} does not because id comes first. Text without any
        /// property, such as an empty string or an empty object, gives false; malformed JSON makes
        /// the reader throw.
        /// </summary>
        private static bool IsNewMessageFormat(string message)
        {
            bool retVal = false;
            using (JsonTextReader reader = new JsonTextReader(new StringReader(message)))
            {
                while (reader.Read())
                {
                    if (reader.TokenType == JsonToken.PropertyName)
                    {
                        if (string.Compare(Convert.ToString(reader.Value), "data", true) == 0)
                            retVal = true; // new format found, exiting loop...
                        // Breaks at the first property whatever its name, so later properties are
                        // never inspected.
                        break;
                    }
                }
            }
            return retVal;
        }

        #endregion Utility Methods
    }
}
