/*
 * Namespace URIs for ONVIF device, media, imaging, device IO, events and PTZ services, plus OASIS
 * WS-Notification, and the device_service endpoint name. Being const, these are copied into
 * callers at compile time, so changing one requires rebuilding the callers. The static constructor
 * runs CcHZl53jD and ResourceResolver.Initialize on first use of the type.
 */
using System.Runtime.CompilerServices;

namespace Ion.OnVif.Client;

public class OnVifConstants
{
  public const string DeviceNamespace = "http://www.onvif.org/ver10/device/wsdl";
  public const string MediaNamespace = "http://www.onvif.org/ver10/media/wsdl";
  /// <summary>
  /// Imaging has a ver10 and a ver20 namespace, and callers choose by service version.
  /// </summary>
  public const string ImagingV1Namespace = "http://www.onvif.org/ver10/imaging/wsdl";
  public const string ImagingV2Namespace = "http://www.onvif.org/ver20/imaging/wsdl";
  public const string IONamespace = "http://www.onvif.org/ver10/deviceIO/wsdl";
  public const string EventsNamespace = "http://www.onvif.org/ver10/events/wsdl";

  public const string PullPointSubscriptionNamespace =
    "http://www.onvif.org/ver10/events/wsdl/PullPointSubscription";

  /// <summary>
  /// OASIS WS-Notification namespace, not an ONVIF one, used for the subscription manager binding.
  /// </summary>
  public const string SubscriptionManagerNamespace =
    "http://docs.oasis-open.org/wsn/bw-2/SubscriptionManager";

  public const string OasisB2Namespace = "http://docs.oasis-open.org/wsn/b-2";
  public const string OasisBW2Namespace = "http://docs.oasis-open.org/wsn/bw-2";
  /// <summary>
  /// A path segment rather than a URI: the standard ONVIF device service endpoint name.
  /// </summary>
  public const string DeviceService = "device_service";
  public const string PtzNamespace = "http://www.onvif.org/ver20/ptz/wsdl";
  public const string Media2Namespace = "http://www.onvif.org/ver20/media/wsdl";

  [MethodImpl(MethodImplOptions.NoInlining)]
  public OnVifConstants()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  static OnVifConstants()
  {
    btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.CcHZl53jD();
    EmbeddedResources.ResourceResolver.Initialize();
  }
}
