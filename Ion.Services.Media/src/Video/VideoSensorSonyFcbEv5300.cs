/*
 * Reuses VideoSensorSonyFcbEv5500 unchanged; the constructor only forwards the source object.
 */
using Ion.Framework;
using Ion.Framework.Helpers;

namespace Ion.Services.Media.Video
{
	public class VideoSensorSonyFcbEv5300 : VideoSensorSonyFcbEv5500
	{
		public VideoSensorSonyFcbEv5300(VideoSensorBase videoSourceBase) : base(videoSourceBase)
		{ }
	}
}
