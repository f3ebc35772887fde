/*
 * Defines the namespace URIs of the ONVIF services (device, media 1 and 2, imaging 1 and 2, device
 * IO, events, PTZ) and of the notification and subscription interfaces, plus DeviceService, the
 * one value that is not a URI.
 */
namespace Ion.Soap.Common
{
    /// <summary>
    /// These are const, so each value is copied into every assembly that references it at compile
    /// time. A changed value reaches those callers only after they are rebuilt.
    /// </summary>
    public class OnVifConstants
    {
        public const string DeviceNamespace = "http://www.onvif.org/ver10/device/wsdl";
        public const string MediaNamespace = "http://www.onvif.org/ver10/media/wsdl";
        public const string ImagingV1Namespace = "http://www.onvif.org/ver10/imaging/wsdl";
        public const string ImagingV2Namespace = "http://www.onvif.org/ver20/imaging/wsdl";
        public const string IONamespace = "http://www.onvif.org/ver10/deviceIO/wsdl";
        public const string EventsNamespace = "http://www.onvif.org/ver10/events/wsdl";
        public const string PullPointSubscriptionNamespace = "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription";
        public const string SubscriptionManagerNamespace = "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager";
        public const string OasisB2Namespace = "http://docs.oasis-open.org/wsn/b-2";
        public const string OasisBW2Namespace = "http://docs.oasis-open.org/wsn/bw-2";
        public const string DeviceService = "device_service";
        public const string PtzNamespace = "http://www.onvif.org/ver20/ptz/wsdl";
        public const string Media2Namespace = "http://www.onvif.org/ver20/media/wsdl";
    }
}
