/*
 * Describes an organization by id, name, address, contact and nested branding data; the nested
 * branding types reduce to one square logo string.
 */
namespace Ion.BranoZo.Client
{
   public class CloudOrganizationV1
   {
      public string Id { get; set; }

      public string DisplayName { get; set; }

      public Address Address { get; set; }

      public Contact Contact { get; set; }

      public Oem Oem { get; set; }
   }

   public class Oem
   {
      public Logos Logos { get; set; }
   }

   public class Logos
   {
      public string SquareLogo { get; set; }
   }
}
