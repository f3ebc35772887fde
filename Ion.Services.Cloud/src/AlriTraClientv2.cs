/*
 * Mirrors a cloud account's custom layouts and cameras into local view and datasource properties
 * during each resync. ResyncWithAlriTra runs a fixed sequence. Authenticate stores a token and a
 * fresh cookie container, and Authorize trades that token for a user record whose brand subdomain
 * picks the host for every later request. UpdateAlriTraConfiguration then rebuilds the settings,
 * and Logout clears the session state. Layouts are handled before cameras because UpdateLayout
 * assigns datasource numbers to camera ids in m_Cameras, which UpdateCameras then walks in
 * parallel, adding to one shared property list under m_PropsLock. All properties reach the display
 * manager in one batch, and the result is true only when every camera's RTSP lookup succeeded.
 */
using Ion.Cloud.Client;
using Ion.Framework;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Core;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Ion.Services.Cloud
{
    /// <summary>
    /// Keeps per-session state between requests: the token and user record from the sign-in steps,
    /// the cookie container shared by every request, and a failure count that the parallel camera
    /// updates write to.
    /// </summary>
    public class AlriTraClientv2 : AlriTraClientBase
    {
        /// <summary>
        /// Used as both the connect/response timeout and the read/write timeout of the RTSP URL
        /// request; 15000 ms is 15 seconds per camera.
        /// </summary>
        const int c_RtspUrlsRequestTimeoutMs = 15000;

        /// <summary>
        /// Guards the shared property list while UpdateCamera runs on several threads at once.
        /// </summary>
        readonly object m_PropsLock = new object();
        /// <summary>
        /// Set by Authenticate, sent once by Authorize, then cleared right after the Authorize body
        /// is written and again by Logout.
        /// </summary>
        string m_AuthToken;
        /// <summary>
        /// Response of Authorize; GetBrandSubDomain reads its active_brand_subdomain to build the
        /// host of every later request, and Logout resets it to null.
        /// </summary>
        JObject m_UserRecord;
        /// <summary>
        /// Created anew by each Authenticate and attached to every later request, so cookies set at
        /// sign-in travel with the device, camera and layout calls; Logout sets it to null.
        /// </summary>
        CookieContainer m_CookieContainer;
        /// <summary>
        /// Reset to zero at the start of each configuration update and raised with Interlocked from
        /// the parallel camera loop; a nonzero value makes the resync report ConnectedWithIssue and
        /// return false.
        /// </summary>
        int m_RtspFetchFailures;

        public AlriTraClientv2() { }

        protected override bool IsConfigComplete()
        {
            // All three of user name, password and API key must be non-empty, because every
            // request sends the API key header and the sign-in body sends the user name and
            // password.
            return !string.IsNullOrEmpty(Username) &&
                   !string.IsNullOrEmpty(Password) &&
                   !string.IsNullOrEmpty(ApiKey);
        }

        protected override bool ResyncWithAlriTra()
        {
            try
            {
                // Reports PARAMS_GOOD and waits one second before the first network call; the
                // status moves to Starting only after both sign-in steps return without throwing.
                UpdateConnectionStatus(ConnectionStatus.PARAMS_GOOD);
                Thread.Sleep(1000);

                // Authenticate must run before Authorize, since Authorize sends the token
                // Authenticate stored and reuses its cookie container.
                Authenticate();
                Authorize();
                UpdateConnectionStatus(ConnectionStatus.Starting);

                // Properties are already saved when this returns, even if it returns false, so a
                // partial result still updates the cameras whose URLs were fetched.
                bool configUpdated = UpdateAlriTraConfiguration();
                // Logout is reached only when nothing above threw; if it throws, the saved
                // configuration stands but the matching catch below sets the status and the method
                // returns false. On any earlier exception Logout is skipped and the next
                // Authenticate replaces the cookie container.
                Logout();

                UpdateConnectionStatus(configUpdated ? ConnectionStatus.Connected : ConnectionStatus.ConnectedWithIssue);
                if (!configUpdated)
                {
                    m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.WARNING, $"AlriTra resync was partial, failed to get the RTSP URLs of {m_RtspFetchFailures} camera(s). Retrying later.");
                }
                return configUpdated;
            }
            catch (WebException ex)
            {
                m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, ex.Message);
                // Transport, trust, proxy and cache failures in the list below all set
                // Unauthorized. A protocol-level failure sets Unauthorized only for an HTTP 401
                // response and ConnectedWithIssue otherwise. Success leaves the status unchanged,
                // and any other status sets Unknown.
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
                        UpdateConnectionStatus(ConnectionStatus.Unauthorized);
                        break;
                    case WebExceptionStatus.ProtocolError:
                    case WebExceptionStatus.ServerProtocolViolation:
                    case WebExceptionStatus.UnknownError:
                        // A WebException thrown by this class with only a message has no Response,
                        // so for example a two-factor demand or a 200-range check failure lands in
                        // the ConnectedWithIssue branch.
                        if (ex.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            UpdateConnectionStatus(ConnectionStatus.Unauthorized);
                        }
                        else
                        {
                            UpdateConnectionStatus(ConnectionStatus.ConnectedWithIssue);
                        }
                        break;
                    case WebExceptionStatus.Success:
                        break;
                    default:
                        UpdateConnectionStatus(ConnectionStatus.Unknown);
                        break;
                }
            }
            catch (AggregateException ex)
            {
               // Exceptions thrown inside the Parallel.ForEach in UpdateCameras, such as a failed
               // GetCamera call, arrive here wrapped; each inner exception is logged separately.
               m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.ERROR, "Parallelization error(s) occured during resync with the AlriTra cloud:");
               foreach (Exception ie in ex.InnerExceptions)
               {
                    m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.ERROR, ie.ToString());
               }
               UpdateConnectionStatus(ConnectionStatus.ConnectedWithIssue);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.ERROR, ex.ToString());
                m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.ERROR, "An error occured during resync with the AlriTra cloud.");
                UpdateConnectionStatus(ConnectionStatus.ConnectedWithIssue);
            }
            // Every exception path falls through to here, so a resync that threw always reports
            // false.
            return false;
        }

        bool UpdateAlriTraConfiguration()
        {
            List<PropertyDescription> props = new List<PropertyDescription>();

            // Both maps are rebuilt from scratch on each sync, so a layout or camera removed in
            // the cloud loses its slot; datasource and view numbers are handed out in discovery
            // order.
            m_Layouts.Clear();
            m_Cameras.Clear();
            m_RtspFetchFailures = 0;
            // Order matters: UpdateLayouts fills m_Cameras as a side effect of walking layout
            // panes, and UpdateCameras only visits the camera ids found there. UpdateOsd runs last
            // on the same list.
            UpdateLayouts(props);
            UpdateCameras(props);
            UpdateOsd(props);

            m_DisplayMgrService.SetProperties(props);
            m_DisplayMgrService.SaveProperties(null);
            // For example, 5 mapped cameras with 1 failed RTSP lookup leaves the count at 1, so
            // this returns false and the caller logs one failing camera.
            return m_RtspFetchFailures == 0;
        }

        void UpdateLayouts(List<PropertyDescription> props)
        {
            // Each entry is read as an array: position 0 holds the layout id and position 3 a type
            // string.
            JToken layoutList = GetLayoutList();

            // First identify the custom layouts to clone
            foreach (var layoutObj in layoutList.Children())
            {
                // A layout is picked when its type string contains "R", until m_MaxViews views are
                // taken. With m_MaxViews of 4 and picked layouts A and B, A gets view 1, B gets
                // view 2, and views 3 and 4 are filled by the empty-slot loop below.
                string layoutType = (layoutObj[3])?.Value<string>() ?? "";
                if (layoutType.Contains("R") && m_Layouts.Count < m_MaxViews)
                {
                    string layoutId = (layoutObj[0])?.Value<string>() ?? "";
                    int viewId = m_Layouts.Count + 1;
                    m_Layouts[layoutId] = viewId;
                }
            }

            foreach (string layoutId in m_Layouts.Keys)
            {
                // Each picked layout is fetched individually by GetLayout, so the number of
                // requests grows with the number of picked layouts.
                UpdateLayout(layoutId, m_Layouts[layoutId], props);
            }

            // Fill all remaining view slots.
            for (int viewId = m_Layouts.Count + 1; viewId <= m_MaxViews; viewId++)
            {
                // Slots past the picked layouts are written with an empty name, the "2x2" tile
                // layout and no datasources, so a view used by an earlier sync is cleared rather
                // than left stale.
                UpdateLayout(null, viewId, props);
            }
        }

        /// <summary>
        /// When layoutId is null or empty the defaults below are written unchanged, producing an
        /// empty view. Otherwise the layout is fetched and its panes become tiles in order, one
        /// tile per pane that has cameras, up to MAX_TILES.
        /// </summary>
        void UpdateLayout(string layoutId, int viewId, List<PropertyDescription> props)
        {
            string customName = "";
            string tileLayout = "2x2";
            StringBuilder customTileLayout = new StringBuilder();
            bool cameraBorders = false;
            bool cameraNames = false;

            int maxWidth;
            JObject layoutObj = null;
            if (!string.IsNullOrEmpty(layoutId))
            {
                layoutObj = GetLayout(layoutId);
                customName = (layoutObj["name"])?.Value<string>() ?? "";
                tileLayout = "custom";

                // Keep track of special settings.
                cameraBorders = (layoutObj["configuration"]?["settings"]?["camera_border"])?.Value<bool>() ?? false;
                cameraNames = (layoutObj["configuration"]?["settings"]?["camera_name"])?.Value<bool>() ?? false;
                // A missing row limit falls back to 3, which then opens the custom tile layout
                // string.
                maxWidth = (layoutObj["configuration"]?["settings"]?["camera_row_limit"])?.Value<int>() ?? 3;
                // The custom tile layout string is "alritra,<row limit>:" followed by the column
                // span of each used pane. For example, a row limit of 3 with panes of size 2, 1
                // and 1 gives "alritra,3:2,1,1".
                customTileLayout.Append($"alritra,{maxWidth}:");

                // Build the AlriTra tilelayout.
                int viewCount = 1;
                // The same pane filter (non-empty, with a non-empty cameras list, within
                // MAX_TILES) is used again in the tile loop below, so the Nth span in this string
                // always matches tile N. A missing size counts as a span of 1.
                if (layoutObj["configuration"]?["panes"] != null)
                {
                    foreach (JObject pane in layoutObj["configuration"]["panes"].Children<JObject>())
                    {
                        if (pane.HasValues && pane["cameras"] != null && pane["cameras"].HasValues
                            && viewCount <= MAX_TILES)
                        {
                            int colSpan = (pane["size"]?.Value<int>()) ?? 1;
                            customTileLayout.Append(((viewCount > 1) ? "," : "") + colSpan);
                            viewCount++;
                        }
                    }
                }
            }

            PropertyDescription prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.name");
            // Names longer than 32 characters are cut to their first 32; shorter names are written
            // unchanged.
            prop.Value = customName.Substring(0, Math.Min(customName.Length, 32));
            props.Add(prop);

            prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.tilelayout");
            prop.Value = tileLayout;
            props.Add(prop);
            prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.customtilelayout");
            prop.Value = customTileLayout.ToString();
            props.Add(prop);

            // Unlike the other view properties, this reads the existing description so its current
            // width can be kept; the cast expects the stored value to be an int.
            prop = m_SvcMgr.GetPropertyDescription($"view_{viewId}:0.tileborders");
            // Keeps any existing nonzero border width, but raises it to at least 1 when AlriTra
            // asks for borders. When borders are off the width is forced to 0.
            int tileBorders = (cameraBorders) ? Math.Max((int)prop.Value, 1) : 0;    // Can't be 0 when AlriTra wants true.
            prop.PropertyInfo = null;
            prop.Value = tileBorders;
            props.Add(prop);

            int viewTile = 1;
            // Only the first camera id of each pane is used. A camera already mapped, even by
            // another view, reuses its datasource number. A new camera gets the next number while
            // slots remain; once m_MaxDatasources is reached it gets -1, which leaves the tile
            // without a source.
            if (!string.IsNullOrEmpty(layoutId) && layoutObj["configuration"]?["panes"] != null)
            {
                foreach (JObject pane in layoutObj["configuration"]["panes"].Children<JObject>())
                {
                    if (pane.HasValues && pane["cameras"] != null && pane["cameras"].HasValues
                        && viewTile <= MAX_TILES)
                    {
                        string cameraId = "";
                        int datasource = -1;
                        cameraId = (pane["cameras"][0])?.Value<string>() ?? "";
                        if (m_Cameras.ContainsKey(cameraId))
                        {
                            // With m_MaxDatasources of 2 and panes showing cameras X, Y, X, Z, the
                            // tiles get datasources 1, 2, 1 and -1.
                            datasource = m_Cameras[cameraId];
                        }
                        else if (m_Cameras.Count < m_MaxDatasources)
                        {
                            datasource = m_Cameras.Count + 1;
                            m_Cameras[cameraId] = datasource;
                        }

                        prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.tile_{viewTile}.datasource");
                        prop.Value = datasource;
                        props.Add(prop);
                        prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.tile_{viewTile}.osd");
                        // OSD is set to 1 on every used tile when the layout asks for camera names
                        // and to -1 otherwise.
                        prop.Value = (cameraNames) ? 1 : -1;
                        props.Add(prop);
                        viewTile++;
                    }
                }
            }
            // Tiles after the last used pane, up to MAX_TILES, are written with datasource -1 and
            // OSD -1, so a tile used by a previous sync does not keep its old source.
            for (; viewTile <= MAX_TILES; viewTile++)
            {
                prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.tile_{viewTile}.datasource");
                prop.Value = -1;
                props.Add(prop);

                prop = m_SvcMgr.GeneratePropertyDescription($"view_{viewId}:0.tile_{viewTile}.osd");
                prop.Value = -1;
                props.Add(prop);
            }
        }

        void UpdateCameras(List<PropertyDescription> props)
        {
            // The device list is fetched once and shared read-only by all parallel UpdateCamera
            // calls to look up names.
            JArray cameraList = GetCameraList();

            // Cameras are processed in parallel because each one may make several slow HTTP calls.
            // Any exception thrown inside is wrapped in an AggregateException, which
            // ResyncWithAlriTra handles separately. Keys are not changed while this runs.
            Parallel.ForEach(m_Cameras.Keys, cameraId =>
            {
                UpdateCamera(cameraList, cameraId, m_Cameras[cameraId], props);
            });

            // Datasource numbers above the mapped count get UpdateCamera with no camera id, which
            // writes them disabled with empty name, credentials and URL. With m_MaxDatasources of
            // 8 and 3 mapped cameras, datasources 4 to 8 are cleared.
            for (int datasourceId = m_Cameras.Count + 1; datasourceId <= m_MaxDatasources; datasourceId++)
            {
                UpdateCamera(cameraList, null, datasourceId, props);
            }
        }

        /// <summary>
        /// A null or empty cameraId produces a disabled, empty datasource. Otherwise the camera's
        /// name and RTSP URL are looked up and the seven datasource properties are added under
        /// m_PropsLock, because this runs on several threads and shares one list.
        /// </summary>
        void UpdateCamera(JArray cameraList, string cameraId, int datasourceId, List<PropertyDescription> props)
        {
            bool enabled = false;
            string dataName = "";
            string rtspVideoUrl = "";
            string userName = "";
            string passwd = "";

            if (!string.IsNullOrEmpty(cameraId))
            {
                enabled = true;
                // Device list entries are arrays with the camera id at position 1 and its name at
                // position 2; the first match wins.
                foreach (JToken cameraSet in cameraList.Children())
                {
                    var camera = cameraSet as JArray;
                    if (string.Compare(camera?[1]?.Value<string>() ?? "", cameraId) == 0)
                    {
                        dataName = camera?[2]?.Value<string>() ?? "";
                        break;
                    }
                }

                // If "device/list" did not know about the camera, get camera by id.
                if (string.IsNullOrEmpty(dataName))
                {
                    // GetCamera throws on failure instead of returning a default; inside the
                    // parallel loop that surfaces as an AggregateException in ResyncWithAlriTra.
                    dataName = (GetCamera(cameraId)["name"])?.Value<string>() ?? "";
                }

                if (TryGetCameraRtspUrls(cameraId, out JObject rtspUrlRecord))
                {
                    // Remove the user name and password from the URL (if present).
                    rtspVideoUrl = (rtspUrlRecord?["video_url"])?.Value<string>() ?? "";
                    // The full video URL is preferred; the preview URL is used only when the video
                    // URL is missing or empty.
                    if (string.IsNullOrEmpty(rtspVideoUrl))
                    {
                        rtspVideoUrl = (rtspUrlRecord?["preview_url"])?.Value<string>() ?? "";
                    }
                    if (!string.IsNullOrEmpty(rtspVideoUrl))
                    {
                        UriBuilder uri = new UriBuilder(rtspVideoUrl);
                        if (!string.IsNullOrEmpty(uri.UserName) && !string.IsNullOrEmpty(uri.Password))
                        {
                            userName = Uri.UnescapeDataString(uri.UserName);
                            passwd = Uri.UnescapeDataString(uri.Password);
                            rtspVideoUrl = rtspVideoUrl.Replace("rtsp://" + uri.UserName + ":" + uri.Password + "@", "rtsp://");
                        }
                    }
                }
                else
                {
                    // RTSP URL fetch failed; drop this camera's set until the next sync.
                    // Keep its last known state if this datasource is still from this camera.
                    Interlocked.Increment(ref m_RtspFetchFailures);
                    // The stored datasource name is compared with this camera's name cut to 32
                    // characters, the same form written below. Convert.ToString turns a missing
                    // property into an empty string, which matches only when the camera's name is
                    // empty too.
                    bool sameCamera = string.Compare(Convert.ToString(m_SvcMgr.GetPropertyDescription($"datasource_{datasourceId}:0.name")?.Value),
                                                     dataName.Substring(0, Math.Min(dataName.Length, 32))) == 0;
                    if (sameCamera)
                    {
                        m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.WARNING, $"Keeping the current settings of datasource {datasourceId} for camera id {cameraId}.");
                        // Returns before anything for this datasource is added to the batch, so
                        // the batch carries no values for it.
                        return;
                    }
                    m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.WARNING, $"Datasource {datasourceId} belonged to another camera, clearing its stream for camera id {cameraId}.");
                }
            }
            // On the failure path for a different camera, execution falls through with enabled
            // true and the camera's name but an empty URL, user name and password, so the
            // datasource is written with no stream.
            dataName = dataName.Substring(0, Math.Min(dataName.Length, 32));

            lock (m_PropsLock)
            {
                PropertyDescription prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.enabled");
                prop.Value = enabled;
                props.Add(prop);
                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.name");
                prop.Value = dataName;
                props.Add(prop);
                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.datatype");
                // Data type and stream mode are fixed for every datasource, enabled or not.
                prop.Value = "videortsp";
                props.Add(prop);
                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.rtspstreammode");
                prop.Value = "unicast";
                props.Add(prop);
                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.username");
                prop.Value = userName;
                props.Add(prop);
                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.password");
                prop.Value = passwd;
                props.Add(prop);
                prop = m_SvcMgr.GeneratePropertyDescription($"datasource_{datasourceId}:0.sourceuri");
                prop.Value = rtspVideoUrl;
                props.Add(prop);
            }
        }

        void Authenticate()
        {
             // A fresh container per sign-in keeps cookies from an earlier session, including one
             // that ended without Logout, out of the new one.
             m_CookieContainer = new CookieContainer();

            // Sign-in always goes to the fixed login host, since the brand subdomain is known only
            // after Authorize.
            HttpWebRequest request = WebRequest.CreateHttp("https://login.alritranetworks.com/g/aaa/authenticate");
            request.Method = "POST";
            request.Credentials = new NetworkCredential(Username, Password);
            request.Headers["Authentication"] = ApiKey;
            request.CookieContainer = m_CookieContainer;
            request.ContentType = JSON_CONTENT_TYPE;
            m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Request: {request.RequestUri}");

            // The user name and password go both in the JSON body and as request credentials, and
            // the API key goes in the Authentication header.
            using (Stream stream = request.GetRequestStream())
            {
                using (StreamWriter sw = new StreamWriter(stream))
                {
                    JObject authenticate = new JObject(new JProperty("username", Username),
                                                       new JProperty("password", Password));
                    sw.Write(authenticate.ToString());
                    sw.Flush();
                }
            }

            // GetResponse throws a WebException for HTTP error statuses, which ResyncWithAlriTra
            // classifies; this check covers any non-success code that comes back without throwing.
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                if (!IsSuccessStatusCode(response.StatusCode))
                {
                    throw new WebException($"AlriTra Response: Authenticate returned status code ({(int)response.StatusCode} {response.StatusCode}).");
                }

                using (Stream stream = response.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        JObject json = JObject.Parse(sr.ReadToEnd());
                        // The token is stored before the two-factor check, so a two-factor
                        // response still leaves a token that Logout later clears.
                        m_AuthToken = json["token"].ToString();
                        if (json["two_factor_authentication_code"] != null)
                        {
                            throw new WebException("AlriTraClient: Two-Factor Authentication required, but not supported at this time.");
                        }
                    }
                }

                response.Close();
                m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Response ({(int)response.StatusCode} {response.StatusCode})");
            }
        }

        /// <summary>
        /// Sends the token from Authenticate on the same cookie container and keeps the returned
        /// user record, whose brand subdomain every later request uses as its host.
        /// </summary>
        void Authorize()
        {
            HttpWebRequest request = WebRequest.CreateHttp("https://login.alritranetworks.com/g/aaa/authorize");
            request.Method = "POST";
            request.Credentials = new NetworkCredential(Username, Password);
            request.Headers["Authentication"] = ApiKey;
            request.CookieContainer = m_CookieContainer;
            request.ContentType = JSON_CONTENT_TYPE;
            m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Request: {request.RequestUri}");

            using (Stream stream = request.GetRequestStream())
            {
                using (StreamWriter sw = new StreamWriter(stream))
                {
                    JObject authorization = new JObject(new JProperty("token", m_AuthToken));
                    sw.Write(authorization.ToString());
                    sw.Flush();
                }
            }
            // The token is not used again after the request body is written, so it is cleared
            // before the response is read.
            m_AuthToken = null;

            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                if (!IsSuccessStatusCode(response.StatusCode))
                {
                    throw new WebException($"AlriTra Response: Authorize returned status code ({(int)response.StatusCode} {response.StatusCode}).");
                }

                using (Stream stream = response.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        m_UserRecord = JObject.Parse(sr.ReadToEnd());
                    }
                }

                response.Close();
                // Both fields are read only for the log line; GetBrandSubDomain reads the
                // subdomain again itself.
                bool isBranded = (m_UserRecord["is_branded"]).Value<bool>();
                string activeBrandSubdomain = (m_UserRecord["active_brand_subdomain"]).Value<string>();
                m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Response ({(int)response.StatusCode} {response.StatusCode}):\n\r  is_branded = {isBranded.ToString().ToLower()}\n\r  active_brand_subdomain = \"{activeBrandSubdomain}\"");
            }
        }

        JArray GetCameraList()
        {
            JArray cameraList = null;

            // Runs on the brand subdomain host from the Authorize user record, or on the login
            // host when that record gives none.
            HttpWebRequest request = WebRequest.CreateHttp($"https://{GetBrandSubDomain()}.alritranetworks.com/g/device/list");
            request.Method = "GET";
            request.Credentials = new NetworkCredential(Username, Password);
            request.Headers["Authentication"] = ApiKey;
            request.CookieContainer = m_CookieContainer;
            m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Request: {request.RequestUri}");

            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                if (!IsSuccessStatusCode(response.StatusCode))
                {
                    throw new WebException($"AlriTra Response: GetCameraList returned status code ({(int)response.StatusCode} {response.StatusCode}).");
                }

                using (Stream stream = response.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        // The response is a JSON array of arrays; the log below shows only each
                        // camera's id at position 1 and name at position 2, not the whole record.
                        cameraList = JArray.Parse(sr.ReadToEnd());
                    }
                }

                response.Close();
                var cameraListStr = new StringBuilder();
                cameraListStr.AppendLine("[");
                foreach (var camera in cameraList.Children())
                {
                    string cameraId = (camera as JArray)?[1]?.Value<string>() ?? "";
                    string cameraName = (camera as JArray)?[2]?.Value<string>() ?? "";
                    cameraListStr.AppendLine("  [");
                    cameraListStr.AppendLine($"    (id)   \"{cameraId}\",");
                    cameraListStr.AppendLine($"    (name) \"{cameraName}\",");
                    cameraListStr.AppendLine("  ],");
                }
                cameraListStr.AppendLine("]");
                m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Response ({(int)response.StatusCode} {response.StatusCode}):\n\r{cameraListStr}");
            }
            return cameraList;
        }

        JObject GetCamera(string cameraId)
        {
            JObject camera = null;

            // Only called when the device list did not yield a name; the caller reads the "name"
            // field of the returned object.
            HttpWebRequest request = WebRequest.CreateHttp($"https://{GetBrandSubDomain()}.alritranetworks.com/g/device?id={cameraId}");
            request.Method = "GET";
            request.Credentials = new NetworkCredential(Username, Password);
            request.Headers["Authentication"] = ApiKey;
            request.CookieContainer = m_CookieContainer;
            m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Request: {request.RequestUri}");

            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                if (!IsSuccessStatusCode(response.StatusCode))
                {
                    throw new WebException($"AlriTra Response: GetCamera returned status code ({(int)response.StatusCode} {response.StatusCode}).");
                }

                using (Stream stream = response.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        camera = JObject.Parse(sr.ReadToEnd());
                    }
                }

                response.Close();
                string cameraName = (camera["name"])?.Value<string>() ?? "";
                m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Response ({(int)response.StatusCode} {response.StatusCode}):\n\r  camera_name = {cameraName}");
            }
            return camera;
        }

        /// <summary>
        /// Returns false rather than throwing on any failure, so one camera's missing URLs do not
        /// stop the parallel camera loop; the caller counts the failure. On false the record may be
        /// null.
        /// </summary>
        bool TryGetCameraRtspUrls(string cameraId, out JObject rtspUrlRecord)
        {
            rtspUrlRecord = null;

            HttpWebRequest request = WebRequest.CreateHttp($"https://{GetBrandSubDomain()}.alritranetworks.com/g/device/rtsp?id={cameraId}");
            request.Method = "GET";
            request.Credentials = new NetworkCredential(Username, Password);
            request.Headers["Authentication"] = ApiKey;
            request.CookieContainer = m_CookieContainer;
            // Bound the request so a hung AlriTra does not stall the whole resync.
            request.Timeout = c_RtspUrlsRequestTimeoutMs;
            request.ReadWriteTimeout = c_RtspUrlsRequestTimeoutMs;
            m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Request: {request.RequestUri}");

            try
            {
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    // A WebException thrown here is caught by the handler below; it has no
                    // Response, so it is logged through the else branch.
                    if (!IsSuccessStatusCode(response.StatusCode))
                {
                    throw new WebException($"AlriTra Response: GetCameraRtspUrls returned status code ({(int)response.StatusCode} {response.StatusCode}) for camera id {cameraId}.");
                }

                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            rtspUrlRecord = JObject.Parse(sr.ReadToEnd());
                        }
                    }

                    response.Close();
                    // Both URLs are logged through GetUrlWithoutCredentials, so any embedded user
                    // name and password are left out of the log.
                    string previewUrl = (rtspUrlRecord["preview_url"])?.Value<string>() ?? "";
                    string videoUrl = (rtspUrlRecord["video_url"])?.Value<string>() ?? "";
                    m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Response ({(int)response.StatusCode} {response.StatusCode}):" +
                                                                              "\n\r  preview_url = " + GetUrlWithoutCredentials(previewUrl) +
                                                                              "\n\r  video_url = " + GetUrlWithoutCredentials(videoUrl));
                }
                return true;
            }
            catch (WebException wx)
            {
                if (wx.Response is HttpWebResponse response)
                {
                    int status = (int)response.StatusCode;
                    m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.ERROR, $"AlriTra Response: GetCameraRtspUrls returned status code ({status}) for camera id {cameraId}.");
                    // The error response is closed here because nothing else disposes it once the
                    // exception is handled.
                    response.Close();
                }
                else
                {
                    m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.ERROR, $"GetCameraRtspUrls for camera id {cameraId} returned WebException: {wx}");
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.ERROR, $"Unexpected error in GetCameraRtspUrls: {ex}");
            }
            return false;
        }

        JArray GetLayoutList()
        {
            JArray layouts = null;

            HttpWebRequest request = WebRequest.CreateHttp($"https://{GetBrandSubDomain()}.alritranetworks.com/g/layout/list");
            request.Method = "GET";
            request.Credentials = new NetworkCredential(Username, Password);
            request.Headers["Authentication"] = ApiKey;
            request.CookieContainer = m_CookieContainer;
            m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Request: {request.RequestUri}");

            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                if (!IsSuccessStatusCode(response.StatusCode))
                {
                    throw new WebException($"AlriTra Response: GetLayoutList returned status code ({(int)response.StatusCode} {response.StatusCode}).");
                }

                using (Stream stream = response.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        // The list is logged after passing through CleanUpJson; UpdateLayouts
                        // reads the id at position 0 and the type at position 3 of each entry.
                        layouts = JArray.Parse(sr.ReadToEnd());
                    }
                }

                response.Close();
                m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Response ({(int)response.StatusCode} {response.StatusCode}):\n\r{CleanUpJson(layouts.ToString())}");
            }
            return layouts;
        }

        JObject GetLayout(string layoutId)
        {
            JObject layout = null;

            HttpWebRequest request = WebRequest.CreateHttp($"https://{GetBrandSubDomain()}.alritranetworks.com/g/layout?id={layoutId}");
            request.Method = "GET";
            request.Credentials = new NetworkCredential(Username, Password);
            request.Headers["Authentication"] = ApiKey;
            request.CookieContainer = m_CookieContainer;
            m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Request: {request.RequestUri}");

            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                if (!IsSuccessStatusCode(response.StatusCode))
                {
                    throw new WebException($"AlriTra Response: GetLayout returned status code ({(int)response.StatusCode} {response.StatusCode}).");
                }

                using (Stream stream = response.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        layout = JObject.Parse(sr.ReadToEnd());
                    }
                }

                response.Close();
                string layoutName = (layout["name"])?.Value<string>() ?? "";
                // Settings and panes are pulled out only for the log line; UpdateLayout reads them
                // again from the returned object.
                var layoutSettings = (JObject)layout["configuration"]?["settings"];
                JArray layoutPanes = (JArray)layout["configuration"]?["panes"];
                m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Response ({(int)response.StatusCode} {response.StatusCode}):" +
                                                                          $"\n\rlayout_name = \"{layoutName}\"" +
                                                                          $"\n\rlayout_settings =\n\r{CleanUpJson(layoutSettings?.ToString() ?? "")}" +
                                                                          $"\n\rlayout panes =\n\r{CleanUpJson(layoutPanes?.ToString() ?? "")}");
            }
            return layout;
        }

        /// <summary>
        /// Ends the cloud session. The finally block clears the token, user record and cookie
        /// container even when the request fails, so the next resync starts from a fresh
        /// Authenticate and GetBrandSubDomain falls back to the login host.
        /// </summary>
        void Logout()
        {
            try
            {
                HttpWebRequest request = WebRequest.CreateHttp($"https://{GetBrandSubDomain()}.alritranetworks.com/g/aaa/logout");
                request.Method = "POST";
                request.Credentials = new NetworkCredential(Username, Password);
                request.Headers["Authentication"] = ApiKey;
                request.CookieContainer = m_CookieContainer;
                // Keep-alive is turned off on this last request so its connection is not kept for
                // reuse.
                request.KeepAlive = false;
                m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Request: {request.RequestUri}");

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    if (!IsSuccessStatusCode(response.StatusCode))
                    {
                        // The exception is not caught here; after the finally block it reaches
                        // ResyncWithAlriTra, which then returns false even though the
                        // configuration was already saved.
                        throw new WebException($"AlriTra Response: Logout returned status code ({(int)response.StatusCode} {response.StatusCode}).");
                    }

                    response.Close();
                    m_Logger.Log(TraceModule.SERVICE_DETAIL, TraceLevel.INFO, $"AlriTra Response ({(int)response.StatusCode} {response.StatusCode})");
                }
            }
            finally
            {
                m_AuthToken = null;
                m_UserRecord = null;
                m_CookieContainer = null;
            }
        }

        /// <summary>
        /// Returns the user record's active_brand_subdomain when it is present and non-empty,
        /// otherwise "login". Before Authorize or after Logout the record is null, so requests go
        /// to the login host.
        /// </summary>
        string GetBrandSubDomain()
        {
            if (m_UserRecord != null && m_UserRecord["active_brand_subdomain"] != null)
            {
                var subDomain = (m_UserRecord["active_brand_subdomain"]).Value<string>();
                if (!string.IsNullOrEmpty(subDomain))
                {
                    return subDomain;
                }
            }
            return "login";
        }

        static string GetUrlWithoutCredentials(string videoUrl)
        {
            if (string.IsNullOrEmpty(videoUrl))
            {
                // A null or empty input is returned as it is, so callers may pass a missing URL
                // field directly.
                return videoUrl;
            }
            UriBuilder uri = new UriBuilder(videoUrl);
            if (!string.IsNullOrEmpty(uri.UserName) && !string.IsNullOrEmpty(uri.Password))
            {
                videoUrl = $"{uri.Scheme}://{uri.Host}" + ((uri.Port != -1) ? string.Format(":{0}", uri.Port) : "") + uri.Path + uri.Query;   // Remove user name and password.
            }
            return videoUrl;
        }
    }
}
