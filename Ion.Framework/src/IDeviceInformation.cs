/*
 * What discovery learns about one device: vendor and product details, network settings, API ports,
 * profiles, video sources and encoders, supported protocols, and any error or exception raised
 * during discovery.
 */
using System.Collections.Generic;
using System.Net;
using Ion.Soap.Common;

namespace Ion.Framework
{
    public interface IDeviceInformation
    {
        string UniqueId { get; }

        string Company { get; set; }
        string ProductCategory { get; set; }
        string ProductType { get; set; }
        string Name { get; set; }
        string Model { get; set; }
        string FirmwareVersion { get; set; }
        string SerialNumber { get; set; }
        string MacAddress { get; set; }

        IPAddress IpAddress { get; set; }
        bool IsDhcp { get; set; }

        ushort ApiPort { get; set; }
        ushort ApiSecurePort { get; set; }

        List<IDiscoveryProfile> Profiles { get; }

        /// <summary>
        /// DeviceProtocols is a DeviceProtocol flag set, so one device can report several
        /// protocols; for example, OnVif with AXIS gives 0x24.
        /// </summary>
        UnitDiscoveryProtocol DiscoveryProtocols { get; }
        DeviceProtocol DeviceProtocols { get; }

        UnitDiscoveryState DiscoveryState { get; set; }

        bool SupportMulticast { get; set; }
        bool SupportRTSPOverTCP { get; set; }

        List<IDiscoveryVideoSource> VideoSources { get; }
        List<IDiscoveryVideoEncoder> VideoEncoders { get; }

        IHttpCallContext CallContext { get; }

        /// <summary>
        /// DiscoveryError and DiscoveryException record what went wrong while capabilities were
        /// being gathered.
        /// </summary>
        DeviceCapabilityError DiscoveryError { get; set; }
        System.Exception DiscoveryException { get; set; }
    }
}
