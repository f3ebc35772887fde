/*
 * Base for a cloud sync client that keeps resynchronising with a remote service on a background
 * thread. Connect starts the thread and Disconnect stops it, with a shared ManualResetEvent acting
 * as the stop signal. The thread wakes each second and calls the abstract ResyncWithAlriTra once
 * the next update time has passed and IsConfigComplete reports true. The result sets the next
 * attempt one hour or one minute later. Subclasses report progress through UpdateConnectionStatus
 * and PersistRefreshToken, which raise events, and use the static helpers for JSON, RTSP URLs and
 * status codes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Services.Cloud.Common;
using Ion.Services.Media.Common;

namespace Ion.Services.Cloud
{
    public abstract class AlriTraClientBase : IAlriTraClient, ICloudProvider, ICloudSyncClient
    {
        public delegate void RefreshTokenChangedHandler(string refreshToken);

        protected const string FENRERO_BASE_URI = "https://login.alritranetworks.com/";
        protected const string JSON_CONTENT_TYPE = "application/json";
        protected const int MAX_VIEWS = 8;
        protected const int MAX_TILES = 16;
        protected const int MAX_DATASOURCES = 32;

        protected readonly ILogger m_Logger = IonLogger.GetInstance();
        protected readonly IServiceManager m_SvcMgr;
        protected readonly IService m_DisplayMgrService;
        protected readonly int m_MaxViews;
        protected readonly int m_MaxDatasources;
        protected bool m_Started = false;
        protected int m_ConnectionThreadId = -1;
        protected readonly ManualResetEvent m_StopRequested = new ManualResetEvent(false);
        protected readonly TimeSpan c_ResyncPeriodOnSuccess = new TimeSpan(0, 0, 3600);
        protected readonly TimeSpan c_ResyncPeriodOnFailure = new TimeSpan(0, 0, 60);
        protected DateTime m_NextUpdateTime = DateTime.Now;
        protected readonly Dictionary<string, int> m_Layouts = new Dictionary<string, int>();
        protected readonly Dictionary<string, int> m_Cameras = new Dictionary<string, int>();

        protected AlriTraClientBase()
        {
            m_SvcMgr = ServiceManager.GetInstance();
            m_DisplayMgrService = m_SvcMgr.GetService("DisplayManagerService");
            // The view and datasource limits come from the display manager only when that service
            // implements IDisplayManagerInfo; otherwise the constants 8 and 32 apply.
            if (m_DisplayMgrService is IDisplayManagerInfo info)
            {
                m_MaxViews = info.ViewCount;
                m_MaxDatasources = info.DatasourceCount;
            }
            else
            {
                m_MaxViews = MAX_VIEWS;
                m_MaxDatasources = MAX_DATASOURCES;
            }
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public string ApiKey { get; set; }
        public string RefreshToken { get; set; }
        public CloudProvider Provider => CloudProvider.AlriTra;
        /// <summary>
        /// ConnectionId is another name for ApiKey, so setting either one changes both.
        /// </summary>
        public string ConnectionId { get { return ApiKey; } set { ApiKey = value; } }
        /// <summary>
        /// The endpoint, port and security flag are fixed, and their setters discard any assigned
        /// value.
        /// </summary>
        public string Endpoint { get { return FENRERO_BASE_URI; } set { } }
        public int Port { get { return 443; } set { } }
        public bool IsConnectionSecured { get { return true; } set { } }
        public event CloudConnectionChangedHandler OnConnectionChanged;

        public bool Connect()
        {
            if (!m_Started)
            {
                // The event is reset before the thread is created, because a Set left over from an
                // earlier Disconnect would end the new thread's loop straight away.
                m_StopRequested.Reset();
                m_ConnectionThreadId = ThreadManager.GetInstance().CreateThread("AlriTraClient", ConnectionThread, true, null);
                m_Logger.Log(TraceModule.IonServices, TraceLevel.Info, "AlriTraClient connection thread started.");
                m_Started = true;
            }
            else
            {
                m_Logger.Log(TraceModule.IonServices, TraceLevel.Info, "AlriTraClient connection thread already started.");
            }
            return m_Started;
        }

        public bool Disconnect()
        {
            // Disconnect returns true whether or not a thread was running.
            if (m_Started)
            {
                // Signalling first lets the loop leave its one-second wait before StopThread is
                // asked to stop the thread, passing 5000.
                m_StopRequested.Set();
                if (m_ConnectionThreadId != -1)
                {
                    ThreadManager.GetInstance().StopThread(m_ConnectionThreadId, 5000);
                    m_ConnectionThreadId = -1;
                }
                m_Logger.Log(TraceModule.IonServices, TraceLevel.Info, "AlriTraClient connection thread stopped.");
                m_Started = false;
            }
            else
            {
                m_Logger.Log(TraceModule.IonServices, TraceLevel.Info, "AlriTraClient connection thread already stopped.");
            }
            return true;
        }

        public event RefreshTokenChangedHandler OnRefreshTokenChanged;

        public void ForceResync()
        {
            // The thread compares with a strict greater-than, so the resync runs on its next
            // one-second tick, and only if IsConfigComplete is true.
            m_NextUpdateTime = DateTime.Now;
        }

        private void ConnectionThread()
        {
            m_Logger.Log(TraceModule.IonServices, TraceLevel.Debug, "AlriTraClient connection thread started.");
            m_NextUpdateTime = DateTime.Now;
            // WaitOne returns true once the stop event is set, which ends the loop; otherwise it
            // acts as a one-second poll.
            while (m_StopRequested.WaitOne(1000) == false)
            {
                try
                {
                    // While the configuration is incomplete, the deadline stays in the past and
                    // the check repeats every second.
                    if ((DateTime.Now > m_NextUpdateTime) && IsConfigComplete())
                    {
                        // Success schedules the next sync 3600 s later and failure 60 s later; for
                        // example, a failure at 10:00:00 makes the next attempt after 10:01:00.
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
                    m_Logger.Log(TraceModule.IonServices, TraceLevel.Error, "Unexpected error in the AlriTraClient thread:");
                    m_Logger.Log(TraceModule.IonServices, e);
                }
            }
            m_Logger.Log(TraceModule.IonServices, TraceLevel.Debug, "AlriTraClient connection thread terminating.");
        }

        protected abstract bool IsConfigComplete();
        protected abstract bool ResyncWithAlriTra();

        protected void UpdateConnectionStatus(ConnectionStatus status)
        {
            // With no subscribers, the null-conditional call does nothing.
            OnConnectionChanged?.Invoke(this, status);
        }

        protected void PersistRefreshToken(string refreshToken)
        {
            // Only the event is raised; the RefreshToken property is not assigned here, so storing
            // the token is up to the handlers.
            OnRefreshTokenChanged?.Invoke(refreshToken);
        }

        /// <summary>
        /// Appends ten property descriptions for osd_1:0 to the caller's list without applying
        /// them. They enable the overlay, set string1 with top alignment and offset 0,0, and blank
        /// strings 2 to 4.
        /// </summary>
        protected void UpdateOsd(List<PropertyDescription> props)
        {
            PropertyDescription desc = m_SvcMgr.GeneratePropertyDescription("osd_1:0.enabled");
            desc.Value = true;
            props.Add(desc);
            desc = m_SvcMgr.GeneratePropertyDescription("osd_1:0.name");
            desc.Value = "Show Camera Name";
            props.Add(desc);
            desc = m_SvcMgr.GeneratePropertyDescription("osd_1:0.foregroundcolor");
            desc.Value = uint.MaxValue;
            props.Add(desc);
            desc = m_SvcMgr.GeneratePropertyDescription("osd_1:0.backgroundcolor");
            desc.Value = 255u;
            props.Add(desc);
            desc = m_SvcMgr.GeneratePropertyDescription("osd_1:0.string1");
            desc.Value = "%n";
            props.Add(desc);
            desc = m_SvcMgr.GeneratePropertyDescription("osd_1:0.string1alignment");
            desc.Value = "top";
            props.Add(desc);
            desc = m_SvcMgr.GeneratePropertyDescription("osd_1:0.string1offset");
            desc.Value = "0,0";
            props.Add(desc);
            desc = m_SvcMgr.GeneratePropertyDescription("osd_1:0.string2");
            desc.Value = "";
            props.Add(desc);
            desc = m_SvcMgr.GeneratePropertyDescription("osd_1:0.string3");
            desc.Value = "";
            props.Add(desc);
            desc = m_SvcMgr.GeneratePropertyDescription("osd_1:0.string4");
            desc.Value = "";
            props.Add(desc);
        }

        protected static string CleanUpJson(string str)
        {
            // Each brace is doubled, which is the escape composite formatting such as
            // string.Format expects, and escaped quotes are unescaped. For example, {"a":\"x\"}
            // becomes {{"a":"x"}}.
            return str.Replace("{", "{{").Replace("}", "}}").Replace("\\\"", "\"");
        }

        protected static string RemoveCredentialsFromRtspUrl(string str)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            const string regexStr = @"(rtsp://)([^/@\s:]+(:[^/@\s]*)?@)";
            Regex regex = new Regex(regexStr, RegexOptions.IgnoreCase);
            return regex.Replace(str, "rtsp://...:...@");
        }

        protected static bool IsSuccessStatusCode(HttpStatusCode statusCode)
        {
            // The range is inclusive on both ends: 200 and 204 count as success, while 199 and 301
            // do not.
            return (int)statusCode >= 200 && (int)statusCode <= 299;
        }
    }
}
