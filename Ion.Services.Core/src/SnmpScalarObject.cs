/*
 * Exposes device state as SNMP scalar values. Each instance is bound to one SnmpScalarObjectType
 * and one or two indices. Its Data getter turns that type into a property lookup on one of several
 * framework services and converts the property value to the matching SNMP data type. The services
 * are resolved into static fields when instances are built, so every instance shares them, and
 * construction fails unless the SNMP agent and system services can be found. Lookups go through
 * GetPropertyDescription, which asks the service manager by dotted key before the chosen service.
 * Exceptions while reading are caught and answered with an SNMP Null. Writes are handled only for
 * the types IsWritable lists: the Data setter checks type, length and range, pushes the value to
 * the owning service, and bumps a shared counter that GlobalSetIDParameter reports.
 */
using System;
using System.Linq;

using Lextm.SharpSnmpLib;
using Lextm.SharpSnmpLib.Pipeline;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Helpers;
using Ion.Framework.Service;

namespace Ion.Services.Core
{
    /// <summary>
    /// One instance answers for one scalar. m_Type selects the branch taken in Data and IsWritable,
    /// and m_Index and m_Index2 are spliced into dotted property keys such as
    /// system.networkinterface_{0}.name. Two instances of the same type therefore differ only by
    /// their indices, and their reads reach different keys. No instance caches a value: each read
    /// goes back to the services.
    /// </summary>
    public class SnmpScalarObject : ScalarObject
    {
        /// <summary>
        /// Builds an object from a full object identifier string. m_Index is set to 0 and m_Index2
        /// keeps its default of 0, so any index-based case reached through this constructor builds
        /// keys for instance 0, e.g. system.networkinterface_0.name.
        /// </summary>
        public SnmpScalarObject(string oid, SnmpScalarObjectType type)
            : base(new ObjectIdentifier(oid))
        {
            m_Type = type;
            m_Index = 0;

            // Each service field is static and is looked up only while it is still null. The first
            // construction that finds a service fills the field for every later instance. A
            // service that is not registered yet is looked up again by the next construction, and
            // once a field is filled it is never replaced.
            ms_SnmpAgentService = ms_SnmpAgentService == null ? ServiceManager.GetInstance().GetService("SnmpAgentService") : ms_SnmpAgentService;
            ms_SystemService = ms_SystemService == null ? ServiceManager.GetInstance().GetService("SystemService") : ms_SystemService;
            ms_VideoInputManagerService = ms_VideoInputManagerService == null ? ServiceManager.GetInstance().GetService("VideoInputManagerService") : ms_VideoInputManagerService;
            ms_VideoOutputManagerService = ms_VideoOutputManagerService == null ? ServiceManager.GetInstance().GetService("VideoOutputManagerService") : ms_VideoOutputManagerService;
            ms_PtzMgrService = ms_PtzMgrService == null ? ServiceManager.GetInstance().GetService("PtzManager") : ms_PtzMgrService;
            ms_InputPinManagerService = ms_InputPinManagerService == null ? ServiceManager.GetInstance().GetService("InputPinManager") : ms_InputPinManagerService;
            ms_OutputPinManagerService = ms_OutputPinManagerService == null ? ServiceManager.GetInstance().GetService("IOManager") : ms_OutputPinManagerService;
            ms_DisplayOutputManagerService = ms_DisplayOutputManagerService == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") : ms_DisplayOutputManagerService;
            // Only the SNMP agent and system services are required here; the other six fields may
            // stay null. A lookup that then has to fall back to a null service throws
            // NullReferenceException. In the getter that exception is caught and the object reads
            // as Null; in the setter it is wrapped in ArgumentException.
            if ((null == ms_SnmpAgentService) || (null == ms_SystemService))
                throw new Exception("SNMP MIBs must be initialised after the services they pull data from.");
        }


        /// <summary>
        /// Takes the identifier in the dotted form the base class accepts, plus two indices. index1
        /// becomes m_Index, which goes into most property keys. index2 becomes m_Index2, which only
        /// the video source cases use, to pick a stream under a video input.
        /// </summary>
        public SnmpScalarObject(string dots, int index1, int index2, SnmpScalarObjectType type)
            : base(dots)
        {
            m_Type = type;
            m_Index = index1; 
            m_Index2 = index2;

            // Same lazy fill as the other constructor, so both ways of building an instance leave
            // the shared service fields set and enforce the same required pair.
            ms_SnmpAgentService = ms_SnmpAgentService == null ? ServiceManager.GetInstance().GetService("SnmpAgentService") : ms_SnmpAgentService;
            ms_SystemService = ms_SystemService == null ? ServiceManager.GetInstance().GetService("SystemService") : ms_SystemService;
            ms_VideoInputManagerService = ms_VideoInputManagerService == null ? ServiceManager.GetInstance().GetService("VideoInputManagerService") : ms_VideoInputManagerService;
            ms_VideoOutputManagerService = ms_VideoOutputManagerService == null ? ServiceManager.GetInstance().GetService("VideoOutputManagerService") : ms_VideoOutputManagerService;
            ms_PtzMgrService = ms_PtzMgrService == null ? ServiceManager.GetInstance().GetService("PtzManager") : ms_PtzMgrService;
            ms_InputPinManagerService = ms_InputPinManagerService == null ? ServiceManager.GetInstance().GetService("InputPinManager") : ms_InputPinManagerService;
            ms_OutputPinManagerService = ms_OutputPinManagerService == null ? ServiceManager.GetInstance().GetService("IOManager") : ms_OutputPinManagerService;
            ms_DisplayOutputManagerService = ms_DisplayOutputManagerService == null ? ServiceManager.GetInstance().GetService("DisplayManagerService") : ms_DisplayOutputManagerService;
            if ((null == ms_SnmpAgentService) || (null == ms_SystemService))
                throw new Exception("SNMP MIBs must be initialised after the services they pull data from.");
        }

        /// <summary>
        /// Shortcut for single-index objects; it chains to the two-index constructor with m_Index2
        /// set to 0.
        /// </summary>
        public SnmpScalarObject(string dots, int index, SnmpScalarObjectType type)
            : this(dots, index, 0, type)
        {
        }

