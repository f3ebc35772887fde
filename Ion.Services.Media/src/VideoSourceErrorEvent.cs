/*
 * Declares the handler signature for video source error events.
 */
namespace Ion.Services.Media
{
	public delegate void VideoSourceErrorEventHandler(object sender, VideoSourceErrorEventArgs eventArgs);
}
