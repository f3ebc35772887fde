/*
 * Names the video sources property category; its text is identical to
 * ConfigurationCategory.VideoSources.
 */
namespace Ion.BranoZo.Client
{
   public static class PropertyCategory
   {
      public static readonly string VideoSources = "system.media.video.sources.v1";
   }
}
