using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net;

namespace Ion.Services.Cloud
{
    /// <summary>
    /// Talks to the AlriTra v3 REST API: a refresh-token grant yields a bearer token and a
    /// per-account host, and layouts, cameras and feeds are then mapped onto numbered views, tiles
    /// and datasources.
    /// </summary>
    public class AlriTraClientv3 : AlriTraClientBase
    {
        protected const string FENRERO_AUTH_URI = "https://auth.alritranetworks.com";
        
        
        private string AccessToken { get; set; } = "";
        private DateTime AccessTokenExpiration { get; set; } = DateTime.MinValue;
        private string BaseUrl { get; set; } = "";

        #region Initialization Methods
        
        public AlriTraClientv3() : base()
        {
            
        }

        /// <summary>
        /// The configured Username and Password double as the OAuth client credentials, so all
        /// three of Username, Password and RefreshToken must be set before a resync.
        /// </summary>
        private string ClientId { get { return Username; } }
        private string ClientSecret { get { return Password; } }

        protected override bool IsConfigComplete()
        {
            return !String.IsNullOrEmpty(Username) && !String.IsNullOrEmpty(Password) && !String.IsNullOrEmpty(RefreshToken);
        }
        
        /// <summary>
        /// Returns true only when every step finished and the status reached Ready; any failure
        /// leaves a Disconnected, BadLogin, Error or Unknown status and returns false.
        /// </summary>
        protected override bool ResyncWithAlriTra()
        {
            bool success = false;
            try
            {
                // Start the reconfiguration process from scratch
                UpdateConnectionStatus(ConnectionStatus.Starting);
                // Holds the Connecting status for a second before the first request is sent.
                System.Threading.Thread.Sleep(1000);

                // Refresh the access tokens and update the connection status accordingly
                GetAccessToken().GetAwaiter().GetResult();

                // If we got here, we are connected 
                UpdateConnectionStatus(ConnectionStatus.Connected);

                // If we got here, we are now connected, so we can request the encoder & datasource properties
                UpdateAlriTraConfiguration();

                // We are done, so set appropriate connection status.
                UpdateConnectionStatus(ConnectionStatus.Connected);

                success = true;
            }
            catch (WebException ex)
            {
                // WebException is caught first because it carries the transport status; only
                // failures of another type fall through to the handlers below.
                m_Logger.Log(TraceModule.SERVICEIO, TraceLevel.Verbose, ex.Message);
                // Network and transport failures map to Disconnected; a 401 in the response maps
                // to BadLogin, other protocol failures to Error, and any status not listed to
                // Unknown.
                switch (ex.Status)
                {
                    case WebExceptionStatus.NameResolutionFailure:
                    case WebExceptionStatus.ConnectFailure:
                    case WebExceptionStatus.ReceiveFailure:
                    case WebExceptionStatus.SendFailure:
                    case WebExceptionStatus.PipelineFailure:
                    case WebExceptionStatus.RequestCanceled:
                    case WebExceptionStatus.ConnectionClosed:
                    case WebExceptionStatus.TrustFailure:
                    case WebExceptionStatus.SecureChannelFailure:
                    case WebExceptionStatus.KeepAliveFailure:
                    case WebExceptionStatus.Pending:
                    case WebExceptionStatus.Timeout:
                    case WebExceptionStatus.ProxyNameResolutionFailure:
                    case WebExceptionStatus.MessageLengthLimitExceeded:
                    case WebExceptionStatus.CacheEntryNotFound:
                    case WebExceptionStatus.RequestProhibitedByCachePolicy:
                    case WebExceptionStatus.RequestProhibitedByProxy:
                        UpdateConnectionStatus(ConnectionStatus.ConnectionClosed);
                        break;
                    case WebExceptionStatus.ProtocolError:
                    case WebExceptionStatus.ServerProtocolViolation:
                    case WebExceptionStatus.UnknownError:
                        // Only a real HttpWebResponse carries a status code. The WebExceptions thrown
                        // by this class carry no response, so they land on Error; a rejected login
                        // is thrown as an UnauthorizedAccessException instead.
                        if (ex.Response is HttpWebResponse response
                            && response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            UpdateConnectionStatus(ConnectionStatus.Unauthorized);
                        }
                        else
                        {
                            UpdateConnectionStatus(ConnectionStatus.ConnectionError);
                        }
                        break;
                    case WebExceptionStatus.Success:
                        break;
                    default:
                        UpdateConnectionStatus(ConnectionStatus.Unknown);
                        break;
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // The auth server answered 401: the client credentials were rejected.
                m_Logger.Log(TraceModule.SERVICEIO, TraceLevel.Verbose, ex.Message);
                UpdateConnectionStatus(ConnectionStatus.Unauthorized);
            }
            catch (AggregateException ex)
            {
                // Each inner exception is logged separately because Wait() and Parallel.ForEach
                // wrap failures in an AggregateException.
                m_Logger.Log(TraceModule.SERVICEIO, TraceLevel.Warning, "Parallelization error(s) occured during resync with the AlriTra cloud:");
                foreach (Exception exSub in ex.InnerExceptions)
                {
                    m_Logger.Log(TraceModule.SERVICEIO, TraceLevel.Warning, exSub.ToString());
                }
                UpdateConnectionStatus(ConnectionStatus.ConnectionError);
            }
            catch (Exception ex)
            {
				m_Logger.Log(TraceModule.SERVICEIO, TraceLevel.Warning, ex.ToString());
				m_Logger.Log(TraceModule.SERVICEIO, TraceLevel.Warning, "An error occured during resync with the AlriTra cloud.");
                UpdateConnectionStatus(ConnectionStatus.ConnectionError);
            }

            return success;
        }

        /// <summary>
        /// The order matters. UpdateLayouts fills m_Cameras from the tiles, UpdateCameras reads it,
        /// and the properties are set and saved only once every step has succeeded.
        /// </summary>
        private void UpdateAlriTraConfiguration()
        {
            // Setup a list to keep track of all properties we will be updating
            List<PropertyDescription> props = new List<PropertyDescription>();

            // Clear lookup tables
            m_Layouts.Clear();
            // The maps are rebuilt from scratch, so view and datasource numbers depend only on the
            // order of the current API responses.
            m_Cameras.Clear();

            // Update the layouts
            UpdateLayouts(props);

			// Update the cameras
			UpdateCameras(props);

            // Update the metadata
            UpdateOsd(props);

            // Save all properties we flushed out 
            m_DisplayMgrService.SetProperties(props);
            m_DisplayMgrService.SaveProperties(null);
        }
        
        /// <summary>
        /// Layouts readable by the user take views 1 to m_MaxViews in response order. Later ones
        /// are dropped, and the views left over are reset to blank.
        /// </summary>
        private void UpdateLayouts(List<PropertyDescription> props)
        {
            // Get the layout list
            Task<JArray> layoutListTask = GetLayoutList();
            layoutListTask.Wait();

            // Determine which layouts the user can access
            foreach (JToken layout in layoutListTask.Result.Children())
            {
                // A layout with no permission data counts as unreadable.
                if (layout["effectivePermissions"]?["read"]?.Value<bool>() ?? false)
                {
                    if (m_Layouts.Count < m_MaxViews)
                    {
                        string layoutId = layout["id"]?.Value<string>() ?? "";
                        int viewId = m_Layouts.Count + 1;
                        // A repeated id overwrites its entry without increasing Count, so it keeps
                        // only its last view number. Views in between can stay unused.
                        m_Layouts[layoutId] = viewId;
                    }
                }
            }

            // Update the remaining layouts
            foreach (string layoutId in m_Layouts.Keys)
            {
                UpdateLayout(layoutId, m_Layouts[layoutId], props);
            }
            for (int i = m_Layouts.Count+1; i <= m_MaxViews; i++)
            {
                UpdateLayout(null, i, props);
            }
        }
        
        /// <summary>
        /// A null or empty layoutId clears the view: empty name, a 2x2 layout, no borders and all
        /// 16 tiles unset.
        /// </summary>
        private void UpdateLayout(string layoutId, int viewId, List<PropertyDescription> props)
        {
            //
            // Set up a list of default values to apply to the view properties
            //
            string layoutName = "";
            string tileLayout = "2x2";
            StringBuilder customTileLayout = new StringBuilder();
            bool showCameraBorder = false;
            bool showCameraName = false;

            //
            // Adjust the properties
            //
            JObject layoutRsp = null;
            if (!String.IsNullOrEmpty(layoutId))
            {
                // Issue the request
                Task<JObject> task = GetLayout(layoutId);
                task.Wait();

                // Get the response
                layoutRsp = task.Result;

                // Name
                layoutName = layoutRsp["name"]?.Value<string>() ?? "";

                // Layout 
                tileLayout = "custom";
                showCameraBorder = layoutRsp["settings"]?["showCameraBorder"]?.Value<bool>() ?? false;
                showCameraName = layoutRsp["settings"]?["showCameraName"]?.Value<bool>() ?? false;
                // Falls back to 3 columns when the layout gives none. Three panes of sizes 1, 2
                // and 1 produce "alritra,3:1,2,1".
                int columns = layoutRsp["settings"]?["paneColumns"]?.Value<int>() ?? 3;
                customTileLayout.Append($"alritra,{columns}:");

                // Generate a custom layout
                // The API does not provide an (x,y) value so we must rely
                // on the row major ordering of the tiles in the API response. 
                int tileNum = 1;
                if (layoutRsp["panes"] != null)
                {
                    foreach (JObject tile in layoutRsp["panes"].Children<JObject>())
                    {
                        // Empty panes are skipped without taking a slot, and at most 16 panes are
                        // recorded.
                        if (tile.HasValues && tileNum <= MAX_TILES)
                        {
                            int size = tile["size"]?.Value<int>() ?? 1;
                            customTileLayout.Append((tileNum > 1 ? "," : "") + size.ToString());
                            tileNum++;
                        }
                    }
                }
            }

            // Update the view properties
            {
                PropertyDescription prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.name");
                // Names are cut to 32 characters for the display.
                prop.Value = layoutName.Substring(0, Math.Min(layoutName.Length, 32));
                props.Add(prop);

                prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.tilelayout");
                prop.Value = tileLayout;
                props.Add(prop);

                prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.customtilelayout");
                prop.Value = customTileLayout.ToString();
                props.Add(prop);

                prop = m_SvcMgr.GetPropertyDescription($"view_{viewId}:0.tileborders");
                // A border that is shown keeps the stored width, but never less than 1; a border
                // that is not shown is set to 0. The cast assumes the stored value is an int.
                int tileBorders = showCameraBorder ? Math.Max((int)prop.Value, 1) : 0;
                // The property was fetched with GetPropertyDescription rather than generated, so
                // its PropertyInfo is cleared before it is sent back.
                prop.PropertyInfo = null;
                prop.Value = tileBorders;
                props.Add(prop);
            }

            // Set up tile properties
            int tile_num = 1;
            
            // This must skip the same panes as the loop above, or tile numbers stop matching the
            // custom layout. Panes without a cameraId keep their slot but stay unassigned.
            if (!String.IsNullOrEmpty(layoutId) && layoutRsp["panes"] != null)
            {
                foreach (JObject tile in layoutRsp["panes"].Children<JObject>())
                {
                    if (tile.HasValues && tile_num <= MAX_TILES)
                    {
                        string cameraId = tile["cameraId"]?.Value<string>() ?? "";
                        int datasourceId = -1;
                        // A camera shared by several tiles or views reuses one datasource. Once
                        // m_MaxDatasources is reached, new cameras get -1, which leaves the tile
                        // unassigned.
                        if (m_Cameras.ContainsKey(cameraId))
                        {
                            datasourceId = m_Cameras[cameraId];
                        }
                        else if (!String.IsNullOrEmpty(cameraId) && m_Cameras.Count < m_MaxDatasources)
                        {
                            datasourceId = m_Cameras.Count + 1;
                            m_Cameras[cameraId] = datasourceId;
                        }

                        PropertyDescription prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.tile_{tile_num}.datasource");
                        prop.Value = datasourceId;
                        props.Add(prop);

                        prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.tile_{tile_num}.osd");
                        // -1 hides the camera name on the tile.
                        prop.Value = showCameraName ? 1 : -1;
                        props.Add(prop);
                        
                        tile_num++;
                    }
                }

                // Set the remaining tiles to undefined (-1)
                while (tile_num <= MAX_TILES)
                {
                    PropertyDescription prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.tile_{tile_num}.datasource");
                    prop.Value = -1;
                    props.Add(prop);

                    prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.tile_{tile_num}.osd");
                    prop.Value = -1;
                    props.Add(prop);

                    tile_num++;
                }
            }
            else // layout is not defined, so unset all tiles   
            {
                while (tile_num <= MAX_TILES)
                {
                    PropertyDescription prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.tile_{tile_num}.datasource");
                    prop.Value = -1;
                    props.Add(prop);
                    
                    prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.tile_{tile_num}.osd");
                    prop.Value = -1;
                    props.Add(prop);
                    
                    tile_num++;
                }
            }
        }
        
        private void UpdateCameras(List<PropertyDescription> props)
        {
            // Get the list of cameras and the list of camera feeds
            Task<JArray> cameraTask = GetCameraList();
            Task<JArray> feedTask = GetCameraFeedList();
            cameraTask.Wait();
            feedTask.Wait();
            JArray cameraList = cameraTask.Result;
            JArray cameraFeedList = feedTask.Result;

            // Update the cameras
            Parallel.ForEach(m_Cameras.Keys, cameraId =>
            {
                UpdateCamera(cameraList, cameraFeedList, cameraId, m_Cameras[cameraId], props);
            });

            // Update the remaining datasources
            for (int i = (m_Cameras.Count + 1); i <= m_MaxDatasources; i++)
            {
                UpdateCamera(cameraList, cameraFeedList, null, i, props);
            }
        }
        
        private void UpdateCamera(JArray cameraList, JArray feedList, string cameraId, int datasourceId, List<PropertyDescription> props)
        {
            //
            // Adjust the properties
            //
            bool enabled = false;
            string datasourceName = "";
            string cameraUrl = "";
            string username = "";
            string password = "";
            if (!String.IsNullOrEmpty(cameraId))
            {
                // This is a valid cameraId for the saved layout and we have a datasource to attach
                // it to, so enable it and populate the properties
                enabled = true;

                // Lookup the camera name by searching through the camera list
                foreach (JToken cameraLine in cameraList.Children())
                {
                    // Ids are compared exactly, with case counted.
                    if (string.Compare(cameraLine["id"]?.Value<string>() ?? "", cameraId) == 0)
                    {
                        datasourceName = cameraLine["name"]?.Value<string>() ?? "";
                        break;
                    }
                }

                // If we did not find anything, perform a lookup incase it may have been recently added
                if (String.IsNullOrEmpty(datasourceName))
                {
                    // Falls back to a request for the single camera when the list has no name for
                    // it. An empty name in that response is kept as it is.
                    Task<JObject> task = GetCamera(cameraId);
                    task.Wait();
                    datasourceName = task.Result["name"]?.Value<string>() ?? "";
                }

                // Lookup the camera feed url by searching through the feed list
                foreach (JToken feedLine in feedList.Children())
                {
                    if (string.Compare(feedLine["deviceId"]?.Value<string>() ?? "", cameraId) == 0)
                    {
                        // Only the first feed for the device is used. Without one, the datasource
                        // is enabled with an empty URL.
                        cameraUrl = feedLine["localRtspUrl"]?.Value<string>() ?? "";
                        break;
                    }
                }

                // Demarshal the username & password from the url if it exists
                if (!String.IsNullOrEmpty(cameraUrl))
                {
                    // Success, so set the username, and password and update the camera url
                    UriBuilder ub = new UriBuilder(cameraUrl);
                    // Credentials are taken out of the URL only when both the user and the
                    // password are present, and they are stored unescaped in their own properties.
                    if (!String.IsNullOrEmpty(ub.UserName) && !String.IsNullOrEmpty(ub.Password))
                    {
                        username = Uri.UnescapeDataString(ub.UserName);
                        password = Uri.UnescapeDataString(ub.Password);
                        // The escaped forms from UriBuilder are removed, so they must match the
                        // URL text exactly. If they do not, the credentials remain in sourceuri.
                        cameraUrl = cameraUrl.Replace("rtsp://" + ub.UserName + ":" + ub.Password + "@", "rtsp://");
                    }
                }
            }

            // Enqueue the properties for setting
            lock (props)
            {
                PropertyDescription prop;

                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.enabled");
                prop.Value = enabled;
                props.Add(prop);

                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.name");
                prop.Value = datasourceName.Substring(0, Math.Min(datasourceName.Length, 32));
                props.Add(prop);

                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.datatype");
                prop.Value = "videortsp";
                props.Add(prop);

                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.rtspstreammode");
                prop.Value = "unicast";
                props.Add(prop);

                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.username");
                prop.Value = username;
                props.Add(prop);

                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.password");
                prop.Value = password;
                props.Add(prop);

                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.sourceuri");
                prop.Value = cameraUrl;
                props.Add(prop);
            }
        }

        #endregion
        
        /// <summary>
        /// Requests a new token only when none is held or the current one has expired. It also
        /// refreshes BaseUrl and Port, which every later request uses.
        /// </summary>
        private async Task GetAccessToken()
        {
            // If the access token has not expired, there is no need to authenticate again
            if (AccessToken.Length > 0 && AccessTokenExpiration > DateTime.UtcNow)
            {
                return;
            }

            // Setup out HttpClient object
            HttpClient client = new HttpClient();

            // Build our HttpRequeset
            var request = new HttpRequestMessage(HttpMethod.Post, "https://auth.alritranetworks.com/oauth2/token");
            m_Logger.Log(TraceModule.SERVICEIO, TraceLevel.Verbose, $"AlriTra Request: {request.RequestUri}");
            
            // Since we are dealing with alritra's dataformat, construct the query parameters as a form content
            var query = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("grant_type", "refresh_token"),
                new KeyValuePair<string, string>("scope", "vms.all"),
                new KeyValuePair<string, string>("refresh_token", RefreshToken),
            };
            request.Content = new FormUrlEncodedContent(query);

            // Add the required client secret and client id into the request in the form of authorization header
			byte[] plainTextBytes = System.Text.Encoding.ASCII.GetBytes((ClientId + ":" + ClientSecret));
            // The client credentials go in an HTTP Basic header, base64("id:secret"), while the
            // refresh token goes in the form body.
            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(plainTextBytes));

