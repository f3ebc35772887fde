namespace Ion.BranoZo.Client
{
   /// <summary>
   /// Contact person of an organization; any part may be null.
   /// </summary>
   public class Contact
   {
      public string FirstName { get; set; }

      public string LastName { get; set; }

      public string PhoneNumber { get; set; }

      public string PhoneExtension { get; set; }

      public string Email { get; set; }
   }
}
