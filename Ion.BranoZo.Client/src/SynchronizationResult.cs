/*
 * Records what a cloud-to-device synchronization changed: device ids added, removed or updated,
 * per-device video source results, and whether device or organization data changed. The lists
 * start empty and have no setters, so callers fill them with Add instead of replacing them.
 * ToString reports device details only when IsDeviceChanged is set, and a per-device entry prints
 * nothing unless it holds changes.
 */
namespace Ion.BranoZo.Client
{
   using System;
   using System.Collections.Generic;
   using System.Text;

   /// <summary>
   /// Defines result of video source synchronization
   ///  between cloud and device.
   /// </summary>
   public class SynchronizationResult
   {
      public List<string> AddedDevices { get; } = new List<string>();

      public List<string> RemovedDevices { get; } = new List<string>();

      public List<VideoSourceSynchronizationResult> DeviceVideoSourcesSyncResult { get; } =
         new List<VideoSourceSynchronizationResult>();

      public List<string> UpdatedDevices { get; } = new List<string>();

      /// <summary>
      /// Set by the caller, not derived from the lists; while it is false, ToString hides every
      /// device list even if they hold entries.
      /// </summary>
      public bool IsDeviceChanged { get; set; }

      public bool IsOrganizationChanged { get; set; }

      #region Object Overrides

      public override string ToString()
      {
         var sb = new StringBuilder();
         sb.AppendLine($"Organization information changed: {this.IsOrganizationChanged}");
         sb.AppendLine($"Device configuration changed: {this.IsDeviceChanged}");
         // Example: with IsDeviceChanged true and only RemovedDevices holding "a" and "b", the
         // report adds a tab-indented "Removed Devices: a,b" line after the two flag lines.
         if (this.IsDeviceChanged)
         {
            if (this.AddedDevices.Count > 0)
               sb.AppendLine("\tAdded Devices: " + String.Join(",", this.AddedDevices));
            if (this.RemovedDevices.Count > 0)
               sb.AppendLine("\tRemoved Devices: " + String.Join(",", this.RemovedDevices));
            if (this.UpdatedDevices.Count > 0)
               sb.AppendLine("\tUpdated Devices: " + String.Join(",", this.UpdatedDevices));
            // A non-empty entry's text already starts with blank lines; an entry without changes
            // yields an empty string, so this still appends a line holding only a tab.
            this.DeviceVideoSourcesSyncResult.ForEach(x => sb.AppendLine($"\t{x}"));
         }
         return sb.ToString();
      }

      #endregion
   }

   /// <summary>
   /// Defines result of video source synchronization
   ///  between cloud and device.
   /// </summary>
   public class VideoSourceSynchronizationResult
   {
      public List<string> AddedVideoSources { get; } = new List<string>();

      public List<string> RemovedVideoSources { get; } = new List<string>();

      public List<string> UpdatedVideoSources { get; } = new List<string>();

      /// <summary>
      /// The device id is fixed at construction and becomes the heading of this entry's report.
      /// </summary>
      public VideoSourceSynchronizationResult(string deviceId)
      {
         DeviceId = deviceId;
      }

      public string DeviceId { get; }

      #region Object Overrides

      public override string ToString()
      {
         StringBuilder sb = new StringBuilder();
         // A device without changes writes nothing, so ToString returns an empty string.
         if (this.AddedVideoSources.Count > 0 ||
             this.RemovedVideoSources.Count > 0 ||
             this.UpdatedVideoSources.Count > 0)
         {
            // AppendLine of a newline emits two line breaks, leaving a blank line before the
            // device heading.
            sb.AppendLine(Environment.NewLine);
            sb.AppendLine("Device: " + this.DeviceId);
            if (this.AddedVideoSources.Count > 0)
               sb.AppendLine("\tAdded Video Sources: " + String.Join(",", this.AddedVideoSources));
            if (this.RemovedVideoSources.Count > 0)
               sb.AppendLine("\tRemoved Video Sources: " + String.Join(",", this.RemovedVideoSources));
            if (this.UpdatedVideoSources.Count > 0)
               sb.AppendLine("\tUpdated Video Sources: " + String.Join(",", this.UpdatedVideoSources));
         }
         return sb.ToString();
      }

      #endregion
   }
}
