/*
 * Manages one local proxy process for a cloud device. Initialize checks the install folders,
 * records the device and video settings and reserves three ports. StartDeviceProxyAsync launches
 * Loader.4.exe with those ports and the device's MAC and id, then a background thread polls the
 * proxy's local HTTP endpoint until it accepts the app key, and StopDeviceProxy halts that thread
 * and kills the process. Ports come either from the caller, re-checked for availability, or from
 * the shared PortManager counter, and the outcome is reported through a DeviceProxyConnectionInfo.
 * A static lock makes port allocation take turns across all instances.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;

namespace Ion.BranoZo.Client
{
    public class DeviceProxy
    {
        /// <summary>
        /// Holds Start or Stop as last requested by StartDeviceProxyAsync, StopDeviceProxy or the
        /// RunningMode setter; it does not track whether the process is actually alive, which
        /// RunningState reports.
        /// </summary>
        private DeviceRunningMode m_DeviceRunningMode = DeviceRunningMode.Stop;

        /// <summary>
        /// Seeds the shared connection info with the handler's organization id and the Unknown
        /// state; DeviceId and the ports stay unset until Initialize or a start call fills them.
        /// </summary>
        public DeviceProxy(HttpHandler httpHandler)
        {
            m_HttpHandler = httpHandler;
            m_DeviceProxyConnectionInfo = new DeviceProxyConnectionInfo();
            m_DeviceProxyConnectionInfo.OrganizationId = m_HttpHandler.OrganizationId;
            m_DeviceProxyConnectionInfo.ConnectionInfoState = DeviceProxyConnectionInfoState.Unknown;
        }

        /// <summary>
        /// Returns true only when the base folder and ionapp\bin\Loader.4.exe exist and ports could
        /// be reserved; on true it also makes sure a per-device data folder exists. Any exception
        /// is swallowed and reported as false.
        /// </summary>
        public Boolean Initialize(CloudDeviceInformationV1 deviceInfo,
            CloudVideoConfigurationV1 videoConfig,
            DeviceProxyConnectionPorts connectionPorts,
            String deviceProxyBasePath)
        {
            // UpdateDeviceConnectionInfo locks the same static object again; this is allowed
            // because Monitor locks are reentrant on the owning thread.
            lock(s_LockObject)
            {
                // Set before the checks so the connection info names the device even when
                // Initialize returns false.
                m_DeviceProxyConnectionInfo.DeviceId = deviceInfo.Id;

                try
                {
                    if(!Directory.Exists(deviceProxyBasePath))
                    {
                        return (false);
                    }

                    m_DeviceProxyPath = deviceProxyBasePath;
                    // Path.Combine appends these segments as written, backslash separators
                    // included.
                    m_DeviceProxyConfigurationPath = Path.Combine(deviceProxyBasePath, "ionapp\\config");
                    m_DeviceProxyBinPath = Path.Combine(deviceProxyBasePath, "ionapp\\bin");
                    m_DeviceProxyAppPath = Path.Combine(m_DeviceProxyBinPath, "Loader.4.exe");

                    if(!File.Exists(m_DeviceProxyAppPath))
                    {
                        return (false);
                    }

                    m_DeviceInfo = deviceInfo;
                    m_VideoConfiguration = videoConfig;

                    // The organization id now comes from the device record, replacing the value
                    // copied from the HttpHandler in the constructor.
                    m_DeviceProxyConnectionInfo.OrganizationId = m_DeviceInfo.OrganizationId;
                    m_DeviceProxyConnectionInfo.DeviceId = m_DeviceInfo.Id;

                    // A null connectionPorts lets the port logic pick ports itself; explicit ports
                    // fail unless all three are nonzero and free.
                    DeviceProxyConnectionPortsState ports = UpdateDeviceConnectionInfo(connectionPorts);
                    if(ports == DeviceProxyConnectionPortsState.PortsAvailable)
                    {
                        // Each device gets its own folder under iondata, named by its id;
                        // CreateDirectory runs only when that folder is missing.
                        m_DeviceProxyDataPath = Path.Combine(deviceProxyBasePath, "iondata\\" + m_DeviceInfo.Id);

                        if(!Directory.Exists(m_DeviceProxyDataPath))
                        {
                            Directory.CreateDirectory(m_DeviceProxyDataPath);
                        }                   

                        return true;
                    }
                    else
                    {
                        // Records the reason for the port failure on the shared info, so
                        // ConnectionInfo shows it after a false return.
                        UpdateConnectionInfoState(ports, m_DeviceProxyConnectionInfo);
                    }
                }
                catch {}
            }

            return (false);
        }

        /// <summary>
        /// Returns the live shared instance, not a clone, so it reflects later port and state
        /// changes.
        /// </summary>
        public DeviceProxyConnectionInfo ConnectionInfo
        {
            get
            {
                return (m_DeviceProxyConnectionInfo);
            }
        }

        public DeviceRunningMode RunningMode
        {
            get
            {
                return (m_DeviceRunningMode);
            }
            set
            {
                m_DeviceRunningMode = value;
            }
        }

        public CloudDeviceInformationV1 DeviceInfo
        {
            get
            {
                return (m_DeviceInfo);
            }

            set
            {
                m_DeviceInfo = value;
            }
        }

        public CloudVideoConfigurationV1 VideoConfiguration
        {
            get
            {
                return (m_VideoConfiguration);
            }

            set
            {
                m_VideoConfiguration = value;
            }
        }

        /// <summary>
        /// Running only while a started process object exists and HasExited is false; otherwise
        /// Stopped, whatever RunningMode says.
        /// </summary>
        public DeviceRunningState RunningState
        {
            get
            {
                DeviceRunningState state = DeviceRunningState.Stopped;

                if(m_DeviceProxyProcess != null)
                {
                    if(!m_DeviceProxyProcess.HasExited)
                    {
                        state = DeviceRunningState.Running;
                    }
                }

                return (state);
            }
        }

        /// <summary>
        /// Blocks on the async version; that method contains no real wait, so it finishes on the
        /// calling thread.
        /// </summary>
        public DeviceProxyConnectionInfo StartDeviceProxy(DeviceProxyConnectionPorts desiredConnectionPorts)
        {
            return (StartDeviceProxyAsync(desiredConnectionPorts).GetAwaiter().GetResult());
        }

        /// <summary>
        /// With no process held, reserves ports and launches the proxy; with one already held, it
        /// launches nothing and only reports whether the desired ports match the current ones.
        /// Every returned object is a clone or a new instance, so callers cannot change the shared
        /// info through it.
        /// </summary>
        public async Task<DeviceProxyConnectionInfo> StartDeviceProxyAsync(DeviceProxyConnectionPorts desiredConnectionPorts)
        {
            DeviceProxyConnectionInfo returnedDPCI;

            if(m_DeviceProxyProcess == null)
            {
                // Null desired ports reuse ports already stored (for example by Initialize) after
                // re-checking them, or allocate a new block if none are stored.
                DeviceProxyConnectionPortsState ports = UpdateDeviceConnectionInfo(desiredConnectionPorts);

                // The proxy runs as a windowless child in its bin folder with arguments such as
                // -http 8000 -ssl 8001 -rtsp 8002, followed by the quoted MAC with dashes turned
                // into colons and the quoted device id.
                if(ports == DeviceProxyConnectionPortsState.PortsAvailable)
                {

                    //  Use ProcessStartInfo class
                    m_DeviceProxyProcess = new Process
                    {
                        StartInfo = new ProcessStartInfo
                        {
                            UseShellExecute = false,
                            RedirectStandardError = false,
                            RedirectStandardOutput = false,
                            FileName = m_DeviceProxyAppPath,
                            Arguments =  string.Format("-http {0} -ssl {1} -rtsp {2} -mac {3} -id {4}",
                                                        m_DeviceProxyConnectionInfo.ConnectionPorts.HttpPort,
                                                        m_DeviceProxyConnectionInfo.ConnectionPorts.HttpsPort,
                                                        m_DeviceProxyConnectionInfo.ConnectionPorts.RtspPort,
                                                        QuoteArgument(m_DeviceInfo.DeviceMacAddress.Replace('-', ':')),
                                                        QuoteArgument(m_DeviceInfo.Id)),
                            CreateNoWindow = true,
                            WorkingDirectory = m_DeviceProxyBinPath
                        },
                        EnableRaisingEvents = true
                    };

                    try
                    {
                        // Start throws when the executable cannot be launched, which leads into
                        // the catch below.
                        m_DeviceProxyProcess.Start();
                        m_DeviceRunningMode = DeviceRunningMode.Start;

                        // Only one readiness poller runs at a time; the poller clears this field
                        // itself when it finishes.
                        if(m_InitializationThread == null)
                        {
                            m_InitializationThread = new Thread(InitializationThread);
                            m_InitializationThreadRunning = true;
                            m_InitializationThread.Start();
                        }

                        // The shared info keeps its own state; only the returned copy is marked
                        // DeviceRunning.
                        returnedDPCI = (DeviceProxyConnectionInfo)m_DeviceProxyConnectionInfo.Clone();
                        returnedDPCI.ConnectionInfoState = DeviceProxyConnectionInfoState.DeviceRunning;
                    }
                    catch
                    {
                        // A failed launch clears the process object so a later start can try
                        // again.
                        m_DeviceProxyProcess.Dispose();
                        m_DeviceProxyProcess = null;
                        returnedDPCI = new DeviceProxyConnectionInfo();
                        UpdateConnectionInfoState(ports, returnedDPCI);
                    }
                }
                else
                {
                    returnedDPCI = new DeviceProxyConnectionInfo();
                    UpdateConnectionInfoState(ports, returnedDPCI);
                }
            }
            else
            {
                // Nothing is restarted even when the desired ports differ; new ports take effect
                // only after StopDeviceProxy clears the process and a new start runs.
                if(desiredConnectionPorts != null)
                {
                    // If no ports were ever stored, each ?. yields null, so the comparison is
                    // false instead of throwing.
                    if( m_DeviceProxyConnectionInfo.ConnectionPorts?.HttpPort == desiredConnectionPorts.HttpPort &&
                        m_DeviceProxyConnectionInfo.ConnectionPorts?.HttpsPort == desiredConnectionPorts.HttpsPort &&
                        m_DeviceProxyConnectionInfo.ConnectionPorts?.RtspPort == desiredConnectionPorts.RtspPort)
                    {
                        returnedDPCI = (DeviceProxyConnectionInfo)m_DeviceProxyConnectionInfo.Clone();
                        returnedDPCI.ConnectionInfoState = DeviceProxyConnectionInfoState.DeviceAlreadyRunningWithSameDesiredPorts;
                    }
                    else
                    {
                        returnedDPCI = (DeviceProxyConnectionInfo)m_DeviceProxyConnectionInfo.Clone();
                        returnedDPCI.ConnectionInfoState = DeviceProxyConnectionInfoState.DeviceAlreadyRunningWithDifferentDesiredPorts;
                    }
                }
                else
                {
                    returnedDPCI = (DeviceProxyConnectionInfo)m_DeviceProxyConnectionInfo.Clone();
                    returnedDPCI.ConnectionInfoState = DeviceProxyConnectionInfoState.DeviceAlreadyRunning;
                }
            }

            await Task.FromResult(returnedDPCI);

            return(returnedDPCI);
        }

        /// <summary>
        /// Does nothing when no process is held. Otherwise it stops the poller, waiting up to 2
        /// seconds, then kills a still-running process and waits up to 5 seconds for it to exit.
        /// The finally always clears the process and sets the mode to Stop, so a later start
        /// launches a fresh one.
        /// </summary>
        public void StopDeviceProxy()
        {
            if(m_DeviceProxyProcess != null)
            {
                try
                {
                    if(m_InitializationThread != null)
                    {
                        // The poller tests this flag at the top of each pass, so it ends after its
                        // current request and sleep, about two seconds at most, which matches the
                        // join timeout.
                        m_InitializationThreadRunning = false;
                        m_InitializationThread.Join(2000);
                        m_InitializationThread = null;
                    }

                    if(!m_DeviceProxyProcess.HasExited)
                    {
                        m_DeviceProxyProcess.Kill();
                        m_DeviceProxyProcess.WaitForExit(5000);
                        m_DeviceProxyProcess.Dispose();
                    }
                }

                catch
                {}

                finally
                {
                    m_DeviceProxyProcess = null;
                    m_DeviceRunningMode = DeviceRunningMode.Stop;
                }
            }
        }

        /// <summary>
        /// Polls the proxy on loopback once a second, sending the HttpHandler's AppKey with the
        /// info's fixed credentials, until an HTTP 200 arrives or the running flag is cleared.
        /// Failures are swallowed and retried, including refused connections while the proxy is
        /// still starting and error statuses, for which GetResponse throws.
        /// </summary>
        private void InitializationThread()
        {
            while(m_InitializationThreadRunning)
            {
                try
                {
                    HttpWebRequest webRequest = WebRequest.CreateHttp(string.Format("http://127.0.0.1:{0}/services/security.ion?action=securitykey&key={1}", m_DeviceProxyConnectionInfo.ConnectionPorts.HttpPort, m_HttpHandler.AppKey));

                    webRequest.Method = "GET";
                    webRequest.Credentials = new NetworkCredential(m_DeviceProxyConnectionInfo.Username, m_DeviceProxyConnectionInfo.Password);
                    // The one-second timeout keeps each attempt short, so the stop flag is seen
                    // promptly.
                    webRequest.Timeout = 1000;

                    using(HttpWebResponse resp = webRequest.GetResponse() as HttpWebResponse)
                    {
                        if(resp.StatusCode == HttpStatusCode.OK)
                        {
                            // continue goes back to the loop test, which is now false, so no sleep
                            // follows a success.
                            m_InitializationThreadRunning = false;
                            continue;
                        }
                    }
                }
                catch {}

                Thread.Sleep(1000);
            }

            // Clearing the thread field lets a later start create a new poller.
            m_InitializationThreadRunning = false;
            m_InitializationThread = null;
        }

        /// <summary>
        /// Chooses the three ports and stores them in the shared info. Explicit ports must all be
        /// nonzero and must come back unchanged from Helpers.VerifyPortAvaibility; otherwise the
        /// call fails without touching the stored ports. With null input, stored ports are
        /// re-verified, and only when none are stored is a new block taken from PortManager.
        /// </summary>
        private DeviceProxyConnectionPortsState UpdateDeviceConnectionInfo(DeviceProxyConnectionPorts connectionPorts)
        {
            UInt16 NextHttpPort = 0;
            UInt16 NextHttpsPort = 0;
            UInt16 NextRtspPort = 0;

            if(connectionPorts != null)
            {
                // UInt16 cannot be negative, so this rejects a zero port.
                if(connectionPorts.HttpPort <= 0 || connectionPorts.HttpsPort <= 0 || connectionPorts.RtspPort <= 0)
                {
                    return (DeviceProxyConnectionPortsState.MissingPortsInformation);
                }

                NextHttpPort = Helpers.VerifyPortAvaibility(connectionPorts.HttpPort);
                NextHttpsPort = Helpers.VerifyPortAvaibility(connectionPorts.HttpsPort);
                NextRtspPort = Helpers.VerifyPortAvaibility(connectionPorts.RtspPort);

                // A different value from the check counts as the requested port being taken; all
                // three ports must match.
                if(NextHttpPort != connectionPorts.HttpPort ||
                    NextHttpsPort != connectionPorts.HttpsPort ||
                    NextRtspPort != connectionPorts.RtspPort)
                {
                    return (DeviceProxyConnectionPortsState.PortsNotAvailable);
                }

                if(m_DeviceProxyConnectionInfo.ConnectionPorts == null)
                {
                    m_DeviceProxyConnectionInfo.ConnectionPorts = new DeviceProxyConnectionPorts();
                }

                m_DeviceProxyConnectionInfo.ConnectionPorts.HttpPort = connectionPorts.HttpPort;
                m_DeviceProxyConnectionInfo.ConnectionPorts.HttpsPort = connectionPorts.HttpsPort;
                m_DeviceProxyConnectionInfo.ConnectionPorts.RtspPort = connectionPorts.RtspPort;

                return (DeviceProxyConnectionPortsState.PortsAvailable);
            }
            else
            {
                if(m_DeviceProxyConnectionInfo.ConnectionPorts != null)
                {
                    NextHttpPort = Helpers.VerifyPortAvaibility(m_DeviceProxyConnectionInfo.ConnectionPorts.HttpPort);
                    NextHttpsPort = Helpers.VerifyPortAvaibility(m_DeviceProxyConnectionInfo.ConnectionPorts.HttpsPort);
                    NextRtspPort = Helpers.VerifyPortAvaibility(m_DeviceProxyConnectionInfo.ConnectionPorts.RtspPort);

                    if(NextHttpPort != m_DeviceProxyConnectionInfo.ConnectionPorts.HttpPort ||
                        NextHttpsPort != m_DeviceProxyConnectionInfo.ConnectionPorts.HttpsPort ||
                        NextRtspPort != m_DeviceProxyConnectionInfo.ConnectionPorts.RtspPort)
                    {
                        return (DeviceProxyConnectionPortsState.PortsNotAvailable);
                    }

                    return DeviceProxyConnectionPortsState.PortsAvailable;
                }
            
                // Reading and advancing PortManager.NextPort under the static lock keeps two
                // proxies from receiving the same block.
                lock(s_LockObject)
                {
                    UInt16 NextBasePort = PortManager.GetInstance().NextPort;

                    // Each port is searched from the one after the previous result, so a busy port
                    // pushes the later ones up. With NextPort 8000 and each candidate returned
                    // unchanged, this gives 8000, 8001 and 8002 and leaves NextPort at 8003.
                    NextHttpPort = Helpers.VerifyPortAvaibility(NextBasePort);
                    NextHttpsPort = Helpers.VerifyPortAvaibility((UInt16)(NextHttpPort+1));
                    NextRtspPort = Helpers.VerifyPortAvaibility((UInt16)(NextHttpsPort+1));

                    if(NextBasePort <= UInt16.MaxValue)
                    {
                        m_DeviceProxyConnectionInfo.ConnectionPorts = new DeviceProxyConnectionPorts {HttpPort = NextHttpPort, HttpsPort = NextHttpsPort, RtspPort = NextRtspPort};
                        PortManager.GetInstance().NextPort = (UInt16)(NextRtspPort+1);

                        return DeviceProxyConnectionPortsState.PortsAvailable;
                    }

                    return (DeviceProxyConnectionPortsState.NoMoreAvailablePorts);
                }
            }
        }

        /// <summary>
        /// Maps a failed port outcome to the matching state on the given info; PortsAvailable, not
        /// being a failure, falls to Unknown.
        /// </summary>
        private void UpdateConnectionInfoState(DeviceProxyConnectionPortsState state, DeviceProxyConnectionInfo connectionInfo)
        {
            switch(state)
            {
                case DeviceProxyConnectionPortsState.PortsNotAvailable:
                    connectionInfo.ConnectionInfoState = DeviceProxyConnectionInfoState.PortsNotAvailable;
                    break;
                
                case DeviceProxyConnectionPortsState.MissingPortsInformation:
                    connectionInfo.ConnectionInfoState = DeviceProxyConnectionInfoState.MissingPortsInformation;
                    break;
                
                case DeviceProxyConnectionPortsState.NoMoreAvailablePorts:
                    connectionInfo.ConnectionInfoState = DeviceProxyConnectionInfoState.NoMoreAvailablePorts;
                    break;

                default:
                    connectionInfo.ConnectionInfoState = DeviceProxyConnectionInfoState.Unknown;
                    break;
            }

            return;
        }

        /// <summary>
        /// Wraps a value in double quotes for the command line. A quote becomes an escaped quote
        /// and any backslashes before it are doubled, so a"b becomes "a\"b". Trailing backslashes
        /// are doubled so they do not escape the closing quote, so dir\ becomes "dir\\". Null gives
        /// an empty quoted argument.
        /// </summary>
        private static String QuoteArgument(String value)
        {
            if(value == null)
            {
                return ("\"\"");
            }

            String escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");

            return ("\"" + escaped + "\"");
        }

        /// <summary>
        /// Install root as passed to Initialize.
        /// </summary>
        private String m_DeviceProxyPath;
        private String m_DeviceProxyConfigurationPath;
        private String m_DeviceProxyDataPath;
        private String m_DeviceProxyBinPath;
        /// <summary>
        /// Full path of Loader.4.exe, which StartDeviceProxyAsync launches, so Initialize must run
        /// before a start.
        /// </summary>
        private String m_DeviceProxyAppPath;
        private CloudDeviceInformationV1 m_DeviceInfo;
        private CloudVideoConfigurationV1 m_VideoConfiguration;
        private HttpHandler m_HttpHandler;
        private Process m_DeviceProxyProcess;
        /// <summary>
        /// The one connection info this proxy owns and updates; start calls hand out clones, while
        /// ConnectionInfo exposes the instance itself.
        /// </summary>
        private DeviceProxyConnectionInfo m_DeviceProxyConnectionInfo;
        private Thread m_InitializationThread;
        /// <summary>
        /// Loop flag for the poller: set true before the poller starts, and cleared by
        /// StopDeviceProxy or by the poller on success.
        /// </summary>
        private Boolean m_InitializationThreadRunning;
        /// <summary>
        /// Static, so every DeviceProxy instance shares it.
        /// </summary>
        private static object s_LockObject = new object();
    }
}
