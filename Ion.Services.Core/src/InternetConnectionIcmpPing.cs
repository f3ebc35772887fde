/*
 * Watches whether a network interface can reach a given Internet address by pinging it over ICMP
 * on a pooled worker thread. Start records the target, clears the stop flag and launches
 * PingThread, and Stop sets that flag and waits for the thread to finish. While the interface is
 * up and has a usable IPv4 address, PingThread runs ping sessions through IonPinger.PingHost,
 * which feeds each result to OnPingUpdate. OnPingUpdate counts consecutive replies and failures
 * and flips IsConnected when either run reaches the threshold, raising InternetConnectionChanged
 * on a separate task. The stop flag is shared by the thread loop and the callback.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Ion.Framework;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using System.Threading;


namespace Ion.Services.Core
{
    public class InternetConnectionIcmpPing : IDisposable
    {
        private static ILogger ms_Logger = IonLogger.GetInstance();

        /// <summary>
        /// Read by both the PingThread loop and OnPingUpdate, so setting it ends the current ping
        /// session as well as the outer loop.
        /// </summary>
        private bool m_StopRequested = false;
        private string m_InternetAddress;
        private int m_PingAliveCount;
        private int m_PingDeadCount;

        public event InternetConnectionChanged InternetConnectionChanged;

        /// <summary>
        /// -1 means no ping thread is running; Start and Stop both test against this value.
        /// </summary>
        private int m_ThreadId = -1;

        private readonly IThreadManager m_ThreadManager = ThreadManager.GetInstance();

        private readonly int m_PingTimeout = 1000; //ms
        /// <summary>
        /// Two consecutive replies mark the link as connected, and two consecutive failures mark it
        /// as disconnected.
        /// </summary>
        private readonly int m_PingThreshold = 2;


        public InternetConnectionIcmpPing(INetworkInterface netInterface)
        {
            NetInterface = netInterface;
        }

        public void Dispose()
        {
            Stop();
        }

        public bool IsConnected
        {
            get;
            private set;
        } = false;


        public INetworkInterface NetInterface
        {
            get;
            private set;
        } = null;

        /// <summary>
        /// Returns the interface's own IPv4 address, the same value passed first to PingHost, not
        /// the Internet target.
        /// </summary>
        public string PingEndpoint
        {
            get
            {
                return NetInterface.IPv4Address;
            }
        }

        /// <summary>
        /// Start ping process.
        /// </summary>
        /// <param name="internetAddress">Internet Address</param>
        public void Start(string internetAddress)
        {
            // An empty string is rejected with the same exception as null.
            if (string.IsNullOrEmpty(internetAddress))
            {
                throw new ArgumentNullException("internetAddress");
            }

            // A running thread is stopped first, which resets m_ThreadId to -1, so the block below
            // always starts a fresh thread.
            if (m_ThreadId != -1)
                Stop();

            ms_Logger.Log(TraceModule.kInterface, TraceLevel.kWarning, string.Format("InternetConnectionIcmpPing - Ping.Start: {0} - NetInterface: {1} : {2}, IsConnected: {3}", NetInterface.IPv4Address, NetInterface.InterfaceName, NetInterface.IPv4Address, NetInterface.IsConnected));

            if (m_ThreadId == -1)
            {
                m_InternetAddress = internetAddress;
                m_StopRequested = false;

                m_ThreadId = m_ThreadManager.GetPoolThread(ThreadManager.GetInstance().SystemThreadPoolId, "PingThread", new ThreadStart(PingThread), true, null /*handler*/);
            }
        }

        /// <summary>
        /// Stop ping process.
        /// </summary>
        public void Stop()
        {
            ms_Logger.Log(TraceModule.kInterface, TraceLevel.kWarning, string.Format("InternetConnectionIcmpPing - Ping.Stop: {0} - NetInterface: {1} : {2}, IsConnected: {3}", NetInterface.IPv4Address, NetInterface.InterfaceName, NetInterface.IPv4Address, NetInterface.IsConnected));

            if (m_ThreadId != -1)
            {
                // With the 1000 ms ping timeout this is 5 × 1000 + 500 = 5500 ms allowed for the
                // thread to exit.
                int stopTimeout = (m_PingTimeout * 5) + 500;

                m_StopRequested = true;
                m_ThreadManager.StopThread(m_ThreadId, stopTimeout);
                m_ThreadId = -1;
            }
        }

        public void Restart()
        {
            // Reuses the address from the last Start; if Start was never called, this is null and
            // Start throws.
            Start(m_InternetAddress);
        }

        #region Private methods
        private void PingThread()
        {
            bool needToStop = false;
            try
            {
                while (!m_StopRequested)
                {
                    if (NetInterface.Enabled && NetInterface.IsConnected && NetInterface.IPv4Address != string.Empty && NetInterface.IPv4Address != "0.0.0.0")
                    {
                        ms_Logger.Log(TraceModule.kInterface, TraceLevel.kVerbose, "InternetConnectionIcmpPing - PingHost  " + NetInterface.InterfaceName + " : " + NetInterface.IPv4Address + ", " + string.Format("Enabled: {0}, Connected: {1} - starting...", NetInterface.Enabled, NetInterface.IsConnected));

                        // Counters restart for each session, so a new session needs two fresh
                        // replies or failures before it reports a change.
                        m_PingAliveCount = 0;
                        m_PingDeadCount = 0;

                        IonPinger.PingHost(NetInterface.IPv4Address, m_InternetAddress, -1, m_PingTimeout, OnPingUpdate, ref needToStop);

                        ms_Logger.Log(TraceModule.kInterface, TraceLevel.kVerbose, "InternetConnectionIcmpPing - PingHost stopped " + NetInterface.InterfaceName + " : " + NetInterface.IPv4Address);
                    }

                    if (!m_StopRequested)
                        Thread.Sleep(1000); // ping wait
                }

                ms_Logger.Log(TraceModule.kInterface, TraceLevel.kVerbose, "InternetConnectionIcmpPing - Ping " + NetInterface.IPv4Address + " stopped.");
            }
            catch (Exception e)
            {
                ms_Logger.Log(TraceModule.kInterface, TraceLevel.kException, ("InternetConnectionIcmpPing - Ping thread (" + NetInterface.IPv4Address + ") encountered an exception:"));
                ms_Logger.Log(TraceModule.kInterface, TraceLevel.kException, (e.ToString()));
            }

            // Reached on normal exit and after an exception; IsConnected is cleared, but no event
            // is raised here.
            IsConnected = false;
            ms_Logger.Log(TraceModule.kInterface, TraceLevel.kVerbose, "InternetConnectionIcmpPing - " + NetInterface.IPv4Address + " - IsConnected = false");
        }

        #endregion

        #region Update handling
        /// <summary>
        /// Its return value goes back to PingHost and is true only while no stop has been
        /// requested.
        /// </summary>
        bool OnPingUpdate(string update, bool alive, bool fatal)
        {
            // Skip pinging messages
            if (update.StartsWith("Pinging"))
                return true;

            // Get old connection status
            bool oldConnectedStatus = IsConnected;


            // Count ping response
            if (alive)
            {
                m_PingAliveCount++;
                m_PingDeadCount = 0;

                // The check is for equality, so the event fires once per run. For example, reply,
                // reply fires true; a third reply does not; but reply, reply, fail, reply, reply
                // fires true a second time.
                if (m_PingAliveCount == m_PingThreshold)
                {
                    IsConnected = true;
                    // Handlers run on a task so they do not block the ping thread.
                    Task.Run(() => InternetConnectionChanged?.Invoke(NetInterface, IsConnected));
                    ms_Logger.Log(TraceModule.kInterface, TraceLevel.kVerbose, "InternetConnectionIcmpPing - " + NetInterface.InterfaceName + ":" + NetInterface.IPv4Address + " - Is connected to Internet = true");
                }
            }
            else
            {
                m_PingAliveCount = 0;
                m_PingDeadCount++;
                
                if (m_PingDeadCount == m_PingThreshold)
                {
                    IsConnected = false;
                    Task.Run(() => InternetConnectionChanged?.Invoke(NetInterface, IsConnected));
                    ms_Logger.Log(TraceModule.kInterface, TraceLevel.kVerbose, "InternetConnectionIcmpPing - " + NetInterface.IPv4Address + " - IsConnected = false");
                }
            }

            // Log wifi status
            if (NetInterface.InterfaceType == NetworkInterfaceType.Wireless80211 && oldConnectedStatus != IsConnected)
            {
                ms_Logger.Log(TraceModule.kInterface, TraceLevel.kVerbose, $"InternetConnectionIcmpPing - {NetInterface.InterfaceName}:{NetInterface.IPv4Address} - alive: {alive}, fatal: {fatal}, update: {update}, alive count: {m_PingAliveCount}, is Internet connected: {IsConnected} ");
            }

            return (!m_StopRequested);
        }
        #endregion
    }
}
