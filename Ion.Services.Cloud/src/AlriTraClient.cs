/*
 * Runs a background loop that periodically pulls wall layouts and camera details from a cloud
 * video service over HTTPS and rewrites the display manager's view, tile, datasource and
 * on-screen-display properties to match. Connect starts a managed thread whose ConnectionThread
 * loop wakes once a second and, once the next sync time has passed and credentials are set, calls
 * ResyncWithAlriTra. Each resync runs Authenticate, Authorize, UpdateAlriTraConfiguration and
 * Logout in that order. Authenticate's token feeds Authorize, Authorize's user record picks the
 * host subdomain for every later request, and one cookie container carries the session through all
 * of them. All property changes are gathered into one list and applied with a single SetProperties
 * and SaveProperties call, while status changes go out through OnConnectionChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;

using Newtonsoft.Json.Linq;

namespace Ion.Services.Cloud
{
    /// <summary>
    /// Syncs saved AlriTra wall layouts into the display configuration. Each cycle logs in,
    /// rebuilds every view (1-8), tile (1-16 per view) and datasource (1-32) from scratch, writes
    /// them in one batch and logs out.
    /// </summary>
    public class AlriTraClient : ICloudProvider, ICloudSyncClient
    {
        /// <summary>
        /// Fixed slot counts: every resync writes exactly this many views, tiles per view and
        /// datasources, blanking the unused ones. c_MaxDatasources also serves as the 32-character
        /// cap on view and datasource names.
        /// </summary>
        private const int    c_MaxViews       = 8;
        private const int    c_MaxTiles       = 16;
        private const int    c_MaxDatasources = 32;
        /// <summary>
        /// Content type of the JSON bodies posted by Authenticate and Authorize; the GET requests
        /// and Logout send no body and do not set it.
        /// </summary>
        private       string c_JsonContentType = "application/json";

        /// <summary>
        /// Added to DateTime.Now when ResyncWithAlriTra returns true; ForceResync can cut this wait
        /// short.
        /// </summary>
        private readonly TimeSpan c_ResyncPeriodOnSuccess = new TimeSpan(0, 0, 3600); //Call Ion 100 resync every 60 min after success
        /// <summary>
        /// Added when ResyncWithAlriTra returns false, which covers every exception it catches, so
        /// a failed cycle is retried about a minute later.
        /// </summary>
        private readonly TimeSpan c_ResyncPeriodOnFailure = new TimeSpan(0, 0, 60);   //Call Ion 100 resync every 1 min after failure

        private ILogger         m_Logger     = IonLogger.GetInstance();
        /// <summary>
        /// Handle returned by ThreadManager for the sync loop; -1 means no thread is running, and
        /// Disconnect stops the thread only when the handle is set.
        /// </summary>
        private int             m_ConnectionThreadId = -1;
        /// <summary>
        /// Set by Disconnect and polled by the loop with a one-second timeout, so the same wait
        /// both paces the loop and lets it exit within about a second.
        /// </summary>
        private ManualResetEvent m_StopRequested = new ManualResetEvent(false);
        private ServiceManager  m_SvcMgr;
        private IService        m_DisplayMgrService;
        /// <summary>
        /// Read by the loop and written both by the loop and by ForceResync; any value in the past
        /// makes the next one-second pass start a sync.
        /// </summary>
        private DateTime        m_NextUpdateTime = DateTime.Now;
        /// <summary>
        /// Layout id to view number (1 to c_MaxViews), numbered in the order the layout list
        /// returns them; cleared at the start of each cycle.
        /// </summary>
        private Dictionary<string, int> m_Layouts = new Dictionary<string, int>();
        /// <summary>
        /// Camera id to datasource number (1 to c_MaxDatasources) in first-seen order across all
        /// views, so a camera shown in several tiles uses one datasource. Filled by UpdateLayout
        /// and read by UpdateCameras.
        /// </summary>
        private Dictionary<string, int> m_Cameras = new Dictionary<string, int>();
        private bool            m_Started;
        /// <summary>
        /// Token returned by Authenticate; Authorize posts it once and then clears it.
        /// </summary>
        private string          m_AuthToken;
        /// <summary>
        /// Parsed Authorize response. Its active_brand_subdomain selects the host for all later
        /// requests; Logout sets it back to null.
        /// </summary>
        private JObject         m_UserRecord;
        /// <summary>
        /// Created fresh by each Authenticate and attached to every request in the cycle, so
        /// cookies set during login travel with the later calls; Logout drops it.
        /// </summary>
        private CookieContainer m_CookieContainer;
        /// <summary>
        /// The auth_key cookie captured in Authorize; Logout clears it with the rest of the session
        /// state.
        /// </summary>
        private Cookie          m_AuthCookie;

        /// <summary>
        /// Looks up the display manager service once; every property list this client builds is
        /// applied through it.
        /// </summary>
        public AlriTraClient()
        {
            m_SvcMgr = ServiceManager.GetInstance();
            m_DisplayMgrService = m_SvcMgr.GetService("DisplayManagerService");
        }

        /// <summary>
        /// Username and Password must both be non-empty for the loop to start a sync; they go out
        /// as a NetworkCredential and, in Authenticate, in the JSON body.
        /// </summary>
        public string             Username     { get; set; }
        public string             Password     { get; set; }
        /// <summary>
        /// Sent as the Authentication header on every request.
        /// </summary>
        public string             ApiKey       { get; set; }
        public CloudProvider      Provider => CloudProvider.AlriTra;
        /// <summary>
        /// Alias for ApiKey, so setting either one changes the header value.
        /// </summary>
        public string             ConnectionId { get { return ApiKey; } set { ApiKey = value; } }
        /// <summary>
        /// Endpoint, Port and IsConnectionSecured return fixed values, and their setters discard
        /// what is assigned.
        /// </summary>
        public string             Endpoint     { get { return "https://login.alritranetworks.com/"; } set { } }
        public int                Port         { get { return 443; } set { } }
        public bool               IsConnectionSecured { get { return true; } set { } }

        /// <summary>
        /// Raised from the sync thread, not the caller's thread.
        /// </summary>
        public event CloudConnectionChangedHandler OnConnectionChanged;

        /// <summary>
        /// Starts the sync thread only if it is not already running, and returns m_Started, which
        /// is true on both paths.
        /// </summary>
        public bool Connect()
        {
            if (!m_Started)
            {
                // Clears a stop signal left over from an earlier Disconnect; otherwise the new
                // loop would see it set and exit on its first wait.
                m_StopRequested.Reset();
                m_ConnectionThreadId = ThreadManager.GetInstance().CreateThread("AlriTraClient", new ThreadStart(ConnectionThread), true);
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, "AlriTraClient connection thread started.");
                m_Started = true;
            }
            else
            {
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, "AlriTraClient connection thread already started.");
            }
            return m_Started;
        }

        /// <summary>
        /// Signals the loop, stops the managed thread and marks the client stopped. Always returns
        /// true, even when nothing was running.
        /// </summary>
        public bool Disconnect()
        {
            if (m_Started)
            {
                // Setting the event first lets the loop leave its wait on its own before
                // ThreadManager is asked to stop the thread.
                m_StopRequested.Set();
                if (m_ConnectionThreadId != -1)
                {
                    ThreadManager.GetInstance().StopThread(m_ConnectionThreadId);
                    m_ConnectionThreadId = -1;
                }
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, "AlriTraClient connection thread stopped.");
                m_Started = false;
            }
            else
            {
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, "AlriTraClient connection thread already stopped.");
            }
            return true;
        }

        /// <summary>
        /// Moving the next update time to now means the loop's next one-second pass starts a
        /// resync.
        /// </summary>
        public void ForceResync()
        {
            m_NextUpdateTime = DateTime.Now; //Element Changed - Will sync on next thread loop or within 1 sec
        }

        /// <summary>
        /// Body of the sync thread. It runs until the stop event is set and is kept alive across
        /// unexpected exceptions.
        /// </summary>
        private void ConnectionThread()
        {
            m_Logger.Log(TraceModule.CloudSync, TraceLevel.Debug, "AlriTraClient connection thread started.");
            // Makes the first sync start on the first pass, about one second after the thread
            // starts.
            m_NextUpdateTime = DateTime.Now;

            // WaitOne returns false on its one-second timeout, so the body runs once a second; it
            // returns true once Disconnect sets the event, which ends the loop.
            while (!m_StopRequested.WaitOne(1000))
            {
                try
                {
                    // The time test is strictly later-than. With no username or password the loop
                    // idles, and because the update time stays in the past, a sync starts as soon
                    // as both are set.
                    if (DateTime.Now > m_NextUpdateTime && !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
                    {
                        // For example, a cycle ending at 10:00 schedules the next one for 11:00 on
                        // success and for 10:01 on failure.
                        if (ResyncWithAlriTra())
                        {
                            m_NextUpdateTime = DateTime.Now + c_ResyncPeriodOnSuccess;
                        }
                        else
                        {
                            m_NextUpdateTime = DateTime.Now + c_ResyncPeriodOnFailure;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Prevent thread from exiting if unexpected exception is thrown
                    m_Logger.Log(TraceModule.CloudSync, TraceLevel.Error, "Unexpected error in the AlriTraClient thread:");
                    // The update time is not advanced on this path, so the next pass, one second
                    // later, tries again.
                    m_Logger.Log(TraceModule.CloudSync, e);
                }
            }

            m_Logger.Log(TraceModule.CloudSync, TraceLevel.Debug, "AlriTraClient connection thread terminating.");
        }

        /// <summary>
        /// Runs one full login, sync and logout cycle. It returns true only if every step, Logout
        /// included, completes; any exception is logged, mapped to a ConnectionStatus for
        /// OnConnectionChanged, and yields false.
        /// </summary>
        private bool ResyncWithAlriTra()
        {
            bool result = false;
            try
            {
                // Starting is raised twice, once before login and once after Authorize succeeds;
                // Connected is raised only after Logout.
                OnConnectionChanged?.Invoke(this, ConnectionStatus.Starting);
                Thread.Sleep(1000);
                Authenticate();
                Authorize();
                OnConnectionChanged?.Invoke(this, ConnectionStatus.Starting);

                // Must follow Authorize, because its requests depend on the brand subdomain in
                // m_UserRecord and on the session cookies.
                UpdateAlriTraConfiguration();

                // Reached only when the configuration update succeeded; a failure in any earlier
                // step skips Logout and goes straight to the handlers.
                Logout();
                OnConnectionChanged?.Invoke(this, ConnectionStatus.Connected);
                result = true;
            }
            catch (WebException we)
            {
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, we.Message);
                // An HTTP 401 maps to Unauthorized and any other HTTP-level error to ServerError.
                // Network, TLS, timeout, proxy and cache failures map to ErrorPolicy, any other
                // status to ConnectionClosed, and Success raises nothing.
                switch (we.Status)
                {
                    case WebExceptionStatus.Success:
                        break;
                    case WebExceptionStatus.ProtocolError:
                    case WebExceptionStatus.ServerProtocolViolation:
                    case WebExceptionStatus.UnknownError:
                        // Response is present only when the server actually answered, so the cast
                        // result is checked before its status code is read.
                        HttpWebResponse webResponse = we.Response as HttpWebResponse;
                        if (webResponse != null && webResponse.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            OnConnectionChanged?.Invoke(this, ConnectionStatus.Unauthorized);
                        }
                        else
                        {
                            OnConnectionChanged?.Invoke(this, ConnectionStatus.ServerError);
                        }
                        break;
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
                        OnConnectionChanged?.Invoke(this, ConnectionStatus.ErrorPolicy);
                        break;
                    default:
                        OnConnectionChanged?.Invoke(this, ConnectionStatus.ConnectionClosed);
                        break;
                }
            }
            catch (AggregateException aggEx)
            {
                // Comes from Parallel.ForEach in UpdateCameras: each failed camera task
                // contributes one inner exception, and each one is logged separately.
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Error, "Parallelization error(s) occured during resync with the AlriTra cloud:");
                foreach (var ex in aggEx.InnerExceptions)
                {
                    m_Logger.Log(TraceModule.CloudSync, TraceLevel.Error, ex.ToString());
                }
                OnConnectionChanged?.Invoke(this, ConnectionStatus.ServerError);
            }
            catch (Exception e)
            {
                // Catches everything else, such as the plain exceptions thrown for non-2xx
                // statuses, for a two-factor prompt, or when an expected JSON field is missing.
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Error, e.ToString());
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Error, "An error occured during resync with the AlriTra cloud.");
                OnConnectionChanged?.Invoke(this, ConnectionStatus.ServerError);
            }
            return result;
        }

        /// <summary>
        /// Clears the id maps so view and datasource numbering restarts at 1 each cycle. Layouts
        /// must come before cameras because UpdateLayout fills m_Cameras and UpdateCameras reads
        /// it. If any step throws, SetProperties is never reached and the display keeps its
        /// previous configuration.
        /// </summary>
        private void UpdateAlriTraConfiguration()
        {
            List<PropertyDescription> props = new List<PropertyDescription>();
            m_Layouts.Clear();
            m_Cameras.Clear();

            UpdateLayouts(props);
            UpdateCameras(props);
            UpdateOsd(props);

            m_DisplayMgrService.SetProperties(props);
            m_DisplayMgrService.SaveProperties(null);
        }

        private void UpdateLayouts(List<PropertyDescription> props)
        {
            //Get list of AlriTra Quad layouts
            foreach (JToken row in GetLayoutList().Children())
            {
                // Each row of the layout list is an array: element 3 holds the type and element 0
                // the id. Only types containing "R" are used, and only the first c_MaxViews of
                // them. For example, types "R", "Q", "RX" give views 1 and 2.
                string type = (row[3].Value<string>() ?? "");
                if (type.Contains("R") && m_Layouts.Count < c_MaxViews)
                {
                    string layoutId = (row[0].Value<string>() ?? "");
                    int viewId = m_Layouts.Count + 1;
                    m_Layouts[layoutId] = viewId;
                }
            }

            //Set the view properties from the AlriTra configuration
            foreach (string layoutId in m_Layouts.Keys)
            {
                // Writing each selected layout also hands out datasource numbers to cameras, in
                // the order the layouts are visited.
                UpdateLayout(layoutId, m_Layouts[layoutId], props);
            }

            //Set the blank view properties
            for (int viewId = m_Layouts.Count+1; viewId <= c_MaxViews; viewId++)
            {
                // Views without a layout get the defaults: empty name, "2x2" tiles, no custom
                // layout, borders off and all tiles cleared.
                UpdateLayout(null, viewId, props);
            }
        }

        /// <summary>
        /// Appends the view-level properties for one view, then a datasource and OSD setting for
        /// each of its c_MaxTiles tiles. A null or empty layoutId produces a blank view; otherwise
        /// the layout is fetched and its panes are turned into tiles.
        /// </summary>
        private void UpdateLayout(string layoutId, int viewId, List<PropertyDescription> props)
        {
            // These defaults stay in effect for blank views and for any setting a fetched layout
            // leaves out.
            string layoutName = "";
            string tileLayout = "2x2";
            string customTileLayout = "";
            bool   borderVisible = false;
            bool   cameraNameVisible = false;
            string rowLimit = "3";
            JObject layoutRecord = null;
            int tileId = 1;
            PropertyDescription prop;

            if (!string.IsNullOrEmpty(layoutId))
            {
                // GetLayout throws on a failed request, which aborts the whole cycle.
                layoutRecord = GetLayout(layoutId);
                layoutName = layoutRecord["name"].Value<string>() ?? "";

                // Every fetched layout is shown with a custom tile layout, built below from its
                // pane sizes.
                tileLayout = "custom";
                if (layoutRecord["configuration"]["settings"] != null)
                {
                    if (layoutRecord["configuration"]["settings"]["camera_border"] != null)
                    {
                        // Each setting is read only if present; a missing key leaves the default
                        // set above.
                        borderVisible = (layoutRecord["configuration"]["settings"]["camera_border"] as JValue).Value<bool>();
                    }
                    if (layoutRecord["configuration"]["settings"]["camera_name"] != null)
                    {
                        cameraNameVisible = (layoutRecord["configuration"]["settings"]["camera_name"] as JValue).Value<bool>();
                    }
                    if (layoutRecord["configuration"]["settings"]["camera_row_limit"] != null)
                    {
                        rowLimit = layoutRecord["configuration"]["settings"]["camera_row_limit"].Value<string>() ?? "3";
                    }
                }

                //Get customTileLayout from the pane_sizes
                customTileLayout = "alritra,"+rowLimit+":";
                // The custom layout string is a prefix and the row limit followed by a colon, then
                // the sizes of the panes that hold cameras, comma-separated. For example, with row
                // limit "4" and three camera panes of sizes "2", "1" and no size, the string ends
                // in ":2,1,1".
                tileId = 1;
                if (layoutRecord["configuration"]["panes"] != null)
                {
                    //Loop through all cameras/tiles that fit within view size. If more cameras exist within the layout, they will not be visible. Number of cameras allowed is defined by the view size.
                    foreach (JObject pane in layoutRecord["configuration"]["panes"].Children<JObject>())
                    {
                        // This test matches the tile loop below exactly, so the Nth size here
                        // describes the same pane that becomes tile N. Panes without cameras are
                        // skipped, and panes beyond c_MaxTiles are ignored.
                        if (pane.HasValues && pane["cameras"] != null && pane["cameras"].HasValues && tileId <= c_MaxTiles)
                        {
                            string paneSize = "1";
                            if (pane["size"] != null)
                            {
                                paneSize = pane["size"].Value<string>() ?? "1";
                            }
                            // A comma goes before every size except the first.
                            customTileLayout += (tileId > 1) ? ("," + paneSize) : paneSize;
                            tileId++;
                        }
                    }
                }
            }

            //Update the view name
            prop = m_SvcMgr.GetPropertyDescription($"view_{viewId}:0.name");
            prop.PropertyInfo = null;
            // Names longer than 32 characters are cut, so a 40-character name keeps its first 32;
            // c_MaxDatasources is reused here as the length limit.
            prop.Value = layoutName.Substring(0, Math.Min(layoutName.Length, c_MaxDatasources));
            props.Add(prop);

            //Update the layout type
            prop = m_SvcMgr.GetPropertyDescription($"view_{viewId}:0.tilelayout");
            prop.PropertyInfo = null;
            prop.Value = tileLayout;
            props.Add(prop);

            //Update the layout Custom Tile Layout
            prop = m_SvcMgr.GetPropertyDescription($"view_{viewId}:0.customtilelayout");
            prop.PropertyInfo = null;
            prop.Value = customTileLayout;
            props.Add(prop);

            //Update the layout borders
            prop = m_SvcMgr.GetPropertyDescription($"view_{viewId}:0.tileborders");
            // Reads the view's current border value before overwriting it. With borders on, a
            // current width of 3 stays 3 and a current 0 becomes 1; with borders off the value is
            // always 0. The cast assumes the stored value is a boxed int.
            int tileBorders = (borderVisible) ? Math.Max((int)prop.Value, 1) : 0;
            prop.PropertyInfo = null;
            prop.Value = tileBorders;
            props.Add(prop);

            //Update view cameras (tiles)
            tileId = 1;
            // layoutRecord is always set when layoutId is non-empty, so the null check on panes is
            // the only guard needed.
            if (!string.IsNullOrEmpty(layoutId) && layoutRecord["configuration"]["panes"] != null)
            {
                //Loop through all cameras/tiles that fit within view size. If more cameras exist within the layout, they will not be visible. Number of cameras allowed is defined by the view size.
                foreach (JObject pane in layoutRecord["configuration"]["panes"].Children<JObject>())
                {
                    if (pane.HasValues && pane["cameras"] != null && pane["cameras"].HasValues && tileId <= c_MaxTiles)
                    {
                        string cameraId = "";
                        int datasourceId = -1;

                        // Only the first camera in each pane is shown; any further cameras in that
                        // pane are ignored.
                        if (pane["cameras"][0] != null)
                        {
                            cameraId = pane["cameras"][0].Value<string>() ?? "";
                        }
                        // A camera already seen reuses its datasource, so tiles showing cameras X,
                        // Y, X get datasources 1, 2, 1. Once all 32 numbers are taken, a new
                        // camera keeps -1 and its tile shows nothing.
                        if (m_Cameras.ContainsKey(cameraId))
                        {
                            datasourceId = m_Cameras[cameraId];
                        }
                        else if (m_Cameras.Count < c_MaxDatasources)
                        {
                            datasourceId = m_Cameras.Count + 1;
                            m_Cameras[cameraId] = datasourceId;
                        }

                        prop = m_SvcMgr.GetPropertyDescription($"view_{viewId}:0.tile_{tileId}.datasource");
                        prop.PropertyInfo = null;
                        prop.Value = datasourceId;
                        props.Add(prop);

                        prop = m_SvcMgr.GetPropertyDescription($"view_{viewId}:0.tile_{tileId}.osd");
                        prop.PropertyInfo = null;
                        // 1 selects the osd_1 overlay written by UpdateOsd, and -1 means no
                        // overlay.
                        prop.Value = (cameraNameVisible) ? 1 : -1;
                        props.Add(prop);

                        tileId++;
                    }
                }
            }

            //Clear remaining view tiles and their cameras
            for (; tileId <= c_MaxTiles; tileId++)
            {
                // Continues from the tile after the last filled one, so a layout with 5 camera
                // panes clears tiles 6 to 16, and a blank view clears all 16.
                prop = m_SvcMgr.GetPropertyDescription($"view_{viewId}:0.tile_{tileId}.datasource");
                prop.PropertyInfo = null;
                prop.Value = -1;
                props.Add(prop);

                prop = m_SvcMgr.GetPropertyDescription($"view_{viewId}:0.tile_{tileId}.osd");
                prop.PropertyInfo = null;
                prop.Value = -1;
                props.Add(prop);
            }
        }

        /// <summary>
        /// Fills the datasource slots numbered in m_Cameras, then blanks the rest, so every
        /// datasource is written each cycle.
        /// </summary>
        private void UpdateCameras(List<PropertyDescription> props)
        {
            // The device list is fetched once and shared by all parallel workers as a name lookup.
            JArray cameraList = GetCameraList();

            // Each camera runs on its own worker and may make up to two HTTP calls. The shared
            // props list is guarded inside UpdateCamera, and m_Cameras is only read here. An
            // exception in any worker surfaces as an AggregateException.
            Parallel.ForEach(m_Cameras.Keys, cameraId =>
            {
                UpdateCamera(cameraList, cameraId, m_Cameras[cameraId], props);
            });

            //Clear remaining datasources
            for (int datasourceId = m_Cameras.Count + 1; datasourceId <= c_MaxDatasources; datasourceId++)
            {
                // Datasources past the last assigned camera are written disabled, with empty name,
                // credentials and URI.
                UpdateCamera(cameraList, null, datasourceId, props);
            }
        }

        /// <summary>
        /// Appends seven datasource properties for one camera, or disabled blanks when cameraId is
        /// null. Name lookup tries the shared list first and then a direct query; the stream URL
        /// comes from the RTSP lookup.
        /// </summary>
        private void UpdateCamera(JArray cameraList, string cameraId, int datasourceId, List<PropertyDescription> props)
        {
            bool enabled = false;
            string devname = "";
            string sourceuri = "";
            string username = "";
            string password = "";
            PropertyDescription prop;

            if (!string.IsNullOrEmpty(cameraId))
            {
                enabled = true;

                //Get camera name from the quick list
                foreach (JArray row in cameraList.Children())
                {
                    // Rows hold the camera id in element 1 and the name in element 2; the first
                    // match ends the search.
                    if (string.Compare(row[1].Value<string>() ?? "", cameraId) == 0)
                    {
                        devname = row[2].Value<string>() ?? "";
                        break;
                    }
                }

                //Get camera name from the direct query if one was not found in the quick list (maybe because a camera has not connected since restarting AlriTra services?)
                if (string.IsNullOrEmpty(devname))
                {
                    // A direct fetch happens only when the list gave no name. GetCamera throws on
                    // failure, which fails the whole cycle.
                    JObject cameraRecord = GetCamera(cameraId);
                    if (cameraRecord != null)
                    {
                        devname = cameraRecord["name"].Value<string>() ?? "";
                    }
                }

                //Get camera RTSP URL
                JObject rtspRecord = GetCameraRtspUrls(cameraId);
                // A null record, meaning the RTSP lookup failed, still leaves the datasource
                // enabled, but with an empty URI.
                if (rtspRecord != null)
                {
                    // video_url is preferred; preview_url is used only when video_url is missing
                    // or empty.
                    sourceuri = rtspRecord["video_url"].Value<string>() ?? "";
                    if (string.IsNullOrEmpty(sourceuri))
                    {
                        sourceuri = rtspRecord["preview_url"].Value<string>() ?? "";
                    }

                    if (!string.IsNullOrEmpty(sourceuri))
                    {
                        UriBuilder builder = new UriBuilder(sourceuri);
                        if (!string.IsNullOrEmpty(builder.UserName) && !string.IsNullOrEmpty(builder.Password))
                        {
                            username = Uri.UnescapeDataString(builder.UserName);
                            password = Uri.UnescapeDataString(builder.Password);
                            sourceuri = sourceuri.Replace("rtsp://"+builder.UserName+":"+builder.Password+"@", "rtsp://");
                        }
                    }
                }
            }

            // Lock to prevent concurrency issues from using Parallel.ForEach
            lock (props)
            {
                // The lock keeps each datasource's seven entries together in the list and stops
                // parallel workers from calling Add at the same time. The name is capped at 32
                // characters like view names, and the data type and stream mode are fixed.
                prop = m_SvcMgr.GetPropertyDescription($"datasource_{datasourceId}:0.enabled");
                prop.PropertyInfo = null;
                prop.Value = enabled;
                props.Add(prop);

                prop = m_SvcMgr.GetPropertyDescription($"datasource_{datasourceId}:0.name");
                prop.PropertyInfo = null;
                prop.Value = devname.Substring(0, Math.Min(devname.Length, c_MaxDatasources));
                props.Add(prop);

                prop = m_SvcMgr.GetPropertyDescription($"datasource_{datasourceId}:0.datatype");
                prop.PropertyInfo = null;
                prop.Value = "videortsp";
                props.Add(prop);

                prop = m_SvcMgr.GetPropertyDescription($"datasource_{datasourceId}:0.rtspstreammode");
                prop.PropertyInfo = null;
                prop.Value = "unicast";
                props.Add(prop);

                prop = m_SvcMgr.GetPropertyDescription($"datasource_{datasourceId}:0.username");
                prop.PropertyInfo = null;
                prop.Value = username;
                props.Add(prop);

                prop = m_SvcMgr.GetPropertyDescription($"datasource_{datasourceId}:0.password");
                prop.PropertyInfo = null;
                prop.Value = password;
                props.Add(prop);

                prop = m_SvcMgr.GetPropertyDescription($"datasource_{datasourceId}:0.sourceuri");
                prop.PropertyInfo = null;
                prop.Value = sourceuri;
                props.Add(prop);
            }
        }

        /// <summary>
        /// Defines the single overlay, osd_1, that tiles reference when camera names are on:
        /// enabled, text at the top with zero offset, and the other three text lines blank.
        /// </summary>
        private void UpdateOsd(List<PropertyDescription> props)
        {
            PropertyDescription prop;

            prop = m_SvcMgr.GetPropertyDescription("osd_1:0.enabled");
            prop.PropertyInfo = null;
            prop.Value = true;
            props.Add(prop);

            prop = m_SvcMgr.GetPropertyDescription("osd_1:0.name");
            prop.PropertyInfo = null;
            prop.Value = "Show Camera Name";
            props.Add(prop);

            prop = m_SvcMgr.GetPropertyDescription("osd_1:0.foregroundcolor");
            prop.PropertyInfo = null;
            prop.Value = 0xFFFFFFFF;
            props.Add(prop);

            prop = m_SvcMgr.GetPropertyDescription("osd_1:0.backgroundcolor");
            prop.PropertyInfo = null;
            // 0xFF alone would be an int literal, so the cast gives both colour values the uint
            // type that 0xFFFFFFFF already has.
            prop.Value = (UInt32)0xFF;
            props.Add(prop);

            prop = m_SvcMgr.GetPropertyDescription("osd_1:0.string1");
            prop.PropertyInfo = null;
            prop.Value = "%n";
            props.Add(prop);

            prop = m_SvcMgr.GetPropertyDescription("osd_1:0.string1alignment");
            prop.PropertyInfo = null;
            prop.Value = "top";
            props.Add(prop);

            prop = m_SvcMgr.GetPropertyDescription("osd_1:0.string1offset");
            prop.PropertyInfo = null;
            prop.Value = "0,0";
            props.Add(prop);

            prop = m_SvcMgr.GetPropertyDescription("osd_1:0.string2");
            prop.PropertyInfo = null;
            prop.Value = "";
            props.Add(prop);

            prop = m_SvcMgr.GetPropertyDescription("osd_1:0.string3");
            prop.PropertyInfo = null;
            prop.Value = "";
            props.Add(prop);

            prop = m_SvcMgr.GetPropertyDescription("osd_1:0.string4");
            prop.PropertyInfo = null;
            prop.Value = "";
            props.Add(prop);
        }

        /// <summary>
        /// First login step. It starts a new cookie container, posts the username and password as
        /// JSON, and stores the returned token for Authorize.
        /// </summary>
        private void Authenticate()
        {
            m_CookieContainer = new CookieContainer();
            m_AuthCookie = null;

            HttpWebRequest endpointRequest = WebRequest.CreateHttp("https://login.alritranetworks.com/g/aaa/authenticate");
            endpointRequest.Method = "POST";
            // Credentials go out both as a NetworkCredential and in the body, with the API key in
            // the Authentication header; every later request repeats the credential and header.
            endpointRequest.Credentials = new NetworkCredential(Username, Password);
            endpointRequest.Headers["Authentication"] = ApiKey;
            endpointRequest.CookieContainer = m_CookieContainer;
            endpointRequest.ContentType = c_JsonContentType;

            m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Request: {endpointRequest.RequestUri}");

            using (Stream requestStream = endpointRequest.GetRequestStream())
            using (StreamWriter writer = new StreamWriter(requestStream))
            {
                JObject jUserPass = new JObject(
                    new JProperty("username", Username),
                    new JProperty("password", Password)
                );

                writer.Write(jUserPass.ToString());
                writer.Flush();
            }

            using (HttpWebResponse endpointResponse = endpointRequest.GetResponse() as HttpWebResponse)
            {
                if (!IsSuccessStatusCode(endpointResponse.StatusCode))
                {
                    throw new Exception($"AlriTra Response: Authenticate returned status code ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}).");
                }
                using (Stream responseStream = endpointResponse.GetResponseStream())
                using (StreamReader reader = new StreamReader(responseStream))
                {
                    JObject jAuthToken = JObject.Parse(reader.ReadToEnd());
                    // A response without "token" makes this indexer return null and throw, which
                    // fails the cycle.
                    m_AuthToken = jAuthToken["token"].ToString();
                    // A two-factor field aborts the cycle even though a token was read, and the
                    // next attempt follows the failure delay.
                    if (jAuthToken["two_factor_authentication_code"] != null)
                    {
                        throw new Exception("AlriTraClient: Two-Factor Authentication required, but not supported at this time.");
                    }
                }
                // Closing the response does not stop the status code from being read for the log
                // line below.
                endpointResponse.Close();

                // Only the first and last four characters of the token are logged; a token shorter
                // than four characters makes Substring throw and fails the cycle.
                string maskedAuthToken = m_AuthToken.Substring(0, 4) + ".........." + m_AuthToken.Substring(m_AuthToken.Length - 4);
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Response ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}):\n\r  authorization_token = {maskedAuthToken}");
            }
        }

        /// <summary>
        /// Second login step. It trades the token for the user record and the auth_key cookie,
        /// using the container that Authenticate created.
        /// </summary>
        private void Authorize()
        {
            HttpWebRequest endpointRequest = WebRequest.CreateHttp("https://login.alritranetworks.com/g/aaa/authorize");
            endpointRequest.Method = "POST";
            endpointRequest.Credentials = new NetworkCredential(Username, Password);
            endpointRequest.Headers["Authentication"] = ApiKey;
            endpointRequest.CookieContainer = m_CookieContainer;
            endpointRequest.ContentType = c_JsonContentType;

            m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Request: {endpointRequest.RequestUri}");

            using (Stream requestStream = endpointRequest.GetRequestStream())
            using (StreamWriter writer = new StreamWriter(requestStream))
            {
                JObject jAuthToken = new JObject(
                    new JProperty("token", m_AuthToken)
                );

                writer.Write(jAuthToken.ToString());
                writer.Flush();
            }
            // The token is cleared as soon as the body is sent, before the response is read, so it
            // is used only once whatever the outcome.
            m_AuthToken = null;

            using (HttpWebResponse endpointResponse = endpointRequest.GetResponse() as HttpWebResponse)
            {
                if (!IsSuccessStatusCode(endpointResponse.StatusCode))
                {
                    throw new Exception($"AlriTra Response: Authorize returned status code ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}).");
                }
                m_AuthCookie = endpointResponse.Cookies["auth_key"];
                using (Stream responseStream = endpointResponse.GetResponseStream())
                using (StreamReader reader = new StreamReader(responseStream))
                {
                    // From here on, GetBrandSubDomain returns this record's brand, so all later
                    // requests in the cycle go to that subdomain.
                    m_UserRecord = JObject.Parse(reader.ReadToEnd());
                }
                endpointResponse.Close();

                //Get info about the user (or zero-th user) created by Authenticate
                var isBranded = m_UserRecord.Value<bool>("is_branded");
                var brand = m_UserRecord.Value<string>("active_brand_subdomain");
                // Value<bool> and Value<string> on missing keys give false and null here, so this
                // log line does not throw when the fields are absent.
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Response ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}):\n\r  is_branded = {isBranded.ToString().ToLower()}\n\r  active_brand_subdomain = \"{brand}\"");
            }
        }

        /// <summary>
        /// Fetches the account's device list as a JSON array of rows and logs each camera's id and
        /// name.
        /// </summary>
        private JArray GetCameraList()
        {
            JArray cameraList = null;

            // Uses the host picked by GetBrandSubDomain, so it must run after Authorize has set
            // m_UserRecord.
            HttpWebRequest endpointRequest = WebRequest.CreateHttp("https://" + GetBrandSubDomain() + ".alritranetworks.com/g/device/list");
            endpointRequest.Method = "GET";
            endpointRequest.Credentials = new NetworkCredential(Username, Password);
            endpointRequest.Headers["Authentication"] = ApiKey;
            endpointRequest.CookieContainer = m_CookieContainer;

            m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Request: {endpointRequest.RequestUri}");

            using (HttpWebResponse endpointResponse = endpointRequest.GetResponse() as HttpWebResponse)
            {
                if (!IsSuccessStatusCode(endpointResponse.StatusCode))
                {
                    throw new Exception($"AlriTra Response: GetCameraList returned status code ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}).");
                }
                using (Stream responseStream = endpointResponse.GetResponseStream())
                using (StreamReader reader = new StreamReader(responseStream))
                {
                    //Takes format [["00000000000","12345","CameraName001"],["11111111111","67890","CameraName002"],...,]
                    cameraList = JArray.Parse(reader.ReadToEnd());
                }
                endpointResponse.Close();

                //Log the response

                StringBuilder sb = new StringBuilder();
                // The log shows only elements 1 and 2 of each row; element 0 is left out.
                sb.AppendLine($"[");
                foreach (JArray row in cameraList.Children())
                {
                    string cameraId = row[1].Value<string>() ?? "";
                    string cameraName = row[2].Value<string>() ?? "";
                    sb.AppendLine($"  [");
                    sb.AppendLine($"    (id)   \"{cameraId}\",");
                    sb.AppendLine($"    (name) \"{cameraName}\",");
                    sb.AppendLine($"  ],");
                }
                sb.AppendLine($"]");
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Response ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}):\n\r{sb.ToString()}");
            }
            return cameraList;
        }

        /// <summary>
        /// Fetches one device record by id; the id is appended to the query as given. A failure
        /// throws and aborts the cycle.
        /// </summary>
        private JObject GetCamera(string cameraId)
        {
            JObject cameraRecord = null;

            HttpWebRequest endpointRequest = WebRequest.CreateHttp("https://" + GetBrandSubDomain() + ".alritranetworks.com/g/device?id="+cameraId);
            endpointRequest.Method = "GET";
            endpointRequest.Credentials = new NetworkCredential(Username, Password);
            endpointRequest.Headers["Authentication"] = ApiKey;
            endpointRequest.CookieContainer = m_CookieContainer;

            m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Request: {endpointRequest.RequestUri}");

            using (HttpWebResponse endpointResponse = endpointRequest.GetResponse() as HttpWebResponse)
            {
                if (!IsSuccessStatusCode(endpointResponse.StatusCode))
                {
                    throw new Exception($"AlriTra Response: GetCamera returned status code ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}).");
                }
                using (Stream responseStream = endpointResponse.GetResponseStream())
                using (StreamReader reader = new StreamReader(responseStream))
                {
                    cameraRecord = JObject.Parse(reader.ReadToEnd());
                }
                endpointResponse.Close();

                // The record must contain "name", or the indexer returns null and the call throws.
                var cameraName = cameraRecord["name"].Value<string>();
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Response ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}):\n\r  camera_name = {cameraName}");
            }
            return cameraRecord;
        }

        /// <summary>
        /// Unlike the other fetches, this one catches every error, logs it and returns null (or the
        /// record if parsing already succeeded), so one camera without a stream URL does not fail
        /// the cycle.
        /// </summary>
        private JObject GetCameraRtspUrls(string cameraId)
        {
            JObject cameraRecord = null;

            HttpWebRequest endpointRequest = WebRequest.CreateHttp("https://" + GetBrandSubDomain() + ".alritranetworks.com/g/device/rtsp?id=" + cameraId);
            endpointRequest.Method = "GET";
            endpointRequest.Credentials = new NetworkCredential(Username, Password);
            endpointRequest.Headers["Authentication"] = ApiKey;
            endpointRequest.CookieContainer = m_CookieContainer;

            m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Request: {endpointRequest.RequestUri}");

            try
            {
                // A non-2xx status thrown inside this block lands in the general catch below, and
                // the method returns null.
                using (HttpWebResponse endpointResponse = endpointRequest.GetResponse() as HttpWebResponse)
                {
                    if (!IsSuccessStatusCode(endpointResponse.StatusCode))
                    {
                        throw new Exception($"AlriTra Response: GetCameraRtspUrls returned status code ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}) for camera id {cameraId}.");
                    }
                    using (Stream responseStream = endpointResponse.GetResponseStream())
                    using (StreamReader reader = new StreamReader(responseStream))
                    {
                        cameraRecord = JObject.Parse(reader.ReadToEnd());
                    }
                    endpointResponse.Close();

                    var previewUrl = cameraRecord["preview_url"].Value<string>();
                    var videoUrl = cameraRecord["video_url"].Value<string>();
                    m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Response ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}):"
                                                                        + $"\n\r  preview_url = {GetUrlWithoutCredentials(previewUrl)}"
                                                                        + $"\n\r  video_url = {GetUrlWithoutCredentials(videoUrl)}");
                }
            }
            catch (WebException we)
            {
                // A WebException from an HTTP error status carries the response; its code is
                // logged and the response closed. With no response, as in a transport failure, the
                // whole exception is logged instead.
                HttpWebResponse endpointResponse = we.Response as HttpWebResponse;
                if (endpointResponse != null)
                {
                    int statusCode = (int)endpointResponse.StatusCode;
                    m_Logger.Log(TraceModule.CloudSync, TraceLevel.Error, $"AlriTra Response: GetCameraRtspUrls returned status code ({statusCode}) for camera id {cameraId}.");
                    endpointResponse.Close();
                }
                else
                {
                    m_Logger.Log(TraceModule.CloudSync, TraceLevel.Error, $"GetCameraRtspUrls for camera id {cameraId} returned WebException: {we}");
                }
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Error, $"Unexpected error in GetCameraRtspUrls: {e}");
            }
            return cameraRecord;
        }

        /// <summary>
        /// Fetches the layout list as a JSON array of rows, which UpdateLayouts filters by type.
        /// </summary>
        private JArray GetLayoutList()
        {
            JArray layoutList = null;

            HttpWebRequest endpointRequest = WebRequest.CreateHttp("https://" + GetBrandSubDomain() + ".alritranetworks.com/g/layout/list");
            endpointRequest.Method = "GET";
            endpointRequest.Credentials = new NetworkCredential(Username, Password);
            endpointRequest.Headers["Authentication"] = ApiKey;
            endpointRequest.CookieContainer = m_CookieContainer;

            m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Request: {endpointRequest.RequestUri}");

            using (HttpWebResponse endpointResponse = endpointRequest.GetResponse() as HttpWebResponse)
            {
                if (!IsSuccessStatusCode(endpointResponse.StatusCode))
                {
                    throw new Exception($"AlriTra Response: GetLayoutList returned status code ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}).");
                }
                using (Stream responseStream = endpointResponse.GetResponseStream())
                using (StreamReader reader = new StreamReader(responseStream))
                {
                    layoutList = JArray.Parse(reader.ReadToEnd());
                }
                endpointResponse.Close();
                // The list is passed through CleanUpJson before logging, because its braces would
                // otherwise reach the logger's format string.
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Response ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}):\n\r{CleanUpJson(layoutList.ToString())}");
            }
            return layoutList;
        }

        /// <summary>
        /// Fetches one layout with its name, its settings and its panes. A failure throws and
        /// aborts the cycle.
        /// </summary>
        private JObject GetLayout(string layoutId)
        {
            JObject layoutRecord = null;

            HttpWebRequest endpointRequest = WebRequest.CreateHttp("https://" + GetBrandSubDomain() + ".alritranetworks.com/g/layout?id="+layoutId);
            endpointRequest.Method = "GET";
            endpointRequest.Credentials = new NetworkCredential(Username, Password);
            endpointRequest.Headers["Authentication"] = ApiKey;
            endpointRequest.CookieContainer = m_CookieContainer;

            m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Request: {endpointRequest.RequestUri}");

            using (HttpWebResponse endpointResponse = endpointRequest.GetResponse() as HttpWebResponse)
            {
                if (!IsSuccessStatusCode(endpointResponse.StatusCode))
                {
                    throw new Exception($"AlriTra Response: GetLayout returned status code ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}).");
                }
                using (Stream responseStream = endpointResponse.GetResponseStream())
                using (StreamReader reader = new StreamReader(responseStream))
                {
                    layoutRecord = JObject.Parse(reader.ReadToEnd());
                }
                endpointResponse.Close();

                var layoutName = layoutRecord["name"].Value<string>();
                // The null-conditional operators let missing settings or panes log as empty text
                // instead of throwing.
                var layoutSettings = layoutRecord["configuration"]["settings"]?.ToString() ?? "";
                var layoutPanes = layoutRecord["configuration"]["panes"]?.ToString() ?? "";
                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Response ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}):"
                    + $"\n\rlayout_name = \"{layoutName}\""
                    + $"\n\rlayout_settings =\n\r{CleanUpJson(layoutSettings.ToString())}"
                    + $"\n\rlayout panes =\n\r{CleanUpJson(layoutPanes.ToString())}");
            }
            return layoutRecord;
        }

        /// <summary>
        /// The finally block clears all session state even if the request fails, so the next cycle
        /// starts from Authenticate with nothing left over. An exception still reaches
        /// ResyncWithAlriTra and makes the cycle count as failed.
        /// </summary>
        private void Logout()
        {
            try
            {
                // The host is computed from m_UserRecord, which is read here before the finally
                // block clears it.
                HttpWebRequest endpointRequest = WebRequest.CreateHttp("https://" + GetBrandSubDomain() + ".alritranetworks.com/g/aaa/logout");
                endpointRequest.Method = "POST";
                endpointRequest.Credentials = new NetworkCredential(Username, Password);
                endpointRequest.Headers["Authentication"] = ApiKey;
                endpointRequest.CookieContainer = m_CookieContainer;
                // Turning off keep-alive closes the connection once this last request of the cycle
                // finishes.
                endpointRequest.KeepAlive = false;

                m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Request: {endpointRequest.RequestUri}");

                using (HttpWebResponse endpointResponse = endpointRequest.GetResponse() as HttpWebResponse)
                {
                    if (!IsSuccessStatusCode(endpointResponse.StatusCode))
                    {
                        throw new Exception($"AlriTra Response: Logout returned status code ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode}).");
                    }
                    endpointResponse.Close();
                    m_Logger.Log(TraceModule.CloudSync, TraceLevel.Info, $"AlriTra Response ({(int)endpointResponse.StatusCode} {endpointResponse.StatusCode})");
                }
            }
            finally
            {
                m_AuthToken           = null;
                m_UserRecord          = null;
                m_CookieContainer     = null;
                m_AuthCookie          = null;
            }
        }

        /// <summary>
        /// Returns the brand subdomain from the Authorize response when it is present and
        /// non-empty; before Authorize, after Logout, or with a blank brand it returns "login".
        /// </summary>
        private string GetBrandSubDomain()
        {
            //Check if have a valid RPC response. If so, get the brand. If not, default to the public EE login page subdomain.
            if (m_UserRecord != null && m_UserRecord["active_brand_subdomain"] != null)
            {
                var brand = m_UserRecord.Value<string>("active_brand_subdomain");
                if (!string.IsNullOrEmpty(brand))
                {
                    return brand;
                }
            }
            return "login";
        }

        private string GetUrlWithoutCredentials(string videoUrl)
        {
            UriBuilder builder = new UriBuilder(videoUrl);
            if (!string.IsNullOrEmpty(builder.UserName) && !string.IsNullOrEmpty(builder.Password))
            {
                videoUrl = videoUrl.Replace("rtsp://"+builder.UserName+":"+builder.Password+"@", "rtsp://");
            }
            return videoUrl;
        }

        /// <summary>
        /// Doubles braces and unescapes quotes before JSON text is logged, so {"a":1} becomes
        /// {{"a":1}}, and a backslash-quote becomes a plain quote.
        /// </summary>
        private string CleanUpJson(string str)
        {
            //Formatting for string.Format()
            return str.Replace("{", "{{").Replace("}", "}}").Replace("\\\"", "\"");
        }

        /// <summary>
        /// Accepts 200 to 299 inclusive, so 204 passes while 301 and 404 are rejected, and the
        /// calling fetch throws.
        /// </summary>
        private bool IsSuccessStatusCode(HttpStatusCode statusCode)
        {
            return (int)statusCode >= 200 && (int)statusCode <= 299;
        }
    }
}
