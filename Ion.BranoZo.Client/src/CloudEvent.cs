namespace Ion.BranoZo.Client
{
   /// <summary>
   /// Cloud event received on the event websocket, read from its JSON form. Source is a path such
   /// as "tenants/t1/organizations/o1/devices/d1"; IOVersion is the version the event carries.
   /// </summary>
   public class CloudEvent
   {
      public string Type { get; set; }

      public string Source { get; set; }

      public string Subject { get; set; }

      public int IOVersion { get; set; }
   }
}
