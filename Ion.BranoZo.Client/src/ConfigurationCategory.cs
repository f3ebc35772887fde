/*
 * Names the category keys for system and video source configuration.
 */
namespace Ion.BranoZo.Client
{
   public static class ConfigurationCategory
   {
      public static readonly string System = "system.v1";
      public static readonly string VideoSources = "system.media.video.sources.v1";
   }
}
