using Ion.Framework;
using Ion.Framework.Network;
using Ion.Framework.Service;
using Ion.IonmDns;
using Ion.IonmDns.Primitives;
using Ion.Services.Core.Data;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.IO;
using ALogger = Ion.Framework.Logger;
using ACommon = Ion.Common;
using System.Threading;
using Ion.Framework.Helpers;
using Ion.Framework.TimerManager;
using Ion.Framework.Logging;
using Ion.Framework.File;
using System.Reflection;
using Ion.Framework.Message;
using Ion.Framework.Messages;
using Ion.Services.Media.Common.Data;
using Ion.Framework.Ntp;
using Ion.Framework.Http;
using Ion.Framework.HttpServices;
using System.Xml.XPath;
using Ion.Framework.Messages.Diagnostics;
using Ion.Framework.Messages.Networking;
using System.Linq;
using Ion.Framework.Core;
using Ion.Framework.Service.Core;
using ManagedWifi;
using Ion.Framework.Android;
using Ion.Services.Core.Cellular;
using FtpServer;
using Ion.Framework.UserManager;
using Ion.Framework.Device;
using Ion.Common;
using Ion.Framework.Exceptions;
using System.Management;
using Ion.Framework.PluginUpgrade;
using System.ServiceProcess;
using ACip = Ion.Framework.ION_CONFIG_PARAMETER;
using Ion.Services.Core.Plugins;
using Ion.Framework.Certificates;
using System.Collections;
using System.Diagnostics;
using System.Security.Cryptography;
using Ion.Framework.Cryptography;
using System.Net.Sockets;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ion.Services.Core
{
    /// <summary>
    /// The class is described to the service framework only through attributes: the four
    /// EventPublisher strings are topic names, ServiceIdentifier and the first HealthCheck argument
    /// both use the text SystemService, and the configuration type is given as an
    /// assembly-qualified name string. Renaming Ion.Services.Core.Data.SystemServiceConfiguration
    /// or moving it to another assembly is therefore not caught by the compiler. Because the class
    /// is sealed, none of its members can be overridden by a subclass, and every interface member
    /// it implements is satisfied by the bodies below.
    /// </summary>
    [HealthCheck("SystemService", "System Service", "internalservice", "Internal Services", HealthCheckState.unknown)]
    [EventPublisherAttribute("System/StreamingConfigurationChanged")]
    [EventPublisherAttribute("System/OnNetworkInitialized")]
    [EventPublisherAttribute("System/BoardStopped")]
    [EventPublisherAttribute("System/BoardStarted")]
    [ServiceConfigurationAttribute("Ion.Services.Core.Data.SystemServiceConfiguration, Ion.Services.Core")]
    [ServiceVersion("1.0")]
    [Mandatory]
    [ServiceIdentifier("SystemService")]
    [ServiceCategory("D247642A-6FF8-497f-B61D-32A5495EEBC4")]
    [Description("System Service")]
    [DisplayName("System Service")]
    public sealed class SystemService : BaseService, ISystemService, IService, INetworkConfiguration, IEventSubscribers, IStatisticProviders, IThresholdProviders, IRenderUselessProvider
    {
        /// <summary>
        /// Static, so a single lock object is shared by every SystemService instance in the process
        /// rather than one per instance; a section guarded by it in one instance also blocks the
        /// same section in any other instance.
        /// </summary>
        private static readonly object s_ZeroConfLock = new object();
        /// <summary>
        /// Also static despite the m_ prefix, so it behaves as a process-wide lock for the ARP ping
        /// work, not as a per-instance one.
        /// </summary>
        private static readonly object m_IonArpPingLock = new object();
        /// <summary>
        /// The five entries are the IPv6 multicast scope codes for interface-local, link-local,
        /// site-local, organization-local and global scope. Readonly fixes only the reference; the
        /// List itself stays mutable, so any code in the class can still add or remove entries, and
        /// since it is static such a change would be seen by every instance.
        /// </summary>
        private static readonly List<int> c_IPv6MulticastScope = new List<int>() { 1, 2, 5, 8, 14 };
        /// <summary>
        /// Process-wide lock object for Android network changes, shared across instances in the
        /// same way as the other static locks.
        /// </summary>
        private static readonly object m_AndroidNetworkLock = new object();

        #region ctor & initializers
        /// <summary>
        /// Plain property bag for discovery data; every string starts as null and MetadataVersion
        /// as 0 until set. Being a private nested class, only code inside SystemService can create
        /// or read it.
        /// </summary>
        private class DiscoveryThreadInfo
        {
            public string XAddrs { get; set; }
            public string Types { get; set; }
            public string Model { get; set; }
            public string Location { get; set; }
            public string Manufacturer { get; set; }
            public string HardwareId { get; set; }
            public int MetadataVersion { get; set; }
        }

        /// <summary>
        /// The sizes are int here but ulong in RennedorNandPartInfo. Values from one layout cannot be
        /// copied into the other without a range check.
        /// </summary>
        internal class NandPartInfo
        {
            /// <summary>
            /// The three sizes are independent auto-properties; nothing here keeps PartFree plus
            /// PartUsed equal to PartSize, so whoever fills an instance is responsible for that
            /// consistency. All three start at 0.
            /// </summary>
            public int PartSize { get; set; }
            public int PartFree { get; set; }
            public int PartUsed { get; set; }
        }

        /// <summary>
        /// The three partition objects are created by field initializers, so a newly constructed
        /// NandInfo never has a null partition; they are public fields, though, and can later be
        /// replaced or set to null by any code that can reach the class. SerialNumber starts as
        /// null.
        /// </summary>
        internal class NandInfo
        {
            public string SerialNumber { get; set; }
            public NandPartInfo Configuration = new NandPartInfo();
            public NandPartInfo RawStorage = new NandPartInfo();
            public NandPartInfo Intelligent = new NandPartInfo();
        }

        /// <summary>
        /// PercentageFree is a stored value, not derived from the ulong sizes; for example PartSize
        /// 200 and PartFree 50 would only read as 25 if whoever fills the object computes and
        /// assigns it.
        /// </summary>
        internal class RennedorNandPartInfo
        {
            public ulong PartSize { get; set; }
            public ulong PartFree { get; set; }
            public ulong PartUsed { get; set; }
            public int PercentageFree { get; set; }
        }

        /// <summary>
        /// Unlike NandInfo this layout keeps block counters and only two partitions, Configuration
        /// and AppData, both created by field initializers; the four counters are int and start at
        /// 0, and no rule ties them to each other or to the partition sizes.
        /// </summary>
        internal class RennedorNandInfo
        {
            public int DeadBlocksCount { get; set; }
            public int UsedBlocksCount { get; set; }
            public int FreeBlocksCount { get; set; }
            public int AvailableForRawFlashing { get; set; }
            public RennedorNandPartInfo Configuration = new RennedorNandPartInfo();
            public RennedorNandPartInfo AppData = new RennedorNandPartInfo();
        }

        /// <summary>
        /// Sorting interface for temperature entries
        /// </summary>
        private class FileSorter : IComparer
        {
            /// <summary>
            /// Orders strings by the unsigned number after the first dash: with x "t-20" and y
            /// "t-100" the tokens are 20 and 100, so the result is negative and "t-20" comes first
            /// even though it sorts after "t-100" as text. Tokens after the second are ignored, so
            /// "t-7-a" compares as 7.
            /// </summary>
            int IComparer.Compare(object x, object y)
            {
                // A null argument reaches Split and throws NullReferenceException, and a
                // non-string argument fails the cast with InvalidCastException; neither is caught
                // here.
                string[] tokenx = ((string)x).Split('-');
                string[] tokeny = ((string)y).Split('-');
                if (tokenx.Length > 1 && tokeny.Length > 1)
                {
                    // Convert.ToUInt32 throws FormatException when the second token is not digits,
                    // including the empty token produced by "t--5", and OverflowException above
                    // 4,294,967,295; either exception propagates out of the comparer to the
                    // sorting call.
                    uint timex = Convert.ToUInt32(tokenx[1]);
                    uint timey = Convert.ToUInt32(tokeny[1]);
                    return timex.CompareTo(timey);
                }
                // When either string has no dash the result is -1 whichever order the two
                // arguments arrive in, so the first argument is ranked lower in that case.
                return -1;
            }
        }

        /// <summary>
        /// Only traces the method name; the class has no instance fields, so there is nothing to
        /// initialize.
        /// </summary>
        public SystemService()
        {
            Trace.LogMethodName();
        }
        #endregion

        #region BaseService
        /// <summary>
        /// Returns true with no check of hardware or configuration.
        /// </summary>
        private bool IsGpsFeatureSupported() => true;

        /// <summary>
        /// Both flags are ignored and true is returned, so neither a reset nor a return to defaults
        /// changes anything here.
        /// </summary>
        public override bool InitializeDatabase(bool resetConfiguration, bool toDefault)
        {
            Trace.LogMethodName();
            return true;
        }

        /// <summary>
        /// Traces and reports success; no network, timer or thread is started here, so anything
        /// that runs after Initialize cannot rely on such setup having happened.
        /// </summary>
        public override bool Initialize()
        {
            Trace.LogMethodName();
            return true;
        }

        /// <summary>
        /// Traces its name and returns; no post-initialization work is done.
        /// </summary>
        public override void PostInitialize()
        {
            Trace.LogMethodName();
        }

        /// <summary>
        /// Traces its name only; nothing is stopped or released because nothing was started.
        /// </summary>
        public override void Shutdown()
        {
            Trace.LogMethodName();
        }

        /// <summary>
        /// Returns null for any property name, so a caller must treat null as the outcome rather
        /// than expecting a description.
        /// </summary>
        public override PropertyDescription GetProperty(PropertyName propertyName, bool includePropertyAttribute)
        {
            return null;
        }

        /// <summary>
        /// Returns null instead of a list, even for an empty name list; callers iterating the
        /// result must check for null first.
        /// </summary>
        public override List<PropertyDescription> GetProperties(PropertyNameList propertyNames, bool includePropertyAttribute)
        {
            return null;
        }

        /// <summary>
        /// The incoming description is neither applied nor echoed back; the result is null.
        /// </summary>
        public override PropertyDescription SetProperty(PropertyDescription property)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any list, empty or not, and applies none of the values.
        /// </summary>
        public override List<PropertyDescription> SetProperties(List<PropertyDescription> properties)
        {
            return null;
        }

        /// <summary>
        /// No property is reloaded; the result is null.
        /// </summary>
        public override List<PropertyDescription> ReloadProperties(PropertyNameList propertyNames)
        {
            return null;
        }

        /// <summary>
        /// No property is saved; the result is null.
        /// </summary>
        public override List<PropertyDescription> SaveProperties(PropertyNameList propertyNames)
        {
            return null;
        }

        /// <summary>
        /// The out parameter is assigned null because C# requires every out parameter to be set
        /// before the method returns; the return value is also null.
        /// </summary>
        protected override PropertyInfo GetPropertyInfo(string propertyName, string alternatePropertyName, out object instance)
        {
            instance = null;
            return null;
        }

        /// <summary>
        /// Reports every component name as valid, whatever alternatePropertyName holds.
        /// </summary>
        public override bool IsComponentValid(string alternatePropertyName)
        {
            return true;
        }

        /// <summary>
        /// Validation always succeeds; no property is inspected.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Various types of Health/Configuration mismatch changes
        /// </summary>
        /// <param name="type">Type of change that occured</param>
        /// <param name="oldHealthCondition">The old health condition</param>
        /// <param name="newHealthCondition">The new health condition</param>
        /// <param name="args">Event arguments</param>
        public override void HealthConditionChanged(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
        {
        }
        #endregion

        #region ISystemService
        /// <summary>
        /// Returns the networking configuration status
        /// </summary>
        public bool IsNetworkConfigurationApplied => true;

        /// <summary>
        /// Empty body: the enable flag is ignored and the radio state is not touched.
        /// </summary>
        public void AndroidWifiEnable(bool enable)
        {
        }

        /// <summary>
        /// Empty body; the Ethernet enable flag has no effect.
        /// </summary>
        public void AndroidEthernetEnable(bool enable)
        {
        }

        /// <summary>
        /// Empty body; the LTE enable flag has no effect.
        /// </summary>
        public void AndroidLteEnable(bool enable)
        {
        }

        /// <summary>
        /// Empty body; the charging-sound flag has no effect.
        /// </summary>
        public void AndroidChargingSoundEnable(bool enable)
        {
        }

        /// <summary>
        /// Empty body; the supplied MAC value is not stored, so a later AndroidGetWifiMac call does
        /// not reflect it.
        /// </summary>
        public void AndroidSetEthernetMac(BoardInfoMacAddress mac)
        {
        }

        /// <summary>
        /// Builds a new BoardInfoMacAddress on every call, so each caller gets its own
        /// default-constructed value rather than a shared one.
        /// </summary>
        public BoardInfoMacAddress AndroidGetWifiMac()
        {
            return new BoardInfoMacAddress();
        }

        /// <summary>
        /// Reports the service as valid in every case.
        /// </summary>
        public bool IsValid => true;

        /// <summary>
        /// Check if Recording service is installed
        /// </summary>
        /// <returns>True : Ion.Services.Recorder.dll must be in the same path as this module</returns>
        private bool RecordingPresent()
        {
            // Returns true without looking for any file on disk, so the condition described above
            // is never actually tested.
            return true;
        }

        /// <summary>
        /// The getter returns null and the setter discards the assigned value, so a written profile
        /// string cannot be read back.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.storage.profiles",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string StorageProfiles
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Expression-bodied constant; features are reported as configurable in every case.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.isfeaturesconfigurable",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public bool IsFeaturesConfigurable => true;

        /// <summary>
        /// Always reports a mobile device.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.ismobile",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public bool IsMobile => true;

        /// <summary>
        /// Only the component name is given, so every other attribute setting (access roles,
        /// service names, exportability) is left at the attribute's defaults, unlike most
        /// properties here.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.ipv6supported"
          )
        ]
        public bool IsIpV6Supported => true;

        /// <summary>
        /// The attribute grants write access to SystemAdmin, but the property has only a getter,
        /// and that getter returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.accesslevel",
            ReadAccess = UserRole.ReadonlyUser,
            WriteAccess = UserRole.SystemAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public int AccessLevel { get { return 0; } }

        /// <summary>
        /// The blank line between the attribute and the property does not matter to C#; the
        /// attribute still applies to BoardCount, whose getter returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "board.count",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]

        public int BoardCount {get { return 0; } }

        /// <summary>
        /// Always reports a board as detected, independent of BoardCount.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "board.detected",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public bool BoardDetected => true;

        /// <summary>
        /// Check if flash is detected
        /// </summary>
        /// <param name="boardId">ID of the board</param>
        /// <returns>True when board was detected</returns>
        public bool IsBoardDetected(int boardId)
        {
            // The boardId argument is not used; every id, including negative ones, is reported as
            // detected.
            return true;
        }

        /// <summary>
        /// Returns null, so a foreach over BoardInfos throws NullReferenceException; check for null
        /// before enumerating.
        /// </summary>
        public List<BoardInfoBoard> BoardInfos { get { return null; } }

        /// <summary>
        /// Marked ReadOnly in the attribute and has only a getter; the value returned is null.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.os",
            ReadAccess = UserRole.ServiceAdmin,
            ReadOnly = true,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string CurrentOS
        {
            get { return null;  }
        }

        /// <summary>
        /// Is Daylight Savings Time On or Off
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.daylight",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public bool Daylight
        {
            // Returns true regardless of what was last assigned, because the setter below discards
            // its value.
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Getter-only and returns 0; it does not consult Daylight or TimeZone, and CalcGmtOffset
        /// further down also returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.gmtoffset",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public int GMTOffset { get { return 0;  } }

        /// <summary>
        /// Reads as true in every case; the empty setter means turning automatic date and time off
        /// is not observable on a later read.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.automaticdatetime",
            IsRebootRequired = true,
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public bool AutomaticDateTime
        {
            get{ return true; }
            set{}
        }

        /// <summary>
        /// Same pattern as AutomaticDateTime: the getter returns true and the setter drops the
        /// value.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.automatictimezone",
            IsRebootRequired = true,
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public bool AutomaticTimeZone
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Returns true without checking for any time source.
        /// </summary>
        public bool AutomaticTimeAvailable()
        {
            return true;
        }

        /// <summary>
        /// PossibleValues names the TimeZoneValues property below rather than listing values, with
        /// ';' as the separator for its entries; since that property returns null, there are no
        /// entries to choose from. The getter here returns null and the setter discards the value.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.timezone",
            PossibleValues = "TimeZoneValues",
            PossibleValueSeparator = ';',
            IsPossibleValuesDynamic = true,
            ReadAccess = UserRole.ReadonlyUser,
            IsRebootRequired = false,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public string TimeZone
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Source of the TimeZone choices named in that property's attribute; returns null.
        /// </summary>
        public string TimeZoneValues
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Private, so it is reachable only from inside SystemService; getter returns null and
        /// setter drops the value.
        /// </summary>
        private string PosixTimezone
        {
            get
            {
                return null;
            }

            set
            {
            }
        }
        
        /// <summary>
        /// Declares a MaxSize of 32; the getter returns null and the setter ignores its input.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.datetimemode",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            MaxSize = 32
          )
        ]
        public string DateTimeMode
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Not exportable and limited to 32 characters by its attribute; getter returns null,
        /// setter does nothing.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.datetime",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 32
          )
        ]
        public string CurrentDateTime
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Unlike CurrentDateTime this one is marked IsPublic = true; its getter and setter behave
        /// the same way, returning null and ignoring input.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.datetimez",
            IsPublic = true,
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 32
          )
        ]
        public string CurrentDateTimeZ
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Marked IsPublic = false and readable only by ServiceAdmin; the getter returns null.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.deviceid",
            IsPublic = false,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public string DeviceId
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Two Property attributes put one getter behind two component names, #.serialnum2 and
        /// #.macaddress, with different read roles; both names therefore yield the same null value.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.serialnum2",
            IsPublic = false,
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )]
        [
          Property(
            ComponentAttributeName = "#.macaddress",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )]
        public string MacAddress
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Readable by ReadonlyUser with a 32-character limit; the getter returns null and the
        /// setter does nothing.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.devicename",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            MaxSize = 32
          )
        ]
        public string DeviceName
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Getter-only, not exportable, returns null.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.company",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )]
        public string Company
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Getter-only, not exportable, returns null.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.model",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string Model
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true whatever was assigned; the setter body is empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.enablearpping",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public bool EnableArpPing
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// IsAttributeActiveProperty gives the method name SmtpAvailable as a plain string, which
        /// the compiler does not check, so renaming that method leaves this attribute pointing at a
        /// name that no longer exists. The getter returns null and the setter discards input.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.smtphost",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable",
            MaxSize = 255
          )
        ]
        public string SmtpHost
        {
            get
            {
                return null;
            }

            set
            {
            }

        }

        /// <summary>
        /// Returns true unconditionally, so every SMTP and mail property that names it in
        /// IsAttributeActiveProperty is tied to a condition that is always met.
        /// </summary>
        public bool SmtpAvailable()
        {
            return true;
        }

        /// <summary>
        /// A ushort already limits values to 0..65535, so the attribute's MaxValue matches the
        /// type's ceiling and only its lower bound of 1 narrows it; the getter returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.smtpport",
            MinValue = 1,
            MaxValue = 65535,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable"
          )
        ]
        public ushort SmtpPort
        {
            get{ return 0; }

            set{}
        }

        /// <summary>
        /// 32-character limit; getter null, setter ignored.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.smtpusername",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable",
            MaxSize = 32
          )
        ]
        public string SmtpUsername
        {
            get{ return null; }

            set{ }
        }

        /// <summary>
        /// Flagged IsPassword in its attribute; the getter returns null, so no stored password is
        /// ever exposed through it, and the setter discards the value.
        /// </summary>
        [
         Property(
            ComponentAttributeName = "#.smtppassword",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable",
            MaxSize = 32,
            IsPassword = true
         )
        ]
        public string SmtpPassword
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// 255-character limit, tied to SmtpAvailable; returns null and ignores writes.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.smtpfrom",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable",
            MaxSize = 255
          )
        ]
        public string SmtpFrom
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Same shape as SmtpFrom: 255 characters, null getter, empty setter.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.smtpto",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable",
            MaxSize = 255
          )
        ]
        public string SmtpTo
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Secondary server host, mirroring SmtpHost: null getter, empty setter, 255-character
        /// limit.
        /// </summary>
        [
        Property(
            ComponentAttributeName = "#.smtphostsecondary",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable",
            MaxSize = 255
          )
        ]
        public string SmtpHostSecondary
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Mirrors SmtpPort with the same 1..65535 range and a getter that returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.smtpportsecondary",
            MinValue = 1,
            MaxValue = 65535,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable"
          )
        ]
        public ushort SmtpPortSecondary
        {
            get { return 0; }

            set { }
        }

        /// <summary>
        /// Mirrors SmtpUsername: 32 characters, null getter, empty setter.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.smtpusernamesecondary",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable",
            MaxSize = 32
          )
        ]
        public string SmtpUsernameSecondary
        {
            get { return null; }

            set { }
        }

        /// <summary>
        /// Mirrors SmtpPassword, including the IsPassword flag; returns null and drops writes.
        /// </summary>
        [
         Property(
            ComponentAttributeName = "#.smtppasswordsecondary",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable",
            MaxSize = 32,
            IsPassword = true
         )
        ]
        public string SmtpPasswordSecondary
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Reads as true regardless of writes, since the setter is empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.smtpencryptedsecondary",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable"
          )
        ]
        public bool SmtpEncryptedSecondary
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Reads as true regardless of writes; paired with SmtpEncryptedSecondary for the secondary
        /// server.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.smtpencrypted",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable"
          )
        ]
        public bool SmtpEncrypted
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Declared range is 5 to 10 inclusive, six allowed values; the getter returns 0 and the
        /// setter ignores input.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.mailfrequency",
            MinValue = 5,
            MaxValue = 10,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable"
          )
        ]
        public int MailFrequency
        {
            get{ return 0; }

            set{}
        }

        /// <summary>
        /// Declared range 1 to 10 inclusive; the getter returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.mailretry",
            MinValue = 1,
            MaxValue = 10,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "SmtpAvailable"
          )
        ]
        public int MailRetry
        {
            get { return 0; }

            set { }
        }

        /// <summary>
        /// Product identity strings from here to FirmwareVersionBuildLong are all getter-only, not
        /// exportable, and return null.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.productcategory",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string ProductCategory
        {
            get
            {
                return null;
            }
        }

        [
          Property(
            ComponentAttributeName = "#.producttype",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string ProductType
        {
            // Getter-only; returns null.
            get
            {
                return null;
            }
        }

        [
          Property(
            ComponentAttributeName = "#.productoptiontype",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string ProductOptionType
        {
            // Getter-only; returns null.
            get
            {
                return null;
            }
        }

        [
          Property(
            ComponentAttributeName = "#.serialnum",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string SerialNum
        {
            // Getter-only; returns null. The separate #.serialnum2 name is served by MacAddress,
            // not by this property.
            get
            {
                return null;
            }
        }

        [
          Property(
            ComponentAttributeName = "#.firmwareversion",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string FirmwareVersion
        {
            // Getter-only; returns null.
            get
            {
                return null;
            }
        }

        [
          Property(
            ComponentAttributeName = "#.firmwareversionbuild",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string FirmwareVersionBuild
        {
            // Getter-only; returns null.
            get
            {
                return null;
            }
        }

        [
          Property(
            ComponentAttributeName = "#.firmwareversionbuildlong",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string FirmwareVersionBuildLong
        {
            // Getter-only; returns null.
            get
            {
                return null;
            }
        }

        [
          Property(
            ComponentAttributeName = "#.uptime",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string UpTime
        {
            // Returns null rather than a formatted uptime.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// new TimeSpan() is TimeSpan.Zero, so the reported uptime span is always zero.
        /// </summary>
        public TimeSpan UptimeSpan { get { return new TimeSpan(); } }

        /// <summary>
        /// Literal 0 converts implicitly to any enum type in C#, so this yields the
        /// NetworkInterfaceVersion member whose value is 0, whatever that member is named.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.ipversion",
            PossibleValues = "IpVersionPossibleValues",
            IsPossibleValuesDynamic = true,
            IsPublic = false,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public NetworkInterfaceVersion IpVersion {  get { return 0; } }
        /// <summary>
        /// Named by IpVersion's PossibleValues; returns null, so no choices are offered.
        /// </summary>
        public string IpVersionPossibleValues { get { return null; } }

        /// <summary>
        /// Returns the IpAddressType member with value 0 through the same implicit 0-to-enum
        /// conversion.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.addressingtype",
            PossibleValues = "AddressingTypePossibleValues",
            IsPossibleValuesDynamic = true,
            IsPublic = false,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public IpAddressType AddressingType { get { return 0; } }

        /// <summary>
        /// Named by AddressingType's PossibleValues; returns null.
        /// </summary>
        public string AddressingTypePossibleValues { get{ return null; } }

        /// <summary>
        /// Getter-only and not exportable; returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.boardtype",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public int BoardType {  get { return 0; } }

        /// <summary>
        /// Getter-only and not exportable; returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.productid",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public int ProductId {  get { return 0; } }

        /// <summary>
        /// Getter-only and not exportable; returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.oemid",
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public int OemId { get { return 0; } }

        /// <summary>
        /// Returns 0 for the interface count.
        /// </summary>
        [
         Property(
            ComponentAttributeName = "#.interfaces",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
         )
        ]
        public int Interfaces { get { return 0; } }

        /// <summary>
        /// Returns true even though ActiveInterface below returns null.
        /// </summary>
        public bool ActiveInterfaceAvailable()
        {
            return true;
        }

        /// <summary>
        /// Getter-only, returns null.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.activeinterface",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string ActiveInterface
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// MaxSize 15 caps the host name at fifteen characters; the getter returns null and the
        /// setter discards the value.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.hostname",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 15,
            IsRebootRequired = true
          )
        ]
        public string HostName
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Tied by name to NicSpeedAvailable and to NicSpeedPossibleValues for its choices; the
        /// getter returns null and the setter ignores input.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.nicspeed",
            PossibleValues = "NicSpeedPossibleValues",
            IsPossibleValuesDynamic = true,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            IsAttributeActiveProperty = "NicSpeedAvailable"
          )
        ]
        public string NicSpeed
        {
            get
            {
                return null;
            }

            set
            {
            }
           }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool NicSpeedAvailable()
        {
            return true;
       }

        /// <summary>
        /// Returns null, so NicSpeed offers no choices.
        /// </summary>
        public string NicSpeedPossibleValues {get{ return null; } }

        /// <summary>
        /// Returns 0 as a uint.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.currentnicspeed",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public uint CurrentNicSpeed {  get { return 0; } }

        /// <summary>
        /// Reads as true whatever was assigned; the setter is empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.dhcpv4enabled",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public bool DHCPv4Enabled
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Reads as true whatever was assigned; the setter is empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.dhcpv6enabled",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public bool DHCPv6Enabled
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        [
          Property(
            ComponentAttributeName = "#.ipaddressv4",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 15
          )
        ]
        public string IPv4Address
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Since IPv6 supports more than one address, can only change the first non-link-local IPv6 address by default
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.ipaddressv6",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 39
          )
        ]
        public string IPv6Address
        {
            // Returns null; the declared MaxSize of 39 equals the longest uncompressed IPv6 text
            // form, eight groups of four hex digits plus seven colons (32 + 7).
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// 15-character limit, as for IPv4Address; the getter returns null and the setter does
        /// nothing.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.subnetmaskv4",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 15
          )
        ]
        public string IPv4SubnetMask
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// For IPv6, subnet mask is actually the prefix length. So value is of the format "/n" where n is the subnet mask.
        /// Example - '/64' is equivalent to an IPv4 subnet mask of '255.255.255.0'
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.subnetmaskv6",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 39
          )
        ]
        public string IPv6SubnetMask
        {
            // Returns null regardless of the stored prefix.
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// The IPv4 gateway address
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.gatewayv4",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 15
          )
        ]
        public string IPv4Gateway
        {
            // Returns null; the setter below ignores its value.
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// The IPv6 gateway address
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.gatewayv6",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 39
          )
        ]
        public string IPv6Gateway
        {
            // Returns null; the setter below ignores its value.
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Reads as true whatever is assigned.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.automaticdns",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public bool AutomaticDns
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// The IPv4 primary DNS server address
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.primarydnsv4",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 15
          )
        ]
        public string IPv4PrimaryDNS
        {
            // Returns null; the empty setter means a configured primary DNS is not kept.
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// The automatic IPv4 primary DNS server address
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.autoprimarydnsv4",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string IPv4AutomaticPrimaryDNS
        {
            // Returns null; setter empty.
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// The IPv6 primary DNS server address
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.primarydnsv6",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 39
          )
        ]
        public string IPv6PrimaryDNS
        {
            // Returns null; setter empty.
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// The automatic IPv6 primary DNS server address
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.autoprimarydnsv6",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string IPv6AutomaticPrimaryDNS
        {
            // Returns null; setter empty.
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// The IPv4 secondary DNS server address
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.secondarydnsv4",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 15
          )
        ]
        public string IPv4SecondaryDNS
        {
            // Returns null; setter empty.
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// The automatic IPv4 secondary DNS server address
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.autosecondarydnsv4",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string IPv4AutomaticSecondaryDNS
        {
            // Returns null; setter empty.
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// The IPv6 secondary DNS server address
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.secondarydnsv6",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 39
          )
        ]
        public string IPv6SecondaryDNS
        {
            // Returns null; setter empty.
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// The automatic IPv6 secondary DNS server address
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.autosecondarydnsv6",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string IPv6AutomaticSecondaryDNS
        {
            // Returns null; setter empty.
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// 255-character limit; getter null, setter empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.defaultdomainname",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            MaxSize = 255
          )
        ]
        public string DefaultDomainName
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Getter returns null; setter empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.automaticdefaultdomainname",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string AutomaticDefaultDomainName
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Reads as true whatever is assigned.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.automaticdefaultdomain",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public bool AutomaticDefaultDomain
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Both static route properties are tied by name to StaticRouteAvailable and limited to 255
        /// characters; this getter returns null and the setter discards input.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.staticnetworkroute1",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            IsAttributeActiveProperty = "StaticRouteAvailable",
            MaxSize = 255
          )
        ]
        public string StaticNetworkRoute1
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool StaticRouteAvailable()
        {
            return true;
        }

        /// <summary>
        /// Same behaviour as StaticNetworkRoute1.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.staticnetworkroute2",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            IsAttributeActiveProperty = "StaticRouteAvailable",
            MaxSize = 255
          )
        ]
        public string StaticNetworkRoute2
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// One property carries two component names: #.ntpserverhostname with IsPublic false and
        /// #.ntpserver with IsPublic true. Both resolve to the same getter, which returns null.
        /// </summary>
        [
            Property(
            ComponentAttributeName = "#.ntpserverhostname",
            IsPublic = false,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            MaxSize = 255
          )
        ]
        [
          Property(
            ComponentAttributeName = "#.ntpserver",
            IsPublic = true,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            MaxSize = 255
          )
        ]
        public string NTPServerAddress
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Separate property from NTPServerAddress, with only the non-public name; returns null and
        /// ignores writes.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.ntpserverz",
            IsPublic = false,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            MaxSize = 255
          )
        ]
        public string NTPServerAddressZ
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// PossibleValues here is a literal comma-separated list, "manual,fromdhcp", and
        /// IsPossibleValuesDynamic is not set, unlike properties that name another member. The
        /// getter returns the NtpServerMode member with value 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.ntpservermode",
            PossibleValues = "manual,fromdhcp",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = true
          )
        ]
        public NtpServerMode NtpServerMode
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// Getter-only; returns null.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.dhcpntpserver",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string DhcpNTPServerAddress
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the enum member with value 0; choices come from the property named in
        /// PossibleValues.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.ntpserveraddressingtype",
            PossibleValues = "NtpServerAddressingTypePossibleValues",
            IsPossibleValuesDynamic = true,
            IsPublic = false,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public NtpServerIpAddressType NtpServerAddressingType {  get { return 0; } }
        /// <summary>
        /// Returns null.
        /// </summary>
        public string NtpServerAddressingTypePossibleValues { get { return null; } }

        /// <summary>
        /// PossibleValues points at NTPPollIntervalPossibleValues, which is private; the getter
        /// here returns 0 and the setter ignores input.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.ntppollinterval",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            PossibleValues = "NTPPollIntervalPossibleValues",
            IsPossibleValuesDynamic = true
          )
        ]
        public uint NTPPollInterval
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// Private and returns null.
        /// </summary>
        private string NTPPollIntervalPossibleValues
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Only the component name and its choices are set in the attribute. The getter returns 0,
        /// which is not among the scope codes kept in c_IPv6MulticastScope.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.multicastipv6scope",
            PossibleValues = "MulticastIPv6ScopePossibleValues",
            IsPossibleValuesDynamic = true
          )
        ]
        public int MulticastIPv6Scope
        {
            get { return 0; }

            set { }
        }

        /// <summary>
        /// Returns null rather than a list built from c_IPv6MulticastScope.
        /// </summary>
        public string MulticastIPv6ScopePossibleValues { get { return null; } }

        /// <summary>
        /// 15-character limit, as for the other IPv4 text fields; getter null, setter empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.multicaststartipaddress",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            MaxSize = 15
          )
        ]
        public string MulticastStartIPAddress
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Carries no Property attribute, so unlike MulticastStartIPAddress it is not declared as a
        /// component; getter null, setter empty.
        /// </summary>
        public string MulticastEndIPAddress
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Getter-only; returns null.
        /// </summary>
        public string NextMulticastIPAddress { get { return null; } }

        /// <summary>
        /// Set the multicast IP address to be used for the next stream
        /// </summary>
        /// <param name="multicastIPAddress">New multicast IP address</param>
        internal void SetNextMulticastIPAddress(string multicastIPAddress)
        {
        }

        /// <summary>
        /// Declared TTL range is 1 to 255; the getter returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.multicastttl",
            MinValue = 1,
            MaxValue = 255,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public int MulticastTTL
        {
            get
            {
                return 0;
            }

            set { }
        }

        /// <summary>
        /// Declared range 1..65535 on a ushort; the getter returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.multicaststartport",
            MinValue = 1,
            MaxValue = 65535,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public ushort MulticastStartPort
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// Same range and behaviour as MulticastStartPort; nothing relates the end port to the
        /// start port.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.multicastendport",
            MinValue = 1,
            MaxValue = 65535,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public ushort MulticastEndPort
        {
            get
            {
                return 0;
            }

            set { }
        }

        /// <summary>
        /// Reads as true whatever is assigned.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.disablemulticaststreaming",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public bool DisableMulticastStreaming
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// 32-character limit; getter null, setter empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.ssid",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            MaxSize = 32
          )
        ]
        public string SSID
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Flagged IsPassword and not exportable; returns null and discards writes.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.passkey",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            MaxSize = 32,
            IsPassword = true,
            IsExportable = false
          )
        ]
        public string PassKey
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Reboot Capability
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.rebootsupported",
            IsPublic = false,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public string RebootSupported
        {
            // Getter-only string; returns null.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Automatic boot upon power up
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.automaticboot",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            IsAttributeActiveProperty = "AutomaticBootAvailable"
          )
        ]
        public bool AutomaticBoot
        {
            // Reads as true whatever is assigned; tied by name to AutomaticBootAvailable.
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool AutomaticBootAvailable()
        {
            return true;
        }

        /// <summary>
        /// Delayed booting in seconds
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.delayedboottime",
            MinValue = 0,
            MaxValue = 120,
            MeasuringUnit = "s",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            IsAttributeActiveProperty = "DelayedBootTimeAvailable"
          )
        ]
        public uint DelayedBootTime
        {
            // Declared range is 0 to 120 seconds, at most two minutes; the getter returns 0 and
            // the setter ignores input.
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool DelayedBootTimeAvailable()
        {
            return true;
        }

        /// <summary>
        /// Delayed shutdown in seconds
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.delayedshutdowntime",
            MinValue = 0,
            MaxValue = 3600,
            MeasuringUnit = "s",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            IsAttributeActiveProperty = "DelayedShutdownTimeAvailable"
          )
        ]
        public uint DelayedShutdownTime
        {
            // Declared range is 0 to 3600 seconds, at most one hour; the getter returns 0.
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool DelayedShutdownTimeAvailable()
        {
            return true;
        }

        /// <summary>
        /// Identify Capability
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.identifysupported",
            IsPublic = false,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public string IdentifySupported
        {
            // Getter-only; returns null.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Firmware upgrade Capability
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.firmwareupgradesupported",
            IsPublic = false,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public string FirmwareUpgradeSupported
        {
            // Getter-only; returns null.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The next unused multicast port
        /// </summary>
        public ushort NextMulticastPort { get { return 0; } }

        /// <summary>
        /// Reads as true whatever is assigned; tied by name to NvrAutoAvailable, as are the NVR
        /// credentials below.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.nvrautoadd",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "NvrAutoAvailable"
          )
        ]
        public bool NvrAutoAdd
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool NvrAutoAvailable()
        {
            return true;
        }

        /// <summary>
        /// 32-character limit; getter null, setter empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.nvrusername",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "NvrAutoAvailable",
            MaxSize = 32
          )
        ]
        public string NvrUsername
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// IsPassword with a 32-character limit; getter null, setter empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.nvrpassword",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "NvrAutoAvailable",
            MaxSize = 32,
            IsPassword = true
         )
        ]
        public string NvrPassword
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Tied by name to RecordingAvailable rather than NvrAutoAvailable; reads as true whatever
        /// is assigned.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.nvrwatchdogenabled",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "RecordingAvailable"
          )
        ]
        public bool NvrWatchdogEnabled
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Getter returns 0; setter empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.nvrwatchdogtimeout",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "RecordingAvailable"
          )
        ]
        public int NvrWatchdogTimeout
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// No Property attribute; returns true.
        /// </summary>
        public bool NvrWatchdogReset { get{ return true; } }

        /// <summary>
        /// Tied to RecordingAvailable; reads as true whatever is assigned.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.nvrrtspwatchdogenabled",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "RecordingAvailable"
          )
        ]
        public bool NvrRtspWatchdogEnabled
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Getter returns 0; setter empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.nvrrtspwatchdogtimeout",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "RecordingAvailable"
          )
        ]
        public int NvrRtspWatchdogTimeout
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// No Property attribute; returns true.
        /// </summary>
        public bool NvrRtspWatchdogReset { get{ return true; } }

        /// <summary>
        /// Reads as true whatever is assigned; not exportable.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.hardwarewatchdog",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public bool HardwareWatchdog
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// The four information strings from here to SupportInfo are getter-only, not exportable,
        /// and return null.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.storageinfo",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string StorageInfo
        {
            get
            {
                return null;
            }
        }

        [
          Property(
            ComponentAttributeName = "#.physicalmemoryinfo",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string PhysicalMemoryInfo
        {
            // Returns null.
            get
            {
                return null;
            }
        }

        [
          Property(
            ComponentAttributeName = "#.processorinfo",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string ProcessorInfo
        {
            // Returns null.
            get
            {
                return null;
            }
        }

        [
          Property(
            ComponentAttributeName = "#.supportinfo",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public string SupportInfo
        {
            // Returns null.
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Reads as true whatever is assigned.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.discoveryenabled",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )
        ]
        public bool DiscoveryEnabled
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// ReadOnly in the attribute and getter-only in code; returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.temperature",
            MeasuringUnit = "°C",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "TemperatureAvailable",
            ReadOnly = true
          )
        ]
        public int Temperature
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool TemperatureAvailable()
        {
            return true;
        }

        /// <summary>
        /// Returns true, so both thermal limit properties, which name it, are tied to a condition
        /// that is always met.
        /// </summary>
        public bool ThermalShutdownAvailable()
        {
            return true;
        }

        /// <summary>
        /// Declared range 70 to 95 °C. The setter is written before the getter, which C# allows in
        /// either order; the getter returns 0 and the setter ignores input.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.shutdowntemperature",
            MeasuringUnit = "°C",
            MinValue = 70,
            MaxValue = 95,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "ThermalShutdownAvailable"
          )
        ]
        public int ShutdownTemperature
        {
            set
            {
            }

            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Declared range 40 to 95 °C, which overlaps ShutdownTemperature's range between 70 and
        /// 95; nothing in the attributes orders one value against the other. The getter returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.recoverytemperature",
            MeasuringUnit = "°C",
            MinValue = 40,
            MaxValue = 95,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "ThermalShutdownAvailable"
          )
        ]
        public int RecoveryTemperature
        {
            set
            {

            }

            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the CPU usage as a percentage
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.resources.cpuusage",
            ReadAccess = UserRole.ServiceAdmin,
            ReadOnly = true,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )]
        [
          Property(
            ComponentAttributeName = "#.cpuusage",
            ReadAccess = UserRole.ServiceAdmin,
            ReadOnly = true,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public int CpuUsage { get { return 0; } }

        /// <summary>
        /// Returns the CPU usage average as a percentage based on 40 readings
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.resources.averagecpuusage",
            ReadAccess = UserRole.ServiceAdmin,
            ReadOnly = true,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public int AverageCpuUsage { get { return 0; } }

        /// <summary>
        /// Returns the memory usage as a percentage
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.resources.memoryusage",
            ReadAccess = UserRole.ServiceAdmin,
            ReadOnly = true,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public int MemoryUsage { get { return 0; } }

        /// <summary>
        /// Returns the memory usage average as a percentage
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.resources.averagememoryusage",
            ReadAccess = UserRole.ServiceAdmin,
            ReadOnly = true,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public int AverageMemoryUsage { get { return 0; } }

        /// <summary>
        /// Tied by name to RecordingAvailable; reads as true whatever is assigned.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.userecordermodule",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "RecordingAvailable"
          )
        ]
        public bool UseRecorderModule
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Is the recording service available;
        /// Is false when no video inputs are available
        /// </summary>
        /// <returns>True when a recording service is included in the configuration</returns>
        public bool RecordingAvailable()
        {
            // Returns true in every case, independent of video inputs or configuration.
            return true;
        }

        /// <summary>
        /// Constant true.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.gps.enabled",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )
        ]
        public bool IsGpsSupported => true;

        /// <summary>
        /// ReadOnly and getter-only; returns null.
        /// </summary>
        [
          Property(ComponentAttributeName = "#.gps.position",
        ReadOnly = true,
        ReadAccess = UserRole.ServiceAdmin,
        HttpServiceName = "system",
        ServiceName = "SystemService",
        IsCodeDefined = true,
        IsExportable = false
          )]
        public string GpsPosition { get { return null; } }

        /// <summary>
        /// Returns the GpsStatus member with value 0.
        /// </summary>
        [
          Property(ComponentAttributeName = "#.gps.status",
        ReadOnly = true,
        ReadAccess = UserRole.ServiceAdmin,
        HttpServiceName = "system",
        ServiceName = "SystemService",
        IsCodeDefined = true,
        IsExportable = false
          )]
        public GpsStatus CurrentGpsStatus { get { return 0; } }

        /// <summary>
        /// Declared range 1 to 3600 seconds; the getter returns 0 and the setter is empty.
        /// </summary>
        [
          Property(ComponentAttributeName = "#.gps.sampling",
        MinValue = 1,
        MaxValue = 3600,
        MeasuringUnit = "sec.",
        ReadAccess = UserRole.ServiceAdmin,
        HttpServiceName = "system",
        ServiceName = "SystemService",
        IsCodeDefined = true,
        IsExportable = false
          )]
        public int GpsSampling
        {
            get
            {
                return 0;
            }
            set{ }
        }

        /// <summary>
        /// Declared range -90 to 90 on a double; returns 0 and ignores writes.
        /// </summary>
        [
          Property(ComponentAttributeName = "#.gps.defaultlatitudeposition",
        MinValue = -90,
        MaxValue = 90,
        ReadAccess = UserRole.ServiceAdmin,
        HttpServiceName = "system",
        ServiceName = "SystemService",
        IsCodeDefined = true
          )]
        public double DefaultLatitudePosition
        {
            get
            {
                return 0;
            }
            set{ }
        }

        /// <summary>
        /// Declared range -180 to 180 on a double; returns 0 and ignores writes.
        /// </summary>
        [
          Property(ComponentAttributeName = "#.gps.defaultlongitudeposition",
        MinValue = -180,
        MaxValue = 180,
        ReadAccess = UserRole.ServiceAdmin,
        HttpServiceName = "system",
        ServiceName = "SystemService",
        IsCodeDefined = true
          )]
        public double DefaultLongitudePosition
        {
            get
            {
                return 0;
            }
            set{ }
        }

        /// <summary>
        /// ReadOnly, not exportable; returns null.
        /// </summary>
        [
          Property(
       ComponentAttributeName = "#.imageversion",
       ReadAccess = UserRole.ServiceAdmin,
       ReadOnly = true,
       HttpServiceName = "system",
       ServiceName = "SystemService",
       IsCodeDefined = true,
       IsExportable = false
          )
        ]
        public string ImageVersion
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// ReadOnly and IsPublic false; returns null.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.boardversion",
            ReadAccess = UserRole.ServiceAdmin,
            ReadOnly = true,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false,
            IsPublic = false
          )
        ]
        public string BoardVersion
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Declared range is 200 to 1400; the getter returns 0 and the setter ignores input.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.streamingmtu",
            MinValue = 200,
            MaxValue = 1400,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true)]
        public uint StreamingMtu
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// Reads as true whatever is assigned.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.addspsppsrtpmarker",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true)]
        public bool AddSpsPpsRtpMarker
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Reads as true whatever is assigned.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.streamingjoinmulticastenable",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true)]
        public bool StreamingJoinMulticastEnable
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Literal choices "v2,v3"; the getter returns null and the setter ignores input.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.streamingjoinmulticastigmpver",
            PossibleValues = "v2,v3",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true)]
        public string StreamingJoinMulticastIgmpVer
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// Constant true.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.licenserequired",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )]
        public bool LicenseRequired => true;

        /// <summary>
        /// Constant true.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.licensevalid",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )]
        public bool LicenseValid => true;

        /// <summary>
        /// Unlike most properties here no ReadAccess is given, so the attribute's default role
        /// applies; the getter returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.flashpagesize",
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "FlashPageSizeAvailable",
            IsExportable = false
          )]
        public int FlashPageSize
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool FlashPageSizeAvailable()
        {
            return true;
        }

        /// <summary>
        /// Declared range -1 to 7, nine values in all; the getter returns 0 and the setter is
        /// empty.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.schedulerebootdayoftheweek",
            MinValue = -1,
            MaxValue = 7,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true)]
        public short ScheduleRebootDayOfTheWeek
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// Hour 0..23 and minute 0..59 together cover all 1440 minutes of a day; this getter
        /// returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.schedulereboothour",
            MinValue = 0,
            MaxValue = 23,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true)]
        public short ScheduleRebootHour
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// Declared range 0 to 59; the getter returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.schedulerebootminute",
            MinValue = 0,
            MaxValue = 59,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true)]
        public short ScheduleRebootMinute
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// Reads as true whatever is assigned.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.schedulerebootrecuring",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true)]
        public bool ScheduleRebootRecuring
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Declared range 1 to 30 seconds; the getter returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.systemresourcemonitoringfrequency",
            MinValue = 1,
            MaxValue = 30,
            MeasuringUnit = "sec",
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true)]
        public int SystemResourceMonitoringFrequency
        {
            get
            {
                return 0;
            }

            set
            {
            }
        }

        /// <summary>
        /// Constant true.
        /// </summary>
        internal bool HasNandStats => true;

        /// <summary>
        /// Returns null rather than a NandInfo instance.
        /// </summary>
        internal NandInfo NandStats { get { return null; } }

        /// <summary>
        /// No Property attribute; reads as true whatever is assigned.
        /// </summary>
        public bool ThreadProfiling
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// No Property attribute; returns 0 and ignores writes.
        /// </summary>
        public int ThreadProfilingPeriod {
            get
            {
                return 0;
            }

            set
            {

            }
        }

        /// <summary>
        /// Read and write both restricted to ServiceAdmin; reads as true whatever is assigned.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.commandconsoleenabled",
            ReadAccess = UserRole.ServiceAdmin,
            WriteAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true)]
        public bool CommandConsoleEnabled
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Same access and behaviour as CommandConsoleEnabled.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.netlogsenabled",
            ReadAccess = UserRole.ServiceAdmin,
            WriteAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true)]
        public bool NetLogsEnabled
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Returns the RenderUseless.State member with value 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.renderuselessstate",
            ReadAccess = UserRole.ServiceAdmin,
            WriteAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )]
        public RenderUseless.State RenderUselessState
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Getter-only; returns null.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.bootloaderversion",
            ReadAccess = UserRole.ServiceAdmin,
            WriteAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsExportable = false
          )]
        public string BootloaderVersion
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Reads as true whatever is assigned.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.cputhrottling",
            ReadAccess = UserRole.ServiceAdmin,
            WriteAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true)]
        public bool CpuThrottling
        {
            get
            {
                return true;
            }

            set
            {
            }
        }

        /// <summary>
        /// Private and returns true.
        /// </summary>
        private bool CpuThrottlingAvailable()
        {
            return true;
        }

        /// <summary>
        /// Returns true, so every battery property naming it is tied to a condition that is always
        /// met.
        /// </summary>
        public bool BatteryInfoAvailable()
        {
            return true;
        }

        /// <summary>
        /// The default argument of 200 is the only visible use of updateMilli; the body is empty,
        /// so any value passed is ignored.
        /// </summary>
        private void UpdateBatteryInfo(long updateMilli = (long)200)
        {

        }

        /// <summary>
        /// The six battery properties from here to BatteryHealth are ReadOnly strings that return
        /// null.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.battery.level",
            ReadOnly = true,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "BatteryInfoAvailable",
            IsExportable = false
          )]
        public string BatteryLevel { get { return null; } }

        /// <summary>
        /// Returns null.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.battery.temperature",
            ReadOnly = true,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "BatteryInfoAvailable",
            IsExportable = false
          )]
        public string BatteryTemperature { get { return null; } }

        /// <summary>
        /// Returns null.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.battery.status",
            ReadOnly = true,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "BatteryInfoAvailable",
            IsExportable = false
          )]
        public string BatteryStatus { get { return null; } }

        /// <summary>
        /// Returns null.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.battery.voltage",
            ReadOnly = true,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "BatteryInfoAvailable",
            IsExportable = false
          )]
        public string BatteryVoltage { get { return null; } }

        /// <summary>
        /// Returns null.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.battery.current",
            ReadOnly = true,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "BatteryInfoAvailable",
            IsExportable = false
          )]
        public string BatteryCurrent { get { return null; } }

        /// <summary>
        /// Returns null.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.battery.health",
            ReadOnly = true,
            ReadAccess = UserRole.ServiceAdmin,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true,
            IsAttributeActiveProperty = "BatteryInfoAvailable",
            IsExportable = false
          )]
        public string BatteryHealth { get { return null; } }

        /// <summary>
        /// Returns the HealthCondition member with value 0.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.temperaturehealthcondition",
            ReadOnly = true,
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )]
        public HealthCondition TemperatureHealthCondition { get { return 0; } }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool TemperatureHealthConditionAvailable()
        {
            return true;
        }

        /// <summary>
        /// Returns the HealthCondition member with value 0.
        /// </summary>
        [Property(
            ComponentAttributeName = "#.cpuhealthcondition",
            ReadOnly = true,
            ReadAccess = UserRole.ReadonlyUser,
            HttpServiceName = "system",
            ServiceName = "SystemService",
            IsCodeDefined = true
          )]
        public HealthCondition CpuHealthCondition { get { return 0; } }

        /// <summary>
        /// Only the component name is set; constant true.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.certificatemanagementsupported"
          )]
        public bool CertificateManagementSupported => true;

        /// <summary>
        /// Only the component name is set; returns null.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.supportedcertificateusages"
          )]
        public string SupportedCertificateUsages { get { return null; } }

        /// <summary>
        /// Only the component name is set; returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.delaytorestartaftercertificateupdate"
          )]
        public uint DelayToRestartAfterCertificateUpdate { get { return 0; } }

        /// <summary>
        /// Only the component name is set; returns 0.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.maxmodules"
          )]
        public int MaxModules { get { return 0; } }

        /// <summary>
        /// No attribute; returns null, so indexing or enumerating it throws NullReferenceException.
        /// </summary>
        public Dictionary<string, NtcipModule> Modules { get { return null; } }

        /// <summary>
        /// Only the component name is set; returns null.
        /// </summary>
        [
          Property(
            ComponentAttributeName = "#.controllerbasestandards"
          )]
        public string ControllerBaseStandards { get { return null; } }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Called when Network is down;
        /// Generate a system failure notification and also reset the Board if the hw watchdog support is on
        /// </summary>
        /// <param name="sender">Typically null</param>
        /// <param name="topicName">NetworkStateChanged</param>
        /// <param name="e">NetworkEventArgs arguments</param>
        public void OnNetworkStateChanged(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Subscribes to System/BoardStarted, the same topic string the class lists in an
        /// EventPublisher attribute; the body is empty, so receiving it has no effect.
        /// </summary>
        [EventSubscriber("System/BoardStarted")]
        public void OnCpuStart(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Special work to do once all other services the most fortunate one can see over non initialized onen.
        /// Ex: Specific stuff to do for recording ect...
        /// </summary>
        private void OnCpuStartFinalizeInitialization()
        {
        }

        /// <summary>
        /// Temperature of the Board is below or over a set limit, a reboot is needed to recover.
        /// </summary>
        /// <param name="sender">Typically null</param>
        /// <param name="topicName">OnTemperatureError</param>
        /// <param name="e">Event arguments</param>
        [EventSubscriber("System/OnTemperatureError")]
        public void OnTemperatureError(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Attempt to recover a specific situation during boot: Temperature is out of acceptable
        /// temperature range, so we must reboot. If we reboot to many time, the board will
        /// stay down as we cannot recover using a reboot.
        /// </summary>
        /// <param name="MinTemp">Minimum acceptable temperature</param>
        /// <param name="MaxTemp">Maximum acceptable temperature</param>
        private bool RebootOnTemperatureError(out int MinTemp, out int MaxTemp)
        {
            // Both out parameters must be assigned before returning, as C# requires, so they are
            // set to 0 even though the result says no reboot is done.
            MinTemp = 0;
            MaxTemp = 0;
            // Always false.
            return false;
        }

        /// <summary>
        /// Empty body; progress events are received and dropped.
        /// </summary>
        [EventSubscriber("System/FirmwareUpgradeProgress")]
        public void FirmwareUpgradeProgress(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Subscribes to a Configuration topic rather than a System one; empty body.
        /// </summary>
        [EventSubscriber("Configuration/ReloadConfiguration")]
        public void HardwareReloadConfig(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        [EventSubscriber("System/ActivateLog")]
        public void OnActivateLog(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Upon Disk update, gather all configured paths and check validity.
        /// If a disk is inserted
        /// If a disk is removed
        /// If last Profile was not pathed correctly and a new one arrives!!
        /// </summary>
        /// <param name="sender">Typically null</param>
        /// <param name="topicName">DriveListChanged</param>
        /// <param name="e">Event Arguments - Not in use </param>
        [EventSubscriber("System/DriveListChanged", IsBackground = true)]
        public void OnStorageUpdate(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Reboot is required
        /// </summary>
        /// <param name="sender">Typically null</param>
        /// <param name="topicName">RebootTriggered</param>
        /// <param name="e">SystemReboot arguments</param>
        [EventSubscriber("System/RebootTriggered")]
        public void OnSystemReboot(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Event that would be triggered from storage profile lookup.
        /// </summary>
        [EventSubscriber("System/CheckStorage", IsBackground = true)]
        public void OnCheckStorage(object sender, string topicName, EventArgs e)
        {
         }

        /// <summary>
        /// Empty body.
        /// </summary>
        private void SystemService_HealthCheckStatusChanged()
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        private void PerformWatchdogAction()
        {
        }

        /// <summary>
        /// Is called from Watchdog.Service
        /// The event object shall be formatted according the following rules:
        /// <code>
        /// {
        ///     "type":"management",
        ///     "data":{"value":"running"}
        /// }
        /// </code>
        /// </summary>
        [EventSubscriber("System/ManagedWatchdog")]
        public void ManagedWatchdogEvent(object sender, string topicName, EventArgs e)
        {
            // The as cast gives null both for a null argument and for any EventArgs that is not a
            // DictionaryMessage, so both reach the same first error branch.
            DictionaryMessage dMsg = e as DictionaryMessage;
            // The same Management constant is used twice below: as the value the type element must
            // equal and as the key looked up inside the data element.
            string managedWatchdogType = ACommon.Watchdog.WatchdogType.Management;
            // Worked case: a message whose type is management and whose data sub-value equals this
            // stopped constant leaves the variable at that constant, and the file is then deleted
            // if present; any other data value leaves the file alone.
            string managedWatchdogValue = ACommon.Port.Injector.Send.ManagementInfo.c_Stopped;
            // Every exception in the block, the BadParameters thrown for malformed messages as
            // well as IO errors from File.Exists or File.Delete, is caught below and only traced,
            // so the dispatcher never sees a failure from this handler.
            try
            {
                // This branch traces before throwing, so the failure is logged twice: once here
                // and once by the catch block.
                if (dMsg == null)
                {
                    Trace.Error5("Received invalid managed watchdog event no DictionaryMessage");
                    throw new BadParameters("Invalid managed watchdog message, no dictionary.");
                }
                else
                {
                    DictionaryMessageElement type;
                    // A message whose type is missing or is not the management type throws, as
                    // does a management message without its data value. None of them reaches the
                    // file deletion below.
                    if (dMsg.TryGetValue(ACommon.Watchdog.Data.Type, out type) && type.StringValue == managedWatchdogType)
                    {
                        DictionaryMessageElement data;
                        // Both conditions must hold: the data element must exist and carry a
                        // string sub-value under the management key; any other data shape takes
                        // the same path as a missing one.
                        if (dMsg.TryGetValue(ACommon.Watchdog.Data.Data, out data) && data.HasStringSubValue(ACommon.Watchdog.WatchdogType.Management))
                        {
                            managedWatchdogValue = data.GetStringSubValue(ACommon.Watchdog.WatchdogType.Management);
                        }
                        else
                        {
                            // Logged here and again in the catch block, as in the null-message
                            // branch.
                            Trace.Error5("invalid managed watchdog message, no data");
                            throw new BadParameters("Invalid managed watchdog event, no data");
                        }
                    }
                    else
                    {
                        // Unlike the other two error branches, this one throws without tracing
                        // first, so only the catch block logs it.
                        throw new BadParameters("Invalid managed watchdog event, type is not management");
                    }
                }
                  // The working file is removed only when the value read is the stopped state.
                  if(managedWatchdogValue == ACommon.Port.Injector.Send.ManagementInfo.c_Stopped && System.IO.File.Exists(SystemServiceConfiguration.Instance.WatchdogWorkingFile.Value))
					{
                       // File.Delete does not throw for a file that is already gone, but it does
                       // throw for a missing directory or an invalid path, and that exception ends
                       // up in the catch below.
                       System.IO.File.Delete(SystemServiceConfiguration.Instance.WatchdogWorkingFile.Value);
                    }
            }
            catch (System.Exception ex)
            {
                // Only ex.Message is traced; the exception type and stack trace are not recorded.
                Trace.Error5("Caught exception while accessing watchdog management file, error {0}", ex.Message);
            }
        }

        /// <summary>
        /// Is called from Watchdog.Service
        /// The event object shall be formatted according the following rules:
        /// <code>
        /// {
        ///     "type":"unmanaged",
        ///     "data":{"value":"stop"}
        /// }
        /// </code>
        /// The consequent remove of the WatchdogWorkingFile will be detected on regular basis for health check.
        /// </summary>
        [EventSubscriber("System/UnmanagedWatchdog")]
        public void UnmanagedWatchdogEvent(object sender, string topicName, EventArgs e)
        {
            // Like the managed handler, this one rejects any message whose type is not
            // unmanaged. A wrong type therefore never touches the working file.
            DictionaryMessage dMsg = e as DictionaryMessage;
            // The Unmanaged constant is both the value the type element must equal and the key of
            // the sub-value read from the data element.
            string unmanagedWatchdogType = ACommon.Watchdog.WatchdogType.Unmanaged;
            // Default is the stop constant, but every path that does not replace it from the
            // message throws before the comparison, so the comparison always sees a value from the
            // message.
            string unmanagedWatchdogValue = ACommon.Watchdog.Unmanaged.c_Stop;
            // All exceptions, including BadParameters and IO errors from the delete, are caught
            // and traced below; none leave the handler.
            try
            {
                if (dMsg == null)
                {
                    // Traced here and again by the catch block.
                    Trace.Error5("Received invalid unmanaged watchdog event no DictionaryMessage");
                    throw new BadParameters("Invalid unmanaged watchdog message, no dictionary.");
                }
                else
                {
                    DictionaryMessageElement type;
                    if (dMsg.TryGetValue(ACommon.Watchdog.Data.Type, out type) && (type.StringValue == unmanagedWatchdogType))
                    {
                        DictionaryMessageElement data;
                        // The data element must exist and carry a string sub-value under the
                        // unmanaged key; otherwise the no-data branch throws.
                        if (dMsg.TryGetValue(ACommon.Watchdog.Data.Data, out data) && (data.HasStringSubValue(ACommon.Watchdog.WatchdogType.Unmanaged)))
                        {
                            unmanagedWatchdogValue = data.GetStringSubValue(ACommon.Watchdog.WatchdogType.Unmanaged);
                        }
                        else
                        {
                            // Traced here and again by the catch block.
                            Trace.Error5("Invalid unmanaged watchdog message, no data");
                            throw new BadParameters("Invalid unmanaged watchdog event, no data");
                        }
                    }
                    else
                    {
                        // Thrown without a trace of its own, so only the catch block logs it.
                        throw new BadParameters("Invalid unmanaged watchdog event, type is not unmanaged");
                    }
                }

                // No File.Exists test comes first here, unlike the managed handler; File.Delete
                // does not throw when the file is already absent, so a repeated stop message
                // simply finds nothing to remove, while a null path or missing directory throws
                // and is caught below.
                if (unmanagedWatchdogValue == ACommon.Watchdog.Unmanaged.c_Stop)
                {
                    // remove the working file to generate an alarm on main service health check
                    File.Delete(SystemServiceConfiguration.Instance.WatchdogWorkingFile.Value);
                }
            }
            catch (System.Exception ex)
            {
                // Only the exception message is traced.
                Trace.Error5("Caught exception while stoping watchdog, error {0}", ex.Message);
            }
        }

        /// <summary>
        /// Upon a "System/UnmanagedVolatileLogs" event, log messages are sent to the volatile memory as listed below:
        /// <code>
        /// <ul>
        ///     <li><item>ION_System_ARM.log</item>       : Contains Entries from ION and Services</li>
        ///     <li><item>ION_System_DSP.log</item>       : Contains Entries from DSP Main and Services</li>
        ///     <li><item>ION_Recording_ARM.log</item>    : Contains Entries from Video Source (if available) ION and Services</li>
        ///     <li><item>ION_Recording_DSP.log</item>    : Contains Entries from Video Source (if available) DSP Main and Services</li>
        /// </ul>
        /// </code>
        /// Required for Android.
        /// </summary>
        /// <param name="sender">Typically null</param>
        /// <param name="topicName">ION_System_ARM.log, ION_System_DSP.log, ION_Recording_ARM.log ION_Recording_DSP.log</param>
        /// <param name="e">LogMessage arguments</param>
        [EventSubscriber("System/UnmanagedVolatileLogs")]
        public void OnUnmanagedVolatileLogs(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Is called by help to notify of a critical failure, Help will take care of the reboot
        /// This module takes care of the generation of related Alarms
        /// </summary>
        /// <param name="sender">Typically null</param>
        /// <param name="topicName">SystemFailure</param>
        /// <param name="e">SystemFailureMessage arguments</param>
        [EventSubscriber("System/SystemFailure")]
        public void OnSystemFailure(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Required on specific android platform to stop the log process.
        /// </summary>
        private void killAndroidLog()
        {
        }

        /// <summary>
        /// Upon <c>ClearAndroidLog</c> deletes android log files
        /// </summary>
        [EventSubscriber("System/ClearAndroidLog")]
        public void AndroidLogClear(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Start android log if not already running (specific for Android platform.
        /// </summary>
        [EventSubscriber("System/StartAndroidLog")]
        public void AndroidLogStart(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Stop android log if running (specific for Android platform).
        /// </summary>
        [EventSubscriber("System/StopAndroidLog")]
        public void AndroidLogStop(object sender, string topicName, EventArgs e)
        {
        }

        /// <param name="sender">Called internally by OnStorageUpdate</param>
        /// <param name="topicName">PrivateDataStoreChanged</param>
        /// <param name="e">MediaModules file references</param>
        [EventSubscriber("System/PrivateDataStoreChanged")]
        public void OnDataStoreMoved(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        [EventSubscriber("System/SlaveUpdateState")]
        public void OnSlaveUpdateState(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        [EventSubscriber("System/OnServicesRegistered")]
        public void OnServicesRegistered(object sender, string topicName, EventArgs e)
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        [EventSubscriber("System/ResourcesChanged")]
        public void OnResourcesChanged(object sender, string topicName, EventArgs e)
        {
        }

        #endregion

        #region IStatisticProvider
        /// <summary>
        /// Returns null for every element passed in.
        /// </summary>
        public object StatisticDataCollector(StatisticElement element)
        {
            return null;
        }

        /// <summary>
        /// The second StatisticAttribute argument is true here, as on the unmanaged and slave
        /// lists, but false by default on SystemServiceStatistics; all four return null.
        /// </summary>
        [StatisticAttribute("system", true)]
        public List<StatisticElement> SystemServiceDynStatistics { get { return null; } }

        /// <summary>
        /// Parses the diagnostics .info PRI file (loaded as a PriDocument) and adds the statistics to the given list
        /// </summary>
        /// <param name="DiagList">Diagnostic info PRI list</param>
        /// <param name="StatBaseName">The path name in which the statistic will be stored</param>
        /// <param name="StatsList">The stats list in which the statistics will be added to.</param>
        private void ParseVariantDiag(VariantList DiagList, string StatBaseName, List<StatisticElement> StatsList)
        {
        }

        /// <summary>
        /// Returns null.
        /// </summary>
        [StatisticAttribute("unmanaged", true)]
        public List<StatisticElement> SystemServiceUnmanagedDiagStatistics { get { return null; } }

        /// <summary>
        /// Returns null.
        /// </summary>
        [StatisticAttribute("slave.cpu.info", true)]
        public List<StatisticElement> SystemServiceSlaveCpuMemInfo { get { return null; } }

        /// <summary>
        /// Returns null.
        /// </summary>
        [StatisticAttribute("system")]
        public List<StatisticElement> SystemServiceStatistics { get { return null; } }
        #endregion

        #region Configuration
        /// <summary>
        /// SystemRebootStarted and the three Reboot overloads below have empty bodies. A call such
        /// as Reboot(5) binds to the int overload rather than the object one, because C# prefers
        /// the identity conversion over boxing.
        /// </summary>
        public void SystemRebootStarted()
        {
        }

        /// <summary>
        /// Handles the Reboot operation asynchronously.
        /// Calls internal BaseService Reboot (will generate a Reboot event)
        /// OS Kernel will be rebooted on last and most stable child
        /// Meaning CPU telling flash to reboot is more stable and consistent than the communication between
        /// ION board and Flash thru FPGA connection.
        /// </summary>
        /// <param name="obj">Not used; Only for async call signature</param>
        public void Reboot(object obj)
        {
        }

        /// <summary>
        /// Reboot a specific board; Kernel will be rebooted after a delayed of 0 seconds
        /// </summary>
        /// <param name="boardId">The target board ID</param>
        public void Reboot(int boardId)
        {
        }

        /// <summary>
        /// Reboot a specific board after the delay; Kernel will be moved upon request
        /// </summary>
        /// <param name="boardId">The target board ID</param>
        /// <param name="delay">The delay before rebooting the board</param>
        public void Reboot(int boardId, int delay)
        {
        }

        /// <summary>
        /// Identify the board
        /// </summary>
        /// <param name="isOn">Turns on/off the identify led</param>
        /// <param name="duration">The identification duration</param>
        public void Identify(bool isOn, uint duration)
        {

        }

        /// <summary>
        /// Is the board a Rev A with a limited GPIO and LED, return a List containing:
        /// <see cref="CameraState">Camera LED Status</see>
        /// <see cref="NetworkLedColor"/> - Color configured for the NetworkLed
        /// </summary>
        public List<bool> GetBoardStatus(int boardId)
        {
            // Returns null for any boardId.
            return null;
        }

        /// <summary>
        /// Check for reset due to hw watchdog.
        /// </summary>
        /// <returns>Returns true when a hw reset caused the reboot</returns>
        public bool CheckForHwReset()
        {
            // Always true, whether or not a hardware reset happened.
            return true;
        }

        /// <summary>
        /// Empty timer callback.
        /// </summary>
        private void IdentifyCallback(object sender, TimerEventArgs args)
        {
        }

        /// <summary>
        /// Empty timer callback.
        /// </summary>
        private void ScheduleRebootCallback(object sender, TimerEventArgs args)
        {
        }

        /// <summary>
        /// Empty body; no reboot timer is scheduled.
        /// </summary>
        private void UpdateScheduleReboot()
        {
        }

        /// <summary>
        /// Perform a Firwmare upgrade on all boards
        /// </summary>
        public void FirmwareUpgrade(string filePath, bool sync)
        {
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool FirmwareUpgradeInProgress()
        {
            return true;
        }

        /// <summary>
        /// Indicates if firmware upgrades are allowed.
        /// </summary>
        public bool IsFirmwareUpgradeAllowed()
        {
            // Always true, even though FirmwareUpgradeInProgress also reports true.
            return true;
        }

        /// <summary>
        /// Empty body; the uploaded file is not processed.
        /// </summary>
        public void UpdatePlugIn(HttpFile file)
        {
        }
        #endregion

        #region ISystemService Network
        /// <summary>
        /// Returns null.
        /// </summary>
        public string GetMulticastIPAddress()
        {
            return null;
        }

        /// <summary>
        /// StreamId is not used; returns null.
        /// </summary>
        public string GetMulticastIPv6Address(uint StreamId)
        {
            return null;
        }

        /// <summary>
        /// Returns 0.
        /// </summary>
        public int GetMulticastPort()
        {
            return 0;
        }
        #endregion ISystemService Network

        #region Statistics
        /// <summary>
        /// Generates a SysInfo zip from the provided sources and their respective output file paths.
        /// </summary>
        /// <param name="Sources">The input sources and their respective output file paths (e.g. c:\[something]\mysyslog.log)</param>
        /// <param name="Category">sections of the PRI file to be added (summary, config, network, units)</param>
        /// <param name="IsCompressed">indicates whether the resulting file is compressed or not</param>
        /// <param name="CompressedPath">the path of the resulting file is the file is compressed; otherwise this parameter can only be the empty string</param>
        /// <returns>the path to the generated info file</returns>
        public string GenerateSysinfo(List<string> Sources, string[] Category, string[] ElementFilter, bool IsCompressed, string CompressedPath)
        {
            // Returns null instead of a path, for any sources and flags, including an empty
            // CompressedPath.
            return null;
        }
        #endregion Statistics

        #region System Info
        /// <summary>
        /// Returns null for every type, filter and category.
        /// </summary>
        public List<Stream> GetSystemInfo(SystemInfoType type, int filter, string[] category, string[] elementFilter)
        {
            return null;
        }

        /// <summary>
        /// Getting given logfile as a string.
        /// </summary>
        /// <param name="destination">Log File destination (system log or info pri) </param>
        /// <returns>string contains logfile</returns>
        public string GetLogs(TraceDestination destination, string xpath)
        {
            // Returns null; neither destination nor xpath is read.
            return null;
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        public void ResetPersistentSystemInfo(SystemInfoType type)
        {
        }
        #endregion System Info

        #region ResetConfiguration
        /// <summary>
        /// Resets the device and services to factory default settings
        /// </summary>
        /// <param name="resetNetwork">if true then resets the network configuration and forces a reboot with the default IP address</param>
        public void ResetConfiguration(bool resetNetwork)
        {
        }
        #endregion

        #region Cellular Module
        /// <summary>
        /// Check if the ICC module network is connected to the carrier.
        /// </summary>
        /// <returns>True when ICC network is connected</returns>
        public bool IsIccNetworkConnected()
        {
            // Always true.
            return true;
        }
        #endregion

        #region Data Management
        public void GetMailConfiguration(out bool primary, out bool secondary, out string from, out int frequency, out int retry)
        {
            // Every out parameter must be assigned before returning, so callers receive false,
            // false, null, 0 and 0.
            primary = false;
            secondary = false;
            from = null;
            frequency = 0;
            retry = 0;
        }

        /// <summary>
        /// Empty body; no synchronization is triggered.
        /// </summary>
        public void TriggerNtpSynchronization()
        {

        }
        #endregion

        #region ISystemService
        public bool CalibrateSensor(string Sensor)
        {
            // The sensor name is not checked; always true.
            return true;
        }

        public IIlluminationDevice GetIlluminator()
        {
            // Returns null.
            return null;
        }

        public bool IsRenderUselessActive()
        {
            // Always true.
            return true;
        }

        public bool RenderUselessArm(string password)
        {
            // The password is not checked; always true.
            return true;
        }

        public bool RenderUselessTrigger()
        {
            // Always true.
            return true;
        }

        public bool RenderUselessInitiateRecover(out string responseElement, out string signature)
        {
            // Both outputs are null while the method returns true, so callers cannot use the true
            // result to assume the outputs are filled.
            responseElement = null;
            signature = null;
            return true;
        }

        public bool RenderUselessRecover(string publicKey, string IV, string password)
        {
            // None of the three arguments is read; always true.
            return true;
        }

        public bool RenderUselessDearm()
        {
            // Always true.
            return true;
        }
        #endregion

        #region CellularNetwork
        /// <summary>
        /// Empty body; toDefault has no effect.
        /// </summary>
        private void CreateAndroidCellCarrierInfo(bool toDefault)
        {
        }

        /// <summary>
        /// This method returns the next available Key for use as a Cell Carrier configuration Key, it compares the existing keys
        /// to the keys available to find the new available key.
        /// </summary>
        /// <param name="keys"> Cell Carrier Keys</param>
        private int NextAviableKey(IEnumerable<int> keys)
        {
            // Returns 0 without enumerating keys, so a lazily built sequence passed in is never
            // evaluated and duplicates in it make no difference.
            return 0;
        }

        /// <summary>
        /// We need to check if the Apn's were defined for the associated module within the system.txt config
        /// </summary>
        private void CheckForMandatoryApns()
        {
        }

        /// <summary>
        /// Use to determine if a sim card is inserted or not.
        /// </summary>
        /// <param name="simComponent">Sim card component ex: 1.1.1</param>
        /// <returns>True is sim card is present, false false other</returns>
        public bool IsSimCardPresent(string simComponent)
        {
            // Returns true for any component string, including null.
            return true;
        }

        /// <summary>
        /// Mcc and Mnc are not read; returns null.
        /// </summary>
        public string GetSimCardModule(int Mcc, int Mnc)
        {
            return null;
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool ResetApns()
        {
            return true;
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool RefreshApns()
        {
            return true;
        }

        /// <summary>
        /// Returns null; none of the carrier or APN inputs are enumerated.
        /// </summary>
        public string SetCellCarrier(string carrierInst, ICarrierInfo carrierInfo, IEnumerable<IApnInfo> addInfos)
        {
            return null;
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool AddApn(string simInst, IApnInfo addInfo)
        {
            return true;
        }
        #endregion CellularNetwork

        #region Wifi
        /// <summary>
        /// IfName and timeout are not used; returns true at once without waiting.
        /// </summary>
        public bool UpdateAvailableSSIDs(string IfName, int timeout)
        {
            return true;
        }
        #endregion Wifi

        #region GPS Management
        /// <summary>
        /// Returns null.
        /// </summary>
        public GpsDetailedStatus GetGpsStatus()
        {
            return null;
        }
        #endregion

        #region Battery Management
        /// <summary>
        /// Returns null.
        /// </summary>
        public IBatteryHelper GetBatteryHelper()
        {
            return null;
        }
        #endregion

        #region Bootloader
        /// <summary>
        /// Returns 0 for any file name.
        /// </summary>
        public int UpdateBootLoader(string Filename)
        {
            return 0;
        }

        /// <summary>
        /// Returns 0; this overload does not call the one that takes a file name.
        /// </summary>
        public int UpdateBootLoader()
        {
            return 0;
        }
        #endregion
        #region private methods

        /// <summary>
        /// Monitors android OOM score and triggers a reboot when disabled.
        /// Required for atoms because we don't have kernel panic and the VPU logic may crash
        /// without genertaing a reset by the kernel.
        /// Ex: jammin jelly.
        /// </summary>
        private void AndroidOomMonitorEvent(object context, TimerEventArgs args)
        {
        }

        /// <summary>
        /// processId is not used; returns null.
        /// </summary>
        private string GetOomScoreFileForProcess(int processId)
        {
            return null;
        }
        #endregion private methods

        #region private
        /// <summary>
        /// TimerCallBack.
        /// Updates the UpTime to current time by subtracting the StartTime from the CurrentTime.
        /// </summary>
        /// <param name="state">Object state.</param>
        private void UpTimeRefreshCallback(Object state)
        {
        }
        #endregion private

        #region Mdns Callbacks
        /// <summary>
        /// Empty body; log calls routed through it produce no output.
        /// </summary>
        private void LogFunctionDelegate(IonHelper.HelpTraceLevel Level, string Format, params object[] param)
        {
        }

        /// <summary>
        /// Returns 0 as the thread id for every name, and no thread is created or started.
        /// </summary>
        private int CreateThreadDelegate(string Name, ParameterizedThreadStart ThreadStart, bool Start, IonHelper.ThreadStopHandlerDelegate StopHandler)
        {
            return 0;
        }

        /// <summary>
        /// Same as CreateThreadDelegate: returns 0 and creates nothing.
        /// </summary>
        private int CreateThreadDelegate2(string Name, ThreadStart ThreadStart, bool Start)
        {
            return 0;
        }

        /// <summary>
        /// Returns true for any id and parameter without starting anything.
        /// </summary>
        private bool StartThreadDelegate(int Id, object Parameter)
        {
            return true;
        }

        /// <summary>
        /// Returns true for any id and timeout without stopping anything.
        /// </summary>
        private bool StopThreadDelegate(int Id, int Timeout)
        {
            return true;
        }
        #endregion Mdns Callbacks

        /// <summary>
        /// This thread is periodically reading the system status
        /// and report any state changed through the event system.
        /// Status read include:
        ///     - CPU loading
        ///     - Memory loading
        /// In order to could be reported, a module must sign-in
        /// appropriately with SystemService.
        /// </summary>
        private void PerfCounterThread()
        {
        }

        /// <summary>
        /// This thread is periodically checking for WebInterface files overlay update.
        /// </summary>
        private void OverlayWDThread()
        {
        }

        /// <summary>
        /// Delayed Reboot
        /// </summary>
        private void DelayedReboot(int delayedTime)
        {
        }

        /// <summary>
        /// Process Data Store Move required when SDCards are plugged in or removed;
        /// Plugged into FTP.
        /// Limits module to recorde or not on volatile memory.
        /// Redirect Life cycle properly.
        /// </summary>
        /// Ex: Internal SD format moved to Upgrade on Air when disk is changed.
        private void ProcessDataStoreMove()
        {
        }

        /// <summary>
        /// Required to give back control to caller and allow proper event reply first.
        /// </summary>
        /// <param name="obj">Not used; Only for async call signature</param>
        private void InternalDelayedReboot(object obj)
        {
        }

        /// <summary>
        /// This thread handle the whole Firmware upgrade process i.e. flashing all boards
        /// with new firmware
        /// 1. Copy the Firmware file into plugins directory
        /// 2. Start Firmware upgrade on all boards and wait until it complete
        /// 3. Inform user that an upgrade is in progress
        /// </summary>
        private void FirmwareUpgradeThread(object data)
        {
        }

        /// <summary>
        /// Always true; the list is not inspected.
        /// </summary>
        private bool ValidateMulticastProperties(List<PropertyDescription> properties)
        {
            return true;
        }

        /// <summary>
        /// Public, unlike its neighbours; always true, whatever properties are passed.
        /// </summary>
        public bool ValidateIPv4Properties(List<PropertyDescription> properties)
        {
            return true;
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        private void ValidateDeviceSpecificProperties(List<PropertyDescription> properties)
        {
        }

        /// <summary>
        /// Empty body; the thermal values are not compared with each other.
        /// </summary>
        private void ValidateThermalParameters(List<PropertyDescription> properties)
        {
        }

        /// <summary>
        /// Returns null rather than an empty list.
        /// </summary>
        private List<Tuple<string, string, string>> CheckWifiFallback(List<PropertyDescription> properties)
        {
            return null;
        }

        /// <summary>
        /// Thread to start Main Thread of the Wifi Fallback Manager during Initialize phase of the Boot process.
        /// </summary>
        private void WifiFallbackThread()
        {
        }

        /// <summary>
        /// Set the next multicast port value.
        /// </summary>
        /// <param name="port">New multicast port value</param>
        internal void SetNextMulticastPort(ushort port)
        {
        }

        /// <summary>
        /// Between a general Timezone and a DST mode; Calculate GmtOffset
        /// </summary>
        private int CalcGmtOffset(String timezone, bool dst)
        {
            // Returns 0 for every timezone and dst combination.
            return 0;
        }

        /// <summary>
        /// Get the list of android log files to include in the sysinfo
        /// </summary>
        /// <returns>List of android log files to process</returns>
        private List<string> GetAndroidLogsFiles()
        {
            // Returns null.
            return null;
        }

        /// <summary>
        /// dir is not read; returns 0.
        /// </summary>
        private int ManageAndroidAppLogFile(DirectoryInfo dir)
        {
            return 0;
        }

        /// <summary>
        /// Write Alive File in Volatile location
        /// </summary>
        private void WriteAliveFileThread()
        {
        }

        /// <summary>
        /// Write Alive File in Volatile location
        /// </summary>
        private void WriteAliveFile()
        {
        }

        /// <summary>
        /// new DateTime() is DateTime.MinValue, so the reported alive time is the smallest
        /// representable date.
        /// </summary>
        private DateTime GetAliveTime()
        {
            return new DateTime();
        }

        /// <summary>
        /// Returns null for any interface name.
        /// </summary>
        private string GetIpFromIfName(String IfName)
        {
            return null;
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        private void UpdateNandData()
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        private void UpdateRennedorNandData()
        {
        }

        /// <summary>
        /// Mapping between instance ID and sim (Incase of dual module)
        /// </summary>
        /// <param name="instId">Instance ID</param>
        /// <returns>0 or 1</returns>
        private int SimMapping(int instId)
        {
            // Returns 0 for every instance id, the first of the two results its summary lists.
            return 0;
        }

        /// <summary>
        /// Handles the sim mapping of a Lte or UmtsModem
        /// </summary>
        /// <param name="simId">Sim ID</param>
        /// <returns>int</returns>
        private int SimMappingFromSim(int simId)
        {
            // Returns 0 for every sim id.
            return 0;
        }

        /// <summary>
        /// Periodically Toggle LTE if ethernet disabled.
        /// </summary>
        private void LteToggleThread()
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        private void InitializeLinuxNetwork()
        {
        }

        /// <summary>
        /// Initialize Network for administration and Decicing Input Mode
        /// </summary>
        private void InitializeAndroidNetwork()
        {
        }

        /// <summary>
        /// Start Thread responsible for performing Network Changes.
        /// </summary>
        private void StartAndroidNetworkChangeThread()
        {
        }

        /// <summary>
        /// Handle network configuration changes in Andoid.
        /// </summary>
        private void AndroidNetworkChangeThread()
        {
        }

        /// <summary>
        /// Update Link Property referring to Ip Address for Specific OEM/Operator.
        /// </summary>
        private bool UpdateAndroidSignalInfo(IonNetInterface.LinkProperties wifiLink)
        {
            // wifiLink is not read; always true.
            return true;
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        private void InitializeServerNetwork()
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        private void InitializeDecoderNetwork()
        {
        }

        /// <summary>
        /// Post Network Initializations required after setting the device as a NVR and paramters have been loaded from configuration.
        /// Mainly for IPV6, when enabled its support might only be applied after a reboot.
        /// </summary>
        private void FinalizeNetworkInitialization()
        {
        }

        /// <summary>
        /// Default Network Initialization;
        /// Determin the OS we are running on and provide an NOOP specific implementation if required.
        /// Board type was initalized inside BaseService initialization.
        /// </summary>
        private void InitializeNetwork()
        {
        }

        /// <summary>
        /// Log network configuration
        /// </summary>
        /// <param name="message">Message to be printed to the log</param>
        private void LogNetworkConfiguration(string message)
        {
        }

        /// <summary>
        /// The parameter list is split across two lines, which C# ignores; returns null.
        /// </summary>
        private IPv4InterfaceStatistics GetNetworkInterfaceStats(IonNetInterface
          adapter)
        {
            return null;
        }

        /// <summary>
        /// Returns null.
        /// </summary>
        private IonNetInterface GetContextualNetworkInterface()
        {
            return null;
        }
        /// <summary>
        /// Adds a static network route
        /// </summary>
        private void AddStaticNetworkRoute(IPAddress dest, IPAddress mask, IPAddress
          gateway)
        {
        }

        /// <summary>
        /// Empty body, like AddStaticNetworkRoute.
        /// </summary>
        private void RemoveStaticNetworkRoute(IPAddress dest, IPAddress mask, IPAddress
          gateway)
        {
        }

        /// <summary>
        /// Refresh the route table for static routes
        /// </summary>
        private void RefreshStaticRoutes()
        {
        }

        /// <summary>
        ///    Check for the CellLocator configuration and create the entitie (for now fixed as one operator)
        ///
        /// Scaning information (which AT interface to use ...)
        /// The Cellular name will be based on registered Operator name and Signal strenght
        /// </summary>
        private bool CreateWirelessNetwork()
        {
            // Always true.
            return true;
        }

        #region NTP management
        /// <summary>
        /// Empty timer callback.
        /// </summary>
        private void NtpMonitorCallback(Object context, TimerEventArgs args)
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        private void NtpMonitorCallbackThread()
        {
        }
        #endregion

        #region ZeroConf
        /// <summary>
        /// Empty body; none of the six arguments is stored.
        /// </summary>
        private void RegisterInterfaceForDiscovery(IonNetInterface adapter, ushort ServerPort,
          ushort SslServerPort, bool UseHTTPS, bool AcceptHttpsOnly, string DiscoveryDomain)
        {
        }

        /// <summary>
        /// Empty body; the info argument is not cast or read.
        /// </summary>
        private void RegisterInterfaceForDiscoveryThread(object info)
        {
        }

        /// <summary>
        /// Registers this NVR for network discovery on ALL network interfaces
        /// </summary>
        public void RegisterForDiscovery(ushort ServerPort, ushort SslServerPort,
          bool UseHTTPS, bool AcceptHttpsOnly, string DiscoveryDomain)
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        public void UnregisterForDiscovery()
        {
        }

        /// <summary>
        /// Returns null rather than an empty list.
        /// </summary>
        public List<mDNSImpl> GetDiscoveryClientList()
        {
            return null;
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        public void ForceOnVifAnnouncement()
        {

        }

        /// <summary>
        /// Empty body.
        /// </summary>
        private void DisplayRegisteredServices()
        {
        }

        /// <summary>
        /// Private method to register this NVR for network discovery
        ///
        /// Register for Multicast Discovery, Register this device with network
        /// discpvery, so that clients can see this device
        ///
        /// </summary>
        private void InternalRegisterForDiscovery()
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        private void InternalUnregisterForDiscovery()
        {
        }
        #endregion ZeroConf

        #region Ion Arpping
        /// <summary>
        /// Empty body; no thread is started.
        /// </summary>
        private void StartIonArpPing(ushort ServerPort)
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        private void IonArpPingThread(object param)
        {
        }
        #endregion Ion Arpping

        #region Certificate Management

        /// <summary>
        /// Empty body.
        /// </summary>
        private void SystemService_OnCertificateStateChanged()
        {
        }

        #endregion

        /// <summary>
        /// Empty body.
        /// </summary>
        private void PopulateNTcipModuleTable()
        {
        }

        /// <summary>
        /// Always true.
        /// </summary>
        private bool ConfigureDHCPServer()
        {
            return true;
        }

        #region IEventSubscribers Member

        /// <summary>
        /// Returns null, so a caller that calls MoveNext on the result gets a
        /// NullReferenceException.
        /// </summary>
        public IEnumerator<EventSubscriberAttribute> GetEventSubscribers()
        {
            return null;
        }

        #endregion

        #region IStatisticProviders Member

        /// <summary>
        /// Returns null, as GetEventSubscribers does.
        /// </summary>
        public IEnumerator<StatisticAttribute> GetStatisticProviders()
        {
            return null;
        }

        #endregion

        #region IThresholdProviders Member

        /// <summary>
        /// Returns null, as GetEventSubscribers does.
        /// </summary>
        public IEnumerator<ThresholdAttribute> GetThresholdProviders()
        {
            return null;
        }

        #endregion

        #region IChangeDetector Member

        /// <summary>
        /// Same parameter list as HealthConditionChanged above; empty body.
        /// </summary>
        public void UpdateThreatLevel(HealthConditionType type, HealthCondition oldHealthCondition, HealthCondition newHealthCondition, EventManagerArgs args)
        {
        }

        /// <summary>
        /// Empty body; the enable flag has no effect.
        /// </summary>
        public void SetDiagnosticMode(bool enable)
        {
        }
        #endregion
    }
}
