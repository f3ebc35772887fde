/*
 * Advertises the unit on the local network over mDNS/DNS-SD and answers a UDP request that assigns
 * an interface a static IPv4 address. RegisterForDiscovery stores the web server settings, closes
 * earlier responders, then starts one pool thread per interface in m_NetIfList. Each thread
 * retries RegisterInterfaceForDiscovery and then adds its adapter to m_StartedAdapters, which the
 * caller polls to know when all threads are done. m_WaitingSems holds one semaphore per adapter;
 * releasing it makes a thread that is stuck on a failed responder give up. Locks are taken in the
 * order m_DiscoveryLock, s_ZeroConfLock, m_NetworkInterfaceThreadIds, and StartIonArpPing starts
 * its listener thread only when some interface holds a 169.254 address at call time.
 */
using Ion.Common;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Logging;
using Ion.Framework.Service;
using Ion.Framework.UnitDiscovery;
using Ion.IonmDns;
using Ion.Services.Core.Common;
using Ion.Services.Core.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using IPAddress = System.Net.IPAddress;

namespace Ion.Services.Core
{
    public sealed partial class SystemService : BaseService, ISystemService
    {
        /// <summary>
        /// Returns true when the adapter is done, whether it was registered or skipped on purpose.
        /// Returns false when the caller should try again: on a disconnected adapter or on any
        /// exception. A successful run leaves the responder in m_DnsList; after an exception, a
        /// half-built responder is closed and not kept.
        /// </summary>
        private bool RegisterInterfaceForDiscovery(IonNetInterface adapter)
        {
            mDNSImpl MyDns = null;
            try
            {
                var DHCPv4Enabled = adapter.DHCPv4Enabled;
                var IPv4Address = ResolveLiveDiscoveryIPv4Address(adapter);
                var MacAddress = adapter.MacAddress;

                var SerialNumberString = new BoardInfoString();
                var ProductNameString = new BoardInfoString();
                var OemNameString = new BoardInfoString();

                BoardInfoWrapper.GetBoardSerialNumberString(BoardInfoBoard.BOARD_SELF, ref SerialNumberString);
                BoardInfoWrapper.GetProductName(ref ProductNameString);
                BoardInfoWrapper.GetOemName(ref OemNameString);

                var cpu = new BoardInfoBoardCpuInfo();
                cpu.BoardId = BoardInfoBoard.BOARD_SELF;
                cpu.CpuId = BoardInfoCpu.CPU_SELF;

                var AudioInputCountSelf = BoardInfoWrapper.GetAudioInputCount(cpu);
                var AudioOutputCountSelf = BoardInfoWrapper.GetAudioOutputCount(cpu);
                var VideoInputCountSelf = BoardInfoWrapper.GetVideoInputCount(cpu);
                // Display outputs are counted as video outputs, so the "vo" TXT value is the sum
                // of both.
                var VideoOutputCountSelf = BoardInfoWrapper.GetVideoOutputCount(cpu) + BoardInfoWrapper.GetDisplayOutputCount(cpu);
                var SerialPortCount = BoardInfoWrapper.GetSerialPortCount(cpu);
                var IoInputCountSelf = BoardInfoWrapper.GetNbIoInputs(cpu);
                var IoOutputCountSelf = (int)BoardInfoWrapper.GetNbIoOutputs(cpu);

                var BoardId = (int)BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARD_SELF);
                var SystemId = (int)BoardInfoWrapper.GetProductId();
                // The two ids are joined with a colon: board type 3 and product id 12 give "3:12".
                var ProductId = BoardId + ":" + SystemId;

                // Private adapters are never advertised. Returning true ends the retries for them.
                if (!adapter.Public)
                {
                    m_Logger.Log(TraceModule.Discovery, TraceLevel.Debug, "Skipping Bonjour registration on private interface: {0}", adapter.InterfaceName);
                    return true;
                }

                // False makes RegisterInterfaceForDiscoveryThread try again after 500 ms, so a
                // link that comes up within its ten attempts still gets registered.
                if (!adapter.IsConnected)
                {
                    m_Logger.Log(TraceModule.Discovery, TraceLevel.Debug, "Skipping Bonjour registration on disconnected interface: {0}", adapter.InterfaceName);
                    return false;
                }

                // An unusable address counts as done, not as a failure, so this adapter is not
                // retried.
                if (IPv4Address == "0.0.0.0" || IPv4Address == "127.0.0.1")
                {
                    m_Logger.Log(TraceModule.Discovery, TraceLevel.Debug, "Skipping Bonjour registration on misconfigured interface: {0} with IP: {1}", adapter.InterfaceName, IPv4Address);
                    return true;
                }

                // These key/value pairs form the DNS-SD TXT record shared by every service
                // registered below. Both web server ports are listed, whichever port the service
                // record itself advertises.
                var MyProperties = new Dictionary<string, string>(15)
                {
                    // See http://files.dns-sd.org/draft-cheshire-dnsext-dns-sd.txt

                    // The URL used to return the configuration page
                    { "path", "/" },

                    // The product category of the device
                    { "type", ProductCategory },

                    // The product name of the device
                    { "pn", ProductNameString },

                    // A 48-bit "EUI-48" used to uniquely identify this device.
                    // The MAC address SHOULD be written in IEEE "EUI-48" format, with colon separators
                    { "mac", MacAddress.Replace('-', ':') },

                    // A per-instance serial number unique to this device
                    { "sn", SerialNumberString },

                    // Firmware version
                    { "fw", FirmwareVersion },

                    // Number of video inputs
                    { "vi", VideoInputCountSelf.ToString() },

                    // Number of video outputs
                    { "vo", VideoOutputCountSelf.ToString() },

                    // Number of audio inputs
                    { "ai", AudioInputCountSelf.ToString() },

                    // Number of audio outputs
                    { "ao", AudioOutputCountSelf.ToString() },

                    // Number of serial ports
                    { "sp", SerialPortCount.ToString() },

                    // Number of GPIO inputs
                    { "ip", IoInputCountSelf.ToString() },

                    // Number of GPIO output relays
                    { "or", IoOutputCountSelf.ToString() },

                    // Board type and product Id
                    { "pt", ProductId },

                    // The port to use when trying to connect to the webserver
                    { "ci", m_DiscoveryWebServerPort.ToString() },

                    // The port to use when trying to connect to the webserver with SSL
                    { "cis", m_DiscoveryWebServerSSLPort.ToString() },

                    // The DHCP state of this device
                    { "dhcp", (DHCPv4Enabled) ? "1" : "0" },

                    // discovery protocol version
                    { "protovers", "1" },

                    // TXT record version
                    { "txtvers", "1" }
                };

                // The MAC digits without separators make the name distinct per adapter. For
                // example, MAC 00-11-22-33-44-55 gives the OEM name followed by "-001122334455".
                var resolvedHostname = OemNameString + "-" + MacAddress.Replace("-", "");

                // Passed to mDNS.Create as its third argument. It is true when m_NetIfList has
                // exactly one entry or when running on a Unix platform.
                var defaultIf = m_NetIfList.Count == 1 || EnvironmentInfo.IsUnixPlatform();

                if (ProductManager.GetInstance().IsFeatureSupported("onvif.discovery.client") == true ||
                    ProductManager.GetInstance().IsFeatureSupported("onvif.discovery") == true)
                {
                    // Until m_AllServicesRegistered is set, the adapter id is only recorded in
                    // m_ListenerIdList instead of being started. The lock keeps that check and the
                    // add together.
                    lock (m_ListenerIdListLock)
                    {
                        if (m_AllServicesRegistered == true)
                        {
                            DiscoveryHelper.GetInstance().StartListeners(adapter.Id);
                        }
                        else
                        {
                            m_ListenerIdList.Add(adapter.Id);
                        }
                    }
                }

                // Loops until a responder is created in a state other than CANCELED. Each failed
                // responder is closed before the next try.
                while (MyDns == null)
                {
                    IPv4Address = ResolveLiveDiscoveryIPv4Address(adapter);

                    m_Logger.Log(TraceModule.Discovery, TraceLevel.Info, "Create the mDns with the address: {0}", IPv4Address);

                    MyDns = (mDNSImpl)mDNS.Create(System.Net.IPAddress.Parse(IPv4Address), resolvedHostname, defaultIf);
                    if (MyDns.State == DNSState.CANCELED)
                    {
                        m_Logger.Log(TraceModule.Discovery, TraceLevel.Info, "Cannot create the mDns with the address: {0}", IPv4Address);

                        // Without a semaphore for this adapter, or once RegisterForDiscovery or
                        // UnregisterForDiscovery has released it, the method gives up and returns
                        // true. Otherwise it waits 2.5 s and creates a new responder.
                        MyDns.Close();
                        MyDns = null;

                        // To have an exit security
                        if (!m_WaitingSems.TryGetValue(adapter, out Semaphore sem) || sem.WaitOne(2500, true) == true)
                        {
                            m_Logger.Log(TraceModule.Discovery, TraceLevel.Info, "Exiting RegisterInterfaceForDiscovery for adapter: {0}", adapter.InterfaceName);
                            return true;
                        }
                    }
                }

                // The advertised port is the SSL port only when HTTPS is used and plain HTTP is
                // refused. In the other three combinations the plain port is advertised.
                var servicePort = m_DiscoveryWebServerPort;
                if (m_DiscoveryWebServerUseHTTPS == true && m_DiscoveryWebServerAcceptHttpsOnly == true)
                {
                    servicePort = m_DiscoveryWebServerSSLPort;
                }

                if (ProductManager.GetInstance().IsFeatureSupported("bonjour.altetix.discovery") == true)
                {
                    // Each enabled feature flag adds its own service type on the same responder,
                    // with the same host name, port and TXT record.
                    var MyServiceInfo = new ServiceInfoImpl("_altetix-media._tcp.local.", resolvedHostname, servicePort, 0, 0, MyProperties);
                    MyDns.RegisterService(MyServiceInfo);

                    // A non-empty discovery domain adds a second registration under
                    // "_altetix-media._tcp.<domain>.local.". The psia type below gets no such
                    // second registration.
                    if (string.IsNullOrEmpty(m_DiscoveryWebServerDiscoveryDomain) == false)
                    {
                        var MyServiceInfoAdditional = new ServiceInfoImpl("_altetix-media._tcp." + m_DiscoveryWebServerDiscoveryDomain + ".local.", resolvedHostname, servicePort, 0, 0, MyProperties);
                        MyDns.RegisterService(MyServiceInfoAdditional);
                    }
                }

                if (ProductManager.GetInstance().IsFeatureSupported("bonjour.psia.discovery") == true)
                {
                    // To be backward compatible if the client wants it
                    var MyServiceInfo = new ServiceInfoImpl("_psia._tcp.local.", resolvedHostname, servicePort, 0, 0, MyProperties);
                    MyDns.RegisterService(MyServiceInfo);
                }

                if (ProductManager.GetInstance().IsFeatureSupported("bonjour.pelreria.discovery") == true)
                {
                    // To be backward compatible if the client wants it
                    var MyServiceInfo = new ServiceInfoImpl("_pelreria._tcp.local.", resolvedHostname, servicePort, 0, 0, MyProperties);
                    MyDns.RegisterService(MyServiceInfo);

                    if (string.IsNullOrEmpty(m_DiscoveryWebServerDiscoveryDomain) == false)
                    {
                        var MyServiceInfoAdditional = new ServiceInfoImpl("_pelreria._tcp." + m_DiscoveryWebServerDiscoveryDomain + ".local.", resolvedHostname, servicePort, 0, 0, MyProperties);
                        MyDns.RegisterService(MyServiceInfoAdditional);
                    }
                }

                // The responder is kept only after every registration succeeded, so that
                // RegisterForDiscovery and UnregisterForDiscovery can close it later.
                m_DnsList.Add(MyDns);
            }
            catch (SocketException e)
            {
                m_Logger.Log(TraceModule.Discovery, TraceLevel.Error, "Exception trying to register bonjour");
                m_Logger.Log(TraceModule.Discovery, TraceLevel.Error, e.Message);

                // A responder that never reached m_DnsList is closed here, since nothing else
                // holds it.
                if (MyDns != null) MyDns.Close();

                return false;
            }
            catch (Exception e)
            {
                m_Logger.Log(TraceModule.Discovery, TraceLevel.Error, "Exception trying to register bonjour");
                m_Logger.Log(TraceModule.Discovery, e);

                if (MyDns != null) MyDns.Close();

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the adapter's current IPv4 address as the OS reports it. It falls back to the
        /// stored adapter.IPv4Address when no OS interface has the same MAC or when the lookup
        /// throws.
        /// </summary>
        private string ResolveLiveDiscoveryIPv4Address(IonNetInterface adapter)
        {
            var fallbackIPv4Address = adapter.IPv4Address;
            // Separators are stripped because PhysicalAddress.ToString gives bare hex digits, so
            // "00-11-22-33-44-55" and "00:11:22:33:44:55" both compare as "001122334455". An empty
            // MAC matches no interface.
            var adapterMac = (adapter.MacAddress ?? string.Empty).Replace("-", string.Empty).Replace(":", string.Empty);

            try
            {
                var networkInterface = NetworkInterface.GetAllNetworkInterfaces()
                    .FirstOrDefault(iface =>
                        !string.IsNullOrEmpty(adapterMac) &&
                        string.Equals(iface.GetPhysicalAddress()?.ToString(), adapterMac, StringComparison.OrdinalIgnoreCase));

                if (networkInterface == null)
                {
                    return fallbackIPv4Address;
                }

                var candidateIPs = networkInterface.GetIPProperties().UnicastAddresses
                    .Where(addr => addr.Address.AddressFamily == AddressFamily.InterNetwork)
                    .Select(addr => addr.Address.ToString())
                    .Where(addr => addr != "0.0.0.0" && !addr.StartsWith("127."));

                return candidateIPs.FirstOrDefault(addr => !addr.StartsWith("169.254."))
                    ?? candidateIPs.FirstOrDefault()
                    ?? fallbackIPv4Address;
            }
            catch (Exception ex)
            {
                m_Logger.Log(
                    TraceModule.Discovery,
                    TraceLevel.Warning,
                    "ResolveLiveDiscoveryIPv4Address failed, using fallback IP. " +
                    ex.ToString());
                return fallbackIPv4Address;
            }
        }

        /// <summary>
        /// Pool-thread body started by RegisterForDiscovery with a DiscoveryThreadInfo. Only its
        /// adapter field is read.
        /// </summary>
        private void RegisterInterfaceForDiscoveryThread(object info)
        {
            var data = info as DiscoveryThreadInfo;
            var success = false;
            var nbTry = 0;

            // Makes up to ten attempts with 500 ms between them. The sleep also follows the last
            // failed attempt.
            while (success == false && nbTry < 10)
            {
                success = RegisterInterfaceForDiscovery(data.adapter);
                if (success == true)
                {
                    m_Logger.Log(TraceModule.Discovery, TraceLevel.Info, "Successfully Registered interface {0} for discovery.", data.adapter.InterfaceName);
                    break;
                }
                nbTry++;

                Thread.Sleep(500);
            }

            if (success == false)
            {
                m_Logger.Log(TraceModule.Discovery, TraceLevel.Info, "Failed to Register interface {0} for discovery after {1} attempts.", data.adapter.InterfaceName, nbTry);
            }

            // The adapter is added whether or not registration succeeded, because
            // RegisterForDiscovery waits for m_StartedAdapters to reach the number of started
            // threads, not for success.
            lock (m_NetworkInterfaceThreadIds)
            {
                m_StartedAdapters.Add(data.adapter);
            }
        }

        /// <summary>
        /// Both steps run under m_DiscoveryLock, so no other registration can start between the
        /// teardown and the new run. The same thread can take the nested locks inside them again.
        /// </summary>
        public void ReRegisterForDiscovery(ushort ServerPort, ushort SslServerPort, bool UseHTTPS, bool AcceptHttpsOnly, string DiscoveryDomain)
        {
            lock (m_DiscoveryLock)
            {
                m_Logger.Log(TraceModule.Discovery, TraceLevel.Verbose, "SystemService::ReRegisterForDiscovery()");

                UnregisterForDiscovery();
                RegisterForDiscovery(ServerPort, SslServerPort, UseHTTPS, AcceptHttpsOnly, DiscoveryDomain);
            }
        }

        /// <summary>
        /// Stores the web server settings used by the TXT records and by
        /// InternalRegisterForDiscovery, then rebuilds every responder and waits for the
        /// per-interface threads. When discovery is disabled on entry, nothing is changed, not even
        /// the settings.
        /// </summary>
        private void RegisterForDiscovery(ushort ServerPort, ushort SslServerPort, bool UseHTTPS, bool AcceptHttpsOnly, string DiscoveryDomain)
        {
            // No need to continue if discovery is disabled, it won't do much
            if (DiscoveryEnabled == false) return;

            lock (m_DiscoveryLock)
            {
                m_Logger.Log(TraceModule.Discovery, TraceLevel.Verbose,
                    "SystemService::RegisterForDiscovery() " +
                    "ServerPort={0}, " +
                    "SslServerPort={1}, " +
                    "UseHTTPS={2}, " +
                    "AcceptHttpsOnly={3}, " +
                    "DiscoveryDomain={4}",
                    ServerPort, SslServerPort, UseHTTPS, AcceptHttpsOnly, DiscoveryDomain);

                lock (s_ZeroConfLock)
                {
                    m_DiscoveryWebServerAcceptHttpsOnly = AcceptHttpsOnly;
                    m_DiscoveryWebServerPort = ServerPort;
                    m_DiscoveryWebServerDiscoveryDomain = DiscoveryDomain;
                    m_DiscoveryWebServerSSLPort = SslServerPort;
                    m_DiscoveryWebServerUseHTTPS = UseHTTPS;

                    // Checked again under the lock. By this point the new settings are already
                    // stored.
                    if (DiscoveryEnabled == false) return;
                }

                try
                {
                    // The listener is restarted on each registration so that it follows the new
                    // port and the current link-local state.
                    StartIonArpPing(ServerPort);

                    lock (m_NetworkInterfaceThreadIds)
                    {
                        // Threads from an earlier run that have not finished are told to give up
                        // by releasing their semaphores. A semaphore that was already released
                        // once throws, and that is only logged.
                        if (m_StartedAdapters.Count != m_NetworkInterfaceThreadIds.Count)
                        {
                            // Abort all threads
                            foreach (var adapter in m_NetworkInterfaceThreadIds.Keys.Where(iface => !m_StartedAdapters.Contains(iface)))
                            {
                                try
                                {
                                    m_WaitingSems[adapter].Release();
                                }
                                catch
                                {
                                    m_Logger.Log(TraceModule.Discovery, TraceLevel.Error, "SystemService::RegisterForDiscovery: Failed to release semaphore for adapter {0}", adapter.InterfaceName);
                                }
                            }
                        }
                    }

                    // Responders and listeners from the previous run are closed before any new
                    // thread starts.
                    lock (s_ZeroConfLock)
                    {
                        foreach (mDNSImpl dns in m_DnsList)
                        {
                            dns.Close();
                        }
                        m_DnsList.Clear();

                        DiscoveryHelper.GetInstance().StopListeners();

                        var thMgr = ThreadManager.GetInstance();

                        lock (m_NetworkInterfaceThreadIds)
                        {
                            m_StartedAdapters.Clear();

                            // Restart resolving with multiple threads (one thread per network interface)
                            foreach (var adapter in m_NetIfList.Values)
                            {
                                var info = new DiscoveryThreadInfo();
                                info.adapter = adapter;
                                info.ServerPort = ServerPort;
                                info.SslServerPort = SslServerPort;
                                info.UseHTTPS = UseHTTPS;
                                info.AcceptHttpsOnly = AcceptHttpsOnly;
                                info.DiscoveryDomain = DiscoveryDomain;

                                // Created before its thread starts, with count 0 and maximum 1, so
                                // the thread finds it when its first responder fails.
                                m_WaitingSems[adapter] = new Semaphore(0, 1);
                                m_NetworkInterfaceThreadIds[adapter] = thMgr.GetPoolThread(
                                                                            thMgr.SystemThreadPoolId,
                                                                            adapter.DeviceName,
                                                                            RegisterInterfaceForDiscoveryThread,
                                                                            true,
                                                                            null,
                                                                            info);
                            }
                        }

                        // Wait until all networks threads are finished
                        var nbWait = 0;
                        bool abortRegistration = false;
                        int nbCompleted = -1;
                        // Polls every 250 ms and releases m_NetworkInterfaceThreadIds between
                        // checks, so that finishing threads can add to m_StartedAdapters. The
                        // progress line is logged only when the completed count changes.
                        while (true)
                        {
                            lock (m_NetworkInterfaceThreadIds)
                            {
                                if (m_StartedAdapters.Count == m_NetworkInterfaceThreadIds.Count)
                                {
                                    m_Logger.Log(TraceModule.Discovery, TraceLevel.Verbose, "SystemService::RegisterForDiscovery: All threads completed {0}/{1}", m_StartedAdapters.Count, m_NetworkInterfaceThreadIds.Count);
                                    break;
                                }
                                else if (nbCompleted != m_StartedAdapters.Count)
                                {
                                    nbCompleted = m_StartedAdapters.Count;
                                    m_Logger.Log(TraceModule.Discovery, TraceLevel.Verbose, "SystemService::RegisterForDiscovery: Waiting for the threads to be completed {0}/{1}", m_StartedAdapters.Count, m_NetworkInterfaceThreadIds.Count);
                                }

                                // The test passes when nbWait is already 41. The wait is therefore
                                // abandoned after 41 sleeps of 250 ms, about ten seconds.
                                if (nbWait++ > 40)
                                {
                                    m_Logger.Log(TraceModule.Discovery, TraceLevel.Critical, "SystemService::RegisterForDiscovery: Not all threads completed ({0}/{1}).  Abort.", m_StartedAdapters.Count, m_NetworkInterfaceThreadIds.Count);
                                    abortRegistration = true;
                                    break;
                                }
                            }

                            Thread.Sleep(250);
                        }

                        if (abortRegistration)
                        {
                            // Each thread is stopped with a 5 s limit. ToList copies the entries
                            // before the loop.
                            foreach (var x in m_NetworkInterfaceThreadIds.ToList())
                            {
                                thMgr.StopThread(x.Value, 5000);
                            }
                        }

                        // Once the run has finished or been abandoned, the bookkeeping is emptied.
                        // A thread that later fails to create a responder finds no semaphore and
                        // returns at once.
                        lock (m_NetworkInterfaceThreadIds)
                        {
                            m_NetworkInterfaceThreadIds.Clear();
                            m_StartedAdapters.Clear();
                            m_WaitingSems.Clear();
                        }
                    }

                    // The event is fired and the services are logged even when some threads had to
                    // be stopped.
                    var evMgrArgs = new EventManagerArgs(GetType().Name);
                    EventManager.GetInstance().Fire(this, "System/DiscoveryStarted", evMgrArgs);
                    DisplayRegisteredServices();
                }
                catch (Exception e)
                {
                    // An error in any step above ends the run with only this log entry. The
                    // settings stored earlier stay in place.
                    m_Logger.Log(TraceModule.Discovery, TraceLevel.Error, "Cannot register the device to Zeroconf. Error: {0}", e.Message);
                }
            }
        }

        /// <summary>
        /// Closes all responders and stops the listeners without starting new threads. The stored
        /// settings stay, so InternalRegisterForDiscovery can bring discovery back.
        /// </summary>
        private void UnregisterForDiscovery()
        {
            lock (m_DiscoveryLock)
            {
                m_Logger.Log(TraceModule.Discovery, TraceLevel.Verbose, "SystemService::UnregisterForDiscovery()");

                lock (m_NetworkInterfaceThreadIds)
                {
                    if (m_StartedAdapters.Count != m_NetworkInterfaceThreadIds.Count)
                    {
                        // Abort all threads
                        foreach (var adapter in m_NetworkInterfaceThreadIds.Keys.Where(iface => !m_StartedAdapters.Contains(iface)))
                        {
                            try
                            {
                                m_WaitingSems[adapter].Release();
                            }
                            catch
                            {
                                m_Logger.Log(TraceModule.Discovery, TraceLevel.Error, "SystemService::UnregisterForDiscovery: Failed to release semaphore for adapter {0}", adapter.InterfaceName);
                            }
                        }
                    }
                }

                lock (s_ZeroConfLock)
                {
                    foreach (mDNSImpl dns in m_DnsList)
                    {
                        dns.Close();
                    }
                    m_DnsList.Clear();

                    DiscoveryHelper.GetInstance().StopListeners();
                }
            }
        }

        /// <summary>
        /// Returns the field itself, the same list that the register and unregister methods clear
        /// and refill.
        /// </summary>
        public List<mDNSImpl> GetDiscoveryClientList()
        {
            return m_DnsList;
        }

        /// <summary>
        /// Returns at once. A pool thread waits five seconds and then, under s_ZeroConfLock, asks
        /// DiscoveryHelper to announce.
        /// </summary>
        public void ForceOnVifAnnouncement()
        {
            var th = ThreadManager.GetInstance();
            th.GetPoolThread(
                    th.SystemThreadPoolId,
                    "ForceOnVifAnnouncement",
                    () =>
                    {
                        Thread.Sleep(5000);
                        lock (s_ZeroConfLock) DiscoveryHelper.GetInstance().ForceAnnoncement();
                    },
                    true,
                    null);
        }

        private void DisplayRegisteredServices()
        {
            var logMessage = new StringBuilder("Registered Bonjour services:");
            logMessage.AppendLine();
            // Uses the same lock as the methods that clear m_DnsList. Null entries are skipped.
            lock (s_ZeroConfLock)
            {
                foreach (mDNSImpl zc in m_DnsList.Where(d => d != null))
                {
                    logMessage.Append(zc.ToString());
                }
            }
            m_Logger.Log(TraceModule.Discovery, TraceLevel.Info, logMessage.ToString());
        }

        /// <summary>
        /// Runs registration again with the settings stored by the last RegisterForDiscovery call
        /// that passed the DiscoveryEnabled check.
        /// </summary>
        private void InternalRegisterForDiscovery()
        {
            RegisterForDiscovery(m_DiscoveryWebServerPort, m_DiscoveryWebServerSSLPort, m_DiscoveryWebServerUseHTTPS, m_DiscoveryWebServerAcceptHttpsOnly, m_DiscoveryWebServerDiscoveryDomain);
        }

        /// <summary>
        /// Stops any running listener by setting the reset event and then stopping its thread with
        /// a 2 s limit. A new listener starts only when some interface has a 169.254 address and
        /// ServerPort is not zero.
        /// </summary>
        private void StartIonArpPing(ushort ServerPort)
        {
            lock (m_IonArpPingLock)
            {
                if (m_IonArpPingThreadId != -1)
                {
                    m_IonArpPingResetEvent.Set();
                    ThreadManager.GetInstance().StopThread(m_IonArpPingThreadId, 2000);
                    m_IonArpPingThreadId = -1;
                }

                var ipv4ZeroConfigured = false;

                // Check if one interface has a link-local address (zero config)
                foreach (var adapter in m_NetIfList.Values)
                {
                    if (adapter.IPv4Address.StartsWith("169.254"))
                    {
                        ipv4ZeroConfigured = true;
                        break;
                    }
                }

                if (ipv4ZeroConfigured && ServerPort != 0)
                {
                    // Cleared before the thread starts, because the thread exits as soon as it
                    // sees the event set.
                    m_IonArpPingResetEvent.Reset();
                    m_IonArpPingThreadId = ThreadManager.GetInstance().CreateThread("IonArpPing", IonArpPingThread, true, null, ServerPort);
                }
            }
        }

        private void IonArpPingThread(object param)
        {
            var readBuffer = new byte[256];
            // The listener binds UDP to the same port number as the web server.
            var serverPort = Convert.ToInt32(param);

            // Each pass waits 100 ms on the event and then polls the socket for up to one second,
            // so a stop request is seen within about 1.1 s.
            while (m_IonArpPingResetEvent.WaitOne(100, true) != true)
            {
                try
                {
                    // The socket is created lazily, and again after any error, since both catch
                    // blocks close and drop it.
                    if (m_IonArpPingSock == null)
                    {
                        m_IonArpPingSock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                        var srcEndPntB = new IPEndPoint(IPAddress.Any, serverPort);
                        m_IonArpPingSock.Bind(srcEndPntB);
                    }

                    var pollRes = m_IonArpPingSock.Poll(1000 * 1000, SelectMode.SelectRead);
                    if (pollRes == false) continue;

                    EndPoint remoteEP = new IPEndPoint(IPAddress.Any, 0);

                    var MAC = string.Empty;
                    var HOST = string.Empty;
                    var NEWIP = string.Empty;
                    var NETMASK = string.Empty;
                    var GATEWAY = string.Empty;

                    var receivedBytes = m_IonArpPingSock.ReceiveFrom(readBuffer, ref remoteEP);
                    var message = Encoding.ASCII.GetString(readBuffer, 0, receivedBytes);

                    if (message.StartsWith("altetix=A0EA7554-B1A4-410f-93B1-9654DAE3D813"))
                    {
                        var elements = message.Split(new[] { ';' });
                        foreach (var element in elements)
                        {
                            if (element.StartsWith("mac="))
                            {
                                // Colons become dashes so the value matches the dash form it is
                                // compared with below.
                                MAC = element.Replace("mac=", "").Replace(":", "-");
                            }
                            else if (element.StartsWith("host="))
                            {
                                HOST = element.Replace("host=", "");
                            }
                            else if (element.StartsWith("newip="))
                            {
                                NEWIP = element.Replace("newip=", "");
                            }
                            else if (element.StartsWith("netmask="))
                            {
                                NETMASK = element.Replace("netmask=", "");
                            }
                            else if (element.StartsWith("gateway="))
                            {
                                GATEWAY = element.Replace("gateway=", "");
                            }
                        }
                    }

                    // A datagram without the prefix leaves every field empty and falls into the
                    // else branch, which only logs. An empty or short-form address also fails
                    // IsIPv4Address.
                    if (string.IsNullOrEmpty(MAC) == false &&
                        string.IsNullOrEmpty(HOST) == false &&
                        IsIPv4Address(NEWIP) &&
                        IsIPv4Address(NETMASK) &&
                        IsIPv4Address(GATEWAY))
                    {
                        m_Logger.Log(TraceModule.Discovery, TraceLevel.Info, "IonArpPing request received.");
                        foreach (var netIf in m_NetIfList.Values)
                        {
                            // The request applies only to the interface whose MAC and current IPv4
                            // address both match. That interface is switched to static addressing
                            // with the new values and saved. A matching MAC with a different
                            // current address is ignored.
                            if (netIf.MacAddress == MAC && netIf.IPv4Address == HOST)
                            {
                                netIf.DHCPv4Enabled = false;
                                netIf.IPv4Address = NEWIP;
                                netIf.IPv4SubnetMask = NETMASK;
                                netIf.IPv4Gateway = GATEWAY;
                                netIf.ApplyAndSave();
                                break;
                            }
                        }
                    }
                    else
                    {
                        m_Logger.Log(TraceModule.Discovery, TraceLevel.Info, "Ignoring malformed IonArpPing request.");
                    }
                }
                catch (SocketException)
                {
                    // The socket is dropped so the next pass binds a fresh one. The loop itself
                    // keeps running.
                    m_IonArpPingSock?.Close();
                    m_IonArpPingSock = null;
                }
                catch (Exception e)
                {
                    m_Logger.Log(TraceModule.Discovery, e);
                    m_IonArpPingSock?.Close();
                    m_IonArpPingSock = null;
                }
            }
        }

        private static bool IsIPv4Address(string value)
        {
            // Four dotted numbers: IPAddress.TryParse also takes short forms such as "10.1".
            return IPAddress.TryParse(value, out var address) && address.AddressFamily == AddressFamily.InterNetwork && value.Split('.').Length == 4;
        }

        /// <summary>
        /// Reads the state from the CertManager singleton each time it runs.
        /// </summary>
        private void SystemService_OnCertificateStateChanged()
        {
            UpdateCertificateState(CertManager.GetInstance());
        }

        /// <summary>
        /// The health error code is added while the active user web server certificate is unusable
        /// and removed otherwise, so it clears once a usable certificate is in place.
        /// </summary>
        private void UpdateCertificateState(ICertManager certManager)
        {
            m_ProductionCertificateValid = certManager.IsCertificateManagerValid;

            if (certManager.HasUnusableActiveUserWebServerCertificate)
            {
                HealthCheckManager.GetInstance().AddErrorCode(
                    Description.Identifier,
                    HealthCheckErrorCode.internal_error);
            }
            else
            {
                HealthCheckManager.GetInstance().RemoveErrorCode(
                    Description.Identifier,
                    HealthCheckErrorCode.internal_error);
            }
        }
    }
}
