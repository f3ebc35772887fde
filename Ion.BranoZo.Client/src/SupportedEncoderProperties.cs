/*
 * Names the video sources property as a constant, without the .v1 suffix used by PropertyCategory.
 */
namespace Ion.BranoZo.Client
{
   public class SupportedEncoderProperties
   {
      public const string SystemMediaVideoSources = "system.media.video.sources";
   }
}
