// Stand-in for the modified websocket-sharp library: the WebSocket services of the process.
using System;
using System.Collections.Generic;

namespace WebSocketSharp.Server
{
    /// <summary>
    /// The WebSocket services of the process by path, to which the web server hands the
    /// connections it upgrades.
    /// </summary>
    public class WebSocketServiceManager
    {
        private static readonly WebSocketServiceManager s_Instance = new WebSocketServiceManager();

        private readonly Dictionary<string, WebSocketServiceHost> m_Hosts = new Dictionary<string, WebSocketServiceHost>(StringComparer.OrdinalIgnoreCase);
        private bool m_Started;

        private WebSocketServiceManager()
        {
        }

        public static WebSocketServiceManager GetInstance()
        {
            return s_Instance;
        }

        /// <summary>
        /// Serves the path with the service TBehavior; a service already on the path is kept.
        /// </summary>
        public void Add<TBehavior>(string path) where TBehavior : WebSocketBehavior, new()
        {
            path = Normalize(path);
            lock (m_Hosts)
            {
                if (m_Hosts.ContainsKey(path))
                {
                    return;
                }
                WebSocketServiceHost host = new WebSocketServiceHost(path, () => new TBehavior());
                m_Hosts[path] = host;
                if (m_Started)
                {
                    host.Start();
                }
            }
        }

        public bool RemoveService(string path)
        {
            WebSocketServiceHost host;
            lock (m_Hosts)
            {
                path = Normalize(path);
                if (!m_Hosts.TryGetValue(path, out host))
                {
                    return false;
                }
                m_Hosts.Remove(path);
            }
            host.Stop(new CloseEventArgs(1001, string.Empty), true, false);
            return true;
        }

        /// <summary>
        /// Starts taking connections.
        /// </summary>
        public void Start()
        {
            lock (m_Hosts)
            {
                m_Started = true;
                foreach (WebSocketServiceHost host in m_Hosts.Values)
                {
                    host.Start();
                }
            }
        }

        /// <summary>
        /// Stops taking connections and closes those served.
        /// </summary>
        public void Stop(CloseEventArgs e, bool send, bool receive)
        {
            List<WebSocketServiceHost> hosts;
            lock (m_Hosts)
            {
                m_Started = false;
                hosts = new List<WebSocketServiceHost>(m_Hosts.Values);
            }
            foreach (WebSocketServiceHost host in hosts)
            {
                host.Stop(e, send, receive);
            }
        }

        /// <summary>
        /// The host of the service on the path (without query).
        /// </summary>
        public bool InternalTryGetServiceHost(string path, out WebSocketServiceHost host)
        {
            lock (m_Hosts)
            {
                return m_Hosts.TryGetValue(Normalize(path), out host);
            }
        }

        private static string Normalize(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "/";
            }
            path = Uri.UnescapeDataString(path);
            return path.Length > 1 ? path.TrimEnd('/') : path;
        }
    }
}
