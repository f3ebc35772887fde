namespace Ion.BranoZo.Client
{
   /// <summary>
   /// Application key: the JSON held Base64 encoded in HttpHandler.AppKey, naming the tenant,
   /// organization, client credentials and base URL of the cloud services.
   /// </summary>
   public class AppKey
   {
      public string TenantId { get; set; }

      public string OrganizationId { get; set; }

      public string ClientId { get; set; }

      public string ClientSecret { get; set; }

      public string BaseUrl { get; set; }
   }
}
