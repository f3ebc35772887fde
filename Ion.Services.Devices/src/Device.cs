/*
 * Wraps a device's configuration store (m_Configuration) and exposes its keys as typed properties,
 * each carrying PropertyAttribute metadata for the device manager service. The three constructors
 * take a configuration from persistence, a live in-memory configuration, or a new configuration
 * filled from defaults. Each one writes Protocol from CurrentDeviceProtocol and then calls
 * Initialize, which back-fills missing keys, persists once if anything changed, and registers
 * property names. Start, Stop, Events, RefreshConnectionStatus and similar members are hooks that
 * do nothing or return a fixed result here. NextUniqueId draws board ids from the device manager
 * service under the shared DataObject lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Services.Devices.Data;

namespace Ion.Services.Devices
{
	/// <summary>
	/// Base class for the Device configuration object
	/// </summary>
    public class Device : DataObject, IDevice, IDeviceInfo
	{
		/// <summary>
		/// Every constructor writes this value into the "Protocol" key, so the Protocol getter
		/// reflects the runtime type. An override runs from the base constructor before the derived
		/// constructor body, so it can rely only on constants or field initializers.
		/// </summary>
		protected virtual DeviceProtocol CurrentDeviceProtocol { get { return DeviceProtocol.Generic; } }

        /// <summary>
        /// IsStarted returns this value. Nothing in this class sets it, so it stays false unless a
        /// derived class assigns it.
        /// </summary>
        protected bool m_IsStarted = false;
        protected bool m_IsConnected = false;

        /// <summary>
        /// IsEventTopicSupported looks topics up here with the default case-sensitive comparer. The
        /// set is empty in this class, so every topic is reported unsupported until a derived class
        /// adds entries.
        /// </summary>
        protected HashSet<string> m_EventTopics = new HashSet<string>();

		/// <summary>
		/// This static is shared by all devices and is overwritten by NextUniqueId with the id it
		/// hands out.
		/// </summary>
		protected static int s_Id = -1;

        
        #region constructors and initializer
        
        // deviceConfiguration is coming form persistence
        public Device(DeviceConfiguration deviceConfiguration)
        : base("device", Convert.ToInt32(deviceConfiguration["BoardId"]), deviceConfiguration, false, true)
        {
            // Any Protocol value already stored in the persisted configuration is replaced by the
            // runtime type's protocol before Initialize runs.
            m_Configuration["Protocol"] = CurrentDeviceProtocol;
            Initialize();
        }

        // deviceConfiguration is live. assuming the configuration object is fully populated
        public Device(MemoryConfiguration deviceConfiguration)
            : base("device", Convert.ToInt32(deviceConfiguration["BoardId"]), deviceConfiguration, false, true)
        {
            // m_Configuration is pointed at the caller's object itself, so every write below and
            // in Initialize goes to that live configuration.
            m_Configuration = deviceConfiguration;
            m_Configuration["Protocol"] = CurrentDeviceProtocol;
            Initialize();
        }

        // default constructor. only initializes data
        public Device(int uniqueId, DeviceConfiguration defaultCfg)
            : base("device", uniqueId, Configuration.CreateNew(uniqueId.ToString(), "Device", typeof(DeviceConfiguration))
                                , false, true)
        {
            // Most values are copied from defaultCfg, but BoardId comes from uniqueId, DeviceGuid
            // is freshly generated and Protocol comes from the runtime type. Note that HttpPort
            // reads the "Port" key copied here.
            m_Configuration["Enabled"] = defaultCfg["Enabled"];
			m_Configuration["BoardId"] = uniqueId;
			// A new GUID per instance means two devices built from the same defaults still get
			// distinct DeviceGuid values.
			m_Configuration["DeviceGuid"] = Guid.NewGuid().ToString();
			m_Configuration["IsInternal"] = defaultCfg["IsInternal"];
			m_Configuration["Host"] = defaultCfg["Host"];
            m_Configuration["Name"] = defaultCfg["Name"];
            m_Configuration["Description"] = defaultCfg["Description"];
            m_Configuration["Password"] = defaultCfg["Password"];
            m_Configuration["Username"] = defaultCfg["Username"];
            m_Configuration["Port"] = defaultCfg["Port"];
            m_Configuration["Protocol"] = CurrentDeviceProtocol;
            m_Configuration["Heartbeat"] = defaultCfg["Heartbeat"];
            m_Configuration["Model"] = defaultCfg["Model"];
            m_Configuration["SerialNumber"] = defaultCfg["SerialNumber"];
            m_Configuration["Url"] = defaultCfg["Url"];
            m_Configuration["ProtocolVersion"] = defaultCfg["ProtocolVersion"];
            m_Configuration["StreamingUri"] = defaultCfg["StreamingUri"];
            m_Configuration["PrimaryH264Profile"] = defaultCfg["PrimaryH264Profile"];
            m_Configuration["SecondaryH264Profile"] = defaultCfg["SecondaryH264Profile"];
            m_Configuration["PrimaryMJPEGProfile"] = defaultCfg["PrimaryMJPEGProfile"];
            m_Configuration["MacAddress"] = defaultCfg["MacAddress"];
            m_Configuration["Secured"] = defaultCfg["Secured"];

			Initialize();
        }

        /// <summary>
        /// Derived classes will add to this method as applicable
        /// </summary>
        protected virtual void Initialize()
		{

			// Collects whether any key was added or changed, so that Persist runs at most once
			// however many fixes apply.
			bool bDoPersist = false;
			// dynamically adding these properties if needed
			if (null == m_Configuration["Description"])
			{
				// Ensures the Description key exists as an empty string in the stored
				// configuration instead of being absent or null.
				m_Configuration["Description"] = string.Empty;
				bDoPersist = true;
			}

			if (false == m_Configuration.IsEncrypted("Password"))
			{
				// Marks Password for encrypted storage. Configurations already marked skip this
				// step and do not force a persist.
				m_Configuration.SetEncrypted("Password");
				bDoPersist = true;
			}

			if (bDoPersist)
			{
				// Runs only when Description was null or Password was not yet encrypted. A
				// configuration that already has both is not rewritten here.
				m_Configuration.Persist(null);
			}

			// Registers property names rather than configuration keys, which is why "HttpPort"
			// appears even though its key is "Port". The computed IsStarted, IsConnected and
			// DeviceState are registered alongside the stored ones.
			this.AddPropertyRegInfo("BoardId");
			this.AddPropertyRegInfo("DeviceGuid");
			this.AddPropertyRegInfo("IsInternal");
			this.AddPropertyRegInfo("Enabled");
			this.AddPropertyRegInfo("Name");
			this.AddPropertyRegInfo("Description");
			this.AddPropertyRegInfo("Username");
			this.AddPropertyRegInfo("Password");
            this.AddPropertyRegInfo("Host");
            this.AddPropertyRegInfo("HttpPort");
			this.AddPropertyRegInfo("Protocol");
			this.AddPropertyRegInfo("Heartbeat");
			this.AddPropertyRegInfo("Model");
			this.AddPropertyRegInfo("SerialNumber");
			this.AddPropertyRegInfo("Url");
			this.AddPropertyRegInfo("ProtocolVersion");
			this.AddPropertyRegInfo("IsStarted");
			this.AddPropertyRegInfo("IsConnected");
			this.AddPropertyRegInfo("DeviceState");
			this.AddPropertyRegInfo("PrimaryH264Profile");
			this.AddPropertyRegInfo("SecondaryH264Profile");
			this.AddPropertyRegInfo("PrimaryMJPEGProfile");
			this.AddPropertyRegInfo("MacAddress");
		}

        #endregion

        /// <summary>
        /// The base class never starts anything and reports failure.
        /// </summary>
        public virtual bool Start()
        {
            return false;
        }

        /// <summary>
        /// Deleted is ignored here, and stopping always reports success.
        /// </summary>
        public virtual bool Stop(bool Deleted)
		{
            return true;
		}

		public override string ToString()
		{
			return "device:" + this.BoardId;
		}

        public virtual void UpdateConfigurationToDestination(PropertyNameList propNameList)
        { }

#region IDevice, IDataObject and IApiObject properties

		/// <summary>
		/// This override only attaches PropertyAttribute metadata; the value is still stored and
		/// read by the base class.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName = "#.boardid", IsPublic = true, ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true)]
		public override int BoardId
		{
		get { return base.BoardId; }
		set { base.BoardId = value; }
		}

		[PropertyAttribute(ComponentAttributeName = "#.deviceguid", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
			ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 64)]
		public string DeviceGuid
		{
			get { return Convert.ToString(m_Configuration["DeviceGuid"]); }
			set { m_Configuration["DeviceGuid"] = value; }
		}

		[PropertyAttribute(ComponentAttributeName = "#.isinternal", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
		ServiceName = "DeviceManagerService", IsCodeDefined = true)]
		public override bool IsInternal
		{
			get { return base.IsInternal; }
			set { base.IsInternal = value; }
		}
		
        [PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true)]
        public override bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        /// <summary>
        /// Returns the same object the properties read and write. Writes through it bypass the
        /// typed setters.
        /// </summary>
        public IConfiguration InternalConfiguration
        {
            get { return m_Configuration; }
        }


		private ConnectionStatus m_ConnectionStatus = ConnectionStatus.NotStarted;
		public virtual ConnectionStatus CurrentConnectionStatus
		{
			get { return m_ConnectionStatus; }
			// The write takes the static DataObject.s_LockObject, the same lock NextUniqueId uses,
			// so status updates on all devices and id allocation serialize on one lock. The getter
			// reads without it.
			protected set 
			{
				lock (DataObject.s_LockObject)
				{
					m_ConnectionStatus = value;
				}
			}
		}

        #endregion

        #region IDeviceInfo

        [PropertyAttribute(ComponentAttributeName = "#.description", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 32)]
        public virtual string Description
        {
            get { return Convert.ToString(m_Configuration["Description"]); }
            set { m_Configuration["Description"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.name", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 32)]
        public virtual string Name
        {
            get { return Convert.ToString(m_Configuration["Name"]); }
            set { m_Configuration["Name"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.username", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 32)]
        public virtual string Username
        {
            get { return Convert.ToString(m_Configuration["Username"]); }
            set { m_Configuration["Username"] = value; }
        }



        [PropertyAttribute(ComponentAttributeName = "#.password", IsPassword = true, ReadAccess = RoleAccessFlags.Anonymous,
        HttpServiceName = "device", ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 32)]
        public virtual string Password
        {
            get { return Convert.ToString(m_Configuration["Password"]); }
            set { m_Configuration["Password"] = value; }
        }


        [PropertyAttribute(ComponentAttributeName = "#.host", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 1024)]
        public virtual string Host
        {
            get { return Convert.ToString(m_Configuration["Host"]); }
            set { m_Configuration["Host"] = value; }
        }
		
        [PropertyAttribute(ComponentAttributeName = "#.port", MinValue = 1, MaxValue = 65535, 
		ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device", ServiceName = "DeviceManagerService", IsCodeDefined = true)]
        public virtual int HttpPort
        {
            // Stored under "Port". The 1 to 65535 range is attribute metadata only, and the setter
            // stores any int. A missing key reads as 0.
            get { return Convert.ToInt32(m_Configuration["Port"]); }
            set { m_Configuration["Port"] = value; }
		}

		[PropertyAttribute(ComponentAttributeName = "#.secured", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
		ServiceName = "DeviceManagerService", IsCodeDefined = true)]
		public virtual bool Secured
		{
			get { return Convert.ToBoolean(m_Configuration["Secured"]); }
			set { m_Configuration["Secured"] = value; }
		}

		[PropertyAttribute(ComponentAttributeName = "#.protocol", PossibleValues = "OnVif,ALTETIX,SOLRONIX,Generic", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true)]
        public DeviceProtocol Protocol
        {
            // Parses the string form of the stored value, so an enum value written by a
            // constructor round-trips. For example, Generic is stored, becomes "Generic" and
            // parses back to DeviceProtocol.Generic. An unrecognized name makes Enum.Parse throw.
            get { return (DeviceProtocol)Enum.Parse(typeof(DeviceProtocol), Convert.ToString(m_Configuration["Protocol"])); }
        }

		
		[PropertyAttribute(ComponentAttributeName = "#.heartbeat", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true)]
        public virtual int Heartbeat
        {
            get { return Convert.ToInt32(m_Configuration["Heartbeat"]); }
            set { m_Configuration["Heartbeat"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.model", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 255)]
        public virtual string Model
        {
            get { return Convert.ToString(m_Configuration["Model"]); }
            set { m_Configuration["Model"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.serialnum", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 32)]
        public virtual string SerialNumber
        {
            get { return Convert.ToString(m_Configuration["SerialNumber"]); }
            set { m_Configuration["SerialNumber"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.url", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 1024)]
        public virtual string Url
        {
            get { return Convert.ToString(m_Configuration["Url"]); }
            set { m_Configuration["Url"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.protocolversion", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 32)]
        public virtual string ProtocolVersion
        {
            get { return Convert.ToString(m_Configuration["ProtocolVersion"]); }
            set { m_Configuration["ProtocolVersion"] = value; }
		}

		[PropertyAttribute(ComponentAttributeName = "#.isstarted", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true)]
		public virtual bool IsStarted
		{
			get { return m_IsStarted; }
		}

		[PropertyAttribute(ComponentAttributeName = "#.isconnected", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
		ServiceName = "DeviceManagerService", IsCodeDefined = true)]
		public virtual bool IsConnected
		{ 
			get
			{
				// A Generic-protocol device always counts as connected, whatever
				// CurrentConnectionStatus holds.
				if (this.CurrentConnectionStatus == ConnectionStatus.Connected || this.Protocol == DeviceProtocol.Generic)
					return true;
				return false;
			}
		}

		[PropertyAttribute(ComponentAttributeName = "#.devicestate", PossibleValues = "Unknown,NotStarted,Starting,Connected,ConnectionError,ServerError,NotSupported,Unauthorized,ConnectionClosed",                 
		ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device", ServiceName = "DeviceManagerService", IsCodeDefined = true)]
		public virtual ConnectionStatus DeviceState
		{
			get
			{
				if (this.Protocol == DeviceProtocol.Generic) // primarily used for virtual devices
					return ConnectionStatus.Connected;

				// For any other protocol this is the tracked status, which starts as NotStarted
				// until a derived class sets it.
				return this.CurrentConnectionStatus;
			}
		}

        #region Streaming profiles

        [PropertyAttribute(ComponentAttributeName = "#.primaryh264profile", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 32)]
        public virtual string PrimaryH264Profile
        {
            get { return Convert.ToString(m_Configuration["PrimaryH264Profile"]); }
            set { m_Configuration["PrimaryH264Profile"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.secondaryh264profile", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 32)]
        public virtual string SecondaryH264Profile
        {
            get { return Convert.ToString(m_Configuration["SecondaryH264Profile"]); }
            set { m_Configuration["SecondaryH264Profile"] = value; }
        }

        [PropertyAttribute(ComponentAttributeName = "#.primarymjpegprofile", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 32)]
        public virtual string PrimaryMJPEGProfile
        {
            get { return Convert.ToString(m_Configuration["PrimaryMJPEGProfile"]); }
            set { m_Configuration["PrimaryMJPEGProfile"] = value; }
        }

        public virtual string StreamingUri
        {
            get 
            {
                // PrimaryStreamingQueryPath and SecondaryStreamingQueryPath both read the
                // "StreamingUri" key, so either branch yields the stored value, and a missing key
                // yields an empty string.
                String StreamUriWithProfile = !string.IsNullOrEmpty(PrimaryStreamingQueryPath) ? PrimaryStreamingQueryPath : SecondaryStreamingQueryPath;

                if (!string.IsNullOrEmpty(Username))
                {
                    string startUri = string.Format("{0}:{1}@", Username, Password);
                    int insertAt = StreamUriWithProfile.IndexOf("://");
                    // With no "://" in the string, IndexOf returns -1 and the value is returned
                    // unchanged. This includes the empty string.
                    if (insertAt >= 0 && StreamUriWithProfile.IndexOf(startUri) != insertAt + 3)
                    {
                        StreamUriWithProfile = StreamUriWithProfile.Insert(insertAt + 3, startUri);
                    }
                }

                return StreamUriWithProfile; 
            }
            // The setter stores the raw value, so reading this property back can differ from what
            // was set once credentials are inserted.
            set { m_Configuration["StreamingUri"] = value; }
        }
		
        public int StreamingPort
        {
			// Builds a Uri from StreamingUri, credentials included. Empty or relative strings make
			// the Uri constructor throw. When no port is written, Uri.Port gives the scheme's
			// default port, or -1 for an unknown scheme.
			get { 
				// Get port from URI
				Uri uriTest = new Uri(StreamingUri);
				return uriTest.Port;
			}

            // Assigned values are discarded, because the port always comes from StreamingUri.
            set {}
        }

        [PropertyAttribute(ComponentAttributeName = "#.macaddress", ReadAccess = RoleAccessFlags.Anonymous, HttpServiceName = "device",
        ServiceName = "DeviceManagerService", IsCodeDefined = true, MaxSize = 17)]
        public virtual string MacAddress
        {
            get { return Convert.ToString(m_Configuration["MacAddress"]); }
            set { m_Configuration["MacAddress"] = value; }
        }

        public string PrimaryStreamingQueryPath
        {
            get { return Convert.ToString(m_Configuration["StreamingUri"]); }
            set { m_Configuration["StreamingUri"] = value; }
        }

        public string SecondaryStreamingQueryPath
        {
            get { return Convert.ToString(m_Configuration["StreamingUri"]); }
            set { m_Configuration["StreamingUri"] = value; }
        }
        #endregion

        #endregion

        #region Unique Id stuff

        public static int NextUniqueId
        {
            // note. dataobject will return a LockObject so the static methods in dataobject are for its sub components,
            // this will use a sharedlockobject
            get
            {
                // The device manager holds the counter. The current NextBoardId is returned and
                // the manager's counter moves up by one; for example, 5 is returned and the
                // manager then holds 6. If the service is not registered, the as cast yields null
                // and the dereference throws.
                lock (DataObject.s_LockObject)
                {
                    IDeviceManager devMgr = ServiceManager.GetInstance().GetService(DeviceServiceIdentifiers.DeviceManagerService) as IDeviceManager;
                    s_Id = devMgr.NextBoardId; // use the device manager too track the last known id
                    int id = devMgr.NextBoardId;
                    devMgr.NextBoardId = ++id;
                    return s_Id;
                }
            }
        }
        #endregion

        /// <summary>
        /// Hook for derived classes; the base class does nothing.
        /// </summary>
        public virtual void Events(bool start)
		{
		}

		public virtual void SetVideoSourceConfigurationFromProfile()
		{
		}

		/// <summary>
		/// A null topic is never in the set, so it returns false.
		/// </summary>
		public virtual bool IsEventTopicSupported(string topic)
        {
            return m_EventTopics.Contains(topic);
        }

		/// <summary>
		/// Hook for derived classes; the base class leaves CurrentConnectionStatus unchanged.
		/// </summary>
		public virtual void RefreshConnectionStatus()
		{
		}

		public virtual void MonitorFramerateAndBitrateChanges()
		{
		}
    }
}
