using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Xml;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.IonmDns;

namespace Ion.Framework.UnitDiscovery
{
    /// <summary>
    /// Combines three discovery paths: unicast HTTP polling of a fixed address list, mDNS browsing,
    /// and protocol plugins. All of them report through OnUnitDiscovery, with duplicates removed by
    /// IP address.
    /// </summary>
    public class UnitDiscovery : IServiceListener, IServiceTypeListener
    {
        #region Constants


        // Default discovery timeout in milliseconds
        private const int c_DefaultDiscoveryTimeout = 2000;

        // Default discovery refresh timeout in milliseconds
        private const int c_DefaultDiscoveryRefreshTimeout = 30000;

        // Maximum number of concurrent connections allowed
        private const int c_DefaultMaxConnections = 10;

        private const string c_AltetixServiceType = "_altetix-media._tcp";

        #endregion

        #region Members

        private UnitDiscoveryProtocol m_DiscoveryProto;

        // Unicast discovery IP address list
        private List<IPAddress> m_IpAddressList;

        // Unicast discovery port
        private ushort m_Port;

        // Unicast discovery timeout in milliseconds
        private int m_DiscoveryTimeout = c_DefaultDiscoveryTimeout;

        // Unicast discovery refresh timeout in milliseconds
        private int m_DiscoveryRefreshTimeout = c_DefaultDiscoveryRefreshTimeout;

        // Maximum number of concurrent connections allowed
        private int m_MaxConnections = c_DefaultMaxConnections;

        // Multicast discovery domain
        private string m_DiscoveryDomain = string.Empty;

        // Multicast discovery interface
        private IPAddress m_DiscoveryInterface = IPAddress.Any;

        // Thread management
        IThreadManager m_ThreadMgr = ThreadManager.GetInstance();

        // Thread locks
        private object m_DiscoveryLock = new object();

        // Logger reference
        private ILogger m_Logger;

        // Dns service reference
        private mDNS m_Dns = null;

        // Unicast discovery thread Id
        private int m_UnicastDiscoveryThreadId = -1;

        // Unicast discovery stop request flag
        private bool m_DiscoveryStopRequested = false;

        // Number of unicast discovery connection attempt
        private int m_UnicastConnectionCount = 0;

        // List of discovered device
        private List<string> m_DiscoveredUnitList = new List<string>();

        // Discovery Protocol Instances
        private static Dictionary<UnitDiscoveryProtocol, IDeviceDiscovery> s_DiscoveryProtocol = new Dictionary<UnitDiscoveryProtocol, IDeviceDiscovery>();

        #endregion  

        #region Events

        public delegate void UnitDiscoveryHandler(UnitDiscovery instance, IDeviceInformation unit);
        public event UnitDiscoveryHandler OnUnitDiscovery;

