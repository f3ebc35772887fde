namespace Ion.BranoZo.Client
{
   /// <summary>
   /// Street address of an organization; any part may be null.
   /// </summary>
   public class Address
   {
      public string StreetNumber { get; set; }

      public string StreetName { get; set; }

      public string Address2 { get; set; }

      public string City { get; set; }

      public string State { get; set; }

      public string ZipCode { get; set; }

      public string CountryCode { get; set; }
   }

   /// <summary>
   /// Street address of a device's static positioning, with the same parts as Address.
   /// </summary>
   public class CivicAddress : Address
   {
   }
}