            // Dispatch the request
            var response = await client.SendAsync(request);

            // Make sure the request was successful; rejected credentials are reported as a bad login
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                throw new UnauthorizedAccessException($"AlriTra Response: Authenticate returned status code ({(int)response.StatusCode} {response.StatusCode}).");
            }
            if (!IsSuccessStatusCode(response.StatusCode))
            {
                throw new WebException($"AlriTra Response: Authenticate returned status code ({(int)response.StatusCode} {response.StatusCode}).");
            }

            // Deserialize the response into a GetTokenResponse object
            var content = await response.Content.ReadAsStringAsync();
            var tokenRsp = JsonConvert.DeserializeObject<GetTokenResponse>(content);

            // Set the tokens from the response
            AccessToken = tokenRsp.Access_token;
            // The server may rotate the refresh token, so the new one is persisted right away.
            // Otherwise the next sign-in would use a token that may no longer be accepted.
            RefreshToken = tokenRsp.Refresh_token;
            BaseUrl = tokenRsp.HttpsBaseUrl.Hostname;
            Port = tokenRsp.HttpsBaseUrl.Port;
            // The expiry is computed from the local clock when the response arrives. With
            // Expires_in = 3600 the token counts as valid for an hour after that.
            AccessTokenExpiration = DateTime.UtcNow.AddSeconds(tokenRsp.Expires_in);

