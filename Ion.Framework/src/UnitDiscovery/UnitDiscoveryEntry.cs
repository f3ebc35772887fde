/*
 * Describes devices found by discovery and runs the unit's ONVIF WS-Discovery side.
 * UnitDiscoveryEntry is a plain record of a device's identity, network settings, capabilities and
 * media lists, with empty defaults and a copy constructor. DiscoveryHelper is a process-wide
 * singleton. Its static scope and type registry, guarded by s_LockObject, feeds the Scopes and
 * ProbeTypes values. Its per-instance listeners, one WSDiscoveryTargetService per network
 * interface, are kept in a dictionary guarded by m_LockObject. StartListeners must run before
 * StartProbing, ForceAnnoncement or ForceBye do anything, since those only act on the stored
 * listeners; a probe session ends when a one-shot timer fires, which stops every listener and
 * raises DeviceDiscoveryStopped, while devices found by any listener are relayed through the
 * static DeviceDiscovered event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Ion.Soap.Common;

namespace Ion.Framework.UnitDiscovery
{
    /// <summary>
    /// Mutable device record; every string property defaults to empty rather than null, and ApiPort
    /// and ApiSecurePort stay at zero until set.
    /// </summary>
    public class UnitDiscoveryEntry : IDeviceInformation
    {
        protected UnitDiscoveryProtocol m_DiscoveryProtocols;
        protected DeviceProtocol m_DeviceProtocols;
        protected IHttpCallContext m_CallContext;
        /// <summary>
        /// The three lists start empty for each new instance, but the copy constructor replaces
        /// them with the source's own list objects, so they can end up shared.
        /// </summary>
        protected List<IDiscoveryVideoSource> m_VideoSources = new List<IDiscoveryVideoSource>();
        protected List<IDiscoveryVideoEncoder> m_VideoEncoders = new List<IDiscoveryVideoEncoder>();
        protected List<IDiscoveryProfile> m_Profiles = new List<IDiscoveryProfile>();

        public UnitDiscoveryEntry()
        {
            DiscoveryState = UnitDiscoveryState.Offline;
            UniqueId = string.Empty;
            Company = string.Empty;
            ProductCategory = string.Empty;
            ProductType = string.Empty;
            Model = string.Empty;
            Name = string.Empty;
            FirmwareVersion = string.Empty;
            SerialNumber = string.Empty;
            MacAddress = string.Empty;
            IpAddress = IPAddress.None;
            IsDhcp = false;
            SupportRTSPOverTCP = false;
            SupportMulticast = false;
            m_CallContext = null;
            Host = string.Empty;
            ProtocolVersion = string.Empty;
            Url = string.Empty;
            Secured = false;
            DiscoveryError = DeviceCapabilityError.NoError;
            DiscoveryException = null;
        }

        /// <summary>
        /// Copies every value field, but takes the profile, encoder and source lists and the call
        /// context by reference: adding to entry.Profiles after the copy also shows in the copy's
        /// Profiles.
        /// </summary>
        public UnitDiscoveryEntry(UnitDiscoveryEntry entry)
        {
            DiscoveryState = entry.DiscoveryState;
            UniqueId = entry.UniqueId;
            m_DeviceProtocols = entry.DeviceProtocols;
            m_DiscoveryProtocols = entry.DiscoveryProtocols;
            Company = entry.Company;
            ProductCategory = entry.ProductCategory;
            ProductType = entry.ProductType;
            Name = entry.Name;
            Model = entry.Model;
            FirmwareVersion = entry.FirmwareVersion;
            SerialNumber = entry.SerialNumber;
            MacAddress = entry.MacAddress;
            IpAddress = entry.IpAddress;
            IsDhcp = entry.IsDhcp;
            ApiPort = entry.ApiPort;
            ApiSecurePort = entry.ApiSecurePort;
            SupportRTSPOverTCP = entry.SupportRTSPOverTCP;
            SupportMulticast = entry.SupportMulticast;
            Host = entry.Host;
            ProtocolVersion = entry.ProtocolVersion;
            Url = entry.Url;
            Secured = entry.Secured;
            DiscoveryError = entry.DiscoveryError;
            DiscoveryException = entry.DiscoveryException;
            m_CallContext = entry.CallContext;
            m_Profiles = entry.Profiles;
            m_VideoEncoders = entry.VideoEncoders;
            m_VideoSources = entry.m_VideoSources;
        }

        public UnitDiscoveryState DiscoveryState { get; set; }

        public string UniqueId { get; set; }

        public string Company { get; set; }

        public string ProductCategory { get; set; }

        public string ProductType { get; set; }

        public string Name { get; set; }

        public string Model { get; set; }

        public string FirmwareVersion { get; set; }

        public string SerialNumber { get; set; }

        public string MacAddress { get; set; }

        public IPAddress IpAddress { get; set; }

        /// <summary>
        /// Text form of IpAddress; throws if IpAddress has been set to null.
        /// </summary>
        public string Address { get { return IpAddress.ToString(); } }

        public string Host { get; set; }

        public string ProtocolVersion { get; set; }

        public string Url { get; set; }

        public bool IsDhcp { get; set; }

        public UInt16 ApiPort { get; set; }

        public UInt16 ApiSecurePort { get; set; }

        public bool SupportRTSPOverTCP { get; set; }

        public bool SupportMulticast { get; set; }

        public UnitDiscoveryProtocol DiscoveryProtocols
        {
            get { return m_DiscoveryProtocols; }
            set { m_DiscoveryProtocols = value; }
        }

        public DeviceProtocol DeviceProtocols
        {
            get { return m_DeviceProtocols; }
            set { m_DeviceProtocols = value; }
        }

        public bool Secured { get; set; }

        public DeviceCapabilityError DiscoveryError { get; set; }

        public Exception DiscoveryException { get; set; }

        /// <summary>
        /// Read-only properties that expose the live list objects, so callers fill these lists in
        /// place rather than assigning new ones.
        /// </summary>
        public List<IDiscoveryProfile> Profiles { get { return m_Profiles; } }

        public List<IDiscoveryVideoSource> VideoSources { get { return m_VideoSources; } }

        public List<IDiscoveryVideoEncoder> VideoEncoders { get { return m_VideoEncoders; } }

        public IHttpCallContext CallContext { get { return m_CallContext; } set { m_CallContext = value; } }
    }

    /// <summary>
    /// Single instance per process, obtained only through GetInstance because the constructor is
    /// private.
    /// </summary>
    public class DiscoveryHelper : IDiscoveryHelper
    {
        static private DiscoveryHelper s_Discovery = null;
        static private readonly Object s_LockObject = new object();
        /// <summary>
        /// Scopes are keyed by exact URI with the default case-sensitive comparer; types are stored
        /// lower-cased so that lookups ignore case.
        /// </summary>
        static readonly private Dictionary<string, OnVifScope> s_OnVifScopes = new Dictionary<string, OnVifScope>();
        static readonly private HashSet<string> s_OnVifTypes = new HashSet<string>();
        /// <summary>
        /// Cached output of GenerateScopesType, replaced by a new object whenever the scope set
        /// changes rather than edited in place.
        /// </summary>
        static Data.ScopesType s_ScopesType = null;
        static string s_ProbeType = null;
        /// <summary>
        /// Active listener per network interface id; every access is made under m_LockObject.
        /// </summary>
        readonly private Dictionary<int, WSDiscoveryTargetService> m_WSDiscoveryDico = new Dictionary<int, WSDiscoveryTargetService>();
        readonly private object m_LockObject = new object();
        private System.Threading.Timer m_ProbingSessionTimer;
        /// <summary>
        /// Timeout of the current probing session in milliseconds, starting at 0; -1 means the
        /// timer never fires.
        /// </summary>
        private int m_LastProbingSessionTimeout;
        public static event DeviceDiscoveredHandler DeviceDiscovered;
        public static event DeviceDiscoveryStoppedHandler DeviceDiscoveryStopped;

        private DiscoveryHelper()
        {
        }

        /// <summary>
        /// Created lazily under s_LockObject. s_Discovery is assigned before CreateFixedScopes
        /// runs, which matters because CreateFixedScopes calls GetInstance again; the lock is
        /// re-entrant on the same thread, so that inner call returns the instance being built
        /// instead of creating a second one. The relay handler is subscribed only once, together
        /// with the instance.
        /// </summary>
        public static IDiscoveryHelper GetInstance()
        {
            lock (s_LockObject)
            {
                if (s_Discovery == null)
                {
                    s_Discovery = new DiscoveryHelper();
                    s_Discovery.CreateFixedScopes();
                    // The timer is created disarmed; only StartProbing arms it.
                    s_Discovery.m_ProbingSessionTimer = new System.Threading.Timer(s_Discovery.TimerExpired);
                    WSDiscoveryTargetService.DeviceDiscovered += WSDiscoveryTargetService_DeviceDiscovered;
                }
            }

            return s_Discovery;
        }

        /// <summary>
        /// Returns the shared cached object; later scope changes replace it with a new one rather
        /// than editing this one.
        /// </summary>
        public Data.ScopesType Scopes
        {
            get
            {
                lock (s_LockObject)
                {
                    return s_ScopesType;
                }
            }
        }

        /// <summary>
        /// Clears every scope, including those added through AddScope, and rebuilds the fixed set;
        /// registered types are not cleared, and AddType skips duplicates.
        /// </summary>
        public void ResetScopes()
        {
            CreateFixedScopes();
        }

        /// <summary>
        /// Exact, case-sensitive match; generic scopes count as registered even though they are
        /// left out of Scopes.
        /// </summary>
        public bool IsScopeRegistered(string uri)
        {
            lock (s_LockObject)
            {
                if (s_OnVifScopes.ContainsKey(uri))
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsTypeRegistered(string onvifType)
        {
            lock (s_LockObject)
            {
                // The argument is lower-cased to match how AddType stores entries; a null argument
                // throws.
                if (s_OnVifTypes.Contains(onvifType.ToLower()))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns false both for unknown URIs and for fixed ones; only a registered non-fixed
        /// scope is configurable.
        /// </summary>
        public bool IsScopeConfigurable(string uri)
        {
            lock (s_LockObject)
            {
                if (s_OnVifScopes.ContainsKey(uri))
                {
                    return !s_OnVifScopes[uri].IsFixed;
                }

                return false;
            }
        }

        /// <summary>
        /// A new URI is added; an existing non-fixed URI is replaced with the new flags; an
        /// existing fixed URI is left unchanged without any error. Scopes is regenerated only when
        /// something changed.
        /// </summary>
        public void AddScope(string uri, bool isFixed, bool isGeneric)
        {
            lock (s_LockObject)
            {
                if (!s_OnVifScopes.ContainsKey(uri))
                {
                    s_OnVifScopes.Add(uri, new OnVifScope(uri, isFixed, isGeneric));
                    s_ScopesType = GenerateScopesType();
                }
                else
                {
                    if (!s_OnVifScopes[uri].IsFixed)
                    {
                        s_OnVifScopes.Remove(uri);
                        s_OnVifScopes.Add(uri, new OnVifScope(uri, isFixed, isGeneric));
                        s_ScopesType = GenerateScopesType();
                    }
                }
            }
        }

        /// <summary>
        /// Unknown URIs and fixed URIs are ignored without any error.
        /// </summary>
        public void RemoveScope(string uri)
        {
            lock (s_LockObject)
            {
                if (s_OnVifScopes.ContainsKey(uri))
                {
                    if (!s_OnVifScopes[uri].IsFixed)
                    {
                        s_OnVifScopes.Remove(uri);
                        s_ScopesType = GenerateScopesType();
                    }
                }
            }
        }

        /// <summary>
        /// Stored lower-cased, so adding "Device" and then "device" keeps a single entry;
        /// s_ProbeType is not rebuilt from this set.
        /// </summary>
        public void AddType(string type)
        {
            lock (s_LockObject)
            {
                type = type.ToLower();
                if (!s_OnVifTypes.Contains(type))
                {
                    s_OnVifTypes.Add(type);
                }
            }
        }

        /// <summary>
        /// Returns the literal set by CreateFixedScopes, not a string built from the registered
        /// types.
        /// </summary>
        public string ProbeTypes()
        {
            lock (s_LockObject)
            {
                return s_ProbeType;
            }
        }

        public void StartListeners(int interfaceId)
        {
            lock (m_LockObject)
            {
                //Retrieve the table of instances (if any)
                WSDiscoveryTargetService target;
                if (m_WSDiscoveryDico.TryGetValue(interfaceId, out target))
                {
                    //There's an instance which still exists, stop it before creating a new one
                    target.Dispose();
                    m_WSDiscoveryDico.Remove(interfaceId);
                }

                //Retrieve interface IPAddress and create an instance with the retrieved IP (if any)
                var ipValueString = string.Format("system.networkinterface_{0}.ipaddressv4", interfaceId);
                var ipValue = Framework.Core.ServiceManager.GetInstance().GetPropertyDescription(ipValueString);
                if (ipValue != null)
                {
                    //Retrieve Ip Address as a string
                    var ipToString = (string)ipValue.Value;
                    // Parse throws on text that is not a valid address; the exception leaves the
                    // method after the old listener has already been removed.
                    var ipAddressValue = System.Net.IPAddress.Parse(ipToString);

                    //Check if the address is the unspecified address
                    if (string.Compare(ipAddressValue.ToString(), IPAddress.Any.ToString(), true) != 0)
                    {
                        //Retrieve deviceId property
                        var deviceIdString = (string)Framework.Core.ServiceManager.GetInstance().GetPropertyDescription("system.deviceid").Value;
                        //WebService Port number
                        var webServicePort = Convert.ToInt32(Framework.Core.ServiceManager.GetInstance().GetPropertyDescription("webserver.port").Value);

                        var newTarget = new WSDiscoveryTargetService();
                        // Each listener gets its interface's address, the web server port and the
                        // device id read from the service properties.
                        newTarget.Start(ipAddressValue, webServicePort, interfaceId, deviceIdString);
                        m_WSDiscoveryDico.Add(interfaceId, newTarget);
                    }
                }
            }
        }

        /// <summary>
        /// Disposes every listener and empties the dictionary; the probing timer is left as it is.
        /// </summary>
        public void StopListeners()
        {
            lock (m_LockObject)
            {
                if (m_WSDiscoveryDico.Any())
                {
                    foreach (var target in m_WSDiscoveryDico.Values)
                    {
                        target.Dispose();
                    }
                }

                m_WSDiscoveryDico.Clear();
            }
        }

        /// <summary>
        /// Does nothing, not even arming the timer, when no listener is running. The stored timeout
        /// only grows, except that -1 always wins and any later value replaces -1. Example: after
        /// 5000, a call with 3000 keeps 5000 and re-arms the timer for 5000 ms from now; a call
        /// with -1 stores -1 and the timer never fires.
        /// </summary>
        public void StartProbing(Int32 timeout)
        {
            lock (m_LockObject)
            {
                if (m_WSDiscoveryDico.Any())
                {
                    if (timeout == -1 || timeout > m_LastProbingSessionTimeout)
                    {
                        m_LastProbingSessionTimeout = timeout;
                    }

                    foreach (var target in m_WSDiscoveryDico.Values)
                    {
                        target.StartProbingSession();
                    }

                    // One-shot arming: the period is infinite, so TimerExpired runs once per
                    // arming; with the initial value 0 and a first call of 0, it fires at once.
                    m_ProbingSessionTimer.Change(m_LastProbingSessionTimeout, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Stops the sessions but leaves the timer armed, so TimerExpired still runs later and
        /// raises DeviceDiscoveryStopped.
        /// </summary>
        public void StopProbing()
        {
            lock (m_LockObject)
            {
                if (m_WSDiscoveryDico.Any())
                {
                    foreach (var target in m_WSDiscoveryDico.Values)
                    {
                        target.StopProbingSession();
                    }
                }
            }
        }

        /// <summary>
        /// Returns at once; a new thread waits 5 s, then sends a hello from every listener present
        /// at that moment. Errors are only logged, at Info level.
        /// </summary>
        public void ForceAnnoncement()
        {
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    System.Threading.Thread.Sleep(5000);
                    lock (m_LockObject)
                    {
                        foreach (var target in m_WSDiscoveryDico.Values)
                        {
                            target.SendHelloMessage();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Framework.Logging.IonLogger.GetInstance().Log(Logging.TraceModule.Framework, Logging.TraceLevel.Info, ex.ToString());
                }
            });
            thread.Start();
        }

        /// <summary>
        /// Works like ForceAnnoncement but with no delay, sending a bye from each listener.
        /// </summary>
        public void ForceBye()
        {
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    lock (m_LockObject)
                    {
                        foreach (var target in m_WSDiscoveryDico.Values)
                        {
                            target.SendByeMessage();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Framework.Logging.IonLogger.GetInstance().Log(Logging.TraceModule.Framework, Logging.TraceLevel.Info, ex.ToString());
                }
            });
            thread.Start();
        }

        /// <summary>
        /// Runs under s_LockObject and clears all scopes before adding the fixed ones, so it also
        /// serves as the reset. The hardware and type root scopes are marked generic: they are
        /// registered but kept out of Scopes.
        /// </summary>
        private void CreateFixedScopes()
        {
            lock (s_LockObject)
            {
                s_OnVifScopes.Clear();

                BoardInfoString prodName = default(BoardInfoString);
                BoardInfoWrapper.GetProductName(ref prodName);
                string adaptedProductName = ((string)prodName).Replace(" ", "-");
                s_OnVifScopes.Add("onvif://www.onvif.org/hardware", new OnVifScope("onvif://www.onvif.org/hardware", true, true));
                s_OnVifScopes.Add("onvif://www.onvif.org/type", new OnVifScope("onvif://www.onvif.org/type", true, true));
                s_OnVifScopes.Add($"onvif://www.onvif.org/name/{adaptedProductName}", new OnVifScope($"onvif://www.onvif.org/name/{adaptedProductName}", true, false));
                s_OnVifScopes.Add($"onvif://www.onvif.org/hardware/{adaptedProductName}", new OnVifScope($"onvif://www.onvif.org/hardware/{adaptedProductName}", true, false));
                s_OnVifScopes.Add("onvif://www.onvif.org/type/video_encoder", new OnVifScope("onvif://www.onvif.org/type/video_encoder", true, false));
                s_OnVifScopes.Add("onvif://www.onvif.org/Profile/Streaming", new OnVifScope("onvif://www.onvif.org/Profile/Streaming", true, false));

                // Profile T is advertised on every local board type except OPS.
                if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.BOARDINFO_BOARD_LOCAL) != BoardInfoBoardType.BOARDINFO_BOARDID_OPS)
                {
                    s_OnVifScopes.Add("onvif://www.onvif.org/Profile/T", new OnVifScope("onvif://www.onvif.org/Profile/T", true, false));
                }

                // These scopes go through AddScope, which regenerates Scopes itself; the call
                // reaches this same instance through GetInstance, as described there.
                if (Core.ProductManager.GetInstance().IsFeatureSupported("video.recorder") == true)
                {
                    DiscoveryHelper.GetInstance().AddScope("onvif://www.onvif.org/Profile/G", true, false);
                }

                if (Core.ProductManager.GetInstance().IsFeatureSupported("audio.encoder") == true)
                {
                    DiscoveryHelper.GetInstance().AddScope("onvif://www.onvif.org/type/audio_encoder", true, false);
                }

                // Regenerated once more so that Scopes reflects the fixed set even when neither
                // optional feature is present.
                s_ScopesType = GenerateScopesType();

                AddType("NetworkVideoTransmitter");
                AddType("Device");
                AddType("video_encoder");
                // Set as a literal with namespace prefixes, naming the three types registered just
                // above.
                s_ProbeType = "dn:NetworkVideoTransmitter tds:Device dn:video_encoder";
            }
        }

        private static Data.ScopesType GenerateScopesType()
        {
            var result = new Data.ScopesType();
            var list = new List<string>();

            lock (s_LockObject)
            {
                foreach (var scope in s_OnVifScopes.Values)
                {
                    if (scope.IsGeneric == false)
                    {
                        list.Add($"{scope.Uri} ");
                    }
                }

                result.Text = list.ToArray();
            }

            return result;
        }


        /// <summary>
        /// Relays every device reported through the static WSDiscoveryTargetService event to
        /// DeviceDiscovered; it is subscribed once, in GetInstance.
        /// </summary>
        private static void WSDiscoveryTargetService_DeviceDiscovered(IDeviceInformation deviceInformation)
        {
            DeviceDiscovered?.Invoke(deviceInformation);
        }

        /// <summary>
        /// Timer callback, run on a thread-pool thread. Only when listeners exist does it stop
        /// their sessions, disarm the timer and raise DeviceDiscoveryStopped for OnVif. Handlers
        /// run while m_LockObject is held, so other threads calling StartProbing or StopProbing
        /// wait until the handlers return.
        /// </summary>
        private void TimerExpired(Object stateInfo)
        {
            lock (m_LockObject)
            {
                if (m_WSDiscoveryDico.Any())
                {
                    foreach (var target in m_WSDiscoveryDico.Values)
                    {
                        target.StopProbingSession();
                    }

                    m_ProbingSessionTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    DeviceDiscoveryStopped?.Invoke(UnitDiscoveryProtocol.OnVif);
                }
            }
        }
    }
}
