/*
 * Reuses VideoSensorSonyFcbEr8530 unchanged; the constructor only forwards the source object.
 */
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	public class VideoSensorSonyFcbEr8550 : VideoSensorSonyFcbEr8530
	{
		public VideoSensorSonyFcbEr8550(VideoSensorBase videoSourceBase) : base(videoSourceBase)
		{ }
	}
}