            // Save the refresh token
            PersistRefreshToken(RefreshToken);

            // Redact sensitive details from the log
            string redactedAccessToken = $"{AccessToken.Substring(0, 4)}..........{AccessToken.Substring(AccessToken.Length - 4)}";
            m_Logger.Log(TraceModule.SERVICEIO, TraceLevel.Verbose, $"AlriTra Response ({(int)response.StatusCode} {response.StatusCode}):\n\r" +
                $"  AccessToken = {redactedAccessToken}, Expiration = {AccessTokenExpiration} UTC");
        }

        private async Task<JArray> GetLayoutList()
        {
            var content = await SendCommand($"https://{BaseUrl}/api/v3.0/layouts?include=effectivePermissions");
            var layoutsInfo = JObject.Parse(content);
            // The list calls read only the "results" array of the first response; no further pages
            // are requested.
            return (JArray)layoutsInfo["results"];
        }
        
        private async Task<JObject> GetLayout(string layoutId)
        {
            var content = await SendCommand($"https://{BaseUrl}/api/v3.0/layouts/{layoutId}");
            return JObject.Parse(content);
        }
        
        private async Task<JArray> GetCameraList()
        {
            var content = await SendCommand($"https://{BaseUrl}/api/v3.0/cameras");
            var layoutsInfo = JObject.Parse(content);
            return (JArray)layoutsInfo["results"];
        }
        
        private async Task<JObject> GetCamera(string cameraId)
        {
            var content = await SendCommand($"https://{BaseUrl}/api/v3.0/cameras/{cameraId}");
            return JObject.Parse(content);
        }
        
        private async Task<JArray> GetCameraFeedList()
        {
            // The feed response holds RTSP URLs with credentials in them, so it is masked before
            // it is logged.
            var content = await SendCommand($"https://{BaseUrl}/api/v3.0/feeds?type=main&include=localRtspUrl", /*removeSecurityDetails=*/ true);
            var layoutsInfo = JObject.Parse(content);
            return (JArray)layoutsInfo["results"];
        }
        
        private async Task<string> SendCommand(string url, bool removeSecurityDetails = false)
        {
            // Setup the HttpClient object
            HttpClient client = new HttpClient();

            // Setup the authorization header
            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", AccessToken);

            // Dispatch the request
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            m_Logger.Log(TraceModule.SERVICEIO, TraceLevel.Verbose, $"AlriTra Request: {request.RequestUri}");
            var response = await client.SendAsync(request);

            // Make sure the request was successful
            if (!IsSuccessStatusCode(response.StatusCode))
            {
                throw new WebException($"AlriTra Response: {url} returned status code ({(int)response.StatusCode} {response.StatusCode}).");
            }

            // Success, so marshal the contents to a string
            var content = await response.Content.ReadAsStringAsync();

            // Redact sensitive details from the log?
            string safeContents = null;
            if (removeSecurityDetails)
            {
                safeContents = RemoveCredentialsFromRtspUrl(content);
            }
            // The log gets the masked text, but the caller still receives the full content.
            m_Logger.Log(TraceModule.SERVICEIO, TraceLevel.Verbose, $"AlriTra Response ({(int)response.StatusCode} {response.StatusCode}):\n\r{safeContents ?? content}");

            return content;
        }
    }
}
