using System;
using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Service;

namespace Ion.Services.Core
{
	/// <summary>
	/// this class provides: validation of data members that need validating.
	/// getting and setting of the properties, 
	/// getting the description of each property and publishing those text values.
	/// registration of this object as a data object.
	/// </summary>
	public class NtcipModule : DataObject
	{
		#region Constructors
		public NtcipModule(int id)
		{
		}
		#endregion

		#region Properties

		#region normal properties
		/// <summary>
		/// IsPublic marks these values for SnmpAgentService rather than NotificationService;
		/// read-only, with no setter.
		/// </summary>
		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.devicenode", HttpServiceName = "system", ServiceName = "SnmpAgentService", IsPublic = true, IsCodeDefined = true)]
		public string DeviceNode
		{
			get { return null; }
		}

		/// <summary>
		/// Make and Model each fit in 255 characters.
		/// </summary>
		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.make", HttpServiceName = "system", ServiceName = "SnmpAgentService", IsPublic = true, MaxSize = 255, IsCodeDefined = true)]
		public string Make
		{
			get { return null; }
			set { }
		}

		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.model", HttpServiceName = "system", ServiceName = "SnmpAgentService", IsPublic = true, MaxSize = 255, IsCodeDefined = true)]
		public string Model
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// Version is capped at 32 characters, shorter than Make and Model.
		/// </summary>
		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.version", HttpServiceName = "system", ServiceName = "SnmpAgentService", IsPublic = true, MaxSize = 32, IsCodeDefined = true)]
		public string Version
		{
			get { return null; }
			set { }
		}

		[PropertyAttribute(ReadAccess = AccessLevel.UserGroupTypeReadAtLeast, ComponentAttributeName = "#.type", HttpServiceName = "system", ServiceName = "SnmpAgentService", IsPublic = true, IsCodeDefined = true)]
		public NtcipModuleType Type
		{
			// Yields the enum's zero value, whatever type was set.
			get { return default(NtcipModuleType); }
			set { }
		}
		#endregion

		#endregion
	}
}
