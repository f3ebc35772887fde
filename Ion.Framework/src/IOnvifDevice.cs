using System;

namespace Ion.Framework
{
	/// <summary>
	/// Onvif device interface
	/// </summary>
	public interface IOnvifDevice : IDevice, IDeviceInfo, IDisposable
	{
		/// <summary>
		/// Profile token
		/// </summary>
		string ProfileToken { get; }
		/// <summary>
		/// Physical transport
		/// </summary>
		DeviceTransport Transport { get; }
		/// <summary>
		/// Capability status
		/// </summary>
		DeviceCapabilityError CapabilityStatus { get; }
		/// <summary>
		/// Device capability status last change
		/// </summary>
		DateTime DeviceCapabilityStatusLastChangeTime { get; }
	}
}
