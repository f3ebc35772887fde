/*
 * Carries four text identifiers for an event's source: tenant, organization, device and video
 * source.
 */
namespace Ion.BranoZo.Client
{
   public class CloudEventSourceInfo
   {
      public string Tenant { get; set; }

      public string Organization { get; set; }

      public string Device { get; set; }

      public string VideoSource { get; set; }
   }
}
