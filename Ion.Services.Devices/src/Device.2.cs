/*
 * Declares the Device data object's settings and lifecycle hooks as properties and methods, most
 * of them virtual or overriding so derived classes can replace them. Many properties carry
 * PropertyAttribute metadata that names a "#."-prefixed component attribute for the
 * DeviceManagerService and the "device" HTTP service. Each of these also declares ReadAccess 4
 * and, where given, a size, range or value list. In this code every getter returns a fixed value
 * (0, null, true or the type's default) and every setter discards its value, so a read never
 * reflects an earlier write. NoInlining on each member keeps every call a distinct call for the
 * runtime.
 */
using System.Runtime.CompilerServices;

using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Devices
{
	public partial class Device : DataObject, IDevice, IDeviceInfo
	{
		/// <summary>
		/// The body is empty, so registerProperties has no effect here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize(bool registerProperties)
		{
		}

		/// <summary>
		/// Of the properties here, only this one's metadata sets IsPublic. The getter returns 0 and
		/// the setter drops its value.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName="#.boardid", HttpServiceName="device", IsCodeDefined=true, IsPublic=true, ReadAccess=4, ServiceName="DeviceManagerService")]
		public override int BoardId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// The metadata declares a MaxSize of 64. The getter returns null, so callers reading the
		/// GUID get null.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName="#.deviceguid", HttpServiceName="device", IsCodeDefined=true, MaxSize=64, ReadAccess=4, ServiceName="DeviceManagerService")]
		public override string DeviceGuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// IsInternal and Enabled both return true from their getters, whatever value was passed to
		/// their setters.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName="#.isinternal", HttpServiceName="device", IsCodeDefined=true, ReadAccess=4, ServiceName="DeviceManagerService")]
		public override bool IsInternal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.enabled", HttpServiceName="device", IsCodeDefined=true, ReadAccess=4, ServiceName="DeviceManagerService")]
		public override bool Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Unlike the tagged settings, this property has no PropertyAttribute and no setter. The
		/// getter returns null.
		/// </summary>
		public IConfiguration InternalConfiguration
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The setter is protected, so only Device and derived classes can assign it. The getter
		/// returns default(ConnectionStatus) regardless of any assignment.
		/// </summary>
		public virtual ConnectionStatus CurrentConnectionStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(ConnectionStatus);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.name", HttpServiceName="device", IsCodeDefined=true, MaxSize=32, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.username", HttpServiceName="device", IsCodeDefined=true, MaxSize=32, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual string Username
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// IsPassword=true flags this value as a password in its metadata, the only property here
		/// so marked. Like Name and Username, it declares MaxSize 32 and reads back as null.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName="#.password", HttpServiceName="device", IsCodeDefined=true, IsPassword=true, MaxSize=32, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual string Password
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.host", HttpServiceName="device", IsCodeDefined=true, MaxSize=1024, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual string Host
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// MinValue=1 and MaxValue=65535 declare the allowed port range, which leaves out port 0.
		/// The getter returns 0.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName="#.port", HttpServiceName="device", IsCodeDefined=true, MaxValue=65535, MinValue=1, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual int HttpPort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// This property is read-only because there is no setter, and the getter returns
		/// default(DeviceProtocol). PossibleValues lists four protocol names.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName="#.protocol", HttpServiceName="device", IsCodeDefined=true, PossibleValues="OnVif,ALTETIX,SOLRONIX,Generic", ReadAccess=4, ServiceName="DeviceManagerService")]
		public DeviceProtocol Protocol
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(DeviceProtocol);
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.heartbeat", HttpServiceName="device", IsCodeDefined=true, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual int Heartbeat
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.model", HttpServiceName="device", IsCodeDefined=true, MaxSize=255, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual string Model
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.serialnum", HttpServiceName="device", IsCodeDefined=true, MaxSize=32, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual string SerialNumber
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.url", HttpServiceName="device", IsCodeDefined=true, MaxSize=1024, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual string Url
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.protocolversion", HttpServiceName="device", IsCodeDefined=true, MaxSize=32, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual string ProtocolVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// IsStarted and IsConnected are get-only and return true, whatever Start, Stop or the
		/// connection status have done.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName="#.isstarted", HttpServiceName="device", IsCodeDefined=true, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual bool IsStarted
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.isconnected", HttpServiceName="device", IsCodeDefined=true, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual bool IsConnected
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		/// <summary>
		/// This property is get-only, and PossibleValues lists nine state names. The getter returns
		/// default(ConnectionStatus), the same value CurrentConnectionStatus gives, without reading
		/// it.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName="#.devicestate", HttpServiceName="device", IsCodeDefined=true, PossibleValues="Unknown,NotStarted,Starting,Connected,ConnectionError,ServerError,NotSupported,Unauthorized,ConnectionClosed", ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual ConnectionStatus DeviceState
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(ConnectionStatus);
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.primaryh264profile", HttpServiceName="device", IsCodeDefined=true, MaxSize=32, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual string PrimaryH264Profile
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.secondaryh264profile", HttpServiceName="device", IsCodeDefined=true, MaxSize=32, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual string SecondaryH264Profile
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[PropertyAttribute(ComponentAttributeName="#.primarymjpegprofile", HttpServiceName="device", IsCodeDefined=true, MaxSize=32, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual string PrimaryMJPEGProfile
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// StreamingUri and StreamingPort carry no PropertyAttribute. They read back as null and 0
		/// whatever is assigned.
		/// </summary>
		public virtual string StreamingUri
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public int StreamingPort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// A MaxSize of 17 fits a MAC address written as six two-digit hex groups with five
		/// separators; for example, "00:11:22:33:44:55" is 17 characters long.
		/// </summary>
		[PropertyAttribute(ComponentAttributeName="#.macaddress", HttpServiceName="device", IsCodeDefined=true, MaxSize=17, ReadAccess=4, ServiceName="DeviceManagerService")]
		public virtual string MacAddress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// Both streaming query paths are non-virtual and have no metadata. Both getters return
		/// null and both setters drop their value.
		/// </summary>
		public string PrimaryStreamingQueryPath
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public string SecondaryStreamingQueryPath
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		/// <summary>
		/// This property is static and get-only. Its getter returns 0 and does not read s_Id, the
		/// field the static constructor sets.
		/// </summary>
		public static int NextUniqueId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Because this property is protected and virtual, derived classes can supply their own
		/// protocol. The base getter returns default(DeviceProtocol), as Protocol does.
		/// </summary>
		protected virtual DeviceProtocol CurrentDeviceProtocol
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(DeviceProtocol);
			}
		}

		/// <summary>
		/// The start flag is ignored, because the base body does nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Events(bool start)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void SetVideoSourceConfigurationFromProfile()
		{
		}

		/// <summary>
		/// The method returns true for every topic, including null or empty strings, so the base
		/// class reports every event topic as supported.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsEventTopicSupported(string topic)
		{
			return true;
		}

		/// <summary>
		/// Start and Stop both return true without changing IsStarted or any other state, and Stop
		/// ignores its Deleted flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Start()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Stop(bool Deleted)
		{
			return true;
		}

		/// <summary>
		/// The method returns null, so string concatenation and interpolation insert nothing for a
		/// Device.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return null;
		}

		/// <summary>
		/// The property name list is ignored, because the base body returns without doing anything.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void UpdateConfigurationToDestination(PropertyNameList propNameList)
		{
		}

		/// <summary>
		/// The runtime runs this once, before Device is first used, and it sets the shared static
		/// s_Id to -1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Device()
		{
			s_Id = -1;
		}
	}
}
