/*
 * Lists the command names for starting live and playback video streaming as compile-time
 * constants.
 */
namespace Ion.BranoZo.Client
{
   public class SupportedEncoderCommands
   {
      public const string SystemMediaVideoStreamingLiveStart = "system.media.video.streaming.live.start";
      public const string SystemMediaVideoStreamingPlaybackStart = "system.media.video.streaming.playback.start";
   }
}
