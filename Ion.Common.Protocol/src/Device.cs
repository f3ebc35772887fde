/*
 * Defines an abstract base class for devices whose settings live as string-keyed entries in a
 * configuration object. Most properties read and write those entries and carry attribute metadata
 * for the device service. Start runs the subclass's StartInternal and, on success, starts a
 * monitor thread unless the primary board is IONWEB_G4. Every Heartbeat seconds the monitor
 * refreshes the connection status, fires an event when the reported state changes, and checks the
 * configuration while connected. It stops the device when the connection is closed. A device whose
 * protocol is Generic always counts as connected.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;
using Ion.Framework.Logging;
using Ion.Framework.Helpers;
using Ion.Services.Core.Common;
#endregion

namespace Ion.Common.Protocol
{
    abstract public class Device : DataObject, IDevice
    {
		#region Constructors

		/// <summary>
		/// Builds the device from an existing configuration, using its BoardId entry (converted to
		/// int) as the unique id. Protocol is overwritten with CurrentDeviceProtocol so the stored
		/// value matches the subclass. That virtual getter runs before any derived constructor
		/// body, so an override must not depend on derived fields.
		/// </summary>
		protected Device(DeviceConfiguration deviceConfiguration) :
			base("device", System.Convert.ToInt32(deviceConfiguration["BoardId"]), deviceConfiguration, false, true)
		{
			m_Configuration["Protocol"] = CurrentDeviceProtocol;
		}

		/// <summary>
		/// Same as the DeviceConfiguration overload, but also assigns the given memory
		/// configuration to m_Configuration before stamping the protocol.
		/// </summary>
		protected Device(MemoryConfiguration deviceConfiguration) :
			base("device", System.Convert.ToInt32(deviceConfiguration["BoardId"]), deviceConfiguration, false, true)
		{
			m_Configuration = deviceConfiguration;
			m_Configuration["Protocol"] = CurrentDeviceProtocol;
		}

		/// <summary>
		/// Creates a new configuration named after uniqueId and copies the settings from
		/// defaultCfg, except BoardId, DeviceGuid and Protocol. For example, uniqueId 7 gives a
		/// configuration named "7" with BoardId 7 and a freshly generated GUID, so devices made
		/// from one template stay distinct.
		/// </summary>
		protected Device(int uniqueId, DeviceConfiguration defaultCfg) :
			base("device", uniqueId, Framework.Service.Configuration.CreateNew(uniqueId.ToString(), "Device", typeof(DeviceConfiguration)), false, true)
		{
			m_Configuration["Enabled"] = defaultCfg["Enabled"];
			m_Configuration["BoardId"] = uniqueId;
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
		}

		#endregion Constructors

		#region Member

		/// <summary>
		/// Behaviour is the base property's; the override exists to attach the service metadata.
		/// </summary>
		[Framework.PropertyAttribute(ComponentAttributeName = "#.boardid", IsPublic = true, ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
		public override int BoardId
		{
			get
			{
				return base.BoardId;
			}
			set
			{
				base.BoardId = value;
			}
		}

		static protected int s_Id = -1;

		[Framework.PropertyAttribute(ComponentAttributeName = "#.deviceguid", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 64)]
		public string DeviceGuid
		{
			// Convert.ToString turns a missing (null) entry into an empty string, so this getter
			// and the other string getters never return null.
			get { return Convert.ToString(m_Configuration["DeviceGuid"]); }
			set
			{
				m_Configuration["DeviceGuid"] = value;
			}
		}

        [Framework.PropertyAttribute(ComponentAttributeName = "#.isinternal", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
        public override bool IsInternal
		{
			get
			{
				return base.IsInternal;
			}
			set
			{
				base.IsInternal = value;
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.enabled", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
			}
		}

		/// <summary>
		/// Returns the live configuration object that every property here reads and writes, so
		/// changes made through it are seen by those properties.
		/// </summary>
		public IConfiguration InternalConfiguration
		{
			get
			{
				return m_Configuration;
			}
		}

		/// <summary>
		/// The setter takes m_LockObject; the getter reads the field without locking.
		/// </summary>
		public virtual Framework.ConnectionStatus CurrentConnectionStatus
		{
			get
			{
				return m_ConnectionStatus;
			}

			protected set
			{
				lock (m_LockObject)
				{
					m_ConnectionStatus = value;
				}
			}
		}

		/// <summary>
		/// Stays NotStarted until a subclass assigns CurrentConnectionStatus.
		/// </summary>
		private Framework.ConnectionStatus m_ConnectionStatus = ConnectionStatus.NotStarted;

		[Framework.PropertyAttribute(ComponentAttributeName = "#.description", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 512)]
		public virtual string Description
		{
			get { return Convert.ToString(m_Configuration["Description"]); }
			set
			{
				m_Configuration["Description"] = value;
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.name", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 255)]
		public virtual string Name
		{
			get { return Convert.ToString(m_Configuration["Name"]); }
			set
			{
				m_Configuration["Name"] = value;
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.username", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 32)]
		public virtual string Username
		{
			get { return Convert.ToString(m_Configuration["Username"]); }
			set
			{
				m_Configuration["Username"] = value;
			}
		}

		/// <summary>
		/// IsPassword marks the value as a secret for the service. Initialize also flags the stored
		/// entry as encrypted.
		/// </summary>
		[Framework.PropertyAttribute(ComponentAttributeName = "#.password", IsPassword = true, ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 32)]
		public virtual string Password
		{
			get { return Convert.ToString(m_Configuration["Password"]); }
			set
			{
				m_Configuration["Password"] = value;
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.host", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 1024)]
		public virtual string Host
		{
			get { return Convert.ToString(m_Configuration["Host"]); }
			set
			{
				m_Configuration["Host"] = value;
			}
		}

		/// <summary>
		/// Backed by the "Port" entry, not "HttpPort". A missing entry converts to 0, which is
		/// outside the declared 1..65535 range.
		/// </summary>
		[Framework.PropertyAttribute(ComponentAttributeName = "#.port", MinValue = 1, MaxValue = 65535, ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
		public virtual int HttpPort
		{
			get { return Convert.ToInt32(m_Configuration["Port"]); }
			set
			{
				m_Configuration["Port"] = value;
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.secured", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
		public virtual bool Secured
		{
			get { return Convert.ToBoolean(m_Configuration["Secured"]); }
			set
			{
				m_Configuration["Secured"] = value;
			}
		}

		/// <summary>
		/// Read-only. It is parsed from the stored string with Enum.Parse, which throws if the
		/// entry is not a DeviceProtocol name. The constructors set the entry from
		/// CurrentDeviceProtocol.
		/// </summary>
		[Framework.PropertyAttribute(ComponentAttributeName = "#.protocol", PossibleValues = "OnVif,ALTETIX,SOLRONIX,Generic", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
		public DeviceProtocol Protocol
		{
			get { return (DeviceProtocol)Enum.Parse(typeof(DeviceProtocol), Convert.ToString(m_Configuration["Protocol"])); }
		}

		/// <summary>
		/// Read on every loop of the monitor thread as the wait interval in seconds, so a change
		/// takes effect on the next cycle.
		/// </summary>
		[Framework.PropertyAttribute(ComponentAttributeName = "#.heartbeat", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
		public virtual int Heartbeat
		{
			get { return Convert.ToInt32(m_Configuration["Heartbeat"]); }
			set
			{
				m_Configuration["Heartbeat"] = value;
			}
		}

        [Framework.PropertyAttribute(ComponentAttributeName = "#.model", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 255)]
        public virtual string Model
		{
			get { return Convert.ToString(m_Configuration["Model"]); }
			set
			{
				m_Configuration["Model"] = value;
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.serialnum", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 32)]
		public virtual string SerialNumber
		{
			get { return Convert.ToString(m_Configuration["SerialNumber"]); }
			set
			{
				m_Configuration["SerialNumber"] = value;
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.url", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 1024)]
		public virtual string Url
		{
			get { return Convert.ToString(m_Configuration["Url"]); }
			set
			{
				m_Configuration["Url"] = value;
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.protocolversion", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 32)]
		public virtual string ProtocolVersion
		{
			get { return Convert.ToString(m_Configuration["ProtocolVersion"]); }
			set
			{
				m_Configuration["ProtocolVersion"] = value;
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.isstarted", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
		public virtual bool IsStarted
		{
			get { return m_IsStarted; }
		}

		/// <summary>
		/// A Generic device reports connected whatever CurrentConnectionStatus holds.
		/// </summary>
		[Framework.PropertyAttribute(ComponentAttributeName = "#.isconnected", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
		public virtual bool IsConnected
		{
			get {
				if (CurrentConnectionStatus == ConnectionStatus.Connected || this.Protocol == DeviceProtocol.Generic)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Generic devices always report Connected. Any other protocol reports the status set by
		/// the subclass.
		/// </summary>
		[Framework.PropertyAttribute(ComponentAttributeName = "#.devicestate", PossibleValues = "Unknown,NotStarted,Starting,Connected,ConnectionError,ServerError,NotSupported,Unauthorized,ConnectionClosed", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService")]
		public virtual Framework.ConnectionStatus DeviceState
		{
			get
			{
				if (this.Protocol == DeviceProtocol.Generic)
				{
					return ConnectionStatus.Connected;
				}
				return CurrentConnectionStatus;
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.primaryh264profile", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 32)]
		public virtual string PrimaryH264Profile
		{
			get { return Convert.ToString(m_Configuration["PrimaryH264Profile"]); }
			set
			{
				m_Configuration["PrimaryH264Profile"] = value;
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.secondaryh264profile", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 32)]
		public virtual string SecondaryH264Profile
		{
			get { return Convert.ToString(m_Configuration["SecondaryH264Profile"]); }
			set
			{
				m_Configuration["SecondaryH264Profile"] = value;
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.primarymjpegprofile", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 32)]
		public virtual string PrimaryMJPEGProfile
		{
			get { return Convert.ToString(m_Configuration["PrimaryMJPEGProfile"]); }
			set
			{
				m_Configuration["PrimaryMJPEGProfile"] = value;
			}
		}

		public virtual string StreamingUri
		{
			get {
				// Both query paths read the same "StreamingUri" setting, so the fallback returns
				// the same value either way. When that value has no scheme separator, no
				// credentials are inserted.
				var uri = !String.IsNullOrEmpty(PrimaryStreamingQueryPath) ? PrimaryStreamingQueryPath : SecondaryStreamingQueryPath;

				// Fix streaming uri to include username and password if supplied
				if (!String.IsNullOrEmpty(Username))
				{
					string usernameToInject = $"{Username}:{Password}@";
					int insertAt = uri.IndexOf("://");

					if (insertAt >= 0 && uri.IndexOf(usernameToInject) != insertAt + 3)
					{
						uri = uri.Insert(insertAt + 3, usernameToInject);
					}
				}

				return uri;
			}
			set
			{
				m_Configuration["StreamingUri"] = value;
			}
		}

		public int StreamingPort
		{
			get
			{
				// Parses the credential-bearing StreamingUri. Uri throws for an empty or relative
				// string. Port is the explicit port or the scheme's default.
				var uri = new Uri(StreamingUri);

				return uri.Port;
			}
			set
			{
			}
		}

		[Framework.PropertyAttribute(ComponentAttributeName = "#.macaddress", ReadAccess = IonRole.User, HttpServiceName = "device", ServiceName = "DeviceManagerService", MaxSize = 17)]
		public virtual string MacAddress
		{
			get { return Convert.ToString(m_Configuration["MacAddress"]); }
			set
			{
				m_Configuration["MacAddress"] = value;
			}
		}

		public string PrimaryStreamingQueryPath
		{
			get { return Convert.ToString(m_Configuration["StreamingUri"]); }
			set
			{
				m_Configuration["StreamingUri"] = value;
			}
		}

		public string SecondaryStreamingQueryPath
		{
			get { return Convert.ToString(m_Configuration["StreamingUri"]); }
			set
			{
				m_Configuration["StreamingUri"] = value;
			}
		}

		#endregion

		#region Methodes

		/// <summary>
		/// Returns StartInternal's result. The connection monitor runs only when that result is
		/// true and the primary board is not IONWEB_G4; on that board this class never polls the
		/// connection.
		/// </summary>
		public bool Start()
		{
			bool result = StartInternal();

			if (BoardInfoWrapper.GetBoardType(BoardInfoBoard.PRIMARY_BOARD) != BoardInfoBoardType.IONWEB_G4)
			{
				// Monitor device connection
				if (result)
				{
					StartConnectionMonitor();
				}
			}

			return result;
		}

		/// <summary>
		/// The monitor is stopped first so it does not poll while StopInternal tears the device
		/// down. Any exception is logged and reported as false.
		/// </summary>
		public bool Stop(bool deleted)
		{
			try
			{
				// Stop monitoring device connection
				StopConnectionMonitor();

				return StopInternal(deleted);
			}
			catch (Exception e)
			{
				IonLogger.GetInstance().Log(TraceModule.LOGMOD_CLIENT_MNGR_MIN, TraceLevel.LOGLEV_ERROR, $"Stop device {Id} error {e}");
			}

			return false;
		}

		/// <summary>
		/// Also used as the event source in ReportConnectionStateChange; BoardId 12 gives
		/// "device:12".
		/// </summary>
		override public string ToString()
		{
			return $"device:{BoardId}";
		}

		/// <summary>
		/// Update the device configuration to destination like a device driver
		/// where to device configuration must be pushed
		/// </summary>
		/// <param name="propNameList"> properties to propagate </param>
		public virtual void UpdateConfigurationToDestination(PropertyNameList propNameList)
		{
		}

		public virtual void Events(bool start)
		{
		}

		public virtual void SetVideoSourceConfigurationFromProfile()
		{
		}

		/// <summary>
		/// m_EventTopics is empty unless a subclass fills it, so the base answer is false for every
		/// topic.
		/// </summary>
		public virtual bool IsEventTopicSupported(string topic)
		{
			return m_EventTopics.Contains(topic);
		}

		public virtual void RefreshConnectionStatus()
		{
		}

		public virtual void MonitorDeviceConfiguration()
		{
		}

        /// <summary>
        /// Stops the monitor thread and closes its stop event before base disposal. m_StopEvent is
        /// null afterwards, so the monitor must not be started again after Dispose.
        /// </summary>
        override public void Dispose()
        {
            CleanupConnectionMonitor();

            base.Dispose();
        }

        #endregion

        #region Virtual methods

        virtual protected bool StartInternal()
		{
			return true;
		}

		virtual protected bool StopInternal(bool deleted)
		{
			return true;
		}

		#endregion

		#region Private/Protected

		/// <summary>
		/// Stopping any running monitor first keeps at most one monitor thread per device; the
		/// nested lock in StopConnectionMonitor is re-entrant. Resetting the last status to Unknown
		/// makes the first check report the current state. The stop event is reset so the new
		/// thread's wait is not satisfied at once.
		/// </summary>
		protected void StartConnectionMonitor()
		{
			lock (m_ConnectionLock)
			{
				// Stop monitor thread if already running
				StopConnectionMonitor();

				m_LastConnectionStatus = Framework.ConnectionStatus.Unknown;

				m_StopEvent.Reset();

				var threadManager = ThreadManager.GetInstance();

				m_ConnectionMonitorThreadId = threadManager.CreateThread($"ConnectionMonitor_Device_{Id}", ConnectionMonitorThreadProc);
			}
		}

		/// <summary>
		/// An id of -1 means no thread is running. Setting the event wakes the thread's wait so it
		/// can leave its loop. StopThread is then given a timeout, and the id is cleared so a
		/// second call does nothing.
		/// </summary>
		protected void StopConnectionMonitor()
		{
			lock (m_ConnectionLock)
			{
				if (m_ConnectionMonitorThreadId != -1)
				{
					m_StopEvent.Set();
					ThreadManager.GetInstance().StopThread(m_ConnectionMonitorThreadId, 10000);
					m_ConnectionMonitorThreadId = -1;
				}
			}
		}

		/// <summary>
		/// Fires only when DeviceState differs from the last reported value. For example, going
		/// from Unknown to Connected sends ConnectionState "Connected" and PreviousConnectionState
		/// "Unknown", then records Connected.
		/// </summary>
		protected void ReportConnectionStateChange()
		{
			// Report connection status change
			if (m_LastConnectionStatus != DeviceState)
			{
				var eventArgs = new EventManagerArgs(ToString());
				eventArgs[EventArgsNames.ConnectionState] = DeviceState.ToString();
				eventArgs[EventArgsNames.PreviousConnectionState] = m_LastConnectionStatus.ToString();
				eventArgs[EventArgsNames.Name] = Name;

				EventManager.GetInstance().Fire("Device", "Device/ConnectionStateChanged", eventArgs);

				m_LastConnectionStatus = DeviceState;
			}
		}

		/// <summary>
		/// Takes the same lock as start and stop, so the event cannot be closed while another
		/// thread is starting or stopping the monitor.
		/// </summary>
		protected void CleanupConnectionMonitor()
		{
			lock (m_ConnectionLock)
			{
				// Stop monitor thread if running
				StopConnectionMonitor();

				// Clean up
				if (m_StopEvent != null)
				{
					m_StopEvent.Close();
					m_StopEvent = null;
				}
			}
		}

		/// <summary>
		/// Brings older stored settings up to date: a null Description becomes empty, and an
		/// unencrypted Password entry is flagged encrypted. It persists once, and only if either
		/// changed. It then registers the listed property names; Secured and the streaming
		/// properties are not in the list.
		/// </summary>
		virtual protected void Initialize()
        {
			bool persist = false;

			// Description can be null for old device.
			if (m_Configuration["Description"] == null)
			{
				m_Configuration["Description"] = string.Empty;
				persist = true;
			}

			if (!m_Configuration.IsEncrypted("Password"))
			{
				m_Configuration.SetEncrypted("Password");
				persist = true;
			}

			if(persist)
			{
				m_Configuration.Persist();
			}

			AddPropertyRegInfo("BoardId");
			AddPropertyRegInfo("DeviceGuid");
			AddPropertyRegInfo("IsInternal");
			AddPropertyRegInfo("Enabled");
			AddPropertyRegInfo("Name");
			AddPropertyRegInfo("Description");
			AddPropertyRegInfo("Username");
			AddPropertyRegInfo("Password");
			AddPropertyRegInfo("Host");
			AddPropertyRegInfo("HttpPort");
			AddPropertyRegInfo("Protocol");
			AddPropertyRegInfo("Heartbeat");
			AddPropertyRegInfo("Model");
			AddPropertyRegInfo("SerialNumber");
			AddPropertyRegInfo("Url");
			AddPropertyRegInfo("ProtocolVersion");
			AddPropertyRegInfo("IsStarted");
			AddPropertyRegInfo("IsConnected");
			AddPropertyRegInfo("DeviceState");
			AddPropertyRegInfo("PrimaryH264Profile");
			AddPropertyRegInfo("SecondaryH264Profile");
			AddPropertyRegInfo("PrimaryMJPEGProfile");
			AddPropertyRegInfo("MacAddress");
		}

		/// <summary>
		/// Subclasses return their own protocol. The Generic default makes IsConnected true and
		/// DeviceState Connected.
		/// </summary>
		virtual protected DeviceProtocol CurrentDeviceProtocol
		{
			get
			{
				return DeviceProtocol.Generic;
			}
		}

		/// <summary>
		/// Set by subclasses; while it is false, each monitor check returns without doing anything.
		/// </summary>
		protected bool m_IsStarted = false;

		protected bool m_IsConnected = false;

		/// <summary>
		/// Topics a subclass declares as supported; IsEventTopicSupported only looks them up.
		/// </summary>
		protected HashSet<string> m_EventTopics = new HashSet<string>();

		/// <summary>
		/// The state last sent in a ConnectionStateChanged event, used to detect changes.
		/// </summary>
		private Framework.ConnectionStatus m_LastConnectionStatus = ConnectionStatus.Unknown;

		private readonly object m_LockObject = new object();

		/// <summary>
		/// Id returned by ThreadManager for the monitor thread, or -1 when none is running.
		/// </summary>
		private int m_ConnectionMonitorThreadId = -1;

		private readonly object m_ConnectionLock = new object();

		/// <summary>
		/// A ManualResetEvent stays signalled after Set until Reset. Both the heartbeat wait and
		/// the one-second retry wait therefore return early once a stop is requested.
		/// </summary>
		private ManualResetEvent m_StopEvent = new ManualResetEvent(false);

		/// <summary>
		/// WaitOne returns false on timeout, which triggers a check, and true once stopped, which
		/// ends the loop. With Heartbeat 5 a check runs about every 5 seconds plus its own run
		/// time. A negative Heartbeat makes the wait throw, which is logged and ends the thread.
		/// </summary>
		private void ConnectionMonitorThreadProc()
		{
			try
			{
				while (!m_StopEvent.WaitOne(TimeSpan.FromSeconds(Heartbeat)))
				{
					CheckConnectionStatus();
				}
			}
			catch (Exception e)
			{
				IonLogger.GetInstance().Log(TraceModule.LOGMOD_CLIENT_MNGR_MIN, TraceLevel.LOGLEV_ERROR, $"ConnectionMonitorThreadProc for device {Id} {e}");
			}
		}

		/// <summary>
		/// A failed refresh gets one retry after a 1-second pause before the state is reported.
		/// Exceptions are logged at debug level, so the loop continues on the next heartbeat.
		/// </summary>
		private void CheckConnectionStatus()
		{
			try
			{
				// If device is not started there is no connection
				if(!IsStarted)
				{
					return;
				}

				// check connection status
				RefreshConnectionStatus();

				if (!IsConnected)
				{
					// Wait 1 second before checking the connection again
					m_StopEvent.WaitOne(TimeSpan.FromSeconds(1));

					RefreshConnectionStatus();
				}

				ReportConnectionStateChange();

				// Monitoring of device configuration
				// Check if device configuration has changed
				if (IsConnected)
				{
					MonitorDeviceConfiguration();
				}
				// Connection terminated
				else
				{
					// Stop runs on a separate task because it waits for this monitor thread to
					// end; calling it here would make the thread wait for itself.
					if (DeviceState == ConnectionStatus.ConnectionClosed)
					{
						// Connection terminated: closed
						// Stop monitoring
						System.Threading.Tasks.Task.Run(() => Stop(false));
					}
				}
			}
			catch (Exception e)
			{
				IonLogger.GetInstance().Log(TraceModule.LOGMOD_CLIENT_MNGR_MIN, TraceLevel.LOGLEV_DEBUG, $"CheckConnectionStatus Error {Id} {e}");
			}
		}

		#endregion
	}
}