        /// <summary>
        /// Returns true for exactly the 19 types that have their own case in the Data setter. The
        /// setter's default branch throws AccessFailureException for every other type, so this list
        /// and the setter's cases have to change together.
        /// </summary>
        public override bool IsWritable()
        {
            switch (m_Type)
            {
                case SnmpScalarObjectType.SysContact:
                case SnmpScalarObjectType.SysName:
                case SnmpScalarObjectType.SysLocation:
                case SnmpScalarObjectType.IfAdminStatus:
                case SnmpScalarObjectType.CctvRangeTrueNorthOffset:
                case SnmpScalarObjectType.CctvTimeoutPan:
                case SnmpScalarObjectType.CctvTimeoutTilt:
                case SnmpScalarObjectType.CctvTimeoutZoom:
                case SnmpScalarObjectType.CctvTimeoutFocus:
                case SnmpScalarObjectType.CctvTimeoutIris:
                case SnmpScalarObjectType.CctvPresetGotoPosition:
                case SnmpScalarObjectType.CctvPresetStorePosition:
                case SnmpScalarObjectType.CctvPositionPan:
                case SnmpScalarObjectType.CctvPositionTilt:
                case SnmpScalarObjectType.CctvPositionZoomLens:
                case SnmpScalarObjectType.CctvPositionFocusLens:
                case SnmpScalarObjectType.CctvPositionIrisLens:
                case SnmpScalarObjectType.CctvSystemCameraFeatureControl:
                case SnmpScalarObjectType.CctvSystemLensFeatureControl:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Both accessors dispatch on m_Type. The getter builds a fresh SNMP value on every call
        /// from the current service properties. The setter validates the incoming value and writes
        /// it through the owning service.
        /// </summary>
        public override ISnmpData Data
        {
            get
            {
                DateTime time = DateTime.Now;
                // Starts as the shared Null instance. Any path that breaks without assigning, such
                // as an IonVSourceDescr with no matching stream or the default branch, therefore
                // returns Null.
                ISnmpData result = ms_Null;
                Ion.Framework.Service.PropertyDescription prop = null;

                // Every case, including its casts and Convert calls on property values, runs
                // inside this try. A missing or malformed property makes this one object read as
                // Null instead of throwing to the caller.
                try
                {
                    string name;

                    // Cases come in four shapes: fixed constants, the instance indices echoed
                    // back, counts from BoardInfoWrapper, and property lookups converted to an
                    // SNMP type. Many lookup cases also check the property status and substitute a
                    // default.
                    switch (m_Type)
                    {
                        // The system group reads from the SNMP agent service under snmp.* keys.
                        // Convert.ToString turns whatever object the property holds into text
                        // before it is wrapped as an OctetString.
                        case SnmpScalarObjectType.SysDescr:
                            prop = GetPropertyDescription(ms_SnmpAgentService, "SysDescr", "snmp.sysdescr");
                            result = new OctetString(Convert.ToString(prop.Value));
                            break;

                        // The stored text is parsed into an object identifier here. If the
                        // ObjectIdentifier constructor rejects it, the exception is caught below
                        // and the object reads as Null.
                        case SnmpScalarObjectType.SysObjectId:
                            prop = GetPropertyDescription(ms_SnmpAgentService, "SysObjectId", "snmp.sysobjectid");
                            result = new ObjectIdentifier(Convert.ToString(prop.Value));
                            break;

                        // No service is consulted for uptime; it comes straight from the process
                        // environment.
                        case SnmpScalarObjectType.SysUpTime:
                            // Environment.TickCount is an int count of milliseconds since system
                            // start. The unchecked cast to uint lets it run past int.MaxValue
                            // without going negative. Dividing by 10 gives the hundredths of a
                            // second that TimeTicks carries, e.g. 123456 ms becomes 12345.
                            result = new TimeTicks(unchecked((uint)Environment.TickCount) / 10);
                            break;

                        case SnmpScalarObjectType.SysContact:
                            prop = GetPropertyDescription(ms_SnmpAgentService, "SysContact", "snmp.syscontact");
                            result = new OctetString(Convert.ToString(prop.Value));
                            break;

                        case SnmpScalarObjectType.SysName:
                            prop = GetPropertyDescription(ms_SnmpAgentService, "SysName", "snmp.sysname");
                            result = new OctetString(Convert.ToString(prop.Value));
                            break;

                        case SnmpScalarObjectType.SysLocation:
                            prop = GetPropertyDescription(ms_SnmpAgentService, "SysLocation", "snmp.syslocation");
                            result = new OctetString(Convert.ToString(prop.Value));
                            break;

                        // Read as an integer from the agent service. Convert.ToInt32 accepts a
                        // boxed number or numeric text; other text throws, and the object then
                        // reads as Null.
                        case SnmpScalarObjectType.SysServices:
                            prop = GetPropertyDescription(ms_SnmpAgentService, "SysServices", "snmp.sysservices");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        // The interface count is a single system property. It is not derived by
                        // counting the per-interface keys used below.
                        case SnmpScalarObjectType.IfNumber:
                            prop = GetPropertyDescription(ms_SystemService, "Interfaces", "system.interfaces");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        // Index columns echo the instance number back, so an interface object
                        // built with index 3 answers 3.
                        case SnmpScalarObjectType.IfIndex:
                            result = new Integer32(m_Index);
                            break;

                        case SnmpScalarObjectType.IfDescr:
                            // Per-interface keys splice m_Index into the dotted name, e.g. index 2
                            // reads system.networkinterface_2.name. The short name InterfaceName
                            // is only used if the service manager has nothing under that key.
                            name = string.Format("system.networkinterface_{0}.name", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "InterfaceName", name);
                            result = new OctetString(Convert.ToString(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfType:
                            name = string.Format("system.networkinterface_{0}.type", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "InterfaceType", name);
                            // Only the exact value 71 passes through. Every other value collapses
                            // to 6, so 6, 24 and 117 all read as 6, and a value Convert.ToInt32
                            // cannot handle makes the object read as Null.
                            if (Convert.ToInt32(prop.Value) == 71) //IANAifType wi80211
                                result = new Integer32(71);
                            else
                                result = new Integer32(6); //IANAifType ethernetCsmacd(6)
                            break;

                        // Fixed MTU for every interface; it is not read from the system service.
                        case SnmpScalarObjectType.IfMtu:
                            result = new Integer32(1512);
                            break;

                        case SnmpScalarObjectType.IfSpeed:
                            name = string.Format("system.networkinterface_{0}.currentnicspeed", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "CurrentNicSpeed", name);
                            // The stored speed is multiplied by 1,000,000 before it is sent as a
                            // Gauge32, e.g. a stored 100 becomes 100000000.
                            result = new Gauge32(Convert.ToUInt32(prop.Value) * 1000000);
                            break;

                        // The MAC address is sent as the characters of the stored value's text
                        // form, converted with Convert.ToString.
                        case SnmpScalarObjectType.IfPhysAddress:
                            name = string.Format("system.networkinterface_{0}.macaddress", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "MacAddress", name);
                            result = new OctetString(Convert.ToString(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfAdminStatus:
                            name = string.Format("system.networkinterface_{0}.enabled", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "IsEnabled", name);
                            // A true flag maps to 1 and false to 2. The connected flag in the next
                            // case uses the same mapping.
                            result = new Integer32(Convert.ToBoolean(prop.Value) ? 1 : 2);
                            break;

                        case SnmpScalarObjectType.IfOperStatus:
                            name = string.Format("system.networkinterface_{0}.connected", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "IsConnected", name);
                            result = new Integer32(Convert.ToBoolean(prop.Value) ? 1 : 2);
                            break;

                        case SnmpScalarObjectType.IfLastChange:
                            name = string.Format("system.networkinterface_{0}.lastconnstatuschange", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "LastConnStatusChange", name);
                            // The stored value goes through int and is then reinterpreted as uint
                            // before the divide by 10, the same scaling SysUpTime uses, e.g. a
                            // stored 50000 becomes 5000.
                            result = new TimeTicks(unchecked((uint)Convert.ToInt32(prop.Value)) / 10);
                            break;

                        case SnmpScalarObjectType.IfInOctets:
                            name = string.Format("system.networkinterface_{0}.rxoctets", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "RxOctets", name);
                            // The counter is read as 64 bits and cast to uint. In an unchecked
                            // context this keeps the low 32 bits, so 4294967301 reports as 5 and
                            // the value wraps the way a Counter32 does. Each receive and transmit
                            // counter case below uses the same conversion.
                            result = new Counter32((uint)Convert.ToUInt64(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfInUcastPkts:
                            name = string.Format("system.networkinterface_{0}.rxucastpackets", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "RxUCastPackets", name);
                            result = new Counter32((uint)Convert.ToUInt64(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfInNUcastPkts:
                            name = string.Format("system.networkinterface_{0}.rxnucastpackets", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "RxNUCastPackets", name);
                            result = new Counter32((uint)Convert.ToUInt64(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfInDiscards:
                            name = string.Format("system.networkinterface_{0}.rxdiscards", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "RxDiscards", name);
                            result = new Counter32((uint)Convert.ToUInt64(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfInErrors:
                            name = string.Format("system.networkinterface_{0}.rxerrors", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "RxErrors", name);
                            result = new Counter32((uint)Convert.ToUInt64(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfInUnknownProtos:
                            name = string.Format("system.networkinterface_{0}.rxunknownprotocol", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "RxUnknownProtocol", name);
                            result = new Counter32((uint)Convert.ToUInt64(prop.Value));
                            break;

                        // Transmit counters mirror the receive group, with the tx prefix in place
                        // of rx in both the short property name and the dotted key.
                        case SnmpScalarObjectType.IfOutOctets:
                            name = string.Format("system.networkinterface_{0}.txoctets", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "TxOctets", name);
                            result = new Counter32((uint)Convert.ToUInt64(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfOutUcastPkts:
                            name = string.Format("system.networkinterface_{0}.txucastpackets", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "TxUCastPackets", name);
                            result = new Counter32((uint)Convert.ToUInt64(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfOutNUcastPkts:
                            name = string.Format("system.networkinterface_{0}.txnucastpackets", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "TxNUCastPackets", name);
                            result = new Counter32((uint)Convert.ToUInt64(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfOutDiscards:
                            name = string.Format("system.networkinterface_{0}.txdiscards", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "TxDiscards", name);
                            result = new Counter32((uint)Convert.ToUInt64(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfOutErrors:
                            name = string.Format("system.networkinterface_{0}.txerrors", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "TxErrors", name);
                            result = new Counter32((uint)Convert.ToUInt64(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfOutQLen:
                            name = string.Format("system.networkinterface_{0}.txqueuelen", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "TxQueueLen", name);
                            // The queue length uses the same low-32-bit cast but is reported as a
                            // Gauge32, the SNMP type for a level that can go up and down, instead
                            // of a Counter32.
                            result = new Gauge32((uint)Convert.ToUInt64(prop.Value));
                            break;

                        case SnmpScalarObjectType.IfSpecific:
                            // Fixed object identifier 0.0 for every interface.
                            result = new ObjectIdentifier("0.0");
                            break;

                        case SnmpScalarObjectType.IpAdEntAddr:
                            name = string.Format("system.networkinterface_{0}.ipaddressv4", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "IPv4Address", name);
                            // The IPv4 address and mask are read as text and parsed into an SNMP
                            // IP value. Any exception from parsing is caught below and gives Null.
                            result = new IP(Convert.ToString(prop.Value));
                            break;

                        case SnmpScalarObjectType.IpAdEntIfIndex:
                            // The address row points back to its interface row by reusing m_Index,
                            // so an address object built with index 2 reports interface 2.
                            result = new Integer32(m_Index);
                            break;

                        case SnmpScalarObjectType.IpAdEntNetMask:
                            name = string.Format("system.networkinterface_{0}.subnetmaskv4", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "IPv4SubnetMask", name);
                            result = new IP(Convert.ToString(prop.Value));
                            break;

                        case SnmpScalarObjectType.IpAdEntBcastAddr:
                            // Fixed value 1 sent as an integer; it is not derived from the address
                            // or the mask.
                            result = new Integer32(1);
                            break;

                        case SnmpScalarObjectType.IpAdEntReasmMaxSize:
                            // Fixed 65535 for every row; it is not read from any service.
                            result = new Integer32(65535);
                            break;

                        case SnmpScalarObjectType.GlobalSetIDParameter:
                            // Reports the shared count of setter calls that finished without
                            // throwing. The counter is static, so a write through any instance
                            // raises the value every instance reads here, e.g. three completed
                            // writes read as 3.
                            result = new Integer32(ms_SetId);
                            break;

                        case SnmpScalarObjectType.GlobalMaxModules:
                            prop = GetPropertyDescription(ms_SystemService, "MaxModules", "system.maxmodules");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        // Module rows echo m_Index, as the interface rows do.
                        case SnmpScalarObjectType.GlobalModuleNumber:
                            result = new Integer32(m_Index);
                            break;

                        case SnmpScalarObjectType.GlobalModuleDeviceNode:
                            // Module keys follow the interface pattern with system.module_{0},
                            // e.g. index 1 reads system.module_1.devicenode. The device node text
                            // is then parsed as an object identifier.
                            name = string.Format("system.module_{0}.devicenode", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "DeviceNode", name);
                            result = new ObjectIdentifier(Convert.ToString(prop.Value));
                            break;

                        case SnmpScalarObjectType.GlobalModuleMake:
                            name = string.Format("system.module_{0}.make", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "Make", name);
                            result = new OctetString(Convert.ToString(prop.Value));
                            break;

                        case SnmpScalarObjectType.GlobalModuleModel:
                            name = string.Format("system.module_{0}.model", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "Model", name);
                            result = new OctetString(Convert.ToString(prop.Value));
                            break;

                        case SnmpScalarObjectType.GlobalModuleVersion:
                            name = string.Format("system.module_{0}.version", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "Version", name);
                            result = new OctetString(Convert.ToString(prop.Value));
                            break;

                        case SnmpScalarObjectType.GlobalModuleType:
                            name = string.Format("system.module_{0}.type", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "Type", name);
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.GlobalControllerBaseStandards:
                            // A single system-wide string, not a per-module value.
                            prop = GetPropertyDescription(ms_SystemService, "ControllerBaseStandards", "system.controllerbasestandards");
                            result = new OctetString(Convert.ToString(prop.Value));
                            break;

                        // PTZ range, timeout, preset and position-query values are plain integers
                        // from the PTZ manager under ptz.* keys. None of the Cctv cases use
                        // m_Index, so every instance of one Cctv type reads the same value.
                        case SnmpScalarObjectType.CctvRangeMaximumPreset:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangeMaximumPreset", "ptz.cctvrangemaximumpreset");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvRangePanLeftLimit:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangePanLeftLimit", "ptz.cctvrangepanleftlimit");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvRangePanRightLimit:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangePanRightLimit", "ptz.cctvrangepanrightlimit");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvRangePanHomePosition:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangePanHomePosition", "ptz.cctvrangepanhomeposition");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                       // Read like the other range values but also writable. The setter accepts 0
                       // through 35999, or exactly 65535, and stores it under this same key.
                       case SnmpScalarObjectType.CctvRangeTrueNorthOffset:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangeTrueNorthOffset", "ptz.cctvrangetruenorthoffset");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvRangeTiltUpLimit:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangeTiltUpLimit", "ptz.cctvrangetiltuplimit");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvRangeTiltDownLimit:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangeTiltDownLimit", "ptz.cctvrangetiltdownlimit");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvRangeZoomLimit:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangeZoomLimit", "ptz.cctvrangezoomlimit");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvRangeFocusLimit:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangeFocusLimit", "ptz.cctvrangefocuslimit");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvRangeIrisLimit:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangeIrisLimit", "ptz.cctvrangeirislimit");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvRangeMinimumPanStepAngle:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangeMinimumPanStepAngle", "ptz.cctvrangeminimumpanstepangle");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvRangeMinimumTiltStepAngle:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangeMinimumTiltStepAngle", "ptz.cctvrangeminimumtiltstepangle");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        // The five timeout values are writable, and the setter limits each of them
                        // to 0 through 65535.
                        case SnmpScalarObjectType.CctvTimeoutPan:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvTimeoutPan", "ptz.cctvtimeoutpan");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvTimeoutTilt:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvTimeoutTilt", "ptz.cctvtimeouttilt");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvTimeoutZoom:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvTimeoutZoom", "ptz.cctvtimeoutzoom");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvTimeoutFocus:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvTimeoutFocus", "ptz.cctvtimeoutfocus");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvTimeoutIris:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvTimeoutIris", "ptz.cctvtimeoutiris");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        // The goto and store preset values are writable in 0 through 255. Reading
                        // returns whatever integer the PTZ manager holds for them.
                        case SnmpScalarObjectType.CctvPresetGotoPosition:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPresetGotoPosition", "ptz.cctvpresetgotoposition");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvPresetStorePosition:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPresetStorePosition", "ptz.cctvpresetstoreposition");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvPresetPositionQuery:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPresetPositionQuery", "ptz.cctvpresetpositionquery");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvPositionPan:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionPan", "ptz.cctvpositionpan");
                            // Position values arrive as a PositionReference, and its Data bytes
                            // are sent as an OctetString. The setter builds the same wrapper type
                            // from exactly 4 bytes. A property holding any other type fails the
                            // cast and the object reads as Null.
                            PositionReference pr = (PositionReference)prop.Value;
                            result = new OctetString(pr.Data);
                            break;

                        case SnmpScalarObjectType.CctvPositionTilt:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionTilt", "ptz.cctvpositiontilt");
                            // pr was declared in the Pan case above. All switch sections share one
                            // scope, so the later position cases assign it without declaring it
                            // again.
                            pr = (PositionReference)prop.Value;
                            result = new OctetString(pr.Data);
                            break;

                        case SnmpScalarObjectType.CctvPositionZoomLens:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionZoomLens", "ptz.cctvpositionzoomlens");
                            pr = (PositionReference)prop.Value;
                            result = new OctetString(pr.Data);
                            break;

                        case SnmpScalarObjectType.CctvPositionFocusLens:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionFocusLens", "ptz.cctvpositionfocuslens");
                            pr = (PositionReference)prop.Value;
                            result = new OctetString(pr.Data);
                            break;

                        case SnmpScalarObjectType.CctvPositionIrisLens:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionIrisLens", "ptz.cctvpositionirislens");
                            pr = (PositionReference)prop.Value;
                            result = new OctetString(pr.Data);
                            break;

                        case SnmpScalarObjectType.CctvPositionQueryPan:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionQueryPan", "ptz.cctvpositionquerypan");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvPositionQueryTilt:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionQueryTilt", "ptz.cctvpositionquerytilt");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvPositionQueryZoom:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionQueryZoom", "ptz.cctvpositionqueryzoom");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvPositionQueryFocus:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionQueryFocus", "ptz.cctvpositionqueryfocus");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.CctvPositionQueryIris:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionQueryIris", "ptz.cctvpositionqueryiris");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        // Feature control uses the same byte-wrapper pattern with
                        // CameraFeatureControl. The setter requires exactly 2 bytes for it.
                        case SnmpScalarObjectType.CctvSystemCameraFeatureControl:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvSystemCameraFeatureControl", "ptz.cctvsystemcamerafeaturecontrol");
                            CameraFeatureControl cfc = (CameraFeatureControl)prop.Value;
                            result = new OctetString(cfc.Data);
                            break;

                        // Status and equipped both unwrap a CameraFeatureStatus, read from
                        // different keys. Neither of them is writable.
                        case SnmpScalarObjectType.CctvSystemCameraFeatureStatus:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvSystemCameraFeatureStatus", "ptz.cctvsystemcamerafeaturestatus");
                            CameraFeatureStatus cfs = (CameraFeatureStatus)prop.Value;
                            result = new OctetString(cfs.Data);
                            break;

                        case SnmpScalarObjectType.CctvSystemCameraEquipped:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvSystemCameraEquipped", "ptz.cctvsystemcameraequipped");
                            CameraFeatureStatus cfe = (CameraFeatureStatus)prop.Value;
                            result = new OctetString(cfe.Data);
                            break;

                        // Lens features mirror the camera ones with LenFeatureControl and
                        // LenFeatureStatus. Only the control value is writable, again as exactly 2
                        // bytes.
                        case SnmpScalarObjectType.CctvSystemLensFeatureControl:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvSystemLensFeatureControl", "ptz.cctvsystemlensfeaturecontrol");
                            LenFeatureControl lfc = (LenFeatureControl)prop.Value;
                            result = new OctetString(lfc.Data);
                            break;

                        case SnmpScalarObjectType.CctvSystemLensFeatureStatus:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvSystemLensFeatureStatus", "ptz.cctvsystemlensfeaturestatus");
                            LenFeatureStatus lfs = (LenFeatureStatus)prop.Value;
                            result = new OctetString(lfs.Data);
                            break;

                        case SnmpScalarObjectType.CctvSystemLensEquipped:
                            prop = GetPropertyDescription(ms_PtzMgrService, "CctvSystemLensEquipped", "ptz.cctvsystemlensequipped");
                            LenFeatureStatus lfe = (LenFeatureStatus)prop.Value;
                            result = new OctetString(lfe.Data);
                            break;

                        case SnmpScalarObjectType.IonSysCpuUsage:
                            prop = GetPropertyDescription(ms_SystemService, "CpuUsage", "system.cpuusage");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.IonSysMemUsage:
                            // Memory usage is derived instead of read: it is 100 minus the free
                            // percentage from IonPerformanceCounter, e.g. 37 percent free reads as
                            // 63.
                            result = new Integer32(100 - Ion.Framework.Helpers.IonPerformanceCounter.MemFreePercent);
                            break;

                        case SnmpScalarObjectType.IonSysTemperature:
                            prop = GetPropertyDescription(ms_SystemService, "Temperature", "system.temperature");
                            result = new Integer32(Convert.ToInt32(prop.Value));
                            break;

                        case SnmpScalarObjectType.IonVInNumber:
                            // Counts come from the board description through BoardInfoWrapper,
                            // queried with the shared ms_AllCpus selector, and are cast to int for
                            // Integer32.
                            result = new Integer32((int)BoardInfoWrapper.GetVideoInputCount(ms_AllCpus));
                            break;

                        case SnmpScalarObjectType.IonVInIndex:
                            result = new Integer32(m_Index);
                            break;

                        case SnmpScalarObjectType.IonVInDescr:
                            // The description is built from the index alone, e.g. index 4 gives
                            // videoinput_4. No service is consulted.
                            result = new OctetString(string.Format("videoinput_{0}", m_Index));
                            break;

                        case SnmpScalarObjectType.IonVInAnalogSignalLock:
                            name = string.Format("videoinput_{0}.inputlockstate", m_Index);
                            prop = GetPropertyDescription(ms_VideoInputManagerService, "InputLockState", name);
                            // This guard, repeated in many cases below, treats a missing property,
                            // or one whose status is DataError or DateUnavailable, as no data. The
                            // case then uses a fixed default instead of converting Value.
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                string lockState = prop.Value as string;
                                // Only the exact lowercase text lock counts as locked. Any other
                                // text, or a non-string value that the as cast turns into null,
                                // reads as Unlocked (2).
                                result = new Integer32((lockState == "lock") ? (int)LockState.Locked : (int)LockState.Unlocked);
                            }
                            else
                            {
                                // Missing data reports Unlocked instead of Null, so a dead input
                                // and an unlocked one read the same.
                                result = new Integer32((int)LockState.Unlocked);
                            }
                            break;

                        case SnmpScalarObjectType.IonVInAnalogStandard:
                            name = string.Format("videoinput_{0}.standard", m_Index);
                            prop = GetPropertyDescription(ms_VideoInputManagerService, "Standard", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                string std = prop.Value as string;
                                // Only the exact text NTSC maps to Ntsc (1). Every other string,
                                // including null, maps to Pal (2), while missing data falls back
                                // to Ntsc.
                                result = new Integer32((std == "NTSC") ? (int)AnalogStandard.Ntsc : (int)AnalogStandard.Pal);
                            }
                            else
                            {
                                result = new Integer32((int)AnalogStandard.Ntsc);
                            }
                            break;

                        case SnmpScalarObjectType.IonVSourceIndex:
                            // Source rows are addressed by both indices. This column echoes the
                            // second one, m_Index2.
                            result = new Integer32(m_Index2);
                            break;

                        case SnmpScalarObjectType.IonVSourceDescr:
                            // Asks the service manager for sub-component names under
                            // videoinput_{m_Index}:0 that match the h264_, h265_ or mjpeg_
                            // prefixes, and keeps the first one ending in _{m_Index2}. For m_Index
                            // 1 and m_Index2 2, h264_2 matches but h264_12 does not, because the
                            // suffix test includes the underscore.
                            string compName = (from s in ms_ServiceManager.GetPropertySubComponentNames(string.Format("videoinput_{0}:0", m_Index), "h264_,h265_,mjpeg_", true) where s.EndsWith(string.Format("_{0}", m_Index2)) select s).FirstOrDefault();
                            // With no match the case breaks and the Null default stands. With a
                            // match the text is, for the example above, videoinput_1.h264_2.
                            if (!String.IsNullOrWhiteSpace(compName))
                                result = new OctetString(string.Format("videoinput_{0}.{1}", m_Index, compName));
                            break;

                        case SnmpScalarObjectType.IonVSourceStreamPresent:
                            // The same stream search runs again. The matched name then goes into a
                            // key with the :0 suffix, e.g. videoinput_1:0.h264_2.streampresent.
                            compName = (from s in ms_ServiceManager.GetPropertySubComponentNames(string.Format("videoinput_{0}:0", m_Index), "h264_,h265_,mjpeg_", true) where s.EndsWith(string.Format("_{0}", m_Index2)) select s).FirstOrDefault();
                            if (!String.IsNullOrWhiteSpace(compName))
                            {
                                name = string.Format("videoinput_{0}:0.{1}.streampresent", m_Index, compName);
                                prop = GetPropertyDescription(ms_VideoInputManagerService, "StreamPresent", name);
                                // A true flag gives Present (1) and false gives NotPresent (2). No
                                // matching stream and missing data both report NotPresent instead
                                // of Null.
                                if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                                    result = new Integer32(Convert.ToBoolean(prop.Value) ? (int)StreamPresent.Present : (int)StreamPresent.NotPresent);
                                else
                                    result = new Integer32((int)StreamPresent.NotPresent);
                            }
                            else
                                result = new Integer32((int)StreamPresent.NotPresent);
                            break;

                        case SnmpScalarObjectType.IonVOutNumber:
                            // The output count uses the same board query as the input count, with
                            // the same ms_AllCpus selector.
                            result = new Integer32((int)BoardInfoWrapper.GetVideoOutputCount(ms_AllCpus));
                            break;

                        case SnmpScalarObjectType.IonVOutIndex:
                            result = new Integer32(m_Index);
                            break;

                        case SnmpScalarObjectType.IonVOutDescr:
                            // Built from the index alone, e.g. index 2 gives videooutput_2.
                            result = new OctetString(string.Format("videooutput_{0}", m_Index));
                            break;

                        case SnmpScalarObjectType.IonVOutAnalogSignalLock:
                            name = string.Format("videooutput_{0}:0.outputconnector", m_Index);
                            // Analog lock is reported only for a BNC connector: the connector is
                            // read first, and the connected flag is read only when the connector
                            // text is exactly BNC.
                            prop = GetPropertyDescription(ms_VideoOutputManagerService, "OutputConnector", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                string cxn = prop.Value as string;
                                if (cxn == "BNC")
                                {
                                    name = string.Format("videooutput_{0}:0.connected", m_Index);
                                    prop = GetPropertyDescription(ms_VideoOutputManagerService, "Connected", name);
                                    // Any other connector, or missing data at either step, gives
                                    // NotConnected (2). The (bool) cast unboxes the value
                                    // directly, so a Connected value stored as anything but a
                                    // boolean throws and the object reads as Null.
                                    if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                                        result = new Integer32((bool)prop.Value ? (int)StreamState.Connected : (int)StreamState.NotConnected);
                                    else
                                        result = new Integer32((int)StreamState.NotConnected);
                                }
                                else
                                    result = new Integer32((int)StreamState.NotConnected);
                            }
                            else
                                result = new Integer32((int)StreamState.NotConnected);
                            break;

                        case SnmpScalarObjectType.IonVOutAnalogStandard:
                            name = string.Format("videooutput_{0}:0.outputformat", m_Index);
                            // The output analog standard reads outputformat and uses the same
                            // NTSC-or-Pal mapping and Ntsc fallback as the input case.
                            prop = GetPropertyDescription(ms_VideoOutputManagerService, "OutputFormat", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                string std = prop.Value as string;
                                result = new Integer32((std == "NTSC") ? (int)AnalogStandard.Ntsc : (int)AnalogStandard.Pal);
                            }
                            else
                            {
                                result = new Integer32((int)AnalogStandard.Ntsc);
                            }
                            break;

                        case SnmpScalarObjectType.IonVOutDigitalConnState:
                            name = string.Format("videooutput_{0}:0.outputconnector", m_Index);
                            // Digital connection state is the HDMI counterpart of the analog lock
                            // case. Only a connector reading exactly HDMI leads to the connected
                            // flag being read.
                            prop = GetPropertyDescription(ms_VideoOutputManagerService, "OutputConnector", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                string cxn = prop.Value as string;
                                if (cxn == "HDMI")
                                {
                                    name = string.Format("videooutput_{0}:0.connected", m_Index);
                                    prop = GetPropertyDescription(ms_VideoOutputManagerService, "Connected", name);
                                    if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                                        result = new Integer32((bool)prop.Value ? (int)StreamState.Connected : (int)StreamState.NotConnected);
                                    else
                                        result = new Integer32((int)StreamState.NotConnected);
                                }
                                else
                                    result = new Integer32((int)StreamState.NotConnected);
                            }
                            else
                                result = new Integer32((int)StreamState.NotConnected);
                            break;

                        case SnmpScalarObjectType.IonVOutDigitalStandard:
                            name = string.Format("videooutput_{0}:0.outputhdformat", m_Index);
                            prop = GetPropertyDescription(ms_VideoOutputManagerService, "OutputHdFormat", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                string fmt = prop.Value as string;
                                // The format texts 720p, 1080i and 1080p30 map to 1, 3 and 8. Any
                                // other text, e.g. 1080p50, reports Hdmi720p (1), the same value
                                // missing data gives.
                                switch (fmt)
                                {
                                    case "720p":
                                        result = new Integer32((int)DigitalStandard.Hdmi720p);
                                        break;
                                    case "1080i":
                                        result = new Integer32((int)DigitalStandard.Hdmi1080i);
                                        break;
                                    case "1080p30":
                                        result = new Integer32((int)DigitalStandard.Hdmi1080p30);
                                        break;
                                    default:
                                        result = new Integer32((int)DigitalStandard.Hdmi720p);
                                        break;
                                }
                            }
                            else
                            {
                                result = new Integer32((int)DigitalStandard.Hdmi720p);
                            }
                            break;

                        case SnmpScalarObjectType.IonVOutStream1State:
                            // Stream slots 1 to 4 each have their own case. The cases differ only
                            // in the p2pconnection_N part of the key.
                            name = string.Format("videooutput_{0}:0.p2pconnection_1.activeconnectionstatus", m_Index);
                            prop = GetPropertyDescription(ms_VideoOutputManagerService, "ActiveConnectionStatus", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                string sts = prop.Value as string;
                                // Both connected and passive count as Connected (1). Any other
                                // status text, or a non-string value, reads NotConnected (2).
                                result = new Integer32((sts == "connected" || sts == "passive") ? (int)StreamState.Connected : (int)StreamState.NotConnected);
                            }
                            else
                                result = new Integer32((int)StreamState.NotConnected);
                            break;

                        case SnmpScalarObjectType.IonVOutStream2State:
                            name = string.Format("videooutput_{0}:0.p2pconnection_2.activeconnectionstatus", m_Index);
                            prop = GetPropertyDescription(ms_VideoOutputManagerService, "ActiveConnectionStatus", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                string sts = prop.Value as string;
                                result = new Integer32((sts == "connected" || sts == "passive") ? (int)StreamState.Connected : (int)StreamState.NotConnected);
                            }
                            else
                                result = new Integer32((int)StreamState.NotConnected);
                            break;

                        case SnmpScalarObjectType.IonVOutStream3State:
                            name = string.Format("videooutput_{0}:0.p2pconnection_3.activeconnectionstatus", m_Index);
                            prop = GetPropertyDescription(ms_VideoOutputManagerService, "ActiveConnectionStatus", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                string sts = prop.Value as string;
                                result = new Integer32((sts == "connected" || sts == "passive") ? (int)StreamState.Connected : (int)StreamState.NotConnected);
                            }
                            else
                                result = new Integer32((int)StreamState.NotConnected);
                            break;

                        case SnmpScalarObjectType.IonVOutStream4State:
                            name = string.Format("videooutput_{0}:0.p2pconnection_4.activeconnectionstatus", m_Index);
                            prop = GetPropertyDescription(ms_VideoOutputManagerService, "ActiveConnectionStatus", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                string sts = prop.Value as string;
                                result = new Integer32((sts == "connected" || sts == "passive") ? (int)StreamState.Connected : (int)StreamState.NotConnected);
                            }
                            else
                                result = new Integer32((int)StreamState.NotConnected);
                            break;

                        case SnmpScalarObjectType.IonVOutStream1Liveness:
                            name = string.Format("videooutput_{0}:0.p2pconnection_1.liveness", m_Index);
                            prop = GetPropertyDescription(ms_VideoOutputManagerService, "Liveness", name);
                            // Liveness is unboxed as bool: true gives Live (1) and false gives
                            // NoData (2). A non-boolean value throws, and the object reads as
                            // Null.
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                                result = new Integer32((bool)prop.Value ? (int)StreamLivenessState.Live : (int)StreamLivenessState.NoData);
                            else
                                result = new Integer32((int)StreamLivenessState.NoData);
                            break;

                        case SnmpScalarObjectType.IonVOutStream2Liveness:
                            name = string.Format("videooutput_{0}:0.p2pconnection_2.liveness", m_Index);
                            prop = GetPropertyDescription(ms_VideoOutputManagerService, "Liveness", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                                result = new Integer32((bool)prop.Value ? (int)StreamLivenessState.Live : (int)StreamLivenessState.NoData);
                            else
                                result = new Integer32((int)StreamLivenessState.NoData);
                            break;

                        case SnmpScalarObjectType.IonVOutStream3Liveness:
                            name = string.Format("videooutput_{0}:0.p2pconnection_3.liveness", m_Index);
                            prop = GetPropertyDescription(ms_VideoOutputManagerService, "Liveness", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                                result = new Integer32((bool)prop.Value ? (int)StreamLivenessState.Live : (int)StreamLivenessState.NoData);
                            else
                                result = new Integer32((int)StreamLivenessState.NoData);
                            break;

                        case SnmpScalarObjectType.IonVOutStream4Liveness:
                            name = string.Format("videooutput_{0}:0.p2pconnection_4.liveness", m_Index);
                            prop = GetPropertyDescription(ms_VideoOutputManagerService, "Liveness", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                                result = new Integer32((bool)prop.Value ? (int)StreamLivenessState.Live : (int)StreamLivenessState.NoData);
                            else
                                result = new Integer32((int)StreamLivenessState.NoData);
                            break;

                        case SnmpScalarObjectType.IonIoInNumber:
                            // Pin and relay counts come from the board description, like the video
                            // counts.
                            result = new Integer32((int)BoardInfoWrapper.GetNbIoInputs(ms_AllCpus));
                            break;

                        case SnmpScalarObjectType.IonIoInIndex:
                            result = new Integer32(m_Index);
                            break;

                        case SnmpScalarObjectType.IonIoInDescr:
                            // Built from the index alone, e.g. index 3 gives inputpin_3.
                            result = new OctetString(string.Format("inputpin_{0}", m_Index));
                            break;

                        case SnmpScalarObjectType.IonIoInPinState:
                            name = string.Format("inputpin_{0}:0.state", m_Index);
                            prop = GetPropertyDescription(ms_InputPinManagerService, "State", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                string st = prop.Value as string;
                                // Only the exact text on maps to Closed (2). Any other text, such
                                // as off, maps to Open (1), as does missing data; the enum puts
                                // Open at 1 and Closed at 2.
                                result = new Integer32((st == "on") ? (int)DigitalIoState.Closed : (int)DigitalIoState.Open);
                            }
                            else
                                result = new Integer32((int)DigitalIoState.Open);
                            break;

                        case SnmpScalarObjectType.IonIoOutNumber:
                            result = new Integer32((int)BoardInfoWrapper.GetNbIoOutputs(ms_AllCpus));
                            break;

                        case SnmpScalarObjectType.IonIoOutIndex:
                            result = new Integer32(m_Index);
                            break;

                        case SnmpScalarObjectType.IonIoOutDescr:
                            result = new OctetString(string.Format("outputrelay_{0}", m_Index));
                            break;

                        case SnmpScalarObjectType.IonIoOutPinState:
                            name = string.Format("outputrelay_{0}:0.state", m_Index);
                            // The relay state comes from the service resolved under the name
                            // IOManager. The exact text closed maps to Closed (2) and anything
                            // else to Open (1).
                            prop = GetPropertyDescription(ms_OutputPinManagerService, "State", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                string st = prop.Value as string;
                                result = new Integer32((st == "closed") ? (int)DigitalIoState.Closed : (int)DigitalIoState.Open);
                            }
                            else
                                result = new Integer32((int)DigitalIoState.Open);
                            break;

                        case SnmpScalarObjectType.IonDOutNumber:
                            // The display output count comes from the board description, like the
                            // other counts.
                            result = new Integer32((int)BoardInfoWrapper.GetDisplayOutputCount(ms_AllCpus));
                            break;

                        case SnmpScalarObjectType.IonDOutIndex:
                            result = new Integer32(m_Index);
                            break;

                        case SnmpScalarObjectType.IonDOutConnected:
                            name = string.Format("displayoutput_{0}:0.connected", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Connected", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                // Convert.ToBoolean also accepts the strings True and False,
                                // unlike the (bool) unboxing used in the video output cases.
                                bool cxn = Convert.ToBoolean(prop.Value);
                                result = new Integer32(cxn ? (int)DisplayOutputConnState.Connected : (int)DisplayOutputConnState.NotConnected);
                            }
                            else
                             result = new Integer32((int)DisplayOutputConnState.NotConnected);
                            break;

                        case SnmpScalarObjectType.IonDOutResolution:
                            name = string.Format("displayoutput_{0}:0.resolution", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Resolution", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = prop.Value as string;
                                // The resolution text is passed through as an OctetString. Missing
                                // data gives an empty string instead of Null.
                                result = new OctetString(fmt);
                            }
                            else
                                result = new OctetString("");
                            break;

                        case SnmpScalarObjectType.IonDOutSelectedView:
                            name = string.Format("displayoutput_{0}:0.selectedview", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "SelectedView", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                // The selected view number defaults to 1 when the property has no
                                // usable value.
                                int sv = Convert.ToInt32(prop.Value);
                                result = new Integer32(sv);
                            }
                            else
                                result = new Integer32(1);
                            break;

                        case SnmpScalarObjectType.IonStaticViewNumber:
                            // Fixed number of static views; it is not read from the display
                            // service.
                            result = new Integer32(5);
                            break;

                        case SnmpScalarObjectType.IonSequenceViewNumber:
                            // Fixed number of sequence views, also constant.
                            result = new Integer32(4);
                            break;

                        case SnmpScalarObjectType.IonStaticViewIndex:
                            result = new Integer32(m_Index);
                            break;

                        case SnmpScalarObjectType.IonStaticViewName:
                            // Static views are keyed by the bare index as view_{m_Index}. The
                            // sequence views below add 1000 to the index.
                            name = string.Format("view_{0}:0.name", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Name", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = prop.Value as string;
                                result = new OctetString(fmt);
                            }
                            else
                                result = new OctetString("");
                            break;

                        case SnmpScalarObjectType.IonStaticViewTileLayout:
                            name = string.Format("view_{0}:0.tilelayout", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "TileLayout", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = prop.Value as string;
                                result = new OctetString(fmt);
                            }
                            else
                                result = new OctetString("");
                            break;

                        case SnmpScalarObjectType.IonStaticViewTileNumber:
                            name = string.Format("view_{0}:0.tilelayout", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "TileLayout", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                // The tile count is computed from the layout text by character
                                // position. Characters 0 and 2 are read as single digits, and
                                // character 1 chooses the operation.
                                var fmt = (prop.Value as string).ToCharArray();
                                // An x means multiply and any other character means add: 2x2 gives
                                // 4, 3x3 gives 9, 1+5 gives 6. A text shorter than three
                                // characters, or a non-string value, throws and the object reads
                                // as Null.
                                if (fmt[1] == 'x')
                                    result = new Integer32((fmt[0] - '0') * (fmt[2] - '0'));
                                else
                                    result = new Integer32((fmt[0] - '0') + (fmt[2] - '0'));
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile1DataSource:
                            // Each of the 16 tiles has a DataSource case and an Osd case,
                            // differing only in the tile_N part of the key. Both kinds read an
                            // integer and fall back to 0 on missing data.
                            name = string.Format("view_{0}:0.tile_1.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile1Osd:
                            name = string.Format("view_{0}:0.tile_1.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile2DataSource:
                            name = string.Format("view_{0}:0.tile_2.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile2Osd:
                            name = string.Format("view_{0}:0.tile_2.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile3DataSource:
                            name = string.Format("view_{0}:0.tile_3.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile3Osd:
                            name = string.Format("view_{0}:0.tile_3.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile4DataSource:
                            name = string.Format("view_{0}:0.tile_4.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile4Osd:
                            name = string.Format("view_{0}:0.tile_4.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile5DataSource:
                            name = string.Format("view_{0}:0.tile_5.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile5Osd:
                            name = string.Format("view_{0}:0.tile_5.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile6DataSource:
                            name = string.Format("view_{0}:0.tile_6.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile6Osd:
                            name = string.Format("view_{0}:0.tile_6.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile7DataSource:
                            name = string.Format("view_{0}:0.tile_7.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile7Osd:
                            name = string.Format("view_{0}:0.tile_7.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile8DataSource:
                            name = string.Format("view_{0}:0.tile_8.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile8Osd:
                            name = string.Format("view_{0}:0.tile_8.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile9DataSource:
                            name = string.Format("view_{0}:0.tile_9.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile9Osd:
                            name = string.Format("view_{0}:0.tile_9.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile10DataSource:
                            name = string.Format("view_{0}:0.tile_10.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile10Osd:
                            name = string.Format("view_{0}:0.tile_10.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile11DataSource:
                            name = string.Format("view_{0}:0.tile_11.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile11Osd:
                            name = string.Format("view_{0}:0.tile_11.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile12DataSource:
                            name = string.Format("view_{0}:0.tile_12.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile12Osd:
                            name = string.Format("view_{0}:0.tile_12.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile13DataSource:
                            name = string.Format("view_{0}:0.tile_13.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile13Osd:
                            name = string.Format("view_{0}:0.tile_13.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile14DataSource:
                            name = string.Format("view_{0}:0.tile_14.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile14Osd:
                            name = string.Format("view_{0}:0.tile_14.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile15DataSource:
                            name = string.Format("view_{0}:0.tile_15.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile15Osd:
                            name = string.Format("view_{0}:0.tile_15.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonTile16DataSource:
                            name = string.Format("view_{0}:0.tile_16.datasource", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.ionTile16Osd:
                            name = string.Format("view_{0}:0.tile_16.osd", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Osd", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int ds = Convert.ToInt32(prop.Value);
                                result = new Integer32(ds);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonSequenceViewIndex:
                            result = new Integer32(m_Index);
                            break;

                        case SnmpScalarObjectType.IonSequenceViewName:
                            // Sequence view rows map to stored views numbered from 1000 up, e.g.
                            // m_Index 2 reads view_1002:0.name. This keeps them apart from the
                            // static views, which are read with the bare index.
                            name = string.Format("view_{0}:0.name", m_Index + 1000);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Name", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = prop.Value as string;
                                result = new OctetString(fmt);
                            }
                            else
                                result = new OctetString("");
                            break;

                        case SnmpScalarObjectType.IonSequenceViewSequence:
                            name = string.Format("view_{0}:0.viewsequence", m_Index + 1000);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "ViewSequence", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = prop.Value as string;
                                // The sequence contents are passed through as the stored text.
                                result = new OctetString(fmt);
                            }
                            else
                                result = new OctetString("");
                            break;

                        case SnmpScalarObjectType.IonSequenceViewInterval:
                            name = string.Format("view_{0}:0.viewsequenceinterval", m_Index + 1000);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "ViewSequenceInterval", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                int sv = Convert.ToInt32(prop.Value);
                                result = new Integer32(sv);
                            }
                            else
                                result = new Integer32(10);
                            break;

                        case SnmpScalarObjectType.IonDatasourceNumber:
                            // Fixed count of 32 data sources.
                            result = new Integer32(32);
                            break;

                        case SnmpScalarObjectType.IonDatasourceIndex:
                            result = new Integer32(m_Index);
                            break;

                        case SnmpScalarObjectType.IonDatasourceName:
                            // Data source rows use datasource_{m_Index}:0 keys on the display
                            // output service.
                            name = string.Format("datasource_{0}:0.name", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Name", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = prop.Value as string;
                                result = new OctetString(fmt);
                            }
                            else
                                result = new OctetString("");
                            break;

                        case SnmpScalarObjectType.IonDatasourceEnabled:
                            name = string.Format("datasource_{0}:0.enabled", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "Enabled", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = Convert.ToBoolean(prop.Value);
                                // EnabledState is used here, so true reads 1 and false reads 0.
                                // Missing data also gives 0, the Disabled code, unlike the 1/2
                                // codes of the other state columns.
                                result = new Integer32(fmt ? (int)EnabledState.Enabled : (int)EnabledState.Disabled);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonDatasourceDataType:
                            name = string.Format("datasource_{0}:0.datatype", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "DataType", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = prop.Value as string;
                                result = new OctetString(fmt);
                            }
                            else
                                result = new OctetString("");
                            break;

                        case SnmpScalarObjectType.IonDatasourceRtspStreamMode:
                            name = string.Format("datasource_{0}:0.rtspstreammode", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "RtspStreamMode", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = prop.Value as string;
                                result = new OctetString(fmt);
                            }
                            else
                                result = new OctetString("");
                            break;

                        case SnmpScalarObjectType.IonDatasourceStreamMode:
                            name = string.Format("datasource_{0}:0.streammode", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "StreamMode", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = prop.Value as string;
                                result = new OctetString(fmt);
                            }
                            else
                                result = new OctetString("");
                            break;

                        case SnmpScalarObjectType.IonDatasourceUri:
                            name = string.Format("datasource_{0}:0.sourceuri", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "SourceUri", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = prop.Value as string;
                                result = new OctetString(fmt);
                            }
                            else
                                result = new OctetString("");
                            break;

                        case SnmpScalarObjectType.IonDatasourceStreamMulticastGroup:
                            name = string.Format("datasource_{0}:0.streammulticastgroup", m_Index);
                            // Both multicast columns are looked up through the system service, not
                            // the display output service used by the other datasource columns.
                            // GetPropertyDescription still tries the service manager by key first.
                            prop = GetPropertyDescription(ms_SystemService, "StreamMulticastGroup", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = Convert.ToString(prop.Value);
                                if (string.IsNullOrEmpty(fmt))
                                    fmt = "0.0.0.0";
                                result = new IP(fmt);
                            }
                            else
                                result = new IP("0.0.0.0");
                            break;

                        case SnmpScalarObjectType.IonDatasourceStreamMulticastSource:
                            name = string.Format("datasource_{0}:0.streammulticastsource", m_Index);
                            prop = GetPropertyDescription(ms_SystemService, "StreamMulticastSource", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = Convert.ToString(prop.Value);
                                result = new IP(fmt);
                            }
                            else
                                result = new IP("0.0.0.0");
                            break;

                        case SnmpScalarObjectType.IonDatasourceStreamPort:
                            name = string.Format("datasource_{0}:0.streamport", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "StreamPort", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                // The port is converted to ushort first. Values 0 to 65535 pass,
                                // and anything outside that range makes Convert throw
                                // OverflowException, so the object reads as Null.
                                var fmt = Convert.ToUInt16(prop.Value);
                                result = new Integer32(fmt);
                            }
                            else
                                result = new Integer32(0);
                            break;

                        case SnmpScalarObjectType.IonDatasourceConnectionStatus:
                            name = string.Format("datasource_{0}:0.sourceconnectionstatus", m_Index);
                            prop = GetPropertyDescription(ms_DisplayOutputManagerService, "SourceConnectionStatus", name);
                            if (prop != null && prop.Status != AttributeStatus.DataError && prop.Status != AttributeStatus.DateUnavailable)
                            {
                                var fmt = prop.Value as string;
                                // The connection status is passed through as text, not mapped to a
                                // numeric code.
                                result = new OctetString(fmt);
                            }
                            else
                                result = new OctetString("");
                            break;

                        case SnmpScalarObjectType.IonVInDigitalConnState:
                            break;

                        case SnmpScalarObjectType.IonVInDigitalStandard:
                            break;

                        default:
                            // Any type without a case is logged to the console and answered with
                            // the Null default.
                            Console.WriteLine("Unsupported MIB: {0}", m_Type);
                            break;
                    }
                }
                catch (Exception e)
                {
                    // The type and index are logged together, so a failing row can be found among
                    // instances of the same type.
                    Console.WriteLine("Exception while processing {0} index {1}.", m_Type, m_Index);
                    Console.WriteLine(e.ToString());
                    // The result is replaced with a new Null, so any exception inside the switch
                    // reaches the caller as a Null value.
                    result = new Null();
                }

                return result;
            }

            // Validates value against the SNMP type and limits for m_Type, then fetches the
            // property description, sets its Value and passes it to the owning service's
            // SetProperty. Bad input raises ArgumentTypeException, ArgumentLengthException or
            // ArgumentValueException; a type with no case raises AccessFailureException.
            set
            {
                Ion.Framework.Service.PropertyDescription prop = null;

                try
                {
                    // Declared once before the switch so that each case can reuse them in the
                    // shared switch scope without declaring them again.
                    int length;
                    int num;
                    byte[] raw;
                    string translated;
                    PositionReference pr;

                    switch (m_Type)
                    {
                        // The three system strings share one sequence of checks: the value must be
                        // an OctetString, at most 255 characters, with no byte above 0x80, and
                        // each carriage return must be followed by a line feed unless it is the
                        // last character.
                        case SnmpScalarObjectType.SysContact:
                            {
                                //expecting a NVT ASCII string; "is a string of ASCII characters, interpreted according to the NVT ASCII character set (netascii) [6]"
                                if (value.TypeCode != SnmpType.OctetString)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                translated = ((OctetString)value).ToString();
                                length = translated.Length;
                                // The length is checked on the decoded text, so 255 characters
                                // pass and 256 are rejected.
                                if (length < 0 || length > 255)
                                    throw new ArgumentLengthException("wrong data length", "value");

                                raw = ((OctetString)value).GetRaw();

                                // The byte check runs on the raw octets, not the decoded text.
                                // Bytes 0x7F and 0x80 pass and 0x81 is rejected.
                                foreach (byte b in raw)
                                {
                                    if (b > 0x80)
                                        throw new ArgumentValueException("DisplayString cannot contain non-ASCII characters", "value");
                                }

                                // Visits each carriage return in turn. For the bytes a, CR, LF, b
                                // the return at position 1 is followed by a line feed and passes;
                                // for a, CR, b the next byte is b and the write is rejected; for
                                // a, CR the return is the last character and passes.
                                num = translated.IndexOf('\r');
                                while (num != -1)
                                {
                                    if (num < translated.Length - 1 && (raw[num + 1] != '\n'))
                                        throw new ArgumentValueException("DisplayString cannot contain orphan \\r characters", "value");

                                    num = translated.IndexOf('\r', (num+1));
                                }

                                // The agent property is fetched and written back only after every
                                // check has passed, so a rejected value sends nothing to the
                                // service.
                                prop = GetPropertyDescription(ms_SnmpAgentService, "SysContact", "snmp.syscontact");
                                prop.Value = translated;
                                ms_SnmpAgentService.SetProperty(prop);
                            }
                            break;

                        // SysName and SysLocation repeat the SysContact checks and differ only in
                        // the property they write.
                        case SnmpScalarObjectType.SysName:
                            {
                                //expecting a NVT ASCII string; "is a string of ASCII characters, interpreted according to the NVT ASCII character set (netascii) [6]"
                                if (value.TypeCode != SnmpType.OctetString)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                translated = ((OctetString)value).ToString();
                                length = translated.Length;
                                if (length < 0 || length > 255)
                                    throw new ArgumentLengthException("wrong data length", "value");

                                raw = ((OctetString)value).GetRaw();

                                foreach (byte b in raw)
                                {
                                    if (b > 0x80)
                                        throw new ArgumentValueException("DisplayString cannot contain non-ASCII characters", "value");
                                }

                                num = translated.IndexOf('\r');
                                while (num != -1)
                                {
                                    if (num < translated.Length - 1 && (raw[num + 1] != '\n'))
                                        throw new ArgumentValueException("DisplayString cannot contain orphan \\r characters", "value");

                                    num = translated.IndexOf('\r', (num + 1));
                                }

                                prop = GetPropertyDescription(ms_SnmpAgentService, "SysName", "snmp.sysname");
                                prop.Value = translated;
                                ms_SnmpAgentService.SetProperty(prop);
                            }
                            break;

                        case SnmpScalarObjectType.SysLocation:
                            {
                                //expecting a NVT ASCII string; "is a string of ASCII characters, interpreted according to the NVT ASCII character set (netascii) [6]"
                                if (value.TypeCode != SnmpType.OctetString)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                translated = ((OctetString)value).ToString();
                                length = translated.Length;
                                if (length < 0 || length > 255)
                                    throw new ArgumentLengthException("wrong data length", "value");

                                raw = ((OctetString)value).GetRaw();

                                foreach (byte b in raw)
                                {
                                    if (b > 0x80)
                                        throw new ArgumentValueException("DisplayString cannot contain non-ASCII characters", "value");
                                }

                                num = translated.IndexOf('\r');
                                while (num != -1)
                                {
                                    if (num < translated.Length - 1 && (raw[num + 1] != '\n'))
                                        throw new ArgumentValueException("DisplayString cannot contain orphan \\r characters", "value");

                                    num = translated.IndexOf('\r', (num + 1));
                                }

                                prop = GetPropertyDescription(ms_SnmpAgentService, "SysLocation", "snmp.syslocation");
                                prop.Value = translated;
                                ms_SnmpAgentService.SetProperty(prop);
                            }
                            break;

                        case SnmpScalarObjectType.IfAdminStatus:
                            {
                                if (value.TypeCode != SnmpType.Integer32)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                num = ((Integer32)value).ToInt32();

                                // Accepts the integers 1 to 3; for example 0 or 4 raise
                                // ArgumentValueException.
                                if (num < 1 || num > 3)
                                    throw new ArgumentValueException("data outside possible values", "value");
                            }
                            break;

                        case SnmpScalarObjectType.CctvRangeTrueNorthOffset:
                            {
                                if (value.TypeCode != SnmpType.Integer32)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                num = ((Integer32)value).ToInt32();
                                // Accepts 0 through 35999, or exactly 65535. So 36000 and -1 are
                                // rejected and 65535 is accepted, all before any service call.
                                if (((num < 0) || (num > 35999)) && (num != 65535))
                                    throw new ArgumentValueException("data outside possible values", "value");

                                // The validated integer becomes the property value and is written
                                // back through the PTZ manager.
                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvRangeTrueNorthOffset", "ptz.cctvrangetruenorthoffset");
                                prop.Value = num;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvTimeoutPan:
                            {
                                if (value.TypeCode != SnmpType.Integer32)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                num = ((Integer32)value).ToInt32();
                                // Each timeout accepts 0 through 65535, and the five timeout cases
                                // differ only in their key.
                                if (num < 0 || num > 65535)
                                    throw new ArgumentValueException("data outside possible values", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvTimeoutPan", "ptz.cctvtimeoutpan");
                                prop.Value = num;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvTimeoutTilt:
                            {
                                if (value.TypeCode != SnmpType.Integer32)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                num = ((Integer32)value).ToInt32();
                                if (num < 0 || num > 65535)
                                    throw new ArgumentValueException("data outside possible values", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvTimeoutTilt", "ptz.cctvtimeouttilt");
                                prop.Value = num;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvTimeoutZoom:
                            {
                                if (value.TypeCode != SnmpType.Integer32)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                num = ((Integer32)value).ToInt32();
                                if (num < 0 || num > 65535)
                                    throw new ArgumentValueException("data outside possible values", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvTimeoutZoom", "ptz.cctvtimeoutzoom");
                                prop.Value = num;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvTimeoutFocus:
                            {
                                if (value.TypeCode != SnmpType.Integer32)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                num = ((Integer32)value).ToInt32();
                                if (num < 0 || num > 65535)
                                    throw new ArgumentValueException("data outside possible values", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvTimeoutFocus", "ptz.cctvtimeoutfocus");
                                prop.Value = num;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvTimeoutIris:
                            {
                                if (value.TypeCode != SnmpType.Integer32)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                num = ((Integer32)value).ToInt32();
                                if (num < 0 || num > 65535)
                                    throw new ArgumentValueException("data outside possible values", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvTimeoutIris", "ptz.cctvtimeoutiris");
                                prop.Value = num;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvPresetGotoPosition:
                            {
                                if (value.TypeCode != SnmpType.Integer32)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                num = ((Integer32)value).ToInt32();
                                // Preset numbers accept 0 through 255, e.g. 256 is rejected before
                                // the PTZ manager is called.
                                if (num < 0 || num > 255)
                                    throw new ArgumentValueException("data outside possible values", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvPresetGotoPosition", "ptz.cctvpresetgotoposition");
                                prop.Value = num;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvPresetStorePosition:
                            {
                                if (value.TypeCode != SnmpType.Integer32)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                num = ((Integer32)value).ToInt32();
                                if (num < 0 || num > 255)
                                    throw new ArgumentValueException("data outside possible values", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvPresetStorePosition", "ptz.cctvpresetstoreposition");
                                prop.Value = num;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvPositionPan:
                            {
                                if (value.TypeCode != SnmpType.OctetString)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                raw = ((OctetString)value).GetRaw();
                                // Positions must be OctetStrings of exactly 4 bytes. The length is
                                // checked on the raw octets, so 3 or 5 bytes raise
                                // ArgumentLengthException.
                                if (raw.Length != 4)
                                    throw new ArgumentLengthException("wrong data length", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionPan", "ptz.cctvpositionpan");
                                // A new PositionReference wraps the raw bytes and replaces the
                                // property value, which is the wrapper type the getter casts back
                                // to.
                                pr = new PositionReference();
                                pr.Data = raw;
                                prop.Value = pr;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvPositionTilt:
                            {
                                if (value.TypeCode != SnmpType.OctetString)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                raw = ((OctetString)value).GetRaw();
                                if (raw.Length != 4)
                                    throw new ArgumentLengthException("wrong data length", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionTilt", "ptz.cctvpositiontilt");
                                pr = new PositionReference();
                                pr.Data = raw;
                                prop.Value = pr;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvPositionZoomLens:
                            {
                                if (value.TypeCode != SnmpType.OctetString)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                raw = ((OctetString)value).GetRaw();
                                if (raw.Length != 4)
                                    throw new ArgumentLengthException("wrong data length", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionZoomLens", "ptz.cctvpositionzoomlens");
                                pr = new PositionReference();
                                pr.Data = raw;
                                prop.Value = pr;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvPositionFocusLens:
                            {
                                if (value.TypeCode != SnmpType.OctetString)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                raw = ((OctetString)value).GetRaw();
                                if (raw.Length != 4)
                                    throw new ArgumentLengthException("wrong data length", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionFocusLens", "ptz.cctvpositionfocuslens");
                                pr = new PositionReference();
                                pr.Data = raw;
                                prop.Value = pr;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvPositionIrisLens:
                            {
                                if (value.TypeCode != SnmpType.OctetString)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                raw = ((OctetString)value).GetRaw();
                                if (raw.Length != 4)
                                    throw new ArgumentLengthException("wrong data length", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvPositionIrisLens", "ptz.cctvpositionirislens");
                                pr = new PositionReference();
                                pr.Data = raw;
                                prop.Value = pr;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvSystemCameraFeatureControl:
                            {
                                if (value.TypeCode != SnmpType.OctetString)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                raw = ((OctetString)value).GetRaw();
                                // Feature control values must be exactly 2 raw bytes. They are
                                // wrapped in CameraFeatureControl before being written.
                                if (raw.Length != 2)
                                    throw new ArgumentLengthException("wrong data length", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvSystemCameraFeatureControl", "ptz.cctvsystemcamerafeaturecontrol");
                                CameraFeatureControl cfc = new CameraFeatureControl();
                                cfc.Data = raw;
                                prop.Value = cfc;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                      case SnmpScalarObjectType.CctvSystemLensFeatureControl:
                            {
                                if (value.TypeCode != SnmpType.OctetString)
                                    throw new ArgumentTypeException("wrong data type", "value");

                                raw = ((OctetString)value).GetRaw();
                                // The lens counterpart also needs exactly 2 bytes and wraps them
                                // in LenFeatureControl.
                                if (raw.Length != 2)
                                    throw new ArgumentLengthException("wrong data length", "value");

                                prop = GetPropertyDescription(ms_PtzMgrService, "CctvSystemLensFeatureControl", "ptz.cctvsystemlensfeaturecontrol");
                                LenFeatureControl lfc = new LenFeatureControl();
                                lfc.Data = raw;
                                prop.Value = lfc;
                                ms_PtzMgrService.SetProperty(prop);
                            }
                            break;

                        default:
                            // Every type not listed in IsWritable lands here, and its name goes
                            // into the message.
                            throw new AccessFailureException("SNMP object type " + m_Type.ToString() + " not writable.");
                    }
                }
                catch (Exception e)
                {
                    // The four validation and access exception types are rethrown with their own
                    // type. Any other failure, such as one from a property lookup or SetProperty,
                    // is wrapped in ArgumentException that names the type.
                    if (e is AccessFailureException)
                        throw e;

                    if (e is ArgumentTypeException)
                        throw e;

                    if (e is ArgumentLengthException)
                        throw e;

                    if (e is ArgumentValueException)
                        throw e;

                    throw new ArgumentException("Exception while writing SNMP object " + m_Type.ToString() + ".", e);
                }

                // Reached only when the switch finishes without an exception. The counter is
                // static and is read back through GlobalSetIDParameter.
                ms_SetId += 1;
            }
        }

        /// <summary>
        /// Integer codes written into Integer32 results. EnabledState alone uses 0 and 1; the other
        /// state enums here start at 1.
        /// </summary>
        private enum EnabledState
        {
            Disabled = 0,
            Enabled = 1
        }

        /// <summary>
        /// Codes for the analog signal lock columns.
        /// </summary>
        private enum LockState
        {
            Locked = 1,
            Unlocked = 2
        }

        /// <summary>
        /// Codes for the analog standard columns of inputs and outputs.
        /// </summary>
        private enum AnalogStandard
        {
            Ntsc = 1,
            Pal = 2
        }

        /// <summary>
        /// Codes for HDMI formats; the getter maps only three format texts onto them.
        /// </summary>
        private enum DigitalStandard
        {
            Hdmi720p = 1,
            Hdmi720p50 = 2,
            Hdmi1080i = 3,
            Hdmi1080i50 = 4,
            Hdmi1080p = 5,
            Hdmi1080p50 = 6,
            Hdmi1080p25 = 7,
            Hdmi1080p30 = 8
        }

        /// <summary>
        /// Shared by the analog lock, digital connection and stream-state cases of video outputs.
        /// </summary>
        private enum StreamState
        {
            Connected = 1,
            NotConnected = 2
        }

        /// <summary>
        /// Codes for whether a video input stream exists.
        /// </summary>
        private enum StreamPresent
        {
            Present = 1,
            NotPresent = 2
        }


        /// <summary>
        /// Codes for stream liveness.
        /// </summary>
        private enum StreamLivenessState
        {
            Live = 1,
            NoData = 2
        }

        /// <summary>
        /// Open is 1 and Closed is 2. Both input pins and output relays use these codes.
        /// </summary>
        private enum DigitalIoState
        {
            Open = 1,
            Closed = 2
        }

        /// <summary>
        /// Codes for the display output connected column.
        /// </summary>
        private enum DisplayOutputConnState
        {
            Connected = 1,
            NotConnected = 2
        }

        /// <summary>
        /// Looks the property up in the service manager by its dotted key first. The given service
        /// is asked, with both the short name and the dotted key, only when that returns null. The
        /// result can still be null: getter cases with the status guard check for it, and other
        /// cases fail on prop.Value and read as Null.
        /// </summary>
        private Ion.Framework.Service.PropertyDescription GetPropertyDescription(Ion.Framework.IService service, string name, string alternateName)
        {
            Ion.Framework.Service.PropertyDescription prop = ms_ServiceManager.GetPropertyDescription(alternateName);
            if (prop == null)
                prop = service.GetProperty(new PropertyName(name, alternateName), false);
            return prop;
        }

        /// <summary>
        /// Selects which branch Data and IsWritable take for this instance; it is set only in the
        /// constructors.
        /// </summary>
        private SnmpScalarObjectType m_Type;
        /// <summary>
        /// Instance numbers spliced into property keys. m_Index2 is used only by the video source
        /// cases.
        /// </summary>
        private int m_Index, m_Index2;

        /// <summary>
        /// Shared by all instances and filled lazily by the constructors, as described there.
        /// </summary>
        private static IService ms_SnmpAgentService = null; 
        private static IService ms_SystemService = null;
        private static IService ms_VideoInputManagerService = null;
        private static IService ms_VideoOutputManagerService = null;
        private static IService ms_PtzMgrService = null;
        private static IService ms_InputPinManagerService = null;
        private static IService ms_OutputPinManagerService = null;
        private static IService ms_DisplayOutputManagerService = null;
        /// <summary>
        /// Obtained once when the type is initialised and used for key lookups and stream name
        /// searches.
        /// </summary>
        private static IServiceManager ms_ServiceManager = ServiceManager.GetInstance();
        /// <summary>
        /// Incremented after each setter call that completes without an exception.
        /// </summary>
        private static int ms_SetId = 0;
        private static readonly ObjectIdentifier c_ObjectId = new ObjectIdentifier("1.3.6.1");
        /// <summary>
        /// Shared Null returned by default from the getter; the catch path creates its own Null.
        /// </summary>
        private static readonly Null ms_Null = new Null();
        /// <summary>
        /// The board and CPU selector passed to every BoardInfoWrapper count query. It is built
        /// once, from fixed casts.
        /// </summary>
        private static Ion.Framework.BoardInfoBoardCpuInfo ms_AllCpus = new Ion.Framework.BoardInfoBoardCpuInfo((Ion.Framework.BoardInfoBoard)65534, (Ion.Framework.BoardInfoCpu)65534);
   }
}