        /// <summary>
        /// Called from HTTP completion callbacks, mDNS listener callbacks and plugin events,
        /// possibly on different threads at once. The lock makes the check-and-add on the list
        /// atomic. The handler runs while the lock is held, so a slow handler delays every other
        /// report.
        /// </summary>
        private void OnUnitDiscovered(IDeviceInformation unit)
        {
            // With no subscriber the unit is not recorded, so a handler attached later still
            // receives it on its next report.
            if (OnUnitDiscovery != null)
            {
                try
                {
                    lock (m_DiscoveryLock)
                    {
                        // Create the discovered unit string
                        string discoveredUnit = unit.IpAddress.ToString();

                        // Check if this unit hasn't been discovered yet
                        if (!m_DiscoveredUnitList.Contains(discoveredUnit))
                        {
                            // Recorded before the event is raised, so the same IP is not raised
                            // again even if the handler throws.
                            m_DiscoveredUnitList.Add(discoveredUnit);

                            // Raise the unit discovered event
                            OnUnitDiscovery(this, unit);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This also catches a failure to build the key. An entry whose IpAddress is
                    // null ends here and is only logged.
                    m_Logger.Log(TraceModule.UnitDiscovery, "An exception was raised by a unit discovery delegate.", ex);
                }
            }
        }

        #endregion

        #region Constructors

        public UnitDiscovery()
        {
            m_Logger = IonLogger.GetInstance();

            var version = Environment.OSVersion;
            // Only logs a warning for these OS versions; the connection limit is not changed.
            if ((version.Version.Major == 5) || ((version.Version.Major == 6) && (version.Version.Minor == 0) && (version.Version.Build < 6002)))
            {
                m_Logger.Log(TraceModule.UnitDiscovery, TraceLevel.Error, "OS version '{0}' is known to cause unit discovery limitations (max connections = {1}).", version.VersionString, c_DefaultMaxConnections);
            }

        }

        #endregion

        #region Properties

        /// <summary>
        /// Discovery Protocol
        /// </summary>
        public UnitDiscoveryProtocol DiscoveryProtocol
        {
            set
            {
                m_DiscoveryProto = value;
            }
            get
            {
                return m_DiscoveryProto;
            }
        }

        /// <summary>
        /// List of IP addresses to be used for unicast discovery
        /// </summary>
        public List<IPAddress> UnicastDiscoveryAddressList
        {
            get
            {
                return m_IpAddressList;
            }
            set
            {
                lock (m_DiscoveryLock)
                {
                    m_IpAddressList = value;
                }
            }
        }

        /// <summary>
        /// Port on which the discovery control connection will be established
        /// </summary>
        public ushort UnicastDiscoveryPort
        {
            get
            {
                return m_Port;
            }
            set
            {
                m_Port = value;
            }
        }

        /// <summary>
        /// Maximum time to wait for unit response
        /// </summary>
        public int UnicastDiscoveryTimeout
        {
            get
            {
                return m_DiscoveryTimeout;
            }
            set
            {
                m_DiscoveryTimeout = value;
            }
        }

        /// <summary>
        /// Unit discovery refresh timeout
        /// </summary>
        public int UnicastDiscoveryRefreshTimeout
        {
            get
            {
                return m_DiscoveryRefreshTimeout;
            }
            set
            {
                m_DiscoveryRefreshTimeout = value;
            }
        }

        /// <summary>
        /// Maximum number for concurrent connection for each discovery session
        /// </summary>
        public int MaxConcurrentConnections
        {
            get
            {
                return m_MaxConnections;
            }
            set
            {
                m_MaxConnections = value;
            }
        }

        /// <summary>
        /// Supplied for the first time to discovery entry point
        /// </summary>
        public string MulticastDiscoveryDomain
        {
            set
            {
                m_DiscoveryDomain = value;
            }
            get
            {
                return m_DiscoveryDomain;
            }
        }

        /// <summary>
        /// Network interface to be used for multicast discovery
        /// </summary>
        public IPAddress MulticastDiscoveryInterface
        {
            set
            {
                m_DiscoveryInterface = value;
            }
            get
            {
                return m_DiscoveryInterface;
            }
        }
        #endregion

        #region Device Discovery

        /// <summary>
        /// Clears the duplicate list and then reuses the plugin instance cached in the static
        /// dictionary, which is shared by every UnitDiscovery in the process. Handlers are removed
        /// before they are added so that repeated calls do not subscribe twice.
        /// </summary>
        public void StartDiscoverDevices(UnitDiscoveryProtocol protocol, string filters, int timeout, UnitDiscoveryFlags flags = UnitDiscoveryFlags.None)
        {
            IDeviceDiscovery discovery = null;

            lock (m_DiscoveryLock)
            {
                // Clear list of discovered device
                m_DiscoveredUnitList.Clear();

                // Detect if discovery protocol has been already loaded
                if (!s_DiscoveryProtocol.TryGetValue(protocol, out discovery))
                {
                    // Load discovery protocol
                    discovery = LoadDiscoveryProtocol(protocol);
                    // When no plugin implements the protocol, nothing starts and no error is
                    // reported.
                    if (discovery == null)
                        return;
                }

                // Set device discovered
                discovery.DeviceDiscovered -= OnUnitDiscovered;
                discovery.DeviceDiscovered += OnUnitDiscovered;
                discovery.DeviceDiscoveryStopped -= DeviceDiscoveryStopped;
                discovery.DeviceDiscoveryStopped += DeviceDiscoveryStopped;
            }

            // Started outside the lock so that reports from plugin threads are not held up while
            // the plugin starts. Exceptions are swallowed, so the caller cannot tell whether
            // discovery began.
            try
            {
                // Start discovery
                discovery.StartDiscovery(filters, timeout, flags);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handlers stay attached after a stop, and the discovered list is kept until the next
        /// StartDiscoverDevices.
        /// </summary>
        public void StopDiscoverDevices(UnitDiscoveryProtocol protocol)
        {
            lock (m_DiscoveryLock)
            {
                IDeviceDiscovery discovery;

                // Detect if discovery protocol has been already loaded
                if (s_DiscoveryProtocol.TryGetValue(protocol, out discovery))
                {
                    // Stop discovery
                    discovery.StopDiscovery();
                }
            }
        }

        /// <summary>
        /// Returns null both when no plugin is found and when the plugin throws.
        /// </summary>
        public IDeviceInformation DiscoverDeviceCapabilities(UnitDiscoveryProtocol protocol, string username, string password, string host, int port, bool secured = false)
        {
            IDeviceDiscovery discovery = LoadDiscoveryProtocol(protocol);
            if (discovery == null)
                return null;

            // Discover device
            IDeviceInformation info = null;
            try
            {
                IonLogger.GetInstance().Log(TraceModule.UnitDiscovery, TraceLevel.Debug, "Starting an ONVIF device capabilities discovery session");
                info = discovery.GetCapabilities(host, port, username, password, secured);
            }
            catch
            {
            }

            return info;
        }

        /// <summary>
        /// Same contract as DiscoverDeviceCapabilities: null covers a missing plugin and a failed
        /// call.
        /// </summary>
        public IDeviceInformation DiscoverDeviceEncoderCapabilities(UnitDiscoveryProtocol protocol, string username, string password, string ipAddress, int port, string videoSourceToken)
        {
            IDeviceDiscovery discovery = LoadDiscoveryProtocol(protocol);
            IDeviceInformation info = null;

            if (discovery == null)
                return null;

            try
            {
                info = discovery.GetEncoderCapabilities(ipAddress, port, username, password, videoSourceToken);
            }
            catch
            {
            }

            return info;
        }

        private void DeviceDiscoveryStopped(UnitDiscoveryProtocol protocol)
        {
        }
        #endregion

        #region Unicast Discovery

        public void StartUnicastDiscovery()
        {
            if ((DiscoveryProtocol != UnitDiscoveryProtocol.HTTP) && (DiscoveryProtocol != UnitDiscoveryProtocol.HTTPS))
                throw new ArgumentException("Invalid unicast discovery protocol.");
            if (UnicastDiscoveryAddressList == null)
                throw new ArgumentNullException("Discovery IP address list cannot be null.");
            if (UnicastDiscoveryTimeout < 0)
                throw new ArgumentOutOfRangeException("Discovery timeout cannot be negative.");
            // The refresh must be at least the timeout so that a session normally expires before
            // its address comes due again. The defaults poll each address every 30000 ms and give
            // each attempt 2000 ms.
            if (UnicastDiscoveryRefreshTimeout < UnicastDiscoveryTimeout)
                throw new ArgumentOutOfRangeException("Discovery refresh timeout cannot be lower than the discovery timeout.");
            if (MaxConcurrentConnections < 1)
                throw new ArgumentOutOfRangeException("Discovery requires at least one connection.");
            // A thread id of -1 means no unicast thread is running.
            if (m_UnicastDiscoveryThreadId != -1)
                throw new Exception("Unicast discovery is already running.");

            lock (m_DiscoveryLock)
            {
                // Cleared before the thread is created, so a stop flag left by an earlier run does
                // not end the new thread at once.
                m_DiscoveryStopRequested = false;
                m_UnicastDiscoveryThreadId = m_ThreadMgr.CreateThread("Unit Discovery", new ThreadStart(this.UnicastDiscoveryThread));
            }
        }

        /// <summary>
        /// The properties are assigned before validation, so values rejected by
        /// StartUnicastDiscovery stay assigned after it throws.
        /// </summary>
        public void StartUnicastDiscovery(List<IPAddress> addressList, ushort port, UnitDiscoveryProtocol protocol)
        {
            // Assign parameters to class members
            UnicastDiscoveryAddressList = addressList;
            UnicastDiscoveryPort = port;
            DiscoveryProtocol = protocol;

            // Start discovery process
            StartUnicastDiscovery();
        }

        /// <summary>
        /// Same as the overload above: rejected values remain set after the exception.
        /// </summary>
        public void StartUnicastDiscovery(List<IPAddress> addressList, ushort port, UnitDiscoveryProtocol protocol, int timeout, int refreshTimeout, int maxConcurrentConnections)
        {
            // Assign parameters to class members
            UnicastDiscoveryAddressList = addressList;
            UnicastDiscoveryPort = port;
            DiscoveryProtocol = protocol;
            UnicastDiscoveryTimeout = timeout;
            UnicastDiscoveryRefreshTimeout = refreshTimeout;
            MaxConcurrentConnections = maxConcurrentConnections;

            // Start discovery process
            StartUnicastDiscovery();
        }

        /// <summary>
        /// The flag is set first so the loop can leave on its own. StopThread then waits up to 5000
        /// ms. Resetting the id lets StartUnicastDiscovery run again.
        /// </summary>
        public void StopUnicastDiscovery()
        {
            if (m_UnicastDiscoveryThreadId != -1)
            {
                lock (m_DiscoveryLock)
                {
                    m_DiscoveryStopRequested = true;
                    m_ThreadMgr.StopThread(m_UnicastDiscoveryThreadId, 5000);
                    m_UnicastDiscoveryThreadId = -1;
                }
            }
        }

        /// <summary>
        /// Builds a ring from a snapshot of the address list, and addressCount is fixed for the
        /// life of the thread. Changing UnicastDiscoveryAddressList later does not affect a running
        /// thread. An empty list leaves the thread idling in one-second sleeps until it is stopped.
        /// </summary>
        private void UnicastDiscoveryThread()
        {
            UnitDiscoveryAddress head = null;
            UnitDiscoveryAddress current = null;
            int addressCount;
            UnitDiscoveryAddress address;

            lock (m_DiscoveryLock)
            {
                // Store addresses in a linked list
                addressCount = m_IpAddressList.Count;

                foreach (IPAddress ipAddress in m_IpAddressList)
                {
                    // Detect linked list head entry
                    if (head == null)
                    {
                        head = new UnitDiscoveryAddress(ipAddress);
                        current = head;
                    }
                    else
                    {
                        // Create and append new node to list
                        current.Next = new UnitDiscoveryAddress(ipAddress);

                        // Set current to next node
                        current = current.Next;
                    }

                }

                // Loop linked list
                if (current != null)
                    current.Next = head;
            }

            // Start address from head of the linked list
            address = head;

            // Reset number of unicast discovery connection
            m_UnicastConnectionCount = 0;

            try
            {
                // Loop until a stop has been requested
                while (!m_DiscoveryStopRequested)
                {
                    try
                    {
                        // Walks exactly addressCount nodes, so address ends on the node it started
                        // from. Any session past its deadline is aborted and its connection slot
                        // freed.
                        lock (m_DiscoveryLock)
                        {
                            // Check each current discovery session
                            for (int c = 0; c < addressCount; c++)
                            {
                                // Detect if discovery timeout is reached
                                if ((address.DiscoveryClient != null) && (address.DiscoveryTimeout <= DateTime.Now))
                                {
                                    // Abort current discovery session
                                    AbortAsyncDiscoverUnit(address.DiscoveryClient);

                                    // Clear discovery client instance
                                    address.DiscoveryClient = null;

                                    // Update number of discovery connection
                                    m_UnicastConnectionCount--;
                                }

                                // Set address to next node
                                address = address.Next;
                            }
                        }

                        // Start with current address
                        UnitDiscoveryAddress nextAddress = null;

                        // Searches from the current node for the first address due for refresh and
                        // leaves address pointing at it, so the next pass starts there and the
                        // addresses are polled in turn. At most one session starts per pass; the
                        // one-second sleep happens only when none starts.
                        for (int c = 0; c < addressCount; c++)
                        {
                            // Check if this address needs to be refreshed
                            if (address.NextRefresh <= DateTime.Now)
                            {
                                nextAddress = address;
                                break;
                            }

                            // Set address to next node
                            address = address.Next;
                        }

                        // Detect if a discovery session can be started
                        if ((nextAddress != null) && (m_UnicastConnectionCount < MaxConcurrentConnections))
                        {
                            // The connection count drops only when a session times out, not when
                            // its response arrives, so each session holds a slot for the full
                            // UnicastDiscoveryTimeout. With the defaults of 10 connections and
                            // 2000 ms, at most 10 addresses are polled in any 2 s. At the limit
                            // the due address stays due and is picked again after the sleep. A
                            // session that fails to start takes no slot, but NextRefresh still
                            // advances, so that address waits a full refresh interval.
                            lock (m_DiscoveryLock)
                            {
                                // Detect if this address is already being discovered
                                if (nextAddress.DiscoveryClient != null)
                                {
                                    // Abort current discovery session
                                    AbortAsyncDiscoverUnit(nextAddress.DiscoveryClient);

                                    // Clear discovery client instance
                                    nextAddress.DiscoveryClient = null;

                                    // Update number of discovery connection
                                    m_UnicastConnectionCount--;
                                }

                                // Start discovering the Unit
                                nextAddress.DiscoveryClient = AsyncDiscoverUnit(nextAddress.IpAddress);

                                // Check if the discovery session was stared sucessfully
                                if (nextAddress.DiscoveryClient != null)
                                {
                                    // Configure and set time out for discovery session
                                    nextAddress.DiscoveryTimeout = DateTime.Now.AddMilliseconds(UnicastDiscoveryTimeout);

                                    // Update number of discovery connection
                                    m_UnicastConnectionCount++;
                                }

                                // Update last unit discovery time
                                nextAddress.LastRefresh = DateTime.Now;

                                // Compute next unit refresh time
                                nextAddress.NextRefresh = nextAddress.LastRefresh.AddMilliseconds(UnicastDiscoveryRefreshTimeout);
                            }
                        }
                        // No new discovery was stared this iteration, wait a bit
                        else
                        {
                            Thread.Sleep(1000);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged and the loop goes on, so one failing pass does not end polling.
                        m_Logger.Log(TraceModule.UnitDiscovery, ex);
                    }
                }
            }
            finally
            {
                // Abort remaining discovery session
                for (int c = 0; c < addressCount; c++)
                {
                    // Aborts whatever sessions are still open when the thread exits.
                    // AbortAsyncDiscoverUnit ignores null clients. The connection count is reset
                    // when the next thread starts.
                    AbortAsyncDiscoverUnit(address.DiscoveryClient);
                    address = address.Next;
                }
            }
        }
        
        /// <summary>
        /// Asynchronously discover an ION unit at the specified IP address by sending an HTTP request for the
        /// /services/system.ion?sel=discover resource.
        /// </summary>
        /// <param name="address">
        /// IP address of the ION unit to be discovered.
        /// </param>
        private HttpWebRequest AsyncDiscoverUnit(IPAddress address)
        {
            return AsyncDiscoverUnit(address, UnicastDiscoveryPort, DiscoveryProtocol);
        }

        /// <summary>
        /// Returns null when the request cannot be created or sent; callers treat null as "no
        /// session started". The request is passed as the async state so the callback can end it.
        /// </summary>
        private HttpWebRequest AsyncDiscoverUnit(IPAddress address, ushort port, UnitDiscoveryProtocol protocol)
        {
            HttpWebRequest request = null;

            try
            {
                // Detect which protocol to use
                string protocolName = (protocol == UnitDiscoveryProtocol.HTTPS) ? "https" : "http";

                // Create HTTP request
                request = WebRequest.Create(string.Format("{0}://{1}:{2}/services/system.ion?sel=discover", protocolName, address, port)) as HttpWebRequest;

                // Configure request headers
                request.Headers["Cache-Control"] = "no-cache";
                request.Headers["ionapiversion"] = "100";

                // Configure request parameters
                request.ProtocolVersion = new Version("1.1");
                // Each poll uses its own connection, which is closed after the response instead of
                // being pooled.
                request.KeepAlive = false;
                request.PreAuthenticate = false;

                // Assign a per-request callback function for certificate chain validation for SSL/HTTPS
                request.ServerCertificateValidationCallback = ValidateServerCertificate;

                // Send HTTP request
                request.BeginGetResponse(new AsyncCallback(this.AsyncDiscoverUnitComplete), request);
            }
            catch (Exception)
            {
                // Something went wrong with asynchronous HTTP communication,
                // but we need to notify calling entity that something failed
                request = null;
            }

            // Return HTTP request
            return request;
        }

        /// <summary>
        /// Complete an asynchronous discovery attempt on an ION unit.
        /// </summary>
        /// <param name="result">
        /// State data for completing an asynchronous discovery attempt.
        /// </param>
        private void AsyncDiscoverUnitComplete(IAsyncResult result)
        {
            // Runs on a thread-pool thread. Requests aborted on timeout or stop complete here with
            // a WebException. A non-OK status returns without reporting anything.
            try
            {
                // Retrieve HTTP response
                HttpWebResponse response = (result.AsyncState as HttpWebRequest).EndGetResponse(result) as HttpWebResponse;

                // Detect if response was sucessfully received
                if ((response == null) || (response.StatusCode != HttpStatusCode.OK))
                    return;

                // Create discovery entry
                AltetixUnitDiscoveryEntry unit = new AltetixUnitDiscoveryEntry();
                // These flags are set for every unit found over HTTP, whatever the response
                // contains.
                unit.DiscoveryState = UnitDiscoveryState.Online;
                unit.DiscoveryProtocols = UnitDiscoveryProtocol.ALTETIX | UnitDiscoveryProtocol.OnVif;
                unit.DeviceProtocols = DeviceProtocol.ALTETIX | DeviceProtocol.OnVif | DeviceProtocol.PSIA | DeviceProtocol.Lantedor;
                
                // Create XML document instance and remove XML resolver since it requires WRITE access to program files directory,
                // which might not available on all systems - this prevents an exception from being raised in GetResponseStream.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;

                using (Stream responseStream = response.GetResponseStream())
                {
                    if ((responseStream == null) || (!responseStream.CanRead))
                        return;

                    using (StreamReader responseReader = new StreamReader(responseStream))
                    {
                        // Reload response into XML document parser
                        xmlDoc.LoadXml(responseReader.ReadToEnd());
                    }
                }

                // Parse each unit parameters
                foreach (XmlNode node in xmlDoc.SelectNodes("ionrsp/system.ion/discover/param"))
                {
                    // A param without a name attribute, or a value that fails to parse, throws
                    // into the generic catch and drops the whole unit, not just that field.
                    // Unknown names are ignored. Convert.ToBoolean accepts only "True" or "False"
                    // in any case, so "1" fails here, unlike the mDNS path. Convert.ToUInt16
                    // throws for values above 65535.
                    switch (node.Attributes["name"].Value.ToString())
                    {
                        case "company":
                            unit.Company = node.InnerText;
                            break;
                        case "productcategory":
                            unit.ProductCategory = node.InnerText;
                            break;
                        case "producttype":
                            unit.ProductType = node.InnerText;
                            break;
                        case "model":
                            unit.Model = node.InnerText;
                            break;
                        case "firmwareversion":
                            unit.FirmwareVersion = node.InnerText;
                            break;
                        case "serialnum":
                            unit.SerialNumber = node.InnerText;
                            break;
                        case "macaddress":
                            unit.MacAddress = node.InnerText;
                            break;
                        case "ipaddressv4":
                            // The reported address comes from the response body, not from the
                            // address that was polled, and it is the key used to remove
                            // duplicates.
                            unit.IpAddress = IPAddress.Parse(node.InnerText);
                            break;
                        case "dhcpv4enabled":
                            unit.IsDhcp = Convert.ToBoolean(node.InnerText);
                            break;
                        case "ionapiport":
                            unit.IonApiPort = Convert.ToUInt16(node.InnerText);
                            break;
                        case "ionapisecureport":
                            unit.IonApiSecurePort = Convert.ToUInt16(node.InnerText);
                            break;
                        case "videoinput.count":
                            unit.NbVideoInputs = Convert.ToUInt32(node.InnerText);
                            break;
                        case "videooutput.count":
                            unit.NbVideoOutputs = Convert.ToUInt32(node.InnerText);
                            break;
                        case "audioinput.count":
                            unit.NbAudioInputs = Convert.ToUInt32(node.InnerText);
                            break;
                        case "audiooutput.count":
                            unit.NbAudioOutputs = Convert.ToUInt32(node.InnerText);
                            break;
                        case "inputpin.count":
                            unit.NbInputPins = Convert.ToUInt32(node.InnerText);
                            break;
                        case "outputrelay.count":
                            unit.NbOutputRelays = Convert.ToUInt32(node.InnerText);
                            break;
                        case "pwmoutput.count":
                            unit.NbPwmOutput = Convert.ToUInt32(node.InnerText);
                            break;
                        case "serialport.count":
                            unit.NbSerialPorts = Convert.ToUInt32(node.InnerText);
                            break;
                    }
                }

                // Notify that a Unit was discovered
                OnUnitDiscovered(unit);
            }
            catch (WebException)
            {
                // Aborted or failed requests raise a web exception, which is expected
            }
            catch (Exception)
            {
                // Do not notify of unit discovery
            }
        }

        /// <summary>
        /// Abort an asynchronous discovery attempt on an ION unit.
        /// </summary>
        /// <param name="request">
        /// HTTP request.
        /// </param>
        private void AbortAsyncDiscoverUnit(HttpWebRequest request)
        {
            try
            {
                if (request != null)
                    request.Abort(); 
            }
            catch
            {

            }
        }
        #endregion

        #region Multicast Discovery

        /// <summary>
        /// A non-null m_Dns means multicast discovery is running.
        /// </summary>
        public void StartMulticastDiscovery()
        {
            if (DiscoveryProtocol != UnitDiscoveryProtocol.MDNS)
                throw new ArgumentException("Invalid multicast discovery protocol.");
            if (m_Dns != null)
                throw new Exception("Multicast discovery is already running.");

            try
            {
                m_Dns = mDNS.Create(m_DiscoveryInterface, m_DiscoveryInterface.Equals(IPAddress.Any));

                string domainName;

                if (!string.IsNullOrEmpty(MulticastDiscoveryDomain))
                {
                    // With domain "lab" the name is the service type followed by ".lab.local.";
                    // with no domain it is the service type followed by ".local.".
                    domainName = string.Format("{0}.{1}.local.", c_AltetixServiceType, MulticastDiscoveryDomain);
                }
                else
                {
                    domainName = string.Format("{0}.local.", c_AltetixServiceType);
                }

                // The listener is registered before the resolver starts, so resolver results have
                // a listener to reach.
                m_Dns.AddServiceListener(domainName, this);
                m_Dns.StartContinuousServiceResolver(domainName);
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.UnitDiscovery, ex);
                // Logged and then rethrown, so the caller still sees the failure.
                throw;
            }
        }
        
        public void StartMulticastDiscovery(IPAddress ifAddress, string domain, UnitDiscoveryProtocol protocol)
        {
            // Assign parameters to class members
            MulticastDiscoveryInterface = ifAddress;
            MulticastDiscoveryDomain = domain;
            DiscoveryProtocol = protocol;

            // Start discovery process
            StartMulticastDiscovery();
        }

        public void StopMulticastDiscovery()
        {
            try
            {
                if (m_Dns != null)
                {
                    lock (m_DiscoveryLock)
                    {
                        // Closed under the lock, and m_Dns is cleared only if Close succeeds,
                        // which is what allows a restart.
                        m_Dns.Close();
                        m_Dns = null;
                    }
                }
            }
            catch (Exception ex)
            {
                m_Logger.Log(TraceModule.UnitDiscovery, ex);
                throw;
            }
        }

        #region IServiceTypeListener Interface

        /// <summary>
        /// A new service type was detected
        /// </summary>
        /// <param name="args">The service type event arguments</param>
        public void ServiceTypeAdded(ServiceEventArgs args)
        {

        }

        #endregion

        #region IServiceListener Interface

        /// <summary>
        /// Service added
        /// </summary>
        /// <param name="args">The service event arguments</param>
        public void ServiceAdded(ServiceEventArgs args)
        {
            // Requests continuous service info, which is what later triggers ServiceResolved for
            // this instance.
            args.Dns.RequestContinuousServiceInfo(args.Type, args.Name);
        }

        /// <summary>
        /// Service resolved
        /// </summary>
        /// <param name="args">The service event arguments</param>
        public void ServiceResolved(ServiceEventArgs args)
        {
            // Ignore local interface
            if (args.Info.Address.ToString().StartsWith("127."))
                return;

            // OnUnitDiscovered takes the same lock again on this thread, which Monitor allows. Any
            // parse failure drops the unit silently.
            lock (m_DiscoveryLock)
            {
                try
                {
                    AltetixUnitDiscoveryEntry unit = new AltetixUnitDiscoveryEntry();
                    unit.DiscoveryState = UnitDiscoveryState.Online;
                    unit.IpAddress = args.Info.Address;

                    // The company defaults to the instance name up to the first '-', for example
                    // "abc-123" gives "abc". A "company" TXT key overrides it.
                    if (args.Name.Contains("-"))
                    {
                        unit.Company = args.Name.Substring(0, args.Name.IndexOf("-"));
                    }
                    
                    foreach (KeyValuePair<string, string> item in args.Info.Properties)
                    {
                        switch (item.Key)
                        {
                            case "company":
                                unit.Company = item.Value;
                                break;
                            case "type":
                                unit.ProductCategory = item.Value;
                                break;
                            case "pt":
                                unit.ProductType = item.Value;
                                break;
                            case "pn":
                                unit.Model = item.Value;
                                break;
                            case "fw":
                                unit.FirmwareVersion = item.Value;
                                break;
                            case "sn":
                                unit.SerialNumber = item.Value;
                                break;
                            case "mac":
                                // Colons become hyphens, so "00:11:22:33:44:55" is stored as
                                // "00-11-22-33-44-55".
                                unit.MacAddress = item.Value.Replace(':', '-');
                                break;
                            case "dhcp":
                                // Only the exact value "1" means DHCP; any other value is false.
                                unit.IsDhcp = item.Value == "1" ? true : false;
                                break;
                            case "ci":
                                unit.IonApiPort = Convert.ToUInt16(item.Value);
                                break;
                            case "cis":
                                unit.IonApiSecurePort = Convert.ToUInt16(item.Value);
                                break;
                            case "vi":
                                unit.NbVideoInputs = Convert.ToUInt32(item.Value);
                                break;
                            case "vo":
                                unit.NbVideoOutputs = Convert.ToUInt32(item.Value);
                                break;
                            case "ai":
                                unit.NbAudioInputs = Convert.ToUInt32(item.Value);
                                break;
                            case "ao":
                                unit.NbAudioOutputs = Convert.ToUInt32(item.Value);
                                break;
                            case "ip":
                                unit.NbInputPins = Convert.ToUInt32(item.Value);
                                break;
                            case "or":
                                unit.NbOutputRelays = Convert.ToUInt32(item.Value);
                                break;
                            case "sp":
                                unit.NbSerialPorts = Convert.ToUInt32(item.Value);
                                break;
                        }
                    }

                    // Notify that a Unit was discovered
                    OnUnitDiscovered(unit);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Service removed
        /// </summary>
        /// <param name="args">The service event arguments</param>
        public void ServiceRemoved(ServiceEventArgs args)
        {
        }

        #endregion
        #endregion

        #region AsyncUnitManagement

        /// <summary>
        /// This changes UnicastDiscoveryTimeout for the whole instance, so it also affects a
        /// running unicast discovery.
        /// </summary>
        public void AsyncPingUnit(UnitDiscoveryEntry unit, Int32 timeout)
        {
            UnicastDiscoveryTimeout = timeout;
            AsyncPingUnit(unit);
        }

        /// <summary>
        /// The entry must be an AltetixUnitDiscoveryEntry, or the cast throws. The request always
        /// uses plain HTTP on IonApiPort. A response is reported through OnUnitDiscovered, so a
        /// unit already in the discovered list raises no event.
        /// </summary>
        public void AsyncPingUnit(UnitDiscoveryEntry unit)
        {
            // We default the port to IONAPI because UNIT X uses this channel.
            var discoveryRequest = AsyncDiscoverUnit(unit.IpAddress, ((AltetixUnitDiscoveryEntry)unit).IonApiPort, UnitDiscoveryProtocol.HTTP);

            // Timeout the request
            var timer = new Timer(OnAsyncPingUnitTimeout, discoveryRequest, UnicastDiscoveryTimeout, -1);
        }

        /// <summary>
        /// One-shot timer callback (period -1) that fires UnicastDiscoveryTimeout ms after the
        /// ping. State is null when the request could not be started.
        /// </summary>
        private void OnAsyncPingUnitTimeout(object state)
        {
            var request = (HttpWebRequest)state;

            if (request != null)
            {
                try
                {
                    AbortAsyncDiscoverUnit(request);
                }
                catch
                {
                }
            }
        }
        #endregion

        #region SSL Certificate Validation

        /// <summary>
        /// Validate a SSL target server certificate
        /// </summary>
        /// <param name="sender">Event sender (web requestwebrequest)</param>
        /// <param name="certificate">Server Certificate</param>
        /// <param name="chain">Server Certificate Chain</param>
        /// <param name="sslPolicyErrors">SSL policy errors detected</param>
        /// <returns>True if target server certificate is valid, false otherwise</returns>
        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // We'll accept any certificate and do not handle SSL policy errors
            // since most, if not all, embedded systems with HTTPS enabled will
            // most likely be using self signed certificate wihtout any chaining.
            return true;
        }

        #endregion

        #region Device Discovery Protocol Handling

        /// <summary>
        /// Load discovery portocol
        /// </summary>
        private IDeviceDiscovery LoadDiscoveryProtocol(UnitDiscoveryProtocol protocol)
        {
            // Result
            bool result = false;

            // Detect if protocol has been already loaded
            if (!s_DiscoveryProtocol.ContainsKey(protocol))
            {
                // Load discovery protocol plugin
                if (EnvironmentInfo.GetPluginsDirectory().Exists)
                {
                    // Search for discovery protocol in all plugin
                    foreach (FileInfo plugin in EnvironmentInfo.GetPluginsDirectory().GetFiles("*.dll"))
                    {
                        // Get all the type that implement IDeviceDiscovery interface
                        var types = Ion.Framework.Helpers.Reflection.GetTypesWithInterface(typeof(IDeviceDiscovery), plugin.FullName);

                        // Detect if IDeviceDiscovery types where found
                        if ((types != null) && (types.Count > 0))
                        {
                            // Search for the correct discovery protocol
                            foreach (var type in types)
                            {
                                // Detect if the discovery protocol agree with the one required
                                var attributes = (DiscoveryProtocolAttribute[])type.GetCustomAttributes(typeof(DiscoveryProtocolAttribute), true);

                                // Only the first DiscoveryProtocolAttribute is considered,
                                // including inherited ones.
                                if ((attributes != null) && (attributes.Length > 0) && (attributes[0].Protocol == protocol))
                                {
                                    // Get a new instance to the device discovery
                                    IDeviceDiscovery discovery = null;

                                    // A type whose constructor throws is skipped, and the search
                                    // goes on with the next type.
                                    try
                                    {
                                        discovery = Ion.Framework.Helpers.Reflection.CreateInstance(type.AssemblyQualifiedName) as IDeviceDiscovery;
                                    }
                                    catch
                                    {
                                    }

                                    // Detect if the device discovery was succssfullu created
                                    if (discovery != null)
                                    {
                                        // Cached for the life of the process and shared by all
                                        // instances. A protocol that is not found is not cached,
                                        // so every later call rescans the plugins directory.
                                        s_DiscoveryProtocol[protocol] = discovery;
                                        result = true;
                                        // The first type that matches and can be created wins,
                                        // searching files and then types in enumeration order.
                                        break;
                                    }
                                }
                            }
                        }

                        // Detect if the discovery protocol was loaded
                        if (result)
                            break;
                    }                        
                }
            }
            else
            {
                // Return loaded protocol
                return s_DiscoveryProtocol[protocol];
            }

            if (!result)
                return null;

            // Return loaded protocol
            return s_DiscoveryProtocol[protocol];
        }
        #endregion
    }
}
