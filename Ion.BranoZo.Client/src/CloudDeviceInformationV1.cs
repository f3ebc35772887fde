/*
 * Holds a device's descriptive and status data as settable values, plus one derived flag that
 * reads the connection status text.
 */
namespace Ion.BranoZo.Client
{
   using System;

   public class CloudDeviceInformationV1
   {
      #region Properties

      public string Id { get; set; }

      public string OrganizationId { get; set; }

      public string DisplayName { get; set; }

      public string Description { get; set; }

      public string DeviceMacAddress { get; set; }

      public string Model { get; set; }

      public object[] DeviceTagIds { get; set; }

      public string ConnectionStatus { get; set; }

      public string ConnectionType { get; set; }

      public string HealthStatus { get; set; }

      public DateTime? BootTimeUtc { get; set; }

      public bool HasAlerts { get; set; }

      public bool IsDisabled { get; set; }

      public string[] SupportedProperties { get; set; }

      public string[] SupportedCommands { get; set; }

      public DateTime? LastUpdated { get; set; }

      #endregion

      public bool IsConnected
      {
         // Compares with "connected" ignoring case, so "Connected" or "CONNECTED" give true; a
         // null status sorts below any string and gives false, as does any other text such as
         // "disconnected".
         get { return String.Compare(ConnectionStatus, "connected", true) == 0; }
      }

      public bool IsActive { get; set; }

      public int ActiveVideoSources { get; set; }
   }
}
